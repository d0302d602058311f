/*
 * Holds shared data types for Excel export, mail settings, file dialog events and cost planning
 * intervals, plus a client that uploads one file to an archive server in steps driven by the
 * server. Setup resets the IsReady and ConnectionError flags, registers the answer and error
 * handlers, and connects if needed. Server answers are dispatched by NetPackID: 0 sends the
 * header, 1 streams the file in chunks, 2 and 3 only update the loading screen, and 4 stores the
 * result and ends the transfer. Callers watch IsReady, and then ConnectionError and resultClass,
 * to learn the outcome.
 */
using System;
using System.IO;
using System.Net.Sockets;
using static KostenberechnungWPF.DatabaseHandler;
using AsyncHandler;
using Newtonsoft.Json.Linq;
using static KostenberechnungWPF.Sites.PlanungskennwerteSeite;

namespace KostenberechnungWPF
{
    public static partial class Globals
    {
        #region Excel

        #region RechnungSeite

        #region Klasse

        public partial class RechnungsExcelWriteObject
        {
            /// <summary>
            /// These sums are evaluated on every access. They need
            /// planungskennwerteSeite to be set and Kostengruppen to contain every listed KG,
            /// otherwise Find returns null and .GP throws.
            /// </summary>
            public static decimal bgwkosten => planungskennwerteSeite.Kostengruppen.Find(x => x.KG == 300).GP + planungskennwerteSeite.Kostengruppen.Find(x => x.KG == 400).GP;
            /// <summary>
            /// Sums GP over KG 100 to 800 in steps of 100 and has the same precondition as
            /// bgwkosten. Find returns the first match, so a duplicate KG after the first is
            /// ignored. For example, with GP 1000 for KG 300 and GP 500 for KG 400, bgwkosten is
            /// 1500.
            /// </summary>
            public static decimal gesamt => planungskennwerteSeite.Kostengruppen.Find(x => x.KG == 100).GP +
                 planungskennwerteSeite.Kostengruppen.Find(x => x.KG == 200).GP +
                 planungskennwerteSeite.Kostengruppen.Find(x => x.KG == 300).GP +
                 planungskennwerteSeite.Kostengruppen.Find(x => x.KG == 400).GP +
                 planungskennwerteSeite.Kostengruppen.Find(x => x.KG == 500).GP +
                 planungskennwerteSeite.Kostengruppen.Find(x => x.KG == 600).GP +
                 planungskennwerteSeite.Kostengruppen.Find(x => x.KG == 700).GP +
                 planungskennwerteSeite.Kostengruppen.Find(x => x.KG == 800).GP;
        }

        #endregion
        #endregion

        #region Planungskennwerte Seite

        /// <summary>
        /// A plain container of text values for the planning figures sheet. Every field starts as
        /// an empty string, so a field that is never set is written as empty, not null.
        /// </summary>
        public class PlanungskennwerteExcelWriteObject
        {
            #region Daten

            #region BRI / BGF
            public string BRI = "";
            public string BGF = "";
            public string NUF = "";
            public string WF = "";
            #endregion

            #region KG 300 & 400

            #region Netto Grundflächen

            /// <summary>
            /// These fields sit under the KG 300 &amp; 400 heading: the _ne set is in the net area
            /// region and the _br set is in the gross one. The KG17 fields below repeat this layout
            /// under the KG 200 heading.
            /// </summary>
            public string KG34_BRI_ne = "";
            public string KG34_BGF_ne = "";
            public string KG34_NUF_ne = "";
            public string KG34_WF_ne = "";
            #endregion


            #region Brutto Grundflächen
            public string KG34_BRI_br = "";
            public string KG34_BGF_br = "";
            public string KG34_NUF_br = "";
            public string KG34_WF_br = "";
            #endregion

            #endregion

            #region KG 200

            #region Netto Grundflächen
            public string KG17_BRI_ne = "";
            public string KG17_BGF_ne = "";
            public string KG17_NUF_ne = "";
            public string KG17_WF_ne = "";
            #endregion

            #region Brutto Grundflächen
            public string KG17_BRI_br = "";
            public string KG17_BGF_br  = "";
            public string KG17_NUF_br = "";
            public string KG17_WF_br = "";
            #endregion
            #endregion


            public string BF = "";
            public string UBF = "";
            public string FBG = "";

            public string FBG_Pr_BF = "";
            public string FBG_Pr_UBF = "";
            public string FBG_Pr_FBG = "";

            public string TF = "";
            public string VF = "";
            public string NGF = "";
            public string KGF = "";

            public string NUF_Pr_NUF = "";
            public string NUF_Pr_TF = "";
            public string NUF_Pr_VF = "";
            public string NUF_Pr_NGF = "";
            public string NUF_Pr_KGF = "";
            public string NUF_Pr_BGF = "";

            public string BGF_Pr_NUF = "";
            public string BGF_Pr_TF = "";
            public string BGF_Pr_VF = "";
            public string BGF_Pr_NGF = "";
            public string BGF_Pr_KGF = "";
            public string BGF_Pr_BGF = "";

            public string NRI = "";
            public string KRI = "";

