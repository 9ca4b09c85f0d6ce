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

    /// <summary>
    /// Product from the installation's ProductEdition registry value: Canada for "Canada" (any
    /// case), the United States edition otherwise.
    /// </summary>
    internal static void SetProductionEditionFromRegistry()
    {
      string edition = Sage.ApplicationTelemetry.AppTel.ProductEdition ?? string.Empty;
      Product = edition.Trim().ToUpperInvariant() == "CANADA" ? BusinessLogic.ProductEdition.Canada : BusinessLogic.ProductEdition.UnitedStates;
      // The edition decides the date format of every date the tool writes (as the migration sets it).
      DateUtilities.MBDate.SetDateFormat(Product == BusinessLogic.ProductEdition.Canada ? "CA" : "US");
    }
  }
}
