/*
 * Combines a date picker with hour and minute numeric sliders into one nullable DateTime, shown as
 * "HH:mm" in zeit next to a drawer that an image click toggles. The sliders wrap around at their
 * limits, and SetZeit refreshes the time label after each change.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace KostenberechnungWPF.Controls
{
    /// <summary>
    /// Interaction logic for CustomDateTimePicker.xaml
    /// </summary>
    public partial class CustomDateTimePicker : UserControl
    {
        bool _descriptionBold = false;
        public bool DescriptionBold { get { return _descriptionBold; } set { descr.IsBold = value; _descriptionBold = value; } }

        public string Description { get { return _description; } set { _description = value; if(_description.Length > 0) { descr.Visibility = Visibility.Visible; } else { descr.Visibility = Visibility.Collapsed; } descr.Text = _description; } }
        private string _description = "";

        public string Text
        {
            get {
                // Seconds are always "00", since GetDateTime adds only hours and minutes to the
                // date.
                if(GetDateTime == null) { return null; }
                return GetDateTime.Value.ToString("dd.MM.yyyy HH:mm:ss"); ; 

            }
            set {
                // An empty string clears the date; other text goes through DateTime.Parse with the
                // current culture and throws if it cannot be read.
                if(value == "") { SetDateTime = null;  return; }
                DateTime parsed = DateTime.Parse(value);
                SetDateTime = parsed; }
        }

        public DateTime? SetDateTime
        {
            set {
                DatePicker.SelectedDate = value;
                // Null clears the date but leaves the hour and minute sliders as they were.
                if(value == null) { return; }
                Hour.SetText(value.HasValue ? value.Value.Hour.ToString() : null);
                Minute.SetText(value.HasValue ? value.Value.Minute.ToString() : null);
                SetZeit();
            }
        }

        public DateTime? GetDateTime
        {
            get {
                if(DatePicker.SelectedDate == null) { return null; }

                // Starts at midnight of the picked date and adds the slider values, so 14 and 5
                // give 14:05.
                DateTime dt = DatePicker.SelectedDate.Value.Date;
                int hr = Hour.GetInt;
                int mn = Minute.GetInt;
                dt = dt.AddHours(hr);
                dt = dt.AddMinutes(mn);
                return dt;
            }
        }
        public CustomDateTimePicker()
        {
            InitializeComponent();
            Drawer.Visibility = Visibility.Collapsed;
            Hour.OnFullNumericChanged += Hour_OnFullNumericChanged;
            Minute.OnFullNumericChanged += Minute_OnFullNumericChanged;
        }

        private void Minute_OnFullNumericChanged(object sender, CustomNumericSlider.NewValue e)
        {
            int min = e.NewVal;
            // Wraps only in the direction of the step: 60 going up becomes 0 and -1 going down
            // becomes 59, without carrying into the hour.
            if(e.Bigger && min >= 60) { Minute.SetText("0"); }
            if (!e.Bigger && min < 0) { Minute.SetText("59"); }
            SetZeit();
        }

        private void Hour_OnFullNumericChanged(object sender, CustomNumericSlider.NewValue e)
        {
            int hr = e.NewVal;
            // Same wrap for hours: 24 going up becomes 0 and -1 going down becomes 23, and the
            // date stays unchanged.
            if (e.Bigger && hr >= 24) { Hour.SetText("0"); }
            if(!e.Bigger && hr < 0) { Hour.SetText("23"); }
            SetZeit();
        }

        private void Image_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            // The drawer starts Collapsed, but this toggle switches between Visible and Hidden.
            if(Drawer.Visibility == Visibility.Visible) { Drawer.Visibility = Visibility.Hidden; } else { Drawer.Visibility = Visibility.Visible; }
            SetZeit();
        }
        private void SetZeit()
        {
            // Pads both parts to two digits, so 9 and 5 give "09:05".
            zeit.Text = Globals.FillupStringFrontTo(Hour.GetInt.ToString(), 2, "0") + ":" + Globals.FillupStringFrontTo(Minute.GetInt.ToString(), 2, "0");
        }
    }
}
