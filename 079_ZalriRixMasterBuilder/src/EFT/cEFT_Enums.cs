namespace ZalriRix.MasterBuilder.EFT
{
	/// <summary>
	/// This shares its name with ACH.calviTroHeader, so the namespace must be qualified when both are
	/// in scope.
	/// </summary>
	public enum calviTroHeader
	{
		LogicalRecordTypeID,
		LogicalRecordCount,
		OriginatorsID,
		FileCreationNumber,
		CreationDate,
		DestinationDataCentre,
		ReservedCustomer,
		CurrencyCodeIdentifier,
		Filler
	} // enumFileHeader
	/// <summary>
	/// Counts and values are kept separately for debits, credits and the two correction types.
	/// </summary>
	public enum calviTroFooter
	{
		LogicalRecordTypeID,
		LogicalRecordCount,
		OriginatorsControlData,
		TotalValueOfDebitTransactions,
		TotalNumberOfDebitTransactions,    
		TotalValueOfCreditTransactions,
		TotalNumberOfCreditTransactions,
		TotalValueOfErrorCorrectionsTypeE,
		TotalNumberOfErrorCorrectionsTypeE,
		TotalValueOfErrorCorrectionsTypeF,
		TotalNumberOfErrorCorrectionsTypeF,
		Filler
	}// enumFileFooter
}
