/*
 * Describes the tblWebStatu table and builds two select statements from that description.
 * fktGetTableDef assembles the columns and three foreign keys in a fresh DataSet. fktGetSqlQuery
 * reads the column names, drops rowguid, and adds joined display columns from the category,
 * follow-up, type and order tables. fktGetAlternateSqlQuery returns only the table's own columns.
 * Both append a filter on AufGw_ID by default and leave the value as the @AufGwID parameter for
 * the caller to bind.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

namespace renviNo
{
    public static class chk_tblWebStatu
    {
        /// <summary>
        /// Tables reached by the three Ref rows in fktGetTableDef, in the same order as those rows.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string> { "tblWebStatuKateg", "tblAuftrGwerk", "tblWebStatuFolge", };

        /// <summary>
        /// Parameter name appended after "AufGw_ID = " when a query is built with addAufGwWhere
        /// true.
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;

        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null) {
            //Rückgabewert
            string strReturn = "";

            DataSet dsTableDef = fktGetTableDef();
            List<string> lCols = new List<string> { "*" };
            if (dsTableDef.Tables.Contains("Col")) {
                lCols = new List<string>();
                for (int ii = 0; ii < dsTableDef.Tables["Col"].Rows.Count; ii++) {
                    string col = dsTableDef.Tables["Col"].Rows[ii]["ColumnName"].ToString();
                    // rowguid is left out of the select list, so seven of the eight Col rows are
                    // selected: ID_WeSta, Text, Nr, WSKat_ID, AufGw_ID, Farbe and WsFlg_ID.
                    if (!lCols.Contains(col)) if (col != "rowguid") lCols.Add(col);
                }
            }
            strReturn = "Select tblWebStatu." + string.Join(", tblWebStatu.", lCols);
            // The extra columns come from joined tables and are aliased so they do not clash with
            // each other, e.g. the two Bezeichnung columns become Kategorie and FolgeBez.
            strReturn += " , tblWebStatuKateg.Bezeichnung as Kategorie"
            + ", InternId as FolgeInternId, tblWebStatuFolge.Bezeichnung as FolgeBez "
            + " , tblWebStatuKaTyp.Bezeichnung as TypBezeichnung "
            + " , tblAuftr.Vorhaben as Auftrag ";
            strReturn += " from tblWebStatu ";
            // The category join is an inner join, so a status row appears only if its WSKat_ID
            // matches a tblWebStatuKateg row. The other joins are left joins and yield nulls when
            // nothing matches. tblAuftr is reached through tblAuftrGwerk, so it can match only
            // when the tblAuftrGwerk row does.
            strReturn += " join tblWebStatuKateg on ID_WSKat = WSKat_ID "
            + " left join tblWebStatuFolge on ID_WsFlg = WsFlg_ID "
            + " left join tblWebStatuKaTyp on ID_WSKTy = WSKTy_ID "
            + " left join tblAuftrGwerk on ID_AufGw = AufGw_ID "
            + " left join tblAuftr on ID_Auftr = Auftr_ID ";
            // With the filter, rows whose AufGw_ID is null never match, since SQL equality with
            // null is not true.
            if (addAufGwWhere) strReturn = strReturn + " where AufGw_ID = " + eeAufGwPlaceholder;
            return strReturn;
        }

        /// <summary>
        /// Uses the same column list and rowguid exclusion as fktGetSqlQuery but no joins, so the
        /// result holds only tblWebStatu columns. The optional filter is identical.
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
                    if (!lCols.Contains(col)) if (col != "rowguid") lCols.Add(col);
                }
            }
            strReturn = "Select tblWebStatu." + string.Join(", tblWebStatu.", lCols);
            strReturn = (strReturn ?? "") + " from tblWebStatu ";
            // Only adds spacing; the where clause below brings its own leading space.
            strReturn += " ";
            if (addAufGwWhere) strReturn = strReturn + " where AufGw_ID = " + eeAufGwPlaceholder;
            return strReturn;
        }

        /// <summary>
        /// Returns a new DataSet on every call. The Tab row is added first, and every Col and Ref
        /// row copies its ID_Tables value to point back to it.
        /// </summary>
        public static DataSet fktGetTableDef() {
            DataSet ds = new zClassDsEmptyTableDef();
            DataRow nrTab = ds.Tables["Tab"].NewRow();
            DataRow nrCol, nrRef;
            //Table=tblWebStatu
            nrTab["TableName"] = "tblWebStatu";
            ds.Tables["Tab"].Rows.Add(nrTab);

            //Column=ID_WeSta, PK
            nrCol = ds.Tables["Col"].NewRow();
            nrCol["ColumnName"] = "ID_WeSta"; nrCol["isPK"] = "True"; nrCol["PKname"] = "PK_tblWebStatu";
            nrCol["ColumnType"] = "INT"; nrCol["Tables_ID"] = nrTab["ID_Tables"]; nrCol["ColumnLength"] = 10;
            nrCol["isNullable"] = "False"; nrCol["AutoIncStart"] = 420000000; nrCol["AutoInc"] = 1;
            ds.Tables["Col"].Rows.Add(nrCol);

            //Column=Text
            nrCol = ds.Tables["Col"].NewRow();
            nrCol["ColumnName"] = "Text"; nrCol["ColumnType"] = "VARCHAR";
            nrCol["Tables_ID"] = nrTab["ID_Tables"]; nrCol["ColumnLength"] = 100;
            nrCol["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(nrCol);

            //Column=Nr
            nrCol = ds.Tables["Col"].NewRow();
            nrCol["ColumnName"] = "Nr"; nrCol["ColumnType"] = "VARCHAR";
            nrCol["Tables_ID"] = nrTab["ID_Tables"]; nrCol["ColumnLength"] = 10;
            nrCol["isNullable"] = "False";
            ds.Tables["Col"].Rows.Add(nrCol);

            //Column=WSKat_ID
            nrCol = ds.Tables["Col"].NewRow();
            nrCol["ColumnName"] = "WSKat_ID"; nrCol["ColumnType"] = "INT";
            nrCol["Tables_ID"] = nrTab["ID_Tables"]; nrCol["ColumnLength"] = 10;
            nrCol["isNullable"] = "False";
            ds.Tables["Col"].Rows.Add(nrCol);

            //Column=AufGw_ID
            nrCol = ds.Tables["Col"].NewRow();
            nrCol["ColumnName"] = "AufGw_ID"; nrCol["ColumnType"] = "INT";
            nrCol["Tables_ID"] = nrTab["ID_Tables"]; nrCol["ColumnLength"] = 10;
            nrCol["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(nrCol);

            //Column=rowguid
            nrCol = ds.Tables["Col"].NewRow();
            nrCol["ColumnName"] = "rowguid"; nrCol["ColumnType"] = "UNIQUEIDENTIFIER";
            nrCol["Tables_ID"] = nrTab["ID_Tables"]; nrCol["ColumnLength"] = 0;
            // rowguid is a non-nullable UNIQUEIDENTIFIER whose default newsequentialid() lets the
            // database fill it; both query builders skip this column.
            nrCol["isNullable"] = "False"; nrCol["DefaultValue"] = "(newsequentialid())";
            ds.Tables["Col"].Rows.Add(nrCol);

            //Column=Farbe
            nrCol = ds.Tables["Col"].NewRow();
            nrCol["ColumnName"] = "Farbe"; nrCol["ColumnType"] = "VARCHAR";
            nrCol["Tables_ID"] = nrTab["ID_Tables"]; nrCol["ColumnLength"] = 30;
            nrCol["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(nrCol);

            //Column=WsFlg_ID
            nrCol = ds.Tables["Col"].NewRow();
            nrCol["ColumnName"] = "WsFlg_ID"; nrCol["ColumnType"] = "INT";
            nrCol["Tables_ID"] = nrTab["ID_Tables"]; nrCol["ColumnLength"] = 10;
            nrCol["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(nrCol);

            //Ref=FK_tblWebStatu_tblWebStatuKateg
            //Column=WSKat_ID, REF Table=tblWebStatuKateg, REF Column=ID_WSKat
            nrRef = ds.Tables["Ref"].NewRow();
            // WSKat_ID is non-nullable and backs the inner join to tblWebStatuKateg in
            // fktGetSqlQuery.
            nrRef["Tables_ID"] = nrTab["ID_Tables"]; nrRef["ConstraintName"] = "FK_tblWebStatu_tblWebStatuKateg"; nrRef["ColumnName"] = "WSKat_ID"; nrRef["RefTableName"] = "tblWebStatuKateg"; nrRef["RefColumnName"] = "ID_WSKat";
            ds.Tables["Ref"].Rows.Add(nrRef);
            //Ref=FK_tblWebStatu_tblAuftrGwerk
            //Column=AufGw_ID, REF Table=tblAuftrGwerk, REF Column=ID_AufGw
            nrRef = ds.Tables["Ref"].NewRow();
            // AufGw_ID, the column the optional where clause filters on, points at ID_AufGw in
            // tblAuftrGwerk.
            nrRef["Tables_ID"] = nrTab["ID_Tables"]; nrRef["ConstraintName"] = "FK_tblWebStatu_tblAuftrGwerk"; nrRef["ColumnName"] = "AufGw_ID"; nrRef["RefTableName"] = "tblAuftrGwerk"; nrRef["RefColumnName"] = "ID_AufGw";
            ds.Tables["Ref"].Rows.Add(nrRef);
            //Ref=FK_tblWebStatu_tblWebStatuFolge
            //Column=WsFlg_ID, REF Table=tblWebStatuFolge, REF Column=ID_WsFlg
            nrRef = ds.Tables["Ref"].NewRow();
            // WsFlg_ID points at ID_WsFlg, the key defined in chk_tblWebStatuFolge; the same pair
            // drives the left join in fktGetSqlQuery.
            nrRef["Tables_ID"] = nrTab["ID_Tables"]; nrRef["ConstraintName"] = "FK_tblWebStatu_tblWebStatuFolge"; nrRef["ColumnName"] = "WsFlg_ID"; nrRef["RefTableName"] = "tblWebStatuFolge"; nrRef["RefColumnName"] = "ID_WsFlg";
            ds.Tables["Ref"].Rows.Add(nrRef);

            return ds;
        }
    }
}
