/*
 * Splits an entered plan number into its configured parts and validates each part, writing the cut
 * text and any error messages back into the planValues entries. A first pass cuts the number into
 * segments at each Splitter entry's text, in list order. A second pass walks the plan entries
 * again: it slices the current segment into fixed-length parts using a running offset, and moves
 * to the next segment at each Splitter. Full-length parts are checked against a regex and,
 * depending on their type, against stored data through dbConnect and AufGwId. Characters left over
 * are appended to the preceding part and flagged as too long.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text.RegularExpressions;


namespace zClassPlanNr
{
    public partial class ClassPlanNumber : IDisposable
    {

        /// <summary>
        /// Returns nothing; problems are reported only through each entry's errorMessage and, for
        /// exceptions, through setPlanEvent. The segment index in the second pass advances once per
        /// Splitter plan entry, so the parts between two Splitter entries are read from the same
        /// segment.
        /// </summary>
        private static void fktFillPlanParts(dynamic dbConnect, ref planValues planValues, string planNumber, string AufGwId)
        {
            try
            {


                // Holds the segments of the plan number between separators, in order.
                List<string> planValueList = new List<string>();
                string PlanNo = planNumber;

                for (int x = 0; x < planValues.Count; x++)
                {
                    // Each separator is searched only in the text after the previous match, so
                    // separators are matched left to right. A separator that is not found adds no
                    // segment and leaves PlanNo unchanged. Example: 'AB-12/X' with separators '-'
                    // then '/' gives 'AB', then '12', and 'X' is added after the loop.
                    if (planValues[x].entryDefinition == planDefinitions.Splitter)
                    {
                        string strIn = planValues[x].entryText;
                        int iStart = PlanNo.IndexOf(strIn);
                        if (iStart > -1)
                        {
                            string strVorTeil = PlanNo.Substring(0, iStart);
                            int iStartRest = iStart + strIn.Length;
                            PlanNo = PlanNo.Substring(iStartRest);
                            planValueList.Add(strVorTeil);
                        }
                    }
                }
                // The text after the last separator found becomes the final segment. If that text
                // is empty, for example when the number ends with a separator, no segment is
                // added.
                if (!String.IsNullOrEmpty(PlanNo)) planValueList.Add(PlanNo);

                // iTil is where the next part starts within the current segment and iFrom is where
                // that part ends. idx is the current segment, and lastPart is the last part filled
                // in it, or -1 when there is none.
                int iFrom = 0;
                int idx = 0;
                int iTil = 0;
                int lastPart = -1;

                for (int x = 0; x < planValues.Count; x++)
                {
                    if (planValues[x].isPlanEntry)
                    {
                        // Joins several messages for the same entry with '; ', so the first
                        // message gets no leading separator.
                        string strTrenner = string.Empty;
                        if (planValues[x].entryDefinition == planDefinitions.Splitter)
                        {
                            // Any text in the segment beyond the parts consumed so far belongs to
                            // no part. It is appended to the entry before the separator and
                            // reported as too long.
                            string restString = planValueList.Count > idx && planValueList[idx].Length > iTil ? planValueList[idx].Substring(iTil) : String.Empty;
                            if (restString != "")
                            {
                                planValues[x - 1].entryText += restString;
                                planValues[x - 1].errorMessage += strTrenner + planValues[x - 1].entryName + " zu lang";
                            }
                            // Moves to the next segment and restarts the offsets for the parts
                            // that follow the separator.
                            idx++;
                            iFrom = 0;
                            iTil = 0;
                            lastPart = -1;
                        }
                        else
                        {
                            if (planValueList.Count > idx)
                            {
                                int iLen = planValues[x].entryLength;
                                lastPart = x;

                                iFrom += iLen;
                                // Takes iLen characters at iTil when the segment reaches the
                                // part's end; otherwise it takes whatever remains from iTil, or an
                                // empty string when the segment is already used up. Example:
                                // segment 'AB12X' with parts of length 2 and 2 yields 'AB' (iFrom
                                // 2) and '12' (iFrom 4), leaving 'X' as surplus; with segment
                                // 'AB1' the second part gets only '1'.
                                string newText = planValueList[idx].Length > iFrom ? planValueList[idx].Substring(iTil, iLen) : planValueList[idx].Length > iTil ? planValueList[idx].Substring(iTil) : String.Empty;
                                // The offset advances by the full part length even when fewer
                                // characters were available, so any later parts in the same
                                // segment get empty text and are reported as too short.
                                iTil += iLen;
                                planValues[x].entryText = newText;
                                // Format and database checks run only on parts of full length;
                                // shorter parts only get the too-short message and longer input is
                                // caught at the next separator or after the last part.
                                if (newText.Length == iLen)
                                {
                                    planDefinitions typeForCheck = planValues[x].entryDefinition;
                                    // The length quantifier binds to the last atom of entryRegex;
                                    // for example, [0-9] with length 3 becomes [0-9]{3}. IsMatch
                                    // is not anchored, so the pattern may match anywhere in
                                    // newText.
                                    string planRegEx = planValues[x].entryRegex + "{" + planValues[x].entryLength.ToString() + "}";
                                    if (!Regex.IsMatch(newText, planRegEx))
                                    {
                                        planValues[x].errorMessage += strTrenner + planValues[x].entryName + " Format fehlerhaft";
                                        strTrenner = @"; ";
                                    }
                                    // Each part type has its own lookup, and every lookup except
                                    // BimGwerk is passed AufGwId. A failed lookup adds its message
                                    // after any format message.
                                    if (typeForCheck == planDefinitions.BauGr)
                                    {
                                        if (!CheckAufGwBauGr(dbConnect, newText, AufGwId))
                                        {
                                            planValues[x].errorMessage += strTrenner + planValues[x].entryName + " nicht angelegt";
                                            strTrenner = @"; ";
                                        }
                                    }
                                    else if (typeForCheck == planDefinitions.DcArt)
                                    {
                                        if (!fktIsAufGwDcArt(dbConnect, newText, AufGwId))
                                        {
                                            planValues[x].errorMessage += strTrenner + planValues[x].entryName + " nicht angelegt";
                                            strTrenner = @"; ";
                                        }
                                    }
                                    else if (typeForCheck == planDefinitions.BimGwerk)
                                    {
                                        if (!fktIsBimGwerk(dbConnect, newText))
                                        {
                                            planValues[x].errorMessage += strTrenner + planValues[x].entryName + " nicht angelegt";
                                            strTrenner = @"; ";
                                        }
                                    }
                                    else if (typeForCheck == planDefinitions.Cube)
                                    {
                                        if (!fktIsAufGwCube(dbConnect, newText, AufGwId))
                                        {
                                            planValues[x].errorMessage += strTrenner + planValues[x].entryName + " nicht angelegt";
                                            strTrenner = @"; ";
                                        }
                                    }
                                    else if (typeForCheck == planDefinitions.Project)
                                    {
                                        if (!fktIsAufGwAuftrag(dbConnect, newText, AufGwId))
                                        {
                                            planValues[x].errorMessage += strTrenner + planValues[x].entryName + " passt nicht";
                                            strTrenner = @"; ";
                                        }
                                    }
                                    else if (typeForCheck == planDefinitions.ProjectKat)
                                    {
                                        if (!CheckAufGwGwerk(dbConnect, newText, AufGwId))
                                        {
                                            planValues[x].errorMessage += strTrenner + planValues[x].entryName + " passt nicht";
                                            strTrenner = @"; ";
                                        }
                                    }
                                    else if (typeForCheck == planDefinitions.Hierarchy)
                                    {
                                        if (!fktIsAufGwHierarchy(dbConnect, newText, AufGwId, planValues[x].entryHiearchyTypId, planValues[x].entryHiearchyLevel))
                                        {
                                            planValues[x].errorMessage += strTrenner + planValues[x].entryName + " nicht angelegt";
                                            strTrenner = @"; ";
                                        }
                                    }
                                    else if (typeForCheck == planDefinitions.DCCA1)
                                    {
                                        if (!fktIsAufGwDCCA1(dbConnect, newText, AufGwId))
                                        {
                                            planValues[x].errorMessage += strTrenner + planValues[x].entryName + " nicht angelegt/erlaubt";
                                            strTrenner = @"; ";
                                        }
                                    }
                                    else if (typeForCheck == planDefinitions.DCCA2)
                                    {
                                        if (!fktIsAufGwDCCA2(dbConnect, newText, AufGwId))
                                        {
                                            planValues[x].errorMessage += strTrenner + planValues[x].entryName + " nicht angelegt/erlaubt";
                                            strTrenner = @"; ";
                                        }
                                    }
                                    else if (typeForCheck == planDefinitions.DCCA3)
                                    {
                                        // übergeben: DCCA2, DCCA3
                                        string strCcA2 = planValues.getValue(planDefinitions.DCCA2, planWsKatTyp.Empty, 0, 0).entryValue;

                                        // The DCCA3 lookup depends on the entryValue of the DCCA2
                                        // entry read from planValues. This method writes only
                                        // entryText, so that value is not the text cut in this
                                        // pass.
                                        if (!fktIsAufGwDCCA3(dbConnect, newText, strCcA2, AufGwId))
                                        {
                                            planValues[x].errorMessage += strTrenner + planValues[x].entryName + " nicht angelegt/erlaubt";
                                            strTrenner = @"; ";
                                        }
                                    }
                                    else if (typeForCheck == planDefinitions.DCCN1)
                                    {
                                        // übergeben: DCCA2, DCCA3, DCCN1
                                        string strCcA2 = planValues.getValue(planDefinitions.DCCA2, planWsKatTyp.Empty, 0, 0).entryValue;
                                        string strCcA3 = planValues.getValue(planDefinitions.DCCA3, planWsKatTyp.Empty, 0, 0).entryValue;

                                        // DCCN1 is checked together with the DCCA2 and DCCA3
                                        // entryValues, which are read the same way as for DCCA3.
                                        if (!IsDccN1LinkedToOrder(dbConnect, newText, strCcA2, strCcA3, AufGwId))
                                        {
                                            planValues[x].errorMessage += strTrenner + planValues[x].entryName + " nicht angelegt/erlaubt";
                                            strTrenner = @"; ";
                                        }
                                    }
                                    else if (typeForCheck == planDefinitions.DCCA4)
                                    {
                                        // DCCA4 is checked against the DCCA2, DCCA3 and DCCN1
                                        // entryValues together.
                                        string strCcA2 = planValues.getValue(planDefinitions.DCCA2, planWsKatTyp.Empty, 0, 0).entryValue;
                                        string strCcA3 = planValues.getValue(planDefinitions.DCCA3, planWsKatTyp.Empty, 0, 0).entryValue;
                                        string strCcN1 = planValues.getValue(planDefinitions.DCCN1, planWsKatTyp.Empty, 0, 0).entryValue;
                                        if (!CheckAufGwDccA4(dbConnect, newText, strCcA2, strCcA3, strCcN1, AufGwId))
                                        {
                                            planValues[x].errorMessage += strTrenner + planValues[x].entryName + " nicht angelegt/erlaubt";
                                            strTrenner = @"; ";
                                        }
                                    }
                                }
                                else if (newText.Length < iLen)
                                {
                                    // A short part replaces, rather than extends, any existing
                                    // message, and its format and lookup checks are skipped.
                                    planValues[x].errorMessage = planValues[x].entryName + " zu kurz";
                                }
                            }
                            else
                            {
                                // No segment is left for this part, for example when fewer
                                // separators were found in the number than the definition has. Any
                                // earlier message for the entry is replaced.
                                planValues[x].errorMessage = planValues[x].entryName + " fehlt";
                            }
                        }
                    }
                }
                // Text left in the final segment after its last part is too much as well.
                if (lastPart > -1 && planValueList.Count > idx && planValueList[idx].Length > iTil)
                {
                    // Example: with the single segment 'AB12X' and parts of length 2 and 2, 'X' is
                    // appended so the second part reads '12X'. Because lastPart is -1 right after
                    // a separator, nothing is added here when the entry list ends with a
                    // separator.
                    planValues[lastPart].entryText += planValueList[idx].Substring(iTil);
                    planValues[lastPart].errorMessage += planValues[lastPart].entryName + " zu lang";
                }
            }
            catch (Exception ex)
            {
                // Any exception stops the processing. Entries already handled keep their text and
                // messages, and only the exception message is passed on, together with the method
                // name.
                setPlanEvent(null, "fktFillPlanParts", ex.Message);
            }
        }
    }
}
