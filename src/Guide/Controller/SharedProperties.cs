using myBoard.Framework;

namespace Guide.Controller
{
  public static class SharedProperties
  {
    /// <summary>
    /// The magnet's storage, set when the board hands it over.
    /// </summary>
    public static Storage MagnetStorage { get; set; }
  }
}
