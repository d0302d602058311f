/*
 * Exports time-tracking records as a PDF built from a JSON layout template, with one page for each
 * ticked employee. The caller fills the window through SetUserData; choosing a project, and
 * optionally an activity, rebuilds the employee checkboxes, and each tick or untick adds or
 * removes that employee in listToExport. Choosing a template enables the export button. Confirming
 * the save dialog runs createPDF, which places the template's text elements and a day-by-day table
 * for one month on each page. Inside createPDF, SelectedProjekt, SelectedTätigkeit and the shared
 * serialized object decide which records are counted and what replaces each template variable.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using KostenberechnungWPF.Controls;
using static KostenberechnungWPF.Dashboards.Zeiterfassung;
using KostenberechnungWPF.PDF;
using System.Threading;
using Microsoft.Win32;
using iText.Layout.Element;
using iText.Kernel.Pdf.Canvas;
using iText.Kernel.Pdf;
using iText.Layout.Borders;
using Newtonsoft.Json;
using iText.Kernel.Colors;
using iText.Kernel.Font;
using static KostenberechnungWPF.PDF.PDFCreatorSite;
using static KostenberechnungWPF.PDF.PDFCreatorSite.PDFElementJson;

namespace KostenberechnungWPF.Windows
{
    public partial class ExportZeiterfassung : Window
    {
        //==================================================
        //Variablendeklaration
        //==================================================
        #region Variabledeklaration
        /// <summary>
        /// Ausgewählte Vorlage des NutzerS
        /// </summary>
        private PDFCreatorSite.PDFVorlage chosenVorlage;
        /// <summary>
        /// Ausgewählte Vorlage als Json
        /// </summary>
        private PDFCreatorSite.PDFVorlageJson chosenVorlageJson;
        /// <summary>
        /// Zum Export ausgewählte Personen
        /// </summary>
        public List<UserData> listToExport = new List<UserData>();
        /// <summary>
        /// Ausgewählte Daten des NutzerS
        /// </summary>
        private List<UserData> listeUserdata = new List<UserData>();
  
        /// <summary>
        /// Liste an bereits abgefragten Tätigkeitsdaten
        /// </summary>
        private List<string> Tätigkeit = new List<string>() { "" };
        /// <summary>
        /// Liste an bereits abgefragten Projektdaten
        /// </summary>
        private List<string> Projekt = new List<string>() { "" };
        /// <summary>
        /// Vorhandene Vorlagen des NutzerS als List
        /// </summary>
        public List<PDFCreatorSite.PDFVorlage> Vorlagen = new List<PDFCreatorSite.PDFVorlage>();

        /// <summary>
        /// Derzeit ausgewähltes Projekt als String
        /// </summary>
        public string SelectedProjekt = "";
        /// <summary>
        /// Derzeit ausgewählte Tätigkeit als String
        /// </summary>
        public string SelectedTätigkeit = "";

        /// <summary>
        /// Vorlage als JSON Format
        /// </summary>
        private JObject serialized = new JObject();
        /// <summary>
        /// Instanz der PDFCreatorSite
        /// </summary>
        private KostenberechnungWPF.PDF.PDFCreatorSite pdfCreator = new KostenberechnungWPF.PDF.PDFCreatorSite();
        #endregion
        //==================================================
        /// <summary>
        /// Hiermit wird alles direkt geladen
        /// </summary>
        public ExportZeiterfassung()
        {
            // The XAML controls must exist before ReadinPDFVorlagen, because it fills the
            // xVorlagen combobox.
            InitializeComponent();
            ReadinPDFVorlagen();
        }
        /// <summary>
        /// Beziehe die Auswahl an Vorlagen bevor der Export stattfindet
        /// </summary>
        public void ReadinPDFVorlagen()
        {
            //if directory doesnt exist, create directory
            if (!System.IO.Directory.Exists(System.AppDomain.CurrentDomain.BaseDirectory + "/PDFResources/PdfVorlagen/"))
            {
                // Creating the folder on first run lets the Directory.GetFiles call below succeed
                // when no template exists yet.
                System.IO.Directory.CreateDirectory(System.AppDomain.CurrentDomain.BaseDirectory + "/PDFResources/PdfVorlagen/");
            }
            // Only the dropdown is cleared here; the Vorlagen list keeps any entries it already
            // holds.
            xVorlagen.Items.Clear();
            //foreach file in dir
            foreach (string f in System.IO.Directory.GetFiles(System.AppDomain.CurrentDomain.BaseDirectory + "/PDFResources/PdfVorlagen/"))
            {
                //add value to the dropdown list & to the local list
                PDFCreatorSite.PDFVorlage PDVV = new PDFCreatorSite.PDFVorlage();
                // Only the name is stored, because createPDF reads the template file later by
                // matching this name. Replace removes every ".json" in the name, so "Monat.json"
                // becomes "Monat".
                PDVV.Name = new System.IO.FileInfo(f).Name.Replace(".json", "");
                Vorlagen.Add(PDVV);
                // The dropdown holds plain strings; xVorlagen_SelectionChanged maps the chosen
                // string back to its entry in Vorlagen by name.
                xVorlagen.Items.Add(PDVV.Name);
            }
            //create directory for images if it doesnt exist
            if (!System.IO.Directory.Exists(System.AppDomain.CurrentDomain.BaseDirectory + "/PDFResources/PdfVorlagen/Images"))
            {
                // The images folder is a subfolder, so GetFiles on the template folder lists only
                // files and never offers it as a template.
                System.IO.Directory.CreateDirectory(System.AppDomain.CurrentDomain.BaseDirectory + "/PDFResources/PdfVorlagen/Images");
            }

            // Globals.ListImagesPDF is shared state, so it is emptied and refilled from the images
            // folder on each call.
            Globals.ListImagesPDF.Clear();
            //load all images
            foreach (string f in System.IO.Directory.GetFiles(System.AppDomain.CurrentDomain.BaseDirectory + "/PDFResources/PdfVorlagen/Images"))
            {
                // Each image file is recorded under its file name with extension and its full
                // path.
                Globals.ImagesPDF imagesPDF = new Globals.ImagesPDF();
                imagesPDF.Name = new System.IO.FileInfo(f).Name;
                imagesPDF.Pfad = f;
                Globals.ListImagesPDF.Add(imagesPDF);
            }
        }

        //==================================================
        /// <summary>
        /// Funktion eingestellt auf mitgegebene Menge an UserDaten und Monatswert
        /// </summary>        
        public void SetUserData(List<UserData> data, string Monat)
        {
            // The list is kept by reference, and all later lookups and the export read from it.
            // The project combobox gets each distinct project name once.
            listeUserdata = data;
            foreach (UserData u in listeUserdata)
            {
                foreach (UserData.ArbeitsZeit zeit in u.listeArbeitszeit)
                {
                    // Projekt starts with an empty entry, so records with an empty project name
                    // never appear in the combobox. Already known names are skipped, so a repeated
                    // call only appends new projects.
                    if (!Projekt.Contains(zeit.Projekt))
                    {
                        Projekt.Add(zeit.Projekt);
                        cbxProjekt.Items.Add(zeit.Projekt);
                    }
                }
            }
            // Only the label shows the month text; createPDF takes the month from the records
            // themselves.
            monatsname.Text = "Monat " + Monat;
        }
        //==================================================
        /// <summary>
        /// Zurücksetzen der to-Export Liste und des StackPanels
        /// </summary>
        private void ResetUsers()
        {
            // Clearing the export list together with the checkboxes keeps the two in step, so no
            // employee stays selected without a visible checkbox.
            listToExport.Clear();
            parentStack.Children.Clear();
            checkAll.IsChecked = false;
        }
        #region Userdata_to_Checkbox
        ///=============================================
        /// <summary>
        /// Nutzer anhand der mitgegbenen Projektdaten erhalten.
        /// </summary>
        /// <param name="proj"> Projektdaten </param>
        public void GetUserWithProject(string proj)
        {
            // Picking a project drops any activity filter, so createPDF counts every activity of
            // the project until an activity is chosen.
            SelectedProjekt = proj;
            SelectedTätigkeit = "";
            // Both the combobox and its lookup list are emptied, so the activity choices always
            // belong to the current project only.
            cbxTätigkeit.Items.Clear();
            Tätigkeit.Clear();
            foreach (UserData u in listeUserdata)
            {
                // An employee gets a checkbox if at least one of their records belongs to the
                // project.
                if (u.listeArbeitszeit.Find(x => x.Projekt == proj) != null)
                {
                    CustomCheckbox userControl = new CustomCheckbox();
                    // The label "vorname name" is also the key that Cbx_OnCheckedChanged uses to
                    // find the employee again.
                    userControl.Text = u.vorname + " " + u.name;
                    userControl.IsChecked = false;
                    // Ticking this box is the only way this employee enters listToExport.
                    userControl.OnCheckedChanged += Cbx_OnCheckedChanged;
                    parentStack.Children.Add(userControl);

                    foreach (UserData.ArbeitsZeit zeit in u.listeArbeitszeit)
                    {
                        // Only activities from records of this project are collected, each one
                        // once.
                        if (!Tätigkeit.Contains(zeit.Taetigkeit) && zeit.Projekt == proj)
                        {
                            Tätigkeit.Add(zeit.Taetigkeit);
                            cbxTätigkeit.Items.Add(zeit.Taetigkeit);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Nutzer anhand der mitgegbenen Projekt/Tätigkeitsdaten erhalten.
        /// </summary>
        /// <param name="proj"> Projektdaten </param>
        /// <param name="tät"> Tätigkeitsdaten </param>
        public void GetUserWithProjectTätigkeit(string proj, string tät)
        {
           // Unlike GetUserWithProject, this does not clear the panel itself;
           // cbxTätigkeit_SelectionChanged calls ResetUsers first.
           SelectedProjekt = proj; SelectedTätigkeit = tät;
            foreach (UserData u in listeUserdata)
            {
                // Only employees with a record that matches both the project and the activity get
                // a checkbox.
                if (u.listeArbeitszeit.Find(x => (x.Projekt == proj && x.Taetigkeit == tät)) != null)
                {
                    CustomCheckbox userControl = new CustomCheckbox();
                    userControl.Text = u.vorname + " " + u.name;
                    userControl.IsChecked = false;
                    userControl.OnCheckedChanged += Cbx_OnCheckedChanged;
                    parentStack.Children.Add(userControl);
                }
            }
        }
        #endregion
        //==================================================
        /// <summary>
        /// Ereignismethode bei Veränderung der Checkbox und Bindung an Nutzerdaten
        /// </summary>
        /// <param name="sender"> Auszulösendes Objekt.. </param>
        /// <param name="e"> Statuswechsel der Checkbox. </param>
        private void Cbx_OnCheckedChanged(object sender, KostenberechnungWPF.Controls.CustomCheckbox.Checked e)
        {
            CustomCheckbox checks = (CustomCheckbox)sender;
            // The employee is found again by the checkbox text. List.Find returns the first match,
            // so two employees with the same full name both resolve to the first one.
            UserData tempUser = listeUserdata.Find(x => x.vorname + " " + x.name == checks.Text);
            if (tempUser != null)
            {
                if (e.IsChecked == true)
                {
                    // listToExport keeps the order in which boxes were ticked, and createPDF
                    // writes the pages in that order.
                    listToExport.Add(tempUser);
                }
                else
                {
                    // List.Remove removes only the first occurrence of this employee.
                    listToExport.Remove(tempUser);
                }
            }
        }
        //==================================================
        /// <summary>
        /// Ereignismethode bei Auswahlveränderung an der Projektcombobox
        /// </summary>
        /// <param name="sender"> Auszulösendes Objekt.. </param>
        /// <param name="e"> Veränderung an der Auswahl. </param>
        private void cbxProjekt_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The old project's checkboxes and selections are dropped first, so nothing selected
            // under the previous project is exported.
            ResetUsers();

            // SelectedIndex is -1 when the selection is cleared, and SelectedItem would then be
            // null.
            if (cbxProjekt.SelectedIndex < 0)
                return;
            cbxTätigkeit.Items.Clear();
            // The activity filter can only be used once a project is chosen.
            cbxTätigkeit.IsEnabled = true;
            cbxTätigkeit.Opacity = 1;
            string projekt = cbxProjekt.SelectedItem.ToString();
            foreach (UserData u in listeUserdata)
            {
                foreach (UserData.ArbeitsZeit zeit in u.listeArbeitszeit)
                {
                    if (zeit.Projekt != projekt)
                        continue;
                    // Items.Contains keeps each activity in the list once.
                    if(!cbxTätigkeit.Items.Contains(zeit.Taetigkeit))
                      cbxTätigkeit.Items.Add(zeit.Taetigkeit);
                }
            }
            // GetUserWithProject rebuilds the activity list and the employee checkboxes, and
            // resets SelectedTätigkeit, so changing the project also clears the activity filter.
            GetUserWithProject(projekt);
        }
        //==================================================
        /// <summary>
        /// Ereignismethode bei Veränderung der Master-Checkbox (setzt die anderen Boxen auf Grundlage derer)
        /// </summary>
        /// <param name="sender"> Auszulösendes Objekt.. </param>
        /// <param name="e"> Statuswechsel der Checkbox. </param>
        private void CustomCheckbox_OnCheckedChanged(object sender, KostenberechnungWPF.Controls.CustomCheckbox.Checked e)
        {
            // The cast below assumes the panel holds only CustomCheckbox controls, which are the
            // only kind GetUserWithProject and GetUserWithProjectTätigkeit add.
            if (parentStack.Children.Count > 0)
            {
                foreach (var item in parentStack.Children)
                {
                    ((CustomCheckbox)item).IsChecked = e.IsChecked;
                }
            }
        }
        //==================================================
        /// <summary>
        /// Ereignismethode bei Auswahlveränderung an der Tätigkeitscombobox
        /// </summary>
        /// <param name="sender"> Auszulösendes Objekt.. </param>
        /// <param name="e"> Veränderung an der Auswahl. </param>
        private void cbxTätigkeit_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Any previous selection is discarded. If either combobox has no selection, the panel
            // stays empty.
            ResetUsers();
            if (cbxTätigkeit.SelectedIndex < 0)
                return;
            if (cbxProjekt.SelectedIndex < 0)
                return;
            // The checkboxes are rebuilt using both the project and the activity as filters.
            GetUserWithProjectTätigkeit(cbxProjekt.SelectedItem.ToString(), cbxTätigkeit.SelectedItem.ToString());
        }
        //==================================================
        /// <summary>
        /// Ereignismethode bei Auswahlveränderung an der Vorlagencombobox
        /// </summary>
        /// <param name="sender"> Auszulösendes Objekt.. </param>
        /// <param name="e"> Veränderung an der Auswahl. </param>
        private void xVorlagen_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The selected string is mapped back to its Vorlagen entry by name. If no entry
            // matches, nothing changes.
            PDFCreatorSite.PDFVorlage selectedMasterCB = Vorlagen.Find(x => x.Name == xVorlagen.SelectedItem.ToString());

            if (selectedMasterCB == null)
                return;
            chosenVorlage = selectedMasterCB;
            // The export button becomes usable only after a template has been chosen, which gives
            // createPDF a non-null chosenVorlage.
            ExportButton.IsEnabled = true;
            ExportButton.Opacity = 1;
        }
        //==================================================
        private void ExportButton_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // With no employee ticked, no dialog opens and nothing is exported.
            if (listToExport.Count == 0)
                return;
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.Filter = "PDF (*.pdf)|*.pdf"; // Filter files by extension
            dlg.DefaultExt = ".pdf"; // Default file extension            
            // FileOk fires only when the user confirms a file name, so cancelling the dialog
            // creates no PDF.
            dlg.FileOk += new CancelEventHandler(Dialog_FileOk);
            dlg.ShowDialog();
        }
        //==================================================
        /// <summary>
        /// Ereignismethode bei Erfolg solcher Abfrage und Übergabe des Dateinames für den PDFPfad
        /// </summary>
        /// <param name="sender"> Auszulösendes Objekt.. </param>
        /// <param name="e"> Statusobjekt für PDF. </param>
        private void Dialog_FileOk(object sender, CancelEventArgs e)
        {
            // The chosen path is copied into a local, so the lambda below can use it after the
            // dialog has closed.
            SaveFileDialog dialog = ((SaveFileDialog)sender);
            string filename = ((SaveFileDialog)sender).FileName;

            // The loading screen is shown before the export is queued, and it is hidden again
            // after the window closes.
            Globals.LoadingScreen(true, 0, 0, "", 0, 0);
            // Queuing createPDF from a separate thread lets this handler return and the dialog
            // close first. The PDF work itself still runs on the UI thread through
            // Dispatcher.Invoke.
            Thread myNewThread = new Thread(() =>
            {
                Thread.Sleep(10);
                Dispatcher.Invoke(new System.Action(() =>
                {
                    createPDF(filename);
                    // The window closes after createPDF returns, even when createPDF has caught an
                    // exception.
                    Close();
                    Globals.LoadingScreen(false, 0, 0, "", 0, 0);
                }));
            });
            myNewThread.Start();
        }
        #region CYRIBEX_Feature

        //==================================================
        /// <summary>
        /// Exportieren des PDF Files anhand derer Progress-Daten
        /// </summary>
        public void createPDF(string filename)
        {
            //Einmaliges Erhalten der analog genutzten Variablen (später aber als JSON vordefiniert, da nur alle eines Monats enthalten sind).
            float pdfWidth = (float)pdfCreator.PDFGridParent.Width;
            // The height of the template designer's grid flips the y axis. Template positions
            // count down from the top, while PDF coordinates count up from the bottom.
            float pdfHeight = (float)pdfCreator.PDFGridParent.Height;
            //Beziehen des RechnungsExcelObjects und Übergeben der eingegebenen Daten
            KostenberechnungWPF.Globals.StaticRechnungsObjct = new Globals.RechnungsExcelWriteObject();
            Globals.StaticRechnungsObjct.ZeiterfassungProjekt = SelectedProjekt;
            Globals.RechnungsExcelWriteObject temp = Globals.StaticRechnungsObjct;
            // The month and year come from the first record of the first ticked employee. "MMMM"
            // gives the full month name in the current culture.
            temp.ZeiterfassungMonat = DateTime.Parse(listToExport[0].listeArbeitszeit[0].ArbeitsZeitBeginn).ToString("MMMM");
            temp.ZeiterfassungJahr = DateTime.Parse(listToExport[0].listeArbeitszeit[0].ArbeitsZeitBeginn).Year.ToString();
            temp.ZeiterfassungMonatJahr = temp.ZeiterfassungMonat + " " + temp.ZeiterfassungJahr;

            int year = DateTime.Parse(listToExport[0].listeArbeitszeit[0].ArbeitsZeitBeginn).Year;
            int month = DateTime.Parse(listToExport[0].listeArbeitszeit[0].ArbeitsZeitBeginn).Month;
            // The table has one row for each day of this month, for every employee. For example, a
            // month with 30 days gives 30 day rows plus one header row.
            int days = DateTime.DaysInMonth(DateTime.Parse(listToExport[0].listeArbeitszeit[0].ArbeitsZeitBeginn).Year, month);
            // The object's properties become the JSON keys that template variables name. The
            // totals are added to this same object after each table is drawn.
            serialized = JObject.Parse(JsonConvert.SerializeObject(Globals.StaticRechnungsObjct));
            //Deklaration von: Schriftart, Vorlagenordner und Zielpfad
            string fontdestination = "arial.ttf";
            string directory = System.AppDomain.CurrentDomain.BaseDirectory + "/PDFResources/PdfVorlagen/";

            //Suche der ausgewählten Vorlage
            foreach (string f in System.IO.Directory.GetFiles(directory))
            {
                // The template file is found by comparing its name, without ".json", with the
                // chosen template's name.
                if (new System.IO.FileInfo(f).Name.Replace(".json", "") != chosenVorlage.Name)
                    continue;
                string tempString = System.IO.File.ReadAllText(f);
                // createPDF already runs on the UI thread here, so Dispatcher.Invoke runs the
                // deserialization at once and in order.
                this.Dispatcher.Invoke(new System.Action(() =>
                {
                    chosenVorlageJson = JsonConvert.DeserializeObject<KostenberechnungWPF.PDF.PDFCreatorSite.PDFVorlageJson>(tempString);
                }));

                // Only the first file with a matching name is read.
                break;
            }

            // PdfWriter opens the target file for writing, and the closing calls below release it.
            PdfDocument pdfTemp = new PdfDocument(new PdfWriter(filename));
            try
            {
                // Ein neues Dokument wird initalisiert indem eine neue Seite hinzugefügt wird.
                pdfTemp.AddNewPage();
                //Erhält das Font
                PdfFont Isbandfont = PdfFontFactory.CreateFont(Globals.ExtractResource(fontdestination), PdfFontFactory.EmbeddingStrategy.PREFER_EMBEDDED);

                //Document Objekt teilt sich zunächst die Seitengröße mit, im Anschluss wird über das Ereignis der Seitenabfrage hinweg das Objekt eingefügt.
                iText.Layout.Document doc = new iText.Layout.Document(pdfTemp, iText.Kernel.Geom.PageSize.A4);

                doc.SetFont(Isbandfont);

                // OrderBy keeps the file order of elements on the same page, which sets the
                // drawing order. The time table comes first, so the totals it sets are this
                // employee's when a text element uses them.
                List<PDFElementJson> elementsByPage = chosenVorlageJson.ListeElements.OrderBy(x => x.Variable != "ZeiterfassungProjektTabelle").ThenBy(x => x.Page).ToList();
                int countPages = chosenVorlageJson.ListeElements.Max(x => x.Page);
                // Page numbers start at 1, and cur_page matches the employee's position in
                // listToExport.
                int cur_page = 1;
                foreach (UserData userData in listToExport)
                {
                    // Each employee draws on their own page, which was added earlier by
                    // AddNewPage.
                    PdfPage pageTofernst = pdfTemp.GetPage(cur_page);
                    
                    iText.Kernel.Geom.Rectangle pageer = doc.GetPageEffectiveArea(iText.Kernel.Geom.PageSize.A4);
                    // A new canvas is opened for each page, and every element is placed on it at a
                    // fixed position.
                    iText.Layout.Canvas canvasse = new iText.Layout.Canvas(new PdfCanvas(pageTofernst), doc.GetPageEffectiveArea(iText.Kernel.Geom.PageSize.A4));
                    foreach (PDFCreatorSite.PDFElementJson element in elementsByPage)
                    {
                        string text = element.Text;
                        // Variables are replaced only for element types other than Checkbox,
                        // TabelleV2 and Liste. An element with an empty Variable keeps its text
                        // unchanged.
                        if (element.Variable.Length > 0 && element.EleType != PDFElementType.Checkbox && element.EleType != PDFElementType.TabelleV2 && element.EleType != PDFElementType.Liste)
                        {
                            // The value is looked up in serialized under the element's own
                            // variable name.
                            string valueVariable = serialized[element.Variable].ToString();
                            if (element.Variable == "ZeiterfassungPerson")
                            {
                                // The person variable is filled from the employee of this page,
                                // not from serialized. "$ZeiterfassungPerson" becomes "vorname
                                // name".
                                text = text.Replace("$" + element.Variable, userData.vorname + " " + userData.name);
                            }
                            else
                            {
                                // Only "$" followed by the element's own variable is replaced. Any
                                // other "$" text in the same element stays as written.
                                text = text.Replace("$" + element.Variable, valueVariable);
                            }
                        }

                        // Every element, including the table element, is drawn as a paragraph with
                        // its text before any table cells.
                        Paragraph p = new Paragraph(text)
                                    .SetTextAlignment(element.align)
                                    .SetUnderline((element.Underline == false ? 0 : 1), -2)
                                    .SetFontSize(element.FontSize);
                        p.SetFont(Isbandfont);

                        if (element.Bold)
                        {
                            p.SetBold();
                        }
                        p.SetMarginTop(0);

                        p.SetHeight((float)element.Size.Y);
                        p.SetWidth((float)element.Size.X);

                        float xPos = (float)(element.Position.X);
                        // Example: with pdfHeight 842, Position.Y 100 and Size.Y 50, the
                        // paragraph's bottom edge is at 692.
                        float yPos = pdfHeight - (float)element.Position.Y - (float)element.Size.Y;
                        float WidthPos = (float)element.Size.X;

                        p.SetFixedPosition(element.Page, xPos, yPos, WidthPos);

                        // Text elements on a page are drawn in the order set by elementsByPage.
                        canvasse.Add(p);
                        if (element.Variable == "ZeiterfassungProjektTabelle")
                        {
                            // HeightRunner offsets each row downward from the table's top. It
                            // starts at 1 and grows by one row height (20) per row.
                            double HeightRunner = 1;
                            double WidthRunner = 0;

                            // The sum restarts for each table element and each employee. It
                            // collects the daily hours after the break deductions.
                            decimal totalhours = 0.0m;

                            // Row 0 is the header. Rows 1 to days are the days of the month, so
                            // the loop bound is inclusive.
                            for (int i = 0; i <= days; i++)
                            {
                                bool backColorWork = false;
                                if (i > 0)
                                {
                                    DateTime temp02 = DateTime.Parse(RestrainDate(i, month, year));
                                    // "Sa." and "So." both start with "S", so weekend rows are
                                    // shaded.
                                    if (ÜbersetzeTabelle(temp02).StartsWith("S"))
                                        backColorWork = true;
                                }

                                // The value is summed in seconds, and only inside the "Von"
                                // column.
                                decimal currenthours = 0.0m;
                                // "Bis" and "Stunden Pro Tag ohne Pause" read calculated and
                                // currenthours as set by "Von" earlier in the same row. They show
                                // values only if "Von" comes before them in ListColumns.
                                bool calculated = false;
                                foreach (PDFCreatorSite.PDFElementJson.ListenColumns column in element.ListColumns)
                                {
                                    // By default the cell shows the column name, which is what row
                                    // 0 keeps as its header.
                                    Paragraph til = new Paragraph(column.Name)
                                        .SetTextAlignment(column.align)
                                        .SetUnderline((element.Underline == false ? 0 : 1), -2)
                                        .SetFontSize(element.FontSize);
                                    if (i == 0)
                                    {
                                        til.SetBold();
                                    }
                                    else
                                    {
                                        // The row's date is built as "dd.MM.yyyy" and parsed back.
                                        // Records are then matched by looking for this text inside
                                        // ArbeitsZeitBeginn.
                                        DateTime tagDatum = DateTime.Parse(RestrainDate(i, month, year));
                                        switch (column.Name)
                                        {
                                            case "Datum":
                                                til = new Paragraph(tagDatum.ToString("dd.MM.yyyy")).SetTextAlignment(column.align)
                                                    .SetUnderline((element.Underline == false ? 0 : 1), -2)
                                                    .SetFontSize(element.FontSize);
                                                break;
                                            case "Tag":
                                                til = new Paragraph(ÜbersetzeTabelle(tagDatum)).SetTextAlignment(column.align)
                                                    .SetUnderline((element.Underline == false ? 0 : 1), -2)
                                                    .SetFontSize(element.FontSize);
                                                break;
                                            case "Von":
                                                // This first check looks at records of the day from
                                                // any project. The project and activity filters are
                                                // applied inside the loop.
                                                if (userData.listeArbeitszeit.Find(x => x.ArbeitsZeitBeginn.Contains(tagDatum.ToString("dd.MM.yyyy"))) != null)
                                                {
                                                    foreach (UserData.ArbeitsZeit zeitraum in userData.listeArbeitszeit.FindAll(x => x.ArbeitsZeitBeginn.Contains(tagDatum.ToString("dd.MM.yyyy"))).ToList())
                                                    {
                                                        if (zeitraum.Projekt != SelectedProjekt)
                                                            continue;
                                                        if (SelectedTätigkeit.Length > 0)
                                                        {
                                                            if (SelectedTätigkeit == zeitraum.Taetigkeit && zeitraum.Projekt == SelectedProjekt)
                                                            {
                                                                // Duration is measured from ProjektBeginn to
                                                                // ProjektEnde. A span from 08:00 to 12:30 adds 16200
                                                                // seconds.
                                                                TimeSpan SpanCalc = DateTime.Parse(zeitraum.ProjektEnde) - DateTime.Parse(zeitraum.ProjektBeginn);
                                                                currenthours += decimal.Parse(SpanCalc.TotalSeconds.ToString());
                                                            }
                                                        }
                                                        else
                                                        {
                                                            TimeSpan SpanCalc = DateTime.Parse(zeitraum.ProjektEnde) - DateTime.Parse(zeitraum.ProjektBeginn);
                                                            currenthours += decimal.Parse(SpanCalc.TotalSeconds.ToString());
                                                        }
                                                        // calculated becomes true for any record of the
                                                        // selected project on that day that also matches the
                                                        // activity filter, if one is set.
                                                        if (SelectedTätigkeit.Length == 0 || SelectedTätigkeit == zeitraum.Taetigkeit)
                                                            calculated = true;
                                                    }

                                                    // The start time comes from the first record of that
                                                    // day in the list that matches the selected project
                                                    // and activity. Removing
                                                    // the "dd.MM.yyyy" text leaves only the time part of
                                                    // the stored value.
                                                    string startTime = userData.listeArbeitszeit.Find(x => x.ArbeitsZeitBeginn.Contains(tagDatum.ToString("dd.MM.yyyy")) && x.Projekt == SelectedProjekt && (SelectedTätigkeit.Length == 0 || x.Taetigkeit == SelectedTätigkeit))?.ArbeitsZeitBeginn.Replace(tagDatum.ToString("dd.MM.yyyy"), "");
                                                    // A day that has records, but none for the selected
                                                    // project and activity, gets an empty start cell.
                                                    if (calculated)
                                                    {
                                                        til = new Paragraph(startTime).SetTextAlignment(column.align)
                                                            .SetUnderline((element.Underline == false ? 0 : 1), -2)
                                                            .SetFontSize(element.FontSize);
                                                    }
                                                    else
                                                    {
                                                        til = new Paragraph("").SetTextAlignment(column.align)
                                                            .SetUnderline((element.Underline == false ? 0 : 1), -2)
                                                            .SetFontSize(element.FontSize);
                                                    }
                                                }
                                                else
                                                {
                                                    // A day with no record at all gets an empty cell.
                                                    til = new Paragraph("").SetTextAlignment(column.align)
                                                        .SetUnderline((element.Underline == false ? 0 : 1), -2)
                                                        .SetFontSize(element.FontSize);
                                                }

                                                break;
                                            case "Bis":
                                                // Without a matching record found in "Von", the end
                                                // time stays empty.
                                                if (!calculated)
                                                {
                                                    til = new Paragraph("").SetTextAlignment(column.align)
                                                        .SetUnderline((element.Underline == false ? 0 : 1), -2)
                                                        .SetFontSize(element.FontSize);
                                                    break;
                                                }
                                                if (userData.listeArbeitszeit.Find(x => x.ArbeitsZeitBeginn.Contains(tagDatum.ToString("dd.MM.yyyy"))) != null)
                                                {
                                                    // The end time is taken from the last record of the
                                                    // day that matches the selected project and activity.
                                                    string endTime = userData.listeArbeitszeit.FindLast(x => x.ArbeitsZeitBeginn.Contains(tagDatum.ToString("dd.MM.yyyy")) && x.Projekt == SelectedProjekt && (SelectedTätigkeit.Length == 0 || x.Taetigkeit == SelectedTätigkeit)).ArbeitsZeitEnde.Replace(tagDatum.ToString("dd.MM.yyyy"), "");
                                                    // Because calculated is true, a record matching this
                                                    // predicate exists, so FindLast finds one here.
                                                    til = new Paragraph(endTime).SetTextAlignment(column.align)
                                                        .SetUnderline((element.Underline == false ? 0 : 1), -2)
                                                        .SetFontSize(element.FontSize);
                                                }
                                                else
                                                {
                                                    til = new Paragraph("").SetTextAlignment(column.align)
                                                        .SetUnderline((element.Underline == false ? 0 : 1), -2)
                                                        .SetFontSize(element.FontSize);
                                                }
                                                break;
                                            case "Stunden Pro Tag ohne Pause":
                                                // No matching record means no hours, and nothing is
                                                // added to totalhours for that day.
                                                if (!calculated)
                                                {
                                                    til = new Paragraph("").SetTextAlignment(column.align)
                                                        .SetUnderline((element.Underline == false ? 0 : 1), -2)
                                                        .SetFontSize(element.FontSize);
                                                    break;
                                                }

                                                if (userData.listeArbeitszeit.Find(x => x.ArbeitsZeitBeginn.Contains(tagDatum.ToString("dd.MM.yyyy"))) != null)
                                                {
                                                    // Seconds become hours. For example, 34200 seconds
                                                    // is 9.5 hours.
                                                    decimal CalcUserData = currenthours / 3600.0m;
                                                    // The break deductions build on each other. 9.5
                                                    // hours becomes 9.0 and then 8.75, while 8.75 hours
                                                    // becomes 8.25 and stops there because 8.25 is below
                                                    // 8.5. 6.0 hours becomes 5.5.
                                                    if (CalcUserData >= 6)
                                                        CalcUserData -= (decimal)0.5;

                                                    if (CalcUserData >= (decimal)8.5)
                                                        CalcUserData -= (decimal)0.25;
                                                    // The total adds the unrounded value, so the
                                                    // rounding below affects only the cell's text.
                                                    totalhours += CalcUserData;

                                                    // decimal Math.Round with two digits rounds halves
                                                    // to even by default, so 8.125 shows as 8.12.
                                                    CalcUserData = Math.Round(CalcUserData, 2);
                                                    til = new Paragraph(CalcUserData.ToString()).SetTextAlignment(column.align)
                                                        .SetUnderline((element.Underline == false ? 0 : 1), -2)
                                                        .SetFontSize(element.FontSize);
                                                }
                                                else
                                                {
                                                    til = new Paragraph("").SetTextAlignment(column.align)
                                                        .SetUnderline((element.Underline == false ? 0 : 1), -2)
                                                        .SetFontSize(element.FontSize);
                                                }
                                                break;
                                            case "Tätigkeit":
                                                // If no record of the day matches, the cell stays
                                                // empty.
                                                string projektString = "";
                                                if (userData.listeArbeitszeit.Find(x => x.ArbeitsZeitBeginn.Contains(tagDatum.ToString("dd.MM.yyyy"))) != null)
                                                {
                                                    foreach (UserData.ArbeitsZeit zeitraum in userData.listeArbeitszeit.FindAll(x => x.ArbeitsZeitBeginn.Contains(tagDatum.ToString("dd.MM.yyyy"))).ToList())
                                                    {
                                                        if (zeitraum.Projekt != SelectedProjekt)
                                                            continue;
                                                        if (SelectedTätigkeit.Length > 0)
                                                        {
                                                            if (SelectedTätigkeit != zeitraum.Taetigkeit)
                                                                continue;
                                                            // The text is overwritten for each matching record,
                                                            // so the cell shows the last matching activity of
                                                            // the day, cut by Globals.CutstringByInt with limit
                                                            // 40.
                                                            projektString = Globals.CutstringByInt(zeitraum.Taetigkeit, 40);
                                                        }
                                                        else
                                                        {
                                                            projektString = Globals.CutstringByInt(zeitraum.Taetigkeit, 40);
                                                        }
                                                    }

                                                    til = new Paragraph(projektString).SetTextAlignment(column.align)
                                                        .SetUnderline((element.Underline == false ? 0 : 1), -2)
                                                        .SetFontSize(element.FontSize);
                                                }
                                                else
                                                {
                                                    til = new Paragraph("").SetTextAlignment(column.align)
                                                        .SetUnderline((element.Underline == false ? 0 : 1), -2)
                                                        .SetFontSize(element.FontSize);
                                                }
                                                break;
                                        }
                                    }
                                    // The shading applies to every cell of a weekend row. The
                                    // header row is never shaded because backColorWork stays false
                                    // for row 0.
                                    if (backColorWork)
                                        til.SetBackgroundColor(iText.Kernel.Colors.Color.ConvertRgbToCmyk(new DeviceRgb(228, 228, 228)));
                                    til.SetBorder(new SolidBorder(0.2f));
                                    til.SetPaddingLeft(3);
                                    til.SetFont(Isbandfont);
                                    til.SetMarginTop(0);
                                    // A fixed height of 20 matches the HeightRunner step, so the
                                    // rows stack without gaps or overlap.
                                    til.SetHeight(20);
                                    // Cells advance by column.Width - 5, the same amount as
                                    // WidthRunner. With widths 100 and 60, the second cell starts
                                    // 95 to the right of the first.
                                    til.SetWidth(column.Width - 5);

                                    // Example: with pdfHeight 842 and Position.Y 100, row 0 sits
                                    // at 842 - 100 - 20 - 1 = 721, and row 1 at 701.
                                    float cellY = pdfHeight - (float)element.Position.Y - til.GetHeight().GetValue();
                                    cellY = cellY - (float)HeightRunner;
                                    float cellX = (float)element.Position.X;
                                    cellX = cellX + (float)WidthRunner;

                                    float widthh = column.Width - 8;

                                    // Table cells use the employee's page number, cur_page.
                                    til.SetFixedPosition(cur_page, cellX, cellY, widthh);
                                    WidthRunner += column.Width - 5;

                                    canvasse.Add(til);
                                }
                                // The next row moves down 20, and the column offset returns to the
                                // table's left edge.
                                HeightRunner += 20;
                                WidthRunner = 0;
                            }
                            // The totals go into serialized once the table has been drawn. The
                            // table is drawn before every other element, so a text element that
                            // uses ZeiterfassungStdGesamt or ZeiterfassungATGesamt shows this
                            // employee's value.
                            serialized["ZeiterfassungStdGesamt"] = Math.Round(totalhours, 2);
                            // The second total is the hour total divided by 8. For example, 164
                            // hours gives 20.5.
                            serialized["ZeiterfassungATGesamt"] = Math.Round(totalhours / 8.0m, 2);
                        }
                    }

                    // The canvas is closed before moving on, so its content is finished on this
                    // page.
                    canvasse.Close();
                    ++cur_page;
                    // A new page is added only if another employee follows, so the document has no
                    // blank page at the end. Three employees give pages 1 to 3.
                    if (cur_page <= listToExport.Count)
                    {
                        pdfTemp.AddNewPage();
                    }
                }

                doc.Close();
                pdfTemp.Close();

            }
            catch (Exception e)
            {               
                // On failure the PDF is still closed, which releases the target file. The error is
                // only written to the console, and the caller closes the window anyway.
                pdfTemp.Close();
                System.Console.WriteLine(e.Message);
            }

        }
        public string RestrainDate(int day, int mon, int ye)
        {
            // Builds the "dd.MM.yyyy" text that createPDF both parses and searches for inside
            // record times.
            string returner = "";
            // Day and month get a leading zero below 10, so day 7 of month 3 gives "07.03."
            // followed by the year.
            if (day < 10)
            {
                returner += "0" + day.ToString() + ".";
            }
            else
                returner += day.ToString() + ".";
            if (mon < 10)
            {
                returner += "0" + mon.ToString() + ".";
            }
            else
                returner += mon.ToString() + ".";
            // The year is appended as an unpadded number.
            returner += ye;
            return returner;
        }
        public string ÜbersetzeTabelle(DateTime input)
        {
            // All seven weekdays are handled below, so the empty default is never returned for a
            // valid DateTime.
            string output = "";
            switch (input.DayOfWeek)
            {
                case DayOfWeek.Monday:
                    output = "Mo.";
                    break;
                case DayOfWeek.Tuesday:
                    output = "Di.";
                    break;
                case DayOfWeek.Wednesday:
                    output = "Mi.";
                    break;
                case DayOfWeek.Thursday:
                    output = "Do.";
                    break;
                case DayOfWeek.Friday:
                    output = "Fr.";
                    break;
                case DayOfWeek.Saturday:
                    output = "Sa.";
                    break;
                case DayOfWeek.Sunday:
                    output = "So.";
                    break;
            }
            return output;
        }
        #endregion
    }

}
