using System;

namespace NorveTor.Database
{
	public enum UDFDataType // Data types in UDF format
	{
		Int8,
		Int16,
		Int32,
		Int64,
		Decimal,
		Date,
		DateTime,
		Text,
		// The name the custom field screens use for a number.
		Numeric = Decimal,
	}

	/// <summary>
	/// Starts at 1, so default zero is no member; mirrors LocalizedVersion.
	/// </summary>
	public enum SampleDatabase
	{
		UnitedStates = 1,
		Canada = 2
	}

	public enum LocalizedVersion
	{
		UnitedStates = 1,
		Canada = 2
	}
	
}
