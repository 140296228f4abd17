using System.Windows;
using System.Windows.Controls;

namespace Guide
{
    /// <summary>
    /// Interaction logic for LogoUC.xaml
    /// </summary>
    public partial class LogoUC : UserControl
    {
        /// <summary>
        /// myGuide.GetLogo creates a new instance on every call.
        /// </summary>
        public LogoUC()
        {
            InitializeComponent();
        }
    }
}
