/*
 * Declares the Win32 DestroyIcon import so managed code can free an icon handle.
 */
using System;
using System.Runtime.InteropServices;

using ZalriRix.MasterBuilder.BusinessObjects.ProfessionalServices;

namespace ZalriRix.MasterBuilder.CodePort.Controls
{
    public class User32API
    {
        /// <summary>
        /// Per Win32, DestroyIcon returns nonzero on success and zero on failure.
        /// </summary>
        [DllImport("User32.dll")]
        public static extern int DestroyIcon(System.IntPtr hIcon);
    }
}
