// Stand-in for GenCode128 (not served here): Code128Rendering.MakeBarcodeImage, the one member
// zClassPDFExport and 003 call. ZXing.Net encodes the text as Code 128; the bars are drawn
// into a System.Drawing bitmap (which .NET draws on Windows only).
using System.Drawing;

namespace GenCode128
{
    public static class Code128Rendering
    {
        /// <summary>Black bars on white, BarWeight pixels per module, the bars a fifth as high as
        /// the code is wide; with AddQuietZone ten blank modules on either side.</summary>
        public static Image MakeBarcodeImage(string InputData, int BarWeight, bool AddQuietZone)
        {
            bool[] module = new ZXing.OneD.Code128Writer().encode(InputData);
            int rand = AddQuietZone ? 10 : 0;
            int breite = (module.Length + 2 * rand) * BarWeight;
            int hoehe = module.Length * BarWeight / 5;
            Bitmap bild = new Bitmap(breite, hoehe);
            using (Graphics g = Graphics.FromImage(bild))
            {
                g.Clear(Color.White);
                for (int i = 0; i < module.Length; i++)
                {
                    if (module[i])
                        g.FillRectangle(Brushes.Black, (rand + i) * BarWeight, 0, BarWeight, hoehe);
                }
            }
            return bild;
        }
    }
}
