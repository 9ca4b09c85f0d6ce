/*
 * Wraps three Windows networking calls from mpr.dll that connect a drive letter to a UNC share,
 * disconnect it, and read which share a drive letter points to. The public methods do not throw on
 * failure; they return the native result, where 0 means success, and callers must check it.
 * NETRESOURCE and its enums mirror the native structure and constants passed to
 * WNetAddConnection2.
 */
using System.Security.Principal;
using System.Runtime.InteropServices;
using System.Text;

namespace NorveTor.ScaPlugin.Shared
{
    internal static class NetworkUtilities
    {
        /// <summary>
        /// Passed as dwFlags to WNetCancelConnection2. With this flag the removal also updates the
        /// user's profile, so the connection is no longer kept as a persistent one.
        /// </summary>
        private const int CONNECT_UPDATE_PROFILE = 0x00000001;

        #region Imports

        [DllImport("mpr.dll")]
        private static extern int WNetAddConnection2(
            NETRESOURCE lpNetResource,
            string lpPassword,
            string lpUsername,
            int dwFlags);

        [DllImport("mpr.dll")]
        private static extern int WNetCancelConnection2(
            string lpName,
            int dwFlags,
            bool bForce);

        [DllImport("mpr.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern int WNetGetConnection(
            [MarshalAs(UnmanagedType.LPTStr)] string localName,
            [MarshalAs(UnmanagedType.LPTStr)] StringBuilder remoteName,
            ref int length);

        #endregion

        #region Public Methods

        /// <summary>
        /// Connects drive (for example "Z:") to the share at unc. Password and user name are null,
        /// so the current user's credentials are used, and flags 0 leave the mapping unremembered
        /// across logons.
        /// </summary>
        public static int MapNetworkDrive(string unc, string drive)
        {
            var resource = new NETRESOURCE
            {
                dwScope = ResourceScope.RESOURCE_CONNECTED,
                dwType = ResourceType.RESOURCETYPE_DISK,
                dwDisplayType = ResourceDisplayType.RESOURCEDISPLAYTYPE_SHARE,
                dwUsage = ResourceUsage.RESOURCEUSAGE_CONNECTABLE,
                lpLocalName = drive,
                lpRemoteName = unc,
                lpProvider = null
            };

            int result = WNetAddConnection2(resource, null, null, 0);
            return result;
        }

        public static int RemoveNetworkDrive(string drive, bool forceCancel)
        {
            int result = WNetCancelConnection2(drive, CONNECT_UPDATE_PROFILE, forceCancel);
            return result;
        }

        /// <summary>
        /// Reads the remote name behind drive into a buffer of 0x103 (259) characters. The return
        /// code of WNetGetConnection is not checked; the method returns whatever text the buffer
        /// holds afterwards.
        /// </summary>
        public static string GetNetworkNameForDrive(string drive)
        {
            const int bufferSize = 0x00000103;
            var returnValue = new StringBuilder(bufferSize);
            int size = bufferSize;
            WNetGetConnection(drive, returnValue, ref size);

            return returnValue.ToString();
        }

        #endregion

        #region Nested Types

        /// <summary>
        /// Sequential layout keeps the fields in the native order. Because NETRESOURCE is a class,
        /// it is marshalled by reference to the pointer parameter of WNetAddConnection2, and
        /// lpComment stays null.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private class NETRESOURCE
        {
            public ResourceScope dwScope;
            public ResourceType dwType;
            public ResourceDisplayType dwDisplayType;
            public ResourceUsage dwUsage;
            public string lpLocalName;
            public string lpRemoteName;
            public string lpComment;
            public string lpProvider;
        }

        private enum ResourceDisplayType : int
        {
            RESOURCEDISPLAYTYPE_GENERIC = 0,
            RESOURCEDISPLAYTYPE_DOMAIN = 1,
            RESOURCEDISPLAYTYPE_SERVER = 2,
            RESOURCEDISPLAYTYPE_SHARE = 3,
            RESOURCEDISPLAYTYPE_FILE = 4,
            RESOURCEDISPLAYTYPE_GROUP = 5,
            RESOURCEDISPLAYTYPE_NETWORK = 6,
            RESOURCEDISPLAYTYPE_ROOT = 7,
            RESOURCEDISPLAYTYPE_SHAREADMIN = 8,
            RESOURCEDISPLAYTYPE_DIRECTORY = 9,
            RESOURCEDISPLAYTYPE_TREE = 10,
            RESOURCEDISPLAYTYPE_NDSCONTAINER = 11
        }

        private enum ResourceScope : int
        {
            RESOURCE_CONNECTED = 1,
            RESOURCE_GLOBALNET = 2,
            RESOURCE_REMEMBERED = 3,
            RESOURCE_RECENT = 4,
            RESOURCE_CONTEXT = 5
        }

        private enum ResourceType : int
        {
            RESOURCETYPE_ANY = 0,
            RESOURCETYPE_DISK = 1,
            RESOURCETYPE_PRINT = 2,
            RESOURCETYPE_RESERVED = 3
        }

        private enum ResourceUsage : int
        {
            RESOURCEUSAGE_CONNECTABLE = 0x00000001,
            RESOURCEUSAGE_CONTAINER = 0x00000002,
            RESOURCEUSAGE_NOLOCALDEVICE = 0x00000004,
            RESOURCEUSAGE_SIBLING = 0x00000008,
            RESOURCEUSAGE_ATTACHED = 0x00000010,
            /// <summary>
            /// Combines the connectable, container and attached flags: 0x1 | 0x2 | 0x10 = 0x13.
            /// </summary>
            RESOURCEUSAGE_ALL = (RESOURCEUSAGE_CONNECTABLE | RESOURCEUSAGE_CONTAINER | RESOURCEUSAGE_ATTACHED),
        }

        #endregion
    }
}
