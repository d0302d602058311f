/*
 * Shows one stored picture with an editable title and description. Assigning DvDok starts a
 * BackgroundWorker that downloads the image as Base64 for the current user and order setting and
 * decodes it into a frozen BitmapImage. The completion handler hides the loading indicator and
 * either displays the image or, when nothing came back, detaches the hover and click handlers so
 * the zoom overlay stays hidden. Edits to the title or description set HasChanged, and OnLinkBreak
 * and OnFullScreen pass clicks on to the host with this control as sender.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using static iText.IO.Image.Jpeg2000ImageData;

namespace KostenberechnungWPF.Controls
{
    /// <summary>
    /// Interaktionslogik für CustomPictureControl.xaml
    /// </summary>
    public partial class CustomPictureControl : UserControl
    {
        private BitmapImage _bindImg;
        private string _dvdok;

        public event LinkBreakHandler OnLinkBreak;
        public event FullScreenHandler OnFullScreen;
        public CustomPictureControl()
        {
            InitializeComponent();
            Zoomer.Visibility = Visibility.Collapsed;
        }

        public bool HasChanged { get; set; }
        public BitmapImage bindImg { get => _bindImg; set => _bindImg = value; }
        public string Title { get => pictureTitle.Text; set => pictureTitle.Text = value; }
        public string Description { get => pictureDescription.Text; set => pictureDescription.Text = value; }

        /// <summary>
        /// Each assignment starts a fresh download that reads DatabaseHandler.ActualUser and
        /// Globals.auftragSettings, so those must be set before DvDok is.
        /// </summary>
        public string DvDok
        {
            get => _dvdok;
            set
            {
                _dvdok = value;
                setupPicture();
            }
        }
        public string DvCon { get; set; }
        public string EinstellDatum { set => PicDatum.Text = value; }

        private void setupPicture()
        {
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += Worker_DoWork;
            worker.RunWorkerCompleted += Worker_RunWorkerCompleted;
            worker.RunWorkerAsync();
        }

        private void Worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            loading.Visibility = Visibility.Collapsed;
            // Change tracking starts only once loading finishes; the failure branch below detaches
            // it again, so edits to a picture that didn't load don't set HasChanged.
            pictureTitle.OnTextInput += PictureTitle_OnTextInput;
            pictureDescription.OnTextInput += PictureTitle_OnTextInput;
            this.Dispatcher.Invoke(() =>
            {
                img.Source = null;
                // Error is checked first because reading Result after a failed BackgroundWorker
                // run throws; a null Result means the download returned no Base64 data or an empty
                // string.
                if (e.Error != null || e.Result == null)
                {
                    imgGrid.MouseEnter -= img_MouseEnter;
                    imgGrid.MouseUp -= Zoomer_MouseUp;
                    Zoomer.Visibility = Visibility.Collapsed;
                    pictureTitle.OnTextInput -= PictureTitle_OnTextInput;
                    pictureDescription.OnTextInput -= PictureTitle_OnTextInput;
                    return;
                }
                bindImg = e.Result as BitmapImage;
                img.Source = bindImg;

            });

        }

        private void PictureTitle_OnTextInput(object sender, CustomTextField.TextInput e)
        {
            HasChanged = true;
        }

        private void Worker_DoWork(object sender, DoWorkEventArgs e)
        {
            Globals.BilderSerializable Bilder = new Globals.BilderSerializable();

            Globals.DownloadImageDirect(DvDok, DatabaseHandler.ActualUser.persoid.ToString(), Bilder, Globals.auftragSettings.AufGw_ID.ToString());
            if (Bilder.B64 == null)
            {
                return;
            }
            if (Bilder.B64.Length == 0)
            {
                Console.WriteLine("Nicht gefunden?");
                return;
            }
            // Freezing lets the bitmap built on the worker thread be used on the UI thread, where
            // it is assigned to img.Source.
            BitmapImage bmSource = Globals.ToImage(Convert.FromBase64String(Bilder.B64));
            bmSource.Freeze();
            e.Result = bmSource;
        }

        private void breakLink_MouseUp(object sender, MouseButtonEventArgs e)
        {
            OnLinkBreak?.Invoke(this);
        }

        public delegate void LinkBreakHandler(object sender);
        public delegate void FullScreenHandler(object sender);

        private void img_MouseEnter(object sender, MouseEventArgs e)
        {

            Zoomer.Visibility = Visibility.Visible;
        }

        private void Grid_MouseLeave(object sender, MouseEventArgs e)
        {

            Zoomer.Visibility = Visibility.Collapsed;
        }

        private void Zoomer_MouseUp(object sender, MouseButtonEventArgs e)
        {
            OnFullScreen?.Invoke(this);
        }
    }
}
