/*
 * Renders the child template of one template element once for each JSON object in
 * vorlage.childVorlageSerializes, and draws every child element at a fixed position through iText.
 * For each object it reads the current page, may write that page's number at stored coordinates on
 * another page, then walks the child elements in Sortierung order. Text, images, borders,
 * checkboxes and two kinds of object list are drawn, and `$` placeholders are filled from the
 * object or from ReturnKonstantVariable. Page index, page, document and grid size are shared by
 * ref with SetNextPage, which moves rendering to the next page between objects and inside long
 * image galleries.
 */
using iText.IO.Image;
using iText.Kernel.Font;
using iText.Kernel.Geom;
using iText.Kernel.Pdf;
using iText.Kernel.Pdf.Canvas;
using iText.Layout;
using iText.Layout.Borders;
using iText.Layout.Element;
using iText.Layout.Properties;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Image = iText.Layout.Element.Image;

namespace zClassPDFExport {
    public partial class zClassPDFExport {
        /// <summary>
        /// Template positions count Y downward from the top of the page, while iText counts from
        /// the bottom, so each fixed position below uses ParentGridH - Position.Y - Size.Y. For
        /// example, a page height of 842, Position.Y 100 and Size.Y 20 give a bottom edge at 722.
        /// Because the page state is passed by ref, the caller sees the page index where rendering
        /// ended.
        /// </summary>
        private void CreateInnerPDF(ref Int32 indexUmbruch, ref Int32 currentPageIndex, ref int pagesAll, ref PdfPage page, ref PdfDocument pdf, ref Document document, ref PageSize pageSize, ref float ParentGridH, ref float ParentGridW, ref PdfFont font, PDFElementJson vorlage, List<PDFElementJson> elemente, GlobalAuftragSetting AuftragSettings) {
            foreach (JObject innerObj in vorlage.childVorlageSerializes) {
                // The page is read again on every pass because SetNextPage at the end of the
                // previous pass, or inside the gallery, may have moved currentPageIndex.
                page = pdf.GetPage(currentPageIndex);
                ParentGridH = page.GetMediaBox().GetHeight();

                // Only the last object skips the closing SetNextPage call, so no page is started
                // after it.
                Boolean isLast = vorlage.childVorlageSerializes.IndexOf(innerObj) == vorlage.childVorlageSerializes.Count - 1;

                // Both positions are reported 1-based. If vorlage is not in elemente, IndexOf
                // gives -1 and the first value is reported as 0.
                zOnProgressChanged?.Invoke(this, new zPdfProgress(elemente.IndexOf(vorlage) + 1, elemente.Count, vorlage.childVorlageSerializes.IndexOf(innerObj) + 1, vorlage.childVorlageSerializes.Count, ""));

                // Once InhaltsVerzeichnisSeite is present, the three coordinate keys are read by
                // casting as well, so the object needs all four.
                if (innerObj.ContainsKey("InhaltsVerzeichnisSeite")) {
                    int InhaltsVerzeichnisSeite = (int)innerObj["InhaltsVerzeichnisSeite"];
                    float InhaltsVerzeichnisPosX = (float)innerObj["InhaltsVerzeichnisPosX"];
                    float InhaltsVerzeichnisPosY = (float)innerObj["InhaltsVerzeichnisPosY"];
                    float InhaltsVerzeichnisSizeY = (float)innerObj["InhaltsVerzeichnisSizeY"];

                    // The printed number is currentPageIndex, the iText page number (1-based) of
                    // the page this object starts on.
                    var matchingParagraph = new Paragraph($"{currentPageIndex + ""}")
                                                    .SetTextAlignment(TextAlignment.RIGHT)
                                                    .SetFontSize(10);
                    matchingParagraph.SetFont(font);
                    matchingParagraph.SetMarginTop(0);
                    matchingParagraph.SetHeight(InhaltsVerzeichnisSizeY);
                    matchingParagraph.SetWidth(25);

                    // A separate Canvas over the target page lets the number land on a page other
                    // than the current one, outside the document's flow. Its area is the
                    // document's effective page area.
                    var canvas = new Canvas(new PdfCanvas(pdf.GetPage(InhaltsVerzeichnisSeite)), document.GetPageEffectiveArea(pageSize));
                    canvas.SetFont(font);

                    // The fourth argument of SetFixedPosition is the width, matching the 25 set
                    // above. X and Y are used as stored, without the top-down flip applied to the
                    // template elements.
                    matchingParagraph.SetFixedPosition(InhaltsVerzeichnisSeite,
                                                   InhaltsVerzeichnisPosX,
                                                   InhaltsVerzeichnisPosY,
                                                   25);


                    canvas.Add(matchingParagraph);
                }

                // Elements are drawn in ascending Sortierung, so an element drawn later lies over
                // earlier ones at the same spot.
                foreach (var element in vorlage.childVorlage.ListeElements.OrderBy(x => x.Sortierung)) {
                    if (element.EleType == PDFElementType.Image) {
                        // The image is found by ImgName among the child template's Base64 images.
                        // If no name matches, Find returns null and reading B64 throws.
                        Image img = new Image(ImageDataFactory.Create(Convert.FromBase64String(vorlage.childVorlage.ListImagesPDF.Find(x => x.Name == element.ImgName).B64)));
                        img.SetMarginTop(0);
                        img.SetHeight((float)element.Size.Y);
                        img.SetWidth((float)element.Size.X);
                        var imgFixedPosX = (float)element.Position.X;
                        // The fourth argument below is the width; it receives Size.X.
                        var imgFixedPosY = ParentGridH - (float)element.Position.Y - (float)element.Size.Y;
                        var imgFixedHeight = (float)element.Size.X;
                        img.SetFixedPosition(currentPageIndex, imgFixedPosX, imgFixedPosY, imgFixedHeight);
                        document.Add(img);
                        img = null;
                        // Images take no text, borders or generic placement, so the rest of the
                        // loop body is skipped.
                        continue;
                    }

                    string text = element.Text;
                    // Checkbox, table and list elements read their data directly further down, so
                    // they are left out of this placeholder pass.
                    if (element.Variable.Length > 0 && element.EleType != PDFElementType.Checkbox && element.EleType != PDFElementType.TabelleV2 && element.EleType != PDFElementType.Liste && element.EleType != PDFElementType.ObjektListe) {
                        // When ReturnKonstantVariable returns the name unchanged, the value is
                        // looked up in innerObj. Any other result replaces the whole text.
                        var returnVariable = ReturnKonstantVariable(element.Variable, currentPageIndex, AuftragSettings);
                        if (element.Variable == returnVariable) {
                            if (innerObj.ContainsKey(element.Variable)) {
                                try {
                                    string variableValue = innerObj[element.Variable].ToString();
                                    // Only the `$`-prefixed name is replaced inside the template
                                    // text. For example, "Nr: $Kunde" with Kunde = 42 becomes "Nr:
                                    // 42".
                                    text = text.Replace("$" + element.Variable, variableValue);
                                } catch (Exception ex) {
                                    // If reading the value fails, the variable name itself becomes
                                    // the text.
                                    text = returnVariable;
                                    Console.WriteLine(ex.Message);
                                }
                            } else {
                                text = returnVariable;
                            }
                        } else {
                            text = returnVariable;
                        }
                    }
                    // This second pass handles text that is itself a placeholder. Every `$` is
                    // removed, so "$Datum" (6 characters) is looked up as "Datum". Texts of 5
                    // characters or fewer, such as "$Nr", are left as they are. If the object
                    // lacks the key, the text stays unchanged.
                    if (text.StartsWith("$") && text.Length > 5) {
                        var returnVariable = ReturnKonstantVariable(text.Replace("$", ""), currentPageIndex, AuftragSettings);
                        if (text.Replace("$", "") == returnVariable) {
                            if (innerObj.ContainsKey(returnVariable)) {
                                text = innerObj[returnVariable].ToString();
                            }
                        } else {
                            text = returnVariable;
                        }
                    }

                    // The underline is 1 point thick and 2 points below the baseline when
                    // Underline is set, and 0 points thick otherwise.
                    var paragraph = new Paragraph($"{text}")
                                            .SetTextAlignment(element.align)
                                            .SetUnderline(element.Underline ? 1 : 0, -2)
                                            .SetFontSize(element.FontSize);
                    paragraph.SetFont(font);
                    // Any colour other than Color.Transparent gets a background fill.
                    if (element.BackgroundColor != Color.Transparent) {
                        paragraph.SetBackgroundColor(new iText.Kernel.Colors.DeviceRgb(Color.FromArgb(element.BackgroundColor.A, element.BackgroundColor.R, element.BackgroundColor.G, element.BackgroundColor.B)));
                    }
                    paragraph.SetFontColor(new iText.Kernel.Colors.DeviceRgb(Color.FromArgb(element.TextColor.A, element.TextColor.R, element.TextColor.G, element.TextColor.B)));

                    // For elements bound to a variable, a Trennlinie is always a 1-point bottom
                    // rule. Other types get each Rahmen side whose width is above 0.
                    if (element.Variable.Length > 0 && element.EleType != PDFElementType.Checkbox
                                                    && element.EleType != PDFElementType.TabelleV2
                                                    && element.EleType != PDFElementType.Liste) {
                        if (element.EleType == PDFElementType.Trennlinie) {
                            paragraph.SetBorderBottom(new SolidBorder(1));
                        } else {
                            if (element.Rahmen.Bottom > 0) {
                                paragraph.SetBorderBottom(new SolidBorder((float)element.Rahmen.Bottom));
                            }
                            if (element.Rahmen.Left > 0) {
                                paragraph.SetBorderLeft(new SolidBorder((float)element.Rahmen.Left));
                            }
                            if (element.Rahmen.Right > 0) {
                                paragraph.SetBorderRight(new SolidBorder((float)element.Rahmen.Right));
                            }
                            if (element.Rahmen.Top > 0) {
                                paragraph.SetBorderTop(new SolidBorder((float)element.Rahmen.Top));
                            }
                        }
                    }

                    // Elements with no variable get borders only when they are of type Rahmen or
                    // Trennlinie, with the same side rules as above.
                    if (element.Variable.Length <= 0) {
                        if (element.EleType == PDFElementType.Rahmen || element.EleType == PDFElementType.Trennlinie) {
                            if (element.EleType == PDFElementType.Trennlinie) {
                                paragraph.SetBorderBottom(new SolidBorder(1));
                            } else {
                                if (element.Rahmen.Bottom > 0) {
                                    paragraph.SetBorderBottom(new SolidBorder((float)element.Rahmen.Bottom));
                                }
                                if (element.Rahmen.Left > 0) {
                                    paragraph.SetBorderLeft(new SolidBorder((float)element.Rahmen.Left));
                                }
                                if (element.Rahmen.Right > 0) {
                                    paragraph.SetBorderRight(new SolidBorder((float)element.Rahmen.Right));
                                }
                                if (element.Rahmen.Top > 0) {
                                    paragraph.SetBorderTop(new SolidBorder((float)element.Rahmen.Top));
                                }
                            }
                        }
                    }

                    // A checkbox is a bordered 16×16 box anchored at the element's top-left
                    // corner. Its template text and size are ignored.
                    if (element.EleType == PDFElementType.Checkbox) {
                        var CheckX = (float)element.Position.X;
                        var CheckH = (float)16;
                        var CheckY = ParentGridH - (float)element.Position.Y - CheckH;
                        paragraph.SetBorder(new SolidBorder(1));
                        paragraph.SetFixedPosition(currentPageIndex, CheckX, CheckY, CheckH);
                        // The bound value must be a JSON boolean present in the object. True draws
                        // a centred "X"; false leaves the box empty.
                        if ((bool)innerObj[element.Variable]) {
                            paragraph.SetTextAlignment(TextAlignment.CENTER);
                            Text text1 = new Text("X").SetFontSize(12).SetTextAlignment(TextAlignment.CENTER).SetHorizontalAlignment(HorizontalAlignment.CENTER);

                            paragraph.Add(text1);
                        }

                        paragraph.SetHeight(CheckH);
                        paragraph.SetWidth(CheckH);
                        document.Add(paragraph);
                        // The checkbox is added here and skips the generic placement at the end of
                        // the loop.
                        continue;
                    }
                    // Only the two variable names below get special handling. Any other
                    // ObjektListe element falls through to generic placement with its text from
                    // the second placeholder pass.
                    if (element.EleType == PDFElementType.ObjektListe) {

                        if (element.Variable == "Skonto-Gewähren") {
                            // The whole Skonto block, including its own placement, is left out
                            // when ZahlungSkonto is off.
                            if (!AuftragSettings.ZahlungSkonto) {
                                continue;
                            }
                            // Each element of the sub-template from returnInnerPDFobject is drawn
                            // on the current page with the same steps as an ordinary text element.
                            // The difference is that its values are read from innerObj with no
                            // fallback.
                            foreach (var skontoElement in returnInnerPDFobject(element.Variable).ListeElements) {
                                text = skontoElement.Text;
                                if (skontoElement.Variable.Length > 0 && skontoElement.EleType != PDFElementType.Checkbox && skontoElement.EleType != PDFElementType.TabelleV2 && skontoElement.EleType != PDFElementType.Liste && skontoElement.EleType != PDFElementType.ObjektListe) {
                                    var returnVariable = ReturnKonstantVariable(skontoElement.Variable, currentPageIndex, AuftragSettings);
                                    if (skontoElement.Variable == returnVariable) {
                                        try {
                                            string variableValue = innerObj[skontoElement.Variable].ToString();
                                            text = text.Replace("$" + skontoElement.Variable, variableValue);
                                        } catch (Exception ex) {
                                            Console.WriteLine(ex.Message);
                                            // Unlike the main pass, a failed lookup here stops the
                                            // export, and the exception carries the variable name.
                                            throw new Exception("Fehler Serialize - " + skontoElement.Variable, ex);
                                        }
                                    } else {
                                        text = returnVariable;
                                    }
                                }
                                if (text.StartsWith("$") && text.Length > 5) {
                                    var returnVariable = ReturnKonstantVariable(text.Replace("$", ""), currentPageIndex, AuftragSettings);
                                    if (text.Replace("$", "") == returnVariable) {
                                        // The stripped name is indexed without a key check, so a
                                        // missing key ends in a null ToString call.
                                        text = innerObj[text.Replace("$", "")].ToString();
                                    } else {
                                        text = returnVariable;
                                    }
                                }

                                // The following colour, border and bold steps repeat the rules of
                                // the main element pass for the sub-element.
                                var skontoParagraph = new Paragraph(text)
                                                        .SetTextAlignment(skontoElement.align)
                                                        .SetUnderline(skontoElement.Underline ? 1 : 0, -2)
                                                        .SetFontSize(skontoElement.FontSize);
                                skontoParagraph.SetFont(font);
                                if (skontoElement.BackgroundColor != Color.Transparent) {
                                    skontoParagraph.SetBackgroundColor(new iText.Kernel.Colors.DeviceRgb(Color.FromArgb(skontoElement.BackgroundColor.A, skontoElement.BackgroundColor.R, skontoElement.BackgroundColor.G, skontoElement.BackgroundColor.B)));
                                }
                                skontoParagraph.SetFontColor(new iText.Kernel.Colors.DeviceRgb(Color.FromArgb(skontoElement.TextColor.A, skontoElement.TextColor.R, skontoElement.TextColor.G, skontoElement.TextColor.B)));

                                if (skontoElement.Variable.Length > 0 && skontoElement.EleType != PDFElementType.Checkbox
                                                                     && skontoElement.EleType != PDFElementType.TabelleV2
                                                                     && skontoElement.EleType != PDFElementType.Liste) {
                                    if (skontoElement.EleType == PDFElementType.Trennlinie) {
                                        skontoParagraph.SetBorderBottom(new SolidBorder(1));
                                    } else {
                                        if (skontoElement.Rahmen.Bottom > 0) {
                                            skontoParagraph.SetBorderBottom(new SolidBorder((float)skontoElement.Rahmen.Bottom));
                                        }
                                        if (skontoElement.Rahmen.Left > 0) {
                                            skontoParagraph.SetBorderLeft(new SolidBorder((float)skontoElement.Rahmen.Left));
                                        }
                                        if (skontoElement.Rahmen.Right > 0) {
                                            skontoParagraph.SetBorderRight(new SolidBorder((float)skontoElement.Rahmen.Right));
                                        }
                                        if (skontoElement.Rahmen.Top > 0) {
                                            skontoParagraph.SetBorderTop(new SolidBorder((float)skontoElement.Rahmen.Top));
                                        }
                                    }
                                }

                                if (skontoElement.Variable.Length <= 0) {
                                    if (skontoElement.EleType == PDFElementType.Rahmen || skontoElement.EleType == PDFElementType.Trennlinie) {
                                        if (skontoElement.EleType == PDFElementType.Trennlinie) {
                                            skontoParagraph.SetBorderBottom(new SolidBorder(1));
                                        } else {
                                            if (skontoElement.Rahmen.Bottom > 0) {
                                                skontoParagraph.SetBorderBottom(new SolidBorder((float)skontoElement.Rahmen.Bottom));
                                            }
                                            if (skontoElement.Rahmen.Left > 0) {
                                                skontoParagraph.SetBorderLeft(new SolidBorder((float)skontoElement.Rahmen.Left));
                                            }
                                            if (skontoElement.Rahmen.Right > 0) {
                                                skontoParagraph.SetBorderRight(new SolidBorder((float)skontoElement.Rahmen.Right));
                                            }
                                            if (skontoElement.Rahmen.Top > 0) {
                                                skontoParagraph.SetBorderTop(new SolidBorder((float)skontoElement.Rahmen.Top));
                                            }
                                        }
                                    }
                                }

                                if (skontoElement.Bold) {
                                    skontoParagraph.SetBold();
                                }
                                skontoParagraph.SetMarginTop(0);
                                skontoParagraph.SetHeight((float)skontoElement.Size.Y);
                                skontoParagraph.SetWidth((float)skontoElement.Size.X);
                                var skontoPosX = (float)skontoElement.Position.X;
                                // Same top-down to bottom-up flip as for ordinary elements. The
                                // fourth argument below is the width, here Size.X.
                                var skontoPosY = ParentGridH - (float)skontoElement.Position.Y - (float)skontoElement.Size.Y;
                                var skontoHeight = (float)skontoElement.Size.X;
                                skontoParagraph.SetFixedPosition(currentPageIndex, skontoPosX, skontoPosY, skontoHeight);
                                document.Add(skontoParagraph);
                            }
                            // The ObjektListe element itself is not placed; only its sub-elements
                            // appear.
                            continue;
                        }
                        // This draws a gallery of images from innerObj["Bilder"] in two columns.
                        // isFirst switches between the left and right column. pageToggle is true
                        // only on the starting page, which holds one row. toggle marks the second
                        // row on later pages, which hold two rows.
                        if (element.Variable == "Begehungbilder-Objekt") {
                            JArray itemBegehungen = JArray.FromObject(innerObj["Bilder"]);
                            bool toggle = false;
                            bool isFirst = true;
                            bool pageToggle = true;

                            foreach (JObject objBegehungsBild in itemBegehungen) {
                                // On later pages, before the first image of the top row, a "Zu
                                // Ticket" line and a "Status" line are written from the
                                // Ticket_Nummer and Ticket_Status elements.
                                if (!pageToggle && !toggle) {
                                    PDFElementJson ticketEle = vorlage.childVorlage.ListeElements.Find(x => x.Variable == "Ticket_Nummer");
                                    PDFElementJson statusEle = vorlage.childVorlage.ListeElements.Find(x => x.Variable == "Ticket_Status");
                                    if (ticketEle != null) {
                                        // Once the ticket element is found, the status element is
                                        // read without a null check, so both must exist.
                                        var ticketParagraph = new Paragraph($"Zu Ticket: {innerObj[ticketEle.Variable]?.ToString()}")
                                                                       .SetTextAlignment(ticketEle.align)
                                                                       .SetUnderline(ticketEle.Underline ? 1 : 0, -2)
                                                                       .SetFontSize(ticketEle.FontSize);
                                        ticketParagraph.SetFont(font);
                                        if (ticketEle.Bold) {
                                            ticketParagraph.SetBold();
                                        }
                                        ticketParagraph.SetMarginTop(0);
                                        ticketParagraph.SetHeight((float)ticketEle.Size.Y);
                                        ticketParagraph.SetWidth(300);
                                        // The ticket line takes its X from the gallery element and
                                        // its Y and size from its own element. The 300 below is
                                        // the width.
                                        var fixedPosX = (float)element.Position.X;
                                        var fixedPosY = ParentGridH - (float)ticketEle.Position.Y - (float)ticketEle.Size.Y;
                                        var fixedHeight = 300;
                                        ticketParagraph.SetFixedPosition(currentPageIndex, fixedPosX, fixedPosY, fixedHeight);
                                        document.Add(ticketParagraph);

                                        ticketParagraph = new Paragraph($"Status: {innerObj[statusEle.Variable]?.ToString()}")
                                                                       .SetTextAlignment(statusEle.align)
                                                                       .SetUnderline(statusEle.Underline ? 1 : 0, -2)
                                                                       .SetFontSize(statusEle.FontSize);
                                        ticketParagraph.SetFont(font);
                                        if (statusEle.Bold) {
                                            ticketParagraph.SetBold();
                                        }
                                        ticketParagraph.SetMarginTop(0);
                                        ticketParagraph.SetHeight((float)statusEle.Size.Y);
                                        ticketParagraph.SetWidth(300);
                                        // The status line takes its X and Y from its own element.
                                        fixedPosX = (float)statusEle.Position.X;
                                        fixedPosY = ParentGridH - (float)statusEle.Position.Y - (float)statusEle.Size.Y;
                                        fixedHeight = 300;
                                        ticketParagraph.SetFixedPosition(currentPageIndex, fixedPosX, fixedPosY, fixedHeight);
                                        document.Add(ticketParagraph);
                                        ticketParagraph = null;
                                    }
                                }

                                // imageWidth is the drawn width. imageHeight is a fixed row height
                                // that is used only for spacing, not for the drawn image.
                                float imageWidth = 200;
                                float imageHeight = 300;

                                Image img = new Image(ImageDataFactory.Create(Convert.FromBase64String(objBegehungsBild["B64"].ToString())));
                                // The height keeps the aspect ratio at a width of 200. For
                                // example, a 1600×1200 image is drawn 150 high.
                                float imgFixedHeight = (float)(img.GetImageHeight() * imageWidth / img.GetImageWidth());
                                img.SetMarginTop(0);
                                img.SetHeight(imgFixedHeight);
                                img.SetWidth(imageWidth);
                                // With Position.X = 20, the left column starts at 20 and the right
                                // one at 20*2 + 200 = 240.
                                var imgFixedPosX = isFirst ? (float)element.Position.X : (float)element.Position.X * 2 + imageWidth;
                                // With Position.X 20, Position.Y 400 and page height 842, these
                                // bottom edges follow. On the starting page the row sits at 842 -
                                // (400+300+50) = 92. On later pages the first row sits at 842 -
                                // (60+300) = 482, using Position.X*3 as its offset, and the second
                                // row at 842 - (500+300) = 42.
                                var imgFixedPosY = ParentGridH - (pageToggle ? (float)element.Position.Y + imageHeight + 50 : (toggle ? !pageToggle ? (float)element.Position.Y + 100 : (float)element.Position.Y : (float)element.Position.X * 3) + imageHeight);

                                img.SetFixedPosition(currentPageIndex, imgFixedPosX, imgFixedPosY, imageWidth);
                                document.Add(img);

                                Paragraph txt = new Paragraph($"Ersteller:  {objBegehungsBild["PersonErstell"]?.ToString()}");
                                txt.SetFontSize(8);
                                txt.SetMarginTop(0);
                                txt.SetHeight(25);
                                txt.SetWidth(imageWidth);
                                // Two 8-point captions go under the image bottom, the author 26
                                // points below and the date 36 points below.
                                txt.SetFixedPosition(currentPageIndex, imgFixedPosX, imgFixedPosY - 26, imageWidth);
                                document.Add(txt);
                                txt = new Paragraph($"Datum:     {objBegehungsBild["DatumErstell"]?.ToString()}");
                                txt.SetFontSize(8);
                                txt.SetMarginTop(0);
                                txt.SetHeight(25);
                                txt.SetWidth(imageWidth);
                                txt.SetFixedPosition(currentPageIndex, imgFixedPosX, imgFixedPosY - 36, imageWidth);
                                document.Add(txt);

                                // The Base64 text of this entry is blanked once its image has been
                                // added.
                                objBegehungsBild["B64"] = "";
                                img = null;
                                txt = null;

                                isFirst = !isFirst;
                                // After each right-column image, and only if more images follow,
                                // the row logic runs. With index 1, the starting page's single
                                // row, or with the second row on a later page, it breaks to a new
                                // page. Otherwise it moves to the second row.
                                if (isFirst && (itemBegehungen.Count - 1) > itemBegehungen.IndexOf(objBegehungsBild)) {
                                    var innerParagraph = new Paragraph($"");
                                    Double temp11 = 0;
                                    Single temp12 = 0;
                                    if (itemBegehungen.IndexOf(objBegehungsBild) == 1) {
                                        toggle = true;
                                    }
                                    if (toggle) {
                                        pageToggle = false;
                                        // SetNextPage updates the page index, page, document and
                                        // grid size through ref. The scratch paragraph and numbers
                                        // passed in are not used afterwards.
                                        SetNextPage(ref indexUmbruch, ref currentPageIndex, ref pagesAll, ref page, ref pdf, ref document, ref pageSize, ref innerParagraph, ref ParentGridH, ref ParentGridW, ref temp11, ref temp12, ref font, 0f, new PDFElementJson());
                                        toggle = false;
                                    } else {
                                        toggle = true;
                                    }
                                }
                            }
                            // After the gallery, the element itself is placed as an empty
                            // paragraph on whatever page is current. This replaces the earlier
                            // text, colours and borders.
                            paragraph = new Paragraph("")
                                            .SetTextAlignment(element.align)
                                            .SetUnderline(element.Underline ? 1 : 0, -2)
                                            .SetFontSize(element.FontSize);
                        }
                    }
                    if (element.Bold) {
                        paragraph.SetBold();
                    }

                    // This is generic placement for every element not handled above. The fourth
                    // argument of SetFixedPosition is the width, here Size.X.
                    paragraph.SetMarginTop(0);
                    paragraph.SetHeight((float)element.Size.Y);
                    paragraph.SetWidth((float)element.Size.X);
                    var fixedPosX1 = (float)element.Position.X;
                    var fixedPosY1 = ParentGridH - (float)element.Position.Y - (float)element.Size.Y;
                    var fixedHeight1 = (float)element.Size.X;

                    paragraph.SetFixedPosition(currentPageIndex, fixedPosX1, fixedPosY1, fixedHeight1);
                    document.Add(paragraph);

                }
                if (isLast) {
                    return;
                }
                // Between objects the next page is started through SetNextPage. The scratch values
                // passed in are discarded, and the next pass reads the page from the updated
                // currentPageIndex.
                var p = new Paragraph("");
                Double temp = 0;
                Single tempS = 0;
                SetNextPage(ref indexUmbruch, ref currentPageIndex, ref pagesAll, ref page, ref pdf, ref document, ref pageSize, ref p, ref ParentGridH, ref ParentGridW, ref temp, ref tempS, ref font, 0f, new PDFElementJson());
            }
        }
    }
}
