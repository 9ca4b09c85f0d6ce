namespace ZalriRix.MasterBuilder.Forms.Payroll
{
	internal partial class Frm5_2_1
	{
		/// <summary>
		/// Which way the direct-deposit fields are copied: from the USA fields to the Canadian ones, or back.
		/// </summary>
		private enum SyncDirection
		{
			UsaToCanada,
			CanadaToUsa
		}
	}
}
