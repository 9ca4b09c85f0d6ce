using System;
using System.Drawing.Printing;
using ZalriRix.StringUtilities;
using ZalriRix.PathUtilities;
using ZalriRix.DB;
using System.IO;

namespace ZalriRix.PrintingUtilities
{
   /// <summary>
   /// This class handles the PrintDocument needed for printing
   /// the reports.
   /// </summary>
   public class PrinterSetup
   {
      private static string _printerName = string.Empty;
      private static int _paperHeight = 0;
      private static float _areaHeight = 0;
      private static int _paperWidth = 0;
      private static float _areaWidth = 0;
      private static string _orientation = string.Empty;

      private static PaperSize _paperSize;
      private static PaperSource _paperSource;
      private static PrinterResolution _resolution;
      private static int _copiesToPrint;
      private static int _fromPage;
      private static int _toPage;
      private static bool _duplex;
      /// <summary>
      /// This is the "¥" character, which separates the fields of the stored printer-properties
      /// string.
      /// </summary>
      private static string CHR165 = Convert.ToString('\xA5');
      /// <summary>
      /// These settings are shared by every caller in the process, and every setup call changes
      /// them.
      /// </summary>
      private static PrinterSettings _printerSettings = new PrinterSettings();

      private static bool _showExportFile = false;

      private static CDIntfEx.CDIntfEx _exportPrinter;

      public const int NOPROMPT = 0x0001;
      public const int USEFILENAME = 0x0002;
      public const int EXPORTRTF = 0x08000000;  //Enables exports PDF files as RTF
      public const int ENCRYPTDOCUMENT128 = 0x40000000;   // Forces the document to use Encrypt128
      public const string LICENSEE = "LICENSEE_PLACEHOLDER";//Use your license name here
      public const string LIC_CODE = "LICENSE_CODE_PLACEHOLDER";//Use your license key here

      /// <summary>
      /// Boolean flag to show the 'Export As PDF/RTF' help text.
      /// </summary>
      public static bool ShowExportFile
      {
         get { return _showExportFile; }
         set { _showExportFile = value; }
      }

