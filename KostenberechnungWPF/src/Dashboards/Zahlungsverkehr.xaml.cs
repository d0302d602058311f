/*
 * Runs the payments dashboard, where planned incoming or outgoing payments for the company
 * selected in the calendar are entered, edited, deleted and listed. Payments are kept in
 * Globals.ListeZahlungen as groups: each group holds a start date string and a company, and its
 * zahlungen list holds the individual entries. Calendar events drive the list: picking a day calls
 * ShowZahlungen, and picking a month calls ShowZahlungenMonth. Both rebuild itemsZahlungsverkehr
 * through ShowZahlungsobj, which wires each row's edit and delete buttons back to handlers in this
 * class. Every change is saved with WriteDownSettings, then InitKalender runs and the day view is
 * rebuilt.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

namespace KostenberechnungWPF.Dashboards
{
    /// <summary>
    /// Interaktionslogik für Zahlungsverkehr.xaml
    /// </summary>
    public partial class Zahlungsverkehr : UserControl
    {
        /// <summary>
        /// Holds the most recently constructed dashboard. The initializer runs the constructor, and
        /// each later constructor, including the one XAML creates, overwrites the field with its
        /// own instance.
        /// </summary>
        public static Zahlungsverkehr zahlungsverkehr = new Zahlungsverkehr();
        /// <summary>
        /// Direction shown in the day view: false lists outgoing entries (Ausgaben) and true lists
        /// incoming ones (Einnahmen). The button handler toggles it, and ShowZahlungen filters on
        /// it.
        /// </summary>
        bool Eingang = false;

        public Zahlungsverkehr()
        {
            InitializeComponent();

            zahlungsverkehr = this;
            // The position of each entry is its numeric interval. The save handler casts
            // SelectedIndex to ZahlungObjektIntervall and the edit handler casts back, so this
            // order must stay aligned with the enum values. Index 6 is "Bis Stichtag" and index 7
            // is "Einmalig".
            cbxRhythmus.Items.Add("Täglich");
            cbxRhythmus.Items.Add("Monatlich");
            cbxRhythmus.Items.Add("Alle 2 Monate");
            cbxRhythmus.Items.Add("Vierteljährlich");
            cbxRhythmus.Items.Add("Halbjährlich");
            cbxRhythmus.Items.Add("Jährlich");
            cbxRhythmus.Items.Add("Bis Stichtag");
            cbxRhythmus.Items.Add("Einmalig");
            // The calendar is the only source of refreshes from navigation: a single day fills the
            // date field and lists that day, and a whole month lists that month.
            Kalender.OnDateSelectionChanged += Kalender_OnDateSelectionChanged;
            Kalender.OnMonthSelectedChanged += Kalender_OnMonthSelectedChanged;
        }

        private void Kalender_OnMonthSelectedChanged(object sender, Controls.CustomZahlungsKalender.NewMonthSelected e)
        {
            // Kind selects the direction; ShowZahlungenMonth treats 2 as incoming.
            ShowZahlungenMonth(e.Month, e.Kind);
        }

        private void Kalender_OnDateSelectionChanged(object sender, Controls.CustomZahlungsKalender.NewDateSelected e)
        {
            // The picked day is written as dd.MM.yyyy, the format the save handler expects and
            // groups payments by.
            txDatum.Text = e.newDate.ToString("dd.MM.yyyy");
            ShowZahlungen(e.newDate);
        }

        /// <summary>
        /// Flips between planned income and planned expenses. The calendar gets the new flag before
        /// InitKalender so it rebuilds for that direction, and the caption and header always name
        /// the view you can switch to next.
        /// </summary>
        private void CustomButton_MouseDown(object sender, MouseButtonEventArgs e)
        {
            this.Eingang = !this.Eingang;
            Kalender.GeldEingang = this.Eingang;
            Kalender.InitKalender();

            if (this.Eingang)
            {
                btChangeZ.Text = "Zu Geplante Ausgaben wechseln";                
                canvChangeZ.CanvasHeader = "Geplante Einnahmen";
            }
            else
            {
                btChangeZ.Text = "Zu Geplante Einnahmen wechseln";
                canvChangeZ.CanvasHeader = "Geplante Ausgaben";
            }
        }


        /// <summary>
        /// Saves the form as a payment entry. Validation returns early with a message box, so
        /// nothing is stored unless every check passes. In edit mode the selected entry is updated
        /// in place; otherwise a new entry goes into the group for the entered date.
        /// </summary>
        private void CustomButton_MouseDown_1(object sender, MouseButtonEventArgs e)
        {
            bool edit = false;
            Globals.ZahlungListObjekt listobj = null;
            // A Tag set by Btn_edit_MouseDown marks edit mode and carries the entry being changed;
            // btnHinzu and btnback clear it again.
            if (txBezeichnung.Tag != null)
            {
                edit = true;

                listobj = (Globals.ZahlungListObjekt)txBezeichnung.Tag;
            }

            string bez = txBezeichnung.Text;
            decimal val = txBetrag.GetDecimal;
            string datum = txDatum.Text;
            string stichtag = txDatum_Copy.Text;
            int intervall = cbxRhythmus.SelectedIndex;
            bool eingang = (bool)chxEingang.IsChecked ? true : false;


            // Exactly one of the two direction boxes must be ticked. The first check rejects both,
            // the next rejects neither.
            if(chxAusgang.IsChecked && chxEingang.IsChecked)
            {
                MessageBox.Show("Ein Zahlungstransfer kann entweder Eingang oder Ausgang sein, nicht beides.");
                return;
            }

            if(!chxAusgang.IsChecked && !chxEingang.IsChecked)
            {
                MessageBox.Show("Ein Zahlungstransfer muss Eingang oder Ausgang sein!");
                return;
            }


            // Needs a name of at least 3 characters, an amount above zero and a date of exactly 10
            // characters, e.g. "08.11.2023".
            if(bez.Length < 3 || val <= 0 || datum.Length != 10)
            {
                MessageBox.Show("Alle Felder müssen eine Eingabe besitzen!");
                return;
            }

            // Index 6 is "Bis Stichtag", which needs a full 10-character end date.
            if(intervall == 6 && stichtag.Length != 10)
            {
                MessageBox.Show("Bei einem Stichtag ist das End-Datum entscheidend. Beispiel: 08.11.2023");
                return;
            }

            // With nothing selected, SelectedIndex is -1, and the entry is stored as index 7,
            // "Einmalig".
            if(intervall < 0)
            {
                intervall = 7;
            }            

            try
            {
                // Parsed only to reject dates that don't parse under the current culture; the
                // result is discarded and the raw string is stored.
                DateTime dt_date = DateTime.Parse(datum);                
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex.Message);
                MessageBox.Show("Das eingegebene Datum entspricht nicht dem Muster -> 'tt.mm.jjjj'");
                return;
            }



            // An empty end date is allowed and skips this check. A non-empty one must parse,
            // although its length was only enforced for index 6.
            if (stichtag.Length > 0)
            {
                try
                {
                    DateTime dt_date_end = DateTime.Parse(stichtag);

                }
                catch (Exception ex)
                {
                    System.Console.WriteLine(ex.Message);
                    MessageBox.Show("Das eingegebene Ende-Datum entspricht nicht dem Muster -> 'tt.mm.jjjj'");
                    return;
                }
            }


            // Groups match on the exact date string and the calendar's current company, so all
            // entries on one day for one company share a group.
            Globals.ZahlungObjekt zahlung = Globals.ListeZahlungen.Find(x => x.date == datum && x.Firma == Kalender.GetCurrentFirmaSelected());

           

            // No group exists yet for this date and company, so one is created and registered
            // before the entry is attached.
            if(zahlung == null)
            {
                zahlung = new Globals.ZahlungObjekt();
                zahlung.Firma = Kalender.GetCurrentFirmaSelected();
       
                zahlung.date = datum;
                zahlung.zahlungen = new List<Globals.ZahlungListObjekt>();
                Globals.ListeZahlungen.Add(zahlung);
            }


                // Built on every save but only added in the non-edit branch.
                Globals.ZahlungListObjekt zahlungsobj = new Globals.ZahlungListObjekt();
            zahlungsobj.Val = val;
            zahlungsobj.Name = bez;
            zahlungsobj.Eingang = eingang;
            zahlungsobj.intervall = (Globals.ZahlungObjektIntervall)intervall;
            zahlungsobj.dateEnd = stichtag;


            // The entry keeps the group it already belongs to: the group is looked up by
            // reference, and only name, amount, direction, interval and end date change, so the
            // date field does not move it.
            if (edit)
            {
                zahlung = Globals.ListeZahlungen.Find(x => x.zahlungen.Find(y => y == listobj) != null);

                listobj.Val = val;
                listobj.Name = bez;
                listobj.Eingang = eingang;
                listobj.intervall = (Globals.ZahlungObjektIntervall)intervall;
                listobj.dateEnd = stichtag;


                zahlung.zahlungen[zahlung.zahlungen.IndexOf(listobj)] = listobj;
                txBezeichnung.Tag = null;
            }
            else
            {
                zahlung.zahlungen.Add(zahlungsobj);
            }


            // Persist first, then redraw the calendar and the day list so both show the stored
            // state.
            Globals.ZahlungObjekt.WriteDownSettings();
            Kalender.InitKalender();
            ShowZahlungen(Kalender.currentDate);

            // The form is reset for the next entry, and the date defaults back to the calendar's
            // current day.
            chxAusgang.IsChecked = false;
            chxEingang.IsChecked = false;
            cbxRhythmus.SelectedIndex = -1;
            txBezeichnung.Text = "";
            txBetrag.Text = "0";
            txDatum.Text = Kalender.currentDate.ToString("dd.MM.yyyy");
            txDatum_Copy.Text = "";


        }

        /// <summary>
        /// Opens the entry form in add mode; clearing the Tag ensures the next save creates a new
        /// entry even after an edit was started.
        /// </summary>
        private void btnHinzu_MouseDown(object sender, MouseButtonEventArgs e)
        {
            btnHinzu.Visibility = Visibility.Collapsed;
            btnback.Visibility = Visibility.Visible;

            bordAuswahl.Visibility = Visibility.Collapsed;
            bordHinzufügen.Visibility = Visibility.Visible;

            btnEdit.Visibility = Visibility.Collapsed;
            btnAdd.Visibility = Visibility.Visible;
            txBezeichnung.Tag = null;
        }

        /// <summary>
        /// Returns to the selection panel and leaves edit mode, so a stale Tag can't turn a later
        /// save into an edit.
        /// </summary>
        private void btnback_MouseDown(object sender, MouseButtonEventArgs e)
        {
            btnHinzu.Visibility = Visibility.Visible;
            btnback.Visibility = Visibility.Collapsed;

            bordAuswahl.Visibility = Visibility.Visible;
            bordHinzufügen.Visibility = Visibility.Collapsed;

            btnEdit.Visibility = Visibility.Collapsed;
            btnAdd.Visibility = Visibility.Visible;
            txBezeichnung.Tag = null;
        }



        /// <summary>
        /// Lists the entries due on currentdate for the selected company and the direction in
        /// Eingang. Groups that start after currentdate are skipped. Each entry is then sent
        /// through the branch for its interval, and each branch ends with continue so only one
        /// applies. DateTime.Parse throws if a stored date string does not parse.
        /// </summary>
        private void ShowZahlungen(DateTime currentdate)
        {
            itemsZahlungsverkehr.Children.Clear();
            foreach (var item in Globals.ListeZahlungen.FindAll(x => x.Firma == Kalender.GetCurrentFirmaSelected()))
            {
                DateTime zahldate = DateTime.Parse(item.date);
                if (zahldate > currentdate)
                    continue;

                

                foreach (var obj in item.zahlungen)
                {
                    if (obj.Eingang != Eingang)
                        continue;

                    // A Stichtag entry is listed only on the day equal to its end date. One with
                    // an empty end date matches no branch below and is not listed.
                    if (obj.dateEnd.Length > 0 && obj.intervall == Globals.ZahlungObjektIntervall.stichtag)
                    {
                        DateTime zahldateEnd = DateTime.Parse(obj.dateEnd);
                        if (zahldateEnd != currentdate)
                            continue;

                        ShowZahlungsobj(obj, item);
                        continue;
                    }



                    // Daily entries appear on every day from the group date through the end date
                    // inclusive, or without limit when no end date is stored.
                    if (obj.intervall == Globals.ZahlungObjektIntervall.täglich)
                    {
                        if (obj.dateEnd.Length > 0)
                        {
                            DateTime zahldateEnd = DateTime.Parse(obj.dateEnd);
                            if (zahldateEnd >= currentdate)
                                ShowZahlungsobj(obj, item);
                        }
                        else
                            ShowZahlungsobj(obj, item);

                        continue;
                    }
                    

                    if (obj.intervall == Globals.ZahlungObjektIntervall.monatlich)
                    {
                        // Whether the day qualifies is left to Globals.IsMonthlyDate, given the
                        // start moved one period ahead. AddMonths clamps to the month's last day,
                        // e.g. 31.01.2024 becomes 29.02.2024. The end date, when set, must be on
                        // or after currentdate.
                        if (Globals.IsMonthlyDate(zahldate.AddMonths(1), currentdate))
                        {
                            if (obj.dateEnd.Length > 0)
                            {
                                DateTime zahldateEnd = DateTime.Parse(obj.dateEnd);
                                if (zahldateEnd >= currentdate)
                                    ShowZahlungsobj(obj, item);
                            }
                            else
                                ShowZahlungsobj(obj, item);
                        }

                        continue;
                    }


                    if (obj.intervall == Globals.ZahlungObjektIntervall.alle_2_monate)
                    {
                        // Same pattern as the monthly branch with a two-month step, decided by
                        // Globals.Is2MonthlyDate.
                        if (Globals.Is2MonthlyDate(zahldate.AddMonths(2), currentdate))
                        {
                            if (obj.dateEnd.Length > 0)
                            {
                                DateTime zahldateEnd = DateTime.Parse(obj.dateEnd);
                                if (zahldateEnd >= currentdate)
                                    ShowZahlungsobj(obj, item);
                            }
                            else
                                ShowZahlungsobj(obj, item);
                        }

                        continue;
                    }



                    if (obj.intervall == Globals.ZahlungObjektIntervall.vierteljährlich)
                    {
                        // Three-month step, decided by Globals.Is3MonthlyDate; the end date limits
                        // it as above.
                        if (Globals.Is3MonthlyDate(zahldate.AddMonths(3), currentdate))
                        {
                            if (obj.dateEnd.Length > 0)
                            {
                                DateTime zahldateEnd = DateTime.Parse(obj.dateEnd);
                                if (zahldateEnd >= currentdate)
                                    ShowZahlungsobj(obj, item);
                            }
                            else
                                ShowZahlungsobj(obj, item);
                        }

                        continue;
                    }



                    if (obj.intervall == Globals.ZahlungObjektIntervall.halbjährlich)
                    {
                        // Six-month step, decided by Globals.Is6MonthlyDate; the end date limits
                        // it as above.
                        if (Globals.Is6MonthlyDate(zahldate.AddMonths(6), currentdate))
                        {
                            if (obj.dateEnd.Length > 0)
                            {
                                DateTime zahldateEnd = DateTime.Parse(obj.dateEnd);
                                if (zahldateEnd >= currentdate)
                                    ShowZahlungsobj(obj, item);
                            }
                            else
                                ShowZahlungsobj(obj, item);
                        }

                        continue;
                    }



                    if (obj.intervall == Globals.ZahlungObjektIntervall.jährlich)
                    {
                        // Twelve-month step, decided by Globals.IsAnnualDate; the end date limits
                        // it as above.
                        if (Globals.IsAnnualDate(zahldate.AddMonths(12), currentdate))
                        {
                            if (obj.dateEnd.Length > 0)
                            {
                                DateTime zahldateEnd = DateTime.Parse(obj.dateEnd);
                                if (zahldateEnd >= currentdate)
                                    ShowZahlungsobj(obj, item);
                            }
                            else
                                ShowZahlungsobj(obj, item);
                        }

                        continue;
                    }


                    if (obj.intervall == Globals.ZahlungObjektIntervall.einmalig)
                    {
                        // A one-off entry is shown only when Globals.IsCurrentDate accepts the
                        // group date against currentdate.
                        if (Globals.IsCurrentDate(zahldate, currentdate))
                            ShowZahlungsobj(obj, item);

                        continue;
                    }
                }
            }
        }


        /// <summary>
        /// Lists a whole month, numbered mon, in the calendar's current year. Unlike the day view,
        /// it takes the direction from kind, not from the Eingang field, and it tests each interval
        /// against the month instead of a single day.
        /// </summary>
        private void ShowZahlungenMonth(int mon, int kind)
        {
            // Kind 2 means incoming; any other value shows outgoing entries.
            bool eingang = kind == 2 ? true : false;

            itemsZahlungsverkehr.Children.Clear();
            foreach (var item in Globals.ListeZahlungen.FindAll(x => x.Firma == Kalender.GetCurrentFirmaSelected()))
            {
                foreach (var obj in item.zahlungen)
                {                                        
                    if (obj.Eingang != eingang)
                        continue;

                    DateTime zahldate = DateTime.Parse(item.date);

                    // sameMonthDate is the last day of the month viewed, built as a dd.MM.yyyy
                    // string and parsed with the current culture; e.g. mon 2 in 2024 gives
                    // "29.02.2024".
                    string lastDay = DateTime.DaysInMonth(Kalender.currentDate.Year, mon).ToString();
                    DateTime sameMonthDate = DateTime.Parse(lastDay + "." +
                        (mon < 10 ? "0" + mon.ToString() : mon.ToString()) + "." +
                        Kalender.currentDate.Year.ToString());

                    // A group is skipped when it starts after month mon of the calendar's year.
                    if (zahldate.Year > Kalender.currentDate.Year || (zahldate.Month > mon && zahldate.Year == Kalender.currentDate.Year))
                        continue;


                    // A Stichtag entry is listed when Globals.IsSameMonth places its end date in
                    // month mon.
                    if (obj.dateEnd.Length > 0 && obj.intervall == Globals.ZahlungObjektIntervall.stichtag)
                    {
                        DateTime zahldateEnd = DateTime.Parse(obj.dateEnd);
                        if (!Globals.IsSameMonth(zahldateEnd, mon))
                            continue;

                        ShowZahlungsobj(obj, item);
                        continue;
                    }



                    // Daily entries without an end date show in every month from their start. With
                    // an end date they show only when IsSameMonth matches that end date to mon.
                    if (obj.intervall == Globals.ZahlungObjektIntervall.täglich)
                    {
                        if (obj.dateEnd.Length > 0)
                        {
                            DateTime zahldateEnd = DateTime.Parse(obj.dateEnd);
                            if (Globals.IsSameMonth(zahldateEnd, mon))
                                ShowZahlungsobj(obj, item);
                        }
                        else
                            ShowZahlungsobj(obj, item);

                        continue;
                    }



                    // Monthly entries follow the same rule as daily ones here: always from the
                    // start month on, or only when IsSameMonth matches the end date to mon.
                    if (obj.intervall == Globals.ZahlungObjektIntervall.monatlich)
                    {
                        if (obj.dateEnd.Length > 0)
                        {
                            DateTime zahldateEnd = DateTime.Parse(obj.dateEnd);
                            if (Globals.IsSameMonth(zahldateEnd, mon))
                                ShowZahlungsobj(obj, item);
                        }
                        else
                            ShowZahlungsobj(obj, item);

                        continue;
                    }


                    if (obj.intervall == Globals.ZahlungObjektIntervall.alle_2_monate)
                    {
                        // The start is moved two months ahead and tested against the month's last
                        // day by Globals.Is2SameMonthlyDate. An end date must not fall before that
                        // last day, e.g. end 15.03.2024 with mon 3 gives 31.03.2024, so the entry
                        // is not listed.
                        if (Globals.Is2SameMonthlyDate(zahldate.AddMonths(2), sameMonthDate))
                        {
                            if (obj.dateEnd.Length > 0)
                            {
                                DateTime zahldateEnd = DateTime.Parse(obj.dateEnd);
                                if (zahldateEnd >= sameMonthDate)
                                    ShowZahlungsobj(obj, item);
                            }
                            else
                                ShowZahlungsobj(obj, item);
                        }

                        continue;
                    }



                    if (obj.intervall == Globals.ZahlungObjektIntervall.vierteljährlich)
                    {
                        // Three-month step tested by Globals.Is3SameMonthlyDate, with the same
                        // end-date rule against the month's last day.
                        if (Globals.Is3SameMonthlyDate(zahldate.AddMonths(3), sameMonthDate))
                        {
                            if (obj.dateEnd.Length > 0)
                            {
                                DateTime zahldateEnd = DateTime.Parse(obj.dateEnd);
                                if (zahldateEnd >= sameMonthDate)
                                    ShowZahlungsobj(obj, item);
                            }
                            else
                                ShowZahlungsobj(obj, item);
                        }

                        continue;
                    }



                    if (obj.intervall == Globals.ZahlungObjektIntervall.halbjährlich)
                    {
                        // Six-month step tested by Globals.Is6SameMonthlyDate, with the same
                        // end-date rule against the month's last day.
                        if (Globals.Is6SameMonthlyDate(zahldate.AddMonths(6), sameMonthDate))
                        {
                            if (obj.dateEnd.Length > 0)
                            {
                                DateTime zahldateEnd = DateTime.Parse(obj.dateEnd);
                                if (zahldateEnd >= sameMonthDate)
                                    ShowZahlungsobj(obj, item);
                            }
                            else
                                ShowZahlungsobj(obj, item);
                        }

                        continue;
                    }



                    if (obj.intervall == Globals.ZahlungObjektIntervall.jährlich)
                    {
                        // Yearly entries are listed when IsSameMonth matches the group date to
                        // mon; the end date is not consulted in this branch.
                        if (Globals.IsSameMonth(zahldate, mon))
                           
                        ShowZahlungsobj(obj, item);

                        continue;
                    }


                    if (obj.intervall == Globals.ZahlungObjektIntervall.einmalig)
                    {
                        // A one-off payment is listed in the month and year of its date.
                        if (zahldate.Year == Kalender.currentDate.Year && zahldate.Month == mon)
                            ShowZahlungsobj(obj, item);

                        continue;
                    }
                }
            }
        }


        /// <summary>
        /// Adds one row to itemsZahlungsverkehr for an entry. The row shows the group's start date,
        /// not the occurrence being viewed. Its buttons carry the data the edit and delete handlers
        /// read back from Tag.
        /// </summary>
        private void ShowZahlungsobj(Globals.ZahlungListObjekt obj, Globals.ZahlungObjekt parent)
        {
            Controls.CustomZahlungsobjekt zahlung = new Controls.CustomZahlungsobjekt();
            zahlung.bez.Text = obj.Name;
            zahlung.betrag.Text = Globals.DecimalToMask(obj.Val, true);
            zahlung.datum.Text = parent.date;
            zahlung.intervall.Text = "";
            zahlung.btn_edit.Tag = obj;
            // An end date is shown only if its string is longer than 2 characters; an empty one
            // leaves the label blank.
            zahlung.endDatum.Text = obj.dateEnd.Length > 2 ? "Bis: " + obj.dateEnd : "";

            string intervall = "";
            // Values outside these cases fall to default and leave the label empty.
            switch (obj.intervall)
            {
                case Globals.ZahlungObjektIntervall.täglich:
                    intervall = "Täglich";
                    break;
                case Globals.ZahlungObjektIntervall.monatlich:
                    intervall = "Monatlich";
                    break;
                case Globals.ZahlungObjektIntervall.alle_2_monate:
                    intervall = "All 2 Monate";
                    break;
                case Globals.ZahlungObjektIntervall.vierteljährlich:
                    intervall = "Vierteljährlich";
                    break;
                case Globals.ZahlungObjektIntervall.halbjährlich:
                    intervall = "Halbjährlich";
                    break;
                case Globals.ZahlungObjektIntervall.jährlich:
                    intervall = "Jährlich";
                    break;
                case Globals.ZahlungObjektIntervall.stichtag:
                    intervall = "Am Stichtag";
                    break;
                case Globals.ZahlungObjektIntervall.einmalig:
                    intervall = "Einmalig";
                    break;
                default:
                    break;
            }


            zahlung.intervall.Text = intervall;

            // Outgoing amounts are coloured OrangeRed and incoming ones ForestGreen.
            if (!obj.Eingang)
                zahlung.betrag.TextColor = new SolidColorBrush(System.Windows.Media.Colors.OrangeRed);
            else
                zahlung.betrag.TextColor = new SolidColorBrush(System.Windows.Media.Colors.ForestGreen);

            // Delete needs both the entry and its group, so the pair goes into Tag as object[]:
            // index 0 is the entry, index 1 the group. BtnDel_MouseDown unpacks it in that order.
            object[] objArr = new object[] { obj, parent };
            zahlung.btnDel.Tag = objArr;
            zahlung.btnDel.MouseDown += BtnDel_MouseDown;
            zahlung.btn_edit.MouseDown += Btn_edit_MouseDown;




            // Handlers are attached to each new row; earlier rows are dropped by the Clear call at
            // the start of each list rebuild.
            itemsZahlungsverkehr.Children.Add(zahlung);
        }

        /// <summary>
        /// Opens the form in edit mode with the clicked entry's values. Putting the entry into
        /// txBezeichnung.Tag is what turns the next save into an update.
        /// </summary>
        private void Btn_edit_MouseDown(object sender, MouseButtonEventArgs e)
        {
            btnHinzu.Visibility = Visibility.Collapsed;
            btnback.Visibility = Visibility.Visible;

            bordAuswahl.Visibility = Visibility.Collapsed;
            bordHinzufügen.Visibility = Visibility.Visible;


            Globals.ZahlungListObjekt o = (Globals.ZahlungListObjekt)((Controls.CustomButton)sender).Tag;
            chxAusgang.IsChecked = !o.Eingang;
            chxEingang.IsChecked = o.Eingang;
            // Reverses the save handler's cast, so the combo box shows the stored interval.
            cbxRhythmus.SelectedIndex = (int)o.intervall;
            txBezeichnung.Text = o.Name;
            txBezeichnung.Tag = o;
            txBetrag.Text = o.Val.ToString();
            // The date field gets the calendar's current day, not the entry's group date; saving
            // does not move the entry either way.
            txDatum.Text = Kalender.currentDate.ToString("dd.MM.yyyy");
            txDatum_Copy.Text = o.dateEnd;

            btnAdd.Visibility = Visibility.Collapsed;
            btnEdit.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Deletes the entry behind a row's delete button after confirmation. The Contains check
        /// skips a row whose entry is no longer in its group.
        /// </summary>
        private void BtnDel_MouseDown(object sender, MouseButtonEventArgs e)
        {
            object[] objArr = (sender as Controls.CustomButton).Tag as object[];
            Globals.ZahlungListObjekt zahlung = objArr[0] as Globals.ZahlungListObjekt;
            Globals.ZahlungObjekt parent = objArr[1] as Globals.ZahlungObjekt;

            if (parent.zahlungen.Contains(zahlung))
            {
                // Only Yes deletes; No and Cancel both leave the data unchanged.
                if (MessageBox.Show("Möchten Sie diese Zahlung wirklich löschen?", "Löschen Zahlung", MessageBoxButton.YesNoCancel) == MessageBoxResult.Yes)
                {
                    // The group stays in ListeZahlungen even when this removes its last entry. The
                    // data is then saved and both views are redrawn, as after a save.
                    parent.zahlungen.Remove(zahlung);
                    Globals.ZahlungObjekt.WriteDownSettings();
                    Kalender.InitKalender();
                    ShowZahlungen(Kalender.currentDate);
                }
            }

        }

        private void CustomButton_MouseDown_2(object sender, MouseButtonEventArgs e)
        {

        }
    }
}
