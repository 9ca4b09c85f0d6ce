using System.IO;
using System.Linq;

namespace Sage.Settings
{
  /// <summary>
  /// Storage shared by the setting classes. Each setting is a file in a storage directory: its
  /// existence means set, and its contents hold the value.
  /// </summary>
  internal static class Common
  {
    /// <summary>
    /// Root of the machine-wide setting directories.
    /// </summary>
    internal static string Root =>
      Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData), "Sage", "Settings");

    /// <summary>
    /// Storage directory for the named owner (an application or "Shared"), created when missing.
    /// </summary>
    internal static string GetPath(string name)
    {
      return CreateDirectory(Path.Combine(Root, SettingName(name)));
    }

    internal static string CreateDirectory(string path)
    {
      Directory.CreateDirectory(path);
      return path;
    }

    /// <summary>
    /// File name of a setting: characters a file name can't hold become underscores.
    /// </summary>
    internal static string SettingName(string name)
    {
      char[] invalid = Path.GetInvalidFileNameChars();
      return new string(name.Select(c => invalid.Contains(c) ? '_' : c).ToArray());
    }
  }
}
