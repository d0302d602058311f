using System.Windows.Controls;

namespace KostenberechnungWPF.Controls
{
    /// <summary>
    /// Interaktionslogik für customTextFieldIconPassword.xaml: the password field of the login.
    /// </summary>
    public partial class customTextFieldIconPassword : UserControl
    {
        public customTextFieldIconPassword()
        {
            InitializeComponent();
        }
    }
}
