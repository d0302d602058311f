/*
 * Shows the known projects as a clickable list, filters it by search text and loads the chosen
 * project into the rest of the application. Each rebuild clears ProjektStack and adds one
 * CustomProjectItem per matching entry of Globals.AlleProjekte, wiring hover, click and
 * double-click handlers. Choosing a project sets Globals.projektSettings, then a background thread
 * reads settings and fee tables and hands UI updates to the dispatcher. The static field holds the
 * most recently constructed instance so other code can reach it.
 */
using KostenberechnungWPF.Controls;
using System;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using KostenberechnungWPF.Windows;
using static KostenberechnungWPF.Dashboards.Zeiterfassung;
using KostenberechnungWPF.PDF;
using System.IO;

namespace KostenberechnungWPF.Sites
{
    /// <summary>
    /// Interaction logic for ProjektAuswahlSeite.xaml
    /// </summary>
    public partial class ProjektAuswahlSeite : UserControl
    {
        /// <summary>
        /// Assigned in the constructor, so it refers to the last instance created.
        /// </summary>
        public static ProjektAuswahlSeite projektAuswahlSeite;
        public ProjektAuswahlSeite()
        {
            InitializeComponent();
            projektAuswahlSeite = this;

            // Events

            tbxSuche.OnTextInput += TbxSuche_OnTextInput;

            // The list is rebuilt each time the page changes visibility, so changes to
            // Globals.AlleProjekte show up when the user returns.
            this.IsVisibleChanged += ProjektAuswahlSeite_IsVisibleChanged;

            // Methoden

            ResetProjects();
        }

        /// <summary>
        /// IsVisibleChanged fires when the page is shown and when it is hidden, so the button check
        /// and the rebuild run in both directions.
        /// </summary>
        private void ProjektAuswahlSeite_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Nur Admins oder Benutzer der Firma 30000000 dürfen ein neues Projekt erstellen
            if (DatabaseHandler.ActualUser.IsAdmin || DatabaseHandler.ActualUser.idfirma == 30000000)
            {
                projNew.Visibility = Visibility.Visible;
            }
            else
            {
                projNew.Visibility = Visibility.Collapsed;

            }

            ResetProjects();
        }

        private void TbxSuche_OnTextInput(object sender, CustomTextField.TextInput e)
        {
            // With fewer than two characters the unfiltered list is shown, so "A" shows every
            // project and "AB" starts filtering.
            if(tbxSuche.Text.Length < 2)
            {
                ResetProjects();
                return;
            }

            string tb = tbxSuche.Text;
            ProjektStack.Children.Clear();
            foreach (Globals.ProjektSettings item in Globals.AlleProjekte)
            {
                // Case-insensitive substring match on either the project name or ProjektKz, so
                // "lab" matches a project named "Labor".
                if (item.Projekt.ToLower().Contains(tb.ToLower()) || item.ProjektKz.ToLower().Contains(tb.ToLower()))
                {
                    CustomProjectItem ci = new CustomProjectItem();
                    
                    ci.ProjektBez = item.ProjektKz;
                    ci.ProjektName = item.Projekt;
                    ci.MouseEnter += Item_MouseEnter;
                    ci.MouseLeave += Item_MouseLeave;
                    ci.MouseDown += Item_MouseDown;
                    ci.MouseDoubleClick += Item_MouseDoubleClick;

                    ProjektStack.Children.Add(ci);
                }
            }
        }

        public void ResetProjects()
        {
            // Clearing first keeps entries from being added twice; every new item gets its own
            // handler subscriptions.
            ProjektStack.Children.Clear();
            foreach (Globals.ProjektSettings item in Globals.AlleProjekte)
            {
                CustomProjectItem ci = new CustomProjectItem();

                ci.ProjektBez = item.ProjektKz;
                ci.ProjektName = item.Projekt;
                ci.MouseEnter += Item_MouseEnter;
                ci.MouseLeave += Item_MouseLeave;
                ci.MouseDown += Item_MouseDown;
                ci.MouseDoubleClick += Item_MouseDoubleClick;

                ProjektStack.Children.Add(ci);
            }
        }

