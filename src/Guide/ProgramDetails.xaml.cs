/*
 * User control code-behind whose only work is loading its markup-defined layout on construction.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace Guide
{
  public partial class ProgramDetails : UserControl
  {
    public ProgramDetails()
    {
      InitializeComponent();
    }
  }
}
