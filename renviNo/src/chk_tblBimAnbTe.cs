/*
 * Builds the SQL text and table definition for tblBimAnbTe. Both query builders select only this
 * table's own columns, as listed by the Col rows of fktGetTableDef. They add no joins and no AufGw
 * filter. The definition records five INT columns and three foreign keys.
 */
using System;
using System.Data;
using System.Collections.Generic;

namespace renviNo
{
    public static class chk_tblBimAnbTe
    {
        /// <summary>
        /// Lists the three tables named as RefTableName in the Ref rows below.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string> { "tblAnbTe", "tblBimAuBauTeBimPos", "tblBimStkLsBimAuBtPos"};
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;

        #region SqlQueries

        /// <summary>
        /// The result is the same whatever addAufGwWhere is, because no where clause or placeholder
        /// is ever appended.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string xSql = "";


            DataSet tbDef = fktGetTableDef();

            List<string> xListCol = new List<string>() { "*" };

            if (tbDef.Tables.Contains("Col"))
            {
                xListCol = new List<string>();
                for (int ii = 0; ii < tbDef.Tables["Col"].Rows.Count; ii++)
                {
                    string col = tbDef.Tables["Col"].Rows[ii]["ColumnName"].ToString();
                    if (!xListCol.Contains(col))
                        xListCol.Add(col);
                }
            }

            // The column order follows the Col rows. Example: the first two give "Select
            // tblBimAnbTe.ID_tblBimAnbTe, tblBimAnbTe.tblBimPos_ID".
            xSql = "Select tblBimAnbTe." + string.Join(", tblBimAnbTe.", xListCol);

            xSql = xSql ?? "";
            // With no filter, the query returns every row of tblBimAnbTe.
            xSql += " from tblBimAnbTe ";
            xSql = xSql ?? "";


            return xSql;


        }

        /// <summary>
        /// Produces the same text as fktGetSqlQuery.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string xSql = "";


            DataSet tbDef = fktGetTableDef();

            List<string> xListCol = new List<string>() { "*" };

            if (tbDef.Tables.Contains("Col"))
            {
                xListCol = new List<string>();
                for (int ii = 0; ii < tbDef.Tables["Col"].Rows.Count; ii++)
                {
                    string col = tbDef.Tables["Col"].Rows[ii]["ColumnName"].ToString();
                    if (!xListCol.Contains(col))
                        xListCol.Add(col);
                }
            }

            xSql = "Select tblBimAnbTe." + string.Join(", tblBimAnbTe.", xListCol);

            xSql = xSql ?? "";
            xSql += " from tblBimAnbTe ";
            xSql = xSql ?? "";


            return xSql;


        }

        #endregion SqlQueries

        #region TableDefinition
        /// <summary>
        /// Fills an empty definition DataSet with one Tab row, five Col rows and three Ref rows.
        /// Every row copies the Tab row's ID_Tables into Tables_ID.
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            DataSet dsTableDef = new zClassDsEmptyTableDef();

            DataRow drTable;

            drTable = dsTableDef.Tables["Tab"].NewRow();
            drTable["TableName"] = "tblBimAnbTe";
            dsTableDef.Tables["Tab"].Rows.Add(drTable);
            DataRow drCol;

            // Only the key column sets isPK, PKname and the AutoIncStart/AutoInc pair. Its
            // AutoIncStart is 952000000, while the other definitions start at 1.
            drCol = dsTableDef.Tables["Col"].NewRow();
            drCol["ColumnName"] = "ID_tblBimAnbTe";
            drCol["isPK"] = "True";
            drCol["PKname"] = "PK_tblBimAnbTe";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTable["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "False";
            drCol["AutoIncStart"] = 952000000;
            drCol["AutoInc"] = 1;
            dsTableDef.Tables["Col"].Rows.Add(drCol);
            drCol = dsTableDef.Tables["Col"].NewRow();
            // All four columns other than the key are nullable INTs. AnbTe_ID is the only one with
            // a DefaultValue, stored as the text "(NULL)".
            drCol["ColumnName"] = "tblBimPos_ID";

            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTable["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "True";
            dsTableDef.Tables["Col"].Rows.Add(drCol);
            drCol = dsTableDef.Tables["Col"].NewRow();
            drCol["ColumnName"] = "AnbTe_ID";

            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTable["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "True";
            drCol["DefaultValue"] = "(NULL)";
            dsTableDef.Tables["Col"].Rows.Add(drCol);
            drCol = dsTableDef.Tables["Col"].NewRow();
            drCol["ColumnName"] = "tblBimAuBauTeBimPos_ID";

            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTable["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "True";
            dsTableDef.Tables["Col"].Rows.Add(drCol);

            drCol = dsTableDef.Tables["Col"].NewRow();
            drCol["ColumnName"] = "tblBimStkLsBimAuBtPos_ID";

            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTable["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "True";
            dsTableDef.Tables["Col"].Rows.Add(drCol);



            // tblBimPos_ID has no Ref row. Only AnbTe_ID, tblBimAuBauTeBimPos_ID and
            // tblBimStkLsBimAuBtPos_ID are described as foreign keys.
            DataRow drRef;
            drRef = dsTableDef.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTable["ID_Tables"];
            drRef["ConstraintName"] = "FK_AnbTe_tblBimAnbTe";
            drRef["ColumnName"] = "AnbTe_ID";
            drRef["RefTableName"] = "tblAnbTe";
            drRef["RefColumnName"] = "ID_AnbTe";
            dsTableDef.Tables["Ref"].Rows.Add(drRef);

            drRef = dsTableDef.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTable["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblBimAnbTe_tblBimAuBauTeBimPos";
            drRef["ColumnName"] = "tblBimAuBauTeBimPos_ID";
            drRef["RefTableName"] = "tblBimAuBauTeBimPos";
            drRef["RefColumnName"] = "ID_tblBimAuBauTeBimPos";
            dsTableDef.Tables["Ref"].Rows.Add(drRef);

            drRef = dsTableDef.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTable["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblBimAnbTe_tblBimStkLsBimAuBtPos";
            drRef["ColumnName"] = "tblBimStkLsBimAuBtPos_ID";
            drRef["RefTableName"] = "tblBimStkLsBimAuBtPos";
            drRef["RefColumnName"] = "ID_tblBimStkLsBimAuBtPos";
            dsTableDef.Tables["Ref"].Rows.Add(drRef);



            return dsTableDef;

        }

        #endregion TableDefinition

    }
}
