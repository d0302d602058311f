using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using ArchivStandIn;
using jalveLor;
using RenbeZa.norviRia;

namespace Examples
{
    /// <summary>
    /// jalveLor (zClassJALVELOR, the document archive) on the archive stand-in (stubs/Archive: its
    /// procedures on the SQL Server stand-in, itself on a MariaDB server on 127.0.0.1:&lt;port&gt;, and its web
    /// service on 127.0.0.1). setup makes the tables (011's definitions), the procedures and one person with
    /// login, archive (a folder of this machine), project/order/trade, mask, code and status category; each
    /// job calls one public member of zClassJALVELOR, logged in as that person.
    /// Usage: 004 &lt;MariaDB port&gt; setup [&lt;archive folder&gt;] | login &lt;login&gt; &lt;password&gt; | masks
    ///   | create|createremote &lt;file&gt; [&lt;field&gt;=&lt;value&gt; ...] | exists &lt;file&gt; | extension &lt;DokID&gt;
    ///   | checkout &lt;DokID&gt; &lt;folder&gt; | lines &lt;DokID&gt; | setcon &lt;ConID&gt; &lt;field&gt;=&lt;value&gt; ...
    ///   | setdoc &lt;DokID&gt; &lt;field&gt;=&lt;value&gt; ... | search C|D &lt;field&gt;=&lt;value&gt; ... | history &lt;field&gt;=&lt;value&gt; ...
    ///   | newversion &lt;DokID&gt; &lt;file&gt; [&lt;name&gt;] | addfile &lt;ConID&gt; &lt;file&gt; | delete|deleteremote &lt;ConID&gt;
    /// </summary>
    public static class Part004
    {
        /// <summary>
        /// Setup writes these values and every job logs in with Login and Kennwort, so changing one
        /// of them means running setup again on fresh tables.
        /// </summary>
        public const string Login = "bauleiter", Kennwort = "Plan!2026", Maske = "Planunterlagen", KenZi = "K1", Auftrag = "A-100", Gewerk = "01";

