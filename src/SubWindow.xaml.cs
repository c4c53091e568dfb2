/*
 * Gives the second window close and minimize handlers that work the same way as those on the main
 * window.
 */
using System.Windows;
using System.Windows.Controls;

namespace LogViewUI
{
    /// <summary>
    /// SubWindow.xaml 的交互逻辑
    /// </summary>
    public partial class SubWindow
    {
        public SubWindow()
        {
            InitializeComponent();
        }

        private void x_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void __Click(object sender, RoutedEventArgs e)
        {
            this.WindowState = WindowState.Minimized;
        }
    }
}
