/*
 * Describes the tblNrpDataTemplate table as rows in a zClassDsEmptyTableDef data set and builds a
 * plain SELECT for it from that description. fktGetTableDef fills one Tab row, four Col rows and
 * one Ref row pointing to tblDccA4. Each query builder calls it anew and lists the Col names.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;

namespace renviNo
{
    public static class chk_tblNrpDataTemplate
    {
        /// <summary>
        /// Holds tblDccA4, the one table referenced in fktGetTableDef.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string> { "tblDccA4"};

        /// <summary>
        /// Returns SQL text only. The text has no join and no where clause, so the query yields
        /// every tblNrpDataTemplate row and never carries the eeAufGwPlaceholder parameter name.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string sqlquery = "";
            System.Data.DataSet dsTableDef = chk_tblNrpDataTemplate.fktGetTableDef();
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
            // With the four defined columns the text is Select tblNrpDataTemplate.ID_DataTemplate,
            // tblNrpDataTemplate.Bezeichnung, tblNrpDataTemplate.DccA4_ID,
            // tblNrpDataTemplate.Template from tblNrpDataTemplate.
            sqlquery = "Select tblNrpDataTemplate." + string.Join(", tblNrpDataTemplate.", xtlCols); // all columns automatically generated
            sqlquery += " from tblNrpDataTemplate ";
            return sqlquery;
        }


        /// <summary>
        /// Builds the same text as fktGetSqlQuery, by the same steps.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string sqlquery = "";
            System.Data.DataSet dsTableDef = chk_tblNrpDataTemplate.fktGetTableDef();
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
            sqlquery = "Select tblNrpDataTemplate." + string.Join(", tblNrpDataTemplate.", xtlCols); // all columns automatically generated
            sqlquery += " from tblNrpDataTemplate ";
            return sqlquery;
        }

        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;





        /// <summary>
        /// cl_tblNrpDataTemplate fktGetTableDef();
        /// </summary>
        /// <returns> dsTableDef </returns>
        public static System.Data.DataSet fktGetTableDef()
        {
            System.Data.DataSet dsTableDef = new zClassDsEmptyTableDef();
            DataRow drTable;
            DataRow drCol;
            DataRow drRef;

            // The Tab row is added first so that every Col and Ref row can copy its ID_Tables into
            // Tables_ID and point back to it.
            drTable = dsTableDef.Tables["Tab"].NewRow(); drTable["TableName"] = "tblNrpDataTemplate"; dsTableDef.Tables["Tab"].Rows.Add(drTable);

            drCol = dsTableDef.Tables["Col"].NewRow(); drCol["ColumnName"] = "ID_DataTemplate"; drCol["isPK"] = ("TRUE"); drCol["PKname"] = ("PK_tblNrpDataTemplate"); drCol["ColumnType"] = ("UNIQUEIDENTIFIER"); drCol["Tables_ID"] = drTable["ID_Tables"]; drCol["ColumnLength"] = (0); drCol["isNullable"] = ("FALSE"); dsTableDef.Tables["Col"].Rows.Add(drCol);
            // Bezeichnung is required, unlike DccA4_ID and Template; chk_tblNrpUiDataMapping
            // selects it under the name DataName.
            drCol = dsTableDef.Tables["Col"].NewRow(); drCol["ColumnName"] = "Bezeichnung"; drCol["ColumnType"] = ("VARCHAR"); drCol["Tables_ID"] = drTable["ID_Tables"]; drCol["ColumnLength"] = (-1); drCol["isNullable"] = ("FALSE"); dsTableDef.Tables["Col"].Rows.Add(drCol);
            drCol = dsTableDef.Tables["Col"].NewRow(); drCol["ColumnName"] = "DccA4_ID"; drCol["ColumnType"] = ("INT"); drCol["Tables_ID"] = drTable["ID_Tables"]; drCol["ColumnLength"] = (10); drCol["isNullable"] = ("TRUE"); dsTableDef.Tables["Col"].Rows.Add(drCol);
            drCol = dsTableDef.Tables["Col"].NewRow(); drCol["ColumnName"] = "Template"; drCol["ColumnType"] = ("VARCHAR"); drCol["Tables_ID"] = drTable["ID_Tables"]; drCol["ColumnLength"] = (-1); drCol["isNullable"] = ("TRUE"); dsTableDef.Tables["Col"].Rows.Add(drCol);


            // The single Ref row links DccA4_ID to ID_DccA4 in tblDccA4.
            drRef = dsTableDef.Tables["Ref"].NewRow(); drRef["Tables_ID"] = drTable["ID_Tables"]; drRef["ConstraintName"] = ("FK_tblDccA4_tblNrpDataTemplate"); drRef["ColumnName"] = ("DccA4_ID"); drRef["RefTableName"] = ("tblDccA4"); drRef["RefColumnName"] = ("ID_DccA4"); dsTableDef.Tables["Ref"].Rows.Add(drRef);

            return dsTableDef;
        }

        

    }
}
