/*
 * Computes a fee by interpolating linearly between the two rows of a fee table that bracket the
 * entered chargeable costs, then spreads the chosen rate over nine service phases, applies
 * per-phase and overall discounts, and adds surcharge, extras, ancillary costs and VAT. Each time
 * the page becomes visible, values load from Globals.auftragSettings; Speichere writes them back
 * and saves them under the project name. The text fields are the shared state, since every
 * calculation step reads the fields written by the step before it. The nested ThreadWithState
 * snapshots an export object as JSON and fills "$Name" placeholders in an Excel template on a
 * separate thread.
 */
using KostenberechnungWPF.Windows;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Office.Interop.Excel;
using Range = Microsoft.Office.Interop.Excel.Range;

namespace KostenberechnungWPF.Sites {
    public partial class HOAIRechnerSeite : UserControl {
        /// <summary>
        /// Points to the most recently constructed page. DoWork, ReadSettings and SummeAngebot
        /// reach the controls through it, so with several instances all of them act on the last
        /// one.
        /// </summary>
        public static HOAIRechnerSeite hOAIRechnerSeite;

        /// <summary>
        /// The Satz text is both the combo entry and the stored setting, and SetzeLeistungsphasen
        /// switches on the same strings, so a changed text must be changed there too.
        /// </summary>
        public class HonorarSatz {
            public string Satz = "";
            public HonorarSatz(string satz) {
                this.Satz = satz;
            }
        }

        /// <summary>
        /// The Zone strings must match the case labels in GetHonoZone, otherwise the table lookup
        /// yields empty text.
        /// </summary>
        public class HonorarZone {
            public string Zone = "";
            public HonorarZone(string zone) {
                this.Zone = zone;
            }
        }

        /// <summary>
        /// List order defines the combo indexes: ZHOsatz_SelectionChanged and Speichere index this
        /// list with zHOsatz.SelectedIndex.
        /// </summary>
        private List<HonorarSatz> honoSatzListe = new List<HonorarSatz>
        {
            new HonorarSatz("Basishonorarsatz"),
            new HonorarSatz("Viertelsatz"),
            new HonorarSatz("Mittelsatz"),
            new HonorarSatz("Dreiviertelsatz"),
            new HonorarSatz("Oberer Honorarsatz")
        };

        /// <summary>
        /// Same index coupling as the rate list, here with zHOzon.SelectedIndex.
        /// </summary>
        private List<HonorarZone> honoZoneListe = new List<HonorarZone>
        {
            new HonorarZone("I"),
            new HonorarZone("II"),
            new HonorarZone("III"),
            new HonorarZone("IV"),
            new HonorarZone("V"),
        };

