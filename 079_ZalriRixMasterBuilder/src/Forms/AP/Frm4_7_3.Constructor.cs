/*
 * Holds part of a Windows Forms form class: the field declarations, the constructor and the
 * Dispose override. The fields include layout widths scaled by a DPI factor, string state that
 * starts empty, two DropManager instances, public transaction-related strings and fixed-size
 * arrays for groups of controls. The constructor first decides whether this instance becomes the
 * shared default instance. It then builds the designer controls and only afterwards sets up
 * several control arrays. Dispose releases the designer component container before handing off to
 * the base class.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using ZalriRix.MasterBuilder.BusinessObjects;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Common;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.Interfaces;
using ZalriRix.MasterBuilder.NavigationInterfaces;
using ZalriRix.MasterBuilder.Properties;
using ZalriRix.MasterBuilder.SMBMatrix;
using ZalriRix.MasterBuilder.UIInterfaces;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.Application_Settings;

namespace ZalriRix.MasterBuilder.Forms.AP
{
	internal partial class Frm4_7_3 : VbxForm
	{
		#region Fields

		/// <summary>
		/// Each width is a design-time pixel value multiplied by GlobalConstants.dpiFactor, and the
		/// cast truncates the result; for example, a factor of 1.25 turns 795 into 993.75, stored
		/// as 993.
		/// </summary>
		private int formDesignWidth = (int)(795d * GlobalConstants.dpiFactor);
		private int textBoxDesignWidth = (int)(200d * GlobalConstants.dpiFactor);
		private int smallTextBoxDesignWidth = (int)(106d * GlobalConstants.dpiFactor);
		private int comboBoxDesignWidth = (int)(200d * GlobalConstants.dpiFactor);
		private int groupBoxDesignWidth = (int)(395d * GlobalConstants.dpiFactor);
		private int spaceBeforeColumnTwo = (int)(165d * GlobalConstants.dpiFactor);
		private int footerTextBoxDesignWidth = (int)(100d * GlobalConstants.dpiFactor);
		private int spaceBetweenFooterColumns = (int)(92d * GlobalConstants.dpiFactor);
		/// <summary>
		/// These string fields start as empty strings, so they are never null before their first
		/// assignment.
		/// </summary>
		string ThsFle = string.Empty;
		string DptNum = string.Empty;
		string LstRcd = string.Empty;
		string QryFil = string.Empty;
		string CpyTxt = string.Empty;
		JobCosts CrdCst = new JobCosts();
		EquipmentCosts CrdEqp = new EquipmentCosts();
		string DftAcct = string.Empty;
		string DftSubAcct = string.Empty;
		string TmpPthDta = string.Empty;
		string Stock = string.Empty;
		string Part = string.Empty;
		string PartLoc = string.Empty;
		string EntDta = string.Empty;
		string VndCdeDft = string.Empty;
		string VndTypDft = string.Empty;
		/// <summary>
		/// Two separate DropManager objects are created, so state held in one does not affect the
		/// other.
		/// </summary>
		DropManager _dropManAP = new DropManager();
		DropManager _dropManGL = new DropManager();
        string VendorDuplicateInvoiceWarned = string.Empty;
        string mstrOrgSecPay = string.Empty;
		string formBasicCaption = string.Empty;
		string mEntDtaOrder = string.Empty;
		string mEntDtaContract = string.Empty;
        private ContextMenuStrip popup = new ContextMenuStrip();
        public string _AddTranManualPostedDate = string.Empty;
        public string _AddTranDescription = string.Empty;
        public string _AddTranPayee = string.Empty;
        public string _AddTranTransactionNumber = string.Empty;
        public string _AddTranNotes = string.Empty;
        public string _AddTranJob = string.Empty;
        public string _AddTranPhase = string.Empty;
        public string _AddTranGLAccount = string.Empty;
        public string _AddTranSubAccount = string.Empty;
        public string _AddTranTaxCode = string.Empty;
        public string _AddTranWorkOrder = string.Empty;
        public string _AddTranJobCostCode = string.Empty;
        public string _AddTranJobCostType = string.Empty;
        public string _AddTranEquipment = string.Empty;
        public string _AddTranEqpCostCode = string.Empty;
        public string _AddTranEqpCostType = string.Empty;
        public string _AddTranTransactionHash = string.Empty;
		/// <summary>
		/// Keyed by GridColumn, so each column can map to at most one int value.
		/// </summary>
		private Dictionary<GridColumn, int> hiddenColumnsAndWidths = new Dictionary<GridColumn, int>();
		private List<int> taxablePOLines = new List<int>();
		/// <summary>
		/// Each array has a fixed length and holds null entries until assigned; an index at or
		/// beyond its length throws IndexOutOfRangeException.
		/// </summary>
		public Button[] Btn_Dta = new Button[6];
		public Button[] Btn_Gtx = new Button[2];
		public Button[] Btn_Sht = new Button[1];
		public Button[] Btn_View = new Button[5];
		public Button[] Btn_Wnd = new Button[1];
		public VbxCheckBox[] Check1 = new VbxCheckBox[4];
		public Label[] Label1 = new Label[16];
		public ToolStripItem[] Mnu_Pop = new ToolStripItem[1];
		public VbxTextBox[] Text1 = new VbxTextBox[64];
		#endregion
		#region Enums
		#endregion

        public Frm4_7_3()
            : base()
        {
            // A default instance is assigned only when none exists yet, so later instances never
            // replace it.
            if (m_vb6FormDefInstance == null)
            {
                // While the default-instance flag is set, the instance under construction becomes
                // the default.
                if (m_InitializingDefInstance)
                {
                    m_vb6FormDefInstance = this;
                }
                else
                {
                    // Assembly.EntryPoint can be null, for example when the executing assembly has
                    // no entry point; the DeclaringType access then throws, which the catch below
                    // handles.
                    try
                    {
                        //For the start-up form, the first instance created is the default instance.
                        if (System.Reflection.Assembly.GetExecutingAssembly().EntryPoint.DeclaringType == this.GetType())
                        {
                            m_vb6FormDefInstance = this;
                        }
                    }
                    catch (System.Exception ex)
                    {
                        // The exception is logged and swallowed, so construction continues without
                        // setting a default instance.
                        Sage.Diagnostics.Log.Exception(ex, "", "");
                    }
                }
            }
            
            //This call is required by the Windows Form Designer.
            isInitializingComponent = true;
            // isInitializingComponent is true only while this designer setup runs and is reset
            // immediately after it.
            InitializeComponent();
            isInitializingComponent = false;
            //The form needs to be instantiated before this work can be done
            InitializeMnu_Pop();
            // Only Mnu_Pop, Btn_Wnd, Btn_Gtx, Btn_Sht and Text1 are set up here, in that order;
            // Btn_Dta, Btn_View, Check1 and Label1 are not touched by the constructor.
            InitializeBtn_Wnd();
            InitializeBtn_Gtx();
            InitializeBtn_Sht();
            InitializeText1();
        }
        //Form overrides dispose to clean up the component list.
        [System.Diagnostics.DebuggerNonUserCode]
        protected override void Dispose(bool Disposing)
        {
            // The container is disposed only on the explicit Dispose path, where Disposing is
            // true.
            if (Disposing)
            {
                if ((components != null)) { components.Dispose(); }
            }
            // The base class is disposed on both paths, whatever the value of Disposing.
            base.Dispose(Disposing);
        }
	}
}
