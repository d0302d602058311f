/*
 * Edits group-right templates for one AufGw value. Each template is a JObject in cbxTemplate whose
 * Value holds a comma-separated list of ID_Group values. The constructor loads the templates, and
 * all groups of that AufGw into listeRechte, which tableRights shows with an Active column.
 * Choosing a template marks its groups as Active. One button creates a template under a new name
 * and selects it; the other saves the groups marked Active into the selected template.
 */
using KostenberechnungWPF.Controls;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.Linq;

namespace KostenberechnungWPF.Windows
{ 
    public partial class TemplateEdit : System.Windows.Window
    {
        /// <summary>
        /// Rows of tblGroup for this AufGw, each carrying an Active string of "True" or "False".
        /// GetAllRights replaces this list, and the same list is passed to tableRights.
        /// </summary>
        List<JObject> listeRechte = new List<JObject>();
        string aufGW = "";
        List<Globals.ColumnData> KGColumns = new List<Globals.ColumnData>
        {
            new Globals.ColumnData("Gruppe", "Gruppe", DataGridContentStyle.DataContent_DataGrid_Left, 0, true, false),
            new Globals.ColumnData("Beschreibung", "Beschreibung", DataGridContentStyle.DataContent_DataGrid_Left, 0, true, false),
            new Globals.ColumnData("FldTy_ID", "FldTy_ID", DataGridContentStyle.DataContent_DataGrid_Left, 0, true, false),
            new Globals.ColumnData("Besitz", "Active", DataGridContentStyle.DataContent_DataGrid_Left, 0, true, true),
        };
        public TemplateEdit(string aufgw)
        {
            InitializeComponent();
            aufGW = aufgw;
            cbxTemplate.SetItemsWithBinding(DatabaseHandler.GetGroupTemplates(aufgw), "Table_ID", false);

            // This must run before SetData, because GetAllRights assigns a new list to listeRechte
            // and the table has to receive that list.
            GetAllRights(aufgw);

            tableRights.SetupData(null, KGColumns, false);
            tableRights.SetData(listeRechte, true);

            cbxTemplate.SelectionChanged += CbxTemplate_SelectionChanged;
            tableRights.onRowEditingEnded += TableRights_onRowEditingEnded;
        }

        private void TableRights_onRowEditingEnded(object sender, CustomTable.RowEdited e)
        {
            var row = e.GridRow;
        }

        private void CbxTemplate_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            int index = cbxTemplate.SelectedIndex;
            // A negative index means nothing is selected, so the rows are left unchanged.
            if(index < 0) { return; }
            JObject main = cbxTemplate.SelectedItem as JObject;
            // A Value such as "3,7,12" splits into "3", "7" and "12". Every row is first reset to
            // "False", then each row whose ID_Group matches one of these parts becomes "True".
            // Parts with no matching row are skipped.
            List<string> stringList = ((string)main["Value"]).ToString().Split(',').ToList();
            listeRechte.ForEach(x => x["Active"] = "False");

            foreach (string item in stringList)
            {
                var found = listeRechte.Find(x => ((string)x["ID_Group"]).ToString() == item);
                if (found != null) { found["Active"] = "True"; }
            }
            tableRights.SetData(listeRechte, true);
        }

        private void GetAllRights(string aufgw)
        {
            listeRechte.Clear();
            // If aufgw is not numeric, the list stays empty. Only the parsed long is placed into
            // the SQL text.
            if (!long.TryParse(aufgw, out long aufgwID)) { return; }
            string sqlcommand = @"SELECT [ID_Group]
                      ,[Gruppe]
                      ,[Beschreibung]
                      ,[AufGw_ID]
                      ,[Read]
                      ,[Write]
                      ,[Admin]
                      ,[FldTy_ID]
                      ,[FldTypCount]
                      ,[ownerRead]
                      ,[ownerWrite]
                      ,[protectGroup]
                      ,'False' as Active
                  FROM [tblGroup]
                  where AufGw_ID = " + aufgwID + @"
                  order by Gruppe";

            System.Data.DataTable dt = DatabaseHandler.sqlClass.zFktGetDataFromSQL(sqlcommand);

            // This replaces the list object rather than filling the old one, so anything still
            // holding the old reference does not see the new rows.
            listeRechte = ExtensionMethods.ExtensionClass.toListJObject(dt);
        }

        private void CustomButton_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            string name = txtTemplate.Text;

            // Names shorter than 3 characters are ignored without a message.
            if(name.Length < 3)
            {
                return;
            }

            // The duplicate check compares the name exactly, including case, against the existing
            // Table_ID values.
            var found = (cbxTemplate.ItemsSource as List<JObject>).Find(x => ((string)x["Table_ID"]).ToString() == name);

            if(found != null)
            {
                System.Windows.MessageBox.Show("Dieser Name wurde bereits vergeben, bitte geben Sie einen neuen an.", "Name des Templates vergeben");
                return;
            }

            txtTemplate.Text = "";
            // After the insert, the template list is reloaded and all rows are reset. Selecting
            // the new entry by name then raises SelectionChanged, which applies that template's
            // Value to the rows.
            DatabaseHandler.InsertNewGroupTemplate(aufGW, name);
            cbxTemplate.SetItemsWithBinding(DatabaseHandler.GetGroupTemplates(aufGW), "Table_ID", false);
            listeRechte.ForEach(x => x["Active"] = "False");
            tableRights.SetData(listeRechte, true);

            var found2 = (cbxTemplate.ItemsSource as List<JObject>).Find(x => ((string)x["Table_ID"]).ToString() == name);

            cbxTemplate.SelectedItem = found2;
        }

        private void CustomButton_MouseDown_1(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            List<string> boolList = new List<string>();
            var allItems = tableRights.itemsSource;
            JObject cbx = cbxTemplate.SelectedItem as JObject;
            // Collects the ID_Group of every row whose Active is "True", taken from the table's
            // current items.
            var found = allItems.FindAll(x => ((string)x["Active"]).ToString() == "True");
            foreach (JObject item in found)
            {
                boolList.Add(((string)item["ID_Group"]).ToString());
            }
            // Nothing is saved when no row is active or no template is selected. The success
            // message appears only when UpdateGroupTemplate returns true.
            if (boolList.Count > 0 && cbx != null)
            {
                // The IDs are joined as, for example, "3,7,12", the same format that
                // CbxTemplate_SelectionChanged splits.
                string str = string.Join(",", boolList);
                if (DatabaseHandler.UpdateGroupTemplate(aufGW, ((string)cbx["Table_ID"]).ToString(), str)) { System.Windows.MessageBox.Show("Template wurde erfolgreich bearbeitet"); }
            }
        }
    }
}
