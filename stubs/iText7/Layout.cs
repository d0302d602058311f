// Stand-in for iText 7 (not served here), layout part: Document, Canvas, Paragraph, Text, Image,
// Div, borders, alignments and the renderer calls that measure a paragraph, with just the members
// that zClassPDFExport and 003 call. Text is set with iTextSharp's ColumnText, images and
// lines are drawn on the page's content.
using System;
using System.Collections.Generic;
using System.Linq;
using iText.Kernel.Colors;
using iText.Kernel.Font;
using iText.Kernel.Geom;
using iText.Kernel.Pdf;
using iText.Kernel.Pdf.Canvas;
using iText.Kernel.Pdf.Xobject;
using iText.Layout.Borders;
using iText.Layout.Element;
using iText.Layout.Layout;
using iText.Layout.Properties;
using iText.Layout.Renderer;
using S = iTextSharp.text;
using SP = iTextSharp.text.pdf;

namespace iText.Layout.Properties
{
    // Members keep iText's order: templates store alignments as their int values.
    public enum TextAlignment { LEFT, CENTER, RIGHT, JUSTIFIED, JUSTIFIED_ALL }

    public enum HorizontalAlignment { LEFT, CENTER, RIGHT }

    public enum VerticalAlignment { TOP, MIDDLE, BOTTOM }

    public class UnitValue
    {
        readonly float wert;

        internal UnitValue(float wert) { this.wert = wert; }

        public float GetValue() { return wert; }
    }
}

namespace iText.Layout.Borders
{
    public abstract class Border
    {
        internal float Breite;

        protected Border(float width) { Breite = width; }

    }

    public class SolidBorder : Border
    {
        public SolidBorder(float width) : base(width) { }
    }
}

namespace iText.Layout.Element
{
    public interface IElement
    {
        bool HasProperty(int property);
        T GetOwnProperty<T>(int property);
    }

    public interface IBlockElement : IElement
    {
        IList<IElement> GetChildren();
    }

    /// <summary>The properties every element, Canvas and Document share, and how an element is
    /// measured and drawn.</summary>
    public abstract class PropertyContainer
    {
        internal PdfFont Schrift;
        internal float? Groesse;
        internal Color SchriftFarbe;
        internal bool Fett, Kursiv;
        internal float UnterstrichDicke, UnterstrichY;
        internal TextAlignment? Ausrichtung;
        internal HorizontalAlignment? HAusrichtung;
        internal VerticalAlignment? VAusrichtung;
        internal Color Hintergrund;
        internal Border RandOben, RandRechts, RandUnten, RandLinks;
        internal float? AbstandOben, AbstandUnten, AbstandLinks, AbstandRechts;
        internal float InnenLinks;
        internal UnitValue Breite, Hoehe;
        internal int? FixSeite;
        internal float? FixLinks, FixUnten;
        internal bool Fuellen, AutoSkalieren;
        internal readonly List<IElement> Kinder = new List<IElement>();
        internal PropertyContainer Eltern;

        // iText's property numbers for the margins, as callers read them with GetOwnProperty.
        const int MARGIN_BOTTOM = 43, MARGIN_LEFT = 44, MARGIN_RIGHT = 45, MARGIN_TOP = 46;

        float? Abstand(int property)
        {
            switch (property)
            {
                case MARGIN_BOTTOM: return AbstandUnten;
                case MARGIN_LEFT: return AbstandLinks;
                case MARGIN_RIGHT: return AbstandRechts;
                case MARGIN_TOP: return AbstandOben;
                default: return null;
            }
        }

        /// <summary>
        /// Only the four margin property numbers are known here, and any other number reports
        /// false. iText 7 looks up every property.
        /// </summary>
        public bool HasProperty(int property) { return Abstand(property) != null; }

        public T GetOwnProperty<T>(int property)
        {
            float? wert = Abstand(property);
            return wert == null ? default(T) : (T)(object)new UnitValue(wert.Value);
        }

