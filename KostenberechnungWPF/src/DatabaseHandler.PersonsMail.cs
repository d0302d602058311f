/*
 * Stores and reads person records, their logins, e-mail addresses, trade links, login lists, mail
 * configurations, sent-mail records and barcode lookups by building SQL text and passing it to
 * sqlClass.zFktSetData for writes or sqlClass.zFktGetDataFromSQL for reads. Most string values go
 * through EscapeSql before they are put into the SQL text. Insert methods read the new row ID
 * through the ref argument of zFktSetData and use it in follow-up inserts. Several methods share
 * global state: Globals.auftragSettings.AufGw_ID, plus ActualUser, which supplies the sender ID
 * and limits non-admins to their own firm's login lists. Login-list changes in UpdatePerson need a
 * login row, which InsertNewPersoLogin or InsertNewPersoBlanko creates.
 */
using RenbeZa.norviRia;
using ExtensionMethods;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Windows;

namespace KostenberechnungWPF
{
    public static partial class DatabaseHandler
    {
        /// <summary>
        /// Overwrites the master data of person perso and links the person to the current AufGw. It
        /// syncs trade links from gewerke (true adds, false removes), adds missing e-mail addresses
        /// and syncs login-list entries from loglst. The steps are separate zFktSetData calls, so
        /// statements sent before a failing one are not undone here. The method then returns false;
        /// otherwise it returns true.
        /// </summary>
        public static bool UpdatePerson(int perso, string name, string vorname, string anrede, string kürzel, string position, List<JObject> mail, string tele, string tele2, string austritt, System.Collections.Generic.Dictionary<int, bool>  gewerke, List<JObject> loglst)
        {
            bool ret = false;
            try
            {
                // austritt is inserted without quotes or escaping, so the caller passes a complete
                // SQL expression, for example NULL or a quoted date string.
                string sql = string.Format("UPDATE tblPerso SET Name = '{0}', Vorname = '{1}',Anrede = '{2}', Telefon1 = '{3}', Telefon2 = '{4}', Position = '{5}', Kürzel = '{6}', Austritt ={7} WHERE ID_Perso = {8} ;", EscapeSql(name), EscapeSql(vorname), EscapeSql(anrede), EscapeSql(tele), EscapeSql(tele2), EscapeSql(position), EscapeSql(kürzel), austritt, perso);
                sqlClass.zFktSetData(sql);
                // The IF NOT EXISTS guard lets repeated calls leave a single link row between the
                // person and the AufGw currently selected in Globals.auftragSettings.
                sql = string.Format(@"BEGIN
                               IF NOT EXISTS(SELECT* FROM tblPersoAufGw
                                               WHERE Perso_ID = '{0}'
                                               AND AufGw_ID = '{1}'
                                             )
                               BEGIN
                                  INSERT INTO tblPersoAufGw (Perso_ID, AufGw_ID) VALUES ('{2}','{3}')
                               END
                            END; ", perso, Globals.auftragSettings.AufGw_ID, perso, Globals.auftragSettings.AufGw_ID);
                sqlClass.zFktSetData(sql);
                // Trades whose keys are absent from gewerke are left untouched; an empty
                // dictionary skips trade handling entirely.
                if (gewerke.Count > 0)
                {
                    string sqlInsert = "";
                    string sqlDelete = "";
                    foreach (var gw in gewerke.Keys)
                    {
                        // Example: gewerke {5: true, 7: false} adds a guarded insert for trade 5
                        // and a guarded delete for trade 7. All inserts are sent as one batch,
                        // then all deletes as a second batch.
                        if(gewerke[gw])
                        sqlInsert += string.Format(@"BEGIN
                            IF NOT EXISTS(SELECT* FROM tblPersoBimGwerk
                                            WHERE Perso_ID = '{0}'
                                            AND BGwrk_ID = '{1}'
                                          )
                            BEGIN
                              INSERT INTO tblPersoBimGwerk (Perso_ID,BGwrk_ID) VALUES ('{2}','{3}');
                            END
                         END; ", perso, gw, perso, gw);
                        else
                        sqlDelete += string.Format(@"BEGIN
                            IF EXISTS(SELECT* FROM tblPersoBimGwerk
                                            WHERE Perso_ID = '{0}'
                                            AND BGwrk_ID = '{1}'
                                          )
                            BEGIN                            
                                DELETE FROM tblPersoBimGwerk WHERE Perso_ID = '{2}'
                                            AND BGwrk_ID = '{3}'
                            END
                         END; ", perso, gw, perso, gw);
                    }
                    // Each batch is only sent when it has content, so no empty command reaches the
                    // database.
                    if (sqlInsert.Length > 0) sqlClass.zFktSetData(sqlInsert);
                    if (sqlDelete.Length > 0) sqlClass.zFktSetData(sqlDelete);
                }
                // Addresses are only added, never removed. An address missing from mail stays
                // stored for the person.
                if (mail.Count > 0)
                {
                    sql = "";
                    foreach (var m in mail)
                    {
                        // The duplicate check uses only Perso_ID and Email, so changed SendSysMsg
                        // or UseAsSender values for an already stored address are not written.
                        // Bezeichnung is filled with the address itself.
                        sql += string.Format(@"BEGIN
                               IF NOT EXISTS(SELECT* FROM tblPersoEMail
                                               WHERE Perso_ID = '{0}'
                                               AND Email = '{1}'
                                             )
                               BEGIN
                                  INSERT INTO tblPersoEMail (Perso_ID,Email,Bezeichnung,SendSysMsg,UseAsSender) VALUES ('{2}','{3}','{4}','{5}','{6}'); 
                               END
                            END; ", perso, EscapeSql(m["Email"]), perso, EscapeSql(m["Email"]), EscapeSql(m["Email"]), EscapeSql(m["SendSysMsg"]), EscapeSql(m["UseAsSender"]));
                    }

                    sqlClass.zFktSetData(sql);
                }
                // Login lists are only processed when mail is also non-empty; with an empty mail
                // list, the loglst changes are ignored.
                if (loglst.Count > 0 && mail.Count > 0)
                {
                    string sqlInsert = "";
                    string sqlDelete = "";
                    var res = GetPersoLogin(perso, false);
                    // A person without a login returns true here, skipping list handling. The
                    // first row's ID_login is used for every list entry.
                    if (res.Rows.Count == 0) return true;
                    string idLogin = res.Rows[0]["ID_login"].ToString();
                    foreach (var l in loglst)
                    {
                        // Aktiv is compared as lower-case text, so "True" and "true" both add. Any
                        // other value removes the entry; this matches the 'True'/'False' strings
                        // produced by GetLoginListsFromPerso.
                        if (l["Aktiv"].ToString().ToLower() == "true")
                        {
                            // The guard only looks at unsent entries (DatumVersendet null). A list
                            // whose earlier entry for this login was already sent gets a fresh
                            // row.
                            sqlInsert += string.Format(@"BEGIN
                               IF NOT EXISTS(SELECT* FROM tblLoginListsPerso
                                               WHERE Login_ID = '{0}'
                                               AND LoLst_ID = '{1}'  AND DatumVersendet is null
                                             )
                               BEGIN
                                 INSERT INTO tblLoginListsPerso (Login_ID,LoLst_ID) VALUES ('{2}','{3}');
                               END
                            END; ", idLogin, EscapeSql(l["ID_LoLst"]), idLogin, EscapeSql(l["ID_LoLst"]));
                        }
                        else
                        {
                            // The delete matches entries regardless of DatumVersendet, so already
                            // sent entries for this login and list are removed too.
                            sqlDelete += string.Format(@"BEGIN
                               IF EXISTS(SELECT* FROM tblLoginListsPerso
                                               WHERE Login_ID = '{0}'
                                               AND LoLst_ID = '{1}'
                                             )
                               BEGIN                            
                                   DELETE FROM tblLoginListsPerso WHERE Login_ID = '{2}'
                                               AND LoLst_ID = '{3}'
                               END
                            END; ", idLogin, EscapeSql(l["ID_LoLst"]), idLogin, EscapeSql(l["ID_LoLst"]));
                        }
                    }
                    if (sqlInsert.Length > 0) sqlClass.zFktSetData(sqlInsert);
                    if (sqlDelete.Length > 0) sqlClass.zFktSetData(sqlDelete);
                }
                return true;
            }
            catch (Exception ex)
            {
                // Errors are only written to the console; the caller sees false.
                Console.WriteLine(ex.ToString());
            }
            return ret;
        }
        /// <summary>
        /// Inserts a new person for firma_ID, reads the new ID through the ref argument and links
        /// it to the current AufGw. It then adds the e-mail addresses and trade links. The return
        /// value is the new ID, or -1 if no ID was set before an exception. If a later step throws,
        /// the ID is still returned, with only the rows written up to that point.
        /// </summary>
        public static int InsertNewPerso(int firma_ID, string name, string vorname, string anrede,string kürzel, string position, List<JObject> mail, string tele, string tele2, List<int> gewerke, List<JObject> loglst )
        {
            int perso = -1;
            try
            {
               string  sql = string.Format(@"INSERT INTO tblperso ( Firma_ID,Name,Vorname,Anrede,Telefon1,Telefon2,Position,Kürzel) VALUES (
                        '{0}','{1}','{2}','{3}','{4}','{5}','{6}','{7}'
                        )", firma_ID, EscapeSql(name), EscapeSql(vorname), EscapeSql(anrede), EscapeSql(tele), EscapeSql(tele2), EscapeSql(position), EscapeSql(kürzel));
                // perso receives the ID that all following inserts reference.
                sqlClass.zFktSetData(sql, "", ref perso, 1000);
                sql = string.Format(@"INSERT INTO tblPersoAufGw (Perso_ID, AufGw_ID) VALUES ('{0}','{1}')", perso, Globals.auftragSettings.AufGw_ID);
                sqlClass.zFktSetData(sql);
                if (mail.Count > 0)
                {
                    sql = "";
                    foreach (var m in mail)
                    {
                        // Same guarded insert as in UpdatePerson: Bezeichnung holds the address,
                        // and an address repeated in mail is stored once.
                        sql += string.Format(@"BEGIN
                               IF NOT EXISTS(SELECT* FROM tblPersoEMail
                                               WHERE Perso_ID = '{0}'
                                               AND Email = '{1}'
                                             )
                               BEGIN
                                  INSERT INTO tblPersoEMail (Perso_ID,Email,Bezeichnung,SendSysMsg,UseAsSender) VALUES ('{2}','{3}','{4}','{5}','{6}'); 
                               END
                            END; ", perso, EscapeSql(m["Email"]), perso, EscapeSql(m["Email"]), EscapeSql(m["Email"]), EscapeSql(m["SendSysMsg"]), EscapeSql(m["UseAsSender"]));
                    }

                    sqlClass.zFktSetData(sql);
                }
                if (gewerke.Count > 0)
                {
                    sql = "";
                    foreach (var gw in gewerke)
                    {
                        // The person is new, so trade links are plain inserts without an existence
                        // check. All of them are sent as one batch.
                        sql += string.Format(@"INSERT INTO tblPersoBimGwerk (Perso_ID,BGwrk_ID) VALUES ('{0}','{1}'); ", perso, gw);
                    }
                    sqlClass.zFktSetData(sql);
                }


            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }
            return perso;

        }
        /// <summary>
        /// Sets BlankoCard to 0 for the given person ID and changes no other column.
        /// </summary>
        public static void DeleteBlankoBit(string perso)
        {
            string sql = "Update tblPerso set BlankoCard = 0 WHERE ID_Perso = '" + EscapeSql(perso) + "'";
            sqlClass.zFktSetData(sql);
        }
        /// <summary>
        /// Creates a placeholder person named 'unknown' with BlankoCard and isRealPerso set to 1,
        /// links it to aufgw and adds a scan-only login named 'unknown'. That login gets a random
        /// password passed through Globals.zFktGetMD5Password and a barcode from
        /// Globals.CreatePersoBarcode. GetBlankoCards finds such persons through that login name
        /// and the ScanOnly flag. Errors go to Globals.WriteToLog, and the ID held at that point is
        /// returned.
        /// </summary>
        public static int InsertNewPersoBlanko(int firma,string aufgw )
        {
            int perso = -1;
            try
            {
                string sql = string.Format(@"INSERT INTO tblperso ( Firma_ID,Name,Vorname, BlankoCard, isRealPerso) VALUES (
                        '{0}','unknown','unknown',1,1
                        )", firma);
                sqlClass.zFktSetData(sql, "", ref perso, 1000);
                // Stops before the link and login inserts when no positive ID came back, returning
                // that value (-1 if it was never set).
                if (perso <=0) return perso;
                sql = string.Format(@"INSERT INTO tblPersoAufGw (Perso_ID, AufGw_ID) VALUES ('{0}','{1}')", perso, EscapeSql(aufgw));
                sqlClass.zFktSetData(sql);
                sql = string.Format(@"INSERT INTO tblLogin (ScanOnly,Perso_ID, Login,Passwort, Barcode) VALUES (1,'{0}','unknown','{1}','{2}')", perso, Globals.zFktGetMD5Password(Globals.zFktGetRandomPassword()), Globals.CreatePersoBarcode());
                sqlClass.zFktSetData(sql);
              


            }
            catch (Exception ex)
            {
                Globals.WriteToLog(ex, System.Reflection.MethodBase.GetCurrentMethod().Name);
            }
            return perso;

        }
        /// <summary>
        /// Lists blanko persons whose scan-only 'unknown' login is not locked (gesperrt = 0), with
        /// firm name and project (Vorhaben). The right outer join on tblPersoAufGw together with
        /// the IS NOT NULL condition keeps only rows that have an AufGw link.
        /// </summary>
        public static List<JObject> GetBlankoCards(string aufgw="")
        {
            string sql = @"SELECT tblPerso.ID_perso, tblPerso.Name, tblPerso.Vorname, tblFirma.Name Firma, Vorhaben as Projekt from tblLogin 
                left join tblPerso on ID_Perso = Perso_ID
                left join tblFirma on Firma_ID = ID_Firma
                left join tblFirmaAufGw on ID_Firma = tblFirmaAufGw.Firma_ID
                right outer join tblPersoAufGw on tblPersoAufGw.AufGw_ID = tblFirmaAufGw.AufGw_ID and tblPerso.ID_Perso = tblPersoAufGw.Perso_ID
                left join tblAuftrGwerk on ID_AufGw = tblPersoAufGw.AufGw_ID
                left join tblAuftr on ID_Auftr = Auftr_ID
                WHERE Login ='unknown' and scanOnly = 1 and gesperrt = 0 and tblPersoAufGw.AufGw_ID is not null ";
            // An empty aufgw means no AufGw filter, so blanko cards of all projects are returned.
            if(aufgw!="") sql += " AND tblFirmaAufGw.AufGw_ID = '"+EscapeSql(aufgw)+ "'";
            sql += " Order by Projekt";
            return sqlClass.zFktGetDataFromSQL(sql, 0, null, false).toListJObject();

        }
    
        /// <summary>
        /// Inserts a login for perso after replacing German umlauts in the login name: "Müller"
        /// becomes "Mueller". Other characters, such as ß, stay as they are. Password and barcode
        /// are stored exactly as passed, so the caller supplies the final password value. Returns
        /// false if the insert throws, after writing the message to the console.
        /// </summary>
        public static bool InsertNewPersoLogin( int perso, string loginname, string newpass, string barcode)
        {
            var  umlaute = new List<string> { "Ä", "Ö", "Ü", "ä", "ö", "ü" };
            var umlautErsatz = new List<string> { "Ae", "Oe", "Ue", "ae", "oe", "ue" };
            var logUml = loginname;
            foreach (var umlaut in umlaute)
            {
                if (logUml.Contains(umlaut))
                {
                    // The replacement is looked up by the umlaut's index in umlaute, so both lists
                    // must stay in the same order and length.
                    logUml = logUml.Replace(umlaut, umlautErsatz[umlaute.IndexOf(umlaut)]);
                }
            }

            try
            {
                string sql = string.Format(@"INSERT INTO tblLogin (Perso_ID, Login,Passwort, Barcode) VALUES ('{0}','{1}','{2}','{3}')", perso, EscapeSql(logUml), EscapeSql(newpass), EscapeSql(barcode));
                sqlClass.zFktSetData(sql);
                
              
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return false;
            }
            return true;
        }
      
        /// <summary>
        /// Returns the barcode of the first login row for the person, or an empty string when the
        /// person has no login.
        /// </summary>
        public static string GetPersoBarcode(string persoid)
        {
            string sql= "SELECT Barcode from tbllogin where Perso_ID = '"+EscapeSql(persoid)+"'";
            var res = sqlClass.zFktGetDataFromSQL(sql);
            if(res.Rows.Count>0)
            {
                return res.Rows[0]["Barcode"].ToString();
            }
            return "";
        }
        /// <summary>
        /// Moves the person to another firm by setting Firma_ID; no other table is touched.
        /// </summary>
        public static void UpdateBlankoFirma(string idPerso, string idFirma)
        {
            string sql = "UPDATE tblPerso Set Firma_ID = '"+EscapeSql(idFirma)+"' WHERE ID_Perso = '"+EscapeSql(idPerso)+"';";
            sqlClass.zFktSetData(sql);
        }
        /// <summary>
        /// Sets the barcode on every login row of the person.
        /// </summary>
        public static void UpdatePersoBarcde(string perso, string bc)
        {
            string sql = "UPDATE tbllogin Set Barcode = '"+EscapeSql(bc)+"' WHERE Perso_ID = '"+EscapeSql(perso)+"';";
            sqlClass.zFktSetData(sql);
        }
        /// <summary>
        /// Sets the new password and, in the same batch, marks every login-list entry of this login
        /// as sent by ActualUser.persoid. Those entries then no longer count as active in
        /// GetLoginListsFromPerso or GetLoginPersosFromList.
        /// </summary>
        public static void SetNewPersoPassword(string login_ID, string newpass)
        {
            string sql = string.Format(@"Update TblLogin Set Passwort = '{0}' WHERE ID_Login = '{1}'; 
                            Update tblLoginListsPerso SET DatumVersendet = GetDate(), Perso_ID_Versendet = '{2}' WHERE Login_ID = '{3}';
                ", EscapeSql(newpass), EscapeSql(login_ID), ActualUser.persoid, EscapeSql(login_ID));
            sqlClass.zFktSetData(sql);
        }
        public static bool GetFirma2Faktor(string id)
        {
            string sql = "SELECT * from tblCnfigVario WHERE Firma_ID = '" + EscapeSql(id) + "' AND Kennung = 'projectUse2FactorAuth' ";
            DataTable res = sqlClass.zFktGetDataFromSQL(sql);
            // No configuration row counts as enabled. Otherwise the first row's Value decides,
            // case-insensitively: "TRUE" gives true and "False" gives false.
            return res.Rows.Count<= 0 || res.Rows[0].RowStringByColumnName("Value").ToLower() == "true";
        }
        /// <summary>
        /// Returns one row of feature flags for the firm, or an empty table for an unknown ID.
        /// </summary>
        public static DataTable GetFirmaOptionen(string id)
        {
            string sql = @"SELECT 
                      [isAdmin]
                      ,[hasGlobalSearch]
                      ,[hasKKS]
                      ,[hasDCC]
     
                      ,[hasChaosCloud]
                      ,[hasDashBoard]
                      ,[hasVE]
    
                      ,[hasProtocol]
                      ,[hasAnalyse]
                      ,[isAllianceBase]
                  FROM [tblFirma]
                WHERE ID_Firma = '" + EscapeSql(id) + "'  ";
            return sqlClass.zFktGetDataFromSQL(sql);
        }
        public static DataTable GetFirmaOptionenGlobal(string id)
        {
            // Returns firm-wide entries only (Perso_ID null) whose Kennung starts with "project".
            string sql = "SELECT * from tblCnfigVario WHERE Firma_ID = '" + EscapeSql(id) + "' and Perso_ID is null and Kennung like 'project%'";

            return sqlClass.zFktGetDataFromSQL(sql);
        }
        public static void SetPersoSperre(int perso, bool sperre)
        {
            // The bool is written as the text "True" or "False". The lock applies to every login
            // of the person; GetBlankoCards filters on it.
            string sql = string.Format("UPDATE tblLogin SET Gesperrt ='{0}' WHERE Perso_ID = '{1}'", sperre, perso);
            sqlClass.zFktSetData(sql);
        }
        public static bool IsLoginTaken(string log)
        {
            string sql = "SELECT * from tbllogin where Login = '"+EscapeSql(log)+"'";
            // True when at least one login row has exactly this name.
            return sqlClass.zFktGetDataFromSQL(sql).Rows.Count>0;
        }
        /// <summary>
        /// Reads the non-local 'WIN' mail configuration of an AufGw as a JObject, including MailPW.
        /// Returns null when none exists. When more than one exists, it shows a message box asking
        /// the user to contact an administrator and also returns null.
        /// </summary>
        public static JObject GetMailConfigFromAufgw(string auf)
        {
            string sql = @"SELECT TOP (1000) [ID_MailConfig]
                  ,[MailConfigName]
                  ,[MailFrom]
                  ,[MailUser]
                  ,[MailPW]
                  ,[MailHost]
                  ,[MailSSL]
                  ,[MailPort]
                  ,[MailSendName]
              FROM [tblMailConfig]
              left join tblAufGwMaCnf on ID_MailConfig = MailConfig_ID
              where AufGw_ID = '" + EscapeSql(auf) + "' and indexIntern = 'WIN' and isLocal = 0";
            var res = sqlClass.zFktGetDataFromSQL(sql);
            if(res.Rows.Count == 0)
            {
                return null;
            }else if(res.Rows.Count>1)
            {
                MessageBox.Show("Es wurde mehr als eine Konfiguration gefunden, bitte wenden Sie sich an einen Administrator!");
                return null;
            }
            return res.toListJObject()[0];
        }
        /// <summary>
        /// Picks the 'WIN' configuration of an AufGw for the machine's DNS domain. A local
        /// configuration matching the domain wins, and the non-local one is used only when no such
        /// local one exists. Example: with a local configuration for domain A and one non-local
        /// configuration, a machine in A gets the local one and a machine in B gets the non-local
        /// one. Zero or several matches return null, the latter after a message box.
        /// </summary>
        public static Globals.MailConfig GetMailConfigFromAufgw(string auf,bool retConfig)
        {
            string domain = IPGlobalProperties.GetIPGlobalProperties().DomainName;
            string sql = @"SELECT TOP (1000) [ID_MailConfig]
                  ,[MailConfigName]
                  ,[MailFrom]
                  ,[MailUser]
                  ,[MailPW]
                  ,[MailHost]
                  ,[MailSSL]
                  ,[MailPort]
                  ,[MailSendName]
                  ,localDomain
              FROM [tblMailConfig]
              left join tblAufGwMaCnf on ID_MailConfig = MailConfig_ID
              where AufGw_ID = '" + EscapeSql(auf) + "' and indexIntern = 'WIN'  "
              + " and ((isLocal = 1 and localDomain = '" + EscapeSql(domain) + "') or (isLocal = 0 and not exists (SELECT * FROM tblMailConfig m2 left join tblAufGwMaCnf c2 on m2.ID_MailConfig = c2.MailConfig_ID"
              + " WHERE c2.AufGw_ID = '" + EscapeSql(auf) + "' and c2.indexIntern = 'WIN' and c2.isLocal = 1 and localDomain = '" + EscapeSql(domain) + "'))) ";
            var res = sqlClass.zFktGetDataFromSQL(sql);
            if (res.Rows.Count == 0)
            {
                return null;
            }
            else if (res.Rows.Count > 1)
            {
                MessageBox.Show("Es wurde mehr als eine Konfiguration gefunden, bitte wenden Sie sich an einen Administrator!");
                return null;
            }
            var resj = res.toListJObject()[0];
            var m = new Globals.MailConfig();
            // MailSendName and localDomain are selected but not mapped. A null MailSSL or MailPort
            // makes these explicit JToken casts throw.
            m.SSL = (bool)resj["MailSSL"];
            m.Pw = resj["MailPW"].ToString();
            m.Port = (int)resj["MailPort"];
            m.Server = resj["MailHost"].ToString();
            m.User = resj["MailUser"].ToString();
            m.From = resj["MailFrom"].ToString();
            m.Named = resj["MailConfigName"].ToString();
            return m;
        }
        /// <summary>
        /// Records a sent system message twice: once owned by recipient perso and once as a copy
        /// owned by ActualUser.persoid, each with its own MaFol_ID. extMsg stores as "True" or
        /// "False" whether the machine's domain equals a fixed domain name.
        /// </summary>
        public static void SetMailSentTbl(string idlogin,string perso, string betreff, string msg, string mail, string aufgw)
        {
            bool checkInternal = IPGlobalProperties.GetIPGlobalProperties().DomainName == "intranet.example";
            // Subject and body are not passed through EscapeSql; single quotes are replaced by
            // double quotes instead, so the stored text differs from the input.
            string sql = $@"INSERT INTO tblMailMsges (BEtreff, Inhalt,Perso_ID_Besitz, Perso_ID_Sender, DateSend, MaFol_ID,Aufgw_ID,extMsg,system) VALUES 
                    ('{betreff.Replace("'", "\"")}','{msg.Replace("'", "\"")}','{EscapeSql(perso)}','{ActualUser.persoid}',GETDATE(),'300000001','{EscapeSql(aufgw)}','{checkInternal}','1'); ";
            int id_Login_Msg = -1;
            int id_Person_Msg = -1;
            // The new message IDs arrive through the ref arguments; if none is set, -1 is written
            // into the following rows.
            sqlClass.zFktSetData(sql,"", ref id_Login_Msg, 2000);
            string sql2 = $@"INSERT INTO tblMailMsges (BEtreff, Inhalt,Perso_ID_Besitz, Perso_ID_Sender, DateSend, MaFol_ID,Aufgw_ID,extMsg,system) VALUES 
                    ('{betreff.Replace("'", "\"")}','{msg.Replace("'", "\"")}','{ActualUser.persoid}','{ActualUser.persoid}',GETDATE(),'300000002','{EscapeSql(aufgw)}','{checkInternal}','1'); ";
            sqlClass.zFktSetData(sql2, "", ref id_Person_Msg, 2000);
            sql = $@"INSERT INTO tblLoginMsges (Login_ID,MaMsg_ID,Datum,Email,Bemerkung,Perso_ID) 
            VALUES ('{EscapeSql(idlogin)}','{id_Login_Msg}',GETDATE(),'{EscapeSql(mail)}','Office-PW Vergabe neu','{ActualUser.persoid}'); ";
            sql2 = $@"INSERT INTO tblMailEmpfa (MaMsg_ID,Email,Perso_ID_Empf) VALUES 
                            ('{id_Login_Msg}','{EscapeSql(mail)}','{EscapeSql(perso)}'); ";
            string sql3 = $@"INSERT INTO tblMailEmpfa (MaMsg_ID,Email,Perso_ID_Empf) VALUES 
                            ('{id_Person_Msg}','{EscapeSql(mail)}','{EscapeSql(perso)}'); ";
            // One batch writes the login-message row with the fixed remark and one recipient row
            // for each of the two messages.
            sqlClass.zFktSetData(sql+sql2+sql3);
        }
        /// <summary>
        /// With an empty idConfig, inserts a new configuration and links it to the AufGw as a
        /// non-local 'WIN' configuration. It returns false when no ID comes back. With an idConfig,
        /// it updates every field of that configuration. In both cases MailSendName is set to name,
        /// port is stored as the given text and ssl as "True" or "False". The return value is true
        /// after a successful write and false after a logged exception.
        /// </summary>
        public static bool SetMailConfig(string auf, string name,string from, string user, string pw, string host,bool ssl , string port, string idConfig = "")
        {
            bool ret = false;
            string sql = "";
            if(idConfig.Length < 1)
            {
                int id = -1;
                sql = $@"Insert into tblMailConfig (MailConfigName,MailFrom,MailUser,MailPW,MailHost,MailSSL,MailPort,MailSendName) VALUES 
                        ('{EscapeSql(name)}','{EscapeSql(from)}','{EscapeSql(user)}','{EscapeSql(pw)}','{EscapeSql(host)}','{ssl}','{EscapeSql(port)}','{EscapeSql(name)}')";
                try
                {
                    sqlClass.zFktSetData(sql,"",ref id, 10000);
                    if(id<0) return false;
                    sql = $"INSERT INTO [tblAufGwMaCnf] (AufGw_ID, MailConfig_ID,IndexIntern,isLocal) VALUES ('{EscapeSql(auf)}','{id}','WIN','0');";
                    sqlClass.zFktSetData(sql);
                    return true;
                }catch(Exception ex)
                {
                    Console.WriteLine(ex);
                }

            }
            else
            {
              sql = $"UPDATE tblMailConfig Set MailConfigName = '{EscapeSql(name)}', MailFrom = '{EscapeSql(from)}', MailUser = '{EscapeSql(user)}', MailPW = '{EscapeSql(pw)}', MailHost = '{EscapeSql(host)}', MailSSL = '{ssl}', MailSendName = '{EscapeSql(name)}', MailPort = '{EscapeSql(port)}' WHERE ID_MailConfig = '{EscapeSql(idConfig)}';";
            }
            try
            {
                sqlClass.zFktSetData(sql);
                return true;
            }
            catch(Exception ex)
            {
                Console.WriteLine(ex);
            }
            return ret;
        }
        public static List<JObject> GetStandardMessageTyps()
        {
            // Builds the JObjects by hand so that every value is a string with line feeds and
            // carriage returns removed, which keeps the type names on one line.
            string sql = "SELECT ID_STTyp, Bezeichnung from tblSTTyp";
            var res = sqlClass.zFktGetDataFromSQL(sql);
            var ret = new List<JObject>();
            List<string> keys = new List<string>();
            foreach (DataColumn col in res.Columns) keys.Add(col.ColumnName);
            foreach (DataRow r in res.Rows) { 
                var newLine = new JObject();
                foreach (var k in keys)
                {
                    newLine.Add(k, r.RowStringByColumnName(k).Replace("\n","").Replace("\r",""));
                }
                ret.Add(newLine);
            }
            return ret;
        }
        public static List<JObject> GetStandardMessageTexts(string typID, string aufgw)
        {
            // Returns the standard texts of one type that belong to one AufGw.
            string sql = "SELECT ID_StdTx, Bezeichnung, Text from TblStdTx WHERE STTyp_ID = '" + EscapeSql(typID) + "' and AufGw_ID = '"+EscapeSql(aufgw)+"'";
            var res = sqlClass.zFktGetDataFromSQL(sql);
            return res.toListJObject();
        }
        public static List<JObject> GetLoginLists(string aufgw)
        {
            // Every list gets Aktiv = 'False', giving the same shape as GetLoginListsFromPerso for
            // a person without entries. Non-admins only see lists created by their own firm.
            string sql = "SELECT *, 'False' as Aktiv from tblLoginLists WHERE aufgw_ID = '"+EscapeSql(aufgw)+"' ";
            if(!ActualUser.IsAdmin) sql += string.Format("AND Firma_ID_Ersteller = '{0}' ", ActualUser.idfirma);
            var res = sqlClass.zFktGetDataFromSQL(sql);
            return res.toListJObject();
        }
        /// <summary>
        /// Aktiv is 'True' when the person's login has an unsent entry in that list. These rows can
        /// be passed as loglst to UpdatePerson, which reads Aktiv and ID_LoLst. tblLogin is joined
        /// only on Perso_ID, so a person with several logins yields a row per list and login.
        /// </summary>
        public static List<JObject> GetLoginListsFromPerso(string aufgw, string perso)
        {
            string sql = @"  SELECT tblLoginLists.*, (case when (ID_LoLPe is not null and DatumVersendet is null ) then 'True' else 'False' end) as Aktiv from tblLoginLists 
                      left join tblLogin on Perso_ID = '" + EscapeSql(perso) + @"'
                      left join tblLoginListsPerso on ID_Login = Login_ID and LoLst_ID = ID_LoLst and DatumVersendet is null
                      WHERE aufgw_ID = '" + EscapeSql(aufgw) + @"' 	";
            if (!ActualUser.IsAdmin) sql += string.Format("AND Firma_ID_Ersteller = '{0}' ", ActualUser.idfirma);
            return sqlClass.zFktGetDataFromSQL(sql, 0, null, false).toListJObject();
        }
        public static void DeleteFromLoginList(string loginid, string idlist)
        {
            // Removes this login's entries in the list, sent ones included.
            string sql = "DELETE from tblLoginListsPerso WHERE Login_ID = '"+EscapeSql(loginid)+"' and LoLst_ID = '"+EscapeSql(idlist)+"'";
            sqlClass.zFktSetData(sql);
        }
        /// <summary>
        /// Returns the unsent members of a list with name, login, e-mail and firm, one row per
        /// e-mail address, so a person with two addresses appears twice. A list without entries
        /// yields a single row of nulls, because the left joins leave DatumVersendet null.
        /// </summary>
        public static List<JObject> GetLoginPersosFromList(int id_List)
        {
            string sql = string.Format(@"SELECT 
                tblperso.Vorname + ' ' + tblPerso.Name as Name,
                tblLogin.Login,
                tblLogin.Perso_ID,
                tbllogin.ID_Login,
                tblPersoEmail.Email,
                tblfirma.Name as Firma
                  FROM [tblLoginLists]
                  left join tblLoginListsPerso on ID_LoLst = LoLst_ID
                  left join tblLogin on ID_Login = Login_ID
                  left join tblPerso on ID_Perso = Perso_ID
                  left join tblFirma on tblPerso.Firma_ID = ID_Firma
                  left join tblPersoEmail on tblPersoEmail.Perso_ID = ID_Perso 
                  WHERE ID_LoLst = {0} AND DatumVersendet is null ", id_List);
            if (!ActualUser.IsAdmin) sql += string.Format(" AND Firma_ID_Ersteller = '{0}' ", ActualUser.idfirma);
            return sqlClass.zFktGetDataFromSQL(sql).toListJObject();
        }
        public static int CreateNewLoginList(string aufgw, string name)
        {
            int id = 0;
            // The new list is owned by the current user's firm, which is what the non-admin
            // filters in the list queries check. The method returns the new ID, or 0 if none is
            // set.
            string sql = string.Format("INSERT INTO TblLoginLists (Name, Firma_ID_Ersteller, AufGw_ID) VALUES ('{0}','{1}','{2}') ", EscapeSql(name),ActualUser.idfirma, EscapeSql(aufgw));
            sqlClass.zFktSetData(sql, "", ref id, 2000);
            return id;
        }
        public static void UpdateStandardText(string id, string text)
        {
            // The text is escaped by doubling single quotes, so line breaks and other characters
            // are stored unchanged.
            string sql = "UPDATE tblStdTx SET Text = '"+text.Replace("'", "''")+"' WHERE ID_StdTx = '"+EscapeSql(id)+"'";
            sqlClass.zFktSetData(sql);
        }
        public static bool CheckForBarcode(string BC)
        {
            string sql = "Select * from tblLogin WHERE Barcode ='"+EscapeSql(BC)+"' ";
            var res = sqlClass.zFktGetDataFromSQL(sql);
            // True means no login uses this barcode yet, so it is free to assign.
            return res.Rows.Count == 0;
        }
        public static bool CheckForBarcodeKolli(string BC)
        {
            string sql = "Select * from tblKolli WHERE Barcode ='" + EscapeSql(BC) + "' ";
            var res = sqlClass.zFktGetDataFromSQL(sql);
            // Same availability check against the barcodes in tblKolli.
            return res.Rows.Count == 0;
        }
        public static bool CheckForBarcodeMangel(string BC)
        {
            string sql = "Select * from tblMngel WHERE Barcode ='" + EscapeSql(BC) + "' ";
            var res = sqlClass.zFktGetDataFromSQL(sql);
            // Same availability check against the barcodes in tblMngel.
            return res.Rows.Count == 0;
        }
    }
}
