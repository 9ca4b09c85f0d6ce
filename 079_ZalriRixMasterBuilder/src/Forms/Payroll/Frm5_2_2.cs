/*
 * Holds the state of a payroll record entry form and clears it for a new record. The fields hold
 * per-record values such as employee pay rates, vacation figures, job and group rates, and locale
 * codes, plus flags for loading, display and check-date validation. New_Rcd first settles any
 * unsaved changes through a Yes/No/Cancel prompt. It then clears controls, grids and custom
 * fields, sets menu and button enablement, and resets most of these fields to zero, empty or null.
 * Win32 mouse constants and a user32 mouse_event import are also declared here.
 */
#pragma warning disable IDE1006, RCS1170, RCS1186, RCS1055, RCS1049, CA1806, CA1822

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using BuildLegacyInterfaces;
using PelraRo.HostingFramework;
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Common;
using ZalriRix.MasterBuilder.Domain;
using ZalriRix.MasterBuilder.DomainData;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.Foundation;
using static ZalriRix.MasterBuilder.UIManagement.FormManager;
using static ZalriRix.MasterBuilder.UIManagement.GridManager;

namespace ZalriRix.MasterBuilder.Forms.Payroll
{
    internal partial class Frm5_2_2 : VbxForm
    {
        #region VB Variable Declarations

        /// <summary>
        /// Changes is the form's change counter. New_Rcd passes it by reference to Frm_Clr_Frm and
        /// later sets it to 0, so whatever the clearing and re-selection steps add to it is
        /// discarded.
        /// </summary>
        int LstFcs,
            Changes;

        /// <summary>
        /// New_Rcd does not reset these three values, so they keep their values when a new record
        /// is started.
        /// </summary>
        decimal PrvRcd,
            LstEmp,
            Hrt;

        string[] CrtAry,
            DteAry,
            DayAry,
            DscAry,
            UsrAry,
            NteAry,
            AbsAry;

        int DftTyp;

        bool isFormLoaded = false;
        /// <summary>
        /// New_Rcd sets all eight of these to 0, so rates and vacation figures from the previous
        /// employee cannot leak into the next record's computations.
        /// </summary>
        decimal PayRt1,
            PayRt2,
            PayRt3,
            Salary,
            VacDue,
            EmpPst,
            AccumulatedVacationHours,
            VacationRate;
        /// <summary>
        /// New_Rcd resets EmpPrd to 0 but leaves OTExmpt unchanged.
        /// </summary>
        int EmpPrd,
            OTExmpt;
        /// <summary>
        /// New_Rcd does not reset either locale value.
        /// </summary>
        decimal EmpWorkLocale,
            EmpResLocale;
        int UseEmpCde;

        /// <summary>
        /// New_Rcd zeroes every value here except LclTax, which keeps its value across records.
        /// </summary>
        decimal LstJob,
            LclTax,
            JobPcRte,
            LstGrp,
            GrpRt1,
            GrpRt2,
            GrpRt3;

        /// <summary>
        /// Of these three, only EmpWnd is reset (to 0) by New_Rcd.
        /// </summary>
        int FrmSave,
            FrmVoid,
            EmpWnd;
        int OvrRidWdth;
        bool TextPop;

        private decimal curOrgEmployee = 0;
        /// <summary>
        /// New_Rcd clears this flag, so its state does not carry from one record to the next.
        /// </summary>
        private bool mblnCheckDateValidationMessageDisplayed = false;

        private bool useEmpResLocale = true;
        /// <summary>
        /// Null means no pay period has been set for ACA hours. New_Rcd puts both bounds back to
        /// null.
        /// </summary>
        private DateTime? payPeriodStartForACAHours = null;
        private DateTime? payPeriodEndForACAHours = null;
        private bool focusOnImportantNotes;
        /// <summary>
        /// New_Rcd resets OriginalCheckDateYear to 0 and CheckYearChangedWarningAccepted to false,
        /// but leaves CurrentPayrollYear as it is.
        /// </summary>
        private int CurrentPayrollYear = 0;
        private int OriginalCheckDateYear = 0;
        private bool CheckYearChangedWarningAccepted = false;
        /// <summary>
        /// New_Rcd sets this back to false along with the other grid and history flags.
        /// </summary>
        private bool sortedEditableGridWithLineNum = false;
        /// <summary>
        /// Starts true for each new instance of the form.
        /// </summary>
        private bool isInitializingComponent = true;
        private bool isDisplayingRecord = false;

