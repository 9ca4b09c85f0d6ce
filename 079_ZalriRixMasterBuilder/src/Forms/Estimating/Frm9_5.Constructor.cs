/*
 * Handles the construction, disposal, shared default instance and low-level message handling of an
 * estimating form built from designer controls and control arrays. The constructor runs
 * InitializeComponent and then a fixed series of Initialize calls that fill the public control
 * arrays declared here. WndProc turns clicks on toolbars and menus that arrive while another
 * window is active into real clicks, but only when the user-defined-field panel is showing. It
 * also accepts WM_COPYDATA text for the takeoff object and pastes it. The menu handler helpers
 * attach an F7 key handler to drop-downs that hold tagged items, and that handler applies option
 * security.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Reflection;
using System.Linq;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.BratalinManager;
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Takeoffs;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.Common;
using ZalriRix.MasterBuilder.SQLAccess;
using ZalriRix.MasterBuilder.Forms.Common.GridImportAssembly;
using ClosedXML.Excel;

namespace ZalriRix.MasterBuilder.Forms.Estimating
{
        internal partial class Frm9_5 : CodePort.Controls.VbxForm
        {
            #region Context Menu Window Handle Notification

            /// <summary>
            /// Intercepts messages before the base form sees them. Paths that act on a message
            /// return early, so only unhandled messages reach base.WndProc and the skipBtnCmd
            /// reset.
            /// </summary>
            protected override void WndProc(ref Message m)
            {
                // The parent-notify handling applies only to a bolted entry screen whose custom
                // fields are visible. While that condition holds, the WM_COPYDATA branch below is
                // never tested, so copied takeoff data is passed straight to the base handler
                // instead.
                if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
                {
                    if (m.Msg == WM_PARENTNOTIFY)
                    {
                        // The whole WParam is compared with WM_LBUTTONDOWN. The check also
                        // requires that some other window, not this form, is active, so only
                        // clicks that arrive while focus is elsewhere are redirected.
                        if (m.WParam.ToInt32() == WM_LBUTTONDOWN && Form.ActiveForm != this)
                        {
                            // if coming from a context menu, just simulate a button click on that control
                            Point mousePosition = Cursor.Position;
                            // Converts the screen cursor position to form coordinates so the child
                            // control under the cursor can be found. Each branch below converts it
                            // again into that child's own coordinates.
                            var clientPoint = PointToClient(mousePosition);
                            var clientControl = GetChildAtPoint(clientPoint);

                            if (clientControl is MBToolBar)
                            {
                                var toolBar = clientControl as MBToolBar;
                                clientPoint = toolBar.PointToClient(mousePosition);
                                foreach (var item in toolBar.toolStrip_CommandButtons.Items)
                                {
                                    if (item is ToolStripButton)
                                    {
                                        ToolStripButton commandButton = item as ToolStripButton;
                                        // Command button bounds are relative to their strip, so
                                        // the strip's Left offset is added to test them in toolbar
                                        // coordinates. For example, a button at X=10 in a strip at
                                        // Left=100 is hit for toolbar X from 110 up to 110+Width.
                                        Rectangle clickArea = new Rectangle(commandButton.Bounds.X + toolBar.toolStrip_CommandButtons.Left, commandButton.Bounds.Y,
                                            commandButton.Bounds.Width, commandButton.Bounds.Height);

                                        if (commandButton != null && clickArea.Contains(clientPoint))
                                        {
                                            // Raises a synthetic mouse event through mouse_event
                                            // using the toolbar-relative point, then stops so the
                                            // first matching button wins.
                                            mouse_event(0x2 | 0x4, (uint)clientPoint.X, (uint)clientPoint.Y, 0, 0);
                                            return;
                                        }
                                    }
                                }
                                foreach (var item in toolBar.toolStrip_DataControl.Items)
                                {
                                    if (item is ToolStripButton)
                                    {
                                        ToolStripButton commandButton = item as ToolStripButton;
                                        // Unlike the command strip, data-control buttons are
                                        // tested against their raw Bounds with no strip offset
                                        // added.
                                        if (commandButton.Bounds.Contains(clientPoint))
                                        {
                                            mouse_event(0x2 | 0x4, (uint)clientPoint.X, (uint)clientPoint.Y, 0, 0);
                                            return;
                                        }
                                    }
                                }
                            }
                            else if (clientControl is MenuStrip)
                            {
                                var menuStrip = clientControl as MenuStrip;
                                clientPoint = menuStrip.PointToClient(mousePosition);
                                foreach (var item in menuStrip.Items)
                                {
                                    if (item is ToolStripMenuItem)
                                    {
                                        ToolStripMenuItem menuItem = item as ToolStripMenuItem;
                                        if (menuItem.Bounds.Contains(clientPoint))
                                        {
                                            // An item with children opens its drop-down instead of
                                            // firing a click, so the user can still choose a
                                            // submenu entry.
                                            if (menuItem.HasDropDownItems)
                                                menuItem.ShowDropDown();
                                            else
                                                menuItem.PerformClick();
                                            return;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                else if (m.Msg == WM_COPYDATA && etkoID > 0)
                {
                    // The sender's payload is unpacked from LParam. Only cbData bytes of lpData
                    // are read as ANSI text, so the data does not need a terminating null.
                    COPYDATASTRUCT mystr = (COPYDATASTRUCT)m.GetLParam(typeof(COPYDATASTRUCT));

                    ETkoInfc.ETkoObject etkoObj = this.etkoObj;
                    string tmpstr = Marshal.PtrToStringAnsi(mystr.lpData, mystr.cbData);
                    // The text is loaded into the form's takeoff object before eTakeoffPaste runs,
                    // and the message is then treated as handled.
                    etkoObj.LoadFromStrm(ref tmpstr);
                    eTakeoffPaste();
                    return;
                }

                base.WndProc(ref m);

                // Cleared after every message that reaches base handling. Messages that return
                // early above leave the flag unchanged.
                skipBtnCmd = false;
            }
            #endregion

            #region ToolStrip handler

            // Add a handler for each ToolStripMenuItem   
            private void AddMenuItemHandlers(ToolStripMenuItem menuItem)
            {
                // Walks the menu tree recursively. A branch item is descended into, and a leaf
                // with a non-null Tag marks its parent drop-down as needing the F7 handler.
                // Separators and non-menu items are skipped.
                for (int i = 0; i < menuItem.DropDownItems.Count; i++)
                {
                    if (!(menuItem.DropDownItems[i] is ToolStripSeparator) && menuItem.DropDownItems[i] is ToolStripMenuItem)
                    {
                        if (((ToolStripDropDownItem)menuItem.DropDownItems[i]).DropDownItems.Count > 0)
                        {
                            AddMenuItemHandlers((ToolStripMenuItem)menuItem.DropDownItems[i]);
                        }
                        else
                        {
                            if (menuItem.DropDownItems[i].Tag != null)
                            {
                                // Unsubscribing before subscribing keeps at most one copy of the
                                // handler on the drop-down. With three tagged leaves, or with
                                // repeated calls, the drop-down still ends with a single handler.
                                menuItem.DropDown.KeyDown -= new KeyEventHandler(DropDownItem_KeyDown);
                                menuItem.DropDown.KeyDown += new KeyEventHandler(DropDownItem_KeyDown);
                            }
                        }
                    }
                }
            }

            // Remove each added handler
            private void RemoveMenuItemHandlers(ToolStripMenuItem menuItem)
            {
                // Mirrors AddMenuItemHandlers on the same tree, so it reaches exactly the
                // drop-downs that method could have subscribed. Removing from a drop-down that has
                // no handler has no effect.
                for (int i = 0; i < menuItem.DropDownItems.Count; i++)
                {
                    if (!(menuItem.DropDownItems[i] is ToolStripSeparator) && menuItem.DropDownItems[i] is ToolStripMenuItem)
                    {
                        if (((ToolStripDropDownItem)menuItem.DropDownItems[i]).DropDownItems.Count > 0)
                        {
                            RemoveMenuItemHandlers((ToolStripMenuItem)menuItem.DropDownItems[i]);
                        }
                        else
                        {
                            if (menuItem.DropDownItems[i].Tag != null)
                            {
                                menuItem.DropDown.KeyDown -= new KeyEventHandler(DropDownItem_KeyDown);
                            }
                        }
                    }
                }
            }
            #endregion
            /// <summary>
            /// Reacts only to F7. Every other key returns at once and keeps the default drop-down
            /// behaviour.
            /// </summary>
            private void DropDownItem_KeyDown(Object sender, KeyEventArgs e)
            {
                if (e.KeyCode != Keys.F7) 
                    return; 

                // The sender is the drop-down of a ToolStripMenuItem, which is the only place
                // AddMenuItemHandlers attaches this handler, so the cast holds.
                var menu = (ToolStripDropDownMenu)sender;
                FormManager.SetOptionSecurity(menu);
            }
            /// <summary>
            /// Lazily provides one shared form. A new instance is created whenever none exists or
            /// the previous one was disposed.
            /// </summary>
            public static Frm9_5 DefInstance
            {
                get
                {
                    if (m_vb6FormDefInstance == null ||
                        m_vb6FormDefInstance.IsDisposed)
                    {
                        // The flag tells the constructor that it is being run for the default
                        // instance, so the constructor assigns itself to m_vb6FormDefInstance. The
                        // flag is cleared again straight afterwards.
                        m_InitializingDefInstance = true;
                        m_vb6FormDefInstance = new Frm9_5();
                        m_InitializingDefInstance = false;
                        m_vb6FormDefInstance.mHasDefInstance = true;
                    }
                    return m_vb6FormDefInstance;
                }

                set
                {
                    // Lets callers replace or clear the shared instance. Assigning null makes the
                    // next get build a fresh form.
                    m_vb6FormDefInstance = value;
                }
            }

            /// <summary>
            /// Design sizes are scaled by the DPI factor and truncated to whole pixels. With a
            /// factor of 1.25, 976 becomes 1220 and 200 becomes 250.
            /// </summary>
            int formDesignWidth = (int)(976 * ZalriRix.MasterBuilder.GlobalConstants.dpiFactor);
            int textBoxDesignWidth = (int)(200 * ZalriRix.MasterBuilder.GlobalConstants.dpiFactor);
            int comboBoxDesignWidth = (int)(200 * ZalriRix.MasterBuilder.GlobalConstants.dpiFactor);
            int groupBoxDesignHeight = (int)(134 * ZalriRix.MasterBuilder.GlobalConstants.dpiFactor);
            int spaceBetweenColumns_DetailsTab = (int)(80 * ZalriRix.MasterBuilder.GlobalConstants.dpiFactor);
            int spaceBetweenColumns_InsuranceTab = (int)(46 * ZalriRix.MasterBuilder.GlobalConstants.dpiFactor);

            public string GrdVewRtn = string.Empty;
            public string UpdVndPrc = string.Empty;

            string templateName = string.Empty;
            List<TemplateBidItem> templateItems = new List<TemplateBidItem>();
            List<TemplatePhase> templatePhases = new List<TemplatePhase>();
            List<TemplateGrid> templateGrids = new List<TemplateGrid>();
            /// <summary>
            /// Ten overhead and ten profit rate slots are held as strings for the selected
            /// template.
            /// </summary>
            string[] templateOverheadRates = new string[10];
            string[] templateProfitRates = new string[10];

            Dictionary<string, string> taxEntites = new Dictionary<string, string>();
            Dictionary<string, decimal> taxRates = new Dictionary<string, decimal>();
            Dictionary<string, string> assems = new Dictionary<string, string>();
            Dictionary<string, string> parts = new Dictionary<string, string>();
            Dictionary<string, string> tax = new Dictionary<string, string>();
            Dictionary<string, string> vendors = new Dictionary<string, string>();
            Dictionary<string, string> codes = new Dictionary<string, string>();
            Dictionary<string, string> types = new Dictionary<string, string>();
            Dictionary<string, string> tasks = new Dictionary<string, string>();
            Dictionary<string, string> locs = new Dictionary<string, string>();

            #region varialbes
            string ThsFle = string.Empty;
            string LstRcd = string.Empty;
            string QryFil = string.Empty;
            string PftOvr = string.Empty;
            string TaxDst = string.Empty;
            string EntDta = string.Empty;
            string VewNme = string.Empty;
            string DftVew = string.Empty;

            /// <summary>
            /// Twelve calculated currency values, all zero until filled.
            /// </summary>
            decimal[] mcurCalcValue = new decimal[12];
            #endregion

            string laborPartNumber = string.Empty;

            ZalriRix.MasterBuilder.UIManagement.DropManager _dropMan = new ZalriRix.MasterBuilder.UIManagement.DropManager();
            ContextMenuStrip popup = new ContextMenuStrip();

            public TakeoffGrid Grid_Data = new TakeoffGrid();

            public System.Collections.Generic.Dictionary<decimal, ZalriRix.MasterBuilder.Takeoffs.VendorRates> vendorRates = new Dictionary<decimal, ZalriRix.MasterBuilder.Takeoffs.VendorRates>();

            private int jobKey = -1;

            private ZalriRix.MasterBuilder.UIManagement.UDFManager _udfMan = new ZalriRix.MasterBuilder.UIManagement.UDFManager();

            UserDefinedFields customFields = new UserDefinedFields();
            List<FieldChange> headerHistories = new List<FieldChange>();
            List<FieldChange> gridHistories = new List<FieldChange>();
            string formBasicCaption = string.Empty;
            List<TaggedRow> taggedRows = new List<TaggedRow>();
            /// <summary>
            /// Search and match positions start at row 1, not 0.
            /// </summary>
            int searchRow = 1;
            int matchRow = 1;
            ETkoInfc.ETkoObject etkoObj = new ETkoInfc.ETkoObject();
            /// <summary>
            /// A positive value, so the WM_COPYDATA branch in WndProc is enabled from construction.
            /// </summary>
            int etkoID = 83657169;
            string externalQtyImportData = string.Empty;
            Dictionary<string, List<int>> recapGridColumns = new Dictionary<string, List<int>>();
            string currentRecap = string.Empty;
            /// <summary>
            /// Starts true, so grid assembly import is suppressed until this is changed.
            /// </summary>
            bool mSuppressGridImportAssembly = true;
	        #region Control Arrays
	        /// <summary>
	        /// Each array has a fixed length set here. The matching Initialize methods called from
	        /// the constructor fill the arrays, so an index beyond those lengths throws.
	        /// </summary>
	        public VbxPictureBox[] Btn_Find  = new VbxPictureBox[1];
	        public Button[] Btn_Gtx  = new Button[3];
	        public Button[] Btn_RCap  = new Button[9];
	        public Button[] Btn_Sht  = new Button[1];
	        public Button[] Btn_View  = new Button[6];
	        public Button[] Btn_Wnd  = new Button[1];
	        public Button[] Cmb_Lst  = new Button[9];
	        public VbxComboBox[] Combo1  = new VbxComboBox[3];
	        public System.Windows.Forms.Label[] Label1  = new System.Windows.Forms.Label[22];
	        public System.Windows.Forms.Label[] Label10  = new System.Windows.Forms.Label[6];
	        public System.Windows.Forms.Label[] Label2  = new System.Windows.Forms.Label[7];
	        public System.Windows.Forms.Label[] Label3  = new System.Windows.Forms.Label[15];
	        public System.Windows.Forms.Label[] Line1  = new System.Windows.Forms.Label[2];
	        public ToolStripItem[] Mnu_Pop  = new ToolStripItem[1];
	        public ToolStripItem[] Mnu_UpdateOpt  = new ToolStripItem[3];
	        public ToolStripItem[] PriceOption  = new ToolStripItem[9];
	        public ToolStripItem[] PriceOptionTkf  = new ToolStripItem[9];
	        public VbxTextBox[] Text1  = new VbxTextBox[4];
	        public VbxTextBox[] Text3  = new VbxTextBox[24];
	        public VbxTextBox[] Text7  = new VbxTextBox[12];
	        public VbxCheckBox[] chk_Include  = new VbxCheckBox[4];
	        public System.Windows.Forms.Label[] lblPercentSign  = new System.Windows.Forms.Label[5];
	        public System.Windows.Forms.Label[] lineSummaryTab  = new System.Windows.Forms.Label[1];
	        public ToolStripItem[] mnu_GridView  = new ToolStripItem[4];
	        public RadioButton[] optMarginOrMarkup  = new RadioButton[3];
	        public VbxComboBox[] ptotkfcomb  = new VbxComboBox[9];
        	#endregion

            public Frm9_5()
            {
                // A form only claims the default-instance slot when the slot is empty. A second
                // form created while one exists stays independent.
                if (m_vb6FormDefInstance == null)
                {
                    if (m_InitializingDefInstance)
                    {
                        m_vb6FormDefInstance = this;
                    }
                    else
                    {
                        // Any exception while reading the entry point is swallowed, which leaves
                        // the form without the default role.
                        try
                        {
                            // Become the default instance when this form is the startup object
                            if (Assembly.GetExecutingAssembly().EntryPoint.DeclaringType == this.GetType())
                            {
                                m_vb6FormDefInstance = this;
                            }
                        }
                        catch
                        {
                        }
                    }
                }
                // The flag is true exactly while InitializeComponent runs and false once the
                // designer controls exist.
                isInitializingComponent = true;
                InitializeComponent();
                isInitializingComponent = false;
                // The starting tab is recorded only after the designer has built SSTab1.
                SSTab1PreviousTab = SSTab1.SelectedIndex;
                // The control-array setup runs only after InitializeComponent, in this fixed
                // order, so each array is filled from controls that already exist.
                InitializeBtn_Gtx();
                InitializeText3();
                InitializeBtn_View();
                InitializeLabel3();
                InitializeBtn_Sht();
                Initializemnu_GridView();
                InitializeBtn_RCap();
                InitializeMnu_Pop();
                InitializeMnu_UpdateOpt();
                Initializechk_Include();
                InitializeText1();
                InitializePriceOption();
                InitializeLabel1();
                InitializelblPercentSign();
                InitializeText7();
                InitializelineSummaryTab();
                InitializeLabel2();
                InitializeCombo1();
                InitializeoptMarginOrMarkup();
                InitializePriceOptionTkf();
                InitializeCmb_Lst();
                InitializeBtn_Wnd();
                InitializeLabel10();
                InitializeBtn_Find();
                Initializeptotkfcomb();
            }

            [System.Diagnostics.DebuggerNonUserCode]
            protected override void Dispose(bool Disposing)
            {
                // Releases the designer's component container only when disposing from managed
                // code, then lets the base form release the rest.
                if (Disposing && components != null)
                {
                    components.Dispose();
                }
                base.Dispose(Disposing);
            }
        }
}
