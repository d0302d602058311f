/*
 * Handles the login page: it collects a user name and password, turns the password into a
 * lowercase hex MD5 string unless it arrives with the saved-password prefix, and checks the pair
 * through DatabaseHandler.TryLogin. After a successful login it updates the autocomplete list for
 * the user name, then runs post-login setup on a worker thread and pushes user and project details
 * into MainWindow and DashboardSeite through the dispatcher. The constructor also fills a
 * database-server picker, but only when the current Windows identity name has a fixed prefix and
 * SetupDBConnections returns a list.
 */
using System;
using System.Linq;
using System.Security;
using System.Security.Principal;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace KostenberechnungWPF.Sites
{
    /// <summary>
    /// Interaction logic for LoginSeite.xaml
    /// </summary>
    public partial class LoginSeite : UserControl
    {
        /// <summary>
        /// Set by the constructor, so it refers to the most recently constructed login page.
        /// </summary>
        public static LoginSeite loginSite;
        public LoginSeite()
        {
            InitializeComponent();
            loginSite = this;
            ReloadItems();
            Globals.GetScreenSize();
            // Pressing Return in the password box submits the login, the same as the login button.
            Password.PreviewKeyUp += Password_PreviewKeyUp;

            //for now, only shown on one specific PC
            if (!WindowsIdentity.GetCurrent().Name.StartsWith("IB-GALLENIA"))
            {
                // Any other Windows account sees no server picker, and the connection list is
                // never loaded.
                serverStack.Visibility = Visibility.Hidden;
                return;
            }

            
            var list = DatabaseHandler.SetupDBConnections();
            if (list != null)
            {
                CbxDBSERVER.SetItemsWithBinding(list, "Name");
                // Preselects the first entry whose name contains "Standard". If no entry matches,
                // Find returns null and nothing is selected.
                CbxDBSERVER.SelectedItem = list.Find(x => x.Name.Contains("Standard"));
                // The handler is attached after the preselection, so setting the initial item
                // shows no connection-changed message.
                CbxDBSERVER.SelectionChanged += CbxDBSERVER_SelectionChanged;
            }
            else
            {
                serverStack.Visibility = Visibility.Hidden;
            }
        }

        private void Password_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                // The handler reads only the input fields, so null sender and event arguments are
                // enough.
                CustomButton_MouseDown_1(null,null);
            }
        }

        private void CbxDBSERVER_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A cleared selection (index -1) is ignored rather than passed to ChangeDBConnection.
            if (CbxDBSERVER.SelectedIndex<0)
                return;
            if (DatabaseHandler.ChangeDBConnection((CbxDBSERVER.SelectedItem as KostenberechnungWPF.Controls.CustomCombobox.ComboBoxItemClass).Name.ToString()))
            {
                MessageBox.Show("Verbindung wurde geändert");
            }
            else 
            {
                MessageBox.Show("Verbindung konnte nicht verändert werden, bitte connect.cyribex prüfen lassen!");
            }
        }

        public void ReloadItems()
        {
            UserName.SetAutocomplete();
        }

        private void CustomButton_MouseDown(object sender, MouseButtonEventArgs e)
        {
            MainWindow.MainView.Close();
        }

        private void CustomButton_MouseDown_1(object sender, MouseButtonEventArgs e)
        {
            string name = UserName.InputField.Text;
            string pwd = Password.InputField.Password;

            if (name.Length < 1 || pwd.Length < 1)
            {
                MessageBox.Show("Bitte füllen Sie Ihren Nutzername und das Passwort aus!");
                return;
            }

            string hashedPwd;
            // A value that starts with the marker prefix was stored by an earlier login with "save
            // password" checked, so it is already a hash and only the prefix is removed.
            if (pwd.StartsWith("#!CYRIBEX22"))
            {
                hashedPwd = pwd.Replace("#!CYRIBEX22", "");

            }
            else
            {
                using (var hashparser = System.Security.Cryptography.MD5.Create()) 
                {
                    // Each of the 16 hash bytes becomes two lowercase hex digits, for example 0x0A
                    // becomes "0a", which gives a 32-character string.
                    hashedPwd = string.Join("", hashparser.ComputeHash(Encoding.UTF8.GetBytes(pwd)).Select(ba => ba.ToString("x2")));
                }
            }
            //validate against MSSQL Database
            if (DatabaseHandler.TryLogin(name, hashedPwd))
            {
                // Looks up an existing autocomplete entry by exact user name, so each name is
                // stored only once.
                var currAutoes = UserName.currentauto.itemList.Find(x => x.Name == name);
                if (currAutoes == null)
                {
                    if (SavePWD.IsChecked)
                    {
                        // Stores the hash with the marker prefix so that step 93 can recognise it
                        // the next time it is filled in.
                        UserName.currentauto.itemList.Add(new(name, "#!CYRIBEX22" + hashedPwd));
                    }
                    else 
                    {
                        // An empty stored password means the name is remembered but the password
                        // is not.
                        UserName.currentauto.itemList.Add(new(name, ""));
                    }
                    UserName.currentauto.WriteDownSettings();
                }
                else
                {
                    if (SavePWD.IsChecked)
                    {
                        currAutoes.pwd = "#!CYRIBEX22" + hashedPwd;
                        UserName.currentauto.itemList[UserName.currentauto.itemList.IndexOf(currAutoes)] = currAutoes;
                        UserName.currentauto.WriteDownSettings();
                    }
                    else
                    {
                        currAutoes.pwd = "";
                        UserName.currentauto.itemList[UserName.currentauto.itemList.IndexOf(currAutoes)] = currAutoes;
                        UserName.currentauto.WriteDownSettings();
                    }
                }

                // Login setup runs off the UI thread, and every control change inside it goes
                // through Dispatcher.BeginInvoke.
                Thread x = new Thread(() => 
                {
                    Globals.WriteToLog("after login");
                    Globals.LoadingScreen(true);
                    MainWindow.MainView.SetupAfterLogin();
                    DatabaseHandler.SetInitLicense();
                    MainWindow.MainView.Dispatcher.BeginInvoke( () =>
                    {
                        MainWindow.MainView.loginscreen.Visibility = Visibility.Hidden;
                            MainWindow.MainView.userstate.username.Content = DatabaseHandler.ActualUser.login;
                            MainWindow.MainView.userstate.Vorzuname.Content = DatabaseHandler.ActualUser.name + " " + DatabaseHandler.ActualUser.nachname;
                            MainWindow.MainView.userstate.Mail.Content = DatabaseHandler.ActualUser.email;
                            MainWindow.MainView.userstate.Firma.Content = DatabaseHandler.ActualUser.firma;
                            DashboardSeite.dash.welcome.Content = "Willkommen zurück " + DatabaseHandler.ActualUser.name + " " + DatabaseHandler.ActualUser.nachname + ".";
                            // The last opened project ID is shown only when it is positive; 0 or a
                            // negative value hides the last-project controls.
                            int proj = DatabaseHandler.GetLastOpenedProject();
                            //wenn es nur ein Projekt gibt, setze dieses als das Standardprojekt für den angemeldeten Benutzer
                            if (Globals.AlleProjekte.Count == 1)
                            {
                                proj = Globals.AlleProjekte.First().ID_CProj;
                                DashboardSeite.dash.SetProjectAsDefault();
                                return;
                            }
                            if (proj > 0)
                            {
                                DashboardSeite.dash.lastProjStack.Visibility = Visibility.Visible;
                                DashboardSeite.dash.btnLastprj.Visibility = Visibility.Visible;
                                // If no loaded project has that ID, the text is set to an empty
                                // string.
                                string pp = Globals.AlleProjekte.Find(x => x.ID_CProj == proj)?.Projekt;
                                DashboardSeite.dash.gotProj.Text = pp ?? "";
                            }
                            else
                            {
                                DashboardSeite.dash.lastProjStack.Visibility = Visibility.Hidden;
                                DashboardSeite.dash.btnLastprj.Visibility = Visibility.Hidden;
                            }
                    });
                    // BeginInvoke does not wait for the queued block, so the loading screen can be
                    // turned off before that block has run.
                    Globals.LoadingScreen(false);
                });
                x.Start();
            }
            else
            {
                MessageBox.Show("Benutzername oder Passwort sind nicht korrekt!");
            }
        }
    }
}