        public HOAIRechnerSeite() {
            Globals.LoadingScreen(true);
            InitializeComponent();
            hOAIRechnerSeite = this;

            // The combos are filled from the lists in order, so each item index equals its list
            // index.
            foreach (var row in honoSatzListe) { zHOsatz.Items.Add(row.Satz); }
            foreach (var row in honoZoneListe) { zHOzon.Items.Add(row.Zone); }
            zHOsatz.SelectionChanged += ZHOsatz_SelectionChanged;
            zHOzon.SelectionChanged += ZHOzon_SelectionChanged;
            zZuAnreKost.OnTextInput += ZZuAnreKost_OnTextInput;
            zHozusch.OnTextInput += ZHozusch_OnTextInput;
            zNachlassSumme.OnTextInput += ZNachlassSumme_OnTextInput;
            Globals.LoadingScreen(false);
            // Loading happens in the visibility handler, not here, so the page is refreshed from
            // the settings every time it is shown.
            this.IsVisibleChanged += HOAIRechnerSeite_IsVisibleChanged;
        }
        /// <summary>
        /// Runs on every visibility change but returns in the designer and when the page is hidden,
        /// by comparing the new bool value's text with "False".
        /// </summary>
        private void HOAIRechnerSeite_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e) {
            if (DesignerProperties.GetIsInDesignMode(this)) return;
            if (e.NewValue.ToString() == "False") { return; }
            Globals.LoadingScreen(true);
            // The worker was started on the UI thread, so in WPF RunWorkerCompleted runs back on
            // that thread and ReadSettings can touch controls there.
            BackgroundWorker wk = new BackgroundWorker();
            wk.DoWork += BackgroundWorker_DoWork;
            wk.RunWorkerCompleted += BackgroundWorker_RunWorkerCompleted;
            wk.RunWorkerAsync();
        }
        void BackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {
            ReadSettings();
            Globals.LoadingScreen(false);
        }
        /// <summary>
        /// Selects the combo entries whose text equals the stored rate and zone; if nothing
        /// matches, the selection stays as it was. Dispatcher.Invoke is needed when this runs on
        /// the worker thread, and it also works when ReadSettings calls it on the UI thread.
        /// Setting SelectedIndex raises SelectionChanged, which writes the value back into the
        /// settings and into zZuHonoSa or zZuHonoZo.
        /// </summary>
        void BackgroundWorker_DoWork(object sender, DoWorkEventArgs e) {
            foreach (var satz in honoSatzListe) {
                if (satz.Satz == Globals.auftragSettings.HonoSatz) {
                    hOAIRechnerSeite.Dispatcher.Invoke(() => {
                        zHOsatz.SelectedIndex = honoSatzListe.IndexOf(satz);
                    });
                }
            }
            foreach (var zone in honoZoneListe) {
                if (zone.Zone == Globals.auftragSettings.HonoZone) {
                    hOAIRechnerSeite.Dispatcher.Invoke(() => {
                        zHOzon.SelectedIndex = honoZoneListe.IndexOf(zone);
                    });
                }
            }
        }
        /// <summary>
        /// Derives the overall discount percentage from a typed amount, but only while the
        /// percentage is still zero. Example: amount 500 over a sum of 10000 gives 500 * 100 /
        /// 10000 = 5. The non-zero check on zNachSum prevents decimal division by zero.
        /// </summary>
        private void ZNachlassSumme_OnTextInput(object sender, Controls.CustomTextField.TextInput e) {
            if (zNachPro.GetDecimal == 0 && zNachlassSumme.GetDecimal > 0M && zNachSum.GetDecimal != 0M) {
                zNachPro.Text = ((zNachlassSumme.GetDecimal * 100M) / zNachSum.GetDecimal).ToString();
            }
        }
        /// <summary>
        /// Mirrors the surcharge percentage into the summary section as typed text.
        /// </summary>
        private void ZHozusch_OnTextInput(object sender, Controls.CustomTextField.TextInput e) {
            zZuZuschlagProz.Text = zHozusch.Text;
        }
        /// <summary>
        /// Reselects the combos first, so zZuHonoZo holds the zone before GetHonoZone reads it
        /// during BerechneAlles. The DoWork arguments are unused, hence the nulls. Chargeable costs
        /// come from the DienstleistungEigenschaftenSite page through its static reference, so that
        /// page must already exist. The KG300 and KG400 constants only overwrite its fields when
        /// they are positive.
        /// </summary>
        public void ReadSettings() {
            BackgroundWorker_DoWork(null, null);
            hOAIRechnerSeite.Dispatcher.Invoke(() => {
                zHozusch.Text = Globals.auftragSettings.Zuschlag.ToString();
                zHoZeit.Text = Globals.auftragSettings.Zeithonorar.ToString();
                zHoBesLei.Text = Globals.auftragSettings.BesondereLeistungen.ToString();
                zHoZusLei.Text = Globals.auftragSettings.ZusätzlicheLeistungen.ToString();
                zHoNebe.Text = Globals.auftragSettings.Nebenkosten.ToString();
                zHoMehr.Text = Globals.auftragSettings.Mehrwertsteuer.ToString();
                zZuAnreKost.Text = DienstleistungEigenschaftenSite.dienstleistungEigenschaftenSite.zAusAnrech.Text;
                if (Globals.auftragSettings.KG300_KONSTANT > 0M) { DienstleistungEigenschaftenSite.dienstleistungEigenschaftenSite.zKostKg300.Text = Globals.auftragSettings.KG300_KONSTANT.ToString(); }
                if (Globals.auftragSettings.KG400_KONSTANT > 0M) { DienstleistungEigenschaftenSite.dienstleistungEigenschaftenSite.zKostKg400.Text = Globals.auftragSettings.KG400_KONSTANT.ToString(); }
                
                // Each phase percentage is loaded and passed to SetupLPH with a flag that is true
                // when the loaded value is zero or below. The window is then closed without being
                // shown.
                LeistungsphasenProzente lph = new LeistungsphasenProzente();
                zLeiPh1Pro.Text = Globals.auftragSettings.zLeiPh1Pro.ToString(); lph.SetupLPH(1, zLeiPh1Pro.GetDecimal <= 0);
                zLeiPh2Pro.Text = Globals.auftragSettings.zLeiPh2Pro.ToString(); lph.SetupLPH(2, zLeiPh2Pro.GetDecimal <= 0);
                zLeiPh3Pro.Text = Globals.auftragSettings.zLeiPh3Pro.ToString(); lph.SetupLPH(3, zLeiPh3Pro.GetDecimal <= 0);
                zLeiPh4Pro.Text = Globals.auftragSettings.zLeiPh4Pro.ToString(); lph.SetupLPH(4, zLeiPh4Pro.GetDecimal <= 0);
                zLeiPh5Pro.Text = Globals.auftragSettings.zLeiPh5Pro.ToString(); lph.SetupLPH(5, zLeiPh5Pro.GetDecimal <= 0);
                zLeiPh6Pro.Text = Globals.auftragSettings.zLeiPh6Pro.ToString(); lph.SetupLPH(6, zLeiPh6Pro.GetDecimal <= 0);
                zLeiPh7Pro.Text = Globals.auftragSettings.zLeiPh7Pro.ToString(); lph.SetupLPH(7, zLeiPh7Pro.GetDecimal <= 0);
                zLeiPh8Pro.Text = Globals.auftragSettings.zLeiPh8Pro.ToString(); lph.SetupLPH(8, zLeiPh8Pro.GetDecimal <= 0);
                zLeiPh9Pro.Text = Globals.auftragSettings.zLeiPh9Pro.ToString(); lph.SetupLPH(9, zLeiPh9Pro.GetDecimal <= 0);
                lph.Close();

                // The discount fields and zNachPro are filled before BerechneAlles, because
                // SummeNachlasse and SummeAngebot read them during that run.
                zNach1.Text = Globals.auftragSettings.zNach1.ToString();
                zNach2.Text = Globals.auftragSettings.zNach2.ToString();
                zNach3.Text = Globals.auftragSettings.zNach3.ToString();
                zNach4.Text = Globals.auftragSettings.zNach4.ToString();
                zNach5.Text = Globals.auftragSettings.zNach5.ToString();
                zNach6.Text = Globals.auftragSettings.zNach6.ToString();
                zNach7.Text = Globals.auftragSettings.zNach7.ToString();
                zNach8.Text = Globals.auftragSettings.zNach8.ToString();
                zNach9.Text = Globals.auftragSettings.zNach9.ToString();
                zNachPro.Text = Globals.auftragSettings.GesamtNachlass.ToString();
                // The same key is passed before and after BerechneAlles, bracketing the
                // calculation.
                Globals.MeasureTimeFromString("berechnung");
                BerechneAlles();
                Globals.MeasureTimeFromString("berechnung");
            });
        }
        /// <summary>
        /// Stores the zone and shows it in zZuHonoZo, which GetHonoZone reads. No recalculation is
        /// triggered here, so the new zone takes effect on the next BerechneAlles.
        /// </summary>
        private void ZHOzon_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            if (zHOzon.SelectedIndex >= 0) {
                Globals.auftragSettings.HonoZone = honoZoneListe[zHOzon.SelectedIndex].Zone;
                zZuHonoZo.Text = honoZoneListe[zHOzon.SelectedIndex].Zone;
            }
        }
        /// <summary>
        /// Stores the rate and shows it. SetzeLeistungsphasen reads the combo's SelectedItem on the
        /// next BerechneAlles.
        /// </summary>
        private void ZHOsatz_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            if (zHOsatz.SelectedIndex >= 0) {
                Globals.auftragSettings.HonoSatz = honoSatzListe[zHOsatz.SelectedIndex].Satz;
                zZuHonoSa.Text = honoSatzListe[zHOsatz.SelectedIndex].Satz;
            }
        }
        /// <summary>
        /// Every text input in the chargeable-costs field runs the full calculation chain.
        /// </summary>
        private void ZZuAnreKost_OnTextInput(object sender, Controls.CustomTextField.TextInput e) {
            BerechneAlles();
        }
        /// <summary>
        /// Returns without touching any field when the costs are zero or negative, so the results
        /// of the last valid input stay visible.
        /// </summary>
        public void BerechneAlles() {
            decimal anrechKosten = zZuAnreKost.GetDecimal;
            if (anrechKosten <= 0M) { return; }

            int indexNaech = -1;
            int indexNmalNaech = -1;
            // Takes the first row whose costs reach the input, and the row before it as the lower
            // bound. This brackets the input only if the table is in ascending order of costs.
            // When the input exceeds every row, both indexes stay -1 and the calculation stops
            // without updating any field. When it matches the first row, only the upper fields are set.
            foreach (var row in Globals.HonorarTafelListe) {
                if (row.AnrechenbareKosten >= anrechKosten) {
                    indexNaech = Globals.HonorarTafelListe.IndexOf(row);
                    indexNmalNaech = indexNaech - 1;
                    break;
                }
            }
            if (indexNaech < 0) { return; }
            // When no lower row exists, the lower fields keep whatever text they already held, and
            // ErrechneErgebnisse interpolates from those.
            if (indexNmalNaech >= 0) {
                zIntNäch.Text = Globals.HonorarTafelListe[indexNmalNaech].AnrechenbareKosten.ToString();
                zIntBasHono.Text = GetHonoZone(Globals.HonorarTafelListe[indexNmalNaech]);
                zIntOberHono.Text = GetHonoZone(Globals.HonorarTafelListe[indexNmalNaech], false);
            }
            if (indexNaech >= 0 && Globals.HonorarTafelListe.Count > indexNaech) {
                zIntNächstHöher.Text = Globals.HonorarTafelListe[indexNaech].AnrechenbareKosten.ToString();
                zIntBasHono2.Text = GetHonoZone(Globals.HonorarTafelListe[indexNaech]);
                zIntOberHono2.Text = GetHonoZone(Globals.HonorarTafelListe[indexNaech], false);
            }

            // Order matters. ErrechneErgebnisse fills the zErg fields and SetzeLeistungsphasen
            // copies one of them into zLeiGesHo2. SummeLeistungsphasen splits that fee into phase
            // amounts, and SummeNachlasse discounts them and itself calls SummeAngebot.
            ErrechneErgebnisse();
            SetzeLeistungsphasen();
            SummeLeistungsphasen();
            SummeNachlasse();
            // The billed base sum follows the new fee and shares, then the surcharge is taken from it.
            Rechnungsgrundlage.rechnungsgrundlage.BerechneOffen();
            SummeAngebot();

            // After the fee changes, the Rechnungsgrundlage page recomputes its figures, then the
            // down-payment and special-services pages reload.
            Rechnungsgrundlage.rechnungsgrundlage.SetsFirstEle();
            Rechnungsgrundlage.rechnungsgrundlage.RechneGrundlage();
            Rechnungsgrundlage.rechnungsgrundlage.Abrechnungstabelle();
            Rechnungsgrundlage.rechnungsgrundlage.BerechneOffen();
            AbschlagszahlungenSeite.abschlagszahlungenSeite.LadeAbschlagszahlungen();
            BesondereLeistungenSeite.besondereLeistungenSeite.LoadingSite();
        }
        /// <summary>
        /// Linear interpolation between the lower and upper table rows. Example: lower row at 25000
        /// with base fee 3000, upper row at 35000 with 4000, input 30000 gives 3000 + 5000 * 1000 /
        /// 10000 = 3500. The two row costs must differ, or the decimal division throws.
        /// </summary>
        private void ErrechneErgebnisse() {
            decimal fast1N1O = zIntNäch.GetDecimal;
            decimal fast1N1OBasisHon = zIntBasHono.GetDecimal;
            decimal fast1N1OObenHon = zIntOberHono.GetDecimal;
            decimal fast1N2O = zIntNächstHöher.GetDecimal;
            decimal fast1N2OBasisHon = zIntBasHono2.GetDecimal;
            decimal fast1N2OObenHon = zIntOberHono2.GetDecimal;
            
            zErgBasisHono.Text = (fast1N1OBasisHon + (zZuAnreKost.GetDecimal - fast1N1O) * (fast1N2OBasisHon - fast1N1OBasisHon) / (fast1N2O - fast1N1O)).ToString();

            fast1N1O = zIntNäch.GetDecimal;
            fast1N1OBasisHon = zIntBasHono.GetDecimal;
            fast1N1OObenHon = zIntOberHono.GetDecimal;
            fast1N2O = zIntNächstHöher.GetDecimal;
            fast1N2OBasisHon = zIntBasHono2.GetDecimal;
            fast1N2OObenHon = zIntOberHono2.GetDecimal;
            zErgOberHono.Text = (fast1N1OObenHon + (zZuAnreKost.GetDecimal - fast1N1O) * (fast1N2OObenHon - fast1N1OObenHon) / (fast1N2O - fast1N1O)).ToString();
            // The span between base and upper fee is cut into quarters. Example: base 3500 and
            // upper 4500 give a step of 250, so quarter 3750, middle 4000 and three-quarter 4250.
            decimal stufenMod = (zErgOberHono.GetDecimal - zErgBasisHono.GetDecimal) / 4;
            zErgViertel.Text = (stufenMod + zErgBasisHono.GetDecimal).ToString();
            zErgMittel.Text = (stufenMod * 2 + zErgBasisHono.GetDecimal).ToString();
            zErgDreiv.Text = (stufenMod * 3 + zErgBasisHono.GetDecimal).ToString();
        }
        /// <summary>
        /// Picks the result field that matches the selected rate's text. With no selection,
        /// zLeiGesHo2 keeps its previous value.
        /// </summary>
        private void SetzeLeistungsphasen() {
            if (zHOsatz.SelectedIndex < 0) { return; }
            switch (zHOsatz.SelectedItem.ToString()) {
                case "Basishonorarsatz": zLeiGesHo2.Text = zErgBasisHono.Text; break;
                case "Viertelsatz": zLeiGesHo2.Text = zErgViertel.Text; break;
                case "Mittelsatz": zLeiGesHo2.Text = zErgMittel.Text; break;
                case "Dreiviertelsatz": zLeiGesHo2.Text = zErgDreiv.Text; break;
                case "Oberer Honorarsatz": zLeiGesHo2.Text = zErgOberHono.Text; break;
            }
            // Written as German-formatted text with a comma decimal, as the full share of the fee.
            zLeiGesHoPro2.Text = "100,00";
        }
        /// <summary>
        /// Returns the table's lower ("von") fee for the chosen zone when basis is true, and the
        /// upper ("bis") fee otherwise. The zone comes from the zZuHonoZo text, not from the combo.
        /// If that text matches none of the five zones, the result is an empty string.
        /// </summary>
        private string GetHonoZone(Globals.HonorarTafel tafel, bool basis = true) {
            string hono = "";

            switch (zZuHonoZo.Text) {
                case "I": 
                    if (basis) { hono = tafel.Zone1von.ToString(); } else { hono = tafel.Zone1bis.ToString(); }
                    break;
                case "II": 
                    if (basis) { hono = tafel.Zone2von.ToString(); } else { hono = tafel.Zone2bis.ToString(); }
                    break;
                case "III": 
                    if (basis) { hono = tafel.Zone3von.ToString(); } else { hono = tafel.Zone3bis.ToString(); }
                    break;
                case "IV": 
                    if (basis) { hono = tafel.Zone4von.ToString(); } else { hono = tafel.Zone4bis.ToString(); }
                    break;
                case "V": 
                    if (basis) { hono = tafel.Zone5von.ToString(); } else { hono = tafel.Zone5bis.ToString(); }
                    break;
            }
            return hono;
        }
        /// <summary>
        /// Needs both a zone and a rate selected, otherwise nothing is saved. It recalculates first
        /// so the saved figures match the inputs, and lets the properties page save its own values.
        /// It then copies every field into the settings before writing them under the project name.
        /// Afterwards StaticRechnungsObjct is replaced with a new object built from the updated
        /// state.
        /// </summary>
        private void Speichere() {
            if (zHOzon.SelectedIndex < 0) { return; }
            if (zHOsatz.SelectedIndex < 0) { return; }
            BerechneAlles();
            DienstleistungEigenschaftenSite.dienstleistungEigenschaftenSite.SpeichereEigenschaften(false);

            Globals.auftragSettings.GesamtNachlass = zNachPro.GetDecimal;
            Globals.auftragSettings.zLeiPh1Pro = zLeiPh1Pro.GetDecimal;
            Globals.auftragSettings.zLeiPh2Pro = zLeiPh2Pro.GetDecimal;
            Globals.auftragSettings.zLeiPh3Pro = zLeiPh3Pro.GetDecimal;
            Globals.auftragSettings.zLeiPh4Pro = zLeiPh4Pro.GetDecimal;
            Globals.auftragSettings.zLeiPh5Pro = zLeiPh5Pro.GetDecimal;
            Globals.auftragSettings.zLeiPh6Pro = zLeiPh6Pro.GetDecimal;
            Globals.auftragSettings.zLeiPh7Pro = zLeiPh7Pro.GetDecimal;
            Globals.auftragSettings.zLeiPh8Pro = zLeiPh8Pro.GetDecimal;
            Globals.auftragSettings.zLeiPh9Pro = zLeiPh9Pro.GetDecimal;
            Globals.auftragSettings.zNach1 = zNach1.GetDecimal;
            Globals.auftragSettings.zNach2 = zNach2.GetDecimal;
            Globals.auftragSettings.zNach3 = zNach3.GetDecimal;
            Globals.auftragSettings.zNach4 = zNach4.GetDecimal;
            Globals.auftragSettings.zNach5 = zNach5.GetDecimal;
            Globals.auftragSettings.zNach6 = zNach6.GetDecimal;
            Globals.auftragSettings.zNach7 = zNach7.GetDecimal;
            Globals.auftragSettings.zNach8 = zNach8.GetDecimal;
            Globals.auftragSettings.zNach9 = zNach9.GetDecimal;
            Globals.auftragSettings.HonoZone = honoZoneListe[zHOzon.SelectedIndex].Zone;
            Globals.auftragSettings.HonoSatz = honoSatzListe[zHOsatz.SelectedIndex].Satz;
            Globals.auftragSettings.Zuschlag = zHozusch.GetDecimal;
            Globals.auftragSettings.Zeithonorar = zHoZeit.GetDecimal;
            Globals.auftragSettings.BesondereLeistungen = zHoBesLei.GetDecimal;
            Globals.auftragSettings.ZusätzlicheLeistungen = zHoZusLei.GetDecimal;
            Globals.auftragSettings.Nebenkosten = zHoNebe.GetDecimal;
            Globals.auftragSettings.Mehrwertsteuer = zHoMehr.GetDecimal;
            Globals.auftragSettings.WriteDownSettings(Globals.projektSettings.Projekt);
            Globals.StaticRechnungsObjct = new Globals.RechnungsExcelWriteObject();
        }

        private void CustomButton_MouseDown(object sender, MouseButtonEventArgs e) {
            Speichere();
        }

        /// <summary>
        /// Any input in a phase percentage field recomputes the phase amounts only, not the
        /// discounts or the offer.
        /// </summary>
        private void ZLeiPh1Pro_OnTextInput(object sender, Controls.CustomTextField.TextInput e) {
            SummeLeistungsphasen();
        }

        /// <summary>
        /// Returns while these controls are still null, which is the case before
        /// InitializeComponent has assigned them. Each phase amount is fee times the phase's
        /// Percentage fraction. Example: fee 40000 with phase 8 at 32 gives 12800. Any exception
        /// shows a message box and is logged instead of propagating.
        /// </summary>
        private void SummeLeistungsphasen() {
            try {
                if (zLeiPh9Pro == null || zLeiGesHoPro == null || zLeiGesHo == null) { return; }
                zLeiGesHoPro.Text = (zLeiPh1Pro.GetDecimal + zLeiPh2Pro.GetDecimal + zLeiPh3Pro.GetDecimal + zLeiPh4Pro.GetDecimal + zLeiPh5Pro.GetDecimal + zLeiPh6Pro.GetDecimal + zLeiPh7Pro.GetDecimal + zLeiPh8Pro.GetDecimal + zLeiPh9Pro.GetDecimal).ToString();
                zLeiPh1.Text = (zLeiGesHo2.GetDecimal * zLeiPh1Pro.Percentage).ToString();
                zLeiPh2.Text = (zLeiGesHo2.GetDecimal * zLeiPh2Pro.Percentage).ToString();
                zLeiPh3.Text = (zLeiGesHo2.GetDecimal * zLeiPh3Pro.Percentage).ToString();
                zLeiPh4.Text = (zLeiGesHo2.GetDecimal * zLeiPh4Pro.Percentage).ToString();
                zLeiPh5.Text = (zLeiGesHo2.GetDecimal * zLeiPh5Pro.Percentage).ToString();
                zLeiPh6.Text = (zLeiGesHo2.GetDecimal * zLeiPh6Pro.Percentage).ToString();
                zLeiPh7.Text = (zLeiGesHo2.GetDecimal * zLeiPh7Pro.Percentage).ToString();
                zLeiPh8.Text = (zLeiGesHo2.GetDecimal * zLeiPh8Pro.Percentage).ToString();
                zLeiPh9.Text = (zLeiGesHo2.GetDecimal * zLeiPh9Pro.Percentage).ToString();
                // The total is summed from the phase fields' text as written back, so it reflects
                // whatever formatting those fields apply.
                zLeiGesHo.Text = (zLeiPh1.GetDecimal + zLeiPh2.GetDecimal + zLeiPh3.GetDecimal + zLeiPh4.GetDecimal + zLeiPh5.GetDecimal + zLeiPh6.GetDecimal + zLeiPh7.GetDecimal + zLeiPh8.GetDecimal + zLeiPh9.GetDecimal).ToString();
            }
            catch (Exception er) {
                MessageBox.Show("Ein wert konnte nicht richtig ermittelt werden, bitte prüfen!", "Fehler Berechnung LS");
                Console.WriteLine(er.Message);
            }
        }
        /// <summary>
        /// Each phase discount is the phase amount times its discount fraction. zNachGesPro is the
        /// plain sum of the nine percentages, not weighted by amount: 5 and 10 give 15. Ends by
        /// recalculating the offer, because the offer depends on these discounts.
        /// </summary>
        private void SummeNachlasse() {
            if (zNachGes == null) { return; }
            zNachPro1.Text = (zLeiPh1.GetDecimal * zNach1.Percentage).ToString();
            zNachPro2.Text = (zLeiPh2.GetDecimal * zNach2.Percentage).ToString();
            zNachPro3.Text = (zLeiPh3.GetDecimal * zNach3.Percentage).ToString();
            zNachPro4.Text = (zLeiPh4.GetDecimal * zNach4.Percentage).ToString();
            zNachPro5.Text = (zLeiPh5.GetDecimal * zNach5.Percentage).ToString();
            zNachPro6.Text = (zLeiPh6.GetDecimal * zNach6.Percentage).ToString();
            zNachPro7.Text = (zLeiPh7.GetDecimal * zNach7.Percentage).ToString();
            zNachPro8.Text = (zLeiPh8.GetDecimal * zNach8.Percentage).ToString();
            zNachPro9.Text = (zLeiPh9.GetDecimal * zNach9.Percentage).ToString();
            zNachGesPro.Text = ((zNach1.Percentage + zNach2.Percentage + zNach3.Percentage + zNach4.Percentage + zNach5.Percentage + zNach6.Percentage + zNach7.Percentage + zNach8.Percentage + zNach9.Percentage) * 100M).ToString();
            zNachGes.Text = (zNachPro1.GetDecimal + zNachPro2.GetDecimal + zNachPro3.GetDecimal + zNachPro4.GetDecimal + zNachPro5.GetDecimal + zNachPro6.GetDecimal + zNachPro7.GetDecimal + zNachPro8.GetDecimal + zNachPro9.GetDecimal).ToString();
            SummeAngebot();
        }
        /// <summary>
        /// Each offer share is the phase percentage reduced by its discount. Example: 25 with a 10
        /// percent discount gives 22.5, and a fee of 40000 times 0.225 gives 9000 for that phase.
        /// </summary>
        private void SummeAngebot() {
            if (zAngebotSumme == null) { return; }
            zAngeb1.Text = (zLeiPh1Pro.GetDecimal * (1M - zNach1.Percentage)).ToString();
            zAngeb2.Text = (zLeiPh2Pro.GetDecimal * (1M - zNach2.Percentage)).ToString();
            zAngeb3.Text = (zLeiPh3Pro.GetDecimal * (1M - zNach3.Percentage)).ToString();
            zAngeb4.Text = (zLeiPh4Pro.GetDecimal * (1M - zNach4.Percentage)).ToString();
            zAngeb5.Text = (zLeiPh5Pro.GetDecimal * (1M - zNach5.Percentage)).ToString();
            zAngeb6.Text = (zLeiPh6Pro.GetDecimal * (1M - zNach6.Percentage)).ToString();
            zAngeb7.Text = (zLeiPh7Pro.GetDecimal * (1M - zNach7.Percentage)).ToString();
            zAngeb8.Text = (zLeiPh8Pro.GetDecimal * (1M - zNach8.Percentage)).ToString();
            zAngeb9.Text = (zLeiPh9Pro.GetDecimal * (1M - zNach9.Percentage)).ToString();

            zAngebPro1.Text = (zLeiGesHo2.GetDecimal * zAngeb1.Percentage).ToString();
            zAngebPro2.Text = (zLeiGesHo2.GetDecimal * zAngeb2.Percentage).ToString();
            zAngebPro3.Text = (zLeiGesHo2.GetDecimal * zAngeb3.Percentage).ToString();
            zAngebPro4.Text = (zLeiGesHo2.GetDecimal * zAngeb4.Percentage).ToString();
            zAngebPro5.Text = (zLeiGesHo2.GetDecimal * zAngeb5.Percentage).ToString();
            zAngebPro6.Text = (zLeiGesHo2.GetDecimal * zAngeb6.Percentage).ToString();
            zAngebPro7.Text = (zLeiGesHo2.GetDecimal * zAngeb7.Percentage).ToString();
            zAngebPro8.Text = (zLeiGesHo2.GetDecimal * zAngeb8.Percentage).ToString();
            zAngebPro9.Text = (zLeiGesHo2.GetDecimal * zAngeb9.Percentage).ToString();

            zAngebGesPro.Text = ((zAngeb1.Percentage + zAngeb2.Percentage + zAngeb3.Percentage + zAngeb4.Percentage + zAngeb5.Percentage + zAngeb6.Percentage + zAngeb7.Percentage + zAngeb8.Percentage + zAngeb9.Percentage) * 100M).ToString();
            zAngebGes.Text = (zAngebPro1.GetDecimal + zAngebPro2.GetDecimal + zAngebPro3.GetDecimal + zAngebPro4.GetDecimal + zAngebPro5.GetDecimal + zAngebPro6.GetDecimal + zAngebPro7.GetDecimal + zAngebPro8.GetDecimal + zAngebPro9.GetDecimal).ToString();

            // The overall discount applies on top of the per-phase discounts. Example: phase offer
            // total 38000 with 5 percent gives 1900 discount and an offer of 36100.
            zNachSum.Text = zAngebGes.Text;
            zNachlassSumme.Text = (zNachSum.GetDecimal * zNachPro.Percentage).ToString();
            zAngebotSumme.Text = (zNachSum.GetDecimal - zNachlassSumme.GetDecimal).ToString();

            // The performed-service percentage is the total offer percentage reduced by the
            // overall discount fraction.
            zZuErbraLeistProz.Text = (zAngebGesPro.GetDecimal * (1M - zNachPro.Percentage)).ToString();
            zZuErbraLeist.Text = zAngebotSumme.Text;
            // Sums only the special services whose Info flag is false, converting each Netto
            // through DBToDecimal. The sum overwrites zHoBesLei, so Speichere stores this computed
            // value rather than a typed one.
            decimal besGesamt = 0.0M;
            Globals.auftragSettings.besondereLeistungen.ForEach(x => { if (x.Info == false) { besGesamt += Globals.DBToDecimal(x.Netto); } });
            zZuBesonLei.Text = besGesamt.ToString();
            zHoBesLei.Text = besGesamt.ToString();

            // The surcharge percentage applies to PreisSumErbracht plus the special services, not
            // to the discounted offer total. BerechneAlles runs this once more after BerechneOffen,
            // so PreisSumErbracht then holds the billed sum for the current fee.
            zZuZuschlag.Text = (hOAIRechnerSeite.zHozusch.GetDecimal / 100M * (Rechnungsgrundlage.rechnungsgrundlage.PreisSumErbracht + zZuBesonLei.GetDecimal)).ToString();
            // The time fee and additional services are copied as text, unchanged.
            zZuZeiHon.Text = zHoZeit.Text;
            zZuZusätzlLeist.Text = zHoZusLei.Text;

            // Subtotal, then ancillary costs on the subtotal, net, VAT on the net, and gross.
            // Example: subtotal 40000 with 5 percent gives 2000 and net 42000; 19 percent VAT then
            // gives 7980 and gross 49980.
            zZuZwiSum.Text = (zZuErbraLeist.GetDecimal + zZuZuschlag.GetDecimal + zZuZeiHon.GetDecimal + zZuBesonLei.GetDecimal + zZuZusätzlLeist.GetDecimal).ToString();
            zZuNebKosProz.Text = zHoNebe.Text;
            zZuNebKos.Text = (zZuZwiSum.GetDecimal * zZuNebKosProz.Percentage).ToString();
            zZuNetHon.Text = (zZuZwiSum.GetDecimal + zZuNebKos.GetDecimal).ToString();
            zZuMehrProz.Text = zHoMehr.Text;
            zZuMehr.Text = (zZuNetHon.GetDecimal * zZuMehrProz.Percentage).ToString();
            zZuBroHono.Text = (zZuNetHon.GetDecimal + zZuMehr.GetDecimal).ToString();
        }

        /// <summary>
        /// Fills a default split of the phase percentages that adds up to exactly 100, then
        /// recomputes only the phase amounts.
        /// </summary>
        private void CustomButton_MouseDown_1(object sender, MouseButtonEventArgs e) {
            zLeiPh1Pro.Text = 2.0M.ToString();
            zLeiPh2Pro.Text = 7.0M.ToString();
            zLeiPh3Pro.Text = 15.0M.ToString();
            zLeiPh4Pro.Text = 3.0M.ToString();
            zLeiPh5Pro.Text = 25.0M.ToString();
            zLeiPh6Pro.Text = 10.0M.ToString();
            zLeiPh7Pro.Text = 4.0M.ToString();
            zLeiPh8Pro.Text = 32.0M.ToString();
            zLeiPh9Pro.Text = 2.0M.ToString();
            SummeLeistungsphasen();
        }

        /// <summary>
        /// Discount inputs recompute the discounts, which in turn recompute the offer.
        /// </summary>
        private void ZNach1_OnTextInput(object sender, Controls.CustomTextField.TextInput e) {
            SummeNachlasse();
        }

        /// <summary>
        /// The export object is built and serialized on the calling thread inside the
        /// ThreadWithState constructor, so the file shows the values at click time. The loading
        /// screen turned on here is turned off by the thread method when it finishes.
        /// </summary>
        public void ExcelVorlageAngebot() {
            Globals.LoadingScreen(true);
            Thread thread = new Thread(new ThreadStart(new ThreadWithState(new Globals.RechnungsExcelWriteObject()).ThreadWriteTWS_Excel_Angebot));
            thread.Start();
        }
        public void ExcelVorlageRechnung() {
            Globals.LoadingScreen(true);
            Thread thread = new Thread(new ThreadStart(new ThreadWithState(new Globals.RechnungsExcelWriteObject()).ThreadWriteTWS_Excel_Rechnung));
            thread.Start();
        }

        /// <summary>
        /// Opens the export choice modally for an offer; the dialog decides what happens next.
        /// </summary>
        private void CustomButton_MouseDown_2(object sender, MouseButtonEventArgs e) {
            ExportWahl exportWahl = new ExportWahl();
            exportWahl.SetExortKind(ExportKind.Angebot);
            exportWahl.ShowDialog();
        }

        private void CustomButton_MouseDown_3(object sender, MouseButtonEventArgs e) {
            ExportWahl exportWahl = new ExportWahl();
            exportWahl.SetExortKind(ExportKind.Rechnung);
            exportWahl.ShowDialog();
        }
        /// <summary>
        /// Shows the phase window modally with the flag false. The caller continues only after it
        /// closes.
        /// </summary>
        private void SetupLPHWindow(int lph) {
            LeistungsphasenProzente lp1 = new LeistungsphasenProzente();
            lp1.SetupLPH(lph, false);
            lp1.ShowDialog();
        }

        /// <summary>
        /// The label text must hold a number as its second space-separated word, for example "Phase
        /// 3". A label without a space throws when indexing, and a non-numeric word makes int.Parse
        /// throw. After the dialog closes, the page saves and the phase data is written to the
        /// database.
        /// </summary>
        private void CustomLabel_MouseDown(object sender, MouseButtonEventArgs e) {
            Globals.LoadingScreen(true);
            string id = ((Controls.CustomLabel)sender).Text.Split(' ')[1];
            SetupLPHWindow(int.Parse(id));
            Speichere();
            DatabaseHandler.UpdateAuftragLPH(Globals.auftragSettings);
            Globals.LoadingScreen(false);
        }




        /// <summary>
        /// Holds a JSON snapshot of the export object so template placeholders can be resolved by
        /// serialized property name. The snapshot is fixed when the object is constructed, so later
        /// changes to the settings do not reach the file.
        /// </summary>
        public class ThreadWithState {
            private Globals.RechnungsExcelWriteObject excelWriteObject;
            JObject serialized = new JObject();
            /// <summary>
            /// The round trip through JsonConvert turns the object's serialized members into
            /// JObject keys, which VorlageAngebotÜbersetzung then looks up.
            /// </summary>
            public void deserDyn() {
                serialized = JObject.Parse(JsonConvert.SerializeObject(excelWriteObject));
            }

            public ThreadWithState(Globals.RechnungsExcelWriteObject text) {
                excelWriteObject = text;
                deserDyn();
            }

            public void ThreadWriteTWS_Excel_Angebot() {
                DateTime start = System.DateTime.Now;
                // The file name has minute resolution, so two offers exported within the same
                // minute target the same path.
                string ExcelFilePath = System.IO.Path.Combine(Globals.MainDir, "Profiles\\" + Globals.projektSettings.Projekt + "\\Angebot-" + System.DateTime.Now.ToString("dd-MM-yyyy-HH-mm") + ".xlsx");
                string ExcelFilePathVorlage = Globals.MainDir + @"WritingCopy.xlsx";

                int lastRow = 0, progress = 0;
                // The template is copied over a working copy each time; a failed copy is only
                // logged, and opening then uses whatever file is there.
                try { System.IO.File.Copy(System.IO.Path.Combine(Globals.MainDir, "Excel\\Vorlage_Angebot.xlsx"), ExcelFilePathVorlage, true); } catch (Exception er) { Console.WriteLine(er.Message); }
                // Starts an Excel instance through COM by ProgID. Quit is called on both the
                // normal and the caught-exception paths inside the try.
                dynamic xlApp = Activator.CreateInstance(Type.GetTypeFromProgID("Excel.Application"));
                // The third Open argument opens the workbook read-only, which is why the result
                // goes out through SaveAs to a new path and the working copy is deleted
                // afterwards.
                dynamic xlWorkbook = xlApp.Workbooks.Open(ExcelFilePathVorlage, 0, true, 5, "", "", true, XlPlatform.xlWindows, "t", false, false, 0, true, 1, 0);
                dynamic xlWorkSheet = (Worksheet)xlWorkbook.Worksheets[1];
                // Cells on the used range are relative to its top-left cell, so row 4 here is the
                // fourth row of that range, and the loop runs through its last row inclusive.
                var ws2 = xlWorkSheet.UsedRange;
                lastRow = ws2.Rows.Count;
                try {
                    progress++;

                    for (int rowCount = 4; rowCount <= ws2.Rows.Count; rowCount++) {
                        progress++;
                        var row = (ws2.Cells[rowCount, 1] as Range).EntireRow;
                        // A row's Value is a two-dimensional array; for one row, enumeration
                        // visits the columns left to right. Rows skipped by continue do not report
                        // progress.
                        if (row.Value != null) {
                            object[,] itemsMap = row.Value;
                            bool isGut = false;
                            int searchcolumnIndex = 0;
                            foreach (object r in itemsMap) {
                                searchcolumnIndex++;
                                if (searchcolumnIndex > 26) { break; } // nur bis 26 ($z ist lt Definition) suchen
                                if (r != null && r.ToString().Contains("$")) { isGut = true; break; }
                            }
                            if (!isGut) { continue; }
                        }
                        try {
                            // Only columns 1 to 8 are replaced, although the "$" search looks
                            // wider.
                            for (int columnCount = 1; columnCount < 9; columnCount++) {
                                string columnText = "";
                                if ((ws2.Cells[rowCount, columnCount] as Range).Value != null) { columnText = (ws2.Cells[rowCount, columnCount] as Range).Value.ToString(); }
                                if (columnText.StartsWith("$")) { VorlageAngebotÜbersetzung(columnText, ws2.Cells[rowCount, columnCount] as Range); }
                            }
                        }
                        catch (Exception er) { Console.WriteLine(er.Message); }
                        Globals.LoadingScreen(true, progress, lastRow);
                    }

                    xlWorkSheet.SaveAs(ExcelFilePath);
                    xlWorkbook.Close(true);
                    xlApp.Quit();
                }
                catch (Exception err) { xlApp.Quit(); Console.WriteLine(err.Message); }
                System.IO.File.Delete(ExcelFilePathVorlage);
                Globals.LoadingScreen(false);
                Console.WriteLine("Dauer Sec: " + (System.DateTime.Now - start).TotalSeconds);
            }

            /// <summary>
            /// Same flow as the offer export, but the loop stops before the last used row and the
            /// "$" search covers only the first 10 columns. Two table markers also trigger list
            /// writers.
            /// </summary>
            public void ThreadWriteTWS_Excel_Rechnung() {
                string ExcelFilePath = System.IO.Path.Combine(Globals.MainDir, "Profiles\\" + Globals.projektSettings.Projekt + "\\Rechnung-" + System.DateTime.Now.ToString("dd-MM-yyyy-HH-mm") + ".xlsx");
                string ExcelFilePathVorlage = Globals.MainDir + @"WritingCopyRechnung.xlsx";
                int lastRow = 0, progress = 0;
                try { System.IO.File.Copy(System.IO.Path.Combine(Globals.MainDir, "Excel\\Vorlage_Rechnung.xlsx"), ExcelFilePathVorlage, true); } catch (Exception er) { Console.WriteLine(er.Message); }
                dynamic xlApp = Activator.CreateInstance(Type.GetTypeFromProgID("Excel.Application"));
                dynamic xlWorkbook = xlApp.Workbooks.Open(ExcelFilePathVorlage, 0, true, 5, "", "", true, XlPlatform.xlWindows, "t", false, false, 0, true, 1, 0);
                dynamic xlWorkSheet = (Worksheet)xlWorkbook.Worksheets[1];
                var ws2 = xlWorkSheet.UsedRange;
                lastRow = ws2.Rows.Count;

                try {
                    progress++;

                    for (int rowCount = 4; rowCount < ws2.Rows.Count; rowCount++) {
                        progress++;
                        var row = (ws2.Cells[rowCount, 1] as Range).EntireRow;
                        if (row.Value != null) {
                            object[,] itemsMap = row.Value;
                            bool isGut = false;
                            int searchcolumnIndex = 0;
                            foreach (object r in itemsMap) {
                                searchcolumnIndex++;
                                if (searchcolumnIndex > 10) { break; } //das vorkommen in der ersten Spalte ist denkbar
                                if (r != null && r.ToString().Contains("$")) { isGut = true; break; }
                            }
                            if (!isGut) { continue; }
                        }
                        try {
                            for (int columnCount = 1; columnCount < 9; columnCount++) {
                                string columnText = "";
                                if ((ws2.Cells[rowCount, columnCount] as Range).Value != null) { columnText = (ws2.Cells[rowCount, columnCount] as Range).Value.ToString(); }
                                // The table writers fill consecutive rows starting at the marker
                                // row and overwrite the template cells there rather than inserting
                                // rows. The marker text still reaches the generic lookup below,
                                // which logs it as not found unless the snapshot has a key of that
                                // name.
                                if (columnText.StartsWith("$AbschlagsTabelle")) { StartAbschlagszahlungsRechnung(ws2, rowCount); }
                                if (columnText.StartsWith("$BesLeistungenTabelle")) { StartBesondereLeistungen(ws2, rowCount); }
                                if (columnText.StartsWith("$")) { VorlageAngebotÜbersetzung(columnText, ws2.Cells[rowCount, columnCount] as Range); }
                            }
                        }
                        catch (Exception err) { Console.WriteLine(err.Message); }
                        Globals.LoadingScreen(true, progress, lastRow);
                    }

                    xlWorkSheet.SaveAs(ExcelFilePath);
                    xlWorkbook.Close(true);
                    xlApp.Quit();
                }
                catch (Exception ered) { xlApp.Quit(); Console.WriteLine(ered.Message); }
                System.IO.File.Delete(ExcelFilePathVorlage);
                Globals.LoadingScreen(false);
            }
            /// <summary>
            /// Removes every "$" and uses the rest of the cell text as a key, so "$Projekt" looks
            /// up "Projekt". The cell must contain only the placeholder. A missing key makes the
            /// indexer return null, ToString throws, and the error is logged with the cell left
            /// unchanged.
            /// </summary>
            private void VorlageAngebotÜbersetzung(string encounter, Range rng) {
                try {
                    string propertyName = (encounter.Replace("$", ""));
                    rng.Value = (serialized[propertyName]).ToString();
                }catch(Exception er) { Console.WriteLine(er.Message); Console.WriteLine(encounter + " - Not found"); }
            }
            /// <summary>
            /// Writes every special service, including those with Info set, which the sum in
            /// SummeAngebot leaves out.
            /// </summary>
            private void StartBesondereLeistungen(Range range, int rowCount) {
                int _rowCount = rowCount;
                foreach (var row in Globals.auftragSettings.besondereLeistungen) {
                    ((range.Cells[_rowCount, 1] as Range)).Value = row.Nr;
                    ((range.Cells[_rowCount, 3] as Range)).Value = row.Datum;
                    ((range.Cells[_rowCount, 4] as Range)).Value = row.Beschreibung;
                    ((range.Cells[_rowCount, 8] as Range)).Value = row.Netto;
                    _rowCount++;
                }
            }
            /// <summary>
            /// Each down payment takes one row. An entry with SkontoBool adds a second row for the
            /// discount granted, so later entries shift down.
            /// </summary>
            private void StartAbschlagszahlungsRechnung(Range range, int rowCount) {
                int _rowCount = rowCount;
                foreach (var row in Globals.auftragSettings.abschlagszahlungen) {
                    ((range.Cells[_rowCount, 1] as Range)).Value = row.AZ;
                    ((range.Cells[_rowCount, 3] as Range)).Value = row.RechnungNr;
                    ((range.Cells[_rowCount, 4] as Range)).Value = row.Datum;
                    ((range.Cells[_rowCount, 6] as Range)).Value = row.Netto;
                    ((range.Cells[_rowCount, 7] as Range)).Value = row.Mehrwertsteuer;
                    ((range.Cells[_rowCount, 8] as Range)).Value = row.Brutto;
                    if (row.SkontoBool == true) {
                        _rowCount++;
                        (SetBoldAndKursiv(range.Cells[_rowCount, 3] as Range)).Value = "gewährter Skonto";
                        (SetBoldAndKursiv(range.Cells[_rowCount, 5] as Range)).Value = row.Skonto + " %";
                        // "€" and "." are stripped and the rest is parsed with the current
                        // culture, which fits text such as "1.190,00 €" under a comma-decimal
                        // culture. A brutto of 1190 gives a net of 1000 and tax of 190 with the
                        // factors below.
                        decimal brutto = decimal.Parse(row.SkontoBrutto.Replace("€", "").Replace(".", ""));
                        (SetBoldAndKursiv(range.Cells[_rowCount, 6] as Range)).Value = Globals.DecimalToMask(brutto / 1.19M, true);
                        (SetBoldAndKursiv(range.Cells[_rowCount, 7] as Range)).Value = Globals.DecimalToMask((brutto / 1.19M) * 0.19M, true);
                        (SetBoldAndKursiv(range.Cells[_rowCount, 8] as Range)).Value = Globals.DecimalToMask(brutto, true);
                    }
                    _rowCount++;
                }
            }
            private Range SetBoldAndKursiv(Range rng) {
                return rng;
            }
        }
    }
}
