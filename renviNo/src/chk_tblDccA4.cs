/*
 * Describes the table tblDccA4 as an in-memory definition and builds a select statement from it
 * that also brings in a text from tblMaske. fktGetTableDef fills a new zClassDsEmptyTableDef with
 * one Tab row, seven Col rows and two Ref rows, one pointing to tblDccN1 and one to tblMaske. Both
 * query methods call it afresh, list its column names prefixed with tblDccA4, then add the aliased
 * Bezeichnung column and a left outer join on the mask key. The public static fields hold a
 * referenced-table list and a parameter placeholder shared by all callers.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace renviNo
{
    public static class chk_tblDccA4
    {
        /// <summary>
        /// Traced with the definition below, the result is "Select tblDccA4.ID_DccA4,
        /// tblDccA4.DccN1_ID, tblDccA4.DccA4, tblDccA4.BeschDe, tblDccA4.BeschEn, tblDccA4.istDIN,
        /// tblDccA4.Maske_ID , tblMaske.Bezeichnung as Maske from tblDccA4  left outer join
        /// tblMaske on ID_Maske = Maske_ID ".
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string sqlStr = "";
            DataSet ds = fktGetTableDef();
            // When the DataSet has no Col table, the "*" stays and every tblDccA4 column is
            // selected before Maske. Repeated names are skipped, so each column is listed once.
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

            sqlStr = "Select tblDccA4." + String.Join(", tblDccA4.", colList);
            // This comes after the table's own columns, so Maske is always the last column of the
            // result.
            sqlStr += " , tblMaske.Bezeichnung as Maske";
            sqlStr += " from tblDccA4 ";
            // A left outer join keeps every tblDccA4 row; when no tblMaske row matches, Maske is
            // NULL. ID_Maske and Maske_ID are not qualified, so each name must exist in only one
            // of the two tables for the statement to run.
            sqlStr += " left outer join tblMaske on ID_Maske = Maske_ID ";
            return sqlStr;
        }
        
        /// <summary>
        /// Builds exactly the same text as fktGetSqlQuery, join included.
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

            sqlStr = "Select tblDccA4." + String.Join(", tblDccA4.", colList);
            sqlStr += " , tblMaske.Bezeichnung as Maske";
            sqlStr += " from tblDccA4 ";
            sqlStr += " left outer join tblMaske on ID_Maske = Maske_ID ";
            return sqlStr;
        }

        public static DataSet fktGetTableDef()
        {
            // A new DataSet is built on every call, so callers can change it freely.
            DataSet tableDefDs = new zClassDsEmptyTableDef();

            // sql query to create table:
            //    create Table tblDccA4 (
            //       ID_DccA4 int NOT NULL IDENTITY (1,1)
            //     , DccN1_ID int NOT NULL 
            //     , DccA4 varchar (1) NOT NULL 
            //     , BeschDe varchar (255) 
            //     , BeschEn varchar (255) 
            //     , istDIN bit NOT NULL DEFAULT ((0))
            //     , Maske_ID varchar (5) NOT NULL DEFAULT 'Z'

            DataRow tableRow = tableDefDs.Tables["Tab"].NewRow();
            tableRow["TableName"] = "tblDccA4";
            // The Tab row is added before ID_Tables is read, so each Col and Ref row receives the
            // value it holds after the add.
            tableDefDs.Tables["Tab"].Rows.Add(tableRow);

            DataRow newRow = tableDefDs.Tables["Col"].NewRow();
            newRow["ColumnName"] = "ID_DccA4";
            // Only the key column carries isPK, PKname and the auto-increment start and step of 1,
            // matching IDENTITY (1,1) above.
            newRow["isPK"] = "TRUE";
            newRow["PKname"] = "PK_tblDccA4";
            newRow["ColumnType"] = "INT";
            newRow["Tables_ID"] = tableRow["ID_Tables"];
            newRow["ColumnLength"] = 10;
            newRow["isNullable"] = "False";
            newRow["AutoIncStart"] = 1;
            newRow["AutoInc"] = 1;
            tableDefDs.Tables["Col"].Rows.Add(newRow);

            newRow = tableDefDs.Tables["Col"].NewRow();
            newRow["ColumnName"] = "DccN1_ID";
            newRow["ColumnType"] = "INT";
            newRow["Tables_ID"] = tableRow["ID_Tables"];
            newRow["ColumnLength"] = 10;
            newRow["isNullable"] = "FALSE";
            tableDefDs.Tables["Col"].Rows.Add(newRow);

            newRow = tableDefDs.Tables["Col"].NewRow();
            newRow["ColumnName"] = "DccA4";
            newRow["ColumnType"] = "VARCHAR";
            newRow["Tables_ID"] = tableRow["ID_Tables"];
            // DccA4 is a one-character code, VARCHAR of length 1 and not nullable.
            newRow["ColumnLength"] = 1;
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
            // The BIT column has length 0. Its default is kept as the literal text "((0))", with
            // the parentheses from the create statement.
            newRow["ColumnLength"] = 0;
            newRow["isNullable"] = "False";
            newRow["DefaultValue"] = "((0))";
            tableDefDs.Tables["Col"].Rows.Add(newRow);

            newRow = tableDefDs.Tables["Col"].NewRow();
            newRow["ColumnName"] = "Maske_ID";
            newRow["ColumnType"] = "VARCHAR";
            newRow["Tables_ID"] = tableRow["ID_Tables"];
            newRow["ColumnLength"] = 5;
            newRow["isNullable"] = "False";
            // The default keeps its quotes, 'Z', so it stays an SQL string literal for a non-null
            // VARCHAR(5) key into tblMaske.
            newRow["DefaultValue"] = "'Z'";
            tableDefDs.Tables["Col"].Rows.Add(newRow);

            // Two Ref rows follow: DccN1_ID points to tblDccN1.ID_DccN1, and Maske_ID points to
            // tblMaske.ID_Maske.
            DataRow newRefRow = tableDefDs.Tables["Ref"].NewRow();
            newRefRow["Tables_ID"] = tableRow["ID_Tables"];
            newRefRow["ConstraintName"] = "FK_tblDccN1_tblDccA4";
            newRefRow["ColumnName"] = "DccN1_ID";
            newRefRow["RefTableName"] = "tblDccN1";
            newRefRow["RefColumnName"] = "ID_DccN1";
            tableDefDs.Tables["Ref"].Rows.Add(newRefRow);

            newRefRow = tableDefDs.Tables["Ref"].NewRow();
            newRefRow["Tables_ID"] = tableRow["ID_Tables"];
            newRefRow["ConstraintName"] = "FK_tblMaske_tblDccA4";
            newRefRow["ColumnName"] = "Maske_ID";
            newRefRow["RefTableName"] = "tblMaske";
            newRefRow["RefColumnName"] = "ID_Maske";
            tableDefDs.Tables["Ref"].Rows.Add(newRefRow);
            return tableDefDs;
        }

        /// <summary>
        /// Holds only tblDccN1. tblMaske is the second Ref target and the joined table, but it is
        /// not listed here.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>() { "tblDccN1", };
        /// <summary>
        /// Holds the name of a SQL parameter, not a value, so whoever uses it must bind it.
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";

        /// <summary>
        /// Both start as null and are shared by every caller, because they are public static.
        /// </summary>
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;


    }
}
