/*
 * Shows a preview tree of firms, their addresses and their persons read from three imported
 * sheets, and on save inserts the rows that the database does not yet hold. InitFirmTree and
 * InitPersoTree both run Worker_DoWork on a background worker. The worker checks the expected
 * columns, builds one tree node per firm, and fills importFirmen, importAdressen and
 * importPersonen along the way. Worker_RunWorkerCompleted then hands the tree to importDataTree
 * and enables the save button. Saving reads those three lists, so it depends on the worker having
 * run first.
 */
using Newtonsoft.Json.Linq;

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Shapes;

namespace KostenberechnungWPF.Windows
{
    /// <summary>
    /// Interaktionslogik für ImportExcelFirma.xaml
    /// </summary>
    public partial class ImportExcelFirma : Window
    {
        /// <summary>
        /// Holds three sheets in a fixed order: firms, addresses, persons, read as indices 0, 1 and
        /// 2 in Worker_DoWork. The constructor replaces it with its argument.
        /// </summary>
        List<List<JObject>> listeImport = new List<List<JObject>>();

        /// <summary>
        /// Holds the rows that Worker_DoWork finds missing from the database. They are filled only
        /// there, never cleared here, and passed by the save handler to the bulk inserts.
        /// </summary>
        List<JObject> importFirmen = new List<JObject>();
        List<JObject> importAdressen = new List<JObject>();
        List<JObject> importPersonen = new List<JObject>();

        /// <summary>
        /// Set by InitPersoTree so that the save handler inserts only importPersonen.
        /// </summary>
        private bool isPersoOnly = false;

        /// <summary>
        /// Lists the required headers of the persons sheet. Worker_DoWork checks each one against
        /// the first row only.
        /// </summary>
        List<string> checkForPersoColumns = new List<string>()
        {
            "Firma",
            "Name",
            "Vorname",
            "Anrede",
            "Titel",
            "Projektfunktion",
            "Telefon 1",
            "Telefon 2",
            "E-Mail",
            "MailBezeichnung",
            "addLogin",
            "Auftrag",
            "BIM-Gewerk"



        
        };

        /// <summary>
        /// Lists the required headers of the firms sheet, checked the same way against its first
        /// row.
        /// </summary>
        List<string> checkForFirmaColumns = new List<string>()
        {
            "Firma",
            "Firmenname",
            "FirmaKuerzel",
            "LieferantenNr",
            "Kategorie",
            "Auftrag",
            "BIM-Gewerk",
            "VergabeEinheiten",
            "GlobaleSuche",
            "KKS",
            "DCC",
            "Chaos",
            "DashBoard",
            "VE",
            "Protokoll",
            "Analyse",
            "AllianzBasis",
            "2Faktor",
            "Nachrichten",
            "Toolbox",
            "ProjektBeteiligte",
            "Anwesende"

        };

        /// <summary>
        /// Lists the required headers of the address sheet, checked the same way against its first
        /// row.
        /// </summary>
        List<string> checkForFirmaAdressColumns = new List<string>()
        {
            "Firma",
            "Hauptsitz (X)",
            "Zweigstellenname",
            "Strasse",
            "Postfach",
            "Postleitzahl",
            "Ort",
            "Land",
            "Telefon",
            "Telefax",
            "E-Mail",
            "Internet"
        };

        /// <summary>
        /// Keeps the sheet list as given and leaves saving disabled until a tree has been built.
        /// </summary>
        public ImportExcelFirma(List<List<JObject>> list)
        {
            InitializeComponent();
            listeImport = list;
            LoadingScreen.Visibility = Visibility.Visible;
            savebt.IsEnabled = false;
        }

        /// <summary>
        /// Builds the tree for every firm. No worker argument is passed, so the firm filter in
        /// Worker_DoWork is skipped.
        /// </summary>
        public void InitFirmTree()
        {
            var worker = new System.ComponentModel.BackgroundWorker();
            worker.DoWork += Worker_DoWork;
            worker.RunWorkerCompleted += Worker_RunWorkerCompleted;
            worker.RunWorkerAsync();

   

          
        }

        /// <summary>
        /// Builds the tree for the firm named firma (its "Firma" text in the sheets) only, and
        /// saving then inserts only its new persons.
        /// </summary>
        public void InitPersoTree(string firma)
        {

            isPersoOnly = true;
            savebt.SetEnabled = false;
            var worker = new System.ComponentModel.BackgroundWorker();
            worker.DoWork += Worker_DoWork;
            worker.RunWorkerCompleted += Worker_RunWorkerCompleted;
            worker.RunWorkerAsync(firma);
        }

