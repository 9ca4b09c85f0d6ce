using System;

namespace ZalriRix.MasterBuilder.ACH
{
	#region Enumerated Structures

	/// <summary>
	/// Enumerated Structure used by the Control Record
	/// program.
	/// </summary>
	public enum eCompanyControl
	{
		/// <summary>
		/// Member names must match the field names in CompanyControl.Definition, because the map
		/// looks fields up by name.
		/// </summary>
		RecordTypeCode,
		ServiceClassCode,
		EntryAddendaCount,
		EntryHash,
		TotalDebit,
		TotalCredit,
		CompanyIdentification,
		MessageAuthenticationCode,
		Reserved,
		ODFIIdentification,
		BatchNumber
	} // EnumCompanyControl
	/// <summary>
	/// Enumerated Structure used by the Company Header
	/// Record program.
	/// </summary>
	public enum eCompanyHeader
	{
		/// <summary>
		/// Member names must match the field names in CompanyHeader.Definition, because the map
		/// looks fields up by name.
		/// </summary>
		RecordTypeCode,
		ServiceClassCode,
		CompanyName,
		CompanyDiscretionaryData,
		CompanyIdentification,
		StandardEntryClassCode,
		CompanyEntryDescription,
		CompanyDescriptiveDate,
		EffectiveEntryDate,
		SettlementDate,
		OriginatorStatusCode,
		ODFIIdentification,
		BatchNumber
	}// EnumCompanyHeader
	/// <summary>
	/// Enumerated Structure used by the Entry Detail
	/// Record program.
	/// </summary>
	public enum eEntryDetail
	{
		/// <summary>
		/// Member names must match the field names in EntryDetail.Definition, including the
		/// spelling of DiscretianaryData.
		/// </summary>
		RecordTypeCode,
		TransactionCode,
		ReceivingDFIIdentification,
		CheckDigit,
		DFIAccountNumber,
		Amount,
		IndividualIdentificationNumber,
		IndividualName,
		DiscretianaryData,
		AddendaRecordIndicator,
		TraceNumber
	} // EnumEntryDetail
	/// <summary>
	/// Enumerated Structure used by the File Control
	/// Record program.
	/// </summary>
	public enum calviTroControl
	{
		/// <summary>
		/// Member names must match the field names in FileControl.Definition, because the map looks
		/// fields up by name.
		/// </summary>
		RecordTypeCode,
		BatchCount,
		BlockCount,
		EntryAddendaCount,
		EntryHash,
		TotalDebit,
		TotalCredit,
		Reserved
	} // EnumFileControl
	/// <summary>
	/// Enumerated Structure used by the File Header
	/// Record program.
	/// </summary>
	public enum calviTroHeader
	{
		/// <summary>
		/// Member names must match the field names in FileHeader.Definition, because the map looks
		/// fields up by name.
		/// </summary>
		RecordTypeCode,
		PriorityCode,
		ImmediateDestination,
		ImmediateOrigin,
		FileCreationDate,
		FileCreationTime,
		FileIDModifier,
		RecordSize,
		BlockingFactor,
		FormatCode,
		ImmediateDestinationName,
		ImmediateOriginName,
		ReferenceCode
	} // EnumFileHeader
	/// <summary>
	/// Enumerated Structure used by the Payment Detail
	/// Record program.
	/// </summary>
	public enum ePaymentDetail
	{
		/// <summary>
		/// This differs from the entry detail only in fields seven and eight, which hold company
		/// rather than individual data.
		/// </summary>
		RecordTypeCode,
		TransactionCode,
		ReceivingDFIIdentification,
		CheckDigit,
		DFIAccountNumber,
		Amount,
		CompanyIdentificationNumber,
		CompanyName,
		DiscretianaryData,
		AddendaRecordIndicator,
		TraceNumber
	} // EnumPaymentDetail
	/// <summary>
	/// Enumerated Structure used by the File Type
	/// </summary>
	public enum calviTroType
	{
		/// <summary>
		/// Payroll is zero and so the default file type.
		/// </summary>
		Payroll,
		VendorPayment
	} // EnumFileType

	#endregion // Enumerated Structures
}
