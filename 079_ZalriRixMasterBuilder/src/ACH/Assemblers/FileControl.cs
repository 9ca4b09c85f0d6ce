using System;
using ZalriRix.MasterBuilder.EFT;

namespace ZalriRix.MasterBuilder.ACH.Assemblers
{
	/// <summary>
	/// This is a Mapping Object that maps the properties 
	/// into a string.
	/// </summary>
	public class FileControlMap : AssemblerMap
	{
		/// <summary>
		/// Sets the data for the given field.
		/// </summary>
		/// <param name="fieldName">The field name to map
		/// the data to.</param>
		/// <param name="value">The actual data.</param>
		public void SetData(ZalriRix.MasterBuilder.ACH.calviTroControl fieldName,
			string value)
		{
			// The enum name text is the lookup key, so renaming a member breaks its mapping.
			SetData(fieldName.ToString(), value);
		} // SetData

	} // FileControlMap

	internal class FileControl
	{
		/// <summary>
		/// Internal File Control Record map.
		/// </summary>
		/// <returns>The string array - Map Object</returns>
		/// <remarks>Used to create the map on run-time</remarks>
		internal static string[] Definition()
		{
			// Element zero is the record name; the eight fields follow in the order of
			// calviTroControl.
			string[] s = {
							 "FileControl",										// Name
							 "RecordTypeCode",									// Field 1
							 "BatchCount",										// Field 2
							 "BlockCount",										// Field 3
							 "EntryAddendaCount",								// Field 4
							 "EntryHash",										// Field 5
							 "TotalDebit",										// Field 6
							 "TotalCredit",										// Field 7
							 "Reserved"											// Field 8
						 };
			return s;
		}// Definition

	} // FileControl
} // ZalriRix.MasterBuilder.ACH.Assemblers
