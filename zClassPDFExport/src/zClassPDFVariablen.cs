/*
 * Builds a JObject of values for named PDF template variables, mostly loaded by SQL queries
 * through zClassDbsSQL.zFktGetDataFromSQL. A public zFillVariables overload reads variable names
 * from JSON settings and maps them to zPDFVariable members, dropping unknown names. The private
 * overload then loops over the list and sends each member to a loader. All loaders write into one
 * shared results object, and a loader that fills several keys first checks for a marker key so it
 * does not run twice. Because GetWitterung and GetBegehung both fill TemperaturMin and
 * TemperaturMax, the order of the variable list decides which values are kept.
 */
using RenbeZa.norviRia;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Documents;

namespace zClassPDFExport
{
    /// <summary>
    /// Static helper class holding the variable catalogue, the lookup helpers and the loaders; it
    /// has no fields and keeps no state between calls.
    /// </summary>
    public static class zClassPDFVariablen
    {
        /// <summary>
        /// The member names are the keys used in the result JObject and the names matched from the
        /// settings, while the Description texts are display labels. NULL comes first, so it has
        /// the underlying value 0 and is also default(zPDFVariable).
        /// </summary>
        public enum zPDFVariable
        {
            [System.ComponentModel.Description("Keine Definition")]
            NULL,
            [System.ComponentModel.Description("Regen /Ja-Nein")]
            Regen,
            [System.ComponentModel.Description("Temperatur von-bis")]
            Temperatur,
            [System.ComponentModel.Description("Temperatur Min")]
            TemperaturMin,
            [System.ComponentModel.Description("Temperatur Max")]
            TemperaturMax,
            [System.ComponentModel.Description("Frost /Ja-Nein")]
            Frost,
            [System.ComponentModel.Description("Wind /Ja-Nein")]
            Wind,
            [System.ComponentModel.Description("Schnee /Ja-Nein")]
            Schnee,
            [System.ComponentModel.Description("Tagesbericht von Firma")]
            Firma,
            [System.ComponentModel.Description("Baustelle")]
            Baustelle,
            [System.ComponentModel.Description("Erstell-Datum")]
            DatumErstell,
            [System.ComponentModel.Description("Bauleiter")]
            Bauleiter,
            [System.ComponentModel.Description("Polier")]
            Polier,
            [System.ComponentModel.Description("Witterung Text1")]
            Witterung1,
            [System.ComponentModel.Description("Witterung Text2")]
            Witterung2,
            [System.ComponentModel.Description("Logo der Firma")]
            LogoFirma,
            [System.ComponentModel.Description("AK-Anzahl1")]
            ArAnzahl1,
            [System.ComponentModel.Description("AK-Anzahl2")]
            ArAnzahl2,
            [System.ComponentModel.Description("AK-Anzahl3")]
            ArAnzahl3,
            [System.ComponentModel.Description("AK-Anzahl4")]
            ArAnzahl4,
            [System.ComponentModel.Description("AK-Anzahl5")]
            ArAnzahl5,
            [System.ComponentModel.Description("AK-Anzahl6")]
            ArAnzahl6,
            [System.ComponentModel.Description("Sub Firma1")]
            SubFirma1,
            [System.ComponentModel.Description("Sub Firma2")]
            SubFirma2,
            [System.ComponentModel.Description("Sub Firma3")]
            SubFirma3,
            [System.ComponentModel.Description("Sub Firma4")]
            SubFirma4,
            [System.ComponentModel.Description("Sub Firma5")]
            SubFirma5,
            [System.ComponentModel.Description("Sub Firma6")]
            SubFirma6,
            [System.ComponentModel.Description("AK-Firma1")]
            ArBezeichnung1,
            [System.ComponentModel.Description("AK-Firma2")]
            ArBezeichnung2,
            [System.ComponentModel.Description("AK-Firma3")]
            ArBezeichnung3,
            [System.ComponentModel.Description("AK-Firma4")]
            ArBezeichnung4,
            [System.ComponentModel.Description("AK-Firma5")]
            ArBezeichnung5,
            [System.ComponentModel.Description("AK-Firma6")]
            ArBezeichnung6,
            [System.ComponentModel.Description("Leistungsergebnis Text")]
            Leistungsergebnis,
            [System.ComponentModel.Description("Bemerkungen Text")]
            Bemerkungen,
            [System.ComponentModel.Description("Bauherr Unterschrift (Name)")]
            BauherrU,
            [System.ComponentModel.Description("Bauleiter Unterschrift (Name)")]
            BauleiterU,
            [System.ComponentModel.Description("Begehung Ersteller")]
            BegehungErsteller,
            [System.ComponentModel.Description("Begehung Bezeichnung")]
            BegehungBez,
            [System.ComponentModel.Description("Begehung - Von (Uhrzeit)")]
            BegehungStart,
            [System.ComponentModel.Description("Begehung - Bis (Uhrzeit)")]
            BegehungEnde,
            [System.ComponentModel.Description("Begehung von - Datum (Tag/Monat)")]
            BegehungTag1,
            [System.ComponentModel.Description("Begehung bis - Datum (Tag/Monat)")]
            BegehungTag2,
            [System.ComponentModel.Description("Begehung - Wetter 1")]
            BegehungWetter1,
            [System.ComponentModel.Description("Begehung - Wetter 2")]
            BegehungWetter2
        }

