using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;

namespace myBoard.App.Portfolio
{
    public partial class ProjectsSection : UserControl, ISection
    {
        Storyboard _getInStoryboard;
        public event EventHandler SectionOut;
       
        public ProjectsSection()
        {
            InitializeComponent();
            // The XAML must define a Storyboard keyed "GetIn", because FindResource throws when
            // the key is absent.
            _getInStoryboard = FindResource("GetIn") as Storyboard;
            _getInStoryboard.Completed += new EventHandler(_getInStoryboard_Completed);

        }

        /// <summary>
        /// SectionOut is raised only when the GetIn storyboard completes.
        /// </summary>
        void _getInStoryboard_Completed(object sender, EventArgs e)
        {
            if (SectionOut != null)
            {
                SectionOut(this, e);
            }
        }

        #region ISection Members

        public void GetIn()
        {
            
        }

        public void GetOut()
        {
            
        }

        public event EventHandler CloseRequested;

        #endregion

        
    }
}
