/*
 * Shows the companies of the current project and, for the one selected, its persons, addresses,
 * trade and category assignments and per-person details. Becoming visible runs a setup once per
 * project: it wires the handlers, configures the grids and loads the company table. Selecting a
 * company starts a BackgroundWorker that fills shared lists off the UI thread, and its completion
 * handler pushes them into the controls. Clicking a person starts a second worker that returns an
 * object array, which its completion handler unpacks by index. Buttons open modal dialogs, and the
 * Excel import reads every sheet on a separate thread before showing an import window.
 */
using ExcelDataReader;
using KostenberechnungWPF.Controls;
using KostenberechnungWPF.Windows;
using Microsoft.Win32;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

using static ExtensionMethods.ExtensionClass;

namespace KostenberechnungWPF.Sites
{
    public partial class FirmenPersoSeite : UserControl
    {
        /// <summary>
        /// Columns of the addresses grid; the second argument of each entry is the JObject key the
        /// grid reads, which must match a field produced by GetFirmaInfo, such as
        /// "Zweigstellenname".
        /// </summary>
        private List<Globals.ColumnData> KGColumns = new List<Globals.ColumnData>()
        {
            new Globals.ColumnData("Hauptsitz", "Hauptsitz", DataGridContentStyle.DataContent_DataGrid_Left, 80, false, true),
            new Globals.ColumnData("Zweigstelle", "Zweigstellenname", DataGridContentStyle.DataContent_DataGrid_NoTextWrap, 0, true, false),
        };
        /// <summary>
        /// Columns of the company category grid fiKateg; the "Aktiv" key is read from the objects
        /// returned by HoleFirmaKategs.
        /// </summary>
        private List<Globals.ColumnData> KG1Columns = new List<Globals.ColumnData>()
        {
            new Globals.ColumnData("Bezeichnung", "Bezeichnung", DataGridContentStyle.DataContent_DataGrid_Left, 0, true, false),
            new Globals.ColumnData("Aktiv", "Aktiv", DataGridContentStyle.DataContent_DataGrid_NoTextWrap, 80, true, true),
        };
        /// <summary>
        /// Shared by fiBgwerk and peBgwerk; "BGwrk_ID" is also the key Bg_DoWork1 uses to match a
        /// person's trades against the full trade list.
        /// </summary>
        private List<Globals.ColumnData> KG2Columns = new List<Globals.ColumnData>()
        {
            new Globals.ColumnData("Bezeichnung", "Bezeichnung", DataGridContentStyle.DataContent_DataGrid_Left, 0, true, false),
            new Globals.ColumnData("Nr", "BGwrk_ID", DataGridContentStyle.DataContent_DataGrid_Left, 80, true, false),
            new Globals.ColumnData("Aktiv", "Aktiv", DataGridContentStyle.DataContent_DataGrid_NoTextWrap, 80, true, true),
        };
        /// <summary>
        /// Columns of peMails; the keys match the JObjects built from mail rows in Bg_DoWork1.
        /// </summary>
        private List<Globals.ColumnData> KG3Columns = new List<Globals.ColumnData>()
        {
            new Globals.ColumnData("Mail", "Email", DataGridContentStyle.DataContent_DataGrid_Left, 0, true, false),
            new Globals.ColumnData("Systemnachrichten", "SendSysMsg", DataGridContentStyle.DataContent_DataGrid_Left, 0, false, true),
            new Globals.ColumnData("Absender Adresse", "UseAsSender", DataGridContentStyle.DataContent_DataGrid_Left, 0, false, true),
        };
        /// <summary>
        /// Columns of fiVerei; "Aktiv" is the key GetVerEiFirma sets for entries linked to the
        /// selected company.
        /// </summary>
        private List<Globals.ColumnData> KG4Columns = new List<Globals.ColumnData>()
        {
            new Globals.ColumnData("VeNr", "VeNr", DataGridContentStyle.DataContent_DataGrid_Left, 0, true, false),
            new Globals.ColumnData("Bezeichnung", "Bezeichnung", DataGridContentStyle.DataContent_DataGrid_Left, 0, true, false),
            new Globals.ColumnData("Aktiv", "Aktiv", DataGridContentStyle.DataContent_DataGrid_NoTextWrap, 80, true, true),
        };
        /// <summary>
        /// Columns of the company table tblFirm; "SubFirmaVon" is not a database field but is
        /// computed in GetFirmenZuProjekt.
        /// </summary>
        private List<Globals.ColumnData> KG5Columns = new List<Globals.ColumnData>()
        {
            new Globals.ColumnData("Name", "Name", DataGridContentStyle.DataContent_DataGrid_Left, 0, true, false),
            new Globals.ColumnData("SubFirmaVon", "SubFirmaVon", DataGridContentStyle.DataContent_DataGrid_NoTextWrap, 80, true, false),
        };
        private List<CustomTreeView.TreePart> ZugehörigeFirmenTreeparts = new List<CustomTreeView.TreePart>();
        /// <summary>
        /// Person nodes for the tree, written by GetPersoZufirma and read by Bg_RunWorkerCompleted.
        /// Callers that start Bg_DoWork clear it first so the tree shows only the newly selected
        /// company's persons.
        /// </summary>
        private List<CustomTreeView.TreePart> PersoZuFirmen = new List<CustomTreeView.TreePart>();
        /// <summary>
        /// These three lists are replaced on the worker thread by Bg_DoWork and read on the UI
        /// thread in Bg_RunWorkerCompleted, so they hold the data of the most recently loaded
        /// company.
        /// </summary>
        private List<JObject> bgwerkList = new List<JObject>();
        private List<JObject> fikategList = new List<JObject>();
        private List<JObject> fiVereiList = new List<JObject>();
        /// <summary>
        /// Stays false until the first visible setup has run; together with InitAufGw it decides
        /// whether the setup runs again.
        /// </summary>
        private bool Init = false;
        // Project the setup below last loaded; another project reruns the setup on the next show.
        private int InitAufGw = 0;
        /// <summary>
        /// Only the visibility handler is attached here; grids, handlers and data are set up when
        /// the page is first shown.
        /// </summary>
        public FirmenPersoSeite()
        {
            InitializeComponent();
            this.IsVisibleChanged += FirmenPersoSeite_IsVisibleChanged;
        }

