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

  /// <summary>
  /// A set of settings kept as files in one directory. Public members of the callers catch every
  /// exception and fall back to an empty string, false or the default.
  /// </summary>
  internal class FileSettings
  {
    private readonly System.Func<string> directory;

    internal FileSettings(System.Func<string> directory)
    {
      this.directory = directory;
    }

    internal string GetPath()
    {
      try { return directory(); }
      catch { return string.Empty; }
    }

    private string FileName(string name) => Path.Combine(directory(), Common.SettingName(name));

    internal string SetSetting(string name, string value = null)
    {
      try
      {
        string fileName = FileName(name);
        if (value != null) File.WriteAllText(fileName, value);
        else if (!File.Exists(fileName)) File.Create(fileName).Dispose();
        return fileName;
      }
      catch { return string.Empty; }
    }

    internal string GetSetting(string name, string defaultValue = "")
    {
      try
      {
        string fileName = FileName(name);
        return File.Exists(fileName) ? File.ReadAllText(fileName) : defaultValue;
      }
      catch { return string.Empty; }
    }

    internal bool IsSet(string name)
    {
      try { return File.Exists(FileName(name)); }
      catch { return false; }
    }

    internal bool FlipSetting(string name)
    {
      try
      {
        bool value = !IsSet(name);
        if (value) SetSetting(name);
        else File.Delete(FileName(name));
        return value;
      }
      catch { return false; }
    }

    internal void ClearSetting(string name)
    {
      try
      {
        if (IsSet(name)) File.Delete(FileName(name));
      }
      catch { }
    }
  }
}
