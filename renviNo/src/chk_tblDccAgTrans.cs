/*
 * Describes the table tblDccAgTrans as an in-memory definition and builds a select statement from
 * it that, by default, is filtered on one order through a named parameter. fktGetTableDef fills a
 * new zClassDsEmptyTableDef with one Tab row, nine Col rows and six Ref rows. Every Dcc column and
 * AufGw_ID is nullable and points to its own lookup table. Both query methods rebuild the
 * definition on each call, list its column names with the table prefix, and append "where AufGw_ID
 * = " followed by eeAufGwPlaceholder when addAufGwWhere is true. The caller must then bind that
 * parameter before running the query.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace renviNo
{
    public static class chk_tblDccAgTrans
    {
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string sqlStr = "";
            DataSet ds = fktGetTableDef();
            // When the DataSet has no Col table, the "*" stays and the query selects
            // tblDccAgTrans.* with the same optional filter. Repeated names are skipped.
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

            sqlStr = "Select tblDccAgTrans." + String.Join(", tblDccAgTrans.", colList);
            sqlStr = sqlStr ?? "";
            sqlStr += " from tblDccAgTrans ";
            sqlStr = sqlStr ?? "";
            // eeAufGwPlaceholder is read at call time, so reassigning it changes the parameter
            // name in later queries. AufGw_ID is nullable, and an equality test never matches
            // NULL, so rows without an order never appear in the filtered result. Passing false
            // returns every row.
            if (addAufGwWhere) sqlStr = sqlStr + " where AufGw_ID = " + eeAufGwPlaceholder;
            return sqlStr;
        }

        /// <summary>
        /// Builds exactly the same text as fktGetSqlQuery, including the optional where clause.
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

            sqlStr = "Select tblDccAgTrans." + String.Join(", tblDccAgTrans.", colList);
            sqlStr = sqlStr ?? "";
            sqlStr += " from tblDccAgTrans ";
            sqlStr = sqlStr ?? "";
            if (addAufGwWhere) sqlStr = sqlStr + " where AufGw_ID = " + eeAufGwPlaceholder;
            return sqlStr;
        }

        public static DataSet fktGetTableDef()
        {
            // A new DataSet is built on every call, so callers can change it without affecting
            // others.
            DataSet tableDefDs = new zClassDsEmptyTableDef();

            // sql query to create table:
            //    create Table tblDccAgTrans (
            //       ID_DAgTr int NOT NULL IDENTITY (1,1)
            //     , AufGw_ID int NULL 
            //     , DccA1_ID varchar (1) NULL 
            //     , DccA2_ID varchar (2) NULL 
            //     , DccA3_ID int NULL 
            //     , DccN1_ID int NULL 
            //     , DccA4_ID int NULL 
            //     , BeschDe varchar (255) NULL 
            //     , BeschEn varchar (255) NULL 

            DataRow tableRow = tableDefDs.Tables["Tab"].NewRow();
            tableRow["TableName"] = "tblDccAgTrans";
            // The Tab row is added before ID_Tables is read, so every Col and Ref row gets the
            // value it holds after the add.
            tableDefDs.Tables["Tab"].Rows.Add(tableRow);

            DataRow newRow = tableDefDs.Tables["Col"].NewRow();
            newRow["ColumnName"] = "ID_DAgTr";
            // Only the key column is non-nullable. It carries the PK name and the auto-increment
            // start and step of 1, matching IDENTITY (1,1) above.
            newRow["isPK"] = "TRUE";
            newRow["PKname"] = "PK_tblDccAgTrans";
            newRow["ColumnType"] = "INT";
            newRow["Tables_ID"] = tableRow["ID_Tables"];
            newRow["ColumnLength"] = 10;
            newRow["isNullable"] = "FALSE";
            newRow["AutoIncStart"] = 1;
            newRow["AutoInc"] = 1;
            tableDefDs.Tables["Col"].Rows.Add(newRow);

            newRow = tableDefDs.Tables["Col"].NewRow();
            newRow["ColumnName"] = "AufGw_ID";
            newRow["ColumnType"] = "INT";
            newRow["Tables_ID"] = tableRow["ID_Tables"];
            newRow["ColumnLength"] = 10;
            // The filter column is nullable here, unlike in the link tables, where AufGw_ID is
            // declared False.
            newRow["isNullable"] = "TRUE";
            tableDefDs.Tables["Col"].Rows.Add(newRow);

            newRow = tableDefDs.Tables["Col"].NewRow();
            newRow["ColumnName"] = "DccA1_ID";
            newRow["ColumnType"] = "VARCHAR";
            newRow["Tables_ID"] = tableRow["ID_Tables"];
            // DccA1_ID and DccA2_ID are VARCHAR keys of lengths 1 and 2, while DccA3_ID, DccN1_ID
            // and DccA4_ID are INT. Each must match the type of the key it references.
            newRow["ColumnLength"] = 1;
            newRow["isNullable"] = "TRUE";
            tableDefDs.Tables["Col"].Rows.Add(newRow);

            newRow = tableDefDs.Tables["Col"].NewRow();
            newRow["ColumnName"] = "DccA2_ID";
            newRow["ColumnType"] = "VARCHAR";
            newRow["Tables_ID"] = tableRow["ID_Tables"];
            newRow["ColumnLength"] = 2;
            newRow["isNullable"] = "TRUE";
            tableDefDs.Tables["Col"].Rows.Add(newRow);

            newRow = tableDefDs.Tables["Col"].NewRow();
            newRow["ColumnName"] = "DccA3_ID";
            newRow["ColumnType"] = "INT";
            newRow["Tables_ID"] = tableRow["ID_Tables"];
            newRow["ColumnLength"] = 10;
            newRow["isNullable"] = "TRUE";
            tableDefDs.Tables["Col"].Rows.Add(newRow);

            newRow = tableDefDs.Tables["Col"].NewRow();
            newRow["ColumnName"] = "DccN1_ID";
            newRow["ColumnType"] = "INT";
            newRow["Tables_ID"] = tableRow["ID_Tables"];
            newRow["ColumnLength"] = 10;
            newRow["isNullable"] = "TRUE";
            tableDefDs.Tables["Col"].Rows.Add(newRow);

            newRow = tableDefDs.Tables["Col"].NewRow();
            newRow["ColumnName"] = "DccA4_ID";
            newRow["ColumnType"] = "INT";
            newRow["Tables_ID"] = tableRow["ID_Tables"];
            newRow["ColumnLength"] = 10;
            newRow["isNullable"] = "TRUE";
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

            // There is one Ref row per foreign-key column, six in all, added in the order
            // tblAuftrGwerk, tblDccA4, tblDccN1, tblDccA3, tblDccA2, tblDccA1.
            DataRow newRefRow = tableDefDs.Tables["Ref"].NewRow();
            newRefRow["Tables_ID"] = tableRow["ID_Tables"];
            newRefRow["ConstraintName"] = "FK_tblAuftrGwerk_tblDccAgTrans";
            newRefRow["ColumnName"] = "AufGw_ID";
            newRefRow["RefTableName"] = "tblAuftrGwerk";
            newRefRow["RefColumnName"] = "ID_AufGw";
            tableDefDs.Tables["Ref"].Rows.Add(newRefRow);

            newRefRow = tableDefDs.Tables["Ref"].NewRow();
            newRefRow["Tables_ID"] = tableRow["ID_Tables"];
            newRefRow["ConstraintName"] = "FK_tblDccA4_tblDccAgTrans";
            newRefRow["ColumnName"] = "DccA4_ID";
            newRefRow["RefTableName"] = "tblDccA4";
            newRefRow["RefColumnName"] = "ID_DccA4";
            tableDefDs.Tables["Ref"].Rows.Add(newRefRow);

            newRefRow = tableDefDs.Tables["Ref"].NewRow();
            newRefRow["Tables_ID"] = tableRow["ID_Tables"];
            newRefRow["ConstraintName"] = "FK_tblDccN1_tblDccAgTrans";
            newRefRow["ColumnName"] = "DccN1_ID";
            newRefRow["RefTableName"] = "tblDccN1";
            newRefRow["RefColumnName"] = "ID_DccN1";
            tableDefDs.Tables["Ref"].Rows.Add(newRefRow);

            newRefRow = tableDefDs.Tables["Ref"].NewRow();
            newRefRow["Tables_ID"] = tableRow["ID_Tables"];
            newRefRow["ConstraintName"] = "FK_tblDccA3_tblDccAgTrans";
            newRefRow["ColumnName"] = "DccA3_ID";
            newRefRow["RefTableName"] = "tblDccA3";
            newRefRow["RefColumnName"] = "ID_DccA3";
            tableDefDs.Tables["Ref"].Rows.Add(newRefRow);

            newRefRow = tableDefDs.Tables["Ref"].NewRow();
            newRefRow["Tables_ID"] = tableRow["ID_Tables"];
            newRefRow["ConstraintName"] = "FK_tblDccA2_tblDccAgTrans";
            newRefRow["ColumnName"] = "DccA2_ID";
            newRefRow["RefTableName"] = "tblDccA2";
            newRefRow["RefColumnName"] = "ID_DccA2";
            tableDefDs.Tables["Ref"].Rows.Add(newRefRow);

            newRefRow = tableDefDs.Tables["Ref"].NewRow();
            newRefRow["Tables_ID"] = tableRow["ID_Tables"];
            newRefRow["ConstraintName"] = "FK_tblDccA1_tblDccAgTrans";
            newRefRow["ColumnName"] = "DccA1_ID";
            newRefRow["RefTableName"] = "tblDccA1";
            newRefRow["RefColumnName"] = "ID_DccA1";
            tableDefDs.Tables["Ref"].Rows.Add(newRefRow);
            return tableDefDs;
        }

        /// <summary>
        /// Lists all six Ref targets in the same order the Ref rows were added.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>() { "tblAuftrGwerk", "tblDccA4", "tblDccN1", "tblDccA3", "tblDccA2", "tblDccA1", };
        /// <summary>
        /// The filter above appends this value, so it must be a valid SQL parameter name that the
        /// caller binds to the order id.
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";

        /// <summary>
        /// Both start as null and, being public static, are shared by every caller.
        /// </summary>
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;


    }
}
