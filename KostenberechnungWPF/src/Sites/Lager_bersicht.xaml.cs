/*
 * A storage overview page that lets the user drill down from company to storage to storage place
 * to that place's contents, and reassign a place's storage class. Each visibility change clears
 * every table and input. Only on becoming visible does it reload the company list and the class
 * list for the current order group. Each selection then queries DatabaseHandler for the next level
 * and fills the next table, so the selection order company, storage, place drives what is loaded.
 * Class changes are written to the database first and mirrored into the selected row only when the
 * write reports success.
 */
using KostenberechnungWPF.Controls;
using KostenberechnungWPF.Windows;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

namespace KostenberechnungWPF.Sites
{
    /// <summary>
    /// Interaktionslogik für LagerÜbersicht.xaml
    /// </summary>
    public partial class LagerÜbersicht : UserControl
    {
        /// <summary>
        /// Column sets for the four tables; ResetView passes them to SetupData with null data, so
        /// each table keeps its columns even while empty.
        /// </summary>
        private List<Globals.ColumnData> LagerCols = new List<Globals.ColumnData>()
        {
            new Globals.ColumnData("Bezeichnung", "Bezeichnung", DataGridContentStyle.DataContent_DataGrid_Left, 250, true, false)

        };
        private List<Globals.ColumnData> DokumentCols = new List<Globals.ColumnData>()
        {
            new Globals.ColumnData("Bezeichnung", "Bezeichnung", DataGridContentStyle.DataContent_DataGrid_Left, 250, true, false),
            new Globals.ColumnData("Revision", "Revision", DataGridContentStyle.DataContent_DataGrid_Left, 80, true, false),
            new Globals.ColumnData("RevText", "RevText", DataGridContentStyle.DataContent_DataGrid_Left, 100, true, false),
            new Globals.ColumnData("Bemerkung", "Bemerkung", DataGridContentStyle.DataContent_DataGrid_Left, 150, true, false),
            new Globals.ColumnData("Datum", "Datum", DataGridContentStyle.DataContent_DataGrid_Left, 80, true, false),
            new Globals.ColumnData("Einsteller", "Einsteller", DataGridContentStyle.DataContent_DataGrid_Left, 100, true, false)

        };
        private List<Globals.ColumnData> LagerPlatzCols = new List<Globals.ColumnData>()
        {
            new Globals.ColumnData("Bezeichnung", "Bezeichnung", DataGridContentStyle.DataContent_DataGrid_Left, 150, true, false),
            new Globals.ColumnData("Lagerklasse", "Lagerklasse", DataGridContentStyle.DataContent_DataGrid_Left, 150, true, false)
        };
        private List<Globals.ColumnData> LagerPlatzInhaltCols = new List<Globals.ColumnData>()
        {
            new Globals.ColumnData("Teile Nr", "TeileNr", DataGridContentStyle.DataContent_DataGrid_Left, 120, true, false),
            new Globals.ColumnData("Lfd. Nr", "LfdNr", DataGridContentStyle.DataContent_DataGrid_Left, 100, true, false),
            new Globals.ColumnData("Baugr. Nr", "Nr", DataGridContentStyle.DataContent_DataGrid_Left, 150, true, false),
            new Globals.ColumnData("Stkls. Nr", "StkLsNr", DataGridContentStyle.DataContent_DataGrid_Left, 120, true, false),
            new Globals.ColumnData("Kolli Nr", "KolliNr", DataGridContentStyle.DataContent_DataGrid_Left, 120, true, false),
            new Globals.ColumnData("Gewicht B", "GewichtBrutto", DataGridContentStyle.DataContent_DataGrid_Left, 120, true, false),
            new Globals.ColumnData("Gewicht N", "GewichtNetto", DataGridContentStyle.DataContent_DataGrid_Left, 120, true, false),
            new Globals.ColumnData("Gewicht S", "GewichtSonder", DataGridContentStyle.DataContent_DataGrid_Left, 120, true, false),
            new Globals.ColumnData("Gewicht VOB", "GewichtVOB", DataGridContentStyle.DataContent_DataGrid_Left, 120, true, false)

        };
        public LagerÜbersicht()
        {
            InitializeComponent();

            // Subscribed once here; the handler fires both when the page is shown and when it is
            // hidden.
            this.IsVisibleChanged += LagerÜbersicht_IsVisibleChanged;
        }


        private void LagerÜbersicht_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Überprüfen, ob wir im Design-Modus sind
            if (DesignerProperties.GetIsInDesignMode(this))
            {
                return; // Code im Designer nicht ausführen
            }

            // Runs on hide as well as on show, so returning to the page always starts from empty
            // tables and fields.
            ResetView();

            // NewValue is a boxed bool, so its text is "True" only when the page has just become
            // visible.
            if (e.NewValue.ToString() == "True")
            {
                List<JObject> items = DatabaseHandler.GetLager(Globals.auftragSettings.AufGw_ID.ToString());

                List<JObject> FilteredItems = new List<JObject>();
                // Keeps the first storage row per ID_Firma, so the company box lists each company
                // once; storages of companies A, A, B give two entries. Each entry is still a
                // storage row, and later only its ID_Firma and Name are used.
                foreach (JObject item in items.GroupBy(x => x["ID_Firma"]).Select(x => x.First()).ToList())
                {
                    FilteredItems.Add(item);
                }
                cbxFirma.SetItemsWithBinding(FilteredItems, "Name");

                List<JObject> LagerKl = DatabaseHandler.GetLagerPlatzKlasse();
                cbxPlKlasse.SetItemsWithBinding(LagerKl, "Lagerklasse");
            }
        }

