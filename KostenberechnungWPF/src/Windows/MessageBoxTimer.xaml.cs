/*
 * Shows a small dialog window with a title, wrapping message text, an optional icon and one or two
 * custom buttons, and the caller reads Result and IsCanceled after it closes. Each constructor
 * calls InitializeComponent first, because the setup helpers add children to gridder and
 * ButtonGrid, which that call creates. Either button sets choosedOne and Result, then closes the
 * window. Window_Closing turns choosedOne into IsCanceled. Closing the window any other way leaves
 * IsCanceled true and Result at its default of false.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;

namespace KostenberechnungWPF.Windows
{
    /// <summary>
    /// Interaction logic for MessageBoxTimer.xaml
    /// </summary>
    public partial class MessageBoxTimer : Window
    {
        /// <summary>
        /// True only after the confirm button's mouse-up; false after the cancel button or when the
        /// window is closed without a button.
        /// </summary>
        public bool Result { get; set; }
        /// <summary>
        /// Set in Window_Closing: false if a button closed the window, true for any other close,
        /// such as the title bar close.
        /// </summary>
        public bool IsCanceled;

        /// <summary>
        /// Set by both button handlers just before Close, so Window_Closing can tell a button close
        /// from any other.
        /// </summary>
        private bool choosedOne;

        public MessageBoxTimer(string head = "", string text = "")
        {
            InitializeComponent();
            SetupHeader(head);
            SetupText(text);
            SetupOkButton();
        }

        public MessageBoxTimer(string head, string text, string iconName)
        {
            InitializeComponent();
            SetupHeader(head);
            SetupText(text);
            SetupOkButton();
            SetIcon(iconName);
        }

        /// <summary>
        /// Two-button form: the confirm button is created with SetEnabled false, and timerSeconds
        /// is passed to its SetupTimer.
        /// </summary>
        public MessageBoxTimer(string head, string text, string iconName, string okBt, string cancelBt, int timerSeconds)
        {
            InitializeComponent();
            SetupHeader(head);
            SetupText(text);
            SetupOkButton(okBt, timerSeconds);
            SetupCancelButton(cancelBt);

            SetIcon(iconName);
        }

        /// <summary>
        /// Accepts names with or without the "Icon - " prefix, so "Info" and "Icon - Info" both
        /// resolve to "Icon - Info.png". In design mode a relative file path is used, otherwise a
        /// pack URI into the application's resources.
        /// </summary>
        private void SetIcon(string _img)
        {
            if (DesignerProperties.GetIsInDesignMode(this))
            {
                if (_img.StartsWith("Icon - "))
                {
                    this.Icon = new BitmapImage(new Uri("./KostenberechnungWPF/Icons/" + _img + ".png", UriKind.Relative));
                }
                else
                {
                    this.Icon = new BitmapImage(new Uri("./KostenberechnungWPF/Icons/Icon - " + _img + ".png", UriKind.Relative));
                }
            }
            else
            {
                if (_img.StartsWith("Icon - "))
                {
                    this.Icon = new BitmapImage(new Uri("pack://application:,,,/Icons/" + _img + ".png"));
                }
                else
                {
                    this.Icon = new BitmapImage(new Uri("pack://application:,,,/Icons/Icon - " + _img + ".png"));
                }
            }
        }

        private void SetupHeader(string header)
        {
            this.Title = header;
        }

        private void SetupText(string text)
        {
            TextBlock TextBox = new TextBlock();
            TextBox.TextWrapping = TextWrapping.Wrap;
            TextBox.Text = text;
            // Places the text in column 1, row 1 of gridder.
            Grid.SetColumn(TextBox, 1);
            Grid.SetRow(TextBox, 1);
            gridder.Children.Add(TextBox);
        }

        private void SetupOkButton()
        {
            Controls.CustomButton bt = new Controls.CustomButton();
            bt.HorizontalAlignment = HorizontalAlignment.Center;
            bt.VerticalAlignment = VerticalAlignment.Center;
            bt.Text = "Ok";
            bt.Width = 100;
            bt.Height = 28;
            bt.MouseUp += Bt_MouseUp;
            this.Margin = new Thickness(0, 0, 0, 3);
            // Column 1 of ButtonGrid; SetupCancelButton puts its button in column 2.
            Grid.SetColumn(bt, 1);
            ButtonGrid.Children.Add(bt);
        }

        private void SetupOkButton(string tx, int timerSec)
        {
            Controls.CustomButton bt = new Controls.CustomButton();
            bt.HorizontalAlignment = HorizontalAlignment.Center;
            bt.VerticalAlignment = VerticalAlignment.Center;
            bt.Width = 100;
            bt.Height = 28;
            bt.Text = tx;
            bt.SetEnabled = false;
            bt.MouseUp += Bt_MouseUp;

            Grid.SetColumn(bt, 1);
            this.Margin = new Thickness(0, 0, 0, 3);
            bt.SetupTimer(timerSec);
            ButtonGrid.Children.Add(bt);
        }

        /// <summary>
        /// Confirm handler for both Ok variants; it fires on mouse release.
        /// </summary>
        private void Bt_MouseUp(object sender, MouseButtonEventArgs e)
        {
            choosedOne = true;
            Result = true;
            this.Close();
        }

        private void SetupCancelButton(string tx)
        {
            Controls.CustomButton bt = new Controls.CustomButton();
            bt.HorizontalAlignment = HorizontalAlignment.Center;
            bt.VerticalAlignment = VerticalAlignment.Center;
            bt.Text = tx;
            bt.Width = 100;
            bt.Height = 28;
            bt.MouseDown += Bt_MouseDown;
            this.Margin = new Thickness(0, 0, 0, 3);
            Grid.SetColumn(bt, 2);
            ButtonGrid.Children.Add(bt);
        }

        /// <summary>
        /// Cancel handler, attached to MouseDown, so it fires on the press rather than the release.
        /// </summary>
        private void Bt_MouseDown(object sender, MouseButtonEventArgs e)
        {
            choosedOne = true;
            Result = false;
            this.Close();
        }

        /// <summary>
        /// Runs on every close, including the Close calls in the button handlers, which set
        /// choosedOne first.
        /// </summary>
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            if (choosedOne == true)
            {
                IsCanceled = false;
                return;
            }
            IsCanceled = true;
        }
    }
}
