/*
 * Runs a full-screen WPF window that sits below the primary screen until activated, then slides
 * into view and shows "magnets" placed on a canvas. It is activated by global mouse and keyboard
 * hooks checked against the deserialized configuration, or by touching the configured screen
 * corner. Showing and hiding pair a window storyboard with a ScaleEffect animation on _root.
 * Magnets can be dragged, and they can be added by dropping an item from the local library
 * explorer, which plays a ripple shader. Each magnet gets a close button, tracked in a dictionary
 * keyed by magnet. A five-second timer saves magnet state, and a tray icon offers configuration
 * and exit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

using System.Windows.Interop;
using System.Diagnostics;

using System.Windows.Threading;
using System.Windows.Media.Animation;
using myBoard.Framework;
using myBoard.Tools;
using ShaderEffects;
using myBoard.Business;
using myBoard.App.Controls;
using myBoard.App;
using myBoard.App.Portfolio;
using ShaderEffectLibrary;




namespace myBoard.App
{
	/// <summary>
	/// Logique d'interaction pour Main.xaml
	/// </summary>
	public partial class Main : Window
	{
        
        # region Fields

        /// <summary>
        /// The one ScaleEffect reused across show and hide, so each animation starts from the
        /// factor the previous one left on it.
        /// </summary>
        private ScaleEffect _lastShader = null;
        
		private GlobalHookManager _hookMgr;
		/// <summary>
		/// Centre of the window, computed once in the constructor from the primary screen size.
		/// </summary>
		private Point _centerPoint;
        private Animator _magnetsIntroMotionEngine;
		/// <summary>
		/// Ticks every five seconds once Main_Loaded starts it, and calls SaveMagnetsState on each
		/// tick.
		/// </summary>
		private DispatcherTimer _saveStateTimer;

		/// <summary>
		/// Stays null until Main_Loaded gets a list from MagnetsManager, or until the first library
		/// drop creates one; several methods return early while it is null.
		/// </summary>
		private List<MagnetEx> _activeMagnets;
        /// <summary>
        /// Lets a drag move a magnet's close button along with it; SetMagnetsCloseButton adds the
        /// entries.
        /// </summary>
        private Dictionary<MagnetEx, CloseBt> _magnetsCloseButtonsDict = new Dictionary<MagnetEx, CloseBt>();

		/// <summary>
		/// Set when a magnet receives a left button press, and cleared on button release or when
		/// the board is shown again; while it is set, MouseMove moves this magnet.
		/// </summary>
		private MagnetEx _currentlyDraggedMagnet = null;
		private Configuration _currentConfiguration = null;
        private System.Windows.Forms.NotifyIcon _notifyIcon = new System.Windows.Forms.NotifyIcon();

		/// <summary>
		/// True between ShowMyBoard and HideMyBoard; the activation hooks read it to choose between
		/// showing and hiding.
		/// </summary>
		private bool _activated = false;

        private Portfolio.Portfolio _portfolio = null;
        
		
        #endregion

        /// <summary>
        /// Puts every active magnet that is not yet on the canvas back onto it, then animates the
        /// scale factor down to 1 over 300 ms. For example, after HideMagnets left the factor at 6,
        /// it animates from 6 to 1 with full deceleration. When the animation completes,
        /// ShowMagnetsCompleted removes the effect.
        /// </summary>
        public void ShowMagnets()
        {
            Console.WriteLine("ShowMagnets()");
            if (_activeMagnets == null) return;
            foreach (MagnetEx magnet in _activeMagnets)
            {
                if (!_magnetsContainer.Children.Contains(magnet.Magnet))
                    AddMagnet(magnet);
            }

            // When the board is shown before any hide has created the shader, the zoom starts at
            // factor 6, as it would after a hide.
            if (_lastShader == null)
            {
                _lastShader = new ShaderEffects.ScaleEffect();
                _lastShader.ScaleFactor = 6;
            }

			DoubleAnimation focusOutEffect = new DoubleAnimation(_lastShader.ScaleFactor, 1, TimeSpan.FromMilliseconds(300)) { DecelerationRatio = 1 };

            Console.WriteLine("Adding shader");
            // The shader is attached only if none is present; HideMagnets may already have left
            // _lastShader on _root.
            if (_root.Effect == null) _root.Effect = _lastShader;

            
            focusOutEffect.CurrentTimeInvalidated += new EventHandler(scaleTimeline_CurrentTimeInvalidated);
            focusOutEffect.Completed += new EventHandler(ShowMagnetsCompleted);
            _root.Effect.BeginAnimation(ScaleEffect.ScaleFactorProperty, focusOutEffect);
        }

		void scaleTimeline_CurrentTimeInvalidated(object sender, EventArgs e)
		{
			
		}

        /// <summary>
        /// The reverse of ShowMagnets: it animates the factor up to 6 over 300 ms with full
        /// acceleration. The effect is left attached afterwards, so the content stays zoomed until
        /// the next show. The optional callback runs when that animation completes.
        /// </summary>
        public void HideMagnets(EventHandler callback)
        {
            Console.WriteLine("HideMagnets()");
            // With no magnets there is no zoom-out, so the callback runs at once.
            if (_activeMagnets == null) { if (callback != null) callback(this, EventArgs.Empty); return; }

            // A shader created here has no factor set, so the animation starts from whatever value
            // the ScaleEffect has by default.
            if (_lastShader == null) _lastShader = new ShaderEffects.ScaleEffect();

			DoubleAnimation focusOut = new DoubleAnimation(_lastShader.ScaleFactor, 6, TimeSpan.FromMilliseconds(300)) { AccelerationRatio = 1 };

            Console.WriteLine("Adding shader");
            // Assigned every time, because ShowMagnetsCompleted sets _root.Effect to null once a
            // show finishes.
            _root.Effect = _lastShader;
            if (callback != null) focusOut.Completed += callback;
            _root.Effect.BeginAnimation(ScaleEffect.ScaleFactorProperty, focusOut);
        }

        public void HideMagnets()
        {
            HideMagnets(null);
        }

		/// <summary>
		/// Drops the shader once the zoom-out has settled at factor 1, so the resting board renders
		/// without an effect.
		/// </summary>
		void ShowMagnetsCompleted(object sender, EventArgs e)
		{
			Console.WriteLine("Removing shader");
			_root.Effect = null;
		}

        /// <summary>
        /// Raises the window above others and, with desktop composition, redoes the transparent
        /// glass background. It then moves the window to the top of the screen and plays the Intro
        /// storyboard.
        /// </summary>
        public void ShowMyBoard()
        {
			this.Topmost = true;
            if (Environment.OSVersion.Version.Major >= 6 && DwmApi.DwmIsCompositionEnabled())
            {
            	WindowInteropHelper helper = new WindowInteropHelper(this);
				Background = Brushes.Transparent;
				HwndSource.FromHwnd(helper.Handle).CompositionTarget.BackgroundColor = Colors.Transparent;
				DwmApi.DwmExtendFrameIntoClientArea(helper.Handle, new DwmApi.MARGINS(-1, -1, -1, -1));
            }
            
            // Clears any drag left over from before the board was hidden, so the next mouse move
            // cannot drag a stale magnet.
            _currentlyDraggedMagnet = null;
            Top = 0;
            Storyboard storyboard = this.FindResource("Intro") as Storyboard;
            if (storyboard != null)
                this.BeginStoryboard(storyboard);
            _activated = true;
        }

        public void HideMyBoard()
        {
            Storyboard storyboard = this.FindResource("Outro") as Storyboard;
            if (storyboard != null)
            {
                // The window moves off screen only when the outro ends, so the outro is seen. The
                // handler is attached once, however often the board is hidden.
                storyboard.Completed -= Outro_Completed;
                storyboard.Completed += Outro_Completed;
                this.BeginStoryboard(storyboard);
            }
            _activated = false;
            this.Topmost = false;
        }

        void Outro_Completed(object sender, EventArgs e)
        {
            // Parks the window just below the primary screen, the same place the constructor puts
            // it.
            Top = SystemParameters.PrimaryScreenHeight;
        }

        
    	#region Constructor

		/// <summary>
		/// When another process with the same name is running, the window closes without
		/// initializing anything else. Otherwise it is sized to the primary screen and placed just
		/// below it, so it is off screen until ShowMyBoard sets Top to 0.
		/// </summary>
		public Main()
		{
		    
            if (!IsFirstInstance())
            {
                Close();
            }
            else
            {
				InitializeComponent();

                // Per-pixel transparency is used only where desktop composition is not available;
                // with composition, OnSourceInitialized extends the glass frame instead.
                // AllowsTransparency has to be set before the window is shown, so it is set here.
                if (Environment.OSVersion.Version.Major < 6 || !DwmApi.DwmIsCompositionEnabled())
                {
                    AllowsTransparency = true;
                }
                
				_hookMgr = new GlobalHookManager();

				// Must come before CreateNotifyIcon, which reads _currentConfiguration to build
				// the balloon text.
				ReloadConfiguration();
				

				Width = SystemParameters.PrimaryScreenWidth;
				Height = SystemParameters.PrimaryScreenHeight;
                
                
                WindowStartupLocation = WindowStartupLocation.Manual;
                Top = SystemParameters.PrimaryScreenHeight;
				Left = 0;

				_centerPoint.X = Width / 2;
				_centerPoint.Y = Height / 2;

                CreateNotifyIcon();

				_saveStateTimer = new DispatcherTimer();
				_saveStateTimer.Interval = TimeSpan.FromSeconds(5);
				_saveStateTimer.Tick += new EventHandler(_saveStateTimer_Tick);

				Loaded += new RoutedEventHandler(Main_Loaded);
				MouseMove += new MouseEventHandler(Main_MouseMove);
				Closing += new System.ComponentModel.CancelEventHandler(Main_Closing);
				MouseLeftButtonUp += new MouseButtonEventHandler(Main_MouseLeftButtonUp);
				_localMagnetsExplorer._hideShowLibBut.Click += new RoutedEventHandler(HideShowLibBut_Click);
				_aboutBut.Click += new RoutedEventHandler(AboutBut_Click);

				
				// The global hooks feed mouse and keyboard events to the activation handlers even
				// while another application has focus.
				_hookMgr.OnMouseActivity += new System.Windows.Forms.MouseEventHandler(HookMgr_OnMouseActivity);
				_hookMgr.KeyUp += new System.Windows.Forms.KeyEventHandler(_hookMgr_KeyUp);
            }
		}

	    #endregion

		void _saveStateTimer_Tick(object sender, EventArgs e)
		{
			SaveMagnetsState();
		}

        
        /// <summary>
        /// Counts the processes that share this process's name: exactly one, this process itself,
        /// means it is the first instance. With two copies running the count is 2, so the second
        /// copy returns false.
        /// </summary>
        private bool IsFirstInstance()
        {
            if (Process.GetProcessesByName(Process.GetCurrentProcess().ProcessName).Length == 1) return true;
            else return false;
        }

		

		#region Events

		/// <summary>
		/// Closes the portfolio window and hides the tray icon so that neither outlives the main
		/// window.
		/// </summary>
		void Main_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (_portfolio != null) _portfolio.Close();
            HideNotifyIcon();
        }

        /// <summary>
        /// Calls Terminate on each active magnet, then hands the whole list to MagnetsManager to
        /// save. It runs on a timer tick, so any exception is logged rather than rethrown.
        /// </summary>
        private void SaveMagnetsState()
        {
            try
            {
                if (_activeMagnets != null)
                {
                    foreach (MagnetEx magnet in _activeMagnets)
                    {
                        ((IMagnet)magnet.Magnet).Terminate();
                    }
                }
                MagnetsManager.SaveMagnets(_activeMagnets);
            }
            catch (Exception ex)
            {
                ExceptionsManager.LogException("myBoard", ex, true);
            }
        }

        /// <summary>
        /// The window handle exists only from this point, so the glass setup is done here. MARGINS
        /// of -1 on every side extend the DWM frame over the whole client area.
        /// </summary>
        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);
            if (Environment.OSVersion.Version.Major >= 6 && DwmApi.DwmIsCompositionEnabled())
            {
                var helper = new WindowInteropHelper(this);
                Background = Brushes.Transparent;
                HwndSource.FromHwnd(helper.Handle).CompositionTarget.BackgroundColor = Colors.Transparent;
                DwmApi.DwmExtendFrameIntoClientArea(helper.Handle, new DwmApi.MARGINS(-1, -1, -1, -1));
            }
        }

        /// <summary>
        /// Loads the saved magnets and subscribes to each magnet's request to close the board. It
        /// then shows and immediately hides the magnets, which puts them on the canvas and leaves
        /// them zoomed out while the window stays off screen. Finally it starts the save timer and
        /// the tray icon.
        /// </summary>
        void Main_Loaded(object sender, RoutedEventArgs e)
        {
			_activeMagnets = MagnetsManager.LoadMagnets();
			if (_activeMagnets != null)
			{
				foreach (MagnetEx magnetEx in _activeMagnets)
					((IMagnet)magnetEx).CloseMyBoardRequested += new EventHandler(Main_CloseMyBoardRequested);
			}
			ShowMagnets();
			HideMagnets();

			_saveStateTimer.Start();

            ShowNotifyIcon();
        }


		void AboutBut_Click(object sender, RoutedEventArgs e)
		{
			// The portfolio opens only from the callback, after the zoom-out animation has
			// completed.
			HideMagnets(AboutBut_Click_Callback);
            HideMyBoard();
		}

		/// <summary>
		/// Creates the portfolio on first use and shows it. When the portfolio closes, the board
		/// and magnets come back into view.
		/// </summary>
		void AboutBut_Click_Callback(object sender, EventArgs e)
		{
			// The handlers are attached only to a new portfolio, so each runs once.
			if (_portfolio == null)
			{
				_portfolio = new Portfolio.Portfolio();

				_portfolio.PortfolioClosed += (sender1, e1) =>
				    {
				        ShowMyBoard();
				        ShowMagnets();
				    };
				_portfolio.CloseMyBoardRequested += (sender2, e2) =>
				    {
				        HideMyBoard();
				        // The window closes after this, so the next About makes a new one.
				        _portfolio = null;
				    };
			}
			_portfolio.ShowPortfolio();
		}

		void Main_CloseMyBoardRequested(object sender, EventArgs e)
		{
            HideMagnets();
            HideMyBoard();
		}

		/// <summary>
		/// Keeps the grab offset while dragging, so the magnet's top-left corner is the pointer
		/// position minus LastClickedPoint. For example, with the pointer at (300,200) and a grab
		/// point of (40,15), the magnet moves to (260,185) and its close button to (250,175).
		/// StartPosition is updated as well, so saved state follows the drag.
		/// </summary>
		void Main_MouseMove(object sender, MouseEventArgs e)
		{
			if (_currentlyDraggedMagnet != null)
			{
				Point point = Mouse.GetPosition(_magnetsContainer);
				Canvas.SetTop(_currentlyDraggedMagnet.Magnet, point.Y - _currentlyDraggedMagnet.LastClickedPoint.Y);
				Canvas.SetLeft(_currentlyDraggedMagnet.Magnet, point.X - _currentlyDraggedMagnet.LastClickedPoint.X);
                _currentlyDraggedMagnet.StartPosition = new Point(point.X - _currentlyDraggedMagnet.LastClickedPoint.X,
                                                                  point.Y - _currentlyDraggedMagnet.LastClickedPoint.Y);

                // The lookup expects a close button for the dragged magnet; AddMagnet always calls
                // SetMagnetsCloseButton, which creates one.
                Canvas.SetTop(_magnetsCloseButtonsDict[_currentlyDraggedMagnet], point.Y - _currentlyDraggedMagnet.LastClickedPoint.Y - 10);
                Canvas.SetLeft(_magnetsCloseButtonsDict[_currentlyDraggedMagnet], point.X - _currentlyDraggedMagnet.LastClickedPoint.X - 10);
			}
			
        	// Runs on every move, so a library item being dragged follows the pointer as well.
        	HandleMagnetsLibDragging();
		}
    
        /// <summary>
        /// A library item released above the bottom edge of the magnet container becomes a new
        /// magnet centred on the pointer, and the ripple effect plays. The drag state for both
        /// kinds of drag is cleared before this handler returns.
        /// </summary>
        void Main_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            bool wasDraggingMagnet = (_currentlyDraggedMagnet != null);
            _currentlyDraggedMagnet = null;
            bool wasDraggingLibItem = (_localMagnetsExplorer.CurrentlyDraggedItem != null);

            if (wasDraggingLibItem)
            {
				Debug.WriteLine("Was dragging");
                if (Mouse.GetPosition(_magnetsContainer).Y < _magnetsContainer.ActualHeight)
                {
                    _localMagnetsExplorer.CurrentlyDraggedItem.ResetDraggingFadingZone();
                    Point point = Mouse.GetPosition(_magnetsContainer);
                    AddMagnet(_localMagnetsExplorer.CurrentlyDraggedItem.Magnet.FullyQualifiedName, point);
                    DoWaterEffect();
                }
                else
                {
                    _localMagnetsExplorer.CurrentlyDraggedItem.ResetDraggingFadingZone();
                }
            }

            _localMagnetsExplorer.CurrentlyDraggedItem = null;
            
            // A plain click on empty space dismisses the board. Clicks on a close button or a
            // magnet are excluded, so that using them does not hide everything.
            if (!wasDraggingMagnet && !wasDraggingLibItem && !(e.Source is CloseBt) && !(e.Source is IMagnet)) {
                HideMagnets();
                HideMyBoard();
            }
        }
        #endregion
		
		#region Methods
		
        /// <summary>
        /// Converts the pointer into fractions of the window size to use as the ripple centre. For
        /// example, (960,540) in a 1920×1080 window becomes (0.5,0.5). The first stage raises phase
        /// to 5 and frequency to 10 over 500 ms, and amplitude to 0.02 over 200 ms. When the phase
        /// animation completes, the second stage starts.
        /// </summary>
        private void DoWaterEffect()
        {
            Point p = Mouse.GetPosition(this);
            p.X = p.X / this.Width;
            p.Y = p.Y / this.Height;
            RippleEffect rippleshader = new RippleEffect();
            rippleshader.Amplitude = 0;
            rippleshader.Frequency = 0;
            rippleshader.Phase = 0;
            rippleshader.Center = p;

            DoubleAnimation anim = new DoubleAnimation(rippleshader.Phase,
                                   5.0, new Duration(TimeSpan.FromMilliseconds(500)));
            DoubleAnimation amplAnim = new DoubleAnimation(rippleshader.Amplitude, 0.02,
                                                             new Duration(TimeSpan.FromMilliseconds(200)));
            DoubleAnimation freqAnim = new DoubleAnimation(rippleshader.Frequency, 10,
                                                             new Duration(TimeSpan.FromMilliseconds(500)));

            anim.Completed += new EventHandler(ripplePhaseTimeline1_Completed);

            this.Effect = rippleshader;

            this.Effect.BeginAnimation(RippleEffect.PhaseProperty, anim);
            this.Effect.BeginAnimation(RippleEffect.AmplitudeProperty, amplAnim);
            this.Effect.BeginAnimation(RippleEffect.FrequencyProperty, freqAnim);
        }

        /// <summary>
        /// Second stage: over one second the phase runs on to 15 while amplitude and frequency fade
        /// to 0. When the frequency animation completes, the effect is removed.
        /// </summary>
        void ripplePhaseTimeline1_Completed(object sender, EventArgs e)
        {
            // An earlier drop's ripple, ending meanwhile, may have removed the effect: then there
            // is nothing left to ripple.
            RippleEffect shader = this.Effect as RippleEffect;
            if (shader == null) return;

            DoubleAnimation anim = new DoubleAnimation(shader.Phase,
                                   15.0, new Duration(TimeSpan.FromMilliseconds(1000)));
            DoubleAnimation amplAnim = new DoubleAnimation(shader.Amplitude, 0,
                                                             new Duration(TimeSpan.FromMilliseconds(1000)));
            DoubleAnimation freqAnim = new DoubleAnimation(shader.Frequency, 0,
                                                             new Duration(TimeSpan.FromMilliseconds(1000)));

            freqAnim.Completed += new EventHandler(rippleFreqTimeline2_Completed);

            this.Effect = shader;
            this.Effect.BeginAnimation(RippleEffect.PhaseProperty, anim);
            this.Effect.BeginAnimation(RippleEffect.AmplitudeProperty, amplAnim);
            this.Effect.BeginAnimation(RippleEffect.FrequencyProperty, freqAnim);
        }

        void rippleFreqTimeline2_Completed(object sender, EventArgs e)
        {
            this.Effect = null;
        }
        
        /// <summary>
        /// Finds the MagnetEx whose Magnet is the pressed element, matched by reference. When no
        /// active magnet matches, _currentlyDraggedMagnet ends up null and no drag takes place.
        /// </summary>
        void Magnet_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            MagnetEx res = null;
        	foreach (MagnetEx magnetEx in this._activeMagnets)
        		if (magnetEx.Magnet == sender)
                {
                    res = magnetEx;
        			break;
                }
            _currentlyDraggedMagnet = res;
            
            if (_currentlyDraggedMagnet != null)
                Debug.WriteLine("_currentlyDraggedMagnet defined");
            else
                Debug.WriteLine("_currentlyDraggedMagnet NOT defined");
        }
        
		/// <summary>
		/// A configured mouse button toggles the board, but only when the activation type is Mouse
		/// and the button setting is not "None".
		/// </summary>
		void HookMgr_OnMouseActivity(object sender, System.Windows.Forms.MouseEventArgs e)
		{
		  
            string mouseButton = myBoardKeys.GetMouseButton(e.Button);
			string mouseActivationType = Enum.GetName(typeof(myBoardActivationType), myBoardActivationType.Mouse);
            if (_currentConfiguration.MouseActivationButton != "None"
				&& mouseButton == _currentConfiguration.MouseActivationButton
				&& _currentConfiguration.MyBoardActivationType == mouseActivationType)
			{
                if (_activated)
                {
                    HideMyBoard();
                    HideMagnets();
                }
                else
                {
                    ShowMyBoard();
                    ShowMagnets();
                }
			}
            
            // A corner is hit when the pointer is within 2 pixels of it on the primary screen. For
            // example, on a 1920×1080 screen, (1919,0) satisfies X > 1918 and Y < 2 and counts as
            // TopRight.
            DesktopCorners currentCorner = DesktopCorners.None;
            
            if (e.X < 2 && e.Y < 2)
                currentCorner = DesktopCorners.TopLeft;
            
            if (e.X > SystemParameters.PrimaryScreenWidth - 2 && e.Y > SystemParameters.PrimaryScreenHeight - 2)
                currentCorner = DesktopCorners.BottomRight;
            
            if (e.X > SystemParameters.PrimaryScreenWidth - 2 && e.Y < 2)
                currentCorner = DesktopCorners.TopRight;

            if (e.X < 2 && e.Y > SystemParameters.PrimaryScreenHeight - 2)
                currentCorner = DesktopCorners.BottomLeft;
            
            // Corner activation only shows the board, never hides it. It is rate-limited through
            // _lastActivation so that repeated hook events within 500 ms trigger it only once.
            if (currentCorner != DesktopCorners.None && currentCorner == _currentConfiguration.ActivationCorner)
                if (DateTime.Now - _lastActivation > new TimeSpan(0, 0, 0, 0, 500))
                {
                    _lastActivation = DateTime.Now;
                    ShowMyBoard();
                    ShowMagnets();
                }
		}
		
		/// <summary>
		/// Toggles the board when the released key matches the configured key and the activation
		/// type is Keyboard.
		/// </summary>
		void _hookMgr_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			string key = myBoardKeys.GetKeyboardKey(e.KeyCode);
			string keyboardActivationType = Enum.GetName(typeof(myBoardActivationType), myBoardActivationType.Keyboard);

		    if (key == _currentConfiguration.KeyboardActivationKey && _currentConfiguration.MyBoardActivationType == keyboardActivationType)
		    {
                if (_activated)
                {
                    HideMyBoard();
                    HideMagnets();
                }
                else
                {
                    ShowMyBoard();
                    ShowMagnets();
                }
		    }
		}

        /// <summary>
        /// Starting at the construction time means corner activation is ignored for the first 500
        /// ms.
        /// </summary>
        private DateTime _lastActivation = DateTime.Now;
        
		/// <summary>
		/// When deserialization throws, the error is logged and the previous configuration is kept.
		/// </summary>
		private void ReloadConfiguration()
		{
			try
			{
				ConfigurationSerializer serializer = new ConfigurationSerializer();
				_currentConfiguration = serializer.DeSerialize();
			}
			catch (Exception ex)
			{
				ExceptionsManager.LogException("myBoard", ex, true);
			}
		}

        /// <summary>
        /// A zero top margin on the magnet container is read as the library being retracted, so the
        /// click extends it; any other margin retracts it.
        /// </summary>
        void HideShowLibBut_Click(object sender, RoutedEventArgs e)
        {
            if (_magnetsContainer.Margin.Top == 0)
            {
                Storyboard storyboard = this.FindResource("ShowLocalMagnetsLibrary") as Storyboard;
                if (storyboard != null)
                    this.BeginStoryboard(storyboard);
                _localMagnetsExplorer.ExtendLibrary();
            }
            else
            {
                Storyboard storyboard = this.FindResource("HideLocalMagnetsLibrary") as Storyboard;
                if (storyboard != null)
                    this.BeginStoryboard(storyboard);
                _localMagnetsExplorer.RetractLibrary();
            }
        }

	    #region Magnets Close Buttons

		/// <summary>
		/// Creates a close button only for magnets that have none, so calling this after every add
		/// leaves existing buttons untouched. Each button sits 10 pixels up and left of its
		/// magnet's start position. Clicking it removes the magnet from the canvas and the active
		/// list, and removes the button itself from the top layer.
		/// </summary>
		public void SetMagnetsCloseButton()
		{
			foreach (MagnetEx magnet in _activeMagnets)
			{
				if (!_magnetsCloseButtonsDict.ContainsKey(magnet))
				{
					CloseBt closeBt = new CloseBt();
					closeBt.Click += (sender, args) =>
					    {
					        // LinkedMagnet is read when the click happens, so assigning it after
					        // the handler is attached still works.
					        _magnetsContainer.Children.Remove(closeBt.LinkedMagnet.Magnet);
					        _activeMagnets.Remove(closeBt.LinkedMagnet);
					        _topLayer.Children.Remove(closeBt);
					    };
                    Canvas.SetTop(closeBt, magnet.StartPosition.Y - 10);
                    Canvas.SetLeft(closeBt, magnet.StartPosition.X - 10);
                    closeBt.LinkedMagnet = magnet;

                    _magnetsCloseButtonsDict[magnet] = closeBt;
					_topLayer.Children.Add(closeBt);
				}
			}
		}

	    #endregion


		/// <summary>
		/// Builds the tray menu. Configuration shows a modal dialog and then reloads the settings,
		/// so the hooks use the new activation settings at once. Exit closes the window, which runs
		/// Main_Closing. The balloon text names the mouse button or the key, depending on the
		/// configured activation type.
		/// </summary>
		private void CreateNotifyIcon()
        {
            System.Windows.Forms.ContextMenuStrip contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip();
            System.Windows.Forms.ToolStripMenuItem closeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            System.Windows.Forms.ToolStripMenuItem configurationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();

            contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            configurationToolStripMenuItem,
            closeToolStripMenuItem});
            contextMenuStrip1.Location = new System.Drawing.Point(0, 0);
            contextMenuStrip1.Size = new System.Drawing.Size(147, 24);
            contextMenuStrip1.TabIndex = 0;
            
            configurationToolStripMenuItem.Size = new System.Drawing.Size(56, 20);
            configurationToolStripMenuItem.Text = "Configuration";
            configurationToolStripMenuItem.Click += (sender, args) =>
            {
                ConfigurationForm cf = new ConfigurationForm();
                cf.ShowDialog();
                ReloadConfiguration();
            };


            closeToolStripMenuItem.Size = new System.Drawing.Size(56, 20);
            closeToolStripMenuItem.Text = "Exit";
            closeToolStripMenuItem.Image = ResourcesAccess.GetImageFromResource("myBoard.App.close.png");
            closeToolStripMenuItem.Click += (sender, args) =>
            {
                Close();
            };

            _notifyIcon.BalloonTipTitle = "myBoard Pre-Alpha 0.7";
            if (_currentConfiguration.MyBoardActivationType == Enum.GetName(typeof(myBoardActivationType), myBoardActivationType.Mouse))
            {
                _notifyIcon.BalloonTipText = string.Format("myBoard is now launched.\nPress the {0} mouse button to activate it.", _currentConfiguration.MouseActivationButton.ToLower());
            }
            else
            {
                _notifyIcon.BalloonTipText = string.Format("myBoard is now launched.\nPress {0} to activate it.", _currentConfiguration.KeyboardActivationKey);
            }

            _notifyIcon.BalloonTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            _notifyIcon.Icon = ResourcesAccess.GetIconFromResource("myBoard.App.myBoard.ico");
            _notifyIcon.ContextMenuStrip = contextMenuStrip1;

        }

        void ShowNotifyIcon()
        {
            _notifyIcon.Visible = true;
            // The balloon is shown with a 5000 ms timeout.
            _notifyIcon.ShowBalloonTip(5000);
        }

        void HideNotifyIcon()
        {
            _notifyIcon.Visible = false;
        }

		/// <summary>
		/// Places a magnet restored from saved state at its saved position. A magnet that
		/// implements IRequiresStorage first receives a Storage built from its MagnetID.
		/// </summary>
		private void AddMagnet(MagnetEx magnet)
		{
			if (magnet.Magnet is IRequiresStorage)
			{
				Storage storage = new Storage(magnet.MagnetID);
			    ((IRequiresStorage) magnet.Magnet).GetStorage(storage);
			}
			Canvas.SetLeft(magnet.Magnet, magnet.StartPosition.X);
			Canvas.SetTop(magnet.Magnet, magnet.StartPosition.Y);
			_magnetsContainer.Children.Add(magnet.Magnet);
			magnet.Magnet.MouseLeftButtonDown += Magnet_MouseLeftButtonDown;
			
			SetMagnetsCloseButton();
		}

		/// <summary>
		/// Instantiates a magnet from its fully qualified name and centres it on the drop point,
		/// rounded to whole pixels. For example, a 200×100 magnet dropped at (400,300) starts at
		/// (300,250). It also subscribes to the magnet's request to close the board, as Main_Loaded
		/// does for loaded magnets.
		/// </summary>
		private void AddMagnet(string magnetPath, Point location)
		{
            MagnetEx newMagnet = MagnetsManager.CreateMagnetInstance(magnetPath);
			if (newMagnet.Magnet is IRequiresStorage)
			{
				Storage storage = new Storage(newMagnet.MagnetID);
				((IRequiresStorage)newMagnet.Magnet).GetStorage(storage);
			}

			double mw = newMagnet.Magnet.Width;
			double mh = newMagnet.Magnet.Height;
            newMagnet.StartPosition = new Point(Convert.ToInt32(location.X - mw / 2),  Convert.ToInt32(location.Y - mh / 2));
			Canvas.SetTop(newMagnet.Magnet, newMagnet.StartPosition.Y);
			Canvas.SetLeft(newMagnet.Magnet, newMagnet.StartPosition.X);
			_magnetsContainer.Children.Add(newMagnet.Magnet);
			newMagnet.Magnet.MouseLeftButtonDown += Magnet_MouseLeftButtonDown;
			((IMagnet)newMagnet).CloseMyBoardRequested += new EventHandler(Main_CloseMyBoardRequested);
			
			// When nothing was loaded, the first drop creates the list.
			if (_activeMagnets == null) _activeMagnets = new List<MagnetEx>();
			_activeMagnets.Add(newMagnet);

			SetMagnetsCloseButton();
		}

		/// <summary>
		/// Moves the item's fading zone by the pointer's offset from the first click, starting from
		/// its reset position. The item shows as a logo while the pointer is below the magnet
		/// container and as a thumbnail above it, which matches the drop test in
		/// Main_MouseLeftButtonUp.
		/// </summary>
		private void HandleMagnetsLibDragging()
		{
		    LocalMagnetsExplorerItem draggedItem = _localMagnetsExplorer.CurrentlyDraggedItem;
		    if (draggedItem != null)
			{
				Point p = Mouse.GetPosition(_magnetsContainer);
			    Point position = Mouse.GetPosition(draggedItem);
			    Canvas.SetTop(draggedItem.DraggingFadingZone, draggedItem.DraggingFadingZoneResetPosition.Y + (position.Y - draggedItem.FirstClickCoordinates.Y));
			    Canvas.SetLeft(draggedItem.DraggingFadingZone, draggedItem.DraggingFadingZoneResetPosition.X + (position.X - draggedItem.FirstClickCoordinates.X));
				if (p.Y > _magnetsContainer.ActualHeight)
			    {
			        draggedItem.MorphToLogo();
			    }
			    else
			    {
			        draggedItem.MorphToThumb();
			    }
			}
		}

		#endregion

	}
}
