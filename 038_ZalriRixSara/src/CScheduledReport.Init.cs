using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.IO;
using System.Text;
using NorveTor.SQL;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.NumberUtilities;
using ZalriRix.PathUtilities;
using ZalriRix.PrintingUtilities;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;

namespace ZalriRix.Sara
{
    /// <summary>
    /// Sets up and runs one scheduled report: the report file (RPF) is read as the main program
    /// reads it, the saved options and criteria give the selection and the query, RunReport prints
    /// the body, and the pages go to the file the output settings ask for.
    /// </summary>
    partial class CScheduledReport
    {
        private const string PdfExportPrinter = "Sage 100 Contractor PDF Export";

        /// <summary>
        /// Runs a scheduled report (rptscd). ReportData is the record's tab-separated
        /// "rptkey,rptttl,output,rptfrm,dtafld,rptdft": report file name, title, output settings
        /// (CHR165-separated, the printer first), form design, data fields and the saved report
        /// settings (five check boxes, five options, then the criteria as the report tab saves
        /// them). The output is a PDF through the PDF export printer when that is the printer,
        /// otherwise a text file, named as BuildTempPDFFile names the published report.
        /// </summary>
        public void Init_Report(string ReportData)
        {
            try
            {
                string rptNme = MBString.Str_Nxt_Str(1, ref ReportData, "\t");
                string rptTtl = MBString.Str_Nxt_Str(1, ref ReportData, "\t");
                string rptOut = MBString.Str_Nxt_Str(1, ref ReportData, "\t");
                string desFleNme = MBString.Str_Nxt_Str(1, ref ReportData, "\t");
                MBString.Str_Nxt_Str(1, ref ReportData, "\t");
                string sclCop = MBString.Str_Nxt_Str(1, ref ReportData, "\t");

                string reportPath = PathHelper.GetReportPath(GlobalValues.strUserID, rptNme.Trim());
                string formPath = PathHelper.GetReportFormPath(GlobalValues.strUserID, desFleNme.Trim());
                string printer = MBString.Str_Nxt_Str(1, ref rptOut, GlobalValues.CHR165).Trim();

                string outputFile = BuildTempPDFFile();
                bool isPdf = string.Equals(printer, PdfExportPrinter, StringComparison.OrdinalIgnoreCase);
                if (!isPdf)
                {
                    outputFile = Path.ChangeExtension(outputFile, ".txt");
                    GlobalValues.gstrKillFile2 = outputFile;
                }

                using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    if (!PrepareReport(connection, reportPath, formPath, rptTtl.Trim(), sclCop, null))
                    {
                        return;
                    }
                    RunAndWrite(isPdf, outputFile, formPath);
                }
            }
            catch (Exception ex)
            {
                StopWithError("Error in Init_Report. " + ex.Message);
            }
        }

        /// <summary>
        /// Runs the report an SCA connector asks for: ReportPath is the report file, FormDesign its
        /// form, Check1..5 and OptionSelected the options, Criteria1..13 the selection, and
        /// OutputPath the file to leave (a PDF when it ends in .pdf, otherwise text).
        /// </summary>
        public void Init_SCAReport(Connection connection, Dictionary<string, string> SCAParams)
        {
            try
            {
                string reportPath = SCAParams["ReportPath"];
                // A form file given by its path is read from there (ReadFormDesign takes a name
                // that is not rooted for a standard form).
                string formPath = SCAParams["FormDesign"];
                formPath = File.Exists(formPath) ? Path.GetFullPath(formPath) : PathHelper.GetReportFormPath(GlobalValues.strUserID, formPath);
                // The output is the connector's file; it is not a temporary file that closing removes.
                string outputFile = SCAParams["OutputPath"];

                if (!PrepareReport(connection, reportPath, formPath, Path.GetFileNameWithoutExtension(reportPath), null, SCAParams))
                {
                    return;
                }
                RunAndWrite(string.Equals(Path.GetExtension(outputFile), ".pdf", StringComparison.OrdinalIgnoreCase), outputFile, formPath);
            }
            catch (Exception ex)
            {
                StopWithError("Error in Init_SCAReport. " + ex.Message);
            }
        }

