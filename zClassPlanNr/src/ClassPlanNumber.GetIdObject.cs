/*
 * Resolves the textual parts of a plan number into database row IDs, returning them in a
 * dictionary keyed by ID column name. The single static method reads each definition's text from
 * the planValues argument and, for each text that exists, runs a lookup through the dynamic
 * dbConnect object's zFktGetDataFromSQL. Every lookup except the one on tblBimGwerk is scoped to
 * the AufGw value of that same argument, either directly or through a chain of joins up to
 * tblHobBaute. All queries run first, and the first row of each non-empty result then fills its
 * key.
 */
using System;
using System.Collections.Generic;
using System.Data;


namespace zClassPlanNr
{
    public partial class ClassPlanNumber : IDisposable
    {
        /// <summary>
        /// dbConnect is dynamic, so whether zFktGetDataFromSQL exists and returns a DataTable is
        /// only checked at run time; a missing method or another return type fails at the call, not
        /// at compile time.
        /// </summary>
        public static Dictionary<string, Object> fktGetIdObject(dynamic dbConnect , planValues znStr)
        {
            // Every key is present from the start with a null value, so callers can index any of
            // the twelve names without a lookup check; a key stays null when its text is missing
            // or its query finds no row.
            Dictionary<string, Object> lzReturn = new Dictionary<string, object>() {
                { "AufGw_ID", null },{ "BauGr_ID", null },{ "Cuben_ID", null },{ "WeSta_ID_DE", null },{ "BGwrk_ID", null },
                { "DcArt_ID", null },{ "Hbaut_ID", null },{ "HBaAb_ID", null },{ "HEtag_ID", null },{ "HNutz_ID", null },
                { "HRaum_ID", null },{ "HFlch_ID", null }
            };
            // With an empty planValues the dictionary is returned with all twelve values null,
            // including AufGw_ID.
            if (znStr.Count > 0)
            {
                // The AufGw value is stored as is and is also concatenated unquoted into the WHERE
                // clause of every scoped query below.
                lzReturn["AufGw_ID"] = znStr.eeDefinitionAufGw;
                // A null text means the definition is absent; the DataTable created below then
                // stays empty, and its key keeps null.
                String lzText = znStr._getDefinitionText(planDefinitions.BauGr, planWsKatTyp.Empty, 0, 0, null);
                DataTable lzDbTable = new DataTable();
                if (lzText != null)
                {
                    // Replace doubles each single quote, so a Nr text of B'2 is sent as 'B''2' and
                    // is read inside the literal as B'2.
                    lzDbTable = dbConnect.zFktGetDataFromSQL("SELECT * FROM tblBauGr where AufGw_ID = " +
                        znStr.eeDefinitionAufGw + " and Nr = '"+ lzText.Replace("'", "''") + "'");
                }
                lzText = znStr._getDefinitionText(planDefinitions.DcArt, planWsKatTyp.Empty, 0, 0, null);
                DataTable lzDbTableDcArt = new DataTable();
                if (lzText != null)
                {
                    lzDbTableDcArt = dbConnect.zFktGetDataFromSQL("SELECT * FROM tblDcArt where AufGw_ID = " +
                        znStr.eeDefinitionAufGw + " and Nr = '" + lzText.Replace("'", "''") + "'");
                }
                lzText = znStr._getDefinitionText(planDefinitions.Cube, planWsKatTyp.Empty, 0, 0, null);
                DataTable lzDbTableCuben = new DataTable();
                if (lzText != null)
                {
                    lzDbTableCuben = dbConnect.zFktGetDataFromSQL("SELECT * FROM tblCuben where AufGw_ID = " +
                        znStr.eeDefinitionAufGw + " and Nr = '" + lzText.Replace("'", "''") + "'");
                }
                lzText = znStr._getDefinitionText(planDefinitions.HobBaute, planWsKatTyp.Empty, 0, 0, null);
                DataTable lzDbTableHobBaute = new DataTable();
                if (lzText != null)
                {
                    lzDbTableHobBaute = dbConnect.zFktGetDataFromSQL("SELECT * FROM tblHobBaute  where AufGw_ID = " +
                        znStr.eeDefinitionAufGw + " and Nr = '" + lzText.Replace("'", "''") + "'");
                }
                lzText = znStr._getDefinitionText(planDefinitions.HobBaAbs, planWsKatTyp.Empty, 0, 0, null);
                DataTable lzDbTableHobBaAbs = new DataTable();
                if (lzText != null)
                {
                    // The WHERE condition on tblHobBaute.AufGw_ID discards rows whose join found
                    // no parent, so this left outer join keeps only sections that link to a
                    // tblHobBaute row of the given AufGw.
                    lzDbTableHobBaAbs = dbConnect.zFktGetDataFromSQL("SELECT tblHobBaAbs.* FROM" +
                    " tblHobBaAbs " +
                    " left outer join tblHobBaute on tblHobBaute.ID_Hbaut = tblHobBaAbs.Hbaut_ID " +
                    " where tblHobBaute.AufGw_ID = " + znStr.eeDefinitionAufGw + " and tblHobBaAbs.Nr = '" + lzText.Replace("'", "''") + "'");
                }
                lzText = znStr._getDefinitionText(planDefinitions.HobEtage, planWsKatTyp.Empty, 0, 0, null);
                DataTable lzDbTableHobEtag = new DataTable();
                if (lzText != null)
                {
                    // Floors are matched by Nr alone within the AufGw; the section and building
                    // texts are not part of this filter, so equal floor numbers in different
                    // sections can all match.
                    lzDbTableHobEtag = dbConnect.zFktGetDataFromSQL("SELECT tblHobEtage.* FROM" +
                    " tblHobEtage " +
                    " left outer join tblHobBaAbs on tblHobBaAbs.ID_HBaAb = tblHobEtage.HBaAb_ID " +
                    " left outer join tblHobBaute on tblHobBaute.ID_Hbaut = tblHobBaAbs.Hbaut_ID " +
                    " where tblHobBaute.AufGw_ID = " + znStr.eeDefinitionAufGw + " and tblHobEtage.Nr = '" + lzText.Replace("'", "''") + "'");
                }
                lzText = znStr._getDefinitionText(planDefinitions.HobNutzE, planWsKatTyp.Empty, 0, 0, null);
                DataTable lzDbTableHobNutzE = new DataTable();
                if (lzText != null)
                {
                    // The chain runs tblHobNutzE to tblHobEtage to tblHobBaAbs to tblHobBaute, and
                    // only the last link carries the AufGw filter.
                    lzDbTableHobNutzE = dbConnect.zFktGetDataFromSQL("SELECT tblHobNutzE.* FROM" +
                    " tblHobNutzE " +
                    " left outer join tblHobEtage on tblHobEtage.ID_HEtag = tblHobNutzE.HEtag_ID " +
                    " left outer join tblHobBaAbs on tblHobBaAbs.ID_HBaAb = tblHobEtage.HBaAb_ID " +
                    " left outer join tblHobBaute on tblHobBaute.ID_Hbaut = tblHobBaAbs.Hbaut_ID " +
                    " where tblHobBaute.AufGw_ID = " + znStr.eeDefinitionAufGw + " and tblHobNutzE.Nr = '" + lzText.Replace("'", "''") + "'");
                }
                lzText = znStr._getDefinitionText(planDefinitions.HobRaume, planWsKatTyp.Empty, 0, 0, null);
                DataTable lzDbTableHobRaume = new DataTable();
                if (lzText != null)
                {
                    // The union finds a room either through its tblHobNutzE parent or through the
                    // tblHobEtageRaume link to a floor; UNION drops rows that both paths return,
                    // so a room reached both ways appears once.
                    lzDbTableHobRaume = dbConnect.zFktGetDataFromSQL("SELECT tblHobRaume.* FROM " +
                    " tblHobRaume " +
                    " left outer join tblHobNutzE on tblHobNutzE.ID_HNutz = tblHobRaume.HNutz_ID " +
                    " left outer join tblHobEtage on tblHobEtage.ID_HEtag = tblHobNutzE.HEtag_ID " +
                    " left outer join tblHobBaAbs on tblHobBaAbs.ID_HBaAb = tblHobEtage.HBaAb_ID " +
                    " left outer join tblHobBaute on tblHobBaute.ID_Hbaut = tblHobBaAbs.Hbaut_ID " +
                    " where tblHobBaute.AufGw_ID = " + znStr.eeDefinitionAufGw + " and tblHobRaume.Nr = '" + lzText.Replace("'", "''") + "' " +
		                " union "+  
		                " SELECT tblHobRaume.* FROM "+
                    " tblHobRaume " +
                    " left outer join tblHobEtageRaume on tblHobEtageRaume.HRaum_ID = tblHobRaume.ID_HRaum " +
                    " left outer join tblHobEtage on tblHobEtage.ID_HEtag = tblHobEtageRaume.HEtag_ID " +
                    " left outer join tblHobBaAbs on tblHobBaAbs.ID_HBaAb = tblHobEtage.HBaAb_ID " +
                    " left outer join tblHobBaute on tblHobBaute.ID_Hbaut = tblHobBaAbs.Hbaut_ID " +
                    " where tblHobBaute.AufGw_ID = " + znStr.eeDefinitionAufGw + " and tblHobRaume.Nr = '" + lzText.Replace("'", "''") + "'");
                }
                lzText = znStr._getDefinitionText(planDefinitions.HobFlche, planWsKatTyp.Empty, 0, 0, null);
                DataTable lzDbTableHobFlche = new DataTable();
                if (lzText != null)
                {
                    // Areas hang directly off tblHobEtage, skipping tblHobNutzE, and are filtered
                    // by AufGw through the same floor, section and building chain.
                    lzDbTableHobFlche = dbConnect.zFktGetDataFromSQL("SELECT tblHobFlche.* FROM" +
                    " tblHobFlche  " +
                    " left outer join tblHobEtage on tblHobEtage.ID_HEtag = tblHobFlche.HEtag_ID " +
                    " left outer join tblHobBaAbs on tblHobBaAbs.ID_HBaAb = tblHobEtage.HBaAb_ID " +
                    " left outer join tblHobBaute on tblHobBaute.ID_Hbaut = tblHobBaAbs.Hbaut_ID " +
                    " where tblHobBaute.AufGw_ID = " + znStr.eeDefinitionAufGw + " and tblHobFlche.Nr = '" + lzText.Replace("'", "''") + "'");
                }
                lzText = znStr._getDefinitionText(planDefinitions.WebStatus, planWsKatTyp.StatusDetailEngeneering, 0, 0, null);
                DataTable lzDbTableStaDeEn = new DataTable();
                if (lzText != null)
                {
                    // Only statuses whose category Bezeichnung is exactly 'Status Detail
                    // Engineering' are searched, and the text is read with
                    // planWsKatTyp.StatusDetailEngeneering rather than Empty. AufGw_ID and Nr are
                    // written without a table prefix.
                    lzDbTableStaDeEn = dbConnect.zFktGetDataFromSQL("SELECT st.* " +
                        " FROM tblWebStatu st " +
                        " left outer join tblWebStatuKateg ka on ka.ID_WSKat = st.WSKat_ID " +
                    " where ka.Bezeichnung = 'Status Detail Engineering' and AufGw_ID = " + znStr.eeDefinitionAufGw + 
                    " and Nr = '" + lzText.Replace("'", "''") + "' ");
                }
                lzText = znStr._getDefinitionText(planDefinitions.BimGwerk, planWsKatTyp.Empty, 0, 0, null);
                DataTable lzDbTableBimGwerk = new DataTable();
                if (lzText != null)
                {
                    // This lookup compares the text with the ID_BGwrk column, not with Nr, and has
                    // no AufGw filter.
                    lzDbTableBimGwerk = dbConnect.zFktGetDataFromSQL("SELECT * FROM tblBimGwerk where ID_BGwrk = '" + 
                        lzText.Replace("'", "''") + "'");
                }
                // When a query returns several rows, only the first one is used, and the order is
                // whatever the database returns, because no query has an ORDER BY. A DBNull in the
                // ID column is stored as DBNull, not null.
                if (lzDbTable.Rows.Count > 0) lzReturn["BauGr_ID"] = lzDbTable.Rows[0]["ID_BauGr"];
                if (lzDbTableCuben.Rows.Count > 0) lzReturn["Cuben_ID"] = lzDbTableCuben.Rows[0]["ID_Cuben"];
                if (lzDbTableStaDeEn.Rows.Count > 0) lzReturn["WeSta_ID_DE"] = lzDbTableStaDeEn.Rows[0]["ID_WeSta"];
                if (lzDbTableBimGwerk.Rows.Count > 0) lzReturn["BGwrk_ID"] = lzDbTableBimGwerk.Rows[0]["ID_BGwrk"];

                // Each ID column name matches the key suffix, except Hbaut_ID, which reads
                // ID_Hbaut, and WeSta_ID_DE, which reads ID_WeSta.
                if (lzDbTableDcArt.Rows.Count > 0) lzReturn["DcArt_ID"] = lzDbTableDcArt.Rows[0]["ID_DcArt"];
                if (lzDbTableHobBaute.Rows.Count > 0) lzReturn["Hbaut_ID"] = lzDbTableHobBaute.Rows[0]["ID_Hbaut"];
                if (lzDbTableHobBaAbs.Rows.Count > 0) lzReturn["HBaAb_ID"] = lzDbTableHobBaAbs.Rows[0]["ID_HBaAb"];
                if (lzDbTableHobEtag.Rows.Count > 0) lzReturn["HEtag_ID"] = lzDbTableHobEtag.Rows[0]["ID_HEtag"];
                if (lzDbTableHobNutzE.Rows.Count > 0) lzReturn["HNutz_ID"] = lzDbTableHobNutzE.Rows[0]["ID_HNutz"];
                if (lzDbTableHobRaume.Rows.Count > 0) lzReturn["HRaum_ID"] = lzDbTableHobRaume.Rows[0]["ID_HRaum"];
                if (lzDbTableHobFlche.Rows.Count > 0) lzReturn["HFlch_ID"] = lzDbTableHobFlche.Rows[0]["ID_HFlch"];

            }
            // The same dictionary instance is returned on both paths, with values of the
            // database's column types, boxed as object.
            return lzReturn;
        }
    }
}
