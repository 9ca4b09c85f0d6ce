namespace NorveTor.ApiInterface
{
	using System.ComponentModel;

	/// <summary>
	/// Simple enumeration to denote a result for an update to an entity attempted in
	/// RENBEREN.
	/// </summary>
	public enum RENBERENEntityUpdateResult
	{
		/// <summary>
		/// Entity update was successful.
		/// </summary>
		Success,
		/// <summary>
		/// User canceled update via RENBEREN UI.
		/// </summary>
		UserCanceled,
		/// <summary>
		/// An error occurred for any other reason while attempting to update the record.
		/// </summary>
		Error
	}

	/// <summary>
	/// Currrently, we support Vendor, Client, and Job entity types for RENBEREN.
	/// </summary>
	public enum RENBERENSupportedEntityType
	{
		/// <summary>
		/// The Description text gives each kind a display name separate from the enum member name,
		/// so renaming a member need not change that text.
		/// </summary>
		[Description("Vendor")]
		Vendor,
		[Description("Client")]
		Client,
		[Description("Job")]
		Job
	}
}
