using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Text;
using myBoard.Framework;

namespace Guide.XMLTV
{
  /// <summary>
  /// One grabber and its channels, read from &lt;WorkingPath&gt;\.xmltv\&lt;grabber&gt;.conf,
  /// where a line behind '#' is a channel not selected.
  /// </summary>
  public class Grabber
  {
    #region CONSTRUCTORS

    public Grabber(GrabbersEnum grabber)
    {
      _grabber = grabber;
      _channels = new ObservableCollection<ConfigChannel>();
    }

    #endregion

    #region PROPERTIES

    public ObservableCollection<ConfigChannel> Channels
    {
      get { return _channels; }
    }

    private string ConfigFile
    {
      get { return Path.Combine(Path.Combine(Instances.Guide.WorkingPath, ".xmltv"), _grabber + ".conf"); }
    }

    #endregion

    #region VARIABLES

    private GrabbersEnum _grabber;
    private ObservableCollection<ConfigChannel> _channels;

    #endregion

    #region METHODS

    /// <summary>
    /// Reads the channels again; a missing file is first written by the grabber's --configure.
    /// </summary>
    public void UpdateChannelsSelection()
    {
      _channels.Clear();
      try
      {
        if (!File.Exists(ConfigFile))
        {
          Directory.CreateDirectory(Path.GetDirectoryName(ConfigFile));
          Instances.Guide.RunGrabberProgram(_grabber + " --configure --config-file \"" + ConfigFile + "\"");
        }
        foreach (string line in File.ReadAllLines(ConfigFile))
        {
          if (line.Trim().Length == 0)
            continue;
          bool selected = !line.StartsWith("#");
          ConfigChannel channel = new ConfigChannel(selected ? line : line.Substring(1), _grabber);
          channel.Selected = selected;
          _channels.Add(channel);
        }
      }
      catch (Exception ex)
      {
        // Without XMLTV, or without its file, the grabber simply has no channels.
        ExceptionsManager.LogException("myBoard", ex, true);
      }
    }

    /// <summary>
    /// The configuration file's text: one line a channel, the unselected ones behind '#'.
    /// </summary>
    public string GetUserChannelsConfiguration()
    {
      StringBuilder config = new StringBuilder();
      foreach (ConfigChannel channel in _channels)
        config.AppendLine((channel.Selected ? "" : "#") + channel.ToString());
      return config.ToString();
    }

    /// <summary>
    /// The grabber's name, which the configuration saves and parses back as a GrabbersEnum.
    /// </summary>
    public override string ToString()
    {
      return _grabber.ToString();
    }

    #endregion
  }
}
