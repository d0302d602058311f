/*
 * A WPF window that creates a new person for a firm or, after PersoEdit, edits an existing one.
 * The constructor fills the grids for Bgwerke, mail addresses and login lists, the salutation
 * combobox and the position autocomplete, all in create mode. PersoEdit must run after the
 * constructor: it loads the person's data, hooks the mail grid so mail edits are written to the
 * database at once, and moves the save button from CustomButton_MouseDown_1 to BtnSave_MouseDown.
 * Both save handlers read the grid rows as JObjects, check the login name (trying suffixes 1 to 9
 * when it is taken), then call DatabaseHandler to store the person and optionally a login with a
 * random MD5-hashed password and a barcode.
 */
using ExtensionMethods;
using KostenberechnungWPF.Controls;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using static KostenberechnungWPF.Globals;

namespace KostenberechnungWPF.Windows
{
    public partial class PersonHinzufügen : Window
    {
        /// <summary>
        /// Firm the new person is created under; set by the constructor and passed to
        /// InsertNewPerso in create mode.
        /// </summary>
        private int firma_ID;
        /// <summary>
        /// Id of the person being edited, set by PersoEdit, or of the person just created, set at
        /// the end of the create handler; the mail grid handlers and BtnSave_MouseDown write under
        /// this id.
        /// </summary>
        public int perso_ID;
        /// <summary>
        /// Columns of the Bgwerk grid; both save handlers read the fields "BGwrk_ID" and "Aktiv" of
        /// its rows, with Aktiv compared as the string "True".
        /// </summary>
        List<ColumnData> KG1Columns = new List<ColumnData> {
                    new ColumnData("Bezeichnung", "Bezeichnung",DataGridContentStyle.DataContent_DataGrid_Left,0,true,false),
                    new ColumnData("Nr", "BGwrk_ID",DataGridContentStyle.DataContent_DataGrid_Left,80,true,false),
                    new ColumnData("Aktiv", "Aktiv",DataGridContentStyle.DataContent_DataGrid_NoTextWrap,80,true,true),
            };

        /// <summary>
        /// Columns of the mail grid; the field names match the JObject keys built in PersoEdit and
        /// read in PeMails_onRowEditingEnded.
        /// </summary>
        List<ColumnData> KG2Columns = new List<ColumnData> {
                    new ColumnData("Mail", "Email",DataGridContentStyle.DataContent_DataGrid_Left,0,true,false),
                    new ColumnData("Systemnachrichten", "SendSysMsg",DataGridContentStyle.DataContent_DataGrid_Left,0,false,true),
                    new ColumnData("Absender Adresse", "UseAsSender",DataGridContentStyle.DataContent_DataGrid_Left,0,false,true),
            };

        /// <summary>
        /// Columns of the login-list grid; the create handler reads "Aktiv" and "ID_LoLst" from its
        /// rows.
        /// </summary>
        List<ColumnData> KG3Columns = new List<ColumnData> {
                    new ColumnData("Name", "Name",DataGridContentStyle.DataContent_DataGrid_Left,0,false,false),
                    new ColumnData("Aktiv", "Aktiv",DataGridContentStyle.DataContent_DataGrid_NoTextWrap,80,false,true),
            };

        /// <summary>
        /// Login lists for the current Globals.auftragSettings.AufGw_ID, loaded once by the
        /// constructor; PersoEdit replaces the grid's data with the person-specific lists without
        /// changing this field.
        /// </summary>
        List<JObject> listeLogins = new List<JObject>();



