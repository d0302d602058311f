/*
 * A user control for browsing raw bills of quantities. On the first visibility change it loads the
 * bills into RohVzLv, fills the norm type and trade combo boxes, and selects the first norm type,
 * which loads that type's norm list into tblNormListe. Selecting a bill queries its positions on a
 * worker thread; a counter makes sure only the latest query fills TableRohLvPos. Selecting a
 * position fills the detail text boxes, picks its trade in cbxBGwerk, and loads the norms assigned
 * to it into tblNormZugeordnet on another thread.
 */
using ExtensionMethods;
using static KostenberechnungWPF.Globals;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Threading;
using System.Windows;
using System.Windows.Controls;

namespace KostenberechnungWPF.Sites
{
    /// <summary>
    /// Interaction logic for Leistungsverzeichnis.xaml
    /// </summary>
    public partial class Leistungsverzeichnis : UserControl
    {
        /// <summary>
        /// Points to the most recently constructed instance, because the constructor reassigns it.
        /// </summary>
        public static Leistungsverzeichnis leistungsverzeichnis = new Leistungsverzeichnis();

        /// <summary>
        /// Set on the first visibility change so the setup below runs once per instance, whether
        /// that change shows or hides the control.
        /// </summary>
        private bool Init = false;

        /// <summary>
        /// Counts bill selections so that only the most recent query fills the position table.
        /// </summary>
        private int posRequest = 0;

        /// <summary>
        /// Columns of the position table TableRohLvPos, used both for the empty start state and for
        /// each loaded bill.
        /// </summary>
        private List<ColumnData> KG1Columns = new List<ColumnData>
        {
            new ColumnData("Kurzbezeichnung","Kurzbezeichnung",DataGridContentStyle.DataContent_DataGrid_Left,0,false,false),
            new ColumnData("TeilleistungsNr", "TeilleistungsNr",DataGridContentStyle.DataContent_DataGrid_Left,0,false,false),
            new ColumnData("Einheit", "Einheit", DataGridContentStyle.DataContent_DataGrid_Left, 0,false, false),
            new ColumnData("Gewerk", "Gewerk", DataGridContentStyle.DataContent_DataGrid_Left, 0, false, false),
            new ColumnData("Norm", "Norm", DataGridContentStyle.DataContent_DataGrid_Left, 0, false, false),
            new ColumnData("Typ", "Typ", DataGridContentStyle.DataContent_DataGrid_Left, 0, false, false),
            new ColumnData("Beschreibung","Beschreibung",DataGridContentStyle.DataContent_DataGrid_NoTextWrap,0f,false,false),
            new ColumnData("Menge","Menge", DataGridContentStyle.DataContent_DataGrid_Left, 0,false, false),
            new ColumnData("Einheitspreis","Einheitspreis", DataGridContentStyle.DataContent_DataGrid_Left, 0,false, false),
        };

        /// <summary>
        /// Columns of tblNormZugeordnet, the norms assigned to the selected position.
        /// </summary>
        private List<ColumnData> KG2Columns = new List<ColumnData>
        {
            new ColumnData("Norm","NormNummer",DataGridContentStyle.DataContent_DataGrid_Left,0f,false,false),
            new ColumnData("Nummer", "Nummer", DataGridContentStyle.DataContent_DataGrid_Left, 0, false, false),
            new ColumnData("Bezeichnung", "Bezeichnung", DataGridContentStyle.DataContent_DataGrid_Left, 0,false, false),
            new ColumnData("Kürzel", "Kürzel", DataGridContentStyle.DataContent_DataGrid_Left, 0, false, false),
            new ColumnData("Beschreibung","Beschreibung",DataGridContentStyle.DataContent_DataGrid_NoTextWrap,0f,false,false),
        };

        /// <summary>
        /// Columns of tblNormListe, the norms of the selected norm type.
        /// </summary>
        private List<ColumnData> KG3Columns = new List<ColumnData>
        {
            new ColumnData("Nummer","Nummer",DataGridContentStyle.DataContent_DataGrid_Left,0f,false,false),
            new ColumnData("Kürzel", "Kürzel", DataGridContentStyle.DataContent_DataGrid_Left, 0, false, false),
            new ColumnData("Bezeichnung", "Bezeichnung", DataGridContentStyle.DataContent_DataGrid_Left, 0,false, false),
            new ColumnData("Beschreibung","Beschreibung",DataGridContentStyle.DataContent_DataGrid_NoTextWrap,0f,false,false),
            new ColumnData("Norm","NormNummer",DataGridContentStyle.DataContent_DataGrid_Left,0f,false,false),
        };

