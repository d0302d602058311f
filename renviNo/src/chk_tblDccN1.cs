/*
 * Describes the table tblDccN1 as an in-memory definition and builds a select statement from it.
 * fktGetTableDef fills a new zClassDsEmptyTableDef with one Tab row, six Col rows and one Ref row,
 * which points DccA3_ID to tblDccA3. Both query methods call it afresh on each call, read back the
 * ColumnName values of the Col rows in insertion order, and join them into a select list prefixed
 * with the table name. The public static fields hold the referenced-table list and a parameter
 * placeholder shared by all callers.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace renviNo
{
    public static class chk_tblDccN1
    {
        /// <summary>
        /// Traced with the definition below, the result is "Select tblDccN1.ID_DccN1,
        /// tblDccN1.DccA3_ID, tblDccN1.DccN1, tblDccN1.BeschDe, tblDccN1.BeschEn, tblDccN1.istDIN
        /// from tblDccN1 ". A column named like its table, DccN1, is simply one more qualified
        /// name.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string sqlStr = "";
            DataSet ds = fktGetTableDef();
            // The "*" only remains when the DataSet has no Col table. A Col table with no rows
            // leaves nothing after "tblDccN1.".
            List<string> colList = new List<string>() { "*" };
            if (ds.Tables.Contains("Col"))
            {
                colList = new List<string>();
                for (int i = 0; i < ds.Tables["Col"].Rows.Count; i++)
                {
                    string colName = ds.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // Names already listed are skipped, so each column appears once in first-seen
                    // order.
                    if (!colList.Contains(colName)) { colList.Add(colName); }
                }
            }

            // String.Join puts the prefix between names, and the literal supplies it for the first
            // name.
            sqlStr = "Select tblDccN1." + String.Join(", tblDccN1.", colList);
            sqlStr = sqlStr ?? "";
            sqlStr += " from tblDccN1 ";
            sqlStr = sqlStr ?? "";
            return sqlStr;
        }

        /// <summary>
        /// Builds exactly the same text as fktGetSqlQuery by the same steps.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string sqlStr = "";
            DataSet ds = fktGetTableDef();
            List<string> colList = new List<string>() { "*" };

            if (ds.Tables.Contains("Col"))
            {
                colList = new List<string>();
                for (int i = 0; i < ds.Tables["Col"].Rows.Count; i++)
                {
                    string colName = ds.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!colList.Contains(colName)) { colList.Add(colName); }
                }
            }

            sqlStr = "Select tblDccN1." + String.Join(", tblDccN1.", colList);
            sqlStr = sqlStr ?? "";
            sqlStr += " from tblDccN1 ";
            sqlStr = sqlStr ?? "";
            return sqlStr;
        }

        public static DataSet fktGetTableDef()
        {
            // A new DataSet is built on every call, so a caller may change it without affecting
            // others.
            DataSet tableDefDs = new zClassDsEmptyTableDef();

            // sql query to create table:
            //    create Table tblDccN1 (
            //       ID_DccN1 int NOT NULL IDENTITY (1,1)
            //     , DccA3_ID int NOT NULL 
            //     , DccN1 varchar (2) NOT NULL 
            //     , BeschDe varchar (255) 
            //     , BeschEn varchar (255) 
            //     , istDIN bit NOT NULL DEFAULT ((0))

            DataRow tableRow = tableDefDs.Tables["Tab"].NewRow();
            tableRow["TableName"] = "tblDccN1";
            // The Tab row is added before ID_Tables is read, so each Col and Ref row receives the
            // value it holds after the add.
            tableDefDs.Tables["Tab"].Rows.Add(tableRow);

            DataRow newRow = tableDefDs.Tables["Col"].NewRow();
            newRow["ColumnName"] = "ID_DccN1";
            // Only the key column carries isPK, PKname and the auto-increment start and step of 1,
            // matching IDENTITY (1,1) above.
            newRow["isPK"] = "TRUE";
            newRow["PKname"] = "PK_tblDccN1";
            newRow["ColumnType"] = "INT";
            newRow["Tables_ID"] = tableRow["ID_Tables"];
            newRow["ColumnLength"] = 10;
            newRow["isNullable"] = "False";
            newRow["AutoIncStart"] = 1;
            newRow["AutoInc"] = 1;
            tableDefDs.Tables["Col"].Rows.Add(newRow);

            newRow = tableDefDs.Tables["Col"].NewRow();
            newRow["ColumnName"] = "DccA3_ID";
            newRow["ColumnType"] = "INT";
            newRow["Tables_ID"] = tableRow["ID_Tables"];
            newRow["ColumnLength"] = 10;
            newRow["isNullable"] = "FALSE";
            tableDefDs.Tables["Col"].Rows.Add(newRow);

            newRow = tableDefDs.Tables["Col"].NewRow();
            newRow["ColumnName"] = "DccN1";
            newRow["ColumnType"] = "VARCHAR";
            newRow["Tables_ID"] = tableRow["ID_Tables"];
            // The DccN1 code is a non-null VARCHAR of length 2.
            newRow["ColumnLength"] = 2;
            newRow["isNullable"] = "FALSE";
            tableDefDs.Tables["Col"].Rows.Add(newRow);

            newRow = tableDefDs.Tables["Col"].NewRow();
            newRow["ColumnName"] = "BeschDe";
            newRow["ColumnType"] = "VARCHAR";
            newRow["Tables_ID"] = tableRow["ID_Tables"];
            newRow["ColumnLength"] = 255;
            newRow["isNullable"] = "TRUE";
            tableDefDs.Tables["Col"].Rows.Add(newRow);

            newRow = tableDefDs.Tables["Col"].NewRow();
            newRow["ColumnName"] = "BeschEn";
            newRow["ColumnType"] = "VARCHAR";
            newRow["Tables_ID"] = tableRow["ID_Tables"];
            newRow["ColumnLength"] = 255;
            newRow["isNullable"] = "TRUE";
            tableDefDs.Tables["Col"].Rows.Add(newRow);

            newRow = tableDefDs.Tables["Col"].NewRow();
            newRow["ColumnName"] = "istDIN";
            newRow["ColumnType"] = "BIT";
            newRow["Tables_ID"] = tableRow["ID_Tables"];
            // The BIT column has length 0. Its default keeps the literal text "((0))" from the
            // create statement, parentheses included.
            newRow["ColumnLength"] = 0;
            newRow["isNullable"] = "False";
            newRow["DefaultValue"] = "((0))";
            tableDefDs.Tables["Col"].Rows.Add(newRow);

            // The only Ref row ties DccA3_ID to tblDccA3.ID_DccA3 under FK_tblDccA3_tblDccN1.
            DataRow newRefRow = tableDefDs.Tables["Ref"].NewRow();
            newRefRow["Tables_ID"] = tableRow["ID_Tables"];
            newRefRow["ConstraintName"] = "FK_tblDccA3_tblDccN1";
            newRefRow["ColumnName"] = "DccA3_ID";
            newRefRow["RefTableName"] = "tblDccA3";
            newRefRow["RefColumnName"] = "ID_DccA3";
            tableDefDs.Tables["Ref"].Rows.Add(newRefRow);
            return tableDefDs;
        }

        /// <summary>
        /// Holds the single Ref target, tblDccA3.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>() { "tblDccA3", };
        /// <summary>
        /// Holds a SQL parameter name, not a value, and whoever uses it must bind it.
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";

        /// <summary>
        /// Both start as null and, being public static, are shared by every caller.
        /// </summary>
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;


    }
}
