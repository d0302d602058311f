/*
 * Administers per-order ticket settings: ticket types with their description templates and
 * categories, ticket priorities, project participants and web status entries. Each time the
 * control becomes visible, ReloadData queries DatabaseHandler and fills the CustomTable grids,
 * whose columns come from the ColumnData lists below. Selecting a ticket type loads that type's
 * templates and categories, and picking a web status category loads its statuses, whose selected
 * row fills the edit fields. The save buttons write through DatabaseHandler, mostly keyed by
 * auftragSettings.AufGw_ID, and then re-query the table they changed. Event handlers are attached
 * only on the first reload, guarded by the init flag.
 */
using ExtensionMethods;
using KostenberechnungWPF.Controls;
using KostenberechnungWPF.Windows;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using static KostenberechnungWPF.Globals;

namespace KostenberechnungWPF.Sites
{
    /// <summary>
    /// Interaktionslogik für AdminProjekt.xaml
    /// </summary>
    public partial class AdminProjekt : UserControl
    {
        /// <summary>
        /// Columns for the ticket type grid. The handlers below read ID_MglTy and Aktiv from the
        /// selected or edited row, so these field names must match the data returned by
        /// GetTicketTypen.
        /// </summary>
        private List<ColumnData> mglTypCol = new List<Globals.ColumnData>
        {
            new Globals.ColumnData("ID", "ID_MglTy", DataGridContentStyle.DataContent_DataGrid_Left, 0f, false, false),
            new Globals.ColumnData("Typ", "Typ", DataGridContentStyle.DataContent_DataGrid_Left, 0f, false, false),
            new Globals.ColumnData("Kürzel", "Kuerzel", DataGridContentStyle.DataContent_DataGrid_Left, 0f, false, false),
            new Globals.ColumnData("Aktiv", "Aktiv", DataGridContentStyle.DataContent_DataGrid_Left, 0f, false, true),

        };

        private List<Globals.ColumnData> mglBeschCol = new List<Globals.ColumnData>
        {
            new Globals.ColumnData("Beschreibung", "Beschreibung", DataGridContentStyle.DataContent_DataGrid_Left, 0f, false, false),
        };

        /// <summary>
        /// Columns for the project participants grid; SetupBeteiligte decides which rows appear in
        /// it.
        /// </summary>
        private List<Globals.ColumnData> prjBete = new List<Globals.ColumnData>
        {
            new Globals.ColumnData("Firma", "FirmaName", DataGridContentStyle.DataContent_DataGrid_Left, 0f, false, false),
            new Globals.ColumnData("Fi-Kürzel", "FirmaKuerzel", DataGridContentStyle.DataContent_DataGrid_Left, 0f, false, false),
            new Globals.ColumnData("Kategorie", "Kategorie", DataGridContentStyle.DataContent_DataGrid_Left, 0f, false, false),
            new Globals.ColumnData("Person", "PersonName", DataGridContentStyle.DataContent_DataGrid_Left, 0f, false, false),
            new Globals.ColumnData("Pe-Kürzel", "Kürzel", DataGridContentStyle.DataContent_DataGrid_Left, 0f, false, false),
            new Globals.ColumnData("Telefon1", "Telefon1", DataGridContentStyle.DataContent_DataGrid_Left, 0f, false, false),
            new Globals.ColumnData("Telefon2", "Telefon2", DataGridContentStyle.DataContent_DataGrid_Left, 0f, false, false),
            new Globals.ColumnData("E-Mail", "Email", DataGridContentStyle.DataContent_DataGrid_Left, 0f, false, false),
            new Globals.ColumnData("Position", "Position", DataGridContentStyle.DataContent_DataGrid_Left, 0f, false, false),
            new Globals.ColumnData("Rang", "Rang", DataGridContentStyle.DataContent_DataGrid_Left, 0f, false, false),
            new Globals.ColumnData("Bemerkung", "Bemerkung", DataGridContentStyle.DataContent_DataGrid_Left, 0f, false, false),
            new Globals.ColumnData("Ansprechpartner", "Ansprechpartner", DataGridContentStyle.DataContent_DataGrid_Left, 0f, false, true),

        };

