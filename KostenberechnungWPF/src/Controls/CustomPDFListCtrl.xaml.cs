/*
 * Provides a row of PDF formatting options for one item: a visibility checkbox, bold, underline
 * and sum checkboxes, and a left/right/center alignment picker. Changes from the inner
 * CustomCheckbox controls are raised again as this control's own events, with its own Checked
 * argument and the control itself as sender. Alignment picks travel as label text that
 * AlignChanged turns back into an iText TextAlignment. The Set methods let a host push stored
 * settings in, and the visibility setting also collapses the property panel, so the other options
 * show only for visible items.
 */
using iText.Layout;
using System.Windows;
using System.Windows.Controls;
using iText.Layout.Properties;
using System.Windows.Controls.Primitives;
using TextAlignment = iText.Layout.Properties.TextAlignment;

namespace KostenberechnungWPF.Controls
{
    /// <summary>
    /// Interaktionslogik für CustomPDFListCtrl.xaml
    /// </summary>
    public partial class CustomPDFListCtrl : UserControl
    {
        /// <summary>
        /// Raised after the visibility checkbox toggles; SetCheckVis brings the panel in line right
        /// after the subscribers have run.
        /// </summary>
        public event StatusUpdateHandler OnVisibleCheckedChanged;
        public event StatusHandlerBoldUpdated OnBoldCheckedChanged;
        public event StatusHandlerUnderlineUpdated OnUnderlineCheckedChanged;
        public event StatusAlignUpdateHandler OnAlignChanged;
        public event StatusHandlerSummeUpdated OnSummeCheckChanged;
        public CustomPDFListCtrl()
        {
            InitializeComponent();
            checkVis.OnCheckedChanged += CheckVis_OnCheckedChanged;
            checkBold.OnCheckedChanged += CheckBold_OnCheckedChanged;
            checkUnderline.OnCheckedChanged += CheckUnderline_OnCheckedChanged;
            checkSumme.OnCheckedChanged += CheckSumme_OnCheckedChanged;
            // The order of these three labels must match the indexes in SetTextAlign and the
            // strings in AlignChanged; reordering or renaming one without the others maps picks to
            // the wrong alignment.
            textAlign.Items.Add("Links");
            textAlign.Items.Add("Rechts");
            textAlign.Items.Add("Mitte");
            // The default is chosen before SelectionChanged is subscribed, so constructing the
            // control raises no OnAlignChanged.
            textAlign.SelectedIndex = 0;
            textAlign.SelectionChanged += TextAlign_SelectionChanged;
        }

        private void CheckSumme_OnCheckedChanged(object sender, CustomCheckbox.Checked e)
        {
            OnSummeCheckChanged?.Invoke(this, new Checked(e.IsChecked));
        }

        private void CheckUnderline_OnCheckedChanged(object sender, CustomCheckbox.Checked e)
        {
            OnUnderlineCheckedChanged?.Invoke(this, new Checked(e.IsChecked));
        }

        private void CheckBold_OnCheckedChanged(object sender, CustomCheckbox.Checked e)
        {
            OnBoldCheckedChanged?.Invoke(this, new Checked(e.IsChecked));
        }

        /// <summary>
        /// Maps an alignment to combo index 0 Links, 1 Rechts or 2 Mitte; any other value leaves
        /// the selection as it is. When the index actually changes, WPF raises SelectionChanged, so
        /// OnAlignChanged fires as well.
        /// </summary>
        public void SetTextAlign(TextAlignment al)
        {
            switch (al)
            {
                case TextAlignment.LEFT:
                    textAlign.SelectedIndex = 0;
                    break;
                case TextAlignment.RIGHT:
                    textAlign.SelectedIndex = 1;
                    break;
                case TextAlignment.CENTER:
                    textAlign.SelectedIndex = 2;
                    break;
            }
        }

        private void TextAlign_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Sends the selected label, e.g. "Rechts", which AlignChanged converts to
            // TextAlignment.RIGHT.
            OnAlignChanged?.Invoke(this, new AlignChanged(textAlign.SelectedItem.ToString()));
        }

        private void CheckVis_OnCheckedChanged(object sender, CustomCheckbox.Checked e)
        {
             OnVisibleCheckedChanged?.Invoke(this, new Checked(e.IsChecked));
            // Subscribers see the new state first; then the checkbox and the property panel are
            // brought in line with it.
            SetCheckVis(e.IsChecked);
        }

        public void SetCheckName(string name)
        {
            checkVis.Text =  name;
        }

        public void SetCheckVis(bool check)
        {
            checkVis.IsChecked = check;
            if (check)
            {
                stackProp.Visibility = Visibility.Visible;
            }
            else
            {
                stackProp.Visibility = Visibility.Collapsed;
            }
        }

        public void SetCheckBold(bool check)
        {
            checkBold.IsChecked = check;
        }

        public void SetCheckUnderline(bool check)
        {
            checkUnderline.IsChecked = check;
        }

        public delegate void StatusUpdateHandler(object sender, Checked e);
        public delegate void StatusHandlerBoldUpdated(object sender, Checked e);
        public delegate void StatusHandlerUnderlineUpdated(object sender, Checked e);
        public delegate void StatusHandlerSummeUpdated(object sender, Checked e);
        public delegate void StatusAlignUpdateHandler(object sender, AlignChanged e);
        public class Checked
        {
            public Checked(bool nt)
            {
                IsChecked = nt;
            }

            public bool IsChecked { get; set; }
        }
        /// <summary>
        /// Turns an alignment label back into a TextAlignment; a string other than the three labels
        /// leaves aligned at the enum's default value.
        /// </summary>
        public class AlignChanged
        {
            public AlignChanged(string nt)
            {
                switch (nt)
                {
                    case "Links":
                        aligned = TextAlignment.LEFT;
                        break;
                    case "Rechts":
                        aligned = TextAlignment.RIGHT;
                        break;
                    case "Mitte":
                        aligned = TextAlignment.CENTER;
                        break;
                }
            }

            public TextAlignment aligned { get; set; }
        }

    }
}
