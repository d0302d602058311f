/*
 * Describes the table tblWkstoÜbzug, with a VARCHAR(10) key ID_Übzug and a nullable Beschreibung
 * column, as rows of a table-definition DataSet, and derives a plain SELECT from it.
 * fktGetTableDef adds one Tab row and two Col rows and no Ref rows. Each query method rebuilds
 * that DataSet on every call and reads only the ColumnName values from Col. The Ü in the table and
 * column names goes unchanged into the SQL text, so renaming the table means changing the Tab row,
 * the key name and both query strings together.
 */
using System.Collections.Generic;
using System.Data;
namespace renviNo
{
    public static class chk_tblWkstoÜbzug // -------------------------------------------------
    {
        // ---- fktGetSqlQuery ---------------------------------
        /// <summary>Get query of  Selects, Joins ...</summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string lsqlQuery = "";
            // ---- Tabellenstruktur ermitteln ---------------------------------
            DataSet dsTableDef = fktGetTableDef();
            // ---- Spalten der Tabelle zwischenspeichern
            List<string> lListColumnName = new List<string>() { "*" };
            // If Col is absent the query falls back to "Select tblWkstoÜbzug.* from tblWkstoÜbzug
            // ". Here Col is always present, so the column list is always built from the
            // definition.
            if (dsTableDef.Tables.Contains("Col"))
            {
                lListColumnName = new List<string>();
                for (int i1 = 0; i1 < dsTableDef.Tables["Col"].Rows.Count; i1++)
                {
                    string lsSpaltenname = dsTableDef.Tables["Col"].Rows[i1]["ColumnName"].ToString();
                    // Keeps the first occurrence of each column name and drops later repeats, so
                    // the selected columns stay unique while keeping definition order.
                    if (!lListColumnName.Contains(lsSpaltenname))
                        lListColumnName.Add(lsSpaltenname);
                }
            }
            // ---- Abfragestring zusammenstellen
            lsqlQuery = "Select tblWkstoÜbzug." + string.Join(", tblWkstoÜbzug.", lListColumnName);
            lsqlQuery = lsqlQuery ?? "";
            // ---- Join ----------------------
            lsqlQuery = lsqlQuery + " from tblWkstoÜbzug ";
            lsqlQuery = lsqlQuery ?? "";
            // Traced with the definition below, the result is "Select tblWkstoÜbzug.ID_Übzug,
            // tblWkstoÜbzug.Beschreibung from tblWkstoÜbzug ", with a trailing space.
            return lsqlQuery;
        }
        // ---- fktGetAlternateSqlQuery ---------------------------------
        /// <summary>Get alternate query of Selects, Joins ...</summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            // Produces text identical to fktGetSqlQuery. Both take their columns from
            // fktGetTableDef, so a column added there shows up in both.
            string lsqlQuery = "";
            // ---- Tabellenstruktur ermitteln ---------------------------------
            DataSet dsTableDef = fktGetTableDef();
            // ---- Spalten der Tabelle zwischenspeichern
            List<string> lListColumnName = new List<string>() { "*" };
            if (dsTableDef.Tables.Contains("Col"))
            {
                lListColumnName = new List<string>();
                for (int i1 = 0; i1 < dsTableDef.Tables["Col"].Rows.Count; i1++)
                {
                    string lsSpaltenname = dsTableDef.Tables["Col"].Rows[i1]["ColumnName"].ToString();
                    if (!lListColumnName.Contains(lsSpaltenname))
                        lListColumnName.Add(lsSpaltenname);
                }
            }
            // ---- Abfragestring zusammenstellen
            lsqlQuery = "Select tblWkstoÜbzug." + string.Join(", tblWkstoÜbzug.", lListColumnName);
            lsqlQuery = lsqlQuery ?? "";
            // ---- Join ----------------------
            lsqlQuery = lsqlQuery + " from tblWkstoÜbzug ";
            lsqlQuery = lsqlQuery ?? "";
            return lsqlQuery;
        }
        // ---- fktGetTableDef ---------------------------------
        /// <summary>create a DataSet definition in the same foramt as the "zClassTableDesign"-functions</summary>
        public static DataSet fktGetTableDef()
        {
            // Col and Tab are looked up by name on this set. A definition set lacking either table
            // would make the first NewRow call throw.
            DataSet dsTar = new zClassDsEmptyTableDef();
            DataRow drTar;

            // ---------------------- Table ------------------------------
            drTar = dsTar.Tables["Tab"].NewRow();
            drTar["TableName"] = "tblWkstoÜbzug";
            // The row is added before its ID_Tables is read. The Col rows below store that value
            // as Tables_ID to point back at this table row.
            dsTar.Tables["Tab"].Rows.Add(drTar);

            // ---------------------- Column ------------------------------          
            DataRow drCol;
            drCol = dsTar.Tables["Col"].NewRow();
            drCol["ColumnName"] = "ID_Übzug";
            drCol["isPK"] = "True";
            drCol["PKname"] = "PK_tblWkstoÜbzug";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drTar["ID_Tables"];
            // The key is VARCHAR with length 10, twice the length of the key in tblWkstoZustz. The
            // two definitions are otherwise alike.
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "False";
            dsTar.Tables["Col"].Rows.Add(drCol);

            drCol = dsTar.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Beschreibung";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drTar["ID_Tables"];
            drCol["ColumnLength"] = 100;
            drCol["isNullable"] = "True";
            dsTar.Tables["Col"].Rows.Add(drCol);


            // ----------------------------------------------------------------------------------------       

            return dsTar;
        }
        /// <summary>
        /// With no Ref rows defined, this list names no referenced table, though it still contains
        /// one element.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>() { "" };
        public static string eeAufGwPlaceholder = "@AufGwID";
        /// <summary>
        /// Public static and null here, so its value is whatever some caller last assigned.
        /// </summary>
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;
    } // chk_ ------------------------
}
