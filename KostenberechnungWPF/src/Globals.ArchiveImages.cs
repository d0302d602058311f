using System;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Media.Imaging;
using jalveLor;
using RenbeZa.norviRia;

namespace KostenberechnungWPF
{
    /// <summary>
    /// Bilder, Pläne und Dokumente des Archivs.
    /// </summary>
    public static partial class Globals
    {
        #region Archiv

        /// <summary>
        /// Archivzugang des angemeldeten Benutzers (004).
        /// </summary>
        private static zClassJALVELOR Archiv()
        {
            return new zClassJALVELOR(DatabaseHandler.sqlClass, DatabaseHandler.ActualUser.login, DatabaseHandler.ActualUser.md5);
        }

        /// <summary>
        /// Abruf-URL eines Dokuments; baut 004 für den angemeldeten Benutzer.
        /// </summary>
        private static string fktGetURL(RenbeZa.norviRia.zClassDbsSQL zInsSQL, string DokID, string elo, string name, string typ, string wwwUrl, int perso)
        {
            return new zClassJALVELOR(zInsSQL, DatabaseHandler.ActualUser.login, DatabaseHandler.ActualUser.md5).zFktGetDocumentCheckout(DokID);
        }

        /// <summary>
        /// Prüft eine geladene Datei auf eine Fehlermeldung des Archivdienstes (004).
        /// </summary>
        private static bool fktGetHttpStringResult(string file)
        {
            return Archiv().zFktGetHttpStringResult(file);
        }

        /// <summary>
        /// Das Kennwort des Archivs ist mit 004s zFktEncryptString verschlüsselt gespeichert; 004 entschlüsselt es.
        /// </summary>
        public static string zFktDecryptString(string text)
        {
            return Archiv().zFktDecryptString(text);
        }

        /// <summary>
        /// Verschlüsselt Profile und Rechnungen (Base64) mit den Werten der Verbindungsdatei
        /// (zClassDbsSecValues, gesetzt in DatabaseHandler.SetupDatabase), abgeleitet wie in 002.
        /// </summary>
        public static string EncryptString(string text)
        {
            byte[] plainTextBytes = System.Text.Encoding.UTF8.GetBytes(text);
            return Convert.ToBase64String(ProfilSchluessel(true).TransformFinalBlock(plainTextBytes, 0, plainTextBytes.Length));
        }

        public static string DecryptStringFromBytes(string text)
        {
            byte[] cipherTextBytes = Convert.FromBase64String(text);
            return System.Text.Encoding.UTF8.GetString(ProfilSchluessel(false).TransformFinalBlock(cipherTextBytes, 0, cipherTextBytes.Length));
        }

        private static System.Security.Cryptography.ICryptoTransform ProfilSchluessel(bool verschluesseln)
        {
            System.Security.Cryptography.PasswordDeriveBytes password = new System.Security.Cryptography.PasswordDeriveBytes(zClassDbsSecValues.passPhrase, System.Text.Encoding.ASCII.GetBytes(zClassDbsSecValues.saltValue), zClassDbsSecValues.hashAlgorithm, zClassDbsSecValues.passwordIterations);
            byte[] keyBytes = password.GetBytes(zClassDbsSecValues.keySize / 8);
            byte[] initVectorBytes = System.Text.Encoding.ASCII.GetBytes(zClassDbsSecValues.initVector);
            System.Security.Cryptography.RijndaelManaged symmetricKey = new System.Security.Cryptography.RijndaelManaged();
            symmetricKey.Mode = System.Security.Cryptography.CipherMode.CBC;
            return verschluesseln ? symmetricKey.CreateEncryptor(keyBytes, initVectorBytes) : symmetricKey.CreateDecryptor(keyBytes, initVectorBytes);
        }

        /// <summary>
        /// Lädt die aktuelle Version des Plans eines Containers in den Temp-Ordner; "" wenn es keinen gibt.
        /// </summary>
        public static string DownloadPDFPlan(string dvcon)
        {
            DataTable dt = DatabaseHandler.SqlWithParams("SELECT ID_DvDok from tblDvDok WHERE DvCon_ID = @p0 and MaxVersion = 1", dvcon);
            if (dt.Rows.Count == 0) return "";
            return DocumentCheckout(DatabaseHandler.ActualUser.persoid, DatabaseHandler.sqlClass, dt.Rows[0]["ID_DvDok"].ToString(), Path.GetTempPath());
        }

        /// <summary>
        /// Bild eines Dokuments als Base64; mit thumb das Vorschaubild aus tblThumb, wenn es eines gibt.
        /// </summary>
        public static string DownloadImage(string dvdok, string perso, string aufgw, bool thumb)
        {
            if (thumb)
            {
                DataTable dt = DatabaseHandler.SqlWithParams("SELECT Base64 from tblThumb WHERE DvDok_ID = @p0", dvdok);
                if (dt.Rows.Count > 0 && dt.Rows[0]["Base64"].ToString().Length > 0)
                {
                    return dt.Rows[0]["Base64"].ToString();
                }
            }
            string file = DocumentCheckout(int.Parse(perso), DatabaseHandler.sqlClass, dvdok, Path.GetTempPath());
            return Convert.ToBase64String(File.ReadAllBytes(file));
        }

        public static void DownloadImage(string dvdok, string perso, BilderSerializable bild, string aufgw, bool thumb)
        {
            bild.B64 = DownloadImage(dvdok, perso, aufgw, thumb);
            using (Image img = Image.FromStream(new MemoryStream(Convert.FromBase64String(bild.B64))))
            {
                bild.isVertical = img.Height > img.Width;
            }
        }

