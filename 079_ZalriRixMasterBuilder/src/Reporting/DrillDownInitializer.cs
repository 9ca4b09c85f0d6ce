/*
 * Acts on a click on a drill-down value in one of three ways: it opens another report built from
 * an RPF file and a form design, opens a table form for a record, or shows the clicked grid data
 * in a modal grid dialog. Every branch passes its state through static globals in GlobalConstants
 * and ReportManager.GlobalValues rather than through parameters. InitDrillDownReport saves the
 * parent report's printing globals first and restores them through Reset_Printing_Globals on each
 * return path it takes. Read_RPF_File fills mReportForm and TblLst, which InitDrillDownReport then
 * uses to find the form design and build the report path, so the file must be read before either
 * value is used.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using NorveTor.SQL;
using ZalriRix.ReportManager;
using ZalriRix.PathUtilities;
using ZalriRix.DataAccess;
using ZalriRix.DrillDown;
using ZalriRix.Messaging;
using ZalriRix.BusinessLogic;
using ZalriRix.StringUtilities;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.AppInit;

namespace ZalriRix.MasterBuilder.Reporting
{

    /// <summary>
    /// All members are static, so the fields below persist between drill-downs and are overwritten
    /// by each new one.
    /// </summary>
    class DrillDownInitializer
    {
        /// <summary>
        /// Resolves a form design name to a full path for the current user; InitDrillDownReport
        /// treats an empty result as "form design not found".
        /// </summary>
        private static string GetFormDesignFullName(string formDesignName)
        {
            string ret = PathHelper.GetReportFormPath(GlobalConstants.CurUsr, formDesignName);
            return ret;
        }


        //
        // Reset the property values that specify 
        // the report menu option and checkbox options.
        //
        public static void Reset_Report_CheckBoxes_Option()
        {
            GlobalConstants.RptOpt = 0;
            GlobalConstants.RptCk1 = 0;
            GlobalConstants.RptCk2 = 0;
            GlobalConstants.RptCk3 = 0;
            GlobalConstants.RptCk4 = 0;
            GlobalConstants.RptCk5 = 0;
        }


        /// <summary>
        /// Looks up a per-user default form design with a key made of the RPF name followed by the
        /// current user, upper-cased (for example "031207" and "ann" give "031207ANN"), then takes
        /// field 6 of the CHR165-separated result. An empty lookup returns an empty string, which
        /// leaves the form name from the RPF file in place.
        /// </summary>
        private static string GetDefaultFormDesign(Connection connection, string drillReportFileName)
        {
            const Char CHR165 = (Char)(165);

            string formFileName = string.Empty;

            formFileName = "";
            string compoundKey = drillReportFileName + GlobalConstants.CurUsr;
            string resultLine = MiddleMan.GetField(connection, "rptdft", "dftdta", compoundKey.ToUpper(), "rptnme");
            if(resultLine.Length > 0)
            {
                formFileName = MBString.Str_Nxt_Str(6, ref resultLine, CHR165.ToString());
            }

            return formFileName;
        }


        /// <summary>
        /// Writes back the eight values captured at the start of InitDrillDownReport, so the report
        /// that was drilled from keeps its own header, fields, calc name, grouping, sorting and
        /// group settings after the drill-down report runs or is refused.
        /// </summary>
        private static void Reset_Printing_Globals(string parentReportHeader, string parentReportFields, 
            string parentRptClcNme, string parentRepGrp, string parentRepSrt, string parentRepClc,
            int parentGrpFrm, int parentGrpPge)
        {
            GlobalConstants.RptHdr         = parentReportHeader;
            GlobalConstants.RepFld         = parentReportFields;
            GlobalConstants.RptClcNme      = parentRptClcNme;
            GlobalConstants.RepGrp         = parentRepGrp;
            GlobalConstants.RepSrt         = parentRepSrt;
            GlobalConstants.RepClc         = parentRepClc;
            GlobalConstants.GrpFrm         = parentGrpFrm;
            GlobalConstants.GrpPge         = parentGrpPge;
        }


        /// <summary>
        /// Resets the drill-down page range, then picks a branch. A named RPF opens a report;
        /// otherwise a non-zero numeric value opens either a table form or the grid dialog. A zero
        /// value does nothing apart from clearing the drill-down flag.
        /// </summary>
        public static void ReportDrillDwn(DrillDownProperty ddProperties)
        {
            ReportUtilities.SetDrillDownPageRange(0, 0);
            if (ddProperties.ddReportRPF.Length > 0)
            {
                DDManager.mIsDrillDownInEffect = true;
                InitDrillDownReport(ddProperties);
            }
            else if (MBString.Str_Num_Val(ddProperties.ddValue) != 0.0M)
            {
                GlobalConstants.DlgDrl = ddProperties.ddValue;
                // A field name ending in RECNUM or PAYDTE opens the table named by its first six
                // characters. For example, "JOBPHSRECNUM" opens "JOBPHS" after SetCompoundValueKey
                // has stored the selection criteria in JobAct.
                if (ddProperties.ddFieldName.ToUpper().EndsWith("RECNUM") || ddProperties.ddFieldName.ToUpper().EndsWith("PAYDTE"))
                {
                    SetCompoundValueKey(ddProperties);
                    FormManager.Frm_Shw_Tbl(ddProperties.ddFieldName.Substring(0, Math.Min(ddProperties.ddFieldName.Length, 6)));
                }
                else if (ddProperties.ddFieldName[6].ToString() == ".")
                {
                    MiddleMan.FldPrp fieldProperties = MiddleMan.Dbs_Get_Prp_New(ddProperties.ddFieldName);
                    if (fieldProperties.RelFld.Length > 0)
                    {
                        FormManager.Frm_Shw_Tbl(fieldProperties.RelFld.Substring(0, Math.Min(fieldProperties.RelFld.Length, 6)));
                    }
                }
                else
                {
                    // When the grid has no RECNUM column, a leading "|" is added to the format;
                    // otherwise the format is passed through unchanged.
                    if(ddProperties.ddCalcFieldData.cGridContainsRecnum == true)
                    {
                        GlobalConstants.DlgFmt = ddProperties.ddGridFormat;
                    }
                    else
                    {
                        GlobalConstants.DlgFmt = "|" + ddProperties.ddGridFormat;
                    }

                    GlobalConstants.DlgTag = 
                        DDManager.CleanUpGridTag(ddProperties.ddGridTag);

                    // Doubled carriage returns are collapsed into single ones before the data is
                    // handed to the dialog.
                    GlobalConstants.DlgDta = ddProperties.ddGridString.Replace("\r\r", "\r");
                    // With column math on, the data only gets a trailing CHR165. Otherwise
                    // GetIfGridTotalsByRow may rewrite both the data and, through ref, the format.
                    if(ddProperties.ddCalcFieldData.cfDoColumnMath == true)
                    {
                        GlobalConstants.DlgDta += CHR165;
                    }
                    else
                    {
                        GlobalConstants.DlgDta = DDManager.GetIfGridTotalsByRow(GlobalConstants.DlgDta, 
                            ref GlobalConstants.DlgFmt, ddProperties.ddCalcFieldData.cfTitle);
                    }

                    // The dialog globals are set before the GridForm is created and shown, and
                    // IsCalledFromDrillDown is set before ShowDialog.
                    GlobalConstants.DlgTtl = ddProperties.ddCalcFieldData.cfTitle;
                    GlobalConstants.DlgEdt = 0;
                    GlobalConstants.DlgSav = 0;
                    GlobalConstants.DlgTxt = "";
                    GlobalConstants.QGrdDrill = 1;
                    using (GridForm gridForm = new GridForm())
                    {
                        gridForm.IsCalledFromDrillDown = true;
                        // Restores the normal cursor so a wait cursor does not stay up while the
                        // modal grid is open.
                        Cursor.Current = Cursors.Default;
                        gridForm.ShowDialog();
                    }
                }
            }
            // Cleared on every normal return from this method, including after the report branch
            // set it to true.
            DDManager.mIsDrillDownInEffect = false;
        }


        /// <summary>
        /// Loads and previews the drill-down report. It checks that the RPF file exists and that
        /// the user has group rights to it, reads the RPF, picks and reads the form design, sets up
        /// the report globals and calls Init_Report. Each failure shows a message and restores the
        /// parent globals before returning.
        /// </summary>
        public static void InitDrillDownReport(DrillDownProperty DrillDownProperties)
        {
            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                string calcData = string.Empty;
                int groupOfModule = 0;
                int groupOfFeature = 0;
                int groupOfLabel = 0;

                ZalriRix.DrillDown.Controller drDwnController =
                    new ZalriRix.DrillDown.Controller(DatabaseConnection.singleton.Database);

                // The controller is initialised with true only for the Premium product edition.
                drDwnController.Init(ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition() == ProductEdition.Premium);

                ReportInitializer reportInitializer = new ReportInitializer();
                ZalriRix.ReportManager.ReportUtilities.ResetReportFile();
                
                // Snapshot of the parent report's printing globals; every exit below passes these
                // to Reset_Printing_Globals.
                string parentReportHeader = GlobalConstants.RptHdr;
                string parentReportFields = GlobalConstants.RepFld;
                string parentRptClcNme    = GlobalConstants.RptClcNme;
                string parentRepGrp       = GlobalConstants.RepGrp;
                string parentRepSrt       = GlobalConstants.RepSrt;
                string parentRepClc       = GlobalConstants.RepClc;
                int parentGrpFrm          = GlobalConstants.GrpFrm;
                int parentGrpPge          = GlobalConstants.GrpPge;

                // The calc name is cleared in both global sets, so the drill-down report does not
                // inherit the parent's calc name.
                GlobalConstants.RptClcNme        = "";
                ZalriRix.ReportManager.GlobalValues.RptClcNme = "";

                string reportFileFullString = PathHelper.GetReportPath(GlobalConstants.CurUsr, DrillDownProperties.ddReportRPF);

                if (File.Exists(reportFileFullString))
                {
                    // The first six characters of the RPF name are read as three two-digit
                    // numbers: module, feature and label. For example, "031207" gives 3, 12 and 7.
                    // A non-zero Dbs_Vfy_Grp result means access is allowed.
                    groupOfModule = (int)(MBString.Str_Num_Val(DrillDownProperties.ddReportRPF.Substring(0, Math.Min(DrillDownProperties.ddReportRPF.Length, 2))));
                    groupOfFeature = (int)(MBString.Str_Num_Val(DrillDownProperties.ddReportRPF.Substring(2, 2)));
                    groupOfLabel = (int)(MBString.Str_Num_Val(DrillDownProperties.ddReportRPF.Substring(4, 2)));

                    if (DBFunctions.Dbs_Vfy_Grp(connection, groupOfModule, groupOfFeature, groupOfLabel, true) != 0)
                    {
                        // Besides filling ReportLines, this sets mReportForm and TblLst, which are
                        // used further down.
                        Read_RPF_File(DrillDownProperties.ddReportRPF, ref reportInitializer.ReportLines);
                    }
                    else
                    {
                        //
                        // Clicked drill down report does not have security
                        // privileges; therefore, just exit.
                        //
                        Reset_Printing_Globals(parentReportHeader, parentReportFields,
                        parentRptClcNme, parentRepGrp, parentRepSrt, parentRepClc,
                        parentGrpFrm, parentGrpPge);

                        const string NO_RIGHTS_REPORT_MSG = "Unable to drill down to report. " +
                            "{0} report is designated for this drill down report, but you do not have security access rights for this report.";

                        string msg = string.Format(NO_RIGHTS_REPORT_MSG, DrillDownProperties.ddReportRPF);
                        MBMessageBox.mbMsgBox(msg);
                        return;
                    }
                }
                else
                {
                    //
                    // File not found.
                    //
                    Reset_Printing_Globals(parentReportHeader, parentReportFields,
                        parentRptClcNme, parentRepGrp, parentRepSrt, parentRepClc,
                        parentGrpFrm, parentGrpPge);
                    MBMessageBox.mbMsgBox("Unable to drill down to report. " +
                        DrillDownProperties.ddReportRPF + " report is designated for this drill down report, but no matching file found.");
                    return;
                }            

                ZalriRix.ReportManager.GlobalValues.IsPrinterOutput = false;
                ZalriRix.ReportManager.GlobalValues.VarLst = "";
                DDManager.SetDrillReportFileName(DrillDownProperties.ddReportRPF);

                // A non-empty default form design from the database replaces the form name read
                // from the RPF, and either name is then resolved to a full path.
                string drillReportFormName = GetDefaultFormDesign(connection, DrillDownProperties.ddReportRPF);
                if (drillReportFormName.Length > 0)
                {
                    mReportForm = drillReportFormName;
                }
                mReportForm = GetFormDesignFullName(mReportForm);

                drDwnController.ReportFormDesign = mReportForm;

                if (mReportForm.Length == 0)
                {
                    //
                    // Form design file not found.
                    //
                    Reset_Printing_Globals(parentReportHeader, parentReportFields,
                        parentRptClcNme, parentRepGrp, parentRepSrt, parentRepClc,
                        parentGrpFrm, parentGrpPge);
                    MBMessageBox.mbMsgBox("Unable to drill down to report. " +
                        drillReportFormName + " report form is designated for this drill down report, but no matching file found."); 
                    return;
                }

                // Takes the text after the last backslash; with no backslash, LastIndexOf gives
                // -1, so the whole string is kept.
                string reportFormFileName = mReportForm.Substring(mReportForm.LastIndexOf(@"\") + 1);
                using (StreamReader stream = new StreamReader(mReportForm, Encoding.Default))
                {
                    string reportFormLine = stream.ReadLine();

                    int formFileVersion = 0;
                    // A version header carries its digit at index 9, so "[Version 2]" gives 2.
                    // Only one digit is read.
                    if (reportFormLine.ToLower().Contains("version"))
                    {
                        formFileVersion = int.Parse(reportFormLine.Substring(9, 1));
                    }

                    // Below version 2, the already-read first line is the calc expression, and the
                    // page size is the first two space-separated values of the next line. From
                    // version 2 on, the calc line comes after the header and width and height each
                    // have their own line divided by 96, so 816 becomes 8.5.
                    if (formFileVersion < 2)
                    {
                        calcData = ReportUtilities.FormatCalcExpression(reportFormLine);
                        string line = stream.ReadLine();
                        line = ReportUtilities.RemoveExtraSpacesFromLineData(line);
                        ZalriRix.ReportManager.GlobalValues.PgeWdt = float.Parse(MBString.Str_Nxt_Str(1, ref line, " "));
                        ZalriRix.ReportManager.GlobalValues.PgeHgt = float.Parse(MBString.Str_Nxt_Str(1, ref line, " "));
                    }
                    else
                    {
                        calcData = ReportUtilities.FormatCalcExpression(stream.ReadLine());
                        ZalriRix.ReportManager.GlobalValues.PgeWdt = (float.Parse(stream.ReadLine())/96.0f);
                        ZalriRix.ReportManager.GlobalValues.PgeHgt = (float.Parse(stream.ReadLine())/96.0f);
                    }

                    // The form's calc data is appended to ReportManager.GlobalValues.RepClc. This
                    // is a different field from the GlobalConstants.RepClc that
                    // Reset_Printing_Globals restores.
                    string tmpRepClc = ZalriRix.ReportManager.GlobalValues.RepClc + calcData;

                    ZalriRix.ReportManager.GlobalValues.RepClc = tmpRepClc;

                    ZalriRix.ReportManager.GlobalValues.RplOpt = 4;
                    // The drill-down selection criteria become the report's where clause, and a
                    // header version of them goes to RepSel.
                    ZalriRix.ReportManager.GlobalValues.RepWhr = DrillDownProperties.ddSelectionCriteria;
                    ZalriRix.ReportManager.GlobalValues.RepSel =
                        DDManager.GetReportHeaderCriteria(DrillDownProperties.ddSelectionCriteria);
                    ReportUtilities.Rpt_Sze_Txt(60, ref ZalriRix.ReportManager.GlobalValues.RepSel, ",");

                    ZalriRix.ReportManager.GlobalValues.strUserID = GlobalConstants.CurUsr;
                    
                    // Init_Report receives one tab-separated string: the report directory with a
                    // trailing backslash, the RPF name, the form file name, and the table list
                    // read from the RPF.
                    string reportPath = ((Path.GetDirectoryName(PathHelper.GetReportPath(GlobalConstants.CurUsr, DrillDownProperties.ddReportRPF)) + @"\" +
                        "\t" + DrillDownProperties.ddReportRPF + "\t" + reportFormFileName + "\t" + TblLst));

                    Cursor.Current = Cursors.WaitCursor;
                    ReportPreviewer reportPreviewer = new ReportPreviewer();
                    reportInitializer.Init_Report(connection, reportPath, drDwnController, reportPreviewer, true, false);
                    // Parent globals are restored once Init_Report returns, before the cursor is
                    // reset.
                    Reset_Printing_Globals(parentReportHeader, parentReportFields,
                        parentRptClcNme, parentRepGrp, parentRepSrt, parentRepClc,
                        parentGrpFrm, parentGrpPge);
                    Cursor.Current = Cursors.Default;
                }
            }
        }


        /// <summary>
        /// Reads the RPF file by fixed line positions. The first line is the title, unless it is a
        /// "[Version" header, in which case the version is recorded and the title is on the next
        /// line. After that come a skipped line, the form name, a skipped line, fields, table list,
        /// selection fields, grouping and sorting, then three skipped lines. Read_Rpf reads the
        /// rest, so every ReadLine here must stay in order.
        /// </summary>
        private static void Read_RPF_File(string reportRPF, ref string[] reportLines)
        {
            int fileVersion = 0;

            StreamReader stream = new StreamReader(PathHelper.GetReportPath(GlobalConstants.CurUsr, reportRPF), Encoding.Default);

            ZalriRix.ReportManager.GlobalValues.RepTtl = stream.ReadLine();
            if (ZalriRix.ReportManager.GlobalValues.RepTtl.IndexOf("[Version") >= 0)
            {
                // Same index-9 single-digit version parse as for form files; the version is also
                // passed to Read_Rpf below.
                fileVersion = int.Parse(ZalriRix.ReportManager.GlobalValues.RepTtl.Substring(9, 1));
                ReportUtilities.SetReportVersion(fileVersion);

                ZalriRix.ReportManager.GlobalValues.RepTtl = stream.ReadLine();
            }

            stream.ReadLine();
            mReportForm = stream.ReadLine();
            stream.ReadLine();
            ZalriRix.ReportManager.GlobalValues.RepFld = stream.ReadLine();
            TblLst = stream.ReadLine();
            rpfSelectionFields = stream.ReadLine();
            ZalriRix.ReportManager.GlobalValues.RepGrp = stream.ReadLine();
            ZalriRix.ReportManager.GlobalValues.RepSrt = stream.ReadLine();
            stream.ReadLine();
            stream.ReadLine();
            stream.ReadLine();


            ZalriRix.ReportManager.ReportFileReader reportReader = new ReportFileReader();

            reportReader.Read_Rpf(ref stream, ref reportLines, fileVersion);
        }


        /// <summary>
        /// Holds the form name from the RPF, which may be replaced by the database default and then
        /// by its full path; an empty value stops the drill-down.
        /// </summary>
        private static string mReportForm = string.Empty;

        /// <summary>
        /// Copies the selection criteria into the global that matches the upper-cased first six
        /// characters of the field name; any other prefix leaves every global unchanged.
        /// </summary>
        private static void SetCompoundValueKey(DrillDownProperty ddProperties)
        {
            string formatFieldName = string.Empty;
            formatFieldName = ddProperties.ddFieldName.Substring(0, Math.Min(6, ddProperties.ddFieldName.Length)).ToUpper();

            switch(formatFieldName)
            {
                case "LGRSUB":
                    {
                        GlobalConstants.CtlAct = ddProperties.ddSelectionCriteria;
                        break;
                    }
                case "SRVLOC":
                    {
                        GlobalConstants.ClnLoc = ddProperties.ddSelectionCriteria;
                        break;
                    }
                case "JOBPHS":
                    {
                        GlobalConstants.JobAct = ddProperties.ddSelectionCriteria;
                        break;
                    }
                default:
                        break;
            }
        }


        /// <summary>
        /// Both are filled from fixed lines of the RPF by Read_RPF_File; TblLst becomes the last
        /// part of the report path string.
        /// </summary>
        public static string TblLst = string.Empty;
        public static string rpfSelectionFields = string.Empty;
        
        /// <summary>
        /// Class-level separator character used when building the grid dialog data;
        /// GetDefaultFormDesign declares its own local constant with the same value.
        /// </summary>
        const char CHR165 = (char)(165);
    }
}
