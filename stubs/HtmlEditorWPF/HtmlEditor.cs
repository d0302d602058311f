// Stand-in for the HTML editor control Smith.WPF.HtmlEditor.HtmlEditor (HtmlEditorWPF, not served):
// only what 003's NachrichtenToolSeite uses, ContentHtml. It edits the HTML text itself in a plain
// text box; the page shows the result in its own WebBrowser preview.
using System.Windows.Controls;

namespace Smith.WPF.HtmlEditor
{
    public class HtmlEditor : UserControl
    {
        private readonly TextBox source = new TextBox
        {
            AcceptsReturn = true,
            AcceptsTab = true,
            TextWrapping = System.Windows.TextWrapping.Wrap,
            VerticalScrollBarVisibility = ScrollBarVisibility.Auto
        };

        public HtmlEditor()
        {
            Content = source;
        }

        public string ContentHtml
        {
            get => source.Text;
            set => source.Text = value ?? "";
        }
    }
}