        public static int Run(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: 004 <MariaDB port> setup [<archive folder>] | login <login> <password> | masks | create|createremote <file> [<field>=<value> ...]"
                    + " | exists <file> | extension <DokID> | checkout <DokID> <folder> | lines <DokID> | setcon <ConID> <field>=<value> ... | setdoc <DokID> <field>=<value> ..."
                    + " | search C|D <field>=<value> ... | history <field>=<value> ... | newversion <DokID> <file> [<name>] | addfile <ConID> <file> | delete|deleteremote <ConID>");
                // Exit code 2 marks wrong usage, and 1 marks any exception caught below.
                return 2;
            }
            string connectionFile = StandIn.ConnectionFile(int.Parse(args[0]), "beispiel004");
            zClassDbsSQL db = Database(connectionFile);
            // Drops the port, so a[0] is the job name and a[1] onward are its arguments.
            string[] a = args.Skip(1).ToArray();
            try
            {
                if (a[0] == "setup")
                {
                    string url = Einrichten(db, a.Length > 1 ? a[1] : Path.Combine(Path.GetTempPath(), "archiv004"));
                    Console.WriteLine("eingerichtet: Login " + Login + ", Maske " + Maske + ", Kennziffer " + KenZi + ", Auftrag " + Auftrag + ", Gewerk " + Gewerk + ", Dienst " + url);
                    return 0;
                }
                if (a[0] == "login")
                {
                    // Checks only the given credentials and starts no web service.
                    Console.WriteLine("angemeldet: Person " + new zClassJALVELOR(db, a[1], a[2]).persoid);
                    return 0;
                }
                // Every job except setup and login needs the web service. Its address comes from
                // the first tblProje row, so setup must have run first. The service is disposed
                // when the job returns.
                using (Dienst(db, connectionFile))
                    return Aufgabe(new zClassJALVELOR(db, Login, Kennwort), db, a);
            }
            catch (Exception e)
            {
                Console.WriteLine("Fehler: " + e.Message);
                return 1;
            }
        }

        private static int Aufgabe(zClassJALVELOR archiv, zClassDbsSQL db, string[] a)
        {
            switch (a[0])
            {
                case "masks":
                    foreach (DataRow m in archiv.zFktGetKwFormsList().Rows)
                        Console.WriteLine(m["name"] + " (" + m["key"] + "): " + string.Join(", ", archiv.zFktGetKwFormLines(m["name"].ToString(), true).Rows.Cast<DataRow>()
                            .Select(r => r["key"] + ((bool)r["prio"] ? " (Pflicht)" : ""))));
                    return 0;
                case "create":
                case "createremote":
                    var neu = a[0] == "create" ? archiv.zFktSetDocumentCreate(a[1], Maske, KenZi, Felder(a, 2), Auftrag, Gewerk, 0)
                        : archiv.zFktSetDocumentCreateRemote(a[1], Maske, KenZi, Felder(a, 2), Auftrag, Gewerk, 0);
                    Console.WriteLine("ConID " + neu.ConID + ", DokID " + neu.DokID + ", Pfad " + Datei(db, neu.DokID.ToString()));
                    return 0;
                case "exists":
                    var gefunden = archiv.zFktGetDocumentExists(a[1]);
                    // A null result means the file is not in the archive.
                    Console.WriteLine(gefunden == null ? "nicht im Archiv" : "im Archiv: " + string.Join(", ", gefunden));
                    return 0;
                case "extension":
                    Console.WriteLine("Typ: " + archiv.zFktGetDocumentExtension(a[1]));
                    return 0;
                case "checkout":
                    Console.WriteLine("URL: " + archiv.zFktGetDocumentCheckout(a[1]));
                    // The first call only yields the URL. The second one, with a folder and true,
                    // stores the file there, and its bytes are compared with the stored archive
                    // file.
                    string geladen = archiv.zFktGetDocumentCheckout(a[1], a[2], true);
                    byte[] inhalt = File.ReadAllBytes(geladen), abgelegt = File.ReadAllBytes(Datei(db, a[1]));
                    Console.WriteLine("geladen: " + geladen + ", " + inhalt.Length + " Bytes, MD5 " + Convert.ToHexString(MD5.HashData(inhalt))
                        + (inhalt.SequenceEqual(abgelegt) ? ", gleich der Datei im Archiv" : ", ANDERS als die Datei im Archiv"));
                    return 0;
                case "lines":
                    Zeigen("Container", archiv.zFktGetKwFormContainerLines(a[1]));
                    Zeigen("Dokument", archiv.zFktGetKwFormDocumentLines(a[1]));
                    return 0;
                case "setcon":
                    Console.WriteLine("gesetzt: " + archiv.zFktSetKwFormContainerLines(a[1], Felder(a, 2)));
                    return 0;
                case "setdoc":
                    Console.WriteLine("gesetzt: " + archiv.zFktSetKwFormDocumentLines(a[1], Felder(a, 2)));
                    return 0;
                case "search":
                    Zeigen("Treffer", a[1] == "C" ? archiv.zFktGetSearchContainerMask(Maske, Felder(a, 2), false, true)
                        : archiv.zFktGetSearchDocumentMask(Maske, Felder(a, 2), false, true));
                    return 0;
                case "history":
                    foreach (DataTable t in archiv.zFktGetDocumentHistory(Maske, Felder(a, 1), false, true).Tables) Zeigen("Verlauf " + t.TableName, t);
                    return 0;
                case "newversion":
                    Guid version = archiv.zFktSetDocumentNewVersion(a[1], a[2], 0, a.Length > 3 ? a[3] : null);
                    Console.WriteLine("neue Version: DokID " + version + ", Pfad " + Datei(db, version.ToString()));
                    return 0;
                case "addfile":
                    // A document of the container without a file yet (as a scan announced in advance leaves it).
                    Guid dokid = Guid.NewGuid();
                    // The new document takes its AufGw_ID from the container. An unknown ConID
                    // inserts no row.
                    Ausführen(db, "INSERT INTO tblDvDok (ID_DvDok, DvCon_ID, AufGw_ID, Dateiname) SELECT @p0, ID_DvCon, AufGw_ID, @p2 FROM tblDvCon WHERE ID_DvCon = @p1",
                        dokid, a[1], Path.GetFileNameWithoutExtension(a[2]));
                    Console.WriteLine("Datei abgelegt zu DokID " + archiv.zFktAddFiletoDocument(a[2], dokid.ToString(), 0) + ", Pfad " + Datei(db, dokid.ToString()));
                    return 0;
                case "delete":
                case "deleteremote":
                    // The file paths are gathered before the delete because Datei resolves them
                    // through the tblDvDok rows that the delete removes. Documents without a Pfad
                    // have no file and are left out.
                    var dateien = Ausführen(db, "SELECT ID_DvDok FROM tblDvDok WHERE DvCon_ID = @p0 AND Pfad IS NOT NULL", a[1]).Rows.Cast<DataRow>()
                        .Select(r => Datei(db, r[0].ToString())).ToList();
                    if (a[0] == "delete") archiv.zFktDeleteDocumentContainer(a[1]);
                    else archiv.zFktDeleteDocumentContainerRemote(a[1]);
                    Console.WriteLine("Dokumente übrig: " + Ausführen(db, "SELECT COUNT(*) FROM tblDvDok WHERE DvCon_ID = @p0", a[1]).Rows[0][0]
                        + ", Dateien übrig: " + dateien.Count(File.Exists) + " von " + dateien.Count);
                    return 0;
            }
            Console.Error.WriteLine("unbekannter Auftrag: " + a[0]);
            return 2;
        }

        /// <summary>002's database object for the connection file, with the tables 004 and its stand-in use (011's definitions).</summary>
        public static zClassDbsSQL Database(string connectionFile)
        {
            zClassDbsSQL db = Part015.Database(connectionFile);
            // 011 names tblEloAr's column UplLokalpfad twice; the table gets it once.
            DataSet eloAr = renviNo.chk_tblEloAr.fktGetTableDef();
            eloAr.Tables["Col"].Rows.Cast<DataRow>().Where(r => r["ColumnName"].ToString() == "UplLokalpfad").Skip(1).ToList().ForEach(r => r.Delete());
            // AcceptChanges drops the rows marked deleted, so CreateTables sees the column only
            // once.
            eloAr.AcceptChanges();
            StandIn.CreateTables(db, false, false, renviNo.chk_tblPerso.fktGetTableDef(), renviNo.chk_tblLogin.fktGetTableDef(), eloAr,
                renviNo.chk_tblProje.fktGetTableDef(), renviNo.chk_tblAuftr.fktGetTableDef(), renviNo.chk_tblGwerk.fktGetTableDef(),
                renviNo.chk_tblAuftrGwerk.fktGetTableDef(), renviNo.chk_tblMaske.fktGetTableDef(), renviNo.chk_tblMaskeFeld2.fktGetTableDef(),
                renviNo.chk_tblKenZi.fktGetTableDef(), renviNo.chk_tblStatuKateg.fktGetTableDef(), renviNo.chk_tblStatu.fktGetTableDef(),
                renviNo.chk_tblDcTyp.fktGetTableDef(), renviNo.chk_tblDvCon.fktGetTableDef(), renviNo.chk_tblDvConMeta.fktGetTableDef(),
                renviNo.chk_tblDvDok.fktGetTableDef(), renviNo.chk_tblDvDokHstry.fktGetTableDef(), renviNo.chk_tblDvDokRghtP.fktGetTableDef());
            // The procedures are installed after all tables have been created.
            ArchivDatenbank.Install(db);
            return db;
        }

        /// <summary>
        /// Writes the person (login Login, password Kennwort stored as 003 hashes it), the archive in the folder
        /// (Server: its first part, Root: the rest, the password encrypted by 004), the project with the web
        /// service's address (a free port on 127.0.0.1), order Auftrag with trade Gewerk, the mask Maske with
        /// two container fields (Gebaeude, required, and Geschoss) and two document fields (DCC, KKS), the code
        /// KenZi and the mask's status category with status F. Returns the service's address.
        /// </summary>
        public static string Einrichten(zClassDbsSQL db, string ordner)
        {
            int person = Einfügen(db, "INSERT INTO tblPerso (Firma_ID, Name, Vorname) VALUES (1, @p0, @p1)", "Muster", "Max");
            // The password is stored as the lowercase hex MD5 of its UTF-8 bytes, 32 characters.
            Einfügen(db, "INSERT INTO tblLogin (Perso_ID, Login, Passwort) VALUES (@p0, @p1, @p2)", person, Login,
                Convert.ToHexString(MD5.HashData(System.Text.Encoding.UTF8.GetBytes(Kennwort))).ToLowerInvariant());
            // Trimming and splitting once turns "/tmp/archiv004" into Server "tmp" and Root
            // "archiv004", with deeper folders all in Root. The folder must have at least two
            // parts, or teile[1] does not exist.
            string[] teile = Path.GetFullPath(ordner).Trim(Path.DirectorySeparatorChar).Split(Path.DirectorySeparatorChar, 2);
            Directory.CreateDirectory(ordner);
            // Port 0 lets the system choose a free port on loopback. The listener is stopped at
            // once so the web service can bind that port later.
            var frei = new TcpListener(IPAddress.Loopback, 0);
            frei.Start();
            string url = "http://127.0.0.1:" + ((IPEndPoint)frei.LocalEndpoint).Port;
            frei.Stop();
            // The person's login row must already exist, because the archive object logs in here
            // in order to encrypt the password.
            int archiv = Einfügen(db, "INSERT INTO tblEloAr (Archiv, Server, Rootpfad, WinUser, WinPwd, Domain, UrlDvWebSrv) VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6)",
                "Archiv 004", teile[0], teile[1], "archiv", new zClassJALVELOR(db, Login, Kennwort).zFktEncryptString("Ablage!1"), "", url);
            int projekt = Einfügen(db, "INSERT INTO tblProje (ProjektNr, Bezeichnung, EloAr_ID, url) VALUES (@p0, @p1, @p2, @p3)", "P-004", "Neubau Halle", archiv, url);
            int auftrag = Einfügen(db, "INSERT INTO tblAuftr (Proje_ID, AuftragNr, Vorhaben) VALUES (@p0, @p1, @p2)", projekt, Auftrag, "Rohbau Halle");
            int gewerk = Einfügen(db, "INSERT INTO tblGwerk (GewerkeNr, Beschreibung) VALUES (@p0, @p1)", Gewerk, "Rohbau");
            Einfügen(db, "INSERT INTO tblAuftrGwerk (Auftr_ID, Gwerk_ID) VALUES (@p0, @p1)", auftrag, gewerk);
            Einfügen(db, "INSERT INTO tblMaske (ID_Maske, Bezeichnung) VALUES (@p0, @p1)", "PLAN", Maske);
            // Each tuple holds Feld, Sortierung, Priorität and ContainerFeld. DokumentFeld is
            // always the opposite, so every field belongs to either the container or the document.
            foreach (var f in new[] { ("Gebaeude", 0, true, true), ("Geschoss", 1, false, true), ("DCC", 2, false, false), ("KKS", 3, false, false) })
                Einfügen(db, "INSERT INTO tblMaskeFeld2 (Maske_ID, Feld, Sortierung, Priorität, ContainerFeld, DokumentFeld, ContSpecFeld) VALUES (@p0, @p1, @p2, @p3, @p4, @p5, 0)",
                    "PLAN", f.Item1, f.Item2, f.Item3, f.Item4, !f.Item4);
            Einfügen(db, "INSERT INTO tblKenZi (ID_KenZi, Bezeichnung, Maske_ID) VALUES (@p0, @p1, @p2)", KenZi, "Pläne", "PLAN");
            int kategorie = Einfügen(db, "INSERT INTO tblStatuKateg (Bezeichnung) VALUES (@p0)", Maske);
            Einfügen(db, "INSERT INTO tblStatu (StaKa_ID, Kürzel, Bezeichnung) VALUES (@p0, @p1, @p2)", kategorie, "F", "Freigegeben");
            return url;
        }

        /// <summary>The archive's web service at the project's address (tblProje.url), logged in as the person.</summary>
        public static ArchivWebService Dienst(zClassDbsSQL db, string connectionFile) =>
            new ArchivWebService(db.zFktGetDataFromSQL("SELECT url FROM tblProje").Rows[0]["url"].ToString(), connectionFile, Login, Kennwort);

        /// <summary>Mask lines (key, data) from &lt;field&gt;=&lt;value&gt; arguments from index start on.</summary>
        public static DataTable Felder(string[] a, int start)
        {
            var dt = new DataTable();
            dt.Columns.Add("key");
            dt.Columns.Add("data");
            // Splitting at the first '=' only keeps later '=' in the value: "KKS=a=b" gives key
            // KKS and data "a=b". An argument without '=' throws.
            foreach (string s in a.Skip(start)) dt.Rows.Add(s.Split('=', 2)[0], s.Split('=', 2)[1]);
            return dt;
        }

        /// <summary>The file of a document in its archive folder.</summary>
        public static string Datei(zClassDbsSQL db, string dokid)
        {
            DataRow r = Ausführen(db, "SELECT e.Server, e.Rootpfad, d.Pfad FROM tblDvDok d JOIN tblDvCon c ON c.ID_DvCon = d.DvCon_ID JOIN tblEloAr e ON e.ID_EloAr = c.EloAr_ID WHERE d.ID_DvDok = @p0", dokid).Rows[0];
            string tz = Path.DirectorySeparatorChar.ToString();
            // The two leading separators and Server rebuild the folder split in Einrichten, for
            // example "//tmp/archiv004/<Pfad>/<DokID>". The stored file is named by its DokID
            // alone, without an extension.
            return tz + tz + r["Server"] + tz + r["Rootpfad"] + tz + r["Pfad"] + tz + dokid;
        }

        public static DataTable Ausführen(zClassDbsSQL db, string sql, params object[] werte)
        {
            // Values bind by position to @p0, @p1, … and must match the placeholders in sql.
            var adapter = new SqlDataAdapter(sql, db.Connection);
            for (int i = 0; i < werte.Length; i++) adapter.SelectCommand.Parameters.AddWithValue("@p" + i, werte[i]);
            return db.zFktGetDataFromSQL(ref adapter);
        }

        /// <summary>
        /// Returns 0 when the batch yields no row or SCOPE_IDENTITY() is NULL, as after inserts
        /// into tables whose key is given explicitly (tblMaske, tblKenZi). Callers use the result
        /// only for identity tables.
        /// </summary>
        private static int Einfügen(zClassDbsSQL db, string sql, params object[] werte) =>
            Convert.ToInt32(Ausführen(db, sql + "; SELECT SCOPE_IDENTITY() AS ID", werte).Rows.Cast<DataRow>().Select(r => r[0]).FirstOrDefault() is object id && id != DBNull.Value ? id : 0);

        private static void Zeigen(string titel, DataTable dt)
        {
            Console.WriteLine(titel + ": " + string.Join(" | ", dt.Columns.Cast<DataColumn>().Select(c => c.ColumnName)));
            foreach (DataRow r in dt.Rows) Console.WriteLine("  " + string.Join(" | ", r.ItemArray));
        }
    }
}
