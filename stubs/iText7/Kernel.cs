// Stand-in for iText 7 (not served here), kernel part: documents, pages, page canvas, colours,
// fonts and PDF objects, with just the members that zClassPDFExport and 003 call. The work
// is done by iTextSharp.LGPLv2.Core: a new document draws each page into its own template and
// writes the pages in order on Close; an opened document (reader and writer) is stamped.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using S = iTextSharp.text;
using SP = iTextSharp.text.pdf;

namespace iText.Kernel.Geom
{
    public class Rectangle
    {
        protected float x, y, width, height;

        public Rectangle(float x, float y, float width, float height)
        {
            this.x = x; this.y = y; this.width = width; this.height = height;
        }

        public Rectangle(float width, float height) : this(0, 0, width, height) { }

        public float GetX() { return x; }
        public float GetY() { return y; }
        public float GetWidth() { return width; }
        public float GetHeight() { return height; }
        public float GetBottom() { return y; }
        public float GetRight() { return x + width; }
        public float GetTop() { return y + height; }
    }

    public class PageSize : Rectangle
    {
        public static readonly PageSize A4 = new PageSize(595, 842);

        public PageSize(float width, float height) : base(0, 0, width, height) { }

        public PageSize(Rectangle box) : base(box.GetX(), box.GetY(), box.GetWidth(), box.GetHeight()) { }

        /// <summary>The same page turned by 90 degrees (landscape from portrait).</summary>
        public PageSize Rotate() { return new PageSize(height, width); }
    }
}

namespace iText.Kernel.Colors
{
    public class Color
    {
        internal S.BaseColor Farbe;

        internal Color(S.BaseColor farbe) { Farbe = farbe; }

        public static DeviceCmyk ConvertRgbToCmyk(DeviceRgb rgb)
        {
            float r = rgb.Farbe.R / 255f, g = rgb.Farbe.G / 255f, b = rgb.Farbe.B / 255f;
            float k = 1 - Math.Max(r, Math.Max(g, b));
            if (k >= 1) return new DeviceCmyk(0, 0, 0, 1);
            return new DeviceCmyk((1 - r - k) / (1 - k), (1 - g - k) / (1 - k), (1 - b - k) / (1 - k), k);
        }
    }

    public class DeviceRgb : Color
    {
        public DeviceRgb(int r, int g, int b) : base(new S.BaseColor(r, g, b)) { }

        /// <summary>The alpha of the System.Drawing colour is not used.</summary>
        public DeviceRgb(System.Drawing.Color color) : this(color.R, color.G, color.B) { }
    }

    public class DeviceCmyk : Color
    {
        public DeviceCmyk(float c, float m, float y, float k) : base(new SP.CmykColor(c, m, y, k)) { }
    }

    public static class ColorConstants
    {
        public static readonly Color BLACK = new DeviceRgb(0, 0, 0);
    }
}

namespace iText.Kernel.Font
{
    public class PdfFont
    {
        internal SP.BaseFont Basis;

        internal PdfFont(SP.BaseFont basis) { Basis = basis; }

        /// <summary>Helvetica, the font used where no element or canvas names one.</summary>
        internal static readonly PdfFont Standard = PdfFontFactory.CreateRegisteredFont("helvetica");
    }

    public static class PdfFontFactory
    {
        public enum EmbeddingStrategy
        {
            FORCE_EMBEDDED,
            FORCE_NOT_EMBEDDED,
            PREFER_EMBEDDED,
            PREFER_NOT_EMBEDDED
        }

        // The 14 standard PDF fonts, registered under their lower-case names.
        static readonly string[] Registriert =
        {
            SP.BaseFont.COURIER, SP.BaseFont.COURIER_BOLD, SP.BaseFont.COURIER_BOLDOBLIQUE, SP.BaseFont.COURIER_OBLIQUE,
            SP.BaseFont.HELVETICA, SP.BaseFont.HELVETICA_BOLD, SP.BaseFont.HELVETICA_BOLDOBLIQUE, SP.BaseFont.HELVETICA_OBLIQUE,
            SP.BaseFont.SYMBOL, SP.BaseFont.TIMES_ROMAN, SP.BaseFont.TIMES_BOLD, SP.BaseFont.TIMES_BOLDITALIC,
            SP.BaseFont.TIMES_ITALIC, SP.BaseFont.ZAPFDINGBATS
        };

        public static ICollection<string> GetRegisteredFonts()
        {
            return Registriert.Select(n => n.ToLowerInvariant()).ToList();
        }