        /// <summary>
        /// Clears tables, text fields and combo boxes; the class box is refilled only by the
        /// visible branch or the add-class button.
        /// </summary>
        private void ResetView()
        {
            tblLager.SetupData(null, LagerCols, false);
            tblDokumente.SetupData(null, DokumentCols, false);
            tblLagerPlätze.SetupData(null, LagerPlatzCols, false);
            tblLagerPlatzInhalt.SetupData(null, LagerPlatzInhaltCols, false);
            cbxFirma.ItemsSource = null;

            txLagBez.Text = "";
            txLagNutz.Text = "";
            txLagTonSoll.Text = "";
            txLagTonIst.Text = "";

            txPlBez.Text = "";
            txPlBarcode.Text = "";
            txPlNutz.Text = "";

            cbxAdresse.ItemsSource = null;
            cbxAufträge.ItemsSource = null;
            cbxPlKlasse.ItemsSource = null;
        }

		private void cbxFirma_OnSelectionChanged(object sender, CustomCombobox.Selection e)
		{
			// A negative index means nothing is selected, for example right after ResetView nulls
			// the item source.
			if (cbxFirma.SelectedIndex < 0)
			{
				return;
			}
            JObject Firma = cbxFirma.SelectedItem as JObject;


            // Storages are queried again rather than reusing the list loaded on visibility, then
            // filtered by comparing ID_Firma as strings.
            List<JObject> items = DatabaseHandler.GetLager(Globals.auftragSettings.AufGw_ID.ToString());

            tblLager.SetData(items.FindAll(x => x["ID_Firma"].ToString() == Firma["ID_Firma"].ToString()), true);
		}

		private void tblLager_OnSelectedCell(object sender, CustomTable.SelectedCell e)
		{
			JObject? Lager = tblLager.GetSelectedRow;

			if(Lager == null)
			{
				return;
			}

			string ID = Lager["ID_Lager"].ToString();

			txLagBez.Text = Lager["Bezeichnung"].ToString();
			txLagNutz.Text = Lager["Nutzfläche"].ToString();
			txLagTonSoll.Text = Lager["SollTonnage"].ToString();
			txLagTonIst.Text = "0";



			// Only the places table is replaced; the place fields and the contents table keep
			// showing the previously selected place until a new place is picked.
			List<JObject> items = DatabaseHandler.GetLagerPlätze(ID);

			tblLagerPlätze.SetData(items, true);


		}

		private void tblLagerPlätze_OnSelectedCell(object sender, CustomTable.SelectedCell e)
		{
			JObject? Lagerplatz = tblLagerPlätze.GetSelectedRow;

			if(Lagerplatz == null)
			{
				return;
			}

			txPlBez.Text = Lagerplatz["Bezeichnung"].ToString();
			txPlBarcode.Text = Lagerplatz["Barcode"].ToString();
			txPlNutz.Text = Lagerplatz["Nutzfläche"].ToString();

			// Selects the class whose LagKl_ID matches the place, which relies on the class list
			// already loaded into cbxPlKlasse.
			cbxPlKlasse.SetSelectedItem(Lagerplatz["LagKl_ID"].ToString());

			List<JObject> items = DatabaseHandler.GetLagerPlatzInhalt(Lagerplatz["ID_LagPl"].ToString());

			tblLagerPlatzInhalt.SetData(items, true);
		}

		private void tblLagerPlatzInhalt_OnSelectedCell(object sender, CustomTable.SelectedCell e)
		{
			JObject? PlatzInhalt = tblLagerPlatzInhalt.GetSelectedRow;


		}

		/// <summary>
		/// Assigns the class chosen in cbxPlKlasse to the selected place; it returns quietly if no
		/// place, no class, or a non-JObject item is selected.
		/// </summary>
		private void CustomButton_MouseDown(object sender, MouseButtonEventArgs e)
		{
            JObject? Lagerplatz = tblLagerPlätze.GetSelectedRow;

			if(Lagerplatz == null)
			{
				return;
			}
			if (cbxPlKlasse.SelectedIndex <0) 
			{ 
				return; 
			}

            JObject  LGFklasse = cbxPlKlasse.SelectedItem as JObject;

			if(LGFklasse == null) 
			{ 
				return;
			}

            bool Result = DatabaseHandler.SetLagerPlatzKlasse(LGFklasse["ID_LagKl"].ToString(), Lagerplatz["ID_LagPl"].ToString() );

			if (Result) 
			{
				// Updates only the in-memory row, so the table shows the new class without a
				// reload; on a failed write nothing changes.
				Lagerplatz["Lagerklasse"] = LGFklasse["Lagerklasse"].ToString();
            }

        }

		private void CustomButton_MouseDown_1(object sender, MouseButtonEventArgs e)
		{
			LagerklasseHinzufügen lagerklasse = new LagerklasseHinzufügen();
			// ShowDialog blocks until the dialog closes, so the reload below sees any class it
			// added.
			lagerklasse.ShowDialog();

			List<JObject> Lagerkl = DatabaseHandler.GetLagerPlatzKlasse();

            // Replaces the class list, so a newly added class becomes selectable for the button
            // handler above.
            cbxPlKlasse.SetItemsWithBinding(Lagerkl, "Lagerklasse");
        }
    }
}
