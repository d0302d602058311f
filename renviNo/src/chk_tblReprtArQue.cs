/*
 * Describes tblReprtArQue, a link table whose composite key pairs RptQu_ID with RptAr_ID, and
 * builds SELECTs that resolve both keys through inner joins. fktGetTableDef supplies the two key
 * columns and two Ref rows. The query builders read the Col rows for the column list, add names
 * from tblReprtArten and tblReprtQuery, and can restrict rows by AufGw_ID, using the
 * eeAufGwPlaceholder field for the parameter name. The alternate query returns the same rows with
 * fewer joined columns.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using System.Windows;


namespace renviNo
{
    public static class chk_tblReprtArQue
    {
        /// <summary>
        /// Example: "Select tblReprtArQue.RptQu_ID, tblReprtArQue.RptAr_ID ,tblReprtArten.Name as
        /// art, ... from tblReprtArQue inner join ...", followed by the AufGw filter unless
        /// addAufGwWhere is false.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string value = "";
            DataSet ds_tblReprtArQue = fktGetTableDef();
            List<string> columns = new List<string>() { "*" };

            if (ds_tblReprtArQue.Tables.Contains("Col"))
            {
                columns = new List<string>();
                for (int i = 0; i < ds_tblReprtArQue.Tables["Col"].Rows.Count; i++)
                {
                    string tmpSpalte = ds_tblReprtArQue.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!columns.Contains(tmpSpalte)) columns.Add(tmpSpalte);
                }
            }
            value = "Select tblReprtArQue." + string.Join(", tblReprtArQue.", columns);
            value += " ,tblReprtArten.Name as art, tblReprtQuery.Name as queryName, tblReprtQuery.Abfrage as Query, tblReprtQuery.KonfigXml as Konfig";
            // Inner joins drop any link row that has no matching type or query, unlike the left
            // joins in chk_tblPUpSt. ID_RptAr and ID_RptQu are unqualified, so each must exist in
            // only one joined table.
            value += " from tblReprtArQue " +
" inner join tblReprtArten on ID_RptAr = RptAr_ID " +
" inner join tblReprtQuery on ID_RptQu = RptQu_ID ";
            // AufGw_ID is not a column of tblReprtArQue; tblReprtArten's definition has one, and
            // the unqualified name must resolve to a single joined table. The placeholder is read
            // from eeAufGwPlaceholder at call time. The OR branch also keeps rows whose AufGw_ID
            // is NULL.
            if (addAufGwWhere) value = value + " where AufGw_ID = " + eeAufGwPlaceholder + " or AufGw_ID is null ";
            return value;
        }

        /// <summary>
        /// Uses the same joins and filter as fktGetSqlQuery, but leaves out tblReprtQuery.Abfrage
        /// and KonfigXml, so each row carries only the two names.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string value = "";
            DataSet ds_tblReprtArQue = fktGetTableDef();
            List<string> columns = new List<string>() { "*" };

            if (ds_tblReprtArQue.Tables.Contains("Col"))
            {
                columns = new List<string>();
                for (int i = 0; i < ds_tblReprtArQue.Tables["Col"].Rows.Count; i++)
                {
                    string tmpSpalte = ds_tblReprtArQue.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!columns.Contains(tmpSpalte)) columns.Add(tmpSpalte);
                }
            }
            value = "Select tblReprtArQue." + string.Join(", tblReprtArQue.", columns);
            value += " ,tblReprtArten.Name as art, tblReprtQuery.Name as queryName ";
            value += " from tblReprtArQue " +
" inner join tblReprtArten on ID_RptAr = RptAr_ID " +
" inner join tblReprtQuery on ID_RptQu = RptQu_ID ";
            if (addAufGwWhere) value = value + " where AufGw_ID = " + eeAufGwPlaceholder + " or AufGw_ID is null ";
            return value;
        }
        public static DataSet fktGetTableDef()
        {
            // only returns a DataSet, which represents the table structure of the table tblReprtArQue

            DataSet tableDef = new zClassDsEmptyTableDef();
            // define tblReprtArQue columns
            DataRow newRow_Tab = tableDef.Tables["Tab"].NewRow();
            newRow_Tab["TableName"] = "tblReprtArQue";
            tableDef.Tables["Tab"].Rows.Add(newRow_Tab);

            DataRow newRow_Col = tableDef.Tables["Col"].NewRow();
            newRow_Col["ColumnName"] = "RptQu_ID";
            // RptQu_ID and RptAr_ID share isPK "True" and one PKname, so together they form a
            // composite key: each pairing of a query with a type can occur only once.
            newRow_Col["isPK"] = "True";
            newRow_Col["PKname"] = "PK_tblReprtArQue";
            newRow_Col["ColumnType"] = "INT";
            newRow_Col["Tables_ID"] = newRow_Tab["ID_Tables"]; // key must exist, if key doesn't exist, exceptions can be thrown
            newRow_Col["ColumnLength"] = 10;
            newRow_Col["isNullable"] = "False";
            tableDef.Tables["Col"].Rows.Add(newRow_Col);

            newRow_Col = tableDef.Tables["Col"].NewRow();
            newRow_Col["ColumnName"] = "RptAr_ID";
            newRow_Col["isPK"] = "True";
            newRow_Col["PKname"] = "PK_tblReprtArQue";
            newRow_Col["ColumnType"] = "INT";
            newRow_Col["Tables_ID"] = newRow_Tab["ID_Tables"]; // key must exist, if key doesn't exist, exceptions can be thrown
            newRow_Col["ColumnLength"] = 10;
            newRow_Col["isNullable"] = "False";
            tableDef.Tables["Col"].Rows.Add(newRow_Col);

 //  define tblReprtArQue references

  DataRow newRow_Ref = tableDef.Tables["Ref"].NewRow();

                    newRow_Ref["Tables_ID"] = newRow_Tab["ID_Tables"];
                    // RptAr_ID points to tblReprtArten.ID_RptAr, the key defined in
                    // chk_tblReprtArten, and RptQu_ID points to tblReprtQuery.ID_RptQu. These are
                    // the same pairs the inner joins use.
                    newRow_Ref["ConstraintName"] = "FK_tblReprtArQue_tblReprtArten";
                    newRow_Ref["ColumnName"] = "RptAr_ID";
                    newRow_Ref["RefTableName"] = "tblReprtArten";
                    newRow_Ref["RefColumnName"] = "ID_RptAr";
                    tableDef.Tables["Ref"].Rows.Add(newRow_Ref);

                newRow_Ref = tableDef.Tables["Ref"].NewRow();

                    newRow_Ref["Tables_ID"] = newRow_Tab["ID_Tables"];
                    newRow_Ref["ConstraintName"] = "FK_tblReprtArQue_tblReprtQuery";
                    newRow_Ref["ColumnName"] = "RptQu_ID";
                    newRow_Ref["RefTableName"] = "tblReprtQuery";
                    newRow_Ref["RefColumnName"] = "ID_RptQu";
                    tableDef.Tables["Ref"].Rows.Add(newRow_Ref);

            return tableDef;
        }
/// <summary>
/// This list is kept by hand, apart from the Ref rows, and names the same two tables.
/// </summary>
public static List<string> eeListReferenceTables = new List<string>(){ "tblReprtArten", "tblReprtQuery" };
public static string eeAufGwPlaceholder = "@AufGwID";
public static string eeTableNameUserDescription = null;
public static string eeColumnDefinition = null;

    }
}
