/*
 * Holds the form's construction-time state and its startup and shutdown logic. Layout sizes are
 * scaled by the DPI factor, and the control arrays, working strings and change-history lists are
 * created when the instance is built. The constructor decides whether this instance becomes the
 * shared default instance. It then builds the designer controls and fills the control arrays.
 * DefInstance lazily creates that shared instance, and IsAccountInactive checks grid lines against
 * ledger records before a post.
 */
using ZalriRix.MasterBuilder.CodePort.ByRefModifier;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.UIManagement;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ZalriRix.MasterBuilder.Business_Integration.Business;
using ZalriRix.DataAccess;
using NorveTor.Core;

namespace ZalriRix.MasterBuilder.Forms.Service
{
    partial class Frm11_2
    {
        /// <summary>
        /// Each design size is multiplied by the DPI factor and truncated to an integer, so a
        /// dpiFactor of 1.25 turns 972 into 1215 pixels.
        /// </summary>
        private int formDesignWidth = (int)(972 * GlobalConstants.dpiFactor);
        private int formDesignMinimumWidth = (int)(800 * GlobalConstants.dpiFactor);
        private int textBoxDesignWidth = (int)(200 * GlobalConstants.dpiFactor);
        private int mediumTextBoxDesignWidth = (int)(150 * GlobalConstants.dpiFactor);
        private int footerFieldMininumSize = (int)(66 * GlobalConstants.dpiFactor);
        private int largeTextBoxDesignWidth = (int)(250 * GlobalConstants.dpiFactor);
        private int zipTextBoxDesignWidth = (int)(140 * GlobalConstants.dpiFactor);
        private int markupOverrideTextBoxDesignWidth = (int)(120 * GlobalConstants.dpiFactor);
        private int spaceBeforeColumnTwo = (int)(116 * GlobalConstants.dpiFactor);
        private int spaceBeforeColumnThree = (int)(128 * GlobalConstants.dpiFactor);
        private int spaceBeforeLocationTabColumnTwo = (int)(152 * GlobalConstants.dpiFactor);
        private int spaceBeforeInsuranceTabColumnTwo = (int)(164 * GlobalConstants.dpiFactor);
        private int rightMarginOnDispatchTab = (int)(60 * GlobalConstants.dpiFactor);
        private int smallSpaceBetweenInvoiceDetailsColumns = (int)(4 * GlobalConstants.dpiFactor);
        private int largeSpaceBetweenInvoiceDetailsColumns = (int)(20 * GlobalConstants.dpiFactor);
        private int spaceBeforeSecondFooterColumn = (int)(76 * GlobalConstants.dpiFactor);
        private int spaceBeforeThirdFooterColumn = (int)(80 * GlobalConstants.dpiFactor);
        private int spaceBeforeFourthFooterColumn = (int)(96 * GlobalConstants.dpiFactor);
        private int spaceBeforeLastFooterColumn = (int)(100 * GlobalConstants.dpiFactor);
        /// <summary>
        /// The Canada footer spacings are a separate set from the general footer spacings above, so
        /// changing one set does not move the other layout.
        /// </summary>
        private int spaceBeforeSecondCanadaFooterColumn = (int)(84 * GlobalConstants.dpiFactor);
        private int spaceBeforeThirdCanadaFooterColumn = (int)(84 * GlobalConstants.dpiFactor);
        private int spaceBeforeFourthCanadaFooterColumn = (int)(84 * GlobalConstants.dpiFactor);
        private int spaceBeforeLastCanadaFooterColumn = (int)(112 * GlobalConstants.dpiFactor);
        private int maximumLabelExpansionAmount = (int)(32 * GlobalConstants.dpiFactor);

        /// <summary>
        /// Each array's length fixes the valid index range, so Text1 accepts indices 0 to 123 and
        /// Label1 accepts 0 to 33. Slots start out null until they are assigned.
        /// </summary>
        public ZalriRix.MasterBuilder.CodePort.Controls.VbxPictureBox[] Btn_Find = new ZalriRix.MasterBuilder.CodePort.Controls.VbxPictureBox[1];

        public System.Windows.Forms.Button[] Btn_Gtx = new System.Windows.Forms.Button[3];

        public System.Windows.Forms.Button[] Btn_Sht = new System.Windows.Forms.Button[1];

        public System.Windows.Forms.Button[] Btn_Wnd = new System.Windows.Forms.Button[1];

        public System.Windows.Forms.Button[] Cmb_Lst = new System.Windows.Forms.Button[4];

        public System.Windows.Forms.Label[] Label1 = new System.Windows.Forms.Label[34];

        public System.Windows.Forms.ToolStripItem[] Mnu_Pop = new System.Windows.Forms.ToolStripItem[1];

        public ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox[] ServInvComb = new ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox[6];

        public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox[] Text1 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox[124];
        private string ThsFle = string.Empty;
        private string MkupTbl = string.Empty;
        private string ReadTbl = string.Empty;
        private string LstRcd = string.Empty;
        private string QryFil = string.Empty;
        private string CpyTxt = string.Empty;
        private string LstEmp = string.Empty;
        private string EmpLoc = string.Empty;
        private string DftEqp = string.Empty;
        private string ClnSrs = string.Empty;
        private string DscTerm = string.Empty;
        private string DueTerm = string.Empty;
        private string TaxSub = string.Empty;
        private string TaxAct = string.Empty;
        private string NtxAct = string.Empty;
        private string NtxSub = string.Empty;
        private string EntDta = string.Empty;
        private string ClnNum = string.Empty;
        public string DispatchData = string.Empty;
        private string PrtList = string.Empty;
        private string mstrRecNum = string.Empty;
        private string mstrLstDte = string.Empty;
        private string laborPartNumber = string.Empty;
        private DropManager _dropMan = new DropManager();
        private ContextMenuStrip popup = new ContextMenuStrip();
        private bool mSuppressGridImportAssembly = true;
        /// <summary>
        /// Maps each hidden invoice grid column to an integer width, keyed by column so the same
        /// column can be recorded only once.
        /// </summary>
        private Dictionary<InvoiceGridColumn, int> hiddenColumnsAndWidths = new Dictionary<InvoiceGridColumn, int>();
        private UDFManager _udfMan = new UDFManager();
        private UDFManager _copyUDMan = new UDFManager();
        private UserDefinedFields customFields = new UserDefinedFields();
        private string clientAlertNotes = string.Empty;
        public string WorkOrderData = string.Empty;
        private string _exceptionFields = string.Empty;
        string formBasicCaption = string.Empty;

