using System.Windows;
using System.Windows.Controls;

namespace Guide
{
  /// <summary>
  /// Shown while the listings are being refreshed.
  /// </summary>
  public partial class Loader : UserControl
  {
    public Loader()
    {
      InitializeComponent();
    }

    public void ShowLoader()
    {
      Visibility = Visibility.Visible;
    }

    public void CloseLoader()
    {
      Visibility = Visibility.Collapsed;
    }
  }
}