        /// <summary>
        /// Columns for the web status grid. TblStatus_OnSelectedCell and the save handler also read
        /// WsFlg_ID and ID_WeSta from the row, so those fields must be in the data even though they
        /// are not shown as columns.
        /// </summary>
        private List<Globals.ColumnData> webstatus = new List<Globals.ColumnData>
        {
            new Globals.ColumnData("Text", "Text", DataGridContentStyle.DataContent_DataGrid_Left, 0f, false, false),
            new Globals.ColumnData("Nr", "Nr", DataGridContentStyle.DataContent_DataGrid_Left, 0f, false, false),
            new Globals.ColumnData("Statu Folge","Bezeichnung1", DataGridContentStyle.DataContent_DataGrid_Left, 0f, false, false),
            new Globals.ColumnData("Index", "InternId", DataGridContentStyle.DataContent_DataGrid_Left, 0f, false, false),
            new Globals.ColumnData("Status Farbe","Farbe", DataGridContentStyle.DataContent_DataGrid_Left, 0f, false, false),
        };

        /// <summary>
        /// Category and priority grids both bind Bez, which the selection handlers copy into the
        /// text boxes and the update paths overwrite in place.
        /// </summary>
        private List<Globals.ColumnData> tickkategCols = new List<Globals.ColumnData>
        {
            new Globals.ColumnData("Nr", "Nr", DataGridContentStyle.DataContent_DataGrid_Left, 0f, false, false),
            new Globals.ColumnData("Bezeichnung", "Bez", DataGridContentStyle.DataContent_DataGrid_Left, 0f, false, false),
        };

        private List<Globals.ColumnData> tickPrioCols = new List<Globals.ColumnData>
        {
            new Globals.ColumnData("Nr", "Nr", DataGridContentStyle.DataContent_DataGrid_Left, 0f, false, false),
            new Globals.ColumnData("Bezeichnung", "Bez", DataGridContentStyle.DataContent_DataGrid_Left, 0f, false, false),
        };


        public AdminProjekt()
        {
            InitializeComponent();

            // Data is loaded on every visibility change rather than once in the constructor, so
            // the grids are re-queried each time the page is shown.
            this.IsVisibleChanged += AdminProjekt_IsVisibleChanged;


        }

        private void AdminProjekt_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // ReloadData queries the database, so it is skipped in the designer.
            if(DesignerProperties.GetIsInDesignMode(this)) { return; }

            // NewValue is the boxed bool of IsVisible, so comparing string forms reloads only when
            // the control becomes visible; hiding it does nothing.
            if (e.NewValue.ToString() == true.ToString() )
            {
                ReloadData();
            }
        }

        /// <summary>
        /// False until the first ReloadData; it keeps repeated reloads from subscribing the same
        /// handlers again, which would run each handler several times per event.
        /// </summary>
        private bool init;
        private void ReloadData()
        {
            // Only ticket types are loaded directly. Templates, categories and statuses start
            // empty (null data) until a type or status category is selected, and participants and
            // priorities are filled further down.
            List<JObject> typen = DatabaseHandler.GetTicketTypen();
            tableTicketTyp.SetupData(typen, mglTypCol, false);
            tableTicketBeschVorlage.SetupData(null, mglBeschCol, false);
            tablePrjBet.SetupData(null, prjBete, false);

            tblStatus.SetupData(null, webstatus, false);
            tableTicketKateg.SetupData(null, tickkategCols, false);
            tableTicketPrio.SetupData(null, tickPrioCols, false);

            SetupBeteiligte();
            SetupStatus();   
            
            // Priorities depend only on the order ID, not on the selected ticket type.
            List < JObject > tickPrio = DatabaseHandler.GetTicketPrio(auftragSettings.AufGw_ID.ToString());
            tableTicketPrio.SetData(tickPrio, true);

            if (!init)
            {
                init = true;

                tableTicketBeschVorlage.OnSelectedCell += TableTicketBeschVorlage_OnSelectedCell;

                tableTicketTyp.OnSelectedCell += TableTicketTyp_OnSelectedCell;
                tableTicketTyp.onRowEditingEnded += TableTicketTyp_onRowEditingEnded;
                // With row adding disabled, new types come only from the Ticket_Typ_anlegen
                // dialog, and new categories and priorities only through their save buttons.
                tableTicketTyp.CanAddRows = false;

                cbxWebStatuKateg.OnSelectionChanged += CbxWebStatuKateg_OnSelectionChanged;
                tblStatus.OnSelectedCell += TblStatus_OnSelectedCell;
                cbxStaColor.OnSelectionChanged += CbxStaColor_OnSelectionChanged;

                tableTicketKateg.OnSelectedCell += TableTicketKateg_OnSelectedCell;
                tableTicketKateg.CanAddRows = false;

                tableTicketPrio.OnSelectedCell += TableTicketPrio_OnSelectedCell; ;
                tableTicketPrio.CanAddRows = false;

                // The color list is loaded once; the preview in TblStatus_OnSelectedCell is drawn
                // from the row's hex value, not from this combobox.
                List<CustomComboboxItem> colors = Globals.GetMediaColorList();
                cbxStaColor.SetItemsWithBinding(colors, "Name");
            }


        }

