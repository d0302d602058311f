/*
 * Decides whether an A3 or N1 text is allowed for the order work item given by aufGwId. The checks
 * form a chain: IsDccN1LinkedToOrder requires fktIsAufGwDCCA3 to pass for a3Nr, and
 * fktIsAufGwDCCA3 requires fktIsAufGwDCCA2 to pass for a2Nr. At each level a reduce flag on the
 * tblAuftrGwerk row picks the list to search: the codes linked to that item, or the whole code
 * table.
 */
using System;
using System.Data;
using System.Globalization;

using zClassChkVals;

namespace zClassPlanNr
{
    public partial class ClassPlanNumber : IDisposable
    {
        /// <summary>
        /// Returns true only when the A2 check passes and testA3Txt matches an ID_DccA3 in the
        /// chosen list; every other path returns false.
        /// </summary>
        static bool fktIsAufGwDCCA3(dynamic dbConnect, string testA3Txt, string a2Nr, string aufGwId)
        {
            Boolean retVal = false;
            long aufGwNr;
            if (!long.TryParse(aufGwId, NumberStyles.Integer, CultureInfo.InvariantCulture, out aufGwNr))
                return retVal;
            // Only digits and an optional sign reach the SQL text; for example " 42 " parses under
            // NumberStyles.Integer and becomes "42".
            string aufGwSql = aufGwNr.ToString(CultureInfo.InvariantCulture);
            if (fktIsAufGwDCCA2(dbConnect, a2Nr, aufGwId))
            {
                {
                    string strTcQuery;
                    string checkFilter;
                    DataTable dbCache;
                    strTcQuery = @"SELECT * FROM tblAuftrGwerk where ID_AufGw = " + aufGwSql + "";
                    checkFilter = "reduceDCCA3 = 1";
                    dbCache = fktCheckCache(dbConnect, strTcQuery, aufGwId, "allAgDat");
                    // The N1 check below reads the same row with the same key and category,
                    // "allAgDat".
                    if (fktCacheContainsEntry(dbCache, checkFilter))
                    {

                        strTcQuery = @"SELECT tblDccA3.*  FROM tblDccA3AufGw " +
                         @" left outer join tblDccA3 on ID_DccA3 = DccA3_ID " +
                                         @" where AufGw_ID = " + aufGwSql;
                        // Doubling single quotes keeps the text one quoted literal in the filter;
                        // a null testA3Txt becomes an empty literal.
                        checkFilter = "ID_DccA3 = '" + (testA3Txt ?? "").Replace("'", "''") + "'";
                        dbCache = fktCheckCache(dbConnect, strTcQuery, aufGwId, "agDccA3");
                        retVal = fktCacheContainsEntry(dbCache, checkFilter);
                    }
                    else
                    {

                        strTcQuery = @"SELECT tblDccA3.* FROM tblDccA3 ";
                        checkFilter = "ID_DccA3 = '" + (testA3Txt ?? "").Replace("'", "''") + "'";
                        // The key is the fixed "A3" rather than aufGwId, because this query does
                        // not depend on the work item.
                        dbCache = fktCheckCache(dbConnect, strTcQuery, "A3", "allDcc");
                        retVal = fktCacheContainsEntry(dbCache, checkFilter);
                    }
                }
            }
            return retVal;
        }



        /// <summary>
        /// Follows the same steps as fktIsAufGwDCCA3, one level down: reduceDCCN1 picks the linked
        /// list or the whole tblDccN1.
        /// </summary>
        static bool IsDccN1LinkedToOrder(dynamic dbConnect, string testN1Txt, string a2Nr, string a3Nr, string aufGwId)
        {
            Boolean retVal = false;
            long aufGwNr;
            if (!long.TryParse(aufGwId, NumberStyles.Integer, CultureInfo.InvariantCulture, out aufGwNr))
                return retVal;
            string aufGwSql = aufGwNr.ToString(CultureInfo.InvariantCulture);
            if (fktIsAufGwDCCA3(dbConnect, a3Nr, a2Nr, aufGwId))
            {
                {
                    string strTcQuery;
                    string checkFilter;
                    DataTable dbCache;
                    strTcQuery = @"SELECT * FROM tblAuftrGwerk where ID_AufGw = " + aufGwSql + "";
                    checkFilter = "reduceDCCN1 = 1";
                    dbCache = fktCheckCache(dbConnect, strTcQuery, aufGwId, "allAgDat");
                    if (fktCacheContainsEntry(dbCache, checkFilter))
                    {

                        strTcQuery = @"SELECT tblDccN1.*  FROM tblDccN1AufGw " +
                         @" left outer join tblDccN1 on ID_DccN1 = DccN1_ID " +
                                         @" where AufGw_ID = " + aufGwSql;
                        checkFilter = "ID_DccN1 = '" + (testN1Txt ?? "").Replace("'", "''") + "'";
                        dbCache = fktCheckCache(dbConnect, strTcQuery, aufGwId, "agDccN1");
                        retVal = fktCacheContainsEntry(dbCache, checkFilter);
                    }
                    else
                    {

                        strTcQuery = @"SELECT tblDccN1.* FROM tblDccN1 ";
                        checkFilter = "ID_DccN1 = '" + (testN1Txt ?? "").Replace("'", "''") + "'";
                        // The key is "N1", where the A3 full-table lookup uses "A3"; both use the
                        // category "allDcc".
                        dbCache = fktCheckCache(dbConnect, strTcQuery, "N1", "allDcc");
                        retVal = fktCacheContainsEntry(dbCache, checkFilter);
                    }
                }
            }
            // Returns false when aufGwId is not an integer or the A3 check fails.
            return retVal;
        }

    }
}
