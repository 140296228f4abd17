/*
 * Runs a window that switches between three content sections with an animated transition, and uses
 * a glass frame when desktop composition is on. Each section control is created on its first
 * navigation, added to the sections canvas and kept. Goto then replays a shared transition
 * storyboard that swaps visibility partway through and, on completion, highlights the link that
 * matches the active section. The constructor turns on transparency when composition is off or the
 * OS major version is below 6, and OnSourceInitialized does the glass setup in the opposite case,
 * so only one of the two paths applies. Closing minimizes the window, and ShowPortfolio brings it
 * back.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;
using myBoard.Tools;
using System.Windows.Interop;

namespace myBoard.App.Portfolio
{
    public partial class Portfolio : Window
    {

        ISection _currentSection;
        WelcomeSection _welcomeSection;
        Contact _contactSection;
        ProjectsSection _projectsSection;
        Storyboard _transitionStoryboard;
        /// <summary>
        /// _swapSections and _highlightLink hold the handlers attached by the latest Goto, so the
        /// next call can detach them before attaching new ones.
        /// </summary>
        EventHandler _swapSections;
        EventHandler _highlightLink;
        public event EventHandler PortfolioClosed;
        public event EventHandler CloseMyBoardRequested;

        public Portfolio()
        {
            InitializeComponent();

            // AllowsTransparency can only be changed before the window is shown, which is why it
            // is set here in the constructor.
            if (Environment.OSVersion.Version.Major < 6 || !DwmApi.DwmIsCompositionEnabled())
            {
                AllowsTransparency = true;
            }
            // FindResource throws if the key is missing, and the as cast gives null if the
            // resource is not a Storyboard.
            _transitionStoryboard = FindResource("TransitionEffect") as Storyboard;
            this.Loaded += new RoutedEventHandler(Portfolio_Loaded);
            _contactLink.Click += new RoutedEventHandler(_contactLink_Click);
            _homeLink.Click += new RoutedEventHandler(_homeLink_Click);
            _projectsLink.Click += new RoutedEventHandler(_projectsLink_Click);
            _closeBut.Click += new RoutedEventHandler(_closeBut_Click);
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
        }

        /// <summary>
        /// The window is only minimized, not closed, so ShowPortfolio can restore it. This happens
        /// only when PortfolioClosed has a subscriber; otherwise the click changes nothing.
        /// </summary>
        private void _closeBut_Click(object sender, RoutedEventArgs e)
        {
            if (PortfolioClosed != null)
            {
                PortfolioClosed(this, null);
                WindowState = WindowState.Minimized;
            }
        }
        /// <summary>
        /// A minimized window is restored to Normal. In any other state Show is called, which
        /// covers a window that was never shown or was hidden.
        /// </summary>
        public void ShowPortfolio()
        {
            if (WindowState == WindowState.Minimized)
                WindowState = WindowState.Normal;
            else
                Show();
        }

        private void _projectsLink_Click(object sender, RoutedEventArgs e)
        {
            // Each section is created on first use, added to _sectionsHost once and reused
            // afterwards, so later clicks only replay the transition.
            if (_projectsSection == null)
            {
                _projectsSection = new ProjectsSection();
                _sectionsHost.Children.Add(_projectsSection);
            }
            Goto(_projectsSection);
        }

        private void _homeLink_Click(object sender, RoutedEventArgs e)
        {
            if(_welcomeSection == null)
            {
                _welcomeSection = new WelcomeSection();
                _sectionsHost.Children.Add(_welcomeSection);
            }
            Goto(_welcomeSection);
        }

        private void _contactLink_Click(object sender, RoutedEventArgs e)
        {
            if (_contactSection == null)
            {
                _contactSection = new Contact();
                _sectionsHost.Children.Add(_contactSection);
                // CloseRequested is hooked only when the section is created, so the handler is
                // attached exactly once.
                _contactSection.CloseRequested += new EventHandler(_contactSection_CloseRequested);
            }
            Goto(_contactSection);
        }

        private void Portfolio_Loaded(object sender, RoutedEventArgs e)
        {
            // Loading reuses the home click path, so the window opens on the welcome section and
            // the home link is highlighted when the transition completes.
            _homeLink_Click(sender, e);
        }

        void _contactSection_CloseRequested(object sender, EventArgs e)
        {
            // Passes the contact section's request on to this window's listeners, then closes this
            // window.
            CloseMyBoardRequested(sender, e);
            Close();
        }

        protected override void OnSourceInitialized(EventArgs e)
        {
 	         base.OnSourceInitialized(e);
             // The window handle exists from this point on. With composition, the window is made
             // transparent at both the WPF and the HWND level, and margins of -1 extend the frame
             // over the whole client area.
             if (Environment.OSVersion.Version.Major >= 6 && DwmApi.DwmIsCompositionEnabled())
             {
                 WindowInteropHelper interopHelper = new WindowInteropHelper(this);
                 this.Background = Brushes.Transparent;
                 HwndSource.FromHwnd(interopHelper.Handle).CompositionTarget.BackgroundColor = Colors.Transparent;
                 DwmApi.DwmExtendFrameIntoClientArea(interopHelper.Handle, new DwmApi.MARGINS(-1, -1, -1, -1));
             }
        }

        /// <summary>
        /// Sections are swapped halfway through the transition, hidden by it. Once progress exceeds
        /// 0.5 (for example 0.6), every ISection child is collapsed and the target is shown. Later
        /// ticks set the same values again. The previous Goto's handlers are taken off first.
        /// </summary>
        void Goto(ISection section)
        {
            _transitionStoryboard.CurrentTimeInvalidated -= _swapSections;
            _transitionStoryboard.Completed -= _highlightLink;
            _swapSections = delegate(object o, EventArgs e)
            {
                // CurrentProgress is null when the clock is not active. A lifted comparison with
                // null is false, so a null value never passes the first test.
                double? timeValue = ((ClockGroup)o).CurrentProgress;
                if (timeValue > 0.5 && timeValue != null)
                {
                    foreach (UIElement child in _sectionsHost.Children)
                    {
                        if (child is ISection)
                            child.Visibility = Visibility.Collapsed;
                    }
                    ((UIElement)section).Visibility = Visibility.Visible;
                }

            };
            _transitionStoryboard.CurrentTimeInvalidated += _swapSections;
            _highlightLink = delegate(object o, EventArgs e)
            {
                // highlight
                Storyboard hlOn = _homeLink.Template.Resources["HighlightOn"] as Storyboard;
                Storyboard hlOff = _homeLink.Template.Resources["HighlightOff"] as Storyboard;
                // The matching link gets HighlightOn and the other two get HighlightOff; a section
                // of any other type changes no highlight.
                if (section is WelcomeSection)
                {
                    ((FrameworkElement)VisualTreeHelper.GetChild(_homeLink, 0)).BeginStoryboard(hlOn);
                    ((FrameworkElement)VisualTreeHelper.GetChild(_contactLink, 0)).BeginStoryboard(hlOff);
                    ((FrameworkElement)VisualTreeHelper.GetChild(_projectsLink, 0)).BeginStoryboard(hlOff);
                }
                else if (section is Contact)
                {
                    ((FrameworkElement)VisualTreeHelper.GetChild(_contactLink, 0)).BeginStoryboard(hlOn);
                    ((FrameworkElement)VisualTreeHelper.GetChild(_homeLink, 0)).BeginStoryboard(hlOff);
                    ((FrameworkElement)VisualTreeHelper.GetChild(_projectsLink, 0)).BeginStoryboard(hlOff);
                }
                else if (section is ProjectsSection)
                {
                    ((FrameworkElement)VisualTreeHelper.GetChild(_projectsLink, 0)).BeginStoryboard(hlOn);
                    ((FrameworkElement)VisualTreeHelper.GetChild(_homeLink, 0)).BeginStoryboard(hlOff);
                    ((FrameworkElement)VisualTreeHelper.GetChild(_contactLink, 0)).BeginStoryboard(hlOff);
                    
                }
            };
            // The handler is attached before the storyboard starts, so the completion of this run
            // is caught.
            _transitionStoryboard.Completed += _highlightLink;
            BeginStoryboard(_transitionStoryboard);
        }
    }
}
