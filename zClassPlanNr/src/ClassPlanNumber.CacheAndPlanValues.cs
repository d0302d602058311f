/*
 * Loads database query results into a static two-level cache and builds the ordered segment
 * structure of a plan number as a planValues list. fktCheckCache keeps one DataTable per cache
 * table name and id in the shared static cacheDict, so a query runs once per id.
 * fktGetPlanValues(dbConnect, …) takes candidate structures from fktGetPlanValuesList, picks one
 * by matching the plan number against each structure regex, then adds AuftragNr and GewerkeNr
 * through fktFillProjectValues, which reads through that cache. The DataRow[] overload builds a
 * structure by following parent links from the root row. The instance methods forward to the
 * static overloads with zInsSqlCon.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Security.Principal;
using System.Text.RegularExpressions;

namespace zClassPlanNr

{
    public partial class ClassPlanNumber : IDisposable
    {

        /// <summary>
        /// Returns the DataTable stored under cacheId inside the group cacheTable and runs abfr
        /// through dbConnect.zFktGetDataFromSQL only when no table is stored yet; the stored table
        /// object is handed out on every later call.
        /// </summary>
        private static DataTable fktCheckCache(dynamic dbConnect, string abfr, string cacheId, string cacheTable)
        {

            // The shared static cache is created on first use.
            if (cacheDict == null)
            {
                cacheDict = new ConcurrentDictionary<string, ConcurrentDictionary<string, DataTable>>();
            }

            // A new inner dictionary for an unknown cacheTable is only stored in cacheDict once an
            // entry has been added to it below.
            var cacheTabDict = cacheDict.ContainsKey(cacheTable) ? cacheDict[cacheTable] : new ConcurrentDictionary<string, DataTable>();

            // The lookup is keyed by cacheId alone, so a second call with the same cacheId and
            // table returns the stored result without touching the database, even if abfr differs.
            if (!cacheTabDict.ContainsKey(cacheId))
            {
                cacheTabDict[cacheId] = dbConnect.zFktGetDataFromSQL(abfr);
                cacheDict[cacheTable] = cacheTabDict;
            }

            return cacheTabDict[cacheId];
        }

        /// <summary>
        /// Returns true only when dt has rows and the filter expression selDt matches at least one
        /// of them; for a null or empty table the filter is never evaluated and the result is
        /// false.
        /// </summary>
        private static bool fktCacheContainsEntry(DataTable dt, string selDt)
        {
            bool retVal = false;

            if (dt?.Rows.Count > 0)
            {
                DataRow[] dtNrs = dt.Select(selDt);
                retVal = dtNrs.Length > 0;
            }
            return retVal;
        }

        /// <summary>
        /// Looks up the row whose Feld equals upliFeld and returns its Uebersetzung; only the first
        /// match counts, and a missing row or an empty translation returns the name that was passed
        /// in.
        /// </summary>
        private static string fktGetUpLiFeld(string upliFeld, DataTable upLiFields)
        {
            DataRow[] upliRow = upLiFields.Select("Feld = '" + upliFeld + "'");
            if (upliRow.Length > 0)
            {
                string upliField = fktGetStringEntry(upliRow[0]["Uebersetzung"], true, "");
                if (upliField != "") upliFeld = upliField;
            }
            return upliFeld;
        }

        /// <summary>
        /// Instance overload that uses the connection in zInsSqlCon.
        /// </summary>
        public planValues fktGetPlanValues(object aufGwID, string planNr = "")
        {
            return fktGetPlanValues(zInsSqlCon, aufGwID, planNr);
        }

        /// <summary>
        /// Funktion stellt die Strukturwerte für eine Planummer zur Verfügung 
        /// das sind im Einzelnen die Feldeinträge der jeweiligen Tabelle 
        /// </summary>
        /// <param name="aufGwID">Aktuelle AufGwId</param>
        /// <param name="planNr">Optionale Parameter</param>
        public static planValues fktGetPlanValues(dynamic dbConnect, object aufGwID, string planNr = "")
        {
            // An empty planValues is returned when aufGwID is null or no candidate structure
            // exists.
            planValues eePlanValues = new planValues();

            if (aufGwID != null)
            {
                // A null, empty or whitespace-only planNr requests the standard entry, and that
                // flag is passed to fktGetPlanValuesList.
                bool getStandardEntry = planNr == null || planNr.Trim() == "";
                List<planValues> planValList = fktGetPlanValuesList(dbConnect, aufGwID, getStandardEntry);
                if (planValList.Count > 0)
                {
                    // The first candidate is the default. It is only replaced when a concrete
                    // planNr was given and there are at least two candidates; then the first
                    // structure whose eeStuctureRegex matches planNr wins, and if none matches the
                    // first one stays.
                    eePlanValues = planValList[0];
                    if (!getStandardEntry && planValList.Count > 1)
                    {
                        // finde den richtigen Eintrag
                        foreach (planValues planVal in planValList)
                        {
                            if (Regex.IsMatch(planNr, planVal.eeStuctureRegex))
                            {
                                eePlanValues = planVal;
                                break; // gefunden
                            }
                        }
                    }
                    // falls Projekt- und Gewerkenr benötigt werden
                    fktFillProjectValues(dbConnect, ref eePlanValues, aufGwID);
                }
            }
            return eePlanValues;
        }

        /// <summary>
        /// Funktion stellt die Strukturwerte für eine Planummer zur Verfügung 
        /// das sind im Einzelnen die Feldeinträge der jeweiligen Tabelle 
        /// </summary>
        /// <param name="strEntrys">Strukturzeilen der Planummer</param>
        public static planValues fktGetPlanValues(DataRow[] strEntrys)
        {
            // Builds the segment list from structure rows. It starts at the row without a parent
            // and follows the chain of child rows, adding one planValue per row in chain order.
            planValues pPlanValues = new planValues();
            DataRow[] entryPoint = null;
            // CopyToDataTable throws on an empty row array, so an empty input gets an empty table
            // and the method returns an empty planValues.
            DataTable safDetails = strEntrys.Length > 0 ? strEntrys.CopyToDataTable() : new DataTable();
            if (safDetails.Rows.Count > 0)
            {
                // If several rows have no parent, only the first of them is used as the root.
                entryPoint = safDetails.Select("PNEin_ID_parent is null");
                try
                {
                    if (entryPoint != null && entryPoint.Length > 0)
                    {
                        planValue firstEntry = new planValue();
                        // Missing columns fall back to defaults: length 0, fill char "0", name
                        // "ohneName", regex "[0-9]", web status type "Empty". Cube length is read
                        // only for Cube entries and is otherwise -1. Hierarchy type and level are
                        // read only for Hierarchy entries.
                        firstEntry.setDef(fktGetEntryDef(entryPoint[0]));
                        firstEntry.entryID = entryPoint[0]["ID_PNEin"];
                        firstEntry.entryLength = fktGetIntEntry(entryPoint[0]["Laenge"], 0);
                        firstEntry.entryEmptyChar = fktGetStringEntry(entryPoint[0]["leerZeichen"], false, "0");
                        firstEntry.entryName = fktGetStringEntry(entryPoint[0]["Name"], false, "ohneName");
                        firstEntry.entryRegex = fktGetStringEntry(entryPoint[0]["Regex"], false, "[0-9]");
                        firstEntry.entryStartPosition = fktGetBool(entryPoint[0]["startPosition"], false);
                        // Enum.Parse throws for text that is not a planWsKatTyp name. The
                        // exception is caught below, and the list then holds only the entries
                        // added before that row.
                        firstEntry.entryWebStatusTyp = (planWsKatTyp)Enum.Parse(typeof(planWsKatTyp), fktGetStringEntry(entryPoint[0]["WsKatTyp"], false, "Empty"));
                        firstEntry.entryDetailCubeLength = firstEntry.entryDefinition == planDefinitions.Cube ? fktGetIntEntry(entryPoint[0]["teilCubeLaenge"], 0) : -1;
                        firstEntry.entryWebStatusKatId = entryPoint[0]["WSKat_ID"] ?? 0;
                        firstEntry.entryHiearchyTypId = firstEntry.entryDefinition == planDefinitions.Hierarchy ? fktGetIntEntry(entryPoint[0]["PNHTy_ID"], 0) : 0;
                        firstEntry.entryHiearchyLevel = firstEntry.entryDefinition == planDefinitions.Hierarchy ? fktGetIntEntry(entryPoint[0]["PNHirLevel"], 0) : -1; // -1 ist der StandardWert für den Knotenlevel

                        // A revision entry stores the first character of its Trennzeichen (default
                        // "_") as entryFirstRevisionChar; an empty separator leaves it unset.
                        bool istRevision = fktGetBool(entryPoint[0]["istRevision"], false);
                        string trennChar = fktGetStringEntry(entryPoint[0]["Trennzeichen"], false, "_");
                        if (istRevision && trennChar.Length > 0)
                        {
                            firstEntry.entryFirstRevisionChar = trennChar[0].ToString();
                        }

                        string entryText = fktGetStringEntry(entryPoint[0]["Text"].ToString(), true, "");
                        // Splitter entries take their text from Trennzeichen instead of Text.
                        if (firstEntry.entryDefinition == planDefinitions.Splitter)
                        {
                            entryText = fktGetStringEntry(entryPoint[0]["Trennzeichen"], false, "_");
                        }
                        firstEntry.entryText = entryText;

                        pPlanValues.Add(firstEntry);

                        // neuen Eintrag finden
                        object actId = firstEntry.entryID;

                        // Each pass selects the rows whose parent is the last added entry and uses
                        // only the first of them; the loop ends when no child exists. Example:
                        // root 10, row 11 with parent 10, row 12 with parent 11 gives the order
                        // 10, 11, 12.
                        while (true)
                        {

                            // The id of the last added entry is written straight into the filter
                            // expression.
                            DataRow[] nextEntry = safDetails.Select("PNEin_ID_parent = " + actId + "");
                            if (nextEntry.Length > 0)
                            {
                                planValue entry = new planValue();
                                entry.setDef(fktGetEntryDef(nextEntry[0]));
                                entry.entryID = nextEntry[0]["ID_PNEin"];
                                entry.entryLength = fktGetIntEntry(nextEntry[0]["Laenge"], 0);
                                entry.entryEmptyChar = fktGetStringEntry(nextEntry[0]["leerZeichen"], false, "0");
                                entry.entryName = fktGetStringEntry(nextEntry[0]["Name"], false, "ohneName");
                                entry.entryRegex = fktGetStringEntry(nextEntry[0]["Regex"], false, "[0-9]");
                                entry.entryStartPosition = fktGetBool(nextEntry[0]["startPosition"], false);
                                entry.entryWebStatusTyp = (planWsKatTyp)Enum.Parse(typeof(planWsKatTyp), fktGetStringEntry(nextEntry[0]["WsKatTyp"], false, "Empty"));
                                entry.entryDetailCubeLength = entry.entryDefinition == planDefinitions.Cube ? fktGetIntEntry(nextEntry[0]["teilCubeLaenge"], 0) : -1;
                                entry.entryWebStatusKatId = nextEntry[0]["WSKat_ID"] ?? 0;
                                entry.entryHiearchyTypId = entry.entryDefinition == planDefinitions.Hierarchy ? fktGetIntEntry(nextEntry[0]["PNHTy_ID"], 0) : 0;
                                entry.entryHiearchyLevel = entry.entryDefinition == planDefinitions.Hierarchy ? fktGetIntEntry(nextEntry[0]["PNHirLevel"], 0) : -1; // -1 ist der StandardWert für den Knotenlevel

                                istRevision = fktGetBool(nextEntry[0]["istRevision"], false);
                                trennChar = fktGetStringEntry(nextEntry[0]["Trennzeichen"], false, "_");
                                if (istRevision && trennChar.Length > 0)
                                {
                                    entry.entryFirstRevisionChar = trennChar[0].ToString();
                                }

                                entryText = fktGetStringEntry(nextEntry[0]["Text"].ToString(), true, "");
                                if (entry.entryDefinition == planDefinitions.Splitter)
                                {
                                    entryText = fktGetStringEntry(nextEntry[0]["Trennzeichen"], false, "_");
                                }
                                entry.entryText = entryText;

                                pPlanValues.Add(entry);

                                actId = entry.entryID;
                            }
                            else { break; }
                            ;
                        }
                    }
                }
                catch (Exception e)
                {
                    // Any failure is reported through setPlanEvent and not thrown further, so the
                    // caller receives the entries collected up to that point.
                    setPlanEvent(null, "fktGetPlanValues", e.Message);
                }
            }

            return pPlanValues;
        }

        /// <summary>
        /// Funktion liefert Projekt_, AuftragsNr und Gewerknr an den Planwert
        /// </summary>
        public void fktFillProjectValues(ref planValues planvalues, object eeAufGwId)
        {
            // Instance overload that uses the connection in zInsSqlCon.
            fktFillProjectValues(zInsSqlCon, ref planvalues, eeAufGwId);
        }
        /// <summary>
        /// Reads AuftragNr and GewerkeNr for one ID_AufGw and writes them into the Project and
        /// ProjectKat segments of planvalues. The query result is cached in the group "agVals"
        /// under the id text.
        /// </summary>
        public static void fktFillProjectValues(dynamic dbConnect, ref planValues planvalues, object eeAufGwId)
        {
            try
            {
                string cacheTable = "agVals";

                string agQry = "SELECT ID_AufGw, tblAuftr.AuftragNr, tblGwerk.GewerkeNr  FROM tblAuftrGwerk  " +
                               "left outer join tblAuftr on ID_Auftr = Auftr_ID " +
                               " left outer join tblGwerk on ID_Gwerk = Gwerk_ID " +
                               " where ID_AufGw = " + Convert.ToInt64(eeAufGwId) + "";

                DataTable agVals = fktCheckCache(dbConnect, agQry, eeAufGwId.ToString(), cacheTable);

                // A missing row gives empty strings, and a database null also becomes an empty
                // string through ToString.
                string agNr = agVals.Rows.Count > 0 && agVals.Rows[0]["AuftragNr"] != null ? agVals.Rows[0]["AuftragNr"].ToString() : "";
                string gaNr = agVals.Rows.Count > 0 && agVals.Rows[0]["GewerkeNr"] != null ? agVals.Rows[0]["GewerkeNr"].ToString() : "";

                // The AuftragNr goes into the Project segment and the GewerkeNr into the
                // ProjectKat segment, both with web status type Empty and zero for the two numeric
                // arguments.
                planvalues._setDefinitionText(planDefinitions.Project, agNr, planWsKatTyp.Empty, 0, 0);
                planvalues._setDefinitionText(planDefinitions.ProjectKat, gaNr, planWsKatTyp.Empty, 0, 0);
            }
            catch (Exception e)
            {
                setPlanEvent(null, "fktFillProjectValues", e.Message);
            }
        }

        /// <summary>
        /// setzt die Struktur eine vorhandenen Planummer zurück, wenn AufGwID gesetzt ist, dann nur der letzte Teil der PlanNr 
        /// </summary>
        public planValues fktTestPlanNumber(
                                            string planNumber,
                                            object AufGwID = null,
                                            bool searchOnlyInProjectDefinitions = false,
                                            bool searchOnlyInExternalDefinitions = false,
                                            bool returnError = false,
                                            bool returnAufGwIfEmpty = false
                                           )
        {
            // Forwards every argument unchanged to the static overload, adding the connection in
            // zInsSqlCon.
            return fktTestPlanNumber(zInsSqlCon, planNumber, AufGwID, searchOnlyInProjectDefinitions, searchOnlyInExternalDefinitions, returnError, returnAufGwIfEmpty);            
        }
    }
}
