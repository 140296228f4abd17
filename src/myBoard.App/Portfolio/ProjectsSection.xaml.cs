using System;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;

namespace myBoard.App.Portfolio
{
    /// <summary>
    /// Logique d'interaction pour ProjectsSection.xaml
    /// </summary>
    public partial class ProjectsSection : System.Windows.Controls.UserControl, ISection
    {
        /// <summary>
        /// Explicit accessors over a private delegate let the class null-check and invoke it
        /// directly.
        /// </summary>
        private event EventHandler _sectionOut;
        public event EventHandler SectionOut
        {
            add { _sectionOut += value; }
            remove { _sectionOut -= value; }
        }

        private Storyboard _getInStoryboard;

        public ProjectsSection()
        {
            InitializeComponent();
            // The XAML must define a Storyboard keyed "GetIn", because FindResource throws when
            // the key is absent. The as cast gives null only if the resource is not a Storyboard.
            _getInStoryboard = this.FindResource("GetIn") as Storyboard;
            _getInStoryboard.Completed += new EventHandler(_getInStoryboard_Completed);
        }

        /// <summary>
        /// SectionOut is raised only when the GetIn storyboard finishes, passing the storyboard's
        /// event args. Nothing happens when no handler is attached.
        /// </summary>
        private void _getInStoryboard_Completed(object sender, EventArgs e)
        {
            if (_sectionOut !=null)
                _sectionOut(this, e);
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
