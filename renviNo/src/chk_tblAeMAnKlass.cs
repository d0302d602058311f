/*
 * Describes tblAeMAnKlass, a table keyed by the pair AeMAn_ID and WeSta_ID, and builds SELECT text
 * from that description. fktGetTableDef produces the Tab, Col and Ref rows, and both query
 * builders call it to take the Col rows as their select list. To that list they add the topic and
 * AufGw_ID of the linked tblAeMAn row and the text and category of the linked tblWebStatu row. The
 * two builders produce identical text.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;


namespace renviNo
{
    public static class chk_tblAeMAnKlass
    {
        /// <summary>
        /// Matches the RefTableName values of the two Ref rows in fktGetTableDef, so the two lists
        /// change together.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string> { "tblWebStatu", "tblAeMAn" };
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;



        /// <summary>
        /// Left outer joins keep tblAeMAnKlass rows that have no match and fill the joined columns
        /// with nulls. The optional filter tests tblAeMAn.AufGw_ID, so when it is applied those
        /// unmatched rows drop out, because a null never equals the parameter.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string sqlQuery = "";
            DataSet dsDefTab = fktGetTableDef();
            // Without a Col table this falls back to "*", giving "Select tblAeMAnKlass.*".
            List<string> listColumns = new List<string> { "*" };
            if (dsDefTab.Tables.Contains("Col"))
            {
                listColumns = new List<string>();
                for (int p = 0; p < dsDefTab.Tables["Col"].Rows.Count; p++)
                {
                    string columnName = dsDefTab.Tables["Col"].Rows[p]["ColumnName"].ToString();
                    // Dropping repeats keeps each column once in the select list.
                    if (!listColumns.Contains(columnName)) listColumns.Add(columnName);
                }
            }
            // With the two defined columns this produces "Select tblAeMAnKlass.AeMAn_ID,
            // tblAeMAnKlass.WeSta_ID".
            sqlQuery = "Select tblAeMAnKlass." + string.Join(", tblAeMAnKlass.", listColumns);
            // The alias Status keeps tblWebStatu.Text from clashing with any other column named
            // Text.
            sqlQuery += " ,tblAeMAn.AufGw_ID,tblAeMAn.Thema, tblWebStatu.Text as Status, tblWebStatu.WSKat_ID ";
            sqlQuery += " from tblAeMAnKlass ";
            // ID_AeMAn and AeMAn_ID are unqualified, so they bind to tblAeMAn and tblAeMAnKlass
            // only while no other joined table has a column of either name.
            sqlQuery += " left outer join tblAeMAn on ID_AeMAn = AeMAn_ID  left outer join tblWebStatu on ID_WeSta = tblAeMAnKlass.WeSta_ID ";

            // @AufGwID is left as a named parameter for the caller to bind.
            if (addAufGwWhere) sqlQuery += " where tblAeMAn.AufGw_ID = " + eeAufGwPlaceholder;
            return sqlQuery;
        }

        /// <summary>
        /// Produces exactly the text of fktGetSqlQuery for the same addAufGwWhere; editing one
        /// method leaves the other unchanged.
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
            sqlQuery = "Select tblAeMAnKlass." + string.Join(", tblAeMAnKlass.", listColumns);
            sqlQuery += " ,tblAeMAn.AufGw_ID,tblAeMAn.Thema, tblWebStatu.Text as Status, tblWebStatu.WSKat_ID ";
            sqlQuery += " from tblAeMAnKlass ";
            sqlQuery += " left outer join tblAeMAn on ID_AeMAn = AeMAn_ID  left outer join tblWebStatu on ID_WeSta = tblAeMAnKlass.WeSta_ID ";

            if (addAufGwWhere) sqlQuery += " where tblAeMAn.AufGw_ID = " + eeAufGwPlaceholder;
            return sqlQuery;
        }

        /// <summary>
        /// Both columns carry isPK TRUE under one PKname, which records a composite key: a row is
        /// unique per pair of AeMAn_ID and WeSta_ID, not per either value alone. Neither key column
        /// has AutoIncStart set.
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            DataSet dsDefTab = new zClassDsEmptyTableDef();
            DataRow drTab= dsDefTab.Tables["Tab"].NewRow();
            drTab["TableName"] = "tblAeMAnKlass"; dsDefTab.Tables["Tab"].Rows.Add(drTab);

            DataRow drCol = dsDefTab.Tables["Col"].NewRow();
            drCol["ColumnName"] = "AeMAn_ID"; drCol["isPK"] = "TRUE"; drCol["PKname"] = "PK__tblAeMAn__54B9B817AA07B1A8"; drCol["ColumnType"] = "UNIQUEIDENTIFIER"; drCol["Tables_ID"] = drTab["ID_Tables"]; drCol["ColumnLength"] = 0; drCol["isNullable"] = "FALSE"; dsDefTab.Tables["Col"].Rows.Add(drCol);
            drCol = dsDefTab.Tables["Col"].NewRow();
            drCol["ColumnName"] = "WeSta_ID"; drCol["isPK"] = "TRUE"; drCol["PKname"] = "PK__tblAeMAn__54B9B817AA07B1A8"; drCol["ColumnType"] = "INT"; drCol["Tables_ID"] = drTab["ID_Tables"]; drCol["ColumnLength"] = 10; drCol["isNullable"] = "FALSE"; dsDefTab.Tables["Col"].Rows.Add(drCol);

            // The two Ref rows are the links the query joins follow: WeSta_ID to
            // tblWebStatu.ID_WeSta and AeMAn_ID to tblAeMAn.ID_AeMAn.
            DataRow drRef = dsDefTab.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTab["ID_Tables"];
            drRef["ConstraintName"] = "FK__tblAeMAnK__WeSta__04E8E702"; drRef["ColumnName"] = "WeSta_ID"; drRef["RefTableName"] = "tblWebStatu"; drRef["RefColumnName"] = "ID_WeSta"; dsDefTab.Tables["Ref"].Rows.Add(drRef);
            drRef = dsDefTab.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTab["ID_Tables"];
            drRef["ConstraintName"] = "FK__tblAeMAnK__AeMAn__33D8E015"; drRef["ColumnName"] = "AeMAn_ID"; drRef["RefTableName"] = "tblAeMAn"; drRef["RefColumnName"] = "ID_AeMAn"; dsDefTab.Tables["Ref"].Rows.Add(drRef);
            return dsDefTab;
        }


    }
}
