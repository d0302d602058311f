/*
 * Models a plan number as an ordered list of planValue entries, each holding a text that is shaped
 * into a fixed-width value, and builds from that list the full number, the number without
 * revision, the position part, the position number, matching regexes and the split of a cube code.
 * planValues walks its entries from index 0 and, in getValue and the string builders, stops at the
 * first entry whose isPlanEntry is false, so the plan entries have to form the leading block of
 * the list. Every read of entryValue re-derives the value from the current text. The position
 * setter builds a regex, matches the input and writes fixed-width slices back as entry texts.
 * startPosition is state shared between calls: the plan and regex builders set it to the last
 * entry flagged as a start position, and the position setter slices from it, while exceptions in
 * the builders go to ClassPlanNumber.setPlanEvent and the builder then returns null.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

using zClassDbConnect;

namespace zClassPlanNumber
{
    /// <summary>
    /// Event data that pairs a message type with a message text; both start as empty strings and
    /// stay writable after construction.
    /// </summary>
    public class planEventArgs : EventArgs
    {
        private string eText = "";
        private string eType = "";


        public planEventArgs( string msgType, string message)
        {
            this.eText = message;
            this.eType = msgType;
        }

        public string Message
        {
            get {return this.eText; }
            set {this.eText = value ;}
        }

        public string MessageType
        {
            get { return this.eType; }
            set { this.eType = value; }
        }
    }

    /// <summary>
    /// Holds a default plan part by name, length, column and status category; unless given, the
    /// column is non and the category Empty.
    /// </summary>
    public class zObjDefaultPlan
    {
        private string nm = "";
        private int le = 1;
        private ClassPlanNumber.planColums col = ClassPlanNumber.planColums.non;
        private ClassPlanNumber.planWsKatTyp kat = ClassPlanNumber.planWsKatTyp.Empty;
        
        public zObjDefaultPlan(string Name, int Length, ClassPlanNumber.planColums column = ClassPlanNumber.planColums.non, ClassPlanNumber.planWsKatTyp katTyp = ClassPlanNumber.planWsKatTyp.Empty)
        {
            nm = Name;
            le = Length;
            col = column; 
            kat = katTyp;
        }

        public string name
        {
            get { return nm; }
            set { nm = value; }
        }

        public int lenght
        {
            get { return le; }
            set { le = value; }
        }

        public ClassPlanNumber.planColums plandefinition
        {
            get { return col; }
            set { col = value; }
        }

        public ClassPlanNumber.planWsKatTyp wsKatTyp
        {
            get { return kat; }
            set { kat = value; }
        }
    }

    /// <summary>
    /// The entries are kept in plan-number order; the lookups and builders below read them front to
    /// back and ignore everything after the first non-plan entry.
    /// </summary>
    public class planValues: List<planValue>
    {
        /// <summary>
        /// Index of the entry where the position part begins. fktGetPlan and fktGetPlanRegex
        /// overwrite it while scanning, with the last flagged entry winning, and fktSetPosition
        /// reads it; it keeps its previous value, initially 0, when no entry is flagged.
        /// </summary>
        private int startPosition = 0;
        /// <summary>
        /// Backing store for eeDefinitionAufGw; it accepts any object and starts as the boxed int
        /// 0.
        /// </summary>
        private object ag = 0;

        
        // _ = Allgemein
        public bool _containsDefinition(ClassPlanNumber.planDefinitions definition, ClassPlanNumber.planWsKatTyp webStatusTyp = ClassPlanNumber.planWsKatTyp.Empty,
            int hierarchyTypId = 0, int hierarchyLevel = 0)
        {
            // Uses getValue's matching, so for WebStatus and Hierarchy entries the status type or
            // the hierarchy keys must match as well.
            planValue wert = getValue(definition, webStatusTyp, hierarchyTypId, hierarchyLevel);

            return wert != null;
        }

        public string _getDefinitionText(ClassPlanNumber.planDefinitions definition, ClassPlanNumber.planWsKatTyp webStatusTyp = ClassPlanNumber.planWsKatTyp.Empty,
            int hierarchyTypId = 0, int hierarchyLevel = 0, string defaultReturn = null)
        {
            // Returns defaultReturn, null unless given, when no entry matches. A found value is
            // trimmed, which removes padding only when the pad character is whitespace; a pad of
            // '0' stays.
            string erg = defaultReturn;
            planValue wert = getValue(definition, webStatusTyp, hierarchyTypId, hierarchyLevel);
            
            if (wert != null)  erg = wert.entryValue;

            if (erg != null) erg = erg.Trim();
            
            return erg;
        }


        public int _getDefinitionLength(ClassPlanNumber.planDefinitions definition, ClassPlanNumber.planWsKatTyp webStatusTyp = ClassPlanNumber.planWsKatTyp.Empty,
            int hierarchyTypId = 0, int hierarchyLevel = 0)
        {
            // 0 means no matching entry; a found entry cannot report 0 because planValue stores a
            // length of 0 as 1.
            int erg = 0;
            planValue wert = getValue(definition, webStatusTyp, hierarchyTypId, hierarchyLevel);

            if (wert != null) erg = wert.entryLength;

            return erg;
        }

        public void _setDefinitionText(ClassPlanNumber.planDefinitions definition, string text, ClassPlanNumber.planWsKatTyp webStatuTyp = ClassPlanNumber.planWsKatTyp.Empty,
            int hierarchyTypId = 0, int hierarchyLevel = 0)
        {
            // The existence check uses the same status type and hierarchy values as the write below.
            if (_containsDefinition(definition, webStatuTyp, hierarchyTypId, hierarchyLevel))
            {
                // Writes entryText of the first entry getValue finds for these keys; the new text
                // shows up on the next entryValue read, which re-derives the value.
                planValue wert = getValue(definition, webStatuTyp, hierarchyTypId, hierarchyLevel);

                if (wert != null) wert.entryText = text;
            }
        }



        public Dictionary<ClassPlanNumber.planDefinitions, object> _getPlanValues()
        {
            // Collects the value of each plan entry except splitters, web status and hierarchy
            // entries, keyed by definition; when a definition repeats, the later entry overwrites
            // the earlier one.
            Dictionary<ClassPlanNumber.planDefinitions, object> erg = new Dictionary<ClassPlanNumber.planDefinitions, object>();

            for (int i = 0; i < this.Count; i++)
            {
                if ((this[i]).isPlanEntry)
                {
                    if ((this[i]).entryDefinition != ClassPlanNumber.planDefinitions.Splitter &&
                        (this[i]).entryDefinition != ClassPlanNumber.planDefinitions.WebStatus &&
                        (this[i]).entryDefinition != ClassPlanNumber.planDefinitions.Hierarchy) 
                         erg[(this[i]).entryDefinition] = (this[i]).entryValue;
                    
                }
                else
                {
                    break;
                }
            }


            return erg;  
        }

       public Dictionary<ClassPlanNumber.planWsKatTyp, object> _getStatusValues()
        {
            // Gathers only WebStatus entries, keyed by their status type; two entries with the
            // same type leave the later value.
            Dictionary<ClassPlanNumber.planWsKatTyp, object> erg = new Dictionary<ClassPlanNumber.planWsKatTyp, object>();

            for (int i = 0; i < this.Count; i++)
            {
                if ((this[i]).isPlanEntry)
                {
                    if ((this[i]).entryDefinition == ClassPlanNumber.planDefinitions.WebStatus)
                    {
                        erg[(this[i]).entryWebStatusTyp] = (this[i]).entryValue;
                    }
                }
                else
                {
                    break;
                }
            }


            return erg;
        }

        /// <summary>
        /// Returns the first plan entry with the given definition, or null. Only WebStatus entries
        /// are also filtered by status type, and only Hierarchy entries by type id and level; for
        /// any other definition the three key arguments are ignored. A hierarchy entry whose level
        /// was never set holds -1, so it is found only when -1 is passed, not with the 0 default of
        /// the _ methods.
        /// </summary>
        public planValue getValue(ClassPlanNumber.planDefinitions definition, ClassPlanNumber.planWsKatTyp webStatuTyp, int hierarchyTypId, int hierarchyLevel)
        {
            planValue erg = null;

            for (int i = 0; i < this.Count; i++)
            {
            
                ClassPlanNumber.planDefinitions vDef = (this[i]).entryDefinition;
                
                if ((this[i]).isPlanEntry)
                {
                    if (vDef == definition)
                    {
                        bool testOk = true;

                        // Example: asking for WebStatus with type Empty skips a WebStatus entry of
                        // another type and keeps scanning for a later one.
                        if (definition == ClassPlanNumber.planDefinitions.WebStatus && (this[i]).entryWebStatusTyp != webStatuTyp) testOk = false; 
                        else if (definition == ClassPlanNumber.planDefinitions.Hierarchy && ((this[i]).entryHiearchyTypId != hierarchyTypId  || (this[i]).entryHiearchyLevel != hierarchyLevel)) testOk = false;

                        if (testOk)
                        {
                            erg = this[i];
                            break;
                        }
                    }

                }
                else
                {
                    break;
                }
            }

            return erg;
        }



        public object eeDefinitionAufGw
        {
            get { return ag; }
            set { ag = value; }
        }

        /// <summary>
        /// Concatenates the values of all plan entries, revision included.
        /// </summary>
        public string eePlanNrWithRevision
        {
            get { return fktGetPlan(true, false); }
        }


        /// <summary>
        /// Same concatenation, but leaves out Revision entries and any splitter directly followed
        /// by a Revision entry.
        /// </summary>
        public string eePlanNrWithoutRevision
        {
            get { return fktGetPlan(false, false); }
        }

        /// <summary>
        /// Trimmed value of the first Revision entry, or null when there is none.
        /// </summary>
        public string eePlanRevision
        {
            get { return _getDefinitionText(ClassPlanNumber.planDefinitions.Revision); }
        }

        /// <summary>
        /// Reading returns the values from the last start-position entry on, without revision;
        /// writing parses a string back into those entries.
        /// </summary>
        public string eePlanPosition
        {
            get { return fktGetPlan(false,true); }
            set { fktSetPosition(value); }
        }

        /// <summary>
        /// Values from the first PositionNumber entry onward, revision excluded.
        /// </summary>
        public string eePlanPositionNumber
        {
            get { return fktGetPosNumber(); }
        }
        
        /// <summary>
        /// Trailing part of the cube value, as long as the cube entry's detail length.
        /// </summary>
        public string eeCubeDetail
        {
            get { return fktGetCubePart(true); }
        }

        /// <summary>
        /// Cube value without its trailing detail part.
        /// </summary>
        public string eeCubeBase
        {
            get { return fktGetCubePart(false); }
        }
        
        /// <summary>
        /// Anchored with ^ and $ and with the revision as an optional group, so it checks that a
        /// whole string is a plan number.
        /// </summary>
        public string eeStuctureRegex
        {
            get { return fktGetPlanRegex(true, false,  true); }
        }

        /// <summary>
        /// Unanchored, for finding a plan number inside longer text; no optional revision group is
        /// built, the revision entry is skipped and its splitter contributes only its own
        /// entryRegex.
        /// </summary>
        public string eeExtractRegexWithoutRevision
        {
            get { return fktGetPlanRegex(false, false, false); }
        }

        /// <summary>
        /// Unanchored, with the splitter text and revision as one optional group.
        /// </summary>
        public string eeExtractRegex
        {
            get { return fktGetPlanRegex(false, false, true); }
        }

        public bool eeIsSimplePlan
        {
            get { return fktIsSimplePlan();} 
        }

        /// <summary>
        /// Returns false as soon as any entry, plan entry or not, has WebStatus or one of the
        /// detail definitions listed below; an empty list counts as simple. Unlike the other scans
        /// this loop does not stop at non-plan entries.
        /// </summary>
        private bool fktIsSimplePlan()
        {
            bool erg = true;

            try
            {
                // Prüfen ob ein einfachse Planmodell, also ohne Zusatzinformationen, vorliegt 
                for (int i =0;  i < this.Count; i++)
                {
                    planValue pv = (this[i]);
                    // The negated chain is true when the definition is one of the listed ones, and
                    // the WebStatus test adds that type to the set.
                    if (!(pv.entryDefinition != ClassPlanNumber.planDefinitions.BauGr &&
                         pv.entryDefinition != ClassPlanNumber.planDefinitions.BimGwerk &&
                         pv.entryDefinition != ClassPlanNumber.planDefinitions.Cube &&
                         pv.entryDefinition != ClassPlanNumber.planDefinitions.DcArt &&
                         pv.entryDefinition != ClassPlanNumber.planDefinitions.DCCA1 &&
                         pv.entryDefinition != ClassPlanNumber.planDefinitions.DCCA2 &&
                         pv.entryDefinition != ClassPlanNumber.planDefinitions.DCCA3 &&
                         pv.entryDefinition != ClassPlanNumber.planDefinitions.DCCA4 &&
                         pv.entryDefinition != ClassPlanNumber.planDefinitions.DCCN1 &&
                         pv.entryDefinition != ClassPlanNumber.planDefinitions.FreeText &&
                         pv.entryDefinition != ClassPlanNumber.planDefinitions.Hierarchy &&
                         pv.entryDefinition != ClassPlanNumber.planDefinitions.HobBaAbs &&
                         pv.entryDefinition != ClassPlanNumber.planDefinitions.HobBaute &&
                         pv.entryDefinition != ClassPlanNumber.planDefinitions.HobEtage &&
                         pv.entryDefinition != ClassPlanNumber.planDefinitions.HobFlche &&
                         pv.entryDefinition != ClassPlanNumber.planDefinitions.HobNutzE &&
                         pv.entryDefinition != ClassPlanNumber.planDefinitions.HobRaume &&
                         pv.entryDefinition != ClassPlanNumber.planDefinitions.PositionNumber &&
                         pv.entryDefinition != ClassPlanNumber.planDefinitions.Postfix) ||
                            
                         pv.entryDefinition == ClassPlanNumber.planDefinitions.WebStatus
                         )
                        {
                            erg = false;
                            break;
                        }
                }
            }
            catch (Exception ex)
            {
                // An exception is only reported; erg is then still true, because it becomes false
                // only right before the loop is left.
                ClassPlanNumber.setPlanEvent(this, "planValues:fktIsSimplePlan", ex.Message);
            }
            return erg;
        }



        /// <summary>
        /// Applies the position pattern, then cuts the value into fixed-width pieces starting at
        /// startPosition, which the pattern build has just set. Each piece is written into the
        /// matching entry's text. The slicing uses the matched part. It stops at the first entry
        /// that no longer fits or that is not a plan entry.
        /// </summary>
        private void fktSetPosition(string value)
        {
            
            // Built with the revision optional, so the input matches whether or not it carries the
            // revision suffix; a null pattern from a failed build leaves every entry unchanged.
            string match = fktGetPlanRegex(false, true, true);

            if (match != null && match != "")
            {


                // Regex.Match takes the first match anywhere in value; no match gives an empty
                // Value, which skips the slicing.
                string planNr = Regex.Match(value, match).Value;
                if (planNr != null && planNr != "")
                {
                    int j = 0;
                    for (int i = this.startPosition; i < this.Count; i++)
                    {
                        if ((this[i]).isPlanEntry)
                        {
                            int laenge = (this[i]).entryLength;
                            // Example: planNr "AB123" with entry lengths 2 and 3 yields "AB" (j
                            // becomes 2), then "123" (j becomes 5); a following entry of any
                            // length no longer fits.
                            if (planNr.Length >= j + laenge)
                            {
                                // Lesen
                                string myText = planNr.Substring(j, laenge);
                                j += laenge;
                                // Setzen
                                this._setDefinitionText((this[i]).entryDefinition, myText, (this[i]).entryWebStatusTyp, (this[i]).entryHiearchyTypId, (this[i]).entryHiearchyLevel);
                            }
                            else
                            {
                                break;
                            }
                        }
                        else
                        {
                            break;
                        }
                    }
                }
            }            
        }


        // Regex der Plannummer nach der Struktur
        private string fktGetPlanRegex(bool asStructureRegex, bool onlyPosition, bool withOptionRevision)
        {
            string erg = null;

            try
            {
                // Grows piece by piece; with onlyPosition it is cleared at each start-position
                // entry, so only the tail from the last flagged entry remains.
                string residuum = "";

                for (int i = 0; i < this.Count; i++)
                {
                    planValue ergInfo = this[i];

                    // Sicherheit: Nur Planungsnummerneigenschaften verwenden
                    if (ergInfo.isPlanEntry)
                    {
                        // Each entry contributes its own regex unless a case below replaces it for
                        // splitters or project parts.
                        string bereich = ergInfo.entryRegex;
                        int länge = ergInfo.entryLength;
                        string teil = "";

                        bool wasRevision = false;

                        // Start bestimmen
                        if (ergInfo.entryStartPosition) 
                        { startPosition = i; if(onlyPosition) residuum = ""; }

                        // Bei Splitter - Revision prüfen
                        if (ergInfo.entryDefinition == ClassPlanNumber.planDefinitions.Splitter)
                        {
                            // Looks one entry ahead, so a splitter must not be the last entry;
                            // otherwise the index throws and the catch makes the result null.
                            planValue ergInfo2 = this[i + 1];
                            if (ergInfo2.entryDefinition == ClassPlanNumber.planDefinitions.Revision)
                            {
                                 // wasRevision keeps the repeat count off this piece. The revision
                                 // entry is skipped by the i++ below whether or not the optional
                                 // group is built; without the group the splitter contributes only
                                 // its own entryRegex.
                                 wasRevision = true;

                                if (withOptionRevision)
                                {
                                    string r = ergInfo2.entryRegex != "" ? ergInfo2.entryRegex : ergInfo2.entryValue;
                                    // Example: splitter text "." and revision regex "[A-Z]" of
                                    // length 1 give "(\.[A-Z]{1})?", so the revision may be
                                    // absent. A revision without a regex uses its value as the
                                    // pattern.
                                    bereich = "(" + Regex.Escape(ergInfo.entryText) + r + "{" + ergInfo2.entryLength.ToString() + "})?";
                                }
                                // Revisionsinformation überspringen
                                i++;
                            }
                            else bereich = Regex.Escape(ergInfo.entryText);// Immer Splitter Text nehmen (Wenn nicht empty)
                        }
                        else if (ergInfo.entryDefinition == ClassPlanNumber.planDefinitions.Project) bereich = ergInfo.entryValue;
                        else if (ergInfo.entryDefinition == ClassPlanNumber.planDefinitions.ProjectKat) bereich = ergInfo.entryValue;

                        // Bereich korrigieren
                        if (bereich == "") bereich = "[.]";

                        // Splitter, project and revision pieces go in as they are; each other part
                        // gets an exact repeat count, e.g. regex "[0-9]" with length 3 becomes
                        // "[0-9]{3}". An empty regex has just become "[.]", a literal dot, so such
                        // a part of length 2 requires "..". Project and project-category values
                        // are inserted unescaped and are therefore read as regex text.
                        if ( 
                            ergInfo.entryDefinition != ClassPlanNumber.planDefinitions.Splitter 
                            && ergInfo.entryDefinition != ClassPlanNumber.planDefinitions.Project
                            && ergInfo.entryDefinition != ClassPlanNumber.planDefinitions.ProjectKat
                            && ergInfo.entryDefinition != ClassPlanNumber.planDefinitions.Revision
                            && !wasRevision
                            )
                        {
                            teil = bereich + "{" + länge.ToString() + "}";
                        }
                        else
                        {
                            teil =  bereich;
                        }
                        residuum += teil;
                    }
                    else
                    {
                        break;
                    }
                }

                erg = residuum;
                // The anchors make the pattern match only a whole string.
                if (asStructureRegex) erg = "^" + erg + "$";
            }
            catch (Exception ex)
            {
                ClassPlanNumber.setPlanEvent(this, "planValues:fktGetPlanRegex", ex.Message);
            }

            return erg;
        }


        private string fktGetPosNumber()
        {
            string erg = null;

            try
            {
                // Turns on at the first PositionNumber entry and stays on, so the result runs from
                // there to the end of the plan entries; without such an entry the result is an
                // empty string.
                bool fromPosition = false;
                string posNumber = "";

                for (int i = 0; i < this.Count; i++)
                {
                    planValue ergInfo = this[i];

                    // Sicherheit: Nur Planungsnummerneigenschaften verwenden
                    if (ergInfo.isPlanEntry)
                    {
                        string wert = ergInfo.entryValue;
                        bool takeEntry = false;

                        // Ab Positionsnummer
                        if (ergInfo.entryDefinition == ClassPlanNumber.planDefinitions.PositionNumber) fromPosition = true;

                        if (fromPosition)
                        {
                            takeEntry = true;
                            // Drops revision entries and the splitter right before them; the
                            // lookahead needs an entry after every splitter from the position
                            // number on.
                            if (ergInfo.entryDefinition == ClassPlanNumber.planDefinitions.Revision) takeEntry = false;
                            else if (ergInfo.entryDefinition == ClassPlanNumber.planDefinitions.Splitter)
                            {
                                planValue ergInfo2 = this[i + 1];
                                if (ergInfo2.entryDefinition == ClassPlanNumber.planDefinitions.Revision) takeEntry = false;
                            }
                        }

                        if (takeEntry) posNumber += ergInfo.entryValue;
                        
                           
                    }
                    else
                    {
                        break;
                    }
                }

                erg = posNumber;
            }

            catch (Exception ex)
            {
                ClassPlanNumber.setPlanEvent(this, "planValues:fktGetPosNumber", ex.Message);
            }

            return erg;

        }

        private string fktGetPlan(bool withRevision, bool onlyPosition)
        {
            string erg = null;

            try
            {
                // Gathers the entry values; the position variant clears it at each start-position
                // entry.
                string residuum = "";

                for (int i = 0; i < this.Count; i++)
                {
                    planValue ergInfo = this[i];

                    // Sicherheit: Nur Planungsnummerneigenschaften verwenden
                    if (ergInfo.isPlanEntry)
                    {
                        string bereich = ergInfo.entryValue;
                        bool revision = true;

                        // Start bestimmen
                        if (ergInfo.entryStartPosition) startPosition = i;

                        // The non-short-circuit | evaluates both flags; the revision filter runs
                        // when the revision is not wanted or when only the position is asked for,
                        // so position output never carries the revision.
                        if (!withRevision | onlyPosition)
                        {
                            // Restarting here makes the last flagged entry decide where the
                            // position begins.
                            if (onlyPosition && ergInfo.entryStartPosition) residuum = ""; 

                            if (ergInfo.entryDefinition == ClassPlanNumber.planDefinitions.Revision) revision = false;
                            else if (ergInfo.entryDefinition == ClassPlanNumber.planDefinitions.Splitter)
                            {
                                planValue ergInfo2 = this[i + 1];
                                // The lookahead runs only inside this filter, so the full number
                                // with revision needs no entry after a final splitter.
                                if (ergInfo2.entryDefinition == ClassPlanNumber.planDefinitions.Revision) revision = false;
                            }
                        }

                        if (revision) residuum += ergInfo.entryValue;
                    }
                    else
                    {
                        break;
                    }
                }

                erg = residuum;
            }
            catch (Exception ex)
            {
                ClassPlanNumber.setPlanEvent(this, "planValues:fktGetPlanRegex", ex.Message);
            }

            return erg;
        }



        private string fktGetCubePart(bool detailCube = false)
        {
            // Cube entries are matched by definition alone; the status and hierarchy arguments do
            // not affect the lookup.
            planValue pv = this.getValue(ClassPlanNumber.planDefinitions.Cube, ClassPlanNumber.planWsKatTyp.Empty, 0, 0);
            string cubeAll = null;
            string cubePart = null;
            if (pv != null)
            {
                cubeAll = pv.entryValue;
                // A detail length of 0 means the cube has no detail part: the base is the whole
                // value and the detail is null. Negative lengths leave both null.
                if (pv.entryDetailCubeLength == 0)
                {
                    if (!detailCube) cubePart = cubeAll;
                }
                else if (pv.entryDetailCubeLength > 0)
                {
                    // Example: value "ABCDE" with detail length 2 gives start 3, detail "DE" and
                    // base "ABC". A detail length above the value length makes Substring throw,
                    // and this method has no catch.
                    int start = cubeAll.Length - pv.entryDetailCubeLength;
                    if (detailCube) cubePart = cubeAll.Substring(start);
                    else cubePart = cubeAll.Substring(0, start);
                }
            }
            return cubePart;
        }
    }





    /// <summary>
    /// One plan part: a raw text and a derived fixed-width value shaped by regex, length and pad
    /// character, plus the definition, status and hierarchy keys planValues uses to find it.
    /// </summary>
    public class planValue
    {
        private string val = "";
        private string txt = "";
        /// <summary>
        /// Pad character kept as a string; fktSetValue converts it with Convert.ToChar, which
        /// accepts only a one-character string.
        /// </summary>
        private string empt = "0";
        private int len = 1;
        private int dcLen = 0;
        private ClassPlanNumber.planWsKatTyp wsTyp = ClassPlanNumber.planWsKatTyp.Empty;
        private object wsKaId = 0;
        private bool strtPos = false;
        private int hierTypId = 0;
        /// <summary>
        /// A hierarchy level of -1 marks a level that was never set.
        /// </summary>
        private int hierLevel = -1;
        /// <summary>
        /// New entries count as plan entries until this is set to false.
        /// </summary>
        private bool iPE = true;
        /// <summary>
        /// Changed only through setDef.
        /// </summary>
        private ClassPlanNumber.planDefinitions def = ClassPlanNumber.planDefinitions.FreeText;

        public object entryID { get; set; }

        public int entryLength 
        { 
            get { return len; }
            // A length of 0 is stored as 1, while negative lengths pass through; the value is
            // derived again right away.
            set { len = value; if (len == 0) len = 1; fktSetValue(); }  
        }

        /// <summary>
        /// Pattern for a single character; fktSetValue appends the repeat count. Null or empty
        /// means the text is not filtered.
        /// </summary>
        public string entryRegex { get; set; }
        
        public string entryText 
        { 
            get { return txt; }
            // Setting the text does not derive the value here; entryValue does that on its next
            // read.
            set { txt = value; }  
        }
        
        public string entryEmptyChar 
        { 
            get { return empt; }
            // Changing the pad character derives the value again immediately.
            set { empt = value; fktSetValue(); }  
        }

        public string entryFirstRevisionChar { get; set; }

        public bool entryStartPosition 
        { 
            get { return strtPos; }
            set { strtPos = value; }  
        }

        public string entryName { get; set; }
        
        public string entryValue
        { 
            // Derived again on every read, so it always reflects the current text, regex, length
            // and pad character.
            get { fktSetValue(); return val; }  
        }

        public ClassPlanNumber.planDefinitions entryDefinition
        { 
            get { return def; }  
        }
        
        public ClassPlanNumber.planWsKatTyp entryWebStatusTyp 
        {
            get { return wsTyp; }
            set { wsTyp = value; }
        }
        public object entryWebStatusKatId
        {
            get { return wsKaId; }
            set { wsKaId = value; }
        }

        public int entryHiearchyTypId
        {
            get { return hierTypId; }
            set { hierTypId = value; }
        }
        public int entryHiearchyLevel
        {
            get { return hierLevel; }
            set { hierLevel = value; }
        }
        
        public int entryDetailCubeLength
        {
            get { return dcLen; }
            set { dcLen = value; }
        }

        public bool isPlanEntry
        {
            get { return iPE; }
            set { iPE =value ; }
        }

        public string errorMessage { get; set; }




        /// <summary>
        /// Derives val from txt. Splitters and the text "%" are taken unchanged, without length or
        /// padding; any other text is filtered by the regex, cut to len and padded on the left.
        /// </summary>
        private void fktSetValue()
        {

            val = txt;
            if (this.def != ClassPlanNumber.planDefinitions.Splitter && val != "%")
            {

                if (entryRegex != null && entryRegex != "")
                {
                    // Example: regex "[0-9]", length 3 and text "A12345" give the pattern
                    // "[0-9]{3}" and the value "123".
                    string regexString = (len > 0)? "{" + len.ToString() + "}":  "{1}";

                    val = Regex.Match(val, entryRegex + regexString).Value;

                    // When no run of the full length exists, the match is retried with the text's
                    // own length, which matches only if the whole text fits the regex; e.g. text
                    // "12" with length 3 fails "[0-9]{3}" but matches "[0-9]{2}", and padding then
                    // makes "012". If that fails too, the raw text is kept.
                    if (val == null || val == "")
                    {
                        val = txt;
                        string m = entryRegex + "{" + txt.Length.ToString() + "}";
                        string m2 = Regex.Match(val, m).Value;
                        
                        if (m2 != null && m2 != "") val = m2;
                        
                    }
                }
                
                // Keeps the first len characters, then pads on the left: text "7" with length 3
                // and pad "0" gives "007".
                if (val.Length > len) val = val.Substring(0, len);
                val = val.PadLeft(len, Convert.ToChar(empt));
            }

        }


        /// <summary>
        /// Setting the definition does not derive the value again; the next entryValue read does.
        /// </summary>
        public void setDef(ClassPlanNumber.planDefinitions definition)
        {
            this.def = definition;
        }
    }

}