        /// <summary>
        /// Called when an edit of a ticket type row ends, in practice the Aktiv flag. Activating is
        /// always sent to the database. Deactivating can be refused when tickets of that type
        /// exist; then the row's Aktiv value is set back to "True" so the grid shows the stored
        /// state.
        /// </summary>
        private void TableTicketTyp_onRowEditingEnded(object sender, CustomTable.RowEdited e)
        {
            var value = e.jObject;
            if(value == null)
            {
                return;
            }

            // A JSON boolean true turns into the string "True" via ToString, which this comparison
            // relies on.
            if(value["Aktiv"].ToString() == "True")
            {
                DatabaseHandler.SetTicketTypeAktiv(value["ID_MglTy"].ToString());
                return;
            }

            if (!DatabaseHandler.SetTicketTypeInAktiv(value["ID_MglTy"].ToString()))
            {
                MessageBox.Show("Der Typ konnte nicht deaktiviert werden, da bereits Tickets mit diesem Typ existieren!");
                value["Aktiv"] = "True";
            }

        }

        /// <summary>
        /// Also called directly with null arguments after a template save, so it reads only the
        /// table selection and never sender or e.
        /// </summary>
        private void TableTicketTyp_OnSelectedCell(object sender, CustomTable.SelectedCell e)
        {
            if(tableTicketTyp.GetSelectedRow == null) { return; }

            string mglTypID = tableTicketTyp.GetSelectedRow["ID_MglTy"].ToString();

            // Templates are filtered by both the selected type and the current order ID.
            List<JObject> beschreibungen = DatabaseHandler.GetTicketVorlagenBeschreibung(mglTypID, auftragSettings.AufGw_ID.ToString());
            tableTicketBeschVorlage.SetData(beschreibungen, true);

            List<JObject> kategorien = DatabaseHandler.GetTicketKateg(auftragSettings.AufGw_ID.ToString(), mglTypID);
            tableTicketKateg.SetData(kategorien, true);
        }

        /// <summary>
        /// Copying the selected template into the text box lets BtnMglVorlage then save an edited
        /// version of it.
        /// </summary>
        private void TableTicketBeschVorlage_OnSelectedCell(object sender, CustomTable.SelectedCell e)
        {
            if(tableTicketBeschVorlage.GetSelectedRow == null) { return; }

            string var = tableTicketBeschVorlage.GetSelectedRow["Beschreibung"].ToString();
            mglVorlTxt.Text = var;
        }

