/*
 * Declares the native user32 and kernel32 functions the program calls: installing, chaining and
 * removing a hook with GlobalKeyboardHook's callback and structure types, loading a library,
 * finding and showing windows, and blocking input.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace F1_F5_HotKeyModeSetting
{
    internal static class WinAPI
    {
        /// <summary>
        /// Command values for ShowWindow's second argument.
        /// </summary>
        public const int SW_HIDE = 0;
        public const int SW_SHOW = 1;

        /// <summary>
        /// The callback delegate passed here must stay referenced from managed code while the hook
        /// is installed, or it can be garbage collected while Windows still calls it.
        /// </summary>
        [DllImport("user32.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr SetWindowsHookEx(int idHook, GlobalKeyboardHook.keyboardHookProc callback, IntPtr hInstance, uint threadId);

        [DllImport("user32.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern bool UnhookWindowsHookEx(IntPtr hInstance);

        [DllImport("user32.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int CallNextHookEx(IntPtr idHook, int nCode, int wParam, ref GlobalKeyboardHook.keyboardHookStruct lParam);

        [DllImport("kernel32.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr LoadLibrary(string lpFileName);

        [DllImport("user32.dll")]
        public static extern int ShowWindow(int hwnd, int command);

        [DllImport("user32.dll")]
        public static extern bool BlockInput(bool block);

        [DllImport("user32.dll")]
        public static extern int FindWindowEx(IntPtr parentHwnd, IntPtr childAfterHwnd, IntPtr className, string windowText);

        [DllImport("user32.dll")]
        public static extern int FindWindow(string className, string windowText);

    }
}
