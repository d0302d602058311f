/*
 * Lets the user pick which columns of a list of JSON rows to show, previews a few of those rows in
 * a DataGrid, and exports all rows to a PDF built with iText or to an Excel workbook built through
 * Office interop. SetupCols has to run first: it stores the full and the filtered list and adds
 * one row of three checkboxes per column to tabellenCols (show, Summe, Anzahl). It also fills the
 * grid. Changing a show checkbox rebuilds the grid columns from those checkboxes. Each export
 * handler is attached to a SaveFileDialog's FileOk event. It finds the checkboxes again by
 * matching grid column headers to checkbox texts, then builds the output on a worker thread or
 * through Dispatcher.Invoke, keeping Summe and Anzahl totals in the ColW field of ColumnData
 * objects it creates for that export.
 */
using iText.Kernel.Colors;
using iText.Kernel.Font;
using iText.Kernel.Geom;
using iText.Kernel.Pdf;
using iText.Kernel.Pdf.Canvas;
using iText.Layout;
using iText.Layout.Borders;
using iText.Layout.Element;
using KostenberechnungWPF.Controls;
using Microsoft.Win32;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Canvas = iText.Layout.Canvas;
using Style = System.Windows.Style;
using Excel = Microsoft.Office.Interop.Excel;

namespace KostenberechnungWPF.Windows
{
    /// <summary>
    /// Interaktionslogik für Export_Tabelle.xaml
    /// </summary>
    public partial class Export_Tabelle : Window
    {
        /// <summary>
        /// True for portrait, false for landscape. Only hochf_MouseDown and querf_MouseDown change
        /// it, and the PDF export reads it to choose between A4 and rotated A4.
        /// </summary>
        private bool hochformat = true;

        /// <summary>
        /// List the preview and the exports read from. SetupCols sets it to the full list, and each
        /// export handler points it at either normalitems or filtered, depending on cbxFilter.
        /// </summary>
        private List<JObject> itemsSource = new List<JObject>();
        /// <summary>
        /// Full row list passed to SetupCols.
        /// </summary>
        private List<JObject> normalitems = new List<JObject>();
        /// <summary>
        /// Filtered row list passed to SetupCols. It may be null, and SetupCols then hides the
        /// filter checkbox.
        /// </summary>
        private List<JObject> filtered = new List<JObject>();



        /// <summary>
        /// Fills the pdfVorlage picker with the entries DatabaseHandler returns for the current
        /// Globals.auftragSettings.AufGw_ID and shows their "Name" property.
        /// </summary>
        public Export_Tabelle()
        {
            InitializeComponent();
            pdfVorlage.SetItemsWithBinding(DatabaseHandler.GetPDFCreatorVorlagen(Globals.auftragSettings.AufGw_ID.ToString(), false), "Name", false);
        }

