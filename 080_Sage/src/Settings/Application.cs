using Sage.Diagnostics;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;

namespace Sage.Settings
{
  /// <summary>
  /// Each setting is a file in the instance storage directory: its existence means set, and its
  /// contents hold the value. Public members catch every exception and fall back to an empty
  /// string, false or the default.
  /// </summary>
  public class Application
  {
    /// <summary>
    /// Touch an application setting with the specified name.
    /// </summary>
    /// <param name="name">Name of setting.</param>
    /// <returns>Full path to touched setting.</returns>
    public static string SetSetting(string name) => SetSetting(GetPath, name);

    /// <summary>
    /// Touch a setting in the storage directory that the function gives (Shared and User keep
    /// theirs in other directories).
    /// </summary>
    internal static string SetSetting(Func<string> directory, string name)
    {
      try
      {
        return CreateSettingFile(directory, name);
      }
      catch
      {
        return string.Empty;
      }
    }

    /// <summary>
    /// Create or update an application setting with the specified name.
    /// </summary>
    /// <param name="name">Name of setting.</param>
    /// <param name="value">Contents of setting.</param>
    /// <returns>Full path to setting.</returns>
    public static string SetSetting(string name, string value) => SetSetting(GetPath, name, value);

    internal static string SetSetting(Func<string> directory, string name, string value)
    {
      try
      {
        string fileName = CreateSettingFile(directory, name);
        File.WriteAllText(fileName, value);
        return fileName;
      }
      catch
      {
        return string.Empty;
      }
    }

    /// <summary>
    /// Get an application setting with the specified name.
    /// </summary>
    /// <param name="name">Name of setting.</param>
    /// <returns>Contents of setting, if it is set, or empty string if it is not set.</returns>
    public static string GetSetting(string name) => GetSetting(GetPath, name);

    internal static string GetSetting(Func<string> directory, string name)
    {
      try
      {
        string fileName = GetFileName(directory, name);

        return File.Exists(fileName)
          ? File.ReadAllText(fileName)
          : string.Empty;
      }
      catch
      {
        return string.Empty;
      }
    }

    /// <summary>
    /// Get an application setting with the specified name as an integer.
    /// </summary>
    /// <param name="name">Name of setting.</param>
    /// <param name="defaultValue">Default value if not assigned or unparseable.</param>
    /// <returns>Contents of setting, if it can be parsed as an int, or default value if it is not set or cannot be parsed.</returns>
    public static int GetSetting(string name, int defaultValue)
    {
      int value = 0;
      string value_text = GetSetting(name);

      if(string.IsNullOrEmpty(value_text) || !int.TryParse(value_text, out value))
      {
        value = defaultValue;
      }

      return value;
    }

    /// <summary>
    /// Get an application setting with the specified name as a string.
    /// </summary>
    /// <param name="name">Name of setting.</param>
    /// <param name="defaultValue">Default value if not assigned.</param>
    /// <returns>Contents of setting, if it is set, or default value if it is not set.</returns>
    public static string GetSetting(string name, string defaultValue)
    {
      try
      {
        string fileName = GetFileName(GetPath, name);

        return File.Exists(fileName)
          ? File.ReadAllText(fileName)
          : defaultValue;
      }
      catch
      {
        return string.Empty;
      }
    }

    /// <summary>
    /// Test whether an application setting is set.
    /// </summary>
    /// <param name="name">Name of setting.</param>
    /// <returns>True, if setting is set, otherwise false.</returns>
    public static bool IsSet(string name) => IsSet(GetPath, name);

    internal static bool IsSet(Func<string> directory, string name)
    {
      try
      {
        return File.Exists(GetFileName(directory, name));
      }
      catch
      {
        return false;
      }
    }

    /// <summary>
    /// Flip an application setting.
    /// </summary>
    /// <param name="name">Name of setting.</param>
    /// <returns>Boolean value of setting after flip.</returns>
    public static bool FlipSetting(string name) => FlipSetting(GetPath, name);

