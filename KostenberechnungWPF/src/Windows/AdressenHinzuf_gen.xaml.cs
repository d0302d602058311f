/*
 * Dialog for creating or editing one address of a company. The caller sets the company id with
 * SetFirma. A save through CustomButton_MouseDown inserts a new address via
 * DatabaseHandler.InsertNewFirmaAdress and stores the returned id in NewAdress. EditAdresse fills
 * the fields from a JSON record, takes its id, and swaps the save button's handler from
 * CustomButton_MouseDown to BtnSave_MouseDown, which updates that record instead. Both save paths
 * require a name of at least three characters, pass empty fields as null and close the dialog only
 * when the database call succeeds.
 */
using Newtonsoft.Json.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace KostenberechnungWPF.Windows {
	/// <summary>
	/// Interaction logic for AdressenHinzufügen.xaml
	/// </summary>
	public partial class AdressenHinzufügen : Window {

		/// <summary>
		/// Stays -1 until an address is inserted or loaded for editing. After a successful insert
		/// it holds the new database id, and being public it can still be read once the dialog is
		/// closed.
		/// </summary>
		public int NewAdress = -1;
		public AdressenHinzufügen() {
			InitializeComponent();
		}

		private int FirmaID;
		public void SetFirma(string firma) {
			// int.Parse throws FormatException for a non-numeric string, so the id must be passed
			// as digits.
			FirmaID = int.Parse(firma);
		}

		public void EditAdresse(JObject firmaAdresse) {
			// The flag is compared with the token's text "True"; any other value leaves the box
			// unchecked.
			fiHaupt.IsChecked = firmaAdresse["Hauptsitz"].ToString()=="True";
			NewAdress=int.Parse(firmaAdresse["ID_Adres"].ToString());
			fiZweig.Text = firmaAdresse["Zweigstellenname"].ToString();
			fiStra.Text = firmaAdresse["Strasse"].ToString();
			fiOrt.Text = firmaAdresse["Ort"].ToString();
			fiPlz.Text = firmaAdresse["PLZ"].ToString();
			fiLand.Text = firmaAdresse["Land"].ToString();
			fiTel.Text = firmaAdresse["Telefon"].ToString();
			fiFax.Text = firmaAdresse["Telefax"].ToString();
			fiMail.Text = firmaAdresse["Email"].ToString();
			fiWeb.Text = firmaAdresse["Internet"].ToString();
			fiBranche.Text = firmaAdresse["Branche"].ToString();
			fiBesc.Text = firmaAdresse["Beschreibung"].ToString();
			btnSave.IconImg = "";
			btnSave.Text = "Adresse Editieren";
			btnSave.IconImg = "Edit";
			btnSave.IconBrush = new SolidColorBrush(Colors.Orange);
			// Detaching the insert handler before attaching the update handler makes a later click
			// update this address instead of inserting a second one.
			btnSave.MouseDown -= CustomButton_MouseDown;
			btnSave.MouseDown += BtnSave_MouseDown;
		}

		private void BtnSave_MouseDown(object sender, MouseButtonEventArgs e) {
			string zweigStelle = fiZweig.Text;
			if (zweigStelle.Length < 3) {
				MessageBox.Show("Der Name der Adresse sollte mindestens 3 Zeichen enthalten.", "Name eingeben");
				return;
			}
			bool HaupSitz = fiHaupt.IsChecked;
			// Empty fields become null; for example, an empty PLZ box passes null rather than an
			// empty string.
			string Strasse = fiStra.Text.Length > 0 ? fiStra.Text : null;
			string ort = fiOrt.Text.Length > 0 ? fiOrt.Text : null;
			string plz = fiPlz.Text.Length > 0 ? fiPlz.Text : null;
			string land = fiLand.Text.Length > 0 ? fiLand.Text : null;
			string tel = fiTel.Text.Length > 0 ? fiTel.Text : null;
			string fax = fiFax.Text.Length > 0 ? fiFax.Text : null;
			string mail = fiMail.Text.Length > 0 ? fiMail.Text : null;
			string web = fiWeb.Text.Length > 0 ? fiWeb.Text : null;
			string branche = fiBranche.Text.Length > 0 ? fiBranche.Text : null;
			string desc = fiBesc.Text.Length > 0 ? fiBesc.Text : null;

			// Updates the row whose id EditAdresse stored in NewAdress; the dialog stays open with
			// an error message if the update reports failure.
			if (DatabaseHandler.UpdateFirmaAdress(NewAdress, FirmaID, zweigStelle, HaupSitz, Strasse, ort, plz, land, tel, fax, mail, web, desc, branche)) {
				this.Close();
			} else
				MessageBox.Show("Die Adresse konnte nicht verändert werden, bitte wenden Sie sich an einen Administrator!", "Fehler editieren der Adresse");

		}

		private void CustomButton_MouseDown(object sender, MouseButtonEventArgs e) {

			string zweigStelle = fiZweig.Text;
			if (zweigStelle.Length < 3) {
				MessageBox.Show("Der Name der Adresse sollte mindestens 3 Zeichen enthalten.", "Name eingeben");
				return;
			}
			bool HaupSitz = (bool)fiHaupt.IsChecked;
			string Strasse = fiStra.Text.Length >0 ? fiStra.Text : null;
			string ort = fiOrt.Text.Length > 0 ? fiOrt.Text : null;
			string plz = fiPlz.Text.Length > 0 ? fiPlz.Text : null;
			string land = fiLand.Text.Length > 0 ? fiLand.Text : null;
			string tel = fiTel.Text.Length > 0 ? fiTel.Text : null;
			string fax = fiFax.Text.Length > 0 ? fiFax.Text : null;
			string mail = fiMail.Text.Length > 0 ? fiMail.Text : null;
			string web = fiWeb.Text.Length > 0 ? fiWeb.Text : null;
			string branche = fiBranche.Text.Length > 0 ? fiBranche.Text : null;
			string desc = fiBesc.Text.Length > 0 ? fiBesc.Text : null;

			// Only a positive returned id counts as success; 0 or a negative value keeps the
			// dialog open and shows an error.
			NewAdress = DatabaseHandler.InsertNewFirmaAdress(FirmaID, zweigStelle, HaupSitz, Strasse, ort, plz, land, tel, fax, mail, web, desc, branche);
			if (NewAdress > 0)
				this.Close();
			else
				MessageBox.Show("Beim erstellen der Adresse ist ein Fehler aufgetaucht, bitte wenden Sie sich an einen Administrator.", "Fehler beim anlegen einer Adresse");
		}

		/// <summary>
		/// Closes without saving anything.
		/// </summary>
		private void CustomButton_MouseDown_1(object sender, MouseButtonEventArgs e) {
			Close();
		}
	}
}
