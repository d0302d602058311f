using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.Windows.Controls;

namespace KostenberechnungWPF.Controls
{
    /// <summary>
    /// Interaktionslogik für CustomListCheckbox.xaml: one checkbox per JObject, captioned with the
    /// binding field and checked when the row's "Aktiv" is "True".
    /// </summary>
    public partial class CustomListCheckbox : UserControl
    {
        public delegate void ListBoxSelectedHandler(object sender, Selection e);
        public event ListBoxSelectedHandler OnListBoxSelected;

        public class Selection
        {
            public Selection(CustomCheckbox changed, JObject selectedObject)
            {
                Changed = changed;
                SelectedObject = selectedObject;
            }
            public CustomCheckbox Changed { get; set; }
            public JObject SelectedObject { get; set; }
        }

        public CustomListCheckbox()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Replaces all boxes. A missing binding field gives an empty caption. "Aktiv" must read
        /// exactly "True", which a JSON true does and the string "true" does not.
        /// </summary>
        public void SetItems(List<JObject> items, string binding)
        {
            CheckStack.Children.Clear();
            foreach (JObject item in items)
            {
                CustomCheckbox check = new CustomCheckbox();
                check.Text = item[binding]?.ToString() ?? "";
                check.Tag = item;
                check.SetChecked(item["Aktiv"]?.ToString() == "True", false);
                // Attached after SetChecked, so building the list raises no OnListBoxSelected.
                check.OnCheckedChanged += Check_OnCheckedChanged;
                CheckStack.Children.Add(check);
            }
        }

        private void Check_OnCheckedChanged(object sender, CustomCheckbox.Checked e)
        {
            CustomCheckbox check = (CustomCheckbox)sender;
            // Tag is the row's JObject itself, so handlers changing it change the caller's item.
            OnListBoxSelected?.Invoke(this, new Selection(check, check.Tag as JObject));
        }
    }
}
