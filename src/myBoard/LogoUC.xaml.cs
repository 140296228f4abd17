/*
 * Code-behind for a WPF user control whose constructor loads its XAML-defined content.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace myBoard
{
    public partial class LogoUC : UserControl
    {
        public LogoUC()
        {
            // Builds the markup's element tree; named elements are null until this runs.
            InitializeComponent();
        }
    }

}
