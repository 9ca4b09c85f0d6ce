/*
 * Sets up and runs a report from a ReportData string. The main Init_Report splits that string into
 * its printer, layout, form design and option pieces, and resets the shared GlobalValues,
 * ReportUtilities and ReportObjects state. It then reads the header lines of the report file,
 * builds the report SQL and calls RunTheReport and then OutputReport. Grid and form-design print
 * jobs take a shorter path: they print, output and return without reading the report file or
 * building SQL. The overload that takes output flags stores them in fields before delegating to
 * the main overload. IntializeForCriteriaOnly reads only the file header, to fill the selection
 * criteria.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

using Sage.Diagnostics;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.DrillDown;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.NumberUtilities;
using ZalriRix.PathUtilities;
using NorveTor.Database;
using ZalriRix.PrintingUtilities;
using ZalriRix.ReportManager;
using ZalriRix.Messaging;
using ZalriRix.Reporting;
using ZalriRix.StringUtilities;

namespace ZalriRix.MasterBuilder.Reporting
{
    public partial class ReportInitializer : IDisposable
    {
        /// <summary>
        /// Read by the main Init_Report to turn GlobalValues.IsExcelOutput on while printing. Only
        /// the flag-taking overload assigns it, so a value set there stays in force for later calls
        /// on the same instance.
        /// </summary>
        private bool _sendToExcel;
        /// <summary>
        /// Assigned by the flag-taking overload. Unlike the other flags it is public, so callers
        /// can also read or change it directly.
        /// </summary>
        public bool _isEmailOrFax;
        private bool _isSendToOutlook;
        private bool _isDocumentEmail;
        private bool _isDocumentEmailAvaliable;

        /// <summary>
        /// Platform call into the Windows shell's AssocQueryString, which looks up file-association
        /// data. pcchOut carries the buffer size in and the length written out.
        /// </summary>
        [DllImport("Shlwapi.dll", SetLastError = true, CharSet = CharSet.Auto)]
        private static extern UInt32 AssocQueryString(AssocF flags, AssocStr str, string pszAssoc, string pszExtra, [Out] System.Text.StringBuilder pszOut, [In][Out] ref UInt32 pcchOut);

        /// <summary>
        /// Initialize the Report for launching email and Excel from Reports tab.
        /// </summary>
        public void Init_Report(RENBEREN.SQL.Connection connection, string ReportData, bool sendToExcel, bool isEmailOrFax, bool isSendToOutlook, bool isDocumentEmail, bool isDocumentEmailAvailable)
        {
            // The flags must be stored before delegating, because the main overload reads
            // _sendToExcel while it runs.
            _sendToExcel = sendToExcel;
            _isEmailOrFax = isEmailOrFax;
            _isSendToOutlook = isSendToOutlook;
            _isDocumentEmail = isDocumentEmail;
            _isDocumentEmailAvaliable = isDocumentEmailAvailable;
            DocumentSettingForEmail.ReportData = ReportData;
            // Passing no previewer or controller, with both trailing flags false, takes the full
            // main-report path, including the where clause and the SQL build.
            Init_Report(connection, ReportData, null, null, false, false);
        }

        /// <summary>
        /// Runs a main report straight to its output, with no previewer or drill-down controller.
        /// </summary>
        public void Init_Report(RENBEREN.SQL.Connection connection, string ReportData)
        {
            // This overload does not reset the output flags, so flags from an earlier flag-taking
            // call on this instance still apply.
            Init_Report(connection, ReportData, null, null, false, false);
        }

        /// <summary>
        /// Initialize the Report
        /// </summary>
        /// <param name="ReportData">
        /// UI will create a string array bound together by '\t'
        /// Below are the items parsed from the string array
        /// 1. platform name
        /// 2. Reports folder path ( contains files *.rct,*.rrs,*.opt,*.rcs)
        /// 3. Printer name
        /// 4. report titile
        /// 5. multiple strings of chr(165) containing layout of the report.
        /// 6. Form Design file name
        /// 7. Form Design Scope Folder Path
        /// 8. Page Number
        /// 9. IsDisplay to the display device.?
        /// 10. IsDefault Printer.
        /// 11. option
        /// 12. Form Design File List Separated by a line feed.
        /// 13. Report Settings value string
        /// 14. smbnotify path
        /// 15. Email User Email Address, Email Server Address, Mail Server Port No, Email Security Level String, Email Authentication, Use Default Credentials, Email Login Credentials Login and Email Login Credentials Password
        /// 16. OpenDoc flag
        /// Note: Here ReportData = "values indicated above with a '\t'."
        /// </param>
        public void Init_Report(RENBEREN.SQL.Connection connection, string ReportData, DrillDown.Controller ddDrillDownController, Forms.Common.ReportPreviewer previewer, Boolean isSubReport = false, Boolean isEmailPreview = false)
        {
            // Reset the shared report holders before parsing, since every later step writes into
            // these static objects.
            ReportObjects.Initialize();
            ZalriRix.ReportManager.ReportUtilities._reportPages = new ReportManager.ReportPages();
            ZalriRix.ReportManager.ReportUtilities._imageNotFoundPath = Path.Combine(PathHelper.ProgramsFolder, "ImgNtFnd.bmp");

            ZalriRix.PrintingUtilities.LogoPath.OrigLogoPath = string.Empty;
            ZalriRix.PrintingUtilities.LogoPath.NewLogoPath = string.Empty;

            // Saved before parsing, because the Str_Nxt_Str calls below take ReportData by ref and
            // consume it piece by piece.
            DocumentSettingForEmail.ReportData = ReportData;
            // These two flags choose the message in the general catch. The try switches them as it
            // moves between the reporting phase and the printer-setup phase.
            Boolean isRuntimeErrorSet = false;
            Boolean isReportingError = false;

            //G0101-'Declare internal variables
            String rptPrn = string.Empty;
            //O0101-'Old Style Report Options
            String RunReportFileName = string.Empty;
            String SclCop = string.Empty;
            String ScpLst = string.Empty;
            String DesFleNme = string.Empty;
            String DesScpFld = string.Empty;
            int SDpPge = 0;
            //O0101-'New Style Report Options
            String rptTyp = string.Empty;
            String rptOut = string.Empty;
            String rptDst = string.Empty;
            String pplSz = string.Empty;
            int writDir = 0;
            //O0101-'Run Time Required varaibles
            String rptNme = string.Empty;
            String rptFle = string.Empty;
            String rptTtl = string.Empty;
            String clcLay = string.Empty;
            String frmPge = string.Empty;
            String frmKey = string.Empty;
            String frmGrp = string.Empty;
            String frmSrt = string.Empty;
            int rpcPge = 0;
            int version = 0;
            String exlFle = string.Empty;
            String emlFle = string.Empty;
            String smbNot = string.Empty;
            String invNum = string.Empty;
            //Common variables used
            ZalriRix.ReportManager.ReportFileReader rdrRpt = new ZalriRix.ReportManager.ReportFileReader();
            #region "Start the run to init variables"
            //G0104-'Start runtime to process what is needed
            try
            {
                // From here on exactly one of the two flags is true. Parsing and SQL building
                // count as reporting errors.
                isReportingError = true;
                isRuntimeErrorSet = false;

                //M0106-'Default the printing pages back to the first page
                GlobalValues.PgeNxt = 0;
                GlobalValues.DspPgn = 1;
                GlobalValues.PagNbr = 1;
                GlobalValues.PagRpc = 1;
                GlobalValues.RepPag = "1";
                GlobalValues.RptPgn = 0;
                GlobalValues.RptObj = 0;
                // Clear the stop light at the start of the run. The invalid calculated SQL check
                // below sets it red to stop printing.
                PrintingStopLight.IsRed = false;
                //M0156-'Clear out the Gui Selection Sql
                GlobalValues.VarLst = string.Empty;
                //M0159-'Set the needed Utility Scoping Flags

                GlobalValues.UserSubjectToJobLevelSecurity = GlobalConstants.UserSubjectToJobLevelSecurity;


                // Stored once per run for code that depends on the product edition.
                GlobalValues.IsCanadaVersion = (GateKeeper.GetProductEdition() == ProductEdition.Canada);
                ReportUtilities.ClearReportGUIDS();

                ReportUtilities.SetDollarRounding(false);
                ReportUtilities.SetParenthesisFormatting(false);

                // Give the previewer the still-unparsed ReportData before the parsing below
                // consumes it.
                if (previewer != null) { previewer.SetOriginalReportData(ReportData, isSubReport); }

                //M0122-'Start to process the reports passed files
                rptNme = MBString.Str_Nxt_Str(1, ref ReportData, "\t");
                // Each call takes the next piece up to the given delimiter and shortens
                // ReportData, so the order of these calls fixes the field layout. For a main
                // report or a subreport, the folder comes first (into rptNme), then the report
                // file name.
                GlobalValues.RptFnm = MBString.Str_Nxt_Str(1, ref ReportData, "\t");
                StreamReader srReportText = null;
                if (!isSubReport)
                {
                    GlobalValues.RptClcNme = string.Empty;
                    rptTtl = MBString.Str_Nxt_Str(1, ref ReportData, "\t");
                    GlobalValues.RepTtl = rptTtl;
                    // rptPrn is built as printer pieces joined by CHR165, with a trailing CHR165
                    // after each one. The pieces come from ReportData split alternately by CHR165
                    // and by comma, and the result goes to PrinterSetup.SetUpPrinter.
                    rptPrn = MBString.Str_Nxt_Str(1, ref ReportData, GlobalValues.CHR165) + GlobalValues.CHR165;
                    rptPrn = rptPrn + MBString.Str_Nxt_Str(1, ref ReportData, ",") + GlobalValues.CHR165;
                    // This comma piece is kept out of rptPrn. DesFleNme is overwritten below by
                    // the piece read after the printer pieces.
                    DesFleNme = MBString.Str_Nxt_Str(1, ref ReportData, ",");

                    rptPrn = rptPrn + MBString.Str_Nxt_Str(1, ref ReportData, ",") + GlobalValues.CHR165;
                    rptPrn = rptPrn + MBString.Str_Nxt_Str(1, ref ReportData, ",") + GlobalValues.CHR165;
                    rptPrn = rptPrn + MBString.Str_Nxt_Str(1, ref ReportData, ",") + GlobalValues.CHR165;
                    rptPrn = rptPrn + MBString.Str_Nxt_Str(1, ref ReportData, GlobalValues.CHR165) + GlobalValues.CHR165;
                    rptPrn = rptPrn + MBString.Str_Nxt_Str(1, ref ReportData, GlobalValues.CHR165) + GlobalValues.CHR165;
                    rptPrn = rptPrn + MBString.Str_Nxt_Str(1, ref ReportData, GlobalValues.CHR165) + GlobalValues.CHR165;
                    rptPrn = rptPrn + MBString.Str_Nxt_Str(1, ref ReportData, GlobalValues.CHR165) + GlobalValues.CHR165;
                    // The form design name is taken after the printer pieces, and its scope part
                    // is stripped before use.
                    DesFleNme = MBString.Str_Nxt_Str(1, ref ReportData, GlobalValues.CHR165);
                    DesFleNme = ReportUtilities.RemoveFormDesignScope(DesFleNme);
                    DesScpFld = MBString.Str_Nxt_Str(1, ref ReportData, "\t");
                    // SclCop holds the CHR165-separated check and option values, which are
                    // consumed further down.
                    SclCop = MBString.Str_Nxt_Str(1, ref ReportData, "\t");
                    // Parsed through Str_Num_Val and truncated to int by the cast.
                    ReportObjects.ReportCount = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref ReportData, "\t"));

                    // Grid and form-design jobs skip the report file entirely: they read the form
                    // design, set the printer, print, output and return before any SQL is built.
                    if (GlobalValues.PrintJobType == PrintJobType.Grid || GlobalValues.PrintJobType == PrintJobType.FormDesignPrint)
                    {
                        rdrRpt.ReadFormDesign(GlobalConstants.CurUsr, DesFleNme, ref rptPageObjects);
                        PrinterSetup.SetUpPrinter(rptPrn);
                        GlobalValues.IsExcelOutput = false;
                        if (_sendToExcel)
                        {
                            GlobalValues.IsExcelOutput = true;
                        }

                        if (GlobalValues.PrintJobType == PrintJobType.Grid)
                        {
                            StandardReports.PrintGrid(connection, GlobalConstants.GridData);
                        }
                        else
                        {
                            StandardReports.PrintFormDesign(connection, DesFleNme);
                        }
                        OutputReport(previewer, ddDrillDownController, DesFleNme);
                        // Turn Excel output off again so that the shared flag does not carry over
                        // to the next report.
                        GlobalValues.IsExcelOutput = false;
                        return;
                    }
                    // 101 slots, giving Read_Rpf indexes 0 to 100.
                    ReportLines = new string[101];
                    // Folder and file name are joined directly without a separator, so rptNme must
                    // already end in one. The file is read with the system's default ANSI
                    // encoding.
                    srReportText = new StreamReader(rptNme + GlobalValues.RptFnm, Encoding.Default);
                    RunReportFileName = srReportText.ReadLine();
                    #region ReadReportVersion
                    //G0321-'Adjust to read the version header
                    if (RunReportFileName.ToLower().Contains("version"))
                    {
                        // If the first line mentions "version", the single character at index 9 is
                        // parsed as the version, and the report name moves to the next line. A
                        // shorter line, or a non-digit at that position, throws and lands in the
                        // general catch.
                        version = int.Parse(RunReportFileName.Substring(9, 1));
                        ReportUtilities.SetReportVersion(version);
                        RunReportFileName = srReportText.ReadLine();
                    }
                    #endregion
                    // The header is a fixed sequence of lines read in order, and the third one is
                    // skipped. Adding or removing a read shifts every later field.
                    clcLay = srReportText.ReadLine();
                    srReportText.ReadLine();
                    frmPge = srReportText.ReadLine();
                    GlobalValues.RepFld = srReportText.ReadLine();
                    ScpLst = srReportText.ReadLine();
                    frmKey = srReportText.ReadLine();
                    GlobalValues.RepGrp = srReportText.ReadLine();
                    GlobalValues.RepSrt = srReportText.ReadLine();
                    frmGrp = srReportText.ReadLine();
                    frmSrt = srReportText.ReadLine();
                    exlFle = srReportText.ReadLine();
                    #region Read In The Formats
                    // Read_Rpf continues from the reader's current position, so the header lines
                    // must all be read before this call.
                    rdrRpt.Read_Rpf(ref srReportText, ref ReportLines, version);
                    // Keep a copy of the header so it can be restored later in the run.
                    GlobalValues.ResetReportHdr = GlobalValues.RptHdr;
                    #endregion
                    //G0400-'Read in and write to object the report selection
                    ReportObjects.SetReportSelection(frmKey, exlFle);
                    #region Read In Report Options
                    // The first five CHR165 pieces of SclCop are check values, converted to
                    // numbers.
                    GlobalValues.RptCk1 = MBNumber.BoolStringToNumber(MBString.Str_Nxt_Str(1, ref SclCop, GlobalValues.CHR165));
                    GlobalValues.RptCk2 = MBNumber.BoolStringToNumber(MBString.Str_Nxt_Str(1, ref SclCop, GlobalValues.CHR165));
                    GlobalValues.RptCk3 = MBNumber.BoolStringToNumber(MBString.Str_Nxt_Str(1, ref SclCop, GlobalValues.CHR165));
                    GlobalValues.RptCk4 = MBNumber.BoolStringToNumber(MBString.Str_Nxt_Str(1, ref SclCop, GlobalValues.CHR165));
                    GlobalValues.RptCk5 = MBNumber.BoolStringToNumber(MBString.Str_Nxt_Str(1, ref SclCop, GlobalValues.CHR165));
                    GlobalValues.RptOpt = 0;
                    // The next five pieces are option flags, and the last TRUE wins. For example,
                    // FALSE, TRUE, FALSE, TRUE, FALSE gives RptOpt 4, and with no TRUE it stays 0.
                    for (int iRpt = 1; iRpt <= 5; iRpt++)
                    {
                        if (MBString.Str_Nxt_Str(1, ref SclCop, GlobalValues.CHR165).ToUpper() == "TRUE")
                        {
                            GlobalValues.RptOpt = iRpt;
                        }
                    }
                    #endregion
                    #region Set Report Selection Device, Printer, Display, Excel File, Email File
                    // The rest of SclCop supplies the selection defaults. The returned value is
                    // passed on as the number of selection rows to scan.
                    writDir = ReportObjects.SetReportSelectionDefaults(connection, SclCop);
                    Set_Job_Profit_Rpt_Period(GlobalValues.RptFnm, writDir);
                    #endregion
                }
                else
                {
                    // A subreport's ReportData holds only the form design name and scope list
                    // after the folder and file name, and no report file is read.
                    DesFleNme = MBString.Str_Nxt_Str(1, ref ReportData, "\t");
                    DesFleNme = ReportUtilities.RemoveFormDesignScope(DesFleNme);
                    ScpLst = MBString.Str_Nxt_Str(1, ref ReportData, "\t");
                    // The first six characters of the file name become a 2-2-2 option string, so
                    // "010203xx.rpf" gives "01-02-03". Names shorter than six characters make
                    // Substring throw.
                    GlobalValues.RepOpt = GlobalValues.RptFnm.Substring(0, Math.Min(GlobalValues.RptFnm.Length, 2)) + "-" + GlobalValues.RptFnm.Substring(2, 2) + "-" + GlobalValues.RptFnm.Substring(4, 2);
                }

                bool IsCustomReport = false;
                int x = 0;
                // A 12-character name whose first six characters parse to a positive number counts
                // as numbered. "01020300.rpf" gives x = 10203, and RptMn1 to RptMn3 become 1, 2
                // and 3. Any other name uses the fixed values 13, 4 and 0 and is treated as
                // custom.
                if (GlobalValues.RptFnm.Length == 12)
                {
                    int.TryParse(GlobalValues.RptFnm.Substring(0, 6), out x);
                }
                if (x > 0)
                {
                    GlobalValues.RptMn1 = (int)MBString.Str_Num_Val(GlobalValues.RptFnm.Substring(0, Math.Min(GlobalValues.RptFnm.Length, 2)));
                    GlobalValues.RptMn2 = (int)MBString.Str_Num_Val(GlobalValues.RptFnm.Substring(2, 2));
                    GlobalValues.RptMn3 = (int)MBString.Str_Num_Val(GlobalValues.RptFnm.Substring(4, 2));

                    IsCustomReport = rdrRpt.IsCustomReportOrOldFormDesign(DesFleNme, GlobalValues.RptFnm);
                }
                else
                {
                    GlobalValues.RptMn1 = 13;
                    GlobalValues.RptMn2 = 4;
                    GlobalValues.RptMn3 = 0;
                    IsCustomReport = true;
                }

                if (!isSubReport)
                {
                    // Main reports rebuild RepOpt from the numbers without zero padding, so
                    // 01/02/03 becomes "1-2-3".
                    GlobalValues.RepOpt = GlobalValues.RptMn1.ToString() + "-" + GlobalValues.RptMn2.ToString() + "-" + GlobalValues.RptMn3.ToString();
                }
                // Only the unpadded main-report form can match. A 12-character name starting
                // "000100" gives x = 100, then "0-1-0", and RepOpt becomes empty.
                if (GlobalValues.RepOpt == "0-1-0")
                {
                    GlobalValues.RepOpt = "";
                }

                // The form design is read for both main reports and subreports.
                rdrRpt.ReadFormDesign(GlobalConstants.CurUsr, DesFleNme, ref rptPageObjects);

                if (!isSubReport)
                {
                    // build variable list to check against the data user enters
                    string apTemp = GlobalValues.RepClc + GlobalValues.FrmClc;
                    // The {prddte[D]} token is noted and removed first, so that on its own it does
                    // not trigger the variable prompt.
                    bool hasDateRestriction = false;

                    if (apTemp.IndexOf("{prddte[D]}") >= 0) { hasDateRestriction = true; apTemp = apTemp.Replace("{prddte[D]}", ""); }


                    // For example, "{prddte[D]}{amt[N]}" sets hasDateRestriction and still prompts
                    // for amt. "{prddte[D]}" alone skips the prompt but still adds the token to
                    // VarLst.
                    if (apTemp.IndexOf("[N]}") >= 0 || apTemp.IndexOf("[S]}") >= 0 || apTemp.IndexOf("[D]}") >= 0)
                    {
                        if (!SupressReportVariableScreen())
                        {
                            GlobalConstants.DlgTxt = apTemp;
                            FormManager.Frm_Shw_Frm(ReportVariables.DefInstance, 1);
                            // Cancel clears DlgRtn so that later dialogs don't see a stale
                            // "cancel", then leaves without printing.
                            if (GlobalConstants.DlgRtn == "cancel")
                            {
                                GlobalConstants.DlgRtn = string.Empty;
                                return;
                            }
                        }
                    }

                    if (hasDateRestriction)
                    {
                        // Append the date token once, comma-separated. An existing token is not
                        // added a second time.
                        if (GlobalValues.VarLst.Length == 0)
                        {
                            GlobalValues.VarLst = "{prddte[D]}";
                        }
                        else if (GlobalValues.VarLst.IndexOf("{prddte[D]}") == -1)
                        {
                            GlobalValues.VarLst += ",{prddte[D]}";
                        }
                    }

                    if (GlobalValues.PrintJobType != PrintJobType.Grid && GlobalValues.PrintJobType != PrintJobType.FormDesignPrint)
                    {
                        if (IsCustomReport)
                        {
                            // Custom reports have their calculated SQL checked first. Any failure
                            // shows a message, turns the stop light red and returns without
                            // running.
                            string invalidSql = ReportUtilities.InvalidSqlCalcs(GlobalValues.ObjDta, GlobalValues.RptObj, ReportLines);
                            if (invalidSql.Length > 0)
                            {
                                string messageString = ReportUtilities.GetSqlErrorMessage(invalidSql);
                                MBMessageBox.mbMsgBox("Unable to print the report. The following calculated " + messageString);
                                PrintingStopLight.IsRed = true;
                                return;
                            }
                        }
                    }
                }

                //-'Verify selected fields are valid
                invNum = GlobalValues.RepFld;
                // Rpt_Fld_Chk updates the field list, scope list and page by ref. The checked
                // field list becomes the select list.
                ReportUtilities.Rpt_Fld_Chk(GlobalValues.ObjDta, GlobalValues.RptObj, ref invNum, ref ScpLst, GlobalValues.FrmClc, ref frmPge);
                GlobalValues.AllFld = invNum;


                // An email preview skips the SQL build, so RptSql keeps whatever value is already
                // in the shared state.
                if (!isEmailPreview)
                {
                    string whrStr = string.Empty;
                    if (!isSubReport)
                    {
                        // Subreports build no where clause of their own. Further down they use
                        // GlobalValues.RepWhr as it stands.
                        whrStr = Create_Where_Clause();
                        GlobalValues.RepWhr = whrStr;
                    }
                    //M0128-'Create the base report to run
                    rptTtl = MiddleMan.CreateJoinList(ref ScpLst, invNum + " " + whrStr);
                    // rptTtl is reused for the extra join tables that CreateJoinList returns, and
                    // ScpLst may be changed through ref. For example, fields "a.x", scope "tA",
                    // joins "tB", where "a.k=1", group "a.g" and sort "a.y" give "Select a.x From
                    // tA,tB Where a.k=1 Order By a.g,a.y".
                    GlobalValues.RepQry = "Select " + invNum + " From " + ScpLst;
                    if (rptTtl.Length > 0)
                    {
                        GlobalValues.RepQry = GlobalValues.RepQry + "," + rptTtl;
                    }
                    if (GlobalValues.RepWhr.Length > 0)
                    {
                        GlobalValues.RptSql = GlobalValues.RepQry + " Where " + GlobalValues.RepWhr;
                    }
                    else
                    {
                        GlobalValues.RptSql = GlobalValues.RepQry;
                    }

                    //G0129-'Add grouping and sorting code if it is there
                    if (GlobalValues.RepGrp.Length > 0)
                    {
                        // Grouping comes first in the Order By, and sorting is appended after a
                        // comma.
                        GlobalValues.RptSql = GlobalValues.RptSql + " Order By " + GlobalValues.RepGrp;
                        if (GlobalValues.RepSrt.Length > 0)
                        {
                            GlobalValues.RptSql = GlobalValues.RptSql + "," + GlobalValues.RepSrt;
                        }
                    }
                    else
                    {
                        if (GlobalValues.RepSrt.Length > 0)
                        {
                            GlobalValues.RptSql = GlobalValues.RptSql + " Order By " + GlobalValues.RepSrt;
                        }
                    }
                }
                // Switch to runtime-error messages while the printer is set up.
                isRuntimeErrorSet = true;
                isReportingError = false;
                if (!isSubReport)
                {
                    //G0134-'Set device, Output, Destination(for printing)

                    if (rptPrn != null)
                    {
                        // The printer is set only when the printer string is non-empty. Subreports
                        // never build one.
                        if (rptPrn.Length > 0)
                        {
                            PrinterSetup.SetUpPrinter(rptPrn);
                        }
                    }

                    // This must follow SetUpPrinter, because it takes the from and to pages that
                    // the printer setup provides.
                    ReportUtilities.SetDrillDownPageRange(PrinterSetup.FromPage, PrinterSetup.ToPage);

                    #region ReportOption
                    //M0001-'Every report will only run one option per print request.
                    GlobalValues.RplOpt = 5; //Default condition when a specific option is requested
                    #endregion
                }
                // Back to reporting-error messages for the run itself.
                isReportingError = true;
                isRuntimeErrorSet = false;
                // Ledger, fiscal year and company period values are filled into the globals by
                // ref.
                LedgerSetup.GetLedgerSetUp(connection, ref GlobalValues.LgrDed, ref GlobalValues.FscYrd, ref GlobalValues.CmpPer);
                // The calculation holders are reset to their minimal sizes before the run fills
                // them.
                GlobalValues.ClcLst = new string[1];
                GlobalValues.ClcTtl = new decimal[4, 1];
                GlobalValues.NonTtl = new string[4, 1];
                WarningManager.Instance().Clear();
                WarningManager.Instance().SetIsSARAFlag(false);

                GlobalValues.IsExcelOutput = false;
                if (_sendToExcel)
                {
                    GlobalValues.IsExcelOutput = true;
                }
                // Output has to follow the run, which produces what is printed, previewed or
                // exported.
                RunTheReport(connection, ddDrillDownController, ReportLines);
                OutputReport(previewer, ddDrillDownController, DesFleNme);
                GlobalValues.IsExcelOutput = false;
            }
            catch (NoRecordsFoundException noRecordsException)
            {
                // An empty result is logged and reported, and the exception is not passed on.
                Log.Exception(noRecordsException);
                MBMessageBox.mbMsgBox("No matching records found.");
            }
            catch (CustomErrorException ex)
            {
                Log.Exception(ex);
                // A visible previewer is closed so that it doesn't stay open without content.
                if (previewer != null)
                {
                    if (previewer.Visible == true)
                    {
                        previewer.Close();
                    }
                }

                string errorMessage = ex.Message;
                // Keep only the text after "was thrown." (11 characters). For example, "Exception
                // of type 'E' was thrown. Bad total" leaves " Bad total".
                int index = errorMessage.IndexOf("was thrown.");
                if (index >= 0)
                {
                    errorMessage = errorMessage.Substring(index + 11);
                }

                MBMessageBox.mbMsgBox(errorMessage);
            }
            catch (QueryParseError queryParseError)
            {
                Log.Exception(queryParseError);
                MBMessageBox.mbMsgBox(queryParseError.Message);
            }
            catch (Exception exception)
            {
                Log.Exception(exception);
                // Both flags false lets the exception propagate. Otherwise the active phase picks
                // the message.
                if (!isRuntimeErrorSet && !isReportingError)
                {
                    throw exception;
                }
                if (isReportingError)
                {
                    MBMessageBox.mbMsgBox("Error in processing report. Error details: " + exception.Message);
                }
                if (isRuntimeErrorSet)
                {
                    MBMessageBox.mbMsgBox("Report could not be printed due to the following error. " + exception.Message);
                }
            }
            #endregion
        }//Init_Report


        /// <summary>
        /// Sets the report settings and report selection values in the dialogue box prompt.
        /// </summary>
        public bool IntializeForCriteriaOnly(RENBEREN.SQL.Connection connection, string ReportData)
        {
            // Here the first field of ReportData is the folder, the second is the file name, and
            // the rest is passed on as the selection defaults string.
            ReportObjects.Initialize();
            try
            {
                #region "Get the Basic Variables for the report"
                StreamReader srReportText = null;
                string DesScpFld = MBString.Str_Nxt_Str(1, ref ReportData, "\t");
                //Read Format Design File
                GlobalValues.RptFnm = MBString.Str_Nxt_Str(1, ref ReportData, "\t");
                srReportText = new StreamReader(DesScpFld + GlobalValues.RptFnm, Encoding.Default);

                string RunReportFileName = srReportText.ReadLine();
                #region ReadReportVersion
                //G0321-'Adjust to read the version header
                if (RunReportFileName.ToLower().Contains("version"))
                {
                    // Same version rule as in Init_Report: one digit at index 9.
                    int version = int.Parse(RunReportFileName.Substring(9, 1));
                    ReportUtilities.SetReportVersion(version);
                    RunReportFileName = srReportText.ReadLine();
                }
                #endregion
                // The header is read in the same fixed order as in Init_Report. Most values only
                // advance the reader, and the read stops before the formats.
                string clcLay = srReportText.ReadLine();
                srReportText.ReadLine();
                string frmPge = srReportText.ReadLine();
                GlobalValues.RepFld = srReportText.ReadLine();
                string ScpLst = srReportText.ReadLine();
                string frmKey = srReportText.ReadLine();
                GlobalValues.RepGrp = srReportText.ReadLine();
                GlobalValues.RepSrt = srReportText.ReadLine();
                string frmGrp = srReportText.ReadLine();
                string frmSrt = srReportText.ReadLine();
                string exlFle = srReportText.ReadLine();

                // Only the selection and Excel lines feed the criteria. The defaults' return value
                // is not used here.
                ReportObjects.SetReportSelection(frmKey, exlFle);
                ReportObjects.SetReportSelectionDefaults(connection, ReportData);
                srReportText = null;
                #endregion
            }
            catch (System.Exception exception)
            {
                MBMessageBox.mbMsgBox("Error in processing report. Error details: " + exception.Message);
            }
            // Returns true even when the catch has shown an error, so the result does not signal
            // failure.
            return true;


        }

        /// <summary>
        /// Report 06010461 reads its accounting period criterion as a range: the first of the
        /// intNumRow selection rows whose field ends in "actper" gets the Between comparison.
        /// </summary>
        private void Set_Job_Profit_Rpt_Period(string strRptFnm, int intNumRow)
        {
            // The file name is compared case-insensitively through ToUpper.
            if (strRptFnm.ToUpper() == "06010461.RPF")
            {
                // Rows are 1-based and include intNumRow, so index 0 of the arrays is not
                // examined.
                for (int Fld_num = 1; Fld_num <= intNumRow; Fld_num++)
                {
                    // Compare the last six characters in lower case. Shorter values are compared
                    // whole, so "JobActPer" matches and "per" does not.
                    if (ReportObjects.DataField1[Fld_num].Substring(ReportObjects.DataField1[Fld_num].Length - Math.Min(ReportObjects.DataField1[Fld_num].Length, 6)).ToLower() == "actper")
                    {
                        ReportObjects.WhereType[Fld_num] = "Between";
                        break;
                    }
                }
            }
        }

    }
}
