/*
 * Connects the application to a SQL database chosen from files in a Connections folder. It checks
 * a server every minute for a changelog and offers to start an external updater when that
 * changelog lists a newer version. It also reads and writes per-person licence rights, login data,
 * the last opened project and project members through the shared sqlClass. ChangeDBConnection
 * stores the connection path and calls SetupDatabase, which builds sqlClass and starts the timer;
 * the query methods need sqlClass to exist first. Each timer tick calls GetOnlineVersion, which
 * downloads changes.xml and passes it to ReadChangelogXML, which compares the first listed version
 * with the local Versioning file and may call UpdateRelevant, while the UpdateCheckerOpen flag
 * holds further ticks back.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using System.Xml;
using RenbeZa.norviRia;
using ExtensionMethods;
using KostenberechnungWPF.Properties;
using static KostenberechnungWPF.Sites.Json2DBSeite;
using static KostenberechnungWPF.Globals;
using static KostenberechnungWPF.Controls.CustomCombobox;

namespace KostenberechnungWPF
{
    public static partial class DatabaseHandler
    {
        /// <summary>
        /// Changelog entries parsed by ReadChangelogXML and rebuilt on every parse. Index 0 comes
        /// from the first Update element in the file and is the entry compared with the local
        /// version. The list always ends with one empty Update, added after the last closing Update
        /// tag.
        /// </summary>
        static public List<Update> ListUpdates;

      
        /// <summary>
        /// Builds one combobox item per file in the Connections folder and names it after the file.
        /// Returns null rather than an empty list when the folder is missing, so callers must check
        /// for null.
        /// </summary>
        public static List<ComboBoxItemClass> SetupDBConnections()
        {
            List<ComboBoxItemClass> dbCons = new List<ComboBoxItemClass>();
            if(!Directory.Exists(MainDir + "Connections"))
            {
                return null;
            }

            string[] files = Directory.GetFiles(MainDir + "Connections");
            foreach (var item in files)
            {
                // The prefix is stripped only when the returned path begins exactly with MainDir,
                // the folder and a backslash. For example, a file named with the prefix followed
                // by Test becomes the item name Test, and a file without the prefix keeps its full
                // path as its name.
                string name = item.Replace(MainDir + "Connections\\connect.cyribex.", "");
                ComboBoxItemClass comboitem = new ComboBoxItemClass("" ,"",-1);
                comboitem.Name = name;
                dbCons.Add(comboitem);   
            }

            return dbCons;
        }
        /// <summary>
        /// Derives each name the same way as SetupDBConnections, so a name picked in the combobox
        /// maps back to its file. On the first match it stores the full path and reconnects. When
        /// no file matches it returns false and leaves the current connection as it was.
        /// Directory.GetFiles throws when the folder does not exist.
        /// </summary>
        public static bool ChangeDBConnection(string selectedDB)
        {
            string[] files = Directory.GetFiles(MainDir + "Connections");
            foreach (var item in files)
            {
                string name = item.Replace(MainDir + "Connections\\connect.cyribex.", "");             
                if(selectedDB == name)
                {
                    mStrConnectPath = item;
                    SetupDatabase();
                    return true;
                }
              
            }
            return false;
         
           
        }

        /// <summary>
        /// Returns a separate connection object built on the current path rather than the shared
        /// sqlClass. An instance already returned keeps the path that was current when it was
        /// created.
        /// </summary>
        public static zClassDbsSQL GetNewInstanceSQL()
        {
            return new zClassDbsSQL(mStrConnectPath);
        }
        public static void SetupDatabase()
        {
            // These static values are assigned again on every call, before the connection objects
            // below are created.
            zClassDbsSecValues.passPhrase = "<PASS_PHRASE>";
            zClassDbsSecValues.saltValue = "<SALT_VALUE>";
            zClassDbsSecValues.hashAlgorithm = "SHA1";
            zClassDbsSecValues.passwordIterations = 4;
            zClassDbsSecValues.initVector = "<INIT_VECTOR_16>";
            zClassDbsSecValues.keySize = 256;

            // If construction throws, the exception only goes to the console, sqlClass keeps its
            // previous value and SQLConntection is not set to true. The timer below still starts.
            try
            {
                sqlClass = new zClassDbsSQL(mStrConnectPath);
                Console.WriteLine("CONNECTED TO " + sqlClass.Connection.DataSource + " (" + sqlClass.Connection.Database + ")");
                var test = new zClassDbsSQL(mStrConnectPath);
                Console.WriteLine(test.Connection);
                SQLConntection = true;
            }
            catch( Exception ex)
            {
                Console.WriteLine(ex.Message);
                Console.WriteLine(ex.StackTrace);
            }

           
            // The handler is removed before it is added, so repeated calls (for example through
            // ChangeDBConnection) leave exactly one subscription. Without the removal, each
            // reconnect would add another GetOnlineVersion run per 60-second tick.
            Updatetimer.Interval = TimeSpan.FromSeconds( 60);
            Updatetimer.Tick -= Updatetimer_Tick;
            Updatetimer.Tick += Updatetimer_Tick;
            Updatetimer.Start();



        }

        /// <summary>
        /// Reads changes.xml as a flat stream of nodes. The main, sec and fix attributes of an
        /// Update element go into the current Update, and the Title of a Changed element goes into
        /// changedThings.Head. Every text node is appended to changedThings.entry. A closing Update
        /// tag starts a new Update object.
        /// </summary>
        private static void ReadChangelogXML()
        {
            ListUpdates = new List<Update>();
            
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.IgnoreWhitespace = true;
            
            using (StreamReader s = File.OpenText(MainDir + changesXML))
            using (var reader = XmlReader.Create(s, settings))
            {
                // One Update is added before reading starts and another after each closing Update
                // tag. A file with two Update elements therefore gives three entries, and the last
                // one is empty.
                Update update = new Update();
                ListUpdates.Add(update);
              
                while (reader.Read())
                {
                    switch (reader.NodeType)
                    {
                        case XmlNodeType.Element:
                            if (reader.Name == "Update")
                            {
                                update.main = reader.GetAttribute("main");
                                update.sec = reader.GetAttribute("sec");
                                update.fix = reader.GetAttribute("fix");
                            }

                            else if (reader.Name == "Changed")
                            {
                                // When one Update holds several Changed elements, only the last
                                // Title stays in Head. The texts of all of them are collected into
                                // the same entry list.
                                update.changedThings.Head = reader.GetAttribute("Title");
                            }

                            break;

                        case XmlNodeType.Text:
                            update.changedThings.entry.Add(reader.Value);
                            break;
                       

                        case XmlNodeType.EndElement:
                            if (reader.Name == "Update")
                            {

                                update = new Update();
                                ListUpdates.Add(update);
                            }
                            break;
                    }
                }
            }

            // Count is at least one here because of the Update added before reading.
            if(ListUpdates.Count > 0)
            {
                // Without a Versioning file the method stops here: it passes no version to the
                // pages and never calls UpdateRelevant.
                if (!File.Exists(MainDir + "Versioning"))
                    return;
                string fileText = File.ReadAllText(MainDir + "Versioning");

                // Versioning must hold three dot-separated integers such as 2.5.1. int.Parse
                // accepts trailing whitespace, so 2.5.1 followed by a line break still parses.
                // With fewer parts the indexing throws, and those exceptions reach the catch in
                // GetOnlineVersion.
                CurrentVersion.Main = int.Parse(fileText.Split('.')[0]);
                CurrentVersion.Sub = int.Parse(fileText.Split('.')[1]);
                CurrentVersion.Fix = int.Parse(fileText.Split('.')[2]);


                // If the file has no Update element, main is null here and int.Parse throws.
                int newmain = int.Parse(ListUpdates[0].main);
                int newsec = int.Parse(ListUpdates[0].sec);
                int newfix = int.Parse(ListUpdates[0].fix);

                KostenberechnungWPF.Sites.Json2DBSeite.jsonSite.SetcurrentVersion(CurrentVersion);
                MainWindow.MainView.userstate.SetCurrentVersion();

                // Version compares the parts in order. A changelog version of 2.6.0 against a
                // local 2.5.9 is newer because 6 > 5 and triggers the prompt. Equal versions do
                // not.
                if (new Version(newmain, newsec, newfix) > new Version(CurrentVersion.Main, CurrentVersion.Sub, CurrentVersion.Fix))
                {
                    UpdateRelevant();
                }
            }
        }
        /// <summary>
        /// First refreshes Office_Updates.exe under MainDir as an overwritten copy of Upgrader.exe.
        /// It then replaces changes.xml with a fresh download from server, using the FTP RETR
        /// command and the stored credentials. If the download fails it writes to the log and
        /// returns without parsing.
        /// </summary>
        public static void GetOnlineVersion()
        {
            //create updater copy
            if(File.Exists(Globals.MainDir + "Upgrader.exe"))
            {
                File.Copy(Globals.MainDir + "Upgrader.exe", Globals.MainDir + "Office_Updates.exe", true);
            }

            // The delete is needed because the file is opened below with OpenOrCreate, which does
            // not truncate. Without it, a shorter download would leave trailing bytes of the
            // previous file behind.
            if (File.Exists(Globals.MainDir + "/changes.xml"))
            {
                File.Delete(Globals.MainDir + "/changes.xml");
            }

            WebRequest req = WebRequest.Create(new Uri(server + "changes.xml"));
            req.Method = "RETR";
            req.Credentials = new NetworkCredential(ftpuser, ftppw);

            try
            {
                using (FileStream fs = File.Open(Globals.MainDir + "/changes.xml", FileMode.OpenOrCreate, FileAccess.ReadWrite))
                    using (var stream = req.GetResponse().GetResponseStream())
                    {
                        int bytesRead;

                        // Copies the response in 10 KiB chunks until Read returns 0 at the end of
                        // the stream.
                        var buffer = new byte[10 * 1024];

                        while ((bytesRead = stream.Read(buffer, 0, buffer.Length)) > 0)
                        {
                            fs.Write(buffer, 0, bytesRead);
                        }
                    }
            }
            catch (Exception ea)
            {
                // Reached on any failure to open the file or to fetch the response, such as a
                // missing file on the server or rejected credentials.
                Globals.WriteToLog("Changes und Versioning Datei nicht gefunden!");
                return;
            }

            // Errors from parsing the XML or the Versioning file only go to the console, so the
            // timer handler never logs them.
            try
            {
                ReadChangelogXML();
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }
          

           

        }

        /// <summary>
        /// Returns at once while UpdateRelevant has UpdateCheckerOpen set, so a tick during the
        /// prompt neither downloads nor prompts again. Other exceptions from GetOnlineVersion are
        /// written to both the console and the log.
        /// </summary>
        private static void Updatetimer_Tick(object sender, EventArgs e)
        {
            if (UpdateCheckerOpen)
                return;

            try
            {
                GetOnlineVersion();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                Globals.WriteToLog(ex, "Updatetimer_Tick");
            }
        }

        /// <summary>
        /// Starts Office_Updates.exe from the application base directory. The arguments are
        /// UPGRADE, then server, user and password, separated by spaces. The runas verb asks for
        /// elevation and takes effect only because UseShellExecute is true. Starting the process on
        /// a new thread lets the caller return at once. Unlike UpdateRelevant, this method does not
        /// check first that the file exists.
        /// </summary>
        public static void StartUpgrade()
        {
            var Updater = AppDomain.CurrentDomain.BaseDirectory + "\\Office_Updates.exe";

            Thread t1 = new Thread(() =>
            {
                Process proc1 = new Process();
                proc1.StartInfo.UseShellExecute = true;
                proc1.StartInfo.WorkingDirectory = Environment.CurrentDirectory;
                proc1.StartInfo.FileName = Updater;
                proc1.StartInfo.Arguments = "UPGRADE "+ server + " " + ftpuser + " " + ftppw; ;
                proc1.StartInfo.Verb = "runas";
                proc1.Start();
            });
            t1.Start();
        }
        /// <summary>
        /// Sets UpdateCheckerOpen before the dialog so that timer ticks skip while it is shown.
        /// Only Yes goes on. No and Cancel fall through to the last line, which clears the flag.
        /// </summary>
        private static void UpdateRelevant()
        {
            UpdateCheckerOpen = true;
            if (MessageBox.Show("Es liegt ein neues Update vor, soll dieses nun eingespielt werden?", "Update", MessageBoxButton.YesNoCancel) == MessageBoxResult.Yes)
            {
                var Updater = AppDomain.CurrentDomain.BaseDirectory + "\\Office_Updates.exe";
                if(!File.Exists(Updater))
                {
                    MessageBox.Show("Der Updater konnte nicht gefunden werden, bitte prüfen Sie den Pfad.\n\n"+ Updater, "Fehler");
                    return;
                }
                    // Starts the updater elevated with the UPDATE argument and the server
                    // credentials, then closes the main window.
                    Thread t1 = new Thread(() =>
                {
                    Process proc1 = new Process();
                    proc1.StartInfo.UseShellExecute = true;
                    proc1.StartInfo.WorkingDirectory = Environment.CurrentDirectory;
                    proc1.StartInfo.FileName = Updater;
                    proc1.StartInfo.Arguments = "UPDATE "+ server + " " + ftpuser + " " + ftppw;
                    proc1.StartInfo.Verb = "runas";
                    proc1.Start();

                });
                t1.Start();
                MainWindow.MainView.Close();
                UpdateCheckerOpen = false;
            }
            UpdateCheckerOpen = false;
        }

        /// <summary>
        /// Doubles single quotes so the value can sit inside a quoted SQL literal; for example
        /// O'Neil becomes O''Neil. Null stays null, and string concatenation turns it into an empty
        /// string.
        /// </summary>
        private static string SqlEscape(string value)
        {
            return value?.Replace("'", "''");
        }

        /// <summary>
        /// Applies the CanUse flag each tab item already holds, without reading the database.
        /// </summary>
        public static void SetInitLicense()
        {
            Globals.OfficeSitesLicensed.ForEach(x =>
            {
                x.TabItems.ForEach(y =>
                {
                    y.SetUse(y.CanUse);
                });
            });

        }
        /// <summary>
        /// With an AufGw_ID above zero, sets CanUse from the current user's rows for that AufGw and
        /// then applies every flag. Tab items without a matching row keep their previous CanUse.
        /// Any value other than the text True counts as false.
        /// </summary>
        public static void CheckDBForLicenses()
        {
            if(Globals.auftragSettings.AufGw_ID > 0)
            {
                string sqlcomm = @"  SELECT * from tbllictabit
                left join tblLicTabItPerso on ID_LiTab = LiTab_ID
                where Perso_ID = '" + ActualUser.persoid + "' AND AufGw_ID = '" + Globals.auftragSettings.AufGw_ID + "'";

                foreach (DataRow row in sqlClass.zFktGetDataFromSQL(sqlcomm).Rows)
                {
                    var name = row.RowStringByColumnName("ID_LiTab");
                    var use = row.RowStringByColumnName("CanUse");
                    // Takes the first site with an item of that licence name and updates the first
                    // such item in it. A name shared by tab items in several sites changes only
                    // one of them.
                    var site = Globals.OfficeSitesLicensed.Find(x => x.TabItems.Find(y => y.LicenseNamed == name) != null);
                    if (site != null)
                    {
                        site.TabItems.Find(x => x.LicenseNamed == name).CanUse = use == "True";
                    }
                }
                Globals.OfficeSitesLicensed.ForEach(x =>
                {
                    x.TabItems.ForEach(y => y.SetUse(y.CanUse));
                });
            }
            else //round tabs from liten - for Virtual Projects
            {
                // With an AufGw_ID of zero or below, every name in StandardRightsVirtuellProjects
                // is granted. All other items keep their current CanUse.
                foreach (var item in Globals.StandardRightsVirtuellProjects)
                {
                    string name = item;
                    var use = "True";
                    var site = Globals.OfficeSitesLicensed.Find(x => x.TabItems.Find(y => y.LicenseNamed == name) != null);
                    if (site != null)
                    {
                        site.TabItems.Find(x => x.LicenseNamed == name).CanUse = use == "True";
                    }
                }
                Globals.OfficeSitesLicensed.ForEach(x =>
                {
                    x.TabItems.ForEach(y => y.SetUse(y.CanUse));
                });
            }
       

        }
        /// <summary>
        /// Works like the parameterless overload, but for the given person and AufGw, and escapes
        /// both values before they go into the query.
        /// </summary>
        public static void CheckDBForLicenses(string perso, string aufgw)
        {
            string sqlcomm = @"  SELECT * from tbllictabit
                left join tblLicTabItPerso on ID_LiTab = LiTab_ID
                where Perso_ID = '" + SqlEscape(perso) + "' AND AufGw_ID = '" + SqlEscape(aufgw) +"'";

            DataTable _loadedOffices = sqlClass.zFktGetDataFromSQL(sqlcomm);

            Globals.OfficeSitesLicensed.ForEach(x =>
            {
                x.TabItems.ForEach(y => y.SetUse(false));
            });

            foreach (DataRow row in _loadedOffices.Rows)
            {
                var name = row.RowStringByColumnName("ID_LiTab");
                var use = row.RowStringByColumnName("CanUse");
                var site = Globals.OfficeSitesLicensed.Find(x => x.TabItems.Find(y => y.LicenseNamed == name) != null);
                if (site != null)
                {
                    site.TabItems.Find(x => x.LicenseNamed == name).CanUse = use == "True";
                }
            }
            Globals.OfficeSitesLicensed.ForEach(x =>
            {
                x.TabItems.ForEach(y => y.SetUse(y.CanUse));
            });
        }

        /// <summary>
        /// Returns every licence row with an extra Active column fixed to the text False, for
        /// callers to toggle.
        /// </summary>
        public static DataTable GetAllLicensesNames()
        {
            string sqlcomm = @"SELECT *, 'False' as Active from tbllictabit";

            return sqlClass.zFktGetDataFromSQL(sqlcomm);
        }
        /// <summary>
        /// The parameters come in the order aufgw, perso, which is the reverse of
        /// CheckDBForLicenses(perso, aufgw).
        /// </summary>
        public static DataTable GetAllLicensesNamesForPerso(string aufgw, string perso)
        {
            string sqlcomm = @"  SELECT * from tbllictabit
                left join tblLicTabItPerso on ID_LiTab = LiTab_ID
                where Perso_ID = '"+SqlEscape(perso)+"' AND AufGw_ID = '"+SqlEscape(aufgw)+"'";

            return sqlClass.zFktGetDataFromSQL(sqlcomm);
        }

        /// <summary>
        /// Makes sure the person is linked to the AufGw in tblPersoAufgw, then updates the licence
        /// row if it exists or inserts it. The bool is written as True or False by string
        /// formatting, which matches the comparison with True in the licence readers.
        /// </summary>
        public static void SetLicenseForName(string lic, string aufgw, string perso, bool use)
            {
            lic = SqlEscape(lic);
            aufgw = SqlEscape(aufgw);
            perso = SqlEscape(perso);
            string testExisting = "SELECT * from tblLicTabItPerso WHERE LiTab_ID ='" + lic + "' AND AufGw_ID = '" + aufgw + "' AND Perso_ID = '" + perso +"'";
            string getcommand = "";
            getcommand = "SELECT * from tblPersoAufgw WHERE Perso_ID = '" + perso + "' and AufGw_ID = '" + aufgw +"'";
            // The link row is inserted only when none exists, so repeated calls do not duplicate
            // it.
            if (sqlClass.zFktGetDataFromSQL(getcommand).Rows.Count <= 0)
            {
                getcommand = "INSERT INTO tblPersoAufgw (Perso_ID,AufGw_ID) VALUES ('" + perso + "','" + aufgw + "');";
                sqlClass.zFktSetData(getcommand);
            }

            if (sqlClass.zFktGetDataFromSQL(testExisting).Rows.Count > 0)
            {
                string sqlupdate = string.Format("UPDATE tblLicTabItPerso SET CanUse = '{0}' WHERE LiTab_ID ='{1}' AND AufGw_ID = '{2}' AND Perso_ID = '{3}' ", use, lic, aufgw, perso);
                sqlClass.zFktSetData(sqlupdate);
            }
            else
            {
                string sqlinst = string.Format("INSERT INTO tblLicTabItPerso(LiTab_ID,CanUse,AufGw_ID,Perso_ID) VALUES ('{0}','{1}','{2}','{3}')", lic, use, aufgw, perso);
                sqlClass.zFktSetData(sqlinst);
            }

           

        }

        /// <summary>
        /// Builds one batch with an IF NOT EXISTS insert-or-update block per person and sends it in
        /// a single zFktSetData call. Unlike the single-person overload, it adds no tblPersoAufgw
        /// rows. An empty list sends an empty string.
        /// </summary>
        public static void SetLicenseForName(string lic, string aufgw, List<string> persos, bool use)
        {
            lic = SqlEscape(lic);
            aufgw = SqlEscape(aufgw);
            string sqlinst = "";
            foreach (var item in persos)
            {
                string comm =
                $@"         IF NOT EXISTS(SELECT LiTab_ID FROM tblLicTabItPerso
                                               WHERE LiTab_ID ='{lic}' AND AufGw_ID = '{aufgw}' AND Perso_ID = '{SqlEscape(item)}')                                                     
                                   BEGIN
                                      INSERT INTO tblLicTabItPerso(LiTab_ID,CanUse,AufGw_ID,Perso_ID) VALUES ('{lic}','{use}','{aufgw}','{SqlEscape(item)}')
                                   END
                               ELSE 
                                    BEGIN
                                        UPDATE tblLicTabItPerso SET CanUse = '{use}' WHERE LiTab_ID ='{lic}' AND AufGw_ID = '{aufgw}' AND Perso_ID = '{SqlEscape(item)}'
                                    END ";
                sqlinst += comm;
            }
           
            sqlClass.zFktSetData(sqlinst);

        }


        /// <summary>
        /// Returns the stored project id of the first matching setting row for the current user, or
        /// -1 when there is none.
        /// </summary>
        public static int GetLastOpenedProject()
        {
            string comm = string.Format("SELECT * from tblCnfigVario WHERE Kennung ='CYRIBEX-Office' and Perso_ID = {0} and TableName = 'LastOpenedPrj'" , ActualUser.persoid);
            var dt = sqlClass.zFktGetDataFromSQL(comm);
            if (dt.Rows.Count == 0)
                return -1;

            return dt.Rows[0].RowIntByColumnName("Value");
        }
        /// <summary>
        /// Decides between update and insert from the stored project id. A value above zero updates
        /// the existing row; otherwise a new row is inserted with the user's company id.
        /// </summary>
        public static void SetLastOpenedProject(int prj)
        {
            int valueID = GetLastOpenedProject();

            string sqlinst = "";
            if (valueID > 0)
            {
                sqlinst = string.Format("UPDATE tblCnfigVario SET value = '{0}' WHERE Kennung ='CYRIBEX-Office' and Perso_ID = {1} and TableName = 'LastOpenedPrj'",  prj, ActualUser.persoid);
                sqlClass.zFktSetData(sqlinst);
            }
            else
            {
                sqlinst = string.Format("INSERT INTO tblCnfigVario (Perso_ID,Firma_ID,TableName,Kennung,Value) VALUES ( {0}, {1},'LastOpenedPrj','CYRIBEX-Office','{2}')", ActualUser.persoid, ActualUser.idfirma, prj);
                sqlClass.zFktSetData(sqlinst);
            }

        }

        /// <summary>
        /// Succeeds only when the query returns exactly one row. Because the WHERE clause tests
        /// Kennung, a company without the projectUse2FactorAuth setting row yields no row at all. A
        /// person with two e-mail rows yields two rows through the e-mail join, and the login
        /// fails. Persons whose Austritt date is today or earlier are excluded.
        /// </summary>
        static public bool TryLogin(string user, string pass)
        {
            try
            {
                string sqlcomm = @"SELECT TOP 1 ID_Login,[Login], Passwort, Vorname, tblPerso.Name, Email, Kürzel,tblLogin.Barcode, tblLogin.Perso_ID, tblPerso.Firma_ID,tblfirma.Name as FirmaName, tblLogin.twoFactor, value as FirmaUse2Fac,appPinEnabled, tblLogin.WebDevSpec as Admin  FROM tblLogin 
                           left JOIN tblPerso ON Perso_ID = ID_Perso 
                           left JOIN tblPersoEmail ON tblPersoEmail.Perso_ID = ID_Perso
                            left join tblFirma on ID_Firma = tblPerso.Firma_ID
                           left join tblCnfigVario on tblCnfigVario.Firma_ID = tblPerso.Firma_ID
                            WHERE  Kennung='projectUse2FactorAuth' AND [Login] = '" + SqlEscape(user)
                            + "' and (Austritt is null or  Austritt > CONVERT (Date, CURRENT_TIMESTAMP))";

                DataTable userDT = sqlClass.zFktGetDataFromSQL(sqlcomm);
               

            
                if (userDT.Rows.Count < 1)
                {
                    return false;
                }
                else if (userDT.Rows.Count > 1)
                {
                    return false;
                }
                



                // Compares the stored Passwort text with pass exactly, so the caller must pass the
                // value in the same form as it is stored.
                if (userDT.Rows[0]["Passwort"].ToString() == pass)
                {
                    ActualUser.name = userDT.Rows[0]["Vorname"].ToString();
                    ActualUser.nachname = userDT.Rows[0]["Name"].ToString();
                    // A null Firma_ID or Perso_ID makes int.Parse throw. That lands in the catch
                    // below and shows the no-connection message.
                    ActualUser.idfirma = int.Parse(userDT.Rows[0]["Firma_ID"].ToString());
                    ActualUser.email = userDT.Rows[0]["Email"].ToString();
                    ActualUser.login = user;
                    ActualUser.firma = userDT.Rows[0]["FirmaName"].ToString();
                    ActualUser.persoid = int.Parse(userDT.Rows[0]["Perso_ID"].ToString());
                    ActualUser.md5 = userDT.Rows[0]["Passwort"].ToString();
                    ActualUser.IsAdmin = (userDT.Rows[0]["Admin"].ToString() == "True");

                    return true;
                }
            }
            catch(Exception e)
            {
                // Every exception, including parse errors, shows this same connection message and
                // returns false.
                MessageBox.Show("Derzeit scheint keine Verbindung zum Server zu bestehen, bitte versuchen Sie es später noch einmal!", "Fehler Login");
                Globals.WriteToLog(e, "TryLogin");
                return false;
            }


            return false;
        }
        /// <summary>
        /// Returns true unless zFktSetData throws.
        /// </summary>
        public static bool SetCProjektInDB(int cProj, int ID_Proje)
        {
            try
            {
            sqlClass.zFktSetData("Update tblCalProje SET Proje_ID = '" + ID_Proje.ToString() + "' WHERE ID_CProj = '" + cProj.ToString() + "'");

            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return false;
            }

            return true;
        }
        /// <summary>
        /// Returns the DataRows of projects with no end date or an end after the current server
        /// time, typed as object. If the query throws, the list comes back empty.
        /// </summary>
        public static List<object> GetDBProjects()
        {
            List<object> ret = new List<object>();


            string comm = @"SELECT ID_Proje, Bezeichnung from tblProje where Ende is null or Ende > GETDATE()";
            try
            {
                foreach (DataRow item in sqlClass.zFktGetDataFromSQL(comm).Rows)
                {
                    ret.Add(item);
                }


            }
            catch (Exception e)
            {

            }

            return ret;
        }

        /// <summary>
        /// The range runs from one second after midnight of the first day to 23:59:59 of the last
        /// day.
        /// </summary>
        public static List<string> GetBegehungenFromDate(DateTime from, DateTime to, string aufGW)
        {
            string sfrom = from.ToString("dd-MM-yyyy 00:00:01");
            string sto = to.ToString("dd-MM-yyyy 23:59:59");
            string comm = @"SELECT * from tblBeghg 
                WHERE AufGw_ID = '" + SqlEscape(aufGW) + @"'
                and ZeitwertStart between '" + sfrom + "' and '" + sto +"' ";

            List<string> ret = new List<string>();

            foreach(DataRow row in sqlClass.zFktGetDataFromSQL(comm).Rows)
            {
                // Keeps the text before the first space of the value's ToString output. One entry
                // is added per row, so the same day can appear more than once.
                ret.Add(row["ZeitwertStart"].ToString().Split(' ')[0].ToString());
            }

            return ret;

        }
        /// <summary>
        /// Collects defects of the AufGw whose responsible company is the current user's company,
        /// or whose recording person belongs to that company. Each result is trimmed to its date
        /// text like the entries in GetBegehungenFromDate.
        /// </summary>
        public static List<string> GetMangelFromDate(DateTime from, DateTime to, string aufGW)
        {
            string sfrom = from.ToString("dd-MM-yyyy 00:00:01");
            string sto = to.ToString("dd-MM-yyyy 23:59:59");

             string comm = @"select  Zeitwert
                    from tblMngel INNER JOIN tblMngelTypen ON tblMngel.MglTy_ID = tblMngelTypen.ID_MglTy
                    LEFT outer Join tblMngelVerant ON tblMngel.ID_Mngel = tblMngelVerant.Mngel_ID
                    WHERE (tblMngelVerant.Firma_ID = (SELECT Firma_ID from tblPerso WHERE ID_Perso = " + ActualUser.persoid.ToString() + @") 
                    OR tblMngel.Perso_ID 
	                    in( SELECT ID_Perso from tblPerso WHERE Firma_ID = (SELECT Firma_ID from tblPerso WHERE ID_Perso = " + ActualUser.persoid.ToString() + @"))
                    ) AND tblMngel.AufGw_ID =  '" + SqlEscape(aufGW) + @"'  and Zeitwert between '" + sfrom + "' and '" + sto + "'";

            List<string> ret = new List<string>();

            foreach (DataRow row in sqlClass.zFktGetDataFromSQL(comm).Rows)
            {
                ret.Add(row["Zeitwert"].ToString().Split(' ')[0].ToString());
            }

            return ret;
        }

        /// <summary>
        /// Joins three sets of persons with UNION, which also removes duplicates between them:
        /// persons of companies with a web admin entry, the web admin persons themselves, and
        /// persons of companies linked through tblFirmaAufGw. Every person needs a tblPersoAufGw
        /// link and an unlocked login. The first two sets also exclude scanOnly logins. Returns
        /// null on any exception.
        /// </summary>
        public static System.Data.DataTable zFktLoadProjectMember(int aufgwid, bool blanko, bool firmenKatgorieBieterEntfernen = true)
        {
            try
            {
                
                string sqlComm = @"declare @AufGw as int = " + aufgwid.ToString() + @";

                select distinct
                                per.ID_Perso, lo.Barcode, per.Vorname, per.Name Nachname,
                                fir.ID_Firma, fir.Name Firmaname,
                                mail.Email, mail.UseAsSender, 
                                mg.ID_MaGru, mg.Bezeichnung Gruppe,
                                fir.Name fName, per.Name + ', ' + per.Vorname pName                                
                                from tblAuftrGwerk ag
                                join tblWebAdmin wa ON ag.ID_AufGw = wa.AufGw_ID
                                join tblFirma fir ON wa.Firma_ID = fir.ID_Firma
                                join tblPerso per ON per.Firma_ID = fir.ID_Firma --andper.isRealPerso = 1
                                join tblPersoAufGw pagw on pagw.Perso_ID = per.ID_Perso and pagw.AufGw_ID = ag.ID_AufGw
                                join tblLogin lo ON per.ID_Perso = lo.Perso_ID
                                left join tblPersoEmail mail ON per.ID_Perso = mail.Perso_ID
                                left join tblMailGruppPerso mgp on mgp.Perso_ID = per.ID_Perso
                                left join tblMailGrupp mg on mg.ID_MaGru = mgp.MaGru_ID and mg.AufGw_ID = ag.ID_AufGw
                                where lo.Gesperrt = 0 and scanOnly = 0 and ag.ID_AufGw = @AufGw
                                union
                                select distinct
                                per.ID_Perso, lo.Barcode, per.Vorname, per.Name Nachname,
                                fir.ID_Firma, fir.Name Firmaname,
                                mail.Email, mail.UseAsSender, 
                                mg.ID_MaGru, mg.Bezeichnung Gruppe,
                                fir.Name fName, per.Name + ', ' + per.Vorname pName
                                from tblAuftrGwerk ag
                                join tblWebAdmin wa ON ag.ID_AufGw = wa.AufGw_ID
                                join tblPerso per ON wa.Perso_ID = per.ID_Perso --andper.isRealPerso = 1
                                join tblPersoAufGw pagw on pagw.Perso_ID = per.ID_Perso and pagw.AufGw_ID = ag.ID_AufGw
                                join tblFirma fir ON per.Firma_ID = fir.ID_Firma
                                join tblLogin lo ON per.ID_Perso = lo.Perso_ID
                                left join tblPersoEmail mail ON per.ID_Perso = mail.Perso_ID
                                left join tblMailGruppPerso mgp on mgp.Perso_ID = per.ID_Perso
                                left join tblMailGrupp mg on mg.ID_MaGru = mgp.MaGru_ID and mg.AufGw_ID = ag.ID_AufGw
                                where lo.Gesperrt = 0 and scanOnly = 0 and ag.ID_AufGw = @AufGw
                                union
                                select distinct
                                per.ID_Perso,  lo.Barcode, per.Vorname, per.Name Nachname,
                                fir.ID_Firma, fir.Name Firmaname,
                                mail.Email, mail.UseAsSender, 
                                mg.ID_MaGru, mg.Bezeichnung Gruppe,
                                fir.Name fName, per.Name + ', ' + per.Vorname pName
                                from tblAuftrGwerk ag
                                join tblFirmaAufGw fag on ag.ID_AufGw = fag.AufGw_ID
                                join tblFirma fir on fir.ID_Firma = fag.Firma_ID
                                join tblPerso per on per.Firma_ID = fir.ID_Firma --and per.isRealPerso = 1
                                join tblPersoAufGw pagw on pagw.Perso_ID = per.ID_Perso and pagw.AufGw_ID = ag.ID_AufGw
                                join tblLogin lo on per.ID_Perso = lo.Perso_ID
                                left join tblPersoEmail mail on per.ID_Perso = mail.Perso_ID
                                left join tblMailGruppPerso mgp on mgp.Perso_ID = per.ID_Perso
                                left join tblMailGrupp mg on mg.ID_MaGru = mgp.MaGru_ID and mg.AufGw_ID = ag.ID_AufGw
                                where lo.Gesperrt = 0  and ag.ID_AufGw = @AufGw
                                %1%
                                order by Firmaname, Nachname, Vorname, UseAsSender desc; ";

                // The placeholder sits before ORDER BY, so the extra blanko set is sorted with the
                // rest. That set takes BlankoCard persons of linked companies without requiring a
                // tblPersoAufGw link, and fills e-mail and group with null or empty values.
                if (blanko)
                {
                    sqlComm = sqlComm.Replace("%1%", @" union
                                select distinct
                                per.ID_Perso,  lo.Barcode, per.Vorname, per.Name Nachname,
                                fir.ID_Firma, fir.Name Firmaname,
                                null, 0, 
                                null, '' Gruppe,
                                fir.Name fName, per.Name + ', ' + per.Vorname pName
                                from tblAuftrGwerk ag
                                join tblFirmaAufGw fag on ag.ID_AufGw = fag.AufGw_ID
                                join tblFirma fir on fir.ID_Firma = fag.Firma_ID
                                join tblPerso per on per.Firma_ID = fir.ID_Firma --and per.isRealPerso = 1                               
                                join tblLogin lo on per.ID_Perso = lo.Perso_ID                              
                                where lo.Gesperrt = 0  and ag.ID_AufGw = @AufGw and BlankoCard = 1 ");
                }
                else
                {
                    sqlComm = sqlComm.Replace("%1%", "");
                }
               

                System.Data.DataTable dt = sqlClass.zFktGetDataFromSQL(sqlComm, 10, null, false);


                //fkt need to remove companys - funktion logic user are removed - but there is all still available
                if (firmenKatgorieBieterEntfernen)
                {
                    // Builds a comma-separated list of ID_Firma from every row, repeats included,
                    // for example 4,4,7.
                    System.Text.StringBuilder firmids = new System.Text.StringBuilder();
                    foreach (DataRow item in dt.Rows)
                    {
                        if (firmids.Length > 0)
                        {
                            firmids.Append(",");
                        }
                        firmids.Append(item["ID_Firma"]);
                    }
                    if (firmids.Length > 0)
                    {
                        List<string> RemoveIds = new List<string>();
                        sqlComm = "select Firma_ID, IndexIntern from tblFiKat join tblFirmaFiKat on tblFirmaFiKat.FiKat_ID = tblFiKat.ID_FiKat where tblFirmaFiKat.Firma_ID in (" + firmids.ToString() + ")";
                        System.Data.DataTable dtComps = sqlClass.zFktGetDataFromSQL(sqlComm, 10, null, false);

                        foreach (var item in firmids.ToString().Split(','))
                        {
                            DataRow[] rows = dtComps.Select("Firma_ID=" + item);
                            // A company is removed only when it has exactly one category row and
                            // that row's IndexIntern is 9. The Contains check stops repeated ids
                            // from being added twice.
                            if (rows.Length == 1 && rows[0]["IndexIntern"].ToString() == "9" && !RemoveIds.Contains(item))
                            {
                                RemoveIds.Add(item);
                            }
                        }

                        if (RemoveIds.Count > 0)
                        {
                            foreach (var item in RemoveIds)
                            {
                                DataRow[] drCompanyremove = dt.Select("ID_Firma=" + item);
                                if (drCompanyremove.Length > 0)
                                {
                                    foreach (DataRow dr in drCompanyremove)
                                    {
                                        // Removing rows inside this loop works because Select
                                        // returned a separate array rather than a live view of
                                        // dt.Rows.
                                        dt.Rows.Remove(dr);
                                    }

                                }
                            }
                        }
                    }
                }
                
                return dt;
                
            }
            catch
            {
            }

            return null;
        }
        /// <summary>
        /// Deletes every position row of the person in the current AufGw_ID.
        /// </summary>
        public static void DeletePersoPos(string perso)
        {
            string comm = string.Format("DELETE from tblPersoPosit where AufGw_ID = '{0}' and Perso_ID = '{1}' ", Globals.auftragSettings.AufGw_ID, SqlEscape(perso)); 
            sqlClass.zFktSetData(comm);
        }
    }
}
