/*
 * Builds a bidder price comparison for tender documents and exports it to XLSX files. A button
 * starts GetVergabe on a background thread. GetVergabe resolves a fixed ID to base documents, and
 * for each base GetVergabeData loads the active bids, setupTable lays out the columns with a
 * header row and a title row, and FillReport adds one row per position. Each position row holds
 * every bidder's total and unit price, the bidder average and the percentage deviations.
 * FillReport also collects cell colours and header merges keyed as "R{row}:C{column}", which
 * GetVergabe passes with column formats to ExcelExportClass.ExportExcel. Export progress from that
 * class reaches the shared loading screen through a static event subscribed in the constructor.
 */
using ExtensionMethods;
using IronXL.Styles;
using KostenberechnungWPF.Sites;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using static zClassPDFExport.zClassPDFExport;
using DataTable = System.Data.DataTable;
using DataRow = System.Data.DataRow;
using DataColumn = System.Data.DataColumn;
using Color = System.Drawing.Color;

namespace KostenberechnungWPF.Sites
{
    /// <summary>
    /// Interaction logic for Admin_Übersicht.xaml
    /// </summary>
    /// 
    public partial class AdminÜbersicht : UserControl
    {
        public AdminÜbersicht()
        {
            InitializeComponent();

            Meldungen.Children.Clear();

            GetAllDeactivated();

            // The event is static, so each constructed control adds its own handler, and progress
            // from any export is forwarded to the loading screen.
            ExcelExportClass.OnProgressUpdate += ExcelExportClass_OnProgressUpdate;
        }

        private void ExcelExportClass_OnProgressUpdate(ExcelExportClass.Progress e)
        {
            // Passes the export's current step, step count and text straight to the global loading
            // screen.
            Globals.LoadingScreen(show: true, e.Current, e.Maximum, e.InputText);
        }

        public void GetAllDeactivated()
        {

        }

        public void Export()
        {
            IronXL.WorkBook workBook = new IronXL.WorkBook(IronXL.ExcelFileFormat.XLSX);
            IronXL.WorkSheet workSheet = workBook.CreateWorkSheet("test");
        }

