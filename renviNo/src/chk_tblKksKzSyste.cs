/*
 * Describes the table tblKksKzSyste as rows in an in-memory schema DataSet and builds SELECT text
 * from them. fktGetTableDef makes a fresh definition each call, with one Tab row, four Col rows
 * and no Ref rows. The two query builders each call it, take the distinct ColumnName values in row
 * order and return the same prefixed column list with a FROM clause.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace renviNo
{
    public static class chk_tblKksKzSyste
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
            // The "*" survives only without a Col table, producing "Select tblKksKzSyste.* from
            // tblKksKzSyste ".
            var SelectColumnList = new List<string>() { "*" };
            if (TableDefDS.Tables.Contains("Col"))
            {
                SelectColumnList = new List<string>();
                for (int i = 0; i < TableDefDS.Tables["Col"].Rows.Count; i++)
                {
                    string tempName = TableDefDS.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // A duplicate ColumnName is added only once, at its first position.
                    if (!SelectColumnList.Contains(tempName))
                        SelectColumnList.Add(tempName);
                }
            }
            // For the four columns this produces "Select tblKksKzSyste.ID_KSyst,
            // tblKksKzSyste.Schlüssel, tblKksKzSyste.BeschDe, tblKksKzSyste.BeschEn". The literal
            // before Join prefixes the first name and the separator prefixes the rest.
            reVal = "Select " + "tblKksKzSyste" + "."  + String.Join(", " +  "tblKksKzSyste" + ".", SelectColumnList);
            reVal = reVal ?? "";
            // The FROM clause ends in a space, keeping appended text apart from the table name.
            reVal = reVal + " from " +  "tblKksKzSyste" + " ";

            reVal = reVal ?? "";
            return reVal;
        }

        /// <summary>
        /// Same steps and same output as fktGetSqlQuery.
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
            reVal = "Select " + "tblKksKzSyste" + "."  + String.Join(", " + "tblKksKzSyste" + ".", SelectColumnList);

            reVal = reVal ?? "";
            reVal = reVal + " from " +  "tblKksKzSyste" + " ";

            reVal = reVal ?? "";
            return reVal;
        }

        /// <summary>
        /// Returns a new DataSet per call, so no definition is shared between callers.
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            var TableDefDS = new zClassDsEmptyTableDef();
            DataRow tabRow = TableDefDS.Tables["Tab"].NewRow();


            tabRow["TableName"] = "tblKksKzSyste";
            TableDefDS.Tables["Tab"].Rows.Add(tabRow);

            var newRow = TableDefDS.Tables["Col"].NewRow();
            newRow["ColumnName"] = "ID_KSyst";
            // Single-column primary key, auto-incremented starting at 1 with step 1.
            newRow["isPK"] = "True";
            newRow["PKname"] = "PK_tblKksKzSyste";
            newRow["ColumnType"] = "INT";
            // Each column row copies the Tab row's ID_Tables into Tables_ID to mark which table it
            // belongs to.
            newRow["Tables_ID"] = tabRow["ID_Tables"];
            newRow["ColumnLength"] = 10;
            newRow["isNullable"] = "False";
            newRow["AutoIncStart"] = 1;
            newRow["AutoInc"] = 1;
            TableDefDS.Tables["Col"].Rows.Add(newRow);

            newRow = TableDefDS.Tables["Col"].NewRow();
            // This required key text is 3 characters long, unlike the length of 2 in the
            // tblKksKzAggre and tblKksKzBetri definitions.
            newRow["ColumnName"] = "Schlüssel";
            newRow["ColumnType"] = "VARCHAR";
            newRow["Tables_ID"] = tabRow["ID_Tables"];
            newRow["ColumnLength"] = 3;
            newRow["isNullable"] = "False";
            TableDefDS.Tables["Col"].Rows.Add(newRow);

            newRow = TableDefDS.Tables["Col"].NewRow();
            // The two description columns here are nullable VARCHAR(1000), twice the length used
            // in the tblKksKzAggre and tblKksKzBetri definitions.
            newRow["ColumnName"] = "BeschDe";
            newRow["ColumnType"] = "VARCHAR";
            newRow["Tables_ID"] = tabRow["ID_Tables"];
            newRow["ColumnLength"] = 1000;
            newRow["isNullable"] = "True";
            TableDefDS.Tables["Col"].Rows.Add(newRow);

            newRow = TableDefDS.Tables["Col"].NewRow();
            newRow["ColumnName"] = "BeschEn";
            newRow["ColumnType"] = "VARCHAR";
            newRow["Tables_ID"] = tabRow["ID_Tables"];
            newRow["ColumnLength"] = 1000;
            newRow["isNullable"] = "True";
            TableDefDS.Tables["Col"].Rows.Add(newRow);
            // No Ref rows are added, so the definition has no foreign keys.
            return TableDefDS;
        }
    }

}