        /// <summary>Top and bottom margin an element has when none is set.</summary>
        internal virtual float StandardAbstand { get { return 0; } }

        internal float Oben { get { return AbstandOben ?? StandardAbstand; } }
        internal float Unten { get { return AbstandUnten ?? StandardAbstand; } }
        static float Rand(Border b) { return b == null ? 0 : b.Breite; }

        internal PdfFont SchriftGeerbt { get { return Schrift ?? Eltern?.SchriftGeerbt ?? PdfFont.Standard; } }
        internal float GroesseGeerbt { get { return Groesse ?? Eltern?.GroesseGeerbt ?? 12; } }
        internal Color FarbeGeerbt { get { return SchriftFarbe ?? Eltern?.FarbeGeerbt ?? ColorConstants.BLACK; } }
        internal bool FettGeerbt { get { return Fett || (Eltern?.FettGeerbt ?? false); } }
        internal bool KursivGeerbt { get { return Kursiv || (Eltern?.KursivGeerbt ?? false); } }
        internal float UnterstrichGeerbt { get { return UnterstrichDicke > 0 ? UnterstrichDicke : (Eltern?.UnterstrichGeerbt ?? 0); } }
        internal TextAlignment AusrichtungGeerbt { get { return Ausrichtung ?? Eltern?.AusrichtungGeerbt ?? TextAlignment.LEFT; } }

        /// <summary>Height of the content (inside borders) at the given content width.</summary>
        internal virtual float InhaltHoehe(float breite, float verfuegbar) { return 0; }

        /// <summary>Draws the content into the box whose top left corner is (links, oben).</summary>
        internal virtual void InhaltZeichnen(SP.PdfContentByte cb, float links, float oben, float breite, float hoehe) { }

        /// <summary>Width the element takes when set at most verfuegbar wide.</summary>
        internal virtual float GesamtBreite(float verfuegbar)
        {
            return Breite != null ? Breite.GetValue() + (AbstandLinks ?? 0) + (AbstandRechts ?? 0) : verfuegbar;
        }

        /// <summary>Total height with margins and borders when laid out breite wide.</summary>
        internal float GesamtHoehe(float breite, float verfuegbar)
        {
            float innen = breite - (AbstandLinks ?? 0) - (AbstandRechts ?? 0) - Rand(RandLinks) - Rand(RandRechts) - InnenLinks;
            float rahmen = Oben + Unten + Rand(RandOben) + Rand(RandUnten);
            float h = Hoehe != null ? Hoehe.GetValue() : Fuellen ? verfuegbar - rahmen : InhaltHoehe(innen, verfuegbar - rahmen);
            return h + rahmen;
        }

        /// <summary>Draws the element with its lower left margin corner at (links, unten).</summary>
        internal void Zeichnen(SP.PdfContentByte cb, float links, float unten, float breite, float verfuegbar)
        {
            float hoehe = GesamtHoehe(breite, verfuegbar);
            float x1 = links + (AbstandLinks ?? 0), x2 = links + breite - (AbstandRechts ?? 0);
            float y1 = unten + Unten, y2 = unten + hoehe - Oben;
            cb.SaveState();
            if (Hintergrund != null)
            {
                cb.SetColorFill(Hintergrund.Farbe);
                cb.Rectangle(x1, y1, x2 - x1, y2 - y1);
                cb.Fill();
            }
            InhaltZeichnen(cb, x1 + Rand(RandLinks) + InnenLinks, y2 - Rand(RandOben), x2 - x1 - Rand(RandLinks) - Rand(RandRechts) - InnenLinks, y2 - y1 - Rand(RandOben) - Rand(RandUnten));
            Linie(cb, RandOben, x1, y2 - Rand(RandOben) / 2, x2, y2 - Rand(RandOben) / 2);
            Linie(cb, RandUnten, x1, y1 + Rand(RandUnten) / 2, x2, y1 + Rand(RandUnten) / 2);
            Linie(cb, RandLinks, x1 + Rand(RandLinks) / 2, y1, x1 + Rand(RandLinks) / 2, y2);
            Linie(cb, RandRechts, x2 - Rand(RandRechts) / 2, y1, x2 - Rand(RandRechts) / 2, y2);
            cb.RestoreState();
        }

