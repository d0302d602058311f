using KostenberechnungWPF.Controls;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace KostenberechnungWPF.PDF
{
    /// <summary>
    /// Interaktionslogik für PDFCreatorSite.xaml: die PDF-Vorlagen des Projekts (tblPD2Vorla) mit
    /// einer Vorschau der ersten Seite. Die Exporte lesen die Seitengröße aus PDFGridParent.
    /// </summary>
    public partial class PDFCreatorSite : UserControl
    {
        public static PDFCreatorSite pDFCreatorSite;

        /// <summary>
        /// Schrift der PDF-Ausgaben, Name für Globals.ExtractResource.
        /// </summary>
        public string OverallFont = "arial.ttf";

        public PDFCreatorSite()
        {
            InitializeComponent();
            // The static reference points at the most recently constructed instance, and a later
            // instance replaces it.
            pDFCreatorSite = this;
            cbxVorlagen.SelectionChanged += CbxVorlagen_SelectionChanged;
        }

        /// <summary>
        /// Lädt die Vorlagen des gewählten Projekts neu (nach einem Projektwechsel).
        /// </summary>
        public void ReloadSite()
        {
            PDFGridParent.Children.Clear();
            cbxVorlagen.SetItemsWithBinding(DatabaseHandler.GetPDFCreatorVorlagen(Globals.auftragSettings.AufGw_ID.ToString()), "Name", false);
        }

        private void CbxVorlagen_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The preview is cleared before the null checks. A deselection or an unknown template
            // therefore leaves an empty preview, not the previous one.
            PDFGridParent.Children.Clear();
            JObject row = cbxVorlagen.SelectedItem as JObject;
            if (row == null)
                return;
            PDFVorlage vorlage = DatabaseHandler.GetPDFCreatorVorlageByID(row["ID_Vorla"].ToString());
            if (vorlage == null)
                return;

            // Only page-1 elements are drawn, because this is a preview of the first page.
            // Elements with Page 2 or higher never appear here.
            foreach (PDFElement ele in vorlage.ListeElements.FindAll(x => x.Page == 1))
            {
                CustomPDFElement view = new CustomPDFElement();
                view.HorizontalAlignment = HorizontalAlignment.Left;
                view.VerticalAlignment = VerticalAlignment.Top;
                // The position becomes the left and top margin. That acts as an absolute offset
                // only because the alignment above is Left/Top. Any other alignment would shift
                // every element.
                view.Margin = new Thickness(ele.Position.X, ele.Position.Y, 0, 0);
                view.Width = ele.Size.X;
                view.Height = ele.Size.Y;
                view.Type = ele.EleType;
                // An element bound to a variable shows its variable name behind a "$" instead of
                // its static text. For example, Variable "Kunde" shows "$Kunde". An empty Variable
                // shows Text.
                view.SetText(ele.Variable.Length > 0 ? "$" + ele.Variable : ele.Text);
                view.SetFontSize(ele.FontSize);
                view.SetBold(ele.Bold);
                view.SetUnderline(ele.Underline);
                view.SetBorderThickness(ele.Rahmen);
                if (ele.EleType == PDFElementType.Liste)
                    view.SetupListenspalten(ele.ListColumns, true);
                // The image is looked up by ImgName for every element, but it is applied only to
                // Image elements with non-empty B64 data. An unknown name leaves the view without
                // a picture.
                var img = vorlage.ListImagesPDF.Find(x => x.Name == ele.ImgName);
                if (ele.EleType == PDFElementType.Image && img != null && img.B64.Length > 0)
                    view.SetImageB64(img.B64);
                PDFGridParent.Children.Add(view);
            }
        }

        /// <summary>
        /// Ersetzt die festen Variablen einer Vorlage; jede andere Variable kommt unverändert
        /// zurück.
        /// </summary>
        public static string ReturnKonstantVariable(string varia, int seite)
        {
            // The match is exact, including the leading "-". For example, ("-PDFSeite", 3) returns
            // "Seite 3".
            if (varia == "-PDFSeite")
                return "Seite " + seite.ToString();

            // The date is taken at call time in dd.MM.yyyy format, so every call formats the
            // current local day.
            if (varia == "-PDFErstellDatum")
                return "Erstellungsdatum: " + DateTime.Now.ToString("dd.MM.yyyy");

            return varia;
        }

        /// <summary>
        /// Eine Vorlage, wie sie in tblPD2Vorla, tblPD2Eleme, tblPD2LsCol und tblPD2Imags steht.
        /// </summary>
        public class PDFVorlage
        {
            public int ID_Vorla { get; set; }
            public int AufGw_ID { get; set; }
            public bool? ListeObjekt { get; set; }
            public string Name { get; set; } = "";
            /// <summary>
            /// Stored JSON uses the key "Pages". Renaming this attribute would leave AllPages at
            /// its default of 1 when reading.
            /// </summary>
            [JsonProperty("Pages")]
            public int AllPages { get; set; } = 1;
            public string PageSize { get; set; } = "A4";
            public Point LineH1 = new Point();
            public Point LineH2 = new Point();
            public Point LineV1 = new Point();
            public Point LineV2 = new Point();
            public List<PDFElement> ListeElements = new List<PDFElement>();
            public List<ImagesPDF> ListImagesPDF = new List<ImagesPDF>();

            /// <summary>
            /// Extends the shared image type with the database key from tblPD2Imags.
            /// </summary>
            public class ImagesPDF : zClassPDFExport.zClassPDFExport.PDFVorlageJson.ImagesPDF
            {
                public int ID_Imags { get; set; }
            }
        }

        /// <summary>
        /// Ein Element einer Vorlage in der Datenbank. HasChanged markiert, was
        /// DatabaseHandler.UpdatePDFCreatorVorlage schreibt.
        /// </summary>
        public class PDFElement
        {
            public int ID_Eleme { get; set; }
            /// <summary>
            /// HasChanged is excluded from JSON, so a change mark never reaches serialized output.
            /// </summary>
            [JsonIgnore]
            public bool HasChanged = false;
            public int Sortierung { get; set; }
            public bool Sperre = false;
            public bool SperreHoch = false;
            public bool SperreBreite = false;
            public Point Position = new Point();
            public Point Size = new Point();
            public Color BackgroundColor = Colors.Transparent;
            public Color TextColor = Colors.Black;
            public string Text = "";
            public float FontSize = 10;
            public bool Underline = false;
            public bool Bold = false;
            public Thickness Rahmen = new Thickness();
            public iText.Layout.Properties.TextAlignment align = iText.Layout.Properties.TextAlignment.JUSTIFIED_ALL;
            public PDFElementType EleType = PDFElementType.Textfield;
            public string ImgName { get; set; }
            public string Variable = "";
            public string ListenVarSumme = "";
            public int Page = 1;
            public List<ListenColumns> ListColumns = new List<ListenColumns>();

            /// <summary>
            /// Extends the shared column type with the database key from tblPD2LsCol.
            /// </summary>
            public class ListenColumns : zClassPDFExport.zClassPDFExport.PDFElementJson.ListenColumns
            {
                public int ID_LsCol { get; set; }
            }
        }

        /// <summary>
        /// Eine Vorlage als JSON-Datei (PDFResources/PdfVorlagen). Gleiche Namen wie 012s
        /// PDFVorlageJson, aber mit dem Elementtyp dieses Programms und WPF-Farben.
        /// </summary>
        public class PDFVorlageJson
        {
            public bool ListeObjekt { get; set; }
            public string Name { get; set; }
            public string PageSize { get; set; }
            public List<PDFElementJson> ListeElements = new List<PDFElementJson>();
            public List<ImagesPDF> ListImagesPDF = new List<ImagesPDF>();

            public class ImagesPDF : zClassPDFExport.zClassPDFExport.PDFVorlageJson.ImagesPDF
            {
            }
        }

        /// <summary>
        /// Same fields as PDFElement, without ID_Eleme and HasChanged.
        /// </summary>
        public class PDFElementJson
        {
            public int Sortierung { get; set; }
            public bool Sperre = false;
            public bool SperreHoch = false;
            public bool SperreBreite = false;
            public Point Position = new Point();
            public Point Size = new Point();
            public Color BackgroundColor = Colors.Transparent;
            public Color TextColor = Colors.Black;
            public string Text = "";
            public float FontSize = 10;
            public bool Underline = false;
            public bool Bold = false;
            public Thickness Rahmen = new Thickness();
            public iText.Layout.Properties.TextAlignment align = iText.Layout.Properties.TextAlignment.JUSTIFIED_ALL;
            public PDFElementType EleType = PDFElementType.Textfield;
            public string ImgName { get; set; }
            public string Variable = "";
            public string ListenVarSumme = "";
            public int Page = 1;
            public List<ListenColumns> ListColumns = new List<ListenColumns>();

            public class ListenColumns : zClassPDFExport.zClassPDFExport.PDFElementJson.ListenColumns
            {
            }
        }
    }
}