        /// <summary>
        /// These match the Win32 MOUSEEVENTF_* flag values accepted by mouse_event and the
        /// WM_PARENTNOTIFY and WM_LBUTTONDOWN window message identifiers.
        /// </summary>
        private const int MOUSEEVENTF_LEFTDOWN = 0x02;
        private const int MOUSEEVENTF_LEFTUP = 0x04;
        private const int MOUSEEVENTF_RIGHTDOWN = 0x0008;
        private const int MOUSEEVENTF_RIGHTUP = 0x0010;
        private const int WM_PARENTNOTIFY = 0x0210;
        private const int WM_LBUTTONDOWN = 0x0201;
        private bool skipBtnCmd = false;
        /// <summary>
        /// Platform call into user32 mouse_event, which synthesizes mouse motion and button events
        /// from the MOUSEEVENTF flags. It is public and static, so it is not tied to a form
        /// instance.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto,CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        public static extern void mouse_event(uint dwFlags, uint dx, uint dy, uint cButtons, uint dwExtraInfo);

        #endregion

        #region Form Controls
        /// <summary>
        /// Static, so this value is shared by every instance of Frm5_2_2 rather than held per form.
        /// </summary>
        private static Frm5_2_2 m_vb6FormDefInstance;
        private static bool m_InitializingDefInstance;
        private System.ComponentModel.IContainer components;
        public ToolTip ToolTip1;
        public ToolStripMenuItem Mnu_New;
        public ToolStripMenuItem Mnu_Save;
        public ToolStripMenuItem Mnu_Recall;
        public ToolStripSeparator Mnu_FileSep2;
        public ToolStripMenuItem Mnu_Find;
        public ToolStripMenuItem Mnu_Count;
        public ToolStripSeparator Mnu_FileSep3;
        public ToolStripMenuItem Mnu_Print;
        public ToolStripSeparator Mnu_FileSep;
        public ToolStripMenuItem Mnu_SaveTmpl;
        public ToolStripMenuItem Mnu_Template;
        public ToolStripMenuItem Mnu_File;
        public ToolStripMenuItem Mnu_Delete;
        public ToolStripMenuItem Mnu_Copy;
        public ToolStripMenuItem Mnu_Paste;
        public ToolStripSeparator Mnu_EditSep2;
        public ToolStripMenuItem Mnu_Notes;
        public ToolStripSeparator Mnu_EditSep;
        public ToolStripMenuItem Mnu_Undo;
        public ToolStripMenuItem Mnu_Edit;
        public ToolStripMenuItem Mnu_GoToTrans;
        public ToolStripMenuItem Mnu_TaxDetail;
        public ToolStripSeparator Mnu_OptSep5;
        public ToolStripMenuItem Mnu_TimeQueries;
        public ToolStripMenuItem Mnu_CalcQueries;
        public ToolStripSeparator Mnu_OptSep2;
        public ToolStripMenuItem Mnu_ImpServ;
        public ToolStripMenuItem Mnu_ImpFldRpts;
        public ToolStripMenuItem Mnu_Import;
        public ToolStripSeparator Mnu_OptSep;
        public ToolStripMenuItem Mnu_VerifyCostCode;
        public ToolStripMenuItem Mnu_UseHighRate;
        public ToolStripMenuItem Mnu_AutofilPay;
        public ToolStripMenuItem Mnu_Options;
        public ToolStripMenuItem Mnu_JobCosts;
        public ToolStripMenuItem Mnu_EquipCosts;
        public ToolStripMenuItem Mnu_Costs;
        public ToolStripMenuItem Mnu_Context;
        public ToolStripMenuItem Mnu_Help;
        private ToolStripMenuItem _Mnu_Pop_0;
        public ToolStripMenuItem Mnu_PopUp;
        public MenuStrip MainMenu1;
        public VbxCheckBox DirDepos;
        private VbxTextBox _Text1_40;
        private VbxTextBox _Text1_39;
        private VbxTextBox _Text1_41;
        private Button _Btn_View_1;
        private VbxTextBox _Text1_31;
        private VbxTextBox _Text1_30;
        private VbxTextBox _Text1_28;
        public VbxPanel Frame3;
        private VbxPictureBox _Btn_Find_0;
        private VbxTextBox _Text1_16;
        private VbxTextBox _Text1_11;
        private VbxComboBox _PayRecCmb_0;
        private VbxTextBox _Text1_33;
        private VbxTextBox _Text1_6;
        private VbxTextBox _Text1_5;
        private VbxTextBox _Text1_4;
        private VbxTextBox _Text1_0;
        private VbxTextBox _Text1_12;
        private VbxTextBox _Text1_10;
        private VbxTextBox _Text1_7;
        private Button _Btn_Sht_0;
        private Button _Btn_Wnd_0;
        private VbxTextBox _Text1_3;
        private VbxTextBox _Text1_9;
        private VbxTextBox _Text1_2;
        private VbxTextBox _Text1_1;
        private VbxTextBox _Text1_13;
        private VbxTextBox _Text1_27;
        private VbxTextBox _Text1_24;
        private VbxTextBox _Text1_26;
        private VbxTextBox _Text1_23;
        private VbxTextBox _Text1_22;
        private VbxTextBox _Text1_25;
        private VbxTextBox _Text1_21;
        private VbxTextBox _Text1_20;
        private VbxTextBox _Text1_19;
        private VbxTextBox _Text1_8;
        private VbxTextBox _Text1_15;
        private VbxTextBox _Text1_17;
        private VbxTextBox _Text1_34;
        private VbxTextBox _Text1_35;
        private VbxTextBox _Text1_37;
        private VbxTextBox _Text1_18;
        private VbxTextBox _Text1_29;
        private Label lblRegular;
        private Label _Label2_1;
        private Label _Label2_2;
        private Label lblOvertime;
        private Label lblPremium;
        private Label lblSick;
        private Label lblVacation;
        private Label lblHoliday;
        private Label lblPieces;
        private Label _Label2_9;
        private Label lblPerDiem;
        private Label lblMisc;
        private VbxPanel _Frame_Total_0;
        public UIManagement.MBGrid Grid1;
        private Button _Btn_Gtx_1;
        public VbxTextBox Text2;
        private TabPage _SSTab1_TabPage0;
        public UIManagement.MBGrid Grid2;
        private Button _Btn_Gtx_2;
        public VbxTextBox Text3;
        private TabPage _SSTab1_TabPage1;
        public MBTabControl SSTab1;
        private int SSTab1PreviousTab;
        public StatusStrip StatusBar1;
        private ToolStripStatusLabel StatuBar1;
        private VbxPanel _Frame_Total_1;
        private VbxTextBox _Text1_38;
        private VbxTextBox _Text1_36;
        private VbxTextBox _Text1_14;
        private VbxTextBox _Text1_32;
        public VbxTextBox _Text1_46;
        private Label _Label2_18;
        private ToolStripMenuItem Mnu_Attachments;
        public MBToolBar mbToolBar1;
        private Panel pnlOptionButtons;
        public ToolStripMenuItem Mnu_Exit;
        private Panel panel1;
        private Panel panel2;
        private ToolStripMenuItem Mnu_LocaleDefault;
        private ToolStripSeparator toolStripSeparator1;
        private VbxTextBox _Text1_42;
        private Label lblVacationBalance;
        private VbxTextBox _Text1_45;
        private VbxTextBox _Text1_44;
        public VbxCheckBox chkACAOverride;
        private ToolStripMenuItem Mnu_View;
        private ToolStripMenuItem Mnu_ViewRecordHistory;
        private ToolStripMenuItem Mnu_ViewFieldHistory;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem Mnu_ChangePeriodForPostedRecords;
        private ToolStripMenuItem Mnu_UserDefinedFields;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem Mnu_SalariedEmployees;
        private ToolStripMenuItem Mnu_CreateSalariedEmployeeRecords;
        private ToolStripMenuItem Mnu_SkipSalariedInNextRecordDefault;
        private ToolStripStatusLabel toolStripStatusLabel_GridSum;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripMenuItem Mnu_ViewSecurity;
        private ToolStripMenuItem Mnu_ChangeJobForComputedPayroll;
        private ToolStripMenuItem Mnu_DirectDepositNetDistribution;
        public AlertNotes ImportantNotes;
        private ToolStripMenuItem Mnu_DefaultOvertime;
        private Button _Btn_View_2;
        private Button _Btn_View_4;
        private Button _Btn_View_3;
        private ToolStripMenuItem Mnu_PaygroupDetails;
        private ToolStripMenuItem Mnu_WorkCompDetails;
        private ToolStripMenuItem Mnu_CalculateFederalOvertimeDeductionFor2025;
        private ToolStripMenuItem Mnu_StateSickHoursSummary;
        private ToolStripSeparator toolStripSeparator4;
        private Button _Btn_View_5;
        private VbxTextBox _Text1_52;
        private VbxTextBox _Text1_51;
        private ToolStripSeparator toolStripSeparator6;
        public VbxCheckBox chkFedOvtOverride;
        #endregion

