/*
 * Describes one link table, pairing a DccA3_ID with an AufGw_ID under its own identity key, as an
 * in-memory definition, and builds a select statement from it. fktGetTableDef fills a new
 * zClassDsEmptyTableDef with one Tab row, three Col rows and two Ref rows. Both query methods call
 * it afresh on each call and read back only the ColumnName values of the Col rows, so the order in
 * which columns are added there is the order of the select list. The public static fields hold the
 * names of the referenced tables and a parameter placeholder, and all callers share them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace renviNo
{
    public static class chk_tblDccA3AufGw
    {
        /// <summary>
        /// Traced with the definition below, the Col rows ID_DA3Ag, DccA3_ID and AufGw_ID give
        /// "Select tblDccA3AufGw.ID_DA3Ag, tblDccA3AufGw.DccA3_ID, tblDccA3AufGw.AufGw_ID from
        /// tblDccA3AufGw ", ending in a space.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string sqlStr = "";
            DataSet ds = fktGetTableDef();
            // The "*" only survives when the DataSet has no Col table, which gives "Select
            // tblDccA3AufGw.*". A Col table with no rows replaces it with an empty list and leaves
            // "Select tblDccA3AufGw." with nothing after the dot.
            List<string> colList = new List<string>() { "*" };
            if (ds.Tables.Contains("Col"))
            {
                colList = new List<string>();
                for (int i = 0; i < ds.Tables["Col"].Rows.Count; i++)
                {
                    string colName = ds.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // The Contains check drops repeated names, so each column is listed once in
                    // first-seen order.
                    if (!colList.Contains(colName)) { colList.Add(colName); }
                }
            }

            // String.Join puts the table prefix between items, and the leading literal supplies
            // the prefix for the first item.
            sqlStr = "Select tblDccA3AufGw." + String.Join(", tblDccA3AufGw.", colList);
            sqlStr = sqlStr ?? "";
            sqlStr += " from tblDccA3AufGw ";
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

            sqlStr = "Select tblDccA3AufGw." + String.Join(", tblDccA3AufGw.", colList);
            sqlStr = sqlStr ?? "";
            sqlStr += " from tblDccA3AufGw ";
            sqlStr = sqlStr ?? "";
            return sqlStr;
        }

        public static DataSet fktGetTableDef()
        {
            // A new DataSet is built on every call, so a caller may change the result without
            // affecting other callers.
            DataSet tableDefDs = new zClassDsEmptyTableDef();

            // sql query to create table:
            //    create Table tblDccA3AufGw (
            //       ID_DA3Ag int NOT NULL IDENTITY (1,1)
            //     , DccA3_ID int NOT NULL 
            //     , AufGw_ID int NOT NULL 

            DataRow tableRow = tableDefDs.Tables["Tab"].NewRow();
            tableRow["TableName"] = "tblDccA3AufGw";
            // The Tab row is added before its ID_Tables is read below, so whatever value the Tab
            // table holds after the add is what each Col and Ref row receives as Tables_ID.
            tableDefDs.Tables["Tab"].Rows.Add(tableRow);

            DataRow newRow = tableDefDs.Tables["Col"].NewRow();
            newRow["ColumnName"] = "ID_DA3Ag";
            // Flags are stored as text. Only the key column gets AutoIncStart and AutoInc, both 1,
            // matching IDENTITY (1,1) in the statement above.
            newRow["isPK"] = "TRUE";
            newRow["PKname"] = "PK_tblDccA3AufGw";
            newRow["ColumnType"] = "INT";
            newRow["Tables_ID"] = tableRow["ID_Tables"];
            newRow["ColumnLength"] = 10;
            newRow["isNullable"] = "FALSE";
            newRow["AutoIncStart"] = 1;
            newRow["AutoInc"] = 1;
            tableDefDs.Tables["Col"].Rows.Add(newRow);

            newRow = tableDefDs.Tables["Col"].NewRow();
            newRow["ColumnName"] = "DccA3_ID";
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

            // Each Ref row ties a column of this table to another table's key under a named
            // constraint. Here AufGw_ID points to tblAuftrGwerk.ID_AufGw.
            DataRow newRefRow = tableDefDs.Tables["Ref"].NewRow();
            newRefRow["Tables_ID"] = tableRow["ID_Tables"];
            newRefRow["ConstraintName"] = "FK_tblAuftrGwerk_tblDccA3AufGw";
            newRefRow["ColumnName"] = "AufGw_ID";
            newRefRow["RefTableName"] = "tblAuftrGwerk";
            newRefRow["RefColumnName"] = "ID_AufGw";
            tableDefDs.Tables["Ref"].Rows.Add(newRefRow);

            newRefRow = tableDefDs.Tables["Ref"].NewRow();
            newRefRow["Tables_ID"] = tableRow["ID_Tables"];
            newRefRow["ConstraintName"] = "FK_tblDccA3_tblDccA3AufGw";
            newRefRow["ColumnName"] = "DccA3_ID";
            newRefRow["RefTableName"] = "tblDccA3";
            newRefRow["RefColumnName"] = "ID_DccA3";
            tableDefDs.Tables["Ref"].Rows.Add(newRefRow);
            return tableDefDs;
        }

        /// <summary>
        /// Lists the two RefTableName values of the Ref rows, in the same order they were added.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>() { "tblAuftrGwerk", "tblDccA3", };
        /// <summary>
        /// Holds the name of a SQL parameter, not a value, so whoever puts it into a query must
        /// bind it.
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";

        /// <summary>
        /// Both start as null. Because they are public static, any assignment is seen by every
        /// caller.
        /// </summary>
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;


    }
}
