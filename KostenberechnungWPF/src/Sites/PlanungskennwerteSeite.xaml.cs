/*
 * Builds the planning-figures page. It loads a cost list into Globals.KostenListe from the
 * project's saved KostenListe.json, a chosen JSON file or the first sheet of a workbook. It rolls
 * that list up into a three-level tree of cost groups in Kostengruppen and shows the tree in three
 * data grids, with per-area ratios and summary rows. The area fields on the page feed both the
 * ratios and Berechne, which derives UBF, NGF and KGF from them; SetzeBRI fills the fields from
 * Globals.auftragSettings and CustomButton_MouseDown_1 writes them back. File reading and the
 * export run on background threads and reach the page through the static planungskennwerteSeite
 * and its Dispatcher. The export fills a copy of an Excel template from the object built by
 * ErstelleKenntwerteExcel and from KG1Liste, KG2Liste and KG3Liste, so FillGrids must have run
 * first.
 */
using Microsoft.Office.Interop.Excel;
using Range = Microsoft.Office.Interop.Excel.Range;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Application = Microsoft.Office.Interop.Excel.Application;
using DataTable = System.Data.DataTable;
using MessageBox = System.Windows.MessageBox;
using Style = System.Windows.Style;
using Action = System.Action;
namespace KostenberechnungWPF.Sites
{
    /// <summary>
    /// Interaction logic for Planungskennwerteseite.xaml
    /// </summary>
    public partial class PlanungskennwerteSeite : UserControl
    {
        /// <summary>
        /// Set by the constructor to the instance just built. The background threads and the static
        /// ReadKostenListe use it to reach the page's controls and row lists; if more than one page
        /// is created, it refers to the last one.
        /// </summary>
        public static PlanungskennwerteSeite planungskennwerteSeite;
        /// <summary>
        /// Rows of the first-level grid: one per top group, then an empty row and the four summary
        /// rows from addBauwerkosten. The export finds those summary rows as the last four items.
        /// </summary>
        private List<GridItems> KG1Liste = new List<GridItems>();
        /// <summary>
        /// Each entry gives the header text, the GridItems property to bind, an optional cell style
        /// resource key and an optional width; entries without a width keep the grid's default.
        /// </summary>
        private List<ColumnData> KG1Columns = new List<ColumnData>()
        {
            new ColumnData("KG", "KG", "DataContent_DataGrid_Left", 50),
            new ColumnData("Kostengruppe", "Kostengruppe", "DataContent_DataGrid_Left", 200),
            new ColumnData("Kosten", "Kosten"),
            new ColumnData("- / NUF", "NUF"),
            new ColumnData("- / BGF", "BGF"),
            new ColumnData("- / BRI", "BRI"),
            new ColumnData("%-BWK", "BWK"),
        };
        /// <summary>
        /// Rows of the second-level grid: each top group followed by its children, with the
        /// children indented by four spaces in KG.
        /// </summary>
        private List<GridItems> KG2Liste = new List<GridItems>();
        private List<ColumnData> KG2Columns = new List<ColumnData>()
        {
            new ColumnData("KG", "KG", "DataContent_DataGrid_Left", 50),
            new ColumnData("Kostengruppe", "Kostengruppe", "DataContent_DataGrid_Left", 350),
            new ColumnData("GP (Netto)", "Netto"),
            new ColumnData("GP (Brutto)", "Brutto"),
        };
        /// <summary>
        /// Rows of the third-level grid, which add the grandchildren indented by eight spaces under
        /// each child.
        /// </summary>
        public List<GridItems> KG3Liste = new List<GridItems>();
        private List<ColumnData> KG3Columns = new List<ColumnData>()
        {
            new ColumnData("KG", "KG", "DataContent_DataGrid_Left", 70),
            new ColumnData("Kostengruppe", "Kostengruppe", "DataContent_DataGrid_Left", 200),
            new ColumnData("EP (Netto)", "EP"),
            new ColumnData("GP (Netto)", "Netto"),
            new ColumnData("GP (Brutto)", "Brutto"),
        };
        /// <summary>
        /// Column description used only by the constructor's grid setup. An empty StyleName means
        /// no cell style is looked up, and a ColW of 0 or less leaves the width unset.
        /// </summary>
        private class ColumnData
        {
            public ColumnData(string n, string b, string s = "", float wi = 0)
            {
                Header = n;
                Binder = b;
                StyleName = s;
                ColW = wi;
            }
            public string Header { get; set; }
            public string Binder { get; set; }
            public string StyleName { get; set; }
            public float ColW { get; set; }
        }
        /// <summary>
        /// One grid row. Every value is a preformatted string from Globals.DecimalToMask, so the
        /// grids and the export copy text rather than numbers. IsBold is set on top-group rows and
        /// IsYellow on the four summary rows.
        /// </summary>
        public class GridItems
        {
            public string KG { get; set; }
            public string Kostengruppe { get; set; }
            public string Kosten { get; set; }
            public string NUF { get; set; }
            public string BGF { get; set; }
            public string BRI { get; set; }
            public string BWK { get; set; }
            public string Netto { get; set; }
            public string Brutto { get; set; }
            public string EP { get; set; }
            public bool IsBold { get; set; }
            public bool IsYellow { get; set; }
        }
        /// <summary>
        /// Rebuilt by each ErstelleKenntwerteExcel call and handed to the export thread, which
        /// takes a JSON snapshot of it.
        /// </summary>
        public Globals.PlanungskennwerteExcelWriteObject PlanungskennwerteExcelWriteObject = new Globals.PlanungskennwerteExcelWriteObject();
        /// <summary>
        /// Fills a new write object from the page: the area field texts as shown, cost-per-area
        /// figures net and gross, area shares in percent and plain area ratios. It reads controls,
        /// so it must run on the UI thread; this is why ExportPlanungskennwerte calls it before
        /// starting the export thread.
        /// </summary>
        public void ErstelleKenntwerteExcel()
        {
            PlanungskennwerteExcelWriteObject = new Globals.PlanungskennwerteExcelWriteObject();
            PlanungskennwerteExcelWriteObject.BRI = planungskennwerteSeite.zKennzBri.Text;
            PlanungskennwerteExcelWriteObject.BGF = planungskennwerteSeite.zKennzBgf.Text;
            PlanungskennwerteExcelWriteObject.NUF = planungskennwerteSeite.zKennzNuf.Text;
            PlanungskennwerteExcelWriteObject.WF = planungskennwerteSeite.zKennzNeWf.Text;
            // temp34 is the GP sum of groups 300 and 400, and temp17 the sum of groups 100 through
            // 800. Every group looked up here must be in Kostengruppen: FillGrids adds a top group
            // only when a name exists for it, and Find returns null otherwise.
            decimal temp34 = Kostengruppen.Find(x => x.KG == 300).GP + Kostengruppen.Find(x => x.KG == 400).GP;
            decimal temp17 = Kostengruppen.Find(x => x.KG == 100).GP + Kostengruppen.Find(x => x.KG == 200).GP + Kostengruppen.Find(x => x.KG == 300).GP + Kostengruppen.Find(x => x.KG == 400).GP + Kostengruppen.Find(x => x.KG == 500).GP + Kostengruppen.Find(x => x.KG == 600).GP + Kostengruppen.Find(x => x.KG == 700).GP + Kostengruppen.Find(x => x.KG == 800).GP;
            // Each ratio is 0 unless both the cost and the area are positive, and the gross (_br)
            // variants multiply the net ratio by 1.19. Example: temp34 1,200,000 with BGF 2,000
            // gives KG34_BGF_ne 600 and KG34_BGF_br 714.
            PlanungskennwerteExcelWriteObject.KG34_BRI_ne = Globals.DecimalToMask(temp34 > 0 && zKennzBri.GetDecimal > 0 ? temp34 / zKennzBri.GetDecimal : 0, true);
            PlanungskennwerteExcelWriteObject.KG34_BGF_ne = Globals.DecimalToMask(temp34 > 0 && zKennzBgf.GetDecimal > 0 ? temp34 / zKennzBgf.GetDecimal : 0, true);
            PlanungskennwerteExcelWriteObject.KG34_NUF_ne = Globals.DecimalToMask(temp34 > 0 && zKennzNuf.GetDecimal > 0 ? temp34 / zKennzNuf.GetDecimal : 0, true);
            PlanungskennwerteExcelWriteObject.KG34_WF_ne = Globals.DecimalToMask(temp34 > 0 && zKennzNeWf.GetDecimal > 0 ? temp34 / zKennzNeWf.GetDecimal : 0, true);
            PlanungskennwerteExcelWriteObject.KG34_BRI_br = Globals.DecimalToMask((temp34 > 0 && zKennzBri.GetDecimal > 0 ? temp34 / zKennzBri.GetDecimal : 0) * 1.19M, true);
            PlanungskennwerteExcelWriteObject.KG34_BGF_br = Globals.DecimalToMask((temp34 > 0 && zKennzBgf.GetDecimal > 0 ? temp34 / zKennzBgf.GetDecimal : 0) * 1.19M, true);
            PlanungskennwerteExcelWriteObject.KG34_NUF_br = Globals.DecimalToMask((temp34 > 0 && zKennzNuf.GetDecimal > 0 ? temp34 / zKennzNuf.GetDecimal : 0) * 1.19M, true);
            PlanungskennwerteExcelWriteObject.KG34_WF_br = Globals.DecimalToMask((temp34 > 0 && zKennzNeWf.GetDecimal > 0 ? temp34 / zKennzNeWf.GetDecimal : 0) * 1.19M, true);
            PlanungskennwerteExcelWriteObject.KG17_BRI_ne = Globals.DecimalToMask(temp17 > 0 && zKennzBri.GetDecimal > 0 ? temp17 / zKennzBri.GetDecimal : 0, true);
            PlanungskennwerteExcelWriteObject.KG17_BGF_ne = Globals.DecimalToMask(temp17 > 0 && zKennzBgf.GetDecimal > 0 ? temp17 / zKennzBgf.GetDecimal : 0, true);
            PlanungskennwerteExcelWriteObject.KG17_NUF_ne = Globals.DecimalToMask(temp17 > 0 && zKennzNuf.GetDecimal > 0 ? temp17 / zKennzNuf.GetDecimal : 0, true);
            PlanungskennwerteExcelWriteObject.KG17_WF_ne = Globals.DecimalToMask(temp17 > 0 && zKennzNeWf.GetDecimal > 0 ? temp17 / zKennzNeWf.GetDecimal : 0, true);
            PlanungskennwerteExcelWriteObject.KG17_BRI_br = Globals.DecimalToMask((temp17 > 0 && zKennzBri.GetDecimal > 0 ? temp17 / zKennzBri.GetDecimal : 0) * 1.19M, true);
            PlanungskennwerteExcelWriteObject.KG17_BGF_br = Globals.DecimalToMask((temp17 > 0 && zKennzBgf.GetDecimal > 0 ? temp17 / zKennzBgf.GetDecimal : 0) * 1.19M, true);
            PlanungskennwerteExcelWriteObject.KG17_NUF_br = Globals.DecimalToMask((temp17 > 0 && zKennzNuf.GetDecimal > 0 ? temp17 / zKennzNuf.GetDecimal : 0) * 1.19M, true);
            PlanungskennwerteExcelWriteObject.KG17_WF_br = Globals.DecimalToMask((temp17 > 0 && zKennzNeWf.GetDecimal > 0 ? temp17 / zKennzNeWf.GetDecimal : 0) * 1.19M, true);
            PlanungskennwerteExcelWriteObject.BF = planungskennwerteSeite.zKennBF.Text;
            PlanungskennwerteExcelWriteObject.UBF = planungskennwerteSeite.zKennUBF.Text;
            PlanungskennwerteExcelWriteObject.FBG = planungskennwerteSeite.zKennFBG.Text;
            PlanungskennwerteExcelWriteObject.NRI = planungskennwerteSeite.zKennNRI.Text;
            PlanungskennwerteExcelWriteObject.KRI = planungskennwerteSeite.KRI.Text;
            // A zero FBG, NUF, BGF or WF divisor gives 0. Example: BF 300 of FBG 1,200 gives
            // 25; the FBG/FBG entry is 100 whenever FBG is non-zero.
            PlanungskennwerteExcelWriteObject.FBG_Pr_BF = Globals.DecimalToMask(Anteil(planungskennwerteSeite.zKennBF.GetDecimal, planungskennwerteSeite.zKennFBG.GetDecimal) * 100, false);
            PlanungskennwerteExcelWriteObject.FBG_Pr_UBF = Globals.DecimalToMask(Anteil(planungskennwerteSeite.zKennUBF.GetDecimal, planungskennwerteSeite.zKennFBG.GetDecimal) * 100, false);
            PlanungskennwerteExcelWriteObject.FBG_Pr_FBG = Globals.DecimalToMask(Anteil(planungskennwerteSeite.zKennFBG.GetDecimal, planungskennwerteSeite.zKennFBG.GetDecimal) * 100, false);
            PlanungskennwerteExcelWriteObject.BF = planungskennwerteSeite.zKennBF.Text;
            PlanungskennwerteExcelWriteObject.UBF = planungskennwerteSeite.zKennUBF.Text;
            PlanungskennwerteExcelWriteObject.FBG = planungskennwerteSeite.zKennFBG.Text;
            PlanungskennwerteExcelWriteObject.TF = planungskennwerteSeite.zKennTF.Text;
            PlanungskennwerteExcelWriteObject.VF = planungskennwerteSeite.zKennVF.Text;
            PlanungskennwerteExcelWriteObject.NGF = planungskennwerteSeite.zKennNGF.Text;
            PlanungskennwerteExcelWriteObject.KGF = planungskennwerteSeite.zKennKGF.Text;
            // Shares of NUF in percent, computed through Anteil; a zero NUF gives 0 for all six.
            // Example: TF 50 of NUF 1,000 gives 5, and BGF 1,500 of NUF 1,000 gives 150.
            PlanungskennwerteExcelWriteObject.NUF_Pr_NUF = Globals.DecimalToMask(Anteil(planungskennwerteSeite.zKennzNuf.GetDecimal, planungskennwerteSeite.zKennzNuf.GetDecimal) * 100, false);
            PlanungskennwerteExcelWriteObject.NUF_Pr_TF = Globals.DecimalToMask(Anteil(planungskennwerteSeite.zKennTF.GetDecimal, planungskennwerteSeite.zKennzNuf.GetDecimal) * 100, false);
            PlanungskennwerteExcelWriteObject.NUF_Pr_VF = Globals.DecimalToMask(Anteil(planungskennwerteSeite.zKennVF.GetDecimal, planungskennwerteSeite.zKennzNuf.GetDecimal) * 100, false);
            PlanungskennwerteExcelWriteObject.NUF_Pr_NGF = Globals.DecimalToMask(Anteil(planungskennwerteSeite.zKennNGF.GetDecimal, planungskennwerteSeite.zKennzNuf.GetDecimal) * 100, false);
            PlanungskennwerteExcelWriteObject.NUF_Pr_KGF = Globals.DecimalToMask(Anteil(planungskennwerteSeite.zKennKGF.GetDecimal, planungskennwerteSeite.zKennzNuf.GetDecimal) * 100, false);
            PlanungskennwerteExcelWriteObject.NUF_Pr_BGF = Globals.DecimalToMask(Anteil(planungskennwerteSeite.zKennzBgf.GetDecimal, planungskennwerteSeite.zKennzNuf.GetDecimal) * 100, false);
            // The same shares with BGF as the divisor; BGF_Pr_BGF is 100 whenever BGF is non-zero.
            PlanungskennwerteExcelWriteObject.BGF_Pr_NUF = Globals.DecimalToMask(Anteil(planungskennwerteSeite.zKennzNuf.GetDecimal, planungskennwerteSeite.zKennzBgf.GetDecimal) * 100, false);
            PlanungskennwerteExcelWriteObject.BGF_Pr_TF = Globals.DecimalToMask(Anteil(planungskennwerteSeite.zKennTF.GetDecimal, planungskennwerteSeite.zKennzBgf.GetDecimal) * 100, false);
            PlanungskennwerteExcelWriteObject.BGF_Pr_VF = Globals.DecimalToMask(Anteil(planungskennwerteSeite.zKennVF.GetDecimal, planungskennwerteSeite.zKennzBgf.GetDecimal) * 100, false);
            PlanungskennwerteExcelWriteObject.BGF_Pr_NGF = Globals.DecimalToMask(Anteil(planungskennwerteSeite.zKennNGF.GetDecimal, planungskennwerteSeite.zKennzBgf.GetDecimal) * 100, false);
            PlanungskennwerteExcelWriteObject.BGF_Pr_KGF = Globals.DecimalToMask(Anteil(planungskennwerteSeite.zKennKGF.GetDecimal, planungskennwerteSeite.zKennzBgf.GetDecimal) * 100, false);
            PlanungskennwerteExcelWriteObject.BGF_Pr_BGF = Globals.DecimalToMask(Anteil(planungskennwerteSeite.zKennzBgf.GetDecimal, planungskennwerteSeite.zKennzBgf.GetDecimal) * 100, false);
            // These are plain ratios, not percentages: BRI 6,000 over BGF 2,000 gives BRI_BGF 3.
            // Unlike the cost ratios above, negative values pass through, since Anteil checks only
            // the divisor for zero.
            PlanungskennwerteExcelWriteObject.BRI_NUF = Globals.DecimalToMask(Anteil(planungskennwerteSeite.zKennzBri.GetDecimal, planungskennwerteSeite.zKennzNuf.GetDecimal), false);
            PlanungskennwerteExcelWriteObject.BRI_BGF = Globals.DecimalToMask(Anteil(planungskennwerteSeite.zKennzBri.GetDecimal, planungskennwerteSeite.zKennzBgf.GetDecimal), false);
            PlanungskennwerteExcelWriteObject.NUF_WF = Globals.DecimalToMask(Anteil(planungskennwerteSeite.zKennzNuf.GetDecimal, planungskennwerteSeite.zKennzNeWf.GetDecimal), false);
            PlanungskennwerteExcelWriteObject.BGF_WF = Globals.DecimalToMask(Anteil(planungskennwerteSeite.zKennzBgf.GetDecimal, planungskennwerteSeite.zKennzNeWf.GetDecimal), false);
        }
        /// <summary>
        /// Divides zaehler by nenner and gives 0 when nenner is 0 instead of throwing
        /// DivideByZeroException; a negative divisor is divided normally.
        /// </summary>
        private static decimal Anteil(decimal zaehler, decimal nenner)
        {
            return nenner != 0 ? zaehler / nenner : 0;
        }
        /// <summary>
        /// Top groups (KG 100 to 900) built by FillGrids. Each holds its second-level children, and
        /// each child holds its third-level children; ShowData sorts every level by KG.
        /// </summary>
        public List<KostenGruppe> Kostengruppen = new List<KostenGruppe>();
        /// <summary>
        /// Node of the cost-group tree: KG is the group number, Bez its name, and EP, GP and Menge
        /// the sums collected from the cost list entries under it.
        /// </summary>
        public class KostenGruppe
        {
            public int KG;
            public string Bez = "";
            public decimal GP = 0.0M;
            public decimal EP = 0.0M;
            public decimal Menge = 0.0M;
            public List<KostenGruppe> child = new List<KostenGruppe>();
        }
        /// <summary>
        /// Loads the current project's saved cost list if present, builds the columns of the three
        /// grids from the column lists, and fills the grids when the loaded list is not empty.
        /// </summary>
        public PlanungskennwerteSeite()
        {
            InitializeComponent();
            // Assigned before any file is read, so the loaders and later background threads find
            // this instance.
            planungskennwerteSeite = this;
            // If the project has no saved list, Globals.KostenListe keeps whatever it held before.
            if (File.Exists(Path.Combine(Globals.MainDir, "Profiles", Globals.projektSettings.Projekt, "KostenListe.json")))
            {
                ReadKostenListeJSON(Path.Combine(Globals.MainDir, "Profiles", Globals.projektSettings.Projekt, "KostenListe.json"));
            }
            foreach (ColumnData column in KG1Columns)
            {
                DataGridTextColumn text = new DataGridTextColumn();
                text.Header = column.Header;
                // FindResource throws if the key is not found, so every StyleName must exist as a
                // resource reachable from this control.
                if (column.StyleName.Length > 0)
                {
                    var style = this.FindResource(column.StyleName) as Style;
                    text.CellStyle = style;
                }
                // Binds the column to the GridItems property named by Binder. The rows are plain
                // objects, so the cells show the values present when ItemsSource is set.
                text.Binding = new Binding(column.Binder);
                if (column.ColW > 0)
                {
                    text.Width = column.ColW;
                }
                kostengruppe1.dataGridList.Columns.Add(text);
            }
            foreach (ColumnData column in KG2Columns)
            {
                DataGridTextColumn text = new DataGridTextColumn();
                text.Header = column.Header;
                if (column.StyleName.Length > 0)
                {
                    var style = this.FindResource(column.StyleName) as Style;
                    text.CellStyle = style;
                }
                text.Binding = new Binding(column.Binder);
                if (column.ColW > 0)
                {
                    text.Width = column.ColW;
                }
                kostengruppe2.dataGridList.Columns.Add(text);
            }
            foreach (ColumnData column in KG3Columns)
            {
                DataGridTextColumn text = new DataGridTextColumn();
                text.Header = column.Header;
                if (column.StyleName.Length > 0)
                {
                    var style = this.FindResource(column.StyleName) as Style;
                    text.CellStyle = style;
                }
                text.Binding = new Binding(column.Binder);
                if (column.ColW > 0)
                {
                    text.Width = column.ColW;
                }
                kostengruppe3.dataGridList.Columns.Add(text);
            }
            // An empty list leaves the grids empty until a file is chosen or SetzeBRI rebuilds
            // them.
            if (Globals.KostenListe.Count > 0)
            {
                FillGrids();
            }
        }
        /// <summary>
        /// Looks up the name for a group number in Globals.GruppenNamen and returns empty text when
        /// there is none; callers treat an empty name as a reason to leave the group out.
        /// </summary>
        private string findGruppenNamen(int ngf)
        {
            if (Globals.GruppenNamen.Find(x => x.Norm == ngf) == null) return "";
            return Globals.GruppenNamen.Find(x => x.Norm == ngf).Name;
        }
        /// <summary>
        /// Rebuilds Kostengruppen and the three grids from Globals.KostenListe. Without any group
        /// names it shows a message and returns before clearing anything, so the previous grids
        /// stay as they were.
        /// </summary>
        private void FillGrids()
        {
            if (Globals.GruppenNamen.Count < 1)
            {
                MessageBox.Show("Keine Kostengruppennamen gefunden.", "Kostengruppe");
                return;
            }
            KG1Liste.Clear();
            KG2Liste.Clear();
            KG3Liste.Clear();
            Kostengruppen.Clear();
            // ItemsSource is cleared here and set again at the end of ShowData. The lists do not
            // report changes, so reassigning ItemsSource is what makes the grids show the new
            // rows.
            kostengruppe1.dataGridList.ItemsSource = null;
            kostengruppe2.dataGridList.ItemsSource = null;
            kostengruppe3.dataGridList.ItemsSource = null;
            // Working copy of the cost list. An entry whose Norm equals a second-level number is
            // removed from it once it has been added, so it is counted only once, even though the
            // loops below visit every second-level group again for each matching entry.
            List<Globals.Kostenliste> temp = new List<Globals.Kostenliste>();
            foreach (Globals.Kostenliste item in Globals.KostenListe)
            {
                temp.Add(item);
            }
            // Top groups 100 to 900. A group without a name is left out of the tree, together with
            // all entries under it.
            for (int v = 1; v <= 9; v++)
            {
                var kg = new KostenGruppe()
                {
                    KG = v * 100
                };
                kg.Bez = findGruppenNamen(kg.KG);
                // Because "$*" may match zero times, this pattern matches any Norm that begins
                // with the digit v, for example "331" for v = 3.
                string pt = "^[" + v + "]+$*";
                if (kg.Bez.Length >= 1)
                {
                    Kostengruppen.Add(kg);
                    foreach (var gruppe in Globals.KostenListe)
                    {
                        // For each cost entry under group v, the named second-level groups v10 to
                        // v90 are created on the first visit and found again through child.Find on
                        // later visits.
                        if (Regex.Matches(gruppe.Norm, pt).Count > 0)
                        {
                            for (int z = 1; z <= 9; z++)
                            {
                                var kg_first = new KostenGruppe()
                                {
                                    KG = kg.KG + (z * 10)
                                };
                                kg_first.Bez = findGruppenNamen(kg_first.KG);
                                if (kg_first.Bez.Length >= 1)
                                {
                                    if (kg.child.Find(x => x.KG == kg.KG + (z * 10)) == null)
                                    {
                                        kg.child.Add(kg_first);
                                    }
                                    else
                                    {
                                        kg_first = kg.child.Find(x => x.KG == kg.KG + (z * 10));
                                    }
                                    // Adds an entry whose Norm is exactly the second-level number,
                                    // for example "330", to that child and to the top group. Menge
                                    // is not summed on this path.
                                    var item = temp.Find(x => x.Norm == kg_first.KG.ToString());
                                    kg_first.EP += item != null ? item.EP : 0;
                                    kg_first.GP += item != null ? item.GP : 0;
                                    kg.EP += item != null ? item.EP : 0;
                                    kg.GP += item != null ? item.GP : 0;
                                    if (item != null)
                                        temp.Remove(item);
                                    // Third-level match: the digits v and z followed by at least
                                    // one digit from 1 to 9. For v = 3 and z = 3, a Norm of "331"
                                    // matches, and int.Parse turns it into the child's KG.
                                    string pattern = v + "" + z + "[1-9]+$*";
                                    if (Regex.Matches(gruppe.Norm, pattern).Count > 0)
                                    {
                                        KostenGruppe kgg = new KostenGruppe()
                                        {
                                            KG = int.Parse(gruppe.Norm)
                                        };
                                        kgg.Bez = findGruppenNamen(kgg.KG);
                                        // A third-level entry counts only if its number has a
                                        // name. Its EP, GP and Menge then go into that grandchild,
                                        // its second-level parent and the top group, so each
                                        // level's sums include everything added below it.
                                        if (kgg.Bez.Length >= 1)
                                        {
                                            if (kg_first.child.Find(x => x.KG == int.Parse(gruppe.Norm)) == null)
                                            {
                                                kg_first.child.Add(kgg);
                                            }
                                            else
                                            {
                                                kgg = kg_first.child.Find(x => x.KG == int.Parse(gruppe.Norm));
                                            }
                                            kgg.EP += gruppe.EP;
                                            kgg.GP += gruppe.GP;
                                            kgg.Menge += gruppe.Menge;
                                            kg.EP += gruppe.EP;
                                            kg.GP += gruppe.GP;
                                            kg.Menge += gruppe.Menge;
                                            kg_first.EP += gruppe.EP;
                                            kg_first.GP += gruppe.GP;
                                            kg_first.Menge += gruppe.Menge;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            ShowData();
        }
        /// <summary>
        /// Sorts the tree by KG at every level, then builds one row list per grid. KG1Liste gets
        /// the top groups with per-area figures, KG2Liste goes down to the second level, and
        /// KG3Liste goes down to the third.
        /// </summary>
        private void ShowData()
        {
            Kostengruppen = Kostengruppen.OrderBy(x => x.KG).ToList();
            foreach (KostenGruppe kg in Kostengruppen)
            {
                if (kg.child.Count > 0)
                {
                    kg.child = kg.child.OrderBy(x => x.KG).ToList();
                    foreach (KostenGruppe kg1 in kg.child)
                    {
                        if (kg1.child.Count > 0)
                        {
                            kg1.child = kg1.child.OrderBy(x => x.KG).ToList();
                        }
                    }
                }

            }
            // Base for the BWK column: the GP of group 300 plus that of group 400, so both top
            // groups must exist.
            decimal temp34 = Kostengruppen.Find(x => x.KG == 300).GP + Kostengruppen.Find(x => x.KG == 400).GP;
            foreach (KostenGruppe kg in Kostengruppen)
            {
                GridItems item = new GridItems();
                item.KG = kg.KG.ToString();
                item.EP = Globals.DecimalToMask(kg.EP, true);
                item.Netto = Globals.DecimalToMask(kg.GP, true);
                item.Brutto = Globals.DecimalToMask(kg.GP * 1.19M, true);
                item.Kosten = Globals.DecimalToMask(kg.GP, true);
                // Per-area figures are 0 unless both the group's GP and the area are positive.
                // Example: GP 800,000 with NUF 1,000 gives 800 in the NUF column.
                decimal multiNUF = kg.GP > 0 && zKennzNuf.GetDecimal > 0 ? kg.GP / zKennzNuf.GetDecimal : 0;
                item.NUF = Globals.DecimalToMask(multiNUF, true);
                decimal multiBGF = kg.GP > 0 && zKennzBgf.GetDecimal > 0 ? kg.GP / zKennzBgf.GetDecimal : 0;
                item.BGF = Globals.DecimalToMask(multiBGF, true);
                decimal multiBRI = kg.GP > 0 && zKennzBri.GetDecimal > 0 ? kg.GP / zKennzBri.GetDecimal : 0;
                item.BRI = Globals.DecimalToMask(multiBRI, true);
                // BWK is the group's share of temp34 in percent. With GP 800,000 for group 300 and
                // 200,000 for group 400, group 300 shows 80 and group 400 shows 20.
                decimal multi = kg.GP > 0 && temp34 > 0 ? kg.GP / temp34 : 0;
                item.BWK = Globals.DecimalToMask(multi * 100, false);
                item.Kostengruppe = kg.Bez; item.IsBold = true;
                KG1Liste.Add(item);
            }
            // Empty separator row, followed by the four summary rows; the export relies on those
            // four rows being the last items.
            KG1Liste.Add(new GridItems());
            addBauwerkosten();
            foreach (KostenGruppe kg in Kostengruppen)
            {
                GridItems item = new GridItems();
                item.KG = kg.KG.ToString();
                item.EP = Globals.DecimalToMask(kg.EP, true);
                item.Netto = Globals.DecimalToMask(kg.GP, true);
                item.Brutto = Globals.DecimalToMask(kg.GP * 1.19M, true);
                item.Kostengruppe = kg.Bez; item.IsBold = true;
                KG2Liste.Add(item);
                foreach (KostenGruppe kg_first in kg.child)
                {
                    GridItems item_first = new GridItems();
                    // The leading spaces only indent the display; the export trims KG before
                    // comparing.
                    item_first.KG = "    " + kg_first.KG.ToString();
                    item_first.EP = Globals.DecimalToMask(kg_first.EP, true);
                    item_first.Kostengruppe = kg_first.Bez;
                    item_first.Netto = Globals.DecimalToMask(kg_first.GP, true);
                    item_first.Brutto = Globals.DecimalToMask(kg_first.GP * 1.19M, true);
                    KG2Liste.Add(item_first);
                }
            }
            foreach (KostenGruppe kg in Kostengruppen)
            {
                GridItems item = new GridItems();
                item.KG = kg.KG.ToString();
                item.EP = Globals.DecimalToMask(kg.EP, true);
                item.Netto = Globals.DecimalToMask(kg.GP, true);
                item.Brutto = Globals.DecimalToMask(kg.GP * 1.19M, true);
                item.Kostengruppe = kg.Bez; item.IsBold = true;
                KG3Liste.Add(item);
                foreach (KostenGruppe kg_first in kg.child)
                {
                    GridItems item_first = new GridItems();
                    item_first.KG = "    " + kg_first.KG.ToString();
                    item_first.EP = Globals.DecimalToMask(kg_first.EP, true);
                    item_first.Kostengruppe = kg_first.Bez;
                    item_first.Netto = Globals.DecimalToMask(kg_first.GP, true);
                    item_first.Brutto = Globals.DecimalToMask(kg_first.GP * 1.19M, true);
                    KG3Liste.Add(item_first);
                    foreach (KostenGruppe kg_second in kg_first.child)
                    {
                        GridItems item_second = new GridItems();
                        item_second.KG = "        " + kg_second.KG.ToString();
                        item_second.EP = Globals.DecimalToMask(kg_second.EP, true);
                        item_second.Kostengruppe = kg_second.Bez;
                        item_second.Netto = Globals.DecimalToMask(kg_second.GP, true);
                        item_second.Brutto = Globals.DecimalToMask(kg_second.GP * 1.19M, true);
                        KG3Liste.Add(item_second);
                    }
                }
            }
            // Setting ItemsSource last lets each grid show its finished list in one step.
            kostengruppe1.dataGridList.ItemsSource = KG1Liste;
            kostengruppe2.dataGridList.ItemsSource = KG2Liste;
            kostengruppe3.dataGridList.ItemsSource = KG3Liste;
        }
        /// <summary>
        /// Appends four summary rows to KG1Liste in this order: building costs net, total costs
        /// net, building costs gross, total costs gross. Building costs are groups 300 and 400,
        /// total costs are groups 100 to 800, and gross is net times 1.19.
        /// </summary>
        private void addBauwerkosten()
        {
            decimal temp34 = Kostengruppen.Find(x => x.KG == 300).GP + Kostengruppen.Find(x => x.KG == 400).GP;
            decimal temp17 = Kostengruppen.Find(x => x.KG == 100).GP + Kostengruppen.Find(x => x.KG == 200).GP + Kostengruppen.Find(x => x.KG == 300).GP + Kostengruppen.Find(x => x.KG == 400).GP + Kostengruppen.Find(x => x.KG == 500).GP + Kostengruppen.Find(x => x.KG == 600).GP + Kostengruppen.Find(x => x.KG == 700).GP + Kostengruppen.Find(x => x.KG == 800).GP;
            GridItems i1 = new GridItems();
            i1.Kostengruppe = "Bauwerkskosten (netto)";
            i1.Kosten = Globals.DecimalToMask(temp34, true);
            i1.IsYellow = true;
            decimal multiNUF = temp34 > 0 && zKennzNuf.GetDecimal > 0 ? temp34 / zKennzNuf.GetDecimal : 0;
            i1.NUF = Globals.DecimalToMask(multiNUF, true);
            decimal multiBGF = temp34 > 0 && zKennzBgf.GetDecimal > 0 ? temp34 / zKennzBgf.GetDecimal : 0;
            i1.BGF = Globals.DecimalToMask(multiBGF, true);
            decimal multiBRI = temp34 > 0 && zKennzBri.GetDecimal > 0 ? temp34 / zKennzBri.GetDecimal : 0;
            i1.BRI = Globals.DecimalToMask(multiBRI, true);
            // The BWK of the building-cost row is 100 whenever temp34 is positive, and 0
            // otherwise.
            decimal multi1 = temp34 > 0 && temp34 > 0 ? temp34 / temp34 : 0;
            i1.BWK = Globals.DecimalToMask(multi1 * 100, false);
            KG1Liste.Add(i1);
            GridItems i2 = new GridItems();
            i2.Kostengruppe = "Gesamtkosten (netto)";
            i2.Kosten = Globals.DecimalToMask(temp17, true);
            i2.IsYellow = true;
            i2.NUF = Globals.DecimalToMask(temp17 > 0 && zKennzNuf.GetDecimal > 0 ? temp17 / zKennzNuf.GetDecimal : 0, true);
            i2.BGF = Globals.DecimalToMask(temp17 > 0 && zKennzBgf.GetDecimal > 0 ? temp17 / zKennzBgf.GetDecimal : 0, true);
            i2.BRI = Globals.DecimalToMask(temp17 > 0 && zKennzBri.GetDecimal > 0 ? temp17 / zKennzBri.GetDecimal : 0, true);
            // Total costs relative to building costs in percent: temp17 1,500,000 with temp34
            // 1,000,000 gives 150.
            i2.BWK = Globals.DecimalToMask(temp17 > 0 && temp34 > 0 ? (temp17 / temp34) * 100 : 0, false);
            KG1Liste.Add(i2);
            GridItems i3 = new GridItems();
            i3.Kostengruppe = "Bauwerkskosten (brutto)";
            i3.Kosten = Globals.DecimalToMask((temp34 * 1.19M), true);
            i3.IsYellow = true;
            i3.NUF = Globals.DecimalToMask((temp34 * 1.19M) > 0 && zKennzNuf.GetDecimal > 0 ? (temp34 * 1.19M) / zKennzNuf.GetDecimal : 0, true);
            i3.BGF = Globals.DecimalToMask((temp34 * 1.19M) > 0 && zKennzBgf.GetDecimal > 0 ? (temp34 * 1.19M) / zKennzBgf.GetDecimal : 0, true);
            i3.BRI = Globals.DecimalToMask((temp34 * 1.19M) > 0 && zKennzBri.GetDecimal > 0 ? (temp34 * 1.19M) / zKennzBri.GetDecimal : 0, true);
            // With the same numbers, the gross rows show 119 and 178.5.
            i3.BWK = Globals.DecimalToMask(((temp34 * 1.19M) > 0 && temp34 > 0 ? (temp34 * 1.19M) / temp34 : 0) * 100, false);
            KG1Liste.Add(i3);
            GridItems i4 = new GridItems();
            i4.Kostengruppe = "Gesamtkosten (brutto)";
            i4.Kosten = Globals.DecimalToMask((temp17 * 1.19M), true);
            i4.IsYellow = true;
            i4.NUF = Globals.DecimalToMask((temp17 * 1.19M) > 0 && zKennzNuf.GetDecimal > 0 ? (temp17 * 1.19M) / zKennzNuf.GetDecimal : 0, true);
            i4.BGF = Globals.DecimalToMask((temp17 * 1.19M) > 0 && zKennzBgf.GetDecimal > 0 ? (temp17 * 1.19M) / zKennzBgf.GetDecimal : 0, true);
            i4.BRI = Globals.DecimalToMask((temp17 * 1.19M) > 0 && zKennzBri.GetDecimal > 0 ? (temp17 * 1.19M) / zKennzBri.GetDecimal : 0, true);
            i4.BWK = Globals.DecimalToMask(((temp17 * 1.19M) > 0 && temp34 > 0 ? (temp17 * 1.19M) / temp34 : 0) * 100, false);
            KG1Liste.Add(i4);
        }
        /// <summary>
        /// Lets the user pick one .xls, .xlsx or .json file and reads it on a new thread, so the UI
        /// stays responsive. Either reader replaces Globals.KostenListe, saves it as the project's
        /// KostenListe.json and refreshes the grids.
        /// </summary>
        private void CustomButton_MouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                Microsoft.Win32.OpenFileDialog openFileDialog = new Microsoft.Win32.OpenFileDialog();
                openFileDialog.Filter = "XLS|*.xls|XLSX|*.xlsx|JSON|*.json";
                openFileDialog.Multiselect = false;
                var result = openFileDialog.ShowDialog();
                if (result == true)
                {
                    string sFile = openFileDialog.FileName;
                    if (!File.Exists(sFile))
                    {
                        MessageBox.Show("Auf die Datei konnte nicht zugegriffen werden!", "Fehler bei Suche Datei");
                        return;
                    }
                    // Any file whose name does not end in ".json" goes to the workbook reader.
                    if (sFile.EndsWith(".json"))
                    {
                        ThreadWithState fr = new ThreadWithState(sFile);
                        Thread thread = new Thread(fr.ThreadWriteTWS_Json_Read_Kost);
                        thread.Start();
                    }
                    else
                    {
                        ThreadWithState fr = new ThreadWithState(sFile);
                        Thread thread = new Thread(fr.ThreadWriteTWS_Excel_Read_Kost);
                        thread.Start();
                    }
                }
            }
            catch (Exception ex)
            {
                // Only errors raised while choosing the file and starting the thread are caught
                // here; errors inside the started threads are not.
                Console.WriteLine(ex.Message);
            }
        }
        /// <summary>
        /// Carries the chosen file name into a thread entry point, since the Thread constructor
        /// used here takes a method without arguments.
        /// </summary>
        public class ThreadWithState
        {
            private string FileName = "";
            public ThreadWithState(string fname)
            {
                FileName = fname;
            }
            public void ThreadWriteTWS_Excel_Read_Kost()
            {
                ReadKostenListe(FileName);
            }
            /// <summary>
            /// Replaces Globals.KostenListe with the file's entries, ignoring null values and
            /// unknown members, stores the list as the project's KostenListe.json, then updates the
            /// page on the UI thread.
            /// </summary>
            public void ThreadWriteTWS_Json_Read_Kost()
            {
                try
                {
                string rawstring = File.ReadAllText(FileName);
                JsonSerializerSettings settings = new JsonSerializerSettings();
                settings.NullValueHandling = NullValueHandling.Ignore;
                settings.MissingMemberHandling = MissingMemberHandling.Ignore;
                Globals.KostenListe = JsonConvert.DeserializeObject<List<Globals.Kostenliste>>(rawstring, settings); string targetfile = Path.Combine(Globals.MainDir, "Profiles", Globals.projektSettings.Projekt, "KostenListe.json"); string newVals = JsonConvert.SerializeObject(Globals.KostenListe);
                // The target path depends on the current project, so the chosen file's list
                // becomes that project's saved list.
                File.WriteAllText(targetfile, newVals);
                // Dispatcher.Invoke runs the page updates on the UI thread, which owns the
                // controls, and blocks this thread until they finish. Here FillGrids runs before
                // Berechne.
                planungskennwerteSeite.Dispatcher.Invoke(new Action(() =>
                {
                    planungskennwerteSeite.zProj.Text = Globals.projektSettings.Projekt + " - KostenListe.json";
                    planungskennwerteSeite.FillGrids();
                    planungskennwerteSeite.Berechne();
                }));
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.Message);
                    // A failure during reading or deserializing leaves Globals.KostenListe
                    // unchanged; a failure after that point comes after the list has already been
                    // replaced.
                    MessageBox.Show(e.Message);
                }
            }
        }
        /// <summary>
        /// Reads the project's saved KostenListe.json into Globals.KostenListe and shows its name
        /// in zProj; the path is built from the current project, not taken from sFile. A missing
        /// file changes nothing, and an unreadable one is reported and leaves the list as it was.
        /// </summary>
        public void ReadKostenListeJSON(string sFile)
        {
            if (File.Exists(Path.Combine(Globals.MainDir, "Profiles", Globals.projektSettings.Projekt, "KostenListe.json")))
            {
                try
                {
                    Globals.KostenListe = JsonConvert.DeserializeObject<List<Globals.Kostenliste>>(File.ReadAllText(Path.Combine(Globals.MainDir, "Profiles", Globals.projektSettings.Projekt, "KostenListe.json")));
                    zProj.Text = Globals.projektSettings.Projekt + " - KostenListe.json";
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.Message);
                    MessageBox.Show(e.Message);

                }
            }
        }
        /// <summary>
        /// Reads cost entries from the first sheet of a workbook through Excel automation, starting
        /// at row 2. It then saves them as the project's KostenListe.json and refreshes the grids
        /// on the UI thread. The method is static, so it reaches the page only through
        /// planungskennwerteSeite.
        /// </summary>
        public static void ReadKostenListe(string sFile)
        {
            // Copy taken before the clear below, so the old entries survive in it.
            List<Globals.Kostenliste> bisher = new List<Globals.Kostenliste>(Globals.KostenListe);
            try
            {
                // The list is cleared first; if the workbook cannot be read, the previous list is restored.
                Globals.KostenListe.Clear();
                // The loading screen stays up until the read ends, and is hidden on both the
                // success path and the error path.
                Globals.LoadingScreen(true);
                Application ObjExcel = new Application();
                // The third argument opens the workbook read-only; rows are then taken from the
                // sheet's UsedRange.
                Workbook ObjWorkBook = ObjExcel.Workbooks.Open(sFile, 0, true, 5, "", "", true, XlPlatform.xlWindows, "t", false, false, 0, true, 1, 0);
                Worksheet xlWorkSheet = (Worksheet)ObjWorkBook.Worksheets[1];
                Range xlRange = xlWorkSheet.UsedRange;
                // Row 1 is skipped as a header, and the loading screen shows progress as row i of
                // the row count.
                for (int i = 2; i <= xlRange.Rows.Count; i++)
                {
                    Globals.LoadingScreen(true, i, xlRange.Rows.Count);
                    // Rows with an empty first column are skipped, and a row that fails to parse
                    // is logged and left out, so one bad row does not stop the read.
                    if ((xlRange.Cells[i, 1] as Range).Value2 != null)
                    {
                        try
                        {
                            // Any other empty cell reads as empty text, empty numbers as 0 and
                            // empty flags as False. decimal.Parse uses the
                            // current culture; bool.Parse accepts only "True" or "False", in any
                            // case.
                            string normpos = (xlRange.Cells[i, 1] as Range).get_Value().ToString();
                            string gewerk = ((xlRange.Cells[i, 2] as Range).get_Value() ?? "").ToString();
                            string pos = ((xlRange.Cells[i, 3] as Range).get_Value() ?? "").ToString();
                            string bez = ((xlRange.Cells[i, 4] as Range).get_Value() ?? "").ToString();
                            string menge = ((xlRange.Cells[i, 5] as Range).get_Value() ?? "").ToString() == "" ? "0" : (xlRange.Cells[i, 5] as Range).get_Value().ToString();
                            string einheit = ((xlRange.Cells[i, 6] as Range).get_Value() ?? "").ToString();
                            string ep = ((xlRange.Cells[i, 7] as Range).get_Value() ?? "").ToString() == "" ? "0" : (xlRange.Cells[i, 7] as Range).get_Value().ToString();
                            string gp = ((xlRange.Cells[i, 8] as Range).get_Value() ?? "").ToString() == "" ? "0" : (xlRange.Cells[i, 8] as Range).get_Value().ToString();
                            string alternativFlag = ((xlRange.Cells[i, 9] as Range).get_Value() ?? false).ToString();
                            string bedarfFlag = ((xlRange.Cells[i, 10] as Range).get_Value() ?? false).ToString();
                            string alternative = ((xlRange.Cells[i, 11] as Range).get_Value() ?? "").ToString();
                            string typ = ((xlRange.Cells[i, 12] as Range).get_Value() ?? "").ToString();
                            // Columns 1 to 12 map in order to Norm, Gewerk, Pos, Bezeichnung,
                            // Menge, Einheit, EP, GP, istAlternativ, istBedarf, Alternative and
                            // Typ.
                            Globals.KostenListe.Add(new Globals.Kostenliste
                            {
                                Norm = normpos,
                                Gewerk = gewerk,
                                Pos = pos,
                                Bezeichnung = bez,
                                Menge = decimal.Parse(menge),
                                Einheit = einheit,
                                EP = decimal.Parse(ep),
                                GP = decimal.Parse(gp),
                                istAlternativ = bool.Parse(alternativFlag),
                                istBedarf = bool.Parse(bedarfFlag),
                                Alternative = alternative,
                                Typ = typ
                            });
                        }
                        catch (Exception i1)
                        {
                            Console.WriteLine(i1.Message);
                        }
                    }
                }
                ObjWorkBook.Close(true);
                ObjExcel.Quit();
            }
            catch (Exception e)
            {
                Globals.LoadingScreen(false);
                Console.WriteLine("Fehler in ReadExcel: " + e.Message);
                Globals.KostenListe = bisher;
                return;
            }
            // Runs only after the workbook was read, so the saved file then holds what was read.
            string target = Newtonsoft.Json.JsonConvert.SerializeObject(Globals.KostenListe);
            File.WriteAllText(Path.Combine(Globals.MainDir, "Profiles", Globals.projektSettings.Projekt, "KostenListe.json"), target);
            Console.WriteLine("Kostenliste Count " + Globals.KostenListe.Count);
            Globals.LoadingScreen(false);
            // FillGrids runs on the UI thread; unlike the JSON path, this path does not call
            // Berechne.
            planungskennwerteSeite.Dispatcher.Invoke(new Action(() =>
            {
                planungskennwerteSeite.FillGrids();
            }));
        }
        /// <summary>
        /// Fills the area fields from Globals.auftragSettings and recalculates. For BRI, BGF, NUF
        /// and WF, the planning value is shown when it is positive and differs from the base value;
        /// otherwise the base value is shown. Example: BRI 5,000 with BRI_PLAN 5,200 shows 5,200,
        /// and with BRI_PLAN 0 it shows 5,000.
        /// </summary>
        public void SetzeBRI()
        {
            if (Globals.auftragSettings.BRI_PLAN > 0 && Globals.auftragSettings.BRI_PLAN != Globals.auftragSettings.BRI)
            {
                zKennzBri.Text = Globals.auftragSettings.BRI_PLAN.ToString();
            }
            else
            {
                zKennzBri.Text = Globals.auftragSettings.BRI.ToString();
            }
            if (Globals.auftragSettings.BGF_PLAN > 0 && Globals.auftragSettings.BGF_PLAN != Globals.auftragSettings.BGF)
            {
                zKennzBgf.Text = Globals.auftragSettings.BGF_PLAN.ToString();
            }
            else
            {
                zKennzBgf.Text = Globals.auftragSettings.BGF.ToString();
            }
            if (Globals.auftragSettings.NUF_PLAN > 0 && Globals.auftragSettings.NUF_PLAN != Globals.auftragSettings.NUF)
            {
                zKennzNuf.Text = Globals.auftragSettings.NUF_PLAN.ToString();
            }
            else
            {
                zKennzNuf.Text = Globals.auftragSettings.NUF.ToString();
            }
            if (Globals.auftragSettings.NW_WF_PLAN > 0 && Globals.auftragSettings.NW_WF_PLAN != Globals.auftragSettings.NW_WF)
            {
                zKennzNeWf.Text = Globals.auftragSettings.NW_WF_PLAN.ToString();
            }
            else
            {
                zKennzNeWf.Text = Globals.auftragSettings.NW_WF.ToString();
            }
            zKennFBG.Text = Globals.auftragSettings.FBG.ToString();
            zKennBF.Text = Globals.auftragSettings.BF.ToString();
            zKennTF.Text = Globals.auftragSettings.TF.ToString();
            zKennVF.Text = Globals.auftragSettings.VF.ToString();
            zKennNRI.Text = Globals.auftragSettings.NRI.ToString();
            KRI.Text = Globals.auftragSettings.KRI.ToString();
            zKennKGF.Text = Globals.auftragSettings.KGF.ToString();
            // Berechne runs first, so UBF, NGF and KGF are derived from the new values before the
            // grids are rebuilt.
            Berechne();
            FillGrids();
        }
        /// <summary>
        /// Saves the page's area values into Globals.auftragSettings and writes them for the
        /// current project. BRI, BGF, NUF and WF go into the *_PLAN values, so SetzeBRI shows them
        /// afterwards whenever they differ from the base values.
        /// </summary>
        private void CustomButton_MouseDown_1(object sender, MouseButtonEventArgs e)
        {
            Globals.auftragSettings.BRI_PLAN = zKennzBri.GetDecimal;
            Globals.auftragSettings.BGF_PLAN = zKennzBgf.GetDecimal;
            Globals.auftragSettings.NUF_PLAN = zKennzNuf.GetDecimal;
            Globals.auftragSettings.NW_WF_PLAN = zKennzNeWf.GetDecimal;
            Globals.auftragSettings.FBG = zKennFBG.GetDecimal;
            Globals.auftragSettings.BF = zKennBF.GetDecimal;
            Globals.auftragSettings.TF = zKennTF.GetDecimal;
            Globals.auftragSettings.VF = zKennVF.GetDecimal;
            Globals.auftragSettings.NRI = zKennNRI.GetDecimal;
            Globals.auftragSettings.KRI = KRI.GetDecimal;
            Globals.auftragSettings.KGF = zKennKGF.GetDecimal;
            Globals.auftragSettings.WriteDownSettings(Globals.projektSettings.Projekt);
            Berechne(); FillGrids();
        }
        /// <summary>
        /// Derives three fields, each only when its inputs are positive: UBF = FBG − BF, NGF = NUF
        /// + VF + TF, and KGF = BGF − NGF. NGF is set before KGF reads it: NUF 1,000, VF 150 and TF
        /// 50 give NGF 1,200, and with BGF 1,500 KGF becomes 300.
        /// </summary>
        private void Berechne()
        {
            // Returns while zKennNGF is not set, for example before InitializeComponent has
            // created it.
            if (zKennNGF == null)
                return;
            if (zKennFBG.GetDecimal > 0 && zKennBF.GetDecimal > 0)
            {
                zKennUBF.Text = (zKennFBG.GetDecimal - zKennBF.GetDecimal).ToString();
            }
            if (zKennzNuf.GetDecimal > 0)
            {
                zKennNGF.Text = (zKennzNuf.GetDecimal + zKennVF.GetDecimal + zKennTF.GetDecimal).ToString();
            }
            if (zKennNGF.GetDecimal > 0 && zKennzBgf.GetDecimal > 0)
            {
                zKennKGF.Text = (zKennzBgf.GetDecimal - zKennNGF.GetDecimal).ToString();
            }
        }
        /// <summary>
        /// Recalculates the derived fields on each text input in a field this handler is attached
        /// to.
        /// </summary>
        private void ZKennBF_OnTextInput(object sender, Controls.CustomTextField.TextInput e)
        {
            Berechne();
        }
        /// <summary>
        /// Shows the loading screen, builds the write object on the UI thread, then exports on a
        /// new thread; the export thread hides the loading screen when it finishes.
        /// </summary>
        public void ExportPlanungskennwerte()
        {
            Globals.LoadingScreen(true);
            ErstelleKenntwerteExcel();
            ThreadStateExcelWriter fr = new ThreadStateExcelWriter(PlanungskennwerteExcelWriteObject);
            Thread thread = new Thread(fr.ThreadWriteTWS_Excel_Planungskenn);
            thread.Start();
        }
        /// <summary>
        /// Writes the planning figures into a copy of the Excel template. On construction the write
        /// object is turned into a JObject, so placeholder names can be looked up as property
        /// names. The grid rows come from the page's three lists as they stand at the time of
        /// writing.
        /// </summary>
        public class ThreadStateExcelWriter
        {
            private Globals.PlanungskennwerteExcelWriteObject excelWriteObject;
            public ThreadStateExcelWriter(Globals.PlanungskennwerteExcelWriteObject obj)
            {
                excelWriteObject = obj;
                deserDyn();
            }
            private JObject serialized = new JObject();
            public void deserDyn()
            {
                // Serializing and parsing gives one JSON property per public member of the write
                // object, keyed by its name, for example "KG34_BGF_ne".
                serialized = JObject.Parse(JsonConvert.SerializeObject(excelWriteObject));
            }
            /// <summary>
            /// Copies the template to a working copy, fills it, saves it in the project profile as
            /// a Planungskennwerte file named with the export time, and deletes the working copy.
            /// Rows are processed as a state machine: placeholders come before the first-level
            /// header, then first-, second- and third-level rows follow as their section headers
            /// appear.
            /// </summary>
            public void ThreadWriteTWS_Excel_Planungskenn()
            {
                string target = Path.Combine(Globals.MainDir, "Profiles", Globals.projektSettings.Projekt, "Planungskennwerte-" + DateTime.Now.ToString("dd-MM-yyyy-HH-mm") + ".xlsx");
                string docLoc = Globals.MainDir + "WritingCopyPlanungsKW.xlsx";
                int rowCount = 0;
                int count = 0;
                try
                {
                    // A failed copy is only logged.
                    System.IO.File.Copy(Path.Combine(Globals.MainDir, "Excel", "Vorlage_Planungskennwerte.xlsx"), docLoc, true);
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.Message);
                }
                Application ObjExcel = new Application();
                Workbook ObjWorkBook = ObjExcel.Workbooks.Open(docLoc, 0, true, 5, "", "", true, XlPlatform.xlWindows, "t", false, false, 0, true, 1, 0);
                Worksheet xlWorkSheet = (Worksheet)ObjWorkBook.Worksheets[1];
                Range xlRange = xlWorkSheet.UsedRange;
                rowCount = xlRange.Rows.Count;
                try
                {
                    count++;
                    bool WriteInKG1 = false;
                    bool WriteInKG2 = false;
                    bool WriteInKG3 = false;
                    // Scans from row 4 up to the row before the last used row, and every row
                    // advances the progress counter.
                    for (int i = 4; i < xlRange.Rows.Count; i++)
                    {
                        count++;
                        if (!WriteInKG1 && !WriteInKG2 && !WriteInKG3)
                        {
                            Range ep = (xlRange.Cells[i, 1] as Range).EntireRow;
                            if (ep.get_Value() != null)
                            {
                                object[,] arr = ep.get_Value();
                                int counter = 0;
                                foreach (var o in arr)
                                {
                                    counter++;
                                    if (counter > 10)
                                        break; // dont need to go through whole row to found group
                                    if (o != null && o.ToString().Contains("$"))
                                        break;
                                }

                            }
                        }
                        try
                        {
                            // Before the first-level header, columns 1 to 8 are searched for cells
                            // starting with "$", which are replaced from the write object. A cell
                            // starting with "Kostengruppe (1. Ebene)" switches to first-level mode
                            // and ends the search in that row.
                            if (!WriteInKG1 && !WriteInKG2 && !WriteInKG3)
                            {
                                for (int y = 1; y < 9; y++)
                                {
                                    if ((xlRange.Cells[i, y] as Range).get_Value() != null)
                                    {
                                        string Contain = (xlRange.Cells[i, y] as Range).get_Value().ToString();
                                        if (Contain.StartsWith("$"))
                                        {
                                            SucheSerialized(Contain, (xlRange.Cells[i, y] as Range));
                                        }
                                        if (Contain.StartsWith("Kostengruppe (1. Ebene)"))
                                        {
                                            WriteInKG1 = true;
                                            break;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // In section mode, only rows with a value in column 1 are handled.
                                if ((xlRange.Cells[i, 1] as Range).get_Value() != null)
                                {
                                    // In the first-level section, when the next row has no number
                                    // but contains "Bauwerkskosten (netto)" in column 2, the last
                                    // four KG1Liste items go to rows i + 2 to i + 5, columns 4 to
                                    // 8. Those four items are the summary rows from
                                    // addBauwerkosten.
                                    if ((xlRange.Cells[i + 1, 2] as Range).get_Value() != null && (xlRange.Cells[i + 1, 1] as Range).get_Value() == null && WriteInKG1)
                                    {
                                        if ((xlRange.Cells[i + 1, 2] as Range).get_Value().ToString().Trim().Contains("Bauwerkskosten (netto)"))
                                        {
                                            int counter = planungskennwerteSeite.KG1Liste.Count - 4;
                                            for (int gg = 1; gg <= 4; gg++)
                                            {
                                                (xlRange.Cells[i + 1 + gg, 4] as Range).set_Value(planungskennwerteSeite.KG1Liste[counter].Kosten);
                                                (xlRange.Cells[i + 1 + gg, 5] as Range).set_Value(planungskennwerteSeite.KG1Liste[counter].NUF);
                                                (xlRange.Cells[i + 1 + gg, 6] as Range).set_Value(planungskennwerteSeite.KG1Liste[counter].BGF);
                                                (xlRange.Cells[i + 1 + gg, 7] as Range).set_Value(planungskennwerteSeite.KG1Liste[counter].BRI);
                                                (xlRange.Cells[i + 1 + gg, 8] as Range).set_Value(planungskennwerteSeite.KG1Liste[counter].BWK);
                                                counter++;
                                            }
                                        }
                                    }
                                    // Column 1 holds the group number and column 2 the text
                                    // checked for section headers. An exception anywhere in a row
                                    // is logged by the catch below, and the loop continues with
                                    // the next row.
                                    string nr = (xlRange.Cells[i, 1] as Range).get_Value().ToString();
                                    string encounter = (xlRange.Cells[i, 2] as Range).get_Value().ToString();
                                    // A header switches the section for its own row and the rows
                                    // after it. The sections only move forward, from the first
                                    // level to the second to the third.
                                    if (encounter.StartsWith("Kostengruppe (1. Ebene)"))
                                    {
                                        WriteInKG1 = true;
                                    }
                                    if (encounter.StartsWith("Kostengruppe (2. Ebene)"))
                                    {
                                        WriteInKG1 = false;
                                        WriteInKG2 = true;
                                    }
                                    if (encounter.StartsWith("Kostengruppe (3. Ebene)"))
                                    {
                                        WriteInKG1 = false;
                                        WriteInKG2 = false;
                                        WriteInKG3 = true;
                                    }
                                    // The number in column 1 is looked up in the row list of the
                                    // current section.
                                    if (WriteInKG1)
                                    {
                                        SucheKG(nr, xlRange, i, planungskennwerteSeite.KG1Liste);
                                    }
                                    if (WriteInKG2)
                                    {
                                        SucheKG(nr, xlRange, i, planungskennwerteSeite.KG2Liste);
                                    }
                                    if (WriteInKG3)
                                    {
                                        SucheKG(nr, xlRange, i, planungskennwerteSeite.KG3Liste);
                                    }
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            Console.WriteLine(e.Message);
                        }
                        // Progress counts the rows passed, against the used row count.
                        Globals.LoadingScreen(true, count, rowCount);
                    }
                    xlWorkSheet.SaveAs(target);
                    ObjWorkBook.Close(true);
                    ObjExcel.Quit();
                }
                catch (Exception e)
                {
                    // On a failure outside a single row, Excel is quit and the last row reached is
                    // logged.
                    ObjExcel.Quit();
                    Console.WriteLine(e.Message);
                    Console.WriteLine("Last row: " + count);
                }
                // Reached after both the save path and the outer catch, so the working copy is
                // removed and the loading screen hidden in either case.
                System.IO.File.Delete(docLoc);
                Globals.LoadingScreen(false);
            }
            /// <summary>
            /// Writes the values of the row whose trimmed KG equals the trimmed number into sheet
            /// row rowcount. Which columns it fills depends on which of the page's three lists was
            /// passed, compared by reference. First level: Kosten, NUF, BGF, BRI and BWK go into
            /// columns 4 to 8. Second and third level: column 7 ends up with the net total and
            /// column 8 with the gross total, with "0,00 €" where a value or the whole row is
            /// missing. A missing first-level row leaves the sheet unchanged.
            /// </summary>
            private void SucheKG(string encounter, Range rng, int rowcount, List<GridItems> kG1Liste)
            {
                // Accepts text starting with a digit from 1 to 9, since "$*" may match zero times;
                // header rows and other text are passed over.
                string pt = "^[1-9]+$*";
                if (Regex.Matches(encounter, pt).Count > 0)
                {
                    GridItems ffffff = kG1Liste.Find(x => x.KG.Trim() == encounter.Trim());
                    if (ffffff == null)
                    {
                        if (kG1Liste == planungskennwerteSeite.KG2Liste)
                        {
                            (rng.Cells[rowcount, 7] as Range).set_Value("0,00 €");
                            (rng.Cells[rowcount, 8] as Range).set_Value("0,00 €");
                        }
                        if (kG1Liste == planungskennwerteSeite.KG3Liste)
                        {
                            (rng.Cells[rowcount, 7] as Range).set_Value("0,00 €");
                            (rng.Cells[rowcount, 7] as Range).set_Value("0,00 €");
                            (rng.Cells[rowcount, 8] as Range).set_Value("0,00 €");
                        }
                    }
                    else
                    {
                        if (kG1Liste == planungskennwerteSeite.KG1Liste)
                        {
                            (rng.Cells[rowcount, 4] as Range).set_Value(ffffff.Kosten);
                            (rng.Cells[rowcount, 5] as Range).set_Value(ffffff.NUF);
                            (rng.Cells[rowcount, 6] as Range).set_Value(ffffff.BGF);
                            (rng.Cells[rowcount, 7] as Range).set_Value(ffffff.BRI);
                            (rng.Cells[rowcount, 8] as Range).set_Value(ffffff.BWK);
                        }
                        if (kG1Liste == planungskennwerteSeite.KG2Liste)
                        {
                            (rng.Cells[rowcount, 7] as Range).set_Value(ffffff.Netto != null ? ffffff.Netto : "0,00 €");
                            (rng.Cells[rowcount, 8] as Range).set_Value(ffffff.Brutto != null ? ffffff.Brutto : "0,00 €");
                        }
                        if (kG1Liste == planungskennwerteSeite.KG3Liste)
                        {
                            (rng.Cells[rowcount, 7] as Range).set_Value(ffffff.EP != null ? ffffff.EP : "0,00 €");
                            (rng.Cells[rowcount, 7] as Range).set_Value(ffffff.Netto != null ? ffffff.Netto : "0,00 €");
                            (rng.Cells[rowcount, 8] as Range).set_Value(ffffff.Brutto != null ? ffffff.Brutto : "0,00 €");
                        }
                    }
                }
            }
            /// <summary>
            /// Replaces a placeholder cell with the value of the write-object property named by the
            /// cell text without its "$", so "$BGF" becomes the BGF value. For an unknown name the
            /// JObject indexer returns null and the ToString call throws; the cell keeps its text
            /// and a log line is written.
            /// </summary>
            private void SucheSerialized(string encounter, Range rng)
            {
                try
                {
                    string tocontain = encounter.Replace("$", "");
                    rng.set_Value(serialized[tocontain].ToString());
                }
                catch (Exception)
                {
                    Console.WriteLine(encounter + " - Not found");
                }
            }
        }
        /// <summary>
        /// Starts the export, which reads the page's row lists, so the grids must have been filled
        /// beforehand.
        /// </summary>
        private void CustomButton_MouseDown_3(object sender, MouseButtonEventArgs e)
        {
            ExportPlanungskennwerte();
        }
    }
}
