using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace Key_Service
{
    /// <summary>
    /// Listens to every key pressed anywhere through a low-level keyboard hook (AHook). KeyUp
    /// carries the key's virtual-key code, so e.KeyValue is that code; the events are raised on
    /// the thread that created the hook.
    /// </summary>
    public class UserActivityHook
    {
        private const int WM_KEYUP = 0x101;
        private const int WM_SYSKEYUP = 0x105;

        [StructLayout(LayoutKind.Sequential)]
        private struct KeyboardHookStruct
        {
            public int vkCode;
            public int scanCode;
            public int flags;
            public int time;
            public IntPtr dwExtraInfo;
        }

        public event KeyEventHandler KeyUp;

        private IntPtr hKeyboardHook = IntPtr.Zero;
        // Held in a field so the collector keeps the delegate the native hook calls.
        private readonly HookProc keyboardHookProcedure;
        private readonly SynchronizationContext creator = SynchronizationContext.Current;

        public UserActivityHook()
        {
            keyboardHookProcedure = KeyboardHookProc;
            SetKeyboardHook();
        }

        ~UserActivityHook()
        {
            UnhookKeyboard();
        }

        /// <summary>Sets the hook again, as the last hook in the chain.</summary>
        public void ResetKeyboardHook()
        {
            UnhookKeyboard();
            SetKeyboardHook();
        }

        private void SetKeyboardHook()
        {
            IntPtr hMod = Marshal.GetHINSTANCE(Assembly.GetExecutingAssembly().GetModules()[0]);
            hKeyboardHook = AHook.SetWindowsHookEx(HookType.WH_KEYBOARD_LL, keyboardHookProcedure, hMod, 0);
        }

        private void UnhookKeyboard()
        {
            if (hKeyboardHook != IntPtr.Zero)
                AHook.UnhookWindowsHookEx(hKeyboardHook);
            hKeyboardHook = IntPtr.Zero;
        }

        private int KeyboardHookProc(int nCode, IntPtr wParam, IntPtr lParam)
        {
            int message = wParam.ToInt32();
            KeyEventHandler handler = KeyUp;
            if (nCode == HookCodes.HC_ACTION && handler != null && (message == WM_KEYUP || message == WM_SYSKEYUP))
            {
                KeyboardHookStruct data = (KeyboardHookStruct)Marshal.PtrToStructure(lParam, typeof(KeyboardHookStruct));
                KeyEventArgs e = new KeyEventArgs((Keys)data.vkCode);
                if (creator != null)
                    creator.Send(delegate { handler(this, e); }, null);
                else
                    handler(this, e);
                if (e.Handled)
                    return 1;
            }
            return AHook.CallNextHookEx(hKeyboardHook, nCode, wParam, lParam);
        }
    }
}
