/*
 * Imports a bill check from an Excel workbook chosen in a file dialog into the exclRePr table. The
 * file is read on a worker thread behind the loading screen. From the first sheet, every row from
 * index 10 onward becomes one JObject whose keys are the column binders, filled from the cells one
 * column to the right of each column's position in KG1Columns. The finished list is handed to the
 * table through the main view's dispatcher.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Threading;
using System.ComponentModel;
using Microsoft.Win32;
using ExcelDataReader;
using static KostenberechnungWPF.Globals;
using Newtonsoft.Json.Linq;
using System.Data;

namespace KostenberechnungWPF.Sites
{
    /// <summary>
    /// Interaction logic for LeistungsverzeichnisREPrüfen.xaml
    /// </summary>
    public partial class LeistungsverzeichnisREPrüfen : UserControl
    {
        /// <summary>
        /// The order matters: the column at position k is read from sheet column k+1, so inserting
        /// or moving a column shifts which cell each key receives.
        /// </summary>
        private List<ColumnData> KG1Columns = new List<ColumnData>
        {
            new ColumnData("PosNr","PosNr",DataGridContentStyle.DataContent_DataGrid_Left,0, false,false),
            new ColumnData("Kurzbezeichnung","Kurzbezeichnung",DataGridContentStyle.DataContent_DataGrid_Left,0f, false,false),
            new ColumnData("altern","altern",DataGridContentStyle.DataContent_DataGrid_Left,0, false, false),
            new ColumnData("bedarf","bedarf", DataGridContentStyle.DataContent_DataGrid_Left, 0,false, false),
            new ColumnData("pauschal","pauschal",DataGridContentStyle.DataContent_DataGrid_Left,0, false, false),
            new ColumnData("MengeLV","Menge LV",DataGridContentStyle.DataContent_DataGrid_Left,0, false, false),
            new ColumnData("MengeBT","Menge BT",DataGridContentStyle.DataContent_DataGrid_Left,0, false, false),
            new ColumnData("Einheit","Einheit",DataGridContentStyle.DataContent_DataGrid_Left,0, false, false),
            new ColumnData("EP","EP",DataGridContentStyle.DataContent_DataGrid_Left,0, false, false),



            new ColumnData("Menge Fertig","Menge fertig",DataGridContentStyle.DataContent_DataGrid_Left,0, false,false),
            new ColumnData("Menge abgerechnet","Menge abgerechnet",DataGridContentStyle.DataContent_DataGrid_Left,0, false,false),
            new ColumnData("Preis abgerechnet","Preis abgerechnet",DataGridContentStyle.DataContent_DataGrid_Left,0f, false,false),
            new ColumnData("Menge offen","Menge offen",DataGridContentStyle.DataContent_DataGrid_Left,0,false, false),


            new ColumnData("Menge neu","Menge neu", DataGridContentStyle.DataContent_DataGrid_Left, 0,false, false),
            new ColumnData("Preis neu","Preis neu", DataGridContentStyle.DataContent_DataGrid_Left, 0,false, false),

        };
        public LeistungsverzeichnisREPrüfen()
        {
            InitializeComponent();
            // Shows the empty table with its headers before any import.
            exclRePr.SetupData(null, KG1Columns);

        }

        #region 
        private void CustomButton_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Offers .xls and .xlsx as two separate filter entries.
            OpenFileDialog dialog = new OpenFileDialog()
            {
                Filter = "Excel (*.xls)|*.xls|(*.xlsx)|*.xlsx"
            };

            // The import starts from FileOk, which fires only when the user confirms a file.
            dialog.FileOk += Dialog_FileOk;
            dialog.ShowDialog();

        }

        private void Dialog_FileOk(object sender, CancelEventArgs e)
        {
            var t = (OpenFileDialog)sender;
            Console.WriteLine(t.FileName);

            string sFile = t.FileName;

            // Paths shorter than five characters are ignored.
            if (sFile.Length < 5) return;
            //Öffnen von Excel soll im Seperaten Thread laufen
            Thread thread = new Thread(() =>
             {
                 Globals.LoadingScreen(true);
                 // Errors are written to the console and swallowed, so the loading screen below is
                 // hidden even when the import fails.
                 try
                 {
                     ImportExcel(sFile);
                 }
                 catch (Exception ex)
                 {
                     Console.WriteLine(ex.Message);
                 }
                 Globals.LoadingScreen(false);
             });
            thread.Start();
        }
        #endregion
        private void ImportExcel(string sFile)
        {
            List<JObject> listeObj = new List<JObject>();
            // Opened read-only and closed together with the reader once the sheet is in the
            // DataSet.
            using (var stream = File.Open(sFile, FileMode.Open, FileAccess.Read))
            {
                //Wird einmal für den Zugriff auf das Excel-Sheet genutzt
                using (IExcelDataReader excelReader = ExcelReaderFactory.CreateReader(stream))
                {
                    //Liest das File in ein DataSet
                    DataSet result = excelReader.AsDataSet();
                    // Rows 0 to 9 are skipped. A sheet with 15 rows yields indices 10 to 14, which
                    // gives five objects.
                    int i = 10;

                    for (i = 10; i <= result.Tables[0].Rows.Count - 1; i++)
                    {
                        //Wir erstellen ein neues JObject auf welchem wir unsere Collums von Excel 
                        //definieren können.
                        JObject subObj = new JObject();
                        if (result.Tables[0].Rows[i] != null)
                        {
                            try
                            {
                                string a = "";
                                foreach (ColumnData c in KG1Columns)
                                {
                                    a = c.Binder;
                                    // The +1 skips the first sheet column, so PosNr comes from the
                                    // second. If a row has too few cells, the exception is caught
                                    // and the object keeps only the keys added before it.
                                    subObj.Add(a, result.Tables[0].Rows[i].ItemArray[KG1Columns.IndexOf(c) + 1].ToString());
                                }
                            }
                            catch (Exception e)
                            {
                                Console.WriteLine(e.Message);
                            }
                        }

                        //Das in der jeweiligen Row erstelle JObject wird in die erstellte
                        //Liste geadded.
                        listeObj.Add(subObj);
                    }
                }
            }
            //Da exclRePr im UI Thread ist, müssen wir dispatchen 
            MainWindow.MainView.Dispatcher.Invoke(() =>
            {
                // Invoke blocks the worker until the table holds the data, so the loading screen
                // is hidden only afterwards.
                exclRePr.SetData(listeObj);
            });
        }
    }
}
