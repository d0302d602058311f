/*
 * Drives one screen for the GAEB records of a chosen project: a GAEB table, a tree of the selected
 * record's items with info panels, its offers and their positions, hand entry of offer prices, and
 * allocation units with their bidders. On first visibility a BackgroundWorker fills the combo
 * boxes. Choosing a project loads the GAEB table in a worker and fills several combo lists right
 * away. Selecting a GAEB row, an offer or an LV starts further workers. Each DoWork handler reads
 * data off the UI thread and hands back a list or an object array whose indices the matching
 * completion handler relies on; that handler applies the result and closes the loading screen its
 * starter opened.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using KostenberechnungWPF.Controls;
using Newtonsoft.Json.Linq;
using Microsoft.Win32;
using System.ComponentModel;
using System.Data;
using static KostenberechnungWPF.GaebClass;
using static KostenberechnungWPF.Controls.CustomTreeView;
using static KostenberechnungWPF.Controls.CustomTable;
using static KostenberechnungWPF.Controls.CustomCheckbox;
using static KostenberechnungWPF.Controls.CustomCombobox;
using ExtensionMethods;
using static KostenberechnungWPF.DatabaseHandler;
using System.Security.AccessControl;
using System.IO;
using System.Threading;
using KostenberechnungWPF.Windows;

namespace KostenberechnungWPF.Sites
{
    /// <summary>
    /// Interaction logic for GaebRohDaten.xaml
    /// </summary>
    public partial class GaebRohDaten : UserControl
    {
        /// <summary>
        /// Guards the one-time loading in GaebRohDaten_IsVisibleChanged so that it runs only the
        /// first time the control becomes visible; nothing in this class sets it back to false.
        /// </summary>
        bool Init = false;

        /// <summary>
        /// Column layout of tblGaeb. The second argument of each entry is the row key the cell
        /// reads, and it can differ from the header: the header "isActive" shows the key "isActiv",
        /// which btnActive_MouseUp reads and writes in the selected row.
        /// </summary>
        private List<Globals.ColumnData> KGColumns = new List<Globals.ColumnData>()
        {
            new Globals.ColumnData("Name", "Name", DataGridContentStyle.DataContent_DataGrid_Left, 0),
            new Globals.ColumnData("LvNr", "LvNr", DataGridContentStyle.DataContent_DataGrid_NoTextWrap, 0),
            new Globals.ColumnData("VeNr", "VeNr", DataGridContentStyle.DataContent_DataGrid_Left, 120),
            new Globals.ColumnData("isActive", "isActiv",DataGridContentStyle.DataContent_DataGrid_Left,80,true,true),
            new Globals.ColumnData("Date", "Date",DataGridContentStyle.DataContent_DataGrid_Left,75),
            new Globals.ColumnData("Person", "Person", DataGridContentStyle.DataContent_DataGrid_Left, 0),
            new Globals.ColumnData("Gaeb-Typ", "gaebTyp",DataGridContentStyle.DataContent_DataGrid_Left,60),
            new Globals.ColumnData("isBid", "isBid",DataGridContentStyle.DataContent_DataGrid_Left,60,true,true),
            new Globals.ColumnData("Gaeb-Date", "gaebDate",DataGridContentStyle.DataContent_DataGrid_Left,60)
        };

        /// <summary>
        /// Column layout of tblAngebote, the offers that Worker_DoWork loads for the selected GAEB
        /// record.
        /// </summary>
        private List<Globals.ColumnData> KG2Columns = new List<Globals.ColumnData>()
        {
            new Globals.ColumnData("ConFirma", "Confirma", DataGridContentStyle.DataContent_DataGrid_Left, 0),
            new Globals.ColumnData("isActive", "isActiv",DataGridContentStyle.DataContent_DataGrid_Left,80,true,true),
            new Globals.ColumnData("isWinner", "isWinner",DataGridContentStyle.DataContent_DataGrid_Left,80,true,true),
            new Globals.ColumnData("NotUsed", "isNotUsed",DataGridContentStyle.DataContent_DataGrid_Left,80,true,true),
            new Globals.ColumnData("Datum", "Date",DataGridContentStyle.DataContent_DataGrid_Left,70),
            new Globals.ColumnData("Person", "Person", DataGridContentStyle.DataContent_DataGrid_Left, 0),
            new Globals.ColumnData("Gaeb-Typ", "gaebTyp",DataGridContentStyle.DataContent_DataGrid_Left,60),
            new Globals.ColumnData("isBid", "isBid",DataGridContentStyle.DataContent_DataGrid_Left,60,true,true),
            new Globals.ColumnData("Gaeb-Date", "gaebDate",DataGridContentStyle.DataContent_DataGrid_Left,60)
        };

        /// <summary>
        /// Column layout of tblAngebotePos, the positions of the selected offer that
        /// AngebWorker_DoWork loads.
        /// </summary>
        private List<Globals.ColumnData> KG3Columns = new List<Globals.ColumnData>()
        {
            new Globals.ColumnData("Nummer", "number", DataGridContentStyle.DataContent_DataGrid_Left, 120),
            new Globals.ColumnData("OZ", "oz", DataGridContentStyle.DataContent_DataGrid_Left, 80),
            new Globals.ColumnData("Pos","isPosition",DataGridContentStyle.DataContent_DataGrid_Left,60,true,true),
            new Globals.ColumnData("Beschreibung", "designation", DataGridContentStyle.DataContent_DataGrid_Left, 200),
            new Globals.ColumnData("Summe", "netSum", DataGridContentStyle.DataContent_DataGrid_Left, 120),
            new Globals.ColumnData("MwSt", "tax", DataGridContentStyle.DataContent_DataGrid_Left, 120),
            new Globals.ColumnData("Summ2", "grossSum", DataGridContentStyle.DataContent_DataGrid_Left, 120),
            new Globals.ColumnData("Einzel Preis", "unitPrice", DataGridContentStyle.DataContent_DataGrid_Left, 90),
            new Globals.ColumnData("Bedarf", "isProvisPos",DataGridContentStyle.DataContent_DataGrid_Left,60,true,true),
            new Globals.ColumnData("B. zu Gesamt", "provisToTotal",DataGridContentStyle.DataContent_DataGrid_Left,90,true,true),
            new Globals.ColumnData("Nachlass %", "discountPerc",DataGridContentStyle.DataContent_DataGrid_Left, 120),
            new Globals.ColumnData("Nachlass €", "discountAbs",DataGridContentStyle.DataContent_DataGrid_Left, 120),
            new Globals.ColumnData("Anzahl", "quantity",DataGridContentStyle.DataContent_DataGrid_Left, 120),
        };


        /// <summary>
        /// Column layout of tblManAgeb, the hand price entry table; the designation and unitPrice
        /// keys are the ones that the save paths further down overwrite in the selected row.
        /// </summary>
        private List<Globals.ColumnData> KG4Columns = new List<Globals.ColumnData>()
        {
            new Globals.ColumnData("OZ", "oz", DataGridContentStyle.DataContent_DataGrid_Left, 80,true),
            new Globals.ColumnData("Beschreibung", "designation", DataGridContentStyle.DataContent_DataGrid_Left, 200,true),
            new Globals.ColumnData("Anzahl", "quantity",DataGridContentStyle.DataContent_DataGrid_Left, 120),
            new Globals.ColumnData("Einheit", "unit",DataGridContentStyle.DataContent_DataGrid_Left, 90),
            new Globals.ColumnData("Einzel Preis", "unitPrice", DataGridContentStyle.DataContent_DataGrid_Left, 90),
        };

        /// <summary>
        /// Column layout of tblVerei, which SetupVergabeeinheiten fills for the chosen project.
        /// </summary>
        private List<Globals.ColumnData> KG5Columns = new List<Globals.ColumnData>()
        {
            new Globals.ColumnData("VeNr", "VeNr", DataGridContentStyle.DataContent_DataGrid_Left, 120,true),
            new Globals.ColumnData("Bezeichnung", "Bezeichnung", DataGridContentStyle.DataContent_DataGrid_Left, 200, true),
            new Globals.ColumnData("Ve Intern", "VeNrIntern",DataGridContentStyle.DataContent_DataGrid_Left, 120),
            new Globals.ColumnData("Info", "info", DataGridContentStyle.DataContent_DataGrid_Left, 90,false,true),
            new Globals.ColumnData("Gesperrt", "gesperrt", DataGridContentStyle.DataContent_DataGrid_Left, 90,false,true),
        };

        /// <summary>
        /// Column layout of tblBeiterliste, which TblVerei_OnSelectedCell fills with the bidders of
        /// the selected unit.
        /// </summary>
        private List<Globals.ColumnData> KG6Columns = new List<Globals.ColumnData>()
        {
            new Globals.ColumnData("Firma", "Firma",DataGridContentStyle.DataContent_DataGrid_Left, 180,true),
            new Globals.ColumnData("Ansprechpartner", "Ansprechpartner", DataGridContentStyle.DataContent_DataGrid_Left, 180, true),
            new Globals.ColumnData("PLZ", "PLZ",DataGridContentStyle.DataContent_DataGrid_Left, 80),
            new Globals.ColumnData("Ort", "Ort", DataGridContentStyle.DataContent_DataGrid_Left, 120),
            new Globals.ColumnData("Erster Kontakt", "Erstkontakt",DataGridContentStyle.DataContent_DataGrid_Left, 120),
            new Globals.ColumnData("Akzeptiert", "Akzeptiert", DataGridContentStyle.DataContent_DataGrid_Left, 120),
            new Globals.ColumnData("Abgelehnt", "Abgelehnt", DataGridContentStyle.DataContent_DataGrid_Left, 120),
            new Globals.ColumnData("Aktiv", "istAktiv", DataGridContentStyle.DataContent_DataGrid_Left, 120,false,true),
            new Globals.ColumnData("Upload", "Date", DataGridContentStyle.DataContent_DataGrid_Left, 120),
        };


        /// <summary>
        /// Gives each table its column layout, wires the handlers that are not set in markup, and
        /// makes the unit and bidder tables read-only with single selection.
        /// </summary>
        public GaebRohDaten()
        {
            InitializeComponent();

            // The tables get only their columns here, with no rows; rows arrive later through
            // SetData from the selection and worker handlers.
            this.tblGaeb.SetupData(null, KGColumns,false);
            this.tblAngebote.SetupData(null, KG2Columns, false);
            this.tblAngebotePos.SetupData(null, KG3Columns, false);
            this.tblManAgeb.SetupData(null, KG4Columns, false);

            // Loading is deferred to the first time the control becomes visible instead of running
            // in the constructor.
            this.IsVisibleChanged += GaebRohDaten_IsVisibleChanged;
            this.tblGaeb.OnSelectedCell += TblGaeb_OnSelectedCell;
            this.treeGaebInfo.OnTreeClicked += TreeGaebInfo_OnTreeClicked;
            this.tblAngebote.OnSelectedCell += TblAngebote_OnSelectedCell;
            this.tblVerei.OnSelectedCell += TblVerei_OnSelectedCell;

            this.tblBeiterliste.IsReadOnly = true;
            this.tblVerei.IsReadOnly = true;

            // Single selection keeps a single unit as the source of the bidder list shown in
            // tblBeiterliste.
            this.tblVerei.IsMultiSelection = false;
            this.tblBeiterliste.IsMultiSelection = false;

            this.tblVerei.SetupData(null, KG5Columns, false);
            this.tblBeiterliste.SetupData(null, KG6Columns, false);

            this.angWinner.OnCheckedChanged += angWinner_OnCheckedChanged;

            // Lets any click inside the control close the popup unless the pointer is over the
            // popup itself.
            this.PreviewMouseDown += GaebRohDaten_PreviewMouseDown;
        }

        private void GaebRohDaten_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (!popup.IsMouseOver) { popup.IsOpen = false; }
            base.OnPreviewMouseDown(e);
        }

        /// <summary>
        /// Starts the one-time background load of all combo box sources and attaches the handlers
        /// for the creator firm, the hand entry table and the price field.
        /// </summary>
        private void GaebRohDaten_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Returns in the designer so that no database call runs while the view is being
            // designed.
            if (DesignerProperties.GetIsInDesignMode(this)) { return; }

            // NewValue is a boxed bool, so its text is "True" exactly when the control has just
            // become visible.
            if (e.NewValue.ToString() == "True" && !this.Init)
            {
                // Init is set before the worker starts, so a second visibility change during the
                // load does not start another one.
                this.Init = true;
                // Bg_RunWorkerCompleted closes this loading screen once the combo boxes are
                // filled.
                Globals.LoadingScreen(true);

                BackgroundWorker bg = new BackgroundWorker();
                bg.DoWork += Bg_DoWork;
                bg.RunWorkerCompleted += Bg_RunWorkerCompleted;
                bg.RunWorkerAsync();


                // Removing each handler before adding it leaves exactly one subscription, even if
                // this block were reached again.
                this.gaebErstellerFirma.SelectionChanged -= GaebErstellerFirma_SelectionChanged;
                this.gaebErstellerFirma.SelectionChanged += GaebErstellerFirma_SelectionChanged;

                this.tblManAgeb.OnSelectedCell -= TblManAgeb_OnSelectedCell;
                this.tblManAgeb.OnSelectedCell += TblManAgeb_OnSelectedCell;

                this.txtManPrice.Textfield.PreviewKeyUp -= Textfield_PreviewKeyUp;
                this.txtManPrice.Textfield.PreviewKeyUp += Textfield_PreviewKeyUp;


            }
        }

        /// <summary>
        /// Runs on the UI thread and binds the seven lists that Bg_DoWork placed in its result
        /// array. The indices must match Bg_DoWork: index 2 holds the categories and index 3 the
        /// special types, which is why they are read out of order here.
        /// </summary>
        private void Bg_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            object[] args = e.Result as object[];

            List<ComboBoxItemClass> firmaIDs = (List<ComboBoxItemClass>)args[0];
            List<ComboBoxItemClass> aufgaben = (List<ComboBoxItemClass>)args[1];
            List<ComboBoxItemClass> specialtype = (List<ComboBoxItemClass>)args[3];
            List<ComboBoxItemClass> gaebCat = (List<ComboBoxItemClass>)args[2];
            List<ComboBoxItemClass> gaebTyp = (List<ComboBoxItemClass>)args[4];
            List<ComboBoxItemClass> warrUnit = (List<ComboBoxItemClass>)args[5];
            List<ComboBoxItemClass> gaebVersion = (List<ComboBoxItemClass>)args[6];



            // The firm list is sorted by name again for this box; the same list, already ordered
            // by company name in Bg_DoWork, also feeds gaebErstellerFirma.
            this.angFirmZuo.SetItemsWithBinding(firmaIDs.OrderBy(x => x.Name).ToList(), "Name");

            cbxProjekt.SetItemsWithBinding(aufgaben, "Name");
            // Preselects the project whose ID is stored in Globals.auftragSettings.AufGw_ID.
            cbxProjekt.SetSelectedItem(Globals.auftragSettings.AufGw_ID.ToString());
            Cat.SetItemsWithBinding(gaebCat, "Text");
            SpecialType.SetItemsWithBinding(specialtype, "Text");
            WarrUnit.SetItemsWithBinding(warrUnit, "Text");

            EXPgaebTyp.SetItemsWithBinding(gaebTyp, "Text");
            EXPgaebVer.SetItemsWithBinding(gaebVersion, "Text");
            // gaebErstellerFirma is filled after the other boxes; its SelectionChanged handler,
            // attached in GaebRohDaten_IsVisibleChanged, then loads the persons of whatever firm
            // gets selected.
            this.gaebErstellerFirma.SetItemsWithBinding(firmaIDs, "Name");

            Globals.LoadingScreen(false);
        }
        /// <summary>
        /// Runs on the worker thread and touches no control. It builds seven ComboBoxItemClass
        /// lists and returns them in an array of seven slots, in the order that
        /// Bg_RunWorkerCompleted reads.
        /// </summary>
        private void Bg_DoWork(object sender, DoWorkEventArgs e)
        {
            object[] args = new object[7];
            List<JObject> firmaIDs = DatabaseHandler.zFktGetAllFirmen(DatabaseHandler.sqlClass, false).toListJObject();
            DataTable aufgDT = DatabaseHandler.HolAktiveDBProjekte();
            List<ComboBoxItemClass> firmaIdss = new List<ComboBoxItemClass>();
            // Rows are ordered by company name and deduplicated by ID_Firma, keeping only the
            // first occurrence. Example: two rows with ID_Firma 5 produce a single item, named
            // after whichever of the two sorts first. The Find call scans the list built so far,
            // one time for each row.
            foreach (JObject obj in firmaIDs.OrderBy(x => x["Firmaname"].ToString()))
            {
                // int.Parse throws on a non-numeric ID. In a BackgroundWorker that exception is
                // captured, and reading e.Result in the completion handler then throws.
                int idF = int.Parse(obj["ID_Firma"].ToString());
                if (firmaIdss.Find(x => x.IntID == idF) == null)
                {
                    ComboBoxItemClass aufgaben = new ComboBoxItemClass("", "", -1);
                    aufgaben.Name = obj["Firmaname"].ToString();
                    aufgaben.IntID = idF;
                    firmaIdss.Add(aufgaben);
                }
            }
            args[0] = firmaIdss;


            // One item per active project row: IntID comes from ID_AufGw and Name from Vorhaben,
            // which is the property the project box binds to.
            var aufgabe = new List<ComboBoxItemClass>();
            foreach (DataRow rows in aufgDT.Rows)
            {
                ComboBoxItemClass aufgaben = new ComboBoxItemClass("", "", -1);
                aufgaben.IntID = rows.RowIntByColumnName("ID_AufGw");
                aufgaben.Name = rows.RowStringByColumnName("Vorhaben");
                aufgabe.Add(aufgaben);
            }
            args[1] = aufgabe;

            var specialType = new List<ComboBoxItemClass>();
            // For each dictionary entry the key goes into Name and the value into Text; the boxes
            // bind to "Text", so the dictionary value is what the user sees.
            foreach (string val in GaebClass.GaebCat.Keys)
            {
                string Name = GaebClass.GaebCat[val];
                ComboBoxItemClass aufgaben = new ComboBoxItemClass("", "", -1);
                aufgaben.Text = Name;
                aufgaben.Name = val;
                specialType.Add(aufgaben);
            }
            args[2] = specialType;


            var aufgaben2 = new List<ComboBoxItemClass>();
            foreach (string val in GaebClass.GaebSpecialType.Keys)
            {
                string Name = GaebClass.GaebSpecialType[val];
                ComboBoxItemClass aufgaben = new ComboBoxItemClass("", "", -1);
                aufgaben.Text = Name;
                aufgaben.Name = val;

                aufgaben2.Add(aufgaben);
            }
            args[3] = aufgaben2;

            List<ComboBoxItemClass> gaebTypList = new List<ComboBoxItemClass>();
            // One item per GaebTyp member: Text joins the member name and its description with " -
            // ", and IntID keeps the numeric value. Worker_DoWork later selects an item through
            // that numeric value, sent as a string. Example: a member named A with description B
            // yields the text "A - B".
            foreach (int type in Enum.GetValues(typeof(GaebTyp)))
            {
                string gaebTyp = Enum.GetName(typeof(GaebTyp), type) ?? "";
                string desc = ((GaebTyp)type).GetEnumDescription();


                ComboBoxItemClass aufgaben = new ComboBoxItemClass("", "", -1);
                aufgaben.Text = gaebTyp + " - " + desc;
                aufgaben.Name = gaebTyp;
                aufgaben.IntID = type;
                gaebTypList.Add(aufgaben);
            }

            args[4] = gaebTypList;


            var gaebWarrUnit = new List<ComboBoxItemClass>();
            foreach (string val in GaebClass.GaebWarrUnit.Keys)
            {
                string Name = GaebClass.GaebWarrUnit[val];
                ComboBoxItemClass aufgaben = new ComboBoxItemClass("", "", -1);
                aufgaben.Text = Name;
                aufgaben.Name = val;

                gaebWarrUnit.Add(aufgaben);
            }
            args[5] = gaebWarrUnit;

            // Built the same way as the type list; Worker_DoWork also selects these items by
            // numeric value.
            List<ComboBoxItemClass> gaebVersionList = new List<ComboBoxItemClass>();
            foreach (int type in Enum.GetValues(typeof(GaebVersion)))
            {
                string gaebTyp = Enum.GetName(typeof(GaebVersion), type) ?? "";
                string desc = ((GaebVersion)type).GetEnumDescription();

                ComboBoxItemClass aufgaben = new ComboBoxItemClass("", "", -1);
                aufgaben.Text = gaebTyp + " - " + desc;
                aufgaben.Name = gaebTyp;
                aufgaben.IntID = type;
                gaebVersionList.Add(aufgaben);
            }

            args[6] = gaebVersionList;



            e.Result = args;

        }

        /// <summary>
        /// Rebuilds the person box for the selected creator firm. It reads the database on the UI
        /// thread.
        /// </summary>
        private void GaebErstellerFirma_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The person list is cleared first, so a deselected firm, or one without persons,
            // leaves the box empty instead of showing the persons of the previous firm.
            this.gaebErstellerPerso.SetSelectedItemByIndex(-1); this.gaebErstellerPerso.ItemsSource = null;
            if (gaebErstellerFirma.SelectedIndex == -1) { return; }

            List<ComboBoxItemClass> persos;
            int firmaID = (gaebErstellerFirma.SelectedItem as ComboBoxItemClass).IntID;
            List<JObject> persos_JO = DatabaseHandler.GetPersoZuFirma(firmaID.ToString()).toListJObject();

            persos = new List<ComboBoxItemClass>();
            foreach (JObject item in persos_JO)
            {
                ComboBoxItemClass aufgaben = new ComboBoxItemClass("", "", -1);
                // Display text and Name are "Vorname Nachname"; IntID holds ID_Perso, the value
                // that TblGaeb_OnSelectedCell and ErstellerFirmaPersoEdit use for this box.
                aufgaben.Text = item["Vorname"].ToString() + " " + item["Nachname"].ToString();
                aufgaben.IntID = int.Parse(item["ID_Perso"].ToString());
                aufgaben.Name = aufgaben.Text;
                persos.Add(aufgaben);
            }

            this.gaebErstellerPerso.SetItemsWithBinding(persos, "Name");

        }

        /// <summary>
        /// Shows either item details or record details for the clicked tree node. A GAEB row must
        /// be selected, because the record details are read through that row's ID.
        /// </summary>
        private void TreeGaebInfo_OnTreeClicked(object sender, ClickedTreePart e)
        {
            if (this.treeGaebInfo.CurrentSelect == null) { return; }
            if (this.tblGaeb.GetSelectedRow == null) { return; }

            // type holds the text of isPosition, set in Worker_DoWork, so only positions give
            // "True". The root "Informationen" node never gets a type and therefore takes the
            // record path.
            if (e.SelectedTree.type == "True")
            {
                GaebINFOTab.SelectedIndex = 1;
                JObject pos = DatabaseHandler.GetGaebItemInfo(e.SelectedTree.ID);
                this.SetupPosInfoTexts(pos);
            }
            else
            {
                GaebINFOTab.SelectedIndex = 0;
                JObject info = DatabaseHandler.GetGaebBaseInfo(tblGaeb.GetSelectedRow["ID_GaebBase"].ToString());
                this.SetupInfoTexts(info);
            }

           
        }

        /// <summary>
        /// Loads everything that depends on the chosen project. It is also called with a null event
        /// from chxBieter_OnCheckedChanged, which is fine because e is never read.
        /// </summary>
        private void cbxProjekt_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cbxProjekt.SelectedIndex == -1) { return; }
            object[] args = new object[2];
            // All views that belong to a previously selected record are emptied before the new
            // data arrives.
            this.treeGaebInfo.SetupTreeView(new List<CustomTreeView.TreePart>());
            this.tblAngebote.SetData(new List<JObject>());
            this.tblAngebotePos.SetData(new List<JObject>());
            this.tblManAgeb.SetData(new List<JObject>());

            Globals.LoadingScreen(true);

            ComboBoxItemClass aufgabe = cbxProjekt.SelectedItem as ComboBoxItemClass;
            // These reads run on the UI thread; only the GAEB table itself is loaded in the
            // worker.
            List<JObject> VEListe = DatabaseHandler.GetAllVEFromAufgw(aufgabe.IntID.ToString());
            DatabaseHandler.GetAllLVFromAufgw(aufgabe.IntID.ToString());
            List<JObject> AngeboteListe = DatabaseHandler.GetGaebAngeboteNachAufgw(aufgabe.IntID.ToString());
           
            this.SetupVergabeeinheiten(aufgabe.IntID.ToString());

            BackgroundWorker bg = new BackgroundWorker();
            bg.DoWork += WorkerProject_DoWork;
            bg.RunWorkerCompleted += WorkerProject_RunWorkerCompleted;

            // Slot 0 carries the bidder checkbox state and slot 1 the project ID;
            // WorkerProject_DoWork compares the text of slot 0 with "True".
            args[0] = chxBieter.IsChecked;
            args[1] = aufgabe.IntID;
            bg.RunWorkerAsync(args);

            List<ComboBoxItemClass> VElistItem = new List<ComboBoxItemClass>();
            foreach (JObject obj in VEListe)
            {
                ComboBoxItemClass item = new ComboBoxItemClass("", "", -1);
                item.IntID = int.Parse(obj["ID_VerEi"].ToString());
                // Display text has the form "VeNr - Bezeichnung", and IntID is ID_VerEi, the value
                // that TblGaeb_OnSelectedCell selects through the row's ID_VerEi.
                item.Name = obj["VeNr"].ToString() + " - " + obj["Bezeichnung"].ToString();
                VElistItem.Add(item);
            }
            this.gaebzuVE.SetItemsWithBinding(VElistItem, "Name");

            List<ComboBoxItemClass> AngeboteList = new List<ComboBoxItemClass>();
            foreach (JObject obj in AngeboteListe)
            {
                ComboBoxItemClass item = new ComboBoxItemClass("", "", -1);
                item.IntID = int.Parse(obj["ID_GaebBase"].ToString());
                item.Name = obj["Name"].ToString();
                AngeboteList.Add(item);
            }
            // The same list instance backs both cbxManLV and gaebzuLV; each item's IntID is an
            // ID_GaebBase.
            this.cbxManLV.SetItemsWithBinding(AngeboteList, "Name");
            this.gaebzuLV.SetItemsWithBinding(AngeboteList, "Name");
            // The hand entry fields are cleared so that no text from a previous project stays in
            // them.
            this.txtManKurz.Text = "";
            this.txtManPrice.Text = "";
            this.txtManBesch.Text = "";

        }

        /// <summary>
        /// Binds the loaded GAEB rows and clears every info panel. A non-null
        /// gaebErstellerFirma.Tag means that ErstellerFirmaPersoEdit started this reload. In that
        /// case the edited row is selected again, the success message is shown, and the Tag is
        /// cleared so that later reloads do not repeat the message.
        /// </summary>
        private void WorkerProject_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            List<JObject> output = e.Result as List<JObject>;
            this.tblGaeb.SetData(output);
            this.ResetGaebInfoTexts();

            if (gaebErstellerFirma.Tag != null)
            {
                string ID_GAEBBase = gaebErstellerFirma.Tag.ToString();
                this.tblGaeb.SetSelectedByPropertyName("ID_GaebBase", ID_GAEBBase);
                MessageBox.Show("Ersteller und Firma wurden geändert", "Erfolgreich");
                gaebErstellerFirma.Tag = null;
            }
            Globals.LoadingScreen(false);
        }
        /// <summary>
        /// Slot 1 is the project ID and slot 0 the bidder flag; the flag is true only when its text
        /// is "True".
        /// </summary>
        private void WorkerProject_DoWork(object sender, DoWorkEventArgs e)
        {
            object[] arguments = e.Argument as object[];
            List<JObject> items = DatabaseHandler.GetAllGaebBaseAufGW(arguments[1].ToString(), arguments[0].ToString() == "True");
            e.Result = items;
        }

        /// <summary>
        /// Reloads the project with the new bidder filter after emptying the tree.
        /// </summary>
        private void chxBieter_OnCheckedChanged(object sender, Checked e)
        {
            this.treeGaebInfo.SetupTreeView(new List<CustomTreeView.TreePart>());
            this.cbxProjekt_SelectionChanged(this, null);
        }

        /// <summary>
        /// Loads the details of the selected GAEB row. The tree and the offers are emptied before
        /// the null check, so removing the selection leaves them empty.
        /// </summary>
        private void TblGaeb_OnSelectedCell(object sender, SelectedCell e)

        {
            this.treeGaebInfo.SetupTreeView(new List<CustomTreeView.TreePart>());
            this.tblAngebote.SetData(new List<JObject>());
            this.tblAngebotePos.SetData(new List<JObject>());


            if (this.tblGaeb.GetSelectedRow == null) { return; }
            JObject item = this.tblGaeb.GetSelectedRow;
            string ID_GAEBBase = item["ID_GaebBase"].ToString();
            if (string.IsNullOrEmpty(ID_GAEBBase)) { return; }

            Globals.LoadingScreen(true);

            // The firm is set before the person because the firm's SelectionChanged handler clears
            // the person box and fills it again; setting the person first would lose that
            // selection.
            string gaebIDFirma = item["Firma_ID"].ToString();
            gaebErstellerFirma.SetSelectedItem(gaebIDFirma);
            gaebErstellerPerso.SetSelectedItem(item["ID_Perso"].ToString());
            SetBtnVEActive(item["isActiv"].ToString() == "True");

            string ID_LVPLV = item["ID_LvPLv"].ToString();
            string VEID = item["ID_VerEi"].ToString();


            this.gaebzuLV.SetSelectedItem(ID_GAEBBase);
            
            this.gaebzuVE.SetSelectedItem(VEID);
            // Both boxes are reset to "-1" until Worker_RunWorkerCompleted sets the values worked
            // out by Worker_DoWork.
            this.EXPgaebTyp.SetSelectedItem("-1");
            this.EXPgaebVer.SetSelectedItem("-1");
            BackgroundWorker bg = new BackgroundWorker();
            bg.DoWork += Worker_DoWork;
            bg.RunWorkerCompleted += Worker_RunWorkerCompleted;
            // The row JObject itself is passed to Worker_DoWork, which reads ID_GaebBase, gaebTyp
            // and gaebVersionNo from it.
            bg.RunWorkerAsync(item);


        }

        /// <summary>
        /// The button shows the action a click would perform: an inactive record offers the green
        /// "Aktivieren" and an active one the red "Deaktivieren".
        /// </summary>
        private void SetBtnVEActive(bool isActive)
        {
            if (!isActive)
            {
                btnActive.IconBrush = new SolidColorBrush(Colors.Green);
                btnActive.Text = "Aktivieren";
            }
            else
            {
                btnActive.IconBrush = new SolidColorBrush(Colors.Red);
                btnActive.Text = "Deaktivieren";
            }
        }

        /// <summary>
        /// Flips the active flag of the selected GAEB record.
        /// </summary>
        private void btnActive_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if (this.tblGaeb.GetSelectedRow == null) { return; }
            JObject item = this.tblGaeb.GetSelectedRow;
            string gaeb = item["ID_GaebBase"].ToString();
            if (string.IsNullOrEmpty(gaeb)) { return; }

            // The new state is the opposite of the row's current "isActiv" text; any value other
            // than "True" counts as inactive and is therefore switched on.
            bool isActive = item["isActiv"].ToString() != "True";
            DatabaseHandler.SetVEActive(gaeb, isActive);
            // Writing the new state back into the row keeps the next click and the button label
            // consistent without reloading the table.
            item["isActiv"] = isActive ? "True" : "False";
            SetBtnVEActive(isActive);
        }

        /// <summary>
        /// Stores the chosen creator person for the selected GAEB record and then reloads the
        /// project table. Only the person ID goes to the database; the firm box serves only to
        /// choose among that firm's persons.
        /// </summary>
        private void ErstellerFirmaPersoEdit(object sender, MouseButtonEventArgs e)
        {
            var firmaobj = gaebErstellerFirma.SelectedItem;
            var persoobj = gaebErstellerPerso.SelectedItem;
            if (firmaobj == null || persoobj == null) { return; }

            string firma = (firmaobj as ComboBoxItemClass).IntID.ToString();
            string perso = (persoobj as ComboBoxItemClass).IntID.ToString();
            if (firma.Length == 0 || perso.Length == 0) { return; }

            if (this.tblGaeb.GetSelectedRow == null) { return; }
            if (this.tblGaeb.GetSelectedRow == null) { return; }
            JObject item = this.tblGaeb.GetSelectedRow;

            if (DatabaseHandler.SetGaebErstellerFirmaPerso(item["ID_GaebBase"].ToString(), perso))
            {
                item["Perso"] = (firmaobj as ComboBoxItemClass).Name.Replace(" ", ", ");
                // This ID in the Tag tells WorkerProject_RunWorkerCompleted to select the row
                // again and confirm the change once the reload has finished.
                this.gaebErstellerFirma.Tag = item["ID_GaebBase"].ToString();

                // The reload uses the same worker pair and the same argument layout as
                // cbxProjekt_SelectionChanged.
                BackgroundWorker bg = new BackgroundWorker();
                bg.DoWork += WorkerProject_DoWork;
                bg.RunWorkerCompleted += WorkerProject_RunWorkerCompleted;

                ComboBoxItemClass aufgabe = cbxProjekt.SelectedItem as ComboBoxItemClass;
                object[] args = new object[2];
                args[0] = chxBieter.IsChecked;
                args[1] = aufgabe.IntID;

                bg.RunWorkerAsync(args);
            }
            else
            {
                MessageBox.Show("Ersteller konnte nicht geändert werden, im Log stehen weitere Details hierfür.", "Abgebrochen");
            }
        }


        

        /// <summary>
        /// Binds the results of Worker_DoWork: slot 0 is the tree, slot 1 the offer rows, and slots
        /// 2 and 3 the enum values for the type and version boxes as text, or "-1" when nothing
        /// matched.
        /// </summary>
        private void Worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            object[] args = e.Result as object[];
            List<CustomTreeView.TreePart> treePart = args[0] as List<CustomTreeView.TreePart>;

            this.tblAngebote.SetData(args[1] as List<JObject>);

            this.treeGaebInfo.SetupTreeView(treePart);
            this.EXPgaebTyp.SetSelectedItem(args[2].ToString());
            this.EXPgaebVer.SetSelectedItem(args[3].ToString());

            // Called with the same "Worker" key as at the start of Worker_DoWork, so the two calls
            // bracket the background load.
            Globals.MeasureTimeFromString("Worker");
            Globals.LoadingScreen(false);
        }
        /// <summary>
        /// Builds the item tree of one GAEB record, loads its offers and maps the record's type and
        /// version texts to enum values. Runs on the worker thread.
        /// </summary>
        private void Worker_DoWork(object sender, DoWorkEventArgs e)
        {
            Globals.MeasureTimeFromString("Worker");

            object[] args = new object[4];
            JObject obj = e.Argument as JObject;
         
            string gaeb_ID = obj["ID_GaebBase"].ToString();
            List<JObject> gaebItems = DatabaseHandler.GetGaebItems(gaeb_ID);

            List<CustomTreeView.TreePart> treepart = new List<CustomTreeView.TreePart>();

            // Items without a parent reference hang directly under this root node; its ID "info"
            // can never equal an item ID.
            CustomTreeView.TreePart baseTreePart = new CustomTreeView.TreePart();
            baseTreePart.Name = "Informationen";
            baseTreePart.ID = "info";
            baseTreePart.posnr = "";
            treepart.Add(baseTreePart);

            // Items are placed in the order they come from the database. SeekParent can attach an
            // item only if its parent is already in the tree; otherwise it returns false and the
            // item is left out, since the result is not checked.
            foreach (JObject jObject in gaebItems)
            {
                bool isProvis = jObject["isProvisPos"].ToString() == "True";
                bool provisToTotal = jObject["provisToTotal"].ToString() == "True";

                CustomTreeView.TreePart t = new CustomTreeView.TreePart();
                t.Name = jObject["designation"].ToString();
                t.ID = jObject["ID_GaebItem"].ToString();
                t.posnr = jObject["oz"].ToString();
                t.type = jObject["isPosition"].ToString();
                t.useColorRects = true;
                // stat1 is 1991000001 for provisional items and -1 otherwise, and statCol holds a
                // colour string only when provisToTotal is set. SeekParent treats an item as
                // marked when either of the two is set.
                t.stat1 = isProvis ? 1991000001 : -1;
                t.statCol = provisToTotal ? "#FF58B30F" : "";

                string referenz = jObject["GaebItem_ID_parent"].ToString();
                t.Referenz = referenz;

                if (referenz.IsEmptyOrNull())
                {
                    baseTreePart.Childs.Add(t);
                }
                else
                {
                    SeekParent(t, treepart, treepart, referenz);
                }
            }

            JObject info = DatabaseHandler.GetGaebBaseInfo(gaeb_ID);

            List<JObject> angeboteList = DatabaseHandler.GetGaebAngeboteVonGaeb(gaeb_ID);

            args[0] = treepart;
            args[1] = angeboteList;
            args[2] = "-1";
            args[3] = "-1";

            // Every "D" in the stored type text is replaced with "X" before it is compared with
            // the GaebTyp member names. Example: a stored "D84" is compared as "X84".
            string gaebTyp = obj["gaebTyp"].ToString();
            gaebTyp = gaebTyp.Replace("D", "X");
            string gaebversion = obj["gaebVersionNo"].ToString();

            foreach (int typeval in Enum.GetValues(typeof(GaebTyp)))
            {
                string name = Enum.GetName(typeof(GaebTyp), typeval) ?? "";

                if (name == gaebTyp)
                {
                    args[2] = typeval.ToString();
                    break;
                }
            }

            // Each version member name is compared with every "X" and "G" removed. Example:
            // members named X3 or G3 would both match a stored version "3"; the first match in
            // enum order wins.
            foreach (int typeval in Enum.GetValues(typeof(GaebVersion)))
            {
                string name = Enum.GetName(typeof(GaebVersion), typeval) ?? "";
                if (name.Replace("X", "").Replace("G", "") == gaebversion)
                {
                    args[3] = typeval.ToString();
                    break;
                }
            }

            // SetupInfoTexts marshals to the UI thread through Dispatcher.Invoke, so it runs on
            // its own thread here; the panel may be filled before or after
            // Worker_RunWorkerCompleted runs.
            Thread StackFill = new Thread(() => { SetupInfoTexts(info); });
            StackFill.Start();

            e.Result = args;
        }

        /// <summary>
        /// Fills the record info panel from j. Each child of gaebInfoPanel must be a StackPanel,
        /// and only controls of exactly CustomTextField or CustomCombobox type are set, with the
        /// control name used as the key. Text fields are set only when their key exists, but every
        /// combo box name must be a key in j. Any exception is written to the console and ends the
        /// fill, leaving the remaining controls unchanged.
        /// </summary>
        private void SetupInfoTexts(JObject j)
        {
             // Dispatcher.Invoke runs the body on the UI thread and blocks the calling thread
             // until it has finished, so this method may be called from any thread.
             this.Dispatcher.Invoke(()=>
                {
                    try
                    {
                        foreach (var item in this.gaebInfoPanel.Children)
                        {
                            foreach (FrameworkElement elemnt in ((StackPanel)item).Children)
                            {
                                if (elemnt.GetType() == typeof(CustomTextField))
                                {
                                    CustomTextField t = (CustomTextField)elemnt;
                                    if (j.ContainsKey(t.Name))
                                    {
                                        t.Text = j[t.Name].ToString();
                                    }
                                }

                                if (elemnt.GetType() == typeof(CustomCombobox))
                                {
                                    CustomCombobox t = (CustomCombobox)elemnt;
                                    t.SetSelectedItemByName(j[t.Name].ToString());
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine("Dispatcher Error -> " + ex.Message);
                    }

                }


             );
        }

        /// <summary>
        /// Fills the position panels from j. Each control name carries a three-character prefix
        /// that is removed before the lookup; for example a control named "abcunit" reads the key
        /// "unit", and a name shorter than three characters throws. Combo boxes and checkboxes are
        /// reset first, so a missing key leaves them empty or unchecked, while text fields keep
        /// their previous text.
        /// </summary>
        private void SetupPosInfoTexts(JObject j)
        {
            this.Dispatcher.Invoke(() =>
            {
                List<StackPanel> stacks = new List<StackPanel>();
                stacks.Add(gaebPosInfo);
                stacks.Add(gaebPosInfoAdv);
                foreach (StackPanel stack in stacks)
                {
                    foreach (var item in stack.Children)
                    {
                        foreach (FrameworkElement elemnt in ((StackPanel)item).Children)
                        {
                            if (elemnt.GetType() == typeof(CustomTextField))
                            {
                                CustomTextField t = (CustomTextField)elemnt;
                                if (j.ContainsKey(t.Name.Remove(0, 3)))
                                {
                                    t.Text = j[t.Name.Remove(0, 3)].ToString();
                                }
                            }

                            if (elemnt.GetType() == typeof(CustomCombobox))
                            {
                                CustomCombobox t = (CustomCombobox)elemnt;
                                t.SelectedIndex = -1;
                                if (j.ContainsKey(t.Name.Remove(0, 3)))
                                {
                                    t.SetSelectedItemByName(j[t.Name.Remove(0, 3)].ToString());
                                }
                            }

                            if (elemnt.GetType() == typeof(CustomCheckbox))
                            {
                                CustomCheckbox t = (CustomCheckbox)elemnt;
                                t.IsChecked = false;
                                if (j.ContainsKey(t.Name.Remove(0, 3)))
                                {
                                    t.IsChecked = j[t.Name.Remove(0, 3)].ToString() == "True";
                                }
                            }
                        }
                    }
                }


                // posInfoGrid holds its controls directly, without nested StackPanels, and it
                // contains no combo boxes that are filled here.
                foreach (FrameworkElement item in posInfoGrid.Children)
                {
                    if (item.GetType() == typeof(CustomTextField))
                    {
                        CustomTextField t = (CustomTextField)item;
                        if (j.ContainsKey(t.Name.Remove(0, 3)))
                        {
                            t.Text = j[t.Name.Remove(0, 3)].ToString();
                        }
                    }

                    if (item.GetType() == typeof(CustomCheckbox))
                    {
                        CustomCheckbox t = (CustomCheckbox)item;
                        t.IsChecked = false;
                        if (j.ContainsKey(t.Name.Remove(0, 3)))
                        {
                            t.IsChecked = j[t.Name.Remove(0, 3)].ToString() == "True";
                        }
                    }
                }
            });
        }

        /// <summary>
        /// Depth-first search through childs for the node whose ID equals referenz; part is added
        /// under the first match and true is returned. all is always the full top-level list, so
        /// that marking can look up the grandparent from the root. If part is marked, its parent's
        /// stat1 is set to 1991000000, replacing any earlier value such as 1991000001.
        /// </summary>
        private bool SeekParent(CustomTreeView.TreePart part, List<CustomTreeView.TreePart> all, List<CustomTreeView.TreePart> childs, string referenz)
        {
            foreach (CustomTreeView.TreePart child in childs)
            {
                if (child.ID == referenz)
                {
                    // Marking reaches two levels: the parent directly, and the grandparent through
                    // SeekParentForStatus. Example: a marked item C under B under A sets stat1 on
                    // B and on A, but not on the parent of A.
                    if (part.statCol != "" || part.stat1 != -1) { child.stat1 = 1991000000; this.SeekParentForStatus(child, all, child.Referenz); }
                    child.Childs.Add(part);
                    return true;
                }
                else
                {
                    if (child.Childs.Count > 0)
                    {
                        if (SeekParent(part, all, child.Childs, referenz))
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Depth-first search through the given nodes for the ID referenz; only the first match
        /// gets stat1 1991000000, and the search then stops. A top-level item has an empty
        /// reference, which matches no node, so nothing is marked for it.
        /// </summary>
        private bool SeekParentForStatus(CustomTreeView.TreePart part, List<CustomTreeView.TreePart> all, string referenz)
        {
            foreach (CustomTreeView.TreePart child in all)
            {
                if (child.ID == referenz)
                {
                    child.stat1 = 1991000000;
                    return true;
                }
                else
                {
                    if (child.Childs.Count > 0)
                    {
                        if (SeekParentForStatus(part, child.Childs, referenz))
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Empties all four groups of record and position controls: text fields become empty, combo
        /// boxes get index -1 and checkboxes are unchecked. It runs after every project reload so
        /// that no details of a previous selection remain visible.
        /// </summary>
        private void ResetGaebInfoTexts()
        {
            foreach (var item in this.gaebInfoPanel.Children)
            {
                foreach (FrameworkElement elemnt in ((StackPanel)item).Children)
                {
                    if (elemnt.GetType() == typeof(CustomTextField))
                    {
                        CustomTextField t = (CustomTextField)elemnt;
                        t.Text = "";
                    }
                    if (elemnt.GetType() == typeof(CustomCombobox))
                    {
                        CustomCombobox t = (CustomCombobox)elemnt;
                        t.SelectedIndex = -1;
                    }
                }

            }

            // The save area is reset as well, including its checkboxes, which the record info
            // panel does not contain.
            foreach (var item in this.stackSaveGaeb.Children)
            {
                foreach (FrameworkElement elemnt in ((StackPanel)item).Children)
                {
                    if (elemnt.GetType() == typeof(CustomTextField))
                    {
                        CustomTextField t = (CustomTextField)elemnt;
                        t.Text = "";
                    }
                    if (elemnt.GetType() == typeof(CustomCombobox))
                    {
                        CustomCombobox t = (CustomCombobox)elemnt;
                        t.SelectedIndex = -1;
                    }
                    if (elemnt.GetType() == typeof(CustomCheckbox))
                    {
                        CustomCheckbox t = (CustomCheckbox)elemnt;
                        t.IsChecked = false;
                    }
                }
            }

            List<StackPanel> stacks = new List<StackPanel>();
            stacks.Add(gaebPosInfo);
            stacks.Add(gaebPosInfoAdv);
            foreach (StackPanel stack in stacks)
            {
                foreach (var item in stack.Children)
                {
                    foreach (FrameworkElement elemnt in ((StackPanel)item).Children)
                    {
                        if (elemnt.GetType() == typeof(CustomTextField))
                        {
                            CustomTextField t = (CustomTextField)elemnt;
                            t.Text = "";
                        }
                        if (elemnt.GetType() == typeof(CustomCombobox))
                        {
                            CustomCombobox t = (CustomCombobox)elemnt;
                            t.SelectedIndex = -1;
                        }
                        if (elemnt.GetType() == typeof(CustomCheckbox))
                        {
                            CustomCheckbox t = (CustomCheckbox)elemnt;
                            t.IsChecked = false;
                        }
                    }
                }
            }

            foreach (FrameworkElement item in this.posInfoGrid.Children)
            {
                if (item.GetType() == typeof(CustomTextField))
                {
                    CustomTextField t = (CustomTextField)item;
                    t.Text = "";
                }
                if (item.GetType() == typeof(CustomCheckbox))
                {
                    CustomCheckbox t = (CustomCheckbox)item;
                    t.IsChecked = false;
                }
            }
        }

        /// <summary>
        /// Writes the winner flag of the selected offer to the database as soon as the box changes.
        /// The winner button is enabled only while the box is checked.
        /// </summary>
        private void angWinner_OnCheckedChanged(object sender, Checked e)
        {
            if (this.tblAngebote.GetSelectedRow == null) { return; }
            bool winner = e.IsChecked;
            string id = this.tblAngebote.GetSelectedRow["ID_GaebBase"].ToString();

            DatabaseHandler.SetAngebotGAEBWinner(id, winner);
            this.btnAngWinner.SetEnabled = this.angWinner.IsChecked;
        }

        /// <summary>
        /// Starts loading the positions of the selected offer in the background, while the detail
        /// fields are filled from the row at once.
        /// </summary>
        private void TblAngebote_OnSelectedCell(object sender, SelectedCell e)
        {
            if (this.tblAngebote.GetSelectedRow == null) { return; }
            string ID_GaebBase = this.tblAngebote.GetSelectedRow["ID_GaebBase"].ToString();


            // AngebWorker_RunWorkerCompleted closes this loading screen.
            Globals.LoadingScreen(true);
            BackgroundWorker bg = new BackgroundWorker();
            bg.DoWork += AngebWorker_DoWork;
            bg.RunWorkerCompleted += AngebWorker_RunWorkerCompleted;
            bg.RunWorkerAsync(ID_GaebBase);


            this.angBetr.Text = this.tblAngebote.GetSelectedRow["BetragNetto"].ToString();
            this.angMwst.Text = this.tblAngebote.GetSelectedRow["MwSt"].ToString();
            this.angSko.Text = this.tblAngebote.GetSelectedRow["Skonto"].ToString();
            this.angNachPr.Text = this.tblAngebote.GetSelectedRow["NachlassProz"].ToString();
            this.angNachl.Text = this.tblAngebote.GetSelectedRow["Nachlass"].ToString();
            this.angDat.Text = this.tblAngebote.GetSelectedRow["Date"].ToString();
            // A flag counts as set only when its text is exactly "True".
            this.angNotUSed.IsChecked = this.tblAngebote.GetSelectedRow["isNotUsed"].ToString() == "True";

            this.angWinner.SetChecked(this.tblAngebote.GetSelectedRow["isWinner"].ToString() == "True", false);
            this.btnAngWinner.SetEnabled = this.angWinner.IsChecked;
            this.angFirmZuo.SetSelectedItem(this.tblAngebote.GetSelectedRow["Firma_ID"].ToString());
        }

        /// <summary>
        /// Binds the offer positions and clears the hand entry fields, so none of them refers to a
        /// position of another offer.
        /// </summary>
        private void AngebWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            this.tblAngebotePos.SetData(e.Result as List<JObject>);

            Globals.LoadingScreen(false);

            this.txtManKurz.Text = "";
            this.txtManPrice.Text = "";
            this.txtManBesch.Text = "";
        }

        private void AngebWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            e.Result = DatabaseHandler.GetGaebAngebotePostionen(e.Argument.ToString());
        }
        /// <summary>
        /// Builds an OpenFileDialog filter from the GaebTyp member names in lower case. Example:
        /// members named A and B give "(*.a,*.b)|*.a;*.b"; the part before the bar is display text
        /// and the part after it is the pattern list. GaebTyp needs at least one member, otherwise
        /// Remove is called with -1 and throws.
        /// </summary>
        private string getDialogGaebExtensions()
        {
            string ext = "";
            string ext2 = "";


            foreach (int type in Enum.GetValues(typeof(GaebTyp)))
            {
                string gaebTyp = Enum.GetName(typeof(GaebTyp), type) ?? "";
                string desc = ((GaebTyp)type).GetEnumDescription();

                ext += "*." + gaebTyp.ToLower() + ",";
                ext2 += "*." + gaebTyp.ToLower() + ";";

            }

            return "(" + ext.Remove(ext.Length - 1, 1) + ")|" + ext2.Remove(ext2.Length - 1, 1);
        }

        private void CustomButton_MouseDown(object sender, MouseButtonEventArgs e)
        {

            OpenFileDialog dialog = new OpenFileDialog();
            dialog.FileOk += Dialog_FileOk;
            dialog.Filter = "GAEB Datei " + getDialogGaebExtensions();
            // Used by the dialog only as the default extension when the user types a file name
            // without one.
            dialog.DefaultExt = ".x84";
            dialog.ShowDialog();
        }

        /// <summary>
        /// Runs while the dialog is still confirming the choice. A file that does not exist is
        /// ignored, and the import runs synchronously on the UI thread between showing and hiding
        /// the loading screen; the GAEB table is not reloaded here.
        /// </summary>
        private void Dialog_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
        {
            string file = (sender as OpenFileDialog).FileName;
            if (!File.Exists(file)) { return; }
            Globals.LoadingScreen(true);
            GaebClass.ImportGaeb(file);
            Globals.LoadingScreen(false);
        }

        /// <summary>
        /// Loads the items, offers and addresses for the chosen LV in the background. The worker
        /// receives the LV's ID_GaebBase and the project ID, in that order.
        /// </summary>
        private void cbxManLV_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cbxManLV.SelectedIndex == -1) { return; }
            Globals.LoadingScreen(true);

            string gaeb_ID = (cbxManLV.SelectedItem as ComboBoxItemClass).IntID.ToString();
            ComboBoxItemClass aufgabe = cbxProjekt.SelectedItem as ComboBoxItemClass;


            BackgroundWorker bg = new BackgroundWorker();
            bg.DoWork += WorkerLvChanged_DoWork;
            bg.RunWorkerCompleted += WorkerLvChanged_RunWorkerCompleted;

            bg.RunWorkerAsync(new object[] { gaeb_ID, aufgabe.IntID.ToString() });


        }

        /// <summary>
        /// Slot 0 holds the LV items, slot 1 the offers of that LV and slot 2 the addresses of the
        /// project, as arranged by WorkerLvChanged_DoWork.
        /// </summary>
        private void WorkerLvChanged_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            object[] output = e.Result as object[];


            this.txtManKurz.Text = "";
            this.txtManPrice.Text = "";
            this.txtManBesch.Text = "";

            List<ComboBoxItemClass> angebote = output[1] as List<ComboBoxItemClass>;
            List<JObject> gaebitems = output[0] as List<JObject>;
            List<ComboBoxItemClass> adresse = output[2] as List<ComboBoxItemClass>;

            this.tblManAgeb.SetData(gaebitems);
            this.cbxManAngeb.SetItemsWithBinding(angebote, "Name");

            this.cbxManAdr.SetItemsWithBinding(adresse, "Name");

            Globals.LoadingScreen(false);

        }

        /// <summary>
        /// Runs on the worker thread. For the offers, Name and Text are both the offer name and
        /// IntID is ID_GaebBase; for the addresses, both are Name1 and IntID is ID_GaebAdress.
        /// </summary>
        private void WorkerLvChanged_DoWork(object sender, DoWorkEventArgs e)
        {
            object[] arg = e.Argument as object[];
            string gaebbase = arg[0].ToString();
            string aufgw = arg[1].ToString();

            List<JObject> gaebitems = DatabaseHandler.GetGaebItemsFromLV(gaebbase);

            //Angebote List Zusammenbaun
            List<ComboBoxItemClass> angebote = new List<ComboBoxItemClass>();
            foreach (JObject obj in DatabaseHandler.GetGaebAngeboteVonGaeb(gaebbase))
            {
                ComboBoxItemClass item = new ComboBoxItemClass("", "", -1);
                item.Text = obj["Name"].ToString();
                item.Name = obj["Name"].ToString();
                item.IntID = int.Parse(obj["ID_GaebBase"].ToString());
                angebote.Add(item);
            }

            //Adresse
            List<JObject> adresseJO = DatabaseHandler.GetFirmaAdressesFromAufgw(aufgw);
            List<ComboBoxItemClass> adresse = new List<ComboBoxItemClass>();
            foreach (JObject obj in adresseJO)
            {
                ComboBoxItemClass item = new ComboBoxItemClass("", "", -1);
                item.IntID = int.Parse(obj["ID_GaebAdress"].ToString());
                item.Name = obj["Name1"].ToString();
                item.Text = obj["Name1"].ToString();
                adresse.Add(item);
            }

            object[] output = new object[3];
            output[0] = gaebitems;
            output[1] = angebote;
            output[2] = adresse;

            e.Result = output;
        }



        /// <summary>
        /// Creates a new offer for the chosen LV and address. Without a project the click is
        /// silently ignored; a missing LV or address is reported instead.
        /// </summary>
        private void CustomButton_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if (this.cbxProjekt.SelectedIndex == -1) { return; }
            if (this.cbxManLV.SelectedIndex == -1)
            {
                MessageBox.Show("Bitte wählen Sie ein LV", "LV Wahl");
                return;
            }
            if (this.cbxManAdr.SelectedIndex == -1)
            {
                MessageBox.Show("Wählen Sie eine Adresse oder legen Sie eine neue an.", "Adresse");
                return;
            }

            string gaeb_ID = (cbxManLV.SelectedItem as ComboBoxItemClass).IntID.ToString();

            ComboBoxItemClass lv = cbxManLV.SelectedItem as ComboBoxItemClass;
            ComboBoxItemClass firma = cbxManAdr.SelectedItem as ComboBoxItemClass;
            ComboBoxItemClass aufgw = cbxProjekt.SelectedItem as ComboBoxItemClass;
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += NewAngebot_DoWork;
            worker.RunWorkerCompleted += NewAngebot_RunWorkerCompleted;
            // Argument order for NewAngebot_DoWork: LV ID, address ID, project ID, address name,
            // and again the LV ID, which is used to list the offers afterwards.
            object[] args = new object[] { lv.IntID.ToString(), firma.IntID.ToString(), aufgw.IntID.ToString(), firma.Name, gaeb_ID };
            worker.RunWorkerAsync(args);
            // The loading screen can be shown after the worker has started, because
            // RunWorkerCompleted is posted back to the UI thread and cannot run before this
            // handler returns.
            Globals.LoadingScreen(true);


        }

        /// <summary>
        /// A null result means the insert gave no positive ID; in that case only the loading screen
        /// is closed and no message is shown.
        /// </summary>
        private void NewAngebot_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Result != null)
            {
                List<ComboBoxItemClass> angebote = (e.Result as object[])[0] as List<ComboBoxItemClass>;
                string gaeb = (e.Result as object[])[1].ToString();
                cbxManAngeb.SetItemsWithBinding(angebote, "Name");
                // The new offer is selected through its ID, which was added to the freshly read
                // offer list in NewAngebot_DoWork.
                cbxManAngeb.SetSelectedItem(gaeb.ToString());
                MessageBox.Show("Angebot wurde angelegt, Sie können es nun bearbeiten.", "Angebot angelegt");
            }

            Globals.LoadingScreen(false);
        }

        /// <summary>
        /// A returned ID above zero counts as success; with zero or less, e.Result stays null,
        /// which NewAngebot_RunWorkerCompleted checks.
        /// </summary>
        private void NewAngebot_DoWork(object sender, DoWorkEventArgs e)
        {
            object[] obj = (object[])e.Argument;
            int GAEBID = DatabaseHandler.InsertNewAngebot(obj[0].ToString(), obj[1].ToString(), obj[2].ToString(), obj[3].ToString());
            object[] output = new object[2];
            if (GAEBID > 0)
            {
                List<ComboBoxItemClass> angebote = new List<ComboBoxItemClass>();

                //Aufgrund von Threaded BG Selements muss hier gerebuildet werden. Diese Info ist neuer aJObject deswegen geht es nicht so einfach
                foreach (JObject gaben in DatabaseHandler.GetGaebAngeboteVonGaeb(obj[4].ToString()))
                {

                    ComboBoxItemClass item = new ComboBoxItemClass("", "", -1);
                    item.Text = gaben["Name"].ToString();
                    item.Name = gaben["Name"].ToString();
                    item.IntID = int.Parse(gaben["ID_GaebBase"].ToString());
                    angebote.Add(item);
                }

                output[0] = angebote;
                output[1] = GAEBID;
                e.Result = output;
            }
        }
        /// <summary>
        /// Loads the positions of the chosen offer into the hand entry table; clearing the
        /// selection empties the table.
        /// </summary>
        private void cbxManAngeb_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cbxManAngeb.SelectedIndex < 0)
            {
                this.tblManAgeb.SetData(new List<JObject>());
                return;
            }
            if (this.cbxProjekt.SelectedIndex == -1) { return; }
            if (this.cbxManLV.SelectedIndex == -1)
            {
                MessageBox.Show("Bitte wählen Sie ein LV", "LV Wahl");
                return;
            }

            Globals.LoadingScreen(true);

            string gaeb_ID = (cbxManAngeb.SelectedItem as ComboBoxItemClass).IntID.ToString();


            BackgroundWorker bg = new BackgroundWorker();
            bg.DoWork += WorkerangebotLaden;
            bg.RunWorkerCompleted += WorkerAngebotGeladen;
            bg.RunWorkerAsync(gaeb_ID);

        }

        private void WorkerAngebotGeladen(object sender, RunWorkerCompletedEventArgs e)
        {
            List<JObject> output = e.Result as List<JObject>;
            this.tblManAgeb.SetData(output);

            Globals.LoadingScreen(false);
        }

        /// <summary>
        /// Runs on the worker thread. Each unitPrice is reformatted with Globals.DecimalToMask for
        /// display; the save paths remove dots, spaces and "€" from the price before storing it.
        /// </summary>
        private void WorkerangebotLaden(object sender, DoWorkEventArgs e)
        {

            List<JObject> posJO = DatabaseHandler.GetGaebAngebotePostionen(e.Argument.ToString(), true);
            foreach (JObject pos in posJO)
            {
                pos["unitPrice"] = Globals.DecimalToMask(pos["unitPrice"].ToString());
            }
            e.Result = posJO;
        }

        /// <summary>
        /// Copies the selected position into the three edit fields; description is read from the
        /// row even though tblManAgeb shows no such column.
        /// </summary>
        private void TblManAgeb_OnSelectedCell(object sender, SelectedCell e)
        {
            if (this.tblManAgeb.GetSelectedRow == null) { return; }
            JObject selPart = this.tblManAgeb.GetSelectedRow;
            this.txtManKurz.Text = selPart["designation"].ToString();
            this.txtManBesch.Text = selPart["description"].ToString();
            this.txtManPrice.Text = selPart["unitPrice"].ToString();
        }

        /// <summary>
        /// Saves the edit fields into the selected position in the background. The row JObject is
        /// changed in place before the save, so the table data already shows the new values when
        /// the worker runs.
        /// </summary>
        private void CustomButton_MouseUp_1(object sender, MouseButtonEventArgs e)
        {
            if (this.tblManAgeb.GetSelectedRow == null) { return; }
            JObject selPart = this.tblManAgeb.GetSelectedRow;
            Globals.LoadingScreen(true);

            selPart["designation"] = this.txtManKurz.Text;
            selPart["description"] = this.txtManBesch.Text;
            // Example: "1.234,50 €" becomes "1234,50"; the comma is kept.
            selPart["unitPrice"] = this.txtManPrice.Text.Replace(".", "").Replace(" ", "").Replace("€", "");

            BackgroundWorker bg = new BackgroundWorker();
            bg.DoWork += WorkerSave_DoWork;
            bg.RunWorkerCompleted += WorkerSave_RunWorkerCompleted;
            bg.RunWorkerAsync(selPart);
        }

        /// <summary>
        /// Slot 0 is the success flag and slot 1 the saved row. On success the table is redrawn and
        /// the same position is selected again by ID_GaebItem.
        /// </summary>
        private void WorkerSave_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            object[] args = e.Result as object[];
            JObject selPart = (args[1] as JObject);
            if (!(bool)args[0])
            {
                Globals.LoadingScreen(false);
                MessageBox.Show("Beim speichern des Items ist ein Fehler aufgetreten, dieser wurde ins Log geschrieben.", "Fehler speichern");
                return;
            }

            this.tblManAgeb.reloadComponent();
            this.tblManAgeb.SetSelectedByPropertyName("ID_GaebItem", selPart["ID_GaebItem"].ToString());

            Globals.LoadingScreen(false);
        }
        /// <summary>
        /// Runs on the worker thread and returns the same row object, so the completion handler can
        /// select that row again.
        /// </summary>
        private void WorkerSave_DoWork(object sender, DoWorkEventArgs e)
        {
            object[] args = new object[2];

            JObject selPart = e.Argument as JObject;

            bool isSucc = DatabaseHandler.UpdateGaebAngebotItem(selPart["ID_GaebItem"].ToString(), selPart["unitPrice"].ToString(), selPart["designation"].ToString(), selPart["description"].ToString());
            args[0] = isSucc;
            args[1] = selPart;

            e.Result = args;
        }

        /// <summary>
        /// Enter in the price field saves the selected position synchronously, moves the selection
        /// to the next row and clears the price field, so prices can be typed in one after another.
        /// Without a selected row nothing happens.
        /// </summary>
        private void Textfield_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                JObject selPart = this.tblManAgeb.GetSelectedRow;
                if (selPart == null) { return; }
                selPart["designation"] = this.txtManKurz.Text;
                selPart["description"] = this.txtManBesch.Text;
                // The price comes from GetDecimal and, as in the button path, is stored without
                // dots, spaces and "€".
                selPart["unitPrice"] = Globals.DecimalToMask(this.txtManPrice.GetDecimal).Replace(".", "").Replace(" ", "").Replace("€", "");


                if (!DatabaseHandler.UpdateGaebAngebotItem(selPart["ID_GaebItem"].ToString(), selPart["unitPrice"].ToString(), selPart["designation"].ToString(), selPart["description"].ToString()))
                {
                    MessageBox.Show("Beim speichern des Items ist ein Fehler aufgetreten, dieser wurde ins Log geschrieben.", "Fehler speichern");
                    return;
                }

                // The saved row is selected again first, so that SelectNextIndex moves on from
                // that position.
                this.tblManAgeb.SetSelectedByPropertyName("ID_GaebItem", selPart["ID_GaebItem"].ToString());
                this.tblManAgeb.SelectNextIndex();
                selPart = this.tblManAgeb.GetSelectedRow;
                this.txtManPrice.Textfield.Text = "";
                this.txtManPrice.Textfield.SelectAll();

            }
        }

        /// <summary>
        /// Opens the dialog for adding an address to the project and then selects the new address.
        /// Cancelling, or an ID of zero or less, ends the action after closing the loading screen.
        /// </summary>
        private void CustomButton_MouseUp_2(object sender, MouseButtonEventArgs e)
        {
            if (this.cbxProjekt.SelectedIndex == -1) { return; }
            Globals.LoadingScreen(true);
            ComboBoxItemClass aufgw = cbxProjekt.SelectedItem as ComboBoxItemClass;

            GaebFirmaHinzufügen win = new GaebFirmaHinzufügen(aufgw.IntID.ToString());
            win.ShowDialog();
            if (win.aborted) { Globals.LoadingScreen(false); return; }

            int gaeAdressID = win.GaebAdress;
            if (gaeAdressID <= 0)
            {
                MessageBox.Show("Es gab einen Fehler beim erstellen der Adresse. Bitte prüfen Sie das Log", "Fehler");
                Globals.LoadingScreen(false);
                return;
            }

            // The address list is read again only when the new ID is not yet among the box's
            // items; either way the ID is selected afterwards.
            if ((this.cbxManAdr.ItemsSource as List<ComboBoxItemClass>).Find(X => X.IntID == gaeAdressID) == null)
            {

                List<JObject> adresseJO = DatabaseHandler.GetFirmaAdressesFromAufgw(aufgw.IntID.ToString());
                List<ComboBoxItemClass> adresse = new List<ComboBoxItemClass>();
                foreach (JObject obj in adresseJO)
                {
                    ComboBoxItemClass item = new ComboBoxItemClass("", "", -1);
                    item.IntID = int.Parse(obj["ID_GaebAdress"].ToString());
                    item.Name = obj["Name1"].ToString();
                    item.Text = obj["Name1"].ToString();
                    adresse.Add(item);
                }

                this.cbxManAdr.SetItemsWithBinding(adresse, "Name");

            }
            this.cbxManAdr.SetSelectedItem(gaeAdressID.ToString());
            Globals.LoadingScreen(false);
        }







        /// <summary>
        /// Loads the allocation units of the given project into tblVerei. It is public and is also
        /// called from cbxProjekt_SelectionChanged; tblBeiterliste is not cleared here.
        /// </summary>
        public void SetupVergabeeinheiten(string aufgw)
        {
            var VEListe = DatabaseHandler.GetAllVEFromAufgw(aufgw);

            tblVerei.SetData(VEListe, true);
            
        }

        /// <summary>
        /// Shows the bidders of the selected unit; the read runs on the UI thread.
        /// </summary>
        private void TblVerei_OnSelectedCell(object sender, SelectedCell e)
        {
            JObject item = this.tblVerei.GetSelectedRow;
            if (item == null) { return; }
            var veil_Bieter = DatabaseHandler.GetAllVeBieter(item["ID_VerEi"].ToString());
            tblBeiterliste.SetData(veil_Bieter, true);
        }


        /// <summary>
        /// Toggles the popup for the selected offer. Because GaebRohDaten_PreviewMouseDown has
        /// already closed the popup when a click starts outside it, this toggle then opens it
        /// again.
        /// </summary>
        private void btnAngWinner_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if (this.tblAngebote.GetSelectedRow == null) { return; }
            string ID_GaebBase = this.tblAngebote.GetSelectedRow["ID_GaebBase"].ToString();


            popup.IsOpen = !popup.IsOpen;
        }

        /// <summary>
        /// Toggles the popup and then opens the LeistungsverzeichnungErstellung window modally,
        /// with the loading screen shown until that window closes.
        /// </summary>
        private void CustomLabel_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (this.tblAngebote.GetSelectedRow == null) { return; }
            string ID_GaebBase = this.tblAngebote.GetSelectedRow["ID_GaebBase"].ToString();

            popup.IsOpen = !popup.IsOpen;


            Globals.LoadingScreen(true);
            LeistungsverzeichnungErstellung win = new LeistungsverzeichnungErstellung();
            win.ShowDialog();
            Globals.LoadingScreen(false);

        }

        /// <summary>
        /// Opens the dialog for creating an allocation unit in the chosen project; tblVerei is not
        /// reloaded after the dialog closes.
        /// </summary>
        private void CustomButton_MouseUp_3(object sender, MouseButtonEventArgs e)
        {
            if (cbxProjekt.SelectedIndex < 0) { return; }
            VergabeeinheitErstellen f = new VergabeeinheitErstellen((cbxProjekt.SelectedItem as ComboBoxItemClass).IntID.ToString());
            f.ShowDialog();
          
        }
    }
}
