/*
 * Maps a file into memory as data only, asks the window manager for one icon resource at a square
 * size, and copies the result into a managed Icon. Nested finally blocks then release the native
 * icon and the module in that order, so the caller gets an icon that no longer depends on either
 * handle.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace Bratalin.Calvitro.Cloud.SkyClient
{
    /// <summary>
    /// Loads an icon resource from a vendor's resource library (vc_XXXX.dll) as 003's
    /// VendorBranding does; null when the library or the icon can't be loaded.
    /// </summary>
    internal static class AuxiliaryGUIIcon
    {
        /// <summary>
        /// LOAD_LIBRARY_AS_DATAFILE maps the file for resource access without running its entry
        /// point or resolving its imports, so icons can be read from a module that could not be
        /// executed here.
        /// </summary>
        private const uint LOAD_LIBRARY_AS_DATAFILE = 0x00000002;
        private const uint IMAGE_ICON = 1;

        [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern IntPtr LoadLibraryEx(string lpFileName, IntPtr hFile, uint dwFlags);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool FreeLibrary(IntPtr hModule);

        [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern IntPtr LoadImage(IntPtr hinst, string lpszName, uint uType, int cxDesired, int cyDesired, uint fuLoad);

        [DllImport("user32.dll", SetLastError = true)]
        private static extern int DestroyIcon(IntPtr hIcon);

        public static Icon GetIconFromExe(string fileName, string resourceName, int size)
        {
            if (!System.IO.File.Exists(fileName)) return null;
            IntPtr hInstance = LoadLibraryEx(fileName, IntPtr.Zero, LOAD_LIBRARY_AS_DATAFILE);
            if (hInstance == IntPtr.Zero) return null;
            try
            {
                // With fuLoad 0 and cx = cy = size, the image of the icon group nearest that size
                // is chosen; size 0 takes the resource's own size, since LR_DEFAULTSIZE is not
                // set.
                IntPtr hIcon = LoadImage(hInstance, resourceName, IMAGE_ICON, size, size, 0);
                if (hIcon == IntPtr.Zero) return null;
                try
                {
                    // Icon.FromHandle does not take ownership of the handle, so Clone makes a copy
                    // the Icon owns; without it the returned Icon would point at the handle
                    // DestroyIcon frees just below.
                    return (Icon)Icon.FromHandle(hIcon).Clone();
                }
                finally
                {
                    DestroyIcon(hIcon);
                }
            }
            finally
            {
                // The module is freed only after the icon has been copied, because LoadImage reads
                // the icon data from the mapped file.
                FreeLibrary(hInstance);
            }
        }
    }
}
