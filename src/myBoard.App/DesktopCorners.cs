/*
 * Declares the screen-corner choices, including None, and two activation input kinds.
 */
namespace myBoard.App
{
    public enum DesktopCorners
    {
        None,
        TopLeft,
        TopRight,
        BottomRight,
        BottomLeft
    }
    public enum myBoardActivationType
    { 
        Mouse,
        Keyboard
    }
}
