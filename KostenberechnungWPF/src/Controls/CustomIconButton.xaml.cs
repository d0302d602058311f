using System;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace KostenberechnungWPF.Controls
{
    /// <summary>
    /// Interaction logic for CustomIconButton.xaml: a CustomButton without text.
    /// </summary>
    public partial class CustomIconButton : UserControl
    {
        private string _img = "";
        private SolidColorBrush _iconBrush = new SolidColorBrush(Colors.Gray);

        /// <summary>
        /// While true the icon is drawn gray whatever IconBrush holds; ReloadIcon applies it.
        /// </summary>
        public bool TintGray { get; set; } = true;

        public SolidColorBrush IconBrush
        {
            get => _iconBrush;
            set => _iconBrush = value;
        }

        /// <summary>
        /// Icon name with or without the "Icon - " prefix, loaded from Icons/.
        /// </summary>
        public string IconImg
        {
            get => _img;
            set
            {
                _img = value;
                ReloadIcon();
            }
        }

        public CustomIconButton()
        {
            InitializeComponent();
        }

        public void ReloadIcon()
        {
            brush.Color = TintGray ? Colors.Gray : IconBrush.Color;
            if (_img.Length < 1 || System.ComponentModel.DesignerProperties.GetIsInDesignMode(this))
                return;
            string name = _img.StartsWith("Icon - ") ? _img : "Icon - " + _img;
            ButtonImage.ImageSource = new BitmapImage(new Uri("pack://application:,,,/Icons/" + name + ".png"));
        }

        private void Border_MouseEnter(object sender, MouseEventArgs e)
        {
            ((Border)sender).Background = new SolidColorBrush(Colors.LightSkyBlue);
        }

        private void Border_MouseLeave(object sender, MouseEventArgs e)
        {
            ((Border)sender).Background = new SolidColorBrush(Colors.Transparent);
        }
    }
}
