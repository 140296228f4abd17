/*
 * Shows a randomly chosen picture inside an optional border image, with a settings side behind it
 * that the host flips to. The Done button commits the settings, rebuilds the photo list, reloads
 * the picture when a path changed and raises FlipRequested. GetStorage must run before Terminate
 * can save: it keeps the Storage and restores paths, size and picture from settings.xml, and
 * Terminate writes them back there.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using myBoard.Framework;
using System.IO;
using System.Windows.Media.Imaging;
using System.Windows.Media.Effects;
using Forms = System.Windows.Forms;
using Microsoft.Win32;
using System.Reflection;

namespace MyBoardFramePicture
{
    /// <summary>
    /// Interaction logic for UserControl1.xaml
    /// </summary>
    public partial class UserControl1 : UserControl, IMagnet, IRequiresStorage
    {
        /// <summary>
        /// GetStorage replaces this with the deserialized instance, and text box edits reach it
        /// only when Done is clicked.
        /// </summary>
        private MySettings _settings = new MySettings();
        private Storage _storage;
        /// <summary>
        /// Seeded from the clock ticks cast to int, and used only to pick the photo index.
        /// </summary>
        private Random rnd = new Random((int)DateTime.Now.Ticks);
        /// <summary>
        /// Full paths of the candidate pictures, rebuilt by LoadImageList and never left null.
        /// </summary>
        private List<string> photos = new List<string>();
        private string photo = "";
        /// <summary>
        /// Offset from the grab point to the bottom-right corner, kept during a drag so the corner
        /// does not jump: with Width 200, a press at X 190 gives 10, and moving to X 250 then sets
        /// Width 260.
        /// </summary>
        private double cxResize = 0.0;
        private double cyResize = 0.0;
        /// <summary>
        /// Paths saved when flipping to the settings side, which Done compares against to decide
        /// whether to reload the picture.
        /// </summary>
        private string oldpath = "";
        private string oldborder = "";

        public event EventHandler CloseMyBoardRequested;
        public event OnFlipRequested FlipRequested;

        public UserControl1()
        {
            InitializeComponent();
            this._doneButton.Click += new RoutedEventHandler(_doneButton_Click);
            this._refreshButton.MouseDown += new MouseButtonEventHandler(_refreshButton_MouseDown);
            this._flipButton.MouseDown += new MouseButtonEventHandler(_flipButton_MouseDown);
            this._browseButtonFile.Click += new RoutedEventHandler(_browseButtonFile_Click);
            this._browseButtonDir.Click += new RoutedEventHandler(_browseButtonDir_Click);
            this._resizeGrip.MouseLeftButtonDown += new MouseButtonEventHandler(_resizeGrip_MouseLeftButtonDown);
            this._resizeGrip.MouseLeftButtonUp += new MouseButtonEventHandler(_resizeGrip_MouseLeftButtonUp);
            this._resizeGrip.MouseMove += new MouseEventHandler(_resizeGrip_MouseMove);
            this._browseButtonBorderFile.Click += new RoutedEventHandler(_browseButtonBorderFile_Click);
        }

        private void _resizeGrip_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Point p = Mouse.GetPosition(this);
            cxResize = this.Width - p.X;
            cyResize = this.Height - p.Y;
            // Capturing keeps MouseMove events arriving while the pointer is outside the grip, and
            // Handled stops the press from bubbling to ancestors.
            _resizeGrip.CaptureMouse();
            e.Handled = true;
        }

        private void _resizeGrip_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            _resizeGrip.ReleaseMouseCapture();
        }

        private void _resizeGrip_MouseMove(object sender, MouseEventArgs e)
        {
            // Resizes only while the left button is down, and each dimension changes only if its
            // new value exceeds 10.
            if (Mouse.LeftButton == MouseButtonState.Pressed)
            {
                Point p = Mouse.GetPosition(this);
                if (p.X + cxResize > 10) this.Width = p.X + cxResize;
                if (p.Y + cyResize > 10) this.Height = p.Y + cyResize;
            }
        }

        void _refreshButton_MouseDown(object sender, MouseButtonEventArgs e)
        {
            LoadImageList();
            LoadImage();
        }

        void _flipButton_MouseDown(object sender, MouseButtonEventArgs e)
        {
            oldpath = _settings.Path;
            oldborder = _settings.PathBorder;
            if (FlipRequested != null)
                FlipRequested(MagnetSides.Front);
        }

        private void _browseButtonDir_Click(object sender, RoutedEventArgs e)
        {
            string s = _textPath.Text;
            // When the text names an existing file, the dialog starts in that file's folder, cut
            // at the last backslash.
            if (File.Exists(s)) s = s.Substring(0, s.LastIndexOf('\\'));

            Forms.FolderBrowserDialog d = new Forms.FolderBrowserDialog();
            d.Description = "Pictures directory";
            d.SelectedPath = s;
            d.ShowNewFolderButton = true;
            Forms.DialogResult result = d.ShowDialog();

            // Only OK changes the text, and the path is not applied until Done.
            if (result == Forms.DialogResult.OK)
            {
                _textPath.Text = d.SelectedPath;
            }
        }

        private void _browseButtonFile_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog d = new OpenFileDialog();
            d.CheckPathExists = true;
            d.InitialDirectory = _textPath.Text;
            d.Multiselect = false;
            d.Title = "Picture file";
            bool? b = d.ShowDialog();
            if (b.GetValueOrDefault() == true)
            {
                _textPath.Text = d.FileName;
            }
        }

        private void _browseButtonBorderFile_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog d = new OpenFileDialog();
            d.CheckPathExists = true;
            d.InitialDirectory = _borderPath.Text;
            d.Multiselect = false;
            d.Title = "Border file";
            bool? b = d.ShowDialog();
            if (b.GetValueOrDefault() == true)
            {
                _borderPath.Text = d.FileName;
            }
        }

        /// <summary>
        /// Rebuilds photos from _settings.Path. An empty path gives an empty list, a folder gives
        /// its matching files, and anything else is taken as a single picture path without checking
        /// that it exists. Any exception leaves the list empty.
        /// </summary>
        private void LoadImageList()
        {
            if (_settings.Path.Length == 0)
            {
                photos = new List<string>();
                return;
            }
            try
            {
                FileInfo f = new FileInfo(_settings.Path);
                if ((f.Attributes & FileAttributes.Directory) == FileAttributes.Directory)
                {
                    photos = new List<string>();
                    // The pattern covers both .jpg and .jpeg; files come from the top folder only
                    // and are appended type by type in this order.
                    string[] l = Directory.GetFiles(_settings.Path, "*.jp*g");
                    photos.AddRange(l);
                    l = Directory.GetFiles(_settings.Path, "*.bmp");
                    photos.AddRange(l);
                    l = Directory.GetFiles(_settings.Path, "*.png");
                    photos.AddRange(l);
                    l = Directory.GetFiles(_settings.Path, "*.gif");
                    photos.AddRange(l);
                    l = Directory.GetFiles(_settings.Path, "*.ico");
                    photos.AddRange(l);
                }
                else
                {
                    photos = new List<string>();
                    photos.Add(_settings.Path);
                }
            }
            catch (Exception)
            {
                photos = new List<string>();
            }
        }

        /// <summary>
        /// Starts in the no-picture state, so the message stays visible unless a picture loads. The
        /// border is read from the text box rather than from _settings, so it reflects unsaved
        /// edits. An empty or invalid path throws in the Uri constructor, which hides the border.
        /// </summary>
        private void LoadImage()
        {
            _Message.Visibility = Visibility.Visible;
            image1.Visibility = Visibility.Hidden;
            //load frame border
            try
            {
                _frameBorder.Source = new BitmapImage(new Uri(_borderPath.Text));
                _frameBorder.Visibility = Visibility.Visible;
            }
            catch (Exception)
            {
                _frameBorder.Source = null;
                _frameBorder.Visibility = Visibility.Hidden;
            }
            //load picture image
            try
            {
                // With no photos, or if loading throws, the message stays visible and the image
                // stays hidden.
                if (photos.Count != 0)
                {
                    // Next(Count) returns 0 to Count-1, so the same picture can be picked again.
                    photo = photos[rnd.Next(photos.Count)];
                    image1.Source = new BitmapImage(new Uri(photo));
                    _Message.Visibility = Visibility.Hidden;
                    image1.Visibility = Visibility.Visible;
                }
            }
            catch (Exception)
            {
            }
        }

        private void _doneButton_Click(object sender, RoutedEventArgs e)
        {
            _settings.Path = _textPath.Text;
            _settings.PathBorder = _borderPath.Text;
            // The list is always rebuilt, but a new picture is drawn only when either path differs
            // from the snapshot taken at flip time.
            LoadImageList();
            if ((oldpath != _settings.Path) || (oldborder != _settings.PathBorder)) LoadImage();
            if (FlipRequested != null)
                FlipRequested(MagnetSides.Back);
        }

        /// <summary>
        /// Hands the host the panels defined in the XAML: the back side, the flip zone and the
        /// front side.
        /// </summary>
        public Panel GetBackSide()
        {
            return _back;
        }

        public System.Reflection.Assembly GetExecutingAssembly()
        {
            return System.Reflection.Assembly.GetExecutingAssembly();
        }

        public Panel GetFlipZone()
        {
            return this._flip;
        }

        public Panel GetFrontSide()
        {
            return this._front;
        }

        public string MagnetName
        {
            get { return "Picture frame"; }
        }

        public void Terminate()
        {
            // Nothing is saved until GetStorage has supplied a storage. The current size is copied
            // in here because resizing does not update _settings.
            if (_storage != null)
            {
                _settings.Width = this.Width;
                _settings.Height = this.Height;
                // Writes settings.xml in the storage folder, replacing any earlier file.
                MySerialization.Serialize(_settings, Path.Combine(_storage.StorageDirectory.FullName, "settings.xml"));
            }
        }

        public UserControl GetLogo()
        {
            return new myBoard.LogoUC();
        }

        public System.Windows.Controls.UserControl GetThumb()
        {
            return this;
        }

        void IRequiresStorage.GetStorage(Storage storage)
        {
            _storage = storage;

            string settingsPath = Path.Combine(_storage.StorageDirectory.FullName, "settings.xml");
            // Without a saved file, the path box is cleared and the control keeps its current size
            // and the default settings.
            if (File.Exists(settingsPath))
            {
                _settings = MySerialization.DeSerialize(settingsPath);
                _textPath.Text = _settings.Path;
                _borderPath.Text = _settings.PathBorder;
                this.Width = _settings.Width;
                this.Height = _settings.Height;
                LoadImageList();
                LoadImage();
            }
            else
            {
                _textPath.Text = "";
            }
        }
    }
}
