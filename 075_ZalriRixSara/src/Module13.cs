/*
 * Shutdown and an environment check for the program. Close_Program closes the event log, all
 * databases and locks, deletes temporary files, releases the export drivers when one of two export
 * printers is selected, clears the main form instance and then ends the process, so no code after
 * a call to it runs. IsThunkingMessingWithSARA returns true only when a process named splwow64 is
 * running and a new CScheduledReport reports zero paper sizes.
 */
using System;
using System.IO;
using System.Diagnostics;
using ZalriRix.PathUtilities;
using ZalriRix.FileUtilities;
using ZalriRix.DB;
using ZalriRix.PrintingUtilities;
namespace ZalriRix.Sara
{
	internal class Module13
	{
		public static void Close_Program()
		{
			CEventHandler.CloseLogFile();
			ZalriRix.DB.CBFunctions.Dbs_Cls_All();
			ZalriRix.FileUtilities.MBFile.Fil_Kil_Fle(ZalriRix.ReportManager.GlobalValues.gstrKillFile);
			ZalriRix.FileUtilities.MBFile.Fil_Kil_Fle(ZalriRix.ReportManager.GlobalValues.gstrKillFile2);
			ZalriRix.FileUtilities.MBFile.Fil_Kil_Fle(System.IO.Path.Combine(PathHelper.TempFileFolder, "PDFDecodeFile"));
			ZalriRix.DB.CBFunctions.CloseLckCmp();
			ZalriRix.DB.CBFunctions.CloseCodeBase();
			// The printer name is uppercased first, so either export printer matches whatever its
			// letter case.
			if ((PrinterSetup.PrinterName.ToUpper() == "SAGE 100 CONTRACTOR PDF EXPORT" || PrinterSetup.PrinterName.ToUpper() == "SAGE 100 CONTRACTOR RTF EXPORT"))
			{
				PrinterSetup.AmyuniDriversDispose();
			}
			Frm_Sara.DefInstance = null;
			// Exit code comes from CEventHandler when running as the connector, otherwise 0.
			if (CEventHandler.IsSCAConnector)
				System.Environment.Exit(CEventHandler.SCAConnectorExitCode);
			else
				System.Environment.Exit(0);
		}
		public static bool IsThunkingMessingWithSARA()
		{
			bool bReturn = false;
			if (FindProcess())
			{
				CScheduledReport t = new CScheduledReport();
				if (t.GetPaperSizes() == 0)
				{
					bReturn = true;
				}
				t = null;
			}
			return bReturn;
		}
		/// <summary>
		/// Compares process names exactly and case-sensitively, without the .exe extension, and
		/// stops at the first match.
		/// </summary>
		public static bool FindProcess()
		{
			Process[] procList = Process.GetProcesses();
			foreach (Process proc in procList)
			{
				if (proc.ProcessName == "splwow64")
				{
					return true;
				}
			}
			return false;
		}
	}
}
