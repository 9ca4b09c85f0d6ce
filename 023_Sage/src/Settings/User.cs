using System.IO;

namespace Sage.Settings
{
  /// <summary>
  /// Settings of the current user, kept in the user's roaming application data.
  /// </summary>
  public static class User
  {
    private static readonly FileSettings settings = new FileSettings(() => Common.CreateDirectory(
      Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), "Sage", "Settings")));

    public static string GetPath() => settings.GetPath();
    public static string SetSetting(string name) => settings.SetSetting(name);
    public static string SetSetting(string name, string value) => settings.SetSetting(name, value);
    public static string GetSetting(string name) => settings.GetSetting(name);
    public static bool IsSet(string name) => settings.IsSet(name);
    public static bool FlipSetting(string name) => settings.FlipSetting(name);
    public static void ClearSetting(string name) => settings.ClearSetting(name);

    /// <summary>
    /// The folder a file dialog last used, remembered per dialog title and calling member.
    /// </summary>
    public static string GetFileDialogInitialDirectory(string title, string memberName, string caller)
    {
      return settings.GetSetting(FileDialogSettingName(title, memberName, caller));
    }

    public static void SetFileDialogInitialDirectory(string value, string title, string memberName, string caller)
    {
      settings.SetSetting(FileDialogSettingName(title, memberName, caller), value);
    }

    private static string FileDialogSettingName(string title, string memberName, string caller)
    {
      return $"FileDialog-{Path.GetFileNameWithoutExtension(caller)}-{memberName}-{title}";
    }
  }
}
