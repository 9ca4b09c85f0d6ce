/*
 * Restores a report's saved print settings into this printing form, tracks the form's per-report
 * state, and routes toolbar clicks to the menu handlers. Red_Usr_Dft looks up a default string
 * keyed by report file and user. If one is found, SetToUserValues splits it, in a fixed order,
 * into the printer, orientation, duplex, tray, quality, paper size, copies, page range, form
 * design, check boxes, options and selection-criteria controls; otherwise SetToSystemValues falls
 * back to the Windows default printer. Every parsing helper takes the same string by ref and
 * removes what it reads, so the call order is the field layout. Clear_State resets the shared
 * fields between reports, and Get_Dft_Rpt picks which report in the list starts selected.
 */
using System;
using Microsoft.VisualBasic;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.ComponentModel;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.AppInit;
using System.Linq;
using ZalriRix.S100Common.Licensing;
using ZalriRix.PrintingUtilities.Printing;
using System.Drawing.Drawing2D;
using ZalriRix.MasterBuilder.ChangeLogging;
using ZalriRix.Messaging;
using Sage.ExtensionMethods;

namespace ZalriRix.MasterBuilder.Forms.Common
{
	internal partial class ReportPrinting : VbxForm
	{

        #region PROPERTIES

        //need to keep track of when to show form again. Only way to do that is to keep track of when
        //all Crys viewer/Grid are hidden
        private bool showFormWhenAllReportsHidden = false;
        public string ReportFinderTitle { get; set; }

		#region DefInstance
		private static ReportPrinting m_vb6FormDefInstance;
		private static bool m_InitializingDefInstance;
		#endregion
		/// <summary>
		/// With RepNte, decides whether lblMemoNote is shown when the form design changes.
		/// </summary>
		private bool _hasMemoNote = false;
        #endregion
        #region GLOBAL VARIABLES

        System.Drawing.Graphics gfx;

        /// <summary>
        /// Clear_State empties this array element by element instead of replacing it, so its length
        /// is kept across resets.
        /// </summary>
        string[] RptLns;
        /// <summary>
        /// SetSelectionCriteria reads stored criteria only while this is above zero, and
        /// Clear_State sets it back to 0.
        /// </summary>
        int NumSel;
        int ClnRow;
        int JobRow;
        int EqpRow;
        int ActRow;
        /// <summary>
        /// When no user default exists, SetToSystemValues derives portrait mode as the inverse of
        /// this flag.
        /// </summary>
        bool ForceLandscape;

        int LDlgOpt;
        bool SliderEnabled;
        bool SliderEnabled2;
        bool AutoHiding;
        int LastLeft;
        bool OrtFlag;
        bool HitModify;
        bool mblnPublishReport;
        /// <summary>
        /// Public handle that Clear_State resets to 0 along with the other report state.
        /// </summary>
        public int mlngRptParentHandle = 0;

        bool mblnShortForm = false;

        public bool mblnSendToExcel = false;
        //Added to launch report via DESIGN module with crystal reports viewer
        public bool mblnDontShowPDFDocument = false;
        //Added to print report with proper duplex setting - MFG1032 
        private PrinterSettings _printer = null;
        bool _saveDefaults = false;
        
        // MFG1020
        public bool _isPortrait;
        // Stops slider when chkEstimateOnly is selected
        private bool _isSilentPDF;
        // Launch destination specified in Distribute Document Settings    
        private bool _isEmailOrFax = false;
        // MFG1867
        private bool _isSendToWord = false;
        private bool _isCreatePDF = false;
        private bool _isSendToOutlook = false;
        //ADDED FOR FHA-282-Distribute Document on the print form
        private bool _isDistributingDocument = false;
        private bool _foundPdfPrinter = false;
        private bool _foundRtfPrinter = false;
        /// <summary>
        /// Filled by ref from GetDefaultPrinterName when the default printer name is first looked
        /// up.
        /// </summary>
        private PrinterSettings _printerSettings;
        //added for active report selections
        private PreviousReport _previousReport;
        private bool _formHasShown = false;
        private int _lastJobRowCnt = 0;
        private int[] _lastJobRows = null;
        private bool _isFormLoading = false; 
        private bool _isDashboardPrint = false;
        private bool _recordCriteriaWasPassed = false;

        private bool IsDocumentAvailableForDistribution = false;

        #endregion
        #region METHODS

        #region FROM MBRUNRPT.BAS

        bool isInitializingComponent = false;

