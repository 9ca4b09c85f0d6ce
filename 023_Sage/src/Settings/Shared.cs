namespace Sage.Settings
{
  /// <summary>
  /// Settings shared by every application and user of this machine.
  /// </summary>
  public static class Shared
  {
    // The storage directory; the settings themselves work as Application's do.
    private static string Directory() => Common.GetPath("Shared");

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
  }
}
