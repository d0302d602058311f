/*
 * Backs a user control that shows the local database version, lists the top-level JSON property
 * names and token types of several settings and document objects, starts a database upgrade,
 * registers licensed tab names in the database and writes the licensed site list to a file. Button
 * clicks go through SwitchingTargets, which uses the clicked button's Name to choose the object to
 * serialize and the text box to fill. WritingTargets then renders the property list into that box.
 * A static field holds the most recently constructed instance so other code can reach the page.
 */
using KostenberechnungWPF.Controls;
using static KostenberechnungWPF.PDF.PDFCreatorSite;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using static KostenberechnungWPF.Globals;

namespace KostenberechnungWPF.Sites
{
    /// <summary>
    /// Interaktionslogik für Json2DBSeite.xaml
    /// </summary>
    public partial class Json2DBSeite : UserControl
    {
        /// <summary>
        /// The static initializer builds one instance, and every later constructor call replaces
        /// the reference, so it points at the last page created.
        /// </summary>
        public static Json2DBSeite jsonSite = new Json2DBSeite();
        public Json2DBSeite()
        {
            InitializeComponent();
            jsonSite = this;
        }
        /// <summary>
        /// Shows the full version string in the label and splits its three parts into separate
        /// boxes; for Main 2, Sub 1, Fix 0 the boxes read 2, 1 and 0.
        /// </summary>
        public void SetcurrentVersion(DatabaseHandler.Versioning vers)
        {
            CurrentVersionLabel.Content = "Lokal: " + vers.GetVersion();
            MainV.Text = vers.Main.ToString();
            SubV.Text = vers.Sub.ToString();
            FixV.Text = vers.Fix.ToString();
        }

        private void Auftrag_Click(object sender, RoutedEventArgs e)
        {
            // The cast throws if this handler is attached to anything other than a Button.
            Button button = (Button)sender;
            SwitchingTargets(button);
        }
        /// <summary>
        /// Matching is on the exact button Name, and an unknown name does nothing. Each object is
        /// round-tripped through JSON text to get a JObject whose properties mirror its serialized
        /// fields.
        /// </summary>
        public void SwitchingTargets(Button sends)
        {
            switch (sends.Name)
            {
                case "Auftrag":
                    WritingTargets(JObject.Parse(JsonConvert.SerializeObject(new PDFVorlageJson())), auftragjson);
                    break;
                case "Projekt":
                    WritingTargets(JObject.Parse(JsonConvert.SerializeObject(projektSettings)), projjson);
                    break;
                case "Rechnung":
                    // Replaces the shared invoice object with a fresh one before listing its
                    // fields, so any data it held is discarded.
                    StaticRechnungsObjct = new RechnungsExcelWriteObject();
                    WritingTargets(JObject.Parse(JsonConvert.SerializeObject(StaticRechnungsObjct)), rechnungjson);
                    break;
                case "Hono":
                    // Uses the first fee table entry, so that list must hold at least one item.
                    WritingTargets(JObject.Parse(JsonConvert.SerializeObject(HonorarTafelListe[0])), honojson);
                    break;
                case "Abschlag":
                    WritingTargets(JObject.Parse(JsonConvert.SerializeObject(new Globals.AuftragSettings.Abschlagszahlungen())), abschlagjson);
                    break;
                case "Abrechnung":
                    WritingTargets(JObject.Parse(JsonConvert.SerializeObject(new Globals.AuftragSettings.AbrechnungsObjekt())), abrechjson);
                    break;
                case "Besondere":
                    WritingTargets(JObject.Parse(JsonConvert.SerializeObject(new Globals.AuftragSettings.BesondereLeistungenZahlung())), besonderejson);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Clears the box and writes one line per top-level property; for example, a string
        /// property Name becomes "Name (String),". Properties whose key contains "Tabelle" are left
        /// out, and this check is case-sensitive.
        /// </summary>
        public void WritingTargets(JObject serialized , TextBox txtbox)
        {
            IEnumerator<KeyValuePair<string, JToken>> i = serialized.GetEnumerator();
            txtbox.Text = "";
            for (int j = 0; j < serialized.Count; j++)
            {
                i.MoveNext();
                string key = i.Current.Key;
                if (!key.Contains("Tabelle"))
                {
                    txtbox.Text += key + " (" + i.Current.Value.Type.ToString() + ")," + System.Environment.NewLine;
                }
            }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            DatabaseHandler.StartUpgrade();
        }

        /// <summary>
        /// Builds one SQL batch with an insert-if-missing block for each licensed tab item,
        /// skipping the listed base tabs, and sends the batch in a single call. Single quotes are
        /// doubled so a name containing an apostrophe stays inside its literal, and a null name
        /// becomes an empty string literal.
        /// </summary>
        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            //LicSettings
            List<string> abzu = new List<string>() { "TabAdmin", "TabCalculator", "TabEigenschaften", "TabHome", "TabLeistungsverzeichnis", "TabProjektAuswahl" };
            string sql = "";
            foreach (OfficeSites site in OfficeSitesLicensed)
            {
                foreach (OfficeSites.OfficeTabItem item in site.TabItems)
                {
                    if (!abzu.Contains(item.LicenseNamed))
                    {
                        string sqlString = $@"
                                       IF NOT EXISTS(SELECT ID_LiTab FROM tblLicTabIt
                                                       WHERE ID_LiTab = '{item.LicenseNamed?.Replace("'", "''")}')                                                     
                                       BEGIN
                                           INSERT INTO tblLicTabIt(ID_LiTab)
                                           VALUES('{item.LicenseNamed?.Replace("'", "''")}')
                                       END
                                    ;" + System.Environment.NewLine;
                        sql += sqlString;
                    }
                }
            }
            DatabaseHandler.sqlClass.zFktSetData(sql);
        }

        /// <summary>
        /// Serializes the licensed sites and overwrites default.lic in the Licenses folder under
        /// MainDir, creating the folder first if it is missing.
        /// </summary>
        public void WriteDownLicenseClass()
        {
            string ses = JsonConvert.SerializeObject(OfficeSitesLicensed);
            if (!System.IO.Directory.Exists(System.IO.Path.Combine(MainDir, "Licenses")))
            {
                System.IO.Directory.CreateDirectory(System.IO.Path.Combine(MainDir, "Licenses"));
            }
            System.IO.File.WriteAllText(System.IO.Path.Combine(MainDir, "Licenses", "default.lic"), ses);
        }
    }
}