        /// <summary>
        /// Bild eines Dokuments in voller Größe; bei einem Fehler bleibt B64 null.
        /// </summary>
        public static void DownloadImageDirect(string dvdok, string perso, BilderSerializable bild, string aufgw)
        {
            try
            {
                DownloadImage(dvdok, perso, bild, aufgw, false);
            }
            catch (Exception ex)
            {
                WriteToLog(ex, "DownloadImageDirect");
            }
        }

        /// <summary>
        /// Legt das Vorschaubild (höchstens 400 Pixel) eines hochgeladenen Bildes oder Videos in tblThumb ab.
        /// </summary>
        public static void UploadImageThumb(string file, string aufgw, string dvdok, bool video = false)
        {
            byte[] data;
            if (video)
            {
                JpegBitmapEncoder encoder = new JpegBitmapEncoder();
                encoder.Frames.Add(BitmapFrame.Create(GenerateThumbnails(file, 1, new Size(400, 300))));
                MemoryStream ms = new MemoryStream();
                encoder.Save(ms);
                data = ms.ToArray();
            }
            else
            {
                data = ResizeImage2(File.ReadAllBytes(file), 400);
            }
            int width, height;
            using (Image img = Image.FromStream(new MemoryStream(data)))
            {
                width = img.Width;
                height = img.Height;
            }
            DatabaseHandler.SqlWithParams("INSERT INTO tblThumb (ID_Thumb, Base64, Width, Height, DvDok_ID) VALUES (NEWID(), @p0, @p1, @p2, @p3)", Convert.ToBase64String(data), width, height, dvdok);
        }

        #endregion

        #region Bilder

        public static BitmapImage ToImage(byte[] data)
        {
            BitmapImage image = new BitmapImage();
            image.BeginInit();
            image.CacheOption = BitmapCacheOption.OnLoad;
            image.StreamSource = new MemoryStream(data);
            image.EndInit();
            return image;
        }

        /// <summary>
        /// Sinnbild aus Icons/&lt;name&gt;.png, z. B. "poi" für einen verorteten Punkt.
        /// </summary>
        public static BitmapImage GetIconFromStreamSource(string name)
        {
            using (Stream s = System.Windows.Application.GetResourceStream(new Uri("pack://application:,,,/Icons/" + name + ".png")).Stream)
            {
                MemoryStream ms = new MemoryStream();
                s.CopyTo(ms);
                return ToImage(ms.ToArray());
            }
        }

        /// <summary>
        /// Verkleinert ein Bild so, dass die längere Seite höchstens maxSize Pixel hat (JPEG).
        /// </summary>
        public static byte[] ResizeImage2(byte[] data, int maxSize)
        {
            using (Image img = Image.FromStream(new MemoryStream(data)))
            {
                double f = Math.Min(1.0, (double)maxSize / Math.Max(img.Width, img.Height));
                using (Bitmap bmp = new Bitmap(img, Math.Max(1, (int)(img.Width * f)), Math.Max(1, (int)(img.Height * f))))
                {
                    MemoryStream ms = new MemoryStream();
                    bmp.Save(ms, ImageFormat.Jpeg);
                    return ms.ToArray();
                }
            }
        }

        public static byte[] FixedSize(byte[] data, int size)
        {
            return ResizeImage2(data, size);
        }

        /// <summary>
        /// Vorschaubild eines Videos aus seiner Mitte.
        /// </summary>
        public static BitmapImage GetThumbnail(string file, string name, Size size)
        {
            return GenerateThumbnails(file, 1, size);
        }

        public static Image CropImage(Image img, Rectangle crop)
        {
            Bitmap bmp = new Bitmap(img);
            return bmp.Clone(Rectangle.Intersect(crop, new Rectangle(0, 0, bmp.Width, bmp.Height)), bmp.PixelFormat);
        }

        public static Image DrawRectOnImage(Image img, int x1, int y1, int x2, int y2, int width)
        {
            Bitmap bmp = new Bitmap(img);
            using (Graphics g = Graphics.FromImage(bmp))
            using (Pen pen = new Pen(Color.Red, width))
            {
                g.DrawRectangle(pen, Math.Min(x1, x2), Math.Min(y1, y2), Math.Abs(x2 - x1), Math.Abs(y2 - y1));
            }
            return bmp;
        }

        public static Image DrawIconOnImage(Image img, string icon, int x, int y, int size)
        {
            Bitmap bmp = new Bitmap(img);
            using (Stream s = System.Windows.Application.GetResourceStream(new Uri("pack://application:,,,/Icons/" + icon + ".png")).Stream)
            using (Image ico = Image.FromStream(s))
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                g.DrawImage(ico, x, y, size, size);
            }
            return bmp;
        }

        /// <summary>
        /// Zeichnet die Verortung eines Tickets auf das Bild eines Plans: "RE" als Rechteck, sonst das
        /// Sinnbild in der Mitte. rect ist in Koordinaten des Plans (oriSize), das Bild kann kleiner sein.
        /// </summary>
        public static Image DrawOverlayOnPlanImg(Image img, string typ, System.Windows.Rect rect, System.Windows.Point oriSize, int size = 120)
        {
            double f = oriSize.X > 0 ? img.Width / oriSize.X : 1;
            int x1 = (int)(rect.X * f), y1 = (int)(rect.Y * f), x2 = (int)(rect.Width * f), y2 = (int)(rect.Height * f);
            if (typ == "RE")
            {
                return DrawRectOnImage(img, x1, y1, x2, y2, 6);
            }
            return DrawIconOnImage(img, "poi", x1 + (x2 - x1) / 2 - size / 2, y1 + (y2 - y1) / 2 - size / 2, size);
        }

        #endregion
    }
}
