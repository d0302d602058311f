/*
 * Describes the tblWinClRquir table and builds a SELECT that also pulls display text from two
 * related tables. fktGetTableDef returns a new schema DataSet with four Col rows and two Ref rows,
 * which point WcFun_ID at tblWinClFunct and WinFr_ID at tblWinClFront. Both query methods take the
 * column names from that definition and add a Funktion name and a FrontEnd description. They reach
 * the related tables through left outer joins. The two methods produce identical text.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace renviNo
{
    public static class chk_tblWinClRquir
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
            // The query falls back to "*" only when the definition has no Col table.
            List<string> columnList = new List<string>(new string[] { "*" });

            if (table_Def.Tables.Contains("Col"))
            {
                columnList = new List<string>();
                // Produces the unique names in definition order: ID_WcRqu, WinFr_ID, WcFun_ID,
                // isCondition.
                for (int ii = 0; ii < table_Def.Tables["Col"].Rows.Count; ii++)
                {
                    string colName = table_Def.Tables["Col"].Rows[ii]["ColumnName"].ToString();
                    if (!columnList.Contains(colName)) { columnList.Add(colName); }
                }
            }
            sqlQuery = @"Select tblWinClRquir." + string.Join(@", tblWinClRquir.", columnList);
            {
                // Adds two aliased columns after the table's own, and the leading comma continues
                // the list built above. The aliases FrontEnd and Funktion are the names callers
                // see for these values.
                sqlQuery += " ,tblWinClFront.Beschreibung as FrontEnd, tblWinClFunct.Bezeichnung as Funktion ";
            }
            sqlQuery += " from tblWinClRquir ";
            {
                // Left outer joins keep every tblWinClRquir row, so when no function or front end
                // matches, Funktion or FrontEnd comes back NULL. This join uses the unqualified
                // names ID_WcFun and WcFun_ID, so each of those names has to exist in only one
                // table of the query.
                sqlQuery += " left outer join tblWinClFunct on ID_WcFun = WcFun_ID ";
                // The front end is reached through the joined function's WinFr_ID. That column is
                // qualified here because tblWinClRquir has a WinFr_ID of its own. The tail of the
                // query reads "from tblWinClRquir  left outer join tblWinClFunct on ID_WcFun =
                // WcFun_ID  left outer join tblWinClFront on ID_WinFr = tblWinClFunct.WinFr_ID ".
                sqlQuery += " left outer join tblWinClFront on ID_WinFr = tblWinClFunct.WinFr_ID ";
            }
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
            // Returns the same text as fktGetSqlQuery, including the joins and aliases.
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

            sqlQuery = @"Select tblWinClRquir." + string.Join(@", tblWinClRquir.", columnList);
            {
                sqlQuery += " ,tblWinClFront.Beschreibung as FrontEnd, tblWinClFunct.Bezeichnung as Funktion ";
            }
            sqlQuery += " from tblWinClRquir ";
            {
                sqlQuery += " left outer join tblWinClFunct on ID_WcFun = WcFun_ID ";
                sqlQuery += " left outer join tblWinClFront on ID_WinFr = tblWinClFunct.WinFr_ID ";
            }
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
                // The table row is added first so that its ID_Tables can be copied into each
                // column and reference row.
                DataRow zPublicTable_DefTableRow = zPublicTable_Def.Tables["Tab"].NewRow();
                zPublicTable_DefTableRow["TableName"] = "tblWinClRquir";
                zPublicTable_Def.Tables["Tab"].Rows.Add(zPublicTable_DefTableRow);


                //--- table section [Col] ---//
                tblDef = zPublicTable_Def.Tables["Col"].NewRow();
                // This primary key's generated values start at 1 and step by 1. Its flags are
                // written in upper case as "TRUE" and "FALSE", while WcFun_ID below uses "False",
                // so both casings occur within this one definition.
                tblDef["ColumnName"] = "ID_WcRqu";
                tblDef["isPK"] = "TRUE";
                tblDef["PKname"] = "PK_tblWinClRquir";
                tblDef["ColumnType"] = "INT";
                tblDef["Tables_ID"] = zPublicTable_DefTableRow["ID_Tables"];
                tblDef["ColumnLength"] = 10;
                tblDef["isNullable"] = "FALSE";
                tblDef["AutoIncStart"] = 1;
                tblDef["AutoInc"] = 1;
                zPublicTable_Def.Tables["Col"].Rows.Add(tblDef);

                tblDef = zPublicTable_Def.Tables["Col"].NewRow();
                // WinFr_ID and WcFun_ID are required integers, and each is later tied by a Ref row
                // to a parent table.
                tblDef["ColumnName"] = "WinFr_ID";
                tblDef["ColumnType"] = "INT";
                tblDef["Tables_ID"] = zPublicTable_DefTableRow["ID_Tables"];
                tblDef["ColumnLength"] = 10;
                tblDef["isNullable"] = "FALSE";
                zPublicTable_Def.Tables["Col"].Rows.Add(tblDef);

                tblDef = zPublicTable_Def.Tables["Col"].NewRow();
                tblDef["ColumnName"] = "WcFun_ID";
                tblDef["ColumnType"] = "INT";
                tblDef["Tables_ID"] = zPublicTable_DefTableRow["ID_Tables"];
                tblDef["ColumnLength"] = 10;
                tblDef["isNullable"] = "False";
                zPublicTable_Def.Tables["Col"].Rows.Add(tblDef);

                tblDef = zPublicTable_Def.Tables["Col"].NewRow();
                // isCondition is a required BIT with the default ((1)), so a row inserted without
                // it is stored as 1. BIT columns record a length of 0.
                tblDef["ColumnName"] = "isCondition";
                tblDef["ColumnType"] = "BIT";
                tblDef["Tables_ID"] = zPublicTable_DefTableRow["ID_Tables"];
                tblDef["ColumnLength"] = 0;
                tblDef["isNullable"] = "FALSE";
                tblDef["DefaultValue"] = "((1))";
                zPublicTable_Def.Tables["Col"].Rows.Add(tblDef);



                //--- table section [Ref] ---//
                tblDef = zPublicTable_Def.Tables["Ref"].NewRow();
                // Foreign key from WcFun_ID to tblWinClFunct.ID_WcFun, the same pair of columns
                // that the first join in the query compares.
                tblDef["Tables_ID"] = zPublicTable_DefTableRow["ID_Tables"];
                tblDef["ConstraintName"] = "FK_tblWinClFunct_tblWinClRquir";
                tblDef["ColumnName"] = "WcFun_ID";
                tblDef["RefTableName"] = "tblWinClFunct";
                tblDef["RefColumnName"] = "ID_WcFun";
                zPublicTable_Def.Tables["Ref"].Rows.Add(tblDef);

                tblDef = zPublicTable_Def.Tables["Ref"].NewRow();
                tblDef["Tables_ID"] = zPublicTable_DefTableRow["ID_Tables"];
                // Foreign key from WinFr_ID to tblWinClFront.ID_WinFr. The query itself joins
                // tblWinClFront through the function row rather than through this column.
                tblDef["ConstraintName"] = "FK_tblWinClFront_tblWinClRquir";
                tblDef["ColumnName"] = "WinFr_ID";
                tblDef["RefTableName"] = "tblWinClFront";
                tblDef["RefColumnName"] = "ID_WinFr";
                zPublicTable_Def.Tables["Ref"].Rows.Add(tblDef);
            }
            return zPublicTable_Def;
        }

        /// <summary>
        /// Names the two parent tables from the Ref rows, in the same order. The fields are public
        /// static, reassignable and shared by all callers, and the two null fields below need null
        /// checks where they are read.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>(new string[] {
            "tblWinClFunct", "tblWinClFront"});
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;


    }
}