        /// <summary>
        /// Reads the report file and its form, sets the options and criteria (from the saved
        /// settings string, or from the connector's parameters), builds the report query and reads
        /// the ledger setup, as the main program's report initializer does without its dialogs.
        /// </summary>
        private bool PrepareReport(Connection connection, string reportPath, string formPath, string title, string settings, Dictionary<string, string> SCAParams)
        {
            if (string.IsNullOrEmpty(reportPath) || !File.Exists(reportPath))
            {
                StopWithError("The report file " + reportPath + " was not found.");
                return false;
            }

            ReportObjects.Initialize();
            ReportUtilities._reportPages = new ReportPages();
            ReportUtilities.ClearReportGUIDS();
            ReportUtilities.SetDollarRounding(false);
            ReportUtilities.SetParenthesisFormatting(false);
            GlobalValues.PgeNxt = 0;
            GlobalValues.DspPgn = 1;
            GlobalValues.PagNbr = 1;
            GlobalValues.PagRpc = 1;
            GlobalValues.RepPag = "1";
            GlobalValues.RptPgn = 0;
            GlobalValues.RptObj = 0;
            GlobalValues.VarLst = string.Empty;
            PrintingStopLight.IsRed = false;
            GlobalValues.UserSubjectToJobLevelSecurity = JobSecurity.UserSubjectToJobSecurity;
            GlobalValues.IsCanadaVersion = Module1.IsCanadaLicense;
            GlobalValues.RptFnm = Path.GetFileName(reportPath);
            GlobalValues.RepTtl = title;

            ReportFileReader rdrRpt = new ReportFileReader();
            string frmPge, ScpLst, frmKey, exlFle;
            int version = 0;
            using (StreamReader srReportText = new StreamReader(reportPath, Encoding.Default))
            {
                StreamReader reader = srReportText;
                string firstLine = reader.ReadLine();
                if (firstLine != null && firstLine.ToLower().Contains("version"))
                {
                    version = int.Parse(firstLine.Substring(9, 1));
                    ReportUtilities.SetReportVersion(version);
                    reader.ReadLine();
                }
                // The layout line, then one line not used here.
                reader.ReadLine();
                reader.ReadLine();
                frmPge = reader.ReadLine();
                GlobalValues.RepFld = reader.ReadLine();
                ScpLst = reader.ReadLine();
                frmKey = reader.ReadLine();
                GlobalValues.RepGrp = reader.ReadLine();
                GlobalValues.RepSrt = reader.ReadLine();
                reader.ReadLine();
                reader.ReadLine();
                exlFle = reader.ReadLine();
                rdrRpt.Read_Rpf(ref reader, ref ReportLines, version);
            }
            GlobalValues.ResetReportHdr = GlobalValues.RptHdr;
            ReportObjects.SetReportSelection(frmKey, exlFle);

            int writDir;
            if (SCAParams == null)
            {
                // Five check boxes, then five options (the last one marked wins), then the
                // criteria.
                GlobalValues.RptCk1 = MBNumber.BoolStringToNumber(MBString.Str_Nxt_Str(1, ref settings, GlobalValues.CHR165));
                GlobalValues.RptCk2 = MBNumber.BoolStringToNumber(MBString.Str_Nxt_Str(1, ref settings, GlobalValues.CHR165));
                GlobalValues.RptCk3 = MBNumber.BoolStringToNumber(MBString.Str_Nxt_Str(1, ref settings, GlobalValues.CHR165));
                GlobalValues.RptCk4 = MBNumber.BoolStringToNumber(MBString.Str_Nxt_Str(1, ref settings, GlobalValues.CHR165));
                GlobalValues.RptCk5 = MBNumber.BoolStringToNumber(MBString.Str_Nxt_Str(1, ref settings, GlobalValues.CHR165));
                GlobalValues.RptOpt = 0;
                for (int iRpt = 1; iRpt <= 5; iRpt++)
                {
                    if (MBString.Str_Nxt_Str(1, ref settings, GlobalValues.CHR165).ToUpper() == "TRUE")
                    {
                        GlobalValues.RptOpt = iRpt;
                    }
                }
                writDir = ReportObjects.SetReportSelectionDefaults(connection, settings);
            }
            else
            {
                GlobalValues.RptCk1 = GetSCACheckBoxParamSetting(1, SCAParams);
                GlobalValues.RptCk2 = GetSCACheckBoxParamSetting(2, SCAParams);
                GlobalValues.RptCk3 = GetSCACheckBoxParamSetting(3, SCAParams);
                GlobalValues.RptCk4 = GetSCACheckBoxParamSetting(4, SCAParams);
                GlobalValues.RptCk5 = GetSCACheckBoxParamSetting(5, SCAParams);
                GlobalValues.RptOpt = (int)MBString.Str_Num_Val(SCAParams["OptionSelected"]);
                writDir = ReportObjects.SetSCAReportSelectionDefaults(connection, SCAParams);
            }
            Set_Job_Profit_Rpt_Period(GlobalValues.RptFnm, writDir);

            // Menu numbers from a numbered report file ("010203..." gives 1-2-3); other files are
            // custom reports (13-4-0).
            int menu = 0;
            if (GlobalValues.RptFnm.Length == 12)
            {
                int.TryParse(GlobalValues.RptFnm.Substring(0, 6), out menu);
            }
            if (menu > 0)
            {
                GlobalValues.RptMn1 = (int)MBString.Str_Num_Val(GlobalValues.RptFnm.Substring(0, 2));
                GlobalValues.RptMn2 = (int)MBString.Str_Num_Val(GlobalValues.RptFnm.Substring(2, 2));
                GlobalValues.RptMn3 = (int)MBString.Str_Num_Val(GlobalValues.RptFnm.Substring(4, 2));
            }
            else
            {
                GlobalValues.RptMn1 = 13;
                GlobalValues.RptMn2 = 4;
                GlobalValues.RptMn3 = 0;
            }
            GlobalValues.RepOpt = GlobalValues.RptMn1.ToString() + "-" + GlobalValues.RptMn2.ToString() + "-" + GlobalValues.RptMn3.ToString();

            rdrRpt.ReadFormDesign(GlobalValues.strUserID, formPath, ref rptPageObjects);

            // The query: the report's fields from its tables and their joins, the criteria and
            // the grouping and sorting.
            string invNum = GlobalValues.RepFld;
            ReportUtilities.Rpt_Fld_Chk(GlobalValues.ObjDta, GlobalValues.RptObj, ref invNum, ref ScpLst, GlobalValues.FrmClc, ref frmPge);
            GlobalValues.AllFld = invNum;
            GlobalValues.RepWhr = Create_Where_Clause();
            string joins = MiddleMan.CreateJoinList(ref ScpLst, invNum + " " + GlobalValues.RepWhr);
            GlobalValues.RepQry = "Select " + invNum + " From " + ScpLst + (joins.Length > 0 ? "," + joins : "");
            GlobalValues.RptSql = GlobalValues.RepQry + (GlobalValues.RepWhr.Length > 0 ? " Where " + GlobalValues.RepWhr : "");
            string order = GlobalValues.RepGrp;
            if (GlobalValues.RepSrt.Length > 0)
            {
                order = order.Length > 0 ? order + "," + GlobalValues.RepSrt : GlobalValues.RepSrt;
            }
            if (order.Length > 0)
            {
                GlobalValues.RptSql = GlobalValues.RptSql + " Order By " + order;
            }

            GlobalValues.RplOpt = 5;
            LedgerSetup.GetLedgerSetUp(connection, ref GlobalValues.LgrDed, ref GlobalValues.FscYrd, ref GlobalValues.CmpPer);
            GlobalValues.ClcLst = new string[1];
            GlobalValues.ClcTtl = new decimal[4, 1];
            GlobalValues.NonTtl = new string[4, 1];
            ZalriRix.Reporting.WarningManager.Instance().Clear();
            ZalriRix.Reporting.WarningManager.Instance().SetIsSARAFlag(true);
            GlobalValues.IsExcelOutput = false;
            return true;
        }

