/*
 * Sets up a settings window with the same transparency and glass handling as the portfolio window.
 * The constructor enables layered transparency when composition is off or the OS major version is
 * below 6, and OnSourceInitialized extends the frame in the other case. It also loads the
 * transition storyboard resource. Unlike the portfolio window, its close handler closes the window
 * outright.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using myBoard.Tools;
using System.Windows.Media.Effects;
using System.Windows.Interop;

namespace myBoard.App
{
    public partial class SettingsWindow : Window
    {
        Storyboard _transitionStoryboard;
        public event EventHandler CloseMyBoardRequested;

        public SettingsWindow()
        {
            InitializeComponent();
            // This must run before the window is shown, because AllowsTransparency cannot change
            // after that.
            if (Environment.OSVersion.Version.Major < 6 || !DwmApi.DwmIsCompositionEnabled())
            {
                AllowsTransparency = true;
            }
            _transitionStoryboard = FindResource("TransitionEffect") as Storyboard;
            this.Loaded += new RoutedEventHandler(Portfolio_Loaded);
        }

        /// <summary>
        /// A closed WPF window cannot be shown again, so a new instance is needed to reopen the
        /// settings.
        /// </summary>
        private void _closeBut_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void _projectsLink_Click(object sender, RoutedEventArgs e)
        {

        }

        private void _homeLink_Click(object sender, RoutedEventArgs e)
        {
           
        }

        private void _contactLink_Click(object sender, RoutedEventArgs e)
        {
           
        }

        private void Portfolio_Loaded(object sender, RoutedEventArgs e)
        {
        }

        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);
            // The handle is available only from here; margins of -1 extend the glass frame over
            // the whole client area.
            if (Environment.OSVersion.Version.Major >= 6 && DwmApi.DwmIsCompositionEnabled())
            {
                WindowInteropHelper interopHelper = new WindowInteropHelper(this);
                this.Background = Brushes.Transparent;
                HwndSource.FromHwnd(interopHelper.Handle).CompositionTarget.BackgroundColor = Colors.Transparent;
                DwmApi.DwmExtendFrameIntoClientArea(interopHelper.Handle, new DwmApi.MARGINS(-1, -1, -1, -1));
            }
        }
    }

}
