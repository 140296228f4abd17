/*
 * Implements a sticky-note magnet for the board host. Its front side shows an editable text box,
 * and its back side lets the user pick a paper sample, a font and a size. The host supplies a
 * storage folder through GetStorage, which restores the note's text and saved styling, and
 * Terminate writes both back to text.txt and settings.xml in that folder. Flipping is left to the
 * host by raising FlipRequested. Checking a sample copies its two gradient colours onto the note
 * shape, and keeps the loaded settings' sample index in step.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using myBoard.Framework;
using System.IO;

namespace myBoard.PostIt
{
    public partial class PostIt : UserControl, IMagnet, IRequiresStorage
    {
        /// <summary>
        /// Storage folder handed in by GetStorage; while it is null, Terminate saves nothing.
        /// </summary>
        Storage _storage;
        StreamWriter _sw;
        /// <summary>
        /// Settings read from settings.xml; it stays null when no such file existed, which changes
        /// how a sample is preselected on flip.
        /// </summary>
        Settings _settings;
        /// <summary>
        /// Last sample checked through paperSample_Checked, used so that a flip without saved
        /// settings does not override the user's earlier choice.
        /// </summary>
        CheckBox _selectedSample;

        public PostIt()
        {
            InitializeComponent();
            _frontFlipButton.Click += new RoutedEventHandler(_frontFlipButton_Click);
            _doneButton.Click += new RoutedEventHandler(_doneButton_Click);

            // Every child of the samples container is cast to CheckBox, so the container must hold
            // only check boxes.
            foreach (CheckBox cbx in this._paperSamplesContainer.Children)
            {
                cbx.Checked += new RoutedEventHandler(paperSample_Checked);
                cbx.Unchecked += new RoutedEventHandler(paperSample_Unchecked);
            }
            _fontSelector.SelectionChanged += new SelectionChangedEventHandler(_fontSelector_SelectionChanged);
            _sizeSelector.SelectionChanged += new SelectionChangedEventHandler(_sizeSelector_SelectionChanged);
            _postitShape.MouseDown += new MouseButtonEventHandler(_postitShape_MouseDown);
        }

        private void _postitShape_MouseDown(object sender, MouseButtonEventArgs e)
        {
            this._tbx.Focus();
        }

        private void _sizeSelector_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Size items are list items whose content is numeric text, e.g. "12" becomes a font
            // size of 12.0.
            this._tbx.FontSize = Convert.ToDouble((this._sizeSelector.SelectedItem as ListBoxItem).Content);
        }

        private void _fontSelector_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            this._tbx.FontFamily = new FontFamily((string)_fontSelector.SelectedItem);
        }

        private void paperSample_Unchecked(object sender, RoutedEventArgs e)
        {

        }

        private void paperSample_Checked(object sender, RoutedEventArgs e)
        {
            // Makes the samples behave as a single choice: clearing the others raises their
            // Unchecked handler, not this one, so the loop does not re-enter.
            foreach (CheckBox cbx in this._paperSamplesContainer.Children)
                if (cbx != sender)
                    cbx.IsChecked = false;

            CheckBox selected = sender as CheckBox;
            // Reads the sample's colours from the Border that is its first visual child, so the
            // check box's template must already be applied and that Border's background must be a
            // linear gradient with at least two stops.
            GradientStop gs1 = ((VisualTreeHelper.GetChild(selected, 0) as Border).Background as LinearGradientBrush).GradientStops[0];
            GradientStop gs2 = ((VisualTreeHelper.GetChild(selected, 0) as Border).Background as LinearGradientBrush).GradientStops[1];

            (_postitShape.Fill as LinearGradientBrush).GradientStops[0] = gs1;
            (_postitShape.Fill as LinearGradientBrush).GradientStops[1] = gs2;
            // Kept in step so that the next flip to the back re-checks this sample.
            if (this._settings != null)
                this._settings.SelectedSampleIndex = _paperSamplesContainer.Children.IndexOf(selected);
            this._selectedSample = selected;
        }

        private void _doneButton_Click(object sender, RoutedEventArgs e)
        {
            FlipRequested(MagnetSides.Front);
        }

        private void _frontFlipButton_Click(object sender, RoutedEventArgs e)
        {
            // Before the back is shown, the remembered sample is checked, which runs
            // paperSample_Checked and recolours the note. Without settings, the first sample is
            // checked only when nothing has been picked yet.
            if (this._settings != null)
                (this._paperSamplesContainer.Children[this._settings.SelectedSampleIndex] as CheckBox).IsChecked = true;
            else
            {
                if (this._selectedSample == null)
                    (this._paperSamplesContainer.Children[0] as CheckBox).IsChecked = true;
            }

            FlipRequested(MagnetSides.Back);
        }

        #region IMagnet Members

        public event EventHandler CloseMyBoardRequested;

        public event myBoard.Framework.OnFlipRequested FlipRequested;

        public System.Windows.Controls.Panel GetBackSide()
        {
            return _backSide;
        }

        public System.Windows.Controls.Panel GetFlipZone()
        {
            return _flipzone;
        }

        public System.Windows.Controls.Panel GetFrontSide()
        {
            return _frontSide;
        }

        public System.Windows.Media.Imaging.BitmapImage GetLogoBitmapImage()
        {
            return ResourcesAccess.GetBitmapImageFromResource("myBoard.PostIt.logo.png");
        }

        public System.Drawing.Image GetLogoImage()
        {
            return ResourcesAccess.GetImageFromResource("myBoard.PostIt.logo.png");
        }

        public System.Windows.Media.Imaging.BitmapImage GetThumbBitmapImage()
        {
            return ResourcesAccess.GetBitmapImageFromResource("myBoard.PostIt.thumb.png");
        }

        public System.Drawing.Image GetThumbImage()
        {
            return ResourcesAccess.GetImageFromResource("myBoard.PostIt.thumb.png");
        }

        public string MagnetName
        {
            get { return "Post-It"; }
        }

        #endregion

        #region IRequiresStorage Members

        public void GetStorage(myBoard.Framework.Storage storage)
        {
            this._storage = storage;
            // Restores the note text only if an earlier Terminate saved it.
            FileInfo fileInfo = new FileInfo(Path.Combine(storage.StorageDirectory.FullName, "text.txt"));
            if (fileInfo.Exists)   
            {
                StreamReader reader = fileInfo.OpenText();
                this._tbx.Text = reader.ReadToEnd();
                reader.Close();
            }

            string settingsPath = Path.Combine(this._storage.StorageDirectory.FullName, "settings.xml");
            if (File.Exists(settingsPath))
            {
                _settings = Serialization.DeSerialize(settingsPath);
                // Saved colours are parsed back and applied using only R, G and B, so the restored
                // gradient is always opaque, with stops at offsets 0 and 1.
                System.Drawing.Color sc = System.Drawing.ColorTranslator.FromHtml(_settings.StartColor);
                System.Drawing.Color ec = System.Drawing.ColorTranslator.FromHtml(_settings.EndColor);
                (_postitShape.Fill as LinearGradientBrush).GradientStops[0] = new GradientStop(Color.FromRgb(sc.R, sc.G, sc.B), 0.0);
                (_postitShape.Fill as LinearGradientBrush).GradientStops[1] = new GradientStop(Color.FromRgb(ec.R, ec.G, ec.B), 1.0);

                // Sets the font box's text rather than its selection, then selects the size item
                // whose number equals the saved size exactly; if no item matches, the size
                // selection stays as it was.
                this._fontSelector.Text = this._settings.FontFamily;
                foreach (ListBoxItem item in this._sizeSelector.Items)
                {
                    if (Convert.ToDouble(item.Content) == _settings.FontSize)
                    {
                        this._sizeSelector.SelectedItem = item;
                        break;
                    }
                }
            }
            else
            {
                // Without saved settings, the selectors are set to show the text box's current
                // font and size.
                this._fontSelector.Text = this._tbx.FontFamily.ToString();
                foreach (ListBoxItem item in this._sizeSelector.Items)
                {
                    if (Convert.ToDouble(item.Content) == _tbx.FontSize)
                    {
                        this._sizeSelector.SelectedItem = item;
                        break;
                    }
                }
            }
        }
        #endregion

        #region IMagnet Members


        public void Terminate()
        {
            if (this._storage != null)
            {
                //Save the text:
                FileInfo fileInfo = new FileInfo(Path.Combine(this._storage.StorageDirectory.FullName, "text.txt"));
                // Deletes and recreates text.txt, so the file holds exactly the current text.
                if (fileInfo.Exists)
                    fileInfo.Delete();

                _sw = fileInfo.CreateText();
                _sw.Write(_tbx.Text);
                _sw.Close();

                //Save the styling options:
                Color gs1 = (_postitShape.Fill as LinearGradientBrush).GradientStops[0].Color;
                Color gs2 = (_postitShape.Fill as LinearGradientBrush).GradientStops[1].Color;
                Settings settings = new Settings();
                settings.StartColor = gs1.ToString();
                settings.EndColor = gs2.ToString();
                settings.FontFamily = this._fontSelector.Text;
                settings.FontSize = this._tbx.FontSize;
                // Stores the index of the first checked sample; if none is checked, the index
                // keeps its default of 0.
                foreach (CheckBox cbx in this._paperSamplesContainer.Children)
                    if ((bool)cbx.IsChecked)
                    {
                        settings.SelectedSampleIndex = this._paperSamplesContainer.Children.IndexOf(cbx);
                        break;
                    }

                // Overwrites settings.xml, so the next GetStorage restores the state from the most
                // recent Terminate.
                Serialization.Serialize(settings,
                    Path.Combine(this._storage.StorageDirectory.FullName, "settings.xml")
                    );
            }
        }

        public UserControl GetLogo()
        {
            return new LogoUC();
        }

        public UserControl GetThumb()
        {
            return new ThumbUC();
        }
        #endregion

    }
}
