using System;
using System.Windows.Controls;

namespace myBoard.Framework
{
    /// <summary>
    /// What every magnet implements. The board loads the first type of a magnet DLL that
    /// implements it, and the type must be a UserControl.
    /// </summary>
    public interface IMagnet
    {
        event EventHandler CloseMyBoardRequested;
        event OnFlipRequested FlipRequested;
        Panel GetFrontSide();
        Panel GetBackSide();
        Panel GetFlipZone();
        UserControl GetLogo();
        UserControl GetThumb();
        string MagnetName { get; }
        /// <summary>
        /// Called before every save of the board: the magnet writes its state to its storage.
        /// </summary>
        void Terminate();
    }

    /// <summary>
    /// Magnets disagree on whether the side is the one they are on or the one they want, so the
    /// board always turns to the other side.
    /// </summary>
    public delegate void OnFlipRequested(MagnetSides side);

    public enum MagnetSides
    {
        Front,
        Back
    }

    /// <summary>
    /// A magnet that keeps files gets its Storage before it is put on the board.
    /// </summary>
    public interface IRequiresStorage
    {
        void GetStorage(Storage storage);
    }
}
