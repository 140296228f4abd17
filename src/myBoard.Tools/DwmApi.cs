using System;
using System.Runtime.InteropServices;

namespace myBoard.Tools
{
    /// <summary>
    /// The Desktop Window Manager calls of dwmapi.dll (Windows Vista and later).
    /// </summary>
    public static class DwmApi
    {
        [StructLayout(LayoutKind.Sequential)]
        public struct MARGINS
        {
            public int Left;
            public int Right;
            public int Top;
            public int Bottom;

            public MARGINS(int left, int right, int top, int bottom)
            {
                Left = left;
                Right = right;
                Top = top;
                Bottom = bottom;
            }
        }

        [DllImport("dwmapi.dll", PreserveSig = false)]
        public static extern bool DwmIsCompositionEnabled();

        [DllImport("dwmapi.dll", EntryPoint = "DwmExtendFrameIntoClientArea", PreserveSig = false)]
        private static extern void ExtendFrameIntoClientArea(IntPtr hwnd, ref MARGINS margins);

        /// <summary>
        /// Margins of -1 extend the glass frame over the whole client area.
        /// </summary>
        public static void DwmExtendFrameIntoClientArea(IntPtr hwnd, MARGINS margins)
        {
            ExtendFrameIntoClientArea(hwnd, ref margins);
        }
    }
}