        public static PdfFont CreateRegisteredFont(string fontName)
        {
            string name = Registriert.FirstOrDefault(n => string.Equals(n, fontName, StringComparison.OrdinalIgnoreCase));
            if (name == null)
                throw new ArgumentException("Font is not registered: " + fontName);
            string encoding = name == SP.BaseFont.SYMBOL || name == SP.BaseFont.ZAPFDINGBATS ? SP.BaseFont.CP1252 : SP.BaseFont.WINANSI;
            return new PdfFont(SP.BaseFont.CreateFont(name, encoding, SP.BaseFont.NOT_EMBEDDED));
        }

        /// <summary>A TrueType font from its bytes, with Unicode (Identity-H) encoding.</summary>
        public static PdfFont CreateFont(byte[] fontProgram, EmbeddingStrategy embeddingStrategy)
        {
            bool einbetten = embeddingStrategy != EmbeddingStrategy.FORCE_NOT_EMBEDDED;
            return new PdfFont(SP.BaseFont.CreateFont("font.ttf", SP.BaseFont.IDENTITY_H, einbetten, false, fontProgram, null));
        }
    }
}

namespace iText.Kernel.Pdf
{
    public class PdfWriter
    {
        internal Stream Ziel;

        public PdfWriter(Stream os) { Ziel = os; }

        public PdfWriter(string filename) : this(new FileStream(filename, FileMode.Create, FileAccess.Write)) { }

        public void Close() { Ziel.Close(); }
    }

    public class PdfReader
    {
        internal SP.PdfReader Quelle;

        public PdfReader(Stream inputStream) { Quelle = new SP.PdfReader(inputStream); }

        public PdfReader(string filename) { Quelle = new SP.PdfReader(filename); }

        public void Close() { Quelle.Close(); }
    }

    public class PdfPage
    {
        internal PdfDocument Dokument;
        internal Geom.Rectangle MediaBox;
        internal int Drehung;
        SP.PdfContentByte _inhalt;

        internal PdfPage(PdfDocument dokument, Geom.Rectangle mediaBox, int drehung, SP.PdfContentByte inhalt)
        {
            Dokument = dokument; MediaBox = mediaBox; Drehung = drehung; _inhalt = inhalt;
        }

        /// <summary>The content every canvas on this page draws into (template or stamp layer).</summary>
        internal SP.PdfContentByte Inhalt
        {
            get
            {
                if (_inhalt == null)
                    _inhalt = Dokument.NeueSeitenVorlage(MediaBox);
                return _inhalt;
            }
        }

        public Geom.Rectangle GetPageSize() { return MediaBox; }

        public Geom.Rectangle GetMediaBox() { return MediaBox; }

        public int GetRotation() { return Drehung; }

        public Geom.Rectangle GetPageSizeWithRotation()
        {
            if (Drehung % 180 == 0) return MediaBox;
            return new Geom.Rectangle(MediaBox.GetY(), MediaBox.GetX(), MediaBox.GetHeight(), MediaBox.GetWidth());
        }

        /// <summary>Pages are written on Close; nothing to do here.</summary>
        public void Flush() { }
    }

    public class PdfDocument
    {
        readonly PdfWriter writer;
        readonly PdfReader reader;
        readonly SP.PdfStamper stamper;
        S.Document neu;
        SP.PdfWriter neuSchreiber;
        readonly List<PdfPage> seiten = new List<PdfPage>();
        Geom.PageSize standardGroesse = Geom.PageSize.A4;
        internal readonly List<SP.PdfTemplate> Vorlagen = new List<SP.PdfTemplate>();
        bool geschlossen;

        /// <summary>A new, empty document written to writer on Close.</summary>
        public PdfDocument(PdfWriter writer) { this.writer = writer; }

        /// <summary>An existing document, read only.</summary>
        public PdfDocument(PdfReader reader)
        {
            this.reader = reader;
            SeitenLesen(false);
        }

        /// <summary>An existing document whose pages and form are changed and written to writer.</summary>
        public PdfDocument(PdfReader reader, PdfWriter writer)
        {
            this.reader = reader;
            this.writer = writer;
            stamper = new SP.PdfStamper(reader.Quelle, writer.Ziel);
            SeitenLesen(true);
        }

        void SeitenLesen(bool stempeln)
        {
            for (int i = 1; i <= reader.Quelle.NumberOfPages; i++)
            {
                S.Rectangle box = reader.Quelle.GetPageSize(i);
                seiten.Add(new PdfPage(this, new Geom.Rectangle(box.Left, box.Bottom, box.Width, box.Height),
                    reader.Quelle.GetPageRotation(i), stempeln ? stamper.GetOverContent(i) : null));
            }
        }

