using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace myBoard.App.Portfolio
{
    /// <summary>
    /// This is the contract for a portfolio section that animates in and out and can ask its host
    /// to close it.
    /// Portfolio.Goto casts implementers to UIElement, so each must be one.
    /// </summary>
    public interface ISection
    {
        event EventHandler SectionOut;
        event EventHandler CloseRequested;
        void GetIn();
        void GetOut();
    }
}
