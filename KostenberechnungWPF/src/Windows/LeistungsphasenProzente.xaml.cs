/*
 * Lets the user tick which sub-tasks of one phase count, and keeps that phase's percentage in step
 * with the ticks. SetupLPH has to run first. It picks the phase's panel of checkbox rows and the
 * matching list from auftragSettings, adds list entries for rows that have none, and shows the
 * total. Each checkbox change copies the box states into the list and redraws the total. It then
 * calls ResetLeistungsphasen, which writes the sum of ticked entries into that phase's percent box
 * on the HOAIRechnerSeite page and stores the list back into auftragSettings. Rows and list
 * entries are paired by position, so row i belongs to entry i.
 */
using static KostenberechnungWPF.Globals;
using KostenberechnungWPF.Controls;
using KostenberechnungWPF.Sites;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

namespace KostenberechnungWPF.Windows
{
    /// <summary>
    /// Interaktionslogik für LeistungsphasenProzente.xaml
    /// </summary>
    public partial class LeistungsphasenProzente : Window
    {
        /// <summary>
        /// Phase number set by SetupLPH. It stays 0 before that call, and ResetLeistungsphasen then
        /// writes nothing.
        /// </summary>
        private int LeiPh = 0;

        /// <summary>
        /// Panel of checkbox rows for the chosen phase. It starts as an empty panel, so when
        /// SetupLPH gets a number outside 1 to 9, every loop over its children runs zero times.
        /// </summary>
        private StackPanel lphStack = new StackPanel();

        /// <summary>
        /// Entries for the chosen phase, indexed like the rows of lphStack. Entry i holds the share
        /// and the stored tick of row i.
        /// </summary>
        public List<AuftragSettings.LeistungsphasenAufteilung> lphAuft = new List<AuftragSettings.LeistungsphasenAufteilung>();
        public LeistungsphasenProzente()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows the panel for phase LPH, binds its sub-task list and fills the checkboxes. Rows
        /// beyond the stored list get a new entry whose share is the checkbox percentage, in the
        /// same percent of the whole fee as zLeiPhnPro. With isZero every box is shown unchecked,
        /// while the stored IsChecked flags of existing entries are left as they are.
        /// </summary>
        public void SetupLPH(int LPH, bool isZero = false)
        {
            // Appends the number to whatever text the label already holds.
            this.LPHName.Text += LPH.ToString();
            LeiPh = LPH;
            // A number outside 1 to 9 leaves lphStack and lphAuft as they were, so no row is bound
            // and the total reads 0.
            switch (LPH)
            {
                case 1:
                    this.Lph1.Visibility = Visibility.Visible;
                    lphStack = this.Lph1;
                    lphAuft = auftragSettings.zLPH1Auf;
                    break;
                case 2:
                    this.Lph2.Visibility = Visibility.Visible;
                    lphStack = this.Lph2;
                    lphAuft = auftragSettings.zLPH2Auf;
                    break;
                case 3:
                    this.Lph3.Visibility = Visibility.Visible;
                    lphStack = this.Lph3;
                    lphAuft = auftragSettings.zLPH3Auf;
                    break;
                case 4:
                    this.Lph4.Visibility = Visibility.Visible;
                    lphStack = this.Lph4;
                    lphAuft = auftragSettings.zLPH4Auf;
                    break;
                case 5:
                    this.Lph5.Visibility = Visibility.Visible;
                    lphStack = this.Lph5;
                    lphAuft = auftragSettings.zLPH5Auf;
                    break;
                case 6:
                    this.Lph6.Visibility = Visibility.Visible;
                    lphStack = this.Lph6;
                    lphAuft = auftragSettings.zLPH6Auf;
                    break;
                case 7:
                    this.Lph7.Visibility = Visibility.Visible;
                    lphStack = this.Lph7;
                    lphAuft = auftragSettings.zLPH7Auf;
                    break;
                case 8:
                    this.Lph8.Visibility = Visibility.Visible;
                    lphStack = this.Lph8;
                    lphAuft = auftragSettings.zLPH8Auf;
                    break;
                case 9:
                    this.Lph9.Visibility = Visibility.Visible;
                    lphStack = this.Lph9;
                    lphAuft = auftragSettings.zLPH9Auf;
                    break;
                default:
                    break;
            }
            decimal tempProz = 0.0m;
            foreach (StackPanel sp in lphStack.Children)
            {
                // Each row is a StackPanel whose first child must be the checkbox; otherwise chk
                // is null and its next use throws.
                CustomCheckbox chk = sp.Children[0] as CustomCheckbox;

                // The row's position in the panel is also its index in lphAuft.
                int iLph = lphStack.Children.IndexOf(sp);
                // True when the list has no entry for this row yet. For example, with 3 stored
                // entries the fourth row (index 3) gets a new entry.
                if (lphAuft.Count - 1 < iLph)
                {
                    lphAuft.Add(new AuftragSettings.LeistungsphasenAufteilung()
                    {
                        IsChecked = isZero ? false : true,
                        Percent = chk.GetPercentage
                    });
                    // Newly added rows show a ticked box, and their share counts toward the shown
                    // total.
                    chk.IsChecked = true;
                    tempProz += lphAuft[iLph].Percent;
                }
                else
                {
                    chk.IsChecked = isZero ? false : lphAuft[iLph].IsChecked;
                    if (lphAuft[iLph].IsChecked)
                        tempProz += lphAuft[iLph].Percent;
                }
                // Subscribed on each SetupLPH call. From here on, every box change recomputes the
                // total through Check_OnCheckedChanged.
                chk.OnCheckedChanged += Check_OnCheckedChanged;
            }
            // With rows worth, say, 2, 3 and 5 and all entries ticked, this reads "Gesamt: 10 %".
            this.GesamtProz.Text = "Gesamt: " + tempProz.ToString() + " %";
        }