        static void Linie(SP.PdfContentByte cb, Border b, float xa, float ya, float xe, float ye)
        {
            if (b == null || b.Breite <= 0) return;
            cb.SetColorStroke(ColorConstants.BLACK.Farbe);
            cb.SetLineWidth(b.Breite);
            cb.MoveTo(xa, ya);
            cb.LineTo(xe, ye);
            cb.Stroke();
        }

        /// <summary>The text of this element and its Text children as one phrase.</summary>
        internal S.Phrase Satz(string text)
        {
            S.Phrase satz = new S.Phrase();
            if (text != null)
                satz.Add(Stueck(text, this));
            foreach (Text t in Kinder.OfType<Text>())
                satz.Add(Stueck(t.Inhalt, t));
            return satz;
        }

        static S.Chunk Stueck(string text, PropertyContainer stil)
        {
            float groesse = stil.GroesseGeerbt;
            S.BaseColor farbe = stil.FarbeGeerbt.Farbe;
            S.Chunk stueck = new S.Chunk(text, new S.Font(stil.SchriftGeerbt.Basis, groesse, S.Font.NORMAL, farbe));
            // Bold and italic are simulated, as for any font: stroked outline and slanted glyphs.
            if (stil.FettGeerbt)
                stueck.SetTextRenderMode(SP.PdfContentByte.TEXT_RENDER_MODE_FILL_STROKE, groesse / 30f, farbe);
            if (stil.KursivGeerbt)
                stueck.SetSkew(0, 12);
            float dicke = stil.UnterstrichGeerbt;
            if (dicke > 0)
                stueck.SetUnderline(dicke, stil.UnterstrichY);
            return stueck;
        }

        internal static int AlsAusrichtung(TextAlignment a)
        {
            switch (a)
            {
                case TextAlignment.CENTER: return S.Element.ALIGN_CENTER;
                case TextAlignment.RIGHT: return S.Element.ALIGN_RIGHT;
                case TextAlignment.JUSTIFIED: return S.Element.ALIGN_JUSTIFIED;
                case TextAlignment.JUSTIFIED_ALL: return S.Element.ALIGN_JUSTIFIED_ALL;
                default: return S.Element.ALIGN_LEFT;
            }
        }

        /// <summary>Sets the phrase (or block) from the top of the column down; returns the height it
        /// takes. Without a canvas it is only measured.</summary>
        internal static float Setzen(SP.PdfContentByte cb, S.Phrase satz, S.IElement block, int ausrichtung, float links, float oben, float breite)
        {
            SP.ColumnText spalte = new SP.ColumnText(cb);
            spalte.SetSimpleColumn(links, oben - 100000f, links + breite, oben);
            spalte.SetLeading(0, 1.35f);
            spalte.UseAscender = true;
            spalte.Alignment = ausrichtung;
            if (block != null)
                spalte.AddElement(block);
            else if (satz.Count == 0 || satz.Content.Length == 0)
                return 0;
            else
                spalte.AddText(satz);
            spalte.Go(cb == null);
            return oben - spalte.YLine - spalte.Descender;
        }
    }

    public abstract class ElementPropertyContainer<T> : PropertyContainer where T : ElementPropertyContainer<T>
    {
        T Ich { get { return (T)this; } }

