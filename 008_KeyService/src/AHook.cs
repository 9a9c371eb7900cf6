using System;
using System.Runtime.InteropServices;

namespace Key_Service
{
    /// <summary>
    /// Native imports for installing a Windows hook, passing events on down the hook chain, and
    /// getting the current thread ID.
    /// </summary>
    class AHook
    {
        //Windows method SetWindowsHookEx
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr SetWindowsHookEx(HookType hookType, HookProc callback, IntPtr hMod, uint dwThreadId);

        //Windows method UnhookWindowsHookEx to remove a hook
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern bool UnhookWindowsHookEx(IntPtr hhk);

        //Windows method CallNextHookEx to call the next hook 
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern int CallNextHookEx(IntPtr hhk, int nCode, IntPtr wParam, IntPtr lParam);

        //A Windows method to return a ThreadID used to identify a Thread.
        [DllImport("kernel32.dll")]
        internal static extern uint GetCurrentThreadId();       
    }
}
