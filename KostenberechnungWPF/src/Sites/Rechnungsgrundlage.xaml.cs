/*
 * A WPF page that lists the billing entries of the current order and derives the per-phase billed
 * amounts, remaining amounts and payment figures from them. Its totals and shares are read from
 * the static HOAIRechnerSeite.hOAIRechnerSeite page, so that page must exist before this one is
 * built. New entries come from the nine zLph fields or from edited grid rows, and both go into
 * auftragSettings.abrechnungsliste. BerechneOffen then sums that list into the Abgerechnet table
 * and the public Zahlung and Skonto fields. The button handler chains insert, recalculation, table
 * refresh and the invoice export dialog, in that order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using KostenberechnungWPF.Controls;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using static KostenberechnungWPF.Globals;
using static KostenberechnungWPF.Globals.AuftragSettings;

namespace KostenberechnungWPF.Sites
{
    /// <summary>
    /// Interaktionslogik für Rechnungsgrundlage.xaml
    /// </summary>
    public partial class Rechnungsgrundlage : System.Windows.Controls.UserControl
    {

        /// <summary>
        /// Set by the constructor to the instance being built, so it always points to the most
        /// recently constructed page; BerechneOffen reads PreisSumErbracht through it.
        /// </summary>
        public static Rechnungsgrundlage rechnungsgrundlage;

        /// <summary>
        /// Plain holder of a header text, a binding name and a width, filled from the constructor
        /// arguments as they stand.
        /// </summary>
        private class ColumnDatas
        {
            /// <summary>
            /// Maps n to Header, b to Binder and w to ColW; w defaults to 0 when left out.
            /// </summary>
            public ColumnDatas(string n, string b, float w = 0)
            {
                Header = n;
                Binder = b;
                ColW = w;
            }

            public string Header { get; set; }
            public string Binder { get; set; }
            public float ColW { get; set; }
        }



        /// <summary>
        /// Grid column definitions handed to listView.SetupData: a header text and a binding name
        /// per column. The binding names match the AbrechnungsObjekt properties that ToJtokenList
        /// emits and that ToObject reads back, so renaming one side breaks the mapping. Twelve
        /// columns: date, AR, the nine phases and BesondereLeistungen, which is shown under the
        /// shorter header.
        /// </summary>
        List<ColumnData> AbrechnungsObjektColumns = new List<ColumnData>()
        {
            new ColumnData("Datum", "Datum", DataGridContentStyle.DataContent_DataGrid_Left, 100, false, false),
            new ColumnData("AR", "AR", DataGridContentStyle.DataContent_DataGrid_Left, 134.3f, false, false),
            new ColumnData("LPH1", "LPH1", DataGridContentStyle.DataContent_DataGrid_Left, 125.6f, false, false),
            new ColumnData("LPH2", "LPH2", DataGridContentStyle.DataContent_DataGrid_Left, 125.6f, false, false),
            new ColumnData("LPH3", "LPH3", DataGridContentStyle.DataContent_DataGrid_Left, 125.6f, false, false),
            new ColumnData("LPH4", "LPH4", DataGridContentStyle.DataContent_DataGrid_Left, 125.6f, false, false),
            new ColumnData("LPH5", "LPH5", DataGridContentStyle.DataContent_DataGrid_Left, 125.6f, false, false),
            new ColumnData("LPH6", "LPH6", DataGridContentStyle.DataContent_DataGrid_Left, 125.6f, false, false),
            new ColumnData("LPH7", "LPH7", DataGridContentStyle.DataContent_DataGrid_Left, 125.6f, false, false),
            new ColumnData("LPH8", "LPH8", DataGridContentStyle.DataContent_DataGrid_Left, 125.6f, false, false),
            new ColumnData("LPH9", "LPH9", DataGridContentStyle.DataContent_DataGrid_Left, 125.6f, false, false),
            new ColumnData("Bes. Leistungen", "BesondereLeistungen", DataGridContentStyle.DataContent_DataGrid_Left, 0, false, false),

        };
        /// <summary>
        /// Billed total as a percentage of zZuErbraLeist; BerechneOffen sets it and keeps it at 0
        /// when that target is zero.
        /// </summary>
        public decimal SumErbrachtAngProz = 0.0M;
        public decimal Erbracht1 = 0.0M;
        /// <summary>
        /// Field initializers run before the constructor body, so HOAIRechnerSeite.hOAIRechnerSeite
        /// must already be set, or constructing this page throws. Until BerechneOffen succeeds,
        /// Erbracht2 to Erbracht9 keep the zNach values read here and Erbracht1 stays zero.
        /// </summary>
        public decimal Erbracht2 = HOAIRechnerSeite.hOAIRechnerSeite.zNach2.GetDecimal;
        public decimal Erbracht3 = HOAIRechnerSeite.hOAIRechnerSeite.zNach3.GetDecimal;
        public decimal Erbracht4 = HOAIRechnerSeite.hOAIRechnerSeite.zNach4.GetDecimal;
        public decimal Erbracht5 = HOAIRechnerSeite.hOAIRechnerSeite.zNach5.GetDecimal;
        public decimal Erbracht6 = HOAIRechnerSeite.hOAIRechnerSeite.zNach6.GetDecimal;
        public decimal Erbracht7 = HOAIRechnerSeite.hOAIRechnerSeite.zNach7.GetDecimal;
        public decimal Erbracht8 = HOAIRechnerSeite.hOAIRechnerSeite.zNach8.GetDecimal;
        public decimal Erbracht9 = HOAIRechnerSeite.hOAIRechnerSeite.zNach9.GetDecimal;

        /// <summary>
        /// Both start from zNach9 and are overwritten by the first successful BerechneOffen call.
        /// </summary>
        public decimal Erbrachtsumme = HOAIRechnerSeite.hOAIRechnerSeite.zNach9.GetDecimal;
        public decimal PreisSumErbracht = HOAIRechnerSeite.hOAIRechnerSeite.zNach9.GetDecimal;

        /// <summary>
        /// Payment figures written only by BerechneOffen. Zahlungbrutto includes 19 % tax and has
        /// the down payments subtracted. Zahlungnetto and Zahlungmw are derived from it.
        /// </summary>
        public decimal Zahlungbrutto = 0.0M;
        public decimal Zahlungnetto = 0.0M;
        public decimal Zahlungmw = 0.0M;

        /// <summary>
        /// Skonto is 2 % of Zahlungbrutto and is set by BerechneOffen; ZahlungSkonto keeps its
        /// initial zero in this class.
        /// </summary>
        public decimal Skonto = 0.0M;
        public decimal ZahlungSkonto = 0.0M;
        /// <summary>
        /// The order of steps matters. The grid columns are set up before data is loaded. The three
        /// summary tables are filled before the billing table, and the billing table's load runs
        /// BerechneOffen, which needs the HOAI page values.
        /// </summary>
        public Rechnungsgrundlage()
        {
            InitializeComponent();
            // Published before the tables are filled, because BerechneOffen, which
            // Abrechnungstabelle runs, reads PreisSumErbracht through this static.
            rechnungsgrundlage = this;
            // Only the column layout is set up here; the rows arrive through SetData in
            // Abrechnungstabelle.
            listView.SetupData(null, AbrechnungsObjektColumns, false);
            SetsFirstEle();
            Abrechnungstabelle();
            // All nine percentage fields share one handler, so typing into any of them recomputes
            // all nine amount fields in RechneGrundlage.
            zLph1Proc.OnTextInput += ZLph1Proc_OnTextInput;
            zLph2Proc.OnTextInput += ZLph1Proc_OnTextInput;
            zLph3Proc.OnTextInput += ZLph1Proc_OnTextInput;
            zLph4Proc.OnTextInput += ZLph1Proc_OnTextInput;
            zLph5Proc.OnTextInput += ZLph1Proc_OnTextInput;
            zLph6Proc.OnTextInput += ZLph1Proc_OnTextInput;
            zLph7Proc.OnTextInput += ZLph1Proc_OnTextInput;
            zLph8Proc.OnTextInput += ZLph1Proc_OnTextInput;
            zLph9Proc.OnTextInput += ZLph1Proc_OnTextInput;


            // The nine amount fields share a handler that does nothing, so edits there trigger no
            // recalculation until the button is pressed.
            zLph1.OnTextInput += ZLph1_OnTextInput;
            zLph2.OnTextInput += ZLph1_OnTextInput;
            zLph3.OnTextInput += ZLph1_OnTextInput;
            zLph4.OnTextInput += ZLph1_OnTextInput;
            zLph5.OnTextInput += ZLph1_OnTextInput;
            zLph6.OnTextInput += ZLph1_OnTextInput;
            zLph7.OnTextInput += ZLph1_OnTextInput;
            zLph8.OnTextInput += ZLph1_OnTextInput;
            zLph9.OnTextInput += ZLph1_OnTextInput;

            // Edits committed in the grid are turned back into AbrechnungsObjekt entries and
            // stored by ListView_onRowEditingEnded.
            listView.onRowEditingEnded +=  ListView_onRowEditingEnded;


        }

        private void ZLph1_OnTextInput(object sender, CustomTextField.TextInput e)
        {
            
        }

        /// <summary>
        /// Builds a billing entry from the nine amount fields and adds it to, or replaces it in,
        /// auftragSettings.abrechnungsliste. It then saves and reloads the settings and refreshes
        /// the figures and the grid. If the fields sum to zero or less, it returns at once and the
        /// fields keep their text.
        /// </summary>
        private void InsertNewGrundlage()
        {
            


            // GetDecimal is read once per field, before the fields are reset below; reading it
            // after the reset would give zero.
            decimal zlph1 = zLph1.GetDecimal;
            decimal zlph2 = zLph2.GetDecimal;
            decimal zlph3 = zLph3.GetDecimal;
            decimal zlph4 = zLph4.GetDecimal;
            decimal zlph5 = zLph5.GetDecimal;
            decimal zlph6 = zLph6.GetDecimal;
            decimal zlph7 = zLph7.GetDecimal;
            decimal zlph8 = zLph8.GetDecimal;
            decimal zlph9 = zLph9.GetDecimal;

            // Only the sum is checked, so a single negative phase passes as long as the total is
            // positive. For example, 500 and −100 add up to 400 and create an entry.
            if (zlph1 + zlph2 + zlph3 + zlph4 + zlph5 + zlph6 + zlph7 + zlph8 + zlph9 <= 0)
                return;

            // BesondereLeistungen is always "0,00" for entries created here; only grid edits can
            // set it.
            var newObj = new AbrechnungsObjekt();
            newObj.BesondereLeistungen = "0,00";

            // An empty AR is replaced by the number that getArnummer produces for this object.
            if (newObj.AR.Length < 1)
            {
                newObj.AR = newObj.getArnummer();
            }

            // Amounts are stored as text in the masked format, and BerechneOffen later parses them
            // back with decimal.Parse.
            newObj.LPH1 = Globals.DecimalToMask(zlph1, false);
            newObj.LPH2 = Globals.DecimalToMask(zlph2, false);
            newObj.LPH3 = Globals.DecimalToMask(zlph3, false);
            newObj.LPH4 = Globals.DecimalToMask(zlph4, false);
            newObj.LPH5 = Globals.DecimalToMask(zlph5, false);
            newObj.LPH6 = Globals.DecimalToMask(zlph6, false);
            newObj.LPH7 = Globals.DecimalToMask(zlph7, false);
            newObj.LPH8 = Globals.DecimalToMask(zlph8, false);
            newObj.LPH9 = Globals.DecimalToMask(zlph9, false);

            // Clears the input fields after their values have been copied into the entry, ready
            // for the next entry.
            zLph1.Text="0,00";
            zLph2.Text="0,00";
            zLph3.Text="0,00";
            zLph4.Text="0,00";
            zLph5.Text="0,00";
            zLph6.Text="0,00";
            zLph7.Text="0,00";
            zLph8.Text="0,00";
            zLph9.Text="0,00";


            // IDs of zero or less are treated as new and appended. A positive ID must already be
            // in the list: otherwise Find returns null, IndexOf gives −1 and the indexer throws.
            if (newObj.ID_CRech <= 0)
            {
                auftragSettings.abrechnungsliste.Add(newObj);
                
            }
            else
            {
                AbrechnungsObjekt res = auftragSettings.abrechnungsliste.Find(delegate (AbrechnungsObjekt x) { return x.ID_CRech == newObj.ID_CRech; });
                auftragSettings.abrechnungsliste[auftragSettings.abrechnungsliste.IndexOf(res)] = newObj;
            }

            // The list is written out under the current project and then read back for the order's
            // AufGw_ID, so the in-memory list is rebuilt from what was saved.
            auftragSettings.WriteDownSettings(projektSettings.Projekt);
            auftragSettings.ReadSettings(auftragSettings.AufGw_ID.ToString());
            // Recalculates the figures from the reloaded list. Abrechnungstabelle below runs
            // BerechneOffen again when the list is not empty.
            BerechneOffen();
            Abrechnungstabelle();




        }

        /// <summary>
        /// Fired by any of the nine percentage fields.
        /// </summary>
        private void ZLph1Proc_OnTextInput(object sender, CustomTextField.TextInput e)
        {
            RechneGrundlage();
        }

        /// <summary>
        /// Sets each phase's amount field to the total fee times that phase's offered share times
        /// the percentage typed for the phase. For example, with zLeiGesHo2 at 200000 and both
        /// Percentage values at 0.02 and 0.5, zLph1 becomes 2000. The result uses plain ToString,
        /// not DecimalToMask, so its text follows the current culture's decimal format.
        /// </summary>
        public void RechneGrundlage()
        {
  
            zLph1.Text = (HOAIRechnerSeite.hOAIRechnerSeite.zLeiGesHo2.GetDecimal * HOAIRechnerSeite.hOAIRechnerSeite.zAngeb1.Percentage * zLph1Proc.Percentage).ToString();
            zLph2.Text = (HOAIRechnerSeite.hOAIRechnerSeite.zLeiGesHo2.GetDecimal * HOAIRechnerSeite.hOAIRechnerSeite.zAngeb2.Percentage * zLph2Proc.Percentage).ToString();
            zLph3.Text = (HOAIRechnerSeite.hOAIRechnerSeite.zLeiGesHo2.GetDecimal * HOAIRechnerSeite.hOAIRechnerSeite.zAngeb3.Percentage * zLph3Proc.Percentage).ToString();
            zLph4.Text = (HOAIRechnerSeite.hOAIRechnerSeite.zLeiGesHo2.GetDecimal * HOAIRechnerSeite.hOAIRechnerSeite.zAngeb4.Percentage * zLph4Proc.Percentage).ToString();
            zLph5.Text = (HOAIRechnerSeite.hOAIRechnerSeite.zLeiGesHo2.GetDecimal * HOAIRechnerSeite.hOAIRechnerSeite.zAngeb5.Percentage * zLph5Proc.Percentage).ToString();
            zLph6.Text = (HOAIRechnerSeite.hOAIRechnerSeite.zLeiGesHo2.GetDecimal * HOAIRechnerSeite.hOAIRechnerSeite.zAngeb6.Percentage * zLph6Proc.Percentage).ToString();
            zLph7.Text = (HOAIRechnerSeite.hOAIRechnerSeite.zLeiGesHo2.GetDecimal * HOAIRechnerSeite.hOAIRechnerSeite.zAngeb7.Percentage * zLph7Proc.Percentage).ToString();
            zLph8.Text = (HOAIRechnerSeite.hOAIRechnerSeite.zLeiGesHo2.GetDecimal * HOAIRechnerSeite.hOAIRechnerSeite.zAngeb8.Percentage * zLph8Proc.Percentage).ToString();
            zLph9.Text = (HOAIRechnerSeite.hOAIRechnerSeite.zLeiGesHo2.GetDecimal * HOAIRechnerSeite.hOAIRechnerSeite.zAngeb9.Percentage * zLph9Proc.Percentage).ToString();
        }

        /// <summary>
        /// Fills the three read-only summary tables: LPHGesamt, Angebot and Nachlass. Every value
        /// is a snapshot of the HOAI page at call time, so the tables change only when this method
        /// runs again.
        /// </summary>
        public void SetsFirstEle()
        {
            // Fixed phase shares, in order: the total and then phases 1 to 9. The nine phase
            // shares add up to 100 (2+7+15+3+25+10+4+32+2).
            CustomTableRowIndex.GridClass order = new CustomTableRowIndex.GridClass("%",
                "100",
                 "2",
                "7",
                "15",
               "3",
                "25",
               "10",
                "4",
                "32",
               "2");

            // Euro row that matches the fixed shares above. For example, a zLeiGesHo2 of 100000
            // gives 2000, 7000, 15000 and so on, and the phase cells add up to the total cell.
            CustomTableRowIndex.GridClass order2 = new CustomTableRowIndex.GridClass("€",
            Globals.DecimalToMask(HOAIRechnerSeite.hOAIRechnerSeite.zLeiGesHo2.GetDecimal, false),
             Globals.DecimalToMask(HOAIRechnerSeite.hOAIRechnerSeite.zLeiGesHo2.GetDecimal * 0.02M, true),
            Globals.DecimalToMask(HOAIRechnerSeite.hOAIRechnerSeite.zLeiGesHo2.GetDecimal * 0.07M, true),
            Globals.DecimalToMask(HOAIRechnerSeite.hOAIRechnerSeite.zLeiGesHo2.GetDecimal * 0.15M, true),
            Globals.DecimalToMask(HOAIRechnerSeite.hOAIRechnerSeite.zLeiGesHo2.GetDecimal * 0.03M, true),
            Globals.DecimalToMask(HOAIRechnerSeite.hOAIRechnerSeite.zLeiGesHo2.GetDecimal * 0.25M, true),
            Globals.DecimalToMask(HOAIRechnerSeite.hOAIRechnerSeite.zLeiGesHo2.GetDecimal * 0.10M, true),
            Globals.DecimalToMask(HOAIRechnerSeite.hOAIRechnerSeite.zLeiGesHo2.GetDecimal * 0.04M, true),
            Globals.DecimalToMask(HOAIRechnerSeite.hOAIRechnerSeite.zLeiGesHo2.GetDecimal * 0.32M, true),
            Globals.DecimalToMask(HOAIRechnerSeite.hOAIRechnerSeite.zLeiGesHo2.GetDecimal * 0.02M, true));

            List<CustomTableRowIndex.GridClass> gridClasses = new List<CustomTableRowIndex.GridClass>();
            gridClasses.Add(order);
            gridClasses.Add(order2);
            LPHGesamt.SetItems(gridClasses);


            // Offer shares as the HOAI page holds them: the total share first, then one per phase.
            CustomTableRowIndex.GridClass order3 = new CustomTableRowIndex.GridClass("%",
                HOAIRechnerSeite.hOAIRechnerSeite.zLeiGesHoPro.GetDecimal.ToString(),
                 HOAIRechnerSeite.hOAIRechnerSeite.zLeiPh1Pro.GetDecimal.ToString(),
                HOAIRechnerSeite.hOAIRechnerSeite.zLeiPh2Pro.GetDecimal.ToString(),
                HOAIRechnerSeite.hOAIRechnerSeite.zLeiPh3Pro.GetDecimal.ToString(),
               HOAIRechnerSeite.hOAIRechnerSeite.zLeiPh4Pro.GetDecimal.ToString(),
                HOAIRechnerSeite.hOAIRechnerSeite.zLeiPh5Pro.GetDecimal.ToString(),
               HOAIRechnerSeite.hOAIRechnerSeite.zLeiPh6Pro.GetDecimal.ToString(),
                HOAIRechnerSeite.hOAIRechnerSeite.zLeiPh7Pro.GetDecimal.ToString(),
               HOAIRechnerSeite.hOAIRechnerSeite.zLeiPh8Pro.GetDecimal.ToString(),
                HOAIRechnerSeite.hOAIRechnerSeite.zLeiPh9Pro.GetDecimal.ToString());

            // The total cell shows zLeiGesHo, while the phase cells are computed from zLeiGesHo2
            // times each phase share, so the phase cells need not add up to the total cell.
            CustomTableRowIndex.GridClass order4 = new CustomTableRowIndex.GridClass("€",
            Globals.DecimalToMask(HOAIRechnerSeite.hOAIRechnerSeite.zLeiGesHo.GetDecimal, false),
            Globals.DecimalToMask(HOAIRechnerSeite.hOAIRechnerSeite.zLeiGesHo2.GetDecimal * HOAIRechnerSeite.hOAIRechnerSeite.zLeiPh1Pro.Percentage, true),
            Globals.DecimalToMask(HOAIRechnerSeite.hOAIRechnerSeite.zLeiGesHo2.GetDecimal * HOAIRechnerSeite.hOAIRechnerSeite.zLeiPh2Pro.Percentage, true),
            Globals.DecimalToMask(HOAIRechnerSeite.hOAIRechnerSeite.zLeiGesHo2.GetDecimal * HOAIRechnerSeite.hOAIRechnerSeite.zLeiPh3Pro.Percentage, true),
            Globals.DecimalToMask(HOAIRechnerSeite.hOAIRechnerSeite.zLeiGesHo2.GetDecimal * HOAIRechnerSeite.hOAIRechnerSeite.zLeiPh4Pro.Percentage, true),
             Globals.DecimalToMask(HOAIRechnerSeite.hOAIRechnerSeite.zLeiGesHo2.GetDecimal * HOAIRechnerSeite.hOAIRechnerSeite.zLeiPh5Pro.Percentage, true),
            Globals.DecimalToMask(HOAIRechnerSeite.hOAIRechnerSeite.zLeiGesHo2.GetDecimal * HOAIRechnerSeite.hOAIRechnerSeite.zLeiPh6Pro.Percentage, true),
            Globals.DecimalToMask(HOAIRechnerSeite.hOAIRechnerSeite.zLeiGesHo2.GetDecimal * HOAIRechnerSeite.hOAIRechnerSeite.zLeiPh7Pro.Percentage, true),
             Globals.DecimalToMask(HOAIRechnerSeite.hOAIRechnerSeite.zLeiGesHo2.GetDecimal * HOAIRechnerSeite.hOAIRechnerSeite.zLeiPh8Pro.Percentage, true),
             Globals.DecimalToMask(HOAIRechnerSeite.hOAIRechnerSeite.zLeiGesHo2.GetDecimal * HOAIRechnerSeite.hOAIRechnerSeite.zLeiPh9Pro.Percentage, true)

            );

            List<CustomTableRowIndex.GridClass> gridClasses1 = new List<CustomTableRowIndex.GridClass>();
            gridClasses1.Add(order3);
            gridClasses1.Add(order4);
            Angebot.SetItems(gridClasses1);

            // Nachlass holds three rows: the zNach percentages, the zAngeb percentages and the
            // euro amounts of the zAngeb row.
            CustomTableRowIndex.GridClass order5 = new CustomTableRowIndex.GridClass("%",
                HOAIRechnerSeite.hOAIRechnerSeite.zNachGesPro.GetDecimal.ToString(),
                 HOAIRechnerSeite.hOAIRechnerSeite.zNach1.GetDecimal.ToString(),
                HOAIRechnerSeite.hOAIRechnerSeite.zNach2.GetDecimal.ToString(),
                HOAIRechnerSeite.hOAIRechnerSeite.zNach3.GetDecimal.ToString(),
               HOAIRechnerSeite.hOAIRechnerSeite.zNach4.GetDecimal.ToString(),
                HOAIRechnerSeite.hOAIRechnerSeite.zNach5.GetDecimal.ToString(),
               HOAIRechnerSeite.hOAIRechnerSeite.zNach6.GetDecimal.ToString(),
                HOAIRechnerSeite.hOAIRechnerSeite.zNach7.GetDecimal.ToString(),
               HOAIRechnerSeite.hOAIRechnerSeite.zNach8.GetDecimal.ToString(),
                HOAIRechnerSeite.hOAIRechnerSeite.zNach9.GetDecimal.ToString());

            CustomTableRowIndex.GridClass order6 = new CustomTableRowIndex.GridClass("%",
              HOAIRechnerSeite.hOAIRechnerSeite.zZuErbraLeistProz.GetDecimal.ToString(),
                 HOAIRechnerSeite.hOAIRechnerSeite.zAngeb1.GetDecimal.ToString(),
                HOAIRechnerSeite.hOAIRechnerSeite.zAngeb2.GetDecimal.ToString(),
                HOAIRechnerSeite.hOAIRechnerSeite.zAngeb3.GetDecimal.ToString(),
               HOAIRechnerSeite.hOAIRechnerSeite.zAngeb4.GetDecimal.ToString(),
                HOAIRechnerSeite.hOAIRechnerSeite.zAngeb5.GetDecimal.ToString(),
               HOAIRechnerSeite.hOAIRechnerSeite.zAngeb6.GetDecimal.ToString(),
                HOAIRechnerSeite.hOAIRechnerSeite.zAngeb7.GetDecimal.ToString(),
               HOAIRechnerSeite.hOAIRechnerSeite.zAngeb8.GetDecimal.ToString(),
                HOAIRechnerSeite.hOAIRechnerSeite.zAngeb9.GetDecimal.ToString());

            // The phase cells are the same per-phase targets that BerechneOffen uses as divisors
            // and as the base for the open amounts.
            CustomTableRowIndex.GridClass order7 = new CustomTableRowIndex.GridClass("€",
            Globals.DecimalToMask(HOAIRechnerSeite.hOAIRechnerSeite.zZuErbraLeist.GetDecimal, false),
            Globals.DecimalToMask(HOAIRechnerSeite.hOAIRechnerSeite.zLeiGesHo2.GetDecimal * HOAIRechnerSeite.hOAIRechnerSeite.zAngeb1.Percentage, true),
            Globals.DecimalToMask(HOAIRechnerSeite.hOAIRechnerSeite.zLeiGesHo2.GetDecimal * HOAIRechnerSeite.hOAIRechnerSeite.zAngeb2.Percentage, true),
            Globals.DecimalToMask(HOAIRechnerSeite.hOAIRechnerSeite.zLeiGesHo2.GetDecimal * HOAIRechnerSeite.hOAIRechnerSeite.zAngeb3.Percentage, true),
            Globals.DecimalToMask(HOAIRechnerSeite.hOAIRechnerSeite.zLeiGesHo2.GetDecimal * HOAIRechnerSeite.hOAIRechnerSeite.zAngeb4.Percentage, true),
             Globals.DecimalToMask(HOAIRechnerSeite.hOAIRechnerSeite.zLeiGesHo2.GetDecimal * HOAIRechnerSeite.hOAIRechnerSeite.zAngeb5.Percentage, true),
            Globals.DecimalToMask(HOAIRechnerSeite.hOAIRechnerSeite.zLeiGesHo2.GetDecimal * HOAIRechnerSeite.hOAIRechnerSeite.zAngeb6.Percentage, true),
            Globals.DecimalToMask(HOAIRechnerSeite.hOAIRechnerSeite.zLeiGesHo2.GetDecimal * HOAIRechnerSeite.hOAIRechnerSeite.zAngeb7.Percentage, true),
             Globals.DecimalToMask(HOAIRechnerSeite.hOAIRechnerSeite.zLeiGesHo2.GetDecimal * HOAIRechnerSeite.hOAIRechnerSeite.zAngeb8.Percentage, true),
              Globals.DecimalToMask(HOAIRechnerSeite.hOAIRechnerSeite.zLeiGesHo2.GetDecimal * HOAIRechnerSeite.hOAIRechnerSeite.zAngeb9.Percentage, true)
            );


            List<CustomTableRowIndex.GridClass> gridClasses2 = new List<CustomTableRowIndex.GridClass>();
            gridClasses2.Add(order5);
            gridClasses2.Add(order6);
            gridClasses2.Add(order7);
            Nachlass.SetItems(gridClasses2);

        }

        /// <summary>
        /// Pushes the current billing list into the grid and recalculates it if it has entries.
        /// With an empty list, the Abgerechnet table and payment fields keep their previous values.
        /// </summary>
        public void Abrechnungstabelle()
        {
            // The entries are converted to JSON tokens for the grid. ListView_onRowEditingEnded
            // expects a JObject back from each edited row.
            listView.SetData(AbrechnungsObjekt.ToJtokenList(auftragSettings.abrechnungsliste), true);


            if(auftragSettings.abrechnungsliste.Count > 0)
            {
                BerechneOffen();
            }



        }

        /// <summary>
        /// Turns a finished grid row edit into an AbrechnungsObjekt, fills its empty fields, adds
        /// or replaces it in the list by ID, stores it in the database and recalculates. The grid
        /// itself is not reloaded here.
        /// </summary>
        private void ListView_onRowEditingEnded(object sender, CustomTable.RowEdited e)
        {
           // The cast assumes each row item is a JObject, as supplied by Abrechnungstabelle; any
           // other item type throws here.
           JObject obj = (JObject)e.GridRow.Item;
            // A row with no properties, such as an empty new row, is skipped and nothing is
            // stored.
            if (!obj.HasValues)
            {
                return;
            }

            // Properties are matched by name, so the grid's binding names in
            // AbrechnungsObjektColumns decide what ends up in the object.
            AbrechnungsObjekt newObj = obj.ToObject<AbrechnungsObjekt>();

            if (newObj.AR.Length < 1)
            {
                newObj.AR = newObj.getArnummer();
            }

            // Empty phase cells become "0,00", so each phase gets a value when the list is saved
            // and summed. A null value would fail on Length before this check.
            if(newObj.LPH1.Length < 1)
            {
                newObj.LPH1 = "0,00";
            }

            if (newObj.LPH2.Length < 1)
            {
                newObj.LPH2 = "0,00";
            }

            if (newObj.LPH3.Length < 1)
            {
                newObj.LPH3 = "0,00";
            }

            if (newObj.LPH4.Length < 1)
            {
                newObj.LPH4 = "0,00";
            }

            if (newObj.LPH5.Length < 1)
            {
                newObj.LPH5 = "0,00";
            }

            if (newObj.LPH6.Length < 1)
            {
                newObj.LPH6 = "0,00";
            }

            if (newObj.LPH7.Length < 1)
            {
                newObj.LPH7 = "0,00";
            }
            if (newObj.LPH8.Length < 1)
            {
                newObj.LPH8 = "0,00";
            }

            if (newObj.LPH9.Length < 1)
            {
                newObj.LPH9 = "0,00";
            }

            


            // The same add-or-replace rule as in InsertNewGrundlage applies: a positive ID that is
            // not in the list makes the indexer throw.
            if (newObj.ID_CRech <= 0)
            {
                auftragSettings.abrechnungsliste.Add(newObj);
            }
            else
            {
                AbrechnungsObjekt res = auftragSettings.abrechnungsliste.Find(delegate (AbrechnungsObjekt x) { return x.ID_CRech == newObj.ID_CRech; });
                auftragSettings.abrechnungsliste[auftragSettings.abrechnungsliste.IndexOf(res)] = newObj;
            }

            // Unlike InsertNewGrundlage, this path saves the single entry through DatabaseHandler,
            // keyed by the order's ID_CAftr, instead of writing and rereading the whole settings.
            DatabaseHandler.UpdateRechnungsObjekt(newObj, auftragSettings.ID_CAftr);
            // The return value is ignored, so a failed recalculation here leaves only the console
            // message.
            BerechneOffen();
        }

        /// <summary>
        /// Sums the billed amounts per phase over all entries and refreshes the Abgerechnet rows
        /// and the payment figures. Any exception, such as an unparsable amount or a page instance
        /// that is not set, is written to the console and false is returned. The fields assigned
        /// before the failure keep their new values, and the rest keep their old ones.
        /// </summary>
        public bool BerechneOffen()
        {
            try
            {
                // Running totals, one per phase, summed over all entries.
                decimal erblph1 = 0.0M;
                decimal erblph2 = 0.0M;
                decimal erblph3 = 0.0M;
                decimal erblph4 = 0.0M;
                decimal erblph5 = 0.0M;
                decimal erblph6 = 0.0M;
                decimal erblph7 = 0.0M;
                decimal erblph8 = 0.0M;
                decimal erblph9 = 0.0M;



                decimal summe = 0.0M;

                foreach (AbrechnungsObjekt obj in auftragSettings.abrechnungsliste)
                {
                    // A null phase adds nothing. A non-null text that decimal.Parse cannot read,
                    // under the current culture, throws and ends the whole calculation in the
                    // catch block.
                    if (obj.LPH1 != null)
                        erblph1 += decimal.Parse(obj.LPH1);
                    if (obj.LPH2 != null)
                        erblph2 += decimal.Parse(obj.LPH2);
                    if (obj.LPH3 != null)
                        erblph3 += decimal.Parse(obj.LPH3);
                    if (obj.LPH4 != null)
                        erblph4 += decimal.Parse(obj.LPH4);
                    if (obj.LPH5 != null)
                        erblph5 += decimal.Parse(obj.LPH5);
                    if (obj.LPH6 != null)
                        erblph6 += decimal.Parse(obj.LPH6);
                    if (obj.LPH7 != null)
                        erblph7 += decimal.Parse(obj.LPH7);
                    if (obj.LPH8 != null)
                        erblph8 += decimal.Parse(obj.LPH8);
                    if (obj.LPH9 != null)
                        erblph9 += decimal.Parse(obj.LPH9);
                }

                // Billed total over all phases. For example, entries with 1000 and 500 in LPH1 and
                // 2000 in LPH2 give erblph1 1500, erblph2 2000 and summe 3500.
                summe = erblph1 + erblph2 + erblph3 + erblph4 + erblph5 + erblph6 + erblph7 + erblph8 + erblph9;
                // Zero targets are guarded to avoid dividing by zero. For example, summe 3500 with
                // zZuErbraLeist 35000 gives 10 (%).
                SumErbrachtAngProz = HOAIRechnerSeite.hOAIRechnerSeite.zZuErbraLeist.GetDecimal == 0 ? 0.0M : ((summe * 100) / HOAIRechnerSeite.hOAIRechnerSeite.zZuErbraLeist.GetDecimal);
                // First row: billed share in percent, the total against zZuErbraLeist and each
                // phase against its target zLeiGesHo2 × zAngebN.Percentage. For example, 1500
                // billed against 200000 × 0.02 = 4000 shows 37.5. A phase whose target is zero
                // shows 0.
                CustomTableRowIndex.GridClass drittRow = new CustomTableRowIndex.GridClass("%",
                    Globals.DecimalToMask(HOAIRechnerSeite.hOAIRechnerSeite.zZuErbraLeist.GetDecimal == 0 ? 0.0M : ((summe * 100) / HOAIRechnerSeite.hOAIRechnerSeite.zZuErbraLeist.GetDecimal), false),
                    Globals.DecimalToMask(HOAIRechnerSeite.hOAIRechnerSeite.zAngeb1.Percentage == 0 || HOAIRechnerSeite.hOAIRechnerSeite.zLeiGesHo2.GetDecimal == 0 ? 0.0M : ((erblph1 * 100) / (HOAIRechnerSeite.hOAIRechnerSeite.zLeiGesHo2.GetDecimal * HOAIRechnerSeite.hOAIRechnerSeite.zAngeb1.Percentage)), false),
                    Globals.DecimalToMask(HOAIRechnerSeite.hOAIRechnerSeite.zAngeb2.Percentage == 0 || HOAIRechnerSeite.hOAIRechnerSeite.zLeiGesHo2.GetDecimal == 0 ? 0.0M : ((erblph2 * 100) / (HOAIRechnerSeite.hOAIRechnerSeite.zLeiGesHo2.GetDecimal * HOAIRechnerSeite.hOAIRechnerSeite.zAngeb2.Percentage)), false),
                    Globals.DecimalToMask(HOAIRechnerSeite.hOAIRechnerSeite.zAngeb3.Percentage == 0 || HOAIRechnerSeite.hOAIRechnerSeite.zLeiGesHo2.GetDecimal == 0 ? 0.0M : ((erblph3 * 100) / (HOAIRechnerSeite.hOAIRechnerSeite.zLeiGesHo2.GetDecimal * HOAIRechnerSeite.hOAIRechnerSeite.zAngeb3.Percentage)), false),
                    Globals.DecimalToMask(HOAIRechnerSeite.hOAIRechnerSeite.zAngeb4.Percentage == 0 || HOAIRechnerSeite.hOAIRechnerSeite.zLeiGesHo2.GetDecimal == 0 ? 0.0M : ((erblph4 * 100) / (HOAIRechnerSeite.hOAIRechnerSeite.zLeiGesHo2.GetDecimal * HOAIRechnerSeite.hOAIRechnerSeite.zAngeb4.Percentage)), false),
                    Globals.DecimalToMask(HOAIRechnerSeite.hOAIRechnerSeite.zAngeb5.Percentage == 0 || HOAIRechnerSeite.hOAIRechnerSeite.zLeiGesHo2.GetDecimal == 0 ? 0.0M : ((erblph5 * 100) / (HOAIRechnerSeite.hOAIRechnerSeite.zLeiGesHo2.GetDecimal * HOAIRechnerSeite.hOAIRechnerSeite.zAngeb5.Percentage)), false),
                    Globals.DecimalToMask(HOAIRechnerSeite.hOAIRechnerSeite.zAngeb6.Percentage == 0 || HOAIRechnerSeite.hOAIRechnerSeite.zLeiGesHo2.GetDecimal == 0 ? 0.0M : ((erblph6 * 100) / (HOAIRechnerSeite.hOAIRechnerSeite.zLeiGesHo2.GetDecimal * HOAIRechnerSeite.hOAIRechnerSeite.zAngeb6.Percentage)), false),
                    Globals.DecimalToMask(HOAIRechnerSeite.hOAIRechnerSeite.zAngeb7.Percentage == 0 || HOAIRechnerSeite.hOAIRechnerSeite.zLeiGesHo2.GetDecimal == 0 ? 0.0M : ((erblph7 * 100) / (HOAIRechnerSeite.hOAIRechnerSeite.zLeiGesHo2.GetDecimal * HOAIRechnerSeite.hOAIRechnerSeite.zAngeb7.Percentage)), false),
                    Globals.DecimalToMask(HOAIRechnerSeite.hOAIRechnerSeite.zAngeb8.Percentage == 0 || HOAIRechnerSeite.hOAIRechnerSeite.zLeiGesHo2.GetDecimal == 0 ? 0.0M : ((erblph8 * 100) / (HOAIRechnerSeite.hOAIRechnerSeite.zLeiGesHo2.GetDecimal * HOAIRechnerSeite.hOAIRechnerSeite.zAngeb8.Percentage)), false),
                    Globals.DecimalToMask(HOAIRechnerSeite.hOAIRechnerSeite.zAngeb9.Percentage == 0 || HOAIRechnerSeite.hOAIRechnerSeite.zLeiGesHo2.GetDecimal == 0 ? 0.0M : ((erblph9 * 100) / (HOAIRechnerSeite.hOAIRechnerSeite.zLeiGesHo2.GetDecimal * HOAIRechnerSeite.hOAIRechnerSeite.zAngeb9.Percentage)), false)
    );

                // Second row: billed euros, the total first and then per phase.
                CustomTableRowIndex.GridClass secondRow = new CustomTableRowIndex.GridClass("€",
                   Globals.DecimalToMask(summe, false),
                  Globals.DecimalToMask(erblph1, true),
                Globals.DecimalToMask(erblph2, true),
                Globals.DecimalToMask(erblph3, true),
                Globals.DecimalToMask(erblph4, true),
                Globals.DecimalToMask(erblph5, true),
                Globals.DecimalToMask(erblph6, true),
                Globals.DecimalToMask(erblph7, true),
                Globals.DecimalToMask(erblph8, true),
                       Globals.DecimalToMask(erblph9, true)
                   );

                // Third row: open euros, each target minus what was billed. It can go negative
                // when more was billed than the target, for example 4000 − 4500 shows −500.
                CustomTableRowIndex.GridClass firstRow = new CustomTableRowIndex.GridClass("€",
                       Globals.DecimalToMask(HOAIRechnerSeite.hOAIRechnerSeite.zZuErbraLeist.GetDecimal - summe, true),
                      Globals.DecimalToMask(HOAIRechnerSeite.hOAIRechnerSeite.zLeiGesHo2.GetDecimal * HOAIRechnerSeite.hOAIRechnerSeite.zAngeb1.Percentage - erblph1, true),
                Globals.DecimalToMask(HOAIRechnerSeite.hOAIRechnerSeite.zLeiGesHo2.GetDecimal * HOAIRechnerSeite.hOAIRechnerSeite.zAngeb2.Percentage - erblph2, true),
                Globals.DecimalToMask(HOAIRechnerSeite.hOAIRechnerSeite.zLeiGesHo2.GetDecimal * HOAIRechnerSeite.hOAIRechnerSeite.zAngeb3.Percentage - erblph3, true),
                Globals.DecimalToMask(HOAIRechnerSeite.hOAIRechnerSeite.zLeiGesHo2.GetDecimal * HOAIRechnerSeite.hOAIRechnerSeite.zAngeb4.Percentage - erblph4, true),
                Globals.DecimalToMask(HOAIRechnerSeite.hOAIRechnerSeite.zLeiGesHo2.GetDecimal * HOAIRechnerSeite.hOAIRechnerSeite.zAngeb5.Percentage - erblph5, true),
                Globals.DecimalToMask(HOAIRechnerSeite.hOAIRechnerSeite.zLeiGesHo2.GetDecimal * HOAIRechnerSeite.hOAIRechnerSeite.zAngeb6.Percentage - erblph6, true),
                Globals.DecimalToMask(HOAIRechnerSeite.hOAIRechnerSeite.zLeiGesHo2.GetDecimal * HOAIRechnerSeite.hOAIRechnerSeite.zAngeb7.Percentage - erblph7, true),
                Globals.DecimalToMask(HOAIRechnerSeite.hOAIRechnerSeite.zLeiGesHo2.GetDecimal * HOAIRechnerSeite.hOAIRechnerSeite.zAngeb8.Percentage - erblph8, true),
                                       Globals.DecimalToMask(HOAIRechnerSeite.hOAIRechnerSeite.zLeiGesHo2.GetDecimal * HOAIRechnerSeite.hOAIRechnerSeite.zAngeb9.Percentage - erblph9, true)
                   );

                // Each phase's billed percentage is scaled back by its offered share, which comes
                // to erblphN × 100 / zLeiGesHo2. For example, 1500 against 200000 gives 37.5 ×
                // 0.02 = 0.75. A phase whose share or total fee is zero contributes 0 even if
                // amounts were billed in it.
                Erbracht1 = HOAIRechnerSeite.hOAIRechnerSeite.zAngeb1.Percentage == 0 || HOAIRechnerSeite.hOAIRechnerSeite.zLeiGesHo2.GetDecimal == 0 ? 0.0M : ((erblph1 * 100) / (HOAIRechnerSeite.hOAIRechnerSeite.zLeiGesHo2.GetDecimal * HOAIRechnerSeite.hOAIRechnerSeite.zAngeb1.Percentage))* HOAIRechnerSeite.hOAIRechnerSeite.zAngeb1.Percentage;
                Erbracht2 = HOAIRechnerSeite.hOAIRechnerSeite.zAngeb2.Percentage == 0 || HOAIRechnerSeite.hOAIRechnerSeite.zLeiGesHo2.GetDecimal == 0 ? 0.0M : ((erblph2 * 100) / (HOAIRechnerSeite.hOAIRechnerSeite.zLeiGesHo2.GetDecimal * HOAIRechnerSeite.hOAIRechnerSeite.zAngeb2.Percentage)) * HOAIRechnerSeite.hOAIRechnerSeite.zAngeb2.Percentage;
                Erbracht3 = HOAIRechnerSeite.hOAIRechnerSeite.zAngeb3.Percentage == 0 || HOAIRechnerSeite.hOAIRechnerSeite.zLeiGesHo2.GetDecimal == 0 ? 0.0M : ((erblph3 * 100) / (HOAIRechnerSeite.hOAIRechnerSeite.zLeiGesHo2.GetDecimal * HOAIRechnerSeite.hOAIRechnerSeite.zAngeb3.Percentage)) * HOAIRechnerSeite.hOAIRechnerSeite.zAngeb3.Percentage;
                Erbracht4 = HOAIRechnerSeite.hOAIRechnerSeite.zAngeb4.Percentage == 0 || HOAIRechnerSeite.hOAIRechnerSeite.zLeiGesHo2.GetDecimal == 0 ? 0.0M : ((erblph4 * 100) / (HOAIRechnerSeite.hOAIRechnerSeite.zLeiGesHo2.GetDecimal * HOAIRechnerSeite.hOAIRechnerSeite.zAngeb4.Percentage)) * HOAIRechnerSeite.hOAIRechnerSeite.zAngeb4.Percentage;
                Erbracht5 = HOAIRechnerSeite.hOAIRechnerSeite.zAngeb5.Percentage == 0 || HOAIRechnerSeite.hOAIRechnerSeite.zLeiGesHo2.GetDecimal == 0 ? 0.0M : ((erblph5 * 100) / (HOAIRechnerSeite.hOAIRechnerSeite.zLeiGesHo2.GetDecimal * HOAIRechnerSeite.hOAIRechnerSeite.zAngeb5.Percentage)) * HOAIRechnerSeite.hOAIRechnerSeite.zAngeb5.Percentage;
                Erbracht6 = HOAIRechnerSeite.hOAIRechnerSeite.zAngeb6.Percentage == 0 || HOAIRechnerSeite.hOAIRechnerSeite.zLeiGesHo2.GetDecimal == 0 ? 0.0M : ((erblph6 * 100) / (HOAIRechnerSeite.hOAIRechnerSeite.zLeiGesHo2.GetDecimal * HOAIRechnerSeite.hOAIRechnerSeite.zAngeb6.Percentage)) * HOAIRechnerSeite.hOAIRechnerSeite.zAngeb6.Percentage;
                Erbracht7 = HOAIRechnerSeite.hOAIRechnerSeite.zAngeb7.Percentage == 0 || HOAIRechnerSeite.hOAIRechnerSeite.zLeiGesHo2.GetDecimal == 0 ? 0.0M : ((erblph7 * 100) / (HOAIRechnerSeite.hOAIRechnerSeite.zLeiGesHo2.GetDecimal * HOAIRechnerSeite.hOAIRechnerSeite.zAngeb7.Percentage)) * HOAIRechnerSeite.hOAIRechnerSeite.zAngeb7.Percentage;
                Erbracht8 = HOAIRechnerSeite.hOAIRechnerSeite.zAngeb8.Percentage == 0 || HOAIRechnerSeite.hOAIRechnerSeite.zLeiGesHo2.GetDecimal == 0 ? 0.0M : ((erblph8 * 100) / (HOAIRechnerSeite.hOAIRechnerSeite.zLeiGesHo2.GetDecimal * HOAIRechnerSeite.hOAIRechnerSeite.zAngeb8.Percentage)) * HOAIRechnerSeite.hOAIRechnerSeite.zAngeb8.Percentage;
                Erbracht9 = HOAIRechnerSeite.hOAIRechnerSeite.zAngeb9.Percentage == 0 || HOAIRechnerSeite.hOAIRechnerSeite.zLeiGesHo2.GetDecimal == 0 ? 0.0M : ((erblph9 * 100) / (HOAIRechnerSeite.hOAIRechnerSeite.zLeiGesHo2.GetDecimal * HOAIRechnerSeite.hOAIRechnerSeite.zAngeb9.Percentage)) * HOAIRechnerSeite.hOAIRechnerSeite.zAngeb9.Percentage;

                // Billed percentage of the total fee over all phases. The Erbracht fields keep
                // these values after the method returns.
                Erbrachtsumme = Erbracht1 + Erbracht2 + Erbracht3 + Erbracht4 + Erbracht5 + Erbracht6 + Erbracht7 + Erbracht8 + Erbracht9;
                // Converts the percentage back to euros. For example, 200000 × (0.75 / 100) =
                // 1500, which equals the billed phase amounts except for phases that were zeroed
                // above and for decimal rounding.
                PreisSumErbracht = HOAIRechnerSeite.hOAIRechnerSeite.zLeiGesHo2.GetDecimal * (Erbrachtsumme / 100);

                // The rows are shown in the order percent, billed and open.
                List<CustomTableRowIndex.GridClass> gridClasses = new List<CustomTableRowIndex.GridClass>();
                gridClasses.Add(drittRow);
                gridClasses.Add(secondRow);
                gridClasses.Add(firstRow);
                Abgerechnet.SetItems(gridClasses);


                // With B = PreisSumErbracht + zZuZuschlag + BesondereLeistungenGes and N =
                // zHoNebe.Percentage, this is (B + N·B) × 1.19 − SumPreisAZbr. For example, B
                // 1000, N 0.05 and down payments of 500 give 1050 × 1.19 − 500 = 749.50. It needs
                // the BesondereLeistungenSeite and AbschlagszahlungenSeite instances to be set.
                Zahlungbrutto = rechnungsgrundlage.PreisSumErbracht + HOAIRechnerSeite.hOAIRechnerSeite.zZuZuschlag.GetDecimal + BesondereLeistungenSeite.besondereLeistungenSeite.BesondereLeistungenGes + HOAIRechnerSeite.hOAIRechnerSeite.zHoNebe.Percentage * (rechnungsgrundlage.PreisSumErbracht + HOAIRechnerSeite.hOAIRechnerSeite.zZuZuschlag.GetDecimal + BesondereLeistungenSeite.besondereLeistungenSeite.BesondereLeistungenGes) + (rechnungsgrundlage.PreisSumErbracht + HOAIRechnerSeite.hOAIRechnerSeite.zZuZuschlag.GetDecimal + BesondereLeistungenSeite.besondereLeistungenSeite.BesondereLeistungenGes + HOAIRechnerSeite.hOAIRechnerSeite.zHoNebe.Percentage * (rechnungsgrundlage.PreisSumErbracht + HOAIRechnerSeite.hOAIRechnerSeite.zZuZuschlag.GetDecimal + BesondereLeistungenSeite.besondereLeistungenSeite.BesondereLeistungenGes)) * 0.19M - AbschlagszahlungenSeite.abschlagszahlungenSeite.SumPreisAZbr;
                // Removes the 19 % tax from the gross amount, after the down payments have been
                // subtracted. For example, 749.50 / 1.19 ≈ 629.83.
                Zahlungnetto = Zahlungbrutto / 1.19M;

                // Tax share of the net payment, so Zahlungnetto + Zahlungmw equals Zahlungbrutto.
                // For example, 629.83 × 0.19 ≈ 119.67.
                Zahlungmw = Zahlungnetto * 0.19M;
                // 2 % of the gross payment. For example, 749.50 gives 14.99.
                Skonto = Zahlungbrutto * 0.02M;
            }
            catch (Exception exx)
            {
                // Only the message is written, without a stack trace. The caller learns of the
                // failure only through the false return value.
                Console.WriteLine(exx.Message);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Runs the whole invoice step. It adds the entry from the amount fields, recalculates the
        /// HOAI page, recalculates this page and reloads the grid, then opens the export choice for
        /// an invoice.
        /// </summary>
        private void CustomButton_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Returns without adding anything when the amount fields sum to zero or less; the
            // later steps still run on the existing list.
            InsertNewGrundlage();
            // The HOAI page is recalculated before BerechneOffen, because BerechneOffen reads its
            // fields as targets and shares.
            HOAIRechnerSeite.hOAIRechnerSeite.BerechneAlles();
            // On failure the export dialog is not shown, so an invoice is never exported from
            // figures that could not be computed.
            if (!BerechneOffen())
            {
                MessageBox.Show("Die Rechnungsgrundlage konnte nicht berechnet werden, bitte prüfen Sie die Abrechnungen.", "Rechnungsgrundlage");
                return;
            }
            // Reloads the grid from the list. With entries present, this runs BerechneOffen once
            // more.
            Abrechnungstabelle();
            // Shown modally, so the handler returns only after the export dialog is closed.
            Windows.ExportWahl exportWahl = new Windows.ExportWahl();
            exportWahl.SetExortKind(ExportKind.Rechnung);
            exportWahl.ShowDialog();
        }
    }
}
