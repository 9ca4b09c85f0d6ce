/*
 * Manages a record-entry form's security view, its shared default instance, DPI-scaled layout
 * widths, working state fields, control arrays and construction. Turning security view on first
 * settles any unsaved edits through a save, discard or cancel prompt. It then sets the security
 * flag together on the form, the UDF manager and, when shown, the custom-fields panel. Turning it
 * off clears those flags and either starts a new record or reloads the current one. The
 * DefInstance getter and the constructor share m_InitializingDefInstance, so an instance built by
 * the getter is registered as the default while it is being constructed.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using NorveTor.SQL;
using Sage.Diagnostics;
using Sage.Reporting;
using ZalriRix.BusinessLogic.ProjectManagement;
using ZalriRix.BusinessLogic.SecurityManagement;
using ZalriRix.BusinessLogic.TelemetryReport;
using ZalriRix.Compatibility.FileIndexFactory;
using ZalriRix.DataAccess;
using ZalriRix.DrillDown;
using ZalriRix.DrillDown.Descriptors;
using ZalriRix.Messaging;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Common;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.SecurityManagement;
using ZalriRix.StringUtilities;
using ZalriRix.MasterBuilder.Forms.PrintLog;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.ProjectActivityCenter.Forms;
using Sage.ExceptionUtilities;
using Sage.WBS.Common.Contract.DTO.JobCost;
using Sage.WBS.JobCosts.Communication;

namespace ZalriRix.MasterBuilder.Forms.ProjectManagement
{
	internal partial class Frm6_6_1 : VbxForm
	{
        #region friendly methods

        #region private event handlers
        /// <summary>
        /// Checked is read as the requested state: true enters security view and false leaves it,
        /// so every early return that cancels entry also sets Checked back to false.
        /// </summary>
        private void Mnu_ViewSecurity_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            {
                if (Mnu_ViewSecurity.Checked == true)
                {
                    // Field history is switched off first by clicking its own menu item, so its
                    // handler runs before security indicators are applied.
                    if (IsShowingFieldHistory == true)
                    {
                        Mnu_ViewFieldHistory.PerformClick();
                    }
                    // A nonzero result means unsaved edits, and the user must resolve them before
                    // security view is entered.
                    if (this.IsRecordChanged() != 0)
                    {
                        // The record number is parsed from the first text box before any save,
                        // discard or new-record action, so the same record can be reloaded
                        // afterwards.
                        decimal tmpRecNumber = MBString.Str_Num_Val(Text1[0].Text);
                        // This character is placed before each of the three choices listed in the
                        // message.
                        char ch = Convert.ToChar(8226);
                        string MsgTxt = "This record contains unsaved changes. Do you want to save " +
                                        "these changes before viewing security?" + "\n\n   " + ch + " Click Yes" +
                                        " to save your changes.\n   " + ch + " Click No to discard " +
                                        "your changes.\n   " + ch + " Click Cancel to return to the record without" +
                                        " viewing security.";
                        // The result is cast to DialogResult; any answer other than Yes or No
                        // reaches the final else branch, which cancels.
                        DialogResult rspns = (DialogResult)MBMessageBox.mbMsgBox(MsgTxt, 3);
                        if (rspns == System.Windows.Forms.DialogResult.Yes)
                        {
                            Mnu_Save.PerformClick();
                            // If changes are still pending after the save, the mode is left
                            // unchanged and the unsaved record stays on screen.
                            if (this.IsRecordChanged() != 0)
                            {
                                Mnu_ViewSecurity.Checked = false;
                                return;
                            }
                            // Reloading after a successful save shows the record as stored; the
                            // connection is disposed when the using block ends.
                            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                            {
                                Dsp_Rcd(connection,tmpRecNumber);
                            }
                        }
                        else if (rspns == System.Windows.Forms.DialogResult.No)
                        {
                            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                            {
                                // Discarding reloads the record only if a row with this recnum
                                // exists in ThsFle; otherwise the record was never stored and the
                                // form moves to a new one.
                                if (MiddleMan.RecordExists(connection, ThsFle, tmpRecNumber.ToString(), "recnum") == true)
                                {
                                    Dsp_Rcd(connection,tmpRecNumber);
                                }
                                else
                                {
                                    // Changes is zeroed before New runs, so the discarded edits no
                                    // longer count as pending.
                                    this.Changes = 0;
                                    Mnu_New.PerformClick();
                                }
                            }
                        }
                        else
                        {
                            // Cancel reverts the menu check and leaves the record and its edits as
                            // they were.
                            Mnu_ViewSecurity.Checked = false;
                            return;
                        }
                    }
                    IsShowingSecurity = true;
                    FormManager.SetSecurityIndicators(this, MainMenu1);
                    _udfMan.IsShowingSecurity = true;
                    // The custom-fields panel is updated only for a bolted entry screen whose
                    // panel exists and is visible; otherwise only the UDF manager's flag changes.
                    if (_udfMan.IsBoltedEntryScreen == true && customFields != null && customFields.Visible == true)
                    {
                        customFields.IsShowingSecurity = true;
                        customFields.SetSecurityIndicators();
                    }
                }
                else
                {
                    IsShowingSecurity = false;
                    FormManager.ClearSecurityIndicators(this, MainMenu1);
                    _udfMan.IsShowingSecurity = false;
                    if (_udfMan.IsBoltedEntryScreen == true && customFields != null && customFields.Visible == true)
                    {
                        customFields.IsShowingSecurity = false;
                        customFields.ClearSecurityIndicators();
                    }
                    // With the first text box enabled the form starts a new record; otherwise the
                    // record it names is reloaded, for example text "125" reloads record 125.
                    if (Text1[0].Enabled == true)
                    {
                        Mnu_New.PerformClick();
                    }
                    else
                    {
                        using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                        {
                            Dsp_Rcd(connection,MBString.Str_Num_Val(Text1[0].Text));
                        }
                    }
                }
            }
        }
        #endregion
        #region static methods

        /// <summary>
        /// Returns one shared form, creating a new one when none exists or the previous one has
        /// been disposed.
        /// </summary>
        public static ZalriRix.MasterBuilder.Forms.ProjectManagement.Frm6_6_1 DefInstance
        {
            get
            {
                if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
                {
                    // The flag is raised only while the constructor runs, so the constructor
                    // stores this new object as the default instance.
                    m_InitializingDefInstance = true;
                    m_vb6FormDefInstance = new ZalriRix.MasterBuilder.Forms.ProjectManagement.Frm6_6_1();

                    m_InitializingDefInstance = false;
                    // mHasDefInstance marks this object as the one created through the getter.
                    m_vb6FormDefInstance.mHasDefInstance = true;
                }
                return m_vb6FormDefInstance;
            }
            // The setter stores any value without checks; storing null makes the next get build a
            // fresh form.
            set
            {
                m_vb6FormDefInstance = value;
            }
        }


        #endregion
        #endregion
        #region friendly constants

        /// <summary>
        /// Each width is a design size multiplied by dpiFactor and truncated to int once per
        /// instance, for example 940 at a factor of 1.5 gives 1410.
        /// </summary>
        private int formDesignWidth = (int)(940 * GlobalConstants.dpiFactor);
        private int formDesignMinimumWidth = (int)(800 * GlobalConstants.dpiFactor);
        private int textBoxDesignWidth = (int)(200 * GlobalConstants.dpiFactor);
        private int mediumTextBoxDesignWidth = (int)(125 * GlobalConstants.dpiFactor);
        private int footerFieldMininumSize = (int)(72 * GlobalConstants.dpiFactor);
        private int zipTextBoxDesignWidth = (int)(90 * GlobalConstants.dpiFactor);
        private int spaceBeforeColumnTwo = (int)(130 * GlobalConstants.dpiFactor);
        private int spaceBeforeColumnThree = (int)(110 * GlobalConstants.dpiFactor);
        private int spaceBeforeSecondFooterColumn = (int)(80 * GlobalConstants.dpiFactor);
        private int spaceBeforeSecondCanadaFooterColumn = (int)(68 * GlobalConstants.dpiFactor);
        private int spaceBeforeThirdFooterColumn = (int)(68 * GlobalConstants.dpiFactor);
        private int spaceBeforeThirdCanadaFooterColumn = (int)(80 * GlobalConstants.dpiFactor);
        private int spaceBeforeFourthFooterColumn = (int)(76 * GlobalConstants.dpiFactor);
        private int spaceBeforeLastFooterColumn = (int)(88 * GlobalConstants.dpiFactor);
        private int maximumLabelExpansionAmount = (int)(32 * GlobalConstants.dpiFactor);

        #endregion
        #region private properties
        #endregion
        #region private fields

        /// <summary>
        /// ThsFle names the file passed to RecordExists when a discarded record is checked; it
        /// starts empty.
        /// </summary>
        private string ThsFle = "";
        private string OrgSchd = "";
        private string LstRcd = "";
        private string QryFil = "";
        private string CpyTxt = "";
        private string EntDta = "";

        //Drillin variables
        string CostCd = "";
        string CostTy = "";
        string VndDftTyp = "";
        string VndDftCde = "";
        string VndDftAct = "";
        private string formBasicCaption = string.Empty;

        /// <summary>
        /// These helpers and history lists are created with the form, so no null check is needed
        /// before using them.
        /// </summary>
        private DropManager _dropMan = new DropManager();
        private ContextMenuStrip popup = new ContextMenuStrip();
        private List<FieldChange> headerHistories = new List<FieldChange>();
        private List<FieldChange> gridHistories = new List<FieldChange>();
        /// <summary>
        /// _udfMan carries the form's security flag to user-defined fields; _copyUDMan is a
        /// separate manager instance.
        /// </summary>
        private ZalriRix.MasterBuilder.UIManagement.UDFManager _udfMan = new ZalriRix.MasterBuilder.UIManagement.UDFManager();
        private ZalriRix.MasterBuilder.UIManagement.UDFManager _copyUDMan = new ZalriRix.MasterBuilder.UIManagement.UDFManager();

        /// <summary>
        /// customFields is created eagerly, yet the security handler still checks it for null and
        /// visibility before use.
        /// </summary>
        ZalriRix.MasterBuilder.Forms.Common.UserDefinedFields customFields =
           new ZalriRix.MasterBuilder.Forms.Common.UserDefinedFields();

        #endregion

        /// <summary>
        /// Both arrays have ten slots, each null until assigned.
        /// </summary>
        private string[] TaxDistrictCostTypeTaxable = new string[10];
        private string[] JobCostTypeTaxable = new string[10];

        private string DftJobDept = "";
        private string origJob = "";

        /// <summary>
        /// Control arrays are sized to their slot counts, with Text1 holding 55 boxes; every slot
        /// is null until the constructor's Initialize calls fill them.
        /// </summary>
        public ZalriRix.MasterBuilder.CodePort.Controls.VbxPictureBox[] Btn_Find = new ZalriRix.MasterBuilder.CodePort.Controls.VbxPictureBox[1];
        public System.Windows.Forms.Button[] Btn_Gtx = new System.Windows.Forms.Button[2];
        public System.Windows.Forms.Button[] Btn_Sht = new System.Windows.Forms.Button[1];
        public System.Windows.Forms.Button[] Btn_View = new System.Windows.Forms.Button[5];
        public System.Windows.Forms.Button[] Btn_Wnd = new System.Windows.Forms.Button[1];
        public ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox[] Check1 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox[3];
        public System.Windows.Forms.Button[] Cmb_Lst = new System.Windows.Forms.Button[2];
        public System.Windows.Forms.ToolStripItem[] Mnu_Pop = new System.Windows.Forms.ToolStripItem[1];
        public ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox[] PchComb = new ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox[3];
        public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox[] Text1 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox[55];


        #region default contructor
        /// <summary>
        /// The default instance is registered before the designer and control-array setup run.
        /// </summary>
        public Frm6_6_1()
        {
            // Registration is attempted only when no default instance exists yet, so later
            // constructions never replace it here.
            if (m_vb6FormDefInstance == null)
            {
                if (m_InitializingDefInstance)
                {
                    m_vb6FormDefInstance = this;
                }
                else
                {
                    // When the form is the assembly's start-up type, its first instance becomes
                    // the default; any exception here, including a null EntryPoint, is logged and
                    // construction continues.
                    try
                    {
                        //For the start-up form, the first instance created is the default instance.
                        if (System.Reflection.Assembly.GetExecutingAssembly().EntryPoint.DeclaringType == this.GetType())
                        {
                            m_vb6FormDefInstance = this;
                        }
                    }
                    catch (Exception exc)
                    {
                        Log.Exception(exc, "", "");
                    }
                }
            }
            //This call is required by the designer.
            InitializeComponent();
            // These calls fill the control arrays declared above, after the designer has built the
            // form's controls.
            InitializeCmb_Lst();
            InitializeMnu_Pop();
            InitializeBtn_Find();
            InitializeBtn_View();
            InitializeBtn_Gtx();
            InitializeCheck1();
            InitializeBtn_Wnd();
            InitializeBtn_Sht();
            InitializePchComb();
            InitializeText1();
        }
        #endregion
        #region finalize
        [System.Diagnostics.DebuggerNonUserCode]
        protected override void Dispose(bool Disposing)
        {
            // Designer components are released only on an explicit dispose; base.Dispose runs in
            // both cases.
            if (Disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(Disposing);
        }
        #endregion
    }
}
