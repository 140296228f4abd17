/*
 * User control code-behind whose constructor only loads its markup-defined layout.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace Guide
{
  public partial class ThumbUC : UserControl
  {
    public ThumbUC()
    {
      InitializeComponent();
    }
  }
}