        /// <summary>
        /// Runs on the UI thread. A thrown error or a null result, as after the worker's early
        /// return, closes the window. Otherwise the tree is shown and saving becomes possible.
        /// </summary>
        private void Worker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null || e.Result == null)
            {
                if (e.Error != null)
                {
                    MessageBox.Show(e.Error.Message, "Excel Fehler");
                }
                LoadingScreen.Visibility= Visibility.Collapsed;
                this.Close();
                return;
            }
            var myTreeData = e.Result as List<Controls.CustomTreeView.TreePart>;
            this.importDataTree.SetupTreeView(myTreeData, false);
            this.savebt.IsEnabled = true;
            LoadingScreen.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Runs on a background thread, so the UI text is set only through Dispatcher.Invoke at the
        /// end.
        /// </summary>
        private void Worker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
          
            // With any number of sheets other than three, the method returns without a result, and
            // the completed handler then closes the window.
            if (listeImport.Count != 3)
            {
                MessageBox.Show("Die Excel enthält keine 3 Tabellen bzw. Arbeitsmappen welche ausgelesen werden würden.", "Excel Fehler");
                return;
            }


            var firmen = listeImport[0];
            var Adresse = listeImport[1];
            var Perso = listeImport[2];

            var treePartRaus = new List<Controls.CustomTreeView.TreePart>();
            string msg = "";


            // Missing columns are only collected into msg and the import continues. An empty sheet
            // reports every column of its list as missing.
            foreach (var testFirma in checkForFirmaColumns)
            {
                if (firmen.Count == 0 || !firmen[0].ContainsKey(testFirma))
                {
                    msg += "Firmen Spalte '" + testFirma + "' nicht gefunden!" + Environment.NewLine;
                }
            }

            foreach (var testAdresse in checkForFirmaAdressColumns)
            {
                if (Adresse.Count == 0 || !Adresse[0].ContainsKey(testAdresse))
                {
                    msg += "Adressen Spalte '" + testAdresse + "' nicht gefunden!" + Environment.NewLine;
                }
            }

            foreach (var testPerso in checkForPersoColumns)
            {
                if (Perso.Count == 0 || !Perso[0].ContainsKey(testPerso))
                {
                    msg += "Personen Spalte '" + testPerso + "' nicht gefunden!" + Environment.NewLine;
                }
            }

