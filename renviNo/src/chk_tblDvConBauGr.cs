/*
 * Builds a plain select over tblDvConBauGr and describes its four columns and three foreign keys
 * as rows of a zClassDsEmptyTableDef set. Both query builders read the column names from
 * fktGetTableDef and return text with no joins and no where clause, so the result covers every row
 * of the table.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Collections.Generic;

namespace renviNo
{
    public static class chk_tblDvConBauGr
    {
        /// <summary>
        /// Matches the three RefTableName values set in fktGetTableDef.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>() { "tblDvCon", "tblBauGr", "tblDvLnkStatu" };
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string mySQL = "";

            DataSet rDef = chk_tblDvConBauGr.fktGetTableDef();
            List<string> colList = new List<string>() { "*" };

            if (rDef.Tables.Contains("Col")) {
                colList = new List<string>();
                for (int rr = 0; rr < rDef.Tables["Col"].Rows.Count; rr++)
                {
                    string colName = rDef.Tables["Col"].Rows[rr]["ColumnName"].ToString();
                    // Skips duplicate names, so each column is selected once, in Col row order.
                    if (!colList.Contains(colName)) colList.Add(colName);
                }
            }

            mySQL = "Select tblDvConBauGr." + String.Join(", tblDvConBauGr.", colList);
            mySQL += " from tblDvConBauGr ";

            return mySQL;
        }



        /// <summary>
        /// Builds the same text as fktGetSqlQuery from its own copy of the steps.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string mySQL = "";

            DataSet rDef = chk_tblDvConBauGr.fktGetTableDef();
            List<string> colList = new List<string>() { "*" };

            if (rDef.Tables.Contains("Col")) {
                colList = new List<string>();
                for (int rr = 0; rr < rDef.Tables["Col"].Rows.Count; rr++)
                {
                    string colName = rDef.Tables["Col"].Rows[rr]["ColumnName"].ToString();
                    if (!colList.Contains(colName)) colList.Add(colName);
                }
            }

            mySQL = "Select tblDvConBauGr." + String.Join(", tblDvConBauGr.", colList);
            mySQL += " from tblDvConBauGr ";

            return mySQL;
        }






        /// <summary>
        /// Returns a new set on each call; the Col and Ref rows take the Tab row's ID_Tables value.
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            DataSet refs = new zClassDsEmptyTableDef();

            DataRow tRow;
            DataRow cRow;
            DataRow rRow;


            tRow = refs.Tables["Tab"].NewRow();
            tRow["TableName"] = "tblDvConBauGr";

            refs.Tables["Tab"].Rows.Add(tRow);


            // DvCon_ID and BauGr_ID both carry isPK with the same PKname, which records a
            // composite key over the pair; both are marked not nullable.
            cRow = refs.Tables["Col"].NewRow();
            cRow["ColumnName"] = "DvCon_ID";
            cRow["isPK"] = "True";
            cRow["PKname"] = "PK_tblDvConBauGr";
            cRow["ColumnType"] = "UNIQUEIDENTIFIER";
            cRow["Tables_ID"] = tRow["ID_Tables"];
            cRow["ColumnLength"] = 0;
            cRow["isNullable"] = "False";

            refs.Tables["Col"].Rows.Add(cRow);


            cRow = refs.Tables["Col"].NewRow();
            cRow["ColumnName"] = "BauGr_ID";
            cRow["isPK"] = "True";
            cRow["PKname"] = "PK_tblDvConBauGr";
            cRow["ColumnType"] = "INT";
            cRow["Tables_ID"] = tRow["ID_Tables"];
            cRow["ColumnLength"] = 10;
            cRow["isNullable"] = "False";

            refs.Tables["Col"].Rows.Add(cRow);

            // The default is stored as SQL expression text with its parentheses; newsequentialid()
            // is a SQL Server function that generates uniqueidentifier values.
            cRow = refs.Tables["Col"].NewRow();
            cRow["ColumnName"] = "rowguid";
            cRow["ColumnType"] = "UNIQUEIDENTIFIER";
            cRow["Tables_ID"] = tRow["ID_Tables"];
            cRow["ColumnLength"] = 0;
            cRow["isNullable"] = "False";
            cRow["DefaultValue"] = "(newsequentialid())";

            refs.Tables["Col"].Rows.Add(cRow);

            // The only nullable column; its foreign key to tblDvLnkStatu is the third Ref row.
            cRow = refs.Tables["Col"].NewRow();
            cRow["ColumnName"] = "LnSta_ID";
            cRow["ColumnType"] = "INT";
            cRow["Tables_ID"] = tRow["ID_Tables"];
            cRow["ColumnLength"] = 10;
            cRow["isNullable"] = "True";

            refs.Tables["Col"].Rows.Add(cRow);


            // Each Ref row pairs a local column with the referenced table and column, e.g.
            // DvCon_ID with tblDvCon.ID_DvCon.
            rRow = refs.Tables["Ref"].NewRow();
            rRow["Tables_ID"] = tRow["ID_Tables"];
            rRow["ConstraintName"] = "FK_tblDvConBauGr_tblDvCon";
            rRow["ColumnName"] = "DvCon_ID";
            rRow["RefTableName"] = "tblDvCon";
            rRow["RefColumnName"] = "ID_DvCon";

            refs.Tables["Ref"].Rows.Add(rRow);

            rRow = refs.Tables["Ref"].NewRow();
            rRow["Tables_ID"] = tRow["ID_Tables"];
            rRow["ConstraintName"] = "FK_tblDvConBauGr_tblBauGr";
            rRow["ColumnName"] = "BauGr_ID";
            rRow["RefTableName"] = "tblBauGr";
            rRow["RefColumnName"] = "ID_BauGr";

            refs.Tables["Ref"].Rows.Add(rRow);


            rRow = refs.Tables["Ref"].NewRow();
            rRow["Tables_ID"] = tRow["ID_Tables"];
            rRow["ConstraintName"] = "FK_tblDvConBauGr_tblDvLnkStatu";
            rRow["ColumnName"] = "LnSta_ID";
            rRow["RefTableName"] = "tblDvLnkStatu";
            rRow["RefColumnName"] = "ID_LnSta";

            refs.Tables["Ref"].Rows.Add(rRow);

            return refs;
        }
    }
}