        /// <summary>
        /// Matches by exact, case-sensitive member name. List.Find returns default(zPDFVariable)
        /// when nothing matches, so an unknown name such as "ArAnzahl7" yields NULL instead of an
        /// exception. Callers rely on this to filter out unknown names. The result is boxed as
        /// Enum, and callers cast it back.
        /// </summary>
        public static Enum zGetEnumFromString(string enm)
        {
            return Enum.GetValues(typeof(zPDFVariable)).Cast<zPDFVariable>().ToList().Find((zPDFVariable x) => x.ToString() == enm);
        }

        /// <summary>
        /// Gets the description of enums.
        /// </summary>
        /// <param name="value">The value.</param>
        public static string zGetEnumsDescription(this Enum value)
        {
            // Works for any enum type, not only zPDFVariable. Enum.GetName returns null when the
            // value is not a declared member, so an undeclared value, like a member with no
            // DescriptionAttribute, gives null.
            Type type = value.GetType();
            string name = Enum.GetName(type, value);
            if (name != null)
            {
                System.Reflection.FieldInfo field = type.GetField(name);
                if (field != null)
                {
                    System.ComponentModel.DescriptionAttribute attr = System.Attribute.GetCustomAttribute(field, typeof(System.ComponentModel.DescriptionAttribute)) as System.ComponentModel.DescriptionAttribute;
                    if (attr != null)
                    {
                        return attr.Description;
                    }
                }
            }
            return null;
        }



        /// <summary>
        /// Each setting must carry the field named by variableJOFeld, because its value is read
        /// with ToString. Names that match no member, as well as the literal "NULL", are dropped.
        /// Duplicates are kept, but the loaders ignore them.
        /// </summary>
        public static JObject zFillVariables(List<JObject> variablen, String variableJOFeld, zClassDbsSQL sqlClass, int aufgw, int firma, string begehung)
        {
            List<zPDFVariable> varEnums = new List<zPDFVariable>();
            foreach (JObject oneSetting in variablen)
            {
                zPDFVariable oEnum = (zPDFVariable)zGetEnumFromString(oneSetting[variableJOFeld].ToString());
                if (oEnum != zPDFVariable.NULL)
                {
                    varEnums.Add(oEnum);
                }
            }

            return zFillVariables(varEnums, sqlClass, aufgw, firma, begehung);
        }

