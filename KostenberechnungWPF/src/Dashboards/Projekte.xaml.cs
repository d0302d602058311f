/*
 * Shows the saved projects as a clickable list and opens dialogs to create, edit or assign them.
 * The list is built from Globals.AlleProjekte the first time the control becomes visible, and it
 * is rebuilt after an assignment. Clicking selects one item and clears all the others. Choosing a
 * project stores it in Globals.projektSettings. A background thread then reads the settings and
 * hands control updates to the UI thread, which fills the dependent pages and recalculates.
 */
using KostenberechnungWPF.Sites;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using KostenberechnungWPF.Windows;
using System.Threading;
using KostenberechnungWPF.Controls;
using System.IO;

namespace KostenberechnungWPF.Dashboards
{
    /// <summary>
    /// Interaktionslogik für Projekte.xaml
    /// </summary>
    public partial class Projekte : UserControl
    {
        public Projekte()
        {
            InitializeComponent();

            this.IsVisibleChanged += Projekte_IsVisibleChanged;
        }
        private bool Init = false;
        /// <summary>
        /// Loads the list lazily: the first time the control becomes visible it calls
        /// ResetProjects, and later visibility changes do nothing. NewValue is a boxed bool, so its
        /// string form is compared with "True".
        /// </summary>
        private void Projekte_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue.ToString() == "True")
            {
                if (!Init)
                {
                    ResetProjects();
                    Init = true;
                }
            }
        }

        /// <summary>
        /// Shared instance, created on first use of the class, so other code can reach this
        /// dashboard without holding a reference.
        /// </summary>
        public static Projekte projekte = new Projekte();

        /// <summary>
        /// Clears the existing items, reloads Globals.AlleProjekte and adds one item per project.
        /// Tag keeps ID_CProj, which is later cast to int for assignment. PrjDBId keeps Proje_ID,
        /// which decides whether assignment is offered.
        /// </summary>
        public void ResetProjects()
        {
            ProjektStack.Children.Clear();
            Globals.ReadAllProjekte();

            foreach (var item in Globals.AlleProjekte)
            {
                CustomProjectItem newProj = new CustomProjectItem();
                newProj.ProjektBez = item.ProjektKz;
                newProj.ProjektName = item.Projekt;
                newProj.Tag = item.ID_CProj;
                newProj.PrjDBId = item.Proje_ID;
                newProj.MouseEnter += Item_MouseEnter;
                newProj.MouseLeave += Item_MouseLeave;
                newProj.MouseDown += Item_MouseDown;
                ProjektStack.Children.Add(newProj);
            }
        }

        CustomProjectItem lastClicked;
        /// <summary>
        /// Toggles the clicked item and clears every other item, so a second click on the same item
        /// deselects it. lastClicked is updated on every click, including one that deselects.
        /// </summary>
        private void Item_MouseDown(object sender, MouseButtonEventArgs e)
        {
            CustomProjectItem item = (CustomProjectItem)sender;
            item.Selected = !item.Selected;
            lastClicked = item;

            foreach (CustomProjectItem child in ProjektStack.Children)
            {
                if (child != item)
                {
                    child.Selected = false;
                }
            }

            // Only a newly selected item updates the assign button; a deselect leaves the button
            // as it was.
            if (item.Selected)
            {
                GetMitarbeiter(item.PrjDBId);
            }
        }

        private void Item_MouseLeave(object sender, MouseEventArgs e)
        {
            ((CustomProjectItem)sender).Hovered = false;
        }

        private void Item_MouseEnter(object sender, MouseEventArgs e)
        {
            ((CustomProjectItem)sender).Hovered = true;
        }

        private void BtnprojektNeu(object sender, MouseButtonEventArgs e)
        {
            ProjektErstellen projektErstellen = new ProjektErstellen();
            projektErstellen.ShowDialog();
        }

        /// <summary>
        /// Does nothing without a selection. The project is looked up by display name, and Find
        /// returns the first project whose Projekt matches.
        /// </summary>
        private void BtnProjektEdit(object sender, MouseButtonEventArgs e)
        {
            CustomProjectItem selected = null;

            foreach (CustomProjectItem child in ProjektStack.Children)
            {
                if (child.Selected)
                {
                    selected = child;
                }
            }

            if (selected == null)
            {
                return;
            }

            ProjektErstellen projektErstellen = new ProjektErstellen();
            projektErstellen.ChangeProjekt(Globals.AlleProjekte.Find(x => x.Projekt == selected.ProjektName));
            projektErstellen.ShowDialog();
        }

        private void BtnProjektWahl(object sender, MouseButtonEventArgs e)
        {
            CustomProjectItem selected = null;

            foreach (CustomProjectItem child in ProjektStack.Children)
            {
                if (child.Selected)
                {
                    selected = child;
                }
            }

            if (selected == null)
            {
                return;
            }

            // The chosen project becomes the global current project before any settings are read
            // for it.
            Globals.projektSettings = Globals.AlleProjekte.Find(x => x.Projekt == selected.ProjektName);

            Thread t;

            // Runs on a separate thread so the loading screen can show while the project, order
            // and page settings are read in this order.
            t = new Thread(() =>
            {
                Globals.LoadingScreen(true, 0, 0);

                checkData();
                Globals.auftragSettings.ReadSettings(Globals.projektSettings.Projekt);

                // With a constant cost of zero or less, the properties page reads its own
                // settings. Otherwise the constants are written into its fields on the UI thread
                // below.
                if (Globals.auftragSettings.ANRECHENBARE_KOSTEN_KONSTANT <= 0)
                {
                    DienstleistungEigenschaftenSite.dienstleistungEigenschaftenSite.ReadSettings();
                }
                HOAIRechnerSeite.hOAIRechnerSeite.ReadSettings();

                // Controls may only change on the UI thread, so this work goes through that page's
                // Dispatcher. Invoke blocks until it finishes, so the loading screen hides only
                // after recalculation.
                HOAIRechnerSeite.hOAIRechnerSeite.Dispatcher.Invoke(() =>
                {
                    MainWindow.MainView.ProjektAuswahl.Content = "Projekt: " + Globals.projektSettings.Projekt;

                    if (Globals.auftragSettings.ANRECHENBARE_KOSTEN_KONSTANT > 0)
                    {
                        DienstleistungEigenschaftenSite.dienstleistungEigenschaftenSite.zAusAnrech.Text = Globals.auftragSettings.ANRECHENBARE_KOSTEN_KONSTANT.ToString();
                        DienstleistungEigenschaftenSite.dienstleistungEigenschaftenSite.zKostKg300.Text = Globals.DecimalToMask(Globals.auftragSettings.KG300_KONSTANT, true);
                        DienstleistungEigenschaftenSite.dienstleistungEigenschaftenSite.zKostKg400.Text = Globals.DecimalToMask(Globals.auftragSettings.KG400_KONSTANT, true);
                    }

                    HOAIRechnerSeite.hOAIRechnerSeite.BerechneAlles();
                    // Reads MainDir/Profiles/<Projekt>/KostenListe.json for the chosen project.
                    PlanungskennwerteSeite.planungskennwerteSeite.ReadKostenListeJSON(Path.Combine(Globals.MainDir, "Profiles", Globals.projektSettings.Projekt, "KostenListe.json"));
                    PlanungskennwerteSeite.planungskennwerteSeite.SetzeBRI();
                    TGAKennwerteSeite.tGAKennwerteSeite.LoadingKennwerte();
                });

                Globals.LoadingScreen(false, 0, 0);
            });
            t.Start();
        }



        private void checkData()
        {

            Globals.projektSettings.ReadSettings(Globals.projektSettings.Projekt);
        }

        /// <summary>
        /// Only sets the assign button: a database id above zero, e.g. 5, disables it and hides the
        /// hint; an id of 0 or less enables both.
        /// </summary>
        private void GetMitarbeiter(int id_proje)
        {
            if (id_proje > 0)
            {
                ButtonZuordnen.SetEnabled = false;
                projZuordnungLab.Visibility = Visibility.Collapsed;
                return;
            }

            ButtonZuordnen.SetEnabled = true;
            projZuordnungLab.Visibility = Visibility.Visible;            
        }

        /// <summary>
        /// Uses lastClicked, passing its short name and the ID_CProj kept in Tag. After the modal
        /// dialog closes, the list is rebuilt from reloaded data.
        /// </summary>
        private void ButtonZuordnen_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (lastClicked == null)
            {
                return;
            }

            KostenberechnungWPF.Windows.ProjektZuordnenFenster projektZuordnenFenster = new KostenberechnungWPF.Windows.ProjektZuordnenFenster();
            _ = lastClicked;

            projektZuordnenFenster.SetProje(lastClicked.ProjektBez, (int)lastClicked.Tag);
            projektZuordnenFenster.ShowDialog();

            ResetProjects();
        }
    }
}
