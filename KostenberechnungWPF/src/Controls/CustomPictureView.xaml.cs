/*
 * Displays a preview tile for a local media file. SetPic stores the path, shows a movie marker for
 * .MP4 and .AVI files and starts a BackgroundWorker that builds a frozen thumbnail, which the
 * completion handler shows. For those two extensions the thumbnail comes from the video; for other
 * files it comes from the file bytes resized with 1024. The tile's checkbox switches between a
 * highlighted and a plain color scheme. Size shows the file size in MB and marks values above 20
 * in orange-red, a color the checkbox handler leaves untouched.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using static iText.IO.Image.Jpeg2000ImageData;

namespace KostenberechnungWPF.Controls
{
    /// <summary>
    /// Interaktionslogik für CustomPictureView.xaml
    /// </summary>
    public partial class CustomPictureView : UserControl
    {
        public CustomPictureView()
        {
            InitializeComponent();
            checkPic.OnCheckedChanged += CheckPic_OnCheckedChanged;
        }

        private void CheckPic_OnCheckedChanged(object sender, CustomCheckbox.Checked e)
        {
            if (e.IsChecked)
            {
                Bordered.Background = System.Windows.Application.Current.Resources["StaticCYRIBEXSlateBlue"] as SolidColorBrush;
                checkPic.TextColor = new SolidColorBrush(Colors.WhiteSmoke);
                PicDatum.TextColor = new SolidColorBrush(Colors.WhiteSmoke);
                // Above 20 MB the label keeps the orange-red set in Size, so only smaller sizes
                // follow the color scheme.
                if (_size <= 20)
                {
                    size.TextColor = new SolidColorBrush(Colors.WhiteSmoke);
                }
            }
            else
            {
                Bordered.Background = new SolidColorBrush(Colors.WhiteSmoke);
                checkPic.TextColor = System.Windows.Application.Current.Resources[$"StaticTextColor"] as SolidColorBrush;
                PicDatum.TextColor = System.Windows.Application.Current.Resources[$"StaticTextColor"] as SolidColorBrush;
                if (_size <= 20)
                {
                    size.TextColor = System.Windows.Application.Current.Resources[$"StaticTextColor"] as SolidColorBrush;
                }
            }
        }

        public BitmapImage bindImg { get => _bindImg; set => _bindImg = value; }
        public string pa { get; set; }
        public int Indexer { get; set; }

        /// <summary>
        /// The value is taken as megabytes: 25 shows "25 MB" in orange-red. Values at or below 20
        /// don't change the color here.
        /// </summary>
        public double Size
        {
            get => _size;
            set
            {
                if (value > 20) size.TextColor = new SolidColorBrush(Colors.OrangeRed);
                size.Text = value.ToString() + " MB";
                _size = value;
            }
        }

        private BackgroundWorker _worker;
        private BitmapImage _bindImg;
        double _size;

        public void SetPic(string pa)
        {
            this.pa = pa;
            // The extension test is case-insensitive, so "clip.mp4" counts as a video.
            if (pa.ToUpper().EndsWith(".MP4") || pa.ToUpper().EndsWith(".AVI"))
                movieColl.Visibility = Visibility.Visible;
            _worker = new BackgroundWorker();
            _worker.RunWorkerCompleted += _worker_RunWorkerCompleted;
            _worker.DoWork += _worker_DoWork;
            _worker.RunWorkerAsync();
        }

        private void GetImageFromVideo()
        {
            BitmapImage bmSource = null;

            try
            {
                // Unlike SetPic and the worker, this test is case-sensitive; for any other path
                // bmSource stays null and the image is cleared.
                if (this.pa.EndsWith(".MP4") || this.pa.EndsWith(".AVI"))
                {
                    bmSource = Globals.GetThumbnail(this.pa, "Thumb.bmp", new System.Drawing.Size(1024, 768));
                    bmSource.Freeze();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Video-Vorschau");
                return;
            }

            img.Source = null;
            bindImg = bmSource;
            img.Source = bindImg;
        }

        private void _worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            img.Source = null;
            // Result is null when the worker caught an exception, so the image is then cleared
            // rather than left showing an older picture.
            bindImg = e.Result as BitmapImage;
            img.Source = bindImg;
        }

        /// <summary>
        /// Decodes the bytes through a MemoryStream; callers freeze the result before it crosses to
        /// the UI thread.
        /// </summary>
        public BitmapImage ToImage(byte[] array)
        {

            BitmapImage image = new BitmapImage();
            image.BeginInit();
            image.StreamSource = new MemoryStream(array);
            image.EndInit();
            return image;
        }

        private void _worker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                // A video returns here with its thumbnail, so the byte-reading step below is
                // reached only for other files.
                if (pa.ToUpper().EndsWith(".MP4") || pa.ToUpper().EndsWith(".AVI"))
                {
                    var fi = new FileInfo(pa);
                    var thumb = Globals.GetThumbnail(this.pa, fi.Name, new System.Drawing.Size(1024, 768));
                    thumb.Freeze();
                    e.Result = thumb;
                    return;
                }
            }
            catch (Exception mex)
            {
                MessageBox.Show(mex.Message, "Video-Vorschau");
                return;
            }

            try
            {
                // The file's bytes pass through Globals.FixedSize with 1024 before decoding; any
                // read or decode failure shows a message and leaves Result null.
                byte[] imgData = Globals.FixedSize(File.ReadAllBytes(this.pa), 1024);
                BitmapImage thumb = this.ToImage(imgData);
                thumb.Freeze();
                e.Result = thumb;
            }
            catch (Exception mex)
            {
                MessageBox.Show(mex.Message, "Bild-Vorschau");
                return;
            }
        }

        private void Grid_MouseEnter_1(object sender, MouseEventArgs e)
        {

        }


    }
}
