/*
 * Collects a card issuer, a credit card, a transaction number and a transaction date, then posts
 * each checked row without a second payee from Frm4_3_2's list as a credit card payment inside one
 * database transaction. The caller sets PrdSet and PostingYear before Load, which snapshots them,
 * shows them on the toolbar period button and may replace that period from the date. Leaving the
 * date box recomputes the period and raises ChangedPeriodFromDate, which the Post button consumes
 * to confirm or revert the change. Posting reads the period back from the toolbar, rejects periods
 * earlier than a paid invoice when the period moved backward, then posts, commits, refreshes the
 * list and closes.
 */
using System;
using System.Security;
using System.Windows.Forms;
using NorveTor.SQL;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.Messaging;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using ZalriRix.DateUtilities;
using ZalriRix.MasterBuilder.Utilities;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.MasterBuilder.Posting;
using CodePort = ZalriRix.MasterBuilder.CodePort;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.CommandLine;
using BoxButtons = Microsoft.VisualBasic.MsgBoxStyle;
using Diagnostics = Sage.Diagnostics;

namespace ZalriRix.MasterBuilder.Forms.AP
{
    internal class VendorPaymentsCreditCardSelection : VbxForm
    {
        #region Private members

        /// <summary>
        /// Edit counter passed by reference to the FormManager load, text, key and calendar
        /// routines, so any of them can update the same value.
        /// </summary>
        private int Changes = 0;
        /// <summary>
        /// Posting period supplied by the caller before the form loads; once Post passes its checks
        /// it is overwritten with the period read from the toolbar button and used for every posted
        /// row.
        /// </summary>
        public int PrdSet = 0;
        public int PostingYear = 0;
        /// <summary>
        /// Snapshot of PrdSet and PostingYear taken at Load; Post compares the final period against
        /// it to detect a move to an earlier period.
        /// </summary>
        private int PeriodPassedIn = 0;
        private int PostingYearPassedIn = 0;
        /// <summary>
        /// Set only when leaving the date box changes the toolbar period; the Post button clears it
        /// as soon as it starts asking the user about that change.
        /// </summary>
        bool ChangedPeriodFromDate = false;
        /// <summary>
        /// Caption captured at Load so the Shown handler can rebuild the window title from it.
        /// </summary>
        private string formBasicCaption = string.Empty;

        #endregion

        #region C# Specific

        private static VendorPaymentsCreditCardSelection m_vb6FormDefInstance;
        private static bool m_InitializingDefInstance;
        /// <summary>
        /// Lazily creates the shared instance when none exists or the previous one was disposed;
        /// the initializing flag tells the constructor that this getter is the one creating it.
        /// </summary>
        public static VendorPaymentsCreditCardSelection DefInstance
        {
            get
            {
                if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
                {
                    m_InitializingDefInstance = true;
                    m_vb6FormDefInstance = new VendorPaymentsCreditCardSelection();
                    m_InitializingDefInstance = false;
                    m_vb6FormDefInstance.mHasDefInstance = true;
                }
                return m_vb6FormDefInstance;
            }
            set
            {
                m_vb6FormDefInstance = value;
            }
        }

