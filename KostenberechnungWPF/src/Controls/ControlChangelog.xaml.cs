/*
 * Builds the changelog view as a vertical stack of labels from DatabaseHandler.ListUpdates. Each
 * update becomes a bold version heading, then one label per changed entry, then an empty spacer
 * label. SetupView clears the stack first, so it can be called again to rebuild the list.
 */
using System.Windows;
using System.Windows.Controls;

namespace KostenberechnungWPF.Controls
{
    /// <summary>
    /// Interaktionslogik für ControlChangelog.xaml
    /// </summary>
    public partial class ControlChangelog : UserControl
    {
        public ControlChangelog()
        {
            InitializeComponent();
            // Vertical orientation makes the heading, entry and spacer labels stack top to bottom.
            parent.Orientation = System.Windows.Controls.Orientation.Vertical;
        }

        public void SetupView()
        {
            // Clearing first means a second call replaces the list instead of appending
            // duplicates.
            parent.Children.Clear();
            CustomLabel l = new CustomLabel();
            l.Text = "";
            parent.Children.Add(l);

            foreach (DatabaseHandler.Update current in DatabaseHandler.ListUpdates)
            {
                // Updates whose main part is empty are skipped completely, heading and entries
                // alike.
                if (current.main.Length > 0)
                {
                    CustomLabel lhead = new CustomLabel();
                    lhead.IsBold = true;
                    // For main "1", sec "2", fix "3" and Head "Fix", the heading reads "1.2.3 -
                    // Fix".
                    lhead.Text = current.main + "." + current.sec + "." + current.fix + " - " + current.changedThings.Head;
                    parent.Children.Add(lhead);

                    foreach (string st in current.changedThings.entry)
                    {
                        CustomLabel l2 = new CustomLabel();
                        l2.Text = st;
                        parent.Children.Add(l2);
                    }

                    // Each update block ends with an empty label that acts as a spacer.
                    l = new CustomLabel();
                    l.Text = "";
                    parent.Children.Add(l);
                }
            }

        }
    }
}
