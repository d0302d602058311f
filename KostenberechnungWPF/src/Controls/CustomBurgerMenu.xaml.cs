/*
 * A side-menu control whose canvas entries light up on hover, keep one entry marked as selected,
 * and on click replace the main window's dashboard area with a shared dashboard instance chosen by
 * the entry's label text. A click restores the previous entry's look, stores the new one in the
 * selected field and calls SwitchDashes. SwitchDashes shows the loading screen and empties the
 * content area at once. It then uses a short-lived thread to queue the actual swap back onto the
 * UI dispatcher, and the loading screen is hidden there.
 */
using KostenberechnungWPF.Dashboards;
using System;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;

namespace KostenberechnungWPF.Controls
{
    public partial class CustomBurgerMenu : UserControl
    {
        /// <summary>
        /// The canvas clicked most recently; null until the first click. MouseLeave and MouseDown
        /// compare against it to decide which resource brush to put back.
        /// </summary>
        private Canvas selected;

        public CustomBurgerMenu()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Hover always paints WhiteSmoke, even on the selected entry; MouseLeave decides what
        /// colour comes back.
        /// </summary>
        private void Canvas_MouseEnter(object sender, MouseEventArgs e)
        {
            Canvas c = (Canvas)sender;
            c.Background = new SolidColorBrush(Colors.WhiteSmoke);
        }

        private void Canvas_MouseLeave(object sender, MouseEventArgs e)
        {
            Canvas c = (Canvas)sender;
            // Only the selected canvas gets the highlight brush back on leave, so hovering over it
            // does not erase its selection mark.
            if (selected != null && selected == c)
            {
                c.Background = Application.Current.Resources["StaticCYRIBEXLightBlue"] as SolidColorBrush;
            }
            else
            {
                c.Background = Application.Current.Resources["StaticBackgroundBottom"] as SolidColorBrush;
            }
        }

        private void Canvas_MouseDown(object sender, MouseButtonEventArgs e)
        {
            Canvas c = (Canvas)sender;
            c.Tag = "sel";

            // The previous entry is reset before selected is reassigned. When the same canvas is
            // clicked again, it is reset here and then repainted with the highlight brush just
            // below.
            if (selected != null)
            {
                selected.Tag = null;
                selected.Background = Application.Current.Resources["StaticBackgroundBottom"] as SolidColorBrush;
            }

            selected = c;
            c.Background = Application.Current.Resources["StaticCYRIBEXLightBlue"] as SolidColorBrush;

            // Expects the canvas's second child to be a Label; the cast throws otherwise. Its text
            // must match one of SwitchDashes' cases exactly.
            SwitchDashes(((Label)c.Children[1]).Content.ToString());
        }

        public void SwitchDashes(string nt)
        {
            Globals.LoadingScreen(true, 0, 0);
            // Emptying the area now lets the loading screen show over a blank view while the swap
            // is still queued.
            MainWindow.MainView.DashParent.Content = null;

            // The thread only waits about 10 ms and then queues work to the UI thread with
            // BeginInvoke. The control assignment itself therefore always runs on the dispatcher,
            // never on this background thread.
            Thread th = new Thread(() =>
            {
                Thread.Sleep(10);
                this.Dispatcher.BeginInvoke(new Action(() =>
                {
                    // "Urlaubstage", "Auswertungen" and "Geschäftskosten" show the same instance
                    // as "Dashboard". Any unmatched text leaves the content area null.
                    switch (nt)
                    {
                        case "Dashboard":
                            MainWindow.MainView.DashParent.Content = Dashboards.Dashboard.dashboard;
                            break;
                        case "App":
                            MainWindow.MainView.DashParent.Content = Dashboards.App.app;
                            break;
                        case "Barcodes":
                            MainWindow.MainView.DashParent.Content = Dashboards.Barcodes.barcodes;
                            break;
                        case "Berichte":
                            MainWindow.MainView.DashParent.Content = Dashboards.Berichte.berichte;
                            break;
                        case "Firma":
                            MainWindow.MainView.DashParent.Content = Dashboards.Firma.firma;
                            break;
                        case "Mitarbeiter":
                            MainWindow.MainView.DashParent.Content = Dashboards.Mitarbeiter.mitarbeiter;
                            break;
                        case "Zeiterfassung":
                            MainWindow.MainView.DashParent.Content = Dashboards.Zeiterfassung.zeiterfassung;
                            break;
                        case "Urlaubstage":
                            MainWindow.MainView.DashParent.Content = Dashboards.Dashboard.dashboard;
                            break;
                        case "Auswertungen":
                            MainWindow.MainView.DashParent.Content = Dashboards.Dashboard.dashboard;
                            break;
                        case "Projekte":
                            MainWindow.MainView.DashParent.Content = Dashboards.Projekte.projekte;
                            break;
                        case "Zahlungsverkehr":
                            MainWindow.MainView.DashParent.Content = Dashboards.Zahlungsverkehr.zahlungsverkehr;
                            break;
                        case "Postverwaltung":
                            MainWindow.MainView.DashParent.Content = Dashboards.Postverwaltung.post;
                            break;
                        case "Geschäftskosten":
                            MainWindow.MainView.DashParent.Content = Dashboards.Dashboard.dashboard;
                            break;
                        case "Drohne":
                            MainWindow.MainView.DashParent.Content = Dashboards.Drohne.drohne;
                            break;
                        case "Dateisuche":
                            MainWindow.MainView.DashParent.Content = Dashboards.FileDownloader.fileDownloader;
                            break;
                        case "Rechnungen":
                            MainWindow.MainView.DashParent.Content = Dashboards.Rechnungen.rechnungen;
                            break;
                    }

                    // Runs after the switch inside the same dispatcher callback, so the loading
                    // screen is hidden even when no case matched.
                    Globals.LoadingScreen(false, 0, 0);
                }));
            });

            th.Start();
        }
    }
}
