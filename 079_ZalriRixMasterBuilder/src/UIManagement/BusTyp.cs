namespace ZalriRix.MasterBuilder.UIManagement
{
	/// <summary>
	/// The kind of a field in the field library (FldPrp.Intrnl): a normal business field is 0;
	/// the program's internal fields are marked 1.
	/// </summary>
	internal enum BusTyp
	{
		Normal = 0
	}
}
