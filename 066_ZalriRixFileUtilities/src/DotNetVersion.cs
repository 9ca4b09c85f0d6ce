/*
 * Checks whether the installed .NET Framework meets the program's minimum, and supplies the text
 * to show when it does not.
 */
using System;

namespace ZalriRix.FileUtilities
{
	/// <summary>
	/// The .NET Framework the program needs (4.8).
	/// </summary>
	public static class DotNetVersion
	{
		private const int MinimumRelease = 528040;

		public static bool IsMinimumDotNetVersion()
		{
			int release;
			string source;
			Version version = Sage.Environment.DotNetFramework.GetVersionInformation(out release, out source);
			// When the lookup reports release 0, the version is compared with 4.0.30319 instead of
			// comparing the release with MinimumRelease.
			return release == 0 ? version >= new Version(4, 0, 30319) : release >= MinimumRelease;
		}

		public static string GetMessageTextForInvalidDotNet()
		{
			return "This program requires Microsoft .NET Framework 4.8 or later.\r\n\r\nInstall it from Windows Update, and then start the program again.";
		}
	}
}