        /// <summary>
        /// Prepares the window for creating a person; firma is only shown, firmaID is kept for the
        /// insert.
        /// </summary>
        public PersonHinzufügen(string firma, int firmaID)
        {
            InitializeComponent();
            firma_ID = firmaID;
            // SetupData defines the columns before SetData fills the rows, the same order used for
            // every grid here.
            peBgwerk.SetupData(null, KG1Columns);
            peBgwerk.SetData(DatabaseHandler.HoleFirmaBgwerke(), true);
            // The list order gives Frau index 0, Herr 1 and Andere 2, which the switch in
            // PersoEdit relies on when it sets SelectedIndex.
            var anrede = new List<CustomCombobox.ComboBoxItemClass>();
            anrede.Add(new CustomCombobox.ComboBoxItemClass() { Name = "Frau", IntID = 0 });
            anrede.Add(new CustomCombobox.ComboBoxItemClass() { Name = "Herr", IntID = 1 });
            anrede.Add(new CustomCombobox.ComboBoxItemClass() { Name = "Andere", IntID = 2 });
            cbxAnr.SetItemsWithBinding(anrede, "Name");

            // Every existing "Position" value becomes an autocomplete suggestion for the position
            // field.
            var LH = DatabaseHandler.HolePersoPositionenPerso();
            var positionen = new List<string>();
            LH.ForEach(x => positionen.Add(x["Position"].ToString()));
            pePosition.SetAutocomplete(positionen);

            // The mail grid starts empty, and the flags below let the user type and add rows;
            // reloadComponent applies them.
            peMails.SetupData(new List<JObject>(), KG2Columns);
            peFirma.Text = firma;
            listeLogins = DatabaseHandler.GetLoginLists(Globals.auftragSettings.AufGw_ID.ToString());
            peLoginLst.SetupData(null, KG3Columns);
            peLoginLst.SetData(listeLogins, true);
            peMails.IsReadOnly = false;
            peMails.CanAddRows = true;
            peMails.reloadComponent();
        }
        /// <summary>
        /// Switches the window to edit mode for perso_id. If no person row is found it returns
        /// after reloading the Bgwerke, so the save button stays on the create handler and the mail
        /// grid stays unhooked.
        /// </summary>
        public void PersoEdit(int perso_id)
        {
            perso_ID = perso_id;
            DataTable perso = DatabaseHandler.GetPersonFromID(perso_id);
            DataTable persoBG = DatabaseHandler.GetPersoBGewerke(perso_id);
            DataTable persoMail = DatabaseHandler.GetPersoMails(perso_id);
            var persoLogin = DatabaseHandler.GetPersoLogin(perso_id);
            peBgwerk.SetupData(null, KG1Columns);
            peBgwerk.SetData(DatabaseHandler.HoleFirmaBgwerke(), true);
            if (perso.Rows.Count == 0)
                return;
            DataRow person = perso.Rows[0];
            peName.Text = person.RowStringByColumnName("Name").Trim();
            PeVorn.Text = person.RowStringByColumnName("Vorname").Trim();
            var anrede = person.RowStringByColumnName("Anrede");
            // "Frau" gives index 0 and "Herr" index 1; any other stored value, including an empty
            // one, shows as "Andere".
            switch (anrede)
            {
                case "Frau": cbxAnr.SelectedIndex = 0; break;
                case "Herr": cbxAnr.SelectedIndex = 1; break;
                default: cbxAnr.SelectedIndex = 2; break;
            }
            peTele.Text = person.RowStringByColumnName("Telefon1");
            peTele2.Text = person.RowStringByColumnName("Telefon2");
            pePosition.Text = person.RowStringByColumnName("Position");
            peKürz.Text = person.RowStringByColumnName("Kürzel");

            // The exit date is shown as the stored text; an empty or null value clears the field.
            var austrittDate = person.RowStringByColumnName("Austritt");
            if (!austrittDate.IsEmptyOrNull() )
            { peAustritt.Text = austrittDate; }
            else
            { peAustritt.Text = ""; }

            // Each stored mail becomes a JObject that keeps its ID_PMail, so later edits and
            // deletes of that row can refer to the database record.
            List<JObject> mails = new List<JObject>();
            foreach (DataRow row in persoMail.Rows)
            {
                JObject mail = new JObject();
                mail.Add("Email", row.RowStringByColumnName("Email"));
                mail.Add("ID_PMail", row.RowIntByColumnName("ID_PMail"));
                mail.Add("SendSysMsg", row.RowBoolByColumnName("SendSysMsg"));
                mail.Add("UseAsSender", row.RowBoolByColumnName("UseAsSender"));
                mails.Add(mail);
            }
            peMails.SetData(mails, true);

            // The login checkbox reflects whether the person already has a login row.
            chxLo.IsChecked = persoLogin.Rows.Count > 0;

            // Bgwerk rows that have values get Aktiv = "True" when the person has a matching
            // BGwrk_ID, compared as strings; for example a stored BGwrk_ID "7" matches the grid
            // row whose BGwrk_ID prints as 7. Rows without a match keep the Aktiv value they were
            // loaded with.
            var items = peBgwerk.itemsSource.FindAll(x => x.HasValues);

            foreach (DataRow row in persoBG.Rows)
            {
                var bNr = row.RowStringByColumnName("BGwrk_ID");
                if (items.Find(x => x["BGwrk_ID"].ToString() == bNr) != null)
                    items.Find(x => x["BGwrk_ID"].ToString() == bNr)["Aktiv"] = "True";
            }

            peLoginLst.SetData(DatabaseHandler.GetLoginListsFromPerso(Globals.auftragSettings.AufGw_ID.ToString(), perso_id.ToString()), true);
            peBgwerk.SetData(items, true);

            // In edit mode mail changes are saved right away through these handlers; in create
            // mode the mails are only sent with InsertNewPerso.
            peMails.onRowEditingEnded += PeMails_onRowEditingEnded;
            peMails.onRowDeleting += PeMails_onRowDeleting;
            peMails.IsReadOnly = false;
            peMails.CanAddRows = true;

            // Restyles the button for editing and swaps its click handler from the create path to
            // the edit path.
            btnSave.IconImg = "";
            btnSave.Text = "Person Editieren";
            btnSave.IconImg = "Edit";
            btnSave.IconBrush = new SolidColorBrush(Colors.Orange);
            btnSave.MouseDown -= CustomButton_MouseDown_1;
            btnSave.MouseDown += BtnSave_MouseDown;
        }