        #region Methods
        /// <summary>
        /// Clears the form so a new pay record can be entered. It returns with nothing cleared if
        /// the user cancels the prompt, or if they choose to save and IsRecordChanged is still
        /// nonzero afterwards. Otherwise every later step runs in order and ends with Changes at 0.
        /// </summary>
        void New_Rcd()
        {
            //Checks to see if the form has any changes
            switch (Frm_Ext_Msg(IsRecordChanged()))
            {
                // Cancel leaves the current record, its edits and all fields exactly as they were.
                case MsgBoxResult.Cancel:
                    return;
                case MsgBoxResult.Yes:
                    // The save handler is called directly, with Mnu_Save as sender, instead of
                    // being triggered through the menu.
                    this.Mnu_Save_Click(Mnu_Save, EventArgs.Empty);
                    // A nonzero result means the save did not clear the changes. Stopping here
                    // keeps the unsaved data on screen rather than wiping it in the clearing steps
                    // below.
                    if (this.IsRecordChanged() != 0)
                    {
                        return;
                    }
                    break;
                // Any other answer, such as No, discards the pending edits and continues to clear
                // the form.
                default:
                    break;
            }

            // Reset all Text Boxes inside a Form
            Grid1.Redraw = false;
            // Redraw stays off on both grids while the form, drop-downs, history and custom fields
            // are cleared, and is turned back on before the pay record combo is re-selected.
            Grid2.Redraw = false;
            // Changes is passed by reference, so Frm_Clr_Frm can update the counter while it
            // clears the controls.
            Frm_Clr_Frm(this, ref Changes);
            _dropMan.ClearAll();
            // Unposted History related
            headerHistories = new List<UIManagement.FieldChange>();
            // headerHistories has just been replaced with an empty list, so both history menus are
            // unchecked and disabled to match a record that has no history.
            Mnu_ViewFieldHistory.Checked = false;
            Mnu_ViewRecordHistory.Enabled = false;
            Mnu_ViewFieldHistory.Enabled = false;
            sortedEditableGridWithLineNum = false;
            IsShowingFieldHistory = false;
            ImportantNotes.Visible = false;

            // Custom Field Related code
            _udfMan.ClearData();
            // Custom field data is cleared first, then the fields are refreshed and their defaults
            // applied. The custom field screen is shown only when _udfMan reports a bolted entry
            // screen.
            RefreshCustomFields();
            SetUDFDefaults(_udfMan);
            if (_udfMan.IsBoltedEntryScreen)
            {
                ShowCustomFieldsScreen(true, true);
            }

            // Reset Grid Controls
            Grd_Clr_New(Btn_Gtx[1], Grid1);
            // Each grid is cleared together with its own Btn_Gtx button: index 1 with Grid1 and
            // index 2 with Grid2.
            Grd_Clr_New(Btn_Gtx[2], Grid2);
            //grid redraw must be here because of the upcoming paytype computation
            //that fills the grids, resulting in extra drop downs, which caused the
            //row headers to shift to the left.
            Grid1.Redraw = true;
            Grid2.Redraw = true;
            //-----------------

            // Setting the record into an edit mode so the user can start editing
            // any edit key word can be used
            PayRecCmb[0].Enabled = true;
            // The selection-changed handler is invoked directly, with the combo as sender and
            // EventArgs.Empty, rather than by changing the combo's selected index.
            PayRecCmb_SelectedIndexChanged(PayRecCmb[0], EventArgs.Empty);
            // Resetting here, after the handler call, means the new record starts out unchanged
            // even if the clearing or the handler bumped the counter.
            Changes = 0;
            // Custom field changes are tracked separately on _udfMan and must be cleared on their
            // own.
            _udfMan.Changes = false;

            // Unlock any locked field that possibly is locked in the last record
            Text1[2].BackColor = Text1[2].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : 
            SystemColors.Window;
            // A control with security keeps the security back color. Any other control gets the
            // normal window color, undoing a locked look left over from the previous record.
            Text1[3].BackColor = Text1[3].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : 
            SystemColors.Window;
            Text1[5].BackColor = Text1[5].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : 
            SystemColors.Window;
            Text1[4].BackColor = Text1[4].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : 
            SystemColors.Window;
            Text1[12].BackColor = Text1[12].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : 
            SystemColors.Window;
            Text1[6].BackColor = Text1[6].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : 
            SystemColors.Window;
            Text1[16].BackColor = Text1[16].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : 
            SystemColors.Window;
            Text1[42].BackColor = Text1[42].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : 
            SystemColors.Window;
            // Unlike the fields above, Text1[11] falls back to the form's own back color and is
            // made read-only, so it looks like a locked field.
            Text1[11].BackColor = Text1[11].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : this.BackColor;

            // Locks up the unwanted field that users should not modify
            Text1[11].ReadOnly = true;

            // The direct deposit check box is disabled for a new record.
            DirDepos.Enabled = false;

            // Disable and/or enable any other thing that is need to disable or enable
            mbToolBar1.SetCommandButtonEnablement("btnCut", false);
            // Each menu item is set to match its toolbar button: cut and delete are off, while
            // paste is on.
            Mnu_Delete.Enabled = false;
            mbToolBar1.SetCommandButtonEnablement("btnPaste", true);
            Mnu_Paste.Enabled = true;
            Btn_View[1].Enabled = false; //Lag
            Btn_View[2].Enabled = false; //Labor Dist
            Btn_View[3].Enabled = false; //View Multiple Pay
            Btn_View[4].Enabled = false; //Accrual View
            // Menus that show details of an existing record are disabled. Template, import, save,
            // job change, period change and sick hours summary stay enabled.
            Mnu_GoToTrans.Enabled = false;
            Mnu_TaxDetail.Enabled = false;
            Mnu_PaygroupDetails.Enabled = false;
            Mnu_WorkCompDetails.Enabled = false;
            Mnu_DirectDepositNetDistribution.Enabled = false;
            Mnu_JobCosts.Enabled = false;
            Mnu_EquipCosts.Enabled = false;
            Mnu_Template.Enabled = true; 
            Mnu_Import.Enabled = true;
            mbToolBar1.SetCommandButtonEnablement("btnSave", true);
            Mnu_Save.Enabled = true; 
            Mnu_ChangeJobForComputedPayroll.Enabled = true;
            Mnu_ChangePeriodForPostedRecords.Enabled = true;
            Mnu_StateSickHoursSummary.Enabled = true;

            // Btn_View[5] is enabled even though view buttons 1 to 4 are disabled.
            Btn_View[5].Enabled = true;

            // Text1[44] and Text1[45] use the same back color rule as Text1[11]. Their text color
            // is reset at the end of this method.
            Text1[44].BackColor = Text1[44].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : this.BackColor;
            Text1[45].BackColor = Text1[45].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : this.BackColor;
            //These globals are used in the computations of paytypes.  They reset for each new record.
            PayRt1 = 0;
            PayRt2 = 0;
            PayRt3 = 0;
            Salary = 0;
            VacDue = 0;
            AccumulatedVacationHours = 0;
            VacationRate = 0;
            EmpPst = 0;
            // The employee and job code strings are emptied alongside the numeric rates above.
            EmpDpt = "";
            EmpSte = "";
            EmpCmp = "";
            EmpGrp = "";
            EmpPrd = 0;
            LstJob = 0;
            JobCert = "";
            JobLcl = "";
            JobDpt = "";
            JobGrp = "";
            JobPcRte = 0;
            LstGrp = 0;
            GrpRt1 = 0;
            GrpRt2 = 0;
            GrpRt3 = 0;
            //------------
            GlobalConstants.JobAct = "";
            GlobalConstants.WndSql = "";
            GlobalConstants.WndSrc = 0;
            ClcDta = "";
            TimDta = "";
            EmpWnd = 0;
            mblnCheckDateValidationMessageDisplayed = false;
            canEditOrVoid = true;
            OriginalCheckDateYear = 0;
            // The original check date, its year and the accepted year-change warning are cleared
            // together, so a year comparison cannot use the previous record's date.
            OriginalCheckDate = string.Empty;
            CheckYearChangedWarningAccepted = false;

            //Reset the Vacation Balance warning label.
            Ebl_Gds();
            // The vacation balance label is both emptied and hidden, so no stale balance warning
            // shows for the new record.
            lblVacationBalance.Text = string.Empty;
            lblVacationBalance.Visible = false;

            // Both ACA pay period bounds return to null, the same state as when the form is
            // created.
            payPeriodStartForACAHours = null;
            payPeriodEndForACAHours = null;

            // The text color goes back to WindowText on all four fields, replacing any other color
            // left from the previous record.
            Text1[44].ForeColor = SystemColors.WindowText;
            Text1[45].ForeColor = SystemColors.WindowText;
            Text1[51].ForeColor = SystemColors.WindowText;
            Text1[52].ForeColor = SystemColors.WindowText;
        }

        #endregion
    }
}