        /// <summary>
        /// Header, schedule grid and invoice grid changes are kept in three separate lists of
        /// FieldChange entries.
        /// </summary>
        List<FieldChange> headerHistories = new List<FieldChange>();
        List<FieldChange> scheduleGridHistories = new List<FieldChange>();
        List<FieldChange> invoiceGridHistories = new List<FieldChange>();

        public Frm11_2()
        {
            // The constructor registers this instance as the default only when none exists. That
            // happens either because the DefInstance getter is building it (the flag is set) or
            // because this form type declares the assembly's entry point. Otherwise the instance
            // stays independent.
            if (m_vb6FormDefInstance == null)
            {
                if (m_InitializingDefInstance)
                {
                    m_vb6FormDefInstance = this;
                }
                else
                {
                    try
                    {
                        // EntryPoint is null when the executing assembly has no entry point.
                        // Reading DeclaringType then throws, the exception is logged, and
                        // construction continues without registering a default.
                        if (System.Reflection.Assembly.GetExecutingAssembly().EntryPoint.DeclaringType == this.GetType())
                        {
                            m_vb6FormDefInstance = this;
                        }
                    }
                    catch (System.Exception ex)
                    {
                        Sage.Diagnostics.Log.Exception(ex, "", "");
                    }
                }
            }
            // InitializeComponent must run first because the following steps read designer-created
            // controls such as SSTab1. SSTab1PreviousTab starts out equal to the tab that is
            // selected after construction.
            InitializeComponent();
            SSTab1PreviousTab = SSTab1.SelectedIndex;
            InitializeLabel1();
            InitializeMnu_Pop();
            InitializeServInvComb();
            InitializeBtn_Find();
            InitializeBtn_Sht();
            InitializeBtn_Gtx();
            InitializeCmb_Lst();
            InitializeBtn_Wnd();
            InitializeText1();
        }

        [System.Diagnostics.DebuggerNonUserCode]
        protected override void Dispose(bool Disposing)
        {
            // The container's components are released only on an explicit dispose; the base class
            // handles the rest in both cases.
            if (Disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(Disposing);
        }

        /// <summary>
        /// Scans Grid2 from row 1 to Rows minus 1, so row 0 is never checked. Only rows whose
        /// column 10 parses to a nonzero number are tested. On the first inactive account or
        /// subaccount found, it shows a message and returns true; it returns false if no row fails.
        /// For example, if row 3 has column 10 set to 5 and column 22 holds an inactive account
        /// 4000, it reports "account 4000 on line# 3" and stops.
        /// </summary>
        private bool IsAccountInactive(NorveTor.SQL.Connection connection)
        {
            decimal aid;

            aid = 0;
            for (var idx = 1; idx <= Grid2.Rows - 1; idx++)
            {
                aid = ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid2.get_TextMatrix(idx, 10));
                if (aid != 0)
                {
                    var account = ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid2.get_TextMatrix(idx, 22));
                    var subAccount = ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid2.get_TextMatrix(idx, 23));
                    // The account is looked up in lgract by recnum only when it is greater than
                    // zero, so zero or non-numeric text skips this check.
                    if (account > 0 && MiddleMan.RecordIsInactive(connection, "lgract", account.ToString(), "recnum"))
                    {
                        VELNENIX.Messaging.MBMessageBox.mbMsgBox("Unable to post. The account " + Grid2.get_TextMatrix(idx, 22) + " on line# " + idx + " is inactive.");
                        return true;
                    }
                    // The subaccount is matched on both recnum and ctract, so whether it counts as
                    // inactive depends on the parent account value. A row with account 0 and a
                    // positive subaccount is still checked, using ctract "0".
                    if (subAccount > 0)
                    {
                        var searchDictionary = new Dictionary<string, string>();
                        searchDictionary.Add("recnum", subAccount.ToString());
                        searchDictionary.Add("ctract", account.ToString());
                        if (MiddleMan.RecordIsInactive(connection, "lgrsub", searchDictionary))
                        {
                            VELNENIX.Messaging.MBMessageBox.mbMsgBox("Unable to post. The subaccount " + Grid2.get_TextMatrix(idx, 23) + " on line# " + idx + " is inactive.");
                            return true;
                        }
                    }
                }
            }
            return false;
        }
        #region "Upgrade Support "
        public static Frm11_2 DefInstance
        {
            get
            {
                // A disposed default instance is replaced by a new one. The flag is set around
                // construction so that the constructor registers itself, and mHasDefInstance marks
                // the instance as the shared one.
                if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
                {
                    m_InitializingDefInstance = true;
                    m_vb6FormDefInstance = new Frm11_2();
                    m_InitializingDefInstance = false;
                    m_vb6FormDefInstance.mHasDefInstance = true;
                }

                return m_vb6FormDefInstance;
            }
            set
            {
                // Assigning a value replaces the shared reference without disposing the previous
                // form.
                m_vb6FormDefInstance = value;
            }
        }

        #endregion
    }
}
