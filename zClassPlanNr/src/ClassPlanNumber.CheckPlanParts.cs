/*
 * Checks every plan-number part flagged as a plan entry in planValues, first against a regex built
 * from its pattern and length, then against a database lookup chosen by its definition kind for
 * the given order id. Failures are appended as German text to that entry's errorMessage rather
 * than returned. The DCCA3, DCCN1 and DCCA4 checks read earlier DCC parts from the same
 * collection, so those parts are checked as a chain. Any exception stops the remaining checks and
 * is reported through setPlanEvent.
 */
using System;
using System.Text.RegularExpressions;
using zClassChkVals;

namespace zClassPlanNr
{
    public partial class ClassPlanNumber:IDisposable
    {
        /// <summary>
        /// Changes only the errorMessage fields of the entries and does not clear earlier text, so
        /// callers read results from planValues after the call.
        /// </summary>
        private static void fktCheckPlanParts(dynamic dbConnect, ref planValues planValues, string AufGwId)
        {
            try
            {
                // A non-numeric AufGwId throws here, before any entry is checked, and ends in the
                // catch block; the converted value is not used further in this method.
                int iAuftrId = Convert.ToInt32(AufGwId);
                // Entries without isPlanEntry are skipped entirely and keep whatever errorMessage
                // they already had.
                for (int i = 0; i < planValues.Count; i++)
                {
                    if (planValues[i].isPlanEntry)
                    {
                        // Separator for this entry's own messages: empty before its first failure
                        // and "; " after it, giving text such as "X Format fehlerhaft; X nicht
                        // angelegt".
                        string sMsg = "";
                        planDefinitions plDef = planValues[i].entryDefinition;
                        string chkStr = planValues[i].entryValue;
                        // The length becomes a quantifier on the last element of entryRegex, e.g.
                        // "[0-9]" with length 4 gives "[0-9]{4}", which matches "2024". A null
                        // entryValue makes Regex.IsMatch throw and ends the whole loop.
                        string rgEx = planValues[i].entryRegex + "{" + planValues[i].entryLength.ToString() + "}";
                        if (!Regex.IsMatch(chkStr, rgEx))
                        {
                            planValues[i].errorMessage += sMsg + planValues[i].entryName + " Format fehlerhaft";
                            sMsg = "; ";
                        }
                        // The database check runs even when the format check failed, so one entry
                        // can collect two messages.
                        if (plDef == planDefinitions.BauGr)
                        {
                            if (!CheckAufGwBauGr(dbConnect, chkStr, AufGwId))
                            {
                                planValues[i].errorMessage += sMsg + planValues[i].entryName + " nicht angelegt";
                                sMsg = "; ";
                            }
                        }
                        else if (plDef == planDefinitions.DcArt)
                        {
                            if (!fktIsAufGwDcArt(dbConnect, chkStr, AufGwId))
                            {
                                planValues[i].errorMessage += sMsg + planValues[i].entryName + " nicht angelegt";
                                sMsg = "; ";
                            }
                        }
                        else if (plDef == planDefinitions.BimGwerk)
                        {
                            if (!fktIsBimGwerk(dbConnect, chkStr))
                            {
                                planValues[i].errorMessage += sMsg + planValues[i].entryName + " nicht angelegt";
                                sMsg = "; ";
                            }
                        }
                        else if (plDef == planDefinitions.Cube)
                        {
                            if (!fktIsAufGwCube(dbConnect, chkStr, AufGwId))
                            {
                                planValues[i].errorMessage += sMsg + planValues[i].entryName + " nicht angelegt";
                                sMsg = "; ";
                            }
                        }
                        else if (plDef == planDefinitions.Project)
                        {
                            // Project and ProjectKat report "passt nicht" (does not match the
                            // order) instead of "nicht angelegt" (not created).
                            if (!fktIsAufGwAuftrag(dbConnect, chkStr, AufGwId))
                            {
                                planValues[i].errorMessage += sMsg + planValues[i].entryName + " passt nicht";
                                sMsg = "; ";
                            }
                        }
                        else if (plDef == planDefinitions.ProjectKat)
                        {
                            if (!CheckAufGwGwerk(dbConnect, chkStr, AufGwId))
                            {
                                planValues[i].errorMessage += sMsg + planValues[i].entryName + " passt nicht";
                                sMsg = "; ";
                            }
                        }
                        else if (plDef == planDefinitions.Hierarchy)
                        {
                            // The entry's own hierarchy type id and level are passed, so each
                            // hierarchy part is checked at its own level.
                            if (!fktIsAufGwHierarchy(dbConnect, chkStr, AufGwId, planValues[i].entryHiearchyTypId, planValues[i].entryHiearchyLevel))
                            {
                                planValues[i].errorMessage += sMsg + planValues[i].entryName + " nicht angelegt";
                                sMsg = "; ";
                            }
                        }
                        else if (plDef == planDefinitions.DCCA1)
                        {
                            // DCCA1 and DCCA2 are checked against the order alone, without other
                            // parts.
                            if (!fktIsAufGwDCCA1(dbConnect, chkStr, AufGwId))
                            {
                                planValues[i].errorMessage += sMsg + planValues[i].entryName + " nicht angelegt/erlaubt";
                                sMsg = "; ";
                            }
                        }
                        else if (plDef == planDefinitions.DCCA2)
                        {
                            if (!fktIsAufGwDCCA2(dbConnect, chkStr, AufGwId))
                            {
                                planValues[i].errorMessage += sMsg + planValues[i].entryName + " nicht angelegt/erlaubt";
                                sMsg = "; ";
                            }
                        }
                        else if (plDef == planDefinitions.DCCA3)
                        {
                            // The DCCA2 value is looked up in the same collection and passed
                            // along, so DCCA3 is accepted only in combination with that DCCA2
                            // value.
                            string DCCA2Str = planValues.getValue(planDefinitions.DCCA2, planWsKatTyp.Empty, 0, 0).entryValue;
                            if (!fktIsAufGwDCCA3(dbConnect, chkStr, DCCA2Str, AufGwId))
                            {
                                planValues[i].errorMessage += sMsg + planValues[i].entryName + " nicht angelegt/erlaubt";
                                sMsg = "; ";
                            }
                        }
                        else if (plDef == planDefinitions.DCCN1)
                        {
                            // DCCN1 depends on both DCCA2 and DCCA3, continuing the chain one
                            // level deeper.
                            string DCCA2Str = planValues.getValue(planDefinitions.DCCA2, planWsKatTyp.Empty, 0, 0).entryValue;
                            string DCCA3Str = planValues.getValue(planDefinitions.DCCA3, planWsKatTyp.Empty, 0, 0).entryValue;
                            if (!IsDccN1LinkedToOrder(dbConnect, chkStr, DCCA2Str, DCCA3Str, AufGwId))
                            {
                                planValues[i].errorMessage += sMsg + planValues[i].entryName + " nicht angelegt/erlaubt";
                                sMsg = "; ";
                            }
                        }
                        else if (plDef == planDefinitions.DCCA4)
                        {
                            // DCCA4 is checked against the whole chain DCCA2, DCCA3 and DCCN1 read
                            // from the same collection.
                            string DCCA2Str = planValues.getValue(planDefinitions.DCCA2, planWsKatTyp.Empty, 0, 0).entryValue;
                            string DCCA3Str = planValues.getValue(planDefinitions.DCCA3, planWsKatTyp.Empty, 0, 0).entryValue;
                            string DCCN1Str = planValues.getValue(planDefinitions.DCCN1, planWsKatTyp.Empty, 0, 0).entryValue;
                            if (!CheckAufGwDccA4(dbConnect, chkStr, DCCA2Str, DCCA3Str, DCCN1Str, AufGwId))
                            {
                                planValues[i].errorMessage += sMsg + planValues[i].entryName + " nicht angelegt/erlaubt";
                                sMsg = "; ";
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Messages already appended stay in place; entries after the failing one remain
                // unchecked, and the caller gets no exception.
                setPlanEvent(null, "fktCheckPlanParts", ex.Message);
            }
        }
    }
}
