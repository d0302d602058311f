/*
 * Runs a WPF panel for producing barcode cards for the people on a project and for managing blanko
 * cards. Projects are loaded once, the first time the control becomes visible. Selecting a project
 * (by click or through SetProject) stores it in lastClicked, which the member query, the
 * blanko-card query and the PDF export all read. Multi-selecting in the firm tree fills ToGenerate
 * and mirrors it into Tree_Generate; the export then writes one template-based page per entry. The
 * export starts a thread, waits for a one-shot file dialog event, writes and opens the PDF, and
 * toggles the loading screen around the whole sequence.
 */
using RenbeZa.norviRia;
using GenCode128;
using iText.IO.Font;
using iText.IO.Image;
using iText.Kernel.Geom;
using iText.Kernel.Pdf;
using iText.Kernel.Pdf.Canvas;
using iText.Kernel.Font;
using iText.Layout.Element;
using iText.Layout;
using KostenberechnungWPF.Controls;
using static KostenberechnungWPF.PDF.PDFCreatorSite;
using KostenberechnungWPF.Windows;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Canvas = iText.Layout.Canvas;
using Image = iText.Layout.Element.Image;

namespace KostenberechnungWPF.Dashboards
{
    /// <summary>
    /// Interaction logic for Barcodes.xaml
    /// </summary>
    public partial class Barcodes : UserControl
    {
        /// <summary>
        /// Each constructor run assigns this field, so it ends up referring to the most recently
        /// created control, not necessarily the one made by this initializer.
        /// </summary>
        public static Barcodes barcodes = new Barcodes();
        /// <summary>
        /// Guards HoleProjekte so it runs only on the first time the control becomes visible; a
        /// second run would subscribe the tree handlers again and every tree click would then be
        /// handled twice.
        /// </summary>
        private bool Init = false;
        /// <summary>
        /// Column layout for tblAllBlanco. It is passed to SetupData in the constructor and is used
        /// for every later SetData call on that table.
        /// </summary>
        List<Globals.ColumnData> KGColumns = new List<Globals.ColumnData>()
        {
            new Globals.ColumnData("Name", "Name", DataGridContentStyle.DataContent_DataGrid_Left, 80, true, false),
            new Globals.ColumnData("Vorname", "Vorname", DataGridContentStyle.DataContent_DataGrid_NoTextWrap, 80, true, false),
            new Globals.ColumnData("Firma", "Firma", DataGridContentStyle.DataContent_DataGrid_Left, 0, true, false),
            new Globals.ColumnData("Projekt", "Projekt", DataGridContentStyle.DataContent_DataGrid_Left, 0, true, false)
        };
        public Barcodes()
        {
            InitializeComponent();

            barcodes = this;
            this.IsVisibleChanged += Barcodes_IsVisibleChanged;
            blankoChx.OnCheckedChanged += BlankoChx_OnCheckedChanged;
            fieldSuche.OnTextInput += FieldSuche_OnTextInput;
            // The blanko table starts empty and is filled only when GetBlancoKarten runs, which
            // happens after one of the two blanko checkboxes changes.
            tblAllBlanco.SetupData(null, KGColumns, false);

            cbxBlancoAll.OnCheckedChanged += CbxBlancoAll_OnCheckedChanged;
            cbxBlancoProj.OnCheckedChanged += CbxBlancoProj_OnCheckedChanged;
        }        

        /// <summary>
        /// This handler and CbxBlancoAll_OnCheckedChanged make the two boxes behave like a radio
        /// pair: checking one clears the other, and clearing one checks the other. The blanko list
        /// is then reloaded for the mode that results.
        /// </summary>
        private void CbxBlancoProj_OnCheckedChanged(object sender, CustomCheckbox.Checked e)
        {
            if (e.IsChecked)
            {
                if (cbxBlancoAll.IsChecked)
                {
                    cbxBlancoAll.IsChecked = false;
                }
            }
            else
            {
                if (!cbxBlancoAll.IsChecked)
                {
                    cbxBlancoAll.IsChecked = true;
                }
            }
            GetBlancoKarten();
        }

        private void CbxBlancoAll_OnCheckedChanged(object sender, CustomCheckbox.Checked e)
        {
            if (e.IsChecked)
            {
                if (cbxBlancoProj.IsChecked)
                {
                    cbxBlancoProj.IsChecked = false;
                }
            }
            else
            {
                if (!cbxBlancoProj.IsChecked)
                {
                    cbxBlancoProj.IsChecked = true;
                }
            }
            GetBlancoKarten();
        }