      /// <summary>
      /// Sets up a printer with the given printer properties. The format is the following:
      /// 
      /// printerName + "¥" + paperOrientation + "¥" + duplex + "¥" + paperTray + "¥" + paperResolution + "¥" +
      ///   paperSize + "¥" + copies + "¥" + fromPage + "¥" + toPage
      /// 
      /// duplex is stored as "1" for duplex off and "2" for duplex on
      /// resolution is stored as follows:
      /// 1.) "Medium" (2)
      /// 2.) "XXX dpi"
      /// 3.) "Custom (Nx*by)" where N == x resolution and y = y resolution
      /// </summary>
      /// <param name="PrinterProperties"></param>
      public static void SetUpPrinter(string PrinterProperties)
      {        
         // The printer name must be set before the size, tray and resolution lookups, because
         // those search this printer's own lists.
         string printerName = MBString.Str_Nxt_Str(1, ref PrinterProperties, CHR165);
         _printerSettings.PrinterName = printerName;
         _orientation = MBString.Str_Nxt_Str(1, ref PrinterProperties, CHR165);
         _duplex = GetDuplex(MBString.Str_Nxt_Str(1, ref PrinterProperties, CHR165));
         _paperSource = GetPaperSource(MBString.Str_Nxt_Str(1, ref PrinterProperties, CHR165));
         _resolution = GetResolution(MBString.Str_Nxt_Str(1, ref PrinterProperties, CHR165));
         _paperSize = GetPaperSize(MBString.Str_Nxt_Str(1, ref PrinterProperties, CHR165));
         _copiesToPrint = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref PrinterProperties, CHR165));
         // A copy count of zero or less is raised to 1.
         if(_copiesToPrint < 1)
            _copiesToPrint = 1;
         _fromPage = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref PrinterProperties, CHR165));
         _toPage = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref PrinterProperties, CHR165));

         // The cached sizes are reset so the getters below read them again for the newly set
         // printer.
         _paperHeight = 0;
         _paperWidth = 0;
         _areaWidth = 0;
         _areaHeight= 0;
      }

      /// <summary>
      /// Gets the print document's from page setting.
      /// </summary>
      public static int FromPage
      { get { return _fromPage; } }

      /// <summary>
      /// Gets the print document's to page setting.
      /// </summary>
      public static int ToPage
      { get { return _toPage; } }

      /// <summary>
      /// Gets the orientation of for the print document.
      /// </summary>
      public static string Orientation
      { get { return _orientation; } }

      private static PaperSize GetPaperSize(string size)
      {
         // Matching is by trimmed display name. If nothing matches, the result is null.
         foreach (PaperSize pSize in _printerSettings.PaperSizes)
         {
            if (pSize.PaperName.Trim() == size.Trim())
            {
               return pSize;
            }
         }
         return null;
      }

      private static PaperSource GetPaperSource(string source)
      {
         foreach (PaperSource pSource in _printerSettings.PaperSources)
         {
            if (pSource.SourceName.Trim() == source.Trim())
            {
               return pSource;
            }
         }
         return null;
      }

      private static PrinterResolution GetResolution(string res)
      {
         PrinterResolution resolution = new PrinterResolution();

         // If several resolutions match, the last one wins. If none match, the result is a new
         // default resolution.
         foreach (PrinterResolution printerRes in _printerSettings.PrinterResolutions)
         {
            if (printerRes.Kind.ToString().Trim() == res.Trim())
            {
               resolution = printerRes;
            }
         }
         // For a custom resolution, this sets X and Y from text of the form "NxM".
         if (resolution.Kind == PrinterResolutionKind.Custom && res.IndexOf("x") > -1)
         {
            int start = res.IndexOf('(') + 1;
            int xPos = res.IndexOf("x", start);
            resolution.X = int.Parse(res.Substring(start, xPos - start).Trim());
            resolution.Y = int.Parse(res.Substring(xPos + 1).TrimEnd(')').Trim());
         }

         return resolution;
      }

      private static bool GetDuplex(string duplex)
      {
         // In the stored format, "2" means duplex is on. Any other value means it is off.
         return duplex == "2";
      }

      /// <summary>
      /// Gets the document setup for this printer and its settings.
      /// This uses the last setup opperation performed.
      /// </summary>
      /// <returns></returns>
      public static PrintDocument GetDocument()
      {
         PrintDocument printDoc = new PrintDocument();
         // This assigns the shared settings object itself, so the page range and copy count set
         // below are also written into those shared settings.
         printDoc.PrinterSettings = _printerSettings;
         printDoc.PrinterSettings.FromPage = _fromPage;
         printDoc.PrinterSettings.ToPage = _toPage;
         printDoc.PrinterSettings.Copies = (short)_copiesToPrint;
         printDoc.DefaultPageSettings.PaperSource = _paperSource;
         printDoc.DefaultPageSettings.PaperSize = _paperSize;
         printDoc.DefaultPageSettings.PrinterResolution = _resolution;

         return printDoc;
      }

      /// <summary>
      /// Sets the duplexing for the given printer.
      /// </summary>
      /// <param name="printDoc">The document that is being printed.</param>
      public static void SetDuplex(PrintDocument printDoc)
      {
         if (printDoc.PrinterSettings.CanDuplex)
         {
            if (_duplex)
            {
               // Landscape pages flip on the short edge with Horizontal duplex; portrait pages use
               // Vertical.
               if (printDoc.DefaultPageSettings.Landscape)
                  printDoc.PrinterSettings.Duplex = Duplex.Horizontal;
               else
                  printDoc.PrinterSettings.Duplex = Duplex.Vertical;
            }
            else
            {
               printDoc.PrinterSettings.Duplex = Duplex.Simplex;
            }
         }
      }

      /// <summary>
      /// Allows a different printer to be set than the one
      /// that was setup. Used when printing directly to a different printer.
      /// </summary>
      /// <param name="name">The name of the printer to print to.</param>
      public static void SetPrinter(string name)
      {
         _printerSettings.PrinterName = name;
      }

      /// <summary>
      /// Gets the name of the printer. Note that the printer may change
      /// during the call to DirectPrinting.Print so use this
      /// during printing!
      /// </summary>
      public static string PrinterName
      {
         get { return _printerSettings.PrinterName; }
      }

      /// <summary>
      /// Gets the printable area's height of the printer. Note that the printer may change
      /// during the call to DirectPrinting.Print so use this
      /// during printing!
      /// </summary>
      /// <returns></returns>
      public static int GetPrinterHeight()
      {
         // A value of 0 means not yet read. The first call caches the value until the next
         // SetUpPrinter call, so a later SetPrinter call does not refresh it.
         if(_paperHeight == 0)
            _paperHeight = _printerSettings.DefaultPageSettings.PaperSize.Height;

         return _paperHeight;
      }
      
      /// <summary>
      /// Gets the printable area's width the printer. Note that the printer may change
      /// during the call to DirectPrinting.Print so use this
      /// during printing!
      /// </summary>
      /// <returns></returns>
      public static int GetPrinterWidth()
      {
         if (_paperWidth == 0)
            _paperWidth = _printerSettings.DefaultPageSettings.PaperSize.Width;

         return _paperWidth;
      }

      /// <summary>
      /// Gets the printable area's height of the printer.
      /// note that the printer may change
      /// during the call to DirectPrinting.Print so use this
      /// during printing!
      /// </summary>
      /// <returns></returns>
      public static float GetPrintableAreaHeight()
      {
         if (_areaHeight == 0)
            _areaHeight = _printerSettings.DefaultPageSettings.PrintableArea.Height;

         return _areaHeight;
      }

      /// <summary>
      /// Gets the printable area's width the printer. Note that the printer may change
      /// during the call to DirectPrinting.Print so use this
      /// during printing!
      /// </summary>
      /// <returns></returns>
      public static float GetPrintableAreaWidth()
      {
         if (_areaWidth == 0)
            _areaWidth = _printerSettings.DefaultPageSettings.PrintableArea.Width;

         return _areaWidth;
      }

      /// <summary>
      /// Gets paper size height of the printer. Note that the printer may change
      /// during the call to DirectPrinting.Print so use this
      /// during printing!
      /// </summary>
      /// <returns></returns>
      public static int GetPaperSizeHeight()
      {
         // This returns 0 when no paper size was matched during setup.
         if (_paperSize != null)
            return _paperSize.Height;
         else
            return 0;
      }

      /// <summary>
      /// Gets paper size width of the printer. Note that the printer may change
      /// during the call to DirectPrinting.Print so use this
      /// during printing!
      /// </summary>
      /// <returns></returns>
      public static int GetPaperSizeWidth()
      {
         if (_paperSize != null)
            return _paperSize.Width;
         else
            return 0;
      }

      /// <summary>
      /// Sets the export printer to be used by the application.
      /// </summary>
      /// <param name="printer">The printer to use.</param>
      public static void SetExportPrinter(CDIntfEx.CDIntfEx printer)
      {
         _exportPrinter = printer;
      }

      /// <summary>
      /// Initializes the PDF and/or RTF drivers given the desired export type, report id, description and default file path.
      /// </summary>
      /// <param name="exporting">PDF or RTF.</param>
      /// <param name="reportFile">File name of report.</param>
      /// <param name="reportTitle">File description.</param>
      /// <param name="defaultPath">Default file path.</param>
      public static void AmyuniDriversInitialize(string exporting, string reportFile, string reportTitle, string defaultPath)
      {
        AmyuniDriversInitialize( exporting, reportFile, reportTitle, defaultPath, "" );
      }

      /// <summary>
      /// Initializes the PDF and/or RTF drivers given the desired export type, report id, description and default file path.
      /// </summary>
      /// <param name="exporting">PDF or RTF.</param>
      /// <param name="reportFile">File name of report.</param>
      /// <param name="reportTitle">File description.</param>
      /// <param name="defaultPath">Default file path.</param>
      public static void AmyuniDriversInitialize( string exporting, string reportFile, string reportTitle, string defaultPath, string userPassword )
      {
         // Any value other than "PDF" sets up the RTF driver.
         if(exporting == "PDF")
         {
            _exportPrinter.DriverInit("Sage 100 Contractor PDF Export");
            // Setting a password sets up an encrypted PDF. The file name and permissions must be
            // set before the default config is applied and the printer is enabled.
            if (userPassword.Length > 0)
            {
               _exportPrinter.DefaultFileName = defaultPath;
               _exportPrinter.UserPassword = userPassword;
               _exportPrinter.Permissions = -60;
               _exportPrinter.SetDefaultConfig();
               _exportPrinter.FileNameOptionsEx = PrinterSetup.ENCRYPTDOCUMENT128 | NOPROMPT | USEFILENAME;
               _exportPrinter.EnablePrinter(LICENSEE, LIC_CODE);
            }
            else
            {
               _exportPrinter.EnablePrinter(LICENSEE, LIC_CODE);
               _exportPrinter.FileNameOptionsEx = NOPROMPT | USEFILENAME;
            }
         }
         else
         {            
            _exportPrinter.DriverInit("Sage 100 Contractor RTF Export");
            _exportPrinter.EnablePrinter(LICENSEE, LIC_CODE);
            _exportPrinter.FileNameOptionsEx = EXPORTRTF | NOPROMPT | USEFILENAME;
         }

         // Without a password, the file name is set after the printer has been enabled.
         if (userPassword.Length == 0)
         {
            _exportPrinter.DefaultFileName = defaultPath;
         }
      }

      /// <summary>
      /// Releases unmanaged resources used by the Printing Components PDF/RTF driver.
      /// </summary>
      public static void AmyuniDriversDispose()
      {
         // This does nothing if no export printer has been set.
         if (_exportPrinter != null)
            _exportPrinter.DriverEnd();
      }

      /// <summary>
      /// Determines if the desired PDF printer is installed and available on the system.
      /// </summary>
      /// <returns></returns>
      public static bool IsPDFPrinterAvailable()
      {
         foreach( string installedPrinter in System.Drawing.Printing.PrinterSettings.InstalledPrinters )
         {
            // The printer name comparison ignores case.
            if (installedPrinter.ToUpper() == "SAGE 100 CONTRACTOR PDF EXPORT")
               return true;
         }

         return false;
      }
   }
}
