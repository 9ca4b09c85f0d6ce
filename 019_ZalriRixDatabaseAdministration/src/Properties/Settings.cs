namespace ZalriRix.DatabaseAdministration.Properties
{
    /// <summary>
    /// The program's user settings store (ConnectToServer saves it after a connection).
    /// </summary>
    internal sealed class Settings : System.Configuration.ApplicationSettingsBase
    {
        private static readonly Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }
    }
}
