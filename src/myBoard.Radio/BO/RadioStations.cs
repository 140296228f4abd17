/*
 * Observable list of radio stations that the player cycles through and saves.
 */
using System.Collections.ObjectModel;

namespace myBoard.Radio.BO
{
    public class RadioStations : ObservableCollection<RadioStation>
    {
        public RadioStations()
        {
        }
    }
}
