/*
 * Describes tblWebStatuFiKat, a three-column table that links a tblWebStatu row to a tblFiKat row
 * through two non-nullable keys, and builds a select over it. fktGetTableDef builds the key
 * column, both link columns and two Ref rows in a new DataSet. The query methods read only the
 * column names back from it. Each generated query lists the columns qualified by the table name
 * and ends in a from clause with no filter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

namespace renviNo
{
    public static class chk_tblWebStatuFiKat
    {
        /// <summary>
        /// Tables named in the two Ref rows below, in the order they are added.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string> { "tblFiKat", "tblWebStatu", };

        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;

        /// <summary>
        /// For the current definition the result is "Select tblWebStatuFiKat.ID_WSFka,
        /// tblWebStatuFiKat.WeSta_ID, tblWebStatuFiKat.FiKat_ID from tblWebStatuFiKat ".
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
            strReturn = "Select tblWebStatuFiKat." + string.Join(", tblWebStatuFiKat.", lCols);
            strReturn = (strReturn ?? "") + " from tblWebStatuFiKat ";
            strReturn = (strReturn ?? "");
            return strReturn;
        }

        /// <summary>
        /// Same steps and same output as fktGetSqlQuery.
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
            strReturn = "Select tblWebStatuFiKat." + string.Join(", tblWebStatuFiKat.", lCols);
            strReturn = (strReturn ?? "") + " from tblWebStatuFiKat ";
            strReturn = (strReturn ?? "");
            return strReturn;
        }

        public static DataSet fktGetTableDef() {
            DataSet ds = new zClassDsEmptyTableDef();
            DataRow nrTab = ds.Tables["Tab"].NewRow();
            DataRow nrCol, nrRef;
            //Table=tblWebStatuFiKat
            nrTab["TableName"] = "tblWebStatuFiKat";
            ds.Tables["Tab"].Rows.Add(nrTab);

            //Column=ID_WSFka, PK
            nrCol = ds.Tables["Col"].NewRow();
            nrCol["ColumnName"] = "ID_WSFka"; nrCol["isPK"] = "TRUE"; nrCol["PKname"] = "PK_tblWebStatuFiKat";
            nrCol["ColumnType"] = "INT"; nrCol["Tables_ID"] = nrTab["ID_Tables"]; nrCol["ColumnLength"] = 10;
            // The key's seed and step are both 1 here, where several sibling descriptors use much
            // larger seeds.
            nrCol["isNullable"] = "FALSE"; nrCol["AutoIncStart"] = 1; nrCol["AutoInc"] = 1;
            ds.Tables["Col"].Rows.Add(nrCol);

            //Column=WeSta_ID
            nrCol = ds.Tables["Col"].NewRow();
            nrCol["ColumnName"] = "WeSta_ID"; nrCol["ColumnType"] = "INT";
            nrCol["Tables_ID"] = nrTab["ID_Tables"]; nrCol["ColumnLength"] = 10;
            nrCol["isNullable"] = "FALSE";
            // Both link columns are non-nullable, so every row must name one tblWebStatu row and
            // one tblFiKat row.
            ds.Tables["Col"].Rows.Add(nrCol);

            //Column=FiKat_ID
            nrCol = ds.Tables["Col"].NewRow();
            nrCol["ColumnName"] = "FiKat_ID"; nrCol["ColumnType"] = "INT";
            nrCol["Tables_ID"] = nrTab["ID_Tables"]; nrCol["ColumnLength"] = 10;
            nrCol["isNullable"] = "FALSE";
            ds.Tables["Col"].Rows.Add(nrCol);

            //Ref=FK_tblFiKat_tblWebStatuFiKat
            //Column=FiKat_ID, REF Table=tblFiKat, REF Column=ID_FiKat
            nrRef = ds.Tables["Ref"].NewRow();
            nrRef["Tables_ID"] = nrTab["ID_Tables"]; nrRef["ConstraintName"] = "FK_tblFiKat_tblWebStatuFiKat"; nrRef["ColumnName"] = "FiKat_ID"; nrRef["RefTableName"] = "tblFiKat"; nrRef["RefColumnName"] = "ID_FiKat";
            ds.Tables["Ref"].Rows.Add(nrRef);
            //Ref=FK_tblWebStatu_tblWebStatuFiKat
            //Column=WeSta_ID, REF Table=tblWebStatu, REF Column=ID_WeSta
            nrRef = ds.Tables["Ref"].NewRow();
            // WeSta_ID points at ID_WeSta, the key column that chk_tblWebStatu defines.
            nrRef["Tables_ID"] = nrTab["ID_Tables"]; nrRef["ConstraintName"] = "FK_tblWebStatu_tblWebStatuFiKat"; nrRef["ColumnName"] = "WeSta_ID"; nrRef["RefTableName"] = "tblWebStatu"; nrRef["RefColumnName"] = "ID_WeSta";
            ds.Tables["Ref"].Rows.Add(nrRef);

            return ds;
        }
    }
}
