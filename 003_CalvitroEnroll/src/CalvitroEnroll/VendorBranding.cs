/*

	VendorBranding.cs
	Version Branding Helpers

*/


using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;


namespace CalvitroEnroll
{
    /// <summary>
    /// Sets a form's window icon from a per-vendor resource library that sits beside the
    /// executable; any failure leaves the current icon unchanged.
    /// </summary>
    static public class VendorBranding
    {
        [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern IntPtr LoadImage(IntPtr hinst, string lpszName, uint uType, int cxDesired, int cyDesired, uint fuLoad);
        [DllImport("user32.dll", SetLastError = true)]
        private static extern int DestroyIcon(IntPtr hIcon);

        private enum LoadLibraryFlags : uint
        {
            DONT_RESOLVE_DLL_REFERENCES = 0x00000001,
            LOAD_IGNORE_CODE_AUTHZ_LEVEL = 0x00000010,
            LOAD_LIBRARY_AS_DATAFILE = 0x00000002,
            LOAD_LIBRARY_AS_DATAFILE_EXCLUSIVE = 0x00000040,
            LOAD_LIBRARY_AS_IMAGE_RESOURCE = 0x00000020,
            LOAD_WITH_ALTERED_SEARCH_PATH = 0x00000008
        }

        [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern IntPtr LoadLibraryEx(string lpFileName, IntPtr hFile,
            LoadLibraryFlags dwFlags);

        /// <summary>
        /// Set Icon properties with respect to a specified main form.
        /// </summary>
        /// <param name="mainForm">Reference to the main form.</param>
        /// <param name="vendorCode">4-character vendor code, such as "5555" or "5566.</param>
        static public void SetIcon(Form mainForm, string vendorCode)
        {
            //Specify the embedded resource to use.
            string assemblyFileName = "vc_" + vendorCode + ".dll";
            // The library is looked up only in the executable's own folder, named from the vendor
            // code, for example "5555" gives vc_5555.dll.
            string assemblyFileFullName = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), assemblyFileName);
            const string resourceName = "#128";
            const int Size = 32;
            try
            {
                IntPtr hInstance = IntPtr.Zero;
                // Path.Combine never returns null here, so the branch that uses this executable's
                // own icon does not run.
                if (assemblyFileFullName == null)
                {
                    //Use this executable.
                    hInstance = Marshal.GetHINSTANCE(Assembly.GetEntryAssembly().GetModules()[0]);
                }
                else
                {
                    //This will load the specified resource DLL into memory as a sort of
                    //pseudo-executable.
                    hInstance = LoadLibraryEx(assemblyFileFullName, IntPtr.Zero,
                                 LoadLibraryFlags.LOAD_LIBRARY_AS_DATAFILE);
                    // A missing or unloadable library ends the method quietly with no icon change.
                    if (hInstance == IntPtr.Zero)
                        //Unable to load assemblyFileName.
                        return;
                }

                //Load the Icon.
                IntPtr hIcon = LoadImage(hInstance, resourceName, 1, Size, Size, 0);
                if (hIcon != IntPtr.Zero)
                {
                    //Set the form's Icon property.
                    try
                    {
                        // The clone owns its own copy, so the native handle can be destroyed right
                        // after without harming the form's icon.
                        mainForm.Icon = (Icon)Icon.FromHandle(hIcon).Clone();
                    }
                    finally
                    {
                        // Runs even when cloning throws, so the native icon handle is released on
                        // every path.
                        DestroyIcon(hIcon);
                    }
                }
            }
            catch (Exception)
            {
                //Fail silently.
            }
        }
    }
}
