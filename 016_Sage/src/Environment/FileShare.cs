using System.Runtime.InteropServices;
using System.Text;

namespace Sage.Environment
{
    /// <summary>
    /// Mapped network drives.
    /// </summary>
    internal static class FileShare
    {
        [DllImport("mpr.dll", CharSet = CharSet.Unicode)]
        private static extern int WNetGetConnection(string localName, StringBuilder remoteName, ref int length);

        /// <summary>
        /// The UNC path a drive letter is mapped to; empty when the drive is not a mapped network
        /// drive.
        /// </summary>
        public static string GetMappedDriveUNCPath(char driveLetter)
        {
            try
            {
                int length = 512;
                var remoteName = new StringBuilder(length);
                if (WNetGetConnection(driveLetter + ":", remoteName, ref length) == 0)
                    return remoteName.ToString();
            }
            catch (System.Exception ex) when (ex is System.DllNotFoundException || ex is System.EntryPointNotFoundException)
            {
            }
            return string.Empty;
        }
    }
}
