/*
 * Sets up the report printing form when it loads and handles the events it uses afterwards. The
 * Load handler builds the toolbar, the shortcut menu, the printer list and the layout. It then
 * takes a sub caption from the caption, which picks the print mode: graph, custom, dashboard,
 * grid, form or a list of stored reports. It reads any record criteria passed in through the
 * shared PrtRecNum string, and only then calls LoadReportsList, because that method reads the
 * _subCaption and _menu codes set during load. The two slider handlers resize the report lists by
 * dragging. The criteria text box handlers run lookups, check In List entries and fill in record
 * descriptions, using the "-1" lookup values set at load.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ZalriRix.MasterBuilder.Forms.Common
{
	internal partial class ReportPrinting
		: ZalriRix.MasterBuilder.CodePort.Controls.VbxForm
	{
		//SYMBOL:f1f73c99-a71a-480b-8878-6ad5b74841d7
		#region rpt - Form Load Event

		private void ReportPrinting_Load(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Filled by Frm_Frm_Dft in the default caption branch below; a positive numeric value
			// there becomes the width of the report lists.
			string tmpReportName = string.Empty;


            ConfigureToolBar();

            // Adds one shortcut menu item per main-menu tab title. Every item gets the same
            // OnCreateReportShortcut handler.
            List<string> tabTitles = ZalriRix.MasterBuilder.Forms.Main.MBMainMenu.DefInstance.GetTabTitles();
            int index = 0;
            foreach (string item in tabTitles)
            {
                Mnu_CreateShortcut.DropDownItems.Add(item);
                // The running index matches the position of the item just added only if
                // DropDownItems was empty before the loop.
                Mnu_CreateShortcut.DropDownItems[index++].Click += new EventHandler(OnCreateReportShortcut);
            }


            ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Frm_Lod_Lite(this, false, true);
            // Makes the cancel button bold in the form's own font family and size.
            Cmd_Cancel.Font
                = new System.Drawing.Font(Font.FontFamily, Font.Size, System.Drawing.FontStyle.Bold);
            var ssTab1ClientRectangle = ClientRectangle;
            // Stretches the tab control down to just above the status bar, less an 8 pixel margin
            // scaled by the DPI factor. Example: client height 600, tab top 40, status bar 22,
            // dpiFactor 1.25 gives 600 - 40 - 22 - 10 = 528.
            this.SSTab1.Height = ssTab1ClientRectangle.Height - this.SSTab1.Top - StatusBar1.Height - (int)(8 * GlobalConstants.dpiFactor);
            this.pnlToolButtonProxies.Location = new System.Drawing.Point(this.SSTab1.Left + 100, this.SSTab1.Top + 100);

            // The flag is true only while Populate runs, so code that reads it can tell whether it
            // is being called during that initial fill.
            _isFormLoading = true;
            PrinterList.Populate(ZalriRix.PrintingUtilities.PrinterSetup.PrinterName);
            _isFormLoading = false;

            this.SSTab1.Visible = true;
            this.SSTab1.SelectedIndex = 0;

            // When fax is turned off globally, both the menu entry and the toolbar button are
            // disabled.
            if (GlobalConstants.gblnFaxEnabled == false)
            {
                mnuFaxDistList.Enabled = false;
                this.mbToolBar1.SetCommandButtonEnablement("btnFaxReport", false);
            }

            if (GlobalConstants.gblnExcelEnabled == false)
            {
                this.mnu_SendToExcel.Enabled = false;
                this.mbToolBar1.SetCommandButtonEnablement("btnSendToExcel", false);
            }

            // Scans the installed printers for two export printers, matched by exact name. When
            // the PDF one is present, its name is kept for later use.
            foreach (string y in System.Drawing.Printing.PrinterSettings.InstalledPrinters)
            {
                if (y == "Sage 100 Contractor PDF Export")
                {
                    _foundPdfPrinter = true;
                    _pdfPrinterName = y;
                }

                if (y == "Sage 100 Contractor RTF Export")
                {
                    _foundRtfPrinter = true;
                }
            }


            // "-1" marks a job or client lookup that has not been chosen yet. The criteria key
            // handler depends on this value.
            JobLookUp = "-1";
            ClientLookUp = "-1";

            // Fills the three menu code parts that LoadReportsList later joins into a file
            // pattern.
            GetMenuSelectionVariablesStrings(out _menu001, out _menu002, out _menu003);
            
            Text = CreateCaption();
            

            if (Text.ToUpper() == "DASHBOARD")
            {
                _subCaption = "Dashboard";
            }
            else
            {
                // Takes the caption text up to and including the first space, then trims it.
                // Example: "13-1-1 Graph" has its space at index 6, so Substring(0, 7) gives
                // "13-1-1 ", trimmed to "13-1-1". A caption with no space gives IndexOf -1 + 1 =
                // 0, an empty sub caption, and so falls to the default case.
                _subCaption = Text.Substring(0, Math.Min(Text.Length, Text.IndexOf(' ') + 1)).Trim();
            }
            
            // Page orientation is disabled here and turned back on only by the graph cases below.
            mbToolBar1.SetCommandButtonEnablement("btnPageOrientation", false);
            ZalriRix.ReportManager.GlobalValues.PrintJobType = ZalriRix.ReportManager.PrintJobType.PrintJobTypeReport;
            
            // Keeps the caption before any case below replaces it.
            formBasicCaption = Text;
            switch (_subCaption)
            {
                // Graph printing: keeps the code in _graphCaption, hides Picture2, shortens the
                // form and switches the job type to graph.
                case "13-1-1":
                case "13-2-1":
                    _graphCaption = _subCaption;
                    LDlgOpt = GlobalConstants.DlgOpt;
                    Picture2.Height = 0;
                    Text = "Graph Printing";
                    formBasicCaption = Text;
                    DisableControlsforGantt();
                    this.mbToolBar1.SetCommandButtonEnablement("btnPageOrientation", true);
                    Make_Form_Short();
                    OrtFlag = true;
                    ZalriRix.ReportManager.GlobalValues.PrintJobType = ZalriRix.ReportManager.PrintJobType.PrintJobTypeGraph;
                    break;
                // Custom report modes. Shortcut, fax, email and scheduling are all turned off.
                // Setting mblnShortForm stops LoadReportsList from shortening the form again.
                case "13-3":
                case "13-4":
                    mnuFormulaBuilder.Enabled = true;
                    this.mbToolBar1.SetCommandButtonVisibility("btnFormulaBuilder", false, true);

                    Mnu_CreateShortcut.Enabled = false;
                    this.mbToolBar1.SetCommandButtonVisibility("dropCreateShortcut", false, true);
                    mnuFaxDistList.Enabled = false;
                    mbToolBar1.SetCommandButtonEnablement("btnFaxReport", false);
                    mnuEmailDistList.Enabled = false;
                    mbToolBar1.SetCommandButtonEnablement("btnEmailReport", false);
                    mnuScheduleReport.Enabled = false;
                    mbToolBar1.SetCommandButtonEnablement("btnScheduleReport", false);
                    mblnShortForm = true;
                    // Only 13-4 changes the print job type, to custom report. 13-3 keeps the
                    // report type and sets RemoveOldPreview instead.
                    if (_subCaption == "13-4")
                    {
                        ZalriRix.ReportManager.GlobalValues.PrintJobType = ZalriRix.ReportManager.PrintJobType.PrintJobTypeCustomReport;
                    }
                    else
                    {
                        RemoveOldPreview = true;
                    }
                    break;

                case "6-12":
                    Picture2.Height = 0;
                    Make_Form_Short();
                    break;

                case "Dashboard":
                    _isDashboardPrint = true;
                    Picture2.Height = 0;
                    mbToolBar1.SetCommandButtonEnablement("btnSendToExcel", false);
                    mnu_SendToExcel.Enabled = false;
                    mbToolBar1.SetCommandButtonEnablement("btnSendToWord", false);
                    mnu_SendToWord.Enabled = false;
                    Make_Form_Short();
                    break;

                // Grid and form printing each use a fixed file name in FrmNme. They leave the file
                // pattern in LoadReportsList empty, so the report list is not rebuilt for them.
                case "Grid":
                    ZalriRix.ReportManager.GlobalValues.PrintJobType = ZalriRix.ReportManager.PrintJobType.PrintJobTypeGrid;
                    Picture2.Height = 0;
                    Make_Form_Short();
                    FrmNme = "00010000.rpf";
                    Label4.Text = "Quick Report";
                    Mnu_Default.Visible = false;
                    break;

                case "13-5":
                case "Form":
                    ZalriRix.ReportManager.GlobalValues.PrintJobType = ZalriRix.ReportManager.PrintJobType.PrintJobTypeForm;
                    Picture2.Height = 0;
                    Make_Form_Short();
                    FrmNme = "13050000.rpf";
                    break;

                // Regular report lists: a stored positive number is applied as the width of both
                // lists. The sliders and Picture2 are then placed just to the right of them, and
                // any failure is swallowed so loading goes on.
                default:
                    try
                    {
                        ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Frm_Dft(this, ref tmpReportName);
                        if (ZalriRix.StringUtilities.MBString.Str_Num_Val(tmpReportName) > 0)
                        {
                            try
                            {
                                int width = (int)ZalriRix.StringUtilities.MBString.Str_Num_Val(tmpReportName);
                                lstReportRun.Width = width;
                                lstReportSample.Width = width;
                                // Example: list Left 8 and width 250 put the slider at Left 258.
                                // Picture2 then starts at the slider's right edge.
                                this.pic_Slider.Left = lstReportRun.Left + lstReportRun.Width;
                                this.pic_Slider2.Left = lstReportSample.Left + lstReportSample.Width;
                                Picture2.Left = this.pic_Slider.Left + this.pic_Slider.Width;

                                SetPicture2Size();
                            }
                            catch { }
                        }

                        // The hidden-report panels follow the list width, whether or not a stored
                        // width was applied.
                        this.pnl_ThereAreHiddenReports.Width = lstReportRun.Width;
                        this.pnl_ShowHideReports.Width = lstReportRun.Right;
                        this.cmdShowHideReports.Width = lstReportRun.Width + 2;
                    }
                    catch (Exception ex)
                    {

                    }
                    break;
            }


            // Valunt counts the criteria pairs read below. Each pair is stored at
            // FldValue[Valunt], so the first pair goes to index 1.
            Valunt = 0;

            mbToolBar1.SetCommandButtonVisibility("btnFilter", false, true);
            mnu_FilterFile.Visible = false;


            if (GlobalConstants.PrtRecNum.Length > 0)
            {
                // The token read with the tab delimiter decides the format. "INLIST" means the
                // rest of PrtRecNum is one field name followed by a value list. Anything else is
                // treated as name,value pairs separated by commas.
                string tmpRaw = ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref GlobalConstants.PrtRecNum, "\t");
                if (tmpRaw == "INLIST")
                {
                    Valunt = Valunt + 1;
                    // Grows FldValue by one slot and keeps the old entries, so index Valunt can be
                    // written.
                    string[] leftover = new string[Valunt + 1];
                    Array.Copy(FldValue, leftover, Math.Min(FldValue.Length, leftover.Length));
                    FldValue = leftover;
                    FldName = FldName + ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref GlobalConstants.PrtRecNum, ",");
                    // After the field name has been read, whatever is left in PrtRecNum is stored
                    // as the In List value.
                    FldValue[Valunt] = GlobalConstants.PrtRecNum;
                }
                else
                {
                    GlobalConstants.PrtRecNum = tmpRaw;
                    string divider = string.Empty;
                    // The loop ends only when the Str_Nxt_Str calls have consumed PrtRecNum. Each
                    // pass reads a field name and then its value.
                    while (GlobalConstants.PrtRecNum.Length > 0)
                    {
                        Valunt = Valunt + 1;
                        string[] leftover2 = new string[Valunt + 1];
                        Array.Copy(FldValue, leftover2, Math.Min(FldValue.Length, leftover2.Length));
                        FldValue = leftover2;
                        string tmpFldName = ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref GlobalConstants.PrtRecNum, ",");
                        FldName = FldName + divider + tmpFldName;
                        FldValue[Valunt] = ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref GlobalConstants.PrtRecNum, ",");

                        // A field name containing "recnum" with a non-empty value marks that
                        // record criteria were passed in.
                        if (tmpFldName.ToLower().Contains("recnum") && FldValue[Valunt].Length > 0)
                        {
                            _recordCriteriaWasPassed = true;
                        }
                        // Names after the first are joined to FldName with a comma.
                        divider = ",";
                    }
                }
            }

            // Clears the shared string so the next form that opens does not get these criteria
            // again.
            GlobalConstants.PrtRecNum = "";

            // ReportFinderTitle is used once, to preselect a report, and is then cleared.
            LoadReportsList(this.ReportFinderTitle);
            this.ReportFinderTitle = string.Empty;

            ResizeCriteriaFields();


            using (NorveTor.SQL.Connection cn = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
            {
                // The settings key joins a fixed prefix with the current user and is passed to
                // Str_Pad_Wrd with length 150 before the MscDta lookup.
                string dtakey = ZalriRix.StringUtilities.MBString.Str_Pad_Wrd("UseBasicOutlook" + GlobalConstants.CurUsr, 150, false);
                string dtalin = ZalriRix.DataAccess.MiddleMan.GetField(cn, "MscDta", "DtaLin", dtakey, "dtanme");
                if (dtalin == "")
                {
                    dtalin = "False";
                }
                // Checked when the stored text is "true" in any case, or when it is not "false"
                // and parses as a nonzero number. A missing setting counts as "False". Example:
                // "1" checks the item and "0" leaves it unchecked.
                Mnu_UseBasicOutlookIntegration.Checked = dtalin.ToLower().Equals("true") || (!dtalin.ToLower().Equals("false") && Convert.ToBoolean(double.Parse(dtalin)));
            }

            // The notes toolbar image shows whether report notes text is present.
            if (ZalriRix.ReportManager.GlobalValues.RepNte.Length > 0)
            {
                this.mbToolBar1.SetNotesImage(true);
            }
            else
            {
                this.mbToolBar1.SetNotesImage(false);
            }


            // LastLeft keeps the second slider's starting position, which pic_Slider2_MouseMove
            // restores when AutoHiding is set.
            this.LastLeft = this.pic_Slider2.Left;
            this.pnlPrinterProps.Left = PrinterList.Right + (int)(24 * GlobalConstants.dpiFactor);

            ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Set_MinimumFormSize(this);

            // Wires handlers into each top-level menu item only after all of the enabling and
            // visibility changes above.
            foreach (ToolStripMenuItem item in MainMenu1.Items)
            {
                AddMenuItemHandlers(item);
            }

            WindowState = ZalriRix.MasterBuilder.UIManagement.FormManager.GetDefaultWindowState(this);
            Cursor = System.Windows.Forms.Cursors.Arrow;
            Cursor = System.Windows.Forms.Cursors.Default;

        }
        #endregion

        /// <summary>
        /// Fills the form design combo and the report lists for the current _subCaption and menu
        /// codes. modifiedReport, when not empty, is selected in place of the default report. The
        /// method may show a message and close the form when no reports are found.
        /// </summary>
        public void LoadReportsList(string modifiedReport)
        {
            string tmpReportName = string.Empty;
            string strNext = string.Empty;
            string tmpFld = string.Empty;
            bool blnComboBox = false;
            string[] reportFormArray = null;

            #region Form Design List
            // Each case sets tmpFld to the file pattern to list, and blnComboBox when the first
            // form design should be preselected. An empty tmpFld skips the list rebuild below.
            switch (_subCaption)
            {
                case "13-3":
                case "13-4":
                    tmpFld = ZalriRix.PathUtilities.PathHelper.UserCustomReportsFolderSQL(GlobalConstants.CurUsr) + "*.Rpf";
                    SchDir = ZalriRix.PathUtilities.PathHelper.UserCustomReportsFolderSQL(GlobalConstants.CurUsr);

                    break;
                case "6-12":
                    strNext = "*.Report";
                    reportFormArray = ZalriRix.PathUtilities.PathHelper.GetReportFormsAsArray(GlobalConstants.CurUsr, strNext);
                    // strNext is always non-empty here, so an empty result alone stops the method
                    // with a message and an empty combo.
                    if ((strNext.Length > 0) && reportFormArray.Length == 0)
                    {
                        ZalriRix.Messaging.MBMessageBox.mbMsgBox(strNext + " type format is set for this report but does not exist!");
                        cmbFormDesign.Items.Clear();
                        return;
                    }
                    ZalriRix.MasterBuilder.IO.FileIO.File_GetFormDesignList(ref cmbFormDesign, strNext);

                    tmpFld = "06120021.rpf";

                    break;
                case "Dashboard":
                    // Dashboard uses the landscape form design type and a fixed rpf file.
                    strNext = "*.Report_Land";
                    reportFormArray = ZalriRix.PathUtilities.PathHelper.GetReportFormsAsArray(GlobalConstants.CurUsr, strNext);
                    if ((strNext.Length > 0) && reportFormArray.Length == 0)
                    {
                        ZalriRix.Messaging.MBMessageBox.mbMsgBox(strNext + " type format is set for this report but does not exist!");
                        cmbFormDesign.Items.Clear();
                        return;
                    }
                    ZalriRix.MasterBuilder.IO.FileIO.File_GetFormDesignList(ref cmbFormDesign, strNext);

                    tmpFld = "70000101.rpf";
                    blnComboBox = true;

                    break;
                case "Grid":

                    // GrdOrt 0 selects the portrait design type; any other value selects
                    // landscape.
                    if (GlobalConstants.GrdOrt == 0)
                    {
                        strNext = "*.Report";
                    }
                    else
                    {
                        strNext = "*.Report_Land";
                    }
                    reportFormArray = ZalriRix.PathUtilities.PathHelper.GetReportFormsAsArray(GlobalConstants.CurUsr, strNext);
                    if ((strNext.Length > 0) && reportFormArray.Length == 0)
                    {
                        ZalriRix.Messaging.MBMessageBox.mbMsgBox(strNext + " type format is set for this report but does not exist!");
                        cmbFormDesign.Items.Clear();
                        return;
                    }
                    ZalriRix.MasterBuilder.IO.FileIO.File_GetFormDesignList(ref cmbFormDesign, strNext);
                    blnComboBox = true;

                    break;
                case "13-5":
                case "Form":
                    tmpFld = "";
                    ZalriRix.MasterBuilder.IO.FileIO.File_GetFormDesignList(ref cmbFormDesign, "");

                    // A form design file that was passed in is selected and then cleared, so it
                    // applies only to this load.
                    if (ZalriRix.ReportManager.GlobalValues.FormDesignFile.Length > 0)
                    {
                        cmbFormDesign.SetSelectionToFixedText(ZalriRix.ReportManager.GlobalValues.FormDesignFile);
                        cmbFormDesign.Enabled = true;
                        ZalriRix.ReportManager.GlobalValues.FormDesignFile = string.Empty;
                    }
                    else
                    {
                        blnComboBox = true;
                    }
                    break;
                case "13-1-1":
                case "13-2-1":
                    //No Form Design Selections for Graph Printing
                    break;
                default: // Any rpf LIST
                    // Joins the three menu code parts into a file pattern for the regular report
                    // files.
                    tmpFld = (_menu001 + _menu002 + _menu003 + "*.Rpf");
                    break;
            }
            #endregion


            if (blnComboBox)
            {
                cmbFormDesign.SelectedIndex = 0;
            }

            int hiddenCount = 0;
            showFormWhenAllReportsHidden = false;
            // The list is rebuilt only when the pattern is not empty and differs from LStRpt. So
            // graph, grid and form modes never get here.
            if (tmpFld != LStRpt && tmpFld.Length > 0)
            {
                #region List Builder

                lstReportRun.Items.Clear();
                lstReportSample.Items.Clear();

                // Menu code 13-03-00 or 13-04-00 reads custom reports in place of system reports.
                if (_menu001 == "13" && (_menu002 == "03" || _menu002 == "04") && _menu003 == "00")
                {
                    ZalriRix.MasterBuilder.IO.FileIO.GetCustomReports(ref List1, ref customNotes);
                    
                    //Files may be hidden so do not worry about this
                    this.pnl_ShowHideReports.Visible = false;
                }
                else
                {
                    fullSystemReportList = new Dictionary<string, string>();
                    
                    // Fills List1, the notes and the full system list, and reports how many system
                    // reports are hidden.
                    ZalriRix.MasterBuilder.IO.FileIO.File_GetReportList(
                        _menu001,
                        _menu002, 
                        _menu003, 
                        ref List1, 
                        ref customNotes, 
                        ref fullSystemReportList, 
                        out hiddenCount);

                    // The show/hide panel is offered only to supervisors.
                    this.pnl_ShowHideReports.Visible = ZalriRix.BusinessLogic.Security.IsUserSupervisor(GlobalConstants.CurUsr);
                }

                string tmpString = string.Empty;
                // Example: hiddenCount 3 gives " There are 3 hidden system reports.", while 1
                // gives the singular text. The text is also added to the no-reports message below.
                if (hiddenCount > 0)
                {
                    tmpString = " There is a hidden system report.";
                    if (hiddenCount > 1)
                    {
                        tmpString = " There are " + hiddenCount + " hidden system reports.";
                    }
                    this.lblHiddenSystemReport.Text = tmpString;
                }
                this.pnl_ThereAreHiddenReports.Visible = (hiddenCount > 0);

                // Fits the list height above whichever bottom panels are visible.
                // lstReportRun.Left is used as the margin. Example: frame bottom 500, list left 8
                // and top 30 with no panels give 500 - 8 - 30 = 462.
                if (!this.pnl_ShowHideReports.Visible)
                {
                    if (!this.pnl_ThereAreHiddenReports.Visible)
                    {
                        this.lstReportRun.Height = this.Frame1[0].Bottom - this.lstReportRun.Left - this.lstReportRun.Top;
                    }
                    else
                    {
                        this.pnl_ThereAreHiddenReports.Top = this.Frame1[0].Bottom - this.lstReportRun.Left - this.pnl_ThereAreHiddenReports.Height;
                        this.lstReportRun.Height = this.pnl_ThereAreHiddenReports.Top - this.lstReportRun.Left - this.lstReportRun.Top;
                    }
                }
                else
                {
                    this.pnl_ShowHideReports.Top = this.Frame1[0].Bottom - this.lstReportRun.Left - this.pnl_ShowHideReports.Height;
                    if (!this.pnl_ThereAreHiddenReports.Visible)
                    {
                        this.lstReportRun.Height = this.pnl_ShowHideReports.Top - this.lstReportRun.Left - this.lstReportRun.Top;
                    }
                    else
                    {
                        this.pnl_ThereAreHiddenReports.Top = this.pnl_ShowHideReports.Top - this.lstReportRun.Left - this.pnl_ThereAreHiddenReports.Height;
                        this.lstReportRun.Height = this.pnl_ThereAreHiddenReports.Top - this.lstReportRun.Left - this.lstReportRun.Top;
                    }
                }

                if (List1.Items.Count > 0)
                {
                    foreach (object item in List1.Items)
                    {
                        tmpReportName = item.ToString();

                        // Each List1 entry must contain '|'; only the text before it is shown in
                        // both lists.
                        tmpReportName = tmpReportName.Substring(0, tmpReportName.IndexOf('|'));

                        lstReportRun.Items.Add(tmpReportName);
                        lstReportSample.Items.Add(tmpReportName);
                    }

                    // if the form is loaded for Modified Report (ability to easily switch between original to friendlier version), 
                    // we want to find the corresponding report in the list of reports and default the selection to it.
                    // Otherwise the selection will be to the Report Menu Code default.
                    if (string.IsNullOrEmpty(modifiedReport))
                    {
                        Get_Dft_Rpt(_menu001 + _menu002 + _menu003);
                    }
                    else
                    {
                        SelectModifiedReport(modifiedReport);
                    }
                }
                else
                {
                    string message = "No report files were found for this reporting option.";
                    bool showMessageBox = true;
                    // For a supervisor, when only hidden reports exist, the message still shows
                    // but the form stays open so the reports can be unhidden.
                    if (hiddenCount > 0)
                    {
                        message += tmpString;

                        if (ZalriRix.BusinessLogic.Security.IsUserSupervisor(GlobalConstants.CurUsr))
                        {
                            showMessageBox = false;
                            showFormWhenAllReportsHidden = true;
                        }
                    }
                    ZalriRix.Messaging.MBMessageBox.mbMsgBox(message);

                    //This is if a supervisor decided not to remove the hidden report from the index
                    if (showMessageBox && ZalriRix.ReportManager.GlobalValues.PrintJobType != ZalriRix.ReportManager.PrintJobType.PrintJobTypeCustomReport)
                    {
                        Close();
                        return;
                    }
                }
                #endregion
            }


            ClearStatusBar();

            txtFromPage.Text = "";
            txtToPage.Text = "";
            GlobalConstants.NoPrnRvw = 0;

            // An empty list, or menu code 99-99-99, means there is nothing to pick from. This is
            // also the path for graph, grid and form modes, since their lists are never filled.
            if (lstReportRun.Items.Count == 0 || (_menu001 == "99" && _menu002 == "99" && _menu003 == "99"))
            {
                if (showFormWhenAllReportsHidden)
                {
                    cmbFormDesign.Items.Clear();
                    this.ClearCriteriaControls();
                    int i = 0;
                    // Hides the first five option and check controls; those indexes must exist.
                    for (i = 0; i < 5; i++)
                    {
                        Option1[i].Visible = false;
                    }
                    for (i = 0; i < 5; i++)
                    {
                        Check2[i].Visible = false;
                    }
                }
                else
                {
                    // The notes text for printing comes from RepNte only when no report list is
                    // shown.
                    ZalriRix.ReportManager.GlobalValues.NotePrintText = GlobalConstants.RepNte;
                    lstReportRun.Visible = false;
                    if (ZalriRix.ReportManager.GlobalValues.PrintJobType == ZalriRix.ReportManager.PrintJobType.PrintJobTypeCustomReport)
                    {
                        ManageControlsCustom(false);
                    }
                    else
                    {
                        // Shortens the form unless the load step already did so for the 13-3 and
                        // 13-4 modes.
                        if (!mblnShortForm)
                        {
                            this.Make_Form_Short();
                        }

                    }
                    // Runs the report click handler directly, since no list item can be clicked.
                    lst_Report_Click(lstReportRun, new System.EventArgs());
                }
            }
            else
            {
                ZalriRix.ReportManager.GlobalValues.NotePrintText = string.Empty;
                lstReportRun.Visible = true;

            }
            if (lstReportRun.Items.Count == 0)
            {
                mnu_SaveDefRep.Enabled = false;
            }

            // Redraws the orientation picture from the current _isPortrait value.
            SetOrientationPicture(_isPortrait);
        }

        /// <summary>
        /// Selects the list entry whose name, with its sharing tag removed, matches modifiedReport.
        /// A message is shown when no entry matches.
        /// </summary>
        private void SelectModifiedReport(string modifiedReport)
        {
            var reportFound = false;
            for (int i = 0; i < lstReportRun.Items.Count; i++)
            {
                string reportName = lstReportRun.Items[i].ToString();
                if (reportName.EndsWith("[Private]"))
                {
                    // Removes the 9 character tag plus the one character before it. "[Shared]" is
                    // 8 characters, so 9 are removed there.
                    reportName = reportName.Substring(0, reportName.Length - 10);
                }
                else if (reportName.EndsWith("[Company]"))
                {
                    reportName = reportName.Substring(0, reportName.Length - 10);
                }
                // 13-4 reports only have 'report'.rpf instead of separate report.rpf, report.001, report.002
                //  so removing the first 5 characters does not result in a filename
                else if (reportName.EndsWith("[Shared]"))
                {
                    reportName = reportName.Substring(0, reportName.Length - 9);
                }
                // With a 13-4 caption, the whole trimmed name is compared. Otherwise the first 5
                // characters are skipped before comparing.
                if (this.Text.StartsWith("13-4"))
                {
                    if (reportName == modifiedReport)
                    {
                        lstReportRun.SelectedIndex = i;
                        reportFound = true;
                        break;
                    }
                }
                else if (reportName.Substring(5) == modifiedReport)
                {
                    lstReportRun.SelectedIndex = i;
                    reportFound = true;
                    break;
                }

            }
            if (!reportFound)
            {
                ZalriRix.Messaging.MBMessageBox.mbMsgBox("The report you modified, " + modifiedReport +
                    ", was not found in the current list of reports. You might need to select 13-4 Report Printing from the main menu.");
            }
        }



        #region SliderControl

        /// <summary>
        /// Turns dragging on and captures the mouse, so moves keep reaching the slider until
        /// MouseUp releases it.
        /// </summary>
        private void pic_Slider_MouseDown(System.Object eventSender, System.Windows.Forms.MouseEventArgs eventArgs)
        {
            SliderEnabled = true;
            GlobalConstants.SetCapture(pic_Slider.Handle.ToInt32());
        }

        private void pic_Slider_MouseMove(System.Object eventSender, System.Windows.Forms.MouseEventArgs eventArgs)
        {
            float X = eventArgs.X;
            float Y = eventArgs.Y;

            // Resizing works only on the first tab and only while the button is held.
            if (SliderEnabled && this.SSTab1.SelectedIndex == 0)
            {
                try
                {
                    // The new position must stay above 6 and below the tab width minus 13.
                    // Example: Left 200 and X 15 move the slider to 215, and the run list width
                    // becomes 215 minus its Left.
                    if (pic_Slider.Left + X > 6 && pic_Slider.Left + X < this.SSTab1.Width - 13)
                    {
                        pic_Slider.Left = pic_Slider.Left + (int)X;
                        lstReportRun.Width = pic_Slider.Left - lstReportRun.Left;

                        Picture2.Left = pic_Slider.Left + pic_Slider.Width;

                        SetPicture2Size();
                    }
                    // The hidden-report panels and button follow the list width even when the move
                    // was out of range. Any layout error is ignored.
                    pnl_ThereAreHiddenReports.Width = lstReportRun.Width;
                    pnl_ShowHideReports.Width = pic_Slider.Left;
                    cmdShowHideReports.Width = lstReportRun.Width + 2;
                }
                catch
                {
                }
            }
        }

        private void pic_Slider_MouseUp(System.Object eventSender, System.Windows.Forms.MouseEventArgs eventArgs)
        {
            SliderEnabled = false;
            GlobalConstants.ReleaseCapture();
        }

        private void pic_Slider2_MouseDown(System.Object eventSender, System.Windows.Forms.MouseEventArgs eventArgs)
        {
            SliderEnabled2 = true;
            GlobalConstants.SetCapture(pic_Slider2.Handle.ToInt32());
        }

        private void pic_Slider2_MouseMove(System.Object eventSender, System.Windows.Forms.MouseEventArgs eventArgs)
        {
            float X = eventArgs.X;
            float Y = eventArgs.Y;
            int tmpWidthCalc = 0;

            // AutoHiding puts the slider back at LastLeft and turns the flag off. A normal drag
            // instead moves the slider by the mouse offset.
            if (SliderEnabled2 || AutoHiding)
            {
                try
                {
                    if (AutoHiding)
                    {
                        pic_Slider2.Left = this.LastLeft;
                        pic_Slider2.Cursor = System.Windows.Forms.Cursors.SizeWE;
                        AutoHiding = false;
                    }
                    else
                    {
                        pic_Slider2.Left = (int)(pic_Slider2.Left + X);

                        // Treats each item as 14 pixels high. When the items would overrun the
                        // list height, the minimum left edge is 36 scaled pixels; otherwise it is
                        // 20.
                        if ((lstReportSample.Items.Count * 14) > lstReportSample.Height)
                        {
                            tmpWidthCalc = (int)(36 * GlobalConstants.dpiFactor);
                        }
                        else
                        {
                            tmpWidthCalc = (int)(20 * GlobalConstants.dpiFactor);
                        }

                        // Reaching the minimum clamps the slider and ends the drag through the
                        // MouseUp handler. Returning here leaves the list width unchanged.
                        if (pic_Slider2.Left < tmpWidthCalc)
                        {
                            pic_Slider2.Left = tmpWidthCalc;
                            pic_Slider2_MouseUp(this.pic_Slider2, new System.Windows.Forms.MouseEventArgs(System.Windows.Forms.MouseButtons.None, 0, (int)X, (int)Y, 0));
                            return;
                        }

                        // Reaching the maximum clamps the slider at the tab width less 28 scaled
                        // pixels. The drag goes on, but the list is not resized this time.
                        if (pic_Slider2.Left > SSTab1.Width - (int)(28 * GlobalConstants.dpiFactor))
                        {
                            pic_Slider2.Left = SSTab1.Width - (int)(28 * GlobalConstants.dpiFactor);
                            return;
                        }
                    }
                    lstReportSample.Width = pic_Slider2.Left - lstReportSample.Left;
                    pic_Hold.Left = pic_Slider2.Left + pic_Slider2.Width;
                    // pic_Hold fills the space from the slider to the frame's right edge, less the
                    // vertical scroll bar and a 12 pixel scaled margin. The scroll bars are then
                    // recalculated.
                    pic_Hold.Width = Frame1[1].Width - pic_Slider2.Left - VScroll1.Width - (int)(12 * GlobalConstants.dpiFactor);
                    pic_Hold.Refresh();
                    Set_Horz_Scroll();
                    Set_Vert_Scroll();
                }
                catch
                {
                }
            }
        }

        private void pic_Slider2_MouseUp(System.Object eventSender, System.Windows.Forms.MouseEventArgs eventArgs)
        {
            SliderEnabled2 = false;
            GlobalConstants.ReleaseCapture();
            // Only the horizontal scroll bar is recalculated when the drag ends.
            Set_Horz_Scroll();
        }

        #endregion

        private void Text1_DoubleClick(System.Object eventSender, System.EventArgs eventArgs)
        {
            // Sends F5 to the focused control, so a double-click goes through the same key
            // handling as pressing F5.
            System.Windows.Forms.SendKeys.Send("{F5}");
        }

        private void Text1_Enter(System.Object eventSender, System.EventArgs eventArgs)
        {
            UpdatePrompt((ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox)eventSender);
        }

        private void OnCriteriaTextKeyDown(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
        {
            ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox made = (ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox)eventSender;

            // The modifier keys sit in the high 16 bits of KeyData, so dividing by 65536 gives
            // Shift as 1, Control as 2 and Alt as 4, added together.
            int keyCode = (int)eventArgs.KeyCode;
            int shift = (int)eventArgs.KeyData / 65536;

            int rslt = 0;
            ZalriRix.DataAccess.MiddleMan.FldPrp ItemPrp;

            ItemPrp = new ZalriRix.DataAccess.MiddleMan.FldPrp();

            // Codes 4 to 6, F4 to F6 and F9 run a lookup. They first check that any parent lookup
            // the field depends on has been set.
            if ((keyCode >= 4 && keyCode <= 6) || (keyCode >= 115 && keyCode <= 117) || keyCode == 120)
            {
                ZalriRix.DataAccess.MiddleMan.Dbs_Get_Prp_New(made.DataField, ref ItemPrp);
                if (ItemPrp.RelFld.Length > 0)
                {
                    // When the field has a related field, that field picks which parent lookup
                    // must be set. The parent value is then copied into the matching global. A
                    // false result from SetLookUpValues stops the key handling.
                    switch (ItemPrp.RelFld)
                    {
                        case "jobphs.phsnum":
                        case "biditm.itmnum":
                            if (!SetLookUpValues(JobLookUp))
                            {
                                return;
                            }

                            GlobalConstants.JobAct = JobLookUp;

                            break;

                        case "srvloc.locnum":
                            if (!SetLookUpValues(ClientLookUp))
                            {
                                return;
                            }
                            GlobalConstants.ClnLoc = ClientLookUp;

                            break;

                        case "srveqp.eqpnum":
                            if (!SetLookUpValues(ClientLookUp))
                            {
                                return;
                            }
                            GlobalConstants.ClnEqp = ClientLookUp;

                            break;

                        case "lgrsub.recnum":
                            // "-1" means no account was chosen. The key is refused with a beep.
                            if (AccountLookUp == "-1")
                            {
                                System.Media.SystemSounds.Beep.Play();
                                return;
                            }

                            GlobalConstants.CtlAct = AccountLookUp;
                            break;
                    }
                }
                else
                {
                    // With no related field, the field's own name is checked the same way. Only
                    // the account case copies a value into a global here.
                    switch (made.DataField)
                    {
                        case "jobphs.phsnum":
                        case "biditm.itmnum":
                            if (!SetLookUpValues(JobLookUp))
                            {
                                return;
                            }
                            break;

                        case "srvloc.locnum":
                            if (!SetLookUpValues(ClientLookUp))
                            {
                                return;
                            }
                            break;

                        case "srveqp.eqpnum":
                            if (!SetLookUpValues(ClientLookUp))
                            {
                                return;
                            }
                            break;

                        case "lgrsub.recnum":
                            if (AccountLookUp == "-1")
                            {
                                System.Media.SystemSounds.Beep.Play();
                                return;
                            }

                            GlobalConstants.CtlAct = AccountLookUp;
                            break;
                    }
                }
            }

            switch (keyCode)
            {
                case 5:
                case 115: // F4 Picklist
                case 116:
                    int rowIndex = System.Convert.ToInt32(made.Tag.ToString());

                    // Before the pick list opens, RptPck is set to -1 for In List rows, or to -2
                    // when the field has a pick list flag of 1. Otherwise it keeps its current
                    // value.
                    if (Combo5[rowIndex].Text == "In List")
                    {
                        GlobalConstants.RptPck = -1;
                    }
                    else
                    {
                        if (ItemPrp.PckLst == 1)
                        {
                            GlobalConstants.RptPck = -2;
                        }
                    }
                    break;
                case 118: // F7
                    // F7 is dropped here and never reaches Frm_Key_Dwn.
                    return;
                default:
                    // Intentionally do nothing
                    break;
            }

            // Passes the key to the shared key handler, with rslt as its out result. DoEvents then
            // lets pending messages run before returning.
            ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Key_Dwn(made, keyCode, shift, ref rslt);

            System.Windows.Forms.Application.DoEvents();
        }

        private void Text1_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
        {
            ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox made = (ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox)eventSender;
            // Each criteria box keeps its row index in Tag. That index is used to reach Combo5 and
            // SecondCriteria for the same row.
            int rowIndex = System.Convert.ToInt32(made.Tag.ToString());
            int KeyAscii = eventArgs.KeyChar;
            int Retval = 0;

            // Enter moves focus to the row's second box when it is visible, otherwise to the next
            // criteria control. Setting the key to 0 marks it handled.
            if (KeyAscii == 13)
            {
                KeyAscii = 0;
                if (SecondCriteria[rowIndex].Visible)
                {
                    ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Set_Fcs(SecondCriteria[rowIndex]);
                }
                else
                {
                    this.SetFocusToNextFromCriteria(made);
                }
            }
            else if (Combo5[rowIndex].Text != "In List")
            {
                // For rows that are not In List, Frm_Txt_Lng may change or clear the typed
                // character.
                ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Txt_Lng(ref Retval, ref KeyAscii, made);
            }
            //Clearing the Keypress upon return to prevent a 'ding'
            if (KeyAscii == 0)
            {
                eventArgs.Handled = true;
            }

            // Writes the possibly changed character back; a cleared key becomes '\0'.
            eventArgs.KeyChar = System.Convert.ToChar(KeyAscii);
        }

        private void OnCriteriaText1Leave(System.Object eventSender, System.EventArgs eventArgs)
        {
            ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox sender = (ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox)eventSender;
            int Index = System.Convert.ToInt32(sender.Tag.ToString());
            string answer = string.Empty;
            string tMPggg = string.Empty;
            string ZText = string.Empty;
            if (Combo5.Count == 0)
            {
                return;
            }


            // Checks and lookups run only when the box's form has the same caption as the active
            // form.
            if (System.Windows.Forms.Form.ActiveForm != null && sender.FindForm().Text == System.Windows.Forms.Form.ActiveForm.Text)
            {
                bool isInListType = (Combo5[Index].Text == "In List");
                // An In List entry is checked only when it holds a comma. If the check fails,
                // focus goes back to the first box and nothing else runs.
                bool validInList = isInListType && (FirstCriteria[Index].Text.IndexOf(",") >= 0);

                if (validInList && !ZalriRix.MasterBuilder.UIManagement.FormManager.IsValidInListCriteria(FirstCriteria[Index]))
                {
                    ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Set_Fcs(FirstCriteria[Index]);
                    return;
                }

                // Job, client, equipment and account rows pass their lookup by reference. The
                // result is copied to the matching global whether or not the value was accepted.
                if (Index == JobRow)
                {
                    if (this.IsValidJobClientOrEquipValuesForBetweenFirstEntry(sender, ref JobLookUp, Index))
                    {
                        this.AssignJobClientOrEquipValues(sender, ref JobLookUp, validInList);
                    }
                    GlobalConstants.JobAct = JobLookUp;
                }
                else if (Index == ClnRow)
                {
                    if (this.IsValidJobClientOrEquipValuesForBetweenFirstEntry(sender, ref ClientLookUp, Index))
                    {
                        this.AssignJobClientOrEquipValues(sender, ref ClientLookUp, validInList);
                    }
                    GlobalConstants.ClnLoc = ClientLookUp;
                }
                else if (Index == EqpRow)
                {
                    if (this.IsValidJobClientOrEquipValuesForBetweenFirstEntry(sender, ref ClientLookUp, Index))
                    {
                        this.AssignJobClientOrEquipValues(sender, ref ClientLookUp, validInList);
                    }
                    GlobalConstants.ClnEqp = ClientLookUp;
                }

                else if (Index == ActRow)
                {
                    if (this.IsValidJobClientOrEquipValuesForBetweenFirstEntry(sender, ref AccountLookUp, Index))
                    {
                        this.AssignJobClientOrEquipValues(sender, ref AccountLookUp, validInList);
                    }
                    GlobalConstants.CtlAct = AccountLookUp;
                }

            }

            // Rows that are not In List and are not a zero period may get the record description
            // added after the number.
            if (Combo5[Index].Text != "In List" && !this.IsPeriodZero(sender))
            {
                ZalriRix.DataAccess.MiddleMan.FldPrp ItemPrp;
                ItemPrp = ZalriRix.DataAccess.MiddleMan.Dbs_Get_Prp_New(sender.DataField);

                if (ItemPrp.RelFld != "lgrtrn.lgrrec")
                {
                    // A positive number in the box turns off the popup in Frm_Txt_Lfc.
                    bool disablePopup = ZalriRix.StringUtilities.MBString.Str_Num_Val(sender.Text) > 0;
                    // The description is added only when Frm_Txt_Lfc returns nonzero, the field
                    // ends in "recnum", the number is positive and there is no related field.
                    if (ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Txt_Lfc(sender, false, disablePopup) != 0 && sender.DataField.EndsWith("recnum") &&
                        ZalriRix.StringUtilities.MBString.Str_Num_Val(sender.Text) > 0 &&
                        ItemPrp.RelFld.Length == 0)
                    {
                        using (NorveTor.SQL.Connection cn = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                        {
                            // The first six characters of the field name are used as the table for
                            // the description lookup. Example: text "42" becomes "42 - " followed
                            // by that record's description.
                            tMPggg = sender.DataField.Substring(0, Math.Min(sender.DataField.Length, 6));
                            answer = ZalriRix.StringUtilities.MBString.Str_Num_Val(sender.Text).ToString().Trim();

                            sender.Text = answer + " - " + ZalriRix.MasterBuilder.Data.DBFunctions.Dbs_Red_Dsc(cn, tMPggg, answer);
                        }

                    }
                }
            }
        }
    }
}
