using System;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace F1_F5_HotKeyModeSetting
{
    /// <summary>
    /// A low-level keyboard hook (WH_KEYBOARD_LL) set through WinAPI. KeyDown and KeyUp are raised
    /// on the thread that created the hook; a handler that sets Handled keeps the key from the
    /// other applications.
    /// </summary>
    public class GlobalKeyboardHook
    {
        public delegate int keyboardHookProc(int code, int wParam, ref keyboardHookStruct lParam);

        [StructLayout(LayoutKind.Sequential)]
        public struct keyboardHookStruct
        {
            public int vkCode;
            public int scanCode;
            public int flags;
            public int time;
            public int dwExtraInfo;
        }

        private const int WH_KEYBOARD_LL = 13;
        private const int WM_KEYDOWN = 0x100;
        private const int WM_KEYUP = 0x101;
        private const int WM_SYSKEYDOWN = 0x104;
        private const int WM_SYSKEYUP = 0x105;

        public event KeyEventHandler KeyDown;
        public event KeyEventHandler KeyUp;

        private IntPtr hhook = IntPtr.Zero;
        // Held in a field so the collector keeps the delegate the native hook calls.
        private keyboardHookProc hookProcDelegate;
        private readonly SynchronizationContext creator = SynchronizationContext.Current;

        public void hook()
        {
            hookProcDelegate = hookProc;
            IntPtr hInstance = WinAPI.LoadLibrary("User32");
            hhook = WinAPI.SetWindowsHookEx(WH_KEYBOARD_LL, hookProcDelegate, hInstance, 0);
        }

        public void unhook()
        {
            WinAPI.UnhookWindowsHookEx(hhook);
            hhook = IntPtr.Zero;
        }

        private int hookProc(int code, int wParam, ref keyboardHookStruct lParam)
        {
            if (code >= 0)
            {
                KeyEventHandler handler = (wParam == WM_KEYDOWN || wParam == WM_SYSKEYDOWN) ? KeyDown
                    : (wParam == WM_KEYUP || wParam == WM_SYSKEYUP) ? KeyUp : null;
                if (handler != null)
                {
                    KeyEventArgs kea = new KeyEventArgs((Keys)lParam.vkCode);
                    if (creator != null)
                        creator.Send(delegate { handler(this, kea); }, null);
                    else
                        handler(this, kea);
                    if (kea.Handled)
                        return 1;
                }
            }
            return WinAPI.CallNextHookEx(hhook, code, wParam, ref lParam);
        }
    }
}
