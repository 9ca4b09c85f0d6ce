using System;
using System.Drawing;
using System.Windows.Forms;


namespace ZalriRix.MasterBuilder.Forms.Scheduling
{
	partial class SchedulingRecap
	{
		#region "Upgrade Support "
                private string formBasicCaption = string.Empty;

        private static SchedulingRecap m_vb6FormDefInstance;
		private static bool m_InitializingDefInstance;
		public static SchedulingRecap DefInstance
		{
			get
			{
				if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
				{
					m_InitializingDefInstance = true;
					m_vb6FormDefInstance = new SchedulingRecap();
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

		#endregion
		#region "Upgrade Support "
		public System.Windows.Forms.Button[] Btn_Opn_Sch = new System.Windows.Forms.Button[1];
		public System.Windows.Forms.RadioButton[] Option1 = new System.Windows.Forms.RadioButton[4];
		public CodePort.Controls.VbxTextBox[] Text1 = new CodePort.Controls.VbxTextBox[2];
		public SchedulingRecap()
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
						if (System.Reflection.Assembly.GetExecutingAssembly().EntryPoint.DeclaringType == this.GetType())
						{
							m_vb6FormDefInstance = this;
						}
					}
					catch (Exception exc)
					{
						Sage.Diagnostics.Log.Exception(exc, string.Empty, string.Empty);
					}
				}

			}
			//This call is required by the Windows Form Designer.
			isInitializingComponent = true;
			InitializeComponent();
			isInitializingComponent = false;

			InitializeOption1();
			InitializeText1();

			InitializeBtn_Opn_Sch();
		}
		#endregion
		#region "Upgrade Support "

