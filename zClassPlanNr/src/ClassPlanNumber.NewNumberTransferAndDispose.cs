/*
 * Static helpers for building plan numbers: one reserves the next running document number in the
 * database and writes it into a planValues set, one copies entries from one planValues set into
 * another, and one returns the default segment layout for a new plan. Small parsing helpers turn
 * loose database or object values into int, bool or string with fallbacks. The number method reads
 * the current maximum before it inserts, then rewrites the inserted row with the value that
 * planValues stores. The class also implements the dispose pattern with a finalizer and an
 * explicit collection on Dispose.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

namespace zClassPlanNr
{
    public partial class ClassPlanNumber : IDisposable
    {
        #region "Eigenschaften"
        /// <summary>
        /// Static and settable, so a change here affects every caller in the process; the default
        /// "_" matches the separator entries of the default plan layout.
        /// </summary>
        public static string[] PlanNrTrenner { get; set; } = new[] { "_" };

        #region "Datei-Formate"
        /// <summary>
        /// File extensions without dots; "xls" appears in both this list and the NC list, so one
        /// extension can match both groups.
        /// </summary>
        public static string[] CamFileFormat { get; set; } = new[] { "cam", "stl", "xls", "dstvstk" };
        public static string[] NcFileFormat { get; set; } = new[] { "nc", "xls" };
        #endregion "Datei-Formate"

        #region "Fabrikat-Formate"
        #endregion "Fabrikat-Formate"

        /// <summary>
        /// Static, so one cache keyed by arbitrary objects is shared by all instances and threads.
        /// </summary>
        private static Dictionary<object, DataTable> stkLsData = new Dictionary<object, DataTable>();
        #endregion "Eigenschaften"

        #region "Funktionen"
        /// <summary>
        /// Takes the highest DokNum among rows whose connection belongs to the plan's AufGw, adds
        /// one, inserts it for conID and stores it as CurrentNumber in planVal; two callers running
        /// together can read the same maximum.
        /// </summary>
        public static void fktGetNewCurrentNumber(dynamic dbConnect, ref planValues planVal, object conID)
        {
            int number = 0;

            // The left outer join links each number row to its connection so the AufGw filter can
            // apply; values are quote-escaped and spliced into the SQL text.
            DataTable tblData = dbConnect.zFktGetDataFromSQL("SELECT MAX(DokNum) as cnt " +
                                                        " FROM tblDvConNumer " +
                                                        " left outer join tblDvCon on ID_DvCon = DvCon_ID " +
                                                        " where AufGw_ID = '" + fktGetSqlText(planVal.eeDefinitionAufGw) + "'");
            if (tblData.Rows.Count > 0)
            {
                // MAX over no matching rows yields DBNull, whose text does not parse, so number
                // stays 0 and the first number becomes 1.
                number = fktGetIntEntry(tblData.Rows[0][0]);
            }

            // For example, an existing maximum of 7 gives 8.
            number += 1;

            // The row is inserted with the raw integer first, so the later update can find it by
            // conID and this number.
            dbConnect.zFktSetData("Insert into tblDvConNumer ( " +
                                                                "DvCon_ID, " +
                                                                "DokNum " +
                                                              ") values ( " +
                                                                "'" + fktGetSqlText(conID) + "'," +
                                                                "'" + number + "'" +
                                                              ")");

            planVal._setDefinitionText(planDefinitions.CurrentNumber, number.ToString(), planWsKatTyp.Empty);
            // Reads the value back from planVal, because _setDefinitionText may store it in
            // another form than the raw integer, and writes that form into the row just inserted.
            dbConnect.zFktSetData("update tblDvConNumer set " +
                                                                "DokNum = '" + planVal.getValue(planDefinitions.CurrentNumber, planWsKatTyp.Empty, 0, 0).entryValue + "' " +
                                                            "where " +
                                                                "DvCon_ID = '" + fktGetSqlText(conID) + "' and " +
                                                                "DokNum = '" + number + "'");
        }

        private static string fktGetSqlText(object value)
        {
            // Doubles each single quote so the value stays inside its SQL string literal, e.g.
            // O'Neil becomes O''Neil; a null value gives null.
            return value?.ToString().Replace("'", "''");
        }

        /// <summary>
        /// Only definitions already present in targetValues are written; nothing is added, and
        /// FreeText and Splitter entries are never copied.
        /// </summary>
        public static void fktTransferPlanValues(planValues sourceValues, ref planValues targetValues)
        {
            for (int i = 0; i < sourceValues.Count; i++)
            {
                planValue pV = sourceValues[i];
                if (pV.entryDefinition != planDefinitions.FreeText && pV.entryDefinition != planDefinitions.Splitter && pV.entryDefinition != planDefinitions.Revision)
                {

                    // The match needs definition, web status type, hierarchy type and level all
                    // equal, so an entry at another hierarchy level is skipped.
                    if (targetValues._containsDefinition(pV.entryDefinition, pV.entryWebStatusTyp, pV.entryHiearchyTypId, pV.entryHiearchyLevel))
                    {
                        targetValues._setDefinitionText(pV.entryDefinition, pV.entryValue, pV.entryWebStatusTyp, pV.entryHiearchyTypId, pV.entryHiearchyLevel);
                    }
                }
                else if (pV.entryDefinition == planDefinitions.Revision)
                {
                    // Revision is matched on definition and status only, but the value below is
                    // looked up and set with the full key including hierarchy.
                    if (targetValues._containsDefinition(pV.entryDefinition, pV.entryWebStatusTyp))
                    {
                        planValue tVal = targetValues.getValue(pV.entryDefinition, pV.entryWebStatusTyp, pV.entryHiearchyTypId, pV.entryHiearchyLevel);

                        string newValue = pV.entryValue;
                        // When the source revision pattern allows letters (case-insensitive "A")
                        // and the target pattern does not, the value is converted with
                        // fktConvertRevision to the target's length; otherwise it is copied
                        // unchanged.
                        if (pV.entryRegex.ToUpper().Contains("A"))
                        {
                            if (!tVal.entryRegex.ToUpper().Contains("A"))
                            {
                                newValue = fktConvertRevision(newValue, tVal.entryLength);
                            }
                        }

                        targetValues._setDefinitionText(pV.entryDefinition, newValue, pV.entryWebStatusTyp, pV.entryHiearchyTypId, pV.entryHiearchyLevel);
                    }
                }
            }
        }

        private static bool fktGetBool(object o, bool defaultValue)
        {
            // Calls ToString on o directly, so o must not be null; any text that bool.TryParse
            // rejects, such as "1", gives defaultValue.
            return (Boolean.TryParse(o.ToString(), out bool rv)) ? rv : defaultValue;
        }

        public static int fktGetIntEntry(object entry, int defaultValue = 0)
        {
            // Null-safe: null or DBNull gives defaultValue, "42" gives 42, and "4.2" or "abc" give
            // defaultValue.
            return (int.TryParse(entry?.ToString(), out int rv)) ? rv : defaultValue;
        }

        /// <summary>
        /// With allowEmpty true an empty text is returned as is; with false an empty text is
        /// replaced by defaultValue. entry must not be null in either case.
        /// </summary>
        public static string fktGetStringEntry(object entry, bool allowEmpty = true, string defaultValue = "")
        {
            if (allowEmpty)
            {
                return entry.ToString();
            }
            return (entry.ToString().Length > 0) ? entry.ToString() : defaultValue;
        }

        #region "neuer Plan"

        /// <summary>
        /// Builds a fresh list on every call, so callers may change it; the layout alternates
        /// content segments with "_" separator entries and ends with the Revision segment.
        /// </summary>
        public static List<zObjDefaultPlan> fktGetBasePlanEntrys(string gewText)
        {
            var planBaseEntrys = new List<zObjDefaultPlan>();
            if (gewText == "32")
            {
                planBaseEntrys = new List<zObjDefaultPlan>() {
                    new zObjDefaultPlan("Projekt",6, planColums.istAuftragNr, planWsKatTyp.Empty),
                    new zObjDefaultPlan("_",1, planColums.istTrenner, planWsKatTyp.Empty),
                    new zObjDefaultPlan("DokArt",2, planColums.istDcArt, planWsKatTyp.Empty),
                    new zObjDefaultPlan("_",1, planColums.istTrenner, planWsKatTyp.Empty),
                    new zObjDefaultPlan("Gebaeude",1, planColums.istHobBaute, planWsKatTyp.Empty),
                    new zObjDefaultPlan("Ebene",2, planColums.istHobEtage, planWsKatTyp.Empty),
                    new zObjDefaultPlan("_",1, planColums.istTrenner, planWsKatTyp.Empty),
                    new zObjDefaultPlan("Lstngsphse",1, planColums.istWebStatus, planWsKatTyp.Phase),
                    new zObjDefaultPlan("_",1, planColums.istTrenner, planWsKatTyp.Empty),
                    new zObjDefaultPlan("Planer",1, planColums.istWebStatus, planWsKatTyp.Planner),
                    new zObjDefaultPlan("_",1, planColums.istTrenner, planWsKatTyp.Empty),
                    new zObjDefaultPlan("BimGewerk",2, planColums.istBimGwerk, planWsKatTyp.Empty),
                    new zObjDefaultPlan("_",1, planColums.istTrenner, planWsKatTyp.Empty),
                    new zObjDefaultPlan("WE",2, planColums.istHobNutzE, planWsKatTyp.Empty),
                    new zObjDefaultPlan("Raum",2, planColums.istHobRaume, planWsKatTyp.Empty),
                    new zObjDefaultPlan("_",1, planColums.istTrenner, planWsKatTyp.Empty),
                    new zObjDefaultPlan("lfdNr",2, planColums.istLfdNr, planWsKatTyp.Empty),
                    new zObjDefaultPlan("_",1, planColums.istTrenner, planWsKatTyp.Empty),
                    new zObjDefaultPlan("Revision",2, planColums.istRevision, planWsKatTyp.Empty)
                };
            }
            else
            {
                planBaseEntrys = new List<zObjDefaultPlan>() {
                    new zObjDefaultPlan("Projekt",6, planColums.istAuftragNr, planWsKatTyp.Empty),
                    new zObjDefaultPlan("_",1, planColums.istTrenner, planWsKatTyp.Empty),
                    new zObjDefaultPlan("DokArt",2, planColums.istDcArt, planWsKatTyp.Empty),
                    new zObjDefaultPlan("_",1, planColums.istTrenner, planWsKatTyp.Empty),
                    new zObjDefaultPlan("Gebaeude",1, planColums.istHobBaute, planWsKatTyp.Empty),
                    new zObjDefaultPlan("Ebene",2, planColums.istHobEtage, planWsKatTyp.Empty),
                    new zObjDefaultPlan("_",1, planColums.istTrenner, planWsKatTyp.Empty),
                    new zObjDefaultPlan("Lstngsphse",1, planColums.istWebStatus, planWsKatTyp.Phase),
                    new zObjDefaultPlan("_",1, planColums.istTrenner, planWsKatTyp.Empty),
                    new zObjDefaultPlan("Planer",1, planColums.istWebStatus, planWsKatTyp.Planner),
                    new zObjDefaultPlan("_",1, planColums.istTrenner, planWsKatTyp.Empty),
                    new zObjDefaultPlan("BimGewerk",2, planColums.istBimGwerk, planWsKatTyp.Empty),
                    new zObjDefaultPlan("_",1, planColums.istTrenner, planWsKatTyp.Empty),
                    new zObjDefaultPlan("WE",2, planColums.istHobNutzE, planWsKatTyp.Empty),
                    new zObjDefaultPlan("Raum",2, planColums.istHobRaume, planWsKatTyp.Empty),
                    new zObjDefaultPlan("_",1, planColums.istTrenner, planWsKatTyp.Empty),
                    new zObjDefaultPlan("lfdNr",2, planColums.istLfdNr, planWsKatTyp.Empty),
                    new zObjDefaultPlan("_",1, planColums.istTrenner, planWsKatTyp.Empty),
                    new zObjDefaultPlan("Revision",2, planColums.istRevision, planWsKatTyp.Empty)
                };
            }
            return planBaseEntrys;
        }
        #endregion "neuer Plan"
        #endregion

        #region "IDisposable"
        /// <summary>
        /// disposedValue makes repeat calls do nothing; the disposing branch has no managed
        /// resources to release yet.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                }
                disposedValue = true;
            }
        }

        /// <summary>
        /// Runs only when the object is collected and passes false, so the managed-resource branch
        /// is skipped.
        /// </summary>
        ~ClassPlanNumber()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            // Requests a blocking collection of this object's generation; in Optimized mode the
            // runtime may decide not to collect.
            GC.Collect(GC.GetGeneration(this), GCCollectionMode.Optimized, true);
        }
        #endregion "IDisposable"
    }
}
