/*
 * Wraps three Windows networking calls from mpr.dll to map, unmap and look up network drive
 * letters. MapNetworkDrive fills a NETRESOURCE describing a disk share and passes it to
 * WNetAddConnection2 with null credentials, so the current user's are used. RemoveNetworkDrive
 * cancels a connection and updates the user profile. GetNetworkNameForDrive reads the remote name
 * behind a drive letter. The first two pass the Win32 result code back unchanged, where 0 means
 * success; the lookup ignores its code.
 */
using System.Runtime.InteropServices;
using System.Text;
namespace ZalriRix.Sara
{
	internal static class NetworkUtilities
	{
		/// <summary>
		/// A sequentially laid-out class marshals as a pointer to the native NETRESOURCE, so field
		/// order and types must match it.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		class NETRESOURCE
		{
			public ResourceScope dwScope = 0;
			public ResourceType dwType = 0;
			public ResourceDisplayType dwDisplayType = 0;
			public ResourceUsage dwUsage = 0;
			public string lpLocalName = null;
			public string lpRemoteName = null;
			public string lpComment = null;
			public string lpProvider = null;
		}
		/// <summary>
		/// Numbering starts at 1, so the following members are 2 to 5.
		/// </summary>
		enum ResourceScope : int
		{
			RESOURCE_CONNECTED = 1,
			RESOURCE_GLOBALNET,
			RESOURCE_REMEMBERED,
			RESOURCE_RECENT,
			RESOURCE_CONTEXT
		}
		enum ResourceType : int
		{
			RESOURCETYPE_ANY = 0,
			RESOURCETYPE_DISK = 1,
			RESOURCETYPE_PRINT = 2,
			RESOURCETYPE_RESERVED = 3
		}
		enum ResourceDisplayType : int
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
		enum ResourceUsage : int
		{
			RESOURCEUSAGE_CONNECTABLE = 0x00000001,
			RESOURCEUSAGE_CONTAINER = 0x00000002,
			RESOURCEUSAGE_NOLOCALDEVICE = 0x00000004,
			RESOURCEUSAGE_SIBLING = 0x00000008,
			RESOURCEUSAGE_ATTACHED = 0x00000010,
			/// <summary>
			/// Combines 0x1, 0x2 and 0x10 into 0x13.
			/// </summary>
			RESOURCEUSAGE_ALL = (RESOURCEUSAGE_CONNECTABLE | RESOURCEUSAGE_CONTAINER | RESOURCEUSAGE_ATTACHED)
		}

		/// <summary>
		/// Passed on removal, so the connection is also dropped from the user's remembered
		/// connections.
		/// </summary>
		private const int CONNECT_UPDATE_PROFILE = 0x00000001;

		[DllImport("mpr.dll")]
		private static extern int WNetAddConnection2(NETRESOURCE lpNetResource, string lpPassword, string lpUsername, int dwFlags);

		[DllImport("mpr.dll")]
		private static extern int WNetCancelConnection2(string lpName, int dwFlags, bool bForce);

		[DllImport("mpr.dll", CharSet = CharSet.Auto, SetLastError = true)]
		private static extern int WNetGetConnection([MarshalAs(UnmanagedType.LPTStr)] string localName, [MarshalAs(UnmanagedType.LPTStr)] StringBuilder remoteName, ref int length);

		public static int MapNetworkDrive(string unc, string drive)
		{
			NETRESOURCE resources = new NETRESOURCE();
			resources.dwScope = ResourceScope.RESOURCE_CONNECTED;
			resources.dwType = ResourceType.RESOURCETYPE_DISK;
			resources.dwDisplayType = ResourceDisplayType.RESOURCEDISPLAYTYPE_SHARE;
			resources.dwUsage = ResourceUsage.RESOURCEUSAGE_CONNECTABLE;
			resources.lpLocalName = drive;
			resources.lpRemoteName = unc;
			resources.lpProvider = null;
			// Flags 0 makes the mapping non-persistent; it is not saved in the profile.
			int retVal = WNetAddConnection2(resources, null, null, 0);
			return retVal;
		}

		public static int RemoveNetworkDrive(string drive, bool forceCancel)
		{
			int retVal = WNetCancelConnection2(drive, CONNECT_UPDATE_PROFILE, forceCancel);
			return retVal;
		}

		public static string GetNetworkNameForDrive(string drive)
		{
			// The buffer holds 259 characters, and the length is passed by reference. The result
			// code is ignored, so the return value is whatever the call left in the buffer, empty
			// when it wrote nothing.
			int size = 260 - 1;
			StringBuilder returnedUNC = new StringBuilder(size);
			WNetGetConnection(drive, returnedUNC, ref size);
			return returnedUNC.ToString();
		}
	}
}
