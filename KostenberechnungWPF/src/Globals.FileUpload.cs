/*
 * Uploads files to a document archive, records them in SQL tables, and downloads archived
 * documents back to disk. UploadExternDrohneFile and UploadExternFileWithPlanNr send the file
 * through the shared ser connection: they reset resultClass, call Setup, poll IsReady, read
 * ArchivPfad and DvDok_ID, and then close the connection. UploadFileWithPlanNr instead posts the
 * file content with a WebClient to a web service whose address is stored in tblEloAr. Once a
 * usable archive path comes back, each upload writes a tblDvCon container row or extends an
 * existing one's Zusatztext, then a tblDvDok document row and link rows such as tblDvConFoldr. The
 * plan-number variants also add a tblZchng row and may call SetPlanNr to rename the container.
 * GetFileUploadObject builds the JObject whose Ext, Md5 and Filename keys the upload methods read,
 * so it runs before them, and DocumentCheckout resolves a tblDvDok id to a download URL and saves
 * the file locally.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Specialized;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Windows;
using System.Windows.Media;
using Path = System.IO.Path;

namespace KostenberechnungWPF
{
    public static partial class Globals
    {
        /// <summary>
        /// Returns false when aufgw is empty, when the file is missing, or when the server returns
        /// no archive path. Returns true otherwise, including when the path contains "verweigert"
        /// or has no slash, and in those cases no database rows are written. upl must carry Ext and
        /// Md5, as produced by GetFileUploadObject. begh and mngel each add a link row only when
        /// they are longer than one character.
        /// </summary>
        public static bool UploadExternDrohneFile(JObject upl, string file, string kennzi, bool picture, string aufgw, string foldrID, string begh = "", string mngel ="", string rev = "00", string bemerkung = "")
        {
            // An empty aufgw ends the method before the loading screen appears or any transfer
            // starts.
            if (aufgw.Length < 1)
                return false;
            if (!System.IO.File.Exists(file))
                return false;
            System.IO.FileInfo inf = new System.IO.FileInfo(file);

            LoadingScreen(show: true, getAnz: 1, getMax: 10000, text: "Berechne Chunks");
            // Both stay NaN unless picture is true, and the dvDokSql text depends on that NaN
            // value.
            float width = float.NaN;
            float height = float.NaN;
            if (picture)
            {
                // The whole file is read into memory and decoded only to get its pixel size. A
                // file that is not a decodable image makes FromStream throw when picture is true.
                System.Drawing.Image image = System.Drawing.Image.FromStream(new MemoryStream(File.ReadAllBytes(file)));
                width = image.Width;
                height = image.Height;

            }
            long size = inf.Length;
            // The stored name is the file name without its extension, followed by the creation
            // time in dd-MM-yyyy-HH-mm-ss form. For example, foto.jpg becomes foto- followed by
            // that timestamp. This name, not upl["Filename"], becomes Bezeichnung and Dateiname.
            string name = inf.Name.Replace(inf.Extension, "") + "-" + inf.CreationTime.ToString("dd-MM-yyyy-HH-mm-ss");
            // The shared result object is replaced before Setup so that the checks below read only
            // what this upload produces.
            ser.resultClass = new AsyncHandler.NetPackClass();
            SendToServerClass.FileUpload f = new SendToServerClass.FileUpload();
            f.pfad = inf.FullName;
            f.filename = inf.Name;
            f.Folder = foldrID;
            f.aufgw = aufgw;
            // Setup starts the transfer on the shared connection. The loop blocks the calling
            // thread in 100 ms steps until IsReady turns true, and it has no other exit.
            ser.Setup(f);
            while (ser.IsReady == false)
            {
                System.Threading.Thread.Sleep(100);
            }
            // A null archive path means the upload failed. ConnectionError decides whether the
            // message blames the connection or the upload, and both cases close the connection and
            // return false.
            if (ser.resultClass.ArchivPfad == null)
            {
                if (ser.ConnectionError == true)
                {
                    MessageBox.Show("Die Verbindung zum TCP Dienst konnte nicht erstellt werden!", "TCP offline");
                }
                else
                {
                    MessageBox.Show("Beim Hochladen der Datei \n\r" + file + "\n\rist ein Fehler aufgetreten, bitte erneut versuchen.", "Fehler Upload");
                }
                ser.CloseConnection();
                return false;
            }
            // Only a result containing a slash or backslash is treated as an archive path. Any
            // other text skips every database write but still returns true.
            if (ser.resultClass.ArchivPfad.Contains("/") ||
                ser.resultClass.ArchivPfad.Contains("\\"))
            {
                // A path containing "verweigert" also ends without database rows and still reports
                // true.
                if(ser.resultClass.ArchivPfad.Contains("verweigert"))
                {
                    ser.CloseConnection();
                    return true;
                }
                // del is used only as ID_DcBeg for the optional tblDvConBeghg row. dvcon is the
                // new container id. dvdok is taken from the server result, so the document row
                // carries the id the server assigned.
                Guid del = Guid.NewGuid();
                Guid dvcon = Guid.NewGuid();
                Guid dvdok = ser.resultClass.DvDok_ID;

                // A missing Ext or Md5 key makes the indexer return null, and ToString then
                // throws.
                string ext = upl["Ext"].ToString();
                string md5 = upl["Md5"].ToString();
                string archivPfad = ser.resultClass.ArchivPfad;
                string filename = name.Replace("'", "''");
                string sql;
                string ZchngSQL;
                sql = "SELECT*\r\n" +
                      "FROM [tblKenZi]\r\n" +
                      "left join tblKenZiAufGw on ID_KenZi = KenZi_ID\r\n" +
                      "where AufGw_ID = '"+SqlLiteral(aufgw)+"' and ID_KenZi = 'PD-D-12'";
                // The left join filtered on AufGw_ID returns rows only when a tblKenZiAufGw link
                // exists, so this inserts the 'PD-D-12' link for aufgw when it is missing. Running
                // the method again finds the link and inserts nothing.
                if(DatabaseHandler.sqlClass.zFktGetDataFromSQL(sql).Rows.Count < 1)
                {
                    var insertSql = "INSERT INTO [tblKenZiAufGw] (KenZi_ID,AufGw_ID,AlternativName) VALUES ('PD-D-12','"+SqlLiteral(aufgw)+"','Drohnen-Bilder')";
                    DatabaseHandler.sqlClass.zFktSetData(insertSql);
                }
                sql = "SELECT*\r\n" +
                     "FROM [tblKenZi]\r\n" +
                     "left join tblKenZiAufGw on ID_KenZi = KenZi_ID\r\n" +
                     "where AufGw_ID = '" + SqlLiteral(aufgw) + "' and ID_KenZi = 'PK-D-01'";
                // The same check-then-insert runs for 'PK-D-01', so both ids are linked to aufgw
                // before the container row refers to kennzi.
                if (DatabaseHandler.sqlClass.zFktGetDataFromSQL(sql).Rows.Count < 1)
                {
                    var insertSql = "INSERT INTO [tblKenZiAufGw] (KenZi_ID,AufGw_ID,AlternativName) VALUES ('PK-D-01','" + SqlLiteral(aufgw) + "','Projektkennziffer Datei')";
                    DatabaseHandler.sqlClass.zFktSetData(insertSql);
                }
                // The container row takes filename as Bezeichnung and has Zusatztext set to
                // "EXT,dvdok;", for example "JPG,<dvdok>;". It finds EloAr_ID through the project,
                // order and aufgw chain and stores the current time as dd.MM.yyyy HH:mm:ss text.
                // An empty bemerkung is replaced by the creation date in yyyy_MM_dd form followed
                // by "_Drohnenaufnahme".
                var dvConSql = "insert into tblDvCon(ID_DvCon,Bezeichnung,Revision,AufGw_ID,EloAr_ID,Zusatztext,AktivCont,Perso_ID,Datum,KenZi_ID,Bemerkung) values ('"
                                   + dvcon.ToString()
                                   + "','"
                                   + filename
                                   + "','"+SqlLiteral(rev)+"','"
                                   + SqlLiteral(aufgw)
                                   + "',(select top 1 EloAr_ID from tblProje join tblAuftr on Proje_ID = ID_Proje join tblAuftrGwerk on ID_Auftr = Auftr_ID where ID_AufGw = '"
                                   + SqlLiteral(aufgw) + "'),'"
                                   + SqlLiteral(ext) + ","
                                   + dvdok.ToString() + ";',1,"
                                   + DatabaseHandler.ActualUser.persoid.ToString() + ",'"
                                   + DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss") + "','"
                                   + SqlLiteral(kennzi) + "' ,'"
                                   + (bemerkung.Length > 0 ? bemerkung.Replace("'", "''") : inf.CreationTime.ToString("yyyy_MM_dd") + "_Drohnenaufnahme") + "')";
                // The width and height values are written quoted. float.NaN prints as "NaN", which
                // is why the non-picture branch below can replace 'NaN' with NULL. This insert also
                // creates the tblDatei row in the same batch.
                var dvDokSql = "insert into tblDvDok(ID_DvDok,DvCon_ID,AufGw_ID,DcTyp_ID,Einstelldatum,Scanr_ID,Perso_ID,Pfad,Dateiname,MD5,MaxVersion,DatumErstell,FileSize,Width,Height, Firma_ID_Erstell, PersonErstell) values ('"
                                       + dvdok.ToString() + "','"
                                       + dvcon.ToString() + "','"
                                       + SqlLiteral(aufgw) + "',(select ID_DcTyp from tblDcTyp where Typ = '"
                                       + SqlLiteral(ext) + "'),'"
                                       + DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss") + "',140000028,"
                                       + DatabaseHandler.ActualUser.persoid.ToString() + ",'"
                                       + SqlLiteral(archivPfad) + "','"
                                       + filename + "','"
                                       + md5 + "',1,'"
                                       + DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss") + "',"
                                       + size.ToString() + ",'"
                                       + width.ToString() + "','"
                                       + height.ToString() + "', '"
                                       + DatabaseHandler.ActualUser.idfirma + "', '"
                                       + DatabaseHandler.ActualUser.name?.Replace("'", "''") + ", "
                                       + DatabaseHandler.ActualUser.nachname?.Replace("'", "''") + "');" +
                                       "insert into tblDatei(ID_Datei,AufGw_ID,WeSta_ID_Datei,DvCon_ID) values (NEWID(),'" + SqlLiteral(aufgw) + "',NULL,'" + dvcon.ToString() + "')";
                // This batch links the container to the folder and to the tblDcArt row of aufgw
                // whose Nr matches 'AF'. It is built even when foldrID is null, because SqlLiteral
                // returns null, which concatenates as empty text.
                ZchngSQL = "Insert into tblDvConFoldr (DvCon_ID,Foldr_ID) VALUES ('"
                         + dvcon.ToString()
                         + "','"
                         + SqlLiteral(foldrID)
                         + "'); Insert into tblDvConDcArt (DcArt_ID, DvCon_ID) VALUES ((SELECT [ID_DcArt] \r\n" +
                                                                                        "                          FROM [tblDcArt]\r\n" +
                                                                                        "                          where AufGw_ID = '" + SqlLiteral(aufgw) + "' and Nr like 'AF'),'"
                         +  dvcon.ToString() + "'); ";
                // Every later write depends on the container insert returning a value above zero,
                // so a failed container insert leaves no document, link or thumbnail.
                if (DatabaseHandler.sqlClass.zFktSetData(dvConSql) > 0)
                {
                    // Any upload that is not a picture has no pixel size, so the 'NaN' text
                    // becomes NULL.
                    if(!picture)
                    {
                        dvDokSql = dvDokSql.Replace("'NaN'", "NULL");
                    }
                    // This runs only after the container insert because both the tblDvDok and
                    // tblDatei rows carry dvcon. Both rows are sent in one call.
                    DatabaseHandler.sqlClass.zFktSetData(dvDokSql);
                    // A null foldrID skips both the folder link and the DcArt link.
                    if(foldrID != null)
                    {
                        DatabaseHandler.sqlClass.zFktSetData(ZchngSQL);
                    }
                    // ext comes uppercased from GetFileUploadObject, so a file named clip.mp4 also
                    // takes the branch that passes true.
                    if (ext != "MP4")
                    {
                        UploadImageThumb(file, aufgw, dvdok.ToString());
                    }
                    else
                    {
                        UploadImageThumb(file, aufgw, dvdok.ToString(), true);
                    }
                    // A begh of one character or less, including the default "", adds no link. The
                    // new row uses del as its own id.
                    if (begh.Length > 1)
                    {
                        var _sql = "Insert into tblDvConBeghg (ID_DcBeg,DvCon_ID,Beghg_ID) VALUES ('" + del.ToString() + "','" + dvcon.ToString() + "','" + SqlLiteral(begh) + "');";
                        DatabaseHandler.sqlClass.zFktSetData(_sql);
                    }
                    // mngel follows the same rule: only values longer than one character add a
                    // tblDvConMngel row.
                    if (mngel.Length > 1)
                    {

                        var _sql = "Insert into tblDvConMngel (DvCon_ID,Mngel_ID) VALUES ('" + dvcon.ToString() + "','" + SqlLiteral(mngel) + "');";
                        DatabaseHandler.sqlClass.zFktSetData(_sql);
                    }
                }
            }
            // The connection is closed both after the database writes and when the result had no
            // slash.
            ser.CloseConnection();
            return true;
        }

        /// <summary>
        /// Doubles every single quote so the value can sit inside a '...' SQL literal. For example,
        /// it's becomes it''s. A null value returns null, which concatenates into the SQL as empty
        /// text.
        /// </summary>
        private static string SqlLiteral(string value)
        {
            return value?.Replace("'", "''");
        }

        /// <summary>
        /// Builds the descriptor the upload methods read. It contains File (the path), Up (true),
        /// Filename (the name without its extension), Ext (the extension uppercased, without its
        /// dot) and Md5 (from zFktGetMD5).
        /// </summary>
        public static JObject GetFileUploadObject(string file)
        {
            JObject Upl = new JObject { { "File", file }, { "Up", true } };

            System.IO.FileInfo info = new System.IO.FileInfo(file);

            // The extension is rebuilt with a single leading dot and removed from the name. For
            // example, a.b.pdf gives the Filename "a.b".
            var filename = info.Name.Replace("." + info.Extension.Replace(".", ""), "");
            Upl.Add("Filename", filename);
            // A file without an extension gets an empty Ext.
            Upl.Add("Ext", info.Extension.Replace(".", "").ToUpper());
            var md5 = zFktGetMD5(info.FullName);
            Upl.Add("Md5", md5);
            return Upl;
        }

        /// <summary>
        /// Returns the tblDvDok id as a string on success and "" on every early exit, including the
        /// "verweigert" and no-slash cases. If upl holds DvCon_ID, the document is attached to that
        /// existing container, and upl must then also hold Zusatztext. kenzi defaults to PK-Z-01
        /// and is used only when a new container is created.
        /// </summary>
        public static string UploadExternFileWithPlanNr(JObject upl, string file, string aufgw, string foldrID, bool withPlannr, string rev = "00", string kenzi = "PK-Z-01")
        {
            string guid = "";
            if (aufgw.Length < 1)
                return guid;
            if (!System.IO.File.Exists(file))
                return guid;
            System.IO.FileInfo inf = new System.IO.FileInfo(file);

            LoadingScreen(show: true, getAnz: 1, getMax: 10000, text: "Berechne Chunks");

            // The shared result is reset and the transfer is started exactly as in
            // UploadExternDrohneFile, with the same blocking poll.
            ser.resultClass = new AsyncHandler.NetPackClass();
            SendToServerClass.FileUpload f = new SendToServerClass.FileUpload();
            f.pfad = new FileInfo(file).FullName;
            f.filename = new FileInfo(file).Name;
            f.Folder = foldrID;
            f.aufgw = aufgw;
            ser.Setup(f);
            while (ser.IsReady == false)
            {
                System.Threading.Thread.Sleep(100);
            }
            // Both failure messages return "" so the caller can tell that nothing was stored.
            if (ser.resultClass.ArchivPfad == null)
            {
                if (ser.ConnectionError == true)
                {
                    MessageBox.Show("Die Verbindung zum TCP Dienst konnte nicht erstellt werden!", "TCP offline");
                }
                else
                {
                    MessageBox.Show("Beim Hochladen der Datei \n\r" + file + "\n\rist ein Fehler aufgetreten, bitte erneut versuchen.", "Fehler Upload");
                }
                
                return guid;
            }
            if (ser.resultClass.ArchivPfad.Contains("/") ||
                ser.resultClass.ArchivPfad.Contains("\\"))
            {
                if (ser.resultClass.ArchivPfad.Contains("verweigert"))
                {
                    ser.CloseConnection();
                    return guid;
                }
                // del is the container id. It is a new Guid unless upl names an existing
                // container.
                Guid del = Guid.NewGuid();
                Guid dvdok = ser.resultClass.DvDok_ID;

                // guid is set only after the path checks pass, so callers receive a non-empty id
                // only when database rows follow.
                guid = dvdok.ToString();
                string ext = upl["Ext"].ToString();
                string md5 = upl["Md5"].ToString();
                string archivPfad = ser.resultClass.ArchivPfad;
                // Here the name comes from upl["Filename"], without a timestamp, and is used as
                // Bezeichnung, Bemerkung and Dateiname.
                string filename = upl["Filename"].ToString().Replace("'", "''");
                string dvdoksql;
                string DvCon_ID;

                string ZchngSQL;

                // For an existing container, " EXT,dvdok;" is appended to its old Zusatztext. For
                // example, "PDF,a;" becomes "PDF,a; DWG,<dvdok>;". Guid.Parse throws if DvCon_ID
                // is not a valid Guid.
                if(upl.ContainsKey("DvCon_ID"))
                {
                    DvCon_ID = upl["DvCon_ID"].ToString();
                    del = Guid.Parse(DvCon_ID);
                    var oldZusatztext = upl["Zusatztext"].ToString().Replace("'", "''");
                    var newZusatztext = oldZusatztext + " " + SqlLiteral(ext) + "," + dvdok.ToString() + ";";
                    var DvConSql = $"UPDATE tbldvcon SET Zusatztext ='{newZusatztext}' WHERE ID_DvCon = '{del}'";
                    DatabaseHandler.sqlClass.zFktSetData(DvConSql);
                }
                else
                {
                    // A new container gets the same Zusatztext pattern as in
                    // UploadExternDrohneFile, with filename as both Bezeichnung and Bemerkung.
                    var dvConSql = "insert into tblDvCon(ID_DvCon,Bezeichnung,Revision,AufGw_ID,EloAr_ID,Zusatztext,AktivCont,Perso_ID,Datum,KenZi_ID,Bemerkung) values ('"
                                            + del.ToString()
                                            + "','"
                                            + filename
                                            + "','" + SqlLiteral(rev) + "','"
                                            + SqlLiteral(aufgw)
                                            + "',(select top 1 EloAr_ID from tblProje join tblAuftr on Proje_ID = ID_Proje join tblAuftrGwerk on ID_Auftr = Auftr_ID where ID_AufGw = '"
                                            + SqlLiteral(aufgw) + "'),'"
                                            + SqlLiteral(ext) + ","
                                            + dvdok.ToString() + ";',1,"
                                            + DatabaseHandler.ActualUser.persoid.ToString() + ",'"
                                            + DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss") + "','"
                                            + SqlLiteral(kenzi) + "' ,'"
                                            + filename + "')";
                    DatabaseHandler.sqlClass.zFktSetData(dvConSql);
                }
                // When the type lookup does not return exactly one row, a tblDcTyp row for ext is
                // inserted using the current maximum Sortierung. This lets the subselect in the
                // document insert find a DcTyp_ID.
                if (DatabaseHandler.sqlClass.zFktGetDataFromSQL("select ID_DcTyp from tblDcTyp where Typ = '" + SqlLiteral(ext) + "'").Rows.Count != 1)
                {
                    DatabaseHandler.sqlClass.zFktSetData("Insert into tblDcTyp (Typ,Sortierung) VALUES ('" + SqlLiteral(ext) + "',(  select max(Sortierung) as Sort from tblDcTyp ))");
                }
                 // This document row has no Width or Height, and FileSize is written as quoted
                 // text from the file length.
                 dvdoksql = "insert into tblDvDok(ID_DvDok,DvCon_ID,AufGw_ID,DcTyp_ID,Einstelldatum,Scanr_ID,Perso_ID,Pfad,Dateiname,MD5,MaxVersion,DatumErstell,FileSize, Firma_ID_Erstell, PersonErstell) values ('"
                                       + dvdok.ToString() + "','"
                                       + del.ToString() + "','"
                                       + SqlLiteral(aufgw) + "',(select ID_DcTyp from tblDcTyp where Typ = '"
                                       + SqlLiteral(ext) + "'),'"
                                       + DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss") + "',140000028,"
                                       + DatabaseHandler.ActualUser.persoid.ToString() + ",'"
                                       + SqlLiteral(archivPfad) + "','"
                                       + filename + "','"
                                       + md5 + "',1,'"
                                       + DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss") + "','"+ inf.Length.ToString() + "', '"
                                       + DatabaseHandler.ActualUser.idfirma + "', '"
                                       + DatabaseHandler.ActualUser.name?.Replace("'", "''") + ", "
                                       + DatabaseHandler.ActualUser.nachname?.Replace("'", "''") + "');";
                DatabaseHandler.sqlClass.zFktSetData(dvdoksql);
                string ws_sql = @"SELECT TOP (1) [ID_WeSta]
                          ,[WSKat_ID]
                          ,[Text]
                          ,[Nr]
                          ,[AufGw_ID]
                          ,[rowguid]
                          ,[Farbe]
                          ,[WsFlg_ID]
                      FROM [tblWebStatu]
                      where AufGw_ID = '" + SqlLiteral(aufgw) + "' and WSKat_ID = 430000001";
                // Takes ID_WeSta from the first tblWebStatu row of aufgw with the given WSKat_ID.
                // If no such row exists, Rows[0] throws after the container and document rows have
                // already been written.
                ws_sql = DatabaseHandler.sqlClass.zFktGetDataFromSQL(ws_sql).Rows[0]["ID_WeSta"].ToString();
                // The tblZchng row ties the revision, aufgw, that status and the container
                // together.
                ZchngSQL = $"INSERT INTO [tblZchng] (Revision,Aufgw_ID,WeSta_ID_Plan,DvCon_ID) VALUES ('{SqlLiteral(rev)}','{SqlLiteral(aufgw)}','{SqlLiteral(ws_sql)}','{del}')";
                DatabaseHandler.sqlClass.zFktSetData(ZchngSQL);
                ZchngSQL = $"INSERT INTO tblDvConFoldr (DvCon_ID,Foldr_ID) VALUES ('{del}','{SqlLiteral(foldrID)}')";
                DatabaseHandler.sqlClass.zFktSetData(ZchngSQL);
                // SetPlanNr receives the quote-doubled filename and may overwrite the container's
                // Bezeichnung.
                if (withPlannr)
                {
                    SetPlanNr(del.ToString(), filename, aufgw);
                }

            }
            ser.CloseConnection();
            return guid;
        }

        /// <summary>
        /// Files larger than 100 MB are sent through UploadExternFileWithPlanNr, and only when
        /// importProtokoll is given. All other files are posted to the web service and then
        /// registered like the other uploads. This method returns nothing and reports failures with
        /// a message box or an exception.
        /// </summary>
        public static void UploadFileWithPlanNr(JObject upl, string file, string aufgw, string foldrID, bool withPlannr, string rev = "00",string importProtokoll = "")
        {
            if (aufgw.Length < 1)
                return;
            if (!System.IO.File.Exists(file))
                return;
            System.IO.FileInfo __inf = new System.IO.FileInfo(file);
            long _size = __inf.Length;
            // Integer division truncates the size. A file of 104,857,599 bytes counts as 99 MB,
            // and the size check below is true only from 105,906,176 bytes (101 MB) upward.
            long _mb = _size / 1024/1024;
            if(_mb > 100)
            {
                // With no log file given, an oversized file returns silently and nothing is
                // uploaded.
                if (importProtokoll.Length < 1)
                {
                    return;
                }
                // The returned id is discarded, and the log line is appended after the attempt
                // whatever its outcome.
                UploadExternFileWithPlanNr(upl, file, aufgw, foldrID, withPlannr, rev);
                // AppendAllText creates the log file when it does not exist yet, so either branch
                // leaves the line in it.
                if (System.IO.File.Exists(importProtokoll))
                {
                    System.IO.File.AppendAllText(importProtokoll, $"Datei zu groß ({_mb}Mb), wird übersrpungen-> {file}" + Environment.NewLine);
                }
                else
                {
                    System.IO.File.AppendAllText(importProtokoll, $"Datei zu groß ({_mb}Mb), wird übersrpungen-> {file}" + Environment.NewLine);
                }
                return;
            }
            // Unlike the TCP uploads, the document id is generated here and sent as the ID field,
            // so the service stores the file under this id.
            Guid del = Guid.NewGuid();
            Guid dvdok = Guid.NewGuid();
            string ext = upl["Ext"].ToString();
            string md5 = upl["Md5"].ToString();
            string archivPfad = "";
            string filename = upl["Filename"].ToString().Replace("'", "''");
            // linientrue records whether upl names an existing container. It decides later between
            // updating Zusatztext and inserting a new tblDvCon row.
            bool linientrue = upl.ContainsKey("DvCon_ID");
            string ser_sql = "  SELECT tblEloAr.* from tblEloAr \r\n" +
              "inner join tblProje on ID_EloAr = EloAr_ID\r\n" +
              "inner join tblAuftr on ID_Proje = Proje_ID\r\n" +
              "inner join tblAuftrGwerk on ID_Auftr = Auftr_ID\r\n" +
              "where tblAuftrGwerk.ID_AufGw = '"+SqlLiteral(aufgw)+"'";
            // This local ser hides the shared upload connection field, so within this method ser
            // is the tblEloAr row of the project behind aufgw. If no row exists, Rows[0] throws
            // before any upload.
            DataRow ser = DatabaseHandler.sqlClass.zFktGetDataFromSQL(ser_sql, 120, null, false).Rows[0];
           
            
            string planKenzi = "PK-Z-01";
            // The file content is passed as this string in the File form field.
            string by = GetBytesOfFile(file);
            
            string erg = "";
            using (WebClient client = new WebClient())
            {
                var slash = System.IO.Path.DirectorySeparatorChar;
                var TZ = slash.ToString();
                // The archive root is built as two separators, then Server, a separator and
                // Rootpfad. On Windows, Server "srv" and Rootpfad "root" give \\srv\root.
                var Archiv = TZ + TZ + ser["Server"].ToString() + TZ + ser["Rootpfad"].ToString();
                // "UploadData" is appended directly to the stored address, so that value needs its
                // own trailing slash.
                var wcfURL = ser["UrlDvWebSrv"] != null ? ser["UrlDvWebSrv"].ToString() : "";
                var sqlvars_sql = "select @@SERVERNAME";
                // The SQL server name and database name are combined as server\db for the DB
                // field.
                var server = DatabaseHandler.sqlClass.zFktGetDataFromSQL(sqlvars_sql, 120, null, false).Rows[0][0].ToString();
                var sqlvard_sql = "select db_name()";
                var _db = DatabaseHandler.sqlClass.zFktGetDataFromSQL(sqlvard_sql, 120, null, false).Rows[0][0].ToString();
                // The form carries the archive account from tblEloAr, with WinPwd passed through
                // zFktDecryptString, together with the current user's login and md5 value.
                System.Collections.Specialized.NameValueCollection reqparm = new System.Collections.Specialized.NameValueCollection
                            {
                                {"Archiv",Archiv },
                                {"DVUser",ser["WinUser"].ToString() },
                                {"DVPwd",zFktDecryptString(ser["WinPwd"].ToString()) },
                                {"User",DatabaseHandler.ActualUser.login },
                                {"Pwd",DatabaseHandler.ActualUser.md5 },
                                {"Domain",ser["Domain"].ToString() },
                                {"TZ",TZ },
                                {"ID",dvdok.ToString() },
                                {"File",by },
                                {"DB",server + "\\"+_db }
                            };
                // UploadValues posts the collection as a form. The response body is decoded as
                // UTF-8.
                string responsebody = System.Text.Encoding.UTF8.GetString(client.UploadValues(wcfURL + "UploadData", reqparm));
                reqparm.Clear();
                by = "";
                // This check is case-sensitive and throws. A differently cased error is caught by
                // the ToLower check below, which shows a message instead.
                if (responsebody.Contains("error"))
                {
                    throw new Exception("Die Datei konnte nicht ins Archiv geschrieben werden");
                }
                erg = responsebody;
                client.Dispose();
            }

            
            // Only a response containing a slash or backslash is treated as a path. Any other
            // response ends the method without database writes.
            if (erg.Length > 0 && erg.Contains("/") ||
                erg.Contains("\\"))
            {
                archivPfad = erg;

                // The XML declaration and the string wrapper are removed, leaving only the archive
                // path text that is stored in Pfad.
                archivPfad = archivPfad.Replace("<?xml version=\"1.0\" encoding=\"utf-8\"?>\r\n", "");
                archivPfad = archivPfad.Replace("<string xmlns=\"http://archive-service.example/\">", "");
                archivPfad = archivPfad.Replace("</string>", "");

                // The check is case-insensitive: any "error" remaining in the stripped text aborts
                // before any row is written.
                if (archivPfad.ToLower().Contains("error"))
                {
                    MessageBox.Show("Die Datei konnte nicht hochgeladen werden: " + archivPfad,"Fehler im Upload");
                    return;
                }
                string dvdoksql;
                string DvCon_ID;

                string ZchngSQL;
                string FoldrSQL;
                // The container handling, type check, document row, tblZchng row and folder link
                // follow the same sequence as in UploadExternFileWithPlanNr, but with the locally
                // generated dvdok.
                if (linientrue)
                {
                    DvCon_ID = upl["DvCon_ID"].ToString();
                    del = Guid.Parse(DvCon_ID);
                    var oldZusatztext = upl["Zusatztext"].ToString().Replace("'", "''");
                    var newZusatztext = oldZusatztext + " " + SqlLiteral(ext) + "," + dvdok.ToString() + ";";
                    var DvConSql = $"UPDATE tbldvcon SET Zusatztext ='{newZusatztext}' WHERE ID_DvCon = '{del}'"; 
                    DatabaseHandler.sqlClass.zFktSetData(DvConSql);
                }
                else
                {
                    // New containers here always use planKenzi, and no kennziffer parameter
                    // exists.
                    var dvConSql = "insert into tblDvCon(ID_DvCon,Bezeichnung,Revision,AufGw_ID,EloAr_ID,Zusatztext,AktivCont,Perso_ID,Datum,KenZi_ID,Bemerkung) values ('"
                                        + del.ToString()
                                        + "','"
                                        + filename
                                        + "','" + SqlLiteral(rev) + "','"
                                        + SqlLiteral(aufgw)
                                        + "',(select top 1 EloAr_ID from tblProje join tblAuftr on Proje_ID = ID_Proje join tblAuftrGwerk on ID_Auftr = Auftr_ID where ID_AufGw = '"
                                        + SqlLiteral(aufgw) + "'),'"
                                        + SqlLiteral(ext) + ","
                                        + dvdok.ToString() + ";',1,"
                                        + DatabaseHandler.ActualUser.persoid.ToString() + ",'"
                                        + DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss") + "','"
                                        + planKenzi +"' ,'"
                                        + filename + "')";
                    DatabaseHandler.sqlClass.zFktSetData(dvConSql);
                }
               
                if (DatabaseHandler.sqlClass.zFktGetDataFromSQL("select ID_DcTyp from tblDcTyp where Typ = '" + SqlLiteral(ext) + "'").Rows.Count != 1)
                {
                    DatabaseHandler.sqlClass.zFktSetData("Insert into tblDcTyp (Typ,Sortierung) VALUES ('" + SqlLiteral(ext) + "',(  select max(Sortierung) as Sort from tblDcTyp ))");
                }
                // FileSize uses the length measured before the size check.
                dvdoksql = "insert into tblDvDok(ID_DvDok,DvCon_ID,AufGw_ID,DcTyp_ID,Einstelldatum,Scanr_ID,Perso_ID,Pfad,Dateiname,MD5,MaxVersion,DatumErstell,FileSize, Firma_ID_Erstell, PersonErstell) values ('"
                                       + dvdok.ToString() + "','"
                                       + del.ToString() + "','"
                                       + SqlLiteral(aufgw) + "',(select ID_DcTyp from tblDcTyp where Typ = '"
                                       + SqlLiteral(ext) + "'),'"
                                       + DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss") + "',140000028,"
                                       + DatabaseHandler.ActualUser.persoid.ToString() + ",'"
                                       + SqlLiteral(archivPfad) + "','"
                                       + filename + "','"
                                       + md5 + "',1,'"
                                       + DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss") + "','" + _size.ToString() +  "', '"
                                       + DatabaseHandler.ActualUser.idfirma + "', '"
                                       + DatabaseHandler.ActualUser.name?.Replace("'", "''") + ", "
                                       + DatabaseHandler.ActualUser.nachname?.Replace("'", "''") + "');";
                DatabaseHandler.sqlClass.zFktSetData(dvdoksql);
                string ws_sql = @"SELECT TOP (1) [ID_WeSta]
                          ,[WSKat_ID]
                          ,[Text]
                          ,[Nr]
                          ,[AufGw_ID]
                          ,[rowguid]
                          ,[Farbe]
                          ,[WsFlg_ID]
                      FROM [tblWebStatu]
                      where AufGw_ID = '" + SqlLiteral(aufgw) + "' and WSKat_ID = 430000001";
                // If aufgw has no tblWebStatu row of that category, this throws after the
                // container and document rows exist.
                ws_sql = DatabaseHandler.sqlClass.zFktGetDataFromSQL(ws_sql).Rows[0]["ID_WeSta"].ToString();
                ZchngSQL = $"INSERT INTO [tblZchng] (Revision,Aufgw_ID,WeSta_ID_Plan,DvCon_ID) VALUES ('{SqlLiteral(rev)}','{SqlLiteral(aufgw)}','{SqlLiteral(ws_sql)}','{del}')";
                DatabaseHandler.sqlClass.zFktSetData(ZchngSQL);
                FoldrSQL = $"INSERT INTO tblDvConFoldr (DvCon_ID,Foldr_ID) VALUES ('{del}','{SqlLiteral(foldrID)}')";
                DatabaseHandler.sqlClass.zFktSetData(FoldrSQL);
                // The plan number is set only when withPlannr asks for it.
                if (withPlannr)
                {
                    SetPlanNr(del.ToString(), filename, aufgw);
                }
            }
        }

        /// <summary>
        /// Gives the container a generated plan number as its Bezeichnung, but only when
        /// fktTestPlanNumber returns an empty collection for fileKz and the plan values contain the
        /// defFixText definition. clPlannumer is created on first use and kept in the shared field
        /// for later calls.
        /// </summary>
        public static void SetPlanNr(string dvcon, string fileKz, string aufgw)
        {
            if (clPlannumer == null)
            {
                clPlannumer = new zClassPlanNr.ClassPlanNumber(DatabaseHandler.sqlClass);
            }
            zClassPlanNr.planValues _planValues = null;
            var eePlanNrType = "";
            System.Data.DataTable cfgDt = DatabaseHandler.sqlClass.zFktGetDataFromSQL("SELECT * from tblCnfigVario WHERE Kennung like 'easyUploadSimplePlanNr' and AufGw_ID = '" + SqlLiteral(aufgw) + "'");
            // The plan number type comes from the easyUploadSimplePlanNr setting of aufgw only
            // when exactly one row exists. Otherwise it stays "".
            if (cfgDt.Rows.Count == 1)
            {
                eePlanNrType = cfgDt.Rows[0]["Value"].ToString();
            }

            _planValues = clPlannumer.fktGetPlanValues((object)aufgw, eePlanNrType);
            string getNext = "";
            // Every optional check is switched off, so only the tests that fktTestPlanNumber
            // always runs affect the result.
            if (zClassPlanNr.ClassPlanNumber.fktTestPlanNumber(DatabaseHandler.sqlClass, fileKz, aufgw, checkGwMax: false, checkSheetPx: false, checkPlanPx: false, checkAllToRefObjYes: false).Count == 0)
            {
                if (_planValues._containsDefinition(zClassPlanNr.ClassPlanNumber.planDefinitions.defFixText))
                {
                    // fktGetNewCurrentNumber fills _planValues through ref, so
                    // eePlanNrWithoutRevision is read after this call.
                    clPlannumer.fktGetNewCurrentNumber(ref _planValues, dvcon);
                    // getNext already includes its surrounding quotes, so the UPDATE below inserts
                    // it without adding quotes.
                    getNext = "'" + SqlLiteral(_planValues.eePlanNrWithoutRevision) + "'";

                    DatabaseHandler.sqlClass.zFktSetData($"Update tblDvCon set Bezeichnung = " + getNext + " where ID_DvCon = '" + SqlLiteral(dvcon) + "'");
                }

            }
        }

        /// <summary>
        /// Downloads the document whose tblDvDok id is DokID and returns the local path. An empty
        /// Pfad saves to a temporary file name, and any other value saves as Dateiname plus the
        /// type's extension inside Pfad. It throws when the id has no row, when Dateiname is empty,
        /// or when the download left no file.
        /// </summary>
        public static string DocumentCheckout(int perso,RenbeZa.norviRia.zClassDbsSQL zInsSQL, string DokID, string Pfad)
        {

                string sql = "SELECT tblDvDok.Dateiname,tblDcTyp.Typ, tblEloAr.* from tblDvDok \r\n"+
                             "left join tblDvCon on ID_DvCon = DvCon_ID\r\n"+
                             "left join tblEloAr on ID_EloAr = EloAr_ID\r\n"+
                             "left join tblDcTyp on ID_DcTyp = DcTyp_ID\r\n"+
                             "WHERE ID_DvDok = '" + DokID?.Replace("'", "''") + "' ";


                System.Data.DataTable tDt = zInsSQL.zFktGetDataFromSQL(sql);
                if (tDt.Rows.Count > 0)
                {
                    string name = tDt.Rows[0]["Dateiname"].ToString();
                    // The type is lowercased before it becomes the extension, so a type of PDF
                    // yields ".pdf".
                    string typ = tDt.Rows[0]["Typ"].ToString().ToLower();
                    string elo = tDt.Rows[0]["ID_EloAr"].ToString();
                    // The deeplink service address of the archive comes from the joined tblEloAr
                    // row and is passed to fktGetURL along with the file details and perso.
                    string wwwUrl = tDt.Rows[0]["UrlDeeplinkWebSrv"].ToString();

                    if (!name.Equals(""))
                    {
                        string url = fktGetURL(zInsSQL, DokID, elo, name, typ, wwwUrl, perso);

                        string downPath;
                        if (Pfad == "")
                        {
                            // GetTempFileName creates an empty .tmp file, and the download goes to
                            // that name with the extension appended. For example, tmpAB12.tmp
                            // becomes tmpAB12.tmp.pdf. An empty type adds no extension.
                            downPath = Path.GetTempFileName() + ((typ == "" || typ.Equals("UNDEF")) ? "" : "." + typ);
                        }
                        else
                        {
                            downPath = Path.Combine(Pfad, name + ((typ == "" || typ.Equals("UNDEF")) ? "" : "." + typ));
                        }
                    // The target folder is created when missing so that DownloadFile can write to
                    // it.
                    if (!Directory.Exists(Path.GetDirectoryName(downPath)))
                    {
                        Directory.CreateDirectory(Path.GetDirectoryName(downPath));
                    }

                    // DownloadFile overwrites an existing file at downPath.
                    WebClient obj = new WebClient();
                        obj.DownloadFile(url, downPath);

                        // This is called with the downloaded path before the file's existence is
                        // checked.
                        fktGetHttpStringResult(downPath);
                        if (File.Exists(downPath))
                        {
                            // The returned path is the path the file was downloaded to.
                            return downPath;
                        }
                    }
                    // This is reached when Dateiname is empty or when the download did not leave a
                    // file at downPath.
                    throw new Exception("Das Dokument konnte nicht gefunden werden.");
                }
                else
                {

                throw new Exception("Die DokumentID konnte nicht gefunden werden.");
                }

                
            }

            }
        }
