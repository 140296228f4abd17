using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using myBoard.Tools;
using System.Windows;
using myBoard.Framework;
using System.Windows.Media.Animation;
using myBoard.Business;

namespace myBoard.App.Controls
{
    /// <summary>
    /// Logique d'interaction pour LocalMagnetsExplorer.xaml
    /// </summary>
    public partial class LocalMagnetsExplorer : UserControl
    {
        /// <summary>
        /// This is set on mouse down over an item and never cleared by this class. It keeps the
        /// last pressed item until a caller resets it.
        /// </summary>
        private LocalMagnetsExplorerItem _currentlyDraggedItem;
        private Animator _explorerSlidingMotionEngine;
        /// <summary>
        /// This stays false until the first slide finishes. Only the AnimationCompleted handler
        /// updates it.
        /// </summary>
        private bool _isExplorerVisible; 

        public LocalMagnetsExplorer()
        {
            InitializeComponent();
            // The XAML declares no items, so the count is 0 here and the left edge is 0. Items
            // arrive on Loaded, and RetractLibrary then hides them. With 3 items the hidden offset
            // would be -330.
            double width = _localMagnetsContainer.Children.Count * 110; // each LocalMagnetsExplorerItem has a width + margin of 110.
            System.Windows.Controls.Canvas.SetLeft(_localMagnetsContainer, -width);
            // Each slide takes 500 ms.
            _explorerSlidingMotionEngine = new Animator(new TimeSpan(0, 0, 0, 0, 500));
            _explorerSlidingMotionEngine.AnimationCompleted += new Animator.OnAnimationCompleted(_explorerSlidingMotionEngine_AnimationCompleted);
            _explorerSlidingMotionEngine.NewValue += new Animator.OnNewValue(_explorerSlidingMotionEngine_NewValue);
            this.Loaded += new RoutedEventHandler(LocalMagnetsExplorer_Loaded);
            _hideShowLibBut.Click += new RoutedEventHandler(HideShowLibBut_Click);
        }

        /// <summary>
        /// Handles the AnimationCompleted event of the _explorerSlidingMotionEngine control.
        /// </summary>
        /// <param name="elements">The elements.</param>
        void _explorerSlidingMotionEngine_AnimationCompleted(System.Collections.Generic.List<MotionElement> elements)
        {
            // Only the element named "xAxis" is applied. On completion the left edge snaps to
            // EndValue, so the final position is exact whatever the last intermediate value was.
            foreach (MotionElement me in elements)
            {
                switch (me.Name)
                {
                    case "xAxis":
                        System.Windows.Controls.Canvas.SetLeft(_localMagnetsContainer, me.EndValue);
                        break;
                    default:
                        break;
                }
            }
            // Visibility comes from the final left edge: any negative value means hidden. With 4
            // items, retracted is -440 (hidden) and extended is 0 (visible). An empty library
            // retracts to 0, so it counts as visible.
            if (System.Windows.Controls.Canvas.GetLeft(_localMagnetsContainer) < 0)
                _isExplorerVisible = false;
            else
                _isExplorerVisible = true;
        }