        /// <summary>
        /// Saves the template text for the selected type. Text shorter than three characters (e.g.
        /// "ab", length 2) is ignored without a message. With a template row selected the user
        /// chooses: Yes updates that row by ID_MglBe, No inserts a new template; without a
        /// selection it always inserts.
        /// </summary>
        private void BtnMglVorlage(object sender, MouseButtonEventArgs e)
        {
            if(tableTicketTyp.GetSelectedRow == null) { return; }

            bool isEditing = false;
            string beschreibung = mglVorlTxt.Text;

            string mglTypID = tableTicketTyp.GetSelectedRow["ID_MglTy"].ToString();

            if(beschreibung.Length < 3) { return; }     

            if(tableTicketBeschVorlage.GetSelectedRow != null)
            {
                if (MessageBox.Show("Sie haben eine Zeile Selektiert, möchten Sie die bestehende Beschreibung Editieren? Klicken Sie auf 'Nein' um diese Beschreibung Neu hinzuzufügen!", "Editieren?",MessageBoxButton.YesNo) == MessageBoxResult.Yes) 
                { 
                     isEditing = true;
                }
            }

            bool success = true;
            if(isEditing)
            {
               success = DatabaseHandler.UpdateTicketVorlagenBeschreibung(tableTicketBeschVorlage.GetSelectedRow["ID_MglBe"].ToString(), beschreibung);
            }
            else
            {
               success = DatabaseHandler.CreateTicketVorlagenBeschreibung(mglTypID, auftragSettings.AufGw_ID.ToString(), beschreibung);
               
            }

            if(success == false)
            {
                MessageBox.Show("Beim Speichern wurde ein Fehler festgestellt, Der Fehler wurde protokolliert!", "Fehler speichern");
            }

            // The box is cleared and the type's templates and categories are re-queried whether or
            // not the save succeeded.
            mglVorlTxt.Text = "";
            TableTicketTyp_OnSelectedCell(null, null);

        }

        /// <summary>
        /// The loading screen stays on while the modal dialog is open and is turned off only after
        /// ReloadData has refreshed all tables.
        /// </summary>
        private void CustomButton_MouseUp(object sender, MouseButtonEventArgs e)
        {
            Globals.LoadingScreen(true, 0, 0, "", 0, 0);

            Windows.Ticket_Typ_anlegen Ticket_Anlegen = new Windows.Ticket_Typ_anlegen(0);
            Ticket_Anlegen.ShowDialog();
            ReloadData();

            Globals.LoadingScreen(false, 0, 0, "", 0, 0);
        }

        /// <summary>
        /// Same flow as CustomButton_MouseUp: opens Ticket_Typ_anlegen with 0, then reloads
        /// everything.
        /// </summary>
        private void CustomButton_MouseUp_1(object sender, MouseButtonEventArgs e)
        {
            Globals.LoadingScreen(true, 0, 0, "", 0, 0);

            Windows.Ticket_Typ_anlegen Ticket_Anlegen = new Windows.Ticket_Typ_anlegen(0);
            Ticket_Anlegen.ShowDialog();
            ReloadData();

            Globals.LoadingScreen(false, 0, 0, "", 0, 0);
        }

        /// <summary>
        /// Saves a category for the selected ticket type; a type must be selected and the text must
        /// have at least three characters. With no category selected, editKateg stays true and a
        /// new category is inserted. With one selected, MessageBoxTimer asks: cancel stops, Result
        /// true updates the selected category, otherwise it falls through to insert a new one.
        /// </summary>
        private void CustomButton_MouseUp_4(object sender, MouseButtonEventArgs e)
        {
            if(tableTicketTyp.GetSelectedRow == null) { return; }

            if(txtKateg.Text.Length < 3) { return; }
            string kategorie = txtKateg.Text;
            string metlTypeID = tableTicketTyp.GetSelectedRow["ID_MglTy"].ToString();
            var kategResult = tableTicketKateg.GetSelectedRow;
            bool editKateg = true;
            if(kategResult != null)
            {
                MessageBoxTimer boxTimer = new MessageBoxTimer("Editieren", "Möchten Sie die Kategorie neu anlegen oder die selektierte Editieren?", "Edit", "Editieren", "Neu Anlegen", 1);
                boxTimer.ShowDialog();

                if (boxTimer.IsCanceled) { return; }

                if (boxTimer.Result)
                {
                    // On an update only the row's Bez is changed in place and the text cleared;
                    // the table is not re-queried, and a failed update gives no message.
                    bool success = DatabaseHandler.UpdateTicketKateg(kategResult.GetString("ID_MglKa", false), kategorie);
                    if (success)
                    {
                        kategResult["Bez"] = kategorie;
                        txtKateg.Text = "";

                    }
                    // After an update, whether it succeeded or not, the method stops here so no
                    // new category is inserted as well.
                    editKateg = false;
                }
                else
                {
                    editKateg = true;
                }
                
            }

            if(editKateg == false) { return; }


            // New categories are linked to both the order ID and the selected type, then the
            // type's categories are re-queried so the new row appears.
            bool createResult = DatabaseHandler.InsertTicketKateg(auftragSettings.AufGw_ID.ToString(), kategorie, metlTypeID);
            if (createResult)
            {
                List<JObject> kategorien = DatabaseHandler.GetTicketKateg(auftragSettings.AufGw_ID.ToString(), metlTypeID);
                tableTicketKateg.SetData(kategorien, true);
                txtKateg.Text = "";
            }
            else
            {
                MessageBox.Show("Die Kategorie konnte nicht angelegt werden, bitte Log prüfen!", "Fehler speichern");
            }
         
        }