        public T SetFont(PdfFont font) { Schrift = font; return Ich; }
        public T SetFontSize(float fontSize) { Groesse = fontSize; return Ich; }
        public T SetFontColor(Color fontColor) { SchriftFarbe = fontColor; return Ich; }
        public T SetBold() { Fett = true; return Ich; }
        public T SetItalic() { Kursiv = true; return Ich; }
        public T SetUnderline() { return SetUnderline(0.75f, -3); }
        /// <summary>A line thickness of 0 draws no line.</summary>
        public T SetUnderline(float thickness, float yPosition) { UnterstrichDicke = thickness; UnterstrichY = yPosition; return Ich; }
        public T SetTextAlignment(TextAlignment alignment) { Ausrichtung = alignment; return Ich; }
        public T SetHorizontalAlignment(HorizontalAlignment horizontalAlignment) { HAusrichtung = horizontalAlignment; return Ich; }
        public T SetBackgroundColor(Color backgroundColor) { Hintergrund = backgroundColor; return Ich; }
        public T SetBorder(Border border) { RandOben = RandRechts = RandUnten = RandLinks = border; return Ich; }
        public T SetBorderTop(Border border) { RandOben = border; return Ich; }
        public T SetBorderRight(Border border) { RandRechts = border; return Ich; }
        public T SetBorderBottom(Border border) { RandUnten = border; return Ich; }
        public T SetBorderLeft(Border border) { RandLinks = border; return Ich; }
        public T SetMargin(float commonMargin) { AbstandOben = AbstandUnten = AbstandLinks = AbstandRechts = commonMargin; return Ich; }
        public T SetMarginTop(float value) { AbstandOben = value; return Ich; }
        public T SetMarginBottom(float value) { AbstandUnten = value; return Ich; }
        public T SetPaddingLeft(float value) { InnenLinks = value; return Ich; }
        public T SetWidth(float width) { Breite = new UnitValue(width); return Ich; }
        public T SetHeight(float height) { Hoehe = new UnitValue(height); return Ich; }
        public UnitValue GetWidth() { return Breite; }
        public UnitValue GetHeight() { return Hoehe; }
        /// <summary>Lays the element at (left, bottom) with the given width; Document.Add puts it on
        /// pageNumber, a Canvas on its own page.</summary>
        public T SetFixedPosition(int pageNumber, float left, float bottom, float width) { FixSeite = pageNumber; return SetFixedPosition(left, bottom, width); }
        public T SetFixedPosition(float left, float bottom, float width) { FixLinks = left; FixUnten = bottom; return SetWidth(width); }
        /// <summary>Elements are placed whole on one page anyway.</summary>
        public T SetKeepTogether(bool keepTogether) { return Ich; }
    }

    public abstract class BlockElement<T> : ElementPropertyContainer<T>, IBlockElement where T : BlockElement<T>
    {
        public IList<IElement> GetChildren() { return Kinder; }

        public T SetVerticalAlignment(VerticalAlignment verticalAlignment) { VAusrichtung = verticalAlignment; return (T)this; }

        /// <summary>The element takes all the height left in its area.</summary>
        public T SetFillAvailableArea(bool fillArea) { Fuellen = fillArea; return (T)this; }

        public IRenderer CreateRendererSubTree() { return new ElementRenderer(this); }
    }

    public class Text : ElementPropertyContainer<Text>, IElement
    {
        internal string Inhalt;

        public Text(string text) { Inhalt = text; }
    }

    public class Paragraph : BlockElement<Paragraph>
    {
        internal string Inhalt;

        public Paragraph() { }

        /// <summary>
        /// The text is kept apart from the children here, so GetChildren gives an empty list. iText
        /// 7 adds the text as a Text child.
        /// </summary>
        public Paragraph(string text) { Inhalt = text; }

        public Paragraph(Text text) { Add(text); }

        public Paragraph Add(Text text) { Kinder.Add(text); text.Eltern = this; return this; }

        /// <summary>A paragraph has 4 points above and below unless a margin is set.</summary>
        internal override float StandardAbstand { get { return 4; } }