        /// <summary>
        /// Row item of the bill grid, where check carries the database flag as a string and
        /// IsChecked exposes the same state as a bool.
        /// </summary>
        public class GridItemsLvRoh
        {
            public int ID_LV { get; set; }
            public string Name { get; set; }
            private string _check = "false";
            public string check
            {
                get
                {
                    return _check;
                }
                set
                {
                    _check = value;
                    // The comparison ignores case, and the IsChecked setter then stores lowercase
                    // text, so "True" ends up as "true". Value must not be null, because ToLower
                    // would throw.
                    IsChecked = (value.ToLower() == "true") ? true : false;
                }
            }
            public bool IsChecked
            {
                get
                {
                    // An exact match is enough here, since every value set through check or
                    // IsChecked is normalised to "true" or "false".
                    return _check == "true" ? true : false;
                }
                set
                {
                    _check = value ? "true" : "false";
                }
            }

            public FontWeight NormFontWeight { get; set; }
            public System.Windows.TextAlignment NormTextAlignment { get; set; }
        }
        public Leistungsverzeichnis()
        {
            InitializeComponent();
            leistungsverzeichnis = this;
            IsVisibleChanged += Leistungsverzeichnis_IsVisibleChanged;
        }

        #region StartUp

        private void Leistungsverzeichnis_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Returns early in the designer and on every later visibility change.
            if (Init || DesignerProperties.GetIsInDesignMode(this)) return;
            Init = true;

            DataTable vzs = DatabaseHandler.GetVzRoh();
            List<GridItemsLvRoh> source = new List<GridItemsLvRoh>();

            // Both lists must be loaded first, because the combo boxes below are filled from
            // Globals.listeGewerke and Globals.listeNormenTypen.
            Globals.BimGwerk.InitGewerke();
            Globals.NormenTypenListe.InitNormen();

            foreach (DataRow r in vzs.Rows)
            {
                var entry = new GridItemsLvRoh();
                entry.ID_LV = r.RowIntByColumnName("ID_LvRLv");
                entry.Name = r.RowStringByColumnName("Bezeichnung");
                entry.check = r.RowStringByColumnName("zurMengenermittlung");
                source.Add(entry);
            }
            RohVzLv.ItemsSource = source;
            // Shows an empty position table with its headers until a bill is selected.
            TableRohLvPos.SetupData(null, KG1Columns);
            TableRohLvPos.OnSelectedCell += TableRohLvPos_OnSelectedCell;
            tblNormListe.OnSelectedCell += TblNormListe_OnSelectedCell;

            cbxNormen.Items.Clear();
            foreach (NormenTypenListe a in Globals.listeNormenTypen)
            {
                cbxNormen.Items.Add(a.Nummer + " - " + a.Bezeichnung);
            }

            cbxBGwerk.Items.Clear();
            foreach (BimGwerk a in Globals.listeGewerke)
            {
                cbxBGwerk.Items.Add(a.ID_BGwerk.ToString() + " - " + a.Bezeichnung);
            }

            // Both handlers are attached only after the items are in place, so selecting index 0
            // below is the first selection the norm handler sees.
            cbxBGwerk.SelectionChanged += CbxBGwerk_SelectionChanged;
            cbxNormen.SelectionChanged += CbxNormen_SelectionChanged;
            
            // Selecting the first norm type runs CbxNormen_SelectionChanged, which fills the norm
            // list straight away.
            if (cbxNormen.Items.Count > 0) 
                cbxNormen.SelectedIndex = 0;
        }
        #endregion
        

        #region Eventbinder

