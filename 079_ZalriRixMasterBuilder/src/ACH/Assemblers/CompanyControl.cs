using System;
using ZalriRix.MasterBuilder.EFT;

namespace ZalriRix.MasterBuilder.ACH.Assemblers
{
	/// <summary>
	/// This is a Mapping Object that maps the properties 
	/// into a string.
	/// </summary>
	public class CompanyControlMap : AssemblerMap
	{
		/// <summary>
		/// Sets the data for the given field.
		/// </summary>
		/// <param name="fieldName">The field name to map
		/// the data to.</param>
		/// <param name="value">The actual data.</param>
		public void SetData(ZalriRix.MasterBuilder.ACH.eCompanyControl fieldName,
			string value)
		{
			// The enum name text is the lookup key, so renaming a member breaks its mapping.
			SetData(fieldName.ToString(), value);
		} // SetData

	} // CompanyControlMap

	internal class CompanyControl
	{
		/// <summary>
		/// Internal Control Record map.
		/// </summary>
		/// <returns>The string array - Map Object</returns>
		/// <remarks>Used to create the map on run-time</remarks>
		internal static string[] Definition()
		{
			// Element zero is the record name, and fields follow in record order starting at index
			// one.
			string[] s = {
							 "CompanyControl",									// Name
							 "RecordTypeCode",									// Field 1
							 "ServiceClassCode",								// Field 2
							 "EntryAddendaCount",								// Field 3
							 "EntryHash",										// Field 4
							 "TotalDebit",										// Field 5
							 "TotalCredit",										// Field 6
							 "CompanyIdentification",							// Field 7
							 "MessageAuthenticationCode",						// Field 8
							 "Reserved",										// Field 9
							 "ODFIIdentification",								// Field 10
							 "BatchNumber"										// Field 11
						 };
			return s;
		}// Definition

	} // CompanyControl
} // ZalriRix.MasterBuilder.ACH.Assemblers
