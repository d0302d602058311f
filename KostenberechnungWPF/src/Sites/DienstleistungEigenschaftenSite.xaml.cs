/*
 * The page turns building data (floor count, basement and garage choices, area sums and per-unit
 * cost rates) into gross and net cost estimates, and splits a construction cost total into KG300
 * and KG400 amounts by percentage shares. Text-input handlers on the cost fields keep KG300, KG400
 * and the total in step with each other. aktualisieren recomputes the share sums, the derived
 * amounts and the chargeable amount. State lives in the text fields and in
 * Globals.auftragSettings: ReadSettings fills the fields from it, SpeichereEigenschaften writes
 * them back and persists them, and a positive ANRECHENBARE_KOSTEN_KONSTANT switches the page to
 * fixed values.
 */
using System;
using System.Windows.Controls;
using KostenberechnungWPF.Controls;
using System.Windows;
using System.Windows.Input;

namespace KostenberechnungWPF.Sites
{
    /// <summary>
    /// Interaktionslogik für DienstleistungEigenschaftenSite.xaml
    /// </summary>
    public partial class DienstleistungEigenschaftenSite : UserControl
    {
        /// <summary>
        /// Assigned in the constructor, so it is null until a page has been created and afterwards
        /// refers to the last instance created.
        /// </summary>
        public static DienstleistungEigenschaftenSite dienstleistungEigenschaftenSite;
        public DienstleistungEigenschaftenSite()
        {
            InitializeComponent();
            dienstleistungEigenschaftenSite = this;

            // zAusKg400 is wired to the same handler as zAusKg300 (below), so a change to either
            // recomputes the 25 percent share and the difference.
            zKostKg300.OnTextInput += ZKostKg300_TextInput;
            zKostKg400.OnTextInput += ZKostKg400_TextInput;
            zBerMittNet.OnTextInput += ZBerMittNet_TextInput;
            zAusKg300.OnTextInput += ZAusKg300_OnTextInput;
            zAusKg400.OnTextInput += ZAusKg300_OnTextInput;
            zAusAnrech.OnTextInput += ZAusAnrech_OnTextInput;

            zKostBau.OnTextInput += ZKostBau_OnTextInput;
        }

        /// <summary>
        /// Fills in the missing part when the user types a total and only one of KG300 or KG400 is
        /// set. For example, total 500000 and KG300 350000 with KG400 empty gives KG400 150000.
        /// With a KG300 share of 70, the KG400 share becomes 30.
        /// </summary>
        private void ZKostBau_OnTextInput(object sender, CustomTextField.TextInput e)
        {
            // Only input flagged as manual by CustomTextField is handled. Other writes to zKostBau
            // leave KG300 and KG400 untouched.
            if (!e.ManuelleEingabe)
                return;

            if (zKostBau.GetDecimal <= 0)
                return;

            if (zKostKg300.GetDecimal > 0 && zKostKg400.GetDecimal <= 0)
            {
                zKostKg400.Text = (zKostBau.GetDecimal - zKostKg300.GetDecimal).ToString();

                var kg400Abschnitt = "";
                // A KG300 share of zero or less falls back to 100 minus the shell (Roh) and
                // finishing (Aus) shares.
                if (zKostKg300Abschnitt.GetDecimal > 0)
                    kg400Abschnitt = (100 - zKostKg300Abschnitt.GetDecimal).ToString();
                else
                    kg400Abschnitt = (100 - (zKostKg300RohAbschnitt.GetDecimal + zKostKg300AusAbschnitt.GetDecimal)).ToString();
                zKostKg400Abschnitt.Text = kg400Abschnitt;
            }

            // Runs only in the mirrored case. The branch above leaves KG300 positive, so at most
            // one branch runs per input. The KG300 share is not adjusted here.
            if (zKostKg400.GetDecimal > 0 && zKostKg300.GetDecimal <= 0)
                zKostKg300.Text = (zKostBau.GetDecimal - zKostKg400.GetDecimal).ToString();
        }

