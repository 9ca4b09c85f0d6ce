/*
 * Keeps one process-wide print configuration in static fields, turns it into PrintDocument objects
 * and drives an external export printer driver for PDF or RTF output. SetUpPrinter parses a
 * separator-delimited property string, selects the named printer on the shared PrinterSettings,
 * and resolves tray, resolution and paper size against that printer's own collections. GetDocument
 * copies the stored page range, copies, tray, size and resolution onto a new PrintDocument, and
 * SetDuplex applies the duplex choice once orientation is known. The size getters cache their
 * first reading until the next SetUpPrinter. Export output needs SetExportPrinter before
 * AmyuniDriversInitialize and AmyuniDriversDispose.
 */
using System;
using System.Drawing.Printing;
using Sage.Diagnostics;
using ZalriRix.PathUtilities;
using ZalriRix.StringUtilities;
namespace ZalriRix.PrintingUtilities
{
	public class PrinterSetup
	{
		#region Local Declarations
		/// <summary>
		/// Bit flags combined into FileNameOptionsEx. Each is a distinct power of two, so adding
		/// them gives the same value as a bitwise OR; for example, NOPROMPT + USEFILENAME = 3.
		/// </summary>
		public const int NOPROMPT				= 1<<0;		// Filenames does not need a prompt
		public const int USEFILENAME			= 1<<1;		// Use a FileName setting
		public const int EXPORTRTF			    = 1<<27;		// mask for the RTF Export dialog
		public const int ENCRYPTDOCUMENT128	= 1<<30;		//Enables you to ecrypt a docuement using 128 bit encryption
		/// <summary>
		/// Passed together to EnablePrinter on every initialization path.
		/// </summary>
		public const string LICENSEE		    = "PelraRo";
		public const string LIC_CODE		    = "YOUR_LICENSE_CODE";

		/// <summary>
		/// Cache fields for the Get...Height/Width methods: 0 means not yet read, and SetUpPrinter
		/// resets all four to 0.
		/// </summary>
		private static int _paperHeight = 0;
		private static float _areaHeight = 0;
		private static int _paperWidth = 0;
		private static float _areaWidth = 0;
		private static string _orientation = string.Empty;
		private static string _printerName = string.Empty;
		/// <summary>
		/// Field separator for the property string, the single character U+00A5;
		/// SCAPrinterSet.CreateDictionary splits its entries on the same character.
		/// </summary>
		private static string CHR165 = Convert.ToString('\u00A5');
		/// <summary>
		/// One shared settings object: SetUpPrinter, SetPrinter and the lookup methods all act on
		/// it, and GetDocument assigns it to each new document.
		/// </summary>
		private static PrinterSettings _printerSettings = new PrinterSettings();
		
		private static PaperSize	_paperSize;
		private static PaperSource _paperSource;
		private static PrinterResolution _resolution;
		private static int _copiesToPrint;
		private static int _fromPage;
		private static int _toPage;
		private static bool _duplex;
		private static CDIntfEx.CDIntfEx _exportPrinter;
		private static bool _showExportFile=false;
		#endregion

		#region public static void SetUpPrinter(string PrinterProperties) {...}

		public static bool ShowExportFile
		{
			get{return _showExportFile;}
			set{_showExportFile = value;}
		}

