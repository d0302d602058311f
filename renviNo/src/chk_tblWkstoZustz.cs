/*
 * Describes the two-column table tblWkstoZustz as rows of a table-definition DataSet and builds a
 * plain SELECT from that description. fktGetTableDef fills one Tab row and two Col rows, the key
 * ID_Zustz and then Beschreibung, and adds no Ref rows. Both query methods call fktGetTableDef
 * again on every call and turn its Col rows into a table-qualified column list, so the SELECT
 * always follows the columns, and their order, defined there. The public static fields at the end
 * are shared, writable settings that any caller can reassign for every user of this class.
 */
using System.Collections.Generic;
using System.Data;
namespace renviNo
{
    public static class chk_tblWkstoZustz // -------------------------------------------------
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
            // Without a Col table the list keeps its single "*" entry and the result becomes
            // "Select tblWkstoZustz.* from tblWkstoZustz ". fktGetTableDef below always fills Col,
            // so the loop is the path actually taken.
            if (dsTableDef.Tables.Contains("Col"))
            {
                lListColumnName = new List<string>();
                for (int i1 = 0; i1 < dsTableDef.Tables["Col"].Rows.Count; i1++)
                {
                    string lsSpaltenname = dsTableDef.Tables["Col"].Rows[i1]["ColumnName"].ToString();
                    // A name already collected is skipped, so a column defined twice appears once,
                    // at the position of its first row.
                    if (!lListColumnName.Contains(lsSpaltenname))
                        lListColumnName.Add(lsSpaltenname);
                }
            }
            // ---- Abfragestring zusammenstellen
            lsqlQuery = "Select tblWkstoZustz." + string.Join(", tblWkstoZustz.", lListColumnName);
            lsqlQuery = lsqlQuery ?? "";
            // ---- Join ----------------------
            lsqlQuery = lsqlQuery + " from tblWkstoZustz ";
            lsqlQuery = lsqlQuery ?? "";
            // With the two columns defined below, the text is "Select tblWkstoZustz.ID_Zustz,
            // tblWkstoZustz.Beschreibung from tblWkstoZustz ". The trailing space keeps any clause
            // appended directly to it separated.
            return lsqlQuery;
        }
        // ---- fktGetAlternateSqlQuery ---------------------------------
        /// <summary>Get alternate query of Selects, Joins ...</summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            // Builds the same text as fktGetSqlQuery by identical steps, so a change to one has to
            // be mirrored in the other to keep them equal.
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
            lsqlQuery = "Select tblWkstoZustz." + string.Join(", tblWkstoZustz.", lListColumnName);
            lsqlQuery = lsqlQuery ?? "";
            // ---- Join ----------------------
            lsqlQuery = lsqlQuery + " from tblWkstoZustz ";
            lsqlQuery = lsqlQuery ?? "";
            return lsqlQuery;
        }
        // ---- fktGetTableDef ---------------------------------
        /// <summary>create a DataSet definition in the same foramt as the "zClassTableDesign"-functions</summary>
        public static DataSet fktGetTableDef()
        {
            // The empty definition set must already hold tables named Tab and Col, because every
            // NewRow below looks them up by name and fails if one is missing.
            DataSet dsTar = new zClassDsEmptyTableDef();
            DataRow drTar;

            // ---------------------- Table ------------------------------
            drTar = dsTar.Tables["Tab"].NewRow();
            drTar["TableName"] = "tblWkstoZustz";
            // ID_Tables is read from this row only after it has been added. Each Col row copies
            // that value into Tables_ID, which ties the row to this table.
            dsTar.Tables["Tab"].Rows.Add(drTar);

            // ---------------------- Column ------------------------------          
            DataRow drCol;
            drCol = dsTar.Tables["Col"].NewRow();
            drCol["ColumnName"] = "ID_Zustz";
            // Flags are written as the text "True" or "False", not as booleans, and PKname names
            // the key that this column belongs to.
            drCol["isPK"] = "True";
            drCol["PKname"] = "PK_tblWkstoZustz";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drTar["ID_Tables"];
            drCol["ColumnLength"] = 5;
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
        /// The sibling definitions fill this list with the RefTableName of each Ref row. Here
        /// fktGetTableDef adds no Ref rows, yet the list still holds one entry rather than none.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>() { "" };
        public static string eeAufGwPlaceholder = "@AufGwID";
        /// <summary>
        /// Null by default. Because the field is public and static, an assignment changes it for
        /// every caller at once.
        /// </summary>
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;
    } // chk_ ------------------------
}
