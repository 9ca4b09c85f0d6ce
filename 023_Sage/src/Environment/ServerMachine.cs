using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Threading;
using System.Windows.Forms;

namespace Sage.Environment
{
	/// <summary>
	/// The system disk's sector size, which SQL Server needs to be 4K at most.
	/// </summary>
	public static class Disk
	{
		private const string StorNvmeKey = @"SYSTEM\CurrentControlSet\Services\stornvme\Parameters\Device";
		private const string ForcedValue = "ForcedPhysicalSectorSizeInBytes";

		/// <summary>
		/// The physical sector size of the system drive in bytes: 4095 once the forced size is set in the
		/// registry, 0 when it can't be read.
		/// </summary>
		public static int GetSystemDriveSectorSizeInKB()
		{
			string[] forced = Registry.GetValue_LocalMachine<string[]>(StorNvmeKey, ForcedValue, null);
			if (forced != null && forced.Any(v => v.Trim() == "* 4095"))
				return 4095;

			string output, errors;
			string systemDirectory = System.Environment.SystemDirectory;
			string drive = string.IsNullOrEmpty(systemDirectory) ? string.Empty : Path.GetPathRoot(systemDirectory).TrimEnd('\\');
			if (string.IsNullOrEmpty(drive) || Powershell.ExecuteCommand64bit("fsutil fsinfo sectorinfo " + drive, out output, out errors) != 0 || output == null)
				return 0;
			foreach (string line in output.Split('\n'))
			{
				int size;
				if (line.Contains("PhysicalBytesPerSectorForPerformance") && int.TryParse(line.Split(':').Last().Trim(), out size))
					return size;
			}
			return 0;
		}

		/// <summary>
		/// Makes the NVMe driver report 4K sectors (takes effect after a restart).
		/// </summary>
		public static void Apply8KSectorRegistryHack()
		{
			Registry.SetValue_LocalMachine(StorNvmeKey, ForcedValue, new[] { "* 4095" });
		}
	}

	/// <summary>
	/// State of the operating system.
	/// </summary>
	public static class OS
	{
		/// <summary>
		/// True when Windows waits for a restart to finish installing updates.
		/// </summary>
		public static bool UpdateRestartRequired()
		{
			return KeyExists(@"SOFTWARE\Microsoft\Windows\CurrentVersion\WindowsUpdate\Auto Update\RebootRequired")
				|| KeyExists(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Component Based Servicing\RebootPending");
		}

		private static bool KeyExists(string keyPath)
		{
			try
			{
				using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(keyPath))
					return key != null;
			}
			catch (Exception)
			{
				return false;
			}
		}
	}

	/// <summary>
	/// One running copy of a program per machine. (Not named Application: files that use both
	/// Sage.Environment and System.Windows.Forms would no longer know which Application they mean.)
	/// </summary>
	public static class SingleInstance
	{
		/// <summary>
		/// Runs the action while holding the named mutex and returns true; returns false at once when
		/// another process holds it.
		/// </summary>
		public static bool SingleInstanceApplication(string mutexName, Action run)
		{
			bool createdNew;
			using (Mutex mutex = new Mutex(true, mutexName, out createdNew))
			{
				if (!createdNew)
					return false;
				try
				{
					run();
				}
				finally
				{
					mutex.ReleaseMutex();
				}
				return true;
			}
		}
	}

	/// <summary>
	/// Shares and ports of the machine.
	/// </summary>
	public static class Network
	{
		/// <summary>
		/// True when the share can be reached (and, with write, a file can be written to it and removed).
		/// </summary>
		public static bool IsShareAvailable(string shareName, bool write)
		{
			try
			{
				if (string.IsNullOrEmpty(shareName) || !Directory.Exists(shareName))
					return false;
				if (!write)
					return true;
				string probe = Path.Combine(shareName, Guid.NewGuid().ToString("N") + ".tmp");
				File.WriteAllText(probe, "");
				File.Delete(probe);
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// True when a program already listens on the TCP port.
		/// </summary>
		public static bool IsTCPPortInUse(int port)
		{
			return IPGlobalProperties.GetIPGlobalProperties().GetActiveTcpListeners().Any(endPoint => endPoint.Port == port);
		}
	}

	public static partial class Display
	{
		/// <summary>
		/// True when a screen is at least width x height.
		/// </summary>
		public static bool MinimumSize(int width, int height)
		{
			return Screen.AllScreens.Any(screen => screen.Bounds.Width >= width && screen.Bounds.Height >= height);
		}
	}

	/// <summary>
	/// Microsoft Defender settings for this program.
	/// </summary>
	public static class WindowsDefender
	{
		/// <summary>
		/// Removes the Defender exclusion of the running program, so it is scanned like any other.
		/// </summary>
		public static void RemoveExclusionForCurrentProcess()
		{
			string output, errors;
			string path = Process.GetCurrentProcess().MainModule.FileName;
			Powershell.ExecuteCommand64bit("Remove-MpPreference -ExclusionProcess '" + path.Replace("'", "''") + "'", out output, out errors);
		}
	}

	/// <summary>
	/// Sounds of the current user.
	/// </summary>
	public static class Audio
	{
		/// <summary>
		/// Selects the "No Sounds" scheme for the current user.
		/// </summary>
		public static void SetSoundSchemeToNoSounds()
		{
			Registry.SetValue_CurrentUser(@"AppEvents\Schemes", "", ".None");
		}
	}
}
