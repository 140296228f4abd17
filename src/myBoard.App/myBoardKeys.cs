using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace myBoard.App
{
    /// <summary>
    /// Keys/Buttons definition used in myBoard.
    /// </summary>
    public static class myBoardKeys
    {
        /// <summary>
        /// The getters return the shared list instances, so a change made by one caller is seen by
        /// every other caller.
        /// </summary>
        private static List<string> _mouseButtons;
        /// <summary>
        /// Gets the mouse buttons list.
        /// </summary>
        public static List<string> MouseButtons
        {
            get { return _mouseButtons; }
        }
        private static List<string> _keyboardButtons;
        /// <summary>
        /// Gets the keyboard buttons list.
        /// </summary>
        public static List<string> KeyboardButtons
        {
            get { return _keyboardButtons; }
        }
        private static List<string> _combinationButtons;
        /// <summary>
        /// Gets the combination buttons list.
        /// </summary>
        public static List<string> CombinationButtons
        {
            get { return _combinationButtons; }
        }

        /// <summary>
        /// Initializes static properties of the <see cref="myBoardKeys"/> class.
        /// </summary>
        static myBoardKeys()
        {
            _keyboardButtons = new List<string>();
            _mouseButtons = new List<string>();
            _combinationButtons = new List<string>();

            // Enum.GetNames returns every declared name in declaration order. Members that share a
            // numeric value each appear under their own name.
            foreach (string currKey in Enum.GetNames(typeof(Keys)))
                _keyboardButtons.Add(currKey);
            foreach (string currButtons in Enum.GetNames(typeof(MouseButtons)))
                _mouseButtons.Add(currButtons);

            // These are fixed strings, not Keys member names, so passing one to
            // GetKeyboardKey(string) throws instead of returning a key.
            _combinationButtons.Add("RightShift");
            _combinationButtons.Add("RightCtrl");
            _combinationButtons.Add("RightAlt");
            _combinationButtons.Add("LeftShift");
            _combinationButtons.Add("LeftCtrl");
            _combinationButtons.Add("LeftAlt");

        }

        /// <summary>
        /// Gets a string representation of the mouse button given in param.
        /// </summary>
        /// <param name="but">Mouse button.</param>
        /// <returns>A string representation.</returns>
        public static string GetMouseButton(MouseButtons but)
        {
            // Enum.GetName returns null for a value with no single named member, such as two flags
            // combined.
            return (Enum.GetName(typeof(MouseButtons), but));
        }

        /// <summary>
        /// Gets a string representation of the keyboard button given in param.
        /// </summary>
        /// <param name="key">Key.</param>
        /// <returns>A string representation.</returns>
        public static string GetKeyboardKey(Keys key)
        {
            return (Enum.GetName(typeof(Keys), key));
        }

        /// <summary>
        /// Gets a keyboard button matching the name given in param.
        /// </summary>
        /// <param name="key">Name of the key.</param>
        /// <returns>A Keys value.</returns>
        public static Keys GetKeyboardKey(string key)
        {
            // The parse is case-sensitive. An unknown name throws ArgumentException and null
            // throws ArgumentNullException. A comma-separated list of names is combined into one
            // flags value.
            return (Keys)Enum.Parse(typeof(Keys), key);
        }

        /// <summary>
        /// Gets a mouse button matching the name given in param.
        /// </summary>
        /// <param name="but">Name of the button.</param>
        /// <returns>A MouseButton value.</returns>
        public static MouseButtons GetMouseButton(string but)
        {
            return (MouseButtons)Enum.Parse(typeof(MouseButtons), but);
        }
    }
}
