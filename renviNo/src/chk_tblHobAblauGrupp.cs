using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace renviNo
{
    /// <log> 
    /// 13.07.2020 Create
    /// 29.08.2020 Errfunc Changes
    /// 29.09.2020 FkCheck Changes
    /// 27.05.2021 Auto Queries
    /// 07.06.2021 ID Exception Flat
    /// 
    /// </log> 
    public static class chk_tblHobAblauGrupp
    {
        /// <log> 
        /// auto generated function SQL query for the Delphi dataset queries
        /// this If MV table has an parent, the parent columns are not included. You have to add "tblHobAblauGrupp.*"
        /// this Added auto
        /// this Added usercode for flatTable
        /// this Edited auto
        /// 27.05.2021 Errorfunc changed parameter
        /// </log> 
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            // The select list is taken from fktGetTableDef; this table has its own AufGw_ID
            // column, so no join is needed for the filter.
            string sql = "";

            // get Table Def dataset
            DataSet tableDef = fktGetTableDef();
            List<string> tableCols = new List<string> { "*" };

            if (tableDef.Tables.Contains("Col"))
            {
                tableCols = new List<string> { };
                for (int i = 0; i < tableDef.Tables["Col"].Rows.Count; i++)
                {
                    string col = tableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!tableCols.Contains(col)) tableCols.Add(col);
                }
            }

            // standard select and FROM
            sql = $"Select tblHobAblauGrupp.{string.Join(", tblHobAblauGrupp.", tableCols)}";
            
            sql = sql ?? "";
            // first order the parent queries which are still more randomly
            sql += $" from tblHobAblauGrupp ";
            
            
            sql = sql ?? "";
            
            // AufGw_ID is unqualified; this is unambiguous only while the from clause has a single
            // table.
            if (addAufGwWhere) sql += $" where AufGw_ID = {eeAufGwPlaceholder}";

            return sql;
        }

        /// <log> 
        /// auto generated function SQL query for the no otp queries
        /// this SQL can not be used directly for fetching values 
        /// this as it contains the {eeAufGwPlaceholder}
        /// </log> 
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            // Builds the same statement as fktGetSqlQuery; a change to one has to be made in the
            // other as well.
            string sql = "";

            // get Table Def dataset
            DataSet tableDef = fktGetTableDef();
            List<string> tableCols = new List<string> { "*" };

            if (tableDef.Tables.Contains("Col"))
            {
                tableCols = new List<string> { };
                for (int i = 0; i < tableDef.Tables["Col"].Rows.Count; i++)
                {
                    string col = tableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!tableCols.Contains(col)) tableCols.Add(col);
                }
            }

            // standard select and FROM
            sql = $"Select tblHobAblauGrupp.{string.Join(", tblHobAblauGrupp.", tableCols)}";
            
            sql = sql ?? "";
            // first order the parent queries which are still more randomly
            sql += $" from tblHobAblauGrupp ";
            
            
            sql = sql ?? "";
            
            if (addAufGwWhere) sql += $" where AufGw_ID = {eeAufGwPlaceholder}";

            return sql;
        }


    	/// <log>
        /// auto generated function fktGetTableDef
        /// </log>
        public static DataSet fktGetTableDef()
        {
            // get empty def tables
            DataSet ds = new zClassDsEmptyTableDef();
                        
            DataRow tabRow;
            tabRow = ds.Tables["Tab"].NewRow();
            tabRow["TableName"] = "tblHobAblauGrupp";
            ds.Tables["Tab"].Rows.Add(tabRow);
            
            DataRow colRow;

            colRow = ds.Tables["Col"].NewRow();
            // Primary key; its definition gives a start value of 124000000 and a step of 1, so the
            // first row gets 124000000.
            colRow["ColumnName"] = "ID_HAbGr";
            colRow["isPK"] = "True";
            colRow["PKname"] = "PK_tblHobAblauGrupp";
            
            colRow["ColumnType"] = "INT";
            colRow["Tables_ID"] = tabRow["ID_Tables"];
            colRow["ColumnLength"] = 10;
            colRow["isNullable"] = "False";
            colRow["AutoIncStart"] = 124000000;
            colRow["AutoInc"] = 1;
            
            ds.Tables["Col"].Rows.Add(colRow);

            colRow = ds.Tables["Col"].NewRow();
            colRow["ColumnName"] = "Bez";
            
            colRow["ColumnType"] = "VARCHAR";
            colRow["Tables_ID"] = tabRow["ID_Tables"];
            colRow["ColumnLength"] = 50;
            colRow["isNullable"] = "True";
            
            ds.Tables["Col"].Rows.Add(colRow);

            colRow = ds.Tables["Col"].NewRow();
            colRow["ColumnName"] = "rowguid";
            
            colRow["ColumnType"] = "UNIQUEIDENTIFIER";
            colRow["Tables_ID"] = tabRow["ID_Tables"];
            colRow["ColumnLength"] = 0;
            colRow["isNullable"] = "False";
            colRow["DefaultValue"] = "(newsequentialid())";
            
            ds.Tables["Col"].Rows.Add(colRow);

            colRow = ds.Tables["Col"].NewRow();
            // AufGw_ID is not nullable, so every group belongs to exactly one tblAuftrGwerk row,
            // which the where clause filters on.
            colRow["ColumnName"] = "AufGw_ID";
            
            colRow["ColumnType"] = "INT";
            colRow["Tables_ID"] = tabRow["ID_Tables"];
            colRow["ColumnLength"] = 10;
            colRow["isNullable"] = "False";
            
            ds.Tables["Col"].Rows.Add(colRow);

            DataRow refRow;
            
            refRow = ds.Tables["Ref"].NewRow();
            refRow["Tables_ID"] = tabRow["ID_Tables"];
            refRow["ConstraintName"] = "FK_tblHobAblauGrupp_tblAuftrGwerk";
            refRow["ColumnName"] = "AufGw_ID";
            refRow["RefTableName"] = "tblAuftrGwerk";
            refRow["RefColumnName"] = "ID_AufGw";
            ds.Tables["Ref"].Rows.Add(refRow);
            
            return ds;
        }


       	/// <log> 
        /// auto generated array of the reference tables
        /// </log> 
        public static List<string> eeListReferenceTables = new List<string> 
        {
            "tblAuftrGwerk", 
        };

        /// <log> 
        /// auto generated string part of the placeholder needed in the AufGW queries
        /// </log> 
        public static string eeAufGwPlaceholder = "@AufGwID";

        /// <log> 
        /// Is needed For the user decision table
        /// this userDescription(like anlagekennung)
        /// this preferred language German
        /// </log> 
        public static string eeTableNameUserDescription = null;
        /// <log> 
        /// Is needed For the user decision table
        /// this (columnName1=FK(like mainMastId);columnName2=userDescription;FK(child));(columnName10=userDescription;[PK])
        /// this use an Semicolon between columns, comma between Table PK/FK
        /// </log> 
        public static string eeColumnDefinition = null;    



    }
}