        /// <summary>
        /// Runs the report body and writes its pages: to the PDF export printer for a PDF, as
        /// plain text otherwise. A run that finds no records or is stopped leaves no file.
        /// </summary>
        private void RunAndWrite(bool isPdf, string outputFile, string formPath)
        {
            try
            {
                RunReport();
            }
            catch (NoRecordsFoundException)
            {
                CEventHandler.AddEvent(Event_Types.NoRecordsFound);
                GlobalValues.gblnStopReport = true;
                return;
            }
            catch (CustomErrorException ex)
            {
                StopWithError(ex.Message);
                return;
            }

            List<ReportRows> pages = ReportUtilities.GetReportPages();
            if (PrintingStopLight.IsRed || pages.Count == 0)
            {
                CEventHandler.AddEvent(Event_Types.NoRecordsFound);
                GlobalValues.gblnStopReport = true;
                return;
            }

            string folder = Path.GetDirectoryName(outputFile);
            if (!string.IsNullOrEmpty(folder))
            {
                Directory.CreateDirectory(folder);
            }

            if (isPdf)
            {
                PrinterSetup.SetPrinter(PdfExportPrinter);
                PrinterSetup.AmyuniDriversInitialize("PDF", GlobalValues.RptFnm, GlobalValues.RepTtl, outputFile);
                PrintDocument document = PrinterSetup.GetDocument();
                document.PrintController = new StandardPrintController();
                document.DefaultPageSettings.Landscape = !ReportOrientationIsPortrait(formPath, GlobalValues.PgeWdt, GlobalValues.PgeHgt);
                GlobalValues.RptPgn = 0;
                document.PrintPage += ReportUtilities.PrintAllPages;
                document.Print();
                PrinterSetup.AmyuniDriversDispose();
            }
            else
            {
                File.WriteAllText(outputFile, PagesAsText(pages), Encoding.UTF8);
            }
        }

