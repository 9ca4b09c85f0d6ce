namespace Sage.Settings
{
  /// <summary>
  /// Settings shared by every application and user of this machine.
  /// </summary>
  public static class Shared
  {
    private static readonly FileSettings settings = new FileSettings(() => Common.GetPath("Shared"));

    public static string GetPath() => settings.GetPath();
    public static string SetSetting(string name) => settings.SetSetting(name);
    public static string SetSetting(string name, string value) => settings.SetSetting(name, value);
    public static string GetSetting(string name) => settings.GetSetting(name);
    public static bool IsSet(string name) => settings.IsSet(name);
    public static bool FlipSetting(string name) => settings.FlipSetting(name);
    public static void ClearSetting(string name) => settings.ClearSetting(name);
  }
}
