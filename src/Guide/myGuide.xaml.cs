/*
 * Shows TV listings from an XMLTV guide as a two-sided myBoard magnet, with a back side for
 * choosing a grabber. The host passes storage to GetStorage, which loads settings.xml and calls
 * ActiveConfiguration to set up the guide singleton and the active grabber; Terminate writes the
 * same file back. Saving on the back side writes the grabber's channel configuration, flips to the
 * front and starts a refresh. The refresh animations, the loader and the completion handler are
 * kept in step through the _refreshing flag. Storyboards and data providers come from the
 * control's XAML resources, so the constructor must run before any handler.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using System.Windows.Media.Animation;
using myBoard.Framework;
using Guide.XMLTV;
using System.IO;
using System.Xml.Serialization;
using Guide.Config;
using System.Windows.Data;
using System.Windows.Input;
using System.IO.IsolatedStorage;

namespace Guide
{
    /// <summary>
    /// Interaction logic for myGuide.xaml
    /// </summary>
    public partial class myGuide : UserControl, IMagnet, IRequiresStorage
    {
        private Storyboard _showProgramDetailsSB;
        private Storyboard _hideProgramDetailsSB;
        private Storyboard _startRefreshSB;
        private Storyboard _endRefreshSB;
        private Storyboard _showRefreshBtSB;
        private Storyboard _retractRefreshBtSB;
        /// <summary>
        /// True from a refresh click until RefreshCompleted fires; read when the start storyboard
        /// ends to decide whether the loader is still needed.
        /// </summary>
        private bool _refreshing;

        private Config.Configuration _currentConfig;
        private Guide.XMLTV.Guide _guide;
        private System.Windows.Data.ObjectDataProvider _grabbersDataProvider;
        private System.Windows.Data.ObjectDataProvider _guideDataProvider;

        #region IMagnet Members

        public event System.EventHandler CloseMyBoardRequested;
        public event OnFlipRequested FlipRequested;

        public System.Windows.Controls.Panel GetBackSide()
        {
            return _backSide;
        }

        public System.Windows.Controls.Panel GetFlipZone()
        {
            return _flipZone;
        }

        public System.Windows.Controls.Panel GetFrontSide()
        {
            return _frontSide;
        }

        public System.Windows.Controls.UserControl GetLogo()
        {
            return new LogoUC();
        }

        public System.Windows.Controls.UserControl GetThumb()
        {
            return new ThumbUC();
        }

        public string MagnetName
        {
            get { return "myGuide"; }
        }

        public void Terminate()
        {
            // Writes to the same settings.xml path that GetStorage reads, so settings persist
            // between sessions; needs GetStorage to have set MagnetStorage first.
            Guide.Config.Serialization.Serialize(_currentConfig, System.IO.Path.Combine(Controller.SharedProperties.MagnetStorage.StorageDirectory.FullName, "settings.xml"));
        }

        #endregion

        #region IRequiresStorage Members

        public void GetStorage(Storage storage)
        {
            // Stored first because ActiveConfiguration, Terminate, saving and
            // ReloadActiveProgramXmlFile all build their paths from this storage directory.
            Controller.SharedProperties.MagnetStorage = storage;

            _currentConfig = Guide.Config.Serialization.DeSerialize(System.IO.Path.Combine(Controller.SharedProperties.MagnetStorage.StorageDirectory.FullName, "settings.xml"));
            
            // A null result means no stored settings were loaded: the error block is shown,
            // refresh is hidden, and a new default configuration is activated instead.
            if (_currentConfig == null)
            {
                _errorBlock.Visibility = Visibility.Visible;
                //hide refresh button until a country is selected
                _refreshBt.Visibility = Visibility.Collapsed;
                _currentConfig = new Guide.Config.Configuration();

                ActiveConfiguration(_currentConfig);
            }
            else
            {
                ActiveConfiguration(_currentConfig);
            }
        }

        #endregion
        #region constructor

        public myGuide()
        {
            // Required to initialize variables
            InitializeComponent();

            //load animations from resources
            _showProgramDetailsSB = this.Resources["ShowProgramDetails"] as Storyboard;
            _hideProgramDetailsSB = this.Resources["HideProgramDetails"] as Storyboard;
            _startRefreshSB = this.Resources["StartRefresh"] as Storyboard;
            _endRefreshSB = this.Resources["EndRefresh"] as Storyboard;
            _showRefreshBtSB = this.Resources["ShowRefreshBt"] as Storyboard;
            _retractRefreshBtSB = this.Resources["RetractRefreshBt"] as Storyboard;

            // The as casts give null for a missing key and nothing checks for it, so every
            // resource key used here must exist in the XAML. Setting ObjectInstance makes the XAML
            // bindings read from the shared Instances objects.
            _guideDataProvider = this.Resources["GuideDS"] as ObjectDataProvider;
            _guideDataProvider.ObjectInstance = Instances.Guide;

            _grabbersDataProvider = this.Resources["GrabbersDS"] as ObjectDataProvider;
            _grabbersDataProvider.ObjectInstance = Instances.Grabbers;

            _frontFlipButton.Click += new RoutedEventHandler(_frontFlipButton_Click);
            _saveBt.Click += new RoutedEventHandler(_saveBt_Click);
            _refreshBt.Click += new RoutedEventHandler(_refreshBt_Click);
            // The loader is deferred to this Completed handler so it appears only after the start
            // animation, and only if the refresh is still running.
            _startRefreshSB.Completed += new EventHandler(_startRefreshSB_Completed);
            _cancelBt.Click += new RoutedEventHandler(_cancelBt_Click);
        }
        #endregion

        #region event handlers

        // Back button was clicked, start hide storyboard
        void _backBt_Click(object sender, RoutedEventArgs e)
        {
            this.BeginStoryboard(_hideProgramDetailsSB);
        }

        void _cancelBt_Click(object sender, RoutedEventArgs e)
        {
            //exit to the welcome screen without saving anything
            if (FlipRequested != null)
            {
                FlipRequested(MagnetSides.Front);
            }
        }

        void _frontFlipButton_Click(object sender, RoutedEventArgs e)
        {
            if (FlipRequested != null)
                FlipRequested(MagnetSides.Back);
        }

        /// <summary>
        /// Runs when the guide finishes refreshing. The program file path is assigned again, and
        /// _refreshing is cleared so a start-storyboard completion that arrives later will not
        /// reopen the loader.
        /// </summary>
        void _guide_RefreshCompleted(GrabbersEnum grabber)
        {
            ReloadActiveProgramXmlFile();

            _refreshing = false;
            _loader.CloseLoader();
            _channels.BeginStoryboard(_endRefreshSB);

            this.BeginStoryboard(_showRefreshBtSB);
            
        }

        void _refreshBt_Click(object sender, RoutedEventArgs e)
        {
            //disable error message block
            _errorBlock.Visibility = Visibility.Collapsed;
            _refreshing = true;
            this.BeginStoryboard(_retractRefreshBtSB);
            _channels.BeginStoryboard(_startRefreshSB);

            // SelectedGrabber must hold a GrabbersEnum member name, or Enum.Parse throws.
            _guide.Refresh((GrabbersEnum)Enum.Parse(typeof(GrabbersEnum), _currentConfig.SelectedGrabber));
        }

        void _saveBt_Click(object sender, RoutedEventArgs e)
        {
            if (_countriesList.SelectedItem == null)
                return;

            // The selected item's text becomes the stored grabber name, so it must match a
            // GrabbersEnum member for the Enum.Parse calls in refresh and ActiveConfiguration.
            _currentConfig.SelectedGrabber = _countriesList.SelectedItem.ToString();
           
            String settingsPath = System.IO.Path.Combine(Controller.SharedProperties.MagnetStorage.StorageDirectory.FullName, ".xmltv");
            if (!Directory.Exists(settingsPath))
            {
                Directory.CreateDirectory(settingsPath);
            }
            String fileName = _currentConfig.SelectedGrabber + ".conf";
            // FileMode.Create replaces any earlier file for the same grabber, so each grabber
            // keeps one file, .xmltv/<grabber>.conf, under the storage directory.
            using (FileStream fileStream = new FileStream(System.IO.Path.Combine(settingsPath, fileName), FileMode.Create))
            {
                Byte[] encodedConfig = new UTF8Encoding().GetBytes(Instances.Grabbers.ActiveGrabber.GetUserChannelsConfiguration());
                fileStream.Write(encodedConfig, 0, encodedConfig.Length);
                fileStream.Close();
            }

            if (FlipRequested != null)
            {
                FlipRequested(MagnetSides.Front);
            }
            // GetStorage hid the refresh button until a country was chosen.
            _refreshBt.Visibility = Visibility.Visible;
            // Starts a refresh at once with the newly saved grabber; the click handler does not
            // read its event arguments, so null is passed.
            _refreshBt_Click(this, null);
        }

        //start refresh storyboard completed, show the loader unless the refresh has already ended
        private void _startRefreshSB_Completed(object sender, EventArgs e)
        {
            // If the refresh already completed before the animation ended, _refreshing is false
            // here and no loader is shown.
            if (_refreshing) _loader.ShowLoader();
        }

        private void ActiveConfiguration(Config.Configuration configuration)
        {
            // The guide comes from SingletonFactory and gets the storage directory as its working
            // path before its RefreshCompleted event is handled here.
            _guide = SingletonFactory.GetInstance<Guide.XMLTV.Guide>();
            _guide.WorkingPath = Controller.SharedProperties.MagnetStorage.StorageDirectory.FullName;
            _guide.RefreshCompleted += new Guide.XMLTV.Guide.OnRefreshCompleted(_guide_RefreshCompleted);

            // The stored grabber name is parsed into GrabbersEnum to pick the active grabber,
            // whose channel configuration the save button writes out later.
            Instances.Grabbers.ActiveGrabber = Instances.Grabbers[(GrabbersEnum)Enum.Parse(typeof(GrabbersEnum), configuration.SelectedGrabber)];
            ReloadActiveProgramXmlFile();    
        }
        #endregion

        #region logic methods

        private void ReloadActiveProgramXmlFile()
        {
            // The listing file sits beside settings.xml and is named after the grabber: a
            // SelectedGrabber of G gives <storage>/G.xml.
            Instances.Guide.ProgramXmlFile = System.IO.Path.Combine(Controller.SharedProperties.MagnetStorage.StorageDirectory.FullName, _currentConfig.SelectedGrabber + ".xml");          
        }

        #endregion

        private void Grid_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // The clicked row's data item becomes the details panel's context before the show
            // storyboard runs; _backBt_Click plays the hide storyboard to go back.
            _programDetails.DataContext = ((Grid)sender).DataContext;
            this.BeginStoryboard(_showProgramDetailsSB);
        }
        
    }
}
