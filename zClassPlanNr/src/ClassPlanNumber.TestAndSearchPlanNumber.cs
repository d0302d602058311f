/*
 * Recognises plan numbers against numbering schemes held in the database and splits them into
 * their parts. fktGetPlanValuesList reads scheme headers from tblPNStr, optionally filtered by
 * AufGw_ID and istExtern, then reads their entry rows from tblPNEin and builds one planValues per
 * scheme. fktTestPlanNumber and fktSearchPlanNumber both walk that list in row order, testing the
 * input against each scheme's structure and extract regexes. fktTestPlanNumber hands a matching
 * scheme to fktAddPlanParts, which writes each entry's text from the extracted string. The
 * instance overloads forward to the static ones using zInsSqlCon.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;


using zClassChkVals;

using System.Text.RegularExpressions;
using Microsoft.Win32;

namespace zClassPlanNr
{
    public partial class ClassPlanNumber: IDisposable
    {
        /// <summary>
        /// Matches a plan number against the numbering schemes loaded for AufGwID and returns the
        /// first scheme whose structure regex matches and whose parts can be split out. Errors are
        /// logged through setPlanEvent and swallowed, so the caller gets an empty planValues
        /// instead of an exception. The four check flags (named by 003) stand for checks this version
        /// does not hold; 003 passes them off.
        /// </summary>
        public static planValues fktTestPlanNumber(dynamic dbConnect, string planNumber, object AufGwID = null, bool searchOnlyInProjectDefinitions = false, bool searchOnlyInExternalDefinitions = false, bool returnError = false, bool returnAufGwIfEmpty = false,
            bool checkGwMax = false, bool checkSheetPx = false, bool checkPlanPx = false, bool checkAllToRefObjYes = false)
        {
            planValues retVal = new planValues();

            try
            {

              // With returnError set, the search is narrowed to project definitions, and only the
              // first scheme returned is looked at below.
              if (returnError)
                {
                    searchOnlyInProjectDefinitions = true;
                    searchOnlyInExternalDefinitions = false;
                }


                List<planValues> planValuesList = fktGetPlanValuesList(dbConnect, AufGwID, searchOnlyInProjectDefinitions, searchOnlyInExternalDefinitions);

                if (returnError)
                {
                    // Only planValuesList[0] is used here. If its structure regex does not match,
                    // or splitting fails, retVal is still set to that scheme and fktFillPlanParts
                    // gets the raw plan number. If splitting succeeds, fktCheckPlanParts runs
                    // instead.
                    if (planValuesList.Count > 0) 
                    {
                        bool planNrOK = false;

                        string structureRegex = planValuesList[0].eeStuctureRegex;
                        if (Regex.IsMatch(planNumber, structureRegex))
                        {
                            retVal = planValuesList[0];

                            planNrOK = fktAddPlanParts(ref retVal, planNumber);
                        }


                        if (!planNrOK)
                        {
                            retVal = planValuesList[0];

                            fktFillPlanParts(dbConnect, ref retVal, planNumber, AufGwID.ToString());
                        }
                        else 
                        {
                            //hier verschiene Checks
                            fktCheckPlanParts(dbConnect, ref retVal, AufGwID.ToString());
                        }

                    }
                }
                else
                {
                    // The first scheme, in the order the query returns them, whose structure regex
                    // matches and whose split succeeds is the one returned.
                    for (int iLoop = 0; iLoop < planValuesList.Count; iLoop++)
                    {
                        string structureRegex = planValuesList[iLoop].eeStuctureRegex;

                        if (Regex.IsMatch(planNumber, structureRegex))
                        {
                            retVal = planValuesList[iLoop];

                            bool planNrOK = fktAddPlanParts(ref retVal, planNumber);
                            if (planNrOK) break;

                            // Resets the result so a scheme whose structure matched but whose
                            // split failed is not returned if no later scheme succeeds.
                            retVal = new planValues();
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                setPlanEvent(null, "fktTestPlanNumber", ex.Message);
            }

            // When nothing matched and the caller asked for it, the plain scheme for AufGwID is
            // returned instead of an empty result.
            if (returnAufGwIfEmpty && retVal._getPlanValues().Count == 0)
            {
                retVal = fktGetPlanValues(dbConnect, AufGwID);
            }


            return retVal;
        }


        public List<planValues> fktGetPlanValuesList(object aufGwID , bool onlyProjectPlanValues = false , bool onlyExternalPlanValues = false)
        {
            return fktGetPlanValuesList(zInsSqlCon, aufGwID, onlyProjectPlanValues, onlyExternalPlanValues);
        }


        public static List<planValues> fktGetPlanValuesList(dynamic dbConnect, object aufGwID, bool onlyProjectPlanValues = false, bool onlyExternalPlanValues = false)
        {
            List<planValues> retVal = new List<planValues>();

            try
            {
              string SQLString = "SELECT ID_PNStr,AufGw_ID,istExtern,tblPNStr.Firma_ID,Bezeichnung, tblAuftr.AuftragNr, tblGwerk.GewerkeNr " +
                                                                   " FROM tblPNStr " +
                                                                   " left outer join tblAuftrGwerk on ID_AufGw = AufGw_ID " +
                                                                   " left outer join tblAuftr on ID_Auftr = Auftr_ID " +
                                                                   " left outer join tblGwerk on ID_Gwerk = Gwerk_ID ";
                string Strng = "";

                // fktGetIntEntry yields 0 for a missing or non-positive ID, and then no AufGw
                // filter is added, so schemes from every AufGw are loaded. Only the integer it
                // returns is placed into the SQL text.
                if (fktGetIntEntry(aufGwID, 0) > 0) Strng = " where AufGw_ID = " + fktGetIntEntry(aufGwID, 0).ToString();

                // If both flags are true, the project filter (istExtern = 0) wins and the external
                // flag is ignored.
                if (onlyProjectPlanValues)
                {
                    if (Strng.Length < 1)
                    {
                        Strng = " where istExtern = 0";
                    }
                    else
                    {
                        Strng = Strng + " and istExtern = 0";
                    }
                }
                else if (onlyExternalPlanValues)
                {
                    if (Strng.Length < 1)
                    {
                        Strng = " where istExtern = 1";
                    }
                    else
                    {
                        Strng = Strng + " and istExtern = 1";
                    }

                }

                SQLString = SQLString + Strng;


                DataTable tblPN = dbConnect.zFktGetDataFromSQL(SQLString);

                string IDs = zClassCheckValues.fktGetInIDsFromRows(tblPN.Select(), "ID_PNStr", true);

                // All entry rows for the loaded schemes are fetched in one query, then split per
                // scheme in memory by the Select below.
                DataTable tblPNE = dbConnect.zFktGetDataFromSQL("Select * from tblPNEin where PNStr_ID in (" + IDs + ")");


                for (int iLoop = 0; iLoop < tblPN.Rows.Count; iLoop++)
                {
                    DataRow[] rowPNE = tblPNE.Select("PNStr_ID = " + tblPN.Rows[iLoop]["ID_PNStr"]?.ToString());

                    planValues newValue = fktGetPlanValues(rowPNE);

                    // The joined AuftragNr and GewerkeNr become the Project and ProjectKat
                    // definition texts of each scheme.
                    newValue._setDefinitionText(planDefinitions.Project, fktGetStringEntry(tblPN.Rows[iLoop]["AuftragNr"],true), planWsKatTyp.Empty);
                    newValue._setDefinitionText(planDefinitions.ProjectKat, fktGetStringEntry(tblPN.Rows[iLoop]["GewerkeNr"],true), planWsKatTyp.Empty);

                    // Keeps the scheme's own AufGw_ID, which can differ from the requested one
                    // when no filter was applied.
                    newValue.eeDefinitionAufGw = tblPN.Rows[iLoop]["AufGw_ID"];

                    retVal.Add(newValue);
                }

            }
            catch (Exception ex)
            {
                setPlanEvent(null, "fktGetPlanValuesList", ex.Message);
            }

            return retVal;
        }



        /// <summary>
        /// Splits the extracted text into the scheme's entries from left to right. Each plan entry
        /// takes entryLength characters, and a splitter takes as many characters as its stored
        /// text. For example, with the extract "AB-12" and entries of length 2, the splitter "-"
        /// and length 2, the parts are "AB" (0..2), "-" (2..3) and "12" (3..5). Entries after the
        /// end of the text keep their previous entryText.
        /// </summary>
        public static bool fktAddPlanParts(ref planValues planValues, string planNumber)
        {
            bool retVal = false;

            try
            {
                // Match.Value is an empty string when the extract regex finds nothing, which
                // leaves the result false.
                string Testnummer = System.Text.RegularExpressions.Regex.Match(planNumber, planValues.eeExtractRegex).Value;

                if (Testnummer != null && Testnummer != "")
                {
                    int strIndex = 0;

                    for (int iLoop = 0; iLoop < planValues.Count; iLoop++)
                    {
                        if (planValues[iLoop].isPlanEntry)
                        {
                            int strngLength = planValues[iLoop].entryLength;

                            if (planValues[iLoop].entryDefinition == planDefinitions.Splitter) { strngLength = planValues[iLoop].entryText.Length; }

                            // A Substring that runs past the end of the text throws. The catch
                            // below logs this and returns false, and entries written before that
                            // point stay changed.
                            if (strIndex < Testnummer.Length)
                            {
                                string Strng = Testnummer.Substring(strIndex, strngLength);
                                strIndex = strIndex + strngLength;

                                planValues[iLoop].entryText = Strng;
                            }
                        }
                    }
                    // The result is true once the extract is non-empty, even if the text ran out
                    // before every entry was filled.
                    retVal = true;
                }
            }
            catch (Exception ex)
            {
                setPlanEvent(null,  "fktAddPlanParts", ex.Message);
            }

            return retVal;
        }



        public string fktSearchPlanNumber(string planNumber, object AufGwID = null, bool searchOnlyInProjectDefinitions = false, bool searchOnlyInExternalDefinitions = false)
        {
            return fktSearchPlanNumber(zInsSqlCon, planNumber, AufGwID, searchOnlyInProjectDefinitions, searchOnlyInExternalDefinitions);
        }



        /// <summary>
        /// Returns the extracted substring, not the whole input. It prefers the first scheme whose
        /// extract regex finds text and whose structure regex matches the full number. If no scheme
        /// does, it falls back to the first non-empty extract, and returns "" when nothing is
        /// found.
        /// </summary>
        public static string fktSearchPlanNumber(dynamic dbConnect, string planNumber, object AufGwID = null, bool searchOnlyInProjectDefinitions = false, bool searchOnlyInExternalDefinitions = false)
        {
            string retVal = "";

            try
            {
                List<planValues> planValuesList = fktGetPlanValuesList(dbConnect, AufGwID, searchOnlyInProjectDefinitions, searchOnlyInExternalDefinitions);

                List<string> foundItems = new List<string>();


                for (int iLoop = 0; iLoop < planValuesList.Count; iLoop++)
                {
                    string extractRegex = planValuesList[iLoop].eeExtractRegex;
                    string structureRegex = planValuesList[iLoop].eeStuctureRegex;

                    if (Regex.IsMatch(planNumber, extractRegex))
                    {

                        string eeExtract = System.Text.RegularExpressions.Regex.Match(planNumber, extractRegex).Value;
                        if (eeExtract != "" && Regex.IsMatch(planNumber, structureRegex))
                        {
                            retVal = eeExtract;
                            break;
                        }
                        else if (eeExtract != "")
                        {
                            // Extracts whose structure check failed are kept as fallbacks in
                            // scheme order. They are used only if no scheme matches both regexes.
                            foundItems.Add(eeExtract);
                        }
                    }
                }

                if (retVal == "" && foundItems.Count > 0) retVal = foundItems[0];

            }
            catch (Exception ex)
            {
                setPlanEvent(null, "fktSearchPlanNumber", ex.Message);
            }

            return retVal;
        }


    }
}
