// Key and window-message values that MBMainMenu's key handling names and that no file defines:
// character codes for KeyPress handlers and the Windows keyboard message numbers.

namespace ZalriRix.Constants
{
	public enum AsciiValues
	{
		Null = 0,
		CarriageReturn = 13
	}
}

namespace ZalriRix.WinAPI.Definitions
{
	public enum WM
	{
		KEYDOWN = 0x0100,
		SYSKEYDOWN = 0x0104
	}
}
