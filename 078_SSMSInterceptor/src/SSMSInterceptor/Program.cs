using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Sage;
using Sage.Diagnostics;

namespace SSMSInterceptor
{
	/// <summary>
	/// Windows starts the interceptor in place of Ssms.exe (see Installer), passing Management
	/// Studio's own path and its arguments. Unless the user chose not to see it again, the warning
	/// is shown first; its buttons start Management Studio or Database Administration.
	/// </summary>
	internal static class Program
	{
		private const string SageOnlyAppsEnabled = "-SageOnlyAppsEnabled";
		private const uint DEBUG_ONLY_THIS_PROCESS = 0x00000002;

		private static string[] ssmsCommandLine = new string[0];

		[STAThread]
		private static void Main(string[] args)
		{
			ssmsCommandLine = args;
			if (Settings.User.IsSet("NoInterceptor"))
			{
				StartSSMS();
				return;
			}
			Application.EnableVisualStyles();
			Application.Run(new SSMSWarning());
		}

		/// <summary>
		/// The SQL Server instances on which Database Administration has put its logon trigger
		/// (Server.LimitSQLConnections records each as the shared setting
		/// "&lt;instance&gt;-SageOnlyAppsEnabled"), where a Management Studio logon is refused
		/// unless the trigger allows it.
		/// </summary>
		internal static List<string> ImpendingTriggerExecutionDenial()
		{
			string path = Settings.Shared.GetPath();
			if (string.IsNullOrEmpty(path) || !Directory.Exists(path)) return new List<string>();
			return Directory.GetFiles(path, "*" + SageOnlyAppsEnabled)
				.Select(file => Path.GetFileName(file))
				.Select(name => name.Substring(0, name.Length - SageOnlyAppsEnabled.Length))
				.OrderBy(name => name)
				.ToList();
		}

		/// <summary>
		/// Starts Management Studio as Windows was asked to. It is created under this process as
		/// its debugger and let go at once, so Windows does not hand it to the interceptor again.
		/// </summary>
		internal static void StartSSMS()
		{
			if (ssmsCommandLine.Length == 0)
			{
				Log.Information("No Management Studio command line was given to the interceptor.", "", "");
				return;
			}
			string commandLine = string.Join(" ", ssmsCommandLine.Select(arg => "\"" + arg + "\""));
			var startup = new STARTUPINFO { cb = Marshal.SizeOf(typeof(STARTUPINFO)) };
			PROCESS_INFORMATION info;
			if (!CreateProcess(null, commandLine, IntPtr.Zero, IntPtr.Zero, false, DEBUG_ONLY_THIS_PROCESS, IntPtr.Zero, null, ref startup, out info))
				throw new Win32Exception();
			DebugActiveProcessStop(info.dwProcessId);
			CloseHandle(info.hThread);
			CloseHandle(info.hProcess);
		}

		/// <summary>
		/// Database Administration is installed beside the interceptor (Installer puts the
		/// interceptor beside it).
		/// </summary>
		internal static void StartDatabaseAdministration()
		{
			System.Diagnostics.Process.Start(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ZalriRix.DatabaseAdministration.exe"));
		}

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		private struct STARTUPINFO
		{
			public int cb;
			public string lpReserved, lpDesktop, lpTitle;
			public int dwX, dwY, dwXSize, dwYSize, dwXCountChars, dwYCountChars, dwFillAttribute, dwFlags;
			public short wShowWindow, cbReserved2;
			public IntPtr lpReserved2, hStdInput, hStdOutput, hStdError;
		}

		[StructLayout(LayoutKind.Sequential)]
		private struct PROCESS_INFORMATION
		{
			public IntPtr hProcess, hThread;
			public int dwProcessId, dwThreadId;
		}

		[DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
		private static extern bool CreateProcess(string lpApplicationName, string lpCommandLine, IntPtr lpProcessAttributes, IntPtr lpThreadAttributes, bool bInheritHandles, uint dwCreationFlags, IntPtr lpEnvironment, string lpCurrentDirectory, ref STARTUPINFO lpStartupInfo, out PROCESS_INFORMATION lpProcessInformation);

		[DllImport("kernel32.dll", SetLastError = true)]
		private static extern bool DebugActiveProcessStop(int dwProcessId);

		[DllImport("kernel32.dll", SetLastError = true)]
		private static extern bool CloseHandle(IntPtr hObject);
	}
}
