/*
 * Describes tblWebStatuKaGrp and builds an unfiltered select over its three columns.
 * fktGetTableDef creates a new DataSet on every call with one Tab row, three Col rows and no
 * foreign keys. The query methods read the column names from it in insertion order. Because the
 * descriptor is rebuilt per call, a column added below shows up in both generated queries with no
 * other change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

namespace renviNo
{
    public static class chk_tblWebStatuKaGrp
    {
        public static List<string> eeListReferenceTables = new List<string> {"", };

        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;

        /// <summary>
        /// The result is "Select tblWebStatuKaGrp.ID_WSKGp, tblWebStatuKaGrp.IndexNr,
        /// tblWebStatuKaGrp.Bezeichnung from tblWebStatuKaGrp ".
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
                    if (!lCols.Contains(col)) lCols.Add(col);
                }
            }
            strReturn = "Select tblWebStatuKaGrp." + string.Join(", tblWebStatuKaGrp.", lCols);
            strReturn = (strReturn ?? "") + " from tblWebStatuKaGrp ";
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
            strReturn = "Select tblWebStatuKaGrp." + string.Join(", tblWebStatuKaGrp.", lCols);
            strReturn = (strReturn ?? "") + " from tblWebStatuKaGrp ";
            strReturn = (strReturn ?? "");
            return strReturn;
        }

        /// <summary>
        /// The Tab row is added first; each Col row copies its ID_Tables value to link back to it.
        /// </summary>
        public static DataSet fktGetTableDef() {
            DataSet ds = new zClassDsEmptyTableDef();
            DataRow nrTab = ds.Tables["Tab"].NewRow();
            DataRow nrCol;
            //Table=tblWebStatuKaGrp
            nrTab["TableName"] = "tblWebStatuKaGrp";
            ds.Tables["Tab"].Rows.Add(nrTab);

            //Column=ID_WSKGp, PK
            nrCol = ds.Tables["Col"].NewRow();
            nrCol["ColumnName"] = "ID_WSKGp"; nrCol["isPK"] = "TRUE"; nrCol["PKname"] = "PK_tblWebStatuKaGrp";
            nrCol["ColumnType"] = "INT"; nrCol["Tables_ID"] = nrTab["ID_Tables"]; nrCol["ColumnLength"] = 10;
            nrCol["isNullable"] = "FALSE"; nrCol["AutoIncStart"] = 432000000; nrCol["AutoInc"] = 1;
            ds.Tables["Col"].Rows.Add(nrCol);

            //Column=IndexNr
            nrCol = ds.Tables["Col"].NewRow();
            nrCol["ColumnName"] = "IndexNr"; nrCol["ColumnType"] = "INT";
            nrCol["Tables_ID"] = nrTab["ID_Tables"]; nrCol["ColumnLength"] = 10;
            // IndexNr is a non-nullable INT without a default, so every row must supply it.
            nrCol["isNullable"] = "FALSE";
            ds.Tables["Col"].Rows.Add(nrCol);

            //Column=Bezeichnung
            nrCol = ds.Tables["Col"].NewRow();
            nrCol["ColumnName"] = "Bezeichnung"; nrCol["ColumnType"] = "VARCHAR";
            nrCol["Tables_ID"] = nrTab["ID_Tables"]; nrCol["ColumnLength"] = 100;
            nrCol["isNullable"] = "TRUE";
            // Bezeichnung is nullable here, unlike the non-nullable column of the same name in
            // tblWebStatuFolge.
            ds.Tables["Col"].Rows.Add(nrCol);

            return ds;
        }
    }
}