        internal override float InhaltHoehe(float breite, float verfuegbar)
        {
            return Setzen(null, Satz(Inhalt), null, AlsAusrichtung(AusrichtungGeerbt), 0, 0, breite);
        }

        internal override void InhaltZeichnen(SP.PdfContentByte cb, float links, float oben, float breite, float hoehe)
        {
            Setzen(cb, Satz(Inhalt), null, AlsAusrichtung(AusrichtungGeerbt), links, oben, breite);
        }
    }

    /// <summary>Named by 003 in a using alias; nothing of it is called.</summary>
    public class Table : BlockElement<Table> { }

    public class Div : BlockElement<Div>
    {
        /// <summary>A block converted from HTML, set as a whole.</summary>
        internal S.IElement Html;

        public Div() { }

        public Div Add(Image element) { Kinder.Add(element); element.Eltern = this; return this; }

        IEnumerable<PropertyContainer> Bloecke { get { return Kinder.OfType<PropertyContainer>(); } }

        internal override float InhaltHoehe(float breite, float verfuegbar)
        {
            if (Html != null)
                return Setzen(null, null, Html, AlsAusrichtung(AusrichtungGeerbt), 0, 0, breite);
            return Bloecke.Sum(k => k.GesamtHoehe(Math.Min(k.GesamtBreite(breite), breite), verfuegbar));
        }

        internal override void InhaltZeichnen(SP.PdfContentByte cb, float links, float oben, float breite, float hoehe)
        {
            if (Html != null)
            {
                Setzen(cb, null, Html, AlsAusrichtung(AusrichtungGeerbt), links, oben, breite);
                return;
            }
            // Children are stacked from the top; the vertical alignment moves the stack as a whole.
            float belegt = Bloecke.Sum(k => k.GesamtHoehe(Math.Min(k.GesamtBreite(breite), breite), hoehe));
            float y = oben - (VAusrichtung == VerticalAlignment.MIDDLE ? (hoehe - belegt) / 2 : VAusrichtung == VerticalAlignment.BOTTOM ? hoehe - belegt : 0);
            foreach (PropertyContainer k in Bloecke)
            {
                float b = Math.Min(k.GesamtBreite(breite), breite);
                float h = k.GesamtHoehe(b, hoehe);
                float x = k.HAusrichtung == HorizontalAlignment.CENTER ? links + (breite - b) / 2 : k.HAusrichtung == HorizontalAlignment.RIGHT ? links + breite - b : links;
                k.Zeichnen(cb, x, y - h, b, hoehe);
                y -= h;
            }
        }
    }

    public class Image : ElementPropertyContainer<Image>, IElement
    {
        readonly iText.IO.Image.ImageData daten;

        public Image(iText.IO.Image.ImageData img) { daten = img; }

        public float GetImageWidth() { return daten.Bild.Width; }

        public float GetImageHeight() { return daten.Bild.Height; }

        /// <summary>The image is scaled to fit the area it is laid in, keeping its proportions.</summary>
        public Image SetAutoScale(bool autoScale) { AutoSkalieren = autoScale; return this; }

        // A width or height that is not set follows from the other one and the image's proportions.
        float[] Masse(float verfuegbarBreite, float verfuegbarHoehe)
        {
            float w = daten.Bild.Width, h = daten.Bild.Height;
            if (AutoSkalieren)
            {
                float f = Math.Min(verfuegbarBreite / w, verfuegbarHoehe / h);
                return new[] { w * f, h * f };
            }
            if (Breite != null && Hoehe != null) return new[] { Breite.GetValue(), Hoehe.GetValue() };
            if (Breite != null) return new[] { Breite.GetValue(), h * Breite.GetValue() / w };
            if (Hoehe != null) return new[] { w * Hoehe.GetValue() / h, Hoehe.GetValue() };
            return new[] { w, h };
        }

        internal override float GesamtBreite(float verfuegbar) { return Masse(verfuegbar, float.MaxValue)[0]; }

