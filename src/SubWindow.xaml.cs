using System.Windows;
using System.Windows.Controls;

namespace LogViewUI
{
    /// <summary>
    /// SubWindow.xaml 的交互逻辑
    /// </summary>
    public partial class SubWindow
    {
        /// <summary>
        /// Borderless like MainWindow, so it has no system title bar.
        /// </summary>
        public SubWindow()
        {
            InitializeComponent();
        }
    }
}
