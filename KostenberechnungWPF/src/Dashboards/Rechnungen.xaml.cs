/*
 * Runs the invoice dashboard. On first display it sets up two tables, loads the stored invoices of
 * the selected company from the Rechnungen folder, and fills the suggestion lists of the address
 * fields from them. The static currentRechnung is the invoice being edited: selecting a row in the
 * invoice table loads it into the form, saving copies the form back into it and writes it, and the
 * item buttons add or remove its Auflistung rows. RechneBetrag recomputes net, tax and gross after
 * each such change. ExportToPDF renders currentRechnung through a JSON template into a PDF and
 * calls SetupSummePDF to draw the totals under the item list.
 */
using KostenberechnungWPF.Controls;
using static KostenberechnungWPF.PDF.PDFCreatorSite;
using KostenberechnungWPF.Windows;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using static KostenberechnungWPF.PDF.PDFCreatorSite.PDFElementJson;
using static KostenberechnungWPF.PDF.PDFCreatorSite.PDFVorlageJson;

namespace KostenberechnungWPF.Dashboards
{
    /// <summary>
    /// Interaction logic for Rechnungen.xaml
    /// </summary>
    public partial class Rechnungen : UserControl
    {
        /// <summary>
        /// Holds the most recently built instance. The initializer creates one, and every
        /// constructor run replaces it with itself, so static callers reach whichever control was
        /// constructed last.
        /// </summary>
        public static Rechnungen rechnungen = new Rechnungen();

        /// <summary>
        /// Guards the one-time setup in Rechnungen_IsVisibleChanged, so hiding and showing the
        /// control again neither rebuilds the tables nor reloads the files.
        /// </summary>
        bool Init = false;
        public Rechnungen()
        {
            InitializeComponent();
            rechnungen = this;
            // Setup waits until the control first becomes visible, rather than running in the
            // constructor.
            this.IsVisibleChanged += Rechnungen_IsVisibleChanged;
        }
        /// <summary>
        /// Columns of the item table reAuflis. Pos must stay first, because reAuflis_OnSelectedCell
        /// reads column 0 of the clicked row as the position that the remove button later deletes.
        /// </summary>
        List<Globals.ColumnData> KG1Columns = new List<Globals.ColumnData>() { new Globals.ColumnData("Pos", "Pos", DataGridContentStyle.DataContent_DataGrid_Left), new Globals.ColumnData("Anzahl", "Anzahl", DataGridContentStyle.DataContent_DataGrid_Left), new Globals.ColumnData("ME", "ME", DataGridContentStyle.DataContent_DataGrid_Left), new Globals.ColumnData("Bezeichnung", "Bezeichnung", DataGridContentStyle.DataContent_DataGrid_Left), new Globals.ColumnData("EPreis", "EPreis", DataGridContentStyle.DataContent_DataGrid_Left), new Globals.ColumnData("Gesamt", "Gesamt", DataGridContentStyle.DataContent_DataGrid_Left) };
        /// <summary>
        /// Columns of the stored-invoice table reAlte. ReNr must stay first, because
        /// reAlte_OnSelectedCell reads column 0 as the invoice number it looks up. Its second name,
        /// RENR, is spelled like the RechnungObj property that this lookup compares against.
        /// </summary>
        List<Globals.ColumnData> KG2Columns = new List<Globals.ColumnData>() { new Globals.ColumnData("ReNr", "RENR", DataGridContentStyle.DataContent_DataGrid_Left), new Globals.ColumnData("Firma", "Firma", DataGridContentStyle.DataContent_DataGrid_Left), new Globals.ColumnData("Empfänger", "Empfänger", DataGridContentStyle.DataContent_DataGrid_Left), new Globals.ColumnData("PLZ", "PLZ", DataGridContentStyle.DataContent_DataGrid_Left), new Globals.ColumnData("Ort", "Ort", DataGridContentStyle.DataContent_DataGrid_Left), new Globals.ColumnData("Projekt", "Projekt", DataGridContentStyle.DataContent_DataGrid_Left) };

        private void Rechnungen_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // NewValue is the boxed IsVisible bool, so its string is "True" only when the control
            // becomes visible. Combined with Init, the block runs on the first show only.
            if (e.NewValue.ToString() == "True" && !Init)
            { 
                //Auflistung
                reAuflis.SetupData(null, KG1Columns);
                //Rechnungen
                reAlte.SetupData(null, KG2Columns);
                // This text is for display only. RechneBetrag and SetupSummePDF use the literal
                // factor 0.19m, so changing this text alone changes no amount.
                mwstPerc.Text = "19,00%";

                // Loads the invoices of whatever company the selector shows at first display.
                GetRechnungen(reFirma.GetCurrentItemString());

                Init = true;
            }
        }
        /// <summary>
        /// The invoice being edited, shared by every handler here and reachable statically from
        /// outside. It starts as an empty object until a row is selected. Saving, item removal, the
        /// totals and the PDF export all work on this object.
        /// </summary>
        public static Globals.RechnungObj currentRechnung = new Globals.RechnungObj();
        /// <summary>
        /// Holds only the invoices of the currently selected company and is rebuilt on each
        /// GetRechnungen call. It backs the duplicate-number checks and the row lookup.
        /// </summary>
        List<Globals.RechnungObj> ListeRechnungen = new List<Globals.RechnungObj>();
        private void GetRechnungen(string curFirma)
        {
            // Creates the folder on first use, so the GetFiles call below does not throw on a
            // missing directory.
            if (!Directory.Exists(Globals.MainDir + "/Rechnungen/")) { Directory.CreateDirectory(Globals.MainDir + "/Rechnungen/"); }

            ListeRechnungen = new List<Globals.RechnungObj>();

            // Every file in the folder is parsed, whatever its extension. The company filter
            // applies only after parsing, so each call reads all stored invoices.
            foreach (string n in Directory.GetFiles(Globals.MainDir + "/Rechnungen/"))
            {
                Globals.RechnungObj r = Globals.RechnungObj.Read(n);
                // Skips invoices of other companies, so neither the suggestion lists nor the table
                // receive them.
                if (r.Firma != curFirma) { continue; }

                // Each matching invoice offers its recipient, contact, address, place, postcode,
                // service and project values as suggestions for the corresponding fields.
                reEmpf.SetAutocomplete(r.Empfänger);
                reAnsprech.SetAutocomplete(r.Ansprechpartner);
                reAdre.SetAutocomplete(r.Adresse);
                reOrt.SetAutocomplete(r.Ort);
                rePLZ.SetAutocomplete(r.PLZ);
                reLeis.SetAutocomplete(r.Leistung);
                reProj.SetAutocomplete(r.Projekt);

                ListeRechnungen.Add(r);
            }

            // Replaces the table contents with the filtered list, using the invoice column layout.
            reAlte.SetupData(Globals.RechnungObj.ToJtokenList(ListeRechnungen), KG2Columns);
        }