        internal override float InhaltHoehe(float breite, float verfuegbar) { return Masse(breite, verfuegbar)[1]; }

        internal override void InhaltZeichnen(SP.PdfContentByte cb, float links, float oben, float breite, float hoehe)
        {
            float[] m = Masse(breite, hoehe);
            S.Image bild = S.Image.GetInstance(daten.Bild);
            bild.ScaleAbsolute(m[0], m[1]);
            bild.SetAbsolutePosition(links, oben - m[1]);
            cb.AddImage(bild);
        }
    }
}

namespace iText.Layout.Layout
{
    public class LayoutArea
    {
        readonly int seite;
        readonly Rectangle bbox;

        public LayoutArea(int pageNumber, Rectangle bBox) { seite = pageNumber; bbox = bBox; }

        public Rectangle GetBBox() { return bbox; }

        public int GetPageNumber() { return seite; }
    }

    public class LayoutContext
    {
        internal readonly LayoutArea Bereich;

        public LayoutContext(LayoutArea area) { Bereich = area; }
    }

    public class LayoutResult
    {
        readonly LayoutArea belegt;

        internal LayoutResult(LayoutArea occupiedArea) { belegt = occupiedArea; }

        public LayoutArea GetOccupiedArea() { return belegt; }
    }
}

namespace iText.Layout.Renderer
{
    public interface IRenderer
    {
        IRenderer SetParent(IRenderer parent);
        LayoutResult Layout(LayoutContext layoutContext);
    }

    /// <summary>Measures an element (or stands for a Canvas or Document as its parent).</summary>
    internal class ElementRenderer : IRenderer
    {
        internal readonly PropertyContainer Element;

        internal ElementRenderer(PropertyContainer element) { Element = element; }

        public IRenderer SetParent(IRenderer parent)
        {
            Element.Eltern = ((ElementRenderer)parent).Element;
            return this;
        }

        /// <summary>The area the element takes at the top of the given area.</summary>
        public LayoutResult Layout(LayoutContext layoutContext)
        {
            // This always reports the whole element as fitting at the top of the area, even when
            // it is taller than the area. iText 7 gives a partial or nothing result in that case.
            Rectangle bereich = layoutContext.Bereich.GetBBox();
            float breite = Math.Min(Element.GesamtBreite(bereich.GetWidth()), bereich.GetWidth());
            float hoehe = Element.GesamtHoehe(breite, bereich.GetHeight());
            return new LayoutResult(new LayoutArea(layoutContext.Bereich.GetPageNumber(),
                new Rectangle(bereich.GetX(), bereich.GetTop() - hoehe, breite, hoehe)));
        }
    }
}

namespace iText.Layout
{
    /// <summary>Adds elements to one area: fixed ones where they are placed, others from the top
    /// down.</summary>
    public abstract class RootElement<T> : ElementPropertyContainer<T> where T : RootElement<T>
    {
        internal Rectangle Bereich;
        internal float Frei = float.NaN;

        internal void Platzieren(SP.PdfContentByte cb, PropertyContainer element)
        {
            element.Eltern = this;
            if (element.FixLinks != null)
            {
                float b = element.GesamtBreite(Bereich.GetWidth());
                element.Zeichnen(cb, element.FixLinks.Value, element.FixUnten.Value, b, Bereich.GetHeight());
                return;
            }
            if (float.IsNaN(Frei)) Frei = Bereich.GetTop();
            float breite = Math.Min(element.GesamtBreite(Bereich.GetWidth()), Bereich.GetWidth());
            float hoehe = element.GesamtHoehe(breite, Frei - Bereich.GetBottom());
            float links = element.HAusrichtung == HorizontalAlignment.CENTER ? Bereich.GetX() + (Bereich.GetWidth() - breite) / 2
                : element.HAusrichtung == HorizontalAlignment.RIGHT ? Bereich.GetRight() - breite : Bereich.GetX();
            element.Zeichnen(cb, links, Frei - hoehe, breite, Frei - Bereich.GetBottom());
            Frei -= hoehe;
        }
    }

