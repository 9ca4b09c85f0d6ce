namespace ZalriRix.MasterBuilder.Forms.AP
{
	/// <summary>Combines two vendors (actpay), from 4-4 Vendors; see AR.CombineRecordsManager.</summary>
	internal class CombineVendorsManager : ZalriRix.MasterBuilder.Forms.AR.CombineRecordsManager
	{
		public CombineVendorsManager(decimal vendor, string description)
			: base("actpay", "Vendor", vendor, description)
		{
		}
	}
}