        internal SP.PdfStamper Stamper { get { return stamper; } }

        /// <summary>The writer that owns templates and form XObjects of this document.</summary>
        internal SP.PdfWriter Schreiber
        {
            get
            {
                if (stamper != null) return stamper.Writer;
                if (neu == null)
                {
                    // The document is opened with the size of its first page.
                    neu = new S.Document(new S.Rectangle(standardGroesse.GetWidth(), standardGroesse.GetHeight()), 0, 0, 0, 0);
                    neuSchreiber = SP.PdfWriter.GetInstance(neu, writer.Ziel);
                    neu.Open();
                }
                return neuSchreiber;
            }
        }

        internal SP.PdfContentByte NeueSeitenVorlage(Geom.Rectangle box)
        {
            if (reader != null)
                throw new InvalidOperationException("The document is opened for reading only.");
            SP.PdfTemplate vorlage = SP.PdfTemplate.CreateTemplate(Schreiber, box.GetWidth(), box.GetHeight());
            return vorlage;
        }

        public PdfPage AddNewPage()
        {
            // Pages can be added only to a new document in this stub; iText 7 also adds pages to a
            // document opened with a reader and a writer.
            if (reader != null)
                throw new InvalidOperationException("Pages are added only to a new document.");
            if (neu == null)
                _ = Schreiber;
            PdfPage seite = new PdfPage(this, new Geom.Rectangle(0, 0, standardGroesse.GetWidth(), standardGroesse.GetHeight()), 0, null);
            seiten.Add(seite);
            return seite;
        }

        /// <summary>A new page of the given size (003's table export).</summary>
        public PdfPage AddNewPage(Geom.PageSize pageSize)
        {
            Geom.PageSize vorher = standardGroesse;
            standardGroesse = pageSize;
            PdfPage seite = AddNewPage();
            standardGroesse = vorher;
            return seite;
        }

        public int GetNumberOfPages() { return seiten.Count; }

        public PdfPage GetPage(int pageNum)
        {
            if (pageNum < 1 || pageNum > seiten.Count)
                throw new ArgumentOutOfRangeException(nameof(pageNum), "Requested page number " + pageNum + " is out of bounds.");
            return seiten[pageNum - 1];
        }

        public Geom.PageSize GetDefaultPageSize() { return standardGroesse; }

        internal void SetDefaultPageSize(Geom.PageSize pageSize) { standardGroesse = pageSize; }

        /// <summary>Writes the document; a second call does nothing.</summary>
        public void Close()
        {
            if (geschlossen) return;
            geschlossen = true;
            if (stamper != null)
            {
                foreach (SP.PdfTemplate t in Vorlagen)
                    AlsXObjectMelden(stamper.Writer, t);
                stamper.Close();
            }
            else if (writer != null)
            {
                if (seiten.Count == 0)
                    throw new InvalidOperationException("Document has no pages.");
                for (int i = 0; i < seiten.Count; i++)
                {
                    Geom.Rectangle box = seiten[i].MediaBox;
                    if (i > 0)
                    {
                        neu.SetPageSize(new S.Rectangle(box.GetWidth(), box.GetHeight()));
                        neu.NewPage();
                    }
                    neuSchreiber.DirectContent.AddTemplate((SP.PdfTemplate)seiten[i].Inhalt, 0, 0);
                }
                neu.Close();
            }
            else
            {
                reader.Close();
            }
        }

        // A form XObject that is only referenced from a dictionary (an appearance) is not written by
        // iTextSharp unless it is registered with the writer, which its public API does only when
        // drawing it; the registration is called directly.
        static void AlsXObjectMelden(SP.PdfWriter schreiber, SP.PdfTemplate vorlage)
        {
            typeof(SP.PdfWriter).GetMethod("AddDirectTemplateSimple", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .Invoke(schreiber, new object[] { vorlage, null });
        }
    }

    public class PdfObject
    {
        internal SP.PdfObject Objekt;

        internal PdfObject(SP.PdfObject objekt) { Objekt = objekt; }
    }

    public class PdfName : PdfObject
    {
        public static readonly PdfName AP = new PdfName(SP.PdfName.Ap);
        public static readonly PdfName N = new PdfName(SP.PdfName.N);
        public static readonly PdfName Rect = new PdfName(SP.PdfName.Rect);

