/*
 * Draws overlay shapes and text onto existing PDF pages, renders PDF pages to bitmaps, and lays
 * out barcode label sheets. zGetPdfBemassung stamps each page through iText, flipping overlay Y
 * values from a top-left origin to the PDF bottom-left origin before stroking rectangles and
 * circles or placing text. The rendering methods open the same byte array twice: iText supplies
 * page size and rotation, and PdfiumViewer produces the raster. SetStickerListe and
 * SetBarcodeListe walk serialized["ListeObjects"] and skip entries whose barcode fails the length
 * check. For each remaining entry they fill the template elements with variable values and place
 * them at fixed positions. Both close the passed Document and PdfDocument at the end, and they
 * raise zOnProgressChanged once per element.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using iText.IO.Image;
using iText.Kernel.Colors;
using iText.Kernel.Font;
using iText.Kernel.Pdf;
using iText.Kernel.Pdf.Canvas;
using iText.Kernel.Geom;
using iText.Layout;
using iText.Layout.Element;
using iText.Layout.Renderer;
using iText.Layout.Properties;
using iText.Layout.Layout;
using Document = iText.Layout.Document;
using static zClassPDFExport.zClassPDFExport;
using Image = iText.Layout.Element.Image;
using Newtonsoft.Json.Serialization;
using Color = iText.Kernel.Colors.Color;

namespace zClassPDFExport
{
    public partial class zClassPDFExport
    {
        #region PDF Export

        #region Event

        /// <summary>
        /// Raised by the two label methods once per template element of each list object, carrying
        /// the current object's index and the total object count.
        /// </summary>
        public event StatusUpdateHandler zOnProgressChanged;

        #endregion Event

        /// <summary>
        /// Writes every overlay onto every page of sourcePdf and saves the result to destPDf.
        /// Returns false when an exception reaches the outer catch, for example a missing key or a
        /// position that int.Parse rejects. Color, circle and text errors inside a shape are only
        /// logged, and the loop goes on with the next overlay.
        /// </summary>
        public bool zGetPdfBemassung(string sourcePdf, string destPDf, List<JObject> overlays)
        {
            try
            {
                string int1 = sourcePdf;
                string int2 = destPDf;
                // Reader plus writer opens the document in stamping mode: the existing page
                // content stays and new drawing is appended to it.
                PdfDocument sourceDocument = new PdfDocument(new PdfReader(int1), new PdfWriter(int2));

                int pages = sourceDocument.GetNumberOfPages();
                float PageHeight = 0;
                // Only page 1's size is read, so its height is used to flip Y on every page, and
                // the text canvas below also uses this size.
                PdfPage pageTemp = sourceDocument.GetPage(1);
                iText.Kernel.Geom.Rectangle pageSize = pageTemp.GetPageSize();
                int breite = (int)pageSize.GetWidth();
                int hoehe = (int)pageSize.GetHeight();
                PageHeight = hoehe;

                for (int page = 1; page <= pages; page++)
                {
                    PdfCanvas canvas = new PdfCanvas(sourceDocument.GetPage(page));

                    foreach (var overlay in overlays)
                    {
                        string type = overlay["Typ"].ToString();
                        string color = overlay["Farbe"].ToString();
                        int XPos = int.Parse(overlay["PosX1"].ToString());
                        int XPos2 = int.Parse(overlay["PosX2"].ToString());


                        // Overlay Y is measured from the top, but PDF user space starts at the
                        // bottom left. Example: page height 842 and PosY1 100 give YPos 742.
                        int YPos = (int)PageHeight - int.Parse(overlay["PosY1"].ToString());
                        int YPos2 = (int)PageHeight - int.Parse(overlay["PosY2"].ToString());

                        if (type == "RECT")
                        {
                            // After flipping, the height YPos2 - YPos is negative when PosY2 lies
                            // below PosY1. Example on an 842 high page: PosY1 100 and PosY2 200
                            // give YPos 742 and height -100, so the rectangle runs down from 742
                            // to 642.
                            iText.Kernel.Geom.Rectangle rect = new iText.Kernel.Geom.Rectangle(XPos, YPos, XPos2 - XPos, YPos2 - YPos);


                            // If the color string cannot be parsed, the error is logged and the
                            // rectangle is stroked with whatever stroke color the canvas already
                            // holds.
                            try { canvas.SetStrokeColor(HexToColor(color)); }
                            catch (Exception ex) { Console.WriteLine(ex.Message + "\n\r" + ex.StackTrace); }

                            int thickness = 1;
                            // The FontSize field serves as the line width. An empty value keeps 1,
                            // and zero or negative values are raised to 1.
                            if (overlay["FontSize"].ToString().Length > 0)
                            {
                                thickness = (int)overlay["FontSize"];
                            }

                            thickness = thickness > 0 ? thickness : 1;
                            canvas.SetLineWidth(thickness);

                            //Werte für X und Y Position muessen umgerechnet werden, 0,0 ist unten links nicht oben!!
                            canvas.Rectangle(rect);

                            canvas.Stroke();
                        }

                        if (type == "CIRC")
                        {
                            int x = XPos2 - XPos;
                            int y = YPos2 - YPos;
                            // The radius comes from the box width only and the circle is centered
                            // in the box. Example: PosX1 100 and PosX2 200 give radius 50 and
                            // center x 150, and the box height only moves the center.
                            int radius = (XPos2 - XPos) / 2;
                            try
                            {
                                canvas.SetStrokeColor(HexToColor(color));
                                canvas.Circle(XPos + x / 2.0, YPos + y / 2.0, radius);
                                int thickness = 1;
                                if (overlay["FontSize"].ToString().Length > 0)
                                {
                                    thickness = (int)overlay["FontSize"];
                                }
                                thickness = thickness > 0 ? thickness : 1;
                                canvas.SetLineWidth(thickness);
                                //Werte für X und Y Position muessen umgerechnet werden, 0,0 ist unten links nicht oben!!
                                canvas.Stroke();
                            }
                            catch (Exception ex) { Console.WriteLine(ex.Message + "\n\r" + ex.StackTrace); }
                        }

                        if (type == "TEXT")
                        {
                            try
                            {
                                // Text is always 10 pt bold in the overlay color. Only PosX1/PosY1
                                // are used, and they form the left-aligned anchor point.
                                Paragraph element = new Paragraph(overlay["Text"].ToString()).SetFontColor(HexToColor(color)).SetFontSize(10).SetBold();
                                // A layout Canvas is wrapped around the page's PdfCanvas for each
                                // text overlay and closed right after, so that each text is laid
                                // out on its own.
                                Canvas canvasText = new Canvas(canvas, pageTemp.GetPageSize());
                                canvasText.ShowTextAligned(element, XPos, YPos, TextAlignment.LEFT);
                                canvasText.Close();
                            }
                            catch (Exception ex) { Console.WriteLine(ex.Message + "\n\r" + ex.StackTrace); }
                        }
                    }
                }
                // Closing flushes the stamped pages to destPDf; the destination file is only
                // complete after this call.
                sourceDocument.Close();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message + "\n\r" + ex.StackTrace);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Strips every '#' and reads three two-digit hex pairs as red, green and blue. Example:
        /// "#FF8000" gives 255, 128, 0. Fewer than six digits makes Substring throw, and any digits
        /// after the sixth are ignored.
        /// </summary>
        private static iText.Kernel.Colors.Color HexToColor(string hex)
        {
            hex = hex.Replace("#", "");
            byte r = Convert.ToByte(hex.Substring(0, 2), 16);
            byte g = Convert.ToByte(hex.Substring(2, 2), 16);
            byte b = Convert.ToByte(hex.Substring(4, 2), 16);
            return new DeviceRgb(r, g, b);
        }

        /// <summary>
        /// Renders one 1-based page to a bitmap. iText's page size in points becomes the pixel
        /// width and height passed to Pdfium, together with 30 dpi. Failures are rethrown as a
        /// plain Exception that carries only the message.
        /// </summary>
        public System.Drawing.Image zGetPDFImage(byte[] bytes, int page = 1)
        {
            System.Drawing.Image x = null;
            // One MemoryStream feeds both the iText reader and the Pdfium loader.
            var stream = new MemoryStream(bytes);
            PdfDocument doc = new PdfDocument(new PdfReader(stream));
            using (PdfiumViewer.PdfDocument pdfiumDoc = PdfiumViewer.PdfDocument.Load(stream))
            {
                try
                {
                    PdfPage pageTemp = doc.GetPage(page);
                    iText.Kernel.Geom.Rectangle pageSize = pageTemp.GetPageSize();
                    int breite = (int)pageSize.GetWidth();
                    int hoehe = (int)pageSize.GetHeight();
                    float x_dpi = 30;
                    float y_dpi = 30;
                    // Pdfium counts pages from zero, hence page - 1.
                    x = pdfiumDoc.Render(page - 1, breite, hoehe, x_dpi, y_dpi, true);
                }
                catch (Exception ex)
                {
                    throw new Exception(ex.Message);
                }
            }
            return x;
        }

        /// <summary>
        /// Renders one 1-based page scaled so its longer side is resizeW pixels. Returns an array
        /// whose element 0 is the image and element 1 is the unscaled page size in points as a
        /// Point, so callers can map image pixels back to page units.
        /// </summary>
        public object[] zGetPDFImage(byte[] bytes, float resizeW, int page = 1)
        {
            object[] result = new object[2];
            System.Drawing.Image x = null;
            var stream = new MemoryStream(bytes);
            PdfDocument doc = new PdfDocument(new PdfReader(stream));
            using (PdfiumViewer.PdfDocument pdfiumDoc = PdfiumViewer.PdfDocument.Load(stream))
            {
                try
                {
                    DateTime start = DateTime.Now;
                    PdfPage pageTemp = doc.GetPage(page);
                    var pageSize = pageTemp.GetPageSize();
                    // For rotated pages the rotated size is used, so a 90 degree turn swaps width
                    // and height before scaling.
                    if (pageTemp.GetRotation() > 0 ) {
                        pageSize = pageTemp.GetPageSizeWithRotation();
                    }

                    // Example: an 842 x 595 page with resizeW 1000 gives factor about 1.1876 and a
                    // size of about 1000 x 706.6, which the casts below truncate to 1000 x 706.
                    System.Windows.Point newSize = ResizePDFImage(pageSize.GetWidth(), pageSize.GetHeight(), resizeW);
                    x = pdfiumDoc.Render(page - 1, (int)newSize.X, (int)newSize.Y, 70f, 70f, true);
                    result[0] = x;
                    result[1] = new System.Windows.Point(pageSize.GetWidth(), pageSize.GetHeight());
                    // Logs how many seconds the rendering took.
                    Console.WriteLine("Plan bild erstellung Zeit: " + ((DateTime.Now) - start).TotalSeconds.ToString());
                }
                catch (Exception ex)
                {
                    throw new Exception(ex.Message);
                }
            }
            return result;
        }

        /// <summary>
        /// Scales w and h by one factor so that the longer side equals resize while the aspect
        /// ratio is kept. Example: w 595, h 842, resize 500 give factor about 0.594 and about 353 x
        /// 500.
        /// </summary>
        private System.Windows.Point ResizePDFImage(float w, float h, float resize)
        {
            float width = (w > h) ? w : h;
            float factor = resize / width;
            return new System.Windows.Point(w * factor, h * factor);
        }

        /// <summary>
        /// Same scaling with the target for the longer side fixed at 500.
        /// </summary>
        private System.Windows.Point ResizePDFImage(float w, float h)
        {
            float width = (w > h) ? w : h;
            float factor = 500 / width;
            return new System.Windows.Point(w * factor, h * factor);
        }

        /// <summary>
        /// Renders every page at its size in points as pixels and 72 dpi. The first failing page
        /// rethrows and no partial list is returned.
        /// </summary>
        public List<System.Drawing.Image> zGetPDFImages(byte[] bytes)
        {
            List<System.Drawing.Image> images = new List<System.Drawing.Image>();
            var stream = new MemoryStream(bytes);
            PdfDocument doc = new PdfDocument(new PdfReader(stream));
            int pages = doc.GetNumberOfPages();
            using (PdfiumViewer.PdfDocument pdfiumDoc = PdfiumViewer.PdfDocument.Load(stream))
            {
                for (int page = 1; page <= pages; page++)
                {
                    try
                    {
                        PdfPage pageTemp = doc.GetPage(page);
                        // The page index is again shifted by one because Pdfium is zero-based
                        // while iText is one-based.
                        images.Add(pdfiumDoc.Render(page - 1, (int)pageTemp.GetPageSize().GetWidth(), (int)pageTemp.GetPageSize().GetHeight(), 72f, 72f, true));
                    }
                    catch (Exception ex)
                    {
                        throw new Exception(ex.Message);
                    }
                }
            }
            return images;
        }

        /// <summary>
        /// Returns null unless the string has the same length as the sample literal (14
        /// characters). Otherwise it returns the Code 128 rendering as JPEG bytes, which the label
        /// methods use to detect and skip unusable entries.
        /// </summary>
        private byte[] GetBarcodeFromPerso(string barcode)
        {
            string stb = barcode;

            if (stb.Length != "PE5Q1N5P9T1O9F".Length)
            {
                return null;
            }

            System.Drawing.Image barImage = GenCode128.Code128Rendering.MakeBarcodeImage(stb, 14, true);
            var byteArray = new MemoryStream();
            barImage.Save(byteArray, System.Drawing.Imaging.ImageFormat.Jpeg);
            return byteArray.ToArray();
        }

        /// <summary>
        /// Lays out stickers in two columns and eight rows per page, so 16 stickers fill a page.
        /// The layout position lives in counterPage, linkeSeite (left column) and stickerReihe (row
        /// 1 to 8). Page counterPage must already exist in pdf, because only later pages are added
        /// here.
        /// </summary>
        private void  SetStickerListe(JObject serialized, PDFVorlageJson vorlage, GlobalAuftragSetting AuftragSettings, List<PDFElementJson> listeElemente, Document document, PdfDocument pdf, PdfFont font)
        {
            var counterPage = 1;
            bool linkeSeite = true;
            var stickerReihe = 1;
            // Horizontal offset of the right column relative to the left one.
            var pageBreite = 287f;
            // Vertical pitch between sticker rows.
            var PageHoehe = 96.0f;
            // Extra top offset applied to every row, and distLinks below is the left margin of
            // both columns.
            var rowHoehe = 35.0f;
            var distLinks = 10.0f;

            foreach (JObject obj in serialized["ListeObjects"])
            {
                var barcode = GetBarcodeFromPerso(obj["Barcode"].ToString());
                // Entries with an invalid barcode are skipped entirely and take up no sticker
                // slot.
                if (barcode != null)
                {
                    PageSize ps = new PageSize(277, 120);
                    PdfPage page = pdf.GetPage(counterPage);
                    // A new layout Canvas is built on the current page for each sticker and closed
                    // after its elements are added.
                    Canvas canvas = new Canvas(new PdfCanvas(page), document.GetPageEffectiveArea(new PageSize(ps.GetWidth(), ps.GetHeight())));
                    var pageHoehe = page.GetMediaBox().GetHeight();

                    foreach (var e in listeElemente)
                    {
                        // The index is found with IndexOf on a fresh list for every element, so
                        // each report carries the current object's position.
                        zOnProgressChanged?.Invoke(this, new zPdfProgress(serialized["ListeObjects"].ToList().IndexOf(obj), serialized["ListeObjects"].Count(), 0, 0, ""));
                        if (e.EleType == PDFElementType.Image)
                        {
                            Image image = new Image(ImageDataFactory.Create(Convert.FromBase64String(vorlage.ListImagesPDF.Find(x => x.Name == e.ImgName).B64)));
                            image.SetMarginTop(0);
                            image.SetHeight((float)e.Size.Y);
                            image.SetWidth((float)e.Size.X);
                            // Left column x is Position.X + 10 and right column x adds 287.
                            // Example: Position.X 5 in the right column gives 302.
                            var xPos = e.Position.X + (linkeSeite == true ? distLinks : distLinks + pageBreite);
                            // Flips the template Y and moves down by row. Example: page height
                            // 842, Position.Y 10, Size.Y 20, row 3 give 842 - 10 - 20 - (35 + 2 *
                            // 96) = 585.
                            var yPos = pageHoehe - e.Position.Y - e.Size.Y - (rowHoehe + ((stickerReihe - 1) * PageHoehe));
                            var breite = e.Size.X;
                            image.SetFixedPosition(e.Page, (float)xPos, (float)yPos, (float)breite);
                            canvas.Add(image);
                        }
                        else
                        {
                            var text = e.Text;
                            // Variable substitution is skipped for checkbox, table, list and
                            // object-list elements, and also when no variable is set.
                            if (e.Variable.Length > 0 && e.EleType != PDFElementType.Checkbox && e.EleType != PDFElementType.TabelleV2 && e.EleType != PDFElementType.Liste && e.EleType != PDFElementType.ObjektListe)
                            {
                                // When ReturnKonstantVariable gives back the name unchanged, the
                                // value is looked up first on the current object and then on the
                                // serialized root. Any other result replaces the whole text.
                                var varWert = ReturnKonstantVariable(e.Variable, counterPage, AuftragSettings);
                                if (e.Variable == varWert)
                                {
                                    if (obj.ContainsKey(e.Variable))
                                    {
                                        try
                                        {
                                            var varVal = obj[e.Variable].ToString();
                                            // Only the "$" + name occurrences are replaced, so
                                            // surrounding template text stays. If reading the
                                            // value throws, the text falls back to varWert.
                                            text = text.Replace("$" + e.Variable, varVal);
                                        }
                                        catch (Exception ex)
                                        {
                                            text = varWert;
                                            Console.WriteLine(ex.Message);
                                        }
                                    }
                                    else if (serialized.ContainsKey(e.Variable))
                                    {
                                        try
                                        {
                                            var varVal = serialized[e.Variable].ToString();
                                            text = text.Replace("$" + e.Variable, varVal);
                                        }
                                        catch (Exception ex)
                                        {
                                            text = varWert;
                                            Console.WriteLine(ex.Message);
                                        }
                                    }
                                    else
                                    {
                                        text = varWert;
                                    }
                                }
                                else
                                {
                                    text = varWert;
                                }
                            }
                            // "$BarcodeText" prints the barcode value with a "Barcode: " prefix
                            // here, while the one-label-per-page variant prints the bare value.
                            if (text.StartsWith("$") && text == "$BarcodeText")
                            {
                                text = "Barcode: " + obj["Barcode"].ToString();
                            }
                            // "$Barcode" draws the JPEG from GetBarcodeFromPerso in the element's
                            // box instead of text.
                            if (text == "$Barcode")
                            {
                                Image _image = new Image(ImageDataFactory.Create(barcode));
                                _image.SetMarginTop(0);
                                _image.SetHeight((float)e.Size.Y);
                                _image.SetWidth((float)e.Size.X);
                                var xPos = e.Position.X + (linkeSeite == true ? distLinks : distLinks + pageBreite);
                                var yPos = pageHoehe - e.Position.Y - e.Size.Y - (rowHoehe + ((stickerReihe - 1) * PageHoehe));
                                var breite = e.Size.X;
                                _image.SetFixedPosition(e.Page, (float)xPos, (float)yPos, (float)breite);
                                canvas.Add(_image);

                            }
                            else
                            {
                                // Underline thickness is 1 at offset -2 when enabled and 0
                                // otherwise.
                                Paragraph _paragraph = new Paragraph(text).SetTextAlignment(e.align).SetUnderline(e.Underline ? 1 : 0, -2).SetFontSize(e.FontSize);
                                _paragraph.SetFont(font);
                                if (e.Bold)
                                {
                                    _paragraph.SetBold();
                                }
                                _paragraph.SetMarginTop(0);
                                _paragraph.SetHeight( (float)e.Size.Y);
                                _paragraph.SetWidth((float)e.Size.X);
                                var xPos = e.Position.X + (linkeSeite == true ? distLinks : distLinks + pageBreite);
                                var yPos = pageHoehe - e.Position.Y - e.Size.Y - (rowHoehe + ((stickerReihe - 1) * PageHoehe));
                                var breite = e.Size.X;
                                _paragraph.SetFixedPosition(e.Page, (float)xPos, (float)yPos, (float)breite);
                                canvas.Add(_paragraph);
                            }

                        }
                    }
                    canvas.Close();
                    // The fill order is left then right within a row, rows 1 to 8. After the right
                    // sticker of row 8 the layout returns to the left column of row 1 on the next
                    // page.
                    if (stickerReihe == 8 && linkeSeite == false)
                    {
                        stickerReihe = 1;
                        linkeSeite = true;
                        counterPage++;
                        // Compares against the last JSON object by reference, so no new page is
                        // added after the final entry.
                        if (serialized["ListeObjects"].ToList().Last() != obj)
                        {
                            pdf.AddNewPage();
                        }
                    }
                    else
                    {
                        // Toggles the column, and the row only advances when the column flips back
                        // to the left.
                        linkeSeite = !linkeSeite;
                        if (linkeSeite)
                        {
                            stickerReihe++;
                        }
                    }
                }
            }
            // Both the Document and the PdfDocument are closed here, so the caller must not write
            // to them afterwards.
            document.Close();
            pdf.Close();
        }

        /// <summary>
        /// Places one label per page on a 244 x 153 effective area, with element positions only
        /// flipped vertically and no column or row offsets. Page counterPage must already exist,
        /// and further pages are added as labels are placed.
        /// </summary>
        private void SetBarcodeListe(JObject serialized, PDFVorlageJson vorlage, GlobalAuftragSetting AuftragSettings, List<PDFElementJson> listeElemente, Document document, PdfDocument pdf, PdfFont font)
        {
            var counterPage = 1;

            foreach (JObject obj in serialized["ListeObjects"])
            {
                var barcode = GetBarcodeFromPerso(obj["Barcode"].ToString());
                if (barcode != null)
                {

                    PdfPage page = pdf.GetPage(counterPage);
                    Canvas canvas = new Canvas(new PdfCanvas(page), document.GetPageEffectiveArea(new PageSize(244, 153)));
                    var pageHoehe = page.GetMediaBox().GetHeight();

                    foreach (var e in listeElemente)
                    {
                        zOnProgressChanged?.Invoke(this, new zPdfProgress(serialized["ListeObjects"].ToList().IndexOf(obj), serialized["ListeObjects"].Count(), 0, 0, ""));
                        if (e.EleType == PDFElementType.Image)
                        {
                            Image image = new Image(ImageDataFactory.Create(Convert.FromBase64String(vorlage.ListImagesPDF.Find(x => x.Name == e.ImgName).B64)));
                            image.SetMarginTop(0);
                            image.SetHeight((float)e.Size.Y);
                            image.SetWidth((float)e.Size.X);
                            var xPos = e.Position.X;
                            // Example: media box height 153, Position.Y 10, Size.Y 30 give yPos
                            // 113.
                            var yPos = pageHoehe - e.Position.Y - e.Size.Y;
                            var breite = e.Size.X;
                            image.SetFixedPosition(e.Page, (float)xPos, (float)yPos, (float)breite);
                            canvas.Add(image);
                        }
                        else
                        {
                            var text = e.Text;
                            if (e.Variable.Length > 0 && e.EleType != PDFElementType.Checkbox && e.EleType != PDFElementType.TabelleV2 && e.EleType != PDFElementType.Liste && e.EleType != PDFElementType.ObjektListe)
                            {
                                var varWert = ReturnKonstantVariable(e.Variable, counterPage, AuftragSettings);
                                if (e.Variable == varWert)
                                {
                                    if (obj.ContainsKey(e.Variable))
                                    {
                                        try
                                        {
                                            var varVal = obj[e.Variable].ToString();
                                            text = text.Replace("$" + e.Variable, varVal);
                                        }
                                        catch (Exception ex)
                                        {
                                            text = varWert;
                                            Console.WriteLine(ex.Message);
                                        }
                                    }
                                    else if (serialized.ContainsKey(e.Variable))
                                    {
                                        try
                                        {
                                            var varVal = serialized[e.Variable].ToString();
                                            text = text.Replace("$" + e.Variable, varVal);
                                        }
                                        catch (Exception ex)
                                        {
                                            text = varWert;
                                            Console.WriteLine(ex.Message);
                                        }
                                    }
                                    else
                                    {
                                        text = varWert;
                                    }
                                }
                                else
                                {
                                    text = varWert;
                                }
                            }
                            if (text.StartsWith("$") && text == "$BarcodeText")
                            {
                                // Here the barcode text is printed without any prefix.
                                text = obj["Barcode"].ToString();
                            }
                            if (text == "$Barcode")
                            {
                                Image _image = new Image(ImageDataFactory.Create(barcode));
                                _image.SetMarginTop(0);
                                _image.SetHeight((float)e.Size.Y);
                                _image.SetWidth((float)e.Size.X);
                                var xPos = e.Position.X;
                                var yPos = pageHoehe - e.Position.Y - e.Size.Y;
                                var breite = e.Size.X;
                                _image.SetFixedPosition(e.Page, (float)xPos, (float)yPos, (float)breite);
                                canvas.Add(_image);

                            }
                            else
                            {
                                Paragraph _paragraph = new Paragraph(text).SetTextAlignment(e.align).SetUnderline(e.Underline ? 1 : 0, -2).SetFontSize(e.FontSize);
                                _paragraph.SetFont(font);
                                if (e.Bold)
                                {
                                    _paragraph.SetBold();
                                }
                                _paragraph.SetMarginTop(0);
                                _paragraph.SetHeight((float)e.Size.Y);
                                _paragraph.SetWidth((float)e.Size.X);
                                var xPos = e.Position.X;
                                var yPos = pageHoehe - e.Position.Y - e.Size.Y;
                                var breite = e.Size.X;
                                _paragraph.SetFixedPosition(e.Page, (float)xPos, (float)yPos, (float)breite);
                                canvas.Add(_paragraph);
                            }

                        }
                    }
                    canvas.Close();
                    // Every valid entry takes its own page; a new page is added unless this entry
                    // is the last list object.
                    counterPage++;
                    if (serialized["ListeObjects"].ToList().Last() != obj)
                    {
                        pdf.AddNewPage();
                    }
                }
            }
            // Closes both objects, which finishes the output for the caller.
            document.Close();
            pdf.Close();
        }

        #endregion PDF Export
    }
}