        private void Item_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            AuswahlProjekt();
        }

        private void Item_MouseDown(object sender, MouseButtonEventArgs e)
        {
            CustomProjectItem cpi = (CustomProjectItem)sender;
            // Clicking toggles, so clicking a selected item deselects it; the loop then deselects
            // all others, leaving at most one selected item.
            cpi.Selected = !cpi.Selected;

            foreach (CustomProjectItem c in ProjektStack.Children)
            {
                if (c != cpi)
                {
                    c.Selected = false;
                }
            }
        }

        private void Item_MouseLeave(object sender, MouseEventArgs e)
        {
            CustomProjectItem cpi = (CustomProjectItem)sender;
            cpi.Hovered = false;
        }

        private void Item_MouseEnter(object sender, MouseEventArgs e)
        {
            CustomProjectItem cpi = (CustomProjectItem)sender;
            cpi.Hovered = true;
        }

        private void BtnprojektNeu(object sender, MouseButtonEventArgs e)
        {
            // ShowDialog blocks until the dialog closes; only then are the list rebuilt and
            // profile settings and the project list re-read.
            ProjektErstellen pe = new ProjektErstellen();
            pe.ShowDialog();
            ResetProjects();
            Globals.profileSettings.ReadSettings();
            Globals.ReadAllProjekte();
        }
        private void BtnProjektEdit(object sender, MouseButtonEventArgs e)
        {
            // If several items were selected the last one in the stack wins; with none the method
            // returns without opening the dialog.
            CustomProjectItem selected = null;
            foreach (CustomProjectItem c in ProjektStack.Children)
            {
                if (c.Selected)
                {
                    selected = c;
                }
            }

            if (selected == null)
            {
                return;
            }

            ProjektErstellen pe = new ProjektErstellen();
            // The project is located by its displayed name, taking the first entry whose Projekt
            // matches.
            pe.ChangeProjekt(Globals.AlleProjekte.Find(x => x.Projekt == selected.ProjektName));
            pe.ShowDialog();
        }

        /// <summary>
        /// Works on Globals.projektSettings, which the caller sets beforehand. The "gesamt" timer
        /// started here is stopped at the end of the dispatcher block.
        /// </summary>
        public void AuswahlProjektVonName(string nt)
        {
            Globals.MeasureTimeFromString("gesamt");
            // Reading settings and Excel tables runs off the UI thread; any access to controls
            // inside must go through Dispatcher.Invoke.
            Thread thread = new Thread(() =>
            {
                try
                {
                    Globals.MeasureTimeFromString("settings");
                    Globals.LoadingScreen(true, 0, 0, "", 0, 0);
                    // Project settings are read first because the order settings are then read
                    // using the project name.
                    checkData();
                    Globals.auftragSettings.ReadSettings(Globals.projektSettings.Projekt);
                    Globals.MeasureTimeFromString("settings");

                    string ur1 = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Excel", @"Honorartafel.xlsx");
                    // A missing fee table only writes its path to the console; the table is not
                    // loaded and loading continues.
                    if (!File.Exists(ur1))
                    {
                        Console.WriteLine(ur1);
                    }
                    else
                    {
                        Globals.ReadHonorTafelDEP(ur1);
                    }

                    string ur2 = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Excel", @"Honorartafel-TGA.xlsx");
                    if (!File.Exists(ur2))
                    {
                        Console.WriteLine(ur2);
                    }
                    else
                    {
                        Globals.ReadHonorTafelTGA(ur2);
                    }

                    // A non-positive constant means the service-properties page reads its own
                    // settings; a positive one is written into that page's fields further down
                    // instead.
                    if (Globals.auftragSettings.ANRECHENBARE_KOSTEN_KONSTANT <= 0)
                    {
                        DienstleistungEigenschaftenSite.dienstleistungEigenschaftenSite.ReadSettings();
                    }

                    Globals.MeasureTimeFromString("hoai");
                    HOAIRechnerSeite.hOAIRechnerSeite.ReadSettings();
                    Globals.MeasureTimeFromString("hoai");
                    // Invoke is synchronous, so the thread waits for all UI updates to finish
                    // before the loading screen is turned off.
                    HOAIRechnerSeite.hOAIRechnerSeite.Dispatcher.Invoke(() =>
                    {
                        // An AufGw_ID of 0 marks the project as virtual, e.g. "Projekt: X -
                        // Virtuell".
                        MainWindow.MainView.ProjektAuswahl.Content = "Projekt: " + Globals.projektSettings.Projekt + (Globals.auftragSettings.AufGw_ID == 0 ? " - Virtuell" : "");

                        // Wenn keine Auftragsgeberid zugeordnet ist, dann kommt eine Warunung
                        if (Globals.auftragSettings.AufGw_ID == 0)
                        {
                            MessageBox.Show("Dieses Projekt besitzt keine Zuordnung im WEB. Das Projekt kann also nur eingeschränkt genutzt werden!","Keine AufGw");
                        }

                        if (Globals.auftragSettings.ANRECHENBARE_KOSTEN_KONSTANT > 0)
                        {
                            // The constant values are pushed into the input fields before
                            // recalculation so BerechneAlles works with them.
                            DienstleistungEigenschaftenSite.dienstleistungEigenschaftenSite.zAusAnrech.Text = Globals.auftragSettings.ANRECHENBARE_KOSTEN_KONSTANT.ToString();
                            DienstleistungEigenschaftenSite.dienstleistungEigenschaftenSite.zKostKg300.Text = Globals.DecimalToMask(Globals.auftragSettings.KG300_KONSTANT, true);
                            DienstleistungEigenschaftenSite.dienstleistungEigenschaftenSite.zKostKg400.Text = Globals.DecimalToMask(Globals.auftragSettings.KG400_KONSTANT, true);
                        }

                        // Recalculation runs after the fields are filled and before the dependent
                        // pages load their data.
                        HOAIRechnerSeite.hOAIRechnerSeite.BerechneAlles();

                        // The cost list is read from the project's folder under Profiles in
                        // Globals.MainDir.
                        PlanungskennwerteSeite.planungskennwerteSeite.ReadKostenListeJSON(Path.Combine(Globals.MainDir, @"Profiles", Globals.projektSettings.Projekt, @"KostenListe.json"));
                        PlanungskennwerteSeite.planungskennwerteSeite.SetzeBRI();
                        // TGA-Kennwerte laden
                        TGAKennwerteSeite.tGAKennwerteSeite.LoadingKennwerte();

                        PDFCreatorSite.pDFCreatorSite.ReloadSite();

                        // Admin tab, dashboard placeholder and export button are enabled only once
                        // a project has loaded.
                        MainWindow.MainView.TabAdmin.Visibility = Visibility.Visible;

                        
                        DashboardSeite.dash.noProj.Visibility = Visibility.Collapsed;
                        zeiterfassung.BtnExport.IsEnabled = true;
                        zeiterfassung.BtnExport.Opacity = 1;

                        // Shows the brief "project selected" confirmation overlay.
                        SetAnim();

                        DatabaseHandler.SetLastOpenedProject(Globals.projektSettings.ID_CProj);

                        // Jeden Projektwechsel ist auch ein Lizenzcheck, einfach um verwaiste Sperren zu beheben
                        DatabaseHandler.CheckDBForLicenses();

                        DashboardSeite.dash.GetWebMessages();

                        Globals.MeasureTimeFromString("gesamt");
                    });
                }
                catch (Exception e)
                {
                    // Errors from loading or from the dispatcher block are logged, and the loading
                    // screen is still turned off afterwards because that call sits after the
                    // catch.
                    Globals.WriteToLog(e, "AuswahlProjektVonName");
                }
                Globals.LoadingScreen(false, 0, 0, "", 0, 0);
            });
            thread.Start();
        }

        private void AuswahlProjekt()
        {
            CustomProjectItem selected = null;
            foreach (CustomProjectItem c in ProjektStack.Children)
            {
                if (c.Selected)
                {
                    selected = c;
                }
            }

            if (selected == null)
            {
                return;
            }

            // The global current project is set before loading starts, since the loader reads it
            // rather than its parameter.
            Globals.projektSettings = Globals.AlleProjekte.Find(x => x.Projekt == selected.ProjektName);
            AuswahlProjektVonName(Globals.projektSettings.Projekt);
        }

        private void BtnProjektWahl(object sender, MouseButtonEventArgs e)
        {
            AuswahlProjekt();
        }

        private void checkData()
        {
            // Re-reads the stored settings of the current project by its name.
            Globals.projektSettings.ReadSettings(Globals.projektSettings.Projekt);
        }


        private void SetAnim()
        {
            projektAusgewählt.Opacity = 1;
            projektAusgewählt.IsHitTestVisible = true;

            // The overlay stays visible for two seconds, then fades over 0.7 seconds.
            // FillBehavior.Stop restores the base value when the animation ends, so the Completed
            // handler sets opacity to 0 explicitly and turns off hit testing so the hidden overlay
            // does not block clicks.
            DoubleAnimation anim = new DoubleAnimation();
            anim.To = 0.0;
            anim.BeginTime = TimeSpan.FromSeconds(2);
            anim.Duration = TimeSpan.FromSeconds(0.7);
            anim.FillBehavior = FillBehavior.Stop;

            anim.Completed += (s, a) =>
            {
                projektAusgewählt.Opacity = 0;
                projektAusgewählt.IsHitTestVisible = false;
            };

            projektAusgewählt.BeginAnimation(UserControl.OpacityProperty, anim);
        }


    }
}
