/*
 * Wraps a CheckBox and raises OnCheckedChanged with the new state for both checking and
 * unchecking. SetChecked can change the state silently by detaching those handlers around the
 * assignment, while the IsChecked setter always raises the event. When UseBackColorGreen is set,
 * both paths paint the background light green when checked and transparent otherwise.
 * GetPercentage reads the label text as a number.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace KostenberechnungWPF.Controls
{
    /// <summary>
    /// Interaktionslogik für CustomCheckbox.xaml
    /// </summary>
    public partial class CustomCheckbox : UserControl

    {
        /// <summary>
        /// Only checked in SetChecked and the IsChecked setter, so a click by the user does not
        /// change the background.
        /// </summary>
        public bool UseBackColorGreen { get; set; }
        public int Id { get; set; }


        public delegate void StatusUpdateHandler(object sender, Checked e);
        public event StatusUpdateHandler OnCheckedChanged;

        /// <summary>
        /// Setting true disables hit testing; setting false re-enables it.
        /// </summary>
        public bool ReadOnly { set { this.IsHitTestVisible = !value; } }

        /// <summary>
        /// With fireEvent false, both handlers are detached around the assignment and then attached
        /// again, so no OnCheckedChanged is raised.
        /// </summary>
        public void SetChecked(bool checkd, bool fireEvent = true)
        {
            if (!fireEvent)
            {
                Checkbox.Checked -= Checkbox_Checked;
                Checkbox.Unchecked -= Checkbox_Checked;
            }
            Checkbox.IsChecked = checkd;

            if (!fireEvent)
            {
                Checkbox.Checked += Checkbox_Checked;
                Checkbox.Unchecked += Checkbox_Checked;
            }


            if (UseBackColorGreen)
            {
                if (Checkbox.IsChecked.Value)
                {
                    this.Background = (Application.Current.Resources["StaticLightGreen"] as SolidColorBrush);
                }
                else
                {
                    this.Background = new SolidColorBrush(Colors.Transparent);
                }
            }

            this.InvalidateVisual();
        }

        public bool IsChecked {
            get { return Checkbox.IsChecked.Value; }
            set
            {
                Checkbox.IsChecked = value;

                if (UseBackColorGreen)
                {
                    if (Checkbox.IsChecked.Value)
                    {
                        this.Background = (Application.Current.Resources["StaticLightGreen"] as SolidColorBrush);
                    }
                    else
                    {
                        this.Background = new SolidColorBrush(Colors.Transparent);
                    }
                }

                this.InvalidateVisual();
            }
        }

        /// <summary>
        /// "12,5 %" becomes "12.5" and parses to 12.5. Text that is still not a number after
        /// stripping makes decimal.Parse throw.
        /// </summary>
        public decimal GetPercentage { get => decimal.Parse(((string)Checkbox.Content).Replace(",", ".").Replace("%", "").Replace(" ", ""), System.Globalization.CultureInfo.InvariantCulture); }
        public string Text { get => (string)Checkbox.Content; set => Checkbox.Content = value; }
        public SolidColorBrush TextColor { set => Checkbox.Foreground = value;}

        /// <summary>
        /// Event argument carrying the new checked state.
        /// </summary>
        public class Checked
        {
            public Checked(bool nt)
            {
                IsChecked = nt;
            }
            public bool IsChecked { get; set; }
        }

        public CustomCheckbox()
        {
            InitializeComponent();

            // Both events go to one handler, so every change of state raises OnCheckedChanged.
            Checkbox.Checked += Checkbox_Checked;
            Checkbox.Unchecked += Checkbox_Checked;
        }
        private void Checkbox_Checked(object sender, RoutedEventArgs e)
        {
            // The state is read after the change, so the argument holds the new value.
            OnCheckedChanged?.Invoke(this, new Checked(IsChecked));
        }
    }
}
