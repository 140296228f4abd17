#region Imports

using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Diagnostics;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using myBoard.Framework;
using myBoard.Tools;

#endregion

namespace myBoard.App.Controls
{
    /// <summary>
    /// La classe prenant en charge l'affichage des magnets
    /// </summary>
    public partial class LocalMagnetsExplorerItem : UserControl
    {
        #region Members

        // Le point de position contenant les coordonnées
        // du conteneur magnet si l'utilisateur se saisi du magnet en cours de lecture
        private Point _draggingFadingZoneResetPosition;
        // Contient les coordonnées de l'item dans le panel le contenant
        // Ceci en X et Y (usage horizontal ou vertical)
        private Point _itemCoordinates;
        // Contient le point X Y auquel l'utilisateur a fait un premier
        // clic sur l'item
        private Point _firstClickCoordinates;

        private MagnetEx _magnet;

        private MagnetExplorerStates _currentState;

        private Storyboard _morphToThumbSB;
        private Storyboard _morphToLogoSB;
        private Storyboard _toLogoSB;

        #endregion

        #region Propriétés

        public MagnetEx Magnet
        {
            get { return _magnet; }
            set { _magnet = value; }
        }

        public Point FirstClickCoordinates
        {
            get { return _firstClickCoordinates; }
        }

        public Point DraggingFadingZoneResetPosition
        {
            get { return _draggingFadingZoneResetPosition; }
        }

        #endregion

        #region Constructeur

        /// <summary>
        /// Constructeur par défaut
        /// </summary>
        public LocalMagnetsExplorerItem()
        {
            // Initialisation des composants
            InitializeComponent();

            this.MouseLeftButtonDown += new MouseButtonEventHandler(LocalMagnetsExplorerItem_MouseLeftButtonDown);
            this.Loaded += new RoutedEventHandler(LocalMagnetsExplorerItem_Loaded);

            // Initialisation des storyboards
            _morphToThumbSB = this.Resources["MorphToThumb"] as Storyboard;
            _morphToLogoSB = this.Resources["MorphToLogo"] as Storyboard;
            _toLogoSB = this.Resources["ToLogo"] as Storyboard;

            // Since the item starts as Logo, only MorphToThumb has an effect at first.
            _currentState = MagnetExplorerStates.Logo;
        }

        #endregion

        #region Evènements

        /// <summary>
        /// Evènement acquisition premier point utilisateur
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LocalMagnetsExplorerItem_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // This is relative to this control, and it is overwritten on every left button press.
            _firstClickCoordinates = Mouse.GetPosition(this);
        }

        /// <summary>
        /// Chargement des informations liées à l'item
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LocalMagnetsExplorerItem_Loaded(object sender, RoutedEventArgs e)
        {
            // Storyboards are built here rather than in the constructor because they need
            // ActualWidth/ActualHeight, which stay zero until the first layout pass.
            CreateStoryboards();

            // Calcul du centrage de la fading zone du dragging
            double draggingFadingZoneHalfWidth = DraggingFadingZone.ActualWidth / 2;
            double draggingFadingZoneHalfHeight = DraggingFadingZone.ActualHeight / 2;
            double parentMagnetHalfWidth = _logoZone.ActualWidth / 2;
            double parentMagnetHalfHeight = _logoZone.ActualHeight / 2;

            // The differentials centre the fading zone over the logo. For example, a 200 wide zone
            // over a 100 wide logo gives 100 - 50 = 50, so Left = -50.
            double leftDifferential = draggingFadingZoneHalfWidth - parentMagnetHalfWidth;
            double topDifferential = draggingFadingZoneHalfHeight - parentMagnetHalfHeight;

            Canvas.SetLeft(DraggingFadingZone, -leftDifferential);
            // Besides centring, the zone is raised 14 more units above the logo.
            Canvas.SetTop(DraggingFadingZone, -topDifferential - 14);
            // The same values are kept so that ResetDraggingFadingZone can put the zone back
            // exactly here.
            _draggingFadingZoneResetPosition = new Point(-leftDifferential, -topDifferential - 14);

            // Récupération des coordonnées de l'item
            int i = 0;
            // The parent must be a StackPanel, otherwise this cast throws.
            foreach (FrameworkElement fe in ((StackPanel)this.Parent).Children)
            {
                if (fe == this)
                {
                    // Calcul avec les margins gauche et droite (usage horizontal)
                    _itemCoordinates = new Point(i * (fe.Width + (fe.Margin.Left + fe.Margin.Right)), 0);
                }

                i++;
            }
        }

        #endregion

        #region Methodes

        /// <summary>
        /// Met à jour la position de la fading zone au cas où l'utilisateur ne
        /// l'a pas détectée pendant le dragging
        /// </summary>
        public void ResetDraggingFadingZone()
        {
            Debug.WriteLine("ResetDraggingFadingZone");

            Canvas.SetLeft(DraggingFadingZone, _draggingFadingZoneResetPosition.X);
            Canvas.SetTop(DraggingFadingZone, _draggingFadingZoneResetPosition.Y);

            _currentState = MagnetExplorerStates.Logo;
            this.BeginStoryboard(_toLogoSB);
        }

        /// <summary>
        /// Création des storyboards utilisés dans cette classe
        /// </summary>
        private void CreateStoryboards()
        {
            MorphToThumbStoryboardCreation();
        }

        /// <summary>
        /// Création du storyboard MorphToThumb
        /// </summary>
        private void MorphToThumbStoryboardCreation()
        {
            // Récupération des tailles pour les calculs
            double scaleX = _thumbMorphGrid.ActualWidth / _logoMorphGrid.ActualWidth;
            // For example, a 160 wide thumb over a 40 wide logo gives a scale of 4. A logo grid of
            // zero size gives an infinite or NaN scale.
            double scaleY = _thumbMorphGrid.ActualHeight / _logoMorphGrid.ActualHeight;

            // Only the first key frame of the timelines with these two names gets the computed
            // scale. All other timelines keep their XAML values.
            foreach (Timeline t in _morphToThumbSB.Children)
            {
                if (t.Name == "_logoMorphGridXScale")
                {
                    ((DoubleAnimationUsingKeyFrames)t).KeyFrames[0].Value = scaleX;
                }

                if (t.Name == "_logoMorphGridYScale")
                {
                    ((DoubleAnimationUsingKeyFrames)t).KeyFrames[0].Value = scaleY;
                }
            }
        }

        /// <summary>
        /// Morphing vers état thumb
        /// </summary>
        public void MorphToThumb()
        {
            // This guard makes repeated calls do nothing, so the storyboard only starts on a real
            // Logo to Thumb change.
            if (_currentState == MagnetExplorerStates.Logo)
            {
                _currentState = MagnetExplorerStates.Thumb;
                this.BeginStoryboard(_morphToThumbSB);
            }
        }

        /// <summary>
        /// Morphing vers état logo
        /// </summary>
        public void MorphToLogo()
        {
            if (_currentState == MagnetExplorerStates.Thumb)
            {
                _currentState = MagnetExplorerStates.Logo;
                this.BeginStoryboard(_morphToLogoSB);
            }
        }

        #endregion
    }
}
