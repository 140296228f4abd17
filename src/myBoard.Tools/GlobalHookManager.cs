using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace myBoard.Tools
{
    /// <summary>
    /// Installs the low-level mouse and keyboard hooks when made. It raises OnMouseActivity for
    /// each move (button None) and each button press, KeyUp for each key release, and passes every
    /// event on to the next hook.
    /// </summary>
    public class GlobalHookManager
    {
        public event MouseEventHandler OnMouseActivity;
        public event KeyEventHandler KeyUp;

        private delegate IntPtr HookProc(int nCode, IntPtr wParam, IntPtr lParam);

        private const int WH_KEYBOARD_LL = 13;
        private const int WH_MOUSE_LL = 14;
        private const int WM_MOUSEMOVE = 0x200;
        private const int WM_LBUTTONDOWN = 0x201;
        private const int WM_RBUTTONDOWN = 0x204;
        private const int WM_MBUTTONDOWN = 0x207;
        private const int WM_XBUTTONDOWN = 0x20B;
        private const int WM_KEYUP = 0x101;
        private const int WM_SYSKEYUP = 0x105;

        [StructLayout(LayoutKind.Sequential)]
        private struct MSLLHOOKSTRUCT
        {
            public int X;
            public int Y;
            public int MouseData;
            public int Flags;
            public int Time;
            public IntPtr ExtraInfo;
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct KBDLLHOOKSTRUCT
        {
            public int VkCode;
            public int ScanCode;
            public int Flags;
            public int Time;
            public IntPtr ExtraInfo;
        }

        [DllImport("user32.dll", SetLastError = true)]
        private static extern IntPtr SetWindowsHookEx(int idHook, HookProc lpfn, IntPtr hMod, int dwThreadId);

        [DllImport("user32.dll")]
        private static extern IntPtr CallNextHookEx(IntPtr hhk, int nCode, IntPtr wParam, IntPtr lParam);

        // Kept in fields so the garbage collector does not take the delegates that Windows calls.
        private HookProc _mouseHookProc;
        private HookProc _keyboardHookProc;
        private IntPtr _mouseHook;
        private IntPtr _keyboardHook;

        public GlobalHookManager()
        {
            _mouseHookProc = new HookProc(MouseHookProc);
            _keyboardHookProc = new HookProc(KeyboardHookProc);
            IntPtr module = Marshal.GetHINSTANCE(typeof(GlobalHookManager).Module);
            _mouseHook = SetWindowsHookEx(WH_MOUSE_LL, _mouseHookProc, module, 0);
            _keyboardHook = SetWindowsHookEx(WH_KEYBOARD_LL, _keyboardHookProc, module, 0);
        }

        private IntPtr MouseHookProc(int nCode, IntPtr wParam, IntPtr lParam)
        {
            if (nCode >= 0 && OnMouseActivity != null)
            {
                MSLLHOOKSTRUCT data = (MSLLHOOKSTRUCT)Marshal.PtrToStructure(lParam, typeof(MSLLHOOKSTRUCT));
                MouseButtons button;
                switch ((int)wParam)
                {
                    case WM_MOUSEMOVE: button = MouseButtons.None; break;
                    case WM_LBUTTONDOWN: button = MouseButtons.Left; break;
                    case WM_RBUTTONDOWN: button = MouseButtons.Right; break;
                    case WM_MBUTTONDOWN: button = MouseButtons.Middle; break;
                    // The high word of MouseData tells which X button.
                    case WM_XBUTTONDOWN: button = (data.MouseData >> 16) == 1 ? MouseButtons.XButton1 : MouseButtons.XButton2; break;
                    default: return CallNextHookEx(_mouseHook, nCode, wParam, lParam);
                }
                OnMouseActivity(this, new MouseEventArgs(button, button == MouseButtons.None ? 0 : 1, data.X, data.Y, 0));
            }
            return CallNextHookEx(_mouseHook, nCode, wParam, lParam);
        }

        private IntPtr KeyboardHookProc(int nCode, IntPtr wParam, IntPtr lParam)
        {
            if (nCode >= 0 && KeyUp != null && ((int)wParam == WM_KEYUP || (int)wParam == WM_SYSKEYUP))
            {
                KBDLLHOOKSTRUCT data = (KBDLLHOOKSTRUCT)Marshal.PtrToStructure(lParam, typeof(KBDLLHOOKSTRUCT));
                KeyUp(this, new KeyEventArgs((Keys)data.VkCode));
            }
            return CallNextHookEx(_keyboardHook, nCode, wParam, lParam);
        }
    }
}
