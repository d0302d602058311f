/*
 * Hosts the main window. The constructor hooks process-wide exception logging and the close guard,
 * and records the UI thread id. Window_Loaded publishes this instance and its loading and
 * saved-label elements through static fields and Globals, then sets up the database and fonts.
 * SetupAfterLogin reads profile, project and cost-group data, then fills site controls on the
 * dispatcher. SetupLocalSoftware copies program files, settings files and data folders into a
 * folder under Documents, starts the copied executable and closes this window.
 */
using KostenberechnungWPF.Controls;
using KostenberechnungWPF.Sites;
using Newtonsoft.Json.Linq;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

namespace KostenberechnungWPF {
    /// <summary>
    /// Interaktionslogik für MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window {
        public ScrollViewer DashParent;

        /// <summary>
        /// Set in Window_Loaded, so it stays null until the window has loaded.
        /// </summary>
        public static MainWindow MainView;
        /// <summary>
        /// Holds the selected index of the custom tab control, or -1 when the first tab (index 0)
        /// or no tab is selected; see CustomTabControl_SelectionChanged.
        /// </summary>
        public static int FirmaIDSelection = -1;
        public static CustomTabItem ClickedItm = null;
        public static TabItem jsonTab;
        /// <summary>
        /// Managed thread id of the thread that constructs the window, which for a WPF window is
        /// its UI thread.
        /// </summary>
        public static int mainThreadId;

        public MainWindow() {
            InitializeComponent();
            // The handler only writes the exception to the log; it does not stop the runtime from
            // terminating the process afterwards.
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
            Closing += MainWindow_Closing;
            mainThreadId = Thread.CurrentThread.ManagedThreadId;

            loginscreen.Visibility = Visibility.Visible;

            // The help handler is attached only when a Helper folder exists under Globals.MainDir;
            // otherwise the help image is collapsed and never gets a click handler.
            if (!Directory.Exists(Globals.MainDir + "Helper")) {
                HelpImage.Visibility = Visibility.Collapsed;
            } else
                HelpImage.MouseDown += HelpImage_MouseDown;

        }

        private void HelpImage_MouseDown(object sender, MouseButtonEventArgs e) {
            zClassOfficeHelper.Init(CyribexHelperGrid, HelperText, TabCommonAll, WindowMainGrid, magniBorder, magnifyingGlass);
        }

        private void MainWindow_Closing(object sender, CancelEventArgs e) {
            // With no background work the window closes without asking. Otherwise Yes lets the
            // close proceed, and any other answer sets Cancel so the window stays open.
            if (Dashboards.Drohne.drohne.workInProgress) {
                MessageBoxResult messageBoxResult = MessageBox.Show("Es werden noch Hintergrundprozesse ausgeführt. Wollen Sie das Programm wirklich schließen?", 
                    "Hintergrund arbeiten im Gange", MessageBoxButton.YesNo);
                if(messageBoxResult == MessageBoxResult.Yes) {
                    return;
                }
                e.Cancel = true;
            }
        }

