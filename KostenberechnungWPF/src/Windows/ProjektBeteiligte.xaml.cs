/*
 * Manages which people take part in the current order (Globals.auftragSettings.AufGw_ID) and edits
 * their phone numbers, position, rank, contact flag and mail rows. ReloadData loads the
 * participants and all company people, then builds two trees from them: Beteiligte holds people
 * already involved, and AlleFirmen holds everyone else grouped by company. A click in either tree
 * clears the edit fields, records the clicked person in lastClicked and fills the fields from the
 * database. btnSave_MouseUp writes those fields back for lastClicked and reloads everything.
 * HasChanged is set only by manual edits and triggers a save prompt before switching person or
 * closing.
 */
using KostenberechnungWPF.Controls;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

namespace KostenberechnungWPF.Windows
{
    /// <summary>
    /// Interaktionslogik für ProjektBeteiligte.xaml
    /// </summary>
    public partial class ProjektBeteiligte : Window
    {
        /// <summary>
        /// Column layout for the mail table tblMails, handed to SetupData on every ReloadData.
        /// </summary>
        List<Globals.ColumnData> emails = new List<Globals.ColumnData>()
        {
            new Globals.ColumnData("Email", "Email", DataGridContentStyle.DataContent_DataGrid_Left, 0, false, false) ,
            new Globals.ColumnData("Bez", "Bezeichnung", DataGridContentStyle.DataContent_DataGrid_Left, 0, false, false) ,
            new Globals.ColumnData("SysMsg", "SensSysMsg", DataGridContentStyle.DataContent_DataGrid_Left, 0, false, true) ,
            new Globals.ColumnData("UseAsSender", "UseAsSender", DataGridContentStyle.DataContent_DataGrid_Left, 0, false, true)
        };

        /// <summary>
        /// Alle Beteildigten
        /// </summary>
        List<JObject> BeteiligtePersonen = new List<JObject>();
        /// <summary>
        /// Alle MAs
        /// </summary>
        List<JObject> AllePersonen = new List<JObject>();

        /// <summary>
        /// Set by manual text input or by toggling the contact checkbox, and cleared by ReloadData,
        /// AskSaveUnsaved and btnSave_MouseUp, so it tracks unsaved edits for the person currently
        /// shown.
        /// </summary>
        bool HasChanged = false;
        /// <summary>
        /// Person whose data fills the fields; save and delete act on it, and both do nothing while
        /// it is null (no selection, or a company node).
        /// </summary>
        CustomTreeView.TreePart lastClicked = null;

        public ProjektBeteiligte()
        {
            InitializeComponent();

            //Alle aufschrauben für den Seiten-Unterschied zu signalisieren
            this.Closing += ProjektBeteiligte_Closing;
            // Both trees share one click handler, which tells them apart by comparing the sender
            // with Beteiligte.
            Beteiligte.OnTreeClicked += Beteiligte_OnTreeClicked;
            AlleFirmen.OnTreeClicked += Beteiligte_OnTreeClicked;
            tele1.OnTextInput += ChangedSomeText;
            tele2.OnTextInput += ChangedSomeText;
            position.OnTextInput += ChangedSomeText;
            positionBem.OnTextInput += ChangedSomeText;
            posRang.OnTextInput += ChangedSomeText;
            projAnsprech.OnCheckedChanged += ProjAnsprech_OnCheckedChanged;

            // Save and delete stay disabled until a person is selected or edited.
            btnSave.SetEnabled = false;
            btnDel.SetEnabled = false;


            ReloadData();
        }

        private void ProjAnsprech_OnCheckedChanged(object sender, CustomCheckbox.Checked e)
        {
            HasChanged = true;
            btnSave.SetEnabled = true;
        }

        private void ChangedSomeText(object sender, CustomTextField.TextInput e)
        {
            // Only input flagged as manual counts as a change, so the handler filling the fields
            // through Text does not mark the person as edited.
            if (e.ManuelleEingabe)
            {
                HasChanged = true;
                btnSave.SetEnabled = true;
            }
        }

        private void ProjektBeteiligte_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The prompt only offers to save; closing is not cancelled either way.
            if (HasChanged)
                AskSaveUnsaved();
        }


