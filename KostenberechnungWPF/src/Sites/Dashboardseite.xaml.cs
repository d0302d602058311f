using ExtensionMethods;
using KostenberechnungWPF.Controls;
using Microsoft.Win32;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Data;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.NetworkInformation;
using System.Text;
using System.Threading;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Style = System.Windows.Style;
using MenuItem = System.Windows.Controls.MenuItem;

using System.Windows.Markup;
using Path = System.IO.Path;
using CheckBox = System.Windows.Controls.CheckBox;
using KostenberechnungWPF.Sites;
using System.Windows.Media.Animation;
using System.Diagnostics.Eventing.Reader;

namespace KostenberechnungWPF.Sites
{
    /// <summary>
    /// Interaction logic for DashboardSeite.xaml
    /// </summary>
    public partial class DashboardSeite : System.Windows.Controls.UserControl
    {
        #region Dinge

        public static DashboardSeite dash;
        #endregion
        #region Main

        public DashboardSeite()
        {
            InitializeComponent();
            // The static field always points to the most recently constructed page, and code that
            // reaches the dashboard through it sees that instance.
            dash = this;
        }
        #endregion
        #region LastProjekt
        private void CustomButton_MouseDown(object sender, MouseButtonEventArgs e)
        {
            int nid = DatabaseHandler.GetLastOpenedProject();
            var lastProj = Globals.AlleProjekte.Find(x => x.ID_CProj == nid);
            // If the last opened project is not in the loaded list, the page stays unchanged.
            if (lastProj == null) return;
            Globals.projektSettings = lastProj;
            ProjektAuswahlSeite.projektAuswahlSeite.AuswahlProjektVonName(Globals.projektSettings.Projekt);
            this.gotProj.Text = "Das Projekt " + Globals.projektSettings.Projekt + " wurde gewählt";
            this.fiT.Visibility = Visibility.Collapsed;
            this.seF.Visibility = Visibility.Collapsed;
            dash.btnLastprj.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Doubles single quotes so the value can sit inside a quoted SQL literal, e.g. a'b becomes
        /// a''b. Null gives an empty string, since Convert.ToString returns String.Empty for null.
        /// </summary>
        private static string SqlText(object value)
        {
            return Convert.ToString(value)?.Replace("'", "''");
        }

        private void btnLastprj_Copy_MouseDown(object sender, MouseButtonEventArgs e)
        {
            string sql = @"  SELECT ID_LvPPo,tblLstVzPLPos.PosNr as realnNum,  ID_LvMng,ID_HauTe,ID_StkLs from tblLstVzPLPos 
                  left join tblLstVzMenge on ID_LvPPo = LvPPo_ID
                  left join tblLstVzMgHaT on ID_LvMng = LvMng_ID
                  left join tblHauTe on ID_HauTe = tblLstVzMgHaT.HauTe_ID
                  left join tblStkLs on ID_StkLs = StkLs_ID
                  WHERE tblLstVzPLPos.LvPLv_ID = 1987000101 and tblLstVzPLPos.Typ = 'Position'
                  order by tblLstVzPLPos.PosNr ";
            // Runs on a worker thread so the UI stays responsive. All feedback goes through
            // Globals.LoadingScreen.
            Thread th = new Thread(() =>
            {
                Globals.LoadingScreen(true, 0, 0);
                DataTable dt = DatabaseHandler.sqlClass.zFktGetDataFromSQL(sql);
                foreach (DataRow dr in dt.Rows)
                {
                    int i = dt.Rows.IndexOf(dr);
                    // i is zero based, so with 200 rows the last progress value shown is 199 of
                    // 200.
                    Globals.LoadingScreen(true, i, dt.Rows.Count);
                    string nPos = SqlText(ExtensionClass.RowStringByColumnName(dr, "realnNum"));


                    // Each position writes its PosNr into three tables in one batch. Because of
                    // the left joins, an ID column can be empty for a position without matching
                    // quantity, part or list rows.
                    string nUp = "Update tblLstVzMenge SET AllplanID = '" + nPos + "' WHERE ID_LvMng = '" + SqlText(ExtensionClass.RowStringByColumnName(dr, "ID_LvMng")) + "';" + Environment.NewLine;
                    nUp += "Update tblHauTe SET TeileNr = '" + nPos + "' WHERE ID_HauTe = '" + SqlText(ExtensionClass.RowStringByColumnName(dr, "ID_HauTe")) + "';" + Environment.NewLine;
                    nUp += "Update tblStkLs SET StkLsNr = '" + nPos + "' WHERE ID_StkLs = '" + SqlText(ExtensionClass.RowStringByColumnName(dr, "ID_StkLs")) + "';";
                    DatabaseHandler.sqlClass.zFktSetData(nUp);
                }
                Globals.LoadingScreen(false, 0, 0);
            });
            th.Start();



        }

        #endregion
        #region Webmessages
        public void GetWebMessages()
        {
            this.WebMsgStack.Children.Clear();
            // Loads only unread, undeleted, non-system top-level messages of the current order,
            // excluding those the user sent to himself. Newest come first, at most 1000.
            string strSQLNewWebMessage = string.Format(@"
                SELECT TOP(1000) [ID_MaMsg],[Betreff],[Inhalt],[Name] + ', ' + [Vorname] as Named, DateSend
                        FROM [tblMailMsges]
                        left join tblPerso on Perso_ID_Sender = ID_Perso
                        where Perso_ID_Besitz = '{0}' 
                   and[tblMailMsges].[read] = 0 and tblMailMsges.deleted = 0 and Reply_ID is null
                  and AufGw_ID =  '{1}' AND Perso_ID_Besitz != Perso_ID_Sender
                  and[system] = 0 
                  Order by DateSend desc", SqlText(DatabaseHandler.ActualUser.persoid), SqlText(Globals.auftragSettings.AufGw_ID));

            var webMsg = DatabaseHandler.sqlClass.zFktGetDataFromSQL(strSQLNewWebMessage);
            // With no rows the panel is hidden. The stack was already cleared above, so no stale
            // entries remain.
            if(webMsg.Rows.Count < 1) { this.webNachrichten.Visibility = Visibility.Collapsed; return; }
            this.webNachrichten.Visibility = Visibility.Visible;
            foreach (DataRow webs in webMsg.Rows)
            {
                CustomWebMessage com = new CustomWebMessage();
                 // Inhalte holds the complete HTML that is later passed to the browser control.
                 // The meta tag declares UTF-8 and the style takes the StaticBackground resource.
                 com.Inhalte = "<head><meta charset=\"utf-8\"></head><body> <style>\r\n        body {\r\n                    background - color: " + Application.Current.Resources["StaticBackground"]?.ToString() + ";\r\n                }\r\n\r\n    </style> </body>" + webs.RowStringByColumnName("Inhalt");
                com.msgBetr.Text = Globals.CutstringByInt(webs.RowStringByColumnName("Betreff"), 50, "...");
                com.ersteller.Text = webs.RowStringByColumnName("Named") + " - " + webs.RowStringByColumnName("DateSend");
                com.MouseDown += Item_MouseDown;
                com.MouseEnter+= new System.Windows.Input.MouseEventHandler(Item_MouseEnter);
                com.MouseLeave += new System.Windows.Input.MouseEventHandler(Item_MouseLeave);
                this.WebMsgStack.Children.Add(com);
            }

        }

        private void Item_MouseDown(object sender, MouseButtonEventArgs e)
        {
            webMsgReader.Visibility = Visibility.Visible;
            string strTestHTML = ((CustomWebMessage)sender).Inhalte;
            byte[] uniHTML = Encoding.UTF8.GetBytes(strTestHTML);
            // The UTF-8 round trip returns the same text, except that unpaired surrogates become
            // U+FFFD.
            string text = Encoding.UTF8.GetString(uniHTML);
            webMsgReader.NavigateToString(text);
        }
        private void Item_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
          
            ((CustomWebMessage)sender).Hovered = false;
        }
        private void Item_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
           
            ((CustomWebMessage)sender).Hovered = true;
        }

        #endregion

        /// <summary>
        /// Am ende dashboard seite , wenn autom.setzen
        /// </summary>
        public void SetProjectAsDefault()
        {
            // First throws InvalidOperationException when no projects are loaded.
            int nid = Globals.AlleProjekte.First().ID_CProj;
            Globals.projektSettings = Globals.AlleProjekte.Find(x => x.ID_CProj == nid);
            // Same selection and UI steps as in CustomButton_MouseDown; keep both in step.
            ProjektAuswahlSeite.projektAuswahlSeite.AuswahlProjektVonName(Globals.projektSettings.Projekt);
            this.gotProj.Text = "Das Projekt " + Globals.projektSettings.Projekt + " wurde gewählt";
            this.fiT.Visibility = Visibility.Collapsed;
            this.seF.Visibility = Visibility.Collapsed;
            dash.btnLastprj.Visibility = Visibility.Collapsed;
        }

        private void btnLastprj_Copy1_MouseDown(object sender, MouseButtonEventArgs e)
        {

        }
    }
}
