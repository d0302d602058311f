/*
 * Describes the table tblKksKzAggre as rows in an in-memory schema DataSet and builds a SELECT
 * that lists its columns. fktGetTableDef creates a fresh definition with one Tab row, four Col
 * rows and no Ref rows. Both query builders call it, read ColumnName from Col in row order and
 * return identical text.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace renviNo
{
    public static class chk_tblKksKzAggre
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
            // This fallback applies when the definition lacks a Col table, giving "Select
            // tblKksKzAggre.* from tblKksKzAggre ".
            var SelectColumnList = new List<string>() { "*" };
            if (TableDefDS.Tables.Contains("Col"))
            {
                SelectColumnList = new List<string>();
                for (int i = 0; i < TableDefDS.Tables["Col"].Rows.Count; i++)
                {
                    string tempName = TableDefDS.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // A ColumnName already in the list is skipped, so a duplicated column row
                    // appears once in the SELECT.
                    if (!SelectColumnList.Contains(tempName))
                        SelectColumnList.Add(tempName);
                }
            }
            // Traced with the four defined columns, this gives "Select tblKksKzAggre.ID_KAggr,
            // tblKksKzAggre.Schlüssel, tblKksKzAggre.BeschDe, tblKksKzAggre.BeschEn". The next
            // step appends " from tblKksKzAggre ", ending in a space.
            reVal = "Select " + "tblKksKzAggre" + "." + String.Join(", " + "tblKksKzAggre" + ".", SelectColumnList);
            reVal = reVal ?? "";
            reVal = reVal + " from " + "tblKksKzAggre" + " ";

            reVal = reVal ?? "";
            return reVal;
        }

        /// <summary>
        /// Runs the same steps as fktGetSqlQuery on the same definition, so the output is
        /// identical.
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
            reVal = "Select " + "tblKksKzAggre" + "." + String.Join(", " + "tblKksKzAggre" + ".", SelectColumnList);

            reVal = reVal ?? "";
            reVal = reVal + " from " + "tblKksKzAggre" + " ";

            reVal = reVal ?? "";
            return reVal;
        }

        /// <summary>
        /// Each call builds a new DataSet, so changes a caller makes to one result do not reach
        /// later calls.
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            var TableDefDS = new zClassDsEmptyTableDef();
            DataRow tabRow = TableDefDS.Tables["Tab"].NewRow();


            tabRow["TableName"] = "tblKksKzAggre";
            TableDefDS.Tables["Tab"].Rows.Add(tabRow);

            var newRow = TableDefDS.Tables["Col"].NewRow();
            newRow["ColumnName"] = "ID_KAggr";
            // The primary key has a single column, auto-incremented from 1 in steps of 1.
            newRow["isPK"] = "True";
            newRow["PKname"] = "PK_tblKksKzAggre";
            newRow["ColumnType"] = "INT";
            // Copying the Tab row's ID_Tables into Tables_ID links this column to the table row.
            newRow["Tables_ID"] = tabRow["ID_Tables"];
            newRow["ColumnLength"] = 10;
            newRow["isNullable"] = "False";
            newRow["AutoIncStart"] = 1;
            newRow["AutoInc"] = 1;
            TableDefDS.Tables["Col"].Rows.Add(newRow);

            newRow = TableDefDS.Tables["Col"].NewRow();
            // A required VARCHAR of length 2.
            newRow["ColumnName"] = "Schlüssel";
            newRow["ColumnType"] = "VARCHAR";
            newRow["Tables_ID"] = tabRow["ID_Tables"];
            newRow["ColumnLength"] = 2;
            newRow["isNullable"] = "False";
            TableDefDS.Tables["Col"].Rows.Add(newRow);

            newRow = TableDefDS.Tables["Col"].NewRow();
            // BeschDe and BeschEn are optional VARCHAR columns of length 500 with otherwise
            // identical settings.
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

            // No Ref rows are added, so the definition gives this table no foreign keys.
            return TableDefDS;
            
        }
    }

}
