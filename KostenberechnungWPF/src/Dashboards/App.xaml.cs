/*
 * A user control that manages per-project settings for a mobile app. It loads projects from the
 * database into a clickable list the first time it becomes visible. Clicking a project makes it
 * the shared selection in lastClicked. That click loads the project's app flags into the controls,
 * fills a tree of companies and their people, and hides the rights panel. Clicking a tree node
 * with a qualifying ID shows that person's groups as a read-only checklist. AppControlSave writes
 * the flags back as one batch of UPDATE or INSERT statements.
 */
using RenbeZa.norviRia;
using KostenberechnungWPF.Controls;
using Microsoft.Win32;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Net.Mail;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using zClassPlanNr;

namespace KostenberechnungWPF.Dashboards
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : UserControl
    {
        /// <summary>
        /// Holds the most recently constructed instance, because each constructor run overwrites it
        /// with this.
        /// </summary>
        public static App app = new App();

        /// <summary>
        /// Request template stored as the Weather config value when the weather box is checked;
        /// CheckForApp reads any stored value longer than 5 characters as enabled.
        /// </summary>
        string WeatherApi = "https://api.openweathermap.org/data/2.5/onecall?lat=&lon=&units=metric&lang=de&appid=YOUR_OPENWEATHERMAP_APP_ID";

        public App()
        {
            InitializeComponent();
            app = this;

            // Loading waits until the control first becomes visible, not construction time.
            this.IsVisibleChanged += App_IsVisibleChanged;
        }

        /// <summary>
        /// Guards the one-time load so later visibility changes neither reload projects nor attach
        /// the checkbox handler twice.
        /// </summary>
        bool Init = false;
        private void App_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // NewValue is a boxed bool, so its text is "True" or "False".
            if (e.NewValue.ToString() == "True")
            {
                if (!Init)
                {
                    HoleProjekte();
                    App_active.OnCheckedChanged += App_active_OnCheckedChanged;

                    Init = true;
                }
            }
        }

        private void App_active_OnCheckedChanged(object sender, CustomCheckbox.Checked e)
        {
            SetControlsActive(e.IsChecked);
        }

        /// <summary>
        /// Keyed by project name (Vorhaben), so it also decides which duplicate rows are skipped in
        /// HoleProjekte.
        /// </summary>
        Dictionary<string, int> dictProjekt = new Dictionary<string, int>();
        Dictionary<string, int> dictFirma = new Dictionary<string, int>();
        Dictionary<string, int> dictPerso = new Dictionary<string, int>();

        /// <summary>
        /// The LEFT JOIN can return several rows with the same Vorhaben; only the first one seen
        /// creates an entry and a list item. For example, rows ("Bau A", 3) and ("Bau A", 7) give
        /// one item with PrjDBId 3. The ContainsKey check also keeps Dictionary.Add from throwing
        /// on a repeated key. int.Parse throws if ID_AufGw is empty or not numeric.
        /// </summary>
        private void HoleProjekte()
        {
            string sql = @"SELECT ID_AufGw, Vorhaben from tblAuftrGwerk
                            LEFT join tblAuftr on Auftr_ID = ID_Auftr
                            ";
            foreach (DataRow row in DatabaseHandler.sqlClass.zFktGetDataFromSQL(sql).Rows)
            {
                if (!dictProjekt.ContainsKey(row["Vorhaben"].ToString()))
                {
                    dictProjekt.Add(row["Vorhaben"].ToString(), int.Parse(row["ID_AufGw"].ToString()));

                    CustomProjectItem item = new CustomProjectItem();
                    item.ProjektBez = row["Vorhaben"].ToString();
                    item.ProjektName = row["Vorhaben"].ToString();
                    item.PrjDBId = int.Parse(row["ID_AufGw"].ToString());
                    item.MouseEnter += Item_MouseEnter;
                    item.MouseLeave += Item_MouseLeave;
                    item.MouseDown += Item_MouseDown;
                    ProjektStack.Children.Add(item);
                }
            }

            // Only the four sub-options are disabled; App_active stays usable and its checked
            // event turns them on or off.
            SetControlsActive(false);
        }

        private void SetControlsActive(bool ac)
        {
            App_verortung.IsEnabled = ac;
            App_barcode.IsEnabled = ac;
            App_imagesize.IsEnabled = ac;
            App_weather.IsEnabled = ac;
        }

        /// <summary>
        /// Shared current project; CheckForApp, AppControlSave, CheckForFirmen, getRechtePerso and
        /// the rights button all read its PrjDBId.
        /// </summary>
        CustomProjectItem lastClicked;
        /// <summary>
        /// Toggles the clicked item and deselects every other one, so at most one item is selected.
        /// Clicking the selected item deselects it, but it still becomes lastClicked and its data
        /// is reloaded.
        /// </summary>
        private void Item_MouseDown(object sender, MouseButtonEventArgs e)
        {
            CustomProjectItem projectItem = (CustomProjectItem)sender;
            projectItem.Selected = !projectItem.Selected;

            lastClicked = projectItem;

            foreach (CustomProjectItem item in ProjektStack.Children)
            {
                if (item != projectItem)
                    item.Selected = false;
            }


            // Removing before adding keeps exactly one subscription no matter how many project
            // clicks happen.
            Tree_firmen.OnTreeClicked -= Tree_firmen_OnTreeClicked;
            Tree_firmen.OnTreeClicked += Tree_firmen_OnTreeClicked;

            CheckForApp();
            CheckForFirmen();
            // "0" does not start with "5", so this clears and hides the rights panel until a node
            // is picked for the new project.
            SetupRighttable("0");
        }

        /// <summary>
        /// Company nodes carry ID_Firma and person nodes ID_Perso; SetupRighttable decides from the
        /// ID text whether the panel is shown.
        /// </summary>
        private void Tree_firmen_OnTreeClicked(object sender, CustomTreeView.ClickedTreePart e)
        {
            CustomTreeView.TreePart tp = e.SelectedTree;
            SetupRighttable(tp.ID);
        }

        private void Item_MouseLeave(object sender, MouseEventArgs e)
        {
            CustomProjectItem projectItem = (CustomProjectItem)sender;
            projectItem.Hovered = false;
        }

        private void Item_MouseEnter(object sender, MouseEventArgs e)
        {
            CustomProjectItem projectItem = (CustomProjectItem)sender;
            projectItem.Hovered = true;
        }

        List<AppProjectClass> ListeProjects = new List<AppProjectClass>();
        /// <summary>
        /// Value holder for one project's config rows; strings default to "" and flags to false
        /// when the project has no matching row.
        /// </summary>
        public class AppProjectClass
        {
            public string Vorhaben = "";
            public string AufGw_ID = "";
            public string ImageSize = "";
            public string WeatherApi = "";

            public bool HasApp = false;
            public bool MultiBarcodes = false;
            public bool Verortung = false;
            public bool CubenStruktur = false;
        }

        /// <summary>
        /// Reads every tblCnfigVario row for the selected project under the 'CYRIBEXMobileDroidApp'
        /// key. Each row's TableName picks which field its Value fills. bool.Parse accepts only
        /// "True"/"False" (any case) and throws otherwise.
        /// </summary>
        private void CheckForApp()
        {
            if(lastClicked == null)
            {
                return;
            }

            int aufgw = lastClicked.PrjDBId;

            string sql = @"SELECT * from tblCnfigVario 
							  left join tblAuftrGwerk on ID_AufGw = AufGw_ID
							  left join tblAuftr on ID_Auftr = Auftr_ID
							  WHERE Kennung = 'CYRIBEXMobileDroidApp' AND ID_AufGw = '%AUF'";

            AppProjectClass apc = new AppProjectClass();

            // %AUF is replaced with the integer project ID, so the placeholder becomes a numeric
            // literal inside quotes.
            foreach (DataRow row in DatabaseHandler.sqlClass.zFktGetDataFromSQL(sql.Replace("%AUF", aufgw.ToString())).Rows)
            {
                if(row["TableName"].ToString() == "CYRIBEXMobileApp") apc.HasApp = bool.Parse(row["Value"].ToString());
                if(row["TableName"].ToString() == "Verortung") apc.Verortung = bool.Parse(row["Value"].ToString());
                if(row["TableName"].ToString() == "MultipleBarcodes") apc.MultiBarcodes = bool.Parse(row["Value"].ToString());
                if(row["TableName"].ToString() == "GebStrukturCuben") apc.CubenStruktur = bool.Parse(row["Value"].ToString());
                if(row["TableName"].ToString() == "ImageSize") apc.ImageSize = row["Value"].ToString();
                if(row["TableName"].ToString() == "Weather") apc.WeatherApi = row["Value"].ToString();
            }

            App_active.IsChecked = apc.HasApp;
            App_verortung.IsChecked = apc.Verortung;
            App_barcode.IsChecked = apc.MultiBarcodes;
            // A saved unchecked state is "", length 0, so it reads back as unchecked.
            App_weather.IsChecked = apc.WeatherApi.Length > 5;
            App_imagesize.Text = apc.ImageSize;
        }

        /// <summary>
        /// Does nothing without a selected project. For each setting it checks whether a row
        /// already exists for this project and key, then appends an UPDATE or an INSERT. All
        /// statements are sent together in a single zFktSetData call.
        /// </summary>
        private void AppControlSave(object sender, MouseButtonEventArgs e)
        {
            if (lastClicked == null)
            {
                return;
            }

            int aufgw = lastClicked.PrjDBId;

            AppProjectClass apc = new AppProjectClass();
            apc.AufGw_ID = aufgw.ToString();
            apc.HasApp = App_active.IsChecked;
            apc.Verortung = App_verortung.IsChecked;
            apc.MultiBarcodes = App_barcode.IsChecked;
            apc.WeatherApi = App_weather.IsChecked ? WeatherApi : "";
            // Text of one character or less is stored as "", e.g. "8" is saved empty while "80" is
            // kept.
            apc.ImageSize = App_imagesize.Text.Length > 1 ? App_imagesize.Text : "";

            string sql = @"SELECT * from tblCnfigVario 
							  left join tblAuftrGwerk on ID_AufGw = AufGw_ID
							  left join tblAuftr on ID_Auftr = Auftr_ID
							  WHERE Kennung = 'CYRIBEXMobileDroidApp' AND ID_AufGw = '%AUF'";

            DatabaseHandler.sqlClass.zFktGetDataFromSQL(sql.Replace("%AUF", aufgw.ToString()));

            // Flat list of key/value pairs: even indexes hold the TableName, the next index holds
            // its Value. The loop below steps by 2 to read them. bool.ToString yields
            // "True"/"False", which CheckForApp parses back.
            List<string> ls = new List<string>() { "CYRIBEXMobileApp" , apc.HasApp.ToString(),
            "Verortung", apc.Verortung.ToString(), 
            "MultipleBarcodes", apc.MultiBarcodes.ToString(), 
            "ImageSize", apc.ImageSize, 
            "Weather", apc.WeatherApi};

            string sqlInsert = "";

            for (int i = 0; i < ls.Count;  i += 2)
            {
                // Doubling single quotes keeps a value such as O'Neil inside the SQL string
                // literal.
                string value = (ls[i + 1] ?? "").Replace("'", "''");

                if (DatabaseHandler.sqlClass.zFktGetDataFromSQL("SELECT * from tblCnfigVario WHERE Kennung = 'CYRIBEXMobileDroidApp' AND TableName = '"+ ls[i] +"' AND AufGw_ID = '"+aufgw.ToString()+"'").Rows.Count > 0)
                {
                    string _sql = "UPDATE tblCnfigVario SET Value = '"+ value +"' where Kennung = 'CYRIBEXMobileDroidApp' AND TableName = '" + ls[i] + "' AND AufGw_ID = '" + aufgw.ToString() + "' ";
                    sqlInsert += _sql + "; ";
                }
                else
                {
                    string _sql = "INSERT INTO tblCnfigVario (AufGw_ID,TableName,Kennung,Value) " +
                        "VALUES ('"+aufgw.ToString()+"','" + ls[i] + "','CYRIBEXMobileDroidApp','"+ value + "' )";
                    sqlInsert += _sql + "; ";
                }

            }

            DatabaseHandler.sqlClass.zFktSetData(sqlInsert);
        }

        /// <summary>
        /// Rebuilt from scratch on each project click and handed to Tree_firmen.
        /// </summary>
        List<CustomTreeView.TreePart> treeparts = new List<CustomTreeView.TreePart>();
        /// <summary>
        /// Groups the project's people under their company, one tree node per company name. Rows
        /// are matched by name, so two companies with the same name share the first node and its
        /// ID. Each returned row adds one person child, so a person listed on several rows appears
        /// several times.
        /// </summary>
        private void CheckForFirmen()
        {
            treeparts.Clear();

            if (lastClicked == null)
            {
                return;
            }

            int aufgw = lastClicked.PrjDBId;
            var dt = zFktLoadProjectMember(aufgw.ToString(), DatabaseHandler.sqlClass);

            foreach (DataRow row in dt.Rows)
            {
                var firma = row["Firmaname"].ToString();

                var tp = treeparts.Find(x => x.Name == firma);

                if(tp == null)
                {
                    tp = new CustomTreeView.TreePart();
                    tp.Name = firma;
                    tp.ID = row["ID_Firma"].ToString();
                    treeparts.Add(tp);
                }

                CustomTreeView.TreePart person = new CustomTreeView.TreePart();
                person.Name = row["Vorname"].ToString() + " " + row["Nachname"].ToString();
                person.ID = row["ID_Perso"].ToString();
                tp.Childs.Add(person);
            }

            Tree_firmen.SetupTreeView(treeparts, false);
        }

        /// <summary>
        /// Fixed group names shown as checkboxes; a database row only ticks a box when its Gruppe
        /// matches one of these texts exactly.
        /// </summary>
        List<string> listeRechte = new List<string>() { 
        
            "Admin","MM-Mangel-Read","MM-Mangel-Write","MM-Vortung-Read","MM-Vortung-Write",
            "PM-AnwesendRead","PM-AnwesendWrite","PM-PersoNewWrite","PM-PersoScanWrite","MM-Brandschott-Read","MM-Brandschott-Write",
            "APP_Versandlisten_Read","APP_Versandlisten_Write","APP_VersandlistenErstellen_Write","APP_VersandlistenErstellen_Read",
            "APP_Lagerlogistik_Read","APP_Lagerlogistik_Write","APP_Chat","Abnahmen_Read","Abnahmen_Write","Abnahmen_Read Zuständiges Gewerk",
            "Abnahmen_Read Firmeneingeschränkt","Änderung_Read","Änderung_Write","Änderung_Write Firma Ersteller","Änderung_Write Zuständiges Gewerk",
            "Änderung_Read Firmeneingeschränkt","Bautenstand_Read","Bautenstand_Write","Bautenstand_Write Firma Ersteller","Bautenstand_Write Zuständiges Gewerk",
            "Bautenstand_Read Firmeneingeschränkt","Bedenken_Read","Bedenken_Write","Bedenken_Write Firma Ersteller","Bedenken_Write Zuständiges Gewerk",
            "Bedenken_Read Firmengeschränkt","Brandschott_Read","Brandschott_Write","Brandschott_Write Firma Ersteller","Brandschott_Write Zusändiges Gewerk",
            "Brandschott_Read Firmeneingeschränkt","Dokumentation_Read","Dokumentation_Write","Dokumentation_Write Firma Ersteller","Dokumentation_Write Zuständige Gewerk",
            "Dokumentation_Read Firmeneingeschränkt","Equipment_Read","Equipment_Write","Equipment_Write Firma Ersteller","Equipment_Write Zuständiges Gewerk",
            "Equipment_Read Firmeneingeschränkt","Hinweis_Read","Hinweis_Write","Hinweis_Write Firma Ersteller","Hinweis_Write Zuständiges Gewerk","Hinweis_Read Firmeneingeschränkt",
            "Mangel_Read","Mangel_Write","Mangel_Write Zuständiges Gewerk","Mangel_Read Firmeneingeschränkt","Notiz_Read","Notiz_Write",
            "[TS] Eingeschränkt: Notizen nur Firma Ersteller oder selbst erstellte bearbeiten","[TS] Eingeschränkt: Notizen nur zuständige Gewerk oder selbst erstellte bearbeiten",
            "[TS] Eingeschränkt: Notizen lesen in denen die eigene Firma benannt ist","Weisungen_Read","Weisungen_Write","Weisungen_Read Zuständiges Gewerk","Weisungen_Read Firmeneingeschränkt"
        };
        /// <summary>
        /// Holds the checkboxes in the same order as rechteStack's children; created once and
        /// reused.
        /// </summary>
        List<CustomCheckbox> listecheckboxes = new List<CustomCheckbox>();
        /// <summary>
        /// Always clears and hides the panel first, so unqualifying IDs leave nothing stale. Only
        /// IDs whose text begins with "5" show it. On first use one disabled, display-only checkbox
        /// is created per listeRechte entry. A box is ticked when the person's row for that group
        /// has Read, Write or Admin true; groups outside the list are ignored.
        /// </summary>
        public void SetupRighttable(string persoid)
        {
            rechteStack.Visibility = Visibility.Collapsed;

            foreach (var item in listecheckboxes)
            {
                item.IsChecked = false;
            }

            if (!persoid.StartsWith("5")) { return; }
            rechteStack.Visibility = Visibility.Visible;

            // Building only when the stack is empty keeps repeated calls from adding a second set
            // of boxes.
            if(rechteStack.Children.Count < 1)
            {
                foreach (var r in listeRechte)
                {
                    CustomCheckbox cc = new CustomCheckbox();
                    cc.Text = r;
                    cc.IsChecked = false;
                    cc.IsEnabled = false;
                    listecheckboxes.Add(cc);
                    rechteStack.Children.Add(cc);
                }
            }
            
            foreach (DataRow row in getRechtePerso(persoid).Rows)
            {
                CustomCheckbox check = listecheckboxes.Find(x => x.Text == row["Gruppe"].ToString());

                if(check != null)
                {
                    if(row["Read"].ToString() == "True" || row["Write"].ToString() == "True" || row["Admin"].ToString() == "True")
                    {
                        check.IsChecked = true;
                    }
                    else
                    {
                        check.IsChecked = false;
                    }
                }
            }

            // Remembered only when the panel was shown, so the save button works on the person
            // currently displayed.
            lastPerso = persoid;
        }

        /// <summary>
        /// Needs a selected project, because lastClicked is dereferenced without a null check.
        /// persoid is placed directly into the WHERE clause, so it must be numeric text.
        /// </summary>
        public DataTable getRechtePerso(string persoid)
        {
            int aufgw = lastClicked.PrjDBId;

            string sql = "Select Gruppe, [Read],[Write],[Admin] from tblPersoGroup\r\n                left join tblGroup on ID_Group = Group_ID\r\n                WHERE tblPersoGroup.AufGw_ID = " + aufgw.ToString() + " and Perso_ID = " + persoid;
            return DatabaseHandler.sqlClass.zFktGetDataFromSQL(sql);
        }

        /// <summary>
        /// Stays "" until a person's rights have been shown once; the button handler returns while
        /// it is empty.
        /// </summary>
        string lastPerso = "";
        /// <summary>
        /// Returns unless the rights panel is visible, a person was shown and a project is
        /// selected. It gathers the person's current group names, then queries the project's
        /// tblgroup rows for all listed group names. For each ticked box whose group the person
        /// lacks, it appends an insert fragment to calcSql.
        /// </summary>
        private void CustomButton_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if(rechteStack.Visibility == Visibility.Collapsed)
            {
                return;
            }

            if(lastPerso.Length < 1)
            {
                return;
            }

            if(lastClicked == null)
            {
                return;
            }

            int aufgw = lastClicked.PrjDBId;

            DataTable persorechte = getRechtePerso(lastPerso);
            List<string> persooldRights = new List<string>();
            foreach (DataRow row in persorechte.Rows)
            {
                persooldRights.Add(row["Gruppe"].ToString());
            }

            string sql = "Select * from tblgroup where AufGw_ID = '" + aufgw.ToString() + "' AND Gruppe in(%1)";

            String calGr = "";
            listeRechte.ForEach(x =>
            {
                calGr += "'" +x +"',";
            });

            // Drops the trailing comma, e.g. "'Admin','Notiz_Read'," becomes
            // "'Admin','Notiz_Read'".
            if (calGr.EndsWith(",")) calGr = calGr.Remove(calGr.Length - 1, 1);

            DatabaseHandler.sqlClass.zFktGetDataFromSQL(sql.Replace("%1", calGr));

            string calcSql = "";
            foreach (var check in listecheckboxes)
            {
                string chek = check.Text;
                if (check.IsChecked)
                {
                    // Find on a string list returns null when no element matches, which marks the
                    // group as new for this person.
                    if(persooldRights.Find(x => x == chek) == null)
                    {
                        calcSql += "Insert into tblgroupPerso ";
                    }
                }
            }
        }

        /// <summary>
        /// Linear scan of the Gruppe column; returns true at the first exact, case-sensitive match
        /// and false for an empty table.
        /// </summary>
        private bool IsRightThere(string right, DataTable tbl)
        {
            foreach (DataRow row in tbl.Rows)
            {
                if (row["Gruppe"].ToString() == right)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Collects active people of a project from three sources: companies linked through
        /// tblWebAdmin, people linked through tblWebAdmin directly, and companies linked through
        /// tblFirmaAufGw. Every branch requires a real person, a tblPersoAufGw link to the project,
        /// a login with Gesperrt = 0 and scanOnly = 0. UNION merges identical rows across branches,
        /// but extra email or mail-group rows still repeat a person. When the flag is set, some
        /// companies are filtered out afterwards, and any exception yields null.
        /// </summary>
        public DataTable zFktLoadProjectMember(String aufgwid, zClassDbsSQL zInsDB, Boolean firmenKatgorieBieterEntfernen = true)
        {
            try
            {
                // aufgwid is inserted as the int variable's initial value, so it must be numeric
                // text.
                string sql =
                    "declare @AufGw as int = " + aufgwid + ";\r\n\r\n " +
                    @"               select distinct
                                per.ID_Perso, per.Vorname, per.Name Nachname,
                                fir.ID_Firma, fir.Name Firmaname,
                                mail.Email, mail.UseAsSender, 
                                mg.ID_MaGru, mg.Bezeichnung Gruppe,
                                fir.Name fName, per.Name + ', ' + per.Vorname pName                                
                                from tblAuftrGwerk ag
                                join tblWebAdmin wa ON ag.ID_AufGw = wa.AufGw_ID
                                join tblFirma fir ON wa.Firma_ID = fir.ID_Firma
                                join tblPerso per ON per.Firma_ID = fir.ID_Firma and per.isRealPerso = 1
                                join tblPersoAufGw pagw on pagw.Perso_ID = per.ID_Perso and pagw.AufGw_ID = ag.ID_AufGw
                                join tblLogin lo ON per.ID_Perso = lo.Perso_ID
                                left join tblPersoEmail mail ON per.ID_Perso = mail.Perso_ID
                                left join tblMailGruppPerso mgp on mgp.Perso_ID = per.ID_Perso
                                left join tblMailGrupp mg on mg.ID_MaGru = mgp.MaGru_ID and mg.AufGw_ID = ag.ID_AufGw
                                where lo.Gesperrt = 0 and scanOnly = 0 and ag.ID_AufGw = @AufGw
                                union
                                select distinct
                                per.ID_Perso, per.Vorname, per.Name Nachname,
                                fir.ID_Firma, fir.Name Firmaname,
                                mail.Email, mail.UseAsSender, 
                                mg.ID_MaGru, mg.Bezeichnung Gruppe,
                                fir.Name fName, per.Name + ', ' + per.Vorname pName
                                from tblAuftrGwerk ag
                                join tblWebAdmin wa ON ag.ID_AufGw = wa.AufGw_ID
                                join tblPerso per ON wa.Perso_ID = per.ID_Perso and per.isRealPerso = 1
                                join tblPersoAufGw pagw on pagw.Perso_ID = per.ID_Perso and pagw.AufGw_ID = ag.ID_AufGw
                                join tblFirma fir ON per.Firma_ID = fir.ID_Firma
                                join tblLogin lo ON per.ID_Perso = lo.Perso_ID
                                left join tblPersoEmail mail ON per.ID_Perso = mail.Perso_ID
                                left join tblMailGruppPerso mgp on mgp.Perso_ID = per.ID_Perso
                                left join tblMailGrupp mg on mg.ID_MaGru = mgp.MaGru_ID and mg.AufGw_ID = ag.ID_AufGw
                                where lo.Gesperrt = 0 and scanOnly = 0 and ag.ID_AufGw = @AufGw
                                union
                                select distinct
                                per.ID_Perso, per.Vorname, per.Name Nachname,
                                fir.ID_Firma, fir.Name Firmaname,
                                mail.Email, mail.UseAsSender, 
                                mg.ID_MaGru, mg.Bezeichnung Gruppe,
                                fir.Name fName, per.Name + ', ' + per.Vorname pName
                                from tblAuftrGwerk ag
                                join tblFirmaAufGw fag on ag.ID_AufGw = fag.AufGw_ID
                                join tblFirma fir on fir.ID_Firma = fag.Firma_ID
                                join tblPerso per on per.Firma_ID = fir.ID_Firma and per.isRealPerso = 1
                                join tblPersoAufGw pagw on pagw.Perso_ID = per.ID_Perso and pagw.AufGw_ID = ag.ID_AufGw
                                join tblLogin lo on per.ID_Perso = lo.Perso_ID
                                left join tblPersoEmail mail on per.ID_Perso = mail.Perso_ID
                                left join tblMailGruppPerso mgp on mgp.Perso_ID = per.ID_Perso
                                left join tblMailGrupp mg on mg.ID_MaGru = mgp.MaGru_ID and mg.AufGw_ID = ag.ID_AufGw
                                where lo.Gesperrt = 0 and scanOnly = 0 and ag.ID_AufGw = @AufGw
                                order by Firmaname, Nachname, Vorname, UseAsSender desc; ";
                DataTable dtPers = zInsDB.zFktGetDataFromSQL(sql);


                if (firmenKatgorieBieterEntfernen)
                {
                    // Collects ID_Firma once per person row, so repeats are expected, e.g.
                    // "4,4,9".
                    StringBuilder builder = new StringBuilder();
                    foreach (DataRow row in dtPers.Rows)
                    {
                        if (builder.Length > 0) builder.Append(",");
                        builder.Append(row["ID_Firma"]);
                    }

                    if (builder.Length > 0)
                    {
                        List<string> listRausfliegen = new List<string>();

                        sql = "select Firma_ID, IndexIntern from tblFiKat join tblFirmaFiKat on tblFirmaFiKat.FiKat_ID = tblFiKat.ID_FiKat where tblFirmaFiKat.Firma_ID in (" + builder + ")";
                        DataTable dtFirKat = zInsDB.zFktGetDataFromSQL(sql);
                        // Because of those repeats, the Contains check below adds each company to
                        // the removal list only once.
                        foreach (var stringFirma in builder.ToString().Split(new char[] { ',' }))
                        {
                            DataRow[] drFiKats = dtFirKat.Select("Firma_ID=" + stringFirma);
                            // A company is removed only when it has exactly one category row and
                            // that row's IndexIntern is "9". For example, company 4 with the
                            // single row 9 is dropped, while company 9 with rows 9 and 3 is kept.
                            if (drFiKats.Length == 1 && drFiKats[0]["IndexIntern"].ToString() == "9")
                            {
                                if (!listRausfliegen.Contains(stringFirma))
                                {
                                    listRausfliegen.Add(stringFirma);
                                }
                            }
                        }
                        if (listRausfliegen.Count > 0)
                        {
                            foreach (var aussortierung in listRausfliegen)
                            {
                                // Select returns a DataRow array, so removing rows from dtPers
                                // does not disturb the loop over that array.
                                DataRow[] rows = dtPers.Select("ID_Firma=" + aussortierung);
                                if (rows.Length > 0)
                                {
                                    foreach (DataRow rowToDelete in rows)
                                    {
                                        dtPers.Rows.Remove(rowToDelete);
                                    }
                                }
                            }
                        }
                    }
                }
                return dtPers;
            }
            catch
            {
                // Any failure in either query or the filtering returns null rather than a partial
                // table.
                return null;
            }
        }
    }
}
