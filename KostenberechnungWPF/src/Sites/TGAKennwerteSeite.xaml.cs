/*
 * Shows the cost groups whose number starts with "4" in a grid, stores them per project as
 * TGAKennwerte.json, and computes a fee for each row from a chosen fee zone and rate. Loading
 * either reads the saved rows or writes a default set built from Globals.GruppenNamen. The button
 * copies net costs from the planning page's KG3Liste into Kosten. Setting a row's zone or rate
 * index recalculates its fee through GetHonorar and saves the whole list, and rows reach the page
 * through the static tGAKennwerteSeite. A fee is interpolated from Globals.HonorarTafelListeTGA on
 * the parent group's costs, scaled by the row's share of those costs, and summed into the parent.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Shapes;
using KostenberechnungWPF.Controls;

namespace KostenberechnungWPF.Sites
{
    /// <summary>
    /// Interaction logic for TGAKennwerteSeite.xaml
    /// </summary>
    public partial class TGAKennwerteSeite : UserControl
    {
        /// <summary>
        /// Each newly constructed page is assigned here. GridItems setters reach the list and
        /// GetHonorar through it, so a page must exist before any row index is set.
        /// </summary>
        public static TGAKennwerteSeite tGAKennwerteSeite;


        //Liste für die Kostengruppen
        public List<GridItems> ListObjectsTGA = new List<GridItems>();
        /// <summary>
        /// One grid row. Kosten and Honorar hold masked currency strings from
        /// Globals.DecimalToMask, which the fee code parses back after dropping "€". The class
        /// raises no change notifications, so the page refreshes the grid by resetting ItemsSource.
        /// </summary>
        public class GridItems
        {
            public string KG { get; set; }
            public string Kostengruppe { get; set; }
            public string Kosten { get; set; }
            public string Honorar { get; set; }
            public System.Windows.FontWeight NormFontWeight { get; set; }
            public System.Windows.TextAlignment NormTextAlignment { get; set; }

            private int _honindex = -1;
            public int HonorarzoneIndex
            {
                get { return _honindex; }
                // Any value of 0 or more triggers the recalculation, but the default -1 does not.
                // While ListObjectsTGA is empty, as during JSON deserialization after
                // LoadingKennwerte has cleared it, nothing is recalculated or saved.
                set { 
                    _honindex = value;
                    if (value >= 0 && tGAKennwerteSeite.ListObjectsTGA.Count > 0)
                    {
                        // The list is saved after the fee is recalculated, so the new Honorar
                        // reaches the file with this save.
                        tGAKennwerteSeite.GetHonorar(this);
                        tGAKennwerteSeite.WriteDownKennwerte();
                    }
                }
            }
            private int _mitindex = -1;
            public int MittelsatzIndex
            {
                get { return _mitindex; }
                // This setter uses the same trigger as HonorarzoneIndex. GetHonorar reads this
                // value as the rate position in honoSatzListe and HonorarzoneIndex as the zone
                // position in honoZoneListe.
                set
                {
                    _mitindex = value;
                    if (value >= 0 && tGAKennwerteSeite.ListObjectsTGA.Count > 0)
                    {
                        tGAKennwerteSeite.GetHonorar(this);
                        tGAKennwerteSeite.WriteDownKennwerte();
                    }
                }
            }

            /// <summary>
            /// Every row gets the page's shared instances: HonoListe receives honoSatzListe and
            /// MittelListe receives honoZoneListe.
            /// </summary>
            public List<string> HonoListe { get; set; }
            public List<string> MittelListe { get; set; }

            //Berechnung des Honorar internpolieren
            //Nächstniedrigere Norm
            public decimal zIntNäch { get; set; }
            /// <summary>
            /// Together with zIntNäch, these hold the base and upper fee of the selected zone in
            /// the lower table band. The fields ending in 2 hold the same values for the upper
            /// band.
            /// </summary>
            public decimal zIntBasHono { get; set; }
            public decimal zIntOberHono { get; set; }
            //Nächsthöhere Norm
            public decimal zIntNächstHöher { get; set; }
            public decimal zIntBasHono2 { get; set; }
            public decimal zIntOberHono2 { get; set; }

            //Ergebnis
            public decimal zErgBasisHono { get; set; }
            public decimal zErgOberHono { get; set; }
            /// <summary>
            /// These are the quarter steps between the interpolated base fee and upper fee, all
            /// filled by GetHonorar in the same pass.
            /// </summary>
            public decimal zErgViertel { get; set; }
            public decimal zErgMittel { get; set; }
            public decimal zErgDreiv { get; set; }
        }
        /// <summary>
        /// Position 0 is a placeholder. GetHonorar computes a fee only for positions 1 to 5, which
        /// map in this order to the base, quarter, middle, three-quarter and upper fee.
        /// </summary>
        List<string> honoSatzListe = new List<string>()
        {
            "-",
            "Basishonorarsatz",
            "Viertelsatz",
            "Mittelsatz",
            "Dreiviertelsatz",
            "Oberer Honorarsatz"
        };
        /// <summary>
        /// Position 0 is a placeholder. Positions 1 to 3 select Zone1 to Zone3 of a fee table row
        /// in GetHonoZone.
        /// </summary>
        List<string> honoZoneListe = new List<string>()
        {
            "-",
            "I",
            "II",
            "III"
        };

        public TGAKennwerteSeite()
        {
            InitializeComponent();
            tGAKennwerteSeite = this;
        }

        /// <summary>
        /// Rebuilds the rows from Globals.GruppenNamen without reading the saved file, so stored
        /// costs, indices and fees are not carried over. Row style follows the number: "400" is
        /// bold and left aligned, "410" bold and centred, "411" normal and right aligned.
        /// </summary>
        public void FillGridWithKG()
        {
            ListObjectsTGA.Clear();
            // Binding a different list first makes the grid drop its old view before the same
            // ListObjectsTGA instance is bound again at the end.
            dataGridList.ItemsSource = new List<GridItems>();
            foreach (var i in Globals.GruppenNamen)
            {
                // The trim applies only to this test; KG keeps the untrimmed text.
                if (i.Norm.ToString().Trim().StartsWith("4"))
                {
                    GridItems gridItem = new GridItems();
                    gridItem.KG = i.Norm.ToString();
                    gridItem.Kostengruppe = i.Name;
                    gridItem.HonoListe = honoSatzListe;
                    gridItem.MittelListe = honoZoneListe;
                    if (gridItem.KG.EndsWith("0"))
                    {
                        gridItem.NormFontWeight = FontWeights.Bold;
                        if (gridItem.KG.EndsWith("00"))
                        {
                            gridItem.NormTextAlignment = System.Windows.TextAlignment.Left;
                        }
                        else
                        {
                            gridItem.NormTextAlignment = System.Windows.TextAlignment.Center;
                        }
                    }
                    else
                    {
                        gridItem.NormFontWeight = FontWeights.Normal;
                        gridItem.NormTextAlignment = System.Windows.TextAlignment.Right;
                    }
                    ListObjectsTGA.Add(gridItem);


                }
            }
            dataGridList.ItemsSource = ListObjectsTGA;
        }

        /// <summary>
        /// Loads the rows for the current project. With a saved file, its rows replace the list.
        /// Without one, default rows are written to a new file and then built again in memory by
        /// FillGridWithKG.
        /// </summary>
        public void LoadingKennwerte()
        {
            if (System.IO.File.Exists(System.IO.Path.Combine(Globals.MainDir, "Profiles", Globals.projektSettings.Projekt, "TGAKennwerte.json")))
            {
                // Emptying the list first keeps the index setters from recalculating and saving
                // while the deserializer fills the new rows.
                ListObjectsTGA.Clear();
                dataGridList.ItemsSource = new List<GridItems>();
                try
                {
                    string content = System.IO.File.ReadAllText(System.IO.Path.Combine(Globals.MainDir, "Profiles", Globals.projektSettings.Projekt, "TGAKennwerte.json"));
                    // If reading or parsing throws, ListObjectsTGA stays empty, and
                    // WriteDownKennwerte then refuses to write it over the file.
                    ListObjectsTGA = Newtonsoft.Json.JsonConvert.DeserializeObject<List<GridItems>>(content);

                    foreach (var i in ListObjectsTGA)
                    {
                        // Deserialized rows carry newly created lists, so this reference
                        // comparison swaps in the shared lists after every load.
                        if (i.HonoListe != honoSatzListe)
                        {
                            i.HonoListe = honoSatzListe;
                        }
                        if (i.MittelListe != honoZoneListe)
                        {
                            i.MittelListe = honoZoneListe;
                        }
                        // Style is not taken from the file but recomputed from KG, with the same
                        // rules as FillGridWithKG.
                        if (i.KG.EndsWith("0"))
                        {
                            i.NormFontWeight = System.Windows.FontWeights.Bold;
                            if (i.KG.EndsWith("00"))
                            {
                                i.NormTextAlignment = System.Windows.TextAlignment.Left;
                            }
                            else
                            {
                                i.NormTextAlignment = System.Windows.TextAlignment.Center;
                            }
                        }
                        else
                        {
                            i.NormFontWeight = System.Windows.FontWeights.Normal;
                            i.NormTextAlignment = System.Windows.TextAlignment.Right;
                        }
                    }

                    dataGridList.ItemsSource = ListObjectsTGA;
                }
                catch (Exception ex)
                {
                    // The error goes only to the console, and the grid keeps the empty list bound
                    // above.
                    Console.WriteLine(ex.Message);
                }
                
            }
            else
            {
                // Default rows have no costs and both indices at -1, so they trigger no fee
                // calculation.
                List<GridItems> items = new List<GridItems>();
                foreach (var i in Globals.GruppenNamen)
                {
                    if (i.Norm.ToString().Trim().StartsWith("4"))
                    {
                        GridItems gridItem = new GridItems();
                        gridItem.KG = i.Norm.ToString();
                        gridItem.Kostengruppe = i.Name;
                        gridItem.HonoListe = honoSatzListe;
                        gridItem.MittelListe = honoZoneListe;
                        if (gridItem.KG.EndsWith("0"))
                        {
                            gridItem.NormFontWeight = FontWeights.Bold;
                            if (gridItem.KG.EndsWith("00"))
                            {
                                gridItem.NormTextAlignment = System.Windows.TextAlignment.Left;
                            }
                            else
                            {
                                gridItem.NormTextAlignment = System.Windows.TextAlignment.Center;
                            }   
                        }
                        else
                        {
                            gridItem.NormFontWeight = FontWeights.Normal;
                            gridItem.NormTextAlignment = System.Windows.TextAlignment.Right;
                        }

                        items.Add(gridItem);
                    }
                }
                string jsonString = Newtonsoft.Json.JsonConvert.SerializeObject(items);
                // The project folder is created when missing, so the first load of a new project
                // still produces the file.
                if (!System.IO.Directory.Exists(System.IO.Path.Combine(Globals.MainDir, "Profiles", Globals.projektSettings.Projekt)))
                {
                    System.IO.Directory.CreateDirectory(System.IO.Path.Combine(Globals.MainDir, "Profiles", Globals.projektSettings.Projekt));
                }
                
                System.IO.File.WriteAllText(System.IO.Path.Combine(Globals.MainDir, "Profiles", Globals.projektSettings.Projekt, "TGAKennwerte.json"), jsonString);

                // The rows written to the file are not reused; FillGridWithKG builds a matching
                // set for the grid.
                FillGridWithKG();
            }
            
        }
        /// <summary>
        /// Serializes every row over the project's file, including the computed z fields and the
        /// fees.
        /// </summary>
        public void WriteDownKennwerte()
        {
            // An empty list is never written, so a failed or unfinished load cannot replace the
            // saved rows with nothing.
            if (ListObjectsTGA.Count == 0)
            {
                MessageBox.Show("Es ist ein Fehler aufgetreten beim speichern der TGA Kennwerte. Um Datenverlust zu vermeiden wird nun die Liste nicht gespeichert!", "Fehler");
                return;
            }
            string jsonString = Newtonsoft.Json.JsonConvert.SerializeObject(ListObjectsTGA);
            System.IO.File.WriteAllText(System.IO.Path.Combine(Globals.MainDir, "Profiles", Globals.projektSettings.Projekt, "TGAKennwerte.json"), jsonString);
        }

        /// <summary>
        /// Copies net costs from the planning page into Kosten, matching KG3Liste entries by
        /// trimmed KG; rows without a match get a masked zero. Nothing happens while KG3Liste is
        /// empty. Fees are not recalculated here; a row's fee changes only the next time one of its
        /// indices is set.
        /// </summary>
        private void CustomButton_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (PlanungskennwerteSeite.planungskennwerteSeite.KG3Liste.Count > 0)
            {
                dataGridList.ItemsSource = new List<GridItems>();
                foreach (var itm in ListObjectsTGA)
                {
                    if (PlanungskennwerteSeite.planungskennwerteSeite.KG3Liste.Find(x => x.KG.Trim() == itm.KG) != null)
                    {
                        PlanungskennwerteSeite.GridItems Kgitem =
                            PlanungskennwerteSeite.planungskennwerteSeite.KG3Liste.Find(x => x.KG.Trim() == itm.KG);
                        itm.Kosten = Kgitem.Netto;
                    }
                    else
                    {
                        itm.Kosten = Globals.DecimalToMask(0.0m);
                    }
                }
                dataGridList.ItemsSource = ListObjectsTGA;
                WriteDownKennwerte();
            }
        }
        /// <summary>
        /// This flag is true while a parent row pushes its indices down to its children. It stops
        /// the children's GetHonorar calls from resetting the parent's indices in return.
        /// </summary>
        bool isParent = false;

        /// <summary>
        /// Computes one row's fee. A parent row, whose third digit is 0, copies its zone and rate
        /// to its children 1 to 9, and each child recalculates through its setters. A child row
        /// clears the parent's selection, gets its own fee as a share of the parent-level fee, and
        /// then sets the parent's Honorar to the sum of its siblings' fees.
        /// </summary>
        void GetHonorar(GridItems tga)
        {
            // An index of 0 ("-") or -1 in either position means nothing is selected, and the fee
            // becomes a masked zero.
            if (tga.HonorarzoneIndex > 0 && tga.MittelsatzIndex > 0)
            {
                // The parent is the row with the same first two digits followed by "0". For
                // example, "443" and "440" both give "440", so a row ending in 0 is its own
                // parent. This needs KG to have at least two characters.
                string Normafind = tga.KG[0].ToString() + tga.KG[1].ToString()+"0";
                GridItems ParentTGA = ListObjectsTGA.Find(x => x.KG == Normafind);
                if (ParentTGA == tga)
                {
                    isParent = true;
                    // Each assignment below runs the child's setter, which calls GetHonorar for
                    // the child and saves the list. The file is therefore written twice for each
                    // existing child.
                    for (int i = 1; i <= 9; i++)
                    {
                        string tofind = tga.KG[0].ToString() + tga.KG[1].ToString() + i;
                        GridItems SubTGA = ListObjectsTGA.Find(x => x.KG == tofind);
                        if (SubTGA != null)
                        {
                            SubTGA.HonorarzoneIndex = tga.HonorarzoneIndex;
                            SubTGA.MittelsatzIndex = tga.MittelsatzIndex;
                            if (SubTGA.KG.EndsWith("0"))
                            {
                                SubTGA.NormFontWeight = FontWeights.Bold;
                            }
                            else
                            {
                                SubTGA.NormFontWeight = FontWeights.Normal;
                            }
                        }
                    }
                    isParent = false;
                }
                else
                {
                    // Setting a parent index to 0 runs the parent's setter, which calls GetHonorar
                    // on the parent. With an index at 0, that call sets the parent's fee to zero
                    // and saves.
                    if (!isParent)
                    {
                        if (tga.HonorarzoneIndex > 0)
                        {

                            if (ParentTGA.HonorarzoneIndex > 0)
                            {
                                ParentTGA.HonorarzoneIndex = 0;
                            }
                        }

                        if (tga.MittelsatzIndex > 0)
                        {

                            if (ParentTGA.MittelsatzIndex > 0)
                            {
                                ParentTGA.MittelsatzIndex = 0;
                            }
                        }
                    }
                    
                    
                    
                }

                // The fee is interpolated on the parent's total costs. Until the button has filled
                // Kosten the fee is zero. Kosten must parse in the current culture once "€" is
                // removed.
                if (ParentTGA.Kosten == null || tga.Kosten == null)
                {
                    tga.Honorar = Globals.DecimalToMask(0.0m);
                    dataGridList.ItemsSource = null;
                    dataGridList.ItemsSource = ListObjectsTGA;
                    return;
                }
                // Fees are looked up on the parent's costs even for a child row; the child's share
                // is applied only after the rate is chosen.
                decimal ges = decimal.Parse(ParentTGA.Kosten.Replace("€", "").Trim());

                #region Lineare Interpolation

                int indexBand1 = -1, indexBand2 = -1;
                // This expects the table sorted by ascending AnrechenbareKosten. The first row at
                // or above ges is the upper band and the row before it is the lower band. If ges
                // is at or below the first row the first two rows are the bands, and if it is above
                // the last row the last two, so the fee follows the nearest band outside the table.
                foreach (var band in Globals.HonorarTafelListeTGA)
                {
                    if (band.AnrechenbareKosten >= ges)
                    {
                        indexBand2 = Globals.HonorarTafelListeTGA.IndexOf(band);
                        indexBand1 = indexBand2 - 1;
                        break;
                    }
                }
                // Example with table rows at 25000, 50000 and 100000: costs of 60000 select
                // indices 2 and 1, costs of 10000 select 1 and 0, and costs of 150000 again select
                // 2 and 1.
                if (indexBand2 < 0) { indexBand2 = Globals.HonorarTafelListeTGA.Count - 1; }
                if (indexBand2 == 0) { indexBand2 = 1; }
                indexBand1 = indexBand2 - 1;

                if (indexBand1 >= 0)
                {
                    tga.zIntNäch = Globals.HonorarTafelListeTGA[indexBand1].AnrechenbareKosten;
                    tga.zIntBasHono = GetHonoZone(Globals.HonorarTafelListeTGA[indexBand1], tga.HonorarzoneIndex, true);
                    tga.zIntOberHono = GetHonoZone(Globals.HonorarTafelListeTGA[indexBand1], tga.HonorarzoneIndex, false);
                }
                if (indexBand2 >= 0 && Globals.HonorarTafelListeTGA.Count > indexBand2)
                {
                    tga.zIntNächstHöher = Globals.HonorarTafelListeTGA[indexBand2].AnrechenbareKosten;
                    tga.zIntBasHono2 = GetHonoZone(Globals.HonorarTafelListeTGA[indexBand2], tga.HonorarzoneIndex, true);
                    tga.zIntOberHono2 = GetHonoZone(Globals.HonorarTafelListeTGA[indexBand2], tga.HonorarzoneIndex, false);
                }

                // Get values for zIntNäch, zIntBasHono, and zIntOberHono
                decimal calc_zIntNäch = tga.zIntNäch;
                decimal calc_zIntBasHono = tga.zIntBasHono;
                decimal calc_zIntOberHono = tga.zIntOberHono;
                decimal calc_zIntNächstHöher = tga.zIntNächstHöher;
                decimal calc_zIntBasHono2 = tga.zIntBasHono2;
                decimal calc_zIntOberHono2 = tga.zIntOberHono2;
                // Straight-line interpolation between the two bands. With bands at 50000 and
                // 100000, base fees of 4000 and 7000, and costs of 60000, the base fee is 4000 +
                // 10000 × 3000 / 50000 = 4600.
                tga.zErgBasisHono = calc_zIntBasHono + (ges - calc_zIntNäch) * (calc_zIntBasHono2 - calc_zIntBasHono) / (calc_zIntNächstHöher - calc_zIntNäch);
                
                //Calculating interpolated oberer honorarsatz
                calc_zIntNäch = tga.zIntNäch;
                calc_zIntBasHono = tga.zIntBasHono;
                calc_zIntOberHono = tga.zIntOberHono;
                calc_zIntNächstHöher = tga.zIntNächstHöher;
                calc_zIntBasHono2 = tga.zIntBasHono2;
                calc_zIntOberHono2 = tga.zIntOberHono2;
                // The upper fee uses the same line, drawn through the two bands' upper fees.
                tga.zErgOberHono = calc_zIntOberHono + (ges - calc_zIntNäch) * (calc_zIntOberHono2 - calc_zIntOberHono) / (calc_zIntNächstHöher - calc_zIntNäch);

                //Calculating the interpolated values for zErgViertel, zErgMittel, and zErgDreiv
                decimal calc_honoDiff = (tga.zErgOberHono - tga.zErgBasisHono) / 4;
                tga.zErgViertel = calc_honoDiff + tga.zErgBasisHono;
                tga.zErgMittel = (calc_honoDiff * 2) + tga.zErgBasisHono;
                tga.zErgDreiv = (calc_honoDiff * 3) + tga.zErgBasisHono;

                #endregion
                // Rate positions 1 to 5 follow honoSatzListe. Any other value leaves Honorar as it
                // was before this call.
                switch (tga.MittelsatzIndex)
                {
                    case 1:
                        {
                            tga.Honorar = Globals.DecimalToMask(tga.zErgBasisHono);
                            break;
                        }
                    case 2:
                        {
                            tga.Honorar = Globals.DecimalToMask(tga.zErgViertel);
                            break;
                        }
                    case 3:
                        {
                            tga.Honorar = Globals.DecimalToMask(tga.zErgMittel);
                            break;
                        }
                    case 4:
                        {
                            tga.Honorar = Globals.DecimalToMask(tga.zErgDreiv);
                            break;
                        }
                    case 5:
                        {
                            tga.Honorar = Globals.DecimalToMask(tga.zErgOberHono);
                            break;
                        }
                }
                // The chosen fee is scaled by the row's share of the parent's costs. A child with
                // 25000 of the parent's 100000 and a fee of 8000 gets 2000, while the parent
                // itself keeps its full fee.
                tga.Honorar = Globals.DecimalToMask((decimal.Parse(tga.Kosten.Replace("€", "").Trim()) / decimal.Parse(ParentTGA.Kosten.Replace("€", "").Trim())) * decimal.Parse(tga.Honorar.Replace("€", "").Trim()));

                // For a child, the parent's Honorar becomes the sum of the fees of rows "x1" to
                // "x9" that have one. For a parent row, its own scaled fee from above replaces the
                // sum its children's calls had written.
                if (tga != ParentTGA)
                {
                    ParentTGA.Honorar = "0,00 € ";
                    decimal sum = 0.0m;
                    for (int i = 1; i <= 9; i++)
                    {
                        string tofind = tga.KG[0].ToString() + tga.KG[1].ToString() + i;
                        GridItems SubTGA = ListObjectsTGA.Find(x => x.KG == tofind);
                        if (SubTGA != null && SubTGA.Honorar != null)
                        {
                            sum = sum + decimal.Parse(SubTGA.Honorar.Replace("€", "").Trim());
                        }
                    }
                    ParentTGA.Honorar = Globals.DecimalToMask(sum);

                }


                // Rebinding makes the grid show every changed row, including the parent and the
                // siblings.
                dataGridList.ItemsSource = null;
                dataGridList.ItemsSource = ListObjectsTGA;
            }
            else
            {
                tga.Honorar = Globals.DecimalToMask(0.0m);
                dataGridList.ItemsSource = null;
                dataGridList.ItemsSource = ListObjectsTGA;
            }

        }

        /// <summary>
        /// Returns the lower fee (basis true) or the upper fee of the given zone from one table
        /// row; for example, zone 2 with basis false gives Zone2bis. Any zone outside 1 to 3 gives
        /// 0.
        /// </summary>
        decimal GetHonoZone(Globals.HonorarTafel tafel, int zone, bool basis = true)
        {
            decimal RetVal = new decimal(0.0);
            switch (zone)
            {
                case 1:
                    {
                        if (basis)
                        {
                            RetVal = tafel.Zone1von;
                        }
                        else
                        {
                            RetVal = tafel.Zone1bis;
                        }
                        break;
                    }
                case 2:
                    {
                        if (basis)
                        {
                            RetVal = tafel.Zone2von;
                        }
                        else
                        {
                            RetVal = tafel.Zone2bis;
                        }
                        break;
                    }
                case 3:
                    {
                        if (basis)
                        {
                            RetVal = tafel.Zone3von;
                        }
                        else
                        {
                            RetVal = tafel.Zone3bis;
                        }
                        break;
                    }
            }
            return RetVal;
        }
    }
}
