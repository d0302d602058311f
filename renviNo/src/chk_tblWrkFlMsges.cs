/*
 * Describes tblWrkFlMsges, a five-column table with an auto-numbered INT key, a text of up to 2000
 * characters and three required foreign keys, as rows of a table-definition DataSet.
 * fktGetTableDef adds one Tab row, five Col rows in column order and three Ref rows in a different
 * order: Langu_ID first, then WMsKa_ID, then WfStp_ID. Both query methods rebuild the definition
 * on every call and select its Col columns, qualified by the table name. eeListReferenceTables
 * follows the order of the Ref rows, not the order of the columns.
 */
using System.Collections.Generic;
using System.Data;
namespace renviNo
{
    public static class chk_tblWrkFlMsges // -------------------------------------------------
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
            // A Col table is always present here, so the "*" fallback, which would give "Select
            // tblWrkFlMsges.* from tblWrkFlMsges ", is not used.
            if (dsTableDef.Tables.Contains("Col"))
            {
                lListColumnName = new List<string>();
                for (int i1 = 0; i1 < dsTableDef.Tables["Col"].Rows.Count; i1++)
                {
                    string lsSpaltenname = dsTableDef.Tables["Col"].Rows[i1]["ColumnName"].ToString();
                    // Only the first row carrying a given column name contributes it, which keeps
                    // the select list free of repeats.
                    if (!lListColumnName.Contains(lsSpaltenname))
                        lListColumnName.Add(lsSpaltenname);
                }
            }
            // ---- Abfragestring zusammenstellen
            lsqlQuery = "Select tblWrkFlMsges." + string.Join(", tblWrkFlMsges.", lListColumnName);
            lsqlQuery = lsqlQuery ?? "";
            // ---- Join ----------------------
            lsqlQuery = lsqlQuery + " from tblWrkFlMsges ";
            lsqlQuery = lsqlQuery ?? "";
            // Yields "Select tblWrkFlMsges.ID_WfMsg, tblWrkFlMsges.WfStp_ID,
            // tblWrkFlMsges.WMsKa_ID, tblWrkFlMsges.Text, tblWrkFlMsges.Langu_ID from
            // tblWrkFlMsges ", in the order the Col rows are added.
            return lsqlQuery;
        }
        // ---- fktGetAlternateSqlQuery ---------------------------------
        /// <summary>Get alternate query of Selects, Joins ...</summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            // Builds the same text as fktGetSqlQuery from the same definition, so the two always
            // agree.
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
            lsqlQuery = "Select tblWrkFlMsges." + string.Join(", tblWrkFlMsges.", lListColumnName);
            lsqlQuery = lsqlQuery ?? "";
            // ---- Join ----------------------
            lsqlQuery = lsqlQuery + " from tblWrkFlMsges ";
            lsqlQuery = lsqlQuery ?? "";
            return lsqlQuery;
        }
        // ---- fktGetTableDef ---------------------------------
        /// <summary>create a DataSet definition in the same foramt as the "zClassTableDesign"-functions</summary>
        public static DataSet fktGetTableDef()
        {
            // Tab, Col and Ref must exist in the empty definition set, since each is indexed by
            // name below.
            DataSet dsTar = new zClassDsEmptyTableDef();
            DataRow drTar;

            // ---------------------- Table ------------------------------
            drTar = dsTar.Tables["Tab"].NewRow();
            drTar["TableName"] = "tblWrkFlMsges";
            // Read after the add, this row's ID_Tables becomes the Tables_ID of every Col and Ref
            // row that follows.
            dsTar.Tables["Tab"].Rows.Add(drTar);

            // ---------------------- Column ------------------------------          
            DataRow drCol;
            drCol = dsTar.Tables["Col"].NewRow();
            drCol["ColumnName"] = "ID_WfMsg";
            drCol["isPK"] = "True";
            drCol["PKname"] = "PK_tblWrkFlMsges";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTar["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "False";
            // Carries AutoIncStart 1 and AutoInc 1, while tblWrkFl uses AutoIncStart 21000000 with
            // the same AutoInc. No other column here has either value.
            drCol["AutoIncStart"] = 1;
            drCol["AutoInc"] = 1;
            dsTar.Tables["Col"].Rows.Add(drCol);

            drCol = dsTar.Tables["Col"].NewRow();
            // Required link to tblWrkFlSteps.ID_WfStp through the third Ref row.
            drCol["ColumnName"] = "WfStp_ID";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTar["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "False";
            dsTar.Tables["Col"].Rows.Add(drCol);

            drCol = dsTar.Tables["Col"].NewRow();
            drCol["ColumnName"] = "WMsKa_ID";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTar["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "False";
            dsTar.Tables["Col"].Rows.Add(drCol);

            drCol = dsTar.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Text";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drTar["ID_Tables"];
            // Text is the only nullable column in this definition, and the only VARCHAR, with
            // ColumnLength 2000.
            drCol["ColumnLength"] = 2000;
            drCol["isNullable"] = "True";
            dsTar.Tables["Col"].Rows.Add(drCol);

            drCol = dsTar.Tables["Col"].NewRow();
            // Although defined last among the columns, Langu_ID gets the first Ref row below,
            // which is why tblLangu leads eeListReferenceTables.
            drCol["ColumnName"] = "Langu_ID";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTar["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "False";
            dsTar.Tables["Col"].Rows.Add(drCol);

            // ---------------------- Foreign Key ------------------------------         
            DataRow drRef;
            // Ref rows are added in the order Langu_ID, WMsKa_ID, WfStp_ID. eeListReferenceTables
            // repeats that order, so reordering these rows means reordering the list too.
            drRef = dsTar.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTar["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblWrkFlMsges_tblLangu";
            drRef["ColumnName"] = "Langu_ID";
            drRef["RefTableName"] = "tblLangu";
            drRef["RefColumnName"] = "ID_Langu";
            dsTar.Tables["Ref"].Rows.Add(drRef);

            drRef = dsTar.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTar["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblWrkFlMsges_tblWrkFlMsKat";
            drRef["ColumnName"] = "WMsKa_ID";
            drRef["RefTableName"] = "tblWrkFlMsKat";
            drRef["RefColumnName"] = "ID_WMsKa";
            dsTar.Tables["Ref"].Rows.Add(drRef);

            drRef = dsTar.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTar["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblWrkFlMsges_tblWrkFlSteps";
            drRef["ColumnName"] = "WfStp_ID";
            drRef["RefTableName"] = "tblWrkFlSteps";
            drRef["RefColumnName"] = "ID_WfStp";
            dsTar.Tables["Ref"].Rows.Add(drRef);


            // ----------------------------------------------------------------------------------------       

            return dsTar;
        }
        /// <summary>
        /// Three entries, one per Ref row, each the RefTableName of that row, in the order the rows
        /// are added.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>() { "tblLangu", "tblWrkFlMsKat", "tblWrkFlSteps" };
        public static string eeAufGwPlaceholder = "@AufGwID";
        /// <summary>
        /// Public static and null. Any value here comes from an assignment made outside this class.
        /// </summary>
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;
    } // chk_ ------------------------
}
