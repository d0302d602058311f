/*
 * Describes tblAllplBGwrk, a link table keyed by the pair APChg_ID and BGwrk_ID, and builds SELECT
 * text from that description. fktGetTableDef supplies the Tab, Col and Ref rows, and both query
 * builders take the Col rows as their select list. To that list they add the tblAllplChnge label
 * as Aenderung, the tblBimGwerk label as Gewerk, and tblAllplChnge.AufGw_ID for the optional
 * filter. The two builders produce the same text.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;


namespace renviNo
{
    public static class chk_tblAllplBGwrk
    {
        /// <summary>
        /// Matches the RefTableName values of the two Ref rows in fktGetTableDef.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string> { "tblBimGwerk", "tblAllplChnge" };
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;



        /// <summary>
        /// Left outer joins keep link rows that lack a match, but applying the AufGw filter removes
        /// any row whose APChg_ID has no tblAllplChnge match, because that row's AufGw_ID is null.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string sqlQuery = "";
            DataSet dsDefTab = fktGetTableDef();
            // Falls back to "tblAllplBGwrk.*" if no Col table exists.
            List<string> listColumns = new List<string> { "*" };
            if (dsDefTab.Tables.Contains("Col"))
            {
                listColumns = new List<string>();
                for (int p = 0; p < dsDefTab.Tables["Col"].Rows.Count; p++)
                {
                    string columnName = dsDefTab.Tables["Col"].Rows[p]["ColumnName"].ToString();
                    // Each column name enters the list once.
                    if (!listColumns.Contains(columnName)) listColumns.Add(columnName);
                }
            }
            // With the two defined columns this gives "Select tblAllplBGwrk.APChg_ID,
            // tblAllplBGwrk.BGwrk_ID".
            sqlQuery = "Select tblAllplBGwrk." + string.Join(", tblAllplBGwrk.", listColumns);
            // The aliases Aenderung and Gewerk keep the two Bezeichnung columns apart.
            sqlQuery += " ,tblAllplChnge.Bezeichnung as Aenderung, tblBimGwerk.Bezeichnung as Gewerk, tblAllplChnge.AufGw_ID ";
            sqlQuery += " from tblAllplBGwrk ";
            // The join text ends without a trailing space.
            sqlQuery += " left outer join tblAllplChnge on ID_APChg = APChg_ID  left outer join tblBimGwerk on ID_BGwrk = BGwrk_ID";

            // The filter's leading space separates it from the join text before it.
            if (addAufGwWhere) sqlQuery += " where tblAllplChnge.AufGw_ID = " + eeAufGwPlaceholder;
            return sqlQuery;
        }

        /// <summary>
        /// Produces the same text as fktGetSqlQuery for the same addAufGwWhere.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string sqlQuery = "";
            DataSet dsDefTab = fktGetTableDef();
            List<string> listColumns = new List<string> { "*" };
            if (dsDefTab.Tables.Contains("Col"))
            {
                listColumns = new List<string>();
                for (int p = 0; p < dsDefTab.Tables["Col"].Rows.Count; p++)
                {
                    string columnName = dsDefTab.Tables["Col"].Rows[p]["ColumnName"].ToString();
                    if (!listColumns.Contains(columnName)) listColumns.Add(columnName);
                }
            }
            sqlQuery = "Select tblAllplBGwrk." + string.Join(", tblAllplBGwrk.", listColumns);
            sqlQuery += " ,tblAllplChnge.Bezeichnung as Aenderung, tblBimGwerk.Bezeichnung as Gewerk, tblAllplChnge.AufGw_ID ";
            sqlQuery += " from tblAllplBGwrk ";
            sqlQuery += " left outer join tblAllplChnge on ID_APChg = APChg_ID  left outer join tblBimGwerk on ID_BGwrk = BGwrk_ID";

            if (addAufGwWhere) sqlQuery += " where tblAllplChnge.AufGw_ID = " + eeAufGwPlaceholder;
            return sqlQuery;
        }

        /// <summary>
        /// The two isPK columns share one PKname, recording a composite key: each pair of change
        /// and BimGwerk occurs once.
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            DataSet dsDefTab = new zClassDsEmptyTableDef();
            DataRow drTab= dsDefTab.Tables["Tab"].NewRow();
            drTab["TableName"] = "tblAllplBGwrk"; dsDefTab.Tables["Tab"].Rows.Add(drTab);

            DataRow drCol = dsDefTab.Tables["Col"].NewRow();
            drCol["ColumnName"] = "APChg_ID"; drCol["isPK"] = "TRUE"; drCol["PKname"] = "PK_tblAllplBGwrk"; drCol["ColumnType"] = "INT"; drCol["Tables_ID"] = drTab["ID_Tables"]; drCol["ColumnLength"] = 10; drCol["isNullable"] = "FALSE"; dsDefTab.Tables["Col"].Rows.Add(drCol);
            drCol = dsDefTab.Tables["Col"].NewRow();
            drCol["ColumnName"] = "BGwrk_ID"; drCol["isPK"] = "TRUE"; drCol["PKname"] = "PK_tblAllplBGwrk"; drCol["ColumnType"] = "INT"; drCol["Tables_ID"] = drTab["ID_Tables"]; drCol["ColumnLength"] = 10; drCol["isNullable"] = "FALSE"; dsDefTab.Tables["Col"].Rows.Add(drCol);

            // Each foreign-key column is also part of the key, so a row always points to both
            // referenced tables.
            DataRow drRef = dsDefTab.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTab["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblBimGwerk_tblAllplBGwrk"; drRef["ColumnName"] = "BGwrk_ID"; drRef["RefTableName"] = "tblBimGwerk"; drRef["RefColumnName"] = "ID_BGwrk"; dsDefTab.Tables["Ref"].Rows.Add(drRef);
            drRef = dsDefTab.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTab["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblAllplChnge_tblAllplBGwrk"; drRef["ColumnName"] = "APChg_ID"; drRef["RefTableName"] = "tblAllplChnge"; drRef["RefColumnName"] = "ID_APChg"; dsDefTab.Tables["Ref"].Rows.Add(drRef);
            return dsDefTab;
        }


    }
}
