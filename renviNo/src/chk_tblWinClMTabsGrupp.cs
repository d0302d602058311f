/*
 * Describes the tblWinClMTabsGrupp link table in memory and builds a SELECT over its columns in
 * two quoting styles. fktGetTableDef creates a fresh schema DataSet. Its Col rows list two integer
 * key columns and a nullable Order column, and its Ref rows tie each key column to its parent
 * table. fktGetSqlQuery wraps every column in square brackets, while fktGetAlternateSqlQuery wraps
 * them in backticks; both read only the ColumnName values from the definition. The names in
 * eeListReferenceTables match the two RefTableName values.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace renviNo
{
    public static class chk_tblWinClMTabsGrupp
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
            // The list stays "*" only if the definition has no Col table.
            List<string> columnList = new List<string>(new string[] { "*" });

            if (table_Def.Tables.Contains("Col"))
            {
                columnList = new List<string>();
                // Each name is added once, in definition order, so the two key columns come first
                // and Order comes last.
                for (int ii = 0; ii < table_Def.Tables["Col"].Rows.Count; ii++)
                {
                    string colName = table_Def.Tables["Col"].Rows[ii]["ColumnName"].ToString();
                    if (!columnList.Contains(colName)) { columnList.Add(colName); }
                }
            }
            // Quoting is needed because Order is an SQL reserved word, and square brackets are the
            // SQL Server form of it. The result is "Select tblWinClMTabsGrupp.[WcTab_ID],
            // tblWinClMTabsGrupp.[WcGru_ID], tblWinClMTabsGrupp.[Order] from tblWinClMTabsGrupp ".
            sqlQuery = @"Select tblWinClMTabsGrupp.[" + string.Join(@"], tblWinClMTabsGrupp.[", columnList) + @"]";
            sqlQuery = sqlQuery ?? "";
            sqlQuery += " from tblWinClMTabsGrupp ";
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

            // Builds the same select list with backtick quoting, the identifier form MySQL uses,
            // for example tblWinClMTabsGrupp.`Order`. Apart from the quote characters, the text
            // matches fktGetSqlQuery.
            sqlQuery = @"Select tblWinClMTabsGrupp.`" + string.Join(@"`, tblWinClMTabsGrupp.`", columnList) + @"`";
            sqlQuery = sqlQuery ?? "";
            sqlQuery += " from tblWinClMTabsGrupp ";
            sqlQuery = sqlQuery ?? "";
            return sqlQuery;
        }

        /// <summary>
        /// method to return all table information
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            DataSet zPublicTable_Def = new zClassDsEmptyTableDef();
            DataRow tblDef;


            //--- table definition [Tab] ---//
            {
                // The table row goes in first so that each Col and Ref row below can copy its
                // ID_Tables into Tables_ID.
                DataRow zPublicTable_DefTableRow = zPublicTable_Def.Tables["Tab"].NewRow();
                zPublicTable_DefTableRow["TableName"] = "tblWinClMTabsGrupp";
                zPublicTable_Def.Tables["Tab"].Rows.Add(zPublicTable_DefTableRow);


                //--- table section [Col] ---//
                tblDef = zPublicTable_Def.Tables["Col"].NewRow();
                // WcTab_ID and WcGru_ID both carry isPK "True" with the same PKname, so together
                // they form one two-column primary key. Neither sets AutoInc values; their values
                // are tied by the Ref rows below to keys of the parent tables.
                tblDef["ColumnName"] = "WcTab_ID";
                tblDef["isPK"] = "True";
                tblDef["PKname"] = "PK_tblWinClMTabsGrupp";
                tblDef["ColumnType"] = "INT";
                tblDef["Tables_ID"] = zPublicTable_DefTableRow["ID_Tables"];
                tblDef["ColumnLength"] = 10;
                tblDef["isNullable"] = "False";
                zPublicTable_Def.Tables["Col"].Rows.Add(tblDef);

                tblDef = zPublicTable_Def.Tables["Col"].NewRow();
                tblDef["ColumnName"] = "WcGru_ID";
                tblDef["isPK"] = "True";
                tblDef["PKname"] = "PK_tblWinClMTabsGrupp";
                tblDef["ColumnType"] = "INT";
                tblDef["Tables_ID"] = zPublicTable_DefTableRow["ID_Tables"];
                tblDef["ColumnLength"] = 10;
                tblDef["isNullable"] = "False";
                zPublicTable_Def.Tables["Col"].Rows.Add(tblDef);

                tblDef = zPublicTable_Def.Tables["Col"].NewRow();
                // Order is optional: it is nullable, and its default expression is (NULL).
                tblDef["ColumnName"] = "Order";
                tblDef["ColumnType"] = "INT";
                tblDef["Tables_ID"] = zPublicTable_DefTableRow["ID_Tables"];
                tblDef["ColumnLength"] = 10;
                tblDef["isNullable"] = "True";
                tblDef["DefaultValue"] = "(NULL)";
                zPublicTable_Def.Tables["Col"].Rows.Add(tblDef);



                //--- table section [Ref] ---//
                tblDef = zPublicTable_Def.Tables["Ref"].NewRow();
                // Each Ref row maps a local column to the key of a referenced table. Here WcGru_ID
                // points to tblWinClGrupp.ID_WcGru, and the next row maps WcTab_ID to
                // tblWinClMTabs.ID_WcTab.
                tblDef["Tables_ID"] = zPublicTable_DefTableRow["ID_Tables"];
                tblDef["ConstraintName"] = "FK_tblWinClMTabsGrupp_tblWinClGrupp";
                tblDef["ColumnName"] = "WcGru_ID";
                tblDef["RefTableName"] = "tblWinClGrupp";
                tblDef["RefColumnName"] = "ID_WcGru";
                zPublicTable_Def.Tables["Ref"].Rows.Add(tblDef);

                tblDef = zPublicTable_Def.Tables["Ref"].NewRow();
                tblDef["Tables_ID"] = zPublicTable_DefTableRow["ID_Tables"];
                tblDef["ConstraintName"] = "FK_tblWinClMTabsGrupp_tblWinClMTabs";
                tblDef["ColumnName"] = "WcTab_ID";
                tblDef["RefTableName"] = "tblWinClMTabs";
                tblDef["RefColumnName"] = "ID_WcTab";
                zPublicTable_Def.Tables["Ref"].Rows.Add(tblDef);
            }
            return zPublicTable_Def;
        }

        /// <summary>
        /// Lists the two tables named in the Ref rows, in the same order. A reference added in
        /// fktGetTableDef without its table being added here would leave the two out of step. As
        /// public static fields these can be reassigned by any caller, and the last two start as
        /// null.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>(new string[] {
            "tblWinClGrupp", "tblWinClMTabs"});
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;


    }
}