        /// <summary>
        /// Must be called before the window is used, because the checkbox handlers and all exports
        /// read tabellenCols and the stored lists. The same list object is stored in both
        /// normalitems and itemsSource.
        /// </summary>
        public void SetupCols(List<Globals.ColumnData> columns,List<JObject> itms,List<JObject> filterItems)
        {
            normalitems = itms;
            filtered = filterItems;
            itemsSource = itms;

            // With no filtered list, hiding the checkbox keeps the user from turning on a filter
            // that GetShortList and the exports would have to read from a null list.
            if(filtered == null)
            {
                cbxFilter.Visibility = Visibility.Collapsed;
            }
            

            tabellenCols.Children.Clear();

            // Only the show checkbox gets an Id, starting at 10 and rising by one per column. The
            // Summe and Anzahl boxes get none here, and SetupColumns and the export loops tell the
            // show box apart from them by Id > 0.
            int i = 10;
            foreach (Globals.ColumnData c in columns)
            {
                Grid g = new Grid();
                g.HorizontalAlignment = HorizontalAlignment.Stretch;
                g.VerticalAlignment = VerticalAlignment.Stretch;

                // Three equal star columns hold the show, Summe and Anzahl boxes side by side.
                g.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(20, GridUnitType.Star) });
                g.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(20, GridUnitType.Star) });
                g.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(20, GridUnitType.Star) });
                

                CustomCheckbox ch = new CustomCheckbox();
                Grid.SetColumn(ch, 0);
                ch.Text = c.Header;
                // All three boxes carry the binding path in Tag, so the columns can later be
                // rebuilt from the checkboxes alone.
                ch.Tag = c.Binder;
                ch.IsChecked = true;
                ch.Id = i;
                // Only the show box rebuilds the grid when it changes. The Summe and Anzahl boxes
                // are read only when an export starts.
                ch.OnCheckedChanged += Ch_OnCheckedChanged;


                CustomCheckbox ch1 = new CustomCheckbox();
                Grid.SetColumn(ch1, 1);
                ch1.Text = "Summe";
                ch1.Tag = c.Binder;
                ch1.IsChecked = false;



                CustomCheckbox ch2 = new CustomCheckbox();
                Grid.SetColumn(ch2, 2);
                ch2.Text = "Anzahl";
                ch2.Tag = c.Binder;
                ch2.IsChecked = false;

                g.Children.Add(ch);
                g.Children.Add(ch1);
                g.Children.Add(ch2);

                tabellenCols.Children.Add(g);

                i++;
            }

            // This first build uses the styles and widths from ColumnData. Columns later rebuilt
            // by SetupColumns get only a header and a binding.
            foreach(Globals.ColumnData c in columns)
            {
                DataGridTextColumn dc = new DataGridTextColumn();
                dc.Header = c.Header;

                // "None" means no cell style. Any other name must be a Style resource reachable
                // from this window, because FindResource throws when the key is not found.
                if (c.StyleName.ToString() != "None")
                {
                    Style s = this.FindResource(c.StyleName.ToString()) as Style;
                    dc.CellStyle = s;
                }
                dc.Binding = new Binding(c.Binder);

                // A width of zero or less keeps the DataGrid's default column width.
                if(c.ColW > 0)
                {
                    dc.Width = c.ColW;
                }
                


                mitarbeiter.dataGridList.Columns.Add(dc);
            }

            // The preview shows only the shortened list. The exports always read the whole list.
            mitarbeiter.dataGridList.ItemsSource = GetShortList();
        }



        

        /// <summary>
        /// Only the preview is swapped here. itemsSource stays as it is, and each export checks
        /// cbxFilter again to choose its list.
        /// </summary>
        private void cbxFilter_OnCheckedChanged(object sender, CustomCheckbox.Checked e)
        {
            mitarbeiter.dataGridList.ItemsSource = GetShortList(cbxFilter.IsChecked);
        }

        /// <summary>
        /// Returns the source list itself when it has 30 entries or fewer. Longer lists are copied
        /// into a new list holding their first 29 entries, so 30 rows give 30 preview rows, and 31
        /// or 100 rows give 29. Without the filter flag it reads itemsSource, which an earlier
        /// export may have pointed at the filtered list.
        /// </summary>
        private List<JObject> GetShortList(bool filter = false)
        {
            List<JObject> objs = new List<JObject>();
            if(filter)
            {
                if(filtered.Count > 30)
                {
                    for(int i = 0; i < 29; i++)
                    {
                        objs.Add(filtered[i]);
                    }
                }
                else
                {
                    return filtered;
                }
            }
            else if(itemsSource.Count > 30)
            {
                for (int i = 0; i < 29; i++)
                {
                    objs.Add(itemsSource[i]);
                }
            }
            else
            {
                return itemsSource;
            }

            return objs;
        }

        /// <summary>
        /// Any show checkbox change rebuilds every column, not just the one that changed.
        /// </summary>
        private void Ch_OnCheckedChanged(object sender, CustomCheckbox.Checked e)
        {
            SetupColumns();
        }
        /// <summary>
        /// Rebuilds the grid columns from the show checkboxes in tabellenCols, in row order. The
        /// header is the checkbox text, and the exports later use that text to find the same
        /// checkboxes again.
        /// </summary>
        private void SetupColumns()
        {
            // Clearing ItemsSource first leaves the grid without items while its columns are
            // removed and added again. The shortened list is reattached at the end.
            mitarbeiter.dataGridList.ItemsSource = null;
            mitarbeiter.dataGridList.Columns.Clear();

            foreach (Grid g in tabellenCols.Children)
            {
                
                // The loop variable casts every child to CustomCheckbox, so each row Grid must
                // contain only the three checkboxes SetupCols put there.
                foreach (CustomCheckbox ch in g.Children)
                {
                    // Only show boxes have an Id above zero. Summe and Anzahl boxes never become
                    // columns.
                    if (ch.Id > 0)
                    {
                        if (ch.IsChecked)
                        {
                            DataGridTextColumn dc = new DataGridTextColumn();
                            dc.Header = ch.Text;
                            dc.Binding = new Binding(ch.Tag.ToString());
                            mitarbeiter.dataGridList.Columns.Add(dc);
                        }
                    }
                }
            }


            mitarbeiter.dataGridList.ItemsSource = GetShortList();
        }

        /// <summary>
        /// Switches to portrait: does nothing when already portrait, highlights the chosen button,
        /// and sizes the preview area to 595 by 842, the A4 size in points.
        /// </summary>
        private void hochf_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (hochformat) return;

            hochformat = true;
            querf.Background = new SolidColorBrush(Colors.Transparent);
            hochf.Background = new SolidColorBrush(Colors.Orange);

            PDFGridParent.Width = 595;
            PDFGridParent.Height = 842;
        }

        /// <summary>
        /// Switches to landscape, the mirror of hochf_MouseDown, with width and height of the
        /// preview area swapped.
        /// </summary>
        private void querf_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (!hochformat) return;

            hochformat = false;
            querf.Background = new SolidColorBrush(Colors.Orange);
            hochf.Background = new SolidColorBrush(Colors.Transparent);

            PDFGridParent.Width = 842;
            PDFGridParent.Height = 595;
        }


        /// <summary>
        /// FileOk handler of the PDF SaveFileDialog, so sender is that dialog and it carries the
        /// chosen file name. It picks the full or filtered list, hides the window, shows the
        /// loading screen and starts a thread that does the export.
        /// </summary>
        private void ExportToPDFData(object sender, CancelEventArgs e)
        {

            bool filter = cbxFilter.IsChecked;

            if (filter)
            {
                itemsSource = filtered;
            }
            else
            {
                itemsSource = normalitems;
            }
            // The handler runs on the UI thread, so this Invoke runs the delegate at once and
            // returns after the window is hidden.
            this.Dispatcher.Invoke(() =>
            {
                Visibility = Visibility.Hidden;
                ;
            });

            SaveFileDialog saveFileDialog = (SaveFileDialog)sender;
            string filename = saveFileDialog.FileName;

            Globals.LoadingScreen(true, 0, 0);

            // The worker thread runs the whole PDF build inside Dispatcher.Invoke, so the build
            // runs on the UI thread while the worker waits. Dispatcher.Invoke passes exceptions on
            // to the caller, so the catch below receives errors from the build.
            Thread thread = new Thread(new ThreadStart(() =>
            {
                Thread.Sleep(10);
                PdfDocument pdfDoc = null;
                try
                {
                Dispatcher.Invoke(() =>
                {
                    

                    // Landscape uses A4 rotated, and its width and height match the 842 by 595
                    // preview.
                    PageSize pageSize = hochformat ? PageSize.A4 : PageSize.A4.Rotate();


                    var textContent = namedTable.Text;

                    List<Globals.ColumnData> coldata = new List<Globals.ColumnData>();
                    List<Globals.ColumnData> summData = new List<Globals.ColumnData>();
                    List<Globals.ColumnData> anzahlData = new List<Globals.ColumnData>();

                    // For each visible grid column, this finds the show checkbox whose text equals
                    // the header, then the Summe and Anzahl boxes of that same row. breaked is
                    // reset for every row, so the Summe and Anzahl boxes are taken only from the
                    // row where the show box matched, and only because they follow it there as
                    // SetupCols added them.
                    foreach (DataGridColumn p in mitarbeiter.dataGridList.Columns)
                    {
                        CustomCheckbox wahl = null;
                        CustomCheckbox summen = null;
                        CustomCheckbox anzahl = null;


                        foreach (Grid r in tabellenCols.Children)
                        {
                            bool breaked = false;
                            foreach (CustomCheckbox y in r.Children)
                            {
                                if (y.Text == p.Header.ToString() && y.Id > 0)
                                {
                                    wahl = y;
                                    breaked = true;
                                }
                                if (y.Text == "Summe" && !(y.Id > 0) && breaked)
                                {
                                    summen = y;
                                }
                                if (y.Text == "Anzahl" && !(y.Id > 0) && breaked)
                                {
                                    anzahl = y;
                                    break;
                                }
                            }
                        }


                        // The column's on-screen ActualWidth is used directly as its PDF width in
                        // points, so widening a column in the preview widens it in the PDF.
                        coldata.Add(new Globals.ColumnData(p.Header.ToString(), wahl.Tag.ToString(), DataGridContentStyle.DataContent_DataGrid_Left, (float)p.ActualWidth));

                        if (summen.IsChecked)
                        {
                            // Separate ColumnData objects with ColW 0 are used here, so the sum
                            // and count totals add up in their ColW while coldata keeps the real
                            // widths.
                            summData.Add(new Globals.ColumnData(p.Header.ToString(), wahl.Tag.ToString(), DataGridContentStyle.DataContent_DataGrid_Left, 0));
                        }
                        if (anzahl.IsChecked)
                        {
                            anzahlData.Add(new Globals.ColumnData(p.Header.ToString(), wahl.Tag.ToString(), DataGridContentStyle.DataContent_DataGrid_Left, 0));
                        }
                    }


                    


                    // PdfWriter writes straight to the chosen file and replaces any file already
                    // there.
                    pdfDoc = new PdfDocument(new PdfWriter(filename));
                    pdfDoc.AddNewPage(pageSize);
                    // Arial is loaded through Globals.ExtractResource and embedded where possible,
                    // and the Document uses it for all text.
                    PdfFont _font = PdfFontFactory.CreateFont(Globals.ExtractResource("arial.ttf"), PdfFontFactory.EmbeddingStrategy.PREFER_EMBEDDED);
                    Document document = new Document(pdfDoc, pageSize);
                    document.SetFont(_font);
                    int pageCount = 1;

                    PdfPage page = pdfDoc.GetPage(pageCount);
                    // page1Area is the page minus the Document margins. pageRect is a Canvas on
                    // the current page, and everything is drawn onto it at fixed positions instead
                    // of through the Document's flow.
                    var page1Area = document.GetPageEffectiveArea(pageSize);
                    var pageRect = new Canvas(new PdfCanvas(page), document.GetPageEffectiveArea(pageSize));




                    DataGrid d = mitarbeiter.dataGridList;


                    float pageHeight = page1Area.GetHeight();
                    float itemsNum = (d.Columns.Count);

                    float yOffset = -32;
                    float xOffset = 32;

                    // A title is drawn only when the text is longer than one character. It takes
                    // the -32 line and sets yOffset to 0, which moves the column headers down by
                    // 32 points.
                    if (textContent.Length > 1)
                    {
                        Paragraph p0 = new Paragraph(textContent).SetBold().SetFontSize(12).SetKeepTogether(false);
                       
                        p0.SetFixedPosition(pageCount, xOffset, (pageHeight - yOffset), page1Area.GetWidth());
                        pageRect.Add(p0);

                        yOffset = 0;
                    }

                    // Header labels go left to right, each moved along by the previous column's
                    // width.
                    foreach (Globals.ColumnData col in coldata)
                    {

                        Paragraph p = new Paragraph(col.Header).SetBold().SetFontSize(9).SetKeepTogether(false);
                       
                        p.SetFixedPosition(pageCount, xOffset, (pageHeight - yOffset), col.ColW);
                        pageRect.Add(p);
                        xOffset += col.ColW;
                    }

                    // An empty bordered paragraph 20 high forms the header band behind the labels.
                    // Its y repeats the header line: pageHeight with a title, pageHeight + 32
                    // without one.
                    Paragraph header = new Paragraph();
                    header.SetBorder(new SolidBorder(0.5f));
                    header.SetHeight(20);
                    header.SetFixedPosition(pageCount, 30, (textContent.Length > 1) ? pageHeight : pageHeight - -32, (page1Area.GetWidth()) + 5);
                    pageRect.Add(header);

                    // xOffset goes back to the left edge, and yOffset moves down 20 points to the
                    // first data row.
                    xOffset = 32;
                    yOffset += 20;

                    // Shading alternates row by row, starting with a light blue first row.
                    bool grey = true;
                    foreach (JObject local in itemsSource)
                    {
                        // The row's background band is drawn before its cell texts so the text
                        // sits on top.
                        Paragraph p = new Paragraph();
                        p.SetBorder(new SolidBorder(0.5f));
                        
                        p.SetHeight(20);
                        p.SetFixedPosition(pageCount, 30, (pageHeight - yOffset), (page1Area.GetWidth()) + 5);
                        if (grey)
                        {
                            p.SetBackgroundColor(new DeviceRgb(226, 244, 255));
                        }
                        pageRect.Add(p);


                        

                        foreach (Globals.ColumnData col in coldata)
                        {

                            // The cell text is read by the column's binding path as a JSON
                            // property name, so every row must have that property.
                            string celldata = local[col.Binder].ToString();

                            Paragraph p2 = new Paragraph(celldata).SetFontSize(8);
                            
                            p2.SetFixedPosition(pageCount, xOffset, (pageHeight - yOffset), col.ColW);
                            pageRect.Add(p2);
                            xOffset += col.ColW;


                            // The sum parse removes every dot first, so "1.234" is added as 1234.
                            // float.Parse uses the current culture. A value that fails to parse is
                            // only written to the console, and the running total keeps its earlier
                            // value.
                            try
                            {

                                if (summData.Find(X => X.Binder == col.Binder) != null)
                                {
                                    Globals.ColumnData colWSumm = summData.Find(X => X.Binder == col.Binder);
                                    celldata = celldata.Replace(".", "");
                                    colWSumm.ColW += float.Parse(celldata);
                                }

                                if(anzahlData.Find(X => X.Binder == col.Binder) != null)
                                {
                                    // Counting adds one per row, whatever the cell contains.
                                    anzahlData.Find(X => X.Binder == col.Binder).ColW += 1;
                                }
                            }
                            catch (Exception ex)
                            {
                                Console.WriteLine(ex.Message);
                            }

                        }

                        
                        grey = !grey;
                        

                        yOffset += 20;
                        xOffset = 32;

                        // Starts a new page when the next row plus 40 points would reach the
                        // effective height. The old canvas is closed, a canvas opens on the new
                        // page, and yOffset returns to -32, so rows continue from the top margin.
                        // The column headers are not drawn again on later pages.
                        if (yOffset + 40 >= page1Area.GetHeight())
                        {
                            pdfDoc.AddNewPage();

                            pageCount++;
                            pageRect.Close();
                            pageRect = new Canvas(new PdfCanvas(pdfDoc.GetPage(pageCount)), document.GetPageEffectiveArea(pageSize));
                            yOffset = -32;
                        }
                    }

                    // The same check runs once more before the footer so the footer band gets room
                    // on the last page.
                    if (yOffset + 40 >= page1Area.GetHeight())
                    {
                        pdfDoc.AddNewPage();

                        pageCount++;
                        pageRect.Close();
                        pageRect = new Canvas(new PdfCanvas(pdfDoc.GetPage(pageCount)), document.GetPageEffectiveArea(pageSize));
                        yOffset = -32;
                    }
                    // The footer band continues the alternating shading after the last row.
                    Paragraph footer = new Paragraph();
                    footer.SetBorder(new SolidBorder(0.5f));
                    
                    footer.SetHeight(20);
                    footer.SetFixedPosition(pageCount, 30, pageHeight - yOffset, (page1Area.GetWidth()) + 5);
                    if (grey)
                    {
                        footer.SetBackgroundColor(new DeviceRgb(226, 244, 255));
                    }
                    pageRect.Add(footer);

                    // Each column with a checked Summe or Anzahl box gets a bold, underlined label
                    // in the footer at that column's x. When both are checked, the sum is shown
                    // and the count is not. For example, a total of 1234.5 prints as "Summe: "
                    // plus that number in the current culture's format.
                    foreach (Globals.ColumnData col2 in coldata)
                    {
                        if(summData.Find(x => x.Binder == col2.Binder) != null || anzahlData.Find(x => x.Binder == col2.Binder) != null)
                        {
                            string summString = "Summe: ";
                            Globals.ColumnData colSumm = summData.Find(x => x.Binder == col2.Binder);
                            if (colSumm == null)
                            {
                                colSumm = anzahlData.Find(x => x.Binder == col2.Binder);
                                summString = "Anzahl: " + colSumm.ColW.ToString();
                            }
                            else
                            {
                                summString += colSumm.ColW.ToString();
                            }

                            Paragraph summ = new Paragraph(summString).SetBold().SetUnderline().SetFontSize(8);
                            
                           summ.SetFixedPosition(pageCount, xOffset, pageHeight - yOffset, 120);
                            pageRect.Add(summ);
                            xOffset += col2.ColW;
                        }
                        else
                        {
                            xOffset += col2.ColW;
                        }
                    }


                    // Page labels are added only after all rows are placed, so the total in
                    // "Seite: i / n" is known. The y of pageHeight - (pageHeight - 20) comes out
                    // at 20, near the bottom of each page, and the export time is placed 80 points
                    // left of the effective width.
                    xOffset = 32;
                    for (int i = 1; i <= pageCount; i++)
                    {
                        pageRect = new Canvas(new PdfCanvas(pdfDoc.GetPage(i)), document.GetPageEffectiveArea(pageSize));
                        Paragraph pgLbl = new Paragraph("Seite: " + i.ToString() + " / " + pageCount.ToString()).SetFontSize(8);
                        
                        pgLbl.SetFixedPosition(i, xOffset, pageHeight - (pageHeight - 20), 120);
                        pageRect.Add(pgLbl);

                        pgLbl = new Paragraph("Export: " + DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss")).SetFontSize(8);
                       
                        pgLbl.SetFixedPosition(i, page1Area.GetWidth()-80, pageHeight - (pageHeight - 20), 120);
                        pageRect.Add(pgLbl);
                    }



                        // Closing the Document and then the PdfDocument finishes writing the file.
                        document.Close();
                    pdfDoc.Close();
                });
                }
                catch (Exception ex)
                {
                    // Errors are logged, and the PdfDocument is closed if it was already created.
                    Globals.WriteToLog(ex, "ExportToPDFData");
                    if (pdfDoc != null)
                    {
                        pdfDoc.Close();
                    }
                }
                

                


                // After the build, the loading screen is hidden and the window is shown again on
                // the UI thread, followed by the confirmation animation.
                Globals.LoadingScreen(false, 0, 0);
                Dispatcher.Invoke(() =>
                {
                    this.Visibility = Visibility.Visible;
                    Exportk();
                });
            })
            ); 
            thread.Start();
        }

        /// <summary>
        /// ShowDialog only shows the dialog. FileOk, and so the export, fires only when the user
        /// confirms a file name, and cancelling starts nothing.
        /// </summary>
        private void ExportPDF_MouseDown(object sender, MouseButtonEventArgs e)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = "PDF (*.pdf)|*.pdf";
            saveFileDialog.DefaultExt = ".pdf";

            saveFileDialog.FileOk += ExportToPDFData;
            
            saveFileDialog.ShowDialog();
        }

        /// <summary>
        /// The Excel button is connected to FasExportToExcel, the variant that fills an array and
        /// writes it in one call.
        /// </summary>
        private void ExportExcel_MouseDown(object sender, MouseButtonEventArgs e)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = "Excel (*.xlsx)|*.xlsx";
            saveFileDialog.DefaultExt = ".xlsx";

            saveFileDialog.FileOk += FasExportToExcel;

            saveFileDialog.ShowDialog();
        }

        /// <summary>
        /// Excel export that first builds the whole table as a two-dimensional string array on a
        /// worker thread. It then writes the array into the sheet with one Range assignment and
        /// saves the workbook to the chosen file.
        /// </summary>
        private void FasExportToExcel(object sender, CancelEventArgs e)
        {
            bool filter = cbxFilter.IsChecked;

            if (filter)
            {
                itemsSource = filtered;
            }
            else
            {
                itemsSource = normalitems;
            }

            this.Dispatcher.Invoke(() =>
            {
                Visibility = Visibility.Hidden;
                ;
            });

            SaveFileDialog saveFileDialog = (SaveFileDialog)sender;
            string filename = saveFileDialog.FileName;

            Globals.LoadingScreen(true, 0, 0);

            Thread thread = new Thread(new ThreadStart(new Action(() =>
            {
                Thread.Sleep(10);
                bool isReady = false;
                List<Globals.ColumnData> coldata = new List<Globals.ColumnData>();
                List<Globals.ColumnData> summData = new List<Globals.ColumnData>();
                List<Globals.ColumnData> anzahlData = new List<Globals.ColumnData>();
                string sheetname = "";

                // rows leaves 15 spare lines beyond the data for the title, header and total
                // lines, and the array gets one more row and column on top. For example, 100 items
                // give rows = 115 and an array of 116 by columns + 1.
                int rows = itemsSource.Count + 15;
                int columns = mitarbeiter.dataGridList.Columns.Count;

                string[,] arrData = new string[rows+1, columns+1];

                // Column and checkbox data are read on the UI thread. Dispatcher.Invoke returns
                // only after the delegate has run, so isReady is already true when the wait loop
                // that follows checks it.
                this.Dispatcher.Invoke(() =>
                {
                    foreach (DataGridColumn p in mitarbeiter.dataGridList.Columns)
                    {
                        CustomCheckbox wahl = null;
                        CustomCheckbox summen = null;
                        CustomCheckbox anzahl = null;


                        foreach (Grid r in tabellenCols.Children)
                        {
                            bool breaked = false;
                            foreach (CustomCheckbox y in r.Children)
                            {
                                if (y.Text == p.Header.ToString() && y.Id > 0)
                                {
                                    wahl = y;
                                    breaked = true;
                                }
                                if (y.Text == "Summe" && !(y.Id > 0) && breaked)
                                {
                                    summen = y;
                                }
                                if (y.Text == "Anzahl" && !(y.Id > 0) && breaked)
                                {
                                    anzahl = y;
                                    break;
                                }
                            }
                        }


                        // The same ColumnData object goes into coldata and into the sum and count
                        // lists, with ColW at 0. Totals added to its ColW can then be read back
                        // while walking coldata.
                        Globals.ColumnData cd = new Globals.ColumnData(p.Header.ToString(), wahl.Tag.ToString(), DataGridContentStyle.DataContent_DataGrid_Left, 0);

                        coldata.Add(cd);

                        if (summen.IsChecked)
                        {
                            summData.Add(cd);
                        }
                        if (anzahl.IsChecked)
                        {
                            anzahlData.Add(cd);
                        }
                    }

                    // A sheet title is used only when the text is longer than two characters.
                    sheetname = (namedTable.Text.Length > 2) ? namedTable.Text : "";

                    isReady = true;
                });

                while (!isReady) Thread.Sleep(10);


                int iR = 0;
                

                if (sheetname.Length > 0)
                {
                    // Array row 0 and column 2 become cell C1, because the array is written
                    // starting at A1. The title then takes two rows, and the header follows on the
                    // third row.
                    arrData[iR, 2] = sheetname;
                    
                    iR += 2;
                }
                foreach (Globals.ColumnData col in coldata)
                {
                    // The position in coldata is the array column, so the first column lands in
                    // column A.
                    int index = coldata.IndexOf(col);
                    arrData[iR, index] = col.Header;
                }

                iR++;

                bool mathFailure = false;

                
                

                try
                {
                    foreach (JObject d in itemsSource)
                    {
                       
                            // Progress is reported per row against rows, the item count plus 15.
                            Globals.LoadingScreen(true, itemsSource.IndexOf(d), rows, "Verarbeite und schreibe Excel", 0, 0);
                        

                        
                        foreach (Globals.ColumnData col in coldata)
                        {
                            int index = coldata.IndexOf(col);

                            string celldata = d[col.Binder].ToString();

                            // Values are stored as text in the array.
                            arrData[iR, index] = celldata;

                           
                            try
                            {
                               
                                // An empty cell counts as 0. Dots are replaced by commas before
                                // Double.Parse, which uses the current culture, so with a German
                                // culture "12.5" becomes "12,5" and is added as 12.5.
                                if (summData.Contains(col))
                                {
                                    string cellDataSumm = d[col.Binder].ToString();
                                    if (cellDataSumm == "")
                                    {
                                        cellDataSumm = "0";
                                    }
                                    if (cellDataSumm.Contains("."))
                                    {
                                        cellDataSumm = cellDataSumm.Replace(".", ",");
                                    }
                                    col.ColW += (float)Double.Parse(cellDataSumm);
                                   
                                }
                            }
                            catch
                            {
                                // A parse error only sets mathFailure, and that flag adds a
                                // warning under the sums.
                                mathFailure = true;
                            }

                            try
                            {
                                if (anzahlData.Contains(col))
                                {
                                   
                                    col.ColW += 1;
                                }
                            }
                            catch
                            {
                                mathFailure = true;
                            }


                        }

                      

                        iR++;
                    }

                    // Totals go two rows below the last data row. With a title and 3 items, the
                    // header is at array row 2, the data at rows 3 to 5, iR ends at 6, "Summe"
                    // goes to row 8 and "Gesamt" to row 9, which is Excel rows 9 and 10.
                    foreach (Globals.ColumnData col2 in coldata)
                    {
                        int index = coldata.IndexOf(col2);

                        if (summData.Contains(col2))
                        {
                            arrData[iR + 2, index] = "Summe: " + col2.ColW.ToString();

                            if (mathFailure)
                            {
                                arrData[iR + 3, index] = "Bei der Berechnung der Summen sind Fehler aufgetreten!";
                            }
                        }
                        if (anzahlData.Contains(col2))
                        {
                            arrData[iR + 3, index] = "Gesamt: " + col2.ColW.ToString();
                        }
                    }
                }
                catch (Exception w)
                {
                    // An error while filling the array is only logged, and the rows filled so far
                    // are still written to the workbook.
                    Globals.WriteToLog(w, "FasExportToExcel");
                }


                Excel.Application excelApp = null;
                Excel.Workbook excelWorkbook = null;
                Excel._Worksheet excelWorksheet = null;

                try
                {
                    
                    // Starts an Excel instance through COM, adds a workbook, and uses its first
                    // sheet, or adds one when the workbook has none.
                    excelApp = new Excel.Application();
                    excelWorkbook = excelApp.Workbooks.Add();
                    excelWorksheet = (excelWorkbook.Worksheets.Count > 0) ? excelWorkbook.Worksheets[1] : excelWorkbook.Worksheets.Add();

                    // A single assignment writes the array into a range of rows + 1 rows and
                    // columns columns that starts at A1.
                    excelWorksheet.Range["A1"].Resize[rows + 1, columns].Value = arrData;
                    excelWorksheet.Columns.AutoFit();


                    
                    
                    excelWorksheet.Name = "tabelle";
                    excelApp.ScreenUpdating = true;
                    // With DisplayAlerts off, Excel does not ask before SaveAs replaces an
                    // existing file.
                    excelApp.DisplayAlerts = false;




                    // xlOpenXMLWorkbook is the .xlsx format, which matches the dialog filter.
                    excelWorkbook.SaveAs(filename, Excel.XlFileFormat.xlOpenXMLWorkbook, Type.Missing, Type.Missing, 
                        false, false, Excel.XlSaveAsAccessMode.xlNoChange,
                        Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                }
                catch(Exception u)
                {
                    Globals.WriteToLog(u, "FasExportToExcel");
                }
                finally
                {
                    
                    // The workbook is closed only when Excel reports it as saved, and Excel is
                    // then quit. The COM wrappers are released afterwards, and the loading screen
                    // is hidden in every case.
                    if (excelWorkbook != null && excelWorkbook.Saved)
                    {
                        excelWorkbook.Close(Type.Missing, Type.Missing, Type.Missing);
                    }  
                    if (excelApp != null)
                    {
                        excelApp.Quit();
                    }
                        

                    ReleaseObject(excelWorksheet);
                    ReleaseObject(excelWorkbook);
                    ReleaseObject(excelApp);

                    Globals.LoadingScreen(false, 0, 0);
                }


                Dispatcher.Invoke(() =>
                {
                    // Back on the UI thread, the window reappears and the confirmation animation
                    // starts.
                    this.Visibility = Visibility.Visible;
                    Globals.LoadingScreen(false, 0, 0);
                    Exportk();
                });
            })));

            thread.Start();
        }


        /// <summary>
        /// Releases the runtime wrapper of a COM object with Marshal.ReleaseComObject and skips
        /// null.
        /// </summary>
        private void ReleaseObject(object obj)
        {
            if (obj != null)
            {
                System.Runtime.InteropServices.Marshal.ReleaseComObject(obj);
            }
            obj = null;
        }

        

        /// <summary>
        /// Excel export that reads the columns the same way as FasExportToExcel but writes every
        /// cell through a separate COM call into ws.Cells. On a failed save it saves again under a
        /// time-stamped name.
        /// </summary>
        private void ExportToExcel(object sender, CancelEventArgs e)
        {

            bool filter = cbxFilter.IsChecked;

            if (filter)
            {
                itemsSource = filtered;
            }
            else
            {
                itemsSource = normalitems;
            }

            this.Dispatcher.Invoke(() =>
            {
                Visibility = Visibility.Hidden;
                ;
            });

            SaveFileDialog saveFileDialog = (SaveFileDialog)sender;
            string filename = saveFileDialog.FileName;

            Globals.LoadingScreen(true, 0, 0);

            Thread thread = new Thread(new ThreadStart(() =>
            {
                Thread.Sleep(10);
                bool isReady = false;
                List<Globals.ColumnData> coldata = new List<Globals.ColumnData>();
                List<Globals.ColumnData> summData = new List<Globals.ColumnData>();
                List<Globals.ColumnData> anzahlData = new List<Globals.ColumnData>();
                string sheetname = "";

                // Column and checkbox data are read on the UI thread. Invoke is synchronous, so
                // isReady is set by the time the wait loop that follows runs.
                Dispatcher.Invoke(() =>
                {
                    foreach (DataGridColumn p in mitarbeiter.dataGridList.Columns)
                    {
                        CustomCheckbox wahl = null;
                        CustomCheckbox summen = null;
                        CustomCheckbox anzahl = null;


                        foreach (Grid r in tabellenCols.Children)
                        {
                            bool breaked = false;
                            foreach (CustomCheckbox y in r.Children)
                            {
                                if (y.Text == p.Header.ToString() && y.Id > 0)
                                {
                                    wahl = y;
                                    breaked = true;
                                }
                                if (y.Text == "Summe" && !(y.Id > 0) && breaked)
                                {
                                    summen = y;
                                }
                                if (y.Text == "Anzahl" && !(y.Id > 0) && breaked)
                                {
                                    anzahl = y;
                                    break;
                                }
                            }
                        }


                        Globals.ColumnData cd = new Globals.ColumnData(p.Header.ToString(), wahl.Tag.ToString(), DataGridContentStyle.DataContent_DataGrid_Left, 0);

                        coldata.Add(cd);

                        if (summen.IsChecked)
                        {
                            summData.Add(cd);
                        }
                        if (anzahl.IsChecked)
                        {
                            anzahlData.Add(cd);
                        }
                    }

                    sheetname = (namedTable.Text.Length > 2) ? namedTable.Text : "";

                    isReady = true;
                });

                while (!isReady) Thread.Sleep(10);



                Microsoft.Office.Interop.Excel.Application ex = null;
                Microsoft.Office.Interop.Excel.Workbook wb = null;
                Microsoft.Office.Interop.Excel.Worksheet ws = null;

                try
                {
                    ex = new Microsoft.Office.Interop.Excel.Application();
                    wb = ex.Workbooks.Add();
                    ws = (wb.Worksheets.Count > 0) ? wb.Worksheets[1] : wb.Worksheets.Add();
                    int iR = 0;
                    // With a title longer than two characters, it goes into B1 and the header
                    // moves to row 3. Without one, the header is in row 1.
                    if (sheetname.Length > 2)
                    {
                        ws.Cells[1, 2] = sheetname;
                        iR = 2;
                    }
                    foreach (Globals.ColumnData col in coldata)
                    {
                        int index = coldata.IndexOf(col);
                        ws.Cells[iR + 1, index + 1] = col.Header;
                    }

                    // iR counts the rows used so far, and every write goes to row iR + 1 because
                    // Excel cells start at 1.
                    iR++;

                    bool mathFailure = false;

                    int len = itemsSource.Count;
                    foreach (JObject d in itemsSource)
                    {
                        // Progress is reported against the real item count.
                        Globals.LoadingScreen(true, itemsSource.IndexOf(d), len, "Verarbeite und schreibe Excel", 0, 0);

                        foreach(Globals.ColumnData col in coldata)
                        {
                            int index = coldata.IndexOf(col);

                            string celldata = d[col.Binder].ToString();

                            ws.Cells[iR + 1, index + 1] = celldata;

                            var c = ws.Cells[iR + 1 + 1, index + 1];

                            try
                            {
                               
                                // Sum parsing works as in FasExportToExcel: empty counts as 0, and
                                // dots become commas before Double.Parse with the current culture.
                                if (summData.Contains(col))
                                {
                                    string cellDataSumm = d[col.Binder].ToString();
                                    if(cellDataSumm == "")
                                    {
                                        cellDataSumm = "0";
                                    }
                                    if (cellDataSumm.Contains("."))
                                    {
                                        cellDataSumm = cellDataSumm.Replace(".", ",");
                                    }
                                    col.ColW += (float)Double.Parse(cellDataSumm);
                                }
                            }
                            catch
                            {
                                mathFailure = true;
                            }

                            try
                            {
                                if (anzahlData.Contains(col))
                                {
                                    col.ColW += 1;
                                }
                            }
                            catch
                            {
                                mathFailure = true;
                            }


                        }

                        
                        
                        iR++;
                    }
                    // Totals go into row iR + 3 as numbers, not text. A column with both Summe and
                    // Anzahl checked uses one ColW for both.
                    foreach (Globals.ColumnData col2 in coldata)
                    {
                        int index = coldata.IndexOf(col2);

                        if (summData.Contains(col2))
                        {
                            ws.Cells[iR + 3, index + 1] = col2.ColW;

                            if (mathFailure)
                                ws.Cells[iR + 4, index + 1] = "Bei der Berechnung der Summen sind Fehler aufgetreten!";
                        }
                        if (anzahlData.Contains(col2))
                        {
                            ws.Cells[iR + 3, index + 1] = col2.ColW;
                        }
                    }
                    ws.Columns.AutoFit();
                    // When the save fails, for example because the file is open elsewhere, every
                    // ".xlsx" is removed from the name. A "-dd-MM-yyyy-HH-mm" stamp of the current
                    // time plus ".xlsx" is then appended, and the save is tried once more under
                    // that name.
                    try
                    {
                        wb.SaveAs(filename);
                    }
                    catch(Exception w)
                    {
                        Globals.WriteToLog(w, "ExportToExcel");
                        var fileending = filename;
                        fileending = fileending.Replace(".xlsx", "");
                        fileending += DateTime.Now.ToString("-dd-MM-yyyy-HH-mm") + ".xlsx";
                        wb.SaveAs(fileending);
                        MessageBox.Show("Auf die Datei konnte nicht zugegriffen werden, dem Export wurde das Datum und die Zeit angehangen um ihn zu speichern.", "Fehler beim speichern");
                    }
                }
                catch (Exception x)
                {
                    // Errors from creating, filling or saving the workbook are logged and shown in
                    // full in a message box.
                    Globals.WriteToLog(x, "ExportToExcel"); ;
                    MessageBox.Show(x.ToString());
                }
                finally
                {
                    
                    // The workbook is closed and Excel quit even after an error, so no Excel
                    // instance is left open by this export.
                    if (wb != null) {
                        wb.Close();
                    }
                        

                        
                    if (ex != null)
                        ex.Quit();

                    
                    Globals.LoadingScreen(false, 0, 0);
                }


                // The window is shown again on the UI thread, and the confirmation runs afterwards
                // in a separate Invoke.
                this.Dispatcher.Invoke(new Action(() =>
                {
                    Visibility = Visibility.Visible;
                    ;
                }));

                Globals.LoadingScreen(false, 0, 0);

                Dispatcher.Invoke(new Action(() =>
                {
                    Exportk();
                }));
            })
            );
            thread.Start();
        }

        /// <summary>
        /// Shows ExportOk fully opaque and clickable, waits 2 seconds, then fades it out over 0.7
        /// seconds. FillBehavior.Stop returns Opacity to its local value of 1 when the animation
        /// ends, so the Completed handler sets it to 0 and turns off hit testing to keep it hidden.
        /// </summary>
        private void Exportk()
        {
            ExportOk.Opacity = 1;
            ExportOk.IsHitTestVisible = true;
            DoubleAnimation d = new DoubleAnimation();
            d.To = 0;
            d.BeginTime = TimeSpan.FromSeconds(2);
            d.Duration = TimeSpan.FromSeconds(0.7);
            d.FillBehavior = FillBehavior.Stop;
            d.Completed += delegate (object s, EventArgs a)
            {
                ExportOk.Opacity = 0;
                ExportOk.IsHitTestVisible = false;
            };
            ExportOk.BeginAnimation(OpacityProperty, d);
        }
    }
}
