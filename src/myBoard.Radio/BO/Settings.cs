/*
 * Settings object holding the user's station list, which starts empty.
 */
namespace myBoard.Radio.BO
{
    public class Settings
    {
        public RadioStations UserRationStations {get;set;}

        public Settings()
        {
            UserRationStations = new RadioStations();
        }
    }
}
