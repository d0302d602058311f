/*
 * Runs a four-step wizard that creates a Vergabeeinheit record or reopens an existing one. The
 * panels st1 to st4 are shown one at a time, and the labels ve1 to ve4 in stepStack serve both as
 * progress markers and as navigation. lastStep holds the current step and solvedSteps the finished
 * ones. Every change of step goes through SwitchStates, which hides all panels, stops the step-3
 * poll timer and calls the setup method of the new step. Step 1 validates the header fields and
 * creates the record once, storing its id in NeueVeID, which every later database call depends on.
 * Step 2 maintains the participant list, step 3 polls until HasVergabeDvCon reports true, and step
 * 4 only shows its panel.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Data;
using System.Data.SqlTypes;
using System.Linq;
using System.Net.Mail;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using static KostenberechnungWPF.Controls.CustomTreeView;
using static KostenberechnungWPF.Globals;
using ExtensionMethods;
using System.Collections.Generic;
using KostenberechnungWPF.Controls;

namespace KostenberechnungWPF.Windows
{
    /// <summary>
    /// Interaction logic for VergabeeinheitErstellen.xaml
    /// </summary>
    public partial class VergabeeinheitErstellen : Window
    {
        /// <summary>
        /// Current wizard step, 1 to 4. SwitchStates picks the panel from it, and the hover and
        /// click handlers compare it with the number parsed from a label name such as ve3.
        /// </summary>
        int lastStep = 1;
        /// <summary>
        /// Numbers of finished steps, whose labels turn green when they are not current. The list
        /// is only read through Contains, so adding a step twice changes nothing.
        /// </summary>
        private List<int> solvedSteps = new List<int> { };

        /// <summary>
        /// Id passed in by the caller and handed to the record creation in step 1. SetupBeteiligte
        /// parses it with int.Parse, so it must hold an integer.
        /// </summary>
        string AufGw = "";
        /// <summary>
        /// Id of the record being built, as text. It stays empty until step 1 creates the record or
        /// the constructor receives an existing one.
        /// </summary>
        string NeueVeID = "";
        /// <summary>
        /// Set when an existing record is opened. From then on, a click on any step label leads
        /// back to step 2.
        /// </summary>
        private bool bearbeitet = false;
        /// <summary>
        /// Poll timer of step 3; stopped whenever the step changes or the window closes.
        /// </summary>
        private DispatcherTimer pauseTimer;

        /// <summary>
        /// Column layout of the company table, which shows one row per company.
        /// </summary>
        List<ColumnData> KGColFirma = new List<ColumnData>
        {
            new ColumnData("Name","Firmaname",DataGridContentStyle.DataContent_DataGrid_Left,0,true,false),
            new ColumnData("ID","ID_Firma",DataGridContentStyle.DataContent_DataGrid_Left,0,true,false),
        };
        List<ColumnData> KGColPerso = new List<ColumnData>
        {
            new ColumnData("Vorname","Vorname",DataGridContentStyle.DataContent_DataGrid_Left,0,true,false),
            new ColumnData("Nachname","Nachname",DataGridContentStyle.DataContent_DataGrid_Left,0,true,false),
        };
        /// <summary>
        /// Column layout of the participant table: contact data, then one column per role and one
        /// per notification flag, bound to the fields of the rows loaded for the record's
        /// participants.
        /// </summary>
        List<ColumnData> KGColBeteiligte = new List<ColumnData>
        {
            new ColumnData("Vorname","Vorname",DataGridContentStyle.DataContent_DataGrid_Left,0,true,false),
            new ColumnData("Nachname","Nachname",DataGridContentStyle.DataContent_DataGrid_Left,0,true,false),
            new ColumnData("Firma","Firmaname",DataGridContentStyle.DataContent_DataGrid_Left,0,true,false),
            new ColumnData("E-Mail","Email",DataGridContentStyle.DataContent_DataGrid_Left,0,true,false),
            
            new ColumnData("Verwantwortlich", "istKern", DataGridContentStyle.DataContent_DataGrid_Left, 0, true, true),
            new ColumnData("Prüfer (Angebote)", "istPruefer", DataGridContentStyle.DataContent_DataGrid_Left, 0, true, true),
            new ColumnData("Prüfer Rechnungen", "RechngPruef", DataGridContentStyle.DataContent_DataGrid_Left, 0, true, true),
            new ColumnData("Prüfer Nachtrag", "NachtrPruef", DataGridContentStyle.DataContent_DataGrid_Left, 0, true, true),
            new ColumnData("Bauleiter AN", "BaultrAN", DataGridContentStyle.DataContent_DataGrid_Left, 0, true, true),
            new ColumnData("SiGeKo", "SiGeKo", DataGridContentStyle.DataContent_DataGrid_Left, 0, true, true),
            new ColumnData("Bauüberwacher", "BauUeb", DataGridContentStyle.DataContent_DataGrid_Left, 0, true, true),
            new ColumnData("Projektleiter AN", "ProjltrAN", DataGridContentStyle.DataContent_DataGrid_Left, 0, true, true),
            new ColumnData("Projektsteuerer", "ProjStr", DataGridContentStyle.DataContent_DataGrid_Left, 0, true, true),
            new ColumnData("Mitarbeiter AG", "MitarbAG", DataGridContentStyle.DataContent_DataGrid_Left, 0, true, true),
            new ColumnData("Fachplaner W/M", "FachplWM", DataGridContentStyle.DataContent_DataGrid_Left, 0, true, true),

            new ColumnData("Benach. Angebot", "neuAngbtBnch", DataGridContentStyle.DataContent_DataGrid_Left, 0, true, true),
            new ColumnData("Benach. Ausshreibungen", "neuAusschrBnch", DataGridContentStyle.DataContent_DataGrid_Left, 0, true, true),
            new ColumnData("Benach. Bieterfrage", "neuFrageBnch", DataGridContentStyle.DataContent_DataGrid_Left, 0, true, true),
            new ColumnData("Benach. bei Fehler", "FehlerBnch", DataGridContentStyle.DataContent_DataGrid_Left, 0, true, true),
        };
        /// <summary>
        /// A non-empty vergabe opens an existing record. Step 1 counts as done and editing starts
        /// at step 2, so SetupVE is never reached in that case.
        /// </summary>
        public VergabeeinheitErstellen(string aufgw, string vergabe = "")
        {
            InitializeComponent();
            // Stopping the poll timer on close keeps further database polls from running after the
            // window is gone.
            Closed += (s, args) => pauseTimer?.Stop();
            AufGw = aufgw;
            if (vergabe != "")
            {
                NeueVeID = vergabe;

                lastStep = 2;
                ve1.Background = (Brush)(Application.Current.Resources["StaticLightGreen"] as SolidColorBrush);
                solvedSteps.Add(1);
                bearbeitet = true;
            }
            // The tables get their columns here but no rows; the step setup and the company
            // selection fill them later.
            tblFirma.SetupData(null, KGColFirma);
            tblPerso.SetupData(null, KGColPerso);
            tblBeteiligte.SetupData(null, KGColBeteiligte);

            tblFirma.OnSelectedCell += new CustomTable.StatusUpdateHandler(TblFirma_OnSelectedCell);
            // Shows the starting step. For a new record this runs SetupVE on the fields as they
            // stand, so an empty form fails the checks and shows a message at once.
            SwitchStates();
            tblBeteiligte.onRowEditingEnded += new KostenberechnungWPF.Controls.CustomTable.RowEditingEnd(TblBeteiligte_onRowEditingEnded);
        }

        //Hover over greift für alle 8 elemente
        private void ve1_MouseEnter(object sender, MouseEventArgs e)
        {
            // Shared hover handler. The sender is cast to CustomLabel, so it may only be attached
            // to such labels.
            CustomLabel numberView = (CustomLabel)sender;
            numberView.Background = (Brush)(Application.Current.Resources["StaticBackgroundBottom"] as SolidColorBrush);
        }
        //Hover away greift für alle 8 element
        private void ve1_MouseLeave(object sender, MouseEventArgs e)
        {

            CustomLabel numberView = (CustomLabel)sender;
            // The step number comes from the label name: ve3 gives 3. A name that is not ve
            // followed by digits makes int.Parse throw.
            int number = int.Parse(numberView.Name.Replace("ve", ""));
            // Restores the colour in order of priority: blue for the current step, otherwise green
            // if the step is finished, otherwise transparent.
            if (lastStep == number)
            {
                numberView.Background = (Brush)(Application.Current.Resources["StaticCYRIBEXLightBlueTabNormal"] as SolidColorBrush);
                return;
            }
            else
            {
                numberView.Background = new SolidColorBrush(Colors.Transparent);
                if (solvedSteps.Contains(number))
                {
                    numberView.Background = (Brush)(Application.Current.Resources["StaticLightGreen"] as SolidColorBrush);
                }
            }
        }
        /// <summary>
        /// Resets the label of the step being left, and must run before lastStep changes: green if
        /// that step is finished, otherwise no background. Every child of stepStack must be a
        /// CustomLabel, or the foreach cast throws.
        /// </summary>
        private void CheckSteps()
        {
            foreach (CustomLabel c in stepStack.Children)
            {
                if (c.Name.Replace("ve", "") == lastStep.ToString())
                {
                    int checker = int.Parse(c.Name.Replace("ve", ""));
                    if (solvedSteps.Contains(checker)) { c.Background = (Brush)(Application.Current.Resources["StaticLightGreen"] as SolidColorBrush); } else { c.Background = null; }
                }
            }
        }
        private void ve1_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // In edit mode every step click returns to step 2, whichever label was clicked.
            if (!bearbeitet)
            {
                CustomLabel numberView = (CustomLabel)sender;
                int number = int.Parse(numberView.Name.Replace("ve", ""));
                // Clicking the current step does nothing, so its panel is not rebuilt.
                if (lastStep == number) { return; }
                else
                {
                    CheckSteps();
                    lastStep = number;
                }
            }
            else
            {
                CheckSteps();
                lastStep = 2;
            }
            SwitchStates();
        }
        /// <summary>
        /// Only step 2 is gated here; the participant list must not be empty before step 3 opens.
        /// On any other step this just reruns the current step's setup, which on step 1 means
        /// validating and saving the header.
        /// </summary>
        private void Save_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if (lastStep == 2)
            {
                // Blocks only when both the filtered view and the item source hold no rows.
                if (tblBeteiligte.GetFilteredItems().Count <= 0 && tblBeteiligte.itemsSource.Count <= 0) { errorLab.Text = "Es sollte zumindest ein Beteiligter angelegt werden!"; return; }
                ve2.Background = (Brush)(Application.Current.Resources["StaticLightGreen"] as SolidColorBrush);
                lastStep = 3;
                solvedSteps.Add(2);
            }
            SwitchStates();
        }
        /// <summary>
        /// Single entry point for showing a step. Stopping the timer first ends polling whenever
        /// step 3 is left, and SetupImportPaket starts a fresh timer each time step 3 is entered.
        /// </summary>
        private void SwitchStates()
        {
            ResetViews();
            pauseTimer?.Stop();
            switch (lastStep)
            {
                case 1:
                    SetupVE();
                    break;

                case 2:
                    SetupBeteiligte();
                    break;
                case 3:
                    SetupImportPaket();
                    break;
                case 4:
                    SetupImportBieter();
                    break;
                // Numbers outside 1 to 4 leave every panel hidden.
                default:
                    break;
            }
        }
        private void ResetViews()
        {
            st1.Visibility = Visibility.Collapsed;
            st2.Visibility = Visibility.Collapsed;
            st3.Visibility = Visibility.Collapsed;
            st4.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Each of the four trimmed text fields needs at least two characters. Every check
        /// overwrites errorLab, so only the last failing message shows: with an empty number and an
        /// empty internal number, the user sees the internal-number message. On success it moves
        /// straight to step 2 by calling SetupBeteiligte itself. SwitchStates does not read the
        /// returned flag.
        /// </summary>
        private bool SetupVE()
        {
            st1.Visibility = Visibility.Visible;
            errorLab.Text = "";
            string number = veNummer.Text.Trim();
            string name = veBez.Text.Trim();
            string description = veBesch.Text.Trim();
            string internNr = veNummerIntern.Text.Trim();
            if (number.Length < 2) { errorLab.Text = "Die Ve Nummer sollte mindestens 2 Zeichen enthalten!"; }
            if (name.Length < 2) { errorLab.Text = "Die Ve Bezeichnung kann nicht leer sein!"; }
            if (description.Length < 2) { errorLab.Text = "Die Beschreibung sollte mindestens 2 Zeichen enthalten!"; }
            if (internNr.Length < 2) { errorLab.Text = "Die Interne Ve Nummer sollte mindestens 2 Zeichen enthalten!"; }
            bool chxInfogehalten = chxInfo.IsChecked;
            bool chxFunktional = chxFunkt.IsChecked;
            bool chxAllgemein = chxAllg.IsChecked;

            // The label stays blue while the step is open and turns green only after the checks
            // pass.
            ve1.Background = (Brush)(Application.Current.Resources["StaticCYRIBEXLightBlueTabNormal"] as SolidColorBrush);
            if (errorLab.Text.Length > 0) { return false; }
            // The first pass past the checks creates a record, and its returned id is used by all
            // later steps.
            if (NeueVeID.IsEmptyOrNull())
            {
                int newVE = DatabaseHandler.CreateVergabeEinheit(name, number, description, internNr, chxInfogehalten, chxFunktional, chxAllgemein, AufGw);

                NeueVeID = newVE.ToString();
            }

            ve1.Background = (Brush)(Application.Current.Resources["StaticLightGreen"] as SolidColorBrush);
            lastStep = 2;
            ve2.Background = (Brush)(Application.Current.Resources["StaticCYRIBEXLightBlueTabNormal"] as SolidColorBrush);

            solvedSteps.Add(1);
            // Panel 1 has to be hidden here because SwitchStates is bypassed.
            ResetViews();
            SetupBeteiligte();
            return true;
        }


        /// <summary>
        /// Full member list of the project, one row per person, kept for the per-company lookup. It
        /// is loaded only while empty, so later visits to step 2 do not refresh it.
        /// </summary>
        List<JObject> alleFirmen = new List<JObject>();
        private void SetupBeteiligte()
        {

            st2.Visibility = Visibility.Visible;
            ve2.Background = (Brush)(Application.Current.Resources["StaticCYRIBEXLightBlueTabNormal"] as SolidColorBrush);


            List<JObject> teilnehmer = DatabaseHandler.zFktLoadProjectMember(int.Parse(AufGw), false).toListJObject();
            if (alleFirmen.Count == 0)
            {
                alleFirmen = teilnehmer;
            }
            // Keeps the first row for each ID_Firma for the company table: rows with companies 7,
            // 7 and 9 give two rows.
            teilnehmer = teilnehmer.GroupBy(x => x["ID_Firma"]).Select(x => x.First()).ToList();

            tblFirma.SetData(teilnehmer);
            // The participant table is always reloaded from what is stored for NeueVeID.
            tblBeteiligte.SetData(DatabaseHandler.GetPersoVergabeEinheit(NeueVeID));


        }

        /// <summary>
        /// Fills the person table with every cached member whose ID_Firma text matches the selected
        /// company.
        /// </summary>
        private void TblFirma_OnSelectedCell(object sender, CustomTable.SelectedCell e)
        {
            JObject s = tblFirma.GetSelectedRow;
            if (s == null) { return; }
            string ID = s["ID_Firma"].ToString();

            List<JObject> result = alleFirmen.FindAll(x => x["ID_Firma"].ToString() == ID);
            tblPerso.SetData(result);
        }

        /// <summary>
        /// Adds the selected person through the ID_Perso and Email fields, then reloads the
        /// participant table so it shows the stored state.
        /// </summary>
        private void CustomButton_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if (tblPerso.GetSelectedRow == null) { return; }
            DatabaseHandler.AddPersoVergabeEinheit(tblPerso.GetSelectedRow["ID_Perso"].ToString(), NeueVeID, tblPerso.GetSelectedRow["Email"].ToString());
            tblBeteiligte.SetData(DatabaseHandler.GetPersoVergabeEinheit(NeueVeID));

        }

        /// <summary>
        /// Removes the selected participant. Participant rows carry the person id under Perso_ID,
        /// not ID_Perso as in the person table.
        /// </summary>
        private void CustomButton_MouseUp_1(object sender, MouseButtonEventArgs e)
        {
            if (tblBeteiligte.GetSelectedRow == null) { return; }
            JObject s = tblBeteiligte.GetSelectedRow;

            DatabaseHandler.DeletePersoFromVergabe(s["Perso_ID"].ToString(), NeueVeID);
            tblBeteiligte.SetData(DatabaseHandler.GetPersoVergabeEinheit(NeueVeID));


        }

        /// <summary>
        /// Writes the whole edited row back for its Perso_ID as soon as editing ends, so role and
        /// notification changes need no separate save.
        /// </summary>
        private void TblBeteiligte_onRowEditingEnded(object sender, CustomTable.RowEdited e)
        {
            JObject s = e.jObject;
            if (s == null) { return; }
            DatabaseHandler.UpdatePersoVergabeEinheit(s["Perso_ID"].ToString(), NeueVeID, s);
        }

        /// <summary>
        /// Step 3 waits for an external import. Without a record id no polling starts; otherwise a
        /// new timer checks every five seconds. SwitchStates has already stopped any earlier timer,
        /// so only one runs at a time.
        /// </summary>
        private void SetupImportPaket()
        {
            st3.Visibility = Visibility.Visible;
            ve3.Background = (Brush)(Application.Current.Resources["StaticCYRIBEXLightBlueTabNormal"] as SolidColorBrush);
            if (NeueVeID.IsEmptyOrNull()) { return; }
         

            pauseTimer = new DispatcherTimer();
            pauseTimer.Tick += Times_Tick;
            pauseTimer.Interval = TimeSpan.FromSeconds(5);
            pauseTimer.Start();

        }

        /// <summary>
        /// While HasVergabeDvCon returns false the step stays open, and the next tick tries again.
        /// </summary>
        private void Times_Tick(object sender, EventArgs e)
        {

           if(DatabaseHandler.HasVergabeDvCon(NeueVeID))
            {
                // Stops the timer that raised this tick so it cannot fire again before the step
                // changes.
                DispatcherTimer self = sender as DispatcherTimer;
                self.Stop();
                ve3.Background = (Brush)(Application.Current.Resources["StaticLightGreen"] as SolidColorBrush);

                lastStep = 4;
                solvedSteps.Add(3);
                // Moves to step 4 through the common switch, which stops pauseTimer once more.
                SwitchStates();
            }

        }

        /// <summary>
        /// Step 4 only shows its panel and highlights its label; no data is loaded.
        /// </summary>
        private void SetupImportBieter()
        {
            st4.Visibility = Visibility.Visible;
            ve4.Background = (Brush)(Application.Current.Resources["StaticCYRIBEXLightBlueTabNormal"] as SolidColorBrush);
        }
    }

}
