/*
 * Renders a PDF in memory from a template of positioned elements and a JSON data object, and
 * returns the finished file as a byte array. zGetPDFStreamWC walks the template page by page and
 * resolves each element's text through ReturnKonstantVariable or the data keys. It places images,
 * paragraphs, checkboxes, two named table layouts, an attendance block and a ticket overview at
 * fixed coordinates measured from the top of the page. Content that runs past the lower margin
 * appends pages on the fly, and the counters setupPage, pageMax and additionlPage, shared by
 * reference with SetNextPage and CreateInnerPDF, keep later template pages on the right physical
 * pages. Progress goes out through zOnProgressChanged, and any failure closes the document and is
 * rethrown wrapped.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using iText.IO.Image;
using iText.Kernel.Colors;
using iText.Kernel.Font;
using iText.Kernel.Geom;
using iText.Kernel.Pdf;
using iText.Layout;
using iText.Layout.Element;
using iText.Layout.Layout;
using iText.Layout.Properties;

using HMS = System.Windows;

using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using zClassPDFExport;
using static zClassPDFExport.zClassPDFExport.PDFVorlageJson;
using ImageDataFactory = iText.IO.Image.ImageDataFactory;
using Image = iText.Layout.Element.Image;
using Color = System.Drawing.Color;
using System.Data;
using iText.Layout.Borders;
using System.Drawing.Imaging;
using GenCode128;

namespace zClassPDFExport
{   
    public partial class zClassPDFExport
    {
        #region GetPDFStream

        /// <summary>
        /// Returns the bytes of the rendered PDF. vorlage supplies the page size mode, the sorted
        /// element list and the embedded images. serialized supplies the values looked up by each
        /// element's Variable. AuftragSettings is passed to ReturnKonstantVariable and decides
        /// whether the Skonto block is drawn. A nonzero dimensionPage.X replaces the width that is
        /// later passed to SetNextPage. Font, when given, is embedded and used for the text
        /// elements instead of the registered fallback. Any exception thrown during the build is
        /// wrapped in a new Exception that keeps the original as its inner exception.
        /// </summary>
        public byte[] zGetPDFStreamWC(GlobalAuftragSetting AuftragSettings, PDFVorlageJson vorlage, JObject serialized, HMS.Point dimensionPage = new HMS.Point(), byte[] Font = null)
        {
            using System.IO.MemoryStream fs = new MemoryStream();
            // pdfDoc is created outside the try so the catch block can still reach it and close it
            // before rethrowing.
            PdfDocument pdfDoc = new PdfDocument(new PdfWriter(fs));

            try
            {

                // width and height start out as either the page size or the caller's dimension.
                // height is later replaced by the media box height of page 1, while width only
                // travels on to SetNextPage.
                float width;
                float height;

                var pageSize = PageSize.A4;
                // The "Barcode" page mode uses a custom page of 244 by 153 points instead of A4.
                // Any other value keeps A4, which is 595 by 842 points.
                if (vorlage.PageSize == "Barcode")
                {
                    pageSize = new PageSize(244f, 153f);
                }

                // A zero X in dimensionPage, which is what its default value holds, means no
                // caller dimension was given. In that case the chosen page size supplies both
                // width and height.
                if (dimensionPage.X == 0)
                {
                    width = pageSize.GetWidth();
                    height = pageSize.GetHeight();
                }
                else
                {
                    width = (float)dimensionPage.X;
                    height = (float)dimensionPage.Y;
                }

                // The Document is created before the first page is added because it makes pageSize
                // the document's default. Page 1 and every later AddNewPage call therefore get
                // that size.
                Document doc = new Document(pdfDoc, pageSize);

                // Page 1 must exist before GetPage(1) below reads its media box, and before any
                // element is pinned to page 1.
                pdfDoc.AddNewPage();

                // The fallback font is picked by its index in the list of registered font names,
                // so the font that is used depends on the order in which that list is returned.
                PdfFont contentFont = PdfFontFactory.CreateRegisteredFont(PdfFontFactory.GetRegisteredFonts().ToList()[4]);

                // A supplied font program is embedded when possible and also set as the Document's
                // default font. Every paragraph below additionally sets contentFont explicitly.
                if (Font != null)
                {
                    contentFont = PdfFontFactory.CreateFont(Font, PdfFontFactory.EmbeddingStrategy.PREFER_EMBEDDED);
                    doc.SetFont(contentFont);
                }

                // Sorting by Page and then by Sortierung fixes the order in which elements are
                // added. Since every element has a fixed position, later elements are drawn over
                // earlier ones wherever they overlap.
                List<PDFElementJson> elementes = vorlage.ListeElements.OrderBy(x => x.Page).ThenBy(x => x.Sortierung).ToList();

                // pageMax starts as the highest template page and grows by one for each page that
                // an overflow inserts. An empty element list makes Max throw, and the catch below
                // wraps that exception.
                int pageMax = vorlage.ListeElements.Max(x => x.Page);

                // additionlPage counts the pages inserted by overflows, so physical page setupPage
                // shows template page setupPage - additionlPage. Example: if a list on template
                // page 1 spills onto one extra page, then template page 2 is rendered on physical
                // page 3.
                int additionlPage = 0;

                PdfPage page = pdfDoc.GetPage(1);
                // Every y below converts the template's top-down coordinates with this height,
                // because PDF coordinates start at the bottom left. Example on A4: Position.Y 100
                // and Size.Y 20 give y = 842 - 100 - 20 = 722 for the box's lower edge.
                height = page.GetMediaBox().GetHeight();

                // setupPage and pageMax are also advanced inside the loop body whenever content
                // overflows, so the loop counter and its bound both move while the loop runs.
                for (int setupPage = 1; setupPage <= pageMax; setupPage++)
                {
                    page = pdfDoc.GetPage(setupPage);

                    // Every pass scans the whole sorted list and draws only the elements whose
                    // template page matches the current physical page after the inserted-page
                    // shift. Elements that follow an overflowing table in sort order still match
                    // their template page and land on the newly added physical page.
                    foreach (PDFElementJson eleSingle in elementes)
                    {
                        // The progress event fires for every element on every page pass, not only
                        // for the elements that are drawn. It reports the element's 1-based
                        // position in the sorted list and the list size.
                        this.zOnProgressChanged?.Invoke(this, new zPdfProgress(elementes.IndexOf(eleSingle) + 1, elementes.Count, 0, 0, ""));

                        if (eleSingle.Page == setupPage - additionlPage)
                        {
                            if (eleSingle.EleType == PDFElementType.Image)
                            {

                                // The picture is the Base64-decoded data of the entry in
                                // vorlage.ListImagesPDF whose Name equals the element's ImgName.
                                var elementItem = new iText.Layout.Element.Image(ImageDataFactory.Create(Convert.FromBase64String(vorlage.ListImagesPDF.Find(x => x.Name == eleSingle.ImgName).B64)));

                                elementItem.SetMarginTop(0);
                                elementItem.SetHeight((float)eleSingle.Size.Y);
                                elementItem.SetWidth((float)eleSingle.Size.X);

                                // The image is stretched to the template box and pinned by its
                                // lower-left corner, using the top-down to bottom-up conversion
                                // described above.
                                float x = (float)(eleSingle.Position.X);
                                float y = height - (float)eleSingle.Position.Y - (float)eleSingle.Size.Y;
                                float width1 = (float)eleSingle.Size.X;

                                elementItem.SetFixedPosition(setupPage, x, y, width1);

                                doc.Add(elementItem);
                            }
                            else
                            {

                                // text starts as the template text and is filled or replaced
                                // below. Tables, lists, checkboxes and object lists keep their
                                // Variable for their own lookups further down.
                                var text = eleSingle.Text;

                                // Substitution runs only for elements that name a Variable and are
                                // not checkbox, TabelleV2, list or object list elements.
                                if (
                                        eleSingle.Variable.Length > 0 &&
                                        eleSingle.EleType != PDFElementType.Checkbox &&
                                        eleSingle.EleType != PDFElementType.TabelleV2 &&
                                        eleSingle.EleType != PDFElementType.Liste &&
                                        eleSingle.EleType != PDFElementType.ObjektListe
                                    )
                                {
                                    // nicht die Variable "$-PDFSeite" ersetzen
                                    if (eleSingle.Variable.Contains("-PDFSeite"))
                                        continue;
                                    else if (eleSingle.Variable.Contains("-PDFErstellDatum"))
                                    {
                                        // An element whose Variable contains "-PDFErstellDatum" is
                                        // not drawn in this pass. Its resolved value is written
                                        // back into the template element's Text, and the element
                                        // is skipped, just like the "-PDFSeite" case above.
                                        eleSingle.Text = ReturnKonstantVariable(eleSingle.Variable, setupPage, AuftragSettings);
                                        continue;
                                    }

                                    // When ReturnKonstantVariable returns its input unchanged, the
                                    // Variable counts as not being a constant, and its value then
                                    // comes from serialized. Example: Variable "Nr" with text "Nr.
                                    // $Nr" and the data value Nr = 42 gives "Nr. 42".
                                    string textPre = ReturnKonstantVariable(eleSingle.Variable, setupPage, AuftragSettings);

                                    if (eleSingle.Variable == textPre)
                                    {
                                        // If the data has no such key, text becomes textPre. Here
                                        // textPre equals the Variable name itself, so the bare
                                        // name is printed.
                                        if (serialized.ContainsKey(eleSingle.Variable))
                                        {
                                            // A failing lookup or conversion falls back to the
                                            // Variable name and is only written to the console.
                                            // The document build carries on.
                                            try
                                            {
                                                var re = serialized[eleSingle.Variable].ToString();

                                                text = text.Replace("$" + eleSingle.Variable, re);
                                            }
                                            catch (Exception ex)
                                            {
                                                text = textPre;
                                                System.Console.WriteLine(ex.Message);
                                            }
                                        }
                                        else
                                            text = textPre;
                                    }
                                    else
                                    {
                                        // A recognised constant replaces the whole template text,
                                        // not just the "$" placeholder.
                                        text = textPre;
                                    }
                                }

                                // Fix Konstanten wenn vorhanden
                                if (text.StartsWith("$") && text.Length > 5 && eleSingle.Variable.StartsWith("-"))
                                {
                                    // A second pass handles text that is itself a placeholder, but
                                    // only when the Variable starts with "-". All "$" signs are
                                    // removed and the remainder is tried as a constant first.
                                    // Texts of five characters or fewer are left unchanged.
                                    // Example: "$Barcode" (8 characters) goes through this pass,
                                    // while "$Nr" does not.
                                    string textPreK = ReturnKonstantVariable(text.Replace("$", ""), setupPage, AuftragSettings);

                                    // The name is not a constant, so either the barcode case below
                                    // applies or the stripped name is used as a data key. With no
                                    // such key, the raw "$" text stays as it is.
                                    if (text.Replace("$", "") == textPreK)
                                    {

                                        // "$Barcode" is drawn as an image of the data's Barcode
                                        // value at the element's box rather than as text. The
                                        // element then skips the paragraph path; without that
                                        // key it stays raw text.
                                        if (text == "$Barcode" && serialized.ContainsKey("Barcode"))
                                        {

                                            // GetBarcodeFromPerso receives the Barcode value as a
                                            // string, and its result is handed to
                                            // ImageDataFactory.Create. The box and coordinates
                                            // follow the same rule as for template images.
                                            var elementItem = new iText.Layout.Element.Image(ImageDataFactory.Create(GetBarcodeFromPerso(serialized["Barcode"].ToString())));

                                            elementItem.SetMarginTop(0);
                                            elementItem.SetHeight((float)eleSingle.Size.Y);
                                            elementItem.SetWidth((float)eleSingle.Size.X);

                                            float x = (float)(eleSingle.Position.X);
                                            float y = height - (float)eleSingle.Position.Y - (float)eleSingle.Size.Y;
                                            float width1 = (float)eleSingle.Size.X;

                                            elementItem.SetFixedPosition(setupPage, x, y, width1);

                                            doc.Add(elementItem);

                                            continue;
                                        }
                                        else if (serialized.ContainsKey(textPreK))
                                            text = serialized[textPreK].ToString();
                                    }
                                    else
                                    {
                                        // A constant found from the text replaces the whole text.
                                        text = textPreK;
                                    }
                                }

                                //erstelle Elemente
                                //------------
                                var element = new iText.Layout.Element.Paragraph(text)
                                    .SetTextAlignment(eleSingle.align)
                                    .SetUnderline(eleSingle.Underline ? 1 : 0, -2)
                                    .SetFontSize(eleSingle.FontSize);

                                // Every element that is not an image or the barcode is first built
                                // as a paragraph holding the resolved text. It gets the alignment,
                                // an underline of thickness 1 when Underline is set (otherwise 0)
                                // at offset -2, and the font size. The branches below decide
                                // whether and how it is placed.
                                element.SetFont(contentFont);

                                // A background is painted only when BackgroundColor is something
                                // other than Color.Transparent. The text color is always set from
                                // TextColor.
                                if (eleSingle.BackgroundColor != Color.Transparent)
                                {
                                    element.SetBackgroundColor(new DeviceRgb(Color.FromArgb(
                                                    eleSingle.BackgroundColor.A,
                                                     eleSingle.BackgroundColor.R,
                                                     eleSingle.BackgroundColor.G,
                                                     eleSingle.BackgroundColor.B)));
                                }
                                element.SetFontColor(new DeviceRgb(Color.FromArgb(
                                                    eleSingle.TextColor.A,
                                                     eleSingle.TextColor.R,
                                                     eleSingle.TextColor.G,
                                                     eleSingle.TextColor.B)));

                                // Elements that have a Variable get borders here. A Trennlinie
                                // gets a fixed 1-point bottom border. Any other type gets a border
                                // on each side whose Rahmen width is above zero, drawn at that
                                // width in points.
                                if (eleSingle.Variable.Length > 0 &&
                                        eleSingle.EleType != PDFElementType.Checkbox &&
                                        eleSingle.EleType != PDFElementType.TabelleV2 &&
                                        eleSingle.EleType != PDFElementType.Liste
                                    )
                                {

                                    if (eleSingle.EleType == PDFElementType.Trennlinie)
                                        element.SetBorderBottom(new SolidBorder(1f));
                                    else
                                    {

                                        if (eleSingle.Rahmen.Bottom > 0)
                                            element.SetBorderBottom(new SolidBorder((float)eleSingle.Rahmen.Bottom));
                                        if (eleSingle.Rahmen.Left > 0)
                                            element.SetBorderLeft(new SolidBorder((float)eleSingle.Rahmen.Left));
                                        if (eleSingle.Rahmen.Right > 0)
                                            element.SetBorderRight(new SolidBorder((float)eleSingle.Rahmen.Right));
                                        if (eleSingle.Rahmen.Top > 0)
                                            element.SetBorderTop(new SolidBorder((float)eleSingle.Rahmen.Top));
                                    }
                                }

                                // Without a Variable, only Rahmen and Trennlinie elements get
                                // borders, following the same rule. Other elements without a
                                // Variable are drawn without borders, whatever their Rahmen values
                                // are.
                                if (eleSingle.Variable.Length <= 0 && (eleSingle.EleType == PDFElementType.Rahmen || eleSingle.EleType == PDFElementType.Trennlinie))
                                {
                                    if (eleSingle.EleType == PDFElementType.Trennlinie)
                                        element.SetBorderBottom(new SolidBorder(1f));
                                    else
                                    {

                                        if (eleSingle.Rahmen.Bottom > 0)
                                            element.SetBorderBottom(new SolidBorder((float)eleSingle.Rahmen.Bottom));
                                        if (eleSingle.Rahmen.Left > 0)
                                            element.SetBorderLeft(new SolidBorder((float)eleSingle.Rahmen.Left));
                                        if (eleSingle.Rahmen.Right > 0)
                                            element.SetBorderRight(new SolidBorder((float)eleSingle.Rahmen.Right));
                                        if (eleSingle.Rahmen.Top > 0)
                                            element.SetBorderTop(new SolidBorder((float)eleSingle.Rahmen.Top));
                                    }
                                }

                                // Checkboxes are drawn as a fixed 16 by 16 point bordered box at
                                // the template position, ignoring the template's Size. The data
                                // value under Variable is cast to bool, so a missing key or a null
                                // value throws and ends in the outer catch.
                                if (eleSingle.EleType == PDFElementType.Checkbox)
                                {
                                    float x = (float)(eleSingle.Position.X);
                                    float Checkboxwidth = 16;

                                    // Example on A4: Position.Y 100 gives y = 842 - 100 - 16 = 726
                                    // for the box's lower edge.
                                    float y = height - (float)eleSingle.Position.Y - (float)Checkboxwidth;

                                    element.SetBorder(new SolidBorder(1));

                                    element.SetFixedPosition(setupPage, x, y, Checkboxwidth);

                                    // A true value adds a centered 12-point "X" to the paragraph,
                                    // after any text the paragraph already holds.
                                    if ((bool)serialized[eleSingle.Variable])
                                    {
                                        element.SetTextAlignment(TextAlignment.CENTER);
                                        Text textf = new Text("X").SetFontSize(12);
                                        textf.SetTextAlignment(TextAlignment.CENTER);
                                        textf.SetHorizontalAlignment(HorizontalAlignment.CENTER);

                                        element.Add(textf);
                                    }

                                    element.SetHeight(Checkboxwidth);
                                    element.SetWidth(Checkboxwidth);

                                    doc.Add(element);
                                }
                                else
                                {
                                    // Liste elements draw one row per item of the JSON array
                                    // stored under their Variable. Only "BesLeistungenTabelle" and
                                    // "AbschlagsTabelle" are handled, so a list with any other
                                    // name draws no rows.
                                    if (eleSingle.EleType == PDFElementType.Liste)
                                    {
                                        if (eleSingle.Variable == "BesLeistungenTabelle")
                                        {
                                            // ListenVarSumme names the data key of the total line.
                                            // align and sumWidth are overwritten by each cell that
                                            // is placed, so the total ends up with the alignment
                                            // and width of the last column drawn.
                                            string ListenVarSumme = eleSingle.ListenVarSumme;
                                            TextAlignment align = TextAlignment.LEFT;
                                            float sumWidth = 0;

                                            // Zeilenpos is the running offset of the current row
                                            // below ylast. ylast starts at the element's template
                                            // Y and becomes 80 after a page break, so continued
                                            // rows start 80 points below the top of the page.
                                            double Zeilenpos = 1;

                                            double xPos = 0;

                                            var tableSerialized = serialized[eleSingle.Variable];

                                            var ylast = (float)eleSingle.Position.Y;

                                            foreach (JObject iitem in (JArray)tableSerialized)
                                            {

                                                // Row flags come from optional keys compared with
                                                // the string "True", which is how a JSON boolean
                                                // true prints; a missing key counts as false.
                                                // haslastReihe compares references to find the
                                                // array's final item.
                                                bool haslastReihe = (object)tableSerialized.Last == (object)iitem;
                                                bool removeKomma = iitem.ContainsKey("Info") ? iitem["Info"].ToString() == "True" ? true : false : false;
                                                bool lastLineItalic = iitem.ContainsKey("Kursiv") ? iitem["Kursiv"].ToString() == "True" ? true : false : false;
                                                bool lastLineBold = iitem.ContainsKey("Fett") ? iitem["Fett"].ToString() == "True" ? true : false : false;
                                                bool lastLineUnderline = iitem.ContainsKey("Unterstrich") ? iitem["Unterstrich"].ToString() == "True" ? true : false : false;
                                                bool lastLineInfo = iitem.ContainsKey("Umbruch") ? iitem["Umbruch"].ToString() == "True" ? true : false : false;

                                                // maxTextHeight collects how much taller than one
                                                // base line the row's wrapped cells need.
                                                float maxTextHeight = 0;

                                                foreach (PDFElementJson.ListenColumns column in eleSingle.ListColumns)
                                                {
                                                    if (iitem.ContainsKey(column.Name))
                                                    {
                                                        eleSingle.ListColumns.IndexOf(column);

                                                        var s = iitem.GetValue(column.Name).ToString();
                                                        // Zero amounts in the three spellings shown are
                                                        // blanked on rows flagged Info or Umbruch. On other
                                                        // rows they print as they are.
                                                        if (s == "0,00" || s == "0,00 €" || s == "0,00€")
                                                        {
                                                            if (removeKomma || lastLineInfo)
                                                            {
                                                                s = "";
                                                            }
                                                        }

                                                        var element1 = new iText.Layout.Element.Paragraph(s)
                                                                            .SetTextAlignment(column.align)
                                                                            .SetUnderline(eleSingle.Underline ? 1 : 0, -2)
                                                                            .SetFontSize(eleSingle.FontSize);
                                                        // The final row can be made bold or underlined per
                                                        // column through lastBold and lastUnderline. The row
                                                        // flags Kursiv, Fett and Unterstrich apply to every
                                                        // cell of their own row.
                                                        if (haslastReihe == true)
                                                        {
                                                            if (column.lastBold)
                                                            {
                                                                element1.SetBold();
                                                            }
                                                            if (column.lastUnderline)
                                                            {
                                                                element1.SetUnderline(1, -2);
                                                            }
                                                        }
                                                        if (lastLineItalic == true)
                                                        {
                                                            element1.SetItalic();
                                                        }
                                                        if (lastLineBold == true)
                                                        {
                                                            element1.SetBold();
                                                        }
                                                        if (lastLineUnderline == true)
                                                        {
                                                            element1.SetUnderline();
                                                        }
                                                        element1.SetFont(contentFont);
                                                        element1.SetMarginTop(0);

                                                        // GetTextHeight is given the text, the column width,
                                                        // the font, the size and a base height of
                                                        // FontSize*2-6. A result that differs from that base
                                                        // counts as extra height for the row. Example:
                                                        // FontSize 10 gives a base of 14; a cell that
                                                        // returns 28 sets maxTextHeight to 14, so the row
                                                        // advances 14 + 14 = 28 points.
                                                        float h = GetTextHeight(s, column.Width, contentFont, eleSingle.FontSize, (eleSingle.FontSize * 2) - 6);

                                                        if (h != (eleSingle.FontSize * 2) - 6 && h > maxTextHeight)
                                                        {
                                                            maxTextHeight = h - ((eleSingle.FontSize * 2) - 6);
                                                        }

                                                        element1.SetHeight(h);
                                                        element1.SetWidth(column.Width);

                                                        // yy is the cell's lower edge: the page height,
                                                        // minus the table's top offset, minus the cell
                                                        // height, minus the rows already drawn.
                                                        float yy = height - ylast - element1.GetHeight().GetValue();
                                                        yy -= (float)Zeilenpos;

                                                        //  Page Overflow
                                                        if (yy < 120)
                                                        {
                                                            // Below 120 points from the page bottom, a new page
                                                            // is appended and all three counters advance
                                                            // together, which keeps later template pages
                                                            // aligned. The cell is then recomputed near the top.
                                                            // Example: height 842, ylast 500, h 14 and Zeilenpos
                                                            // 330 give yy = -2, so the cell moves to yy = 842 -
                                                            // 80 - 14 - 1 = 747.
                                                            ylast = 80;
                                                            pdfDoc.AddNewPage();
                                                            additionlPage += 1;
                                                            setupPage += 1;
                                                            pageMax += 1;
                                                            page = pdfDoc.GetPage(setupPage);

                                                            Zeilenpos = 1;

                                                            element1.SetFont(contentFont);
                                                            element1.SetMarginTop(0);
                                                            element1.SetHeight(h);
                                                            element1.SetWidth(column.Width);
                                                            yy = height - ylast - element1.GetHeight().GetValue();
                                                            yy -= (float)Zeilenpos;
                                                        }

                                                        // Cells sit side by side starting at the element's
                                                        // X. Each column advances xPos by its own width plus
                                                        // a 5-point gap.
                                                        float x = (float)eleSingle.Position.X;
                                                        x += (float)xPos;

                                                        float wth = column.Width;

                                                        // List cells use setupPage so they land on the
                                                        // overflow page.
                                                        element1.SetFixedPosition(setupPage, x, yy, wth);

                                                        xPos += column.Width + 5;

                                                        doc.Add(element1);

                                                        sumWidth = column.Width;
                                                        align = column.align;

                                                        // An Umbruch row draws only its first present column
                                                        // and then forces a page break after the row.
                                                        if (lastLineInfo)
                                                        {
                                                            break;
                                                        }
                                                    }
                                                }

                                                // The next row starts one base line plus this row's
                                                // extra wrap height further down.
                                                Zeilenpos += (eleSingle.FontSize * 2) - 6 + maxTextHeight;

                                                xPos = 0;

                                                if (lastLineInfo)
                                                {
                                                    // After an Umbruch row, the page break happens no
                                                    // matter how much space is left, with ylast set to
                                                    // 80 and Zeilenpos to 1, just as after an overflow.
                                                    ylast = 80;
                                                    pdfDoc.AddNewPage();
                                                    additionlPage += 1;
                                                    setupPage += 1;
                                                    pageMax += 1;
                                                    page = pdfDoc.GetPage(setupPage);

                                                    Zeilenpos = 1;
                                                }
                                            }

                                            // A non-empty ListenVarSumme adds a bold
                                            // "Gesamtsumme:" line across the element's width, with
                                            // a bottom rule. It is followed by the value stored
                                            // under that key.
                                            if (ListenVarSumme.Length > 0)
                                            {

                                                var elementE = new iText.Layout.Element.Paragraph("Gesamtsumme:")
                                                                    .SetTextAlignment(eleSingle.align)
                                                                    .SetFontSize(eleSingle.FontSize);

                                                elementE.SetBorderBottom(new SolidBorder(1f));
                                                elementE.SetFont(contentFont);
                                                elementE.SetBold();
                                                elementE.SetMarginTop(0);
                                                elementE.SetHeight((eleSingle.FontSize * 2) - 6);
                                                elementE.SetWidth((float)eleSingle.Size.X);

                                                // The label sits one base height lower than a normal
                                                // row would. The overflow branch drops that extra
                                                // gap and starts near the top of the new page.
                                                float yy = height - ylast - elementE.GetHeight().GetValue();
                                                yy -= (float)Zeilenpos + ((eleSingle.FontSize * 2) - 6);

                                                //  Page Overflow
                                                if (yy < 120)
                                                {
                                                    ylast = 80;
                                                    pdfDoc.AddNewPage();
                                                    additionlPage += 1;
                                                    setupPage += 1;
                                                    pageMax += 1;
                                                    page = pdfDoc.GetPage(setupPage);

                                                    Zeilenpos = 1;

                                                    elementE.SetFont(contentFont);
                                                    elementE.SetMarginTop(0);
                                                    elementE.SetHeight((eleSingle.FontSize * 2) - 6);
                                                    elementE.SetWidth((float)eleSingle.Size.X);

                                                    yy = height - ylast - elementE.GetHeight().GetValue();
                                                    yy -= (float)Zeilenpos;

                                                }

                                                float x = (float)eleSingle.Position.X;
                                                x += (float)xPos;
                                                float wth = (float)eleSingle.Size.X;

                                                elementE.SetFixedPosition(setupPage, x, yy, wth);
                                                xPos += (float)eleSingle.Size.X + 5;
                                                doc.Add(elementE);

                                                // The total's value is read from serialized under
                                                // ListenVarSumme and printed bold, using the last
                                                // column's alignment and width.
                                                var element1 = new iText.Layout.Element.Paragraph(serialized[ListenVarSumme].ToString())
                                                                    .SetTextAlignment(align)
                                                                    .SetFontSize(eleSingle.FontSize);
                                                element1.SetFont(contentFont);
                                                element1.SetBold();
                                                element1.SetMarginTop(0);
                                                element1.SetHeight((eleSingle.FontSize * 2) - 6);
                                                element1.SetWidth(sumWidth);

                                                yy = height - ylast - element1.GetHeight().GetValue();
                                                yy -= (float)Zeilenpos + ((eleSingle.FontSize * 2) - 6);

                                                //  Page Overflow
                                                if (yy < 120)
                                                {
                                                    ylast = 80;
                                                    pdfDoc.AddNewPage();
                                                    additionlPage += 1;
                                                    setupPage += 1;
                                                    pageMax += 1;
                                                    page = pdfDoc.GetPage(setupPage);

                                                    Zeilenpos = 1;

                                                    element1.SetFont(contentFont);
                                                    element1.SetMarginTop(0);
                                                    element1.SetHeight((eleSingle.FontSize * 2) - 6);
                                                    element1.SetWidth(sumWidth);

                                                    yy = height - ylast - element1.GetHeight().GetValue();
                                                    yy -= (float)Zeilenpos;
                                                }

                                                // The total is right-aligned to the element box: x
                                                // is the box's right edge minus sumWidth. Example:
                                                // Position.X 50, Size.X 500 and a last column 80
                                                // wide give x = 470.
                                                x = (float)eleSingle.Position.X + (float)eleSingle.Size.X - (float)element1.GetWidth().GetValue();
                                                wth = sumWidth;

                                                element1.SetFixedPosition(setupPage, x, yy, wth);

                                                doc.Add(element1);
                                            }
                                        }
                                        // AbschlagsTabelle rows use a fixed cell height of 25.
                                        // They are measured from the element's template Y on every
                                        // page, including pages added by an overflow.
                                        if (eleSingle.Variable == "AbschlagsTabelle")
                                        {

                                            double Zeilenpos = 1;

                                            double xPos = 0;

                                            var tableSerialized = serialized[eleSingle.Variable];

                                            foreach (JObject iitem in (JArray)tableSerialized)
                                            {

                                                // As in the other table, the last-row column styles
                                                // apply only to the final array item.
                                                bool haslastReihe = (object)tableSerialized.Last == (object)iitem;

                                                foreach (PDFElementJson.ListenColumns column in eleSingle.ListColumns)
                                                {
                                                    if (iitem.ContainsKey(column.Name))
                                                    {
                                                        eleSingle.ListColumns.IndexOf(column);

                                                        var element1 = new iText.Layout.Element.Paragraph(iitem.GetValue(column.Name).ToString())
                                                                            .SetTextAlignment(column.align)
                                                                            .SetUnderline(eleSingle.Underline ? 1 : 0, -2)
                                                                            .SetFontSize(eleSingle.FontSize);
                                                        if (haslastReihe == true)
                                                        {
                                                            if (column.lastBold)
                                                            {
                                                                element1.SetBold();
                                                            }
                                                            if (column.lastUnderline)
                                                            {
                                                                element1.SetUnderline(1, -2);
                                                            }
                                                        }
                                                        element1.SetFont(contentFont);
                                                        element1.SetMarginTop(0);
                                                        element1.SetHeight(25);
                                                        element1.SetWidth(column.Width);

                                                        // Example: height 842, Position.Y 200 and Zeilenpos
                                                        // 45 give yy = 842 - 200 - 25 - 45 = 572.
                                                        float yy = height - (float)eleSingle.Position.Y - element1.GetHeight().GetValue();
                                                        yy -= (float)Zeilenpos;

                                                        //  Page Overflow
                                                        if (yy < 120)
                                                        {
                                                            // On overflow, the counters advance as in the other
                                                            // table and Zeilenpos restarts at 1, so continued
                                                            // rows start again at the template Y on the new
                                                            // page.
                                                            pdfDoc.AddNewPage();
                                                            additionlPage += 1;
                                                            setupPage += 1;
                                                            pageMax += 1;
                                                            page = pdfDoc.GetPage(setupPage);

                                                            Zeilenpos = 1;

                                                            element1.SetFont(contentFont);
                                                            element1.SetMarginTop(0);
                                                            element1.SetHeight(25);
                                                            element1.SetWidth(column.Width);

                                                            yy = height - (float)eleSingle.Position.Y - element1.GetHeight().GetValue();
                                                            yy -= (float)Zeilenpos;
                                                        }

                                                        float x = (float)eleSingle.Position.X;
                                                        x += (float)xPos;
                                                        float wth = column.Width;

                                                        // These cells use setupPage so they land on the
                                                        // overflow page.
                                                        element1.SetFixedPosition(setupPage, x, yy, wth);

                                                        xPos += column.Width + 5;

                                                        doc.Add(element1);
                                                    }
                                                }

                                                if ((bool)iitem["SkontoBool"])
                                                {
                                                    xPos = 0;
                                                    Zeilenpos += 19;

                                                    foreach (PDFElementJson.ListenColumns column in eleSingle.ListColumns)
                                                    {
                                                        eleSingle.ListColumns.IndexOf(column);
                                                        string skontoText = "";


                                                        // Only the RechnungNr, Datum, Netto, Mehrwertsteuer
                                                        // and Brutto columns get text. Other columns stay
                                                        // empty but still advance xPos, so the filled cells
                                                        // stay under their headers.
                                                        if ("RechnungNr" == column.Name)
                                                        {
                                                            skontoText = "gew. Skonto";
                                                        }
                                                        else if ("Datum" == column.Name)
                                                        {
                                                            skontoText = (iitem["Skonto"])?.ToString() + "%";
                                                        }
                                                        else if ("Netto" == column.Name)
                                                        {
                                                            // Netto is the SkontoBrutto amount, with "€" removed
                                                            // and parsed with the current culture, divided by
                                                            // 1.19 and rounded to two places.
                                                            skontoText = Math.Round(decimal.Parse(iitem["SkontoBrutto"].ToString().Replace("€", "")) / 1.19M,2).ToString() + " €";
                                                        }
                                                        else if ("Mehrwertsteuer" == column.Name)
                                                        {
                                                            // Mehrwertsteuer is the gross amount minus that
                                                            // rounded Netto, so the two always add up exactly to
                                                            // the gross. Example: a parsed 100 gives Netto 84.03
                                                            // and Mehrwertsteuer 15.97.
                                                            skontoText = (decimal.Parse(iitem["SkontoBrutto"].ToString().Replace("€", "")) - Math.Round(decimal.Parse(iitem["SkontoBrutto"].ToString().Replace("€", "")) / 1.19M,2)).ToString() + " €";
                                                        }
                                                        else if ("Brutto" == column.Name)
                                                        {
                                                            skontoText = iitem["SkontoBrutto"].ToString();
                                                        }

                                                        if (skontoText.Length < 1)
                                                        {
                                                            xPos += column.Width + 5;
                                                            continue;
                                                        }


                                                        var element1 = new iText.Layout.Element.Paragraph(skontoText)
                                                                            .SetTextAlignment(column.align)
                                                                            .SetUnderline(eleSingle.Underline ? 1 : 0, -2)
                                                                            .SetFontSize(eleSingle.FontSize);

                                                        element1.SetBold();

                                                        element1.SetFont(contentFont);
                                                        element1.SetMarginTop(0);
                                                        element1.SetHeight(25);
                                                        element1.SetWidth(column.Width);

                                                        float yy = height - (float)eleSingle.Position.Y - element1.GetHeight().GetValue();
                                                        yy -= (float)Zeilenpos;

                                                        float x = (float)eleSingle.Position.X;
                                                        x += (float)xPos;
                                                        float wth = column.Width;

                                                        element1.SetFixedPosition(setupPage, x, yy, wth);

                                                        xPos += column.Width + 5;

                                                        doc.Add(element1);
                                                    }
                                                }


                                                // Each row advances 22 points, after any 19-point
                                                // Skonto line.
                                                Zeilenpos += 22;

                                                xPos = 0;
                                            }
                                        }
                                    }
                                    // Object lists draw composite blocks chosen by their Variable.
                                    // They never reach the plain paragraph branch at the end.
                                    if (eleSingle.EleType == PDFElementType.ObjektListe)
                                    {

                                        //Gewähre Skonto
                                        //----------------------

                                        if (eleSingle.Variable == "Skonto-Gewähren")
                                        {
                                            // The Skonto block is drawn only when ZahlungSkonto is
                                            // set in AuftragSettings. Its elements come from
                                            // returnInnerPDFobject and are placed at their own
                                            // template positions on the current physical page.
                                            if (AuftragSettings.ZahlungSkonto)
                                            {

                                                foreach (var ele in returnInnerPDFobject(eleSingle.Variable).ListeElements)
                                                {
                                                    // Inner elements go through the same substitution as
                                                    // top-level ones. The one difference is that a
                                                    // failing data lookup throws with the Variable in
                                                    // its message instead of falling back.
                                                    text = ele.Text;

                                                    if (
                                                            ele.Variable.Length > 0 &&
                                                            ele.EleType != PDFElementType.Checkbox &&
                                                            ele.EleType != PDFElementType.TabelleV2 &&
                                                            ele.EleType != PDFElementType.Liste &&
                                                            ele.EleType != PDFElementType.ObjektListe
                                                        )
                                                    {
                                                        string textPre = ReturnKonstantVariable(ele.Variable, setupPage, AuftragSettings);

                                                        if (ele.Variable == textPre)
                                                        {
                                                            try
                                                            {
                                                                string serialers = serialized[ele.Variable].ToString();
                                                                text = text.Replace("$" + ele.Variable, serialers);
                                                            }
                                                            catch (Exception ex)
                                                            {
                                                                System.Console.WriteLine(ex.Message);
                                                                throw new Exception("Fehler Serialize - " + ele.Variable, ex);
                                                            }


                                                        }
                                                        else
                                                            text = textPre;
                                                    }

                                                    // Fix Konstanten wenn vorhanden
                                                    if (text.StartsWith("$") && text.Length > 5)
                                                    {
                                                        // This placeholder pass has no "-" prefix condition,
                                                        // and a name that is not a constant must exist in
                                                        // the data. A missing key makes ToString run on
                                                        // null, which ends in the outer catch.
                                                        string textPreK = ReturnKonstantVariable(text.Replace("$", ""), setupPage, AuftragSettings);

                                                        if (text.Replace("$", "") == textPreK)
                                                        {

                                                            text = serialized[text.Replace("$", "")].ToString();
                                                        }
                                                        else
                                                        {
                                                            text = textPreK;
                                                        }
                                                    }

                                                    //erstelle Elemente
                                                    //------------
                                                    var innerElement = new iText.Layout.Element.Paragraph(text)
                                                        .SetTextAlignment(ele.align)
                                                        .SetUnderline(ele.Underline ? 1 : 0, -2)
                                                        .SetFontSize(ele.FontSize);

                                                    // Inner paragraphs get the same font, text color,
                                                    // borders, bold flag and box as a top-level text
                                                    // element.
                                                    innerElement.SetFont(contentFont);

                                                    if (ele.BackgroundColor.A != 0)
                                                    {
                                                        element.SetBackgroundColor(new DeviceRgb(Color.FromArgb(
                                                                        ele.BackgroundColor.A,
                                                                         ele.BackgroundColor.R,
                                                                         ele.BackgroundColor.G,
                                                                         ele.BackgroundColor.B)));
                                                    }
                                                    innerElement.SetFontColor(new DeviceRgb(Color.FromArgb(
                                                                        ele.TextColor.A,
                                                                         ele.TextColor.R,
                                                                         ele.TextColor.G,
                                                                         ele.TextColor.B)));

                                                    if (ele.Variable.Length > 0 &&
                                                            ele.EleType != PDFElementType.Checkbox &&
                                                            ele.EleType != PDFElementType.TabelleV2 &&
                                                            ele.EleType != PDFElementType.Liste
                                                        )
                                                    {

                                                        if (ele.EleType == PDFElementType.Trennlinie)
                                                            innerElement.SetBorderBottom(new SolidBorder(1f));
                                                        else
                                                        {

                                                            if (ele.Rahmen.Bottom > 0)
                                                                innerElement.SetBorderBottom(new SolidBorder((float)ele.Rahmen.Bottom));
                                                            if (ele.Rahmen.Left > 0)
                                                                innerElement.SetBorderLeft(new SolidBorder((float)ele.Rahmen.Left));
                                                            if (ele.Rahmen.Right > 0)
                                                                innerElement.SetBorderRight(new SolidBorder((float)ele.Rahmen.Right));
                                                            if (ele.Rahmen.Top > 0)
                                                                innerElement.SetBorderTop(new SolidBorder((float)ele.Rahmen.Top));
                                                        }
                                                    }

                                                    if (ele.Variable.Length <= 0 && (ele.EleType == PDFElementType.Rahmen || ele.EleType == PDFElementType.Trennlinie))
                                                    {
                                                        if (ele.EleType == PDFElementType.Trennlinie)
                                                            innerElement.SetBorderBottom(new SolidBorder(1f));
                                                        else
                                                        {

                                                            if (ele.Rahmen.Bottom > 0)
                                                                innerElement.SetBorderBottom(new SolidBorder((float)ele.Rahmen.Bottom));
                                                            if (ele.Rahmen.Left > 0)
                                                                innerElement.SetBorderLeft(new SolidBorder((float)ele.Rahmen.Left));
                                                            if (ele.Rahmen.Right > 0)
                                                                innerElement.SetBorderRight(new SolidBorder((float)ele.Rahmen.Right));
                                                            if (ele.Rahmen.Top > 0)
                                                                innerElement.SetBorderTop(new SolidBorder((float)ele.Rahmen.Top));
                                                        }
                                                    }

                                                    if (ele.Bold)
                                                    {
                                                        innerElement.SetBold();
                                                    }

                                                    // The box is pinned to the current physical page,
                                                    // which may be a page added by an earlier overflow.
                                                    innerElement.SetMarginTop(0);
                                                    innerElement.SetHeight((float)ele.Size.Y);
                                                    innerElement.SetWidth((float)ele.Size.X);

                                                    float x = (float)(ele.Position.X);
                                                    float y = height - (float)ele.Position.Y - (float)ele.Size.Y;
                                                    float width1 = (float)ele.Size.X;

                                                    innerElement.SetFixedPosition(setupPage,x, y, width1);

                                                    doc.Add(innerElement);
                                                }
                                            }
                                        }

                                        //Anwesenheitsliste

                                        else if (eleSingle.Variable == "Anwesenheit-ListObjekt")
                                        {
                                            // The "Anwesenheit-ListObjekt" block needs the
                                            // "Anwesenheit_Baustelle" array; without it, nothing
                                            // is drawn. Each entry yields a Tag heading, a column
                                            // header with a thin rule, one line per entry of its
                                            // Firmen list, and a total line.
                                            if (serialized.ContainsKey("Anwesenheit_Baustelle"))
                                            {
                                                double Zeilenpos = 1;

                                                double xPos = 0;

                                                // All cells in this block are 500 points wide. The
                                                // columns come from fixed xPos offsets: 25 for firm
                                                // names, 350 for the count header, 410 for counts
                                                // and 360 for the total.
                                                float TabelleTextSize = 500;

                                                foreach(JToken it in serialized["Anwesenheit_Baustelle"]){

                                                    string tagText = it["Tag"].ToString();

                                                    float y = 0;
                                                    var anwElement = new iText.Layout.Element.Paragraph(tagText)
                                                        .SetFontSize(eleSingle.FontSize)
                                                        .SetBold()
                                                        .SetUnderline();

                                                    // SetStandardProperties gets y and Zeilenpos by
                                                    // reference, and the overflow test right after it
                                                    // reads the y that the call leaves. The heading
                                                    // moves to a new page below 120 points, while firm
                                                    // and total lines move only below 70.
                                                    SetStandardProperties(ref anwElement,ref contentFont,ref TabelleTextSize, ref height, ref y, eleSingle, ref Zeilenpos);

                                                    //  Page Overflow
                                                    if (y < 120)
                                                    {
                                                        // SetNextPage receives every page counter by
                                                        // reference, so setupPage, pageMax and additionlPage
                                                        // stay in step with the other overflow paths.
                                                        SetNextPage(ref additionlPage, ref setupPage, ref pageMax, ref page, ref pdfDoc, ref doc, ref pageSize, ref anwElement, ref height, ref width, ref Zeilenpos, ref y, ref contentFont, TabelleTextSize, eleSingle);
                                                    }

                                                    float x1 = (float)eleSingle.Position.X;
                                                    x1 += (float)xPos;

                                                    anwElement.SetFixedPosition(setupPage, x1, y, TabelleTextSize);

                                                    xPos += TabelleTextSize + 5;

                                                    doc.Add(anwElement);

                                                    // After the heading, the block moves 22 points down.
                                                    // The "Firma" and "Personen Anzahl" headers share
                                                    // that row.
                                                    Zeilenpos += 22;


                                                    xPos = 25;

                                                    anwElement = new iText.Layout.Element.Paragraph("Firma")
                                                        .SetFontSize(eleSingle.FontSize - 2);

                                                    SetStandardProperties(ref anwElement, ref contentFont, ref TabelleTextSize, ref height, ref y, eleSingle, ref Zeilenpos);

                                                    x1 = (float)eleSingle.Position.X;
                                                    x1 += (float)xPos;

                                                    anwElement.SetFixedPosition(setupPage, x1, y, TabelleTextSize);

                                                    xPos += TabelleTextSize + 5;

                                                    doc.Add(anwElement);

                                                    xPos = 350;

                                                    anwElement = new iText.Layout.Element.Paragraph("Personen Anzahl")
                                                        .SetFontSize(eleSingle.FontSize - 2);

                                                    SetStandardProperties(ref anwElement, ref contentFont, ref TabelleTextSize, ref height, ref y, eleSingle, ref Zeilenpos);

                                                    x1 = (float)eleSingle.Position.X;
                                                    x1 += (float)xPos;

                                                    anwElement.SetFixedPosition(setupPage, x1, y, TabelleTextSize);

                                                    xPos += TabelleTextSize + 5;

                                                    doc.Add(anwElement);

                                                    xPos = 25;

                                                    // An empty 1-point paragraph with a 0.5-point bottom
                                                    // border draws the rule under the headers, 13 points
                                                    // below the row offset.
                                                    anwElement = new iText.Layout.Element.Paragraph("");

                                                    anwElement.SetFont(contentFont);
                                                    anwElement.SetMarginTop(0);
                                                    anwElement.SetHeight(1);
                                                    anwElement.SetWidth(TabelleTextSize);
                                                    anwElement.SetBorderBottom(new SolidBorder(0.5f));

                                                    // Example: height 842, Position.Y 100 and Zeilenpos
                                                    // 23 give y = 842 - 100 - 1 - 13 - 23 = 705.
                                                    y = height - (float)eleSingle.Position.Y - anwElement.GetHeight().GetValue() -13;
                                                    y -= (float)Zeilenpos;

                                                    x1 = (float)eleSingle.Position.X;
                                                    x1 += (float)xPos;

                                                    anwElement.SetFixedPosition(setupPage, x1, y, TabelleTextSize);

                                                    xPos += TabelleTextSize + 5;

                                                    doc.Add(anwElement);

                                                    Zeilenpos += 18;
                                                    xPos = 25;

                                                    // Firms are drawn sorted by their Name tokens, and
                                                    // each Anzahl is parsed as an int to build the
                                                    // entry's total. A value that is not an integer
                                                    // throws.
                                                    int firmenSummeAnwesendZähler = 0;
                                                    var firmen = it["Firmen"].OrderBy(x => x["Name"]);
                                                    foreach (JToken receiver in firmen)
                                                    {
                                                        string firmaName = receiver["Name"].ToString();
                                                        string count = receiver["Anzahl"].ToString();

                                                        firmenSummeAnwesendZähler += int.Parse(count);


                                                        anwElement = new iText.Layout.Element.Paragraph(firmaName)
                                                            .SetFontSize(eleSingle.FontSize - 2);

                                                        SetStandardProperties(ref anwElement, ref contentFont, ref TabelleTextSize, ref height, ref y, eleSingle, ref Zeilenpos);
                                                        //  Page Overflow
                                                        if (y < 70)
                                                        {
                                                            SetNextPage(ref additionlPage, ref setupPage, ref pageMax, ref page, ref pdfDoc, ref doc, ref pageSize, ref anwElement, ref height, ref width, ref Zeilenpos, ref y, ref contentFont, TabelleTextSize, eleSingle);
                                                        }

                                                        x1 = (float)eleSingle.Position.X;
                                                        x1 += (float)xPos;

                                                        anwElement.SetFixedPosition(setupPage, x1, y, TabelleTextSize);

                                                        doc.Add(anwElement);

                                                        // Name and count share one line, with the name at 25
                                                        // and the count at 410. The line then advances 18
                                                        // points.
                                                        xPos = 410;

                                                        anwElement = new iText.Layout.Element.Paragraph(count)
                                                            .SetFontSize(eleSingle.FontSize - 2);

                                                        SetStandardProperties(ref anwElement, ref contentFont, ref TabelleTextSize, ref height, ref y, eleSingle, ref Zeilenpos);
                                                        //  Page Overflow
                                                        if (y < 70)
                                                        {
                                                            SetNextPage(ref additionlPage, ref setupPage, ref pageMax, ref page, ref pdfDoc, ref doc, ref pageSize, ref anwElement, ref height, ref width, ref Zeilenpos, ref y, ref contentFont, TabelleTextSize, eleSingle);
                                                        }

                                                        x1 = (float)eleSingle.Position.X;
                                                        x1 += (float)xPos;

                                                        anwElement.SetFixedPosition(setupPage, x1, y, TabelleTextSize);

                                                        xPos += TabelleTextSize + 5;

                                                        doc.Add(anwElement);

                                                        xPos = 25;
                                                        
                                                        Zeilenpos += 18;
                                                    }

                                                    //Zeile Summe
                                                    xPos = 360;

                                                    // The total follows the last firm line, and 25
                                                    // points of space come before the next entry.
                                                    anwElement = new iText.Layout.Element.Paragraph("Gesamt: " + firmenSummeAnwesendZähler)
                                                            .SetBold()
                                                            .SetUnderline(0.7f, -2)
                                                            .SetFontSize(eleSingle.FontSize - 2);

                                                    SetStandardProperties(ref anwElement, ref contentFont, ref TabelleTextSize, ref height, ref y, eleSingle, ref Zeilenpos);
                                                    //  Page Overflow
                                                    if (y < 70)
                                                    {
                                                        SetNextPage(ref additionlPage, ref setupPage, ref pageMax, ref page, ref pdfDoc, ref doc, ref pageSize, ref anwElement, ref height, ref width, ref Zeilenpos, ref y, ref contentFont, TabelleTextSize, eleSingle);
                                                    }

                                                    x1 = (float)eleSingle.Position.X;
                                                    x1 += (float)xPos;

                                                    anwElement.SetFixedPosition(setupPage, x1, y, TabelleTextSize);

                                                    xPos += TabelleTextSize + 5;

                                                    doc.Add(anwElement);
                                                    xPos = 25;
                                                    Zeilenpos += 25;
                                                    xPos = 0;

                                                }
                                            }
                                        }


                                        else if (eleSingle.Variable == "Ticket-Objekt" && eleSingle.childVorlage != null)
                                        {
                                            // Ticket-Objekt draws an overview table of the rows in
                                            // eleSingle.childVorlageSerializes and then hands over
                                            // to CreateInnerPDF. Group headings appear only when
                                            // the rows hold more than one distinct Ticket_Ebene
                                            // value.
                                            var needsEachGrouped = false;
                                            needsEachGrouped = eleSingle.childVorlageSerializes.GroupBy(x => x["Ticket_Ebene"]).Count() > 1;


                                            // Row text uses 9 points and headings use 10 points.
                                            // TableTextWidth is passed to SetStandardProperties
                                            // for the narrow cells, and tableWidth for full-width
                                            // lines.
                                            float TickeFontSize = 9f;
                                            float TickeSmallFontSize = 10f;
                                            float TableTextWidth = 25;

                                            double contXpos = 0;
                                            double conty = 0;


                                            float tableWidth = (float)eleSingle.Size.X;
                                            float x1 = (float)eleSingle.Position.X;
                                            // The table starts at the lower edge of the element's
                                            // template box and grows downward by conty.
                                            float y = height - (float)eleSingle.Position.Y - (float)eleSingle.Size.Y;
                                            float width1 = (float)eleSingle.Size.X;


                                            bool lastLine = false;

                                            var ticketElement = new iText.Layout.Element.Paragraph("Übersicht Tickets")
                                                .SetTextAlignment(TextAlignment.CENTER)
                                                .SetBold()
                                                .SetFontSize(TickeSmallFontSize);

                                            // The title spans the whole element width. The column
                                            // headers follow 26 points lower at x offsets 0, 70,
                                            // 160 and 340 from Position.X, and "Seite" is
                                            // right-aligned in a 40-point cell at x = Size.X - 40.
                                            SetStandardProperties(ref ticketElement, ref contentFont, ref tableWidth, ref height, ref y, eleSingle,  ref contXpos);

                                            ticketElement.SetFixedPosition(setupPage, x1, y, width1);

                                            doc.Add(ticketElement);

                                            //Seite
                                            ticketElement = new iText.Layout.Element.Paragraph("Seite")
                                                .SetTextAlignment(TextAlignment.RIGHT)
                                                .SetFontSize(TickeSmallFontSize);

                                            SetStandardProperties(ref ticketElement, ref contentFont, ref TableTextWidth, ref height, ref y, eleSingle, ref contXpos);

                                            ticketElement.SetFixedPosition(setupPage, (float)eleSingle.Size.X - 40, y - 26, 40);

                                            doc.Add(ticketElement);

                                            ticketElement = new iText.Layout.Element.Paragraph("Raum")
                                                .SetTextAlignment(TextAlignment.LEFT)
                                                .SetFontSize(TickeSmallFontSize);

                                            SetStandardProperties(ref ticketElement, ref contentFont, ref TableTextWidth, ref height, ref y, eleSingle, ref contXpos);

                                            ticketElement.SetFixedPosition(setupPage, (float)eleSingle.Position.X, y - 26, 40);

                                            doc.Add(ticketElement);

                                            ticketElement = new iText.Layout.Element.Paragraph("Ticketnummer")
                                                .SetTextAlignment(TextAlignment.LEFT)
                                                .SetFontSize(TickeSmallFontSize);

                                            SetStandardProperties(ref ticketElement, ref contentFont, ref TableTextWidth, ref height, ref y, eleSingle, ref contXpos);

                                            ticketElement.SetFixedPosition(setupPage, (float)eleSingle.Position.X + 70, y - 26, 80);

                                            doc.Add(ticketElement);

                                            ticketElement = new iText.Layout.Element.Paragraph("Bezeichnung")
                                                .SetTextAlignment(TextAlignment.LEFT)
                                                .SetFontSize(TickeSmallFontSize);

                                            SetStandardProperties(ref ticketElement, ref contentFont, ref TableTextWidth, ref height, ref y, eleSingle, ref contXpos);

                                            ticketElement.SetFixedPosition(setupPage, (float)eleSingle.Position.X + 160, y - 26, 80);

                                            doc.Add(ticketElement);

                                            ticketElement = new iText.Layout.Element.Paragraph("VE")
                                                .SetTextAlignment(TextAlignment.LEFT)
                                                .SetFontSize(TickeSmallFontSize);

                                            SetStandardProperties(ref ticketElement, ref contentFont, ref TableTextWidth, ref height, ref y, eleSingle, ref contXpos);

                                            ticketElement.SetFixedPosition(setupPage, (float)eleSingle.Position.X + 340, y - 26, 80);

                                            doc.Add(ticketElement);

                                            // Direct Border
                                            //----------------------

                                            //linie
                                            ticketElement = new iText.Layout.Element.Paragraph("");

                                            
                                            // CreateDirectBorder is given the empty paragraph, the
                                            // table width and y. The result is placed across the
                                            // element width as the rule under the header.
                                            CreateDirectBorder(ref ticketElement, ref tableWidth, ref height, ref y, eleSingle, ref contXpos);

                                            ticketElement.SetFixedPosition(setupPage, x1, y, width1);

                                            doc.Add(ticketElement);

                                            // conty is the offset of the next row below the box's
                                            // lower edge. It starts 8 points under the header
                                            // rule.
                                            conty = 8;

                                            string curEbene = "";

                                            foreach (JObject ticketSingle in eleSingle.childVorlageSerializes)
                                            {
                                                // A second progress level reports the ticket's index
                                                // among the child rows, alongside the element's own
                                                // position.
                                                this.zOnProgressChanged?.Invoke(this, new zPdfProgress(elementes.IndexOf(eleSingle) + 1, elementes.Count, eleSingle.childVorlageSerializes.IndexOf(ticketSingle) + 1, eleSingle.childVorlageSerializes.Count, "Erstelle Ticket Übersicht"));

                                                // A heading is written whenever Ticket_Ebene differs
                                                // from the previous row's value. Rows with the same
                                                // value that are not adjacent therefore get a
                                                // heading each time that value reappears.
                                                if (needsEachGrouped && curEbene != (ticketSingle["Ticket_Ebene"]).ToString())
                                                {
                                                    ticketElement = new iText.Layout.Element.Paragraph("Geschoss: " + ((ticketSingle["Ticket_Ebene"]).ToString()))
                                                        .SetTextAlignment(TextAlignment.LEFT)
                                                        .SetBold()
                                                        .SetFontSize(TickeSmallFontSize);

                                                    SetStandardProperties(ref ticketElement, ref contentFont, ref tableWidth, ref height, ref y, eleSingle, ref contXpos);

                                                    // Example: height 842, Position.Y 50, Size.Y 100 and
                                                    // conty 8 give y = 842 - 50 - 100 - 8 = 684.
                                                    y = height - (float)eleSingle.Position.Y - (float)eleSingle.Size.Y;
                                                    y -= (float)conty;

                                                    ticketElement.SetFixedPosition(setupPage, x1, y, width1);

                                                    doc.Add(ticketElement);

                                                    ticketElement = null;

                                                    conty += 18;

                                                    curEbene = (ticketSingle["Ticket_Ebene"]).ToString();
                                                }

                                                x1 = (float)eleSingle.Position.X;

                                                var RaumCode = (ticketSingle["Ticket_RaumCode"]).ToString();

                                                ticketElement = new iText.Layout.Element.Paragraph(RaumCode)
                                                    .SetFontSize(TickeFontSize);

                                                SetStandardProperties(ref ticketElement, ref contentFont, ref TableTextWidth, ref height, ref y, eleSingle, ref contXpos);

                                                y = height - (float)eleSingle.Position.Y - (float)eleSingle.Size.Y;
                                                y -= (float)conty;

                                                // lastLine marks the final child row by its index.
                                                // It decides below whether the page break after a
                                                // row also repeats the headers.
                                                lastLine = eleSingle.childVorlageSerializes.IndexOf(ticketSingle) == eleSingle.childVorlageSerializes.Count - 1;

                                                ticketElement.SetFixedPosition(setupPage, x1, y, width1);

                                                doc.Add(ticketElement);


                                                ticketElement = new iText.Layout.Element.Paragraph((ticketSingle["Ticket_Nummer"]).ToString())
                                                    .SetFontSize(TickeFontSize);

                                                SetStandardProperties(ref ticketElement, ref contentFont, ref TableTextWidth, ref height, ref y, eleSingle, ref contXpos);

                                                y = height - (float)eleSingle.Position.Y - (float)eleSingle.Size.Y;
                                                y -= (float)conty;

                                                ticketElement.SetFixedPosition(setupPage, (float)eleSingle.Position.X + 70, y, width1);

                                                doc.Add(ticketElement);

                                                ticketElement = new iText.Layout.Element.Paragraph((ticketSingle["Ticket_Vergabe"]).ToString())
                                                    .SetFontSize(TickeFontSize);

                                                SetStandardProperties(ref ticketElement, ref contentFont, ref TableTextWidth, ref height, ref y, eleSingle, ref contXpos);

                                                y = height - (float)eleSingle.Position.Y - (float)eleSingle.Size.Y;
                                                y -= (float)conty;

                                                ticketElement.SetFixedPosition(setupPage, (float)eleSingle.Position.X + 340, y, width1);

                                                doc.Add(ticketElement);

                                                // Bezeichnung has the room name, the room code,
                                                // "Raum " and the dash separators removed, so the
                                                // column shows only the remaining text. Example:
                                                // "Raum 1.01 Flur - Lampe" with RaumCode "1.01" and
                                                // RaumBez "Flur" becomes "Lampe" after Trim.
                                                ticketElement = new iText.Layout.Element.Paragraph(((ticketSingle["Ticket_Bezeichnung"]).ToString().Replace(((ticketSingle["Ticket_RaumBez"]).ToString()), "").Replace(RaumCode, "").Replace("Raum ", "").Replace(" - - ", " ").Replace(" - ", " ").Trim()))
                                                                .SetFontSize(TickeFontSize);

                                                SetStandardProperties(ref ticketElement, ref contentFont, ref TableTextWidth, ref height, ref y, eleSingle, ref contXpos);

                                                y = height - (float)eleSingle.Position.Y - (float)eleSingle.Size.Y;
                                                y -= (float)conty;

                                                ticketElement.SetFixedPosition(setupPage, (float)eleSingle.Position.X + 160, y, width1);

                                                doc.Add(ticketElement);

                                                // Each ticket's page and position are stored back
                                                // into its data. CreateInnerPDF can use these later
                                                // for the page column.
                                                ticketSingle["InhaltsVerzeichnisSeite"] = setupPage;
                                                ticketSingle["InhaltsVerzeichnisPosY"] = y;
                                                ticketSingle["InhaltsVerzeichnisPosX"] = (float)eleSingle.Size.X - 25;
                                                ticketSingle["InhaltsVerzeichnisSizeY"] = (float)25;

                                                // A page ends after the last row, or once a row lies
                                                // below 80 points. A closing rule is drawn 40 points
                                                // under the row, and the counters advance through
                                                // SetNextPage with conty reset to 0.
                                                if (lastLine || y < 80)
                                                {
                                                    x1 = (float)eleSingle.Position.X;

                                                    //linie
                                                    ticketElement = new iText.Layout.Element.Paragraph("");
                                                    CreateDirectBorder(ref ticketElement, ref tableWidth, ref height, ref y, eleSingle, ref conty);

                                                    ticketElement.SetFixedPosition(setupPage, x1, y - 40, width1);

                                                    doc.Add(ticketElement);

                                                    conty = 0;

                                                    SetNextPage(ref additionlPage, ref setupPage, ref pageMax, ref page, ref pdfDoc, ref doc, ref pageSize, ref ticketElement, ref height, ref width, ref conty, ref y, ref contentFont, (float)eleSingle.Size.X, eleSingle);

                                                    x1 = (float)eleSingle.Position.X;

                                                    // If rows remain, the new page repeats the title,
                                                    // headers and rule. It then starts with a Geschoss
                                                    // heading for the current row's Ticket_Ebene,
                                                    // leaving conty at 8 + 18 = 26 for the next row.
                                                    if (!lastLine)
                                                    {
                                                        //Seitenüberschrift
                                                        ticketElement = new iText.Layout.Element.Paragraph("Übersicht Tickets")
                                                            .SetTextAlignment(TextAlignment.CENTER)
                                                            .SetBold()
                                                            .SetFontSize(TickeSmallFontSize);

                                                        SetStandardProperties(ref ticketElement, ref contentFont, ref tableWidth, ref height, ref y, eleSingle, ref conty);

                                                        ticketElement.SetFixedPosition(setupPage, x1, y, width1);

                                                        doc.Add(ticketElement);

                                                        //Seite
                                                        ticketElement = new iText.Layout.Element.Paragraph("Seite")
                                                            .SetTextAlignment(TextAlignment.RIGHT)
                                                            .SetFontSize(TickeSmallFontSize);

                                                        SetStandardProperties(ref ticketElement, ref contentFont, ref TableTextWidth, ref height, ref y, eleSingle, ref conty);

                                                        ticketElement.SetFixedPosition(setupPage, (float)eleSingle.Size.X - 40, y - 26, 40);

                                                        doc.Add(ticketElement);

                                                        ticketElement = new iText.Layout.Element.Paragraph("Raum")
                                                            .SetTextAlignment(TextAlignment.LEFT)
                                                            .SetFontSize(TickeSmallFontSize);

                                                        SetStandardProperties(ref ticketElement, ref contentFont, ref TableTextWidth, ref height, ref y, eleSingle, ref conty);

                                                        ticketElement.SetFixedPosition(setupPage, (float)eleSingle.Position.X, y - 26, 40);

                                                        doc.Add(ticketElement);

                                                        ticketElement = new iText.Layout.Element.Paragraph("Ticketnummer")
                                                            .SetTextAlignment(TextAlignment.LEFT)
                                                            .SetFontSize(TickeSmallFontSize);

                                                        SetStandardProperties(ref ticketElement, ref contentFont, ref TableTextWidth, ref height, ref y, eleSingle, ref conty);

                                                        ticketElement.SetFixedPosition(setupPage, (float)eleSingle.Position.X + 70, y - 26, 80);

                                                        doc.Add(ticketElement);

                                                        ticketElement = new iText.Layout.Element.Paragraph("Bezeichnung")
                                                            .SetTextAlignment(TextAlignment.LEFT)
                                                            .SetFontSize(TickeSmallFontSize);

                                                        SetStandardProperties(ref ticketElement, ref contentFont, ref TableTextWidth, ref height, ref y, eleSingle, ref contXpos);

                                                        ticketElement.SetFixedPosition(setupPage, (float)eleSingle.Position.X + 160, y - 26, 80);

                                                        doc.Add(ticketElement);

                                                        ticketElement = new iText.Layout.Element.Paragraph("VE")
                                                            .SetTextAlignment(TextAlignment.LEFT)
                                                            .SetFontSize(TickeSmallFontSize);

                                                        SetStandardProperties(ref ticketElement, ref contentFont, ref TableTextWidth, ref height, ref y, eleSingle, ref contXpos);

                                                        ticketElement.SetFixedPosition(setupPage, (float)eleSingle.Position.X + 340, y - 26, 80);

                                                        doc.Add(ticketElement);

                                                        // Direct Border
                                                        //----------------------

                                                        //linie
                                                        ticketElement = new iText.Layout.Element.Paragraph("");


                                                        CreateDirectBorder(ref ticketElement, ref tableWidth, ref height, ref y, eleSingle, ref conty);

                                                        x1 = (float)eleSingle.Position.X;

                                                        ticketElement.SetFixedPosition(setupPage, x1, y, width1);

                                                        doc.Add(ticketElement);
                                                        conty = 8;


                                                        ticketElement = new iText.Layout.Element.Paragraph("Geschoss: " + ((ticketSingle["Ticket_Ebene"]).ToString()))
                                                        .SetTextAlignment(TextAlignment.LEFT)
                                                        .SetBold()
                                                        .SetFontSize(TickeSmallFontSize);

                                                        SetStandardProperties(ref ticketElement, ref contentFont, ref tableWidth, ref height, ref y, eleSingle, ref contXpos);

                                                        y = height - (float)eleSingle.Position.Y - (float)eleSingle.Size.Y;
                                                        y -= (float)conty;

                                                        ticketElement.SetFixedPosition(setupPage, x1, y, width1);

                                                        doc.Add(ticketElement);

                                                        ticketElement = null;

                                                        conty += 18;
                                                    }
                                                }
                                                else
                                                {
                                                    // Rows that stay on the current page advance 15
                                                    // points.
                                                    conty += 15;
                                                }
                                            }

                                            // For an empty child list, lastLine stays false, and
                                            // this branch still adds a page before CreateInnerPDF.
                                            // After a last row, the page was already advanced
                                            // above.
                                            if (!lastLine)
                                            {

                                                conty = 0;

                                                SetNextPage(ref additionlPage, ref setupPage, ref pageMax, ref page, ref pdfDoc, ref doc, ref pageSize, ref ticketElement, ref height, ref width, ref conty, ref y, ref contentFont, (float)eleSingle.Size.X, eleSingle);
                                            }

                                            // CreateInnerPDF receives the page counters, pdfDoc
                                            // and doc by reference, so any change it makes to them
                                            // carries on into the outer page loop.
                                            CreateInnerPDF(ref additionlPage, ref setupPage, ref pageMax, ref page, ref pdfDoc, ref doc, ref pageSize, ref height, ref width, ref contentFont, eleSingle, elementes, AuftragSettings);

                                        }
                                    }
                                    else
                                    {

                                        // Every element that is neither a checkbox nor an object
                                        // list ends up here, including Liste elements after their
                                        // rows. It is drawn as a fixed paragraph filling its
                                        // template box, and in bold when Bold is set.
                                        if (eleSingle.Bold)
                                        {
                                            element.SetBold();
                                        }

                                        element.SetMarginTop(0);
                                        element.SetHeight((float)eleSingle.Size.Y);
                                        element.SetWidth((float)eleSingle.Size.X);

                                        float x = (float)(eleSingle.Position.X);
                                        float y = height - (float)eleSingle.Position.Y - (float)eleSingle.Size.Y;
                                        float width1 = (float)eleSingle.Size.X;

                                        element.SetFixedPosition(setupPage, x, y, width1);

                                        doc.Add(element);
                                    }
                                }
                            }
                        }
                    }

                    // Stopping at pageMax avoids a trailing empty page. Because pageMax grows with
                    // each inserted page, the loop still reaches every template page.
                    if (setupPage == pageMax) { break; }

                    // nächste Seite!
                    pdfDoc.AddNewPage();
                }

                // The status message is sent before Close, which finishes the layout and writes
                // the file into the stream.
                this.zOnProgressChanged?.Invoke(this, new zPdfProgress(1, 2, 0, 0, "Formatiere PDF und Speichere..."));

                doc.Close();

                this.zOnProgressChanged?.Invoke(this, new zPdfProgress(1, 2, 0, 0, "Formatiere PDF und Speichere..."));
            }
            catch (Exception ex)
            {
                // On failure, the PDF document is closed before the exception is rethrown, wrapped
                // with the message "Erstellen der PDF fehlgeschlagen".
                pdfDoc.Close();

                throw new Exception("Erstellen der PDF fehlgeschlagen",ex);
            }
            pdfDoc.Close();

            // MemoryStream.ToArray still returns the written bytes after the stream has been
            // closed, so the result can be read here after both Close calls.
            return fs.ToArray();
        }
        #endregion
    }
}
