/*
 * Provides the administration page for a folder tree that is stored in the database. Showing the
 * page loads the tree for the chosen management entry and builds checkbox lists for rights groups
 * and Kenzi entries. Ticking or unticking a box writes or deletes the link row for the selected
 * node at once. Picking a local directory, by button or by drag and drop, scans it on a background
 * worker into allDirs, strukturOrdner and selectedPath. The import button then reads those fields
 * to create matching tree folders and, if chosen, upload their files. Two more actions copy rights
 * and Kenzi from an Excel sheet, or from a node down to all its descendants.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ExcelDataReader;
using ExtensionMethods;
using KostenberechnungWPF.Controls;
using KostenberechnungWPF.Windows;
using Microsoft.Win32;
using Newtonsoft.Json.Linq;
using static KostenberechnungWPF.Controls.CustomCombobox;

namespace KostenberechnungWPF.Sites
{
    /// <summary>
    /// Interaktionslogik für AdminFolderSite.xaml
    /// </summary>
    public partial class AdminFolderSite : UserControl
    {
        /// <summary>
        /// All loading happens in the visibility handler, so the lists and the tree are rebuilt
        /// every time the page is shown rather than once at construction.
        /// </summary>
        public AdminFolderSite()
        {
            InitializeComponent();
            IsVisibleChanged += AdminFolderSite_IsVisibleChanged;
        }

        /// <summary>
        /// Holds every subdirectory path found below the chosen import folder, in depth-first
        /// pre-order. It is filled on a background thread by CutPaths and read by the import worker
        /// and by the status label.
        /// </summary>
        List<string> allDirs = new List<string>();
        /// <summary>
        /// Holds the last path segment of the chosen import folder. It stays empty until a folder
        /// has been scanned, and while it is empty the import button returns without doing
        /// anything.
        /// </summary>
        string strukturOrdner = "";
        string selectedPath = "";
        /// <summary>
        /// Holds the Name of the selected cbxMeta item. It is set just before the import worker
        /// starts and passed to every file upload.
        /// </summary>
        string kenzi = "";
        /// <summary>
        /// Guards the tree click subscription so that showing the page repeatedly attaches
        /// TreeStruktur_OnTreeClicked only once.
        /// </summary>
        bool Init = false;
        private void AdminFolderSite_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // The handler queries the database, so it is skipped inside the designer.
            if(DesignerProperties.GetIsInDesignMode(this))
            {
                return;
            }
            // NewValue is a boxed bool, so comparing its string form with "True" runs the loading
            // only when the page becomes visible; hiding does nothing.
            if (e.NewValue.ToString() == "True")
            {
                // Clears the selection so that a node left over from an earlier visit cannot
                // receive checkbox writes or imports.
                treeStruktur.CurrentSelect = null;

                // The IntID of each entry is later passed to GetFolderStruktur as the management
                // key when SetupTree builds the tree.
                List<ComboBoxItemClass> comboI = new List<ComboBoxItemClass>();
                comboI.Add(new ComboBoxItemClass("Planmanagement", "Planmanagement", 260001001));
                comboI.Add(new ComboBoxItemClass("Komponentenmanagement", "Komponentenmanagement", 260001002));

                cbxManage.SetItemsWithBinding(comboI,"Name");

                List<ComboBoxItemClass> comboIKenzi = new List<ComboBoxItemClass>();
                // Only Kenzi rows whose ID starts with "PK-" are offered as metadata types. The
                // Name of the chosen entry later becomes the kenzi passed to uploads.
                var alKenzi = ExtensionClass.toListJObject(DatabaseHandler.sqlClass.zFktGetDataFromSQL($@"SELECT * from tblKenZi
                    where ID_KenZi like 'PK-%'"));
                foreach(var kenzi in alKenzi)
                {
                    ComboBoxItemClass combo = new ComboBoxItemClass(kenzi["ID_KenZi"].ToString(), kenzi["Bezeichnung"].ToString(),-1);
                    comboIKenzi.Add(combo);
                }

                cbxMeta.SetItemsWithBinding(comboIKenzi, "Text");

                // Rebuilds both checkbox lists from the database on every show, so newly added
                // groups or Kenzi entries appear.
                SetupListCombo();

                // Selects the Planmanagement entry by the string form of its IntID.
                cbxManage.SetSelectedItem(260001001.ToString());
                
                if (!Init)
                {
                    treeStruktur.OnTreeClicked += TreeStruktur_OnTreeClicked;
                    Init = true;
                }

                // Both lists are cleared because no tree node is selected at this point.
                cbxKenzi.ResetAll();
                cbxRechte.ResetAll();
            }
            
        }

        /// <summary>
        /// Shows the assignments of a clicked folder. It clears both lists, ticks every right and
        /// Kenzi linked to the node's Foldr_ID, moves the ticked boxes to the top and refreshes the
        /// counters.
        /// </summary>
        private void TreeStruktur_OnTreeClicked(object sender, CustomTreeView.ClickedTreePart e)
        {
            cbxKenzi.ResetAll();
            cbxRechte.ResetAll();

            // A node without an ID leaves both lists cleared.
            if (e.SelectedTree.ID.IsEmptyOrNull()) return;

            // Both lookups use the Foldr_ID column of the database row stored in the node's obj,
            // not the tree ID.
            var foldrRechte = DatabaseHandler.GetFolderRechte(e.SelectedTree.obj["Foldr_ID"].ToString());
            var foldrKenzi = DatabaseHandler.GetFolderKennzi(e.SelectedTree.obj["Foldr_ID"].ToString());


            foreach (var recht in foldrRechte)
            {
                // Every group returned here is expected among the checkboxes built in
                // SetupListCombo, matched through the Tag. If none matches, Find yields null and
                // setting IsChecked throws.
                cbxRechte.ListItems.Find(x => x.Tag.ToString() == recht["ID_Group"].ToString()).IsChecked = true;
            }

            // OrderByDescending on a bool puts true before false and keeps the original order
            // inside each group. For example, boxes [a, b✓, c, d✓] become [b✓, d✓, a, c].
            cbxRechte.ListItems = cbxRechte.ListItems.OrderByDescending(x => x.IsChecked).ToList();

            foreach (var kenzi in foldrKenzi)
            {
                cbxKenzi.ListItems.Find(x => x.Tag.ToString() == kenzi["ID_KenZi"].ToString()).IsChecked = true;
            }

            cbxKenzi.ListItems = cbxKenzi.ListItems.OrderByDescending(x => x.IsChecked).ToList();
            // The counters are refreshed explicitly because IsChecked was set directly on the
            // items above.
            cbxKenzi.CountSelected();
            cbxRechte.CountSelected();


        }

        /// <summary>
        /// Builds the two checkbox lists from all Kenzi rows and all rights rows. Each box keeps
        /// the row's ID in Tag, which the click handlers use both to tick boxes from the database
        /// and to write link rows.
        /// </summary>
        private void SetupListCombo()
        {
            List<CustomCheckbox> list = new List<CustomCheckbox>();

            var allKenzi = DatabaseHandler.GetAllKennzi();
            foreach (var kenzi in allKenzi)
            {
                CustomCheckbox check = new CustomCheckbox();
                // The visible text joins ID and Bezeichnung as "ID - Bezeichnung", while Tag holds
                // only the ID so that it can be compared with ID_KenZi values.
                check.Text = kenzi["ID_KenZi"].ToString()+" - "+ kenzi["Bezeichnung"].ToString();
                check.Tag = kenzi["ID_KenZi"].ToString();
                check.IsChecked = false;
                check.UseBackColorGreen = true;
                list.Add(check);
            }

            cbxKenzi.ListItems = list;
            cbxKenzi.InitBox(435,420,250);
            // Removing the handler before adding it keeps a single subscription, because
            // SetupListCombo runs on every show.
            cbxKenzi.OnListBoxSelected -= CbxKenzi_OnListBoxSelected;
            cbxKenzi.OnListBoxSelected += CbxKenzi_OnListBoxSelected;
            cbxKenzi.ResetAll();

            List<CustomCheckbox> listRechte = new List<CustomCheckbox>();

            var allRechte = DatabaseHandler.GetAllRechte();
            foreach (var recht in allRechte)
            {
                CustomCheckbox check = new CustomCheckbox();
                // The text combines Gruppe and Beschreibung, while Tag keeps ID_Group, which is
                // the value stored in tblFoldrGroup.
                check.Text = recht["Gruppe"].ToString() + " - " + recht["Beschreibung"].ToString();
                check.Tag = recht["ID_Group"].ToString();
                check.IsChecked = false;
                check.UseBackColorGreen = true;
                listRechte.Add(check);
            }

            cbxRechte.ListItems = listRechte;
            cbxRechte.InitBox(435, 420, 250);
            cbxRechte.OnListBoxSelected -= CbxRechte_OnListBoxSelected;
            cbxRechte.OnListBoxSelected += CbxRechte_OnListBoxSelected;
            cbxRechte.ResetAll();
        }

        /// <summary>
        /// Writes a rights change at once. A tick inserts a tblFoldrGroup row for the selected
        /// folder and an untick deletes it, so the checkbox state must mirror the table as loaded
        /// by TreeStruktur_OnTreeClicked.
        /// </summary>
        private void CbxRechte_OnListBoxSelected(object sender, CustomListBox.Selection e)
        {
            var check = e.Changed;
            if(treeStruktur.CurrentSelect == null)
            {
                // With no folder selected there is nothing to link, so the tick is reverted and
                // nothing is written.
                check.IsChecked = false;
                return;
            }
            var folderID = treeStruktur.CurrentSelect.obj["Foldr_ID"].ToString();

            // A node whose row has an empty Foldr_ID returns here without reverting the tick and
            // without writing.
            if (folderID.IsEmptyOrNull())
            {
                return;
            }

            string gruppe_id = check.Tag.ToString();

            var query = "";
            if (check.IsChecked)
            {
                query = $@"INSERT INTO tblFoldrGroup (Foldr_ID,Group_ID) VALUES ('{folderID}','{gruppe_id}'); ";
            }
            else
            {
                query = $@"Delete from tblFoldrGroup WHERE Foldr_ID = {folderID} AND Group_ID = '{gruppe_id}';";
            }

            DatabaseHandler.sqlClass.zFktSetData(query);
        }

        /// <summary>
        /// Works like the rights handler, but against tblFoldrKenZi with the Kenzi ID taken from
        /// the checkbox Tag.
        /// </summary>
        private void CbxKenzi_OnListBoxSelected(object sender, CustomListBox.Selection e)
        {
            var check = e.Changed;
            if (treeStruktur.CurrentSelect == null)
            {
                check.IsChecked = false;
                return;
            }
            var folderID = treeStruktur.CurrentSelect.obj["Foldr_ID"].ToString();

            if (folderID.IsEmptyOrNull())
            {
                return;
            }

            string kenzi_id = check.Tag.ToString();

            var query = "";
            if (check.IsChecked)
            {
                query = $@"INSERT INTO tblFoldrKenZi (Foldr_ID,KenZi_ID) VALUES ('{folderID}','{kenzi_id}'); ";
            }
            else
            {
                query = $@"Delete from tblFoldrKenZi WHERE Foldr_ID = {folderID} AND KenZi_ID = '{kenzi_id}';";
            }

            DatabaseHandler.sqlClass.zFktSetData(query);
        }
        /// <summary>
        /// Each change of the management entry rebuilds the whole tree for that entry.
        /// </summary>
        private void CbxManage_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SetupTree();   
        }

        /// <summary>
        /// Turns the flat folder rows into a TreePart hierarchy. The first row is the root, named
        /// from NaKat. Every other row hangs under the node whose ID_Navig equals its Navig_ID, or
        /// directly under the root when Navig_ID is empty. dir gathers the backslash-joined names,
        /// so root "Plan" with folder "A" gives "Plan\A", and a child "B" of A gives "Plan\A\B".
        /// </summary>
        private void SetupTree()
        {
            // Without a selected management entry there is nothing to load.
            if (cbxManage.SelectedIndex == -1) return;
            var item = cbxManage.SelectedItem as KostenberechnungWPF.Controls.CustomCombobox.ComboBoxItemClass;
            // Rows are loaded for the current order's AufGw_ID and the entry's IntID. At least one
            // row is required, because row 0 is read as the root.
            var folderstruktur = DatabaseHandler.GetFolderStruktur(Globals.auftragSettings.AufGw_ID.ToString(), item.IntID.ToString());

            List<CustomTreeView.TreePart> parts = new List<CustomTreeView.TreePart>();

            var root = new CustomTreeView.TreePart { Name = folderstruktur[0]["NaKat"].ToString(),dir = folderstruktur[0]["NaKat"].ToString(), ID = folderstruktur[0]["ID_Navig"].ToString(),obj = folderstruktur[0] };
            parts.Add(root);
            // The root row is taken out so that the loop below handles only folders.
            folderstruktur.RemoveAt(0);
            foreach (var folder in folderstruktur)
            {
                var treepart = new CustomTreeView.TreePart() { Name = folder["Foldr_Name"].ToString(), ID = folder["ID_Navig"].ToString(), obj = folder };
                var navigID = folder["Navig_ID"].ToString();
                treepart.Referenz = navigID;

                // SeekParent only finds parents that are already in the tree, so the rows must
                // come parent before child. A row whose parent has not been added yet is attached
                // nowhere.
                if (!navigID.IsEmptyOrNull())
                {
                    SeekParent(parts, treepart);
                }
                else
                {
                    treepart.dir = root.Name + "\\" + treepart.Name;
                    root.Childs.Add(treepart);
                }
            }

            treeStruktur.SetupTreeView(parts);

            // Hides the loading screen after the tree view has been filled.
            Globals.LoadingScreen(false, 0, 0);
        }

        /// <summary>
        /// Searches depth first for the node whose ID equals mypart.Referenz, attaches mypart to it
        /// and derives its dir from the parent's dir. The returned bool reports only a match in the
        /// list passed at this level, and SetupTree does not use it.
        /// </summary>
        private bool SeekParent(List<CustomTreeView.TreePart> parts,CustomTreeView.TreePart mypart)
        {
            foreach (var part in parts)
            {
                
                if(part.ID == mypart.Referenz)
                {
                    mypart.dir = part.dir + "\\" + mypart.Name;
                    part.Childs.Add(mypart);
                    return true;
                }
                else if(part.Childs.Count > 0)
                {
                    SeekParent(part.Childs, mypart);
                }
                
            }

            return false;
        }
        /// <summary>
        /// Checks that a target node and a metadata type are chosen, then asks for a directory. A
        /// cancelled dialog leaves folder as "", which SetupFolder treats as a request to refresh
        /// the label only.
        /// </summary>
        private void CustomButton_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if(treeStruktur.CurrentSelect == null)
            {
                MessageBox.Show("Bitte wählen Sie erst im Baum Links, welcher Ordner der Übergeordnete werden soll.","Treeview");
                return;
            }

            if(cbxMeta.SelectedIndex == -1)
            {
                MessageBox.Show("Bitte wählen Sie einen Metadatentyp aus.", "Metadaten");
                return;
            }
            string folder = "";
            using (var fbd = new System.Windows.Forms.FolderBrowserDialog())
            {
                fbd.Description = "Wählen Sie eine Struktur";
                fbd.ShowNewFolderButton = false;
                System.Windows.Forms.DialogResult result = fbd.ShowDialog();

                if (result == System.Windows.Forms.DialogResult.OK)
                {
                    folder = fbd.SelectedPath;
                }
            }

            SetupFolder(folder);
        }

        /// <summary>
        /// Repeats the checks because drag and drop calls this method without going through the
        /// button. It then clears strukturOrdner and allDirs and scans setFolder in the background.
        /// </summary>
        private void SetupFolder(string setFolder)
        {
            if (treeStruktur.CurrentSelect == null)
            {
                MessageBox.Show("Bitte wählen Sie erst im Baum Links, welcher Ordner der Übergeordnete werden soll.", "Treeview");
                return;
            }

            if (cbxMeta.SelectedIndex == -1)
            {
                MessageBox.Show("Bitte wählen Sie einen Metadatentyp aus.", "Metadaten");
                return;
            }

            // Walks upward from the selected node and prepends each parent's name, so ordner holds
            // a backslash path down to the selection, such as "Root\A\B". The loop stops when
            // GetParent returns null or when the parent's Referenz is empty.
            string ordner = treeStruktur.CurrentSelect.Name;
            strukturOrdner = "";
            allDirs.Clear();

            var part = treeStruktur.CurrentSelect;
            CustomTreeView.TreePart parent;

            do
            {
                parent = part.GetParent(treeStruktur.ListTreeParts);
                if (parent == null)
                {
                    break;
                }
                ordner = parent.Name + "\\" + ordner;
                part = parent;
            } while (parent.Referenz.Length != 0);


            // An empty folder only refreshes the label with the cleared state, which shows "" and
            // 0 subfolders.
            if (setFolder != "")
            {
                Globals.LoadingScreen(true, 0, 0);
                // Scanning runs off the UI thread; the label is updated in Work_RunWorkerCompleted
                // once allDirs is complete.
                BackgroundWorker wrokerImport = new BackgroundWorker();
                wrokerImport.DoWork += Work_DoWork;
                wrokerImport.RunWorkerCompleted += Work_RunWorkerCompleted;
                wrokerImport.RunWorkerAsync(setFolder);
            }
            else
            {
                dirName.Text = strukturOrdner + " - Subordner: " + allDirs.Count.ToString();
            }
        }
        /// <summary>
        /// Shows the scanned folder name and the number of subdirectories, then hides the loading
        /// screen that SetupFolder opened.
        /// </summary>
        private void Work_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            dirName.Text = strukturOrdner + " - Subordner: " + allDirs.Count.ToString();

            Globals.LoadingScreen(false, 0, 0);
        }
        /// <summary>
        /// Stores the last path segment as strukturOrdner, so "C:\Daten\Projekt" gives "Projekt". A
        /// path ending in a backslash gives an empty segment, and the import button then does
        /// nothing.
        /// </summary>
        private void Work_DoWork(object sender, DoWorkEventArgs e)
        {
            var folder = e.Argument.ToString();
            var split = folder.Split('\\');
            var astructOrdner = split[split.Length - 1];

            strukturOrdner = astructOrdner;
            selectedPath = folder;
            CutPaths(folder);
        }

        /// <summary>
        /// Fills allDirs depth first in pre-order. For Projekt containing A (with A1) and B, the
        /// result is [Projekt\A, Projekt\A\A1, Projekt\B], which puts every parent before its
        /// children, as the import loop needs.
        /// </summary>
        private void CutPaths(string path)
        {
            allDirs.Clear();

            string[] dirs = Directory.GetDirectories(path);
            foreach (string dir in dirs)
            {
                allDirs.Add(dir);
                GetSubDirs(allDirs, path, dir);
            }
        }

        /// <summary>
        /// Appends each subdirectory of current and then recurses into it before moving to the next
        /// sibling, which keeps the pre-order.
        /// </summary>
        private void GetSubDirs(List<string> allDirs, string mainFolder, string current)
        {
            string[] dirs = Directory.GetDirectories(current);
            foreach (string dir in dirs)
            {
                allDirs.Add(dir);
                GetSubDirs(allDirs, mainFolder, dir);
            }
        }


        /// <summary>
        /// Starts the folder and file import into the selected node after the checks and a
        /// confirmation. When the names match, only the contents are imported; when they differ, a
        /// new child folder named strukturOrdner is created first.
        /// </summary>
        private void CustomButton_MouseDown_1(object sender, MouseButtonEventArgs e)
        {
            kenzi = "";
            if (treeStruktur.CurrentSelect == null)
            {
                MessageBox.Show("Bitte wählen Sie erst im Baum Links, welcher Ordner der Übergeordnete werden soll.", "Treeview");
                return;
            }

            if (cbxMeta.SelectedIndex == -1)
            {
                MessageBox.Show("Bitte wählen Sie einen Metadatentyp aus.", "Metadaten");
                return;
            }

            // Returns silently when no folder has been scanned yet.
            if (strukturOrdner.Length < 1)
            {
                return;
            }

            if (treeStruktur.CurrentSelect.Name == strukturOrdner)
            {
                if (MessageBox.Show("Der gewählte zu importierende Ordner entspricht vom Namen her, demselben des Strukturordners. Er wird also nicht erstellt. Lediglich die Unterordner und eventuelle Dateien werden importiert.\n\r Soll fortgesetzt werden?", "Import", MessageBoxButton.YesNo) != MessageBoxResult.Yes)
                {
                    return;
                }
            }
            else
            {
                MessageBoxTimer msg = new MessageBoxTimer("Import", "Der Ordner den Sie importieren möchten, besitzt einen anderen Namen als der gewählte Strukturname. Dieser Ordner wird als 'Unterordner' in der Struktur ('"+treeStruktur.CurrentSelect.Name +"') erstellt und erst danach alle Unterordner dort hinein import. Möchten Sie forsetzen?", "Warning", "Ja", "Abbrechen", 5);
                msg.ShowDialog();
                // A false Result from the timed box cancels the import.
                if (msg.Result == false)
                {
                    return;
                }
            }

            // Stores the chosen metadata type for ImportFilesFromFolder, which runs on the worker
            // thread.
            kenzi = (cbxMeta.SelectedItem as KostenberechnungWPF.Controls.CustomCombobox.ComboBoxItemClass).Name;
            Globals.LoadingScreen(true, 0, 0);
            BackgroundWorker work = new BackgroundWorker();
            work.DoWork += Worker_DoWork1;
            work.RunWorkerCompleted += Worker_RunWorkerCompleted1;
            // The file import option is passed as the string "True" or "False" and compared again
            // in Worker_DoWork1.
            work.RunWorkerAsync(chxFileImport.IsChecked ? "True" : "False");



        }

        /// <summary>
        /// Reads the two counters from the worker's result array (index 0 is folders, index 1 is
        /// files), reloads the tree and reports the counts.
        /// </summary>
        private void Worker_RunWorkerCompleted1(object sender, RunWorkerCompletedEventArgs e)
        {
            var result = e.Result as object[];
            int folderCount = int.Parse(result[0].ToString());
            int fileCount = int.Parse(result[1].ToString());


            treeStruktur.ReloadTree();
            string msg = $@"Es wurden {folderCount} Ordner importiert.";
            if (chxFileImport.IsChecked)
            {
                msg += Environment.NewLine + $"{fileCount} wurden zusätzlich importiert.";
            }

            msg += Environment.NewLine + $"Das Protokoll liegt nun bereit";

            MessageBox.Show(msg, "Import abgeschlossen");

            Globals.LoadingScreen(false, 0, 0);
        }

        private void WriteToImportProtokoll(string msg,List<string> ls)
        {
            // Prefixes each protocol line with the time, so a line reads like "14:05:09 ->
            // Erstelle Protokoll".
            string timenow = DateTime.Now.ToString("HH:mm:ss") + " -> ";
            
            ls.Add(timenow + msg);
        }

        /// <summary>
        /// Imports the scanned structure below the selected node. The file name contains the start
        /// day, month, year, hour and minute, dash-separated, and because the path is relative it
        /// is written to the current working directory. The protocol is collected in memory and
        /// written at the end.
        /// </summary>
        private void Worker_DoWork1(object sender, DoWorkEventArgs e)
        {
            string protokollName = "Import - ";
            var protokollStartTime = DateTime.Now;
            string fileName = protokollName + protokollStartTime.ToString("dd-MM-yyyy-HH-mm") + ".txt";
            List<string> protokoll = new List<string>();
            WriteToImportProtokoll("Erstelle Protokoll",protokoll);

            bool check = (e.Argument.ToString() == "True");
            int newOrdnerCount = 0;
            int importFiles = 0;
            var part = treeStruktur.CurrentSelect;
            var currentTreePart = treeStruktur.CurrentSelect;
            var rootID = part.ID;
            var foldrID = (part.obj["Foldr_ID"]).ToString();
            // If the import folder's name differs from the selected node, a new folder named
            // strukturOrdner is inserted one level below it, using the node's Foldr_ID and ID. The
            // new node then becomes the target part for the rest of the import.
            if (strukturOrdner != part.Name)
            {
                CustomTreeView.TreePart newMainFolder = new CustomTreeView.TreePart();
                     int newMainID = DatabaseHandler.InsertNewFolder(newMainFolder, strukturOrdner, null,"1","1",(int.Parse((part.obj["Level"]).ToString())+1).ToString(),foldrID,rootID);
                newMainID.ToString();
                WriteToImportProtokoll("Erstelle StrukturOrdner in '" + part.Name + "' | " + strukturOrdner,protokoll);

                part.Childs.Add(newMainFolder);
                part = newMainFolder;
            }
            
            var maxFiles = 0;
            string prefix = "";

            // The prefix is everything before the strukturOrdner segment in the first subdirectory
            // path. For "C:\Daten\Projekt\A" with strukturOrdner "Projekt", IndexOf gives 2 and
            // the prefix becomes "C:\Daten\". IndexOf takes the first segment with that name.
            if (allDirs.Count > 0)
            {
                var dirPart = allDirs[0].Split('\\');

                var dirIndex = dirPart.ToList().IndexOf(strukturOrdner);
                for (var i = 0; i < dirIndex; i++)
                {
                    prefix += dirPart[i] + "\\";
                }

                // maxFiles counts the files directly in the import folder plus those in every
                // subdirectory. It serves as the total for the progress display.
                var files = Directory.GetFiles(prefix + strukturOrdner).Length;

                maxFiles += files;

                foreach (var folder in allDirs)
                {
                    maxFiles += Directory.GetFiles(folder).Length;
                }

                // Files lying directly in the import folder are imported into part before any
                // subfolder is created.
                if (check)
                {
                    int addImportFiles = ImportFilesFromFolder(selectedPath, strukturOrdner, part, 1, allDirs.Count, maxFiles, importFiles,protokoll);
                    importFiles += addImportFiles;
                }

                e.Result = new object[] { newOrdnerCount, importFiles };
            }
            else
            {
                var files = Directory.GetFiles(selectedPath).Length;

                maxFiles += files;

                foreach (var folder in allDirs)
                {
                    maxFiles += Directory.GetFiles(folder).Length;
                }
                if (check)
                {
                    int addImportFiles = ImportFilesFromFolder(selectedPath, strukturOrdner, part, 1, allDirs.Count, maxFiles, importFiles,protokoll);
                   importFiles += addImportFiles;
                }
                e.Result = new object[] { newOrdnerCount, importFiles };

                try
                {
                    File.WriteAllText(fileName, string.Join(Environment.NewLine, protokoll));
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Protokoll konnte nicht erstellt werden!","Import Protokoll");
                    Console.WriteLine(ex.Message);
                }

                return;
            }

            // Because allDirs is in pre-order, each parent folder exists in the tree before its
            // children. For dir "C:\Daten\Projekt\A\A1" with prefix "C:\Daten\", folder is "A1",
            // parentFolder is "A" and note becomes "Projekt\A", the parent's path relative to the
            // prefix.
            foreach (var dir in allDirs)
            {
                var folder = dir.Split('\\')[dir.Split('\\').Length - 1];
                var parentFolder = dir.Split('\\')[dir.Split('\\').Length - 2];
                string note = dir.Replace(prefix, "").Replace("\\" + folder, "");

                Globals.LoadingScreen(true, allDirs.IndexOf(dir) + 1, allDirs.Count, "Erstelle Ordner '" + folder + "' im Überordner '" + parentFolder+"' ", importFiles, maxFiles);

     
                // Only when the current target's name differs from the needed parent is the parent
                // looked up again under the originally selected node, using its name and relative
                // path. The IDs are then taken from the found node's row.
                if(part.Name!= parentFolder)
                {
                    part = GetParentFolder(currentTreePart, parentFolder, note);
                    rootID = (part.obj["ID_Navig"]).ToString();
                    foldrID = (part.obj["Foldr_ID"]).ToString();
                }

                // A folder is created only if part has no child of that name, so existing tree
                // folders are reused. newOrdnerCount counts every insert attempt, whatever
                // InsertNewFolder returns.
                if (part.Childs.Find(x=> x.Name == folder) == null)
                {
                    CustomTreeView.TreePart newFolder = new CustomTreeView.TreePart() { dir = dir};
                    // The new folder gets the next position among its siblings (child count + 1)
                    // and the parent's Level + 1.
                    if (DatabaseHandler.InsertNewFolder(newFolder, folder, null, "1", (part.Childs.Count + 1).ToString(), (int.Parse((part.obj["Level"]).ToString()) + 1).ToString(), foldrID, rootID) > 0)
                    {
                        part.Childs.Add(newFolder);
                    }
                    newOrdnerCount++;
                }

                if (check)
                {
                    // Uploads the files of dir into the child named folder under part, which is
                    // the folder just found or created.
                    int addImportFiles = ImportFilesFromFolder(dir, folder, part, allDirs.IndexOf(dir) + 1, allDirs.Count, maxFiles, importFiles, protokoll);
                   
                        importFiles += addImportFiles;
                }
            }
            Globals.LoadingScreen(false, 0, 0);

            try
            {
                File.WriteAllText(fileName,string.Join(Environment.NewLine, protokoll));
            }
            catch (Exception ex)
            {
                MessageBox.Show("Protokoll konnte nicht erstellt werden!", "Import Protokoll");
                Console.WriteLine(ex.Message);
            }

            e.Result = new object[] { newOrdnerCount, importFiles };
        }

        /// <summary>
        /// Uploads the files of directory n into the child of parent named folder, or into parent
        /// itself when the names match; with neither it returns 0. A first pass builds SQL IN lists
        /// of base names and MD5 sums. The second pass links an existing document with the same MD5
        /// to this folder, or uploads the file, and counts every upload attempt. Exceptions are
        /// written to the console and the count reached so far is returned.
        /// </summary>
        public int ImportFilesFromFolder(string n,string folder, CustomTreeView.TreePart parent, int foldrC, int folderMax, int maxfiles, int currentFiles,List<string> importMsg)
        {
            int importedFiles = 0;

            var rootPart = parent.Childs.Find(x => x.Name == folder);

            if(rootPart == null && parent.Name != folder)
            {
                return importedFiles;
            }

            try
            {
                if(parent.Name == folder)
                {
                    rootPart = parent;
                }

                string sqlMD5 = "";
                string allFiles = "";
                string allMD5 = "";
                List<string> allMD5s = new List<string>();
                var files = Directory.GetFiles(n).ToList();

                // An empty directory imports nothing.
                if (files.Count == 0) return importedFiles;

                foreach (var file in files)
                {
                    FileInfo finfo = new FileInfo(file);
                    // A file that vanished between listing and reading ends the whole folder with
                    // the count so far, which is 0 during this first pass.
                    if (!File.Exists(finfo.FullName)) return importedFiles;
                    Globals.LoadingScreen(true, foldrC, folderMax, "Prüfe MD5 der Daten... '" + folder + "' ", currentFiles, maxfiles);
                    var ext = finfo.Extension.Replace(".", "");
                    // Builds the quoted base-name list with apostrophes doubled, so "Plan 'A'.pdf"
                    // contributes "'Plan ''A'''".
                    allFiles += "'"+finfo.Name.Replace("."+ext,"").Replace("'","''") +"',";
                    var md5 = Globals.zFktGetMD5(finfo.FullName);
                    allMD5s.Add(md5);
                    allMD5 += "'" + md5 + "',";
                }

                if (allFiles.Length < 1) return importedFiles;

                // Removes the trailing comma left by the loop.
                allFiles = allFiles.Remove(allFiles.Length - 1, 1);
                allMD5 = allMD5.Remove(allMD5.Length - 1, 1);

                foreach (var file in files)
                {
                    Globals.LoadingScreen(true, foldrC, folderMax, "Prüfe Dateien in Ordner '" + folder+"'", currentFiles, maxfiles);
                    // Matches existing documents of the current order by any base name or any MD5
                    // of this folder, leaving out entries whose KenZi_ID is 'PD-D-00'.
                    sqlMD5 = $@"SELECT ID_DvCon,Dateiname,Md5,tblDcTyp.Typ,Zusatztext,Revision from tblDvDok 
                             join tblDvCon on ID_DvCon = DvCon_ID
                             join tblDcTyp on ID_DcTyp = DcTyp_ID
                            WHERE (Dateiname in({allFiles}) OR md5 in({allMD5}) ) AND tblDvDok.AufGw_ID = '{Globals.auftragSettings.AufGw_ID}' and tblDvCon.KenZi_ID != 'PD-D-00' ";

                    var dbMD5Result = DatabaseHandler.sqlClass.zFktGetDataFromSQL(sqlMD5).toListJObject();

                    JObject fileObj = new JObject
                    {
                        { "File", file },
                        { "Up", true }
                    };

                    FileInfo finfo = new FileInfo(file);
                    // The base name and the upper-case extension are compared with the database,
                    // so "Plan.pdf" gives "Plan" and "PDF".
                    var filename = finfo.Name.Replace("."+finfo.Extension.Replace(".", ""), "");
                    fileObj.Add("Filename", filename);

                    string extn = finfo.Extension.Replace(".", "").ToUpper();
                    fileObj.Add("Ext", finfo.Extension.Replace(".", "").ToUpper());

                    if (!File.Exists(finfo.FullName))
                    {
                        WriteToImportProtokoll("ERROR $$$ Datei konnte Physisch nicht gefunden werden: " + filename, importMsg);
                        continue;
                    }

                    var md5 = Globals.zFktGetMD5(finfo.FullName);
                    // An identical MD5 means the content already exists, so the file is not
                    // uploaded again.
                    var existsMd5 = dbMD5Result.Find(x => x["Md5"].ToString() == md5);
                    if (existsMd5 != null)
                    {
                        var foldrID = (rootPart.obj["Foldr_ID"]).ToString();
                        var dvConID = existsMd5["ID_DvCon"].ToString();

                        // The IF NOT EXISTS guard keeps the link table from getting a second row
                        // when the same document is met again in this folder.
                        var query = $@"
                                            IF NOT EXISTS(SELECT DvCon_ID FROM tblDvConFoldr
                                                           WHERE DvCon_ID ='{dvConID}' AND Foldr_ID = '{foldrID}')                                                     
                                               BEGIN
                                                  INSERT INTO tblDvConFoldr (DvCon_ID,Foldr_ID) VALUES ('{dvConID}','{foldrID}')
                                               END 
                                                ";
                        WriteToImportProtokoll("ERROR $$$ Datei bereits vorhanden | MD5 '" + md5 + "' | Name '" + filename + "' | Ordner " + folder, importMsg);

                        DatabaseHandler.sqlClass.zFktSetData(query);
                        continue;
                    }
                    else
                    {
                        // A match on name and type adds only the MD5. A match on name alone also
                        // passes the existing DvCon_ID and Zusatztext to the upload, and no match
                        // uploads the file as new.
                        var existsName = dbMD5Result.Find(x => x["Dateiname"].ToString() == filename && x["Typ"].ToString() == extn);
                        if(existsName != null)
                        {
                            fileObj.Add("Md5", md5);
                        }
                        else
                        {
                            existsName = dbMD5Result.Find(x => x["Dateiname"].ToString() == filename);

                            fileObj.Add("Md5", md5);
                            if (existsName != null)
                            {
                                fileObj.Add("DvCon_ID", existsName["ID_DvCon"].ToString());
                                fileObj.Add("Zusatztext", existsName["Zusatztext"].ToString());
                            }
                          
                        }

                        // The counter rises before the upload, so failed uploads are counted as
                        // well; only a non-empty upload result writes a success line to the
                        // protocol.
                        importedFiles++;
                        if (!Globals.UploadExternFileWithPlanNr(fileObj, fileObj["File"].ToString(), Globals.auftragSettings.AufGw_ID.ToString(), rootPart.obj["Foldr_ID"].ToString(), true, "00",kenzi).IsEmptyOrNull())
                        {
                            WriteToImportProtokoll("Datei upload erfolgreich -> "+ finfo.Name, importMsg);
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                Console.WriteLine(ex);
            }
         

            return importedFiles;
        }

        /// <summary>
        /// Searches depth first below ursprung for a node with the given name whose dir contains
        /// parentDir, returning the first hit or null. The substring test works for tree paths such
        /// as "Root\Projekt\A" and also for the file system paths that imported nodes carry, such
        /// as "C:\Daten\Projekt\A".
        /// </summary>
        private CustomTreeView.TreePart GetParentFolder(CustomTreeView.TreePart ursprung, string parentFolderName,string parentDir)
        {
            CustomTreeView.TreePart found = null;

            if (ursprung.Name == parentFolderName && ursprung.dir.Contains(parentDir))
            {
                return ursprung;
            }
            else
            {
                foreach(var child in ursprung.Childs)
                {
                    if(child.Name == parentFolderName && child.dir.Contains(parentDir))
                    {
                        return child;
                    }
                    var par = GetParentFolder(child, parentFolderName, parentDir);
                    if (par != null)
                    {
                        return par;
                    }


                }
               
            }
            return found;
        }
        /// <summary>
        /// Opens the Excel picker for the rights and Kenzi import. Only .xls files are offered, and
        /// the work starts from the FileOk handler.
        /// </summary>
        private void CustomButton_MouseDown_2(object sender, MouseButtonEventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.FileOk += Dialog_FileOk;
            dialog.Filter = "Excel (*.xls)|*.xls";
            dialog.DefaultExt = ".xls";
            dialog.ShowDialog();
        }

        /// <summary>
        /// Runs the Excel import on a worker with the chosen path. A path that no longer exists is
        /// ignored.
        /// </summary>
        private void Dialog_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
        {
            string filename = ((OpenFileDialog)sender).FileName;
            if (!File.Exists(filename)) return;
            Globals.LoadingScreen(true, 0, 0);
            BackgroundWorker work = new BackgroundWorker();
            work.DoWork += workerImportRechteKennzi;
            work.RunWorkerCompleted += EndImportKennzi;
            work.Disposed += Worker_Disposed;
            work.RunWorkerAsync(filename);
        }

        private void Worker_Disposed(object sender, EventArgs e)
        {
            Globals.LoadingScreen(false, 0, 0);
        }

        /// <summary>
        /// A null result means the worker stopped early, after its own message, so only the loading
        /// screen is hidden. With more than five errors only the first five are listed.
        /// </summary>
        private void EndImportKennzi(object sender, RunWorkerCompletedEventArgs e)
        {
            var errorMsg = e.Result as List<string>;

            if (errorMsg == null)
            {
                Globals.LoadingScreen(false, 0, 0);
                return;
            }

            if(errorMsg.Count > 0)
            {
                if(errorMsg.Count > 5)
                {
                    string msg = string.Join("\n\r", errorMsg.GetRange(0, 5));
                    MessageBox.Show("Es wurden mehr als 5 Fehler gefunden: \n\r "+msg +"\n\rBitte prüfen Sie das Dokument sowie den Auftrag ob diese zusammen passen.", "Fehler enthalten bei Import");
                }
                else
                {
                    string msg = string.Join("\n\r", errorMsg);
                    MessageBox.Show("Folgende Fehler wurden gefunden: \n\r" + msg, "Fehler enthalten bei Import");
                }
            }
            else
            {
                MessageBox.Show("Fehlerfrei importiert", "Import");
            }
            

            Globals.LoadingScreen(false, 0, 0);
        }

        /// <summary>
        /// Reads a one-sheet Excel file with a header row. The values of the columns whose names
        /// contain "Level_" are joined into a tree path and matched to a node, and every row has
        /// KenZi and Rechte lists separated by '|'. If more than five paths are not found, nothing
        /// is written. Otherwise the missing links are inserted for each matched folder and all its
        /// ancestors.
        /// </summary>
        private void workerImportRechteKennzi(object sender, DoWorkEventArgs e)
        {
            List<string> ErrorMsg = new List<string>();

            try
            {
                var file = e.Argument.ToString();
                var catalog = ImportExcel(file, 1);

                var list = new List<JObject>();
                // Exactly one sheet is required; any other count shows a message and returns
                // without a result.
                if (catalog.Count == 1)
                {
                    list = catalog[0];
                }
                else
                {
                    MessageBox.Show("Es existiert mehr als eine Mappe in dieser Excel, dies ist noch nicht vorgesehen.", "Fehler lesen Excel");
                    Globals.LoadingScreen(false, 0, 0);
                    return;
                }

                var values = new List<JObject>();

                foreach (JObject item in list)
                {
                    List<JToken> lis = new List<JToken>();
                    item.Children().ToList().ForEach(x =>
                   {
                       // For a JProperty, Path is the column name, so "Level_1", "Level_2" and so
                       // on are gathered in the sheet's column order.
                       if (x.Path.Contains("Level_"))
                       {
                           lis.Add(x);
                       }
                   });
                    string fullpath = "";
                    // Empty level cells are skipped, so Level_1 "Plan", Level_2 "A", Level_3 ""
                    // gives "Plan\A" after the trailing backslash is removed.
                    foreach (var dir in lis)
                    {
                        if (dir.First != null && dir.First.Value<string>() != "")
                        {
                            fullpath += dir.First.Value<string>() + "\\";
                        }
                    }

                    // Rows with no level values are skipped without an error.
                    if (fullpath.Length == 0) continue;
                    fullpath = fullpath.Remove(fullpath.Length - 1, 1);

                    // The path must equal a node's dir exactly, starting with the root name,
                    // because SeekChildByName compares whole strings.
                    var treepart = SeekChildByName(treeStruktur.ListTreeParts[0], fullpath);

                    if (treepart == null)
                    {
                        ErrorMsg.Add("\"" + fullpath + "\" ist in der Struktur nicht enthalten.");
                        continue;
                    }

                    JObject obj = new JObject();
                    obj.Add("Part", treepart.ID);
                    obj.Add("Kennzi", item["KenZi"]);
                    obj.Add("Rechte", item["Rechte"]);

                    values.Add(obj);
                }

                // Up to five errors still allow the import, and they are reported afterwards; more
                // than five return them without writing anything.
                if (ErrorMsg.Count > 5)
                {
                    Globals.LoadingScreen(false, 0, 0);
                    e.Result = ErrorMsg;
                    return;
                }

                foreach (var value in values)
                {
                    var index = values.IndexOf(value);

                    Globals.LoadingScreen(true, index + 1, values.Count, "Importiere Änderungen...", 0, 0);

                    var idNavig = value["Part"].ToString();

                    if (idNavig.IsEmptyOrNull())
                    {
                        continue;
                    }

                    // The chosen folder's ancestors receive the same rights and Kenzi entries as
                    // the folder itself.
                    var folders = GetRecursiveFolderParentsFromNavig(idNavig);

                    var kenzi = value["Kennzi"].ToString();
                    var rechte = value["Rechte"].ToString();

                    foreach (var folder in folders)
                    {
                        var rights = GetRightsFromCapped(folder["ID_Foldr"].ToString(), rechte);
                        var kenzis = GetKennziFromCapped(folder["ID_Foldr"].ToString(), kenzi);

                        string query = "";
                        foreach (var right in rights)
                        {
                            // A null ID_FldGr means the left join found no link for this folder,
                            // so only missing group links are inserted.
                            if (right["ID_FldGr"] == null)
                            {
                                query += $@"INSERT INTO tblFoldrGroup (Foldr_ID,Group_ID) VALUES ('{folder["ID_Foldr"].ToString()}','{right["ID_Group"].ToString()}'); ";
                            }
                        }

                        foreach (var kenz in kenzis)
                        {
                            // A null Foldr_ID means the left join found no link for this Kenzi
                            // entry, so only missing links are inserted.
                            if (kenz["Foldr_ID"] == null)
                            {
                                query += $@"INSERT INTO tblFoldrKenZi (Foldr_ID,KenZi_ID) VALUES ('{folder["ID_Foldr"].ToString()}','{kenz["ID_KenZi"].ToString()}'); ";
                            }
                        }

                        // All inserts for one folder are sent as a single batch, and folders
                        // needing no change send nothing.
                        if (query.Length > 0)
                        {
                            DatabaseHandler.sqlClass.zFktSetData(query);
                        }
                    }
                }

            }
            catch (Exception ex4)
            {
                // On an exception the message is shown and e.Result stays null, so EndImportKennzi
                // only hides the loading screen.
                Globals.LoadingScreen(false, 0, 0);
                MessageBox.Show(ex4.Message, "Fehler import");
                return;
            }



            e.Result = ErrorMsg;

        }


        /// <summary>
        /// Splits the '|' list, quotes each ID with apostrophes doubled and left-joins the folder's
        /// links, so "X|Y" becomes "'X','Y'". A null Foldr_ID in a result row marks an ID not yet
        /// linked. An empty input gives the list "''".
        /// </summary>
        private List<JObject> GetKennziFromCapped(string foldrID, string kennzis)
        {
            var ids = kennzis.Split('|');
            string sqlIDs = "";

            foreach (var id in ids)
            {
                sqlIDs += "'" + id.Replace("'", "''") + "',";
            }

            sqlIDs = sqlIDs.Remove(sqlIDs.Length - 1, 1);

            string query = $@"SELECT ID_KenZi, tblFoldrKenZi.Foldr_ID from tblKenZi
             left join tblFoldrKenZi on ID_KenZi = tblFoldrKenZi.KenZi_ID and tblFoldrKenZi.Foldr_ID = {foldrID}
            where  tblKenZi.ID_KenZi in ({sqlIDs})";

            var result = ExtensionClass.toListJObject(DatabaseHandler.sqlClass.zFktGetDataFromSQL(query));

            return result;
        }

        /// <summary>
        /// Works like GetKennziFromCapped but matches groups by their Gruppe name within the
        /// current AufGw_ID. A null ID_FldGr in a result row marks a group not yet linked.
        /// </summary>
        public List<JObject> GetRightsFromCapped(string foldrID, string rightsCapped)
        {
            var rights = rightsCapped.Split('|');
            string sqlIDs = "";

            foreach (var right in rights)
            {
                sqlIDs += "'" + right.Replace("'", "''") + "',";
            }

            sqlIDs = sqlIDs.Remove(sqlIDs.Length - 1, 1);

            string query = $@"SELECT ID_Group, ID_FldGr from tblgroup
              left join tblFoldrGroup on ID_Group = tblFoldrGroup.Group_ID and tblFoldrGroup.Foldr_ID = {foldrID}
            where AufGw_ID = {Globals.auftragSettings.AufGw_ID}
            and tblGroup.Gruppe in ({sqlIDs})";

            var result = ExtensionClass.toListJObject(DatabaseHandler.sqlClass.zFktGetDataFromSQL(query));

            return result;
        }

        /// <summary>
        /// Finds the folder of the given navigation entry and then follows Foldr_ID_parent upward
        /// with a recursive CTE. It returns that folder and every ancestor, sorted by Level, so a
        /// folder C under B under A yields A, B, C when the levels rise toward C.
        /// </summary>
        public List<JObject> GetRecursiveFolderParentsFromNavig(string idNavig)
        {

            string query = @"DECLARE @FoldrID Int
                SET @FoldrID = (SELECT Foldr_ID FROM tblWebNavig WHERE ID_Navig = '" + idNavig + @"');

                WITH recurse(ID_Foldr, Foldr_ID_parent,Name,Level,Referent) AS (
                  SELECT ID_Foldr,
                         Foldr_ID_parent,
                         Name,
                         tblFoldr.Level,
		                @FoldrID Referent	
                  FROM   tblFoldr
                  WHERE ID_Foldr= @FoldrID 
                  UNION all
                  SELECT cur.ID_Foldr,
                         cur.Foldr_ID_parent,
                         cur.Name,
                         cur.Level,
		                @FoldrID Referent	
                  FROM   tblFoldr cur, recurse
                  WHERE  cur.ID_Foldr = recurse.Foldr_ID_parent 
                )
                SELECT *
                FROM   recurse
                order by level ";


            return ExtensionClass.toListJObject(DatabaseHandler.sqlClass.zFktGetDataFromSQL(query));
        }

        /// <summary>
        /// Depth-first search for the node whose dir equals the given path exactly. It returns null
        /// when no node matches.
        /// </summary>
        private CustomTreeView.TreePart SeekChildByName(CustomTreeView.TreePart part, string dir)
        {
            if (part.dir == dir)
            {
                return part;
            }

            foreach (CustomTreeView.TreePart child in part.Childs)
            {
                var get = SeekChildByName(child, dir);

                if (get != null)
                {
                    return get;
                }

            }

            return null;
        }
        /// <summary>
        /// Reads every sheet into a list of row objects. Row startIndexRow - 1 supplies the
        /// property names and the rows after it the values, so with the default 1, row 0 is the
        /// header. A duplicate header name makes Add throw, and the row is then kept with the
        /// columns read so far.
        /// </summary>
        private List<List<JObject>> ImportExcel(string sFile, int startIndexRow = 1)
        {
            List<List<JObject>> tableList = new List<List<JObject>>();
            List<JObject> tableRows = new List<JObject>();

            using (var stream = File.Open(sFile, FileMode.Open, FileAccess.Read))
            {
                using (var reader = ExcelDataReader.ExcelReaderFactory.CreateReader(stream))
                {
                    var result = reader.AsDataSet();
                    int startIndex = startIndexRow;

                    int count1 = 0;
                    int maxCount = 0;

                    foreach (System.Data.DataTable table in result.Tables)
                    {
                        // The progress total counts all rows of all sheets, header rows included.
                        maxCount += table.Rows.Count;
                    }
                    
                    foreach (System.Data.DataTable table in result.Tables)
                    {
                        List<string> rows = new List<string>();

                        foreach (System.Data.DataColumn column in table.Columns)
                        {
                            rows.Add(table.Rows[startIndexRow - 1][column].ToString());
                        }

                        tableRows = new List<JObject>();
                        for (startIndex = startIndexRow; startIndex <= table.Rows.Count - 1; startIndex++)
                        {
                            count1++;
                            Globals.LoadingScreen(true, count1, maxCount,"Lade Excel...", 0, 0);
                            var dataRow = table.Rows[startIndex];
                            JObject existCols = new JObject();

                            if (dataRow == null) continue;
                            try
                            {
                                foreach (System.Data.DataColumn column in table.Columns)
                                {
                                    var columnIndex = column.Ordinal;
                                    existCols.Add(rows[columnIndex], table.Rows[startIndex][column].ToString());
                                }
                            }
                            catch(Exception ex6)
                            {
                                Console.WriteLine(ex6.Message);
                            }

                            tableRows.Add(existCols);
                        }

                        tableList.Add(tableRows);
                    }
                }

            }


            return tableList;
        }

        /// <summary>
        /// Accepts a single dropped directory and passes it to SetupFolder, which checks the
        /// selected node and the metadata type itself. Several items or a single file only show a
        /// message.
        /// </summary>
        private void Grid_Drop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                droppedFiles.Clear();

                string[] filenames = (string[])e.Data.GetData(DataFormats.FileDrop);
                if(filenames.Length > 1)
                {
                    MessageBox.Show("Bitte legen Sie nur einen Ordner ab, Dateien oder Mehrere Ordner können nicht berücksichtigt werden", "Drag - Drop");
                    return;
                }

                {
                    if (Directory.Exists(filenames[0])){
                    SetupFolder(filenames[0]);
                        return;
                    }
                    
                    MessageBox.Show("Bitte Legen Sie hier nur Ordner ab, Dateien werden nicht berücksichtigt!", "Drag - Drop");
                }
            }
        }

        /// <summary>
        /// Shows the copy cursor only for file-system drops, which are the only kind Grid_Drop
        /// handles.
        /// </summary>
        private void Grid_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                e.Effects = DragDropEffects.Copy;
            }
            else
            {
                e.Effects = DragDropEffects.None;
            }
        }

        public ObservableCollection<string> droppedFiles = new ObservableCollection<string>();

        /// <summary>
        /// Passes the selected node to a worker that copies its rights and Kenzi links down through
        /// all its descendants.
        /// </summary>
        private void CustomButton_MouseDown_3(object sender, MouseButtonEventArgs e)
        {
            if (treeStruktur.CurrentSelect == null)
            {
                MessageBox.Show("Bitte wählen Sie erst im Baum Links, welcher Ordner der Hauptordner werden soll.", "Treeview");
                return;
            }
            Globals.LoadingScreen(true, 0, 0);
            BackgroundWorker work = new BackgroundWorker();
            var val = treeStruktur.CurrentSelect;
            work.DoWork += RechtePrüfenWorker;
            work.RunWorkerCompleted += Work_RunWorkerCompleted1;
            work.RunWorkerAsync(val);
        }

        private void Work_RunWorkerCompleted1(object sender, RunWorkerCompletedEventArgs e)
        {
            Globals.LoadingScreen(false, 0, 0);
            MessageBox.Show("Abgeschlossen");
        }

        /// <summary>
        /// Starts the recursive copy for each direct child of the node passed in.
        /// </summary>
        private void RechtePrüfenWorker(object sender, DoWorkEventArgs e)
        {
            var tree = e.Argument as CustomTreeView.TreePart;

            foreach(var child in tree.Childs)
            {
                ProofRights(tree, child);
            }
         
        }

        /// <summary>
        /// Inserts into current every rights and Kenzi link of parent that current lacks, then
        /// recurses into current's children. The parent's links are read from the database after
        /// its own batch has run, so additions reach the whole subtree level by level. Existing
        /// links below are kept and never removed.
        /// </summary>
        private void ProofRights(CustomTreeView.TreePart parent,CustomTreeView.TreePart current)
        {
            var foldrID = (parent.obj["Foldr_ID"]).ToString();

            var rechteMaster = DatabaseHandler.GetFolderRechte(foldrID);
            string query = "";
            foreach (var rechte in rechteMaster)
            {
                query += $@"BEGIN
                               IF NOT EXISTS(SELECT * FROM tblFoldrGroup
                                               WHERE Foldr_ID = '{current.obj["Foldr_ID"]}'
                                               AND Group_ID = '{rechte["ID_Group"]}'
                                               )
                               BEGIN
                                  INSERT INTO [tblFoldrGroup] (Foldr_ID,Group_ID) VALUES('{current.obj["Foldr_ID"]}','{rechte["ID_Group"].ToString()}')
                               END
                            END; "+ Environment.NewLine;
            }

            var kenziMaster = DatabaseHandler.GetFolderKennzi(foldrID);
            foreach (var kenzi in kenziMaster)
            {
                query += $@"BEGIN
                               IF NOT EXISTS(SELECT * FROM tblFoldrKenZi
                                               WHERE Foldr_ID = '{current.obj["Foldr_ID"]}'
                                               AND KenZi_ID = '{kenzi["ID_KenZi"]}'
                                               )
                               BEGIN
                                  INSERT INTO [tblFoldrKenZi] (Foldr_ID,KenZi_ID) VALUES('{current.obj["Foldr_ID"]}','{kenzi["ID_KenZi"].ToString()}')
                               END
                            END; " + Environment.NewLine;
            }

            DatabaseHandler.sqlClass.zFktSetData(query);

            foreach (var child in current.Childs)
            {
                ProofRights(current, child);
            }
        }

    }
}
