/*
 * Checks whether a text value exists among lookup rows tied to one AufGw id: hierarchy entries,
 * DcArt numbers, and DccA1 or DccA2 codes. Each check builds a SQL query from the id and a filter
 * expression from the text. It fetches the table through fktCheckCache, passing the id and a name,
 * and tests the filter with fktCacheContainsEntry. For DccA1 and DccA2, a flag on the
 * tblAuftrGwerk row decides whether the per-AufGw list or the whole code table is searched.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Security.Cryptography;


namespace zClassPlanNr
{
    public partial class ClassPlanNumber : System.IDisposable
    {
        private static string fktSqlId(string id)
        {
            // Parsing as long rejects any text that is not an integer by throwing, so only digits
            // with an optional sign reach the SQL string; for example " +42 " becomes "42".
            return long.Parse(id, NumberStyles.Integer, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
        }

        private static string fktFilterText(string txt)
        {
            // Doubling single quotes keeps the value inside the quoted literal of a DataTable
            // filter; for example O'Brien becomes O''Brien, and null becomes an empty string.
            return (txt ?? string.Empty).Replace("'", "''");
        }

        private static bool fktIsAufGwHierarchy(dynamic dbConnect, string restTxt, string aufGwId, int entryHiearchyTypId, int entryHiearchyLevel)
        {
            string tabString = "SELECT *  FROM tblPNHir  left outer join tblPNHTy on ID_PNHTy = PNHTy_ID  where AufGw_ID = " + fktSqlId(aufGwId);
            // The match must agree on the number, the hierarchy type and the level together.
            string findString = "Nummer = '" + fktFilterText(restTxt) + "' and PNHTy_ID = " + entryHiearchyTypId + " and [Level] = " + entryHiearchyLevel;

            return fktCacheContainsEntry((DataTable)fktCheckCache(dbConnect, tabString, aufGwId, "hierAufGw"), findString);
        }

        private static bool fktIsAufGwDcArt(dynamic dbConnect, string restTxt, string aufGwId)
        {
            string tabString = "SELECT *  FROM tblDcArt  where AufGw_ID = " + fktSqlId(aufGwId);
            string findString = "Nr = '" + fktFilterText(restTxt) + "'";

            return fktCacheContainsEntry((DataTable)fktCheckCache(dbConnect, tabString, aufGwId, "dcArtAufGw"), findString);
        }

        private static bool fktIsAufGwDCCA1(dynamic dbConnect, string testA1Txt, string aufGwId)
        {
            bool isCached;
            string tabStr2 = "SELECT * FROM tblAuftrGwerk where ID_AufGw = " + fktSqlId(aufGwId);
            string findString2 = "reduceDCCA1 = 1";

            // The same "allAgDat" name and id are used by the DccA2 check, so both checks read the
            // same tblAuftrGwerk row.
            DataTable allAgDat = fktCheckCache(dbConnect, tabStr2, aufGwId, "allAgDat");

            // scan for reduceDCCA1 = 1 
            bool deAct = fktCacheContainsEntry(allAgDat, findString2);


            // is active
            if (deAct)
            {
                string tabStr3 = "SELECT tblDccA1.*  FROM tblDccA1AufGw  left outer join tblDccA1 on ID_DccA1 = DccA1_ID  where AufGw_ID = " + fktSqlId(aufGwId);
                // The code is compared as quoted text against ID_DccA1 in the joined rows.
                string findString3 = "ID_DccA1 = '" + fktFilterText(testA1Txt) + "'";

                DataTable agDccA1 = fktCheckCache(dbConnect, tabStr3, aufGwId, "agDccA1");

                // scan for dcc as it is in list
                isCached = fktCacheContainsEntry(agDccA1, findString3);
            } // else not active

            else
            {
                string tabStr8 = "SELECT tblDccA1.* FROM tblDccA1 ";
                string findString8 = "ID_DccA1 = '" + fktFilterText(testA1Txt) + "'";

                // The query has no AufGw filter, so the constant "A1" is passed in place of the
                // id. The DccA2 check passes "A2" with the same "allDcc" name.
                DataTable allDcc = fktCheckCache(dbConnect, tabStr8, "A1", "allDcc");

                isCached = fktCacheContainsEntry(allDcc, findString8);

            }

            return isCached;
        }


        /// <summary>
        /// Mirrors the DccA1 check but uses the reduceDCCA2 flag, the tblDccA2 tables and the "A2"
        /// key.
        /// </summary>
        private static bool fktIsAufGwDCCA2(dynamic dbConnect, string testA2Txt, string aufGwId)
        {
            string tabStr2 = "SELECT * FROM tblAuftrGwerk where ID_AufGw = " + fktSqlId(aufGwId);
            string findString2 = "reduceDCCA2 = 1";

            DataTable allAgDat = fktCheckCache(dbConnect, tabStr2, aufGwId, "allAgDat");

            // scan for reduceDCCA2 = 1 
            bool deAct = fktCacheContainsEntry(allAgDat, findString2);

            bool isCached;

            // is active
            if (deAct)
            {
                string tabStr3 = "SELECT tblDccA2.*  FROM tblDccA2AufGw  left outer join tblDccA2 on ID_DccA2 = DccA2_ID  where AufGw_ID = " + fktSqlId(aufGwId);
                string findString3 = "ID_DccA2 = '" + fktFilterText(testA2Txt) + "'";

                DataTable agDccA2 = fktCheckCache(dbConnect, tabStr3, aufGwId, "agDccA2");

                // scan for dcc as it is in list
                isCached = fktCacheContainsEntry(agDccA2, findString3);

            } // else not active

            else
            {
                string tabStr8 = "SELECT tblDccA2.* FROM tblDccA2 ";
                string findString8 = "ID_DccA2 = '" + fktFilterText(testA2Txt) + "'";

                DataTable allDcc = fktCheckCache(dbConnect, tabStr8, "A2", "allDcc");

                isCached = fktCacheContainsEntry(allDcc, findString8);

            }

            return isCached;
        }
    }
}
