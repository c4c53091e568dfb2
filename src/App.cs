/*
 * Starts the WPF application: Main creates the App, loads its markup once, then runs the message
 * loop, which opens MainWindow.xaml at startup.
 */
namespace LogViewUI
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
    public class App : System.Windows.Application
    {
        /// <summary>
        /// Stops InitializeComponent from loading the markup more than once.
        /// </summary>
        private bool _contentLoaded;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent()
        {
            if ((_contentLoaded == true))
            {
                return;
            }
            _contentLoaded = true;
            this.StartupUri = new System.Uri("MainWindow.xaml", System.UriKind.Relative);
            System.Windows.Application.LoadComponent(this, new System.Uri("/LogViewUI;component/app.xaml", System.UriKind.Relative));
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.STAThreadAttribute()]
        public static void Main()
        {
            LogViewUI.App app = new LogViewUI.App();
            app.InitializeComponent();
            app.Run();
        }
    }
}