        /// <summary>
        /// A new form becomes the default instance only if none exists and either the getter is
        /// creating it or this class declares the assembly entry point; any exception from that
        /// check, such as no entry point, is logged and ignored. The control arrays are filled
        /// after InitializeComponent because they copy the fields it creates.
        /// </summary>
        public VendorPaymentsCreditCardSelection()
        {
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
                        //For the start-up form, the first instance created is the default instance.
                        if (System.Reflection.Assembly.GetExecutingAssembly().EntryPoint.DeclaringType == this.GetType())
                        {
                            m_vb6FormDefInstance = this;
                        }
                    }
                    //If is a run-time error ignore.
                    catch (System.Exception ex)
                    { Sage.Diagnostics.Log.Exception(ex, "", ""); }
                }
            }

            //This call is required by the Windows Form Designer.
            InitializeComponent();
            InitializeText1();
            InitializeCommand1();
            InitializeBtn_Wnd();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        protected override void Dispose(bool Disposing)
        {
            // The designer container is released only on an explicit Dispose, not from
            // finalization.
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

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Index 0 is Post Payments and index 1 is Cancel; Command1_Click branches on the index of
        /// the clicked button.
        /// </summary>
        public System.Windows.Forms.Button[] Command1 = new System.Windows.Forms.Button[2];

        public System.Windows.Forms.ToolTip ToolTip1;

        /// <summary>
        /// Only slot 0 is filled, with the hidden calendar button.
        /// </summary>
        public System.Windows.Forms.Button[] Btn_Wnd = new System.Windows.Forms.Button[1];

        /// <summary>
        /// Slots 1 and 2 hold the transaction number and transaction date boxes; slot 0 is never
        /// assigned, so the shared handlers find 1 or 2 through Array.IndexOf.
        /// </summary>
        public VbxTextBox[] Text1 = new VbxTextBox[3];

        private System.Windows.Forms.Button _Command1_1;
        private System.Windows.Forms.Button _Command1_0;
        private VbxTextBox _Text1_1;
        private VbxTextBox _Text1_2;
        private VbxComboBox cmbCreditCard;
        private System.Windows.Forms.Button _Cmb_Lst_5;
        private VbxComboBox cmbCardIssuer;
        private System.Windows.Forms.Button _Cmb_Lst_3;
        private System.Windows.Forms.Button _Btn_Wnd_0;
        public System.Windows.Forms.StatusStrip StatusBar1;
        private System.Windows.Forms.ToolStripStatusLabel StatuBar1;
        public System.Windows.Forms.MenuStrip MainMenu1;
        public System.Windows.Forms.ToolStripMenuItem Mnu_File;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Exit;
        public ToolStripMenuItem Mnu_Edit;
        public ToolStripMenuItem Mnu_Period;
        public MBToolBar mbToolBar1;

        #region Windows Form Designer generated code

        /// <summary>
        /// The DataField values tie each text box and combo to an mscfld field, the transaction
        /// number box is limited to 11 characters, and both combos are drop-down lists so only
        /// listed entries can be chosen. Both command buttons share Command1_Click and both text
        /// boxes share the Text1 handlers.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VendorPaymentsCreditCardSelection));
            this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this._Cmb_Lst_5 = new System.Windows.Forms.Button();
            this._Cmb_Lst_3 = new System.Windows.Forms.Button();
            this._Btn_Wnd_0 = new System.Windows.Forms.Button();
            this._Command1_1 = new System.Windows.Forms.Button();
            this._Command1_0 = new System.Windows.Forms.Button();
            this._Text1_1 = new VbxTextBox();
            this._Text1_2 = new VbxTextBox();
            this.cmbCreditCard = new VbxComboBox();
            this.StatusBar1 = new System.Windows.Forms.StatusStrip();
            this.StatuBar1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.cmbCardIssuer = new VbxComboBox();
            this.MainMenu1 = new System.Windows.Forms.MenuStrip();
            this.Mnu_File = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Exit = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Edit = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Period = new System.Windows.Forms.ToolStripMenuItem();
            this.mbToolBar1 = new MBToolBar();
            this.StatusBar1.SuspendLayout();
            this.MainMenu1.SuspendLayout();
            this.SuspendLayout();
            //
            // _Cmb_Lst_5
            //
            this._Cmb_Lst_5.BackColor = System.Drawing.SystemColors.Control;
            this._Cmb_Lst_5.Cursor = System.Windows.Forms.Cursors.Default;
            this._Cmb_Lst_5.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this._Cmb_Lst_5.FlatAppearance.BorderSize = 0;
            this._Cmb_Lst_5.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
            this._Cmb_Lst_5.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
            this._Cmb_Lst_5.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._Cmb_Lst_5.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Cmb_Lst_5.Image = ((System.Drawing.Image)(resources.GetObject("_Cmb_Lst_5.Image")));
            this._Cmb_Lst_5.Location = new System.Drawing.Point(380, 61);
            this._Cmb_Lst_5.Name = "_Cmb_Lst_5";
            this._Cmb_Lst_5.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Cmb_Lst_5.Size = new System.Drawing.Size(20, 23);
            this._Cmb_Lst_5.TabIndex = 87;
            this._Cmb_Lst_5.TabStop = false;
            this.ToolTip1.SetToolTip(this._Cmb_Lst_5, "View/Add records");
            this._Cmb_Lst_5.UseVisualStyleBackColor = false;
            this._Cmb_Lst_5.Click += new System.EventHandler(this._Cmb_Lst_5_Click);
            //
            // _Cmb_Lst_3
            //
            this._Cmb_Lst_3.BackColor = System.Drawing.SystemColors.Control;
            this._Cmb_Lst_3.Cursor = System.Windows.Forms.Cursors.Default;
            this._Cmb_Lst_3.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this._Cmb_Lst_3.FlatAppearance.BorderSize = 0;
            this._Cmb_Lst_3.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
            this._Cmb_Lst_3.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
            this._Cmb_Lst_3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._Cmb_Lst_3.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Cmb_Lst_3.Image = ((System.Drawing.Image)(resources.GetObject("_Cmb_Lst_3.Image")));
            this._Cmb_Lst_3.Location = new System.Drawing.Point(379, 35);
            this._Cmb_Lst_3.Name = "_Cmb_Lst_3";
            this._Cmb_Lst_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Cmb_Lst_3.Size = new System.Drawing.Size(20, 23);
            this._Cmb_Lst_3.TabIndex = 91;
            this._Cmb_Lst_3.TabStop = false;
            this.ToolTip1.SetToolTip(this._Cmb_Lst_3, "View/Add records");
            this._Cmb_Lst_3.UseVisualStyleBackColor = false;
            this._Cmb_Lst_3.Click += new System.EventHandler(this._Cmb_Lst_Issuer_Click);
            //
            // _Btn_Wnd_0
            //
            this._Btn_Wnd_0.BackColor = System.Drawing.SystemColors.Control;
            this._Btn_Wnd_0.Cursor = System.Windows.Forms.Cursors.Default;
            this._Btn_Wnd_0.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this._Btn_Wnd_0.FlatAppearance.BorderSize = 0;
            this._Btn_Wnd_0.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
            this._Btn_Wnd_0.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
            this._Btn_Wnd_0.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._Btn_Wnd_0.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Btn_Wnd_0.Image = global::ZalriRix.MasterBuilder.Properties.Resources.Lookup;
            this._Btn_Wnd_0.Location = new System.Drawing.Point(0, 26);
            this._Btn_Wnd_0.Name = "_Btn_Wnd_0";
            this._Btn_Wnd_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Btn_Wnd_0.Size = new System.Drawing.Size(20, 23);
            this._Btn_Wnd_0.TabIndex = 92;
            this._Btn_Wnd_0.TabStop = false;
            this.ToolTip1.SetToolTip(this._Btn_Wnd_0, "Display calendar");
            this._Btn_Wnd_0.UseVisualStyleBackColor = false;
            this._Btn_Wnd_0.Visible = false;
            this._Btn_Wnd_0.Click += new System.EventHandler(this.Btn_Wnd_Click);
            //
            // _Command1_1
            //
            this._Command1_1.BackColor = System.Drawing.SystemColors.Control;
            this._Command1_1.Cursor = System.Windows.Forms.Cursors.Default;
            this._Command1_1.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Command1_1.Location = new System.Drawing.Point(327, 156);
            this._Command1_1.Name = "_Command1_1";
            this._Command1_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Command1_1.Size = new System.Drawing.Size(90, 25);
            this._Command1_1.TabIndex = 5;
            this._Command1_1.Text = "Cancel";
            this._Command1_1.UseVisualStyleBackColor = true;
            this._Command1_1.Click += new System.EventHandler(this.Command1_Click);
            //
            // _Command1_0
            //
            this._Command1_0.BackColor = System.Drawing.SystemColors.Control;
            this._Command1_0.Cursor = System.Windows.Forms.Cursors.Default;
            this._Command1_0.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Command1_0.Location = new System.Drawing.Point(195, 156);
            this._Command1_0.Name = "_Command1_0";
            this._Command1_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Command1_0.Size = new System.Drawing.Size(128, 25);
            this._Command1_0.TabIndex = 4;
            this._Command1_0.Text = "Post Payments";
            this._Command1_0.UseVisualStyleBackColor = true;
            this._Command1_0.Click += new System.EventHandler(this.Command1_Click);
            //
            // _Text1_1
            //
            this._Text1_1.AcceptsReturn = true;
            this._Text1_1.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_1.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_1.DataChanged = true;
            this._Text1_1.DataField = "mscfld.crdtrn";
            this._Text1_1.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_1.HasChangeHistory = false;
            this._Text1_1.HasSecurity = false;
            this._Text1_1.HideCaret = false;
            this._Text1_1.IsGridTextBox = false;
            this._Text1_1.KillF7Default = false;
            this._Text1_1.Location = new System.Drawing.Point(157, 88);
            this._Text1_1.MaxLength = 11;
            this._Text1_1.Name = "_Text1_1";
            this._Text1_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_1.SelectTextOnEnter = true;
            this._Text1_1.Size = new System.Drawing.Size(222, 23);
            this._Text1_1.SuppressMessages = false;
            this._Text1_1.SuppressSelectOnFocus = false;
            this._Text1_1.TabIndex = 2;
            this._Text1_1.Tag = " ";
            this._Text1_1.Text = "Transaction#";
            this._Text1_1.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_1.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_1.Leave += new System.EventHandler(this.Text1_Leave);
            //
            // _Text1_2
            //
            this._Text1_2.AcceptsReturn = true;
            this._Text1_2.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_2.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_2.DataChanged = true;
            this._Text1_2.DataField = "mscfld.dtecrd";
            this._Text1_2.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_2.HasChangeHistory = false;
            this._Text1_2.HasSecurity = false;
            this._Text1_2.HideCaret = false;
            this._Text1_2.IsGridTextBox = false;
            this._Text1_2.KillF7Default = false;
            this._Text1_2.Location = new System.Drawing.Point(157, 115);
            this._Text1_2.MaxLength = 0;
            this._Text1_2.Name = "_Text1_2";
            this._Text1_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_2.SelectTextOnEnter = true;
            this._Text1_2.Size = new System.Drawing.Size(222, 23);
            this._Text1_2.SuppressMessages = false;
            this._Text1_2.SuppressSelectOnFocus = false;
            this._Text1_2.TabIndex = 3;
            this._Text1_2.Tag = " ";
            this._Text1_2.Text = "Tran Date";
            this._Text1_2.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_2.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_2.Leave += new System.EventHandler(this.Text1_Leave);
            //
            // cmbCreditCard
            //
            this.cmbCreditCard.BackColor = System.Drawing.SystemColors.Window;
            this.cmbCreditCard.Cursor = System.Windows.Forms.Cursors.Default;
            this.cmbCreditCard.DataChanged = false;
            this.cmbCreditCard.DataField = "mscfld.crdcrd";
            this.cmbCreditCard.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbCreditCard.DropDownStyleIsDropDown = false;
            this.cmbCreditCard.ForeColor = System.Drawing.SystemColors.WindowText;
            this.cmbCreditCard.HasChangeHistory = false;
            this.cmbCreditCard.HasSecurity = false;
            this.cmbCreditCard.Location = new System.Drawing.Point(158, 61);
            this.cmbCreditCard.Name = "cmbCreditCard";
            this.cmbCreditCard.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cmbCreditCard.Size = new System.Drawing.Size(221, 23);
            this.cmbCreditCard.TabIndex = 1;
            this.cmbCreditCard.Tag = "";
            this.cmbCreditCard.Enter += new System.EventHandler(this.cmbCreditCard_Enter);
            this.cmbCreditCard.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cmbCreditCard_KeyDown);
            this.cmbCreditCard.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cmbCreditCard_KeyPress);
            //
            // StatusBar1
            //
            this.StatusBar1.BackColor = System.Drawing.SystemColors.MenuBar;
            this.StatusBar1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.StatuBar1});
            this.StatusBar1.Location = new System.Drawing.Point(0, 191);
            this.StatusBar1.Name = "StatusBar1";
            this.StatusBar1.Size = new System.Drawing.Size(429, 22);
            this.StatusBar1.SizingGrip = false;
            this.StatusBar1.TabIndex = 88;
            //
            // StatuBar1
            //
            this.StatuBar1.Name = "StatuBar1";
            this.StatuBar1.Size = new System.Drawing.Size(414, 17);
            this.StatuBar1.Spring = true;
            this.StatuBar1.Text = "toolStripStatusLabel1";
            this.StatuBar1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // cmbCardIssuer
            //
            this.cmbCardIssuer.BackColor = System.Drawing.SystemColors.Window;
            this.cmbCardIssuer.Cursor = System.Windows.Forms.Cursors.Default;
            this.cmbCardIssuer.DataChanged = false;
            this.cmbCardIssuer.DataField = "mscfld.issuer";
            this.cmbCardIssuer.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbCardIssuer.DropDownStyleIsDropDown = false;
            this.cmbCardIssuer.ForeColor = System.Drawing.SystemColors.WindowText;
            this.cmbCardIssuer.HasChangeHistory = false;
            this.cmbCardIssuer.HasSecurity = false;
            this.cmbCardIssuer.Location = new System.Drawing.Point(158, 34);
            this.cmbCardIssuer.Name = "cmbCardIssuer";
            this.cmbCardIssuer.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cmbCardIssuer.Size = new System.Drawing.Size(220, 23);
            this.cmbCardIssuer.TabIndex = 0;
            this.cmbCardIssuer.Tag = "";
            this.cmbCardIssuer.SelectedIndexChanged += new System.EventHandler(this.cmbCardIssuer_SelectedIndexChanged);
            this.cmbCardIssuer.Enter += new System.EventHandler(this.cmbCardIssuer_Enter);
            this.cmbCardIssuer.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cmbCardIssuer_KeyDown);
            this.cmbCardIssuer.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cmbCardIssuer_KeyPress);
            //
            // MainMenu1
            //
            this.MainMenu1.AutoSize = false;
            this.MainMenu1.BackColor = System.Drawing.SystemColors.MenuBar;
            this.MainMenu1.Dock = System.Windows.Forms.DockStyle.None;
            this.MainMenu1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_File,
            this.Mnu_Edit});
            this.MainMenu1.Location = new System.Drawing.Point(0, 0);
            this.MainMenu1.Name = "MainMenu1";
            this.MainMenu1.Size = new System.Drawing.Size(162, 27);
            this.MainMenu1.TabIndex = 93;
            //
            // Mnu_File
            //
            this.Mnu_File.BackColor = System.Drawing.SystemColors.Control;
            this.Mnu_File.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_Exit});
            this.Mnu_File.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Mnu_File.Name = "Mnu_File";
            this.Mnu_File.Size = new System.Drawing.Size(37, 23);
            this.Mnu_File.Text = "&File";
            //
            // Mnu_Exit
            //
            this.Mnu_Exit.Name = "Mnu_Exit";
            this.Mnu_Exit.Size = new System.Drawing.Size(180, 22);
            this.Mnu_Exit.Text = "E&xit";
            this.Mnu_Exit.Click += new System.EventHandler(this.Mnu_Exit_Click_1);
            //
            // Mnu_Edit
            //
            this.Mnu_Edit.BackColor = System.Drawing.SystemColors.Control;
            this.Mnu_Edit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_Period});
            this.Mnu_Edit.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Mnu_Edit.Name = "Mnu_Edit";
            this.Mnu_Edit.Size = new System.Drawing.Size(39, 23);
            this.Mnu_Edit.Text = "&Edit";
            //
            // Mnu_Period
            //
            this.Mnu_Period.Name = "Mnu_Period";
            this.Mnu_Period.ShortcutKeys = (System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.M);
            this.Mnu_Period.Size = new System.Drawing.Size(180, 22);
            this.Mnu_Period.Text = "P&eriod";
            this.Mnu_Period.Click += new System.EventHandler(this.Mnu_Period_Click_1);
            //
            // mbToolBar1
            //
            this.mbToolBar1.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.mbToolBar1.BackColor = System.Drawing.SystemColors.MenuBar;
            this.mbToolBar1.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.mbToolBar1.Location = new System.Drawing.Point(297, 0);
            this.mbToolBar1.Name = "mbToolBar1";
            this.mbToolBar1.Size = new System.Drawing.Size(132, 27);
            this.mbToolBar1.TabIndex = 94;
            this.mbToolBar1.TabStop = false;
            //
            // VendorPaymentsCreditCardSelection
            //
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(429, 213);
            this.Controls.Add(this.mbToolBar1);
            this.Controls.Add(this.MainMenu1);
            this.Controls.Add(this._Btn_Wnd_0);
            this.Controls.Add(this._Cmb_Lst_3);
            this.Controls.Add(this.StatusBar1);
            this.Controls.Add(this._Cmb_Lst_5);
            this.Controls.Add(this._Command1_1);
            this.Controls.Add(this._Command1_0);
            this.Controls.Add(this._Text1_2);
            this.Controls.Add(this._Text1_1);
            this.Controls.Add(this.cmbCreditCard);
            this.Controls.Add(this.cmbCardIssuer);
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = global::ZalriRix.MasterBuilder.Properties.Resources.ProductIcon;
            this.KeyPreview = false;
            this.Location = new System.Drawing.Point(243, 141);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "VendorPaymentsCreditCardSelection";
            this.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Post Credit Card Payments";
            this.Load += new System.EventHandler(this.VendorPaymentsCreditCardSelection_Load);
            this.Shown += new System.EventHandler(this.VendorPaymentsCreditCardSelection_Shown);
            this.StatusBar1.ResumeLayout(false);
            this.StatusBar1.PerformLayout();
            this.MainMenu1.ResumeLayout(false);
            this.MainMenu1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Maps the designer buttons into Command1 so their array index identifies them in
        /// Command1_Click.
        /// </summary>
        private void InitializeCommand1()
        {
            this.Command1[1] = _Command1_1;
            this.Command1[0] = _Command1_0;
        }

        private void InitializeText1()
        {
            this.Text1[2] = _Text1_2;
            this.Text1[1] = _Text1_1;
        }

        private void InitializeBtn_Wnd()
        {
            this.Btn_Wnd[0] = _Btn_Wnd_0;
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Index 0 validates and posts; any other index only closes the form. A connection is
        /// opened for both branches and is used for the invoice period checks and for the posting
        /// transaction.
        /// </summary>
        private void Command1_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            using (Connection conn = DatabaseConnection.singleton.Database.CreateConnection())
            {
                string UserInput = "";

                if (Array.IndexOf(Command1, eventSender) == 0)
                {
                    // Issuer and card are read as numbers from the combo text; a value of 0 counts
                    // as nothing selected and focus returns to that combo.
                    if (MBString.Str_Num_Val(cmbCardIssuer.Text) == 0)
                    {
                        MBMessageBox.mbMsgBox("You need to select a card issuer.");
                        FormManager.Frm_Set_Fcs(cmbCardIssuer);
                        return;
                    }

                    if (MBString.Str_Num_Val(cmbCreditCard.Text) == 0)
                    {
                        MBMessageBox.mbMsgBox("You need to select a credit card.");
                        FormManager.Frm_Set_Fcs(cmbCreditCard);
                        return;
                    }

                    // Blank or whitespace-only entries fail, because the text is trimmed before
                    // its length is checked.
                    if (Text1[1].Text.Trim().Length == 0)
                    {
                        //Credit Card transaction number required.
                        MBMessageBox.mbMsgBox("A Trans# is required. Enter a transaction number to continue.");
                        FormManager.Frm_Set_Fcs(Text1[1]);
                        return;
                    }

                    if (Text1[2].Text.Trim().Length == 0)
                    {
                        //Transaction date is required
                        MBMessageBox.mbMsgBox("A Trans Date is required. Enter a transaction date to continue.");
                        FormManager.Frm_Set_Fcs(Text1[2]);
                        return;
                    }

                    Control ErrorCode = Text1[2];
                    int PostPeriod, PostYear;
                    // The period shown on the toolbar button, not PrdSet, is what gets validated
                    // here.
                    mbToolBar1.GetPeriodAndYearFromButton(out PostPeriod, out PostYear);

                    // Pst_Msg receives the date box by reference with the toolbar period; a result
                    // of -1 stops posting with nothing written.
                    if (MessageStrings.Pst_Msg(PostPeriod, PostYear, ref ErrorCode) == -1)
                    {
                        return;
                    }

                    // A Payment has been selected
                    decimal lVendor_CardNumber;
                    decimal lVendorPayment_CardIssuer;
                    bool multipleLgrtrnPayment;
                    bool success = false;

                    // Runs only when the global setting is on and the date box changed the period
                    // since the last Post attempt. The flag is cleared first, so clicking Post
                    // again after Cancel or No skips this question.
                    if (GlobalConstants.UsePeriodSetFromDate && ChangedPeriodFromDate)
                    {
                        ChangedPeriodFromDate = false;
                        string UpdateYearQuestion;
                        UpdateYearQuestion = "The period was changed to " + PostPeriod.ToString() + " of fiscal year " + PostYear.ToString() + " based on the transaction date of " + Text1[2].Text + "." + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf;
                        UpdateYearQuestion = UpdateYearQuestion + "Do you want to continue?" + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf;

                        // When the date-derived period differs from PrdSet and PostingYear the
                        // user gets Yes/No/Cancel: 2 is Cancel and 7 is No in the VB message box
                        // result codes. Yes keeps the date-derived period, No puts PrdSet and
                        // PostingYear back on the toolbar button.
                        if (PrdSet != PostPeriod || PostingYear != PostYear)
                        {
                            UpdateYearQuestion = UpdateYearQuestion + "Click No if you want to post to period " + PrdSet.ToString() + " of fiscal year " + PostingYear.ToString() + ".";

                            int intYesNo = MBMessageBox.mbMsgBox(UpdateYearQuestion, BoxButtons.YesNoCancel);

                            if (intYesNo == 2)//cancel
                            {
                                return;
                            }
                            else if (intYesNo == 7)//no
                            {
                                PostPeriod = PrdSet;
                                PostYear = PostingYear;
                                mbToolBar1.SetPostingPeriodOnButton(PostPeriod, PostYear);
                            }
                        }
                        else
                        {
                            // When both periods agree only Yes/No is offered, and No aborts.
                            UpdateYearQuestion = UpdateYearQuestion + "Click No to cancel.";

                            if (MBMessageBox.mbMsgBox(UpdateYearQuestion, BoxButtons.YesNo) == MBMessageBox.mbNo)
                            {
                                return;
                            }
                        }
                    }

                    // From here on the toolbar button is the only source of the posting period,
                    // whether it came from the date, the Period dialog or the revert above.
                    mbToolBar1.GetPeriodAndYearFromButton(out PrdSet, out PostingYear);
                    // See if they are posting to a programmatically earlier year
                    if (PostingYear < PostingYearPassedIn ||
                        (((PostingYearPassedIn == PostingYear) && (PrdSet < PeriodPassedIn))))
                    {
                        foreach (int itmx in Frm4_3_2.DefInstance.listView1.CheckedIndices)
                        {
                            decimal lVendor = MBString.Str_Num_Val(Frm4_3_2.DefInstance.listView1.Items[itmx].Text);
                            string secondPayee = Frm4_3_2.DefInstance.listView1.Items[itmx].SubItems[Frm4_3_2.DefInstance.listView1.Columns["SecondPayee"].Index].Text;
                            if (secondPayee.Length == 0)
                            {
                                string VendInvoiceRecords = Frm4_3_2.DefInstance.listView1.Items[itmx].SubItems[Frm4_3_2.DefInstance.listView1.Columns["VendInvoiceRecords"].Index].Text;
                                while (VendInvoiceRecords.Length > 0)
                                {
                                    // Get the next VendInvoiceRecords number
                                    string lVendorInvoice_Record = MBString.Str_Nxt_Stx(ref VendInvoiceRecords, "\t");
                                    string invoicePeriodPosted = "";
                                    string paymentPeriodString = "";

                                    if (LedgerProcessor.IsPaymentPeriodBeforeInvoicePeriod(conn, MBString.Str_Num_Val(lVendorInvoice_Record),
                                        "acpinv", PrdSet, PostingYear,
                                        out invoicePeriodPosted, out paymentPeriodString))
                                    {
                                        string Error;
                                        Error = "Unable to process payment. Payments cannot be posted to periods prior to the invoice." + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf;
                                        Error = Error + "You selected " + paymentPeriodString + " for posting the payments, but invoice record " + lVendorInvoice_Record + " for vendor " + lVendor.ToString() + " is posted to " + invoicePeriodPosted + ". The selected period needs to be " + invoicePeriodPosted + " or later.";
                                        MBMessageBox.mbMsgBox(Error);
                                        return;
                                    }
                                }
                            }
                        }
                    }

                    // Issuer and card are read once and shared by every posted row.
                    lVendor_CardNumber = MBString.Str_Num_Val(cmbCreditCard.Text);
                    lVendorPayment_CardIssuer = MBString.Str_Num_Val(cmbCardIssuer.Text);

                    multipleLgrtrnPayment = false;

                    // The count includes checked rows with a second payee, so two checked rows
                    // give suffixed document numbers even if only one of them is posted.
                    if (Frm4_3_2.DefInstance.listView1.CheckedIndices.Count > 1)
                    {
                        multipleLgrtrnPayment = true;
                    }

                    try
                    {
                        System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
                        success = false;
                        using (NorveTor.SQL.Transaction DynamicTransaction = conn.BeginTransaction())
                        {
                            // Advances only for rows that are actually posted, so skipped
                            // second-payee rows leave no gap in the suffixes.
                            int documentNumber = 1;
                            string postWithThisDocumentNumber = "";
                            foreach (int itmx in Frm4_3_2.DefInstance.listView1.CheckedIndices)
                            {
                                decimal lVendor = MBString.Str_Num_Val(Frm4_3_2.DefInstance.listView1.Items[itmx].Text);
                                string secondPayee = Frm4_3_2.DefInstance.listView1.Items[itmx].SubItems[Frm4_3_2.DefInstance.listView1.Columns["SecondPayee"].Index].Text;
                                if (secondPayee.Length == 0)
                                {
                                    if (multipleLgrtrnPayment)
                                    {
                                        // Example: Trans# "A1234" on the third posted row gives
                                        // "A1234-3". The result is cut from the right down to 15
                                        // characters, so an 11-character Trans# on row 1000 gives
                                        // 16 characters and loses its last digit.
                                        postWithThisDocumentNumber = Text1[1].Text + "-" + documentNumber;
                                        while (postWithThisDocumentNumber.Length > 15)
                                        {
                                            postWithThisDocumentNumber = postWithThisDocumentNumber.Substring(0, postWithThisDocumentNumber.Length - 1);
                                        }
                                    }
                                    else
                                    {
                                        postWithThisDocumentNumber = Text1[1].Text;
                                    }

                                    // The amount to pay comes from subitem position 2, while the
                                    // other values are located by column name.
                                    decimal ToPayAmount = MBString.Str_Num_Val(Frm4_3_2.DefInstance.listView1.Items[itmx].SubItems[2].Text);

                                    // Total Discount
                                    decimal totDiscount = MBString.Str_Num_Val(Frm4_3_2.DefInstance.listView1.Items[itmx].SubItems[Frm4_3_2.DefInstance.listView1.Columns["VendDiscountAmount"].Index].Text);

                                    string lVendorInvoiceRecords = Frm4_3_2.DefInstance.listView1.Items[itmx].SubItems[Frm4_3_2.DefInstance.listView1.Columns["VendInvoiceRecords"].Index].Text;

                                    string lVendorInvoiceAmount = Frm4_3_2.DefInstance.listView1.Items[itmx].SubItems[Frm4_3_2.DefInstance.listView1.Columns["VendInvoiceRecordsToPayAmount"].Index].Text;

                                    // Post the payment
                                    decimal Payment_Count = LedgerProcessor.Lgr_Pst_Vnd_CreditCard(
                                        DynamicTransaction,
                                        Text1[2].Text,
                                        postWithThisDocumentNumber,
                                        lVendor,
                                        ToPayAmount,
                                        totDiscount,
                                        lVendorInvoiceRecords,
                                        lVendorInvoiceAmount,
                                        lVendorPayment_CardIssuer,
                                        lVendor_CardNumber,
                                        PostingYear, PrdSet);

                                    // When the transaction date does not match the chosen period,
                                    // an alert pointing at the posted lgrtrn record is sent within
                                    // the same transaction.
                                    if (DateFunctions.AlertPostDateMismatch(DynamicTransaction, PrdSet, PostingYear, Text1[2].Text))
                                    {
                                        ProgramAlertManager.ProgramAlert programAlert = ProgramAlertManager.InitializeAlert();
                                        programAlert.RecordNumber = Payment_Count;
                                        programAlert.DrillTable = "lgrtrn";
                                        programAlert.TransactionSource = ProgramAlertManager.TransactionSource.PAY;
                                        programAlert.TransactionEnteredBy = GlobalConstants.CurUsr;
                                        programAlert.PostDateMismatch = true;
                                        programAlert.PostingYear = PostingYear;
                                        programAlert.Period = PrdSet;
                                        programAlert.TransactionDate = Text1[2].Text;

                                        ProgramAlertManager.SendProgamAlerts(DynamicTransaction, programAlert);
                                    }

                                    documentNumber++;
                                }
                            } // End For

                            // Commit Transaction
                            DynamicTransaction.Commit();
                            success = true;

                            // Messages gathered by the transaction while posting are shown
                            // together in one scrollable box after the commit.
                            if (DynamicTransaction.HasMessages())
                            {
                                using (var scrollableMessage = new ScrollableMessage(AppInit.GateKeeper.FullProdName, DatabaseConnection.singleton.Database, GlobalConstants.dpiFactor))
                                {
                                    scrollableMessage.Show(DynamicTransaction.CreateConcatenatedMessage(), ScrollableMessage.MsgBoxIcon.Information, ScrollableMessage.MsgBoxButtons.OK, ScrollableMessage.MsgBoxDefaultButton.First);
                                }
                            }
                        }
                    }

                    catch (NorveTor.SQL.Exceptions.SQLException ex)
                    {
                        Diagnostics.Log.Exception(ex, String.Empty, string.Empty);
                        MessageStrings.ShowSQLErrorMessage(ex.Message);
                    }

                    Cursor.Current = Cursors.Default;

                    if (success)
                    {
                        // The payment list on Frm4_3_2 is refreshed through the same connection so
                        // it reflects the posted payments before this form closes.
                        Frm4_3_2.DefInstance.UpdateSetToPayList(conn);
                        MBMessageBox.mbMsgBox("Credit Card posting is complete.");

                        Close();
                    }
                }
                else
                {
                    // Already, done, bailing out
                    Close();
                }
            }
        }

        /// <summary>
        /// Order matters: the snapshot must follow the caller's setting of PrdSet and PostingYear,
        /// ConfigureMenuAndToolBar shows them on the button, and only then can the date replace the
        /// button's period.
        /// </summary>
        private void VendorPaymentsCreditCardSelection_Load(System.Object eventSender, System.EventArgs eventArgs)
        {
            formBasicCaption = this.Text;

            FormManager.Frm_Frm_Lod(ref Changes, "mscfld", this, false);

            // Selecting the first issuer raises SelectedIndexChanged, which fills the card combo
            // and selects its first card.
            FormManager.PopulateCardIssuerCombo(cmbCardIssuer);
            if (cmbCardIssuer.Items.Count > 0)
            {
                // select the first one
                cmbCardIssuer.SelectedIndex = 0;
            }

            PeriodPassedIn = PrdSet;
            PostingYearPassedIn = PostingYear;
            ConfigureMenuAndToolBar();

            // default the date field with the transaction date
            if (Text1[2].Text.Length == 0)
            {
                Text1[2].Text = MBDate.CurDte();
            }

            using (Connection conn = DatabaseConnection.singleton.Database.CreateConnection())
            {
                // The return value is ignored here, so a period change made at load does not raise
                // ChangedPeriodFromDate and Post will not ask about it.
                FormManager.SetPostingPeriodFromDate(conn, mbToolBar1, Text1[2].Text);
            }
        }

        private void cmbCreditCard_Enter(System.Object sender, System.EventArgs eventArgs)
        {
            FormManager.Frm_Cmb_Gfc(cmbCreditCard);
        }

        private void cmbCreditCard_KeyDown(System.Object sender, System.Windows.Forms.KeyEventArgs eventArgs)
        {
            int KeyCode = (int)eventArgs.KeyCode;

            FormManager.Frm_Cmb_Dwn(cmbCreditCard, ref KeyCode);
        }

        private void cmbCreditCard_KeyPress(System.Object sender, System.Windows.Forms.KeyPressEventArgs eventArgs)
        {
            // FormManager may rewrite the character or set it to 0 to swallow it; 0 marks the key
            // handled and is written back as the null character.
            int KeyAscii = eventArgs.KeyChar;

            FormManager.Frm_Cmb_Prs(ref KeyAscii);
            if (KeyAscii == 0)
            {
                eventArgs.Handled = true;
            }
            eventArgs.KeyChar = Convert.ToChar(KeyAscii);
        }

        private void cmbCardIssuer_Enter(System.Object sender, System.EventArgs eventArgs)
        {
            FormManager.Frm_Cmb_Gfc(cmbCardIssuer);
        }

        private void cmbCardIssuer_KeyDown(System.Object sender, System.Windows.Forms.KeyEventArgs eventArgs)
        {
            int KeyCode = (int)eventArgs.KeyCode;

            FormManager.Frm_Cmb_Dwn(cmbCardIssuer, ref KeyCode);
        }

        private void cmbCardIssuer_KeyPress(System.Object sender, System.Windows.Forms.KeyPressEventArgs eventArgs)
        {
            int KeyAscii = eventArgs.KeyChar;

            FormManager.Frm_Cmb_Prs(ref KeyAscii);
            if (KeyAscii == 0)
            {
                eventArgs.Handled = true;
            }
            eventArgs.KeyChar = Convert.ToChar(KeyAscii);
        }

        /// <summary>
        /// The credit card list window opens only when Dbs_Vfy_Grp for group 4, 7, 2 returns
        /// non-zero; either way the card combo is reloaded for the current issuer and the previous
        /// card, if its value was above 0, is selected again.
        /// </summary>
        private void _Cmb_Lst_5_Click(System.Object sender, System.EventArgs e)
        {
            using (Connection conn = DatabaseConnection.singleton.Database.CreateConnection())
            {
                //==================================================================
                // Display Credit Card List (Frm4_7_2)
                //==================================================================

                Frm4_7_2 tempFormInstance = null;
                int FormType = DBFunctions.Dbs_Vfy_Grp(conn, 4, 7, 2);
                if (FormType != 0)
                {
                    using (tempFormInstance = new Frm4_7_2())
                    {
                        FormManager.Frm_Shw_Frm(tempFormInstance, 1);
                    }
                }

                decimal presentlySelectedItem = MBString.Str_Num_Val(cmbCreditCard.Text);
                FormManager.PopulateCreditCardCombo(cmbCreditCard, MBString.Str_Num_Val(cmbCardIssuer.Text));

                if (presentlySelectedItem > 0)
                {
                    ListBoxManager.Lst_Dft_Cmb(1, cmbCreditCard, presentlySelectedItem.ToString());
                }
            }
        }

        public void Mnu_Exit_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            Close();
        }

        private void Text1_Enter(System.Object eventSender, System.EventArgs eventArgs)
        {
            // The text box is found by its index in Text1, so the shared handlers work for both
            // boxes.
            FormManager.Frm_Txt_Gfc(ref Changes, Text1[Array.IndexOf(Text1, eventSender)]);
        }

        private void Text1_KeyDown(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
        {
            int KeyCode = (int)eventArgs.KeyCode;
            // Modifier keys occupy the upper word of KeyData, so dividing by 0x10000 gives a mask:
            // Shift 1, Control 2, Alt 4; Ctrl+Shift gives 0x30000 / 0x10000 = 3.
            int Shift = (int)eventArgs.KeyData / 0x10000;
            FormManager.Frm_Key_Dwn(Text1[Array.IndexOf(Text1, eventSender)], KeyCode, Shift, ref Changes);

        }

        private void Text1_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
        {
            int KeyAscii = eventArgs.KeyChar;
            // As with the combos, a KeyAscii of 0 after the call means the key is suppressed.
            FormManager.Frm_Txt_Lng(ref Changes, ref KeyAscii, Text1[Array.IndexOf(Text1, eventSender)]);

            if (KeyAscii == 0)
            {
                eventArgs.Handled = true;
            }
            eventArgs.KeyChar = Convert.ToChar(KeyAscii);
        }

        private void Text1_Leave(System.Object eventSender, System.EventArgs eventArgs)
        {
            int result = 0;
            result = FormManager.Frm_Txt_Lfc(Text1[Array.IndexOf(Text1, eventSender)]);


            using (Connection conn = DatabaseConnection.singleton.Database.CreateConnection())
            {
                //Veriffy the date is valid, and get the posting period and fiscal year

                if (Array.IndexOf(Text1, eventSender) == 2)
                {
                    // Only the date box (index 2) recalculates the period, and only a true result,
                    // meaning the button changed, raises ChangedPeriodFromDate.
                    if (FormManager.SetPostingPeriodFromDate(conn, mbToolBar1, Text1[2].Text))
                    {
                        ChangedPeriodFromDate = true;
                    }
                }
            }
        }

        private void Mnu_Period_Click(System.Object sender, System.EventArgs e)
        {
            FormManager.Frm_Act_Prd(this);
        }

        private void _Cmb_Lst_Issuer_Click(System.Object sender, System.EventArgs e)
        {

            using (Connection conn = DatabaseConnection.singleton.Database.CreateConnection())
            {
                //==================================================================
                // Display Card Issuer List (Frm4_7_1)
                //==================================================================

                Frm4_7_1 tempFormInstance = null;
                // Same pattern as the card list: the issuer list window opens only when its group
                // check returns non-zero, then the issuer combo is reloaded and the previous
                // issuer reselected when its value was above 0.
                int FormType = DBFunctions.Dbs_Vfy_Grp(conn, 4, 7, 1);
                if (FormType != 0)
                {
                    using (tempFormInstance = new Frm4_7_1())
                    {
                        FormManager.Frm_Shw_Frm(tempFormInstance, 1);
                    }
                }

                decimal presentlySelectedItem = MBString.Str_Num_Val(cmbCardIssuer.Text);
                FormManager.PopulateCardIssuerCombo(cmbCardIssuer);

                if (presentlySelectedItem > 0)
                {
                    ListBoxManager.Lst_Dft_Cmb(1, cmbCardIssuer, presentlySelectedItem.ToString());
                }
            }
        }

        private void cmbCardIssuer_SelectedIndexChanged(System.Object sender, System.EventArgs e)
        {
            // An issuer value above 0 reloads the cards for that issuer and selects the first one
            // if any exist; otherwise the card selection is cleared.
            if (MBString.Str_Num_Val(cmbCardIssuer.Text) > 0)
            {
                FormManager.PopulateCreditCardCombo(cmbCreditCard, MBString.Str_Num_Val(cmbCardIssuer.Text));
                if (cmbCreditCard.Items.Count > 0)
                {
                    cmbCreditCard.SelectedIndex = 0;
                }
            }
            else
            {
                cmbCreditCard.SelectedIndex = -1;
            }

        }

        private void VendorPaymentsCreditCardSelection_Shown(object sender, EventArgs e)
        {
            // The title is rebuilt from the caption captured at Load using the form's width, font
            // and title-bar buttons.
            this.Text = FormManager.GetDynamicWindowTitle(formBasicCaption, this.Width, this.Font, this.ControlBox, this.MinimizeBox, this.MaximizeBox);
        }

        // Displays the calendar
        private void Btn_Wnd_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            // The button's index in Btn_Wnd selects the Text1 box with the same index.
            FormManager.Frm_Wnd_Clk(Text1[Array.IndexOf(Btn_Wnd, eventSender)], ref Changes);
        }
        #endregion

        #region Menu and Toolbar

        /// <summary>
        /// Adding Period after Save and then removing everything except btnPeriod leaves only the
        /// period button. The menu is narrowed to end where the toolbar starts, every remaining
        /// ToolStripButton opens the period dialog through Mnu_Period_Click, and finally PrdSet and
        /// PostingYear are shown on the button, so they must be set before Load.
        /// </summary>
        private void ConfigureMenuAndToolBar()
        {
            mbToolBar1.AddCommandButton(MBToolBar.CommandButton.Period, "btnSave", MBToolBar.InsertRelation.InsertAfter, false);
            mbToolBar1.RemoveAllCommandButtonsExcept(new string[] { "btnPeriod" });
            MainMenu1.Width = mbToolBar1.Left;

            // Wire up event handlers
            foreach (ToolStripItem item in mbToolBar1.toolStrip_CommandButtons.Items)
            {
                if (item is ToolStripButton)
                {
                    item.Click += new System.EventHandler(this.Mnu_Period_Click);
                }
            }

            using (DatabaseConnection.singleton.Database.CreateConnection())
            {
                mbToolBar1.SetPostingPeriodOnButton(PrdSet, PostingYear);
            }
        }

        private void Mnu_Period_Click_1(object sender, EventArgs e)
        {
            // The menu path sets GlobalConstants.PmPrd to 1 before opening the period dialog; the
            // toolbar path through Mnu_Period_Click does not.
            GlobalConstants.PmPrd = 1;
            FormManager.Frm_Act_Prd(this);
        }

        private void Mnu_Exit_Click_1(object sender, EventArgs e)
        {
            // Exit clicks Cancel so it goes through the closing branch of Command1_Click.
            Command1[1].PerformClick();
        }
        #endregion
    }
}
