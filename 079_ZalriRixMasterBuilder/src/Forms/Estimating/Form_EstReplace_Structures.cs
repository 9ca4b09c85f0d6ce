/*
 * Two enums numbered from 0; Replace and CostCode are their defaults.
 */
using System.Windows.Forms;

namespace ZalriRix.MasterBuilder.Forms.Estimating
{
	public enum InvDataResoltuion
	{
		Replace,
		Ignore,
		Remove
	}
	public enum ReplacementType
	{
		CostCode,
		Vendor,
		Task,
		Location
	} // ReplacementType
}
