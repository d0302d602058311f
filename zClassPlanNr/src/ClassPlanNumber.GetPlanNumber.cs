using zClassChkVals;
using System;
using System.Data.SqlClient;


namespace zClassPlanNr {
    /// <summary>
    /// generate plan number from one site
    /// </summary>
    public partial class ClassPlanNumber : IDisposable
    {
        /// <summary>
        /// gibt die anhand der infos errechnete plannummer zurück
        /// </summary>
        /// <returns></returns>
        public string fktGetPlanNumber(string AuftragNr, string GewerkNr, string BauGr, string Cube, string Stückliste) {
            return fktGetPlanNumber(zInsSqlCon, AuftragNr, GewerkNr, BauGr, Cube, Stückliste);
        }
        public static string fktGetPlanNumber(dynamic dbConnect, string AuftragNr, string GewerkNr, string BauGr, string Cube, string Stückliste)
        {
            // An order/trade pair with no database row gives empty plan values and an empty number.
            planValues planValues = ClassPlanNumber.fktGetPlanValues(dbConnect, AuftragNr, GewerkNr);


            // Overwrites the BauGr and Cube entries with the caller's values; Empty category and
            // zero indexes target the plain entries.
            planValues._setDefinitionText(planDefinitions.BauGr, BauGr, planWsKatTyp.Empty, 0, 0);
            planValues._setDefinitionText(planDefinitions.Cube, Cube, planWsKatTyp.Empty, 0, 0);
            planValues.eePlanPosition = Stückliste;

            // The property works out either a fresh number or the next revision from the values
            // set above.
            string planNr = planValues.eePlanNrWithRevision; // new number or next revision

            return planNr;
        }
    }
}