            public string BRI_NUF = "";
            public string BRI_BGF = "";
            public string NUF_WF = "";
            public string BGF_WF = "";

            #endregion
        }

        #endregion

        #region zClassPDFExport
        /// <summary>
        /// Only holds a max/current pair of doubles, and nothing in this class computes with them.
        /// </summary>
        public class ConverterFFMPEG
        {
            public double max { get; set; }
            public double current { get; set; }
        }

        #endregion

        #region SmtpMail

        /// <summary>
        /// A settings record with no validation: Port defaults to 0, the flags to false and the
        /// strings to null until they are assigned.
        /// </summary>
        public class MailConfig
        {
            public string Named { get; set; }
            public string Server { get; set; }
            public int Port { get; set; }
            public string User { get; set; }
            public string Pw { get; set; }
            public string From { get; set; }
            public bool SSL { get; set; }
            public bool isExtern { get; set; }
        }
        #endregion

        #region FileDialogServer
        public delegate void OnFileDialogEvent(FileDialogEvent e);

        /// <summary>
        /// Filename and CanUse are set together by the only constructor, and both stay writable
        /// afterwards.
        /// </summary>
        public class FileDialogEvent
        {
            public FileDialogEvent(string file, bool ok)
            {
                Filename = file;
                CanUse = ok;
            }
            public string Filename { get; set; }
            public bool CanUse { get; set; }

        }
        #endregion

        #region zKostenplanung

        /// <summary>
        /// The integer values follow declaration order (täglich is 0, einmalig is 7), so inserting
        /// or reordering members changes those numbers.
        /// </summary>
        public enum ZahlungObjektIntervall
        {
            täglich,
            monatlich,
            alle_2_monate,
            vierteljährlich,
            halbjährlich,
            jährlich,
            stichtag,
            einmalig
        };

        #endregion

        #region Global Server

        public class SendToServerClass
        {
            /// <summary>
            /// Holds an empty NetPackClass until a packet with NetPackID 4 arrives and replaces it.
            /// </summary>
            public NetPackClass resultClass = new NetPackClass();
            public FileUpload files = new FileUpload();

            /// <summary>
            /// One client per instance, reused across Setup calls. Whether it reconnects depends on
            /// its Connected flag.
            /// </summary>
            AsyncClient client = new AsyncClient();
            public class FileUpload
            {
                public string filename { get; set; }
                public string pfad { get; set; }
                public string Folder { get; set; }

                public string aufgw { get; set; }
            }

            private bool _isReady = false;
            private bool _connectionError = false;

            public bool IsReady { get { return _isReady; } set { _isReady = value; } }
            public bool ConnectionError { get { return _connectionError; } set { _connectionError = value; } }

            //Closes connection
            public void CloseConnection()
            {
                // Connected is cleared even when it was already false, so the next Setup is sure
                // to call InitClient again.
                if (client.Connected)
                {
                    client.CloseConnection();
                }
                client.Connected = false;
            }

            // setup eventsubs
            public void Setup(FileUpload toSend)
            {
                // The flags are reset first so that a caller polling IsReady waits for this new
                // transfer and does not see the previous result.
                IsReady = false;
                ConnectionError = false;
                // Removing the handlers before adding them keeps exactly one subscription each
                // when Setup runs repeatedly on the same client. Without this, every answer after
                // a second Setup would be handled twice.
                client.OnServerAnswer -= Client_OnServerAnswer;
                client.OnErrorTransfer -= Client_OnErrorTransfer;
                client.OnServerAnswer += Client_OnServerAnswer;
                client.OnErrorTransfer += Client_OnErrorTransfer;
                files = toSend;

                // An open connection is reused. If InitClient fails, both flags become true so the
                // caller sees a finished transfer that failed.
                if (!client.Connected)
                {
                    if (!client.InitClient("archive-server.example", 11235))
                    {
                        IsReady = true;
                        ConnectionError = true;
                    }
                }
            }

            //eventsub for errors
            private void Client_OnErrorTransfer(object sender, Exception ex)
            {
                // Ends the wait and marks the client disconnected so the next Setup reconnects.
                // ConnectionError is set only when InitClient fails in Setup.
                IsReady = true;
                client.Connected = false;
            }

