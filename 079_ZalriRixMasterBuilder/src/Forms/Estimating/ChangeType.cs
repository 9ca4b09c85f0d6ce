/*
 * Four change kinds numbered 0 to 3; None is the default.
 */
using ZalriRix.MasterBuilder;

namespace ZalriRix.MasterBuilder.Forms.Estimating
{
	public enum ChangeType
	{
		None,
		Modify,
		Add,
		Delete
	} // ChangeType
}