    /// <summary>Draws layout elements onto one page (or form XObject).</summary>
    public class Canvas : RootElement<Canvas>
    {
        readonly SP.PdfContentByte inhalt;

        public Canvas(PdfCanvas pdfCanvas, Rectangle rootArea) { inhalt = pdfCanvas.Inhalt; Bereich = rootArea; }

        public Canvas(PdfFormXObject formXObject, PdfDocument pdfDocument)
        {
            inhalt = formXObject.VorlageIn(pdfDocument);
            Bereich = new Rectangle(0, 0, formXObject.BBox.GetWidth(), formXObject.BBox.GetHeight());
        }

        public Canvas Add(IBlockElement element) { Platzieren(inhalt, (PropertyContainer)element); return this; }

        public Canvas Add(Image image) { Platzieren(inhalt, image); return this; }

        /// <summary>Writes the paragraph's text on one line from the point (x, y) on its baseline.</summary>
        public Canvas ShowTextAligned(Paragraph p, float x, float y, TextAlignment textAlign)
        {
            p.Eltern = this;
            SP.ColumnText.ShowTextAligned(inhalt, PropertyContainer.AlsAusrichtung(textAlign), p.Satz(p.Inhalt), x, y, 0);
            return this;
        }

        public IRenderer GetRenderer() { return new ElementRenderer(this); }

        /// <summary>Everything is drawn when added.</summary>
        public void Flush() { }

        public void Close() { }
    }

    /// <summary>The layout document: pages of the PDF document with 36-point margins.</summary>
    public class Document : RootElement<Document>
    {
        readonly PdfDocument pdf;
        int seite;

        public Document(PdfDocument pdfDoc, PageSize pageSize)
        {
            pdf = pdfDoc;
            pdf.SetDefaultPageSize(pageSize);
        }

        /// <summary>
        /// The margins here are always 36 points on each side. iText 7 uses the document's current
        /// margins, which are 36 points by default.
        /// </summary>
        public Rectangle GetPageEffectiveArea(PageSize pageSize)
        {
            return new Rectangle(36, 36, pageSize.GetWidth() - 72, pageSize.GetHeight() - 72);
        }

        public Document Add(IBlockElement element) { return Hinzu((PropertyContainer)element); }

        public Document Add(Image image) { return Hinzu(image); }

        // A fixed element goes on its page (added when missing); others flow, starting a page when full.
        Document Hinzu(PropertyContainer element)
        {
            if (element.FixLinks != null)
            {
                int ziel = element.FixSeite ?? Math.Max(seite, 1);
                while (pdf.GetNumberOfPages() < ziel)
                    pdf.AddNewPage();
                Bereich = Bereich ?? GetPageEffectiveArea(pdf.GetDefaultPageSize());
                Platzieren(pdf.GetPage(ziel).Inhalt, element);
                return this;
            }
            if (seite == 0)
            {
                if (pdf.GetNumberOfPages() == 0)
                    pdf.AddNewPage();
                NeueSeite();
            }
            float breite = Math.Min(element.GesamtBreite(Bereich.GetWidth()), Bereich.GetWidth());
            if (Frei < Bereich.GetTop() && Frei - element.GesamtHoehe(breite, Bereich.GetHeight()) < Bereich.GetBottom())
            {
                pdf.AddNewPage();
                NeueSeite();
            }
            Platzieren(pdf.GetPage(seite).Inhalt, element);
            return this;
        }

        void NeueSeite()
        {
            seite = pdf.GetNumberOfPages();
            Bereich = GetPageEffectiveArea(new PageSize(pdf.GetPage(seite).GetPageSize()));
            Frei = Bereich.GetTop();
        }

        public void Close() { pdf.Close(); }
    }
}
