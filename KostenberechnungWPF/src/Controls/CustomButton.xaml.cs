/*
 * Implements an icon-and-text button that can also lock itself behind a seconds countdown. Setting
 * IconImg stores the name and starts a BackgroundWorker; its completion handler loads the PNG and
 * applies the IconBrush color to the brush element. SetupTimer disables and dims the control and
 * prefixes the text with the remaining seconds. A DispatcherTimer then counts down each second and
 * restores the saved text and enabled state at zero. Mouse enter and leave switch the border
 * background between light sky blue and the StaticBackground resource.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Windows.Media.Imaging;

namespace KostenberechnungWPF.Controls
{
    /// <summary>
    /// Interaction logic for CustomButton.xaml
    /// </summary>
    public partial class CustomButton : UserControl
    {
        /// <summary>
        /// A new worker is created each time a non-empty icon name is assigned.
        /// </summary>
        private System.ComponentModel.BackgroundWorker _worker;
        private string _img = "";
        private bool _isEnabled = true;

        private System.Windows.Media.SolidColorBrush _iconBrush = new System.Windows.Media.SolidColorBrush(Colors.Gray);
        private string _text = "";
        /// <summary>
        /// Seconds left in the countdown started by SetupTimer.
        /// </summary>
        private int TimerSeconds = 0;
        /// <summary>
        /// Holds the text as it was before the countdown prefix was added, so the last tick can
        /// restore it.
        /// </summary>
        private string textComplain = "";

        public bool SetEnabled
        {
            get
            {
                return _isEnabled;
            }
            set
            {
                _isEnabled = value;
                this.IsEnabled = _isEnabled;
                // Besides disabling input, a disabled button is dimmed to 30 percent opacity.
                if (_isEnabled) { this.Opacity = 1; } else { this.Opacity = 0.3f; }
            }
        }

        public SolidColorBrush IconBrush
        {
            get
            {
                return _iconBrush;
            }
            set
            {
                _iconBrush = value;
                // The new value is stored first because the color is read back through the
                // property.
                brush.Color = IconBrush.Color;
            }
        }

        public string Text
        {
            get
            {
                return _text;
            }
            set
            {
                // Every text assignment, including each countdown tick, moves rect to the left
                // edge and sizes it 32 by 18.
                rect.HorizontalAlignment = HorizontalAlignment.Left;
                rect.Width = 32;
                rect.Height = 18;
                TextObject.Text = value;
                _text = value;
            }
        }

        /// <summary>
        /// Assigning the current name back to IconImg starts a fresh worker, so the image is loaded
        /// again.
        /// </summary>
        public void ReloadIcon()
        {
            IconImg = _img;
        }

        public string IconImg
        {
            get
            {
                return _img;
            }
            set
            {
                _img = value;

                // The name is stored before this check, so an empty name clears it without loading
                // anything or changing the current image.
                if (_img.Length < 1) return;

                _worker = new System.ComponentModel.BackgroundWorker();
                _worker.RunWorkerCompleted += _worker_RunWorkerCompleted;
                _worker.DoWork += _worker_DoWork;
                // The image is set in RunWorkerCompleted, which BackgroundWorker raises on the
                // thread that started it, here the UI thread.
                _worker.RunWorkerAsync();
            }
        }

        private void _worker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
        }

        private void _worker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // In the designer the icon is loaded by relative path, while at runtime it comes from
            // a pack URI in the application resources.
            if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(this))
            {
                // Names get the "Icon - " prefix only when missing, so "Save" and "Icon - Save"
                // both load "Icon - Save.png".
                if (_img.StartsWith("Icon - "))
                {
                    ButtonImage.ImageSource = new BitmapImage(new Uri("./KostenberechnungWPF/Icons/" + _img + ".png", UriKind.Relative));
                }
                else
                {
                    ButtonImage.ImageSource = new BitmapImage(new Uri("./KostenberechnungWPF/Icons/Icon - " + _img + ".png", UriKind.Relative));
                }

                brush.Color = IconBrush.Color;
            }
            else
            {
                if (_img.StartsWith("Icon - "))
                {
                    ButtonImage.ImageSource = new BitmapImage(new Uri("pack://application:,,,/Icons/" + _img + ".png"));
                }
                else
                {
                    ButtonImage.ImageSource = new BitmapImage(new Uri("pack://application:,,,/Icons/Icon - " + _img + ".png"));
                }

                brush.Color = IconBrush.Color;
            }
        }
        public CustomButton()
        {
            InitializeComponent();
        }

        /// <summary>
        /// With sec 3 and text "OK", the button shows "(3) OK", then "(2) OK" and "(1) OK" on the
        /// next two ticks, and "OK", enabled again, on the third.
        /// </summary>
        public void SetupTimer(int sec)
        {
            this.SetEnabled = false;
            TimerSeconds = sec;
            System.Windows.Threading.DispatcherTimer dispatcherTimer = new System.Windows.Threading.DispatcherTimer();
            dispatcherTimer.Tick += new EventHandler(Timer_Tick);
            dispatcherTimer.Interval = TimeSpan.FromSeconds(1);
            dispatcherTimer.Start();

            // The text must be saved here, before it is overwritten with the prefixed version.
            textComplain = Text;
            Text = String.Format("({0}) ", TimerSeconds) + textComplain;
        }

        private void Timer_Tick(object sender, EventArgs e)
        {
            TimerSeconds--;
            // A start value of zero or below re-enables the button on the first tick.
            if (TimerSeconds <= 0)
            {
                // The tick that reaches zero stops its own timer through sender, so no further
                // ticks run.
                this.Dispatcher.Invoke(() =>
                {
                    Text = textComplain;
                    this.SetEnabled = true;
                    (sender as System.Windows.Threading.DispatcherTimer).Stop();
                });
            }
            else
            {
                this.Dispatcher.Invoke(() =>
                {
                    Text = String.Format("({0}) ", TimerSeconds) + textComplain;
                });
            }
        }

        private void Border_MouseEnter(object sender, MouseEventArgs e)
        {
            ((Border)sender).Background = new SolidColorBrush(Colors.LightSkyBlue);
        }

        private void Border_MouseLeave(object sender, MouseEventArgs e)
        {
            ((Border)sender).Background = (Application.Current.Resources["StaticBackground"] as SolidColorBrush);
        }
    }
}
