/*
 * Describes the two-column link table tblKeVerAufGw as rows in an in-memory schema DataSet and
 * turns that description into SELECT text. fktGetTableDef builds fresh Tab, Col and Ref tables on
 * every call. Both query builders call it and read the ColumnName values from Col in row order.
 * Nothing is cached, so a change to the column rows shows up in the generated SELECT on the next
 * call.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace renviNo
{
    public static class chk_tblKeVerAufGw
    {
        /// <summary>
        /// Matches the RefTableName values of the two Ref rows built in fktGetTableDef.
        /// </summary>
        public static  List<String> eeListReferenceTables = new List<string> {
               "tblAuftrGwerk", "tblKenZiVerkn"   };
        public static  string eeAufGwPlaceholder = "@AufGwID";

        public static  string eeTableNameUserDescription = null;
        public static  string eeColumnDefinition = null;

        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string reVal = "";
            // The definition is rebuilt here, so the column list follows the rows defined in
            // fktGetTableDef below.
            DataSet TableDefDS = fktGetTableDef();
            // The "*" stays only if the definition has no Col table, giving "Select
            // tblKeVerAufGw.* from tblKeVerAufGw ".
            var SelectColumnList = new List<string>() { "*" };
            if (TableDefDS.Tables.Contains("Col"))
            {
                SelectColumnList = new List<string>();
                for (int i = 0; i < TableDefDS.Tables["Col"].Rows.Count; i++)
                {
                    string tempName = TableDefDS.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // A repeated ColumnName is kept once, at the position where it was first seen.
                    if (!SelectColumnList.Contains(tempName))
                        SelectColumnList.Add(tempName);
                }
            }
            // Join puts the table prefix before every name after the first, and the literal before
            // Join covers the first name. With both key columns this gives "Select
            // tblKeVerAufGw.KeVer_ID, tblKeVerAufGw.AufGw_ID".
            reVal = "Select " + "tblKeVerAufGw" + "." + String.Join(", " + "tblKeVerAufGw" + ".", SelectColumnList);
            reVal = reVal ?? "";
            // The result ends in a space, so text appended to it stays separated from the table
            // name.
            reVal = reVal + " from " + "tblKeVerAufGw" + " ";

            reVal = reVal ?? "";
            return reVal;
        }

        /// <summary>
        /// Follows the same steps as fktGetSqlQuery and returns the same text.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string reVal = "";
            DataSet TableDefDS = fktGetTableDef();
            var SelectColumnList = new List<string>() { "*" };

            if (TableDefDS.Tables.Contains("Col"))
            {
                SelectColumnList = new List<string>();
                for (int i = 0; i < TableDefDS.Tables["Col"].Rows.Count; i++)
                {
                    string tempName = TableDefDS.Tables["Col"].Rows[i][  "ColumnName"].ToString();
                    if (!SelectColumnList.Contains(tempName))
                        SelectColumnList.Add(tempName);
                }
            }
            reVal = "Select " + "tblKeVerAufGw" + "." + String.Join(", " + "tblKeVerAufGw" + ".", SelectColumnList);

            reVal = reVal ?? "";
            reVal = reVal + " from " + "tblKeVerAufGw" + " ";

            reVal = reVal ?? "";
            return reVal;
        }

        /// <summary>
        /// Each call returns a new DataSet holding one Tab row, two Col rows and two Ref rows for
        /// tblKeVerAufGw.
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            var TableDefDS = new zClassDsEmptyTableDef();
            // Every Col and Ref row below copies this row's ID_Tables into Tables_ID, which ties
            // them to this table.
            DataRow tabRow = TableDefDS.Tables["Tab"].NewRow();


            tabRow["TableName"] = "tblKeVerAufGw";
            TableDefDS.Tables["Tab"].Rows.Add(tabRow);

            var newRow = TableDefDS.Tables["Col"].NewRow();
            newRow["ColumnName"] = "KeVer_ID";
            // Both key columns carry the same PKname, so together they form one composite primary
            // key. Neither sets AutoInc.
            newRow["isPK"] = "True";
            newRow["PKname"] = "PK_tblKeVerAufGw";
            newRow["ColumnType"] = "INT";
            newRow["Tables_ID"] = tabRow["ID_Tables"];
            newRow["ColumnLength"] = 10;
            newRow["isNullable"] = "False";
            TableDefDS.Tables["Col"].Rows.Add(newRow);


            newRow = TableDefDS.Tables["Col"].NewRow();
            // This is the second half of the composite key. It is also the foreign-key column of
            // the first Ref row.
            newRow["ColumnName"] = "AufGw_ID";
            newRow["isPK"] = "True";
            newRow["PKname"] = "PK_tblKeVerAufGw";
            newRow["ColumnType"] = "INT";
            newRow["Tables_ID"] = tabRow["ID_Tables"];
            newRow["ColumnLength"] = 10;
            newRow["isNullable"] = "False";
            TableDefDS.Tables["Col"].Rows.Add(newRow);


            // Relations

            var newRow1 = TableDefDS.Tables["Ref"].NewRow();
            // Foreign key from AufGw_ID to tblAuftrGwerk.ID_AufGw.
            newRow1["Tables_ID"] = tabRow["ID_Tables"];
            newRow1["ConstraintName"] = "FK_tblKeVerAufGw_tblAuftrGwerk";
            newRow1["ColumnName"] = "AufGw_ID";
            newRow1["RefTableName"] = "tblAuftrGwerk";
            newRow1["RefColumnName"] = "ID_AufGw";
            TableDefDS.Tables["Ref"].Rows.Add(newRow1);
            

            // Reuses newRow for the second Ref row, which points KeVer_ID at
            // tblKenZiVerkn.ID_KeVer.
            newRow = TableDefDS.Tables["Ref"].NewRow();
            newRow["Tables_ID"] = tabRow["ID_Tables"];
            newRow["ConstraintName"] = "FK_tblKeVerAufGw_tblKenZiVerkn";
            newRow["ColumnName"] = "KeVer_ID";
            newRow["RefTableName"] = "tblKenZiVerkn";
            newRow["RefColumnName"] = "ID_KeVer";
            TableDefDS.Tables["Ref"].Rows.Add(newRow);

            return TableDefDS;
        }
    }
}
