using System;
using ZalriRix.MasterBuilder.EFT;

namespace ZalriRix.MasterBuilder.ACH.Assemblers
{
	/// <summary>
	/// This is a Mapping Object that maps the properties 
	/// into a string.
	/// </summary>
	public class CompanyHeaderMap : AssemblerMap
	{
		/// <summary>
		/// Sets the data for the given field.
		/// </summary>
		/// <param name="fieldName">The field name to map
		/// the data to.</param>
		/// <param name="value">The actual data.</param>
		public void SetData(ZalriRix.MasterBuilder.ACH.eCompanyHeader fieldName,
			string value)
		{
			// The enum name text is the lookup key, so renaming a member breaks its mapping.
			SetData(fieldName.ToString(), value);
		} // SetData

	}// CompanyHeaderMap

	internal class CompanyHeader
	{
		/// <summary>
		/// Internal Company Header Record map.
		/// </summary>
		/// <returns>The string array - Map Object</returns>
		/// <remarks>Used to create the map on run-time</remarks>
		internal static string[] Definition()
		{
			// Element zero is the record name; the thirteen fields follow in the order of
			// eCompanyHeader.
			string[] s = {
							 "CompanyHeader",								// Name
							 "RecordTypeCode",								// Field 1
							 "ServiceClassCode",							// Field 2
							 "CompanyName",									// Field 3
							 "CompanyDiscretionaryData",					// Field 4
							 "CompanyIdentification",						// Field 5
							 "StandardEntryClassCode",						// Field 6
							 "CompanyEntryDescription",						// Field 7
							 "CompanyDescriptiveDate",						// Field 8
							 "EffectiveEntryDate",							// Field 9
							 "SettlementDate",								// Field 10
							 "OriginatorStatusCode",						// Field 11
							 "ODFIIdentification",							// Field 12
							 "BatchNumber"									// Field 13
						 };
			return s;
		}// Definition

	}// CompanyHeader
} // ZalriRix.MasterBuilder.ACH.Assemblers
