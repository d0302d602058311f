/*
 * Describes one link table, pairing a DccA4_ID with an AufGw_ID under its own identity key, as an
 * in-memory definition, and builds a select statement from it. fktGetTableDef fills a new
 * zClassDsEmptyTableDef with one Tab row, three Col rows and two Ref rows. Both query methods
 * rebuild that DataSet on each call and turn the ColumnName values of its Col rows, in insertion
 * order, into a select list qualified with the table name. The public static fields list the
 * referenced tables and hold a parameter placeholder shared by all callers.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace renviNo
{
    public static class chk_tblDccA4AufGw
    {
        /// <summary>
        /// Traced with the definition below, the result is "Select tblDccA4AufGw.ID_DA4Ag,
        /// tblDccA4AufGw.DccA4_ID, tblDccA4AufGw.AufGw_ID from tblDccA4AufGw ", with no where
        /// clause.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string sqlStr = "";
            DataSet ds = fktGetTableDef();
            // The "*" only remains when there is no Col table at all. A Col table with no rows
            // leaves "Select tblDccA4AufGw." with no column after the dot.
            List<string> colList = new List<string>() { "*" };
            if (ds.Tables.Contains("Col"))
            {
                colList = new List<string>();
                for (int i = 0; i < ds.Tables["Col"].Rows.Count; i++)
                {
                    string colName = ds.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // Skips names already listed, so each column appears once in first-seen order.
                    if (!colList.Contains(colName)) { colList.Add(colName); }
                }
            }

            // String.Join puts the prefix between names, and the literal supplies it for the first
            // name.
            sqlStr = "Select tblDccA4AufGw." + String.Join(", tblDccA4AufGw.", colList);
            sqlStr = sqlStr ?? "";
            sqlStr += " from tblDccA4AufGw ";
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

            sqlStr = "Select tblDccA4AufGw." + String.Join(", tblDccA4AufGw.", colList);
            sqlStr = sqlStr ?? "";
            sqlStr += " from tblDccA4AufGw ";
            sqlStr = sqlStr ?? "";
            return sqlStr;
        }

        public static DataSet fktGetTableDef()
        {
            // A new DataSet is built on every call, so callers can change it without affecting
            // others.
            DataSet tableDefDs = new zClassDsEmptyTableDef();

            // sql query to create table:
            //    create Table tblDccA4AufGw (
            //       ID_DA4Ag int NOT NULL IDENTITY (1,1)
            //     , DccA4_ID int NOT NULL 
            //     , AufGw_ID int NOT NULL 

            DataRow tableRow = tableDefDs.Tables["Tab"].NewRow();
            tableRow["TableName"] = "tblDccA4AufGw";
            // The Tab row is added before ID_Tables is read, so each Col and Ref row gets the
            // value it holds after the add.
            tableDefDs.Tables["Tab"].Rows.Add(tableRow);

            DataRow newRow = tableDefDs.Tables["Col"].NewRow();
            newRow["ColumnName"] = "ID_DA4Ag";
            // Only the key column carries the PK name and the auto-increment start and step of 1,
            // matching IDENTITY (1,1) above.
            newRow["isPK"] = "TRUE";
            newRow["PKname"] = "PK_tblDccA4AufGw";
            newRow["ColumnType"] = "INT";
            newRow["Tables_ID"] = tableRow["ID_Tables"];
            newRow["ColumnLength"] = 10;
            newRow["isNullable"] = "FALSE";
            newRow["AutoIncStart"] = 1;
            newRow["AutoInc"] = 1;
            tableDefDs.Tables["Col"].Rows.Add(newRow);

            newRow = tableDefDs.Tables["Col"].NewRow();
            newRow["ColumnName"] = "DccA4_ID";
            newRow["ColumnType"] = "INT";
            newRow["Tables_ID"] = tableRow["ID_Tables"];
            newRow["ColumnLength"] = 10;
            newRow["isNullable"] = "False";
            tableDefDs.Tables["Col"].Rows.Add(newRow);

            newRow = tableDefDs.Tables["Col"].NewRow();
            newRow["ColumnName"] = "AufGw_ID";
            newRow["ColumnType"] = "INT";
            newRow["Tables_ID"] = tableRow["ID_Tables"];
            newRow["ColumnLength"] = 10;
            newRow["isNullable"] = "False";
            tableDefDs.Tables["Col"].Rows.Add(newRow);

            // AufGw_ID points to tblAuftrGwerk.ID_AufGw, and the next Ref row points DccA4_ID to
            // tblDccA4.ID_DccA4.
            DataRow newRefRow = tableDefDs.Tables["Ref"].NewRow();
            newRefRow["Tables_ID"] = tableRow["ID_Tables"];
            newRefRow["ConstraintName"] = "FK_tblAuftrGwerk_tblDccA4AufGw";
            newRefRow["ColumnName"] = "AufGw_ID";
            newRefRow["RefTableName"] = "tblAuftrGwerk";
            newRefRow["RefColumnName"] = "ID_AufGw";
            tableDefDs.Tables["Ref"].Rows.Add(newRefRow);

            newRefRow = tableDefDs.Tables["Ref"].NewRow();
            newRefRow["Tables_ID"] = tableRow["ID_Tables"];
            newRefRow["ConstraintName"] = "FK_tblDccA4_tblDccA4AufGw";
            newRefRow["ColumnName"] = "DccA4_ID";
            newRefRow["RefTableName"] = "tblDccA4";
            newRefRow["RefColumnName"] = "ID_DccA4";
            tableDefDs.Tables["Ref"].Rows.Add(newRefRow);
            return tableDefDs;
        }

        /// <summary>
        /// Lists both Ref targets in the order their rows were added.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>() { "tblAuftrGwerk", "tblDccA4", };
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
