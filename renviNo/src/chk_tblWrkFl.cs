/*
 * Describes tblWrkFl, a fourteen-column table with an auto-numbered INT key and four foreign keys,
 * as rows of a table-definition DataSet, and derives a plain SELECT from it. fktGetTableDef adds
 * one Tab row, then one Col row per column in declaration order, then one Ref row per foreign key.
 * The query methods rebuild that DataSet on every call but read only its Col rows, so the Ref rows
 * never reach the SQL text. The Ref rows and eeListReferenceTables name the same four referenced
 * tables and are kept in step only by hand.
 */
using System.Collections.Generic;
using System.Data;
namespace renviNo
{
    public static class chk_tblWrkFl // -------------------------------------------------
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
            // The "*" fallback applies only when the definition has no Col table. Since
            // fktGetTableDef always fills Col, the explicit fourteen-column list is used.
            if (dsTableDef.Tables.Contains("Col"))
            {
                lListColumnName = new List<string>();
                for (int i1 = 0; i1 < dsTableDef.Tables["Col"].Rows.Count; i1++)
                {
                    string lsSpaltenname = dsTableDef.Tables["Col"].Rows[i1]["ColumnName"].ToString();
                    // Skips a column name already collected, so a repeated ColumnName in the
                    // definition cannot produce a duplicate select item.
                    if (!lListColumnName.Contains(lsSpaltenname))
                        lListColumnName.Add(lsSpaltenname);
                }
            }
            // ---- Abfragestring zusammenstellen
            lsqlQuery = "Select tblWrkFl." + string.Join(", tblWrkFl.", lListColumnName);
            lsqlQuery = lsqlQuery ?? "";
            // ---- Join ----------------------
            lsqlQuery = lsqlQuery + " from tblWrkFl ";
            lsqlQuery = lsqlQuery ?? "";
            // The result lists all fourteen columns in definition order, each prefixed
            // "tblWrkFl.", from "Select tblWrkFl.ID_WrkFl, tblWrkFl.Name, tblWrkFl.AufGw_ID, ..."
            // through "tblWrkFl.PrCyribex_ID from tblWrkFl ". No join or filter is added, despite
            // the heading above.
            return lsqlQuery;
        }
        // ---- fktGetAlternateSqlQuery ---------------------------------
        /// <summary>Get alternate query of Selects, Joins ...</summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            // Yields the same string as fktGetSqlQuery, and also draws its column list from a
            // fresh call to fktGetTableDef.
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
            lsqlQuery = "Select tblWrkFl." + string.Join(", tblWrkFl.", lListColumnName);
            lsqlQuery = lsqlQuery ?? "";
            // ---- Join ----------------------
            lsqlQuery = lsqlQuery + " from tblWrkFl ";
            lsqlQuery = lsqlQuery ?? "";
            return lsqlQuery;
        }
        // ---- fktGetTableDef ---------------------------------
        /// <summary>create a DataSet definition in the same foramt as the "zClassTableDesign"-functions</summary>
        public static DataSet fktGetTableDef()
        {
            // This set must already contain tables named Tab, Col and Ref. All three are indexed
            // by name below, and Ref is needed here for the foreign-key rows.
            DataSet dsTar = new zClassDsEmptyTableDef();
            DataRow drTar;

            // ---------------------- Table ------------------------------
            drTar = dsTar.Tables["Tab"].NewRow();
            drTar["TableName"] = "tblWrkFl";
            // Adding the row first and reading ID_Tables afterwards gives every Col and Ref row
            // the same Tables_ID, binding them all to this single table row.
            dsTar.Tables["Tab"].Rows.Add(drTar);

            // ---------------------- Column ------------------------------          
            DataRow drCol;
            drCol = dsTar.Tables["Col"].NewRow();
            drCol["ColumnName"] = "ID_WrkFl";
            // ID_WrkFl is the only column flagged isPK, so the key is a single column named
            // PK_tblWrkFl.
            drCol["isPK"] = "True";
            drCol["PKname"] = "PK_tblWrkFl";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTar["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "False";
            // ID_WrkFl is the only column in this definition with AutoIncStart and AutoInc values.
            // Every other column leaves both fields unset.
            drCol["AutoIncStart"] = 21000000;
            drCol["AutoInc"] = 1;
            dsTar.Tables["Col"].Rows.Add(drCol);

            drCol = dsTar.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Name";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drTar["ID_Tables"];
            drCol["ColumnLength"] = 50;
            drCol["isNullable"] = "False";
            dsTar.Tables["Col"].Rows.Add(drCol);

            drCol = dsTar.Tables["Col"].NewRow();
            // This is the column the third Ref row points at tblAuftrGwerk.ID_AufGw. Because it is
            // not nullable, every row must name one.
            drCol["ColumnName"] = "AufGw_ID";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTar["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "False";
            dsTar.Tables["Col"].Rows.Add(drCol);

            drCol = dsTar.Tables["Col"].NewRow();
            drCol["ColumnName"] = "ZeitwertStart";
            drCol["ColumnType"] = "SMALLDATETIME";
            drCol["Tables_ID"] = drTar["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "False";
            dsTar.Tables["Col"].Rows.Add(drCol);

            // ZeitwertEnde may be null while ZeitwertStart may not. Both are SMALLDATETIME with
            // ColumnLength 0.
            drCol = dsTar.Tables["Col"].NewRow();
            drCol["ColumnName"] = "ZeitwertEnde";
            drCol["ColumnType"] = "SMALLDATETIME";
            drCol["Tables_ID"] = drTar["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "True";
            dsTar.Tables["Col"].Rows.Add(drCol);

            drCol = dsTar.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Aktiv";
            drCol["ColumnType"] = "BIT";
            drCol["Tables_ID"] = drTar["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "False";
            // The default is stored as the text "((0))", exactly as written, not as a number.
            // InfoErfolg-style BIT columns in the sibling definitions use the same text.
            drCol["DefaultValue"] = "((0))";
            dsTar.Tables["Col"].Rows.Add(drCol);

            drCol = dsTar.Tables["Col"].NewRow();
            // This is the nullable source column of the fourth Ref row, which points at
            // tblPerso.ID_Perso.
            drCol["ColumnName"] = "Perso_ID_Ersteller";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTar["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "True";
            dsTar.Tables["Col"].Rows.Add(drCol);

            drCol = dsTar.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Intervall";
            drCol["ColumnType"] = "SMALLINT";
            drCol["Tables_ID"] = drTar["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "False";
            dsTar.Tables["Col"].Rows.Add(drCol);

            drCol = dsTar.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Startbedingung";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drTar["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "True";
            dsTar.Tables["Col"].Rows.Add(drCol);

            drCol = dsTar.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Spalte";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drTar["ID_Tables"];
            drCol["ColumnLength"] = 50;
            drCol["isNullable"] = "True";
            dsTar.Tables["Col"].Rows.Add(drCol);

            drCol = dsTar.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Tabelle";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drTar["ID_Tables"];
            drCol["ColumnLength"] = 50;
            drCol["isNullable"] = "True";
            dsTar.Tables["Col"].Rows.Add(drCol);

            drCol = dsTar.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Display";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drTar["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "True";
            dsTar.Tables["Col"].Rows.Add(drCol);

            drCol = dsTar.Tables["Col"].NewRow();
            // KenZi_ID is the only VARCHAR foreign-key column in this definition. Its Ref row
            // points at tblKenZi.ID_KenZi.
            drCol["ColumnName"] = "KenZi_ID";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drTar["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "True";
            dsTar.Tables["Col"].Rows.Add(drCol);

            drCol = dsTar.Tables["Col"].NewRow();
            drCol["ColumnName"] = "PrCyribex_ID";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTar["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "True";
            dsTar.Tables["Col"].Rows.Add(drCol);

            // ---------------------- Foreign Key ------------------------------         
            DataRow drRef;
            // Each Ref row's ColumnName must match a ColumnName from the Col rows above. Nothing
            // here checks that pairing, so a renamed column needs its Ref row changed too.
            drRef = dsTar.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTar["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblWrkFl_tblKenZi";
            drRef["ColumnName"] = "KenZi_ID";
            drRef["RefTableName"] = "tblKenZi";
            drRef["RefColumnName"] = "ID_KenZi";
            dsTar.Tables["Ref"].Rows.Add(drRef);

            drRef = dsTar.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTar["ID_Tables"];
            // The constraint name joins the two table names, FK_ plus tblWrkFl plus the referenced
            // table, as in every Ref row of these definitions.
            drRef["ConstraintName"] = "FK_tblWrkFl_tblWebProcCyribex";
            drRef["ColumnName"] = "PrCyribex_ID";
            drRef["RefTableName"] = "tblWebProcCyribex";
            drRef["RefColumnName"] = "ID_PrCyribex";
            dsTar.Tables["Ref"].Rows.Add(drRef);

            drRef = dsTar.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTar["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblWrkFl_tblAuftrGwerk";
            drRef["ColumnName"] = "AufGw_ID";
            drRef["RefTableName"] = "tblAuftrGwerk";
            drRef["RefColumnName"] = "ID_AufGw";
            dsTar.Tables["Ref"].Rows.Add(drRef);

            drRef = dsTar.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTar["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblWrkFl_tblPerso";
            drRef["ColumnName"] = "Perso_ID_Ersteller";
            drRef["RefTableName"] = "tblPerso";
            drRef["RefColumnName"] = "ID_Perso";
            dsTar.Tables["Ref"].Rows.Add(drRef);


            // ----------------------------------------------------------------------------------------       

            return dsTar;
        }
        /// <summary>
        /// This must list the same tables as the Ref rows above, in the same order: KenZi,
        /// WebProcCyribex, AuftrGwerk, Perso.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>() { "tblKenZi", "tblWebProcCyribex", "tblAuftrGwerk", "tblPerso" };
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;
    } // chk_ ------------------------
}