        /// <summary>
        /// Reloads the blanko-card table. An empty search string selects cards of all projects;
        /// with the project box checked, the current project's database id is passed instead
        /// (PrjDBId 1234 gives "1234"). Nothing is loaded until a project has been selected, even
        /// in "all" mode.
        /// </summary>
        private void GetBlancoKarten()
        {
            if (lastClicked == null)
            {
                return;
            }            
            string suche = "";
            if (cbxBlancoProj.IsChecked)
            {
                suche = lastClicked.PrjDBId.ToString();
            }
            List<JObject> list = DatabaseHandler.GetBlankoCards(suche);
            tblAllBlanco.SetData(list, true);
        }

        /// <summary>
        /// The blanko checkbox decides whether zFktLoadProjectMember adds its extra blanko-card
        /// union, so the member tree has to be rebuilt.
        /// </summary>
        private void BlankoChx_OnCheckedChanged(object sender, CustomCheckbox.Checked e)
        {
            GetAllProjectMember();
        }

        /// <summary>
        /// Maps each project name (Vorhaben) to its ID_AufGw. If several rows share a name, the
        /// first id wins and no further item is created for that name.
        /// </summary>
        Dictionary<string, int> dictProjekt = new Dictionary<string, int>();

        /// <summary>
        /// Replaced as a whole on each multi-selection in the firm tree; SetBarcodePDF generates
        /// one page per entry, in this order.
        /// </summary>
        List<CustomTreeView.TreePart> ToGenerate = new List<CustomTreeView.TreePart>();

        private void FieldSuche_OnTextInput(object sender, CustomTextField.TextInput e)
        {
            // The text is lowercased here because GetAllProjectMember compares it against
            // lowercased person and firm names.
            GetAllProjectMember(fieldSuche.Text.ToLower());
        }

        private void Barcodes_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (DesignerProperties.GetIsInDesignMode(this))
            {
                return;
            }
            // NewValue holds a boxed bool, so its text form is "True" when the control becomes
            // visible.
            if (e.NewValue.ToString() == "True" && Init == false)
            {
                HoleProjekte();
                Init = true;
            }
        }

        /// <summary>
        /// The selected project. It stays null until a project item is clicked or SetProject is
        /// called, and the member load, the blanko load and the export all return early while it is
        /// null.
        /// </summary>
        CustomProjectItem lastClicked;

        /// <summary>
        /// Sets the project from outside without changing the Selected flags of the items in
        /// ProjektStack, then rebuilds the member tree.
        /// </summary>
        public void SetProject(CustomProjectItem i)
        {
            lastClicked = i;
            GetAllProjectMember();
        }

        private void HoleProjekte()
        {
            

            // Lists every project. For non-admin users whose firm id is not 30000000, the appended
            // join and where clause keep only projects linked to that user's firm through
            // tblFirmaAufGw.
            string query = @"SELECT ID_AufGw, Vorhaben from tblAuftrGwerk
                            LEFT join tblAuftr on Auftr_ID = ID_Auftr
                            ";

            if (DatabaseHandler.ActualUser.IsAdmin == false
                    && DatabaseHandler.ActualUser.idfirma != 30000000)
            {
                query += $@"
							left join tblFirmaAufGw on ID_AufGw  = AufGw_ID
							where tblFirmaAufGw.Firma_ID = {DatabaseHandler.ActualUser.idfirma}";
            }

            DataTable dt = DatabaseHandler.sqlClass.zFktGetDataFromSQL(query);
            foreach (DataRow dr in dt.Rows)
            {
                // Project rows whose name is already in dictProjekt are skipped, so each name
                // yields one clickable item.
                if (dictProjekt.ContainsKey(dr["Vorhaben"].ToString()) == false)
                {
                    dictProjekt.Add(dr["Vorhaben"].ToString(), int.Parse(dr["ID_AufGw"].ToString()));
                    CustomProjectItem item = new CustomProjectItem();
                    item.ProjektBez = dr["Vorhaben"].ToString();
                    item.ProjektName = dr["Vorhaben"].ToString();
                    item.PrjDBId = int.Parse(dr["ID_AufGw"].ToString());
                    item.MouseEnter += Item_MouseEnter;
                    item.MouseLeave += Item_MouseLeave;
                    item.MouseDown += Item_MouseDown;

                    ProjektStack.Children.Add(item);
                }
            }
            // The tree handlers are subscribed here rather than in the constructor, so the Init
            // guard keeps them to a single subscription.
            Tree_Generate.OnTreeClicked += Tree_Generate_OnTreeClicked;
            Tree_firmen.OnTreeClickedMulti += Tree_firmen_OnTreeClickedMulti;
        }

