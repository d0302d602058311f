/*
 * Registers each tab item in the global licensing list when its license name is set. The setter
 * finds or creates the OfficeSites entry for the parent CustomTabControl and appends an
 * OfficeTabItem for this item. When that tab control is itself inside a CustomTabItem, the new
 * entry is linked to the outer item's entry through OverParent.
 */
using System.Windows;
using System.Windows.Controls;

namespace KostenberechnungWPF.Controls
{
    //https://www.c-sharpcorner.com/blogs/tab-control-in-wpf
    /// <summary>
    /// Interaction logic for CustomTabItem.xaml
    /// </summary>
    public partial class CustomTabItem : TabItem
    {
        string _licenseNamed = "";
        public string LicenseNamed { get => _licenseNamed; set
            {              
                _licenseNamed = value;

                // A null or empty name only updates the field, and nothing is registered.
                if (_licenseNamed == null || _licenseNamed == "") return;

                // The item must already sit inside a CustomTabControl when this runs, because a
                // parent of any other type makes this cast throw.
                CustomTabControl parent = (CustomTabControl)Parent;
                OfficeSites siteOfficesLicenses = Globals.OfficeSitesLicensed.Find(x => x.TabControl == parent);                                                                                                                 

                if(siteOfficesLicenses == null)
                {
                    // The first tab item registered under a tab control creates that control's
                    // entry, which takes the control's own license name.
                    siteOfficesLicenses = new OfficeSites { LicenseNamed = parent.LicenseNamed, TabControl = parent};
                    Globals.OfficeSitesLicensed.Add(siteOfficesLicenses);
                }
                // Each non-empty assignment appends a new entry, and nothing here removes earlier
                // ones.
                siteOfficesLicenses.TabItems.Add(new OfficeSites.OfficeTabItem { LicenseNamed = LicenseNamed, TabControl = this });
                
                if(parent.Parent is CustomTabItem)
                {
                    CustomTabItem grandParent = (CustomTabItem)parent.Parent;
                    OfficeSites.OfficeTabItem parentTabItem = null;

                    // The outer item may be registered under any tab control, so every site is
                    // searched. It is found only if its own LicenseNamed was set before this
                    // one's.
                    foreach(var i in Globals.OfficeSitesLicensed)
                    {
                        if(i.TabItems.Find(x => x.TabControl == grandParent) != null)
                        {
                            parentTabItem = i.TabItems.Find(x => x.TabControl == grandParent);
                            break;
                        }
                    }

                    if(parentTabItem != null)
                    {
                        siteOfficesLicenses.TabItems.Find(x => x.TabControl == this).OverParent = parentTabItem;
                    }
                }
            } 
        }
        public CustomTabItem()
        {
            InitializeComponent();
        }
    }
}