        private void CbxNormen_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cbxNormen.SelectedIndex < 0) return;
            // Items have the form "Nummer - Bezeichnung", so the text before the first '-' is the
            // number; "12 - Beton" gives "12". The lookup below only matches if Nummer has no '-'
            // of its own.
            var gwN = cbxNormen.SelectedItem.ToString().Split('-')[0].Trim();

            Globals.Normen.InitNormen(Globals.listeNormenTypen.Find(x => x.Nummer == gwN).ID_Norm);
            tblNormListe.SetupData(Globals.Normen.GetJObjectList(), KG3Columns);
        }

        private void CbxBGwerk_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cbxBGwerk.SelectedIndex < 0) return;
        }
        private void TblNormListe_OnSelectedCell(object sender, Controls.CustomTable.SelectedCell e)
        {
            // Cleared first so no old text remains when the click is not on a row.
            lvNormBez.Text = "";
            lvNormBesc.Text = "";

            if (e.GridCell == null || e.GridRow == null) return;
            var gridrow = e.GridRow;
            lvNormBez.Text = gridrow.RowStringByColumnName("Bezeichnung");
            lvNormBesc.Text = gridrow.RowStringByColumnName("Beschreibung");
        }

        private void RohVzLv_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var listview = (DataGrid)e.Source;
            if (listview.SelectedIndex < 0) return;
            var selected = (GridItemsLvRoh)listview.SelectedItem;
            // Each selection gets a fresh number that the worker captures. If bill A gets 1 and
            // bill B gets 2 before A's query returns, A sees 1 != 2 and discards its result, but
            // still hides the loading screen.
            int request = Interlocked.Increment(ref posRequest);

            Thread t = new Thread(() =>
            {
                ResetData();
                Globals.LoadingScreen(true);
                List<JObject> source = DatabaseHandler.GetVzRohLvs(selected.ID_LV);
                if (request == Volatile.Read(ref posRequest))
                    TableRohLvPos.SetupData(source, KG1Columns);
                Globals.LoadingScreen(false);
            });
            t.Start();
        }

        #region Private Methode
        /// <summary>
        /// When called off the main thread, it queues itself on the main view's dispatcher and
        /// returns, so the reset then runs asynchronously on the UI thread.
        /// </summary>
        private void ResetData()
        {
            if(MainWindow.MainView != null && Thread.CurrentThread.ManagedThreadId != MainWindow.mainThreadId) 
            {
                MainWindow.MainView.Dispatcher.InvokeAsync(() =>
                {
                    ResetData();
                });
                return;
            }
            lvBesch.Text = "";
            lvKurz.Text = "";
            lvTeilNr.Text = "";
            lvEinhPreis.Text = "";
            lvMenge.Text = "";
            lvEinheit.Text = "";
            lvTyp.Text = "";

            // Clears the trade selection and empties the assigned-norm table until a position is
            // chosen.
            cbxBGwerk.SelectedIndex = -1;
            tblNormZugeordnet.SetupData(null, KG2Columns);

        }
        private void TableRohLvPos_OnSelectedCell(object sender, Controls.CustomTable.SelectedCell e)
        {
            lvNormBez.Text = "";
            lvNormBesc.Text = "";
            if (e.GridCell == null || e.GridRow == null) return;
            var gridrow = e.GridRow;
            // Shown here and hidden by the worker in GetNorm once the assigned norms are loaded.
            Globals.LoadingScreen(true);
            //textboxen
            lvBesch.Text = gridrow.RowStringByColumnName("Beschreibung");
            lvKurz.Text = gridrow.RowStringByColumnName("Kurzbezeichnung");
            lvTeilNr.Text = gridrow.RowStringByColumnName("TeilleistungsNr");
            lvEinhPreis.Text = gridrow.RowStringByColumnName("Einheitspreis");
            lvMenge.Text = gridrow.RowStringByColumnName("Menge");
            lvEinheit.Text = gridrow.RowStringByColumnName("Einheit");
            lvTyp.Text = gridrow.RowStringByColumnName("Typ");

            var bgid = gridrow.RowIntByColumnName("BGwrk_ID");
            if (bgid > 0)
            {
                // The combo box was filled in listeGewerke order, so the list index is the item
                // index; for example, a trade with ID 7 at list position 2 selects item 2. If no
                // trade has that ID, Find returns null, IndexOf gives -1 and the selection is
                // cleared.
                cbxBGwerk.SelectedIndex = (Globals.listeGewerke.IndexOf(Globals.listeGewerke.Find(x => x.ID_BGwerk == bgid)));
            }
            else
            {
                cbxBGwerk.SelectedIndex = -1;
            }

            // Passes the position's own ID, which keys the norm lookups.
            GetNorm(gridrow.RowIntByColumnName("ID_LvRPo"));
        }

        private void GetNorm(int idRlvPos)
        {
            // Runs on the calling UI thread, while the assigned-norm query runs on the worker
            // thread below.
            Globals.Normen.InitNormenByRLPosID(idRlvPos);

            DatabaseHandler.GetNormIDByRLPosID(idRlvPos);
            Thread t = new Thread(() =>
            {
                List<JObject> test = DatabaseHandler.GetNormenByRLPosID(idRlvPos);
                // The worker fills the table and then ends the loading screen started in
                // TableRohLvPos_OnSelectedCell.
                tblNormZugeordnet.SetupData(test, KG2Columns);

                Globals.LoadingScreen(false);
            });
            t.Start();
        }
        #endregion
        #endregion
    }
}