        /// <summary>
        /// Toggles the clicked item and deselects all others. lastClicked is set even when the
        /// click deselects the item, so the members of that project are still reloaded. The
        /// transfer button is disabled because the reload empties Tree_Generate.
        /// </summary>
        private void Item_MouseDown(object sender, MouseButtonEventArgs e)
        {
            CustomProjectItem item = (CustomProjectItem)sender;
            item.Selected = !item.Selected;
            lastClicked = item;
            foreach (CustomProjectItem subitem in ProjektStack.Children)
            {
                if (subitem != item)
                {
                    subitem.Selected = false;
                }
            }
            GetAllProjectMember();
            btnBlankoTransfer.SetEnabled = false;
        }

    

        /// <summary>
        /// Collects the barcode entries behind a multi-selection. A selected firm node contributes
        /// its children, and a selected person contributes itself. Entries are deduplicated by ID,
        /// and entries with an empty barcode are skipped. type carries the BlankoCard text, so
        /// transfer stays enabled only when no collected entry is "False" (or, for a directly
        /// selected person, empty). For example, a firm whose two members are both "True" enables
        /// it, but adding one "False" person disables it.
        /// </summary>
        private void Tree_firmen_OnTreeClickedMulti(object sender, CustomTreeView.ClickedTreePartMulti e)
        {
            bool enableTransfer = true;
            List<CustomTreeView.TreePart> TreePartTogenerate = new List<CustomTreeView.TreePart>();
            foreach (CustomTreeView.TreePart part in e.SelectedTree)
            {
                if (part.Childs.Count > 0)
                {                    
                    foreach (CustomTreeView.TreePart ch in part.Childs)
                    {
                        if (TreePartTogenerate.Find(x => x.ID == ch.ID) == null && ch.barcode.Length >= 1)
                        {
                            if (ch.type == "False")
                            {
                                enableTransfer = false;
                            }
                            TreePartTogenerate.Add(ch);
                        }
                    }
                }
                else if(part.barcode.Length >= 1)
                {
                    if (TreePartTogenerate.Find(x => x.ID == part.ID) == null)
                    {
                        if (part.type == "False" || part.type == "")
                        {
                            enableTransfer = false;
                        }

                        TreePartTogenerate.Add(part);
                    }
                }                    
            }
            // With nothing collected there is nothing to transfer, so the button stays disabled.
            if (TreePartTogenerate.Count == 0)
            {
                enableTransfer = false;
            }
            btnBlankoTransfer.SetEnabled = enableTransfer;
            // The export reads ToGenerate, while the blanko transfer reads
            // Tree_Generate.ListTreeParts; both are filled from the same list here.
            ToGenerate = TreePartTogenerate;
            Tree_Generate.SetupTreeView(TreePartTogenerate, false);
        }

        /// <summary>
        /// Previews the clicked entry's barcode. Source and label are cleared first, then the entry
        /// is rendered through GetBarcodeFromPerso, which returns null for barcodes of the wrong
        /// length.
        /// </summary>
        private void Tree_Generate_OnTreeClicked(object sender, CustomTreeView.ClickedTreePart e)
        {
            BarcodeGen.Source = null;
            BarcodeText.Content = "";
            string barcode = e.SelectedTree.barcode;
            byte[] bc = GetBarcodeFromPerso(barcode);
            BarcodeText.Content = barcode;
            BarcodeGen.Source = Globals.ToImage(bc);
        }

        private void Item_MouseLeave(object sender, MouseEventArgs e)
        {
            CustomProjectItem item = (CustomProjectItem)sender;
            item.Hovered = false;
        }

        private void Item_MouseEnter(object sender, MouseEventArgs e)
        {
            CustomProjectItem item = (CustomProjectItem)sender;
            item.Hovered = true;
        }

