/*
 * Builds inspection and daily site reports as PDF files for the project picked in a combo box, and
 * shows them in an embedded preview that can be copied to another file. Three button handlers each
 * unload the preview and start a worker thread. The thread reads records from the database into
 * Globals objects by passing each DataRow through a JObject, then writes the per-user preview file
 * and reloads the viewer. Layouts come from JSON templates in PDFResources/PdfVorlagen whose
 * elements have top-based positions, which are flipped into iText's bottom-based page coordinates.
 * The layout helpers share the open PdfDocument, page index and Canvas through PDFReturnType and
 * add pages when content would run past the bottom of the grid. A closing pass stamps page numbers
 * and the creation date on every page.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Win32;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using KostenberechnungWPF.PDF;
using iText.Kernel.Pdf;
using iText.Kernel.Pdf.Canvas;
using iText.Layout;
using iText.Layout.Borders;
using iText.Layout.Element;
using iText.Layout.Properties;
using iText.Kernel.Font;
using iText.IO.Font.Constants;
using static KostenberechnungWPF.Globals;
using System.Linq;
using System.Windows;
using KostenberechnungWPF;
using System.Threading;
using static KostenberechnungWPF.PDF.PDFCreatorSite;
using iText.IO.Image;
using System.ComponentModel;
using System.Data;
using iText.Kernel.Colors;
using KostenberechnungWPF.Controls;
using Canvas = iText.Layout.Canvas;
using TextAlignment = iText.Layout.Properties.TextAlignment;

namespace KostenberechnungWPF.Dashboards
{
    /// <summary>
    /// Interaction logic for Berichte.xaml
    /// </summary>
    public partial class Berichte : UserControl
    {
        /// <summary>
        /// Beschreibung: Bericht der Baustelle als PDF in verschiedenen Variationen
        /// </summary>
        public static Berichte berichte = new Berichte();
        /// <summary>
        /// Set only after a successful first load. While it is false, the template scan and the
        /// project query run again each time the control becomes visible.
        /// </summary>
        private bool Init = false;
        /// <summary>
        /// Per-user preview path in the application folder; for example, user id 42 gives
        /// preview-42.pdf. The path is built when an instance is created, so
        /// DatabaseHandler.ActualUser must already be set before the first Berichte exists,
        /// including the static one. Every report is written here first and is only copied
        /// elsewhere by SavePreview.
        /// </summary>
        string PreviewFile = AppDomain.CurrentDomain.BaseDirectory + "preview-" + DatabaseHandler.ActualUser.persoid.ToString() + ".pdf";
        /// <summary>
        /// Template entries collected on first display. Both CreateBegehungPDF overloads read entry
        /// 0 and rely on initialization having found exactly one.
        /// </summary>
        public List<PDFVorlage> Vorlagen = new List<PDFVorlage>();
        /// <summary>
        /// Receives Vorlagen[0] at the start of each PDF run.
        /// </summary>
        PDFVorlage chosenVorlage = new PDFVorlage();
        /// <summary>
        /// Layout actually used for a run: the built-in BegehungsBerichtJson, unless a matching
        /// template file in the folder replaces it.
        /// </summary>
        PDFVorlageJson chosenVorlageJson = new PDFVorlageJson();
        /// <summary>
        /// Items for cbxAufGW, filled from the project query during initialization.
        /// </summary>
        List<AufGWProjekt> listeAufgw = new List<AufGWProjekt>();
        /// <summary>
        /// Inspection records gathered by worker threads and read by the inspection overload of
        /// CreateBegehungPDF. The handlers clear it before starting, so it holds only the current
        /// request.
        /// </summary>
        List<Globals.BegehungSerializable> begehungen = new List<Globals.BegehungSerializable>();
        /// <summary>
        /// Daily report records; HoleTagesbericht clears and refills this list before the daily PDF
        /// is written.
        /// </summary>
        List<Globals.Tagesbericht> tagesberichte = new List<Globals.Tagesbericht>();
        /// <summary>
        /// The current record as JSON, rebuilt for every record in both PDF overloads so that
        /// template variables can be looked up by property name.
        /// </summary>
        JObject serialized = new JObject();
        /// <summary>
        /// Used for the width and height of its PDFGridParent. The height is the reference for
        /// every top-to-bottom coordinate flip in this class.
        /// </summary>
        private PDFCreatorSite pdfCreator = new PDFCreatorSite();

        public Berichte()
        {
            // Loads the XAML-defined controls (cbxAufGW, pdfPreview, pdfPrev and the buttons)
            // before anything else touches them.
            InitializeComponent();
            // The static berichte field ends up pointing at the most recently constructed
            // instance, including the one its own initializer creates.
            berichte = this;
            // Loading of templates and projects waits until the control is first shown instead of
            // running in the constructor.
            IsVisibleChanged += Berichte_IsVisibleChanged;
        }

        /// <summary>
        /// Runs the one-time setup on first display: it finds the inspection template, then loads
        /// projects into the combo box. Until both succeed, Init stays false and the whole setup
        /// repeats on the next display.
        /// </summary>
        private void Berichte_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // NewValue holds IsVisible as a boxed bool, whose string form is True when the control
            // appears. Once Init is true, later visibility changes do nothing.
            if (e.NewValue.ToString() == "True" && Init == false)
            {
                // The template folder is created when it is missing, so GetFiles below cannot
                // fail. A new, empty folder then yields no templates and the message further down.
                if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "/PDFResources/PdfVorlagen/"))
                {
                    Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "/PDFResources/PdfVorlagen/");
                }
                // Only files directly in the folder are checked; subfolders are not searched.
                foreach (var item in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory + "/PDFResources/PdfVorlagen/"))
                {
                    // The match is case-sensitive and needs both parts. Begehungsbericht.json
                    // qualifies; Begehungbilder-Objekt.json does not because it lacks bericht.
                    // Only the file name without .json is kept.
                    if (item.Contains("Begehung") && item.Contains("bericht"))
                    {
                        PDFVorlage _vorlage = new PDFVorlage();
                        _vorlage.Name = new FileInfo(item).Name.Replace(".json", "");
                        Vorlagen.Add(_vorlage);
                    }
                }
                // Any count other than one shows this message and returns before the projects are
                // loaded and before Init is set, so the scan runs again on the next display.
                if (Vorlagen.Count != 1)
                {
                    MessageBox.Show("Keine Vorlage für Begehung gefunden!");
                    return;
                }
                // Projects whose commission has a firm and a start date. ID_AufGw identifies the
                // project in every later query; Vorhaben is its display name.
                DataTable dt = DatabaseHandler.sqlClass.zFktGetDataFromSQL(@"
              SELECT ID_AufGw, Vorhaben from tblAuftrGwerk 
              left join tblAuftr on ID_Auftr = Auftr_ID
              WHERE Firma_ID is not null AND tblAuftr.Start is not null");
                foreach (DataRow row in dt.Rows)
                {
                    AufGWProjekt projekt = new AufGWProjekt();
                    projekt.Name = row["Vorhaben"].ToString();
                    // int.Parse throws on a non-numeric id, which stops initialization with Init
                    // still false.
                    projekt.AufGW = int.Parse(row["ID_AufGw"].ToString());
                    listeAufgw.Add(projekt);
                }
                // The combo shows Name. Every handler reads SelectedItem back as AufGWProjekt to
                // get the numeric id.
                cbxAufGW.DisplayMemberPath = "Name";
                cbxAufGW.SelectedValue = "Name";
                cbxAufGW.ItemsSource = listeAufgw;
                SetupListeVariable();
                Init = true;
            }
        }

        private void SetupListeVariable()
        {
        }

        /// <summary>
        /// Inspection report for the single day chosen in DatePicker. A worker thread loads each
        /// inspection of that day with its pictures, attendees and tickets (each ticket with its
        /// own pictures), then drawing is handed back to the UI thread. Nothing happens while no
        /// project is selected.
        /// </summary>
        private void CustomButton_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (cbxAufGW.SelectedIndex < 0)
            {
                return;
            }
            // Cleared before the worker starts so that records from an earlier run are not printed
            // again.
            begehungen.Clear();
            // The selection is taken on the UI thread and captured by the lambda, because WPF
            // controls may only be read on their own thread.
            AufGWProjekt AuftGW_sel = cbxAufGW.SelectedItem as AufGWProjekt;
            // The loading screen is shown here and hidden only in the dispatcher callback, after
            // the PDF has been written.
            Globals.LoadingScreen(true, 0, 0);
            // The viewer is unloaded before the worker starts rewriting PreviewFile.
            ViewPreview(PreviewFile, true);
            // Database work runs on a plain background thread. It fills begehungen and then blocks
            // in Dispatcher.Invoke while the UI thread draws the PDF from that list.
            Thread thread = new Thread(() =>
            {
                new Globals.BegehungSerializable();
                // In the query template, $1 is replaced by the date as dd.MM.yyyy and $2 by the
                // project id. Both values are inserted into the SQL text.
                string query = Globals.BegehungSerializable.BegehungAbfrage.Replace("$1", DatePicker.currentDate.ToString("dd.MM.yyyy")).Replace("$2", AuftGW_sel.AufGW.ToString());
                foreach (DataRow optRow in DatabaseHandler.sqlClass.zFktGetDataFromSQL(query, 30, null, false).Rows)
                {
                    Globals.BegehungSerializable _Begehung = new Globals.BegehungSerializable();
                    // Mapping pattern used throughout. A default instance is serialized to a
                    // JObject, each column overwrites the key of the same name with its string
                    // value, and ToObject converts back. Json.NET converts the strings into the
                    // property types, ignores columns without a matching property and leaves other
                    // properties at their defaults.
                    JObject serialized = JObject.Parse(JsonConvert.SerializeObject(_Begehung));
                    foreach (DataColumn col in optRow.Table.Columns)
                    {
                        serialized[col.ColumnName] = optRow[col.ColumnName].ToString();
                    }
                    _Begehung = serialized.ToObject<Globals.BegehungSerializable>();
                    // Pictures that belong to the inspection itself, found by replacing $ in the
                    // query with the inspection id.
                    foreach (DataRow bRow in DatabaseHandler.sqlClass.zFktGetDataFromSQL(Globals.BilderSerializable.BilderAbfrageBegehung.Replace("$", _Begehung.ID_Beghg)).Rows)
                    {
                        Globals.BilderSerializable _Bild = new Globals.BilderSerializable();
                        JObject serialized2 = JObject.Parse(JsonConvert.SerializeObject(_Bild));
                        foreach (DataColumn col in bRow.Table.Columns)
                        {
                            // Planausschnitt is stored as its text when it is non-empty, and as
                            // JSON false otherwise. A database null arrives as DBNull, whose
                            // ToString is empty, so the Length test is what catches it; the null
                            // test never does.
                            if (col.ColumnName == "Planausschnitt")
                            {
                                if (bRow[col.ColumnName] != null && bRow[col.ColumnName].ToString().Length > 0)
                                {
                                    serialized2[col.ColumnName] = bRow[col.ColumnName].ToString();
                                }
                                else
                                {
                                    serialized2[col.ColumnName] = false;
                                }
                            }
                            else
                            {
                                serialized2[col.ColumnName] = bRow[col.ColumnName].ToString();
                            }
                        }
                        _Bild = serialized2.ToObject<Globals.BilderSerializable>();
                        // The returned string becomes the picture's B64 content, which the PDF
                        // step decodes with Convert.FromBase64String.
                        _Bild.B64 = Globals.DownloadImage(_Bild.ID_DvDok, DatabaseHandler.ActualUser.persoid.ToString(), AuftGW_sel.AufGW.ToString(), true);
                        _Begehung.ListeBilder.Add(_Bild);
                    }
                    // Attendees are loaded the same way, keyed by inspection id.
                    foreach (DataRow pRow in DatabaseHandler.sqlClass.zFktGetDataFromSQL(Globals.BegehungSerializable.Anwesende.AnwesendeAbfrage.Replace("$", _Begehung.ID_Beghg)).Rows)
                    {
                        JObject serializedAnwesende = JObject.Parse(JsonConvert.SerializeObject(new Globals.BegehungSerializable.Anwesende()));
                        foreach (DataColumn col in pRow.Table.Columns)
                        {
                            serializedAnwesende[col.ColumnName] = pRow[col.ColumnName].ToString();
                        }
                        _Begehung.AnwesendeListe.Add(serializedAnwesende.ToObject<Globals.BegehungSerializable.Anwesende>());
                    }
                    // Tickets raised during the inspection. Each ticket then loads its own
                    // pictures by ticket id (ID_Mngel).
                    foreach (DataRow tRow in DatabaseHandler.sqlClass.zFktGetDataFromSQL(Globals.TicketSerializable.TicketAbfrageBegehung.Replace("$", _Begehung.ID_Beghg)).Rows)
                    {
                        Globals.TicketSerializable _Ticket = new Globals.TicketSerializable();
                        JObject serializedTicket = JObject.Parse(JsonConvert.SerializeObject(_Ticket));
                        foreach (DataColumn col in tRow.Table.Columns)
                        {
                            serializedTicket[col.ColumnName] = tRow[col.ColumnName].ToString();
                        }
                        _Ticket = serializedTicket.ToObject<Globals.TicketSerializable>();
                        // Ticket pictures use the ticket picture query rather than the inspection
                        // picture query above.
                        foreach (DataRow bRow in DatabaseHandler.sqlClass.zFktGetDataFromSQL(Globals.BilderSerializable.BilderAbfrage.Replace("$", _Ticket.ID_Mngel)).Rows)
                        {
                            Globals.BilderSerializable _Bild = new Globals.BilderSerializable();
                            JObject serialized2 = JObject.Parse(JsonConvert.SerializeObject(_Bild));
                            foreach (DataColumn col in bRow.Table.Columns)
                            {
                                serialized2[col.ColumnName] = bRow[col.ColumnName].ToString();
                            }
                            _Bild = serialized2.ToObject<Globals.BilderSerializable>();
                            // Unlike the inspection pictures above, nothing is assigned to B64
                            // here; the picture object itself is passed into this DownloadImage
                            // overload.
                            Globals.DownloadImage(_Bild.ID_DvDok, DatabaseHandler.ActualUser.persoid.ToString(), _Bild, AuftGW_sel.AufGW.ToString(), true);
                            _Ticket.ListeBilder.Add(_Bild);
                        }
                        _Begehung.ListeTickets.Add(_Ticket);
                    }
                    begehungen.Add(_Begehung);
                }
                // Drawing runs on the UI thread because CreateBegehungPDF reads the combo box and
                // the PDF grid size. The file is shown only after the PDF has been closed.
                MainWindow.MainView.Dispatcher.Invoke(() =>
                {
                    CreateBegehungPDF(PreviewFile, AuftGW_sel.AufGW.ToString());
                    Globals.LoadingScreen(false, 0, 0);
                    ViewPreview(PreviewFile, false);
                });
            });
            thread.Start();
        }

        /// <summary>
        /// Built-in inspection layout, used when no Begehungsbericht.json is present in the
        /// template folder. Every element has an empty Variable, so each text is printed as
        /// written. There is no page-number or creation-date marker, so the footer pass then uses
        /// default-constructed PDFElementJson positions and sizes.
        /// </summary>
        public static string BegehungsBerichtJson = "{\"ListeElements\":[{\"Sperre\":false,\"SperreHoch\":false,\"SperreBreite\":false,\"Underline\":false,\"Bold\":true,\"FontSize\":13.0,\"Rahmen\":\"0,0,0,0\",\"Variable\":\"\",\"Page\":1,\"Columnwidths\":[],\"columns\":[],\"ListColumns\":[],\"Position\":\"28.3333333333333,28.3501683501683\",\"Size\":\"538.333333333333,26.3598316498316\",\"Text\":\"Überschrift\",\"align\":0,\"EleType\":1,\"ImgName\":null},{\"Sperre\":false,\"SperreHoch\":false,\"SperreBreite\":false,\"Underline\":false,\"Bold\":false,\"FontSize\":12.0,\"Rahmen\":\"0,0,0,0\",\"Variable\":\"\",\"Page\":1,\"Columnwidths\":[],\"columns\":[],\"ListColumns\":[],\"Position\":\"28.3333333333333,54.71\",\"Size\":\"240.666666666667,23\",\"Text\":\"Projekt\",\"align\":0,\"EleType\":1,\"ImgName\":null},{\"Sperre\":false,\"SperreHoch\":false,\"SperreBreite\":false,\"Underline\":false,\"Bold\":false,\"FontSize\":12.0,\"Rahmen\":\"0,0,0,0\",\"Variable\":\"\",\"Page\":1,\"Columnwidths\":[],\"columns\":[],\"ListColumns\":[],\"Position\":\"66,77.71\",\"Size\":\"82.3333333333333,22\",\"Text\":\"Ersteller:\",\"align\":0,\"EleType\":1,\"ImgName\":null},{\"Sperre\":false,\"SperreHoch\":false,\"SperreBreite\":false,\"Underline\":false,\"Bold\":true,\"FontSize\":12.0,\"Rahmen\":\"0,0,0,0\",\"Variable\":\"\",\"Page\":1,\"Columnwidths\":[],\"columns\":[],\"ListColumns\":[],\"Position\":\"149,77.71\",\"Size\":\"120,22\",\"Text\":\"Name\",\"align\":0,\"EleType\":1,\"ImgName\":null},{\"Sperre\":false,\"SperreHoch\":true,\"SperreBreite\":false,\"Underline\":false,\"Bold\":false,\"FontSize\":12.0,\"Rahmen\":\"0,0,0,0\",\"Variable\":\"\",\"Page\":1,\"Columnwidths\":[],\"columns\":[],\"ListColumns\":[],\"Position\":\"66,99.71\",\"Size\":\"82.3333333333333,26\",\"Text\":\"Start:\",\"align\":0,\"EleType\":1,\"ImgName\":null},{\"Sperre\":false,\"SperreHoch\":true,\"SperreBreite\":false,\"Underline\":false,\"Bold\":false,\"FontSize\":12.0,\"Rahmen\":\"0,0,0,0\",\"Variable\":\"\",\"Page\":1,\"Columnwidths\":[],\"columns\":[],\"ListColumns\":[],\"Position\":\"326.416666666667,99.71\",\"Size\":\"45.1666666666666,26\",\"Text\":\"Ende:\r\n\",\"align\":0,\"EleType\":1,\"ImgName\":null},{\"Sperre\":false,\"SperreHoch\":true,\"SperreBreite\":false,\"Underline\":false,\"Bold\":true,\"FontSize\":12.0,\"Rahmen\":\"0,0,0,0\",\"Variable\":\"\",\"Page\":1,\"Columnwidths\":[],\"columns\":[],\"ListColumns\":[],\"Position\":\"149,99.71\",\"Size\":\"169,26\",\"Text\":\"ZeitwertStart\",\"align\":0,\"EleType\":1,\"ImgName\":null},{\"Sperre\":false,\"SperreHoch\":true,\"SperreBreite\":false,\"Underline\":false,\"Bold\":true,\"FontSize\":12.0,\"Rahmen\":\"0,0,0,0\",\"Variable\":\"\",\"Page\":1,\"Columnwidths\":[],\"columns\":[],\"ListColumns\":[],\"Position\":\"369.375,99.71\",\"Size\":\"197.291666666667,26\",\"Text\":\"ZeitwertEnde\",\"align\":0,\"EleType\":1,\"ImgName\":null},{\"Sperre\":false,\"SperreHoch\":true,\"SperreBreite\":false,\"Underline\":false,\"Bold\":false,\"FontSize\":12.0,\"Rahmen\":\"0,0,0,0\",\"Variable\":\"\",\"Page\":1,\"Columnwidths\":[],\"columns\":[],\"ListColumns\":[],\"Position\":\"28.3333333333333,125.71\",\"Size\":\"82.3333333333333,26\",\"Text\":\"Bezeichnung:\",\"align\":0,\"EleType\":1,\"ImgName\":null},{\"Sperre\":false,\"SperreHoch\":true,\"SperreBreite\":false,\"Underline\":false,\"Bold\":false,\"FontSize\":12.0,\"Rahmen\":\"0,0,0,0\",\"Variable\":\"\",\"Page\":1,\"Columnwidths\":[],\"columns\":[],\"ListColumns\":[],\"Position\":\"111.833333333333,125.71\",\"Size\":\"454.833333333333,26\",\"Text\":\"Begehung\",\"align\":0,\"EleType\":1,\"ImgName\":null},{\"Sperre\":false,\"SperreHoch\":false,\"SperreBreite\":false,\"Underline\":false,\"Bold\":false,\"FontSize\":12.0,\"Rahmen\":\"1,1,1,1\",\"Variable\":\"\",\"Page\":1,\"Columnwidths\":[],\"columns\":[],\"ListColumns\":[],\"Position\":\"28.3333333333336,28.3501683501683\",\"Size\":\"538.333333333333,152.359831649832\",\"Text\":\"\",\"align\":0,\"EleType\":4,\"ImgName\":null},{\"Sperre\":false,\"SperreHoch\":false,\"SperreBreite\":false,\"Underline\":false,\"Bold\":false,\"FontSize\":12.0,\"Rahmen\":\"0,0,0,0\",\"Variable\":\"\",\"Page\":1,\"Columnwidths\":[],\"columns\":[],\"ListColumns\":[],\"Position\":\"66,151.71\",\"Size\":\"82.3333333333333,23\",\"Text\":\"Anwesende\",\"align\":0,\"EleType\":1,\"ImgName\":null},{\"Sperre\":false,\"SperreHoch\":true,\"SperreBreite\":false,\"Underline\":false,\"Bold\":true,\"FontSize\":13.0,\"Rahmen\":\"0,0,0,0\",\"Variable\":\"\",\"Page\":1,\"Columnwidths\":[],\"columns\":[],\"ListColumns\":[],\"Position\":\"28.3333333333333,181.21\",\"Size\":\"120,23\",\"Text\":\"Ticketübersicht\",\"align\":0,\"EleType\":1,\"ImgName\":null}],\"ListImagesPDF\":[],\"LineH1\":\"43.3501683501683,43.3501683501683\",\"LineH2\":\"828.649831649832,828.649831649832\",\"LineV1\":\"43.3333333333333,43.3333333333333\",\"LineV2\":\"581.666666666667,581.666666666667\",\"Name\":\"Begehungsbericht\",\"Datum\":\"15.08.2022\",\"AllPages\":1}";

        /// <summary>
        /// Bundles drawing state that a layout helper may change. When a helper adds pages it
        /// closes the old Canvas, opens one on the new page and raises PageIndex. Callers therefore
        /// copy pdf, PageIndex, canv and canvas back after each call and may read LastPositionY.
        /// </summary>
        private class PDFReturnType
        {
            public PDFReturnType(PdfDocument pdf, int pageIndex, PdfCanvas canv, Canvas canvas, int lastPositionY, PDFElementJson pdfele, iText.Layout.Document document)
            {
                this.pdfele = pdfele;
                this.pdf = pdf;
                this.PageIndex = pageIndex;
                this.canv = canv;
                this.canvas = canvas;
                this.LastPositionY = lastPositionY;
                this.document = document;
            }

            /// <summary>
            /// Layout document. The helpers use it only for the A4 effective area of each new
            /// Canvas they open.
            /// </summary>
            public iText.Layout.Document document { get; set; }
            
            public PdfDocument pdf { get; set; }
            
            public int PageIndex { get; set; }
            
            /// <summary>
            /// Page canvas used for line drawing. SetupTicketObjects and GetTicketsByTag return it
            /// unchanged.
            /// </summary>
            public PdfCanvas canv { get; set; }

            public Canvas canvas { get; set; }

            /// <summary>
            /// Top-based Y where a helper stopped drawing, or where it restarted on a new page. The
            /// daily PDF overload uses it to place later elements and as posStart for the next
            /// ticket table.
            /// </summary>
            public int LastPositionY { get; set; }

            /// <summary>
            /// Template element that triggered the helper. Its Position, Size, Page, Variable and
            /// text style drive the helper's layout.
            /// </summary>
            public PDFElementJson pdfele { get; set; }

            public bool hasPageObject { get; set; }
        }

        /// <summary>
        /// Combo-box item: the display name and the project id used in all queries.
        /// </summary>
        private class AufGWProjekt
        {
            public string Name { get; set; }
            public int AufGW { get; set; }

            public AufGWProjekt()
            {

            }
        }

        /// <summary>
        /// Finds a sub-template by file name without .json; for example, Ticket-Objekt finds
        /// Ticket-Objekt.json. The folder is scanned again on every call, and a new, empty
        /// PDFVorlageJson is returned when nothing matches.
        /// </summary>
        private PDFVorlageJson TicketObjektLoad(string variable)
        {
            PDFVorlageJson chosenCreatorVorlageJsonNew = new PDFVorlageJson();
            foreach (var item in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory + "/PDFResources/PdfVorlagen/"))
            {

                var name = new FileInfo(item).Name.Replace(".json", "");
                if (name == variable)
                {
                    return JsonConvert.DeserializeObject<PDFVorlageJson>(File.ReadAllText(item));
                }
            }
            return chosenCreatorVorlageJsonNew;
        }
        /// <summary>
        /// Writes the inspection report for everything in begehungen to filename. For each
        /// inspection it walks the template elements in page and Y order and substitutes variables.
        /// Three object elements expand into a picture block, a ticket overview or ticket details,
        /// and any of them may add pages. Both callers run this through the main window's
        /// dispatcher.
        /// </summary>
        private void CreateBegehungPDF(string filename, string aufg)
        {
            // Indexing throws when Vorlagen is empty; initialization only gets past its check with
            // exactly one entry.
            chosenVorlage = Vorlagen[0];
            // The grid height is the reference for flipping template coordinates: a top-based Y
            // becomes the bottom edge ParentGridH − Y − height.
            float ParentGridW = (float)pdfCreator.PDFGridParent.Width;
            float ParentGridH = (float)pdfCreator.PDFGridParent.Height;
            string FontName = "arial.ttf";
            // Starts from the built-in layout. A Begehungsbericht.json file in the template folder
            // replaces it in the loop below.
            chosenVorlageJson = JsonConvert.DeserializeObject<PDFVorlageJson>(BegehungsBerichtJson);
            foreach (var item in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory + "/PDFResources/PdfVorlagen/"))
            {
                var name = new FileInfo(item).Name.Replace(".json", "");
                if (name == "Begehungsbericht")
                {
                    string jsonstring = File.ReadAllText(item);
                    // Because this runs on the UI thread, Invoke executes the deserialization
                    // immediately.
                    this.Dispatcher.Invoke(() =>
                    {
                        chosenVorlageJson = JsonConvert.DeserializeObject<PDFVorlageJson>(jsonstring);
                    });
                }
            }
            // The PdfWriter creates or overwrites filename at once. The catch below closes the
            // document again when layout fails.
            PdfDocument pdfSchreiben = new PdfDocument(new PdfWriter(filename));

            try
            {
                // Page 1 must exist before GetPage(1) is called below.
                pdfSchreiben.AddNewPage();
                PdfFont font = PdfFontFactory.CreateFont(ExtractResource(FontName), PdfFontFactory.EmbeddingStrategy.PREFER_EMBEDDED);
                // The layout Document is used only for its A4 effective area and is closed at the
                // end. All content is added through Canvas objects at fixed positions.
                iText.Layout.Document dokEiner = new iText.Layout.Document(pdfSchreiben, iText.Kernel.Geom.PageSize.A4);
                dokEiner.SetFont(font);
                List<PDFElementJson> allElements = chosenVorlageJson.ListeElements
                   .OrderBy(x => x.Page).ToList();
                int maxPages = chosenVorlageJson.ListeElements.Max(x => x.Page);
                int pageIndex = 1;
                PdfPage _page = pdfSchreiben.GetPage(pageIndex);
                var pageSize = dokEiner.GetPageEffectiveArea(iText.Kernel.Geom.PageSize.A4);
                PdfCanvas pdfCanv = new PdfCanvas(_page);
                // Each Canvas is bound to a single page. Every page break below closes it and
                // opens a new one on the next page, so canvasEins stays on page pageIndex.
                Canvas canvasEins = new Canvas(new PdfCanvas(_page), dokEiner.GetPageEffectiveArea(iText.Kernel.Geom.PageSize.A4));
                int ImgPosX = 0;
                // Footer anchors. They are set from the template elements whose variables contain
                // -PDFSeite or -PDFErstellDatum, and keep these default instances when the
                // template has none.
                PDFElementJson pageNrEle = new PDFElementJson();
                PDFElementJson creationDateEle = new PDFElementJson();
                // The template is replayed once for each inspection, and a page is added between
                // inspections.
                foreach (var _Begehung in begehungen)
                {
                    // Template variables are looked up in this JSON by property name.
                    serialized = JObject.Parse(JsonConvert.SerializeObject(_Begehung));
                    // Sorting by page, then by top-based Y, makes drawing proceed down the page.
                    // Page breaks caused by object elements happen in that order.
                    foreach (PDFElementJson _textRect in allElements.OrderBy(x => x.Page).ThenBy(x => x.Position.Y))
                    {
                        string originalText = _textRect.Text;
                        // Only elements with a Variable are substituted; ObjektListe elements keep
                        // their text. The Begehung_ prefix is stripped, so the variable
                        // Begehung_Bezeichnung looks up serialized["Bezeichnung"] and replaces
                        // $Begehung_Bezeichnung in the text with it.
                        if (_textRect.Variable.Length > 0 && _textRect.EleType != PDFElementType.ObjektListe)
                        {
                            string replace = _textRect.Variable.Replace("Begehung_", "");
                            // Footer markers are only remembered here and not drawn. The closing
                            // loop prints them on every page.
                            if (replace.Contains("-PDFSeite"))
                            {
                                pageNrEle = _textRect;
                                continue;
                            }
                            if (replace.Contains("-PDFErstellDatum"))
                            {
                                creationDateEle = _textRect;
                                continue;
                            }
                            // If ReturnKonstantVariable returns the name unchanged, the value
                            // comes from serialized. Any other result replaces the element's whole
                            // text.
                            var konstant = ReturnKonstantVariable(replace, pageIndex);
                            if (replace == "Projekt")
                            {
                                // The project name is taken from the combo box, not from the
                                // inspection record.
                                originalText = (cbxAufGW.SelectedItem as AufGWProjekt).Name;
                            }
                            else
                            {
                                if (replace == konstant)
                                {
                                    try
                                    {
                                        // A key missing from serialized yields null, and ToString
                                        // then throws. The exception is only written to the
                                        // console, and the $ placeholder stays in the text.
                                        string reppedText = serialized[replace].ToString();
                                        originalText = originalText.Replace("$" + _textRect.Variable, reppedText);
                                    }
                                    catch (Exception ex)
                                    {
                                        Console.WriteLine(ex.Message);
                                    }
                                }
                                else
                                {
                                    originalText = konstant;
                                }
                            }
                        }
                        // Each element becomes a fixed-position paragraph with the template's
                        // alignment, underline, font size, borders and bold. The object branches
                        // below may replace it.
                        Paragraph pg = new Paragraph(originalText).SetTextAlignment(_textRect.align).SetUnderline((_textRect.Underline == true) ? 1f : 0f, -2).SetFontSize(_textRect.FontSize);
                        pg.SetFont(font);
                        // Rahmen holds one border width per side. A side with zero or less gets no
                        // border.
                        if (_textRect.Rahmen.Bottom > 0)
                        {
                            pg.SetBorderBottom(new SolidBorder((float)_textRect.Rahmen.Bottom));
                        }
                        if (_textRect.Rahmen.Left > 0)
                        {
                            pg.SetBorderLeft(new SolidBorder((float)_textRect.Rahmen.Left));
                        }
                        if (_textRect.Rahmen.Right > 0)
                        {
                            pg.SetBorderRight(new SolidBorder((float)_textRect.Rahmen.Right));
                        }
                        if (_textRect.Rahmen.Top > 0)
                        {
                            pg.SetBorderTop(new SolidBorder((float)_textRect.Rahmen.Top));
                        }
                        if (_textRect.Bold == true)
                        {
                            pg.SetBold();
                        }
                        pg.SetMarginTop(0f);
                        pg.SetHeight((float)_textRect.Size.Y);
                        pg.SetWidth((float)_textRect.Size.X);
                        float posx = (float)_textRect.Position.X;
                        // Flip from top-based to bottom-based Y. With a grid height of 800, an
                        // element at Y 54.71 that is 23 high gets its bottom edge at 800 − 54.71 −
                        // 23 = 722.29.
                        float posy = (ParentGridH - (float)_textRect.Position.Y - (float)_textRect.Size.Y);
                        float size = (float)_textRect.Size.X;
                        pg.SetFixedPosition(_textRect.Page, posx, posy, size);

                        // Picture block. A bold Begehung Bilder heading goes at the element's
                        // position, then for each inspection picture the Begehungbilder-Objekt
                        // sub-template is drawn again, each copy shifted down by imageheight.
                        // Without pictures, pg becomes an empty paragraph.
                        if (_textRect.Variable == "Begehungbilder-Objekt")
                        {
                            // Running top-based offset for the picture copies, starting 23 below
                            // the element's own Y.
                            float imageheight = (float)_textRect.Position.Y + 23;
                            float maxheight = 0;
                            pg = new Paragraph("").SetTextAlignment(_textRect.align).SetUnderline((_textRect.Underline == true) ? 1f : 0f, -2).SetFontSize(_textRect.FontSize);
                            if (_Begehung.ListeBilder.Count > 0)
                            {
                                // The sub-template with the same name as the variable gives the
                                // layout repeated for each picture.
                                PDFVorlageJson chosenCreatorVorlageJsonNew = TicketObjektLoad(_textRect.Variable);
                                pg = new Paragraph("Begehung Bilder").SetTextAlignment(_textRect.align).SetUnderline((_textRect.Underline == true) ? 1f : 0f, -2).SetFontSize(_textRect.FontSize);
                                pg.SetFont(font);
                                pg.SetBold();
                                pg.SetMarginTop(0f);
                                pg.SetHeight((float)_textRect.Size.Y);
                                pg.SetWidth((float)_textRect.Size.X);
                                posx = (float)_textRect.Position.X;
                                posy = (ParentGridH - (float)_textRect.Position.Y - (float)_textRect.Size.Y);
                                size = (float)_textRect.Size.X;
                                pg.SetFixedPosition(_textRect.Page, posx, posy, size);
                                posy = ParentGridH - imageheight - (float)_textRect.Size.Y;
                                canvasEins.Add(pg);
                                foreach (Globals.BilderSerializable __Bild in _Begehung.ListeBilder)
                                {
                                    
                                    JObject serializedBild = JObject.Parse(JsonConvert.SerializeObject(__Bild));

                                    foreach (PDFElementJson _textRect2 in chosenCreatorVorlageJsonNew.ListeElements)
                                    {
                                        // maxheight becomes an element's height plus 15 whenever
                                        // that element is taller than the current value. Heights
                                        // 100 then 110 give 115, because 110 does not exceed 115.
                                        // The value carries over from picture to picture and
                                        // spaces consecutive copies.
                                        if (_textRect2.Size.Y > maxheight)
                                        {
                                            maxheight = (float)_textRect2.Size.Y + 15;
                                        }
                                        string originalText2 = _textRect2.Text;
                                        if (_textRect2.Variable.Length > 0)
                                        {
                                            // Picture variables lose the Bilder_ prefix. A name
                                            // missing from the picture JSON gives null and
                                            // ToString throws; the outer catch then shows the
                                            // message and closes the PDF.
                                            string replace = _textRect2.Variable.Replace("Bilder_", "");
                                            string reppedText = serializedBild[replace].ToString();
                                            originalText2 = originalText2.Replace("$" + _textRect2.Variable, reppedText);
                                            // The B64 variable becomes an image decoded from the
                                            // picture's base64 text, sized and bordered like the
                                            // template element. continue skips the text paragraph
                                            // for that element.
                                            if (replace == "B64")
                                            {
                                                iText.Layout.Element.Image _Img =
                                                new iText.Layout.Element.Image(ImageDataFactory.Create(Convert.FromBase64String(__Bild.B64)));
                                                _Img.SetFont(font);
                                                if (_textRect2.Rahmen.Bottom > 0)
                                                {
                                                    _Img.SetBorderBottom(new SolidBorder((float)_textRect2.Rahmen.Bottom));
                                                }
                                                if (_textRect2.Rahmen.Left > 0)
                                                {
                                                    _Img.SetBorderLeft(new SolidBorder((float)_textRect2.Rahmen.Left));
                                                }
                                                if (_textRect2.Rahmen.Right > 0)
                                                {
                                                    _Img.SetBorderRight(new SolidBorder((float)_textRect2.Rahmen.Right));
                                                }
                                                if (_textRect2.Rahmen.Top > 0)
                                                {
                                                    _Img.SetBorderTop(new SolidBorder((float)_textRect2.Rahmen.Top));
                                                }
                                                if (_textRect2.Bold == true)
                                                {
                                                    _Img.SetBold();
                                                }
                                                _Img.SetMarginTop(0f);
                                                _Img.SetHeight((float)_textRect2.Size.Y);
                                                _Img.SetWidth((float)_textRect2.Size.X);
                                                posx = (float)_textRect2.Position.X;
                                                // Same flip as for text, with imageheight added to
                                                // the template Y so that each picture copy sits
                                                // below the previous one.
                                                posy = ParentGridH - ((float)_textRect2.Position.Y + imageheight) - (float)_textRect2.Size.Y;
                                                size = (float)_textRect2.Size.X;
                                                _Img.SetFixedPosition(_textRect2.Page, posx, posy, size);
                                                canvasEins.Add(_Img);
                                                ImgPosX++;
                                                continue;
                                            }
                                        }
                                        // Text in picture copies takes alignment, underline and
                                        // font size from the outer object element; borders, bold
                                        // and geometry come from the sub-template element.
                                        Paragraph pg2 = new Paragraph(originalText2).SetTextAlignment(_textRect.align).SetUnderline((_textRect.Underline == true) ? 1f : 0f, -2).SetFontSize(_textRect.FontSize);
                                        pg2.SetFont(font);
                                        if (_textRect2.Rahmen.Bottom > 0)
                                        {
                                            pg2.SetBorderBottom(new SolidBorder((float)_textRect2.Rahmen.Bottom));
                                        }
                                        if (_textRect2.Rahmen.Left > 0)
                                        {
                                            pg2.SetBorderLeft(new SolidBorder((float)_textRect2.Rahmen.Left));
                                        }
                                        if (_textRect2.Rahmen.Right > 0)
                                        {
                                            pg2.SetBorderRight(new SolidBorder((float)_textRect2.Rahmen.Right));
                                        }
                                        if (_textRect2.Rahmen.Top > 0)
                                        {
                                            pg2.SetBorderTop(new SolidBorder((float)_textRect2.Rahmen.Top));
                                        }
                                        if (_textRect2.Bold == true)
                                        {
                                            pg2.SetBold();
                                        }
                                        pg2.SetMarginTop(0f);
                                        pg2.SetHeight((float)_textRect2.Size.Y);
                                        pg2.SetWidth((float)_textRect2.Size.X);
                                        posx = (float)_textRect2.Position.X;
                                        posy = (ParentGridH - ((float)_textRect2.Position.Y + imageheight) - (float)_textRect2.Size.Y);
                                        size = (float)_textRect2.Size.X;
                                        pg2.SetFixedPosition(_textRect2.Page, posx, posy, size);

                                        canvasEins.Add(pg2);
                                        ImgPosX++;
                                    }
                                    // After each copy the offset grows by maxheight. When the next
                                    // copy would reach within 60 of the grid height and more
                                    // pictures follow, a new page starts with the offset reset to
                                    // 25. Example: grid 800, offset 640, maxheight 115 gives 755,
                                    // and 755 + 115 = 870 ≥ 740, so the next picture goes on a new
                                    // page.
                                    imageheight += maxheight;
                                    if (imageheight + maxheight >= ParentGridH - 60 && _Begehung.ListeBilder.IndexOf(__Bild) != _Begehung.ListeBilder.Count - 1)
                                    {
                                        imageheight = 25;
                                        ImgPosX = 0;
                                        posy = ParentGridH - imageheight - (float)_textRect.Size.Y;
                                        // Page switch used throughout: add the page, raise
                                        // pageIndex, close the old canvas, then open a canvas on
                                        // the new page. The order matters because
                                        // GetPage(pageIndex) needs the added page.
                                        pdfSchreiben.AddNewPage();
                                        pageIndex++;
                                        canvasEins.Close();
                                        ImgPosX = 0;
                                        canvasEins = new Canvas(new PdfCanvas(pdfSchreiben.GetPage(pageIndex)), dokEiner.GetPageEffectiveArea(iText.Kernel.Geom.PageSize.A4));
                                    }
                                }
                                // After the picture block a new page always starts further down.
                                // When the offset has passed 550, one more page is added before
                                // that.
                                if (imageheight > 550)
                                {
                                    imageheight = 25;
                                    ImgPosX = 0;
                                    posy = ParentGridH - imageheight - (float)_textRect.Size.Y;
                                    pdfSchreiben.AddNewPage();
                                    pageIndex++;
                                    canvasEins.Close();
                                    ImgPosX = 0;
                                    canvasEins = new Canvas(new PdfCanvas(pdfSchreiben.GetPage(pageIndex)), dokEiner.GetPageEffectiveArea(iText.Kernel.Geom.PageSize.A4));
                                }
                                else
                                {
                                    imageheight += 60;
                                }
                                imageheight = 25;
                                ImgPosX = 0;
                                posy = ParentGridH - imageheight - (float)_textRect.Size.Y;
                                pdfSchreiben.AddNewPage();
                                pageIndex++;
                                canvasEins.Close();
                                ImgPosX = 0;
                                canvasEins = new Canvas(new PdfCanvas(pdfSchreiben.GetPage(pageIndex)), dokEiner.GetPageEffectiveArea(iText.Kernel.Geom.PageSize.A4));
                            }
                        }
                        // Ticket overview: a bold Ticket Übersicht heading followed by one copy of
                        // the TicketÜbersicht-Objekt sub-template per ticket. If the inspection
                        // had pictures, the heading goes at offset 25 and the copies start at 55.
                        // Otherwise the heading keeps the template position and the copies start
                        // at 25 plus the element's Y.
                        if (_textRect.Variable == "TicketÜbersicht-Objekt")
                        {
                            float imageHeight = 25;
                            originalText = "";
                            pg = new Paragraph("Ticket Übersicht").SetTextAlignment(_textRect.align).SetUnderline((_textRect.Underline == true) ? 1f : 0f, -2).SetFontSize(_textRect.FontSize);
                            pg.SetFont(font);
                            pg.SetBold();
                            pg.SetMarginTop(0f);
                            pg.SetHeight((float)_textRect.Size.Y);
                            pg.SetWidth((float)_textRect.Size.X);
                            posx = (float)_textRect.Position.X;
                            // The choice depends on whether the picture block ran, because that
                            // block always ends by starting a new page.
                            if (_Begehung.ListeBilder.Count > 0)
                            {
                                posy = ParentGridH - imageHeight - (float)_textRect.Size.Y;
                                imageHeight += 30;
                            }
                            else
                            {
                                posy = ParentGridH - (float)_textRect.Position.Y - (float)_textRect.Size.Y;
                                imageHeight += (float)_textRect.Position.Y;
                            }
                            size = (float)_textRect.Size.X;
                            pg.SetFixedPosition(_textRect.Page, posx, posy, size);
                            canvasEins.Add(pg);
                            ImgPosX++;

                            // Same tallest-element-plus-15 rule as in the picture block; it spaces
                            // one ticket copy from the next.
                            float maxheight = 0;
                            PDFVorlageJson chosenCreatorVorlageJsonNew = TicketObjektLoad(_textRect.Variable);
                            foreach (Globals.TicketSerializable __Ticket in _Begehung.ListeTickets)
                            {
                                JObject serializedTicket = JObject.Parse(JsonConvert.SerializeObject(__Ticket));

                                foreach (PDFElementJson _textRect2 in chosenCreatorVorlageJsonNew.ListeElements)
                                {
                                    if (_textRect2.Size.Y > maxheight)
                                    {
                                        maxheight = (float)_textRect2.Size.Y + 15;
                                    }
                                    string originalText2 = _textRect2.Text;
                                    if (_textRect2.Variable.Length > 0)
                                    {
                                        // The Ticket_ prefix is stripped. As with pictures, a
                                        // missing key throws and ends the run through the outer
                                        // catch.
                                        string replace = _textRect2.Variable.Replace("Ticket_", "");
                                        string reppedText = serializedTicket[replace].ToString();
                                        originalText2 = originalText2.Replace("$" + _textRect2.Variable, reppedText);
                                    }
                                    // Unlike picture copies, overview texts take alignment,
                                    // underline and font size from their own sub-template element.
                                    Paragraph pg2 = new Paragraph(originalText2).SetTextAlignment(_textRect2.align).SetUnderline((_textRect2.Underline == true) ? 1f : 0f, -2).SetFontSize(_textRect2.FontSize);
                                    pg2.SetFont(font);
                                    if (_textRect2.Rahmen.Bottom > 0)
                                    {
                                        pg2.SetBorderBottom(new SolidBorder((float)_textRect2.Rahmen.Bottom));
                                    }
                                    if (_textRect2.Rahmen.Left > 0)
                                    {
                                        pg2.SetBorderLeft(new SolidBorder((float)_textRect2.Rahmen.Left));
                                    }
                                    if (_textRect2.Rahmen.Right > 0)
                                    {
                                        pg2.SetBorderRight(new SolidBorder((float)_textRect2.Rahmen.Right));
                                    }
                                    if (_textRect2.Rahmen.Top > 0)
                                    {
                                        pg2.SetBorderTop(new SolidBorder((float)_textRect2.Rahmen.Top));
                                    }
                                    if (_textRect2.Bold == true)
                                    {
                                        pg2.SetBold();
                                    }
                                    pg2.SetMarginTop(0f);
                                    pg2.SetHeight((float)_textRect2.Size.Y);
                                    pg2.SetWidth((float)_textRect2.Size.X);
                                    posx = (float)_textRect2.Position.X;
                                    posy = (ParentGridH - ((float)_textRect2.Position.Y + imageHeight) - (float)_textRect2.Size.Y);
                                    size = (float)_textRect2.Size.X;
                                    pg2.SetFixedPosition(_textRect2.Page, posx, posy, size);

                                    canvasEins.Add(pg2);
                                    ImgPosX++;
                                }
                                imageHeight += maxheight;
                                // Same page-break rule as for pictures: the break applies within
                                // 60 of the grid height, and only when more tickets follow.
                                if (imageHeight + maxheight >= ParentGridH - 60 && _Begehung.ListeTickets.IndexOf(__Ticket) != _Begehung.ListeTickets.Count - 1)
                                {
                                    imageHeight = 25;
                                    posy = ParentGridH - imageHeight - (float)_textRect.Size.Y;
                                    pdfSchreiben.AddNewPage();
                                    pageIndex++;
                                    canvasEins.Close();
                                    ImgPosX = 0;
                                    canvasEins = new Canvas(new PdfCanvas(pdfSchreiben.GetPage(pageIndex)), dokEiner.GetPageEffectiveArea(iText.Kernel.Geom.PageSize.A4));
                                }
                            }
                            // A new page follows every ticket overview, even when the inspection
                            // has no tickets.
                            imageHeight = 25;
                            posy = ParentGridH - imageHeight - (float)_textRect.Size.Y;
                            pdfSchreiben.AddNewPage();
                            pageIndex++;
                            canvasEins.Close();
                            ImgPosX = 0;
                            canvasEins = new Canvas(new PdfCanvas(pdfSchreiben.GetPage(pageIndex)), dokEiner.GetPageEffectiveArea(iText.Kernel.Geom.PageSize.A4));
                        }
                        else if (_textRect.Variable == "Ticket-Objekt")
                        {
                            var returnobject = SetupTicketObjects(_Begehung.ListeTickets, new PDFReturnType(pdfSchreiben, pageIndex, pdfCanv, canvasEins, (int)_textRect.Position.Y, _textRect, dokEiner), ParentGridH, ParentGridW, aufg);
                            pdfSchreiben = returnobject.pdf;
                            pageIndex = returnobject.PageIndex;
                            pdfCanv = returnobject.canv;
                            canvasEins = returnobject.canvas;
                        }
                        else
                        {
                            // Every element not handled by the two ticket branches ends here and
                            // adds pg, including the picture object element.
                            canvasEins.Add(pg);
                            ImgPosX++;
                        }
                    }
                    // No page is added after the last inspection, so the document ends on its last
                    // used page.
                    if (begehungen.IndexOf(_Begehung) != begehungen.Count - 1)
                    {
                        pdfSchreiben.AddNewPage();
                        pageIndex++;
                        canvasEins.Close();
                        ImgPosX = 0;
                        canvasEins = new Canvas(new PdfCanvas(pdfSchreiben.GetPage(pageIndex)), dokEiner.GetPageEffectiveArea(iText.Kernel.Geom.PageSize.A4));
                    }
                }
                // Footer pass. Each page from 1 to pageIndex is reopened and gets "Seite i /
                // total" plus today's date at the positions of the remembered marker elements;
                // with 3 pages, page 2 reads Seite 2 / 3.
                for (int i = 1; i <= pageIndex; i++)
                {
                    canvasEins = new Canvas(new PdfCanvas(pdfSchreiben.GetPage(i)), dokEiner.GetPageEffectiveArea(iText.Kernel.Geom.PageSize.A4));
                    Paragraph pg = new Paragraph("Seite " + i.ToString() + " / " + pageIndex.ToString()).SetTextAlignment(TextAlignment.CENTER);
                    pg.SetMarginTop(0f);
                    pg.SetHeight((float)pageNrEle.Size.Y);
                    pg.SetWidth((float)pageNrEle.Size.X);
                    float posx = (float)pageNrEle.Position.X;
                    float posy = (ParentGridH - (float)pageNrEle.Position.Y - (float)pageNrEle.Size.Y);
                    float size = (float)pageNrEle.Size.X;
                    pg.SetFixedPosition(i, posx, posy, size);

                    canvasEins.Add(pg);
                    // The creation date is the moment of writing, formatted dd.MM.yyyy, not the
                    // date of the report.
                    pg = new Paragraph("Erstellt: " + DateTime.Now.ToString("dd.MM.yyyy")).SetTextAlignment(TextAlignment.CENTER);
                    pg.SetMarginTop(0f);
                    pg.SetHeight((float)creationDateEle.Size.Y);
                    pg.SetWidth((float)creationDateEle.Size.X);
                    posx = (float)creationDateEle.Position.X;
                    posy = (ParentGridH - (float)creationDateEle.Position.Y - (float)creationDateEle.Size.Y);
                    size = (float)creationDateEle.Size.X;
                    pg.SetFixedPosition(i, posx, posy, size);

                    canvasEins.Add(pg);
                }

                // Closing order is canvas, layout document, then PdfDocument, which finishes the
                // file before the caller loads it into the viewer.
                canvasEins.Close();
                dokEiner.Close();
                pdfSchreiben.Close();
            }
            catch (Exception ex)
            {
                pdfSchreiben.Close();
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Writes the daily report for tagesberichte to filename. It walks the elements like the
        /// inspection overload, but uses the Tagesbericht template. $Wetter, $Tickets and the three
        /// ticket-table placeholders are drawn by helpers. It runs on the worker thread, so the
        /// grid size arrives as parameters read earlier on the UI thread.
        /// </summary>
        private void CreateBegehungPDF(string filename, string aufg, float ParentGridW, float ParentGridH)
        {
            chosenVorlage = Vorlagen[0];
            string FontName = "arial.ttf";
            // The built-in inspection layout is only the starting value; a Tagesbericht.json file
            // in the template folder replaces it.
            chosenVorlageJson = JsonConvert.DeserializeObject<PDFVorlageJson>(BegehungsBerichtJson);
            foreach (var item in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory + "/PDFResources/PdfVorlagen/"))
            {
                var name = new FileInfo(item).Name.Replace(".json", "");
                if (name == "Tagesbericht")
                {
                    string jsonstring = File.ReadAllText(item);
                    // Called off the UI thread, Invoke blocks until the dispatcher has run the
                    // deserialization.
                    this.Dispatcher.Invoke(() =>
                    {
                        chosenVorlageJson = JsonConvert.DeserializeObject<PDFVorlageJson>(jsonstring);
                    });
                }
            }
            PdfDocument Reportdocument = new PdfDocument(new PdfWriter(filename));

            try
            {
                Reportdocument.AddNewPage();
                PdfFont font = PdfFontFactory.CreateFont(ExtractResource(FontName), PdfFontFactory.EmbeddingStrategy.PREFER_EMBEDDED);
                iText.Layout.Document pdfDocument = new iText.Layout.Document(Reportdocument, iText.Kernel.Geom.PageSize.A4);
                pdfDocument.SetFont(font);
                List<PDFElementJson> allElements = chosenVorlageJson.ListeElements
                   .OrderBy(x => x.Page).ToList();
                int maxPages = chosenVorlageJson.ListeElements.Max(x => x.Page);
                int pageIndex = 1;
                PdfPage _page = Reportdocument.GetPage(pageIndex);
                var pageSize = pdfDocument.GetPageEffectiveArea(iText.Kernel.Geom.PageSize.A4);
                PdfCanvas pdfCanv = new PdfCanvas(_page);
                Canvas canvasEins = new Canvas(new PdfCanvas(_page), pdfDocument.GetPageEffectiveArea(iText.Kernel.Geom.PageSize.A4));
                // imageHeight holds the top-based Y where the last ticket table ended. hasPage
                // tells plain elements to follow below that table instead of using their template
                // Y.
                float imageHeight = 0;
                bool hasPage = false;
                PDFElementJson pageNrEle = new PDFElementJson();
                PDFElementJson creationDateEle = new PDFElementJson();
                foreach (var tagesbericht in tagesberichte)
                {
                    // Datum is set from DatePicker before serializing, so a Datum variable prints
                    // the selected day.
                    tagesbericht.Datum = DatePicker.currentDate.ToString("dd.MM.yyyy");
                    serialized = JObject.Parse(JsonConvert.SerializeObject(tagesbericht));
                    foreach (PDFElementJson _textRect in allElements.OrderBy(x => x.Page).ThenBy(x => x.Position.Y))
                    {
                        // An element on a later template page first opens the next PDF page, one
                        // page per such element.
                        if (_textRect.Page > pageIndex)
                        {
                            Reportdocument.AddNewPage();
                            pageIndex++;
                            canvasEins.Close();
                            canvasEins = new Canvas(new PdfCanvas(Reportdocument.GetPage(pageIndex)), pdfDocument.GetPageEffectiveArea(iText.Kernel.Geom.PageSize.A4));
                        }
                        string originalText = _textRect.Text;
                        if (_textRect.Variable.Length > 0 && _textRect.EleType != PDFElementType.ObjektListe)
                        {
                            // The Tagesbericht_ prefix is stripped and added back for the
                            // placeholder. The variable Tagesbericht_Datum therefore replaces
                            // $Tagesbericht_Datum with serialized["Datum"].
                            string replace = _textRect.Variable.Replace("Tagesbericht_", "");
                            if (replace.Contains("-PDFSeite"))
                            {
                                pageNrEle = _textRect;
                                continue;
                            }
                            if (replace.Contains("-PDFErstellDatum"))
                            {
                                creationDateEle = _textRect;
                                continue;
                            }
                            var konstant = ReturnKonstantVariable(replace, pageIndex);
                            if (replace == konstant)
                            {
                                try
                                {
                                    string reppedText = serialized[replace].ToString();
                                    originalText = originalText.Replace("$" + "Tagesbericht_" + replace, reppedText);
                                }
                                catch (Exception ex)
                                {
                                    Console.WriteLine(ex.Message);
                                }
                            }
                            else
                            {
                                originalText = konstant;
                            }
                        }
                        // Chart and table placeholders are matched against the whole resulting
                        // text, so for example $Wetter must be the element's entire text.
                        if (originalText == "$Wetter")
                        {
                            // The weather and ticket charts draw their lines on pdfCanv and their
                            // labels on canvasEins, inside the element's box.
                            DrawTemperature(tagesbericht, _textRect, ParentGridH, pdfCanv, canvasEins);
                        }
                        else if (originalText == "$Tickets")
                        {
                            DrawTickets(tagesbericht, _textRect, ParentGridH, pdfCanv, canvasEins);
                        }
                        else if (originalText == "$NeueTickets")
                        {
                            // The $NeueTickets table starts at the element's own Y; where the
                            // table ends comes back as LastPositionY.
                            var retObj = GetTicketsByTag(tagesbericht, new PDFReturnType(Reportdocument, pageIndex, pdfCanv, canvasEins, (int)_textRect.Position.Y, _textRect, pdfDocument), ParentGridH, ParentGridW, aufg);
                            Reportdocument = retObj.pdf;
                            pageIndex = retObj.PageIndex;
                            pdfCanv = retObj.canv;
                            canvasEins = retObj.canvas;
                            imageHeight = retObj.LastPositionY;
                            hasPage = true;
                        }
                        else if (originalText == "$OffeneTickets")
                        {
                            // The open and closed tables pass the previous table's end as posStart
                            // and so begin 40 below it; a table ending at 360 makes the next one
                            // start at 400.
                            var retObj = GetTicketsByTag(tagesbericht, new PDFReturnType(Reportdocument, pageIndex, pdfCanv, canvasEins, (int)_textRect.Position.Y, _textRect, pdfDocument), ParentGridH, ParentGridW, aufg, imageHeight);
                            Reportdocument = retObj.pdf;
                            pageIndex = retObj.PageIndex;
                            pdfCanv = retObj.canv;
                            canvasEins = retObj.canvas;
                            imageHeight = retObj.LastPositionY;
                            hasPage = true;
                        }
                        else if (originalText == "$GeschlosseneTickets")
                        {
                            var retObj = GetTicketsByTag(tagesbericht, new PDFReturnType(Reportdocument, pageIndex, pdfCanv, canvasEins, (int)_textRect.Position.Y, _textRect, pdfDocument), ParentGridH, ParentGridW, aufg, imageHeight);
                            Reportdocument = retObj.pdf;
                            pageIndex = retObj.PageIndex;
                            pdfCanv = retObj.canv;
                            canvasEins = retObj.canvas;
                            imageHeight = retObj.LastPositionY;
                            hasPage = true;
                        }
                        else if (_textRect.Variable == "Ticket-Objekt")
                        {
                            if (tagesbericht.TicketListe.Count > 0)
                            {
                                Reportdocument.AddNewPage();
                                pageIndex++;
                                canvasEins.Close();
                                canvasEins = new Canvas(new PdfCanvas(Reportdocument.GetPage(pageIndex)), pdfDocument.GetPageEffectiveArea(iText.Kernel.Geom.PageSize.A4));                                
                            }
                            var retObj = SetupTicketObjects(tagesbericht.TicketListe, new PDFReturnType(Reportdocument, pageIndex, pdfCanv, canvasEins, (int)_textRect.Position.Y, _textRect, pdfDocument), ParentGridH, ParentGridW, aufg);
                            Reportdocument = retObj.pdf;
                            pageIndex = retObj.PageIndex;
                            pdfCanv = retObj.canv;
                            canvasEins = retObj.canvas;
                            imageHeight = retObj.LastPositionY;
                            hasPage = false;
                        }
                        else
                        {
                            Paragraph pg = new Paragraph(originalText).SetTextAlignment(_textRect.align).SetUnderline((_textRect.Underline == true) ? 1f : 0f, -2).SetFontSize(_textRect.FontSize);
                            pg.SetFont(font);
                            if (_textRect.Rahmen.Bottom > 0)
                            {
                                pg.SetBorderBottom(new SolidBorder((float)_textRect.Rahmen.Bottom));
                            }
                            if (_textRect.Rahmen.Left > 0)
                            {
                                pg.SetBorderLeft(new SolidBorder((float)_textRect.Rahmen.Left));
                            }
                            if (_textRect.Rahmen.Right > 0)
                            {
                                pg.SetBorderRight(new SolidBorder((float)_textRect.Rahmen.Right));
                            }
                            if (_textRect.Rahmen.Top > 0)
                            {
                                pg.SetBorderTop(new SolidBorder((float)_textRect.Rahmen.Top));
                            }
                            if (_textRect.Bold == true)
                            {
                                pg.SetBold();
                            }
                            pg.SetMarginTop(0f);
                            pg.SetHeight((float)_textRect.Size.Y);
                            pg.SetWidth((float)_textRect.Size.X);
                            float posx = (float)_textRect.Position.X;
                            float posy = (ParentGridH - (float)_textRect.Position.Y - (float)_textRect.Size.Y);
                            // After a ticket table, plain elements are pushed below it and their
                            // own Y is ignored. With the table ending at 400 and a grid of 800,
                            // the paragraph's bottom goes to 800 − 40 − 400 = 360.
                            if (imageHeight > 0 && hasPage)
                            {
                                posy = (ParentGridH - 40 - imageHeight);
                            }
                            float size = (float)_textRect.Size.X;
                            pg.SetFixedPosition(_textRect.Page, posx, posy, size);
                            canvasEins.Add(pg);
                        }
                    }
                }
                // Same footer pass as in the inspection overload: page number and creation date on
                // every page written so far.
                for (int i = 1; i <= pageIndex; i++)
                {
                    canvasEins = new Canvas(new PdfCanvas(Reportdocument.GetPage(i)), pdfDocument.GetPageEffectiveArea(iText.Kernel.Geom.PageSize.A4));
                    Paragraph pg = new Paragraph("Seite " + i.ToString() + " / " + pageIndex.ToString()).SetTextAlignment(TextAlignment.CENTER);
                    pg.SetMarginTop(0f);
                    pg.SetHeight((float)pageNrEle.Size.Y);
                    pg.SetWidth((float)pageNrEle.Size.X);
                    float posx = (float)pageNrEle.Position.X;
                    float posy = (ParentGridH - (float)pageNrEle.Position.Y - (float)pageNrEle.Size.Y);
                    float size = (float)pageNrEle.Size.X;
                    pg.SetFixedPosition(i, posx, posy, size);
                    
                    canvasEins.Add(pg);
                    pg = new Paragraph("Erstellt: " + DateTime.Now.ToString("dd.MM.yyyy")).SetTextAlignment(TextAlignment.CENTER);
                    pg.SetMarginTop(0f);
                    pg.SetHeight((float)creationDateEle.Size.Y);
                    pg.SetWidth((float)creationDateEle.Size.X);
                    posx = (float)creationDateEle.Position.X;
                    posy = (ParentGridH - (float)creationDateEle.Position.Y - (float)creationDateEle.Size.Y);
                    size = (float)creationDateEle.Size.X;
                    pg.SetFixedPosition(i, posx, posy, size);

                    canvasEins.Add(pg);
                }

                canvasEins.Close();
                pdfDocument.Close();
                Reportdocument.Close();
            }
            catch (Exception ex)
            {
                Reportdocument.Close();
                MessageBox.Show(ex.Message);
            }
            // The loading screen is hidden here, and again in HoleTagesbericht after this returns.
            Globals.LoadingScreen(false, 0, 0);
        }

        /// <summary>
        /// Draws each ticket as a copy of the sub-template named by the triggering element's
        /// Variable, followed by the ticket's pictures laid out with the Begehungbilder-Objekt
        /// template. spaceBetweenTickets is a running top-based offset added to every template Y,
        /// and posStart is an extra initial offset; both are reset when a page is added.
        /// </summary>
        private PDFReturnType SetupTicketObjects(List<Globals.TicketSerializable> ticketliste, PDFReturnType retType, float ParentGridH, float ParentGridW, string aufgw, float posStart = 0f)
        {
            PDFVorlageJson chosenCreatorVorlageJsonNew = TicketObjektLoad(retType.pdfele.Variable);
            float highestHeightPicture = 0;
            float highestHeightGrid = 0;
            // bilderhöhe is the height assumed for the picture area when checking whether a ticket
            // with pictures still fits. bilderGroeße shifts captions to the right of vertical
            // pictures.
            float bilderhöhe = 200f;
            float bilderGroeße = 120f;
            // Starts at 20, so per the posy formula the first ticket sits 40 below its template Y
            // when posStart is 0.
            float spaceBetweenTickets = 20f;
            PDFVorlageJson chosenCreatorVorlageJsonNewImage = TicketObjektLoad("Begehungbilder-Objekt");
            foreach (Globals.TicketSerializable __Ticket in ticketliste)
            {
                float imageheight = 0;
                JObject serialized = JObject.Parse(JsonConvert.SerializeObject(__Ticket));

                foreach (PDFElementJson _textRect2 in chosenCreatorVorlageJsonNew.ListeElements)
                {
                    string originalText2 = _textRect2.Text;
                    // Begehungbilder elements are skipped here. Ticket_Beschreibung is drawn as
                    // its own paragraph further down.
                    if (!originalText2.Contains("Begehungbilder") && !originalText2.Contains("Ticket_Beschreibung"))
                    {
                        string replace = _textRect2.Variable.Replace("Ticket_", "");
                        try
                        {
                            // Known keys are substituted, and everything from Abarbeitung_ on is
                            // cut off, so "Stand: Abarbeitung_offen" becomes "Stand: ". If the
                            // text contains Abarbeitung without the underscore, IndexOf gives −1,
                            // Substring throws, and the text stays as substituted.
                            if (serialized.ContainsKey(replace))
                            {
                                string reppedText = serialized[replace].ToString();
                                originalText2 = originalText2.Replace("$" + _textRect2.Variable, reppedText);
                                if (originalText2.Contains("Abarbeitung"))
                                {
                                    originalText2 = originalText2.Substring(0, originalText2.IndexOf("Abarbeitung_")).ToString();
                                }
                            }
                            else
                            {
                                // Keys not present in the ticket JSON are computed. Ticket_Kürzel
                                // becomes the first two letters of Typ in upper case, TicketIndex
                                // the 1-based list position, and Ticket_Stat is always printed as
                                // Neu.
                                if (_textRect2.Text.Contains("Ticket_Kürzel"))
                                {
                                    originalText2 = GetKürzelTyp(__Ticket.Typ);
                                }
                                if (_textRect2.Text.Contains("TicketIndex"))
                                {
                                    originalText2 = (ticketliste.IndexOf(__Ticket) + 1).ToString();
                                }
                                if (_textRect2.Text.Contains("Ticket_Stat"))
                                {
                                    originalText2 = "Neu";
                                }
                            }
                        }
                        catch(Exception ex)
                        {

                        }
                        Paragraph pg2 = new Paragraph(originalText2).SetTextAlignment(_textRect2.align).SetUnderline((_textRect2.Underline == true) ? 1f : 0f, -2).SetFontSize(_textRect2.FontSize);
                        // The status text uses the same colour as the Geschlossen bar in
                        // DrawTickets; all other text is black.
                        if (_textRect2.Text.Contains("Ticket_Stat"))
                        {
                            pg2.SetFontColor(new DeviceRgb(24, 184, 0));
                        }
                        else
                        {
                            pg2.SetFontColor(ColorConstants.BLACK);
                        }
                        // A Trennlinie element is drawn as a bottom border of width 1. A positive
                        // Rahmen.Bottom below replaces it.
                        if (_textRect2.EleType == PDFElementType.Trennlinie)
                        {
                            pg2.SetBorderBottom(new SolidBorder(1));
                        }
                        if (_textRect2.Rahmen.Bottom > 0)
                        {
                            pg2.SetBorderBottom(new SolidBorder((float)_textRect2.Rahmen.Bottom));
                        }
                        if (_textRect2.Rahmen.Left > 0)
                        {
                            pg2.SetBorderLeft(new SolidBorder((float)_textRect2.Rahmen.Left));
                        }
                        if (_textRect2.Rahmen.Right > 0)
                        {
                            pg2.SetBorderRight(new SolidBorder((float)_textRect2.Rahmen.Right));
                        }
                        if (_textRect2.Rahmen.Top > 0)
                        {
                            pg2.SetBorderTop(new SolidBorder((float)_textRect2.Rahmen.Top));
                        }
                        if (_textRect2.Bold == true)
                        {
                            pg2.SetBold();
                        }
                        pg2.SetMarginTop(0f);
                        pg2.SetHeight((float)_textRect2.Size.Y);
                        pg2.SetWidth((float)_textRect2.Size.X);
                        float posx = (float)_textRect2.Position.X;
                        // Template Y plus the running offset, posStart and a fixed 20, then
                        // flipped. With grid 800, element Y 50, height 20, offset 20 and posStart
                        // 0: 800 − 50 − 20 − 20 − 0 − 20 = 690.
                        float posy = (ParentGridH - (float)_textRect2.Position.Y - (float)_textRect2.Size.Y) - spaceBetweenTickets - posStart - 20;
                        float size = (float)_textRect2.Size.X;
                        pg2.SetFixedPosition(retType.PageIndex, posx, posy, size);

                        retType.canvas.Add(pg2);
                        // Only left-bordered elements set the ticket height: highestHeightPicture
                        // becomes that height plus 50, and highestHeightGrid that height. A ticket
                        // without such an element reuses the previous values.
                        if (_textRect2.Rahmen.Left > 0)
                        {
                            highestHeightPicture = (float)pg2.GetHeight().GetValue() + 50;
                            highestHeightGrid = (float)pg2.GetHeight().GetValue();
                        }
                    }
                    if (originalText2.Contains("Ticket_Beschreibung"))
                    {
                        // The description comes from the ticket's Beschreibung property, drawn in
                        // a fixed-size box without the template's borders or bold.
                        Paragraph pg2 = new Paragraph(new iText.Layout.Element.Text(__Ticket.Beschreibung)).SetTextAlignment(_textRect2.align).SetUnderline((_textRect2.Underline == true) ? 1f : 0f, -2).SetFontSize(_textRect2.FontSize);
                        pg2.SetMarginTop(0f);
                        pg2.SetHeight((float)_textRect2.Size.Y);
                        pg2.SetWidth((float)_textRect2.Size.X);
                        float posx = (float)_textRect2.Position.X;
                        float posy = (ParentGridH - (float)_textRect2.Position.Y - (float)_textRect2.Size.Y) - spaceBetweenTickets - posStart - 20;
                        float size = (float)_textRect2.Size.X;
                        pg2.SetFixedPosition(retType.PageIndex, posx, posy, size);

                        retType.canvas.Add(pg2);
                        if (_textRect2.Rahmen.Left > 0)
                        {
                            highestHeightPicture = (float)pg2.GetHeight().GetValue() + 50;
                            highestHeightGrid = (float)pg2.GetHeight().GetValue();
                        }
                    }
                }

                // For a ticket without pictures the offset grows by highestHeightPicture, and a
                // page break follows when offset + 50 + grid + posStart exceeds grid height − 80.
                // Example: grid 800, offset 20 + 150 = 170, highestHeightGrid 100: 170 + 50 + 100
                // = 320, which is below 720, so the ticket stays on the page.
                if(__Ticket.ListeBilder.Count <= 0)
                {
                    spaceBetweenTickets += highestHeightPicture;
                    if (ParentGridH - 80 < spaceBetweenTickets + 50 + highestHeightGrid + posStart)
                    {
                        spaceBetweenTickets = 20;
                        posStart = 0;
                        retType.pdf.AddNewPage();
                        retType.PageIndex++;
                        retType.canvas.Close();
                        retType.LastPositionY = (int)spaceBetweenTickets;
                        retType.canvas = new Canvas(new PdfCanvas(retType.pdf.GetPage(retType.PageIndex)), retType.document.GetPageEffectiveArea(iText.Kernel.Geom.PageSize.A4));
                    }
                }
                else
                {
                    spaceBetweenTickets += highestHeightPicture;
                    // For a ticket with pictures, the check reserves bilderhöhe (200) below the
                    // text block before any picture is placed.
                    if (ParentGridH - 80 < spaceBetweenTickets + bilderhöhe + posStart)
                    {
                        spaceBetweenTickets = 20;
                        posStart = 0;
                        retType.pdf.AddNewPage();
                        retType.PageIndex++;
                        retType.canvas.Close();
                        retType.LastPositionY = (int)spaceBetweenTickets;
                        retType.canvas = new Canvas(new PdfCanvas(retType.pdf.GetPage(retType.PageIndex)), retType.document.GetPageEffectiveArea(iText.Kernel.Geom.PageSize.A4));
                    }
                    // Each picture gets a copy of the Begehungbilder-Objekt template at the
                    // running offset.
                    foreach (Globals.BilderSerializable __Bild in __Ticket.ListeBilder)
                    {
                        float posx = 40;
                        float posy = ParentGridH - spaceBetweenTickets - posStart - 5;
                        float size = bilderGroeße;
                        JObject serializedBild = JObject.Parse(JsonConvert.SerializeObject(__Bild));

                        foreach (PDFElementJson _textRect2 in chosenCreatorVorlageJsonNewImage.ListeElements)
                        {
                            // imageheight follows the same tallest-plus-15 rule as in the
                            // inspection overload; it starts at 0 for each ticket.
                            if (_textRect2.Size.Y > imageheight)
                            {
                                imageheight = (float)_textRect2.Size.Y + 15;
                            }
                            string originalText2 = _textRect2.Text;
                            if (_textRect2.Variable.Length > 0)
                            {
                                string _replacedText = _textRect2.Variable.Replace("Bilder_", "");
                                string reppedText = serializedBild[_replacedText].ToString();
                                originalText2 = originalText2.Replace("$" + _textRect2.Variable, reppedText);
                                // A substituted text equal to Begehung Bild is printed as a dash.
                                if (originalText2 == "Begehung Bild")
                                {
                                    originalText2 = "-";
                                }
                                if (_replacedText == "B64")
                                {
                                    // A picture without base64 content gets no image; the other
                                    // elements of its copy are still drawn.
                                    if (__Bild.B64 == null || __Bild.B64.Length <= 0)
                                    {
                                        continue;
                                    }
                                    iText.Layout.Element.Image _Img =
                                    new iText.Layout.Element.Image(ImageDataFactory.Create(Convert.FromBase64CharArray(__Bild.B64.ToCharArray(), 0, __Bild.B64.Length)));
                                    if (_textRect2.Rahmen.Bottom > 0)
                                    {
                                        _Img.SetBorderBottom(new SolidBorder((float)_textRect2.Rahmen.Bottom));
                                    }
                                    if (_textRect2.Rahmen.Left > 0)
                                    {
                                        _Img.SetBorderLeft(new SolidBorder((float)_textRect2.Rahmen.Left));
                                    }
                                    if (_textRect2.Rahmen.Right > 0)
                                    {
                                        _Img.SetBorderRight(new SolidBorder((float)_textRect2.Rahmen.Right));
                                    }
                                    if (_textRect2.Rahmen.Top > 0)
                                    {
                                        _Img.SetBorderTop(new SolidBorder((float)_textRect2.Rahmen.Top));
                                    }
                                    if (_textRect2.Bold == true)
                                    {
                                        _Img.SetBold();
                                    }
                                    _Img.SetMarginTop(0f);
                                    // Vertical pictures get a swapped box: the height takes the
                                    // template width, and the width is 1.5 times the template
                                    // height. A 120 × 90 slot therefore becomes 120 high and 135
                                    // wide.
                                    if (__Bild.isVertical)
                                    {
                                        _Img.SetHeight((float)_textRect2.Size.X);
                                        _Img.SetWidth((float)_textRect2.Size.Y * 1.5f);
                                    }
                                    else
                                    {
                                        _Img.SetHeight((float)_textRect2.Size.Y);
                                        _Img.SetWidth((float)_textRect2.Size.X);
                                    }
                                    posx = (float)_textRect2.Position.X;
                                    // The flip uses the swapped height for vertical pictures, so
                                    // their top edge stays at the same Y as horizontal ones.
                                    posy = ParentGridH - ((float)_textRect2.Position.Y + spaceBetweenTickets) - (__Bild.isVertical ? (float)_textRect2.Size.X : (float)_textRect2.Size.Y);
                                    size = (__Bild.isVertical) ? (float)_textRect2.Size.Y * 1.5f : (float)_textRect2.Size.X;
                                    _Img.SetFixedPosition(_textRect2.Page, posx, posy, size);
                                    retType.canvas.Add(_Img);
                                    continue;
                                }
                            }
                            Paragraph pg2 = new Paragraph(originalText2).SetTextAlignment(_textRect2.align).SetUnderline((_textRect2.Underline == true) ? 1f : 0f, -2).SetFontSize(_textRect2.FontSize);
                            if (_textRect2.Rahmen.Bottom > 0)
                            {
                                pg2.SetBorderBottom(new SolidBorder((float)_textRect2.Rahmen.Bottom));
                            }
                            if (_textRect2.Rahmen.Left > 0)
                            {
                                pg2.SetBorderLeft(new SolidBorder((float)_textRect2.Rahmen.Left));
                            }
                            if (_textRect2.Rahmen.Right > 0)
                            {
                                pg2.SetBorderRight(new SolidBorder((float)_textRect2.Rahmen.Right));
                            }
                            if (_textRect2.Rahmen.Top > 0)
                            {
                                pg2.SetBorderTop(new SolidBorder((float)_textRect2.Rahmen.Top));
                            }
                            if (_textRect2.Bold == true)
                            {
                                pg2.SetBold();
                            }
                            pg2.SetMarginTop(0f);
                            pg2.SetHeight((float)_textRect2.Size.Y);
                            pg2.SetWidth((float)_textRect2.Size.X);
                            // Captions next to vertical pictures move right by bilderGroeße + 20 =
                            // 140.
                            posx = (__Bild.isVertical)? (float)_textRect2.Position.X + bilderGroeße + 20 : (float)_textRect2.Position.X;
                            posy = ParentGridH - ((float)_textRect2.Position.Y + spaceBetweenTickets) - (float)_textRect2.Size.Y - 0;
                            size = (float)_textRect2.Size.X;
                            pg2.SetFixedPosition(_textRect2.Page, posx, posy, size);

                            retType.canvas.Add(pg2);
                        }
                        // Each picture row moves the offset down by imageheight. A new page starts
                        // at offset 25 when the next row would reach within 80 of the grid height
                        // and more pictures follow.
                        spaceBetweenTickets += imageheight;
                        if (spaceBetweenTickets + imageheight >= ParentGridH - 80 && __Ticket.ListeBilder.IndexOf(__Bild) != __Ticket.ListeBilder.Count - 1)
                        {
                            spaceBetweenTickets = 25;
                            posy = ParentGridH - spaceBetweenTickets - (posStart - 5);
                            retType.pdf.AddNewPage();
                            retType.PageIndex++;
                            retType.canvas.Close();
                            retType.LastPositionY = (int)spaceBetweenTickets;
                            retType.canvas = new Canvas(new PdfCanvas(retType.pdf.GetPage(retType.PageIndex)), retType.document.GetPageEffectiveArea(iText.Kernel.Geom.PageSize.A4));
                        }
                    }
                }
                // Every ticket adds highestHeightPicture here on top of the addition above. A
                // ticket without pictures and a 100-high bordered box therefore moves the offset
                // by 2 × 150 = 300.
                spaceBetweenTickets += highestHeightPicture;
                // The fit check is skipped after the last ticket, so no trailing empty page is
                // created here.
                if (ticketliste.IndexOf(__Ticket) != ticketliste.Count - 1)
                {
                    if (ParentGridH - 80 < spaceBetweenTickets + highestHeightPicture + posStart)
                    {
                        spaceBetweenTickets = 20;
                        posStart = 0;
                        retType.pdf.AddNewPage();
                        retType.PageIndex++;
                        retType.canvas.Close();
                        retType.LastPositionY = (int)spaceBetweenTickets;
                        retType.canvas = new Canvas(new PdfCanvas(retType.pdf.GetPage(retType.PageIndex)), retType.document.GetPageEffectiveArea(iText.Kernel.Geom.PageSize.A4));
                    }
                }
            }
            // Returns the same state object, now pointing at the last page and its open canvas.
            return retType;
        }

        /// <summary>
        /// Draws a numbered ticket table for the daily report, first loading the project's tickets
        /// for the day when the report has none yet. Once the list is filled, later calls on the
        /// same report skip the query and draw the same list. A frame is drawn around the rows on
        /// each page.
        /// </summary>
        private PDFReturnType GetTicketsByTag(Globals.Tagesbericht tagesbericht, PDFReturnType retType, float ParentGridH, float ParentGridW, string aufgw, float posStart = 0f)
        {
            // At most 10 download threads run at once. Only this thread increments the counter, so
            // checking and then incrementing cannot exceed the limit.
            int maxThreads = 10;
            int currentthreads = 0;
            if (tagesbericht.TicketListe.Count < 1)
            {
                // $1 becomes the picked date and $2 the project id.
                string query = Globals.TicketSerializable.TicketAbfrageTag.Replace("$1", DatePicker.currentDate.ToString("dd.MM.yyyy")).Replace("$2", aufgw);
                foreach (DataRow row in DatabaseHandler.sqlClass.zFktGetDataFromSQL(query).Rows)
                {
                    Globals.TicketSerializable _Ticket = new Globals.TicketSerializable();
                    JObject serialized = JObject.Parse(JsonConvert.SerializeObject(_Ticket));
                    foreach (DataColumn col in row.Table.Columns)
                    {
                        serialized[col.ColumnName] = row[col.ColumnName].ToString();
                    }
                    _Ticket = serialized.ToObject<Globals.TicketSerializable>();
                    foreach (DataRow bRow in DatabaseHandler.sqlClass.zFktGetDataFromSQL(Globals.BilderSerializable.BilderAbfrage.Replace("$", _Ticket.ID_Mngel)).Rows)
                    {
                        while (Volatile.Read(ref currentthreads) >= maxThreads)
                        {
                            Thread.Sleep(5);
                        }
                        Interlocked.Increment(ref currentthreads);
                        // Each thread captures its own bRow, because C# gives every foreach
                        // iteration a fresh loop variable.
                        Thread imageThread = new Thread(() =>
                        {
                            Globals.BilderSerializable _Bild = new Globals.BilderSerializable();
                            JObject serialized2 = JObject.Parse(JsonConvert.SerializeObject(_Bild));
                            foreach (DataColumn col in bRow.Table.Columns)
                            {
                                serialized2[col.ColumnName] = bRow[col.ColumnName].ToString();
                            }
                            _Bild = serialized2.ToObject<Globals.BilderSerializable>();
                            Globals.DownloadImage(_Bild.ID_DvDok, DatabaseHandler.ActualUser.persoid.ToString(), _Bild, aufgw, true);
                            // List<T> is not thread-safe, so concurrent adds are serialized by
                            // locking on the list itself.
                            lock (_Ticket.ListeBilder)
                            {
                                _Ticket.ListeBilder.Add(_Bild);
                            }
                            Interlocked.Decrement(ref currentthreads);
                        });
                        imageThread.Start();
                    }
                    // Waits for all picture threads of this ticket before adding the ticket, so
                    // its picture list is complete. Pictures appear in the order the downloads
                    // finished, not in query order.
                    while (Volatile.Read(ref currentthreads) > 0)
                    {
                        Thread.Sleep(5);
                    }
                    tagesbericht.TicketListe.Add(_Ticket);
                }
            }


            // A table that follows another begins 40 below the given end; otherwise it starts at
            // the triggering element's Y. Columns start 10 inside the element's left edge.
            float startY = posStart > 0 ? posStart + 40f : (float)retType.pdfele.Position.Y;
            float columnX = (float)retType.pdfele.Position.X + 10;
            Paragraph borderPg = new Paragraph("");
            float currentY = startY;
            // With no tickets, a single bold Keine row is drawn 20 right of the column start,
            // inside a 22-high frame as wide as the element.
            if (tagesbericht.TicketListe.Count == 0)
            {
                Paragraph pg2 = new Paragraph("Keine").SetTextAlignment(retType.pdfele.align).SetUnderline((retType.pdfele.Underline == true) ? 1f : 0f, -2).SetFontSize(retType.pdfele.FontSize);
                pg2.SetBold();
                pg2.SetMarginTop(0f);
                pg2.SetHeight(20f);
                pg2.SetWidth(100f);
                float posy1 = ParentGridH - currentY - (float)pg2.GetHeight().GetValue();
                float size1 = (float)retType.pdfele.Size.X;
                pg2.SetFixedPosition(retType.PageIndex, columnX + 20, posy1, size1);
                retType.canvas.Add(pg2);

                borderPg.SetBorder(new SolidBorder(1));
                borderPg.SetMarginTop(0f);
                borderPg.SetHeight(22f);
                borderPg.SetWidth((float)retType.pdfele.Size.X);
                posy1 = ParentGridH - currentY - (float)borderPg.GetHeight().GetValue();
                size1 = (float)borderPg.GetWidth().GetValue();
                borderPg.SetFixedPosition(retType.PageIndex, (float)retType.pdfele.Position.X, posy1, size1);
                retType.canvas.Add(borderPg);
                currentY += 20;
            }
            else
            {
                int i = 1;
                columnX = (float)retType.pdfele.Position.X + 10;
                foreach (var item in tagesbericht.TicketListe)
                {
                    // Columns step right by 30, 100, 100, 120 and 80 from X + 10. An element at X
                    // 40 puts the number, type, Kürzel, Nummer, status and date at 50, 80, 180,
                    // 280, 400 and 480.
                    Paragraph pg = SetHandleText(i.ToString(), false);
                    pg.SetFixedPosition(retType.PageIndex, columnX, ParentGridH - currentY - (float)pg.GetHeight().GetValue(), 100f);
                    retType.canvas.Add(pg);
                    columnX += 30f;

                    pg = SetHandleText(item.Typ, false);
                    pg.SetFixedPosition(retType.PageIndex, columnX, ParentGridH - currentY - (float)pg.GetHeight().GetValue(), 100f);
                    retType.canvas.Add(pg);
                    columnX += 100f;

                    pg = SetHandleText(GetKürzelTyp(item.Typ), false);
                    pg.SetFixedPosition(retType.PageIndex, columnX, ParentGridH - currentY - (float)pg.GetHeight().GetValue(), 100f);
                    retType.canvas.Add(pg);
                    columnX += 100f;

                    pg = SetHandleText(item.Nummer, false);
                    pg.SetFixedPosition(retType.PageIndex, columnX, ParentGridH - currentY - (float)pg.GetHeight().GetValue(), 100f);
                    retType.canvas.Add(pg);
                    columnX += 120f;

                    // The status column always reads Neu in bold, for every table.
                    pg = SetHandleText("Neu", true);
                    pg.SetFixedPosition(retType.PageIndex, columnX, ParentGridH - currentY - (float)pg.GetHeight().GetValue(), 100f);
                    retType.canvas.Add(pg);
                    columnX += 80f;
                    
                    pg = SetHandleText(item.Aufnahmedatum, false);
                    pg.SetFixedPosition(retType.PageIndex, columnX, ParentGridH - currentY - (float)pg.GetHeight().GetValue(), 100f);
                    retType.canvas.Add(pg);
                    columnX = (float)retType.pdfele.Position.X + 10;
                    i++;
                    // Before a row would reach within 80 of the grid height, the frame for this
                    // page's rows is drawn and a page is added. Rows then continue at 40, and the
                    // next frame starts at 60.
                    if(ParentGridH - 80 < currentY + 20)
                    {
                        currentY += 20;
                        borderPg.SetBorder(new SolidBorder(1));
                        borderPg.SetMarginTop(0f);
                        borderPg.SetHeight(currentY - startY);
                        borderPg.SetWidth((float)retType.pdfele.Size.X);
                        float postrpy = ParentGridH - startY - (float)borderPg.GetHeight().GetValue();
                        float sizetrpy = (float)borderPg.GetWidth().GetValue();
                        borderPg.SetFixedPosition(retType.pdfele.Page, (float)retType.pdfele.Position.X, postrpy, sizetrpy);
                        retType.canvas.Add(borderPg);
                        currentY = 40;
                        startY = 60;
                        retType.pdf.AddNewPage();
                        retType.PageIndex++;
                        retType.canvas.Close();
                        retType.LastPositionY = (int)currentY;
                        retType.canvas = new Canvas(new PdfCanvas(retType.pdf.GetPage(retType.PageIndex)), retType.document.GetPageEffectiveArea(iText.Kernel.Geom.PageSize.A4));
                    }
                    // Rows are 20 apart: with startY 300 and three tickets the rows sit at 300,
                    // 320 and 340, currentY ends at 360, and the frame is 60 high.
                    currentY += 20;
                }

                borderPg.SetBorder(new SolidBorder(1));
                borderPg.SetMarginTop(0f);
                borderPg.SetHeight(currentY - startY);
                borderPg.SetWidth((float)retType.pdfele.Size.X);
                float posy = ParentGridH - startY - (float)borderPg.GetHeight().GetValue();
                float size = (float)borderPg.GetWidth().GetValue();
                borderPg.SetFixedPosition(retType.pdfele.Page, (float)retType.pdfele.Position.X, posy, size);
                retType.canvas.Add(borderPg);
                // When the table ends within 140 of the grid height, a new page is started and the
                // reported end becomes 40.
                if(ParentGridH - 100 < currentY + 40)
                {

                    currentY = 40;
                    retType.pdf.AddNewPage();
                    retType.PageIndex++;
                    retType.canvas.Close();
                    retType.LastPositionY = (int)currentY;
                    retType.canvas = new Canvas(new PdfCanvas(retType.pdf.GetPage(retType.PageIndex)), retType.document.GetPageEffectiveArea(iText.Kernel.Geom.PageSize.A4));
                }
            }
            // LastPositionY reports where the table ended (top-based), or 40 after a new page;
            // callers place the following content from it.
            retType.LastPositionY = (int)currentY;
            return retType;
        }

        /// <summary>
        /// Two-letter upper-case abbreviation of a type; for example, Hinweis gives HI. A type
        /// shorter than two characters makes Substring throw.
        /// </summary>
        private string GetKürzelTyp(string tye)
        {
            return tye.Substring(0, 2).ToUpper();
        }

        /// <summary>
        /// Table cell paragraph with a fixed height of 20 and width of 100. GetTicketsByTag uses
        /// that height for vertical placement of each row.
        /// </summary>
        private Paragraph SetHandleText(string text, bool bold = false)
        {
            Paragraph pg2 = new Paragraph(text);
            if (bold)
            {
                pg2.SetBold();
            }
            pg2.SetMarginTop(0f);
            pg2.SetHeight(20f);
            pg2.SetWidth(100f);
            return pg2;
        }

        /// <summary>
        /// Draws two bar charts in the element's box. On the left are vertical bars for open,
        /// closed and new tickets from TicketsTagStatus[0], with a legend. Right of a divider are
        /// horizontal bars with ticket counts per type from TicketsTagAnzahl. TicketsTagStatus
        /// needs at least one entry; HoleTagesbericht adds one.
        /// </summary>
        private void DrawTickets(Globals.Tagesbericht tagesbericht, PDFElementJson fm, float ParentGridH, PdfCanvas canv, Canvas canvas)
        {
            float col55 = (float)fm.Size.X / 2;
            int posnr = 0;
            // The largest of the three counts sets the scale for all bars.
            int maxticketcount = tagesbericht.TicketsTagStatus[0].Geschlossen;
            if (maxticketcount < tagesbericht.TicketsTagStatus[0].Neu)
            {
                maxticketcount = tagesbericht.TicketsTagStatus[0].Neu;
            }
            if (maxticketcount < tagesbericht.TicketsTagStatus[0].Offen)
            {
                maxticketcount = tagesbericht.TicketsTagStatus[0].Offen;
            }
            List<int> ticketAnzahl = new List<int>()
            {
                tagesbericht.TicketsTagStatus[0].Offen,
                tagesbericht.TicketsTagStatus[0].Geschlossen,
                tagesbericht.TicketsTagStatus[0].Neu,
            };
            // Bars start 10 above the flipped bottom of the element. maxdrawheight works out to
            // the element height minus 20, so a 150-high element allows bars up to 130.
            float startLine_Y = ParentGridH - (float)fm.Position.Y - (float)(fm.Size.Y - 10);
            float maxdrawheight = ParentGridH - (float)fm.Position.Y - 10 - startLine_Y;
            List<DeviceRgb> col = new List<DeviceRgb>()
            {
                new DeviceRgb(222,0,0),
                new DeviceRgb(24,184,0),
                new DeviceRgb(247,214,82),
            };
            // Each bar slot is a fourteenth of the element width (half the width divided by 7).
            // Bar n sits at X + (n + 1) slots.
            float posxadd = col55 / 7;
            foreach (var item in ticketAnzahl)
            {
                // The bar height scales the count. Offen 4, Geschlossen 2, Neu 8 with a 130 range
                // give bars of 65, 32.5 and 130, each plus 1. With all counts at zero the division
                // is 0/0, giving NaN, and the fallback puts the bar end one unit below its base.
                float objheight = startLine_Y + ((item * maxdrawheight) / maxticketcount) + 1;
                if (objheight <= 0 || float.IsNaN(objheight))
                {
                    objheight = startLine_Y - 1;
                }
                // The count label sits halfway up the bar. If that value is not positive or is
                // NaN, the label goes 25 above the base.
                float objpos = startLine_Y + (((item * maxdrawheight) / maxticketcount) + 1) / 2;
                if (objpos <= 0 || float.IsNaN(objpos))
                {
                    objpos = startLine_Y + 25;
                }
                // Bars below a third of the maximum have their label raised by 15. This uses
                // integer division: 8 / 3 = 2, so in the example no bar qualifies, because 2 is
                // not below 2.
                if (item < maxticketcount / 3)
                {
                    objpos += 15;
                }
                float posx2 = (float)fm.Position.X + posxadd * posnr + posxadd;
                // A 25-wide stroke draws the bar, then the width and colour are reset for later
                // lines.
                canv.SetLineWidth(25).SetStrokeColor(col[posnr]).MoveTo(posx2, startLine_Y).LineTo(posx2, objheight).Stroke();
                canv.SetLineWidth(1);
                canv.SetStrokeColor(new DeviceRgb(0, 0, 0));
                Paragraph pg2 = new Paragraph(item.ToString()).SetBackgroundColor(new DeviceRgb(255, 255, 255)).SetBorder(new SolidBorder(0.2f)).SetTextAlignment(TextAlignment.CENTER).SetFontSize(fm.FontSize - 2);
                pg2.SetFixedPosition(fm.Page, posx2 - posxadd + 25, objpos, 25);
                canvas.Add(pg2);
                posnr++;
            }
            posnr = 0;
            // Legend order matches ticketAnzahl and col: Offen, Geschlossen, Neu. Each row is 20
            // apart, with a 10-high colour square left of its text.
            List<string> colstring = new List<string>();
            colstring.Add("Offen");
            colstring.Add("Geschlossen");
            colstring.Add("Neu");
            foreach (var item in colstring)
            {
                Paragraph pg2 = new Paragraph(item);
                pg2.SetFixedPosition(fm.Page, (float)fm.Position.X + col55 - posxadd * 2, (float)fm.Position.Y - (float)fm.Size.Y - 10 - 20 * posnr, 80);
                pg2.SetHeight(20);
                canvas.Add(pg2);
                Paragraph rect = new Paragraph("");
                rect.SetBackgroundColor(col[posnr]);
                rect.SetFixedPosition(fm.Page, (float)fm.Position.X + col55 - posxadd * 3 + 10, (float)fm.Position.Y - (float)fm.Size.Y - 4 - 20 * posnr, 10);
                rect.SetHeight(10);
                canvas.Add(rect);
                posnr++;
            }

            // Type rows take their colours in order from this list.
            List<DeviceRgb> col2 = new List<DeviceRgb>()
            {
                new DeviceRgb(253, 38, 45),
                new DeviceRgb(212, 86, 170),
                new DeviceRgb(162, 22, 166),
                new DeviceRgb(170, 140, 252),
                new DeviceRgb(49, 96, 247),
                new DeviceRgb(5, 231, 239),
                new DeviceRgb(81, 174, 220),
                new DeviceRgb(11, 210, 164),
                new DeviceRgb(6, 201, 64),
                new DeviceRgb(173, 220, 62),
                new DeviceRgb(226, 212, 11),
                new DeviceRgb(246, 131, 0),
            };
            Paragraph borderPg = new Paragraph("");
            // A 0.5-wide bordered paragraph, as tall as the bar range, draws the divider at the
            // element's horizontal middle.
            borderPg.SetFixedPosition(fm.Page, (float)fm.Position.X + col55, (float)fm.Position.Y - (float)fm.Size.Y - (float)fm.Size.Y / 2 - 10, 0.5f);
            borderPg.SetHeight(maxdrawheight);
            borderPg.SetBorder(new SolidBorder(1));
            canvas.Add(borderPg);
            float listeleft = (float)fm.Position.X + col55 + 10;
            float listecount = tagesbericht.TicketsTagAnzahl.Count;
            // The rows share the element height; with 3 types and a height of 120, the rows are 30
            // apart.
            float listeheight = (float)fm.Size.Y / (listecount + 1);
            float listewidth = (float)fm.Size.X * 0.8f - listeleft;
            posnr = 0;
            // Max throws InvalidOperationException on an empty TicketsTagAnzahl. With types
            // present, bar lengths scale to the largest count: counts 6 and 3 give the full and
            // half of listewidth.
            int highestticketamount = tagesbericht.TicketsTagAnzahl.Max(x => x.Anzahl);
            foreach (var item in tagesbericht.TicketsTagAnzahl)
            {
                float objpos = ((float)fm.Position.Y - (float)fm.Size.Y - (float)fm.Size.Y / 2) + (listeheight * posnr);
                canv.SetStrokeColor(ColorConstants.BLACK);
                canv.SetLineWidth(15).SetStrokeColor(col2[posnr]).MoveTo(listeleft, objpos).LineTo(listeleft + (item.Anzahl * listewidth) / highestticketamount, objpos).Stroke();
                canv.SetLineWidth(1);
                canv.SetStrokeColor(new DeviceRgb(0, 0, 0));
                Paragraph numPg = new Paragraph(item.Anzahl.ToString()).SetBackgroundColor(new DeviceRgb(255, 255, 255)).SetBorder(new SolidBorder(0.2f)).SetTextAlignment(TextAlignment.CENTER).SetFontSize(fm.FontSize - 2);
                // Same third rule as for the status bars: labels of short bars move 20 to the
                // right.
                if (item.Anzahl < highestticketamount / 3)
                {
                    numPg.SetFixedPosition(fm.Page, listeleft + ((item.Anzahl * listewidth) / highestticketamount) / 2 + 20, objpos - 6, 25);
                }
                else
                {
                    numPg.SetFixedPosition(fm.Page, listeleft + ((item.Anzahl * listewidth) / highestticketamount) / 2, objpos - 6, 25);
                }
                canvas.Add(numPg);
                // Type names start at 70 % of half the element width past the bar origin, each
                // with a 10-high colour square 12 to its left.
                float xdiff = listeleft + col55 * 0.7f;
                Paragraph pg2 = new Paragraph(item.Typ.ToString()).SetTextAlignment(TextAlignment.LEFT).SetFontSize(fm.FontSize - 2);
                pg2.SetFixedPosition(fm.Page, xdiff, objpos - 6, 80);
                canvas.Add(pg2);
                Paragraph rect = new Paragraph("");
                rect.SetBackgroundColor(col2[posnr]);
                rect.SetFixedPosition(fm.Page, xdiff - 12, objpos - 3, 10);
                rect.SetHeight(10);
                canvas.Add(rect);
                posnr++;
            }
        }

        /// <summary>
        /// Draws a weather strip in the element's box. For each on-the-hour entry between 6 and 18
        /// it shows an icon, the time, the temperature, the rain amount and a rain bar, plus a
        /// temperature line segment joining it to the previous shown hour.
        /// </summary>
        private void DrawTemperature(Globals.Tagesbericht tagesbericht, PDFElementJson fm, float ParentGridH, PdfCanvas canv, Canvas canvas)
        {
            // With no weather data nothing is drawn.
            if (tagesbericht.WetterListe.Count < 1)
            {
                return;
            }
            // Thirteen slots across the element width, one for each hour from 6 through 18.
            float col = (float)fm.Size.X / 13;
            int posnr = 0;
            // The temperature range is padded by 2 at both ends and the rain range by 0.1 at the
            // top, so neither range can be zero in the scaling below. Both are taken over all
            // entries, night hours included; temperatures 12.3 to 18.7 give 10.3 to 20.7, a range
            // of 10.4.
            double highesttemp = tagesbericht.WetterListe.Max(x => Math.Round(double.Parse(x.Temperatur), 1)) + 2;
            double lowesttemp = tagesbericht.WetterListe.Min(x => Math.Round(double.Parse(x.Temperatur), 1)) - 2;
            double highestrain = tagesbericht.WetterListe.Max(x => Math.Round(double.Parse(x.Regenmenge), 1)) + 0.1;
            double lowestrain = tagesbericht.WetterListe.Min(x => Math.Round(double.Parse(x.Regenmenge), 1));
            double drawX = 0;
            double lastEleValue = 0;
            // Sorted by parsed time so that line segments join consecutive hours.
            List<Wetter> wetters = tagesbericht.WetterListe.OrderBy(x => DateTime.Parse(x.Zeitwert)).ToList();
            foreach (var item in wetters)
            {
                var time1 = DateTime.Parse(item.Zeitwert);
                // Only hours 6 to 18 at minute 0 or 1 are shown. posnr counts the entries shown,
                // not the hours, so each entry takes the next slot.
                if (time1.Hour < 6 || time1.Hour > 18)
                {
                    continue;
                }
                if (time1.Minute > 1)
                {
                    continue;
                }

                // The icon is rebuilt from the entry's Imagestring and fills one square slot.
                var img = Wetter.StringToImage(item.Imagestring);
                var imgData = ImageDataFactory.Create(Wetter.BitmapImage2Byte(img));
                var pgimg = new iText.Layout.Element.Image(imgData).SetMarginTop(0f).SetHeight(col).SetWidth(col);
                float posimg = (float)fm.Position.X + col * posnr;
                posnr++;
                float posy1 = ParentGridH - (float)fm.Position.Y - (float)(fm.Size.Y - 10);
                float size1 = col;
                pgimg.SetFixedPosition(fm.Page, posimg, posy1, size1);
                canvas.Add(pgimg);
                string time = "";
                // Hours below 10 get a leading zero, so 7 becomes 07:00.
                if (time1.Hour >= 10)
                {
                    time = time1.Hour.ToString() + ":00";
                }
                else
                {
                    time = "0" + time1.Hour.ToString() + ":00";
                }

                posy1 = ParentGridH - (float)fm.Position.Y - (float)fm.Size.Y;
                Paragraph date1 = new Paragraph(time).SetTextAlignment(TextAlignment.CENTER);
                date1.SetFixedPosition(fm.Page, posimg, posy1, size1);
                canvas.Add(date1);

                posy1 = ParentGridH - (float)fm.Position.Y - (float)(fm.Size.Y - 10 - col);
                Paragraph temp1 = new Paragraph(Math.Round(double.Parse(item.Temperatur), 1).ToString() + "°C").SetTextAlignment(TextAlignment.CENTER).SetFontSize(fm.FontSize - 2);
                temp1.SetFixedPosition(fm.Page, posimg, posy1, size1);
                canvas.Add(temp1);

                double tempRang = highesttemp - lowesttemp;
                // Temperature maps linearly into tempHeight above OffsetTemp. With the range
                // above, 15.0 lies 4.7 above 10.3, which is 4.7 / 10.4 ≈ 45 % of tempHeight.
                double itemTempDiff = Math.Round(double.Parse(item.Temperatur), 1) - lowesttemp;
                float OffsetTemp = (float)fm.Position.Y - (float)(fm.Size.Y - 10 - col) - 10;
                float tempHeight = ((float)fm.Position.Y - 20) - OffsetTemp;
                float drawTemp = ParentGridH - (float)fm.Position.Y - (float)fm.Size.Y + OffsetTemp + (float)itemTempDiff * tempHeight / (float)tempRang;

                double itemrainRang = highestrain - lowestrain;
                double itemRainDiff = Math.Round(double.Parse(item.Regenmenge), 1) - lowestrain;
                float OffsetRain = (float)fm.Position.Y - (float)(fm.Size.Y - 10 - col) - 10 + 15;
                float rainHeight = ((float)fm.Position.Y - 40) - OffsetRain;
                // Rain maps the same way over its own range, starting 15 above the temperature
                // offset; transfPoint is the base line every rain bar starts from.
                float drawRain = ParentGridH - (float)fm.Position.Y - (float)fm.Size.Y + OffsetRain + (float)itemRainDiff * rainHeight / (float)itemrainRang;
                float transfPoint = ParentGridH - (float)fm.Position.Y - (float)fm.Size.Y + OffsetRain + 0.5f;
                // The first shown hour draws only its rain bar and records its temperature point.
                // Each later hour also draws a 1-wide temperature segment from the previous point
                // to its own.
                if (lastEleValue == 0)
                {
                    double height = Math.Round(double.Parse(item.Temperatur), 1);
                    drawX = col * posnr;
                    lastEleValue = drawTemp;

                    canv.SetLineWidth(25).SetStrokeColor(new DeviceRgb(168, 227, 255))
                    .MoveTo((float)fm.Position.X + drawX - col / 2, transfPoint).LineTo(posimg + col / 2, drawRain).Stroke();
                    canv.SetLineWidth(1);
                }
                else
                {
                    posy1 = ParentGridH - (float)fm.Position.Y - (float)(fm.Size.Y - 30 - col);
                    canv.SetLineWidth(25).SetStrokeColor(new DeviceRgb(168, 227, 255))
                    .MoveTo((float)fm.Position.X + col * posnr - col / 2, transfPoint).LineTo(posimg + col / 2, drawRain).Stroke();
                    canv.SetLineWidth(1);

                    canv.SetStrokeColor(new DeviceRgb(246, 131, 0))
                    .MoveTo((float)fm.Position.X + drawX - col / 2, lastEleValue).LineTo(posimg + col / 2, drawTemp).Stroke();
                    double height = Math.Round(double.Parse(item.Temperatur), 1);
                    drawX = col * posnr;
                    lastEleValue = drawTemp;
                }
                canv.SetStrokeColor(new DeviceRgb(0, 0, 0));
                posy1 = ParentGridH - (float)fm.Position.Y - 15;
                string rainAmount = "";
                // An empty or null rain value prints 0mm/h. The range calculation above already
                // parses Regenmenge for every entry, so those values must be numeric there.
                if (item.Regenmenge != null && item.Regenmenge.Length > 0)
                {
                    rainAmount = Math.Round(double.Parse(item.Regenmenge), 1).ToString() + "mm/h";
                }
                else
                {
                    rainAmount = "0mm/h";
                }
                Paragraph date = new Paragraph(rainAmount).SetTextAlignment(TextAlignment.CENTER).SetFontSize(fm.FontSize - 4);
                date.SetFixedPosition(fm.Page, posimg, posy1, size1);
                canvas.Add(date);
            }
        }

        /// <summary>
        /// Collects every inspection of the selected month, day by day, with pictures, attendees
        /// and tickets, updating the loading screen per day. It then writes and shows the
        /// inspection PDF for all of them on the UI thread. It runs on the worker thread started by
        /// CustomButton_MouseDown_1.
        /// </summary>
        private void HoleMonatbegehung(AufGWProjekt proj, string saveFile)
        {
            // For example, 30 in a 30-day month; the loop covers days 1 to MaxDay.
            int MaxDay = DateTime.DaysInMonth(DatePicker.currentDate.Year, DatePicker.currentDate.Month);

            for (int i = 1; i <= MaxDay; i++)
            {
                new Globals.BegehungSerializable();
                string DayString = i.ToString();
                // Pads the day to two digits, so day 7 becomes 07.
                if(i < 10)
                {
                    DayString = "0" + DayString;
                }
                Globals.LoadingScreen(true, i, MaxDay, "Auswertung Monat - Tag "+ DayString + " von " + MaxDay.ToString());
                // Digits are not date specifiers in a custom format string, so the padded day is
                // copied literally. For day 7, the format 07.MM.yyyy gives 07 followed by the
                // month and year of the picked date.
                string query = Globals.BegehungSerializable.BegehungAbfrage.Replace("$1", DatePicker.currentDate.ToString(DayString + ".MM.yyyy")).Replace("$2", proj.AufGW.ToString());
                foreach (DataRow optRow in DatabaseHandler.sqlClass.zFktGetDataFromSQL(query).Rows)
                {
                    Globals.BegehungSerializable _Begehung = new Globals.BegehungSerializable();
                    JObject serialized = JObject.Parse(JsonConvert.SerializeObject(_Begehung));
                    foreach (DataColumn col in optRow.Table.Columns)
                    {
                        serialized[col.ColumnName] = optRow[col.ColumnName].ToString();
                    }
                    _Begehung = serialized.ToObject<Globals.BegehungSerializable>();
                    foreach (DataRow bRow in DatabaseHandler.sqlClass.zFktGetDataFromSQL(Globals.BilderSerializable.BilderAbfrageBegehung.Replace("$", _Begehung.ID_Beghg)).Rows)
                    {
                        Globals.BilderSerializable _Bild = new Globals.BilderSerializable();
                        JObject serialized2 = JObject.Parse(JsonConvert.SerializeObject(_Bild));
                        foreach (DataColumn col in bRow.Table.Columns)
                        {
                            serialized2[col.ColumnName] = bRow[col.ColumnName].ToString();
                        }
                        _Bild = serialized2.ToObject<Globals.BilderSerializable>();
                        // Here inspection pictures use the overload that receives the picture
                        // object, while ticket pictures below get B64 from the returned string,
                        // the reverse of CustomButton_MouseDown.
                        Globals.DownloadImage(_Bild.ID_DvDok, DatabaseHandler.ActualUser.persoid.ToString(), _Bild, proj.AufGW.ToString(), true);
                        _Begehung.ListeBilder.Add(_Bild);
                    }
                    foreach (DataRow pRow in DatabaseHandler.sqlClass.zFktGetDataFromSQL(Globals.BegehungSerializable.Anwesende.AnwesendeAbfrage.Replace("$", _Begehung.ID_Beghg)).Rows)
                    {
                        Globals.BegehungSerializable.Anwesende anwesende = new Globals.BegehungSerializable.Anwesende();
                        JObject serializedAnwesende = JObject.Parse(JsonConvert.SerializeObject(anwesende));
                        foreach (DataColumn col in pRow.Table.Columns)
                        {
                            serializedAnwesende[col.ColumnName] = pRow[col.ColumnName].ToString();
                        }
                        _Begehung.AnwesendeListe.Add(serializedAnwesende.ToObject<Globals.BegehungSerializable.Anwesende>());
                    }
                    foreach (DataRow tRow in DatabaseHandler.sqlClass.zFktGetDataFromSQL(Globals.TicketSerializable.TicketAbfrageBegehung.Replace("$", _Begehung.ID_Beghg)).Rows)
                    {
                        Globals.TicketSerializable _Ticket = new Globals.TicketSerializable();
                        JObject serializedTicket = JObject.Parse(JsonConvert.SerializeObject(_Ticket));
                        foreach (DataColumn col in tRow.Table.Columns)
                        {
                            serializedTicket[col.ColumnName] = tRow[col.ColumnName].ToString();
                        }
                        _Ticket = serializedTicket.ToObject<Globals.TicketSerializable>();
                        foreach (DataRow bRow in DatabaseHandler.sqlClass.zFktGetDataFromSQL(Globals.BilderSerializable.BilderAbfrage.Replace("$", _Ticket.ID_Mngel)).Rows)
                        {
                            Globals.BilderSerializable _Bild = new Globals.BilderSerializable();
                            JObject serialized2 = JObject.Parse(JsonConvert.SerializeObject(_Bild));
                            foreach (DataColumn col in bRow.Table.Columns)
                            {
                                serialized2[col.ColumnName] = bRow[col.ColumnName].ToString();
                            }
                            _Bild = serialized2.ToObject<Globals.BilderSerializable>();
                            _Bild.B64 = Globals.DownloadImage(_Bild.ID_DvDok, DatabaseHandler.ActualUser.persoid.ToString(), proj.AufGW.ToString(), true);
                            _Ticket.ListeBilder.Add(_Bild);
                        }
                        _Begehung.ListeTickets.Add(_Ticket);
                    }
                    begehungen.Add(_Begehung);
                }
            }

            // After all days are collected, PDF creation, hiding the loading screen and showing
            // the file happen on the UI thread.
            MainWindow.MainView.Dispatcher.Invoke(() =>
            {
                CreateBegehungPDF(saveFile, proj.AufGW.ToString());
                Globals.LoadingScreen(false, 0, 0);
                ViewPreview(saveFile, false);
            });
        }
        /// <summary>
        /// Month report button. It uses the same guard, clearing and unloading as the day report,
        /// then runs HoleMonatbegehung on a worker thread. The preview is reloaded once more after
        /// that method returns.
        /// </summary>
        private void CustomButton_MouseDown_1(object sender, MouseButtonEventArgs e)
        {
            if (cbxAufGW.SelectedIndex < 0)
            {
                return;
            }
            begehungen.Clear();
            ViewPreview(PreviewFile, true);
            AufGWProjekt AuftGW_sel = cbxAufGW.SelectedItem as AufGWProjekt;
            Thread thread = new Thread(() =>
            {
                Globals.LoadingScreen(true, 0, 0);
                HoleMonatbegehung(AuftGW_sel, PreviewFile);
                MainWindow.MainView.Dispatcher.Invoke(() =>
                {
                    ViewPreview(PreviewFile, false);
                });
            });
            thread.Start();
        }

        /// <summary>
        /// Builds the daily report data for the project: the report rows with the logged-in user as
        /// author and firm, the weather of the picked day and, for the first row, ticket counts per
        /// type and per status. It then writes the PDF. It runs on the worker thread.
        /// </summary>
        private void HoleTagesbericht(AufGWProjekt proj, float ParentGridW,float ParentGridH, string saveFile)
        {
            tagesberichte.Clear();
            string query = Globals.Tagesbericht.TagesberichtAbfrage.Replace("$1", proj.AufGW.ToString());
            DataTable dt = DatabaseHandler.sqlClass.zFktGetDataFromSQL(query);
            bool firstIsSet = false;
            foreach (DataRow optRow in dt.Rows)
            {
                Globals.Tagesbericht _Tagesbericht = new Globals.Tagesbericht();
                JObject serialized = JObject.Parse(JsonConvert.SerializeObject(_Tagesbericht));
                foreach (DataColumn col in optRow.Table.Columns)
                {
                    serialized[col.ColumnName] = optRow[col.ColumnName].ToString();
                }
                // Author and firm are overwritten with the logged-in user, whatever the row
                // contains.
                serialized["TagesberichtErsteller"] = DatabaseHandler.ActualUser.GetName();
                serialized["ErstellerFirma"] = DatabaseHandler.ActualUser.firma;
                _Tagesbericht = serialized.ToObject<Globals.Tagesbericht>();

                // The weather window runs from 00:00:01 to 23:59:59 of the picked date.
                string Wetterquery = Globals.Wetter.WetterAbfrage.Replace("$1", proj.AufGW.ToString()).Replace("$2", DatePicker.currentDate.ToString("dd.MM.yyyy 00:00:01")).Replace("$3", DatePicker.currentDate.ToString("dd.MM.yyyy 23:59:59"));
                foreach (DataRow WetterRow in DatabaseHandler.sqlClass.zFktGetDataFromSQL(Wetterquery).Rows)
                {
                    Globals.Wetter _Wetter = new Globals.Wetter();
                    JObject serialized2 = JObject.Parse(JsonConvert.SerializeObject(_Wetter));
                    foreach (DataColumn col in WetterRow.Table.Columns)
                    {
                        serialized2[col.ColumnName] = WetterRow[col.ColumnName].ToString();
                    }
                    _Wetter = serialized2.ToObject<Globals.Wetter>();
                    _Tagesbericht.WetterListe.Add(_Wetter);
                }

                // Only the first row gets ticket statistics and is added to tagesberichte, because
                // both happen inside this block and firstIsSet then becomes true. The PDF
                // therefore contains one daily report.
                if (!firstIsSet)
                {
                    string Ticketquery = Globals.TicketTagSerializable.Abfrage.Replace("$1", DatabaseHandler.ActualUser.persoid.ToString()).Replace("$2", proj.AufGW.ToString());
                    foreach (DataRow TicketRow in DatabaseHandler.sqlClass.zFktGetDataFromSQL(Ticketquery).Rows)
                    {
                        Globals.TicketTagSerializable _Ticket = new Globals.TicketTagSerializable();
                        _Ticket.Typ = TicketRow["Typ"].ToString();
                        _Ticket.Anzahl = int.Parse(TicketRow["AnzahlTickets"].ToString());
                        _Tagesbericht.TicketsTagAnzahl.Add(_Ticket);
                    }

                    string Statusquery = Globals.TicketTagSerializable.AbfrageStatus.Replace("$1", DatePicker.currentDate.ToString("dd.MM.yyyy")).Replace("$2", DatabaseHandler.ActualUser.persoid.ToString()).Replace("$3", proj.AufGW.ToString());
                    DataTable StatusTable = DatabaseHandler.sqlClass.zFktGetDataFromSQL(Statusquery);
                    // Statuses other than Geschlossen, Neu and Offen are ignored; a missing status
                    // keeps the default of the new object.
                    Globals.TicketTagSerializable _TicketStatus = new Globals.TicketTagSerializable();
                    foreach (DataRow TicketRow in StatusTable.Rows)
                    {
                        if (TicketRow["Status"].ToString() == "Geschlossen")
                        {
                            _TicketStatus.Geschlossen = int.Parse(TicketRow["Anzahl"].ToString());
                        }
                        if (TicketRow["Status"].ToString() == "Neu")
                        {
                            _TicketStatus.Neu = int.Parse(TicketRow["Anzahl"].ToString());
                        }
                        if (TicketRow["Status"].ToString() == "Offen")
                        {
                            _TicketStatus.Offen = int.Parse(TicketRow["Anzahl"].ToString());
                        }
                    }
                    _Tagesbericht.TicketsTagStatus.Add(_TicketStatus);
                    tagesberichte.Add(_Tagesbericht);
                    firstIsSet = true;
                }
            }
            // The extra width and height arguments select the daily overload of CreateBegehungPDF.
            CreateBegehungPDF(saveFile, proj.AufGW.ToString(), ParentGridW, ParentGridH);
            Globals.LoadingScreen(false, 0, 0);
        }
        /// <summary>
        /// Daily report button. The grid size is read here on the UI thread and passed to the
        /// worker, which hands it on to the daily PDF overload.
        /// </summary>
        private void CustomButton_MouseDown_2(object sender, MouseButtonEventArgs e)
        {
            if (cbxAufGW.SelectedIndex < 0)
            {
                return;
            }
            begehungen.Clear();
            AufGWProjekt AuftGW_sel = cbxAufGW.SelectedItem as AufGWProjekt;
            float ParentGridW = (float)pdfCreator.PDFGridParent.Width;
            float ParentGridH = (float)pdfCreator.PDFGridParent.Height;
            ViewPreview(PreviewFile, true);
            Thread thread = new Thread(() =>
            {
                Globals.LoadingScreen(true, 0, 0);
                HoleTagesbericht(AuftGW_sel, ParentGridW, ParentGridH, PreviewFile);
                MainWindow.MainView.Dispatcher.Invoke(() =>
                {
                    ViewPreview(PreviewFile, false);
                });
            });
            thread.Start();
        }

        /// <summary>
        /// Save dialog limited to PDF files. Copying happens in the FileOk handler, so cancelling
        /// the dialog copies nothing.
        /// </summary>
        private void StartSaveDialog()
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = "PDF (*.pdf)|*.pdf";
            saveFileDialog.DefaultExt = ".pdf";
            saveFileDialog.FileOk += SavePreview;
            saveFileDialog.ShowDialog();
        }

        /// <summary>
        /// Copies the last generated preview onto the chosen path, overwriting any existing file.
        /// Names under five characters are ignored; .pdf alone has four.
        /// </summary>
        private void SavePreview(object sender, CancelEventArgs e)
        {
            string filename = (sender as SaveFileDialog).FileName;
            if (filename.Length < 5)
            {
                return;
            }
            File.Copy(PreviewFile, filename, true);
        }

        /// <summary>
        /// With unload set, the current web viewer is disposed and a new, collapsed PDFPreview is
        /// added. Otherwise the preview is made visible and the file is loaded.
        /// </summary>
        private void ViewPreview(string file, bool unload)
        {
            if (unload)
            {
                // The report handlers call this with true before a worker starts writing the
                // preview file, and with false once the file is closed.
                pdfPrev.pdfWebViewer.Dispose();
                pdfPrev = new PDF.PDFPreview();
                pdfPrev.Margin = new Thickness(10, 33, 10, 37);
                pdfPrev.pdfWebViewer.Navigate("http://about");
                pdfPreview.Children.Add(pdfPrev);
                pdfPreview.Visibility = Visibility.Collapsed;
            }
            else
            {
                pdfPreview.Visibility = Visibility.Visible;
                // Navigation to the file is tried up to 3 times, 200 ms apart, and gives up
                // silently after the third failure.
                int count = 3;
                while (count > 0)
                {
                    try
                    {
                        pdfPrev.pdfWebViewer.Navigate(file);
                    }
                    catch (Exception ex)
                    {
                        count--;
                        Thread.Sleep(200);
                        continue;
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Only saves what PreviewFile currently holds; no PDF is generated here.
        /// </summary>
        private void CustomButton_MouseDown_3(object sender, MouseButtonEventArgs e)
        {
            StartSaveDialog();
        }

        private void cbxAufGW_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A cleared selection returns early, because SelectedItem would then be null.
            if (cbxAufGW.SelectedIndex < 0)
            {
                return;
            }
            DatePicker.InitDates((cbxAufGW.SelectedItem as AufGWProjekt).AufGW.ToString());
        }
    }
}