        /// <summary>
        /// Fills the text box with the selected category name so the save button can edit it.
        /// </summary>
        private void TableTicketKateg_OnSelectedCell(object sender, CustomTable.SelectedCell e)
        {

            var result = tableTicketKateg.GetSelectedRow;
            if(result == null) { return; }

            txtKateg.Text = result["Bez"].ToString();
        }

        /// <summary>
        /// Fills the text box with the selected priority name so CustomButton_MouseUp_5 can edit
        /// it.
        /// </summary>
        private void TableTicketPrio_OnSelectedCell(object sender, CustomTable.SelectedCell e)
        {

            var result = tableTicketPrio.GetSelectedRow;
            if (result == null) { return; }

            txtPrio.Text = result["Bez"].ToString();
        }

        /// <summary>
        /// Same edit-or-create flow as the category save, but priorities are not tied to a ticket
        /// type, so no type has to be selected and inserts use the order ID only.
        /// </summary>
        private void CustomButton_MouseUp_5(object sender, MouseButtonEventArgs e)
        {

            if (txtPrio.Text.Length < 3) { return; }
            string priority = txtPrio.Text;
            var prioResult = tableTicketPrio.GetSelectedRow;
            bool editPrio = true;
            if (prioResult != null)
            {
                MessageBoxTimer boxTimer = new MessageBoxTimer("Editieren", "Möchten Sie die Prio neu anlegen oder die selektierte Editieren?", "Edit", "Editieren", "Neu Anlegen", 1);
                boxTimer.ShowDialog();

                if (boxTimer.IsCanceled) { return; }

                if (boxTimer.Result)
                {
                    bool success = DatabaseHandler.UpdateTicketPrio(prioResult.GetString("ID_MglPr", false), priority);
                    if (success)
                    {
                        prioResult["Bez"] = priority;
                        txtPrio.Text = "";

                    }
                    editPrio = false;
                }
                else
                {
                    editPrio = true;
                }

            }

            if (editPrio == false) { return; }


            bool createResult = DatabaseHandler.InsertTicketPrio(auftragSettings.AufGw_ID.ToString(), priority);
            if (createResult)
            {
                List<JObject> prios = DatabaseHandler.GetTicketPrio(auftragSettings.AufGw_ID.ToString());
                tableTicketPrio.SetData(prios, true);
                txtPrio.Text = "";
            }
            else
            {
                MessageBox.Show("Die Prio konnte nicht angelegt werden, bitte Log prüfen!", "Fehler speichern");
            }

        }

        /// <summary>
        /// The participants dialog is modal; after it closes only the participants table is
        /// refreshed, not the other grids.
        /// </summary>
        private void btnBetAdd_MouseUp(object sender, MouseButtonEventArgs e)
        {
            var ctrl = new ProjektBeteiligte();

            Globals.LoadingScreen(true, 0, 0, "", 0, 0);
            ctrl.ShowDialog();
            Globals.LoadingScreen(false, 0, 0, "", 0, 0);

            SetupBeteiligte();
        }

        private void SetupBeteiligte()
        {
            List<JObject> prjBet = DatabaseHandler.GetProjectBeteiligte(auftragSettings.AufGw_ID.ToString());
            // Only participants with a non-empty Position are listed; a row whose Position is ""
            // is hidden.
            tablePrjBet.SetData(prjBet.FindAll(x => x["Position"].ToString() != ""), true) ;
        }