            //eventsub for server answers
            private void Client_OnServerAnswer(object sender, NetPackClass e)
            {
                // Each ID is tested with its own if. IDs outside 0 to 4 fall through all of them
                // and change nothing.
                if (e.NetPackID == 0)
                    SendHeader(e.ListIndex);

                if (e.NetPackID == 1)
                    SendFile(e.ListIndex);

                if (e.NetPackID == 2)
                    Globals.LoadingScreen(true, 1, 10000, "Server prüft Datei", 0, 0);

                if (e.NetPackID == 3)
                    Globals.LoadingScreen(true, 1, 10000, "Prüfung abgeschlossen, Server Archiviert Datei...", 0, 0);

                if (e.NetPackID == 4)
                {
                    resultClass = e;

                    if (e.ArchivPfad != null)
                    {
                        // An archive path that contains a slash or backslash counts as a
                        // successful archive. Any other text is written to the log instead. Either
                        // way the connection closes and IsReady turns true.
                        if (e.ArchivPfad.Contains(@"\") || e.ArchivPfad.Contains("/"))
                        {
                            Globals.LoadingScreen(true, 1, 10000, "Datei Archiviert, erstelle DB Einträge!");

                        }
                        else
                        {
                            Globals.WriteToLog(e.ArchivPfad);
                        }
                    }
                    client.CloseConnection();
                    IsReady = true;
                }
            }

            //sends the file in chunks
            private void SendFile(int index)
            {
                #region VARS
                // The payload per chunk is 10 × 1024 = 10240 bytes. Each serialized packet is sent
                // in a fixed frame of 16 × 1024 = 16384 bytes.
                var currentLen = 1024;

                //bytes per sprung * 10
                var bread = currentLen * 10;
                byte[] bytebuffer = new byte[bread];

                FileStream fs = new FileStream(files.pfad, FileMode.Open);
                // Example: a 25000-byte file gives 25000 / 10240 = 2.44, rounded up to 3 steps,
                // which read 10240, 10240 and then 4520 bytes.
                int steps = Convert.ToInt32(Math.Ceiling(fs.Length / (double)bread));

                NetPackClass pc = new NetPackClass();

                #endregion
                pc.AufGw = int.Parse(files.aufgw);
                pc.DBConn = sqlClass.Connection.Database;
                pc.ListIndex = index;
                pc.NetPackID = 1;

                pc.Name = files.filename;
                pc.Size = fs.Length;

                // allLen is the file size in whole KB, using integer division, and is used only
                // for the progress display.
                long allLen = fs.Length / 1024;

                for (int i = 0; i < steps; i++)
                {

                    // Progress is shown every 10 chunks, about every 100 KB. Example: for 250000
                    // bytes, allLen is 244. After 10 chunks the Position is 102400, the remainder
                    // is 147600 / 1024 = 144, and the display shows 100/244.
                    if (i % 10 == 0)
                    {
                        long currentPos = allLen - (fs.Length - fs.Position) / 1024;
                        Globals.LoadingScreen(true, (int)currentPos, (int)allLen, String.Format("Sende Datei {0}/{1} (kb)...", currentPos, allLen));
                    }

                    if (fs.Length - fs.Position >= 10240)
                    {
                        fs.Read(bytebuffer, 0, 10240);
                    }
                    else
                    {
                        // For the last, shorter chunk the buffer is sized to exactly the
                        // remainder, so no bytes from the previous chunk are sent with it.
                        bytebuffer = new byte[fs.Length - fs.Position];
                        fs.Read(bytebuffer, 0, bytebuffer.Length);
                    }


                    // The same pc is reused for every chunk, so the name, size, AufGw and
                    // ListIndex repeat in each packet. Only ByteObject changes.
                    JObject jo = new JObject();
                    jo.Add("bytes", bytebuffer);

                    pc.ByteObject = jo;




                    byte[] buffer = NetPackClass.ObjectToByteArray(pc);
                    // The packet is zero-padded to the fixed 16384-byte frame. Array.Copy throws
                    // if the serialized packet is longer than the frame.
                    byte[] shortenedArray = new byte[currentLen * 16];
                    Array.Copy(buffer, shortenedArray, buffer.Length);

                    // If a send fails, the error path is taken and the loop stops. The stream is
                    // then closed after the loop.
                    if (!client.SetRawData(shortenedArray, SocketFlags.Partial))
                    {
                        Client_OnErrorTransfer(this, new Exception("Konnte nicht senden"));
                        break;
                    }
                }

                fs.Close();
            }

            //sends the header
            private void SendHeader(int index)
            {
                #region Header

                // A header is sent only for list index 0. Any other index hides the loading screen
                // and closes the connection instead.
                if (index != 0)
                {
                    Globals.LoadingScreen(false);
                    client.CloseConnection();
                    return;
                }

                var currentLen = 1024;
                var filepath = files.pfad;
                // The file is opened only to read its length and is closed before the checksum
                // reads it by its full path.
                FileStream fs = new FileStream(filepath, FileMode.Open);
                NetPackClass pc = new NetPackClass()
                {
                    AufGw = int.Parse(files.aufgw),
                    DBConn = sqlClass.Connection.Database,
                    ListIndex = index,
                    NetPackID = 0,
                    Name = files.filename,
                    Size = fs.Length
                };
                fs.Close();

                FileInfo fi = new FileInfo(filepath);
                pc.MD5Checksum = zFktGetMD5(fi.FullName);

                // The header uses the same fixed 16384-byte frame and Partial flag as the file
                // chunks.
                byte[] buffer = NetPackClass.ObjectToByteArray(pc);
                byte[] shortenedArray = new byte[currentLen * 16];
                Array.Copy(buffer, shortenedArray, buffer.Length);
                // As in SendFile, a failed send here is reported through the error handler.
                if (!client.SetRawData(shortenedArray, SocketFlags.Partial))
                    Client_OnErrorTransfer(this, new Exception("Konnte nicht senden"));
                #endregion
            }
        }

        #endregion
        #endregion
    }
}