        /// <summary>
        /// Returns the form to a neutral state before another report is loaded: selection count,
        /// row indexes, lookup strings, captions, slider and menu fields, and the Word/PDF/Outlook
        /// flags. RptLns and FldValue are cleared in place only when they exist, so a reset before
        /// first use does not throw.
        /// </summary>
        private void Clear_State()
        {
            if (RptLns != null) { Array.Clear(RptLns, 0, RptLns.Length); }
            NumSel = 0; LstExt = ""; LStRpt = ""; SchDir = ""; TblTre = ""; TblLst = "";
            FrmNme = ""; JobRow = 0; ClnRow = 0; EqpRow = 0; ActRow = 0;
            ClientLookUp = string.Empty;
            JobLookUp = string.Empty;
            AccountLookUp = string.Empty;
            FldName = "";
            if (FldValue != null) { Array.Clear(FldValue, 0, FldValue.Length); }
            ForceLandscape = false;
            _subCaption = ""; _graphCaption = "";
            LDlgOpt = 0;
            SliderEnabled = false;
            SliderEnabled2 = false;
            AutoHiding = false;
            LastLeft = 0;
            _menu001 = ""; _menu002 = ""; _menu003 = "";
            OrtFlag = false;
            HitModify = false;
            mblnPublishReport = false;
            mstrKillFile = ""; mlngRptParentHandle = 0;
            mblnShortForm = false;
            //Clear the STL selection order dictionary
            mSelectionTextTabOrder.Clear();
            //clear the extra proprieties
            _isSendToWord = false;
            _isCreatePDF = false;
            _isSendToOutlook = false;
            
        }

        #endregion
        #region FROM MBCONRPT.BAS

        #region Apply Custom Control

        /// <summary>
        /// Turns the File, Edit and Default menus, the form-design combo and the toolbar's plain
        /// buttons on or off together. If lstReportRun is empty, the criteria controls are cleared
        /// whichever way the flag points. Enabling then also runs Set_Buttons and clears the
        /// remembered previous-report selection.
        /// </summary>
        private void ManageControlsCustom(bool enabled)
        {

            Mnu_File.Enabled = enabled;
            Mnu_Edit.Enabled = enabled;
            Mnu_Default.Enabled = enabled;       
            cmbFormDesign.Enabled = enabled;

            //Buttons:
            foreach(var item in this.mbToolBar1.toolStrip_CommandButtons.Items)
            {
                // Only ToolStripButton items are switched; separators and drop-down items on the
                // same strip keep their current state.
                if(item is ToolStripButton)
                {
                    (item as ToolStripButton).Enabled = enabled;
                }
            }
            
            if (lstReportRun.Items.Count == 0)//There are no shortcuts present as all reports are disabled for user security clear the controls
            {
                this.ClearCriteriaControls();
            }

            // Set_Buttons runs after the blanket loop, so any enablement it sets takes precedence
            // over the loop's value.
            if (enabled == true)
            {
                //Enable All necessary Buttons:
                Set_Buttons();

                //set all the labels
                _previousReport.Clear();
            }

        }

        /// <summary>
        /// Disables the same menus and combo as ManageControlsCustom(false), but only six named
        /// toolbar buttons; Print and the distribution buttons are left as they are, and nothing in
        /// this method re-enables anything.
        /// </summary>
        private void DisableControlsforGantt()
        {
            this.Mnu_File.Enabled = false;
            this.Mnu_Edit.Enabled = false;
            this.Mnu_Default.Enabled = false;
            this.cmbFormDesign.Enabled = false;    
     
            this.mbToolBar1.SetCommandButtonEnablement(CommandButtons.btnNew.ToString(), false); 
            this.mbToolBar1.SetCommandButtonEnablement(CommandButtons.btnNotes.ToString(), false);
            this.mbToolBar1.SetCommandButtonEnablement(CommandButtons.btnSendToWord.ToString(), false);
            this.mbToolBar1.SetCommandButtonEnablement(CommandButtons.btnSendToExcel.ToString(), false);
            this.mbToolBar1.SetCommandButtonEnablement(CommandButtons.btnPrintPreview.ToString(), false);
            this.mbToolBar1.SetCommandButtonEnablement(CommandButtons.btnPageOrientation.ToString(), false);
        }

        #endregion Apply Custom Control

        #region Report Data and Criteria Logic