        /// <summary>
        /// Handles the NewValue event of the _explorerSlidingMotionEngine control.
        /// </summary>
        /// <param name="elements">The elements.</param>
        void _explorerSlidingMotionEngine_NewValue(System.Collections.Generic.List<MotionElement> elements)
        {
            foreach (MotionElement me in elements)
            {
                switch (me.Name)
                {
                    case "xAxis":
                        System.Windows.Controls.Canvas.SetLeft(_localMagnetsContainer, me.CurrentValue);

                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Extends the Local Magnet Library.
        /// </summary>
        public void ExtendLibrary()
        {
            // Clearing first leaves a single xAxis element. Starting from the current left edge
            // lets an interrupted slide continue from where it is.
            _explorerSlidingMotionEngine.Elements.Clear();
            MotionElement xAxis = new MotionElement("xAxis", System.Windows.Controls.Canvas.GetLeft(_localMagnetsContainer), 0);
            _explorerSlidingMotionEngine.Elements.Add(xAxis);
            _explorerSlidingMotionEngine.Start();
        }

        /// <summary>
        /// Gets the position of a LocalMagnetsExplorerItem in the library.
        /// </summary>
        /// <param name="lmei">The lmei.</param>
        /// <returns></returns>
        public Point GetItemPosition(LocalMagnetsExplorerItem lmei)
        {
            // if there is at least one child
            if (_localMagnetsContainer.Children.Count > 0)
            {
                // The item is found by reference. If the library is empty or lacks the item, the
                // result is (0,0).
                for (int i = _localMagnetsContainer.Children.Count, j =0 ; j < i; j++)
                {
                    if (_localMagnetsContainer.Children[j] == lmei)
                    {
                        // if we are not on the first one
                        if (j > 0)
                        {
                            // X is the index times the item width plus both horizontal margins.
                            // For example, index 2, width 100 and margins 5+5 give 220.
                            return new Point(j * (lmei.Width + (lmei.Margin.Left + lmei.Margin.Right)), 0);

                        }
                        else
                        {
                            // The first item's position is just its left margin, for example 5.
                            return new Point(lmei.Margin.Left,0);
                        }
                    }
                }
            }
            return new Point(0,0);
        }

        #region Handlers

        /// <summary>
        /// Handles the Click event of the HideShowLibBut control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        void HideShowLibBut_Click(object sender, RoutedEventArgs e)
        {
            Storyboard storyboard;
            // This handler only plays the button's rotation storyboard and never slides the panel.
            // FindResource throws for a missing key; the null check covers only a resource that is
            // not a Storyboard.
            if (_isExplorerVisible)
            {
                storyboard = this.FindResource("RotateToNormalForm") as Storyboard;
                if (storyboard != null)
                {
                    this.BeginStoryboard(storyboard);
                }
                
            }
            else
            {
                storyboard = this.FindResource("RotateToCrossForm") as Storyboard;
                if (storyboard != null)
                {
                    this.BeginStoryboard(storyboard);
                }
            }
        }

        /// <summary>
        /// Handles the MouseDown event of the Item control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.MouseButtonEventArgs"/> instance containing the event data.</param>
        void Item_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            _currentlyDraggedItem = sender as LocalMagnetsExplorerItem;
        }

        /// <summary>
        /// Handles the Loaded event of the LocalMagnetsExplorer control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        void LocalMagnetsExplorer_Loaded(object sender, RoutedEventArgs e)
        {
            // A WPF element can have only one parent, so the element added to _logoContainer and
            // the one added to _logoMorphGrid must be distinct instances.
            List<MagnetEx> installedMagnets = MagnetsManager.GetInstalledMagnets();
            LocalMagnetsExplorerItem lmei;
            // The list is null when the Magnets folder is missing, as on a first start: no items.
            foreach (MagnetEx magnet in installedMagnets ?? new List<MagnetEx>())
            {
                lmei = new LocalMagnetsExplorerItem() { Magnet = magnet };
                lmei._logoContainer.Children.Add(magnet.GetLogo());
                lmei._thumbMorphGrid.Children.Add(magnet.GetThumb());
                lmei._logoMorphGrid.Children.Add(magnet.GetLogo());
                lmei._thumbMorphGrid.Width = magnet.GetThumb().Width;
                lmei._thumbMorphGrid.Height = magnet.GetThumb().Height;
                lmei._magnetName.Content = magnet.MagnetName;
                lmei.MouseDown += new System.Windows.Input.MouseButtonEventHandler(Item_MouseDown);
                _localMagnetsContainer.Children.Add(lmei);
            }
            // Once the items are added, this slides them off to the left by their total width.
            RetractLibrary();
        }

        /// <summary>
        /// Retracts the Local Magnet Library.
        /// </summary>
        public void RetractLibrary()
        {
            _explorerSlidingMotionEngine.Elements.Clear();
            // The target is -count * 110, for example -550 for 5 items. The 110 must match each
            // item's width plus margin, as in the constructor.
            MotionElement xAxis = new MotionElement("xAxis", System.Windows.Controls.Canvas.GetLeft(_localMagnetsContainer), -_localMagnetsContainer.Children.Count * 110);
            _explorerSlidingMotionEngine.Elements.Add(xAxis);
            _explorerSlidingMotionEngine.Start();
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the currently dragged item.
        /// </summary>
        /// <value>The currently dragged item.</value>
        public LocalMagnetsExplorerItem CurrentlyDraggedItem
        {
            get { return _currentlyDraggedItem; }
            set { _currentlyDraggedItem = value; }
        }
        #endregion
    }
}