        /// <summary>
        /// The text of the pages: each text element as it stands, and each row of page objects as
        /// one line with its objects placed by their left positions (8 pixels a column); pages
        /// are separated by a form feed.
        /// </summary>
        private static string PagesAsText(List<ReportRows> pages)
        {
            StringBuilder text = new StringBuilder();
            for (int p = 0; p < pages.Count; p++)
            {
                if (p > 0)
                {
                    text.Append('\f');
                }
                System.Collections.IEnumerator pageRow = pages[p].GetEnumerator();
                while (pageRow.MoveNext())
                {
                    if (pageRow.Current.ToString() != "-*Text*-")
                    {
                        continue;
                    }
                    // Font name, then its properties, then the text or the rows, up to the
                    // closing marker.
                    pageRow.MoveNext();
                    pageRow.MoveNext();
                    while (pageRow.MoveNext() && pageRow.Current.ToString() != "-*Text*-")
                    {
                        string textLine = pageRow.Current.ToString();
                        while (textLine.EndsWith(GlobalValues.CrtLnf))
                        {
                            textLine = textLine.Substring(0, textLine.Length - 2);
                        }
                        if (textLine.IndexOf("\t") >= 0 && textLine.IndexOf("\r\n\t") == -1)
                        {
                            while (textLine.Length > 0)
                            {
                                string rowData = MBString.Str_Nxt_Str(1, ref textLine, GlobalValues.CrtLnf);
                                text.AppendLine(RowAsText(rowData).TrimEnd());
                            }
                        }
                        else
                        {
                            text.AppendLine(textLine.Replace("<-'", GlobalValues.CrtLnf));
                        }
                    }
                }
            }
            return text.ToString();
        }

        /// <summary>
        /// One row of page objects (read in the order the page printer reads it) as a text line.
        /// </summary>
        private static string RowAsText(string rowData)
        {
            StringBuilder line = new StringBuilder();
            MBString.Str_Nxt_Str(3, ref rowData, "\t");
            while (rowData.Length > 0)
            {
                MBString.Str_Nxt_Str(1, ref rowData, ",");
                MBString.Str_Nxt_Str(1, ref rowData, ",");
                int left = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref rowData, ","));
                int width = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref rowData, ","));
                MBString.Str_Nxt_Str(1, ref rowData, ",");
                string align = MBString.Str_Nxt_Str(1, ref rowData, "\t");
                MBString.Str_Nxt_Str(1, ref rowData, "\t");
                string txt = MBString.Str_Nxt_Str(1, ref rowData, "\t").Replace("<-'", " ");
                // Length, format, zero flag (and line style) up to the picture file.
                MBString.Str_Nxt_Str(1, ref rowData, "\t");

                int column = Math.Max(left / 8, line.Length > 0 ? line.Length + 1 : 0);
                if (align.Trim().ToLower() == "right")
                {
                    column = Math.Max(column, (left + width) / 8 - txt.Length);
                }
                line.Append(' ', Math.Max(0, column - line.Length));
                line.Append(txt);
            }
            return line.ToString();
        }

        private static void StopWithError(string message)
        {
            GlobalValues.gblnStopReport = true;
            CEventHandler.AddEvent(Event_Types.ReportCustomErrorMsg, message);
        }
    }
}
