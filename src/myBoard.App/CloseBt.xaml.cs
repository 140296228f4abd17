/*
 * Raises Click when the left mouse button is released over the inner _uc element, and holds a
 * MagnetEx reference that subscribers can read from the sender.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using myBoard.Framework;

namespace myBoard.App
{
    public partial class CloseBt : UserControl
    {
        #region Evenement

        public event EventHandler Click;

        #endregion

        #region Proprietes

        private MagnetEx _linkedMagnet;

        public MagnetEx LinkedMagnet
        {
            get { return _linkedMagnet; }
            set { _linkedMagnet = value; }
        }

        #endregion

        #region Methodes

        public CloseBt()
        {
            InitializeComponent();

            // Click fires on release, not on press, and passes the mouse arguments on as its
            // EventArgs.
            _uc.MouseLeftButtonUp += new MouseButtonEventHandler(_uc_MouseLeftButtonUp);
        }

        void _uc_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Skipping a null Click avoids throwing when no handler is subscribed.
            if (Click != null)
                Click(this, e);
        }

        #endregion
    }
}
