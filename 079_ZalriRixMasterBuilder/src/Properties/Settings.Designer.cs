namespace ZalriRix.MasterBuilder.Properties
{
	/// <summary>
	/// The program's own user settings (app.config / user.config).
	/// </summary>
	internal sealed partial class Settings : System.Configuration.ApplicationSettingsBase
	{
		private static Settings defaultInstance = (Settings)System.Configuration.ApplicationSettingsBase.Synchronized(new Settings());

		public static Settings Default
		{
			get { return defaultInstance; }
		}

		/// <summary>
		/// Whether printing caches bitmaps.
		/// </summary>
		[System.Configuration.UserScopedSetting()]
		[System.Configuration.DefaultSettingValue("False")]
		public bool UsePrinterCaching
		{
			get { return (bool)this["UsePrinterCaching"]; }
			set { this["UsePrinterCaching"] = value; }
		}

		[System.Configuration.UserScopedSetting()]
		[System.Configuration.DefaultSettingValue("False")]
		public bool DisableEditingPostedTransactions
		{
			get { return (bool)this["DisableEditingPostedTransactions"]; }
			set { this["DisableEditingPostedTransactions"] = value; }
		}
	}
}
