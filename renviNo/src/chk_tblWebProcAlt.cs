/*
 * Describes the tblWebProcAlt table as in-memory schema rows and turns that description into a
 * plain select statement. fktGetTableDef fills a fresh DataSet with one Tab row, one Col row per
 * column and one Ref row per foreign key. Both query methods call it anew each time and read only
 * the column names back out of Col. Nothing is cached, so a change to the column rows here changes
 * the generated select list on the next call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

namespace renviNo
{
    public static class chk_tblWebProcAlt
    {
        /// <summary>
        /// Names the tables that the Ref rows built in fktGetTableDef point to: tblWebUIKat through
        /// UIKat_ID, and this table itself through PrAlt_ID.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string> { "tblWebUIKat", "tblWebProcAlt", };

        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;

        /// <summary>
        /// Builds "Select tblWebProcAlt.&lt;col&gt;, tblWebProcAlt.&lt;col&gt;, ... from
        /// tblWebProcAlt " from the Col rows, in the order fktGetTableDef adds them; no where
        /// clause is added here.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null) {
            //Rückgabewert
            string strReturn = "";

            DataSet dsTableDef = fktGetTableDef();
            // "*" is the fallback select list, used only when the definition has no Col table;
            // once Col exists, the list is rebuilt from its rows.
            List<string> lCols = new List<string> { "*" };
            if (dsTableDef.Tables.Contains("Col")) {
                lCols = new List<string>();
                for (int ii = 0; ii < dsTableDef.Tables["Col"].Rows.Count; ii++) {
                    string col = dsTableDef.Tables["Col"].Rows[ii]["ColumnName"].ToString();
                    // A name already in the list is skipped, so a column added twice to the
                    // definition appears once in the select list.
                    if (!lCols.Contains(col)) lCols.Add(col);
                }
            }
            // The table prefix is written once before the first name and again inside the
            // separator, so every column comes out qualified: ID_PrAlt and UIKat_ID give "Select
            // tblWebProcAlt.ID_PrAlt, tblWebProcAlt.UIKat_ID".
            strReturn = "Select tblWebProcAlt." + string.Join(", tblWebProcAlt.", lCols);
            // The trailing space lets a caller append a clause directly to the returned string.
            strReturn = (strReturn ?? "") + " from tblWebProcAlt ";
            strReturn = (strReturn ?? "");
            return strReturn;
        }

        /// <summary>
        /// Produces the same string as fktGetSqlQuery by the same steps; a change to one method is
        /// not carried over to the other.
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
            strReturn = "Select tblWebProcAlt." + string.Join(", tblWebProcAlt.", lCols);
            strReturn = (strReturn ?? "") + " from tblWebProcAlt ";
            strReturn = (strReturn ?? "");
            return strReturn;
        }

        /// <summary>
        /// Returns a new DataSet on every call. The Tab row is added first, and every Col and Ref
        /// row copies its ID_Tables value so it points back to that row. Flag fields such as isPK
        /// and isNullable hold strings, not booleans.
        /// </summary>
        public static DataSet fktGetTableDef() {
            DataSet ds = new zClassDsEmptyTableDef();
            DataRow nrTab = ds.Tables["Tab"].NewRow();
            DataRow nrCol;
            //Table=tblWebProcAlt
            nrTab["TableName"] = "tblWebProcAlt";
            ds.Tables["Tab"].Rows.Add(nrTab);

            //Column=ID_PrAlt, PK
            nrCol = ds.Tables["Col"].NewRow();
            nrCol["ColumnName"] = "ID_PrAlt"; nrCol["isPK"] = "True"; nrCol["PKname"] = "PK_tblWebProcAlt";
            nrCol["ColumnType"] = "INT"; nrCol["Tables_ID"] = nrTab["ID_Tables"]; nrCol["ColumnLength"] = 10;
            // Only the key column gets AutoIncStart and AutoInc; the other Col rows leave these
            // fields unset.
            nrCol["isNullable"] = "False"; nrCol["AutoIncStart"] = 410000000; nrCol["AutoInc"] = 1;
            ds.Tables["Col"].Rows.Add(nrCol);

            //Column=UIKat_ID
            nrCol = ds.Tables["Col"].NewRow();
            nrCol["ColumnName"] = "UIKat_ID"; nrCol["ColumnType"] = "INT";
            nrCol["Tables_ID"] = nrTab["ID_Tables"]; nrCol["ColumnLength"] = 10;
            nrCol["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(nrCol);

            //Column=ProcBez
            nrCol = ds.Tables["Col"].NewRow();
            nrCol["ColumnName"] = "ProcBez"; nrCol["ColumnType"] = "VARCHAR";
            nrCol["Tables_ID"] = nrTab["ID_Tables"]; nrCol["ColumnLength"] = 50;
            nrCol["isNullable"] = "True";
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

            //Column=IDsMarked
            nrCol = ds.Tables["Col"].NewRow();
            nrCol["ColumnName"] = "IDsMarked"; nrCol["ColumnType"] = "VARCHAR";
            nrCol["Tables_ID"] = nrTab["ID_Tables"]; nrCol["ColumnLength"] = 500;
            nrCol["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(nrCol);

            //Column=PrAlt_ID
            nrCol = ds.Tables["Col"].NewRow();
            nrCol["ColumnName"] = "PrAlt_ID"; nrCol["ColumnType"] = "INT";
            nrCol["Tables_ID"] = nrTab["ID_Tables"]; nrCol["ColumnLength"] = 10;
            nrCol["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(nrCol);

            //Column=ReadUserCfg
            nrCol = ds.Tables["Col"].NewRow();
            nrCol["ColumnName"] = "ReadUserCfg"; nrCol["ColumnType"] = "BIT";
            nrCol["Tables_ID"] = nrTab["ID_Tables"]; nrCol["ColumnLength"] = 0;
            // ReadUserCfg is the only non-nullable column besides the key. It carries a default of
            // ((0)) instead of seed and step values.
            nrCol["isNullable"] = "False"; nrCol["DefaultValue"] = "((0))";
            ds.Tables["Col"].Rows.Add(nrCol);

            //Column=Params
            nrCol = ds.Tables["Col"].NewRow();
            nrCol["ColumnName"] = "Params"; nrCol["ColumnType"] = "VARCHAR";
            nrCol["Tables_ID"] = nrTab["ID_Tables"]; nrCol["ColumnLength"] = 500;
            nrCol["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(nrCol);

            //Column=ChkboxBeding
            nrCol = ds.Tables["Col"].NewRow();
            nrCol["ColumnName"] = "ChkboxBeding"; nrCol["ColumnType"] = "VARCHAR";
            nrCol["Tables_ID"] = nrTab["ID_Tables"]; nrCol["ColumnLength"] = 500;
            nrCol["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(nrCol);

            //Ref=FK_tblWebProcAlt_tblWebUIKat
            DataRow nrRef;
            //Column=UIKat_ID, REF Table=tblWebUIKat, REF Column=ID_UIKat
            nrRef = ds.Tables["Ref"].NewRow();
            // Links UIKat_ID to ID_UIKat in tblWebUIKat; this Ref row matches the first entry of
            // eeListReferenceTables.
            nrRef["Tables_ID"] = nrTab["ID_Tables"]; nrRef["ConstraintName"] = "FK_tblWebProcAlt_tblWebUIKat"; nrRef["ColumnName"] = "UIKat_ID"; nrRef["RefTableName"] = "tblWebUIKat"; nrRef["RefColumnName"] = "ID_UIKat";
            ds.Tables["Ref"].Rows.Add(nrRef);
            //Ref=FK_tblWebProcAlt_tblWebProcAlt
            //Column=PrAlt_ID, REF Table=tblWebProcAlt, REF Column=ID_PrAlt
            nrRef = ds.Tables["Ref"].NewRow();
            // Self-reference: PrAlt_ID points at ID_PrAlt of a row in the same table, which is why
            // tblWebProcAlt also appears in eeListReferenceTables.
            nrRef["Tables_ID"] = nrTab["ID_Tables"]; nrRef["ConstraintName"] = "FK_tblWebProcAlt_tblWebProcAlt"; nrRef["ColumnName"] = "PrAlt_ID"; nrRef["RefTableName"] = "tblWebProcAlt"; nrRef["RefColumnName"] = "ID_PrAlt";
            ds.Tables["Ref"].Rows.Add(nrRef);

            return ds;
        }
    }
}
