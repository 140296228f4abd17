using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Serialization;

namespace myBoard.Framework
{
    /// <summary>
    /// What the board keeps of each magnet. Its DLL's path, id and place are written to
    /// magnets.xml; the control itself is not. It hands the IMagnet members on to the magnet and
    /// turns it over when the magnet asks.
    /// </summary>
    public class MagnetEx : IMagnet
    {
        private UserControl _magnet;
        private Guid _magnetID;
        private Point _startPosition;
        private string _fullyQualifiedName;
        private Point _lastClickedPoint;

        /// <summary>
        /// For XmlSerializer.
        /// </summary>
        public MagnetEx()
        {
        }

        public MagnetEx(IMagnet magnet)
        {
            _magnetID = Guid.NewGuid();
            Attach(magnet);
        }

        /// <summary>
        /// A live magnet with what was saved of it.
        /// </summary>
        public MagnetEx(IMagnet magnet, MagnetEx saved)
        {
            _magnetID = saved.MagnetID;
            _startPosition = saved.StartPosition;
            _fullyQualifiedName = saved.FullyQualifiedName;
            Attach(magnet);
        }

        private void Attach(IMagnet magnet)
        {
            _magnet = (UserControl)magnet;
            magnet.GetFrontSide().Visibility = Visibility.Visible;
            magnet.GetBackSide().Visibility = Visibility.Hidden;
            magnet.FlipRequested += Magnet_FlipRequested;
            _magnet.MouseLeftButtonDown += Magnet_MouseLeftButtonDown;
        }

        #region Saved

        /// <summary>
        /// The path of the magnet's DLL.
        /// </summary>
        public string FullyQualifiedName
        {
            get { return _fullyQualifiedName; }
            set { _fullyQualifiedName = value; }
        }

        public Guid MagnetID
        {
            get { return _magnetID; }
            set { _magnetID = value; }
        }

        public Point StartPosition
        {
            get { return _startPosition; }
            set { _startPosition = value; }
        }

        #endregion

        [XmlIgnore]
        public UserControl Magnet
        {
            get { return _magnet; }
        }

        /// <summary>
        /// Where in the magnet the left button last went down.
        /// </summary>
        [XmlIgnore]
        public Point LastClickedPoint
        {
            get { return _lastClickedPoint; }
        }

        void Magnet_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            _lastClickedPoint = e.GetPosition(_magnet);
        }

        /// <summary>
        /// Turns to the other side, whatever side is named: snapshots of both sides turn in the
        /// flip zone while the sides are hidden (keeping their size), then the new side shows.
        /// </summary>
        void Magnet_FlipRequested(MagnetSides side)
        {
            IMagnet magnet = (IMagnet)_magnet;
            Panel front = magnet.GetFrontSide();
            Panel back = magnet.GetBackSide();
            bool toBack = front.Visibility == Visibility.Visible;
            Panel flipZone = magnet.GetFlipZone();

            front.Visibility = Visibility.Visible;
            back.Visibility = Visibility.Visible;
            Flipper flipper = new Flipper();
            flipper.SetFrontSideContent(front);
            flipper.SetBackSideContent(back);
            front.Visibility = Visibility.Hidden;
            back.Visibility = Visibility.Hidden;

            EventHandler completed = (s, e) =>
            {
                flipZone.Children.Remove(flipper);
                (toBack ? back : front).Visibility = Visibility.Visible;
            };
            flipZone.Children.Add(flipper);
            if (toBack)
            {
                flipper.FlipToBackSideCompleted += completed;
                flipper.FlipToBackSide();
            }
            else
            {
                flipper.FlipToFrontSideCompleted += completed;
                flipper.FlipToFrontSide();
            }
        }

        #region IMagnet Members

        event EventHandler IMagnet.CloseMyBoardRequested
        {
            add { ((IMagnet)_magnet).CloseMyBoardRequested += value; }
            remove { ((IMagnet)_magnet).CloseMyBoardRequested -= value; }
        }

        public event OnFlipRequested FlipRequested
        {
            add { ((IMagnet)_magnet).FlipRequested += value; }
            remove { ((IMagnet)_magnet).FlipRequested -= value; }
        }

        public Panel GetFrontSide()
        {
            return ((IMagnet)_magnet).GetFrontSide();
        }

        public Panel GetBackSide()
        {
            return ((IMagnet)_magnet).GetBackSide();
        }

        public Panel GetFlipZone()
        {
            return ((IMagnet)_magnet).GetFlipZone();
        }

        public UserControl GetLogo()
        {
            return ((IMagnet)_magnet).GetLogo();
        }

        public UserControl GetThumb()
        {
            return ((IMagnet)_magnet).GetThumb();
        }

        public string MagnetName
        {
            get { return ((IMagnet)_magnet).MagnetName; }
        }

        public void Terminate()
        {
            ((IMagnet)_magnet).Terminate();
        }

        #endregion
    }
}