		/// <summary>
		/// Reads nine fields in a fixed order: printer name, orientation, duplex, paper source
		/// name, resolution, paper size name, copies, from page and to page. The printer name is
		/// applied first because the source, resolution and size lookups search the collections of
		/// whichever printer _printerSettings names at that moment.
		/// </summary>
		public static void SetUpPrinter(string PrinterProperties)
		{
			string St;
			St=MBString.Str_Nxt_Str(1,ref PrinterProperties,CHR165);
			_printerSettings.PrinterName = St;
			_orientation = MBString.Str_Nxt_Str(1, ref PrinterProperties, CHR165);
			_duplex = GetDuplex(MBString.Str_Nxt_Str(1,ref PrinterProperties,CHR165));
			_paperSource = GetPaperSource(MBString.Str_Nxt_Str(1,ref PrinterProperties,CHR165));
			_resolution = GetResolution(MBString.Str_Nxt_Str(1,ref PrinterProperties,CHR165));
			_paperSize = GetPaperSize(MBString.Str_Nxt_Str(1,ref PrinterProperties,CHR165));
			// The cast truncates Str_Num_Val's result to int. A count below 1, such as 0 or a
			// negative, is raised to 1, so GetDocument never gets a zero count from this parse.
			_copiesToPrint = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1,ref PrinterProperties,CHR165));
			if(_copiesToPrint <1)
				_copiesToPrint = 1;
			_fromPage = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1,ref PrinterProperties,CHR165));
			_toPage = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1,ref PrinterProperties,CHR165));

			// Clears the cached sizes so the next Get...Height/Width call reads them from the
			// newly selected printer instead of the previous one.
			_paperHeight = 0;
			_paperWidth = 0;
			_areaWidth = 0;
			_areaHeight = 0;
		}

		#endregion

		public static int FromPage
		{
			get{return _fromPage;}
		}

		public static int ToPage
		{
			get{return _toPage;}
		}

		public static string Orientation {
			get { return _orientation; }
		}

		#region private static PaperSize GetPaperSize(string size) {...}
		/// <summary>
		/// Finds the printer's PaperSize whose name matches after trimming both sides,
		/// case-sensitively. It returns null when none matches, which GetPaperSizeHeight and
		/// GetPaperSizeWidth turn into 0.
		/// </summary>
		private static PaperSize GetPaperSize(string size)
		{
			foreach(PaperSize s in _printerSettings.PaperSizes)
			{
				if(s.PaperName.Trim() == size.Trim())
				{
					return s;
				}
			}
			return null;
		}
		#endregion

		public static void SetPaperSize(string size)
		{
			_paperSize = GetPaperSize(size);	
		}

		#region private static PaperSource GetPaperSource(string source) {...}
		/// <summary>
		/// Uses the same trimmed, case-sensitive name match over the printer's trays. It returns
		/// null when no tray matches, and GetDocument later assigns that value as the paper source.
		/// </summary>
		private static PaperSource GetPaperSource(string source)
		{
			foreach(PaperSource s in _printerSettings.PaperSources)
				if(s.SourceName.Trim() == source.Trim())
					return s;
			return null;
		}
		#endregion

		#region private static PrinterResolution GetResolution(string res) {...}
		/// <summary>
		/// Compares the text with each supported resolution's Kind name; because the loop does not
		/// stop, the last match wins. If the chosen Kind is Custom and the text contains x,
		/// int.Parse reads the parts around the first x, so 600x300 gives X=600 and Y=300.
		/// Non-numeric parts make int.Parse throw.
		/// </summary>
		private static PrinterResolution GetResolution(string res)
		{
			PrinterResolution retRes = new PrinterResolution();

			foreach(PrinterResolution p in _printerSettings.PrinterResolutions)
			{
				if(p.Kind.ToString().Trim() == res.Trim())
				{
					retRes = p;
				}
			}

			if(retRes.Kind == PrinterResolutionKind.Custom)
			{
				if(res.IndexOf("x") > -1)
				{
					retRes.X = int.Parse(res.Substring(0,res.IndexOf("x")));
					retRes.Y = int.Parse(res.Substring(res.IndexOf("x")+1));
				}
			}
			return retRes;
		}
		#endregion

		#region private static bool GetDuplex(string duplex) {...}
		/// <summary>
		/// Accepts two spellings: exactly "2", or "checked" in any letter case. Everything else,
		/// including "1" or an empty string, means no duplex.
		/// </summary>
		private static bool GetDuplex(string duplex)
		{
			bool retVal = false;
			if(duplex == "2")
				retVal = true;
			if(duplex.ToLower() == "checked")
				retVal = true;
			return retVal;
		}
		#endregion

		#region public static PrintDocument GetDocument() {...}
		/// <summary>
		/// Builds a fresh PrintDocument from the values parsed by SetUpPrinter, so call it after
		/// SetUpPrinter. Duplex is applied separately by SetDuplex, and orientation is only exposed
		/// through the Orientation property.
		/// </summary>
		public static PrintDocument GetDocument()
		{
			PrintDocument printDoc = new PrintDocument();

			printDoc.PrinterSettings = PrinterSetup._printerSettings;

			printDoc.PrinterSettings.FromPage = PrinterSetup._fromPage;
			printDoc.PrinterSettings.ToPage = PrinterSetup._toPage;
			// PrinterSettings.Copies is a short, so the stored int is narrowed by this cast.
			printDoc.PrinterSettings.Copies = (short)PrinterSetup._copiesToPrint;
			
			printDoc.DefaultPageSettings.PaperSource = PrinterSetup._paperSource;
			printDoc.DefaultPageSettings.PaperSize = PrinterSetup._paperSize;
			printDoc.DefaultPageSettings.PrinterResolution = PrinterSetup._resolution;

			return printDoc;
		}
		#endregion

		#region public static void SetDuplex(PrintDocument printDoc) {...}
		/// <summary>
		/// Leaves the document untouched when the printer cannot duplex. Otherwise the binding edge
		/// follows orientation: landscape uses Horizontal and portrait uses Vertical, so Landscape
		/// must already be set on the document's page settings before this call.
		/// </summary>
		public static void SetDuplex(PrintDocument printDoc)
		{
			if(printDoc.PrinterSettings.CanDuplex)
			{
				if(PrinterSetup._duplex)
				{
					if(printDoc.DefaultPageSettings.Landscape)
						printDoc.PrinterSettings.Duplex = Duplex.Horizontal;
					else
						printDoc.PrinterSettings.Duplex = Duplex.Vertical;
				}
				else 
					printDoc.PrinterSettings.Duplex = Duplex.Simplex;
			}
		}
		#endregion
		
		/// <summary>
		/// Changes only the printer name. Unlike SetUpPrinter, it does not clear the cached sizes
		/// or re-resolve tray, size and resolution.
		/// </summary>
		public static void SetPrinter(string name)
		{
			_printerSettings.PrinterName = name;
		}

		public static string PrinterName
		{
			get {return _printerSettings.PrinterName;}
		}

		#region public static int GetPrinterHeight() {...}
		/// <summary>
		/// Reads the default page's paper height once and keeps it until SetUpPrinter clears it. A
		/// printer reporting 0 is re-read on every call, because 0 marks an empty cache.
		/// </summary>
		public static int GetPrinterHeight()
		{
			if(_paperHeight == 0)
				_paperHeight = _printerSettings.DefaultPageSettings.PaperSize.Height;
			return _paperHeight;
		}
		#endregion

		#region public static int GetPrinterWidth() {...}
		public static int GetPrinterWidth()
		{
			if(_paperWidth == 0)
				_paperWidth = _printerSettings.DefaultPageSettings.PaperSize.Width;
			return _paperWidth;
		}
		#endregion

		#region public static float GetPrintableAreaHeight() {...}
		/// <summary>
		/// Same caching rule as GetPrinterHeight, using the printable area instead of the whole
		/// sheet.
		/// </summary>
		public static float GetPrintableAreaHeight()
		{
			if(_areaHeight == 0)
				_areaHeight = _printerSettings.DefaultPageSettings.PrintableArea.Height;
			return _areaHeight;
		}
		#endregion

		#region public static float GetPrintableAreaWidth() {...}
		public static float GetPrintableAreaWidth()
		{
			if(_areaWidth == 0)
				_areaWidth = _printerSettings.DefaultPageSettings.PrintableArea.Width;
			return _areaWidth;
		}
		#endregion

		#region public static int GetPaperSizeHeight() {...}
		/// <summary>
		/// Unlike the cached getters, this reports the size chosen by SetUpPrinter or SetPaperSize,
		/// with 0 when that lookup found no match.
		/// </summary>
		public static int GetPaperSizeHeight()
		{
			if(_paperSize != null)
				return _paperSize.Height;
			return 0;
		}
		#endregion

		#region public static int GetPaperSizeWidth() {...}
		public static int GetPaperSizeWidth()
		{
			if(_paperSize != null)
				return _paperSize.Width;
			return 0;
		}
		#endregion

		#region public static string GetBasePrinterName(string printerName) {...}
		/// <summary>
		/// Strips a " (redirected ..." suffix, matched in any letter case, along with trailing
		/// whitespace before it, so "Office Laser (Redirected 3)" becomes "Office Laser". Names
		/// without the suffix come back unchanged.
		/// </summary>
		public static string GetBasePrinterName(string printerName)
		{
			if(printerName.ToLower().Contains(" (redirected "))
			{
				printerName = printerName.Substring(0, printerName.ToLower()
					.IndexOf(" (redirected ")).TrimEnd(null);
			}
			return printerName;
		}
		#endregion

		public static void SetExportPrinter(CDIntfEx.CDIntfEx printer)
		{
			_exportPrinter = printer;
		}

		public static void AmyuniDriversInitialize(string exporting, string reportFile, string reportTitle, string defaultPath)
		{
			AmyuniDriversInitialize(exporting, reportFile, reportTitle, defaultPath, "");
		}

		/// <summary>
		/// SetExportPrinter must have stored the driver object first. Any exporting value other
		/// than exactly "PDF" takes the RTF path. With a password, the PDF path sets the file name,
		/// password and permissions, calls SetDefaultConfig, then sets encryption, fixed file name
		/// and no prompt before enabling.
		/// </summary>
		public static void AmyuniDriversInitialize(string exporting, string reportFile, string reportTitle, string defaultPath, string userPassword)
		{
			if(exporting == "PDF")
			{
				_exportPrinter.DriverInit("Sage 100 Contractor PDF Export");
                if (userPassword.Length > 0)
                {
                    _exportPrinter.DefaultFileName = defaultPath;

                    _exportPrinter.UserPassword = userPassword;
                    _exportPrinter.Permissions = -60;

                    _exportPrinter.SetDefaultConfig();

                    _exportPrinter.FileNameOptionsEx = ((ENCRYPTDOCUMENT128) + (USEFILENAME) + (NOPROMPT));
                    _exportPrinter.EnablePrinter(LICENSEE, LIC_CODE);
                }
                else
                {
					_exportPrinter.EnablePrinter(LICENSEE, LIC_CODE);
                    _exportPrinter.FileNameOptionsEx = NOPROMPT + USEFILENAME;
                }
				
			}
			else
			{
				_exportPrinter.DriverInit("Sage 100 Contractor RTF Export");
				_exportPrinter.EnablePrinter(LICENSEE, LIC_CODE);
				_exportPrinter.FileNameOptionsEx = (EXPORTRTF) + USEFILENAME + NOPROMPT;
			}

			// Without a password, every path, PDF or RTF, gets its default file name here, after
			// EnablePrinter and the options. The PDF password branch set it earlier instead.
			if(userPassword.Length == 0)
				_exportPrinter.DefaultFileName = defaultPath;
		}

		/// <summary>
		/// Does nothing when SetExportPrinter was never called; otherwise it ends the driver
		/// session opened by AmyuniDriversInitialize.
		/// </summary>
		public static void AmyuniDriversDispose()
		{
			if(_exportPrinter != null)
				_exportPrinter.DriverEnd();
		}

		/// <summary>
		/// Uppercases each installed printer name and compares it with the PDF export printer name
		/// that the PDF branch passes to DriverInit, so the match ignores case. Returns false when
		/// no such printer is installed.
		/// </summary>
		public static bool IsPDFPrinterAvailable()
		{
			foreach(string printer in PrinterSettings.InstalledPrinters)
			{
				if(printer.ToUpper() == "SAGE 100 CONTRACTOR PDF EXPORT")
					return true;
			}
			return false;
		}

	}
}
