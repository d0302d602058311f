/*
 * Describes tblAllplChnge, whose rows each carry an optional AufGw_ID that refers to
 * tblAuftrGwerk, and builds SELECT text from that description. fktGetTableDef supplies the Tab,
 * Col and Ref rows, and both query builders read the Col rows for their select list. Both builders
 * add a constant NewAddedRow column and can filter on AufGw_ID without any join. The two builders
 * differ only in whitespace.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;


namespace renviNo
{
    public static class chk_tblAllplChnge
    {
        /// <summary>
        /// Lists the single table named by the one Ref row in fktGetTableDef.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string> { "tblAuftrGwerk" };
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;



        /// <summary>
        /// Reads from tblAllplChnge alone, so the unqualified AufGw_ID in the filter cannot be
        /// ambiguous.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string sqlQuery = "";
            DataSet dsDefTab = fktGetTableDef();
            // Falls back to "tblAllplChnge.*" when no Col table exists.
            List<string> listColumns = new List<string> { "*" };
            if (dsDefTab.Tables.Contains("Col"))
            {
                listColumns = new List<string>();
                for (int p = 0; p < dsDefTab.Tables["Col"].Rows.Count; p++)
                {
                    string columnName = dsDefTab.Tables["Col"].Rows[p]["ColumnName"].ToString();
                    // Keeps the first occurrence of each column name.
                    if (!listColumns.Contains(columnName)) listColumns.Add(columnName);
                }
            }
            // The four defined columns give "Select tblAllplChnge.ID_APChg,
            // tblAllplChnge.AufGw_ID, tblAllplChnge.Bezeichnung, tblAllplChnge.Beschreibung".
            sqlQuery = "Select tblAllplChnge." + string.Join(", tblAllplChnge.", listColumns);
            // Every returned row carries NewAddedRow = 0, a column that exists only in the result
            // and not in the table definition.
            sqlQuery += " , 0 as NewAddedRow ";
            sqlQuery += " from tblAllplChnge ";

            // AufGw_ID is nullable, so rows with no AufGw_ID never satisfy this filter and appear
            // only when addAufGwWhere is false.
            if (addAufGwWhere) sqlQuery += " where AufGw_ID = " + eeAufGwPlaceholder;
            return sqlQuery;
        }

        /// <summary>
        /// Matches fktGetSqlQuery except for the space before the NewAddedRow comma.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string sqlQuery = "";
            DataSet dsDefTab = fktGetTableDef();
            List<string> listColumns = new List<string> { "*" };
            if (dsDefTab.Tables.Contains("Col"))
            {
                listColumns = new List<string>();
                for (int p = 0; p < dsDefTab.Tables["Col"].Rows.Count; p++)
                {
                    string columnName = dsDefTab.Tables["Col"].Rows[p]["ColumnName"].ToString();
                    if (!listColumns.Contains(columnName)) listColumns.Add(columnName);
                }
            }
            sqlQuery = "Select tblAllplChnge." + string.Join(", tblAllplChnge.", listColumns);
            sqlQuery += ", 0 as NewAddedRow ";
            sqlQuery += " from tblAllplChnge ";

            if (addAufGwWhere) sqlQuery += " where AufGw_ID = " + eeAufGwPlaceholder;
            return sqlQuery;
        }

        /// <summary>
        /// Returns a new definition on each call, with Col and Ref rows tied to the Tab row through
        /// its ID_Tables.
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            DataSet dsDefTab = new zClassDsEmptyTableDef();
            DataRow drTab= dsDefTab.Tables["Tab"].NewRow();
            drTab["TableName"] = "tblAllplChnge"; dsDefTab.Tables["Tab"].Rows.Add(drTab);

            DataRow drCol = dsDefTab.Tables["Col"].NewRow();
            // ID_APChg is the only key and the only auto-increment column, starting at 2000000000
            // with step 1.
            drCol["ColumnName"] = "ID_APChg"; drCol["isPK"] = "TRUE"; drCol["PKname"] = "PK_tblAllplChnge"; drCol["ColumnType"] = "INT"; drCol["Tables_ID"] = drTab["ID_Tables"]; drCol["ColumnLength"] = 10; drCol["isNullable"] = "FALSE"; drCol["AutoIncStart"] = 2000000000; drCol["AutoInc"] = 1; dsDefTab.Tables["Col"].Rows.Add(drCol);
            drCol = dsDefTab.Tables["Col"].NewRow();
            drCol["ColumnName"] = "AufGw_ID"; drCol["ColumnType"] = "INT"; drCol["Tables_ID"] = drTab["ID_Tables"]; drCol["ColumnLength"] = 10; drCol["isNullable"] = "TRUE"; dsDefTab.Tables["Col"].Rows.Add(drCol);
            drCol = dsDefTab.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Bezeichnung"; drCol["ColumnType"] = "VARCHAR"; drCol["Tables_ID"] = drTab["ID_Tables"]; drCol["ColumnLength"] = 200; drCol["isNullable"] = "TRUE"; dsDefTab.Tables["Col"].Rows.Add(drCol);
            drCol = dsDefTab.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Beschreibung"; drCol["ColumnType"] = "VARCHAR"; drCol["Tables_ID"] = drTab["ID_Tables"]; drCol["ColumnLength"] = -1; drCol["isNullable"] = "TRUE"; dsDefTab.Tables["Col"].Rows.Add(drCol);

            // The single Ref row links AufGw_ID to tblAuftrGwerk.ID_AufGw.
            DataRow drRef = dsDefTab.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTab["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblAuftrGwerk_tblAllplChnge"; drRef["ColumnName"] = "AufGw_ID"; drRef["RefTableName"] = "tblAuftrGwerk"; drRef["RefColumnName"] = "ID_AufGw"; dsDefTab.Tables["Ref"].Rows.Add(drRef);
            return dsDefTab;
        }


    }
}
