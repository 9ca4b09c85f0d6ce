using ZalriRix.DataAccess;

namespace ZalriRix.MasterBuilder.Forms.Common
{
	/// <summary>
	/// Column Setup of the dispatch board: the technicians and vendors (dsptch) the board shows as
	/// its columns, in column order, with the name shown and the address their dispatches are
	/// emailed to. They are edited in the generic grid, whose help topic for dsptch is the
	/// dispatch lines'.
	/// </summary>
	internal class ColumnSetup : GridForm
	{
		public ColumnSetup()
		{
			GlobalConstants.DlgTxt = "Select " + MiddleMan.GetFieldList("dsptch") + " From dsptch Order By colnum";
			GlobalConstants.DlgTtl = "Dispatch Board Column Setup";
			GlobalConstants.DlgEdt = -1;
			GlobalConstants.DlgRtn = "";
		}
	}
}