        /// <summary>
        /// Runs on any box change in the panel and walks every row rather than only the sender. It
        /// copies each box's state into its entry, sums the ticked shares, then pushes the result
        /// out through ResetLeistungsphasen. Example: with shares 2, 3 and 5 all ticked, unticking
        /// the second box makes the flags true, false, true, and both the total and the phase's
        /// percent box show 7.
        /// </summary>
        private void Check_OnCheckedChanged(object sender, CustomCheckbox.Checked e)
        {
            decimal tempProz = 0.0m;
            foreach (StackPanel sp in lphStack.Children)
            {
                CustomCheckbox chk = sp.Children[0] as CustomCheckbox;

                int iLph = lphStack.Children.IndexOf(sp);
                // Only reached for rows that SetupLPH did not cover; these are added ticked.
                if (lphAuft.Count - 1 < iLph)
                {
                    lphAuft.Add(new AuftragSettings.LeistungsphasenAufteilung()
                    {
                        IsChecked = true,
                        Percent = chk.GetPercentage
                    });
                    chk.IsChecked = true;
                    tempProz += lphAuft[iLph].Percent;
                }
                else
                {
                    // The box state overwrites the stored flag here, so flags left ticked by an
                    // isZero setup take the boxes' unticked state on the first change.
                    lphAuft[iLph].IsChecked = chk.IsChecked;
                    if (lphAuft[iLph].IsChecked)
                        tempProz += lphAuft[iLph].Percent;
                }
            }
            this.GesamtProz.Text = "Gesamt: " + tempProz.ToString() + " %";
            // Must follow the flag updates above, since it sums lphAuft rather than the boxes.
            ResetLeistungsphasen();
        }

        /// <summary>
        /// Sums the shares of ticked entries for the phase in LeiPh and puts the sum into that
        /// phase's percent box on the page held in HOAIRechnerSeite.hOAIRechnerSeite. It then
        /// assigns lphAuft back to the matching auftragSettings list. For LeiPh outside 1 to 9 it
        /// returns without writing anything.
        /// </summary>
        public void ResetLeistungsphasen()
        {
            // Sum of ticked shares; it stays 0 when no entry is ticked or the list is empty.
            decimal erg = 0;
            switch (LeiPh)
            {
                case 1:
                    foreach (var item in lphAuft)
                    {
                        if (item.IsChecked)
                            erg += item.Percent;
                    }
                    // Decimal ToString uses the current culture, so the separator shown follows
                    // the system settings.
                    HOAIRechnerSeite.hOAIRechnerSeite.zLeiPh1Pro.Text = erg.ToString();
                    auftragSettings.zLPH1Auf = lphAuft;
                    break;
                case 2:
                    foreach (var item in lphAuft)
                    {
                        if (item.IsChecked)
                            erg += item.Percent;
                    }
                    HOAIRechnerSeite.hOAIRechnerSeite.zLeiPh2Pro.Text = erg.ToString();
                    auftragSettings.zLPH2Auf = lphAuft;
                    break;
                case 3:
                    foreach (var item in lphAuft)
                    {
                        if (item.IsChecked)
                            erg += item.Percent;
                    }
                    HOAIRechnerSeite.hOAIRechnerSeite.zLeiPh3Pro.Text = erg.ToString();
                    auftragSettings.zLPH3Auf = lphAuft;
                    break;
                case 4:
                    foreach (var item in lphAuft)
                    {
                        if (item.IsChecked)
                            erg += item.Percent;
                    }
                    HOAIRechnerSeite.hOAIRechnerSeite.zLeiPh4Pro.Text = erg.ToString();
                    auftragSettings.zLPH4Auf = lphAuft;
                    break;
                case 5:
                    foreach (var item in lphAuft)
                    {
                        if (item.IsChecked)
                            erg += item.Percent;
                    }
                    HOAIRechnerSeite.hOAIRechnerSeite.zLeiPh5Pro.Text = erg.ToString();
                    auftragSettings.zLPH5Auf = lphAuft;
                    break;
                case 6:
                    foreach (var item in lphAuft)
                    {
                        if (item.IsChecked)
                            erg += item.Percent;
                    }
                    HOAIRechnerSeite.hOAIRechnerSeite.zLeiPh6Pro.Text = erg.ToString();
                    auftragSettings.zLPH6Auf = lphAuft;
                    break;
                case 7:
                    foreach (var item in lphAuft)
                    {
                        if (item.IsChecked)
                            erg += item.Percent;
                    }
                    HOAIRechnerSeite.hOAIRechnerSeite.zLeiPh7Pro.Text = erg.ToString();
                    auftragSettings.zLPH7Auf = lphAuft;
                    break;
                case 8:
                    foreach (var item in lphAuft)
                    {
                        if (item.IsChecked)
                            erg += item.Percent;
                    }
                    HOAIRechnerSeite.hOAIRechnerSeite.zLeiPh8Pro.Text = erg.ToString();
                    auftragSettings.zLPH8Auf = lphAuft;
                    break;
                case 9:
                    foreach (var item in lphAuft)
                    {
                        if (item.IsChecked)
                            erg += item.Percent;
                    }
                    HOAIRechnerSeite.hOAIRechnerSeite.zLeiPh9Pro.Text = erg.ToString();
                    auftragSettings.zLPH9Auf = lphAuft;
                    break;
                default:
                    return;
            }

        }

        /// <summary>
        /// Pushes the current sum once more before closing, so the page and settings hold the final
        /// state even when no box was changed.
        /// </summary>
        private void CustomButton_MouseDown(object sender, MouseButtonEventArgs e)
        {
            ResetLeistungsphasen();
            this.Close();
        }
    }
}
