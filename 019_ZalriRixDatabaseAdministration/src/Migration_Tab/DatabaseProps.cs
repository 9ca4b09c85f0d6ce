using System;

namespace ZalriRix.DatabaseAdministration.Migration_Tab
{
	/// <summary>
	/// A collection of database properties that should only be seen here in the Migration class.
	/// </summary>
	internal static class DatabaseProps
	{
		/// <summary>
		/// The default path for the file share.
		/// </summary>
		internal static string DataPath { get; set; }

		/// <summary>
		/// Product editions (country editions).
		/// </summary>
		internal enum Products
		{
			/// <summary>
			/// The codes for US Edition.
			/// </summary>
			UnitedStates = 1,
			/// <summary>
			/// The codes for Canada Edition.
			/// </summary>
			Canada = 2
		}

		/// <summary>
		/// The country edition.
		/// </summary>
		internal static Products ProductEdition { get; set; }

		/// <summary>
		/// Boolean value saying that the database has encryption turned on.
		/// </summary>
		internal static bool IsEncryptionOn { get; set; }
	}
}