        /// <summary>
        /// Loads the project's companies synchronously on the UI thread, sets the barcode tab to
        /// the same project, fills in each sub company's parent name and shows the list sorted by
        /// name.
        /// </summary>
        private void GetFirmenZuProjekt(int proj)
        {
            Globals.LoadingScreen(true, 0, 0, "", 0, 0);
            bool checkbox_value = chxBieter.IsChecked;
            // Für Barcodes
            CustomProjectItem projObj = new CustomProjectItem();
            projObj.PrjDBId = proj;
            barcodeTab.SetProject(projObj);
            ZugehörigeFirmenTreeparts.Clear();
            // The chxBieter state is passed to the query and decides which companies the database
            // returns.
            var firmCollection = DatabaseHandler.GetFirmenZuProjekt(proj.ToString(), checkbox_value).toListJObject();
            foreach (JObject obj in firmCollection)
            {
                // An empty SubFiID marks a main company. A sub company whose parent is not in the
                // same result (e.g. a hidden bidder) shows an empty parent name.
                if (obj["SubFiID"].ToString() != "")
                {
                    // Subfirma - Es soll der Name der Mutterfirma dargestellt werden
                    string subfirName = firmCollection.Find(x => x["ID_Firma"].ToString() == obj["SubFiID"].ToString())?["Name"].ToString() ?? "";
                    // Example: a row with SubFiID "12" and another row with ID_Firma "12" and Name
                    // "X" give SubFirmaVon "X" on the first row.
                    obj["SubFirmaVon"] = subfirName;
                }
            }
            // Sorting happens after the parent lookup, which searches the whole result and does
            // not depend on order.
            firmCollection = firmCollection.OrderBy(x => x["Name"].ToString()).ToList();
            tblFirm.SetupData(firmCollection, KG5Columns, false);
            Globals.LoadingScreen(false, 0, 0, "", 0, 0);
        }

        private void FirmenPersoSeite_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Skips loading in the XAML designer, where the database calls would run.
            if (DesignerProperties.GetIsInDesignMode(this)) { return; }
            // NewValue is a boxed bool, so its text is "True" only when the page becomes visible;
            // hiding the page does nothing.
            if (e.NewValue.ToString() == "True")
            {
                // Hiding the page and showing it again with the same project keeps the current
                // selection and data.
                if (!Init || InitAufGw != Globals.auftragSettings.AufGw_ID)
                {
                    Init = true;
                    InitAufGw = Globals.auftragSettings.AufGw_ID;
                    // Events Registrieren
                    ResetTexts();
                    TreeFirmaPerson.SetupTreeView(new List<CustomTreeView.TreePart>(), false);
                    // Removing each handler before adding it keeps exactly one subscription, even
                    // though this block runs again after every project change.
                    tblFirm.OnSelectedCell -= TblFirm_OnSelectedCell;
                    tblFirm.OnSelectedCell += TblFirm_OnSelectedCell;
                    TreeFirmaPerson.OnTreeClicked -= TreeFirmaPerson_OnTreeClicked;
                    TreeFirmaPerson.OnTreeClicked += TreeFirmaPerson_OnTreeClicked;
                    aufgwPerso.SetItems(new List<JObject>(), "");
                    aufgwPerso.OnListBoxSelected -= AufgwPerso_OnListBoxSelected;
                    aufgwPerso.OnListBoxSelected += AufgwPerso_OnListBoxSelected;
                    adressen.OnSelectedCell -= Adressen_OnSelectedCell;
                    adressen.OnSelectedCell += Adressen_OnSelectedCell;

                    // Tabellen festlegen
                    #region DatenbezogenenTablesSetup
                    fiBgwerk.SetupData(null, KG2Columns, false);
                    // The trade grid first shows the unfiltered list; Bg_RunWorkerCompleted later
                    // replaces it with the selected company's list.
                    fiBgwerk.SetData(DatabaseHandler.HoleFirmaBgwerke(), true);
                    peBgwerk.SetupData(null, KG2Columns, false);

                    fiKateg.SetupData(null, KG1Columns, false);
                    fiKateg.SetData(DatabaseHandler.HoleFirmaKategs(), true);

                    fiVerei.SetupData(null, KG4Columns, false);

                    #endregion
                    // All detail grids are display-only; changes go through the edit dialogs.
                    fiKateg.IsReadOnly = true;
                    fiBgwerk.IsReadOnly = true;
                    adressen.IsReadOnly = true;
                    peMails.IsReadOnly = true;
                    peBgwerk.IsReadOnly = true;
                    fiVerei.IsReadOnly = true;

                    adressen.reloadComponent();
                    fiKateg.reloadComponent();
                    fiBgwerk.reloadComponent();
                    peBgwerk.reloadComponent();
                    peMails.reloadComponent();
                    fiVerei.reloadComponent();
                    adressen.SetupData(null, KGColumns, false);
                    peMails.SetupData(null, KG3Columns, false);
                    #region PersoEinstellungsCbx
                    // The box is emptied first, then refilled below with the three salutation
                    // entries.
                    cbxAnr.SetItemsWithBinding(new List<CustomCombobox.ComboBoxItemClass>(), "");
                    List<CustomCombobox.ComboBoxItemClass> cbxItems = new List<CustomCombobox.ComboBoxItemClass>();
                    // The order Frau, Herr, Andere must stay, because Bg_RunWorkerCompleted1
                    // selects them by index 0, 1 and 2.
                    cbxItems.Add(new CustomCombobox.ComboBoxItemClass("", "", -1));
                    cbxItems.Last().Name = "Frau";
                    cbxItems.Last().IntID = 0;
                    cbxItems.Add(new CustomCombobox.ComboBoxItemClass("", "", -1));
                    cbxItems.Last().Name = "Herr";
                    cbxItems.Last().IntID = 1;
                    cbxItems.Add(new CustomCombobox.ComboBoxItemClass("", "", -1));
                    cbxItems.Last().Name = "Andere";
                    cbxItems.Last().IntID = 2;
                    cbxAnr.SetItemsWithBinding(cbxItems, "Name");
                    #endregion
                    // Loaded last, so the table's selection handler is already attached before the
                    // rows are set.
                    GetFirmenZuProjekt(Globals.auftragSettings.AufGw_ID);
                }
            }
        }

