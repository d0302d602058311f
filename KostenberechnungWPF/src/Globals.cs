/*
 * Holds shared helpers for the partial Globals class: video thumbnails, video rescaling through an
 * external ffmpeg.exe, uploads of files into a document archive with matching database rows,
 * hashing and random codes, small string helpers, mail sending and a non-blocking wait on the WPF
 * dispatcher. ffmpeg reports progress on its error stream, which P_ErrorDataReceived parses into
 * the shared currentConverterFile object and forwards to LoadingScreen. UploadImage first sends
 * the file to an archive web service and writes database rows only after the service answers with
 * a storage path. The barcode generators loop until a DatabaseHandler check accepts a code.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Net.Mail;
using System.Net.NetworkInformation;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Windows.Controls;
using System.Windows;
using System.Data;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using System.Linq;
using System.Windows.Forms;
using System.Diagnostics.Eventing.Reader;
using System.Windows.Interop;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Windows.Threading;
using System.Windows.Media;
using ExcelDataReader;
using System.Windows.Media.TextFormatting;
using static KostenberechnungWPF.Properties.Settings;
using System.Runtime.InteropServices;

namespace KostenberechnungWPF
{
    public static partial class Globals
    {
        /// <summary>
        /// Serializes thumbnail generation so that only one MediaPlayer is opened and rendered at a
        /// time; it works together with the shared running flag.
        /// </summary>
        private static readonly object thumbnailLock = new object();

        /// <summary>
        /// Erstellt ein Tumbnail von einem Video
        /// </summary>
        /// <param name="mediaFile">Videodatei</param>
        /// <param name="amount">Teiler für die Position des Bildes im Video</param>
        /// <param name="imagesize">Ausgabegröße der Bilder</param>
        /// <returns>Gibt ein BitmapImage zurück</returns>
        public static BitmapImage GenerateThumbnails(string mediaFile, int amount, System.Drawing.Size? imagesize)
        {
            // The lock blocks other callers, and the running loop below also waits while the flag
            // is still set from elsewhere, sleeping a random 1 to 99 ms per round.
            lock (thumbnailLock)
            {
            if (running)
            {
                while (running)
                {
                    System.Threading.Thread.Sleep(new Random((int)DateTime.Now.Ticks).Next(1, 100));
                }
            }
            // The flag is reset on the early null return, after encoding, and again in the finally
            // block, so it is cleared even when an exception occurs.
            running = true;
            try
            {
            // With no size given the thumbnail is 120x80 pixels and the video is stretched to fit
            // it, whatever its aspect ratio.
            System.Drawing.Size size = imagesize ?? new System.Drawing.Size(120, 80);

            Duration d;

            // Muted, with scrubbing enabled, so a paused player still shows the frame at a newly
            // set Position.
            MediaPlayer mediaPlayer = new MediaPlayer { Volume = 0, ScrubbingEnabled = true };
            mediaPlayer.Open(new Uri(mediaFile));
            mediaPlayer.Pause();

            // Polls for the duration at most 6 times every 500 ms, so about 3 seconds in total;
            // each failed poll writes a log line and a console line.
            int i = 6;
            while (i > 0)
            {
                System.Threading.Thread.Sleep(500);
                if (!mediaPlayer.NaturalDuration.HasTimeSpan)
                {
                    WriteToLog("CPU ausgelastet, Thumbnail Generation für MP4 braucht mehr Zeit!");

                    System.Console.WriteLine("CPU ausgelastet, Thumbnail Generation für MP4 braucht mehr Zeit!");
                    i--;
                }
                else
                {
                    i = 0;
                    break;
                }
            }




            d = mediaPlayer.NaturalDuration;
            // Null is returned when the player never reported a duration, for example when the
            // file cannot be opened in time.
            if (!d.HasTimeSpan)
            {
                running = false;
                return null;
            }

            // Takes the point amount/(amount+1) through the video: for a 60 s video and amount 2
            // this is 60000 / 3 * 2 = 40000 ms. Amount 0 gives position 0.
            TimeSpan timeSpan = TimeSpan.FromMilliseconds(d.TimeSpan.TotalMilliseconds / (amount + 1) * amount);
            mediaPlayer.Position = timeSpan;

            // Playing for 400 ms and then pausing lets the player decode a frame at the new
            // position before it is drawn.
            mediaPlayer.Play();
            System.Threading.Thread.Sleep(400);
            mediaPlayer.Pause();

            // Draws the current video frame into a 96 dpi Pbgra32 bitmap of the target size and
            // then freezes it, so it can be encoded.
            var rtb = new System.Windows.Media.Imaging.RenderTargetBitmap(size.Width, size.Height, 96, 96, System.Windows.Media.PixelFormats.Pbgra32);
            var drawingVisual = new System.Windows.Media.DrawingVisual();
            using (var drawingContext = drawingVisual.RenderOpen())
            {
                drawingContext.DrawVideo(mediaPlayer, new Rect(0, 0, size.Width, size.Height));
            }
            rtb.Render(drawingVisual);

            BitmapFrame frame = BitmapFrame.Create(rtb).GetCurrentValueAsFrozen() as BitmapFrame;

            // Encodes the frame as JPEG into memory; ToImage turns those bytes into the returned
            // BitmapImage.
            JpegBitmapEncoder encoder = new JpegBitmapEncoder();
            encoder.Frames.Add(frame);
            MemoryStream stream = new MemoryStream();
            encoder.Save(stream);
            stream.Seek(0, System.IO.SeekOrigin.Begin);
            // The player is closed and references are dropped before GC.Collect, releasing the
            // media resources before the next call.
            mediaPlayer.Close();

            mediaPlayer = null;
            rtb = null;
            drawingVisual = null;
            frame = null;


            running = false;
            GC.Collect();
            return ToImage(stream.ToArray());
            }
            finally
            {
                running = false;
            }
            }
        }

        /// <summary>
        /// Rescales an MP4 to 1920 pixels wide with ffmpeg, keeping the aspect ratio (-1 for the
        /// height). It returns false only for files already ending in "-skaliert.MP4"; otherwise it
        /// returns true whatever ffmpeg's exit status is.
        /// </summary>
        public static bool VideoKomprimierung(string filed)
        {
            // This check is case-sensitive, so a file ending in "-skaliert.mp4" is compressed
            // again.
            if (filed.EndsWith("-skaliert.MP4"))
            {
                return false;
            }

            int pid = 0;
            using (Process p = new Process())
            {
                //We set the name for the process, choose if we want to redirect output messages,
                //if we want to create a window in that process, the program with arguments
                // and at the end we register and event handler to get input for progressbar (if wanted)
                //As well as stating the proces
                p.StartInfo.FileName = AppDomain.CurrentDomain.BaseDirectory + "/ffmpeg.exe";
                // The output name replaces only a trailing ".mp4", in any case: "a.Mp4" becomes
                // "a-skaliert.MP4". A file without that suffix would get the same name as the
                // input.
                p.StartInfo.Arguments = "-i \"" + filed + "\" -filter:v scale=1920:-1 \"" + Regex.Replace(filed, @"\.mp4$", "-skaliert.MP4", RegexOptions.IgnoreCase) + "\"";
                p.StartInfo.RedirectStandardError = true;
                p.StartInfo.RedirectStandardOutput = true;
                p.StartInfo.UseShellExecute = false;
                // ffmpeg writes its duration and progress lines to stderr; BeginErrorReadLine must
                // follow Start so that these lines reach P_ErrorDataReceived.
                p.ErrorDataReceived += P_ErrorDataReceived;
                p.Start();
                //Update the Process id for monitoring later
                pid = p.Id;
                p.BeginErrorReadLine();
                p.BeginOutputReadLine();
                // Waits for ffmpeg to end; the loop below polls by process id a second time and
                // leaves when GetProcessById throws for a process that no longer exists.
                p.WaitForExit();
            }

            //We use this code to monitor and wait for the process to quit
            while (true)
            {
                try
                {
                    var p = Process.GetProcessById(pid);
                    if (p == null)
                    {
                        break;
                    }


                    if (p.HasExited)
                    {
                        break;
                    }

                    System.Threading.Thread.Sleep(100);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                    break;
                }
            }
            return true;
        }

        /// <summary>
        /// Videos mit FFmpeg komprimieren ergebnis in der X264 Bibliothek
        /// </summary>
        /// <param name="filed">Zu komprimierende Datei</param>
        /// <returns></returns>
        public static bool VideoKomprimierungV2(string filed)
        {
            // Like VideoKomprimierung, but it also uses the "faster" preset, 20 frames per second
            // and copies the audio stream unchanged.
            if (filed.EndsWith("-skaliert.MP4"))
            {
                return false;
            }
            int pid = 0;
            DateTime s = DateTime.Now;
            using (Process p = new Process())
            {
                //We set the name for the process, choose if we want to redirect output messages,
                //if we want to create a window in that process, the program with arguments
                // and at the end we register and event handler to get input for progressbar (if wanted)
                //As well as stating the proces
                p.StartInfo.FileName = AppDomain.CurrentDomain.BaseDirectory + "/ffmpeg.exe";
                // The output name comes from uppercasing the whole input path and replacing every
                // ".MP4", so "C:\v\clip.mp4" becomes "C:\V\CLIP-skaliert.MP4".
                p.StartInfo.Arguments = "-i  \"" + filed + "\" -preset faster -filter:v scale=1920:-1 -r 20 -c:a copy \"" + filed.ToUpper().Replace(".MP4", "-skaliert.MP4") + "\"";
                p.StartInfo.RedirectStandardError = true;
                p.StartInfo.RedirectStandardOutput = true;
                p.StartInfo.UseShellExecute = false;
                // Unlike the first version, no console window is opened for ffmpeg.
                p.StartInfo.CreateNoWindow = true;
                p.ErrorDataReceived += P_ErrorDataReceived;
                p.Start();
                //Update the Process id for monitoring later
                pid = p.Id;
                p.BeginErrorReadLine();
                p.BeginOutputReadLine();
                p.WaitForExit();
            }

            //We use this code to monitor and wait for the process to quit
            while (true)
            {
                try
                {
                    var p = Process.GetProcessById(pid);
                    if (p == null)
                    {
                        break;
                    }

                    if (p.HasExited)
                    {
                        break;
                    }

                    System.Threading.Thread.Sleep(100);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                    break;
                }
            }
            // Writes the total wall-clock seconds of the compression, including the polling loop,
            // to the console.
            System.Console.WriteLine($"RatedTime: {(DateTime.Now - s).TotalSeconds}");
            return true;
        }

        /// <summary>
        /// Wird bei jeder Ausgabe von FFMPEG auf dem Fehlerkanal ausgelöst und übergibt globals.CurrentconverterFile den Fortschritt des laufenden Prozesses
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void P_ErrorDataReceived(object sender, DataReceivedEventArgs e)
        {
            // Each stderr line is parsed on a thread-pool thread. Any parse error is logged and
            // ignored, so one malformed line does not stop the conversion.
            try
            {
                //cision=auto size=1280x720 fps=37 q=18.0 size=  145920kB time=00:26:00.00 bitrate=765.8kbits/s speed=13.2x  
                if (e.Data == null) return;
                string data = e.Data.ToLower();

                // A header line such as "Duration: 00:26:14.10, start: ..." sets the total; the
                // text before the first comma, without "duration:", is "00:26:14.10".
                if (data.Contains("duration:"))
                {
                    //Duration: 00:26:14.10, start: 0.000000, bitrate: 1249 kb/s
                    var dur = StringDurationToDouble(e.Data.ToLower().Split(',')[0].Trim().Replace("duration:", "").Trim());
                    currentConverterFile.max = dur;

                }

                // In a progress line such as "frame= 10 fps=37 q=18.0 size= 145920kB
                // time=00:26:00.00 bitrate=..." the sixth part after splitting at '=' is
                // "00:26:00.00 bitrate", and its first word is the time.
                if (data.Contains("frame=") && data.Contains("fps=") && data.Contains("time="))
                {
                    //cision=auto size=1280x720 fps=37 q=18.0 size=  145920kB time=00:26:00.00 bitrate=765.8kbits/s speed=13.2x  
                    var time = StringDurationToDouble(data.Split('=')[5].Trim().Split(' ')[0].Trim());
                    currentConverterFile.current = time;
                }
                // The loading screen is updated only after both the total and a progress time are
                // known; values are cut to whole seconds.
                if (currentConverterFile.max > 0 && currentConverterFile.current > 0)
                {
                    LoadingScreen(true, (int)currentConverterFile.current, (int)currentConverterFile.max, "Komprimiere Datei", 0, 0);
                }

            }
            catch (Exception ex)
            {
                WriteToLog(ex.Message);
            }

        }

        /// <summary>
        /// Konvertiert einen String im Stil von "HH:mm:ss.ff" in Sekunden als double
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public static double StringDurationToDouble(string input)
        {
            //umwandeln von duration: 00:26:14.10, start: 0.000000, bitrate: 1249 kb/s

            double devider = 0;
            // Expects at least three ':' parts; fewer parts or non-numeric text throws.
            // double.Parse uses the current culture.
            string[] parts = input.Split(':');
            devider += double.Parse(parts[0]) * 3600;
            devider += double.Parse(parts[1]) * 60;
            // Any fractional part adds one whole second: "00:26:14.10" gives 0*3600 + 26*60 + 14 +
            // 1 = 1575, and "00:00:05" gives 5.
            if (parts[2].Contains("."))
            {
                devider += double.Parse(parts[2].Split('.')[0]);
                devider++;
            }
            else
            {
                devider += double.Parse(parts[2].Split('.')[0]);
            }
            return devider;
        }

        /// <summary>
        /// Uploads a file for the trade entry aufgw into the archive and records it in the
        /// database; it returns false for a non-numeric aufgw, an unusable service answer or a
        /// reported error. folder defaults to "16610".
        /// </summary>
        public static bool UploadImage(string file, string aufgw, string begh = "", string mngel = "", bool picture = true, string folder = "16610")
        {
            long aufgwNummer;
            // The numeric check also keeps aufgw safe for the SQL below, where it is often placed
            // without quotes.
            if (aufgw.Length < 1 || !long.TryParse(aufgw, out aufgwNummer)) return false;

            FileInfo fi = new FileInfo(@file);
            float width = float.NaN;
            float height = float.NaN;
            // Only pictures are opened to read their pixel size; otherwise width and height stay
            // NaN and are written to the database as NULL later.
            if (picture)
            {
                System.Drawing.Image o = System.Drawing.Image.FromStream(new MemoryStream(File.ReadAllBytes(@file)));
                width = o.Width;
                height = o.Height;
            }

            long fileSize = fi.Length;

            Guid newGuid = Guid.NewGuid();
            Guid keyGuid = Guid.NewGuid();
            Guid begGuid = Guid.NewGuid();

            string md5 = "";
            string path = "";

            // The stored name is the file name without extension plus its creation time, for
            // example "img-05-03-2021-14-30-00" for "img.jpg".
            string name = fi.Name.Replace(fi.Extension, "") + "-" + fi.CreationTime.ToString("dd-MM-yyyy-HH-mm-ss");


            string queryArchivpfad = @"  SELECT tblEloAr.* from tblEloAr 
              left join tblProje on ID_EloAr = EloAr_ID
              left join tblAuftr on ID_Proje = Proje_ID
              left join tblAuftrGwerk on ID_Auftr = Auftr_ID
              where tblAuftrGwerk.ID_AufGw = '" + aufgw + "'";

            // Finds the archive row of the project that owns this trade entry; Rows[0] throws when
            // no such row exists.
            var ArchivpfadZeile = DatabaseHandler.sqlClass.zFktGetDataFromSQL(queryArchivpfad).Rows[0];

            string dtyp = new FileInfo(@file).Extension.ToString().ToUpper();
            if (dtyp.StartsWith(".")) dtyp = dtyp.Replace(".", "");

            // Pictures get code PD-D-12 and MP4 or AVI videos PK-D-01; the code is stored in
            // tblDvCon.KenZi_ID.
            string kz = "PD-D-12";
            if (dtyp == "MP4" || dtyp == "AVI") kz = "PK-D-01";

            // Builds a UNC path of the form \\Server\Rootpfad from the archive row.
            string full = @"" + System.IO.Path.DirectorySeparatorChar + System.IO.Path.DirectorySeparatorChar + ArchivpfadZeile["Server"].ToString() + System.IO.Path.DirectorySeparatorChar + ArchivpfadZeile["Rootpfad"].ToString();
            // The whole file is sent as Base64 in the form field "File", so it is held in memory
            // about 1.33 times its size.
            string f = System.Convert.ToBase64String(File.ReadAllBytes(@file));
            string fie = ArchivpfadZeile["UrlDvWebSrv"] != null ? ArchivpfadZeile["UrlDvWebSrv"].ToString() : "";




            // The current SQL Server name and database name are sent as "Server\Database", telling
            // the archive service which database to use.
            string getSrv = "select @@SERVERNAME";
            string getSRV = DatabaseHandler.sqlClass.zFktGetDataFromSQL(getSrv).Rows[0][0].ToString();

            string getDB = "select db_name()";
            string getDB2 = DatabaseHandler.sqlClass.zFktGetDataFromSQL(getDB).Rows[0][0].ToString();

            string res = "";
            using (WebClient client = new WebClient())
            {
                NameValueCollection nameValueCollection = new NameValueCollection
                    {
                        { "Archiv", full },
                        {"DVUser" , ArchivpfadZeile["WinUser"].ToString()},
                        {"DVPwd", zFktDecryptString(ArchivpfadZeile["WinPwd"].ToString())},
                        {"User", DatabaseHandler.ActualUser.login},
                        {"Pwd", DatabaseHandler.ActualUser.md5},
                        {"Domain" , ArchivpfadZeile["Domain"].ToString()},
                        { "TZ", System.IO.Path.DirectorySeparatorChar.ToString() },
                        {"ID", keyGuid.ToString() },
                        {"File", f},
                        {"DB", getSRV + "\\" + getDB2 }
                    };
                // Posts the form fields to "UploadData" under the service base URL stored in
                // UrlDvWebSrv.
                var result = Encoding.UTF8.GetString(client.UploadValues(fie + "UploadData", nameValueCollection));
                // Any occurrence of "error" in the raw answer aborts with an exception before any
                // database row is written.
                if (result.Contains("error"))
                {
                    throw new Exception("Die Datei konnte nicht ins Archiv geschrieben werden");
                }
                res = result;

            }
            // An answer counts as a storage path when it contains a slash or a backslash; any
            // other answer returns false at the end.
            if (res.Length > 0 && res.Contains("/") || res.Contains(@"\"))
            {

                // The hash has the hyphenated uppercase format of zFktGetMD5, not the plain
                // lowercase one of zFktGetMD5Password.
                md5 = zFktGetMD5(fi.FullName);

                //Pfad auf dem Server aus der Antwort des Archivdienstes
                path = res;
                // The answer is an XML-wrapped string; removing the declaration and the string
                // element leaves the bare path.
                path = path.Replace("<?xml version=\"1.0\" encoding=\"utf-8\"?>\r\n", "");

                path = path.Replace("<string xmlns=\"http://vendor.example/\">", "");
                path = path.Replace("</string>", "");

                if (path.ToLower().Contains("error"))
                {
                    System.Windows.MessageBox.Show("Die Datei konnte nicht hochgeladen werden: " + path, "Fehler im Upload");
                    return false;
                }

                //Kennziffer anlegen wenn diese in der Auftragsangebunoden noch nicht vorhanden ist
                var result = DatabaseHandler.sqlClass.zFktGetDataFromSQL($@"SELECT*
                  FROM [tblKenZi]
                  left join tblKenZiAufGw on ID_KenZi = KenZi_ID
                  where AufGw_ID = '{aufgw}' and ID_KenZi = '{"PD-D-12"}'", 10);
                // Links both code numbers, PD-D-12 and PK-D-01, to the trade entry when they are
                // missing, whether the file is a picture or a video.
                if (result.Rows.Count < 1)
                {
                    //Kennziffer für Drohne!
                    string insert3 = @"INSERT INTO [tblKenZiAufGw] (KenZi_ID,AufGw_ID,AlternativName) VALUES ('PD-D-12','" + aufgw + "','Drohnen-Bilder')";
                    DatabaseHandler.sqlClass.zFktSetData(insert3);
                }
                result = DatabaseHandler.sqlClass.zFktGetDataFromSQL($@"SELECT*
                  FROM [tblKenZi]
                  left join tblKenZiAufGw on ID_KenZi = KenZi_ID
                  where AufGw_ID = '{aufgw}' and ID_KenZi = '{"PK-D-01"}'", 10);
                if (result.Rows.Count < 1)
                {

                    string insert3 = @"INSERT INTO [tblKenZiAufGw] (KenZi_ID,AufGw_ID,AlternativName) VALUES ('PK-D-01','" + aufgw + "','Projektkennziffer Datei')";
                    DatabaseHandler.sqlClass.zFktSetData(insert3);
                }

                // The container row uses newGuid, and the document row uses keyGuid, the ID that
                // was sent to the archive service. Zusatztext holds "TYPE,keyGuid;", and Bemerkung
                // holds the creation date plus a suffix.
                string insert = "insert into tblDvCon(ID_DvCon,Bezeichnung,Revision,AufGw_ID,EloAr_ID,Zusatztext,AktivCont,Perso_ID,Datum,KenZi_ID,Bemerkung) values ('"
                    + newGuid.ToString() + "','" + EscapeSqlText(name) + "','00'," + aufgw + ",(select top 1 EloAr_ID from tblProje join tblAuftr on Proje_ID = ID_Proje join tblAuftrGwerk on ID_Auftr = Auftr_ID where ID_AufGw = " + aufgw + "),'" + EscapeSqlText(dtyp) + "," + keyGuid + ";',1," + DatabaseHandler.ActualUser.persoid + ",'" + System.DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss") + "','" + kz + "','" + fi.CreationTime.ToString("yyyy_MM_dd") + "_Drohnenaufnahme')";

                // Inserts the document row, with path, MD5, size and pixel size, together with a
                // tblDatei row for the same container in one batch.
                string insert2 = "insert into tblDvDok(ID_DvDok,DvCon_ID,AufGw_ID,DcTyp_ID,Einstelldatum,Scanr_ID,Perso_ID,Pfad,Dateiname,MD5,MaxVersion,DatumErstell,FileSize,Width,Height, Firma_ID_Erstell, PersonErstell)" +
                    " values ('" + keyGuid.ToString() + "','" + newGuid.ToString() + "'," + aufgw
                    + ",(select ID_DcTyp from tblDcTyp where Typ = '" + EscapeSqlText(dtyp) + "'),'" + System.DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss") + "',140000028," + DatabaseHandler.ActualUser.persoid + ",'" + EscapeSqlText(path) + "','" + EscapeSqlText(name) + "','" + md5 + "',1,'" + System.DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss") + "'," + fileSize.ToString() + ",'" + width + "','" + height + "', "
                    + " '" + DatabaseHandler.ActualUser.idfirma + "', '" + EscapeSqlText(DatabaseHandler.ActualUser.name) + ", " + EscapeSqlText(DatabaseHandler.ActualUser.nachname) + "');" +
                    @"insert into tblDatei(ID_Datei,AufGw_ID,WeSta_ID_Datei,DvCon_ID) values (NEWID()," + aufgw + ",NULL,'" + newGuid.ToString() + "')";


                // Puts the container in the given folder and assigns the document type whose Nr is
                // 'AF' for this trade entry.
                string insert4 = "Insert into tblDvConFoldr (DvCon_ID,Foldr_ID) VALUES ('" + newGuid.ToString() + "','" + EscapeSqlText(folder) + "'); " +
                "Insert into tblDvConDcArt (DcArt_ID, DvCon_ID) VALUES ((SELECT [ID_DcArt] \r\n                          FROM [tblDcArt]\r\n                          where AufGw_ID = '" + aufgw + "' and Nr like 'AF'),'" + newGuid.ToString() + "'); ";


                // The follow-up inserts run only when the container row was written; the method
                // returns true even when it was not.
                if (DatabaseHandler.sqlClass.zFktSetData(insert) > 0)
                {
                    // float.NaN prints as "NaN", so the quoted 'NaN' values for width and height
                    // become SQL NULL here.
                    if (dtyp == "MP4" || !picture)
                    {
                        insert2 = insert2.Replace("'NaN'", "NULL");
                    }
                    DatabaseHandler.sqlClass.zFktSetData(insert2);
                    DatabaseHandler.sqlClass.zFktSetData(insert4);
                    // The last argument tells UploadImageThumb that the file is a video (MP4 or
                    // AVI).
                    if (dtyp != "MP4" && dtyp != "AVI")
                    {
                        UploadImageThumb(@file, aufgw, keyGuid.ToString());
                    }
                    else
                    {
                        UploadImageThumb(@file, aufgw, keyGuid.ToString(), true);
                    }

                    // Links to begh and mngel are stored only for values longer than one
                    // character, and a mngel link only when a begh link was stored as well.
                    if (begh.Length > 1)
                    {
                        var query = "Insert into tblDvConBeghg (ID_DcBeg,DvCon_ID,Beghg_ID) VALUES ('" + begGuid.ToString() + "','" + newGuid.ToString() + "','" + EscapeSqlText(begh) + "');";
                        DatabaseHandler.sqlClass.zFktSetData(query);
                        if (mngel.Length > 1)
                        {
                            var query2 = "Insert into tblDvConMngel (DvCon_ID,Mngel_ID) VALUES ('" + newGuid.ToString() + "','" + EscapeSqlText(mngel) + "');";
                            DatabaseHandler.sqlClass.zFktSetData(query2);
                        }

                    }

                }
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns the MD5 of the file content as 16 uppercase hex pairs joined by hyphens, 47
        /// characters in all; a missing or locked file throws.
        /// </summary>
        public static string zFktGetMD5(string pfad)
        {
            try
            {
                FileStream file = File.OpenRead(pfad);

                MD5CryptoServiceProvider md5Hasher = new MD5CryptoServiceProvider();
                byte[] data = md5Hasher.ComputeHash(file);

                file.Close();
                file.Dispose();

                return BitConverter.ToString(data);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Builds a 20-character password; each character is picked with a cryptographic random
        /// number taken modulo the size of the character set.
        /// </summary>
        public static string zFktGetRandomPassword()
        {
            const string passwordChars = "!$%&()-+=?{[]}0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz";
            StringBuilder builder = new StringBuilder();
            using (RandomNumberGenerator random = RandomNumberGenerator.Create())
            {
                byte[] buffer = new byte[4];
                for (int i = 0; i < 20; i++)
                {
                    random.GetBytes(buffer);
                    int index = (int)(BitConverter.ToUInt32(buffer, 0) % (uint)(passwordChars.Length - 1));
                    builder.Append(passwordChars[index]);
                }
            }
            return builder.ToString();
        }
        /// <summary>
        /// Hashes the text in the system default encoding and returns 32 lowercase hex digits
        /// without separators; non-ASCII text can hash differently on machines with other code
        /// pages.
        /// </summary>
        public static string zFktGetMD5Password(string pfad)
        {
            try
            {
                byte[] data = MD5.Create().ComputeHash(Encoding.Default.GetBytes(pfad));

                StringBuilder sBuilder = new StringBuilder();

                for (int i = 0; i < data.Length; i++)
                {
                    sBuilder.Append(data[i].ToString("x2"));
                }

                return sBuilder.ToString();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Maps a zero-based index to an Excel column letter, 0 to "A" and 19 to "T"; larger values
        /// return null and negative ones throw.
        /// </summary>
        public static string GetExcelColByInt(int inde)
        {
            List<string> listAlpha = new List<string>()
        {
            "A","B","C","D","E","F","G","H","I","J","K","L","M","N","O","P","Q","R","S","T"
        };
            if (inde > listAlpha.Count - 1)
            {
                return null;
            }
            return listAlpha[inde];
        }

        /// <summary>
        /// Builds "TN" plus 12 random characters from digits and uppercase letters, 14 in total,
        /// and tries at most 10 times. It returns as soon as DatabaseHandler.CheckForBarcodeTeile
        /// accepts the code; otherwise it returns the last code built.
        /// </summary>
        public static string CreateBarcodeTeile()
        {
            string code = null;
            for (int ok = 0; ok < 10; ok++)
            {
                string _chars = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ";
                code = "TN";

                // A new Random per round is seeded from the clock, so rounds close together in
                // time can repeat the same code.
                Random random = new Random();
                int chars = random.Next(0, 23143125);

                for (int i = 0; i < "TNK7K98NU2RVKD".Length - 2; i++)
                {
                    code += _chars[random.Next(0, _chars.Length - 1)];
                }

                if (DatabaseHandler.CheckForBarcodeTeile(code)) return code;
            }
            return code;
        }

        /// <summary>
        /// Same scheme as CreateBarcodeTeile with prefix "HG", checked with CheckForBarcodeGeb.
        /// </summary>
        public static string CreateBarcodeGeb()
        {
            string code = null;
            for (int ok = 0; ok < 10; ok++)
            {
                string _chars = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ";
                code = "HG";

                Random random = new Random();
                int chars = random.Next(0, 23143125);

                for (int i = 0; i < "TNK7K98NU2RVKD".Length - 2; i++)
                {
                    code += _chars[random.Next(0, _chars.Length - 1)];
                }

                if (DatabaseHandler.CheckForBarcodeGeb(code)) return code;
            }
            return code;
        }
        /// <summary>
        /// Same scheme with prefix "HR", checked with CheckForBarcodeRaum.
        /// </summary>
        public static string CreateBarcodeRaum()
        {
            string code = null;
            for (int ok = 0; ok < 10; ok++)
            {
                string _chars = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ";
                code = "HR";

                Random random = new Random();
                int chars = random.Next(0, 23143125);

                for (int i = 0; i < "TNK7K98NU2RVKD".Length - 2; i++)
                {
                    code += _chars[random.Next(0, _chars.Length - 1)];
                }

                if (DatabaseHandler.CheckForBarcodeRaum(code)) return code;
            }
            return code;
        }

        /// <summary>
        /// Same scheme with prefix "HE", checked with CheckForBarcodeEtage.
        /// </summary>
        public static string CreateBarcodeEtag()
        {
            string code = null;
            for (int ok = 0; ok < 10; ok++)
            {
                string _chars = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ";
                code = "HE";

                Random random = new Random();
                int chars = random.Next(0, 23143125);

                for (int i = 0; i < "TNK7K98NU2RVKD".Length - 2; i++)
                {
                    code += _chars[random.Next(0, _chars.Length - 1)];
                }

                if (DatabaseHandler.CheckForBarcodeEtage(code)) return code;
            }
            return code;
        }

        /// <summary>
        /// Same scheme with prefix "KN", checked with CheckForBarcodeKolli.
        /// </summary>
        public static string CreateKolliBarcode()
        {
            string code = null;
            for (int ok = 0; ok < 10; ok++)
            {
                string _chars = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ";
                code = "KN";

                Random random = new Random();
                int chars = random.Next(0, 23143125);

                for (int i = 0; i < "TNK7K98NU2RVKD".Length - 2; i++)
                {
                    code += _chars[random.Next(0, _chars.Length - 1)];
                }

                if (DatabaseHandler.CheckForBarcodeKolli(code)) return code;
            }
            return code;
        }

        /// <summary>
        /// Same scheme with prefix "MN", checked with CheckForBarcodeMangel; the loop again runs 12
        /// times.
        /// </summary>
        public static string CreateMangelBarcode()
        {
            string code = null;
            for (int ok = 0; ok < 10; ok++)
            {
                string _chars = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ";
                code = "MN";

                Random random = new Random();
                int chars = random.Next(0, 23143125);

                for (int i = 0; i < "MNK7K98NU2RVKD".Length - 2; i++)
                {
                    code += _chars[random.Next(0, _chars.Length - 1)];
                }

                if (DatabaseHandler.CheckForBarcodeMangel(code)) return code;
            }
            return code;
        }

        /// <summary>
        /// Same scheme with prefix "PE", checked with DatabaseHandler.CheckForBarcode.
        /// </summary>
        public static string CreatePersoBarcode()
        {
            string code = null;
            for (int ok = 0; ok < 10; ok++)
            {
                string _chars = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ";
                code = "PE";

                Random random = new Random();
                int chars = random.Next(0, 23143125);

                for (int i = 0; i < "TNK7K98NU2RVKD".Length - 2; i++)
                {
                    code += _chars[random.Next(0, _chars.Length - 1)];
                }

                if (DatabaseHandler.CheckForBarcode(code)) return code;
            }
            return code;
        }

        /// <summary>
        /// Writes German umlauts as two letters, for example "Größe" becomes "Groeße"; ß and every
        /// other character are kept as they are.
        /// </summary>
        public static string ReturnUmlaute(string input)
        {
            string output = "";
            List<string> un = new List<string>()
        {
        "Ä","Ö","Ü","ä","ö","ü"
        };
            List<string> ue = new List<string>()
        {
        "Ae","Oe","Ue","ae","oe","ue"
        };

            foreach (char item in input)
            {
                if (un.Contains(item.ToString()))
                {
                    output += ue[un.IndexOf(item.ToString())];
                }
                else
                {
                    output += item.ToString();
                }
            }
            return output;
        }



        /// <summary>
        /// True only for one or more ASCII letters or digits; an empty string or umlauts give
        /// false.
        /// </summary>
        public static bool IsAlphanumeric(string input)
        {
            System.Text.RegularExpressions.Regex r = new System.Text.RegularExpressions.Regex("^[a-zA-Z0-9]+$");
            return r.IsMatch(input);
        }

        /// <summary>
        /// Waits for the given time while the WPF message loop keeps running, so the UI stays
        /// responsive; it must be called on a dispatcher thread.
        /// </summary>
        public static void WaitFor(TimeSpan time, System.Windows.Threading.DispatcherPriority priority)
        {
            var timer = new System.Windows.Threading.DispatcherTimer(priority);
            timer.Tick += OnDispatched;
            timer.Interval = time;
            DispatcherFrame frame = new DispatcherFrame(false);
            timer.Tag = frame;
            timer.Start();
            // PushFrame returns only after OnDispatched sets Continue to false on the frame stored
            // in the timer's Tag.
            Dispatcher.PushFrame(frame);
        }
        /// <summary>
        /// Runs once per wait: it unsubscribes and stops the timer, then ends the nested frame.
        /// </summary>
        public static void OnDispatched(object sender, EventArgs args)
        {
            var timer = (System.Windows.Threading.DispatcherTimer)sender;
            timer.Tick -= OnDispatched;
            timer.Stop();
            ((DispatcherFrame)timer.Tag).Continue = false;
        }

        /// <summary>
        /// Sends an HTML mail with a fixed sender and a fixed BCC address, and optionally one
        /// attachment path; it returns false and logs the error when sending fails.
        /// </summary>
        public static bool SendLoginMails(MailConfig config, string betreff, string text, string mailTo, string attachment = "")
        {
            #region Variablen
            string email1 = mailTo;

            string from = "projekte@vendor.example";
            string subject = betreff;
            string body = text;
            #endregion
            MailMessage mailObj = new MailMessage(
                from, email1, subject, body);
            mailObj.Bcc.Add("support@vendor.example");

            mailObj.IsBodyHtml = true;

            if (attachment.Length > 0)
            {
                mailObj.Attachments.Add(new Attachment(attachment));
            }

            // While a debugger is attached, port 587 is used in place of the configured port.
            SmtpClient client = new SmtpClient(config.Server, (Debugger.IsAttached ? 587 : config.Port));
            // A 2.5 second timeout makes a slow server end in the catch block with false instead
            // of blocking for long.
            client.Timeout = 2500;
            var nc = new NetworkCredential(config.User, config.Pw);
            client.EnableSsl = config.SSL;
            client.DeliveryMethod = SmtpDeliveryMethod.Network;
            client.Credentials = nc;
            try
            {
                client.Send(mailObj);
                return true;
            }
            catch (Exception ex)
            {
                WriteToLog(ex, "SendLoginMails");
                return false;
            }
        }

        /// <summary>
        /// Returns the whole file as Base64, the same encoding UploadImage uses for its File field.
        /// </summary>
        public static string GetBytesOfFile(string file)
        {
            return System.Convert.ToBase64String(File.ReadAllBytes(file));
        }

        /// <summary>
        /// Get File size in MB's
        /// </summary>
        /// <param name="fi"></param>
        /// <returns></returns>
        public static double GetFileSizeinMB(FileInfo fi)
        {
            // Divides the byte count by 1024 twice and rounds to two places: 1,572,864 bytes gives
            // 1.5.
            return Math.Round((fi.Length / 1024d) / 1024d, 2);
        }

        /// <summary>
        /// Get File size in MB's
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public static double GetFileSizeinMB(string fileName)
        {
            // A missing file counts as 0 MB instead of throwing.
            if (!File.Exists(fileName))
                return 0;

            return GetFileSizeinMB(new FileInfo(fileName));
        }


        public static string ReplaceDiakritisch(string input)
        {
            List<string> search = new List<string>() { "Ä", "ä", "Ö", "ö", "Ü", "ü" };
            List<string> replace = new List<string>() { "Ä", "ä", "Ö", "ö", "Ü", "ü" };
            foreach (var item in search)
            {
                input = input.Replace(item, replace[search.IndexOf(item)]);
            }
            return input;
        }

        /// <summary>
        /// Doubles single quotes so the value can sit inside a quoted SQL string literal: "it's"
        /// becomes "it''s". Null stays null.
        /// </summary>
        private static string EscapeSqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
