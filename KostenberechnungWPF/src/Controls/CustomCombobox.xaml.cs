using Newtonsoft.Json.Linq;
using System.Collections;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace KostenberechnungWPF.Controls
{
    /// <summary>
    /// Interaktionslogik für CustomCombobox.xaml
    /// </summary>
    public partial class CustomCombobox : ComboBox
    {
        private string _binding = "";
        private bool _noEvent = false;

        public delegate void SelectionUpdateHandler(object sender, Selection e);
        /// <summary>
        /// Raised after SelectionChanged, unless the selection was set with fireEvent false.
        /// </summary>
        public new event SelectionUpdateHandler OnSelectionChanged;

        public class Selection
        {
        }

        /// <summary>
        /// Plain item: Name (often a key), Text (a caption) and IntID (a database ID).
        /// </summary>
        public class ComboBoxItemClass
        {
            public ComboBoxItemClass()
            {
            }
            public ComboBoxItemClass(string name, string text, int intID)
            {
                Name = name;
                Text = text;
                IntID = intID;
            }
            public string Name { get; set; } = "";
            public string Text { get; set; } = "";
            public int IntID { get; set; } = -1;
        }

        public CustomCombobox()
        {
            InitializeComponent();
            // The clear menu is offered only after SetItemsWithBinding(…, canDelete: true).
            ContextMenu = null;
            // Registered first, so it runs before any handler added by the page and can stop them
            // for a selection set with fireEvent false.
            SelectionChanged += CustomCombobox_SelectionChanged;
        }

        private void CustomCombobox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_noEvent)
            {
                e.Handled = true;
                return;
            }
            OnSelectionChanged?.Invoke(this, new Selection());
        }

        /// <summary>
        /// Shows the list with the property named by binding (JObject keys too). With canDelete
        /// the context menu offers to clear the selection, for fields that may stay empty.
        /// </summary>
        public void SetItemsWithBinding(IEnumerable list, string binding, bool canDelete = false)
        {
            _binding = binding;
            DisplayMemberPath = binding;
            ItemsSource = list;
            ContextMenu = canDelete ? ContextM : null;
        }

        /// <summary>
        /// Selects the first item whose ID (IntID, or a JObject's first "ID_" field) or shown text
        /// equals value. No match clears the selection, so "-1" clears it.
        /// </summary>
        public void SetSelectedItem(string value, bool fireEvent = true)
        {
            int index = -1;
            for (int i = 0; i < Items.Count; i++)
            {
                object item = Items[i];
                bool found = GetItemString(item) == value;
                if (item is ComboBoxItemClass cbi)
                {
                    found = found || cbi.IntID.ToString() == value;
                }
                else if (item is JObject jo)
                {
                    JProperty id = jo.Properties().FirstOrDefault(x => x.Name.StartsWith("ID_"));
                    found = found || (id != null && id.Value.ToString() == value);
                }
                if (found)
                {
                    index = i;
                    break;
                }
            }
            SetSelectedItemByIndex(index, fireEvent);
        }

        /// <summary>
        /// Selects this row of the list; null or a row not in it clears the selection.
        /// </summary>
        public void SetSelectedItem(JObject item, bool fireEvent = true)
        {
            SetSelectedItemByIndex(item == null ? -1 : Items.IndexOf(item), fireEvent);
        }

        public void SetSelectedItemByIndex(int index, bool fireEvent = true)
        {
            _noEvent = !fireEvent;
            SelectedIndex = index;
            _noEvent = false;
        }

        /// <summary>
        /// Selects the item whose Name (ComboBoxItemClass) or shown text equals name.
        /// </summary>
        public void SetSelectedItemByName(string name)
        {
            int index = -1;
            for (int i = 0; i < Items.Count; i++)
            {
                if ((Items[i] is ComboBoxItemClass cbi && cbi.Name == name) || GetItemString(Items[i]) == name)
                {
                    index = i;
                    break;
                }
            }
            SelectedIndex = index;
        }

        /// <summary>
        /// The shown text of the selected item, "" without a selection.
        /// </summary>
        public string GetCurrentItemString()
        {
            if (SelectedIndex < 0)
                return "";
            return GetItemString(SelectedItem);
        }

        private string GetItemString(object item)
        {
            if (item == null)
                return "";
            if (item is ListBoxItem lbItem)
                return lbItem.Content?.ToString() ?? "";
            if (_binding == "")
                return item.ToString();
            if (item is JObject jo)
                return jo[_binding]?.ToString() ?? "";
            var prop = item.GetType().GetProperty(_binding);
            return prop == null ? item.ToString() : prop.GetValue(item)?.ToString() ?? "";
        }

        private void MenuItem_Click(object sender, RoutedEventArgs e)
        {
            SelectedIndex = -1;
        }
    }
}
