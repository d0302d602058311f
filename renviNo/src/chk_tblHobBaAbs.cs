using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace renviNo
{
    /// <log>
    /// 29.10.2018 create
    /// 27.11.2018 changed Planwert to Anzahl
    /// 03.03.2021 fkey corrections
    /// 27.05.2021 Auto Queries
    /// </log>
    public static class chk_tblHobBaAbs
    {
        /// <log> 
        /// auto generated function SQL query for the Delphi dataset queries
        /// this If MV table has an parent, the parent columns are not included. You have to add "tblHobBaAbs.*"
        /// Added auto
        /// Added usercode for flat baute in sql
        /// Edited auto
        /// 27.05.2021 Errorfunc changed parameter
        /// </log> 
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            // The select list is taken from fktGetTableDef; AufGw_ID and the zuord text come from
            // the joined tblHobBaute.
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
            sql = $"Select tblHobBaAbs.{string.Join(", tblHobBaAbs.", tableCols)}";
            // AufGw_ID is not a column of tblHobBaAbs, so it is read from tblHobBaute through the
            // join.
            sql += " , AufGw_ID, tblHobBaute.Bez as zuord ";
            sql += " from tblHobBaAbs ";
            // Hbaut_ID is not nullable, so the left join finds a parent for each row unless the
            // reference is broken.
            sql += " left outer join tblHobBaute on tblHobBaute.ID_Hbaut = tblHobBaAbs.Hbaut_ID ";

            // The filter uses the joined AufGw_ID; a row whose tblHobBaute parent is missing has
            // null there and is never returned.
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
            sql = $"Select tblHobBaAbs.{string.Join(", tblHobBaAbs.", tableCols)}";
            sql += " , AufGw_ID, tblHobBaute.Bez as zuord ";
            sql += " from tblHobBaAbs ";
            sql += " left outer join tblHobBaute on tblHobBaute.ID_Hbaut = tblHobBaAbs.Hbaut_ID ";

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
            tabRow["TableName"] = "tblHobBaAbs";
            ds.Tables["Tab"].Rows.Add(tabRow);

            DataRow colRow;

            colRow = ds.Tables["Col"].NewRow();
            // Primary key; its definition gives a start value of 112000000 and a step of 1, so the
            // first row gets 112000000.
            colRow["ColumnName"] = "ID_HBaAb";
            colRow["isPK"] = "True";
            colRow["PKname"] = "PK_tblHobBaAbs";

            colRow["ColumnType"] = "INT";
            colRow["Tables_ID"] = tabRow["ID_Tables"];
            colRow["ColumnLength"] = 10;
            colRow["isNullable"] = "False";
            colRow["AutoIncStart"] = 112000000;
            colRow["AutoInc"] = 1;

            ds.Tables["Col"].Rows.Add(colRow);

            colRow = ds.Tables["Col"].NewRow();
            colRow["ColumnName"] = "Bez";

            colRow["ColumnType"] = "VARCHAR";
            colRow["Tables_ID"] = tabRow["ID_Tables"];
            colRow["ColumnLength"] = 50;
            // Bez does not allow null here, while Nr and Codetext do.
            colRow["isNullable"] = "False";

            ds.Tables["Col"].Rows.Add(colRow);

            colRow = ds.Tables["Col"].NewRow();
            colRow["ColumnName"] = "Hbaut_ID";

            colRow["ColumnType"] = "INT";
            colRow["Tables_ID"] = tabRow["ID_Tables"];
            colRow["ColumnLength"] = 10;
            colRow["isNullable"] = "False";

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
            colRow["ColumnName"] = "Nr";

            colRow["ColumnType"] = "VARCHAR";
            colRow["Tables_ID"] = tabRow["ID_Tables"];
            colRow["ColumnLength"] = 10;
            colRow["isNullable"] = "True";

            ds.Tables["Col"].Rows.Add(colRow);

            colRow = ds.Tables["Col"].NewRow();
            colRow["ColumnName"] = "Codetext";

            colRow["ColumnType"] = "VARCHAR";
            colRow["Tables_ID"] = tabRow["ID_Tables"];
            colRow["ColumnLength"] = 100;
            colRow["isNullable"] = "True";

            ds.Tables["Col"].Rows.Add(colRow);

            DataRow refRow;

            refRow = ds.Tables["Ref"].NewRow();
            refRow["Tables_ID"] = tabRow["ID_Tables"];
            refRow["ConstraintName"] = "FK_tblHobBaAbs_tblHobBaute";
            refRow["ColumnName"] = "Hbaut_ID";
            refRow["RefTableName"] = "tblHobBaute";
            refRow["RefColumnName"] = "ID_Hbaut";
            ds.Tables["Ref"].Rows.Add(refRow);

            return ds;
        }


        /// <log> 
        /// auto generated array of the reference tables
        /// </log> 
        public static List<string> eeListReferenceTables = new List<string>
        {
            "tblHobBaute",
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
