namespace ZalriRix.API
{
	/// <summary>
	/// What SetDataDrive and EnableRequests return when they refuse; the numbers are the ones their
	/// callers are documented to see (5005 and 5006 as in enumErrorNumber).
	/// </summary>
	internal enum enumAPIInitErrors
	{
		eDriveDoesNotExist = 5003,
		eCannotSetDrvyWhileProcessing = 5004,
		eAPInotInit = enumErrorNumber.eAPINotIntialized,
		ecNoDataDrive = enumErrorNumber.eDataDriveNotSet,
	}

	/// <summary>
	/// The cash receipt handler's status codes: OK, an element name it does not know (invalid XML),
	/// and a failure of the data source (internal error).
	/// </summary>
	internal enum mbAPIStatusCodes
	{
		emsAPIOK = enumErrorNumber.eSuccess,
		emsAPIBADELEMNAME = enumErrorNumber.eInvalidXml,
		emsAPISRCERROR = enumErrorNumber.eInternalError,
	}
}
