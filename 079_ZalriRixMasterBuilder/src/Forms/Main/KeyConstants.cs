// Key and window-message values that MBMainMenu's key handling names and that no file defines:
// character codes for KeyPress handlers and the Windows keyboard message numbers.

namespace ZalriRix.MasterBuilder.Forms.Main
{
	internal partial class MBMainMenu
	{
		private enum AsciiValues
		{
			Null = 0,
			CarriageReturn = 13
		}

		private enum WM
		{
			KEYDOWN = 0x0100,
			SYSKEYDOWN = 0x0104
		}
	}
}