    internal static bool FlipSetting(Func<string> directory, string name)
    {
      try
      {
        // Returns the new state; a failure also returns false, which reads the same as cleared.
        bool value = !IsSet(directory, name);

        if(value)
        {
          CreateSettingFile(directory, name);
        }
        else
        {
          // Clearing deletes the file, so any stored value is lost.
          DeleteSettingsFile(directory, name);
        }

        return value;
      }
      catch
      {
        return false;
      }
    }

    /// <summary>
    /// Clear an application setting.
    /// </summary>
    /// <param name="name">Name of setting.</param>
    public static void ClearSetting(string name) => ClearSetting(GetPath, name);

    internal static void ClearSetting(Func<string> directory, string name)
    {
      try
      {
        if(IsSet(directory, name))
        {
          DeleteSettingsFile(directory, name);
        }
      }
      catch
      { }
    }

    /// <summary>
    /// Host for debug assert simulation.
    /// </summary>
    /// <param name="setting">Setting to read to determine if a simulation assertion is in order.</param>
    [Conditional("DEBUG")]
    public static void SimulateException(string setting)
    {
      if(IsSet(setting))
      {
        throw new Exception(setting);
      }
    }

    /// <summary>
    /// Like SimulateException, calls and their argument evaluation are dropped in builds without
    /// DEBUG. Stored text the converter cannot handle throws to the caller.
    /// </summary>
    [Conditional("DEBUG")]
    public static void SimulateValue<T>(string setting, ref T value)
    {
      if(IsSet(setting))
      {
        string val = GetSetting(setting);

        value = (T)TypeDescriptor.GetConverter(typeof(T)).ConvertFrom(val);

        Log.Diagnostic(FormattableString.Invariant($"Application setting “{setting}” is set to “{value}”."));
      }
    }

    /// <summary>
    /// Get the storage path for this running instance of the application.
    /// </summary>
    /// <returns>Full path to storage directory.</returns>
    public static string GetPath()
    {
      try
      {
        lock(pathLock)
        {
          // Empty means not yet computed. A result is cached for the life of the process, and the
          // lock keeps concurrent first calls from computing it twice.
          if(path == string.Empty)
          {
            // Get the name of the currently running process.
            string fileName = Process.GetCurrentProcess().ProcessName;

            // Strip the extension.
            string processName = Path.GetFileNameWithoutExtension(fileName);

            // If the process name has no .EXE extension, use it as is.
            if(!Path.GetExtension(fileName).Equals(".EXE"))
            {
              // Equals is case-sensitive: "App.EXE" becomes "App", but "App.exe" is kept whole.
              processName = fileName;
            }

            // Strip the 33-character prefix from names that start with ⍺.
            if(processName.StartsWith("⍺") && processName.Length > 33)
            {
              // Keeps everything after the first 33 characters, so a 40-character name leaves 7.
              // The length test ensures at least one character remains.
              processName = processName.Substring(33);
            }

            // Recompose the final path.
            fileName = Path.Combine(Path.GetDirectoryName(fileName), processName);
            path = Common.GetPath(fileName);
          }
        }

        return path;
      }
      catch
      {
        // On failure nothing is cached, so the next call tries again.
        return string.Empty;
      }
    }

    private static string GetFileName(Func<string> directory, string name)
    {
      return Path.Combine(directory(), Common.SettingName(name));
    }

    private static string CreateSettingFile(Func<string> directory, string name)
    {
      string fileName = GetFileName(directory, name);

      if(!File.Exists(fileName))
      {
        // Dispose at once to release the handle, so later writes and deletes can open the file. An
        // existing file keeps its contents.
        File.Create(fileName).Dispose();
      }

      return fileName;
    }

    private static void DeleteSettingsFile(Func<string> directory, string name)
    {
      string fileName = GetFileName(directory, name);

      if(File.Exists(fileName))
      {
        File.Delete(fileName);
      }
    }

    private static object pathLock = new object();
    private static string path = string.Empty;
  }
}
