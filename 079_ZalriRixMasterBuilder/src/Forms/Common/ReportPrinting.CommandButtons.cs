namespace ZalriRix.MasterBuilder.Forms.Common
{
	internal partial class ReportPrinting
	{
		/// <summary>
		/// The names of the toolbar items that the report screen turns on and off (MBToolBar names
		/// its items so).
		/// </summary>
		private enum CommandButtons
		{
			btnNew,
			btnNotes,
			btnSendToWord,
			btnSendToExcel,
			btnPrintPreview,
			btnPageOrientation,
			dropCreateShortcut,
			btnModifyReport
		}
	}
}
