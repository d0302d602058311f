/*
 * Builds a select statement for tblWebProcCyribex from a column description that fktGetTableDef
 * assembles fresh on each call. Both query methods take the ColumnName of every Col row and
 * qualify it with the table name. They then append a from clause, so the five columns appear in
 * the order they are added below.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

namespace renviNo
{
    /// <summary>
    /// Schema descriptor for tblWebProcCyribex. It has a primary key and four value columns but no
    /// foreign keys, so no Ref rows are built.
    /// </summary>
    public static class chk_tblWebProcCyribex
    {
        public static List<string> eeListReferenceTables = new List<string> {"", };

        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;

        /// <summary>
        /// For the current definition the result is "Select tblWebProcCyribex.ID_PrCyribex,
        /// tblWebProcCyribex.ProcBez, tblWebProcCyribex.IDsNeeded, tblWebProcCyribex.IDsNotVis,
        /// tblWebProcCyribex.Conf from tblWebProcCyribex ".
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
                    // Duplicate names are skipped, so each column is listed once even if the
                    // definition repeats it.
                    if (!lCols.Contains(col)) lCols.Add(col);
                }
            }
            strReturn = "Select tblWebProcCyribex." + string.Join(", tblWebProcCyribex.", lCols);
            strReturn = (strReturn ?? "") + " from tblWebProcCyribex ";
            strReturn = (strReturn ?? "");
            return strReturn;
        }

        /// <summary>
        /// Identical steps and output to fktGetSqlQuery; a change in one is not carried over to the
        /// other.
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
            strReturn = "Select tblWebProcCyribex." + string.Join(", tblWebProcCyribex.", lCols);
            strReturn = (strReturn ?? "") + " from tblWebProcCyribex ";
            strReturn = (strReturn ?? "");
            return strReturn;
        }

        /// <summary>
        /// Adds the Tab row before any Col row so that each Col row can copy its ID_Tables value as
        /// the link back to the table.
        /// </summary>
        public static DataSet fktGetTableDef() {
            DataSet ds = new zClassDsEmptyTableDef();
            DataRow nrTab = ds.Tables["Tab"].NewRow();
            DataRow nrCol;
            //Table=tblWebProcCyribex
            nrTab["TableName"] = "tblWebProcCyribex";
            ds.Tables["Tab"].Rows.Add(nrTab);

            //Column=ID_PrCyribex, PK
            nrCol = ds.Tables["Col"].NewRow();
            nrCol["ColumnName"] = "ID_PrCyribex"; nrCol["isPK"] = "True"; nrCol["PKname"] = "PK_tblWebProcCyribex";
            nrCol["ColumnType"] = "INT"; nrCol["Tables_ID"] = nrTab["ID_Tables"]; nrCol["ColumnLength"] = 10;
            // The key column is a non-nullable INT carrying seed and step values; it is the only
            // Col row here that has them.
            nrCol["isNullable"] = "False"; nrCol["AutoIncStart"] = 370000000; nrCol["AutoInc"] = 1;
            ds.Tables["Col"].Rows.Add(nrCol);

            //Column=ProcBez
            nrCol = ds.Tables["Col"].NewRow();
            nrCol["ColumnName"] = "ProcBez"; nrCol["ColumnType"] = "VARCHAR";
            nrCol["Tables_ID"] = nrTab["ID_Tables"]; nrCol["ColumnLength"] = 50;
            // ProcBez is non-nullable here, unlike the column of the same name in tblWebProcAlt.
            nrCol["isNullable"] = "False";
            ds.Tables["Col"].Rows.Add(nrCol);

            //Column=IDsNeeded
            nrCol = ds.Tables["Col"].NewRow();
            nrCol["ColumnName"] = "IDsNeeded"; nrCol["ColumnType"] = "VARCHAR";
            nrCol["Tables_ID"] = nrTab["ID_Tables"]; nrCol["ColumnLength"] = 500;
            nrCol["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(nrCol);

            //Column=IDsNotVis
            nrCol = ds.Tables["Col"].NewRow();
            nrCol["ColumnName"] = "IDsNotVis"; nrCol["ColumnType"] = "VARCHAR";
            nrCol["Tables_ID"] = nrTab["ID_Tables"]; nrCol["ColumnLength"] = 500;
            nrCol["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(nrCol);

            //Column=Conf
            nrCol = ds.Tables["Col"].NewRow();
            nrCol["ColumnName"] = "Conf"; nrCol["ColumnType"] = "BIT";
            nrCol["Tables_ID"] = nrTab["ID_Tables"]; nrCol["ColumnLength"] = 0;
            // Conf is a nullable BIT with a default of ((0)), so the definition records both a
            // null option and a default value.
            nrCol["isNullable"] = "True"; nrCol["DefaultValue"] = "((0))";
            ds.Tables["Col"].Rows.Add(nrCol);

            return ds;
        }
    }
}
