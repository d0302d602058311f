/*
 * Builds an in-memory definition of the tblVerEiStruc table and the SELECT text that reads it for
 * one AufGw_ID. fktGetTableDef fills a zClassDsEmptyTableDef with one Tab row, five Col rows and
 * two Ref rows, one of them pointing back at the table itself. Both query builders take their
 * select list from those Col rows, add AufGw_ID through a join to tblVerEi, and leave the filter
 * value as the placeholder in eeAufGwPlaceholder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Data;

namespace renviNo
{
    public static class chk_tblVerEiStruc
    {

        /// <summary>
        /// Returns SQL text whose columns follow the Col rows of fktGetTableDef, plus AufGw_ID. For
        /// example, it starts "Select tblVerEiStruc.ID_VerSt, tblVerEiStruc.VerSt_ID_parent, …".
        /// The text does not change with the arguments.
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

            sqlQuery = "Select tblVerEiStruc." + string.Join(", tblVerEiStruc.", listTableColumns) + "";
            // AufGw_ID is not qualified. It resolves to tblVerEi only as long as tblVerEiStruc has
            // no column of that name, and the definition here lists none.
            sqlQuery += " ,AufGw_ID ";
            sqlQuery += " from tblVerEiStruc ";
            sqlQuery += " left outer join tblVerEi on ID_VerEi = VerEi_ID ";
            // Filtering on a column of the left-joined tblVerEi drops entries that have no
            // matching tblVerEi row. Whatever runs the query has to supply the @AufGwID value.
            sqlQuery += " where AufGw_ID = " + eeAufGwPlaceholder + "";

            return sqlQuery;
        }

        /// <summary>
        /// Produces the same text as fktGetSqlQuery.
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

            sqlQuery = "Select tblVerEiStruc." + string.Join(", tblVerEiStruc.", listTableColumns) + "";
            sqlQuery += " ,AufGw_ID ";
            sqlQuery += " from tblVerEiStruc ";
            sqlQuery += " left outer join tblVerEi on ID_VerEi = VerEi_ID ";
            sqlQuery += " where AufGw_ID = " + eeAufGwPlaceholder + "";

            return sqlQuery;
        }

        /// <summary>
        /// Lists the table itself next to tblVerEi because one of its two Ref rows points back at
        /// tblVerEiStruc.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>() { "tblVerEiStruc", "tblVerEi" };

        public static string eeAufGwPlaceholder = "@AufGwID";

        public static string eeTableNameUserDescription = "visuelle Struktur zu Vergabeeinheiten";
        public static string eeColumnDefinition = null;
            

        public static DataSet fktGetTableDef()
        {
            DataSet dsTableDef = new zClassDsEmptyTableDef();

            DataRow newTable = dsTableDef.Tables["Tab"].NewRow();
            newTable["TableName"] = "tblVerEiStruc";
            dsTableDef.Tables["Tab"].Rows.Add(newTable);

            DataRow newCol = dsTableDef.Tables["Col"].NewRow();
            newCol["ColumnName"] = "ID_VerSt";
            newCol["isPK"] = "True";
            newCol["PKname"] = "PK_tblVerEiStruc";
            newCol["ColumnType"] = "INT";
            newCol["Tables_ID"] = newTable["ID_Tables"];
            newCol["ColumnLength"] = 10;
            newCol["isNullable"] = "False";
            newCol["AutoIncStart"] = 113000000;
            newCol["AutoInc"] = 1;
            dsTableDef.Tables["Col"].Rows.Add(newCol);

            newCol = dsTableDef.Tables["Col"].NewRow();
            // A nullable parent key, so a row without a parent can exist. Together with the
            // self-reference added below, this lets rows form a tree inside one VerEi_ID.
            newCol["ColumnName"] = "VerSt_ID_parent";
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
            newCol["ColumnName"] = "Sortierung";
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

            // The self-reference links VerSt_ID_parent to this table's own primary key ID_VerSt. A
            // parent therefore has to be a row of tblVerEiStruc.
            DataRow newRef = dsTableDef.Tables["Ref"].NewRow();
            newRef["Tables_ID"] = newTable["ID_Tables"];
            newRef["ConstraintName"] = "FK_tblVerEiStruc_tblVerEiStruc";
            newRef["ColumnName"] = "VerSt_ID_parent";
            newRef["RefTableName"] = "tblVerEiStruc";
            newRef["RefColumnName"] = "ID_VerSt";
            dsTableDef.Tables["Ref"].Rows.Add(newRef);

            newRef = dsTableDef.Tables["Ref"].NewRow();
            newRef["Tables_ID"] = newTable["ID_Tables"];
            newRef["ConstraintName"] = "FK_tblVerEiStruc_tblVerEi";
            newRef["ColumnName"] = "VerEi_ID";
            newRef["RefTableName"] = "tblVerEi";
            newRef["RefColumnName"] = "ID_VerEi";
            dsTableDef.Tables["Ref"].Rows.Add(newRef);


            return dsTableDef;
        }
    }
}
