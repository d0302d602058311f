// Stand-in for the document archive's server side that jalveLor (zClassJALVELOR) works with and that
// cannot be had here: ArchivDatenbank.Install puts the archive's procedures (Archiv.sql) into a database
// through the SQL Server stand-in; ArchivWebService is the archive's web service (GetData, UploadData,
// DeleteFile under nsddvservice/ and nsdservice/Service.asmx) on 127.0.0.1, on the files of the archive
// folders. It reads the 'data' parameter with 004's own zFktDecryptString and stores and deletes files
// with 004's own zFktCreateFile and zFktDeleteFile.
using System;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;
using jalveLor;
using RenbeZa.norviRia;

namespace ArchivStandIn
{
    public static class ArchivDatenbank
    {
        /// <summary>Creates (or replaces) the archive's procedures and functions of Archiv.sql in the database.</summary>
        public static void Install(zClassDbsSQL db)
        {
            var werte = Enumerable.Range(0, 20).Select(i => "v" + i.ToString("00")).ToList();
            using (var reader = new StreamReader(typeof(ArchivDatenbank).Assembly.GetManifestResourceStream("Archiv.sql")))
                foreach (string statement in Regex.Split(reader.ReadToEnd().Replace("{Feldwerte}", string.Join(", ", werte.Select(v => "IN " + v + " VARCHAR(4000)")))
                    .Replace("{FeldwerteJson}", "JSON_ARRAY(" + string.Join(", ", werte) + ")"), @"^GO\s*$", RegexOptions.Multiline))
                    if (Regex.Replace(statement, "--[^\n]*", "").Trim().Length > 0) db.zFktSetData(statement);
        }
    }

    /// <summary>
    /// The archive's web service at url (tblProje.url), on its own connection and login (connection file,
    /// login and password of a person): GetData?data= gives a document's file (an XML string in the
    /// service's namespace for an error), UploadData (form POST) stores a file and answers its folder (or
    /// "error"), DeleteFile?data= deletes a file whose document is gone.
    /// </summary>
    public class ArchivWebService : IDisposable
    {
        private const string Namensraum = "http://gallenia-system.example/";
        private readonly HttpListener listener = new HttpListener();
        private readonly zClassDbsSQL db;
        private readonly zClassJALVELOR archiv;

        public ArchivWebService(string url, string connectionFile, string login, string kennwort)
        {
            db = new zClassDbsSQL(connectionFile);
            archiv = new zClassJALVELOR(db, login, kennwort);
            listener.Prefixes.Add(url.TrimEnd('/') + "/");
            listener.Start();
            new Thread(Annehmen) { IsBackground = true }.Start();
        }

        public void Dispose() => listener.Close();

        private void Annehmen()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch (Exception) { return; }
                byte[] antwort;
                try { antwort = Beantworten(context.Request); }
                catch (Exception e) { antwort = Fehler(e.Message); }
                if (antwort == null) context.Response.StatusCode = 404;
                else context.Response.OutputStream.Write(antwort, 0, antwort.Length);
                context.Response.Close();
            }
        }

        private byte[] Beantworten(HttpListenerRequest request)
        {
            Match m = Regex.Match(request.Url.AbsolutePath, @"^/(?:nsddvservice|nsdservice)/Service\.asmx/(GetData|UploadData|DeleteFile)$");
            if (!m.Success) return null;
            if (m.Groups[1].Value == "UploadData")
            {
                string body = new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd();
                return Encoding.UTF8.GetBytes(UploadData(HttpUtility.ParseQueryString(body)));
            }
            string[] d = archiv.zFktDecryptString(request.QueryString["data"]).Split('¶');
            if (m.Groups[1].Value == "DeleteFile") return Encoding.UTF8.GetBytes(DeleteFile(d));
            // person¶archive¶document¶valid until¶name¶type¶login¶password¶server\database
            if (Person(d[6], d[7]) != Convert.ToInt32(d[0])) return Fehler("Die Anmeldung wurde abgelehnt.");
            if (DateTime.Parse(d[3], new CultureInfo("de-DE")) < DateTime.Now) return Fehler("Der Link ist abgelaufen.");
            DataTable dt = Abfrage("SELECT d.Pfad, e.Server, e.Rootpfad FROM tblDvDok d JOIN tblEloAr e ON e.ID_EloAr = @p1 WHERE d.ID_DvDok = @p0", d[2], Convert.ToInt32(d[1]));
            if (dt.Rows.Count == 0) return Fehler("Das Dokument " + d[2] + " existiert nicht.");
            string tz = Path.DirectorySeparatorChar.ToString();
            return File.ReadAllBytes(tz + tz + dt.Rows[0]["Server"] + tz + dt.Rows[0]["Rootpfad"] + tz + dt.Rows[0]["Pfad"] + tz + d[2]);
        }

        private string UploadData(System.Collections.Specialized.NameValueCollection f)
        {
            if (Person(f["User"], f["Pwd"]) == null) return "error";
            string datei = Path.GetTempFileName();
            try
            {
                File.WriteAllBytes(datei, Convert.FromBase64String(f["File"]));
                return archiv.zFktCreateFile(datei, f["Archiv"], Guid.Parse(f["ID"]), f["DVUser"], f["Domain"], f["DVPwd"], f["TZ"]);
            }
            catch (Exception) { return "error"; }
            finally { File.Delete(datei); }
        }

        // folder\document¶archive¶user¶domain¶password¶separator[¶login¶password]
        private string DeleteFile(string[] d)
        {
            if (d.Length > 7 && Person(d[6], d[7]) == null) return "error";
            string dokid = d[0].Substring(d[0].LastIndexOf(d[5]) + d[5].Length);
            if (Abfrage("SELECT ID_DvDok FROM tblDvDok WHERE ID_DvDok = @p0", dokid).Rows.Count > 0) return "error";
            archiv.zFktDeleteFile(d[0], d[1], d[2], d[3], d[4], d[5]);
            return "ok";
        }

        private int? Person(string login, string kennwort)
        {
            object r = db.zFktGetSkalarFromProc("prcNDvCheckLogin", new object[] { login, kennwort });
            return r == null || r is DBNull ? null : (int)r;
        }

        private DataTable Abfrage(string sql, params object[] werte)
        {
            var adapter = new SqlDataAdapter(sql, db.Connection);
            for (int i = 0; i < werte.Length; i++) adapter.SelectCommand.Parameters.AddWithValue("@p" + i, werte[i]);
            return db.zFktGetDataFromSQL(ref adapter, 30, null, false);
        }

        private static byte[] Fehler(string text) =>
            Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"utf-8\"?><string xmlns=\"" + Namensraum + "\">" + WebUtility.HtmlEncode(text) + "</string>");
    }
}
