/*
 * Builds a fixed, in-memory description of the tblWinClKateg table and turns it into a SELECT
 * statement. fktGetTableDef fills a fresh schema DataSet with one Tab row naming the table and one
 * Col row per column. Both query methods call it on every invocation and read only the ColumnName
 * values from Col to build the select list. The table has an auto-incrementing integer key and a
 * required 50-character text column, and it defines no foreign keys.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace renviNo
{
    public static class chk_tblWinClKateg
    {


        /// <summary>
        /// query for table definitions as Data Table
        /// </summary>
        /// <param name="param">
        /// optional additional sql parameter definition
        /// item1: whereClauseColumnName
        /// item2: parameter prefix, parameter maxLength, parameter value
        /// </param>
        /// <returns>sql query</returns>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string sqlQuery = "";

            DataSet table_Def = fktGetTableDef();
            // The list starts as a single "*" so that, if the definition has no Col table, the
            // query selects tblWinClKateg.* instead of named columns.
            List<string> columnList = new List<string>(new string[] { "*" });

            if (table_Def.Tables.Contains("Col"))
            {
                columnList = new List<string>();
                // Collects column names in definition order. The Contains check keeps only the
                // first of any repeated name, so each column appears once in the select list.
                for (int ii = 0; ii < table_Def.Tables["Col"].Rows.Count; ii++)
                {
                    string colName = table_Def.Tables["Col"].Rows[ii]["ColumnName"].ToString();
                    if (!columnList.Contains(colName)) { columnList.Add(colName); }
                }
            }
            // Prefixing each name with the table name gives, for the two defined columns, "Select
            // tblWinClKateg.ID_WinKa, tblWinClKateg.Bezeichnung from tblWinClKateg ", with a space
            // left after the table name.
            sqlQuery = @"Select tblWinClKateg." + string.Join(@", tblWinClKateg.", columnList);
            sqlQuery = sqlQuery ?? "";
            sqlQuery += " from tblWinClKateg ";
            sqlQuery = sqlQuery ?? "";
            return sqlQuery;
        }

        /// <summary>
        /// query for table definitions as Data Table
        /// </summary>
        /// <param name="param">
        /// optional additional sql parameter definition
        /// item1: whereClauseColumnName
        /// item2: parameter prefix, parameter maxLength, parameter value
        /// </param>
        /// <returns>sql query</returns>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            // Builds the same text as fktGetSqlQuery step for step, so both methods return
            // identical queries for this table.
            string sqlQuery = "";

            DataSet table_Def = fktGetTableDef();
            List<string> columnList = new List<string>(new string[] { "*" });

            if (table_Def.Tables.Contains("Col"))
            {
                columnList = new List<string>();
                for (int ii = 0; ii < table_Def.Tables["Col"].Rows.Count; ii++)
                {
                    string colName = table_Def.Tables["Col"].Rows[ii]["ColumnName"].ToString();
                    if (!columnList.Contains(colName)) { columnList.Add(colName); }
                }
            }

            sqlQuery = @"Select tblWinClKateg." + string.Join(@", tblWinClKateg.", columnList);
            sqlQuery = sqlQuery ?? "";
            sqlQuery += " from tblWinClKateg ";
            sqlQuery = sqlQuery ?? "";
            return sqlQuery;
        }

        /// <summary>
        /// method to return all table information
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            // A new DataSet is created on each call, so a caller that changes the returned rows
            // does not affect later calls or the query methods.
            DataSet zPublicTable_Def = new zClassDsEmptyTableDef();
            DataRow tblDef;


            //--- table definition [Tab] ---//
            {
                // The Tab row is added before the columns so that its ID_Tables value can be
                // copied into each column's Tables_ID, linking the columns to this table.
                DataRow zPublicTable_DefTableRow = zPublicTable_Def.Tables["Tab"].NewRow();
                zPublicTable_DefTableRow["TableName"] = "tblWinClKateg";
                zPublicTable_Def.Tables["Tab"].Rows.Add(zPublicTable_DefTableRow);


                //--- table section [Col] ---//
                tblDef = zPublicTable_Def.Tables["Col"].NewRow();
                // The key column is a 10-digit INT primary key named PK_tblWinClKateg and is not
                // nullable. Its generated values begin at 560000000 and step by 1.
                tblDef["ColumnName"] = "ID_WinKa";
                tblDef["isPK"] = "True";
                tblDef["PKname"] = "PK_tblWinClKateg";
                tblDef["ColumnType"] = "INT";
                tblDef["Tables_ID"] = zPublicTable_DefTableRow["ID_Tables"];
                tblDef["ColumnLength"] = 10;
                tblDef["isNullable"] = "False";
                tblDef["AutoIncStart"] = 560000000;
                tblDef["AutoInc"] = 1;
                zPublicTable_Def.Tables["Col"].Rows.Add(tblDef);

                tblDef = zPublicTable_Def.Tables["Col"].NewRow();
                tblDef["ColumnName"] = "Bezeichnung";
                tblDef["ColumnType"] = "VARCHAR";
                tblDef["Tables_ID"] = zPublicTable_DefTableRow["ID_Tables"];
                tblDef["ColumnLength"] = 50;
                tblDef["isNullable"] = "False";
                zPublicTable_Def.Tables["Col"].Rows.Add(tblDef);

            }
            return zPublicTable_Def;
        }

        /// <summary>
        /// Holds one empty string and no table names, which matches the lack of a Ref section in
        /// this definition. Because it is public static and not readonly, it and the fields below
        /// are shared across the process and any caller can reassign them.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>(new string[] { ""});
        public static string eeAufGwPlaceholder = "@AufGwID";
        /// <summary>
        /// Both of these fields are left null here, so code that reads them must handle null.
        /// </summary>
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;


    }
}
