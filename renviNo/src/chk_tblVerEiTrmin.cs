/*
 * Builds an in-memory definition of the tblVerEiTrmin table and the SELECT text that reads it for
 * one AufGw_ID. fktGetTableDef fills a zClassDsEmptyTableDef with one Tab row, six Col rows and
 * two Ref rows, one pointing back at the table itself. Both query builders list the Col rows as
 * qualified columns, join tblVerEi and filter on its AufGw_ID through the placeholder in
 * eeAufGwPlaceholder. The two builders differ in their select list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Data;

namespace renviNo
{
    public static class chk_tblVerEiTrmin
    {

        /// <summary>
        /// Returns SQL text with the table's own columns, in Col row order, followed by AufGw_ID
        /// from the join. The filter value stays a placeholder, and the text does not change with
        /// the arguments.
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

            sqlQuery = "Select tblVerEiTrmin." + string.Join(", tblVerEiTrmin.", listTableColumns) + "";
            // Adds AufGw_ID to the result, so each row also shows the grouping value it was
            // filtered on.
            sqlQuery += " , AufGw_ID ";
            sqlQuery += " from tblVerEiTrmin ";
            sqlQuery += " left outer join tblVerEi on ID_VerEi = VerEi_ID ";
            // The qualified test on the left-joined tblVerEi removes rows that have no matching
            // tblVerEi row, because NULL never equals the parameter.
            sqlQuery += " where tblVerEi.AufGw_ID = " + eeAufGwPlaceholder + "";

            return sqlQuery;
        }

        /// <summary>
        /// Unlike fktGetSqlQuery, this text selects only the table's own columns with no AufGw_ID
        /// column added. It still joins tblVerEi and filters on tblVerEi.AufGw_ID, so both return
        /// the same rows but the width differs by one column.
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

            sqlQuery = "Select tblVerEiTrmin." + string.Join(", tblVerEiTrmin.", listTableColumns) + "";
            sqlQuery = sqlQuery ?? "";
            sqlQuery += " from tblVerEiTrmin ";
            sqlQuery += " left outer join tblVerEi on ID_VerEi = VerEi_ID ";
            sqlQuery += " where tblVerEi.AufGw_ID = " + eeAufGwPlaceholder + "";

            return sqlQuery;
        }

        /// <summary>
        /// Names this table itself and tblVerEi, the same two tables that the Ref rows below point
        /// to.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>() { "tblVerEiTrmin", "tblVerEi" };

        public static string eeAufGwPlaceholder = "@AufGwID";

        public static string eeTableNameUserDescription = "Termine zu Vergabeeinheiten";
        public static string eeColumnDefinition = null;
            

        public static DataSet fktGetTableDef()
        {
            DataSet dsTableDef = new zClassDsEmptyTableDef();

            DataRow newTable = dsTableDef.Tables["Tab"].NewRow();
            newTable["TableName"] = "tblVerEiTrmin";
            dsTableDef.Tables["Tab"].Rows.Add(newTable);

            DataRow newCol = dsTableDef.Tables["Col"].NewRow();
            newCol["ColumnName"] = "ID_VETrm";
            newCol["isPK"] = "True";
            newCol["PKname"] = "PK_tblVerEiTrmin";
            newCol["ColumnType"] = "INT";
            newCol["Tables_ID"] = newTable["ID_Tables"];
            newCol["ColumnLength"] = 10;
            newCol["isNullable"] = "False";
            newCol["AutoIncStart"] = 110000000;
            newCol["AutoInc"] = 1;
            dsTableDef.Tables["Col"].Rows.Add(newCol);

            newCol = dsTableDef.Tables["Col"].NewRow();
            // A nullable parent key, so a row without a parent can exist. The first Ref row ties
            // this column to ID_VETrm of the same table.
            newCol["ColumnName"] = "VETrm_ID_parent";
            newCol["ColumnType"] = "INT";
            newCol["Tables_ID"] = newTable["ID_Tables"];
            newCol["ColumnLength"] = 10;
            newCol["isNullable"] = "True";
            dsTableDef.Tables["Col"].Rows.Add(newCol);

            newCol = dsTableDef.Tables["Col"].NewRow();
            newCol["ColumnName"] = "VerEi_ID";
            newCol["ColumnType"] = "INT";
            newCol["Tables_ID"] = newTable["ID_Tables"];
            newCol["ColumnLength"] = 10;
            newCol["isNullable"] = "False";
            dsTableDef.Tables["Col"].Rows.Add(newCol);

            newCol = dsTableDef.Tables["Col"].NewRow();
            newCol["ColumnName"] = "Name";
            newCol["ColumnType"] = "VARCHAR";
            newCol["Tables_ID"] = newTable["ID_Tables"];
            newCol["ColumnLength"] = 200;
            newCol["isNullable"] = "False";
            dsTableDef.Tables["Col"].Rows.Add(newCol);

            newCol = dsTableDef.Tables["Col"].NewRow();
            newCol["ColumnName"] = "Bemerkung";
            newCol["ColumnType"] = "VARCHAR";
            newCol["Tables_ID"] = newTable["ID_Tables"];
            newCol["ColumnLength"] = 0;
            newCol["isNullable"] = "True";
            dsTableDef.Tables["Col"].Rows.Add(newCol);

            newCol = dsTableDef.Tables["Col"].NewRow();
            // Nullable SMALLDATETIME, so an entry can exist before this date is set.
            newCol["ColumnName"] = "istTermin";
            newCol["ColumnType"] = "SMALLDATETIME";
            newCol["Tables_ID"] = newTable["ID_Tables"];
            newCol["ColumnLength"] = 0;
            newCol["isNullable"] = "True";
            dsTableDef.Tables["Col"].Rows.Add(newCol);

            // Two Ref rows: one from VETrm_ID_parent back to this table's key, and one from the
            // required VerEi_ID to tblVerEi.
            DataRow newRef = dsTableDef.Tables["Ref"].NewRow();
            newRef["Tables_ID"] = newTable["ID_Tables"];
            newRef["ConstraintName"] = "FK_tblVerEiTrmin_tblVerEiTrmin";
            newRef["ColumnName"] = "VETrm_ID_parent";
            newRef["RefTableName"] = "tblVerEiTrmin";
            newRef["RefColumnName"] = "ID_VETrm";
            dsTableDef.Tables["Ref"].Rows.Add(newRef);

            newRef = dsTableDef.Tables["Ref"].NewRow();
            newRef["Tables_ID"] = newTable["ID_Tables"];
            newRef["ConstraintName"] = "FK_tblVerEiTrmin_tblVerEi";
            newRef["ColumnName"] = "VerEi_ID";
            newRef["RefTableName"] = "tblVerEi";
            newRef["RefColumnName"] = "ID_VerEi";
            dsTableDef.Tables["Ref"].Rows.Add(newRef);


            return dsTableDef;
        }
    }
}