        /// <summary>
        /// Clears the person view and starts Bg_DoWork for the chosen company row; the row JObject
        /// carries the two checkbox flags to the worker.
        /// </summary>
        private void TblFirm_OnSelectedCell(object sender, CustomTable.SelectedCell e)
        {
            if (tblFirm.GetSelectedRow == null) { return; }
            Globals.LoadingScreen(true, 0, 0, "", 0, 0);
            ResetTexts();
            PersoZuFirmen.Clear();
            TreeFirmaPerson.CurrentSelect = null;
            JObject selectedBgObj = tblFirm.GetSelectedRow;
            // The flags are added only when missing; peSperrAnzeigen_OnCheckedChanged overwrites
            // them on later changes, so the stored values follow the checkboxes.
            if (!selectedBgObj.ContainsKey("peSperre")) { selectedBgObj.Add("peSperre", peSperrAnzeigen.IsChecked); }
            if (!selectedBgObj.ContainsKey("peBlanko")) { selectedBgObj.Add("peBlanko", peBlanko.IsChecked); }
            // A new worker is created per selection. Bg_DoWork does the database work, and
            // Bg_RunWorkerCompleted applies the results on the UI thread.
            BackgroundWorker bg = new BackgroundWorker();
            bg.DoWork += Bg_DoWork;
            bg.RunWorkerCompleted += Bg_RunWorkerCompleted;
            bg.RunWorkerAsync(selectedBgObj);
        }


        /// <summary>
        /// Writes a checkbox change in the person's project list straight to the database for the
        /// person selected in the tree.
        /// </summary>
        private void AufgwPerso_OnListBoxSelected(object sender, CustomListCheckbox.Selection e)
        {
            if (TreeFirmaPerson.CurrentSelect == null) { return; }
            if (e.Changed == null) { return; }
            JObject selectedBgObj = e.SelectedObject;
            bool value = e.Changed.IsChecked;
            // The new checked state is passed as the value. When the database call returns false,
            // the message is shown and the checkbox is not reverted.
            if (!DatabaseHandler.SetPersoAufgw(TreeFirmaPerson.CurrentSelect.int_ID, selectedBgObj["ID_AufGw"].ToString(), value))
            {
                MessageBox.Show("Das Auftraggewerk konnte nicht entfernt werden! Bitte wenden Sie sich an einen Administrator.", "Auftraggewerk");
            }
        }

        /// <summary>
        /// Starts Bg_DoWork1 for the clicked person and shows the loading screen until
        /// Bg_RunWorkerCompleted1 closes it.
        /// </summary>
        private void TreeFirmaPerson_OnTreeClicked(object sender, CustomTreeView.ClickedTreePart e)
        {
            if (e.SelectedTree == null) { return; }
            Globals.LoadingScreen(true, 0, 0, "", 0, 0);

            // Empties the project list first, so the previous person's entries are not shown while
            // loading.
            aufgwPerso.SetItems(new List<JObject>(), "");
            BackgroundWorker bg = new BackgroundWorker();
            bg.DoWork += Bg_DoWork1;
            bg.RunWorkerCompleted += Bg_RunWorkerCompleted1;
            bg.RunWorkerAsync(e.SelectedTree);
        }

        /// <summary>
        /// Unpacks the array built by Bg_DoWork1: 0 person row, 1 person trades, 2 all trades with
        /// the person's marked "Aktiv", 3 unmarked trade list, 4 mails, 5 has login, 6 login
        /// locked, 7 send list name or -1, 8 project entries.
        /// </summary>
        private void Bg_RunWorkerCompleted1(object sender, RunWorkerCompletedEventArgs e)
        {
            object[] args = e.Result as object[];
            DataTable data = args[0] as DataTable;
            DataTable bgwerke = args[1] as DataTable;
            List<JObject> bg_all = args[2] as List<JObject>;
            // The unmarked list is shown first and replaced near the end of this method by the
            // marked list from index 2.
            peBgwerk.SetData(args[3] as List<JObject>, true);
            var mailCollection = args[4] as List<JObject>;
            var mailpersocoll = args[8] as List<JObject>;
            peMails.SetData(mailCollection, true);
            // The project entries are shown by their "Vorhaben" field.
            aufgwPerso.SetItems(mailpersocoll, "Vorhaben");
            // Without a person row, the lists above stay filled while the text fields are left
            // unchanged, and the loading screen is closed before returning.
            if (data.Rows.Count == 0) { Globals.LoadingScreen(false, 0, 0, "", 0, 0); return; }
            DataRow row = data.Rows[0];
            peName.Text = row.RowStringByColumnName("Name");
            PeVorn.Text = row.RowStringByColumnName("Vorname");
            string Anrede = row.RowStringByColumnName("Anrede");
            // Any value other than "Frau" or "Herr", including an empty one, selects "Andere".
            switch (Anrede)
            {
                case "Frau":
                    cbxAnr.SelectedIndex = 0;
                    break;
                case "Herr":
                    cbxAnr.SelectedIndex = 1;
                    break;
                default:
                    cbxAnr.SelectedIndex = 2;
                    break;
            }
            peTele.Text = row.RowStringByColumnName("Telefon1");
            peTele2.Text = row.RowStringByColumnName("Telefon2");
            pePosition.Text = row.RowStringByColumnName("Position");
            peKürz.Text = row.RowStringByColumnName("Kürzel");
            var peLoginBool = args[5];
            // Index 5 holds a boxed bool, whose text is "True" when exactly one login row was
            // found.
            peLogin.IsChecked = peLoginBool.ToString() == "True";
            string austr = row.RowStringByColumnName("Austritt");
            // An empty or null exit date leaves the field blank instead of showing a stale value.
            if (!austr.IsEmptyOrNull())
            {
                peAustritt.Text = austr;
            }
            else
            {
                peAustritt.Text = "";
            }

            // Sperren Button aktivieren
            if (args[6].ToString() == "True")
            {
                btnSperre.Text = "Entsperren";
                btnSperre.IconBrush = new SolidColorBrush(Colors.Green);
            }
            else
            {
                btnSperre.Text = "Person sperren";
                btnSperre.IconBrush = new SolidColorBrush(Colors.Red);
            }
            // Sendelistenanzeige
            var sendList = args[7].ToString();
            // Index 7 is the int -1 when no send list was found, so its text is "-1"; otherwise it
            // holds the list name.
            if (sendList != "-1")
            {
                // The list name takes the place of the "%1" placeholder in the label's current
                // text.
                loginSendList.Text = loginSendList.Text.Replace("%1", sendList);
                loginSendList.Visibility = Visibility.Visible;
            }
            else
            {
                loginSendList.Visibility = Visibility.Hidden;
            }
            // Alle Bgwerke anzeigen, mit true/false der Person
            peBgwerk.SetData(bg_all, true);
            Globals.LoadingScreen(false, 0, 0, "", 0, 0);
        }

