/*
 * Sets up the project-management form instance: field initializers compute DPI-scaled layout
 * sizes, create the helper objects and history lists, and allocate fixed-size control arrays
 * before the constructor body runs. The constructor may register this instance as the shared
 * default instance, then runs the designer's InitializeComponent inside the
 * isInitializingComponent flag. After that it calls a fixed sequence of Initialize methods for the
 * control arrays. Dispose releases the designer's component container before handing off to the
 * base form.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using Sage.Foundation;
using Sage.Foundation.Hosting;
using System.Diagnostics;
using System.Windows.Forms;
using ZalriRix.MasterBuilder.Forms.AccountsPayable;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.CodePort.Storage;
using ZalriRix.MasterBuilder.Forms;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.Forms.ImportExport;
using ZalriRix.MasterBuilder.Forms.SalesOrderProcessing;
using ZalriRix.MasterBuilder.UIManagement;
using ClosedXML;
using ZalriRix.NumberUtilities;
using ZalriRix.StringUtilities;

namespace ZalriRix.MasterBuilder.Forms.ProjectManagement {
    internal partial class Frm6_11_1 : VbxForm {
        /// <summary>
        /// Each layout size is a design-time pixel count times GlobalConstants.dpiFactor, truncated
        /// by the int cast; at a factor of 1.25, 980 becomes 1225 and 91.0 * 1.25 = 113.75 becomes
        /// 113. The values are fixed at construction and do not follow later changes to the factor.
        /// </summary>
        private int formDesignWidth = (int)(980d * GlobalConstants.dpiFactor);
        private int textBoxDesignWidth = (int)(200d * GlobalConstants.dpiFactor);
        private int mediumTextBoxDesignWidth = (int)(160d * GlobalConstants.dpiFactor);
        private int smallTextBoxDesignWidth = (int)(100d * GlobalConstants.dpiFactor);
        private int zipTextBoxDesignWidth = (int)(90d * GlobalConstants.dpiFactor);
        private int footerTextBoxDesignWidth = (int)(110d * GlobalConstants.dpiFactor);
        private int spaceBeforeColumnTwo = (int)(140d * GlobalConstants.dpiFactor);
        private int spaceBeforeColumnThree = (int)(125d * GlobalConstants.dpiFactor);
        private int spaceBetweenCheckBoxes = (int)(91d * GlobalConstants.dpiFactor);
        private int spaceBeforeSecondFooterColumn = (int)(78d * GlobalConstants.dpiFactor);
        private int spaceBeforeThirdFooterColumn = (int)(84d * GlobalConstants.dpiFactor);
        private int spaceBeforeFourthFooterColumn = (int)(84d * GlobalConstants.dpiFactor);
        private int spaceBeforeLastFooterColumn = (int)(88d * GlobalConstants.dpiFactor);
        /// <summary>
        /// These string fields start as empty strings rather than null.
        /// </summary>
        private string ThsFle = string.Empty;
        private string LstRcd = string.Empty;
        private string QryFil = string.Empty;
        private string CpyTxt = string.Empty;
        private string RouGrd = string.Empty;
        private string CostCd = string.Empty;
        private string EntDta = string.Empty;
        private string Part = string.Empty;
        private string CostTy = string.Empty;
        private string DftCode = string.Empty;
        private string DftType = string.Empty;
        private string formBasicCaption = string.Empty;
        /// <summary>
        /// Each form instance gets its own helpers, history lists and user-defined-field managers,
        /// so nothing here is shared between instances.
        /// </summary>
        private DropManager _dropMan = new DropManager();
        private ContextMenuStrip popup = new ContextMenuStrip();
        private List<FieldChange> headerHistories = new List<FieldChange>();
        private List<FieldChange> gridHistories = new List<FieldChange>();
        private UDFManager _udfMan = new UDFManager();
        private UDFManager _copyUDMan = new UDFManager();
        private UserDefinedFields customFields = new UserDefinedFields();
        /// <summary>
        /// Both arrays have ten slots whose elements stay null until assigned.
        /// </summary>
        private string[] TaxDistrictCostTypeTaxable = new string[10];
        private string[] JobCostTypeTaxable = new string[10];
        #region initializations of control arrays
        /// <summary>
        /// Array lengths are fixed here; for example Text1 accepts indices 0 through 33, and every
        /// slot is null until code stores a control in it.
        /// </summary>
        public VbxPictureBox[] Btn_Find = new VbxPictureBox[1];
        public System.Windows.Forms.Button[] Btn_Gtx = new Button[2];
        public System.Windows.Forms.Button[] Btn_Sht = new Button[1];
        public System.Windows.Forms.Button[] Btn_View = new Button[5];
        public System.Windows.Forms.Button[] Btn_Wnd = new Button[1];
        public VbxCheckBox[] Check1 = new VbxCheckBox[3];
        public System.Windows.Forms.Button[] Cmb_Lst = new Button[2];
        public System.Windows.Forms.ToolStripItem[] Mnu_Pop = new ToolStripItem[1];
        public VbxComboBox[] ReqPrpCmb = new VbxComboBox[3];
        public VbxTextBox[] Text1 = new VbxTextBox[34];
        #endregion

        public Frm6_11_1() : base() {
            // A default instance is claimed only while none exists, so later instances never
            // replace the first one registered.
            if (m_vb6FormDefInstance == null) {
                if (m_InitializingDefInstance) {
                    m_vb6FormDefInstance = this;
                } else {
                    try {
                        //For the start-up form, the first instance created is the default instance.
                        if (System.Reflection.Assembly.GetExecutingAssembly().EntryPoint.DeclaringType == this.GetType()) {
                            m_vb6FormDefInstance = this;
                        }
                    }
                    catch(System.Exception ex)
                    {
                        // Any exception from the entry-point check is logged and swallowed, so
                        // construction goes on without registering a default instance.
                        Sage.Diagnostics.Log.Exception(ex, "", "");
                    }
                }
            }

            //This call is required by the Windows Form Designer.
            isInitializingComponent = true;
            InitializeComponent();
            isInitializingComponent = false;

            // This sequence runs only after InitializeComponent has returned and
            // isInitializingComponent has been reset to false.
            InitializeReqPrpCmb();
            InitializeCmb_Lst();
            InitializeMnu_Pop();
            InitializeBtn_Find();
            InitializeBtn_View();
            InitializeBtn_Gtx();
            InitializeCheck1();
            InitializeBtn_Wnd();
            InitializeBtn_Sht();
            InitializeText1();

        }

        //Form overrides dispose to clean up the component list.
        [DebuggerNonUserCode()]
        protected override void Dispose(bool Disposing) {
            // Only an explicit dispose (Disposing true) releases the component container; a false
            // call skips it.
            if (Disposing) {
                if (components != null) {
                    components.Dispose();
                }
            }
            // The base form's Dispose runs in both cases, after the component container has been
            // handled.
            base.Dispose(Disposing);
        }

    }
}