        /// <summary>
        /// Same mapping as the overload above, but no inspection ID is passed on. The private
        /// overload then uses its default of "", so any Begehung variable is looked up with an
        /// empty ID.
        /// </summary>
        public static JObject zFillVariables(List<JObject> variablen, String variableJOFeld, zClassDbsSQL sqlClass, int aufgw, int firma)
        {
            List<zPDFVariable> varEnums = new List<zPDFVariable>();
            foreach (JObject oneSetting in variablen)
            {
                zPDFVariable oEnum = (zPDFVariable)zGetEnumFromString(oneSetting[variableJOFeld].ToString());
                if (oEnum != zPDFVariable.NULL)
                {
                    varEnums.Add(oEnum);
                }
            }

            return zFillVariables(varEnums, sqlClass, aufgw, firma);
        }
        /// <summary>
        /// Iterates the variables in the given order, so the order decides which loader fills a
        /// shared key first. For example, a list with Regen and Wind calls GetWitterung twice, and
        /// the second call returns at once because Temperatur is already set.
        /// </summary>
        private static JObject zFillVariables(List<zPDFVariable> variablen,zClassDbsSQL sqlClass, int aufgw, int firma , string begehungID = "")
        {
            JObject results = new JObject();

            foreach (var variable in variablen)
            {
                switch (variable)
                {
                    case zPDFVariable.Regen:
                    case zPDFVariable.Temperatur:
                    case zPDFVariable.TemperaturMin:
                    case zPDFVariable.TemperaturMax:
                    case zPDFVariable.Frost:
                    case zPDFVariable.Wind:
                    case zPDFVariable.Schnee:
                        // One query fills all seven weather keys, so requesting any single one of
                        // them produces all of them.
                        GetWitterung(sqlClass, results, aufgw);
                        break;
                    case zPDFVariable.Baustelle:
                        GetBaustelle(sqlClass, results, aufgw);
                        break;
                    case zPDFVariable.DatumErstell:
                        // Uses the local clock at fill time, for example "05.03.2024 14:07:09". It
                        // overwrites the key on each occurrence rather than adding it, so
                        // duplicates do not throw.
                        results[zPDFVariable.DatumErstell.ToString()] = DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss");
                        break;
                    case zPDFVariable.Polier:
                    case zPDFVariable.BauherrU:
                    case zPDFVariable.BauleiterU:
                        // Signature and foreman fields are left blank so they can be filled in by
                        // hand on the printed form.
                        results[variable.ToString()] = "";
                        break;
                    case zPDFVariable.Bauleiter:
                        // Bauleiter is written only when a matching person is found. Otherwise the
                        // key is absent from the result instead of holding an empty string.
                        GetBauleiter(sqlClass, results, firma, aufgw);
                        break;
                    case zPDFVariable.Firma:
                        GetFirma(sqlClass, results, firma);
                        break;
                    case zPDFVariable.Leistungsergebnis:
                        results[zPDFVariable.Leistungsergebnis.ToString()] = "";
                        break;
                    case zPDFVariable.Bemerkungen:
                        results[zPDFVariable.Bemerkungen.ToString()] = "Automatisch erstellter Bericht. Bitte Vollständig ausfüllen und Unterschreiben.";
                        break;
                    case zPDFVariable.ArAnzahl1:
                    case zPDFVariable.ArAnzahl2:
                    case zPDFVariable.ArAnzahl3:
                    case zPDFVariable.ArAnzahl4:
                    case zPDFVariable.ArAnzahl5:
                    case zPDFVariable.ArAnzahl6:
                    case zPDFVariable.SubFirma1:
                    case zPDFVariable.SubFirma2:
                    case zPDFVariable.SubFirma3:
                    case zPDFVariable.SubFirma4:
                    case zPDFVariable.SubFirma5:
                    case zPDFVariable.SubFirma6:
                    case zPDFVariable.ArBezeichnung1:
                    case zPDFVariable.ArBezeichnung2:
                    case zPDFVariable.ArBezeichnung3:
                    case zPDFVariable.ArBezeichnung4:
                    case zPDFVariable.ArBezeichnung5:
                    case zPDFVariable.ArBezeichnung6:
                        // All eighteen attendance keys come from one query. Slots with no matching
                        // company are not written at all.
                        GetAnwesende(sqlClass, results, aufgw, firma);
                        break;
                    case zPDFVariable.LogoFirma:
                        GetFirmenLogo(sqlClass, results, firma);
                        break;
                    case zPDFVariable.BegehungErsteller:
                    case zPDFVariable.BegehungBez:
                    case zPDFVariable.BegehungStart:
                    case zPDFVariable.BegehungEnde:
                    case zPDFVariable.BegehungTag1:
                    case zPDFVariable.BegehungTag2:
                    case zPDFVariable.BegehungWetter1:
                    case zPDFVariable.BegehungWetter2:
                        // Inspection fields are only loaded by the overload that passes the
                        // inspection ID.
                        GetBegehung(sqlClass, results, firma, aufgw, begehungID);
                        break;
                    default:
                        // This covers variables with no loader, such as Witterung1 or Witterung2. If
                        // a shared loader already wrote the key, the existing value is kept.
                        if (!results.ContainsKey(variable.ToString())) { results.Add(variable.ToString(), ""); }
                        break;

                }
            }

            return results;

        }

