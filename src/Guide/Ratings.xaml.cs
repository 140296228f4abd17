/*
 * Draws a row of star controls for an integer rating out of a maximum, both exposed as dependency
 * properties. A change to either property runs a static callback that calls UpdateRating, which
 * rebuilds the container's children from scratch.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace Guide
{
    public partial class Ratings : UserControl
    {
        public static readonly DependencyProperty MaxRatingProperty = DependencyProperty.Register("MaxRating", typeof(int), typeof(Ratings), new PropertyMetadata(4, OnMaxRatingChanged));
        public static readonly DependencyProperty RatingProperty = DependencyProperty.Register("Rating", typeof(int), typeof(Ratings), new PropertyMetadata(0, OnRatingChanged));

        public int MaxRating
        {
            get
            {
                return Convert.ToInt32(GetValue(MaxRatingProperty));
            }
            set
            {
                SetValue(MaxRatingProperty, value);
            }
        }

        public int Rating
        {
            get
            {
                return Convert.ToInt32(GetValue(RatingProperty));
            }
            set
            {
                SetValue(RatingProperty, value);
            }
        }

        public Ratings()
        {
            InitializeComponent();
        }

        private static void OnMaxRatingChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            ((Ratings)sender).UpdateRating();
        }

        private static void OnRatingChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            ((Ratings)sender).UpdateRating();
        }

        public void UpdateRating()
        {
            // Redraws only when the rating fits within a nonzero maximum; otherwise the previous
            // stars stay as they were, e.g. Rating 5 with MaxRating 4 leaves the old row
            // untouched.
            if (MaxRating >= Rating && MaxRating != 0)
            {
                _starsContainer.Children.Clear();
                for (int i = 0; i < MaxRating; i++)
                {
                    RatingStar star = new RatingStar();
                    // Star i is lit when the rating reaches its 1-based position: Rating 2 out of
                    // 4 lights stars 0 and 1 and leaves stars 2 and 3 off.
                    if (Rating >= i + 1)
                        star.Active = true;
                    else
                        star.Active = false;
                    _starsContainer.Children.Add(star);
                }
            }
        }
    }
}
