/*
 * Imports the kernel32 calls that Registration uses to load a DLL by path, look up its exports by
 * name and unload it.
 */
using System;
using System.Runtime.InteropServices;

namespace ZalriRix.IxteDex
{
    static class RegCodeDll
    {
        [DllImport("kernel32.dll")]
        public static extern IntPtr LoadLibrary(string dllToLoad);

        [DllImport("kernel32.dll")]
        public static extern IntPtr GetProcAddress(IntPtr hModule, string procedureName);

        [DllImport("kernel32.dll")]
        public static extern bool FreeLibrary(IntPtr hModule);
    }
}
