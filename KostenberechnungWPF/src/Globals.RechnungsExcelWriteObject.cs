/*
 * Fills a large set of string fields in one constructor by reading the current state of several
 * application pages, the project and order settings, and the current user. Data flows one way,
 * from those sources into this object. Each field either copies a control's Text, often with " €"
 * or " %" appended, or is computed from the controls' GetDecimal values and passed through
 * DecimalToMask. The computed values include cost per area, area shares in percent, fee sums with
 * net and gross amounts, and payment amounts. All values are taken when the object is constructed,
 * so the pages and settings must already hold the wanted figures at that point.
 */
using System;
using System.Data;
using System.Windows;
using System.IO.Compression;
using System.Windows.Controls;
using WinForms = System.Windows.Forms;
using System.Windows.Documents;
using Microsoft.Win32;
using IronXL;
using KostenberechnungWPF.Sites;
using System.Windows.Resources;
using Newtonsoft.Json;
using System.Net.NetworkInformation;
using ExcelDataReader;
using zClassPlanNr;
using System.Runtime.CompilerServices;
using jalveLor;
using System.Windows.Threading;
using System.Data.SqlClient;
using System.Net.Mail;
using System.Linq.Expressions;
using System.Management;
using zClassPDFExport;
using TextBox = System.Windows.Controls.TextBox;
using DataGrid = System.Windows.Controls.DataGrid;
using Newtonsoft.Json.Linq;
using Table = iText.Layout.Element.Table;
using static KostenberechnungWPF.Sites.HOAIRechnerSeite;
using System.Windows.Controls.Primitives;
using Page = System.Windows.Controls.Page;
using ComboBox = System.Windows.Controls.ComboBox;




