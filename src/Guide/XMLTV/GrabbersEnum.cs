namespace Guide.XMLTV
{
  /// <summary>
  /// XMLTV's grabbers, one per country; each name is the grabber's program name.
  /// </summary>
  public enum GrabbersEnum
  {
    tv_grab_fr,
    tv_grab_uk_rt,
    tv_grab_ar,
    tv_grab_be,
    tv_grab_ch_search,
    tv_grab_it,
    tv_grab_es,
    tv_grab_br
  }
}
