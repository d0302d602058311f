/*
 * Loads PDF templates from JSON files, places an image file as the appearance of a PDF form
 * button, and turns placeholder names into finished text, along with the data types these helpers
 * and the rest of the export share. A template file found by name is deserialized into
 * PDFVorlageJson, which holds PDFElementJson items placed by position, size and element type.
 * ReturnKonstantVariable reads the payment terms from a GlobalAuftragSetting and calls
 * DatumAddArbeitstage when days must skip weekends. zPdfProgress carries a parent and a child
 * progress count for StatusUpdateHandler subscribers.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using iText.Forms.Fields;
using iText.Html2pdf;
using iText.IO.Image;
using iText.Kernel.Colors;
using iText.Kernel.Geom;
using iText.Kernel.Pdf;
using iText.Kernel.Pdf.Annot;
using iText.Kernel.Pdf.Canvas;
using iText.Kernel.Pdf.Xobject;
using iText.Layout;
using iText.Layout.Borders;
using iText.Layout.Element;
using iText.Layout.Properties;
using iText.Layout.Renderer;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Image = iText.Layout.Element.Image;
using Point = System.Windows.Point;
using Rectangle = iText.Kernel.Geom.Rectangle;
using Thickness = System.Windows.Thickness;

namespace zClassPDFExport
{
    public partial class zClassPDFExport
    {

        /// <summary>
        /// Scans every file in PDFResources/PdfVorlagen under the application base directory and
        /// deserializes the first one whose name, with ".json" removed, equals InnerPDFName; for
        /// example "Rechnung.json" matches "Rechnung". If nothing matches, the freshly constructed
        /// empty template is returned, not null.
        /// </summary>
        PDFVorlageJson returnInnerPDFobject(string InnerPDFName)
        {
            PDFVorlageJson _innerPDFObj = new PDFVorlageJson();
            string rootdir = AppDomain.CurrentDomain.BaseDirectory + "/PDFResources/PdfVorlagen/";

            foreach (string file in Directory.GetFiles(rootdir))
            {
                var info = new FileInfo(file);

                if (info.Name.Replace(".json", "") == InnerPDFName)
                {
                    _innerPDFObj = JsonConvert.DeserializeObject<PDFVorlageJson>(System.IO.File.ReadAllText(file));
                    break;
                }
            }
            return _innerPDFObj;
        }

        #region functions

        /// <summary>
        /// Returns without changes when the image path does not exist, and the cast to
        /// PdfButtonFormField throws for any other field kind. The appearance goes on the first
        /// widget, or on the field dictionary itself when the field has no separate widgets.
        /// </summary>
        private void ReplaceFirmaLogo(string img, PdfFormField field, PdfDocument pdfDoc)
        {
            if (!File.Exists(img))
                return;

            PdfButtonFormField btn = (PdfButtonFormField)field;
            
            
            List<PdfWidgetAnnotation> list = field.GetWidgets().ToList();
            PdfDictionary widgetDict;
            if (list.Count > 0)
            {
                widgetDict = list[0].GetPdfObject();
            }
            else
            {
                widgetDict = btn.GetPdfObject();
            }


            Rectangle rect = widgetDict.GetAsRectangle(PdfName.Rect);
            float fieldMargin = 2f;

            // The appearance is inset by the margin on each side, so a 100 x 50 widget rectangle
            // gives a 96 x 46 form XObject with its origin at 0,0.
            PdfFormXObject xObject = new PdfFormXObject(new Rectangle(rect.GetWidth() - fieldMargin * 2, rect.GetHeight() - fieldMargin * 2));
            Canvas canvas = new Canvas(xObject, pdfDoc);

            Image img2 = new Image(ImageDataFactory.Create(img));
            // Auto scale shrinks or grows the image to the available area while keeping its aspect
            // ratio, so the logo fits the field whatever its pixel size.
            img2.SetAutoScale(true);
            img2.SetHorizontalAlignment(HorizontalAlignment.LEFT);
            Div div = new Div().SetMargin(fieldMargin).Add(img2).SetVerticalAlignment(VerticalAlignment.MIDDLE).SetFillAvailableArea(true);
            canvas.Add(div);

            // A new AP dictionary replaces any existing one, so only the normal (N) appearance
            // remains and any other appearance states the field had are dropped.
            PdfDictionary ap = new PdfDictionary();
            widgetDict.Put(PdfName.AP, ap);
            ap.Put(PdfName.N, xObject.GetPdfObject());
            // The image file is consumed here, so a second call with the same path returns early
            // at the existence check.
            File.Delete(img);
        }

        /// <summary>
        /// Add Arbeitstage
        /// </summary>
        private DateTime DatumAddArbeitstage(DateTime dt, int tage)
        {
            // Each of the tage steps moves one day ahead and then past any Saturday or Sunday,
            // keeping the time of day. Friday plus 1 gives Monday, Friday plus 2 gives Tuesday,
            // and Saturday plus 1 gives Monday. Zero or negative tage returns dt unchanged, and
            // only weekends are skipped.
            DateTime retDT = dt;

            for (int i = 0; i < tage; i++)
            {
                retDT = retDT.AddDays(1);

                while (retDT.DayOfWeek == DayOfWeek.Saturday || retDT.DayOfWeek == DayOfWeek.Sunday)
                {
                    retDT = retDT.AddDays(1);
                }
            }

            return retDT;
        }
        /// <summary>
        /// Konstante Variable ersetzen
        /// </summary>
        private string ReturnKonstantVariable(string varia, int seite, GlobalAuftragSetting auftrag)
        {
            // The checks are separate ifs, not else-ifs: later ones test the possibly reassigned
            // varia, and any name that matches none of them is returned unchanged.
            if (varia == "-PDFSeite")
                return "Seite " + seite.ToString();

            if (varia == "-PDFMaxSeite")
                return "unsafe option right now!";

            if (varia == "-PDFErstellDatum")
                return "Erstellungsdatum: " + DateTime.Now.ToString("dd.MM.yyyy");

            // The due date counts from the current local time. With the default 14 calendar days
            // it is today plus 14; with ZahlungTyp set to ArbeitsTage the 14 days skip weekends.
            // The text says "Tage" in both cases.
            if (varia == "ZahlungsZielText")
            {
                DateTime _DTDue = DateTime.Now;

                if (auftrag.ZahlungTyp == Convert.ToInt32(ZahlungsZielTyp.ArbeitsTage))
                    _DTDue = DatumAddArbeitstage(_DTDue, auftrag.ZahlungsZiel);
                else
                    _DTDue = _DTDue.AddDays(auftrag.ZahlungsZiel);

                varia = "Das Zahlungsziel beträgt " + auftrag.ZahlungsZiel.ToString() + " Tage, spätestens bis " + _DTDue.ToString("dd.MM.yyyy");
            }
            // This only renames the value to a marker string that is handed back to the caller.
            if (varia == "Skonto-Gewähren")
                varia = "Skonto-Gewähren-Obj";


            // The discount date always counts working days, whatever ZahlungTyp holds.
            if (varia == "SkontoZielDatum")
            {
                DateTime _DTDue = DateTime.Now;
                _DTDue = DatumAddArbeitstage(_DTDue, auftrag.ZahlungSkontoZiel);
                
                varia = _DTDue.ToString("dd.MM.yyyy");
            }

            // The returned sentence ends with "spätestens bis " and holds no date itself.
            if (varia == "SkontoZielTage")
                varia =  "Bei Zahlung innerhalb von  " + auftrag.ZahlungSkontoZiel.ToString() + " Werktagen, spätestens bis ";
                
            return varia;
        }
        #endregion
        #region classes

        /// <summary>
        /// Defaults give a 14 day calendar-day payment term, a 10 working-day discount term and no
        /// discount. ZahlungTyp stores the integer value of a ZahlungsZielTyp member.
        /// </summary>
        public class GlobalAuftragSetting
        {
            public int AuftragGw { get; set; }

            public int CProj_ID { get; set; }
            public int ZahlungsZiel = 14;
            public int ZahlungTyp = Convert.ToInt32(ZahlungsZielTyp.KalenderTage);
            public int ZahlungSkontoZiel = 10;
            public bool ZahlungSkonto = false;
        }

        /// <summary>
        /// The list fields start out empty, so a template JSON that leaves out either list still
        /// yields usable empty lists.
        /// </summary>
        public class PDFVorlageJson
        {
            public bool ListeObjekt { get; set; }
            public string Name { get; set; }
            public string PageSize { get; set; }
            public List<PDFElementJson> ListeElements = new List<PDFElementJson>();
            public List<ImagesPDF> ListImagesPDF = new List<ImagesPDF>();

            public class ImagesPDF
            {
                public string Name { get; set; }
                public string B64 { get; set; }
            }

        }

        /// <summary>
        /// Public fields and properties take part in Newtonsoft serialization, while the private
        /// backing fields are reached only through their properties. childVorlage is excluded by
        /// JsonIgnore, so a nested template travels in JSON only through childVorlageSerializes.
        /// </summary>
        public class PDFElementJson
        {
           
            [JsonIgnore]
            public PDFVorlageJson childVorlage { get; set; }

            public List<JObject> childVorlageSerializes { get; set; }


            public int Sortierung { get; set; }

            public bool Sperre = false;
            public bool SperreHoch = false;
            public bool SperreBreite = false;
            Point _position = new Point();
            Point _size = new Point();
            public Point Position
            {
                get { return _position; }
                set { _position = value; }
            }
            public Point Size
            {
                get { return _size; }
                set { _size = value; }
            }

            System.Drawing.Color _backColor = System.Drawing.Color.Transparent;
            public System.Drawing.Color BackgroundColor
            {
                get { return _backColor; }
                set { _backColor = value; }
            }

            System.Drawing.Color _textColor = System.Drawing.Color.Black;
            public System.Drawing.Color TextColor
            {
                get { return _textColor; }
                set { _textColor = value; }
            }
            string _text = "";
           
            public string Text
            {
                get
                {
                    // A Rahmen element reads back as empty text whatever was stored, while the
                    // stored value stays in place should EleType change.
                    if (EleType == PDFElementType.Rahmen)
                        return "";

                    return _text;
                }
                set { _text = value; }
            }
            public float FontSize = 10;
            public bool Underline = false;
            public bool Bold = false;
            public Thickness Rahmen = new Thickness();
            public Point LineH1 = new Point();
            public Point LineH2 = new Point();
            public Point LineV1 = new Point();
            public Point LineV2 = new Point();




           /// <summary>
           /// New elements default to fully justified text and, below, to the Textfield type, page
           /// 1 and a 10 point font.
           /// </summary>
           TextAlignment _align = TextAlignment.JUSTIFIED_ALL;
           
            public TextAlignment align { get { return _align; } set { _align = value; } }

            PDFElementType _type = PDFElementType.Textfield;
            public PDFElementType EleType { get { return _type; } set { _type = value; } }


            public string ImgName { get; set; }
            public string Variable = "";
            public string ListenVarSumme = "";



            public class ListenColumns
            {
                public string Name { get; set; }
                public float Width { get; set; }
                public TextAlignment align { get; set; }
                public bool lastBold { get; set; }
                public bool lastUnderline { get; set; }
                public bool summe { get; set; }

            }
            public List<ListenColumns> ListColumns = new List<ListenColumns>();


            public int Page = 1;
            public string DateTimeText = "";


            public class ColumnDefs
            {
                public float Columnwidth = 20;
                public String Named = "";
                public String Key = "";
                public bool IsShown = false;
            }
            public List<ColumnDefs> columns = new List<ColumnDefs>();
        }

        #endregion
        #region event
        /// <summary>
        /// Signature for subscribers that receive zPdfProgress reports.
        /// </summary>
        public delegate void StatusUpdateHandler(object sender, zPdfProgress e);
        #endregion
        #region events
        public class  zPdfProgress
        {
            int _prozent = 0;
            int _current = 0;
            int _maximum = 0;

            int _childprozent = 0;
            int _childcurrent = 0;
            int _childmaximum = 0;

            string _text = "";
            /// <summary>
            /// Both percentages use integer division, so they truncate: current 1 of maximal 3
            /// gives 33. A zero current or zero maximum gives 0 instead of dividing by zero. The
            /// child values are computed the same way, independently of the parent.
            /// </summary>
            public zPdfProgress(int current, int maximal, int childCurrent, int childMaximal, string text = "")
            {
                _prozent = (current == 0) || maximal == 0 ? 0 : (current * 100) / maximal;

                _current = current;
                _maximum = maximal;

                _childprozent = (childCurrent == 0) || childMaximal == 0 ? 0 : (childCurrent * 100) / childMaximal;
                _childcurrent = childCurrent;
                _childmaximum = childMaximal;
               

                _text = text;
            }
            public string ProgressText
            {
                get
                {
                    return _text;
                }
            }

            public int Prozent
            {
                get
                {
                    return _prozent;
                }
            }
            public int ProgressInt
            {
                get
                {
                    return _current;
                }
            }

            public int ProgressMaxInt
            {
                get
                {
                    return _maximum;
                }
            }


            public int ChildProzent
            {
                get
                {
                    return _childprozent;
                }
            }
            public int ChildProgressInt
            {
                get
                {
                    return _childcurrent;
                }
            }

            public int ChildProgressMaxInt
            {
                get
                {
                    return _childmaximum;
                }
            }
        }
        #endregion
        #region Types
        /// <summary>
        /// Element kinds held in PDFElementJson.EleType; the Text getter checks Rahmen.
        /// </summary>
        public enum PDFElementType
        {
            Variable,
            Textfield,
            Datum,
            Trennlinie,
            Rahmen,
            Tabelle,
            TabelleV2,
            Image,
            Checkbox,
            Liste,
            DateTimeText,
            ObjektListe
        }
        
        /// <summary>
        /// The members take the values 0 and 1 by order, and GlobalAuftragSetting.ZahlungTyp stores
        /// those integers, so reordering them would change what stored values mean.
        /// </summary>
        public enum ZahlungsZielTyp
        {
            ArbeitsTage,
            KalenderTage,
        }
        #endregion
    }

}
