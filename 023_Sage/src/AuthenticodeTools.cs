/*
 * IsTrusted copies a WINTRUST_FILE_INFO holding the path into unmanaged memory, points a
 * WINTRUST_DATA at it and asks WinVerifyTrust to run the generic verify action without any UI.
 * Revocation is not checked and no provider state is kept. Only a return of 0 counts as trusted;
 * any other code, or a missing library or entry point, gives false. The unmanaged copy is released
 * in finally whatever the outcome.
 */
using System;
using System.Runtime.InteropServices;

namespace Sage
{
	/// <summary>
	/// Checks the Authenticode signature of a file with the Windows trust provider (WinVerifyTrust).
	/// Where that provider is missing (not Windows), no file is trusted.
	/// </summary>
	public static class AuthenticodeTools
	{
		private static readonly Guid WINTRUST_ACTION_GENERIC_VERIFY_V2 = new Guid("00AAC56B-CD44-11d0-8CC2-00C04FC295EE");
		private const uint WTD_UI_NONE = 2;
		private const uint WTD_REVOKE_NONE = 0;
		private const uint WTD_CHOICE_FILE = 1;
		/// <summary>
		/// With the state action ignored, no state handle is returned, so no closing call to
		/// WinVerifyTrust is needed.
		/// </summary>
		private const uint WTD_STATEACTION_IGNORE = 0;

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		private struct WINTRUST_FILE_INFO
		{
			public uint cbStruct;
			public string pcwszFilePath;
			public IntPtr hFile;
			public IntPtr pgKnownSubject;
		}

		[StructLayout(LayoutKind.Sequential)]
		private struct WINTRUST_DATA
		{
			public uint cbStruct;
			public IntPtr pPolicyCallbackData;
			public IntPtr pSIPClientData;
			public uint dwUIChoice;
			public uint fdwRevocationChecks;
			public uint dwUnionChoice;
			public IntPtr pFile;
			public uint dwStateAction;
			public IntPtr hWVTStateData;
			public IntPtr pwszURLReference;
			public uint dwProvFlags;
			public uint dwUIContext;
		}

		[DllImport("wintrust.dll", ExactSpelling = true, SetLastError = false, CharSet = CharSet.Unicode)]
		private static extern uint WinVerifyTrust(IntPtr hwnd, [MarshalAs(UnmanagedType.LPStruct)] Guid pgActionID, ref WINTRUST_DATA pWVTData);

		/// <summary>
		/// True when the file carries a valid signature that chains to a trusted root.
		/// </summary>
		public static bool IsTrusted(string fileName)
		{
			// cbStruct tells Windows which version of the structure it receives. hFile and
			// pgKnownSubject stay zero, so the file is opened by its path.
			var fileInfo = new WINTRUST_FILE_INFO
			{
				cbStruct = (uint)Marshal.SizeOf(typeof(WINTRUST_FILE_INFO)),
				pcwszFilePath = fileName
			};
			IntPtr pFile = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(WINTRUST_FILE_INFO)));
			Marshal.StructureToPtr(fileInfo, pFile, false);
			try
			{
				var data = new WINTRUST_DATA
				{
					cbStruct = (uint)Marshal.SizeOf(typeof(WINTRUST_DATA)),
					dwUIChoice = WTD_UI_NONE,
					fdwRevocationChecks = WTD_REVOKE_NONE,
					dwUnionChoice = WTD_CHOICE_FILE,
					pFile = pFile,
					dwStateAction = WTD_STATEACTION_IGNORE
				};
				return WinVerifyTrust(IntPtr.Zero, WINTRUST_ACTION_GENERIC_VERIFY_V2, ref data) == 0;
			}
			catch (DllNotFoundException)
			{
				return false;
			}
			catch (EntryPointNotFoundException)
			{
				return false;
			}
			finally
			{
				// DestroyStructure frees the path string that StructureToPtr marshalled into
				// native memory. It must run before FreeHGlobal, which releases only the block
				// that holds the pointer.
				Marshal.DestroyStructure(pFile, typeof(WINTRUST_FILE_INFO));
				Marshal.FreeHGlobal(pFile);
			}
		}
	}
}
