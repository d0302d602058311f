/*
 * Renders a month as a Monday-first, seven-column grid of day controls in DateValues, padding the
 * first and last rows with gray days from the neighbouring months, and tracks one picked day in
 * currentDate. InitDates rebuilds the whole grid from currentDate and, when a filter string is
 * set, asks DatabaseHandler which days to mark. Clicking a day or the previous/next month images
 * changes currentDate, rebuilds the grid when the month changes and raises OnDateSelectionChanged
 * with an empty argument, so listeners read currentDate themselves. lastClicked holds the
 * orange-highlighted control, and hover colouring skips it so the selection stays visible.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

namespace KostenberechnungWPF.Controls
{
    /// <summary>
    /// Interaction logic for CustomDatePicker.xaml
    /// </summary>
    public partial class CustomDatePicker : UserControl
    {
        /// <summary>
        /// The month shown and the day last picked; a clicked day stores it at midnight, while the
        /// initial value and Label_MouseDown keep the current time of day.
        /// </summary>
        public DateTime currentDate = DateTime.Now;
        /// <summary>
        /// Control painted orange as the selection; the mouse enter and leave handlers leave its
        /// background alone.
        /// </summary>
        private CustomControl_CalendarDay lastClicked;
        /// <summary>
        /// Filter passed to the last InitDates call, reused whenever the grid is rebuilt by a click
        /// or by month navigation.
        /// </summary>
        private String lastAufGW = "";
        public delegate void DateSelectedChanged(object sender, NewDateSelected e);
        public event DateSelectedChanged OnDateSelectionChanged;

        /// <summary>
        /// Carries no data; handlers read currentDate from the sender.
        /// </summary>
        public class NewDateSelected
        {
            public NewDateSelected()
            {
            }
        }
        public CustomDatePicker()
        {
            InitializeComponent();
            InitDates();
        }

        /// <summary>
        /// An aufGW of length 0 or 1 skips both database queries, so no day gets a marker. Rows
        /// advance after each Sunday, so a month spans four to six rows.
        /// </summary>
        public void InitDates(String aufGW ="")
        {
            int currentMonth = currentDate.Month;
            DateMonth.Text = SwitchMonth(currentMonth);
            this.DateValues.Children.Clear();
            lastAufGW = aufGW;

            var firstDayOfMonth = new DateTime(currentDate.Year, currentMonth, 1);
            var newDate = new DateTime(currentDate.Year, currentMonth, 1);
            var lastDayOfMonth = new DateTime(currentDate.Year, currentMonth, DateTime.DaysInMonth(currentDate.Year, currentMonth));
            // Both lists hold dates as "dd.MM.yyyy" strings, matched below against each day
            // formatted the same way.
            List<String> vollbegehungen = lastAufGW.Length > 1 ? DatabaseHandler.GetBegehungenFromDate(firstDayOfMonth, lastDayOfMonth, lastAufGW) : new List<string>();
            List<String> mangel = lastAufGW.Length > 1 ? DatabaseHandler.GetMangelFromDate(firstDayOfMonth, lastDayOfMonth, lastAufGW) : new List<string>(); 

            DayOfWeek day = firstDayOfMonth.DayOfWeek;
            int col = GetColFromDay(day);
            // Leading fill walks back from the 1st, placing previous-month days in row 0 until
            // Monday (column 0) is placed. Example: a month starting on Wednesday (column 2) adds
            // Tuesday in column 1 and Monday in column 0.
            if (col != 0)
            {
                do
                {
                    newDate = newDate.AddDays(-1);
                    day = newDate.DayOfWeek;
                    col = GetColFromDay(day);
                    FrameworkElement fr = GetTextEle(newDate,col, 0);
                    DateValues.Children.Add(fr);
                } while (col != 0);
            }
            // i is the grid row, and firstDayOfMonth is reused from here on as the cursor through
            // the month.
            int i = 0;
            do
            {
                
                day = firstDayOfMonth.DayOfWeek;
                col = GetColFromDay(day);
                // The Sunday backdrop sits behind the day controls through its negative z-index,
                // starts at Saturday's column and spans two, so Saturday and Sunday share one gray
                // band per row.
                if (col == 6)
                {
                    Border sunday = new Border();
                    Panel.SetZIndex(sunday, -1);
                    sunday.BorderThickness = new Thickness(0);
                    sunday.Background = new SolidColorBrush(Colors.LightGray);
                    sunday.Margin = new Thickness(2);
                    sunday.CornerRadius = new CornerRadius(4);
                    Grid.SetColumn(sunday, (col - 1));
                    Grid.SetColumnSpan(sunday, 2);
                    Grid.SetRow(sunday, i);
                    DateValues.Children.Add(sunday);
                }

                FrameworkElement fr1 = GetTextEle(firstDayOfMonth, col,i, true);
                String asStr = firstDayOfMonth.ToString("dd.MM.yyyy");
                if(vollbegehungen.Contains(asStr))
                {
                    DateHasBegehung(fr1);
                }
                if(mangel.Contains(asStr))
                {
                    DateHasMangel(fr1);
                }
               
                DateValues.Children.Add(fr1);
                firstDayOfMonth = firstDayOfMonth.AddDays(1);
                // Leaving the month exits before the row increment, so i stays on the row of the
                // last day and the trailing days share that row.
                if (firstDayOfMonth.Month !=  currentMonth) { break; }
                if (col == 6) { i += 1; }

            } while (true);
            // Steps back from the 1st of the next month to the last day, so the trailing loop
            // starts from it.
            firstDayOfMonth = firstDayOfMonth.AddDays(-1);
            // Trailing fill adds next-month days in the same row up to and including Sunday when
            // the month does not end on a Sunday. Example: a month ending on Thursday (column 3)
            // gets Friday, Saturday and Sunday.
            if (col != 6)
            {
                do
                {
                    firstDayOfMonth = firstDayOfMonth.AddDays(1);
                    day = firstDayOfMonth.DayOfWeek;
                    col = GetColFromDay(day);
                    FrameworkElement fr = GetTextEle(firstDayOfMonth,col, i);
                    if (col == 0) { break; }
                    DateValues.Children.Add(fr);
                } while (col != 6);
            }
        }
        /// <summary>
        /// Both marker methods cast to CustomControl_CalendarDay, which is the type GetTextEle
        /// creates.
        /// </summary>
        public void DateHasBegehung(FrameworkElement fr)
        {
            ((CustomControl_CalendarDay)fr).dateBegehung.Visibility = Visibility.Visible;
        }
        public void DateHasMangel(FrameworkElement fr)
        {
            ((CustomControl_CalendarDay)fr).dateMangel.Visibility = Visibility.Visible;
        }
        /// <summary>
        /// Hover colours skip the selected control so its orange background stays.
        /// </summary>
        private void Bord_MouseLeave(object sender, MouseEventArgs e)
        {
            var cal = (CustomControl_CalendarDay)sender;
            if (cal != lastClicked) { cal.bord.Background = new SolidColorBrush(Colors.Transparent); }
        }

        private void Bord_MouseEnter(object sender, MouseEventArgs e)
        {
            var cal = (CustomControl_CalendarDay)sender;
            if (cal != lastClicked) { cal.bord.Background = new SolidColorBrush(Colors.LightSkyBlue); }
        }

        /// <summary>
        /// The Tag holds the date as "dd.MM.yyyy". Bo_MouseDown and SetSelectedDateOrange parse it
        /// back with DateTime.ParseExact in that format. Days outside the month are gray and
        /// normal weight, and today gets a green border.
        /// </summary>
        private FrameworkElement GetTextEle(DateTime curr, int col, int row, bool isCurrentMonth = false)
        {

            var cal = new CustomControl_CalendarDay();
            cal.bord.BorderBrush = IsCurrentDay(curr) ? new SolidColorBrush(Colors.Green) : new SolidColorBrush(Colors.Transparent);
            cal.dayText.Text = curr.Day.ToString();
            cal.Tag = curr.ToString("dd.MM.yyyy");
            cal.dayText.Foreground = isCurrentMonth ? new SolidColorBrush(Colors.Black) : new SolidColorBrush(Colors.DimGray);
            cal.dayText.FontWeight = isCurrentMonth ? FontWeights.Bold : FontWeights.Normal;
            Grid.SetColumn(cal, col);
            Grid.SetRow(cal, row);
            cal.MouseEnter += Bord_MouseEnter;
            cal.MouseLeave += Bord_MouseLeave;
            cal.MouseDown += Bo_MouseDown;

            return cal;
        }

        /// <summary>
        /// Parses the day back from its Tag, makes it the selection and raises the event. A gray
        /// day from a neighbouring month changes the month, so the grid is rebuilt; the clicked
        /// control is discarded by that rebuild, and SetSelectedDateOrange finds the new control
        /// for the same date.
        /// </summary>
        private void Bo_MouseDown(object sender, MouseButtonEventArgs e)
        {
            var cal = (CustomControl_CalendarDay)sender;
            var textB = cal.dayText;
            DateTime dt = DateTime.ParseExact(cal.Tag.ToString(), "dd.MM.yyyy", System.Globalization.CultureInfo.InvariantCulture);
            var oldMonth = currentDate.Month;
            currentDate = dt;
            
            if(lastClicked != null) { lastClicked.bord.Background = new SolidColorBrush(Colors.Transparent); }
            lastClicked = cal;
            cal.bord.Background = new SolidColorBrush(Colors.Orange);

            if(oldMonth != currentDate.Month)
            {
                InitDates(lastAufGW);
                SetSelectedDateOrange();
            }
            OnDateSelectionChanged?.Invoke(this, new NewDateSelected());
        }
        /// <summary>
        /// Scans the grid for the day control whose Tag equals currentDate, skipping the Sunday
        /// borders by the type check. It matches only when currentDate has no time part, as set by
        /// Bo_MouseDown; if nothing matches, no day turns orange.
        /// </summary>
        private void SetSelectedDateOrange()
        {
            foreach(FrameworkElement child in DateValues.Children)
            {
                CustomControl_CalendarDay dr = child as CustomControl_CalendarDay;
                if (dr == null) { continue; }
                if(DateTime.ParseExact(dr.Tag.ToString(), "dd.MM.yyyy", System.Globalization.CultureInfo.InvariantCulture) == currentDate)
                {
                    if (lastClicked != null) { lastClicked.bord.Background = new SolidColorBrush(Colors.Transparent); }
                    lastClicked = dr;
                    dr.bord.Background = new SolidColorBrush(Colors.Orange);
                    return;

                }
            }

        }
        /// <summary>
        /// Compares year, month and day with the clock, ignoring the time of day.
        /// </summary>
        private bool IsCurrentDay(DateTime dt)
        {
            DateTime cDateTime = DateTime.Now;
            if (dt.Year == cDateTime.Year && dt.Day == cDateTime.Day && dt.Month == cDateTime.Month)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Monday-first mapping from Monday as 0 to Sunday as 6, matching the grid columns.
        /// </summary>
        public int GetColFromDay(DayOfWeek d)
        {
            var val = 0;
            switch (d)
            {
                case DayOfWeek.Monday:
                    val = 0;
                    break;
                case DayOfWeek.Tuesday:
                    val = 1;
                    break;
                case DayOfWeek.Wednesday:
                    val = 2;
                    break;
                case DayOfWeek.Thursday:
                    val = 3;
                    break;
                case DayOfWeek.Friday:
                    val = 4;
                    break;
                case DayOfWeek.Saturday:
                    val = 5;
                    break;
                case DayOfWeek.Sunday:
                    val = 6;
                    break;
                default:
                    break;
            }
            return val;

        }
        /// <summary>
        /// Takes the year from currentDate, not from a parameter. Example: month 3 gives "März"
        /// followed by a space and that year, in German whatever the system culture.
        /// </summary>
        public String SwitchMonth(int month)
        {
            return (new DateTime(currentDate.Year, month, 1)).ToString("MMMM", System.Globalization.CultureInfo.CreateSpecificCulture("de")) + " " + currentDate.Year.ToString();
        }
        /// <summary>
        /// Previous month; AddMonths clamps the day, so the 31st becomes the last day of a shorter
        /// month. The event fires even though no day was clicked.
        /// </summary>
        private void Image_MouseDown(object sender, MouseButtonEventArgs e)
        {
            currentDate = currentDate.AddMonths(-1);
            InitDates(lastAufGW);
            OnDateSelectionChanged?.Invoke(this, new NewDateSelected());

        }

        /// <summary>
        /// Next month, with the same day clamping and event as the previous-month handler.
        /// </summary>
        private void Image_MouseDown_1(object sender, MouseButtonEventArgs e)
        {
            currentDate = currentDate.AddMonths(1);
            InitDates(lastAufGW);
            OnDateSelectionChanged?.Invoke(this, new NewDateSelected());
        }

        /// <summary>
        /// Jumps back to the month of today and rebuilds the grid, without raising
        /// OnDateSelectionChanged.
        /// </summary>
        private void Label_MouseDown(object sender, MouseButtonEventArgs e)
        {
            currentDate = DateTime.Now; //CURRENT
            InitDates(lastAufGW);
        }
    }
}
