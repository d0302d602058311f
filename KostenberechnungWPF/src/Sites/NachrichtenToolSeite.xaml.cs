/*
 * Runs a page for three mail-related tasks: editing stored standard message texts per project and
 * message type, sending login mails with newly generated passwords to the persons in a login list,
 * and, for admins only, editing the mail server settings of a project. Data is read from and
 * written to DatabaseHandler. Project lists are loaded and event handlers attached once, the first
 * time the page becomes visible. In the login-list area, choosing a project fills the list combo
 * box and the text table, and choosing a list fills the persons table. SetupPreview renders the
 * selected text for the selected person, and the send button repeats that placeholder step for
 * each listed person before mailing.
 */
using ExtensionMethods;
using KostenberechnungWPF.Controls;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace KostenberechnungWPF.Sites
{
    /// <summary>
    /// Interaktionslogik für NachrichtenToolSeite.xaml
    /// </summary>
    public partial class NachrichtenToolSeite : UserControl
    {
        /// <summary>
        /// Set at the end of the first initialization so later visibility changes do not attach the
        /// event handlers again; without it every showing would add another subscription and each
        /// handler would run several times.
        /// </summary>
        private bool init = false;

        /// <summary>
        /// Shared by tableMsg and tableMsgText, so a change here alters both tables.
        /// </summary>
        private List<Globals.ColumnData> KGColumns = new List<Globals.ColumnData>()
        {
            new Globals.ColumnData("Bezeichnung", "Bezeichnung", DataGridContentStyle.DataContent_DataGrid_Left, 0, false, false),
            new Globals.ColumnData("Text", "Text", DataGridContentStyle.DataContent_DataGrid_NoTextWrap, 80, false, false)
        };

        /// <summary>
        /// Column layout for the persons of a login list; elsewhere the rows are read by the keys
        /// "Name", "Login", "Email", "ID_Login" and "Perso_ID".
        /// </summary>
        private List<Globals.ColumnData> KG2Columns = new List<Globals.ColumnData>()
        {
            new Globals.ColumnData("Name", "Name", DataGridContentStyle.DataContent_DataGrid_Left, 0, false, false),
            new Globals.ColumnData("Login", "Login", DataGridContentStyle.DataContent_DataGrid_NoTextWrap, 0, false, false),
            new Globals.ColumnData("Firma", "Firma", DataGridContentStyle.DataContent_DataGrid_NoTextWrap, 0, false, false),
            new Globals.ColumnData("Mail", "Email", DataGridContentStyle.DataContent_DataGrid_NoTextWrap, 0, false, false)
        };

        public NachrichtenToolSeite()
        {
            InitializeComponent();

            // Loading is deferred to the first time the page is shown instead of running in the
            // constructor.
            IsVisibleChanged += NachrichtenToolSeite_IsVisibleChanged;
        }

        private void NachrichtenToolSeite_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Keeps the designer from reaching DatabaseHandler.
            if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(this))
                return;

            // Runs on every visibility change, so the mail settings area follows the admin flag of
            // the current user each time the page is shown or hidden.
            if (DatabaseHandler.ActualUser.IsAdmin)
            {
                MailSettings.Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
                MailSettings.Visibility = System.Windows.Visibility.Collapsed;
            }

            // NewValue is a boxed bool, and its string "True" means the page just became visible;
            // together with init, the block below runs only on the first showing.
            if (e.NewValue.ToString() == "True" && init == false)
            {
                var tbl = DatabaseHandler.HoleDBProjekte();
                List<CustomCombobox.ComboBoxItemClass> feldinhalt = new List<CustomCombobox.ComboBoxItemClass>();
                foreach (DataRow dr in tbl.Rows)
                {
                    // Each project row becomes one item with IntID from "ID_AufGw" and Name from
                    // "Projekt"; the same list instance feeds all three project combo boxes.
                    CustomCombobox.ComboBoxItemClass card = new CustomCombobox.ComboBoxItemClass("", "", -1);
                    card.IntID = dr.RowIntByColumnName("ID_AufGw");
                    card.Name = dr.RowStringByColumnName("Projekt");
                    feldinhalt.Add(card);
                }

                cbxAuftrag.SetItemsWithBinding(feldinhalt,"Name");
                cbxAuftragList.SetItemsWithBinding(feldinhalt,"Name");
                cbxAuftragMail.SetItemsWithBinding(feldinhalt, "Name");


                tableMsg.SetupData(null, KGColumns);
                var msgTyp = DatabaseHandler.GetStandardMessageTyps();
                cbxTyp.SetItemsWithBinding(msgTyp, "Bezeichnung",false);
                // Type and project share one handler because the text list depends on both
                // selections.
                cbxTyp.SelectionChanged += CbxAuftrag_SelectionChanged;
                cbxAuftrag.SelectionChanged += CbxAuftrag_SelectionChanged;

                tableLoginLstPersos.onRowDeleting += TableLoginLstPersos_onRowDeleting;
                cbxAuftragList.SelectionChanged += CbxAuftragList_SelectionChanged;
                cbxAuftragMail.SelectionChanged += CbxAuftragMail_SelectionChanged;
                tableMsg.OnSelectedCell += TableMsg_OnSelectedCell;

                cbxLoginList.SelectionChanged += CbxLoginList_SelectionChanged;

                tableLoginLstPersos.SetupData(null, KG2Columns);
                tableLoginLstPersos.OnSelectedCell += TableLoginLstPersos_OnSelectedCell;

                tableMsgText.SetupData(null, KGColumns);
                tableMsgText.OnSelectedCell += TableMsgText_OnSelectedCell;
                msgBetreff.OnTextInput += MsgBetreff_OnTextInput;

                // With exactly one project it is preselected in the editor and login-list combo
                // boxes (not the mail settings one). The handlers are already attached, so this
                // immediately loads that project's login lists and texts.
                if (feldinhalt.Count == 1)
                {
                    cbxAuftrag.SelectedIndex = 0;
                    cbxAuftragList.SelectedIndex = 0;
                }
                init = true;
            }
        }

        /// <summary>
        /// Removes the selected person from the selected list in the database. It then reloads the
        /// table by calling the list handler directly, which works with null arguments because that
        /// handler ignores them.
        /// </summary>
        private void TableLoginLstPersos_onRowDeleting(object sender, CustomTable.RowDelete e)
        {
            if (tableLoginLstPersos.GetSelectedRow == null) return;
            if (cbxLoginList.SelectedIndex < 0) return;

            var lst = cbxLoginList.SelectedItem as JObject;
            if (lst == null) return;

            string loginID = tableLoginLstPersos.GetSelectedRow["ID_Login"].ToString();
            string lstID = lst["ID_LoLst"].ToString();

            DatabaseHandler.DeleteFromLoginList(loginID, lstID);

            CbxLoginList_SelectionChanged(null, null);

        }

        /// <summary>
        /// Copies the selected standard text into the HTML editor, from where the save button
        /// writes it back.
        /// </summary>
        private void TableMsg_OnSelectedCell(object sender, CustomTable.SelectedCell e)
        {
            var txt = tableMsg.GetSelectedRow["Text"].ToString();
            msgText.ContentHtml = txt;
        }

        /// <summary>
        /// Reloads the text list only when both a project and a message type are chosen; the type
        /// ID comes from the JSON field "ID_STTyp".
        /// </summary>
        private void CbxAuftrag_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cbxAuftrag.SelectedIndex < 0) return;
            if (cbxTyp.SelectedIndex < 0) return;

            var projekt = cbxAuftrag.SelectedItem as CustomCombobox.ComboBoxItemClass;
            var aufGw = projekt.IntID.ToString();

            var item = cbxTyp.SelectedItem as JObject;
            var typ = item["ID_STTyp"].ToString();

            tableMsg.SetData(DatabaseHandler.GetStandardMessageTexts(typ, aufGw));
        }

        /// <summary>
        /// Saves the edited HTML into the selected text row by its "ID_StdTx" and then reloads the
        /// table with the same project and type, so it shows the stored values.
        /// </summary>
        private void CustomButton_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (tableMsg.GetSelectedRow == null) return;
            if (cbxAuftrag.SelectedIndex < 0) return;
            if (cbxTyp.SelectedIndex < 0) return;

            string txt = msgText.ContentHtml;
            DatabaseHandler.UpdateStandardText(tableMsg.GetSelectedRow["ID_StdTx"].ToString(), txt);


            var projekt = cbxAuftrag.SelectedItem as CustomCombobox.ComboBoxItemClass;
            var aufGw = projekt.IntID.ToString();

            var item = cbxTyp.SelectedItem as JObject;
            var typ = item["ID_STTyp"].ToString();

            tableMsg.SetData(DatabaseHandler.GetStandardMessageTexts(typ, aufGw));
        }

        /// <summary>
        /// Scans all rows, not just the selected one, for the row named "Betreff". Its text becomes
        /// the subject only while the field still holds the default "Betreff der Nachricht", so a
        /// typed subject is never overwritten.
        /// </summary>
        private void TableMsgText_OnSelectedCell(object sender, CustomTable.SelectedCell e)
        {
            if (tableMsgText.GetSelectedRow != null)
            {
                foreach (JObject itm in tableMsgText.itemsSource)
                {
                    if (itm["Bezeichnung"].ToString() == "Betreff" && msgBetreff.Text == "Betreff der Nachricht")
                    {
                        msgBetreff.Text = itm["Text"].ToString();
                    }
                }
            }
            SetupPreview();
        }

        private void MsgBetreff_OnTextInput(object sender, CustomTextField.TextInput e)
        {
        }

        /// <summary>
        /// Loads the login lists and message texts of the chosen project. Unlike the editor, the
        /// texts here are always requested with the fixed type "6100004", not with the type from
        /// cbxTyp.
        /// </summary>
        private void CbxAuftragList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cbxAuftragList.SelectedIndex < 0) return;
            var projekt = cbxAuftragList.SelectedItem as CustomCombobox.ComboBoxItemClass;
            var aufGw = projekt.IntID.ToString();
            List<JObject> itms = DatabaseHandler.GetLoginLists(aufGw);
            cbxLoginList.SetItemsWithBinding(itms, "Name",false);
            tableMsgText.SetData(DatabaseHandler.GetStandardMessageTexts("6100004", aufGw),true);
            SetupPreview();
        }

        /// <summary>
        /// Creates a login list for the chosen project. A name such as "AB" is rejected with a
        /// message, while "ABC" is accepted. The input is cleared and the list combo box reloaded
        /// only after creation.
        /// </summary>
        private void CustomIconButton_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (cbxAuftragList.SelectedIndex < 0) return;

            var projekt = cbxAuftragList.SelectedItem as CustomCombobox.ComboBoxItemClass;
            var aufGw = projekt.IntID.ToString();
            string name = listNameNew.Text;
            if (name.Length < 3)
            {
                MessageBox.Show("Bitte geben Sie einen Namen mit mindestens 3 Zeichen ein um eine Liste zu erstellen", "Name der Liste");
                return;
            }
            listNameNew.Text = "";
            DatabaseHandler.CreateNewLoginList(aufGw, name);
            List<JObject> itms = DatabaseHandler.GetLoginLists(aufGw);
            cbxLoginList.SetItemsWithBinding(itms, "Name",false);
        }

        /// <summary>
        /// "ID_LoLst" must parse as an int; otherwise int.Parse throws.
        /// </summary>
        private void CbxLoginList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cbxLoginList.SelectedIndex < 0) return;

            var lst = cbxLoginList.SelectedItem as JObject;
            if (lst == null) return;

            var itms = DatabaseHandler.GetLoginPersosFromList(int.Parse(lst["ID_LoLst"].ToString()));
            tableLoginLstPersos.SetData(itms, true);
        }

        /// <summary>
        /// The table selection only matters for the preview.
        /// </summary>
        private void TableLoginLstPersos_OnSelectedCell(object sender, CustomTable.SelectedCell e)
        {
            if (tableLoginLstPersos.GetSelectedRow == null) return;

            SetupPreview();
        }

        /// <summary>
        /// Renders only when a project, a person, a text and a subject of at least 5 characters
        /// other than the default are present, and the person's name has at least 2 characters.
        /// Otherwise the previous preview stays unchanged.
        /// </summary>
        private void SetupPreview()
        {
            if (cbxAuftragList.SelectedIndex < 0) return;
            if (tableLoginLstPersos.GetSelectedRow == null) return;
            if (msgBetreff.Text.Length < 5 || msgBetreff.Text == "Betreff der Nachricht") return;
            if (tableMsgText.GetSelectedRow == null) return;
            if (tableLoginLstPersos.GetSelectedRow["Name"].ToString().Length < 2) return;

            string txt = tableMsgText.GetSelectedRow["Text"].ToString();

            string mailtext = "<html><head><meta http-equiv=\"content-type\"" +
                    "content=\"text/html;charset=utf-8\"></head>" +
                "<body>";

            // The preview calls ReplacePlaceholder without login_ID, so the password placeholder
            // shows the notice text instead of a password.
            mailtext += ReplacePlaceholder(txt);

            mailtext += "</body></html>";

            msgTextHtmlView.NavigateToString(mailtext);
        }

        /// <summary>
        /// Resolves the person behind a login in three steps: the login's Perso_ID from tbllogin,
        /// then the person row, then the company row through its Firma_ID. Each step takes Rows[0],
        /// so an unknown login, person or company throws IndexOutOfRangeException.
        /// "###projektNr###" and "###MlLOGINlastSend###" are always replaced with an empty string.
        /// </summary>
        private string ReplacePlaceholder(string text, string login_ID="", string newPW = "", string login = "")
        {

            text = text.Replace("###projektNr###", "");
            text = text.Replace("###projektName###",
                    (cbxAuftragList.SelectedItem as CustomCombobox.ComboBoxItemClass).Name);

            // During sending the login is passed explicitly. In the preview it is empty, and the
            // selected table row is used instead.
            var loginn = login.IsEmptyOrNull() ? tableLoginLstPersos.GetSelectedRow["Login"].ToString() : login;
            // Single quotes in the login are doubled so the value stays inside the SQL string
            // literal.
            var perso = DatabaseHandler.GetPersonFromID(int.Parse(DatabaseHandler.sqlClass
                            .zFktGetDataFromSQL($"Select Perso_ID from tbllogin WHERE Login = '{loginn.Replace("'", "''")}'")
                            .Rows[0]["Perso_ID"].ToString()
                        )).Rows[0];
            var firma = DatabaseHandler.GetFirmaFromID(perso.RowStringByColumnName("Firma_ID")).Rows[0];

            text = text.Replace("###anrede###", perso.RowStringByColumnName("Anrede"));
            text = text.Replace("###name###", perso.RowStringByColumnName("Name"));
            text = text.Replace("###firma###", firma.RowStringByColumnName("Name"));
            text = text.Replace("###loginName###", loginn);
            text = text.Replace("###MlLOGINlastSend###", "");

            // For example, the preview passes an empty login_ID and gets the notice text. Sending
            // passes the row's ID_Login and gets either the real password (mail) or "********"
            // (log copy).
            if (login_ID.Length > 0)
            {
                text = text.Replace("###loginPasswort###", newPW);
            }
            else
            {
                text = text.Replace("###loginPasswort###",
                    "(Ein Passwort wird erst beim versenden erstellt)");
            }

            return text;
        }

        private void CustomButton_MouseDown_1(object sender, MouseButtonEventArgs e)
        {
            SetupPreview();
        }

        /// <summary>
        /// Sends one mail per listed person. Each one gets a new password, which is stored only
        /// after its mail was sent successfully.
        /// </summary>
        private void CustomButton_MouseDown_2(object sender, MouseButtonEventArgs e)
        {
            if (cbxAuftragList.SelectedIndex < 0) return;
            try
            {
            var projekt = cbxAuftragList.SelectedItem as CustomCombobox.ComboBoxItemClass;
            var aufGw = projekt.IntID.ToString();

            Globals.MailConfig conf = new Globals.MailConfig();
            // The freshly created MailConfig is replaced by the lookup result, so a missing
            // configuration leaves conf null and stops the sending.
            conf = DatabaseHandler.GetMailConfigFromAufgw(aufGw,false);

            if (conf == null)
            {
                    MessageBox.Show("Es wurde keine Konfiguration für die Mails gefunden, bitte prüfen!", "Mails nicht versendet");
                return;
            }

            // Rows with an empty name are skipped, for example placeholder rows in the table.
            var ite = tableLoginLstPersos.itemsSource.FindAll(x => x["Name"].ToString() != "");
            bool send = true;
            foreach (JObject itm in ite)
            {
                    var mailTo = itm["Email"].ToString();
                    // A new random password for each recipient; mail body and subject of that
                    // recipient receive the same value.
                    string newPW = Globals.zFktGetRandomPassword();
                    var txt = tableMsgText.GetSelectedRow["Text"].ToString();
                    string mailtext = "<html><head><meta http-equiv=\"content-type\"" +
                                      "content=\"text/html;charset=utf-8\"></head>" +
                                      "<body>";

                    // The log copy is built with "********" in place of the password, so the
                    // stored sent text never contains the real one.
                    string mailtextLog = mailtext + ReplacePlaceholder(txt, itm["ID_Login"].ToString(), "********", itm["Login"].ToString()) + "</body></html>";
                    mailtext += ReplacePlaceholder(txt, itm["ID_Login"].ToString(), newPW, itm["Login"].ToString());

                    mailtext += "</body></html>";

                    // The subject also passes through ReplacePlaceholder, so placeholders in it
                    // are filled per recipient.
                    string toSend = ReplacePlaceholder(msgBetreff.Text, itm["ID_Login"].ToString(), newPW, itm["Login"].ToString());

                    // Only after a successful send is the mail recorded in the sent table and the
                    // new password stored, converted by Globals.zFktGetMD5Password. A failed
                    // recipient keeps the old password.
                    if (Globals.SendLoginMails(conf, toSend, mailtext, mailTo, ""))
                {
                    var perso = itm["Perso_ID"].ToString();
                    var login_ID = itm["ID_Login"].ToString();

                    DatabaseHandler.SetMailSentTbl(login_ID,perso,toSend,mailtextLog,mailTo,aufGw);
                    newPW = Globals.zFktGetMD5Password(newPW.ToString());
                    DatabaseHandler.SetNewPersoPassword(login_ID, newPW);
                    Console.WriteLine("OK");
                }
                else
                {
                    // A failure only clears the flag; the remaining recipients are still
                    // processed.
                    send = false;
                }
            }

            if(send == true)
            {
                    MessageBox.Show("Mails wurden versendet!", "OK");
            }
            else
            {
                    MessageBox.Show("Eine oder mehrere Nachrichten konnten nicht versendet werden!", "Fehler Mail");
            }

            // Reloads the persons of the current list so the table reflects the state after
            // sending.
            var lst = cbxLoginList.SelectedItem as JObject;
            if (lst == null) return;

            var itms = DatabaseHandler.GetLoginPersosFromList(int.Parse(lst["ID_LoLst"].ToString()));
            tableLoginLstPersos.SetData(itms, true);

            }
            catch (Exception ex)
            {
                // An exception stops the loop; recipients handled before it have already been
                // mailed and have stored their new password.
                Globals.WriteToLog(ex, "CustomButton_MouseDown_2");
                MessageBox.Show("Die Mail konnte aufgrund eines Fehlers nicht versendet werden: \n\r" + ex.Message,
                    "Fehler Versand Mail");
            }
        }

        /// <summary>
        /// Clears the fields first so values of the previously chosen project never remain,
        /// including when the new project has no configuration.
        /// </summary>
        private void CbxAuftragMail_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ResetMailTexts();
            if (cbxAuftragMail.SelectedIndex < 0) return;
            var projekt = cbxAuftragMail.SelectedItem as CustomCombobox.ComboBoxItemClass;
            var aufgw = projekt.IntID.ToString();

            var config = DatabaseHandler.GetMailConfigFromAufgw(aufgw);

            if (config == null)
            {
                ResetMailTexts();
                return;
            }

            maCnfAbsender.Text = config["MailFrom"].ToString();
            maCnfgPass.Text = config["MailPW"].ToString();
            // The "MailSSL" value is cast directly to Boolean, so this expects a boolean in the
            // configuration.
            maCnfgSsl.IsChecked = (Boolean)config["MailSSL"];
            maCnfName.Text = config["MailConfigName"].ToString();
            maCnfNutzer.Text = config["MailUser"].ToString();
            maCnfPort.Text = config["MailPort"].ToString();
            maCnfServer.Text = config["MailHost"].ToString();
        }

        private void ResetMailTexts()
        {
            maCnfAbsender.Text = "";
            maCnfgPass.Text = "";
            maCnfgSsl.IsChecked = false;
            maCnfName.Text = "";
            maCnfNutzer.Text = "";
            maCnfPort.Text = "";
            maCnfServer.Text = "";
        }

        /// <summary>
        /// Returns false at the first direct child CustomTextField that has IsError set. Fields
        /// nested deeper in the grid are not checked, and a grid without error fields gives true.
        /// </summary>
        private bool CheckForErrorText(Grid parent)
        {
            bool ret = true;
            foreach (var ctrl in parent.Children)
            {
                if (ctrl is CustomTextField && (ctrl as CustomTextField).IsError)
                    return false;
            }
            return ret;
        }

        /// <summary>
        /// Validates the settings by minimum length: 3 characters for most fields, 2 for the port,
        /// so "25" passes and "5" fails. Only if CheckGrid then has no flagged field are the values
        /// stored.
        /// </summary>
        private void CustomButton_MouseDown_3(object sender, MouseButtonEventArgs e)
        {
            if (cbxAuftragMail.SelectedIndex < 0) return;

            maCnfAbsender.IsError = maCnfAbsender.Text.Length < 3;
            maCnfgPass.IsError = maCnfgPass.Text.Length < 3;
            maCnfName.IsError = maCnfName.Text.Length < 3;
            maCnfNutzer.IsError = maCnfNutzer.Text.Length < 3;
            maCnfPort.IsError = maCnfPort.Text.Length < 2;
            maCnfServer.IsError = maCnfServer.Text.Length < 3;

            if (!CheckForErrorText(CheckGrid)) return;

            var projekt = cbxAuftragMail.SelectedItem as CustomCombobox.ComboBoxItemClass;
            var aufGw = projekt.IntID.ToString();
            var cfgID = "";

            // Passes the ID of the existing configuration to SetMailConfig, or an empty string
            // when the project has none yet.
            var getCfg = DatabaseHandler.GetMailConfigFromAufgw(aufGw);
            if (getCfg != null) cfgID = getCfg["ID_MailConfig"].ToString();

            if (DatabaseHandler.SetMailConfig(aufGw, maCnfName.Text, maCnfAbsender.Text, maCnfNutzer.Text, maCnfgPass.Text,
           maCnfServer.Text, maCnfgSsl.IsChecked, maCnfPort.Text,cfgID))
            {
                MessageBox.Show("Mail Konfiguration erfolgreich!", "Mail");
            }
            else
            {
                MessageBox.Show("Die Konfiguration konnte nicht gespeichert werden, bitte wenden Sie sich an einen Administrator", "Fehler");
            }


        }
    }
}