        /// <summary>
        /// Fills the eight Begehung keys from the inspection with ID begehung. It uses the
        /// inspection's own time window and site reference (AufGw_ID), not the aufgw and firma
        /// arguments. All eight keys are always added together, so checking two of them is enough
        /// to detect an earlier run. Because Add throws on an existing key, this guard is what
        /// prevents duplicate key errors.
        /// </summary>
        private static void GetBegehung(zClassDbsSQL sqlClass, JObject results, int firma, int aufgw, string begehung)
        {
            // Both weather loaders write TemperaturMin and TemperaturMax, and each keeps a value
            // already written: if Begehung runs first, its inspection-window values are kept.
            if (results.ContainsKey(zPDFVariable.BegehungErsteller.ToString()) ||
                results.ContainsKey(zPDFVariable.BegehungBez.ToString()))
            { return; }


            // The ID is the only string argument placed into SQL here. Single quotes in it are
            // doubled, as SQL string literals require, and null becomes empty.
            string sqlWet = $@"SELECT  tblBeghg.* ,tblPerso.Name + ', ' + tblPerso.Vorname as Person from tblBeghg 
                left join tblPerso on ID_Perso = Perso_ID
                WHERE ID_Beghg = '{(begehung ?? "").Replace("'", "''")}';";

            DataTable table0 = sqlClass.zFktGetDataFromSQL(sqlWet);
            // If no inspection matches, every Begehung field shows "-". The two temperature keys
            // are set to "-" only if still missing, because ??= on a JObject indexer assigns only
            // when the key is absent.
            if (table0.Rows.Count == 0)
            {
                results.Add(zPDFVariable.BegehungErsteller.ToString(), "-");
                results.Add(zPDFVariable.BegehungBez.ToString(), "-");
                results.Add(zPDFVariable.BegehungStart.ToString(), "-");
                results.Add(zPDFVariable.BegehungEnde.ToString(), "-");
                results.Add(zPDFVariable.BegehungWetter1.ToString(), "-");
                results.Add(zPDFVariable.BegehungWetter2.ToString(), "-");
                results.Add(zPDFVariable.BegehungTag1.ToString(), "-");
                results.Add(zPDFVariable.BegehungTag2.ToString(), "-");
                results[zPDFVariable.TemperaturMin.ToString()] ??= "-";
                results[zPDFVariable.TemperaturMax.ToString()] ??= "-";
                return;
            }

            DataRow bgWet = table0.Rows[0];
            results.Add(zPDFVariable.BegehungErsteller.ToString(), bgWet["Person"].ToString());
            results.Add(zPDFVariable.BegehungBez.ToString(), bgWet["Titel"].ToString());
            // DateTime.Parse uses the current culture, so the stored text must parse in that
            // culture.
            DateTime start = DateTime.Parse(bgWet["ZeitwertStart"].ToString());
            // An empty end time defaults to start plus three hours. For example, a start of 08:15
            // gives an end of 11:15 on the same day, while 22:30 gives 01:30, so Tag2 shows the
            // next day.
            DateTime olde = start.AddHours(3);
            if (bgWet["ZeitwertEnde"].ToString().Length > 0)
            {
                olde = DateTime.Parse(bgWet["ZeitwertEnde"].ToString());
            }

            results.Add(zPDFVariable.BegehungStart.ToString(), "Von: " + start.ToString("HH:mm"));
            results.Add(zPDFVariable.BegehungEnde.ToString(), "Bis: " + olde.ToString("HH:mm"));

            results.Add(zPDFVariable.BegehungTag1.ToString(), start.ToString("dd.MM"));
            results.Add(zPDFVariable.BegehungTag2.ToString(), olde.ToString("dd.MM"));

            // The weather rows are filtered by the inspection's own site ID and its time window,
            // and ordered by time. The first row is therefore the earliest reading and the last
            // row the latest.
            string wetterSql = $@"SELECT * from tblWettr WHERE Zeitwert between '{start.ToString("dd.MM.yyyy HH:mm:ss")}' 
                    and '{olde.ToString("dd.MM.yyyy HH:mm:ss")}' and AufGw_ID = '{bgWet["AufGw_ID"].ToString()}' order by Zeitwert ";

            DataTable tableWetter = sqlClass.zFktGetDataFromSQL(wetterSql);
            if (tableWetter.Rows.Count > 0)
            {
                string wetterSQL2 = $@"SELECT min(Temperatur) MinTemp, max(Temperatur) MaxTemp from tblWettr WHERE Zeitwert between '{start.ToString("dd.MM.yyyy HH:mm:ss")}' 
                    and '{olde.ToString("dd.MM.yyyy HH:mm:ss")}' and AufGw_ID = '{bgWet["AufGw_ID"].ToString()}' ";

                // Without GROUP BY, this aggregate query returns exactly one row. It is only run
                // after the first query found rows, so MinTemp and MaxTemp are not NULL here.
                DataTable tableSQL2 = sqlClass.zFktGetDataFromSQL(wetterSQL2);

                // Wetter1 is the description of the earliest reading in the window and Wetter2
                // that of the latest. With a single reading, both show the same text.
                results.Add(zPDFVariable.BegehungWetter1.ToString(), tableWetter.Rows[0]["Beschreibung"].ToString());
                results.Add(zPDFVariable.BegehungWetter2.ToString(), tableWetter.Rows[tableWetter.Rows.Count - 1]["Beschreibung"].ToString());
                // Casting to int truncates toward zero, so 3.7 becomes 3 and -2.6 becomes -2.
                // These values are JSON numbers, while the fallbacks are the string "-".
                results[zPDFVariable.TemperaturMin.ToString()] ??= (int)double.Parse(tableSQL2.Rows[0]["MinTemp"].ToString());
                results[zPDFVariable.TemperaturMax.ToString()] ??= (int)double.Parse(tableSQL2.Rows[0]["MaxTemp"].ToString());
            }
            else
            {
                results.Add(zPDFVariable.BegehungWetter1.ToString(), "-");
                results.Add(zPDFVariable.BegehungWetter2.ToString(), "-");
                results[zPDFVariable.TemperaturMin.ToString()] ??= "-";
                results[zPDFVariable.TemperaturMax.ToString()] ??= "-";
            }
        }

