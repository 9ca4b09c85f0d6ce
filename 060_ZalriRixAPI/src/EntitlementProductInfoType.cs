/*
 * Holds one product's entitlement details; Initialize must run before Modules is used, and it
 * creates six module flags.
 */
namespace ZalriRix.API
{
	public struct EntitlementProductInfoType
	{
		public string FullProdName;
		public bool[] Modules;
		public bool KeyAcquired;
		public string Product;
		public string ExpirationDate;
		public string LicenseServerConnectionState;
		public void Initialize()
		{
            Modules = new bool[6];
		}
	}
}