        /// <summary>
        /// Deletes the selected mail row's database record by its ID_PMail. A row that was never
        /// inserted has no ID_PMail, so the lookup throws and its message is shown instead.
        /// </summary>
        private void PeMails_onRowDeleting(object sender, CustomTable.RowDelete e)
        {
            try
            {
                var jobject = peMails.GetSelectedRow;
                DatabaseHandler.DeletePersoMail(perso_ID, int.Parse(jobject["ID_PMail"].ToString()));
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Runs when a mail row edit ends and writes that row at once. Rows without a grid row or
        /// with no values are skipped.
        /// </summary>
        private void PeMails_onRowEditingEnded(object sender, CustomTable.RowEdited e)
        {
            if (e.GridRow == null)
                return;
            var jobject = e.jObject;
            if (!jobject.HasValues)
                return;
            try
            {
                // The flags count as true only when the stored value prints exactly as "True"; a
                // missing key throws and ends in the message box below.
                bool sendSysMsg = jobject["SendSysMsg"].ToString() == "True" ? true : false;
                bool absenderAdresse = jobject["UseAsSender"].ToString() == "True" ? true : false;
                // A row with ID_PMail already exists in the database and is updated; otherwise it
                // is inserted and the new id is stored in the JObject, so the next edit of the
                // same row updates instead of inserting again.
                if (jobject.ContainsKey("ID_PMail"))
                {
                    DatabaseHandler.EditPersoMail(perso_ID, int.Parse(jobject["ID_PMail"].ToString()), jobject["Email"].ToString(), sendSysMsg, absenderAdresse);
                }
                else
                {
                    int id = DatabaseHandler.InsertPersoMail(perso_ID, jobject["Email"].ToString(), sendSysMsg, absenderAdresse);
                    jobject.Add("ID_PMail", id);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

        }



        /// <summary>
        /// Save handler in edit mode: checks the names, writes the person through UpdatePerson,
        /// then creates or updates the login when a login checkbox is set.
        /// </summary>
        private void BtnSave_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // The length check uses the untrimmed text, so surrounding spaces count toward the
            // minimum of 2 characters.
            if (peName.Text.Length < 2 || PeVorn.Text.Length < 2)
            {
                MessageBox.Show("Bitte geben Sie einen Namen für diese Person ein", "Name nicht vorhanden");
                return;
            }

            string name = peName.Text.Trim();
            string vorn = PeVorn.Text.Trim();
            string? anr = cbxAnr.SelectedIndex >= 0 ? (cbxAnr.SelectedItem as CustomCombobox.ComboBoxItemClass)!.Name.ToString() : null;
            string? kuerz = peKürz.Text;
            // Position and phone numbers shorter than 2 characters are sent as null.
            string? position = pePosition.Text.Length > 1 ? pePosition.Text : null;
            List<JObject> mails = peMails.itemsSource.FindAll(x => x.HasValues);

            string? tele = peTele.Text.Length > 1 ? peTele.Text : null;
            string? tele2 = peTele2.Text.Length > 1 ? peTele2.Text : null;
            if (chxLo.IsChecked == true)
            {
                chxLo.IsEnabled = false;
            }
            var logins = peLoginLst.itemsSource.FindAll(x => x.HasValues);

            // Maps every Bgwerk id to its Aktiv state, so UpdatePerson receives both active and
            // inactive ones; a repeated BGwrk_ID would make Dictionary.Add throw.
            Dictionary<int, bool> BG_List = new Dictionary<int, bool>();

            foreach (var item in peBgwerk.itemsSource)
            {
                BG_List.Add(int.Parse(item["BGwrk_ID"].ToString()), item["Aktiv"].ToString() == "True" ? true : false);
            }
            // The exit date is passed as SQL literal text: empty becomes NULL, otherwise it is
            // wrapped in single quotes with inner quotes doubled, e.g. x'y becomes 'x''y'.
            var austrittDatum = peAustritt.Text;
            if (austrittDatum.IsEmptyOrNull())
            { austrittDatum = "NULL"; }
            else { austrittDatum = $"'{austrittDatum.Replace("'", "''")}'"; } 

            // If the update fails the handler stops before any login is touched.
            if (!DatabaseHandler.UpdatePerson(perso_ID, name, vorn, anr, kuerz, position, mails, tele, tele2, austrittDatum, BG_List, logins))
            {
                MessageBox.Show("Es konnte keine Person editiert werden, Bitte wenden Sie sich an einen Administrator.", "Fehler beim Editieren von Person");
                return;
            }



            // A missing mail address only warns; the login is still created.
            if (chxLo.IsChecked == true || chxLo2.IsChecked == true)
            {
                if (mails.Count < 1)
                {
                    MessageBox.Show("Die Person besitzt keine gültige Mail-Adresse, Login wird dennoch angelegt!", "Keine Mail-Adresse");
                }

                string newLogin = peLogin.Text;
                bool nameIsTaken = false;
                // A random password is generated and only its MD5 hash is stored; the barcode is
                // generated up front for the new-login case.
                string pw = zFktGetRandomPassword();
                pw = zFktGetMD5Password(pw.ToString());
                string barcode = Globals.CreatePersoBarcode();
                // No login row yet: validate the name and create a new login.
                if (DatabaseHandler.GetPersoLogin(perso_ID).Rows.Count <= 0)
                {
                    if (!Globals.IsAlphanumeric(newLogin))
                    {
                        MessageBox.Show("Der Login sollte nur Alphanumerische Zeichen in Kleinschreibung enthalten ( a-z sowie 0-9). Im Normalfall, den ersten Buchstaben des Vornamens und anschließend den vollständigen Nachnamen.", "Fehler Login Name");
                        return;
                    }
                    // If the name is taken, the suffixes 1 to 9 are tried in turn and the first
                    // free one is appended; e.g. if "mmuster" and "mmuster1" are taken but
                    // "mmuster2" is free, the login becomes "mmuster2". If all nine are taken, an
                    // error is shown and nothing is saved for the login.
                    if (DatabaseHandler.IsLoginTaken(newLogin))
                    {
                        nameIsTaken = true;
                        for (int i = 1; i < 10; i++)
                        {
                            if (!DatabaseHandler.IsLoginTaken(newLogin + i.ToString()))
                            {
                                newLogin += i.ToString();
                                nameIsTaken = false;
                                break;
                            }
                        }
                    }

                    if (nameIsTaken)
                    {
                        MessageBox.Show("Der Loginname wird bereits verwendet. Verwenden Sie eine Iteration im Zahlenbereich. Beispiel: " + newLogin + "01 um diesen Namen dennoch zu nutzen.", "Fehler Loginname");
                        return;
                    }
                    else
                    {
                        // On success the user is told the password must be changed at the first
                        // web login and the window closes; if the insert returns false, the
                        // general success message below follows.
                        if (DatabaseHandler.InsertNewPersoLogin(perso_ID, newLogin, pw, barcode))
                        {


                            MessageBox.Show("Person wurde angelegt. Bei dem ersten Login im Web muss das Passwort geändert werden.", "Login erstellt");
                            Close();
                        }
                    }

                }
                else
                {
                    // The person already has a login: make sure a barcode exists, generating and
                    // storing one if the stored value is empty.
                    barcode = DatabaseHandler.GetPersoBarcode(perso_ID.ToString());
                    if (barcode.IsEmptyOrNull())
                    {
                        barcode = Globals.CreatePersoBarcode();
                        if (!barcode.IsEmptyOrNull())
                        {
                            DatabaseHandler.UpdatePersoBarcde(perso_ID.ToString(), barcode);
                            MessageBox.Show("Dem User wurde kein Barcode hinterlegt, dieser wurde soeben generiert.", "Kein Barcode");
                        }
                    }
                    // Only a login name that differs from the stored one is validated, checked
                    // with the same suffix search and written with UpdatePersoLogin.
                    var loginOld = DatabaseHandler.GetPersoLogin(perso_ID).Rows[0]["Login"].ToString();
                    if (newLogin != loginOld)
                    {
                        if (!Globals.IsAlphanumeric(newLogin))
                        {
                            MessageBox.Show("Der Login sollte nur Alphanumerische Zeichen in Kleinschreibung enthalten ( a-z sowie 0-9). Im Normalfall, den ersten Buchstaben des Vornamens und anschließend den vollständigen Nachnamen.", "Fehler Login Name");
                            return;
                        }
                        if (DatabaseHandler.IsLoginTaken(newLogin))
                        {
                            nameIsTaken = true;
                            for (int i = 1; i < 10; i++)
                            {
                                if (!DatabaseHandler.IsLoginTaken(newLogin + i.ToString()))
                                {
                                    newLogin += i.ToString();
                                    nameIsTaken = false;
                                    break;
                                }
                            }
                        }

                        if (nameIsTaken)
                        {
                            MessageBox.Show("Der Loginname wird bereits verwendet. Verwenden Sie eine Iteration im Zahlenbereich. Beispiel: " + newLogin + "01 um diesen Namen dennoch zu nutzen.", "Fehler Loginname");
                            return;
                        }
                        else
                        {
                            DatabaseHandler.UpdatePersoLogin(perso_ID, newLogin);
                        }
                    }
                }
            }

            // Reached after a successful update when no login step ended the handler early.
            MessageBox.Show("Person wurde Editiert.", "Erfolgreich");
            Close();
        }

        /// <summary>
        /// Closes the window without saving, but only after the user confirms.
        /// </summary>
        private void CustomButton_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (MessageBox.Show("Möchten Sie wirklich abbrechen?", "Abbrechen", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
            {
                this.Close();
            }
        }

        /// <summary>
        /// Once both name fields are longer than 2 characters, each input fills in the short code
        /// and, through getKürzel, the login field.
        /// </summary>
        private void peName_OnTextInput(object sender, CustomTextField.TextInput e)
        {
            if (peName.Text.Length > 2 && PeVorn.Text.Length > 2)
            {
                peKürz.Text = getKürzel();

            }
        }
        /// <summary>
        /// Builds the short code from the first two letters of the first name and then of the last
        /// name, each pair with its first letter capitalised and its second in lower case; e.g.
        /// "anna" and "berger" give "AnBe". Also sets the login to the first initial plus the full
        /// last name in lower case ("aberger"), then passes it through Globals.ReturnUmlaute. The
        /// caller guarantees at least 3 characters, so the indexes are in range.
        /// </summary>
        string getKürzel()
        {
            string kuerz = "";
            kuerz += PeVorn.Text[0].ToString().ToUpper() + PeVorn.Text[1].ToString().ToLower();
            kuerz += peName.Text[0].ToString().ToUpper() + peName.Text[1].ToString().ToLower();
            peLogin.Text = PeVorn.Text[0].ToString().ToLower() + peName.Text.ToLower();
            peLogin.Text = Globals.ReturnUmlaute(peLogin.Text);
            return kuerz;
        }

        /// <summary>
        /// Save handler in create mode: checks the names and login before inserting, so an invalid
        /// login creates no person at all. The names are passed as typed, without trimming.
        /// </summary>
        private void CustomButton_MouseDown_1(object sender, MouseButtonEventArgs e)
        {
            if (peName.Text.Length < 2 || PeVorn.Text.Length < 2)
            {
                MessageBox.Show("Bitte geben Sie einen Namen für diese Person ein", "Name nicht vorhanden");
                return;
            }

            string name = peName.Text;
            string vorn = PeVorn.Text;
            string? anr = cbxAnr.SelectedIndex >= 0 ? (cbxAnr.SelectedItem as CustomCombobox.ComboBoxItemClass)!.Name.ToString() : null;
            string? kuerz = peKürz.Text;
            string? position = pePosition.Text.Length > 1 ? pePosition.Text : null;
            List<JObject> mails = peMails.itemsSource.FindAll(x => x.HasValues);
            string? tele = peTele.Text.Length > 1 ? peTele.Text : null;
            string? tele2 = peTele2.Text.Length > 1 ? peTele2.Text : null;


            var logins = peLoginLst.itemsSource.FindAll(x => x.HasValues);

            // Unlike the edit path, only the ids of Bgwerke marked Aktiv = "True" are collected.
            List<int> BGWRK_ID = new List<int>();

            foreach (var item in peBgwerk.itemsSource)
            {
                if (item["Aktiv"].ToString() == "True")
                {
                    BGWRK_ID.Add(int.Parse(item["BGwrk_ID"].ToString()));
                }
            }

            bool nameIsTaken = false;
            string login = peLogin.Text;
            if (chxLo.IsChecked == true || chxLo2.IsChecked == true)
            {
                if (!Globals.IsAlphanumeric(login))
                {
                    MessageBox.Show("Der Login sollte nur Alphanumerische Zeichen in Kleinschreibung enthalten ( a-z sowie 0-9). Im Normalfall, den ersten Buchstaben des Vornamens und anschließend den vollständigen Nachnamen.", "Fehler Login Name");
                    return;
                }
                // Same suffix search as in edit mode; login holds the final free name used for the
                // insert below.
                if (DatabaseHandler.IsLoginTaken(login))
                {
                    nameIsTaken = true;
                    for (int i = 1; i < 10; i++)
                    {
                        if (!DatabaseHandler.IsLoginTaken(login + i.ToString()))
                        {
                            login += i.ToString();
                            nameIsTaken = false;
                            break;
                        }
                    }
                }
                if (nameIsTaken)
                {
                    MessageBox.Show("Der Loginname wird bereits verwendet. Verwenden Sie eine Iteration im Zahlenbereich. Beispiel: " + login + "01 um diesen Namen dennoch zu nutzen.", "Fehler Loginname");
                    return;
                }
            }

            // InsertNewPerso returns the new person's id; a value of 0 or less means failure, and
            // the handler stops there.
            var personID = DatabaseHandler.InsertNewPerso(firma_ID, name, vorn, anr, kuerz, position, mails, tele, tele2, BGWRK_ID, logins);
            if (personID <= 0)
            {
                MessageBox.Show("Es konnte keine Person erstellt werden, Bitte wenden Sie sich an einen Administrator.", "Fehler beim anlegen von Person");
                return;
            }
            if (chxLo.IsChecked == true || chxLo2.IsChecked == true)
            {
                if (mails.Count < 1)
                {
                    MessageBox.Show("Die Person besitzt keine gültige Mail-Adresse", "Keine Mail-Adresse");
                }
                // The new login gets the MD5 hash of a random password and a fresh barcode.
                string pw = zFktGetRandomPassword();
                pw = zFktGetMD5Password(pw.ToString());
                string barcode = Globals.CreatePersoBarcode();


                if (nameIsTaken)
                {
                    MessageBox.Show("Der Loginname wird bereits verwendet. Verwenden Sie eine Iteration im Zahlenbereich. Beispiel: " + login + "01 um diesen Namen dennoch zu nutzen.", "Fehler Loginname");
                    return;
                }
                else
                {
                    if (DatabaseHandler.InsertNewPersoLogin(personID, login, pw, barcode))
                    {


                        // After the login is created, the login-list grid is synced only if there
                        // is at least one list and one mail: each Aktiv list gets an insert
                        // guarded by IF NOT EXISTS and every other list a delete guarded by IF
                        // EXISTS. The ids are embedded with single quotes doubled, and the
                        // statements are run as one insert batch followed by one delete batch.
                        if (logins.Count > 0 && mails.Count > 0)
                        {
                            string InsertString = "";
                            string DeleteString = "";
                            DataTable persoLogin = DatabaseHandler.GetPersoLogin(personID);
                            if (persoLogin.Rows.Count != 0)
                            {
                                var LoginID = persoLogin.Rows[0]["ID_Login"].ToString().Replace("'", "''");

                                foreach (var loginlist in logins)
                                {
                                    var loLstID = loginlist["ID_LoLst"]?.ToString().Replace("'", "''");

                                    if (loginlist["Aktiv"].ToString().ToLower() == "true")
                                    {
                                        InsertString += $@"BEGIN
                                       IF NOT EXISTS(SELECT* FROM tblLoginListsPerso
                                                       WHERE Login_ID = '{LoginID}'
                                                       AND LoLst_ID = '{loLstID}'
                                                     )
                                       BEGIN
                                         INSERT INTO tblLoginListsPerso (Login_ID,LoLst_ID) VALUES ('{LoginID}','{loLstID}');
                                       END
                                    END; "; ;
                                    }
                                    else
                                    {
                                        DeleteString += $@"BEGIN
                                       IF EXISTS(SELECT* FROM tblLoginListsPerso
                                                       WHERE Login_ID = '{LoginID}'
                                                       AND LoLst_ID = '{loLstID}'
                                                     )
                                       BEGIN                            
                                           DELETE FROM tblLoginListsPerso WHERE Login_ID = '{LoginID}'
                                                       AND LoLst_ID = '{loLstID}'
                                       END
                                    END; "; ;
                                    }
                                }

                                if (InsertString.Length > 0)
                                    DatabaseHandler.sqlClass.zFktSetData(InsertString);
                                if (DeleteString.Length > 0)
                                    DatabaseHandler.sqlClass.zFktSetData(DeleteString);
                            }
                        }




                        MessageBox.Show("Person wurde angelegt. Bei dem ersten Login im Web muss das Passwort geändert werden.", "Login erstellt");
                        Close();
                    }
                }
            }
            // Stores the new id in the public field once the person has been created.
            perso_ID = personID;
            MessageBox.Show("Person wurde angelegt.", "Erfolgreich");
            Close();
        }

        /// <summary>
        /// The login field is only editable while the checkbox is ticked; unticking it clears the
        /// typed name.
        /// </summary>
        private void chxLo_OnCheckedChanged(object sender, CustomCheckbox.Checked e)
        {
            peLogin.IsEnabled = e.IsChecked;
            if (e.IsChecked == false)
            {
                peLogin.Text = "";
            }
        }
    }
}