        /// <summary>
        /// Looks up the person marked as site manager (BaultrAN = 1) for the site and company. The
        /// query also requires info = 0 and a NULL DvCon_ID and Zeitwert. The result is formatted
        /// as "Name, Vorname".
        /// </summary>
        private static void GetBauleiter(zClassDbsSQL sqlClass, JObject results, int firma, int aufgw)
        {
            string sql = string.Format(@"SELECT TOP (1000)
                          [VerEi_ID]
                          ,[Perso_ID]     
                          ,[Email]     
                          ,[BaultrAN]  
	                      , tblfirma.Name
	                      ,tblFirma.ID_Firma
	                      ,Template.ID_DyFoT 
                          ,tblperso.Name + ', '+tblPerso.Vorname as Person
                      FROM [tblVerEiPerso]
                      left join tblVerEi on ID_VerEi = VerEi_ID
                      left join tblPerso on ID_Perso = Perso_ID
                      left join tblFirma on ID_Firma = tblPerso.Firma_ID 
                      left join tblDynFo on ID_Firma = tblDynFo.Firma_ID_Ersteller
                    left join tblDynFoTempl Template on ID_Firma = Template.Firma_ID and Template.AufGw_ID = tblVerEi.AufGw_ID and standard = 1
                      where tblVerEi.AufGw_ID = '{0}' and BaultrAN = 1 and tblVerEi.info = 0
                      and (DvCon_ID is null and Zeitwert is null) and ID_Firma = '{1}'", aufgw, firma);

            DataTable table = sqlClass.zFktGetDataFromSQL(sql);
            if (table.Rows.Count > 0)
            {
                // Only the first returned row is used, even though up to 1000 rows are fetched.
                string bauleiter = table.Rows[0]["Person"].ToString();

                results[zPDFVariable.Bauleiter.ToString()] = bauleiter;
            }
        }

        /// <summary>
        /// Stores the ID of the logo document (ID_DvDok), not the image data, under LogoFirma. If
        /// there is no configuration row, the key is not written.
        /// </summary>
        private static void GetFirmenLogo(zClassDbsSQL sqlClass, JObject results, int firma)
        {
            string sql = string.Format(@"SELECT ID_DvDok from tblCnfigVario 
                                    left join tblDvDok on tblDvDok.DvCon_ID = tblCnfigVario.DvCon_ID
                                    WHERE Firma_ID = '{0}' and TableName = 'tblFirmaDvCon' and kennung = 'FirmaDokFirmaLogo'", firma);

            DataTable table = sqlClass.zFktGetDataFromSQL(sql);
            if (table.Rows.Count > 0)
            {
                // The query uses a left join, so a configuration row without a document gives
                // DBNull, and DBNull.ToString() yields an empty string.
                string logo = table.Rows[0]["ID_DvDok"].ToString();

                results[zPDFVariable.LogoFirma.ToString()] = logo;
            }
        }

        /// <summary>
        /// Counts yesterday's attendees for the site, split into the creating company and its
        /// subcontractors. A row counts as a subcontractor when tblFirmaFirma names a parent
        /// company for it (SubFiVon is not empty).
        /// </summary>
        private static void GetAnwesende(zClassDbsSQL sqlClass, JObject results, int aufgw, int erstellfirma)
        {

            // If the query found nothing on an earlier call, no marker key exists. The query then
            // runs again for every further attendance variable in the list.
            if (results.ContainsKey(zPDFVariable.ArAnzahl1.ToString()) || results.ContainsKey(zPDFVariable.SubFirma1.ToString()))
            { return; }

            // Always reports the whole previous calendar day by local time, from 00:00:00 to
            // 23:59:59, whatever the report date is.
            DateTime date = DateTime.Now.AddDays(-1); // Yesterday

            string datum = date.ToString("dd.MM.yyyy");
            string sql = string.Format(@"SELECT distinct(tblPerso.ID_Perso),tblFirma.ID_Firma, tblPerso.Name + ', ' + tblPerso.Vorname as Personname , tblFirma.Name, tblFirmaFirma.Firma_ID SubFiVon from tblStatuVrlau
                left join tblScanrAuftr on tblScanrAuftr.Scanr_ID = tblStatuVrlau.Scanr_ID
                left join tblStatuPlanDetail on tblStatuVrlau.StaDe_ID = ID_StaDe
                left join tblstatu on ID_Statu = tblStatuPlanDetail.Statu_ID 
                left join tblStatuKateg on ID_StaKa =  StaKa_ID 
                left join tblPerso on ID_Perso = Perso_ID
                left join tblfirma on ID_Firma = tblPerso.Firma_ID
                left join tblFirmaFirma on ID_Firma = tblFirmaFirma.Firma_ID_sub
                where tblScanrAuftr.AufGw_ID ='{0}' and StaFo_ID = 250000012  and (Zeitwert between '{1} 00:00:00' and '{2} 23:59:59') and (ID_Firma = '{3}' or tblFirmaFirma.Firma_ID = '{4}')",
                aufgw, datum, datum, erstellfirma, erstellfirma);

            DataTable table = sqlClass.zFktGetDataFromSQL(sql);

            Dictionary<string, int> firmenList = new Dictionary<string, int>();
            List<string> subFirmenList = new List<string>();

            foreach (DataRow row in table.Rows)
            {
                // A DBNull SubFiVon turns into an empty string, so rows without a parent company
                // count as the creating company's own staff.
                bool südbFirma = row["SubFiVon"].ToString().Length > 0;
                string firma = row["Name"].ToString();

                if(!südbFirma)
                {
                    // Own-company rows are counted per company name. For example, two rows for
                    // company A and one for B give {A: 2, B: 1}. This becomes ArAnzahl1 "2" with
                    // ArBezeichnung1 "A", and ArAnzahl2 "1" with ArBezeichnung2 "B".
                    if (firmenList.ContainsKey(firma))
                    {
                        firmenList[firma] = firmenList[firma] + 1;
                    }
                    else
                    { firmenList.Add(firma, 1); }
                }
                else
                {
                    // Subcontractors are listed by name only, without a head count. Each name
                    // appears once, in the order it was first seen.
                    if(!subFirmenList.Contains(firma))
                    {
                        subFirmenList.Add(firma);
                    }
                }
            }

            // Slots are numbered from 1 in the dictionary's enumeration order. When the number
            // passes 6, the lookup returns NULL and count stops rising, so the remaining companies
            // are skipped.
            int count = 1;
            foreach (string pers in firmenList.Keys)
            {
                // ArAnzahlN and ArBezeichnungN exist for the same N from 1 to 6. Once the count
                // slot resolves, the matching name slot resolves too.
                zPDFVariable zEnum = (zPDFVariable)zGetEnumFromString("ArAnzahl" + count.ToString());

                if (zEnum != zPDFVariable.NULL)
                {
                    zPDFVariable zEnum2 = (zPDFVariable)zGetEnumFromString("ArBezeichnung" + count.ToString());
                    results.Add(zEnum.ToString(), firmenList[pers].ToString());
                    results.Add(zEnum2.ToString(), pers.ToString());
                    count++;
                }
            }

            count = 1;
            // This uses the same six-slot numbering as above, restarted at 1 for SubFirma1 to
            // SubFirma6.
            foreach (string subFirma in subFirmenList)
            {
                zPDFVariable zEnum = (zPDFVariable)zGetEnumFromString("SubFirma" + count.ToString());

                if (zEnum != zPDFVariable.NULL)
                {
                    results.Add(zEnum.ToString(), subFirma.ToString());
                    count++;
                }
            }
        }

        /// <summary>
        /// Writes the name of company firma under Firma, overwriting any earlier value.
        /// </summary>
        private static void GetFirma(zClassDbsSQL sqlClass, JObject results, int firma)
        {
            string sql = string.Format(@"SELECT Name from tblFirma WHERE ID_Firma = '{0}'", firma);

            DataTable table = sqlClass.zFktGetDataFromSQL(sql);
            // Rows[0] requires at least one row. An unknown company ID throws here instead of
            // leaving the key empty.
            results[zPDFVariable.Firma.ToString()] = table.Rows[0]["Name"].ToString();

        }

        /// <summary>
        /// Builds the site label as "ProjektNr - Bezeichnung" from the order of the site entry
        /// aufgw. As with GetFirma, at least one row must be returned.
        /// </summary>
        private static void GetBaustelle(zClassDbsSQL sqlClass, JObject results, int aufgw)
        {
            string sql = string.Format(@"SELECT tblProje.ProjektNr + ' - ' + tblProje.Bezeichnung as Projekt from tblAuftrGwerk 
                left join tblAuftr on ID_Auftr = Auftr_ID
                left join tblProje on Proje_ID = ID_Proje
                where ID_AufGw = '{0}'", aufgw);

            DataTable table = sqlClass.zFktGetDataFromSQL(sql);
            // In SQL Server, concatenating with + yields NULL when either part is NULL, and
            // DBNull.ToString() then gives an empty label.
            results[zPDFVariable.Baustelle.ToString()] = table.Rows[0]["Projekt"].ToString();
        }

        /// <summary>
        /// Summarises yesterday's weather readings for the site into the seven weather keys. Every
        /// write checks for an existing key, so values set earlier, for example by GetBegehung, are
        /// kept.
        /// </summary>
        private static void GetWitterung(zClassDbsSQL sqlClass, JObject results, int aufgw)
        {

            if (results.ContainsKey(zPDFVariable.Temperatur.ToString()))
            { return; }

            DateTime date = DateTime.Now.AddDays(-1); // Yesterday

            string datum = date.ToString("dd.MM.yyyy");

            // With no GROUP BY, this aggregate query returns one row even when no readings match,
            // and all its columns are then NULL.
            string sql = string.Format(@"SELECT MIN(Temperatur) TempMin, MAX(Temperatur) TempMax, Max(tblWettr.Regenmenge) Regen,Max(tblWettr.Schneemenge) Schnee, Max(WindGeschw) Wind from tblWettr 
                WHERE AufGw_ID = '{0}'
                and (Zeitwert between '{1} 00:00:00' and '{2} 23:59:00')
                ", aufgw, datum, datum);

            DataTable table = sqlClass.zFktGetDataFromSQL(sql);

            // A NULL TempMin means there were no readings that day. Temperatures then show "-" and
            // all flags are set to the string "False".
            if (table.Rows.Count == 0 || table.Rows[0]["TempMin"] == DBNull.Value)
            {
                if (!results.ContainsKey(zPDFVariable.Temperatur.ToString()))
                { results.Add(zPDFVariable.Temperatur.ToString(), "-"); }

                if (!results.ContainsKey(zPDFVariable.Regen.ToString()))
                {
                    results.Add(zPDFVariable.Regen.ToString(), "False");
                }

                if (!results.ContainsKey(zPDFVariable.Wind.ToString()))
                {
                    results.Add(zPDFVariable.Wind.ToString(), "False");
                }

                if (!results.ContainsKey(zPDFVariable.Frost.ToString()))
                {
                    results.Add(zPDFVariable.Frost.ToString(), "False");
                }

                if (!results.ContainsKey(zPDFVariable.Schnee.ToString()))
                {
                    results.Add(zPDFVariable.Schnee.ToString(), "False");
                }

                if (!results.ContainsKey(zPDFVariable.TemperaturMin.ToString()))
                {
                    results.Add(zPDFVariable.TemperaturMin.ToString(), "-");
                }

                if (!results.ContainsKey(zPDFVariable.TemperaturMax.ToString()))
                {
                    results.Add(zPDFVariable.TemperaturMax.ToString(), "-");
                }
            }
            else
            {
                DataRow tabRow = table.Rows[0];

                // The range is built from truncated values, so readings between -1.4 and 6.8
                // appear as "-1 bis 6".
                if (!results.ContainsKey(zPDFVariable.Temperatur.ToString()))
                { results.Add(zPDFVariable.Temperatur.ToString(), ((int)double.Parse(tabRow["TempMin"].ToString())).ToString() + " bis " + ((int)double.Parse(tabRow["TempMax"].ToString())).ToString()); }

                if (!results.ContainsKey(zPDFVariable.Frost.ToString()))
                {
                    // Frost is stored as a JSON boolean, not as the strings "True" or "False" used
                    // by the other flags. It is tested on the truncated minimum, so -0.5 truncates
                    // to 0 and gives false, while -1.2 gives true.
                    results.Add(zPDFVariable.Frost.ToString(), ((int)double.Parse(tabRow["TempMin"].ToString())) < 0);
                }

                string regen = tabRow["Regen"].ToString();
                // Any rain value other than empty or exactly "0" counts as rain.
                if (regen == null || regen == "" || regen == "0")
                {
                    regen = "False";
                }
                else
                {
                    regen = "True";
                }
                if (!results.ContainsKey(zPDFVariable.Regen.ToString()))
                {
                    results.Add(zPDFVariable.Regen.ToString(), regen);
                }

                string windstaerke = tabRow["Wind"].ToString();
                if (windstaerke == null || windstaerke == "" || windstaerke == "0")
                {
                    windstaerke = "False";
                }
                else if (double.Parse(windstaerke) > 12)
                {
                    windstaerke = "True";
                }
                else
                {
                    windstaerke = "False";
                }

                if (!results.ContainsKey(zPDFVariable.Wind.ToString()))
                {
                    results.Add(zPDFVariable.Wind.ToString(), windstaerke);
                }

                string schnee = tabRow["Schnee"].ToString();
                // Snow follows the same rule as rain: only empty or exactly "0" count as no snow.
                if (schnee == null || schnee == "" || schnee == "0")
                {
                    schnee = "False";
                }
                else
                {
                    schnee = "True";
                }

                if (!results.ContainsKey(zPDFVariable.Schnee.ToString()))
                {
                    results.Add(zPDFVariable.Schnee.ToString(), schnee);
                }

                if (!results.ContainsKey(zPDFVariable.TemperaturMin.ToString()))
                {
                    // Minimum and maximum are stored as truncated integers (JSON numbers), unlike
                    // the string "-" used in the no-data branch.
                    results.Add(zPDFVariable.TemperaturMin.ToString(), (int)double.Parse(tabRow["TempMin"].ToString()));
                }

                if (!results.ContainsKey(zPDFVariable.TemperaturMax.ToString()))
                {
                    results.Add(zPDFVariable.TemperaturMax.ToString(), (int)double.Parse(tabRow["TempMax"].ToString()));
                }

            }
        }

    }

}
