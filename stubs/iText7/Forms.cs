// Stand-in for iText 7 (not served here): image data, font programs, the AcroForm of an opened
// document and the HTML conversion, with just the members that zClassPDFExport and 003 call.
// iTextSharp.LGPLv2.Core reads the images, fills the fields and parses the HTML.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using iText.Kernel.Pdf;
using iText.Kernel.Pdf.Annot;
using iText.Layout.Element;
using S = iTextSharp.text;
using SP = iTextSharp.text.pdf;

namespace iText.IO.Image
{
    public class ImageData
    {
        internal S.Image Bild;

        internal ImageData(S.Image bild) { Bild = bild; }
    }

    /// <summary>Named by 003 in a using static; nothing of it is called.</summary>
    public class Jpeg2000ImageData : ImageData
    {
        internal Jpeg2000ImageData(S.Image bild) : base(bild) { }
    }

    public static class ImageDataFactory
    {
        /// <summary>JPEG, PNG, GIF, BMP or TIFF bytes.</summary>
        public static ImageData Create(byte[] bytes) { return new ImageData(S.Image.GetInstance(bytes)); }

        public static ImageData Create(string filename) { return Create(File.ReadAllBytes(filename)); }
    }
}

namespace iText.IO.Font
{
    public class FontProgram
    {
        internal SP.BaseFont Basis;

        internal FontProgram(SP.BaseFont basis) { Basis = basis; }
    }

    public static class FontProgramFactory
    {
        /// <summary>Reads a TrueType font from its bytes; throws when they are no font.</summary>
        public static FontProgram CreateFont(byte[] fontProgram, bool cached)
        {
            return new FontProgram(SP.BaseFont.CreateFont("font.ttf", SP.BaseFont.IDENTITY_H, SP.BaseFont.EMBEDDED, cached, fontProgram, null));
        }
    }
}

namespace iText.IO.Font.Constants
{
    /// <summary>Named by 003 in a using; nothing of it is called.</summary>
    public static class StandardFonts { }
}

namespace iText.Forms
{
    using iText.Forms.Fields;

    public class PdfAcroForm
    {
        readonly PdfDocument dokument;
        readonly SP.AcroFields felder;

        PdfAcroForm(PdfDocument dokument, SP.AcroFields felder) { this.dokument = dokument; this.felder = felder; }

        /// <summary>The form of a document opened with reader and writer, or null when it has none
        /// (createIfNotExist is not supported).</summary>
        public static PdfAcroForm GetAcroForm(PdfDocument document, bool createIfNotExist)
        {
            SP.PdfStamper stamper = document.Stamper;
            if (stamper == null || stamper.Reader.Catalog.Get(SP.PdfName.Acroform) == null)
                return null;
            return new PdfAcroForm(document, stamper.AcroFields);
        }

        /// <summary>The field of that full name, or null.</summary>
        public PdfFormField GetField(string fieldName)
        {
            SP.AcroFields.Item item = felder.GetFieldItem(fieldName);
            if (item == null)
                return null;
            int typ = felder.GetFieldType(fieldName);
            if (typ == SP.AcroFields.FIELD_TYPE_CHECKBOX || typ == SP.AcroFields.FIELD_TYPE_RADIOBUTTON || typ == SP.AcroFields.FIELD_TYPE_PUSHBUTTON)
                return new PdfButtonFormField(felder, fieldName, item);
            return new PdfFormField(felder, fieldName, item);
        }
    }
}

namespace iText.Forms.Fields
{
    public class PdfFormField
    {
        internal readonly SP.AcroFields Felder;
        internal readonly string Name;
        internal readonly SP.AcroFields.Item Eintrag;

        internal PdfFormField(SP.AcroFields felder, string name, SP.AcroFields.Item eintrag)
        {
            Felder = felder; Name = name; Eintrag = eintrag;
        }

        public PdfString GetFieldName() { return new PdfString(Name); }

        public PdfDictionary GetPdfObject() { return new PdfDictionary(Eintrag.GetMerged(0), null); }

        public IList<PdfWidgetAnnotation> GetWidgets()
        {
            return Enumerable.Range(0, Eintrag.Size).Select(i => new PdfWidgetAnnotation(new PdfDictionary(Eintrag.GetWidget(i), null))).ToList();
        }

        /// <summary>Sets the value and redraws the field's appearance.</summary>
        public virtual PdfFormField SetValue(string value)
        {
            Felder.SetField(Name, value);
            return this;
        }
    }

    public class PdfButtonFormField : PdfFormField
    {
        internal PdfButtonFormField(SP.AcroFields felder, string name, SP.AcroFields.Item eintrag) : base(felder, name, eintrag) { }

        /// <summary>"Off" clears a check box; any other value checks it, under the name its
        /// appearance gives the checked state when that differs.</summary>
        public override PdfFormField SetValue(string value)
        {
            string[] zustaende = Felder.GetAppearanceStates(Name) ?? new string[0];
            if (value != "Off" && !zustaende.Contains(value))
                value = zustaende.FirstOrDefault(z => z != "Off") ?? value;
            return base.SetValue(value);
        }
    }
}

namespace iText.Html2pdf
{
    public static class HtmlConverter
    {
        /// <summary>The HTML's top-level blocks, each as a Div that is set as a whole.</summary>
        public static IList<IElement> ConvertToElements(string html)
        {
            List<IElement> bloecke = new List<IElement>();
            foreach (S.IElement e in S.html.simpleparser.HtmlWorker.ParseToList(new StringReader(html), null))
            {
                Div block = new Div();
                block.Html = e;
                if (e is S.Paragraph p)
                {
                    if (p.SpacingBefore > 0) block.SetMarginTop(p.SpacingBefore);
                    if (p.SpacingAfter > 0) block.SetMarginBottom(p.SpacingAfter);
                }
                foreach (S.Chunk c in e.Chunks)
                    block.Kinder.Add(new Text(c.Content));
                bloecke.Add(block);
            }
            return bloecke;
        }
    }
}