        /// <summary>
        /// Wenn was geändert wurde und man klickt woandres, was dann?
        /// </summary>
        private void AskSaveUnsaved()
        {
            if (MessageBox.Show("Sie haben ungespeicherte Änderungen, sollen diese gespeichert werden?", "Änderungen erkannt", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
            {
                // Reuses the save button handler with null event args; it saves the fields for
                // lastClicked and then reloads the data.
                btnSave_MouseUp(btnSave, null);
            }
            // Cleared even when the user answers No, so the discarded edits are not asked about
            // again.
            HasChanged = false;
        }



        /// <summary>
        /// wenn man im Tree etwas anspricht
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Beteiligte_OnTreeClicked(object sender, CustomTreeView.ClickedTreePart e)
        {
            var senderTree = (sender as CustomTreeView);
            // Must run before the fields are cleared, because saving reads the current field
            // values and lastClicked.
            if (HasChanged)
                AskSaveUnsaved();

            //alle Felder einmal leeren
            tele1.Text = "";
            tele2.Text = "";
            position.Text = "";
            positionBem.Text = "";
            posRang.Text = "";
            projAnsprech.SetChecked(false, false);
            tblMails.SetData(new List<JObject>(), true);
            lastClicked = null;

            // A click that left no selection stops here with empty fields, lastClicked null and
            // the button states unchanged.
            if (senderTree.CurrentSelect == null)
                return;

            if (senderTree == Beteiligte)
            {
                // Clears the other tree's selection so only one tree has a selected item; delete
                // is only enabled for people already taking part.
                AlleFirmen.CurrentSelect = null;
                btnDel.SetEnabled = true;
            }
            else
            {
                Beteiligte.CurrentSelect = null;
                btnDel.SetEnabled = false;
            }


            CustomTreeView.TreePart item = senderTree.CurrentSelect;

            // Only IDs starting with "500" are loaded as persons. Company nodes fall through, so
            // the fields stay empty and lastClicked stays unset.
            if (item.ID.StartsWith("500"))
            {
                //Wenn der class modifiziert wird beim anklicken führt das zum Datenverlust!
                lastClicked = item;
                btnSave.SetEnabled = false;

                //aktualiesiert alle Texfields mit den Personenspezifischen Infos
                var info = DatabaseHandler.GetCompletePersoInfo(item.ID, Globals.auftragSettings.AufGw_ID.ToString());
                // If several rows come back, the fields keep the values of the last row; the same
                // rows then fill the mail table.
                foreach (var obj in info)
                {
                    string telef1 = obj["Telefon1"].ToString();
                    string telef2 = obj["Telefon2"].ToString();
                    tele1.Text = telef1;
                    tele2.Text = telef2;
                    posRang.Text = obj["Rang"].ToString();
                    position.Text = obj["Bez"].ToString();
                    positionBem.Text = obj["Bemerkung"].ToString();
                    projAnsprech.SetChecked(obj["ProjAnspPart"].ToString() == "True", false);
                }
                tblMails.SetData(info, true);
            }
        }

        /// <summary>
        /// Lädt alle Infos neu
        /// </summary>
        private void ReloadData()
        {
            // Reloading throws away any unsaved edits, so the flag is reset first.
            HasChanged = false;
            tblMails.SetupData(null, emails, false);
            BeteiligtePersonen = DatabaseHandler.GetProjectBeteiligte(Globals.auftragSettings.AufGw_ID.ToString());
            // BeteiligtePersonen must be loaded before GetAllFirmen runs, because GetAllFirmen
            // leaves out everyone found there.
            AllePersonen = DatabaseHandler.GetFirmaFromFika(Globals.auftragSettings.AufGw_ID.ToString(), true, false);
            GetAllFirmen();
            GetBeteiligte();

            List<string> auto = new List<string>();
            // Builds autocomplete suggestions from every known position name and, below, every
            // known position remark.
            foreach (var obj in DatabaseHandler.GetAllPosition())
            {
                auto.Add(obj["Bez"].ToString());
            }
            position.SetAutocomplete(auto);

            List<string> autoBem = new List<string>();
            foreach (var obj in DatabaseHandler.GetAllPositionBemerkung())
            {
                autoBem.Add(obj["Bemerkung"].ToString());
            }
            positionBem.SetAutocomplete(autoBem);
        }

        /// <summary>
        /// setzt die Liste der Nutzabren Firmen
        /// </summary>
        private void GetAllFirmen()
        {
            List<CustomTreeView.TreePart> Firmen = new List<CustomTreeView.TreePart>();
            // Groups people who are not yet involved under one root per ID_Firma, with roots in
            // order of first appearance. Example: rows (P1,F1), (P2,F1), (P3,F2) with P2 already
            // involved give F1 holding P1 and F2 holding P3. Each lookup scans a whole list, so
            // the cost grows with people times participants.
            foreach (var obj in AllePersonen)
            {
                string persoID = obj["ID_Perso"].ToString();
                if (BeteiligtePersonen.Find(x => x["ID_Perso"].ToString() == persoID) == null)
                {
                    //es ist keine Nutzer, der ist noch nicht beteiligt
                    string firmaID = obj["ID_Firma"].ToString();
                    //prüfe woher wir den kriegen, oder legen erstmal facking firma an
                    if (Firmen.Find(x => x.ID == firmaID) == null)
                    {
                        string firmaName = obj["Name"].ToString();
                        CustomTreeView.TreePart rootFirma = new CustomTreeView.TreePart();
                        rootFirma.ID = firmaID;
                        rootFirma.Name = firmaName;
                        Firmen.Add(rootFirma);
                    }
                    //oh wir haben ne Firma gefunden, kacke, also packen wir die Person in das Root
                    CustomTreeView.TreePart root = Firmen.Find(x => x.ID == firmaID);
                    string persoName = obj["PersonName"].ToString();
                    CustomTreeView.TreePart child = new CustomTreeView.TreePart();
                    child.ID = obj["ID_Perso"].ToString();
                    child.Name = persoName;
                    // Each child keeps its company ID in Referenz.
                    child.Referenz = root.ID;
                    root.Childs.Add(child);
                }
            }

            AlleFirmen.SetupTreeView(Firmen, false);
        }

        /// <summary>
        /// Die Personen welche schon auf einen bestimmten Auftrag beteiligt sind, mit der Angabe zu seiner Rolle / Position
        /// </summary>
        private void GetBeteiligte()
        {
            List<CustomTreeView.TreePart> Firmen = new List<CustomTreeView.TreePart>();
            // Same grouping as GetAllFirmen but with no filter, and the company name is read from
            // FirmaName instead of Name.
            foreach (var obj in BeteiligtePersonen)
            {
                {
                    string firmaID = obj["ID_Firma"].ToString();
                    //prüfe woher wir den kriegen, oder legen erstmal facking firma an
                    if (Firmen.Find(x => x.ID == firmaID) == null)
                    {
                        string firmaName = obj["FirmaName"].ToString();
                        CustomTreeView.TreePart rootFirma = new CustomTreeView.TreePart();
                        rootFirma.ID = firmaID;
                        rootFirma.Name = firmaName;
                        Firmen.Add(rootFirma);
                    }
                    //oh wir haben ne Firma gefunden, kacke, also packen wir die Person in das Root
                    CustomTreeView.TreePart root = Firmen.Find(x => x.ID == firmaID);
                    string persoName = obj["PersonName"].ToString();
                    CustomTreeView.TreePart child = new CustomTreeView.TreePart();
                    child.ID = obj["ID_Perso"].ToString();
                    child.Name = persoName;
                    child.Referenz = root.ID;
                    root.Childs.Add(child);
                }
            }

            Beteiligte.SetupTreeView(Firmen, false);
        }

        /// <summary>
        /// Speichert alle Änderungen zu der Person in die DB
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSave_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // The button is disabled and the flag cleared before the null check, so pressing save
            // with no person selected also drops the pending change state.
            btnSave.SetEnabled = false;
            HasChanged = false;
            if (lastClicked == null)
                return;

            CustomTreeView.TreePart item = lastClicked;

            string pos = position.Text;

            //Wenn der Text aus ist, ist die Verknüpfung weg!
            if (pos == "")
            {
                if (MessageBox.Show("Möchten Sie die Position der Person wirklich löchen? Sie wird aus der Beteiligten Liste entfernt.", "Löschen", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                {
                    DatabaseHandler.DeletePersoPos(item.ID);
                    ReloadData();
                }
                return;
            }

            string posBem = positionBem.Text;
            bool projAnsp = projAnsprech.IsChecked;
            int rang = posRang.GetInt;


            // Company nodes never reach here through a click, because lastClicked is only set for
            // IDs starting with 500; this guard repeats that rule.
            if (!item.ID.StartsWith("500")) //prüft ob es ne Person ist
                return;

            string telef1 = tele1.Text;
            string telef2 = tele2.Text;
            var mails = tblMails.itemsSource;
            // The person record is updated through int_ID, while the position below is keyed by
            // the string ID.
            DatabaseHandler.UpdatePerson(item.int_ID, telef1, telef2, mails);

            DatabaseHandler.SetPersoPos(pos, posBem, item.ID, projAnsp, rang);

            // Reloading rebuilds both trees so the person shows up under the right tree, and it
            // clears the fields' change state.
            ReloadData();
        }

        private void tbnDel_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // The delete button is only enabled after a click in Beteiligte, but lastClicked is
            // the state actually checked here.
            if (lastClicked == null)
                return;

            CustomTreeView.TreePart item = lastClicked;
                if (MessageBox.Show("Möchten Sie die Position der Person wirklich löchen?", "Löschen", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                {
                    DatabaseHandler.DeletePersoPos(item.ID);
                    ReloadData();
                }
        }
    }
}
