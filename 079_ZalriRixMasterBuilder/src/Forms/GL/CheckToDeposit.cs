using System.Windows.Forms;

namespace ZalriRix.MasterBuilder.Forms.GL
{
	/// <summary>
	/// Defines the CheckToDeposit object
	/// </summary>
	public class CheckToDeposit
	{
		/// <summary>
		/// The check number
		/// </summary>
		public string CheckNumber { get; set; }
		/// <summary>
		/// check amount
		/// </summary>
		public decimal Amount { get; set; }
		/// <summary>
		/// Payor and DepositDescription start as null until set; nothing here validates them.
		/// </summary>
		public string Payor { get; set; }
		public string DepositDescription { get; set; }
	}
}