        /// <summary>
        /// Relies on HOAIRechnerSeite.hOAIRechnerSeite being assigned when this fires.
        /// </summary>
        private void ZAusAnrech_OnTextInput(object sender, CustomTextField.TextInput e)
        {
            HOAIRechnerSeite.hOAIRechnerSeite.zZuAnreKost.Text = zAusAnrech.GetDecimal.ToString();
        }

        /// <summary>
        /// Applies the 25 percent rule: w25 is KG300 × 0.25, capped at the KG400 figure. The
        /// remainder of KG400 is then halved. Example: KG300 400000 gives w25 100000. KG400 150000
        /// does not cap it, so the difference is 50000 and zAus50 is 25000. aktualisieren later
        /// adds these to 525000. A KG300 of zero or less leaves all three fields unchanged.
        /// </summary>
        private void ZAusKg300_OnTextInput(object sender, CustomTextField.TextInput e)
        {
            if (zAusKg300.GetDecimal > 0)
            {
                var w25Decimal = zAusKg300.GetDecimal * 0.25m;
                zAusw25.Text = w25Decimal.ToString();

                // The cap compares parsed values but copies zAusKg400's text as it stands.
                if (zAusw25.GetDecimal > zAusKg400.GetDecimal)
                    zAusw25.Text = zAusKg400.Text;

                // The difference is taken from zKostKg400, not from zAusKg400.
                zAusDiff.Text = (zKostKg400.GetDecimal - zAusw25.GetDecimal).ToString();
                zAus50.Text = (zAusDiff.GetDecimal / 2).ToString();

            }
        }

        /// <summary>
        /// The net mean from Berechne becomes the construction cost total.
        /// </summary>
        private void ZBerMittNet_TextInput(object sender, CustomTextField.TextInput e)
        {
            zKostBau.Text = zBerMittNet.Text;
        }

        /// <summary>
        /// Mirrors KG400 into the allocation section. When KG300 is set but no total exists yet, it
        /// derives the total and the KG400 share and refreshes.
        /// </summary>
        private void ZKostKg400_TextInput(object sender, CustomTextField.TextInput e)
        {
            zAusKg400.Text = zKostKg400.Text;

            if (zKostKg300.GetDecimal > 0 && zKostBau.GetDecimal <= 0)
            {
                if (zKostKg400.GetDecimal > 0 && zKostKg300.GetDecimal > 0)
                    zKostBau.Text = (zKostKg400.GetDecimal + zKostKg300.GetDecimal).ToString();

                zKostKg400Abschnitt.Text = (100 - (zKostKg300RohAbschnitt.GetDecimal + zKostKg300AusAbschnitt.GetDecimal)).ToString();
                aktualisieren();
            }
            // Whenever both parts are positive and their sum differs from the total, the sum wins.
            // For example, 300000 + 200000 against a total of 450000 resets the total to 500000.
            if (zKostKg400.GetDecimal > 0 && zKostKg300.GetDecimal > 0 && zKostKg300.GetDecimal + zKostKg400.GetDecimal != zKostBau.GetDecimal)
                zKostBau.Text = (zKostKg400.GetDecimal + zKostKg300.GetDecimal).ToString();
        }

        /// <summary>
        /// Mirrors KG300 into the allocation section. When neither KG400 nor a total is set, it
        /// recomputes the KG400 share and refreshes.
        /// </summary>
        private void ZKostKg300_TextInput(object sender, CustomTextField.TextInput e)
        {
            zAusKg300.Text = zKostKg300.Text;
            if (zKostKg400.GetDecimal <= 0 && zKostBau.GetDecimal <= 0)
            {
                if (zKostKg400.GetDecimal > 0 && zKostKg300.GetDecimal > 0)
                    zKostBau.Text = (zKostKg400.GetDecimal + zKostKg300.GetDecimal).ToString();

                zKostKg400Abschnitt.Text = (100 - (zKostKg300RohAbschnitt.GetDecimal + zKostKg300AusAbschnitt.GetDecimal)).ToString();
                aktualisieren();
            }
            // Same rule as in the KG400 handler: the sum of both positive parts overrides a
            // differing total.
            if (zKostKg400.GetDecimal > 0 && zKostKg300.GetDecimal > 0 && zKostKg300.GetDecimal + zKostKg400.GetDecimal != zKostBau.GetDecimal)
                zKostBau.Text = (zKostKg400.GetDecimal + zKostKg300.GetDecimal).ToString();
        }

