/*
 * Code-behind for a user status control with a drop-down menu, a notification marker and a label
 * for the local version. Clicking the panel toggles the menu and re-applies license state to the
 * tabs of the licensed office sites. A confirmed logout starts a worker thread that shows the
 * loading screen. Meanwhile the main dispatcher clears the login fields, shows the login screen
 * and replaces the current user.
 */
using System;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace KostenberechnungWPF.Controls
{
    /// <summary>
    /// Interaction logic for customUserStatecontrol.xaml
    /// </summary>
    public partial class customUserStatecontrol : UserControl
    {
        public customUserStatecontrol()
        {
            InitializeComponent();
            // Filled at construction from DatabaseHandler.CurrentVersion; the public method can
            // refresh it later.
            SetCurrentVersion();
        }

        public void SetNotifaction(bool notif)
        {
            if (notif)
            {
                NotificationAvail.Visibility = Visibility.Visible;
            }
            else
            {
                // Hidden rather than Collapsed, so the marker keeps its layout space.
                NotificationAvail.Visibility = Visibility.Hidden;
            }
        }

        #region Eventhandler

        private void StackPanel_MouseEnter(object sender, MouseEventArgs e)
        {
            (sender as StackPanel).Background = new SolidColorBrush(System.Windows.Media.Colors.LightGray);
        }

        private void StackPanel_MouseLeave(object sender, MouseEventArgs e)
        {
            (sender as StackPanel).Background = new SolidColorBrush(System.Windows.Media.Colors.Transparent);
        }

        public void HideAll()
        {
            // Hide the menu
            Stackert.Visibility = Visibility.Hidden;
        }

        private void StackPanel_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Both Collapsed and Hidden count as closed; an open menu is hidden, not collapsed.
            if (Stackert.Visibility == Visibility.Collapsed || Stackert.Visibility == Visibility.Hidden)
            {
                Stackert.Visibility = Visibility.Visible;
            }
            else
            {
                Stackert.Visibility = Visibility.Hidden;
            }
            
            // Licenses are re-read from the database on every click, whether the menu opens or
            // closes, and then each tab's usability is reset from its CanUse value.
            DatabaseHandler.CheckDBForLicenses();
            Globals.OfficeSitesLicensed.ForEach(x => {
                x.TabItems.ForEach(y => {
                    y.SetUse(y.CanUse);
                });
            });
        }

        private void UserControl_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Leaves the preview event unhandled so it keeps routing to the child elements.
            e.Handled = false;
        }

        private void CustomButton_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Only Yes logs out; No and Cancel leave everything unchanged.
            if (MessageBox.Show("Möchten Sie sich wirklich ausloggen?", "Ausloggen", MessageBoxButton.YesNoCancel) == MessageBoxResult.Yes)
            {
                // Runs off the UI thread; BeginInvoke only queues the reset on the main window's
                // dispatcher, so LoadingScreen(false) does not wait for it.
                Thread thread = new Thread(() => {
                    Globals.LoadingScreen();

                    MainWindow.MainView.Dispatcher.BeginInvoke(new Action(() => {
                        MainWindow.MainView.loginscreen.Password.InputField.Password = "";
                        MainWindow.MainView.loginscreen.UserName.InputField.Text = "";
                        MainWindow.MainView.loginscreen.UserName.SetAutocomplete();
                        MainWindow.MainView.loginscreen.Visibility = Visibility.Visible;                        
                        DatabaseHandler.ActualUser = new DatabaseHandler.User();
                        
                    }));
                    Globals.LoadingScreen(false);
                });
                thread.Start();
                
                HideAll();
            }
        }

        #endregion Eventhandler

        #region Methods

        public void SetCurrentVersion()
        {
            this.Versionsnummer.Text = $"Lokal: {DatabaseHandler.CurrentVersion.GetVersion()}";
        }

        #endregion Methods
    }
}
