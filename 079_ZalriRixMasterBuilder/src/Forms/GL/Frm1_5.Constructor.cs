/*
 * Manages the form's shared default instance and builds the form. The DefInstance getter creates
 * the instance on demand and rebuilds it once the old one is disposed; a flag tells the
 * constructor that it is being built through DefInstance. The constructor lays out the designer
 * controls and then fills the control arrays. Dispose releases the designer components.
 * BlockKeyEntry stops key entry while the security view is showing and can offer to leave that
 * mode.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.Messaging;
using MBConstants = Microsoft.VisualBasic.Constants;
namespace ZalriRix.MasterBuilder.Forms.GL
{
    internal partial class Frm1_5 : VbxForm
    {
        /// <summary>
        /// Shared default instance, created lazily by the DefInstance getter.
        /// </summary>
        private static ZalriRix.MasterBuilder.Forms.GL.Frm1_5 m_vb6FormDefInstance;
        /// <summary>
        /// True only while the getter is running the constructor, so the constructor registers
        /// itself as the default.
        /// </summary>
        private static bool m_InitializingDefInstance;
        public static ZalriRix.MasterBuilder.Forms.GL.Frm1_5 DefInstance
        {
            get
            {
                // A disposed form counts as missing, so the next access after closing the form
                // gets a new one.
                if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
                {
                    m_InitializingDefInstance = true;
                    m_vb6FormDefInstance = new ZalriRix.MasterBuilder.Forms.GL.Frm1_5();
                    m_InitializingDefInstance = false;
                    m_vb6FormDefInstance.mHasDefInstance = true;
                }
                return m_vb6FormDefInstance;
            }
            set
            {
                // Assigns without checks; assigning null makes the next get build a fresh
                // instance.
                m_vb6FormDefInstance = value;
            }
        }
        private string AtcFld = string.Empty;
        private string TblNme = string.Empty;
        private string FldStr = string.Empty;
        /// <summary>
        /// These arrays start empty, so code reading them gets a Length of zero rather than a null.
        /// </summary>
        private decimal[] RcdNum = new decimal[0];
        private decimal[] TrnNum = new decimal[0];
        private string[] TrnDate = new string[0];
        private decimal[] Amt = new decimal[0];
        private int[] ChkSts = new int[0];
        private decimal[] Source = new decimal[0];
        private int[] Category = new int[0];
        private string formBasicCaption = string.Empty;
        private ContextMenuStrip popup = new ContextMenuStrip();
        private List<Control> otherGridControls = new List<Control>();
        private Dictionary<int, decimal> existingStausChanged = new Dictionary<int, decimal>();
        private Dictionary<int, Tuple<decimal, string>> existingAccountChanged = new Dictionary<int, Tuple<decimal, string>>();
        /// <summary>
        /// Field initializers run before the constructor body, so these fixed-size arrays exist
        /// before the Initialize calls fill them.
        /// </summary>
        public Button[] Btn_Grd = new Button[14];
        public Button[] Btn_Gtx = new Button[2];
        public Button[] Btn_Sht = new Button[1];
        public Button[] Btn_View = new Button[4];
        public Button[] Btn_Wnd = new Button[1];
        public Label[] Label3 = new Label[2];
        public Label[] Label4 = new Label[2];
        public Label[] Label5 = new Label[2];
        public ToolStripItem[] Mnu_Pop = new ToolStripItem[1];
        public VbxTextBox[] Text1 = new VbxTextBox[5];

        public Frm1_5()
        {
            // Only the first instance can become the default; later instances leave it alone.
            if (m_vb6FormDefInstance == null)
            {
                if (m_InitializingDefInstance)
                {
                    m_vb6FormDefInstance = this;
                }
                else
                {
                    // Assembly.EntryPoint is null when there is no managed entry point, and the
                    // empty catch ignores the resulting exception.
                    try
                    {
                        //For the start-up form, the first instance created is the default instance.
                        if (System.Reflection.Assembly.GetExecutingAssembly().EntryPoint.DeclaringType == this.GetType())
                        {
                            m_vb6FormDefInstance = this;
                        }
                    }
                    catch
                    {
                    }
                }
            }
            //This call is required by the Windows Form Designer.
            InitializeComponent();
            // These run after InitializeComponent, in this order.
            InitializeText1();
            InitializeBtn_Grd();
            InitializeMnu_Pop();
            InitializeLabel5();
            InitializeBtn_View();
            InitializeBtn_Gtx();
            InitializeBtn_Wnd();
            InitializeBtn_Sht();
            InitializeLabel3();
            InitializeLabel4();
        }
        //Form overrides dispose to clean up the component list.
        [DebuggerNonUserCode()]
        protected override void Dispose(bool Disposing)
        {
            if (Disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(Disposing);
        }
        #region Event Handlers
        /// <summary>
        /// Returns true when the caller should reject the key. With the security view showing and
        /// focus off Text1[0], a KeyAscii of 65 is blocked. Code 118 and any key typed in Text1[0]
        /// are still allowed.
        /// </summary>
        private bool BlockKeyEntry(object sender, int KeyAscii, bool showMessage)
        {
            if (IsShowingSecurity && ActiveControl != Text1[0] && KeyAscii != 118)
            {
                if (showMessage)
                {
                    DialogResult userResponse = MBMessageBox.mbMsgBox("Reminder: Entry cannot be done" + " while viewing security.\n\nDo you want to exit this mode and return to" + " normal entry mode?", MBConstants.vbYesNo);
                    if (userResponse == DialogResult.Yes)
                    {
                        // Raises the menu item's click handler. The method still returns true
                        // afterwards, so the key that prompted the message stays blocked.
                        Mnu_ViewSecurity.PerformClick();
                    }
                }
                return true;
            }
            return false;
        }
        #endregion
    }
}
