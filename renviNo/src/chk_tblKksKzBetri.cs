/*
 * Describes the table tblKksKzBetri as rows in an in-memory schema DataSet and turns those rows
 * into SELECT text. fktGetTableDef returns a new definition per call, holding one Tab row and four
 * Col rows and nothing in Ref. Each query builder calls it, collects the distinct ColumnName
 * values in row order and prefixes each with the table name. Both builders produce the same
 * string.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace renviNo
{
    public static class chk_tblKksKzBetri
    {
        public static  List<String> eeListReferenceTables = new List<string> {
               ""   };
        public static  string eeAufGwPlaceholder = "@AufGwID";

public static  string eeTableNameUserDescription = null;
public static  string eeColumnDefinition = null;


        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string reVal = "";
            DataSet TableDefDS = fktGetTableDef();
            // The "*" is kept only when no Col table exists, which yields "Select tblKksKzBetri.*
            // from tblKksKzBetri ".
            var SelectColumnList = new List<string>() { "*" };
            if (TableDefDS.Tables.Contains("Col"))
            {
                SelectColumnList = new List<string>();
                for (int i = 0; i < TableDefDS.Tables["Col"].Rows.Count; i++)
                {
                    string tempName = TableDefDS.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // The Contains check drops repeated names while keeping the first occurrence's
                    // position.
                    if (!SelectColumnList.Contains(tempName))
                        SelectColumnList.Add(tempName);
                }
            }
            // With the four columns this becomes "Select tblKksKzBetri.ID_KBetr,
            // tblKksKzBetri.Schlüssel, tblKksKzBetri.BeschDe, tblKksKzBetri.BeschEn". The
            // separator carries the prefix for all names after the first.
            reVal = "Select " + "tblKksKzBetri" + "." + String.Join(", " + "tblKksKzBetri" + ".", SelectColumnList);
            reVal = reVal ?? "";
            // Appends the FROM clause with a trailing space, so appended text stays apart from the
            // table name.
            reVal = reVal + " from " + "tblKksKzBetri" + " ";

            reVal = reVal ?? "";
            return reVal;
        }

        /// <summary>
        /// Identical in steps and result to fktGetSqlQuery.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string reVal = "";
            DataSet TableDefDS = fktGetTableDef();
            var SelectColumnList = new List<string>() { "*" };

            if (TableDefDS.Tables.Contains("Col"))
            {
                SelectColumnList = new List<string>() { };
                for (int i = 0; i < TableDefDS.Tables["Col"].Rows.Count; i++)
                {
                    string tempName = TableDefDS.Tables["Col"].Rows[i][  "ColumnName"].ToString();
                    if (!SelectColumnList.Contains(tempName))
                        SelectColumnList.Add(tempName);
                }
            }
            reVal = "Select " + "tblKksKzBetri" + "." + String.Join(", " + "tblKksKzBetri" + ".", SelectColumnList);

            reVal = reVal ?? "";
            reVal = reVal + " from " + "tblKksKzBetri" + " ";

            reVal = reVal ?? "";
            return reVal;
        }

        /// <summary>
        /// Rebuilds the whole definition on every call; nothing is stored between calls.
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            var TableDefDS = new zClassDsEmptyTableDef();
            DataRow tabRow = TableDefDS.Tables["Tab"].NewRow();


            tabRow["TableName"] = "tblKksKzBetri";
            TableDefDS.Tables["Tab"].Rows.Add(tabRow);

            var newRow = TableDefDS.Tables["Col"].NewRow();
            newRow["ColumnName"] = "ID_KBetr";
            // The only primary-key column, auto-incremented from 1 by 1.
            newRow["isPK"] = "True";
            newRow["PKname"] = "PK_tblKksKzBetri";
            newRow["ColumnType"] = "INT";
            // Tables_ID takes the Tab row's ID_Tables so that each column row refers to this
            // table.
            newRow["Tables_ID"] = tabRow["ID_Tables"];
            newRow["ColumnLength"] = 10;
            newRow["isNullable"] = "False";
            newRow["AutoIncStart"] = 1;
            newRow["AutoInc"] = 1;
            TableDefDS.Tables["Col"].Rows.Add(newRow);

            newRow = TableDefDS.Tables["Col"].NewRow();
            // A mandatory VARCHAR of length 2, the same as in the tblKksKzAggre definition.
            newRow["ColumnName"] = "Schlüssel";
            newRow["ColumnType"] = "VARCHAR";
            newRow["Tables_ID"] = tabRow["ID_Tables"];
            newRow["ColumnLength"] = 2;
            newRow["isNullable"] = "False";
            TableDefDS.Tables["Col"].Rows.Add(newRow);

            newRow = TableDefDS.Tables["Col"].NewRow();
            // Two nullable VARCHAR(500) text columns follow, BeschDe and then BeschEn.
            newRow["ColumnName"] = "BeschDe";
            newRow["ColumnType"] = "VARCHAR";
            newRow["Tables_ID"] = tabRow["ID_Tables"];
            newRow["ColumnLength"] = 500;
            newRow["isNullable"] = "True";
            TableDefDS.Tables["Col"].Rows.Add(newRow);

            newRow = TableDefDS.Tables["Col"].NewRow();
            newRow["ColumnName"] = "BeschEn";
            newRow["ColumnType"] = "VARCHAR";
            newRow["Tables_ID"] = tabRow["ID_Tables"];
            newRow["ColumnLength"] = 500;
            newRow["isNullable"] = "True";
            TableDefDS.Tables["Col"].Rows.Add(newRow);

            // The Ref table is left empty, so no foreign keys are defined.
            return TableDefDS;
            
        }
    }

}
