/*
 * Search kinds numbered 0 to 4; None is the default.
 */
namespace ZalriRix.MasterBuilder.Forms.Estimating
{
	public enum TkfSearchType
	{
		None,
		Grid,
		Bid,
		Phase,
		Takeoff
	} // TkfSearchType
}
