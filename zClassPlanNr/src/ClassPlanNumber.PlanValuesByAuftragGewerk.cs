using zClassChkVals;
using System;
using System.Data;
using System.Data.SqlClient;


namespace zClassPlanNr
{
    /// <summary>
    /// planValues für eine Auftrag/Gewerk Kombination ermitteln
    /// 1. id von AuftragGewerk ermitteln
    /// </summary>
    public partial class ClassPlanNumber : IDisposable
    {
        /// <summary>
        /// Uses the instance connection; the static overload does the lookup and caching.
        /// </summary>
        public planValues fktGetPlanValues(string auftragNr, string gewerkNr)
        {
            return fktGetPlanValues(zInsSqlCon, auftragNr, gewerkNr);
        }
        public static planValues fktGetPlanValues(dynamic dbConnect, string auftragNr, string gewerkNr)
        {
            planValues rSet = new planValues();

            string sqlCmdText = "SELECT ID_AufGw, tblAuftr.AuftragNr, tblGwerk.GewerkeNr " +
                " FROM tblAuftrGwerk " +
                " left outer join tblAuftr on ID_Auftr = Auftr_ID " +
                " left outer join tblGwerk on ID_Gwerk = Gwerk_ID " +
                " where AuftragNr = '" + fktEscapeSqlText(auftragNr) + "' and GewerkeNr = '" + fktEscapeSqlText(gewerkNr) + "' ";

            // Cached under the query text, so each pair gets its own key.
            DataTable autGewTable = fktCheckCache(dbConnect, sqlCmdText, sqlCmdText, "agVals");

            // Only the first row is used; when no AuftragGewerk matches, empty values are returned.
            if (autGewTable.Rows.Count > 0)
                rSet = fktGetPlanValues(dbConnect, autGewTable.Rows[0]["ID_AufGw"]);
            return rSet;
        }
        /// <summary>
        /// liste mit strukturkomponenten nach der eine suche in der Datenbank sinnvoll ist
        /// alle einträge ausser Project und Splitter werden auf alle ('%') gesetzt
        /// </summary>
        /// <param name="planval"></param>
        public static void fktGetDatabaseSearchStructure(ref planValues planval)
        {
            // Mutates the passed values in place, so only Project and Splitter entries keep a
            // concrete search text.
            for (int x = 0; x < planval.Count; x++)
            {
                if (planval[x].entryDefinition != planDefinitions.Project && planval[x].entryDefinition != planDefinitions.Splitter)
                {
                    // '%' is the LIKE wildcard, so the entry matches any value in a LIKE search.
                    planval[x].entryText = "%"; // setze auf alle
                }
            }
        }
        /// <summary>
        /// hochkommas für string literale verdoppeln
        /// </summary>
        private static string fktEscapeSqlText(object value)
        {
            // Doubling quotes keeps a value like O'Brien inside the quoted literal; null stays
            // null and concatenates as an empty literal.
            return value == null ? null : value.ToString().Replace("'", "''");
        }
    }
}
