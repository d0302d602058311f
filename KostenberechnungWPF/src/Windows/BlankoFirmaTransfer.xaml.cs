/*
 * Lets the user pick one company from every company in the database, shown as a tree sorted by
 * name, and hands the choice back to the caller. The caller reads Reload and FirmaID after the
 * window closes. Reload becomes true and FirmaID holds the selected company's ID only when a node
 * was selected at button release; otherwise both keep their defaults.
 */
using KostenberechnungWPF.Controls;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

namespace KostenberechnungWPF.Windows
{
    /// <summary>
    /// Interaction logic for BlankoFirmaTransfer.xaml
    /// </summary>
    public partial class BlankoFirmaTransfer : Window
    {
        public bool Reload = false;

        public string FirmaID = "";

        List<KostenberechnungWPF.Controls.CustomTreeView.TreePart> AlleFirmenTreeparts = new List<KostenberechnungWPF.Controls.CustomTreeView.TreePart>();

        public BlankoFirmaTransfer()
        {
            InitializeComponent();

            var alleFirmen = DatabaseHandler.zFktGetAllFirmen(DatabaseHandler.sqlClass);

            foreach (System.Data.DataRow item in alleFirmen.Rows)
            {
                var firma = item["Firmaname"].ToString();
                // Rows are matched by company name, so for duplicate names the first row's ID is
                // kept and later rows are dropped.
                var find = AlleFirmenTreeparts.Find(x => x.Name == firma);
                if (find is null)
                {
                    find = new KostenberechnungWPF.Controls.CustomTreeView.TreePart();
                    find.Name = firma;
                    find.ID = item["ID_Firma"].ToString();
                    AlleFirmenTreeparts.Add(find);
                }
            }

            Tree_firmen.SetupTreeView(AlleFirmenTreeparts.OrderBy(x => x.Name).ToList());
        }

        private void CustomButton_MouseUp(object sender, MouseButtonEventArgs e)
        {

            // With nothing selected, the window closes without touching Reload or FirmaID, so the
            // caller sees false and "".
            if (Tree_firmen.CurrentSelect is null)
            {
                this.Close();
                return;
            }
            Reload = true;
            FirmaID = Tree_firmen.CurrentSelect.ID;
            this.Close();
        }
    }
}
