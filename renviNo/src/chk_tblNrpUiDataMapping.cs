/*
 * Describes the tblNrpUiDataMapping table as rows in a zClassDsEmptyTableDef data set and builds a
 * SELECT for it from that description. fktGetTableDef fills one Tab row, four Col rows and two Ref
 * rows. Each query builder calls it anew and lists the Col names. It also adds the Bezeichnung of
 * the linked tblNrpUiTemplate and tblNrpDataTemplate rows through left outer joins.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;

namespace renviNo
{
    public static class chk_tblNrpUiDataMapping
    {
        /// <summary>
        /// Names both tables that the two Ref rows in fktGetTableDef point to.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string> { "tblNrpDataTemplate", "tblNrpUiTemplate"};

        /// <summary>
        /// Returns SQL text only. The text has no where clause, so the query yields every mapping
        /// row and never carries the eeAufGwPlaceholder parameter name.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string sqlquery = "";
            System.Data.DataSet dsTableDef = chk_tblNrpUiDataMapping.fktGetTableDef();
            // Stays as the single entry * only when the definition has no Col table; otherwise it
            // is rebuilt from Col, skipping repeated names.
            List<string> xtlCols = new List<string> { "*" };
            if (dsTableDef.Tables.Contains("Col"))
            {
                xtlCols = new List<string>();
                for (int iiCol = 0; iiCol < dsTableDef.Tables["Col"].Rows.Count; iiCol++)
                {
                    string xCol = dsTableDef.Tables["Col"].Rows[iiCol]["ColumnName"].ToString();
                    if (!xtlCols.Contains(xCol)) xtlCols.Add(xCol);
                }
            }
            sqlquery = "Select tblNrpUiDataMapping." + string.Join(", tblNrpUiDataMapping.", xtlCols); // all columns automatically generated
            // Both joined tables have a Bezeichnung column, so each is qualified and renamed to
            // UIName or DataName to give the result distinct column names. When a join finds no
            // row, that alias is null.
            sqlquery += " , tblNrpUiTemplate.Bezeichnung as UIName,  tblNrpDataTemplate.Bezeichnung as DataName "; 
            sqlquery += " from tblNrpUiDataMapping ";
            // ID_DataTemplate is the primary key of tblNrpDataTemplate by its own definition, so
            // that join adds at most one row per mapping. The left outer joins keep mappings whose
            // template row is missing.
            sqlquery += " left outer join tblNrpUiTemplate on ID_UiTemplate = UiTemplate_ID ";
            sqlquery += " left outer join tblNrpDataTemplate on ID_DataTemplate = DataTemplate_ID ";
            return sqlquery;
        }


        /// <summary>
        /// Builds the same text as fktGetSqlQuery, by the same steps.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string sqlquery = "";
            System.Data.DataSet dsTableDef = chk_tblNrpUiDataMapping.fktGetTableDef();
            List<string> xtlCols = new List<string> { "*" };
            if (dsTableDef.Tables.Contains("Col"))
            {
                xtlCols = new List<string>();
                for (int iiCol = 0; iiCol < dsTableDef.Tables["Col"].Rows.Count; iiCol++)
                {
                    string xCol = dsTableDef.Tables["Col"].Rows[iiCol]["ColumnName"].ToString();
                    if (!xtlCols.Contains(xCol)) xtlCols.Add(xCol);
                }
            }
            sqlquery = "Select tblNrpUiDataMapping." + string.Join(", tblNrpUiDataMapping.", xtlCols); // all columns automatically generated
            sqlquery += " , tblNrpUiTemplate.Bezeichnung as UIName,  tblNrpDataTemplate.Bezeichnung as DataName "; 
            sqlquery += " from tblNrpUiDataMapping ";
            sqlquery += " left outer join tblNrpUiTemplate on ID_UiTemplate = UiTemplate_ID ";
            sqlquery += " left outer join tblNrpDataTemplate on ID_DataTemplate = DataTemplate_ID ";
            return sqlquery;
        }

        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;





        /// <summary>
        /// cl_tblNrpUiDataMapping fktGetTableDef();
        /// </summary>
        /// <returns> dsTableDef </returns>
        public static System.Data.DataSet fktGetTableDef()
        {
            // A fresh data set is built on every call. The code expects it to expose Tab, Col and
            // Ref tables.
            System.Data.DataSet dsTableDef = new zClassDsEmptyTableDef();
            DataRow drTable;
            DataRow drCol;
            DataRow drRef;

            drTable = dsTableDef.Tables["Tab"].NewRow(); drTable["TableName"] = "tblNrpUiDataMapping"; dsTableDef.Tables["Tab"].Rows.Add(drTable);

            // All four columns are marked not nullable, so each mapping names both templates and
            // carries a Mapping value.
            drCol = dsTableDef.Tables["Col"].NewRow(); drCol["ColumnName"] = "ID_Mapping"; drCol["isPK"] = ("TRUE"); drCol["PKname"] = ("PK_tblNrpUiDataMapping"); drCol["ColumnType"] = ("UNIQUEIDENTIFIER"); drCol["Tables_ID"] = drTable["ID_Tables"]; drCol["ColumnLength"] = (0); drCol["isNullable"] = ("FALSE"); dsTableDef.Tables["Col"].Rows.Add(drCol);
            drCol = dsTableDef.Tables["Col"].NewRow(); drCol["ColumnName"] = "DataTemplate_ID"; drCol["ColumnType"] = ("UNIQUEIDENTIFIER"); drCol["Tables_ID"] = drTable["ID_Tables"]; drCol["ColumnLength"] = (0); drCol["isNullable"] = ("FALSE"); dsTableDef.Tables["Col"].Rows.Add(drCol);
            drCol = dsTableDef.Tables["Col"].NewRow(); drCol["ColumnName"] = "UiTemplate_ID"; drCol["ColumnType"] = ("UNIQUEIDENTIFIER"); drCol["Tables_ID"] = drTable["ID_Tables"]; drCol["ColumnLength"] = (0); drCol["isNullable"] = ("FALSE"); dsTableDef.Tables["Col"].Rows.Add(drCol);
            drCol = dsTableDef.Tables["Col"].NewRow(); drCol["ColumnName"] = "Mapping"; drCol["ColumnType"] = ("VARCHAR"); drCol["Tables_ID"] = drTable["ID_Tables"]; drCol["ColumnLength"] = (-1); drCol["isNullable"] = ("FALSE"); dsTableDef.Tables["Col"].Rows.Add(drCol);


            // One Ref row per foreign key, pairing DataTemplate_ID and UiTemplate_ID with the key
            // columns of their template tables.
            drRef = dsTableDef.Tables["Ref"].NewRow(); drRef["Tables_ID"] = drTable["ID_Tables"]; drRef["ConstraintName"] = ("FK_tblNrpDataTemplate_tblNrpUiDataMapping"); drRef["ColumnName"] = ("DataTemplate_ID"); drRef["RefTableName"] = ("tblNrpDataTemplate"); drRef["RefColumnName"] = ("ID_DataTemplate"); dsTableDef.Tables["Ref"].Rows.Add(drRef);
            drRef = dsTableDef.Tables["Ref"].NewRow(); drRef["Tables_ID"] = drTable["ID_Tables"]; drRef["ConstraintName"] = ("FK_tblNrpUiTemplate_tblNrpUiDataMapping"); drRef["ColumnName"] = ("UiTemplate_ID"); drRef["RefTableName"] = ("tblNrpUiTemplate"); drRef["RefColumnName"] = ("ID_UiTemplate"); dsTableDef.Tables["Ref"].Rows.Add(drRef);

            return dsTableDef;
        }

        

    }
}
