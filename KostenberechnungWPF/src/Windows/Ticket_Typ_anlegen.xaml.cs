/*
 * Creates a ticket type with an ordered list of statuses. Statuses are built in listeEle from a
 * text field and a chosen colour, and can be moved up, moved down or removed. On every such change
 * ReloadTable renumbers them using the type abbreviation. Saving checks the inputs, inserts the
 * folder type, web-status category type, category and ticket type, adds a closing "Ungültig"
 * status, and writes every status into the new category.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using KostenberechnungWPF.Controls;
using Newtonsoft.Json.Linq;

namespace KostenberechnungWPF.Windows
{
    public partial class Ticket_Typ_anlegen : Window
    {
        /// <summary>
        /// Values above 0 only prefill the name fields. Saving still inserts new records and does
        /// not read this value.
        /// </summary>
        private int mglTyp = 0;

        private List<Globals.ColumnData> LagerCols = new List<Globals.ColumnData>
        {
            new Globals.ColumnData("Bezeichnung", "Text", DataGridContentStyle.DataContent_DataGrid_Left, 250),
            new Globals.ColumnData("Nummer", "Nr", DataGridContentStyle.DataContent_DataGrid_Left, 60),
            new Globals.ColumnData("Farbe", "Farbe", DataGridContentStyle.DataContent_DataGrid_Left, 60)
        };
        private List<JObject> listeEle = new List<JObject>();

        public Ticket_Typ_anlegen(int edit = 0)
        {
            InitializeComponent();

            tblStatufolgen.SetupData(null, LagerCols, false);

            mglTyp = edit;
            if (mglTyp > 0)
            {
                JObject typInfo = DatabaseHandler.GetTicketTypeInfo(mglTyp);

                typName.Text = typInfo["Typ"].ToString();
                typKz.Text = typInfo["Kuerzel"].ToString();
                // The web-status name is prefilled with the type name as well.
                typStatu.Text = typInfo["Typ"].ToString();
            }
        }

        private void CustomButton_MouseUp(object sender, MouseButtonEventArgs e)
        {
            string statu = statuText.Text.Trim();
            // Status text shorter than 3 characters after trimming is rejected.
            if (statu.Length < 3)
            {
                MessageBox.Show("Die Bezeichnung des Status sollte nicht länger 15 Zeichen aber mindestens 3 Zeichen enthalten");
                return;
            }
            JObject ele = new JObject();
            ele.Add("Text", statu);
            // A temporary number that ReloadTable replaces right after.
            ele.Add("Nr", "01");
            ele.Add("Farbe", colorPicker.FarbeHex.Text);
            listeEle.Add(ele);

            statuText.Text = "";

            ReloadTable();
        }

        private void ReloadTable()
        {
            // The abbreviation is read on every reload, so editing typKz renumbers all statuses at
            // the next change.
            string typKuerzel = typKz.Text.ToUpper().Trim();

            foreach (JObject item in listeEle)
            {
                int index = listeEle.IndexOf(item);
                index += 1;
                // The number is the abbreviation plus the position counted from 1, padded to two
                // digits. With "AB", the first status is "AB01" and the tenth is "AB10".
                item["Nr"] = typKuerzel + (index >= 10 ? index.ToString() : "0" + index);
            }

            tblStatufolgen.SetData(listeEle, true);
        }

        private void tblUp_MouseUp(object sender, MouseButtonEventArgs e)
        {
            var line = tblStatufolgen.GetSelectedRow;
            if (line == null) { return; }
            // Nothing moves when there is a single row or the row is already first.
            if (listeEle.Count == 1) { return; }
            if (listeEle.IndexOf(line) == 0) { return; }

            int index = listeEle.IndexOf(line);
            listeEle.RemoveAt(listeEle.IndexOf(line));
            // After removal, index - 1 is the slot just before the old position, so a row at 2
            // moves to 1.
            listeEle.Insert(index - 1, line);

            ReloadTable();
        }

        private void tblDown_MouseUp(object sender, MouseButtonEventArgs e)
        {
            var line = tblStatufolgen.GetSelectedRow;
            if (line == null) { return; }
            if (listeEle.Count == 1) { return; }
            if (listeEle.IndexOf(line) == listeEle.Count - 1) { return; }

            int index = listeEle.IndexOf(line);
            listeEle.RemoveAt(listeEle.IndexOf(line));
            // A row at index 1 is removed and reinserted at 2, which swaps it with the row that
            // followed it.
            listeEle.Insert(index + 1, line);

            ReloadTable();
        }

        private void tblDel_MouseUp(object sender, MouseButtonEventArgs e)
        {
            var line = tblStatufolgen.GetSelectedRow;
            if (line == null) { return; }

            listeEle.RemoveAt(listeEle.IndexOf(line));
            ReloadTable();
        }

        private void speichern_MouseUp(object sender, MouseButtonEventArgs e)
        {
            string textT = typName.Text.Trim();    //name Ticket-Typ
            string kuerzel = typKz.Text.ToUpper().Trim();   //1 bis 2 zeichen 
            string statuT = typStatu.Text.Trim();  //Webstatu typ
            // The name and web-status name need at least 3 characters, and the abbreviation needs
            // 1 to 2 characters after upper-casing and trimming.
            if (textT.Length < 3 || kuerzel.Length <= 0 || kuerzel.Length > 2 || statuT.Length < 3)
            {
                MessageBox.Show("Ein Name oder Webstatusname benötigt mindestens 3 Zeichen sowie eine Kurzbezeichnung 1 bis 2 Zeichen.");
                return;
            }
            if (listeEle.Count < 1)
            {
                MessageBox.Show("Mindestens ein Status für diesen Typ muss angegeben werden!");
                return;
            }

            // The folder type ID and the category type ID feed the ticket type insert, and the
            // category needs the category type ID. This is why the inserts run in this order.
            int ticketFolderID = DatabaseHandler.InsertNewFolderTyp(textT);
            DatabaseHandler.GetMaxIdInternWebStatuKategTyp();
            int nwsKategTyp = DatabaseHandler.InsertNewWebStatuKategTyp(textT);
            int nwsKateg = DatabaseHandler.InsertNewWebStatuKateg(textT, nwsKategTyp);
            DatabaseHandler.InsertNewTicketTyp(textT, kuerzel, ticketFolderID, nwsKategTyp);
            // Renumbers the statuses with the abbreviation as it was just checked.
            ReloadTable();

            // The closing "Ungültig" status is added after renumbering, so it keeps the number
            // abbreviation + "99".
            JObject ele = new JObject();
            ele.Add("Text", "Ungültig");
            ele.Add("Nr", kuerzel + "99");
            ele.Add("Farbe", "#FF800000");
            listeEle.Add(ele);
            foreach (JObject item in listeEle)
            {
                DatabaseHandler.InsertNewWebStatu(item["Text"].ToString(), nwsKateg, item["Nr"].ToString(), item["Farbe"].ToString());
            }
            Globals.SavedScreen();
            Close();
        }
    }
}
