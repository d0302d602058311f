/*
 * Dialog that collects ticket filter criteria for the current auftragSettings.AufGw_ID and hands
 * them back in SelectedFilter. The constructor loads the combo boxes and builds a location tree of
 * Gebäude, Bauabschnitt, Etage and Raum nodes from flat rows. Choosing a ticket type reloads the
 * status and category lists that depend on it. btnÜbernehmen_MouseUp turns the current selections
 * into a FilterClass of IDs, and a caller that sets SelectedFilter beforehand can call
 * SetupLastFilter to restore an earlier choice.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using static KostenberechnungWPF.Globals;
using Newtonsoft.Json.Linq;
using KostenberechnungWPF.Controls;
using static KostenberechnungWPF.Controls.CustomCombobox;
using static KostenberechnungWPF.Controls.CustomTreeView;
using ExtensionMethods;
using System.Windows.Input;

namespace KostenberechnungWPF.Windows
{
    public partial class TicketFilter : Window
    {
        /// <summary>
        /// Null until the caller assigns one or btnÜbernehmen_MouseUp runs; the cancel button
        /// leaves it unchanged.
        /// </summary>
        public FilterClass SelectedFilter { get; set; }

        /// <summary>
        /// Restores only the combo selections from SelectedFilter, not the tree selection, and does
        /// nothing when SelectedFilter is null.
        /// </summary>
        public void SetupLastFilter()
        {
            if (SelectedFilter == null)
                return;

            cbxTicketTyp.SetSelectedItem(SelectedFilter.Typ.ToString(), false);

            // The type must be set and the handler run before status and category are selected,
            // because the handler reloads and clears those two lists; nulls are passed since the
            // handler uses neither argument.
            cbxTicketTyp_OnSelectionChanged(null, null);

            cbxTicketGewerk.SetSelectedItem(SelectedFilter.Gewerk, false);
            cbxTicketVergabe.SetSelectedItem(SelectedFilter.Vergabe, false);
            cbxTicketPrio.SetSelectedItem(SelectedFilter.Prio, false);

            cbxTicketStatus.SetSelectedItem(SelectedFilter.Status, false);
            cbxTicketKateg.SetSelectedItem(SelectedFilter.Kategorie, false);
        }

        public TicketFilter()
        {
            InitializeComponent();

            // Status and category depend on a specific ticket type and stay disabled until one is
            // chosen.
            cbxTicketStatus.IsEnabled = false;
            cbxTicketKateg.IsEnabled = false;

            List<JObject> typen = DatabaseHandler.GetTicketTypenFromAufgw(auftragSettings.AufGw_ID.ToString());
            // Synthetic first entry with ID_MglTy 0; choosing it disables status and category and
            // yields Typ 0 in the filter.
            JObject allTickets = new JObject();
            allTickets.Add("Typ", "Alle Tickets");
            allTickets.Add("ID_MglTy", 0);
            typen.Insert(0, allTickets);
            cbxTicketTyp.SetItemsWithBinding(typen, "Typ");

            List<JObject> gewerke = DatabaseHandler.GetGewerkeNachAufgw(auftragSettings.AufGw_ID.ToString());
            cbxTicketGewerk.SetItemsWithBinding(gewerke, "Gewerk", true);

            List<JObject> vergabe = DatabaseHandler.GetVergabeAufgw(auftragSettings.AufGw_ID.ToString(), true);
            cbxTicketVergabe.SetItemsWithBinding(vergabe, "VergabeName", true);

            List<JObject> prio = DatabaseHandler.GetTicketPrio(auftragSettings.AufGw_ID.ToString());
            cbxTicketPrio.SetItemsWithBinding(prio, "Bez", true);

            cbxTicketTyp.SelectedIndex = 0;

            List<JObject> gebStruktur = DatabaseHandler.GetGebäudeStruktur(auftragSettings.AufGw_ID.ToString());

            List<TreePart> treeParts = new List<TreePart>();
            // Each flat row describes one path from building down to room; rows are walked in
            // Raumcode order and nodes are reused by ID, so shared buildings, sections and floors
            // appear once. Example: two rows with the same ID_Hbaut, ID_HBaAb and ID_HEtag but
            // different ID_HRaum give one chain of three nodes with two room leaves.
            foreach (var item in gebStruktur.OrderBy(x => x["Raumcode"]))
            {
                string gebID = item["ID_Hbaut"].ToString();
                string gebName = item["Gebaeude"].ToString();
                string gebCode = item["GebCode"].ToString();

                string bauabID = item["ID_HBaAb"].ToString();
                string bauabName = item["Bauabschnitt"].ToString();
                string bauabCode = item["BabCode"].ToString();

                string etaID = item["ID_HEtag"].ToString();
                string etaName = item["Etage"].ToString();
                string etaCode = item["EtaCode"].ToString();

                string rauID = item["ID_HRaum"].ToString();
                string rauName = item["Raum"].ToString();
                string rauCode = item["Raumcode"].ToString();

                TreePart gebEnt = treeParts.Find(x => x.ID == gebID);

                if (gebEnt == null)
                {
                    gebEnt = new TreePart();
                    gebEnt.ID = gebID;
                    // Labels take the form "[code] - name", e.g. code "A" and name "Haus" give
                    // "[A] - Haus".
                    gebEnt.Name = "[" + gebCode + "] - " + gebName;
                    treeParts.Add(gebEnt);
                }

                // An empty ID ends the descent for that row, so a building with no section stays a
                // leaf.
                if (bauabID.Length > 0)
                {
                    TreePart abschnitt = gebEnt.Childs.Find(x => x.ID == bauabID);
                    if (abschnitt == null)
                    {
                        abschnitt = new TreePart();
                        abschnitt.ID = bauabID;
                        abschnitt.Name = "[" + bauabCode + "] - " + bauabName;
                        // Referenz holds the parent node's ID.
                        abschnitt.Referenz = gebEnt.ID;
                        gebEnt.Childs.Add(abschnitt);
                    }

                    if (etaID.Length > 0)
                    {
                        TreePart etage = abschnitt.Childs.Find(x => x.ID == etaID);
                        if (etage == null)
                        {
                            etage = new TreePart();
                            etage.ID = etaID;
                            etage.Name = "[" + etaCode + "] - " + etaName;
                            etage.Referenz = abschnitt.ID;
                            abschnitt.Childs.Add(etage);
                            abschnitt.Childs.OrderBy(x => x.Name);
                        }

                        if (rauID.Length > 0)
                        {
                            TreePart raum = etage.Childs.Find(x => x.ID == rauID);
                            if (raum == null)
                            {
                                raum = new TreePart();
                                raum.ID = rauID;
                                raum.Name = "[" + rauCode + "] - " + rauName;
                                raum.Referenz = etage.ID;
                                etage.Childs.Add(raum);
                                etage.Childs.OrderBy(x => x.Name);
                            }
                        }

                    }
                }
            }

            btnÜbernehmen.SetEnabled = true;

            treeViewGeb.SetupTreeView(treeParts, false);
        }

        private void cbxTicketTyp_OnSelectionChanged(object sender, Selection e)
        {
            // The type ID is read before the index check; for index 0 it is the synthetic 0.
            string ID_MglTy = (cbxTicketTyp.SelectedItem as JObject)["ID_MglTy"].ToString();

            // Both branches clear the status and category selections, since old values may not
            // belong to the new type; for the first entry nothing is loaded.
            if (cbxTicketTyp.SelectedIndex == 0)
            {
                cbxTicketStatus.IsEnabled = false;
                cbxTicketStatus.SelectedIndex = -1;
                cbxTicketKateg.IsEnabled = false;
                cbxTicketKateg.SelectedIndex = -1;
                return;
            }
            else
            {
                cbxTicketStatus.IsEnabled = true;
                cbxTicketStatus.SelectedIndex = -1;

                cbxTicketKateg.IsEnabled = true;
                cbxTicketKateg.SelectedIndex = -1;
            }

            // Both lists are fetched for the chosen ID_MglTy, so they are replaced on every switch
            // to a specific type.
            List<JObject> stati = DatabaseHandler.GetTicketStatus(auftragSettings.AufGw_ID.ToString(), ID_MglTy.ToString());
            cbxTicketStatus.SetItemsWithBinding(stati, "MglStatus");

            List<JObject> kat = DatabaseHandler.GetTicketKateg(auftragSettings.AufGw_ID.ToString(), ID_MglTy);
            cbxTicketKateg.SetItemsWithBinding(kat, "Bez", true);
        }

        private void btnÜbernehmen_MouseUp(object sender, MouseButtonEventArgs e)
        {
            TreePart select = treeViewGeb.CurrentSelect;
            // Typ falls back to 0 when no type is selected, the same value as the first entry.
            int typ = cbxTicketTyp.SelectedIndex >= 0 ? (int)(cbxTicketTyp.SelectedItem as JObject)["ID_MglTy"] : 0;

            FilterClass temp = new FilterClass();
            // The node ID's leading digits decide which location field receives the node's int_ID:
            // 111 Geb, 112 Absch, 113 Ebene, 123 Fläche, 114 Nutz, 117 Raum. A node matching none
            // of these leaves all six at 0, as does having no node selected.
            if (select != null)
            {
                if (select.ID.StartsWith("111"))
                    temp.Geb = select.int_ID;

                if (select.ID.StartsWith("112"))
                    temp.Absch = select.int_ID;

                if (select.ID.StartsWith("113"))
                    temp.Ebene = select.int_ID;

                if (select.ID.StartsWith("123"))
                    temp.Fläche = select.int_ID;

                if (select.ID.StartsWith("114"))
                    temp.Nutz = select.int_ID;

                if (select.ID.StartsWith("117"))
                    temp.Raum = select.int_ID;
            }

            temp.Typ = typ;
            // SelectedFilter is assigned before the remaining fields are filled; it refers to the
            // same object, so the caller still sees those values.
            SelectedFilter = temp;

            // Each string criterion holds the selected row's ID as text, or "" when nothing is
            // selected in that box.
            temp.Kategorie = cbxTicketKateg.SelectedIndex >= 0 ? (cbxTicketKateg.SelectedItem as JObject)["ID_MglKa"].ToString() : "";
            temp.Status = cbxTicketStatus.SelectedIndex >= 0 ? (cbxTicketStatus.SelectedItem as JObject)["ID_WeSta"].ToString() : "";

            temp.Prio = cbxTicketPrio.SelectedIndex >= 0 ? (cbxTicketPrio.SelectedItem as JObject)["ID_MglPr"].ToString() : "";
            temp.Gewerk = cbxTicketGewerk.SelectedIndex >= 0 ? (cbxTicketGewerk.SelectedItem as JObject)["ID_BGwrk"].ToString() : "";
            temp.Vergabe = cbxTicketVergabe.SelectedIndex >= 0 ? (cbxTicketVergabe.SelectedItem as JObject)["ID_VerEi"].ToString() : "";

            Close();
        }

        /// <summary>
        /// Closes without touching SelectedFilter, so the caller keeps whatever value it had
        /// before.
        /// </summary>
        private void CustomButton_MouseUp(object sender, MouseButtonEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Filter values produced by the dialog: string fields carry IDs as text or "", int fields
        /// carry IDs or 0 when not set.
        /// </summary>
        public class FilterClass
        {
            public string Kategorie { get; set; }
            public string Status { get; set; }
            public string Prio { get; set; }
            public string Vergabe { get; set; }
            public string Gewerk { get; set; }
            public int Typ { get; set; }

            public int Geb { get; set; }
            public int Absch { get; set; }
            public int Ebene { get; set; }
            public int Raum { get; set; }
            public int Fläche { get; set; }
            public int Nutz { get; set; }
        }
    }
}
