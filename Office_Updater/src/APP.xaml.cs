using System.Windows;

namespace Office_Updater
{
    /// <summary>
    /// Interaktionslogik für "App.xaml"
    /// </summary>
    public partial class App : Application
    {
        [System.STAThread]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        public static void Main()
        {
            var splash = new SplashScreen("splash.png");
            splash.Show(autoClose: true);
            App app = new App();
            app.InitializeComponent();
            app.Run();
        }
    }

}