        private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e) {
            Globals.WriteToLog(e.ExceptionObject.ToString());
        }

        /// <summary>
        /// Copies the program into Documents\CYRIBEX-Office, overwriting existing files, then
        /// starts that copy and closes this instance.
        /// </summary>
        private void SetupLocalSoftware() {
            // SpecialFolder.Personal resolves to the user's Documents folder on Windows.
            string docPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            string ApplicationPath = Path.Combine(docPath, "CYRIBEX-Office");
            if (!Directory.Exists(ApplicationPath))
                Directory.CreateDirectory(ApplicationPath);
            // Only .exe, .dll and .json files are copied from the Version subfolder, flat and
            // without its subfolders, overwriting same-named files in the target. The extension
            // match is case-sensitive, so a file ending in .DLL is skipped.
            foreach (string file in Directory.GetFiles(Path.Combine(Globals.MainDir, "Version"))) {
                FileInfo fileInfo = new(file);
                if (fileInfo.Extension == ".exe" || fileInfo.Extension == ".dll" || fileInfo.Extension == ".json")
                    File.Copy(file, Path.Combine(ApplicationPath, fileInfo.Name), true);
            }
            // From MainDir itself only files with the three listed configuration and data
            // extensions are copied.
            foreach (string file in Directory.GetFiles(Globals.MainDir)) {
                FileInfo fileInfo = new(file);
                if (fileInfo.Extension == ".cfg" || fileInfo.Extension == ".nsb"
                    || fileInfo.Extension == ".cyribex")
                    File.Copy(file, Path.Combine(ApplicationPath, fileInfo.Name), true);
            }
            System.Collections.Generic.List<string> dirsNeeded = new() {
                    "Profiles",
                    "Excel",
                    "PDFResources",
                    "Rechnungen"
                };
            // Each listed folder is created in the target first, so CopyFilesRecursively has an
            // existing root. If a source folder is missing, GetDirectories throws
            // DirectoryNotFoundException.
            foreach (string filespath in dirsNeeded) {
                DirectoryInfo sourceDir = new(Path.Combine(Globals.MainDir, filespath));
                if (!Directory.Exists(Path.Combine(ApplicationPath, filespath)))
                    Directory.CreateDirectory(Path.Combine(ApplicationPath, filespath));
                DirectoryInfo destinationDir = new(Path.Combine(ApplicationPath, filespath));

                CopyFilesRecursively(sourceDir, destinationDir);
            }
            // The presence of the copied executable counts as success; the copy is started before
            // this window closes.
            if (File.Exists(ApplicationPath + "/CYRIBEX Office.exe")) {
                Process.Start(ApplicationPath + "/CYRIBEX Office.exe");
                Close();

            } else {
                _ = MessageBox.Show("Beim kopieren liegt ein Fehler vor, bitte beim Administrator melden :(");
            }
        }

        /// <summary>
        /// Works depth-first: each subfolder is created under target (CreateSubdirectory also
        /// succeeds if it already exists) and filled before this level's files are copied,
        /// overwriting same-named files. Files in target with no counterpart in source are left in
        /// place.
        /// </summary>
        public void CopyFilesRecursively(DirectoryInfo source, DirectoryInfo target) {
            foreach (DirectoryInfo dir in source.GetDirectories()) {
                CopyFilesRecursively(dir, target.CreateSubdirectory(dir.Name));
            }
            foreach (FileInfo file2 in source.GetFiles()) {
                file2.CopyTo(Path.Combine(target.FullName, file2.Name), true);
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e) {
            // These assignments come before the first Globals.LoadingScreen call in this handler.
            MainWindow.MainView = this;
            Globals.LoadingGrid = LoadingScreen;
            Globals.SavedLabel = SavedLabel;
            // The loading screen covers the version check, database setup and font setup, and is
            // hidden again at the end of this handler.
            Globals.LoadingScreen(true, 0, 0, "", 0, 0);
            

            DatabaseHandler.GetOnlineVersion();
            string docPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            string ApplicationPath = Path.Combine(docPath, "CYRIBEX-Office" + "\\");
            
            TabAdmin.Visibility = Visibility.Collapsed;


            DatabaseHandler.SetupDatabase();
            Globals.SetupFonts();
            
            Globals.LoadingScreen(false, 0, 0, "", 0, 0);
        }

        public void SetupAfterLogin() {
            // Settings are read first so that the BPISave copy below takes the freshly read
            // profile value.
            Globals.profileSettings.ReadSettings();
            Globals.ReadAllProjekte();

            
            // The cost-group workbook is looked up next to the executable. If it is missing, only
            // its path is written to the console and no cost names are loaded.
            string KGexcel = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Excel", "Kostengruppen.xlsx");
            if (!System.IO.File.Exists(KGexcel))
                Console.WriteLine(KGexcel);
            else
                Globals.ReadKostenNamen(KGexcel);

            Globals.projektSettings.BPISave = Globals.profileSettings.BPISave;

            // BeginInvoke queues these UI updates asynchronously. When this method runs on the UI
            // thread, they run after it returns. The queued work also hides the loading screen.
            this.Dispatcher.BeginInvoke(
                    new Action(() => {
                        Sites.Rechnungsgrundlage.rechnungsgrundlage.listView.CanAddRows = true;
                        Sites.Rechnungsgrundlage.rechnungsgrundlage.listView.IsReadOnly = false;

                        Sites.Json2DBSeite.jsonSite.MainV.Text = DatabaseHandler.CurrentVersion.Main.ToString();
                        Sites.Json2DBSeite.jsonSite.SubV.Text = DatabaseHandler.CurrentVersion.Sub.ToString();
                        Sites.Json2DBSeite.jsonSite.FixV.Text = DatabaseHandler.CurrentVersion.Fix.ToString();

                        Globals.LoadingScreen(false, 0, 0, "", 0, 0);
                    }));
        }
        private void CustomTabControl_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            CustomTabControl source = (CustomTabControl)sender;
            // Index 0 and -1 (no selection) both map to -1; selecting the third tab, for example,
            // gives 2.
            if (source.SelectedIndex <= 0) {
                FirmaIDSelection = -1;
            } else {
                FirmaIDSelection = source.SelectedIndex;
            }

        }

        private void Grid_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e) {

        }

        private void DashParent_Initialized(object sender, EventArgs e) {
            DashParent = (ScrollViewer)sender;
        }

        private void Window_PreviewMouseDown(object sender, MouseButtonEventArgs e) {
            // Runs in the tunneling preview phase, so any mouse press in the window calls
            // userstate.HideAll before child elements handle the press.
            userstate.HideAll();
        }
    }
}