        /// <summary>
        /// The work is queued on the dispatcher with BeginInvoke, so the fields are filled after
        /// this method returns.
        /// </summary>
        public void ReadSettings()
        {
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                // In constant mode only the chargeable amount, KG300 and KG400 are loaded and the
                // HOAI page reloads. All other fields keep their previous content.
                if (Globals.auftragSettings.ANRECHENBARE_KOSTEN_KONSTANT > 0.0m)
                {
                    zAusAnrech.Text = Globals.DecimalToMask(Globals.auftragSettings.ANRECHENBARE_KOSTEN_KONSTANT, true);
                    zKostKg300.Text = Globals.DecimalToMask(Globals.auftragSettings.KG300_KONSTANT, true);
                    zKostKg400.Text = Globals.DecimalToMask(Globals.auftragSettings.KG400_KONSTANT, true);
                    HOAIRechnerSeite.hOAIRechnerSeite.ReadSettings();
                    return;
                }

                zGeschossAnz.Text = Globals.auftragSettings.Geschosse.ToString();
                zGeschossUntJa.IsChecked = Globals.auftragSettings.Untergeschoss;
                zGeschossUntNe.IsChecked = !Globals.auftragSettings.Untergeschoss;
                zGeschossTiefJa.IsChecked = Globals.auftragSettings.Tiefgarage;
                zGeschossTiefNe.IsChecked = !Globals.auftragSettings.Tiefgarage;

                zSumRaInh.Text = Globals.auftragSettings.SummeBruttoRaum.ToString();
                zSumGeFl.Text = Globals.auftragSettings.SummeBruttoGeschoss.ToString();
                zSumNutz.Text = Globals.auftragSettings.SummeNutztungsfläche.ToString();
                zSumWohn.Text = Globals.auftragSettings.SummeWohnfläche.ToString();

                zKennzBri.Text = Globals.auftragSettings.BRI.ToString();
                zKennzBgf.Text = Globals.auftragSettings.BGF.ToString();
                zKennzNuf.Text = Globals.auftragSettings.NUF.ToString();
                zKennzNeWf.Text = Globals.auftragSettings.NW_WF.ToString();

                zBerMittNet.Text = Globals.auftragSettings.zBerMittNet.ToString();

                // Saved KG amounts are restored only when no net mean was stored. With a mean,
                // aktualisieren derives them from the total and the shares.
                if (Globals.auftragSettings.zBerMittNet <= 0 && Globals.auftragSettings.zKg300 > 0)
                {
                    zKostKg300.Text = Globals.auftragSettings.zKg300.ToString();
                    zKostKg400.Text = Globals.auftragSettings.zKg400.ToString();
                    zKostKg400Abschnitt.Text = (100 - (zKostKg300RohAbschnitt.GetDecimal + zKostKg300AusAbschnitt.GetDecimal)).ToString();
                }

                // The stored shares are applied after the KG amounts, so the stored KG400 share
                // replaces the one computed just above.
                zKostKg300AusAbschnitt.Text = Globals.auftragSettings.Kg300AusPerc.ToString();
                zKostKg300RohAbschnitt.Text = Globals.auftragSettings.Kg300RohPerc.ToString();
                zKostKg400Abschnitt.Text = Globals.auftragSettings.Kg400Perc.ToString();

                // The total is only restored from a positive mean, because zKostBau itself is not
                // among the saved settings.
                if (zBerMittNet.GetDecimal > 0)
                    zKostBau.Text = zBerMittNet.Text;

                aktualisieren();

            }));

        }

        #region Berechne
        private void BtnBerechnen(object sender, MouseButtonEventArgs e)
        {
            // No calculation runs while the project name is empty. Projekt must not be null here.
            if (Globals.projektSettings.Projekt.Length < 1)
                return;

            Berechne();
        }
        /// <summary>
        /// Each gross figure is quantity × rate, and the mean covers only the positive results.
        /// Example: BRI 2000 × 400 = 800000 and BGF 600 × 1500 = 900000, with the other two at
        /// zero, give a mean of 850000. With BPI saved at 120 current and 100 quarterly, the
        /// surcharge is 20 percent, giving 1020000 gross and about 857142.86 net after division by
        /// 1.19.
        /// </summary>
        public void Berechne()
        {
            zBerBriBru.Text = (zSumRaInh.GetDecimal * zKennzBri.GetDecimal).ToString();
            zBerBgfBru.Text = (zSumGeFl.GetDecimal * zKennzBgf.GetDecimal).ToString();
            zBerNufBru.Text = (zSumNutz.GetDecimal * zKennzNuf.GetDecimal).ToString();
            zBerNeWfBru.Text = (zSumWohn.GetDecimal * zKennzNeWf.GetDecimal).ToString();

            var decBRI = zBerBriBru.GetDecimal;
            var decBGF = zBerBgfBru.GetDecimal;
            var decNUF = zBerNufBru.GetDecimal;
            var decNWWF = zBerNeWfBru.GetDecimal;

            var positiveCount = 0;
            var mittel = decimal.Zero;

            if (decBRI > 0)
            {
                mittel += decBRI;
                positiveCount++;
            }
            if (decBGF > 0)
            {
                mittel += decBGF;
                positiveCount++;
            }
            if (decNUF > 0)
            {
                mittel += decNUF;
                positiveCount++;
            }
            if (decNWWF > 0)
            {
                mittel += decNWWF;
                positiveCount++;
            }

            // With no positive gross figure, the method stops before the mean, the net values, the
            // refresh and the save. The gross fields written above keep their new values.
            if (positiveCount <= 0)
            {
                return;
            }

            zBerMittelBru.Text = (mittel / positiveCount).ToString();
            if (Globals.projektSettings.BPISave)
            {
                // bpi is the percentage change of the current index against the quarter index. A
                // BPI_Quartal of zero makes this decimal division throw DivideByZeroException.
                var bpi = (Globals.projektSettings.BPI_Aktuell / Globals.projektSettings.BPI_Quartal - 1) * 100;

                var ret = mittel / positiveCount;
                ret += ret * bpi / 100;
                zBerMittelBru.Text = ret.ToString();
            }
            // Net fields are updated only for positive gross values. Otherwise they keep their
            // earlier text.
            if (zBerBriBru.GetDecimal > 0)
                zBerBriNet.Text = (zBerBriBru.GetDecimal / new decimal(1.19)).ToString();
            if (zBerBgfBru.GetDecimal > 0)
                zBerBgfNet.Text = (zBerBgfBru.GetDecimal / new decimal(1.19)).ToString();
            if (zBerNufBru.GetDecimal > 0)
                zBerNufNet.Text = (zBerNufBru.GetDecimal / new decimal(1.19)).ToString();
            if (zBerNeWfBru.GetDecimal > 0)
                zBerNeWfNet.Text = (zBerNeWfBru.GetDecimal / new decimal(1.19)).ToString();

            if (zBerMittelBru.GetDecimal > 0)
                zBerMittNet.Text = (zBerMittelBru.GetDecimal / new decimal(1.19)).ToString();

            aktualisieren();

            SpeichereEigenschaften();
        }

        /// <summary>
        /// Copies the page fields into auftragSettings. With saveProj false, the project file is
        /// not written, but the profile settings are always written, including BPISave copied from
        /// the project settings.
        /// </summary>
        public void SpeichereEigenschaften(bool saveProj = true)
        {
            // The cast truncates any fractional floor count.
            Globals.auftragSettings.Geschosse = (int)zGeschossAnz.GetDecimal;
            Globals.auftragSettings.Untergeschoss = zGeschossUntJa.IsChecked;
            Globals.auftragSettings.Tiefgarage = zGeschossTiefJa.IsChecked;

            Globals.auftragSettings.SummeBruttoRaum = zSumRaInh.GetDecimal;
            Globals.auftragSettings.SummeBruttoGeschoss = zSumGeFl.GetDecimal;
            Globals.auftragSettings.SummeNutztungsfläche = zSumNutz.GetDecimal;
            Globals.auftragSettings.SummeWohnfläche = zSumWohn.GetDecimal;

            Globals.auftragSettings.BRI = zKennzBri.GetDecimal;
            Globals.auftragSettings.BGF = zKennzBgf.GetDecimal;
            Globals.auftragSettings.NUF = zKennzNuf.GetDecimal;
            Globals.auftragSettings.NW_WF = zKennzNeWf.GetDecimal;

            Globals.auftragSettings.zBerMittNet = zBerMittNet.GetDecimal;
            Globals.auftragSettings.Kg300AusPerc = zKostKg300AusAbschnitt.GetDecimal;
            Globals.auftragSettings.Kg300RohPerc = zKostKg300RohAbschnitt.GetDecimal;
            Globals.auftragSettings.Kg400Perc = zKostKg400Abschnitt.GetDecimal;

            if (saveProj)
                Globals.auftragSettings.WriteDownSettings(Globals.projektSettings.Projekt);

            Globals.profileSettings.BPISave = Globals.projektSettings.BPISave;
            Globals.profileSettings.WriteDownSettings();
        }
        #endregion

        #region Eigenschaften
        /// <summary>
        /// Yes and No behave as a pair: checking one clears the other. Unchecking does not check
        /// the other, so both can end up unchecked.
        /// </summary>
        private void ZGeschossUntJa_OnCheckedChanged(object sender, CustomCheckbox.Checked e)
        {
            if (e.IsChecked && zGeschossUntNe.IsChecked)
                zGeschossUntNe.IsChecked = false;
        }

        private void ZGeschossUntNe_OnCheckedChanged(object sender, CustomCheckbox.Checked e)
        {
            if (e.IsChecked && zGeschossUntJa.IsChecked)
                zGeschossUntJa.IsChecked = false;
        }

        private void ZGeschossTiefJa_OnCheckedChanged(object sender, CustomCheckbox.Checked e)
        {
            if (e.IsChecked && zGeschossTiefNe.IsChecked)
                zGeschossTiefNe.IsChecked = false;
        }

        private void ZGeschossTiefNe_OnCheckedChanged(object sender, CustomCheckbox.Checked e)
        {
            if (e.IsChecked && zGeschossTiefJa.IsChecked)
                zGeschossTiefJa.IsChecked = false;
        }
        #endregion

        #region Kosten

        /// <summary>
        /// The KG300 share is shell plus finishing, and the overall share is KG300 plus KG400. It
        /// must equal exactly 100, otherwise both fields are flagged and nothing else is updated.
        /// Example: 40 + 30 + 30 passes, while 40 + 30 + 25 stops here.
        /// </summary>
        private void aktualisieren()
        {
            zKostKg300Abschnitt.Text = (zKostKg300RohAbschnitt.GetDecimal + zKostKg300AusAbschnitt.GetDecimal).ToString();

            zKostAbschnitt.Text = (zKostKg300Abschnitt.GetDecimal + zKostKg400Abschnitt.GetDecimal).ToString();
            zKostAbschnitt.IsError = zKostAbschnitt.GetDecimal != 100;
            zKostBau.IsError = zKostAbschnitt.GetDecimal != 100;

            if (zKostAbschnitt.IsError)
                return;

            // Without a constant, the total is split by each share's Percentage, but only when a
            // net mean exists. Manually entered KG amounts stay as typed. In constant mode the
            // fixed amounts replace them.
            if (Globals.auftragSettings.ANRECHENBARE_KOSTEN_KONSTANT <= 0.0m)
            {
                if (zBerMittNet.GetDecimal > 0)
                {
                    zKostKg300.Text = (zKostBau.GetDecimal * zKostKg300Abschnitt.Percentage).ToString();
                    zKostKg400.Text = (zKostBau.GetDecimal * zKostKg400Abschnitt.Percentage).ToString();
                }
            }
            else
            {
                zKostKg300.Text = Globals.auftragSettings.KG300_KONSTANT.ToString();
                zKostKg400.Text = Globals.auftragSettings.KG400_KONSTANT.ToString();
            }

            // The shell and finishing amounts are always derived from the total, even in constant
            // mode.
            zKostKg300Roh.Text = (zKostBau.GetDecimal * zKostKg300RohAbschnitt.Percentage).ToString();
            zKostKg300Aus.Text = (zKostBau.GetDecimal * zKostKg300AusAbschnitt.Percentage).ToString();

            // Chargeable amount is w25 + zAus50 + KG300, and construction cost is KG300 + KG400,
            // using whatever the allocation fields hold at this moment.
            zAusAnrech.Text = (zAusw25.GetDecimal + zAus50.GetDecimal + zAusKg300.GetDecimal).ToString();
            zAusBauko.Text = (zAusKg300.GetDecimal + zAusKg400.GetDecimal).ToString();

            // Manual splits, with no mean but a positive total, are copied into the settings and
            // persisted. Each such refresh writes the project and profile files.
            if (zBerMittNet.GetDecimal <= 0 && zKostBau.GetDecimal > 0)
            {
                Globals.auftragSettings.zKg300 = zKostKg300.GetDecimal;
                Globals.auftragSettings.zKg400 = zKostKg400.GetDecimal;
                Globals.auftragSettings.Kg300RohPerc = zKostKg300RohAbschnitt.GetDecimal;
                Globals.auftragSettings.Kg300AusPerc = zKostKg300AusAbschnitt.GetDecimal;
                Globals.auftragSettings.Kg400Perc = zKostKg400Abschnitt.GetDecimal;

                SpeichereEigenschaften();
            }

            // Total cost sums cost groups 100 through 700 from the allocation section.
            zAusGesaKo.Text = (zAusKg100.GetDecimal + zAusKg200.GetDecimal + zAusKg300.GetDecimal + zAusKg400.GetDecimal + zAusKg500.GetDecimal + zAusKg600.GetDecimal + zAusKg700.GetDecimal).ToString();
        }

        private void BtnKostenGruppenAktualisieren(object sender, MouseButtonEventArgs e)
        {
            aktualisieren();
        }

        /// <summary>
        /// Freezes the current chargeable amount, KG300 and KG400 as constants. Confirmation is
        /// asked only when a net mean exists, since the mean is ignored from then on. The HOAI page
        /// then reloads from the saved settings.
        /// </summary>
        private void CustomButton_MouseDown(object sender, MouseButtonEventArgs e)
        {
            var kons = zAusAnrech.GetDecimal;

            if (zBerMittNet.GetDecimal != 0.0m)
                if (MessageBox.Show("Bei dem Speichern der Anrechenbaren Kosten wird der Mittelwert und die BKI Kennzahlen nicht mehr berücksichtigt!", "Konstante Speichern", MessageBoxButton.OKCancel) != MessageBoxResult.OK)
                    return;

            Globals.auftragSettings.ANRECHENBARE_KOSTEN_KONSTANT = kons;
            Globals.auftragSettings.KG300_KONSTANT = zKostKg300.GetDecimal;
            Globals.auftragSettings.KG400_KONSTANT = zKostKg400.GetDecimal;
            Globals.auftragSettings.WriteDownSettings(Globals.projektSettings.Projekt);
            HOAIRechnerSeite.hOAIRechnerSeite.ReadSettings();
        }

        /// <summary>
        /// Clearing all three constants to zero returns the page to normal mode. Berechne then
        /// reruns without the project-name check that the calculate button applies.
        /// </summary>
        private void CustomButton_MouseDown_1(object sender, MouseButtonEventArgs e)
        {
            if (MessageBox.Show("Löschen der Konstante bedeutet die normale Rechnung mit allen BKI Kennzahlen.", "Konstante Löschen", MessageBoxButton.OKCancel) != MessageBoxResult.OK)
                return;

            Globals.auftragSettings.ANRECHENBARE_KOSTEN_KONSTANT = 0.0m;
            Globals.auftragSettings.KG300_KONSTANT = 0.0m;
            Globals.auftragSettings.KG400_KONSTANT = 0.0m;
            Globals.auftragSettings.WriteDownSettings(Globals.projektSettings.Projekt);
            Berechne();
        }

        private void CustomButton_Loaded(object sender, RoutedEventArgs e)
        {

        }
        #endregion
    }
}
