using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;

namespace zClassPlanNr
{
    /// <summary>
    /// global function to work for build and rebuild plan number
    /// </summary>
    public partial class ClassPlanNumber : IDisposable
    {
        /// <summary>
        /// build new columns for plan number entries in datatable
        /// </summary>
        /// <param name="table">datatable with plan number column</param>
        /// <param name="AufGwID">project id</param>
        /// <param name="planNrColumn">column name with plan number</param>
        /// <param name="columnNamePrefix">prefix for new columns</param>
        public void fktCreatePlanColumns(ref System.Data.DataTable table, object AufGwID, string planNrColumn, string columnNamePrefix="PlNr_", string revisionColumn="")
        {
            // Uses the instance connection; the static overload does the work.
            fktCreatePlanColumns(zInsSqlCon, ref table, AufGwID, planNrColumn, columnNamePrefix, revisionColumn);
        }
        /// <summary>
        /// build new columns for plan number entries in datatable
        /// </summary>
        /// <param name="dbConnect">database connection</param>
        /// <param name="table">datatable with plan number column</param>
        /// <param name="AufGwID">project id</param>
        /// <param name="planNrColumn">column name with plan number</param>
        /// <param name="columnNamePrefix">prefix for new columns</param>
        public static void fktCreatePlanColumns(dynamic dbConnect, ref System.Data.DataTable table, object AufGwID, string planNrColumn, string columnNamePrefix="PlNr_", string revisionColumn = "")
        {
            for (int i = 0; i < table.Rows.Count; i++)
            {
                string pnStringPlainIn = fktGetStringEntry(table.Rows[i][planNrColumn]);
                string pnStringPlainOut = fktSearchPlanNumber(dbConnect, pnStringPlainIn);
                // An empty result means no known plan number was found; the row is skipped and
                // gets no columns.
                if (pnStringPlainOut != "")
                {
                    planValues pnVals = fktTestPlanNumber(dbConnect, pnStringPlainOut, AufGwID);
                    for (int j = 0; j < pnVals.Count; j++)
                    {
                        // Splitter entries are separators only and never get a column.
                        if (pnVals[j].entryDefinition != planDefinitions.Splitter)
                        {
                            var pnFieldName = columnNamePrefix + pnVals[j].entryName;
                            // Columns are added lazily on first use, so rows whose plan number was
                            // not found keep those cells DBNull, and later rows may add columns
                            // earlier rows never filled.
                            if (!table.Columns.Contains(pnFieldName)) table.Columns.Add(pnFieldName);
                            if (pnVals[j].entryDefinition == planDefinitions.Revision)
                            {
                                // An existing revision column overrides the revision parsed from
                                // the plan number, and null or an unknown name falls through to
                                // the parsed value.
                                if ((revisionColumn != null) && (table.Columns.Contains(revisionColumn)))
                                {
                                    table.Rows[i][pnFieldName] = table.Rows[i][revisionColumn];
                                }
                                else if (pnStringPlainOut != pnVals.eePlanNrWithoutRevision)
                                {
                                    table.Rows[i][pnFieldName] = pnVals[j].entryValue;
                                }
                            }
                            else
                            {
                                table.Rows[i][pnFieldName] = pnVals[j].entryValue;
                            }
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// get the entry values for data client from given plan values
        /// </summary>
        /// <param name="planVal">plan values</param>
        /// <param name="aufGwID">project id</param>
        /// <param name="maskID">bime query mask for upload</param>
        /// <returns>dictionary with field names as key and field values.</returns>
        public Dictionary<string, string> fktGetPlanEntryValues(planValues planVal, object aufGwID, string maskID)
        {
            // Uses the instance connection; the static overload does the work.
            return fktGetPlanEntryValues(zInsSqlCon, planVal, aufGwID, maskID);
        }

        /// <summary>
        /// get the entry values for data client from given plan values
        /// </summary>
        /// <param name="dbConnect">database connection</param>
        /// <param name="planVal">plan values</param>
        /// <param name="aufGwID">project id</param>
        /// <param name="maskID">bime query mask for upload</param>
        /// <returns>dictionary with field names as key and field values.</returns>
        public static Dictionary<string, string> fktGetPlanEntryValues(dynamic dbConnect, planValues planVal, object aufGwID, string maskID)
        {
            Dictionary<string, string> diPlanEntryValues = new Dictionary<string, string>();
            // Lookups use the project id stored with the plan definition, while the mask fields
            // are filtered by the given aufGwID; the two may differ.
            string aufGw = fktSqlNumber(planVal.eeDefinitionAufGw);

            var sql_upLiFeldr = "SELECT tblUplLiFeldr.Feld , tblUplLiFeldr.Uebersetzung ";
            // Only mask fields without namespace belong to the upload form; Feld and Uebersetzung
            // are both matched later, so either name can address a field.
            sql_upLiFeldr += " FROM tblUplLiFeldr  WHERE Maske_ID = '" + fktEscapeSqlText(maskID) + "' and AufGw_ID = " + fktSqlNumber(aufGwID) + " and Namespace is null";
            DataTable upLiFeldr = dbConnect.zFktGetDataFromSQL(sql_upLiFeldr);

            for (int i = 0; i < planVal.Count; i++)
            {
                planValue pv = planVal[i];
                string sql = "";
                string fldName = "";
                string valText = fktGetStringEntry(pv.entryValue);
                string valID = "";
                if (pv.entryDefinition == planDefinitions.BauGr)
                {
                    fldName = fktGetUpLiFeld("BauGr", upLiFeldr);
                    sql = "SELECT ID_BauGr as ID FROM tblBauGr where AufGw_ID = " + aufGw+ " and Nr = '" + fktEscapeSqlText(valText) + "' order by Nr";
                }
                else if (pv.entryDefinition == planDefinitions.DcArt)
                {
                    fldName = fktGetUpLiFeld("DokumentArtNr", upLiFeldr);
                    sql = "SELECT ID_DcArt as ID FROM tblDcArt where AufGw_ID = " + aufGw + " and Nr = '" + fktEscapeSqlText(valText) + "' order by Nr";
                }
                else if (pv.entryDefinition == planDefinitions.Cube)
                {
                    fldName = fktGetUpLiFeld("Kube", upLiFeldr);
                    sql = "SELECT ID_Cuben as ID FROM tblCuben where AufGw_ID = " + aufGw + " and Nr = '" + fktEscapeSqlText(valText) + "' order by Nr";
                }
                else if (pv.entryDefinition == planDefinitions.Revision)
                {
                    fldName = fktGetUpLiFeld("Revision", upLiFeldr);
                    valID = valText;
                }
                else if (pv.entryDefinition == planDefinitions.WebStatus)
                {
                    string wsKateg = fktSqlNumber(pv.entryWebStatusKatId);
                    if (pv.entryWebStatusTyp == planWsKatTyp.DocumentType) fldName = fktGetUpLiFeld("DokumentArtNr", upLiFeldr);
                    else if (pv.entryWebStatusTyp == planWsKatTyp.PartType)
                    {
                        fldName = fktGetUpLiFeld("Bauteilart", upLiFeldr);
                        sql = "SELECT Nr + '-' + Text as ID  FROM tblWebStatu  where AufGw_ID = " + aufGw + " and WSKat_ID = " + wsKateg + " and Nr = '" + fktEscapeSqlText(valText) + "' order by Nr";
                    }
                    else if (pv.entryWebStatusTyp == planWsKatTyp.Planner) { fldName = fktGetUpLiFeld("TechBüro", upLiFeldr); }
                    else if (pv.entryWebStatusTyp == planWsKatTyp.PositionCategory)
                    {
                        fldName = fktGetUpLiFeld("PosKateg", upLiFeldr);
                        sql = "SELECT Nr + '-' + Text as ID  FROM tblWebStatu  where AufGw_ID = " + aufGw + " and WSKat_ID = " + wsKateg + " and Nr = '" + fktEscapeSqlText(valText) + "' order by Nr";
                    }
                    else if (pv.entryWebStatusTyp == planWsKatTyp.StatusDetailEngeneering) fldName = fktGetUpLiFeld("StatusDE", upLiFeldr);
                    // When the standard field name is not configured for this mask, the category's
                    // own designation is tried as field name or translation instead.
                    DataRow[] resUpLi = upLiFeldr.Select("Feld = '" + fldName + "' or Uebersetzung = '" + fldName + "'");
                    if (resUpLi.Length == 0)
                    {
                        DataTable wsKategTable = dbConnect.zFktGetDataFromSQL("SELECT ID_WSKat, Bezeichnung FROM tblWebStatuKateg where ID_WSKat = " + wsKateg);
                        if (wsKategTable !=null && wsKategTable.Rows.Count > 0)
                        {
                            // fldName is passed as the fallback text, so a null designation leaves
                            // the name unchanged.
                            string skBez = zClassChkVals.zClassCheckValues.fktGetText(wsKategTable.Rows[0]["Bezeichnung"], fldName);
                            resUpLi = upLiFeldr.Select("Feld = '" + skBez + "' or Uebersetzung = '" + skBez + "'");
                            if (resUpLi.Length != 0)
                            {
                                fldName = fktGetUpLiFeld(skBez, upLiFeldr);
                                // Only the "Detailkube" category keeps the raw text: the field
                                // name becomes the category name itself and the plan text is the
                                // value, so no id lookup overwrites it.
                                if (skBez == "Detailkube") // DetailKube
                                {
                                    fldName = skBez;
                                    valID = valText;
                                }
                            }
                        }
                    }
                    // Sets an id query whenever a field was found and no query was set; part type
                    // and position category keep their "Nr-Text" query, and a value set above wins
                    // over the lookup.
                    if ((fldName.Length > 0) && (sql.Length == 0))
                    {
                        sql = "SELECT ID_WeSta as ID  FROM tblWebStatu  where AufGw_ID = " + aufGw + " and WSKat_ID = " + wsKateg + " and Nr = '" + fktEscapeSqlText(valText) + "' order by Nr";
                    }
                }
                else if (pv.entryDefinition == planDefinitions.PositionNumber)
                {
                    fldName = fktGetUpLiFeld("PosNr", upLiFeldr);
                    valID = valText;
                }
                if (sql.Length > 0)
                {
                    DataTable dtTemp = dbConnect.zFktGetDataFromSQL(sql);
                    // A value already set (revision, position number, detail cube) wins over the
                    // lookup; when no row matches, the field is still written below with an empty
                    // value.
                    if ((dtTemp != null) && (dtTemp.Rows.Count > 0) && (valID == ""))
                    {
                        valID = fktGetStringEntry(dtTemp.Rows[0]["ID"]);
                    }
                }
                // Entries whose field is not configured for the mask are dropped.
                if (fldName.Length > 0)
                {
                    // The last plan entry mapped to a field name wins, since document type from
                    // the type and from a web status share one key.
                    diPlanEntryValues[fldName] = valID;
                }
            }

            return diPlanEntryValues;
        }

        /// <summary>
        /// double single quotes for use inside a quoted sql text literal
        /// </summary>
        /// <param name="text">text value</param>
        /// <returns>escaped text</returns>
        private static string fktEscapeSqlText(string text)
        {
            // Null stays null and is joined into the query as an empty text.
            return text == null ? null : text.Replace("'", "''");
        }

        /// <summary>
        /// format a numeric id for use as an unquoted sql number
        /// </summary>
        /// <param name="value">numeric id value</param>
        /// <returns>number text</returns>
        private static string fktSqlNumber(object value)
        {
            // Null gives an empty text, which leaves an incomplete condition in the query.
            if (value == null) return "";
            // Invariant culture keeps a dot as decimal separator regardless of server locale;
            // non-numeric input throws a FormatException.
            return Convert.ToDecimal(value, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// get data set from plan number
        /// </summary>
        /// <param name="planVal">planValues</param>
        /// <param name="webNames">as web name (true) or not (false)</param>
        /// <returns>dataset with plan number table</returns>
        public DataSet fktGetPlanData(planValues planVal, bool webNames)
        {
            // Uses the instance connection for the static overload.
            return fktGetPlanData(zInsSqlCon, planVal, webNames);
        }
    }
}