        /// <summary>
        /// Starts the PDF export only when a project is selected and at least one entry is queued.
        /// SetFileDialog runs on a new thread, and the export itself continues in
        /// Globals_OnFileDialogEnter once the dialog answers.
        /// </summary>
        private void CustomButton_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (lastClicked == null)
            {
                return;
            }
            if (ToGenerate.Count <= 0)
            {
                return;
            }
            Globals.LoadingScreen(true);
            Thread t = new Thread(SetFileDialog);
            t.Start();
        }

        public DataTable zFktLoadProjectMember(string aufgwid, zClassDbsSQL zInsDB, bool firmenKatgorieBieterEntfernen = true)
        {
            try
            {
                int aufGwId;
                if (!int.TryParse(aufgwid, out aufGwId))
                {
                    return null;
                }
                string sql = $@"declare @AufGw as int = {aufGwId};

                select distinct
                                per.ID_Perso, lo.Barcode, per.Vorname, per.Name Nachname,
                                fir.ID_Firma, fir.Name Firmaname,                               
                                fir.Name fName, per.Name + ', ' + per.Vorname pName    , BlankoCard                               
                                from tblAuftrGwerk ag
                                join tblWebAdmin wa ON ag.ID_AufGw = wa.AufGw_ID
                                join tblFirma fir ON wa.Firma_ID = fir.ID_Firma
                                join tblPerso per ON per.Firma_ID = fir.ID_Firma --andper.isRealPerso = 1
                                join tblPersoAufGw pagw on pagw.Perso_ID = per.ID_Perso and pagw.AufGw_ID = ag.ID_AufGw
                                join tblLogin lo ON per.ID_Perso = lo.Perso_ID                              
                                where lo.Gesperrt = 0 and scanOnly = 0 and ag.ID_AufGw = @AufGw
                                union
                                select distinct
                                per.ID_Perso, lo.Barcode, per.Vorname, per.Name Nachname,
                                fir.ID_Firma, fir.Name Firmaname,                             
                                fir.Name fName, per.Name + ', ' + per.Vorname pName , BlankoCard   
                                from tblAuftrGwerk ag
                                join tblWebAdmin wa ON ag.ID_AufGw = wa.AufGw_ID
                                join tblPerso per ON wa.Perso_ID = per.ID_Perso --andper.isRealPerso = 1
                                join tblPersoAufGw pagw on pagw.Perso_ID = per.ID_Perso and pagw.AufGw_ID = ag.ID_AufGw
                                join tblFirma fir ON per.Firma_ID = fir.ID_Firma
                                join tblLogin lo ON per.ID_Perso = lo.Perso_ID                               
                                where lo.Gesperrt = 0 and scanOnly = 0 and ag.ID_AufGw = @AufGw
                                union
                                select distinct
                                per.ID_Perso,  lo.Barcode, per.Vorname, per.Name Nachname,
                                fir.ID_Firma, fir.Name Firmaname,                              
                                fir.Name fName, per.Name + ', ' + per.Vorname pName , BlankoCard   
                                from tblAuftrGwerk ag
                                join tblFirmaAufGw fag on ag.ID_AufGw = fag.AufGw_ID
                                join tblFirma fir on fir.ID_Firma = fag.Firma_ID
                                join tblPerso per on per.Firma_ID = fir.ID_Firma --and per.isRealPerso = 1
                                join tblPersoAufGw pagw on pagw.Perso_ID = per.ID_Perso and pagw.AufGw_ID = ag.ID_AufGw
                                join tblLogin lo on per.ID_Perso = lo.Perso_ID                               
                                where lo.Gesperrt = 0  and ag.ID_AufGw = @AufGw
                                %1%
                                order by Firmaname, Vorname, Nachname desc; ";
                // The extra branch leaves out the tblPersoAufGw join, so the blanko cards of firms
                // linked to the project appear even when the person is not assigned to it.
                if (blankoChx.IsChecked)
                {
                    sql = sql.Replace("%1%", @" union
                                select distinct
                                per.ID_Perso,  lo.Barcode, per.Vorname, per.Name Nachname,
                                fir.ID_Firma, fir.Name Firmaname,                             
                                fir.Name fName, per.Name + ', ' + per.Vorname pName , BlankoCard   
                                from tblAuftrGwerk ag
                                join tblFirmaAufGw fag on ag.ID_AufGw = fag.AufGw_ID
                                join tblFirma fir on fir.ID_Firma = fag.Firma_ID
                                join tblPerso per on per.Firma_ID = fir.ID_Firma --and per.isRealPerso = 1                               
                                join tblLogin lo on per.ID_Perso = lo.Perso_ID                              
                                where lo.Gesperrt = 0  and ag.ID_AufGw = @AufGw and BlankoCard = 1 ");
                }
                else
                {
                    sql = sql.Replace("%1%", "");
                }
                DataTable dt = zInsDB.zFktGetDataFromSQL(sql);
                // Builds a comma list of ID_Firma, one per result row, so ids can repeat. Those
                // firms' categories are then queried. A firm is dropped only when it has exactly
                // one category row and that row's IndexIntern is "9". For example, a firm with
                // categories {9} is removed, while one with {9, 2} is kept.
                if (firmenKatgorieBieterEntfernen == true)
                {
                    StringBuilder stb = new StringBuilder();
                    foreach (DataRow item in dt.Rows)
                    {
                        if (stb.Length > 0)
                        {
                            stb.Append(",");
                        }
                        stb.Append(item["ID_Firma"]);
                    }
                    if (stb.Length > 0)
                    {
                        List<string> Remover = new List<string>();
                        sql = "select Firma_ID, IndexIntern from tblFiKat join tblFirmaFiKat on tblFirmaFiKat.FiKat_ID = tblFiKat.ID_FiKat where tblFirmaFiKat.Firma_ID in (" + stb.ToString() +")";
                        DataTable firmaKategorien = zInsDB.zFktGetDataFromSQL(sql);
                        foreach (string item in stb.ToString().Split(','))
                        {
                            var row = firmaKategorien.Select("Firma_ID=" + item);
                            // Remover.Contains stops a firm that appears in several rows from
                            // being listed more than once.
                            if (row.Length == 1 && row[0]["IndexIntern"].ToString() == "9" && !Remover.Contains(item))
                            {
                                Remover.Add(item);
                            }
                        }
                        if (Remover.Count > 0)
                        {
                            foreach (string id in Remover)
                            {
                                // Select returns an array, so rows can be removed from dt while
                                // that array is looped over.
                                var rows = dt.Select("ID_Firma=" + id);
                                if (rows.Length != 0)
                                {
                                    foreach (DataRow row in rows)
                                    {
                                        dt.Rows.Remove(row);
                                    }
                                }
                            }
                        }
                    }
                }
                return dt;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Firm nodes of the current member tree; they are cleared and rebuilt on each
        /// GetAllProjectMember call.
        /// </summary>
        List<CustomTreeView.TreePart> treeparts = new List<CustomTreeView.TreePart>();
        
        /// <summary>
        /// Rebuilds the firm tree for lastClicked. Rows are grouped by firm name, so two firms with
        /// the same name share the node and the ID_Firma of the first one. Each person becomes a
        /// child with its barcode, the name "Vorname Nachname", ID_Perso, the BlankoCard text as
        /// type, the firm name as Referenz, and "[BLANKO]" as posnr when the card is blanko. A null
        /// result from the loader is shown as an empty tree.
        /// </summary>
        private void GetAllProjectMember(string suche = "")
        {
            if (lastClicked == null)
            {
                return;
            }
            treeparts.Clear();
            var aufgw= lastClicked.PrjDBId;
            DataTable dt = zFktLoadProjectMember(aufgw.ToString(), DatabaseHandler.sqlClass);
            if (dt == null)
            {
                dt = new DataTable();
            }

            foreach (DataRow dr in dt.Rows)
            {
                string firma = dr["Firmaname"].ToString();
                CustomTreeView.TreePart tpFirma = treeparts.Find(x=> x.Name == firma);
                if (tpFirma == null)
                {
                    tpFirma = new CustomTreeView.TreePart();
                    tpFirma.Name = firma;
                    tpFirma.ID = dr["ID_Firma"].ToString();
                    treeparts.Add(tpFirma);
                }
                CustomTreeView.TreePart tp = new CustomTreeView.TreePart();
                tp.barcode = dr["Barcode"].ToString();
                tp.Name = dr["Vorname"].ToString() + " " + dr["Nachname"].ToString();
                tp.ID = dr["ID_Perso"].ToString();
                tp.type = dr["BlankoCard"].ToString();
                tp.Referenz = tpFirma.Name;
                tp.posnr = dr["BlankoCard"].ToString() == "True" ? "[BLANKO]" : "";
                // A person is added only when the full name contains the search text. If the name
                // does not match, the firm node is dropped when the firm name does not match
                // either and the node has no children yet. With "mei", "Anna Meier" is added, and
                // a later non-matching colleague leaves the node in place. If a firm's first
                // person does not match, the node is removed, and a later matching person of that
                // firm creates a fresh node. A firm whose name matches stays, even with no
                // children.
                if (suche != "")
                {
                    if (tp.Name.ToLower().Contains(suche))
                    {
                        tpFirma.Childs.Add(tp);
                    }
                    else if(firma.ToLower().Contains(suche) == false && tpFirma.Childs.Count < 1)
                    {
                        treeparts.Remove(tpFirma);
                    }
                }
                else
                {
                    tpFirma.Childs.Add(tp);
                }
            }
            Tree_firmen.SetupTreeView(treeparts, false);
            // Tree_Generate is emptied because its old entries came from the previous member list.
            Tree_Generate.SetupTreeView(new List<CustomTreeView.TreePart>(), false);
        }

        /// <summary>
        /// Renders only barcodes whose length equals that of the literal; any other length returns
        /// null. The Code 128 image is returned as JPEG bytes, which both the preview and the PDF
        /// export consume.
        /// </summary>
        private byte[] GetBarcodeFromPerso(string barcode)
        {
            if (barcode.Length != "PE5Q1N5P9T1O9F".Length)
            {
                return null;
            }
            else
            {
                System.Drawing.Image img = Code128Rendering.MakeBarcodeImage(barcode, 14, true);
                MemoryStream ms = new MemoryStream();
                img.Save(ms, System.Drawing.Imaging.ImageFormat.Jpeg);
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Runs on the worker thread started by CustomButton_MouseDown. It subscribes before
        /// raising the dialog event so the answer is not missed.
        /// </summary>
        private void SetFileDialog()
        {
            Globals.LoadingScreen(true);
            Globals.OnFileDialogEnter += Globals_OnFileDialogEnter;
            Globals.CreateFileDialogEvent("PDF (*.pdf)|*.pdf", ".pdf", "");
        }

        private void Globals_OnFileDialogEnter(Globals.FileDialogEvent e)
        {
            // Unsubscribing first keeps the handler to one run per export; otherwise every earlier
            // subscription would run again on later dialogs.
            Globals.OnFileDialogEnter -= Globals_OnFileDialogEnter;
            // When the dialog is cancelled, only the loading screen has to be hidden.
            if (!e.CanUse)
            {
                Globals.LoadingScreen(false);
                return;
            }
            SetBarcodePDF(e.Filename);
        }

        /// <summary>
        /// Writes the card PDF. The template Barcode.json must exist. An existing target is opened
        /// with FileMode.Open, which requests read/write access with no sharing, so a file held
        /// open by another program throws and the export stops with a message. Each queued entry
        /// with a renderable barcode gets one page filled from the template's elements.
        /// </summary>
        private void SetBarcodePDF(string filename)
        {
            if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "\\Barcodes"))
            {
                Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "\\Barcodes");
            }
            string dir = AppDomain.CurrentDomain.BaseDirectory + "/PDFResources/PdfVorlagen/Barcode.json";
            if (!File.Exists(dir))
            {
                Globals.LoadingScreen(false);
                MessageBox.Show("Es konnte Keine Barcode Vorlage gefunden werden!");
                return;
            }
            if (File.Exists(filename))
            {
                try
                {
                    using (File.Open(filename, FileMode.Open))
                    {
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Die Datei 'Barcodes - Musterfirma.pdf scheint noch geöffnet zu sein, bitte schließen Sie diese um die Barcodes zu generieren\n\r Ausnahme:\n\r" + ex.Message, "Fehler beim speichern");
                    Globals.LoadingScreen(false);
                    return;
                }
            }
            PdfDocument pdfDocument = new PdfDocument(new PdfWriter(filename));
            byte[] fontBytes = Globals.ExtractResource("arial.ttf");
            try
            {
                FontProgramFactory.CreateFont(fontBytes, true);
            }
            catch (System.Exception)
            {
                Console.WriteLine("Erstellung der Font für Barcodes lief schief");
            }

            PdfFont font = PdfFontFactory.CreateFont(fontBytes, PdfFontFactory.EmbeddingStrategy.PREFER_EMBEDDED);
            // Each page is 244 by 153 points, which is about 86.1 by 54.0 mm at 72 points per
            // inch.
            Document doc = new Document(pdfDocument, new PageSize(244f, 153f));
            // The first page is created before the loop, and later pages are added one at a time,
            // so GetPage(page) always refers to the newest page.
            pdfDocument.AddNewPage();
            doc.SetFont(font);
            // The template supplies ListeElements, which are drawn in order on every page, and
            // ListImagesPDF, which holds base64 images referenced by name.
            PDFVorlageJson pDFVorlageJson = JsonConvert.DeserializeObject<PDFVorlageJson>(File.ReadAllText(dir));
            List<PDFElementJson> list = pDFVorlageJson.ListeElements;
            int page = 1;
            // The project name is used for every $Projekt placeholder.
            string Referenz = lastClicked.ProjektName;
            foreach (CustomTreeView.TreePart tp in ToGenerate)
            {
                byte[] barcode = GetBarcodeFromPerso(tp.barcode);
                // Entries whose barcode cannot be rendered are skipped without advancing the page
                // counter.
                if (barcode == null)
                {
                    continue;
                }
                PdfPage pdfPage = pdfDocument.GetPage(page);
                Canvas canvas = new Canvas(new PdfCanvas(pdfPage), doc.GetPageEffectiveArea(new PageSize(244f, 153f)));
                // Template positions are measured from the top edge, while PDF coordinates start
                // at the bottom. The bottom edge is therefore h minus Y minus height; for example,
                // 153 - 20 - 30 = 103.
                float h = pdfPage.GetMediaBox().GetHeight();
                foreach (PDFElementJson item in list)
                {
                    if (item.EleType == PDFElementType.Image)
                    {
                        // Looks up the template image by ImgName and decodes its base64 data.
                        Image image = new Image(ImageDataFactory.Create(Convert.FromBase64String(pDFVorlageJson.ListImagesPDF.Find((PDFVorlageJson.ImagesPDF x) => x.Name == item.ImgName).B64)));
                        image.SetMarginTop(0f);
                        image.SetHeight((float)item.Size.Y);
                        image.SetWidth((float)item.Size.X);
                        float left2 = (float)item.Position.X;
                        float field2 = h - (float)item.Position.Y - (float)item.Size.Y;
                        float width2 = (float)item.Size.X;
                        image.SetFixedPosition(item.Page, left2, field2, width2);
                        canvas.Add(image);
                        continue;
                    }
                    string text = item.Text;
                    // Replaces placeholder texts with values from the entry. $Name becomes a
                    // dotted line when both name parts read "unknown". Any other text starting
                    // with "$" is left unchanged, and "$Barcode" then reaches the image branch
                    // below.
                    if (text.StartsWith("$"))
                    {
                        switch (text)
                        {
                            case "$Firma":
                                text = tp.Referenz;
                                break;
                            case "$Name":
                                text = (tp.Name != "unknown unknown") ? tp.Name : ". . . . . . . . . . . . . . . . . . . . . . . . . . . . .";
                                break;
                            case "$Projekt":
                                text = Referenz;
                                break;
                            case "$BarcodeText":
                                text = tp.barcode;
                                break;
                        }
                    }
                    if (text == "$Barcode")
                    {
                        Image image2 = new Image(ImageDataFactory.Create(barcode));
                        image2.SetMarginTop(0f);
                        image2.SetHeight((float)item.Size.Y);
                        image2.SetWidth((float)item.Size.X);
                        float left3 = (float)item.Position.X;
                        float field3 = h - (float)item.Position.Y - (float)item.Size.Y;
                        float width3 = (float)item.Size.X;
                        image2.SetFixedPosition(item.Page, left3, field3, width3);
                        canvas.Add(image2);
                        continue;
                    }
                    // When Underline is set, a line of thickness 1 is drawn 2 points below the
                    // baseline; otherwise the thickness is 0.
                    Paragraph paragraph = new Paragraph(text).SetTextAlignment(item.align).SetUnderline(item.Underline ? 1 : 0, -2f).SetFontSize(item.FontSize);
                    paragraph.SetFont(font);
                    if (item.Bold)
                    {
                        paragraph.SetBold();
                    }
                    paragraph.SetMarginTop(0f);
                    paragraph.SetHeight((float)item.Size.Y);
                    paragraph.SetWidth((float)item.Size.X);
                    float left4 = (float)item.Position.X;
                    float field4 = h - (float)item.Position.Y - (float)item.Size.Y;
                    float width4 = (float)item.Size.X;
                    paragraph.SetFixedPosition(item.Page, left4, field4, width4);
                    canvas.Add(paragraph);
                }
                canvas.Close();
                // A new page is added only while page is below ToGenerate.Count, and the loop
                // stops after drawing the page with that number. For example, three entries give
                // pages 1, 2 and 3.
                if (page != ToGenerate.Count)
                {
                    page++;
                    pdfDocument.AddNewPage();
                    continue;
                }
                break;
            }
            doc.Close();
            pdfDocument.Close();
            // Opens the finished PDF with the program the shell associates with the file.
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(filename) { UseShellExecute = true });
            Globals.LoadingScreen(false);
        }

        /// <summary>
        /// Previews a manually typed barcode under the same length rule as the tree preview.
        /// </summary>
        private void CustomButton_MouseDown_1(object sender, MouseButtonEventArgs e)
        {
            string barcode = ManualBarcode.Text;
            byte[] bc = GetBarcodeFromPerso(barcode);
            BarcodeText1.Content = barcode;
            BarcodeGen1.Source = Globals.ToImage(bc);
        }

        /// <summary>
        /// Moves the queued blanko cards to a firm chosen in the modal BlankoFirmaTransfer dialog.
        /// Reload and FirmaID are read after the dialog closes. Only entries whose type is "True"
        /// are updated, and the member tree is reloaded afterwards.
        /// </summary>
        private void CustomButton_MouseUp(object sender, MouseButtonEventArgs e)

        {
            if (Tree_Generate.ListTreeParts.Count == 0)
            {
                return;
            }
            Globals.LoadingScreen(true);

            BlankoFirmaTransfer blankoFirmaTransfer = new BlankoFirmaTransfer();
            blankoFirmaTransfer.ShowDialog();

            if (blankoFirmaTransfer.Reload)
            {
                var firmaid = blankoFirmaTransfer.FirmaID;
                foreach(CustomTreeView.TreePart treepart in Tree_Generate.ListTreeParts)
                {
                    if (treepart.type != "True")
                    {
                        continue;
                    }
                    DatabaseHandler.UpdateBlankoFirma(treepart.ID, firmaid);
                }                
                GetAllProjectMember();
                MessageBox.Show("Blanko Karten wurden übertragen.", "Abgeschlossen");
            }

            Globals.LoadingScreen(false);
        }

        /// <summary>
        /// Acts only while the blanko table is in multi-selection mode. Each selected row's
        /// ID_perso is moved to the chosen firm, and the list is reloaded even when the dialog is
        /// cancelled.
        /// </summary>
        private void btnBlankoTransfer_Copy_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if (tblAllBlanco.IsMultiSelection)
            {
                var selected = tblAllBlanco.GetSelecetedRows;
                if (selected.Count == 0)
                {
                    return;
                }

                Globals.LoadingScreen(true);

                BlankoFirmaTransfer blankoFirmaTransfer = new BlankoFirmaTransfer();
                blankoFirmaTransfer.ShowDialog();

                if (blankoFirmaTransfer.Reload)
                {
                    var firmaid = blankoFirmaTransfer.FirmaID;
                    foreach (JObject obj in selected)
                    {
                        DatabaseHandler.UpdateBlankoFirma(obj["ID_perso"].ToString(), firmaid);
                    }
                    MessageBox.Show("Blanko Karten wurden übertragen.", "Abgeschlossen");
                }
                GetBlancoKarten();
                Globals.LoadingScreen(false);
            }
        }

        /// <summary>
        /// After confirmation, clears the blanko flag of each selected row by its ID_perso, then
        /// reloads the blanko list.
        /// </summary>
        private void CustomButton_MouseDown_2(object sender, MouseButtonEventArgs e)
        {
            if (tblAllBlanco.GetSelecetedRows.Count == 0)
            {
                return;
            }
            if (MessageBox.Show("Möchten Sie wirklich das Blanko Bit entfernen?", "Blanko Karten", MessageBoxButton.YesNo) != MessageBoxResult.Yes)
            {
                return;
            }
            foreach (JObject obj in tblAllBlanco.GetSelecetedRows)
            {
                DatabaseHandler.DeleteBlankoBit(obj["ID_perso"].ToString());
            }
            GetBlancoKarten();
        }
    }
}
