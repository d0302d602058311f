/*
 * Holds an in-memory definition of the tblLogKateg table and builds a select statement from it.
 * fktGetTableDef fills a new zClassDsEmptyTableDef DataSet with one Tab row and no reference rows.
 * It also adds two Col rows: an INT key and a non-null VARCHAR of length 100. Both query methods
 * rebuild that definition on each call and take their column list from its Col rows, so a column
 * added there also appears in the select text.
 */
using System;
using System.Collections.Generic;

namespace renviNo
{
    public static class chk_tblLogKateg
    {
        /// <summary>
        /// Contains a single empty string, so its Count is 1 even though fktGetTableDef defines no
        /// references.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string> { "" };
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;

        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string tmpRet = "";
            System.Data.DataSet dsRefTables = fktGetTableDef();
            // The star is kept only if the DataSet lacks a Col table; the result is then "Select
            // tblLogKateg.* from tblLogKateg ".
            var ColNames = new List<string> { "*" };
            if (dsRefTables.Tables.Contains("Col"))
            {
                ColNames = new List<string>();
                for (var i = 0; i <= dsRefTables.Tables["Col"].Rows.Count - 1; i++)
                {
                    var newColumnName = dsRefTables.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // Keeps each column name once, in first-seen order, so a repeated Col row does
                    // not add a second select column.
                    if (!ColNames.Contains(newColumnName))
                        ColNames.Add(newColumnName);
                }
            }
            // The literal prefixes the first name and Join prefixes every later one; the two
            // defined columns give "Select tblLogKateg.ID_ErKat, tblLogKateg.Bezeichnung",
            // followed by " from tblLogKateg ".
            tmpRet = "Select tblLogKateg." + String.Join(", tblLogKateg.", ColNames);
tmpRet = tmpRet ?? "";
            tmpRet += " from tblLogKateg ";
tmpRet = tmpRet ?? "";
            return tmpRet;
        }

        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string tmpRet = "";
            System.Data.DataSet dsRefTables = fktGetTableDef();
            var ColNames = new List<string> { "*" };
            if (dsRefTables.Tables.Contains("Col"))
            {
                ColNames = new List<string>();
                for (var i = 0; i <= dsRefTables.Tables["Col"].Rows.Count - 1; i++)
                {
                    var newColumnName = dsRefTables.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!ColNames.Contains(newColumnName))
                        ColNames.Add(newColumnName);
                }
            }
            tmpRet = "Select tblLogKateg." + String.Join(", tblLogKateg.", ColNames);
tmpRet = tmpRet ?? "";
            tmpRet += " from tblLogKateg ";
tmpRet = tmpRet ?? "";
            return tmpRet;
        }

        public static System.Data.DataSet fktGetTableDef()
        {
            System.Data.DataSet dsRefTabDef = new zClassDsEmptyTableDef();
            System.Data.DataRow myRowTab = dsRefTabDef.Tables["Tab"].NewRow();
            System.Data.DataRow myRowCol = dsRefTabDef.Tables["Col"].NewRow();
            // Tabellendefinition
            myRowTab["TableName"] = "tblLogKateg";
            dsRefTabDef.Tables["Tab"].Rows.Add(myRowTab);

            // Spaltendefinition
            myRowCol = dsRefTabDef.Tables["Col"].NewRow();
            myRowCol["ColumnName"] = "ID_ErKat";
            myRowCol["isPK"] = "True";
            myRowCol["PKname"] = "PK_tblLogKateg";
            myRowCol["ColumnType"] = "INT";
            myRowCol["Tables_ID"] = myRowTab["ID_Tables"];
            myRowCol["ColumnLength"] = 10;
            myRowCol["isNullable"] = "False";
            dsRefTabDef.Tables["Col"].Rows.Add(myRowCol);

            myRowCol = dsRefTabDef.Tables["Col"].NewRow();
            myRowCol["ColumnName"] = "Bezeichnung";
            myRowCol["ColumnType"] = "VARCHAR";
            myRowCol["Tables_ID"] = myRowTab["ID_Tables"];
            myRowCol["ColumnLength"] = 100;
            myRowCol["isNullable"] = "False";
            dsRefTabDef.Tables["Col"].Rows.Add(myRowCol);

            return dsRefTabDef;
        }
    }
}
