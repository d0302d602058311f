/*
 * Lists documents that have dimension data and exports a selected one as a dimensioned PDF.
 * Whenever the control becomes visible it sizes the table to the screen, sets its columns from
 * listDoks and loads the rows from the database, and a refresh button reloads them. The export
 * button asks for a target file through the global file-dialog event. Its handler then fetches the
 * dimensions, downloads the plan and writes the PDF on a background thread.
 */
using ExtensionMethods;
using IronXL.Styles;
using KostenberechnungWPF.Controls;
using Microsoft.Win32;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Security.Policy;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

namespace KostenberechnungWPF.Sites
{
    /// <summary>
    /// Interaktionslogik für DokumentBemassung.xaml
    /// </summary>
    public partial class DokumentBemassung : UserControl
    {
        public DokumentBemassung()
        {
            InitializeComponent();
            IsVisibleChanged += DokumentBemassung_IsVisibleChanged;
        }

        /// <summary>
        /// Column definitions for the table, applied again on every visibility change.
        /// </summary>
        List<Globals.ColumnData> listDoks = new List<Globals.ColumnData>()
        {
            new Globals.ColumnData("Bezeichnung", "Bezeichnung", DataGridContentStyle.DataContent_DataGrid_Left, 300, true, false),
            new Globals.ColumnData("Dateiname", "Dateiname", DataGridContentStyle.DataContent_DataGrid_Left, 300, true, false),
            new Globals.ColumnData("Bemerkung", "Bemerkung", DataGridContentStyle.DataContent_DataGrid_Left, -1, true, false),
            new Globals.ColumnData("Revision", "Revision", DataGridContentStyle.DataContent_DataGrid_Left, 90,  true, false),
        };

        private void DokumentBemassung_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            // Runs only when the control turns visible, and hiding it does nothing. The table's
            // maximum width leaves its left margin plus 100 units of the screen width free.
            if (e.NewValue.ToString() == "True")
            {
                Globals.GetScreenSize();
                tblBemass.MaxWidth = Globals.ScreeenSize.X - tblBemass.Margin.Left - 100;
                tblBemass.SetupData(null, listDoks);
                SetupData();
            }
        }

        private void SetupData()
        {
            List<JObject> jList = DatabaseHandler.GetDoksWithBemass();

            tblBemass.SetData(jList);
        }

        private void CustomButton_MouseUp(object sender, MouseButtonEventArgs e)
        {
            SetupData();
        }

        private void CustomButton_MouseUp_1(object sender, MouseButtonEventArgs e)
        {
            var row = tblBemass.GetSelectedRow;

            if (row == null)
                return;

            // The handler is attached just before the dialog opens and removes itself on its first
            // call, so one click triggers at most one export.
            Globals.OnFileDialogEnter += Globals_OnFileDialogEnter;
            Globals.CreateFileDialogEvent("PDF (*.pdf)|*.pdf", ".pdf", row.GetString("Dateiname"));
        }


        private void Globals_OnFileDialogEnter(Globals.FileDialogEvent e)
        {
            Globals.OnFileDialogEnter -= Globals_OnFileDialogEnter;

            if (!e.CanUse)
                return;

            // Uses the row selected when the dialog returns, and exports nothing if none is
            // selected then.
            var row = tblBemass.GetSelectedRow;

            if (row == null)
                return;

            string newFile = e.Filename;
            string dvcon = row["ID_DvCon"].ToString();

            Globals.LoadingScreen(show: true);
            // The dimension lookup, plan download and PDF writing run off the UI thread. Errors in
            // the download or PDF step are logged, and the loading screen is hidden afterwards.
            Thread loopThread = new Thread(() =>
            {
                List<JObject> jList = DatabaseHandler.GetBemasFromDok(dvcon);

                try
                {
                    string fPath = Globals.DownloadPDFPlan(dvcon);
                    zClassPDFExport.zClassPDFExport cpdf = new zClassPDFExport.zClassPDFExport();
                    cpdf.zGetPdfBemassung(fPath, newFile, jList);
                }
                catch (Exception ex)
                {
                    Globals.WriteToLog(ex, "Globals_OnFileDialogEnter");
                }

                Globals.LoadingScreen(show: false);
            });
            loopThread.Start();
        }
    }
}
