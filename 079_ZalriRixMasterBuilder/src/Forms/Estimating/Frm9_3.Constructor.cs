/*
 * Part of an estimating form class: it builds the form, keeps one shared default instance,
 * disposes its components, handles F7 on drop-down menus and declares the form's state fields. The
 * constructor first decides whether the new object takes the shared slot, then builds the designer
 * controls, records the starting tab of SSTab1 and runs the Initialize methods for the control
 * arrays declared at the end. DefInstance makes a new form whenever the stored one is null or
 * disposed.
 */
using System.Collections.Generic;

namespace ZalriRix.MasterBuilder.Forms.Estimating
{
    partial class Frm9_3
    {
        /// <summary>
        /// Keys other than F7 return at once. The sender is cast directly to ToolStripDropDownMenu,
        /// so this handler throws InvalidCastException if it is attached to any other kind of
        /// control.
        /// </summary>
        private void DropDownItem_KeyDown(System.Object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode != System.Windows.Forms.Keys.F7)
                return;
            var MenuItem = (System.Windows.Forms.ToolStripDropDownMenu)sender;
            ZalriRix.MasterBuilder.UIManagement.FormManager.SetOptionSecurity(MenuItem);
        }
        #region Default Instance

        public static Frm9_3 DefInstance
        {
            get
            {
                // A disposed form counts as missing, so a closed form is replaced rather than
                // returned.
                if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
                {
                    // While this flag is true, the constructor stores the new object in
                    // m_vb6FormDefInstance itself.
                    m_InitializingDefInstance = true;
                    m_vb6FormDefInstance = new Frm9_3();
                    m_InitializingDefInstance = false;
                    m_vb6FormDefInstance.mHasDefInstance = true;
                }
                return m_vb6FormDefInstance;
            }

            set
            {
                // Any value is stored, including null, which makes the next get build a fresh
                // form.
                m_vb6FormDefInstance = value;
            }
        }

        #endregion

        #region Windows Form Designer generated code 
        public Frm9_3()
        {
            // A new form only takes the shared slot while that slot is empty.
            if (m_vb6FormDefInstance == null)
            {
                if (m_InitializingDefInstance)
                {
                    m_vb6FormDefInstance = this;
                }
                else
                {
                    // EntryPoint is null when the executing assembly has no entry point; the
                    // resulting exception is swallowed, and the form then just does not become the
                    // default.
                    try
                    {
                        // For the start-up form, the first instance created is the default instance.
                        if (System.Reflection.Assembly.GetExecutingAssembly().EntryPoint.DeclaringType == this.GetType())
                        {
                            m_vb6FormDefInstance = this;
                        }
                    }
                    catch { }
                }
            }
            // isInitializingComponent is true only for the duration of InitializeComponent.
            isInitializingComponent = true;
            InitializeComponent();
            isInitializingComponent = false;
            // This has to run after InitializeComponent, because SSTab1 is read here and its
            // starting index is kept as the previous tab.
            SSTab1PreviousTab = SSTab1.SelectedIndex;
            // These calls fill the control arrays declared at the end of the class. Until they
            // run, every element of those arrays is null.
            InitializeLabel1();
            InitializeLabel2();
            InitializeBtn_Find();
            InitializeBtn_Sht();
            InitializeMnu_Pop();
            InitializeBtn_Gtx();
            InitializeBtn_Wnd();
            InitializeText1();
        }

        //Form overrides Dispose to clean up the component list.
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void Dispose(bool Disposing)
        {
            if (Disposing)
            {
                if (!(components == null))
                {
                    components.Dispose();
                }
            }
            base.Dispose(Disposing);
        }

        #endregion

        //Form Variables
        int formDesignWidth = (int)(975d * GlobalConstants.dpiFactor);
        /// <summary>
        /// The width is scaled by dpiFactor and truncated by the int cast, so a factor of 1.5 gives
        /// 150.
        /// </summary>
        int textBoxDesignWidth = (int)(100d * GlobalConstants.dpiFactor);

        string ThsFle = string.Empty;
        string LstRcd = string.Empty;
        string QryFil = string.Empty;
        string CpyTxt = string.Empty;
        string EntDta = string.Empty;

        string laborPartNumber = string.Empty;

        //Let's drag n drop!
        ZalriRix.MasterBuilder.UIManagement.DropManager _dropMan = new ZalriRix.MasterBuilder.UIManagement.DropManager();

        System.Windows.Forms.ContextMenuStrip popup = new System.Windows.Forms.ContextMenuStrip();
        /// <summary>
        /// Like the other field initializers, this runs before the constructor body, on the shared
        /// database connection with the key "assemb.recnum".
        /// </summary>
        NorveTor.Database.ReservationHost<string> assemblyRecordReservation
            = new NorveTor.Database.ReservationHost<string>(ZalriRix.DataAccess.DatabaseConnection.singleton.Database, "assemb.recnum");
        string lastReservation = string.Empty;

        bool mSuppressGridImportLaborPart = true;

        /// <summary>
        /// Changes to header fields and to grid fields are kept in separate lists.
        /// </summary>
        List<ZalriRix.MasterBuilder.UIManagement.FieldChange> headerHistories = new List<ZalriRix.MasterBuilder.UIManagement.FieldChange>();
        List<ZalriRix.MasterBuilder.UIManagement.FieldChange> gridHistories = new List<ZalriRix.MasterBuilder.UIManagement.FieldChange>();

        ZalriRix.MasterBuilder.UIManagement.UDFManager _udfMan = new ZalriRix.MasterBuilder.UIManagement.UDFManager();
        ZalriRix.MasterBuilder.UIManagement.UDFManager _copyUDMan = new ZalriRix.MasterBuilder.UIManagement.UDFManager();


        ZalriRix.MasterBuilder.Forms.Common.UserDefinedFields customFields = new ZalriRix.MasterBuilder.Forms.Common.UserDefinedFields();


        string formBasicCaption = string.Empty;

        /// <summary>
        /// The array sizes are fixed, so Text1 accepts indices 0 to 59 and Label2 accepts 0 to 25.
        /// </summary>
        public ZalriRix.MasterBuilder.CodePort.Controls.VbxPictureBox[] Btn_Find = new ZalriRix.MasterBuilder.CodePort.Controls.VbxPictureBox[1];
        public System.Windows.Forms.Button[] Btn_Gtx = new System.Windows.Forms.Button[3];
        public System.Windows.Forms.Button[] Btn_Sht = new System.Windows.Forms.Button[1];
        public System.Windows.Forms.Button[] Btn_Wnd = new System.Windows.Forms.Button[1];
        public System.Windows.Forms.Label[] Label1 = new System.Windows.Forms.Label[24];
        public System.Windows.Forms.Label[] Label2 = new System.Windows.Forms.Label[26];
        public System.Windows.Forms.ToolStripItem[] Mnu_Pop = new System.Windows.Forms.ToolStripItem[1];
        public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox[] Text1 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox[60];

    }
}
