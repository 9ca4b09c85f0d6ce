namespace ZalriRix.MasterBuilder.Forms.Common
{
	/// <summary>
	/// Names of the tables the lookup window treats specially, as they stand in the data dictionary
	/// (lower case, like GlobalConstants.WndTbl and the fields' DataField).
	/// </summary>
	internal static class FileList
	{
		public const string ACTREC = "actrec";
		public const string CSTCDE = "cstcde";
		public const string DBPRPS = "dbprps";
		public const string LGRACT = "lgract";
		public const string LGRSUB = "lgrsub";
		public const string LGRTRN = "lgrtrn";
		public const string MSCTBL = "msctbl";
		public const string PAYREC = "payrec";
		public const string RECCLN = "reccln";
		public const string REMIDS = "remids";
		public const string SCHTSK = "schtsk";
		public const string SRVCNT = "srvcnt";
		public const string SRVLOC = "srvloc";
		public const string TKFPRT = "tkfprt";
	}

	/// <summary>
	/// Names of fields the lookup window reads: the prior payroll year of the company properties
	/// (dbprps) and the account type of the ledger accounts (lgract).
	/// </summary>
	internal static class Props
	{
		public const string ACTTYP = "acttyp";
		public const string PRYEAR = "pryear";
	}
}
