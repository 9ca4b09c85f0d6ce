namespace ZalriRix.MasterBuilder.Forms.Utilities
{
	// Message box style and answer numbers (as in MBMessageBox) under the names the 7 screens use.
	internal static class MsgBoxStyle { public const int YesNo = 4, Exclamation = 48, Information = 64; }
	internal static class MsgBoxResult { public const int Cancel = 2, Yes = 6, No = 7; }
	internal static class MessageBoxResult { public const int Cancel = 2, Yes = 6; }
	internal static class eVbMsgBoxButtons { public const int VbMsgBoxYesNo = 4; }
	internal static class eVbMsgBoxResult { public const int VbYes = 6; }
	internal static class MBMessageboxButtonsEnum { public const int YesNo = 4; }
	internal static class MBMessageboxResultEnum { public const int Yes = 6; }

	/// <summary>The field separator of the data rows that 7-4 reads.</summary>
	internal static class App { public const string Tab = "\t"; }
}