        /// <summary>
        /// Runs on the worker thread and only makes database calls; all UI updates happen in
        /// Bg_RunWorkerCompleted1 using the array stored in e.Result.
        /// </summary>
        private void Bg_DoWork1(object sender, DoWorkEventArgs e)
        {
            object[] result = new object[9];
            var selectedTree = e.Argument as CustomTreeView.TreePart;
            DataTable data = DatabaseHandler.GetPersonFromID(selectedTree.int_ID);
            DataTable bgwerke = DatabaseHandler.GetPersoBGewerke(selectedTree.int_ID);
            DataTable mails = DatabaseHandler.GetPersoMails(selectedTree.int_ID);
            var bg_all = DatabaseHandler.HoleFirmaBgwerke();
            var loginType = DatabaseHandler.GetPersoLogin(selectedTree.int_ID, true);
            // bg_all2 refers to the same List as bg_all, so the marking below changes the entries
            // of that one list.
            var bg_all2 = bg_all;
            var pers = DatabaseHandler.GetPersoAufGw(selectedTree.int_ID);
            foreach (DataRow row in bgwerke.Rows)
            {
                string id = row.RowStringByColumnName("BGwrk_ID");
                // Example: when the person is linked to BGwrk_ID "7", the entry with BGwrk_ID "7"
                // gets Aktiv "True". Entries the person is not linked to keep the value returned
                // by HoleFirmaBgwerke.
                var findedjObj = bg_all2.Find(x => x["BGwrk_ID"].ToString() == id);
                if (findedjObj != null)
                {
                    bg_all2.Find(x => x["BGwrk_ID"].ToString() == id)["Aktiv"] = "True";
                }
            }
            // Builds one JObject per mail, with keys matching KG3Columns; "ID_Mail" is taken from
            // the ID_PMail column.
            List<JObject> mailBag = new List<JObject>();
            foreach (DataRow row in mails.Rows)
            {
                JObject rows = new JObject();
                rows.Add("Email", row.RowStringByColumnName("Email"));
                rows.Add("ID_Mail", row.RowIntByColumnName("ID_PMail"));
                rows.Add("SendSysMsg", row.RowBoolByColumnName("SendSysMsg"));
                rows.Add("UseAsSender", row.RowBoolByColumnName("UseAsSender"));
                mailBag.Add(rows);
            }
            result[0] = data;
            result[1] = bgwerke;
            result[2] = bg_all2;
            // Taken from a second HoleFirmaBgwerke call made after the marking loop; the
            // completion handler shows it first.
            result[3] = DatabaseHandler.HoleFirmaBgwerke();
            result[4] = mailBag;
            // A login counts as present only when exactly one row is returned; zero or several
            // rows both mean no login.
            result[5] = loginType.Rows.Count == 1;
            // Gesperrt is compared case-insensitively to "true"; without exactly one login row the
            // person is shown as not locked.
            result[6] = loginType.Rows.Count == 1 ? loginType.Rows[0]["Gesperrt"].ToString().ToLower() == "true" : false;
            // -1 is the "no send list" value that Bg_RunWorkerCompleted1 checks through its text.
            result[7] = -1;
            result[8] = pers;
            // int.Parse requires ID_Login to be numeric text.
            if (loginType.Rows.Count == 1)
            {
                // prüfen welche SendListe der Login befüllt
                var loginID = int.Parse(loginType.Rows[0]["ID_Login"].ToString());
                var sendlistp = DatabaseHandler.GetPersoLoginOnSendList(loginID);
                if (sendlistp.Count > 0)
                {
                    // Eine Person kann nicht in mehreren SendListen
                    var sendlistid = int.Parse(sendlistp[0]["LoLst_ID"].ToString());
                    var name = DatabaseHandler.GetPersoLoginSendListName(sendlistid);
                    result[7] = name;
                }
            }
            e.Result = result;
        }

