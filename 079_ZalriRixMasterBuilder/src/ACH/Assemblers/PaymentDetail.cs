using System;
using ZalriRix.MasterBuilder.EFT;

namespace ZalriRix.MasterBuilder.ACH.Assemblers
{
	/// <summary>
	/// This is a Mapping Object that maps the properties 
	/// into a string.
	/// </summary>
	public class PaymentDetailMap : AssemblerMap
	{
		/// <summary>
		/// Sets the data for the given field.
		/// </summary>
		/// <param name="fieldName">The field name to map
		/// the data to.</param>
		/// <param name="value">The actual data.</param>
		public void SetData(ZalriRix.MasterBuilder.ACH.ePaymentDetail fieldName,
			string value)
		{
			// The enum name text is the lookup key, so renaming a member breaks its mapping.
			SetData(fieldName.ToString(), value);
		} // SetData

	} // PaymentDetailMap

	internal class PaymentDetail
	{
		/// <summary>
		/// Internal Payment Detail Record map.
		/// </summary>
		/// <returns>The string array - Map Object</returns>
		/// <remarks>Used to create the map on run-time</remarks>
		internal static string[] Definition()
		{
			// Element zero is the record name; the eleven fields follow in the order of
			// ePaymentDetail.
			string[] s = {
							 "PaymentDetail",										// Name
							 "RecordTypeCode",									// Field 1
							 "TransactionCode",									// Field 2
							 "ReceivingDFIIdentification",						// Field 3
							 "CheckDigit",										// Field 4
							 "DFIAccountNumber",								// Field 5
							 "Amount",											// Field 6
							 "CompanyIdentificationNumber",						// Field 7
							 "CompanyName",									// Field 8
							 "DiscretianaryData",								// Field 9
							 "AddendaRecordIndicator",							// Field 10
							 "TraceNumber"										// Field 11
						 };
			return s;
		}// Definition

	} // PaymentDetail
} // ZalriRix.MasterBuilder.ACH.Assemblers