        public void GetVergabe()
        {
            // Fixed ID that the query below matches against a VerEi ID, a base ID and a bid ID at
            // the same time.
            string mainId = "801000415";

            // The three unioned branches resolve the ID to base documents. As a VerEi it lists
            // that VerEi's base documents (isBid = 0). As a base it returns that base. As a bid
            // (isBid = 1) it returns the base the bid points to through GaebBase_ID. UNION drops
            // identical rows, but the Typ column keeps rows from different branches apart.
            string checkSQL = string.Format(@"declare @dataId int; 
                                     set @dataId = '{0}';
                                     select ID_GaebBase as GaebBase_ID, tblVerEi.VeNr + '_' + tblGaebBase.Name as VerEiGaeb ,'VerEi' as Typ 
                                     from tblGaebBase 
                                     join tblVerEi on ID_VerEi = VerEi_ID 
                                     where isBid = 0 and VerEi_ID = @dataId 
                                     
                                     union 
                                   
                                     select ID_GaebBase as GaebBase_ID, tblVerEi.VeNr + '_' + tblGaebBase.Name as VerEiGaeb, 'Base' as Typ 
                                     from tblGaebBase 
                                     join tblVerEi on ID_VerEi = VerEi_ID 
                                     where isBid = 0 and ID_GaebBase = @dataId 
                                     
                                     union 
                                   
                                     select offer.GaebBase_ID, tblVerEi.VeNr + '_' + bs.Name as VerEiGaeb,'Offer' as Typ 
                                     from tblGaebBase offer 
                                     join tblGaebBase bs on bs.ID_GaebBase = offer.GaebBase_ID 
                                     join tblVerEi on ID_VerEi = bs.VerEi_ID 
                                     where offer.isBid = 1 and offer.ID_GaebBase = @dataId ",mainId);

            DataTable checkVerEiBase = DatabaseHandler.sqlClass.zFktGetDataFromSQL(checkSQL);

            // Each result row produces its own export file, named after the base ID in that row.
            foreach (DataRow item in checkVerEiBase.Rows)
            {
                string gaeb = item["GaebBase_ID"].ToString();
                object[] vergabeRes = GetVergabeData(gaeb);

                // GetVergabeData returns an object array in a fixed order: report table, cell
                // colours, header merges. These casts depend on that order.
                DataTable vergabeTable = vergabeRes[0] as DataTable;
                Dictionary<string, Color> colorList = vergabeRes[1] as Dictionary<string, Color>;
                Dictionary<string, string> mergeList = vergabeRes[2] as Dictionary<string, string>;
                
                // One column description is built per report column in table order, so list
                // indexes equal the column ordinals used for grouping below.
                List<ExcelExportClass.ExcelColumnProperties> columns = new List<ExcelExportClass.ExcelColumnProperties>();
                foreach (DataColumn col in vergabeTable.Columns)
                {
                    ExcelExportClass.ExcelColumnProperties newCol = new ExcelExportClass.ExcelColumnProperties();
                    newCol.Name = col.ColumnName;
                    // The text columns and the four flag columns are left-aligned. The flag
                    // columns hold booleans, use Bool2Text and leave Filter untouched. Every other
                    // column falls to the numeric default: Menge, MittelwertBieter and the five
                    // per-bidder columns.
                    switch (col.ColumnName)
                    {
                        case "Ordnungszahl":
                            newCol.Typ = ExcelExportClass.ExcelValueType.Text;
                            newCol.Alignment = IronXL.Styles.HorizontalAlignment.Left;
                            newCol.isNumeric = false;
                            newCol.Filter = false;
                            break;
                        case "Kurztext":
                            newCol.Typ = ExcelExportClass.ExcelValueType.Text;
                            newCol.Alignment = IronXL.Styles.HorizontalAlignment.Left;
                            newCol.isNumeric = false;
                            newCol.Filter = false;
                            break;
                        case "Einheit":
                            newCol.Typ = ExcelExportClass.ExcelValueType.Text;
                            newCol.Alignment = IronXL.Styles.HorizontalAlignment.Left;
                            newCol.isNumeric = false;
                            newCol.Filter = false;
                            break;
                        case "Bedarf":
                            newCol.Typ = ExcelExportClass.ExcelValueType.Bool2Text;
                            newCol.Alignment = IronXL.Styles.HorizontalAlignment.Left;
                            newCol.isNumeric = false;
                            break;
                        case "BedarfZuGesamt":
                            newCol.Typ = ExcelExportClass.ExcelValueType.Bool2Text;
                            newCol.Alignment = IronXL.Styles.HorizontalAlignment.Left;
                            newCol.isNumeric = false;
                            break;
                        case "AlternativBasis":
                            newCol.Typ = ExcelExportClass.ExcelValueType.Bool2Text;
                            newCol.Alignment = IronXL.Styles.HorizontalAlignment.Left;
                            newCol.isNumeric = false;
                            break;
                        case "Alternativ":
                            newCol.Typ = ExcelExportClass.ExcelValueType.Bool2Text;
                            newCol.Alignment = IronXL.Styles.HorizontalAlignment.Left;
                            newCol.isNumeric = false;
                            break;
                        default:
                            newCol.Typ = ExcelExportClass.ExcelValueType.Numeric;
                            newCol.Alignment = IronXL.Styles.HorizontalAlignment.Left;
                            newCol.isNumeric = true;
                            newCol.Filter = false;
                            break;
                    }
                    columns.Add(newCol);
                }

                List<JObject> res = vergabeTable.toListJObject();
                List<string> res2 = new List<string>();

                // Nine is the count of fixed columns, from Ordnungszahl to MittelwertBieter, that
                // setupTable adds before the bidder columns.
                int titleColSpan = 9;

                // Only the *_Abw_MittelWert columns contain "_Abw_Mit", and setupTable adds
                // MinWert and MaxWert right after each one. So "index|index+2" spans the three
                // deviation columns of one bidder. Example: with one bidder the MittelWert column
                // is at index 11, giving "11|13".
                var range = columns.FindAll(x => x.Name.Contains("_Abw_Mit"));
                foreach (var rTest in range)
                {
                    int index = columns.IndexOf(rTest);
                    res2.Add(index + "|" + (index + 2));
                }

                ExcelExportClass.ExportExcel(IronXL.ExcelFileFormat.XLSX, "testFile_" + gaeb + ".xlsx", columns, res, colorList, freezePan: titleColSpan, grouping: res2, mergeList: mergeList);
            }
        }

        /// <summary>
        /// Loads at most 1000 active, used bids (isBid = 1, isActiv = 1, isNotUsed = 0) that point
        /// to the given base. It builds the empty report layout from them and fills it, returning
        /// FillReport's array of table, colours and merges.
        /// </summary>
        public object[] GetVergabeData(string gaeb)
        {
            string sqlGetBasisAngebot = @"SELECT TOP (1000) [ID_GaebBase]
              ,[AufGw_ID]
              ,[Name]
              ,[gaebTyp]
              ,[gaebVersion]
              ,[gaebVersionNo]
              ,[gaebDate]
              ,[creationDate]
              ,[AppSystem]
              ,[App]
              ,[Date]
              ,[Perso_ID]
              ,[FileMd5]
              ,[DvCon_ID_import]
              ,[DvCon_ID]
              ,[certificate]
              ,[own_GaebAdress_ID]
              ,[contractor_GaebAdress_ID]
              ,[GaebProject_ID]
              ,[BoQid]
              ,[isBid]
              ,[BoQidAss]
              ,[isActiv]
              ,[isWinner]
              ,[LvPLv_ID]
              ,[MwSt]
              ,[Skonto]
              ,[Nachlass]
              ,[BetragNetto]
              ,[WeSta_ID]
              ,[DatumWeSta]
              ,[NachlassProz]
              ,[extendImportData]
              ,[VerEi_ID]
              ,[GaebBase_ID]
              ,[isNotUsed]
              ,[GaebBase_ID_SideOffer]
              ,[Frist]
              ,[showLevelSum]
          FROM [tblGaebBase]
          where (GaebBase_ID = '" + SqlEscape(gaeb) + "' and isBid = 1  and isActiv = 1 and isNotUsed = 0) order by isBid";

            DataTable baseAngebot = DatabaseHandler.sqlClass.zFktGetDataFromSQL(sqlGetBasisAngebot);

            DataTable dt = setupTable(baseAngebot);

            return FillReport(dt, baseAngebot, gaeb);
        }

        /// <summary>
        /// Adds the nine fixed columns, then five columns per bid named by its ID, in this order:
        /// _Summe, _EP, _Abw_MittelWert, _Abw_MinWert, _Abw_MaxWert. The grouping in GetVergabe and
        /// the colour offsets in FillReport rely on that order. Row 0 carries the title in
        /// Ordnungszahl and each bidder's name in its _Summe column, and row 1 carries the column
        /// headings.
        /// </summary>
        public DataTable setupTable(DataTable offerRws)
        {
            DataTable vergabeTable = new DataTable("Bietervergleich");

            vergabeTable.Columns.Add("Ordnungszahl");
            vergabeTable.Columns.Add("Kurztext");
            vergabeTable.Columns.Add("Menge");
            vergabeTable.Columns.Add("Einheit");
            vergabeTable.Columns.Add("Bedarf");
            vergabeTable.Columns.Add("BedarfZuGesamt");
            vergabeTable.Columns.Add("AlternativBasis");
            vergabeTable.Columns.Add("Alternativ");
            vergabeTable.Columns.Add("MittelwertBieter");

            DataRow headRow = vergabeTable.NewRow();
            DataRow titleRow = vergabeTable.NewRow();
            headRow["Ordnungszahl"] = "Bietervergleich";

            foreach (DataRow offerRw in offerRws.Rows)
            {
                string offId = offerRw["ID_GaebBase"].ToString();
                bool isBid = offerRw["isBid"].ToString() == "True";

                vergabeTable.Columns.Add(offId + "_Summe");
                vergabeTable.Columns.Add(offId + "_EP");
                vergabeTable.Columns.Add(offId + "_Abw_MittelWert");
                vergabeTable.Columns.Add(offId + "_Abw_MinWert");
                vergabeTable.Columns.Add(offId + "_Abw_MaxWert");

                // The bidder name comes from the contractor address. Rows from GetVergabeData all
                // have isBid = 1, so they take this path.
                string bieter = isBid ? fktGetGaebAdress(offerRw["contractor_GaebAdress_ID"].ToString()) : "aus Anfrage";
                headRow[offId + "_Summe"] = bieter;

                titleRow[offId + "_EP"] = "EP";
                titleRow[offId + "_Summe"] = "Summe";
                titleRow[offId + "_Abw_MittelWert"] = "Abweichung_MittelWert";
                titleRow[offId + "_Abw_MinWert"] = "Abweichung_MinWert";
                titleRow[offId + "_Abw_MaxWert"] = "Abweichung_MaxWert";
            }

            titleRow["Ordnungszahl"] = "Ordnungszahl";
            titleRow["Kurztext"] = "Kurztext";
            titleRow["Menge"] = "Menge";
            titleRow["Einheit"] = "Einheit";
            titleRow["Bedarf"] = "Bedarf";
            titleRow["BedarfZuGesamt"] = "BedarfZuGesamt";
            titleRow["AlternativBasis"] = "AlternativBasis";
            titleRow["Alternativ"] = "Alternativ";
            titleRow["MittelwertBieter"] = "MittelwertBieter";

            vergabeTable.Rows.Add(headRow);
            vergabeTable.Rows.Add(titleRow);

            return vergabeTable;
        }

        private static string SqlEscape(string value)
        {
            // Doubles single quotes so the value can sit inside a quoted literal, both in SQL and
            // in DataTable.Select filters. Null becomes an empty string.
            return value == null ? "" : value.Replace("'", "''");
        }

        /// <summary>
        /// Returns "undefiniert" when the ID is empty or no address row exists. Otherwise it
        /// returns Name1, followed by a space and Name2 when Name2 is not empty; Name1 "A" and
        /// Name2 "B" give "A B".
        /// </summary>
        private string fktGetGaebAdress(string AdresId)
        {
            string adress = "undefiniert";
            if (AdresId != "")
            {
                string AdressSql = "Select Name1, Name2 from tblGaebAdress WHERE ID_GaebAdress = '" + SqlEscape(AdresId) + "'; ";
                DataTable adresData = DatabaseHandler.sqlClass.zFktGetDataFromSQL(AdressSql);
                if (adresData.Rows.Count > 0)
                {
                    adress = adresData.Rows[0]["Name1"].ToString();
                    if (adresData.Rows[0]["Name2"].ToString().Length > 0)
                    {
                        adress = adress + " " + adresData.Rows[0]["Name2"].ToString();
                    }
                }
            }
            return adress;
        }

        /// <summary>
        /// Uses the base's positions as the row template and all positions of documents sharing the
        /// base's AufGw_ID as the price pool. For each template position it finds each bid's
        /// matching position and computes that bid's total. It tracks the lowest positive total and
        /// the highest total, then writes totals, unit prices, the average and three percentage
        /// deviations per bid, and records colours. Rows are appended after the header and title
        /// rows, so the first position is row 2.
        /// </summary>
        private object[] FillReport(DataTable report, DataTable offerRws, string baseId)
        {
            object[] returnValues = new object[3];

            Dictionary<string, Color> colorList = new Dictionary<string, Color>();
            Dictionary<string, string> mergeList = new Dictionary<string, string>();

            // get base pos
            string getPos = "SELECT * from tblGaebItem where GaebBase_ID = '" + SqlEscape(baseId) + "' AND isPosition = 1 order by oz";

            // Only positions of the base itself (isPosition = 1, ordered by oz) define the report
            // rows and their order.
            DataTable posTemplate = DatabaseHandler.sqlClass.zFktGetDataFromSQL(getPos);

            //get alle poss
            string getAllPos = @"SELECT tblGaebItem.* from tblGaebItem
                left join tblGaebBase on ID_GaebBase = tblGaebItem.GaebBase_ID
                WHERE AufGw_ID = (Select distinct AufGw_ID from tblGaebBase WHERE ID_GaebBase ='" + SqlEscape(baseId) + @"' ) and isPosition = 1
                order by oz";

            // Positions of all documents under the same AufGw_ID are fetched once, then filtered
            // in memory per bid and position.
            DataTable posDatas = DatabaseHandler.sqlClass.zFktGetDataFromSQL(getAllPos);

            foreach (DataRow posTemp in posTemplate.Rows)
            {
                string oz = posTemp["oz"].ToString();
                string posId = posTemp["id"].ToString();
                // double.Parse throws on an empty or non-numeric quantity, which aborts the whole
                // GetVergabe run into the button's error handler.
                double quantity = double.Parse(posTemp["quantity"].ToString());

                // Maps each bid ID to [rounded total, rounded unit price], or to an empty list
                // when the bid has no matching position.
                Dictionary<string, List<double>> posVal = new Dictionary<string, List<double>>();

                DataRow row = report.NewRow();
                // Zeile 1
                row["Ordnungszahl"] = posTemp["oz"].ToString();
                row["Kurztext"] = posTemp["designation"].ToString();
                row["Menge"] = quantity;
                row["Einheit"] = posTemp["unit"].ToString();
                row["Bedarf"] = posTemp["isProvisPos"].ToString() == "True";
                row["BedarfZuGesamt"] = posTemp["provisToTotal"].ToString() == "True";
                row["AlternativBasis"] = posTemp["isRefBase"].ToString() == "True";
                row["Alternativ"] = posTemp["isRefPos"].ToString() == "True";
                // minVal starts far above any expected total so the first positive total replaces
                // it, and maxVal starts at 0. Both stay unchanged when no bid has a positive
                // total.
                double minVal = 1000000000000;
                double maxVal = 0;

                foreach (DataRow offerRw in offerRws.Rows)
                {
                    string offId = offerRw["ID_GaebBase"].ToString();

                    // A bid's position matches either by idAss pointing to the template position's
                    // id, or by the same oz.
                    DataRow[] selection1 = posDatas.Select("GaebBase_ID = " + offId + " and idAss = '" + SqlEscape(posId) + "' and isPosition = 1");
                    DataRow[] selection2 = posDatas.Select("GaebBase_ID = " + offId + " and oz = '" + SqlEscape(oz) + "' and isPosition = 1");

                    List<double> test = new List<double>();
                    DataRow empty = null;
                    // The oz match is preferred. A criterion counts only when exactly one row
                    // matches, so zero or several matches on both leave the bid without a value.
                    if (selection2.Length == 1)
                    {
                        empty = selection2[0];
                    }
                    else if (selection1.Length == 1)
                    {
                        empty = selection1[0];
                    }


                    if (empty != null)
                    {
                        // An empty (NULL) total or unit price counts as 0.
                        double gp = empty["grossSum"].ToString() == "" ? 0 : double.Parse(empty["grossSum"].ToString());
                        double ep = empty["unitPrice"].ToString() == "" ? 0 : double.Parse(empty["unitPrice"].ToString());

                        // The total is grossSum when positive, else unitPrice × quantity when
                        // positive, else 0. Example: grossSum empty, unitPrice 12.5 and quantity 4
                        // give 50.
                        double sum = 0;
                        if (gp > 0)
                        {
                            sum = gp;
                        }
                        else if (ep > 0)
                        {
                            sum = ep * quantity;
                        }

                        // Zero totals never become the minimum, so a bid without a price cannot
                        // count as cheapest.
                        if (sum < minVal && sum > 0)
                        {
                            minVal = Math.Round(sum, 2);
                        }
                        if (sum > maxVal)
                        {
                            maxVal = Math.Round(sum, 2);
                        }
                        test.Add(Math.Round(sum, 2));
                        test.Add(Math.Round(ep, 2));
                    }
                    // Bids without a match still get an entry, which keeps them in the average's
                    // divisor.
                    posVal[offId] = test;
                }

                // Averages the totals over all bids, including bids with no value or a zero total.
                // Example: totals 100 and 200 plus one bid without a match give 300 / 3 = 100.
                double avg = 0;
                double count = 0;
                foreach (var item in posVal)
                {
                    count += item.Value.Count > 0 ? item.Value[0] : 0;
                }

                avg = count / posVal.Keys.Count;
                row["MittelwertBieter"] = Math.Round(avg, 2);

                /// mitelwert coloring
                int currR = report.Rows.Count;
                // currR is the index the new row will get, because the row is added only at the
                // end of this iteration. Colour keys have the form "R{row}:C{column ordinal}".
                int currC = report.Columns["MittelwertBieter"].Ordinal;
                string rangeMerge = "R" + currR + ":C" + currC;
                colorList.Add(rangeMerge, Color.LightGreen);

                // Only on the first position row, also colours the MittelwertBieter heading in the
                // title row.
                if (currR == 2)
                {
                    rangeMerge = "R1:C" + currC;
                    colorList.Add(rangeMerge, Color.LightGreen);
                }

                // Tracks the bid whose deviation from the average is smallest in absolute terms.
                // Only deviations under 200 percent can win, and on a tie the first bid keeps it.
                double minDiffMitelWert = 200;
                string minDiffMitelWertKey = "";
                foreach (var item in posVal)// offer
                {
                    string key = item.Key + "_Summe"; // offer_ID
                    string keyEP = item.Key + "_EP"; // offer_ID

                    int offerCol = report.Columns[key].Ordinal;
                    // Each bid's _Summe cell in row 0 (the bidder name) gets one merge entry,
                    // added once even though this loop runs per position.
                    if (!mergeList.ContainsKey(item.Key + "_Summe"))
                    {
                        mergeList.Add(item.Key + "_Summe", "R" + 0 + ":C" + offerCol);
                    }
                    
                    // On the first position only, greys the _Summe cells in rows 0 and 1, which
                    // hold the bidder name and the heading.
                    if (currR == 2)// Coloring for Bieter Head
                    {
                        rangeMerge = "R0:C" + offerCol;
                        colorList.Add(rangeMerge, Color.Gray);
                        rangeMerge = "R1:C" + offerCol;
                        colorList.Add(rangeMerge, Color.Gray);
                    }

                    // Offsets 1 to 4 from _Summe are _EP and the three deviation columns,
                    // following setupTable's column order. The _Summe cell itself starts grey, and
                    // rangeMerge is left pointing at it for the overrides below.
                    rangeMerge = "R" + currR + ":C" + (offerCol + 1);
                    colorList.Add(rangeMerge, Color.LightGray);
                    rangeMerge = "R" + currR + ":C" + (offerCol + 2);
                    colorList.Add(rangeMerge, Color.LightGray);
                    rangeMerge = "R" + currR + ":C" + (offerCol + 3);
                    colorList.Add(rangeMerge, Color.LightGray);
                    rangeMerge = "R" + currR + ":C" + (offerCol + 4);
                    colorList.Add(rangeMerge, Color.LightGray);
                    rangeMerge = "R" + currR + ":C" + offerCol;
                    colorList.Add(rangeMerge, Color.Gray);

                    double sum = item.Value.Count > 0 ? item.Value[0] : 0;
                    double ep = item.Value.Count > 1 ? item.Value[1] : 0;
                    row[key] = sum;
                    row[keyEP] = ep;

                    
                    // Override order is green for the lowest positive total, else red for the
                    // highest, then light grey whenever the total or unit price is 0. Example:
                    // totals 100, 150 and 0 give green, red and light grey. A single priced bid is
                    // both lowest and highest and gets green.
                    if (sum == minVal)
                    {
                        // save color for later --> 1.Main, 2.Check for Min_Diff
                        colorList[rangeMerge] = Color.Green;
                    } 
                    else if (sum == maxVal)
                    {
                        colorList[rangeMerge] = Color.Red;
                    }

                    // Deviations are signed percentages relative to the average, the lowest and
                    // the highest total, computed by fktGetPercentDiff.
                    double absVal = fktGetPercentDiff(sum, avg);
                    row[item.Key + "_Abw_MittelWert"] = absVal;
                    row[item.Key + "_Abw_MinWert"] = fktGetPercentDiff(sum, minVal);
                    row[item.Key + "_Abw_MaxWert"] = fktGetPercentDiff(sum, maxVal);

                    if ((sum == 0) || (ep == 0))
                    {
                        colorList[rangeMerge] = Color.LightGray;
                    }

                    if (absVal < 0)
                    {
                        absVal *= -1;
                    }
                    if (absVal < minDiffMitelWert)
                    {
                        minDiffMitelWert = absVal;
                        minDiffMitelWertKey = item.Key;
                    }
                }

                // Marks the average-deviation cell of the bid closest to the average light green.
                // No bid qualifies when all deviations are 200 percent or more.
                if (minDiffMitelWertKey != "")
                {
                    string minDiffMitelWertKeyStr = minDiffMitelWertKey + "_Abw_MittelWert";
                    int offerColMin = report.Columns[minDiffMitelWertKeyStr].Ordinal;
                    rangeMerge = "R" + currR + ":C" + offerColMin;
                    colorList[rangeMerge] = Color.LightGreen;
                }
                report.Rows.Add(row);
            }

            returnValues[0] = report;
            returnValues[1] = colorList;
            returnValues[2] = mergeList;
            return returnValues;
        }

        /// <summary>
        /// Returns the signed percentage by which istValue differs from baseValue, rounded to two
        /// decimals. For example, 120 against 100 gives 20, and 80 against 100 gives -20. Equal
        /// values, and any baseValue of 0 or below, give 0.
        /// </summary>
        public double fktGetPercentDiff(double istValue, double baseValue)
        {
            double percentAbweichung = 0;

            if (istValue != baseValue)
            {
                double absVal = istValue - baseValue;
                bool inverse = false;
                if (absVal < 0)
                {
                    inverse = true;
                    absVal = absVal * -1;
                }

                percentAbweichung = fktGetPercentFrom(absVal, baseValue);

                if (inverse == true)
                {
                    percentAbweichung = percentAbweichung * -1;
                }
            }
            return percentAbweichung;
        }

        /// <summary>
        /// Returns value as a percentage of maxValue, rounded to two decimals, by dividing by one
        /// hundredth of maxValue. A maxValue of 0 or below returns 0 instead of dividing. Example:
        /// 25 of 200 gives 25 / 2 = 12.5.
        /// </summary>
        public double fktGetPercentFrom(double value, double maxValue)
        {
            double onePercentBSumme = 0;
            double percent = 0;

            onePercentBSumme = maxValue / 100;

            if (onePercentBSumme > 0)
            {
                percent = Math.Round(value / onePercentBSumme, 2);
            }
            return percent;
        }

        private void CustomButton_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Runs the export on a separate thread so the UI stays responsive. Any exception is
            // logged and reported, and the loading screen is hidden afterwards in both cases.
            Thread loopThread = new Thread(() =>
            {
                Globals.LoadingScreen(show: true);
                try
                {
                    GetVergabe();
                }
                catch (Exception ex)
                {
                    Globals.WriteToLog(ex, "GetVergabe");
                    MessageBox.Show("Es wurde ein Fehler festgestellt, der Preisspiegel konnte nicht exportiert werden. Der Fehler wurde protokolliert!", "Fehler Preisspiegel");
                }
                Globals.LoadingScreen(show: false);
            });
            loopThread.Start();
        }

        private void CustomButton_MouseDown_1(object sender, MouseButtonEventArgs e)
        {
            // Writes a barcode generated by Globals to the console output.
            Console.WriteLine(Globals.CreatePersoBarcode());
        }
    }
}
