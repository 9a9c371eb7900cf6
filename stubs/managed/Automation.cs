// Stand-in for System.Windows.Automation (UIAutomationClient), which Mono lacks: an element for
// a window handle.
using System;

namespace System.Windows.Automation
{
    public sealed class AutomationElement
    {
        private readonly IntPtr handle;

        private AutomationElement(IntPtr handle) { this.handle = handle; }

        public static AutomationElement FromHandle(IntPtr hwnd) { return new AutomationElement(hwnd); }
    }
}
