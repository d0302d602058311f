/*
 * Finds connection records in tblDvCon for parts-list rows, drawing numbers or plan numbers, and
 * turns revision codes into two-digit text. The parts-list overload reads one tblStkLs row through
 * fktCheckCache and builds a plan number from that row's order, trade, group, cube and list
 * numbers. It then searches by drawing number and by plan number through the string overload, and
 * prefers the drawing result. The instance overloads pass the zInsSqlCon connection to the same
 * static code. Text values go into SQL only after fktSqlText doubles their quotes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using zClassChkVals;
using System.Text.RegularExpressions;

namespace zClassPlanNr
{
    public partial class ClassPlanNumber : IDisposable
    {
        /// <summary>
        /// If the parts list is not found, this returns an empty table with only an ID column;
        /// otherwise it returns a result of the string overload, which also has a Revision column.
        /// </summary>
        public static DataTable fktGetConID(dynamic dbConnect, int StklID)
        {
            DataTable zGetDTbl;
            DataTable retTbl = new DataTable();
            DataTable dtback = new DataTable();
            retTbl.Columns.Add("ID");
            dtback.Columns.Add("ID");
            string zsel = "SELECT a.AuftragNr " +
                            " ,g.GewerkeNr " +
                            " ,b.Nr as BgNr " +
                            " ,c.Nr as CuNr " +
                            " ,st.StkLsNr " +
                            " ,st.StkLsIndex " +
                            " ,st.ZeichnungNr " +
                            " ,st.ZeichnungIndex " +
                            " ,ag.ID_AufGw " +
                            " FROM tblStkLs st " +
                            " left join tblAuftrGwerk ag on ag.ID_AufGw = st.AufGw_ID " +
                            " left join tblAuftr a on a.ID_Auftr = ag.Auftr_ID " +
                            " left join tblGwerk g on g.ID_Gwerk =ag.Gwerk_ID " +
                            " left join tblBauGr b on st.BauGr_ID = b.ID_BauGr " +
                            " left join tblCuben c on st.Cuben_ID = c.ID_Cuben " +
                            " where st.ID_StkLs = " + StklID;
            zGetDTbl = fktCheckCache(dbConnect, zsel, StklID.ToString(), "stkLsData");

            if (zGetDTbl.Rows.Count > 0)
            {
                string znPlNr = fktGetPlanNumber(dbConnect,
                    zGetDTbl.Rows[0]["AuftragNr"].ToString(),
                    zGetDTbl.Rows[0]["GewerkeNr"].ToString(),
                    zGetDTbl.Rows[0]["BgNr"].ToString(),
                    zGetDTbl.Rows[0]["CuNr"].ToString(),
                    zGetDTbl.Rows[0]["StkLsNr"].ToString());

                    // A database null becomes empty text through ToString, so a missing drawing
                    // number skips the drawing search.
                    if (zGetDTbl.Rows[0]["ZeichnungNr"] != null &&
                        zGetDTbl.Rows[0]["ZeichnungNr"].ToString() != "")
                {
                    // The drawing revision is used instead of the list revision when it is set:
                    // with StkLsIndex B and ZeichnungIndex C, the search is for revision C.
                    string sIndex = zGetDTbl.Rows[0]["StkLsIndex"].ToString();
                    if (zGetDTbl.Rows[0]["ZeichnungIndex"] != null &&
                        zGetDTbl.Rows[0]["ZeichnungIndex"].ToString() != "")
                        sIndex = zGetDTbl.Rows[0]["ZeichnungIndex"].ToString();
                    retTbl = fktGetConID(dbConnect,     
                        zGetDTbl.Rows[0]["ZeichnungNr"].ToString(),
                        sIndex,
                        zGetDTbl.Rows[0]["ID_AufGw"]);
                }
                // The plan-number search always runs with the list revision, even when the drawing
                // search has already found rows.
                dtback = fktGetConID(dbConnect,
                    znPlNr,
                    zGetDTbl.Rows[0]["StkLsIndex"].ToString(),
                    zGetDTbl.Rows[0]["ID_AufGw"]);
            }
            // Drawing matches come first; the plan-number rows are only used when there are none.
            if (retTbl.Rows.Count > 0) return retTbl;
            return dtback;
        }


        public DataTable fktGetConID(string ZnNr, string Rev, object AufGw_ID, string Maske = "Zeichnung")
        {
            return fktGetConID(zInsSqlCon, ZnNr, Rev, AufGw_ID, Maske);
        }

        public static DataTable fktGetConID(dynamic dbConnect, string ZnNr, string Rev, object AufGw_ID, string Maske = "Zeichnung")
        {
            DataTable retTbl = new DataTable();
            retTbl.Columns.Add("ID");
            retTbl.Columns.Add("Revision");
            // AufGw_ID must convert to a whole number, or Convert.ToInt64 throws before any query
            // runs; it is written as an invariant integer, not as a quoted literal.
            string zsel = "SELECT dc.* " +
                " FROM tblDvCon dc " +
                " join tblKenZi kz on kz.ID_KenZi = dc.KenZi_ID " +
                " join tblMaske ma on ma.ID_Maske = kz.Maske_ID " +
                " where dc.Bezeichnung= '" + fktSqlText(ZnNr) + "' " +
                " and ma.Bezeichnung ='" + fktSqlText(Maske) + "' " +
                " and dc.AufGw_ID = " + Convert.ToInt64(AufGw_ID, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
            // An empty Rev returns every revision stored under the name.
            if (Rev != "")
                zsel += " and dc.Revision= '" + fktSqlText(Rev) + "' ";

            // Descending text order puts the highest revision first, for example C before B, or 10
            // before 09.
            zsel += " order by dc.Revision desc";
            DataTable zGet = dbConnect.zFktGetDataFromSQL(zsel);

            if (zGet.Rows.Count > 0)
            {
                // Each match becomes one row, with ID_DvCon stored as ID; with no match, the empty
                // two-column table is returned.
                for (int i = 0; i < zGet.Rows.Count; i++)
                {
                    DataRow dr = retTbl.NewRow();
                    dr["ID"] = zGet.Rows[i]["ID_DvCon"].ToString();
                    dr["Revision"] = zGet.Rows[i]["Revision"].ToString();  
                    retTbl.Rows.Add(dr);
                }
            }
            return retTbl;
        }

        private static string fktSqlText(string sText)
        {
            // Each single quote is doubled so the text stays inside a SQL literal, for example A'1
            // becomes A''1; null comes back as null.
            return sText == null ? sText : sText.Replace("'", "''");
        }

        /// <summary>
        /// Rechnet Revision Buchstabenkode in 2 stellige Zahl um.
        /// oder gibt übergebene 1-2 stellige Revisionsbezeichnung 
        /// als 2 stelligen Text zurück.
        /// </summary>
        public static string fktConvertRevision(string IndexText, int RevisionLength)
        {
            // IndexText must not be null; any result that is not exactly two digits comes back as
            // empty text.
            string rtRev = IndexText.ToUpper();
            string retVal = "";
            if (Regex.IsMatch(rtRev.ToUpper(), "^[A-Z][A-Z]?$"))
            {
                if (rtRev.Length == 1)
                {
                    // A counts as 0: C gives 67 - 65 = 2, which is padded to 02.
                    rtRev = (char.Parse(rtRev) - 65).ToString().PadLeft(RevisionLength, '0');
                }
                else if (rtRev.Length == 2)
                {
                    // Two letters map to (first - 64) * (second - 39): AB gives 1 * 27 = 27 and BA
                    // gives 2 * 26 = 52, while BZ gives 2 * 51 = 102, which is rejected below.
                    int a = char.Parse(rtRev.Substring(0, 1)) - 64;
                    int b = char.Parse(rtRev.Substring(1, 1)) - 39;
                    rtRev = (a * b).ToString().PadLeft(RevisionLength, '0');
                }
            }
            else if (Regex.IsMatch(rtRev, "^[0-9][0-9]?$"))
            {
                // Digits are only padded: 7 becomes 07 when the length is 2.
                rtRev = rtRev.PadLeft(RevisionLength, '0');
            }
            // Only two-digit text passes, so a RevisionLength other than 2, a three-digit product
            // or any other input returns empty text.
            if (Regex.IsMatch(rtRev, "^[0-9][0-9]$"))
            {
                retVal = rtRev;
            }
            return retVal;
        }

        #region planTypeDTO

        /// <summary>
        /// Passes this instance's zInsSqlCon connection to the overload that takes a connection.
        /// </summary>
        public Dictionary<string, Object> fktGetIdObject(planValues znStr)
        {
            return fktGetIdObject(zInsSqlCon, znStr);
        }

        #endregion


    }
}