        /// <summary>
        /// Applies on the UI thread what Bg_DoWork left in the shared lists, and passes e.Result,
        /// the array from GetFirmaInfo, to SetFirmenInfo.
        /// </summary>
        private void Bg_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Alle Personen in den Tree übernehmen
            TreeFirmaPerson.SetupTreeView(PersoZuFirmen.OrderBy(x => x.Name).ToList(), false);
            // The three lists here were replaced by SetBgwerkFi, SetKategFi and GetVerEiFirma
            // during Bg_DoWork.
            fiBgwerk.SetData(bgwerkList, true);
            fiKateg.SetData(fikategList, true);
            fiVerei.SetData(fiVereiList, true);
            // Infos wie Kontaktdaten etc einsetzen
            SetFirmenInfo(e.Result as object[]);
            Globals.LoadingScreen(false, 0, 0, "", 0, 0);
        }
        /// <summary>
        /// Runs on the worker thread in this order: persons, trades, categories and project entries
        /// are stored in the shared fields, and the company info is returned as e.Result.
        /// </summary>
        private void Bg_DoWork(object sender, DoWorkEventArgs e)
        {
            // Laden aller Personen in den Tree
            JObject bgObj = e.Argument as JObject;

            string firma_id = bgObj["ID_Firma"].ToString();

            // The flags were stored as JSON booleans, whose text is "True" or "False", so
            // comparing with "True" restores the bool.
            GetPersoZufirma(Globals.auftragSettings.AufGw_ID, firma_id, bgObj["peSperre"].ToString() == "True", bgObj["peBlanko"].ToString() == "True");
            SetBgwerkFi(firma_id);
            SetKategFi(firma_id);
            GetVerEiFirma(firma_id);
            e.Result = GetFirmaInfo(firma_id);
        }
        /// <summary>
        /// Loads every entry of the current project and sets "Aktiv" to true on those the company
        /// is linked to. Example: project entries 3 and 5 with only 5 linked leave 3 unchanged and
        /// mark 5.
        /// </summary>
        private void GetVerEiFirma(string firma_id)
        {
            fiVereiList = DatabaseHandler.GetVergabeAufgw(Globals.auftragSettings.AufGw_ID.ToString());
            foreach (var item in DatabaseHandler.GetVergabeFromFirma(Globals.auftragSettings.AufGw_ID.ToString(), firma_id))
            {
                fiVereiList.Find(x => x["ID_VerEi"].ToString() == item["ID_VerEi"].ToString())["Aktiv"] = true;
            }
        }

        private void SetKategFi(string firma)
        {
            // The company id arrives as text from the row JObject and is parsed here for the
            // query.
            fikategList = DatabaseHandler.HoleFirmaKategs(int.Parse(firma));
        }
        private void SetBgwerkFi(string firma)
        {
            bgwerkList = DatabaseHandler.HoleFirmaBgwerke(int.Parse(firma));
        }

        /// <summary>
        /// Appends one tree node per person of the company to PersoZuFirmen, then, if a person is
        /// selected in the tree, reloads that person's details through Bg_DoWork1. It is called
        /// from Bg_DoWork and from button handlers on the UI thread.
        /// </summary>
        private void GetPersoZufirma(int proj, string firmaID, bool gesperrte = false, bool blankoAnzeigen = false)
        {
            DataTable rows = DatabaseHandler.GetPersoZuFirma(firmaID, gesperrte, blankoAnzeigen);
            foreach (DataRow row in rows.Rows)
            {
                // Rows belonging to another company are skipped, compared as text against firmaID.
                if (row.RowStringByColumnName("ID_Firma") != firmaID)
                {
                    continue;
                }
                var isGesperrt = row.RowBoolByColumnName("Gesperrt");
                var firme = row["Firmaname"].ToString();
                CustomTreeView.TreePart partRoot = new CustomTreeView.TreePart();
                // Example: a locked person with Vorname "A" and Nachname "B" gets the node name
                // "[GESPERRT] A B".
                partRoot.Name = (isGesperrt ? "[GESPERRT] " : "") + row["Vorname"].ToString() + " " + row["Nachname"].ToString();
                // The locked state stored here decides in CustomButton_MouseDown_7 whether the
                // button locks or unlocks.
                partRoot.ArgumentBool = isGesperrt;
                partRoot.ID = row["ID_Perso"].ToString();
                PersoZuFirmen.Add(partRoot);
            }
            // Callers that start Bg_DoWork set CurrentSelect to null first, so this part returns
            // early there.
            if (TreeFirmaPerson.CurrentSelect == null) { return; }
            Globals.LoadingScreen(true, 0, 0, "", 0, 0);

            BackgroundWorker bg = new BackgroundWorker();
            bg.DoWork += Bg_DoWork1;
            bg.RunWorkerCompleted += Bg_RunWorkerCompleted1;
            bg.RunWorkerAsync(TreeFirmaPerson.CurrentSelect);
        }

        /// <summary>
        /// Returns a three-element array: 0 the company info table, 1 the global options table, 2
        /// one JObject per info row, with every column as text.
        /// </summary>
        private object[] GetFirmaInfo(string id)
        {
            object[] returnValue = new object[3];
            List<JObject> obj_row = new List<JObject>();
            DataTable data = DatabaseHandler.GetFirmenInfo(id);
            DataTable global = DatabaseHandler.GetFirmaOptionenGlobal(id.ToString());
            List<string> columns = new List<string>();
            foreach (DataColumn col in data.Columns)
            {
                columns.Add((string)col.ColumnName);
            }
            foreach (DataRow row in data.Rows)
            {
                JObject obj = new JObject();
                foreach (string text in columns)
                {
                    // Line breaks are stripped from each value, so "a\r\nb" becomes "ab" in the
                    // grid.
                    obj.Add(text, row.RowStringByColumnName(text).Replace("\n", "").Replace("\r", ""));
                }
                obj_row.Add(obj);
            }
            returnValue[0] = data;
            returnValue[1] = global;
            returnValue[2] = obj_row;
            return returnValue;
        }

        /// <summary>
        /// Expects the array layout from GetFirmaInfo; the feature checkboxes are set from the
        /// first info row only.
        /// </summary>
        private void SetFirmenInfo(object[] obj)
        {
            List<JObject> OtherData = obj[2] as List<JObject>;
            DataTable data = obj[0] as DataTable;
            DataTable globdata = obj[1] as DataTable;
            if (data.Rows.Count > 0)
            {
                fiGlob.IsChecked = data.Rows[0].RowBoolByColumnName("hasGlobalSearch");
                fiKKS.IsChecked = data.Rows[0].RowBoolByColumnName("hasKKS");
                fiDCC.IsChecked = data.Rows[0].RowBoolByColumnName("hasDCC");
                fiCloud.IsChecked = data.Rows[0].RowBoolByColumnName("hasChaosCloud");
                fiDash.IsChecked = data.Rows[0].RowBoolByColumnName("hasDashboard");
                fiVer.IsChecked = data.Rows[0].RowBoolByColumnName("hasVE");
                fiPro.IsChecked = data.Rows[0].RowBoolByColumnName("hasProtocol");
                fiAna.IsChecked = data.Rows[0].RowBoolByColumnName("hasAnalyse");
                fiAliance.IsChecked = data.Rows[0].RowBoolByColumnName("isAllianceBase");
            }
            // Each option row is matched by its Kennung and unknown ones are ignored. With
            // duplicate rows, the last row for a Kennung wins.
            foreach (DataRow row in globdata.Rows)
            {
                string kennung = row.RowStringByColumnName("Kennung");
                bool wert = row.RowBoolByColumnName("Value");
                //2Faktor
                if (kennung == "projectUse2FactorAuth") { fi2Factor.IsChecked = wert; }
                //Nachrichten
                if (kennung == "projectUseMessages") { fiMsg.IsChecked = wert; }
                //Externe Terminierung
                if (kennung == "projectUseExtMsgCalSystem") { fiTool.IsChecked = wert; }
                //Anwesendengl
                if (kennung == "projectUseAnwesende") { fiAnw.IsChecked = wert; }
                //ProjektbeteiligtenGL
                if (kennung == "projectUseProjektBeteiligte") { fiBet.IsChecked = wert; }
            }
            // OtherData is built from the same table, so here it is empty and the address grid
            // ends up empty.
            if (data.Rows.Count < 1)
            {
                ResetTexts();
                adressen.SetData(OtherData, true);
                return;
            }
            fiName.Text = data.Rows[0].RowStringByColumnName("Name");
            fiKz.Text = data.Rows[0].RowStringByColumnName("FirmaKuerzel");
            fiLief.Text = data.Rows[0].RowStringByColumnName("LieferantenNr");
            // Only rows whose branch name has more than one character are listed; a name "A" or ""
            // is left out, while "AB" stays.
            adressen.SetData(OtherData.FindAll(x => x["Zweigstellenname"].ToString().Length > 1), true);
            // The first address is selected automatically only while the tab with index 1 is
            // shown.
            if (Tabctrl.SelectedIndex == 1)
            {
                adressen.SetFirstSelected();
            }
        }

        /// <summary>
        /// Clears the company and person fields and the person grids. Of the global option boxes,
        /// only fi2Factor is cleared here; the others keep their values until a matching option row
        /// sets them.
        /// </summary>
        private void ResetTexts()
        {
            fiName.Text = "";
            fiKz.Text = "";
            fiBranche.Text = "";
            fiLand.Text = "";
            fiTel.Text = "";
            fiMail.Text = "";
            fiFax.Text = "";
            fiWeb.Text = "";
            fiBesc.Text = "";
            fiLief.Text = "";
            fiZweig.Text = "";
            fiPlz.Text = "";
            fiOrt.Text = "";
            fiStra.Text = "";
            fiHaupt.IsChecked = false;

            // global 
            fi2Factor.IsChecked = false;

            // Adresse Table
            adressen.SetData(null, true);

            // BGWERKE
            peBgwerk.SetupData(null, KG2Columns, false);

            peMails.SetupData(null, KG3Columns, false);
            // Person
            peName.Text = "";
            PeVorn.Text = "";
            cbxAnr.SelectedIndex = -1;
            peTele.Text = "";
            peTele2.Text = "";
            pePosition.Text = "";
            peKürz.Text = "";
            peLogin.IsChecked = false;
            loginSendList.Visibility = Visibility.Hidden;
        }
        /// <summary>
        /// Copies the selected address row into the detail fields; Hauptsitz is checked only when
        /// its text is "True".
        /// </summary>
        private void Adressen_OnSelectedCell(object sender, CustomTable.SelectedCell e)
        {
            if (adressen.GetSelectedRow == null) { return; }
            JObject rows = adressen.GetSelectedRow;

            fiZweig.Text = rows["Zweigstellenname"].ToString();
            fiStra.Text = rows["Strasse"].ToString();
            fiOrt.Text = rows["Ort"].ToString();
            fiPlz.Text = rows["PLZ"].ToString();
            fiLand.Text = rows.RowStringByColumnName("Land");
            fiBranche.Text = rows.RowStringByColumnName("Branche");
            fiTel.Text = rows.RowStringByColumnName("Telefon");
            fiFax.Text = rows.RowStringByColumnName("Telefax");
            fiMail.Text = rows.RowStringByColumnName("Email");
            fiWeb.Text = rows.RowStringByColumnName("Internet");
            fiBesc.Text = rows.RowStringByColumnName("Beschreibung");
            fiHaupt.IsChecked = rows["Hauptsitz"].ToString() == "True";
        }

        /// <summary>
        /// Opens the add-company dialog modally; the company table is reloaded only when NewFirma
        /// is above 0.
        /// </summary>
        private void CustomButton_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        { // Firma hinzufügen
            Globals.LoadingScreen(true, 0, 0, "", 0, 0);
            int gw_id = -1;
            FirmaHinzufügen fH = new FirmaHinzufügen();
            fH.ShowDialog();
            gw_id = fH.NewFirma;
            Globals.LoadingScreen(false, 0, 0, "", 0, 0);
            if (gw_id > 0) { GetFirmenZuProjekt(Globals.auftragSettings.AufGw_ID); }
            return;
        }

        /// <summary>
        /// Requires a selected company, whose id is passed to the address dialog; the company table
        /// is reloaded only when NewAdress is above 0.
        /// </summary>
        private void CustomButton_MouseDown_1(object sender, System.Windows.Input.MouseButtonEventArgs e)
        { // Adressen hinzufügen
            if (tblFirm.GetSelectedRow == null) { return; }
            Globals.LoadingScreen(true, 0, 0, "", 0, 0);
            int gw_id = -1;
            AdressenHinzufügen fH = new AdressenHinzufügen();
            fH.SetFirma(tblFirm.GetSelectedRow["ID_Firma"].ToString());
            fH.ShowDialog();
            gw_id = fH.NewAdress;
            Globals.LoadingScreen(false, 0, 0, "", 0, 0);
            if (gw_id > 0) { GetFirmenZuProjekt(Globals.auftragSettings.AufGw_ID); }
            return;
        }

        /// <summary>
        /// After the modal person dialog, GetPersoZufirma runs on the UI thread, adding the
        /// company's persons to PersoZuFirmen and reloading the selected person's details if one is
        /// selected.
        /// </summary>
        private void CustomButton_MouseDown_2(object sender, System.Windows.Input.MouseButtonEventArgs e)
        { // Person hinzufügen
            if (tblFirm.GetSelectedRow == null) { return; }
            string firmenID = tblFirm.GetSelectedRow["ID_Firma"].ToString();
            string Firmenname = tblFirm.GetSelectedRow["Name"].ToString();
            Globals.LoadingScreen(true, 0, 0, "", 0, 0);
            int perso_ID = -1;
            PersonHinzufügen pH = new PersonHinzufügen(Firmenname, int.Parse(firmenID));
            pH.ShowDialog();
            Globals.LoadingScreen(false, 0, 0, "", 0, 0);
            perso_ID = pH.perso_ID;
            GetPersoZufirma(Globals.auftragSettings.AufGw_ID, firmenID);
            return;
        }
        /// <summary>
        /// The dialog is prefilled with the current name and short name fields and with the
        /// category and trade grid sources.
        /// </summary>
        private void BtnFirmaEdit(object sender, System.Windows.Input.MouseButtonEventArgs e)
        { // Firma bearbeiten
            if (tblFirm.GetSelectedRow == null) { return; }
            string firmenID = tblFirm.GetSelectedRow["ID_Firma"].ToString();
            Globals.LoadingScreen(true, 0, 0, "", 0, 0);
            FirmaHinzufügen fH = new FirmaHinzufügen();
            fH.FirmaEditieren(int.Parse(firmenID), fiName.Text, fiKz.Text, fiKateg.itemsSource, fiBgwerk.itemsSource);
            fH.ShowDialog();
            var gw_id = fH.NewFirma;
            Globals.LoadingScreen(false, 0, 0, "", 0, 0);
            if (gw_id > 0) { GetFirmenZuProjekt(Globals.auftragSettings.AufGw_ID); }
        }

        /// <summary>
        /// Needs both a selected company and a selected person; the person's id is passed to the
        /// dialog for editing.
        /// </summary>
        private void BtnPersoEdit(object sender, System.Windows.Input.MouseButtonEventArgs e)
        { // Person Edit
            if (tblFirm.GetSelectedRow == null) { return; }
            if (TreeFirmaPerson.CurrentSelect == null) { return; }
            string firmenID = tblFirm.GetSelectedRow["ID_Firma"].ToString();
            int currSelPerso = TreeFirmaPerson.CurrentSelect.int_ID;
            Globals.LoadingScreen(true, 0, 0, "", 0, 0);
            PersonHinzufügen pH = new PersonHinzufügen("", currSelPerso);
            pH.PersoEdit(currSelPerso);
            pH.ShowDialog();
            Globals.LoadingScreen(false, 0, 0, "", 0, 0);
            int perso_ID = pH.perso_ID;
            GetPersoZufirma(Globals.auftragSettings.AufGw_ID, firmenID);
        }

        /// <summary>
        /// The bidder checkbox feeds the company query, so any change reloads the company table.
        /// </summary>
        private void chxBieter_OnCheckedChanged(object sender, CustomCheckbox.Checked e)
        {
            GetFirmenZuProjekt(Globals.auftragSettings.AufGw_ID);
        }

        /// <summary>
        /// Passes the selected address row to the dialog for editing.
        /// </summary>
        private void CustomButton_MouseDown_4(object sender, System.Windows.Input.MouseButtonEventArgs e)
        { // Zweigstelle bearbeiten
            if (tblFirm.GetSelectedRow == null) { return; }
            if (adressen.GetSelectedRow == null) { return; }
            string firmenID = tblFirm.GetSelectedRow["ID_Firma"].ToString();
            Globals.LoadingScreen(true, 0, 0, "", 0, 0);
            AdressenHinzufügen fH = new AdressenHinzufügen();
            fH.SetFirma(firmenID);
            fH.EditAdresse(adressen.GetSelectedRow);
            fH.ShowDialog();
            Globals.LoadingScreen(false, 0, 0, "", 0, 0);

        }

        /// <summary>
        /// Opens the single-mail dialog for the selected person within the current project.
        /// </summary>
        private void CustomButton_MouseDown_6(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {// Einzelmail an Person versenden
            if (TreeFirmaPerson.CurrentSelect == null) { return; }
            string projID = Globals.auftragSettings.AufGw_ID.ToString();
            int currSelPerso = TreeFirmaPerson.CurrentSelect.int_ID;
            Globals.LoadingScreen(true, 0, 0, "", 0, 0);
            EinzelMailVersand fH = new EinzelMailVersand(projID, currSelPerso);
            fH.ShowDialog();
            Globals.LoadingScreen(false, 0, 0, "", 0, 0);
        }

        /// <summary>
        /// ArgumentBool on the tree node decides whether this unlocks or locks. After a confirmed
        /// change, CurrentSelect is cleared, so person-bound actions wait until a person is clicked
        /// again.
        /// </summary>
        private void CustomButton_MouseDown_7(object sender, System.Windows.Input.MouseButtonEventArgs e)
        { // Person sperren
            if (TreeFirmaPerson.CurrentSelect == null) { return; }
            int currSelPerso = TreeFirmaPerson.CurrentSelect.int_ID;
            if (TreeFirmaPerson.CurrentSelect.ArgumentBool)
            {
                if (MessageBox.Show("Möchten Sie diese Person wirklich entsperren?", "Person sperren", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                {
                    DatabaseHandler.SetPersoSperre(currSelPerso, false);
                    TreeFirmaPerson.CurrentSelect = null;
                }
            }
            else
            {
                if (MessageBox.Show("Möchten Sie diese Person wirklich sperren?", "Person sperren", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                {
                    DatabaseHandler.SetPersoSperre(currSelPerso, true);
                    TreeFirmaPerson.CurrentSelect = null;
                }
            }
        }



        /// <summary>
        /// Reloads the selected company's persons with the current checkbox states, overwriting
        /// flags already stored on the row JObject.
        /// </summary>
        private void peSperrAnzeigen_OnCheckedChanged(object sender, CustomCheckbox.Checked e)
        {
            if (tblFirm.GetSelectedRow == null) { return; }
            Globals.LoadingScreen(true, 0, 0, "", 0, 0);
            ResetTexts();
            PersoZuFirmen.Clear();
            TreeFirmaPerson.CurrentSelect = null;
            BackgroundWorker bg = new BackgroundWorker();
            bg.DoWork += Bg_DoWork;
            bg.RunWorkerCompleted += Bg_RunWorkerCompleted;
            JObject selectedBgObj = tblFirm.GetSelectedRow;
            if (!selectedBgObj.ContainsKey("peSperre")) { selectedBgObj.Add("peSperre", peSperrAnzeigen.IsChecked); }
            else { selectedBgObj["peSperre"] = peSperrAnzeigen.IsChecked; }
            if (!selectedBgObj.ContainsKey("peBlanko")) { selectedBgObj.Add("peBlanko", peBlanko.IsChecked); }
            else { selectedBgObj["peBlanko"] = peBlanko.IsChecked; }
            bg.RunWorkerAsync(selectedBgObj);
        }



        private void CustomButton_MouseDown_5(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // importiere Firmen aus Excel
            var d = new OpenFileDialog();
            // FileOk fires when the user confirms a file, before the dialog returns; the import
            // runs from there.
            d.FileOk += Dialog_FileOk;
            // The filter offers only .xls files.
            d.Filter = "Excel (*.xls)|*.xls";
            d.DefaultExt = ".xls";
            d.ShowDialog();
            return;
        }
        /// <summary>
        /// Reads the file on a new thread so the UI stays responsive; the import window is created
        /// and shown through Dispatcher.Invoke, and read errors are shown in a message box.
        /// </summary>
        private void Dialog_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
        {
            OpenFileDialog FileDlg = (OpenFileDialog)sender;
            string fileF = FileDlg.FileName;
            if (!File.Exists(fileF))
            {
                return;
            }
            Globals.LoadingScreen(true, 0, 0, "", 0, 0);
            Thread thread = new Thread(() =>
            {
                try
                {
                    // Start row 1 makes row 0 of each sheet the header row.
                    var tables = ImportExcel(fileF, 1);
                    this.Dispatcher.Invoke(() =>
                    {
                        ImportExcelFirma imp = new ImportExcelFirma(tables);
                        imp.InitFirmTree();
                        imp.ShowDialog();
                    });
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                    this.Dispatcher.Invoke(() => MessageBox.Show(ex.Message, "Import"));
                }
                Globals.LoadingScreen(false, 0, 0, "", 0, 0);
                return;
            });
            thread.Start();
        }
        /// <summary>
        /// Turns each sheet into a list of JObjects keyed by the header row, one object per
        /// following row, and updates the loading screen's progress for each row.
        /// </summary>
        private List<List<JObject>> ImportExcel(string sFile, int startIndexRow = 1)
        {
            List<List<JObject>> tables = new List<List<JObject>>();
            List<JObject> jArr = new List<JObject>();
            using (var stream = File.Open(sFile, FileMode.Open, FileAccess.Read))
            {
                using (var reader = ExcelReaderFactory.CreateReader(stream))
                {
                    DataSet data = reader.AsDataSet();
                    var i = startIndexRow;
                    int curr = 0;
                    int currMax = 0;

                    foreach (DataTable table in data.Tables)
                    {
                        // currMax counts header rows too. Example: two sheets with 11 rows each
                        // and start row 1 give currMax 22, while curr reaches 20.
                        currMax += table.Rows.Count;
                    }
                    foreach (DataTable table in data.Tables)
                    {
                        // Spaltennamen aus der Kopfzeile ermitteln
                        List<string> columns = new List<string>();
                        foreach (DataColumn column in table.Columns)
                        {
                            // For a sheet without rows this indexer throws, which ends the whole
                            // import in the caller's catch block.
                            columns.Add(table.Rows[startIndexRow - 1][column].ToString());
                        }
                        jArr = new List<JObject>();
                        for (i = startIndexRow; i <= table.Rows.Count - 1; i++)
                        {
                            curr++;
                            Globals.LoadingScreen(true, curr, currMax, "Lade Excel...", 0, 0);
                            JObject rowObject = new JObject();
                            if (table.Rows[i] != null)
                            {
                                try
                                {
                                    foreach (DataColumn column in table.Columns)
                                    {
                                        int ordinalNr = column.Ordinal;
                                        // JObject.Add throws on a repeated header name; the catch
                                        // below then keeps only the columns read before that
                                        // point.
                                        rowObject.Add(columns[ordinalNr], table.Rows[i][column].ToString());
                                    }
                                }
                                catch (Exception ex)
                                {
                                    Console.WriteLine(ex.Message);
                                }
                            }
                            // Each row is added, even if it is empty or only partly filled.
                            jArr.Add(rowObject);
                        }
                        tables.Add(jArr);
                    }
                }
            }
            return tables;
        }

        private void peBlanko_OnCheckedChanged(object sender, CustomCheckbox.Checked e)
        {
            // Uses the same reload as the locked-persons checkbox, which reads both checkbox
            // states itself.
            peSperrAnzeigen_OnCheckedChanged(null, null);
        }

        /// <summary>
        /// Inserts one blank person per requested count for the selected company in the current
        /// project; a count of 0 or less inserts nothing.
        /// </summary>
        private void CustomButton_MouseDown_8(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Blanko Personen hinzufügen
            if (tblFirm.GetSelectedRow == null) { return; }
            string firmenID = tblFirm.GetSelectedRow["ID_Firma"].ToString();
            Globals.LoadingScreen(true, 0, 0, "", 0, 0);
            AnzahlTipper anzahlForm = new AnzahlTipper("Anzahl eingeben für Blanko Karten");
            anzahlForm.ShowDialog();
            if (anzahlForm.Anzahl > 0)
            {
                for (int i = 0; i < anzahlForm.Anzahl; i++)
                {
                    DatabaseHandler.InsertNewPersoBlanko(int.Parse(firmenID), Globals.auftragSettings.AufGw_ID.ToString());
                }
            }
            Globals.LoadingScreen(false, 0, 0, "", 0, 0);
        }
    }
}
