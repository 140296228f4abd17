/*
 * Holds one channel line from a grabber's configuration and keeps the raw line. Depending on which
 * grabber produced it, the line is parsed into a channel number, name and icon URL. Selected
 * raises PropertyChanged so bound views can track the checkbox state; the other properties are
 * plain fields that raise nothing.
 */
using System;
using System.ComponentModel;

namespace Guide.XMLTV
{
  public class ConfigChannel : INotifyPropertyChanged
  {

    #region CONSTRUCTORS

    public ConfigChannel(string channelString, GrabbersEnum grabber)
    {
      _channelOriginalString = channelString;

      switch (grabber)
      {
        case GrabbersEnum.tv_grab_fr:
          // A tv_grab_fr line is split on ';' into channel info and icon URL. The info part is
          // then split on spaces, taking its second and third words as number and name.
          string channelInfo = channelString.Split(';')[0];
          _channelIconUrl = channelString.Split(';')[1];
          _channelNumber = channelInfo.Split(' ')[1];
          _channelName = channelInfo.Split(' ')[2];
          break;

        case GrabbersEnum.tv_grab_uk_rt:
          _channelName = channelString.Split(' ')[1];
          break;

        case GrabbersEnum.tv_grab_ar:
        case GrabbersEnum.tv_grab_es:
          _channelNumber = channelString.Split(' ')[1];
          _channelName = channelString.Split(' ')[2];
          break;

        case GrabbersEnum.tv_grab_it:
          // The name is everything after the first '#'; with no '#', IndexOf gives -1 and the
          // whole line is kept.
          _channelName = channelString.Substring(channelString.IndexOf('#') + 1);
          break;

        case GrabbersEnum.tv_grab_be:
          _channelName = channelString.Split(' ')[1];
          break;

        case GrabbersEnum.tv_grab_ch_search:
          _channelNumber = channelString.Split(' ')[1];
          _channelName = channelString.Split(' ')[2].Replace("#", "");
          break;

        // For tv_grab_br and any grabber not listed, number, name and icon stay null and only the
        // original string is set.
        case GrabbersEnum.tv_grab_br:
          break;
      }

    }

    #endregion

    #region PROPERTIES

    public string ChannelNumber
    {
      get { return _channelNumber; }
      set { _channelNumber = value; }
    }

    public string ChannelName
    {
      get { return _channelName; }
      set { _channelName = value; }
    }

    public string ChannelIconUrl
    {
      get { return _channelIconUrl; }
      set { _channelIconUrl = value; }
    }

    public string ChannelOriginalString
    {
      get { return _channelOriginalString; }
      set { _channelOriginalString = value; }
    }

    public bool Selected
    {
      get { return _selected; }
      set
      {
        _selected = value;
        if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Selected"));
      }
    }
    #endregion

    #region VARIABLES

    private string _channelNumber;
    private string _channelName;
    private string _channelIconUrl;
    private string _channelOriginalString;
    private bool _selected;

    #endregion

    #region METHODS

    /// <summary>
    /// Shows the unparsed line wherever the object is displayed as text.
    /// </summary>
    public override string ToString()
    {
      return _channelOriginalString;
    }

    #endregion

    public event PropertyChangedEventHandler PropertyChanged;
  }
}
