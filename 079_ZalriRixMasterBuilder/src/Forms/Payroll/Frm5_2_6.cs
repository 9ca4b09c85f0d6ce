/*
 * Posts selected payroll records to the general ledger from a Windows Forms dialog, with one
 * ledger transaction per record. Command1_Click drives a run: it checks the checking account, the
 * calculation setup in payded and the direct deposit batches, then takes record numbers from
 * Rcd_Lst and works out each record's posting period from the toolbar or from the check date. It
 * builds tab-separated journal line text by pay type and status, commits each record through
 * GL.Dbs_Lgr_Rcd and GL.Dbs_Lgr_Grd, and updates payrec and the job and equipment cost rows. In
 * summary mode each record posts only its checking and clearing lines, while BuildArrays gathers
 * the detail that Consolidate turns into one summary entry after the loop. The fields
 * blnPostingHalted and Rcds are shared by the loop, its helper checks, Cancel and File_Err, so a
 * halt set anywhere stops the run between records.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using NorveTor.SQL;
using ZalriRix.BusinessLogic;
using ZalriRix.BusinessObjects;
using ZalriRix.DataAccess;
using ZalriRix.HelpViewer;
using ZalriRix.MasterBuilder;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Posting;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.MasterBuilder.Utilities;
using ZalriRix.Messaging;
using ZalriRix.NumberUtilities;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;

namespace ZalriRix.MasterBuilder.Forms.Payroll
{
    using GL = ZalriRix.BusinessLogic.GL;

    /// <summary>
    /// Defines the <see cref="ZalriRix.MasterBuilder.Forms.Payroll.Frm5_2_6"/> object.
    /// </summary>
	class Frm5_2_6 : VbxForm
	{
        /// <summary>
        /// Codes used with mbMsgBox: the first two are passed as its style argument and the last
        /// two are compared with its return value, so a prompt built with the yes/no style is
        /// answered by matching 6 or 7.
        /// </summary>
        private const int MsgBoxYesNoQuestion = 36;
        private const int MsgBoxInformation = 64;
        private const int MsgBoxResultYes = 6;
        private const int MsgBoxResultNo = 7;

        /// <summary>
        /// Shared default form returned by DefInstance; the constructor can also set it, so
        /// whichever path creates the first form becomes the default.
        /// </summary>
        private static Frm5_2_6 m_vb6FormDefInstance;
        /// <summary>
        /// True only while DefInstance is inside its own constructor call, which tells the
        /// constructor to register itself without running the entry-point test.
        /// </summary>
        private static bool m_InitializingDefInstance;

        /// <summary>
        /// Caption captured in Load before anything changes the title, so Shown always builds the
        /// dynamic title from the plain caption rather than from an earlier result.
        /// </summary>
        private string formBasicCaption = string.Empty;

        /// <summary>
        /// Control arrays that handlers use with Array.IndexOf to learn which control raised an
        /// event. Text1 has eight slots but slot 0 is never filled: 1 is the checking account, 2
        /// and 3 the pay period range, 4 and 5 the record range, 6 the pick list and 7 the summary
        /// account.
        /// </summary>
        public System.Windows.Forms.Button[] Command1 = new System.Windows.Forms.Button[3];
        public System.Windows.Forms.Label[] Label1 = new System.Windows.Forms.Label[5];
        public System.Windows.Forms.Button[] Btn_Wnd = new System.Windows.Forms.Button[1];
        public VbxTextBox[] Text1 = new VbxTextBox[8];

        /// <summary>
        /// Returns the shared form and creates a new one when none exists or the previous one has
        /// been disposed, so a closed form is never handed out again.
        /// </summary>
        public static Frm5_2_6 DefInstance
        {
            get
            {
                if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
                {
                    // Raised around the constructor call so the constructor stores this new form
                    // as the default instance before InitializeComponent runs.
                    m_InitializingDefInstance = true;
                    m_vb6FormDefInstance = new Frm5_2_6();
                    m_InitializingDefInstance = false;
                    m_vb6FormDefInstance.mHasDefInstance = true;
                }
                return m_vb6FormDefInstance;
            }
            // Lets callers replace or clear the shared instance; setting null makes the next get
            // create a fresh form.
            set
            {
                m_vb6FormDefInstance = value;
            }
        }

        /// <summary>
        /// The first form built becomes the default instance when it comes from DefInstance, or
        /// when this form type declares the program's entry point; later forms leave the default
        /// alone. The controls and the control arrays are then built.
        /// </summary>
        public Frm5_2_6()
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
                        // For an assembly without an entry point, EntryPoint is null and reading
                        // DeclaringType throws; the catch logs that and the form is simply not
                        // registered.
                        if (System.Reflection.Assembly.GetExecutingAssembly().EntryPoint.DeclaringType == this.GetType())
                        {
                            m_vb6FormDefInstance = this;
                        }
                    }
                    catch (Exception ex)
                    {
                        Sage.Diagnostics.Log.Exception(ex);
                    }
                }
            }
            // InitializeComponent must run before the array fillers, because they copy control
            // references that are still null until the designer code creates them.
            InitializeComponent();
            InitializeLabel1();
            InitializeCommand1();
            InitializeText1();
            InitializeBtn_Wnd();
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Disposes the designer's component container, which owns the tooltip, before the base
        /// form cleanup; components is null only if InitializeComponent never ran.
        /// </summary>
        [DebuggerNonUserCode()]
		protected override void Dispose(bool Disposing)
		{
            if (Disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(Disposing);
        }
        //Required by the Windows Form Designer
        private System.ComponentModel.IContainer components;
        public System.Windows.Forms.ToolTip ToolTip1;
        public System.Windows.Forms.ToolStripMenuItem Mnu_File;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Period;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Edit;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Context;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Help;
        public System.Windows.Forms.MenuStrip MainMenu1;
        public System.Windows.Forms.Button Btn_Wnd4;
        /// <summary>
        /// Post in Summary check box: Command1_Click reads its CheckState as Cred, where 1 selects
        /// summary posting, and Check1_Click enables the summary account field only while it is
        /// checked.
        /// </summary>
        public VbxCheckBox Check1;
        private VbxTextBox _Text1_7;
        private VbxTextBox _Text1_3;
        private VbxTextBox _Text1_2;
        public System.Windows.Forms.Button _Btn_Wnd_0;
        public System.Windows.Forms.Button Command2;
        public System.Windows.Forms.ProgressBar ProgressBar1;
        private System.Windows.Forms.Button _Command1_1;
        private System.Windows.Forms.Button _Command1_0;
        private VbxTextBox _Text1_6;
        private VbxTextBox _Text1_5;
        private VbxTextBox _Text1_4;
        private VbxTextBox _Text1_1;
        private System.Windows.Forms.Label _Label1_2;
        private System.Windows.Forms.Label _Label1_4;
        private System.Windows.Forms.Label _Label1_3;
        private System.Windows.Forms.Label _Label1_1;
        private System.Windows.Forms.Label _Label1_0;
        public System.Windows.Forms.StatusStrip StatusBar1;
        /// <summary>
        /// Status text that the posting run writes through StatusBar1.Items[0] to show progress by
        /// record.
        /// </summary>
        private System.Windows.Forms.ToolStripStatusLabel StatuBar1;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Exit;
        private System.Windows.Forms.Button _Command1_2;
        /// <summary>
        /// Toolbar that holds the posting period button; Command1_Click reads the period and fiscal
        /// year from it, and ConfigureToolBar seeds it at load.
        /// </summary>
        public MBToolBar mbToolBar1;
        public ToolStripMenuItem Mnu_Options;
		/// <summary>
		/// Admin-tagged options persisted in MscDta; when one is checked, every record's check date
		/// or pay period ending date is tested against its posting period before that record is
		/// posted.
		/// </summary>
		private ToolStripMenuItem Mnu_VerifyCheckDate;
		private ToolStripMenuItem Mnu_VerifyPayPeriodEndingDate;
        /// <summary>
        /// Shown only when the company sets posting periods from dates; when checked it forces
        /// every record into the toolbar period instead of one calculated from its check date.
        /// </summary>
        public VbxCheckBox chkPostToPeriod;

        //NOTE: The following procedure is required by the Windows Form Designer
        //It can be modified using the Windows Form Designer.  
        //Do not modify it using the code editor.
        [DebuggerStepThrough()]
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Frm5_2_6));
			ToolTip1 = new System.Windows.Forms.ToolTip(components);
			Btn_Wnd4 = new System.Windows.Forms.Button();
			_Btn_Wnd_0 = new System.Windows.Forms.Button();
			Command2 = new System.Windows.Forms.Button();
			MainMenu1 = new System.Windows.Forms.MenuStrip();
			Mnu_File = new System.Windows.Forms.ToolStripMenuItem();
			Mnu_Exit = new System.Windows.Forms.ToolStripMenuItem();
			Mnu_Edit = new System.Windows.Forms.ToolStripMenuItem();
			Mnu_Period = new System.Windows.Forms.ToolStripMenuItem();
			Mnu_Options = new System.Windows.Forms.ToolStripMenuItem();
			Mnu_VerifyCheckDate = new System.Windows.Forms.ToolStripMenuItem();
			Mnu_VerifyPayPeriodEndingDate = new System.Windows.Forms.ToolStripMenuItem();
			Mnu_Help = new System.Windows.Forms.ToolStripMenuItem();
			Mnu_Context = new System.Windows.Forms.ToolStripMenuItem();
			Check1 = new VbxCheckBox();
			_Text1_7 = new VbxTextBox();
			_Text1_3 = new VbxTextBox();
			_Text1_2 = new VbxTextBox();
			ProgressBar1 = new System.Windows.Forms.ProgressBar();
			_Command1_1 = new System.Windows.Forms.Button();
			_Command1_0 = new System.Windows.Forms.Button();
			_Text1_6 = new VbxTextBox();
			_Text1_5 = new VbxTextBox();
			_Text1_4 = new VbxTextBox();
			_Text1_1 = new VbxTextBox();
			_Label1_2 = new System.Windows.Forms.Label();
			_Label1_4 = new System.Windows.Forms.Label();
			_Label1_3 = new System.Windows.Forms.Label();
			_Label1_1 = new System.Windows.Forms.Label();
			_Label1_0 = new System.Windows.Forms.Label();
			StatusBar1 = new System.Windows.Forms.StatusStrip();
			StatuBar1 = new System.Windows.Forms.ToolStripStatusLabel();
			_Command1_2 = new System.Windows.Forms.Button();
			mbToolBar1 = new MBToolBar();
			chkPostToPeriod = new VbxCheckBox();
			MainMenu1.SuspendLayout();
			StatusBar1.SuspendLayout();
			SuspendLayout();
			// 
			// Btn_Wnd4
			// 
			Btn_Wnd4.BackColor = System.Drawing.SystemColors.Control;
			Btn_Wnd4.Cursor = System.Windows.Forms.Cursors.Default;
			Btn_Wnd4.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
			Btn_Wnd4.FlatAppearance.BorderSize = 0;
			Btn_Wnd4.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
			Btn_Wnd4.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
			Btn_Wnd4.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			Btn_Wnd4.ForeColor = System.Drawing.SystemColors.ControlText;
			Btn_Wnd4.Image = (Image)resources.GetObject("Btn_Wnd4.Image");
			Btn_Wnd4.Location = new System.Drawing.Point(372, 207);
			Btn_Wnd4.Name = "Btn_Wnd4";
			Btn_Wnd4.RightToLeft = RightToLeft.No;
			Btn_Wnd4.Size = new System.Drawing.Size(20, 23);
			Btn_Wnd4.TabIndex = 22;
			Btn_Wnd4.TabStop = false;
			ToolTip1.SetToolTip(Btn_Wnd4, "Display lookup window");
			Btn_Wnd4.UseVisualStyleBackColor = false;
			Btn_Wnd4.Click += new System.EventHandler(Btn_Wnd4_Click);
			Btn_Wnd4.MouseEnter += new System.EventHandler(Btn_Wnd_MouseEnter);
			Btn_Wnd4.MouseLeave += new System.EventHandler(Btn_Wnd_MouseLeave);
			// 
			// _Btn_Wnd_0
			// 
			_Btn_Wnd_0.BackColor = System.Drawing.SystemColors.Control;
			_Btn_Wnd_0.Cursor = System.Windows.Forms.Cursors.Default;
			_Btn_Wnd_0.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
			_Btn_Wnd_0.FlatAppearance.BorderSize = 0;
			_Btn_Wnd_0.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
			_Btn_Wnd_0.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
			_Btn_Wnd_0.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			_Btn_Wnd_0.ForeColor = System.Drawing.SystemColors.ControlText;
			_Btn_Wnd_0.Image = (Image)resources.GetObject("_Btn_Wnd_0.Image");
			_Btn_Wnd_0.Location = new System.Drawing.Point(4, 34);
			_Btn_Wnd_0.Name = "_Btn_Wnd_0";
			_Btn_Wnd_0.RightToLeft = RightToLeft.No;
			_Btn_Wnd_0.Size = new System.Drawing.Size(20, 23);
			_Btn_Wnd_0.TabIndex = 17;
			_Btn_Wnd_0.TabStop = false;
			ToolTip1.SetToolTip(_Btn_Wnd_0, "Display lookup window");
			_Btn_Wnd_0.UseVisualStyleBackColor = false;
			_Btn_Wnd_0.Visible = false;
			_Btn_Wnd_0.Click += new System.EventHandler(Btn_Wnd_Click);
			_Btn_Wnd_0.MouseEnter += new System.EventHandler(Btn_Wnd_MouseEnter);
			_Btn_Wnd_0.MouseLeave += new System.EventHandler(Btn_Wnd_MouseLeave);
			// 
			// Command2
			// 
			Command2.BackColor = System.Drawing.SystemColors.Control;
			Command2.Cursor = System.Windows.Forms.Cursors.Default;
			Command2.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
			Command2.FlatAppearance.BorderSize = 0;
			Command2.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
			Command2.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
			Command2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			Command2.ForeColor = System.Drawing.SystemColors.ControlText;
			Command2.Image = ZalriRix.MasterBuilder.Properties.Resources.Lookup;
			Command2.Location = new System.Drawing.Point(372, 132);
			Command2.Name = "Command2";
			Command2.RightToLeft = RightToLeft.No;
			Command2.Size = new System.Drawing.Size(20, 23);
			Command2.TabIndex = 16;
			Command2.TabStop = false;
			ToolTip1.SetToolTip(Command2, "Display pick list window");
			Command2.UseVisualStyleBackColor = false;
			Command2.Click += new System.EventHandler(Command2_Click);
			Command2.MouseEnter += new System.EventHandler(Command2_MouseEnter);
			Command2.MouseLeave += new System.EventHandler(Command2_MouseLeave);
			// 
			// MainMenu1
			// 
			MainMenu1.AutoSize = false;
			MainMenu1.BackColor = System.Drawing.SystemColors.MenuBar;
			MainMenu1.Dock = System.Windows.Forms.DockStyle.None;
			MainMenu1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { Mnu_File, Mnu_Edit, Mnu_Options, Mnu_Help });
			MainMenu1.Location = new System.Drawing.Point(0, 0);
			MainMenu1.Name = "MainMenu1";
			MainMenu1.Size = new System.Drawing.Size(209, 27);
			MainMenu1.TabIndex = 23;
			// 
			// Mnu_File
			// 
			Mnu_File.BackColor = System.Drawing.SystemColors.Control;
			Mnu_File.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { Mnu_Exit });
			Mnu_File.ForeColor = System.Drawing.SystemColors.ControlText;
			Mnu_File.Name = "Mnu_File";
			Mnu_File.Size = new System.Drawing.Size(37, 23);
			Mnu_File.Text = "&File";
			// 
			// Mnu_Exit
			// 
			Mnu_Exit.Name = "Mnu_Exit";
			Mnu_Exit.Size = new System.Drawing.Size(93, 22);
			Mnu_Exit.Text = "E&xit";
			Mnu_Exit.Click += new System.EventHandler(Mnu_Exit_Click);
			// 
			// Mnu_Edit
			// 
			Mnu_Edit.BackColor = System.Drawing.SystemColors.Control;
			Mnu_Edit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { Mnu_Period });
			Mnu_Edit.ForeColor = System.Drawing.SystemColors.ControlText;
			Mnu_Edit.Name = "Mnu_Edit";
			Mnu_Edit.Size = new System.Drawing.Size(39, 23);
			Mnu_Edit.Text = "&Edit";
			// 
			// Mnu_Period
			// 
			Mnu_Period.Name = "Mnu_Period";
			Mnu_Period.ShortcutKeys = Keys.Control | Keys.M;
			Mnu_Period.Size = new System.Drawing.Size(153, 22);
			Mnu_Period.Text = "&Period";
			Mnu_Period.Click += new System.EventHandler(Mnu_Period_Click);
			// 
			// Mnu_Options
			// 
			Mnu_Options.CheckOnClick = true;
			Mnu_Options.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { Mnu_VerifyCheckDate, Mnu_VerifyPayPeriodEndingDate });
			Mnu_Options.Name = "Mnu_Options";
			Mnu_Options.Size = new System.Drawing.Size(61, 23);
			Mnu_Options.Text = "&Options";
			// 
			// Mnu_VerifyCheckDate
			// 
			Mnu_VerifyCheckDate.Name = "Mnu_VerifyCheckDate";
			Mnu_VerifyCheckDate.Size = new System.Drawing.Size(358, 22);
			Mnu_VerifyCheckDate.Tag = "ADMINONLY";
			Mnu_VerifyCheckDate.Text = "Verify &Check Date Is Within Posting Period";
			Mnu_VerifyCheckDate.Click += new System.EventHandler(Mnu_VerifyCheckDate_Click);
			// 
			// Mnu_VerifyPayPeriodEndingDate
			// 
			Mnu_VerifyPayPeriodEndingDate.Name = "Mnu_VerifyPayPeriodEndingDate";
			Mnu_VerifyPayPeriodEndingDate.Size = new System.Drawing.Size(358, 22);
			Mnu_VerifyPayPeriodEndingDate.Tag = "ADMINONLY";
			Mnu_VerifyPayPeriodEndingDate.Text = "Verify &Pay Period Ending Date Is Within Posting Period";
			Mnu_VerifyPayPeriodEndingDate.Click += new System.EventHandler(Mnu_VerifyPayPeriodEndingDate_Click);
			// 
			// Mnu_Help
			// 
			Mnu_Help.BackColor = System.Drawing.SystemColors.Control;
			Mnu_Help.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { Mnu_Context });
			Mnu_Help.ForeColor = System.Drawing.SystemColors.ControlText;
			Mnu_Help.Name = "Mnu_Help";
			Mnu_Help.Size = new System.Drawing.Size(44, 23);
			Mnu_Help.Text = "&Help";
			// 
			// Mnu_Context
			// 
			Mnu_Context.Name = "Mnu_Context";
			Mnu_Context.ShortcutKeys = Keys.F1;
			Mnu_Context.Size = new System.Drawing.Size(195, 22);
			Mnu_Context.Text = "&About this Window";
			Mnu_Context.Click += new System.EventHandler(this.mnu_Context_Click);
			// 
			// Check1
			// 
			Check1.AutoSize = true;
			Check1.BackColor = System.Drawing.SystemColors.Control;
			Check1.Cursor = System.Windows.Forms.Cursors.Default;
			Check1.DataChanged = false;
			Check1.DataField = "mscfld.pstsum";
			Check1.ForeColor = System.Drawing.SystemColors.WindowText;
			Check1.HasChangeHistory = false;
			Check1.HasSecurity = false;
			Check1.Location = new System.Drawing.Point(142, 183);
			Check1.Name = "Check1";
			Check1.RightToLeft = RightToLeft.No;
			Check1.Size = new System.Drawing.Size(116, 19);
			Check1.TabIndex = 7;
			Check1.Tag = "";
			Check1.Text = "Post in Summary";
			Check1.UseVisualStyleBackColor = false;
			Check1.CheckStateChanged += new System.EventHandler(this.Check1_CheckStateChanged);
			Check1.Click += new System.EventHandler(this.Check1_Click);
			Check1.Enter += new System.EventHandler(this.Check1_Enter);
			Check1.KeyDown += new KeyEventHandler(Check1_KeyDown);
			Check1.KeyPress += new KeyPressEventHandler(Check1_KeyPress);
			// 
			// _Text1_7
			// 
			_Text1_7.AcceptsReturn = true;
			_Text1_7.BackColor = System.Drawing.SystemColors.Window;
			_Text1_7.Cursor = System.Windows.Forms.Cursors.IBeam;
			_Text1_7.DataChanged = false;
			_Text1_7.DataField = "mscfld.sumact";
			_Text1_7.Enabled = false;
			_Text1_7.ForeColor = System.Drawing.SystemColors.WindowText;
			_Text1_7.HasChangeHistory = false;
			_Text1_7.HasSecurity = false;
			_Text1_7.HideCaret = false;
			_Text1_7.IsGridTextBox = false;
			_Text1_7.KillF7Default = false;
			_Text1_7.Location = new System.Drawing.Point(142, 207);
			_Text1_7.MaxLength = 0;
			_Text1_7.Name = "_Text1_7";
			_Text1_7.RightToLeft = RightToLeft.No;
			_Text1_7.SelectTextOnEnter = true;
			_Text1_7.Size = new System.Drawing.Size(230, 23);
			_Text1_7.SuppressMessages = false;
			_Text1_7.SuppressSelectOnFocus = false;
			_Text1_7.TabIndex = 8;
			_Text1_7.Tag = "ND";
			_Text1_7.UnderlineColor = System.Drawing.Color.Red;
			_Text1_7.Enter += new System.EventHandler(this.Text1_Enter);
			_Text1_7.KeyDown += new KeyEventHandler(this.Text1_KeyDown);
			_Text1_7.KeyPress += new KeyPressEventHandler(this.Text1_KeyPress);
			_Text1_7.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_3
			// 
			_Text1_3.AcceptsReturn = true;
			_Text1_3.BackColor = System.Drawing.SystemColors.Window;
			_Text1_3.Cursor = System.Windows.Forms.Cursors.IBeam;
			_Text1_3.DataChanged = false;
			_Text1_3.DataField = "mscfld.paydte";
			_Text1_3.ForeColor = System.Drawing.SystemColors.WindowText;
			_Text1_3.HasChangeHistory = false;
			_Text1_3.HasSecurity = false;
			_Text1_3.HideCaret = false;
			_Text1_3.IsGridTextBox = false;
			_Text1_3.KillF7Default = false;
			_Text1_3.Location = new System.Drawing.Point(272, 78);
			_Text1_3.MaxLength = 0;
			_Text1_3.Name = "_Text1_3";
			_Text1_3.RightToLeft = RightToLeft.No;
			_Text1_3.SelectTextOnEnter = true;
			_Text1_3.Size = new System.Drawing.Size(100, 23);
			_Text1_3.SuppressMessages = false;
			_Text1_3.SuppressSelectOnFocus = false;
			_Text1_3.TabIndex = 3;
			_Text1_3.Tag = "ND";
			_Text1_3.UnderlineColor = System.Drawing.Color.Red;
			_Text1_3.Enter += new System.EventHandler(this.Text1_Enter);
			_Text1_3.KeyDown += new KeyEventHandler(this.Text1_KeyDown);
			_Text1_3.KeyPress += new KeyPressEventHandler(this.Text1_KeyPress);
			_Text1_3.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_2
			// 
			_Text1_2.AcceptsReturn = true;
			_Text1_2.BackColor = System.Drawing.SystemColors.Window;
			_Text1_2.Cursor = System.Windows.Forms.Cursors.IBeam;
			_Text1_2.DataChanged = false;
			_Text1_2.DataField = "mscfld.paydte";
			_Text1_2.ForeColor = System.Drawing.SystemColors.WindowText;
			_Text1_2.HasChangeHistory = false;
			_Text1_2.HasSecurity = false;
			_Text1_2.HideCaret = false;
			_Text1_2.IsGridTextBox = false;
			_Text1_2.KillF7Default = false;
			_Text1_2.Location = new System.Drawing.Point(142, 78);
			_Text1_2.MaxLength = 0;
			_Text1_2.Name = "_Text1_2";
			_Text1_2.RightToLeft = RightToLeft.No;
			_Text1_2.SelectTextOnEnter = true;
			_Text1_2.Size = new System.Drawing.Size(100, 23);
			_Text1_2.SuppressMessages = false;
			_Text1_2.SuppressSelectOnFocus = false;
			_Text1_2.TabIndex = 2;
			_Text1_2.Tag = "ND";
			_Text1_2.UnderlineColor = System.Drawing.Color.Red;
			_Text1_2.Enter += new System.EventHandler(this.Text1_Enter);
			_Text1_2.KeyDown += new KeyEventHandler(this.Text1_KeyDown);
			_Text1_2.KeyPress += new KeyPressEventHandler(this.Text1_KeyPress);
			_Text1_2.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// ProgressBar1
			// 
			ProgressBar1.Location = new System.Drawing.Point(142, 302);
			ProgressBar1.Name = "ProgressBar1";
			ProgressBar1.Size = new System.Drawing.Size(230, 22);
			ProgressBar1.TabIndex = 15;
			// 
			// _Command1_1
			// 
			_Command1_1.BackColor = System.Drawing.SystemColors.Control;
			_Command1_1.Cursor = System.Windows.Forms.Cursors.Default;
			_Command1_1.Enabled = false;
			_Command1_1.ForeColor = System.Drawing.SystemColors.ControlText;
			_Command1_1.Location = new System.Drawing.Point(255, 335);
			_Command1_1.Name = "_Command1_1";
			_Command1_1.RightToLeft = RightToLeft.No;
			_Command1_1.Size = new System.Drawing.Size(80, 25);
			_Command1_1.TabIndex = 11;
			_Command1_1.Text = "Cancel";
			_Command1_1.UseVisualStyleBackColor = true;
			_Command1_1.Click += new System.EventHandler(this.Command1_Click);
			// 
			// _Command1_0
			// 
			_Command1_0.BackColor = System.Drawing.SystemColors.Control;
			_Command1_0.Cursor = System.Windows.Forms.Cursors.Default;
			_Command1_0.ForeColor = System.Drawing.SystemColors.ControlText;
			_Command1_0.Location = new System.Drawing.Point(141, 335);
			_Command1_0.Name = "_Command1_0";
			_Command1_0.RightToLeft = RightToLeft.No;
			_Command1_0.Size = new System.Drawing.Size(110, 25);
			_Command1_0.TabIndex = 10;
			_Command1_0.Text = "Post Payroll";
			_Command1_0.UseVisualStyleBackColor = true;
			_Command1_0.Click += new System.EventHandler(this.Command1_Click);
			// 
			// _Text1_6
			// 
			_Text1_6.AcceptsReturn = true;
			_Text1_6.BackColor = System.Drawing.SystemColors.Window;
			_Text1_6.Cursor = System.Windows.Forms.Cursors.IBeam;
			_Text1_6.DataChanged = false;
			_Text1_6.DataField = "mscfld.reclst";
			_Text1_6.ForeColor = System.Drawing.SystemColors.WindowText;
			_Text1_6.HasChangeHistory = false;
			_Text1_6.HasSecurity = false;
			_Text1_6.HideCaret = false;
			_Text1_6.IsGridTextBox = false;
			_Text1_6.KillF7Default = false;
			_Text1_6.Location = new System.Drawing.Point(142, 132);
			_Text1_6.MaxLength = 0;
			_Text1_6.Name = "_Text1_6";
			_Text1_6.RightToLeft = RightToLeft.No;
			_Text1_6.SelectTextOnEnter = true;
			_Text1_6.Size = new System.Drawing.Size(230, 23);
			_Text1_6.SuppressMessages = false;
			_Text1_6.SuppressSelectOnFocus = false;
			_Text1_6.TabIndex = 6;
			_Text1_6.Tag = "ND";
			_Text1_6.UnderlineColor = System.Drawing.Color.Red;
			_Text1_6.Enter += new System.EventHandler(this.Text1_Enter);
			_Text1_6.KeyDown += new KeyEventHandler(this.Text1_KeyDown);
			_Text1_6.KeyPress += new KeyPressEventHandler(this.Text1_KeyPress);
			_Text1_6.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_5
			// 
			_Text1_5.AcceptsReturn = true;
			_Text1_5.BackColor = System.Drawing.SystemColors.Window;
			_Text1_5.Cursor = System.Windows.Forms.Cursors.IBeam;
			_Text1_5.DataChanged = false;
			_Text1_5.DataField = "mscfld.payrcl";
			_Text1_5.ForeColor = System.Drawing.SystemColors.WindowText;
			_Text1_5.HasChangeHistory = false;
			_Text1_5.HasSecurity = false;
			_Text1_5.HideCaret = false;
			_Text1_5.IsGridTextBox = false;
			_Text1_5.KillF7Default = false;
			_Text1_5.Location = new System.Drawing.Point(272, 105);
			_Text1_5.MaxLength = 0;
			_Text1_5.Name = "_Text1_5";
			_Text1_5.RightToLeft = RightToLeft.No;
			_Text1_5.SelectTextOnEnter = true;
			_Text1_5.Size = new System.Drawing.Size(100, 23);
			_Text1_5.SuppressMessages = false;
			_Text1_5.SuppressSelectOnFocus = false;
			_Text1_5.TabIndex = 5;
			_Text1_5.Tag = "ND";
			_Text1_5.UnderlineColor = System.Drawing.Color.Red;
			_Text1_5.Enter += new System.EventHandler(this.Text1_Enter);
			_Text1_5.KeyDown += new KeyEventHandler(this.Text1_KeyDown);
			_Text1_5.KeyPress += new KeyPressEventHandler(this.Text1_KeyPress);
			_Text1_5.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_4
			// 
			_Text1_4.AcceptsReturn = true;
			_Text1_4.BackColor = System.Drawing.SystemColors.Window;
			_Text1_4.Cursor = System.Windows.Forms.Cursors.IBeam;
			_Text1_4.DataChanged = false;
			_Text1_4.DataField = "mscfld.payrcf";
			_Text1_4.ForeColor = System.Drawing.SystemColors.WindowText;
			_Text1_4.HasChangeHistory = false;
			_Text1_4.HasSecurity = false;
			_Text1_4.HideCaret = false;
			_Text1_4.IsGridTextBox = false;
			_Text1_4.KillF7Default = false;
			_Text1_4.Location = new System.Drawing.Point(142, 105);
			_Text1_4.MaxLength = 0;
			_Text1_4.Name = "_Text1_4";
			_Text1_4.RightToLeft = RightToLeft.No;
			_Text1_4.SelectTextOnEnter = true;
			_Text1_4.Size = new System.Drawing.Size(100, 23);
			_Text1_4.SuppressMessages = false;
			_Text1_4.SuppressSelectOnFocus = false;
			_Text1_4.TabIndex = 4;
			_Text1_4.Tag = "ND";
			_Text1_4.UnderlineColor = System.Drawing.Color.Red;
			_Text1_4.Enter += new System.EventHandler(this.Text1_Enter);
			_Text1_4.KeyDown += new KeyEventHandler(this.Text1_KeyDown);
			_Text1_4.KeyPress += new KeyPressEventHandler(this.Text1_KeyPress);
			_Text1_4.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_1
			// 
			_Text1_1.AcceptsReturn = true;
			_Text1_1.BackColor = System.Drawing.SystemColors.Window;
			_Text1_1.Cursor = System.Windows.Forms.Cursors.IBeam;
			_Text1_1.DataChanged = false;
			_Text1_1.DataField = "mscfld.chkact";
			_Text1_1.ForeColor = System.Drawing.SystemColors.WindowText;
			_Text1_1.HasChangeHistory = false;
			_Text1_1.HasSecurity = false;
			_Text1_1.HideCaret = false;
			_Text1_1.IsGridTextBox = false;
			_Text1_1.KillF7Default = false;
			_Text1_1.Location = new System.Drawing.Point(142, 51);
			_Text1_1.MaxLength = 0;
			_Text1_1.Name = "_Text1_1";
			_Text1_1.RightToLeft = RightToLeft.No;
			_Text1_1.SelectTextOnEnter = true;
			_Text1_1.Size = new System.Drawing.Size(230, 23);
			_Text1_1.SuppressMessages = false;
			_Text1_1.SuppressSelectOnFocus = false;
			_Text1_1.TabIndex = 1;
			_Text1_1.Tag = "ND";
			_Text1_1.UnderlineColor = System.Drawing.Color.Red;
			_Text1_1.Enter += new System.EventHandler(this.Text1_Enter);
			_Text1_1.KeyDown += new KeyEventHandler(this.Text1_KeyDown);
			_Text1_1.KeyPress += new KeyPressEventHandler(this.Text1_KeyPress);
			_Text1_1.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Label1_2
			// 
			_Label1_2.BackColor = System.Drawing.SystemColors.Control;
			_Label1_2.Cursor = System.Windows.Forms.Cursors.Default;
			_Label1_2.ForeColor = System.Drawing.SystemColors.WindowText;
			_Label1_2.Location = new System.Drawing.Point(7, 210);
			_Label1_2.Name = "_Label1_2";
			_Label1_2.RightToLeft = RightToLeft.No;
			_Label1_2.Size = new System.Drawing.Size(133, 15);
			_Label1_2.TabIndex = 20;
			_Label1_2.Text = "Summary Account";
			_Label1_2.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// _Label1_4
			// 
			_Label1_4.BackColor = System.Drawing.SystemColors.Control;
			_Label1_4.Cursor = System.Windows.Forms.Cursors.Default;
			_Label1_4.ForeColor = System.Drawing.SystemColors.WindowText;
			_Label1_4.Location = new System.Drawing.Point(7, 135);
			_Label1_4.Name = "_Label1_4";
			_Label1_4.RightToLeft = RightToLeft.No;
			_Label1_4.Size = new System.Drawing.Size(133, 15);
			_Label1_4.TabIndex = 13;
			_Label1_4.Text = "Record Pick List";
			_Label1_4.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// _Label1_3
			// 
			_Label1_3.BackColor = System.Drawing.SystemColors.Control;
			_Label1_3.Cursor = System.Windows.Forms.Cursors.Default;
			_Label1_3.ForeColor = System.Drawing.SystemColors.WindowText;
			_Label1_3.Location = new System.Drawing.Point(7, 108);
			_Label1_3.Name = "_Label1_3";
			_Label1_3.RightToLeft = RightToLeft.No;
			_Label1_3.Size = new System.Drawing.Size(133, 15);
			_Label1_3.TabIndex = 12;
			_Label1_3.Text = "Record#";
			_Label1_3.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// _Label1_1
			// 
			_Label1_1.BackColor = System.Drawing.SystemColors.Control;
			_Label1_1.Cursor = System.Windows.Forms.Cursors.Default;
			_Label1_1.ForeColor = System.Drawing.SystemColors.WindowText;
			_Label1_1.Location = new System.Drawing.Point(7, 81);
			_Label1_1.Name = "_Label1_1";
			_Label1_1.RightToLeft = RightToLeft.No;
			_Label1_1.Size = new System.Drawing.Size(133, 15);
			_Label1_1.TabIndex = 11;
			_Label1_1.Text = "Pay Period Ending";
			_Label1_1.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// _Label1_0
			// 
			_Label1_0.BackColor = System.Drawing.SystemColors.Control;
			_Label1_0.Cursor = System.Windows.Forms.Cursors.Default;
			_Label1_0.ForeColor = System.Drawing.SystemColors.WindowText;
			_Label1_0.Location = new System.Drawing.Point(7, 54);
			_Label1_0.Name = "_Label1_0";
			_Label1_0.RightToLeft = RightToLeft.No;
			_Label1_0.Size = new System.Drawing.Size(133, 15);
			_Label1_0.TabIndex = 10;
			_Label1_0.Text = "* Checking Account";
			_Label1_0.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// StatusBar1
			// 
			StatusBar1.BackColor = System.Drawing.SystemColors.MenuBar;
			StatusBar1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { StatuBar1 });
			StatusBar1.Location = new System.Drawing.Point(0, 372);
			StatusBar1.Name = "StatusBar1";
			StatusBar1.Size = new System.Drawing.Size(431, 22);
			StatusBar1.SizingGrip = false;
			StatusBar1.TabIndex = 54;
			// 
			// StatuBar1
			// 
			StatuBar1.Name = "StatuBar1";
			StatuBar1.Size = new System.Drawing.Size(416, 17);
			StatuBar1.Spring = true;
			StatuBar1.Text = "toolStripStatusLabel1";
			StatuBar1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _Command1_2
			// 
			_Command1_2.BackColor = System.Drawing.SystemColors.Control;
			_Command1_2.Cursor = System.Windows.Forms.Cursors.Default;
			_Command1_2.ForeColor = System.Drawing.SystemColors.ControlText;
			_Command1_2.Location = new System.Drawing.Point(339, 335);
			_Command1_2.Name = "_Command1_2";
			_Command1_2.RightToLeft = RightToLeft.No;
			_Command1_2.Size = new System.Drawing.Size(80, 25);
			_Command1_2.TabIndex = 55;
			_Command1_2.Text = "Close";
			_Command1_2.UseVisualStyleBackColor = true;
			_Command1_2.Click += new System.EventHandler(this.Command1_Click);
			// 
			// mbToolBar1
			// 
			mbToolBar1.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			mbToolBar1.AutoSize = true;
			mbToolBar1.BackColor = System.Drawing.SystemColors.MenuBar;
			mbToolBar1.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			mbToolBar1.Location = new System.Drawing.Point(245, 0);
			mbToolBar1.Name = "mbToolBar1";
			mbToolBar1.Size = new System.Drawing.Size(186, 27);
			mbToolBar1.TabIndex = 56;
			mbToolBar1.TabStop = false;
			// 
			// chkPostToPeriod
			// 
			chkPostToPeriod.AutoSize = true;
			chkPostToPeriod.BackColor = System.Drawing.SystemColors.Control;
			chkPostToPeriod.Cursor = System.Windows.Forms.Cursors.Default;
			chkPostToPeriod.DataChanged = false;
			chkPostToPeriod.DataField = "mscfld.526chk";
			chkPostToPeriod.ForeColor = System.Drawing.SystemColors.WindowText;
			chkPostToPeriod.HasChangeHistory = false;
			chkPostToPeriod.HasSecurity = false;
			chkPostToPeriod.Location = new System.Drawing.Point(142, 258);
			chkPostToPeriod.Name = "chkPostToPeriod";
			chkPostToPeriod.RightToLeft = RightToLeft.No;
			chkPostToPeriod.Size = new System.Drawing.Size(146, 19);
			chkPostToPeriod.TabIndex = 9;
			chkPostToPeriod.Tag = "";
			chkPostToPeriod.Text = "Post to selected period";
			chkPostToPeriod.UseVisualStyleBackColor = false;
			chkPostToPeriod.Visible = false;
			chkPostToPeriod.Enter += new System.EventHandler(chkPostToPeriod_Enter);
			chkPostToPeriod.KeyDown += new KeyEventHandler(chkPostToPeriod_KeyDown);
			chkPostToPeriod.KeyPress += new KeyPressEventHandler(chkPostToPeriod_KeyPress);
			// 
			// Frm5_2_6
			// 
			BackColor = System.Drawing.SystemColors.Control;
			ClientSize = new System.Drawing.Size(431, 394);
			Controls.Add(chkPostToPeriod);
			Controls.Add(MainMenu1);
			Controls.Add(mbToolBar1);
			Controls.Add(_Command1_2);
			Controls.Add(StatusBar1);
			Controls.Add(Btn_Wnd4);
			Controls.Add(_Text1_7);
			Controls.Add(Command2);
			Controls.Add(ProgressBar1);
			Controls.Add(_Command1_1);
			Controls.Add(_Command1_0);
			Controls.Add(_Label1_2);
			Controls.Add(_Label1_4);
			Controls.Add(_Label1_3);
			Controls.Add(_Label1_1);
			Controls.Add(_Label1_0);
			Controls.Add(_Text1_6);
			Controls.Add(_Text1_5);
			Controls.Add(_Text1_4);
			Controls.Add(_Text1_3);
			Controls.Add(_Text1_2);
			Controls.Add(_Text1_1);
			Controls.Add(Check1);
			Controls.Add(_Btn_Wnd_0);
			Cursor = System.Windows.Forms.Cursors.Default;
			Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			HelpContextID = 5582;
			Icon = ZalriRix.MasterBuilder.Properties.Resources.ProductIcon;
			Location = new System.Drawing.Point(188, 158);
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "Frm5_2_6";
			RightToLeft = RightToLeft.No;
			SizeGripStyle = SizeGripStyle.Hide;
			StartPosition = FormStartPosition.Manual;
			Tag = "Frm5_2_5";
			Text = "5-2-6 Post Payroll to GL";
			Closed += new System.EventHandler(this.Frm5_2_6_Closed);
			Load += new System.EventHandler(this.Frm5_2_6_Load);
			Shown += new System.EventHandler(Frm5_2_6_Shown);
			MainMenu1.ResumeLayout(false);
			MainMenu1.PerformLayout();
			StatusBar1.ResumeLayout(false);
			StatusBar1.PerformLayout();
			ResumeLayout(false);
			PerformLayout();

		}
		/// <summary>
		/// Fills the control arrays by index so event handlers can map a sender back to its slot;
		/// only the indices matter, not the order of the assignments.
		/// </summary>
		private void InitializeLabel1()
		{
			Label1[2] = _Label1_2;
			Label1[4] = _Label1_4;
			Label1[3] = _Label1_3;
			Label1[1] = _Label1_1;
			Label1[0] = _Label1_0;
		}
		private void InitializeCommand1()
		{
			Command1[2] = _Command1_2;
			Command1[1] = _Command1_1;
			Command1[0] = _Command1_0;
		}
		/// <summary>
		/// Text1[0] stays null, so every loop and lookup over Text1 in this form uses indices 1 to
		/// 7 only.
		/// </summary>
		private void InitializeText1()
		{
			Text1[7] = _Text1_7;
			Text1[3] = _Text1_3;
			Text1[2] = _Text1_2;
			Text1[6] = _Text1_6;
			Text1[5] = _Text1_5;
			Text1[4] = _Text1_4;
			Text1[1] = _Text1_1;
		}
		private void InitializeBtn_Wnd()
		{
			Btn_Wnd[0] = _Btn_Wnd_0;
		}
		#endregion
		/// <summary>
		/// Adds a debit and a credit amount into the summary totals, kept in five parallel arrays
		/// with one entry per account and subaccount pair from index 1; index 0 is never used.
		/// HasElm is 0 while the arrays are empty and -1 afterwards, and FndAct returns the entry
		/// updated. Example: with empty arrays, a 100 debit to account 5000 sub 0 creates entry 1;
		/// a 20 credit to the same pair adds to entry 1; account 2100 sub 7 then becomes entry 2
		/// and every array grows to length 3.
		/// </summary>
		private void BuildArrays(ref int FndAct, ref int HasElm, ref decimal[] LgrAct, decimal Act, ref decimal[] LgrSub, decimal Sba, ref decimal[] LgrDbt, ref decimal[] LgrCrd, ref string[] LinDsc, string Dsc, decimal DbtAmt, decimal CrdAmt)
		{
			// Zero means no match yet; the linear search over entries 1 to the upper bound only
			// runs once the arrays hold entries.
			FndAct = 0;
			if (HasElm == -1)
			{
				int RcdNo = 1;
				while (RcdNo <= LgrAct.GetUpperBound(0))
				{
					if (LgrAct[RcdNo] == Act)
					{
						if (LgrSub[RcdNo] == Sba)
						{
							FndAct = RcdNo;
							break;
						}
					}
					RcdNo += 1;
				}
			}
			// No match: the first entry goes at index 1, later ones after the current last entry.
			// All five arrays are resized together so they stay the same length; Array.Resize
			// keeps existing entries, and the first description seen for a pair is the one kept.
			if (FndAct == 0)
			{
				if (HasElm == 0)
				{
					HasElm = -1;
					FndAct = 1;
				}
				else
				{
					FndAct = LgrAct.GetUpperBound(0) + 1;
				}
				Array.Resize<decimal>(ref LgrAct, FndAct + 1);
				Array.Resize<decimal>(ref LgrDbt, FndAct + 1);
				Array.Resize<decimal>(ref LgrSub, FndAct + 1);
				Array.Resize<decimal>(ref LgrCrd, FndAct + 1);
				Array.Resize<string>(ref LinDsc, FndAct + 1);
				LinDsc[FndAct] = Dsc;
				LgrAct[FndAct] = Act;
				LgrSub[FndAct] = Sba;
			}
			// Amounts accumulate, so the same account and subaccount hit by many payroll records
			// sums into a single summary line.
			LgrDbt[FndAct] = LgrDbt[FndAct] + DbtAmt;
			LgrCrd[FndAct] = LgrCrd[FndAct] + CrdAmt;
		}
		/// <summary>
		/// Sorts the summary entries by account, then subaccount, and turns them into ledger line
		/// text through Lgr_Con_Act. It then appends a Clearing line on SumAct for the debit total
		/// minus the credit total. Example: aggregated debits 1000.00 and credits 220.00 give a
		/// Clearing credit of 780.00, which offsets the per-record Clearing debits of 780.00 posted
		/// for net pay. FndAct is only tested for being positive, which holds after any BuildArrays
		/// call.
		/// </summary>
		private void Consolidate(int FndAct, decimal[] LgrAct, decimal[] LgrSub, decimal[] LgrDbt, decimal[] LgrCrd, string[] LinDsc, ref string LgrGrd, decimal SumAct)
		{
			decimal Swp = new decimal();
			int RcdNbr = 0;
			decimal DbtAmt = new decimal();
			decimal CrdAmt = new decimal();
			decimal DifAmt = new decimal();
			if (FndAct > 0)
			{
				// Sort keys share the arrays' 1-based layout. Each key is the account text padded
				// to 10 by Str_Pad_Zer, followed by the subaccount text padded to 10 with '0' by
				// Str_Pad_Str, parsed as one decimal; a decimal holds those 20 digits exactly.
				decimal[] SrtKey = new decimal[LgrAct.GetUpperBound(0) + 1];
				RcdNbr = 1;
				while (RcdNbr <= SrtKey.GetUpperBound(0))
				{
					SrtKey[RcdNbr] = decimal.Parse(MBString.Str_Pad_Zer(LgrAct[RcdNbr].ToString().Trim(), 10) + MBString.Str_Pad_Str(LgrSub[RcdNbr].ToString().Trim(), "0", 10));
					RcdNbr += 1;
				}
				// In-place exchange sort. When a key is smaller than the one before it, the key
				// and all five parallel arrays swap together and the index steps back, never below
				// 2; otherwise it steps forward until it passes the last entry. Example keys 30,
				// 10, 20: swap to 10, 30, 20, move on, swap to 10, 20, 30, then walk to the end.
				RcdNbr = 2;
				while (RcdNbr < SrtKey.GetUpperBound(0) + 1)
				{
					if (SrtKey[RcdNbr] < SrtKey[RcdNbr - 1])
					{
						Swp = SrtKey[RcdNbr];
						SrtKey[RcdNbr] = SrtKey[RcdNbr - 1];
						SrtKey[RcdNbr - 1] = Swp;
						MBNumber.Swp_Num_Cur(ref LgrDbt[RcdNbr], ref LgrDbt[RcdNbr - 1]);
						MBNumber.Swp_Num_Cur(ref LgrCrd[RcdNbr], ref LgrCrd[RcdNbr - 1]);
						MBString.Str_Swp_Str(ref LinDsc[RcdNbr], ref LinDsc[RcdNbr - 1]);
						MBNumber.Swp_Num_Cur(ref LgrAct[RcdNbr], ref LgrAct[RcdNbr - 1]);
						MBNumber.Swp_Num_Cur(ref LgrSub[RcdNbr], ref LgrSub[RcdNbr - 1]);
						if (RcdNbr > 2)
						{
							RcdNbr -= 1;
						}
					}
					else
					{
						RcdNbr += 1;
					}
				}
				// Lgr_Con_Act fills LgrGrd from the sorted arrays; the debit and credit totals
				// below run over the same entries 1 to the upper bound.
				LedgerProcessor.Lgr_Con_Act(LinDsc, LgrAct, LgrSub, LgrDbt, LgrCrd, ref LgrGrd);
				for (RcdNbr = 1; RcdNbr <= LgrDbt.GetUpperBound(0); RcdNbr++)
				{
					DbtAmt += LgrDbt[RcdNbr];
				}
				for (RcdNbr = 1; RcdNbr <= LgrCrd.GetUpperBound(0); RcdNbr++)
				{
					CrdAmt += LgrCrd[RcdNbr];
				}
				// The difference goes in the fifth field, the credit column, so a positive
				// difference credits the summary account and a negative one is written as a
				// negative credit.
				DifAmt = DbtAmt - CrdAmt;
				LgrGrd = LgrGrd + "Clearing\t" + SumAct.ToString() + "\t\t\t" + DifAmt.ToString() + "\r";
			}
		}
		/// <summary>
		/// Set by Cancel, by the department and subaccount checks, and by a No answer to the
		/// continue prompts. The posting loop tests it before each record and after each pay type
		/// block; File_Err and a completed run clear it.
		/// </summary>
		private bool blnPostingHalted = false;

        /// <summary>
        /// Makes sure control account CtlAc carries subaccount SubAct for an employee. Returns -1
        /// when that account's subact field converts to 0, -2 when adding the lgrsub row fails with
        /// an SQL error (after the error is shown), and 0 when the row already exists or was added.
        /// </summary>
        public int Emp_Sub(Connection connection, decimal CtlAc, decimal SubAct, string EmpFst, string EmpLst)
		{
			int Emp_SubRet = 0;
			string fld = String.Empty;
			int RcdLgr = 0;
			// Reads lgract.subact for the account whose recnum equals CtlAc; a value converting to
			// 0 means the account takes no subaccounts.
			RcdLgr = (int)StringUtilities.MBString.Str_Num_Val(MiddleMan.GetField(connection, "lgract", "subact", CtlAc.ToString(), "recnum"));
			if (RcdLgr == 0)
			{
				Emp_SubRet = -1;
			}
            else
            {
                // A subaccount counts as present only when both its number and its controlling
                // account match.
                var conditions = new System.Collections.Generic.Dictionary<string, string>();
				conditions.Add("recnum", SubAct.ToString());
                conditions.Add("ctract", CtlAc.ToString());

                // find the first record that meets these conditions 
                if (!MiddleMan.RecordExists(connection, "lgrsub", conditions))
                {
                    // The new row is named from the first and last names joined by a space, for
                    // both its short and long names.
                    System.Collections.Generic.List<RecordDataInfo> lRecData = new System.Collections.Generic.List<ZalriRix.DataAccess.RecordDataInfo>();
                    lRecData.Add(new RecordDataInfo("recnum", SubAct.ToString()));
                    lRecData.Add(new RecordDataInfo("shtnme", EmpFst + " " + EmpLst));
                    lRecData.Add(new RecordDataInfo("lngnme", EmpFst + " " + EmpLst));
                    lRecData.Add(new RecordDataInfo("ctract", CtlAc.ToString()));
                    try
                    {
                        // The insert commits in its own transaction, so a subaccount created here
                        // remains even if the record that needed it later fails to post.
                        using (Transaction transaction = connection.BeginTransaction())
                        {
                            string newEmployeeSubNumber = String.Empty;
                            MiddleMan.AddNewParentRecord(transaction, "lgrsub", lRecData, out newEmployeeSubNumber);
                            transaction.Commit();
                        }
                    }
                    catch (NorveTor.SQL.Exceptions.SQLException ex)
                    {
                        Sage.Diagnostics.Log.Exception(ex);
                        MessageStrings.ShowSQLErrorMessage(ex.Message);
                        Emp_SubRet = -2;
                    }
				}
			}
			return Emp_SubRet;
		}
		/// <summary>
		/// Switches the form between idle (true) and posting (false). Entry fields, lookups, Post,
		/// Close and the File, Edit and Help menus follow the flag, while Cancel gets the opposite
		/// state, so it is usable only during a run. Text1[0] is skipped, and a Btn_Wnd entry is
		/// touched only when its index exists in that array and it is not null.
		/// </summary>
		private void Enable_Controls(bool blnValue)
		{
			int X = 0;
			for (X = 1; X <= 7; X++)
			{
				Text1[X].Enabled = blnValue;
				if (X <= Btn_Wnd.Length - 1)
				{
					if (Btn_Wnd[X] != null)
					{
						Btn_Wnd[X].Enabled = blnValue;
					}
				}
			}
			Check1.Enabled = blnValue;
			Btn_Wnd4.Enabled = blnValue;
			Command2.Enabled = blnValue;
			Command1[0].Enabled = blnValue;
			Command1[2].Enabled = blnValue;
			Mnu_File.Enabled = blnValue;
			Mnu_Edit.Enabled = blnValue;
			Mnu_Help.Enabled = blnValue;

            // Enable/disable the cancel button
			Command1[1].Enabled = !blnValue;
        }
		/// <summary>
		/// Posting period captured from GlobalConstants.PmPrd at load; Mnu_Period_Click writes it
		/// back before opening the period dialog.
		/// </summary>
		private int FrmPrd;
		/// <summary>
		/// 0 in normal use and -1 while the pointer is over a lookup button, so Text1_Leave skips
		/// its validation once when focus leaves a field for that button.
		/// </summary>
		private int LstFcs;
		/// <summary>
		/// Resolves the department for a line on account ChkAcn. When the account's subact field
		/// converts to 0, departments do not apply and Dpt is cleared to 0. Otherwise a zero Dpt
		/// falls back to EmpDpt, and -1 is returned if it is still zero. Example: subact nonzero,
		/// time card department 0 and position department 12 give Dpt 12 and a result of 0.
		/// </summary>
		private int Fnd_Dpt(Connection connection, decimal ChkAcn, ref decimal Dpt, decimal EmpDpt)
		{
			int Fnd_DptRet = 0;

			if (StringUtilities.MBString.Str_Num_Val(MiddleMan.GetField(connection, "lgract", "subact", ChkAcn.ToString(), "recnum")) == 0M)
			{
				Dpt = 0m;
			}
			else
			{
				if (Dpt == 0)
				{
					Dpt = EmpDpt;
				}
				if (Dpt == 0)
				{
					Fnd_DptRet = -1;
				}
			}
			return Fnd_DptRet;
		}
		/// <summary>
		/// Fnd_Dpt plus the user message and the halt flag; false tells the caller to leave its
		/// loop or case, so the halt check after the pay type switch stops the run.
		/// </summary>
		private bool Fnd_Dpt_Msg(Connection connection, decimal Trn, decimal ChkAcn, ref decimal Dpt, decimal EmpDpt)
		{
			if (Fnd_Dpt(connection, ChkAcn, ref Dpt, EmpDpt) == -1)
			{
				MBMessageBox.mbMsgBox("Unable to post record# " + Trn.ToString() + ". Departments are required for account# " + ChkAcn.ToString() + ". Department not found on time card or employee's position.");
				blnPostingHalted = true;
				return false;
			}
			return true;
		}
		/// <summary>
		/// Wraps Emp_Sub for the posting loop. -1 shows ErrMsg, while -2 has already shown its SQL
		/// message; both set the halt flag and return false, so the calculation line is not
		/// written.
		/// </summary>
		private bool Fnd_Emp_Sub(Connection connection, decimal CtlAc, decimal EmpNbr, string EmpFst, string EmpLst, string ErrMsg)
		{
			int SubRet = Emp_Sub(connection, CtlAc, EmpNbr, EmpFst, EmpLst);
			if (SubRet == -1)
			{
				MBMessageBox.mbMsgBox(ErrMsg);
			}
			if (SubRet == -1 || SubRet == -2)
			{
				blnPostingHalted = true;
				return false;
			}
			return true;
		}
		/// <summary>
		/// Returns the form to idle after an abort: default cursor, empty progress bar and status
		/// text, controls enabled, and the halt flag and posted count cleared. It changes no data,
		/// so records committed before the abort stay posted.
		/// </summary>
		private void File_Err()
		{
			Cursor.Current = Cursors.Default;
			ProgressBar1.Value = 0;
			Enable_Controls(true);
			StatusBar1.Items[0].Text = "";
			blnPostingHalted = false;
			Rcds = 0;
		}
		/// <summary>
		/// Number of records posted so far in the current run; Cancel only halts when it is above
		/// zero, and the progress bar is computed from it.
		/// </summary>
		private int Rcds;
		/// <summary>
		/// Returns the payroll record numbers to post as text, each followed by a tab (101, tab,
		/// 102, tab), and sets RcdCnt to how many there are. Only payrec rows with status 2 or 4
		/// are chosen, narrowed by the pay period range in Text1[2] and Text1[3] and by either the
		/// pick list in Text1[6] or the record range in Text1[4] and Text1[5].
		/// </summary>
		public string Rcd_Lst(ref int RcdCnt)
		{
			System.Text.StringBuilder returnResult = new System.Text.StringBuilder();
			returnResult.Append(string.Empty);
			string lst = String.Empty;
			decimal Frm = new decimal();
			decimal Thr = new decimal();
			string PckTxt = String.Empty;
			string PrdFrm = String.Empty;
			string PrdTho = String.Empty;
			string llcnd = String.Empty;
			string Lcn = String.Empty;
			RcdCnt = 0;
			Lcn = "Select recnum,chknum From payrec Where (status = 2 Or status = 4)";
			llcnd = " And ";
			PrdFrm = Text1[2].Text;
			PrdTho = Text1[3].Text;
			// Period text holding '#', a single quote or ';' is not put into the query. The method
			// returns an empty list with RcdCnt 0 instead, which Command1_Click reports as no
			// payroll records to post.
			char[] unsafeDateChars = { '#', '\'', ';' };
			if (PrdFrm.IndexOfAny(unsafeDateChars) >= 0 || PrdTho.IndexOfAny(unsafeDateChars) >= 0)
			{
				return returnResult.ToString();
			}
			// Dates go in as #-delimited literals. A from date alone, or equal from and to dates,
			// selects that one pay period; two different dates use BETWEEN; a to date without a
			// from date adds no date filter.
			if ((PrdFrm.Length > 0))
			{
				if (PrdFrm == PrdTho || PrdTho == "")
				{
					Lcn = Lcn + llcnd + "payprd = #" + PrdFrm + "#";
				}
				else
				{
					Lcn = Lcn + llcnd + "payprd BETWEEN #" + PrdFrm + "# AND #" + PrdTho + "#";
				}
				llcnd = " And ";
			}
			// The pick list takes precedence: the record range fields are ignored whenever
			// Text1[6] holds text. Str_Pck_Txt rewrites that text into a condition on
			// payrec.recnum, and an empty result adds nothing.
			PckTxt = Text1[6].Text.Trim();
			if ((PckTxt.Length > 0))
			{
				StringUtilities.MBString.Str_Pck_Txt("payrec.recnum", ref PckTxt);
				if (PckTxt != "")
				{
					Lcn = Lcn + llcnd + PckTxt;
					llcnd = " And ";
				}
			}
			else
			{
				// Range rules: from 25 with to 0 or 25 gives recnum = 25; from 0 with to 40 gives
				// recnum Between 0 And 40; both zero adds no filter.
				Frm = StringUtilities.MBString.Str_Num_Val(Text1[4].Text);
				Thr = StringUtilities.MBString.Str_Num_Val(Text1[5].Text);
				if (Frm > 0M || Thr > 0M)
				{
					if (Frm == Thr || Thr == 0M)
					{
						Lcn = Lcn + llcnd + "recnum = " + Frm;
					}
					else
					{
						Lcn = Lcn + llcnd + "recnum Between " + Frm + " And " + Thr;
					}
					llcnd = " And ";
				}
			}
			Lcn = Lcn + " Order by payrec.recnum";
			string[] StrArry = {String.Empty, String.Empty, String.Empty};
            // Reads through the shared database object rather than a caller's connection; rows
            // come back ordered by record number.
            RowData row = DatabaseConnection.singleton.Database.ReadData(Lcn);
            System.Collections.Generic.List<string> FieldData = row.GetFieldData();
            foreach (string rec in FieldData)
            {
                StrArry = MBString.ConvertToStringArray(rec);
                // Field 1 is recnum and field 2 chknum; a row whose check number text is exactly
                // 0000 is left out of both the list and the count.
                if ((StrArry[2] != "0000"))
                {
                    returnResult.Append(StrArry[1] + "\t");
                    RcdCnt = RcdCnt + 1;
                }
            }
            return returnResult.ToString();
		}
		/// <summary>
		/// Every toolbar button routes here through ConfigureToolBar, so the period button behaves
		/// like Edit &gt; Period.
		/// </summary>
		private void Btn_Cmd_Click(Object eventSender, EventArgs eventArgs)
		{
			Mnu_Period_Click(Mnu_Period, eventArgs);
		}
		/// <summary>
		/// Opens the lookup for the summary account field; the index that FormManager returns is
		/// not used.
		/// </summary>
		private void Btn_Wnd4_Click(Object eventSender, System.EventArgs eventArgs)
		{
			int Index = 0;
			FormManager.Frm_Wnd_Clk(Text1[7], ref Index);
		}
		/// <summary>
		/// Marks the summary account label as required while Post in Summary is checked and enables
		/// its field only then. The label's right edge is recorded before the text change and
		/// restored after it, so any change in width moves the left edge instead.
		/// </summary>
		private void Check1_Click(Object eventSender, System.EventArgs eventArgs)
		{
			int FrmRgt = Label1[2].Right;
			if ((Check1.Checked))
			{
				Label1[2].Text = "* Summary Account";
			}
			else
			{
				Label1[2].Text = "Summary Account";
			}
			Label1[2].Left = FrmRgt - Label1[2].Width;
			Text1[7].Enabled = Check1.Checked;

		}
		/// <summary>
		/// Forwards to Check1_Click, so changes made in code keep the label and summary field in
		/// step as clicks do.
		/// </summary>
		private void Check1_CheckStateChanged(Object eventSender, System.EventArgs eventArgs)
		{
			Check1_Click(eventSender, eventArgs);
		}
		private void Check1_Enter(Object eventSender, System.EventArgs eventArgs)
		{
			FormManager.Frm_Cmb_Gfc(Check1);
		}
		private void Check1_KeyDown(Object eventSender, KeyEventArgs eventArgs)
		{
			int KeyCode = (int)eventArgs.KeyCode;
			FormManager.Frm_Chk_Dwn(Check1, KeyCode);
		}
		private void Check1_KeyPress(Object eventSender, KeyPressEventArgs eventArgs)
		{
			// FormManager may replace the character; a result of 0 marks the key handled, so the
			// check box ignores it.
			int KeyAscii = eventArgs.KeyChar;
			FormManager.Frm_Cmb_Prs(ref KeyAscii);
			if (KeyAscii == 0)
			{
				eventArgs.Handled = true;
			}
			eventArgs.KeyChar = Convert.ToChar(KeyAscii);
		}
		/// <summary>
		/// Handles the three Command1 buttons by index: 0 posts, 1 cancels a run in progress, 2
		/// closes the form. Posting runs on the UI thread, with Application.DoEvents between
		/// records so a Cancel click can set the halt flag that the loop checks before the next
		/// record. One connection serves the reads for the whole click, while each record, the
		/// summary and the balance updates are written through separate connections and
		/// transactions.
		/// </summary>
		private void Command1_Click(Object eventSender, System.EventArgs eventArgs)
		{
            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                decimal Trn = 0M;
                string fld = String.Empty;
                string lst = String.Empty;
                string lst1 = String.Empty;
                string DtaStr = String.Empty;
                string LgrGrd = String.Empty;
                string SumGrd = String.Empty;
                string LogStr = String.Empty;
                string LogLin = String.Empty;
                string LogDsc = String.Empty;
                string LogAct = String.Empty;
                string LogSub = String.Empty;
                string LogDbt = String.Empty;
                string LogCrd = String.Empty;
                string flds = String.Empty;
                string ValStr = String.Empty;
                string ValHld = String.Empty;
                string updFields = String.Empty;
                string updValues = String.Empty;
                int UpdCnt = 0;
                string LinDbt = String.Empty;
                string LinDst = String.Empty;
                string LinAct = String.Empty;
                string LblRef = String.Empty;
                string xLblRef = String.Empty;
                string FndDsc = String.Empty;
                string CkSub = String.Empty;
                string DptDsc = String.Empty;
                decimal LgrTtl = 0M;
                decimal SumLgrRcd = 0M;
                decimal LgrRec = 0M;
                decimal DptCtp = 0M;
                decimal ActNbr = 0M;
                decimal ClcAmt = 0M;
                int ClcNbr = 0;
                int PstLin = 0;
                int CfIdx = 0;
                decimal DbtAmt = 0M;
                decimal CrdAmt = 0M;
                decimal LgrJob = 0M;
                decimal LgrEqp = 0M;
                decimal LgrPay = 0M;
                decimal DptNbr = 0M;
                int NotUsd = 0;
                string PosRec = String.Empty;
                decimal NexChk = 0M;
                string EmpRec = String.Empty;
                string EmpFst = String.Empty;
                string EmpLst = String.Empty;
                string PayeeNme = String.Empty;
                decimal PayPst = 0M;
                decimal EmpNbr = 0M;
                decimal ChkGrs = 0M;
                decimal ChkNet = 0M;
                decimal ChkVac = 0M;
                string PayPrd = String.Empty;
                string CckDte = String.Empty;
                string ChkNbr = String.Empty;
                int PayTyp = 0;
                int CckSts = 0;
                string RcdLst = String.Empty;
                int RcdCnt = 0;
                int CalcRcd = 0;
                int AdvClc = 0;
                decimal CtlAct = 0M;
                decimal SumAct = 0M;
                decimal ChkAct = 0M;
                int Cred = 0;
                decimal VacAct = 0M;
                decimal LBch = 0M;
                bool SubFound = true;
                PstPyrl[] PstPrp = null;
                // Calculation settings from payded are indexed by each calculation's record
                // number, so that number has to be below 10000.
                string[] CalcName = new string[10000];
                string[] CalcDbtOvh = new string[10000];
                string[] CalcDbtAdm = new string[10000];
                string[] CalcCrdAct = new string[10000];
                string[] CalcCrdSub = new string[10000];
                int[] CalcType = new int[10000];
                int[] UseEmpSub = new int[10000];
                blnPostingHalted = false;

                // Summary totals filled by BuildArrays only in summary mode; FndIdx and HasElm
                // carry its state from one call to the next.
                decimal[] SumLgrAct = new decimal[0];
                decimal[] SumLgrSub = new decimal[0];
                decimal[] SumLgrDbt = new decimal[0];
                decimal[] SumLgrCrd = new decimal[0];
                string[] SumLinDsc = new string[0];
                int FndIdx = 0;
                int HasElm = 0;
                // CheckState as an integer (Unchecked 0, Checked 1, Indeterminate 2); 1 selects
                // summary posting and 0 detail posting throughout the run.
                Cred = (int)Check1.CheckState;
                StringBuilder PstSum = new StringBuilder();
                string[] StrArry = new string[11];
                int period;
                int year;
                // Period and fiscal year from the toolbar button. The loop may overwrite period
                // and year for each record, so the selected values are kept for records without a
                // calculated period.
                mbToolBar1.GetPeriodAndYearFromButton(out period, out year);
                int selectedPeriod = period;
                int selectedYear = year;

                // Array.IndexOf gives -1 for a sender that is not in Command1, which falls to
                // default and returns.
                switch (Array.IndexOf(Command1, eventSender))
                {
                    case 0:
                    {
                        // Posting is refused outright for an expired subscription, or for a user
                        // who is not a supervisor while PmSave is 0.
                        if (GlobalConstants.IsExpiredSubscription)
                        {
                            var strX = 0;
                            MessageStrings.Std_Msg(35, ref strX);
                            return;
                        }
                        if (Security.IsCurrentUserSupervisor == false && GlobalConstants.PmSave == 0)
                        {
                            MBMessageBox.mbMsgBox("You have not been granted rights to post payroll records in this company!");
                            return;
                        }

                        // The checking account's acttyp must be 1 and its subact must not be
                        // positive; both come back as one tab-separated string and are read in
                        // order.
                        ChkAct = MBString.Str_Num_Val(Text1[1].Text);
                        string acttypsubact = MiddleMan.GetField(connection, "lgract", "acttyp,subact", ChkAct.ToString(), "recnum");
                        int ChkSb = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref acttypsubact, "\t"));
                        int HasSb = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref acttypsubact, "\t"));

                        if ((ChkSb != 1))
                        {
                            MBMessageBox.mbMsgBox("The account you entered is not valid.", MsgBoxInformation, "");
                            return;
                        }
                        if ((HasSb > 0))
                        {
                            string checkName = "Checks";
                            if (AppInit.GateKeeper.GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.Canada)
                            {
                                checkName = "Cheques";
                            }
                            MBMessageBox.mbMsgBox("The account you entered is not valid. " + checkName + " cannot be posted to accounts with subsidiary ledgers.", MsgBoxInformation, "");
                            return;
                        }

                        // Summary mode needs an existing account without subaccounts in Text1[7]
                        // and a Yes at the prompt. Its batch number is one above the highest
                        // paybch in lgrtrn, so the first batch ever is 1.
                        if ((Cred == 1))
                        {
                            if ((Text1[7].Text == ""))
                            {
                                MBMessageBox.mbMsgBox("Unable to post. A Summary Account is required!");
                                FormManager.Frm_Set_Fcs(Text1[7]);
                                return;
                            }

                            SumAct = MBString.Str_Num_Val(Text1[7].Text);
                            if (!MiddleMan.RecordExists(connection, "lgract", SumAct.ToString(), "recnum"))
                            {
                                MBMessageBox.mbMsgBox("Unable to post. The Summary Account you entered is not valid.");
                                FormManager.Frm_Set_Fcs(Text1[7]);
                                return;
                            }

                            if (MBString.Str_Num_Val(MiddleMan.GetField(connection, "lgract", "subact", SumAct.ToString(), "recnum")) != 0M)
                            {
                                MBMessageBox.mbMsgBox("Unable to post. Subaccounts are not allowed on Summary Account!");
                                FormManager.Frm_Set_Fcs(Text1[7]);
                                return;
                            }

                            if (MBMessageBox.mbMsgBox("You have selected to post in summary.\n\nDo you want to continue?", MsgBoxYesNoQuestion, "") == MsgBoxResultNo)
                            {
                                return;
                            }
                            LBch = this.GetLastPayrollSummaryBatchNumber() + 1;
                        }
                        // Period 0 together with a true result from the archive warning ends the
                        // click before the form is disabled.
                        if (period == 0 && LedgerProcessor.Lgr_Archive_Warning())
                        {
                            return;
                        }

                        // From here the form is in posting state: Cancel has focus, everything
                        // else is disabled, and the early exits below restore it through File_Err.
                        FormManager.Frm_Set_Fcs(Command1[1]);
                        Enable_Controls(false);
                        Cursor.Current = Cursors.WaitCursor;
                        StatusBar1.Items[0].Text = "Reading calculations...";
                        Application.DoEvents();
                        // A nonzero result from Lgr_Vfy_Pac aborts the run before any calculation
                        // is read.
                        if (LedgerProcessor.Lgr_Vfy_Pac(connection) != 0)
                        {
                            File_Err();
                            return;
                        }

                        // ConvertToStringArray results are read from index 1, so StrArry[1] is
                        // recnum, [2] taxtyp, [3] the first crdact, and [4] to [10] follow this
                        // field list from clcnme to empsub.
                        fld = "payded.recnum,payded.taxtyp,payded.crdact,payded.clcnme,payded.dbtovh,payded.dbtadm,payded.crdact,payded.crdsub,payded.clctyp,payded.empsub";
                        lst = "Select " + fld + " From payded order by payded.recnum";
                        RowData row = connection.ReadData(lst);
                        foreach (string item in row.GetFieldData())
                        {
                            StrArry = MBString.ConvertToStringArray(item);
                            // A calculation with tax type 14 supplies CtlAct, the control account
                            // for pay type 5 records, and AdvClc, its calculation number; if
                            // several have it, the last one read wins. Looking up that account's
                            // recnum in lgract must give 100 or more, otherwise the run stops.
                            if (MBString.Str_Num_Val(StrArry[2]) == 14M)
                            {
                                CtlAct = MBString.Str_Num_Val(StrArry[3]);
                                AdvClc = (int)MBString.Str_Num_Val(StrArry[1]);
                                if (MBString.Str_Num_Val(MiddleMan.GetField(connection, "lgract", "recnum", CtlAct.ToString(), "recnum")) < 100M)
                                {
                                    MBMessageBox.mbMsgBox("Unable to post. The Credit account on the Payroll Advance deduction is not valid.");
                                    File_Err();
                                    return;
                                }
                            }
                            // In the Canadian edition a tax type 6 calculation supplies VacAct,
                            // the account used by every Vacation Payout line below.
                            if (AppInit.GateKeeper.GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.Canada && MBString.Str_Num_Val(StrArry[2]) == 6M)
                            {
                                VacAct = MBString.Str_Num_Val(StrArry[3]);
                            }
                            CalcRcd = (int)MBString.Str_Num_Val(StrArry[1]);
                            CalcName[CalcRcd] = StrArry[4];
                            CalcDbtOvh[CalcRcd] = MBString.Str_Num_Val(StrArry[5]).ToString();
                            CalcDbtAdm[CalcRcd] = MBString.Str_Num_Val(StrArry[6]).ToString();
                            CalcCrdAct[CalcRcd] = MBString.Str_Num_Val(StrArry[7]).ToString();
                            CalcCrdSub[CalcRcd] = MBString.Str_Num_Val(StrArry[8]).ToString();
                            CalcType[CalcRcd] = (int)MBString.Str_Num_Val(StrArry[9]);
                            UseEmpSub[CalcRcd] = (int)MBString.Str_Num_Val(StrArry[10]);
                        }

                        // The run requires a tax type 14 calculation even when no pay type 5
                        // record is selected.
                        if ((CtlAct == 0M))
                        {
                            MBMessageBox.mbMsgBox("Unable to post. No Payroll Advance deduction found.");
                            File_Err();
                            return;
                        }

                        StatusBar1.Items[0].Text = "Reading payroll records...";
                        RcdLst = Rcd_Lst(ref RcdCnt);
                        // True when the user ticked the period box or the company does not set
                        // periods from dates; in both cases every record uses the toolbar period.
                        bool postToSelectedPeriod = chkPostToPeriod.Checked || !GlobalConstants.UsePeriodSetFromDate;
                        if ((RcdCnt > 0))
                        {
                            // Every selected record with dirdep set must already carry a ddpbch
                            // batch; one record without it stops the whole run before anything is
                            // posted.
                            string DdpRcds = RcdLst;
                            while (DdpRcds != "")
                            {
                                decimal DdpTrn = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref DdpRcds, "\t"));
                                fld = MiddleMan.GetField(connection, "payrec", "dirdep,ddpbch", DdpTrn.ToString(), "recnum");
                                int DirDep = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref fld, "\t"));
                                int DdpBch = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref fld, "\t"));
                                if (DirDep != 0 && DdpBch == 0)
                                {
                                    MBMessageBox.mbMsgBox("Unable to post. One or more direct deposit records have not been processed.");
                                    File_Err();
                                    return;
                                }
                            }
                            StatusBar1.Items[0].Text = "";

                            // This count and period reminder appears only when the toolbar period
                            // applies; the date-driven case gets its own reminder below.
                            if ((postToSelectedPeriod || (Cred == 1)))
                            {
                                if (MBMessageBox.mbMsgBox("Reminder: " + RcdCnt.ToString() + " record(s) will be posted." + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + "Posting period: " + period.ToString() + GlobalConstants.CrtLnf + "Fiscal year: " + year.ToString() + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + "Do you want to continue?", MsgBoxYesNoQuestion, "") != MsgBoxResultYes)
                                {
                                    File_Err();
                                    return;
                                }
                            }
                        }

                        // When the company sets the posting period from the check date, work out the period of each record in advance.
                        List<PayrollCheckPosting> checkDateCalendarPeriodList = new List<PayrollCheckPosting>();
                        bool anyRecordInvalid = false;
                        int recordCount = 0;

                        // Date-driven periods are worked out for every record before posting, so a
                        // record whose period cannot be set stops the run before the first ledger
                        // write. Summary mode skips this, which leaves the list empty and puts
                        // every record in the toolbar period.
                        if (!postToSelectedPeriod && (Cred == 0))
                        {
                            string customPeriodRcds = RcdLst;
                            while (customPeriodRcds != "")
                            {
                                recordCount++;
                                decimal customPeriodTrn = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref customPeriodRcds, "\t"));
                                string customPeriodLstTtl = MiddleMan.GetField(connection, "payrec", "empnum,chkdte,status", customPeriodTrn.ToString(), "recnum");
                                decimal customPeriodEmpNbr = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref customPeriodLstTtl, "\t"));
                                string customPeriodChkDte = MBString.Str_Nxt_Str(1, ref customPeriodLstTtl, "\t");
                                int customPeriodRcdSts = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref customPeriodLstTtl, "\t"));

                                // Only processed direct deposit (2) and pending check (4) records are posted
                                var customPeriodExcludeIfTrue = false;
                                switch (customPeriodRcdSts)
                                {
                                    case 2:
                                    case 4:
                                        break;
                                    default:
                                        customPeriodExcludeIfTrue = true;
                                        break;
                                }

                                if (!customPeriodExcludeIfTrue)
                                {
                                    PayrollCheckPosting checkPosting = new PayrollCheckPosting();
                                    checkPosting.PayrollRecord = customPeriodTrn;
                                    checkPosting.CheckDate = customPeriodChkDte;

                                    int calculatedPeriod = -1;
                                    int calculatedYear = -1;
                                    bool isOnlyOrder = true; 
                                    bool lockedPeriod = false;
                                    bool periodNotInBooks = false;

                                    // Returns true with the period and year for the check date, or
                                    // false with flags telling whether that period is locked or
                                    // not in the books.
                                    if (FormManager.CanSetPostingPeriodFromDate(connection, period, year, customPeriodChkDte, out calculatedPeriod, out calculatedYear, isOnlyOrder, out lockedPeriod, out periodNotInBooks))
                                    {
                                        checkPosting.Period = calculatedPeriod;
                                        checkPosting.Year = calculatedYear;
                                    }
                                    else
                                    {
                                        // The period could not be set from the date; keep the selected period and flag the record.
                                        checkPosting.Period = period;
                                        checkPosting.Year = year;
                                        checkPosting.CantSetPeriodFromDate = true;
                                        checkPosting.IsLockedPeriod = lockedPeriod;
                                        checkPosting.PeriodNotInBooks = periodNotInBooks;
                                    }

                                    checkDateCalendarPeriodList.Add(checkPosting);
                                }
                            }

                            // List the records whose period cannot be set from the date and cancel the posting.
                            if (RcdLst.Length > 0)
                            {
                                // Only the failures are reported, sorted by record number; when
                                // both flags are set, the not-in-books text is shown because it is
                                // assigned last.
                                List<PayrollCheckPosting> badCheckPeriodRecords = checkDateCalendarPeriodList
                                    .Where(x => x.CantSetPeriodFromDate == true)
                                    .OrderBy(j => j.PayrollRecord).ToList();

                                string checkOrChequePlural = "check";
                                string checkOrChequeUpper = "Check";
                                if (AppInit.GateKeeper.GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.Canada)
                                {
                                    checkOrChequePlural = "cheque";
                                    checkOrChequeUpper = "Cheque";
                                }

                                if (badCheckPeriodRecords.Count > 0)
                                {
                                    string recordHint = "record";

                                    if (badCheckPeriodRecords.Count > 1)
                                    {
                                        recordHint = "records";
                                    }

                                    StringBuilder s = new StringBuilder();
                                    s.Append("Unable to post. The program cannot set the period from the " + checkOrChequePlural + " date for " +
                                        "the payroll " + recordHint + " listed below:" + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf);

                                    foreach (PayrollCheckPosting errorRecord in badCheckPeriodRecords)
                                    {
                                        s.Append("Record#  " + errorRecord.PayrollRecord.ToString() + GlobalConstants.CrtLnf);
                                        string dateConflict = String.Empty;

                                        if (errorRecord.IsLockedPeriod)
                                        {
                                            dateConflict = ", is in a locked posting period.";
                                        }

                                        if (errorRecord.PeriodNotInBooks)
                                        {
                                            dateConflict = ", is not in the books.";
                                        }

                                        s.Append("    " + checkOrChequeUpper + " Date " + errorRecord.CheckDate + dateConflict + GlobalConstants.CrtLnf);
                                    }

                                    using (ScrollableMessage sMsg = new ScrollableMessage(AppInit.GateKeeper.FullProdName, DatabaseConnection.singleton.Database, GlobalConstants.dpiFactor))
                                    {
                                        sMsg.Show(s.ToString(), ScrollableMessage.MsgBoxIcon.Exclamation, ScrollableMessage.MsgBoxButtons.OK, ScrollableMessage.MsgBoxDefaultButton.Default, true);
                                    }

                                    File_Err();
                                    return;
                                }

                                // Reached only when every record received a period; a No here
                                // aborts without posting anything.
                                if (MBMessageBox.mbMsgBox("Reminder: Due to your company settings, the posting period will be set using the " + checkOrChequePlural + " date.\n\nDo you want to continue?", MsgBoxYesNoQuestion, "") != MsgBoxResultYes)
                                {
                                    File_Err();
                                    return;
                                }
                            }
                        }

                        // Balance changes that Dbs_Lgr_Grd collects during detail posting and that
                        // are applied in one transaction after the loop; employeeSubsToPost keys
                        // are an account and a subaccount joined by a tab, as split below.
                        var job_eqpmntCostsToPost = new System.Collections.Generic.Dictionary<decimal, decimal>();
                        var employeeSubsToPost = new System.Collections.Generic.Dictionary<string, decimal>();

                        // Counts records that went through date verification, so the continue
                        // question is not asked after the last record.
                        int idxPayrollCheckCounter = 0;
                        // Main loop: each pass takes one record number off the front of RcdLst
                        // until the list is empty or the run halts.
                        while ((RcdLst != ""))
                        {
                            Trn = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref RcdLst, "\t"));

                            // Checked first, so a Cancel or a No answer from the previous pass
                            // stops before this record is read.
                            if (blnPostingHalted == true)
                            {
                                MBMessageBox.mbMsgBox("Reminder: Payroll posting was halted. Some records have not been posted to the ledger.");
                                break;
                            }

                            StatusBar1.Items[0].Text = "Reading Record# " + Trn.ToString();
                            // The payrec fields come back tab-separated and are read in the order
                            // of this field list.
                            lst1 = MiddleMan.GetField(connection, "payrec", "empnum,chknum,chkdte,status,paytyp,netpay,grspay,vacatn,payprd", Trn.ToString(), "recnum");
                            EmpNbr = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref lst1, "\t"));
                            ChkNbr = MBString.Str_Nxt_Str(1, ref lst1, "\t");
                            CckDte = MBString.Str_Nxt_Str(1, ref lst1, "\t");
                            CckSts = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref lst1, "\t"));
                            PayTyp = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref lst1, "\t"));
                            ChkNet = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref lst1, "\t"));
                            ChkGrs = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref lst1, "\t"));
                            ChkVac = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref lst1, "\t"));
                            PayPrd = MBString.Str_Nxt_Str(1, ref lst1, "\t");

                            // Use the period worked out from the check date.
                            if (postToSelectedPeriod == false && !anyRecordInvalid)
                            {
                                // Each record takes its own period from the list built earlier; a
                                // record missing from it, which is every record in summary mode,
                                // falls back to the toolbar period and year.
                                PayrollCheckPosting calendarPeriod = checkDateCalendarPeriodList.Find(x => x.PayrollRecord == Trn);
                                if (calendarPeriod != null)
                                {
                                    period = calendarPeriod.Period;
                                    year = calendarPeriod.Year;
                                }
                                else
                                {
                                    period = selectedPeriod;
                                    year = selectedYear;
                                }
                            }

                            var excludeIfTrue = false;
                            // Records whose status is neither 2 nor 4 are skipped without counting
                            // toward Rcds or the progress bar.
                            switch (CckSts)
                            {
                                case 2:
                                case 4:
                                    break;
                                default:
                                    excludeIfTrue = true;
                                    break;
                            }

                            if (excludeIfTrue)
                            {
                                continue;
                            }

                            // With a verify option on, a DoNotPost answer skips this record. When
                            // more records follow, a No to the continue question sets the halt
                            // flag, so the next pass ends the run.
                            if ((Mnu_VerifyCheckDate.Checked || Mnu_VerifyPayPeriodEndingDate.Checked))
                            {
                                idxPayrollCheckCounter++;
                                if (Mnu_VerifyCheckDate.Checked && VerifyCheckDate(connection, period, year, CckDte, Trn.ToString()) == VerifyPost.DoNotPost)
                                {
                                    excludeIfTrue = true;
                                    if (idxPayrollCheckCounter < RcdCnt && MessageBox.Show("Do you want to continue posting other payroll records?", Application.ProductName, MessageBoxButtons.YesNo) == DialogResult.No)
                                    {
                                        blnPostingHalted = true;
                                    }
                                }
                                if (Mnu_VerifyPayPeriodEndingDate.Checked && VerifyPayPeriodEndingDate(connection, period, year, PayPrd, Trn.ToString()) == VerifyPost.DoNotPost)
                                {
                                    excludeIfTrue = true;
                                    if (idxPayrollCheckCounter < RcdCnt && MessageBox.Show("Do you want to continue posting other payroll records?", Application.ProductName, MessageBoxButtons.YesNo) == DialogResult.No)
                                    {
                                        blnPostingHalted = true;
                                    }
                                }
                            }

                            if (excludeIfTrue)
                            {
                                continue;
                            }

                            // First and last names for new subaccounts, the payee name for the
                            // ledger header, and the position record that supplies wage accounts
                            // and the default department.
                            EmpRec = MiddleMan.GetField(connection, "employ", "fstnme,lstnme,fulfst,paypst", EmpNbr.ToString(), "recnum");
                            EmpFst = MBString.Str_Nxt_Str(1, ref EmpRec, "\t");
                            EmpLst = MBString.Str_Nxt_Str(1, ref EmpRec, "\t");
                            PayeeNme = MBString.Str_Nxt_Str(1, ref EmpRec, "\t");
                            PayPst = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref EmpRec, "\t"));

                            // Ledger header as tab-separated name and value pairs, read by
                            // Dbs_Lgr_Rcd and, in summary mode, printed pair by pair into the
                            // posting log. srcnum is 16 in detail mode and 17 in summary mode,
                            // which also adds paybch; dscrpt is added by pay type and empnum after
                            // the switch.
                            xLblRef = "trnnum\t" + ChkNbr + "\t";
                            xLblRef = xLblRef + "trndte\t" + DateUtilities.MBDate.FormatDate(CckDte) + "\t";
                            xLblRef = xLblRef + "status\t1\t";
                            xLblRef = xLblRef + "actprd\t" + period.ToString().Trim() + "\t";
                            xLblRef = xLblRef + "postyr\t" + year.ToString().Trim() + "\t";
                            xLblRef = xLblRef + "entdte\t" + DateUtilities.MBDate.CurDte() + "\t";
                            xLblRef = xLblRef + "usrnme\t" + GlobalConstants.CurUsr + "\t";

                            if ((Cred == 0))
                            {
                                xLblRef = xLblRef + "srcnum\t16\t";
                            }
                            else
                            {
                                xLblRef = xLblRef + "srcnum\t17\t";
                                xLblRef = xLblRef + "paybch\t" + LBch.ToString() + "\t";
                            }
                            xLblRef = xLblRef + "payee1\t" + PayeeNme + "\t";

                            // Tracks the highest check number met so far in this run; it is
                            // written to the checking account's nxtchk with each posted record.
                            if ((NexChk < MBString.Str_Num_Val(ChkNbr)))
                            {
                                NexChk = MBString.Str_Num_Val(ChkNbr);
                            }

                            // From the employee's position: othact becomes LgrPay, the wage
                            // account used when a record has no pstpyr lines, and dptmnt is the
                            // fallback department for every department lookup.
                            PosRec = MiddleMan.GetField(connection, "paypst", "jobact,eqpact,othact,dptmnt", PayPst.ToString(), "recnum");
                            LgrJob = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref PosRec, "\t"));
                            LgrEqp = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref PosRec, "\t"));
                            LgrPay = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref PosRec, "\t"));
                            DptNbr = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref PosRec, "\t"));

                            // NotUsd is -1 when the wage account's acttyp reads 16, and 0
                            // otherwise; for calculation types 2, 3 and 4 it picks the dbtadm
                            // account instead of dbtovh.
                            if (MiddleMan.GetField(connection, "lgract", "acttyp", LgrPay.ToString(), "recnum") == "16")
                            {
                                NotUsd = -1;
                            }
                            else
                            {
                                NotUsd = 0;
                            }

                            // Calculation amounts for this record, ordered by calculation number;
                            // each pay type below reads them again from this query.
                            fld = "tmcddd.amount,tmcddd.clcnum";
                            lst = "Select " + fld + " From tmcddd Where recnum = " + Trn.ToString() + " Order By tmcddd.clcnum";

                            // Every journal line is description, account, subaccount or
                            // department, debit and credit, separated by tabs and ended by a
                            // carriage return, so the amount's position picks the side. Net Pay,
                            // account, three tabs and the amount credits the checking account; an
                            // amount followed by a tab and the return is a debit. LinDst holds
                            // wage and distribution lines, LinDbt net pay and calculation lines,
                            // and they are joined with LinDst first.
                            switch (PayTyp)
                            {
                                case 1:
                                case 2:
                                case 7:
                                {
                                    DbtAmt = 0M;
                                    CrdAmt = 0M;
                                    // Status 2 posts the payroll; any other status, 4 here, takes
                                    // the else branch, which writes the same lines on the opposite
                                    // sides under a Void description.
                                    if ((CckSts == 2))
                                    {
                                        if ((PayTyp == 1))
                                        {
                                            xLblRef = xLblRef + "dscrpt\tRegular Payroll\t";
                                        }
                                        else if ((PayTyp == 2))
                                        {
                                            xLblRef = xLblRef + "dscrpt\tPayroll Bonus\t";
                                        }
                                        else
                                        {
                                            xLblRef = xLblRef + "dscrpt\tRetiring Allowance\t";
                                        }
                                        LinDbt = "";
                                        LinDst = "";
                                        LinAct = "";
                                        LblRef = "";
                                        PstLin = 0;
                                        // Distribution lines come from pstpyr. DbtAmt starts as
                                        // their total and CrdAmt as net pay, and each calculation
                                        // of type 1, 3 or 4 adds its amount to the credit side.
                                        Red_Pst_Pyr(connection, Trn, ref PstPrp, ref PstLin);
                                        for (CfIdx = 1; CfIdx <= PstPrp.GetUpperBound(0); CfIdx++)
                                        {
                                            DbtAmt = DbtAmt + PstPrp[CfIdx].Amount;
                                        }
                                        // In summary mode only LblRef (the checking account
                                        // credit) and LinAct (a matching debit to the summary
                                        // account) are posted for the record; the detail goes to
                                        // the summary totals instead.
                                        LinDbt = LinDbt + "Net Pay\t" + ChkAct + "\t\t\t" + ChkNet + "\r";
                                        if ((Cred == 1))
                                        {
                                            LblRef = "Net Pay\t" + ChkAct + "\t\t\t" + ChkNet + "\r";
                                            LinAct = "Clearing\t" + SumAct + "\t\t" + ChkNet + "\t\r";
                                        }
                                        CrdAmt = ChkNet;
                                        foreach (string item in connection.ReadData(lst, false, true).GetFieldData())
                                        {
                                            StrArry = MBString.ConvertToStringArray(item);
                                            ClcAmt = MBString.Str_Num_Val(StrArry[1]);
                                            ClcNbr = (int)MBString.Str_Num_Val(StrArry[2]);
                                            // Zero amounts are skipped. With the employee
                                            // subaccount option, the subaccount is the employee
                                            // number and is created under the credit account when
                                            // missing; otherwise the calculation's fixed
                                            // subaccount is used.
                                            if (Math.Abs(ClcAmt) > 0M)
                                            {
                                                if (CalcType[ClcNbr] == 1 || CalcType[ClcNbr] == 3 || CalcType[ClcNbr] == 4)
                                                {
                                                    SubFound = true;
                                                    if (UseEmpSub[ClcNbr] != 0)
                                                    {
                                                        CkSub = EmpNbr.ToString();
                                                        SubFound = Fnd_Emp_Sub(connection, MBString.Str_Num_Val(CalcCrdAct[ClcNbr]), EmpNbr, EmpFst, EmpLst, "Unable to post record# " + Trn.ToString() + ". Subaccounts not allowed for selected Credit Account on Calculation# " + StrArry[2]);
                                                    }
                                                    else
                                                    {
                                                        CkSub = CalcCrdSub[ClcNbr];
                                                    }
                                                    if (SubFound)
                                                    {
                                                        LinDbt = LinDbt + CalcName[ClcNbr] + "\t" + CalcCrdAct[ClcNbr] + "\t" + CkSub + "\t\t" + ClcAmt + "\r";
                                                        if ((Cred == 1))
                                                        {
                                                            FndDsc = CalcName[ClcNbr];
                                                            BuildArrays(ref FndIdx, ref HasElm, ref SumLgrAct, MBString.Str_Num_Val(CalcCrdAct[ClcNbr]), ref SumLgrSub, MBString.Str_Num_Val(CkSub), ref SumLgrDbt, ref SumLgrCrd, ref SumLinDsc, FndDsc, 0M, ClcAmt);
                                                        }
                                                        CrdAmt = CrdAmt + ClcAmt;
                                                    }
                                                }
                                                // A failed subaccount check leaves the calculation
                                                // loop, and the halt check after the switch then
                                                // stops the run.
                                                if (blnPostingHalted == true)
                                                {
                                                    break;
                                                }
                                            }
                                        }
                                        // With distribution lines, each is debited to its own
                                        // account and department; a missing department falls back
                                        // to the position's through Fnd_Dpt_Msg.
                                        if ((PstLin > 0))
                                        {
                                            for (CfIdx = 1; CfIdx <= PstPrp.GetUpperBound(0); CfIdx++)
                                            {
                                                ActNbr = PstPrp[CfIdx].DbtAct;
                                                FndDsc = MiddleMan.GetField(connection, "lgract", "shtnme", ActNbr.ToString(), "recnum");
                                                DptCtp = PstPrp[CfIdx].dptmnt;
                                                if (!Fnd_Dpt_Msg(connection, Trn, ActNbr, ref DptCtp, DptNbr))
                                                {
                                                    break;
                                                }
                                                LinDst = LinDst + FndDsc + "\t" + ActNbr + "\t" + DptCtp + "\t" + PstPrp[CfIdx].Amount + "\t\r";
                                                if ((Cred == 1))
                                                {
                                                    BuildArrays(ref FndIdx, ref HasElm, ref SumLgrAct, ActNbr, ref SumLgrSub, DptCtp, ref SumLgrDbt, ref SumLgrCrd, ref SumLinDsc, FndDsc, PstPrp[CfIdx].Amount, 0M);
                                                }
                                            }
                                            // Canadian edition: the vacation payout is debited to
                                            // VacAct with the employee number in the subaccount
                                            // field and is added to DbtAmt.
                                            if (AppInit.GateKeeper.GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.Canada && Math.Abs(ChkVac) > 0M)
                                            {
                                                DbtAmt = DbtAmt + ChkVac;
                                                ActNbr = VacAct;
                                                LinDst = LinDst + "Vacation Payout\t" + ActNbr + "\t" + EmpNbr + "\t" + ChkVac + "\t\r";
                                                if ((Cred == 1))
                                                {
                                                    BuildArrays(ref FndIdx, ref HasElm, ref SumLgrAct, ActNbr, ref SumLgrSub, EmpNbr, ref SumLgrDbt, ref SumLgrCrd, ref SumLinDsc, FndDsc, ChkVac, 0M);
                                                }
                                            }
                                            if ((blnPostingHalted == true))
                                            {
                                                break;
                                            }
                                            // Debits and credits differing by more than half a
                                            // cent get an Adjustment line on the first
                                            // distribution account. Example: distributions of
                                            // 1000.00 against net 780.00 and deductions of 219.99
                                            // give credits of 999.99, so a debit of -0.01 (credits
                                            // minus debits) is added and both sides total 999.99.
                                            if ((Math.Abs(DbtAmt - CrdAmt) > 0.005M))
                                            {
                                                ActNbr = PstPrp[1].DbtAct;
                                                FndDsc = MiddleMan.GetField(connection, "lgract", "shtnme", ActNbr.ToString(), "recnum");
                                                DptCtp = PstPrp[1].dptmnt;
                                                if (!Fnd_Dpt_Msg(connection, Trn, ActNbr, ref DptCtp, DptNbr))
                                                {
                                                    break;
                                                }
                                                LinDst = LinDst + "Adjustment\t" + ActNbr + "\t" + DptCtp + "\t" + ((double)CrdAmt - (double)DbtAmt).ToString() + "\t\r";
                                            }
                                        }
                                        else
                                        {
                                            // Without distribution lines the whole credit total is
                                            // debited to the position's wage account; in Canada
                                            // the vacation amount comes out first because it gets
                                            // its own line. Example: net 800 plus deductions 200
                                            // with vacation 50 debits 950 to wages and 50 to
                                            // vacation. A zero offset writes no wage line.
                                            decimal Offset = CrdAmt;
                                            if (AppInit.GateKeeper.GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.Canada)
                                            {
                                                Offset = Offset - ChkVac;
                                            }
                                            ActNbr = LgrPay;
                                            FndDsc = MiddleMan.GetField(connection, "lgract", "shtnme", ActNbr.ToString(), "recnum");
                                            DptCtp = DptNbr;
                                            // A failed department lookup leaves the pay type case
                                            // before LinDbt is put together, and the halt flag
                                            // then ends the run.
                                            if (!Fnd_Dpt_Msg(connection, Trn, ActNbr, ref DptCtp, DptNbr))
                                            {
                                                break;
                                            }
                                            if ((Offset != 0M))
                                            {
                                                LinDst = FndDsc + "\t" + LgrPay + "\t" + DptCtp + "\t" + Offset + "\t\r";
                                                if ((Cred == 1))
                                                {
                                                    BuildArrays(ref FndIdx, ref HasElm, ref SumLgrAct, ActNbr, ref SumLgrSub, DptCtp, ref SumLgrDbt, ref SumLgrCrd, ref SumLinDsc, FndDsc, Offset, 0M);
                                                }
                                            }
                                            if (AppInit.GateKeeper.GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.Canada && Math.Abs(ChkVac) > 0M)
                                            {
                                                DbtAmt = DbtAmt + ChkVac;
                                                ActNbr = VacAct;
                                                LinDst = LinDst + "Vacation Payout\t" + ActNbr + "\t" + EmpNbr + "\t" + ChkVac + "\t\r";
                                                if ((Cred == 1))
                                                {
                                                    BuildArrays(ref FndIdx, ref HasElm, ref SumLgrAct, ActNbr, ref SumLgrSub, EmpNbr, ref SumLgrDbt, ref SumLgrCrd, ref SumLinDsc, FndDsc, ChkVac, 0M);
                                                }
                                            }
                                        }
                                        // Distribution and wage lines come first, followed by the
                                        // net pay and calculation lines.
                                        LinDbt = LinDst + LinDbt;
                                    }
                                    else
                                    {
                                        // Void of a regular, bonus or retiring allowance record:
                                        // net pay and calculations are debited and distribution or
                                        // wage lines credited, mirroring the status 2 entry. The
                                        // half-cent adjustment below credits the first
                                        // distribution account with debits minus credits.
                                        LinDbt = "";
                                        LinDst = "";
                                        LinAct = "";
                                        LblRef = "";
                                        if ((PayTyp == 1))
                                        {
                                            xLblRef = xLblRef + "dscrpt\tVoid Regular Payroll\t";
                                        }
                                        else if ((PayTyp == 2))
                                        {
                                            xLblRef = xLblRef + "dscrpt\tVoid Bonus Payroll\t";
                                        }
                                        else
                                        {
                                            xLblRef = xLblRef + "dscrpt\tVoid Retiring Allowance\t";
                                        }
                                        LinDbt = "Net Pay\t" + ChkAct + "\t\t" + ChkNet + "\t\r";
                                        if ((Cred == 1))
                                        {
                                            LblRef = "Net Pay\t" + ChkAct + "\t\t" + ChkNet + "\t\r";
                                            LinAct = "Clearing\t" + SumAct + "\t\t\t" + ChkNet + "\r";
                                        }
                                        DbtAmt = ChkNet;
                                        foreach (string item in connection.ReadData(lst, false, true).GetFieldData())
                                        {
                                            StrArry = MBString.ConvertToStringArray(item);
                                            ClcAmt = MBString.Str_Num_Val(StrArry[1]);
                                            ClcNbr = (int)MBString.Str_Num_Val(StrArry[2]);
                                            if (Math.Abs(ClcAmt) > 0M)
                                            {
                                                if (CalcType[ClcNbr] == 1 || CalcType[ClcNbr] == 3 || CalcType[ClcNbr] == 4)
                                                {
                                                    SubFound = true;
                                                    if (UseEmpSub[ClcNbr] != 0)
                                                    {
                                                        CkSub = EmpNbr.ToString();
                                                        SubFound = Fnd_Emp_Sub(connection, MBString.Str_Num_Val(CalcCrdAct[ClcNbr]), EmpNbr, EmpFst, EmpLst, "Unable to post record# " + Trn.ToString().Trim() + ". Subaccounts not allowed for selected credit account on calculation# " + StrArry[2]);
                                                    }
                                                    else
                                                    {
                                                        CkSub = CalcCrdSub[ClcNbr];
                                                    }
                                                    if (SubFound)
                                                    {
                                                        LinDbt = LinDbt + CalcName[ClcNbr] + "\t" + CalcCrdAct[ClcNbr] + "\t" + CkSub + "\t" + ClcAmt + "\t\r";
                                                        if ((Cred == 1))
                                                        {
                                                            FndDsc = CalcName[ClcNbr];
                                                            BuildArrays(ref FndIdx, ref HasElm, ref SumLgrAct, MBString.Str_Num_Val(CalcCrdAct[ClcNbr]), ref SumLgrSub, MBString.Str_Num_Val(CkSub), ref SumLgrDbt, ref SumLgrCrd, ref SumLinDsc, FndDsc, ClcAmt, 0M);
                                                        }
                                                        DbtAmt = DbtAmt + ClcAmt;
                                                    }
                                                }
                                                if (blnPostingHalted == true)
                                                {
                                                    break;
                                                }
                                            }
                                        }

                                        PstLin = 0;
                                        Red_Pst_Pyr(connection, Trn, ref PstPrp, ref PstLin);
                                        for (CfIdx = 1; CfIdx <= PstPrp.GetUpperBound(0); CfIdx++)
                                        {
                                            CrdAmt = CrdAmt + PstPrp[CfIdx].Amount;
                                        }
                                        if ((PstLin > 0))
                                        {
                                            for (CfIdx = 1; CfIdx <= PstPrp.GetUpperBound(0); CfIdx++)
                                            {
                                                ActNbr = PstPrp[CfIdx].DbtAct;
                                                FndDsc = MiddleMan.GetField(connection, "lgract", "shtnme", ActNbr.ToString(), "recnum");
                                                DptCtp = PstPrp[CfIdx].dptmnt;
                                                if (!Fnd_Dpt_Msg(connection, Trn, ActNbr, ref DptCtp, DptNbr))
                                                {
                                                    break;
                                                }
                                                LinDst = LinDst + FndDsc + "\t" + ActNbr + "\t" + DptCtp + "\t\t" + PstPrp[CfIdx].Amount + "\r";
                                                if ((Cred == 1))
                                                {
                                                    BuildArrays(ref FndIdx, ref HasElm, ref SumLgrAct, ActNbr, ref SumLgrSub, DptCtp, ref SumLgrDbt, ref SumLgrCrd, ref SumLinDsc, FndDsc, 0M, PstPrp[CfIdx].Amount);
                                                }
                                            }
                                            if (AppInit.GateKeeper.GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.Canada && Math.Abs(ChkVac) > 0M)
                                            {
                                                CrdAmt = CrdAmt + ChkVac;
                                                ActNbr = VacAct;
                                                LinDst = LinDst + "Vacation Payout\t" + ActNbr + "\t" + EmpNbr + "\t\t" + ChkVac + "\t\r";
                                                if ((Cred == 1))
                                                {
                                                    // This passes ChkVac as a credit, like the lines
                                                    // next to it.
                                                    BuildArrays(ref FndIdx, ref HasElm, ref SumLgrAct, ActNbr, ref SumLgrSub, EmpNbr, ref SumLgrDbt, ref SumLgrCrd, ref SumLinDsc, FndDsc, 0M, ChkVac);
                                                }
                                            }
                                            if ((Math.Abs(DbtAmt - CrdAmt) > 0.005M))
                                            {
                                                ActNbr = PstPrp[1].DbtAct;
                                                FndDsc = MiddleMan.GetField(connection, "lgract", "shtnme", ActNbr.ToString(), "recnum");
                                                DptCtp = PstPrp[1].dptmnt;
                                                if (!Fnd_Dpt_Msg(connection, Trn, ActNbr, ref DptCtp, DptNbr))
                                                {
                                                    break;
                                                }
                                                LinDst = LinDst + "Adjustment\t" + ActNbr + "\t" + DptCtp + "\t\t" + ((double)DbtAmt - (double)CrdAmt).ToString() + "\r";
                                            }
                                        }
                                        else
                                        {
                                            // Without distribution lines the debit total is
                                            // credited to the wage account, less the vacation
                                            // amount in Canada, which gets its own credit line.
                                            decimal Offset = DbtAmt;
                                            if (AppInit.GateKeeper.GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.Canada)
                                            {
                                                Offset = Offset - ChkVac;
                                            }

                                            ActNbr = LgrPay;
                                            FndDsc = MiddleMan.GetField(connection, "lgract", "shtnme", ActNbr.ToString(), "recnum");
                                            DptCtp = DptNbr;
                                            if (!Fnd_Dpt_Msg(connection, Trn, ActNbr, ref DptCtp, DptNbr))
                                            {
                                                break;
                                            }
                                            if ((Offset != 0M))
                                            {
                                                LinDst = FndDsc + "\t" + LgrPay + "\t" + DptCtp + "\t\t" + Offset + "\r";
                                                if ((Cred == 1))
                                                {
                                                    BuildArrays(ref FndIdx, ref HasElm, ref SumLgrAct, ActNbr, ref SumLgrSub, DptCtp, ref SumLgrDbt, ref SumLgrCrd, ref SumLinDsc, FndDsc, 0M, Offset);
                                                }
                                            }
                                            if (AppInit.GateKeeper.GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.Canada && Math.Abs(ChkVac) > 0M)
                                            {
                                                CrdAmt = CrdAmt + ChkVac;
                                                ActNbr = VacAct;
                                                LinDst = LinDst + "Vacation Payout\t" + ActNbr + "\t" + EmpNbr + "\t\t" + ChkVac + "\t\r";
                                                if ((Cred == 1))
                                                {
                                                    BuildArrays(ref FndIdx, ref HasElm, ref SumLgrAct, ActNbr, ref SumLgrSub, EmpNbr, ref SumLgrDbt, ref SumLgrCrd, ref SumLinDsc, FndDsc, 0M, ChkVac);
                                                }
                                            }
                                        }
                                        LinDbt = LinDst + LinDbt;
                                    }
                                    break;
                                }
                                // Hand-computed pay uses the gross and net on the record rather
                                // than pstpyr lines: gross, less vacation in Canada, is debited to
                                // the wage account and net credited to checking. DbtAmt and CrdAmt
                                // are kept for this pay type, but no adjustment line is made from
                                // them.
                                case 3:
                                {
                                    DbtAmt = 0M;
                                    CrdAmt = 0M;
                                    if ((CckSts == 2))
                                    {
                                        LinDbt = "";
                                        LinDst = "";
                                        LinAct = "";
                                        LblRef = "";
                                        xLblRef = xLblRef + "dscrpt\tHand-Computed Payroll\t";
                                        // The wage line needs a nonzero gross; a failed department
                                        // check sets the halt flag, and the net pay and
                                        // calculation lines that follow are skipped.
                                        if ((Math.Abs(ChkGrs) > 0M))
                                        {
                                            DbtAmt = ChkGrs;
                                            ActNbr = LgrPay;
                                            FndDsc = MiddleMan.GetField(connection, "lgract", "shtnme", ActNbr.ToString(), "recnum");
                                            DptCtp = DptNbr;
                                            if (Fnd_Dpt_Msg(connection, Trn, ActNbr, ref DptCtp, DptNbr))
                                            {
                                                decimal RealGross = ChkGrs;
                                                if (AppInit.GateKeeper.GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.Canada)
                                                {
                                                    RealGross = RealGross - ChkVac;
                                                }
                                                if (RealGross != 0M)
                                                {
                                                    LinDst = "Gross Pay\t" + LgrPay + "\t" + DptCtp + "\t" + RealGross + "\t\r";
                                                    if ((Cred == 1))
                                                    {
                                                        FndDsc = "Gross Pay";
                                                        BuildArrays(ref FndIdx, ref HasElm, ref SumLgrAct, LgrPay, ref SumLgrSub, DptCtp, ref SumLgrDbt, ref SumLgrCrd, ref SumLinDsc, FndDsc, RealGross, 0M);
                                                    }
                                                }
                                            }
                                        }
                                        if (!blnPostingHalted)
                                        {
                                            if ((Math.Abs(ChkNet) > 0M))
                                            {
                                                CrdAmt = ChkNet;
                                                LinDbt = "Net Pay\t" + ChkAct + "\t\t\t" + ChkNet + "\r";
                                                if ((Cred == 1))
                                                {
                                                    LblRef = "Net Pay\t" + ChkAct + "\t\t\t" + ChkNet + "\r";
                                                    LinAct = "Clearing\t" + SumAct + "\t\t" + ChkNet + "\t\r";
                                                }
                                            }
                                            foreach (string item in connection.ReadData(lst, false, true).GetFieldData())
                                            {
                                                StrArry = MBString.ConvertToStringArray(item);
                                                ClcAmt = MBString.Str_Num_Val(StrArry[1]);
                                                ClcNbr = (int)MBString.Str_Num_Val(StrArry[2]);
                                                if (Math.Abs(ClcAmt) > 0M)
                                                {
                                                    // Calculation types for hand-computed pay: 1 credits
                                                    // the calculation's credit account; 2 debits the
                                                    // overhead or admin account chosen by NotUsd; 3 and
                                                    // 4 write both, a debit to that account and a credit
                                                    // to the credit account for the same amount.
                                                    switch (CalcType[ClcNbr])
                                                    {
                                                        case 1:
                                                        {
                                                            SubFound = true;
                                                            if (UseEmpSub[ClcNbr] != 0)
                                                            {
                                                                CkSub = EmpNbr.ToString();
                                                                SubFound = Fnd_Emp_Sub(connection, MBString.Str_Num_Val(CalcCrdAct[ClcNbr]), EmpNbr, EmpFst, EmpLst, "Unable to post record# " + Trn.ToString().Trim() + ". Subaccounts not allowed for selected credit account on calculation# " + StrArry[2]);
                                                            }
                                                            else
                                                            {
                                                                CkSub = CalcCrdSub[ClcNbr];
                                                            }
                                                            // A break here leaves only the inner switch; the
                                                            // halt flag that Fnd_Emp_Sub set then ends the
                                                            // foreach just below.
                                                            if (!SubFound)
                                                            {
                                                                break;
                                                            }
                                                            LinDbt = LinDbt + CalcName[ClcNbr] + "\t" + CalcCrdAct[ClcNbr] + "\t" + CkSub + "\t\t" + ClcAmt + "\r";
                                                            if ((Cred == 1))
                                                            {
                                                                FndDsc = CalcName[ClcNbr];
                                                                BuildArrays(ref FndIdx, ref HasElm, ref SumLgrAct, MBString.Str_Num_Val(CalcCrdAct[ClcNbr]), ref SumLgrSub, MBString.Str_Num_Val(CkSub), ref SumLgrDbt, ref SumLgrCrd, ref SumLinDsc, FndDsc, 0M, ClcAmt);
                                                            }
                                                            CrdAmt = CrdAmt + ClcAmt;
                                                            break;
                                                        }
                                                        case 2:
                                                        {
                                                            DbtAmt = DbtAmt + ClcAmt;
                                                            string OthAct = (NotUsd == 0) ? CalcDbtOvh[ClcNbr] : CalcDbtAdm[ClcNbr];
                                                            ActNbr = MBString.Str_Num_Val(OthAct);
                                                            FndDsc = MiddleMan.GetField(connection, "lgract", "shtnme", ActNbr.ToString(), "recnum");
                                                            DptCtp = DptNbr;
                                                            if (Fnd_Dpt_Msg(connection, Trn, ActNbr, ref DptCtp, DptNbr))
                                                            {
                                                                LinDst = LinDst + CalcName[ClcNbr] + "\t" + OthAct + "\t" + DptCtp + "\t" + ClcAmt + "\t\r";
                                                                if ((Cred == 1))
                                                                {
                                                                    FndDsc = CalcName[ClcNbr];
                                                                    BuildArrays(ref FndIdx, ref HasElm, ref SumLgrAct, ActNbr, ref SumLgrSub, DptCtp, ref SumLgrDbt, ref SumLgrCrd, ref SumLinDsc, FndDsc, ClcAmt, 0M);
                                                                }
                                                            }
                                                            break;
                                                        }
                                                        case 3:
                                                        case 4:
                                                        {
                                                            DbtAmt = DbtAmt + ClcAmt;
                                                            CrdAmt = CrdAmt + ClcAmt;
                                                            string OthAct = (NotUsd == 0) ? CalcDbtOvh[ClcNbr] : CalcDbtAdm[ClcNbr];
                                                            ActNbr = MBString.Str_Num_Val(OthAct);
                                                            FndDsc = MiddleMan.GetField(connection, "lgract", "shtnme", ActNbr.ToString(), "recnum");
                                                            DptCtp = DptNbr;
                                                            if (!Fnd_Dpt_Msg(connection, Trn, ActNbr, ref DptCtp, DptNbr))
                                                            {
                                                                break;
                                                            }
                                                            LinDst = LinDst + CalcName[ClcNbr] + "\t" + OthAct + "\t" + DptCtp + "\t" + ClcAmt + "\t\r";
                                                            if ((Cred == 1))
                                                            {
                                                                FndDsc = CalcName[ClcNbr];
                                                                BuildArrays(ref FndIdx, ref HasElm, ref SumLgrAct, ActNbr, ref SumLgrSub, DptCtp, ref SumLgrDbt, ref SumLgrCrd, ref SumLinDsc, FndDsc, ClcAmt, 0M);
                                                            }
                                                            SubFound = true;
                                                            if (UseEmpSub[ClcNbr] != 0)
                                                            {
                                                                CkSub = EmpNbr.ToString();
                                                                SubFound = Fnd_Emp_Sub(connection, MBString.Str_Num_Val(CalcCrdAct[ClcNbr]), EmpNbr, EmpFst, EmpLst, "Unable to post record# " + Trn.ToString().Trim() + ". Subaccounts not allowed for selected credit account on calculation# " + StrArry[2]);
                                                            }
                                                            else
                                                            {
                                                                CkSub = CalcCrdSub[ClcNbr];
                                                            }
                                                            if (!SubFound)
                                                            {
                                                                break;
                                                            }
                                                            LinDbt = LinDbt + CalcName[ClcNbr] + "\t" + CalcCrdAct[ClcNbr] + "\t" + CkSub + "\t\t" + ClcAmt + "\r";
                                                            if ((Cred == 1))
                                                            {
                                                                FndDsc = CalcName[ClcNbr];
                                                                BuildArrays(ref FndIdx, ref HasElm, ref SumLgrAct, MBString.Str_Num_Val(CalcCrdAct[ClcNbr]), ref SumLgrSub, MBString.Str_Num_Val(CkSub), ref SumLgrDbt, ref SumLgrCrd, ref SumLinDsc, FndDsc, 0M, ClcAmt);
                                                            }
                                                            break;
                                                        }
                                                    }
                                                    if ((this.blnPostingHalted == true))
                                                    {
                                                        break;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Void of a hand-computed record: gross is credited to
                                        // wages, net is debited to checking, and each calculation
                                        // type is posted on the side opposite to the status 2
                                        // branch.
                                        xLblRef = xLblRef + "dscrpt\tVoid Hand-Computed Payroll\t";
                                        LinDbt = "";
                                        LinDst = "";
                                        LinAct = "";
                                        LblRef = "";
                                        ActNbr = LgrPay;
                                        FndDsc = MiddleMan.GetField(connection, "lgract", "shtnme", ActNbr.ToString(), "recnum");
                                        DptCtp = DptNbr;
                                        if (Fnd_Dpt_Msg(connection, Trn, ActNbr, ref DptCtp, DptNbr))
                                        {
                                            decimal RealGross = ChkGrs;
                                            if (AppInit.GateKeeper.GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.Canada)
                                            {
                                                RealGross = RealGross - ChkVac;
                                            }
                                            if (RealGross != 0M)
                                            {
                                                LinDst = "Gross Pay\t" + LgrPay + "\t" + DptCtp + "\t\t" + RealGross + "\r";
                                                if ((Cred == 1))
                                                {
                                                    FndDsc = "Gross Pay";
                                                    BuildArrays(ref FndIdx, ref HasElm, ref SumLgrAct, LgrPay, ref SumLgrSub, DptCtp, ref SumLgrDbt, ref SumLgrCrd, ref SumLinDsc, FndDsc, 0M, RealGross);
                                                }
                                            }
                                            LinDbt = "Net Pay\t" + ChkAct + "\t\t" + ChkNet + "\t\r";
                                            if ((Cred == 1))
                                            {
                                                LblRef = "Net Pay\t" + ChkAct + "\t\t" + ChkNet + "\t\r";
                                                LinAct = "Clearing\t" + SumAct + "\t\t\t" + ChkNet + "\r";
                                            }
                                            CrdAmt = ChkGrs;
                                            DbtAmt = ChkNet;
                                            foreach (string item in connection.ReadData(lst, false, true).GetFieldData())
                                            {
                                                StrArry = MBString.ConvertToStringArray(item);
                                                ClcAmt = MBString.Str_Num_Val(StrArry[1]);
                                                ClcNbr = (int)MBString.Str_Num_Val(StrArry[2]);
                                                if (Math.Abs(ClcAmt) > 0M)
                                                {
                                                    switch (CalcType[ClcNbr])
                                                    {
                                                        case 1:
                                                        {
                                                            SubFound = true;
                                                            if (UseEmpSub[ClcNbr] != 0)
                                                            {
                                                                CkSub = EmpNbr.ToString();
                                                                SubFound = Fnd_Emp_Sub(connection, MBString.Str_Num_Val(CalcCrdAct[ClcNbr]), EmpNbr, EmpFst, EmpLst, "Unable to post record# " + Trn.ToString().Trim() + ". Subaccounts not allowed for selected credit account on calculation# " + StrArry[2]);
                                                            }
                                                            else
                                                            {
                                                                CkSub = CalcCrdSub[ClcNbr];
                                                            }
                                                            if (!SubFound)
                                                            {
                                                                break;
                                                            }
                                                            LinDbt = LinDbt + CalcName[ClcNbr] + "\t" + CalcCrdAct[ClcNbr] + "\t" + CkSub + "\t" + ClcAmt + "\t\r";
                                                            if ((Cred == 1))
                                                            {
                                                                FndDsc = CalcName[ClcNbr];
                                                                BuildArrays(ref FndIdx, ref HasElm, ref SumLgrAct, MBString.Str_Num_Val(CalcCrdAct[ClcNbr]), ref SumLgrSub, MBString.Str_Num_Val(CkSub), ref SumLgrDbt, ref SumLgrCrd, ref SumLinDsc, FndDsc, ClcAmt, 0M);
                                                            }
                                                            DbtAmt = DbtAmt + ClcAmt;
                                                            break;
                                                        }
                                                        case 2:
                                                        {
                                                            CrdAmt = CrdAmt + ClcAmt;
                                                            string OthAct = (NotUsd == 0) ? CalcDbtOvh[ClcNbr] : CalcDbtAdm[ClcNbr];
                                                            ActNbr = MBString.Str_Num_Val(OthAct);
                                                            FndDsc = MiddleMan.GetField(connection, "lgract", "shtnme", ActNbr.ToString(), "recnum");
                                                            DptCtp = DptNbr;
                                                            if (Fnd_Dpt_Msg(connection, Trn, ActNbr, ref DptCtp, DptNbr))
                                                            {
                                                                LinDst = LinDst + CalcName[ClcNbr] + "\t" + OthAct + "\t" + DptCtp + "\t\t" + ClcAmt + "\r";
                                                                if ((Cred == 1))
                                                                {
                                                                    FndDsc = CalcName[ClcNbr];
                                                                    BuildArrays(ref FndIdx, ref HasElm, ref SumLgrAct, ActNbr, ref SumLgrSub, DptCtp, ref SumLgrDbt, ref SumLgrCrd, ref SumLinDsc, FndDsc, 0M, ClcAmt);
                                                                }
                                                            }
                                                            break;
                                                        }
                                                        case 3:
                                                        case 4:
                                                        {
                                                            DbtAmt = DbtAmt + ClcAmt;
                                                            CrdAmt = CrdAmt + ClcAmt;
                                                            string OthAct = (NotUsd == 0) ? CalcDbtOvh[ClcNbr] : CalcDbtAdm[ClcNbr];
                                                            ActNbr = MBString.Str_Num_Val(OthAct);
                                                            FndDsc = MiddleMan.GetField(connection, "lgract", "shtnme", ActNbr.ToString(), "recnum");
                                                            DptCtp = DptNbr;
                                                            if (!Fnd_Dpt_Msg(connection, Trn, ActNbr, ref DptCtp, DptNbr))
                                                            {
                                                                break;
                                                            }
                                                            LinDst = LinDst + CalcName[ClcNbr] + "\t" + OthAct + "\t" + DptCtp + "\t\t" + ClcAmt + "\r";
                                                            if ((Cred == 1))
                                                            {
                                                                FndDsc = CalcName[ClcNbr];
                                                                BuildArrays(ref FndIdx, ref HasElm, ref SumLgrAct, ActNbr, ref SumLgrSub, DptCtp, ref SumLgrDbt, ref SumLgrCrd, ref SumLinDsc, FndDsc, 0M, ClcAmt);
                                                            }
                                                            SubFound = true;
                                                            if (UseEmpSub[ClcNbr] != 0)
                                                            {
                                                                CkSub = EmpNbr.ToString();
                                                                SubFound = Fnd_Emp_Sub(connection, MBString.Str_Num_Val(CalcCrdAct[ClcNbr]), EmpNbr, EmpFst, EmpLst, "Unable to post record# " + Trn.ToString().Trim() + ". Subaccounts not allowed for selected credit account on calculation# " + StrArry[2]);
                                                            }
                                                            else
                                                            {
                                                                CkSub = CalcCrdSub[ClcNbr];
                                                            }
                                                            if (!SubFound)
                                                            {
                                                                break;
                                                            }
                                                            LinDbt = LinDbt + CalcName[ClcNbr] + "\t" + CalcCrdAct[ClcNbr] + "\t" + CkSub + "\t" + ClcAmt + "\t\r";
                                                            if ((Cred == 1))
                                                            {
                                                                FndDsc = CalcName[ClcNbr];
                                                                BuildArrays(ref FndIdx, ref HasElm, ref SumLgrAct, MBString.Str_Num_Val(CalcCrdAct[ClcNbr]), ref SumLgrSub, MBString.Str_Num_Val(CkSub), ref SumLgrDbt, ref SumLgrCrd, ref SumLinDsc, FndDsc, ClcAmt, 0M);
                                                            }
                                                            break;
                                                        }
                                                    }
                                                    if ((this.blnPostingHalted == true))
                                                    {
                                                        break;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    // Shared by both hand-computed branches: the vacation line
                                    // goes on the debit side for status 2 and on the credit side
                                    // otherwise, and LinDbt is put together only when nothing
                                    // halted.
                                    if (!blnPostingHalted)
                                    {
                                        if (AppInit.GateKeeper.GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.Canada && Math.Abs(ChkVac) > 0M)
                                        {
                                            ActNbr = VacAct;
                                            if (CckSts == 2)
                                            {
                                                DbtAmt = DbtAmt + ChkVac;
                                                LinDst = LinDst + "Vacation Payout\t" + ActNbr + "\t" + EmpNbr + "\t" + ChkVac + "\t\r";
                                                if ((Cred == 1))
                                                {
                                                    BuildArrays(ref FndIdx, ref HasElm, ref SumLgrAct, ActNbr, ref SumLgrSub, EmpNbr, ref SumLgrDbt, ref SumLgrCrd, ref SumLinDsc, FndDsc, ChkVac, 0M);
                                                }
                                            }
                                            else
                                            {
                                                CrdAmt = CrdAmt + ChkVac;
                                                LinDst = LinDst + "Vacation Payout\t" + ActNbr + "\t" + EmpNbr + "\t\t" + ChkVac + "\t\r";
                                                if ((Cred == 1))
                                                {
                                                    BuildArrays(ref FndIdx, ref HasElm, ref SumLgrAct, ActNbr, ref SumLgrSub, EmpNbr, ref SumLgrDbt, ref SumLgrCrd, ref SumLinDsc, FndDsc, 0M, ChkVac);
                                                }
                                            }
                                        }
                                        LinDbt = LinDst + LinDbt;
                                    }
                                    break;
                                }
                                // Advance record, using the subaccount settings of the tax type 14
                                // calculation (AdvClc). Status 2 debits the control account CtlAct
                                // with that subaccount and credits the checking account for the
                                // gross; the void branch swaps the sides.
                                case 5:
                                {
                                    LinDbt = "";
                                    LinDst = "";
                                    LinAct = "";
                                    LblRef = "";
                                    SubFound = true;
                                    if (UseEmpSub[AdvClc] != 0)
                                    {
                                        CkSub = EmpNbr.ToString();
                                        SubFound = Fnd_Emp_Sub(connection, MBString.Str_Num_Val(CalcCrdAct[AdvClc]), EmpNbr, EmpFst, EmpLst, "Unable to post record# " + Trn.ToString().Trim() + ". Subaccounts not allowed for selected credit account on calculation# " + StrArry[2]);
                                    }
                                    else
                                    {
                                        CkSub = CalcCrdSub[AdvClc];
                                    }
                                    if (!SubFound)
                                    {
                                        break;
                                    }
                                    if ((CckSts == 2))
                                    {
                                        xLblRef = xLblRef + "dscrpt\tPayroll Advance\t";
                                        LinDst = "Advance\t" + CtlAct + "\t" + CkSub + "\t" + ChkGrs + "\t\r";
                                        if ((Cred == 1))
                                        {
                                            LblRef = "Advance\t" + ChkAct + "\t\t\t" + ChkGrs + "\r";
                                            LinAct = "Clearing\t" + SumAct + "\t\t" + ChkGrs + "\t\r";
                                            FndDsc = "Advance";
                                            BuildArrays(ref FndIdx, ref HasElm, ref SumLgrAct, CtlAct, ref SumLgrSub, MBString.Str_Num_Val(CkSub), ref SumLgrDbt, ref SumLgrCrd, ref SumLinDsc, FndDsc, ChkGrs, 0M);
                                        }
                                        LinDbt = "Advance\t" + ChkAct + "\t\t\t" + ChkGrs + "\r";
                                    }
                                    else
                                    {
                                        xLblRef = xLblRef + "dscrpt\tVoid Payroll Advance\t";
                                        LinDbt = "Advance\t" + ChkAct + "\t\t" + ChkGrs + "\t\r";
                                        LinDst = "Advance\t" + CtlAct + "\t" + CkSub + "\t\t" + ChkGrs + "\r";
                                        if ((Cred == 1))
                                        {
                                            LblRef = "Advance\t" + ChkAct + "\t\t" + ChkGrs + "\t\r";
                                            LinAct = "Clearing\t" + SumAct + "\t\t\t" + ChkGrs + "\r";
                                            FndDsc = "Advance";
                                            BuildArrays(ref FndIdx, ref HasElm, ref SumLgrAct, CtlAct, ref SumLgrSub, MBString.Str_Num_Val(CkSub), ref SumLgrDbt, ref SumLgrCrd, ref SumLinDsc, FndDsc, 0M, ChkGrs);
                                        }
                                    }
                                    LinDbt = LinDst + LinDbt;
                                    break;
                                }
                                // Third-party pay posts only type 3 calculations above half a
                                // cent, each as a pair of lines between the overhead or admin
                                // account chosen by NotUsd and the calculation's credit account.
                                // Status 2 debits the first and credits the second; otherwise the
                                // sides are reversed.
                                case 6:
                                {
                                    LinDbt = "";
                                    LinDst = "";
                                    LinAct = "";
                                    LblRef = "";
                                    if ((CckSts == 2))
                                    {
                                        xLblRef = xLblRef + "dscrpt\tThird-Party Payroll\t";
                                    }
                                    else
                                    {
                                        xLblRef = xLblRef + "dscrpt\tVoid Third-Party Payroll\t";
                                    }
                                    foreach (string item in connection.ReadData(lst, false, true).GetFieldData())
                                    {
                                        StrArry = MBString.ConvertToStringArray(item);
                                        ClcAmt = MBString.Str_Num_Val(StrArry[1]);
                                        ClcNbr = (int)MBString.Str_Num_Val(StrArry[2]);
                                        if (Math.Abs(ClcAmt) > 0.005M && CalcType[ClcNbr] == 3)
                                        {
                                            SubFound = true;
                                            if (UseEmpSub[ClcNbr] != 0)
                                            {
                                                CkSub = EmpNbr.ToString();
                                                SubFound = Fnd_Emp_Sub(connection, MBString.Str_Num_Val(CalcCrdAct[ClcNbr]), EmpNbr, EmpFst, EmpLst, "Unable to post record# " + Trn.ToString().Trim() + ". Subaccounts not allowed for selected credit account on calculation# " + StrArry[2]);
                                            }
                                            else
                                            {
                                                CkSub = CalcCrdSub[ClcNbr];
                                            }
                                            if (!SubFound)
                                            {
                                                break;
                                            }
                                            if ((NotUsd == 0))
                                            {
                                                ActNbr = MBString.Str_Num_Val(CalcDbtOvh[ClcNbr]);
                                            }
                                            else
                                            {
                                                ActNbr = MBString.Str_Num_Val(CalcDbtAdm[ClcNbr]);
                                            }
                                            // The chosen wage account must exist; if it does not,
                                            // the run halts with its own message instead of going
                                            // through Fnd_Dpt_Msg.
                                            if (!MiddleMan.RecordExists(connection, "lgract", ActNbr.ToString(), "recnum"))
                                            {
                                                MBMessageBox.mbMsgBox("Unable to post. 'Other Wages' account not found for employee position!");
                                                blnPostingHalted = true;
                                                break;
                                            }
                                            // The department starts from the position, so Fnd_Dpt
                                            // fails only when the position has none and the
                                            // account needs one.
                                            DptCtp = DptNbr;
                                            if ((Fnd_Dpt(connection, ActNbr, ref DptCtp, DptNbr) == -1))
                                            {
                                                MBMessageBox.mbMsgBox("Unable to post record# " + Trn.ToString().Trim() + ". Departments are required for account# " + ActNbr.ToString() + ". Department not found on employee's position.");
                                                blnPostingHalted = true;
                                                break;
                                            }
                                            // A zero department is written as an empty field in
                                            // the line text, the same as a line with no
                                            // department.
                                            if ((DptCtp == 0M))
                                            {
                                                DptDsc = "";
                                            }
                                            else
                                            {
                                                DptDsc = DptCtp.ToString();
                                            }
                                            if ((CckSts == 2))
                                            {
                                                LinDst = LinDst + CalcName[ClcNbr] + "\t" + ActNbr + "\t" + DptDsc + "\t" + ClcAmt + "\t\r";
                                                if ((Cred == 1))
                                                {
                                                    FndDsc = CalcName[ClcNbr];
                                                    BuildArrays(ref FndIdx, ref HasElm, ref SumLgrAct, ActNbr, ref SumLgrSub, MBString.Str_Num_Val(DptDsc), ref SumLgrDbt, ref SumLgrCrd, ref SumLinDsc, FndDsc, ClcAmt, 0M);
                                                }
                                                LinDbt = LinDbt + CalcName[ClcNbr] + "\t" + CalcCrdAct[ClcNbr] + "\t" + CkSub + "\t\t" + ClcAmt + "\r";
                                                if ((Cred == 1))
                                                {
                                                    FndDsc = CalcName[ClcNbr];
                                                    BuildArrays(ref FndIdx, ref HasElm, ref SumLgrAct, MBString.Str_Num_Val(CalcCrdAct[ClcNbr]), ref SumLgrSub, MBString.Str_Num_Val(CkSub), ref SumLgrDbt, ref SumLgrCrd, ref SumLinDsc, FndDsc, 0M, ClcAmt);
                                                }
                                            }
                                            else
                                            {
                                                LinDst = LinDst + CalcName[ClcNbr] + "\t" + CalcCrdAct[ClcNbr] + "\t" + CkSub + "\t" + ClcAmt + "\t\r";
                                                if ((Cred == 1))
                                                {
                                                    FndDsc = CalcName[ClcNbr];
                                                    BuildArrays(ref FndIdx, ref HasElm, ref SumLgrAct, MBString.Str_Num_Val(CalcCrdAct[ClcNbr]), ref SumLgrSub, MBString.Str_Num_Val(CkSub), ref SumLgrDbt, ref SumLgrCrd, ref SumLinDsc, FndDsc, ClcAmt, 0M);
                                                }
                                                LinDbt = LinDbt + CalcName[ClcNbr] + "\t" + ActNbr + "\t" + DptDsc + "\t\t" + ClcAmt + "\r";
                                                if ((Cred == 1))
                                                {
                                                    FndDsc = CalcName[ClcNbr];
                                                    BuildArrays(ref FndIdx, ref HasElm, ref SumLgrAct, ActNbr, ref SumLgrSub, MBString.Str_Num_Val(DptDsc), ref SumLgrDbt, ref SumLgrCrd, ref SumLinDsc, FndDsc, 0M, ClcAmt);
                                                }
                                            }
                                        }
                                    }
                                    if (AppInit.GateKeeper.GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.Canada && Math.Abs(ChkVac) > 0M)
                                    {
                                        ActNbr = VacAct;
                                        if (CckSts == 2)
                                        {
                                            DbtAmt = DbtAmt + ChkVac;
                                            LinDst = LinDst + "Vacation Payout\t" + ActNbr + "\t" + EmpNbr + "\t" + ChkVac + "\t\r";
                                            if ((Cred == 1))
                                            {
                                                BuildArrays(ref FndIdx, ref HasElm, ref SumLgrAct, ActNbr, ref SumLgrSub, EmpNbr, ref SumLgrDbt, ref SumLgrCrd, ref SumLinDsc, FndDsc, ChkVac, 0M);
                                            }
                                        }
                                        else
                                        {
                                            CrdAmt = CrdAmt + ChkVac;
                                            LinDst = LinDst + "Vacation Payout\t" + ActNbr + "\t" + EmpNbr + "\t\t" + ChkVac + "\t\r";
                                            if ((Cred == 1))
                                            {
                                                BuildArrays(ref FndIdx, ref HasElm, ref SumLgrAct, ActNbr, ref SumLgrSub, EmpNbr, ref SumLgrDbt, ref SumLgrCrd, ref SumLinDsc, FndDsc, 0M, ChkVac);
                                            }
                                        }
                                    }
                                    LinDbt = LinDst + LinDbt;
                                    break;
                                }
                            }
                            // Stops before anything for this record is written when any check
                            // above halted the run.
                            if ((blnPostingHalted == true))
                            {
                                break;
                            }
                            xLblRef = xLblRef + "empnum\t" + EmpNbr + "\t";
                            StatusBar1.Items[0].Text = "Posting Record# " + Trn.ToString();

                            // Each record is written on a fresh connection in its own transaction,
                            // so records committed earlier stay posted if a later one fails.
                            using (Connection connection2 = DatabaseConnection.singleton.Database.CreateConnection())
                            {
                                try
                                {
                                    using (Transaction transaction = connection2.BeginTransaction())
                                    {
                                        // Detail mode writes the header and all of the record's
                                        // lines, passing the balance dictionaries that are applied
                                        // after the loop.
                                        if ((Cred == 0))
                                        {
                                            string transactionNumber = string.Empty;
                                            LgrTtl = GL.Dbs_Lgr_Rcd(transaction, xLblRef, ref LgrRec, out transactionNumber);
                                            LgrTtl = GL.Dbs_Lgr_Grd(transaction, transactionNumber, LinDbt, LgrTtl, period, year, LedgerProps.LgrDed, job_eqpmntCostsToPost, employeeSubsToPost);
                                        }
                                        else
                                        {
                                            // Summary mode prints the record to the posting log:
                                            // the PAYREC key and number, each header pair with its
                                            // name padded to 10, then a table of the lines. It
                                            // posts only the checking and clearing lines in
                                            // SumGrd, and the while loop below uses up LinDbt.
                                            PstSum.AppendLine(" ");
                                            LogStr = "PAYREC\t" + Trn.ToString().Trim() + "\t";
                                            LogStr = LogStr + xLblRef;
                                            while (LogStr != "")
                                            {
                                                flds = MBString.Str_Nxt_Str(1, ref LogStr, "\t");
                                                ValStr = MBString.Str_Nxt_Str(1, ref LogStr, "\t");
                                                ValHld = MBString.Str_Pad_Wrd(flds, 10, false) + ValStr;
                                                PstSum.AppendLine(ValHld);
                                            }
                                            PstSum.AppendLine(" ");
                                            if ((LinDbt != ""))
                                            {
                                                PstSum.AppendLine("Description                      Account#        Sub#               Debit              Credit");
                                            }
                                            while (LinDbt != "")
                                            {
                                                LogLin = MBString.Str_Nxt_Str(1, ref LinDbt, "\r");
                                                LogDsc = MBString.Str_Nxt_Str(1, ref LogLin, "\t");
                                                LogAct = MBString.Str_Nxt_Str(1, ref LogLin, "\t");
                                                LogSub = MBString.Str_Nxt_Str(1, ref LogLin, "\t");
                                                LogDbt = MBString.Str_Nxt_Str(1, ref LogLin, "\t");
                                                LogCrd = MBString.Str_Nxt_Str(1, ref LogLin, "\t");
                                                string fmtActNum = "##########";
                                                string fmtSubNum = "##########";
                                                string fmtDbtAmt = "##,###,###,##0.00";
                                                string fmtCrdAmt = "##,###,###,##0.00";
                                                // Each column is formatted with the picture strings
                                                // above, so account and subaccount print as plain
                                                // digits and amounts with grouping and two decimals.
                                                PstSum.AppendLine(MBString.Str_Pad_Wrd(LogDsc, 25, false) + "      " + ReportUtilities.FUsing(LogAct, ref fmtActNum) + "  " + ReportUtilities.FUsing(LogSub, ref fmtSubNum) + "   " + ReportUtilities.FUsing(LogDbt, ref fmtDbtAmt) + "   " + ReportUtilities.FUsing(LogCrd, ref fmtCrdAmt));
                                            }
                                            string transactionNumber = string.Empty;
                                            LgrTtl = GL.Dbs_Lgr_Rcd(transaction, xLblRef, ref LgrRec, out transactionNumber);
                                            SumGrd = LinAct + LblRef;
                                            GL.Dbs_Lgr_Grd(transaction, transactionNumber, SumGrd, LgrTtl, period, year, LedgerProps.LgrDed);
                                        }
                                        // Posted records tag their job and equipment cost rows
                                        // with the new period, year and ledger record, plus source
                                        // 17 in summary mode. Voids reverse those costs instead,
                                        // reading the original ledger record from payrec before
                                        // the update below replaces it.
                                        if ((CckSts == 2))
                                        {
                                            updFields = "actprd,postyr,lgrrec";
                                            updValues = period.ToString() + "," + year.ToString() + "," + LgrRec.ToString();
                                            if ((Cred == 1))
                                            {
                                                updFields = updFields + ",srcnum";
                                                updValues = updValues + ",17";
                                            }
                                            lst = "Select recnum from jobcst where payrec = " + Trn.ToString();
                                            UpdCnt = MiddleMan.Dbs_Upd_Qry(transaction, lst, updFields, updValues);
                                            updFields = "actprd,postyr,lgrrec";
                                            updValues = period.ToString() + "," + year.ToString() + "," + LgrRec.ToString();
                                            if ((Cred == 1))
                                            {
                                                updFields = updFields + ",srcnum";
                                                updValues = updValues + ",17";
                                            }
                                            lst = "Select recnum from eqpcst where payrec = " + Trn.ToString();
                                            UpdCnt = MiddleMan.Dbs_Upd_Qry(transaction, lst, updFields, updValues);
                                        }
                                        else
                                        {
                                            decimal OrgLgrRec = MBString.Str_Num_Val(MiddleMan.GetField(transaction, "payrec", "lgrrec", Trn.ToString(), "recnum"));
                                            LedgerProcessor.ReverseJobOrEquipmentCosts(transaction, "jobcst", period, year, OrgLgrRec, LgrRec);
                                            LedgerProcessor.ReverseJobOrEquipmentCosts(transaction, "eqpcst", period, year, OrgLgrRec, LgrRec);
                                        }
                                        // Status 2 becomes 3 and any other status becomes 5, so
                                        // Rcd_Lst, which picks only 2 and 4, does not select the
                                        // record on a later run.
                                        if ((CckSts == 2))
                                        {
                                            CckSts = 3;
                                        }
                                        else
                                        {
                                            CckSts = 5;
                                        }
                                        updFields = "status\tlgrrec\t";
                                        updValues = CckSts.ToString() + "\t" + LgrRec.ToString() + "\t";
                                        MiddleMan.IsUpdatedField(transaction, "payrec", updFields, updValues, Trn.ToString(), "recnum");
                                        if ((NexChk < long.MaxValue))
                                        {
                                            MiddleMan.IsUpdatedField(transaction, "lgract", "nxtchk", NexChk.ToString(), ChkAct.ToString(), "recnum");
                                        }
                                        transaction.Commit();

                                        // Messages collected by the transaction are shown after
                                        // the commit, with the record already saved.
                                        if (transaction.HasMessages())
                                        {
                                            using (ScrollableMessage scrollableMessage = new ScrollableMessage(AppInit.GateKeeper.FullProdName, DatabaseConnection.singleton.Database, GlobalConstants.dpiFactor))
                                            {
                                                scrollableMessage.Show(transaction.CreateConcatenatedMessage(),
                                                            ScrollableMessage.MsgBoxIcon.Information,
                                                            ScrollableMessage.MsgBoxButtons.OKCancel,
                                                            ScrollableMessage.MsgBoxDefaultButton.OK);
                                            }
                                        }
                                    }
                                }
                                catch (NorveTor.SQL.Exceptions.SQLException ex)
                                {
                                    // An SQL error leaves this record uncommitted and returns, so
                                    // the summary entry and the account balance updates after the
                                    // loop do not run.
                                    Sage.Diagnostics.Log.Exception(ex);
                                    MessageStrings.ShowSQLErrorMessage(ex.Message, "Failed to post Record# " + Trn.ToString());
                                    File_Err();
                                    return;
                                }
                            }
                            // Progress uses integer arithmetic: 3 of 7 records gives 300 / 7 = 42.
                            // Rcds counts only posted records out of the RcdCnt listed, so the bar
                            // cannot pass 100.
                            this.Rcds += 1;
                            ProgressBar1.Value = (100 * this.Rcds) / RcdCnt;
                            // Lets pending clicks, including Cancel, run before the next record is
                            // taken.
                            Application.DoEvents();
                        }

                        // The summary entry is posted only when at least one record was. It uses
                        // the period and year left from the loop, which in summary mode are always
                        // the toolbar's, and the check date of the last record read.
                        if ((Cred == 1) && (this.Rcds > 0))
                        {
                            ProgressBar1.Value = 100;
                            StatusBar1.Items[0].Text = "Posting summary transaction...";

                            this.Consolidate(FndIdx, SumLgrAct, SumLgrSub, SumLgrDbt, SumLgrCrd, SumLinDsc, ref LgrGrd, SumAct);
                            // The transaction number is the first five characters of today's date
                            // text followed by a space and Payroll.
                            DtaStr = DateUtilities.MBDate.CurDte().Substring(0, Math.Min(DateUtilities.MBDate.CurDte().Length, 5)) + " Payroll";

                            xLblRef = "trnnum\t" + DtaStr + "\t";
                            xLblRef = xLblRef + "trndte\t" + DateUtilities.MBDate.FormatDate(CckDte) + "\t";
                            xLblRef = xLblRef + "status\t1\t";
                            xLblRef = xLblRef + "actprd\t" + period.ToString() + "\t";
                            xLblRef = xLblRef + "postyr\t" + year.ToString() + "\t";
                            xLblRef = xLblRef + "entdte\t" + DateUtilities.MBDate.CurDte() + "\t";
                            xLblRef = xLblRef + "usrnme\t" + GlobalConstants.CurUsr + "\t";
                            xLblRef = xLblRef + "srcnum\t17\t";
                            xLblRef = xLblRef + "paybch\t" + LBch.ToString() + "\t";
                            xLblRef = xLblRef + "dscrpt\tPayroll Summary\t";

                            using (Connection connection2 = DatabaseConnection.singleton.Database.CreateConnection())
                            {
                                // Reset so that Dbs_Lgr_Rcd assigns the summary entry its own
                                // ledger record, whose number also names the stored log.
                                LgrRec = 0M;

                                try
                                {
                                    using (Transaction transaction = connection2.BeginTransaction())
                                    {
                                        string transactionNumber = string.Empty;
                                        LgrTtl = GL.Dbs_Lgr_Rcd(transaction, xLblRef, ref LgrRec, out transactionNumber);
                                        SumLgrRcd = LgrTtl;
                                        GL.Dbs_Lgr_Grd(transaction, transactionNumber, LgrGrd, LgrTtl, period, year, LedgerProps.LgrDed);
                                        transaction.Commit();

                                        if (transaction.HasMessages())
                                        {
                                            using (ScrollableMessage scrollableMessage = new ScrollableMessage(AppInit.GateKeeper.FullProdName, DatabaseConnection.singleton.Database, GlobalConstants.dpiFactor))
                                            {
                                                scrollableMessage.Show(transaction.CreateConcatenatedMessage(),
                                                    ScrollableMessage.MsgBoxIcon.Information,
                                                    ScrollableMessage.MsgBoxButtons.OKCancel,
                                                    ScrollableMessage.MsgBoxDefaultButton.OK);
                                            }
                                        }
                                    }
                                }
                                catch (NorveTor.SQL.Exceptions.SQLException ex)
                                {
                                    Sage.Diagnostics.Log.Exception(ex);
                                    MessageStrings.ShowSQLErrorMessage(ex.Message, "Failed to post summary transaction.");
                                    File_Err();
                                    return;
                                }

                                // The posting log is stored in MscDta under this key, padded to
                                // 150 and upper-cased like the other MscDta keys in this form, and
                                // is written through the outer connection.
                                string logKey = "SummaryPayrollPosting-" + LgrRec.ToString();

                                logKey = MBString.Str_Pad_Wrd(logKey, 150, false).ToUpper();
                                string logValue = PstSum.ToString();
                                try
                                {
                                    using (Transaction transaction = connection.BeginTransaction())
                                    {
                                        MiddleMan.IsUpdatedRecord(transaction, "MscDta", "dtalin", logValue, logKey.ToUpper(), "dtanme");
                                        transaction.Commit();
                                    }
                                }
                                catch (NorveTor.SQL.Exceptions.SQLException ex)
                                {
                                    // A failed log save returns here, after the summary entry is
                                    // committed, without the balance updates, the completion
                                    // message or re-enabling the controls.
                                    Sage.Diagnostics.Log.Exception(ex);
                                    MessageStrings.ShowSQLErrorMessage(ex.Message, "Failed to save summary posting log.");
                                    return;
                                }
                            }
                        }

                        // Applies the balance changes gathered during detail posting in one
                        // transaction; on failure the user is told to recalculate balances and the
                        // run still finishes.
                        if (job_eqpmntCostsToPost.Count > 0 || employeeSubsToPost.Count > 0)
                        {
                            // Update the account balances collected while posting the individual records.
                            StatusBar1.Items[0].Text = "Updating account balances...";
                            using (Connection connection2 = DatabaseConnection.singleton.Database.CreateConnection())
                            {
                                try
                                {
                                    using (Transaction transaction = connection2.BeginTransaction())
                                    {
                                        foreach (System.Collections.Generic.KeyValuePair<decimal, decimal> updatacharge in job_eqpmntCostsToPost)
                                        {
                                            GL.Dbs_Lgr_Upd(transaction, LedgerProps.LgrDed, updatacharge.Key, updatacharge.Value, period, year);
                                        }

                                        foreach (System.Collections.Generic.KeyValuePair<string, decimal> updateEmployeeSubsAmounts in employeeSubsToPost)
                                        {
                                            string[] parameters = updateEmployeeSubsAmounts.Key.Split('\t');
                                            decimal account1 = MBString.Str_Num_Val(parameters[0]);
                                            decimal subaccount = MBString.Str_Num_Val(parameters[1]);

                                            GL.Dbs_Upd_Sub(transaction, LedgerProps.LgrDed, account1, subaccount, updateEmployeeSubsAmounts.Value, period, year);
                                        }

                                        transaction.Commit();
                                    }
                                }
                                catch (NorveTor.SQL.Exceptions.SQLException ex)
                                {
                                    Sage.Diagnostics.Log.Exception(ex);
                                    MessageStrings.ShowSQLErrorMessage(ex.Message, "Failed updating account balances.");
                                    MBMessageBox.mbMsgBox("To resolve this issue, Recalculate Balances on screen 1-6.");
                                }
                            }

                            job_eqpmntCostsToPost = null;
                            employeeSubsToPost = null;
                        }

                        Cursor.Current = Cursors.Default;
                        ProgressBar1.Value = 0;
                        StatusBar1.Items[0].Text = "";

                        // Summary runs may offer the posting log; when a payroll administrator is
                        // defined, only users with payroll admin rights get that offer.
                        if ((this.Rcds > 0))
                        {
                            if ((Cred == 1))
                            {
                                bool canView = true;
                                if (PayrollSecurity.PayrollAdminExists)
                                {
                                    if (!PayrollSecurity.UserHasPayrollAdminRights)
                                    {
                                        canView = false;
                                    }
                                }

                                if (canView)
                                {
                                    if (MBMessageBox.mbMsgBox(this.Rcds.ToString() + " record(s) posted.\n\nDo you want to view the summary posting log now?", MsgBoxYesNoQuestion) == MsgBoxResultYes)
                                    {
                                        // View Posting Log
                                        using (ScrollableMessage sMsg = new ScrollableMessage(AppInit.GateKeeper.FullProdName, DatabaseConnection.singleton.Database, GlobalConstants.dpiFactor))
                                        {
                                            Cursor.Current = Cursors.WaitCursor;
                                            sMsg.UseColumnarFormat = true;
                                            // The | characters in the log are shown as line breaks
                                            // in the viewer.
                                            string postingText = "Summary Payroll Posting for Ledger Record# " + SumLgrRcd.ToString() + GlobalConstants.CrtLnf + PstSum.ToString().Replace("|", GlobalConstants.CrtLnf);
                                            sMsg.Show(postingText, true);
                                            Cursor.Current = Cursors.Default;
                                        }
                                    }
                                }
                                else
                                {
                                    MBMessageBox.mbMsgBox(this.Rcds.ToString() + " record(s) posted.");
                                }
                            }
                            else
                            {
                                MBMessageBox.mbMsgBox(this.Rcds.ToString() + " record(s) posted.");
                            }

                            // Reset the halt flag and record count
                            blnPostingHalted = false;
                            // With Rcds back at zero, Cancel does nothing until the next run posts
                            // its first record.
                            Rcds = 0;
                        }
                        else
                        {
                            MBMessageBox.mbMsgBox("There were no payroll records to post!");
                        }
                        Enable_Controls(true);
                        return;
                    }
                    case 1:
                        // Cancel takes effect only once a record has been posted in this run; the
                        // loop picks up the flag at the top of its next pass.
                        if (this.Rcds > 0)
                        {
                            blnPostingHalted = true;
                            return;
                        }
                        break;
                    // Close goes through the same path as File > Exit.
                    case 2:
                        Mnu_Exit_Click(Mnu_File, eventArgs);
                        break;
                    default:
                        return;
                }
            }
        }

        /// <summary>
        /// Loads the pstpyr distribution rows of one payroll record into PstPrp from index 1, with
        /// index 0 unused, and sets TtlLin to the row count. With no rows PstPrp has length 1 and
        /// TtlLin is 0, so callers' loops from 1 to the upper bound do nothing. String indices 1 to
        /// 5 hold recnum, pstnum, dptmnt, dbtact and amount.
        /// </summary>
        private void Red_Pst_Pyr(Connection connection, decimal RcdNbr, ref PstPyrl[] PstPrp, ref int TtlLin)
        {
            int RcdCnt = 0;
            string fld = String.Empty;
            string Lst = String.Empty;
            var strArry = new[] { String.Empty, String.Empty, String.Empty, String.Empty, String.Empty, String.Empty };
            PstPrp = new PstPyrl[1];
            TtlLin = 0;
            Lst = "Select recnum,pstnum,dptmnt,dbtact,amount From pstpyr Where recnum = " + RcdNbr.ToString();
            RowData row = connection.ReadData(Lst, false, true);
            System.Collections.Generic.List<string> FieldData = row.GetFieldData();
            foreach (string rec in FieldData)
            {
                strArry = MBString.ConvertToStringArray(rec);
                // Each row grows the array by one, so the first row lands at index 1 and the last
                // at the row count.
                RcdCnt = PstPrp.GetUpperBound(0) + 1;
                Array.Resize<PstPyrl>(ref PstPrp, RcdCnt + 1);
                PstPrp[RcdCnt].RecNum = (int)StringUtilities.MBString.Str_Num_Val(strArry[1]);
                PstPrp[RcdCnt].PstNum = (int)StringUtilities.MBString.Str_Num_Val(strArry[2]);
                PstPrp[RcdCnt].dptmnt = StringUtilities.MBString.Str_Num_Val(strArry[3]);
                PstPrp[RcdCnt].DbtAct = StringUtilities.MBString.Str_Num_Val(strArry[4]);
                PstPrp[RcdCnt].Amount = StringUtilities.MBString.Str_Num_Val(strArry[5]);
            }
            TtlLin = RcdCnt;
        }
        /// <summary>
        /// Focuses the pick list field and sends F5 to it, so opening the pick list goes through
        /// that field's own key handling.
        /// </summary>
        private void Command2_Click(Object eventSender, System.EventArgs eventArgs)
        {
            FormManager.Frm_Set_Fcs(Text1[6]);
            System.Windows.Forms.SendKeys.Send("{F5}");
            Application.DoEvents();

        }
        /// <summary>
        /// Pointer over the pick list button: lets Text1_Leave skip its validation when focus moves
        /// away for the click.
        /// </summary>
        private void Command2_MouseEnter(Object eventSender, System.EventArgs eventArgs)
        {
            LstFcs = -1;
        }
        private void Command2_MouseLeave(Object eventSender, System.EventArgs eventArgs)
        {
            LstFcs = 0;
        }
        /// <summary>
        /// Prepares the form: the toolbar and period button, field loading through FormManager for
        /// mscfld, the two verification options from MscDta, the period check box and layout,
        /// edition wording, and F7 handlers on admin-tagged menu items.
        /// </summary>
        private void Frm5_2_6_Load(Object eventSender, System.EventArgs eventArgs)
        {
            int X = 0;
            string FrmFle = String.Empty;
            FrmFle = "mscfld";

            formBasicCaption = this.Text;
            ConfigureToolBar();

            FormManager.Frm_Frm_Lod(ref X, FrmFle, this);

			// Settings are read by name, padded to 150 and upper-cased. An empty value counts as
			// False. Otherwise true or false in any case is accepted, and any other text is parsed
			// as a number where nonzero means checked, so -1 checks the item and 0 clears it; text
			// that is neither makes double.Parse throw.
			string tempRefParam = "VerifyCheckDateToPeriod";
			tempRefParam = StringUtilities.MBString.Str_Pad_Wrd(tempRefParam, 150, false).ToUpper();			

			string lst = String.Empty;
            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                lst = MiddleMan.GetField(connection, "mscdta", "DtaLin", tempRefParam, "dtanme");
            }

            if ((lst == ""))
            {
                lst = "False";
            }
            Mnu_VerifyCheckDate.Checked = lst.ToLower().Equals("true") || (!lst.ToLower().Equals("false") && Convert.ToBoolean(double.Parse(lst)));

            tempRefParam = "VerifyPayrollEndingDateToPeriod";
            tempRefParam = StringUtilities.MBString.Str_Pad_Wrd(tempRefParam, 150, false).ToUpper();
            lst = String.Empty;

            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                lst = MiddleMan.GetField(connection, "mscdta", "DtaLin", tempRefParam, "dtanme");
            }

            if ((lst == ""))
            {
                lst = "False";
            }
            Mnu_VerifyPayPeriodEndingDate.Checked = lst.ToLower().Equals("true") || (!lst.ToLower().Equals("false") && Convert.ToBoolean(double.Parse(lst)));

            FrmPrd = GlobalConstants.PmPrd;
            Text1[7].Enabled = Check1.Checked;

            // Shown only when the company sets posting periods from dates, which is also when
            // Command1_Click reads it.
            chkPostToPeriod.Visible = GlobalConstants.UsePeriodSetFromDate;

            // Move the controls up when the period checkbox is hidden
            if (!chkPostToPeriod.Visible)
            {
                // With the designer positions the gap is 302 - 258 = 44, so the progress bar and
                // the three buttons move up by 44 and the form shrinks by the same amount.
                int verticalMove = ProgressBar1.Top - chkPostToPeriod.Top;

                ProgressBar1.Top -= verticalMove;
                Command1[0].Top -= verticalMove;
                Command1[1].Top -= verticalMove;
                Command1[2].Top -= verticalMove;
                Height -= verticalMove;
            }

            UpdateCheckboxLabelWithPeriod();

            // The Canadian edition uses cheque wording; Replace turns Verify &Check Date into
            // Verify &Cheque Date in the menu text.
            if (AppInit.GateKeeper.GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.Canada)
            {
                Label1[0].Text = "* Chequing Account";
                Mnu_VerifyCheckDate.Text = Mnu_VerifyCheckDate.Text.Replace("Check", "Cheque");
            }

            // Attaches the F7 handler for admin-tagged items; Frm5_2_6_Closed removes it with the
            // same walk.
            foreach (ToolStripMenuItem topLevelMenu in MainMenu1.Items)
			{
				AddMenuItemHandlers(topLevelMenu);
			}
		}

        /// <summary>
        /// Leaves only the period button on the toolbar and sizes the menu strip to end where the
        /// toolbar starts. It sends every toolbar button's clicks to Btn_Cmd_Click and seeds the
        /// button with the default period and the current fiscal year, which Command1_Click reads
        /// back.
        /// </summary>
        private void ConfigureToolBar()
        {
            mbToolBar1.AddCommandButton(MBToolBar.CommandButton.Period, "btnSave", MBToolBar.InsertRelation.InsertBefore, false);
            mbToolBar1.RemoveAllCommandButtonsExcept(new string[] { "btnPeriod" });
            MainMenu1.Width = mbToolBar1.Left;

            foreach (ToolStripItem buttonItem in mbToolBar1.toolStrip_CommandButtons.Items)
            {
                if (buttonItem is ToolStripButton)
                {
                    buttonItem.Click += Btn_Cmd_Click;
                }
            }

            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                mbToolBar1.SetPostingPeriodOnButton(LedgerProps.DefaultPeriod, PeriodHelper.GetCurrentFiscalYear(connection));
            }
        }

        /// <summary>
        /// Detaches the menu key handlers before FormManager releases the form's global state.
        /// </summary>
        private void Frm5_2_6_Closed(Object eventSender, System.EventArgs eventArgs)
		{
			foreach (ToolStripMenuItem topLevelMenu in MainMenu1.Items)
			{
				RemoveMenuItemHandlers(topLevelMenu);
			}

			FormManager.Frm_Unl_Glb(this);
		}
		public void mnu_Context_Click(Object eventSender, System.EventArgs eventArgs)
		{
			// Opens help for this form's HelpContextID, 5582 as set in InitializeComponent.
			using (HelpManager helpManager = new HelpManager(default(HelpSystem), AppInit.GateKeeper.GetProductEdition()))
			{
				helpManager.ShowHelp(HelpContextID);
			}
		}
		public void Mnu_Exit_Click(Object eventSender, System.EventArgs eventArgs)
		{
			Close();
		}
		/// <summary>
		/// Restores the period captured at load before FormManager's period handling runs, then
		/// refreshes the period check box caption to match.
		/// </summary>
		public void Mnu_Period_Click(Object eventSender, System.EventArgs eventArgs)
		{
			GlobalConstants.PmPrd = FrmPrd;
			FormManager.Frm_Act_Prd(this);

            UpdateCheckboxLabelWithPeriod();
        }
        /// <summary>
        /// Hands focus handling to FormManager; for the summary account field, when its back colour
        /// is the Window colour, a required-entry note is appended to the status text.
        /// </summary>
        private void Text1_Enter(Object eventSender, System.EventArgs eventArgs)
		{
			var Index = default(int);
			LstFcs = 0;
			FormManager.Frm_Txt_Gfc(ref Index, Text1[Array.IndexOf(Text1, eventSender)]);
			if (Array.IndexOf(Text1, eventSender) == 7)
			{
				if (Text1[7].BackColor == System.Drawing.SystemColors.Window)
				{
					StatusBar1.Items[0].Text += "  |  * Entry is required";
				}
			}
		}

		private void Text1_KeyDown(Object eventSender, KeyEventArgs eventArgs)
		{
			int KeyCode = (int)eventArgs.KeyCode;
			// KeyData keeps the modifier flags in its high bits (Shift 0x10000, Control 0x20000,
			// Alt 0x40000), so dividing gives a 1, 2, 4 mask; Ctrl+Shift+A is 0x30041 and gives 3.
			int Shift = (int)eventArgs.KeyData / 0x10000;
			var X = default(int);
			LstFcs = 0;
			FormManager.Frm_Key_Dwn(Text1[Array.IndexOf(Text1, eventSender)], KeyCode, Shift, ref X);
		}
		private void Text1_KeyPress(Object eventSender, KeyPressEventArgs eventArgs)
		{
			int KeyAscii = eventArgs.KeyChar;
			var X = default(int);
			int Index = Array.IndexOf(Text1, eventSender);
			// The pick list field turns Enter into a Tab and Escape into Alt+F4 (in SendKeys, %
			// means Alt) and swallows the original key; other fields go through FormManager's key
			// handling.
			if (Index == 6)
			{
				if (KeyAscii == 13)
				{
					KeyAscii = 0;
					System.Windows.Forms.SendKeys.Send("{TAB}");
				}
				if (KeyAscii == 27)
				{
					KeyAscii = 0;
					System.Windows.Forms.SendKeys.Send("%{F4}");
				}
			}
			else
			{
				FormManager.Frm_Txt_Lng(ref X, ref KeyAscii, Text1[Array.IndexOf(Text1, eventSender)]);
			}
			// A zero from either path marks the key handled; KeyChar is then set to the possibly
			// changed character.
			if (KeyAscii == 0)
			{
				eventArgs.Handled = true;
			}
			eventArgs.KeyChar = Convert.ToChar(KeyAscii);
		}
		/// <summary>
		/// Skips validation once when focus left because the pointer was over a lookup button.
		/// Otherwise FormManager validates the field, and the summary account must also not be one
		/// of the LedgerProps.LgrDed accounts; that test runs only when this form is the active
		/// one, compared by caption.
		/// </summary>
		private void Text1_Leave(Object eventSender, System.EventArgs eventArgs)
		{
			if (LstFcs == -1)
			{
				LstFcs = 0;
			}
			else
			{
				if (LstFcs == 0)
				{
					int Stay = FormManager.Frm_Txt_Lfc(Text1[Array.IndexOf(Text1, eventSender)]);

                    if ((Form.ActiveForm != null) &&
                        (Text1[Array.IndexOf(Text1, eventSender)].FindForm().Text == Form.ActiveForm.Text) &&
                        (Array.IndexOf(Text1, eventSender) == 7))
                    {
                        decimal val = StringUtilities.MBString.Str_Num_Val(Text1[7].Text);
                        if (IsDedicatedAccount(val))
                        {
                            MBMessageBox.mbMsgBox("The account you entered is not valid. Posting to the A/R, A/P, Inventory, Equipment or Service Receivables controlling account is not allowed.");
                            FormManager.Frm_Set_Fcs(Text1[7]);
                        }
                    }
				}
			}
		}
        /// <summary>
        /// True when a positive account equals any of the first eight entries of
        /// LedgerProps.LgrDed; zero and negative values are never flagged.
        /// </summary>
        private bool IsDedicatedAccount(decimal accountToTest)
        {
            if (accountToTest > 0)
            {
                for (int pos = 0; pos <= 7; pos++)
                {
                    if (accountToTest == LedgerProps.LgrDed[pos])
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        private void Btn_Wnd_Click(Object eventSender, System.EventArgs eventArgs)
		{
			var Index = default(int);
			// Maps the lookup button to the text box at the same index in Text1.
			FormManager.Frm_Wnd_Clk(Text1[Array.IndexOf(Btn_Wnd, eventSender)], ref Index);
		}
		private void Btn_Wnd_MouseEnter(Object eventSender, System.EventArgs eventArgs)
		{
			LstFcs = -1;
		}

		private void Btn_Wnd_MouseLeave(Object eventSender, System.EventArgs eventArgs)
		{
			LstFcs = 0;
		}
		private void Frm5_2_6_Shown(object sender, EventArgs e)
		{
			// Builds the title from the caption saved in Load together with the form's width, font
			// and caption buttons, so it never builds on an earlier result.
			Text = FormManager.GetDynamicWindowTitle(formBasicCaption, Width, Font, ControlBox, MinimizeBox, MaximizeBox);
		}

        /// <summary>
        /// Builds the prompt with check or cheque wording for the edition and lets Dte_Vfy_Pst
        /// compare the date with the period; a DoNotPost answer makes the loop skip the record.
        /// </summary>
        private VerifyPost VerifyCheckDate(Connection connection, int Pst, int postingYear, string checkDate, string payrollRecord)
		{
			string ChkOrChq = "check";

			if (AppInit.GateKeeper.GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.Canada)
			{
				ChkOrChq = "cheque";
			}

			string Msg = "The " + ChkOrChq + " date " + checkDate + " for payroll record# " + payrollRecord + " does not correspond to the posting period." + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + "Do you want to post this record anyway?";
            return DateFunctions.Dte_Vfy_Pst(connection, Pst, postingYear, checkDate, Msg);
        }

        private VerifyPost VerifyPayPeriodEndingDate(Connection connection, int Pst, int postingYear, string payPeriodEndingDate, string payrollRecord)
		{
			// Same prompt pattern for the pay period ending date; the result is handled the same
			// way by the loop.
			string Msg = "The pay period ending date " + payPeriodEndingDate + " for payroll record# " + payrollRecord + " does not correspond to the posting period." + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + "Do you want to post this record anyway?";
            return DateFunctions.Dte_Vfy_Pst(connection, Pst, postingYear, payPeriodEndingDate, Msg);
		}

		/// <summary>
		/// Supervisor-only toggle of the check date option, saved to MscDta. If the pay period
		/// ending date option is checked at that moment, it is switched off and saved as False in
		/// the same transaction, so at most one of the two stays checked after a click.
		/// </summary>
		private void Mnu_VerifyCheckDate_Click(object sender, EventArgs e)
		{
			if (Security.IsCurrentUserSupervisor)
			{
				string tempRefParam = "";
				string tempRefParam2 = "";				
				Mnu_VerifyCheckDate.Checked = !Mnu_VerifyCheckDate.Checked;
				tempRefParam = "VerifyCheckDateToPeriod";
				tempRefParam = StringUtilities.MBString.Str_Pad_Wrd(tempRefParam, 150, false);
				tempRefParam2 = "VerifyPayrollEndingDateToPeriod";
				tempRefParam2 = StringUtilities.MBString.Str_Pad_Wrd(tempRefParam2, 150, false).ToUpper();
                using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    try
                    {
                        using (Transaction transaction = connection.BeginTransaction())
                        {
                            MiddleMan.IsUpdatedRecord(transaction, "mscdta", "dtalin", Mnu_VerifyCheckDate.Checked.ToString(), tempRefParam, "dtanme");

                            if (Mnu_VerifyPayPeriodEndingDate.Checked)
                            {
                                MiddleMan.IsUpdatedRecord(transaction, "mscdta", "dtalin", "False", tempRefParam2, "dtanme");
                                Mnu_VerifyPayPeriodEndingDate.Checked = false;
                            }

                            transaction.Commit();
                        }
                    }
                    catch (NorveTor.SQL.Exceptions.SQLException ex)
                    {
                        Sage.Diagnostics.Log.Exception(ex);
                        MessageStrings.ShowSQLErrorMessage(ex.Message);
                    }
                }
			}
			else
			{
				MBMessageBox.mbMsgBox("Access Denied: Company administrator rights are required to set this option.");
			}
		}

		private void Mnu_VerifyPayPeriodEndingDate_Click(object sender, EventArgs e)
		{
			// Mirror of the check date toggle: supervisors only, saved to MscDta, and the check
			// date option is switched off and saved as False when it was on.
			if (Security.IsCurrentUserSupervisor)
			{
                string tempRefParam = "";
                string tempRefParam2 = "";
                Mnu_VerifyPayPeriodEndingDate.Checked = !Mnu_VerifyPayPeriodEndingDate.Checked;
				tempRefParam = "VerifyPayrollEndingDateToPeriod";
				tempRefParam = StringUtilities.MBString.Str_Pad_Wrd(tempRefParam, 150, false);
				tempRefParam2 = "VerifyCheckDateToPeriod";
                tempRefParam2 = StringUtilities.MBString.Str_Pad_Wrd(tempRefParam2, 150, false).ToUpper();

                using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    try
                    {
                        using (Transaction transaction = connection.BeginTransaction())
                        {
                            MiddleMan.IsUpdatedRecord(transaction, "mscdta", "dtalin", Mnu_VerifyPayPeriodEndingDate.Checked.ToString(), tempRefParam, "dtanme");

                            if (Mnu_VerifyCheckDate.Checked)
                            {
                                MiddleMan.IsUpdatedRecord(transaction, "mscdta", "dtalin", "False", tempRefParam2, "dtanme");
                                Mnu_VerifyCheckDate.Checked = false;
                            }

                            transaction.Commit();
                        }
                    }
                    catch (NorveTor.SQL.Exceptions.SQLException ex)
                    {
                        Sage.Diagnostics.Log.Exception(ex);
                        MessageStrings.ShowSQLErrorMessage(ex.Message);
                    }
                }
			}
			else
			{
				MBMessageBox.mbMsgBox("Access Denied: Company administrator rights are required to set this option.");
			}
		}

        /// <summary>
        /// Highest paybch in lgrtrn, read as the first row of a descending sort with TOP 1 passed
        /// to ReadData; 0 when the table has no rows.
        /// </summary>
        private decimal GetLastPayrollSummaryBatchNumber()
        {
            decimal returnResult = new decimal();
            string table = string.Empty;
            string sql = "Select paybch From lgrtrn Order By paybch DESC";
            var row = DatabaseConnection.singleton.Database.ReadData(sql, false, out table, " TOP 1 ");
            System.Collections.Generic.List<string> FieldData = row.GetFieldData();
            if (FieldData.Count > 0)
            {
                returnResult = StringUtilities.MBString.Str_Num_Val(FieldData[0]);
            }
            return returnResult;
        }

        /// <summary>
        /// For each leaf menu item that has a Tag, the parent drop-down gets an F7 key handler. It
        /// is added once, however many such items the drop-down holds.
        /// </summary>
        private void AddMenuItemHandlers(ToolStripMenuItem menuItem)
        {
            // Sub-menus are walked recursively. Removing before adding keeps a drop-down from
            // getting the handler twice when it holds several tagged items. In this form only the
            // two Options items carry a Tag, so only the Options drop-down gets it.
            for (int loopCounter = 0; loopCounter < menuItem.DropDownItems.Count; loopCounter++)
            {
                if (menuItem.DropDownItems[loopCounter] is ToolStripSeparator)
                {
                    continue;
                }
                if (menuItem.DropDownItems[loopCounter] is ToolStripMenuItem)
                {
                    if (((ToolStripDropDownItem)menuItem.DropDownItems[loopCounter]).DropDownItems.Count > 0)
                    {
                        AddMenuItemHandlers((ToolStripMenuItem)menuItem.DropDownItems[loopCounter]);
                    }
                    else
                    {
                        if (menuItem.DropDownItems[loopCounter].Tag != null)
                        {
                            menuItem.DropDown.KeyDown -= DropDownItem_KeyDown;
                            menuItem.DropDown.KeyDown += DropDownItem_KeyDown;
                        }
                    }
                }
            }
        }

        private void RemoveMenuItemHandlers(ToolStripMenuItem menuItem)
        {
            // Same walk as AddMenuItemHandlers, detaching the handler; detaching one that is not
            // attached has no effect.
            for (int loopCounter = 0; loopCounter < menuItem.DropDownItems.Count; loopCounter++)
            {
                if (menuItem.DropDownItems[loopCounter] is ToolStripSeparator)
                {
                    continue;
                }
                if (menuItem.DropDownItems[loopCounter] is ToolStripMenuItem)
                {
                    if (((ToolStripDropDownItem)menuItem.DropDownItems[loopCounter]).DropDownItems.Count > 0)
                    {
                        RemoveMenuItemHandlers((ToolStripMenuItem)menuItem.DropDownItems[loopCounter]);
                    }
                    else
                    {
                        if (menuItem.DropDownItems[loopCounter].Tag != null)
                        {
                            menuItem.DropDown.KeyDown -= DropDownItem_KeyDown;
                        }
                    }
                }
            }
        }

        private void DropDownItem_KeyDown(object sender, KeyEventArgs e)
        {
            // F7 on a drop-down that holds admin-tagged items hands that menu to
            // FormManager.SetOptionSecurity; other keys are ignored.
            if (e.KeyCode != Keys.F7)
            {
                return;
            }
            ToolStripDropDownMenu menu = (ToolStripDropDownMenu)sender;
            FormManager.SetOptionSecurity(menu);
        }

        private void chkPostToPeriod_KeyDown(object sender, System.Windows.Forms.KeyEventArgs eventArgs)
        {
            // Same key handling as Check1, applied to the period check box.
            int KeyCode = (int)eventArgs.KeyCode;
            int Shift = (int)eventArgs.KeyData / 0x10000;
            FormManager.Frm_Chk_Dwn(chkPostToPeriod, KeyCode);
        }

        private void chkPostToPeriod_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs eventArgs)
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
        /// Shows the toolbar's posting month and year in the period check box caption; does nothing
        /// while the box is hidden.
        /// </summary>
        private void UpdateCheckboxLabelWithPeriod()
        {
            if (chkPostToPeriod.Visible)
            {
                using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    chkPostToPeriod.Text = "Post to selected period (" + mbToolBar1.GetPostingMonthAndYearFromButton(connection) + ")";
                }
            }
        }

        private void chkPostToPeriod_Enter(object sender, EventArgs e)
        {
            FormManager.Frm_Cmb_Gfc(chkPostToPeriod);
        }
    }
}
