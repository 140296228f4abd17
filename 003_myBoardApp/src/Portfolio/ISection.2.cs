using System;
using System.Windows;

namespace myBoard.App.Portfolio
{
    /// <summary>
    /// Portfolio.Goto casts implementers to UIElement, so each must be one.
    /// </summary>
    public interface ISection
    {
        void GetIn();
        void GetOut();
        event EventHandler SectionOut;
        event EventHandler CloseRequested;
    };
}
