/*
 * Registry of grabber objects keyed by their enum value, with one marked active and change
 * notifications for bindings. The constructor registers seven grabbers and picks tv_grab_uk_rt as
 * the default. The active grabber can be set by key through SetActiveGrabber or by instance
 * through the ActiveGrabber setter.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace Guide.XMLTV
{
  public class Grabbers : Dictionary<GrabbersEnum, Grabber>, INotifyPropertyChanged
  {
    #region Variables

    private GrabbersEnum _activeGrabber;
    public event PropertyChangedEventHandler PropertyChanged;

    #endregion

    #region Constructors

    public Grabbers()
    {
      Add(GrabbersEnum.tv_grab_fr, new Grabber(GrabbersEnum.tv_grab_fr));
      Add(GrabbersEnum.tv_grab_uk_rt, new Grabber(GrabbersEnum.tv_grab_uk_rt));
      Add(GrabbersEnum.tv_grab_ar, new Grabber(GrabbersEnum.tv_grab_ar));
      Add(GrabbersEnum.tv_grab_be, new Grabber(GrabbersEnum.tv_grab_be));
      Add(GrabbersEnum.tv_grab_ch_search, new Grabber(GrabbersEnum.tv_grab_ch_search));
      Add(GrabbersEnum.tv_grab_it, new Grabber(GrabbersEnum.tv_grab_it));
      Add(GrabbersEnum.tv_grab_es, new Grabber(GrabbersEnum.tv_grab_es));
      
      SetActiveGrabber(GrabbersEnum.tv_grab_uk_rt);
    }

    #endregion

    #region Properties

    /// <summary>
    /// Sets the active grabber by key without refreshing channel selection, unlike the property
    /// setter. A key not registered here makes the getter throw KeyNotFoundException.
    /// </summary>
    public void SetActiveGrabber(GrabbersEnum grabber)
    {
      _activeGrabber = grabber;
      if (PropertyChanged != null)
      {
        PropertyChanged(this, new PropertyChangedEventArgs("ActiveGrabber"));
      }
    }

    public Grabber ActiveGrabber
    {
      get { return this[_activeGrabber]; }
      set
      {
        foreach (KeyValuePair<GrabbersEnum, Grabber> pair in this)
        {
          // An instance not found here leaves the active grabber unchanged and raises no event.
          if (pair.Value == value)
          {
            _activeGrabber = pair.Key;
            pair.Value.UpdateChannelsSelection();
            if (PropertyChanged != null)
            {
              PropertyChanged(this, new PropertyChangedEventArgs("ActiveGrabber"));
            }
            break;
          }
        }
      }
    }

    #endregion
  }
}