namespace KostenberechnungWPF
{
    public static partial class Globals
    {
        public partial class RechnungsExcelWriteObject
        {
            /// <summary>
            /// Every field is assigned directly in this constructor. No assignment reads a field
            /// that the constructor set earlier, because each one reads from the pages, the
            /// settings or shared values. The order of the blocks therefore carries no dependency.
            /// To pick up later edits on the pages, build a new object.
            /// </summary>
            public RechnungsExcelWriteObject() {

                // Payment terms are converted with ToString, so they keep whatever string form the
                // settings values produce. SkontoZielDatum and SkontoZielTage are filled from the
                // same ZahlungSkontoZiel value as ZahlungSkontoText.
                ZahlungsZielText = projektSettings.ZahlungsZiel.ToString();
                ZahlungSkontoText = projektSettings.ZahlungSkontoZiel.ToString();
                SkontoZielDatum = projektSettings.ZahlungSkontoZiel.ToString();
                SkontoZielTage = projektSettings.ZahlungSkontoZiel.ToString();


                // The four reference areas are copied as the raw text of the page's controls,
                // exactly as shown there and with no unit suffix added.
                BRI = PlanungskennwerteSeite.planungskennwerteSeite.zKennzBri.Text;
                BGF = PlanungskennwerteSeite.planungskennwerteSeite.zKennzBgf.Text;
                NUF = PlanungskennwerteSeite.planungskennwerteSeite.zKennzNuf.Text;
                WF = PlanungskennwerteSeite.planungskennwerteSeite.zKennzNeWf.Text;

                // These are cost per unit for the four reference areas, based on bgwkosten. The
                // guard requires both the cost and the area to be positive. Otherwise 0 is passed,
                // which also keeps the division from dividing by zero. Example: bgwkosten 500,000
                // and zKennzBgf 250 give 2,000 for KG34_BGF_ne, and an area of 0 gives 0.
                KG34_BRI_ne = DecimalToMask(bgwkosten > 0 && PlanungskennwerteSeite.planungskennwerteSeite.zKennzBri.GetDecimal > 0 ? bgwkosten / PlanungskennwerteSeite.planungskennwerteSeite.zKennzBri.GetDecimal : 0, true);
                KG34_BGF_ne = DecimalToMask(bgwkosten > 0 && PlanungskennwerteSeite.planungskennwerteSeite.zKennzBgf.GetDecimal > 0 ? bgwkosten / PlanungskennwerteSeite.planungskennwerteSeite.zKennzBgf.GetDecimal : 0, true);
                KG34_NUF_ne = DecimalToMask(bgwkosten > 0 && PlanungskennwerteSeite.planungskennwerteSeite.zKennzNuf.GetDecimal > 0 ? bgwkosten / PlanungskennwerteSeite.planungskennwerteSeite.zKennzNuf.GetDecimal : 0, true);
                KG34_WF_ne = DecimalToMask(bgwkosten > 0 && PlanungskennwerteSeite.planungskennwerteSeite.zKennzNeWf.GetDecimal > 0 ? bgwkosten / PlanungskennwerteSeite.planungskennwerteSeite.zKennzNeWf.GetDecimal : 0, true);

                // The guarded quotient is built first and then multiplied by 1.19, so a
                // guarded-out 0 stays 0. With the numbers above, 2,000 × 1.19 = 2,380.
                KG34_BRI_br = DecimalToMask((bgwkosten > 0 && PlanungskennwerteSeite.planungskennwerteSeite.zKennzBri.GetDecimal > 0 ? bgwkosten / PlanungskennwerteSeite.planungskennwerteSeite.zKennzBri.GetDecimal : 0) * 1.19m, true);
                KG34_BGF_br = DecimalToMask((bgwkosten > 0 && PlanungskennwerteSeite.planungskennwerteSeite.zKennzBgf.GetDecimal > 0 ? bgwkosten / PlanungskennwerteSeite.planungskennwerteSeite.zKennzBgf.GetDecimal : 0) * 1.19m, true);
                KG34_NUF_br = DecimalToMask((bgwkosten > 0 && PlanungskennwerteSeite.planungskennwerteSeite.zKennzNuf.GetDecimal > 0 ? bgwkosten / PlanungskennwerteSeite.planungskennwerteSeite.zKennzNuf.GetDecimal : 0) * 1.19m, true);
                KG34_WF_br = DecimalToMask((bgwkosten > 0 && PlanungskennwerteSeite.planungskennwerteSeite.zKennzNeWf.GetDecimal > 0 ? bgwkosten / PlanungskennwerteSeite.planungskennwerteSeite.zKennzNeWf.GetDecimal : 0) * 1.19m, true);

                // These are the same four quotients with gesamt as the dividend instead of
                // bgwkosten, under the same positivity guard.
                KG17_BRI_ne = DecimalToMask(gesamt > 0 && PlanungskennwerteSeite.planungskennwerteSeite.zKennzBri.GetDecimal > 0 ? gesamt / PlanungskennwerteSeite.planungskennwerteSeite.zKennzBri.GetDecimal : 0, true);
                KG17_BGF_ne = DecimalToMask(gesamt > 0 && PlanungskennwerteSeite.planungskennwerteSeite.zKennzBgf.GetDecimal > 0 ? gesamt / PlanungskennwerteSeite.planungskennwerteSeite.zKennzBgf.GetDecimal : 0, true);
                KG17_NUF_ne = DecimalToMask(gesamt > 0 && PlanungskennwerteSeite.planungskennwerteSeite.zKennzNuf.GetDecimal > 0 ? gesamt / PlanungskennwerteSeite.planungskennwerteSeite.zKennzNuf.GetDecimal : 0, true);
                KG17_WF_ne = DecimalToMask(gesamt > 0 && PlanungskennwerteSeite.planungskennwerteSeite.zKennzNeWf.GetDecimal > 0 ? gesamt / PlanungskennwerteSeite.planungskennwerteSeite.zKennzNeWf.GetDecimal : 0, true);

                // Here the gesamt-based quotients are scaled by 1.19. Example: gesamt 800,000 over
                // zKennzBri 4,000 gives 200, and then 238.
                KG17_BRI_br = DecimalToMask((gesamt > 0 && PlanungskennwerteSeite.planungskennwerteSeite.zKennzBri.GetDecimal > 0 ? gesamt / PlanungskennwerteSeite.planungskennwerteSeite.zKennzBri.GetDecimal : 0) * 1.19m, true);
                KG17_BGF_br = DecimalToMask((gesamt > 0 && PlanungskennwerteSeite.planungskennwerteSeite.zKennzBgf.GetDecimal > 0 ? gesamt / PlanungskennwerteSeite.planungskennwerteSeite.zKennzBgf.GetDecimal : 0) * 1.19m, true);
                KG17_NUF_br = DecimalToMask((gesamt > 0 && PlanungskennwerteSeite.planungskennwerteSeite.zKennzNuf.GetDecimal > 0 ? gesamt / PlanungskennwerteSeite.planungskennwerteSeite.zKennzNuf.GetDecimal : 0) * 1.19m, true);
                KG17_WF_br = DecimalToMask((gesamt > 0 && PlanungskennwerteSeite.planungskennwerteSeite.zKennzNeWf.GetDecimal > 0 ? gesamt / PlanungskennwerteSeite.planungskennwerteSeite.zKennzNeWf.GetDecimal : 0) * 1.19m, true);

                // BF, UBF and FBG are copied as text. The three values that follow express each of
                // them as a percentage of zKennFBG.
                BF = PlanungskennwerteSeite.planungskennwerteSeite.zKennBF.Text;
                UBF = PlanungskennwerteSeite.planungskennwerteSeite.zKennUBF.Text;
                FBG = PlanungskennwerteSeite.planungskennwerteSeite.zKennFBG.Text;
                // Each share is the numerator divided by zKennFBG, times 100, and falls back to 0
                // unless both are positive. These ratios pass false to DecimalToMask, while the
                // per-area cost values above pass true. Example: zKennBF 300 and zKennFBG 1,200
                // give 25.
                FBG_Pr_BF = DecimalToMask(PlanungskennwerteSeite.planungskennwerteSeite.zKennBF.GetDecimal > 0 && PlanungskennwerteSeite.planungskennwerteSeite.zKennFBG.GetDecimal > 0 ? (PlanungskennwerteSeite.planungskennwerteSeite.zKennBF.GetDecimal / PlanungskennwerteSeite.planungskennwerteSeite.zKennFBG.GetDecimal) * 100 : 0, false);
                FBG_Pr_UBF = DecimalToMask(PlanungskennwerteSeite.planungskennwerteSeite.zKennUBF.GetDecimal > 0 && PlanungskennwerteSeite.planungskennwerteSeite.zKennFBG.GetDecimal > 0 ? (PlanungskennwerteSeite.planungskennwerteSeite.zKennUBF.GetDecimal / PlanungskennwerteSeite.planungskennwerteSeite.zKennFBG.GetDecimal) * 100 : 0, false);
                // FBG is divided by itself, so the result is 100 whenever zKennFBG is positive and
                // 0 otherwise.
                FBG_Pr_FBG = DecimalToMask(PlanungskennwerteSeite.planungskennwerteSeite.zKennFBG.GetDecimal > 0 ? (PlanungskennwerteSeite.planungskennwerteSeite.zKennFBG.GetDecimal / PlanungskennwerteSeite.planungskennwerteSeite.zKennFBG.GetDecimal) * 100 : 0, false);
                // TF, VF, NGF and KGF are copied as text for the rows that the following shares
                // refer to.
                TF = PlanungskennwerteSeite.planungskennwerteSeite.zKennTF.Text;
                VF = PlanungskennwerteSeite.planungskennwerteSeite.zKennVF.Text;
                NGF = PlanungskennwerteSeite.planungskennwerteSeite.zKennNGF.Text;
                KGF = PlanungskennwerteSeite.planungskennwerteSeite.zKennKGF.Text;
                // These are shares of NUF in percent: each area divided by zKennzNuf, then
                // multiplied by 100, or 0 if either value is not positive. The × 100 sits outside
                // the conditional, so a 0 stays 0. NUF_Pr_NUF is 100 for any positive NUF.
                // Example: zKennTF 50 over zKennzNuf 400 gives 12.5 for NUF_Pr_TF.
                NUF_Pr_NUF = DecimalToMask((PlanungskennwerteSeite.planungskennwerteSeite.zKennzNuf.GetDecimal > 0 && PlanungskennwerteSeite.planungskennwerteSeite.zKennzNuf.GetDecimal > 0 ? PlanungskennwerteSeite.planungskennwerteSeite.zKennzNuf.GetDecimal / PlanungskennwerteSeite.planungskennwerteSeite.zKennzNuf.GetDecimal : 0) * 100, false);
                NUF_Pr_TF = DecimalToMask((PlanungskennwerteSeite.planungskennwerteSeite.zKennTF.GetDecimal > 0 && PlanungskennwerteSeite.planungskennwerteSeite.zKennzNuf.GetDecimal > 0 ? PlanungskennwerteSeite.planungskennwerteSeite.zKennTF.GetDecimal / PlanungskennwerteSeite.planungskennwerteSeite.zKennzNuf.GetDecimal : 0) * 100, false);
                NUF_Pr_VF = DecimalToMask((PlanungskennwerteSeite.planungskennwerteSeite.zKennVF.GetDecimal > 0 && PlanungskennwerteSeite.planungskennwerteSeite.zKennzNuf.GetDecimal > 0 ? PlanungskennwerteSeite.planungskennwerteSeite.zKennVF.GetDecimal / PlanungskennwerteSeite.planungskennwerteSeite.zKennzNuf.GetDecimal : 0) * 100, false);
                NUF_Pr_NGF = DecimalToMask((PlanungskennwerteSeite.planungskennwerteSeite.zKennNGF.GetDecimal > 0 && PlanungskennwerteSeite.planungskennwerteSeite.zKennzNuf.GetDecimal > 0 ? PlanungskennwerteSeite.planungskennwerteSeite.zKennNGF.GetDecimal / PlanungskennwerteSeite.planungskennwerteSeite.zKennzNuf.GetDecimal : 0) * 100, false);
                NUF_Pr_KGF = DecimalToMask((PlanungskennwerteSeite.planungskennwerteSeite.zKennKGF.GetDecimal > 0 && PlanungskennwerteSeite.planungskennwerteSeite.zKennzNuf.GetDecimal > 0 ? PlanungskennwerteSeite.planungskennwerteSeite.zKennKGF.GetDecimal / PlanungskennwerteSeite.planungskennwerteSeite.zKennzNuf.GetDecimal : 0) * 100, false);
                NUF_Pr_BGF = DecimalToMask((PlanungskennwerteSeite.planungskennwerteSeite.zKennzBgf.GetDecimal > 0 && PlanungskennwerteSeite.planungskennwerteSeite.zKennzNuf.GetDecimal > 0 ? PlanungskennwerteSeite.planungskennwerteSeite.zKennzBgf.GetDecimal / PlanungskennwerteSeite.planungskennwerteSeite.zKennzNuf.GetDecimal : 0) * 100, false);
                // This is the same set of shares with zKennzBgf as the divisor, and BGF_Pr_BGF is
                // 100 for any positive BGF. Example: zKennzNuf 400 over zKennzBgf 500 gives 80 for
                // BGF_Pr_NUF.
                BGF_Pr_NUF = DecimalToMask((PlanungskennwerteSeite.planungskennwerteSeite.zKennzNuf.GetDecimal > 0 && PlanungskennwerteSeite.planungskennwerteSeite.zKennzBgf.GetDecimal > 0 ? PlanungskennwerteSeite.planungskennwerteSeite.zKennzNuf.GetDecimal / PlanungskennwerteSeite.planungskennwerteSeite.zKennzBgf.GetDecimal : 0) * 100, false);
                BGF_Pr_TF = DecimalToMask((PlanungskennwerteSeite.planungskennwerteSeite.zKennTF.GetDecimal > 0 && PlanungskennwerteSeite.planungskennwerteSeite.zKennzBgf.GetDecimal > 0 ? PlanungskennwerteSeite.planungskennwerteSeite.zKennTF.GetDecimal / PlanungskennwerteSeite.planungskennwerteSeite.zKennzBgf.GetDecimal : 0) * 100, false);
                BGF_Pr_VF = DecimalToMask((PlanungskennwerteSeite.planungskennwerteSeite.zKennVF.GetDecimal > 0 && PlanungskennwerteSeite.planungskennwerteSeite.zKennzBgf.GetDecimal > 0 ? PlanungskennwerteSeite.planungskennwerteSeite.zKennVF.GetDecimal / PlanungskennwerteSeite.planungskennwerteSeite.zKennzBgf.GetDecimal : 0) * 100, false);
                BGF_Pr_NGF = DecimalToMask((PlanungskennwerteSeite.planungskennwerteSeite.zKennNGF.GetDecimal > 0 && PlanungskennwerteSeite.planungskennwerteSeite.zKennzBgf.GetDecimal > 0 ? PlanungskennwerteSeite.planungskennwerteSeite.zKennNGF.GetDecimal / PlanungskennwerteSeite.planungskennwerteSeite.zKennzBgf.GetDecimal : 0) * 100, false);
                BGF_Pr_KGF = DecimalToMask((PlanungskennwerteSeite.planungskennwerteSeite.zKennKGF.GetDecimal > 0 && PlanungskennwerteSeite.planungskennwerteSeite.zKennzBgf.GetDecimal > 0 ? PlanungskennwerteSeite.planungskennwerteSeite.zKennKGF.GetDecimal / PlanungskennwerteSeite.planungskennwerteSeite.zKennzBgf.GetDecimal : 0) * 100, false);
                BGF_Pr_BGF = DecimalToMask((PlanungskennwerteSeite.planungskennwerteSeite.zKennzBgf.GetDecimal > 0 && PlanungskennwerteSeite.planungskennwerteSeite.zKennzBgf.GetDecimal > 0 ? PlanungskennwerteSeite.planungskennwerteSeite.zKennzBgf.GetDecimal / PlanungskennwerteSeite.planungskennwerteSeite.zKennzBgf.GetDecimal : 0) * 100, false);
                // NRI is read from zKennNRI, and KRI from a control named KRI. Both are copied as
                // text.
                NRI = PlanungskennwerteSeite.planungskennwerteSeite.zKennNRI.Text;
                KRI = PlanungskennwerteSeite.planungskennwerteSeite.KRI.Text;
                // These are plain quotients without the × 100 factor, guarded like the shares
                // above and also passing false. Example: zKennzBri 1,500 over zKennzBgf 500 gives
                // 3 for BRI_BGF.
                BRI_NUF = DecimalToMask(PlanungskennwerteSeite.planungskennwerteSeite.zKennzBri.GetDecimal > 0 && PlanungskennwerteSeite.planungskennwerteSeite.zKennzNuf.GetDecimal > 0 ? PlanungskennwerteSeite.planungskennwerteSeite.zKennzBri.GetDecimal / PlanungskennwerteSeite.planungskennwerteSeite.zKennzNuf.GetDecimal : 0, false);
                BRI_BGF = DecimalToMask(PlanungskennwerteSeite.planungskennwerteSeite.zKennzBri.GetDecimal > 0 && PlanungskennwerteSeite.planungskennwerteSeite.zKennzBgf.GetDecimal > 0 ? PlanungskennwerteSeite.planungskennwerteSeite.zKennzBri.GetDecimal / PlanungskennwerteSeite.planungskennwerteSeite.zKennzBgf.GetDecimal : 0, false);
                NUF_WF = DecimalToMask(PlanungskennwerteSeite.planungskennwerteSeite.zKennzNuf.GetDecimal > 0 && PlanungskennwerteSeite.planungskennwerteSeite.zKennzNeWf.GetDecimal > 0 ? PlanungskennwerteSeite.planungskennwerteSeite.zKennzNuf.GetDecimal / PlanungskennwerteSeite.planungskennwerteSeite.zKennzNeWf.GetDecimal : 0, false);
                BGF_WF = DecimalToMask(PlanungskennwerteSeite.planungskennwerteSeite.zKennzBgf.GetDecimal > 0 && PlanungskennwerteSeite.planungskennwerteSeite.zKennzNeWf.GetDecimal > 0 ? PlanungskennwerteSeite.planungskennwerteSeite.zKennzBgf.GetDecimal / PlanungskennwerteSeite.planungskennwerteSeite.zKennzNeWf.GetDecimal : 0, false);

                // The "MMMM" pattern gives the full month name in the current thread culture, so
                // the language of the month follows the machine's culture settings.
                DatumsText = System.DateTime.Now.ToString("MMMM");  // Mai
                DatumsTextUndJahr = System.DateTime.Now.ToString("MMMM yyyy");

                // The table fields of this section start as empty strings, and this constructor
                // puts no content into them.
                AbschlagsTabelle = "";

                BesLeistungenTabelle = "";

                // Zeiterfassung Projektbezogen
                ZeiterfassungProjektTabelle = "";
                // The attendance fields also start as empty strings.
                Anwesenheit_Baustelle = "";
                AnwesenheitTabelle = "";

                // Zeiterfassung Personalbezogen
                ZeiterfassungPerson = "";
                // Month and year start empty. ZeiterfassungMonatJahr, by contrast, gets the
                // current month and year in the same format as DatumsTextUndJahr.
                ZeiterfassungMonat = "";
                ZeiterfassungJahr = "";
                ZeiterfassungMonatJahr = System.DateTime.Now.ToString("MMMM yyyy");

                // The project and total fields for time tracking start empty as well.
                ZeiterfassungProjekt = "";
                ZeiterfassungStdGesamt = "";
                ZeiterfassungATGesamt = "";

                // Bautagebuch
                Begehung_Titel = "";
                // All the Begehung fields are initialised to empty strings.
                Begehung_Projekt = "";
                Begehung_Ersteller = "";
                Begehung_ZeitwertStart = "";
                Begehung_ZeitwertEnde = "";
                Begehung_Beschreibung = "";

                // User-Daten
                Firma = DatabaseHandler.ActualUser.firma;

                // The client data is assigned from the project settings as plain strings with no
                // suffix.
                Bauherr = projektSettings.Bauherr_Name;
                Ansprechpartner = projektSettings.Bauherr_Ansprechpartner;
                Position = projektSettings.Bauherr_Position;
                Straße = projektSettings.Bauherr_Straße;
                // Postal code and town are joined with a single space. For example, 10115 and
                // Berlin become "10115 Berlin".
                PLZ = projektSettings.Bauherr_PLZ + " " + projektSettings.Bauherr_Ort;
                // Angebotsnummer is fixed to a dash. Datum below is today's date in dd.MM.yyyy
                // form.
                Angebotsnummer = "-";
                Datum = System.DateTime.Now.ToString("dd.MM.yyyy");
                Projektname = projektSettings.Projekt;
                Projektkube = projektSettings.ProjektKz;
                Projektnummer = projektSettings.ProjektNr;
                Projektnummer2 = projektSettings.ProjektNr_NSIG;

                // Fee zone and rate are copied as text from the calculator page.
                Honorarzone = HOAIRechnerSeite.hOAIRechnerSeite.zHOzon.Text;
                Honorarsatz = HOAIRechnerSeite.hOAIRechnerSeite.zHOsatz.Text;
                // Amounts copied from a control's text get " €" appended, and percentages get "
                // %". Values built with DecimalToMask get no suffix here, except the Erbracht
                // percentages further down.
                anrechKost = DienstleistungEigenschaftenSite.dienstleistungEigenschaftenSite.zAusAnrech.Text + " €";

                // Angebotsstrukturtabelle
                PreisSum = HOAIRechnerSeite.hOAIRechnerSeite.zLeiGesHo2.Text + " €";
                // Ang1 to Ang9 copy zAngeb1 to zAngeb9 as text. SumAng and PreisSumAng carry the
                // totals as shown on the page.
                Ang1 = HOAIRechnerSeite.hOAIRechnerSeite.zAngeb1.Text + " %";
                Ang2 = HOAIRechnerSeite.hOAIRechnerSeite.zAngeb2.Text + " %";
                Ang3 = HOAIRechnerSeite.hOAIRechnerSeite.zAngeb3.Text + " %";
                Ang4 = HOAIRechnerSeite.hOAIRechnerSeite.zAngeb4.Text + " %";
                Ang5 = HOAIRechnerSeite.hOAIRechnerSeite.zAngeb5.Text + " %";
                Ang6 = HOAIRechnerSeite.hOAIRechnerSeite.zAngeb6.Text + " %";
                Ang7 = HOAIRechnerSeite.hOAIRechnerSeite.zAngeb7.Text + " %";
                Ang8 = HOAIRechnerSeite.hOAIRechnerSeite.zAngeb8.Text + " %";
                Ang9 = HOAIRechnerSeite.hOAIRechnerSeite.zAngeb9.Text + " %";
                SumAng = HOAIRechnerSeite.hOAIRechnerSeite.zAngebGesPro.Text + " %";
                PreisSumAng = HOAIRechnerSeite.hOAIRechnerSeite.zAngebGes.Text + " €";

                // Honorartabelle
                Grundleistungshonorar = DecimalToMask( HOAIRechnerSeite.hOAIRechnerSeite.zZuZuschlag.GetDecimal + HOAIRechnerSeite.hOAIRechnerSeite.zAngebGes.GetDecimal ,true).ToString();
                // Several fields come in pairs. The first member of each pair uses values from the
                // calculator page, such as zAngebGes and zZuBesonLei. The member ending in 2 uses
                // PreisSumErbracht from Rechnungsgrundlage and BesondereLeistungenGes instead.
                // Example: zAngebGes 80,000 and zZuZuschlag 4,000 give 84,000 for
                // Grundleistungshonorar.
                Grundleistungshonorar2 = DecimalToMask(Rechnungsgrundlage.rechnungsgrundlage.PreisSumErbracht + HOAIRechnerSeite.hOAIRechnerSeite.zZuZuschlag.GetDecimal,true);
                // zHozusch holds a percent value and is divided by 100 in decimal arithmetic.
                // Example: PreisSumErbracht 50,000 with zHozusch 10 gives 50,000 × 0.10 = 5,000.
                GrundleistungshonorarZuschlag = DecimalToMask(Rechnungsgrundlage.rechnungsgrundlage.PreisSumErbracht * ((HOAIRechnerSeite.hOAIRechnerSeite.zHozusch.GetDecimal) / 100) ,true);
                // The same surcharge rate is applied to BesondereLeistungenGes. For example,
                // 12,000 at 10 gives 1,200.
                PreisZuschlagBesLei = DecimalToMask(BesondereLeistungenSeite.besondereLeistungenSeite.BesondereLeistungenGes * ((HOAIRechnerSeite.hOAIRechnerSeite.zHozusch.GetDecimal) / 100) , true);
                PreisBesLeistungen = HOAIRechnerSeite.hOAIRechnerSeite.zZuBesonLei.Text + " €";
                PreisBesLeistungen2 = DecimalToMask(BesondereLeistungenSeite.besondereLeistungenSeite.BesondereLeistungenGes , true);
                // HonorarSumme adds zAngebGes, zZuZuschlag and zZuBesonLei. HonorarSumme2 swaps in
                // PreisSumErbracht and BesondereLeistungenGes but keeps zZuZuschlag from the page.
                HonorarSumme = DecimalToMask( HOAIRechnerSeite.hOAIRechnerSeite.zAngebGes.GetDecimal + HOAIRechnerSeite.hOAIRechnerSeite.zZuZuschlag.GetDecimal + HOAIRechnerSeite.hOAIRechnerSeite.zZuBesonLei.GetDecimal , true);
                HonorarSumme2 = DecimalToMask(Rechnungsgrundlage.rechnungsgrundlage.PreisSumErbracht + HOAIRechnerSeite.hOAIRechnerSeite.zZuZuschlag.GetDecimal + BesondereLeistungenSeite.besondereLeistungenSeite.BesondereLeistungenGes, true);
                PreisNebenkosten = HOAIRechnerSeite.hOAIRechnerSeite.zZuNebKos.Text + " €";
                // The rate here comes from zHoNebe.Percentage and multiplies the whole sum S =
                // PreisSumErbracht + zZuZuschlag + BesondereLeistungenGes. The same S is written
                // out again in Netto2, PreisMWST2 and Brutto2.
                PreisNebenkosten2 = DecimalToMask(HOAIRechnerSeite.hOAIRechnerSeite.zHoNebe.Percentage * (Rechnungsgrundlage.rechnungsgrundlage.PreisSumErbracht + HOAIRechnerSeite.hOAIRechnerSeite.zZuZuschlag.GetDecimal + BesondereLeistungenSeite.besondereLeistungenSeite.BesondereLeistungenGes), true);
                // Here the rate is zHoNebe.GetDecimal divided by 100.0, applied only to
                // BesondereLeistungenGes plus its surcharge. Example: BesondereLeistungenGes
                // 10,000, zHozusch 10 and zHoNebe 5 give (10,000 + 1,000) × 0.05 = 550.
                PreisNebenKostBesLei = DecimalToMask((BesondereLeistungenSeite.besondereLeistungenSeite.BesondereLeistungenGes + BesondereLeistungenSeite.besondereLeistungenSeite.BesondereLeistungenGes * ((HOAIRechnerSeite.hOAIRechnerSeite.zHozusch.GetDecimal) / 100.0m)) * (HOAIRechnerSeite.hOAIRechnerSeite.zHoNebe.GetDecimal / 100.0m), true);
                Netto = HOAIRechnerSeite.hOAIRechnerSeite.zZuNetHon.Text + " €";
                // Netto2 is S + Percentage × S. Example: S = 100,000 with a Percentage of 0.05
                // gives 105,000.
                Netto2 = DecimalToMask(Rechnungsgrundlage.rechnungsgrundlage.PreisSumErbracht + HOAIRechnerSeite.hOAIRechnerSeite.zZuZuschlag.GetDecimal + BesondereLeistungenSeite.besondereLeistungenSeite.BesondereLeistungenGes + HOAIRechnerSeite.hOAIRechnerSeite.zHoNebe.Percentage * (Rechnungsgrundlage.rechnungsgrundlage.PreisSumErbracht + HOAIRechnerSeite.hOAIRechnerSeite.zZuZuschlag.GetDecimal + BesondereLeistungenSeite.besondereLeistungenSeite.BesondereLeistungenGes), true);
                Nebenkosten = HOAIRechnerSeite.hOAIRechnerSeite.zHoNebe.Text + " %";
                Mehrwertsteuer = HOAIRechnerSeite.hOAIRechnerSeite.zHoMehr.Text + " %";
                PreisMWST = HOAIRechnerSeite.hOAIRechnerSeite.zZuMehr.Text + " €";
                // PreisMWST2 is the Netto2 expression times the fixed factor 0.19, so it does not
                // change with zHoMehr. With Netto2 at 105,000 it is 19,950.
                PreisMWST2 = DecimalToMask((Rechnungsgrundlage.rechnungsgrundlage.PreisSumErbracht + HOAIRechnerSeite.hOAIRechnerSeite.zZuZuschlag.GetDecimal + BesondereLeistungenSeite.besondereLeistungenSeite.BesondereLeistungenGes + HOAIRechnerSeite.hOAIRechnerSeite.zHoNebe.Percentage * (Rechnungsgrundlage.rechnungsgrundlage.PreisSumErbracht + HOAIRechnerSeite.hOAIRechnerSeite.zZuZuschlag.GetDecimal + BesondereLeistungenSeite.besondereLeistungenSeite.BesondereLeistungenGes)) * 0.19m, true);
                Brutto = HOAIRechnerSeite.hOAIRechnerSeite.zZuBroHono.Text + " €";
                // Brutto2 is N + N × 0.19, where N is the Netto2 expression written out twice.
                // With N = 105,000 it gives 124,950. Any change to the Netto2 formula has to be
                // repeated in each copy here and in PreisMWST2.
                Brutto2 = DecimalToMask(Rechnungsgrundlage.rechnungsgrundlage.PreisSumErbracht + HOAIRechnerSeite.hOAIRechnerSeite.zZuZuschlag.GetDecimal + BesondereLeistungenSeite.besondereLeistungenSeite.BesondereLeistungenGes + HOAIRechnerSeite.hOAIRechnerSeite.zHoNebe.Percentage * (Rechnungsgrundlage.rechnungsgrundlage.PreisSumErbracht + HOAIRechnerSeite.hOAIRechnerSeite.zZuZuschlag.GetDecimal + BesondereLeistungenSeite.besondereLeistungenSeite.BesondereLeistungenGes) + (Rechnungsgrundlage.rechnungsgrundlage.PreisSumErbracht + HOAIRechnerSeite.hOAIRechnerSeite.zZuZuschlag.GetDecimal + BesondereLeistungenSeite.besondereLeistungenSeite.BesondereLeistungenGes + HOAIRechnerSeite.hOAIRechnerSeite.zHoNebe.Percentage * (Rechnungsgrundlage.rechnungsgrundlage.PreisSumErbracht + HOAIRechnerSeite.hOAIRechnerSeite.zZuZuschlag.GetDecimal + BesondereLeistungenSeite.besondereLeistungenSeite.BesondereLeistungenGes)) * 0.19m, true);
                // Datum29 is 29 days from today, formatted like Datum. Datum30 further down uses
                // 30 days.
                Datum29 = System.DateTime.Now.AddDays(29).ToString("dd.MM.yyyy"); ;
                // The amounts of zAusKg300, zAusKg400, zAusDiff, zAusw25 and zAus50 are copied as
                // text from the service properties page, with " €" appended.
                KG300 = DienstleistungEigenschaftenSite.dienstleistungEigenschaftenSite.zAusKg300.Text + " €";
                KG400 = DienstleistungEigenschaftenSite.dienstleistungEigenschaftenSite.zAusKg400.Text + " €";
                Diff1 = DienstleistungEigenschaftenSite.dienstleistungEigenschaftenSite.zAusDiff.Text + " €";
                Proz25 = DienstleistungEigenschaftenSite.dienstleistungEigenschaftenSite.zAusw25.Text + " €";
                Proz50 = DienstleistungEigenschaftenSite.dienstleistungEigenschaftenSite.zAus50.Text + " €";
                // The lower and higher table values and their base and upper fees are copied as
                // text. The midpoints and differences below are computed from the same controls.
                niedrigTW = HOAIRechnerSeite.hOAIRechnerSeite.zIntNäch.Text + " €";
                hochTW = HOAIRechnerSeite.hOAIRechnerSeite.zIntNächstHöher.Text + " €";
                niedrigBasis = HOAIRechnerSeite.hOAIRechnerSeite.zIntBasHono.Text + " €";
                hochBasis = HOAIRechnerSeite.hOAIRechnerSeite.zIntBasHono2.Text + " €";
                // Each side gets the midpoint of its base and upper fee. For example, 20,000 and
                // 30,000 give 25,000, and dividing a decimal by 2 keeps the exact half.
                niedrigMS = DecimalToMask((HOAIRechnerSeite.hOAIRechnerSeite.zIntBasHono.GetDecimal + HOAIRechnerSeite.hOAIRechnerSeite.zIntOberHono.GetDecimal) / 2, true).ToString();
                hochMS = DecimalToMask((HOAIRechnerSeite.hOAIRechnerSeite.zIntBasHono2.GetDecimal + HOAIRechnerSeite.hOAIRechnerSeite.zIntOberHono2.GetDecimal) / 2, true).ToString();
                niedrigOben = HOAIRechnerSeite.hOAIRechnerSeite.zIntOberHono.Text + " €";
                hochOben = HOAIRechnerSeite.hOAIRechnerSeite.zIntOberHono2.Text + " €";
                // These are differences between the higher and the lower side: Diff2 for the table
                // values, Diff3 for the base fees, Diff4 for the midpoints and Diff5 for the upper
                // fees. Example: zIntNäch 500,000 and zIntNächstHöher 750,000 give a Diff2 of
                // 250,000.
                Diff2 = DecimalToMask(HOAIRechnerSeite.hOAIRechnerSeite.zIntNächstHöher.GetDecimal - HOAIRechnerSeite.hOAIRechnerSeite.zIntNäch.GetDecimal, true).ToString();
                Diff3 = DecimalToMask(HOAIRechnerSeite.hOAIRechnerSeite.zIntBasHono2.GetDecimal - HOAIRechnerSeite.hOAIRechnerSeite.zIntBasHono.GetDecimal, true).ToString();
                Diff4 = DecimalToMask(((HOAIRechnerSeite.hOAIRechnerSeite.zIntBasHono2.GetDecimal + HOAIRechnerSeite.hOAIRechnerSeite.zIntOberHono2.GetDecimal) / 2) - ((HOAIRechnerSeite.hOAIRechnerSeite.zIntBasHono.GetDecimal + HOAIRechnerSeite.hOAIRechnerSeite.zIntOberHono.GetDecimal) / 2), true).ToString();
                Diff5 = DecimalToMask(HOAIRechnerSeite.hOAIRechnerSeite.zIntOberHono2.GetDecimal - HOAIRechnerSeite.hOAIRechnerSeite.zIntOberHono.GetDecimal, true).ToString();
                // RE1 is zAusAnrech minus the lower table value, for example 620,000 − 500,000 =
                // 120,000. RE2 repeats the Diff4 expression, so both hold the same value.
                RE1 = DecimalToMask(DienstleistungEigenschaftenSite.dienstleistungEigenschaftenSite.zAusAnrech.GetDecimal - HOAIRechnerSeite.hOAIRechnerSeite.zIntNäch.GetDecimal, true).ToString();
                RE2 = DecimalToMask(((HOAIRechnerSeite.hOAIRechnerSeite.zIntBasHono2.GetDecimal + HOAIRechnerSeite.hOAIRechnerSeite.zIntOberHono2.GetDecimal) / 2) - ((HOAIRechnerSeite.hOAIRechnerSeite.zIntBasHono.GetDecimal + HOAIRechnerSeite.hOAIRechnerSeite.zIntOberHono.GetDecimal) / 2), true).ToString();
                // PreisAng1 to PreisAng9 copy zAngebPro1 to zAngebPro9 as text, and PreisNK copies
                // zZuNebKos.
                PreisAng1 = HOAIRechnerSeite.hOAIRechnerSeite.zAngebPro1.Text + " €";
                PreisAng2 = HOAIRechnerSeite.hOAIRechnerSeite.zAngebPro2.Text + " €";
                PreisAng3 = HOAIRechnerSeite.hOAIRechnerSeite.zAngebPro3.Text + " €";
                PreisAng4 = HOAIRechnerSeite.hOAIRechnerSeite.zAngebPro4.Text + " €";
                PreisAng5 = HOAIRechnerSeite.hOAIRechnerSeite.zAngebPro5.Text + " €";
                PreisAng6 = HOAIRechnerSeite.hOAIRechnerSeite.zAngebPro6.Text + " €";
                PreisAng7 = HOAIRechnerSeite.hOAIRechnerSeite.zAngebPro7.Text + " €";
                PreisAng8 = HOAIRechnerSeite.hOAIRechnerSeite.zAngebPro8.Text + " €";
                PreisAng9 = HOAIRechnerSeite.hOAIRechnerSeite.zAngebPro9.Text + " €";
                PreisNK = HOAIRechnerSeite.hOAIRechnerSeite.zZuNebKos.Text + " €";
                // This is the offer total plus zZuNebKos. For example, 80,000 + 4,000 = 84,000.
                PreisSumAngnetto = DecimalToMask(HOAIRechnerSeite.hOAIRechnerSeite.zAngebGes.GetDecimal + HOAIRechnerSeite.hOAIRechnerSeite.zZuNebKos.GetDecimal, true).ToString();

                // Each of the nine amounts is multiplied by zHoMehr.Percentage100. Whatever factor
                // that property returns is applied in the same way to all nine, to the total and
                // to zZuNebKos below.
                PreisAng1brutto = DecimalToMask(HOAIRechnerSeite.hOAIRechnerSeite.zAngebPro1.GetDecimal * HOAIRechnerSeite.hOAIRechnerSeite.zHoMehr.Percentage100, true).ToString();
                PreisAng2brutto = DecimalToMask(HOAIRechnerSeite.hOAIRechnerSeite.zAngebPro2.GetDecimal * HOAIRechnerSeite.hOAIRechnerSeite.zHoMehr.Percentage100, true).ToString();
                PreisAng3brutto = DecimalToMask(HOAIRechnerSeite.hOAIRechnerSeite.zAngebPro3.GetDecimal * HOAIRechnerSeite.hOAIRechnerSeite.zHoMehr.Percentage100, true).ToString();
                PreisAng4brutto = DecimalToMask(HOAIRechnerSeite.hOAIRechnerSeite.zAngebPro4.GetDecimal * HOAIRechnerSeite.hOAIRechnerSeite.zHoMehr.Percentage100, true).ToString();
                PreisAng5brutto = DecimalToMask(HOAIRechnerSeite.hOAIRechnerSeite.zAngebPro5.GetDecimal * HOAIRechnerSeite.hOAIRechnerSeite.zHoMehr.Percentage100, true).ToString();
                PreisAng6brutto = DecimalToMask(HOAIRechnerSeite.hOAIRechnerSeite.zAngebPro6.GetDecimal * HOAIRechnerSeite.hOAIRechnerSeite.zHoMehr.Percentage100, true).ToString();
                PreisAng7brutto = DecimalToMask(HOAIRechnerSeite.hOAIRechnerSeite.zAngebPro7.GetDecimal * HOAIRechnerSeite.hOAIRechnerSeite.zHoMehr.Percentage100, true).ToString();
                PreisAng8brutto = DecimalToMask(HOAIRechnerSeite.hOAIRechnerSeite.zAngebPro8.GetDecimal * HOAIRechnerSeite.hOAIRechnerSeite.zHoMehr.Percentage100, true).ToString();
                PreisAng9brutto = DecimalToMask(HOAIRechnerSeite.hOAIRechnerSeite.zAngebPro9.GetDecimal * HOAIRechnerSeite.hOAIRechnerSeite.zHoMehr.Percentage100, true).ToString();

                PreisSumAngbrutto1 = DecimalToMask(HOAIRechnerSeite.hOAIRechnerSeite.zAngebGes.GetDecimal * HOAIRechnerSeite.hOAIRechnerSeite.zHoMehr.Percentage100, true).ToString();
                PreisNKbrutto = DecimalToMask(HOAIRechnerSeite.hOAIRechnerSeite.zZuNebKos.GetDecimal * HOAIRechnerSeite.hOAIRechnerSeite.zHoMehr.Percentage100, true).ToString();
                // PreisSumAngbrutto2 is (zAngebGes + zZuNebKos) × Percentage100, written as two
                // products added together. Before formatting, it equals PreisSumAngbrutto1 plus
                // PreisNKbrutto.
                PreisSumAngbrutto2 = DecimalToMask(HOAIRechnerSeite.hOAIRechnerSeite.zAngebGes.GetDecimal * HOAIRechnerSeite.hOAIRechnerSeite.zHoMehr.Percentage100 + HOAIRechnerSeite.hOAIRechnerSeite.zZuNebKos.GetDecimal * HOAIRechnerSeite.hOAIRechnerSeite.zHoMehr.Percentage100, true).ToString();

                // Each LPH percentage is copied from the calculator page as text with " %". It is
                // paired with an Aufteilung value taken unchanged from Globals.auftragSettings.
                LPH1 = HOAIRechnerSeite.hOAIRechnerSeite.zLeiPh1Pro.Text + " %";
                LPH1Aufteilung = Globals.auftragSettings.zLPH1Auf;
                LPH2 = HOAIRechnerSeite.hOAIRechnerSeite.zLeiPh2Pro.Text + " %"; 
                LPH2Aufteilung = Globals.auftragSettings.zLPH2Auf;
                LPH3 = HOAIRechnerSeite.hOAIRechnerSeite.zLeiPh3Pro.Text + " %";
                LPH3Aufteilung = Globals.auftragSettings.zLPH3Auf;
                LPH4 = HOAIRechnerSeite.hOAIRechnerSeite.zLeiPh4Pro.Text + " %";
                LPH4Aufteilung = Globals.auftragSettings.zLPH4Auf;
                LPH5 = HOAIRechnerSeite.hOAIRechnerSeite.zLeiPh5Pro.Text + " %";
                LPH5Aufteilung = Globals.auftragSettings.zLPH5Auf;
                LPH6 = HOAIRechnerSeite.hOAIRechnerSeite.zLeiPh6Pro.Text + " %";
                LPH6Aufteilung = Globals.auftragSettings.zLPH6Auf;
                LPH7 = HOAIRechnerSeite.hOAIRechnerSeite.zLeiPh7Pro.Text + " %";
                LPH7Aufteilung = Globals.auftragSettings.zLPH7Auf;
                LPH8 = HOAIRechnerSeite.hOAIRechnerSeite.zLeiPh8Pro.Text + " %";
                LPH8Aufteilung = Globals.auftragSettings.zLPH8Auf;
                LPH9 = HOAIRechnerSeite.hOAIRechnerSeite.zLeiPh9Pro.Text + " %";
                LPH9Aufteilung = Globals.auftragSettings.zLPH9Auf;
                // SumLPH reads zLeiGesHoPro2, not a sum of the nine values above.
                SumLPH = HOAIRechnerSeite.hOAIRechnerSeite.zLeiGesHoPro2.Text + " %";

                // NL1 to NL9 and Nachlass copy their percentage controls as text.
                NL1 = HOAIRechnerSeite.hOAIRechnerSeite.zNach1.Text + " %";
                NL2 = HOAIRechnerSeite.hOAIRechnerSeite.zNach2.Text + " %";
                NL3 = HOAIRechnerSeite.hOAIRechnerSeite.zNach3.Text + " %";
                NL4 = HOAIRechnerSeite.hOAIRechnerSeite.zNach4.Text + " %";
                NL5 = HOAIRechnerSeite.hOAIRechnerSeite.zNach5.Text + " %";
                NL6 = HOAIRechnerSeite.hOAIRechnerSeite.zNach6.Text + " %";
                NL7 = HOAIRechnerSeite.hOAIRechnerSeite.zNach7.Text + " %";
                NL8 = HOAIRechnerSeite.hOAIRechnerSeite.zNach8.Text + " %";
                NL9 = HOAIRechnerSeite.hOAIRechnerSeite.zNach9.Text + " %";
                Nachlass = HOAIRechnerSeite.hOAIRechnerSeite.zNachPro.Text + " %";
                // The reduction sum is negated so it is formatted as a negative amount. For
                // example, a zNachlassSumme of 2,000 gives −2,000.
                PreisNachlass = DecimalToMask(HOAIRechnerSeite.hOAIRechnerSeite.zNachlassSumme.GetDecimal * -1, true).ToString();
                // EndPreis is the page's zAngebotSumme text. Zwischensumme below is computed here
                // instead, as zAngebGes + zZuZuschlag + zZuBesonLei − zNachlassSumme. For example,
                // 80,000 + 4,000 + 6,000 − 2,000 = 88,000.
                EndPreis = HOAIRechnerSeite.hOAIRechnerSeite.zAngebotSumme.Text + " €";

                //Zwischensumme
                Zwischensumme = DecimalToMask(HOAIRechnerSeite.hOAIRechnerSeite.zAngebGes.GetDecimal + HOAIRechnerSeite.hOAIRechnerSeite.zZuZuschlag.GetDecimal + HOAIRechnerSeite.hOAIRechnerSeite.zZuBesonLei.GetDecimal - HOAIRechnerSeite.hOAIRechnerSeite.zNachlassSumme.GetDecimal, true);

                // RechnungsTabelle
                Erbracht1 = DecimalToMask(Rechnungsgrundlage.rechnungsgrundlage.Erbracht1, false) + " %";
                // The Erbracht values and SumErbracht are formatted with false and then get " %"
                // with a leading space. SumErbrachtAngProz below gets "%" without a space.
                Erbracht2 = DecimalToMask(Rechnungsgrundlage.rechnungsgrundlage.Erbracht2, false) + " %";
                Erbracht3 = DecimalToMask(Rechnungsgrundlage.rechnungsgrundlage.Erbracht3, false) + " %";
                Erbracht4 = DecimalToMask(Rechnungsgrundlage.rechnungsgrundlage.Erbracht4, false) + " %";
                Erbracht5 = DecimalToMask(Rechnungsgrundlage.rechnungsgrundlage.Erbracht5, false) + " %";
                Erbracht6 = DecimalToMask(Rechnungsgrundlage.rechnungsgrundlage.Erbracht6, false) + " %";
                Erbracht7 = DecimalToMask(Rechnungsgrundlage.rechnungsgrundlage.Erbracht7, false) + " %";
                Erbracht8 = DecimalToMask(Rechnungsgrundlage.rechnungsgrundlage.Erbracht8, false) + " %";
                Erbracht9 = DecimalToMask(Rechnungsgrundlage.rechnungsgrundlage.Erbracht9, false) + " %";
                SumErbracht = DecimalToMask(Rechnungsgrundlage.rechnungsgrundlage.Erbrachtsumme, false) + " %";
                // This field of the object is formatted from the Rechnungsgrundlage value. The fee
                // formulas above read that source value, not this field.
                PreisSumErbracht = DecimalToMask(Rechnungsgrundlage.rechnungsgrundlage.PreisSumErbracht, true);

                // Zahlungstabelle
                SumPreisAZbr = DecimalToMask(AbschlagszahlungenSeite.abschlagszahlungenSeite.SumPreisAZbr * -1, true);
                // SumPreisAZbr above is negated, while the net and tax sums keep their sign.
                SumPreisAZne = DecimalToMask(AbschlagszahlungenSeite.abschlagszahlungenSeite.SumPreisAZne, true);
                SumPreisAZmw = DecimalToMask(AbschlagszahlungenSeite.abschlagszahlungenSeite.SumPreisAZmw, true);
                SumErbrachtAngProz = DecimalToMask(Rechnungsgrundlage.rechnungsgrundlage.SumErbrachtAngProz, false) + "%";
                // SumPreisAZbrListe holds the same gross sum as SumPreisAZbr without the negation.
                // For example, it is 30,000 here where SumPreisAZbr is −30,000.
                SumPreisAZbrListe = DecimalToMask(AbschlagszahlungenSeite.abschlagszahlungenSeite.SumPreisAZbr, true);

                Zahlungbrutto = DecimalToMask(Rechnungsgrundlage.rechnungsgrundlage.Zahlungbrutto, true);
                Zahlungnetto = DecimalToMask(Rechnungsgrundlage.rechnungsgrundlage.Zahlungnetto, true);
                Zahlungmw = DecimalToMask(Rechnungsgrundlage.rechnungsgrundlage.Zahlungmw, true);
                Skonto = DecimalToMask(Rechnungsgrundlage.rechnungsgrundlage.Skonto, true);
                // This is the gross payment minus Skonto. For example, 11,900 − 238 = 11,662.
                ZahlungSkonto = DecimalToMask(Rechnungsgrundlage.rechnungsgrundlage.Zahlungbrutto - Rechnungsgrundlage.rechnungsgrundlage.Skonto, true); // Zahlung bei S100
                Datum30 = System.DateTime.Now.AddDays(30).ToString("dd.MM.yyyy");

                // The label is a fixed string, and the factor 0.00780 in the following lines is
                // written separately, so changing one does not change the other. Example:
                // Zahlungnetto 10,000 gives a deduction of 78 and a net of 9,922. The tax line is
                // then 9,922 × 0.19 = 1,885.18, and the gross is 11,807.18.
                PZV = "0,78 %";
                PZV_abzug_zahlung = DecimalToMask(Rechnungsgrundlage.rechnungsgrundlage.Zahlungnetto * 0.00780m, true); //  0,00780
                PZV_zahlung_netto = DecimalToMask(Rechnungsgrundlage.rechnungsgrundlage.Zahlungnetto - (Rechnungsgrundlage.rechnungsgrundlage.Zahlungnetto * 0.00780m),true);
                PZV_zahlung_mwst = DecimalToMask((Rechnungsgrundlage.rechnungsgrundlage.Zahlungnetto - (Rechnungsgrundlage.rechnungsgrundlage.Zahlungnetto * 0.00780m)) * 0.19m,true);
                PZV_zahlung_brutto = DecimalToMask((Rechnungsgrundlage.rechnungsgrundlage.Zahlungnetto - (Rechnungsgrundlage.rechnungsgrundlage.Zahlungnetto * 0.00780m)) + (Rechnungsgrundlage.rechnungsgrundlage.Zahlungnetto - (Rechnungsgrundlage.rechnungsgrundlage.Zahlungnetto * 0.00780m)) * 0.19m,true);

                // Rechnungsnummer starts empty, and no number is assigned in this constructor.
                Rechnungsnummer = "";

                // The surcharge percentage and amount are copied as page text with their suffixes.
                Zuschlag = HOAIRechnerSeite.hOAIRechnerSeite.zHozusch.Text + " %";
                PreisZuschlag = HOAIRechnerSeite.hOAIRechnerSeite.zZuZuschlag.Text + " €";
                
                // Berichtsbezeichnung
                BerichtName = "";
                // The report name, title and summary fields start empty.
                BerichtBezeichnung = "";
                Berichtzusammenfassung = "";
            }

        }

    }
}
