/*
 * Builds an in-memory definition of the tblVerEiTrminTrmin table and the SELECT text that reads it
 * for one AufGw_ID. fktGetTableDef fills a zClassDsEmptyTableDef with one Tab row, five Col rows
 * and a single Ref row to tblVerEiTrmin. The query builders list those Col rows as qualified
 * columns. They reach AufGw_ID through two joins, first tblVerEiTrmin and then tblVerEi, filter on
 * the placeholder in eeAufGwPlaceholder, and sort by Datum.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Data;

namespace renviNo
{
    public static class chk_tblVerEiTrminTrmin
    {

        /// <summary>
        /// Returns SQL text with the table's own columns in Col row order plus AufGw_ID, newest
        /// Datum first. The text does not change with the arguments.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null) 
        {
            string sqlQuery = "";

            DataSet dsTableDef = fktGetTableDef();
            List<string> listTableColumns = new List<string>() { "*" };
            if (dsTableDef.Tables.Contains("Col")) 
            { 
                listTableColumns = new List<string>();
                for (int i = 0; i < dsTableDef.Tables["Col"].Rows.Count; i++) 
                {
                    string columnName = dsTableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();

                    if (!listTableColumns.Contains(columnName))
                        listTableColumns.Add(columnName);
                }
            }

            sqlQuery = "Select tblVerEiTrminTrmin." + string.Join(", tblVerEiTrminTrmin.", listTableColumns) + "";
            sqlQuery += " , AufGw_ID ";
            sqlQuery += " from tblVerEiTrminTrmin ";
            // This table holds no VerEi_ID of its own. The first join supplies it from
            // tblVerEiTrmin, and the second join uses it, so the two joins must stay in this
            // order.
            sqlQuery += " left outer join tblVerEiTrmin on ID_VETrm = VETrm_ID ";
            sqlQuery += " left outer join tblVerEi on ID_VerEi = VerEi_ID ";
            // Rows whose chain of left joins ends without a tblVerEi match are dropped, because
            // their AufGw_ID is NULL. Datum is not nullable in this table, so every row has a sort
            // key. For example, a row dated later comes before one dated earlier.
            sqlQuery += " where AufGw_ID = " + eeAufGwPlaceholder + " order by Datum desc ";

            return sqlQuery;
        }

        /// <summary>
        /// Produces the same text as fktGetSqlQuery, including the sort order.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null) 
        {
            string sqlQuery = "";

            DataSet dsTableDef = fktGetTableDef();
            List<string> listTableColumns = new List<string>() { "*" };
            if (dsTableDef.Tables.Contains("Col")) 
            { 
                listTableColumns = new List<string>();
                for (int i = 0; i < dsTableDef.Tables["Col"].Rows.Count; i++) 
                {
                    string columnName = dsTableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();

                    if (!listTableColumns.Contains(columnName))
                        listTableColumns.Add(columnName);
                }
            }

            sqlQuery = "Select tblVerEiTrminTrmin." + string.Join(", tblVerEiTrminTrmin.", listTableColumns) + "";
            sqlQuery += " , AufGw_ID ";
            sqlQuery += " from tblVerEiTrminTrmin ";
            sqlQuery += " left outer join tblVerEiTrmin on ID_VETrm = VETrm_ID ";
            sqlQuery += " left outer join tblVerEi on ID_VerEi = VerEi_ID ";
            sqlQuery += " where AufGw_ID = " + eeAufGwPlaceholder + " order by Datum desc ";

            return sqlQuery;
        }

        /// <summary>
        /// Holds only tblVerEiTrmin, the one table the single Ref row below points to. The tblVerEi
        /// used in the query is not listed here.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>() { "tblVerEiTrmin" };

        public static string eeAufGwPlaceholder = "@AufGwID";

        public static string eeTableNameUserDescription = "Soll-Termine zu Vergabeeinheiten";
        public static string eeColumnDefinition = null;
            

        public static DataSet fktGetTableDef()
        {
            DataSet dsTableDef = new zClassDsEmptyTableDef();

            DataRow newTable = dsTableDef.Tables["Tab"].NewRow();
            newTable["TableName"] = "tblVerEiTrminTrmin";
            dsTableDef.Tables["Tab"].Rows.Add(newTable);

            DataRow newCol = dsTableDef.Tables["Col"].NewRow();
            newCol["ColumnName"] = "ID_VTmTm";
            newCol["isPK"] = "True";
            newCol["PKname"] = "PK_tblVerEiTrminTrmin";
            newCol["ColumnType"] = "INT";
            newCol["Tables_ID"] = newTable["ID_Tables"];
            newCol["ColumnLength"] = 10;
            newCol["isNullable"] = "False";
            newCol["AutoIncStart"] = 111000000;
            newCol["AutoInc"] = 1;
            dsTableDef.Tables["Col"].Rows.Add(newCol);

            newCol = dsTableDef.Tables["Col"].NewRow();
            newCol["ColumnName"] = "VETrm_ID";
            newCol["ColumnType"] = "INT";
            newCol["Tables_ID"] = newTable["ID_Tables"];
            newCol["ColumnLength"] = 10;
            newCol["isNullable"] = "False";
            dsTableDef.Tables["Col"].Rows.Add(newCol);

            newCol = dsTableDef.Tables["Col"].NewRow();
            newCol["ColumnName"] = "addDayParent";
            newCol["ColumnType"] = "INT";
            newCol["Tables_ID"] = newTable["ID_Tables"];
            newCol["ColumnLength"] = 10;
            newCol["isNullable"] = "True";
            dsTableDef.Tables["Col"].Rows.Add(newCol);

            // sollTermin is nullable, while Datum below is not nullable. Datum is also the sort
            // column of both queries.
            newCol = dsTableDef.Tables["Col"].NewRow();
            newCol["ColumnName"] = "sollTermin";
            newCol["ColumnType"] = "SMALLDATETIME";
            newCol["Tables_ID"] = newTable["ID_Tables"];
            newCol["ColumnLength"] = 0;
            newCol["isNullable"] = "True";
            dsTableDef.Tables["Col"].Rows.Add(newCol);

            newCol = dsTableDef.Tables["Col"].NewRow();
            newCol["ColumnName"] = "Datum";
            newCol["ColumnType"] = "SMALLDATETIME";
            newCol["Tables_ID"] = newTable["ID_Tables"];
            newCol["ColumnLength"] = 0;
            newCol["isNullable"] = "False";
            dsTableDef.Tables["Col"].Rows.Add(newCol);

            // The only reference: the required VETrm_ID points to the ID_VETrm key of
            // tblVerEiTrmin. That is the same pair the first join in both queries uses.
            DataRow newRef = dsTableDef.Tables["Ref"].NewRow();
            newRef["Tables_ID"] = newTable["ID_Tables"];
            newRef["ConstraintName"] = "FK_tblVerEiTrminTrmin_tblVerEiTrmin";
            newRef["ColumnName"] = "VETrm_ID";
            newRef["RefTableName"] = "tblVerEiTrmin";
            newRef["RefColumnName"] = "ID_VETrm";
            dsTableDef.Tables["Ref"].Rows.Add(newRef);


            return dsTableDef;
        }
    }
}
