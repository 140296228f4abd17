using System;
using System.Collections.Generic;

namespace Guide.XMLTV
{
  /// <summary>
  /// One programme of an XMLTV listing.
  /// </summary>
  public class Programme
  {
    public string Channel { get; set; }
    public DateTime Start { get; set; }
    public DateTime Stop { get; set; }
    public string Title { get; set; }
    public string SubTitle { get; set; }
    public string Description { get; set; }
    public List<string> Categories { get; set; }
    public List<string> Presenters { get; set; }
    public List<string> Actors { get; set; }
    public List<string> Writers { get; set; }
    public string Director { get; set; }
    /// <summary>
    /// With its units, e.g. "30 minutes".
    /// </summary>
    public string Length { get; set; }
    /// <summary>
    /// The year it was made.
    /// </summary>
    public string Date { get; set; }
    public string Aspect { get; set; }
    public string Colour { get; set; }

    /// <summary>
    /// What the front list shows.
    /// </summary>
    public override string ToString()
    {
      return Channel + "  " + Start.ToShortTimeString() + "  " + Title;
    }
  }
}
