/*
 * Sends one person a login mail with a newly generated password for a given order (aufgw). On load
 * it reads the person's first login, the order's Vorhaben text from the active projects and the
 * person's first mail address, and closes with a message if any of them is missing. It then fills
 * the table with standard mail texts. Selecting a row can fill the subject from the "Betreff" row
 * and renders a preview, with the password placeholder showing a notice. Sending builds the same
 * HTML with the real password, mails it, logs it with the password masked and stores the
 * password's MD5 hash.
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
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

namespace KostenberechnungWPF.Windows
{
    /// <summary>
    /// Interaction logic for EinzelMailVersand.xaml
    /// </summary>
    public partial class EinzelMailVersand : Window
    {
        private List<Globals.ColumnData> KGColumns = new List<Globals.ColumnData>()
        {
            new Globals.ColumnData("Bezeichnung", "Bezeichnung", DataGridContentStyle.DataContent_DataGrid_Left, 80, false, false),
            new Globals.ColumnData("Text","Text",DataGridContentStyle.DataContent_DataGrid_NoTextWrap,0,false,false),
        };
        /// <summary>
        /// Apart from perso and aufgw, which the constructor sets, these fields are filled in
        /// EinzelMailVersand_Loaded and read by ReplacePlaceholder and the send handler.
        /// </summary>
        int perso = 0;
        String idLogin = "";
        String login = "";
        String Auftrag = "";
        String aufgw = "";
        String mail = "";
        public EinzelMailVersand(String auf, int p)
        {
            InitializeComponent();
            perso = p;
            aufgw = auf;
            Loaded += EinzelMailVersand_Loaded;

        }

        private void EinzelMailVersand_Loaded(object sender, RoutedEventArgs e)
        {
            var loginList = DatabaseHandler.GetPersoLogin(perso).toListJObject();
            #region Login
            // Only the first login, order match and mail address are used; each check closes the
            // window before the later lookups run.
            if (loginList.Count < 1)
            {
                MessageBox.Show("Zu dieser Person existiert kein Login!", "Kein Login gefunden");
                this.Close();
                return;
            }
            login = loginList[0]["Login"].ToString();
            idLogin = loginList[0]["ID_Login"].ToString();
            #endregion

            #region Auftrag
            DataTable dtProj = DatabaseHandler.HolAktiveDBProjekte();
            List<JObject> jlProj = dtProj.toListJObject();
            JObject jProj = jlProj.Find(x => x["ID_AufGw"].ToString() == aufgw);
            if (jProj is null)
            {
                MessageBox.Show("Der Auftrag wurde nicht korrekt in der Datenbank hinterlegt und konnte nicht gefunden werden, bitte lassen Sie das von einem Administrator prüfen", "Auftrag nicht gefunden");
                this.Close();
                return;
            }
            Auftrag = jProj["Vorhaben"].ToString();
            #endregion

            #region Mail
            var mailList = DatabaseHandler.GetPersoMails(perso).toListJObject();
            if (mailList.Count < 1)
            {
                MessageBox.Show("Diese Person besitzt keine gültige Mail Adresse an der das PAsswort verschickt werden könnte", "Mail Adresse ungültig");
                this.Close();
                return;
            }

            mail = mailList[0]["Email"].ToString();
            #endregion

            tblMailText.SetupData(null, KGColumns, false);
            tblMailText.SetData(DatabaseHandler.GetStandardMessageTexts(6100004.ToString(), aufgw), true);
            tblMailText.OnSelectedCell += TblMailText_OnSelectedCell;

        }

        /// <summary>
        /// The subject comes from whichever row is labelled "Betreff", not from the selected row,
        /// and only overwrites the subject box when it is empty or still shows the default prompt.
        /// </summary>
        private void TblMailText_OnSelectedCell(object sender, CustomTable.SelectedCell e)
        {
            if (tblMailText.GetSelectedRow != null)
            {
                foreach (var item in tblMailText.itemsSource)
                {
                    if (item["Bezeichnung"].ToString() == "Betreff")
                    {
                        if (txBetreff.Text == "Betreff der Nachricht" || txBetreff.Text == "")
                        {
                            txBetreff.Text = item["Text"].ToString();
                        }
                    }
                }
            }
            SetupPreview();
        }

        private void SetupPreview()
        {
            string text = tblMailText.GetSelectedRow["Text"].ToString();
            var Text_HTML = "<html><head><meta http-equiv=\"content-type\"content=\"text/html;charset=utf-8\"></head><body>";
            Text_HTML += ReplacePlaceholder(text);
            Text_HTML += "</body></html>";

            // The substituted subject is written back into the box, so placeholders in it are
            // resolved once and later edits keep the resolved text.
            var betreff = ReplacePlaceholder(txBetreff.Text);
            txBetreff.Text = betreff;

            msgTextHtmlView.NavigateToString(Text_HTML);
        }

        /// <summary>
        /// Each call queries the person and the person's company again and uses the first row of
        /// each. An empty login_ID selects the preview notice for the password placeholder. For
        /// example, with login_ID "42" and newPW "abc", "###loginPasswort###" becomes "abc".
        /// </summary>
        private string ReplacePlaceholder(string text, String login_ID = "", String newPW = "")
        {
            text = text.Replace("###projektNr###", "");
            text = text.Replace("###projektName###", Auftrag);

            var person = DatabaseHandler.GetPersonFromID(perso).Rows[0];
            var firma = DatabaseHandler.GetFirmaFromID(person.RowStringByColumnName("Firma_ID")).Rows[0];

            text = text.Replace("###anrede###", person.RowStringByColumnName("Anrede"));
            text = text.Replace("###name###", person.RowStringByColumnName("Name"));
            text = text.Replace("###firma###", firma.RowStringByColumnName("Name"));

            text = text.Replace("###loginName###", login);
            text = text.Replace("###MlLOGINlastSend###", "");

            if (login_ID.Length > 0)
            {
                text = text.Replace("###loginPasswort###", newPW);

            }
            else
            {
                text = text.Replace("###loginPasswort###", "(Ein Passwort wird erst beim versenden erstellt)");
            }

            return text;
        }

        private void CustomButton_MouseDown(object sender, MouseButtonEventArgs e)
        {
            Globals.MailConfig mailConfig = new Globals.MailConfig();
            mailConfig = DatabaseHandler.GetMailConfigFromAufgw(aufgw, true);
            if (mailConfig is null)
            {
                MessageBox.Show("Es wurde keine Konfiguration für die Mails gefunden, bitte prüfen!", "Mails nicht versendet");
                return;
            }

            // A fresh password is made on every click, so a failed send followed by a retry mails
            // a different password.
            var newPW = Globals.zFktGetRandomPassword();

            if (tblMailText.GetSelectedRow == null)
            {
                MessageBox.Show("Bitte wählen Sie zuerst einen Mailtext aus", "Kein Mailtext ausgewählt");
                return;
            }
            string text = tblMailText.GetSelectedRow["Text"].ToString();
            var Text_HTML = "<html><head><meta http-equiv=\"content-type\"content=\"text/html;charset=utf-8\"></head><body>";
            Text_HTML += ReplacePlaceholder(text, idLogin, newPW);
            Text_HTML += "</body></html>";

            // The subject is built with no login ID, so it can never contain the new password.
            string betreff = ReplacePlaceholder(txBetreff.Text, "", "");

            if (Globals.SendLoginMails(mailConfig, betreff, Text_HTML, mail))
            {
                // The log entry replaces every occurrence of the plain password with asterisks.
                // This has to happen before the next line overwrites newPW with its hash, or the
                // masking would no longer find the password.
                DatabaseHandler.SetMailSentTbl(idLogin, perso.ToString(), betreff, Text_HTML.Replace(newPW, "********"), mail, aufgw);
                newPW = Globals.zFktGetMD5Password(newPW.ToString());
                // Only the MD5 hash is stored, and only after a successful send, so a failed mail
                // leaves the person's existing password unchanged.
                DatabaseHandler.SetNewPersoPassword(idLogin, newPW);
                Console.WriteLine("OK");
                MessageBox.Show("Das Passwort wurde an den Nutzer verschickt", "Erfolgreich");
                this.Close();
            }
            else
            {
                MessageBox.Show("Fehler beim senden der Mail, bitte wenden Sie sich an einen Administrator", "Fehler beim senden der Mail");
            }

        }
    }
}
