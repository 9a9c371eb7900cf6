/*
 * Exposes kernel32 calls to load a native library at run time, find an exported function's address
 * by name, and release the library.
 */
using System;
using System.Runtime.InteropServices;

namespace Information
{
    static class NativeMethods
    {
        [DllImport("kernel32.dll")]
        public static extern IntPtr LoadLibrary(string dllToLoad);

        [DllImport("kernel32.dll")]
        public static extern IntPtr GetProcAddress(IntPtr hModule, string procedureName);

        [DllImport("kernel32.dll")]
        public static extern bool FreeLibrary(IntPtr hModule);
    }
}
