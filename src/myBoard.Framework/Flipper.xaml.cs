/*
 * A WPF user control that shows pictures of two elements as front and back faces and animates
 * between them. Each Set…Content call renders the given element into a bitmap through
 * Tools.GetBitmapSourceFromFrameworkElement, paints it as the background of a fresh grid and
 * resizes the control to match. The flip storyboards are looked up once in the constructor, and
 * their Completed events are raised again as this control's own events, with the control as
 * sender.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace myBoard.Framework
{
    public partial class Flipper : UserControl
    {
        /// <summary>
        /// Either field can be null when the resource is not a Storyboard; the matching flip method
        /// then does nothing and its completed event never fires.
        /// </summary>
        private Storyboard _flipToBackSideStoryboard;
        private Storyboard _flipToFrontSideStoryboard;

        public event EventHandler FlipToBackSideCompleted;
        public event EventHandler FlipToFrontSideCompleted;

        public Flipper()
        {
            this.InitializeComponent();

            _backSideContentGrid.Visibility = System.Windows.Visibility.Collapsed;

            // FindResource throws if the key is missing, so the null case comes only from the "as"
            // cast.
            _flipToBackSideStoryboard = this.FindResource("FlipToBackSide") as Storyboard;
            _flipToFrontSideStoryboard = this.FindResource("FlipToFrontSide") as Storyboard;

            if (_flipToBackSideStoryboard != null)
                _flipToBackSideStoryboard.Completed += new EventHandler(_flipToBackSideStoryboard_Completed);

            if (_flipToFrontSideStoryboard != null)
                _flipToFrontSideStoryboard.Completed += new EventHandler(_flipToFrontSideStoryboard_Completed);
        }

        void _flipToBackSideStoryboard_Completed(object sender, EventArgs e)
        {
            if (FlipToBackSideCompleted != null)
                FlipToBackSideCompleted(this, e);
        }

        void _flipToFrontSideStoryboard_Completed(object sender, EventArgs e)
        {
            if (FlipToFrontSideCompleted != null)
                FlipToFrontSideCompleted(this, e);
        }

        public void SetFrontSideContent(FrameworkElement content)
        {
            double w = 0;
            double h = 0;

            // An element that has not been laid out reports ActualWidth 0, so the declared Width
            // is used instead: unmeasured with Width 200 gives 200, laid out at 180 gives 180.
            if (double.IsNaN(content.ActualWidth) || content.ActualWidth == 0)
                w = content.Width;
            else
                w = content.ActualWidth;

            if (double.IsNaN(content.ActualHeight) || content.ActualHeight == 0)
                h = content.Height;
            else
                h = content.ActualHeight;

            this.Height = h;
            this.Width = w;

            // Clearing first means repeated calls replace the face instead of stacking grids.
            _frontSideContentGrid.Children.Clear();

            // The source's margin and alignments are copied so the picture sits where the element
            // would.
            Grid frontSideGrid = new Grid() { Width = w, Height = h, Margin = content.Margin, HorizontalAlignment = content.HorizontalAlignment, VerticalAlignment = content.VerticalAlignment };

            ImageBrush bgBrush = new ImageBrush(Tools.GetBitmapSourceFromFrameworkElement(content));

            frontSideGrid.Background = bgBrush;

            _frontSideContentGrid.Children.Add(frontSideGrid);
        }


        public Grid FrontSideContentGrid
        {
            get { return _frontSideContentGrid; }
        }

        public void SetBackSideContent(FrameworkElement content)
        {
            // Unlike the front side there is no fallback to Width/Height, so an element not yet
            // laid out gives a 0 by 0 control.
            this.Height = content.ActualHeight;
            this.Width = content.ActualWidth;

            _backSideContentGrid.Children.Clear();

            Grid backSideGrid = new Grid() { Width = content.ActualWidth, Height = content.ActualHeight, Margin = content.Margin, HorizontalAlignment = content.HorizontalAlignment, VerticalAlignment = content.VerticalAlignment };

            ImageBrush bgBrush = new ImageBrush(Tools.GetBitmapSourceFromFrameworkElement(content));

            backSideGrid.Background = bgBrush;

            _backSideContentGrid.Children.Add(backSideGrid);
        }

        public void Rotate()
        {
            // Always sets the same value, so repeated calls do not add up.
            _frontSideRotatingControl.EulerAngles = new Thickness(30, 0, 0, 0);
        }

        public void ActiveViewIn3D()
        {
            _frontSideRotatingControl.ViewIn3D = true;
        }

        public void FlipToBackSide()
        {
            // BeginStoryboard runs it with this control as the containing element.
            if (_flipToBackSideStoryboard != null)
                this.BeginStoryboard(_flipToBackSideStoryboard);
        }

        public void FlipToFrontSide()
        {
            if (_flipToFrontSideStoryboard != null)
                this.BeginStoryboard(_flipToFrontSideStoryboard);
        }
    }
}
