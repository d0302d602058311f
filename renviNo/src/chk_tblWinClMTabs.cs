/*
 * Describes the tblWinClMTabs table in memory and derives a SELECT statement from that
 * description. fktGetTableDef builds a new schema DataSet with one Tab row and two Col rows. Both
 * query methods rebuild it on each call and keep only the ColumnName of every Col row. The table
 * consists of an auto-incrementing integer key starting at 333000000 and a required Header text of
 * up to 100 characters, with no foreign keys.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace renviNo
{
    public static class chk_tblWinClMTabs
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
            // The "*" default applies only when the definition lacks a Col table; otherwise the
            // list is rebuilt from the column rows below.
            List<string> columnList = new List<string>(new string[] { "*" });

            if (table_Def.Tables.Contains("Col"))
            {
                columnList = new List<string>();
                // Walks the Col rows in the order they were added and skips names already taken,
                // so the select list has no repeats and follows the definition order.
                for (int ii = 0; ii < table_Def.Tables["Col"].Rows.Count; ii++)
                {
                    string colName = table_Def.Tables["Col"].Rows[ii]["ColumnName"].ToString();
                    if (!columnList.Contains(colName)) { columnList.Add(colName); }
                }
            }
            // For this table the result is "Select tblWinClMTabs.ID_WcTab, tblWinClMTabs.Header
            // from tblWinClMTabs ". Column names are inserted without quoting.
            sqlQuery = @"Select tblWinClMTabs." + string.Join(@", tblWinClMTabs.", columnList);
            sqlQuery = sqlQuery ?? "";
            sqlQuery += " from tblWinClMTabs ";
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
            // Repeats fktGetSqlQuery exactly, so both entry points yield the same statement. A
            // change to one has to be copied to the other to keep them in step.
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

            sqlQuery = @"Select tblWinClMTabs." + string.Join(@", tblWinClMTabs.", columnList);
            sqlQuery = sqlQuery ?? "";
            sqlQuery += " from tblWinClMTabs ";
            sqlQuery = sqlQuery ?? "";
            return sqlQuery;
        }

        /// <summary>
        /// method to return all table information
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            // The Tab, Col and Ref tables are looked up by name on the object returned from
            // zClassDsEmptyTableDef, so that type has to supply tables with those names and the
            // columns written below.
            DataSet zPublicTable_Def = new zClassDsEmptyTableDef();
            DataRow tblDef;


            //--- table definition [Tab] ---//
            {
                // Adding the table row first lets its ID_Tables value be read and stamped onto
                // each column row as Tables_ID.
                DataRow zPublicTable_DefTableRow = zPublicTable_Def.Tables["Tab"].NewRow();
                zPublicTable_DefTableRow["TableName"] = "tblWinClMTabs";
                zPublicTable_Def.Tables["Tab"].Rows.Add(zPublicTable_DefTableRow);


                //--- table section [Col] ---//
                tblDef = zPublicTable_Def.Tables["Col"].NewRow();
                // ID_WcTab is the single-column primary key PK_tblWinClMTabs, and 10 is the length
                // recorded for INT. Generated keys start at 333000000 with an increment of 1.
                tblDef["ColumnName"] = "ID_WcTab";
                tblDef["isPK"] = "True";
                tblDef["PKname"] = "PK_tblWinClMTabs";
                tblDef["ColumnType"] = "INT";
                tblDef["Tables_ID"] = zPublicTable_DefTableRow["ID_Tables"];
                tblDef["ColumnLength"] = 10;
                tblDef["isNullable"] = "False";
                tblDef["AutoIncStart"] = 333000000;
                tblDef["AutoInc"] = 1;
                zPublicTable_Def.Tables["Col"].Rows.Add(tblDef);

                tblDef = zPublicTable_Def.Tables["Col"].NewRow();
                // Header sets no AutoInc or DefaultValue entries, so those fields keep whatever
                // the new Col row starts with.
                tblDef["ColumnName"] = "Header";
                tblDef["ColumnType"] = "VARCHAR";
                tblDef["Tables_ID"] = zPublicTable_DefTableRow["ID_Tables"];
                tblDef["ColumnLength"] = 100;
                tblDef["isNullable"] = "False";
                zPublicTable_Def.Tables["Col"].Rows.Add(tblDef);

            }
            return zPublicTable_Def;
        }

        /// <summary>
        /// Contains only an empty entry, since this table references no others. These public static
        /// fields are shared across the process and can be reassigned at run time, and the two null
        /// fields need null handling wherever they are read.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>(new string[] { ""});
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;


    }
}
