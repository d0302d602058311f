/*
 * Checks whether a given value matches a row linked to one order-trade record, or a row of a table
 * not tied to any order. Each check builds a SELECT keyed by the record id and passes it with a
 * key and a name to fktCheckCache. It then tests a filter expression on the returned table with
 * fktCacheContainsEntry. Ids go through NumericSqlId before entering SQL text, and filter values
 * go through QuotedFilterValue before being wrapped in single quotes.
 */
using System;
using System.Data;
using System.Globalization;
namespace zClassPlanNr
{
    public partial class ClassPlanNumber
    {
        private static bool CheckAufGwDccA4(object dbConnect, String testA4Txt, String a2Nr, String a3Nr, String n1Nr, String aufGwId)
        {
            bool isAuf = false;
            // The A4 check runs only when IsDccN1LinkedToOrder accepts the N1, A2 and A3 values
            // for this record; otherwise the method returns false.
            if (IsDccN1LinkedToOrder(dbConnect, n1Nr, a2Nr, a3Nr, aufGwId))
            {
                String selA4Nr = "SELECT * FROM tblAuftrGwerk where ID_AufGw = " + NumericSqlId(aufGwId);
                String restGw = "reduceDCCA4 = 1";
                DataTable allA4 = fktCheckCache(dbConnect, selA4Nr, aufGwId, "allAgDat");
                // If the record's row has reduceDCCA4 = 1, the value must be one of the A4 entries
                // linked to this record. Otherwise any row of tblDccA4 with that id is enough.
                if (fktCacheContainsEntry(allA4, restGw))
                {
                    String sel = "SELECT tblDccA4.*  FROM tblDccA4AufGw " +
                        " left outer join tblDccA4 on ID_DccA4 = DccA4_ID " +
                        " where AufGw_ID = " + NumericSqlId(aufGwId);
                    String rest = "ID_DccA4 = '" + QuotedFilterValue(testA4Txt) + "'";
                    DataTable c1 = fktCheckCache(dbConnect, sel, aufGwId, "agDccA4");
                    isAuf = fktCacheContainsEntry(c1, rest);
                }
                else
                {
                    String sel = "SELECT tblDccA4.* FROM tblDccA4 ";
                    String rest = "ID_DccA4 = '" + QuotedFilterValue(testA4Txt) + "'";
                    // This query does not depend on the record, so it uses the fixed key "A4"
                    // rather than aufGwId.
                    DataTable c1 = fktCheckCache(dbConnect, sel, "A4", "allDcc");
                    isAuf = fktCacheContainsEntry(c1, rest);

                }

            }
            return isAuf;
        }

        private static String NumericSqlId(String id)
        {
            // With NumberStyles.Integer, surrounding whitespace and a leading sign are accepted,
            // so " 42 " becomes "42". Non-integer text throws FormatException, and values outside
            // the long range throw OverflowException, so no SQL is built from such input.
            long value = long.Parse(id, NumberStyles.Integer, CultureInfo.InvariantCulture);
            return value.ToString(CultureInfo.InvariantCulture);
        }

        private static String QuotedFilterValue(String value)
        {
            // Doubling quotes keeps the value inside the quoted filter literal, for example "a'b"
            // becomes "a''b". A null value is returned as null.
            return value == null ? value : value.Replace("'", "''");
        }

        private static bool CheckAufGwGwerk(object dbConnect, String restTxt, String aufGwId)
        {
            String selGw = "SELECT tblGwerk.*  FROM tblAuftrGwerk " +
              " left outer join tblGwerk on ID_Gwerk = Gwerk_ID " +
              " where ID_AufGw = " + NumericSqlId(aufGwId);
            String restGw = "GewerkeNr = '" + QuotedFilterValue(restTxt) + "'";

            DataTable Gw = fktCheckCache(dbConnect, selGw, aufGwId, "allAgGwerk");
            return fktCacheContainsEntry(Gw, restGw);
        }
        private static bool fktIsAufGwAuftrag(object dbConnect, String restTxt, String aufGwId)
        {
            String selAuf = "SELECT tblAuftr.*  FROM tblAuftrGwerk " +
              " left outer join tblAuftr on ID_Auftr = Auftr_ID " +
              " where ID_AufGw = " + NumericSqlId(aufGwId);
            String restAuf = "AuftragNr = '" + QuotedFilterValue(restTxt) + "'";

             DataTable Auf = fktCheckCache(dbConnect, selAuf, aufGwId, "allAgAuf");
            return fktCacheContainsEntry(Auf, restAuf);

        }

        private static bool fktIsAufGwCube(object dbConnect, String restTxt, String aufGwId)
        {
            String selCub = "SELECT *  FROM tblCuben " +
                " where AufGw_ID = " + NumericSqlId(aufGwId);
            String restCub = "Nr = '" + QuotedFilterValue(restTxt) + "'";

            DataTable Cub = fktCheckCache(dbConnect, selCub, aufGwId, "allAgCube");
            return fktCacheContainsEntry(Cub, restCub);
        }
        private static bool fktIsBimGwerk(object dbConnect, String restTxt)
        {
            String selBGw = "SELECT *  FROM tblBimGwerk ";
            // Leading zeros are stripped before comparing, so "007" is matched against "7". Unlike
            // the other checks, this one throws NullReferenceException on null restTxt, because
            // TrimStart is called before quoting.
            String restBGw = "ID_BGwrk = '" + QuotedFilterValue(restTxt.TrimStart(new char[] { '0'})) + "'";
            DataTable BGw = fktCheckCache(dbConnect, selBGw, "BGw", "allBGwerk");
            return fktCacheContainsEntry(BGw, restBGw);
        }

        private static bool CheckAufGwBauGr(object dbConnect, String restTxt, String aufGwId)
        {

            String selBauGr = "SELECT *  FROM tblBauGr " +
                            " where AufGw_ID = " + NumericSqlId(aufGwId);
            String restBauGr = "Nr= '" + QuotedFilterValue(restTxt) + "'";
            DataTable BauGr = fktCheckCache(dbConnect, selBauGr, aufGwId, "agBauGr");
            return fktCacheContainsEntry(BauGr, restBauGr);

        }
    }
}
