/*
 * A WPF user control that shows one PDF layout element and switches its visible parts according to
 * PDFElementType. Setter methods change the shown text, font, alignment, border, checkbox mark and
 * image, which can come from a URI or a Base64 string. The Image and DragDrop types attach drag
 * handlers. These store dropped file paths in droppedFiles and then raise OnImageDropped. The
 * Liste type builds header columns separated by splitters through SetupListenspalten. Finishing a
 * splitter drag reports the data column widths through OnListenSpaltenBreiteChanged.
 */
using KostenberechnungWPF.PDF;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Imaging;

namespace KostenberechnungWPF.Controls
{
    /// <summary>
    /// Interaktionslogik für CustomPDFElement.xaml
    /// </summary>
    public partial class CustomPDFElement : UserControl
    {

        /// <summary>
        /// Carries one width per data column, in order, with the splitter columns left out.
        /// </summary>
        public class SpaltenBreite
        {
            public SpaltenBreite(List<float> list) { Breiten = list; }
            public List<float> Breiten { get; set; } 
        }

        public delegate void ImageDropped(object sender);

        public delegate void ColumnWidthChanged(object sender, ColumnWidthChangedArg e);

        public delegate void ListenSpaltenBreite(object sender, SpaltenBreite e);

        private PDFElementType _type = PDFElementType.Textfield;
        /// <summary>
        /// Holds the paths from the most recent drop only, because each drop clears it before
        /// refilling.
        /// </summary>
        public ObservableCollection<string> droppedFiles = new ObservableCollection<string>();

        public event ImageDropped OnImageDropped;
        public event ColumnWidthChanged OnColumnWidthChanged;
        public event ListenSpaltenBreite OnListenSpaltenBreiteChanged;

        public class ColumnWidthChangedArg
        {
            public ColumnWidthChangedArg(DataGrid grid)
            {
                GetDataGrid = grid;
              
            }

            public DataGrid GetDataGrid { get; set; }
         
        }

        public CustomPDFElement()
        {
            InitializeComponent();
        }

        public void SetText(string input)
        {
            Textblock.Text = input;
        }

        public string GetText()
        {
            return Textblock.Text;
        }

        /// <summary>
        /// Assigning a type immediately reruns SetType to update which parts are visible.
        /// </summary>
        public PDFElementType Type
        {
            get { return _type; }
            set
            {
                _type = value;
                SetType(_type);
            }
        }

        /// <summary>
        /// Only TableGrid, TableGridV2 and Checkbox are collapsed first. Textfield, Lined, Rahmen
        /// and ImageGrid are only ever made visible here (apart from Textfield for the image
        /// types), so they keep whatever visibility they had before.
        /// </summary>
        public void SetType(PDFElementType type)
        {
            this.TableGrid.Visibility = Visibility.Collapsed;
            this.TableGridV2.Visibility = Visibility.Collapsed;
            this.Checkbox.Visibility = Visibility.Collapsed;
            switch (type)
            {
               

                case PDFElementType.Textfield:
                    this.Textfield.Visibility = Visibility.Visible;
                    break;
                case PDFElementType.Trennlinie:
                    this.Lined.Visibility = Visibility.Visible;
                    break;
                case PDFElementType.Rahmen:
                    this.Rahmen.Visibility = Visibility.Visible;
                    break;
                case PDFElementType.Image:
                    this.Textfield.Visibility = Visibility.Collapsed;
                    this.ImageGrid.Visibility = Visibility.Visible;
                    this.Drop += Imaged_Drop;
                    this.DragEnter += Imaged_DragEnter;
                    break;
                case PDFElementType.Liste:
                    this.TableGrid.Visibility = Visibility.Visible;
                    break;
                case PDFElementType.TabelleV2:
                    this.TableGridV2.Visibility = Visibility.Visible;

                    break;
                case PDFElementType.Checkbox:
                    this.Checkbox.Visibility = Visibility.Visible;
                    break;
                case PDFElementType.DragDrop:
                    this.Textfield.Visibility = Visibility.Collapsed;
                    this.ImageGrid.Visibility = Visibility.Visible;
                    // DragDrop reuses the image drop area and differs from Image only in the
                    // prompt text.
                    lab.Content = "Drag & Drop Folder";
                    this.Drop += Imaged_Drop;
                    this.DragEnter += Imaged_DragEnter; break;

            }
        }

        /// <summary>
        /// Hidden rather than Collapsed keeps the mark's layout space when unchecked.
        /// </summary>
        public void SetCheckboxVar(bool check)
        {
            if (check)
            {
                this.CheckCanvas.Visibility = Visibility.Visible;
            } else
            {
                this.CheckCanvas.Visibility = Visibility.Hidden;
            }
        }

        public void SetBorderThickness(Thickness thick)
        {
            this.rahmenB.BorderThickness = thick;
        }

        public void SetTextAlign(TextAlignment align)
        {
            this.Textblock.TextAlignment = align;
        }

