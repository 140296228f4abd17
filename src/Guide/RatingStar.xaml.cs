using System.Windows.Controls;

namespace Guide
{
  /// <summary>
  /// One star of a Ratings row: filled when Active, otherwise faint.
  /// </summary>
  public partial class RatingStar : UserControl
  {
    private bool _active;

    public RatingStar()
    {
      InitializeComponent();
    }

    public bool Active
    {
      get { return _active; }
      set
      {
        _active = value;
        _star.Opacity = value ? 1 : 0.3;
      }
    }
  }
}
