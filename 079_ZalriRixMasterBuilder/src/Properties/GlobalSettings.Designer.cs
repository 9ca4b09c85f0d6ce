namespace ZalriRix.MasterBuilder.Properties
{
	/// <summary>
	/// The settings older releases kept per user; at start Initialization moves each one, by its
	/// name, to the shared or application settings.
	/// </summary>
	internal sealed partial class GlobalSettings : System.Configuration.ApplicationSettingsBase
	{
		private static GlobalSettings defaultInstance = (GlobalSettings)System.Configuration.ApplicationSettingsBase.Synchronized(new GlobalSettings());

		public static GlobalSettings Default
		{
			get { return defaultInstance; }
		}

		[System.Configuration.UserScopedSetting()]
		[System.Configuration.DefaultSettingValue("")]
		public string PathToDotNetAssemblies
		{
			get { return (string)this["PathToDotNetAssemblies"]; }
			set { this["PathToDotNetAssemblies"] = value; }
		}

		[System.Configuration.UserScopedSetting()]
		[System.Configuration.DefaultSettingValue("")]
		public string MasterDatabaseKeyOverride
		{
			get { return (string)this["MasterDatabaseKeyOverride"]; }
			set { this["MasterDatabaseKeyOverride"] = value; }
		}

		[System.Configuration.UserScopedSetting()]
		[System.Configuration.DefaultSettingValue("")]
		public string ProperlyFormattedDataSourceOverride
		{
			get { return (string)this["ProperlyFormattedDataSourceOverride"]; }
			set { this["ProperlyFormattedDataSourceOverride"] = value; }
		}

		[System.Configuration.UserScopedSetting()]
		[System.Configuration.DefaultSettingValue("False")]
		public bool InterceptorInstalled
		{
			get { return (bool)this["InterceptorInstalled"]; }
			set { this["InterceptorInstalled"] = value; }
		}

		[System.Configuration.UserScopedSetting()]
		[System.Configuration.DefaultSettingValue("0")]
		public int PerDatabaseConnectionTimeout
		{
			get { return (int)this["PerDatabaseConnectionTimeout"]; }
			set { this["PerDatabaseConnectionTimeout"] = value; }
		}

		[System.Configuration.UserScopedSetting()]
		[System.Configuration.DefaultSettingValue("False")]
		public bool UseAlternateMethodOfSavingTakeoffLines
		{
			get { return (bool)this["UseAlternateMethodOfSavingTakeoffLines"]; }
			set { this["UseAlternateMethodOfSavingTakeoffLines"] = value; }
		}

		[System.Configuration.UserScopedSetting()]
		[System.Configuration.DefaultSettingValue("False")]
		public bool SkipCalculationOfCostCellOnAssemblyRowsInTakeoffs
		{
			get { return (bool)this["SkipCalculationOfCostCellOnAssemblyRowsInTakeoffs"]; }
			set { this["SkipCalculationOfCostCellOnAssemblyRowsInTakeoffs"] = value; }
		}

		[System.Configuration.UserScopedSetting()]
		[System.Configuration.DefaultSettingValue("False")]
		public bool NoBackupWarnings
		{
			get { return (bool)this["NoBackupWarnings"]; }
			set { this["NoBackupWarnings"] = value; }
		}

		[System.Configuration.UserScopedSetting()]
		[System.Configuration.DefaultSettingValue("False")]
		public bool SkipPayrollCalcsForW2s
		{
			get { return (bool)this["SkipPayrollCalcsForW2s"]; }
			set { this["SkipPayrollCalcsForW2s"] = value; }
		}

		[System.Configuration.UserScopedSetting()]
		[System.Configuration.DefaultSettingValue("False")]
		public bool SkipPayrollCalcsForW2s_ForRenbeMex
		{
			get { return (bool)this["SkipPayrollCalcsForW2s_ForRenbeMex"]; }
			set { this["SkipPayrollCalcsForW2s_ForRenbeMex"] = value; }
		}
	}
}
