/*
 * Builds a DataSet of lookup tables for the entries in a plan definition, one table per entry, and
 * a companion method forwards number generation to an overload. For each entry the definition
 * picks an SQL query, which runs through the connection object's zFktGetDataFromSQL via dynamic
 * dispatch. The result is renamed to the definition plus an optional key suffix. Revision entries
 * are generated in memory instead of queried. If any DCC entry is present, the missing DCC tables
 * are loaded too and matching entries are appended to the caller's planVal. Hierarchy type IDs
 * gathered along the way drive a final association query.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Security.Cryptography;
using static zClassPlanNr.ClassPlanNumber;

namespace zClassPlanNr
{
    public partial class ClassPlanNumber : IDisposable
    {
        /// <summary>
        /// dbConnect must expose zFktGetDataFromSQL(string) returning a DataTable, since it is
        /// called dynamically. webNames switches hierarchy table keys from type IDs to type names,
        /// and RevisionCount sets how many revision rows are generated. planVal is mutated when DCC
        /// entries are appended.
        /// </summary>
        public static DataSet fktGetPlanData(object dbConnect, planValues planVal, bool webNames, int RevisionCount =20)
        {
            int hiLevel;
            int htID;
            var Data = new DataSet();
            // först ta fram definitionSet
            var defAufGw = planVal.eeDefinitionAufGw;
            // Flags record which DCC definitions occur in planVal, so that the later block loads
            // only the missing ones.
            var protDCCA1 = false;
            var protDCCA2 = false;
            var protDCCA3 = false;
            var protDCCN1 = false;
            var protDCCA4 = false;
            // Distinct hierarchy type IDs, boxed as objects; Contains still compares boxed ints by
            // value.
            var HiTyArt = new List<object>();
            // loopTo is fixed before the loop starts, so only the entries present on entry are
            // visited.
            for (int iEntry = 0, loopTo = planVal.Count - 1; iEntry <= loopTo; iEntry++)
            {
                var pVal = planVal[iEntry];
                // An empty strSQL means no query runs for this entry; the Revision branch relies
                // on this because it builds its table itself.
                string strSQL = "";
                // Suffix for the table name, so that several WebStatus or Hierarchy entries with
                // different settings get separate tables.
                string strKey = "";
                if (pVal.entryDefinition == planDefinitions.BauGr)
                {
                    // Every lookup query aliases its columns to Nummer and Bezeichnung, so all
                    // tables share the same column names; defAufGw is concatenated into the SQL
                    // text.
                    strSQL = "SELECT Nr as Nummer,Bezeichnung FROM tblBauGr where AufGw_ID = " + (defAufGw + " order by Nr ");
                }
                else if (pVal.entryDefinition == planDefinitions.DcArt)
                {
                    strSQL = "SELECT Nr as Nummer,Bezeichnung FROM tblDcArt where AufGw_ID = " + (defAufGw + " order by Nr ");
                }
                else if (pVal.entryDefinition == planDefinitions.BimGwerk)
                {
                    strSQL = "SELECT ID_BGwrk as Nummer,Bezeichnung FROM tblBimGwerk order by ID_BGwrk ";
                }
                else if (pVal.entryDefinition == planDefinitions.Cube)
                {
                    strSQL = "SELECT Nr as Nummer,Bezeichnung FROM tblCuben where AufGw_ID = " + (defAufGw + " order by Nr ");
                }
                else if (pVal.entryDefinition == planDefinitions.HobBaAbs)
                {
                    // Bezeichnung joins Codetext and Bez with " - ", e.g. Codetext "B1" and Bez
                    // "Nord" give "B1 - Nord".
                    strSQL = "SELECT tbl.Nr as Nummer,tbl.Codetext + ' - ' + tbl.Bez as Bezeichnung " + " FROM tblHobBaAbs tbl " + " left outer join tblHobBaute on ID_Hbaut = Hbaut_ID " + " where AufGw_ID = " + (defAufGw + " order by tbl.Nr ");
                }
                else if (pVal.entryDefinition == planDefinitions.HobBaute)
                {
                    strSQL = "SELECT tbl.Nr as Nummer,tbl.Codetext + ' - ' + tbl.Bez as Bezeichnung " + " FROM tblHobBaute tbl " + " where AufGw_ID = " + (defAufGw + " order by tbl.Nr ");
                }
                else if (pVal.entryDefinition == planDefinitions.HobEtage)
                {
                    strSQL = "SELECT tbl.Nr as Nummer,tbl.Codetext + ' - ' + tbl.Bez as Bezeichnung " + " FROM tblHobEtage tbl " + " left outer join tblHobBaAbs on ID_HBaAb = HBaAb_ID " + " left outer join tblHobBaute on ID_Hbaut = Hbaut_ID " + " where AufGw_ID = " + (defAufGw + " order by tbl.Nr ");
                }
                else if (pVal.entryDefinition == planDefinitions.HobFlche)
                {
                    strSQL = "SELECT tbl.Nr as Nummer,tbl.Codetext + ' - ' + tbl.Bez as Bezeichnung" + " FROM tblHobFlche tbl" + " where AufGw_ID = " + (defAufGw + " order by tbl.Nr ");
                }
                else if (pVal.entryDefinition == planDefinitions.HobNutzE)
                {
                    strSQL = "SELECT tbl.Nr as Nummer,tbl.Codetext + ' - ' + tbl.Bez as Bezeichnung " + " FROM tblHobNutzE tbl " + " left outer join tblHobEtage on ID_HEtag = HEtag_ID " + " left outer join tblHobBaAbs on ID_HBaAb = HBaAb_ID " + " left outer join tblHobBaute on ID_Hbaut = Hbaut_ID " + " where AufGw_ID = " + (defAufGw + " order by tbl.Nr ");
                }
                else if (pVal.entryDefinition == planDefinitions.HobRaume)
                {
                    strSQL = "SELECT tbl.Nr as Nummer,tbl.Codetext + ' - ' + tbl.Bez as Bezeichnung" + " FROM tblHobRaume tbl" + " where AufGw_ID = " + (defAufGw + " order by tbl.Nr ");
                }
                else if (pVal.entryDefinition == planDefinitions.Revision)
                {
                    // Table named by the definition alone with no key, holding RevisionCount rows.
                    var newTable = new DataTable(pVal.entryDefinition.ToString());
                    newTable.Columns.Add("Nummer");
                    newTable.Columns.Add("Bezeichnung");
                    // Worked example: with a regex containing "A" and no first revision char, i=0
                    // gives "A" and i=2 gives "C". With a first char set, i=0 gives that char and
                    // i=1 gives "A". With "0", the values run 0, 1, 2, or first char, 0, 1.
                    for (int i = 0; i < RevisionCount; i++)
                    {
                        string rev = "";
                        string reg = pVal.entryRegex;
                        var count = pVal.entryLength;
                        // PadLeft needs a width, so a length below 1 is treated as 1.
                        if (count < 1)
                            count = 1;
                        var emC = pVal.entryFirstRevisionChar == null ? "" : pVal.entryFirstRevisionChar.ToString();
                        // "0" is tested before "A", and "A" before "a". If the regex contains none
                        // of them, rev stays empty and is padded entirely with the empty char.
                        if (reg.Contains("0"))
                        {
                            if (emC != "")
                                rev = i == 0 ? emC : (i - 1).ToString();
                            else
                                rev = i.ToString();
                        }
                        else if (reg.Contains("A"))
                        {
                            if (emC != "")
                                rev = i == 0 ? emC : Convert.ToChar(65 + (i - 1)).ToString();
                            else
                                rev = Convert.ToChar(65 + i).ToString();
                        }
                        else if (reg.Contains("a"))
                        {
                            if (emC != "")
                                rev = i == 0 ? emC : Convert.ToChar(97 + (i - 1)).ToString();
                            else
                                rev = Convert.ToChar(97 + i).ToString();
                        }
                        // PadLeft only lengthens, e.g. "5" with width 2 and '0' becomes "05";
                        // values already at or above the width are kept whole.
                        rev = rev.PadLeft(count, Convert.ToChar(pVal.entryEmptyChar));
                        DataRow newrow = newTable.NewRow();
                        newrow["Nummer"] = rev;
                        // The same revision text serves as both number and description.
                        newrow["Bezeichnung"] = rev;
                        newTable.Rows.Add(newrow);
                    }
                    Data.Tables.Add(newTable);
                }
                else if (pVal.entryDefinition == planDefinitions.WebStatus)
                {
                    var katID = pVal.entryWebStatusKatId;
                    strSQL = "SELECT Nr as Nummer,[Text] as Bezeichnung " +
                                " FROM tblWebStatu " +
                                " where AufGw_ID = " + defAufGw +  
                                " and WSKat_ID = " + katID +
                                " order by Nr ";
                    // Gives table names such as "WebStatus|" followed by the entry's web status
                    // type.
                    strKey = "|" + pVal.entryWebStatusTyp;
                }
                else if (pVal.entryDefinition == planDefinitions.Hierarchy)
                {
                    htID = pVal.entryHiearchyTypId;
                    // Collected for the association query after the loop; duplicates are skipped.
                    if (!HiTyArt.Contains(htID))
                        HiTyArt.Add(htID);
                    hiLevel = pVal.entryHiearchyLevel;
                    // Loads one level of one hierarchy type, sorted by Sort, with its ID and
                    // parent ID so rows can be linked across levels.
                    strSQL = "SELECT Nummer, Bezeichnung, ID_PNHir, PNHir_ID_parent as Parent_ID, [Level], Sort FROM tblPNHir " + " left outer join tblPNHTy on ID_PNHTy = PNHTy_ID " + " where AufGw_ID = " + defAufGw + " and PNHTy_ID = " + htID + " and [Level] = " + hiLevel + " order by Sort";
                    if (webNames)
                    {
                        // The type ID must exist in tblPNHTy, because the first row of this result
                        // is read directly.
                        DataTable dtHiType = ((dynamic)dbConnect).zFktGetDataFromSQL("select * from tblPNHTy where ID_PNHTy = " + pVal.entryHiearchyTypId);
                        // For example, type name "Zone" at level 2 gives the suffix "|Zone_2".
                        strKey = "|" + dtHiType.Rows[0]["Name"] + "_" + hiLevel;
                    }
                    else
                        strKey = "|" + pVal.entryHiearchyTypId + "_" + hiLevel;
                }
                else if (pVal.entryDefinition == planDefinitions.DCCA1)
                {
                    protDCCA1 = true;
                    // DCC queries are fixed templates whose placeholder is replaced by defAufGw;
                    // marking the flag here keeps the later block from loading this table again.
                    strSQL = sqlValues.sqlA1.Replace(sqlValues.sqlDccAufGwPlaceHolder, defAufGw.ToString());
                }
                else if (pVal.entryDefinition == planDefinitions.DCCA2)
                {
                    protDCCA2 = true;
                    strSQL = sqlValues.sqlA2.Replace(sqlValues.sqlDccAufGwPlaceHolder, defAufGw.ToString());
                }
                else if (pVal.entryDefinition == planDefinitions.DCCA3)
                {
                    protDCCA3 = true;
                    strSQL = sqlValues.sqlA3.Replace(sqlValues.sqlDccAufGwPlaceHolder, defAufGw.ToString());
                }
                else if (pVal.entryDefinition == planDefinitions.DCCN1)
                {
                    protDCCN1 = true;
                    strSQL = sqlValues.sqlN1.Replace(sqlValues.sqlDccAufGwPlaceHolder, defAufGw.ToString());
                }
                else if (pVal.entryDefinition == planDefinitions.DCCA4)
                {
                    protDCCA4 = true;
                    strSQL = sqlValues.sqlA4.Replace(sqlValues.sqlDccAufGwPlaceHolder, defAufGw.ToString());
                }
                // Shared execution for every branch that set a query.
                if (strSQL != "")
                {
                    DataTable dt = ((dynamic)dbConnect).zFktGetDataFromSQL(strSQL);
                    // A null result adds no table for this entry.
                    if (dt != null)
                    {
                        dt.TableName = pVal.entryDefinition + strKey;
                        // If two entries produce the same name, the first table is kept and later
                        // ones are dropped, so those entries share one table.
                        if (!Data.Tables.Contains(dt.TableName))
                            Data.Tables.Add(dt);
                    }
                }
            }

            // Any single DCC entry causes all five DCC tables to be present; only the ones absent
            // from the loop are fetched here.
            if ((protDCCA1 | protDCCA2 | protDCCA3 | protDCCN1 | protDCCA4))
            {
                // prüfen ob correcte defCArd zugeordnet
                if (!protDCCA1)
                {
                    // A1
                    DataTable dt = ((dynamic)dbConnect).zFktGetDataFromSQL(sqlValues.sqlA1.Replace(sqlValues.sqlDccAufGwPlaceHolder, defAufGw.ToString()));
                    if (dt != null)
                    {
                        // A matching entry is appended to planVal only when its table was fetched,
                        // and it is marked isPlanEntry false.
                        var PF1 = new planValue();
                        PF1.setDef(planDefinitions.DCCA1);
                        PF1.isPlanEntry = false;
                        PF1.entryName = "DccA1";
                        // The name carries no key, matching the name the loop gives DCC tables,
                        // whose strKey stays empty.
                        dt.TableName = PF1.entryDefinition.ToString();
                        if (!Data.Tables.Contains(dt.TableName))
                            Data.Tables.Add(dt);
                        planVal.Add(PF1);
                    }
                }

                // Same pattern as A1, for A2.
                if (!protDCCA2)
                {
                    // A2
                    DataTable dt = ((dynamic)dbConnect).zFktGetDataFromSQL(sqlValues.sqlA2.Replace(sqlValues.sqlDccAufGwPlaceHolder, defAufGw.ToString()));
                    if (dt != null)
                    {
                        var PF2 = new planValue();
                        PF2.setDef(planDefinitions.DCCA2);
                        PF2.isPlanEntry = false;
                        PF2.entryName = "DccA2";
                        dt.TableName = PF2.entryDefinition.ToString();
                        if (!Data.Tables.Contains(dt.TableName))
                            Data.Tables.Add(dt);
                        planVal.Add(PF2);
                    }
                }

                // Same pattern, for A3.
                if (!protDCCA3)
                {
                    // A3
                    DataTable dt = ((dynamic)dbConnect).zFktGetDataFromSQL(sqlValues.sqlA3.Replace(sqlValues.sqlDccAufGwPlaceHolder, defAufGw.ToString()));
                    if (dt != null)
                    {
                        var PF3 = new planValue();
                        PF3.setDef(planDefinitions.DCCA3);
                        PF3.isPlanEntry = false;
                        PF3.entryName = "DccA3";
                        dt.TableName = PF3.entryDefinition.ToString();
                        if (!Data.Tables.Contains(dt.TableName))
                            Data.Tables.Add(dt);
                        planVal.Add(PF3);
                    }
                }

                // Same pattern, for N1.
                if (!protDCCN1)
                {
                    // N1
                    DataTable dt = ((dynamic)dbConnect).zFktGetDataFromSQL(sqlValues.sqlN1.Replace(sqlValues.sqlDccAufGwPlaceHolder, defAufGw.ToString()));
                    if (dt != null)
                    {
                        var PF4 = new planValue();
                        PF4.setDef(planDefinitions.DCCN1);
                        PF4.isPlanEntry = false;
                        PF4.entryName = "DccN1";
                        dt.TableName = PF4.entryDefinition.ToString();
                        if (!Data.Tables.Contains(dt.TableName))
                            Data.Tables.Add(dt);
                        planVal.Add(PF4);
                    }
                }

                // Same pattern, for A4; entries are appended in the order A1, A2, A3, N1, A4.
                if (!protDCCA4)
                {
                    // A4
                    DataTable dt = ((dynamic)dbConnect).zFktGetDataFromSQL(sqlValues.sqlA4.Replace(sqlValues.sqlDccAufGwPlaceHolder, defAufGw.ToString()));
                    if (dt != null)
                    {
                        var PF5 = new planValue();
                        PF5.setDef(planDefinitions.DCCA4);
                        PF5.isPlanEntry = false;
                        PF5.entryName = "DccA4";
                        dt.TableName = PF5.entryDefinition.ToString();
                        if (!Data.Tables.Contains(dt.TableName))
                            Data.Tables.Add(dt);
                        planVal.Add(PF5);
                    }
                }
            }


            // hierarchie associationen abfragen wenn hiarchie vorhanden
            if (HiTyArt.Count > 0)
            {
                // Both sides of each association must belong to the collected types, e.g.
                // collected IDs 3 and 5 give "in (3,5)" in both conditions.
                string strAssSQL = "SELECT distinct PNHir1_ID,PNHir2_ID,PNHTy1_ID,PNHTy2_ID " + " FROM tblPNHAs " + " where PNHTy1_ID in (" + string.Join(",", HiTyArt) + ") and PNHTy2_ID in (" + string.Join(",", HiTyArt) + ") ";
                {
                    DataTable dt = ((dynamic)dbConnect).zFktGetDataFromSQL(strAssSQL);
                    // The association table is added only when it has rows, so callers must handle
                    // a missing tblPNHAs.
                    if (dt != null && dt.Rows.Count > 0)
                    {
                        dt.TableName = "tblPNHAs";
                        Data.Tables.Add(dt);
                    }
                }
            }

            // Table order follows planVal, then any added DCC tables, then the associations.
            return Data;
        }

        /// <summary>
        /// Delegates to the overload using the instance's zInsSqlCon; planVal stays a ref, so
        /// changes made by the overload reach the caller.
        /// </summary>
        public void fktGetNewCurrentNumber(ref planValues planVal, object conID)
        {
            fktGetNewCurrentNumber(zInsSqlCon, ref planVal, conID);
        }
    }
}
