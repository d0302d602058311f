/*
 * Sizes, positions and paginates iText paragraphs for a coordinate-based PDF layout, and fills an
 * existing PDF form from JSON field/value pairs. The property helpers give a paragraph a fixed
 * height of 25 and the given width, then compute te, the bottom y coordinate: the parent grid
 * height minus the element's Y position, the paragraph height and a running offset. The
 * SetNextPage overloads add a page, advance the caller's page counters, reset the offset to 1 and
 * recompute te, and one of them also rebuilds the caller's Canvas for the new page. The form
 * method writes a filled copy, returns its bytes and deletes both files.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json.Linq;

// iText - v7 und höher
// https://itextpdf.com/en/learning/downloads#tab-item-free-downloadssharex009

using iText.Kernel.Pdf;
using iText.Kernel.Pdf.Canvas;
using iText.Kernel.Geom;
using iText.Layout;
using iText.Layout.Element;
using iText.Layout.Borders;
using iText.Layout.Layout;
using iText.Layout.Renderer;
using iText.Forms;
using iText.Forms.Fields;
using PdfFont = iText.Kernel.Font.PdfFont;

namespace zClassPDFExport {

    public partial class zClassPDFExport {

        /// <summary>
        /// Draws a 0.7 pt bottom rule instead of setting a font; te is derived as in
        /// SetStandardProperties.
        /// </summary>
        private void CreateDirectBorder(ref Paragraph entry, ref float spW, ref float ParentGridH, ref float te, PDFElementJson fm, ref double posHeight) {

            entry.SetBorderBottom(new SolidBorder(0.7f));
            entry.SetMarginTop(0);
            entry.SetHeight(25);
            entry.SetWidth(spW);
            te = ParentGridH - (float)fm.Position.Y - entry.GetHeight().GetValue();
            te = te - (float)posHeight;
        }

        private void SetStandardPropertiesShort(ref Paragraph entry, ref PdfFont font, ref float spW) {

            entry.SetFont(font);
            entry.SetMarginTop(0);
            entry.SetHeight(25);
            entry.SetWidth(spW);
        }

        /// <summary>
        /// te is counted from the bottom of the page, so a larger Y or offset moves the paragraph
        /// down; for example, grid height 800, Y 100, height 25 and posHeight 10 give te = 665.
        /// </summary>
        private void SetStandardProperties(ref Paragraph entry, ref PdfFont font, ref float spW, ref float ParentGridH, ref float te, PDFElementJson fm, ref double posHeight) {

            entry.SetFont(font);
            entry.SetMarginTop(0);
            entry.SetHeight(25);
            entry.SetWidth(spW);
            te = ParentGridH - (float)fm.Position.Y - entry.GetHeight().GetValue();
            te = te - (float)posHeight;
        }

        /// <summary>
        /// All state lives in the caller's ref variables, so those counters must be passed
        /// consistently on every break; document, pageSize and parentGridW are not read here.
        /// </summary>
        private void SetNextPage(ref int indexUmbruch, ref int currentPageIndex, ref int pagesAll, ref PdfPage page, ref PdfDocument pdf, ref Document document, ref PageSize pageSize, ref Paragraph entry, ref float parentGridH, ref float parentGridW, ref double h, ref float te, ref PdfFont font, float spW, PDFElementJson fm) {

            pdf.AddNewPage();
            indexUmbruch++;
            currentPageIndex++;
            pagesAll++;
            // iText page numbers start at 1, so after the increment currentPageIndex must equal
            // the number of the page just added.
            page = pdf.GetPage(currentPageIndex);
            // Resetting the offset to 1 restarts stacking at the top of the new page, so with grid
            // height 800 and Y 100, te becomes 800 - 100 - 25 - 1 = 674.
            h = 1;
                entry.SetFont(font);
                entry.SetMarginTop(0);
                entry.SetHeight(25);
                entry.SetWidth(spW);
                te = parentGridH - (float)fm.Position.Y - entry.GetHeight().GetValue();
                te = te - (float)h;
        }

        private void SetNextPage(ref int indexUmbruch, ref int currentPageIndex, ref int pagesAll, ref Canvas canvas, ref PdfPage page, ref PdfDocument pdf, ref Document document, ref PageSize pageSize, ref Paragraph entry, ref float parentGridH, ref float parentGridW, ref double h, ref float te, ref PdfFont font, float spW, PDFElementJson fm, bool closePage = false) {


            pdf.AddNewPage();
            indexUmbruch++;
            currentPageIndex++;
            pagesAll++;

            // When closePage is set, a full collection of every generation is forced before the
            // new page is fetched.
            if(closePage)
                GC.Collect(GC.MaxGeneration);

            page = pdf.GetPage(currentPageIndex);
            h = 1;
                // The old Canvas is bound to the previous page, so a new one is built over this
                // page's effective area, and its font is set again.
                canvas = new Canvas(new PdfCanvas(page), document.GetPageEffectiveArea(pageSize));
                canvas.SetFont(font);
                entry.SetFont(font);
                entry.SetMarginTop(0);
                entry.SetHeight(25);
                entry.SetWidth(spW);
                te = parentGridH - (float)fm.Position.Y - entry.GetHeight().GetValue();
                te = te - (float)h;
        }

        /// <summary>
        /// Measures the rendered height by running a layout pass on a renderer attached to the
        /// canvas's renderer, inside an area the size of the default page. As a side effect, it
        /// sets the paragraph's width, fixed position and height, so the caller gets back a
        /// paragraph already sized to its content.
        /// </summary>
        private float GetParagraphHeight(Paragraph paragraph, float width, float onCanvasWidth, int page, float posx, float posy, Canvas canvas, PdfDocument pdf, Document document) {

            float pdfWidth = pdf.GetDefaultPageSize().GetWidth();
            float pdfHeight = pdf.GetDefaultPageSize().GetHeight();

            paragraph.SetWidth(width);
            paragraph.SetFixedPosition(page, posx, posy, onCanvasWidth);
            IRenderer renderer = paragraph.CreateRendererSubTree().SetParent(canvas.GetRenderer());
            LayoutResult pResult = renderer.Layout(new LayoutContext(new LayoutArea(1, new Rectangle(0, 0, pdfWidth, pdfHeight))));
            float final = pResult.GetOccupiedArea().GetBBox().GetHeight();
            paragraph.SetHeight(final);

            return final;
        }

        /// <summary>
        /// Estimates the height as line count times normalheight, so "a\nb\nc" gives 3 × 25 = 75; a
        /// trailing newline counts as an extra line.
        /// </summary>
        private float GetTextHeight(string val, float maxWidth, PdfFont font, float fontsize, float normalheight = 25) {

            int umbruch = val.Split(new char[] { '\n' }).Length;
            float Height = (umbruch * normalheight);
            return Height;
        }

        public byte[] zGetPDFStreamDynFo(List<JObject> DynFoFelder, string file) {
            if(System.IO.File.Exists(file) == false)
                return null;

            // The template is copied to "<name>-new.pdf" and the filled form is written there,
            // since iText cannot write to the file it is reading. The new name is built from the
            // file name without its extension, in the same directory.
            System.IO.File.Copy(file, System.IO.Path.Combine(System.IO.Path.GetDirectoryName(file) ?? "", System.IO.Path.GetFileNameWithoutExtension(file) + "-new.pdf"), true);

            string newFile = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(file) ?? "", System.IO.Path.GetFileNameWithoutExtension(file) + "-new.pdf");
            PdfReader pdfReader = new PdfReader(file);
            PdfWriter pdfWriter = new PdfWriter(newFile);
            PdfDocument pdfDocument = new PdfDocument(pdfReader, pdfWriter);
            // Passing false stops iText from creating a form, so a PDF without AcroForm fields
            // yields null.
            PdfAcroForm pdfAcroForm = PdfAcroForm.GetAcroForm(pdfDocument, false);

            if(pdfAcroForm == null) {
                pdfDocument.Close();
                return null;
            }

            foreach (JObject item in DynFoFelder) {

                // The JSON key "Field" must be present; names with no matching field are skipped.
                PdfFormField formField = pdfAcroForm.GetField(item["Field"].ToString());

                if (formField != null) {

                    // Button fields whose names lack "image" are treated as checkboxes. Only the
                    // exact string "False" maps to "Off", and any other value, including "false",
                    // maps to "Yes".
                    if(formField.GetType().Name == "PdfButtonFormField" && !formField.GetFieldName().ToString().ToLower().Contains("image")) {

                        formField.SetValue(item["Value"].ToString() == "False" ? "Off" : "Yes");
                    }
                    else if(formField.GetType().Name != "PdfButtonFormField") {

                        formField.SetValue(item["Value"].ToString());
                    }
                    else {

                        // Image buttons get an image from the value, and an empty value leaves the
                        // field unchanged.
                        string val = item["Value"].ToString();

                        if(val.Length > 0)
                          ReplaceFirmaLogo(val, formField, pdfDocument);
                    }
                }
            }   

            pdfDocument.Close();
            pdfWriter.Close();
            pdfReader.Close();

            // The file is read only after the document is closed, so the bytes include the
            // finished output.
            MemoryStream memStream = new MemoryStream(File.ReadAllBytes(newFile), true);

            if(File.Exists(newFile))
                File.Delete(newFile);

            // The source template is removed as well, so a second call with the same path returns
            // null.
            if(File.Exists(file))
                File.Delete(file);

            return memStream.ToArray();
        }

    }
}
