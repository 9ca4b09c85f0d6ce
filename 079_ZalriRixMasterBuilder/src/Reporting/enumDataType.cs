/*
 * Plain value types shaped after the Win32 page setup dialog, print dialog, printer defaults,
 * point and rectangle records, plus two tag enumerations for report data.
 */
namespace ZalriRix.MasterBuilder.Reporting
{
	public struct PAGESETUPDLG_TYPE
	{
		public int lStructSize;
		public int hwndOwner;
		public int hDevMode;
		public int hDevNames;
		public int flags;
		/// <summary>
		/// ptPaperSize and both RECT margins are structs held inline, so copying this struct copies
		/// them too.
		/// </summary>
		public POINTAPI ptPaperSize;
		public RECT rtMinMargin;
		public RECT rtMargin;
		public int hInstance;
		public int lCustData;
		public int lpfnPageSetupHook;
		public int lpfnPagePaintHook;
		public string lpPageSetupTemplateName;
		public int hPageSetupTemplate;
	}

	public struct POINTAPI
	{
		public int X;
		public int Y;
	}

	public struct PRINTDLG_TYPE
	{
		public int lStructSize;
		public int hwndOwner;
		public int hDevMode;
		public int hDevNames;
		public int hdc;
		public int flags;
		public int nFromPage;
		public int nToPage;
		public int nMinPage;
		public int nMaxPage;
		public int nCopies;
		public int hInstance;
		public int lCustData;
		public int lpfnPrintHook;
		public int lpfnSetupHook;
		public string lpPrintTemplateName;
		public string lpSetupTemplateName;
		public int hPrintTemplate;
		public int hSetupTemplate;
	}

	public struct PrinterDefaults
	{
		public string pDatatype;
		public int pDevMode;
		public int DesiredAccess;
	}

	public struct RECT
	{
		public int Left;
		public int Top;
		public int Right;
		public int Bottom;
	}

	/// <summary>
	/// Members run 0 to 3 in order, and enumDataTypeClosedXML repeats the same names and numbers,
	/// so a cast between the two keeps its meaning.
	/// </summary>
	public enum enumDataType
	{
		eFont,
		eInfo,
		eText,
		eEndTag
	}

	public enum enumDataTypeClosedXML
	{
		eFont,
		eInfo,
		eText,
		eEndTag
	}
}
