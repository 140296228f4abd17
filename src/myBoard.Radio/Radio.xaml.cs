/*
 * Drives a plug-in radio player. A MediaElement built in code plays the station at
 * _currentStationIndex, while buttons step through the list, toggle play and stop, and edit the
 * list on the back side. GetStorage loads the saved list into _stations and fills _stationsList,
 * and Terminate later writes _stations back to Settings.xml in the same storage directory. Two
 * dispatcher timers refresh the clock labels each minute and the buffering percentage every 100
 * ms.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using myBoard.Framework;
using myBoard.Radio.BO;
using System.Windows.Threading;

namespace myBoard.Radio
{
    /// <summary>
    /// Interaction logic for Radio.xaml
    /// </summary>
    public partial class Radio : UserControl, IMagnet, IRequiresStorage
    {
        public event OnFlipRequested FlipRequested = null;
        public event EventHandler CloseMyBoardRequested = null;
        private Storage _storage;
        /// <summary>
        /// Created in code rather than in markup, and replaced by a fresh instance each time play
        /// starts from the stopped state.
        /// </summary>
        private MediaElement _mediaElement;
        private RadioStations _stations;
        /// <summary>
        /// Polls buffering progress. It is started by a BufferingStarted event, and after that each
        /// tick either shows a percentage or clears the label.
        /// </summary>
        private DispatcherTimer _bufferingCheckerTimer;
        /// <summary>
        /// Null until GetStorage loads it, and Terminate relies on it.
        /// </summary>
        private Settings _settings;
        private DispatcherTimer _dateTimeUpdater;

        public Radio()
        {
            InitializeComponent();
            _frontFlipButton.Click += new RoutedEventHandler(_frontFlipButton_Click);
            _saveBt.Click += new RoutedEventHandler(_saveBt_Click);
            _mediaElement = new MediaElement();
            // Manual behaviors let the Play, Stop and Close calls below control playback, instead
            // of the element starting or stopping on its own.
            _mediaElement.LoadedBehavior = MediaState.Manual;
            _mediaElement.UnloadedBehavior = MediaState.Manual;
            _mediaElement.BufferingStarted += new RoutedEventHandler(_mediaElement_BufferingStarted);
            _mediaElement.BufferingEnded += new RoutedEventHandler(_mediaElement_BufferingEnded);
            _stations = new RadioStations();
            _nextStationBt.Click += new RoutedEventHandler(_nextStationBt_Click);
            _previousStationBt.Click += new RoutedEventHandler(_previousStationBt_Click);
            _playPauseBt.Click += new RoutedEventHandler(_playPauseBt_Click);
            _bufferingCheckerTimer = new DispatcherTimer();
            _bufferingCheckerTimer.Interval = new TimeSpan(0, 0, 0, 0, 100);
            _bufferingCheckerTimer.Tick += bufferingCheckerTimer_Tick;
            _addStation.Click += new RoutedEventHandler(_addStation_Click);
            _deleteStations.Click += new RoutedEventHandler(_deleteStations_Click);
            _dateTimeUpdater = new DispatcherTimer();
            _dateTimeUpdater.Interval = new TimeSpan(0, 1, 0);
            _dateTimeUpdater.Tick += new EventHandler(_dateTimeUpdater_Tick);
            Loaded += new RoutedEventHandler(Radio_Loaded);
        }

        void Radio_Loaded(object sender, RoutedEventArgs e)
        {
            _dateTimeUpdater.Start();
            // Called once by hand so the labels fill at once rather than after the first minute
            // passes.
            _dateTimeUpdater_Tick(null, null);
            // Indexes the list directly, so GetStorage must already have filled _stations. With
            // the defaults this shows the first station's name.
            _stationName.Content = _stations[_currentStationIndex].Name;
        }

        void _dateTimeUpdater_Tick(object sender, EventArgs e)
        {
            
            _time.Content = DateTime.Now.ToShortTimeString();
            string dayOfWeek =  DateTime.Now.ToLongDateString();
            // Upper-cases only the first character and keeps the rest as is, so a long date that
            // begins with a lowercase day name gets a capital first letter.
            dayOfWeek = dayOfWeek[0].ToString().ToUpper() + dayOfWeek.Substring(1, dayOfWeek.Length - 1);
            _day.Content = dayOfWeek;
        }

        void _deleteStations_Click(object sender, RoutedEventArgs e)
        {
            RadioStation selectedStation = _stationsList.SelectedItem as RadioStation;
            if (selectedStation == null) return;
            // List items are copies made in GetStorage, so the matching entry in _stations is
            // found by stream URL, not by reference.
            string streamUrl = selectedStation.StreamUrl;
            for (int i = 0; i < _stations.Count; i++)
            {
                if (_stations[i].StreamUrl == streamUrl)
                {
                    _stations.RemoveAt(i);
                    // Only the first station with that URL is removed, and any other station with
                    // the same URL stays in _stations.
                    break;
                }
            }
            // The current station may have been the last one.
            if (_currentStationIndex >= _stations.Count) _currentStationIndex = 0;

            // The list box entry is removed by reference, since the selected item is the object
            // held there.
            _stationsList.Items.Remove(_stationsList.SelectedItem);
        }

        /// <summary>
        /// Name and URL are stored as typed. A URL that is not an absolute URI is not added, since
        /// playing the station parses it into a Uri.
        /// </summary>
        void _addStation_Click(object sender, RoutedEventArgs e)
        {
            Uri streamUri;
            if (!Uri.TryCreate(_newStationUrl.Text, UriKind.Absolute, out streamUri)) return;
            // Stored in _stations, the saved list, and shown in the list box. WebSite stays unset.
            RadioStation station = new RadioStation { Name = _newStationName.Text, StreamUrl = _newStationUrl.Text };
            _stations.Add(station);
            _stationsList.Items.Add(station);
        }

        void _saveBt_Click(object sender, RoutedEventArgs e)
        {
            // Only flips the magnet to its back side. Nothing is written to disk here, because
            // saving happens in Terminate.
            if (FlipRequested != null) FlipRequested(MagnetSides.Back);
        }

        void _frontFlipButton_Click(object sender, RoutedEventArgs e)
        {
            if (FlipRequested != null) FlipRequested(MagnetSides.Front);
        }

        void bufferingCheckerTimer_Tick(object sender, EventArgs e)
        {
            // Example: a BufferingProgress of 0.456 becomes 45.6, which Convert.ToInt16 rounds to
            // 46, shown as "Buffering 46 %".
            if (_mediaElement.IsBuffering) _bufferingLabel.Content = string.Format("Buffering {0} %", Convert.ToInt16(_mediaElement.BufferingProgress * 100));
            else _bufferingLabel.Content = string.Empty;
        }

        void _mediaElement_BufferingEnded(object sender, RoutedEventArgs e)
        {
            // Clears at once instead of waiting up to 100 ms for the next tick.
            _bufferingLabel.Content = string.Empty;
        }

        void _mediaElement_BufferingStarted(object sender, RoutedEventArgs e)
        {
            _bufferingCheckerTimer.Start();
        }

        void _previousStationBt_Click(object sender, RoutedEventArgs e)
        {
            // With every station deleted there is nothing to play.
            if (_stations.Count == 0) return;
            // Wraps around, so with three stations index 0 goes to 2.
            if (_currentStationIndex > 0) _currentStationIndex--;
            else _currentStationIndex = _stations.Count - 1;
            // Plays at once whatever the play state, so the play/pause button then stops it.
            _mediaElement.Source = new Uri(_stations[_currentStationIndex].StreamUrl);
            _mediaElement.Play();
            // Marks the player as playing so the next play/pause press stops this stream.
            _playing = true;
            _stationName.Content = _stations[_currentStationIndex].Name;
        }

        void _nextStationBt_Click(object sender, RoutedEventArgs e)
        {
            if (_stations.Count == 0) return;
            // Wraps around, so with three stations index 2 goes back to 0.
            if (_currentStationIndex < _stations.Count - 1) _currentStationIndex++;
            else _currentStationIndex = 0;
            _mediaElement.Source = new Uri(_stations[_currentStationIndex].StreamUrl);
            _mediaElement.Play();
            _playing = true;
            _stationName.Content = _stations[_currentStationIndex].Name;
        }

        /// <summary>
        /// Tracks whether _mediaElement should be sounding. It is toggled by play/pause and set by
        /// station changes.
        /// </summary>
        bool _playing = false;
        /// <summary>
        /// Position in _stations of the station to play. It is kept in range by the wrap-around in
        /// the step buttons and by the reset after a delete.
        /// </summary>
        int _currentStationIndex = 0;
        private void _playPauseBt_Click(object sender, RoutedEventArgs e)
        {
            // Stop keeps the element. Play closes it and always builds a new MediaElement and
            // attaches the buffering handlers again instead of restarting the stopped one.
            if (_playing) _mediaElement.Stop();
            else
            {
                // Returns before the toggle below, so _playing stays false when there is nothing
                // to play.
                if (_stations.Count == 0) return;
                // Releases the old element's media before that element is dropped.
                _mediaElement.Close();
                _mediaElement = new MediaElement();
                _mediaElement.LoadedBehavior = MediaState.Manual;
                _mediaElement.UnloadedBehavior = MediaState.Manual;
                // Handlers are attached again because they belonged to the old instance. Without
                // them the buffering label would stay blank for the new stream.
                _mediaElement.BufferingStarted += new RoutedEventHandler(_mediaElement_BufferingStarted);
                _mediaElement.BufferingEnded += new RoutedEventHandler(_mediaElement_BufferingEnded);
                _mediaElement.Source = new Uri(_stations[_currentStationIndex].StreamUrl);
                _stationName.Content = _stations[_currentStationIndex].Name;
                _mediaElement.Play();
            }
            // Runs after both branches, flipping true to false on stop and false to true on play.
            _playing = !_playing;
        }

        public string MagnetName
        {
            get { return "Radio"; }
        }

        public UserControl GetLogo()
        {
            return new LogoUC();
        }

        public UserControl GetThumb()
        {
            return new ThumbUC();
        }

        public Panel GetFrontSide()
        {
            // These getters hand the host the panels it shows on each side of the magnet and as
            // its flip area.
            return _frontSide;
        }

        public Panel GetBackSide()
        {
            return _backSide;
        }

        public Panel GetFlipZone()
        {
            return _flipZone;
        }

        public void Terminate()
        {
            // Puts the live list, including stations added or deleted since loading, into the
            // settings object.
            _settings.UserRationStations = _stations;
            // Overwrites Settings.xml in the same storage directory that GetStorage read from.
            Serialization.Serialize(_settings,
                System.IO.Path.Combine(_storage.StorageDirectory.FullName, "Settings.xml"));
        }

        public void GetStorage(Storage storage)
        {
            _storage = storage;
            // Returns an empty Settings when no file exists yet, which leads to the defaults
            // below.
            _settings = Serialization.DeSerialize(System.IO.Path.Combine(_storage.StorageDirectory.FullName, "Settings.xml"));
            // Replaces the empty list made in the constructor. From here on, _stations and
            // _settings share this list.
            _stations = _settings.UserRationStations;
            // Also runs when a saved file holds no stations, for example after every station was
            // deleted and then saved.
            if (_stations.Count == 0)
            {
                RadioStation defaultStation1 = new RadioStation
                {
                    Name = "RTL",
                    StreamUrl = "http://streaming.radio.rtl.fr/rtl-1-44-96",
                    WebSite = "http://www.rtl.fr/"
                };

                RadioStation defaultStation2 = new RadioStation
                { 
                    Name = "Europe1", 
                    StreamUrl = "http://live.europe1.fr/V4/europe1/europe1.asx",
                    WebSite = "http://europe1.fr"
                };

                RadioStation defaultStation3 = new RadioStation 
                { 
                    Name = "Skyrock", 
                    StreamUrl = "http://player.skyrock.com/V4/skyrock/skyrock.asx",
                    WebSite = "http://www.skyrock.com/"
                };
                // This order sets the starting station, since _currentStationIndex begins at 0.
                _stations.Add(defaultStation1);
                _stations.Add(defaultStation2);
                _stations.Add(defaultStation3);
            }

            foreach (RadioStation radioStation in _stations)
            {
                // The list box gets copies holding only the name and URL, which is why deletion
                // matches on StreamUrl.
                RadioStation station = new RadioStation { Name = radioStation.Name, StreamUrl = radioStation.StreamUrl };
                _stationsList.Items.Add(station);
            }
        }
    }
}
