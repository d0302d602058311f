using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace zClassPlanNr
{
    using static ClassPlanNumber;

    /// <summary>
    /// Ordered list of plan segments. Every reader walks it from index 0 and stops at the first
    /// item whose isPlanEntry is false, so only the leading run of plan entries counts as the plan
    /// number.
    /// </summary>
    public class planValues : List<planValue>
    {
		#region  Methoden für Planwerten

        /// <summary>
        /// Prüft ob ein Planwert eines bestimmten Typs vorhanden ist.                                    <br></br>
        /// Hierfür wird der Parameter "definition" und optional auch "webStatusTyp" und "hierarchyLevel" geprüft.
        /// </summary>
        /// <param name="definition">Referenz-Parameter</param>
        /// <param name="webStatusTyp">Optional: weitere Prüfung des Wertes beim referenzierten Parameter</param>
        /// <param name="hierarchyLevel">Optional: weitere Prüfung des Wertes beim referenzierten Parameter</param>
        /// <returns></returns>
        public Boolean _containsDefinition(planDefinitions definition, planWsKatTyp webStatusTyp = planWsKatTyp.Empty, int hierarchyTypId = 0, int hierarchyLevel = 0)
        {
            // The first match wins. A second entry with the same definition, status type and
            // hierarchy keys is never reached.
            planValue obj = getValue(definition, webStatusTyp, hierarchyTypId, hierarchyLevel);
            return (obj != null);
        }

        /// <summary>
        /// Liefert einen String mit dem Planwert eines bestimmten Typs.                               <br></br>
        /// Hierfür wird der Parameter "definition" und optional auch "webStatusTyp" und "hierarchyLevel" geprüft.
        /// </summary>
        /// <param name="definition">Referenz-Parameter</param>
        /// <param name="webStatusTyp">Optional: weitere Prüfung des Wertes beim referenzierten Parameter</param>
        /// <param name="hierarchyLevel">Optional: weitere Prüfung des Wertes beim referenzierten Parameter</param>
        /// <returns></returns>
        public string _getDefinitionText(planDefinitions definition, planWsKatTyp webStatusTyp = planWsKatTyp.Empty, int hierarchyTypId = 0, int hierarchyLevel = 0, string defaultReturn = null)
        {
            String returnString = defaultReturn;
            var obj = this.getValue(definition, webStatusTyp, hierarchyTypId, hierarchyLevel);
            if (obj != null)
                returnString = obj.entryValue;
            // Trimming happens after the default is applied, so a caller's defaultReturn comes
            // back trimmed as well.
            if (returnString != null)
                returnString = returnString.Trim();
            return returnString;
        }

        /// <summary>
        /// Liefert die maximale Länge des Planwertes eines bestimmten Typs.                               <br></br>
        /// Hierfür wird der Parameter "definition" und optional auch "webStatusTyp" und "hierarchyLevel" geprüft.
        /// </summary>
        /// <param name="definition">Referenz-Parameter</param>
        /// <param name="webStatusTyp">Optional: weitere Prüfung des Wertes beim referenzierten Parameter</param>
        /// <param name="hierarchyLevel">Optional: weitere Prüfung des Wertes beim referenzierten Parameter</param>
        /// <returns></returns>
        public int _getDefinitionLength(planDefinitions definition, planWsKatTyp webStatusTyp = planWsKatTyp.Empty, int hierarchyTypId = 0, int hierarchyLevel = 0)
        {
            int len = 0;
            var obj = this.getValue(definition, webStatusTyp, hierarchyTypId, hierarchyLevel);
            if (obj != null)
                len = obj.entryLength;
            return len;
        }

        public void _setDefinitionText(planDefinitions definition, String text, planWsKatTyp webStatuTyp = planWsKatTyp.Empty, int hierarchyTypId = 0, int hierarchyLevel = 0)
        {
            // The existence check and the getValue call below search with the same keys: the
            // status type and the hierarchy keys.
            if (_containsDefinition(definition, webStatuTyp, hierarchyTypId, hierarchyLevel))
            {
                var obj = this.getValue(definition, webStatuTyp, hierarchyTypId, hierarchyLevel);
                if (obj != null)
                    obj.entryText = text;
            }
        }

        /// <summary>
        /// Liefert eine Struktur mit allen bekannten Planwerten, die <br></br>
        /// definiert sind.
        /// </summary>
        /// <returns></returns>
        public Dictionary<planDefinitions, object> _getPlanValues()
        {
            Dictionary<planDefinitions, object> returnValues = new Dictionary<planDefinitions, object>();

            // Splitter, WebStatus and Hierarchy entries are left out. A repeated definition
            // overwrites the earlier value, so the last one wins.
            for (int i = 0; i < this.Count; i++)
            {
                if (this[i].isPlanEntry)
                {
                    //WebStatus und Hierarchien nicht eintragen
                    if (
                        this[i].entryDefinition != planDefinitions.Splitter &&
                        this[i].entryDefinition != planDefinitions.WebStatus &&
                        this[i].entryDefinition != planDefinitions.Hierarchy
                        )
                        returnValues[this[i].entryDefinition] = this[i].entryValue;
                }
                else
                    break;
            }

            return returnValues;
        }

        /// <summary>
        /// Liefert eine Struktur mit allen WebStatus-Informationen
        /// </summary>
        /// <returns></returns>
        public Dictionary<planWsKatTyp, object> _getStatusValues()
        {
            Dictionary<planWsKatTyp, object> returnValues = new Dictionary<planWsKatTyp, object>();

            for (int i = 0; i < this.Count; i++)
            {
                if (this[i].isPlanEntry)
                {
                    if (this[i].entryDefinition == planDefinitions.WebStatus)
                    {
                        // Keyed by status type, so two WebStatus entries with the same type keep
                        // only the later value.
                        returnValues[this[i].entryWebStatusTyp] = this[i].entryValue;
                    }
                }
                else
                    break;
            }

            return returnValues;
        }

        /// <summary>
        /// Liefert ein Planwert aus der internen Planstruktur.
        /// </summary>
        /// <param name="definition">Prüfung auf planDefinitions-Typ</param>
        /// <param name="webStatuTyp">Schlüssel für Status-Informationen</param>
        /// <param name="hierarchyLevel">Ebene der Hierachie-Information</param>
        /// <returns>Planwert</returns>
        public planValue getValue(planDefinitions definition, planWsKatTyp webStatuTyp, int hierarchyTypId, int hierarchyLevel)
        {
            planValue returnValue = null;
            int anzVal = this.Count;
            for (int i = 0; i < anzVal; i++)
            {
                var item = this[i];
                planDefinitions temp = item.entryDefinition;
                if (item.isPlanEntry)
                {
                    if (temp == definition)
                    {
                        Boolean fnd = true;
                        // WebStatus entries must also match the status type, and Hierarchy entries
                        // must match both type id and level. Every other definition matches on
                        // definition alone.
                        if (definition == planDefinitions.WebStatus)
                        {
                            if (item.entryWebStatusTyp != webStatuTyp)
                                fnd = false;
                        }
                        else if (definition == planDefinitions.Hierarchy)
                        {
                            if (
                                   item.entryHiearchyTypId != hierarchyTypId ||
                                   item.entryHiearchyLevel != hierarchyLevel
                               )
                                fnd = false;
                        }
                        if (fnd)
                        {
                            returnValue = item;
                            break;
                        }
                    }

                }
                else
                    break;
            }
            return returnValue;
        }

        /// <summary>
        /// Index of the last entry flagged as the position start. It is set as a side effect of
        /// fktGetPlanRegex and fktGetPlan, and fktSetPosition starts from it. It stays 0 until one
        /// of them has run.
        /// </summary>
        private int startPosition = 0;

		#endregion

		#region  default Variables
		///<summary> Variable  DefinitionAufGW </summary>
		public object eeDefinitionAufGw { get; set; } = 0;
        #endregion

        #region  eigene Methoden
        /// <summary>
        /// Eigenschaft, die den kompletten Planmit Revision
        /// im definierte Format (f1#nomen*ralm#f1.r1) liefert.          <br></br>
        /// Regeln: Es wird der Teil der Liste gesehen, der mit 
        /// planEntry-Items beginnt.
        /// </summary>
        public string eePlanNrWithRevision
        {
            // The arguments are withRevision and onlyPosition.
            get { return fktGetPlan(true, false); }
        }

        /// <summary>
        /// Eigenschaft, die den kompletten Planmit Revision
        /// im definierte Format (f1#nomen*ralm.r1) liefert.              <br></br>
        /// Regeln: Es wird der Teil der Liste gesehen, der mit 
        /// planEntry-Items beginnt.
        /// </summary>
        public string eePlanNrWithoutRevision
        {
            get { return fktGetPlan(false, false); }
        }

        /// <summary>
        /// Eigenschaft, die die Revision eines Plans liefert. <br></br>
        /// Beispiehle: "r1"
        /// </summary>
        public string eePlanRevision
        {
            get { return _getDefinitionText(planDefinitions.Revision); }
        }

        /// <summary>
        /// Eigenschaft, die die Position eines Plans liefert oder aus einem String setzt.
        /// </summary> 
        public string eePlanPosition
        {
            set
            {
                fktSetPosition(value);
            }
            get
            {
                // Starts again from an empty string at each position-start entry, so only the
                // segments from the last such entry onward are returned, without the revision.
                return fktGetPlan(false, true);
            }
        }


        /// <summary>
        /// Eigenschaft, die die Nummer der Position eines Plans liefert.
        /// </summary>
        public string eePlanPositionNumber
        {
            get { return fktGetPosNumber(); }
        }

        /// <summary>
        /// Eigenschaft, die das Detail-Cube liefert.
        /// </summary>
        public string eeCubeDetail
        {
            get { return fktGetCubePart(true); }
        }

        /// <summary>
        /// Eigenschaft, die das Cube ohne Detail-Cube liefert.
        /// </summary>
        public string eeCubeBase
        {
            get { return fktGetCubePart(false); }
        }

        /// <summary>
        /// Eigenschaft, die einen regulären Ausdruck liefert, der aus der Struktur die Plannummer in der Form extrahiert.
        /// (^p1#nomen#s1*ralm#fx@.*@$)
        /// </summary>
        public string eeStuctureRegex
        {
            // The only call here that wraps the pattern in ^...$.
            get { return fktGetPlanRegex(true, false, true); }
        }

        /// <summary>
        /// Eigenschaft, die einen regulären Ausdruck liefert, der aus der Struktur die Plannummer in der Form extrahiert.
        /// (p1#nomen#s1*ralm#fx*.*)
        /// </summary>
        public string eeExtractRegexWithoutRevision
        {
            get { return fktGetPlanRegex(false, false, false); }
        }

        /// <summary>
        /// Eigenschaft, die einen regulären Ausdruck liefert, der aus der Struktur die Plannummer in der Form extrahiert.
        /// (p1#nomen#s1*ralm#f1(.r1)?)
        /// </summary>
        public string eeExtractRegex
        {
            get { return fktGetPlanRegex(false, false, true); }
        }

        /// <summary>
        /// Eigenschaft, die prüft, ob die Planstruktur einen "vereinfachten" Plan darstellt und als Bill-Export verwendet werden kann.
        /// </summary>
        public bool eeIsSimplePlan
        {
            get { return fktIsSimplePlan(); }
        }



        /// <summary>
        /// Prüft ob die Struktur der Planwerte vom Typ "Simple/BIM" ist und zur Übertragung an "Bills" benutzt werden kann.
        /// </summary>
        private bool fktIsSimplePlan()
        {
            bool retOk = true;
            try
            {
                for (int i = 0; i < this.Count; i++)
                {
                    planValue val = this[i];

                    // Any definition outside the allowed set, or any WebStatus entry, makes the
                    // plan non-simple. The && chain binds tighter than ||, and WebStatus is
                    // already outside the allowed set. The whole list is checked, including items
                    // after the leading plan entries.
                    if (
                        val.entryDefinition != planDefinitions.BauGr &&
                        val.entryDefinition != planDefinitions.BimGwerk &&
                        val.entryDefinition != planDefinitions.Cube &&
                        val.entryDefinition != planDefinitions.DcArt &&
                        val.entryDefinition != planDefinitions.DCCA1 &&
                        val.entryDefinition != planDefinitions.DCCA2 &&
                        val.entryDefinition != planDefinitions.DCCA3 &&
                        val.entryDefinition != planDefinitions.DCCA4 &&
                        val.entryDefinition != planDefinitions.DCCN1 &&
                        val.entryDefinition != 0 &&
                        val.entryDefinition != planDefinitions.Hierarchy &&
                        val.entryDefinition != planDefinitions.HobBaAbs &&
                        val.entryDefinition != planDefinitions.HobBaute &&
                        val.entryDefinition != planDefinitions.HobEtage &&
                        val.entryDefinition != planDefinitions.HobFlche &&
                        val.entryDefinition != planDefinitions.HobNutzE &&
                        val.entryDefinition != planDefinitions.HobRaume &&
                        val.entryDefinition != planDefinitions.PositionNumber &&
                        val.entryDefinition != planDefinitions.Postfix 
                        ||
                        val.entryDefinition == planDefinitions.WebStatus
                        )
                    {
                        retOk = false;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                // On an exception the result stays true. The error is only reported through
                // setPlanEvent.
                setPlanEvent(this, "planValues:fktIsSimplePlan", ex.Message);
            }

            return retOk;
        }

        /// <summary>
        /// Funktion, um aus einem String die Informationen für eine Position aufzulösen.
        /// In der Planstruktur muss in der Liste mindestens ein Planwert für eine Position vorhanden sein.
        /// </summary>
        /// <param name="value">String, der gezerlegt wird.</param>
        private void fktSetPosition(string value)
        {
            // The regex is built before the split because building it sets startPosition. A match
            // gates the split, and the segments are cut from the matched text.
            var exP = fktGetPlanRegex(false, true, true);
            if ((exP != null) && (exP != ""))
            {
                var val = Regex.Match(value, exP).Value;
                if ((val != null) && (val != ""))
                {
                    int ofs = 0;
                    // Cuts fixed-width pieces in list order. For example, lengths 2,3,1 on
                    // "AB123X" give "AB", "123" and "X". Cutting stops at the first segment that
                    // no longer fits in the remaining text.
                    for (int i = startPosition; i < this.Count; i++)
                    {
                        if (this[i].isPlanEntry)
                        {
                            int len = this[i].entryLength;
                            if (val.Length >= (ofs + len))
                            {
                                var partVal = val.Substring(ofs, len);
                                ofs += len;
                                // The status type and the hierarchy keys are passed on, so each
                                // entry is searched with its own keys.
                                _setDefinitionText(this[i].entryDefinition, partVal, this[i].entryWebStatusTyp, this[i].entryHiearchyTypId, this[i].entryHiearchyLevel);
                            }
                            else
                                break;
                        }
                        else
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Hilfsfunktion um einen regulären Ausdruck aus einer Planstruktur zu extrahieren.<br></br>
        /// Es kann "positionsbezogen" und "revisionsbezogen" reagiert werden.
        /// </summary>
        /// <param name="asStructureRegex"></param>
        /// <param name="onlyPosition"></param>
        /// <param name="withOptionRevision"></param>
        /// <returns></returns>
        private string fktGetPlanRegex(bool asStructureRegex, bool onlyPosition, bool withOptionRevision)
        {
            string returnRegex = null;
            try
            {
                string estimatedRegex = "";
                for (int i = 0; i < this.Count; i++)
                {
                    planValue val = this[i];
                    if (val.isPlanEntry)
                    {
                        string regex = val.entryRegex;
                        int len = val.entryLength;
                        string entryRegex = "";
                        bool splitRevision = false;

                        //Position
                        if (val.entryStartPosition)
                        {
                            startPosition = i;
                            // For a position-only pattern, everything collected before the
                            // position start is thrown away.
                            if (onlyPosition)
                                estimatedRegex = "";
                        }

                        //Trennzeichen
                        if (val.entryDefinition == planDefinitions.Splitter)
                        {
                            // The entry after a splitter is read at i + 1. A splitter in the last
                            // list slot throws, and the catch returns null.
                            planValue splitVal = this[i + 1];

                            if (splitVal.entryDefinition == planDefinitions.Revision)
                            {
                                splitRevision = true;
                                if (withOptionRevision)
                                {
                                    String val1 = splitVal.entryRegex;
                                    // The revision's own regex is used if it has one, otherwise
                                    // its current value. The splitter text is escaped, so regex
                                    // metacharacters such as "." match literally.
                                    String signValue = val1 != "" ? val1 : splitVal.entryValue;

                                    // Example: splitter ".", revision regex "[0-9]" and length 2
                                    // give "(\.[0-9]{2})?", an optional revision.
                                    regex = "(" + Regex.Escape(val.entryText) + signValue + "{" + splitVal.entryLength.ToString() + "})?";
                                }
                                // The revision entry is consumed here, so the loop does not
                                // process it a second time.
                                i++;
                            }
                            else
                                regex = Regex.Escape(val.entryText);
                        }
                        else if (val.entryDefinition == planDefinitions.Project)
                            regex = val.entryValue;
                        else if (val.entryDefinition == planDefinitions.ProjectKat)
                            regex = val.entryValue;

                        // An empty regex falls back to "[.]", which matches only a literal dot. A
                        // null regex is not replaced and adds nothing.
                        if (regex == "")
                            regex = "[.]";

                        // Only ordinary segments get a repeat count. For example, "[A-Z]" with
                        // length 3 becomes "[A-Z]{3}". Splitters, project values and the optional
                        // revision group are used as they are.
                        if (val.entryDefinition != planDefinitions.Splitter && val.entryDefinition != planDefinitions.Project && val.entryDefinition != planDefinitions.ProjectKat
                            && val.entryDefinition != planDefinitions.Revision && splitRevision == false)  //Logik für Trennzeichen und Revision
                        {
                            entryRegex = regex + "{" + len.ToString() + "}";
                        }
                        else
                        {
                            entryRegex = regex;
                        }

                        estimatedRegex += entryRegex;
                    }
                    else
                        break;
                }
                returnRegex = estimatedRegex;
                if (asStructureRegex)
                    returnRegex = "^" + returnRegex + "$";
            }
            catch (Exception ex)
            {
                setPlanEvent(this, "planValues:fktGetPlanRegex", ex.Message);
            }
            return returnRegex;
        }

        private string fktGetPosNumber()
        {
            string retVal = null;
            try
            {
                var backRes = false;
                string tempPlanNr = "";

                for (int i = 0; i < this.Count; i++)
                {
                    planValue val = this[i];
                    if (val.isPlanEntry)
                    {
                        string tempVal = val.entryValue;
                        bool take = false;

                        // Collection starts at the first PositionNumber entry and runs to the end
                        // of the plan entries. Revision entries, and a splitter directly before
                        // one, are skipped. Without a PositionNumber entry the result is "".
                        if (val.entryDefinition == planDefinitions.PositionNumber)
                            backRes = true;

                        if (backRes)
                        {
                            take = true;
                            if (val.entryDefinition == planDefinitions.Revision)
                                take = false;
                            else if (val.entryDefinition == planDefinitions.Splitter)
                            {
                                planValue nextVal = this[i + 1];
                                if (nextVal.entryDefinition == planDefinitions.Revision)
                                    take = false;
                            }
                        }

                        if (take)
                            tempPlanNr += val.entryValue;
                    }
                    else
                        break;
                }

                retVal = tempPlanNr;
            }
            catch (Exception ex)
            {
                setPlanEvent(this, "planValues:fktGetPosNumber", ex.Message);
            }
            return retVal;
        }



        private string fktGetPlan(bool withRevision, bool onlyPosition)
        {
            string retVal = null;
            try
            {
                string tempPlanNr = "";

                for (int i = 0; i < this.Count; i++)
                {
                    planValue val = this[i];
                    if (val.isPlanEntry)
                    {
                        string tempVal = val.entryValue;
                        Boolean take = true;

                        //Position
                        if (val.entryStartPosition)
                            startPosition = i;

                        // The revision and its leading splitter are skipped when the revision is
                        // not wanted, and also whenever only the position is requested.
                        if (withRevision == false || onlyPosition == true)
                        {
                            if (onlyPosition && val.entryStartPosition)
                                tempPlanNr = "";

                            if (val.entryDefinition == planDefinitions.Revision)
                                take = false;
                            else if (val.entryDefinition == planDefinitions.Splitter)
                            {
                                planValue nextVal = this[i + 1];
                                if (nextVal.entryDefinition == planDefinitions.Revision)
                                    take = false;
                            }
                        }

                        if (take)
                            tempPlanNr += val.entryValue;
                    }
                    else
                        break;
                }

                retVal = tempPlanNr;
            }
            catch (Exception ex)
            {
                // The reported source name is the one used by fktGetPlanRegex.
                setPlanEvent(this, "planValues:fktGetPlanRegex", ex.Message);
            }
            return retVal;
        }

        /// <summary>
        /// Planfunktion für Rückgabe von Cube-Teil (detail/base) 
        /// </summary>
        /// <param name="detailCube">Angabe von true liefert den Detail-Cube-Teil (nur bei Bim360), false den Base-Cube-Teil</param>
        /// <returns></returns>
        private string fktGetCubePart(Boolean detailCube = false)
        {
            planValue cubeInfo = getValue(planDefinitions.Cube, planWsKatTyp.Empty, 0, 0);
            string tempPlanNr = null;
            string retVal = null;
            if (cubeInfo != null)
            {
                tempPlanNr = cubeInfo.entryValue;
                // When the detail length is 0 there is no detail part, so the detail request
                // returns null and the base request returns the full value.
                if (cubeInfo.entryDetailCubeLength == 0)
                {
                    if (detailCube == false)
                        retVal = tempPlanNr;
                }
                else if (cubeInfo.entryDetailCubeLength > 0)
                {
                    // The detail part is the tail of the value. For example, a value "ABCDEF" with
                    // detail length 2 splits into base "ABCD" and detail "EF". A negative length
                    // returns null.
                    int pos = tempPlanNr.Length - cubeInfo.entryDetailCubeLength;
                    if (detailCube)
                        retVal = tempPlanNr.Substring(pos);
                    else
                        retVal = tempPlanNr.Substring(0, pos);
                }
            }
            return retVal;
        }
        #endregion
    }

    /// <summary>
    /// One fixed-width segment of a plan number. entryValue is recomputed from entryText on every
    /// read.
    /// </summary>
    public class planValue
    {
		#region  Getter/Setter
		///<summary> Gets or Sets entryID</summary>
		public object entryID { get; set; }

        /// <summary>
        /// Länge des Datenfeldes
        /// </summary>
        public Int32 entryLength
        {
            get { return len; }
            set
            {
                len = value;
                // A length of 0 is stored as 1. Negative lengths are kept as given.
                if (len == 0)
                    len = 1;
                fktSetValue();
            }
        }

        /// <summary>
        /// Optionale Angabe für, bei einer Zeichenprüfung evtl.zu benutzenden Regex
        /// </summary>
        public string entryRegex { get; set; }

        /// <summary>
        /// Text, der der zu verlängernde Wert ist
        /// </summary>
        public string entryText
        {
            get { return txt; }
            set
            {
                txt = value;
            }
        }

        /// <summary>
        /// "Füll-String, der bei 0 gleichwertig mit einem vorgestellten "0" beim Auffüllen ist. 
        /// </summary>
        public string entryEmptyChar
        {
            get { return empt; }
            set
            {
                empt = value;
                fktSetValue();
            }
        }

        /// <summary>
        /// Zeichen für die erste Revision (z.B. "0" oder "A")
        /// </summary>
        public string entryFirstRevisionChar { get; set; }

        /// <summary>
        /// Kennzeichnung für Bereich Positionsnummer
        /// </summary>
        public bool entryStartPosition
        {
            get { return strtPos; }
            set { strtPos = value; }
        }

        /// <summary>
        /// Optionale Angabe für den Bezeichner der Spalte
        /// </summary>
        public string entryName { get; set; }

        /// <summary>
        /// Wert im String-Format.
        /// </summary>
        public String entryValue
        {
            get
            {
                // The value is recomputed on each read, so changes to entryText or entryRegex take
                // effect without calling any setter.
                fktSetValue();


                return val;
            }
        }

        /// <summary>
        /// Planwert-Typ
        /// </summary>
        public planDefinitions entryDefinition
        {
            get { return def; }
        }

        /// <summary>
        /// Typ für DccNr-Katalog, wenn der Planwert als Webstatus angegeben ist.
        /// </summary>
        public planWsKatTyp entryWebStatusTyp
        {
            get { return wsTyp; }
            set { wsTyp = value; }
        }

        /// <summary>
        /// "Evtl.Auftrag für Webstatuskatalog" 
        /// </summary>
        public object entryWebStatusKatId
        {
            get { return wsKaId; }
            set { wsKaId = value; }
        }


        /// <summary>
        /// Id des Hierarchie-Typs des Planwertes <br></br>
        /// Erlaubtwert: ID > 0
        /// </summary>
        public int entryHiearchyTypId
        {
            get { return hierTypId; }
            set { hierTypId = value; }
        }

        /// <summary>
        /// Nummer der Hierarchie-Ebene eines Planwertes <br></br>
        /// Erlaubter Wert: 0 (<-1 zeigt Fehler)
        /// </summary>
        public int entryHiearchyLevel
        {
            get { return hierLevel; }
            set { hierLevel = value; }
        }


        /// <summary>
        /// Länge des Detail-Cubes bei einem BIM360-Cube. <br></br>
        /// Die Länge muss kleiner sein als die Länge des Cubes.<br></br>
        /// Default = 0
        /// </summary>
        public int entryDetailCubeLength
        {
            get { return dcLen; }
            set { dcLen = value; }
        }


        /// <summary>
        /// Prüft, ob das aktuelle Feld ein Zeichen einer korrekten Planrede enthält.
        /// </summary>
        public bool isPlanEntry
        {
            get { return iPE; }
            set { iPE = value; }
        }

        /// <summary>
        /// Eigenschaft, die den letzten Fehler im Zusammenhang mit dem Wertobjekt liefert.
        /// </summary>
        public string errorMessage { get; set; }			
		#endregion

		#region  Routinen mit Zugriff
		private string val = "";
        private string txt = "";
        private string empt = "0";
        private Int32 len = 1;
        private int dcLen = 0;
        private planWsKatTyp wsTyp = planWsKatTyp.Empty;
        private object wsKaId = 0;
        private bool strtPos = false;
        private int hierTypId = 0;
        /// <summary>
        /// The default level of -1 never matches getValue's default level 0. A Hierarchy entry is
        /// found only after its level has been set.
        /// </summary>
        private int hierLevel = -1;
        private bool iPE = true;
        private planDefinitions def = planDefinitions.FreeText;

		/// <summary>
		///Wert aus den Planinformationen extrahieren.
		/// </summary>
		private void fktSetValue()
        {
            val = txt;
            // Splitters and the literal "%" are returned unchanged, without regex extraction,
            // truncation or padding.
            if (def != planDefinitions.Splitter && val != "%")
            {
                if (entryRegex != null && entryRegex != "")
                {
                    string suffix = len > 0 ? "{" + len.ToString() + "}" : "{1}";
                    // This takes the first run of exactly len characters that match the regex. If
                    // there is none, it retries with a run as long as the whole text. If that also
                    // fails, the raw text is kept.
                    val = Regex.Match(val, entryRegex + suffix).Value;
                    if (val == null || val == "")
                    {
                        val = txt;
                        string reg2 = entryRegex + "{" + txt.Length.ToString() + "}";
                        string val2 = Regex.Match(val, reg2).Value;
                        if (val2 != null && val2 != "")
                            val = val2;
                    }
                }

                // The value is cut to len characters and then left-padded with the first character
                // of entryEmptyChar. For example, "7" with length 3 and "0" becomes "007". An
                // empty entryEmptyChar makes Convert.ToChar throw.
                if (val.Length > len)
                    val = val.Substring(0, len);
                val = val.PadLeft(len, Convert.ToChar(empt));
            }
        }
		#endregion

		public void setDef(planDefinitions definition)
		{
			def = definition;
		}
	}
}
