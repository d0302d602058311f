/*
 * Authenticates a user against the database when constructed, then wraps stored procedures and SQL
 * queries to list masks and their field lines, search and read containers, documents and objects,
 * store files in network-share archives, register them, add new versions, update field values and
 * delete containers. Files reach the archive either by direct copy over an opened UNC connection
 * into a numbered three-level folder tree, or by posting them base64-encoded to a project web
 * service whose base URL is looked up per document, container or order and trade. The person id,
 * login name and credential set in the constructor are passed to most procedure calls and service
 * requests. Archive passwords read from the database are decrypted with a key derived from a fixed
 * built-in password, and the same scheme encrypts download and delete URLs. Most methods log any
 * exception through the shared logger and rethrow it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using RenbeZa.norviRia;
using zClassUNCConnect;
using valriRex;

namespace jalveLor
{
    /// <summary>
    /// One instance is one logged-in session: every call after construction runs under the person
    /// id found at login, and the URL fields are overwritten by whichever method ran last.
    /// </summary>
    public class zClassJALVELOR
    {
        #region Variablen

        /// <summary>
        /// Database helper passed in by the caller; every query and procedure call goes through it,
        /// and its connection's DataSource and Database are embedded in download URLs.
        /// </summary>
        private readonly zClassDbsSQL zInsSQL;
        /// <summary>
        /// Opens and closes authenticated connections to archive shares; each direct archive write
        /// or delete in this class sits between zFktOpenConn and zFktCloseConn with the same four
        /// arguments.
        /// </summary>
        private readonly UNCConnect zInsUNC;
        /// <summary>
        /// Person id returned by prcNDvCheckLogin; passed as the acting user to search, checkout,
        /// insert, update and delete procedures.
        /// </summary>
        public int persoid;
        /// <summary>
        /// Login name whose credential succeeded; sent to the web services as the session user in
        /// uploads, download URLs and container deletes.
        /// </summary>
        private readonly string user;
        /// <summary>
        /// Whichever of the two constructor credentials made prcNDvCheckLogin return an id, so it
        /// may hold either the hash or the plain password value.
        /// </summary>
        private readonly string pass;
        // Feste Zeilenanzahl die bei den Datenarrays beachtet werden muss.
        private const int staticcount = 13;
        /// <summary>
        /// Service base for the document service, set by zFktGetURL and by the remote create
        /// methods before their try block, so their error paths can build a DeleteFile URL from it.
        /// </summary>
        private string baseurl = "";
        /// <summary>
        /// Service base ending in nsdservice, set before uploads and the remote container delete;
        /// it receives UploadData and, in the container delete, DeleteFile requests.
        /// </summary>
        private string srvbaseurl = "";
        // Konstanten zum Servicenamen der programmierten Dienste zu verschiedenen Programmen des CYRIBEX
        private const string nsddvservice = "nsddvservice/Service.asmx";
        /// <summary>
        /// Appended by zFktGetProjektUrl when srvbase is true; the other service constant is used
        /// otherwise.
        /// </summary>
        private const string nsdservice = "nsdservice/Service.asmx";
        /// <summary>
        /// Shared error logger; nearly every catch block writes the exception here before
        /// rethrowing it.
        /// </summary>
        private readonly valriRex.zClassLogError zInsLog;

        #endregion Variablen

        /// <summary>
        /// Tries prcNDvCheckLogin first with Pwdhash, then with PwdUser, and keeps the first
        /// credential for which the procedure returns a non-empty value. Example: the hash call
        /// returns null, the second call returns 42, so persoid is 42 and pass holds PwdUser. If
        /// both fail, the constructor throws, so an instance only exists after a successful login.
        /// </summary>
        public zClassJALVELOR(zClassDbsSQL zInsDBSQL, string Nutzer, string Pwdhash, string PwdUser = "")
        {
            zInsSQL = zInsDBSQL;
            // The logger is created before the try block so a failed login can still be written to
            // the log.
            zInsLog = new valriRex.zClassLogError(zInsSQL, valriRex.CYRIBEXProg.Doxis4);
            zInsUNC = new UNCConnect(zInsSQL);
            try
            {
                // HashToken Nutzung
                object r = zInsSQL.zFktGetSkalarFromProc("prcNDvCheckLogin", new object[] { Nutzer, Pwdhash });
                // DBNull.ToString() returns an empty string, so a DBNull result counts as a failed
                // login just like null.
                if (r != null && r.ToString() != "")
                {
                    // Unboxing cast: the procedure must return an int value, otherwise an
                    // InvalidCastException is thrown, logged and rethrown.
                    persoid = (int)r;
                    user = Nutzer;
                    pass = Pwdhash;
                }
                else
                {
                    // PWD Nutzung
                    r = zInsSQL.zFktGetSkalarFromProc("prcNDvCheckLogin", new object[] { Nutzer, PwdUser });
                    if (r != null && r.ToString() != "")
                    {
                        persoid = (int)r;
                        user = Nutzer;
                        pass = PwdUser;
                    }
                    else throw new Exception("Login fehlgeschlagen");
                }
            }
            catch (Exception e)
            {
                zInsLog.zFktLogError(e);
                // Rethrowing lets the caller see the failure after it has been logged; the partly
                // built instance is discarded.
                throw e;
            }
        }

        #region Private Funktionen

        /// <summary>
        /// Maskiert einen Wert für die Verwendung in einem SQL-Stringliteral.
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        private static string zFktSqlText(string text)
        {
            // Doubles every single quote so the value can sit inside a quoted SQL literal; for
            // example O'Neil becomes O''Neil. A null input stays null and concatenates as nothing,
            // giving an empty literal.
            return text == null ? null : text.Replace("'", "''");
        }

        /// <summary>
        /// Resolves a mask name to its key by loading the full mask list on every call and
        /// filtering it in memory. The name is placed inside a DataTable LIKE filter, so * or % in
        /// Mask act as wildcards and only the first matching row's key is returned.
        /// </summary>
        private string zFktGetMaskToken(string Mask)
        {
            var dt = zFktGetKwFormsList();
            if (dt.Rows.Count > 0)
            {
                try
                {
                    // Filter expression for DataTable.Select on the "name" column; a name with no
                    // wildcard matches only by equal text.
                    string cmd = "name like '" + Mask + "'";
                    var rows = dt.Select(cmd);
                    if (rows.Length > 0) return rows[0]["key"].ToString();
                    // No matching mask is thrown inside the try, so the inner catch logs it once
                    // before it leaves the method.
                    throw new Exception("Die Maske " + Mask + " existiert nicht im System.");
                }
                catch (Exception e)
                {
                    zInsLog.zFktLogError(e);
                    throw e;
                }
            }
            // Reached only when the mask list has no rows; this exception is logged here and
            // thrown without passing through the inner catch.
            Exception inse = new Exception("Es existieren keine Masken im System.");
            zInsLog.zFktLogError(inse);
            throw inse;
        }

        /// <summary>
        /// Filter der die Daten der zu suchenden Maske anhand des Datatables nach den gebrauchten Parametern filtert.
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="dt_basis"></param>
        /// <returns></returns>
        private object[] zFktGetSearchPara(DataTable dt, DataTable dt_basis)
        {
            try
            {
                // Builds the argument array for prcNDvGetSearchRes: slots 0 to 6 are left for the
                // caller, and each row of dt_basis adds one slot in row order, filled from the dt
                // row with the same key. Returns null if either table is missing or lacks the key
                // or prio columns. Example: basis rows A (prio) and B, dt holds A = "x" and no B:
                // the array has 9 slots, slot 7 is "x" and slot 8 is null.
                if (null != dt && null != dt_basis && dt.Columns.Contains("key") && dt_basis.Columns.Contains("key") && dt_basis.Columns.Contains("prio"))
                {
                    // Seven fixed leading slots plus one per field definition.
                    object[] data = new object[dt_basis.Rows.Count + 7];

                    for (int a = 0; a < dt_basis.Rows.Count; a++)
                    {
                        DataRow row = dt_basis.Rows[a];

                        // Looks up the caller's value by exact key; if several rows share a key
                        // only the first is used.
                        var search = dt.Select("key='" + row["key"] + "'");

                        if (search.Length > 0)
                        {
                            if ((bool)row["prio"])
                            {
                                // A priority field needs non-blank data; DBNull converts to an
                                // empty string and therefore also raises the exception.
                                if (search[0]["data"] != null && search[0]["data"].ToString().Trim() != "") data[a + 7] = search[0]["data"];
                                else throw new Exception("Das Prioritätsfeld " + row["key"] + " besitzt keinen gültigen Wert.");
                            }
                            else data[a + 7] = search[0]["data"].ToString().Trim().Equals("") ? null : search[0]["data"];
                        }
                        else
                        {
                            // A priority field missing from the caller's table is an error just
                            // like a blank one.
                            if ((bool)row["prio"]) throw new Exception("Das Prioritätsfeld " + row["key"] + " besitzt keinen gültigen Wert.");
                            data[a + 7] = null;
                        }
                    }
                    return data;
                }
                // Null signals malformed input tables; the search methods turn it into an
                // exception.
                return null;
            }
            catch (Exception e)
            {
                zInsLog.zFktLogError(e);
                throw e;
            }
        }

        /// <summary>
        /// Funktion zum Bilden des MD5 Hashes
        /// </summary>
        /// <param name="pfad">Pfad zur Quelldatei</param>
        /// <returns></returns>
        private string zFktGetMD5(string pfad)
        {
            // Hashes the file's bytes with MD5 and returns BitConverter's form: two uppercase hex
            // digits per byte separated by hyphens, 47 characters for the 16-byte digest. This
            // string is stored with each document and used by zFktGetDocumentExists to find
            // existing copies.
            try
            {
                FileStream file = File.OpenRead(pfad);
                MD5CryptoServiceProvider csp = new MD5CryptoServiceProvider();
                byte[] md5dat = csp.ComputeHash(file);
                // The stream is released before the hash text is built so the file is no longer
                // held open.
                file.Close();
                return BitConverter.ToString(md5dat);
            }
            catch (Exception e)
            {
                zInsLog.zFktLogError(e);
                throw e;
            }
        }

        /// <summary>
        /// Funktion zum Bilden eines SHA1 Hashes.
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public string zFktGetSHA1Hash(string text)
        {
            // Encodes the text as ASCII, hashes it with SHA-1 and returns lowercase hex, two
            // digits per byte, 40 characters in all. Any failure, including null text, is logged
            // as a warning and yields an empty string instead of an exception.
            try
            {
                SHA1CryptoServiceProvider sha1Obj = new SHA1CryptoServiceProvider();
                string sha1 = null;
                byte[] textBytes = Encoding.ASCII.GetBytes(text);
                byte[] bytessha1Hash = sha1Obj.ComputeHash(textBytes);
                foreach (byte b in bytessha1Hash)
                {
                    // Base-16 conversion drops the leading zero, so byte 0x0A gives "a" and is
                    // padded to "0a" on the next line.
                    string strh = Convert.ToString(b, 16);
                    if (strh.Length == 1) strh = "0" + strh;
                    // sha1 starts as null; string concatenation treats null as empty, so the first
                    // byte's digits become the whole string.
                    sha1 += strh;
                }
                return sha1;
            }
            catch (Exception e)
            {
                zInsLog.zFktLogError(e, valriRex.CYRIBEXErrorLevel.Warning, "Fehler SHA-Erzeugung: nicht ausgegeben");
                return string.Empty;
            }
        }

        /// <summary>
        /// Funktion zum Erzeugen eines wiederhohlbaren PWD, welches als Basis für die Verschlüsselung verwendet wird.
        /// </summary>
        /// <returns></returns>
        private string zFktGetSerPW()
        {
            // Builds a string from the fixed character-code table and returns its SHA-1 hex. The
            // result is the same on every call and in every instance, which is what lets
            // zFktDecryptString reverse zFktEncryptString across processes.
            try
            {
                string sp = string.Empty;
                int[] test = new[] { 80, 76, 65, 67, 69, 72, 79, 76, 68, 69, 82 };
                // Appends each code as one character in table order.
                sp = test.Aggregate(sp, (current, t) => current + ((char)t).ToString());
                return zFktGetSHA1Hash(sp);
            }
            catch (Exception e)
            {
                zInsLog.zFktLogError(e, valriRex.CYRIBEXErrorLevel.Warning, "Fehler PW-Erzeugung für die verschlüsselten Instanzen: nicht ausgegeben");
                return string.Empty;
            }
        }

        /// <summary>
        /// Verschlusselungsfunktion, die anhand von Keys ein String in ein Byte-Array umwandelt.
        /// </summary>
        /// <param name="clearText"></param>
        /// <param name="Key"></param>
        /// <param name="IV"></param>
        /// <returns></returns>
        private byte[] EncryptString(byte[] clearText, byte[] Key, byte[] IV)
        {
            // Encrypts with Rijndael using the given key and IV and the algorithm's default mode
            // and padding, CBC with PKCS7. The 32-byte key and 16-byte IV match the sizes
            // zFktEncryptString derives for a 256-bit key and the default 128-bit block.
            try
            {
                MemoryStream ms_encrypt = new MemoryStream();
                Rijndael alg = Rijndael.Create();
                alg.Key = Key;
                alg.IV = IV;
                CryptoStream cs_encrypt = new CryptoStream(ms_encrypt, alg.CreateEncryptor(), CryptoStreamMode.Write);
                cs_encrypt.Write(clearText, 0, clearText.Length);
                // Closing the CryptoStream writes the final padded block; reading the MemoryStream
                // before this would miss the last block.
                cs_encrypt.Close();
                return ms_encrypt.ToArray();
            }
            catch (Exception e)
            {
                zInsLog.zFktLogError(e);
                throw e;
            }
        }

        /// <summary>
        /// Funktion zur Verschlüsselung eines Strings.
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public string zFktEncryptString(string text)
        {
            // Encrypts text as UTF-16 bytes with a key and IV derived from the built-in password
            // and the fixed salt, then produces URL-friendly Base64. Example: 10 characters give
            // 20 bytes, padded to 32 bytes, which become 44 Base64 characters.
            try
            {
                string sp = zFktGetSerPW();
                byte[] clearbytes;
                clearbytes = Encoding.Unicode.GetBytes(text);
                byte[] salt = new byte[] { 83, 65, 76, 84, 95, 80, 76, 65, 67, 69, 72, 79, 76, 68, 69, 82 };
                PasswordDeriveBytes pdb = new PasswordDeriveBytes(sp, salt);
                // Key and IV come from consecutive GetBytes calls on the same deriver, so the
                // order (32 bytes first, then 16) must match zFktDecryptString exactly.
                byte[] encryptedData = EncryptString(clearbytes, pdb.GetBytes(32), pdb.GetBytes(16));
                // Swapping '+' and '/' for '-' and '_' lets the text sit in a query string; '='
                // padding is kept and zFktDecryptString reverses the swap.
                return Convert.ToBase64String(encryptedData).Replace('+', '-').Replace('/', '_');
            }
            catch (Exception e)
            {
                zInsLog.zFktLogError(e);
                throw e;
            }
        }

        /// <summary>
        /// Entschlüsselung mittels Keys, die ein Byte-Array in einen String überführt.
        /// </summary>
        /// <param name="cipherData"></param>
        /// <param name="Key"></param>
        /// <param name="IV"></param>
        /// <returns></returns>
        private byte[] DecryptString(byte[] cipherData, byte[] Key, byte[] IV)
        {
            // Mirror of EncryptString with a decryptor; it has no catch of its own, so wrong keys
            // or damaged input surface as exceptions in zFktDecryptString, which logs them.
            MemoryStream ms_decrypt = new MemoryStream();
            Rijndael alg = Rijndael.Create();
            alg.Key = Key;
            alg.IV = IV;
            CryptoStream cs_decrypt = new CryptoStream(ms_decrypt, alg.CreateDecryptor(), CryptoStreamMode.Write);
            cs_decrypt.Write(cipherData, 0, cipherData.Length);
            // Close runs the final block and removes the padding; with a mismatched key this is
            // where a CryptographicException is normally raised.
            cs_decrypt.Close();
            return ms_decrypt.ToArray();
        }

        /// <summary>
        /// Funktion zur Entschlüsselung des vorher verschlüsselten Strings.
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public string zFktDecryptString(string text)
        {
            // Reverses zFktEncryptString: restores standard Base64 characters, derives the same
            // key and IV in the same order and decodes the bytes as UTF-16. Used to turn the
            // stored archive passwords into clear text for UNC connections and service calls; null
            // text throws, is logged and rethrown.
            try
            {
                string sp = zFktGetSerPW();
                byte[] cipherbytes = Convert.FromBase64String(text.Replace('-', '+').Replace('_', '/'));
                byte[] salt = new byte[] { 83, 65, 76, 84, 95, 80, 76, 65, 67, 69, 72, 79, 76, 68, 69, 82 };
                PasswordDeriveBytes pdb = new PasswordDeriveBytes(sp, salt);
                byte[] decryptedData = DecryptString(cipherbytes, pdb.GetBytes(32), pdb.GetBytes(16));
                return Encoding.Unicode.GetString(decryptedData);
            }
            catch (Exception e)
            {
                zInsLog.zFktLogError(e);
                throw e;
            }
        }
        /// <summary>
        /// Funktion zur Konstruktion des HTTP-URLs zum direkten Abruf.
        /// </summary>
        /// <param name="perid"></param>
        /// <param name="dokid"></param>
        /// <param name="archivid"></param>
        /// <param name="oriname"></param>
        /// <param name="ext"></param>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        private string zFktGetURL(int perid, string dokid, string archivid, string oriname, string ext, string username, string password)
        {
            // Builds a GetData download link whose single query value is the encrypted,
            // '¶'-separated ticket: person, archive, document, expiry, original name, type,
            // session user, session credential and the SQL connection's DataSource and Database
            // joined by a backslash. The expiry is local time from DateTime.Now plus ten minutes
            // in the German long date-and-time format "F".
            try
            {
                // Overwrites the shared baseurl field with the document's project URL plus the
                // nsddvservice path, so later error paths in this instance see this value.
                baseurl = zFktGetProjektUrl(false, dokid);
                // URL aufbauen:  Aufbau: [0]PersonID¶[1]ArchivID¶[2]DokumentID¶[3]UTC-Zeit_TimeOut¶[4]OrginalName¶[5]Dateityp¶[6]JALVELORUser¶[7]JALVELORUserPWD¶[8]DatenQuelle¶[9]Datenbank
                string url = baseurl + "/GetData?data=";

                // Verschlüsselung
                string val = perid + "¶" + archivid + "¶" + dokid + "¶" +
                             DateTime.Now.AddMinutes(10d).ToString("F", new CultureInfo("de-DE")) + "¶" +
                             oriname + "¶" + ext + "¶" + username + "¶" + password + "¶" +
                             zInsSQL.Connection.DataSource + @"\" + zInsSQL.Connection.Database;

                // The whole ticket is encrypted, so no field, including the credential, appears in
                // readable form in the URL.
                string enctext = zFktEncryptString(val);

                return url + enctext;
            }
            catch (Exception e)
            {
                zInsLog.zFktLogError(e);
                throw e;
            }
        }
        /// <summary>
        /// Funktion zur Ermittlung der URL je nach Dokument, bzw. Container.
        /// </summary>
        /// <param name="srvbase"></param>
        /// <param name="dokid"></param>
        /// <param name="conid"></param>
        /// <returns></returns>
        private string zFktGetProjektUrl(bool srvbase = false, string dokid = "", string conid = "", string auftrag = "", string gewerk = "")
        {
            // Picks the lookup by the first key given, in this order: document id, container id,
            // then order number together with trade number. Each query joins through the
            // order-trade and order tables to the project's url. Example: a project url U with
            // srvbase true gives U/nsdservice/Service.asmx.
            try
            {
                var query = "";

                // Arguments must not be null; the "" defaults keep Length checks working when a
                // key is omitted.
                if (dokid.Length > 0)
                {
                    query = "select tblProje.url from tblDvDok " +
                            "join tblAuftrGwerk on tblAuftrGwerk.ID_AufGw = tblDvDok.AufGw_ID " +
                            "join tblAuftr on tblAuftr.ID_Auftr = tblAuftrGwerk.Auftr_ID " +
                            "join tblProje on tblProje.ID_Proje = tblAuftr.Proje_ID " +
                            "where tblDvDok.ID_DvDok = '" + zFktSqlText(dokid) + "'";
                } else if (conid.Length > 0)
                {
                    query = "select tblProje.url from tblDvCon " +
                            "join tblAuftrGwerk on tblAuftrGwerk.ID_AufGw = tblDvCon.AufGw_ID " +
                            "join tblAuftr on tblAuftr.ID_Auftr = tblAuftrGwerk.Auftr_ID " +
                            "join tblProje on tblProje.ID_Proje = tblAuftr.Proje_ID " +
                            "where tblDvCon.ID_DvCon = '" + zFktSqlText(conid) + "'";
                } else if (auftrag.Length > 0 && gewerk.Length > 0)
                {
                    query = "select tblProje.url from tblAuftrGwerk " +
                            "join tblAuftr on tblAuftr.ID_Auftr = tblAuftrGwerk.Auftr_ID " +
                            "join tblGwerk on tblGwerk.ID_Gwerk = tblAuftrGwerk.Gwerk_ID " +
                            "join tblProje on tblProje.ID_Proje = tblAuftr.Proje_ID " +
                            "where tblAuftr.AuftragNr = '" + zFktSqlText(auftrag) + "' and tblGwerk.GewerkeNr = '" + zFktSqlText(gewerk) + "'";
                }

                // Rows[0] throws when no project matches, and that exception is logged and
                // rethrown; with no key supplied the query text stays empty.
                return zInsSQL.zFktGetDataFromSQL(query).Rows[0]["url"].ToString() + "/" + (srvbase ? nsdservice : nsddvservice);

            }
            catch (Exception e)
            {
                zInsLog.zFktLogError(e);
                throw e;
            }
        }
        /// <summary>
        /// Funktion zur Einstellung einer Datei in das ausgewählte Archiv.
        /// </summary>
        /// <param name="Dateipfad"></param>
        /// <param name="Archiv"></param>
        /// <param name="Ablagename"></param>
        /// <param name="User"></param>
        /// <param name="Domain"></param>
        /// <param name="Pwd"></param>
        /// <param name="TZ"></param>
        /// <returns></returns>
        public string zFktCreateFile(string Dateipfad, string Archiv, Guid Ablagename, string User, string Domain, string Pwd, string TZ)
        {
            // Copies the file into Archiv under a three-level numbered folder path and names it by
            // the GUID without extension, returning the relative path such as "3\5\2". At each
            // level it counts subfolders and descends into the folder named by that count, or
            // creates "1" if there are none. When the leaf holds more than 10000 files it climbs
            // up until a level with at most 10000 folders is found, creates the next number there
            // and fills lower levels with "1".
            string pfad = null;
            try
            {
                // Guid.Empty is rejected and ends at the "Ungültiger Ablagename" exception.
                if (Ablagename != null && Ablagename != Guid.Empty)
                {
                    // Pfad erstellen
                    if (TZ == null)
                    {
                        // A null separator falls back to the platform's directory separator.
                        TZ = Path.DirectorySeparatorChar.ToString();
                    }

                    for (int a = 1; a <= 3; a++)
                    {
                        // pfad is null on the first pass, so level one lists the archive root
                        // itself.
                        string[] dir = Directory.GetDirectories(Archiv + (pfad == null ? "" : TZ + pfad));
                        if (dir.Length > 0)
                        {
                            // The count is used as the folder name; with folders 1 to 5 this picks
                            // 5, the highest number, as long as folders are numbered without gaps.
                            pfad += (pfad == null ? "" : TZ) + dir.Length;
                            // The overflow check runs only after the third level was chosen from
                            // existing folders; freshly created folders start empty.
                            if (a == 3 && Directory.GetFiles(Archiv + TZ + pfad).Length > 10000)
                            {
                                int lastSeparator = -2;
                                int depth = 3;
                                // Example: leaf 3\5\2 is full and 3\5 has 2 folders, so pfad
                                // becomes 3\5, then 3\5\3 is created. If 3\5 had 10001 folders,
                                // the loop climbs to 3 and creates 3\6 and 3\6\1.
                                while (lastSeparator != -1)
                                {
                                    lastSeparator = pfad.LastIndexOf(TZ);
                                    pfad = lastSeparator != -1 ? pfad.Substring(0, lastSeparator) : "";
                                    // depth tracks how many levels pfad currently has; it starts
                                    // at 3 and drops by one per stripped segment.
                                    depth--;
                                    dir = Directory.GetDirectories(Archiv + TZ + pfad);
                                    if (dir.Length <= 10000)
                                    {
                                        pfad += TZ + (dir.Length + 1);
                                        Directory.CreateDirectory(Archiv + TZ + pfad);
                                        // After creating the new numbered folder pfad has one
                                        // level more, and the inner loop then adds "1" folders
                                        // until three levels exist.
                                        depth++;
                                        // Pfad ergänzen
                                        for (int i = depth; i < 3; i++)
                                        {
                                            pfad += TZ + 1;
                                            Directory.CreateDirectory(Archiv + TZ + pfad);
                                        }
                                        break;
                                    }
                                }
                                // Reached when even the top level has more than 10000 folders and
                                // no segment is left to strip.
                                if (lastSeparator == -1 && pfad.Equals("")) throw new Exception("Das Archiv ist voll.");
                            }
                        }
                        else
                        {
                            pfad += (pfad == null ? "" : TZ) + 1;
                            Directory.CreateDirectory(Archiv + TZ + pfad);
                        }
                    }

                    // Datei ablegen
                    if (!File.Exists(Archiv + TZ + pfad + TZ + Ablagename))
                    {
                        // File.Copy runs only after the existence check; an existing target name
                        // ends in the IOException below.
                        File.Copy(Dateipfad, Archiv + TZ + pfad + TZ + Ablagename);
                    }
                    else
                    {
                        throw new IOException("Die Datei: " + Archiv + TZ + pfad + TZ + Ablagename + " existiert bereits");
                    }

                    // The relative path, without archive root or file name, is what callers store
                    // and later combine with the GUID.
                    return pfad;
                }
                throw new Exception("Ungültiger Ablagename");
            }
            catch (Exception e)
            {
                // Before logging, the catch passes the computed target path to zFktDeleteFile,
                // which opens its own UNC connection.
                zFktDeleteFile(pfad + TZ + Ablagename, Archiv, User, Domain, Pwd, TZ);
                zInsLog.zFktLogError(e);
                throw e;
            }
        }

        /// <summary>
        /// Funktion zum Löschen einer Datei.
        /// </summary>
        /// <param name="Pfad"></param>
        /// <param name="Archiv"></param>
        /// <param name="User"></param>
        /// <param name="Domain"></param>
        /// <param name="Pwd"></param>
        /// <param name="TZ"></param>
        public void zFktDeleteFile(string Pfad, string Archiv, string User, string Domain, string Pwd, string TZ)
        {
            // Opens the share, deletes Archiv + TZ + Pfad if it exists, then removes now-empty
            // parent folders and closes the share. Pfad is a relative path ending in the file name
            // and must contain TZ, because its folder part is cut at the last separator; example:
            // "3\5\2\<guid>" yields "3\5\2".
            try
            {
                if (zInsUNC.zFktOpenConn(Archiv, User, Domain, Pwd))
                {
                    if (File.Exists(Archiv + TZ + Pfad)) File.Delete(Archiv + TZ + Pfad);

                    // Nichtmehr benutze Ordner löschen.
                    string p = Pfad.Substring(0, Pfad.LastIndexOf(TZ));
                    // Folder pruning runs whether or not the file existed, so a call after a
                    // partial store still tidies up empty folders.
                    zFktDeleteDirectory(p, TZ, Archiv);

                    zInsUNC.zFktCloseConn(Archiv, User, Domain, Pwd);
                }
                else
                {
                    // A failed open ends with this exception, which the catch logs and rethrows.
                    throw new Exception("Es konnte keine Verbindung zum Archiv hergestellt werden. ConnectionID fehlerhaft.");
                }
            }
            catch (Exception e)
            {
                zInsLog.zFktLogError(e);
                throw e;
            }
        }

        /// <summary>
        /// Funktion zum Löschen der benötigten Ordner.
        /// </summary>
        /// <param name="Pfad"></param>
        /// <param name="Trennzeichen"></param>
        /// <param name="Archiv"></param>
        private void zFktDeleteDirectory(string Pfad, string Trennzeichen, string Archiv)
        {
            // Walks from the given relative folder towards the archive root, deleting each folder
            // that exists and is empty and stopping at the first non-empty one. A missing folder
            // is skipped and its parent checked. Example: for "3\5\2", if 2 is empty and 5 still
            // holds 1, only 2 is removed. The archive root is never deleted because Pfad is
            // relative.
            try
            {
                if (!Pfad.Equals(""))
                {
                    if (Directory.Exists(Archiv + Trennzeichen + Pfad))
                    {
                        // GetFileSystemEntries counts both files and subfolders, so a folder
                        // holding either is kept.
                        if (Directory.GetFileSystemEntries(Archiv + Trennzeichen + Pfad).Length == 0)
                        {
                            // Directory.Delete without the recursive flag only removes empty
                            // folders, matching the check above.
                            Directory.Delete(Archiv + Trennzeichen + Pfad);

                            // neuen Pfad ermitteln
                            if (Pfad.Contains(Trennzeichen))
                                Pfad = Pfad.Substring(0, Pfad.LastIndexOf(Trennzeichen));
                            else return;
                            // Rekursive Funktion wird hier benötigt !!!
                            zFktDeleteDirectory(Pfad, Trennzeichen, Archiv);
                        }
                    }
                    else
                    {
                        // A folder that is already gone does not end the walk; its parent may
                        // still be empty and removable.
                        if (Pfad.Contains(Trennzeichen))
                            Pfad = Pfad.Substring(0, Pfad.LastIndexOf(Trennzeichen));
                        else return;
                        zFktDeleteDirectory(Pfad, Trennzeichen, Archiv);
                    }
                }
            }
            catch (Exception e)
            {
                zInsLog.zFktLogError(e);
                throw e;
            }

        }

        /// <summary>
        /// Searches containers (region "C") with the caller's key/value table. The field list comes
        /// from zFktGetKwFormLines in read mode, whose prio column always holds the default false,
        /// so no search key is mandatory here. Slots 0 to 6 follow the layout shared with
        /// zFktGetFieldsFromDok; slot 3, the single-record id there, stays null for a search.
        /// </summary>
        private DataTable zFktGetSearchContainerMask(string Mask, DataTable SearchKeys, bool ContView, bool aktiv, bool CYRIBEXWebClientOptimized)
        {
            try
            {
                // Parameter die für die Suche wichtig sind
                object[] data = zFktGetSearchPara(SearchKeys, zFktGetKwFormLines(Mask, true, true, "C"));

                if (data != null)
                {
                    // Mask key, not name, is passed; zFktGetMaskToken throws if the name has no
                    // match.
                    data[0] = zFktGetMaskToken(Mask);
                    data[1] = "C";
                    data[2] = persoid;
                    data[3] = null;
                    data[4] = CYRIBEXWebClientOptimized;
                    data[5] = ContView;
                    data[6] = aktiv;

                    return zInsSQL.zFktGetDataFromProc("prcNDvGetSearchRes", data);
                }
                // Reached when zFktGetSearchPara returned null because a table was missing or
                // lacked the key or prio columns.
                throw new Exception("Die übergebene Tabelle mit Suchschlüsseln genügt nicht den Anforderungen.");
            }
            catch (Exception e)
            {
                zInsLog.zFktLogError(e);
                throw e;
            }
        }
        /// <summary>
        /// Same flow as the container search with region "D", so fields and results are those of
        /// documents.
        /// </summary>
        private DataTable zFktGetSearchDocumentMask(string Mask, DataTable SearchKeys, bool ContView, bool aktiv, bool CYRIBEXWebClientOptimized)
        {
            try
            {
                // Parameter die für die Suche wichtig sind
                object[] data = zFktGetSearchPara(SearchKeys, zFktGetKwFormLines(Mask, true, true, "D"));

                if (data != null)
                {
                    data[0] = zFktGetMaskToken(Mask);
                    data[1] = "D";
                    data[2] = persoid;
                    data[3] = null;
                    data[4] = CYRIBEXWebClientOptimized;
                    data[5] = ContView;
                    data[6] = aktiv;

                    return zInsSQL.zFktGetDataFromProc("prcNDvGetSearchRes", data);
                }
                throw new Exception("Die übergebene Tabelle mit Suchschlüsseln genügt nicht den Anforderungen.");
            }
            catch (Exception e)
            {
                zInsLog.zFktLogError(e);
                throw e;
            }
        }
        /// <summary>
        /// Same flow as the container search with region "M".
        /// </summary>
        private DataTable zFktGetSearchSpecificMask(string Mask, DataTable SearchKeys, bool ContView, bool aktiv, bool CYRIBEXWebClientOptimized)
        {
            try
            {
                // Parameter die für die Suche wichtig sind
                object[] data = zFktGetSearchPara(SearchKeys, zFktGetKwFormLines(Mask, true, true, "M"));

                if (data != null)
                {
                    data[0] = zFktGetMaskToken(Mask);
                    data[1] = "M";
                    data[2] = persoid;
                    data[3] = null;
                    data[4] = CYRIBEXWebClientOptimized;
                    data[5] = ContView;
                    data[6] = aktiv;

                    return zInsSQL.zFktGetDataFromProc("prcNDvGetSearchRes", data);
                }
                throw new Exception("Die übergebene Tabelle mit Suchschlüsseln genügt nicht den Anforderungen.");
            }
            catch (Exception e)
            {
                zInsLog.zFktLogError(e);
                throw e;
            }
        }

        /// <summary>
        /// Same flow as the container search with region "O", used for object records.
        /// </summary>
        private DataTable zFktGetSearchObjectMask(string Mask, DataTable SearchKeys, bool ContView, bool aktiv, bool CYRIBEXWebClientOptimized)
        {
            try
            {
                // Parameter die für die Suche wichtig sind
                object[] data = zFktGetSearchPara(SearchKeys, zFktGetKwFormLines(Mask, true, true, "O"));

                if (data != null)
                {
                    data[0] = zFktGetMaskToken(Mask);
                    data[1] = "O";
                    data[2] = persoid;
                    data[3] = null;
                    data[4] = CYRIBEXWebClientOptimized;
                    data[5] = ContView;
                    data[6] = aktiv;

                    return zInsSQL.zFktGetDataFromProc("prcNDvGetSearchRes", data);
                }
                throw new Exception("Die übergebene Tabelle mit Suchschlüsseln genügt nicht den Anforderungen.");
            }
            catch (Exception e)
            {
                zInsLog.zFktLogError(e);
                throw e;
            }
        }

        #endregion Private Funktionen

        #region Geschützte Funktionen

        /// <summary>
        /// Funktion zur Überprüfung einer XML-Datei, ob in dem Root ein Fehlercode steht und ob die NameSpace übereinstimmt.
        /// </summary>
        /// <param name="file">Dateipfad zu einer XML-Datei</param>
        /// <returns>true wenn keine XML-Datei, sonst false</returns>
        public bool zFktGetHttpStringResult(string file)
        {
            // Detects an error reply written to a downloaded file. A file that does not parse as
            // XML returns true, meaning real content arrived. An XML file whose root is an element
            // named "string" in the service's namespace is deleted and its text thrown as the
            // error. Any other XML returns false. The checkout method uses it only for the
            // exception.
            try
            {
                XDocument doc = XDocument.Parse(File.ReadAllText(file));
                // Überprüfung, ob das Root einen String enthält mit einer speziellen NameSpace, um einen Fehlercode zurückgeben zu können.
                // Muss eine NameSpace sein, da sonst evtl. bei FehlerNachrichten diese als Fehlercode angenommen wird
                if (doc.Root != null &&
                    doc.Root.Name.LocalName == "string" && doc.Root.Name.Namespace == "http://gallenia-system.example/")
                {
                    // The error file is removed before the throw so no partial download is left at
                    // the target path.
                    File.Delete(file);
                    // This exception is not an XmlException, so the catch below logs and rethrows
                    // it instead of returning.
                    throw new Exception(doc.Root.Value);
                }
                return false;
            }
            catch (Exception e)
            {
                // Rückgabe wenn die Datei keine XML-Datei ist.
                if (e.GetType() == typeof(XmlException)) return true;
                zInsLog.zFktLogError(e);
                // File-read errors and the service error message both leave the method through
                // this rethrow.
                throw e;
            }

        }

        #endregion Funktionsbereich

        #region Öffentliche Funktionen (Doxis API)

        #region GET:

        /// <summary>
        /// Returns the full mask list; zFktGetMaskToken reads its "name" and "key" columns.
        /// </summary>
        public DataTable zFktGetKwFormsList()                                               // USER
        {
            try
            {
                // Abrufung der Masken
                return zInsSQL.zFktGetDataFromProc("prcNDvGetMasks");
            }
            catch (Exception e)
            {
                zInsLog.zFktLogError(e);
                throw e;
            }
        }

        /// <summary>
        /// With Read false, returns the field definitions from prcNDvGetMaskLines for the mask
        /// name, prio flag and region. With Read true, it calls prcNDvGetDcLines for an empty
        /// document id and the mask key and turns each column of the result into a row with key =
        /// column name, empty data and, if requested, prio = false. Example: result columns A and B
        /// give rows (A, null, false) and (B, null, false).
        /// </summary>
        public DataTable zFktGetKwFormLines(string Mask, bool PrioFields = false, bool Read = false, string FieldRegion = "O") // USER
        {
            try
            {
                // A null region is replaced by "O" in both modes.
                if (!Read) return zInsSQL.zFktGetDataFromProc("prcNDvGetMaskLines", new object[] { Mask, PrioFields, FieldRegion ?? "O" });
                // Only the column set of this result is used; its rows are ignored.
                DataTable dtx = zInsSQL.zFktGetDataFromProc("prcNDvGetDcLines", new object[] { Guid.Empty, FieldRegion ?? "O", 0, zFktGetMaskToken(Mask) });
                DataTable dt = new DataTable();
                dt.Columns.Add("key");
                dt.Columns.Add("data");
                if (PrioFields)
                {
                    // DefaultValue false means every row built below has prio false, because the
                    // loop never sets it.
                    DataColumn dc = new DataColumn("prio", typeof(bool)) { DefaultValue = false };
                    dt.Columns.Add(dc);
                }

                foreach (DataColumn c in dtx.Columns)
                {
                    DataRow dr = dt.NewRow();
                    dr["key"] = c.ColumnName;
                    dt.Rows.Add(dr);
                }
                return dt;
            }
            catch (Exception e)
            {
                zInsLog.zFktLogError(e);
                throw e;
            }

        }

        /// <summary>
        /// Finds the mask name through document, container, code and mask tables; a found name
        /// replaces the Mask argument. The argument is only used when the document is not linked
        /// yet, and with neither a link nor a Mask the method throws.
        /// </summary>
        public DataTable zFktGetKwFormLinesFromDok(string DokID, bool PrioFields = false, string FieldRegion = "O", string Mask = null) // USER
        {
            try
            {
                string cmd = "SELECT tblMaske.Bezeichnung Maske FROM tblDvDok JOIN tblDvCon ON tblDvCon.ID_DvCon = tblDvDok.DvCon_ID JOIN tblKenZi ON tblKenZi.ID_KenZi = tblDvCon.KenZi_ID JOIN tblMaske ON tblKenZi.Maske_ID = tblMaske.ID_Maske WHERE tblDvDok.ID_DvDok = '" + zFktSqlText(DokID) + "'";
                DataTable dt = zInsSQL.zFktGetDataFromSQL(cmd);
                // The database value wins over the caller's Mask when both exist.
                if (dt.Rows.Count > 0) Mask = dt.Rows[0]["Maske"].ToString();

                if (Mask != null) return zInsSQL.zFktGetDataFromProc("prcNDvGetMaskLines", new object[] { Mask, PrioFields, FieldRegion ?? "O" });
                throw new Exception("Die Maske konnte nicht ermittelt werden.");
            }
            catch (Exception e)
            {
                zInsLog.zFktLogError(e);
                throw e;
            }
        }

        /// <summary>
        /// Looks up the container's mask via its code entry and passes that Maske_ID, as a string,
        /// as the mask argument of prcNDvGetMaskLines; an unknown container throws.
        /// </summary>
        public DataTable zFktGetKwFormLinesFromCon(string ConID, bool PrioFields = false, string FieldRegion = "O")         // USER
        {
            try
            {
                string cmd = "SELECT Maske_ID Maske FROM tblDvCon JOIN tblKenZi ON tblKenZi.ID_KenZi = tblDvCon.KenZi_ID WHERE tblDvCon.ID_DvCon = '" + zFktSqlText(ConID) + "'";
                DataTable dt = zInsSQL.zFktGetDataFromSQL(cmd);
                if (dt.Rows.Count > 0) return zInsSQL.zFktGetDataFromProc("prcNDvGetMaskLines", new object[] { dt.Rows[0]["Maske"].ToString(), PrioFields, FieldRegion ?? "O" });
                throw new Exception("Die Maske konnte nicht ermittelt werden.");
            }
            catch (Exception e)
            {
                zInsLog.zFktLogError(e);
                throw e;
            }
        }

        /// <summary>
        /// Finds documents whose stored MD5 matches the file's content, optionally limited to one
        /// project number; empty and null project numbers both search without it. Returns the ids,
        /// or null rather than an empty list when nothing matches. The ID_DvDok column must hold
        /// uniqueidentifier values for the Guid cast.
        /// </summary>
        public List<Guid> zFktGetDocumentExists(string File, string ProjektNr = null)                    // USER 
        {
            try
            {
                if (System.IO.File.Exists(File))
                {
                    object[] prmlst;
                    if (ProjektNr == null || ProjektNr.Equals("")) prmlst = new object[] { zFktGetMD5(File) };
                    else prmlst = new object[] { zFktGetMD5(File), ProjektNr };

                    DataTable result = zInsSQL.zFktGetDataFromProc("prcNDvGetDocuments", prmlst);
                    if (result.Rows.Count > 0)
                    {
                        return result.Rows.Cast<DataRow>().Select(dr => (Guid)dr["ID_DvDok"]).ToList();
                    }
                    return null;
                }
                throw new Exception("Die übergebene Datei " + File + " konnte nicht gefunden werden.");
            }
            catch (Exception e)
            {
                zInsLog.zFktLogError(e);
                throw e;
            }

        }

        /// <summary>
        /// Returns the Typ of the first row from prcNDvGetDcExtension, which the create methods
        /// store uppercased or as "UNDEF".
        /// </summary>
        public string zFktGetDocumentExtension(string DokID)                                              // USER
        {
            try
            {
                DataTable result = zInsSQL.zFktGetDataFromProc("prcNDvGetDcExtension", new object[] { DokID });
                if (result.Rows.Count > 0)
                {
                    return result.Rows[0]["Typ"].ToString();
                }
                throw new Exception("Die DokumentID konnte nicht gefunden werden.");
            }
            catch (Exception e)
            {
                zInsLog.zFktLogError(e);
                throw e;
            }
        }

        /// <summary>
        /// Asks prcNDvCheckoutDc for the document's file name, type and archive, then builds a
        /// GetData URL with a ten-minute ticket. Without Download it returns only that URL. With
        /// Download it fetches the file to the target path, checks for an error reply and returns
        /// the path. Example: Pfad "C:\out", name "Plan", type "PDF" gives C:\out\Plan.PDF; type
        /// "UNDEF" or empty adds no extension.
        /// </summary>
        public string zFktGetDocumentCheckout(string DokID, string Pfad = "", bool Download = false)                        // USER
        {
            try
            {
                DataTable dt = zInsSQL.zFktGetDataFromProc("prcNDvCheckoutDc", new object[] { DokID, persoid });
                if (dt.Rows.Count > 0)
                {
                    string url;
                    string oriname = dt.Rows[0]["Dateiname"].ToString();
                    string typ = dt.Rows[0]["Typ"].ToString();
                    string archiv = dt.Rows[0]["EloAr_ID"].ToString();
                    // An empty stored file name means no file is attached, which ends in the "Das
                    // Dokument konnte nicht gefunden werden" exception.
                    if (!oriname.Equals(""))
                    {
                        url = zFktGetURL(persoid, DokID, archiv, oriname, typ, user, pass);
                        // With no Pfad the target name is a fresh temp file name with the
                        // extension appended.
                        var filepath = Pfad == ""
                            ? Path.GetTempFileName() + (typ == "" || typ.Equals("UNDEF") ? "" : "." + typ)
                            : Path.Combine(Pfad, oriname + (typ == "" || typ.Equals("UNDEF") ? "" : "." + typ));
                        if (!Download) return url;

                        WebClient wc = new WebClient();
                        wc.DownloadFile(url, filepath);

                        // Throws the service's error text if the download was an error reply; the
                        // boolean result is not needed here.
                        zFktGetHttpStringResult(filepath);

                        return filepath;
                    }
                    throw new Exception("Das Dokument konnte nicht gefunden werden.");
                }
                throw new Exception("Die DokumentID konnte nicht gefunden werden.");
            }
            catch (Exception e)
            {
                zInsLog.zFktLogError(e);
                throw e;
            }
        }

        /// <summary>
        /// Container field values for one record, region "C", read under the session's person id.
        /// </summary>
        public DataTable zFktGetKwFormContainerLines(string DokID)                                                      // USER
        {
            try
            {
                return zInsSQL.zFktGetDataFromProc("prcNDvGetDcLines", new object[] { DokID, "C", persoid });
            }
            catch (Exception e)
            {
                zInsLog.zFktLogError(e);
                throw e;
            }
        }
        /// <summary>
        /// Document field values, region "D"; same procedure and arguments as the container variant
        /// apart from the region letter.
        /// </summary>
        public DataTable zFktGetKwFormDocumentLines(string DokID)                                                       // USER
        {
            try
            {
                return zInsSQL.zFktGetDataFromProc("prcNDvGetDcLines", new object[] { DokID, "D", persoid });
            }
            catch (Exception e)
            {
                zInsLog.zFktLogError(e);
                throw e;
            }
        }
        /// <summary>
        /// Field values for region "M" of one record.
        /// </summary>
        public DataTable zFktGetKwFormMSpecLines(string DokID)                                                          // USER
        {
            try
            {
                return zInsSQL.zFktGetDataFromProc("prcNDvGetDcLines", new object[] { DokID, "M", persoid });
            }
            catch (Exception e)
            {
                zInsLog.zFktLogError(e);
                throw e;
            }
        }

        /// <summary>
        /// Object field values, region "O", as written by the object create methods through
        /// prcNDvInsertObj.
        /// </summary>
        public DataTable zFktGetKwFormObjectLines(string DokID)                                                          // USER
        {
            try
            {
                return zInsSQL.zFktGetDataFromProc("prcNDvGetDcLines", new object[] { DokID, "O", persoid });
            }
            catch (Exception e)
            {
                zInsLog.zFktLogError(e);
                throw e;
            }

        }

        /// <summary>
        /// Calls the search procedure for one record instead of a mask: mask slot null, region "D",
        /// and the id in slot 3, where a null id is sent as the empty GUID string. Slot 4 is false
        /// here and true in the web-client variant.
        /// </summary>
        public DataTable zFktGetFieldsFromDok(string ConID, bool ContView, bool aktiv)
        {
            try
            {
                return zInsSQL.zFktGetDataFromProc("prcNDvGetSearchRes", new object[] { null, "D", persoid, ConID ?? Guid.Empty.ToString(), false, ContView, aktiv });
            }
            catch (Exception e)
            {
                zInsLog.zFktLogError(e);
                throw e;
            }
        }
        /// <summary>
        /// Same single-record call as zFktGetFieldsFromDok with the web-client flag set to true.
        /// </summary>
        public DataTable zFktGetFieldsFromDokForWebC(string DokID, bool ContView, bool aktiv)
        {
            try
            {
                return zInsSQL.zFktGetDataFromProc("prcNDvGetSearchRes", new object[] { null, "D", persoid, DokID ?? Guid.Empty.ToString(), true, ContView, aktiv });
            }
            catch (Exception e)
            {
                zInsLog.zFktLogError(e);
                throw e;
            }
        }

        /// <summary>
        /// Public container search; the web-client flag passed to slot 4 is false.
        /// </summary>
        public DataTable zFktGetSearchContainerMask(string Mask, DataTable SearchKeys, bool ContView, bool aktiv)
        {
            return zFktGetSearchContainerMask(Mask, SearchKeys, ContView, aktiv, false);
        }
        /// <summary>
        /// Same container search with the web-client flag true, the only difference from the plain
        /// variant.
        /// </summary>
        public DataTable zFktGetSearchContainerMaskForWebC(string Mask, DataTable SearchKeys, bool ContView, bool aktiv)
        {
            return zFktGetSearchContainerMask(Mask, SearchKeys, ContView, aktiv, true);
        }

        /// <summary>
        /// Public document search with the web-client flag false; the ForWebC variant below passes
        /// true.
        /// </summary>
        public DataTable zFktGetSearchDocumentMask(string Mask, DataTable SearchKeys, bool ContView, bool aktiv)
        {
            return zFktGetSearchDocumentMask(Mask, SearchKeys, ContView, aktiv, false);
        }
        public DataTable zFktGetSearchDocumentMaskForWebC(string Mask, DataTable SearchKeys, bool ContView, bool aktiv)
        {
            return zFktGetSearchDocumentMask(Mask, SearchKeys, ContView, aktiv, true);
        }

        /// <summary>
        /// Public region "M" search; the two public variants differ only in the web-client flag.
        /// </summary>
        public DataTable zFktGetSearchSpecificMask(string Mask, DataTable SearchKeys, bool ContView, bool aktiv)
        {
            return zFktGetSearchSpecificMask(Mask, SearchKeys, ContView, aktiv, false);
        }
        public DataTable zFktGetSearchSpecificMaskForWebC(string Mask, DataTable SearchKeys, bool ContView, bool aktiv)
        {
            return zFktGetSearchSpecificMask(Mask, SearchKeys, ContView, aktiv, true);
        }

        /// <summary>
        /// Object search with the web-client flag true.
        /// </summary>
        public DataTable zFktGetSearchObjectMaskForWebC(string Mask, DataTable SearchKeys, bool ContView, bool aktiv)
        {
            return zFktGetSearchObjectMask(Mask, SearchKeys, ContView, aktiv, true);
        }

        /// <summary>
        /// Object search with the web-client flag false.
        /// </summary>
        public DataTable zFktGetSearchObjectMask(string Mask, DataTable SearchKeys, bool ContView, bool aktiv)
        {
            return zFktGetSearchObjectMask(Mask, SearchKeys, ContView, aktiv, false);
        }

        /// <summary>
        /// Runs the container search, then loads prcNDvGetDcHistory for each hit and adds it to the
        /// set as a table named by that hit's DokID. The result rows must have a DokID column; an
        /// empty search gives an empty DataSet, and a DokID appearing twice makes Tables.Add throw
        /// because table names must be unique.
        /// </summary>
        public DataSet zFktGetContainerHistory(string Mask, DataTable SearchKeys, bool ContView, bool aktiv)        // USER
        {
            try
            {
                DataSet returnds = new DataSet();
                foreach (DataRow dr in zFktGetSearchContainerMask(Mask, SearchKeys, ContView, aktiv).Rows)
                {
                    DataTable tdt = zInsSQL.zFktGetDataFromProc("prcNDvGetDcHistory", new object[] { "C", dr["DokID"] });
                    tdt.TableName = dr["DokID"].ToString();
                    returnds.Tables.Add(tdt);
                }
                return returnds;
            }
            catch (Exception e)
            {
                zInsLog.zFktLogError(e);
                throw e;
            }
        }

        /// <summary>
        /// Same as the container history with the document search and history type "D".
        /// </summary>
        public DataSet zFktGetDocumentHistory(string Mask, DataTable SearchKeys, bool ContView, bool aktiv)        // USER
        {
            try
            {
                DataSet returnds = new DataSet();
                foreach (DataRow dr in zFktGetSearchDocumentMask(Mask, SearchKeys, ContView, aktiv).Rows)
                {
                    DataTable tdt = zInsSQL.zFktGetDataFromProc("prcNDvGetDcHistory", new object[] { "D", dr["DokID"] });
                    tdt.TableName = dr["DokID"].ToString();
                    returnds.Tables.Add(tdt);
                }
                return returnds;
            }
            catch (Exception e)
            {
                zInsLog.zFktLogError(e);
                throw e;
            }
        }

        /// <summary>
        /// Same pattern for region "M": one history table per search hit, named by its DokID.
        /// </summary>
        public DataSet zFktGetMSpecHistory(string Mask, DataTable SearchKeys, bool ContView, bool aktiv)          // USER
        {
            try
            {

                DataSet returnds = new DataSet();
                foreach (DataRow dr in zFktGetSearchSpecificMask(Mask, SearchKeys, ContView, aktiv).Rows)
                {
                    DataTable tdt = zInsSQL.zFktGetDataFromProc("prcNDvGetDcHistory", new object[] { "M", dr["DokID"] });
                    tdt.TableName = dr["DokID"].ToString();
                    returnds.Tables.Add(tdt);
                }
                return returnds;
            }
            catch (Exception e)
            {
                zInsLog.zFktLogError(e);
                throw e;
            }


        }

        /// <summary>
        /// Object history: one prcNDvGetDcHistory table of type "O" per object search hit.
        /// </summary>
        public DataSet zFktGetObjectHistory(string Mask, DataTable SearchKeys, bool ContView, bool aktiv)
        {
            try
            {
                DataSet returnds = new DataSet();
                foreach (DataRow dr in zFktGetSearchObjectMask(Mask, SearchKeys, ContView, aktiv).Rows)
                {
                    DataTable tdt = zInsSQL.zFktGetDataFromProc("prcNDvGetDcHistory", new object[] { "O", dr["DokID"] });
                    tdt.TableName = dr["DokID"].ToString();
                    returnds.Tables.Add(tdt);
                }
                return returnds;
            }
            catch (Exception e)
            {
                zInsLog.zFktLogError(e);
                throw e;
            }
        }
        #endregion GET

        #region SET
        /// <summary>
        /// Stores a file into the archive of the given container and registers it as a new
        /// document. The steps are: look up archive and mask through prcNDvGetArchiv in mode 0, get
        /// the status category for the mask, copy the file over a UNC connection, then call
        /// prcNDvInsertDok with 20 arguments. Returns the new document GUID, which is also the file
        /// name in the archive. Omitted optional fields are sent as "#copy#".
        /// </summary>
        public Guid zFktSetDocumentCreate(string File, string ConID, int scanrid, string Firma = null,   // USER
            string Ersteller = null, string Datum = null, string DokStatus = null, string Barcode = null, string KKS = null, string DCC = null)
        {
            string pfad = null;
            // Declared outside the try so the catch can rebuild the stored file's path for
            // cleanup.
            Guid dokid = Guid.Empty;
            // Variabeln (Trennzeichen, Archivpfad, Archivuser, Archivdomain, Archivpasswort, Projektnr)
            var tz = Path.DirectorySeparatorChar.ToString();
            string arch = null;
            string user = null;
            string domain = null;
            string pwd = null;

            try
            {
                // Dateiinfomationen
                if (System.IO.File.Exists(File))
                {
                    string oriname = Path.GetFileNameWithoutExtension(File);
                    string ext = Path.GetExtension(File);
                    // Extensions are stored without the dot: ".pdf" becomes "pdf", and a file
                    // without an extension gives "".
                    if (ext != null && ext.StartsWith(".")) ext = ext.Substring(1);
                    dokid = Guid.NewGuid();

                    DataTable dt = zInsSQL.zFktGetDataFromProc("prcNDvGetArchiv", new object[] { 0, ConID });

                    // prcNDvGetArchiv signals its own errors by returning a "Log" column, whose
                    // text is thrown in the else branch.
                    if (dt.Rows.Count > 0 && !dt.Columns.Contains("Log"))
                    {
                        string maske_id = dt.Rows[0]["MK"].ToString();
                        string aufgw_id = dt.Rows[0]["AufGw_ID"].ToString();
                        // Builds the share root \\Server\Root from the archive row, using the
                        // separator twice for the UNC prefix.
                        arch = tz + tz + dt.Rows[0]["Server"] + tz + dt.Rows[0]["Root"];
                        user = dt.Rows[0]["User"].ToString();
                        // The archive password is stored encrypted and only decrypted here for the
                        // UNC connection.
                        pwd = zFktDecryptString(dt.Rows[0]["Pwd"].ToString());
                        domain = dt.Rows[0]["Domain"].ToString();

                        //Statusabfrage
                        DataTable sdt = zInsSQL.zFktGetDataFromSQL("SELECT dbo.fktGetNDvDokStatusKatID('" + maske_id + "') SK");
                        // A status query returning no row stops the insert before any file is
                        // copied.
                        if (sdt.Rows.Count > 0)
                        {
                            // UNC-Verbindung aufbauen
                            if (zInsUNC.zFktOpenConn(arch, user, domain, pwd))
                            {
                                // Datei einstellen
                                pfad = zFktCreateFile(File, arch, dokid, user, domain, pwd, tz);
                                // UNC-Verbindung schließen
                                zInsUNC.zFktCloseConn(arch, user, domain, pwd);

                                // Einstellen des Dokuments
                                if (pfad != null)
                                {
                                    // DB für ELO
                                    object[] data = new object[20];
                                    // Slots 0 to 12 are fixed arguments (status category, two
                                    // flags, order-trade, container, id, path, name, MD5, type,
                                    // person, scanner id, time); staticcount marks where the seven
                                    // metadata slots start, giving 13 + 7 = 20.
                                    data[0] = sdt.Rows[0]["SK"];
                                    data[1] = true;
                                    data[2] = true;
                                    data[3] = aufgw_id;
                                    data[4] = ConID;
                                    data[5] = dokid;
                                    data[6] = pfad;
                                    data[7] = oriname;
                                    data[8] = zFktGetMD5(File);
                                    // Type is stored uppercased, so "pdf" becomes "PDF"; no
                                    // extension becomes "UNDEF", the value checkout treats as no
                                    // extension.
                                    data[9] = ext.Equals("") ? "UNDEF" : ext.ToUpper();
                                    data[10] = persoid;
                                    data[11] = scanrid;
                                    data[12] = DateTime.Now;
                                    const int d = staticcount;
                                    // A null argument becomes the "#copy#" marker rather than
                                    // null.
                                    data[d] = Firma ?? "#copy#";
                                    data[d + 1] = Ersteller ?? "#copy#";
                                    data[d + 2] = Datum ?? "#copy#";
                                    data[d + 3] = Barcode ?? "#copy#";
                                    data[d + 4] = DokStatus ?? "#copy#";
                                    data[d + 5] = DCC ?? "#copy#";
                                    data[d + 6] = KKS ?? "#copy#";

                                    zInsSQL.zFktGetDataFromProc("prcNDvInsertDok", data);
                                }
                                else throw new Exception("Die Datei konnte nicht im Archiv abgelegt werden");
                            }
                            else throw new Exception("Es konnte keine Verbindung zum Archiv hergestellt werden. ConnectionID fehlerhaft.");
                        }
                        else throw new Exception("Statuskategorie konnte nicht bestimmt werden");
                    }
                    else
                    {
                        // Passes the procedure's own error text on as the exception message.
                        if (dt.Rows.Count > 0 && dt.Columns.Contains("Log")) throw new Exception(dt.Rows[0]["Log"].ToString());
                        throw new Exception("prcNDvGetArchiv - Ausführung endete mit einem unerwarteten Ergebnis.");
                    }
                }
                else throw new Exception("Die einzustellende Datei " + File + " konnte nicht gefunden werden.");
                return dokid;
            }
            catch (Exception e)
            {
                // Datei löschen falls schon abgelegt
                if (pfad != null)
                {
                    // Runs only when the file was already copied, i.e. pfad is set; failures
                    // inside zFktCreateFile leave pfad null and are cleaned up there.
                    zFktDeleteFile(pfad + tz + dokid, arch, user, domain, pwd, tz);
                }

                zInsLog.zFktLogError(e);
                throw e;
            }
        }
        /// <summary>
        /// Same registration as zFktSetDocumentCreate, but the file is posted base64-encoded to the
        /// project service's UploadData and the service's reply is taken as the stored relative
        /// path. Both service bases come from the container's project before the try, so a failed
        /// lookup is logged inside zFktGetProjektUrl and not cleaned up here.
        /// </summary>
        public Guid zFktSetDocumentCreateRemote(string File, string ConID, int scanrid, string Firma = null,   // USER
        string Ersteller = null, string Datum = null, string DokStatus = null, string Barcode = null, string KKS = null, string DCC = null)
        {
            string pfad = null;
            Guid dokid = Guid.Empty;
            // Variabeln (Trennzeichen, Archivpfad, Archivuser, Archivdomain, Archivpasswort, Projektnr)
            var tz = Path.DirectorySeparatorChar.ToString();
            string arch = null;
            string user = null;
            string domain = null;
            string pwd = null;

            // baseurl is used only by the cleanup path below; the upload goes to srvbaseurl.
            baseurl = zFktGetProjektUrl(false, "", ConID);
            srvbaseurl = zFktGetProjektUrl(true, "", ConID);

            try
            {
                // Dateiinfomationen
                if (System.IO.File.Exists(File))
                {
                    string oriname = Path.GetFileNameWithoutExtension(File);
                    string ext = Path.GetExtension(File);
                    if (ext != null && ext.StartsWith(".")) ext = ext.Substring(1);
                    dokid = Guid.NewGuid();

                    DataTable dt = zInsSQL.zFktGetDataFromProc("prcNDvGetArchiv", new object[] { 0, ConID });

                    if (dt.Rows.Count > 0 && !dt.Columns.Contains("Log"))
                    {
                        string maske_id = dt.Rows[0]["MK"].ToString();
                        string aufgw_id = dt.Rows[0]["AufGw_ID"].ToString();
                        arch = tz + tz + dt.Rows[0]["Server"] + tz + dt.Rows[0]["Root"];
                        user = dt.Rows[0]["User"].ToString();
                        pwd = zFktDecryptString(dt.Rows[0]["Pwd"].ToString());
                        domain = dt.Rows[0]["Domain"].ToString();

                        //Statusabfrage
                        DataTable sdt = zInsSQL.zFktGetDataFromSQL("SELECT dbo.fktGetNDvDokStatusKatID('" + maske_id + "') SK");
                        if (sdt.Rows.Count > 0)
                        {
                            // The WebClient is disposed when the upload finishes, before the
                            // database insert.
                            using (WebClient wc = new WebClient())
                            {
                                // The whole file is read into memory and Base64 grows it by a
                                // third, so a 3 MB file is sent as about 4 MB of text.
                                string base64 = Convert.ToBase64String(System.IO.File.ReadAllBytes(File));
                                string srvname = "select @@SERVERNAME";
                                // Server and database names come from @@SERVERNAME and db_name()
                                // here, unlike the download ticket, which uses the connection's
                                // DataSource.
                                string sn = zInsSQL.zFktGetDataFromSQL(srvname).Rows[0][0].ToString();
                                string dbname = "select db_name()";
                                string dbn = zInsSQL.zFktGetDataFromSQL(dbname).Rows[0][0].ToString();
                                var parameters = new System.Collections.Specialized.NameValueCollection
                                {
                                    { "Archiv", arch },
                                    { "DVUser", user },
                                    { "DVPwd", pwd },
                                    { "User", this.user },
                                    { "Pwd", this.pass },
                                    { "Domain", domain },
                                    { "TZ", tz },
                                    { "ID", dokid.ToString() },
                                    { "File", base64 },
                                    { "DB", sn + "\\" + dbn }
                                };
                                // The form carries the archive credentials, the session user and
                                // credential, the separator, the new id and the database name.
                                byte[] responsebytes = wc.UploadValues(srvbaseurl + "/UploadData", parameters);
                                string responsebody = Encoding.UTF8.GetString(responsebytes);
                                // Only the literal reply "error" counts as a failure; any other
                                // text, including an empty one, is kept as the path.
                                if (responsebody == "error") throw new Exception("Die Datei konnte nicht ins Archiv geschrieben werden");
                                pfad = responsebody;
                            }

                            // Einstellen des Dokuments
                            if (pfad != null)
                            {
                                // DB für ELO
                                object[] data = new object[20];
                                data[0] = sdt.Rows[0]["SK"];
                                data[1] = true;
                                data[2] = true;
                                data[3] = aufgw_id;
                                data[4] = ConID;
                                data[5] = dokid;
                                data[6] = pfad;
                                data[7] = oriname;
                                data[8] = zFktGetMD5(File);
                                data[9] = ext.Equals("") ? "UNDEF" : ext.ToUpper();
                                data[10] = persoid;
                                data[11] = scanrid;
                                data[12] = DateTime.Now;
                                const int d = staticcount;
                                data[d] = Firma ?? "#copy#";
                                data[d + 1] = Ersteller ?? "#copy#";
                                data[d + 2] = Datum ?? "#copy#";
                                data[d + 3] = Barcode ?? "#copy#";
                                data[d + 4] = DokStatus ?? "#copy#";
                                data[d + 5] = DCC ?? "#copy#";
                                data[d + 6] = KKS ?? "#copy#";

                                zInsSQL.zFktGetDataFromProc("prcNDvInsertDok", data);
                            }
                            else throw new Exception("Die Datei konnte nicht im Archiv abgelegt werden");
                        }
                        else throw new Exception("Statuskategorie konnte nicht bestimmt werden");
                    }
                    else
                    {
                        if (dt.Rows.Count > 0 && dt.Columns.Contains("Log")) throw new Exception(dt.Rows[0]["Log"].ToString());
                        throw new Exception("prcNDvGetArchiv - Ausführung endete mit einem unerwarteten Ergebnis.");
                    }
                }
                else throw new Exception("Die einzustellende Datei " + File + " konnte nicht gefunden werden.");
                return dokid;
            }
            catch (Exception e)
            {
                // Datei löschen falls schon abgelegt
                if (pfad != null)
                {
                    // Cleanup asks the document service to delete the stored file with an
                    // encrypted six-field ticket: file path, archive, archive user, domain,
                    // password and separator.
                    string url = baseurl + "/DeleteFile?data=" + zFktEncryptString(pfad + tz + dokid + "¶" + arch + "¶" + user + "¶" + domain + "¶" + pwd + "¶" + tz);
                    using (WebClient wc = new WebClient())
                    {
                        wc.DownloadString(url);
                    }
                }

                zInsLog.zFktLogError(e);
                throw e;
            }
        }

        /// <summary>
        /// Creates a document with field values checked against the mask's document field
        /// definitions. Priority fields must have a value, and the mask must equal the mask of the
        /// container's code. The array has one slot per field after the 13 fixed ones; for example
        /// 3 fields give 16 slots with values in 13 to 15. No file is copied until all checks pass.
        /// </summary>
        public Guid zFktSetDocumentCreate(string File, string ConID, string Mask, DataTable MaskLines, int scanrid)
        {
            string pfad = null;
            Guid dokid = Guid.Empty;
            // Variabeln (Trennzeichen, Archivpfad, Archivuser, Archivdomain, Archivpasswort, Projektnr)
            var tz = Path.DirectorySeparatorChar.ToString();
            string arch = null;
            string user = null;
            string domain = null;
            string pwd = null;
            try
            {
                // Dateiinfomationen
                if (System.IO.File.Exists(File))
                {
                    string oriname = Path.GetFileNameWithoutExtension(File);
                    string ext = Path.GetExtension(File) ?? "";
                    if (ext.StartsWith(".")) ext = ext.Substring(1);
                    // KwForm besorgen
                    string kwpar = zFktGetMaskToken(Mask);
                    // Reads definitions (Read false) so the prio column reflects the real required
                    // flags.
                    DataTable kwt = zFktGetKwFormLines(Mask, true, false, "D");
                    // Prüfung der Parameter den geholten Masken-Zeilen übereinstimmen
                    if (kwt.Rows.Count > 0)
                    {
                        object[] data = new object[kwt.Rows.Count + staticcount];

                        for (int a = 0; a < kwt.Rows.Count; a++)
                        {
                            DataRow row = kwt.Rows[a];
                            // The field key is used as a LIKE pattern on the caller's table, and
                            // only the first matching row is used.
                            DataRow[] search = MaskLines.Select("key like '" + row["key"] + "'");
                            if (search.Length > 0)
                            {
                                // For priority fields, null, blank or the exact uppercase text
                                // "NULL" all count as missing.
                                if ((bool)row["prio"] && (search[0]["data"] == null || search[0]["data"].ToString().Trim().Equals("") ||
                                                          search[0]["data"].ToString().Trim().Equals("NULL")))
                                    throw new Exception("Das Prioritätsfeld " + row["key"] + " besitzt keinen gültigen Wert.");
                                // Blank values become null; other values are passed unchanged,
                                // without trimming.
                                data[a + staticcount] = search[0]["data"].ToString().Trim() == "" ? null : search[0]["data"];
                            }
                            else
                            {
                                if ((bool)row["prio"]) throw new Exception("Das Prioritätsfeld " + row["key"] + " besitzt keinen gültigen Wert.");
                                data[a + staticcount] = null;
                            }
                        }

                        // The id is created only after field validation, so a failure above leaves
                        // dokid empty.
                        dokid = Guid.NewGuid();

                        DataTable dt = zInsSQL.zFktGetDataFromProc("prcNDvGetArchiv", new object[] { 0, ConID });
                        if (dt.Rows.Count > 0 && !dt.Columns.Contains("Log"))
                        {
                            // Compares the requested mask key with the mask key of the container's
                            // code; a mismatch ends with the "nicht kombinierbar" exception.
                            if (kwpar.Equals(dt.Rows[0]["MK"].ToString()))
                            {
                                string aufgw_id = dt.Rows[0]["AufGw_ID"].ToString();

                                //Statusabfrage
                                DataTable sdt = zInsSQL.zFktGetDataFromSQL("SELECT dbo.fktGetNDvDokStatusKatID('" + kwpar + "') SK");

                                if (sdt.Rows.Count > 0)
                                {
                                    // An archive row without server or root is rejected before any
                                    // connection is attempted.
                                    if (!dt.Rows[0]["Server"].ToString().Equals("") && !dt.Rows[0]["Root"].ToString().Equals(""))
                                    {
                                        arch = tz + tz + dt.Rows[0]["Server"] + tz + dt.Rows[0]["Root"];
                                        user = dt.Rows[0]["User"].ToString();
                                        pwd = zFktDecryptString(dt.Rows[0]["Pwd"].ToString());
                                        domain = dt.Rows[0]["Domain"].ToString();

                                        // UNC-Verbindung aufbauen
                                        if (zInsUNC.zFktOpenConn(arch, user, domain, pwd))
                                        {
                                            // Datei einstellen
                                            pfad = zFktCreateFile(File, arch, dokid, user, domain, pwd, tz);
                                            // UNC-Verbindung schließen
                                            zInsUNC.zFktCloseConn(arch, user, domain, pwd);

                                            // Einstellen des Dokuments
                                            if (pfad != null)
                                            {
                                                // Only the 13 fixed slots are filled here; the field
                                                // values were placed from slot 13 onwards during
                                                // validation.
                                                data[0] = sdt.Rows[0]["SK"];
                                                data[1] = true;
                                                data[2] = true;
                                                data[3] = aufgw_id;
                                                data[4] = ConID;
                                                data[5] = dokid;
                                                data[6] = pfad;
                                                data[7] = oriname;
                                                data[8] = zFktGetMD5(File);
                                                data[9] = ext.Equals("") ? "UNDEF" : ext.ToUpper();
                                                data[10] = persoid;
                                                data[11] = scanrid;
                                                data[12] = DateTime.Now;

                                                zInsSQL.zFktGetDataFromProc("prcNDvInsertDok", data);
                                            }
                                            else throw new Exception("Die Datei konnte nicht im Archiv abgelegt werden");
                                        }
                                        else throw new Exception("Es konnte keine Verbindung zum Archiv hergestellt werden. ConnectionID fehlerhaft.");
                                    }
                                    else throw new Exception("Es konnte kein gültiges Archiv ermittelt werden.");
                                }
                                else throw new Exception("Statuskategorie konnte nicht bestimmt werden");
                            }
                            else throw new Exception("Die Maske ist nicht mit der Kennziffer kombinierbar.");
                        }
                        else
                        {
                            if (dt.Rows.Count > 0 && dt.Columns.Contains("Log")) throw new Exception(dt.Rows[0]["Log"].ToString());
                            throw new Exception("prcNDvGetArchiv - Ausführung endete mit einem unerwarteten Ergebnis.");
                        }
                    }
                    else throw new Exception("Für die Maske " + Mask + " wurden keine Felder angelegt.");
                }
                else throw new Exception("Die einzustellende Datei " + File + " konnte nicht gefunden werden.");
                return dokid;
            }
            catch (Exception e)
            {
                // Datei löschen falls schon abgelegt
                if (pfad != null)
                {
                    // Rebuilds the full relative file path from the folder and GUID, as
                    // zFktCreateFile named it.
                    zFktDeleteFile(pfad + tz + dokid, arch, user, domain, pwd, tz);
                }

                zInsLog.zFktLogError(e);
                throw e;
            }
        }

        /// <summary>
        /// Creates an object record under order, trade and code (KenZi) instead of an existing
        /// container, uploading the file through the project service. A default ConID is replaced
        /// by a new GUID, and both ids are returned. The archive comes from prcNDvGetArchiv in mode
        /// 1, and registration goes to prcNDvInsertObj with its own slot layout.
        /// </summary>
        public zStructNDvObj zFktSetDocumentCreateRemote(string File, string Mask, string KenZi, DataTable MaskLines, string Auftrag, string Gewerk, int scanrid, Guid ConID = default(Guid))
        {
            // Callers passing a known container id add to it; passing none makes a fresh id that
            // is sent to the insert procedure and returned.
            if (ConID.Equals(Guid.Empty)) ConID = Guid.NewGuid();
            string pfad = null;
            Guid dokid = Guid.Empty;
            // Variabeln (Trennzeichen, Archivpfad, Archivuser, Archivdomain, Archivpasswort, Projektnr)
            var tz = Path.DirectorySeparatorChar.ToString();
            string arch = null;
            string user = null;
            string domain = null;
            string pwd = null;

            // Service bases are found by order and trade number before the try, so a lookup
            // failure skips this method's catch.
            baseurl = zFktGetProjektUrl(false, "", "", Auftrag, Gewerk);
            srvbaseurl = zFktGetProjektUrl(true, "", "", Auftrag, Gewerk);

            try
            {
                // Dateiinfomationen
                if (System.IO.File.Exists(File))
                {
                    string oriname = Path.GetFileNameWithoutExtension(File);
                    string ext = Path.GetExtension(File) ?? "";
                    if (ext.StartsWith(".")) ext = ext.Substring(1);
                    // KwForm besorgen
                    string kwpar = zFktGetMaskToken(Mask);
                    // Definitions are read for region "O", the object fields.
                    DataTable kwt = zFktGetKwFormLines(Mask, true, false, "O");
                    // Prüfung der Parameter den geholten Masken-Zeilen übereinstimmen
                    if (kwt.Rows.Count > 0)
                    {
                        object[] data = new object[kwt.Rows.Count + staticcount];

                        for (int a = 0; a < kwt.Rows.Count; a++)
                        {
                            DataRow row = kwt.Rows[a];
                            DataRow[] search = MaskLines.Select("key like '" + row["key"] + "'");
                            if (search.Length > 0)
                            {
                                if ((bool)row["prio"] && (search[0]["data"] == null || search[0]["data"].ToString().Trim().Equals("") ||
                                                          search[0]["data"].ToString().Trim().Equals("NULL")))
                                    throw new Exception("Das Prioritätsfeld " + row["key"] + " besitzt keinen gültigen Wert.");
                                data[a + staticcount] = search[0]["data"].ToString().Trim() == "" ? null : search[0]["data"];
                            }
                            else
                            {
                                if ((bool)row["prio"]) throw new Exception("Das Prioritätsfeld " + row["key"] + " besitzt keinen gültigen Wert.");
                                data[a + staticcount] = null;
                            }
                        }

                        dokid = Guid.NewGuid();

                        // Mode 1 selects the archive by order, trade and code rather than by
                        // container.
                        DataTable dt = zInsSQL.zFktGetDataFromProc("prcNDvGetArchiv", new object[] { 1, Auftrag, Gewerk, KenZi });

                        if (dt.Rows.Count > 0 && !dt.Columns.Contains("Log"))
                        {
                            if (kwpar.Equals(dt.Rows[0]["MK"].ToString()))
                            {
                                string aufgw_id = dt.Rows[0]["AufGw_ID"].ToString();
                                // ArchivID is forwarded to prcNDvInsertObj in slot 5.
                                string archivid = dt.Rows[0]["ArchivID"].ToString();
                                if (!dt.Rows[0]["Server"].ToString().Equals("") && !dt.Rows[0]["Root"].ToString().Equals(""))
                                {
                                    arch = tz + tz + dt.Rows[0]["Server"] + tz + dt.Rows[0]["Root"];
                                    user = dt.Rows[0]["User"].ToString();
                                    pwd = zFktDecryptString(dt.Rows[0]["Pwd"].ToString());
                                    domain = dt.Rows[0]["Domain"].ToString();

                                    // Datei einstellen
                                    using (WebClient wc = new WebClient())
                                    {
                                        string base64 = Convert.ToBase64String(System.IO.File.ReadAllBytes(File));
                                        string srvname = "select @@SERVERNAME";
                                        string sn = zInsSQL.zFktGetDataFromSQL(srvname).Rows[0][0].ToString();
                                        string dbname = "select db_name()";
                                        string dbn = zInsSQL.zFktGetDataFromSQL(dbname).Rows[0][0].ToString();
                                        var parameters = new System.Collections.Specialized.NameValueCollection
                                        {
                                            { "Archiv", arch },
                                            { "DVUser", user },
                                            { "DVPwd", pwd },
                                            { "User", this.user },
                                            { "Pwd", this.pass },
                                            { "Domain", domain },
                                            { "TZ", tz },
                                            { "ID", dokid.ToString() },
                                            { "File", base64 },
                                            { "DB", sn + "\\" + dbn }
                                        };

                                        byte[] responsebytes = wc.UploadValues(srvbaseurl + "/UploadData", parameters);
                                        string responsebody = Encoding.UTF8.GetString(responsebytes);
                                        if (responsebody == "error") throw new Exception("Die Datei konnte nicht ins Archiv geschrieben werden");
                                        pfad = responsebody;
                                    }
                                    // Einstellen des Dokuments
                                    if (pfad != null)
                                    {
                                        // Object slot layout: order-trade, code, mask key,
                                        // container, id, archive, path, name, MD5, type, person,
                                        // scanner id, time; field values follow from slot 13.
                                        data[0] = aufgw_id;
                                        data[1] = KenZi;
                                        data[2] = kwpar;
                                        data[3] = ConID;
                                        data[4] = dokid;
                                        data[5] = archivid;
                                        data[6] = pfad;
                                        data[7] = oriname;
                                        data[8] = zFktGetMD5(File);
                                        data[9] = ext.Equals("") ? "UNDEF" : ext.ToUpper();
                                        data[10] = persoid;
                                        data[11] = scanrid;
                                        data[12] = DateTime.Now;

                                        zInsSQL.zFktGetDataFromProc("prcNDvInsertObj", data);
                                    }
                                    else throw new Exception("Die Datei konnte nicht im Archiv abgelegt werden");
                                }
                                else throw new Exception("Es konnte kein gültiges Archiv ermittelt werden.");
                            }
                            else throw new Exception("Die Maske ist nicht mit der Kennziffer kombinierbar.");
                        }
                        else
                        {
                            if (dt.Rows.Count > 0 && dt.Columns.Contains("Log")) throw new Exception(dt.Rows[0]["Log"].ToString());
                            throw new Exception("prcNDvGetArchiv - Ausführung endete mit einem unerwarteten Ergebnis.");
                        }
                    }
                    else throw new Exception("Für die Maske " + Mask + " wurden keine Felder angelegt.");
                }
                else throw new Exception("Die einzustellende Datei " + File + " konnte nicht gefunden werden.");
                // Both ids are returned so the caller can address the new container and object.
                return new zStructNDvObj
                {
                    ConID = ConID,
                    DokID = dokid
                };
            }
            catch (Exception e)
            {
                // Datei löschen falls schon abgelegt
                if (pfad != null)
                {
                    // Same six-field delete ticket as the other remote create method, sent to the
                    // document service base.
                    string url = baseurl + "/DeleteFile?data=" + zFktEncryptString(pfad + tz + dokid + "¶" + arch + "¶" + user + "¶" + domain + "¶" + pwd + "¶" + tz);
                    using (WebClient wc = new WebClient())
                    {
                        wc.DownloadString(url);
                    }
                }
                zInsLog.zFktLogError(e);
                throw e;
            }
        }

        /// <summary>
        /// Local counterpart of the remote object create: the file is copied over a UNC connection
        /// with zFktCreateFile instead of being posted to the service, with the same validation,
        /// slot layout and return value.
        /// </summary>
        public zStructNDvObj zFktSetDocumentCreate(string File, string Mask, string KenZi, DataTable MaskLines, string Auftrag, string Gewerk, int scanrid,
            Guid ConID = default(Guid))
        {
            // A default ConID becomes a new GUID before anything else runs.
            if (ConID.Equals(Guid.Empty)) ConID = Guid.NewGuid();
            string pfad = null;
            Guid dokid = Guid.Empty;
            // Variabeln (Trennzeichen, Archivpfad, Archivuser, Archivdomain, Archivpasswort, Projektnr)
            var tz = Path.DirectorySeparatorChar.ToString();
            string arch = null;
            string user = null;
            string domain = null;
            string pwd = null;
            try
            {
                // Dateiinfomationen
                if (System.IO.File.Exists(File))
                {
                    string oriname = Path.GetFileNameWithoutExtension(File);
                    string ext = Path.GetExtension(File) ?? "";
                    if (ext.StartsWith(".")) ext = ext.Substring(1);
                    // KwForm besorgen
                    string kwpar = zFktGetMaskToken(Mask);
                    DataTable kwt = zFktGetKwFormLines(Mask, true, false, "O");
                    // Prüfung der Parameter den geholten Masken-Zeilen übereinstimmen
                    if (kwt.Rows.Count > 0)
                    {
                        object[] data = new object[kwt.Rows.Count + staticcount];

                        for (int a = 0; a < kwt.Rows.Count; a++)
                        {
                            DataRow row = kwt.Rows[a];
                            DataRow[] search = MaskLines.Select("key like '" + row["key"] + "'");
                            if (search.Length > 0)
                            {
                                if ((bool)row["prio"] && (search[0]["data"] == null || search[0]["data"].ToString().Trim().Equals("") ||
                                                          search[0]["data"].ToString().Trim().Equals("NULL")))
                                    throw new Exception("Das Prioritätsfeld " + row["key"] + " besitzt keinen gültigen Wert.");
                                data[a + staticcount] = search[0]["data"].ToString().Trim() == "" ? null : search[0]["data"];
                            }
                            else
                            {
                                if ((bool)row["prio"]) throw new Exception("Das Prioritätsfeld " + row["key"] + " besitzt keinen gültigen Wert.");
                                data[a + staticcount] = null;
                            }
                        }

                        dokid = Guid.NewGuid();

                        // Archive lookup by order, trade and code, as in the remote variant.
                        DataTable dt = zInsSQL.zFktGetDataFromProc("prcNDvGetArchiv", new object[] { 1, Auftrag, Gewerk, KenZi });

                        if (dt.Rows.Count > 0 && !dt.Columns.Contains("Log"))
                        {
                            if (kwpar.Equals(dt.Rows[0]["MK"].ToString()))
                            {
                                string aufgw_id = dt.Rows[0]["AufGw_ID"].ToString();
                                string archivid = dt.Rows[0]["ArchivID"].ToString();
                                if (!dt.Rows[0]["Server"].ToString().Equals("") && !dt.Rows[0]["Root"].ToString().Equals(""))
                                {
                                    arch = tz + tz + dt.Rows[0]["Server"] + tz + dt.Rows[0]["Root"];
                                    user = dt.Rows[0]["User"].ToString();
                                    pwd = zFktDecryptString(dt.Rows[0]["Pwd"].ToString());
                                    domain = dt.Rows[0]["Domain"].ToString();

                                    // UNC-Verbindung aufbauen
                                    if (zInsUNC.zFktOpenConn(arch, user, domain, pwd))
                                    {
                                        // Datei einstellen
                                        pfad = zFktCreateFile(File, arch, dokid, user, domain, pwd, tz);
                                        // UNC-Verbindung schließen
                                        zInsUNC.zFktCloseConn(arch, user, domain, pwd);

                                        // Einstellen des Dokuments
                                        if (pfad != null)
                                        {
                                            // Same object slot layout as the remote variant; the
                                            // first 13 slots are filled only after the file is
                                            // stored.
                                            data[0] = aufgw_id;
                                            data[1] = KenZi;
                                            data[2] = kwpar;
                                            data[3] = ConID;
                                            data[4] = dokid;
                                            data[5] = archivid;
                                            data[6] = pfad;
                                            data[7] = oriname;
                                            data[8] = zFktGetMD5(File);
                                            data[9] = ext.Equals("") ? "UNDEF" : ext.ToUpper();
                                            data[10] = persoid;
                                            data[11] = scanrid;
                                            data[12] = DateTime.Now;

                                            zInsSQL.zFktGetDataFromProc("prcNDvInsertObj", data);
                                        }
                                        else throw new Exception("Die Datei konnte nicht im Archiv abgelegt werden");
                                    }
                                    else throw new Exception("Es konnte keine Verbindung zum Archiv hergestellt werden. ConnectionID fehlerhaft.");
                                }
                                else throw new Exception("Es konnte kein gültiges Archiv ermittelt werden.");
                            }
                            else throw new Exception("Die Maske ist nicht mit der Kennziffer kombinierbar.");
                        }
                        else
                        {
                            if (dt.Rows.Count > 0 && dt.Columns.Contains("Log")) throw new Exception(dt.Rows[0]["Log"].ToString());
                            throw new Exception("prcNDvGetArchiv - Ausführung endete mit einem unerwarteten Ergebnis.");
                        }
                    }
                    else throw new Exception("Für die Maske " + Mask + " wurden keine Felder angelegt.");
                }
                else throw new Exception("Die einzustellende Datei " + File + " konnte nicht gefunden werden.");
                return new zStructNDvObj
                {
                    ConID = ConID,
                    DokID = dokid
                };
            }
            catch (Exception e)
            {
                // Datei löschen falls schon abgelegt
                if (pfad != null)
                {
                    // Cleanup deletes the copied file and prunes empty folders through
                    // zFktDeleteFile.
                    zFktDeleteFile(pfad + tz + dokid, arch, user, domain, pwd, tz);
                }

                zInsLog.zFktLogError(e);
                throw e;
            }
        }

        /// <summary>
        /// Attaches a file to an existing document that has no file yet. DokID must parse as a
        /// GUID, the document must belong to a container and have an empty MD5. The file is stored
        /// under the document's own id and registered through prcNDvInsertDok with the metadata
        /// slots null. Returns the parsed id.
        /// </summary>
        public Guid zFktAddFiletoDocument(string File, string DokID, int scanrid)                                                 // USER
        {
            string pfad = null;
            var tz = Path.DirectorySeparatorChar.ToString();
            string arch = null;
            string user = null;
            string domain = null;
            string pwd = null;
            Guid dokid = Guid.Empty;
            try
            {
                // Parsing first guarantees DokID has GUID form before it is placed in the query
                // below.
                if (Guid.TryParse(DokID, out dokid))
                {
                    if (System.IO.File.Exists(File))
                    {
                        // Dateiinfomationen
                        string oriname = Path.GetFileNameWithoutExtension(File);
                        string ext = Path.GetExtension(File) ?? "";
                        if (ext.StartsWith(".")) ext = ext.Substring(1);

                        DataTable dtx = zInsSQL.zFktGetDataFromSQL("SELECT DvCon_ID, MD5 FROM tblDvDok WHERE ID_DvDok = '" + DokID + "'");
                        // A document without a container id cannot be attached, because the
                        // archive is found through the container.
                        if (dtx.Rows.Count > 0 && dtx.Rows[0]["DvCon_ID"].ToString() != "")
                        {
                            // An empty stored MD5, including DBNull, is taken to mean no file has
                            // been stored yet.
                            if (dtx.Rows[0]["MD5"].ToString().Length == 0)
                            {
                                string conid = dtx.Rows[0]["DvCon_ID"].ToString();
                                // The first argument is null here where other calls pass 0.
                                DataTable dt = zInsSQL.zFktGetDataFromProc("prcNDvGetArchiv", new object[] { null, conid });
                                if (dt.Rows.Count > 0 && !dt.Columns.Contains("Log"))
                                {
                                    string aufgw_id = dt.Rows[0]["AufGw_ID"].ToString();
                                    string maske_id = dt.Rows[0]["MK"].ToString();
                                    arch = tz + tz + dt.Rows[0]["Server"] + tz + dt.Rows[0]["Root"];
                                    user = dt.Rows[0]["User"].ToString();
                                    pwd = zFktDecryptString(dt.Rows[0]["Pwd"].ToString());
                                    domain = dt.Rows[0]["Domain"].ToString();

                                    //Statusabfrage
                                    DataTable sdt = zInsSQL.zFktGetDataFromSQL("SELECT dbo.fktGetNDvDokStatusKatID('" + maske_id + "') SK");
                                    if (sdt.Rows.Count > 0)
                                    {
                                        // UNC-Verbindung aufbauen
                                        if (zInsUNC.zFktOpenConn(arch, user, domain, pwd))
                                        {
                                            // Datei einstellen
                                            pfad = zFktCreateFile(File, arch, dokid, user, domain, pwd, tz);
                                            // UNC-Verbindung schließen
                                            zInsUNC.zFktCloseConn(arch, user, domain, pwd);

                                            // Einstellen des Dokuments
                                            if (pfad != null)
                                            {
                                                // DB für ELO
                                                object[] data = new object[20];
                                                data[0] = sdt.Rows[0]["SK"];
                                                data[1] = true;
                                                data[2] = true;
                                                data[3] = aufgw_id;
                                                data[4] = conid;
                                                data[5] = dokid;
                                                data[6] = pfad;
                                                data[7] = oriname;
                                                data[8] = zFktGetMD5(File);
                                                data[9] = ext.Equals("") ? "UNDEF" : ext.ToUpper();
                                                data[10] = persoid;
                                                data[11] = scanrid;
                                                data[12] = DateTime.Now;
                                                const int d = staticcount;
                                                // Metadata slots are sent as null, not "#copy#" as
                                                // in zFktSetDocumentCreate.
                                                data[d] = null;
                                                data[d + 1] = null;
                                                data[d + 2] = null;
                                                data[d + 3] = null;
                                                data[d + 4] = null;
                                                data[d + 5] = null;
                                                data[d + 6] = null;
                                                zInsSQL.zFktGetDataFromProc("prcNDvInsertDok", data);
                                            }
                                            else throw new Exception("Die Datei konnte nicht im Archiv abgelegt werden");
                                        }
                                        else throw new Exception("Es konnte keine Verbindung zum Archiv hergestellt werden. ConnectionID fehlerhaft.");
                                    }
                                    else throw new Exception("Statuskategorie konnte nicht bestimmt werden");
                                }
                                else
                                {
                                    if (dt.Rows.Count > 0 && dt.Columns.Contains("Log")) throw new Exception(dt.Rows[0]["Log"].ToString());
                                    throw new Exception("prcNDvGetArchiv - Ausführung endete mit einem unerwarteten Ergebnis.");
                                }
                            }
                            else throw new Exception("Es wurde bereits eine Datei zum Dokument abgelegt.");
                        }
                        else throw new Exception("Das Dokument muss einen Container besitzen.");
                    }
                    else throw new Exception("Die einzustellende Datei " + File + " konnte nicht gefunden werden.");

                    // The id returned is the caller's parsed DokID, not a new one.
                    return dokid;
                }
                throw new Exception("Die übergebene DokID is ungültig");

            }
            catch (Exception e)
            {
                // Datei löschen falls schon abgelegt
                if (pfad != null)
                {
                    zFktDeleteFile(pfad + tz + dokid, arch, user, domain, pwd, tz);
                }

                zInsLog.zFktLogError(e);
                throw e;
            }
        }
        /// <summary>
        /// Writes container field values: for each region "C" field of the container's mask, the
        /// caller's value, or null when missing or blank, goes into slots from 4 onwards after
        /// flag, container, person and time. No field is checked as required. Example: 2 fields
        /// give 6 slots. Returns false without calling the procedure if the mask has no fields.
        /// </summary>
        public bool zFktSetKwFormContainerLines(string ConID, DataTable MaskLines)                                      // USER
        {
            try
            {
                DataTable kwt = zFktGetKwFormLinesFromCon(ConID, true, "C");
                if (kwt.Rows.Count > 0)
                {
                    object[] data = new object[kwt.Rows.Count + 4];

                    for (int a = 0; a < kwt.Rows.Count; a++)
                    {
                        DataRow row = kwt.Rows[a];
                        DataRow[] search = MaskLines.Select("key like '" + row["key"] + "'");
                        // No match gives null, a blank value gives null, otherwise the caller's
                        // value is passed as is.
                        data[a + 4] = search.Length > 0 ? search[0]["data"].ToString().Trim() == "" ? null : search[0]["data"] : null;
                    }

                    data[0] = true;
                    data[1] = ConID;
                    data[2] = persoid;
                    data[3] = DateTime.Now;

                    zInsSQL.zFktGetDataFromProc("prcNDvUpdateCon", data);

                    return true;
                }
                return false;
            }
            catch (Exception e)
            {
                zInsLog.zFktLogError(e);
                throw e;
            }
        }
        /// <summary>
        /// Writes document field values for region "D" after finding the status category through
        /// the document's container and code. If the document is not linked and Mask is given, the
        /// category comes from the mask key instead. Values go into slots from 5 onwards after
        /// category, flag, document, person and time. Returns false when there are no fields or no
        /// category.
        /// </summary>
        public bool zFktSetKwFormDocumentLines(string DokID, DataTable MaskLines, string Mask = null)                    // USER
        {
            try
            {
                DataTable kwt = zFktGetKwFormLinesFromDok(DokID, true, "D", Mask);
                if (kwt.Rows.Count > 0)
                {
                    string cmd = "SELECT dbo.fktGetNDvDokStatusKatID(tblKenZi.Maske_ID) SK FROM tblDvDok JOIN tblDvCon ON tblDvCon.ID_DvCon = tblDvDok.DvCon_ID JOIN tblKenZi ON tblKenZi.ID_KenZi = tblDvCon.KenZi_ID WHERE tblDvDok.ID_DvDok = '" + zFktSqlText(DokID) + "'";
                    DataTable dt = zInsSQL.zFktGetDataFromSQL(cmd);
                    if (dt.Rows.Count == 0 && Mask != null)
                    {
                        // The mask key is inserted into the function call without quotes.
                        cmd = "SELECT dbo.fktGetNDvDokStatusKatID(" + zFktGetMaskToken(Mask) + ") SK ";
                        dt = zInsSQL.zFktGetDataFromSQL(cmd);
                    }

                    if (dt.Rows.Count > 0)
                    {
                        object[] data = new object[kwt.Rows.Count + 5];

                        for (int a = 0; a < kwt.Rows.Count; a++)
                        {
                            DataRow row = kwt.Rows[a];
                            DataRow[] search = MaskLines.Select("key like '" + row["key"] + "'");
                            // Missing or blank values become null; no required-field check is
                            // made.
                            data[a + 5] = search.Length > 0 ? search[0]["data"].ToString().Trim() == "" ? null : search[0]["data"] : null;
                        }

                        data[0] = dt.Rows[0]["SK"];
                        data[1] = true;
                        data[2] = DokID;
                        data[3] = persoid;
                        data[4] = DateTime.Now;

                        zInsSQL.zFktGetDataFromProc("prcNDvUpdateDok", data);

                        return true;
                    }
                    return false;
                }
                return false;
            }
            catch (Exception e)
            {
                zInsLog.zFktLogError(e);
                throw e;
            }
        }

        /// <summary>
        /// Writes object field values for region "O" into slots from 3 onwards after document,
        /// person and time, then calls prcNDvUpdateObj; returns false when the mask has no such
        /// fields.
        /// </summary>
        public bool zFktSetKwFormObjectLines(string DokID, DataTable MaskLines)                                        // USER
        {
            try
            {
                DataTable kwt = zFktGetKwFormLinesFromDok(DokID, true, "O");
                if (kwt.Rows.Count > 0)
                {
                    object[] data = new object[kwt.Rows.Count + 3];

                    for (int a = 0; a < kwt.Rows.Count; a++)
                    {
                        DataRow row = kwt.Rows[a];
                        DataRow[] search = MaskLines.Select("key like '" + row["key"] + "'");
                        data[a + 3] = search.Length > 0 ? search[0]["data"].ToString().Trim() == "" ? null : search[0]["data"] : null;
                    }

                    data[0] = DokID;
                    data[1] = persoid;
                    data[2] = DateTime.Now;

                    zInsSQL.zFktGetDataFromProc("prcNDvUpdateObj", data);

                    return true;
                }
                return false;
            }
            catch (Exception e)
            {
                zInsLog.zFktLogError(e);
                throw e;
            }
        }
        /// <summary>
        /// Stores a new file version for an existing document in the same container's archive. The
        /// new file gets a fresh GUID, which is returned, and prcNDvInsertNewVersion links it to
        /// DokID with a 10-slot argument list. A newName that is blank after trimming is sent as
        /// null, so the existing name stays unless a real name is given.
        /// </summary>
        public Guid zFktSetDocumentNewVersion(string DokID, string File, int scanrid, string newName = null)           // USER
        {
            string pfad = null;
            Guid dokid = Guid.Empty;
            // Variabeln (Trennzeichen, Archivpfad, Archivuser, Archivdomain, Archivpasswort, projektnr)
            var tz = Path.DirectorySeparatorChar.ToString();
            string arch = null;
            string user = null;
            string domain = null;
            string pwd = null;
            try
            {
                // Dateiinfomationen
                if (System.IO.File.Exists(File))
                {
                    string oriname = Path.GetFileNameWithoutExtension(File);
                    string ext = Path.GetExtension(File) ?? "";
                    if (ext.StartsWith(".")) ext = ext.Substring(1);
                    // Checken ob noch nicht abgelegt wurde
                    DataTable ndt = zInsSQL.zFktGetDataFromSQL("SELECT DvCon_ID ConID FROM tblDvDok WHERE ID_DvDok = '" + zFktSqlText(DokID) + "'");
                    // The old document must belong to a container, because the archive is found
                    // through it.
                    if (ndt.Rows.Count > 0 && ndt.Rows[0]["ConID"].ToString() != "")
                    {
                        dokid = Guid.NewGuid();

                        DataTable dt = zInsSQL.zFktGetDataFromProc("prcNDvGetArchiv", new object[] { 0, ndt.Rows[0]["ConID"].ToString() });

                        if (dt.Rows.Count > 0 && !dt.Columns.Contains("Log"))
                        {
                            arch = tz + tz + dt.Rows[0]["Server"] + tz + dt.Rows[0]["Root"];
                            user = dt.Rows[0]["User"].ToString();
                            pwd = zFktDecryptString(dt.Rows[0]["Pwd"].ToString());
                            domain = dt.Rows[0]["Domain"].ToString();

                            // UNC-Verbindung aufbauen
                            if (zInsUNC.zFktOpenConn(arch, user, domain, pwd))
                            {
                                // Datei einstellen
                                pfad = zFktCreateFile(File, arch, dokid, user, domain, pwd, tz);
                                // UNC-Verbindung schließen
                                zInsUNC.zFktCloseConn(arch, user, domain, pwd);

                                // Einstellen des Dokuments
                                if (pfad != null)
                                {
                                    object[] data = new object[10];
                                    data[0] = DokID;
                                    data[1] = pfad;
                                    data[2] = oriname;
                                    data[3] = zFktGetMD5(File);
                                    data[4] = dokid;
                                    data[5] = persoid;
                                    data[6] = scanrid;
                                    data[7] = DateTime.Now;
                                    data[8] = ext.Equals("") ? "UNDEF" : ext.ToUpper();
                                    // Examples: "  " becomes null, null stays null, "Plan B" is
                                    // passed unchanged.
                                    data[9] = newName != null && newName.Trim().Equals("") ? null : newName;
                                    zInsSQL.zFktGetDataFromProc("prcNDvInsertNewVersion", data);
                                }
                                else throw new Exception("Die Datei konnte nicht im Archiv abgelegt werden");
                            }
                            else throw new Exception("Es konnte keine Verbindung zum Archiv hergestellt werden. ConnectionID fehlerhaft.");
                        }
                        else
                        {
                            if (dt.Rows.Count > 0 && dt.Columns.Contains("Log")) throw new Exception(dt.Rows[0]["Log"].ToString());
                            throw new Exception("prcNDvGetArchiv - Ausführung endete mit einem unerwarteten Ergebnis.");
                        }
                    }
                    else throw new Exception("Der Container konnte nicht ermittelt werden. Die alte Version muss Teil eines Containers sein.");
                }
                else throw new Exception("Die einzustellende Datei " + File + " konnte nicht gefunden werden.");
                return dokid;
            }
            catch (Exception e)
            {
                // Datei löschen falls schon abgelegt
                if (pfad != null)
                {
                    zFktDeleteFile(pfad + tz + dokid, arch, user, domain, pwd, tz);
                }

                zInsLog.zFktLogError(e);
                throw e;
            }
        }
        #endregion SET

        #region DELETE
        /// <summary>
        /// Deletes a container's records and then each of its files through the project service.
        /// prcNDvGetFileInfo returns one row per file with archive data and delAllow. The delete
        /// runs only if every row allows it. The records are removed before the files, so a failing
        /// file request throws after the database delete has run. Returns false when there are no
        /// rows or any row forbids deletion.
        /// </summary>
        public bool zFktDeleteDocumentContainerRemote(string ConID)                                                    // USER
        {
            try
            {
                srvbaseurl = zFktGetProjektUrl(true, "", ConID);

                DataTable dt = zInsSQL.zFktGetDataFromProc("prcNDvGetFileInfo", new object[] { ConID, persoid });

                if (dt.Rows.Count > 0)
                {
                    // True when any row has delAllow false: Where keeps such rows, Select maps
                    // them to true and FirstOrDefault gives false if none remain. Example: [true,
                    // false] gives true, so the condition fails. Field<bool> throws on DBNull.
                    if (!dt.AsEnumerable().Where(r => !r.Field<bool>("delAllow")).Select(r => !r.Field<bool>("delAllow")).FirstOrDefault())
                    {
                        zInsSQL.zFktGetDataFromProc("prcNDvDeleteContainer", new object[] { ConID, persoid });
                        foreach (DataRow dr in dt.Rows)
                        {
                            string tz = Path.DirectorySeparatorChar.ToString();
                            string arch = tz + tz + dr["Server"] + tz + dr["Root"];
                            string user = dr["User"].ToString();
                            string pwd = zFktDecryptString(dr["Pwd"].ToString());
                            string domain = dr["Domain"].ToString();
                            string path = dr["Pfad"].ToString();
                            string dokid = dr["DokID"].ToString();

                            // Eight-field delete ticket: the six cleanup fields followed by the
                            // session user and credential.
                            string url = srvbaseurl + "/DeleteFile?data=" + zFktEncryptString(path + tz + dokid + "¶" + arch + "¶" + user + "¶" + domain + "¶" + pwd + "¶" + tz + "¶" + this.user + "¶" + this.pass);
                            using (WebClient wc = new WebClient())
                            {
                                wc.DownloadString(url);
                            }
                        }
                        return true;
                    }
                }
                return false;
            }
            catch (Exception e)
            {
                zInsLog.zFktLogError(e);
                throw e;
            }
        }
        /// <summary>
        /// Local variant of the container delete: same permission check and record deletion, then
        /// each file is removed over its own UNC connection, with empty folders pruned.
        /// </summary>
        public bool zFktDeleteDocumentContainer(string ConID)                                                          // USER
        {
            try
            {
                DataTable dt = zInsSQL.zFktGetDataFromProc("prcNDvGetFileInfo", new object[] { ConID, persoid });

                if (dt.Rows.Count > 0)
                {
                    if (!dt.AsEnumerable().Where(r => !r.Field<bool>("delAllow")).Select(r => !r.Field<bool>("delAllow")).FirstOrDefault())
                    {
                        zInsSQL.zFktGetDataFromProc("prcNDvDeleteContainer", new object[] { ConID, persoid });
                        foreach (DataRow dr in dt.Rows)
                        {
                            string tz = Path.DirectorySeparatorChar.ToString();
                            string arch = tz + tz + dr["Server"] + tz + dr["Root"];
                            string user = dr["User"].ToString();
                            string pwd = zFktDecryptString(dr["Pwd"].ToString());
                            string domain = dr["Domain"].ToString();
                            string path = dr["Pfad"].ToString();
                            string dokid = dr["DokID"].ToString();
                            // Each row carries its own archive data, so files of one container can
                            // lie in different archives.
                            zFktDeleteFile(path + tz + dokid, arch, user, domain, pwd, tz);
                        }
                        return true;
                    }
                }
                return false;
            }
            catch (Exception e)
            {
                zInsLog.zFktLogError(e);
                throw e;
            }
        }

        #endregion UPDATE
        #endregion Funktionsbereich

        #region Strukturen

        /// <summary>
        /// Return type of the object create methods, pairing the container id, possibly newly
        /// generated, with the new object's id.
        /// </summary>
        public struct zStructNDvObj
        {
            // Document ID
            public Guid DokID;
            // Container ID
            public Guid ConID;
        }

        #endregion Strukturen
    }
}
