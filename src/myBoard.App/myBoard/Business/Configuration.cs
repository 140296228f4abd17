using System;
using System.Windows.Forms;
using myBoard.App;

namespace myBoard.Business
{
    /// <summary>
    /// Application-wide configuration.
    /// </summary>
    /// <remarks>
    /// MUST support serialization.
    /// </remarks>
    public class Configuration
    {
        /// <summary>
        /// The launch settings are kept as enum names rather than enum values so the saved XML
        /// holds readable names. myBoardKeys turns them back into values with Enum.Parse.
        /// </summary>
        private string _myBoardActivationType;
        /// <summary>
        /// Gets or sets how myBoard will be launched.
        /// </summary>
        /// <value>String representation of an enum value.</value>
        public string MyBoardActivationType
        {
            get { return _myBoardActivationType; }
            set { _myBoardActivationType = value; }
        }

        private string _mouseActivationButton;
        /// <summary>
        /// Gets or sets the mouse button to be pushed to launch myBoard.
        /// </summary>
        /// <value>String representation of an enum value.</value>
        public string MouseActivationButton
        {
            get { return _mouseActivationButton; }
            set { _mouseActivationButton = value; }
        }
        
        private string _keyboardActivationKey;
        /// <summary>
        /// Gets or sets the pressed keyboard button to launch myBoard.
        /// </summary>
        /// <value>String representation of an enum value.</value>
        public string KeyboardActivationKey
        {
            get { return _keyboardActivationKey; }
            set { _keyboardActivationKey = value; }
        }
        private DesktopCorners _activationCorner;
        /// <summary>
        /// Gets or sets the desktop corner required to launch myBoard.
        /// </summary>
        public DesktopCorners ActivationCorner
        {
            get { return _activationCorner; }
            set { _activationCorner = value; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Configuration"/> class.
        /// </summary>
        public Configuration()
        {
            // These defaults apply when no config file exists: launch with the middle mouse
            // button, F12 as the key, and the top-left corner. XmlSerializer also calls this
            // constructor, so any element missing from the file keeps its default here.
            _myBoardActivationType = Enum.GetName(typeof(myBoardActivationType), myBoardActivationType.Mouse);
            _mouseActivationButton = myBoardKeys.GetMouseButton(MouseButtons.Middle);
            _keyboardActivationKey = myBoardKeys.GetKeyboardKey(Keys.F12);
            _activationCorner = DesktopCorners.TopLeft;
        }
    }
}
