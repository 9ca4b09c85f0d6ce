using System;
using System.IO;
using Microsoft.Win32;
using Sage.Diagnostics;

namespace SSMSInterceptor
{
	/// <summary>
	/// Puts the interceptor in front of SQL Server Management Studio on this machine: Windows starts
	/// SSMSInterceptor.exe (beside the running program) in place of Ssms.exe, and the interceptor
	/// shows its warnings before it opens Management Studio.
	/// </summary>
	public static class Installer
	{
		private const string ImageFileExecutionOptions = @"SOFTWARE\Microsoft\Windows NT\CurrentVersion\Image File Execution Options\Ssms.exe";

		public static void Install()
		{
			string interceptor = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SSMSInterceptor.exe");
			if (!File.Exists(interceptor))
			{
				Log.Information("SSMSInterceptor.exe is not installed beside " + AppDomain.CurrentDomain.FriendlyName + "; Management Studio is left as it is.", "", "");
				return;
			}
			using (RegistryKey key = Registry.LocalMachine.CreateSubKey(ImageFileExecutionOptions))
				key.SetValue("Debugger", "\"" + interceptor + "\"");
		}
	}
}
