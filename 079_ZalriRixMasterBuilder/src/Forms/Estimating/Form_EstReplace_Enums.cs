/*
 * Three enums numbered from 0; eNoBilling, eNoColumn and eGeneric are their default values.
 */
namespace ZalriRix.MasterBuilder.Forms.Estimating
{
	public enum enumBilling
	{
		eNoBilling,
		eList,
		eRetail,
		eCost
	}
	public enum enumColumn
	{
		eNoColumn,
		eColumn1,
		eColumn2,
		eColumn3
	}
	public enum enumFileType
	{
		eGeneric,
		eExcel,
		eXbase,
		eDataSelect
	}
} // ZalriRix.MasterBuilder.Forms.Estimating
