/*
 * Adds invoice lines, one per button press, from four input fields to the invoice held in
 * Rechnungen.currentRechnung. The pos field is set from outside through SetPos. After each add it
 * is set to the list count plus one, so positions follow the list order.
 */
using KostenberechnungWPF.Controls;
using KostenberechnungWPF.Dashboards;

namespace KostenberechnungWPF.Windows
{
    public partial class RechnungWindow : System.Windows.Window
    {

        public RechnungWindow()
        {
            InitializeComponent();
        }

        public void SetPos(int poss)
        {
            pos.Text = poss.ToString();            
        }

        private void CustomButton_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // If any of the four fields is empty, the add is cancelled without a message.
            if(anz.IsEmpty)
            {
                return;
            }
            if (einh.IsEmpty)
            {
                return;
            }
            if (bez.IsEmpty)
            {
                return;
            }
            if (einzel.IsEmpty)
            {
                return;
            }
            // The position text is filled up to two characters with "0".
            string p = Globals.FillupString(pos.Text, 2, "0");
            string a = anz.Text;
            string e2 = einh.Text;
            string b = bez.Text;
            decimal eZ = einzel.GetDecimal;

            Globals.RechnungAuflistung rA = new Globals.RechnungAuflistung();
            rA.Anzahl = a.ToString();
            rA.Bezeichnung = b;
            rA.EPreis = Globals.DecimalToMask(eZ, true);
            rA.Pos = p.ToString();
            rA.ME = e2;
            // The total is quantity times unit price, for example 2 × 12.50 = 25.00. The unit
            // price is masked with true and the total with false.
            rA.Gesamt = Globals.DecimalToMask(anz.GetDecimal * eZ, false);
            Rechnungen.currentRechnung.Auflistung.Add(rA);

            // The fields are reset so the next line starts blank, with the quantity at 0.
            anz.Text = "0";
            einh.Text = "";
            bez.Text = "";
            einzel.Text = "";

            // The next position is the line count plus one, so pos shows 4 after the third line.
            // The shared list is then pushed to the Rechnungen view.
            SetPos(Rechnungen.currentRechnung.Auflistung.Count + 1);
            Rechnungen.rechnungen.SetAuflistung(Rechnungen.currentRechnung.Auflistung);
        }
    }
}