        /// <summary>
        /// Chooses the starting report in lstReportRun. The target name comes either from RptMenu
        /// plus up to two leading characters of ReportSelected and ".rpf" (RptMenu "ABC" with
        /// "07Sales" gives "ABC07.rpf"), or from the MscTbl row keyed by RptMenu plus the current
        /// user. The name is then matched against List1. The matching List1 index is used as the
        /// lstReportRun index, so the two lists must stay in the same order.
        /// </summary>
        private void Get_Dft_Rpt(string RptMenu)
        {
            string lvItem = string.Empty;
            string lvCode = string.Empty;
            string tmpStr = string.Empty;
            bool result = false;

            // With an empty List1 nothing is selected and no prompt appears.
            if (List1.Items.Count > 0)
            {
                if (GlobalConstants.ReportSelected.Length > 0)
                {
                    // Math.Min lets a one-character ReportSelected pass without Substring
                    // throwing.
                    tmpStr = RptMenu + GlobalConstants.ReportSelected.Substring(0, Math.Min(GlobalConstants.ReportSelected.Length, 2)) + ".rpf";
                }
                else
                {
                    if (ZalriRix.DataAccess.DatabaseConnection.singleton.Database != null)
                    {
                        using (NorveTor.SQL.Connection cn = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())//cn 
                        {
                            // The lookup key is menu plus user, padded to 150 characters to match
                            // the stored key width.
                            lvCode = ZalriRix.StringUtilities.MBString.Str_Pad_Wrd(RptMenu + GlobalConstants.CurUsr, 150,false);
                            tmpStr = ZalriRix.DataAccess.MiddleMan.GetField(cn, "MscTbl", "dtalin", lvCode, "dtanme");
                        }
                    }
                }

                if (tmpStr.Length > 0)
                {
                	for (int i = 0; i <= List1.Items.Count - 1; i++)
					{
                        // The text after the first '|' is compared; an entry without '|' gives
                        // IndexOf -1, so +1 is 0 and the whole entry text is compared.
                        lvItem = List1.Items[i].ToString().Substring(List1.Items[i].ToString().IndexOf('|') + 1);
						// Case-insensitive match; the first matching entry wins and the loop
						// stops.
						if (lvItem.ToUpper() == tmpStr.ToUpper())
						{
							lstReportRun.SelectedIndex = i;
                            result = true;
                            break;
						}
					}
                }
                // No match (including an empty stored name). With no DlgDrl the first entry is
                // selected quietly. Otherwise the user is asked about deleting the shortcut: Yes
                // marks DlgDrl "delete" and closes, No clears DlgDrl.
                if (result == false)//Default report doesn't exist on menu
                {
                    if (string.IsNullOrEmpty(GlobalConstants.DlgDrl))//e.g. When Default Report selected from Report Wizard drop down or report builder to ensure the report form should not displayed.
                    {
                        lstReportRun.SelectedIndex = 0;
                        return;
                    }
                    string strTitle = GlobalConstants.ReportSelected + " - " + GlobalConstants.DlgDrl;
                    if (MBMessageBox.mbMsgBox("Report " + strTitle + " could not be found.\n\nDo you want to delete the shortcut?", (int)MsgBoxStyle.YesNo) == (int)MsgBoxResult.Yes)
					{
						GlobalConstants.DlgDrl = "delete";
						Close();
					}
					else
					{
						GlobalConstants.DlgDrl = string.Empty;
					}
					// Reached on both answers, including after Close, so no report stays selected.
					lstReportRun.SelectedIndex = -1;
                }
            }
        }


        /// <summary>
        /// Only the one report file name tested here, in any case, gets its "actper" criterion
        /// locked to "between" over the given row count; every other report is left alone.
        /// </summary>
        private void Set_Job_Profit_Rpt_Period(string strRptFnm, int rows)
        {
            if (strRptFnm.ToUpper() == "06010461.RPF")
            {
                LockSelectionCriteria("actper", "between", rows);
            }
        }

        /// <summary>
        /// Records which criteria rows are disabled as comma-terminated index lists. For example,
        /// rows 0 and 2 with disabled operator combos give CmbDsbl "0,2,". The loop bound is
        /// FirstCriteria.Count, so Combo5 needs at least that many entries.
        /// </summary>
        private void Dsbl_Lst(ref string CmbDsbl, ref string TxtDsbl)
        {
            int Indx = 0;
            CmbDsbl = "";
            TxtDsbl = "";

            for (Indx = 0; Indx < FirstCriteria.Count; Indx++)
            {
                if (!Combo5[Indx].Enabled)
                {
                    CmbDsbl = CmbDsbl + Indx.ToString() + ",";
                }

                if (!FirstCriteria[Indx].Enabled)
                {
                    TxtDsbl = TxtDsbl + Indx.ToString() + ",";
                }
            }
        }

