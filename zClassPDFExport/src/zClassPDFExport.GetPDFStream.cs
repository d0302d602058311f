/*
 * Renders a template of positioned elements (vorlage), filled from a JSON object, into an
 * in-memory PDF and returns its bytes. The outer loop visits template pages in order and draws
 * every element whose Page equals the current page minus OffSetPages. List, HTML and ticket
 * content that runs past a page appends pages and raises i, MaxPages and OffSetPages together, so
 * later template pages shift back by that count. Text comes from replacing $-placeholders with
 * JSON values or with what ReturnKonstantVariable returns. Barcode and Sticker templates go whole
 * to SetBarcodeListe and SetStickerListe, and page-number and date elements are stamped in a last
 * pass before closing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace zClassPDFExport
{
    public partial class zClassPDFExport
    {
        /// <summary>
        /// Takes the job settings, the template, the JSON values, an optional page dimension and
        /// optional font file bytes. A default Point has X of 0, which selects the size of the
        /// chosen page format. A null Font keeps the registered fallback font. Any exception during
        /// the build closes the PDF and propagates to the caller, so no partial bytes are returned.
        /// </summary>
        public byte[] zGetPDFStream(GlobalAuftragSetting AuftragSettings, PDFVorlageJson vorlage, Newtonsoft.Json.Linq.JObject serialized, Point dimensionPage = new Point(), byte[] Font = null)
        {
            // The PDF writer writes into this stream. MemoryStream.ToArray still returns the bytes
            // after the stream has been closed, so the return at the end can read them after the
            // closes below.
            using (var stream = new System.IO.MemoryStream())
            {
                // pdfDocument owns every page. The layout Document and all canvases below draw
                // into it, so it must stay open until the stamping pass and the final Close.
                iText.Kernel.Pdf.PdfDocument pdfDocument = new iText.Kernel.Pdf.PdfDocument(new iText.Kernel.Pdf.PdfWriter(stream));
                try
                {
                    // gesWidth is only handed on to SetNextPage and CreateInnerPDF. gesHeight is
                    // overwritten from each page's media box and turns template Y values, which
                    // count from the top, into PDF coordinates, which count from the bottom.
                    float gesWidth = 0;
                    float gesHeight = 0;

                    iText.Kernel.Geom.PageSize pageSize = iText.Kernel.Geom.PageSize.A4;
                    // Only the exact string Barcode selects the small 244 by 153 point card. Every
                    // other value, Sticker included, keeps A4.
                    if (vorlage.PageSize == "Barcode")
                    {
                        pageSize = new iText.Kernel.Geom.PageSize(244.0F, 153.0F);
                    }

                    // X of 0 means no dimension was passed. The width chosen here is what
                    // SetNextPage and CreateInnerPDF receive; the height is replaced by the page's
                    // media-box height at the top of every loop pass before it is used.
                    if (dimensionPage.X == 0)
                    {
                        gesWidth = pageSize.GetWidth();
                        gesHeight = pageSize.GetHeight();
                    }
                    else
                    {
                        gesWidth = (float)dimensionPage.X;
                        gesHeight = (float)dimensionPage.Y;
                    }
                    // Creating the Document with pageSize and then adding one page gives the loop
                    // a page 1 to fetch with GetPage. Later AddNewPage calls append pages in
                    // order, so page numbers and i stay aligned.
                    iText.Layout.Document document = new iText.Layout.Document(pdfDocument, pageSize);
                    pdfDocument.AddNewPage();
                    // The fallback font is the fifth entry of the registered font list. It is set
                    // on each canvas and paragraph, so text has a font even when no font bytes are
                    // passed.
                    var font = iText.Kernel.Font.PdfFontFactory.CreateRegisteredFont(iText.Kernel.Font.PdfFontFactory.GetRegisteredFonts().ToList()[4]);
                    iText.Kernel.Font.PdfFontFactory.GetRegisteredFonts().ToList();


                    // Supplied font bytes replace the fallback for everything created after this
                    // point and also become the Document's font. With a null Font the Document
                    // keeps its own default, and only the canvases and paragraphs get the
                    // fallback.
                    if (Font != null)
                    {
                        font = iText.Kernel.Font.PdfFontFactory.CreateFont(Font, iText.Kernel.Font.PdfFontFactory.EmbeddingStrategy.PREFER_EMBEDDED);
                        document.SetFont(font);
                    }


                    // Sorting by Page and then Sortierung fixes the drawing order within a page,
                    // and later elements are painted over earlier ones. When an element appends
                    // pages, the elements after it in this order are drawn on the canvas of the
                    // appended page.
                    List<PDFElementJson> ListeElements = vorlage.ListeElements.OrderBy(x => x.Page).ThenBy(x => x.Sortierung).ToList();

                    // These two start as fresh objects and are replaced by the matching template
                    // elements when the loop meets them. The last pass tests their positions, so
                    // they decide whether page numbers and the date are stamped at all.
                    PDFElementJson Element_PDFSeite = new PDFElementJson();
                    PDFElementJson Element_PDFErstellDatum = new PDFElementJson();
                    // Non-null only from the moment a Berichtzusammenfassung text long enough for
                    // HTML is found until that rendering ends. While it is set, the current
                    // element's text goes through the HTML converter instead of becoming one fixed
                    // paragraph.
                    PDFElementJson Element_CanvasStart = null;

                    // The highest template page bounds the loop. Enumerable.Max throws on an empty
                    // element list, so a template without elements fails here, and the catch
                    // closes the document and rethrows.
                    int MaxPages = vorlage.ListeElements.Max(x => x.Page);
                    // Counts the pages appended beyond the template so far. Example: a table on
                    // template page 1 overflows and appends a page, so i becomes 2 and OffSetPages
                    // becomes 1. When i reaches 3, 3 − 1 = 2 selects template page 2.
                    int OffSetPages = 0;
                    // i is also advanced inside the body whenever a page is appended, and MaxPages
                    // grows by the same step, so the loop still runs through every remaining
                    // template page.
                    for (int i = 1; i <= MaxPages; i++)
                    {
                        // A new canvas is built for each page over the effective area of pageSize.
                        // Every element on the page is added to this canvas, and any code that
                        // appends a page swaps in a canvas for the new page.
                        iText.Kernel.Pdf.PdfPage page = pdfDocument.GetPage(i);
                        iText.Kernel.Geom.Rectangle pageArea = document.GetPageEffectiveArea(pageSize);
                        iText.Layout.Canvas canvas = new iText.Layout.Canvas(new iText.Kernel.Pdf.Canvas.PdfCanvas(page), pageArea);
                        canvas.SetFont(font);
                        // Taking the height from this page's media box makes the Y flip match the
                        // real page, even when it differs from the passed dimension.
                        gesHeight = page.GetMediaBox().GetHeight();

                        // Barcode and Sticker templates are rendered entirely by the helper. The
                        // break leaves the page loop after its first pass, so the element loop
                        // below never runs for them, and only the stamping check and the close
                        // follow.
                        if (vorlage.PageSize == "Barcode")
                        {
                            SetBarcodeListe(serialized, vorlage, AuftragSettings, ListeElements, document, pdfDocument, font);
                            break;
                        }
                        else if (vorlage.PageSize == "Sticker")
                        {
                            SetStickerListe(serialized, vorlage, AuftragSettings, ListeElements, document, pdfDocument, font);
                            break;
                        }


                        // Every element is checked on every page. The progress event reports the
                        // element's 1-based position in the sorted list and the list count, for
                        // example 3 of 12, whether or not the element belongs to this page.
                        foreach (var element in ListeElements)
                        {
                            zOnProgressChanged?.Invoke(this, new zPdfProgress(ListeElements.IndexOf(element) + 1, ListeElements.Count, 0, 0, ""));
                            // Only elements of the template page shifted back by OffSetPages are
                            // drawn; all others are skipped on this page.
                            if (element.Page == i - OffSetPages)
                            {
                                if (element.EleType == PDFElementType.Image)
                                {
                                    // The image is looked up by ImgName among the template's
                                    // stored images and decoded from base64. If no entry has that
                                    // name, Find returns null, reading B64 throws and the whole
                                    // export fails.
                                    iText.Layout.Element.Image image = new iText.Layout.Element.Image(iText.IO.Image.ImageDataFactory.Create(Convert.FromBase64String(vorlage.ListImagesPDF.Find(x => x.Name == element.ImgName).B64)));

                                    image.SetMarginTop(0);
                                    image.SetHeight((float)element.Size.Y);
                                    image.SetWidth((float)element.Size.X);
                                    float posX = (float)element.Position.X;

                                    // Template Y runs from the page top to the element's top edge,
                                    // while the PDF needs the bottom edge measured from the page
                                    // bottom. Example on A4 with height 842: Position.Y 100 and
                                    // Size.Y 50 give 842 − 100 − 50 = 692.
                                    float posY = gesHeight - (float)element.Position.Y - (float)element.Size.Y;
                                    float posWidth = (float)element.Size.X;
                                    image.SetFixedPosition(element.Page, posX, posY, posWidth);

                                    canvas.Add(image);
                                }
                                else
                                {
                                    // Paratext starts as the template text. Up to two replacement
                                    // passes below change it before it becomes the paragraph.
                                    string Paratext = element.Text;
                                    // Checkbox, TabelleV2, Liste and ObjektListe elements use
                                    // Variable as a data key of their own, so only the remaining
                                    // elements take part in text replacement here.
                                    if (element.Variable.Length > 0 && element.EleType != PDFElementType.Checkbox && element.EleType != PDFElementType.TabelleV2 && element.EleType != PDFElementType.Liste && element.EleType != PDFElementType.ObjektListe)
                                    {
                                        // The page-number element is remembered and not drawn
                                        // here; its text is built per page in the last pass. If
                                        // several elements match, the last one in sorted order
                                        // wins.
                                        if (element.Variable.Contains("-PDFSeite"))
                                        {
                                            Element_PDFSeite = element;
                                            continue;
                                        }
                                        else if (element.Variable.Contains("-PDFErstellDatum"))
                                        {
                                            Element_PDFErstellDatum = element;
                                            Element_PDFErstellDatum.Text = ReturnKonstantVariable(element.Variable, i, AuftragSettings);
                                            continue;
                                        }
                                        else
                                        {
                                            // When ReturnKonstantVariable hands back the Variable
                                            // unchanged, the value is taken from serialized. Any
                                            // other result becomes the whole text.
                                            string NewKonstVar = ReturnKonstantVariable(element.Variable, i, AuftragSettings);
                                            if (element.Variable == NewKonstVar)
                                            {
                                                // Only the $Variable token inside the template text
                                                // is replaced, so the surrounding text stays.
                                                // Example: Text "Nr. $Wert" with Variable Wert and a
                                                // value of 1042 gives "Nr. 1042".
                                                if (serialized.ContainsKey(element.Variable))
                                                {
                                                    try
                                                    {
                                                        string VariablInhalt = serialized[element.Variable].ToString();


                                                        Paratext = Paratext.Replace("$" + element.Variable, VariablInhalt);

                                                        // For this one variable, the listed empty font
                                                        // wrappers and closing font tags are stripped first.
                                                        // Text that still has 50 or more characters after
                                                        // trimming switches the element into HTML rendering.
                                                        // Shorter text skips the element, so nothing is
                                                        // drawn for it on this page.
                                                        if (element.Variable == "Berichtzusammenfassung")
                                                        {
                                                            Paratext = Paratext.Replace("<font style=\"font-family: helvetica;\"></font>", "").Replace("<font style=\"font-family: helvetica;\"><FONT helvetica; font-family:>", "").Replace("</FONT>", "").Replace("</font>", "");
                                                            if ((Paratext.Trim().Length >= 50) && (Paratext.Trim() != "") && (Paratext != "<font style=\"font-family: helvetica;\"></font>") && (Paratext != "<font style=\"font-family: helvetica;\"><FONT helvetica; font-family:></FONT></font>"))
                                                            {
                                                                Element_CanvasStart = element;
                                                            }
                                                            else
                                                            {
                                                                continue;
                                                            }
                                                        }

                                                    }
                                                    catch (Exception ex)
                                                    {
                                                        // A failing lookup or replacement falls back to the
                                                        // Variable name, which NewKonstVar equals on this
                                                        // path, and only logs the message to the console.
                                                        Paratext = NewKonstVar; Console.WriteLine(ex.Message);
                                                    }
                                                }
                                                else
                                                {
                                                    // With no such key, the text becomes the Variable
                                                    // name itself rather than the template text.
                                                    Paratext = NewKonstVar;
                                                }
                                            }
                                            else
                                            {
                                                Paratext = NewKonstVar;
                                            }
                                        }

                                    }

                                    // A second pass handles texts that are themselves a
                                    // placeholder, but only for elements whose Variable starts
                                    // with a dash. The length test admits only texts longer than
                                    // five characters, dollar sign included, and Replace drops
                                    // every dollar sign, not just the first. Example: $Datum has
                                    // length 6 and is resolved, while $Nr has length 3 and is
                                    // drawn as typed.
                                    if (Paratext.StartsWith("$") && Paratext.Length > 5 && element.Variable.StartsWith("-"))
                                    {

                                        string NewKonstVar = ReturnKonstantVariable(Paratext.Replace("$", ""), i, AuftragSettings);
                                        if (Paratext.Replace("$", "") == NewKonstVar)
                                        {
                                            // The placeholder $Barcode is rendered as an image of
                                            // the data's Barcode value, at the element's size,
                                            // instead of as text, and nothing else is drawn for
                                            // this element. Without that key it stays raw text.
                                            if (Paratext == "$Barcode" && serialized.ContainsKey("Barcode"))
                                            {
                                                iText.Layout.Element.Image image = new iText.Layout.Element.Image(iText.IO.Image.ImageDataFactory.Create(GetBarcodeFromPerso(serialized["Barcode"].ToString())));

                                                image.SetMarginTop(0);
                                                image.SetHeight((float)element.Size.Y);
                                                image.SetWidth((float)element.Size.X);
                                                float posX = (float)element.Position.X;

                                                float posY = gesHeight - (float)element.Position.Y - (float)element.Size.Y;
                                                float posWidth = (float)element.Size.X;
                                                image.SetFixedPosition(element.Page, posX, posY, posWidth);

                                                canvas.Add(image);
                                                continue;
                                            }

                                            // The whole text is replaced by the value. With no
                                            // such key the text keeps its dollar form and is drawn
                                            // as typed.
                                            if (serialized.ContainsKey(NewKonstVar))
                                            {
                                                Paratext = serialized[NewKonstVar].ToString();

                                            }
                                        }
                                        else
                                        {
                                            Paratext = NewKonstVar;
                                        }
                                    }

                                    // Underline is drawn with thickness 1 at offset −2 when the
                                    // element asks for it, otherwise with thickness 0. The same
                                    // paragraph serves the checkbox, border and plain-text paths
                                    // below.
                                    iText.Layout.Element.Paragraph p = new iText.Layout.Element.Paragraph(Paratext).SetTextAlignment(element.align).SetUnderline(element.Underline ? 1 : 0, -2).SetFontSize(element.FontSize);
                                    p.SetFont(font);
                                    document.SetFixedPosition(i, 0, pageSize.GetY(), pageSize.GetX());

                                    // HTML path: the text is converted into layout elements that
                                    // flow from the top of the canvas instead of being placed at
                                    // the template position. The paragraph p built above is never
                                    // added.
                                    if (Element_CanvasStart != null)
                                    {
                                        float NextHeight = 0;
                                        // Each converted element is cast to IBlockElement; a
                                        // converter result that is not a block element makes the
                                        // cast throw.
                                        foreach (iText.Layout.Element.IElement elementFromHTML in iText.Html2pdf.HtmlConverter.ConvertToElements(Paratext).ToList())
                                        {
                                            iText.Layout.Element.IBlockElement elementChild = (iText.Layout.Element.IBlockElement)elementFromHTML;

                                            // The estimate uses only two values: the own property
                                            // with key 46, or 12 when absent, and the one with key
                                            // 43, or 12 when absent, together with the child
                                            // count.
                                            var fixedLineHeight = elementChild.HasProperty(46) ? elementChild.GetOwnProperty<iText.Layout.Properties.UnitValue>(46).GetValue() : 12;
                                            var SpaceBetweenWords = elementChild.HasProperty(43) ? elementChild.GetOwnProperty<iText.Layout.Properties.UnitValue>(43).GetValue() : 12;

                                            // Each block adds both values once, plus the first
                                            // value again for each child. Example: with neither
                                            // property set and three children, 12 + 12 + 3 × 12 =
                                            // 60.
                                            NextHeight += fixedLineHeight + SpaceBetweenWords;
                                            foreach (var childElement in elementChild.GetChildren())
                                            {
                                                NextHeight += fixedLineHeight;
                                            }
                                            // The block is added before the height test, so the
                                            // block that crosses the limit still lands on the
                                            // current page; only the next one moves.
                                            canvas.Add(elementChild);

                                            // The limit is the page height less 150 points, 692 on
                                            // A4. Crossing it appends a page, advances i, MaxPages
                                            // and OffSetPages together, points the canvas at the
                                            // new page and restarts the estimate at 0.
                                            if (NextHeight >= (pageSize.GetHeight() - 150))
                                            {
                                                pdfDocument.AddNewPage();

                                                OffSetPages += 1;
                                                i += 1;
                                                MaxPages += 1;


                                                page = pdfDocument.GetPage(i);
                                                pageArea = document.GetPageEffectiveArea(pageSize);
                                                canvas = new iText.Layout.Canvas(new iText.Kernel.Pdf.Canvas.PdfCanvas(page), pageArea);
                                                NextHeight = 0;


                                            }



                                        }

                                        // Both branches clear the HTML flag. Any text that set the
                                        // flag has at least 50 characters, so it takes the second
                                        // branch, which appends a fresh page so the elements after
                                        // the summary start on a new page.
                                        if (Paratext.Length < 5)
                                        {
                                            Element_CanvasStart = null;
                                        }
                                        else
                                        {
                                            pdfDocument.AddNewPage();

                                            OffSetPages += 1;
                                            i += 1;
                                            MaxPages += 1;


                                            page = pdfDocument.GetPage(i);
                                            pageArea = document.GetPageEffectiveArea(pageSize);
                                            canvas = new iText.Layout.Canvas(new iText.Kernel.Pdf.Canvas.PdfCanvas(page), pageArea);
                                            Element_CanvasStart = null;
                                        }
                                    }
                                    else
                                    {

                                        // The background is set only when the element's colour is
                                        // not Color.Transparent. The font colour is always set
                                        // from the four ARGB components.
                                        if (element.BackgroundColor != System.Drawing.Color.Transparent)
                                            p.SetBackgroundColor(new iText.Kernel.Colors.DeviceRgb(System.Drawing.Color.FromArgb(element.BackgroundColor.A, element.BackgroundColor.R, element.BackgroundColor.G, element.BackgroundColor.B)));
                                        p.SetFontColor(new iText.Kernel.Colors.DeviceRgb(System.Drawing.Color.FromArgb(element.TextColor.A, element.TextColor.R, element.TextColor.G, element.TextColor.B)));

                                        // Elements with a Variable get borders here. A Trennlinie
                                        // always gets a 1-point bottom line; other types get a
                                        // solid border on each Rahmen side whose value is above 0,
                                        // with that value as its width.
                                        if (element.Variable.Length > 0 && element.EleType != PDFElementType.Checkbox && element.EleType != PDFElementType.TabelleV2 && element.EleType != PDFElementType.Liste)
                                        {
                                            if (element.EleType == PDFElementType.Trennlinie)
                                            {
                                                p.SetBorderBottom(new iText.Layout.Borders.SolidBorder(1.0F));
                                            }
                                            else
                                            {
                                                if (element.Rahmen.Bottom > 0)
                                                {
                                                    p.SetBorderBottom(new iText.Layout.Borders.SolidBorder((float)element.Rahmen.Bottom));
                                                }
                                                if (element.Rahmen.Left > 0)
                                                {
                                                    p.SetBorderLeft(new iText.Layout.Borders.SolidBorder((float)element.Rahmen.Left));
                                                }
                                                if (element.Rahmen.Right > 0)
                                                {
                                                    p.SetBorderRight(new iText.Layout.Borders.SolidBorder((float)element.Rahmen.Right));
                                                }
                                                if (element.Rahmen.Top > 0)
                                                {
                                                    p.SetBorderTop(new iText.Layout.Borders.SolidBorder((float)element.Rahmen.Top));
                                                }
                                            }
                                        }

                                        // Without a Variable, only Rahmen and Trennlinie elements
                                        // get borders, by the same rules. A plain text element
                                        // without a Variable ignores its Rahmen values.
                                        if (element.Variable.Length <= 0)
                                        {
                                            //no Variable but Rahmen
                                            if (element.EleType == PDFElementType.Rahmen || element.EleType == PDFElementType.Trennlinie)
                                            {
                                                if (element.EleType == PDFElementType.Trennlinie)
                                                {
                                                    p.SetBorderBottom(new iText.Layout.Borders.SolidBorder(1.0F));
                                                }
                                                else
                                                {
                                                    if (element.Rahmen.Bottom > 0)
                                                    {
                                                        p.SetBorderBottom(new iText.Layout.Borders.SolidBorder((float)element.Rahmen.Bottom));
                                                    }
                                                    if (element.Rahmen.Left > 0)
                                                    {
                                                        p.SetBorderLeft(new iText.Layout.Borders.SolidBorder((float)element.Rahmen.Left));
                                                    }
                                                    if (element.Rahmen.Right > 0)
                                                    {
                                                        p.SetBorderRight(new iText.Layout.Borders.SolidBorder((float)element.Rahmen.Right));
                                                    }
                                                    if (element.Rahmen.Top > 0)
                                                    {
                                                        p.SetBorderTop(new iText.Layout.Borders.SolidBorder((float)element.Rahmen.Top));
                                                    }
                                                }


                                            }

                                        }





                                        // A checkbox is a 16-point square with a 1-point border at
                                        // the template position, ignoring Size. The Y flip
                                        // therefore uses 16 instead of Size.Y.
                                        if (element.EleType == PDFElementType.Checkbox)
                                        {
                                            float posX = (float)element.Position.X;
                                            float s = 16;

                                            float posY = gesHeight - (float)element.Position.Y - s;

                                            p.SetBorder(new iText.Layout.Borders.SolidBorder(1));
                                            p.SetFixedPosition(element.Page, posX, posY, s);
                                            // The value under Variable is cast to bool, so a
                                            // missing or non-boolean value makes the cast throw
                                            // and fails the export. A true value adds a centred
                                            // 12-point X to the paragraph, after any text it
                                            // already holds.
                                            if ((bool)serialized[element.Variable])
                                            {


                                                p.SetTextAlignment(iText.Layout.Properties.TextAlignment.CENTER);
                                                iText.Layout.Element.Text t = new iText.Layout.Element.Text("X").SetFontSize(12);
                                                t.SetTextAlignment(iText.Layout.Properties.TextAlignment.CENTER);
                                                t.SetHorizontalAlignment(iText.Layout.Properties.HorizontalAlignment.CENTER);


                                                p.Add(t);
                                            }





                                            p.SetHeight(s);
                                            p.SetWidth(s);
                                            canvas.Add(p);
                                        }
                                        else
                                        {
                                            // A Liste element is drawn only for the two variable
                                            // names below; a Liste with any other Variable draws
                                            // nothing.
                                            if (element.EleType == PDFElementType.Liste)
                                            {
                                                // BesLeistungenTabelle: each JSON row becomes one
                                                // line of cells, one for each ListColumns entry
                                                // present in the row, laid out left to right.
                                                // tableystart is the table top measured from the
                                                // page top and becomes 80 after a page break. XStep
                                                // is the height already used below it.
                                                if (element.Variable == "BesLeistungenTabelle")
                                                {
                                                    string Summe = element.ListenVarSumme;
                                                    iText.Layout.Properties.TextAlignment Summe_align = iText.Layout.Properties.TextAlignment.LEFT;
                                                    float Summe_Width = 0;

                                                    double XStep = 1;
                                                    double ListenXStep = 0;


                                                    float tableystart = (float)element.Position.Y;
                                                    // Each array entry is cast to JObject; any other
                                                    // token makes the cast throw.
                                                    foreach (Newtonsoft.Json.Linq.JObject item in serialized[element.Variable])
                                                    {
                                                        // last compares references, so only the final array
                                                        // entry gets the per-column last-row styling.
                                                        bool last = serialized[element.Variable].Last == item;
                                                        // A row flag is true only when its JSON value's text
                                                        // is exactly True; a missing key counts as false.
                                                        bool Info = (item.ContainsKey("Info")) ? item["Info"].ToString() == "True" : false;
                                                        bool Italic = (item.ContainsKey("Kursiv")) ? item["Kursiv"].ToString() == "True" : false;
                                                        bool Bold = (item.ContainsKey("Fett")) ? item["Fett"].ToString() == "True" : false;
                                                        bool Underline = (item.ContainsKey("Unterstrich")) ? item["Unterstrich"].ToString() == "True" : false;
                                                        bool UmBruch = (item.ContainsKey("Umbruch")) ? item["Umbruch"].ToString() == "True" : false;
                                                        float MaxTextHeight = 0;

                                                        foreach (PDFElementJson.ListenColumns col in element.ListColumns)
                                                        {
                                                            if (item.ContainsKey(col.Name))
                                                            {
                                                                string Ptext = item.GetValue(col.Name).ToString();

                                                                // A zero amount in one of these three spellings is
                                                                // blanked only in Info and Umbruch rows; normal rows
                                                                // still show it.
                                                                if (Ptext == "0,00" || Ptext == "0,00 €" || Ptext == "0,00€")
                                                                {
                                                                    if (Info || UmBruch)
                                                                    {
                                                                        Ptext = "";
                                                                    }
                                                                }


                                                                iText.Layout.Element.Paragraph p1 = new iText.Layout.Element.Paragraph(Ptext).SetTextAlignment(col.align).SetUnderline(element.Underline ? 1 : 0, -2).SetFontSize(element.FontSize);

                                                                // On the last row, each column may add bold,
                                                                // underline or both from its lastBold and
                                                                // lastUnderline settings. The row's own Kursiv, Fett
                                                                // and Unterstrich flags are applied after that, on
                                                                // every row.
                                                                if (last)
                                                                {
                                                                    if (col.lastBold && col.lastUnderline)
                                                                    {
                                                                        p1.SetBold();
                                                                        p1.SetUnderline(1, -2);
                                                                    }
                                                                    else if (col.lastBold)
                                                                    {
                                                                        p1.SetBold();
                                                                    }
                                                                    else if (col.lastUnderline)
                                                                    {
                                                                        p1.SetUnderline(1, -2);
                                                                    }
                                                                }
                                                                if (Italic)
                                                                {
                                                                    p1.SetItalic();
                                                                }
                                                                if (Bold)
                                                                {
                                                                    p1.SetBold();
                                                                }
                                                                if (Underline)
                                                                {
                                                                    p1.SetUnderline();
                                                                }

                                                                // Each cell gets the export font and no top margin,
                                                                // so its height is exactly the value set below.
                                                                p1.SetFont(font);
                                                                p1.SetMarginTop(0);

                                                                //MaxHeight
                                                                float HoehperLine = (element.FontSize * 2) - 6;
                                                                // HoehperLine is the height of one line, FontSize ×
                                                                // 2 − 6, which is 14 for size 10. GetTextHeight
                                                                // gives the height the cell text needs at the column
                                                                // width. When a cell is taller than one line and
                                                                // taller than the excess kept so far, MaxTextHeight
                                                                // becomes its excess over one line. Example: 42
                                                                // against 14 stores 28.
                                                                float CurrentParaHeight = GetTextHeight(Ptext, col.Width, font, element.FontSize, HoehperLine);
                                                                if (CurrentParaHeight != HoehperLine)
                                                                {
                                                                    if (CurrentParaHeight > MaxTextHeight)
                                                                    {
                                                                        MaxTextHeight = CurrentParaHeight - HoehperLine;
                                                                    }
                                                                }

                                                                p1.SetHeight(CurrentParaHeight);
                                                                p1.SetWidth(col.Width);
                                                                // The cell's bottom edge is the page height minus
                                                                // the table top, the cell height and the space used
                                                                // by earlier rows. Example: 842 − 300 − 14 − 1 =
                                                                // 527.
                                                                float posY = gesHeight - tableystart - p1.GetHeight().GetValue();
                                                                posY = posY - (float)XStep;

                                                                //NewPage
                                                                if (posY < 120)
                                                                {
                                                                    //NewPage
                                                                    tableystart = 80;

                                                                    // A cell whose bottom would fall below 120 points
                                                                    // moves to a new page: the table top becomes 80,
                                                                    // XStep restarts at 1, and the cell is placed again
                                                                    // at the recomputed Y. Cells already drawn for this
                                                                    // row stay on the previous page; the rest of the row
                                                                    // and later rows continue on the new one.
                                                                    pdfDocument.AddNewPage();

                                                                    OffSetPages += 1;
                                                                    i += 1;
                                                                    MaxPages += 1;
                                                                    page = pdfDocument.GetPage(i);
                                                                    XStep = 1;

                                                                    pageArea = document.GetPageEffectiveArea(pageSize);
                                                                    canvas = new iText.Layout.Canvas(new iText.Kernel.Pdf.Canvas.PdfCanvas(page), pageArea);
                                                                    canvas.SetFont(font);
                                                                    p1.SetFont(font);
                                                                    p1.SetMarginTop(0);
                                                                    p1.SetHeight(CurrentParaHeight);
                                                                    p1.SetWidth(col.Width);
                                                                    posY = gesHeight - tableystart - p1.GetHeight().GetValue();
                                                                    posY = posY - (float)XStep;
                                                                }


                                                                float posX = (float)element.Position.X;
                                                                posX = posX + (float)ListenXStep;
                                                                float posWidth = col.Width;
                                                                // Cells use the current page number i, so rows moved
                                                                // by a page break land on the appended page.
                                                                // ListenXStep then moves the next column right by
                                                                // this width plus a 5-point gap.
                                                                p1.SetFixedPosition(i, posX, posY, posWidth);
                                                                ListenXStep = ListenXStep + col.Width + 5;






                                                                canvas.Add(p1);
                                                                // The last drawn cell's width and alignment are kept
                                                                // for the total value below. With no rows they stay
                                                                // at 0 and LEFT.
                                                                Summe_Width = col.Width;
                                                                Summe_align = col.align;

                                                                // An Umbruch row draws only its first present column
                                                                // and then forces a page break after the row.
                                                                if (UmBruch)
                                                                {
                                                                    break;
                                                                }
                                                            }

                                                        }

                                                        // Each row advances by one line height plus its
                                                        // excess. Example: at font size 10, a row whose
                                                        // tallest cell is 42 adds 14 + 28 = 42.
                                                        XStep = XStep + ((element.FontSize * 2) - 6) + MaxTextHeight;
                                                        ListenXStep = 0;
                                                        if (UmBruch)
                                                        {
                                                            // After an Umbruch row, the rest of the table starts
                                                            // on a new page at table top 80 with XStep 1.
                                                            tableystart = 80;

                                                            pdfDocument.AddNewPage();

                                                            OffSetPages += 1;
                                                            i += 1;
                                                            MaxPages += 1;
                                                            page = pdfDocument.GetPage(i);
                                                            XStep = 1;

                                                            pageArea = document.GetPageEffectiveArea(pageSize);
                                                            canvas = new iText.Layout.Canvas(new iText.Kernel.Pdf.Canvas.PdfCanvas(page), pageArea);
                                                            canvas.SetFont(font);

                                                        }
                                                    }

                                                    // A total is drawn only when ListenVarSumme is not
                                                    // empty. The label Gesamtsumme: spans the element
                                                    // width with a bottom line and sits one line height
                                                    // below the last row.
                                                    if (Summe.Length > 0)
                                                    {
                                                        iText.Layout.Element.Paragraph p2 = new iText.Layout.Element.Paragraph("Gesamtsumme:").SetTextAlignment(element.align).SetFontSize(element.FontSize);
                                                        p2.SetBorderBottom(new iText.Layout.Borders.SolidBorder(1f));
                                                        p2.SetFont(font);
                                                        p2.SetBold();
                                                        p2.SetMarginTop(0);
                                                        p2.SetHeight(((element.FontSize * 2) - 6));
                                                        p2.SetWidth((float)element.Size.X);
                                                        // Example: at font size 10, with tableystart 300 and
                                                        // XStep 43, the label's bottom is at 842 − 300 − 14
                                                        // − 43 − 14 = 471.
                                                        float posY = gesHeight - tableystart - p2.GetHeight().GetValue();
                                                        posY = posY - (float)XStep - ((element.FontSize * 2) - 6);

                                                        if (posY < 120)
                                                        {
                                                            //NewPage
                                                            tableystart = 80;

                                                            // A label below 120 points moves to a new page at
                                                            // table top 80, and the extra one-line gap is
                                                            // dropped there.
                                                            pdfDocument.AddNewPage();

                                                            OffSetPages += 1;
                                                            i += 1;
                                                            MaxPages += 1;
                                                            page = pdfDocument.GetPage(i);
                                                            XStep = 1;

                                                            pageArea = document.GetPageEffectiveArea(pageSize);
                                                            canvas = new iText.Layout.Canvas(new iText.Kernel.Pdf.Canvas.PdfCanvas(page), pageArea);
                                                            canvas.SetFont(font);
                                                            p2.SetFont(font);
                                                            p2.SetMarginTop(0);
                                                            p2.SetHeight(((element.FontSize * 2) - 6));
                                                            p2.SetWidth((float)element.Size.X);
                                                            posY = gesHeight - tableystart - p2.GetHeight().GetValue();
                                                            posY = posY - (float)XStep;
                                                        }

                                                        // ListenXStep is 0 after the last row, so the label
                                                        // starts at the element's X.
                                                        float posX = (float)element.Position.X;
                                                        posX = posX + (float)ListenXStep;
                                                        float posWidth = (float)element.Size.X;
                                                        p2.SetFixedPosition(i, posX, posY, posWidth);
                                                        ListenXStep = ListenXStep + element.Size.X + 5;
                                                        canvas.Add(p2);



                                                        // The value is read from serialized under the key
                                                        // held in ListenVarSumme, so that key must exist or
                                                        // ToString on the missing value throws. It is bold,
                                                        // takes the last column's alignment and width, and
                                                        // has its own page-break test, so it can land on a
                                                        // new page apart from its label.
                                                        iText.Layout.Element.Paragraph p3 = new iText.Layout.Element.Paragraph(serialized[Summe].ToString()).SetTextAlignment(Summe_align).SetFontSize(element.FontSize);
                                                        p3.SetFont(font);
                                                        p3.SetBold();
                                                        p3.SetMarginTop(0);
                                                        p3.SetHeight(((element.FontSize * 2) - 6));
                                                        p3.SetWidth(Summe_Width);
                                                        posY = gesHeight - tableystart - p3.GetHeight().GetValue();
                                                        posY = posY - (float)XStep - ((element.FontSize * 2) - 6);

                                                        if (posY < 120)
                                                        {
                                                            //NewPage
                                                            tableystart = 80;

                                                            pdfDocument.AddNewPage();

                                                            OffSetPages += 1;
                                                            i += 1;
                                                            MaxPages += 1;
                                                            page = pdfDocument.GetPage(i);
                                                            XStep = 1;

                                                            pageArea = document.GetPageEffectiveArea(pageSize);
                                                            canvas = new iText.Layout.Canvas(new iText.Kernel.Pdf.Canvas.PdfCanvas(page), pageArea);
                                                            canvas.SetFont(font);
                                                            p3.SetFont(font);
                                                            p3.SetMarginTop(0);
                                                            p3.SetHeight(((element.FontSize * 2) - 6));
                                                            p3.SetWidth(Summe_Width);
                                                            posY = gesHeight - tableystart - p3.GetHeight().GetValue();
                                                            posY = posY - (float)XStep;
                                                        }

                                                        // The value is right-aligned to the element's width.
                                                        // Example: Position.X 50, Size.X 500 and a last
                                                        // column 80 wide give 50 + 500 − 80 = 470.
                                                        posX = posX + (float)element.Size.X - (float)p3.GetWidth().GetValue();
                                                        posWidth = Summe_Width;
                                                        p3.SetFixedPosition(i, posX, posY, posWidth);


                                                        canvas.Add(p3);
                                                    }
                                                }

                                                // AbschlagsTabelle rows are a fixed 25 points tall
                                                // and measured from the template Position.Y. Rows
                                                // are 22 points apart, plus 19 more for a Skonto
                                                // line.
                                                if (element.Variable == "AbschlagsTabelle")
                                                {
                                                    double XStep = 1;
                                                    double ListenXStep = 0;

                                                    foreach (Newtonsoft.Json.Linq.JObject item in serialized[element.Variable])
                                                    {
                                                        bool last = serialized[element.Variable].Last == item;
                                                        foreach (PDFElementJson.ListenColumns col in element.ListColumns)
                                                        {
                                                            if (item.ContainsKey(col.Name))
                                                            {
                                                                // Columns missing from a row are skipped without
                                                                // advancing ListenXStep, so the following cells of
                                                                // that row shift left.
                                                                iText.Layout.Element.Paragraph p1 = new iText.Layout.Element.Paragraph(item.GetValue(col.Name).ToString()).SetTextAlignment(col.align).SetUnderline(element.Underline ? 1 : 0, -2).SetFontSize(element.FontSize);

                                                                if (last)
                                                                {
                                                                    if (col.lastBold && col.lastUnderline)
                                                                    {
                                                                        p1.SetBold();
                                                                        p1.SetUnderline(1, -2);
                                                                    }
                                                                    else if (col.lastBold)
                                                                    {
                                                                        p1.SetBold();
                                                                    }
                                                                    else if (col.lastUnderline)
                                                                    {
                                                                        p1.SetUnderline(1, -2);
                                                                    }
                                                                }
                                                                p1.SetFont(font);
                                                                p1.SetMarginTop(0);
                                                                p1.SetHeight(25);
                                                                p1.SetWidth(col.Width);
                                                                // Y is the page height minus the template Y, the row
                                                                // height and XStep. A page break only resets XStep
                                                                // to 1, so the next rows start again at the template
                                                                // Y on the new page.
                                                                float posY = gesHeight - (float)element.Position.Y - p1.GetHeight().GetValue();
                                                                posY = posY - (float)XStep;

                                                                if (posY < 120)
                                                                {
                                                                    //NewPage
                                                                    pdfDocument.AddNewPage();

                                                                    OffSetPages += 1;
                                                                    i += 1;
                                                                    MaxPages += 1;
                                                                    page = pdfDocument.GetPage(i);
                                                                    XStep = 1;

                                                                    pageArea = document.GetPageEffectiveArea(pageSize);
                                                                    canvas = new iText.Layout.Canvas(new iText.Kernel.Pdf.Canvas.PdfCanvas(page), pageArea);
                                                                    canvas.SetFont(font);
                                                                    p1.SetFont(font);
                                                                    p1.SetMarginTop(0);
                                                                    p1.SetHeight(25);
                                                                    p1.SetWidth(col.Width);
                                                                    posY = gesHeight - (float)element.Position.Y - p1.GetHeight().GetValue();
                                                                    posY = posY - (float)XStep;
                                                                }


                                                                float posX = (float)element.Position.X;
                                                                posX = posX + (float)ListenXStep;
                                                                float posWidth = col.Width;
                                                                // These cells are positioned with the template page
                                                                // number rather than i, and added to whichever
                                                                // canvas is current.
                                                                p1.SetFixedPosition(element.Page, posX, posY, posWidth);
                                                                ListenXStep = ListenXStep + col.Width + 5;
                                                                canvas.Add(p1);

                                                            }

                                                        }

                                                        // Every row must hold a SkontoBool value that casts
                                                        // to bool. When it is true, a second, bold line is
                                                        // drawn 19 points further down with values derived
                                                        // from SkontoBrutto.
                                                        if ((bool)item["SkontoBool"])
                                                        {
                                                            ListenXStep = 0;
                                                            XStep = XStep + 19;
                                                            foreach (PDFElementJson.ListenColumns col in element.ListColumns)
                                                            {
                                                                // The Skonto line fills only the columns with these
                                                                // names. Amounts are parsed with the current culture
                                                                // after the euro sign is removed. Example:
                                                                // SkontoBrutto 119 € gives Netto 119 / 1.19 = 100 €,
                                                                // rounded to two places, and Mehrwertsteuer 119 −
                                                                // 100 = 19 €.
                                                                string Text = "";
                                                                if ("RechnungNr" == col.Name)
                                                                {
                                                                    Text = "gew. Skonto";

                                                                }
                                                                else if ("Datum" == col.Name)
                                                                {
                                                                    Text = item["Skonto"]?.ToString() + "%";
                                                                }
                                                                else if ("Netto" == col.Name)
                                                                {
                                                                    Text = Math.Round(decimal.Parse(item["SkontoBrutto"].ToString().Replace("€", "")) / 1.19m, 2) + " €";
                                                                }
                                                                else if ("Mehrwertsteuer" == col.Name)
                                                                {
                                                                    Text = (decimal.Parse(item["SkontoBrutto"].ToString().Replace("€", "")) - Math.Round(decimal.Parse(item["SkontoBrutto"].ToString().Replace("€", "")) / 1.19m, 2)).ToString() + " €";
                                                                }
                                                                else if ("Brutto" == col.Name)
                                                                {
                                                                    Text = item["SkontoBrutto"].ToString();
                                                                }

                                                                // A column without a Skonto value is skipped but
                                                                // still advances ListenXStep, so later cells line up
                                                                // with the row above.
                                                                if (Text.Length < 1)
                                                                {
                                                                    ListenXStep = ListenXStep + col.Width + 5;
                                                                    continue;
                                                                }

                                                                iText.Layout.Element.Paragraph p1 = new iText.Layout.Element.Paragraph(Text).SetTextAlignment(col.align).SetUnderline(element.Underline ? 1 : 0, -2).SetFontSize(element.FontSize);
                                                                p1.SetBold();
                                                                p1.SetFont(font);
                                                                p1.SetMarginTop(0);
                                                                p1.SetHeight(25);
                                                                p1.SetWidth(col.Width);
                                                                // The Skonto line has no page-break test of its own
                                                                // and is always drawn at its computed Y.
                                                                float posY = gesHeight - (float)element.Position.Y - p1.GetHeight().GetValue();
                                                                posY = posY - (float)XStep;


                                                                float posX = (float)element.Position.X;
                                                                posX = posX + (float)ListenXStep;
                                                                float posWidth = col.Width;
                                                                p1.SetFixedPosition(element.Page, posX, posY, posWidth);
                                                                ListenXStep = ListenXStep + col.Width + 5;
                                                                canvas.Add(p1);

                                                            }


                                                        }
                                                        // Each row adds 22 points, on top of the 19 for a
                                                        // Skonto line, and the next row starts again at the
                                                        // left.
                                                        XStep = XStep + 22;
                                                        ListenXStep = 0;

                                                    }
                                                }
                                            }
                                            if (element.EleType == PDFElementType.ObjektListe)
                                            {
                                                // Skonto-Gewähren draws the elements of the inner
                                                // template returned by returnInnerPDFobject, but
                                                // only when ZahlungSkonto is set in the job
                                                // settings.
                                                if (element.Variable == "Skonto-Gewähren")
                                                {
                                                    if (AuftragSettings.ZahlungSkonto)
                                                    {
                                                        foreach (var chElement in returnInnerPDFobject(element.Variable).ListeElements)
                                                        {
                                                            // Children are resolved like top-level text
                                                            // elements, except that a failed lookup is rethrown,
                                                            // wrapped with the variable name, instead of falling
                                                            // back.
                                                            Paratext = chElement.Text;
                                                            if (chElement.Variable.Length > 0 && chElement.EleType != PDFElementType.Checkbox && chElement.EleType != PDFElementType.TabelleV2 && chElement.EleType != PDFElementType.Liste && chElement.EleType != PDFElementType.ObjektListe)
                                                            {
                                                                string NewKonstVar = ReturnKonstantVariable(chElement.Variable, i, AuftragSettings);

                                                                if (chElement.Variable == NewKonstVar)
                                                                {
                                                                    try
                                                                    {
                                                                        string VariablInhalt = serialized[chElement.Variable].ToString();

                                                                        Paratext = Paratext.Replace("$" + chElement.Variable, VariablInhalt);
                                                                    }
                                                                    catch (Exception ex)
                                                                    {
                                                                        Console.WriteLine(ex.Message);
                                                                        throw new Exception("Fehler Serialize - " + chElement.Variable, ex);
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    Paratext = NewKonstVar;
                                                                }
                                                            }
                                                            // Here any text longer than five characters that
                                                            // starts with a dollar sign is resolved, without the
                                                            // dash test on Variable. The key must exist in
                                                            // serialized, or ToString on the missing value
                                                            // throws.
                                                            if (Paratext.StartsWith("$") && Paratext.Length > 5)
                                                            {

                                                                string NewKonstVar = ReturnKonstantVariable(Paratext.Replace("$", ""), i, AuftragSettings);
                                                                if (Paratext.Replace("$", "") == NewKonstVar)
                                                                {
                                                                    Paratext = serialized[Paratext.Replace("$", "")].ToString();
                                                                }
                                                                else
                                                                {
                                                                    Paratext = NewKonstVar;
                                                                }
                                                            }

                                                            // Child paragraphs get the same underline, colour
                                                            // and border rules as top-level text, with the
                                                            // transparency test on alpha alone.
                                                            iText.Layout.Element.Paragraph chParagraph = new iText.Layout.Element.Paragraph(Paratext).SetTextAlignment(chElement.align).SetUnderline(chElement.Underline ? 1 : 0, -2).SetFontSize(chElement.FontSize);
                                                            chParagraph.SetFont(font);
                                                            // A fully transparent colour means no background is
                                                            // set.
                                                            if (chElement.BackgroundColor.A != 0)
                                                            {
                                                                chParagraph.SetBackgroundColor(new iText.Kernel.Colors.DeviceRgb(System.Drawing.Color.FromArgb(chElement.BackgroundColor.A, chElement.BackgroundColor.R, chElement.BackgroundColor.G, chElement.BackgroundColor.B)));
                                                            }
                                                            chParagraph.SetFontColor(new iText.Kernel.Colors.DeviceRgb(System.Drawing.Color.FromArgb(chElement.TextColor.A, chElement.TextColor.R, chElement.TextColor.G, chElement.TextColor.B)));

                                                            if (chElement.Variable.Length > 0 && chElement.EleType != PDFElementType.Checkbox && chElement.EleType != PDFElementType.TabelleV2 && chElement.EleType != PDFElementType.Liste)
                                                            {
                                                                if (chElement.EleType == PDFElementType.Trennlinie)
                                                                {
                                                                    chParagraph.SetBorderBottom(new iText.Layout.Borders.SolidBorder(1.0F));
                                                                }
                                                                else
                                                                {
                                                                    if (chElement.Rahmen.Bottom > 0)
                                                                    {
                                                                        chParagraph.SetBorderBottom(new iText.Layout.Borders.SolidBorder((float)chElement.Rahmen.Bottom));
                                                                    }
                                                                    if (chElement.Rahmen.Left > 0)
                                                                    {
                                                                        chParagraph.SetBorderLeft(new iText.Layout.Borders.SolidBorder((float)chElement.Rahmen.Left));
                                                                    }
                                                                    if (chElement.Rahmen.Right > 0)
                                                                    {
                                                                        chParagraph.SetBorderRight(new iText.Layout.Borders.SolidBorder((float)chElement.Rahmen.Right));
                                                                    }
                                                                    if (chElement.Rahmen.Top > 0)
                                                                    {
                                                                        chParagraph.SetBorderTop(new iText.Layout.Borders.SolidBorder((float)chElement.Rahmen.Top));
                                                                    }
                                                                }
                                                            }

                                                            if (chElement.Variable.Length <= 0)
                                                            {
                                                                //no Variable but Rahmen
                                                                if (chElement.EleType == PDFElementType.Rahmen || chElement.EleType == PDFElementType.Trennlinie)
                                                                {
                                                                    if (chElement.EleType == PDFElementType.Trennlinie)
                                                                    {
                                                                        chParagraph.SetBorderBottom(new iText.Layout.Borders.SolidBorder(1.0F));
                                                                    }
                                                                    else
                                                                    {
                                                                        if (chElement.Rahmen.Bottom > 0)
                                                                        {
                                                                            chParagraph.SetBorderBottom(new iText.Layout.Borders.SolidBorder((float)chElement.Rahmen.Bottom));
                                                                        }
                                                                        if (chElement.Rahmen.Left > 0)
                                                                        {
                                                                            chParagraph.SetBorderLeft(new iText.Layout.Borders.SolidBorder((float)chElement.Rahmen.Left));
                                                                        }
                                                                        if (chElement.Rahmen.Right > 0)
                                                                        {
                                                                            chParagraph.SetBorderRight(new iText.Layout.Borders.SolidBorder((float)chElement.Rahmen.Right));
                                                                        }
                                                                        if (chElement.Rahmen.Top > 0)
                                                                        {
                                                                            chParagraph.SetBorderTop(new iText.Layout.Borders.SolidBorder((float)chElement.Rahmen.Top));
                                                                        }
                                                                    }


                                                                }

                                                            }

                                                            if (chElement.Bold)
                                                            {
                                                                chParagraph.SetBold();
                                                            }
                                                            chParagraph.SetMarginTop(0);
                                                            chParagraph.SetHeight((float)chElement.Size.Y);
                                                            chParagraph.SetWidth((float)chElement.Size.X);
                                                            // Children are placed from their own Position and
                                                            // Size with the same top-to-bottom flip, on the
                                                            // parent element's page number.
                                                            float posX = (float)chElement.Position.X;

                                                            float posY = gesHeight - (float)chElement.Position.Y - (float)chElement.Size.Y;
                                                            float posWidth = (float)chElement.Size.X;
                                                            chParagraph.SetFixedPosition(element.Page, posX, posY, posWidth);

                                                            canvas.Add(chParagraph);

                                                        }
                                                    }

                                                }
                                                else if (element.Variable == "Anwesenheit-ListObjekt" && serialized.ContainsKey("Anwesenheit_Baustelle"))
                                                {
                                                    // Attendance list, per day under
                                                    // Anwesenheit_Baustelle: a bold underlined day
                                                    // heading, column headings, a thin rule, one line
                                                    // per company sorted by Name, and a total of all
                                                    // counts. SummenSize, 500, is the width given to
                                                    // each paragraph.
                                                    double XStep = 1;
                                                    double ListenXStep = 0;
                                                    float SummenSize = 500;
                                                    foreach (var item in serialized["Anwesenheit_Baustelle"])
                                                    {
                                                        string Tag = item["Tag"].ToString();
                                                        float tableystart = 0;

                                                        iText.Layout.Element.Paragraph p1 = new iText.Layout.Element.Paragraph(Tag).SetFontSize(element.FontSize).SetBold().SetUnderline();
                                                        // SetStandardProperties receives the paragraph,
                                                        // width, page height, tableystart and XStep by ref,
                                                        // and the tableystart it leaves is used as this
                                                        // paragraph's Y. A heading below 120 points moves to
                                                        // a new page through SetNextPage, which takes the
                                                        // loop's page state by ref.
                                                        SetStandardProperties(ref p1, ref font, ref SummenSize, ref gesHeight, ref tableystart, element, ref XStep);
                                                        if (tableystart < 120)
                                                        {
                                                            SetNextPage(ref OffSetPages, ref i, ref MaxPages, ref canvas, ref page, ref pdfDocument, ref document, ref pageSize, ref p1, ref gesHeight, ref gesWidth, ref XStep, ref tableystart, ref font, SummenSize, element, false);
                                                        }


                                                        float posXFak = (float)element.Position.X;
                                                        posXFak = posXFak + (float)ListenXStep;
                                                        p1.SetFixedPosition(element.Page, posXFak, tableystart, SummenSize);
                                                        ListenXStep = ListenXStep + SummenSize + 5;
                                                        canvas.Add(p1);
                                                        XStep = XStep + 22;

                                                        // Column headings sit at fixed offsets from the
                                                        // element's X, 25 for Firma and 350 for the count
                                                        // heading, after XStep has grown by 22 for the day
                                                        // heading.
                                                        ListenXStep = 25;

                                                        p1 = new iText.Layout.Element.Paragraph("Firma").SetFontSize(element.FontSize - 2);
                                                        SetStandardProperties(ref p1, ref font, ref SummenSize, ref gesHeight, ref tableystart, element, ref XStep);

                                                        posXFak = (float)element.Position.X;
                                                        posXFak = posXFak + (float)ListenXStep;
                                                        p1.SetFixedPosition(element.Page, posXFak, tableystart, SummenSize);
                                                        ListenXStep = ListenXStep + SummenSize + 5;
                                                        canvas.Add(p1);
                                                        ListenXStep = 350;

                                                        p1 = new iText.Layout.Element.Paragraph("Personen Anzahl").SetFontSize(element.FontSize - 2);
                                                        SetStandardProperties(ref p1, ref font, ref SummenSize, ref gesHeight, ref tableystart, element, ref XStep);

                                                        posXFak = (float)element.Position.X;
                                                        posXFak = posXFak + (float)ListenXStep;
                                                        p1.SetFixedPosition(element.Page, posXFak, tableystart, SummenSize);
                                                        ListenXStep = ListenXStep + SummenSize + 5;
                                                        canvas.Add(p1);


                                                        ListenXStep = 25;
                                                        // The rule is an empty paragraph 1 point tall with a
                                                        // 0.5-point bottom border. Its Y is computed
                                                        // directly as page height − template Y − 1 − 13 −
                                                        // XStep instead of through SetStandardProperties.
                                                        p1 = new iText.Layout.Element.Paragraph("");
                                                        p1.SetFont(font);
                                                        p1.SetMarginTop(0);
                                                        p1.SetHeight(1);
                                                        p1.SetWidth(SummenSize);
                                                        p1.SetBorderBottom(new iText.Layout.Borders.SolidBorder(0.5F));
                                                        tableystart = gesHeight - (float)element.Position.Y - p1.GetHeight().GetValue() - 13;
                                                        tableystart = tableystart - (float)XStep;

                                                        posXFak = (float)element.Position.X;
                                                        posXFak = posXFak + (float)ListenXStep;
                                                        p1.SetFixedPosition(element.Page, posXFak, tableystart, SummenSize);
                                                        ListenXStep = ListenXStep + SummenSize + 5;
                                                        canvas.Add(p1);
                                                        XStep = XStep + 18;

                                                        ListenXStep = 25;

                                                        // Company counts are summed with int.Parse, so every
                                                        // Anzahl must be an integer text. Company rows below
                                                        // 70 points move to a new page, a lower limit than
                                                        // the 120 used for day headings.
                                                        int GesAnzahl = 0;
                                                        foreach (Newtonsoft.Json.Linq.JToken t in item["Firmen"].OrderBy(X => X["Name"]))
                                                        {
                                                            string Name = t["Name"].ToString();
                                                            string Anzahl = t["Anzahl"].ToString();
                                                            GesAnzahl += int.Parse(Anzahl);

                                                            p1 = new iText.Layout.Element.Paragraph(Name).SetFontSize(element.FontSize - 2);
                                                            SetStandardProperties(ref p1, ref font, ref SummenSize, ref gesHeight, ref tableystart, element, ref XStep);
                                                            if (tableystart < 70)
                                                            {
                                                                SetNextPage(ref OffSetPages, ref i, ref MaxPages, ref canvas, ref page, ref pdfDocument, ref document, ref pageSize, ref p1, ref gesHeight, ref gesWidth, ref XStep, ref tableystart, ref font, SummenSize, element, false);
                                                            }


                                                            posXFak = (float)element.Position.X;
                                                            posXFak = posXFak + (float)ListenXStep;
                                                            p1.SetFixedPosition(element.Page, posXFak, tableystart, SummenSize);
                                                            canvas.Add(p1);


                                                            // The name is at offset 25 and the count at 410, and
                                                            // each company line adds 18 points.
                                                            ListenXStep = 410;
                                                            p1 = new iText.Layout.Element.Paragraph(Anzahl).SetFontSize(element.FontSize - 2);
                                                            SetStandardProperties(ref p1, ref font, ref SummenSize, ref gesHeight, ref tableystart, element, ref XStep);
                                                            if (tableystart < 70)
                                                            {
                                                                SetNextPage(ref OffSetPages, ref i, ref MaxPages, ref canvas, ref page, ref pdfDocument, ref document, ref pageSize, ref p1, ref gesHeight, ref gesWidth, ref XStep, ref tableystart, ref font, SummenSize, element, false);
                                                            }


                                                            posXFak = (float)element.Position.X;
                                                            posXFak = posXFak + (float)ListenXStep;
                                                            p1.SetFixedPosition(element.Page, posXFak, tableystart, SummenSize);
                                                            ListenXStep = ListenXStep + SummenSize + 5;
                                                            canvas.Add(p1);

                                                            ListenXStep = 25;
                                                            XStep = XStep + 18;
                                                        }

                                                        ListenXStep = 360;


                                                        // The total sits at offset 360 with a bold,
                                                        // 0.7-thick underline. 25 more points separate one
                                                        // day from the next.
                                                        p1 = new iText.Layout.Element.Paragraph("Gesamt: " + GesAnzahl.ToString()).SetBold().SetUnderline(0.7f, -2).SetFontSize(element.FontSize - 2);
                                                        SetStandardProperties(ref p1, ref font, ref SummenSize, ref gesHeight, ref tableystart, element, ref XStep);

                                                        if (tableystart < 70)
                                                        {
                                                            SetNextPage(ref OffSetPages, ref i, ref MaxPages, ref canvas, ref page, ref pdfDocument, ref document, ref pageSize, ref p1, ref gesHeight, ref gesWidth, ref XStep, ref tableystart, ref font, SummenSize, element, false);
                                                        }

                                                        posXFak = (float)element.Position.X;
                                                        posXFak = posXFak + (float)ListenXStep;
                                                        p1.SetFixedPosition(element.Page, posXFak, tableystart, SummenSize);
                                                        ListenXStep = ListenXStep + SummenSize + 5;
                                                        canvas.Add(p1);

                                                        ListenXStep = 25;
                                                        XStep = XStep + 25;

                                                        ListenXStep = 0;
                                                    }

                                                }
                                                else if (element.Variable == "Ticket-Objekt" && element.childVorlage != null)
                                                {
                                                    // Ticket overview: one row per entry of
                                                    // childVorlageSerializes under building and floor
                                                    // headings, with the title and column headings
                                                    // repeated after each page break, followed by the
                                                    // inner template drawn by CreateInnerPDF. GroupBy
                                                    // yields at least one group whenever the list has an
                                                    // entry, so both flags are true for any non-empty
                                                    // list.
                                                    bool FoundGebäudeNr = false;
                                                    bool FoundEbene = false;
                                                    FoundGebäudeNr = element.childVorlageSerializes.GroupBy(x => x["Ticket_Gebäude"]).Count() > 0;
                                                    FoundEbene = element.childVorlageSerializes.GroupBy(x => x["Ticket_Ebene"]).Count() > 0;

                                                    // fontsize is used for row text and underlinesize
                                                    // for headings. CoordinatesWidth is the width passed
                                                    // to SetStandardProperties and GetParagraphHeight
                                                    // for row paragraphs.
                                                    float fontsize = 9;
                                                    float underlinesize = 10;
                                                    float CoordinatesWidth = 25F;
                                                    double XStep = 0;
                                                    double ListenXStep = 0;
                                                    float SummenSize = (float)element.Size.X;
                                                    // In this branch tableystart holds an X coordinate,
                                                    // the element's Position.X. posXFak holds the Y:
                                                    // page height minus template Y and Size.Y, which is
                                                    // the element's bottom edge.
                                                    float tableystart = (float)element.Position.X;
                                                    float posXFak = gesHeight - (float)element.Position.Y - (float)element.Size.Y;
                                                    float posWidth = (float)element.Size.X;
                                                    bool offbar = false;
                                                    iText.Layout.Element.Paragraph p1 = new iText.Layout.Element.Paragraph("Übersicht Tickets").SetTextAlignment(iText.Layout.Properties.TextAlignment.CENTER).SetBold().SetFontSize(underlinesize);

                                                    // The title is placed at whatever Y
                                                    // SetStandardProperties leaves in posXFak. The
                                                    // column headings follow 26 points below it at fixed
                                                    // X offsets: Raum at 0, Ticketnummer at 70,
                                                    // Bezeichnung at 160, VE at 340, and Seite 40 left
                                                    // of Size.X.
                                                    SetStandardProperties(ref p1, ref font, ref SummenSize, ref gesHeight, ref posXFak, element, ref ListenXStep);

                                                    p1.SetFixedPosition(i, tableystart, posXFak, posWidth);
                                                    canvas.Add(p1);


                                                    p1 = new iText.Layout.Element.Paragraph("Seite").SetTextAlignment(iText.Layout.Properties.TextAlignment.RIGHT).SetFontSize(underlinesize);
                                                    SetStandardProperties(ref p1, ref font, ref CoordinatesWidth, ref gesHeight, ref posXFak, element, ref ListenXStep);
                                                    p1.SetFixedPosition(i, ((float)element.Size.X - 40), posXFak - 26, 40);
                                                    canvas.Add(p1);

                                                    p1 = new iText.Layout.Element.Paragraph("Raum").SetTextAlignment(iText.Layout.Properties.TextAlignment.LEFT).SetFontSize(underlinesize);
                                                    SetStandardProperties(ref p1, ref font, ref CoordinatesWidth, ref gesHeight, ref posXFak, element, ref ListenXStep);
                                                    p1.SetFixedPosition(i, ((float)element.Position.X), posXFak - 26, 40);
                                                    canvas.Add(p1);

                                                    p1 = new iText.Layout.Element.Paragraph("Ticketnummer").SetTextAlignment(iText.Layout.Properties.TextAlignment.LEFT).SetFontSize(underlinesize);
                                                    SetStandardProperties(ref p1, ref font, ref CoordinatesWidth, ref gesHeight, ref posXFak, element, ref ListenXStep);
                                                    p1.SetFixedPosition(i, ((float)element.Position.X + 70), posXFak - 26, 80);
                                                    canvas.Add(p1);

                                                    p1 = new iText.Layout.Element.Paragraph("Bezeichnung").SetTextAlignment(iText.Layout.Properties.TextAlignment.LEFT).SetFontSize(underlinesize);
                                                    SetStandardProperties(ref p1, ref font, ref CoordinatesWidth, ref gesHeight, ref posXFak, element, ref ListenXStep);
                                                    p1.SetFixedPosition(i, ((float)element.Position.X + 160), posXFak - 26, 80);
                                                    canvas.Add(p1);

                                                    p1 = new iText.Layout.Element.Paragraph("VE").SetTextAlignment(iText.Layout.Properties.TextAlignment.LEFT).SetFontSize(underlinesize);
                                                    SetStandardProperties(ref p1, ref font, ref CoordinatesWidth, ref gesHeight, ref posXFak, element, ref ListenXStep);
                                                    p1.SetFixedPosition(i, ((float)element.Position.X + 340), posXFak - 26, 80);
                                                    canvas.Add(p1);

                                                    p1 = new iText.Layout.Element.Paragraph("");
                                                    // CreateDirectBorder is given the empty paragraph
                                                    // and posXFak by ref, and the paragraph is placed
                                                    // across the full width at the Y left in posXFak.
                                                    // XStep then starts at 8 below the element's bottom
                                                    // edge for the first row.
                                                    CreateDirectBorder(ref p1, ref SummenSize, ref gesHeight, ref posXFak, element, ref ListenXStep);
                                                    p1.SetFixedPosition(i, tableystart, posXFak, posWidth);
                                                    canvas.Add(p1);

                                                    XStep = 8;

                                                    // Gebäude and Geschoss hold the last printed
                                                    // building and floor, so a heading is drawn only
                                                    // when the value changes. Starting both empty prints
                                                    // the first row's headings unless those values are
                                                    // themselves empty.
                                                    String Geschoss = "";
                                                    string Gebäude = "";
                                                    foreach (Newtonsoft.Json.Linq.JObject ObjChildVorlage in element.childVorlageSerializes)
                                                    {
                                                        // Progress reports the element's position and the
                                                        // ticket's 1-based index and count, for example
                                                        // ticket 4 of 40.
                                                        zOnProgressChanged?.Invoke(this, new zPdfProgress(ListeElements.IndexOf(element) + 1, ListeElements.Count, element.childVorlageSerializes.IndexOf(ObjChildVorlage) + 1, element.childVorlageSerializes.Count, "Erstelle Ticket Übersicht"));
                                                        if (FoundGebäudeNr)
                                                        {
                                                            // A new building prints its heading at the current
                                                            // XStep, adds 18 points and resets Geschoss, so the
                                                            // floor heading repeats under every building. Each
                                                            // row must hold Ticket_Gebäude and Ticket_Ebene, or
                                                            // ToString on the missing value throws.
                                                            if (Gebäude != ObjChildVorlage["Ticket_Gebäude"].ToString())
                                                            {
                                                                iText.Layout.Element.Paragraph pGebaeude = new iText.Layout.Element.Paragraph("Gebäude: " + ObjChildVorlage["Ticket_Gebäude"].ToString()).SetTextAlignment(iText.Layout.Properties.TextAlignment.LEFT).SetBold().SetFontSize(underlinesize);
                                                                SetStandardProperties(ref pGebaeude, ref font, ref SummenSize, ref gesHeight, ref posXFak, element, ref ListenXStep);


                                                                posXFak = gesHeight - (float)element.Position.Y - (float)element.Size.Y;
                                                                posXFak = posXFak - (float)XStep;
                                                                pGebaeude.SetFixedPosition(i, tableystart, posXFak, posWidth);
                                                                canvas.Add(pGebaeude);
                                                                pGebaeude = null;

                                                                XStep = XStep + 18;

                                                                Gebäude = ObjChildVorlage["Ticket_Gebäude"].ToString();
                                                                Geschoss = "";
                                                            }
                                                        }
                                                        if (FoundEbene)
                                                        {
                                                            if (Geschoss != ObjChildVorlage["Ticket_Ebene"].ToString())
                                                            {
                                                                iText.Layout.Element.Paragraph pGeschoss = new iText.Layout.Element.Paragraph("Geschoss: " + ObjChildVorlage["Ticket_Ebene"].ToString()).SetTextAlignment(iText.Layout.Properties.TextAlignment.LEFT).SetBold().SetFontSize(underlinesize);
                                                                SetStandardProperties(ref pGeschoss, ref font, ref SummenSize, ref gesHeight, ref posXFak, element, ref ListenXStep);


                                                                posXFak = gesHeight - (float)element.Position.Y - (float)element.Size.Y;
                                                                posXFak = posXFak - (float)XStep;
                                                                pGeschoss.SetFixedPosition(i, tableystart, posXFak, posWidth);
                                                                canvas.Add(pGeschoss);
                                                                pGeschoss = null;

                                                                XStep = XStep + 18;

                                                                Geschoss = ObjChildVorlage["Ticket_Ebene"].ToString();
                                                            }
                                                        }

                                                        // Each row's Y is rebuilt from the element's bottom
                                                        // edge minus XStep, so XStep alone carries the
                                                        // vertical progress between rows.
                                                        tableystart = (float)element.Position.X;
                                                        posXFak = gesHeight - (float)element.Position.Y - (float)element.Size.Y;
                                                        posXFak = posXFak - (float)XStep;


                                                        string text = ObjChildVorlage["Ticket_RaumCode"].ToString();
                                                        float height = 0;
                                                        // The room code is measured in a 70-point column
                                                        // with GetParagraphHeight. Its Y is lowered by that
                                                        // height and raised by 25. Example: posXFak 600 and
                                                        // a height of 30 give 600 − 30 + 25 = 595.
                                                        iText.Layout.Element.Paragraph pTest = new iText.Layout.Element.Paragraph(text).SetFont(font).SetFontSize(fontsize);
                                                        height = GetParagraphHeight(pTest, CoordinatesWidth, 70F, i, tableystart, posXFak, canvas, pdfDocument, document);

                                                        posXFak = gesHeight - (float)element.Position.Y - (float)element.Size.Y;
                                                        posXFak = posXFak - (float)XStep;

                                                        float offsetUpWards = posXFak;
                                                        offsetUpWards -= height;
                                                        pTest.SetFixedPosition(i, tableystart, offsetUpWards + 25, 70);
                                                        canvas.Add(pTest);

                                                        // Ticket number, assignment and description share
                                                        // the row's Y and sit at offsets 70, 340 and 160,
                                                        // each as wide as the element.
                                                        p1 = new iText.Layout.Element.Paragraph(ObjChildVorlage["Ticket_Nummer"].ToString()).SetFontSize(fontsize);
                                                        SetStandardProperties(ref p1, ref font, ref CoordinatesWidth, ref gesHeight, ref posXFak, element, ref ListenXStep);
                                                        posXFak = gesHeight - (float)element.Position.Y - (float)element.Size.Y;
                                                        posXFak = posXFak - (float)XStep;
                                                        p1.SetFixedPosition(i, ((float)element.Position.X + 70), posXFak, posWidth);
                                                        canvas.Add(p1);

                                                        p1 = new iText.Layout.Element.Paragraph(ObjChildVorlage["Ticket_Vergabe"].ToString()).SetFontSize(fontsize).SetFont(font);
                                                        SetStandardProperties(ref p1, ref font, ref CoordinatesWidth, ref gesHeight, ref posXFak, element, ref ListenXStep);
                                                        posXFak = gesHeight - (float)element.Position.Y - (float)element.Size.Y;
                                                        posXFak = posXFak - (float)XStep;
                                                        p1.SetFixedPosition(i, ((float)element.Position.X + 340), posXFak, posWidth);
                                                        canvas.Add(p1);

                                                        string text2 = ObjChildVorlage["Ticket_Bezeichnung"].ToString();
                                                        if (ObjChildVorlage["Ticket_RaumBez"].ToString().Length > 0)
                                                        {
                                                            // When a room name is present, the room name, the
                                                            // room code, the Raum prefix and the dash separators
                                                            // are cut from the description. Example: "Flur - R1
                                                            // - Lampe" with room name Flur and code R1 becomes
                                                            // "Lampe".
                                                            text2 = text2.Replace(ObjChildVorlage["Ticket_RaumBez"].ToString(), "").Replace(text, "").Replace("Raum ", "").Replace(" - - ", " ").Replace(" - ", " ").Trim();
                                                        }
                                                        p1 = new iText.Layout.Element.Paragraph(text2).SetFontSize(fontsize);
                                                        SetStandardProperties(ref p1, ref font, ref CoordinatesWidth, ref gesHeight, ref posXFak, element, ref ListenXStep);
                                                        posXFak = gesHeight - (float)element.Position.Y - (float)element.Size.Y;
                                                        posXFak = posXFak - (float)XStep;
                                                        p1.SetFixedPosition(i, ((float)element.Position.X + 160), posXFak, posWidth);
                                                        canvas.Add(p1);

                                                        // Each ticket object gets its page and position for
                                                        // a later contents index, replacing those of an
                                                        // earlier export of the same objects.
                                                        ObjChildVorlage["InhaltsVerzeichnisSeite"] = (Newtonsoft.Json.Linq.JToken)i;
                                                        // The stored Y is this row's Y. The X is 25 points
                                                        // in from the element's width, and the height is 25.
                                                        ObjChildVorlage["InhaltsVerzeichnisPosY"] = (Newtonsoft.Json.Linq.JToken)posXFak;
                                                        ObjChildVorlage["InhaltsVerzeichnisPosX"] = (Newtonsoft.Json.Linq.JToken)((float)element.Size.X - 25);
                                                        ObjChildVorlage["InhaltsVerzeichnisSizeY"] = (Newtonsoft.Json.Linq.JToken)(float)25;

                                                        // A row advances 22 points, or the room code's
                                                        // measured height when that exceeds 15. Example: a
                                                        // height of 30 adds 30, and a height of 12 adds 22.
                                                        if (height <= 15)
                                                        {
                                                            XStep = XStep + 22;
                                                        }
                                                        else
                                                        {
                                                            XStep = XStep + height;
                                                        }


                                                        height = 0;
                                                        // The next ticket's room code is measured as well,
                                                        // so the break comes before a tall next row would
                                                        // pass the 80-point limit. The last ticket measures
                                                        // nothing and keeps 0.
                                                        int IndexofCurrentTicket = element.childVorlageSerializes.IndexOf(ObjChildVorlage);
                                                        if (IndexofCurrentTicket < element.childVorlageSerializes.Count - 1)
                                                        {
                                                            text = element.childVorlageSerializes[IndexofCurrentTicket + 1]["Ticket_RaumCode"].ToString();
                                                            iText.Layout.Element.Paragraph pTest2 = new iText.Layout.Element.Paragraph(text).SetFont(font).SetFontSize(fontsize);
                                                            height = GetParagraphHeight(pTest2, CoordinatesWidth, 70F, i, tableystart, posXFak, canvas, pdfDocument, document);
                                                        }

                                                        // offbar is never set to true in this method, so the
                                                        // break depends only on the row Y minus the next
                                                        // height falling below 80. On a break, an empty
                                                        // closing paragraph goes 40 points below the current
                                                        // row, XStep resets and SetNextPage moves to a new
                                                        // page. The title and column headings are then
                                                        // repeated, with XStep back at 8.
                                                        if (offbar || (posXFak - height) < 80)
                                                        {
                                                            //NewPage
                                                            tableystart = (float)element.Position.X;
                                                            p1 = new iText.Layout.Element.Paragraph("");
                                                            CreateDirectBorder(ref p1, ref SummenSize, ref gesHeight, ref posXFak, element, ref XStep);
                                                            p1.SetFixedPosition(i, tableystart, posXFak - 40, posWidth);
                                                            canvas.Add(p1);
                                                            XStep = 0;
                                                            SetNextPage(ref OffSetPages, ref i, ref MaxPages, ref canvas, ref page, ref pdfDocument, ref document, ref pageSize, ref p1, ref gesHeight, ref gesWidth, ref XStep, ref posXFak, ref font, (float)element.Size.X, element, false);

                                                            tableystart = (float)element.Position.X;

                                                            if (!offbar)
                                                            {
                                                                p1 = new iText.Layout.Element.Paragraph("Übersicht Tickets").SetTextAlignment(iText.Layout.Properties.TextAlignment.CENTER).SetBold().SetFontSize(underlinesize);
                                                                SetStandardProperties(ref p1, ref font, ref SummenSize, ref gesHeight, ref posXFak, element, ref XStep);
                                                                p1.SetFixedPosition(i, tableystart, posXFak, posWidth);
                                                                canvas.Add(p1);


                                                                p1 = new iText.Layout.Element.Paragraph("Seite").SetTextAlignment(iText.Layout.Properties.TextAlignment.RIGHT).SetFontSize(underlinesize);
                                                                SetStandardProperties(ref p1, ref font, ref CoordinatesWidth, ref gesHeight, ref posXFak, element, ref XStep);
                                                                p1.SetFixedPosition(i, ((float)element.Size.X - 40), posXFak - 26, 40);
                                                                canvas.Add(p1);

                                                                p1 = new iText.Layout.Element.Paragraph("Raum").SetTextAlignment(iText.Layout.Properties.TextAlignment.LEFT).SetFontSize(underlinesize);
                                                                SetStandardProperties(ref p1, ref font, ref CoordinatesWidth, ref gesHeight, ref posXFak, element, ref XStep);
                                                                p1.SetFixedPosition(i, ((float)element.Position.X), posXFak - 26, 40);
                                                                canvas.Add(p1);

                                                                p1 = new iText.Layout.Element.Paragraph("Ticketnummer").SetTextAlignment(iText.Layout.Properties.TextAlignment.LEFT).SetFontSize(underlinesize);
                                                                SetStandardProperties(ref p1, ref font, ref CoordinatesWidth, ref gesHeight, ref posXFak, element, ref XStep);
                                                                p1.SetFixedPosition(i, ((float)element.Position.X + 70), posXFak - 26, 80);
                                                                canvas.Add(p1);

                                                                p1 = new iText.Layout.Element.Paragraph("Bezeichnung").SetTextAlignment(iText.Layout.Properties.TextAlignment.LEFT).SetFontSize(underlinesize);
                                                                SetStandardProperties(ref p1, ref font, ref CoordinatesWidth, ref gesHeight, ref posXFak, element, ref ListenXStep);
                                                                p1.SetFixedPosition(i, ((float)element.Position.X + 160), posXFak - 26, 80);
                                                                canvas.Add(p1);

                                                                p1 = new iText.Layout.Element.Paragraph("VE").SetTextAlignment(iText.Layout.Properties.TextAlignment.LEFT).SetFontSize(underlinesize);
                                                                SetStandardProperties(ref p1, ref font, ref CoordinatesWidth, ref gesHeight, ref posXFak, element, ref ListenXStep);
                                                                p1.SetFixedPosition(i, ((float)element.Position.X + 340), posXFak - 26, 80);
                                                                canvas.Add(p1);

                                                                p1 = new iText.Layout.Element.Paragraph("");
                                                                CreateDirectBorder(ref p1, ref SummenSize, ref gesHeight, ref posXFak, element, ref XStep);
                                                                tableystart = (float)element.Position.X;
                                                                p1.SetFixedPosition(i, tableystart, posXFak, posWidth);
                                                                canvas.Add(p1);

                                                                XStep = 8;
                                                                p1 = null;
                                                            }
                                                        }

                                                    }

                                                    // After the last ticket a new page always follows.
                                                    // CreateInnerPDF then continues with the same page
                                                    // state, passed by ref.
                                                    if (!offbar)
                                                    {
                                                        XStep = 0;
                                                        SetNextPage(ref OffSetPages, ref i, ref MaxPages, ref canvas, ref page, ref pdfDocument, ref document, ref pageSize, ref p1, ref gesHeight, ref gesWidth, ref XStep, ref posXFak, ref font, (float)element.Size.X, element, false);
                                                    }

                                                    CreateInnerPDF(ref OffSetPages, ref i, ref MaxPages, ref canvas, ref page, ref pdfDocument, ref document, ref pageSize, ref gesHeight, ref gesWidth, ref font, element, ListeElements, AuftragSettings);
                                                }
                                            }
                                            else
                                            {

                                                // Plain text and bordered elements: bold if set,
                                                // sized to the template box, and placed on the
                                                // template page number with the same Y flip as
                                                // images.
                                                if (element.Bold)
                                                {
                                                    p.SetBold();
                                                }
                                                p.SetMarginTop(0);
                                                p.SetHeight((float)element.Size.Y);
                                                p.SetWidth((float)element.Size.X);
                                                float posX = (float)element.Position.X;

                                                float posY = gesHeight - (float)element.Position.Y - (float)element.Size.Y;
                                                float posWidth = (float)element.Size.X;
                                                p.SetFixedPosition(element.Page, posX, posY, posWidth);

                                                canvas.Add(p);

                                            }
                                        }
                                    }
                                }
                            }
                        }

                        // The loop stops on the last page; otherwise one page is appended for the
                        // next template page. Example: MaxPages 2 with no overflow appends page 2
                        // at i = 1 and breaks at i = 2, leaving two pages.
                        if (i == MaxPages)
                        {
                            break;
                        }
                        pdfDocument.AddNewPage();
                    }

                    // && binds tighter than ||, so the pass runs when either element has both
                    // coordinates nonzero. Inside, each element is drawn only under the same test.
                    if (Element_PDFSeite.Position.X != 0 && Element_PDFSeite.Position.Y != 0
                        || Element_PDFErstellDatum.Position.X != 0 && Element_PDFErstellDatum.Position.Y != 0)
                    {

                        // Stamping starts at the Page of the page-number element, taken as a final
                        // page number without the OffSetPages shift, and runs through MaxPages,
                        // which already counts appended pages. The date is stamped only on these
                        // pages too.
                        int PageStartNumber = Element_PDFSeite.Page;

                        for (int k = PageStartNumber; k <= MaxPages; k++)
                        {
                            iText.Kernel.Pdf.PdfPage page = pdfDocument.GetPage(k);
                            iText.Layout.Canvas canvas = new iText.Layout.Canvas(new iText.Kernel.Pdf.Canvas.PdfCanvas(page), document.GetPageEffectiveArea(pageSize));
                            gesHeight = page.GetMediaBox().GetHeight();

                            if (Element_PDFSeite.Position.X != 0)
                            {
                                if (Element_PDFSeite.Position.Y != 0)
                                {
                                    // Example: on page 3 of 5 the text reads Seite 3 / 5, centred
                                    // in the element's box. Each stamped page also reports
                                    // progress as k of MaxPages.
                                    iText.Layout.Element.Paragraph p = new iText.Layout.Element.Paragraph("Seite " + k + " / " + MaxPages).SetTextAlignment(iText.Layout.Properties.TextAlignment.CENTER).SetFontSize(Element_PDFSeite.FontSize);
                                    zOnProgressChanged?.Invoke(this, new zPdfProgress(k, MaxPages, 0, 0, "Indiziere Seiten und Schreibe Seitenzahl"));

                                    p.SetMarginTop(0);
                                    p.SetHeight((float)Element_PDFSeite.Size.Y);
                                    p.SetWidth((float)Element_PDFSeite.Size.X);
                                    float posX = (float)Element_PDFSeite.Position.X;

                                    float posY = gesHeight - (float)Element_PDFSeite.Position.Y - (float)Element_PDFSeite.Size.Y;
                                    float posWidth = (float)Element_PDFSeite.Size.X;
                                    p.SetFixedPosition(k, posX, posY, posWidth);

                                    canvas.Add(p);

                                }
                            }

                            if (Element_PDFErstellDatum.Position.X != 0)
                            {
                                if (Element_PDFErstellDatum.Position.Y != 0)
                                {
                                    // The date text was resolved when the element was met in the
                                    // main loop, so every stamped page shows the same text.
                                    iText.Layout.Element.Paragraph p = new iText.Layout.Element.Paragraph(Element_PDFErstellDatum.Text).SetTextAlignment(iText.Layout.Properties.TextAlignment.CENTER).SetFontSize(Element_PDFErstellDatum.FontSize);

                                    p.SetMarginTop(0);
                                    p.SetHeight((float)Element_PDFErstellDatum.Size.Y);
                                    p.SetWidth((float)Element_PDFErstellDatum.Size.X);
                                    float posX = (float)Element_PDFErstellDatum.Position.X;

                                    float posY = gesHeight - (float)Element_PDFErstellDatum.Position.Y - (float)Element_PDFErstellDatum.Size.Y;
                                    float posWidth = (float)Element_PDFErstellDatum.Size.X;
                                    p.SetFixedPosition(k, posX, posY, posWidth);

                                    canvas.Add(p);
                                }
                            }

                            // Flushing writes the page's content out. A flushed page can no longer
                            // be changed, so this pass must be the last to draw on these pages.
                            canvas.Flush();
                            canvas.Close();
                            page.Flush();
                        }
                    }


                    // Closing the layout Document finishes the PDF before the bytes are read. The
                    // progress event then reports step 1 of 2 with the save message.
                    document.Close();
                    zOnProgressChanged?.Invoke(this, new zPdfProgress(1, 2, 0, 0, "Formatiere PDF und Speichere..."));

                }
                catch (Exception ex)
                {
                    // On failure the PDF is closed before the exception is thrown on, so the
                    // writer is not left open.
                    pdfDocument.Close();
                    throw ex;
                }

                pdfDocument.Close();

                // Returns the complete PDF file as bytes.
                return stream.ToArray();
            }
        }
    }
}
