namespace ZalriRix.MasterBuilder.UIManagement
{
	/// <summary>
	/// Style numbers for MBMessageBox.mbMsgBox, the way the VB MsgBox took them (Frm4_2 adds them up).
	/// </summary>
	internal static class Messagecmd
	{
		public const int MsgYesNo = 4, MsgQuestion = 32;
	}
}
