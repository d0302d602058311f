/*
 * Creates a new Base, Level or Position entry in a tree of position rows and stores it through
 * DatabaseHandler. ReloadSetupTree has to run first: it records the ID whose rows are shown and
 * builds the tree from them. The user clicks a node and picks a kind with the radio buttons. The
 * button handler then works out the parent and lets SetNewChild renumber the in-memory tree to get
 * the new entry's number and dir, then stores it. After ImportAusRohLV, SetNewDataToLVPos stores
 * it instead, copying unit, price and TeilleistungsNr from the raw entry and adding an assignment
 * row inside a transaction.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using ExtensionMethods;
using KostenberechnungWPF.Controls;
using KostenberechnungWPF.Sites;
using Newtonsoft.Json.Linq;
using static KostenberechnungWPF.Controls.CustomTreeView;

namespace KostenberechnungWPF.Windows
{
    /// <summary>
    /// Interaktionslogik für LeistungsverzeichnisPosEintrag.xaml
    /// </summary>
    public partial class LeistungsverzeichnisPosEintrag : Window
    {
        /// <summary>
        /// Set by the tree's click event to the node last clicked; the create button refuses to run
        /// while it is null.
        /// </summary>
        public TreePart lastTreeClicked;
        public CustomTreeViewPart lastTreePart;

        /// <summary>
        /// Passed to every create call; empty until ReloadSetupTree runs.
        /// </summary>
        private string lvppoID = "";


        /// <summary>
        /// Raw entry from ImportAusRohLV. When set, the create button stores through
        /// SetNewDataToLVPos instead of the plain insert.
        /// </summary>
        private JObject ausRohLV = null;
        private JObject selectedPart = null;

        public LeistungsverzeichnisPosEintrag()
        {
            InitializeComponent();

            this.tree.OnTreeClicked += Tree_OnTreeClicked;
        }

        private void Tree_OnTreeClicked(object sender, CustomTreeView.ClickedTreePart e)
        {
            this.lastTreeClicked = e.SelectedTree;
        }

        /// <summary>
        /// Shows the import panel, keeps both objects for SetNewDataToLVPos and prefills the two
        /// text boxes, which stay editable before saving.
        /// </summary>
        public void ImportAusRohLV(JObject rohlv, JObject SelectedPart)
        {
            this.rohLVImport.Visibility = Visibility.Visible;
            ausRohLV = rohlv;
            selectedPart = SelectedPart;
            this.besch.Text = ausRohLV["Beschreibung"].ToString();
            this.kurz.Text = ausRohLV["Kurzbezeichnung"].ToString();
        }

        /// <summary>
        /// Unit, unit price and TeilleistungsNr come from the first row returned for the raw
        /// entry's ID_LvRPo; texts, type, number and dir come from the caller.
        /// </summary>
        private void SetNewDataToLVPos(string kurztext, string beschr, string type, string posnr, string dir, string parent)
        {
            var lvData = DatabaseHandler.GetRohLvImportData(ausRohLV["ID_LvRPo"].ToString());
            // Any value whose text is not exactly "True" counts as false.
            bool boolName = (selectedPart["boolName"].ToString() == "True");
            bool boolBez = (selectedPart["boolBez"].ToString() == "True");
            bool boolKurzt = (selectedPart["boolKurzt"].ToString() == "True");
            bool boolRaum = (selectedPart["boolRaum"].ToString() == "True");


            // Entries are not hung under a Text or Position row; such a parent is replaced by its
            // own parent. Example: Position P under Level L as parent makes L the parent.
            if (parent.Length > 0)
            {
                // Quotes in the ID are doubled so the value cannot end the SQL string literal.
                string _sql = $"SELECT Typ,LvPPo_par_ID From tblLstVzPLPos where ID_LvPPo = '{parent.Replace("'", "''")}'";
                var _tab = DatabaseHandler.sqlClass.zFktGetDataFromSQL(_sql);
                string _type = _tab.Rows[0].RowStringByColumnName("Typ");
                if (_type == "Text" || _type == "Position")
                {
                    parent = _tab.Rows[0].RowStringByColumnName("LvPPo_par_ID");
                }
            }
            int erg = DatabaseHandler.CreateNewLVPositionEintrag(kurztext, beschr, type, lvppoID, posnr, dir, lvData.Rows[0].RowStringByColumnName("Einheit"), lvData.Rows[0].RowStringByColumnName("Einheitspreis"), lvData.Rows[0].RowStringByColumnName("TeilleistungsNr"), parent);
            // BeginTransaction needs an open connection, so a closed one is set up again first.
            if (DatabaseHandler.sqlClass.Connection.State == System.Data.ConnectionState.Closed)
            {
                DatabaseHandler.SetupDatabase();
            }
            SqlTransaction sqlTr = DatabaseHandler.sqlClass.Connection.BeginTransaction(); ;
            // erg is the ID returned for the new entry. Each optional field is sent only when its
            // flag is set, and as an empty string otherwise.
            if (!DatabaseHandler.CreateLeistungsverzeichnisZuordnungPosition(sqlTr, erg.ToString(), selectedPart["Codetext"].ToString(),
                (boolName ? selectedPart["Objektname"].ToString() : ""), (boolBez ? selectedPart["Bezeichnung"].ToString() : ""),
                (boolKurzt ? selectedPart["Kurztext"].ToString() : ""), (boolRaum ? selectedPart["Topologie_Raum"].ToString() : "")))
            {
                MessageBox.Show("Die Zuordnungen konnten nicht erstellt werden, bitte prüfen Sie die Eingaben");
                sqlTr.Rollback();
            }
            else
            {
                sqlTr.Commit();
                sqlTr.Dispose();
            }
        }


        /// <summary>
        /// choice is the text of the first ticked radio button in CheckGrid. Every child there must
        /// be a RadioButton or the foreach cast throws, and choice stays empty when none is ticked.
        /// </summary>
        private void CustomIconButton_MouseDown(object sender, MouseButtonEventArgs e)
        {
            string choice = "";
            foreach (RadioButton rb in this.CheckGrid.Children)
            {
                if (rb.IsChecked.Value)
                {
                    choice = rb.Content.ToString();
                    break;
                }
            }
            var kurztext = this.kurz.Text;
            var beschr = this.besch.Text;
            if (lastTreeClicked == null)
            {
                MessageBox.Show("Bitte klicken Sie im Baum auf eine Position oder Level.", "Kein Level gewählt");
                return;
            }
            string onPart = lastTreeClicked.ID;
            if (choice == "Level")
            {
                // A new Level beside a clicked Level goes under that Level's parent. For a clicked
                // Position, findNested returns its parent node, and the new Level goes under that
                // node's parent.
                if (lastTreeClicked.type == "Level")
                    onPart = lastTreeClicked.Referenz;
                if (lastTreeClicked.type == "Position")
                {
                    var _nestedList = this.tree.ListTreeParts;
                    var parentPart = findNested(_nestedList, lastTreeClicked);
                    onPart = parentPart.Referenz;
                }
            }
            // An empty parent tells SetNewChild to place the entry at the root.
            if (choice == "Base")
            { onPart = ""; }
            // A new entry is stored under the parent of a clicked Position, so it is numbered
            // there as well.
            if (lastTreeClicked.type == "Position" && onPart == lastTreeClicked.ID)
                onPart = lastTreeClicked.Referenz;
            // Also attaches the node in the in-memory tree and renumbers its siblings; erg carries
            // the number and dir to be stored.
            TreePart erg = SetNewChild(onPart, choice);

            if (ausRohLV != null)
            {
                SetNewDataToLVPos(kurztext, beschr, choice, erg.posnr, erg.dir, onPart);
            }
            else
            {
                DatabaseHandler.CreateNewLVPositionEintrag(kurztext, beschr, choice, lvppoID, erg.posnr, erg.dir, onPart);
            }
            Close();
        }

        /// <summary>
        /// A row is attached under an already placed node whose ID equals its LvPPo_par_ID, so a
        /// row whose parent comes later in dbData is left out.
        /// </summary>
        public void ReloadSetupTree(string lvpos)
        {
            lvppoID = lvpos;
            List<JObject> dbData = DatabaseHandler.GetVzProjektPositionen(lvpos).toListJObject();
            //Suchen, wennes leer ist
            var baseElement = dbData.Find(x => x["LvPPo_par_ID"].ToString() == "");
            // Moves the first row with an empty parent to the front so a root exists before rows
            // hang under it.
            if (baseElement != null)
            {
                dbData.RemoveAt(dbData.IndexOf(baseElement));
                dbData.Insert(0, baseElement);
            }

            List<TreePart> _tree = new List<TreePart>();
            foreach (var item in dbData)
            {
                string _parent = item.RowStringByColumnName("LvPPo_par_ID");

                TreePart temp = new TreePart();
                temp.type = item.RowStringByColumnName("Typ");
                temp.ID = item.RowStringByColumnName("ID_LvPPo");
                temp.Name = item.RowStringByColumnName("PosNr") + " - " + item.RowStringByColumnName("Kurzbezeichnung");
                temp.Referenz = _parent;
                temp.posnr = item.RowStringByColumnName("PosNr");
                // Text rows get no node, and rows under them find no parent.
                if (temp.type == "Text")
                {

                }
                else if (_parent == "")
                    _tree.Add(temp);
                else
                    SetChildKaskade(_tree, temp, _parent);
            }
            this.tree.SetupTreeView(_tree, false);
        }

        /// <summary>
        /// Searches the nodes of this level first, then descends depth first into each node's
        /// children; a part whose parent is nowhere in the tree is dropped.
        /// </summary>
        private void SetChildKaskade(List<TreePart> tree, TreePart part, string parent)
        {
            var check = tree.Find(x => x.ID == parent);
            if (check != null)
                check.Childs.Add(part);
            else
                tree.ForEach(x => SetChildKaskade(x.Childs, part, parent));
        }
        /// <summary>
        /// Returns the node whose ID equals nestedele.Referenz, searching the children of the given
        /// nodes and deeper, but not the given nodes themselves; null when nothing matches.
        /// </summary>
        TreePart findNested(List<TreePart> nestedlist, TreePart nestedele)
        {
            TreePart erg = null;
            foreach (var item in nestedlist)
            {
                if (item.Childs.Count > 0)
                {
                    var _find = item.Childs.Find(x => x.ID == nestedele.Referenz);
                    if (_find != null)
                        return _find;

                    foreach (var child in item.Childs)
                    {
                        var _erg = findNested(item.Childs, nestedele);
                        if (_erg != null)
                            return _erg;
                    }
                }
            }

            return erg;
        }

        /// <summary>
        /// Only the length of the last dot-separated part is used: 1 for Base, 2 for Level, 3 for
        /// Position, and any other type counts as Base.
        /// </summary>
        string SelectPosPattern(string type)
        {
            switch (type)
            {
                case "Base":
                    return "#";
                case "Level":
                    return "#.##";
                case "Position":
                    return "#.##.###";
                default:
                    return "#";
            }
        }
        /// <summary>
        /// Under the root, the new node gets count + 1, e.g. "3" beside two roots. Otherwise every
        /// root and, through ChangePosChilds, every node below is renumbered from 1 per level. The
        /// new node is attached when its parent is met, so it is numbered last among its siblings.
        /// </summary>
        TreePart SetNewChild(string onParent, string type)
        {

            TreePart newChild = new TreePart();
            newChild.Referenz = onParent;
            newChild.posnr = "-";
            newChild.type = type;
            newChild.Name = "GetNewPos";

            List<TreePart> _tree = this.tree.ListTreeParts;

            if (onParent.Length == 0)
            {

                newChild.posnr = (_tree.Count + 1).ToString();
                newChild.dir = (_tree.Count + 1).ToString();
                return newChild;
            }

            Dictionary<string, string> changeDict = new Dictionary<string, string>();
            string lastPattern = "";
            int newPosInt = 1;
            foreach (var item in _tree) //Alle bisherigen Pos im Baum durchsuchen
            {
                string _posnr = item.posnr;
                if (_posnr.Length >= 1 && item.type != "Text")
                {
                    string[] _posnr_arr = _posnr.Split('.');
                    // Taken from the first numbered node of this level and used for all its
                    // siblings.
                    if (lastPattern.Length < 1)
                        lastPattern = SelectPosPattern(item.type);

                    if (lastPattern.Length > 0 && _posnr.Length > 0)
                    {
                        string newPosNr = "";
                        // Keeps every part of the old number but the last, which the running
                        // counter replaces.
                        for (int i = 0; i < _posnr_arr.Length - 1; i++)
                        {
                            newPosNr += _posnr_arr[i] + ".";
                        }
                        string patternTest = lastPattern.Split('.')[lastPattern.Split('.').Length - 1];
                        string checkPosnr = newPosInt.ToString();
                        // The length passed is the pattern's last part length + 1 minus the
                        // counter's digits: for "#.##" and counter 3, 2 + 1 - 1 = 2.
                        string lastNumber = Globals.FillupString("", patternTest.Length + 1 - checkPosnr.ToString().Length, "0") + checkPosnr.ToString();
                        newPosNr += lastNumber;
                        // Add throws on a repeated ID, so each node must appear once in the tree.
                        changeDict.Add(item.ID, newPosNr);
                        item.posnr = newPosNr;
                        newPosInt++;

                        if (newChild == item)
                            item.dir = (_tree.Count + 1).ToString();

                        if (item.ID == newChild.Referenz)
                            item.Childs.Add(newChild);

                        if (item.Childs.Count > 0)
                            ChangePosChilds(changeDict, item.Childs, newPosNr, newChild);
                    }
                }
            }
            return newChild;
        }


        /// <summary>
        /// Renumbers one child list in the same scheme as SetNewChild and recurses. Each child's
        /// leading parts are overwritten with the parent's, which carries a new prefix down; this
        /// needs each child number to have at least as many parts as the parent's.
        /// </summary>
        void ChangePosChilds(Dictionary<string, string> dict, List<TreePart> childs, string parentPosnr, TreePart pr)
        {
            string lastPattern = "";

            int newPosInt = 1;
            foreach (var item in childs) //Alle bisherigen Pos im Baum durchsuchen
            {
                string _posnr = item.posnr;


                // Example: a new node under "1.02" with two earlier children starts as "1.02.",
                // gets counter 3 and ends as "1.02." plus the padded 3.
                if (_posnr == "-")
                    _posnr = parentPosnr + ".";

                if (_posnr.Length >= 1 && item.type != "Text")
                {
                    string[] _parPosnr_arr = parentPosnr.Split('.');
                    string[] _posnr_arr = _posnr.Split('.');

                    for (int i = 0; i < _parPosnr_arr.Length; i++)
                    {
                        _posnr_arr[i] = _parPosnr_arr[i];
                    }


                    if (lastPattern.Length < 1)
                        lastPattern = SelectPosPattern(item.type);

                    if (lastPattern.Length > 0 && _posnr.Length > 0)
                    {
                        string newPosNr = "";
                        for (int i = 0; i < _posnr_arr.Length - 1; i++)
                        {
                            newPosNr += _posnr_arr[i] + ".";
                        }

                        string patternTest = lastPattern.Split('.')[lastPattern.Split('.').Length - 1];
                        string checkPosnr = newPosInt.ToString();
                        string lastNumber = Globals.FillupString("", patternTest.Length + 1 - checkPosnr.ToString().Length, "0") + checkPosnr.ToString();

                        newPosNr += lastNumber;
                        dict.Add(item.ID, newPosNr);
                        item.posnr = newPosNr;
                        newPosInt++;

                        // Counted after pr was added, so in that example dir is "4".
                        if (pr == item)
                            item.dir = (childs.Count + 1).ToString();

                        // pr joins its parent's children here and is numbered by the recursion
                        // right below.
                        if (item.ID == pr.Referenz)
                            item.Childs.Add(pr);

                        if (item.Childs.Count > 0)
                            ChangePosChilds(dict, item.Childs, newPosNr, pr);
                    }
                }
            }
        }
    }
}
