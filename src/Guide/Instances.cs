using Guide.XMLTV;
using myBoard.Framework;

namespace Guide
{
  /// <summary>
  /// The guide and the grabbers that every part of the magnet shares.
  /// </summary>
  public static class Instances
  {
    public static global::Guide.XMLTV.Guide Guide
    {
      get { return SingletonFactory.GetInstance<global::Guide.XMLTV.Guide>(); }
    }

    public static Grabbers Grabbers
    {
      get { return SingletonFactory.GetInstance<Grabbers>(); }
    }
  }
}
