using System;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows;
using myBoard.App.Properties;
using System.Diagnostics;
using System.Windows.Input;

namespace myBoard.App.Portfolio
{
    /// <summary>
    /// Logique d'interaction pour Contact.xaml
    /// </summary>
    public partial class Contact : System.Windows.Controls.UserControl, ISection
    {
        private event EventHandler _sectionOut;
        public event EventHandler SectionOut
        {
            add { _sectionOut += value; }
            remove { _sectionOut -= value; }
        }

        private Storyboard _getInStoryboard;

        public Contact()
        {
            InitializeComponent();

            _linkedInLink.Source = ResourcesAccess.GetBitmapImageFromResource("myBoard.App.Portfolio.Images.linkedin.jpg");
            // Only the image reacts to clicks.
            _linkedInLink.MouseLeftButtonUp+=new MouseButtonEventHandler(_linkedInLink_MouseLeftButtonUp);
        }

        private void _linkedInLink_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Process.Start hands the URL to the shell, which opens the default browser. If no
            // handler is registered it throws Win32Exception, and CloseRequested is then not
            // raised.
            Process p =Process.Start(new System.Diagnostics.ProcessStartInfo("http://www.linkedin.com/in/example-profile"));
            // The shell may hand the URL to a running browser and give no process.
            if (p != null) p.Dispose();
            // After the link opens, the host is asked to close this section, receiving the mouse
            // event args.
            if (_closeRequested != null)
                _closeRequested(this, e);
        }

        public void GetIn()
        {
        }

        public void GetOut()
        {
        }

        #region ISection Members

        private event EventHandler _closeRequested;
        /// <summary>
        /// Occurs when the user request to close the section (e.g. the user click on the Return button).
        /// </summary>
        public event EventHandler CloseRequested
        {
            add { _closeRequested += value; }
            remove { _closeRequested -= value; }
        }
        #endregion
    }
}