        /// <summary>
        /// Passing false clears all decorations on the text block, not only the underline.
        /// </summary>
        public void SetUnderline(bool under)
        {
            if (under)
            {
                this.Textblock.TextDecorations.Add(TextDecorations.Underline);
            } else
            {
                this.Textblock.TextDecorations.Clear();
            }
        }

        public void SetBold(bool under)
        {
            if (under)
            {
                this.Textblock.FontWeight = FontWeights.Bold;
            }
            else
            {
                this.Textblock.FontWeight = FontWeights.Normal;
            }
        }

        public void SetFontSize(float sizer)
        {
            this.Textblock.FontSize = sizer;
        }

        private void Imaged_DragEnter(object sender, DragEventArgs e)
        {
            // The cursor shows a copy effect only when the dragged data carries file paths.
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
                e.Effects = DragDropEffects.Copy;
            else
                e.Effects = DragDropEffects.None;
        }

        /// <summary>
        /// All dropped paths are stored, replacing the previous drop, before listeners are
        /// notified.
        /// </summary>
        private void Imaged_Drop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                this.droppedFiles.Clear();
                foreach (string file in (string[])e.Data.GetData(DataFormats.FileDrop))
                {
                    this.droppedFiles.Add(file);
                }
                OnImageDropped?.Invoke(this);
            }
        }

        /// <summary>
        /// The string is parsed as a Uri, so it must be an absolute path or URI; a relative path
        /// makes the Uri constructor throw. Hiding lab removes the drop prompt once an image is
        /// shown.
        /// </summary>
        public void SetImage(string input)
        {
            var bi3 = new BitmapImage();
            bi3.BeginInit();
            bi3.UriSource = new Uri(input);
            bi3.EndInit();
            Imaged.Source = bi3;
            lab.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Decodes the image from in-memory bytes, so no file has to exist.
        /// </summary>
        public void SetImageB64(string inputb64)
        {
            var bi3 = new BitmapImage();
            bi3.BeginInit();

           


            bi3.StreamSource = FromBase64(inputb64);
            bi3.EndInit();
            Imaged.Source = bi3;
            lab.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Invalid Base64 makes Convert.FromBase64String throw a FormatException. The stream is
        /// rewound to position 0 so that BitmapImage reads from the first byte.
        /// </summary>
        public static Stream FromBase64(string content) //Base64-String to MemoryStream
        {
            byte[] x = System.Convert.FromBase64String(content);
            MemoryStream inputstream = new MemoryStream();
            inputstream.Write(x, 0, x.Length);
            inputstream.Seek(0, SeekOrigin.Begin);
            return inputstream;
        }

        /// <summary>
        /// Builds an alternating layout: data columns at even indexes and 5-pixel splitter columns
        /// at odd indexes, with no splitter after the last column. Three entries give five
        /// definitions, at indexes 0, 2 and 4 for data and 1 and 3 for splitters. Stored widths are
        /// applied only while loading; otherwise new columns keep the default star width. An empty
        /// list just clears the grid.
        /// </summary>
        public void SetupListenspalten(List<PDFCreatorSite.PDFElement.ListenColumns> liste, bool isLoading = false)
        {
            this.TableGrid.ColumnDefinitions.Clear();

            this.TableGrid.Children.Clear();
            var counter = 0;
            foreach (PDFCreatorSite.PDFElement.ListenColumns spalte in liste)
            {
                
                ColumnDefinition def = new ColumnDefinition();
                if (isLoading)
                {
                    def.Width = new GridLength((double)spalte.Width);
                }
                this.TableGrid.ColumnDefinitions.Add(def);
                Label label = new Label();
                label.Content = spalte.Name;
                this.TableGrid.Children.Add(label);
                Grid.SetColumn(label, counter);

                // Returning here after the last entry ends the method, so no trailing splitter is
                // added.
                if (liste.IndexOf(spalte) == liste.Count - 1)
                {
                    return;
                }
                counter++;
                ColumnDefinition defi = new ColumnDefinition();
                defi.Width = new GridLength(5);
                this.TableGrid.ColumnDefinitions.Add(defi);
                GridSplitter split = new GridSplitter();
                split.Width = 5;
                split.HorizontalAlignment = HorizontalAlignment.Stretch;
                Grid.SetColumn(split, counter);
                this.TableGrid.Children.Add(split);

                split.DragCompleted += Splitter_DragCompleted;
                counter++;
            }
            
        }

        private void Splitter_DragCompleted(object sender, System.Windows.Controls.Primitives.DragCompletedEventArgs e)
        {
            List<float> liste = new List<float>();
            // Stepping by 2 skips the splitter columns. With three data columns it reads indexes
            // 0, 2 and 4 and reports three rendered widths.
            for (int i = 0; i < this.TableGrid.ColumnDefinitions.Count; i = i + 2)
            {
                liste.Add(float.Parse(this.TableGrid.ColumnDefinitions[i].ActualWidth.ToString()));
              
            }
            OnListenSpaltenBreiteChanged?.Invoke(this, new SpaltenBreite(liste));
        }
    }
}
