/*
 * Shuts the program down and checks for a print-host conflict. Close_Program closes both log
 * files, deletes two kill files and a decode file in the SQL temp folder, and releases the export
 * printer drivers when needed. It then ends the process, so no code after a call to it runs.
 */
using System;
using System.IO;

using ZalriRix.PathUtilities;
using ZalriRix.ReportManager;
using ZalriRix.PrintingUtilities;
using ZalriRix.FileUtilities;

namespace ZalriRix.Sara
{
    class Module13
    {
        public static void Close_Program()
        {
            CEventHandler.CloseLogFile();
            CEventHandler.CloseStartupLogFile();

            MBFile.Fil_Kil_Fle(GlobalValues.gstrKillFile);
            MBFile.Fil_Kil_Fle(GlobalValues.gstrKillFile2);

            MBFile.Fil_Kil_Fle(Path.Combine(PathHelper.TempFileFolderSQL, "PDFDecodeFile"));

            // ToUpper makes the match against the two export printer names ignore case.
            if (PrinterSetup.PrinterName.ToUpper() == "SAGE 100 CONTRACTOR PDF EXPORT"
            ||  PrinterSetup.PrinterName.ToUpper() == "SAGE 100 CONTRACTOR RTF EXPORT")
               PrinterSetup.AmyuniDriversDispose();

            if (CEventHandler.IsSCAConnector)
            {
                System.Environment.Exit(CEventHandler.SCAConnectorExitCode);
            }
            else
            {
                System.Environment.Exit(0);
            }
        }

		public static bool IsThunkingMessingWithSARA()
		{
			bool blnItIzBad = false;

			// True only when a splwow64 process exists and GetPaperSizes reports zero paper sizes.
			if ((FindProcess() == true) && (new CScheduledReport().GetPaperSizes() == 0))
				blnItIzBad = true;

			return blnItIzBad;
		}

		public static bool	FindProcess()
		{  
			// Looked up by name: reading the name of every process fails for one that exits
			// meanwhile.
			return System.Diagnostics.Process.GetProcessesByName("splwow64").Length > 0;
		}
    }
}