            foreach (var firma in firmen)
            {
                // InitPersoTree passes its firm's name; InitFirmTree passes none and gets every firm.
                if (e.Argument != null && (firma["Firma"]?.ToString() ?? "") != e.Argument.ToString()) { continue; }
                // A firm is matched to its addresses and persons only by exact equality of the
                // "Firma" text, with a missing value read as an empty string.
                Controls.CustomTreeView.TreePart firm = new Controls.CustomTreeView.TreePart();
                firm.Name = firma["Firma"]?.ToString() ?? "";
                firm.useColorRects = true;
                firm.statCol = "#FF58B30F";

                // A firm with no database match keeps the new colour and is queued for insert. A
                // known firm gets the existing colour and is not queued.
                if (DatabaseHandler.GetFirmaFromName(firm.Name).Count == 0)
                {
                    importFirmen.Add(firma);
                }
                else
                {
                    firm.statCol = "#FFB6D3E4";
                }

                // Adds one child per column of the firm row, labelled "column: value".
                foreach (var column in firma.Children().ToList())
                {

                    Controls.CustomTreeView.TreePart columnPart = new Controls.CustomTreeView.TreePart();
                    columnPart.Name = column.Path + ": " + firma[column.Path];
                    firm.Childs.Add(columnPart);


                }

                Controls.CustomTreeView.TreePart adressen = new Controls.CustomTreeView.TreePart();
                adressen.useColorRects = true;
                adressen.Name = "Adressen";
                // If no address row exists for the firm, the firm and address nodes take the error
                // colour, overriding the firm colour set above, and msg records the name.
                if (Adresse.FindAll(x => (x["Firma"]?.ToString() ?? "") == firm.Name).Count == 0)
                {
                    firm.statCol = "#FFE22406";
                    adressen.statCol = "#FFE22406";
                    msg += "Für die Firma '" + firm.Name + "' wurde keine Adresse gefunden! Eventuell Schreibweise falsch?" + Environment.NewLine;
                }
                // Each address is looked up by firm name and street, and new rows are queued. The
                // node colour follows the last row processed, so a new row followed by a known one
                // ends with the known colour.
                foreach (var adressRow in Adresse.FindAll(x => (x["Firma"]?.ToString() ?? "") == firm.Name))
                {

                    if (DatabaseHandler.GetAdresseFromName(firm.Name, adressRow["Strasse"]?.ToString() ?? "").Count == 0)
                    {
                        // The firm node's stat1 gets this value whenever at least one of its
                        // addresses or persons is new.
                        firm.stat1 = 1991000001;
                        adressen.statCol = "#FF58B30F";
                        importAdressen.Add(adressRow);
                    }
                    else
                    {
                        adressen.statCol = "#FFB6D3E4";
                    }

                    
                    foreach (var column in adressRow.Children().ToList())
                    {
                        Controls.CustomTreeView.TreePart columnPart = new Controls.CustomTreeView.TreePart();


               



                        // Path escapes names containing spaces or brackets, e.g. "['Hauptsitz
                        // (X)']". Stripping the quotes and brackets gives "Hauptsitz (X)", the key
                        // used on adressRow.
                        var columnName = column.Path.Replace("'", "").Replace("[", "").Replace("]", "");


                        // The label includes the value only when the token has string values.
                        // Otherwise it is built from the parent token's text with an empty value.
                        if (column.HasValues == true && column.Values<string>().ToList().Count > 0)
                        {
                        

                            columnPart.Name = columnName + ": " + adressRow[columnName];
                        }
                        else
                        {
                            columnPart.Name = column.Parent + ": ";
                        }





                        adressen.Childs.Add(columnPart);
                    }
                }

                firm.Childs.Add(adressen);

                Controls.CustomTreeView.TreePart personen = new Controls.CustomTreeView.TreePart();
                personen.Name = "Personen";
                personen.useColorRects= true;
                // Persons follow the same rule as addresses. They match by exact "Firma" text, and
                // finding none turns the firm and persons nodes to the error colour.
                if (Perso.FindAll(x => (x["Firma"]?.ToString() ?? "") == firm.Name).Count == 0)
                {
                    firm.statCol = "#FFE22406";
                    personen.statCol = "#FFE22406";
                    msg += "Für die Firma '" + firm.Name + "' wurden keine Personen gefunden! Eventuell Schreibweise falsch?" + Environment.NewLine;
                }
                foreach (var personRow in Perso.FindAll(x => (x["Firma"]?.ToString() ?? "") == firm.Name))
                {
                    // A person counts as new when the database has no entry for this firm, first
                    // name and last name together.
                    if (DatabaseHandler.GetPersoFromName(firm.Name, personRow["Vorname"]?.ToString() ?? "", personRow["Name"]?.ToString() ?? "").Count == 0  )
                    {
                        firm.stat1 = 1991000001;
                        personen.statCol = "#FF58B30F";
                        importPersonen.Add(personRow);
                    }
                    else
                    {
                        personen.statCol = "#FFB6D3E4";
                    }

                    foreach (var column in personRow.Children().ToList())
                    {
                        Controls.CustomTreeView.TreePart columnPart = new Controls.CustomTreeView.TreePart();

                        // Unescapes the path the same way as for address columns.
                        var columnName = column.Path.Replace("'", "").Replace("[", "").Replace("]", "");


                        if (column.HasValues == true  && column.Values<string>().ToList().Count > 0)
                        {
                            
                            columnPart.Name = columnName + ": " + personRow[columnName];
                        }
                        else
                        {
                            columnPart.Name = column.Parent + ": ";
                        }




                        personen.Childs.Add(columnPart);
                    }
                }

                firm.Childs.Add(personen);

               
                treePartRaus.Add(firm);
            }

            // The counts shown are the full row counts of each sheet, not only the rows of a
            // filtered firm.
            this.Dispatcher.Invoke(() => 
            { 
              infoImport.Text = msg.Length == 0 ?
                    "Keine Probleme " + Environment.NewLine + Environment.NewLine + "Anzahl Firmen: " + firmen.Count.ToString() + Environment.NewLine + 
                    "Anzahl Adressen: " + Adresse.Count.ToString() + Environment.NewLine+ "Anzahl Personen: " + Perso.Count.ToString() + Environment.NewLine  + "Wurden in der Excel erkannt.": 
                    "Es wurden Probleme entdeckt, bitte prüfen Sie die Excel selbst auf Richtigkeit." + Environment.NewLine +  Environment.NewLine + msg;
     });
            // Set even when the list is empty, so the completed handler shows an empty tree
            // instead of closing.
            e.Result = treePartRaus;

        }


        /// <summary>
        /// Acts as the save handler. The button is enabled only after the worker finishes, so the
        /// queued lists are complete. The window closes after the message whichever branch ran.
        /// </summary>
        private void CustomButton_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (isPersoOnly)
            {
                InsertPersoOnly();
            }
            else
            {
                InsertAllInfo();
            }
            MessageBox.Show("Abgeschlossen");
            this.Close();
        }

        /// <summary>
        /// Firms and addresses queued by the worker are not inserted on this path.
        /// </summary>
        private  void InsertPersoOnly()
        {
            DatabaseHandler.InsertFirmaPersoBulk(importPersonen);


        }

        /// <summary>
        /// Inserts firms first, then addresses, then persons.
        /// </summary>
        private void InsertAllInfo() 
        {
            var F = DatabaseHandler.InsertFirmaBulk(importFirmen);
            var A = DatabaseHandler.InsertFirmaAdressBulk(importAdressen);
            var P = DatabaseHandler.InsertFirmaPersoBulk(importPersonen);



        }
    }
}
