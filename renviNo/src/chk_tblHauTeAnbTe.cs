using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace renviNo
{
    /// <log> 
    /// 17.01.2020 Create
    /// 03.08.2020 added AnbTe Detail to Query
    /// 29.08.2020 Errfunc Changes
    /// 29.09.2020 FkCheck Changes
    /// 27.05.2021 Auto Queries
    /// 
    /// </log> 
    public static class chk_tblHauTeAnbTe
    {
        /// <log> 
        /// auto generated function SQL query for the Delphi dataset queries
        /// this If MV table has an parent, the parent columns are not included. You have to add "tblHauTeAnbTe.*"
        /// this Added auto
        /// this Added usercode for AnbTe detail
        /// this Edited auto
        /// 27.05.2021 Errorfunc changed parameter
        /// </log> 
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            // The statement is built from the column list in fktGetTableDef, so a column added
            // there is selected here as well.
            string sql = "";

            // get Table Def dataset
            DataSet tableDef = fktGetTableDef();
            // "*" is only the fallback for a definition set without a "Col" table; then the select
            // becomes "tblHauTeAnbTe.*".
            List<string> tableCols = new List<string> { "*" };

            if (tableDef.Tables.Contains("Col"))
            {
                // The fallback is dropped once "Col" exists, so the select lists exactly the
                // defined columns and nothing else.
                tableCols = new List<string> { };
                for (int i = 0; i < tableDef.Tables["Col"].Rows.Count; i++)
                {
                    string col = tableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // A name is added only once, so a column defined twice does not appear twice
                    // in the select list.
                    if (!tableCols.Contains(col)) tableCols.Add(col);
                }
            }

            // standard select and FROM
            sql = $"Select tblHauTeAnbTe.{string.Join(", tblHauTeAnbTe.", tableCols)}";
            
            sql = sql ?? "";
            // first order the parent queries which are still more randomly
            sql += $" from tblHauTeAnbTe ";
            // The joins reach tblStkLs through tblHauTe; this table has no AufGw_ID column of its
            // own, so the filter needs both joins in this order.
            sql += " left outer join tblHauTe on HauTe_ID = ID_HauTe " +
                   " left outer join tblStkLs on StkLs_ID = ID_StkLs ";
            
            // The placeholder is left in the text and must be bound as a parameter before the
            // statement is run.
            if (addAufGwWhere) sql += $" where tblStkLs.AufGw_ID = {eeAufGwPlaceholder}";

            // With addAufGwWhere false the statement returns rows of every AufGw_ID.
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
            sql = $"Select tblHauTeAnbTe.{string.Join(", tblHauTeAnbTe.", tableCols)}";
            
            sql = sql ?? "";
            // first order the parent queries which are still more randomly
            sql += $" from tblHauTeAnbTe ";
            sql += " left outer join tblHauTe on HauTe_ID = ID_HauTe " +
                   " left outer join tblStkLs on StkLs_ID = ID_StkLs ";
            
            if (addAufGwWhere) sql += $" where tblStkLs.AufGw_ID = {eeAufGwPlaceholder}";

            return sql;
        }


    	/// <log>
        /// auto generated function fktGetTableDef
        /// </log>
        public static DataSet fktGetTableDef()
        {
            // get empty def tables
            DataSet ds = new zClassDsEmptyTableDef();
                        
            // The one "Tab" row names the table; every column and reference row copies its
            // ID_Tables value into Tables_ID.
            DataRow tabRow;
            tabRow = ds.Tables["Tab"].NewRow();
            tabRow["TableName"] = "tblHauTeAnbTe";
            ds.Tables["Tab"].Rows.Add(tabRow);
            
            DataRow colRow;

            colRow = ds.Tables["Col"].NewRow();
            colRow["ColumnName"] = "HauTe_ID";
            
            colRow["ColumnType"] = "INT";
            colRow["Tables_ID"] = tabRow["ID_Tables"];
            colRow["ColumnLength"] = 10;
            colRow["isNullable"] = "False";
            
            ds.Tables["Col"].Rows.Add(colRow);

            colRow = ds.Tables["Col"].NewRow();
            colRow["ColumnName"] = "AnbTe_ID";
            
            colRow["ColumnType"] = "INT";
            colRow["Tables_ID"] = tabRow["ID_Tables"];
            colRow["ColumnLength"] = 10;
            colRow["isNullable"] = "False";
            
            ds.Tables["Col"].Rows.Add(colRow);

            colRow = ds.Tables["Col"].NewRow();
            colRow["ColumnName"] = "Anzahl";
            
            colRow["ColumnType"] = "SMALLINT";
            colRow["Tables_ID"] = tabRow["ID_Tables"];
            colRow["ColumnLength"] = 0;
            colRow["isNullable"] = "True";
            
            ds.Tables["Col"].Rows.Add(colRow);

            colRow = ds.Tables["Col"].NewRow();
            // Primary key; its definition gives a start value of 1120000000 and a step of 1, so
            // the first row gets 1120000000, the next 1120000001.
            colRow["ColumnName"] = "ID_HTATe";
            colRow["isPK"] = "True";
            colRow["PKname"] = "PK_tblHauTeAnbTe";
            
            colRow["ColumnType"] = "INT";
            colRow["Tables_ID"] = tabRow["ID_Tables"];
            colRow["ColumnLength"] = 10;
            colRow["isNullable"] = "False";
            colRow["AutoIncStart"] = 1120000000;
            colRow["AutoInc"] = 1;
            
            ds.Tables["Col"].Rows.Add(colRow);

            colRow = ds.Tables["Col"].NewRow();
            colRow["ColumnName"] = "rowguid";
            
            colRow["ColumnType"] = "UNIQUEIDENTIFIER";
            colRow["Tables_ID"] = tabRow["ID_Tables"];
            colRow["ColumnLength"] = 0;
            colRow["isNullable"] = "False";
            // rowguid is not nullable, but the default newsequentialid() fills it, so inserts can
            // leave it out.
            colRow["DefaultValue"] = "(newsequentialid())";
            
            ds.Tables["Col"].Rows.Add(colRow);

            DataRow refRow;
            
            // Each reference row links a column to the key of its parent table; the parents also
            // appear in eeListReferenceTables.
            refRow = ds.Tables["Ref"].NewRow();
            refRow["Tables_ID"] = tabRow["ID_Tables"];
            refRow["ConstraintName"] = "FK_tblHauTeAnbTe_tblAnbTe";
            refRow["ColumnName"] = "AnbTe_ID";
            refRow["RefTableName"] = "tblAnbTe";
            refRow["RefColumnName"] = "ID_AnbTe";
            ds.Tables["Ref"].Rows.Add(refRow);
            
            refRow = ds.Tables["Ref"].NewRow();
            refRow["Tables_ID"] = tabRow["ID_Tables"];
            refRow["ConstraintName"] = "FK_tblHauTeAnbTe_tblHauTe";
            refRow["ColumnName"] = "HauTe_ID";
            refRow["RefTableName"] = "tblHauTe";
            refRow["RefColumnName"] = "ID_HauTe";
            ds.Tables["Ref"].Rows.Add(refRow);
            
            return ds;
        }


       	/// <log> 
        /// auto generated array of the reference tables
        /// </log> 
        public static List<string> eeListReferenceTables = new List<string> 
        {
            "tblAnbTe", 
            "tblHauTe", 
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
