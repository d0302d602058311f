/*
 * Builds a year view of payments for the company chosen in cbxFirma, with one column per month and
 * one row per day, plus a second grid of monthly totals. InitKalender clears the previous day and
 * total cells, then for each day adds up the company's entries from Globals.ListeZahlungen
 * according to their interval and end date. A day cell shows only incoming or only outgoing money,
 * depending on GeldEingang, while the monthly totals always count both. Clicking a day raises
 * OnDateSelectionChanged, and clicking an income or expense total raises OnMonthSelectedChanged.
 * The year arrows and a change of company rebuild everything through InitKalender.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;

namespace KostenberechnungWPF.Controls
{
    /// <summary>
    /// Interaction logic for CustomZahlungsKalender.xaml
    /// </summary>
    /// 
    public partial class CustomZahlungsKalender : UserControl
    {


        /// <summary>
        /// Handler signature for OnDateSelectionChanged; the argument carries the clicked day as a
        /// DateTime.
        /// </summary>
        public delegate void DateSelectedChanged(object sender, NewDateSelected e);

        /// <summary>
        /// Handler signature for OnMonthSelectedChanged; the argument carries the month column and
        /// the row kind of the clicked total.
        /// </summary>
        public delegate void MonthSelectedChanged(object sender, NewMonthSelected e);

        /// <summary>
        /// Raised by Cal_MouseDown on every day click, including the second click that only removes
        /// the highlight.
        /// </summary>
        public event DateSelectedChanged OnDateSelectionChanged;

        /// <summary>
        /// Raised by Ums1_MouseDown, and only the expense and income total cells get that handler.
        /// </summary>
        public event MonthSelectedChanged OnMonthSelectedChanged;

        /// <summary>
        /// The day cell currently highlighted orange, or null. The hover handlers leave this cell
        /// alone so that hovering does not overwrite its orange.
        /// </summary>
        private Controls.CustomControl_CalendarDay lastClicked = null;
        /// <summary>
        /// The row border last coloured OrangeRed on hover. The next enter or leave event resets it
        /// to LightGray.
        /// </summary>
        private Border lastsignBorder = null;

        /// <summary>
        /// True shows only incoming amounts per day, in green. False shows only outgoing amounts,
        /// in red. It takes effect only when InitKalender runs again.
        /// </summary>
        public bool GeldEingang { get; set; }
        /// <summary>
        /// The year being displayed. It starts at the current year and is moved by the arrow
        /// handlers.
        /// </summary>
        private int currentYear = DateTime.Now.Year;

        /// <summary>
        /// The last clicked day, parsed from the cell's Tag in Cal_MouseDown.
        /// </summary>
        public DateTime currentDate = DateTime.Now;
        /// <summary>
        /// Kind is the row number of the clicked total in gridEinAusgaben: 1 for expenses, 2 for
        /// income.
        /// </summary>
        public class NewMonthSelected
        {
            public int Month { get; set; }
            public int Kind { get; set; }

            public NewMonthSelected(int month, int kind)
            {
                Month = month;
                Kind = kind;
            }
        }
        public class NewDateSelected
        {
            public DateTime newDate { get; set; }

            public NewDateSelected(DateTime dt)
            {
                newDate = dt;
            }
        }
        /// <summary>
        /// InitKalender runs before the day labels exist. The labels are not
        /// CustomControl_CalendarDay, so later rebuilds never remove them.
        /// </summary>
        public CustomZahlungsKalender()
        {
            InitializeComponent();
            Globals.ZahlungObjekt.ReadSettings();
            InitKalender();

            // Rows 1 to 31 get the day numbers, so a row index equals the day of month, the same
            // mapping InitKalender uses for its cells.
            for (int row = 1; row < 32; row++)
            {
                CustomLabel cl = new CustomLabel();
                cl.Text = row.ToString();
                Grid.SetRow(cl, row);
                this.calControl.Children.Add(cl);
            }
        }

        /// <summary>
        /// Returns an empty string when nothing is selected. Otherwise it returns the Content text
        /// of the selected ListBoxItem, which is used as the company key and the profile file name.
        /// </summary>
        public string GetCurrentFirmaSelected()
        {
            if (this.cbxFirma.SelectedIndex < 0)
                return "";
            else
                return ((ListBoxItem)this.cbxFirma.SelectedItem).Content.ToString();
        }
        /// <summary>
        /// Rebuilds both grids for currentYear and the selected company. It is safe to call
        /// repeatedly, because it first removes every CustomControl_CalendarDay it finds.
        /// </summary>
        public void InitKalender()
        {
            // Cells are collected first and removed afterwards, because removing from Children
            // while enumerating it throws.
            List<Controls.CustomControl_CalendarDay> toDel = new List<CustomControl_CalendarDay>();
            foreach (var child in calControl.Children)
            {
                if (child is CustomControl_CalendarDay) toDel.Add(child as CustomControl_CalendarDay);
            }
            foreach (var del in toDel)
            {
                calControl.Children.Remove(del);
            }

            // The same removal is done for the monthly totals grid filled by SetErgebnis.
            toDel = new List<CustomControl_CalendarDay>();
            foreach (var child in gridEinAusgaben.Children)
            {
                if (child is CustomControl_CalendarDay) toDel.Add(child as CustomControl_CalendarDay);
            }
            foreach (var del in toDel)
            {
                gridEinAusgaben.Children.Remove(del);
            }


            Year.Text = currentYear.ToString();
            // Without a selected company only the year text is updated and both grids stay empty.
            if (cbxFirma.SelectedIndex < 0) return;
             string firma = GetCurrentFirmaSelected();


            // Loads the company profile from MainDir/Profiles/<company>.GeschKo. Only its employee
            // list is used below, for the salary rows.
            Globals.Geschäftskosten gk = Globals.Geschäftskosten.Read(System.IO.Path.Combine(Globals.MainDir, "Profiles", firma + ".GeschKo"), firma, true);
            for (int month = 1; month < 13; month++)
            {
                decimal Ausgaben = 0;
                decimal Einnahmen = 0;
                // Feb 2024 gives 29, for example, so rows 30 and 31 of that column become grey
                // fillers at the end of the month loop.
                int count = DateTime.DaysInMonth(currentYear, month);

                for (int day = 1; day < count + 1; day++)
                {





                    // Builds "dd.MM.yyyy", e.g. 5 March 2024 gives "05.03.2024". It must match
                    // ZahlungObjekt.date exactly, and it is parsed with that exact format.
                    string dayString = (day < 10 ? "0" + day.ToString() : day.ToString()) + "." + (month < 10 ? "0" + month.ToString() : month.ToString()) + "." + currentYear.ToString();
                    // The Tag keeps the dd.MM.yyyy string that Cal_MouseDown parses back into a
                    // date.
                    Controls.CustomControl_CalendarDay cal = new Controls.CustomControl_CalendarDay();
                    cal.Tag = dayString;
                    cal.HideBorder(true);
                    cal.BorderWidthAuto(true);
                    Grid.SetColumn(cal, month);
                    Grid.SetRow(cal, day);
                    cal.MouseEnter += Cal_MouseEnter;
                    cal.MouseLeave += Cal_MouseLeave;
                    cal.MouseDown += Cal_MouseDown;
                    decimal daySumme = 0;

                    Globals.ZahlungObjekt currentZahlung = Globals.ListeZahlungen.Find((x) => x.date == dayString && x.Firma == firma);
                    // The day being evaluated, compared against start dates and end dates below.
                    DateTime currentzahlungDate = DateTime.ParseExact(dayString, "dd.MM.yyyy", CultureInfo.InvariantCulture);
                    // All payment objects of the company. They are fetched again for every day, so
                    // each day scans the whole list.
                    List <Globals.ZahlungObjekt> Z2 = Globals.ListeZahlungen.FindAll((x) => x.Firma == firma);
                    
                            foreach (Globals.ZahlungObjekt ZO in Z2)
                            {
                                // newDate is the start date of the payment object. Only objects
                                // starting on or before the evaluated day take part.
                                DateTime newDate = DateTime.Parse(ZO.date);
                    if (newDate <= currentzahlungDate)
                    {
                        foreach (Globals.ZahlungListObjekt zlo in ZO.zahlungen)
                        {
                            // A cut-off-date payment counts only on the exact day given in
                            // dateEnd.
                            if (zlo.dateEnd.Length > 0 && zlo.intervall == Globals.ZahlungObjektIntervall.stichtag)
                            {
                                //zahlung ist stichtag gebunden
                                if ((DateTime.Parse(zlo.dateEnd) == currentzahlungDate))
                                {

                                    // Each matching branch adds Val to daySumme only when its
                                    // direction equals GeldEingang, but always adds it to
                                    // Einnahmen or Ausgaben. For example, an incoming 100 and an
                                    // outgoing 40 on one day with GeldEingang true show 100 in the
                                    // cell, while the month gets 100 income and 40 expenses.
                                    if ((zlo.Eingang && GeldEingang))
                                        daySumme += zlo.Val;
                                    if ((!zlo.Eingang && !GeldEingang))
                                        daySumme += zlo.Val;

                                    if (zlo.Eingang)
                                        Einnahmen += zlo.Val;
                                    else
                                        Ausgaben += zlo.Val;
                                }
                            }


                            // check intervall tägl
                            if (zlo.intervall == Globals.ZahlungObjektIntervall.täglich)
                            {
                                //end date in der zukunft
                                if (zlo.dateEnd.Length > 0)
                                {
                                    // A daily payment with an end date counts on every day from
                                    // its start through dateEnd inclusive.
                                    if (DateTime.Parse(zlo.dateEnd) >= currentzahlungDate)
                                    {

                                        if ((zlo.Eingang && GeldEingang))
                                            daySumme += zlo.Val;
                                        if ((!zlo.Eingang && !GeldEingang))
                                            daySumme += zlo.Val;

                                        if (zlo.Eingang)
                                            Einnahmen += zlo.Val;
                                        else
                                            Ausgaben += zlo.Val;


                                    }

                                }
                                else
                                {


                                    // With no end date, a daily payment counts on every day from
                                    // its start onward.
                                    if ((zlo.Eingang && GeldEingang))
                                        daySumme += zlo.Val;
                                    if ((!zlo.Eingang && !GeldEingang))
                                        daySumme += zlo.Val;

                                    if (zlo.Eingang)
                                        Einnahmen += zlo.Val;
                                    else
                                        Ausgaben += zlo.Val;
                                }
                            }

                            // check intervall mont
                            if (zlo.intervall == Globals.ZahlungObjektIntervall.monatlich && Globals.IsMonthlyDate(newDate.AddMonths(1), currentzahlungDate))
                            {
                                //end date in der zukunft
                                if (zlo.dateEnd.Length > 0)
                                {
                                    // Globals.IsMonthlyDate decides whether this day is a monthly
                                    // due day, given the start moved one month ahead. Here only
                                    // the inclusive dateEnd cut-off is applied.
                                    if (DateTime.Parse(zlo.dateEnd) >= currentzahlungDate)
                                    {

                                        if ((zlo.Eingang && GeldEingang))
                                            daySumme += zlo.Val;
                                        if ((!zlo.Eingang && !GeldEingang))
                                            daySumme += zlo.Val;

                                        if (zlo.Eingang)
                                            Einnahmen += zlo.Val;
                                        else
                                            Ausgaben += zlo.Val;


                                    }

                                }
                                else
                                {


                                    if ((zlo.Eingang && GeldEingang))
                                        daySumme += zlo.Val;
                                    if ((!zlo.Eingang && !GeldEingang))
                                        daySumme += zlo.Val;

                                    if (zlo.Eingang)
                                        Einnahmen += zlo.Val;
                                    else
                                        Ausgaben += zlo.Val;
                                }
                            }

                            //check intervall 2mont
                            if (zlo.intervall == Globals.ZahlungObjektIntervall.alle_2_monate && Globals.Is2MonthlyDate(newDate.AddMonths(2), currentzahlungDate))
                            {
                                //end date in der zukunft
                                if (zlo.dateEnd.Length > 0)
                                {
                                    // Same pattern every two months: Is2MonthlyDate is given the
                                    // start plus two months, and dateEnd is inclusive.
                                    if (DateTime.Parse(zlo.dateEnd) >= currentzahlungDate)
                                    {

                                        if ((zlo.Eingang && GeldEingang))
                                            daySumme += zlo.Val;
                                        if ((!zlo.Eingang && !GeldEingang))
                                            daySumme += zlo.Val;

                                        if (zlo.Eingang)
                                            Einnahmen += zlo.Val;
                                        else
                                            Ausgaben += zlo.Val;


                                    }

                                }
                                else
                                {


                                    if ((zlo.Eingang && GeldEingang))
                                        daySumme += zlo.Val;
                                    if ((!zlo.Eingang && !GeldEingang))
                                        daySumme += zlo.Val;

                                    if (zlo.Eingang)
                                        Einnahmen += zlo.Val;
                                    else
                                        Ausgaben += zlo.Val;
                                }
                            }

                            //check intervall 3mont
                            if (zlo.intervall == Globals.ZahlungObjektIntervall.vierteljährlich && Globals.Is3MonthlyDate(newDate.AddMonths(3), currentzahlungDate))
                            {
                                //end date in der zukunft
                                if (zlo.dateEnd.Length > 0)
                                {
                                    // Quarterly entries pass the start plus three months to
                                    // Is3MonthlyDate, with the same inclusive end check.
                                    if (DateTime.Parse(zlo.dateEnd) >= currentzahlungDate)
                                    {

                                        if ((zlo.Eingang && GeldEingang))
                                            daySumme += zlo.Val;
                                        if ((!zlo.Eingang && !GeldEingang))
                                            daySumme += zlo.Val;

                                        if (zlo.Eingang)
                                            Einnahmen += zlo.Val;
                                        else
                                            Ausgaben += zlo.Val;


                                    }

                                }
                                else
                                {


                                    if ((zlo.Eingang && GeldEingang))
                                        daySumme += zlo.Val;
                                    if ((!zlo.Eingang && !GeldEingang))
                                        daySumme += zlo.Val;

                                    if (zlo.Eingang)
                                        Einnahmen += zlo.Val;
                                    else
                                        Ausgaben += zlo.Val;
                                }
                            }

                            //check intervall 6mont
                            if (zlo.intervall == Globals.ZahlungObjektIntervall.halbjährlich && Globals.Is6MonthlyDate(newDate.AddMonths(6), currentzahlungDate))
                            {
                                //end date in der zukunft
                                if (zlo.dateEnd.Length > 0)
                                {
                                    // Half-yearly entries pass the start plus six months to
                                    // Is6MonthlyDate.
                                    if (DateTime.Parse(zlo.dateEnd) >= currentzahlungDate)
                                    {

                                        if ((zlo.Eingang && GeldEingang))
                                            daySumme += zlo.Val;
                                        if ((!zlo.Eingang && !GeldEingang))
                                            daySumme += zlo.Val;

                                        if (zlo.Eingang)
                                            Einnahmen += zlo.Val;
                                        else
                                            Ausgaben += zlo.Val;


                                    }

                                }
                                else
                                {


                                    if ((zlo.Eingang && GeldEingang))
                                        daySumme += zlo.Val;
                                    if ((!zlo.Eingang && !GeldEingang))
                                        daySumme += zlo.Val;

                                    if (zlo.Eingang)
                                        Einnahmen += zlo.Val;
                                    else
                                        Ausgaben += zlo.Val;
                                }
                            }


                            //check intervall 12mont
                            if (zlo.intervall == Globals.ZahlungObjektIntervall.jährlich && Globals.IsAnnualDate(newDate.AddMonths(12), currentzahlungDate))
                            {
                                //end date in der zukunft
                                if (zlo.dateEnd.Length > 0)
                                {
                                    // Yearly entries pass the start plus twelve months to
                                    // IsAnnualDate, with dateEnd inclusive.
                                    if (DateTime.Parse(zlo.dateEnd) >= currentzahlungDate)
                                    {

                                        if ((zlo.Eingang && GeldEingang))
                                            daySumme += zlo.Val;
                                        if ((!zlo.Eingang && !GeldEingang))
                                            daySumme += zlo.Val;

                                        if (zlo.Eingang)
                                            Einnahmen += zlo.Val;
                                        else
                                            Ausgaben += zlo.Val;


                                    }

                                }
                                else
                                {
                                    //zahlung ist jedes jahr und hat kein stichtag


                                    if ((zlo.Eingang && GeldEingang))
                                        daySumme += zlo.Val;
                                    if ((!zlo.Eingang && !GeldEingang))
                                        daySumme += zlo.Val;

                                    if (zlo.Eingang)
                                        Einnahmen += zlo.Val;
                                    else
                                        Ausgaben += zlo.Val;
                                }
                            } //end if intervall =12
                   


                            // A one-time payment counts when IsCurrentDate matches its start date
                            // with the day. dateEnd is not checked for it.
                            if (zlo.intervall == Globals.ZahlungObjektIntervall.einmalig && Globals.IsCurrentDate(newDate, currentzahlungDate))
                            {


                                if (zlo.Eingang)
                                    Einnahmen += zlo.Val;
                                else
                                    Ausgaben += zlo.Val;


                                if ((zlo.Eingang && GeldEingang))
                                    daySumme += zlo.Val;
                                if ((!zlo.Eingang && !GeldEingang))
                                    daySumme += zlo.Val;
                            } //end if interval == einmalig
                        } //end foreach zlo
                    } // end if currentzahlung<zo
              } //end foreach zo in z2
            
            



                    // A sum of zero leaves the cell text as the control sets it, so empty days
                    // show no amount.
                    if (daySumme > 0)
                    {
                        cal.dayText.Text = Globals.DecimalToMask(daySumme, true);
                    }

                
                    // The text colour depends only on GeldEingang, matching which direction was
                    // summed.
                    if (GeldEingang)
                        cal.dayText.Foreground = new SolidColorBrush(Colors.ForestGreen);
                    else
                        cal.dayText.Foreground = new SolidColorBrush(Colors.Red);

                    // Day cells are added after the old ones were removed, so each date has one
                    // clickable cell per build.
                    calControl.Children.Add(cal);


                    //border 
                    if (month == 1)
                    {
                        // Only the January pass adds a Border per day row, spanning all 13
                        // columns. Cal_MouseEnter finds these borders by row to outline the
                        // hovered row.
                        Border cl = new Border();
                        Grid.SetColumnSpan(cl, 13);
                        Grid.SetRow(cl, day);
                        cl.Tag = day;
                        cl.CornerRadius = new CornerRadius(0);
                        cl.BorderThickness = new Thickness(0.8);

                        cl.BorderBrush = new SolidColorBrush(Colors.LightGray);
                        calControl.Children.Add(cl);
                    }

                }
                // Totals grid rows: 1 is expenses in red, 2 is income in green, 3 is net.
                // SetErgebnis makes rows 1 and 2 clickable.
                SetErgebnis(Ausgaben, month, 1, new SolidColorBrush(Colors.Red));
                SetErgebnis(Einnahmen, month, 2, new SolidColorBrush(Colors.ForestGreen));
                SetErgebnis(Einnahmen - Ausgaben, month, 3, new SolidColorBrush(Colors.Black));

                // The salary total comes from the profile and does not depend on the month, so
                // every column gets the same value.
                decimal gehaltSumme = 0;

                foreach (var MA in gk.MitarbeiterListe)
                {
                    // AGGehalt is used when it is non-empty, otherwise AktuellesGehalt.
                    // decimal.Parse uses the current culture and throws on text that is not a
                    // number.
                    if (MA.AGGehalt == null)
                        gehaltSumme += decimal.Parse(MA.AktuellesGehalt);
                    else
                    if (MA.AGGehalt.Length > 0)
                        gehaltSumme += decimal.Parse(MA.AGGehalt);
                    else
                        gehaltSumme += decimal.Parse(MA.AktuellesGehalt);

                }
                // Row 5 holds salaries and row 8 holds the net after salaries. For example, 5000
                // income, 1200 expenses and 3000 salaries give 3800 in row 3 and 800 in row 8.
                SetErgebnis(gehaltSumme, month, 5, new SolidColorBrush(Colors.Black));
                SetErgebnis(Einnahmen - Ausgaben - gehaltSumme, month, 8, new SolidColorBrush(Colors.Black));
                // Fills the rows past the month's last day. April has 30 days, so a is 1 and row
                // 31 turns grey. Fillers have no Tag and no mouse handlers.
                int a = 31 - count;
                for (int i = 0; i < a; i++)
                {
                    Controls.CustomControl_CalendarDay cal = new Controls.CustomControl_CalendarDay();
                    cal.Background = new SolidColorBrush(Colors.LightGray);
                    cal.dayText.Text = "";
                    cal.HideBorder(true);
                    Grid.SetColumn(cal, month);
                    Grid.SetRow(cal, count + i + 1);
                    calControl.Children.Add(cal);

                }

            }
        }

        /// <summary>
        /// Adds one total cell to gridEinAusgaben at column col (the month) and row row (the kind
        /// of total), formatted with DecimalToMask.
        /// </summary>
        private void SetErgebnis(decimal erg, int col, int row, SolidColorBrush color)
        {
            Controls.CustomControl_CalendarDay cal = new Controls.CustomControl_CalendarDay();
            cal.HideBorder(true);
            Grid.SetColumn(cal, col);
            Grid.SetRow(cal, row);
            cal.dayText.Foreground = color;
            cal.BorderWidthAuto(true);
            cal.dayText.Text = Globals.DecimalToMask(erg, true);
            this.gridEinAusgaben.Children.Add(cal);

            if (row == 1 || row == 2)
            {
                cal.SetupClickable();
                // The Tag is "month|row". "4|2", for example, is April income, and Ums1_MouseDown
                // splits it back apart.
                cal.Tag = col + "|" + row;
                cal.MouseDown += Ums1_MouseDown;
            }
        }

        /// <summary>
        /// Turns a clicked total cell back into month and kind and forwards them to subscribers.
        /// </summary>
        private void Ums1_MouseDown(object sender, MouseButtonEventArgs e)
        {
            Controls.CustomControl_CalendarDay cal = (Controls.CustomControl_CalendarDay)sender;
            if (cal.Tag == null)
                return;
            string sel = cal.Tag.ToString();

            // The first part is the month, the second the row kind, 1 or 2.
            int monat = int.Parse(sel.Split('|')[0]);
            int kind = int.Parse(sel.Split('|')[1]);

            OnMonthSelectedChanged?.Invoke(this, new NewMonthSelected(monat, kind));


        }

        /// <summary>
        /// Moves the orange highlight to the clicked day and publishes its date. The previous
        /// highlight is cleared before the toggle below.
        /// </summary>
        private void Cal_MouseDown(object sender, MouseButtonEventArgs e)
        {
            Controls.CustomControl_CalendarDay cal = (Controls.CustomControl_CalendarDay)sender;
            if (lastClicked != null)
                lastClicked.bord.Background = new SolidColorBrush(Colors.Transparent);
            currentDate = DateTime.ParseExact(cal.Tag.ToString(), "dd.MM.yyyy", CultureInfo.InvariantCulture);
            OnDateSelectionChanged?.Invoke(this, new NewDateSelected(currentDate));
            // A second click on the same cell removes its highlight and clears the selection. The
            // event has already fired with that date.
            if (cal == lastClicked)
            {
                cal.bord.Background = new SolidColorBrush(Colors.Transparent);
                lastClicked = null;
            }
            else
            {
                lastClicked = cal;
                cal.bord.Background = new SolidColorBrush(Colors.Orange);
            }
        }



        /// <summary>
        /// Resets the row border and the hover colour, but keeps the orange of the selected cell.
        /// </summary>
        private void Cal_MouseLeave(object sender, MouseEventArgs e)
        {
            Controls.CustomControl_CalendarDay cal = (Controls.CustomControl_CalendarDay)sender;
            if (lastsignBorder != null)
            {
                lastsignBorder.BorderBrush = new SolidColorBrush(Colors.LightGray);
            }
            if (cal != lastClicked)
                cal.bord.Background = new SolidColorBrush(Colors.Transparent);

        }

        /// <summary>
        /// Looks through every Border in calControl for one in the hovered row. The last one found
        /// is outlined OrangeRed, and the cell turns LightSkyBlue unless it is the selected one.
        /// </summary>
        private void Cal_MouseEnter(object sender, MouseEventArgs e)
        {
            Controls.CustomControl_CalendarDay cal = (Controls.CustomControl_CalendarDay)sender;

            if (lastsignBorder != null)
            {
                lastsignBorder.BorderBrush = new SolidColorBrush(Colors.LightGray);
            }
            int row = Grid.GetRow(cal);
            foreach (var child in calControl.Children)
            {
                if (child is Border)
                {
                    Border bor = (Border)child;
                    if (Grid.GetRow(bor) == row)
                    {
                        lastsignBorder = bor;
                    }
                }
            }
            if (cal != lastClicked)
                cal.bord.Background = new SolidColorBrush(Colors.LightSkyBlue);
            lastsignBorder.BorderBrush = new SolidColorBrush(Colors.OrangeRed);

        }

        /// <summary>
        /// Previous-year arrow: moves back one year and rebuilds both grids.
        /// </summary>
        private void Image_MouseDown(object sender, MouseButtonEventArgs e)
        {
            currentYear--;
            InitKalender();
        }



        /// <summary>
        /// Next-year arrow: moves forward one year and rebuilds both grids.
        /// </summary>
        private void Image_MouseDown_1(object sender, MouseButtonEventArgs e)
        {
            currentYear++;
            InitKalender();
        }

        /// <summary>
        /// A new company needs new sums, so both grids are rebuilt.
        /// </summary>
        private void cbxFirma_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
             InitKalender();


    }
}
}
