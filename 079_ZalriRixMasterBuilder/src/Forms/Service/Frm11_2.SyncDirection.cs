namespace ZalriRix.MasterBuilder.Forms.Service
{
	internal partial class Frm11_2
	{
		/// <summary>
		/// Which way the invoice footer fields are copied: from the USA fields to the Canadian ones, or back.
		/// </summary>
		private enum SyncDirection
		{
			UsaToCanada,
			CanadaToUsa
		}
	}
}