        /// <summary>
        /// Fills the status category combobox and the status sequence combobox; the sequence list
        /// is what TblStatus_OnSelectedCell selects from by WsFlg_ID.
        /// </summary>
        private void SetupStatus()
        {
            List<JObject> kategorien = DatabaseHandler.GetWebstatusKategs();
            cbxWebStatuKateg.SetItemsWithBinding(kategorien, "Bezeichnung", false);


            List<JObject> folgen = DatabaseHandler.GetWebstatuFolgen();
            cbxStaFolge.SetItemsWithBinding(folgen, "Anzeige", false);
        }

        /// <summary>
        /// Also called with null arguments after a save or a new status to re-query the statuses of
        /// the current category; with nothing selected it does nothing.
        /// </summary>
        private void CbxWebStatuKateg_OnSelectionChanged(object sender, CustomCombobox.Selection e)
        {
            if (cbxWebStatuKateg.SelectedIndex < 0) { return; }
            var obj = cbxWebStatuKateg.SelectedItem as JObject;
            if (obj == null) { return; }
            List < JObject > states = DatabaseHandler.GetWebstatuFromKateg(obj["ID_WSKat"].ToString());
            tblStatus.SetData(states, true);
        }

        private void TblStatus_OnSelectedCell(object sender, CustomTable.SelectedCell e)
        {
            JObject selected = tblStatus.GetSelectedRow;
            if(selected == null) { return; }

            txtStaName.Text = selected["Text"].ToString();

            // The status's sequence is selected in cbxStaFolge by its WsFlg_ID.
            string statuFolgeID = selected["WsFlg_ID"].ToString();
            txtStaNr.Text = selected["Nr"].ToString();

            cbxStaFolge.SelectedIndex = -1;
            cbxStaFolge.SetSelectedItem(statuFolgeID, false);

            // The color combobox is cleared, so a later save sends no color unless the user picks
            // a new one; the stored color is shown only in the rectangle.
            cbxStaColor.SelectedIndex = -1;

            string color = selected["Farbe"].ToString();
            // An empty Farbe value leaves the preview unfilled instead of parsing an empty hex
            // string.
            if(color.Length > 0)
            {
                rectFarbe.Fill =  new SolidColorBrush(Globals.HexToARGB(color));
            }
            else
            {
                rectFarbe.Fill = null;
            }


        }

        /// <summary>
        /// Saves the selected status. A status row and a category must be selected and the name
        /// must have at least three characters. Sequence and color are passed as null when none is
        /// chosen. On success the status list of the category is re-queried.
        /// </summary>
        private void CustomButton_MouseUp_2(object sender, MouseButtonEventArgs e)
        {
            JObject selected = tblStatus.GetSelectedRow;
            if (selected == null) { return; }

            if(cbxWebStatuKateg.SelectedItem as JObject == null) { return; }
            JObject prioFolge = cbxStaFolge.SelectedItem as JObject;
            string prioFolgeID = null;
            if(prioFolge != null)
            {
                prioFolgeID = prioFolge["ID_WsFlg"].ToString();
            }
            
            string statu = txtStaName.Text;
            if(statu.Length < 3) { return; }

            string colorVar = null;
            if(cbxStaColor.SelectedIndex >= 0)
            {
                colorVar = Globals.ARGBToHex((cbxStaColor.SelectedItem as CustomComboboxItem).Color);
            }

            bool success = DatabaseHandler.UpdateWebStatu(selected["ID_WeSta"].ToString(), statu, prioFolgeID, colorVar);

            if(success)
            {
                Globals.SavedScreen();
                CbxWebStatuKateg_OnSelectionChanged(this, null);
            }
            else
            {
                MessageBox.Show("Ein Fehler wurde festgestellt der das Speichern verhindert. Die Meldung wurde an den Server verschickt.","Fehler speichern");
            }

        }

        private void CbxStaColor_OnSelectionChanged(object sender, CustomCombobox.Selection e)
        {
        }

        /// <summary>
        /// Opens the dialog for a new status modally, then re-queries the statuses of the selected
        /// category.
        /// </summary>
        private void CustomButton_MouseUp_3(object sender, MouseButtonEventArgs e)
        {
            WebStatuAnlegen statuAnlegen = new WebStatuAnlegen();
            statuAnlegen.ShowDialog();
            CbxWebStatuKateg_OnSelectionChanged(this, null);
        }
    }

    
}
