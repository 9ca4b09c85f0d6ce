/*
 * Internal contract for objects exposing a read-write status flag, PageObject and CalcExpression
 * string.
 */
namespace ZalriRix.MasterBuilder.Reporting
{
	internal interface IPropBase
	{
		// Properties		
		bool IsOK
		{
			get;
			set;
		}
		ZalriRix.ReportManager.PageObject PageObject
		{
			get;
			set;
		}
		string CalcExpression
		{
			get;
			set;
		}
	}
}
