/*
 * Describes tblWebStatuFolge and builds an unfiltered select over its four columns. fktGetTableDef
 * fills a new DataSet with one Tab row, four Col rows and no Ref rows. The two query methods read
 * the ColumnName values back and qualify each with the table name. chk_tblWebStatu joins this
 * table through WsFlg_ID and reads Bezeichnung and InternId from it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

namespace renviNo
{
    public static class chk_tblWebStatuFolge
    {
        public static List<string> eeListReferenceTables = new List<string> {"", };

        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;

        /// <summary>
        /// The result is "Select tblWebStatuFolge.ID_WsFlg, tblWebStatuFolge.Bezeichnung,
        /// tblWebStatuFolge.InternId, tblWebStatuFolge.alsStatus from tblWebStatuFolge ".
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null) {
            //Rückgabewert
            string strReturn = "";

            DataSet dsTableDef = fktGetTableDef();
            List<string> lCols = new List<string> { "*" };
            if (dsTableDef.Tables.Contains("Col")) {
                lCols = new List<string>();
                for (int ii = 0; ii < dsTableDef.Tables["Col"].Rows.Count; ii++) {
                    string col = dsTableDef.Tables["Col"].Rows[ii]["ColumnName"].ToString();
                    // Names already in the list are skipped, so the order is that of first
                    // appearance in Col.
                    if (!lCols.Contains(col)) lCols.Add(col);
                }
            }
            strReturn = "Select tblWebStatuFolge." + string.Join(", tblWebStatuFolge.", lCols);
            strReturn = (strReturn ?? "") + " from tblWebStatuFolge ";
            strReturn = (strReturn ?? "");
            return strReturn;
        }

        /// <summary>
        /// Same steps and same string as fktGetSqlQuery.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null) {
            //Rückgabewert
            string strReturn = "";

            DataSet dsTableDef = fktGetTableDef();
            List<string> lCols = new List<string> { "*" };
            if (dsTableDef.Tables.Contains("Col")) {
                lCols = new List<string>();
                for (int ii = 0; ii < dsTableDef.Tables["Col"].Rows.Count; ii++) {
                    string col = dsTableDef.Tables["Col"].Rows[ii]["ColumnName"].ToString();
                    if (!lCols.Contains(col)) lCols.Add(col);
                }
            }
            strReturn = "Select tblWebStatuFolge." + string.Join(", tblWebStatuFolge.", lCols);
            strReturn = (strReturn ?? "") + " from tblWebStatuFolge ";
            strReturn = (strReturn ?? "");
            return strReturn;
        }

        public static DataSet fktGetTableDef() {
            DataSet ds = new zClassDsEmptyTableDef();
            DataRow nrTab = ds.Tables["Tab"].NewRow();
            DataRow nrCol;
            //Table=tblWebStatuFolge
            nrTab["TableName"] = "tblWebStatuFolge";
            ds.Tables["Tab"].Rows.Add(nrTab);

            //Column=ID_WsFlg, PK
            nrCol = ds.Tables["Col"].NewRow();
            // ID_WsFlg is the column that WsFlg_ID points to in chk_tblWebStatu's definition.
            nrCol["ColumnName"] = "ID_WsFlg"; nrCol["isPK"] = "TRUE"; nrCol["PKname"] = "PK_tblWebStatuFolge";
            nrCol["ColumnType"] = "INT"; nrCol["Tables_ID"] = nrTab["ID_Tables"]; nrCol["ColumnLength"] = 10;
            nrCol["isNullable"] = "FALSE"; nrCol["AutoIncStart"] = 1; nrCol["AutoInc"] = 1;
            ds.Tables["Col"].Rows.Add(nrCol);

            //Column=Bezeichnung
            nrCol = ds.Tables["Col"].NewRow();
            nrCol["ColumnName"] = "Bezeichnung"; nrCol["ColumnType"] = "VARCHAR";
            nrCol["Tables_ID"] = nrTab["ID_Tables"]; nrCol["ColumnLength"] = 100;
            nrCol["isNullable"] = "FALSE";
            ds.Tables["Col"].Rows.Add(nrCol);

            //Column=InternId
            nrCol = ds.Tables["Col"].NewRow();
            // InternId is non-nullable; chk_tblWebStatu's joined query returns it as
            // FolgeInternId.
            nrCol["ColumnName"] = "InternId"; nrCol["ColumnType"] = "INT";
            nrCol["Tables_ID"] = nrTab["ID_Tables"]; nrCol["ColumnLength"] = 10;
            nrCol["isNullable"] = "FALSE";
            ds.Tables["Col"].Rows.Add(nrCol);

            //Column=alsStatus
            nrCol = ds.Tables["Col"].NewRow();
            nrCol["ColumnName"] = "alsStatus"; nrCol["ColumnType"] = "BIT";
            nrCol["Tables_ID"] = nrTab["ID_Tables"]; nrCol["ColumnLength"] = 0;
            // alsStatus is a non-nullable BIT with default ((0)), so rows that do not set it take
            // 0.
            nrCol["isNullable"] = "False"; nrCol["DefaultValue"] = "((0))";
            ds.Tables["Col"].Rows.Add(nrCol);

            return ds;
        }
    }
}
