/*
 * Extends the WPF TabControl with two string properties that only store and return their values.
 * The constructor loads the control's markup, and the initialization override adds nothing beyond
 * the base behaviour.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace KostenberechnungWPF.Controls
{
    public partial class CustomTabControl : TabControl
    {
        private string _licenseNamed = "";
        /// <summary>
        /// Unlike the license field, this starts as null until it is set.
        /// </summary>
        private string _name;

        public CustomTabControl()
        {
            InitializeComponent();
        }

        public string LicenseNamed
        {
            get => _licenseNamed;
            set => _licenseNamed = value;
        }

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
    }
}
