using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace KostenberechnungWPF.Controls
{
    /// <summary>
    /// Interaktionslogik für CustomListBox.xaml: a list of checkboxes with a search field. The
    /// table filter drives Listbox itself; pages hand in ListItems and get OnListBoxSelected when
    /// a row is clicked.
    /// </summary>
    public partial class CustomListBox : UserControl
    {
        private List<CustomCheckbox> _listItems = null;

        public delegate void ListBoxSelectedHandler(object sender, Selection e);
        public event ListBoxSelectedHandler OnListBoxSelected;

        public class Selection
        {
            public Selection(CustomCheckbox changed)
            {
                Changed = changed;
            }
            public CustomCheckbox Changed { get; set; }
        }

        /// <summary>
        /// The boxes switch only through a click on their row, so setting IsChecked from code
        /// raises no OnListBoxSelected.
        /// </summary>
        public List<CustomCheckbox> ListItems
        {
            get => _listItems;
            // A null value throws at ForEach. Setting the list hides optionStack and shows every
            // item, dropping any search filter.
            set
            {
                _listItems = value;
                _listItems.ForEach(x => x.ReadOnly = true);
                optionStack.Visibility = Visibility.Collapsed;
                // Cleared first so that assigning the same list instance again still rebuilds the
                // rows.
                Listbox.ItemsSource = null;
                Listbox.ItemsSource = _listItems;
            }
        }

        public CustomListBox()
        {
            InitializeComponent();
            Listbox.SelectionChanged += Listbox_SelectionChanged;
            suche.OnTextInput += Suche_OnTextInput;
        }

        public void InitBox(double width, double height, double listHeight)
        {
            Width = width;
            Height = height;
            Listbox.Height = listHeight;
        }

        public void ResetAll()
        {
            if (_listItems == null)
                return;
            // Unchecks every item and updates the counter without raising OnListBoxSelected.
            _listItems.ForEach(x => x.SetChecked(false, false));
            CountSelected();
        }

        public void CountSelected()
        {
            if (_listItems == null)
                return;
            // Counts over all items, not only the filtered rows, e.g. "2 von 10 gewählt".
            countLabel.Text = _listItems.Count(x => x.IsChecked) + " von " + _listItems.Count + " gewählt";
        }

        private void Listbox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_listItems == null || !(Listbox.SelectedItem is CustomCheckbox check))
                return;
            check.IsChecked = !check.IsChecked;
            // Clearing the selection lets a second click on the same row toggle it again. The
            // SelectionChanged this raises has no SelectedItem and returns above.
            Listbox.SelectedIndex = -1;
            CountSelected();
            OnListBoxSelected?.Invoke(this, new Selection(check));
        }

        private void Suche_OnTextInput(object sender, CustomTextField.TextInput e)
        {
            if (_listItems == null)
                return;
            // Case-insensitive substring match; empty text shows every item.
            string such = suche.Text.ToLower();
            Listbox.ItemsSource = _listItems.FindAll(x => x.Text.ToLower().Contains(such));
        }
    }
}
