using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;

namespace KostenberechnungWPF.Controls
{
    /// <summary>
    /// Interaktionslogik für customTextFieldIcon.xaml: the user name field of the login. It
    /// offers the names that logged in before (Profiles/Login.set); picking one also fills the
    /// login's password field with the password stored for it.
    /// </summary>
    public partial class customTextFieldIcon : UserControl
    {
        public class AutoCompleteItem
        {
            public AutoCompleteItem(string name, string pwd)
            {
                Name = name;
                this.pwd = pwd;
            }
            public string Name { get; set; }
            public string pwd { get; set; }
        }

        public class AutoComplete
        {
            public List<AutoCompleteItem> itemList { get; set; } = new List<AutoCompleteItem>();

            private static string FilePath => Path.Combine(Globals.MainDir, "Profiles", "Login.set");

            public static AutoComplete ReadSettings()
            {
                if (!File.Exists(FilePath))
                    return new AutoComplete();
                // A missing file, or one holding JSON null, yields an empty list instead of null.
                return Newtonsoft.Json.JsonConvert.DeserializeObject<AutoComplete>(File.ReadAllText(FilePath)) ?? new AutoComplete();
            }

            public void WriteDownSettings()
            {
                // Creates the Profiles folder on first save. The whole list is rewritten each
                // time.
                Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
                File.WriteAllText(FilePath, Newtonsoft.Json.JsonConvert.SerializeObject(this));
            }
        }

        public AutoComplete currentauto = new AutoComplete();

        public customTextFieldIcon()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Reads the stored names anew and hides the list.
        /// </summary>
        public void SetAutocomplete()
        {
            // Reads the file again so that names saved since construction are offered.
            currentauto = AutoComplete.ReadSettings();
            autocomplete.Visibility = Visibility.Collapsed;
        }

        private void InputField_TextChanged(object sender, TextChangedEventArgs e)
        {
            string text = InputField.Text.ToLower();
            // Case-insensitive prefix match, so "ma" offers "Max" and "Maria". A name equal to the
            // whole input is left out, so the list closes once a full name is typed. An empty
            // field matches nothing.
            List<AutoCompleteItem> found = currentauto.itemList.FindAll(x => text.Length > 0 && x.Name.ToLower().StartsWith(text) && x.Name.ToLower() != text);
            autocomplete.ItemsSource = found;
            autocomplete.Visibility = found.Count > 0 ? Visibility.Visible : Visibility.Collapsed;
        }

        private void Autocomplete_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectionChanged also fires with no item selected, and that case is ignored.
            if (!(autocomplete.SelectedItem is AutoCompleteItem item))
                return;
            InputField.Text = item.Name;
            // The password is filled only while the login page exists. The name is set either way.
            if (Sites.LoginSeite.loginSite != null)
                Sites.LoginSeite.loginSite.Password.InputField.Password = item.pwd;
            autocomplete.Visibility = Visibility.Collapsed;
        }
    }
}
