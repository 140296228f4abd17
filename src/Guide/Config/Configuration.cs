using Guide.XMLTV;

namespace Guide.Config
{
  /// <summary>
  /// The guide's settings.xml.
  /// </summary>
  public class Configuration
  {
    /// <summary>
    /// A GrabbersEnum name; a new configuration starts on Grabbers' own first choice.
    /// </summary>
    public string SelectedGrabber { get; set; }

    public Configuration()
    {
      SelectedGrabber = GrabbersEnum.tv_grab_uk_rt.ToString();
    }
  }
}
