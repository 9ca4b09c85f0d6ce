using System;
using ZalriRix.MasterBuilder.EFT;

namespace ZalriRix.MasterBuilder.ACH.Assemblers
{
	/// <summary>
	/// This is a Mapping Object that maps the properties 
	/// into a string.
	/// </summary>
	public class FileHeaderMap : AssemblerMap
	{
		/// <summary>
		/// Sets the data for the given field.
		/// </summary>
		/// <param name="fieldName">The field name to map
		/// the data to.</param>
		/// <param name="value">The actual data.</param>
		public void SetData(ZalriRix.MasterBuilder.ACH.calviTroHeader fieldName,
			string value)
		{
			// The enum name text is the lookup key, so renaming a member breaks its mapping.
			SetData(fieldName.ToString(), value);
		} // SetData

	} // FileHeaderMap

	internal class FileHeader
	{
		/// <summary>
		/// Internal File Header Record map.
		/// </summary>
		/// <returns>The string array - Map Object</returns>
		/// <remarks>Used to create the map on run-time</remarks>
		internal static string[] Definition()
		{
			// Element zero is the record name; the thirteen fields follow in the order of
			// calviTroHeader.
			string[] s = {
							 "FileHeader",									// Name
							 "RecordTypeCode",								// Field 1
							 "PriorityCode",									// Field 2
							 "ImmediateDestination",						// Field 3
							 "ImmediateOrigin",								// Field 4
							 "FileCreationDate",								// Field 5
							 "FileCreationTime",							// Field 6
							 "FileIDModifier",								// Field 7
							 "RecordSize",									// Field 8
							 "BlockingFactor",								// Field 9
							 "FormatCode",									// Field 10
							 "ImmediateDestinationName",							// Field 11
							 "ImmediateOriginName",							// field 12
							 "ReferenceCode"								// field 13
						 };
			return s;
		}// Definition

	} // FileHeader
} // ZalriRix.MasterBuilder.ACH.Assemblers
