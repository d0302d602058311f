/*
 * Describes tblAeMAnPrsAe, a table of eight columns that include the nullable FLOAT prices
 * Mehrpreis and Minderpreis, and builds SELECT text from that description. fktGetTableDef lists
 * the columns and two foreign keys, and both query builders call it to take the Col rows as their
 * select list. To that list they add euro-formatted text versions of both prices, the AufGw_ID of
 * the linked tblAeMAn row, and number and label columns from tblStkLs and tblHauTe. The two
 * builders emit the same text.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;


namespace renviNo
{
    public static class chk_tblAeMAnPrsAe
    {
        /// <summary>
        /// Matches the RefTableName values in fktGetTableDef. tblStkLs is joined by the queries but
        /// is not listed here, because no Ref row points to it.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string> { "tblAeMAn", "tblHauTe" };
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;



        /// <summary>
        /// Returns every defined column together with display columns gathered through three left
        /// outer joins, optionally limited to one AufGw.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string sqlQuery = "";
            DataSet dsDefTab = fktGetTableDef();
            // Without a Col table the select list falls back to "tblAeMAnPrsAe.*".
            List<string> listColumns = new List<string> { "*" };
            if (dsDefTab.Tables.Contains("Col"))
            {
                listColumns = new List<string>();
                for (int p = 0; p < dsDefTab.Tables["Col"].Rows.Count; p++)
                {
                    string columnName = dsDefTab.Tables["Col"].Rows[p]["ColumnName"].ToString();
                    // A repeated column name is added only once.
                    if (!listColumns.Contains(columnName)) listColumns.Add(columnName);
                }
            }
            // With the eight defined columns this yields "Select tblAeMAnPrsAe.ID_AMPrA,
            // tblAeMAnPrsAe.AeMAn_ID, ..." in the order the Col rows were added.
            sqlQuery = "Select tblAeMAnPrsAe." + string.Join(", tblAeMAnPrsAe.", listColumns);
            // The conversion to decimal(20,2) rounds each price to two decimals, which is then
            // cast to text and suffixed with ' €'. For example, a Mehrpreis of 12.5 gives '12.50
            // €'. A null price stays null instead of becoming ' €', because adding the suffix to
            // null would also yield null. mehrPreisWaehrung and minderPreisWaehrung are the names
            // of the resulting columns.
            sqlQuery += "\t  , (case when Mehrpreis is not null then cast (convert (decimal(20,2), Mehrpreis) as VARCHAR(50))  + ' €' else null end) mehrPreisWaehrung " 
                       + "  , (case when Minderpreis is not null then cast(convert (decimal(20,2), Minderpreis) as VARCHAR(50))  +' €' else null end) minderPreisWaehrung " ;
            // StkLsBezeichnung and TeilBezeichnung rename the two Bezeichnung columns, so the
            // result holds no duplicate column names.
            sqlQuery += " , tblAeMAn.AufGw_ID, tblStkLs.StkLsNr, tblStkLs.Bezeichnung as StkLsBezeichnung, tblHauTe.TeileNr, tblHauTe.Bezeichnung as TeilBezeichnung ";
            sqlQuery += " from tblAeMAnPrsAe ";
            // All three joins are left outer, so a row without HauTe_ID still appears, with null
            // tblHauTe and tblStkLs columns.
            sqlQuery += " left outer join tblAeMAn on ID_AeMAn = AeMAn_ID  left outer join tblHauTe on ID_HauTe = HauTe_ID  left outer join tblStkLs on ID_StkLs = StkLs_ID ";

            // When this filter is applied, rows with no matching tblAeMAn row drop out, since
            // their AufGw_ID is null.
            if (addAufGwWhere) sqlQuery += " where tblAeMAn.AufGw_ID = " + eeAufGwPlaceholder;
            return sqlQuery;
        }

        /// <summary>
        /// Emits the same text as fktGetSqlQuery for the same addAufGwWhere; the two methods are
        /// edited separately.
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
            sqlQuery = "Select tblAeMAnPrsAe." + string.Join(", tblAeMAnPrsAe.", listColumns);
            sqlQuery += "\t  , (case when Mehrpreis is not null then cast (convert (decimal(20,2), Mehrpreis) as VARCHAR(50))  + ' €' else null end) mehrPreisWaehrung " 
                      + "  , (case when Minderpreis is not null then cast(convert (decimal(20,2), Minderpreis) as VARCHAR(50))  +' €' else null end) minderPreisWaehrung " ;
              
            sqlQuery += " , tblAeMAn.AufGw_ID, tblStkLs.StkLsNr, tblStkLs.Bezeichnung as StkLsBezeichnung, tblHauTe.TeileNr, tblHauTe.Bezeichnung as TeilBezeichnung ";
            sqlQuery += " from tblAeMAnPrsAe ";
            sqlQuery += " left outer join tblAeMAn on ID_AeMAn = AeMAn_ID  left outer join tblHauTe on ID_HauTe = HauTe_ID  left outer join tblStkLs on ID_StkLs = StkLs_ID ";

            if (addAufGwWhere) sqlQuery += " where tblAeMAn.AufGw_ID = " + eeAufGwPlaceholder;
            return sqlQuery;
        }

        /// <summary>
        /// Returns a new definition on each call. The Col and Ref rows take ID_Tables from the Tab
        /// row after that row has been added.
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            DataSet dsDefTab = new zClassDsEmptyTableDef();
            DataRow drTab= dsDefTab.Tables["Tab"].NewRow();
            drTab["TableName"] = "tblAeMAnPrsAe"; dsDefTab.Tables["Tab"].Rows.Add(drTab);

            DataRow drCol = dsDefTab.Tables["Col"].NewRow();
            // ID_AMPrA is the only primary-key column and the only auto-increment column, counting
            // from 1 in steps of 1.
            drCol["ColumnName"] = "ID_AMPrA"; drCol["isPK"] = "TRUE"; drCol["PKname"] = "PK__tblAeMAn__41913196EFF5A0F7"; drCol["ColumnType"] = "INT"; drCol["Tables_ID"] = drTab["ID_Tables"]; drCol["ColumnLength"] = 10; drCol["isNullable"] = "FALSE"; drCol["AutoIncStart"] = 1; drCol["AutoInc"] = 1; dsDefTab.Tables["Col"].Rows.Add(drCol);
            drCol = dsDefTab.Tables["Col"].NewRow();
            drCol["ColumnName"] = "AeMAn_ID"; drCol["ColumnType"] = "UNIQUEIDENTIFIER"; drCol["Tables_ID"] = drTab["ID_Tables"]; drCol["ColumnLength"] = 0; drCol["isNullable"] = "FALSE"; dsDefTab.Tables["Col"].Rows.Add(drCol);
            drCol = dsDefTab.Tables["Col"].NewRow();
            // Mehrpreis and Minderpreis are nullable, which is why the queries test for null
            // before formatting them.
            drCol["ColumnName"] = "Mehrpreis"; drCol["ColumnType"] = "FLOAT"; drCol["Tables_ID"] = drTab["ID_Tables"]; drCol["ColumnLength"] = 0; drCol["isNullable"] = "TRUE"; dsDefTab.Tables["Col"].Rows.Add(drCol);
            drCol = dsDefTab.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Minderpreis"; drCol["ColumnType"] = "FLOAT"; drCol["Tables_ID"] = drTab["ID_Tables"]; drCol["ColumnLength"] = 0; drCol["isNullable"] = "TRUE"; dsDefTab.Tables["Col"].Rows.Add(drCol);
            drCol = dsDefTab.Tables["Col"].NewRow();
            // Only ID_AMPrA and AeMAn_ID are non-nullable, so Bemerkung, Geschaetzt, HauTe_ID and
            // Bauteil may all be left empty.
            drCol["ColumnName"] = "Bemerkung"; drCol["ColumnType"] = "VARCHAR"; drCol["Tables_ID"] = drTab["ID_Tables"]; drCol["ColumnLength"] = 250; drCol["isNullable"] = "TRUE"; dsDefTab.Tables["Col"].Rows.Add(drCol);
            drCol = dsDefTab.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Geschaetzt"; drCol["ColumnType"] = "BIT"; drCol["Tables_ID"] = drTab["ID_Tables"]; drCol["ColumnLength"] = 0; drCol["isNullable"] = "TRUE"; dsDefTab.Tables["Col"].Rows.Add(drCol);
            drCol = dsDefTab.Tables["Col"].NewRow();
            drCol["ColumnName"] = "HauTe_ID"; drCol["ColumnType"] = "INT"; drCol["Tables_ID"] = drTab["ID_Tables"]; drCol["ColumnLength"] = 10; drCol["isNullable"] = "TRUE"; dsDefTab.Tables["Col"].Rows.Add(drCol);
            drCol = dsDefTab.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Bauteil"; drCol["ColumnType"] = "VARCHAR"; drCol["Tables_ID"] = drTab["ID_Tables"]; drCol["ColumnLength"] = 200; drCol["isNullable"] = "TRUE"; dsDefTab.Tables["Col"].Rows.Add(drCol);

            // These two links match the queries' joins to tblAeMAn and tblHauTe.
            DataRow drRef = dsDefTab.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTab["ID_Tables"];
            drRef["ConstraintName"] = "FK__tblAeMAnP__AeMAn__37A970F9"; drRef["ColumnName"] = "AeMAn_ID"; drRef["RefTableName"] = "tblAeMAn"; drRef["RefColumnName"] = "ID_AeMAn"; dsDefTab.Tables["Ref"].Rows.Add(drRef);
            drRef = dsDefTab.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTab["ID_Tables"];
            drRef["ConstraintName"] = "FK__tblAeMAnP__HauTe__3D624A4F"; drRef["ColumnName"] = "HauTe_ID"; drRef["RefTableName"] = "tblHauTe"; drRef["RefColumnName"] = "ID_HauTe"; dsDefTab.Tables["Ref"].Rows.Add(drRef);
            return dsDefTab;
        }


    }
}