        internal PdfName(SP.PdfName name) : base(name) { }
    }

    public class PdfString : PdfObject
    {
        internal PdfString(string wert) : base(new SP.PdfString(wert)) { }

        public override string ToString() { return ((SP.PdfString)Objekt).ToUnicodeString(); }
    }

    public class PdfDictionary : PdfObject
    {
        internal Action Geaendert;

        public PdfDictionary() : base(new SP.PdfDictionary()) { }

        internal PdfDictionary(SP.PdfDictionary dict, Action geaendert) : base(dict) { Geaendert = geaendert; }

        SP.PdfDictionary Dict { get { return (SP.PdfDictionary)Objekt; } }

        public PdfObject Put(PdfName key, PdfObject value)
        {
            Dict.Put((SP.PdfName)key.Objekt, value.Objekt);
            Geaendert?.Invoke();
            // Returns the dictionary itself; iText 7 returns the value that was stored under the
            // key before, or null if there was none.
            return this;
        }

        /// <summary>The array under key as a rectangle, or null when there is none.</summary>
        public Geom.Rectangle GetAsRectangle(PdfName key)
        {
            SP.PdfArray a = Dict.GetAsArray((SP.PdfName)key.Objekt);
            if (a == null || a.Size < 4) return null;
            float x1 = a.GetAsNumber(0).FloatValue, y1 = a.GetAsNumber(1).FloatValue;
            float x2 = a.GetAsNumber(2).FloatValue, y2 = a.GetAsNumber(3).FloatValue;
            return new Geom.Rectangle(Math.Min(x1, x2), Math.Min(y1, y2), Math.Abs(x2 - x1), Math.Abs(y2 - y1));
        }
    }
}

namespace iText.Kernel.Pdf.Canvas
{
    /// <summary>Path drawing on one page, in PDF user space (origin bottom left).</summary>
    public class PdfCanvas
    {
        internal SP.PdfContentByte Inhalt;

        public PdfCanvas(PdfPage page) { Inhalt = page.Inhalt; }

        internal PdfCanvas(SP.PdfContentByte inhalt) { Inhalt = inhalt; }

        public PdfCanvas SetStrokeColor(Colors.Color color) { Inhalt.SetColorStroke(color.Farbe); return this; }
        public PdfCanvas SetLineWidth(float lineWidth) { Inhalt.SetLineWidth(lineWidth); return this; }
        public PdfCanvas MoveTo(double x, double y) { Inhalt.MoveTo((float)x, (float)y); return this; }
        public PdfCanvas LineTo(double x, double y) { Inhalt.LineTo((float)x, (float)y); return this; }
        public PdfCanvas Rectangle(Geom.Rectangle rectangle) { Inhalt.Rectangle(rectangle.GetX(), rectangle.GetY(), rectangle.GetWidth(), rectangle.GetHeight()); return this; }
        public PdfCanvas Circle(double x, double y, double r) { Inhalt.Circle((float)x, (float)y, (float)r); return this; }
        public PdfCanvas Stroke() { Inhalt.Stroke(); return this; }
    }
}

namespace iText.Kernel.Pdf.Xobject
{
    /// <summary>A form XObject of the given size; Canvas(PdfFormXObject, PdfDocument) draws into it.</summary>
    public class PdfFormXObject
    {
        internal Geom.Rectangle BBox;
        internal SP.PdfTemplate Vorlage;

        public PdfFormXObject(Geom.Rectangle bbox) { BBox = bbox; }

        internal SP.PdfTemplate VorlageIn(PdfDocument dokument)
        {
            if (Vorlage == null)
            {
                Vorlage = SP.PdfTemplate.CreateTemplate(dokument.Schreiber, BBox.GetWidth(), BBox.GetHeight());
                dokument.Vorlagen.Add(Vorlage);
            }
            return Vorlage;
        }

        public PdfObject GetPdfObject()
        {
            // This stub throws until a Canvas has drawn the form into a document, and it returns a
            // reference to the template. In iText 7 the form's stream exists from construction,
            // and GetPdfObject returns that stream.
            if (Vorlage == null)
                throw new InvalidOperationException("The form XObject has not been drawn into a document.");
            return new PdfObject(Vorlage.IndirectReference);
        }
    }
}

namespace iText.Kernel.Pdf.Annot
{
    public class PdfWidgetAnnotation
    {
        readonly PdfDictionary dict;

        internal PdfWidgetAnnotation(PdfDictionary dict) { this.dict = dict; }

        public PdfDictionary GetPdfObject() { return dict; }
    }
}
