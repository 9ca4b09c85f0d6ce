using System.Linq;

namespace Sage.Environment
{
  /// <summary>
  /// Processes of the signed-in user (the quick start counts the running copies of the program).
  /// Kept with the program: inside 023 the name would hide System.Diagnostics.Process from the
  /// Sage.Environment classes.
  /// </summary>
  public static class Process
  {
    /// <summary>
    /// Handles of the running processes with this name (no extension) in the current user's
    /// session; the caller's own process is among them.
    /// </summary>
    public static System.IntPtr[] GetProcessHandlesForCurrentUser(string processName)
    {
      int sessionId = System.Diagnostics.Process.GetCurrentProcess().SessionId;
      return System.Diagnostics.Process.GetProcessesByName(processName)
        .Where(process => process.SessionId == sessionId)
        .Select(process => process.Handle)
        .ToArray();
    }
  }
}
