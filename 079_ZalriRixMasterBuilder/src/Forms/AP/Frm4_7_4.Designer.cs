using System;
namespace ZalriRix.MasterBuilder.Forms.AP
{
	partial class Frm4_7_4
	{

		#region "Upgrade Support "
		private static Frm4_7_4 m_vb6FormDefInstance;
		private static bool m_InitializingDefInstance;
		public static Frm4_7_4 DefInstance
		{
			get
			{
				if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
				{
                    m_InitializingDefInstance = true;
                    m_vb6FormDefInstance = new Frm4_7_4();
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
		#region Upgrade Support 
		private String ThsFle = String.Empty;
		private String LstRcd = String.Empty;
		private String QryFil = String.Empty;
		private String CpyTxt = String.Empty;
		private String EntDta = String.Empty;
		private ZalriRix.MasterBuilder.UIManagement.DropManager _dropMan = new ZalriRix.MasterBuilder.UIManagement.DropManager();
		private System.String formBasicCaption = String.Empty;
		private System.Collections.Generic.List<ZalriRix.MasterBuilder.UIManagement.FieldChange> headerHistories = new System.Collections.Generic.List<ZalriRix.MasterBuilder.UIManagement.FieldChange>();
	public ZalriRix.MasterBuilder.CodePort.Controls.VbxPictureBox[] Btn_Find = new ZalriRix.MasterBuilder.CodePort.Controls.VbxPictureBox[1];
	public System.Windows.Forms.Button[] Btn_Gtx = new System.Windows.Forms.Button[2];
	public System.Windows.Forms.Button[] Btn_Sht = new System.Windows.Forms.Button[1];
	public System.Windows.Forms.Button[] Btn_Wnd = new System.Windows.Forms.Button[1];
	public ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox[] Check1 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox[4];
	public System.Windows.Forms.Label[] Label1 = new System.Windows.Forms.Label[11];
	public System.Windows.Forms.ToolStripItem[] Mnu_Pop = new System.Windows.Forms.ToolStripItem[1];
	public ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox[] PayInvCmb = new ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox[2];
	public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox[] Text1 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox[41];
		#endregion 
		public Frm4_7_4() {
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
							//For the start-up form, the first instance created is the default instance
							if (System.Reflection.Assembly.GetExecutingAssembly().EntryPoint.DeclaringType == this.GetType()) {
								m_vb6FormDefInstance = this;
							}

						}
						catch(System.Exception ex){
                            Sage.Diagnostics.Log.Exception(ex, "", "");
						}
					}

				}
            this.InitializeComponent();
			InitializeBtn_Find();
			InitializeBtn_Sht();
			InitializeBtn_Wnd();
			InitializeText1();
		}
		        
		
		//Form overrides dispose to clean up the component list.
		[System.Diagnostics.DebuggerNonUserCode()]
		protected override void Dispose(bool Disposing)
		{
			if (Disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(Disposing);
		}
		
		private System.ComponentModel.IContainer components;

		//NOTE: The following procedure is required by the Windows Form Designer
		//It can be modified using the Windows Form Designer.  
		//Do not modify it using the code editor.
		[System.Diagnostics.DebuggerStepThrough()]
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Frm4_7_4));
			System.Drawing.StringFormat _Btn_Find_0_TextWidthString = new System.Drawing.StringFormat();
			System.Drawing.StringFormat Frame_Total_TextWidthString = new System.Drawing.StringFormat();
            this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.btnCardIssuerShortcut = new System.Windows.Forms.Button();
			this.btnCreditCardShortcut = new System.Windows.Forms.Button();
			this._Btn_Find_0 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxPictureBox();
			this._Btn_Sht_0 = new System.Windows.Forms.Button();
			this._Btn_Wnd_0 = new System.Windows.Forms.Button();
			this._Text1_37 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_34 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_36 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_35 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this.mbToolBar1 = new ZalriRix.MasterBuilder.CodePort.Controls.MBToolBar();
			this._Text1_11 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_9 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_8 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_0 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_6 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this.StatusBar1 = new System.Windows.Forms.StatusStrip();
			this.StatuBar1 = new System.Windows.Forms.ToolStripStatusLabel();
			this._Text1_33 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this.MainMenu1 = new System.Windows.Forms.MenuStrip();
			this.Mnu_File = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_New = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Save = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Recall = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_FileSep = new System.Windows.Forms.ToolStripSeparator();
			this.Mnu_Find = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Count = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_FileSep2 = new System.Windows.Forms.ToolStripSeparator();
			this.Mnu_Print = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.Mnu_Exit = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Edit = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Delete = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Copy = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Paste = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_EditSep2 = new System.Windows.Forms.ToolStripSeparator();
			this.Mnu_Notes = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Attachments = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_EditSep = new System.Windows.Forms.ToolStripSeparator();
			this.Mnu_Period = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Undo = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_View = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_ViewRecordHistory = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_ViewFieldHistory = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.Mnu_ViewSecurity = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Post = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_PostThisCharge = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_PostAll = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Help = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Context = new System.Windows.Forms.ToolStripMenuItem();
			this._Text1_7 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_1 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_10 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_2 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_18 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_17 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this.cmbCreditCard = new ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox();
			this.cmbCardIssuer = new ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox();
			this._Text1_40 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this.Frame_Total = new ZalriRix.MasterBuilder.CodePort.Controls.VbxPanel();
			this._Text1_30 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_28 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this.ImportantNotes = new ZalriRix.MasterBuilder.CodePort.Controls.AlertNotes();
			((System.ComponentModel.ISupportInitialize)(this._Btn_Find_0)).BeginInit();
			this.StatusBar1.SuspendLayout();
			this.MainMenu1.SuspendLayout();
			this.Frame_Total.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnCardIssuerShortcut
			// 
			this.btnCardIssuerShortcut.BackColor = System.Drawing.SystemColors.Control;
			this.btnCardIssuerShortcut.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnCardIssuerShortcut.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
			this.btnCardIssuerShortcut.FlatAppearance.BorderSize = 0;
			this.btnCardIssuerShortcut.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
			this.btnCardIssuerShortcut.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
			this.btnCardIssuerShortcut.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnCardIssuerShortcut.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnCardIssuerShortcut.Image = ((System.Drawing.Image)(resources.GetObject("btnCardIssuerShortcut.Image")));
			this.btnCardIssuerShortcut.Location = new System.Drawing.Point(346, 60);
			this.btnCardIssuerShortcut.Name = "btnCardIssuerShortcut";
			this.btnCardIssuerShortcut.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnCardIssuerShortcut.Size = new System.Drawing.Size(20, 23);
			this.btnCardIssuerShortcut.TabIndex = 98;
			this.btnCardIssuerShortcut.TabStop = false;
			this.ToolTip1.SetToolTip(this.btnCardIssuerShortcut, "View/Add records");
			this.btnCardIssuerShortcut.UseVisualStyleBackColor = false;
			this.btnCardIssuerShortcut.Click += new System.EventHandler(this.btnCardIssuerShortcut_Click);
			// 
			// btnCreditCardShortcut
			// 
			this.btnCreditCardShortcut.BackColor = System.Drawing.SystemColors.Control;
			this.btnCreditCardShortcut.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnCreditCardShortcut.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
			this.btnCreditCardShortcut.FlatAppearance.BorderSize = 0;
			this.btnCreditCardShortcut.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
			this.btnCreditCardShortcut.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
			this.btnCreditCardShortcut.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnCreditCardShortcut.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnCreditCardShortcut.Image = ((System.Drawing.Image)(resources.GetObject("btnCreditCardShortcut.Image")));
			this.btnCreditCardShortcut.Location = new System.Drawing.Point(346, 87);
			this.btnCreditCardShortcut.Name = "btnCreditCardShortcut";
			this.btnCreditCardShortcut.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnCreditCardShortcut.Size = new System.Drawing.Size(20, 23);
			this.btnCreditCardShortcut.TabIndex = 93;
			this.btnCreditCardShortcut.TabStop = false;
			this.ToolTip1.SetToolTip(this.btnCreditCardShortcut, "View/Add records");
			this.btnCreditCardShortcut.UseVisualStyleBackColor = false;
			this.btnCreditCardShortcut.Click += new System.EventHandler(this.btnCreditCardShortcut_Click);
			// 
			// _Btn_Find_0
			// 
			this._Btn_Find_0.BackColor = System.Drawing.Color.FromArgb(((int)(255)), ((int)(255)), ((int)(128)));
			this._Btn_Find_0.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this._Btn_Find_0.CurrentX = 0;
			this._Btn_Find_0.CurrentY = 0;
			this._Btn_Find_0.Cursor = System.Windows.Forms.Cursors.Default;
			this._Btn_Find_0.DataField = "";
			this._Btn_Find_0.DragIcon = null;
			this._Btn_Find_0.DrawMode = 0;
			this._Btn_Find_0.DrawStyle = 0;
			this._Btn_Find_0.DrawWidth = 1;
			this._Btn_Find_0.FillColor = System.Drawing.Color.Empty;
			this._Btn_Find_0.FillStyle = 0;
			this._Btn_Find_0.Location = new System.Drawing.Point(57, 81);
			this._Btn_Find_0.MouseIcon = null;
			this._Btn_Find_0.Name = "_Btn_Find_0";
			this._Btn_Find_0.Redraw = true;
			this._Btn_Find_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Btn_Find_0.Size = new System.Drawing.Size(4, 20);
			this._Btn_Find_0.TabIndex = 55;
			this._Btn_Find_0.TabStop = false;
			_Btn_Find_0_TextWidthString.Alignment = System.Drawing.StringAlignment.Near;
			_Btn_Find_0_TextWidthString.FormatFlags = System.Drawing.StringFormatFlags.FitBlackBox | System.Drawing.StringFormatFlags.LineLimit | System.Drawing.StringFormatFlags.NoClip;
			_Btn_Find_0_TextWidthString.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
			_Btn_Find_0_TextWidthString.LineAlignment = System.Drawing.StringAlignment.Near;
			_Btn_Find_0_TextWidthString.Trimming = System.Drawing.StringTrimming.None;
			this._Btn_Find_0.TextWidthStringFormat = _Btn_Find_0_TextWidthString;
			this.ToolTip1.SetToolTip(this._Btn_Find_0, "Searchable field (use PgUp and PgDn)");
			this._Btn_Find_0.Visible = false;
			// 
			// _Btn_Sht_0
			// 
			this._Btn_Sht_0.BackColor = System.Drawing.SystemColors.Control;
			this._Btn_Sht_0.Cursor = System.Windows.Forms.Cursors.Default;
			this._Btn_Sht_0.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
			this._Btn_Sht_0.FlatAppearance.BorderSize = 0;
			this._Btn_Sht_0.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
			this._Btn_Sht_0.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
			this._Btn_Sht_0.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._Btn_Sht_0.ForeColor = System.Drawing.SystemColors.ControlText;
			this._Btn_Sht_0.Image = ((System.Drawing.Image)(resources.GetObject("_Btn_Sht_0.Image")));
			this._Btn_Sht_0.Location = new System.Drawing.Point(31, 81);
			this._Btn_Sht_0.Name = "_Btn_Sht_0";
			this._Btn_Sht_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Btn_Sht_0.Size = new System.Drawing.Size(20, 23);
			this._Btn_Sht_0.TabIndex = 33;
			this._Btn_Sht_0.TabStop = false;
			this.ToolTip1.SetToolTip(this._Btn_Sht_0, "View/Add records");
			this._Btn_Sht_0.UseVisualStyleBackColor = false;
			this._Btn_Sht_0.Visible = false;
			this._Btn_Sht_0.Click += new System.EventHandler(this.Btn_Sht_Click);
			this._Btn_Sht_0.MouseEnter += new System.EventHandler(this.Btn_Sht_MouseEnter);
			this._Btn_Sht_0.MouseLeave += new System.EventHandler(this.Btn_Sht_MouseLeave);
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
			this._Btn_Wnd_0.Image = ((System.Drawing.Image)(global::ZalriRix.MasterBuilder.Properties.Resources.Lookup));
			this._Btn_Wnd_0.Location = new System.Drawing.Point(5, 81);
			this._Btn_Wnd_0.Name = "_Btn_Wnd_0";
			this._Btn_Wnd_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Btn_Wnd_0.Size = new System.Drawing.Size(20, 23);
			this._Btn_Wnd_0.TabIndex = 32;
			this._Btn_Wnd_0.TabStop = false;
			this.ToolTip1.SetToolTip(this._Btn_Wnd_0, "Display lookup window");
			this._Btn_Wnd_0.UseVisualStyleBackColor = false;
			this._Btn_Wnd_0.Visible = false;
			this._Btn_Wnd_0.Click += new System.EventHandler(this.Btn_Wnd_Click);
			this._Btn_Wnd_0.MouseEnter += new System.EventHandler(this.Btn_Wnd_MouseEnter);
			this._Btn_Wnd_0.MouseLeave += new System.EventHandler(this.Btn_Wnd_MouseLeave);
			// 
			// _Text1_37
			// 
			this._Text1_37.AcceptsReturn = true;
			this._Text1_37.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_37.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_37.DataChanged = true;
			this._Text1_37.DataField = "rcccrd.hstamt";
			this._Text1_37.Enabled = false;
			this._Text1_37.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_37.HasChangeHistory = false;
			this._Text1_37.HasSecurity = false;
			this._Text1_37.HideCaret = false;
			this._Text1_37.IsGridTextBox = false;
			this._Text1_37.KillF7Default = false;
			this._Text1_37.Location = new System.Drawing.Point(484, 306);
			this._Text1_37.MaxLength = 0;
			this._Text1_37.Name = "_Text1_37";
			this._Text1_37.ReadOnly = true;
			this._Text1_37.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_37.SelectTextOnEnter = true;
			this._Text1_37.Size = new System.Drawing.Size(200, 23);
			this._Text1_37.SuppressMessages = false;
			this._Text1_37.SuppressSelectOnFocus = false;
			this._Text1_37.TabIndex = 16;
			this._Text1_37.Tag = "";
			this._Text1_37.Text = "HST";
			this._Text1_37.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_37.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_37.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_37.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_37.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_37.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_34
			// 
			this._Text1_34.AcceptsReturn = true;
			this._Text1_34.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_34.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_34.DataChanged = true;
			this._Text1_34.DataField = "rcccrd.taxcde";
			this._Text1_34.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_34.HasChangeHistory = false;
			this._Text1_34.HasSecurity = false;
			this._Text1_34.HideCaret = false;
			this._Text1_34.IsGridTextBox = false;
			this._Text1_34.KillF7Default = false;
			this._Text1_34.Location = new System.Drawing.Point(124, 252);
			this._Text1_34.MaxLength = 0;
			this._Text1_34.Name = "_Text1_34";
			this._Text1_34.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_34.SelectTextOnEnter = true;
			this._Text1_34.Size = new System.Drawing.Size(200, 23);
			this._Text1_34.SuppressMessages = false;
			this._Text1_34.SuppressSelectOnFocus = false;
			this._Text1_34.TabIndex = 7;
			this._Text1_34.Tag = " ";
			this._Text1_34.Text = "Tax Code";
			this._Text1_34.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_34.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_34.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_34.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_34.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_36
			// 
			this._Text1_36.AcceptsReturn = true;
			this._Text1_36.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_36.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_36.DataChanged = true;
			this._Text1_36.DataField = "rcccrd.pstamt";
			this._Text1_36.Enabled = false;
			this._Text1_36.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_36.HasChangeHistory = false;
			this._Text1_36.HasSecurity = false;
			this._Text1_36.HideCaret = false;
			this._Text1_36.IsGridTextBox = false;
			this._Text1_36.KillF7Default = false;
			this._Text1_36.Location = new System.Drawing.Point(484, 279);
			this._Text1_36.MaxLength = 0;
			this._Text1_36.Name = "_Text1_36";
			this._Text1_36.ReadOnly = true;
			this._Text1_36.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_36.SelectTextOnEnter = true;
			this._Text1_36.Size = new System.Drawing.Size(200, 23);
			this._Text1_36.SuppressMessages = false;
			this._Text1_36.SuppressSelectOnFocus = false;
			this._Text1_36.TabIndex = 15;
			this._Text1_36.Tag = "";
			this._Text1_36.Text = "PST";
			this._Text1_36.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_36.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_36.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_36.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_36.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_36.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_35
			// 
			this._Text1_35.AcceptsReturn = true;
			this._Text1_35.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_35.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_35.DataChanged = true;
			this._Text1_35.DataField = "rcccrd.gstamt";
			this._Text1_35.Enabled = false;
			this._Text1_35.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_35.HasChangeHistory = false;
			this._Text1_35.HasSecurity = false;
			this._Text1_35.HideCaret = false;
			this._Text1_35.IsGridTextBox = false;
			this._Text1_35.KillF7Default = false;
			this._Text1_35.Location = new System.Drawing.Point(484, 252);
			this._Text1_35.MaxLength = 0;
			this._Text1_35.Name = "_Text1_35";
			this._Text1_35.ReadOnly = true;
			this._Text1_35.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_35.SelectTextOnEnter = true;
			this._Text1_35.Size = new System.Drawing.Size(200, 23);
			this._Text1_35.SuppressMessages = false;
			this._Text1_35.SuppressSelectOnFocus = false;
			this._Text1_35.TabIndex = 14;
			this._Text1_35.Tag = "";
			this._Text1_35.Text = "GST";
			this._Text1_35.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_35.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_35.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_35.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_35.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_35.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// mbToolBar1
			// 
			this.mbToolBar1.BackColor = System.Drawing.SystemColors.MenuBar;
			this.mbToolBar1.Dock = System.Windows.Forms.DockStyle.Top;
			this.mbToolBar1.Font = new System.Drawing.Font("Segoe UI", 9F);
			this.mbToolBar1.Location = new System.Drawing.Point(0, 24);
			this.mbToolBar1.Name = "mbToolBar1";
			this.mbToolBar1.Size = new System.Drawing.Size(731, 27);
			this.mbToolBar1.TabIndex = 99;
			this.mbToolBar1.TabStop = false;
			// 
			// _Text1_11
			// 
			this._Text1_11.AcceptsReturn = true;
			this._Text1_11.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_11.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_11.DataChanged = true;
			this._Text1_11.DataField = "rcccrd.lstpst";
			this._Text1_11.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_11.HasChangeHistory = false;
			this._Text1_11.HasSecurity = false;
			this._Text1_11.HideCaret = false;
			this._Text1_11.IsGridTextBox = false;
			this._Text1_11.KillF7Default = false;
			this._Text1_11.Location = new System.Drawing.Point(484, 124);
			this._Text1_11.MaxLength = 0;
			this._Text1_11.Name = "_Text1_11";
			this._Text1_11.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_11.SelectTextOnEnter = true;
			this._Text1_11.Size = new System.Drawing.Size(200, 23);
			this._Text1_11.SuppressMessages = false;
			this._Text1_11.SuppressSelectOnFocus = false;
			this._Text1_11.TabIndex = 11;
			this._Text1_11.Tag = " ";
			this._Text1_11.Text = "Last Posted";
			this._Text1_11.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_11.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_11.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_11.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_11.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_9
			// 
			this._Text1_9.AcceptsReturn = true;
			this._Text1_9.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_9.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_9.DataChanged = true;
			this._Text1_9.DataField = "rcccrd.amount";
			this._Text1_9.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_9.HasChangeHistory = false;
			this._Text1_9.HasSecurity = false;
			this._Text1_9.HideCaret = false;
			this._Text1_9.IsGridTextBox = false;
			this._Text1_9.KillF7Default = false;
			this._Text1_9.Location = new System.Drawing.Point(145, 252);
			this._Text1_9.MaxLength = 0;
			this._Text1_9.Name = "_Text1_9";
			this._Text1_9.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_9.SelectTextOnEnter = true;
			this._Text1_9.Size = new System.Drawing.Size(200, 23);
			this._Text1_9.SuppressMessages = false;
			this._Text1_9.SuppressSelectOnFocus = false;
			this._Text1_9.TabIndex = 8;
			this._Text1_9.Tag = " ";
			this._Text1_9.Text = "Amount";
			this._Text1_9.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_9.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_9.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_9.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_9.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_9.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_8
			// 
			this._Text1_8.AcceptsReturn = true;
			this._Text1_8.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_8.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_8.DataChanged = true;
			this._Text1_8.DataField = "rcccrd.subact";
			this._Text1_8.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_8.HasChangeHistory = false;
			this._Text1_8.HasSecurity = false;
			this._Text1_8.HideCaret = false;
			this._Text1_8.IsGridTextBox = false;
			this._Text1_8.KillF7Default = false;
			this._Text1_8.Location = new System.Drawing.Point(145, 215);
			this._Text1_8.MaxLength = 0;
			this._Text1_8.Name = "_Text1_8";
			this._Text1_8.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_8.SelectTextOnEnter = true;
			this._Text1_8.Size = new System.Drawing.Size(200, 23);
			this._Text1_8.SuppressMessages = false;
			this._Text1_8.SuppressSelectOnFocus = false;
			this._Text1_8.TabIndex = 6;
			this._Text1_8.Tag = " ";
			this._Text1_8.Text = "Sub Account#";
			this._Text1_8.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_8.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_8.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_8.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_8.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_0
			// 
			this._Text1_0.AcceptsReturn = true;
			this._Text1_0.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_0.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_0.DataChanged = true;
			this._Text1_0.DataField = "rcccrd.recnum";
			this._Text1_0.Enabled = false;
			this._Text1_0.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_0.HasChangeHistory = false;
			this._Text1_0.HasSecurity = false;
			this._Text1_0.HideCaret = false;
			this._Text1_0.IsGridTextBox = false;
			this._Text1_0.KillF7Default = false;
			this._Text1_0.Location = new System.Drawing.Point(0, 110);
			this._Text1_0.MaxLength = 0;
			this._Text1_0.Name = "_Text1_0";
			this._Text1_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_0.SelectTextOnEnter = true;
			this._Text1_0.Size = new System.Drawing.Size(70, 23);
			this._Text1_0.SuppressMessages = false;
			this._Text1_0.SuppressSelectOnFocus = false;
			this._Text1_0.TabIndex = 0;
			this._Text1_0.Tag = "ND";
			this._Text1_0.Text = "Record#";
			this._Text1_0.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_0.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_0.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_0.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_0.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_6
			// 
			this._Text1_6.AcceptsReturn = true;
			this._Text1_6.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_6.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_6.DataChanged = true;
			this._Text1_6.DataField = "rcccrd.actnum";
			this._Text1_6.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_6.HasChangeHistory = false;
			this._Text1_6.HasSecurity = false;
			this._Text1_6.HideCaret = false;
			this._Text1_6.IsGridTextBox = false;
			this._Text1_6.KillF7Default = false;
			this._Text1_6.Location = new System.Drawing.Point(145, 188);
			this._Text1_6.MaxLength = 0;
			this._Text1_6.Name = "_Text1_6";
			this._Text1_6.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_6.SelectTextOnEnter = true;
			this._Text1_6.Size = new System.Drawing.Size(200, 23);
			this._Text1_6.SuppressMessages = false;
			this._Text1_6.SuppressSelectOnFocus = false;
			this._Text1_6.TabIndex = 5;
			this._Text1_6.Tag = " ";
			this._Text1_6.Text = "Account#";
			this._Text1_6.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_6.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_6.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_6.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_6.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// StatusBar1
			// 
			this.StatusBar1.BackColor = System.Drawing.SystemColors.MenuBar;
			this.StatusBar1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.StatuBar1});
			this.StatusBar1.Location = new System.Drawing.Point(0, 418);
			this.StatusBar1.Name = "StatusBar1";
			this.StatusBar1.Size = new System.Drawing.Size(731, 22);
			this.StatusBar1.SizingGrip = false;
			this.StatusBar1.TabIndex = 65;
			// 
			// StatuBar1
			// 
			this.StatuBar1.Name = "StatuBar1";
			this.StatuBar1.Size = new System.Drawing.Size(716, 17);
			this.StatuBar1.Spring = true;
			this.StatuBar1.Text = "toolStripStatusLabel1";
			this.StatuBar1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _Text1_33
			// 
			this._Text1_33.AcceptsReturn = true;
			this._Text1_33.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_33.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_33.DataChanged = true;
			this._Text1_33.DataField = "rcccrd.ntetxt";
			this._Text1_33.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_33.HasChangeHistory = false;
			this._Text1_33.HasSecurity = false;
			this._Text1_33.HideCaret = false;
			this._Text1_33.IsGridTextBox = false;
			this._Text1_33.KillF7Default = false;
			this._Text1_33.Location = new System.Drawing.Point(12, 147);
			this._Text1_33.MaxLength = 0;
			this._Text1_33.Multiline = true;
			this._Text1_33.Name = "_Text1_33";
			this._Text1_33.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_33.SelectTextOnEnter = true;
			this._Text1_33.Size = new System.Drawing.Size(35, 15);
			this._Text1_33.SuppressMessages = false;
			this._Text1_33.SuppressSelectOnFocus = false;
			this._Text1_33.TabIndex = 50;
			this._Text1_33.TabStop = false;
			this._Text1_33.Tag = "ND";
			this._Text1_33.Text = "Notes (Not visible)";
			this._Text1_33.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_33.Visible = false;
			this._Text1_33.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_33.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_33.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			// 
			// MainMenu1
			// 
			this.MainMenu1.BackColor = System.Drawing.SystemColors.MenuBar;
			this.MainMenu1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_File,
            this.Mnu_Edit,
            this.Mnu_View,
            this.Mnu_Post,
            this.Mnu_Help});
			this.MainMenu1.Location = new System.Drawing.Point(0, 0);
			this.MainMenu1.Name = "MainMenu1";
			this.MainMenu1.Size = new System.Drawing.Size(731, 24);
			this.MainMenu1.TabIndex = 58;
			// 
			// Mnu_File
			// 
			this.Mnu_File.BackColor = System.Drawing.SystemColors.Control;
			this.Mnu_File.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_New,
            this.Mnu_Save,
            this.Mnu_Recall,
            this.Mnu_FileSep,
            this.Mnu_Find,
            this.Mnu_Count,
            this.Mnu_FileSep2,
            this.Mnu_Print,
            this.toolStripSeparator1,
            this.Mnu_Exit});
			this.Mnu_File.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Mnu_File.Name = "Mnu_File";
			this.Mnu_File.Size = new System.Drawing.Size(37, 20);
			this.Mnu_File.Text = "&File";
			// 
			// Mnu_New
			// 
			this.Mnu_New.Name = "Mnu_New";
			this.Mnu_New.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N)));
			this.Mnu_New.Size = new System.Drawing.Size(146, 22);
			this.Mnu_New.Text = "&New";
			this.Mnu_New.Click += new System.EventHandler(this.Mnu_New_Click);
			// 
			// Mnu_Save
			// 
			this.Mnu_Save.Name = "Mnu_Save";
			this.Mnu_Save.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
			this.Mnu_Save.Size = new System.Drawing.Size(146, 22);
			this.Mnu_Save.Text = "&Save";
			this.Mnu_Save.Click += new System.EventHandler(this.Mnu_Save_Click);
			// 
			// Mnu_Recall
			// 
			this.Mnu_Recall.Name = "Mnu_Recall";
			this.Mnu_Recall.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.R)));
			this.Mnu_Recall.Size = new System.Drawing.Size(146, 22);
			this.Mnu_Recall.Text = "&Recall";
			this.Mnu_Recall.Click += new System.EventHandler(this.Mnu_Recall_Click);
			// 
			// Mnu_FileSep
			// 
			this.Mnu_FileSep.Name = "Mnu_FileSep";
			this.Mnu_FileSep.Size = new System.Drawing.Size(143, 6);
			// 
			// Mnu_Find
			// 
			this.Mnu_Find.Name = "Mnu_Find";
			this.Mnu_Find.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F)));
			this.Mnu_Find.Size = new System.Drawing.Size(146, 22);
			this.Mnu_Find.Text = "&Find";
			this.Mnu_Find.Click += new System.EventHandler(this.Mnu_Find_Click);
			// 
			// Mnu_Count
			// 
			this.Mnu_Count.Name = "Mnu_Count";
			this.Mnu_Count.Size = new System.Drawing.Size(146, 22);
			this.Mnu_Count.Text = "&Count";
			this.Mnu_Count.Click += new System.EventHandler(this.Mnu_Count_Click);
			// 
			// Mnu_FileSep2
			// 
			this.Mnu_FileSep2.Name = "Mnu_FileSep2";
			this.Mnu_FileSep2.Size = new System.Drawing.Size(143, 6);
			// 
			// Mnu_Print
			// 
			this.Mnu_Print.Name = "Mnu_Print";
			this.Mnu_Print.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.P)));
			this.Mnu_Print.Size = new System.Drawing.Size(146, 22);
			this.Mnu_Print.Text = "&Print";
			this.Mnu_Print.Click += new System.EventHandler(this.Mnu_Print_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(143, 6);
			// 
			// Mnu_Exit
			// 
			this.Mnu_Exit.Name = "Mnu_Exit";
			this.Mnu_Exit.Size = new System.Drawing.Size(146, 22);
			this.Mnu_Exit.Text = "E&xit";
			this.Mnu_Exit.Click += new System.EventHandler(this.Mnu_Exit_Click);
			// 
			// Mnu_Edit
			// 
			this.Mnu_Edit.BackColor = System.Drawing.SystemColors.Control;
			this.Mnu_Edit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_Delete,
            this.Mnu_Copy,
            this.Mnu_Paste,
            this.Mnu_EditSep2,
            this.Mnu_Notes,
            this.Mnu_Attachments,
            this.Mnu_EditSep,
            this.Mnu_Period,
            this.Mnu_Undo});
			this.Mnu_Edit.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Mnu_Edit.Name = "Mnu_Edit";
			this.Mnu_Edit.Size = new System.Drawing.Size(39, 20);
			this.Mnu_Edit.Text = "&Edit";
			// 
			// Mnu_Delete
			// 
			this.Mnu_Delete.Name = "Mnu_Delete";
			this.Mnu_Delete.Size = new System.Drawing.Size(182, 22);
			this.Mnu_Delete.Text = "&Delete Record";
			this.Mnu_Delete.Click += new System.EventHandler(this.Mnu_Delete_Click);
			// 
			// Mnu_Copy
			// 
			this.Mnu_Copy.Name = "Mnu_Copy";
			this.Mnu_Copy.Size = new System.Drawing.Size(182, 22);
			this.Mnu_Copy.Text = "&Copy Record";
			this.Mnu_Copy.Click += new System.EventHandler(this.Mnu_Copy_Click);
			// 
			// Mnu_Paste
			// 
			this.Mnu_Paste.Name = "Mnu_Paste";
			this.Mnu_Paste.Size = new System.Drawing.Size(182, 22);
			this.Mnu_Paste.Text = "&Paste Record";
			this.Mnu_Paste.Click += new System.EventHandler(this.Mnu_Paste_Click);
			// 
			// Mnu_EditSep2
			// 
			this.Mnu_EditSep2.Name = "Mnu_EditSep2";
			this.Mnu_EditSep2.Size = new System.Drawing.Size(179, 6);
			// 
			// Mnu_Notes
			// 
			this.Mnu_Notes.Name = "Mnu_Notes";
			this.Mnu_Notes.Size = new System.Drawing.Size(182, 22);
			this.Mnu_Notes.Text = "Record &Notes";
			this.Mnu_Notes.Click += new System.EventHandler(this.Mnu_Notes_Click);
			// 
			// Mnu_Attachments
			// 
			this.Mnu_Attachments.Name = "Mnu_Attachments";
			this.Mnu_Attachments.Size = new System.Drawing.Size(182, 22);
			this.Mnu_Attachments.Text = "&Attachments";
			this.Mnu_Attachments.Click += new System.EventHandler(this.Mnu_Attachments_Click);
			// 
			// Mnu_EditSep
			// 
			this.Mnu_EditSep.Name = "Mnu_EditSep";
			this.Mnu_EditSep.Size = new System.Drawing.Size(179, 6);
			// 
			// Mnu_Period
			// 
			this.Mnu_Period.Name = "Mnu_Period";
			this.Mnu_Period.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.M)));
			this.Mnu_Period.Size = new System.Drawing.Size(182, 22);
			this.Mnu_Period.Text = "P&eriod";
			this.Mnu_Period.Click += new System.EventHandler(this.Mnu_Period_Click);
			// 
			// Mnu_Undo
			// 
			this.Mnu_Undo.Name = "Mnu_Undo";
			this.Mnu_Undo.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Z)));
			this.Mnu_Undo.Size = new System.Drawing.Size(182, 22);
			this.Mnu_Undo.Text = "&Undo Typing";
			this.Mnu_Undo.Click += new System.EventHandler(this.Mnu_Undo_Click);
			// 
			// Mnu_View
			// 
			this.Mnu_View.BackColor = System.Drawing.SystemColors.Control;
			this.Mnu_View.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_ViewRecordHistory,
            this.Mnu_ViewFieldHistory,
            this.toolStripSeparator2,
            this.Mnu_ViewSecurity});
			this.Mnu_View.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Mnu_View.Name = "Mnu_View";
			this.Mnu_View.Size = new System.Drawing.Size(44, 20);
			this.Mnu_View.Text = "&View";
			// 
			// Mnu_ViewRecordHistory
			// 
			this.Mnu_ViewRecordHistory.Name = "Mnu_ViewRecordHistory";
			this.Mnu_ViewRecordHistory.Size = new System.Drawing.Size(152, 22);
			this.Mnu_ViewRecordHistory.Text = "&Record History";
			this.Mnu_ViewRecordHistory.Click += new System.EventHandler(this.Mnu_ViewRecordHistory_Click);
			// 
			// Mnu_ViewFieldHistory
			// 
			this.Mnu_ViewFieldHistory.CheckOnClick = true;
			this.Mnu_ViewFieldHistory.Name = "Mnu_ViewFieldHistory";
			this.Mnu_ViewFieldHistory.Size = new System.Drawing.Size(152, 22);
			this.Mnu_ViewFieldHistory.Text = "&Field History";
			this.Mnu_ViewFieldHistory.Click += new System.EventHandler(this.Mnu_ViewFieldHistory_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(149, 6);
			// 
			// Mnu_ViewSecurity
			// 
			this.Mnu_ViewSecurity.CheckOnClick = true;
			this.Mnu_ViewSecurity.Name = "Mnu_ViewSecurity";
			this.Mnu_ViewSecurity.Size = new System.Drawing.Size(152, 22);
			this.Mnu_ViewSecurity.Text = "&Security";
			this.Mnu_ViewSecurity.Click += new System.EventHandler(this.Mnu_ViewSecurity_Click);
			// 
			// Mnu_Post
			// 
			this.Mnu_Post.BackColor = System.Drawing.SystemColors.Control;
			this.Mnu_Post.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_PostThisCharge,
            this.Mnu_PostAll});
			this.Mnu_Post.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Mnu_Post.Name = "Mnu_Post";
			this.Mnu_Post.Size = new System.Drawing.Size(42, 20);
			this.Mnu_Post.Text = "&Post";
			// 
			// Mnu_PostThisCharge
			// 
			this.Mnu_PostThisCharge.Enabled = false;
			this.Mnu_PostThisCharge.Name = "Mnu_PostThisCharge";
			this.Mnu_PostThisCharge.Size = new System.Drawing.Size(164, 22);
			this.Mnu_PostThisCharge.Tag = "mscfld.47400a";
			this.Mnu_PostThisCharge.Text = "&This Charge Only";
			this.Mnu_PostThisCharge.Click += new System.EventHandler(this.Mnu_PostThisCharge_Click);
			// 
			// Mnu_PostAll
			// 
			this.Mnu_PostAll.Name = "Mnu_PostAll";
			this.Mnu_PostAll.Size = new System.Drawing.Size(164, 22);
			this.Mnu_PostAll.Tag = "mscfld.47400b";
			this.Mnu_PostAll.Text = "&Multiple Charges";
			this.Mnu_PostAll.Click += new System.EventHandler(this.Mnu_PostAll_Click);
			// 
			// Mnu_Help
			// 
			this.Mnu_Help.BackColor = System.Drawing.SystemColors.Control;
			this.Mnu_Help.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_Context});
			this.Mnu_Help.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Mnu_Help.Name = "Mnu_Help";
			this.Mnu_Help.Size = new System.Drawing.Size(44, 20);
			this.Mnu_Help.Text = "&Help";
			// 
			// Mnu_Context
			// 
			this.Mnu_Context.Name = "Mnu_Context";
			this.Mnu_Context.ShortcutKeys = System.Windows.Forms.Keys.F1;
			this.Mnu_Context.Size = new System.Drawing.Size(195, 22);
			this.Mnu_Context.Text = "&About this Window";
			this.Mnu_Context.Click += new System.EventHandler(this.mnu_Context_Click);
			// 
			// _Text1_7
			// 
			this._Text1_7.AcceptsReturn = true;
			this._Text1_7.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_7.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_7.DataChanged = true;
			this._Text1_7.DataField = "rcccrd.dscrpt";
			this._Text1_7.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_7.HasChangeHistory = false;
			this._Text1_7.HasSecurity = false;
			this._Text1_7.HideCaret = false;
			this._Text1_7.IsGridTextBox = false;
			this._Text1_7.KillF7Default = false;
			this._Text1_7.Location = new System.Drawing.Point(145, 151);
			this._Text1_7.MaxLength = 0;
			this._Text1_7.Name = "_Text1_7";
			this._Text1_7.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_7.SelectTextOnEnter = true;
			this._Text1_7.Size = new System.Drawing.Size(200, 23);
			this._Text1_7.SuppressMessages = false;
			this._Text1_7.SuppressSelectOnFocus = false;
			this._Text1_7.TabIndex = 4;
			this._Text1_7.Tag = " ";
			this._Text1_7.Text = "Description";
			this._Text1_7.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_7.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_7.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_7.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_7.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_1
			// 
			this._Text1_1.AcceptsReturn = true;
			this._Text1_1.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_1.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_1.DataChanged = true;
			this._Text1_1.DataField = "rcccrd.payee1";
			this._Text1_1.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_1.HasChangeHistory = false;
			this._Text1_1.HasSecurity = false;
			this._Text1_1.HideCaret = false;
			this._Text1_1.IsGridTextBox = false;
			this._Text1_1.KillF7Default = false;
			this._Text1_1.Location = new System.Drawing.Point(145, 124);
			this._Text1_1.MaxLength = 0;
			this._Text1_1.Name = "_Text1_1";
			this._Text1_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_1.SelectTextOnEnter = true;
			this._Text1_1.Size = new System.Drawing.Size(200, 23);
			this._Text1_1.SuppressMessages = false;
			this._Text1_1.SuppressSelectOnFocus = false;
			this._Text1_1.TabIndex = 3;
			this._Text1_1.Tag = " ";
			this._Text1_1.Text = "Payee";
			this._Text1_1.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_1.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_1.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_10
			// 
			this._Text1_10.AcceptsReturn = true;
			this._Text1_10.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_10.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_10.DataChanged = true;
			this._Text1_10.DataField = "rcccrd.prddys";
			this._Text1_10.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_10.HasChangeHistory = false;
			this._Text1_10.HasSecurity = false;
			this._Text1_10.HideCaret = false;
			this._Text1_10.IsGridTextBox = false;
			this._Text1_10.KillF7Default = false;
			this._Text1_10.Location = new System.Drawing.Point(484, 87);
			this._Text1_10.MaxLength = 0;
			this._Text1_10.Name = "_Text1_10";
			this._Text1_10.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_10.SelectTextOnEnter = true;
			this._Text1_10.Size = new System.Drawing.Size(200, 23);
			this._Text1_10.SuppressMessages = false;
			this._Text1_10.SuppressSelectOnFocus = false;
			this._Text1_10.TabIndex = 10;
			this._Text1_10.Tag = " ";
			this._Text1_10.Text = "Cycle";
			this._Text1_10.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_10.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_10.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_10.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_10.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_2
			// 
			this._Text1_2.AcceptsReturn = true;
			this._Text1_2.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_2.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_2.DataChanged = true;
			this._Text1_2.DataField = "rcccrd.nxtdte";
			this._Text1_2.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_2.HasChangeHistory = false;
			this._Text1_2.HasSecurity = false;
			this._Text1_2.HideCaret = false;
			this._Text1_2.IsGridTextBox = false;
			this._Text1_2.KillF7Default = false;
			this._Text1_2.Location = new System.Drawing.Point(484, 60);
			this._Text1_2.MaxLength = 0;
			this._Text1_2.Name = "_Text1_2";
			this._Text1_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_2.SelectTextOnEnter = true;
			this._Text1_2.Size = new System.Drawing.Size(200, 23);
			this._Text1_2.SuppressMessages = false;
			this._Text1_2.SuppressSelectOnFocus = false;
			this._Text1_2.TabIndex = 9;
			this._Text1_2.Tag = " ";
			this._Text1_2.Text = "Next Date";
			this._Text1_2.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_2.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_2.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_18
			// 
			this._Text1_18.AcceptsReturn = true;
			this._Text1_18.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_18.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_18.DataChanged = true;
			this._Text1_18.DataField = "rcccrd.usrdf2";
			this._Text1_18.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_18.HasChangeHistory = false;
			this._Text1_18.HasSecurity = false;
			this._Text1_18.HideCaret = false;
			this._Text1_18.IsGridTextBox = false;
			this._Text1_18.KillF7Default = false;
			this._Text1_18.Location = new System.Drawing.Point(484, 215);
			this._Text1_18.MaxLength = 0;
			this._Text1_18.Name = "_Text1_18";
			this._Text1_18.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_18.SelectTextOnEnter = true;
			this._Text1_18.Size = new System.Drawing.Size(200, 23);
			this._Text1_18.SuppressMessages = false;
			this._Text1_18.SuppressSelectOnFocus = false;
			this._Text1_18.TabIndex = 13;
			this._Text1_18.Tag = " ";
			this._Text1_18.Text = "User Defined #2";
			this._Text1_18.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_18.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_18.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_18.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_18.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_17
			// 
			this._Text1_17.AcceptsReturn = true;
			this._Text1_17.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_17.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_17.DataChanged = true;
			this._Text1_17.DataField = "rcccrd.usrdf1";
			this._Text1_17.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_17.HasChangeHistory = false;
			this._Text1_17.HasSecurity = false;
			this._Text1_17.HideCaret = false;
			this._Text1_17.IsGridTextBox = false;
			this._Text1_17.KillF7Default = false;
			this._Text1_17.Location = new System.Drawing.Point(484, 188);
			this._Text1_17.MaxLength = 0;
			this._Text1_17.Name = "_Text1_17";
			this._Text1_17.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_17.SelectTextOnEnter = true;
			this._Text1_17.Size = new System.Drawing.Size(200, 23);
			this._Text1_17.SuppressMessages = false;
			this._Text1_17.SuppressSelectOnFocus = false;
			this._Text1_17.TabIndex = 12;
			this._Text1_17.Tag = " ";
			this._Text1_17.Text = "User Defined #1";
			this._Text1_17.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_17.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_17.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_17.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_17.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// cmbCreditCard
			// 
			this.cmbCreditCard.BackColor = System.Drawing.SystemColors.Window;
			this.cmbCreditCard.Cursor = System.Windows.Forms.Cursors.Default;
			this.cmbCreditCard.DataChanged = false;
			this.cmbCreditCard.DataField = "rcccrd.crdcrd";
			this.cmbCreditCard.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbCreditCard.DropDownStyleIsDropDown = false;
			this.cmbCreditCard.ForeColor = System.Drawing.SystemColors.WindowText;
			this.cmbCreditCard.HasChangeHistory = false;
			this.cmbCreditCard.HasSecurity = false;
			this.cmbCreditCard.Location = new System.Drawing.Point(145, 87);
			this.cmbCreditCard.Name = "cmbCreditCard";
			this.cmbCreditCard.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.cmbCreditCard.Size = new System.Drawing.Size(200, 23);
			this.cmbCreditCard.TabIndex = 2;
			this.cmbCreditCard.Tag = "";
			this.cmbCreditCard.SelectedIndexChanged += new System.EventHandler(this.cmbCreditCard_SelectedIndexChanged);
			this.cmbCreditCard.Enter += new System.EventHandler(this.cmbCreditCard_Enter);
			this.cmbCreditCard.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cmbCreditCard_KeyDown);
			this.cmbCreditCard.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cmbCreditCard_KeyPress);
			// 
			// cmbCardIssuer
			// 
			this.cmbCardIssuer.BackColor = System.Drawing.SystemColors.Window;
			this.cmbCardIssuer.Cursor = System.Windows.Forms.Cursors.Default;
			this.cmbCardIssuer.DataChanged = false;
			this.cmbCardIssuer.DataField = "rcccrd.issuer";
			this.cmbCardIssuer.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbCardIssuer.DropDownStyleIsDropDown = false;
			this.cmbCardIssuer.ForeColor = System.Drawing.SystemColors.WindowText;
			this.cmbCardIssuer.HasChangeHistory = false;
			this.cmbCardIssuer.HasSecurity = false;
			this.cmbCardIssuer.IntegralHeight = false;
			this.cmbCardIssuer.Location = new System.Drawing.Point(145, 60);
			this.cmbCardIssuer.Name = "cmbCardIssuer";
			this.cmbCardIssuer.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.cmbCardIssuer.Size = new System.Drawing.Size(200, 23);
			this.cmbCardIssuer.TabIndex = 1;
			this.cmbCardIssuer.Tag = "";
			this.cmbCardIssuer.SelectedIndexChanged += new System.EventHandler(this.cmbCardIssuer_SelectedIndexChanged);
			this.cmbCardIssuer.Enter += new System.EventHandler(this.cmbCardIssuer_Enter);
			this.cmbCardIssuer.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cmbCardIssuer_KeyDown);
			this.cmbCardIssuer.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cmbCardIssuer_KeyPress);
			// 
			// _Text1_40
			// 
			this._Text1_40.AcceptsReturn = true;
			this._Text1_40.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_40.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_40.DataChanged = true;
			this._Text1_40.DataField = "rcccrd.ttlamt";
			this._Text1_40.Enabled = false;
			this._Text1_40.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_40.HasChangeHistory = false;
			this._Text1_40.HasSecurity = false;
			this._Text1_40.HideCaret = false;
			this._Text1_40.IsGridTextBox = false;
			this._Text1_40.KillF7Default = false;
			this._Text1_40.Location = new System.Drawing.Point(484, 342);
			this._Text1_40.MaxLength = 0;
			this._Text1_40.Name = "_Text1_40";
			this._Text1_40.ReadOnly = true;
			this._Text1_40.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_40.SelectTextOnEnter = true;
			this._Text1_40.Size = new System.Drawing.Size(200, 23);
			this._Text1_40.SuppressMessages = false;
			this._Text1_40.SuppressSelectOnFocus = false;
			this._Text1_40.TabIndex = 17;
			this._Text1_40.TabStop = false;
			this._Text1_40.Tag = "";
			this._Text1_40.Text = "Total Charge";
			this._Text1_40.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_40.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_40.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_40.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_40.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_40.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// Frame_Total
			// 
			this.Frame_Total.BackColor = System.Drawing.SystemColors.Control;
			this.Frame_Total.Controls.Add(this._Text1_30);
			this.Frame_Total.Controls.Add(this._Text1_28);
			this.Frame_Total.CurrentX = 0;
			this.Frame_Total.CurrentY = 0;
			this.Frame_Total.Cursor = System.Windows.Forms.Cursors.Default;
			this.Frame_Total.DataField = "";
			this.Frame_Total.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.Frame_Total.DrawMode = 0;
			this.Frame_Total.DrawStyle = 0;
			this.Frame_Total.DrawWidth = 1;
			this.Frame_Total.FillColor = System.Drawing.SystemColors.ControlText;
			this.Frame_Total.FillStyle = 0;
			this.Frame_Total.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Frame_Total.Location = new System.Drawing.Point(0, 390);
			this.Frame_Total.MouseIcon = null;
			this.Frame_Total.Name = "Frame_Total";
			this.Frame_Total.PaintBackground = true;
			this.Frame_Total.Redraw = true;
			this.Frame_Total.RightToLeft = System.Windows.Forms.RightToLeft.No;
			Frame_Total_TextWidthString.Alignment = System.Drawing.StringAlignment.Near;
			Frame_Total_TextWidthString.FormatFlags = System.Drawing.StringFormatFlags.FitBlackBox | System.Drawing.StringFormatFlags.LineLimit | System.Drawing.StringFormatFlags.NoClip;
			Frame_Total_TextWidthString.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
			Frame_Total_TextWidthString.LineAlignment = System.Drawing.StringAlignment.Near;
			Frame_Total_TextWidthString.Trimming = System.Drawing.StringTrimming.None;
			this.Frame_Total.TextWidthStringFormat = Frame_Total_TextWidthString;
			this.Frame_Total.Size = new System.Drawing.Size(731, 28);
			this.Frame_Total.TabIndex = 40;
			this.Frame_Total.Text = "Frame2";
			// 
			// _Text1_30
			// 
			this._Text1_30.AcceptsReturn = true;
			this._Text1_30.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_30.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_30.DataChanged = true;
			this._Text1_30.DataField = "rcccrd.usrnme";
			this._Text1_30.Enabled = false;
			this._Text1_30.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_30.HasChangeHistory = false;
			this._Text1_30.HasSecurity = false;
			this._Text1_30.HideCaret = false;
			this._Text1_30.IsGridTextBox = false;
			this._Text1_30.KillF7Default = false;
			this._Text1_30.Location = new System.Drawing.Point(584, 0);
			this._Text1_30.MaxLength = 0;
			this._Text1_30.Name = "_Text1_30";
			this._Text1_30.ReadOnly = true;
			this._Text1_30.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_30.SelectTextOnEnter = true;
			this._Text1_30.Size = new System.Drawing.Size(100, 23);
			this._Text1_30.SuppressMessages = false;
			this._Text1_30.SuppressSelectOnFocus = false;
			this._Text1_30.TabIndex = 46;
			this._Text1_30.TabStop = false;
			this._Text1_30.Tag = "";
			this._Text1_30.Text = "User Name";
			this._Text1_30.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_30.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_30.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_30.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_30.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_28
			// 
			this._Text1_28.AcceptsReturn = true;
			this._Text1_28.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_28.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_28.DataChanged = true;
			this._Text1_28.DataField = "rcccrd.edtdte";
			this._Text1_28.Enabled = false;
			this._Text1_28.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_28.HasChangeHistory = false;
			this._Text1_28.HasSecurity = false;
			this._Text1_28.HideCaret = false;
			this._Text1_28.IsGridTextBox = false;
			this._Text1_28.KillF7Default = false;
			this._Text1_28.Location = new System.Drawing.Point(245, 0);
			this._Text1_28.MaxLength = 0;
			this._Text1_28.Name = "_Text1_28";
			this._Text1_28.ReadOnly = true;
			this._Text1_28.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_28.SelectTextOnEnter = true;
			this._Text1_28.Size = new System.Drawing.Size(100, 23);
			this._Text1_28.SuppressMessages = false;
			this._Text1_28.SuppressSelectOnFocus = false;
			this._Text1_28.TabIndex = 45;
			this._Text1_28.TabStop = false;
			this._Text1_28.Tag = "";
			this._Text1_28.Text = "Edited";
			this._Text1_28.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_28.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_28.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_28.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_28.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// ImportantNotes
			// 
			this.ImportantNotes.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.ImportantNotes.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.ImportantNotes.Font = new System.Drawing.Font("Segoe UI", 9F);
			this.ImportantNotes.IsImportantNote = true;
			this.ImportantNotes.Location = new System.Drawing.Point(475, 60);
			this.ImportantNotes.Name = "ImportantNotes";
			this.ImportantNotes.Size = new System.Drawing.Size(244, 120);
			this.ImportantNotes.TabIndex = 191;
			this.ImportantNotes.TabStop = false;
			this.ImportantNotes.Visible = false;
			this.ImportantNotes.VisibleChanged += new System.EventHandler(this.ImportantNotes_VisibleChanged);
			// 
			// Frm4_7_4
			// 
			this.AllowDrop = true;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(731, 440);
			this.Controls.Add(this.ImportantNotes);
			this.Controls.Add(this.Frame_Total);
			this.Controls.Add(this._Text1_40);
			this.Controls.Add(this._Text1_37);
			this.Controls.Add(this._Text1_36);
			this.Controls.Add(this._Text1_35);
			this.Controls.Add(this.mbToolBar1);
			this.Controls.Add(this.btnCardIssuerShortcut);
			this.Controls.Add(this._Text1_11);
			this.Controls.Add(this._Text1_9);
			this.Controls.Add(this._Text1_8);
			this.Controls.Add(this._Text1_0);
			this.Controls.Add(this._Text1_6);
			this.Controls.Add(this.btnCreditCardShortcut);
			this.Controls.Add(this.StatusBar1);
			this.Controls.Add(this._Btn_Find_0);
			this.Controls.Add(this._Text1_33);
			this.Controls.Add(this._Btn_Sht_0);
			this.Controls.Add(this._Btn_Wnd_0);
			this.Controls.Add(this.MainMenu1);
			this.Controls.Add(this._Text1_7);
			this.Controls.Add(this._Text1_1);
			this.Controls.Add(this._Text1_10);
			this.Controls.Add(this._Text1_2);
			this.Controls.Add(this._Text1_18);
			this.Controls.Add(this._Text1_17);
			this.Controls.Add(this.cmbCreditCard);
			this.Controls.Add(this.cmbCardIssuer);
			this.Controls.Add(this._Text1_34);
			this.Cursor = System.Windows.Forms.Cursors.Default;
			this.Font = new System.Drawing.Font("Segoe UI", 9F);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.HelpContextID = 18004;
			this.Icon = global::ZalriRix.MasterBuilder.Properties.Resources.ProductIcon;
			this.Location = new System.Drawing.Point(9, 47);
			this.MaximizeBox = false;
			this.Name = "Frm4_7_4";
			this.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Tag = "Frm4_7_4";
			this.Text = "4-7-4 Recurring Credit Card Charges";
			this.Closed += new System.EventHandler(this.Frm4_7_4_Closed);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Frm4_7_4_FormClosing);
			this.Load += new System.EventHandler(this.Frm4_7_4_Load);
			this.Shown += new System.EventHandler(this.Frm4_7_4_Shown);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Frm4_7_4_KeyDown);
			this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Frm4_7_4_KeyPress);
			((System.ComponentModel.ISupportInitialize)(this._Btn_Find_0)).EndInit();
			this.StatusBar1.ResumeLayout(false);
			this.StatusBar1.PerformLayout();
			this.MainMenu1.ResumeLayout(false);
			this.MainMenu1.PerformLayout();
			this.Frame_Total.ResumeLayout(false);
			this.Frame_Total.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		private void InitializeBtn_Find()
		{
			this.Btn_Find[0] = _Btn_Find_0;
		}
		private void InitializeBtn_Sht()
		{
			this.Btn_Sht[0] = _Btn_Sht_0;
		}
		private void InitializeBtn_Wnd()
		{
			this.Btn_Wnd[0] = _Btn_Wnd_0;
		}
		private void InitializeText1()
		{
			this.Text1[2] = _Text1_2;
			this.Text1[10] = _Text1_10;
			this.Text1[11] = _Text1_11;
			this.Text1[33] = _Text1_33;
			this.Text1[30] = _Text1_30;
			this.Text1[28] = _Text1_28;
			this.Text1[6] = _Text1_6;
			this.Text1[0] = _Text1_0;
			this.Text1[18] = _Text1_18;
			this.Text1[17] = _Text1_17;
			this.Text1[7] = _Text1_7;
			this.Text1[8] = _Text1_8;
			this.Text1[1] = _Text1_1;
			this.Text1[9] = _Text1_9;
			this.Text1[34] = _Text1_34;
			this.Text1[35] = _Text1_35;
			this.Text1[36] = _Text1_36;
			this.Text1[37] = _Text1_37;
			this.Text1[40] = _Text1_40;
		}
		public System.Windows.Forms.ToolTip ToolTip1;
		public System.Windows.Forms.ToolStripMenuItem Mnu_New;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Save;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Recall;
		public System.Windows.Forms.ToolStripSeparator Mnu_FileSep;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Find;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Count;
		public System.Windows.Forms.ToolStripSeparator Mnu_FileSep2;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Print;
		public System.Windows.Forms.ToolStripMenuItem Mnu_File;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Delete;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Copy;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Paste;
		public System.Windows.Forms.ToolStripSeparator Mnu_EditSep2;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Period;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Notes;
		public System.Windows.Forms.ToolStripSeparator Mnu_EditSep;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Undo;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Edit;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Context;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Help;
		public System.Windows.Forms.MenuStrip MainMenu1;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxPictureBox _Btn_Find_0;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_2;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_10;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_33;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_30;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_28;
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxPanel Frame_Total;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_0;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_18;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_17;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_7;
		private System.Windows.Forms.Button _Btn_Sht_0;
		private System.Windows.Forms.Button _Btn_Wnd_0;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_1;
		public System.Windows.Forms.StatusStrip StatusBar1;
		private System.Windows.Forms.ToolStripStatusLabel StatuBar1;
		private System.Windows.Forms.ToolStripMenuItem Mnu_Attachments;
		private System.Windows.Forms.Button btnCreditCardShortcut;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox cmbCreditCard;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_8;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_6;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_9;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_11;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox cmbCardIssuer;
		private System.Windows.Forms.Button btnCardIssuerShortcut;
		private System.Windows.Forms.ToolStripMenuItem Mnu_Post;
		private System.Windows.Forms.ToolStripMenuItem Mnu_PostAll;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Exit;
		public ZalriRix.MasterBuilder.CodePort.Controls.MBToolBar mbToolBar1;
		private System.Windows.Forms.ToolStripMenuItem Mnu_PostThisCharge;
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_37;
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_36;
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_35;
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_40;
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_34;
		private System.Windows.Forms.ToolStripMenuItem Mnu_View;
		private System.Windows.Forms.ToolStripMenuItem Mnu_ViewRecordHistory;
		private System.Windows.Forms.ToolStripMenuItem Mnu_ViewFieldHistory;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripMenuItem Mnu_ViewSecurity;
		public ZalriRix.MasterBuilder.CodePort.Controls.AlertNotes ImportantNotes;
	}
}
