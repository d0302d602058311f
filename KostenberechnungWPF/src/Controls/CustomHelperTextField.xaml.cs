using System.Windows;
using System.Windows.Controls;

namespace KostenberechnungWPF.Controls
{
    /// <summary>
    /// Interaktionslogik für CustomHelperTextField.xaml: the tip box of the help overlay. For an
    /// admin the texts are editable and the bar to order and save tips is shown.
    /// </summary>
    public partial class CustomHelperTextField : UserControl
    {
        private bool _admin = false;

        public string Headline { get => headlineBox.Text; set => headlineBox.Text = value; }
        public string Text { get => textBox.Text; set => textBox.Text = value; }

        public bool SetAdmin
        {
            get => _admin;
            set
            {
                _admin = value;
                headlineBox.IsReadOnly = !_admin;
                textBox.IsReadOnly = !_admin;
                adminStack.Visibility = _admin ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        public CustomHelperTextField()
        {
            InitializeComponent();
        }
    }
}
