using NorveTor.Database;

namespace ZalriRix.DatabaseAdministration.Common
{
  /// <summary>
  /// Shared settings set at startup and read across the tool.
  /// </summary>
  static class ApplicationInfo
  {
    internal static BusinessLogic.ProductEdition Product { get; set; }
    internal static string ApplicationName { get; set; }
    internal static System.Drawing.Icon ApplicationIcon { get; set; }
  }
}
