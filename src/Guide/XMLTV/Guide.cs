using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Threading;
using System.Xml.Linq;
using myBoard.Framework.Jobs;

namespace Guide.XMLTV
{
  /// <summary>
  /// The programmes of one XMLTV file, which the front list binds to. Refresh has XMLTV's
  /// grabber write that file again.
  /// </summary>
  public class Guide : ObservableCollection<Programme>
  {
    public delegate void OnRefreshCompleted(GrabbersEnum grabber);
    public event OnRefreshCompleted RefreshCompleted;

    #region PROPERTIES

    /// <summary>
    /// The magnet's storage folder: the grabbers' .xmltv configuration and their listings live
    /// there.
    /// </summary>
    public string WorkingPath
    {
      get { return _workingPath; }
      set { _workingPath = value; }
    }

    /// <summary>
    /// XMLTV's program, found on PATH unless a full path is given.
    /// </summary>
    public string GrabberProgram
    {
      get { return _grabberProgram; }
      set { _grabberProgram = value; }
    }

    /// <summary>
    /// Setting it loads that file's programmes; a missing file leaves the list empty.
    /// </summary>
    public string ProgramXmlFile
    {
      get { return _programXmlFile; }
      set
      {
        _programXmlFile = value;
        Clear();
        if (!File.Exists(value))
          return;
        XDocument document = XDocument.Load(value);
        Dictionary<string, string> channelNames = document.Root.Elements("channel")
          .ToDictionary(c => (string)c.Attribute("id"), c => (string)c.Element("display-name") ?? (string)c.Attribute("id"));
        foreach (XElement programme in document.Root.Elements("programme"))
          Add(ReadProgramme(programme, channelNames));
      }
    }

    #endregion

    #region VARIABLES

    private string _workingPath;
    private string _grabberProgram = "xmltv.exe";
    private string _programXmlFile;

    #endregion

    #region METHODS

    /// <summary>
    /// Runs the grabber in the background into &lt;WorkingPath&gt;\&lt;grabber&gt;.xml, then raises
    /// RefreshCompleted on the thread that called Refresh.
    /// </summary>
    public void Refresh(GrabbersEnum grabber)
    {
      Dispatcher caller = Dispatcher.CurrentDispatcher;
      string arguments = grabber + " --config-file \"" + Path.Combine(Path.Combine(_workingPath, ".xmltv"), grabber + ".conf")
        + "\" --output \"" + Path.Combine(_workingPath, grabber + ".xml") + "\"";
      Job job = new Job("Refresh " + grabber, (s, e) => RunGrabberProgram((string)e.Argument), arguments);
      job.RunWorkerCompleted += (sender, args) =>
      {
        if (args.Error != null)
          myBoard.Framework.ExceptionsManager.LogException("myBoard", args.Error, true);
        caller.BeginInvoke(DispatcherPriority.Normal, new Action(() =>
        {
          if (RefreshCompleted != null)
            RefreshCompleted(grabber);
        }));
      };
      job.StartJob();
    }

    /// <summary>
    /// Runs XMLTV's program with these arguments and waits for it to end.
    /// </summary>
    public void RunGrabberProgram(string arguments)
    {
      ProcessStartInfo startInfo = new ProcessStartInfo(_grabberProgram, arguments);
      startInfo.UseShellExecute = false;
      startInfo.CreateNoWindow = true;
      using (Process process = Process.Start(startInfo))
        process.WaitForExit();
    }

    private static Programme ReadProgramme(XElement programme, Dictionary<string, string> channelNames)
    {
      string channel = (string)programme.Attribute("channel");
      XElement credits = programme.Element("credits");
      XElement video = programme.Element("video");
      XElement length = programme.Element("length");
      return new Programme
      {
        Channel = channelNames.ContainsKey(channel) ? channelNames[channel] : channel,
        Start = ReadTime((string)programme.Attribute("start")),
        Stop = ReadTime((string)programme.Attribute("stop")),
        Title = (string)programme.Element("title"),
        SubTitle = (string)programme.Element("sub-title"),
        Description = (string)programme.Element("desc"),
        Categories = programme.Elements("category").Select(c => c.Value).ToList(),
        Presenters = Credits(credits, "presenter"),
        Actors = Credits(credits, "actor"),
        Writers = Credits(credits, "writer"),
        Director = credits == null ? null : (string)credits.Element("director"),
        Length = length == null ? null : length.Value + " " + (string)length.Attribute("units"),
        Date = (string)programme.Element("date"),
        Aspect = video == null ? null : (string)video.Element("aspect"),
        Colour = video == null ? null : (string)video.Element("colour")
      };
    }

    private static List<string> Credits(XElement credits, string role)
    {
      return credits == null ? new List<string>() : credits.Elements(role).Select(c => c.Value).ToList();
    }

    /// <summary>
    /// XMLTV times begin "yyyyMMddHHmmss"; the zone that may follow is left aside.
    /// </summary>
    private static DateTime ReadTime(string time)
    {
      if (time == null)
        return DateTime.MinValue;
      return DateTime.ParseExact(time.Substring(0, 14), "yyyyMMddHHmmss", CultureInfo.InvariantCulture);
    }

    #endregion
  }
}
