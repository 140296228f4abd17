/*
 * Shows the portfolio's introductory section. The constructor loads the markup, fills the
 * description text and, once the GetIn storyboard completes, raises SectionOut. The ISection
 * methods do nothing here; Portfolio switches sections only by changing their visibility.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;

namespace myBoard.App.Portfolio
{
    public partial class WelcomeSection : UserControl, ISection
    {
        Storyboard _getInStoryboard;
        public event EventHandler SectionOut;        
        public WelcomeSection()
        {
            InitializeComponent();
            // FindResource throws for a missing key, and the Completed handler is attached once
            // per instance.
            _getInStoryboard = FindResource("GetIn") as Storyboard;
            _getInStoryboard.Completed += new EventHandler(_getInStoryboard_Completed);

            // The text is set in code after InitializeComponent, so it replaces any text given in
            // the markup.
            _description.Text = "Technical Architect at Talverex Systems, I've been working exclusively" +
                " on Microsoft .NET Framework for almost 4 years now.\n\n" +
                "Microsoft, FENRAVO, WELRANIX, Contoso are companies I've worked with for server side softwares, middlewares, and more recently on the new generation of" +
                " front applications based on Windows Presentation Foundation (WPF).";
        }

        void _getInStoryboard_Completed(object sender, EventArgs e)
        {
            // SectionOut is raised only when it has subscribers, and the storyboard's event args
            // are passed through unchanged.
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
