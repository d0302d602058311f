using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Office_Updater
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        static string server = "";
        static string VersionDir = AppDomain.CurrentDomain.BaseDirectory + "/Version/";
        static string baseDir = AppDomain.CurrentDomain.BaseDirectory + "/";
        static NetworkCredential creds = null;
        static string calculator = baseDir + "CYRIBEX Office";
        static bool isGallenia = false;
        static string zipName = "CYRIBEXOffice.zip";

        private static MainWindow MainView;
        private static int mainThreadId;

        private static bool ModifiedUpdater = false;
        private bool isWorking = false;
        /// <summary>
        /// Reports run synchronously on the thread that calls Report, unlike Progress&lt;T&gt;,
        /// which posts to the captured context. Handlers here must marshal UI work themselves,
        /// which SetProgressCur does.
        /// </summary>
        private class BasicProgress<T> : IProgress<T>
        {
            private readonly Action<T> _handler;
            public BasicProgress(Action<T> handler)
            {
                _handler = handler;
            }
            void IProgress<T>.Report(T value)
            {
                _handler.Invoke(value);
            }
        }


        private class StreamWithProgress : Stream
        {
            private readonly Stream _stream;
            private readonly IProgress<int> _readProgress;
            private readonly IProgress<int> _writeProgress;

            public StreamWithProgress(Stream stream, IProgress<int> readProgress, IProgress<int> writeProgress)
            {
                _stream = stream;
                _readProgress = readProgress;
                _writeProgress = writeProgress;
            }

            public override bool CanRead
            {
                get { return _stream.CanRead; }
            }

            public override bool CanSeek
            {
                get { return _stream.CanSeek; }
            }

            public override bool CanWrite
            {
                get { return _stream.CanWrite; }
            }

            public override long Length
            {
                get { return _stream.Length; }
            }

            public override long Position
            {
                get { return _stream.Position; }
                set { _stream.Position = value; }
            }

            public override void Flush()
            {
                _stream.Flush();
            }

            public override long Seek(long offset, SeekOrigin origin)
            {
                return _stream.Seek(offset, origin);
            }

            public override void SetLength(long value)
            {
                _stream.SetLength(value);
            }

            public override int Read(byte[] buffer, int offset, int count)
            {
                int totalBytesRead = _stream.Read(buffer, offset, count);
                // Reports the byte count of this single call, not a running total, so handlers
                // must add it up. A zero is also reported once the inner stream is exhausted.
                _readProgress?.Report(totalBytesRead); //Hab ich so umgeändert, da ich hier den Fortschritt benutzen will
                return totalBytesRead;
            }

            public override void Write(byte[] buffer, int offset, int count)
            {
                _stream.Write(buffer, offset, count);
                // Reports the requested count, because Write has no return value that says how
                // much was written.
                _writeProgress?.Report(count);
            }
        }

        private static class ZipFileWithProgress
        {
            public static void CreateFromDirectory(string sourceDirectoryName, string destinationArchiveFileName, IProgress<double> progress)
            {


                sourceDirectoryName = Path.GetFullPath(sourceDirectoryName);

                var files = new DirectoryInfo(sourceDirectoryName).GetFiles("*", SearchOption.AllDirectories);
                // Kept as a double so the division below yields a fraction; 512 of 2048 bytes
                // reports 0.25.
                double totalBytes = files.Sum(f => f.Length);
                var currentBytes = 0L;

                using (var zipArchive = ZipFile.Open(destinationArchiveFileName, ZipArchiveMode.Create))
                {
                    foreach (var file in files)
                    {
                        // VersionDir ends with a separator, and GetFullPath keeps it, so entry
                        // names carry no leading separator. For example, "C:\app\Version\a.dll"
                        // becomes "a.dll".
                        var relativeFilePath = file.FullName.Substring(sourceDirectoryName.Length);
                        var entry = zipArchive.CreateEntry(relativeFilePath);
                        entry.LastWriteTime = file.LastWriteTime;

                        using (var targetStream = File.OpenRead(file.FullName))
                        using (var entryStream = entry.Open())
                        using (Stream progressStream = new StreamWithProgress(targetStream, new BasicProgress<int>(i =>
                        {
                            currentBytes += i;
                            progress.Report(currentBytes / totalBytes);

                        }), writeProgress: null))
                        {
                            progressStream.CopyTo(entryStream);
                        }
                    }
                }
            }
            /// <summary>
            /// Every entry is resolved and checked before anything is written for it. An entry such
            /// as "../x" throws IOException, and the entries extracted before it stay on disk.
            /// </summary>
            public static void ExtractToDirectory(string sourceArchiveFileName, string destinationDirectoryName, IProgress<double> progress)
            {
                using (var archive = ZipFile.OpenRead(sourceArchiveFileName))
                {
                    double totalBytes = archive.Entries.Sum(e => e.Length);
                    var currentBytes = 0L;

                    foreach (var entry in archive.Entries)
                    {
                        var file = Path.Combine(destinationDirectoryName, entry.FullName);
                        if (!IsInsideFolder(destinationDirectoryName, file))
                            throw new IOException("Ungültiger Eintrag im Archiv: " + entry.FullName);
                        // Creates the parent folders for entries stored in subfolders.
                        Directory.CreateDirectory(Path.GetDirectoryName(file));

                        using (var sourceStream = entry.Open())
                        using (var targetStream = File.OpenWrite(file))
                        using (Stream progressStream = new StreamWithProgress(targetStream, null, new BasicProgress<int>(i =>
                        {
                            currentBytes += i;
                            progress.Report(currentBytes / totalBytes);
                        })))
                        {
                            sourceStream.CopyTo(progressStream);
                        }

                        // Gives the file the archive's timestamp instead of the extraction time.
                        File.SetLastWriteTime(file, entry.LastWriteTime.LocalDateTime);
                    }
                }
            }
        }

        private static bool IsInsideFolder(string folder, string path)
        {
            string root = Path.GetFullPath(folder);
            // The trailing separator keeps "C:\app" from matching a path such as "C:\app2\x".
            if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()))
                root += Path.DirectorySeparatorChar;
            // The comparison ignores case, matching how Windows treats paths.
            return Path.GetFullPath(path).StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Initializiert und Startet die Update Routine
        /// 
        /// Argumente:
        ///     Folgende Besonderheiten beachten:
        ///     UPDATE
        ///         sorgt dafür, dass ein Update eines bestehenden Softwarestandes durchgeführt werde
        ///     UPGRADE
        ///         sorgt dafür, dass der aktuell verfügbare Softwarestand hochgeladen werde (nur für Beinsteller gedacht)
        /// </summary>
        public MainWindow()
        {
            InitializeComponent();
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);

            DragMove();
            Topmost = true;
            MainView = this;
            // SetProgressCur compares against this id to decide whether it must marshal onto the
            // dispatcher.
            mainThreadId = Thread.CurrentThread.ManagedThreadId;
            SetProgressCur(0, 2, "Lade... einen Moment", 0, 2);

            string[] args = Environment.GetCommandLineArgs();
            // Expects args[2] as the server base, args[3] as the user and args[4] as the password.
            // args[0] is the executable path.
            if (args.Length < 5)
            {
                SetProgressCur(1, 1, "Keine Argumente...", 1, 1);

                progCompl.IsIndeterminate = true;
                progCurrent.IsIndeterminate = true;
            }
            else
            {
                // Set for every run that has enough arguments, so the UPDATE thread takes the
                // patch-file route.
                isGallenia = true;
                foreach (string x in args)
                {
                    // The first argument starting with UPGRADE or UPDATE decides the mode. Within
                    // one argument, UPGRADE is checked first.
                    if (x.StartsWith("UPGRADE")) //gallenia spezifische methode
                    {
                        server = args[2];
                        creds = new NetworkCredential(args[3], args[4]);
                        SetChangeWindow();
                        return;
                    }

                    if (x.StartsWith("UPDATE"))
                    { //Update ausführen
                        server = args[2];
                        creds = new NetworkCredential(args[3], args[4]);

                        // The download runs off the UI thread so the window stays responsive.
                        // Progress updates are marshaled back.
                        Thread bk = new Thread(new ThreadStart(new Action(() =>
                        {
                            if (isGallenia)
                                GetPatchFile();
                            else
                                StartUpdate();
                        })));
                        bk.Start();
                        return;
                    }
                }
                SetProgressCur(1, 1, "Keine Argumente...", 1, 1);

                progCompl.IsIndeterminate = true;
                progCurrent.IsIndeterminate = true;
            }
        }

        private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            MessageBox.Show(e.ExceptionObject.ToString(), ((Exception)e.ExceptionObject).Message);
        }

        /// <summary>
        /// versucht die Patch Datei vom Server zu erfragen
        /// </summary>
        private void GetPatchFile()
        {
            SetProgressCur(1, 1, "Erfrage Patch Datei...", 1, 1);
            isWorking = true;

            var request = WebRequest.Create(new Uri(server + "/Updates/" + "PatchFile"));
            request.Method = WebRequestMethods.Ftp.DownloadFile;

            try
            {
                {
                    request.Credentials = creds;

                    // Deleted first because OpenOrCreate does not truncate, so a shorter patch
                    // file would otherwise keep old trailing lines.
                    if (File.Exists(baseDir + "/" + "PatchFile"))
                        File.Delete(baseDir + "/" + "PatchFile");
                    using (FileStream fileStream = File.Open(baseDir + "/" + "PatchFile", FileMode.OpenOrCreate, FileAccess.ReadWrite))
                    using (Stream ftpStream = request.GetResponse().GetResponseStream())
                    {
                        byte[] buffy = new byte[10240];
                        int bytesRead;
                        while ((bytesRead = ftpStream.Read(buffy, 0, buffy.Length)) > 0)
                        {
                            // A cancel leaves a partial PatchFile behind and skips the relevance
                            // check entirely.
                            if (!isWorking)
                                return;

                            fileStream.Write(buffy, 0, bytesRead);
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.ToString());
                // On failure the relevance check is skipped, so nothing is downloaded or started.
                return;
            }
            CheckForRelevantUpdate();
        }

        /// <summary>
        /// Returns the MD5 as upper-case hex pairs joined by hyphens, for example "AB-01-…".
        /// Callers lower it before comparing.
        /// </summary>
        public string zFktGetMD5(string input)
        {
            try
            {
                using (FileStream fs = File.OpenRead(input))
                {
                    MD5 md = new MD5CryptoServiceProvider();

                    byte[] hash = md.ComputeHash(fs);

                    fs.Close();
                    fs.Dispose();

                    return BitConverter.ToString(hash);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// überprüft auf die relevanzt der Updates
        /// 
        /// sollte die Datei nicht vorhanden sein wird ein Fehler angezeigt
        /// </summary>
        private void CheckForRelevantUpdate()
        {
            Dictionary<string, bool> files = new Dictionary<string, bool>();
            Dictionary<string, long> bytes = new Dictionary<string, long>();

            if (!File.Exists(baseDir + "PatchFile"))
            {
                MessageBox.Show("Bei diesem Update ist etwas schief gelaufen, die Patch Datei konnte wohl nicht erzeugt werden. Bitte wenden Sie sich an einen Administrator", "Fehler Patch-Datei");
                return;
            }

            SetProgressCur(1, 1, "Prüfe auf Relevante Updates...", 1, 1);

            int i = 0;
            var lines = File.ReadAllLines(baseDir + "PatchFile").ToList();
            foreach (string line in lines)
            {
                if (line.Length < 1)
                    continue;

                // Each nonempty line needs at least five nonempty fields in the order written by
                // CopyRelevantData: prefix|name|last write time|MD5|length. Because empty fields
                // are dropped, an empty field shifts the later indexes.
                string[] items = line.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                string name = items[1];
                string md = items[3];
                string lgt = items[4];

                // Names that resolve outside the program folder, such as "..\x.dll", are skipped
                // and never downloaded.
                if (!IsInsideFolder(baseDir, baseDir + "/" + name))
                    continue;

                FileInfo fileinfo = new FileInfo(baseDir + name);
                if (!fileinfo.Exists)
                {
                    i += 1;
                    // A name that appears twice in the patch file makes Add throw, and that aborts
                    // the whole check.
                    files.Add(name, true);
                    bytes.Add(name, Int64.Parse(lgt));
                    continue;
                }
                bool result = isMD5Correct(md.ToLower(), baseDir + name);
                if (!result)
                {
                    i += 1;
                    files.Add(name, true); //Update
                    bytes.Add(name, Int64.Parse(lgt));
                }
                else
                {
                    files.Add(name, false);
                }
            }

            // Versioning is always fetched, even when its hash matches. It has no entry in bytes,
            // so its progress uses the 1024 default below.
            if (files.ContainsKey("Versioning"))
                files["Versioning"] = true;
            else files.Add("Versioning", true);

            int curr = 0;
            int repeat = 1;
            foreach (string item in files.Keys)
            {
                if (!files[item])
                    continue;

                SetProgressCur(curr, i, "Downloade " + item + " ...", 1, 1);
                curr++;
                try
                {
                    // Retries the current file after a one-second pause. Once repeat passes 3, the
                    // loop ends and the exception below stops every remaining download.
                    while (true)
                    try
                    {
                        var request = WebRequest.Create(new Uri(server + "/Updates/" + item));
                        // "RETR" is the FTP command behind WebRequestMethods.Ftp.DownloadFile.
                        request.Method = "RETR";

                        request.Credentials = creds;

                        // OpenOrCreate does not truncate, so the old file is deleted first.
                        // Otherwise a shorter download would leave stale bytes at the end.
                        if (File.Exists(baseDir + "/" + item))
                            File.Delete(baseDir + "/" + item);
                        using (FileStream fileStream = File.Open(baseDir + "/" + item, FileMode.OpenOrCreate, FileAccess.ReadWrite))
                        {
                            long bytecur = 0;
                            using (Stream ftpStream = request.GetResponse().GetResponseStream())
                            {
                                // Fallback size for files whose length the patch file did not
                                // supply.
                                long byteinfo = 1024;
                                if (bytes.ContainsKey(item))
                                    byteinfo = bytes[item];

                                byte[] buffy = new byte[10240];
                                if (bytecur > byteinfo)
                                    bytecur = byteinfo;

                                int bytesRead;
                                while ((bytesRead = ftpStream.Read(buffy, 0, buffy.Length)) > 0)
                                {
                                    // A cancel from the close button leaves this file partly
                                    // written and never starts the program.
                                    if (!isWorking)
                                        return;
                                    // Progress errors are only logged, so a display problem cannot
                                    // abort the download.
                                    try
                                    {
                                        bytecur += bytesRead;
                                        SetProgressCur(curr, i, "Downloade " + item + " ...", bytecur, byteinfo);
                                    }
                                    catch (Exception ex)
                                    {
                                        Console.WriteLine(ex.Message);
                                    }
                                    fileStream.Write(buffy, 0, bytesRead);
                                }
                            }
                        }
                        break;
                    }
                    catch (Exception exp)
                    {
                        Console.WriteLine(exp.Message);
                        repeat += 1;
                        Thread.Sleep(1000);
                        if (repeat > 3)
                            break;
                    }

                    if (repeat > 3)
                    {
                        throw new Exception("Datei nicht verfügbar oder aber Datei kann nicht überschrieben werden!");
                    }
                }
                catch (Exception exp)
                {
                    isWorking = false;
                    Console.WriteLine(exp);
                    MessageBox.Show("Ein Fehler beim Download verhindert das weitere vorgehen, bitte wenden Sie sich an einen Administrator", "Download Fehler");
                    MessageBox.Show(exp.Message + Environment.NewLine + exp.StackTrace, "Download Fehler");
                    return;
                }
            }
            SetProgressCur(1, 1, "Abgeschlossen! Starte nun CYRIBEX Office...", 1, 1);

            if (File.Exists(baseDir + "/" + "CYRIBEX Office.exe"))
            {
                // Starting the program and closing the window run on the UI thread, because Close
                // must be called there. Invoke waits until both are done.
                Dispatcher.Invoke(new Action(() =>
                {
                    Process.Start(baseDir + "/" + "CYRIBEX Office.exe");
                    Close();
                }));
            }
            else
            {
                SetProgressCur(1, 1, "Es scheint, als es gab einen fehler...", 1, 1);

                Dispatcher.Invoke(new Action(() => progCurrent.IsIndeterminate = true));
            }
        }

        /// <summary>
        /// Download der angeforderten Daten
        /// 
        /// Danach wird noch entpackt
        /// </summary>
        private void StartUpdate()
        {
            long bytes = GetBytes();

            var request = WebRequest.Create(new Uri(server + zipName));
            request.Method = WebRequestMethods.Ftp.DownloadFile;

            try
            {
                {
                    request.Credentials = creds;

                    if (File.Exists(baseDir + "/" + zipName))
                        File.Delete(baseDir + "/" + zipName);
                    using (FileStream fileStream = File.Open(baseDir + "/" + zipName, FileMode.OpenOrCreate, FileAccess.ReadWrite))
                    using (Stream ftpStream = request.GetResponse().GetResponseStream())
                    {
                        byte[] buffy = new byte[10240];
                        int bytesRead;
                        while ((bytesRead = ftpStream.Read(buffy, 0, buffy.Length)) > 0)
                        {
                            if (!isWorking)
                                return;

                            int progress = (int)(((fileStream.Position + 1) * 100) / bytes);
                            fileStream.Write(buffy, 0, bytesRead);
                            SetProgressCur(progress, 100, "Lade Datei herunter...", 1, 1);
                        }
                    }
                    ExtractData();
                }
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.ToString());
            }
            isWorking = false;

        }

        /// <summary>
        /// ermittelt die Größe der Datei auf dem Server
        /// </summary>
        /// <returns></returns>
        private long GetBytes()
        {
            // Starts at 1, so callers that divide by the result never divide by zero when the
            // status text has no size.
            long retu = 1;

            // A separate download request is opened only to read its status line. The actual
            // transfer in StartUpdate opens another one.
            var request = WebRequest.Create(new Uri(server + zipName));
            request.Method = WebRequestMethods.Ftp.DownloadFile;
            request.Credentials = creds;

            using (WebResponse response2 = request.GetResponse())
            {
                FtpWebResponse ftpWebResponse = response2 as FtpWebResponse;
                string statusd = ftpWebResponse.StatusDescription;

                // Reads the size from an FTP status text ending in "(12345 bytes)". Splitting at
                // '(' and removing "bytes)" leaves "12345 ", and long.Parse accepts the trailing
                // space.
                if (statusd.Contains(zipName) && statusd.Contains("bytes)"))
                {
                    string bytes = statusd.Split(new char[] { '(' })[1];

                    if (bytes.Contains("bytes)"))
                    {
                        bytes = bytes.Replace("bytes)", "");

                        retu = long.Parse(bytes);
                    }
                }
            }
            return retu;
        }

        private void ExtractData()
        {
            ZipFileWithProgress.ExtractToDirectory(baseDir + "/" + zipName, baseDir, new BasicProgress<double>(p =>
            {
                int prog = (int)(p * 100);
                SetProgressCur(prog, 100, "Entpacke Daten...", 1, 1);
            }));

            SetProgressCur(1, 1, "Abgeschlossen! Starte nun CYRIBEX Office...", 1, 1);
            // The archive is removed after extraction so it does not remain in the program folder.
            if (File.Exists(baseDir + "/" + zipName))
                File.Delete(baseDir + "/" + zipName);

            if (File.Exists(baseDir + "/" + "CYRIBEX Office.exe"))
            {
                Dispatcher.Invoke(new Action(() =>
                {
                    Process.Start(baseDir + "/" + "CYRIBEX Office.exe");
                    Close();
                }));
            }
            else
            {
                SetProgressCur(1, 1, "Es scheint, als es gab einen fehler...", 1, 1);
                Dispatcher.Invoke(new Action(() => progCurrent.IsIndeterminate = true));
            }
        }



        private void rect_MouseEnter(object sender, MouseEventArgs e)
        {
            SolidColorBrush brush2 = Application.Current.Resources["staticRed"] as SolidColorBrush;
            brush.Color = brush2.Color;
        }

        private void rect_MouseLeave(object sender, MouseEventArgs e)
        {
            brush.Color = (Application.Current.Resources["normalRed"] as SolidColorBrush).Color;
        }

        private void rect_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Clearing isWorking makes running loops stop at their next check, which may leave
            // partial files behind.
            if (isWorking)
            {
                if (MessageBox.Show("Es werden derzeit noch Updates durchgeführt. Möchten Sie diese abbrechen?", "Updates", MessageBoxButton.YesNo, MessageBoxImage.Exclamation) == MessageBoxResult.Yes)
                {
                    isWorking = false;
                    Close();
                }
            }
            else
            {
                isWorking = false;
                Close();
            }
        }

        /// <summary>
        /// verändert die progress bars
        /// 
        /// einfach, da die Klasse sich um die Invokations kümmert
        /// </summary>
        /// <param name="curr"></param>
        /// <param name="max"></param>
        /// <param name="text"></param>
        /// <param name="fcurr"></param>
        /// <param name="fmax"></param>
        private void SetProgressCur(int curr, int max, string text, int fcurr, int fmax)
        {
            // Calls from other threads are posted with InvokeAsync and return at once. The worker
            // does not wait, so the label can lag behind the work.
            if (Thread.CurrentThread.ManagedThreadId != mainThreadId)
            {
                MainView.Dispatcher.InvokeAsync(new Action(() =>
                {
                    SetProgressCur(curr, max, text, fcurr, fmax);

                }));
                return;
            }
            processLab.Content = text;
            SetProgressFull(fcurr, fmax);
            if (max > 0)
                progCurrent.Value = (curr * 100) / max;
        }

        /// <summary>
        /// Long overload for byte counts above the int range. Otherwise it matches the int version.
        /// </summary>
        private void SetProgressCur(int curr, int max, string text, long fcurr, long fmax)
        {
            if (Thread.CurrentThread.ManagedThreadId != mainThreadId)
            {
                MainView.Dispatcher.InvokeAsync(new Action(() =>
                {
                    SetProgressCur(curr, max, text, fcurr, fmax);

                }));
                return;
            }
            processLab.Content = text;
            SetProgressFull(fcurr, fmax);
            if (max > 0)
                progCurrent.Value = (curr * 100) / max;
        }

        private void SetProgressFull(long curr, long max)
        {
            if (Thread.CurrentThread.ManagedThreadId != mainThreadId)
            {
                MainView.Dispatcher.InvokeAsync(new Action(() =>
                {
                    SetProgressFull(curr, max);
                }));
                return;
            }


            // max must not be zero, because long division by zero throws.
            progCompl.Value = (curr * 100) / max;
        }

        #region
        private void CopyRelevantData(string nextVersion, bool zipupload)
        {
            var comVer = new List<string>();
            if (File.Exists(baseDir + "Upgrader.exe"))
                File.Delete(baseDir + "Upgrader.exe");
            // The copy is taken before the directory listing below, so Upgrader.exe is part of
            // that listing.
            File.Copy(baseDir + "Office_Updates.exe", baseDir + "Upgrader.exe");
            isWorking = true;
            var files = new List<string>();

            string[] clean = Directory.GetFiles(baseDir);
            int curr = 1;
            int max = clean.Count(x => (x.EndsWith(".exe") || x.EndsWith(".dll") || x.EndsWith(".json") || x.EndsWith("Versioning") ||
                                           x.EndsWith(".exe.config") || x.EndsWith(".dll.config")));
            // Each matching file is counted twice, once for checking and once for copying. The
            // extra 100 is for the zip percentage; 10 files give 120.
            max *= 2;
            max += 100;


            // Written before the folder is scanned, so the new version is copied and uploaded with
            // the other files.
            File.WriteAllText(baseDir + "Versioning", nextVersion);
            if (!Directory.Exists(VersionDir))
                Directory.CreateDirectory(VersionDir);

            Dictionary<string, bool> patchfiles = new Dictionary<string, bool>();

            // The previous patch file decides what changed. A file counts as changed when its hash
            // or its timestamp string differs, and listed files that no longer exist are ignored.
            if (File.Exists(baseDir + "PatchFile"))
            {
                var lines = File.ReadAllLines(baseDir + "PatchFile").ToList();

                foreach (string line in lines)
                {
                    if (line.Length < 1)
                        continue;

                    string[] items = line.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                    string name = items[1];

                    if (!File.Exists(baseDir + name))
                        continue;

                    string lastwrite = items[2];
                    string md = items[3];

                    FileInfo fileinfo = new FileInfo(baseDir + name);

                    bool result = isMD5Correct(md.ToLower(), baseDir + name);
                    if (!result || fileinfo.LastWriteTime.ToString("dd.MM.yyyy HH:mm:ss") != lastwrite)
                    {
                        patchfiles.Add(name, true);
                    }
                    else
                    {
                        patchfiles.Add(name, false);
                    }
                }
            }

            // Versioning and the two connection files are always uploaded, whatever their state.
            if (patchfiles.ContainsKey("Versioning"))
                patchfiles["Versioning"] = true;
            else patchfiles.Add("Versioning", true);

            patchfiles.Add("connect.cfg", true);
            patchfiles.Add("connect.cyribex", true);

            // VersionDir is emptied so the zip contains only the files of this run.
            var removal = Directory.GetFiles(VersionDir);
            foreach (string remove in removal)
            {
                File.Delete(remove);
            }

            foreach (string entry in clean)
            {
                if (!isWorking)
                    return;
                int pos = ++curr;
                SetProgressCur(clean.ToList().IndexOf(entry) + 1, clean.Count(), "Prüfe Daten...", pos, max);
                var finfo = new FileInfo(entry);

                // The copy made as Upgrader.exe matches neither pattern, so it is published along
                // with the other files, while the running updater's own files are skipped.
                if (entry.Contains("Updater.exe") || entry.Contains("Office_Updates."))
                {
                    continue;
                }

                // Keeps only .exe, .dll, .json, .exe.config, .dll.config and Versioning files.
                if (!(finfo.Extension != ".exe" && finfo.Extension != ".dll" && finfo.Extension != ".json" && !finfo.Name.EndsWith("Versioning") &&
                        !finfo.Name.EndsWith(".exe.config") && !finfo.Name.EndsWith(".dll.config")))
                {
                    if (isGallenia)
                    {
                        // The new patch line is prefix|name|last write time|MD5|length, the format
                        // CheckForRelevantUpdate parses.
                        string line = "CYRIBEX|" + finfo.Name + "|" + finfo.LastWriteTime.ToString("dd.MM.yyyy HH:mm:ss") + "|" + zFktGetMD5(entry) + "|" + finfo.Length.ToString();

                        files.Add(line);

                        // Files not listed in the previous patch file are treated as new and
                        // uploaded.
                        if (!patchfiles.ContainsKey(finfo.Name))
                            patchfiles.Add(finfo.Name, true);

                    }
                    comVer.Add(entry);
                }
            }
            bool upgrade = false;
            foreach (string func in comVer)
            {
                if (!isWorking)
                    return;
                int pos = ++curr;
                var finfo = new FileInfo(func);
                File.Copy(func, VersionDir + finfo.Name, true);
                SetProgressCur(comVer.IndexOf(func) + 1, comVer.Count, "Kopiere Daten...", pos, max);

                if (isGallenia)
                {

                    bool work = patchfiles[finfo.Name];
                    if (work)
                    {
                        this.UploadFile(VersionDir + finfo.Name);
                        if (finfo.Name == "Versioning")
                            upgrade = true;
                    }
                }
            }

            if (File.Exists(baseDir + zipName))
                File.Delete(baseDir + zipName);
            if (isGallenia)
            {
                SetProgressCur(comVer.Count, comVer.Count, "Erstelle Patch-Datei...", curr, max);
                // The patch file is written and uploaded after the files it lists. A client
                // fetching it then finds those files already on the server.
                File.WriteAllLines(baseDir + "PatchFile", files);
                this.UploadFile(baseDir + "PatchFile");
            }

            // Without a zip upload, the run ends after the single-file uploads.
            if (!zipupload)
            {
                SetProgressCur(comVer.Count, comVer.Count, "Abgeschlossen! " + (upgrade ? "Version geupdated!" : ""), 1, 1);

                isWorking = false;
                return;
            }

            if (File.Exists(baseDir + zipName))
                File.Delete(baseDir + zipName);
            SetProgressCur(comVer.Count, comVer.Count, "Erstelle Zip...", curr, max);
            ZipFileWithProgress.CreateFromDirectory(VersionDir, baseDir + zipName, new BasicProgress<double>(p =>
            {
                int prog = (int)(p * 100);
                // The zip percentage fills the 100 slots reserved in max.
                SetProgressCur(prog, 100, "Erstelle Zip...", curr + prog, max);
            }));

            SetProgressCur(comVer.Count, comVer.Count, "Lade Zip hoch...", curr, max);
            // UploadZip contains no await, so this call runs to completion before isWorking is
            // cleared.
            this.UploadZip(baseDir + zipName);
            isWorking = false;
        }

        /// <summary>
        /// Gleicht die aktuelle Datei mit den angegebenen MD5 Wert ab
        /// und schaut im Anschluss ob die Datei richtig ist
        /// </summary>
        /// <param name="patchMD5"></param>
        /// <param name="file"></param>
        /// <returns></returns>
        private bool isMD5Correct(string patchMD5, string file)
        {
            var finfo = new FileInfo(file);

            string local_MD5 = zFktGetMD5(file).ToLower();

            bool result = local_MD5 == patchMD5;

            return result;
        }

        /// <summary>
        /// lädt ein übergebenes Zip auf den Server
        /// </summary>
        /// <param name="zip"></param>
        /// <returns></returns>
        private async Task UploadZip(string zip)
        {
            var finfo = new FileInfo(zip);
            var request = WebRequest.Create(new Uri(server + finfo.Name));
            request.Method = WebRequestMethods.Ftp.UploadFile;

            int bufferSize = 4096;
            try
            {
                request.Credentials = creds;

                using (FileStream fileStream = File.Open(zip, FileMode.Open, FileAccess.Read))
                using (Stream requestStream = request.GetRequestStream())
                {
                    // Sends whole 4096-byte blocks first, then the remainder. For example, 10000
                    // bytes gives 2 blocks (8192 bytes) and a rest of 1808.
                    int maxByt = (int)(fileStream.Length / bufferSize);
                    byte[] read = new byte[fileStream.Length];

                    if (!isWorking)
                        return;

                    for (int i = 0; i < maxByt; i++)
                    {
                        fileStream.Read(read, i * bufferSize, bufferSize);

                        requestStream.Write(read, i * bufferSize, bufferSize);

                        SetProgressCur(i, maxByt, "Lade Zip hoch...", i, maxByt);
                    }

                    if (maxByt * bufferSize < read.Length)
                    {
                        int rest = read.Length - (maxByt * bufferSize);
                        fileStream.Read(read, maxByt * bufferSize, rest);
                        requestStream.Write(read, maxByt * bufferSize, rest);
                    }
                }
                SetProgressCur(1, 1, "Abgeschlossen!", 1, 1);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
            isWorking = false;
        }

        /// <summary>
        /// Startet den Fenster zum eingeben der Änderungen
        /// </summary>
        private void SetChangeWindow()
        {
            Changes changes = new Changes();

            // ShowDialog blocks until the dialog closes. The version is built from its three
            // boxes, for example "2.4.1".
            changes.ShowDialog();
            string curVersion = changes.vmain.Text + "." + changes.vsec.Text + "." + changes.vfix.Text;

            if (!changes.Okay)
            {
                Close();
                return;
            }

            bool zipUpload = (bool)changes.zipUpload.IsChecked;

            // The changelog is uploaded on the UI thread before the copy work starts in the
            // background.
            this.UploadChangLog(baseDir + "changes.xml");
            Thread calcthrd = new Thread(new ThreadStart(() =>
            {
                CopyRelevantData(curVersion, zipUpload);
            }));
            calcthrd.Start();

        }





        /// <summary>
        /// überträgt die Datei anhand des übergebenen Paths zum Server
        /// </summary>
        /// <param name="changes"></param>
        private void UploadFile(string changes)
        {
            var finfo = new FileInfo(changes);
            var request = WebRequest.Create(new Uri(server + "/Updates/" + finfo.Name));
            request.Method = WebRequestMethods.Ftp.UploadFile;

            int bufferSize = 4096;
            try
            {
                request.Credentials = creds;

                using (FileStream fileStream = File.Open(changes, FileMode.Open, FileAccess.Read))
                using (Stream requestStream = request.GetRequestStream())
                {
                    // A cancel made before this point skips the upload without an error.
                    if (!isWorking)
                        return;

                    int maxByt = (int)(fileStream.Length / bufferSize);
                    byte[] read = new byte[fileStream.Length];

                    for (int i = 0; i < maxByt; i++)
                    {
                        fileStream.Read(read, i * bufferSize, bufferSize);

                        requestStream.Write(read, i * bufferSize, bufferSize);

                        SetProgressCur(i, maxByt, "Lade " + finfo.Name + " hoch...", i, maxByt);
                    }

                    if (maxByt * bufferSize < read.Length)
                    {
                        int rest = read.Length - (maxByt * bufferSize);
                        fileStream.Read(read, maxByt * bufferSize, rest);
                        requestStream.Write(read, maxByt * bufferSize, rest);
                    }
                }
                SetProgressCur(1, 1, "Abgeschlossen!", 1, 1);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        /// <summary>
        /// überträgt die changes.xml
        /// </summary>
        /// <param name="changes"></param>
        private void UploadChangLog(string changes)
        {
            var finfo = new FileInfo(changes);
            var request = WebRequest.Create(new Uri(server + finfo.Name));
            request.Method = WebRequestMethods.Ftp.UploadFile;

            int bufferSize = 4096;
            try
            {
                request.Credentials = creds;

                using (FileStream fileStream = File.Open(changes, FileMode.Open, FileAccess.Read))
                using (Stream requestStream = request.GetRequestStream())
                {
                    int maxByt = (int)(fileStream.Length / bufferSize);
                    byte[] read = new byte[fileStream.Length];

                    for (int i = 0; i < maxByt; i++)
                    {
                        fileStream.Read(read, i * bufferSize, bufferSize);

                        requestStream.Write(read, i * bufferSize, bufferSize);

                        SetProgressCur(i, maxByt, "Lade Changelog hoch...", i, maxByt);
                    }

                    if (maxByt * bufferSize < read.Length)
                    {
                        int rest = read.Length - (maxByt * bufferSize);
                        fileStream.Read(read, maxByt * bufferSize, rest);
                        requestStream.Write(read, maxByt * bufferSize, rest);
                    }
                }
                SetProgressCur(1, 1, "Abgeschlossen!", 1, 1);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }
        #endregion
        private void Border_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove throws unless the left button is down, so other buttons are ignored.
            if (Mouse.LeftButton == MouseButtonState.Pressed)
                DragMove();
        }
    }
}
