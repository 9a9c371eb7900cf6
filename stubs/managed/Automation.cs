// Stand-in for System.Windows.Automation (UIAutomationClient), which Mono lacks: an element for
// a window handle.
using System;

namespace System.Windows.Automation
{
    public sealed class AutomationElement
    {
        private AutomationElement(IntPtr handle) { NativeWindowHandle = handle.ToInt32(); }

        public int NativeWindowHandle { get; private set; }

        public static AutomationElement FromHandle(IntPtr hwnd) { return new AutomationElement(hwnd); }
    }
}
