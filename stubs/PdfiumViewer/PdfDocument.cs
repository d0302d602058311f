// Stand-in for PdfiumViewer (not served here): PdfDocument.Load and Render, the members
// zClassPDFExport calls. PDFtoImage (PDFium and SkiaSharp) renders the page; the picture is
// handed back as a System.Drawing image (which .NET makes on Windows only).
using System;
using System.IO;
using PDFtoImage;
using SkiaSharp;

namespace PdfiumViewer
{
    public class PdfDocument : IDisposable
    {
        byte[] pdf;

        PdfDocument(byte[] pdf) { this.pdf = pdf; }

        /// <summary>Reads the whole stream, from its start when it can seek.</summary>
        public static PdfDocument Load(Stream stream)
        {
            if (stream.CanSeek)
                stream.Position = 0;
            MemoryStream kopie = new MemoryStream();
            stream.CopyTo(kopie);
            return new PdfDocument(kopie.ToArray());
        }

        /// <summary>Page (0-based) at the given resolution.</summary>
        public System.Drawing.Image Render(int page, float dpiX, float dpiY, bool forPrinting)
        {
            return Render(page, null, null, dpiX, forPrinting);
        }

        /// <summary>Page (0-based) scaled to width x height pixels.</summary>
        public System.Drawing.Image Render(int page, int width, int height, float dpiX, float dpiY, bool forPrinting)
        {
            return Render(page, width, height, dpiX, forPrinting);
        }

        // Form fields are drawn when the page is rendered for printing.
        System.Drawing.Image Render(int page, int? width, int? height, float dpi, bool forPrinting)
        {
            RenderOptions optionen = new RenderOptions { Dpi = (int)dpi, Width = width, Height = height, WithAnnotations = true, WithFormFill = forPrinting };
            using (SKBitmap bild = Conversion.ToImage(pdf, page, null, optionen))
            using (SKData png = bild.Encode(SKEncodedImageFormat.Png, 100))
            {
                return System.Drawing.Image.FromStream(new MemoryStream(png.ToArray()));
            }
        }

        public void Dispose() { pdf = null; }
    }
}