        /// <summary>
        /// Applies lists in the Dsbl_Lst format again. A TxtDsbl index disables both the first and
        /// second value boxes of that row, and a CmbDsbl index disables its operator combo. TxtDsbl
        /// is taken by value, so the caller's list survives; CmbDsbl is by ref and ends empty.
        /// </summary>
        private void Re_Dsbl(string TxtDsbl, ref string CmbDsbl)
        {
            int tmplng = 0;
            string tmpStr = string.Empty;

            while (TxtDsbl.Length > 0)
            {
                // Each pass relies on Str_Nxt_Str removing the leading comma-delimited piece from
                // the ref string, which is what ends the loop.
                tmpStr = ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref TxtDsbl, ",");
                tmplng = (int)ZalriRix.StringUtilities.MBString.Str_Num_Val(tmpStr);
                FirstCriteria[tmplng].Enabled = false;
                SecondCriteria[tmplng].Enabled = false;
            }
            while (CmbDsbl.Length > 0)
            {
                tmpStr = ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref CmbDsbl, ",");
                tmplng = (int)ZalriRix.StringUtilities.MBString.Str_Num_Val(tmpStr);
                Combo5[tmplng].Enabled = false;
            }
        }

        /// <summary>
        /// Loads this user's saved defaults for the current report from rptdft, keyed by report
        /// file name plus user and padded to 150. A non-empty value is parsed by SetToUserValues,
        /// an empty one leads to SetToSystemValues, and with no database the form is left
        /// untouched.
        /// </summary>
        private void Red_Usr_Dft()
        {
            if(ZalriRix.DataAccess.DatabaseConnection.singleton.Database == null) { return; }
            using (NorveTor.SQL.Connection cn = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())//cn 
            {
                string lvCode = ZalriRix.StringUtilities.MBString.Str_Pad_Wrd(GlobalConstants.RptFnm + GlobalConstants.CurUsr, 150,false);
                string lvVal = ZalriRix.DataAccess.MiddleMan.GetField(cn, "rptdft", "dftdta", lvCode, "rptnme");

                if (lvVal.Length > 0)
                {
                    SetToUserValues(lvVal);
                }
                else
                {
                    SetToSystemValues();
                }
            }
        }

        /// <summary>
        /// Parses a saved default string front to back. The order is: printer up to CHR165,
        /// orientation and duplex by comma, tray and quality by comma, paper size up to CHR165,
        /// then copies, pages and form design, check boxes and options, and selection criteria.
        /// Each helper removes its part from fieldData, so moving any call shifts every later
        /// field.
        /// </summary>
        private void SetToUserValues(string fieldData)
        {
            string printer = string.Empty;

            printer = ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref fieldData, ZalriRix.ReportManager.GlobalValues.CHR165);

            // May replace both the printer name and the rest of fieldData, through the replacement
            // dialog or override data, before the remaining fields are read.
            SelectThePrinter(ref printer, ref fieldData);

            SetOrientation(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref fieldData, ","));
            // Duplex is read with a first argument of 2, unlike the other comma fields.
            SetDuplex(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(2, ref fieldData, ","));

            // send printer to repDefMan.
            repDefMan.SetPrinter(printer);

            // Settings are rebuilt only when the printer changes, so the tray, quality and size
            // calls below always receive settings naming the selected printer.
            if (_printer == null || _printer.PrinterName != printer)
            {
                _printer = new System.Drawing.Printing.PrinterSettings();
                _printer.PrinterName = printer;
            }

            repDefMan.SetPaperTray(ref cmbTray, _printer,
                                           ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref fieldData, ","));
            repDefMan.SetPrintQuality(ref cmbQuality, _printer,
                ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref fieldData, ","));
            repDefMan.SetPaperSize(ref cmbPaperSize, _printer,
                                           ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref fieldData, ZalriRix.ReportManager.GlobalValues.CHR165));

            SetPagesCopiesAndFormDesign(ref fieldData);
            
            SetCheckBoxesAndOptions(ref fieldData);
            
            SetSelectionCriteria(fieldData);
        }

        /// <summary>
        /// Selects the stored printer in PrinterList. An exact entry is used directly. Otherwise
        /// each entry's base name is compared without case, and the first hit selects that full
        /// entry. When neither matches, the printer comes from the user through ReplacePrinter, or
        /// from the override settings when OverridePrinterSettings is set.
        /// </summary>
        private void SelectThePrinter(ref string printer, ref string fieldData)
        {
            if (PrinterList.Items.Contains(printer) == false)
            {
                //Before assuming the printer is no longer present, retry seach after
                //removing the port from the list that is returned back so we can avoid to
                //show the warning dialog
                for (int k = 0; k <= PrinterList.Items.Count - 1; k++)
                {
                    string currentPrinterItem = ZalriRix.PrintingUtilities.PrinterSetup.GetBasePrinterName(PrinterList.Items[k].ToString()).ToUpper();
                    
                    if (currentPrinterItem == printer.ToUpper())
                    {
                        PrinterList.SetSelectionToFixedText(PrinterList.Items[k].ToString(), true);
                        // Returning here leaves printer as the stored name, not the matched list
                        // entry, so repDefMan and _printer receive the stored name.
                        return;
                    }
                }

                // An empty override means the user is asked interactively; otherwise override data
                // replaces the printer without a dialog.
                if (GlobalConstants.OverridePrinterSettings == string.Empty)
                {
                    UserSelectDifferentPrinter(ref fieldData, ref printer);
                }
                else
                {
                    printer = repDefMan.GetOverridePrinterData(ref fieldData);
                }
            }
                

            PrinterList.SetSelectionToFixedText(printer, true);
        }

        /// <summary>
        /// Only "P", in either case, means portrait; any other value, including an empty field,
        /// selects landscape.
        /// </summary>
        private void SetOrientation(string orientation)
        {
            if (orientation.ToUpper() == "P")
            {
                this._isPortrait = true;
            }
            else
            {
                this._isPortrait = false;
            }
        }

        /// <summary>
        /// Only the exact text "2" checks duplex; an empty or any other value unchecks it.
        /// </summary>
        private void SetDuplex(string duplex)
        {
            // Added for MFG0214.  
            if (duplex == "2")
            {
                chkDuplex.Checked = true;
            }
            else
            {
                chkDuplex.Checked = false;
            }
        }

        private void SetPagesCopiesAndFormDesign(ref string fieldData)
        {
            // The copies value is converted to int and set on the NumericUpDown, whose Value
            // setter throws if it falls outside the control's Minimum..Maximum.
            UpDown1.Value = (int)ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref fieldData, ZalriRix.ReportManager.GlobalValues.CHR165));

            txtFromPage.Text = ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref fieldData, ZalriRix.ReportManager.GlobalValues.CHR165);

            txtToPage.Text = ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref fieldData, ZalriRix.ReportManager.GlobalValues.CHR165);

            cmbFormDesign.Text = ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref fieldData, ZalriRix.ReportManager.GlobalValues.CHR165);
        }

        /// <summary>
        /// Reads five check-box flags, then five option flags, each up to CHR165. A check box is
        /// set by "TRUE" (any case, trimmed) or a numeric 1, while an option needs "TRUE". A stored
        /// "1" therefore checks Check2[i] but leaves Option1[i] unchecked.
        /// </summary>
        private void SetCheckBoxesAndOptions(ref string fieldData)
        {
            // OPTIONS AND OTHER CHECK BOXES - 5 of each
            string tmpchr = string.Empty;
            short i;

            for (i = 0; i < 5; i++)
            {
                tmpchr = ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref fieldData, ZalriRix.ReportManager.GlobalValues.CHR165);
                if (tmpchr.Trim().ToUpper() == "TRUE" || ZalriRix.StringUtilities.MBString.Str_Num_Val(tmpchr) == 1m)
                {
                    Check2[i].Checked = true;
                }
                else
                {
                    Check2[i].Checked = false;
                }
            }

            tmpchr = string.Empty;
            bool boShown = false; // indicates whether any of the options are checked
            for (i = 0; i < 5; i++)
            {
                tmpchr = ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref fieldData, ZalriRix.ReportManager.GlobalValues.CHR165);
                if (tmpchr.Trim().ToUpper() == "TRUE")
                {
                    Option1[i].Checked = true;
                    boShown = true; //  at least one option is checked
                }
                else
                {
                    Option1[i].Checked = false;
                }
            }

            //BUG is the default option wasn't visible, don't go into options
            if (boShown == false && Option1[0].Visible == true)
            {
                Option1[0].Checked = true;
            }
        }

        /// <summary>
        /// For each criteria row the stored fields are read in this order: And/Or index, open-paren
        /// count, operator index, first value, second value (present only for "Between"), and
        /// close-paren count. For example, the values 1, 2, 0 set the row to "Or", "((" and the
        /// first operator. The field count per row varies, so a misread operator shifts all later
        /// rows.
        /// </summary>
        private void SetSelectionCriteria(string fieldData)
        {
            if (NumSel > 0)
            {
                for (int i = 0; i < FirstCriteria.Count; i++)
                {
                    Combo6[i] = ConvertIndex("combo6", (int)ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref fieldData, ZalriRix.ReportManager.GlobalValues.CHR165)));
                    Combo7[i] = ConvertIndex("combo7", (int)ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref fieldData, ZalriRix.ReportManager.GlobalValues.CHR165)));
                    int index = (int)ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref fieldData, ZalriRix.ReportManager.GlobalValues.CHR165));
                    
                    // An out-of-range operator index resets the combo to 0 even when disabled,
                    // while an in-range index is applied only to an enabled combo.
                    if (index > Combo5[i].Items.Count - 1)
                    {
                        Combo5[i].SelectedIndex = 0;
                    }
                    else
                    {
                        if (Combo5[i].Enabled)
                        {
                            // Changes made to fix OMR-3.4
                            Combo5[i].SelectedIndex = index;
                        }
                    }                    
                    
                    //Changes made for OMR-45335 --START--
                    string varA = ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref fieldData, ZalriRix.ReportManager.GlobalValues.CHR165);
                    // The first value is consumed even when its box is disabled, so the fields
                    // after it stay aligned.
                    if (FirstCriteria[i].Enabled)
                    {
                        FirstCriteria[i].Text = varA;
                    }
                    // The combo's current text decides whether a second value is read, so a
                    // disabled combo keeping "Between" still consumes one.
                    if (Combo5[i].Text == "Between")
                    {
                        string varB = ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref fieldData, ZalriRix.ReportManager.GlobalValues.CHR165);
                        if (SecondCriteria[i].Enabled)
                        {
                            // Changes made to fix OMR-3.4
                            SecondCriteria[i].Text = varB;
                        }
                    }
                    // Pad the combo4 value here
                    Combo4[i] = ConvertIndex("combo4", (int)ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref fieldData, ZalriRix.ReportManager.GlobalValues.CHR165)));
                    //Changes made for OMR-45335 --END--
                }
            }
        }

        /// <summary>
        /// With no saved default only the printer, orientation, one copy and blank page range are
        /// set; check boxes, options and criteria keep their current values.
        /// </summary>
        private void SetToSystemValues()
        {
            SetSystemDefaultPrinterSettings();
            _isPortrait = !ForceLandscape;
            UpDown1.Value = 1;
            txtFromPage.Text = "";
            txtToPage.Text = "";
        }

        /// <summary>
        /// Shows the modal ReplacePrinter dialog and replaces both the printer name and the
        /// settings string with what it returns; the dialog is disposed afterwards.
        /// </summary>
        private void UserSelectDifferentPrinter(ref string defData, ref string printer)
        {
            using (ReplacePrinter repPrinter = new ReplacePrinter(defData, printer))
            {
                repPrinter.ShowDialog(this);
                printer = repPrinter.GetSelectedPrinter();
                defData = repPrinter.GetNewSettingsData(defData, false);
            }
        }

        /// <summary>
        /// Converts a stored number to its criteria text: "combo6" gives And/Or, "combo7" that many
        /// "(", "combo4" that many ")" (3 gives ")))"). Any other combo name returns an empty
        /// string.
        /// </summary>
        string ConvertIndex(string combo, int index)
        {
            switch (combo)
            {
                case "combo6":
                    return AndOr(index);
                case "combo4":
                    return Parens(")", index);
                case "combo7":
                    return Parens("(", index);
            }
            return string.Empty;
        }

        private string Parens(string p, int count)
        {
            // A count of 0 returns an empty string, and a negative count makes the string
            // constructor throw.
            return new string(Char.Parse(p), count);
        }

        private string AndOr(int index)
        {
            // 0 means "And"; every other value, including negatives, means "Or".
            if(index == 0)
            {
                return "And";
            }
            else
            {
                return "Or";
            }
        }

        /// <summary>
        /// Caches the default printer name in _defaultPrinterName and looks it up again only while
        /// it is still empty. The name is then selected in PrinterList, or the user is told no
        /// default printer is available.
        /// </summary>
        private void SetSystemDefaultPrinterSettings()
        {
            if (_defaultPrinterName == string.Empty)
            {
                _defaultPrinterName = GetDefaultPrinterName(ref _printerSettings);
            }
            if (_defaultPrinterName != string.Empty)
            {
                PrinterList.SetSelectionToFixedText(_defaultPrinterName, true);
            }
            else
            {
                MessageBox.Show("The Windows default printer is not currently available. Check printer connections or select a different Windows default printer.", GateKeeper.FullProdName);
            }
        }

        /// <summary>
        /// A new PrinterSettings starts on the Windows default printer, so the first pass returns
        /// that name and leaves the ref argument holding that object. With no installed printers
        /// the loop never runs and the result is empty.
        /// </summary>
        private static string GetDefaultPrinterName(ref PrinterSettings printerSettings)
        {
            foreach (string installedPrinter in PrinterSettings.InstalledPrinters)
            {
                printerSettings = new PrinterSettings();
                if (printerSettings.IsDefaultPrinter)
                {
                    return printerSettings.PrinterName;
                }
            }
            return string.Empty;
        }

        #endregion

        #region CreateReport logic

        /// <summary>
        /// Asks whether the report named in Label4 is locked and whether it is a system report,
        /// then sets the toolbar to match. A system report disables shortcut creation, and a locked
        /// report hides Modify Report. Returns the lock state, forced true by the CodeRpt marker.
        /// </summary>
        private bool Set_Rpt_Lck()
        {
            bool tmpLck = false;
            bool boSys = false;

            tmpLck = ZalriRix.ReportManager.ReportUtilities.Rpt_IsReportLocked(this.Label4.Text, ref boSys);

            #region Buttons

            if (boSys)
            {
                mbToolBar1.SetCommandButtonEnablement(CommandButtons.dropCreateShortcut.ToString(), false);
                Mnu_CreateShortcut.Enabled = false;
            }
            else if (this.mbToolBar1.GetCommandButtonVisibility(CommandButtons.dropCreateShortcut.ToString()))
            {
                mbToolBar1.SetCommandButtonEnablement(CommandButtons.dropCreateShortcut.ToString(), true);
                Mnu_CreateShortcut.Enabled = true;
            }

            if (tmpLck)
            {
                mbToolBar1.SetCommandButtonVisibility(CommandButtons.btnModifyReport.ToString(), false, true);
            }
            else
            {
                mbToolBar1.SetCommandButtonVisibility(CommandButtons.btnModifyReport.ToString(), true, true);
            }

            // CodeRpt -1 acts once: it is reset to 0 here, and this call hides Modify and reports
            // the report as locked.
            if (GlobalConstants.CodeRpt == -1)
            {
                GlobalConstants.CodeRpt = 0;
                mbToolBar1.SetCommandButtonVisibility(CommandButtons.btnModifyReport.ToString(), false, true);
                tmpLck = true;
            }


            #endregion Buttons

            return tmpLck;

        }

        #endregion
        #region Button/Menu Calls

        /// <summary>
        /// Routes each toolbar button to its menu handler by the button's Name. Names not listed
        /// are ignored. A sender that is not a ToolStripButton makes the cast throw. The email and
        /// Outlook paths run under a wait cursor.
        /// </summary>
        private void Btn_Cmd_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            switch (((System.Windows.Forms.ToolStripButton)eventSender).Name) {
                    ///Bottom Toolbar
				case "btnNew" :
					Mnu_Clear_Click(Mnu_Clear, eventArgs);
					break;
				case "btnNotes" :
					Mnu_Notes_Click(Mnu_Notes, eventArgs);
					break;
                case "btnPrintPreview":
					Mnu_View_Click(Mnu_View, eventArgs);
					break;
				case "btnPrint" :
					Mnu_Print_Click(Mnu_Print, eventArgs);
					break;
                case "btnFaxReport":
                    mnuFaxDistList_Click(mnuFaxDistList, eventArgs);
                    break;
                case "btnEmailReport":
                    this.WithWaitCursor(() =>
                    {
                        // open distribution document
                        mnuEmailDistList_Click(mnuEmailDistList, eventArgs);
                    });
                    break;
                case "btnScheduleReport":
					mnuScheduleReport_Click(mnuScheduleReport, eventArgs);
					break;
				case "btnSendToExcel" :
					mnu_SendToExcel_Click(mnu_SendToExcel, eventArgs);
					break;
                case "btnSendToOutlook":
                    this.WithWaitCursor(() =>
                    {
                        // export report to .pdf and open send to Outlook 
                        mnu_SendToOutlook_Click(mnu_SendToOutlook, eventArgs);
                    });
                    break;
                case "btnSendToWord":
					mnu_SendToWord_Click(mnu_SendToWord, eventArgs);
					break;
				case "btnSendToPdf":
					mnu_SendToAdobe_Click(mnu_SendToAdobe, eventArgs);
					break;
				case "btnPageOrientation":
					// The page-orientation handler receives the toolbar button itself as sender,
					// unlike the other cases, which pass their menu item.
					PaperOrt_Click(eventSender, eventArgs);
					break;
                case "btnModifyReport":
                   ModifyReport();
                    break;
                case "btnSendDocuments":
                    Mnu_DistributeDocument_Click(Mnu_Print, eventArgs);//To launch the form distribute document
			      break;

		}
        }

        /// <summary>
        /// Cancel only sets the static PrintingStopLight.IsRed flag; nothing else runs in this
        /// handler.
        /// </summary>
        private void cmd_Cancel_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            ZalriRix.PrintingUtilities.PrintingStopLight.IsRed = true;
        }

        /// <summary>
        /// Opens the report writer on the current report file when Dbs_Vfy_Grp returns a non-zero
        /// result. HitModify is set first, and the file path comes from the current user and the
        /// report name in Label4. ReportWriter.DefInstance is cleared once Frm_Shw_Frm returns.
        /// </summary>
        private void ModifyReport()
        {
            using (NorveTor.SQL.Connection cn = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())//cn 
            {
                if (ZalriRix.MasterBuilder.Data.DBFunctions.Dbs_Vfy_Grp(cn, 13, 3, 0) != 0)
                {
                    HitModify = true;
                    ZalriRix.MasterBuilder.Forms.ReviewAndReporting.ReportWriter.DefInstance.ModifyFile = ZalriRix.PathUtilities.PathHelper.GetReportPath(GlobalConstants.CurUsr, Label4.Text);
                    ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.ReviewAndReporting.ReportWriter.DefInstance, 1);
                    ZalriRix.MasterBuilder.Forms.ReviewAndReporting.ReportWriter.DefInstance = null;
                }
            }
        }

        /// <summary>
        /// Creates a menu shortcut for the selected report. The first two characters of its text
        /// join the menu fields to form the reference, and the text from index 4 is the name, cut
        /// at "~" if one appears. For example, "07- Sales~Q1" gives name "Sales" and passes
        /// "Sales~Q1" in full as the last argument. The selection must exist and be at least four
        /// characters long.
        /// </summary>
        private void OnCreateReportShortcut(object sender, EventArgs e)
        {
            ToolStripDropDownItem currentControl = (ToolStripDropDownItem)sender;
            string tmpRptNme = lstReportRun.SelectedItem.ToString();
           
            string reportReference = ZalriRix.StringUtilities.MBString.FormatMenuRefForShortcut(_menu001, _menu002, _menu003, tmpRptNme.Substring(0, 2));
            string reportName = tmpRptNme.Substring(4);
            if (tmpRptNme.Contains("~"))
            {
                reportName = reportName.Substring(0, reportName.IndexOf("~"));
            }

            ZalriRix.MasterBuilder.Forms.Main.MBMainMenu.DefInstance.CreateShortcut(reportReference, reportName, currentControl.Text, tmpRptNme.Substring(4));
        }

        #endregion Button/Menu Calls

        #region HELPER CONTROL METHODS

        /// <summary>
        /// Re-applies portrait/landscape for the chosen design, then shows the memo label only when
        /// this report has a memo note and RepNte is not empty.
        /// </summary>
        private void cmbFormDesign_SelectedIndexChanged(System.Object eventSender, System.EventArgs eventArgs)
        {
            Prt_Or_Lnd();
            if (_hasMemoNote && ZalriRix.ReportManager.GlobalValues.RepNte.Length > 0)
            {
                this.lblMemoNote.Visible = true;
            }
            else
            {
                this.lblMemoNote.Visible = false;
            }
        }

        #endregion

        #endregion

        #endregion

        #region UI controls
        private IContainer components;
        public ToolTip ToolTip1;
        public ToolStripMenuItem Mnu_Clear;
        public ToolStripSeparator Mnu_FileSep;
        public ToolStripMenuItem Mnu_CreateShortcut;
        public ToolStripMenuItem mnuScheduleReport;
        public ToolStripSeparator Mnu_FileSep2;
        public ToolStripMenuItem mnuFaxDistList;
        public ToolStripMenuItem mnuEmailDistList;
        public ToolStripMenuItem mnu_SendToExcel;
        public ToolStripMenuItem Mnu_View;
        public ToolStripMenuItem Mnu_Print;
        public ToolStripMenuItem Mnu_File;
        public ToolStripMenuItem Mnu_FormDesign;
        public ToolStripMenuItem Mnu_Notes;
        public ToolStripMenuItem Mnu_Edit;
        public ToolStripMenuItem mnu_DisableDrilldown;
        public ToolStripMenuItem mnuOptions;
        public ToolStripMenuItem Mnu_SaveDefaults;
        public ToolStripMenuItem Mnu_DeleteDefaults;
        public ToolStripSeparator mnudstrpe;
        public ToolStripMenuItem mnu_SaveDefRep;
        public ToolStripMenuItem Mnu_Default;
        public ToolStripMenuItem Mnu_Context;
        public ToolStripMenuItem Mnu_Help;
        public MenuStrip MainMenu1;
        private RadioButton _Option1_5;
        private RadioButton _Option1_4;
        private RadioButton _Option1_3;
        private RadioButton _Option1_2;
        private VbxCheckBox _Check2_2;
        private VbxCheckBox _Check2_3;
        private VbxCheckBox _Check2_4;
        private VbxCheckBox _Check2_5;
        private VbxCheckBox _Check2_1;
        private RadioButton _Option1_1;
        public VbxPanel Picture2;
        public VbxPictureBox pic_Slider;
        private VbxPanel _Frame1_0;
        private TabPage _SSTab1_TabPage0;
        public VScrollBar VScroll1;
        private ListBox lstReportSample;
        public VbxPictureBox pic_Sample;
        public VbxPanel pic_Hold;
        public HScrollBar HScroll1;
        public VbxPictureBox pic_Slider2;
        private VbxPanel _Frame1_1;
        private TabPage _SSTab1_TabPage1;
        public TabControl SSTab1;
        public VbxCheckBox chkDuplex;
        public Button Cmd_Cancel;
        public ListBox List1;
        private VbxTextBox txtFromPage;
        private VbxTextBox txtToPage;
        public NumericUpDown UpDown1;
        public Label Label6;
        public Label Label5;
        public Label Label3;
        public Label Label4;
        private Label lblCopies;
        public Label Label11;
        public Label Label12;
        private int SSTab1PreviousTab = 0;
        public StatusStrip StatusBar1 ;
        internal MBPrinterCombo PrinterList ;
        internal MBPrintAttribCombo cmbPaperSize;
        internal MBPrintAttribCombo cmbTray;
        internal MBPrintAttribCombo cmbQuality;
        internal ToolStripStatusLabel toolStripStatusLabel1 ;
        public Label Label7;
        public VbxComboBox cmbFormDesign;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem mnu_SendToOutlook;
        private ToolStripMenuItem mnu_SendToWord;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem mnu_SendToAdobe;
        private Label lblReportTitle;
        private Label lblSample;
        private Label lblMemoNote;
        private ToolStripMenuItem mnuDirectDepositEmailSettings;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripMenuItem Mnu_Exit;
        public MBToolBar mbToolBar1;
        public Label label8;
        private ListBox lstReportRun;
        private Button btnPrintPreview;
        private Button btnPrint;
        private Button btnSendToExcel;
        private Button btnSendToWord;
        private Button btnSendToPdf;
        private Panel pnlToolButtonProxies;
        private Button btnSendToOutlook;
        private Button btnEmailReport;
        private VbxTextBox txtSample;
        private Panel pnlPrinterProps;
        private ToolStripMenuItem Mnu_UseBasicOutlookIntegration;
        private VbxPanel pnl_ShowHideReports;
        public Button cmdShowHideReports;
        private VbxPanel pnl_ThereAreHiddenReports;
        public Label lblHiddenSystemReport;
        private ToolStripMenuItem Mnu_DistributeDocument;
        private ToolStripMenuItem mnu_ReportFileManager;
        private ToolStripSeparator toolStripSeparator3;
        #endregion

        
    }
}
