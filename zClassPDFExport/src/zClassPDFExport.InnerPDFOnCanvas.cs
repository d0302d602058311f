/*
 * Draws one kind of repeated block into an existing iText PDF. It takes each JSON record from a
 * template and lays out the template's fixed elements for it, on top of pages that are already in
 * the document. Text elements fill in `$`-prefixed variables from the record or from
 * ReturnKonstantVariable. There are special branches for checkboxes, a conditional inner element
 * list, and an image gallery that places two images per row. A record may also write its own page
 * number into a table of contents on an earlier page. The page, canvas and page-height state is
 * shared by reference with SetNextPage, which is called between records and inside the gallery.
 * The drawing code after each call works on whatever page state SetNextPage leaves behind.
 */
using GenCode128;
using iText.IO.Font;
using iText.IO.Image;
using iText.Kernel.Colors;
using iText.Kernel.Font;
using iText.Kernel.Pdf;
using iText.Kernel.Pdf.Canvas;
using iText.Kernel.Pdf.Xobject;
using iText.Layout;
using iText.Layout.Borders;
using iText.Layout.Element;
using iText.Layout.Properties;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PdfiumViewer;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;

namespace zClassPDFExport
{
    public partial class zClassPDFExport
	{
        /// <summary>
        /// Renders every record in vorlage.childVorlageSerializes with the layout in
        /// vorlage.childVorlage.ListeElements, starting at page currentPageIndex. The ref
        /// parameters carry the caller's page state in and out, so the caller sees the page index,
        /// canvas and page height as they stand after the last record. elemente is used only to
        /// report progress: it gives the position of vorlage among all templates. indexUmbruch,
        /// pagesAll, pageSize and ParentGridW are passed on to SetNextPage.
        /// </summary>
        private void CreateInnerPDF(ref int indexUmbruch, ref int currentPageIndex, ref int pagesAll, ref Canvas canvas, ref iText.Kernel.Pdf.PdfPage page, ref iText.Kernel.Pdf.PdfDocument pdf, ref iText.Layout.Document document, ref iText.Kernel.Geom.PageSize pageSize, ref float ParentGridH, ref float ParentGridW, ref PdfFont font, PDFElementJson vorlage, List<PDFElementJson> elemente, GlobalAuftragSetting AuftragSettings)
        {
            // Each JObject is one record. Its keys are matched against element variable names, and
            // a few fixed keys drive the table of contents and the gallery.
            foreach (JObject ObjektInhalt in vorlage.childVorlageSerializes)
            {
                // The page and canvas are rebuilt from currentPageIndex at the start of every
                // record, because SetNextPage at the end of the previous record may have changed
                // that index. The canvas is limited to the document's effective page area.
                page = pdf.GetPage(currentPageIndex);
                canvas = new iText.Layout.Canvas(new iText.Kernel.Pdf.Canvas.PdfCanvas(page), document.GetPageEffectiveArea(pageSize));
                canvas.SetFont(font);
                // ParentGridH is the page height. It is used to turn the template's top-down Y
                // values into PDF bottom-up coordinates, where y = 0 is the bottom edge.
                ParentGridH = page.GetMediaBox().GetHeight();
                // isLast marks the final record so that the loop can stop before it asks
                // SetNextPage for a page that would stay empty.
                bool isLast = vorlage.childVorlageSerializes.IndexOf(ObjektInhalt) == (vorlage.childVorlageSerializes.Count - 1);
                // Progress is reported with 1-based counters for both levels. For example, the 2nd
                // of 3 templates and the 5th of 10 records reports (2, 3, 5, 10).
                zOnProgressChanged?.Invoke(this, new zPdfProgress(elemente.IndexOf(vorlage) + 1, elemente.Count, vorlage.childVorlageSerializes.IndexOf(ObjektInhalt) + 1, vorlage.childVorlageSerializes.Count, ""));

                // A record with this key writes its own starting page number into a table of
                // contents on another page. The key names the target page, and the X, Y and height
                // keys give the slot, so all four keys must be present together for the casts to
                // succeed.
                if (ObjektInhalt.ContainsKey("InhaltsVerzeichnisSeite"))
                {
                    int indInhaltsseite = (int)ObjektInhalt["InhaltsVerzeichnisSeite"];
                    float indInhaltsPosX = (float)(ObjektInhalt["InhaltsVerzeichnisPosX"]);
                    float indInhaltsPosY = (float)(ObjektInhalt["InhaltsVerzeichnisPosY"]);
                    float indInhaltsSizeY = (float)(ObjektInhalt["InhaltsVerzeichnisSizeY"]);
                    // The text is the page this record starts on, right-aligned in a box 25 points
                    // wide, so that numbers of different lengths line up on their right edge.
                    Paragraph indextext = new iText.Layout.Element.Paragraph(currentPageIndex.ToString())
                        .SetTextAlignment(TextAlignment.RIGHT)
                        .SetFontSize(10);
                    indextext.SetFont(font);
                    indextext.SetMarginTop(0f);
                    indextext.SetHeight(indInhaltsSizeY);
                    indextext.SetWidth(25);
                    // A separate canvas is opened on the table-of-contents page, because the main
                    // canvas is bound to the current page and the number must land on page
                    // indInhaltsseite.
                    var canvas2 = new iText.Layout.Canvas(new iText.Kernel.Pdf.Canvas.PdfCanvas(pdf.GetPage(indInhaltsseite)), document.GetPageEffectiveArea(pageSize));
                    canvas2.SetFont(font);

                    indextext.SetFixedPosition(indInhaltsseite, indInhaltsPosX, indInhaltsPosY, 25);
                    canvas2.Add(indextext);
                    indextext = null;
                }

                // Elements are drawn in ascending Sortierung order. Because OrderBy is a stable
                // sort, elements with equal Sortierung keep their list order, and later elements
                // paint over earlier ones where they overlap.
                foreach (var Element in vorlage.childVorlage.ListeElements.OrderBy(x => x.Sortierung))
                {
                    if (Element.EleType == PDFElementType.Image)
                    {
                        // The image bytes come from the template's image list: it takes the entry
                        // whose Name equals ImgName and decodes its Base64 text. The template is
                        // expected to contain such an entry.
                        iText.Layout.Element.Image img = new iText.Layout.Element.Image(iText.IO.Image.ImageDataFactory.Create(Convert.FromBase64String(vorlage.childVorlage.ListImagesPDF.Find(x => x.Name == Element.ImgName).B64)));

                        // The width is scaled so that the image keeps its aspect ratio at the
                        // template height. For example, an 800×400 image with Size.Y 50 gets a
                        // width of 800 × 50 / 400 = 100.
                        float imageWidth2 = img.GetImageWidth() * (float)Element.Size.Y / img.GetImageHeight();

                        img.SetMarginTop(0f);
                        img.SetHeight((float)Element.Size.Y);
                        img.SetWidth(imageWidth2);

                        float PosXImg = (float)Element.Position.X;
                        // The bottom edge in PDF coordinates is the page height minus the template
                        // top minus the image height. For example, 842 − 100 − 50 = 692.
                        float PosYImg = ParentGridH - (float)Element.Position.Y - (float)Element.Size.Y;
                        float SizeYImg = imageWidth2;

                        // Like the text elements, the image goes on the record's current page.
                        img.SetFixedPosition(currentPageIndex, PosXImg, PosYImg, SizeYImg);

                        canvas.Add(img);
                        img = null;
                    }
                    else
                    {

                        //Elementtext aus Vorlage nehmen
                        string content = Element.Text;
                        //Erst mal schaun ob in den Variablen was anderes drin steht
                        if (Element.Variable.Length > 0 && Element.EleType != PDFElementType.Checkbox && Element.EleType != PDFElementType.TabelleV2 && Element.EleType != PDFElementType.Liste && Element.EleType != PDFElementType.ObjektListe)
                        {
                            string konstant = ReturnKonstantVariable(Element.Variable, currentPageIndex, AuftragSettings);
                            if (Element.Variable == konstant)
                            {
                                if (ObjektInhalt.ContainsKey(Element.Variable))
                                {
                                    try
                                    {
                                        string variableValue = ObjektInhalt[Element.Variable].ToString();
                                        // Replaces the `$Name` placeholder inside the template
                                        // text with the record's value. For example, the text
                                        // "Menge: $Menge" with the record value 42 becomes "Menge:
                                        // 42". Text without the placeholder stays as it is.
                                        content = content.Replace("$" + Element.Variable, variableValue);
                                    }
                                    catch (Exception ex2)
                                    {
                                        // In this branch konstant equals the variable name, so if
                                        // reading the value fails, the element shows the bare
                                        // variable name.
                                        content = konstant;
                                        Console.WriteLine(ex2.Message);
                                    }
                                }
                                else
                                {
                                    // When the record has no such key, the text also falls back to
                                    // the variable name itself, because konstant equals it here.
                                    content = konstant;
                                }
                            }
                            else
                            {
                                content = konstant;
                            }
                        }
                        // A text that itself starts with `$` and is longer than five characters is
                        // treated as a variable reference. Every `$` is stripped, so "$Datum"
                        // becomes the lookup name "Datum". A short text such as "$Nr" is printed
                        // literally.
                        if (content.StartsWith("$") && content.Length > 5)
                        {
                            string KonstantInContent = ReturnKonstantVariable(content.Replace("$", ""), currentPageIndex, AuftragSettings);
                            if (content.Replace("$", "") == KonstantInContent)
                            {
                                // A record field is used only if the key exists. Otherwise the
                                // text keeps its `$` form and is printed as it is.
                                if (ObjektInhalt.ContainsKey(KonstantInContent))
                                {
                                    content = ObjektInhalt[KonstantInContent].ToString();
                                }
                            }
                            else
                            {
                                content = KonstantInContent;
                            }
                        }

                        // SetUnderline takes a thickness and a vertical offset. A thickness of 1
                        // at −2 draws the underline 2 points below the baseline, and a thickness
                        // of 0 draws no line.
                        Paragraph TextElement = new iText.Layout.Element.Paragraph(content)
                        .SetTextAlignment(Element.align)
                        .SetUnderline(Element.Underline ? 1 : 0, -2)
                        .SetFontSize(Element.FontSize);

                        TextElement.SetFont(font);

                        // A colour equal to Color.Transparent means no background. Every other
                        // colour is passed to DeviceRgb from its A, R, G and B parts.
                        if (Element.BackgroundColor != System.Drawing.Color.Transparent)
                        {
                            TextElement.SetBackgroundColor(new DeviceRgb(System.Drawing.Color.FromArgb(Element.BackgroundColor.A, Element.BackgroundColor.R, Element.BackgroundColor.G, Element.BackgroundColor.B)));
                        }
                        TextElement.SetFontColor(new DeviceRgb(System.Drawing.Color.FromArgb(Element.TextColor.A, Element.TextColor.R, Element.TextColor.G, Element.TextColor.B)));

                        // Elements that have a variable get borders here. A Trennlinie always gets
                        // a 1-point bottom line. Any other type gets a line on each side whose
                        // Rahmen width is above zero, with that width.
                        if (Element.Variable.Length > 0 && Element.EleType != PDFElementType.Checkbox && Element.EleType != PDFElementType.TabelleV2 && Element.EleType != PDFElementType.Liste)
                        {
                            if (Element.EleType == PDFElementType.Trennlinie)
                            {
                                TextElement.SetBorderBottom(new SolidBorder(1));
                            }
                            else
                            {
                                if (Element.Rahmen.Bottom > 0)
                                {
                                    TextElement.SetBorderBottom(new SolidBorder((float)Element.Rahmen.Bottom));
                                }
                                if (Element.Rahmen.Left > 0)
                                {
                                    TextElement.SetBorderLeft(new SolidBorder((float)Element.Rahmen.Left));
                                }
                                if (Element.Rahmen.Right > 0)
                                {
                                    TextElement.SetBorderRight(new SolidBorder((float)Element.Rahmen.Right));
                                }
                                if (Element.Rahmen.Top > 0)
                                {
                                    TextElement.SetBorderTop(new SolidBorder((float)Element.Rahmen.Top));
                                }
                            }
                        }

                        // Elements without a variable get borders only when they are a Rahmen or a
                        // Trennlinie. Other static text is drawn without any border.
                        if (Element.Variable.Length <= 0)
                        {
                            if (Element.EleType == PDFElementType.Rahmen || Element.EleType == PDFElementType.Trennlinie)
                            {
                                if (Element.EleType == PDFElementType.Trennlinie)
                                {
                                    TextElement.SetBorderBottom(new SolidBorder(1));
                                }
                                else
                                {
                                    if (Element.Rahmen.Bottom > 0)
                                    {
                                        TextElement.SetBorderBottom(new SolidBorder((float)Element.Rahmen.Bottom));
                                    }
                                    if (Element.Rahmen.Left > 0)
                                    {
                                        TextElement.SetBorderLeft(new SolidBorder((float)Element.Rahmen.Left));
                                    }
                                    if (Element.Rahmen.Right > 0)
                                    {
                                        TextElement.SetBorderRight(new SolidBorder((float)Element.Rahmen.Right));
                                    }
                                    if (Element.Rahmen.Top > 0)
                                    {
                                        TextElement.SetBorderTop(new SolidBorder((float)Element.Rahmen.Top));
                                    }
                                }
                            }
                        }

                        // A checkbox is a fixed 16×16 square with a 1-point border. It is placed
                        // on the page number stored in Element.Page, not on currentPageIndex.
                        if (Element.EleType == PDFElementType.Checkbox)
                        {
                            float PosX = Convert.ToSingle(Element.Position.X);
                            float SizeX = 16;
                            // The square's bottom edge comes from the template top and the fixed
                            // size. For example, with ParentGridH 842 and Position.Y 100, PosY =
                            // 842 − 100 − 16 = 726.
                            float PosY = ParentGridH - Convert.ToSingle(Element.Position.Y) - SizeX;

                            TextElement.SetBorder(new SolidBorder(1));
                            TextElement.SetFixedPosition(Element.Page, PosX, PosY, SizeX);
                            // The record value under the checkbox's variable is cast to bool, so
                            // the key must be present and hold a boolean-convertible value. A true
                            // value puts a centred "X" in the square.
                            if ((bool)ObjektInhalt[Element.Variable])
                            {
                                TextElement.SetTextAlignment(iText.Layout.Properties.TextAlignment.CENTER);
                                iText.Layout.Element.Text CheckBoxText = new iText.Layout.Element.Text("X")
                                    .SetFontSize(12)
                                    .SetTextAlignment(iText.Layout.Properties.TextAlignment.CENTER)
                                    .SetHorizontalAlignment(iText.Layout.Properties.HorizontalAlignment.CENTER);
                                TextElement.Add(CheckBoxText);
                            }
                            TextElement.SetHeight(SizeX);
                            TextElement.SetWidth(SizeX);
                            canvas.Add(TextElement);
                        }
                        else
                        {
                            if (Element.EleType == PDFElementType.ObjektListe)
                            {
                                // This object list is drawn only when
                                // AuftragSettings.ZahlungSkonto is set. Otherwise `continue` skips
                                // the element completely, including the common placement further
                                // down.
                                if (Element.Variable == "Skonto-Gewähren")
                                {
                                    if (!AuftragSettings.ZahlungSkonto)
                                    {
                                        continue;
                                    }
                                    // The inner layout comes from returnInnerPDFobject for this
                                    // variable name. Each of its elements goes through the same
                                    // substitution, styling and border rules as the outer
                                    // elements.
                                    foreach (PDFElementJson InnerElement in returnInnerPDFobject(Element.Variable).ListeElements)
                                    {
                                        content = InnerElement.Text;
                                        if (InnerElement.Variable.Length > 0 && InnerElement.EleType != PDFElementType.Checkbox && InnerElement.EleType != PDFElementType.TabelleV2 && InnerElement.EleType != PDFElementType.Liste && InnerElement.EleType != PDFElementType.ObjektListe)
                                        {
                                            string konstant = ReturnKonstantVariable(InnerElement.Variable, currentPageIndex, AuftragSettings);
                                            if (InnerElement.Variable == konstant)
                                            {
                                                // Unlike the outer loop, no ContainsKey check comes
                                                // first here. A missing or unreadable field ends the
                                                // whole render with an exception that names the
                                                // variable.
                                                try
                                                {
                                                    string variableValue = ObjektInhalt[InnerElement.Variable].ToString();
                                                    content = content.Replace("$" + InnerElement.Variable, variableValue);
                                                }
                                                catch (Exception ex2)
                                                {
                                                    Console.WriteLine(ex2.Message);
                                                    throw new Exception("Fehler Serialize - " + InnerElement.Variable, ex2);
                                                }
                                            }
                                            else
                                            {
                                                content = konstant;
                                            }
                                        }
                                        if (content.StartsWith("$") && content.Length > 5)
                                        {
                                            string KonstantInContent = ReturnKonstantVariable(content.Replace("$", ""), currentPageIndex, AuftragSettings);
                                            if (content.Replace("$", "") == KonstantInContent)
                                            {
                                                // A `$` reference that resolves to a record key is
                                                // read directly. The key must therefore exist in the
                                                // record.
                                                content = ObjektInhalt[content.Replace("$", "")].ToString();
                                            }
                                            else
                                            {
                                                content = KonstantInContent;
                                            }
                                        }

                                        Paragraph TextElementListe = new iText.Layout.Element.Paragraph(content)
                                            .SetTextAlignment(InnerElement.align)
                                            .SetUnderline(InnerElement.Underline ? 1 : 0, -2)
                                            .SetFontSize(InnerElement.FontSize);
                                        TextElementListe.SetFont(font);

                                        // A fully transparent colour (alpha 0) sets no background.
                                        if (InnerElement.BackgroundColor.A != 0)
                                        {
                                            TextElementListe.SetBackgroundColor(new DeviceRgb(System.Drawing.Color.FromArgb(InnerElement.BackgroundColor.A, InnerElement.BackgroundColor.R, InnerElement.BackgroundColor.G, InnerElement.BackgroundColor.B)));
                                        }
                                        TextElementListe.SetFontColor(new DeviceRgb(System.Drawing.Color.FromArgb(InnerElement.TextColor.A, InnerElement.TextColor.R, InnerElement.TextColor.G, InnerElement.TextColor.B)));

                                        if (InnerElement.Variable.Length > 0 && InnerElement.EleType != PDFElementType.Checkbox && InnerElement.EleType != PDFElementType.TabelleV2 && InnerElement.EleType != PDFElementType.Liste)
                                        {
                                            if (InnerElement.EleType == PDFElementType.Trennlinie)
                                            {
                                                TextElementListe.SetBorderBottom(new SolidBorder(1));
                                            }
                                            else
                                            {

                                                if (InnerElement.Rahmen.Bottom > 0)
                                                {
                                                    TextElementListe.SetBorderBottom(new SolidBorder((float)InnerElement.Rahmen.Bottom));
                                                }
                                                if (InnerElement.Rahmen.Left > 0)
                                                {
                                                    TextElementListe.SetBorderLeft(new SolidBorder((float)InnerElement.Rahmen.Left));
                                                }
                                                if (InnerElement.Rahmen.Right > 0)
                                                {
                                                    TextElementListe.SetBorderRight(new SolidBorder((float)InnerElement.Rahmen.Right));
                                                }
                                                if (InnerElement.Rahmen.Top > 0)
                                                {
                                                    TextElementListe.SetBorderTop(new SolidBorder((float)InnerElement.Rahmen.Top));
                                                }
                                            }
                                        }

                                        if (InnerElement.Variable.Length <= 0)
                                        {
                                            if (InnerElement.EleType == PDFElementType.Rahmen || InnerElement.EleType == PDFElementType.Trennlinie)
                                            {
                                                if (InnerElement.EleType == PDFElementType.Trennlinie)
                                                {
                                                    TextElementListe.SetBorderBottom(new SolidBorder(1));
                                                }
                                                else
                                                {

                                                    if (InnerElement.Rahmen.Bottom > 0)
                                                    {
                                                        TextElementListe.SetBorderBottom(new SolidBorder((float)InnerElement.Rahmen.Bottom));
                                                    }
                                                    if (InnerElement.Rahmen.Left > 0)
                                                    {
                                                        TextElementListe.SetBorderLeft(new SolidBorder((float)InnerElement.Rahmen.Left));
                                                    }
                                                    if (InnerElement.Rahmen.Right > 0)
                                                    {
                                                        TextElementListe.SetBorderRight(new SolidBorder((float)InnerElement.Rahmen.Right));
                                                    }
                                                    if (InnerElement.Rahmen.Top > 0)
                                                    {
                                                        TextElementListe.SetBorderTop(new SolidBorder((float)InnerElement.Rahmen.Top));
                                                    }
                                                }
                                            }
                                        }
                                        // Bold is applied only to the inner list items here. For
                                        // the other outer elements, bold is applied in the common
                                        // placement step below.
                                        if (InnerElement.Bold)
                                        {
                                            TextElementListe.SetBold();
                                        }

                                        TextElementListe.SetMarginTop(0f);
                                        TextElementListe.SetHeight((float)InnerElement.Size.Y);
                                        TextElementListe.SetWidth((float)InnerElement.Size.X);

                                        float PosXListe = (float)InnerElement.Position.X;
                                        // The inner positions are read in the same page
                                        // coordinates as the outer elements; they are not offset
                                        // by the parent element's position.
                                        float PosYListe = ParentGridH - (float)InnerElement.Position.Y - (float)InnerElement.Size.Y;
                                        float SizeXListe = (float)InnerElement.Size.X;

                                        // Inner items are placed on Element.Page, the object
                                        // list's own page number, rather than on currentPageIndex.
                                        TextElementListe.SetFixedPosition(Element.Page, PosXListe, PosYListe, SizeXListe);

                                        canvas.Add(TextElementListe);
                                    }
                                    // This `continue` skips the common placement for the
                                    // object-list element itself, because only its inner items are
                                    // drawn.
                                    continue;
                                }
                                else
                                {
                                    // The image gallery. It draws images from the record's
                                    // "Bilder" array in two columns. Each image gets caption lines
                                    // under it, and SetNextPage is called to move to further
                                    // pages.
                                    if (Element.Variable == "Begehungbilder-Objekt")
                                    {
                                        // The three flags steer the layout. spaltelinks selects
                                        // the left or right column. seitenlinks is true only for
                                        // the first row of the first gallery page. voll marks that
                                        // the next row is the lower row of a two-row page.
                                        JArray jImageArray = JArray.FromObject(ObjektInhalt["Bilder"]);
                                        bool voll = false;
                                        bool spaltelinks = true, seitenlinks = true;
                                        // imageHeight (200) is used as the drawn width of every
                                        // gallery image. imageHeightPlan (300) is a vertical
                                        // offset from the element's top.
                                        float imageHeight = 200, imageHeightPlan = 300;
                                        //Verortung
                                        if (ObjektInhalt.ContainsKey("PlanDv_Overlay"))
                                        {
                                            Paragraph VerortungTitel = new Paragraph("Verortung:");
                                            // The heading sits 20 points below the element's top
                                            // in template terms; the remaining arguments are the
                                            // left edge and the width.
                                            VerortungTitel.SetFixedPosition(currentPageIndex, (float)Element.Position.X, ParentGridH - (float)Element.Position.Y - 20, imageHeight);
                                            VerortungTitel.SetMarginTop(0f);
                                            VerortungTitel.SetWidth(300);
                                            VerortungTitel.SetHeight(25);
                                            canvas.Add(VerortungTitel);

                                            Paragraph VerortungTitelPlan = new Paragraph("Plan:  " + ObjektInhalt["Plan_Title"]?.ToString()).SetFontSize(8);
                                            VerortungTitelPlan.SetMarginTop(0f);
                                            VerortungTitelPlan.SetHeight(25);
                                            VerortungTitelPlan.SetWidth(imageHeight * 2);
                                            VerortungTitelPlan.SetFixedPosition(currentPageIndex, (float)Element.Position.X, ParentGridH - (float)Element.Position.Y - 40 - imageHeightPlan, 500);
                                            canvas.Add(VerortungTitelPlan);
                                            VerortungTitelPlan = new Paragraph("Bem.:   " + ObjektInhalt["Plan_Bemerkung"]?.ToString()).SetFontSize(8);
                                            VerortungTitelPlan.SetMarginTop(0f);
                                            VerortungTitelPlan.SetHeight(25);
                                            VerortungTitelPlan.SetWidth(imageHeight * 2);
                                            VerortungTitelPlan.SetFixedPosition(currentPageIndex, (float)Element.Position.X, ParentGridH - (float)Element.Position.Y - 50 - (imageHeightPlan), 500);
                                            canvas.Add(VerortungTitelPlan);

                                            iText.Layout.Element.Image ImagePlanVerortung = new iText.Layout.Element.Image(iText.IO.Image.ImageDataFactory.Create(Convert.FromBase64String(ObjektInhalt["PlanDv_Overlay"].ToString())));
                                            // The overlay is scaled to a width of 200 while
                                            // keeping its aspect ratio. For example, a 1000×750
                                            // image gets a height of 750 × 200 / 1000 = 150.
                                            float imageHeightPlanV = ((float)ImagePlanVerortung.GetImageHeight() * imageHeight / (float)ImagePlanVerortung.GetImageWidth());

                                            ImagePlanVerortung.SetMarginTop(0f);
                                            ImagePlanVerortung.SetHeight(imageHeightPlanV);
                                            ImagePlanVerortung.SetWidth(imageHeight);

                                            float posliImgVerort = spaltelinks ? (float)Element.Position.X : ((float)Element.Position.X * 2) + imageHeight;
                                            // Because seitenlinks is still true here, this reduces
                                            // to ParentGridH − (Position.Y + 300). For example,
                                            // 842 − (50 + 300) = 492 is the image's bottom edge.
                                            float posTopImgVerort = ParentGridH - (seitenlinks ? (float)Element.Position.Y + imageHeightPlan : (voll ? (seitenlinks ? (float)Element.Position.Y : ((float)Element.Position.Y + 100)) : ((float)Element.Position.X * 3)) + imageHeightPlan - 60);

                                            ImagePlanVerortung.SetFixedPosition(currentPageIndex, posliImgVerort, posTopImgVerort, imageHeight);
                                            canvas.Add(ImagePlanVerortung);
                                            // After the overlay the column is switched, so the
                                            // optional plan cutout goes into the right column at X
                                            // × 2 + 200. For example, X = 40 gives 280.
                                            spaltelinks = false;
                                            // The cutout is the first entry whose "Planausschnitt"
                                            // value prints as "True". Newtonsoft prints a boolean
                                            // true that way. If there is no such entry, only the
                                            // overlay is drawn.
                                            var PlanDV = jImageArray.ToList().Find(x => x["Planausschnitt"].ToString() == "True") as JObject;
                                            if (PlanDV != null)
                                            {
                                                iText.Layout.Element.Image ImagePlanDV = new iText.Layout.Element.Image(iText.IO.Image.ImageDataFactory.Create(Convert.FromBase64String(PlanDV["B64"].ToString())));
                                                float imageHeightPlanDV = ((float)ImagePlanDV.GetImageHeight() * imageHeight / (float)ImagePlanDV.GetImageWidth());

                                                ImagePlanDV.SetMarginTop(0f);
                                                ImagePlanDV.SetHeight(imageHeightPlanDV);
                                                ImagePlanDV.SetWidth(imageHeight);

                                                float posliImgPlanDV = spaltelinks ? (float)Element.Position.X : ((float)Element.Position.X * 2) + imageHeight;
                                                float posTopImgPlanDV = ParentGridH - (seitenlinks ? (float)Element.Position.Y + imageHeightPlan : (voll ? (seitenlinks ? (float)Element.Position.Y : ((float)Element.Position.Y + 100)) : ((float)Element.Position.X * 3)) + imageHeightPlan - 60);

                                                ImagePlanDV.SetFixedPosition(currentPageIndex, posliImgPlanDV, posTopImgPlanDV, imageHeight);
                                                canvas.Add(ImagePlanDV);
                                            }

                                            VerortungTitel = new Paragraph("");
                                            double Zeilenabstand = 0;
                                            float Zeilenabstand2 = 0;
                                            // Before moving on, the layout is reset to the left
                                            // column and the first-row state is left off. The
                                            // following images are then treated as continuation
                                            // rows on the new page.
                                            spaltelinks = true;
                                            seitenlinks = false;
                                            SetNextPage(ref indexUmbruch, ref currentPageIndex, ref pagesAll, ref canvas, ref page, ref pdf, ref document, ref pageSize, ref VerortungTitel, ref ParentGridH, ref ParentGridW, ref Zeilenabstand, ref Zeilenabstand2, ref font, 0, new PDFElementJson(), true);
                                        }
                                        // Only entries whose "Planausschnitt" prints as "False"
                                        // become gallery images. Entries with any other value are
                                        // neither drawn nor cleared here.
                                        foreach (JObject ImageElement in jImageArray.ToList().FindAll(x => x["Planausschnitt"].ToString() == "False"))
                                        {
                                            // On the upper row of a page after the first one, the
                                            // ticket number and status lines are repeated above
                                            // the images. Their style and height are copied from
                                            // the template elements with those variable names.
                                            if (!seitenlinks && !voll)
                                            {
                                                var Ticket_Nr = vorlage.childVorlage.ListeElements.Find(x => x.Variable == "Ticket_Nummer");
                                                var Ticket_Status = vorlage.childVorlage.ListeElements.Find(x => x.Variable == "Ticket_Status");
                                                // Only Ticket_Nr is checked. When it exists, a
                                                // Ticket_Status element is expected as well, because
                                                // it is read without a check.
                                                if (Ticket_Nr != null)
                                                {
                                                    Paragraph tikcettext = new iText.Layout.Element.Paragraph("Zu Ticket: " + ObjektInhalt[Ticket_Nr.Variable]?.ToString())
                                                    .SetTextAlignment(Ticket_Nr.align)
                                                    .SetUnderline(Ticket_Nr.Underline ? 1 : 0, -2)
                                                    .SetFontSize(Ticket_Nr.FontSize);
                                                    tikcettext.SetFont(font);
                                                    if (Ticket_Nr.Bold)
                                                    {
                                                        tikcettext.SetBold();
                                                    }
                                                    tikcettext.SetMarginTop(0f);
                                                    tikcettext.SetHeight((float)Ticket_Nr.Size.Y);
                                                    tikcettext.SetWidth(300);

                                                    float PosXTicket = (float)Element.Position.X;
                                                    float PosYTicket = ParentGridH - (float)Ticket_Nr.Position.Y - (float)Ticket_Nr.Size.Y + 40;
                                                    float SizeYTicket = 300;

                                                    tikcettext.SetFixedPosition(currentPageIndex, PosXTicket, PosYTicket, SizeYTicket);

                                                    canvas.Add(tikcettext);
                                                    tikcettext = new iText.Layout.Element.Paragraph("Status: " + ObjektInhalt[Ticket_Status.Variable]?.ToString())
                                                    .SetTextAlignment(Ticket_Status.align)
                                                    .SetUnderline(Ticket_Status.Underline ? 1 : 0, -2)
                                                    .SetFontSize(Ticket_Status.FontSize);
                                                    tikcettext.SetFont(font);
                                                    if (Ticket_Status.Bold)
                                                    {
                                                        tikcettext.SetBold();
                                                    }
                                                    tikcettext.SetMarginTop(0f);
                                                    tikcettext.SetHeight((float)Ticket_Status.Size.Y);
                                                    tikcettext.SetWidth(300);

                                                    PosXTicket = (float)Ticket_Status.Position.X;
                                                    PosYTicket = ParentGridH - (float)Ticket_Status.Position.Y - (float)Ticket_Status.Size.Y + 40;
                                                    SizeYTicket = 300;

                                                    tikcettext.SetFixedPosition(currentPageIndex, PosXTicket, PosYTicket, SizeYTicket);

                                                    canvas.Add(tikcettext);

                                                    tikcettext = null;
                                                }
                                            }

                                            iText.Layout.Element.Image ImageElem = new iText.Layout.Element.Image(iText.IO.Image.ImageDataFactory.Create(Convert.FromBase64String(ImageElement["B64"].ToString())));
                                            float imageHeightIMGElem = ((float)ImageElem.GetImageHeight() * imageHeight / (float)ImageElem.GetImageWidth());

                                            ImageElem.SetMarginTop(0f);
                                            ImageElem.SetHeight(imageHeightIMGElem);
                                            ImageElem.SetWidth(imageHeight);

                                            float posliImgVerort = spaltelinks ? (float)Element.Position.X : ((float)Element.Position.X * 2) + imageHeight;
                                            // Three vertical cases, with ParentGridH 842, Y = 50
                                            // and X = 40. On the first row (seitenlinks) the
                                            // bottom edge is 842 − 350 = 492. On a lower row
                                            // (voll) it is 842 − (50 + 100 + 240) = 452. On a
                                            // continuation upper row it is 842 − (120 + 240) =
                                            // 482; note that this case uses X × 3.
                                            float posTopImgVerort = ParentGridH - (seitenlinks ? (float)Element.Position.Y + imageHeightPlan : (voll ? (seitenlinks ? (float)Element.Position.Y : ((float)Element.Position.Y + 100)) : ((float)Element.Position.X * 3)) + imageHeightPlan - 60);

                                            ImageElem.SetFixedPosition(currentPageIndex, posliImgVerort, posTopImgVerort, imageHeight);
                                            canvas.Add(ImageElem);

                                            Paragraph ImageBezeichnung = new iText.Layout.Element.Paragraph("Ersteller:  " + ImageElement["PersonErstell"]?.ToString()).SetFontSize(8);
                                            ImageBezeichnung.SetMarginTop(0f);
                                            ImageBezeichnung.SetHeight(25);
                                            ImageBezeichnung.SetWidth(imageHeight);
                                            // Captions hang below the image's bottom edge in
                                            // 10-point steps: the creator line at −26, the date at
                                            // −36 and the title at −46. The remark box is 120
                                            // points tall and its bottom is at −152.
                                            ImageBezeichnung.SetFixedPosition(currentPageIndex, posliImgVerort, posTopImgVerort - 26, imageHeight);
                                            canvas.Add(ImageBezeichnung);

                                            ImageBezeichnung = new iText.Layout.Element.Paragraph("Datum:     " + ImageElement["DatumErstell"]?.ToString()).SetFontSize(8);
                                            ImageBezeichnung.SetMarginTop(0f);
                                            ImageBezeichnung.SetHeight(25);
                                            ImageBezeichnung.SetWidth(imageHeight);
                                            ImageBezeichnung.SetFixedPosition(currentPageIndex, posliImgVerort, posTopImgVerort - 36, imageHeight);
                                            canvas.Add(ImageBezeichnung);
                                            string beschreibung = ImageElement["Beschreibung"].ToString();
                                            string titel = ImageElement["Bezeichnung"].ToString();
                                            // A title or description that is empty, or equal to
                                            // either of the two fixed placeholder texts, is left
                                            // out, so only text that was entered for the image is
                                            // printed.
                                            if (titel != "Ticket Bild Anhang" && titel != "" && titel != "Begehung Bild")
                                            {
                                                ImageBezeichnung = new iText.Layout.Element.Paragraph("Titel:         " + titel).SetFontSize(8);
                                                ImageBezeichnung.SetMarginTop(0f);
                                                ImageBezeichnung.SetHeight(25);
                                                ImageBezeichnung.SetWidth(imageHeight);
                                                ImageBezeichnung.SetFixedPosition(currentPageIndex, posliImgVerort, posTopImgVerort - 46, imageHeight);
                                                canvas.Add(ImageBezeichnung);
                                            }
                                            if (beschreibung != "Ticket Bild Anhang" && beschreibung != "" && beschreibung != "Begehung Bild")
                                            {
                                                ImageBezeichnung = new iText.Layout.Element.Paragraph("Bemerk.:  " + ImageElement["Beschreibung"]?.ToString()).SetFontSize(8);
                                                ImageBezeichnung.SetMarginTop(0f);
                                                ImageBezeichnung.SetHeight(120);
                                                ImageBezeichnung.SetWidth(imageHeight);
                                                ImageBezeichnung.SetFixedPosition(currentPageIndex, posliImgVerort, posTopImgVerort - 56 - 96, imageHeight);
                                                canvas.Add(ImageBezeichnung);
                                            }

                                            // The Base64 text of an image that has been drawn is
                                            // replaced with an empty string, so this entry no
                                            // longer holds the image data after drawing.
                                            ImageElement["B64"] = "";
                                            ImageElem = null;
                                            ImageBezeichnung = null;
                                            // The column flips after every image: left, right,
                                            // left, and so on. When it is back on the left, a row
                                            // has just been completed.
                                            spaltelinks = !spaltelinks;

                                            // At the end of a row, if more entries follow in the
                                            // array, the code decides between a second row on the
                                            // same page and a new page. The index counts all
                                            // entries in the array, including the plan cutouts.
                                            if (spaltelinks && jImageArray.Count - 1 > jImageArray.IndexOf(ImageElement))
                                            {
                                                Paragraph VerortungTitelPlan = new Paragraph("");
                                                double Zeilenabstand = 0;
                                                float Zeilenabstand2 = 0;
                                                // Traced without an overlay: the row ending at index
                                                // 1 sets voll and breaks to a new page at once, so
                                                // the first page has one row. After that, the row
                                                // ending at index 3 sets voll (a lower row follows
                                                // on the same page), and the row ending at index 5
                                                // breaks the page again.
                                                if (jImageArray.IndexOf(ImageElement) == 1)
                                                {
                                                    voll = true;
                                                }

                                                if (voll)
                                                {
                                                    seitenlinks = false;
                                                    // SetNextPage updates the canvas, currentPageIndex
                                                    // and ParentGridH by reference, so the next image is
                                                    // drawn on the new page.
                                                    SetNextPage(ref indexUmbruch, ref currentPageIndex, ref pagesAll, ref canvas, ref page, ref pdf, ref document, ref pageSize, ref VerortungTitelPlan, ref ParentGridH, ref ParentGridW, ref Zeilenabstand, ref Zeilenabstand2, ref font, 0, new PDFElementJson(), true);
                                                    voll = false;
                                                }
                                                else
                                                {
                                                    voll = true;
                                                }
                                            }
                                        }

                                        // The gallery element's own text is replaced by an empty
                                        // paragraph, so the common placement below only adds an
                                        // empty box of the element's size and styling.
                                        TextElement = new iText.Layout.Element.Paragraph("")
                                       .SetTextAlignment(Element.align)
                                       .SetUnderline(Element.Underline ? 1 : 0, -2)
                                       .SetFontSize(Element.FontSize);
                                    }
                                }
                            }
                            // Common placement for text, Rahmen, Trennlinie and gallery elements.
                            // Bold is applied, then the box gets the template size with no top
                            // margin, so that the text starts at the box's top edge.
                            if (Element.Bold)
                            {
                                TextElement.SetBold();
                            }

                            TextElement.SetMarginTop(0f);
                            TextElement.SetHeight((float)Element.Size.Y);
                            TextElement.SetWidth((float)Element.Size.X);

                            float PosX = (float)Element.Position.X;
                            // This is the same top-down to bottom-up conversion as for images. For
                            // example, a box with Position.Y 200 and Size.Y 20 on an 842-point
                            // page gets its bottom edge at 622.
                            float PosY = ParentGridH - (float)Element.Position.Y - (float)Element.Size.Y;
                            float SizeX = (float)Element.Size.X;

                            // The box is fixed on the record's current page at the template X,
                            // with the template width.
                            TextElement.SetFixedPosition(currentPageIndex, PosX, PosY, SizeX);

                            canvas.Add(TextElement);

                            TextElement = null;
                        }
                    }
                }

                // The last record stops here without calling SetNextPage, so no empty page is
                // added after the final record.
                if (isLast)
                {
                    break;
                }

                Paragraph NewHeadLine = new iText.Layout.Element.Paragraph("");
                double ZeilenabstandN = 0;
                float ZeilenabstandN2 = 0;
                // Each record after the first starts on a fresh page. SetNextPage moves
                // currentPageIndex forward by reference, and the loop top rebuilds the page and
                // canvas from it.
                SetNextPage(ref indexUmbruch, ref currentPageIndex, ref pagesAll, ref canvas, ref page, ref pdf, ref document, ref pageSize, ref NewHeadLine, ref ParentGridH, ref ParentGridW, ref ZeilenabstandN, ref ZeilenabstandN2, ref font, 0, new PDFElementJson(), true);
            }
        }
    }
}
