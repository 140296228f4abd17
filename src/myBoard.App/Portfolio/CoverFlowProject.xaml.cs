/*
 * Builds a user control from its XAML markup and attaches a Loaded handler with an empty body, so
 * the control shows only what the markup defines.
 */
using System.Windows.Controls;
using System.Windows;
using myBoard.App.Properties;
using myBoard.Framework;

namespace myBoard.App.Portfolio
{
    /// <summary>
    /// Logique d'interaction pour CoverFlowProject.xaml
    /// </summary>
    public partial class CoverFlowProject : System.Windows.Controls.UserControl
    {
        public CoverFlowProject()
        {
            InitializeComponent();
            // Loaded can fire again whenever the control is re-added to a visual tree.
            this.Loaded += new RoutedEventHandler(CoverFlowProject_Loaded);
        }

        private void CoverFlowProject_Loaded(object sender, RoutedEventArgs e)
        {
        }
    }
}