		[System.Diagnostics.DebuggerNonUserCode()]
		protected override void Dispose(bool Disposing)
		{
			if (Disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(Disposing);
		}
		//Required by the Windows Form Designer
		private System.ComponentModel.IContainer components;
		public System.Windows.Forms.ToolTip ToolTip1;
		public System.Windows.Forms.ToolStripMenuItem Mnu_File;
		public System.Windows.Forms.ToolStripMenuItem Mnu_DefSave;
		public System.Windows.Forms.ToolStripMenuItem Mnu_DefCancel;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Default;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Context;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Help;
		public System.Windows.Forms.MenuStrip MainMenu1;
        private System.Windows.Forms.Button _Btn_Opn_Sch_0;
        public CodePort.Controls.VbxCheckBox Check3;
		public CodePort.Controls.VbxCheckBox Check2;
		public CodePort.Controls.VbxCheckBox Check1;
		public CodePort.Controls.VbxPanel Frame1;
		private CodePort.Controls.VbxTextBox _Text1_1;
		private System.Windows.Forms.RadioButton _Option1_3;
		private System.Windows.Forms.RadioButton _Option1_2;
		private System.Windows.Forms.RadioButton _Option1_1;
		private System.Windows.Forms.RadioButton _Option1_0;
		public CodePort.Controls.VbxPanel Frame2;
		public System.Windows.Forms.HScrollBar HScroll1;
		public System.Windows.Forms.Button Command1;
		public CodePort.Controls.VbxTextBox Text2;
		public System.Windows.Forms.Label lbl_phase;
		public System.Windows.Forms.Label lbl_job;
		public CodePort.Controls.VbxPanel Picture2;
		public CodePort.Controls.VbxPanel Picture1;
        public ZalriRix.MasterBuilder.UIManagement.MBGrid Grid1;
        public System.Windows.Forms.Label Label1;
		public System.Windows.Forms.Label lbl_grid;
		#endregion
		//NOTE: The following procedure is required by the Windows Form Designer
		//It can be modified using the Windows Form Designer.
		//Do not modify it using the code editor.
        public System.Windows.Forms.StatusStrip StatusBar1;
        private System.Windows.Forms.ToolStripStatusLabel StatuBar1;
        private System.Windows.Forms.SplitContainer splitContainer1;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Exit;
        public CodePort.Controls.VbxPanel vbxPanel1;
        public CodePort.Controls.VbxCheckBox vbxCheckBox1;
        public CodePort.Controls.VbxCheckBox vbxCheckBox2;
        public CodePort.Controls.VbxCheckBox vbxCheckBox3;
		[System.Diagnostics.DebuggerStepThrough()]
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
            System.Drawing.StringFormat _Picture1_TextWidthStringFormat = new System.Drawing.StringFormat();
			System.Drawing.StringFormat _Picture2_TextWidthStringFormat = new System.Drawing.StringFormat();
			System.Drawing.StringFormat _Frame2_TextWidthStringFormat = new System.Drawing.StringFormat();
			System.Drawing.StringFormat _Frame1_TextWidthStringFormat = new System.Drawing.StringFormat();
			System.Drawing.StringFormat _vbxPanel1_TextWidthStringFormat = new System.Drawing.StringFormat();
            this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this._Btn_Opn_Sch_0 = new System.Windows.Forms.Button();
            this.MainMenu1 = new System.Windows.Forms.MenuStrip();
            this.Mnu_File = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Exit = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Default = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_DefSave = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_DefCancel = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Help = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Context = new System.Windows.Forms.ToolStripMenuItem();
            this.Frame1 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxPanel();
            this.Check3 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
            this.Check2 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
            this.Check1 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
            this._Text1_1 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this.Frame2 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxPanel();
            this._Option1_3 = new System.Windows.Forms.RadioButton();
            this._Option1_2 = new System.Windows.Forms.RadioButton();
            this._Option1_1 = new System.Windows.Forms.RadioButton();
            this._Option1_0 = new System.Windows.Forms.RadioButton();
            this.HScroll1 = new System.Windows.Forms.HScrollBar();
            this.Picture1 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxPanel();
            this.Picture2 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxPanel();
            this.Command1 = new System.Windows.Forms.Button();
            this.Text2 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this.lbl_phase = new System.Windows.Forms.Label();
            this.lbl_job = new System.Windows.Forms.Label();
            this.Grid1 = new ZalriRix.MasterBuilder.UIManagement.MBGrid();
            this.Label1 = new System.Windows.Forms.Label();
            this.lbl_grid = new System.Windows.Forms.Label();
            this.StatusBar1 = new System.Windows.Forms.StatusStrip();
            this.StatuBar1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.vbxPanel1 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxPanel();
            this.vbxCheckBox1 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
            this.vbxCheckBox2 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
            this.vbxCheckBox3 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
            this.MainMenu1.SuspendLayout();
            this.Frame1.SuspendLayout();
            this.Frame2.SuspendLayout();
            this.Picture1.SuspendLayout();
            this.Picture2.SuspendLayout();
            this.StatusBar1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.vbxPanel1.SuspendLayout();
            this.SuspendLayout();
            //
            // _Btn_Opn_Sch_0
            //
            this._Btn_Opn_Sch_0.BackColor = System.Drawing.SystemColors.Control;
            this._Btn_Opn_Sch_0.Cursor = System.Windows.Forms.Cursors.Default;
            this._Btn_Opn_Sch_0.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this._Btn_Opn_Sch_0.FlatAppearance.BorderSize = 0;
            this._Btn_Opn_Sch_0.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
            this._Btn_Opn_Sch_0.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
            this._Btn_Opn_Sch_0.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Btn_Opn_Sch_0.Image = global::ZalriRix.MasterBuilder.Properties.Resources.Shortcut;
            this._Btn_Opn_Sch_0.Location = new System.Drawing.Point(0, 0);
            this._Btn_Opn_Sch_0.Name = "_Btn_Opn_Sch_0";
            this._Btn_Opn_Sch_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Btn_Opn_Sch_0.Size = new System.Drawing.Size(20, 21);
            this._Btn_Opn_Sch_0.TabIndex = 11;
            this._Btn_Opn_Sch_0.TabStop = false;
            this.ToolTip1.SetToolTip(this._Btn_Opn_Sch_0, "Display detail screen");
            this._Btn_Opn_Sch_0.UseVisualStyleBackColor = true;
            this._Btn_Opn_Sch_0.Visible = false;
            this._Btn_Opn_Sch_0.Click += new System.EventHandler(this.Btn_Opn_Sch_Click);
            //
            // MainMenu1
            //
            this.MainMenu1.BackColor = SystemColors.MenuBar;
            this.MainMenu1.Items.AddRange(new ToolStripItem[] { this.Mnu_File, this.Mnu_Default, this.Mnu_Help });
            this.MainMenu1.Location = new System.Drawing.Point(0, 0);
            this.MainMenu1.Name = "MainMenu1";
            this.MainMenu1.Size = new System.Drawing.Size(808, 24);
            this.MainMenu1.TabIndex = 23;
            //
            // Mnu_File
            //
            this.Mnu_File.BackColor = System.Drawing.SystemColors.Control;
            this.Mnu_File.DropDownItems.AddRange(new ToolStripItem[] { this.Mnu_Exit });
            this.Mnu_File.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Mnu_File.Name = "Mnu_File";
            this.Mnu_File.Size = new System.Drawing.Size(37, 20);
            this.Mnu_File.Text = "&File";
            //
            // Mnu_Exit
            //
            this.Mnu_Exit.Name = "Mnu_Exit";
            this.Mnu_Exit.Size = new System.Drawing.Size(180, 22);
            this.Mnu_Exit.Text = "E&xit";
            this.Mnu_Exit.Click += new System.EventHandler(this.Mnu_Exit_Click);
            //
            // Mnu_Default
            //
            this.Mnu_Default.BackColor = System.Drawing.SystemColors.Control;
            this.Mnu_Default.DropDownItems.AddRange(new ToolStripItem[] { this.Mnu_DefSave, this.Mnu_DefCancel });
            this.Mnu_Default.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Mnu_Default.Name = "Mnu_Default";
            this.Mnu_Default.Size = new System.Drawing.Size(62, 20);
            this.Mnu_Default.Text = "&Defaults";
            //
            // Mnu_DefSave
            //
            this.Mnu_DefSave.Name = "Mnu_DefSave";
            this.Mnu_DefSave.Size = new System.Drawing.Size(180, 22);
            this.Mnu_DefSave.Text = "&Save";
            this.Mnu_DefSave.Click += new System.EventHandler(this.mnu_DefSave_Click);
            //
            // Mnu_DefCancel
            //
            this.Mnu_DefCancel.Name = "Mnu_DefCancel";
            this.Mnu_DefCancel.Size = new System.Drawing.Size(180, 22);
            this.Mnu_DefCancel.Text = "&Cancel";
            this.Mnu_DefCancel.Click += new System.EventHandler(this.mnu_DefCancel_Click);
            //
            // Mnu_Help
            //
            this.Mnu_Help.BackColor = System.Drawing.SystemColors.Control;
            this.Mnu_Help.DropDownItems.AddRange(new ToolStripItem[] { this.Mnu_Context });
            this.Mnu_Help.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Mnu_Help.Name = "Mnu_Help";
            this.Mnu_Help.Size = new System.Drawing.Size(44, 20);
            this.Mnu_Help.Text = "&Help";
            //
            // Mnu_Context
            //
            this.Mnu_Context.Name = "Mnu_Context";
            this.Mnu_Context.ShortcutKeys = Keys.F1;
            this.Mnu_Context.Size = new System.Drawing.Size(195, 22);
            this.Mnu_Context.Text = "&About this Window";
            this.Mnu_Context.Click += new System.EventHandler(this.Mnu_Context_Click);
            //
            // Frame1
            //
            this.Frame1.BackColor = System.Drawing.SystemColors.Control;
            this.Frame1.Controls.Add(this.Check3);
            this.Frame1.Controls.Add(this.Check2);
            this.Frame1.Controls.Add(this.Check1);
            this.Frame1.CurrentX = 0;
            this.Frame1.CurrentY = 0;
            this.Frame1.Cursor = Cursors.Default;
            this.Frame1.DataField = "";
            this.Frame1.DrawMode = 0;
            this.Frame1.DrawStyle = 0;
            this.Frame1.DrawWidth = 1;
            this.Frame1.FillColor = System.Drawing.SystemColors.ControlText;
            this.Frame1.FillStyle = 0;
            this.Frame1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Frame1.Location = new System.Drawing.Point(250, 35);
            this.Frame1.MouseIcon = (System.Drawing.Image)null;
            this.Frame1.Name = "Frame1";
            this.Frame1.PaintBackground = true;
            this.Frame1.Redraw = true;
            this.Frame1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Frame1.Size = new System.Drawing.Size(266, 23);
            this.Frame1.TabIndex = 18;
            this.Frame1.Text = "Frame2";
            _Frame1_TextWidthStringFormat.Alignment = System.Drawing.StringAlignment.Near;
            _Frame1_TextWidthStringFormat.FormatFlags = System.Drawing.StringFormatFlags.FitBlackBox | System.Drawing.StringFormatFlags.LineLimit | System.Drawing.StringFormatFlags.NoClip;
            _Frame1_TextWidthStringFormat.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            _Frame1_TextWidthStringFormat.LineAlignment = System.Drawing.StringAlignment.Near;
            _Frame1_TextWidthStringFormat.Trimming = System.Drawing.StringTrimming.None;
            this.Frame1.TextWidthStringFormat = _Frame1_TextWidthStringFormat;
            //
            // Check3
            //
            this.Check3.AutoSize = true;
            this.Check3.BackColor = System.Drawing.SystemColors.Control;
            this.Check3.Checked = true;
            this.Check3.CheckState = System.Windows.Forms.CheckState.Checked;
            this.Check3.Cursor = System.Windows.Forms.Cursors.Default;
            this.Check3.DataChanged = false;
            this.Check3.DataField = "";
            this.Check3.ForeColor = System.Drawing.SystemColors.WindowText;
            this.Check3.HasChangeHistory = false;
            this.Check3.HasSecurity = false;
            this.Check3.Location = new System.Drawing.Point(172, 1);
            this.Check3.Name = "Check3";
            this.Check3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Check3.Size = new System.Drawing.Size(83, 19);
            this.Check3.TabIndex = 21;
            this.Check3.Tag = "";
            this.Check3.Text = "4 - Current";
            this.Check3.UseVisualStyleBackColor = false;
            this.Check3.CheckStateChanged += new System.EventHandler(this.Check3_CheckStateChanged);
            //
            // Check2
            //
            this.Check2.AutoSize = true;
            this.Check2.BackColor = System.Drawing.SystemColors.Control;
            this.Check2.Checked = true;
            this.Check2.CheckState = System.Windows.Forms.CheckState.Checked;
            this.Check2.Cursor = System.Windows.Forms.Cursors.Default;
            this.Check2.DataChanged = false;
            this.Check2.DataField = "";
            this.Check2.ForeColor = System.Drawing.SystemColors.WindowText;
            this.Check2.HasChangeHistory = false;
            this.Check2.HasSecurity = false;
            this.Check2.Location = new System.Drawing.Point(73, 1);
            this.Check2.Name = "Check2";
            this.Check2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Check2.Size = new System.Drawing.Size(89, 19);
            this.Check2.TabIndex = 20;
            this.Check2.Tag = "";
            this.Check2.Text = "3 - Contract";
            this.Check2.UseVisualStyleBackColor = false;
            this.Check2.CheckStateChanged += new System.EventHandler(this.Check2_CheckStateChanged);
            //
            // Check1
            //
            this.Check1.AutoSize = true;
            this.Check1.BackColor = System.Drawing.SystemColors.Control;
            this.Check1.Checked = true;
            this.Check1.CheckState = System.Windows.Forms.CheckState.Checked;
            this.Check1.Cursor = System.Windows.Forms.Cursors.Default;
            this.Check1.DataChanged = false;
            this.Check1.DataField = "";
            this.Check1.ForeColor = System.Drawing.SystemColors.WindowText;
            this.Check1.HasChangeHistory = false;
            this.Check1.HasSecurity = false;
            this.Check1.Location = new System.Drawing.Point(3, 1);
            this.Check1.Name = "Check1";
            this.Check1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Check1.Size = new System.Drawing.Size(60, 19);
            this.Check1.TabIndex = 19;
            this.Check1.Tag = "";
            this.Check1.Text = "1 - Bid";
            this.Check1.UseVisualStyleBackColor = false;
            this.Check1.CheckStateChanged += new System.EventHandler(this.Check1_CheckStateChanged);
            //
            // _Text1_1
            //
            this._Text1_1.AcceptsReturn = true;
            this._Text1_1.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_1.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_1.DataChanged = true;
            this._Text1_1.DataField = "schedl.ntetxt";
            this._Text1_1.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_1.HasChangeHistory = false;
            this._Text1_1.HasSecurity = false;
            this._Text1_1.HideCaret = false;
            this._Text1_1.IsGridTextBox = false;
            this._Text1_1.KillF7Default = false;
            this._Text1_1.Location = new System.Drawing.Point(481, 27);
            this._Text1_1.MaxLength = 0;
            this._Text1_1.Multiline = true;
            this._Text1_1.Name = "_Text1_1";
            this._Text1_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_1.SelectTextOnEnter = true;
            this._Text1_1.Size = new System.Drawing.Size(19, 17);
            this._Text1_1.SuppressMessages = false;
            this._Text1_1.SuppressSelectOnFocus = false;
            this._Text1_1.TabIndex = 12;
            this._Text1_1.Tag = "ND";
            this._Text1_1.Text = "Notes (Invisible)";
            this._Text1_1.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_1.Visible = false;
            //
            // Frame2
            //
            this.Frame2.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Top));
            this.Frame2.BackColor = System.Drawing.SystemColors.Control;
            this.Frame2.Controls.Add(this._Option1_3);
            this.Frame2.Controls.Add(this._Option1_2);
            this.Frame2.Controls.Add(this._Option1_1);
            this.Frame2.Controls.Add(this._Option1_0);
            this.Frame2.CurrentX = 0;
            this.Frame2.CurrentY = 0;
            this.Frame2.Cursor = System.Windows.Forms.Cursors.Default;
            this.Frame2.DataField = "";
            this.Frame2.DrawMode = 0;
            this.Frame2.DrawStyle = 0;
            this.Frame2.DrawWidth = 1;
            this.Frame2.FillColor = System.Drawing.SystemColors.ControlText;
            this.Frame2.FillStyle = 0;
            this.Frame2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Frame2.Location = new System.Drawing.Point(529, 34);
            this.Frame2.MouseIcon = (System.Drawing.Image)null;
            this.Frame2.Name = "Frame2";
            this.Frame2.PaintBackground = true;
            this.Frame2.Redraw = true;
            this.Frame2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Frame2.Size = new System.Drawing.Size(279, 23);
            this.Frame2.TabIndex = 4;
            this.Frame2.Text = "Frame2";
            _Frame2_TextWidthStringFormat.Alignment = System.Drawing.StringAlignment.Near;
            _Frame2_TextWidthStringFormat.FormatFlags = System.Drawing.StringFormatFlags.FitBlackBox | System.Drawing.StringFormatFlags.LineLimit | System.Drawing.StringFormatFlags.NoClip;
            _Frame2_TextWidthStringFormat.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            _Frame2_TextWidthStringFormat.LineAlignment = System.Drawing.StringAlignment.Near;
            _Frame2_TextWidthStringFormat.Trimming = System.Drawing.StringTrimming.None;
            this.Frame2.TextWidthStringFormat = _Frame2_TextWidthStringFormat;
            //
            // _Option1_3
            //
            this._Option1_3.AutoSize = true;
            this._Option1_3.BackColor = System.Drawing.SystemColors.Control;
            this._Option1_3.Checked = true;
            this._Option1_3.Cursor = System.Windows.Forms.Cursors.Default;
            this._Option1_3.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Option1_3.Location = new System.Drawing.Point(221, 1);
            this._Option1_3.Name = "_Option1_3";
            this._Option1_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Option1_3.Size = new System.Drawing.Size(47, 19);
            this._Option1_3.TabIndex = 8;
            this._Option1_3.TabStop = true;
            this._Option1_3.Text = "Year";
            this._Option1_3.UseVisualStyleBackColor = false;
            this._Option1_3.CheckedChanged += new System.EventHandler(this.Option1_CheckedChanged);
            //
            // _Option1_2
            //
            this._Option1_2.AutoSize = true;
            this._Option1_2.BackColor = System.Drawing.SystemColors.Control;
            this._Option1_2.Cursor = System.Windows.Forms.Cursors.Default;
            this._Option1_2.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Option1_2.Location = new System.Drawing.Point(143, 1);
            this._Option1_2.Name = "_Option1_2";
            this._Option1_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Option1_2.Size = new System.Drawing.Size(65, 19);
            this._Option1_2.TabIndex = 7;
            this._Option1_2.TabStop = true;
            this._Option1_2.Text = "Quarter";
            this._Option1_2.UseVisualStyleBackColor = false;
            this._Option1_2.CheckedChanged += new System.EventHandler(this.Option1_CheckedChanged);
            //
            // _Option1_1
            //
            this._Option1_1.AutoSize = true;
            this._Option1_1.BackColor = System.Drawing.SystemColors.Control;
            this._Option1_1.Cursor = System.Windows.Forms.Cursors.Default;
            this._Option1_1.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Option1_1.Location = new System.Drawing.Point(69, 1);
            this._Option1_1.Name = "_Option1_1";
            this._Option1_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Option1_1.Size = new System.Drawing.Size(61, 19);
            this._Option1_1.TabIndex = 6;
            this._Option1_1.TabStop = true;
            this._Option1_1.Text = "Month";
            this._Option1_1.UseVisualStyleBackColor = false;
            this._Option1_1.CheckedChanged += new System.EventHandler(this.Option1_CheckedChanged);
            //
            // _Option1_0
            //
            this._Option1_0.AutoSize = true;
            this._Option1_0.BackColor = System.Drawing.SystemColors.Control;
            this._Option1_0.Cursor = System.Windows.Forms.Cursors.Default;
            this._Option1_0.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Option1_0.Location = new System.Drawing.Point(2, 1);
            this._Option1_0.Name = "_Option1_0";
            this._Option1_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Option1_0.Size = new System.Drawing.Size(54, 19);
            this._Option1_0.TabIndex = 5;
            this._Option1_0.TabStop = true;
            this._Option1_0.Text = "Week";
            this._Option1_0.UseVisualStyleBackColor = false;
            this._Option1_0.CheckedChanged += new System.EventHandler(this.Option1_CheckedChanged);
            //
            // HScroll1
            //
            this.HScroll1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.HScroll1.Cursor = System.Windows.Forms.Cursors.Default;
            this.HScroll1.LargeChange = 1;
            this.HScroll1.Location = new System.Drawing.Point(0, 291);
            this.HScroll1.Maximum = 32000;
            this.HScroll1.Name = "HScroll1";
            this.HScroll1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.HScroll1.Size = new System.Drawing.Size(550, 17);
            this.HScroll1.TabIndex = 3;
            this.HScroll1.TabStop = true;
            this.HScroll1.Scroll += new System.Windows.Forms.ScrollEventHandler(this.HScroll1_Scroll);
            this.HScroll1.Enter += new System.EventHandler(this.HScroll1_Enter);
            //
            // Picture1
            //
            this.Picture1.Anchor = ((System.Windows.Forms.AnchorStyles)((((AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.Picture1.BackColor = System.Drawing.Color.White;
            this.Picture1.BorderStyle = BorderStyle.FixedSingle;
            this.Picture1.Controls.Add(this.Picture2);
            this.Picture1.Controls.Add(this._Btn_Opn_Sch_0);
            this.Picture1.Controls.Add(this.HScroll1);
            this.Picture1.CurrentX = 0;
            this.Picture1.CurrentY = 0;
            this.Picture1.Cursor = System.Windows.Forms.Cursors.Default;
            this.Picture1.DataField = "";
            this.Picture1.DrawMode = 0;
            this.Picture1.DrawStyle = 0;
            this.Picture1.DrawWidth = 1;
            this.Picture1.FillColor = Color.White;
            this.Picture1.FillStyle = 0;
            this.Picture1.ForeColor = Color.Black;
            this.Picture1.Location = new System.Drawing.Point(0, 3);
            this.Picture1.MouseIcon = (System.Drawing.Image)null;
            this.Picture1.Name = "Picture1";
            this.Picture1.PaintBackground = true;
            this.Picture1.Redraw = true;
            this.Picture1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Picture1.Size = new System.Drawing.Size(551, 310);
            this.Picture1.TabIndex = 2;
            this.Picture1.TabStop = true;
            _Picture1_TextWidthStringFormat.Alignment = System.Drawing.StringAlignment.Near;
            _Picture1_TextWidthStringFormat.FormatFlags = System.Drawing.StringFormatFlags.FitBlackBox | System.Drawing.StringFormatFlags.LineLimit | System.Drawing.StringFormatFlags.NoClip;
            _Picture1_TextWidthStringFormat.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            _Picture1_TextWidthStringFormat.LineAlignment = System.Drawing.StringAlignment.Near;
            _Picture1_TextWidthStringFormat.Trimming = System.Drawing.StringTrimming.None;
            this.Picture1.TextWidthStringFormat = _Picture1_TextWidthStringFormat;
            //
            // Picture2
            //
            this.Picture2.BackColor = System.Drawing.SystemColors.Control;
            this.Picture2.BorderStyle = BorderStyle.Fixed3D;
            this.Picture2.Controls.Add(this.Command1);
            this.Picture2.Controls.Add(this.Text2);
            this.Picture2.Controls.Add(this.lbl_phase);
            this.Picture2.Controls.Add(this.lbl_job);
            this.Picture2.CurrentX = 0;
            this.Picture2.CurrentY = 0;
            this.Picture2.Cursor = System.Windows.Forms.Cursors.Default;
            this.Picture2.DataField = "";
            this.Picture2.DrawMode = 0;
            this.Picture2.DrawStyle = 0;
            this.Picture2.DrawWidth = 1;
            this.Picture2.FillColor = System.Drawing.SystemColors.ControlText;
            this.Picture2.FillStyle = 0;
            this.Picture2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Picture2.Location = new System.Drawing.Point(39, 35);
            this.Picture2.MouseIcon = (System.Drawing.Image)null;
            this.Picture2.Name = "Picture2";
            this.Picture2.PaintBackground = true;
            this.Picture2.Redraw = true;
            this.Picture2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Picture2.Size = new System.Drawing.Size(321, 233);
            this.Picture2.TabIndex = 13;
            this.Picture2.TabStop = true;
            _Picture2_TextWidthStringFormat.Alignment = System.Drawing.StringAlignment.Near;
            _Picture2_TextWidthStringFormat.FormatFlags = System.Drawing.StringFormatFlags.FitBlackBox | System.Drawing.StringFormatFlags.LineLimit | System.Drawing.StringFormatFlags.NoClip;
            _Picture2_TextWidthStringFormat.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            _Picture2_TextWidthStringFormat.LineAlignment = System.Drawing.StringAlignment.Near;
            _Picture2_TextWidthStringFormat.Trimming = System.Drawing.StringTrimming.None;
            this.Picture2.TextWidthStringFormat = _Picture2_TextWidthStringFormat;
            this.Picture2.Visible = false;
            //
            // Command1
            //
            this.Command1.BackColor = System.Drawing.SystemColors.Control;
            this.Command1.Cursor = System.Windows.Forms.Cursors.Default;
            this.Command1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Command1.Location = new System.Drawing.Point(225, 193);
            this.Command1.Name = "Command1";
            this.Command1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Command1.Size = new System.Drawing.Size(80, 25);
            this.Command1.TabIndex = 15;
            this.Command1.Text = "Close";
            this.Command1.UseVisualStyleBackColor = true;
            this.Command1.Click += new System.EventHandler(this.Command1_Click);
            //
            // Text2
            //
            this.Text2.AcceptsReturn = true;
            this.Text2.BackColor = System.Drawing.SystemColors.Window;
            this.Text2.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.Text2.DataChanged = false;
            this.Text2.DataField = "";
            this.Text2.ForeColor = System.Drawing.SystemColors.WindowText;
            this.Text2.HasChangeHistory = false;
            this.Text2.HasSecurity = false;
            this.Text2.HideCaret = false;
            this.Text2.IsGridTextBox = false;
            this.Text2.KillF7Default = false;
            this.Text2.Location = new System.Drawing.Point(12, 49);
            this.Text2.MaxLength = 0;
            this.Text2.Multiline = true;
            this.Text2.Name = "Text2";
            this.Text2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Text2.ScrollBars = ScrollBars.Vertical;
            this.Text2.SelectTextOnEnter = true;
            this.Text2.Size = new System.Drawing.Size(293, 132);
            this.Text2.SuppressMessages = false;
            this.Text2.SuppressSelectOnFocus = false;
            this.Text2.TabIndex = 14;
            this.Text2.UnderlineColor = System.Drawing.Color.Red;
            //
            // lbl_phase
            //
            this.lbl_phase.BackColor = System.Drawing.SystemColors.Control;
            this.lbl_phase.Cursor = System.Windows.Forms.Cursors.Default;
            this.lbl_phase.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lbl_phase.Location = new System.Drawing.Point(13, 26);
            this.lbl_phase.Name = "lbl_phase";
            this.lbl_phase.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lbl_phase.Size = new System.Drawing.Size(289, 13);
            this.lbl_phase.TabIndex = 17;
            this.lbl_phase.Text = "Phase- ";
            //
            // lbl_job
            //
            this.lbl_job.BackColor = System.Drawing.SystemColors.Control;
            this.lbl_job.Cursor = System.Windows.Forms.Cursors.Default;
            this.lbl_job.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lbl_job.Location = new System.Drawing.Point(13, 8);
            this.lbl_job.Name = "lbl_job";
            this.lbl_job.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lbl_job.Size = new System.Drawing.Size(289, 13);
            this.lbl_job.TabIndex = 16;
            this.lbl_job.Text = "Job- ";
            //
            // Grid1
            //
            this.Grid1.AllowBigSelection = false;
            this.Grid1.AllowColumnAccessToHiddenRows = false;
            this.Grid1.AllowUserToResizeColumns = true;
            this.Grid1.AllowUserToResizeRows = false;
            this.Grid1.AlternateGridColors = true;
            this.Grid1.BackColor = SystemColors.Window;
            this.Grid1.BackColorBkg = System.Drawing.Color.Gray;
            this.Grid1.BackColorFixed = System.Drawing.SystemColors.Control;
            this.Grid1.BackColorSel = System.Drawing.Color.FromArgb(51, 153, 255);
            this.Grid1.BorderStyle = BorderStyle.FixedSingle;
            this.Grid1.Calendar = false;
            this.Grid1.CellAlignment = 1;
            this.Grid1.CellBackColor = System.Drawing.Color.White;
            this.Grid1.CellFontBold = false;
            this.Grid1.CellFontItalic = false;
            this.Grid1.CellFontName = "Segoe UI";
            this.Grid1.CellFontSize = 9.0F;
            this.Grid1.CellFontStrikeThrough = false;
            this.Grid1.CellFontUnderline = false;
            this.Grid1.CellFontWidth = 9;
            this.Grid1.CellForeColor = System.Drawing.Color.Black;
            this.Grid1.CellHeaderPicture = (System.Drawing.Image)null;
            this.Grid1.CellPicture = (System.Drawing.Image)null;
            this.Grid1.CellPictureAlignment = 0;
            this.Grid1.Clip = "";
            this.Grid1.Col = 1;
            this.Grid1.Cols = 37;
            this.Grid1.ColSel = 1;
            this.Grid1.ColumnHeaderBackColor = System.Drawing.Color.Empty;
            this.Grid1.ColumnHeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.Grid1.ColumnHeadersVisible = true;
            this.Grid1.ColumnHeaderText = "";
            this.Grid1.CtlBackColor = System.Drawing.SystemColors.Control;
            this.Grid1.CtlEnabled = true;
            this.Grid1.CtlForeColor = System.Drawing.SystemColors.WindowText;
            this.Grid1.CtlText = "";
            this.Grid1.CurrentCellEnabled = true;
            this.Grid1.CurrentCellHasChangeHistory = false;
            this.Grid1.CurrentCellOverridden = false;
            this.Grid1.CursorDirection = 0;
            this.Grid1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Grid1.FillRepeat = false;
            this.Grid1.FixedCols = 1;
            this.Grid1.FixedRows = 1;
            this.Grid1.FocusRect = false;
            this.Grid1.FontWidth = 9;
            this.Grid1.ForeColorFixed = System.Drawing.SystemColors.ControlText;
            this.Grid1.ForeColorSel = Color.White;
            this.Grid1.FormatString = "";
            this.Grid1.GridColor = Color.Silver;
            this.Grid1.GridColorFixed = Color.Black;
            this.Grid1.GridLinesVisible = true;
            this.Grid1.GridLineWidth = 1;
            this.Grid1.HorisontalGridLinesVisibleOnly = true;
            this.Grid1.IsGridWorkingControl = false;
            this.Grid1.IsShowingChangeHistory = false;
            this.Grid1.KeepLineGuidsWithRowContent = false;
            this.Grid1.KillHighlight = false;
            this.Grid1.LeftCol = 1;
            this.Grid1.Location = new System.Drawing.Point(0, 0);
            this.Grid1.Lookup = false;
            this.Grid1.MaxRows = 0;
            this.Grid1.MouseIcon = (System.Drawing.Image)null;
            this.Grid1.Name = "Grid1";
            this.Grid1.NoEditFlag = true;
            this.Grid1.Outlook = false;
            this.Grid1.Picklist = false;
            this.Grid1.PictureBackColor = System.Drawing.SystemColors.Control;
            this.Grid1.PictureType = 0;
            this.Grid1.Quicklist = false;
            this.Grid1.Redraw = false;
            this.Grid1.Row = 1;
            this.Grid1.RowHeadersVisible = true;
            this.Grid1.RowHeightMin = 0;
            this.Grid1.Rows = 21;
            this.Grid1.RowSel = 1;
            this.Grid1.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.Grid1.ScrollTrack = false;
            this.Grid1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.Grid1.Shortcut = false;
            this.Grid1.Size = new System.Drawing.Size(243, 316);
            this.Grid1.SortColumn = 0;
            this.Grid1.SortOrder = System.Windows.Forms.SortOrder.None;
            this.Grid1.SuppressEnterCell = false;
            this.Grid1.SuppressLeaveCell = false;
            this.Grid1.SupressDefault = false;
            this.Grid1.TabIndex = 0;
            this.Grid1.Tag = "schedl";
            this.Grid1.TextDefault = "";
            this.Grid1.TextDisplay = true;
            this.Grid1.TextOffset = 0;
            this.Grid1.TopRow = 1;
            this.Grid1.UserTag1 = "";
            this.Grid1.WordWrap = false;
            this.Grid1.DblClick += new ZalriRix.MasterBuilder.UIManagement.MBGrid.DblClickHandler(this.Grid1_DblClick);
            this.Grid1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Grid1_KeyPress);
            //
            // Label1
            //
            this.Label1.AutoSize = true;
            this.Label1.BackColor = System.Drawing.SystemColors.Control;
            this.Label1.Cursor = System.Windows.Forms.Cursors.Default;
            this.Label1.ForeColor = System.Drawing.SystemColors.WindowText;
            this.Label1.Location = new System.Drawing.Point(10, 37);
            this.Label1.Name = "Label1";
            this.Label1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Label1.Size = new System.Drawing.Size(230, 15);
            this.Label1.TabIndex = 22;
            this.Label1.Text = "View jobs with the following system status";
            //
            // lbl_grid
            //
            this.lbl_grid.BackColor = System.Drawing.SystemColors.Control;
            this.lbl_grid.Cursor = System.Windows.Forms.Cursors.Default;
            this.lbl_grid.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lbl_grid.Location = new System.Drawing.Point(352, 116);
            this.lbl_grid.Name = "lbl_grid";
            this.lbl_grid.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lbl_grid.Size = new System.Drawing.Size(335, 13);
            this.lbl_grid.TabIndex = 9;
            this.lbl_grid.Visible = false;
            //
            // StatusBar1
            //
            this.StatusBar1.BackColor = Color.FromKnownColor(KnownColor.MenuBar);
            this.StatusBar1.Items.AddRange(new ToolStripItem[] { this.StatuBar1 });
            this.StatusBar1.Location = new System.Drawing.Point(0, 384);
            this.StatusBar1.Name = "StatusBar1";
            this.StatusBar1.Size = new System.Drawing.Size(808, 22);
            this.StatusBar1.SizingGrip = false;
            this.StatusBar1.TabIndex = 54;
            //
            // StatuBar1
            //
            this.StatuBar1.Name = "StatuBar1";
            this.StatuBar1.Size = new System.Drawing.Size(118, 17);
            this.StatuBar1.Text = "toolStripStatusLabel1";
            // 
            // splitContainer1
            // 
            this.splitContainer1.Anchor = ((AnchorStyles)((((AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                                                          | System.Windows.Forms.AnchorStyles.Left) 
                                                         | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer1.Location = new System.Drawing.Point(0, 60);
            this.splitContainer1.Name = "splitContainer1";

            this.splitContainer1.Panel1.Controls.Add(this.Grid1);
            this.splitContainer1.Panel2.Controls.Add(this.Picture1);
            this.splitContainer1.Size = new System.Drawing.Size(808, 316);
            this.splitContainer1.SplitterDistance = 243;
            this.splitContainer1.SplitterWidth = 3;
            this.splitContainer1.TabIndex = 55;
            this.splitContainer1.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.splitContainer1_SplitterMoved);
            // 
            // vbxPanel1
            // 
            this.vbxPanel1.BackColor = System.Drawing.SystemColors.Control;
            this.vbxPanel1.Controls.Add(this.vbxCheckBox1);
            this.vbxPanel1.Controls.Add(this.vbxCheckBox2);
            this.vbxPanel1.Controls.Add(this.vbxCheckBox3);
            this.vbxPanel1.CurrentX = 0;
            this.vbxPanel1.CurrentY = 0;
            this.vbxPanel1.Cursor = System.Windows.Forms.Cursors.Default;
            this.vbxPanel1.DataField = "";
            this.vbxPanel1.DrawMode = 0;
            this.vbxPanel1.DrawStyle = 0;
            this.vbxPanel1.DrawWidth = 1;
            this.vbxPanel1.FillColor = System.Drawing.SystemColors.ControlText;
            this.vbxPanel1.FillStyle = 0;
            this.vbxPanel1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.vbxPanel1.Location = new System.Drawing.Point(246, 34);
            this.vbxPanel1.MouseIcon = null;
            this.vbxPanel1.Name = "vbxPanel1";
            this.vbxPanel1.PaintBackground = true;
            this.vbxPanel1.Redraw = true;
            this.vbxPanel1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.vbxPanel1.Size = new System.Drawing.Size(270, 23);
            this.vbxPanel1.TabIndex = 18;
            this.vbxPanel1.Text = "Frame2";

            _vbxPanel1_TextWidthStringFormat.Alignment = System.Drawing.StringAlignment.Near;
            _vbxPanel1_TextWidthStringFormat.FormatFlags = System.Drawing.StringFormatFlags.FitBlackBox | System.Drawing.StringFormatFlags.LineLimit | System.Drawing.StringFormatFlags.NoClip;
            _vbxPanel1_TextWidthStringFormat.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            _vbxPanel1_TextWidthStringFormat.LineAlignment = System.Drawing.StringAlignment.Near;
            _vbxPanel1_TextWidthStringFormat.Trimming = System.Drawing.StringTrimming.None;
            this.vbxPanel1.TextWidthStringFormat = _vbxPanel1_TextWidthStringFormat;
            // 
            // vbxCheckBox1
            // 
            this.vbxCheckBox1.AutoSize = true;
            this.vbxCheckBox1.BackColor = System.Drawing.SystemColors.Control;
            this.vbxCheckBox1.Checked = true;
            this.vbxCheckBox1.CheckState = System.Windows.Forms.CheckState.Checked;
            this.vbxCheckBox1.Cursor = System.Windows.Forms.Cursors.Default;
            this.vbxCheckBox1.DataChanged = false;
            this.vbxCheckBox1.DataField = "";
            this.vbxCheckBox1.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vbxCheckBox1.HasChangeHistory = false;
            this.vbxCheckBox1.HasSecurity = false;
            this.vbxCheckBox1.Location = new System.Drawing.Point(172, 1);
            this.vbxCheckBox1.Name = "vbxCheckBox1";
            this.vbxCheckBox1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.vbxCheckBox1.Size = new System.Drawing.Size(83, 19);
            this.vbxCheckBox1.TabIndex = 21;
            this.vbxCheckBox1.Tag = "";
            this.vbxCheckBox1.Text = "4 - Current";
            this.vbxCheckBox1.UseVisualStyleBackColor = false;
            this.vbxCheckBox1.CheckStateChanged += new System.EventHandler(this.Check3_CheckStateChanged);
            // 
            // vbxCheckBox2
            // 
            this.vbxCheckBox2.AutoSize = true;
            this.vbxCheckBox2.BackColor = System.Drawing.SystemColors.Control;
            this.vbxCheckBox2.Checked = true;
            this.vbxCheckBox2.CheckState = System.Windows.Forms.CheckState.Checked;
            this.vbxCheckBox2.Cursor = System.Windows.Forms.Cursors.Default;
            this.vbxCheckBox2.DataChanged = false;
            this.vbxCheckBox2.DataField = "";
            this.vbxCheckBox2.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vbxCheckBox2.HasChangeHistory = false;
            this.vbxCheckBox2.HasSecurity = false;
            this.vbxCheckBox2.Location = new System.Drawing.Point(73, 1);
            this.vbxCheckBox2.Name = "vbxCheckBox2";
            this.vbxCheckBox2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.vbxCheckBox2.Size = new System.Drawing.Size(89, 19);
            this.vbxCheckBox2.TabIndex = 20;
            this.vbxCheckBox2.Tag = "";
            this.vbxCheckBox2.Text = "3 - Contract";
            this.vbxCheckBox2.UseVisualStyleBackColor = false;
            this.vbxCheckBox2.CheckStateChanged += new System.EventHandler(this.Check2_CheckStateChanged);
            // 
            // vbxCheckBox3
            // 
            this.vbxCheckBox3.AutoSize = true;
            this.vbxCheckBox3.BackColor = System.Drawing.SystemColors.Control;
            this.vbxCheckBox3.Checked = true;
            this.vbxCheckBox3.CheckState = System.Windows.Forms.CheckState.Checked;
            this.vbxCheckBox3.Cursor = System.Windows.Forms.Cursors.Default;
            this.vbxCheckBox3.DataChanged = false;
            this.vbxCheckBox3.DataField = "";
            this.vbxCheckBox3.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vbxCheckBox3.HasChangeHistory = false;
            this.vbxCheckBox3.HasSecurity = false;
            this.vbxCheckBox3.Location = new System.Drawing.Point(3, 1);
            this.vbxCheckBox3.Name = "vbxCheckBox3";
            this.vbxCheckBox3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.vbxCheckBox3.Size = new System.Drawing.Size(60, 19);
            this.vbxCheckBox3.TabIndex = 19;
            this.vbxCheckBox3.Tag = "";
            this.vbxCheckBox3.Text = "1 - Bid";
            this.vbxCheckBox3.UseVisualStyleBackColor = false;
            this.vbxCheckBox3.CheckStateChanged += new System.EventHandler(this.Check1_CheckStateChanged);
            //
            // SchedulingRecap
            //
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(808, 406);
            this.Controls.Add(this.StatusBar1);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.vbxPanel1);
            this.Controls.Add(this.Frame1);
            this.Controls.Add(this._Text1_1);
            this.Controls.Add(this.Frame2);
            this.Controls.Add(this.lbl_grid);
            this.Controls.Add(this.MainMenu1);
            this.Controls.Add(this.Label1);
            this.Cursor = Cursors.Arrow;
            this.Font = new System.Drawing.Font("Segoe UI", 9.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.HelpContextID = 7027;
            this.Icon = ZalriRix.MasterBuilder.Properties.Resources.ProductIcon;
            this.Location = new System.Drawing.Point(4, 71);
            this.MinimumSize = new System.Drawing.Size(800, 226);
            this.Name = "SchedulingRecap";
            this.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Tag = "frm10_1";
            this.Text = "Scheduling Recap";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.SchedulingRecap_Closing);
            this.Closed += new System.EventHandler(this.SchedulingRecap_Closed);
            this.Load += new System.EventHandler(this.SchedulingRecap_Load);
            this.Shown += new System.EventHandler(this.SchedulingRecap_Shown);
			this.Resize += new System.EventHandler(this.SchedulingRecap_Resize);
            this.MainMenu1.ResumeLayout(false);
            this.MainMenu1.PerformLayout();
            this.Frame1.ResumeLayout(false);
            this.Frame1.PerformLayout();
            this.Frame2.ResumeLayout(false);
            this.Frame2.PerformLayout();
            this.Picture1.ResumeLayout(false);
            this.Picture2.ResumeLayout(false);
            this.Picture2.PerformLayout();
            this.StatusBar1.ResumeLayout(false);
            this.StatusBar1.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.vbxPanel1.ResumeLayout(false);
            this.vbxPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		void InitializeOption1()
		{
			this.Option1[3] = _Option1_3;
			this.Option1[2] = _Option1_2;
			this.Option1[1] = _Option1_1;
			this.Option1[0] = _Option1_0;
		}
		void InitializeText1()
		{
			this.Text1[1] = _Text1_1;
		}
		void InitializeBtn_Opn_Sch()
		{
			this.Btn_Opn_Sch[0] = _Btn_Opn_Sch_0;
		}
	}
}
