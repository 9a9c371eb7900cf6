/*
 * Signature of a Windows hook callback: the hook code and two message parameters in, a result out.
 */
using System;

namespace Key_Service
{
    internal delegate int HookProc(int nCode, IntPtr wParam, IntPtr lParam);
}
