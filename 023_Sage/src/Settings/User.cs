using System.IO;

namespace Sage.Settings
{
  /// <summary>
  /// Settings of the current user, kept in the user's roaming application data.
  /// </summary>
  public static class User
  {
    // The storage directory; the settings themselves work as Application's do.
    private static string Directory() => Common.CreateDirectory(
      Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), "Sage", "Settings"));

    public static string GetPath()
    {
      try { return Directory(); }
      catch { return string.Empty; }
    }

    public static string SetSetting(string name) => Application.SetSetting(Directory, name);
    public static string SetSetting(string name, string value) => Application.SetSetting(Directory, name, value);
    public static string GetSetting(string name) => Application.GetSetting(Directory, name);
    public static bool IsSet(string name) => Application.IsSet(Directory, name);
    public static bool FlipSetting(string name) => Application.FlipSetting(Directory, name);
    public static void ClearSetting(string name) => Application.ClearSetting(Directory, name);

    /// <summary>
    /// The folder a file dialog last used, remembered per dialog title and calling member.
    /// </summary>
    public static string GetFileDialogInitialDirectory(string title, string memberName, string caller)
    {
      return GetSetting(FileDialogSettingName(title, memberName, caller));
    }

    public static void SetFileDialogInitialDirectory(string value, string title, string memberName, string caller)
    {
      SetSetting(FileDialogSettingName(title, memberName, caller), value);
    }

    private static string FileDialogSettingName(string title, string memberName, string caller)
    {
      return $"FileDialog-{Path.GetFileNameWithoutExtension(caller)}-{memberName}-{title}";
    }
  }
}
