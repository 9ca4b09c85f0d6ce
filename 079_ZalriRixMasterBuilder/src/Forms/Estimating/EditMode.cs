/*
 * Internal edit modes numbered 0 to 3; None is the default.
 */
using ZalriRix.MasterBuilder.ACH;

namespace ZalriRix.MasterBuilder.Forms.Estimating
{
	internal enum EditMode
	{
		None,
		Append,
		Insert,
		Modify
	} // EditMode
}
