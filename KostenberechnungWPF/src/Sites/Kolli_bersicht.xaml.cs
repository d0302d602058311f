/*
 * Lets the user view and edit Kolli records in a grid whose rows are loaded in the background each
 * time the control becomes visible. Selecting a row copies its values into edit fields and combo
 * boxes. Saving writes them to the database and patches the grid row in place. The export button
 * queries the currently filtered rows again, limited to the current order and following the grid's
 * sort, and fills a chosen PDF template on a separate thread while the loading screen shows
 * progress. Another button opens the ticket window for the selected Kolli.
 */
using ExtensionMethods;
using KostenberechnungWPF.Controls;
using KostenberechnungWPF.Windows;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using zClassPDFExport;
using static KostenberechnungWPF.Globals;
using zpVorlage = zClassPDFExport.zClassPDFExport.PDFVorlageJson;
using zpAuftragGlobalSettings = zClassPDFExport.zClassPDFExport.GlobalAuftragSetting;

namespace KostenberechnungWPF.Sites
{
    /// <summary>
    /// Interaktionslogik für Kolli_x00DC_bersicht.xaml
    /// </summary>
    public partial class KolliÜbersicht : UserControl
    {
        /// <summary>
        /// Grid columns are given as header, bound field, style and width. Bezeichnung1 carries the
        /// packaging type name and Bezeichnung the storage class name, the same keys KolliSpeichern
        /// refreshes after a save.
        /// </summary>
        List<ColumnData> KolliCols = new List<ColumnData>()
        {
            new ColumnData("Kolli Nr.", "KolliNr", DataGridContentStyle.DataContent_DataGrid_Left, 250, true, false),
            new ColumnData("Barcode", "Barcode", DataGridContentStyle.DataContent_DataGrid_Left, 150, true, false),
            new ColumnData("Zeitwert", "Zeitwert", DataGridContentStyle.DataContent_DataGrid_Left, 120, false, false),
            new ColumnData("Verpackungstyp", "Bezeichnung1", DataGridContentStyle.DataContent_DataGrid_Left, 150, true, false),
            new ColumnData("Lagerklasse", "Bezeichnung", DataGridContentStyle.DataContent_DataGrid_Left, 150, true, false)
        };
        public KolliÜbersicht()
        {
            InitializeComponent();
            // The grid starts with no rows; data arrives only from the background load when the
            // control becomes visible.
            tblKolli.SetupData(null, KolliCols,false);
            IsVisibleChanged += KolliÜbersicht_IsVisibleChanged;
        }

        /// <summary>
        /// Combo lists and edit fields are reset on every visibility change, including when the
        /// control is hidden. Kollis are reloaded only when it is shown. The selection handler is
        /// removed before being added, so repeated showing leaves exactly one subscription.
        /// </summary>
        private void KolliÜbersicht_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (DesignerProperties.GetIsInDesignMode(this)) { return; }
            ResetView();
            // NewValue is a boxed bool, whose string form is "True" when the control becomes
            // visible.
            if (e.NewValue.ToString() == "True")
            {
                var worker = new BackgroundWorker();
                worker.DoWork += Worker_DoWork;
                worker.RunWorkerCompleted += Worker_RunWorkerCompleted;
                worker.RunWorkerAsync();
                tblKolli.OnSelectedCell -= TblKolli_OnSelectedCell;
                tblKolli.OnSelectedCell += TblKolli_OnSelectedCell;
            }            
        }

        /// <summary>
        /// Both combo indices are set to -1 before selecting by ID, so the previous row's choice is
        /// cleared first. The row must carry every key read here, because a missing key throws on
        /// ToString.
        /// </summary>
        private void TblKolli_OnSelectedCell(object sender, CustomTable.SelectedCell e)
        {
            JObject select = tblKolli.GetSelectedRow;
            if (select == null) { return; }
            txKolliNr.Text = select["KolliNr"].ToString();
            txKolliLang.Text = select["Länge"].ToString();
            txKolliBreit.Text = select["Breite"].ToString();
            txKolliHoch.Text = select["Höhe"].ToString();
            txKolliLeerGew.Text = select["Leergewicht"].ToString();
            cbxKolliVerp.SelectedIndex = -1;
            cbxKolliLagerKl.SelectedIndex = -1;
            cbxKolliVerp.SetSelectedItem(select["VerpTyp_ID"].ToString(),false);
            cbxKolliLagerKl.SetSelectedItem(select["LagKl_ID"].ToString(), false);
        }

