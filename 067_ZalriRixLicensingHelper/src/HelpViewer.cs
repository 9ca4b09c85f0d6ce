using System.Runtime.InteropServices;

namespace ZalriRix.LicensingHelper
{
  /// <summary>
  /// Invokes the help topic
  /// </summary>
  static class HelpViewer
  {
    //For calling ShellExecute to display the help viewer.

    // Retrieves an instance handle for the executable file associated with a given file
    [DllImport("shell32.dll", EntryPoint = "ShellExecute")]
    public static extern int ShellExecute(int hwnd, string lpOperation, string lpFile, string lpParameters, string lpDirectory, int nShowCmd);

    /// <summary>
    /// Cached as "major_minor" taken from the file version of this assembly, e.g. file version
    /// 18.2.x.x gives "18_2". Empty means it has not been built yet.
    /// </summary>
    private static string HelpProductVersion { get; set; }

    private static void InitializeHelp()
    {
      // Both parts come from the executing assembly's file version, not its assembly version, so
      // the help URL follows the file version.
      int iMajor = System.Diagnostics.FileVersionInfo.GetVersionInfo(System.Reflection.Assembly.GetExecutingAssembly().Location).FileMajorPart;
      int iMinor = System.Diagnostics.FileVersionInfo.GetVersionInfo(System.Reflection.Assembly.GetExecutingAssembly().Location).FileMinorPart;
      HelpProductVersion = iMajor.ToString() + "_" + iMinor.ToString();
    }
    /// <summary>
    /// Locate and display the specified topic of help
    /// </summary>
    /// <param name="helpTopicId">ID in the help file for the topic</param>
    public static void ShowHelp(int helpTopicId)
    {
      // Build the version segment once, on first use; later calls reuse it.
      if (string.IsNullOrEmpty(HelpProductVersion))
        InitializeHelp();

      // Construct URL for the topic
      string url = string.Format(@"http://{0}/help/SpecifyLicenseServer/{1}/SpecifyLicenseServer.htm#cshid={2}", @"contractorhelp.example", HelpProductVersion, helpTopicId);
      // Launch the default browser
      ShellExecute(0, "Open", url, "", "", 0);
    }
  }
}
