/*
 * Lists two display states, Logo and Thumb, for the magnet explorer.
 */
namespace myBoard.App.Controls
{
    public enum MagnetExplorerStates
    {
        Logo,
        Thumb
    }
}
