/*
 * Reads plan-number structures from tblPNStr and their chained entries from tblPNEin into
 * planValues objects, then uses them to locate, cut, check, build and resolve plan numbers.
 * fktSearchPlanNumber finds a number inside a text, and fktTestPlanNumber picks the structure
 * whose regexes fit it. fktAddPlanParts or fktFillPlanParts fill the entry texts, and
 * fktFillPlanParts and fktCheckPlanParts add German error messages from the lookup helpers. Other
 * methods turn filled structures into row IDs, upload field values, selection-list tables,
 * hierarchy paths and running numbers. All database work goes through the one connection in
 * zInsSqlCon, and several methods report exceptions through the static evPlanEvent instead of
 * throwing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using zClassDbConnect;

namespace zClassPlanNumber
{
    /// <summary>
    /// Implements IDisposable because it disposes its ClassDbConnect. Call Dispose or use a using
    /// block, also when the connection came from the caller.
    /// </summary>
    public class ClassPlanNumber : IDisposable
    {
        /// <summary>
        /// Names of the boolean flag columns of tblPNEin rows, also used by the default layout in
        /// fktGetBasePlanEntrys. fktGetEntryDef tests these names as string literals, so renaming a
        /// member here does not change what it reads. Each flag maps to one planDefinitions value:
        /// for example, istAufGw gives ProjectKat and istLfdNr gives CurrentNumber.
        /// </summary>
        public enum planColums
        {
            non,
            istTrenner,
            istAuftragNr,
            istRevision,
            istPostFix,
            istBauGr,
            istCube,
            istWebStatus,
            istBimGwerk,
            istHobBaute,
            istHobBaAbs,
            istHobEtage,
            istHobNutzE,
            istHobRaume,
            istHobFlche,
            istAufGw,
            istLfdNr,
            istPosNr,
            istDcArt,
            istHiearchy,
            istDCCA1,
            istDCCA2,
            istDCCA3,
            istDCCN1,
            istDCCA4
        }
        /// <summary>
        /// Kind of each entry in a structure, as decided by fktGetEntryDef. FreeText is the
        /// fallback for a row with no flag set. Splitter entries hold the separator text and are
        /// cut by that text rather than by a length. The other kinds decide which lookup table a
        /// field is checked against and which ID it resolves to.
        /// </summary>
        public enum planDefinitions
        {
            FreeText,
            Splitter,
            Project,
            Revision,
            Postfix,
            BauGr,
            Cube,
            WebStatus,
            BimGwerk,
            HobBaute,
            HobBaAbs,
            HobEtage,
            HobNutzE,
            HobRaume,
            HobFlche,
            ProjectKat,
            PositionNumber,
            CurrentNumber,
            DcArt,
            Hierarchy,
            DCCA1,
            DCCA2,
            DCCA3,
            DCCN1,
            DCCA4
        }
        /// <summary>
        /// Character classes an entry may allow. The member names are the keys returned by
        /// fktGetPlanPartRegex, which maps each one to a one-character regex class that the checks
        /// repeat entryLength times.
        /// </summary>
        public enum planAllowedChar
        {
            AllNum,
            AllLetters,
            AllLettersUpper,
            AllLettersLower,
            AllNumAndLetters,
            AllNumAndLettersUpper,
            AllNumAndLettersLower,
            Free
        }
        /// <summary>
        /// Category type of a WebStatus entry. fktGetPlanValues parses it from the WsKatTyp column
        /// by member name, so the stored text must equal a name here exactly; Enum.Parse is
        /// case-sensitive by default. A missing value is read as Empty.
        /// </summary>
        public enum planWsKatTyp
        {
            Empty,
            DocumentType,
            Phase,
            Planner,
            StatusDetailEngeneering,
            PositionCategory,
            PartType
        }

        /// <summary>
        /// The connection used by every query and write in the class. A constructor sets it once
        /// and Dispose sets it to null, after which any call that queries fails.
        /// </summary>
        ClassDbConnect zInsSqlCon = null;
        public string[] PlanNrTrenner = new string[] { "_" };
        public string[] CamFileFormat = new string[] { "cam", "stl", "xls", "dstvstk" };
        public string[] NcFileFormat = new string[] { "nc", "xls" };

        /// <summary>
        /// Creates its own ClassDbConnect, passing false as it stands, then checks and updates the
        /// plan tables through fktInit.
        /// </summary>
        public ClassPlanNumber()
        {
            zInsSqlCon = new ClassDbConnect(false);
            fktInit();
        }
        /// <summary>
        /// Uses the caller's connection. Dispose disposes it as well, so the caller should not keep
        /// using it after this object is disposed.
        /// </summary>
        public ClassPlanNumber(ClassDbConnect nsbDbCon)
        {
            zInsSqlCon = nsbDbCon;
            fktInit();
        }

        /// <summary>
        /// Runs the table check once per construction. A failure does not throw; it only raises
        /// evPlanEvent with the type "Error|CheckDataBase". The instance therefore still exists,
        /// and later queries then fail inside their own try blocks.
        /// </summary>
        private void fktInit()
        {
            bool planTablesOK = fktCheckPlanTables();
            if (!planTablesOK)
            {
                setPlanEvent(this, "Error|CheckDataBase", "Die Datenbank ist nicht geeignet die Daten aufzunehmen/nbenötigte Tabellen:\ntblAuftrGwerk\ntblFirma\ntblDvCon\ntblWebStatuKateg");
            }
        }

        #region "Events"
        //Event delegate
        public delegate void PlanEventHandler(object sender, planEventArgs e);
        //Event declaration
        public static event PlanEventHandler evPlanEvent;
        /// <summary>
        /// Raises evPlanEvent when a handler is attached and does nothing otherwise. The event is
        /// static, so every handler receives the messages of every instance and must use sender to
        /// tell them apart. typ is the name of the failing method, or "Error|CheckDataBase" when it
        /// comes from fktInit.
        /// </summary>
        public static void setPlanEvent(object sender, string typ, string message)
        {
            planEventArgs args = new planEventArgs(typ, message);
            if (evPlanEvent != null)
                evPlanEvent(sender, args);
        }
        #endregion

        #region "IDisposable Support"
        private bool disposedValue = false; // Ermitteln, ob Aufrufe redundant sind

        /// <summary>
        /// Follows the standard dispose pattern. Only an explicit Dispose (disposing true) disposes
        /// the connection. The finalizer path only marks the object disposed and drops the
        /// reference, and disposedValue turns any later call into a no-op.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!this.disposedValue)
            {
                if (disposing)
                {
                    if (zInsSqlCon != null)
                    {
                        zInsSqlCon.Dispose();
                    }
                }

                this.disposedValue = true;
                zInsSqlCon = null;
            }
        }

        /// <summary>
        /// Finalizer path: Dispose(false) leaves the connection untouched and only clears the
        /// reference.
        /// </summary>
        ~ClassPlanNumber()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            // After the full dispose, this forces an optimized, blocking collection of the
            // generation the object is in. GC.SuppressFinalize is not called, so the finalizer
            // still runs later, and disposedValue makes it a no-op.
            GC.Collect(GC.GetGeneration(this), GCCollectionMode.Optimized, true);
        }
        #endregion

        #region "new Functions"
        /// <summary>
        /// Returns true only when four base tables exist and the definitions for tblPNEin and
        /// tblPNStr were applied without an exception. The definition DataSet from
        /// fktGetBaseTableDefinition goes to fktGetChangeTables. Each row of the "Tab" table that
        /// comes back is then handed to fktUpdateTable with the index -1.
        /// </summary>
        private bool fktCheckPlanTables()
        {
            bool planTablesOK = false;
            try
            {
                List<string> tableNames = zInsSqlCon.fktGetTables();
                // All four names must appear in the list from fktGetTables, compared exactly, with
                // case, by List.Contains. If any is missing, nothing is updated and the result
                // stays false.
                if (tableNames.Contains("tblAuftrGwerk") && tableNames.Contains("tblFirma") && tableNames.Contains("tblDvCon") && tableNames.Contains("tblWebStatuKateg"))
                {
                    try
                    {
                        DataSet guiDataSet = zInsSqlCon.fktGetBaseTableDefinition(zInsSqlCon, new List<string>() {
                            "tblPNEin",
                            "tblPNStr"
                        });
                        // isMasterDb is true only for a MySql connection type, and it is passed to
                        // both change calls.
                        bool isMasterDb = zInsSqlCon.defaultConnectionTyp == ClassDbConnect.ConnectType.MySql;
                        DataSet guiChangeDataSet = zInsSqlCon.fktGetChangeTables(guiDataSet, isMasterDb, zInsSqlCon, false);
                        for (int i = 0; i < guiChangeDataSet.Tables["Tab"].Rows.Count; i++)
                        {
                            DataRow tabRow = guiChangeDataSet.Tables["Tab"].Rows[i];
                            zInsSqlCon.fktUpdateTable(ref guiChangeDataSet, tabRow, -1, isMasterDb, zInsSqlCon, false);
                        }
                        // Reached only when every update ran. An exception in this inner block is
                        // dropped without an event and leaves the result false.
                        planTablesOK = true;
                    }
                    catch
                    {
                    }
                }
            }
            catch (Exception ex)
            {
                setPlanEvent(this, "fktCheckPlanTables", ex.Message);
            }
            return planTablesOK;
        }
        /// <summary>
        /// Prepares a value for a single-quoted SQL literal by doubling each single quote, so
        /// O'Neil becomes O''Neil. null becomes an empty string. Most text literals in the queries
        /// of this class pass through it.
        /// </summary>
        private string fktSqlText(object text)
        {
            return text != null ? text.ToString().Replace("'", "''") : "";
        }
        /// <summary>
        /// Writes an ID for a numeric SQL position. Anything that parses as a 64-bit integer under
        /// invariant culture is written back as plain digits; leading and trailing spaces and a
        /// sign are allowed, so " 42" gives "42". null, DBNull, other text or fractions give the
        /// word NULL. A test such as "AufGw_ID = NULL" matches no row under standard SQL null
        /// rules, so lookups with such an ID find nothing.
        /// </summary>
        private string fktSqlId(object id)
        {
            long number;
            if (id != null && long.TryParse(id.ToString(), NumberStyles.Integer, CultureInfo.InvariantCulture, out number))
                return number.ToString(CultureInfo.InvariantCulture);
            return "NULL";
        }
        /// <summary>
        /// Reads an integer when the value's text is an optional minus followed by 1 to 20 digits;
        /// otherwise it returns defaultVal. null and DBNull, whose text is empty, also give
        /// defaultVal. Leading zeros are accepted ("007" gives 7), but spaces and a plus sign are
        /// not. Digit strings outside the Int32 range still pass the pattern, so Convert.ToInt32
        /// throws an OverflowException for a value such as "3000000000".
        /// </summary>
        private int fktGetIntEntry(object entry, int defaultVal = 0)
        {
            int getInt = defaultVal;
            if (entry != null)
            {
                string check = entry.ToString();
                if (Regex.IsMatch(check, @"^[-]?\d{1,20}$")) getInt = Convert.ToInt32(check);
            }
            return getInt;
        }
        /// <summary>
        /// With allowEmpty true, the text of any non-null value is returned even when it is empty,
        /// so DBNull gives "" rather than defaultVal. With allowEmpty false, null, DBNull and ""
        /// all give defaultVal. For example, a DBNull Name column read with (false, "ohneName")
        /// yields "ohneName".
        /// </summary>
        private string fktGetStringEntry(object entry, bool allowEmpty, string defaultVal = "")
        {
            string getString = defaultVal;
            if (allowEmpty)
            {
                if (entry != null)
                    getString = entry.ToString();
            }
            else
            {
                if (entry != null && entry.ToString() != "")
                    getString = entry.ToString();
            }
            return getString;
        }
        /// <summary>
        /// Accepts 0/1 and true/false in any case. null, or any other text such as "yes", returns
        /// defaultReturn. An empty text, which is what DBNull gives, always means false, whatever
        /// the default.
        /// </summary>
        private bool fktGetBool(object Bool, bool defaultReturn)
        {
            bool getBool = defaultReturn;
            if (Bool != null)
            {
                string check = Bool.ToString().ToUpper();
                if (check == "" || check == "0")
                    getBool = false;
                else if (check == "1")
                    getBool = true;
                else if (check == "TRUE")
                    getBool = true;
                else if (check == "FALSE")
                    getBool = false;
            }
            return getBool;
        }
        /// <summary>
        /// Maps a tblPNEin row to its kind by testing the flag columns in a fixed order and taking
        /// the first one that is set. Columns missing from the table are skipped, and a null row or
        /// a row with no flag set is FreeText. The order matters when several flags are set: a row
        /// with both istPosNr and istLfdNr true becomes PositionNumber, because istPosNr is tested
        /// first.
        /// </summary>
        private planDefinitions fktGetEntryDef(DataRow dataRow)
        {
            planDefinitions getDef = planDefinitions.FreeText;

            if (dataRow != null)
            {
                DataTable dataTable = dataRow.Table;
                if (dataTable.Columns.Contains("istTrenner") && fktGetBool(dataRow["istTrenner"], false))
                    getDef = planDefinitions.Splitter;
                else if (dataTable.Columns.Contains("istAuftragNr") && fktGetBool(dataRow["istAuftragNr"], false))
                    getDef = planDefinitions.Project;
                else if (dataTable.Columns.Contains("istRevision") && fktGetBool(dataRow["istRevision"], false))
                    getDef = planDefinitions.Revision;
                else if (dataTable.Columns.Contains("istPostFix") && fktGetBool(dataRow["istPostFix"], false))
                    getDef = planDefinitions.Postfix;
                else if (dataTable.Columns.Contains("istBauGr") && fktGetBool(dataRow["istBauGr"], false))
                    getDef = planDefinitions.BauGr;
                else if (dataTable.Columns.Contains("istCube") && fktGetBool(dataRow["istCube"], false))
                    getDef = planDefinitions.Cube;
                else if (dataTable.Columns.Contains("istWebStatus") && fktGetBool(dataRow["istWebStatus"], false))
                    getDef = planDefinitions.WebStatus;
                else if (dataTable.Columns.Contains("istBimGwerk") && fktGetBool(dataRow["istBimGwerk"], false))
                    getDef = planDefinitions.BimGwerk;
                else if (dataTable.Columns.Contains("istHobBaute") && fktGetBool(dataRow["istHobBaute"], false))
                    getDef = planDefinitions.HobBaute;
                else if (dataTable.Columns.Contains("istHobBaAbs") && fktGetBool(dataRow["istHobBaAbs"], false))
                    getDef = planDefinitions.HobBaAbs;
                else if (dataTable.Columns.Contains("istHobEtage") && fktGetBool(dataRow["istHobEtage"], false))
                    getDef = planDefinitions.HobEtage;
                else if (dataTable.Columns.Contains("istHobNutzE") && fktGetBool(dataRow["istHobNutzE"], false))
                    getDef = planDefinitions.HobNutzE;
                else if (dataTable.Columns.Contains("istHobRaume") && fktGetBool(dataRow["istHobRaume"], false))
                    getDef = planDefinitions.HobRaume;
                else if (dataTable.Columns.Contains("istHobFlche") && fktGetBool(dataRow["istHobFlche"], false))
                    getDef = planDefinitions.HobFlche;
                else if (dataTable.Columns.Contains("istAufGw") && fktGetBool(dataRow["istAufGw"], false))
                    getDef = planDefinitions.ProjectKat;
                else if (dataTable.Columns.Contains("istPosNr") && fktGetBool(dataRow["istPosNr"], false))
                    getDef = planDefinitions.PositionNumber;
                else if (dataTable.Columns.Contains("istLfdNr") && fktGetBool(dataRow["istLfdNr"], false))
                    getDef = planDefinitions.CurrentNumber;
                else if (dataTable.Columns.Contains("istDcArt") && fktGetBool(dataRow["istDcArt"], false))
                    getDef = planDefinitions.DcArt;
                else if (dataTable.Columns.Contains("istHiearchy") && fktGetBool(dataRow["istHiearchy"], false))
                    getDef = planDefinitions.Hierarchy;
                else if (dataTable.Columns.Contains("istDCCA1") && fktGetBool(dataRow["istDCCA1"], false))
                    getDef = planDefinitions.DCCA1;
                else if (dataTable.Columns.Contains("istDCCA2") && fktGetBool(dataRow["istDCCA2"], false))
                    getDef = planDefinitions.DCCA2;
                else if (dataTable.Columns.Contains("istDCCA3") && fktGetBool(dataRow["istDCCA3"], false))
                    getDef = planDefinitions.DCCA3;
                else if (dataTable.Columns.Contains("istDCCN1") && fktGetBool(dataRow["istDCCN1"], false))
                    getDef = planDefinitions.DCCN1;
                else if (dataTable.Columns.Contains("istDCCA4") && fktGetBool(dataRow["istDCCA4"], false))
                    getDef = planDefinitions.DCCA4;
            }
            return getDef;
        }
        /// <summary>
        /// Parses planNumber against the stored structures. The search can be limited to one AufGw
        /// and to project (istExtern = 0) or external (istExtern = 1) structures. In the normal
        /// mode, the result is the first structure whose eeStuctureRegex matches and from which
        /// fktAddPlanParts extracts text, or an empty planValues when none does. With returnError,
        /// only the first project structure is used; if there is one, the result carries it with
        /// per-entry error messages even when the number does not fit.
        /// </summary>
        public planValues fktTestPlanNumber(string planNumber, object AufGwID = null, bool searchOnlyInProjectDefinitions = false, bool searchOnlyInExternalDefinitions = false, bool returnError = false, bool returnAufGwIfEmpty = false)
        {
            planValues RN = new planValues();
            try
            {
                // Error mode overrides both filters so that only project structures are loaded.
                if (returnError)
                {
                    searchOnlyInProjectDefinitions = true;
                    searchOnlyInExternalDefinitions = false;
                }

                List<planValues> planDefinitionsList = fktGetPlanValuesList(AufGwID, searchOnlyInProjectDefinitions, searchOnlyInExternalDefinitions);
                if (returnError)
                {
                    // Only list entry 0 is used here. If its structure regex matches and the
                    // extract succeeds, the cut entries are checked by value in fktCheckPlanParts.
                    // Otherwise fktFillPlanParts cuts the number by separators and lengths and
                    // records missing, short, long and badly formatted parts.
                    if (planDefinitionsList.Count > 0)
                    {
                        bool foundend = false;
                        string eeStuctureRegex = planDefinitionsList[0].eeStuctureRegex;
                        if (Regex.IsMatch(planNumber, eeStuctureRegex))
                        {
                            RN = planDefinitionsList[0];
                            foundend = fktAddPlanParts(ref RN, planNumber);
                        }
                        if (!foundend)
                        {
                            RN = planDefinitionsList[0];
                            fktFillPlanParts(ref RN, planNumber, AufGwID);
                        }
                        else
                        {
                            //Nummer prüfen
                            fktCheckPlanParts(ref RN, planNumber, AufGwID);
                        }
                    }
                }
                else
                {
                    // Structures are tried in the order the query returns them. A structure whose
                    // structure regex matches but whose extract finds nothing is dropped, and the
                    // search goes on with the next one.
                    for (int i = 0; i < planDefinitionsList.Count; i++)
                    {
                        string eeStuctureRegex = planDefinitionsList[i].eeStuctureRegex;
                        if (Regex.IsMatch(planNumber, eeStuctureRegex))
                        {
                            RN = planDefinitionsList[i];
                            bool foundend = fktAddPlanParts(ref RN, planNumber);
                            if (foundend)
                            {
                                break;
                            }
                            else
                            {
                                RN = new planValues();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                setPlanEvent(this, "fktTestPlanNumber", ex.Message);
            }

            // When the result has no entries, the AufGw's first project structure is loaded
            // through fktGetPlanValues with an empty number; for a null AufGwID it stays empty.
            // This step comes after the catch, so it also applies after an exception.
            if (returnAufGwIfEmpty && RN._getPlanValues().Count == 0)
            {
                RN = fktGetPlanValues(AufGwID, "");
            }
            return RN;

        }
        /// <summary>
        /// Cuts planNumber field by field along the structure without requiring the regexes to
        /// match. Each part goes into entryText, and German error texts are appended to
        /// errorMessage. The first pass splits the number at the separator texts. The second pass
        /// walks the entries with three counters: soll1 is the index of the current part, soll2 the
        /// offset inside it, and soll the end offset of the field being read.
        /// </summary>
        private void fktFillPlanParts(ref planValues planValues, string planNumber, object AufGwId)
        {
            try
            {
                List<string> planParts = new List<string>();
                string rest = planNumber;
                //Split it first
                for (int i = 0; i < planValues.Count; i++)
                {
                    // Separators are searched in structure order, each one in the text left after
                    // the previous one. If a separator text does not occur, no part is cut for it,
                    // and the later separators go on working on the same rest. For example, with
                    // the structure Projekt(6) _ DokArt(2), the number "123456_AB" gives the parts
                    // "123456" and "AB".
                    if (planValues[i].entryDefinition == planDefinitions.Splitter)
                    {
                        string tr = planValues[i].entryText;
                        int i1 = rest.IndexOf(tr);
                        if (i1 > -1)
                        {
                            string helper = rest.Substring(0, i1);
                            int i2 = i1 + tr.Length;
                            rest = rest.Substring(i2);
                            planParts.Add(helper);
                        }
                    }
                }
                // Whatever follows the last separator found becomes the final part. An empty tail
                // adds nothing, so a number that ends in a separator has one part fewer, and the
                // fields of that section are reported as "fehlt".
                if (rest != null && rest != "") planParts.Add(rest);

                // lastPart remembers the most recent field read from the current part, so that the
                // check after the loop can attach leftover text to it. It is reset at every
                // separator.
                int soll = 0;
                int soll1 = 0;
                int soll2 = 0;
                int lastPart = -1;
                for (int i = 0; i < planValues.Count; i++)
                {
                    if (planValues[i].isPlanEntry)
                    {
                        string oneCommaText = "";
                        // At a separator, any text of the current part beyond the fields already
                        // read belongs to no field. It is appended to the entry just before the
                        // separator, together with a "zu lang" message, and reading moves on to
                        // the next part at offset 0. For example, the part "1234567" for one
                        // 6-character field leaves "7", so that field ends up as "1234567".
                        if (planValues[i].entryDefinition == planDefinitions.Splitter)
                        {
                            //Als Trenner
                            string getHelp = planParts.Count > soll1 && planParts[soll1].Length > soll2 ? planParts[soll1].Substring(soll2) : "";
                            if (getHelp != "")
                            {
                                planValues[i - 1].entryText += getHelp;
                                planValues[i - 1].errorMessage += oneCommaText + planValues[i - 1].entryName + " zu lang";
                            }
                            soll1++;
                            soll = 0;
                            soll2 = 0;
                            lastPart = -1;
                        }
                        else if (planParts.Count > soll1)
                        {
                            int entryLength = planValues[i].entryLength;
                            lastPart = i;
                            soll += entryLength;
                            // A field takes entryLength characters at offset soll2 while the part
                            // reaches past the field's end; otherwise it takes whatever is left,
                            // possibly nothing. With a 6-character field, soll becomes 6. The part
                            // "1234567" gives "123456", and "1234" gives "1234", which is later
                            // reported as too short.
                            string helper = planParts[soll1].Length > soll ? planParts[soll1].Substring(soll2, entryLength) : planParts[soll1].Length > soll2 ? planParts[soll1].Substring(soll2) : "";
                            soll2 += entryLength;
                            planValues[i].entryText = helper;

                            // Content checks run only for a field of full length. A short field
                            // only gets "zu kurz", which replaces any earlier message of that
                            // entry instead of extending it. oneCommaText starts empty for every
                            // entry, so several messages for one entry are joined with "; " and
                            // the first has no prefix.
                            if (helper.Length == entryLength)
                            {
                                planDefinitions def = planValues[i].entryDefinition;
                                //Gültigkeit prüfen
                                string reg = planValues[i].entryRegex + "{" + planValues[i].entryLength.ToString() + "}";
                                if (!Regex.IsMatch(helper, reg))
                                {
                                    planValues[i].errorMessage += oneCommaText + planValues[i].entryName + " Format fehlerhaft";
                                    oneCommaText = "; ";
                                }

                                // Lookup kinds must exist for the AufGw. BauGr, DcArt, Cube and
                                // Hierarchy are looked up in their own tables and BimGwerk in
                                // tblBimGwerk, while Project and ProjectKat must equal the AufGw's
                                // own AuftragNr and GewerkeNr. Other kinds, such as Revision,
                                // WebStatus, CurrentNumber or the Hob kinds, are checked only by
                                // format.
                                if (def == planDefinitions.BauGr)
                                {
                                    if (!fktIsAufGwBauGr(helper, AufGwId))
                                    {
                                        planValues[i].errorMessage += oneCommaText + planValues[i].entryName + " nicht angelegt";
                                        oneCommaText = "; ";
                                    }
                                }
                                else if (def == planDefinitions.DcArt)
                                {
                                    if (!fktIsAufGwDcArt(helper, AufGwId))
                                    {
                                        planValues[i].errorMessage += oneCommaText + planValues[i].entryName + " nicht angelegt";
                                        oneCommaText = "; ";
                                    }
                                }
                                else if (def == planDefinitions.BimGwerk)
                                {
                                    if (!fktIsBimGwerk(helper))
                                    {
                                        planValues[i].errorMessage += oneCommaText + planValues[i].entryName + " nicht angelegt";
                                        oneCommaText = "; ";
                                    }
                                }
                                else if (def == planDefinitions.Cube)
                                {
                                    if (!fktIsAufGwCube(helper, AufGwId))
                                    {
                                        planValues[i].errorMessage += oneCommaText + planValues[i].entryName + " nicht angelegt";
                                        oneCommaText = "; ";
                                    }
                                }
                                else if (def == planDefinitions.Project)
                                {
                                    if (!fktIsAufGwAuftrag(helper, AufGwId))
                                    {
                                        planValues[i].errorMessage += oneCommaText + planValues[i].entryName + " passt nicht";
                                        oneCommaText = "; ";
                                    }
                                }
                                else if (def == planDefinitions.ProjectKat)
                                {
                                    if (!fktIsAufGw(helper, AufGwId))
                                    {
                                        planValues[i].errorMessage += oneCommaText + planValues[i].entryName + " passt nicht";
                                        oneCommaText = "; ";
                                    }
                                }
                                else if (def == planDefinitions.Hierarchy)
                                {
                                    if (!fktIsAufGwHierarchy(helper, AufGwId, planValues[i].entryHiearchyTypId, planValues[i].entryHiearchyLevel))
                                    {
                                        planValues[i].errorMessage += oneCommaText + planValues[i].entryName + " nicht angelegt";
                                        oneCommaText = "; ";
                                    }
                                }
                                else if (def == planDefinitions.DCCA1)
                                {
                                    if (!fktIsAufGwDCCA1(helper, AufGwId))
                                    {
                                        planValues[i].errorMessage += oneCommaText + planValues[i].entryName + " nicht angelegt/erlaubt";
                                        oneCommaText = "; ";
                                    }
                                }
                                else if (def == planDefinitions.DCCA2)
                                {
                                    if (!fktIsAufGwDCCA2(helper, AufGwId))
                                    {
                                        planValues[i].errorMessage += oneCommaText + planValues[i].entryName + " nicht angelegt/erlaubt";
                                        oneCommaText = "; ";
                                    }
                                }
                                else if (def == planDefinitions.DCCA3)
                                {
                                    // A DCCA3 value is valid only together with a DCCA2 value, so
                                    // the value of the structure's DCCA2 entry is fetched and
                                    // checked first inside fktIsAufGwDCCA3. The DCCN1 and DCCA4
                                    // branches below extend the same chain to two and three
                                    // predecessors.
                                    string a2Nr = planValues.getValue(planDefinitions.DCCA2, planWsKatTyp.Empty, 0, 0).entryValue;
                                    if (!fktIsAufGwDCCA3(helper, a2Nr, AufGwId))
                                    {
                                        planValues[i].errorMessage += oneCommaText + planValues[i].entryName + " nicht angelegt/erlaubt";
                                        oneCommaText = "; ";
                                    }
                                }
                                else if (def == planDefinitions.DCCN1)
                                {
                                    string a2Nr = planValues.getValue(planDefinitions.DCCA2, planWsKatTyp.Empty, 0, 0).entryValue;
                                    string a3Nr = planValues.getValue(planDefinitions.DCCA3, planWsKatTyp.Empty, 0, 0).entryValue;
                                    if (!fktIsAufGwDCCN1(helper, a2Nr, a3Nr, AufGwId))
                                    {
                                        planValues[i].errorMessage += oneCommaText + planValues[i].entryName + " nicht angelegt/erlaubt";
                                        oneCommaText = "; ";
                                    }
                                }
                                else if (def == planDefinitions.DCCA4)
                                {
                                    string a2Nr = planValues.getValue(planDefinitions.DCCA2, planWsKatTyp.Empty, 0, 0).entryValue;
                                    string a3Nr = planValues.getValue(planDefinitions.DCCA3, planWsKatTyp.Empty, 0, 0).entryValue;
                                    string n1Nr = planValues.getValue(planDefinitions.DCCN1, planWsKatTyp.Empty, 0, 0).entryValue;
                                    if (!fktIsAufGwDCCA4(helper, a2Nr, a3Nr, n1Nr, AufGwId))
                                    {
                                        planValues[i].errorMessage += oneCommaText + planValues[i].entryName + " nicht angelegt/erlaubt";
                                        oneCommaText = "; ";
                                    }
                                }
                            }
                            else if (helper.Length < entryLength)
                            {
                                planValues[i].errorMessage = planValues[i].entryName + " zu kurz";
                            }

                        }
                        else
                            planValues[i].errorMessage = planValues[i].entryName + " fehlt";
                    }
                }
                // Text left in the final part after its last field is too much as well.
                if (lastPart > -1 && planParts.Count > soll1 && planParts[soll1].Length > soll2)
                {
                    planValues[lastPart].entryText += planParts[soll1].Substring(soll2);
                    planValues[lastPart].errorMessage += planValues[lastPart].entryName + " zu lang";
                }
            }
            catch (Exception ex)
            {
                setPlanEvent(this, "fktFillPlanParts", ex.Message);
            }

        }
        /// <summary>
        /// True when tblPNHir has a node with this Nummer at the given hierarchy type and level for
        /// the AufGw; the AufGw_ID comes through the join to tblPNHTy. The parent node is not
        /// tested, so a Nummer that exists under any parent at that level counts.
        /// </summary>
        private bool fktIsAufGwHierarchy(string restTxt, object aufGwId, int entryHiearchyTypId, int entryHiearchyLevel)
        {
            bool isAufGw = false;
            string sqlTestPlanValue = "SELECT ID_PNHir " +
                " FROM tblPNHir " +
                " left outer join tblPNHTy on ID_PNHTy = PNHTy_ID " +
                " where AufGw_ID = " + fktSqlId(aufGwId) + " and Nummer = '" + fktSqlText(restTxt) +
                "' and PNHTy_ID = " + entryHiearchyTypId + " and [Level] = " + entryHiearchyLevel;
            DataTable dt = zInsSqlCon.zFktGetDataFromSQL(sqlTestPlanValue);
            isAufGw = dt != null && dt.Rows.Count > 0;
            return isAufGw;
        }
        /// <summary>
        /// True when tblDcArt holds a row with this Nr for the AufGw.
        /// </summary>
        private bool fktIsAufGwDcArt(string restTxt, object aufGwId)
        {
            bool isAufGw = false;
            string sqlTestPlanValue = "SELECT ID_DcArt " +
                " FROM tblDcArt " +
                " where Nr = '" + fktSqlText(restTxt) + "' and AufGw_ID = " + fktSqlId(aufGwId);
            DataTable dt = zInsSqlCon.zFktGetDataFromSQL(sqlTestPlanValue);
            isAufGw = dt != null && dt.Rows.Count > 0;
            return isAufGw;
        }
        /// <summary>
        /// A DCCA1 code is checked in one of two ways, chosen by the AufGw's reduceDCCA1 flag. With
        /// the flag set, the code must be listed for this AufGw in tblDccA1AufGw; otherwise any
        /// tblDccA1 row with that ID_DccA1 is enough. An AufGw ID that does not parse also takes
        /// the second branch, because its flag query finds no row.
        /// </summary>
        private bool fktIsAufGwDCCA1(string testA1Txt, object aufGwId)
        {
            bool isAufGw = false;
            string sqlTestPlanValue = "SELECT * FROM tblAuftrGwerk where ID_AufGw = " + fktSqlId(aufGwId) + " and reduceDCCA1 = 1";
            DataTable dt = zInsSqlCon.zFktGetDataFromSQL(sqlTestPlanValue);
            if (dt != null && dt.Rows.Count > 0)
            {
                sqlTestPlanValue = "SELECT tblDccA1.*" +
                      " FROM tblDccA1AufGw " +
                       " left outer join tblDccA1 on ID_DccA1 = DccA1_ID " +
                       " where AufGw_ID = " + fktSqlId(aufGwId) + " and ID_DccA1 = '" + fktSqlText(testA1Txt) + "'";
                dt = zInsSqlCon.zFktGetDataFromSQL(sqlTestPlanValue);
                isAufGw = dt != null && dt.Rows.Count > 0;
            }
            else
            {
                sqlTestPlanValue = "SELECT tblDccA1.*" +
                  " FROM tblDccA1 " +
                  " where ID_DccA1 = '" + fktSqlText(testA1Txt) + "'";
                dt = zInsSqlCon.zFktGetDataFromSQL(sqlTestPlanValue);
                isAufGw = dt != null && dt.Rows.Count > 0;
            }
            return isAufGw;
        }
        /// <summary>
        /// Uses the same two-way rule as DCCA1, driven by reduceDCCA2 and the tables tblDccA2AufGw
        /// and tblDccA2.
        /// </summary>
        private bool fktIsAufGwDCCA2(string testA2Txt, object aufGwId)
        {
            bool isAufGw = false;
            string sqlTestPlanValue = "SELECT * FROM tblAuftrGwerk where ID_AufGw = " + fktSqlId(aufGwId) + " and reduceDCCA2 = 1";
            DataTable dt = zInsSqlCon.zFktGetDataFromSQL(sqlTestPlanValue);
            if (dt != null && dt.Rows.Count > 0)
            {
                sqlTestPlanValue = "SELECT tblDccA2.*" +
                " FROM tblDccA2AufGw " +
                 " left outer join tblDccA2 on ID_DccA2 = DccA2_ID " +
                 " where AufGw_ID = " + fktSqlId(aufGwId) + " and ID_DccA2 = '" + fktSqlText(testA2Txt) + "'";
                dt = zInsSqlCon.zFktGetDataFromSQL(sqlTestPlanValue);
                isAufGw = dt != null && dt.Rows.Count > 0;
            }
            else
            {
                sqlTestPlanValue = "SELECT tblDccA2.*" +
                  " FROM tblDccA2 " +
                  " where ID_DccA2 = '" + fktSqlText(testA2Txt) + "'";
                dt = zInsSqlCon.zFktGetDataFromSQL(sqlTestPlanValue);
                isAufGw = dt != null && dt.Rows.Count > 0;
            }
            return isAufGw;
        }
        /// <summary>
        /// A DCCA3 value is looked at only after its DCCA2 value passes fktIsAufGwDCCA2; if that
        /// fails, the result is false at once. Unlike A1 and A2, the text is compared with the
        /// DccA3 value column, not with an ID. A full check issues four queries: two for A2 and two
        /// here.
        /// </summary>
        private bool fktIsAufGwDCCA3(string testA3Txt, string a2Nr, object aufGwId)
        {
            bool isAufGw = false;
            bool A2AufGw = fktIsAufGwDCCA2(a2Nr, aufGwId);
            if (A2AufGw)
            {
                string sqlTestPlanValue = "SELECT * FROM tblAuftrGwerk where ID_AufGw = " + fktSqlId(aufGwId) + " and reduceDCCA3 = 1";
                DataTable dt = zInsSqlCon.zFktGetDataFromSQL(sqlTestPlanValue);
                if (dt != null && dt.Rows.Count > 0)
                {
                    sqlTestPlanValue = "SELECT tblDccA3.*" +
                        " FROM tblDccA3AufGw " +
                        " left outer join tblDccA3 on ID_DccA3 = DccA3_ID " +
                        " where AufGw_ID = " + fktSqlId(aufGwId) + " and DccA3 = '" + fktSqlText(testA3Txt) + "'";
                    dt = zInsSqlCon.zFktGetDataFromSQL(sqlTestPlanValue);
                    isAufGw = dt != null && dt.Rows.Count > 0;
                }
                else
                {
                    sqlTestPlanValue = "SELECT tblDccA3.*" +
                        " FROM tblDccA3 " +
                        " where DccA3 = '" + fktSqlText(testA3Txt) + "'";
                    dt = zInsSqlCon.zFktGetDataFromSQL(sqlTestPlanValue);
                    isAufGw = dt != null && dt.Rows.Count > 0;
                }
            }
            return isAufGw;
        }
        /// <summary>
        /// Adds one more link. DCCA3, and through it DCCA2, must pass before DccN1 is looked up
        /// under the reduceDCCN1 flag, so a full check issues six queries, two per level.
        /// </summary>
        private bool fktIsAufGwDCCN1(string testN1Txt, string a2Nr, string a3Nr, object aufGwId)
        {
            bool isAufGw = false;
            bool A3AufGw = fktIsAufGwDCCA3(a3Nr, a2Nr, aufGwId);
            if (A3AufGw)
            {
                string sqlTestPlanValue = "SELECT * FROM tblAuftrGwerk where ID_AufGw = " + fktSqlId(aufGwId) + " and reduceDCCN1 = 1";
                DataTable dt = zInsSqlCon.zFktGetDataFromSQL(sqlTestPlanValue);
                if (dt != null && dt.Rows.Count > 0)
                {
                    sqlTestPlanValue = "SELECT tblDccN1.*" +
                        " FROM tblDccN1AufGw " +
                        " left outer join tblDccN1 on ID_DccN1 = DccN1_ID " +
                        " where AufGw_ID = " + fktSqlId(aufGwId) + " and DccN1 = '" + fktSqlText(testN1Txt) + "'";
                    dt = zInsSqlCon.zFktGetDataFromSQL(sqlTestPlanValue);
                    isAufGw = dt != null && dt.Rows.Count > 0;
                }
                else
                {
                    sqlTestPlanValue = "SELECT tblDccN1.*" +
                        " FROM tblDccN1 " +
                        " where DccN1 = '" + fktSqlText(testN1Txt) + "'";
                    dt = zInsSqlCon.zFktGetDataFromSQL(sqlTestPlanValue);
                    isAufGw = dt != null && dt.Rows.Count > 0;
                }
            }

            return isAufGw;
        }
        /// <summary>
        /// The last link of the chain. DCCN1, DCCA3 and DCCA2 are all checked again first, so one
        /// DCCA4 check costs eight queries. A failure at any earlier level makes the result false,
        /// even when the DccA4 value exists.
        /// </summary>
        private bool fktIsAufGwDCCA4(string testA4Txt, string a2Nr, string a3Nr, string n1Nr, object aufGwId)
        {
            bool isAufGw = false;
            bool N1AufGw = fktIsAufGwDCCN1(n1Nr, a2Nr, a3Nr, aufGwId);
            if (N1AufGw)
            {
                string sqlTestPlanValue = "SELECT * FROM tblAuftrGwerk where ID_AufGw = " + fktSqlId(aufGwId) + " and reduceDCCA4 = 1";
                DataTable dt = zInsSqlCon.zFktGetDataFromSQL(sqlTestPlanValue);
                if (dt != null && dt.Rows.Count > 0)
                {
                    sqlTestPlanValue = "SELECT tblDccA4.*" +
                        " FROM tblDccA4AufGw " +
                        " left outer join tblDccA4 on ID_DccA4 = DccA4_ID " +
                        " where AufGw_ID = " + fktSqlId(aufGwId) + " and DccA4 = '" + fktSqlText(testA4Txt) + "'";
                    dt = zInsSqlCon.zFktGetDataFromSQL(sqlTestPlanValue);
                    isAufGw = dt != null && dt.Rows.Count > 0;
                }
                else
                {
                    sqlTestPlanValue = "SELECT tblDccA4.*" +
                        " FROM tblDccA4 " +
                        " where DccA4 = '" + fktSqlText(testA4Txt) + "'";
                    dt = zInsSqlCon.zFktGetDataFromSQL(sqlTestPlanValue);
                    isAufGw = dt != null && dt.Rows.Count > 0;
                }
            }
            return isAufGw;
        }
        /// <summary>
        /// True when the Gwerk joined to this AufGw row has a GewerkeNr equal to the text. It
        /// compares against one known row instead of searching for a matching one.
        /// </summary>
        private bool fktIsAufGw(string restTxt, object aufGwId)
        {
            bool isAufGw = false;
            string sqlTestPlanValue = "SELECT ID_AufGw " +
                " FROM tblAuftrGwerk " +
                " left outer join tblGwerk on ID_Gwerk = Gwerk_ID " +
                " where tblGwerk.GewerkeNr = '" + fktSqlText(restTxt) + "' and ID_AufGw = " + fktSqlId(aufGwId);
            DataTable dt = zInsSqlCon.zFktGetDataFromSQL(sqlTestPlanValue);
            isAufGw = dt != null && dt.Rows.Count > 0;
            return isAufGw;
        }
        /// <summary>
        /// Runs the same test against the AuftragNr of the Auftr joined to the AufGw, so the
        /// project field of a number must be the AufGw's own.
        /// </summary>
        private bool fktIsAufGwAuftrag(string restTxt, object aufGwId)
        {
            bool isAufGw = false;
            string sqlTestPlanValue = "SELECT ID_AufGw " +
                " FROM tblAuftrGwerk " +
                " left outer join tblAuftr on ID_Auftr = Auftr_ID " +
                " where tblAuftr.AuftragNr = '" + fktSqlText(restTxt) + "' and ID_AufGw = " + fktSqlId(aufGwId);
            DataTable dt = zInsSqlCon.zFktGetDataFromSQL(sqlTestPlanValue);
            isAufGw = dt != null && dt.Rows.Count > 0;
            return isAufGw;
        }
        /// <summary>
        /// True when tblCuben holds a row with this Nr for the AufGw.
        /// </summary>
        private bool fktIsAufGwCube(string restTxt, object aufGwId)
        {
            bool isAufGw = false;
            string sqlTestPlanValue = "SELECT ID_Cuben " +
                " FROM tblCuben " +
                " where Nr = '" + fktSqlText(restTxt) + "' and AufGw_ID = " + fktSqlId(aufGwId);
            DataTable dt = zInsSqlCon.zFktGetDataFromSQL(sqlTestPlanValue);
            isAufGw = dt != null && dt.Rows.Count > 0;
            return isAufGw;
        }
        private bool fktIsBimGwerk(string restTxt)
        {
            // A field "07" is looked up as '7', so fixed-width fields can match IDs stored without
            // leading zeros. Unlike the other lookups, this one is not limited to an AufGw.
            bool isAufGw = false;
            //führende Nullen löschen
            string sqlTestPlanValue = "SELECT ID_BGwrk " +
                " FROM tblBimGwerk " +
                " where ID_BGwrk = '" + fktSqlText(restTxt.TrimStart(new char[] { '0' })) + "'";
            DataTable dt = zInsSqlCon.zFktGetDataFromSQL(sqlTestPlanValue);
            isAufGw = dt != null && dt.Rows.Count > 0;
            return isAufGw;
        }
        /// <summary>
        /// True when tblBauGr holds a row with this Nr for the AufGw.
        /// </summary>
        private bool fktIsAufGwBauGr(string restTxt, object aufGwId)
        {
            bool isAufGw = false;
            string sqlTestPlanValue = "SELECT ID_BauGr " +
                " FROM tblBauGr " +
                " where Nr= '" + fktSqlText(restTxt) + "' and AufGw_ID = " + fktSqlId(aufGwId);
            DataTable dt = zInsSqlCon.zFktGetDataFromSQL(sqlTestPlanValue);
            isAufGw = dt != null && dt.Rows.Count > 0;
            return isAufGw;
        }
        /// <summary>
        /// Runs the same format and lookup checks as fktFillPlanParts, but on entries that
        /// fktAddPlanParts has already filled. There is no cutting here, and so no missing, short
        /// or overlong message. Entries with isPlanEntry false are skipped.
        /// </summary>
        private void fktCheckPlanParts(ref planValues planValues, string planNumber, object AufGwId)
        {
            try
            {
                for (int i = 0; i < planValues.Count; i++)
                {
                    if (planValues[i].isPlanEntry)
                    {
                        string oneCommaText = "";
                        planDefinitions def = planValues[i].entryDefinition;
                        // The checks use entryValue, while fktFillPlanParts tests the raw text it
                        // cut; how entryValue relates to entryText is decided in planValue.
                        string checkVal = planValues[i].entryValue;
                        //Gültigkeit prüfen
                        string reg = planValues[i].entryRegex + "{" + planValues[i].entryLength.ToString() + "}";
                        if (!Regex.IsMatch(checkVal, reg))
                        {
                            planValues[i].errorMessage += oneCommaText + planValues[i].entryName + " Format fehlerhaft";
                            oneCommaText = "; ";
                        }

                        if (def == planDefinitions.BauGr)
                        {
                            if (!fktIsAufGwBauGr(checkVal, AufGwId))
                            {
                                planValues[i].errorMessage += oneCommaText + planValues[i].entryName + " nicht angelegt";
                                oneCommaText = "; ";
                            }
                        }
                        else if (def == planDefinitions.DcArt)
                        {
                            if (!fktIsAufGwDcArt(checkVal, AufGwId))
                            {
                                planValues[i].errorMessage += oneCommaText + planValues[i].entryName + " nicht angelegt";
                                oneCommaText = "; ";
                            }
                        }
                        else if (def == planDefinitions.BimGwerk)
                        {
                            if (!fktIsBimGwerk(checkVal))
                            {
                                planValues[i].errorMessage += oneCommaText + planValues[i].entryName + " nicht angelegt";
                                oneCommaText = "; ";
                            }
                        }
                        else if (def == planDefinitions.Cube)
                        {
                            if (!fktIsAufGwCube(checkVal, AufGwId))
                            {
                                planValues[i].errorMessage += oneCommaText + planValues[i].entryName + " nicht angelegt";
                                oneCommaText = "; ";
                            }
                        }
                        else if (def == planDefinitions.Project)
                        {
                            if (!fktIsAufGwAuftrag(checkVal, AufGwId))
                            {
                                planValues[i].errorMessage += oneCommaText + planValues[i].entryName + " passt nicht";
                                oneCommaText = "; ";
                            }
                        }
                        else if (def == planDefinitions.ProjectKat)
                        {
                            if (!fktIsAufGw(checkVal, AufGwId))
                            {
                                planValues[i].errorMessage += oneCommaText + planValues[i].entryName + " passt nicht";
                                oneCommaText = "; ";
                            }
                        }
                        else if (def == planDefinitions.Hierarchy)
                        {
                            if (!fktIsAufGwHierarchy(checkVal, AufGwId, planValues[i].entryHiearchyTypId, planValues[i].entryHiearchyLevel))
                            {
                                planValues[i].errorMessage += oneCommaText + planValues[i].entryName + " nicht angelegt";
                                oneCommaText = "; ";
                            }
                        }
                        else if (def == planDefinitions.DCCA1)
                        {
                            if (!fktIsAufGwDCCA1(checkVal, AufGwId))
                            {
                                planValues[i].errorMessage += oneCommaText + planValues[i].entryName + " nicht angelegt/erlaubt";
                                oneCommaText = "; ";
                            }
                        }
                        else if (def == planDefinitions.DCCA2)
                        {
                            if (!fktIsAufGwDCCA2(checkVal, AufGwId))
                            {
                                planValues[i].errorMessage += oneCommaText + planValues[i].entryName + " nicht angelegt/erlaubt";
                                oneCommaText = "; ";
                            }
                        }
                        else if (def == planDefinitions.DCCA3)
                        {
                            string a2Nr = planValues.getValue(planDefinitions.DCCA2, planWsKatTyp.Empty, 0, 0).entryValue;
                            if (!fktIsAufGwDCCA3(checkVal, a2Nr, AufGwId))
                            {
                                planValues[i].errorMessage += oneCommaText + planValues[i].entryName + " nicht angelegt/erlaubt";
                                oneCommaText = "; ";
                            }
                        }
                        else if (def == planDefinitions.DCCN1)
                        {
                            string a2Nr = planValues.getValue(planDefinitions.DCCA2, planWsKatTyp.Empty, 0, 0).entryValue;
                            string a3Nr = planValues.getValue(planDefinitions.DCCA3, planWsKatTyp.Empty, 0, 0).entryValue;
                            if (!fktIsAufGwDCCN1(checkVal, a2Nr, a3Nr, AufGwId))
                            {
                                planValues[i].errorMessage += oneCommaText + planValues[i].entryName + " nicht angelegt/erlaubt";
                                oneCommaText = "; ";
                            }
                        }
                        else if (def == planDefinitions.DCCA4)
                        {
                            string a2Nr = planValues.getValue(planDefinitions.DCCA2, planWsKatTyp.Empty, 0, 0).entryValue;
                            string a3Nr = planValues.getValue(planDefinitions.DCCA3, planWsKatTyp.Empty, 0, 0).entryValue;
                            string n1Nr = planValues.getValue(planDefinitions.DCCN1, planWsKatTyp.Empty, 0, 0).entryValue;
                            if (!fktIsAufGwDCCA4(checkVal, a2Nr, a3Nr, n1Nr, AufGwId))
                            {
                                planValues[i].errorMessage += oneCommaText + planValues[i].entryName + " nicht angelegt/erlaubt";
                                oneCommaText = "; ";
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                setPlanEvent(this, "fktCheckPlanParts", ex.Message);
            }
        }
        /// <summary>
        /// Fills the entry texts by position. The first match of eeExtractRegex is read from left
        /// to right: each plan entry takes entryLength characters, and each separator as many as
        /// its own text has. For example, "123456_AB" with Projekt(6), _ and DokArt(2) gives
        /// "123456", "_" and "AB". The result is true once the extract is non-empty, even when
        /// single entries could not be cut.
        /// </summary>
        public bool fktAddPlanParts(ref planValues planValues, string planNumber)
        {
            bool isAdded = false;
            try
            {
                //planEntrys ermitteln
                string extractedPlanNr = Regex.Match(planNumber, planValues.eeExtractRegex).Value;
                if (extractedPlanNr != null && extractedPlanNr != "")
                {
                    int rest = 0;
                    for (int i = 0; i < planValues.Count; i++)
                    {
                        if (planValues[i].isPlanEntry)
                        {

                            // When the extract is too short for an entry, Substring throws and the
                            // catch leaves that entry's text unchanged. rest is not advanced, so
                            // the next entry is read from the same offset.
                            try
                            {
                                int length = planValues[i].entryLength;
                                // A separator consumes the length of its stored text rather than
                                // entryLength, so separators of several characters keep the
                                // following fields aligned.
                                if (planValues[i].entryDefinition == planDefinitions.Splitter) length = planValues[i].entryText.Length;
                                string txtEntry = extractedPlanNr.Substring(rest, length);
                                rest += length;
                                planValues[i].entryText = txtEntry;
                            }
                            catch
                            {
                            }
                        }
                    }

                    isAdded = true;
                }
            }
            catch (Exception ex)
            {
                setPlanEvent(this, "fktAddPlanParts", ex.Message);
            }

            return isAdded;
        }
        /// <summary>
        /// Finds a plan number inside a longer text. Each structure's eeExtractRegex is tried, and
        /// the first extract from a structure whose eeStuctureRegex also matches the input text is
        /// returned at once. If no structure does, the first non-empty extract of any structure is
        /// returned, or "" when nothing matched. The structure regex is tested against planNumber,
        /// not against the extract.
        /// </summary>
        public string fktSearchPlanNumber(string planNumber, object AufGwID = null, bool searchOnlyInProjectDefinitions = false, bool searchOnlyInExternalDefinitions = false)
        {
            string retString = "";
            try
            {
                List<planValues> planDefinitionsList = fktGetPlanValuesList(AufGwID, searchOnlyInProjectDefinitions, searchOnlyInExternalDefinitions);
                List<string> prelimary = new List<string>();
                for (int i = 0; i < planDefinitionsList.Count; i++)
                {
                    string eeExtractRegex = planDefinitionsList[i].eeExtractRegex;
                    string eeStuctureRegex = planDefinitionsList[i].eeStuctureRegex;
                    if (Regex.IsMatch(planNumber, eeExtractRegex))
                    {
                        string val = Regex.Match(planNumber, eeExtractRegex).Value;
                        if (val != "" && Regex.IsMatch(planNumber, eeStuctureRegex))
                        {
                            retString = val;
                            break;
                        }
                        else if (val != "")
                        {
                            prelimary.Add(val);
                        }
                    }
                }
                // This fallback keeps the order of the structures, so the earliest structure with
                // a non-empty extract supplies the result.
                if (retString == "" && prelimary.Count > 0) retString = prelimary[0];
            }
            catch (Exception ex)
            {
                setPlanEvent(this, "fktSearchPlanNumber", ex.Message);
            }
            return retString;
        }
        /// <summary>
        /// Loads every tblPNStr structure that passes the filters and turns each into a planValues
        /// holding its entry chain. The joined AuftragNr and GewerkeNr become its Project and
        /// ProjectKat texts, and AufGw_ID is stored in eeDefinitionAufGw. Without a positive AufGw
        /// ID, structures of all AufGw are returned. onlyProjectPlanValues wins over
        /// onlyExternalPlanValues when both are true, so (null, true) selects all istExtern = 0
        /// structures.
        /// </summary>
        public List<planValues> fktGetPlanValuesList(object aufGwID, bool onlyProjectPlanValues = false, bool onlyExternalPlanValues = false)
        {
            List<planValues> ret = new List<planValues>();
            try
            {

                string sqlDefinition = "SELECT ID_PNStr,AufGw_ID,istExtern,tblPNStr.Firma_ID,Bezeichnung," +
                    " tblAuftr.AuftragNr, tblGwerk.GewerkeNr " +
                     " FROM tblPNStr " +
                     " left outer join tblAuftrGwerk on ID_AufGw = AufGw_ID " +
                     " left outer join tblAuftr on ID_Auftr = Auftr_ID " +
                     " left outer join tblGwerk on ID_Gwerk = Gwerk_ID ";
                string where = "";
                // The AufGw filter is added only when the ID reads as an integer above 0. null, 0,
                // DBNull or other text leave the filter out instead of matching nothing.
                if (fktGetIntEntry(aufGwID, 0) > 0) where = " where AufGw_ID = " + fktSqlId(aufGwID);
                if (onlyProjectPlanValues)
                {
                    if (where == "") where = " where istExtern = 0";
                    else where += " and istExtern = 0";
                }
                else if (onlyExternalPlanValues)
                {
                    if (where == "") where = " where istExtern = 1";
                    else where += " and istExtern = 1";
                }
                sqlDefinition += where;
                DataTable dt = zInsSqlCon.zFktGetDataFromSQL(sqlDefinition);
                // One extra query per structure loads its entries. A structure without entries
                // still yields a planValues, with no entries in it.
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    object PNStrID = dt.Rows[i]["ID_PNStr"];
                    string sqlEntrys = "Select * from tblPNEin where PNStr_ID = " + PNStrID;
                    DataTable allEntrys = zInsSqlCon.zFktGetDataFromSQL(sqlEntrys);
                    planValues planValue = fktGetPlanValues(allEntrys);
                    // The Project and ProjectKat texts come from the structure's AufGw, so they
                    // are set before any number is parsed. DBNull values from the left joins
                    // become empty texts.
                    planValue._setDefinitionText(planDefinitions.Project, fktGetStringEntry(dt.Rows[i]["AuftragNr"], true, ""));
                    planValue._setDefinitionText(planDefinitions.ProjectKat, fktGetStringEntry(dt.Rows[i]["GewerkeNr"], true, ""));
                    planValue.eeDefinitionAufGw = dt.Rows[i]["AufGw_ID"];

                    ret.Add(planValue);
                }
            }
            catch (Exception ex)
            {
                setPlanEvent(this, "fktGetPlanValuesList", ex.Message);
            }
            return ret;
        }
        /// <summary>
        /// Builds the ordered entry list from tblPNEin rows linked by PNEin_ID_parent. The row
        /// without a parent starts the list, and the loop then keeps taking the first row whose
        /// parent is the entry added last. Only one child per entry is followed: rows sharing a
        /// parent beyond the first are left out, and if several rows have no parent, only the first
        /// is used.
        /// </summary>
        public planValues fktGetPlanValues(DataTable strEntrys)
        {
            planValues retStr = new planValues();

            // This Select runs before the try block, so a table without the PNEin_ID_parent column
            // throws to the caller instead of raising an event.
            DataRow[] entryPoint = strEntrys.Select("PNEin_ID_parent is null");
            try
            {
                if (entryPoint.Length != 0)
                {

                    planValue actEntry = new planValue();
                    actEntry.setDef(fktGetEntryDef(entryPoint[0]));
                    actEntry.entryID = entryPoint[0]["ID_PNEin"];
                    // Defaults for missing values: length 0, empty character "0", name "ohneName",
                    // regex "[0-9]", and no start position.
                    actEntry.entryLength = fktGetIntEntry(entryPoint[0]["Laenge"], 0);

                    actEntry.entryEmptyChar = fktGetStringEntry(entryPoint[0]["leerZeichen"], false, "0");
                    actEntry.entryName = fktGetStringEntry(entryPoint[0]["Name"], false, "ohneName");
                    actEntry.entryRegex = fktGetStringEntry(entryPoint[0]["Regex"], false, "[0-9]");
                    actEntry.entryStartPosition = fktGetBool(entryPoint[0]["startPosition"], false);
                    // Enum.Parse needs an exact planWsKatTyp member name. An unknown text throws,
                    // the catch raises an event, and the returned list ends before this entry.
                    actEntry.entryWebStatusTyp = (planWsKatTyp)Enum.Parse(typeof(planWsKatTyp), fktGetStringEntry(entryPoint[0]["WsKatTyp"], false, "Empty"));
                    // The partial cube length is read only for Cube entries and is -1 for all
                    // others. The hierarchy type and level are read only for Hierarchy entries and
                    // are 0 and -1 otherwise.
                    actEntry.entryDetailCubeLength = actEntry.entryDefinition == planDefinitions.Cube ? fktGetIntEntry(entryPoint[0]["teilCubeLaenge"], 0) : -1;
                    // For an empty WSKat_ID column the DataRow indexer returns DBNull.Value, which
                    // is not null, so the entry keeps DBNull, and fktSqlId later writes it as
                    // NULL.
                    actEntry.entryWebStatusKatId = entryPoint[0]["WSKat_ID"] != null ? entryPoint[0]["WSKat_ID"] : 0;
                    actEntry.entryHiearchyTypId = actEntry.entryDefinition == planDefinitions.Hierarchy ? fktGetIntEntry(entryPoint[0]["PNHTy_ID"], 0) : 0;
                    actEntry.entryHiearchyLevel = actEntry.entryDefinition == planDefinitions.Hierarchy ? fktGetIntEntry(entryPoint[0]["PNHirLevel"], 0) : -1;

                    // For revision entries, the first character of Trennzeichen is kept as
                    // entryFirstRevisionChar. For separators, the whole Trennzeichen (default "_")
                    // becomes the entry text instead of the Text column. Every other kind takes
                    // Text as it is, which is "" for DBNull.
                    bool isRevision = fktGetBool(entryPoint[0]["istRevision"], false);
                    string hlpStr = fktGetStringEntry(entryPoint[0]["Trennzeichen"], true, "");
                    if (isRevision)
                    {
                        if (hlpStr != "") actEntry.entryFirstRevisionChar = hlpStr[0].ToString();
                    }

                    string text = fktGetStringEntry(entryPoint[0]["Text"].ToString(), true, "");
                    if (actEntry.entryDefinition == planDefinitions.Splitter)
                    {
                        text = fktGetStringEntry(entryPoint[0]["Trennzeichen"], false, "_");
                    }
                    actEntry.entryText = text;

                    retStr.Add(actEntry);

                    object pnEinId = actEntry.entryID;
                    // Follows the parent links until an entry has no child. That is the loop's
                    // only exit, so the data must not link an entry back to an earlier one.
                    while (true)
                    {
                        DataRow[] childEntrys = strEntrys.Select("PNEin_ID_parent = " + pnEinId);

                        if (childEntrys.Length != 0)
                        {
                            planValue child = new planValue();
                            child.setDef(fktGetEntryDef(childEntrys[0]));
                            child.entryID = childEntrys[0]["ID_PNEin"];
                            // Children are read with the same defaults and rules as the first
                            // entry, so any change to the column handling has to be made in both
                            // blocks.
                            child.entryLength = fktGetIntEntry(childEntrys[0]["Laenge"]);

                            child.entryEmptyChar = fktGetStringEntry(childEntrys[0]["leerZeichen"], false, "0");
                            child.entryName = fktGetStringEntry(childEntrys[0]["Name"], false, "ohneName");
                            child.entryRegex = fktGetStringEntry(childEntrys[0]["Regex"], false, "[0-9]");
                            child.entryStartPosition = fktGetBool(childEntrys[0]["startPosition"], false);
                            child.entryWebStatusTyp = (planWsKatTyp)Enum.Parse(typeof(planWsKatTyp), fktGetStringEntry(childEntrys[0]["WsKatTyp"], false, "Empty"));
                            child.entryDetailCubeLength = child.entryDefinition == planDefinitions.Cube ? fktGetIntEntry(childEntrys[0]["teilCubeLaenge"], 0) : -1;
                            child.entryWebStatusKatId = childEntrys[0]["WSKat_ID"] != null ? childEntrys[0]["WSKat_ID"] : 0;
                            child.entryHiearchyTypId = child.entryDefinition == planDefinitions.Hierarchy ? fktGetIntEntry(childEntrys[0]["PNHTy_ID"], 0) : 0;
                            child.entryHiearchyLevel = child.entryDefinition == planDefinitions.Hierarchy ? fktGetIntEntry(childEntrys[0]["PNHirLevel"], 0) : -1;


                            isRevision = fktGetBool(childEntrys[0]["istRevision"], false);
                            hlpStr = fktGetStringEntry(childEntrys[0]["Trennzeichen"], true, "");
                            if (isRevision)
                            {
                                if (hlpStr != "") child.entryFirstRevisionChar = hlpStr[0].ToString();
                            }

                            text = fktGetStringEntry(childEntrys[0]["Text"].ToString(), true, "");
                            if (child.entryDefinition == planDefinitions.Splitter)
                            {
                                text = fktGetStringEntry(childEntrys[0]["Trennzeichen"], false, "_");
                            }
                            child.entryText = text;
                            retStr.Add(child);
                            pnEinId = child.entryID;
                        }
                        else
                        {
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                setPlanEvent(this, "fktGetPlanValues", ex.Message);
            }
            return retStr;
        }
        /// <summary>
        /// Picks the structure to use for one AufGw and then fills its Project and ProjectKat from
        /// the database. Without a plan number, only project structures are considered and the
        /// first is taken. With a number, project and external structures are loaded; the first is
        /// the default, and the first one whose eeStuctureRegex matches planNr replaces it.
        /// </summary>
        public planValues fktGetPlanValues(object aufGwID, string planNr = "")
        {
            planValues retValues = new planValues();
            // A null ID returns an empty planValues without any query. An ID of 0, or text, is not
            // null, so it passes here, and fktGetPlanValuesList then loads the structures of all
            // AufGw.
            if (aufGwID != null)
            {
                bool searchOnlyProject = planNr == null || planNr.Trim() == "";
                List<planValues> list = fktGetPlanValuesList(aufGwID, searchOnlyProject);
                if (list.Count > 0)
                {
                    retValues = list[0];
                    // A single structure is used without testing its regex, so the result does not
                    // prove that planNr fits it.
                    if (!searchOnlyProject && list.Count > 1)
                    {
                        foreach (planValues pl in list)
                        {
                            if (Regex.IsMatch(planNr, pl.eeStuctureRegex))
                            {
                                retValues = pl;
                                break;
                            }
                        }
                    }
                    fktFillProjectValues(ref retValues, aufGwID);
                }
            }
            return retValues;
        }
        /// <summary>
        /// Resolves the AufGw from its AuftragNr and GewerkeNr, taking the first row if several
        /// match, and returns its first project structure. An unknown pair gives an empty
        /// planValues.
        /// </summary>
        public planValues fktGetPlanValues(string auftragNr, string gewerkNr)
        {
            planValues retValues = new planValues();
            string sqlGetAufGw = "SELECT ID_AufGw " +
                 " FROM tblAuftrGwerk " +
                 " left outer join tblAuftr on ID_Auftr = Auftr_ID " +
                 " left outer join tblGwerk on ID_Gwerk = Gwerk_ID " +
                 " where AuftragNr = '" + fktSqlText(auftragNr) + "' and GewerkeNr = '" + fktSqlText(gewerkNr) + "' ";
            DataTable tbAufGw = zInsSqlCon.zFktGetDataFromSQL(sqlGetAufGw);
            if (tbAufGw != null && tbAufGw.Rows.Count > 0)
                retValues = fktGetPlanValues(tbAufGw.Rows[0]["ID_AufGw"]);
            return retValues;
        }
        /// <summary>
        /// Turns the structure into a search pattern. Every entry except the project number and the
        /// separators gets "%", the SQL LIKE wildcard for any run of characters; Revision and
        /// FreeText entries are replaced as well.
        /// </summary>
        public void fktGetDatabaseSearchStructure(ref planValues planval)
        {
            for (int i = 0; i < planval.Count; i++)
            {
                if (planval[i].entryDefinition != planDefinitions.Project && planval[i].entryDefinition != planDefinitions.Splitter)
                    planval[i].entryText = "%";
            }
        }
        /// <summary>
        /// Builds a plan number for a parts list. The AufGw is found from AuftragNr and GewerkNr,
        /// the BauGr and Cube fields are set, Stückliste goes to eePlanPosition, and the text comes
        /// from eePlanNrWithRevision. If no AufGw matches, the empty structure is formatted as it
        /// is.
        /// </summary>
        public string fktGetPlanNumber(string AuftragNr, string GewerkNr, string BauGr, string Cube, string Stückliste)
        {
            planValues values = fktGetPlanValues(AuftragNr, GewerkNr);
            values._setDefinitionText(planDefinitions.BauGr, BauGr);
            values._setDefinitionText(planDefinitions.Cube, Cube);
            values.eePlanPosition = Stückliste;
            return values.eePlanNrWithRevision;
        }
        /// <summary>
        /// Overwrites the Project and ProjectKat texts with the AuftragNr and GewerkeNr of the
        /// given AufGw; DBNull columns become empty texts through ToString. With no matching row,
        /// the values stay as they were.
        /// </summary>
        public void fktFillProjectValues(ref planValues planvalues, object eeAufGwId)
        {
            try
            {
                DataTable tbAufGw = zInsSqlCon.zFktGetDataFromSQL("SELECT ID_AufGw, tblAuftr.AuftragNr, tblGwerk.GewerkeNr " +
                    " FROM tblAuftrGwerk " +
                    " left outer join tblAuftr on ID_Auftr = Auftr_ID " +
                    " left outer join tblGwerk on ID_Gwerk = Gwerk_ID " +
                    " where ID_AufGw = " + fktSqlId(eeAufGwId));
                if (tbAufGw.Rows.Count > 0)
                {
                    string AuftragNr = tbAufGw.Rows[0]["AuftragNr"] != null ? tbAufGw.Rows[0]["AuftragNr"].ToString() : "";
                    string GewerkeNr = tbAufGw.Rows[0]["GewerkeNr"] != null ? tbAufGw.Rows[0]["GewerkeNr"].ToString() : "";

                    planvalues._setDefinitionText(planDefinitions.Project, AuftragNr);
                    planvalues._setDefinitionText(planDefinitions.ProjectKat, GewerkeNr);

                }


            }
            catch (Exception ex)
            {
                setPlanEvent(this, "fktFillProjectValues", ex.Message);
            }
        }
        /// <summary>
        /// Maps each planAllowedChar name to the one-character class that the checks repeat
        /// entryLength times, so "AllLettersUpper" with length 3 gives "[A-Z]{3}". AllNumAndLetters
        /// also allows "_", while its upper and lower variants do not. Free maps to an empty
        /// pattern, whereas an empty stored Regex column is read back by fktGetPlanValues as
        /// "[0-9]".
        /// </summary>
        public Dictionary<string, object> fktGetPlanPartRegex()
        {
            Dictionary<string, object> ret = new Dictionary<string, object>();
            ret["AllNum"] = @"[0-9]";
            ret["AllLetters"] = @"[a-zA-Z]";
            ret["AllLettersUpper"] = @"[A-Z]";
            ret["AllLettersLower"] = @"[a-z]";
            ret["AllNumAndLetters"] = @"[0-9a-zA-Z_]";
            ret["AllNumAndLettersUpper"] = @"[0-9A-Z]";
            ret["AllNumAndLettersLower"] = @"[0-9a-z]";
            ret["Free"] = @"";
            return ret;
        }
        /// <summary>
        /// Lists the six category types usable in a structure, all planWsKatTyp members except
        /// Empty, with the member name as both key and value.
        /// </summary>
        public Dictionary<string, object> fktGetPlanWebStatusType()
        {
            Dictionary<string, object> ret = new Dictionary<string, object>();
            foreach (planWsKatTyp kat in Enum.GetValues(typeof(planWsKatTyp)))
            {
                if (kat != planWsKatTyp.Empty)
                    ret[kat.ToString()] = kat.ToString();
            }
            return ret;
        }
        /// <summary>
        /// Finds the tblDvCon rows for one parts list row. A plan number is built from its
        /// AuftragNr, GewerkeNr, BauGr, Cube and StkLsNr, and the drawing number is looked up too
        /// when it is set. Drawing results win when they exist; otherwise the rows found by the
        /// built number are returned. An unknown StklID returns an empty table with only an ID
        /// column.
        /// </summary>
        public DataTable fktGetConID(int StklID)
        {
            string sqlStk;
            DataTable tb;
            DataTable tbStk = new DataTable();
            DataTable tbZe = new DataTable();
            DataTable tbRet = new DataTable();
            tbStk.Columns.Add("ID");
            tbZe.Columns.Add("ID");



            sqlStk = "SELECT a.AuftragNr " +
                        " ,g.GewerkeNr " +
                        " ,b.Nr as BgNr " +
                        " ,c.Nr as CuNr " +
                        " ,st.StkLsNr " +
                        " ,st.StkLsIndex " +
                        " ,st.ZeichnungNr " +
                        " ,st.ZeichnungIndex " +
                        " ,ag.ID_AufGw " +
                        " FROM tblStkLs st " +
                        " left join tblAuftrGwerk ag on ag.ID_AufGw = st.AufGw_ID " +
                        " left join tblAuftr a on a.ID_Auftr = ag.Auftr_ID " +
                        " left join tblGwerk g on g.ID_Gwerk =ag.Gwerk_ID " +
                        " left join tblBauGr b on st.BauGr_ID = b.ID_BauGr " +
                        " left join tblCuben c on st.Cuben_ID = c.ID_Cuben " +
                        " where st.ID_StkLs = " + StklID;

            tb = zInsSqlCon.zFktGetDataFromSQL(sqlStk);
            // Only the first row is used. Its joined texts are empty when a join found nothing,
            // since DBNull gives "" through ToString.
            if (tb.Rows.Count > 0)
            {
                string StkNr = fktGetPlanNumber(tb.Rows[0]["AuftragNr"].ToString(),
                                            tb.Rows[0]["GewerkeNr"].ToString(),
                                            tb.Rows[0]["BgNr"].ToString(),
                                            tb.Rows[0]["CuNr"].ToString(),
                                            tb.Rows[0]["StkLsNr"].ToString());

                object objZNNr = tb.Rows[0]["ZeichnungNr"];
                // The drawing revision is ZeichnungIndex when it is filled and StkLsIndex
                // otherwise.
                if (objZNNr != null && objZNNr.ToString() != "")
                {
                    string zeIndex = tb.Rows[0]["StkLsIndex"].ToString();
                    object objZeIndex = tb.Rows[0]["ZeichnungIndex"];
                    if (objZeIndex != null && objZeIndex.ToString() != "") zeIndex = objZeIndex.ToString();
                    tbZe = fktGetConID(tb.Rows[0]["ZeichnungNr"].ToString(), zeIndex, tb.Rows[0]["ID_AufGw"]);
                }

                // The built number is always looked up with the parts list's own StkLsIndex, even
                // when the drawing lookup also runs.
                tbStk = fktGetConID(StkNr, tb.Rows[0]["StkLsIndex"].ToString(), tb.Rows[0]["ID_AufGw"]);
            }


            if (tbZe.Rows.Count > 0)
                tbRet = tbZe;
            else
                tbRet = tbStk;

            return tbRet;
        }
        /// <summary>
        /// Returns ID and Revision, both as text, for every tblDvCon row of the AufGw with this
        /// Bezeichnung whose tblKenZi row leads to a tblMaske row with Bezeichnung equal to Maske.
        /// An empty Rev returns all revisions in descending Revision order. A null Rev is not
        /// empty, so it adds a test for an empty revision.
        /// </summary>
        public DataTable fktGetConID(string ZnNr, string Rev, object AufGw_ID, string Maske = "Zeichnung")
        {
            DataTable tbRet = new DataTable();
            tbRet.Columns.Add("ID");
            tbRet.Columns.Add("Revision");

            string sql = "SELECT dc.* " +
                         " FROM tblDvCon dc " +
                         " join tblKenZi kz on kz.ID_KenZi = dc.KenZi_ID " +
                         " join tblMaske ma on ma.ID_Maske = kz.Maske_ID " +
                         " where dc.Bezeichnung= '" + fktSqlText(ZnNr) + "' " +
                         " and ma.Bezeichnung ='" + fktSqlText(Maske) + "' " +
                         " and dc.AufGw_ID = " + fktSqlId(AufGw_ID);
            if (Rev != "")
                sql = sql + " and dc.Revision= '" + fktSqlText(Rev) + "' ";
            sql += " order by dc.Revision desc";

            DataTable tb = zInsSqlCon.zFktGetDataFromSQL(sql);
            if (tb.Rows.Count > 0)
            {
                for (int i = 0; i < tb.Rows.Count; i++)
                {
                    DataRow row = tbRet.NewRow();
                    row["ID"] = tb.Rows[i]["ID_DvCon"].ToString();
                    row["Revision"] = tb.Rows[i]["Revision"].ToString();
                    tbRet.Rows.Add(row);
                }
            }

            return tbRet;
        }
        /// <summary>
        /// Resolves the hierarchy path of a structure to tblPNHir IDs from tables already loaded in
        /// pnHirValues, without database access. For each level from 0 to LevelTiefe-1, the
        /// Hierarchy entry of that type and level is taken. The node whose Nummer equals its text
        /// or its value is then searched under the node found one level up. For example, LevelTiefe
        /// 3 with entries "A", "01" and "X" gives three IDs, top-down.
        /// </summary>
        public List<object> fktGetPnHierIds(planValues planValues, int hirTypID, DataSet pnHirValues, bool onlyComplete = false)
        {
            List<object> vStrResult = new List<object>();
            if (pnHirValues.Tables.Contains("tblPNHTy") && pnHirValues.Tables.Contains("tblPNHir"))
            {
                DataRow[] dtTypes = pnHirValues.Tables["tblPNHTy"].Select("ID_PNHTy = " + hirTypID);
                if (dtTypes.Length > 0)
                {
                    // The cast unboxes LevelTiefe directly, so the column must hold an Int32; any
                    // other numeric type throws InvalidCastException.
                    int intLevel = (int)dtTypes[0]["LevelTiefe"];

                    object iPar = dtTypes[0]["AufGw_ID"];
                    // lastID 0 marks the top level, where the filter asks for a null
                    // PNHir_ID_parent. After that it holds the ID found one level up.
                    object lastID = 0;
                    for (int j = 0; j < intLevel; j++)
                    {
                        planValue pln = planValues.getValue(planDefinitions.Hierarchy, planWsKatTyp.Empty, hirTypID, j);
                        if (pln != null)
                        {
                            string where = "(Nummer = '" + fktSqlText(pln.entryText) + "' or Nummer = '" + fktSqlText(pln.entryValue) + "') and PNHTy_ID = " + hirTypID +
                                          " and PNHir_ID_parent ";
                            where += lastID.Equals(0) ? "is null " : " = " + lastID;
                            // Nummer may match either the entry's raw text or its value, so both
                            // forms of the same node are accepted.
                            DataRow[] dtHierarchy = pnHirValues.Tables["tblPNHir"].Select(where);
                            if (dtHierarchy.Length > 0)
                            {
                                lastID = dtHierarchy[0]["ID_PNHir"];
                                vStrResult.Add(lastID);
                            }
                            else
                            {
                                // A gap ends the walk. The IDs found so far are returned, or none
                                // at all with onlyComplete, so a caller asking for complete paths
                                // never receives a partial one. For example, if "01" is missing,
                                // the result is just the ID of "A", or empty.
                                if (onlyComplete) vStrResult = new List<object>();
                                break;
                            }
                        }
                        else
                        {
                            if (onlyComplete) vStrResult = new List<object>();
                            break;
                        }
                    }
                }
            }

            return vStrResult;
        }
        /// <summary>
        /// Performs the same walk as the DataSet overload, but the type row is read from tblPNHTy
        /// and each level is one query against tblPNHir. A missing entry or node ends the walk, and
        /// onlyComplete then discards the partial path.
        /// </summary>
        public List<object> fktGetPnHierIds(planValues planValues, int hirTypID, bool onlyComplete = false)
        {
            List<object> vStrResult = new List<object>();
            DataTable tbTypes = zInsSqlCon.zFktGetDataFromSQL("SELECT ID_PNHTy,AufGw_ID,Name,LevelTiefe FROM tblPNHTy where ID_PNHTy = " + hirTypID);
            if (tbTypes != null && tbTypes.Rows.Count > 0)
            {
                int intLevel = (int)tbTypes.Rows[0]["LevelTiefe"];
                object iPar = tbTypes.Rows[0]["AufGw_ID"];
                object lastID = 0;
                for (int j = 0; j < intLevel; j++)
                {
                    planValue pln = planValues.getValue(planDefinitions.Hierarchy, planWsKatTyp.Empty, hirTypID, j);

                    if (pln != null)
                    {
                        string sql = "Select * from tblPNHir where (Nummer = '" + fktSqlText(pln.entryText) + "' or Nummer = '" + fktSqlText(pln.entryValue) + "') and PNHTy_ID = " + hirTypID +
                                      " and PNHir_ID_parent ";
                        sql += lastID.Equals(0) ? "is null " : " = " + lastID;

                        DataTable tbHier = zInsSqlCon.zFktGetDataFromSQL(sql);
                        if (tbHier.Rows.Count > 0)
                        {
                            lastID = tbHier.Rows[0]["ID_PNHir"];
                            vStrResult.Add(lastID);
                        }
                        else
                        {
                            if (onlyComplete) vStrResult = new List<object>();
                            break;
                        }
                    }
                    else
                    {
                        if (onlyComplete) vStrResult = new List<object>();
                        break;
                    }
                }
            }

            return vStrResult;
        }
        /// <summary>
        /// Works like fktGetPnHierIds, but a node missing at some level is inserted into tblPNHir
        /// under the node found one level up. It is then read back with the same query to get its
        /// new ID, so the path continues below it. A missing entry in the structure still ends the
        /// walk early, and no onlyComplete option applies here.
        /// </summary>
        public List<object> fktSetPnHierIds(planValues planValues, int hirTypID)
        {
            List<object> vStrResult = new List<object>();
            DataTable tbTypes = zInsSqlCon.zFktGetDataFromSQL("SELECT ID_PNHTy,AufGw_ID,Name,LevelTiefe FROM tblPNHTy where ID_PNHTy = " + hirTypID);
            if (tbTypes != null && tbTypes.Rows.Count > 0)
            {
                int intLevel = (int)tbTypes.Rows[0]["LevelTiefe"];
                object iPar = tbTypes.Rows[0]["AufGw_ID"];
                object lastID = 0;
                for (int j = 0; j < intLevel; j++)
                {
                    planValue pln = planValues.getValue(planDefinitions.Hierarchy, planWsKatTyp.Empty, hirTypID, j);

                    if (pln != null)
                    {
                        string sql = "Select * from tblPNHir where (Nummer = '" + fktSqlText(pln.entryText) + "' or Nummer = '" + fktSqlText(pln.entryValue) + "') and PNHTy_ID = " + hirTypID +
                                      " and PNHir_ID_parent ";
                        sql += lastID.Equals(0) ? "is null " : " = " + lastID;

                        DataTable tbHier = zInsSqlCon.zFktGetDataFromSQL(sql);
                        if (tbHier.Rows.Count > 0)
                        {
                            lastID = tbHier.Rows[0]["ID_PNHir"];
                            vStrResult.Add(lastID);
                        }
                        else
                        {
                            // At level 0 the new row gets a NULL parent; below that, it gets the
                            // ID found one level up. The loop index j is stored as Level.
                            string sParent = lastID.Equals(0) ? "null" : lastID.ToString();
                            // Sort takes the entry's value as a number when it is one and 99
                            // otherwise, so "05" sorts as 5 and "B1" as 99. Nummer is stored from
                            // entryValue, while the search also accepts entryText.
                            int intSort = fktGetIntEntry(pln.entryValue, 99);
                            string sqlAdd = "insert into tblPNHir (Nummer,Level,Sort,PNHTy_ID,PNHir_ID_parent) values ('" + fktSqlText(pln.entryValue) + "'," + j +
                                "," + intSort + "," + hirTypID + "," + sParent + ")";
                            zInsSqlCon.zFktSetData(sqlAdd);

                            // If the read-back finds no row, no ID is added, and the next level is
                            // searched under the previous node again.
                            tbHier = zInsSqlCon.zFktGetDataFromSQL(sql);
                            if (tbHier.Rows.Count > 0)
                            {
                                lastID = tbHier.Rows[0]["ID_PNHir"];
                                vStrResult.Add(lastID);
                            }
                        }
                    }
                    else
                    {
                        break;
                    }
                }
            }

            return vStrResult;
        }
        /// <summary>
        /// In-memory variant of fktSetPnHierIds. Missing nodes are added as new rows to the
        /// tblPNHir table of pnHirValues, and nothing is written to the database. createNew is only
        /// ever set to true here, so the caller must initialise it; afterwards it shows whether
        /// rows were added.
        /// </summary>
        public List<object> fktSetPnHierIds(planValues planValues, int hirTypID, ref DataSet pnHirValues, ref bool createNew)
        {
            List<object> vStrResult = new List<object>();
            if (pnHirValues.Tables.Contains("tblPNHTy") && pnHirValues.Tables.Contains("tblPNHir"))
            {
                DataRow[] dtTypes = pnHirValues.Tables["tblPNHTy"].Select("ID_PNHTy = " + hirTypID);
                if (dtTypes.Length > 0)
                {
                    int intLevel = (int)dtTypes[0]["LevelTiefe"];
                    object iPar = dtTypes[0]["AufGw_ID"];
                    object lastID = 0;
                    for (int j = 0; j < intLevel; j++)
                    {
                        planValue pln = planValues.getValue(planDefinitions.Hierarchy, planWsKatTyp.Empty, hirTypID, j);

                        if (pln != null)
                        {
                            string sql = "(Nummer = '" + fktSqlText(pln.entryText) + "' or Nummer = '" + fktSqlText(pln.entryValue) + "') and PNHTy_ID = " + hirTypID +
                                          " and PNHir_ID_parent ";
                            sql += lastID.Equals(0) ? "is null " : " = " + lastID;

                            DataRow[] dtHierarchy = pnHirValues.Tables["tblPNHir"].Select(sql);
                            if (dtHierarchy.Length > 0)
                            {
                                lastID = dtHierarchy[0]["ID_PNHir"];
                                vStrResult.Add(lastID);
                            }
                            else
                            {
                                object sParent = lastID.Equals(0) ? DBNull.Value : lastID;
                                int intSort = fktGetIntEntry(pln.entryValue, 99);
                                DataRow dtRowAdd = pnHirValues.Tables["tblPNHir"].NewRow();
                                dtRowAdd["Nummer"] = pln.entryValue;
                                dtRowAdd["Level"] = j;
                                dtRowAdd["Sort"] = intSort;
                                dtRowAdd["PNHTy_ID"] = hirTypID;
                                dtRowAdd["PNHir_ID_parent"] = sParent;
                                pnHirValues.Tables["tblPNHir"].Rows.Add(dtRowAdd);
                                // The ID is read from the new row after Rows.Add, so the tblPNHir
                                // table has to fill ID_PNHir itself, for example as an
                                // auto-increment column, for the next level to find its parent.
                                lastID = dtRowAdd["ID_PNHir"];
                                vStrResult.Add(lastID);
                                createNew = true;
                            }
                        }
                        else
                        {
                            break;
                        }
                    }
                }
            }

            return vStrResult;
        }

        /// <summary>
        /// Resolves the field texts of a filled structure to the row IDs of their lookup tables.
        /// All twelve keys are always returned; a key stays null when its field is absent or not
        /// found, and all keys stay null for an empty structure. AufGw_ID is taken from the
        /// structure itself rather than looked up. Each lookup takes the first matching row.
        /// </summary>
        public Dictionary<string, object> fktGetIdObject(planValues znStr)
        {
            Dictionary<string, object> result = new Dictionary<string, object> {
            { "AufGw_ID", null},
            { "BauGr_ID", null},
            { "Cuben_ID", null},
            { "WeSta_ID_DE", null},
            { "BGwrk_ID", null },
            { "DcArt_ID", null },
            { "Hbaut_ID", null },
            { "HBaAb_ID", null },
            { "HEtag_ID", null },
            { "HNutz_ID", null },
            { "HRaum_ID", null },
            { "HFlch_ID", null }
        };
            if (znStr.Count > 0)
            {

                result["AufGw_ID"] = znStr.eeDefinitionAufGw;

                string bauGruNr = znStr._getDefinitionText(planDefinitions.BauGr);
                DataTable tbBauGr = new DataTable();
                // A null text skips the query, and the empty DataTable then leaves the key null.
                if (bauGruNr != null)
                    tbBauGr = zInsSqlCon.zFktGetDataFromSQL("SELECT * FROM tblBauGr where AufGw_ID = " + fktSqlId(znStr.eeDefinitionAufGw) + " and Nr = '" + fktSqlText(bauGruNr) + "'");

                string dcArtNr = znStr._getDefinitionText(planDefinitions.DcArt);
                DataTable tbDcArt = new DataTable();
                if (dcArtNr != null)
                    tbDcArt = zInsSqlCon.zFktGetDataFromSQL("SELECT * FROM tblDcArt where AufGw_ID = " + fktSqlId(znStr.eeDefinitionAufGw) + " and Nr = '" + fktSqlText(dcArtNr) + "'");

                string cubeNr = znStr._getDefinitionText(planDefinitions.Cube);
                DataTable tbCube = new DataTable();
                if (cubeNr != null)
                    tbCube = zInsSqlCon.zFktGetDataFromSQL("SELECT * FROM tblCuben where AufGw_ID = " + fktSqlId(znStr.eeDefinitionAufGw) + " and Nr = '" + fktSqlText(cubeNr) + "'");

                string hobBauteNr = znStr._getDefinitionText(planDefinitions.HobBaute);
                DataTable tbHobBaute = new DataTable();
                if (hobBauteNr != null)
                    tbHobBaute = zInsSqlCon.zFktGetDataFromSQL("SELECT * FROM tblHobBaute " +
                        " where AufGw_ID = " + fktSqlId(znStr.eeDefinitionAufGw) + " and Nr = '" + fktSqlText(hobBauteNr) + "'");

                string hobBaAbsNr = znStr._getDefinitionText(planDefinitions.HobBaAbs);
                DataTable tbHoBaAb = new DataTable();
                // The Hob levels below tblHobBaute are scoped to the AufGw by joining up to
                // tblHobBaute.AufGw_ID. Only the Nr of each level is matched, not the parent
                // numbers in the same plan number, so the first row with that Nr anywhere in the
                // AufGw is taken.
                if (hobBaAbsNr != null)
                    tbHoBaAb = zInsSqlCon.zFktGetDataFromSQL("SELECT tblHobBaAbs.* " +
                        " FROM tblHobBaAbs " +
                        " left outer join tblHobBaute on tblHobBaute.ID_Hbaut = tblHobBaAbs.Hbaut_ID " +
                        " where tblHobBaute.AufGw_ID = " + fktSqlId(znStr.eeDefinitionAufGw) + " and tblHobBaAbs.Nr = '" + fktSqlText(hobBaAbsNr) + "'");

                string hobEtageNr = znStr._getDefinitionText(planDefinitions.HobEtage);
                DataTable tbHoEtag = new DataTable();
                if (hobEtageNr != null)
                    tbHoEtag = zInsSqlCon.zFktGetDataFromSQL("SELECT tblHobEtage.* " +
                        " FROM tblHobEtage " +
                        " left outer join tblHobBaAbs on tblHobBaAbs.ID_HBaAb = tblHobEtage.HBaAb_ID " +
                        " left outer join tblHobBaute on tblHobBaute.ID_Hbaut = tblHobBaAbs.Hbaut_ID " +
                        " where tblHobBaute.AufGw_ID = " + fktSqlId(znStr.eeDefinitionAufGw) + " and tblHobEtage.Nr = '" + fktSqlText(hobEtageNr) + "'");

                string hobNutzENr = znStr._getDefinitionText(planDefinitions.HobNutzE);
                DataTable tbHoNutz = new DataTable();
                if (hobNutzENr != null)
                    tbHoNutz = zInsSqlCon.zFktGetDataFromSQL("SELECT tblHobNutzE.* " +
                        " FROM tblHobNutzE " +
                        " left outer join tblHobEtage on tblHobEtage.ID_HEtag = tblHobNutzE.HEtag_ID " +
                        " left outer join tblHobBaAbs on tblHobBaAbs.ID_HBaAb = tblHobEtage.HBaAb_ID " +
                        " left outer join tblHobBaute on tblHobBaute.ID_Hbaut = tblHobBaAbs.Hbaut_ID " +
                        " where tblHobBaute.AufGw_ID = " + fktSqlId(znStr.eeDefinitionAufGw) + " and tblHobNutzE.Nr = '" + fktSqlText(hobNutzENr) + "'");

                // Rooms are found along two paths, through tblHobNutzE and through the link table
                // tblHobEtageRaume. UNION merges both and drops duplicate rows.
                string hobRaumeNr = znStr._getDefinitionText(planDefinitions.HobRaume);
                DataTable tbHoRaum = new DataTable();
                if (hobRaumeNr != null)
                    tbHoRaum = zInsSqlCon.zFktGetDataFromSQL("SELECT tblHobRaume.* " +
                        " FROM tblHobRaume " +
                        " left outer join tblHobNutzE on tblHobNutzE.ID_HNutz = tblHobRaume.HNutz_ID " +
                        " left outer join tblHobEtage on tblHobEtage.ID_HEtag = tblHobNutzE.HEtag_ID " +
                        " left outer join tblHobBaAbs on tblHobBaAbs.ID_HBaAb = tblHobEtage.HBaAb_ID " +
                        " left outer join tblHobBaute on tblHobBaute.ID_Hbaut = tblHobBaAbs.Hbaut_ID " +
                        " where tblHobBaute.AufGw_ID = " + fktSqlId(znStr.eeDefinitionAufGw) + " and tblHobRaume.Nr = '" + fktSqlText(hobRaumeNr) + "' " +
                        " union " +
                        " SELECT tblHobRaume.* " +
                        " FROM tblHobRaume " +
                        " left outer join tblHobEtageRaume on tblHobEtageRaume.HRaum_ID = tblHobRaume.ID_HRaum " +
                        " left outer join tblHobEtage on tblHobEtage.ID_HEtag = tblHobEtageRaume.HEtag_ID " +
                        " left outer join tblHobBaAbs on tblHobBaAbs.ID_HBaAb = tblHobEtage.HBaAb_ID " +
                        " left outer join tblHobBaute on tblHobBaute.ID_Hbaut = tblHobBaAbs.Hbaut_ID " +
                        " where tblHobBaute.AufGw_ID = " + fktSqlId(znStr.eeDefinitionAufGw) + " and tblHobRaume.Nr = '" + fktSqlText(hobRaumeNr) + "'");

                string hobFlchNr = znStr._getDefinitionText(planDefinitions.HobFlche);
                DataTable tbHoFlch = new DataTable();
                if (hobFlchNr != null)
                    tbHoFlch = zInsSqlCon.zFktGetDataFromSQL("SELECT tblHobFlche.* " +
                        " FROM tblHobFlche " +
                        " left outer join tblHobEtage on tblHobEtage.ID_HEtag = tblHobFlche.HEtag_ID " +
                        " left outer join tblHobBaAbs on tblHobBaAbs.ID_HBaAb = tblHobEtage.HBaAb_ID " +
                        " left outer join tblHobBaute on tblHobBaute.ID_Hbaut = tblHobBaAbs.Hbaut_ID " +
                        " where tblHobBaute.AufGw_ID = " + fktSqlId(znStr.eeDefinitionAufGw) + " and tblHobFlche.Nr = '" + fktSqlText(hobFlchNr) + "'");

                // Only the entry of type StatusDetailEngeneering is resolved, and only within the
                // category whose Bezeichnung is 'Status Detail Engineering'. Other web status
                // entries get no key.
                string webStatusNr = znStr._getDefinitionText(planDefinitions.WebStatus, planWsKatTyp.StatusDetailEngeneering);
                DataTable tbWstatus = new DataTable();
                if (webStatusNr != null)
                    tbWstatus = zInsSqlCon.zFktGetDataFromSQL("SELECT st.* " +
                        " FROM tblWebStatu st " +
                        " left outer join tblWebStatuKateg ka on ka.ID_WSKat = st.WSKat_ID " +
                        " where ka.Bezeichnung = 'Status Detail Engineering' and AufGw_ID = " + fktSqlId(znStr.eeDefinitionAufGw) + " and Nr = '" + fktSqlText(webStatusNr) + "' " +
                        " ");

                // The BimGwerk text is used as it stands, without the leading-zero trimming that
                // fktIsBimGwerk applies.
                string bimGwerkNr = znStr._getDefinitionText(planDefinitions.BimGwerk);
                DataTable tbBimGwerk = new DataTable();
                if (bimGwerkNr != null)
                    tbBimGwerk = zInsSqlCon.zFktGetDataFromSQL("SELECT * FROM tblBimGwerk where ID_BGwrk = '" + fktSqlText(bimGwerkNr) + "'");

                if (tbBauGr.Rows.Count > 0) result["BauGr_ID"] = tbBauGr.Rows[0]["ID_BauGr"];
                if (tbCube.Rows.Count > 0) result["Cuben_ID"] = tbCube.Rows[0]["ID_Cuben"];
                if (tbWstatus.Rows.Count > 0) result["WeSta_ID_DE"] = tbWstatus.Rows[0]["ID_WeSta"];
                if (tbBimGwerk.Rows.Count > 0) result["BGwrk_ID"] = tbBimGwerk.Rows[0]["ID_BGwrk"];
                if (tbDcArt.Rows.Count > 0) result["DcArt_ID"] = tbDcArt.Rows[0]["ID_DcArt"];
                if (tbHobBaute.Rows.Count > 0) result["Hbaut_ID"] = tbHobBaute.Rows[0]["ID_Hbaut"];
                if (tbHoBaAb.Rows.Count > 0) result["HBaAb_ID"] = tbHoBaAb.Rows[0]["ID_HBaAb"];
                if (tbHoEtag.Rows.Count > 0) result["HEtag_ID"] = tbHoEtag.Rows[0]["ID_HEtag"];
                if (tbHoNutz.Rows.Count > 0) result["HNutz_ID"] = tbHoNutz.Rows[0]["ID_HNutz"];
                if (tbHoRaum.Rows.Count > 0) result["HRaum_ID"] = tbHoRaum.Rows[0]["ID_HRaum"];
                if (tbHoFlch.Rows.Count > 0) result["HFlch_ID"] = tbHoFlch.Rows[0]["ID_HFlch"];
            }
            return result;
        }

        /// <summary>
        /// Maps a letter or digit revision to a two-digit number string, or returns "" when that is
        /// not possible. The letter test runs on the upper-cased text, so "c" and "C" are treated
        /// alike. One or two digits are only left-padded, so "5" with length 2 gives "05".
        /// </summary>
        public string fktConvertRevision(string IndexText, int RevisionLength)
        {
            string RevisionNr = IndexText;
            string outString = "";
            if (Regex.IsMatch(RevisionNr.ToUpper(), @"^[A-Z][A-Z]?$"))
            {
                RevisionNr = RevisionNr.ToUpper();
                if (RevisionNr.Length == 1)
                {
                    // A single letter gives its code minus 65, so "A" is 0 and "Z" is 25, padded
                    // with zeros to RevisionLength. With length 2, "C" gives "02".
                    RevisionNr = (char.Parse(RevisionNr) - 65).ToString().PadLeft(RevisionLength, '0');
                }
                else if (RevisionNr.Length == 2)
                {
                    // Two letters give (first code − 64) × (second code − 39). For example, "AB"
                    // is 1 × 27 = 27, and "ZZ" is 26 × 51 = 1326.
                    int ends1 = char.Parse("" + RevisionNr.Substring(0, 1)) - 64;
                    int ends2 = char.Parse("" + RevisionNr.Substring(1, 1)) - 39;
                    RevisionNr = ((ends1 * ends2)).ToString().PadLeft(RevisionLength, '0');
                }
            }
            else if (Regex.IsMatch(RevisionNr, @"^[0-9][0-9]?$"))
            {
                RevisionNr = RevisionNr.PadLeft(RevisionLength, '0');
            }

            // Only an exactly two-digit result is returned. "1326", a single digit from
            // RevisionLength 1 and a padded "002" from RevisionLength 3 all give "". So does any
            // text that neither branch accepted, such as "A1" or "123".
            if (Regex.IsMatch(RevisionNr, @"^[0-9][0-9]$"))
            {
                outString = RevisionNr;
            }
            return outString;
        }
        /// <summary>
        /// Adds one column per non-separator entry, named columnNamePrefix plus the entry name, and
        /// fills it for each row whose planNrColumn text contains a plan number. The number is
        /// searched across the structures of all AufGw, then parsed against those of AufGwID.
        /// Columns appear only for rows that yield entries, and rows without a number keep DBNull.
        /// Entries with the same name share one column, and the later entry wins.
        /// </summary>
        public void fktCreatePlanColumns(ref DataTable table, object AufGwID, string planNrColumn, string columnNamePrefix = "PlNr_", string revisionColumn = "")
        {
            for (int i = 0; i < table.Rows.Count; i++)
            {
                // The whole cell text is searched, so a number embedded in longer text is found. A
                // DBNull cell becomes "" and gives no number.
                string foundPlanNumber = fktSearchPlanNumber(fktGetStringEntry(table.Rows[i][planNrColumn], true), null, false, false);
                if (foundPlanNumber != "")
                {
                    planValues pv = fktTestPlanNumber(foundPlanNumber, AufGwID);
                    for (int j = 0; j < pv.Count; j++)
                    {
                        if (pv[j].entryDefinition != planDefinitions.Splitter)
                        {
                            string planColumnName = columnNamePrefix + pv[j].entryName;
                            if (!table.Columns.Contains(planColumnName))
                                table.Columns.Add(planColumnName);

                            // The revision comes from revisionColumn when that column exists.
                            // Otherwise the parsed revision is written only when the found number
                            // differs from the number without revision, so a number given without
                            // its revision leaves the cell unset.
                            if (pv[j].entryDefinition == planDefinitions.Revision)
                            {
                                if (revisionColumn != null && table.Columns.Contains(revisionColumn))
                                    table.Rows[i][planColumnName] = table.Rows[i][revisionColumn];
                                else if (foundPlanNumber != pv.eePlanNrWithoutRevision)
                                    table.Rows[i][planColumnName] = pv[j].entryValue;
                            }
                            else
                                table.Rows[i][planColumnName] = pv[j].entryValue;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Builds field-name/value pairs for an upload mask. Each entry kind that has a target
        /// field gets its field name, translated through tblUplLiFeldr, and a value that is either
        /// the entry value itself or a looked-up ID. Field names use aufGwID, while the value
        /// lookups use the structure's own eeDefinitionAufGw. Kinds without a case here, such as
        /// Hierarchy, CurrentNumber or the Hob kinds, produce no pair.
        /// </summary>
        public Dictionary<string, string> fktGetPlanEntryValues(planValues planVal, object aufGwID, string maskID)
        {
            Dictionary<string, string> tu = new Dictionary<string, string>();
            object AufGwId = planVal.eeDefinitionAufGw;
            string sql = "SELECT tblUplLiFeldr.Feld " +
                         " , tblUplLiFeldr.Uebersetzung ";
            sql = sql + " FROM tblUplLiFeldr ";
            // Only rows with a null Namespace are read as translations, and maskID is compared as
            // quoted text.
            sql = sql + " WHERE Maske_ID = '" + fktSqlText(maskID) + "' and AufGw_ID = " + fktSqlId(aufGwID) + " and Namespace is null";
            DataTable tbAll = zInsSqlCon.zFktGetDataFromSQL(sql);

            for (int i = 0; i < planVal.Count; i++)
            {
                planValue pl = planVal[i];
                string sql1 = "";
                string Spaltenname = "";
                string eeStringVal = fktGetStringEntry(pl.entryValue, true, "");
                string eeStringID = "";
                if (pl.entryDefinition == planDefinitions.BauGr)
                {
                    Spaltenname = fktGetUpLiFeld("BauGr", tbAll);
                    sql1 = "SELECT ID_BauGr as ID FROM tblBauGr where AufGw_ID = " + fktSqlId(AufGwId) + " and Nr = '" + fktSqlText(eeStringVal) + "'";
                }
                else if (pl.entryDefinition == planDefinitions.DcArt)
                {
                    Spaltenname = fktGetUpLiFeld("DokumentArtNr", tbAll);
                    sql1 = "SELECT ID_DcArt as ID FROM tblDcArt where AufGw_ID = " + fktSqlId(AufGwId) + " and Nr = '" + fktSqlText(eeStringVal) + "'";
                }

                else if (pl.entryDefinition == planDefinitions.Cube)
                {
                    Spaltenname = fktGetUpLiFeld("Kube", tbAll);
                    sql1 = "SELECT ID_Cuben as ID FROM tblCuben where AufGw_ID = " + fktSqlId(AufGwId) + " and Nr = '" + fktSqlText(eeStringVal) + "'";
                }
                else if (pl.entryDefinition == planDefinitions.Revision)
                {
                    Spaltenname = fktGetUpLiFeld("Revision", tbAll);
                    eeStringID = eeStringVal;
                }
                else if (pl.entryDefinition == planDefinitions.WebStatus)
                {
                    // WebStatus entries choose their field by category type. DocumentType, Planner
                    // and StatusDetailEngeneering get the ID_WeSta of the matching status, and
                    // PartType and PositionCategory get the text Nr-Text instead. Phase and Empty
                    // get no field at all.
                    if (pl.entryWebStatusTyp == planWsKatTyp.DocumentType)
                        Spaltenname = fktGetUpLiFeld("DokumentArtNr", tbAll);
                    else if (pl.entryWebStatusTyp == planWsKatTyp.PartType)
                    {
                        Spaltenname = fktGetUpLiFeld("Bauteilart", tbAll);
                        object kat = pl.entryWebStatusKatId;
                        // The + concatenation follows SQL Server syntax, so Nr "03" and Text
                        // "Beam" produce the value "03-Beam".
                        sql1 = "SELECT Nr + '-' + Text as ID " +
                                     " FROM tblWebStatu " +
                                     " where AufGw_ID = " + fktSqlId(AufGwId) + " and WSKat_ID = " + fktSqlId(kat) + " and Nr = '" + fktSqlText(eeStringVal) + "'";
                    }
                    else if (pl.entryWebStatusTyp == planWsKatTyp.Planner)
                        Spaltenname = fktGetUpLiFeld("TechBüro", tbAll);
                    else if (pl.entryWebStatusTyp == planWsKatTyp.PositionCategory)
                    {
                        Spaltenname = fktGetUpLiFeld("PosKateg", tbAll);
                        object kat = pl.entryWebStatusKatId;

                        sql1 = "SELECT Nr + '-' + Text as ID " +
                                     " FROM tblWebStatu " +
                                     " where AufGw_ID = " + fktSqlId(AufGwId) + " and WSKat_ID = " + fktSqlId(kat) + " and Nr = '" + fktSqlText(eeStringVal) + "'";
                    }
                    else if (pl.entryWebStatusTyp == planWsKatTyp.StatusDetailEngeneering)
                        Spaltenname = fktGetUpLiFeld("StatusDE", tbAll);

                    // Fallback for the category types that chose a field but no query above; it
                    // resolves the status to its ID_WeSta.
                    if (Spaltenname != "" && sql1 == "")
                    {
                        object kat = pl.entryWebStatusKatId;
                        sql1 = "SELECT ID_WeSta as ID " +
                                     " FROM tblWebStatu " +
                                     " where AufGw_ID = " + fktSqlId(AufGwId) + " and WSKat_ID = " + fktSqlId(kat) + " and Nr = '" + fktSqlText(eeStringVal) + "'";
                    }
                }
                else if (pl.entryDefinition == planDefinitions.PositionNumber)
                {
                    Spaltenname = fktGetUpLiFeld("PosNr", tbAll);
                    eeStringID = eeStringVal;
                }

                if (sql1 != "")
                {
                    DataTable tbL = zInsSqlCon.zFktGetDataFromSQL(sql1);
                    // Only the first row is used, and only when no value was set directly. A
                    // lookup that finds nothing still writes the field, with an empty value.
                    if (tbL != null && tbL.Rows.Count > 0 && eeStringID == "")
                    {
                        eeStringID = fktGetStringEntry(tbL.Rows[0]["ID"], true, "");
                    }
                }

                // Two entries that resolve to the same field name overwrite each other, and the
                // later one in the structure wins.
                if (Spaltenname != "")
                {
                    tu[Spaltenname] = eeStringID;
                }

            }
            return tu;
        }
        /// <summary>
        /// Returns the translation stored for a field name, or the name itself when there is no row
        /// or the translation is empty; for example, "BauGr" without a row stays "BauGr". The name
        /// goes into the DataTable filter inside single quotes as it is.
        /// </summary>
        private string fktGetUpLiFeld(string upliFeld, DataTable upLiFields)
        {
            DataRow[] found = upLiFields.Select("Feld = '" + upliFeld + "'");
            if (found.Length > 0)
            {
                string upli = fktGetStringEntry(found[0]["Uebersetzung"], true, "");
                if (upli != "")
                    upliFeld = upli;
            }
            return upliFeld;
        }
        /// <summary>
        /// Collects selection lists for the entries of a structure into one DataSet, with one table
        /// of Nummer and Bezeichnung per lookup kind, named after the definition. WebStatus table
        /// names get "|" and the category type, and Hierarchy names get "|" and type and level.
        /// Revision lists are generated instead of queried, any DCC entry pulls in the tables of
        /// all five DCC kinds, and Hierarchy entries add their type associations as "tblPNHAs".
        /// </summary>
        public DataSet fktGetPlanData(planValues planVal, bool webNames)
        {
            DataSet ds = new DataSet();
            object AufGwId = planVal.eeDefinitionAufGw;
            bool dccA1ad = false;
            bool dccA2ad = false;
            bool dccA3ad = false;
            bool dccN1ad = false;
            bool dccA4ad = false;

            List<object> HircTypes = new List<object>();
            for (int i = 0; i < planVal.Count; i++)
            {
                planValue pl = planVal[i];
                string sql = "";
                string helpAddTxt = "";
                if (pl.entryDefinition == planDefinitions.BauGr)
                {
                    sql = "SELECT Nr as Nummer,Bezeichnung FROM tblBauGr where AufGw_ID = " + fktSqlId(AufGwId);
                }
                else if (pl.entryDefinition == planDefinitions.DcArt)
                {
                    sql = "SELECT Nr as Nummer,Bezeichnung FROM tblDcArt where AufGw_ID = " + fktSqlId(AufGwId);
                }
                else if (pl.entryDefinition == planDefinitions.BimGwerk)
                {
                    sql = "SELECT ID_BGwrk as Nummer,Bezeichnung FROM tblBimGwerk";
                }
                else if (pl.entryDefinition == planDefinitions.Cube)
                {
                    sql = "SELECT Nr as Nummer,Bezeichnung FROM tblCuben where AufGw_ID = " + fktSqlId(AufGwId);
                }
                else if (pl.entryDefinition == planDefinitions.HobBaAbs)
                {
                    sql = "SELECT tbl.Nr as Nummer" +
                            ",tbl.Codetext + ' - ' + tbl.Bez as Bezeichnung " +
                            " FROM tblHobBaAbs tbl " +
                            " left outer join tblHobBaute on ID_Hbaut = Hbaut_ID " +
                            " where AufGw_ID = " + fktSqlId(AufGwId);
                }
                else if (pl.entryDefinition == planDefinitions.HobBaute)
                {
                    sql = "SELECT tbl.Nr as Nummer" +
                            ",tbl.Codetext + ' - ' + tbl.Bez as Bezeichnung " +
                            " FROM tblHobBaute tbl " +
                            " where AufGw_ID = " + fktSqlId(AufGwId);
                }
                else if (pl.entryDefinition == planDefinitions.HobEtage)
                {
                    sql = "SELECT tbl.Nr as Nummer" +
                            ",tbl.Codetext + ' - ' + tbl.Bez as Bezeichnung " +
                            " FROM tblHobEtage tbl " +
                            " left outer join tblHobBaAbs on ID_HBaAb = HBaAb_ID " +
                            " left outer join tblHobBaute on ID_Hbaut = Hbaut_ID " +
                            " where AufGw_ID = " + fktSqlId(AufGwId);
                }
                else if (pl.entryDefinition == planDefinitions.HobFlche)
                {
                    sql = "SELECT tbl.Nr as Nummer" +
                            ",tbl.Codetext + ' - ' + tbl.Bez as Bezeichnung " +
                            " FROM tblHobFlche tbl" +
                            " where AufGw_ID = " + fktSqlId(AufGwId);
                }
                else if (pl.entryDefinition == planDefinitions.HobNutzE)
                {
                    sql = "SELECT tbl.Nr as Nummer" +
                            ",tbl.Codetext + ' - ' + tbl.Bez as Bezeichnung " +
                            " FROM tblHobNutzE tbl " +
                            " left outer join tblHobEtage on ID_HEtag = HEtag_ID " +
                            " left outer join tblHobBaAbs on ID_HBaAb = HBaAb_ID " +
                            " left outer join tblHobBaute on ID_Hbaut = Hbaut_ID " +
                            " where AufGw_ID = " + fktSqlId(AufGwId);
                }
                else if (pl.entryDefinition == planDefinitions.HobRaume)
                {
                    sql = "SELECT tbl.Nr as Nummer" +
                            ",tbl.Codetext + ' - ' + tbl.Bez as Bezeichnung " +
                            " FROM tblHobRaume tbl" +
                            " where AufGw_ID = " + fktSqlId(AufGwId);
                }
                else if (pl.entryDefinition == planDefinitions.Revision)
                {
                    // Builds twenty revision choices from the entry's regex. A regex containing
                    // "0" gives 0 to 19; otherwise one containing "A" gives A to T, and one
                    // containing "a" gives a to t. Any other regex yields twenty empty values
                    // padded to full width. Digits take priority, so "[0-9A-Z]" lists numbers.
                    DataTable tuRevision = new DataTable(pl.entryDefinition.ToString());
                    tuRevision.Columns.Add("Nummer");
                    tuRevision.Columns.Add("Bezeichnung");
                    for (int Revisions = 0; Revisions < 20; Revisions++)
                    {
                        string rev = "";
                        string regex = pl.entryRegex;
                        if (regex.Contains("0")) rev = Revisions.ToString();
                        else if (regex.Contains("A")) rev = Convert.ToChar(65 + Revisions).ToString();
                        else if (regex.Contains("a")) rev = Convert.ToChar(97 + Revisions).ToString();

                        int RevLength = pl.entryLength;
                        if (RevLength < 1) RevLength = 1;
                        // Each choice is left-padded with the entry's empty character to
                        // entryLength, but at least to width 1. With length 2 and "0", the list
                        // reads "00" to "19", or "0A" to "0T". Convert.ToChar throws unless
                        // entryEmptyChar is exactly one character.
                        rev = rev.PadLeft(RevLength, Convert.ToChar(pl.entryEmptyChar));

                        DataRow row = tuRevision.NewRow();
                        row["Nummer"] = rev;
                        row["Bezeichnung"] = rev;
                        tuRevision.Rows.Add(row);
                    }
                    ds.Tables.Add(tuRevision);
                }
                else if (pl.entryDefinition == planDefinitions.WebStatus)
                {
                    object kat = pl.entryWebStatusKatId;
                    sql = "SELECT Nr as Nummer" +
                            ",[Text] as Bezeichnung " +
                            " FROM tblWebStatu " +
                            " where AufGw_ID = " + fktSqlId(AufGwId) + " and WSKat_ID = " + fktSqlId(kat);
                    // The category type in the table name keeps lists of different categories
                    // apart, for example "WebStatus|Planner".
                    helpAddTxt = "|" + pl.entryWebStatusTyp.ToString();
                }
                else if (pl.entryDefinition == planDefinitions.Hierarchy)
                {
                    int hircTyp = pl.entryHiearchyTypId;
                    if (!HircTypes.Contains(hircTyp))
                        HircTypes.Add(hircTyp);

                    int level = pl.entryHiearchyLevel;
                    sql = "SELECT Nummer" +
                                    ", Bezeichnung" +
                                    ", ID_PNHir" +
                                    ", PNHir_ID_parent as Parent_ID" +
                                    ", [Level]" +
                                    ", Sort" +
                                    " FROM tblPNHir" +
                                    " left outer join tblPNHTy on ID_PNHTy = PNHTy_ID" +
                                    " where AufGw_ID = " + fktSqlId(AufGwId) + " and PNHTy_ID = " + hircTyp + " and [Level] = " + level + " order by Sort";
                    // With webNames, the suffix uses the type's Name from tblPNHTy, which needs
                    // that row to exist; otherwise it uses the type ID, for example
                    // "Hierarchy|4_0".
                    if (webNames)
                    {
                        DataTable tbHT = zInsSqlCon.zFktGetDataFromSQL("select * from tblPNHTy where ID_PNHTy = " + pl.entryHiearchyTypId);
                        helpAddTxt = "|" + tbHT.Rows[0]["Name"]?.ToString() + "_" + level;
                    }
                    else helpAddTxt = "|" + pl.entryHiearchyTypId + "_" + level;
                }
                else if (pl.entryDefinition == planDefinitions.DCCA1)
                {
                    dccA1ad = true;
                    // The DCC queries are templates held by the connection. The AufGw ID replaces
                    // the text of sqlDccAufGwPlaceHolder, so it goes in as digits or as NULL.
                    sql = zInsSqlCon.sqlA1.Replace(zInsSqlCon.sqlDccAufGwPlaceHolder, fktSqlId(AufGwId));
                }
                else if (pl.entryDefinition == planDefinitions.DCCA2)
                {
                    dccA2ad = true;
                    sql = zInsSqlCon.sqlA2.Replace(zInsSqlCon.sqlDccAufGwPlaceHolder, fktSqlId(AufGwId));
                }
                else if (pl.entryDefinition == planDefinitions.DCCA3)
                {
                    dccA3ad = true;
                    sql = zInsSqlCon.sqlA3.Replace(zInsSqlCon.sqlDccAufGwPlaceHolder, fktSqlId(AufGwId));
                }
                else if (pl.entryDefinition == planDefinitions.DCCN1)
                {
                    dccN1ad = true;
                    sql = zInsSqlCon.sqlN1.Replace(zInsSqlCon.sqlDccAufGwPlaceHolder, fktSqlId(AufGwId));
                }
                else if (pl.entryDefinition == planDefinitions.DCCA4)
                {
                    dccA4ad = true;
                    sql = zInsSqlCon.sqlA4.Replace(zInsSqlCon.sqlDccAufGwPlaceHolder, fktSqlId(AufGwId));
                }
                if (sql != "")
                {
                    DataTable newTable = zInsSqlCon.zFktGetDataFromSQL(sql);
                    if (newTable != null)
                    {
                        newTable.TableName = pl.entryDefinition.ToString() + helpAddTxt;
                        // A table is added under its name only once, so a second entry with the
                        // same kind and suffix reuses the first table.
                        if (!ds.Tables.Contains(newTable.TableName))
                            ds.Tables.Add(newTable);
                    }
                }
            }

            #region dcc
            // As soon as one DCC kind is in the structure, the missing DCC tables are loaded too,
            // and for each one a non-plan entry named DccA1 to DccA4 is appended to planVal. These
            // entries have isPlanEntry false, so the cutting and check methods of this class skip
            // them.
            if (dccA1ad || dccA2ad || dccA3ad || dccN1ad || dccA4ad)
            {
                if (!dccA1ad)
                {
                    DataTable dccTable = zInsSqlCon.zFktGetDataFromSQL(zInsSqlCon.sqlA1.Replace(zInsSqlCon.sqlDccAufGwPlaceHolder, fktSqlId(AufGwId)));
                    if (dccTable != null)
                    {
                        planValue val = new planValue();
                        val.setDef(planDefinitions.DCCA1);
                        val.isPlanEntry = false;
                        val.entryName = "DccA1";
                        dccTable.TableName = val.entryDefinition.ToString();
                        if (!ds.Tables.Contains(dccTable.TableName))
                            ds.Tables.Add(dccTable);
                        planVal.Add(val);
                    }
                }
                if (!dccA2ad)
                {
                    DataTable dccTable = zInsSqlCon.zFktGetDataFromSQL(zInsSqlCon.sqlA2.Replace(zInsSqlCon.sqlDccAufGwPlaceHolder, fktSqlId(AufGwId)));
                    if (dccTable != null)
                    {
                        planValue val = new planValue();
                        val.setDef(planDefinitions.DCCA2);
                        val.isPlanEntry = false;
                        val.entryName = "DccA2";
                        dccTable.TableName = val.entryDefinition.ToString();
                        if (!ds.Tables.Contains(dccTable.TableName))
                            ds.Tables.Add(dccTable);
                        planVal.Add(val);
                    }
                }
                if (!dccA3ad)
                {
                    DataTable dccTable = zInsSqlCon.zFktGetDataFromSQL(zInsSqlCon.sqlA3.Replace(zInsSqlCon.sqlDccAufGwPlaceHolder, fktSqlId(AufGwId)));
                    if (dccTable != null)
                    {
                        planValue val = new planValue();
                        val.setDef(planDefinitions.DCCA3);
                        val.isPlanEntry = false;
                        val.entryName = "DccA3";
                        dccTable.TableName = val.entryDefinition.ToString();
                        if (!ds.Tables.Contains(dccTable.TableName))
                            ds.Tables.Add(dccTable);
                        planVal.Add(val);
                    }
                }
                if (!dccN1ad)
                {
                    DataTable dccTable = zInsSqlCon.zFktGetDataFromSQL(zInsSqlCon.sqlN1.Replace(zInsSqlCon.sqlDccAufGwPlaceHolder, fktSqlId(AufGwId)));
                    if (dccTable != null)
                    {
                        planValue val = new planValue();
                        val.setDef(planDefinitions.DCCN1);
                        val.isPlanEntry = false;
                        val.entryName = "DccN1";
                        dccTable.TableName = val.entryDefinition.ToString();
                        if (!ds.Tables.Contains(dccTable.TableName))
                            ds.Tables.Add(dccTable);
                        planVal.Add(val);
                    }
                }
                if (!dccA4ad)
                {
                    DataTable dccTable = zInsSqlCon.zFktGetDataFromSQL(zInsSqlCon.sqlA4.Replace(zInsSqlCon.sqlDccAufGwPlaceHolder, fktSqlId(AufGwId)));
                    if (dccTable != null)
                    {
                        planValue val = new planValue();
                        val.setDef(planDefinitions.DCCA4);
                        val.isPlanEntry = false;
                        val.entryName = "DccA4";
                        dccTable.TableName = val.entryDefinition.ToString();
                        if (!ds.Tables.Contains(dccTable.TableName))
                            ds.Tables.Add(dccTable);
                        planVal.Add(val);
                    }
                }
            } 
            #endregion


            #region Hierarchy
            // Association rows are kept only between hierarchy types that both occur in this
            // structure, and no table is added when there are none.
            if (HircTypes.Count > 0)
            {
                string hircTypeTxt = "SELECT distinct PNHir1_ID,PNHir2_ID,PNHTy1_ID,PNHTy2_ID " +
                    " FROM tblPNHAs " +
                    " where PNHTy1_ID in (" + string.Join(",", HircTypes) + ") " +
                    " and PNHTy2_ID in (" + string.Join(",", HircTypes) + ") ";
                DataTable tbHircs = zInsSqlCon.zFktGetDataFromSQL(hircTypeTxt);
                if (tbHircs != null && tbHircs.Rows.Count > 0)
                {
                    tbHircs.TableName = "tblPNHAs";
                    ds.Tables.Add(tbHircs);
                }
            } 
            #endregion

            return ds;
        }
        /// <summary>
        /// Draws the next running number for the AufGw: one more than the highest DokNum over all
        /// tblDvConNumer rows whose tblDvCon belongs to the AufGw. It is stored with conID and
        /// written into the CurrentNumber entry, so a highest DokNum of 41 gives 42. With no rows,
        /// MAX returns DBNull, which reads as 0, so numbering starts at 1.
        /// </summary>
        public void fktGetNewCurrentNumber(ref planValues planVal, object conID)
        {
            object AufGwId = planVal.eeDefinitionAufGw;
            int maxNr = 0;

            DataTable dbNrTb = zInsSqlCon.zFktGetDataFromSQL("SELECT MAX(DokNum) as cnt " +
                " FROM tblDvConNumer " +
                " left outer join tblDvCon on ID_DvCon = DvCon_ID " +
                " where AufGw_ID = " + fktSqlId(AufGwId));
            if (dbNrTb.Rows.Count > 0)
            {
                maxNr = fktGetIntEntry(dbNrTb.Rows[0][0]);
            }

            maxNr++;
            // conID and the number are both written as quoted text, whatever the column types are.
            zInsSqlCon.zFktSetData("Insert into tblDvConNumer (DvCon_ID, DokNum) values ( '" + fktSqlText(conID) + "','" + maxNr + "')");

            planVal._setDefinitionText(planDefinitions.CurrentNumber, maxNr.ToString());

            // Writes back the entry's value in the form the structure gives it after
            // _setDefinitionText, into the row inserted above only. Its DokNum therefore follows
            // that form, not the raw counter.
            zInsSqlCon.zFktSetData("update tblDvConNumer set DokNum = '" + fktSqlText(planVal.getValue(planDefinitions.CurrentNumber, planWsKatTyp.Empty, 0, 0).entryValue) + "' where DvCon_ID = '" + fktSqlText(conID) + "' and DokNum = '" + maxNr + "'");
        }
        /// <summary>
        /// Copies field values into a target structure wherever it has a matching entry, meaning
        /// the same kind, category type and hierarchy type and level. FreeText and separators are
        /// never copied. A revision is converted through fktConvertRevision when the source regex
        /// allows letters and the target regex does not, so a source "B" copied into a numeric
        /// target of length 2 becomes "01".
        /// </summary>
        public void fktTransferPlanValues(planValues sourceValues, ref planValues targetValues)
        {
            for (int i = 0; i < sourceValues.Count; i++)
            {
                planValue sv = sourceValues[i];
                if (sv.entryDefinition != planDefinitions.FreeText && sv.entryDefinition != planDefinitions.Splitter && sv.entryDefinition != planDefinitions.Revision)
                {
                    if (targetValues._containsDefinition(sv.entryDefinition, sv.entryWebStatusTyp, sv.entryHiearchyTypId, sv.entryHiearchyLevel))
                    {
                        targetValues._setDefinitionText(sv.entryDefinition, sv.entryValue, sv.entryWebStatusTyp, sv.entryHiearchyTypId, sv.entryHiearchyLevel);
                    }
                }
                else if (sv.entryDefinition == planDefinitions.Revision)
                {
                    if (targetValues._containsDefinition(sv.entryDefinition, sv.entryWebStatusTyp, 0, 0))
                    {
                        planValue pr = targetValues.getValue(sv.entryDefinition, sv.entryWebStatusTyp, sv.entryHiearchyTypId, sv.entryHiearchyLevel);
                        string revStr = sv.entryValue;
                        // Both regexes are upper-cased before the test, so a lowercase class such
                        // as "[a-z]" also counts as allowing letters.
                        if (sv.entryRegex.ToUpper().Contains("A") && !pr.entryRegex.ToUpper().Contains("A"))
                        {
                            revStr = fktConvertRevision(revStr, pr.entryLength);
                        }
                        targetValues._setDefinitionText(sv.entryDefinition, revStr, sv.entryWebStatusTyp, sv.entryHiearchyTypId, sv.entryHiearchyLevel);
                    }
                }
            }
        }

        /// <summary>
        /// Returns a default layout for a new structure: nineteen items, made up of eleven fields
        /// and eight "_" separators, 31 characters in all. Each item gives a name, a length, the
        /// tblPNEin flag column it sets and a category type, which is Phase or Planner for the two
        /// web status fields and Empty otherwise.
        /// </summary>
        public List<zObjDefaultPlan> fktGetBasePlanEntrys(string gewText)
        {
            List<zObjDefaultPlan> zStr = new List<zObjDefaultPlan>();
            if (gewText == "32")
            {
                zStr = new List<zObjDefaultPlan>
                {
                    new zObjDefaultPlan("Projekt",6,planColums.istAuftragNr, planWsKatTyp.Empty),
                    new zObjDefaultPlan("_",1,planColums.istTrenner, planWsKatTyp.Empty),
                    new zObjDefaultPlan("DokArt",2,planColums.istDcArt, planWsKatTyp.Empty),
                    new zObjDefaultPlan("_",1,planColums.istTrenner, planWsKatTyp.Empty),
                    new zObjDefaultPlan("Gebaeude",1,planColums.istHobBaute, planWsKatTyp.Empty),
                    new zObjDefaultPlan("Ebene",2,planColums.istHobEtage, planWsKatTyp.Empty),
                    new zObjDefaultPlan("_",1,planColums.istTrenner, planWsKatTyp.Empty),
                    new zObjDefaultPlan("Lstngsphse",1,planColums.istWebStatus, planWsKatTyp.Phase),
                    new zObjDefaultPlan("_",1,planColums.istTrenner, planWsKatTyp.Empty),
                    new zObjDefaultPlan("Planer",1,planColums.istWebStatus, planWsKatTyp.Planner),
                    new zObjDefaultPlan("_",1,planColums.istTrenner, planWsKatTyp.Empty),
                    new zObjDefaultPlan("BimGewerk",2,planColums.istBimGwerk, planWsKatTyp.Empty),
                    new zObjDefaultPlan("_",1,planColums.istTrenner, planWsKatTyp.Empty),
                    new zObjDefaultPlan("WE",2,planColums.istHobNutzE, planWsKatTyp.Empty),
                    new zObjDefaultPlan("Raum",2,planColums.istHobRaume, planWsKatTyp.Empty),
                    new zObjDefaultPlan("_",1,planColums.istTrenner, planWsKatTyp.Empty),
                    new zObjDefaultPlan("lfdNr",2,planColums.istLfdNr, planWsKatTyp.Empty),
                    new zObjDefaultPlan("_",1,planColums.istTrenner, planWsKatTyp.Empty),
                    new zObjDefaultPlan("Revision",2,planColums.istRevision, planWsKatTyp.Empty)
                };
            }
            else
            {
                // Every gewText other than "32" receives the same items in the same order.
                zStr = new List<zObjDefaultPlan>
                {
                    new zObjDefaultPlan("Projekt",6,planColums.istAuftragNr, planWsKatTyp.Empty),
                    new zObjDefaultPlan("_",1,planColums.istTrenner, planWsKatTyp.Empty),
                    new zObjDefaultPlan("DokArt",2,planColums.istDcArt, planWsKatTyp.Empty),
                    new zObjDefaultPlan("_",1,planColums.istTrenner, planWsKatTyp.Empty),
                    new zObjDefaultPlan("Gebaeude",1,planColums.istHobBaute, planWsKatTyp.Empty),
                    new zObjDefaultPlan("Ebene",2,planColums.istHobEtage, planWsKatTyp.Empty),
                    new zObjDefaultPlan("_",1,planColums.istTrenner, planWsKatTyp.Empty),
                    new zObjDefaultPlan("Lstngsphse",1,planColums.istWebStatus, planWsKatTyp.Phase),
                    new zObjDefaultPlan("_",1,planColums.istTrenner, planWsKatTyp.Empty),
                    new zObjDefaultPlan("Planer",1,planColums.istWebStatus, planWsKatTyp.Planner),
                    new zObjDefaultPlan("_",1,planColums.istTrenner, planWsKatTyp.Empty),
                    new zObjDefaultPlan("BimGewerk",2,planColums.istBimGwerk, planWsKatTyp.Empty),
                    new zObjDefaultPlan("_",1,planColums.istTrenner, planWsKatTyp.Empty),
                    new zObjDefaultPlan("WE",2,planColums.istHobNutzE, planWsKatTyp.Empty),
                    new zObjDefaultPlan("Raum",2,planColums.istHobRaume, planWsKatTyp.Empty),
                    new zObjDefaultPlan("_",1,planColums.istTrenner, planWsKatTyp.Empty),
                    new zObjDefaultPlan("lfdNr",2,planColums.istLfdNr, planWsKatTyp.Empty),
                    new zObjDefaultPlan("_",1,planColums.istTrenner, planWsKatTyp.Empty),
                    new zObjDefaultPlan("Revision",2,planColums.istRevision, planWsKatTyp.Empty)
                };
            }

            return zStr;

        }

        #endregion
    }

}
