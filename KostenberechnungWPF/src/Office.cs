/*
 * Holds license and tab data for the main window and switches tabs on or off. OfficeLicense and
 * OfficeSites pair plain flags with references to their WPF controls. SetUse on a tab item applies
 * its usable state to that tab, then recomputes the visibility of the containing site and of the
 * OverParent tab from the items in Globals.OfficeSitesLicensed. SetUse must run on the main thread
 * and re-posts itself there when called from another thread. ScreenClass reports the primary
 * screen size.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Diagnostics.Contracts;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Interop;
using System.Windows.Threading;
using static KostenberechnungWPF.GaebClass;

namespace KostenberechnungWPF
{
    /// <summary>
    /// A person's license with a Start and Ende date and the list of sites kept in Frontends.
    /// </summary>
    public class OfficeLicense
    {
        public string Guid { get; set; }
        public string Name { get; set; }
        public string Nachname { get; set; }
        public int ID { get; set; }
        public int Perso_ID { get; set; }
        public DateTime Start { get; set; }
        public DateTime Ende { get; set; }
        public List<OfficeSites> Frontends = new List<OfficeSites>();
    }

    public class ScreenClass
    {
        /// <summary>
        /// SystemParameters reports the primary screen in device-independent units, not physical
        /// pixels, and the value is read again on each access.
        /// </summary>
        public static double Height
        {
            get { return SystemParameters.PrimaryScreenHeight; }
        }

        public static double Width
        {
            get { return SystemParameters.PrimaryScreenWidth; }
        }
    }



    public class OfficeSites
    {
        public string LicenseNamed { get; set; }
        public bool IsVisble { get; set; }
        public bool CanUse { get; set; }
        /// <summary>
        /// Links the data to the tab control shown in the window; SetUse finds a site by comparing
        /// this reference.
        /// </summary>
        [NonSerialized]
        public Controls.CustomTabControl TabControl;
        public List<OfficeTabItem> TabItems = new List<OfficeTabItem>();
        

        public class OfficeTabItem
        {
            public string LicenseNamed { get; set; }
            public bool IsVisble { get; set; }
            public bool CanUse { get; set; }

            [NonSerialized]
            public Controls.CustomTabItem TabControl;

            /// <summary>
            /// Items that share the same OverParent, across all sites, jointly decide whether that
            /// OverParent's tab is shown.
            /// </summary>
            [NonSerialized]
            public OfficeTabItem OverParent;

            public void SetUse(bool canuse)
            {
                if (MainWindow.MainView == null) return;
                
                // Off the main thread, the call is queued on the window's dispatcher and the
                // method returns at once, so the change is applied later and the caller does not
                // wait for it.
                if (System.Threading.Thread.CurrentThread.ManagedThreadId != MainWindow.mainThreadId)
                {
                    
                        MainWindow.MainView.Dispatcher.InvokeAsync(
                        
                            () => { SetUse(canuse); });
                    return;
                }
                


                // These two tabs are always kept usable, whatever canuse says.
                if (this.LicenseNamed == "TabHome" || this.LicenseNamed == "TabEigenschaften")
                {
                    this.CanUse = true;
                }
                else
                {
                    this.CanUse = canuse;
                }

                if (!CanUse)
                {
                     this.TabControl.Visibility=Visibility.Collapsed;
                }
                else
                {
                    this.TabControl.Visibility=Visibility.Visible;
                }

                // The site is found by matching its tab control against the WPF parent of this
                // item's tab; if no licensed site matches, parentsite is null and the next line
                // throws.
                OfficeSites parentsite=Globals.OfficeSitesLicensed.Find(x=>x.TabControl==this.TabControl.Parent);

                var found = parentsite.TabItems.Find(x => x.CanUse == true);



                // When the item has an OverParent, an empty site also triggers a re-evaluation of
                // the OverParent tab; if any item is usable, both the site and the OverParent tab
                // are shown.
                if (this.OverParent != null)
                {
                    if (found == null)
                    {
                        
                        parentsite.TabControl.Visibility=Visibility.Collapsed;

                        // Each site that holds an item with the same OverParent sets that tab's
                        // visibility from its own usable items, so the last such site in list
                        // order decides. With site A (none usable) before site B (one usable), the
                        // tab ends Visible; with B before A, it ends Collapsed.
                        foreach (var item in Globals.OfficeSitesLicensed)
                        {

                            var parent = item.TabItems.Find(x => x.OverParent == this.OverParent);
                            if(parent!=null) {

                                var founds = item.TabItems.Find(x => x.CanUse == true);
                                if (founds != null)
                                {
                                    OverParent.TabControl.Visibility=Visibility.Visible;
                                }
                                else
                                {
                                    OverParent.TabControl.Visibility = Visibility.Collapsed; 
                                }
                            }
                        }
                        

                    }
                    else
                    {
                        parentsite.TabControl.Visibility=Visibility.Visible;
                        this.OverParent.TabControl.Visibility=Visibility.Visible;
                    }
                }
                else
                {
                    // Without an OverParent, only the site's own tab control follows whether any
                    // of its items is usable.
                    if (found == null)
                    {
                        parentsite.TabControl.Visibility=Visibility.Collapsed;
                    }
                    else
                    {
                        parentsite.TabControl.Visibility=Visibility.Visible;
                    }
                }
            }
        }
    }
}