        private void reRenr_OnTextInput(object sender, CustomTextField.TextInput e)
        {
            // Marks the number field as an error when its text equals the number of any loaded
            // invoice of the current company. The flag is reset first, so it clears as soon as the
            // text stops matching. The save and export handlers refuse to continue while IsError
            // is set.
            string input = reRenr.Text;

            reRenr.IsError = false;
            foreach (Globals.RechnungObj r in ListeRechnungen)
            {
                if (input == r.RENR)
                {
                    reRenr.IsError = true;
                    return;
                }
            }
        }

        private void CustomButton_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Opens the item dialog modally and passes it the next position number: with three
            // items present it receives 4. ShowDialog blocks until the dialog closes.
            RechnungWindow rw = new RechnungWindow();
            rw.SetPos(currentRechnung.Auflistung.Count + 1);
            rw.ShowDialog();
        }

        /// <summary>
        /// Replaces the item table with the given list and refreshes the totals. The totals are
        /// taken from currentRechnung.Auflistung, not from the list passed in, so they agree only
        /// when the caller has put these same items into currentRechnung.
        /// </summary>
        public void SetAuflistung(List<Globals.RechnungAuflistung> auflistung)
        {
            reAuflis.SetupData(Globals.RechnungAuflistung.ToJtokenList(auflistung), KG1Columns);
            RechneBetrag();
        }

        private void save_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Required fields: each empty one silently aborts the save. Leistungszeitraum and
            // Leistung are not checked and may be saved empty. An invoice number flagged by
            // reRenr_OnTextInput also aborts.
            if (reEmpf.IsEmpty) { return; }
            if (reAnsprech.IsEmpty) { return; }
            if (reAdre.IsEmpty) { return; }
            if (reOrt.IsEmpty) { return; }
            if (rePLZ.IsEmpty) { return; }
            if (reRenr.IsEmpty || reRenr.IsError) { return; }
            if (reDat.IsEmpty) { return; }
            if (reProj.IsEmpty) { return; }
            if (reBesch.IsEmpty) { return; }

            // Asks for confirmation when the number already exists in the loaded list. Any answer
            // other than Yes cancels the save.
            if (ListeRechnungen.Find(x => x.RENR == reRenr.Text) != null)
            {
                if (MessageBox.Show("Die Rechnungsnummer " + reRenr.Text + " existiert bereits. Soll die Rechnung dennoch geschrieben werden?"
                    , "Rechnungsnummer existiert bereits", MessageBoxButton.YesNo) != MessageBoxResult.Yes) { return; }
            }

            // Overwrites the fields of the shared currentRechnung in place. Its Auflistung is left
            // untouched, so the saved items are the ones this object already holds.
            currentRechnung.Firma = reFirma.GetCurrentItemString();
            currentRechnung.Empfänger = reEmpf.Text;
            currentRechnung.Ansprechpartner = reAnsprech.Text;
            currentRechnung.Adresse = reAdre.Text;
            currentRechnung.Ort = reOrt.Text;
            currentRechnung.PLZ = rePLZ.Text;
            currentRechnung.RENR = reRenr.Text;
            currentRechnung.Datum = reDat.GetDate;
            currentRechnung.Projekt = reProj.Text;
            currentRechnung.Beschreibung = reBesch.Text;
            currentRechnung.Leistungszeitraum = reLeisZeit.Text;
            currentRechnung.Leistung = reLeis.Text;

            // Writes the invoice, then reloads the company's list from disk so the table and the
            // duplicate checks include it, and finally refreshes the totals.
            Globals.RechnungObj.WriteDown(currentRechnung);
            GetRechnungen(reFirma.GetCurrentItemString());
            RechneBetrag();
        }

        private void reAlte_OnSelectedCell(object sender, CustomTable.SelectedCell e)
        {
            DataGridRow row = e.GridRow;
            // Does nothing when the first column has no content for the clicked row.
            if (reAlte.dataGridList.Columns[0].GetCellContent(row) == null) { return; }
            DataGridCell cella = reAlte.dataGridList.Columns[0].GetCellContent(row).Parent as DataGridCell;
            // Reads the cell text whether the column shows a TextBlock or some other content.
            string itemA = ((cella.Content.GetType() == typeof(TextBlock)) ? ((TextBlock)cella.Content).Text : cella.Content.ToString());

            // Looks the number up in the current company's list. If numbers repeat, the first
            // match wins; if nothing matches, the form is left unchanged.
            Globals.RechnungObj rechnung = ListeRechnungen.Find(x => x.RENR == itemA);
            if (rechnung == null) { return; }
            // currentRechnung now refers to the very object stored in ListeRechnungen, so later
            // changes to it, such as item removal, also change that list entry.
            currentRechnung = rechnung;

            // Maps the stored company code to a selector index through a fixed list of three
            // codes. A code that is not in the list makes IndexOf return -1.
            List<string> firmaList = new List<string>() { "LORSANOR", "RENTATIX", "Beldavik" };
            reFirma.SelectedIndex = firmaList.IndexOf(rechnung.Firma);

            reEmpf.Text = rechnung.Empfänger;
            reAnsprech.Text = rechnung.Ansprechpartner;
            reAdre.Text = rechnung.Adresse;
            reOrt.Text = rechnung.Ort;
            rePLZ.Text = rechnung.PLZ;
            reRenr.Text = rechnung.RENR;
            reDat.DatePicker.SelectedDate = rechnung.Datum;
            reProj.Text = rechnung.Projekt;
            reBesch.Text = rechnung.Beschreibung;
            reLeis.Text = rechnung.Leistung;
            reLeisZeit.Text = rechnung.Leistungszeitraum;

            reAuflis.SetupData(Globals.RechnungAuflistung.ToJtokenList(rechnung.Auflistung), KG1Columns);

            // Clears the selected position, so the remove button does nothing until an item of
            // this invoice is clicked.
            lastPos = "";

            RechneBetrag();
        }

        /// <summary>
        /// Holds the Pos text of the last clicked item row. reAuflis_OnSelectedCell sets it and the
        /// remove button reads it; an empty string means nothing is selected.
        /// </summary>
        private string lastPos = "";


        private void CustomButton_MouseDown_1(object sender, MouseButtonEventArgs e)
        {
            // Does nothing when no item row has been selected.
            if (lastPos == "") { return; }
            // Pos is 1-based, so the list index is one less: selecting "03" removes index 2. A
            // position beyond the current list resets the selection and does nothing else.
            int num = int.Parse(lastPos) - 1;
            if (num >= currentRechnung.Auflistung.Count) { lastPos = ""; return; }
            currentRechnung.Auflistung.RemoveAt(num);

            // Renumbers the remaining items from 1 through Globals.FillupString, passing length 2
            // and the fill "0", so the positions stay contiguous after the removal.
            int curPos = 1;
            foreach (Globals.RechnungAuflistung ra in currentRechnung.Auflistung)
            {
                ra.Pos = Globals.FillupString(curPos.ToString(), 2, "0");
                curPos++;
            }

            // The removal is written to disk at once, whereas form edits persist only when the
            // user saves.
            Globals.RechnungObj.WriteDown(currentRechnung);

            reAuflis.SetupData(Globals.RechnungAuflistung.ToJtokenList(currentRechnung.Auflistung), KG1Columns);
            RechneBetrag();
        }

        private void reAuflis_OnSelectedCell(object sender, CustomTable.SelectedCell e)
        {
            DataGridRow row = e.GridRow;
            if (reAuflis.dataGridList.Columns[0].GetCellContent(row) == null) { return; }
            DataGridCell cella = reAuflis.dataGridList.Columns[0].GetCellContent(row).Parent as DataGridCell;
            string itemA = ((cella.Content.GetType() == typeof(TextBlock)) ? ((TextBlock)cella.Content).Text : cella.Content.ToString());

            // Remembers the Pos cell of the clicked item, for use by the remove button.
            lastPos = itemA;
        }

        /// <summary>
        /// Sums the Gesamt values of all items of currentRechnung, adds 19 percent tax, and writes
        /// net, tax and gross into the summary fields.
        /// </summary>
        private void RechneBetrag()
        {
            decimal betrag = 0;
            foreach (Globals.RechnungAuflistung ra in currentRechnung.Auflistung)
            {
                // Gesamt is stored as formatted text, so its dots are removed before parsing.
                // Under a comma-decimal culture, "1.234,50" becomes "1234,50" and parses as
                // 1234.50. A value that cannot be parsed throws.
                betrag += decimal.Parse(ra.Gesamt.Replace(".", ""));
            }
            // Example: a net of 1000 gives 190 tax and a gross of 1190.
            decimal mwst = betrag * 0.19m;

            reSumNet.Text = Globals.DecimalToMask(betrag, false);
            reSumMwst.Text = Globals.DecimalToMask(mwst, false);
            reSumBru.Text = Globals.DecimalToMask((betrag + mwst), false);

        }

        private void exportPDF_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Applies the same required-field checks as saving. ExportToPDF reads currentRechnung
            // rather than the form, so text changed since the last save or selection does not
            // appear in the PDF.
            if (reEmpf.IsEmpty) { return; }
            if (reAnsprech.IsEmpty) { return; }
            if (reAdre.IsEmpty) { return; }
            if (reOrt.IsEmpty) { return; }
            if (rePLZ.IsEmpty) { return; }
            if (reRenr.IsEmpty || reRenr.IsError) { return; }
            if (reDat.IsEmpty) { return; }
            if (reProj.IsEmpty) { return; }
            if (reBesch.IsEmpty) { return; }

            ExportToPDF();
        }

     
        void ExportToPDF()
        {
            // Serializes the invoice to a JObject so template placeholders can be resolved by
            // property name; for example, "$Projekt" reads json["Projekt"].
            JToken json = JObject.Parse(JsonConvert.SerializeObject(currentRechnung));

            #region JSON vorlage anwenden

            // Looks for a file named Rechnung_Vorlage.json among the template files. If none
            // matches, this default object, which carries only the name, is used.
            PDFVorlageJson chosenVorlage = new PDFVorlageJson();
            chosenVorlage.Name = "Rechnung_Vorlage";
            foreach (string v in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory + @"/PDFResources/PdfVorlagen/"))
            {
                FileInfo f = new FileInfo(v);
                if (f.Name.Replace(".json", "") == chosenVorlage.Name)
                {
                    string output = File.ReadAllText(v);

                    // Deserialization runs through the dispatcher, so it takes place on the
                    // control's UI thread.
                    Dispatcher.Invoke(() =>
                    {
                        chosenVorlage = JsonConvert.DeserializeObject<PDFVorlageJson>(output);
                    });
                }
            }



            // The loading screen stays up while rendering runs and is hidden only after the
            // document is closed.
            Globals.LoadingScreen(true);

            // Height of PDFGridParent on the creator site, used to flip template coordinates,
            // which grow downward from the top, into PDF coordinates, which grow upward from the
            // bottom. With a height of 842, an element at Y 100 that is 20 high gets its bottom
            // edge at 842 - 100 - 20 = 722.
            float one_y = (float)PDF.PDFCreatorSite.pDFCreatorSite.PDFGridParent.Height;

            // Initialize PDF writer
            iText.Kernel.Pdf.PdfWriter writer = new iText.Kernel.Pdf.PdfWriter(System.AppDomain.CurrentDomain.BaseDirectory + "Rechnung-Test.pdf");
            // Initialize PDF document
            iText.Kernel.Pdf.PdfDocument pdf = new iText.Kernel.Pdf.PdfDocument(writer);

            // One page is added up front. The page loop adds each further page only after
            // finishing the previous one, so GetPage(page) always finds the page it draws on.
            pdf.AddNewPage();

            // A single font, built from the resource named by the creator site's OverallFont, is
            // set on the document and on the list and text paragraphs.
            iText.Kernel.Font.PdfFont OverallF = iText.Kernel.Font.PdfFontFactory.CreateFont(Globals.ExtractResource(PDF.PDFCreatorSite.pDFCreatorSite.OverallFont), iText.Kernel.Font.PdfFontFactory.EmbeddingStrategy.PREFER_EMBEDDED);

            if (chosenVorlage.PageSize == "")
            {
                chosenVorlage.PageSize = "A4";
            }
            // The document is always created with PageSize.A4.
            iText.Layout.Document rootElement = new iText.Layout.Document(pdf, iText.Kernel.Geom.PageSize.A4);
            rootElement.SetFont(OverallF);

            // Sorts the elements by page. OrderBy is stable, so elements within a page keep their
            // template order and are added to the canvas in that order.
            var fmAllOrder = chosenVorlage.ListeElements.OrderBy(x => x.Page).ToList();


            // Row height of the item list; each table row moves the vertical offset down by this
            // amount.
            float addToHeight = 13;
            float usedLastMax = 0;
            // The page count is the highest page number used by any element. An empty element list
            // makes Max throw before anything is drawn.
            int pages = chosenVorlage.ListeElements.Max(x => x.Page);
            for (int page = 1; page <= pages; page++)
            {
                iText.Kernel.Pdf.PdfPage page1 = pdf.GetPage(page);
                rootElement.GetPageEffectiveArea(iText.Kernel.Geom.PageSize.A4);

                // Each page gets its own canvas over the A4 effective area, and every element is
                // placed absolutely through SetFixedPosition.
                iText.Layout.Canvas canvas = new iText.Layout.Canvas(new iText.Kernel.Pdf.Canvas.PdfCanvas(page1), rootElement.GetPageEffectiveArea(iText.Kernel.Geom.PageSize.A4));

                foreach (PDFElementJson fm in fmAllOrder)
                {
                    // Each page pass walks the whole sorted list and skips the elements that
                    // belong to other pages.
                    if (fm.Page != page) { continue; }

                    if (fm.EleType == PDFElementType.Image)
                    {
                        // Image data comes from the template's embedded image list, matched by
                        // name and decoded from base64.
                        iText.Layout.Element.Image img = new iText.Layout.Element.Image(iText.IO.Image.ImageDataFactory.Create(System.Convert.FromBase64String(chosenVorlage.ListImagesPDF.Find(x => x.Name == fm.ImgName).B64)));

                        img.SetMarginTop(0);
                        img.SetHeight((float)fm.Size.Y);
                        img.SetWidth((float)fm.Size.X);
                        // The fixed position uses the flipped Y described at one_y, so the image's
                        // top edge sits at the template's Y.
                        img.SetFixedPosition(fm.Page, (float)fm.Position.X, ((one_y - (float)fm.Position.Y) - (float)fm.Size.Y), (float)fm.Size.X);
                        canvas.Add(img);
                    }
                    else
                    {
                        string text = fm.Text;

                        #region Platzhalter ersetzen
                        // A text that starts with $ is replaced entirely by a value. A text that
                        // merely contains $Frist somewhere gets only that token replaced.
                        if (text.StartsWith("$"))
                        {
                            try
                            {
                                if (text == "$Datum"){
                                    // Keeps the part before the first space of the serialized
                                    // date, which drops the time portion.
                                    text = json[text.Replace("$", "")].ToString().Split(' ')[0];
                                }
                                else if (text == "$PLZ $Ort")
                                {
                                    text = json["PLZ"].ToString() + " " + json["Ort"].ToString();
                                }
                                else if (text == "$Firma")
                                {
                                   // Translates the company code into its address text through
                                   // Globals.GetFirmaAdresseFromKürzel.
                                   text = Globals.GetFirmaAdresseFromKürzel(json["Firma"].ToString());
                                }
                                else
                                {
                                    // Any other $Name reads the invoice property Name. If that
                                    // property is missing, json[...] is null and the ToString call
                                    // throws; the catch then logs the message, and the raw
                                    // placeholder text is printed instead.
                                    text = json[text.Replace("$", "")].ToString();
                                }
                            }
                            catch (Exception err) { Console.WriteLine(err.Message); }
                        }
                        else if (text.Contains("$Frist"))
                        {
                            // Replaces $Frist with the result of Globals.GetRechnungDate for the
                            // invoice date and 10, again cut at the first space.
                            text = text.Replace("$Frist", Globals.GetRechnungDate(json["Datum"].ToString(), 10).ToString().Split(' ')[0]);

                        }
                        #endregion


                        #region Liste rendern
                        // A Liste element draws the invoice items as a table: a bordered header
                        // band, a row of column titles, one row per item, a closing rule, and then
                        // the totals block from SetupSummePDF.
                        if (fm.EleType == PDFElementType.Liste)
                        {
                            iText.Layout.Element.Paragraph p = new iText.Layout.Element.Paragraph("");
                            p.SetHeight(addToHeight);
                            p.SetWidth((float)fm.Size.X);
                            p.SetBorderTop(new iText.Layout.Borders.SolidBorder(1));
                            p.SetBorderBottom(new iText.Layout.Borders.SolidBorder(1));
                            p.SetFixedPosition(fm.Page, (float)fm.Position.X, ((one_y - (float)fm.Position.Y) - addToHeight), (float)fm.Size.X);
                            canvas.Add(p);

                            // Vertical offset below the element's top, starting slightly above it
                            // at -2. addInWidth is the running x offset within the current row.
                            double addInHeight = -2;
                            double addInWidth = 0;

                            foreach (Globals.RechnungAuflistung ele in currentRechnung.Auflistung)
                            {
                                JToken jtoken = JObject.Parse(JsonConvert.SerializeObject(ele));
                                bool isLast = currentRechnung.Auflistung.IndexOf(ele) == currentRechnung.Auflistung.Count - 1;

                                // Column titles are drawn only together with the first item. An
                                // invoice without items therefore gets only the band, the closing
                                // rule and the totals.
                                if (currentRechnung.Auflistung.IndexOf(ele) == 0)
                                {
                                    foreach (ListenColumns column in fm.ListColumns)
                                    {
                                        // The EUR column's title is left blank; its cells show the
                                        // literal EUR instead.
                                        iText.Layout.Element.Paragraph pCircle = new iText.Layout.Element.Paragraph(column.Name != "EUR" ? column.Name : "")
                                            .SetTextAlignment(column.align)
                                            .SetFontSize(fm.FontSize);
                                        pCircle.SetFont(OverallF);
                                        pCircle.SetMarginTop(0);
                                        pCircle.SetHeight(25);
                                        pCircle.SetWidth(column.Width);
                                        float addYP = (one_y - (float)fm.Position.Y) - pCircle.GetHeight().GetValue();
                                        addYP -= (float)addInHeight;
                                        float addXP = (float)fm.Position.X; addXP += (float)addInWidth;
                                        float sizeXP = (float)column.Width;
                                        pCircle.SetFixedPosition(fm.Page, addXP, addYP, sizeXP);
                                        // Columns are spaced by their width plus a gap of 5, so
                                        // widths 30 and 40 place the columns at offsets 0 and 35.
                                        addInWidth += column.Width + 5;
                                        canvas.Add(pCircle);
                                    }
                                    // After the title row the offset moves down one row plus 5,
                                    // from -2 to 16.
                                    addInHeight += addToHeight + 5;
                                    addInWidth = 0;
                                }

                                // Cells are emitted in the order of the item's serialized
                                // properties, each matched to the column of the same name. The x
                                // position of a column therefore follows property order rather
                                // than the order of ListColumns, and a column without a matching
                                // property draws nothing and takes no width.
                                foreach (JToken key in jtoken)
                                {
                                    #region set property of values in list
                                    foreach (ListenColumns column in fm.ListColumns)
                                    {
                                        if (key.Path == column.Name)
                                        {
                                            string tText = ((JProperty)key).Value.ToString();
                                            if(column.Name == "EUR") { tText = "EUR"; }

                                            iText.Layout.Element.Paragraph pCircle = new iText.Layout.Element.Paragraph(tText).SetTextAlignment(column.align)
                                                .SetUnderline(fm.Underline ? 1 : 0, -2)
                                                .SetFontSize(fm.FontSize);
                                            // Only the last item row receives the per-column
                                            // lastBold and lastUnderline styling.
                                            if(isLast)
                                            {
                                                if(column.lastBold) { pCircle.SetBold(); }
                                                if (column.lastUnderline) { pCircle.SetUnderline(1, -2); }
                                            }
                                            pCircle.SetFont(OverallF);
                                            pCircle.SetMarginTop(0);
                                            pCircle.SetHeight(25);
                                            pCircle.SetWidth(column.Width);
                                            float addYP = (one_y - (float)fm.Position.Y) - pCircle.GetHeight().GetValue();
                                            addYP -= (float)addInHeight;
                                            float addXP = (float)fm.Position.X; addXP += (float)addInWidth;
                                            float sizeXP = column.Width;
                                            pCircle.SetFixedPosition(fm.Page, addXP, addYP, sizeXP);
                                            addInWidth += column.Width + 5;
                                            canvas.Add(pCircle);
                                        }
                                    }
                                    #endregion
                                }
                                // Each item row advances the offset by 13; with two items it goes
                                // 16, 29, 42.
                                addInHeight += addToHeight;
                                addInWidth = 0;
                            }

                            // Pulls the closing rule up by 6, so in the two-item example 42
                            // becomes 36.
                            addInHeight -= 6;

                            //Underline ende
                            iText.Layout.Element.Paragraph pCircleU = new iText.Layout.Element.Paragraph("");
                            // The closing rule is an empty paragraph whose bottom border forms the
                            // line.
                            pCircleU.SetFont(OverallF);
                            pCircleU.SetMarginTop(0);
                            pCircleU.SetHeight(25);
                            // This second SetHeight replaces the 25 set just before, so the rule's
                            // box is one row, 13, high.
                            pCircleU.SetHeight(addToHeight);
                            pCircleU.SetWidth((float)fm.Size.X);
                            pCircleU.SetBorderBottom(new iText.Layout.Borders.SolidBorder(1));
                            float addYPU = (one_y - (float)fm.Position.Y) - pCircleU.GetHeight().GetValue();
                            addYPU -= (float)addInHeight;
                            float addXPU = (float)fm.Position.X; addXPU += (float)addInWidth;
                            pCircleU.SetFixedPosition(fm.Page, addXPU, addYPU, (float)fm.Size.X);
                            canvas.Add(pCircleU);


                            // Draws the totals below the closing rule, starting from the same
                            // offset.
                            usedLastMax = (float)SetupSummePDF(canvas, addInHeight, fm, addToHeight);

                            if (usedLastMax > (float)fm.Size.Y) { usedLastMax = ((one_y - (float)fm.Position.Y) - (float)fm.Size.Y) + (usedLastMax - (float)fm.Size.Y); }
                            else { usedLastMax = 0; }
                        }
                        #endregion
                        else
                        {
                            // Plain text element: its fill, colour, boldness and underline come
                            // from the template, and the paragraph is fixed to the element's box.
                            iText.Layout.Element.Paragraph pCircle = new iText.Layout.Element.Paragraph(text).SetTextAlignment(fm.align)
                                .SetUnderline(fm.Underline ? 1 : 0, -2)
                                .SetFontSize(fm.FontSize);
                            pCircle.SetFont(OverallF);
                            // No background is applied when the colour's string is #00FFFFFF,
                            // which in WPF's ARGB notation has zero alpha.
                            if (fm.BackgroundColor.ToString() != "#00FFFFFF")
                            {
                                pCircle.SetBackgroundColor(new iText.Kernel.Colors.DeviceRgb(System.Drawing.Color.FromArgb(fm.BackgroundColor.A, fm.BackgroundColor.R, fm.BackgroundColor.G, fm.BackgroundColor.B)));
                            }
                            pCircle.SetFontColor(new iText.Kernel.Colors.DeviceRgb(System.Drawing.Color.FromArgb(fm.TextColor.A, fm.TextColor.R, fm.TextColor.G, fm.TextColor.B)));
                            if (fm.Bold) { pCircle.SetBold(); }
                            pCircle.SetMarginTop(0);
                            pCircle.SetHeight((float)fm.Size.Y);
                            pCircle.SetWidth((float)fm.Size.X);
                            float addXP = (float)fm.Position.X;
                            float addYP = one_y - (float)fm.Position.Y - (float)fm.Size.Y;
                            float sizeXP = (float)fm.Size.X;
                            pCircle.SetFixedPosition(fm.Page, addXP, addYP, sizeXP);
                            canvas.Add(pCircle);
                        }
                    }
                }

                canvas.Close();
                // No page is added after the last one, so the document has as many pages as the
                // highest element page number.
                if (page == pages) { break; }
                pdf.AddNewPage();
            }

            // Closing the layout document and the PDF completes Rechnung-Test.pdf in the
            // application base directory.
            rootElement.Close();
            pdf.Close();
            Globals.LoadingScreen(false);

            #endregion 
        }



        /// <summary>
        /// Draws three summary rows under the item list: net, tax and gross. It returns the offset
        /// of the last row. h is the offset below fm's top where the list ended, and distanceLines
        /// is the row height. fm.ListColumns must hold at least seven entries, because indices 0 to
        /// 6 supply widths. With h 36 and row height 13, the rows sit at 49, 62 and 80, and 80 is
        /// returned.
        /// </summary>
        public double SetupSummePDF(iText.Layout.Canvas canvas, double h, PDFElementJson fm, float distanceLines)
        {
            h += distanceLines;
            float one_y = (float)PDF.PDFCreatorSite.pDFCreatorSite.PDFGridParent.Height;

            #region Summenwerte Berechnen
            // Recomputes the same totals as RechneBetrag from currentRechnung, so the PDF does not
            // depend on the on-screen summary fields.
            decimal betrag = 0;
            foreach (Globals.RechnungAuflistung ra in currentRechnung.Auflistung)
            {
                betrag += decimal.Parse(ra.Gesamt.Replace(".", ""));
            }
            decimal mwst = betrag * 0.19m;

            string betragString = Globals.DecimalToMask(betrag, false);
            string mwstString = Globals.DecimalToMask(mwst, false);
            string sumString = Globals.DecimalToMask(betrag + mwst, false);

            #endregion
            //SUMMEN
            double add = 0;

            // Each row places a label at column 0, a second label after columns 0 to 2, EUR after
            // column 3, and the right-aligned amount after columns 4 and 5, using column 6's
            // width. Every step adds the column width plus 5.
            iText.Layout.Element.Paragraph pSumme = new iText.Layout.Element.Paragraph("Summe").SetTextAlignment(iText.Layout.Properties.TextAlignment.LEFT).SetUnderline(fm.Underline ? 1 : 0, -2).SetFontSize(fm.FontSize);
            pSumme.SetMarginTop(0);
            pSumme.SetHeight(25); pSumme.SetWidth(fm.ListColumns[0].Width + 20);
            // Every row takes its Y from pSumme's height of 25 and the current h, so changing
            // pSumme's height moves all the rows.
            float addYP1 = (one_y - (float)fm.Position.Y) - pSumme.GetHeight().GetValue();
            addYP1 -= (float)h;
            float addXP1 = (float)fm.Position.X; addXP1 += (float)add;
            float sizeXP1 = fm.ListColumns[0].Width + 20;
            pSumme.SetFixedPosition(fm.Page, addXP1, addYP1, sizeXP1);
            add += fm.ListColumns[0].Width + 5;
            add += fm.ListColumns[1].Width + 5;
            add += fm.ListColumns[2].Width + 5;
            canvas.Add(pSumme);

            iText.Layout.Element.Paragraph pNetto = new iText.Layout.Element.Paragraph("netto").SetTextAlignment(iText.Layout.Properties.TextAlignment.LEFT).SetUnderline(fm.Underline ? 1 : 0, -2).SetFontSize(fm.FontSize);
            pNetto.SetMarginTop(0);
            pNetto.SetHeight(25); pNetto.SetWidth(fm.ListColumns[3].Width + 20);
            addYP1 = (one_y - (float)fm.Position.Y) - pSumme.GetHeight().GetValue();
            addYP1 -= (float)h;
            addXP1 = (float)fm.Position.X; addXP1 += (float)add;
            sizeXP1 = fm.ListColumns[3].Width + 20;
            pNetto.SetFixedPosition(fm.Page, addXP1, addYP1, sizeXP1);
            add += fm.ListColumns[3].Width + 5;
            canvas.Add(pNetto);

            iText.Layout.Element.Paragraph pNettoEur = new iText.Layout.Element.Paragraph("EUR").SetTextAlignment(iText.Layout.Properties.TextAlignment.LEFT).SetUnderline(fm.Underline ? 1 : 0, -2).SetFontSize(fm.FontSize);
            pNettoEur.SetMarginTop(0);
            pNettoEur.SetHeight(25); pNettoEur.SetWidth(fm.ListColumns[0].Width + 20);
            addYP1 = (one_y - (float)fm.Position.Y) - pSumme.GetHeight().GetValue();
            addYP1 -= (float)h;
            addXP1 = (float)fm.Position.X; addXP1 += (float)add;
            sizeXP1 = fm.ListColumns[3].Width + 20;
            pNettoEur.SetFixedPosition(fm.Page, addXP1, addYP1, sizeXP1);
            add += fm.ListColumns[4].Width + 5;
            add += fm.ListColumns[5].Width + 5;
            canvas.Add(pNettoEur);

            iText.Layout.Element.Paragraph pNettoV = new iText.Layout.Element.Paragraph(betragString).SetTextAlignment(iText.Layout.Properties.TextAlignment.RIGHT).SetUnderline(fm.Underline ? 1 : 0, -2).SetFontSize(fm.FontSize);
            pNettoV.SetMarginTop(0);
            pNettoV.SetHeight(25); pNettoV.SetWidth(fm.ListColumns[6].Width);
            addYP1 = (one_y - (float)fm.Position.Y) - pSumme.GetHeight().GetValue();
            addYP1 -= (float)h;
            addXP1 = (float)fm.Position.X; addXP1 += (float)add;
            sizeXP1 = fm.ListColumns[6].Width;
            pNettoV.SetFixedPosition(fm.Page, addXP1, addYP1, sizeXP1);
            canvas.Add(pNettoV);
            // Resets the x offset before the tax row.
            add = 0;

            //MwSt.
            h += distanceLines;

            // The tax row sits one row height below the net row.
            iText.Layout.Element.Paragraph pMwst = new iText.Layout.Element.Paragraph("Mehrwertsteuer").SetTextAlignment(iText.Layout.Properties.TextAlignment.LEFT).SetUnderline(fm.Underline ? 1 : 0, -2).SetFontSize(fm.FontSize);
            pMwst.SetMarginTop(0);
            pMwst.SetHeight(25); pMwst.SetWidth(fm.ListColumns[0].Width + 80);
            float addYPx = (one_y - (float)fm.Position.Y) - pSumme.GetHeight().GetValue();
            addYPx -= (float)h;
            float addXPx = (float)fm.Position.X; addXPx += (float)add;
            float sizeXPx = fm.ListColumns[0].Width + 80;
            pMwst.SetFixedPosition(fm.Page, addXPx, addYPx, sizeXPx);
            add += fm.ListColumns[0].Width + 5;
            add += fm.ListColumns[1].Width + 5;
            add += fm.ListColumns[2].Width + 5;
            canvas.Add(pMwst);

            // The rate text is fixed and matches the 0.19m factor used above.
            iText.Layout.Element.Paragraph pMwstPerc = new iText.Layout.Element.Paragraph("19,00%").SetTextAlignment(iText.Layout.Properties.TextAlignment.RIGHT).SetUnderline(fm.Underline ? 1 : 0, -2).SetFontSize(fm.FontSize);
            pMwstPerc.SetMarginTop(0);
            pMwstPerc.SetHeight(25); pMwstPerc.SetWidth(fm.ListColumns[3].Width);
            addYPx = (one_y - (float)fm.Position.Y) - pSumme.GetHeight().GetValue();
            addYPx -= (float)h;
            addXPx = (float)fm.Position.X; addXPx += (float)add;
            sizeXPx = fm.ListColumns[3].Width;
            pMwstPerc.SetFixedPosition(fm.Page, addXPx, addYPx, sizeXPx);
            add += fm.ListColumns[3].Width + 5;
            canvas.Add(pMwstPerc);

            iText.Layout.Element.Paragraph pMwstEur = new iText.Layout.Element.Paragraph("EUR").SetTextAlignment(iText.Layout.Properties.TextAlignment.LEFT).SetUnderline(fm.Underline ? 1 : 0, -2).SetFontSize(fm.FontSize);
            pMwstEur.SetMarginTop(0);
            pMwstEur.SetHeight(25); pMwstEur.SetWidth(fm.ListColumns[0].Width + 20);
            addYPx = (one_y - (float)fm.Position.Y) - pSumme.GetHeight().GetValue();
            addYPx -= (float)h;
            addXPx = (float)fm.Position.X; addXPx += (float)add;
            sizeXPx = fm.ListColumns[3].Width + 20;
            pMwstEur.SetFixedPosition(fm.Page, addXPx, addYPx, sizeXPx);
            add += fm.ListColumns[4].Width + 5;
            add += fm.ListColumns[5].Width + 5;
            canvas.Add(pMwstEur);

            iText.Layout.Element.Paragraph pMwstV = new iText.Layout.Element.Paragraph(mwstString).SetTextAlignment(iText.Layout.Properties.TextAlignment.RIGHT).SetUnderline(fm.Underline ? 1 : 0, -2).SetFontSize(fm.FontSize);
            pMwstV.SetMarginTop(0);
            pMwstV.SetHeight(25); pMwstV.SetWidth(fm.ListColumns[6].Width);
            addYPx = (one_y - (float)fm.Position.Y) - pSumme.GetHeight().GetValue();
            addYPx -= (float)h;
            addXPx = (float)fm.Position.X; addXPx += (float)add;
            sizeXPx = fm.ListColumns[6].Width;
            pMwstV.SetFixedPosition(fm.Page, addXPx, addYPx, sizeXPx);
            canvas.Add(pMwstV);

            iText.Layout.Element.Paragraph pCircleU2 = new iText.Layout.Element.Paragraph("");
            pCircleU2.SetHeight(distanceLines); pCircleU2.SetWidth((float)fm.Size.X);  pCircleU2.SetBorderBottom(new iText.Layout.Borders.SolidBorder(1));
            float addYPU2 = (one_y - (float)fm.Position.Y) - pSumme.GetHeight().GetValue();
            // The thin rule with a border width of 1 sits 10 above the tax row's offset; the gross
            // row gets a rule with a border width of 2 instead.
            addYPU2 -= (float)h - 10;
            float addXPU2 = (float)fm.Position.X;
            float sizeXPU2 = (float)fm.Size.X;
            pCircleU2.SetFixedPosition(fm.Page, addXPU2, addYPU2, sizeXPU2);
            canvas.Add(pCircleU2);

            add = 0;

            //SUMMEN
            h += distanceLines + 5;

            // Adds 5 extra space before the gross row, moving the offset from 62 to 80. The gross
            // row repeats the net row's layout in bold.
            iText.Layout.Element.Paragraph pSummeB = new iText.Layout.Element.Paragraph("Summe").SetBold().SetTextAlignment(iText.Layout.Properties.TextAlignment.LEFT).SetUnderline(fm.Underline ? 1 : 0, -2).SetFontSize(fm.FontSize);
            pSummeB.SetMarginTop(0);
            pSummeB.SetHeight(25); pSummeB.SetWidth(fm.ListColumns[0].Width + 20);
            float addYP = (one_y - (float)fm.Position.Y) - pSumme.GetHeight().GetValue();
            addYP -= (float)h;
            float addXP = (float)fm.Position.X; addXP += (float)add;
            float sizeXP = fm.ListColumns[0].Width + 20;
            pSummeB.SetFixedPosition(fm.Page, addXP, addYP, sizeXP);
            add += fm.ListColumns[0].Width + 5;
            add += fm.ListColumns[1].Width + 5;
            add += fm.ListColumns[2].Width + 5;
            canvas.Add(pSummeB);

            iText.Layout.Element.Paragraph pNettoB = new iText.Layout.Element.Paragraph("brutto").SetBold().SetTextAlignment(iText.Layout.Properties.TextAlignment.LEFT).SetUnderline(fm.Underline ? 1 : 0, -2).SetFontSize(fm.FontSize);
            pNettoB.SetMarginTop(0);
            pNettoB.SetHeight(25); pNettoB.SetWidth(fm.ListColumns[3].Width + 20);
            addYP1 = (one_y - (float)fm.Position.Y) - pSumme.GetHeight().GetValue();
            addYP1 -= (float)h;
            addXP1 = (float)fm.Position.X; addXP1 += (float)add;
            sizeXP1 = fm.ListColumns[3].Width + 20;
            pNettoB.SetFixedPosition(fm.Page, addXP1, addYP1, sizeXP1);
            add += fm.ListColumns[3].Width + 5;
            canvas.Add(pNettoB);

            iText.Layout.Element.Paragraph pNettoEurB = new iText.Layout.Element.Paragraph("EUR").SetBold().SetTextAlignment(iText.Layout.Properties.TextAlignment.LEFT).SetUnderline(fm.Underline ? 1 : 0, -2).SetFontSize(fm.FontSize);
            pNettoEurB.SetMarginTop(0);
            pNettoEurB.SetHeight(25); pNettoEurB.SetWidth(fm.ListColumns[0].Width + 20);
            addYP1 = (one_y - (float)fm.Position.Y) - pSumme.GetHeight().GetValue();
            addYP1 -= (float)h;
            addXP1 = (float)fm.Position.X; addXP1 += (float)add;
            sizeXP1 = fm.ListColumns[3].Width + 20;
            pNettoEurB.SetFixedPosition(fm.Page, addXP1, addYP1, sizeXP1);
            add += fm.ListColumns[4].Width + 5;
            add += fm.ListColumns[5].Width + 5;
            canvas.Add(pNettoEurB);

            iText.Layout.Element.Paragraph pNettoVB = new iText.Layout.Element.Paragraph(sumString).SetBold().SetTextAlignment(iText.Layout.Properties.TextAlignment.RIGHT).SetUnderline(fm.Underline ? 1 : 0, -2).SetFontSize(fm.FontSize);
            pNettoVB.SetMarginTop(0);
            pNettoVB.SetHeight(25); pNettoVB.SetWidth(fm.ListColumns[6].Width);
            addYP1 = (one_y - (float)fm.Position.Y) - pSumme.GetHeight().GetValue();
            addYP1 -= (float)h;
            addXP1 = (float)fm.Position.X; addXP1 += (float)add;
            sizeXP1 = fm.ListColumns[6].Width;
            pNettoVB.SetFixedPosition(fm.Page, addXP1, addYP1, sizeXP1);
            canvas.Add(pNettoVB);

            iText.Layout.Element.Paragraph pCircleU3 = new iText.Layout.Element.Paragraph("");
            pCircleU3.SetHeight(distanceLines); pCircleU3.SetWidth((float)fm.Size.X); pCircleU3.SetBorderBottom(new iText.Layout.Borders.SolidBorder(2));
            float addYPU3 = (one_y - (float)fm.Position.Y) - pSumme.GetHeight().GetValue();
            addYPU3 -= (float)h - 10;
            float addXPU3 = (float)fm.Position.X;
            float sizeXPU3 = (float)fm.Size.X;
            pCircleU3.SetFixedPosition(fm.Page, addXPU3, addYPU3, sizeXPU3);
            canvas.Add(pCircleU3);

            // Returns the offset of the gross row, which the caller compares with fm.Size.Y.
            return h;
        }

        private void reFirma_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Ignores selection changes while the control is hidden or before it is initialized,
            // so setting the selector during loading does not trigger a directory scan.
            if (this.Visibility != Visibility.Visible || !this.IsInitialized) { return; }
            string curFirma = reFirma.GetCurrentItemString();
            // Reloads the table and the suggestions for the newly chosen company.
            GetRechnungen(curFirma);
        }
    }
}