        /// <summary>
        /// Runs after Worker_DoWork; the list sits in slot 0 of the object array that method
        /// produced.
        /// </summary>
        private void Worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            List<JObject> data = (e.Result as object[])[0] as List<JObject>;
            tblKolli.SetData(data, true);
        }

        /// <summary>
        /// Runs off the UI thread, so it only queries the database and passes the list on through
        /// e.Result.
        /// </summary>
        private void Worker_DoWork(object sender, DoWorkEventArgs e)
        {
            List<JObject> data = DatabaseHandler.GetKollis();
            e.Result = new object[] { data, null };
        }

        /// <summary>
        /// Reloads both combo lists synchronously from the database. Packaging types display their
        /// Bez field and storage classes their Bezeichnung field.
        /// </summary>
        private void ResetView()
        {
            txKolliNr.Text = "";
            txKolliLang.Text = "";
            txKolliBreit.Text = "";
            txKolliHoch.Text = "";
            txKolliLeerGew.Text = "";
            cbxKolliLagerKl.SelectedIndex = -1;
            cbxKolliVerp.SelectedIndex = -1;
            List<JObject> data = DatabaseHandler.GetKolliVerPackungsTypen();
            cbxKolliVerp.SetItemsWithBinding(data,"Bez");
            List<JObject> datas = DatabaseHandler.GetLagerKlassen();
            cbxKolliLagerKl.SetItemsWithBinding(datas, "Bezeichnung");
        }

        /// <summary>
        /// Nothing happens when the grid has no rows, when no rows pass its filter, or when the
        /// dialog is closed without confirming output.
        /// </summary>
        private void CustomButton_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if (tblKolli.itemsSource == null) { return; }
            if (tblKolli.itemsSource.Count < 1 || tblKolli.GetFilteredItems().Count < 1) { return; }
            ExportBericht window = new ExportBericht();
            window.ShowDialog();
            if (!window.BerichtAusgabe) { return; }
            string mangelIDs = "";
            // Builds a quoted, comma-separated ID list; for example, IDs 5 and 7 give '5','7',
            // after the trailing comma is removed. The earlier count check ensures the list is not
            // empty here.
            tblKolli.GetFilteredItems().ForEach(x => mangelIDs += "'" + x["ID_Kolli"].ToString().Replace("'", "''") + "',");
            mangelIDs = mangelIDs.Remove(mangelIDs.Length -1);
            // File name and sort clause are read here on the UI thread, so the export thread does
            // not touch the controls.
            string filename = window.FileName;      
            bool needsOrder = tblKolli.sortedBy.orderingSqlText.Length > 0;
            var ordering = tblKolli.sortedBy.orderingSqlText;
            try
            {
                // Replaces the shared invoice object and uses its JSON form as the data root,
                // which later receives the rows under ListeObjects.
                StaticRechnungsObjct = new RechnungsExcelWriteObject();
                JObject ser = JObject.Parse(JsonConvert.SerializeObject(StaticRechnungsObjct));
                string vorlageJson = JsonConvert.SerializeObject(DatabaseHandler.GetPDFCreatorVorlageByID(window.VorlageID));
                // Converts the stored template to the export library's template type through a
                // JSON round trip, matching properties by name.
                zpVorlage vor = JsonConvert.DeserializeObject<zpVorlage>(vorlageJson);
                System.Threading.Thread th = new System.Threading.Thread(() =>
                {
                    LoadingScreen(true, 1, 2, "Lade Vorlage");
                    try
                    {
                        // Selects the filtered Kollis again, limited to the current order. KolliNr
                        // is returned twice, as Kolli_KolliNr and as Ticket_Nummer, and storage
                        // class number and name are joined with a dash. When the grid has a sort,
                        // its ORDER BY text is appended so the PDF follows the on-screen order.
                        string sql = string.Format(@"SELECT Barcode, KolliNr as Kolli_KolliNr, (tblLagerKlasse.Nummer + '-' + tblLagerKlasse.Bezeichnung) as Kolli_LagerKlasse, KolliNr as Ticket_Nummer ,tblVerpTyp.Bezeichnung as Kolli_Verpackungseinheit  from tblKolli
                        left join tblLagerKlasse on ID_LagKl = LagKl_ID
                        left join tblVerpTyp on VerpTyp_ID = ID_VerpTyp
                        WHERE AufGw_ID = '{0}' and ID_Kolli in({1})
                        ",(auftragSettings.AufGw_ID + "").Replace("'", "''"), mangelIDs);
                        if (needsOrder)
                        {
                            sql += ordering;
                        }
                        List<JObject> Mangels = DatabaseHandler.sqlClass.zFktGetDataFromSQL(sql).toListJObject();
                        ser.Add("ListeObjects", JArray.FromObject(Mangels));
                        LoadingScreen(true, 0, 1, "Erstelle PDF");                    
                        zClassPDFExport.zClassPDFExport zPDFExport = new zClassPDFExport.zClassPDFExport();
                        zPDFExport.zOnProgressChanged += Exp_zOnProgressChanged;
                        byte[] buffer = zPDFExport.zGetPDFStream(new zpAuftragGlobalSettings(), vor, ser);
                        System.IO.File.WriteAllBytes(filename, buffer);
                    }
                    catch (System.Exception eee)
                    {
                        // Failures inside the thread are logged and reported here; they never
                        // reach the outer catch.
                        WriteToLog(eee, "CustomButton_MouseUp");
                        MessageBox.Show("Es wurde ein Fehler festgestellt, die Ausgabe konnte nicht abgeschlossen werden. Der Fehler wurde protokolliert!", "Fehler Erstellung PDF");                        
                    }
                    // Hides the loading screen whether the export succeeded or failed.
                    LoadingScreen(false);
                    Console.WriteLine("Ende");
                });
                th.Start();
            }
            catch(System.Exception ex)
            {
                // Catches only errors from the preparation steps that run before the thread
                // starts.
                LoadingScreen(false);
                WriteToLog(ex, "CustomButton_MouseUp");
            }
        }

        /// <summary>
        /// Raised by the PDF exporter during generation, on the export thread; it forwards main and
        /// child progress to the loading screen.
        /// </summary>
        private void Exp_zOnProgressChanged(object sender, zClassPDFExport.zClassPDFExport.zPdfProgress e)
        {
            LoadingScreen(true, e.ProgressInt, e.ProgressMaxInt, e.ProgressText, e.ChildProgressInt, e.ChildProgressMaxInt);
        }

        /// <summary>
        /// Saves only when a row is selected, and an empty combo box sends 0 as its ID. On success
        /// the selected row object is updated in place, so the grid shows the new values without
        /// reloading. On failure the row is left unchanged.
        /// </summary>
        private void KolliSpeichern(object sender, MouseButtonEventArgs e)
        {
            JObject select = tblKolli.GetSelectedRow;
            if (select == null) { return; }
            string kolliNr = txKolliNr.Text;
            decimal laenge = txKolliLang.GetDecimal;
            decimal breite = txKolliBreit.GetDecimal;
            decimal hoehe = txKolliHoch.GetDecimal;
            decimal leergewicht = txKolliLeerGew.GetDecimal;
            int lagerID = 0;
            if (cbxKolliLagerKl.SelectedIndex >= 0)
            {
                lagerID = int.Parse((cbxKolliLagerKl.SelectedItem as JObject)["ID_LagKl"].ToString());
            }
            int verpID = 0;
            if (cbxKolliVerp.SelectedIndex >= 0)
            {
                verpID = int.Parse((cbxKolliVerp.SelectedItem as JObject)["ID_VerpTyp"].ToString());
            }
            string id = select["ID_Kolli"].ToString();
            if (DatabaseHandler.UpdateKolli(id, kolliNr, breite, laenge, hoehe, leergewicht, lagerID, verpID))
            {
                select["KolliNr"] = kolliNr;
                select["Länge"] = laenge;
                select["Breite"] = breite;
                select["Höhe"] = hoehe;
                select["Leergewicht"] = leergewicht;
                select["LagKl_ID"] = (cbxKolliLagerKl.SelectedIndex >= 0) ? int.Parse((cbxKolliLagerKl.SelectedItem as JObject)["ID_LagKl"].ToString()) : 0;
                select["VerpTyp_ID"] = (cbxKolliVerp.SelectedIndex >= 0) ? int.Parse((cbxKolliVerp.SelectedItem as JObject)["ID_VerpTyp"].ToString()) : 0;
                select["Bezeichnung"] = (cbxKolliLagerKl.SelectedIndex >= 0) ? (cbxKolliLagerKl.SelectedItem as JObject)["Bezeichnung"].ToString() : "";
                select["Bezeichnung1"] = (cbxKolliVerp.SelectedIndex >= 0) ? (cbxKolliVerp.SelectedItem as JObject)["Bez"].ToString() : "";
            }

        }

        /// <summary>
        /// Opens the ticket window modally for the selected Kolli, passing a title built from its
        /// number and passing its ID.
        /// </summary>
        private void CustomButton_MouseUp_1(object sender, MouseButtonEventArgs e)
        {
            JObject select = tblKolli.GetSelectedRow;
            if (select == null) { return; }
            KolliTickets window = new KolliTickets("Zu Kolli: " + select["KolliNr"].ToString(), select["ID_Kolli"].ToString());
            window.ShowDialog();
        }
    }
}
