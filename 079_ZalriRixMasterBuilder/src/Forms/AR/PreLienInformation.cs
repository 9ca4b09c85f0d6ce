/*
 * A dialog that shows and edits one "prelen" record, keyed by the job record number in
 * mcurJobRecNum. Its text boxes are grouped as description, owner, lender, contracted-by,
 * contractor and subcontractor fields. Load reads the record into the boxes through Dbs_Dsp_Rcd,
 * and each box's events go through FormManager helpers that update the shared Changes counter.
 * Save passes every nested control to SaveField, then inserts or updates the record inside a
 * transaction and closes the form through the exit path. The shared LstFcs flag skips a box's
 * leave check while the pointer is over a toolbar or lookup button.
 */
#region Using Directives

using System;
using NorveTor.SQL;
using ZalriRix.MasterBuilder.CodePort;
using System.Collections.Generic;
using System.Linq;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.StringUtilities;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.DataAccess;

#endregion

namespace ZalriRix.MasterBuilder.Forms.AR
{
	internal class PreLienInformation : VbxForm
	{

		#region Member Variables

		/// <summary>
		/// Table name, set to "prelen" in Load; Save uses it both for the existence check and for
		/// the write.
		/// </summary>
		string ThsFle = String.Empty;
		/// <summary>
		/// Passed by reference to Dbs_Dsp_Rcd during Load together with PrvRcd; no other method
		/// here reads it.
		/// </summary>
		string LstRcd = String.Empty;
		/// <summary>
		/// Written to the "_idref" column only when Save inserts a new record; updates leave it
		/// out.
		/// </summary>
		public string jobIdRef = String.Empty;

        /// <summary>
        /// Set to -1 while the pointer is over a toolbar command button or the lookup button, and
        /// to 0 otherwise. Text1_Leave skips the leave check when it is -1 and then resets it to 0.
        /// </summary>
        int LstFcs;
        /// <summary>
        /// Nonzero means there are unsaved edits. The FormManager helpers update it by reference
        /// and Mnu_New sets it to -1. Load and a successful save reset it to 0, and both exit paths
        /// decide whether to prompt from it.
        /// </summary>
        int Changes;
        decimal PrvRcd;
        /// <summary>
        /// Must be set before the form loads: Load copies it into the hidden Text1[0] and uses it
        /// as the key for reading the record.
        /// </summary>
        public decimal mcurJobRecNum = 0;

        /// <summary>
        /// Holds the designer caption, captured in Load before Shown replaces the title with a
        /// computed one.
        /// </summary>
        string formBasicCaption = string.Empty;
		
		#endregion

		#region Form & Control Creation Code
		
		#region Upgrade Support
		private static PreLienInformation m_vb6FormDefInstance;
		private static bool m_InitializingDefInstance;
		/// <summary>
		/// Creates a new form when none exists or the previous one was disposed. The flag set
		/// around the construction tells the constructor to register itself as the default
		/// instance.
		/// </summary>
		public static PreLienInformation DefInstance
		{
			get
			{
				if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
				{
					m_InitializingDefInstance = true;
					m_vb6FormDefInstance = new PreLienInformation();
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

		/// <summary>
		/// Default-instance registration runs first. The control-array fills must come after
		/// InitializeComponent, because they copy references that InitializeComponent creates.
		/// </summary>
		public PreLienInformation()
		   : base()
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
					catch (Exception ex)
					{
                        Sage.Diagnostics.Log.Exception(ex, "", "");
					}
				}
			}
			InitializeComponent();
			InitializeLabel1();
			InitializeText1();
			InitializeBtn_Wnd();
		}

		[System.Diagnostics.DebuggerNonUserCode()]
		protected override void Dispose( bool Disposing )
		{
			if ( Disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( Disposing );
		}

		private System.ComponentModel.IContainer components;
		//Required by the MDI Windows Form Designer
		public System.Windows.Forms.ToolTip ToolTip1;
		public System.Windows.Forms.ToolStripMenuItem Mnu_New;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Save;
		public System.Windows.Forms.ToolStripMenuItem Mnu_File;
		public System.Windows.Forms.ToolStripMenuItem Mnu_AboutHelp;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Help;
		public System.Windows.Forms.MenuStrip MainMenu1;
		private VbxTextBox _Text1_0;
		private System.Windows.Forms.Button _Btn_Wnd_0;
		private VbxTextBox _Text1_1;
		private System.Windows.Forms.Label _Label1_0;
        public System.Windows.Forms.StatusStrip StatusBar1;
		private System.Windows.Forms.ToolStripStatusLabel StatuBar1;
		private System.Windows.Forms.GroupBox groupBox1;
		private VbxTextBox _Text1_9;
		private VbxTextBox _Text1_8;
		private VbxTextBox _Text1_7;
		private VbxTextBox _Text1_6;
		private VbxTextBox _Text1_3;
		private VbxTextBox _Text1_2;
		private System.Windows.Forms.GroupBox groupBox2;
		private VbxTextBox _Text1_14;
		private VbxTextBox _Text1_15;
		private VbxTextBox _Text1_13;
		private VbxTextBox _Text1_12;
		private VbxTextBox _Text1_11;
		private VbxTextBox _Text1_10;
		private System.Windows.Forms.GroupBox groupBox3;
		private VbxTextBox _Text1_31;
		private VbxTextBox _Text1_30;
		private VbxTextBox _Text1_29;
		private VbxTextBox _Text1_28;
		private VbxTextBox _Text1_27;
		private VbxTextBox _Text1_26;
		private System.Windows.Forms.GroupBox groupBox4;
		private VbxTextBox _Text1_4;
		private VbxTextBox _Text1_18;
		private VbxTextBox _Text1_19;
		private VbxTextBox _Text1_17;
		private VbxTextBox _Text1_16;
		private VbxTextBox _Text1_5;
		private System.Windows.Forms.GroupBox groupBox5;
		private VbxTextBox _Text1_20;
		private VbxTextBox _Text1_25;
		private VbxTextBox _Text1_24;
		private VbxTextBox _Text1_23;
		private VbxTextBox _Text1_22;
		private VbxTextBox _Text1_21;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Exit;
		public MBToolBar mbToolBar1;

		/// <summary>
		/// Each handler finds its box or button by Array.IndexOf on these arrays, so every control
		/// that raises these events must sit in its array. The slot index matches the _Text1_n
		/// suffix: 32 text slots and one slot each for buttons and labels.
		/// </summary>
		public System.Windows.Forms.Button[] Btn_Wnd = new System.Windows.Forms.Button[1];
		public System.Windows.Forms.Label[] Label1 = new System.Windows.Forms.Label[1];
		public VbxTextBox[] Text1 = new VbxTextBox[32];
		//NOTE: The following procedure is required by the Windows Form Designer
		//It can be modified using the Windows Form Designer.  Do not modify it
		//using the code editor.
		[System.Diagnostics.DebuggerStepThrough()]
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.ToolTip1 = new System.Windows.Forms.ToolTip( this.components );
			this._Btn_Wnd_0 = new System.Windows.Forms.Button();
			this.mbToolBar1 = new MBToolBar();
			this._Text1_0 = new VbxTextBox();
			this.groupBox5 = new System.Windows.Forms.GroupBox();
			this._Text1_24 = new VbxTextBox();
			this._Text1_25 = new VbxTextBox();
			this._Text1_23 = new VbxTextBox();
			this._Text1_22 = new VbxTextBox();
			this._Text1_21 = new VbxTextBox();
			this._Text1_20 = new VbxTextBox();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this._Text1_18 = new VbxTextBox();
			this._Text1_19 = new VbxTextBox();
			this._Text1_17 = new VbxTextBox();
			this._Text1_16 = new VbxTextBox();
			this._Text1_5 = new VbxTextBox();
			this._Text1_4 = new VbxTextBox();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this._Text1_30 = new VbxTextBox();
			this._Text1_31 = new VbxTextBox();
			this._Text1_29 = new VbxTextBox();
			this._Text1_28 = new VbxTextBox();
			this._Text1_27 = new VbxTextBox();
			this._Text1_26 = new VbxTextBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this._Text1_14 = new VbxTextBox();
			this._Text1_13 = new VbxTextBox();
			this._Text1_15 = new VbxTextBox();
			this._Text1_12 = new VbxTextBox();
			this._Text1_11 = new VbxTextBox();
			this._Text1_10 = new VbxTextBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this._Text1_8 = new VbxTextBox();
			this._Text1_9 = new VbxTextBox();
			this._Text1_7 = new VbxTextBox();
			this._Text1_6 = new VbxTextBox();
			this._Text1_3 = new VbxTextBox();
			this._Text1_2 = new VbxTextBox();
			this.StatusBar1 = new System.Windows.Forms.StatusStrip();
			this.StatuBar1 = new System.Windows.Forms.ToolStripStatusLabel();
			this._Label1_0 = new System.Windows.Forms.Label();
			this.MainMenu1 = new System.Windows.Forms.MenuStrip();
			this.Mnu_File = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_New = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Save = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.Mnu_Exit = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Help = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_AboutHelp = new System.Windows.Forms.ToolStripMenuItem();
			this._Text1_1 = new VbxTextBox();
			this.groupBox5.SuspendLayout();
			this.groupBox4.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.StatusBar1.SuspendLayout();
			this.MainMenu1.SuspendLayout();
			this.SuspendLayout();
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
			this._Btn_Wnd_0.Location = new System.Drawing.Point( 203, 52 );
			this._Btn_Wnd_0.Name = "_Btn_Wnd_0";
			this._Btn_Wnd_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Btn_Wnd_0.Size = new System.Drawing.Size( 20, 23 );
			this._Btn_Wnd_0.TabIndex = 36;
			this._Btn_Wnd_0.TabStop = false;
			this.ToolTip1.SetToolTip( this._Btn_Wnd_0, "Display lookup window" );
			this._Btn_Wnd_0.UseVisualStyleBackColor = false;
			this._Btn_Wnd_0.Visible = false;
			this._Btn_Wnd_0.Click += new System.EventHandler( this.Btn_Wnd_Click );
			this._Btn_Wnd_0.MouseEnter += new System.EventHandler( this.Btn_Wnd_MouseEnter );
			this._Btn_Wnd_0.MouseLeave += new System.EventHandler( this.Btn_Wnd_MouseLeave );
			// 
			// mbToolBar1
			// 
			this.mbToolBar1.BackColor = System.Drawing.SystemColors.MenuBar;
			this.mbToolBar1.Dock = System.Windows.Forms.DockStyle.Top;
			this.mbToolBar1.Font = new System.Drawing.Font( "Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.mbToolBar1.Location = new System.Drawing.Point( 0, 24 );
			this.mbToolBar1.Name = "mbToolBar1";
			this.mbToolBar1.Size = new System.Drawing.Size( 714, 27 );
			this.mbToolBar1.TabIndex = 55;
			this.mbToolBar1.TabStop = false;
			// 
			// _Text1_0
			// 
			this._Text1_0.AcceptsReturn = true;
			this._Text1_0.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_0.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_0.DataChanged = false;
			this._Text1_0.DataField = "prelen.recnum";
			this._Text1_0.Enabled = false;
			this._Text1_0.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_0.HasChangeHistory = false;
			this._Text1_0.HideCaret = false;
			this._Text1_0.IsGridTextBox = false;
			this._Text1_0.KillF7Default = false;
			this._Text1_0.Location = new System.Drawing.Point( 159, 49 );
			this._Text1_0.MaxLength = 0;
			this._Text1_0.Name = "_Text1_0";
			this._Text1_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_0.SelectTextOnEnter = true;
			this._Text1_0.Size = new System.Drawing.Size( 12, 23 );
			this._Text1_0.SuppressMessages = false;
			this._Text1_0.SuppressSelectOnFocus = false;
			this._Text1_0.TabIndex = 42;
			this._Text1_0.TabStop = false;
			this._Text1_0.Tag = "ND";
			this._Text1_0.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_0.Visible = false;
			this._Text1_0.Enter += new System.EventHandler( this.Text1_Enter );
			this._Text1_0.KeyDown += new System.Windows.Forms.KeyEventHandler( this.Text1_KeyDown );
			this._Text1_0.KeyPress += new System.Windows.Forms.KeyPressEventHandler( this.Text1_KeyPress );
			this._Text1_0.Leave += new System.EventHandler( this.Text1_Leave );
			// 
			// groupBox5
			// 
			this.groupBox5.Controls.Add( this._Text1_24 );
			this.groupBox5.Controls.Add( this._Text1_25 );
			this.groupBox5.Controls.Add( this._Text1_23 );
			this.groupBox5.Controls.Add( this._Text1_22 );
			this.groupBox5.Controls.Add( this._Text1_21 );
			this.groupBox5.Controls.Add( this._Text1_20 );
			this.groupBox5.ForeColor = System.Drawing.SystemColors.ControlText;
			this.groupBox5.Location = new System.Drawing.Point( 366, 392 );
			this.groupBox5.Name = "groupBox5";
			this.groupBox5.Size = new System.Drawing.Size( 330, 160 );
			this.groupBox5.TabIndex = 25;
			this.groupBox5.TabStop = false;
			this.groupBox5.Text = "Subcontractor";
			// 
			// _Text1_24
			// 
			this._Text1_24.AcceptsReturn = true;
			this._Text1_24.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_24.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_24.DataChanged = false;
			this._Text1_24.DataField = "prelen.subste";
			this._Text1_24.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_24.HasChangeHistory = false;
			this._Text1_24.HideCaret = false;
			this._Text1_24.IsGridTextBox = false;
			this._Text1_24.KillF7Default = false;
			this._Text1_24.Location = new System.Drawing.Point( 95, 128 );
			this._Text1_24.MaxLength = 0;
			this._Text1_24.Name = "_Text1_24";
			this._Text1_24.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_24.SelectTextOnEnter = true;
			this._Text1_24.Size = new System.Drawing.Size( 40, 23 );
			this._Text1_24.SuppressMessages = false;
			this._Text1_24.SuppressSelectOnFocus = false;
			this._Text1_24.TabIndex = 29;
			this._Text1_24.Tag = "";
			this._Text1_24.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_24.Enter += new System.EventHandler( this.Text1_Enter );
			this._Text1_24.KeyDown += new System.Windows.Forms.KeyEventHandler( this.Text1_KeyDown );
			this._Text1_24.KeyPress += new System.Windows.Forms.KeyPressEventHandler( this.Text1_KeyPress );
			this._Text1_24.Leave += new System.EventHandler( this.Text1_Leave );
			// 
			// _Text1_25
			// 
			this._Text1_25.AcceptsReturn = true;
			this._Text1_25.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_25.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_25.DataChanged = false;
			this._Text1_25.DataField = "prelen.subzip";
			this._Text1_25.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_25.HasChangeHistory = false;
			this._Text1_25.HideCaret = false;
			this._Text1_25.IsGridTextBox = false;
			this._Text1_25.KillF7Default = false;
			this._Text1_25.Location = new System.Drawing.Point( 205, 128 );
			this._Text1_25.MaxLength = 0;
			this._Text1_25.Name = "_Text1_25";
			this._Text1_25.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_25.SelectTextOnEnter = true;
			this._Text1_25.Size = new System.Drawing.Size( 90, 23 );
			this._Text1_25.SuppressMessages = false;
			this._Text1_25.SuppressSelectOnFocus = false;
			this._Text1_25.TabIndex = 30;
			this._Text1_25.Tag = "";
			this._Text1_25.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_25.Enter += new System.EventHandler( this.Text1_Enter );
			this._Text1_25.KeyDown += new System.Windows.Forms.KeyEventHandler( this.Text1_KeyDown );
			this._Text1_25.KeyPress += new System.Windows.Forms.KeyPressEventHandler( this.Text1_KeyPress );
			this._Text1_25.Leave += new System.EventHandler( this.Text1_Leave );
			// 
			// _Text1_23
			// 
			this._Text1_23.AcceptsReturn = true;
			this._Text1_23.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_23.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_23.DataChanged = false;
			this._Text1_23.DataField = "prelen.subcty";
			this._Text1_23.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_23.HasChangeHistory = false;
			this._Text1_23.HideCaret = false;
			this._Text1_23.IsGridTextBox = false;
			this._Text1_23.KillF7Default = false;
			this._Text1_23.Location = new System.Drawing.Point( 95, 101 );
			this._Text1_23.MaxLength = 0;
			this._Text1_23.Name = "_Text1_23";
			this._Text1_23.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_23.SelectTextOnEnter = true;
			this._Text1_23.Size = new System.Drawing.Size( 200, 23 );
			this._Text1_23.SuppressMessages = false;
			this._Text1_23.SuppressSelectOnFocus = false;
			this._Text1_23.TabIndex = 28;
			this._Text1_23.Tag = "";
			this._Text1_23.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_23.Enter += new System.EventHandler( this.Text1_Enter );
			this._Text1_23.KeyDown += new System.Windows.Forms.KeyEventHandler( this.Text1_KeyDown );
			this._Text1_23.KeyPress += new System.Windows.Forms.KeyPressEventHandler( this.Text1_KeyPress );
			this._Text1_23.Leave += new System.EventHandler( this.Text1_Leave );
			// 
			// _Text1_22
			// 
			this._Text1_22.AcceptsReturn = true;
			this._Text1_22.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_22.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_22.DataChanged = false;
			this._Text1_22.DataField = "prelen.subad2";
			this._Text1_22.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_22.HasChangeHistory = false;
			this._Text1_22.HideCaret = false;
			this._Text1_22.IsGridTextBox = false;
			this._Text1_22.KillF7Default = false;
			this._Text1_22.Location = new System.Drawing.Point( 95, 74 );
			this._Text1_22.MaxLength = 0;
			this._Text1_22.Name = "_Text1_22";
			this._Text1_22.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_22.SelectTextOnEnter = true;
			this._Text1_22.Size = new System.Drawing.Size( 200, 23 );
			this._Text1_22.SuppressMessages = false;
			this._Text1_22.SuppressSelectOnFocus = false;
			this._Text1_22.TabIndex = 27;
			this._Text1_22.Tag = "";
			this._Text1_22.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_22.Enter += new System.EventHandler( this.Text1_Enter );
			this._Text1_22.KeyDown += new System.Windows.Forms.KeyEventHandler( this.Text1_KeyDown );
			this._Text1_22.KeyPress += new System.Windows.Forms.KeyPressEventHandler( this.Text1_KeyPress );
			this._Text1_22.Leave += new System.EventHandler( this.Text1_Leave );
			// 
			// _Text1_21
			// 
			this._Text1_21.AcceptsReturn = true;
			this._Text1_21.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_21.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_21.DataChanged = false;
			this._Text1_21.DataField = "prelen.subad1";
			this._Text1_21.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_21.HasChangeHistory = false;
			this._Text1_21.HideCaret = false;
			this._Text1_21.IsGridTextBox = false;
			this._Text1_21.KillF7Default = false;
			this._Text1_21.Location = new System.Drawing.Point( 95, 47 );
			this._Text1_21.MaxLength = 0;
			this._Text1_21.Name = "_Text1_21";
			this._Text1_21.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_21.SelectTextOnEnter = true;
			this._Text1_21.Size = new System.Drawing.Size( 200, 23 );
			this._Text1_21.SuppressMessages = false;
			this._Text1_21.SuppressSelectOnFocus = false;
			this._Text1_21.TabIndex = 26;
			this._Text1_21.Tag = "";
			this._Text1_21.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_21.Enter += new System.EventHandler( this.Text1_Enter );
			this._Text1_21.KeyDown += new System.Windows.Forms.KeyEventHandler( this.Text1_KeyDown );
			this._Text1_21.KeyPress += new System.Windows.Forms.KeyPressEventHandler( this.Text1_KeyPress );
			this._Text1_21.Leave += new System.EventHandler( this.Text1_Leave );
			// 
			// _Text1_20
			// 
			this._Text1_20.AcceptsReturn = true;
			this._Text1_20.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_20.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_20.DataChanged = false;
			this._Text1_20.DataField = "prelen.subnme";
			this._Text1_20.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_20.HasChangeHistory = false;
			this._Text1_20.HideCaret = false;
			this._Text1_20.IsGridTextBox = false;
			this._Text1_20.KillF7Default = false;
			this._Text1_20.Location = new System.Drawing.Point( 95, 20 );
			this._Text1_20.MaxLength = 0;
			this._Text1_20.Name = "_Text1_20";
			this._Text1_20.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_20.SelectTextOnEnter = true;
			this._Text1_20.Size = new System.Drawing.Size( 200, 23 );
			this._Text1_20.SuppressMessages = false;
			this._Text1_20.SuppressSelectOnFocus = false;
			this._Text1_20.TabIndex = 25;
			this._Text1_20.Tag = "";
			this._Text1_20.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_20.Enter += new System.EventHandler( this.Text1_Enter );
			this._Text1_20.KeyDown += new System.Windows.Forms.KeyEventHandler( this.Text1_KeyDown );
			this._Text1_20.KeyPress += new System.Windows.Forms.KeyPressEventHandler( this.Text1_KeyPress );
			this._Text1_20.Leave += new System.EventHandler( this.Text1_Leave );
			// 
			// groupBox4
			// 
			this.groupBox4.Controls.Add( this._Text1_18 );
			this.groupBox4.Controls.Add( this._Text1_19 );
			this.groupBox4.Controls.Add( this._Text1_17 );
			this.groupBox4.Controls.Add( this._Text1_16 );
			this.groupBox4.Controls.Add( this._Text1_5 );
			this.groupBox4.Controls.Add( this._Text1_4 );
			this.groupBox4.ForeColor = System.Drawing.SystemColors.ControlText;
			this.groupBox4.Location = new System.Drawing.Point( 18, 392 );
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size( 330, 160 );
			this.groupBox4.TabIndex = 19;
			this.groupBox4.TabStop = false;
			this.groupBox4.Text = "Contractor";
			// 
			// _Text1_18
			// 
			this._Text1_18.AcceptsReturn = true;
			this._Text1_18.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_18.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_18.DataChanged = false;
			this._Text1_18.DataField = "prelen.conste";
			this._Text1_18.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_18.HasChangeHistory = false;
			this._Text1_18.HideCaret = false;
			this._Text1_18.IsGridTextBox = false;
			this._Text1_18.KillF7Default = false;
			this._Text1_18.Location = new System.Drawing.Point( 95, 128 );
			this._Text1_18.MaxLength = 0;
			this._Text1_18.Name = "_Text1_18";
			this._Text1_18.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_18.SelectTextOnEnter = true;
			this._Text1_18.Size = new System.Drawing.Size( 40, 23 );
			this._Text1_18.SuppressMessages = false;
			this._Text1_18.SuppressSelectOnFocus = false;
			this._Text1_18.TabIndex = 23;
			this._Text1_18.Tag = "";
			this._Text1_18.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_18.Enter += new System.EventHandler( this.Text1_Enter );
			this._Text1_18.KeyDown += new System.Windows.Forms.KeyEventHandler( this.Text1_KeyDown );
			this._Text1_18.KeyPress += new System.Windows.Forms.KeyPressEventHandler( this.Text1_KeyPress );
			this._Text1_18.Leave += new System.EventHandler( this.Text1_Leave );
			// 
			// _Text1_19
			// 
			this._Text1_19.AcceptsReturn = true;
			this._Text1_19.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_19.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_19.DataChanged = false;
			this._Text1_19.DataField = "prelen.conzip";
			this._Text1_19.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_19.HasChangeHistory = false;
			this._Text1_19.HideCaret = false;
			this._Text1_19.IsGridTextBox = false;
			this._Text1_19.KillF7Default = false;
			this._Text1_19.Location = new System.Drawing.Point( 204, 128 );
			this._Text1_19.MaxLength = 0;
			this._Text1_19.Name = "_Text1_19";
			this._Text1_19.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_19.SelectTextOnEnter = true;
			this._Text1_19.Size = new System.Drawing.Size( 90, 23 );
			this._Text1_19.SuppressMessages = false;
			this._Text1_19.SuppressSelectOnFocus = false;
			this._Text1_19.TabIndex = 24;
			this._Text1_19.Tag = "";
			this._Text1_19.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_19.Enter += new System.EventHandler( this.Text1_Enter );
			this._Text1_19.KeyDown += new System.Windows.Forms.KeyEventHandler( this.Text1_KeyDown );
			this._Text1_19.KeyPress += new System.Windows.Forms.KeyPressEventHandler( this.Text1_KeyPress );
			this._Text1_19.Leave += new System.EventHandler( this.Text1_Leave );
			// 
			// _Text1_17
			// 
			this._Text1_17.AcceptsReturn = true;
			this._Text1_17.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_17.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_17.DataChanged = false;
			this._Text1_17.DataField = "prelen.concty";
			this._Text1_17.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_17.HasChangeHistory = false;
			this._Text1_17.HideCaret = false;
			this._Text1_17.IsGridTextBox = false;
			this._Text1_17.KillF7Default = false;
			this._Text1_17.Location = new System.Drawing.Point( 95, 101 );
			this._Text1_17.MaxLength = 0;
			this._Text1_17.Name = "_Text1_17";
			this._Text1_17.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_17.SelectTextOnEnter = true;
			this._Text1_17.Size = new System.Drawing.Size( 200, 23 );
			this._Text1_17.SuppressMessages = false;
			this._Text1_17.SuppressSelectOnFocus = false;
			this._Text1_17.TabIndex = 22;
			this._Text1_17.Tag = "";
			this._Text1_17.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_17.Enter += new System.EventHandler( this.Text1_Enter );
			this._Text1_17.KeyDown += new System.Windows.Forms.KeyEventHandler( this.Text1_KeyDown );
			this._Text1_17.KeyPress += new System.Windows.Forms.KeyPressEventHandler( this.Text1_KeyPress );
			this._Text1_17.Leave += new System.EventHandler( this.Text1_Leave );
			// 
			// _Text1_16
			// 
			this._Text1_16.AcceptsReturn = true;
			this._Text1_16.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_16.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_16.DataChanged = false;
			this._Text1_16.DataField = "prelen.conad2";
			this._Text1_16.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_16.HasChangeHistory = false;
			this._Text1_16.HideCaret = false;
			this._Text1_16.IsGridTextBox = false;
			this._Text1_16.KillF7Default = false;
			this._Text1_16.Location = new System.Drawing.Point( 95, 74 );
			this._Text1_16.MaxLength = 0;
			this._Text1_16.Name = "_Text1_16";
			this._Text1_16.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_16.SelectTextOnEnter = true;
			this._Text1_16.Size = new System.Drawing.Size( 200, 23 );
			this._Text1_16.SuppressMessages = false;
			this._Text1_16.SuppressSelectOnFocus = false;
			this._Text1_16.TabIndex = 21;
			this._Text1_16.Tag = "";
			this._Text1_16.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_16.Enter += new System.EventHandler( this.Text1_Enter );
			this._Text1_16.KeyDown += new System.Windows.Forms.KeyEventHandler( this.Text1_KeyDown );
			this._Text1_16.KeyPress += new System.Windows.Forms.KeyPressEventHandler( this.Text1_KeyPress );
			this._Text1_16.Leave += new System.EventHandler( this.Text1_Leave );
			// 
			// _Text1_5
			// 
			this._Text1_5.AcceptsReturn = true;
			this._Text1_5.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_5.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_5.DataChanged = false;
			this._Text1_5.DataField = "prelen.conad1";
			this._Text1_5.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_5.HasChangeHistory = false;
			this._Text1_5.HideCaret = false;
			this._Text1_5.IsGridTextBox = false;
			this._Text1_5.KillF7Default = false;
			this._Text1_5.Location = new System.Drawing.Point( 94, 47 );
			this._Text1_5.MaxLength = 0;
			this._Text1_5.Name = "_Text1_5";
			this._Text1_5.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_5.SelectTextOnEnter = true;
			this._Text1_5.Size = new System.Drawing.Size( 200, 23 );
			this._Text1_5.SuppressMessages = false;
			this._Text1_5.SuppressSelectOnFocus = false;
			this._Text1_5.TabIndex = 20;
			this._Text1_5.Tag = "";
			this._Text1_5.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_5.Enter += new System.EventHandler( this.Text1_Enter );
			this._Text1_5.KeyDown += new System.Windows.Forms.KeyEventHandler( this.Text1_KeyDown );
			this._Text1_5.KeyPress += new System.Windows.Forms.KeyPressEventHandler( this.Text1_KeyPress );
			this._Text1_5.Leave += new System.EventHandler( this.Text1_Leave );
			// 
			// _Text1_4
			// 
			this._Text1_4.AcceptsReturn = true;
			this._Text1_4.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_4.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_4.DataChanged = false;
			this._Text1_4.DataField = "prelen.connme";
			this._Text1_4.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_4.HasChangeHistory = false;
			this._Text1_4.HideCaret = false;
			this._Text1_4.IsGridTextBox = false;
			this._Text1_4.KillF7Default = false;
			this._Text1_4.Location = new System.Drawing.Point( 95, 20 );
			this._Text1_4.MaxLength = 0;
			this._Text1_4.Name = "_Text1_4";
			this._Text1_4.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_4.SelectTextOnEnter = true;
			this._Text1_4.Size = new System.Drawing.Size( 200, 23 );
			this._Text1_4.SuppressMessages = false;
			this._Text1_4.SuppressSelectOnFocus = false;
			this._Text1_4.TabIndex = 19;
			this._Text1_4.Tag = "";
			this._Text1_4.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_4.Enter += new System.EventHandler( this.Text1_Enter );
			this._Text1_4.KeyDown += new System.Windows.Forms.KeyEventHandler( this.Text1_KeyDown );
			this._Text1_4.KeyPress += new System.Windows.Forms.KeyPressEventHandler( this.Text1_KeyPress );
			this._Text1_4.Leave += new System.EventHandler( this.Text1_Leave );
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add( this._Text1_30 );
			this.groupBox3.Controls.Add( this._Text1_31 );
			this.groupBox3.Controls.Add( this._Text1_29 );
			this.groupBox3.Controls.Add( this._Text1_28 );
			this.groupBox3.Controls.Add( this._Text1_27 );
			this.groupBox3.Controls.Add( this._Text1_26 );
			this.groupBox3.ForeColor = System.Drawing.SystemColors.ControlText;
			this.groupBox3.Location = new System.Drawing.Point( 366, 226 );
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size( 330, 160 );
			this.groupBox3.TabIndex = 13;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "Contracted by";
			// 
			// _Text1_30
			// 
			this._Text1_30.AcceptsReturn = true;
			this._Text1_30.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_30.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_30.DataChanged = false;
			this._Text1_30.DataField = "prelen.cntste";
			this._Text1_30.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_30.HasChangeHistory = false;
			this._Text1_30.HideCaret = false;
			this._Text1_30.IsGridTextBox = false;
			this._Text1_30.KillF7Default = false;
			this._Text1_30.Location = new System.Drawing.Point( 95, 128 );
			this._Text1_30.MaxLength = 0;
			this._Text1_30.Name = "_Text1_30";
			this._Text1_30.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_30.SelectTextOnEnter = true;
			this._Text1_30.Size = new System.Drawing.Size( 40, 23 );
			this._Text1_30.SuppressMessages = false;
			this._Text1_30.SuppressSelectOnFocus = false;
			this._Text1_30.TabIndex = 17;
			this._Text1_30.Tag = "";
			this._Text1_30.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_30.Enter += new System.EventHandler( this.Text1_Enter );
			this._Text1_30.KeyDown += new System.Windows.Forms.KeyEventHandler( this.Text1_KeyDown );
			this._Text1_30.KeyPress += new System.Windows.Forms.KeyPressEventHandler( this.Text1_KeyPress );
			this._Text1_30.Leave += new System.EventHandler( this.Text1_Leave );
			// 
			// _Text1_31
			// 
			this._Text1_31.AcceptsReturn = true;
			this._Text1_31.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_31.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_31.DataChanged = false;
			this._Text1_31.DataField = "prelen.cntzip";
			this._Text1_31.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_31.HasChangeHistory = false;
			this._Text1_31.HideCaret = false;
			this._Text1_31.IsGridTextBox = false;
			this._Text1_31.KillF7Default = false;
			this._Text1_31.Location = new System.Drawing.Point( 205, 128 );
			this._Text1_31.MaxLength = 0;
			this._Text1_31.Name = "_Text1_31";
			this._Text1_31.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_31.SelectTextOnEnter = true;
			this._Text1_31.Size = new System.Drawing.Size( 90, 23 );
			this._Text1_31.SuppressMessages = false;
			this._Text1_31.SuppressSelectOnFocus = false;
			this._Text1_31.TabIndex = 18;
			this._Text1_31.Tag = "";
			this._Text1_31.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_31.Enter += new System.EventHandler( this.Text1_Enter );
			this._Text1_31.KeyDown += new System.Windows.Forms.KeyEventHandler( this.Text1_KeyDown );
			this._Text1_31.KeyPress += new System.Windows.Forms.KeyPressEventHandler( this.Text1_KeyPress );
			this._Text1_31.Leave += new System.EventHandler( this.Text1_Leave );
			// 
			// _Text1_29
			// 
			this._Text1_29.AcceptsReturn = true;
			this._Text1_29.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_29.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_29.DataChanged = false;
			this._Text1_29.DataField = "prelen.cntcty";
			this._Text1_29.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_29.HasChangeHistory = false;
			this._Text1_29.HideCaret = false;
			this._Text1_29.IsGridTextBox = false;
			this._Text1_29.KillF7Default = false;
			this._Text1_29.Location = new System.Drawing.Point( 95, 101 );
			this._Text1_29.MaxLength = 0;
			this._Text1_29.Name = "_Text1_29";
			this._Text1_29.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_29.SelectTextOnEnter = true;
			this._Text1_29.Size = new System.Drawing.Size( 200, 23 );
			this._Text1_29.SuppressMessages = false;
			this._Text1_29.SuppressSelectOnFocus = false;
			this._Text1_29.TabIndex = 16;
			this._Text1_29.Tag = "";
			this._Text1_29.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_29.Enter += new System.EventHandler( this.Text1_Enter );
			this._Text1_29.KeyDown += new System.Windows.Forms.KeyEventHandler( this.Text1_KeyDown );
			this._Text1_29.KeyPress += new System.Windows.Forms.KeyPressEventHandler( this.Text1_KeyPress );
			this._Text1_29.Leave += new System.EventHandler( this.Text1_Leave );
			// 
			// _Text1_28
			// 
			this._Text1_28.AcceptsReturn = true;
			this._Text1_28.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_28.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_28.DataChanged = false;
			this._Text1_28.DataField = "prelen.cntad2";
			this._Text1_28.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_28.HasChangeHistory = false;
			this._Text1_28.HideCaret = false;
			this._Text1_28.IsGridTextBox = false;
			this._Text1_28.KillF7Default = false;
			this._Text1_28.Location = new System.Drawing.Point( 95, 74 );
			this._Text1_28.MaxLength = 0;
			this._Text1_28.Name = "_Text1_28";
			this._Text1_28.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_28.SelectTextOnEnter = true;
			this._Text1_28.Size = new System.Drawing.Size( 200, 23 );
			this._Text1_28.SuppressMessages = false;
			this._Text1_28.SuppressSelectOnFocus = false;
			this._Text1_28.TabIndex = 15;
			this._Text1_28.Tag = "";
			this._Text1_28.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_28.Enter += new System.EventHandler( this.Text1_Enter );
			this._Text1_28.KeyDown += new System.Windows.Forms.KeyEventHandler( this.Text1_KeyDown );
			this._Text1_28.KeyPress += new System.Windows.Forms.KeyPressEventHandler( this.Text1_KeyPress );
			this._Text1_28.Leave += new System.EventHandler( this.Text1_Leave );
			// 
			// _Text1_27
			// 
			this._Text1_27.AcceptsReturn = true;
			this._Text1_27.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_27.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_27.DataChanged = false;
			this._Text1_27.DataField = "prelen.cntad1";
			this._Text1_27.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_27.HasChangeHistory = false;
			this._Text1_27.HideCaret = false;
			this._Text1_27.IsGridTextBox = false;
			this._Text1_27.KillF7Default = false;
			this._Text1_27.Location = new System.Drawing.Point( 95, 47 );
			this._Text1_27.MaxLength = 0;
			this._Text1_27.Name = "_Text1_27";
			this._Text1_27.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_27.SelectTextOnEnter = true;
			this._Text1_27.Size = new System.Drawing.Size( 200, 23 );
			this._Text1_27.SuppressMessages = false;
			this._Text1_27.SuppressSelectOnFocus = false;
			this._Text1_27.TabIndex = 14;
			this._Text1_27.Tag = "";
			this._Text1_27.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_27.Enter += new System.EventHandler( this.Text1_Enter );
			this._Text1_27.KeyDown += new System.Windows.Forms.KeyEventHandler( this.Text1_KeyDown );
			this._Text1_27.KeyPress += new System.Windows.Forms.KeyPressEventHandler( this.Text1_KeyPress );
			this._Text1_27.Leave += new System.EventHandler( this.Text1_Leave );
			// 
			// _Text1_26
			// 
			this._Text1_26.AcceptsReturn = true;
			this._Text1_26.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_26.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_26.DataChanged = false;
			this._Text1_26.DataField = "prelen.cntnme";
			this._Text1_26.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_26.HasChangeHistory = false;
			this._Text1_26.HideCaret = false;
			this._Text1_26.IsGridTextBox = false;
			this._Text1_26.KillF7Default = false;
			this._Text1_26.Location = new System.Drawing.Point( 95, 20 );
			this._Text1_26.MaxLength = 0;
			this._Text1_26.Name = "_Text1_26";
			this._Text1_26.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_26.SelectTextOnEnter = true;
			this._Text1_26.Size = new System.Drawing.Size( 200, 23 );
			this._Text1_26.SuppressMessages = false;
			this._Text1_26.SuppressSelectOnFocus = false;
			this._Text1_26.TabIndex = 13;
			this._Text1_26.Tag = "";
			this._Text1_26.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_26.Enter += new System.EventHandler( this.Text1_Enter );
			this._Text1_26.KeyDown += new System.Windows.Forms.KeyEventHandler( this.Text1_KeyDown );
			this._Text1_26.KeyPress += new System.Windows.Forms.KeyPressEventHandler( this.Text1_KeyPress );
			this._Text1_26.Leave += new System.EventHandler( this.Text1_Leave );
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add( this._Text1_14 );
			this.groupBox2.Controls.Add( this._Text1_13 );
			this.groupBox2.Controls.Add( this._Text1_15 );
			this.groupBox2.Controls.Add( this._Text1_12 );
			this.groupBox2.Controls.Add( this._Text1_11 );
			this.groupBox2.Controls.Add( this._Text1_10 );
			this.groupBox2.ForeColor = System.Drawing.SystemColors.ControlText;
			this.groupBox2.Location = new System.Drawing.Point( 17, 226 );
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size( 330, 160 );
			this.groupBox2.TabIndex = 7;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Lender";
			// 
			// _Text1_14
			// 
			this._Text1_14.AcceptsReturn = true;
			this._Text1_14.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_14.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_14.DataChanged = false;
			this._Text1_14.DataField = "prelen.lndste";
			this._Text1_14.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_14.HasChangeHistory = false;
			this._Text1_14.HideCaret = false;
			this._Text1_14.IsGridTextBox = false;
			this._Text1_14.KillF7Default = false;
			this._Text1_14.Location = new System.Drawing.Point( 95, 128 );
			this._Text1_14.MaxLength = 0;
			this._Text1_14.Name = "_Text1_14";
			this._Text1_14.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_14.SelectTextOnEnter = true;
			this._Text1_14.Size = new System.Drawing.Size( 40, 23 );
			this._Text1_14.SuppressMessages = false;
			this._Text1_14.SuppressSelectOnFocus = false;
			this._Text1_14.TabIndex = 11;
			this._Text1_14.Tag = "";
			this._Text1_14.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_14.Enter += new System.EventHandler( this.Text1_Enter );
			this._Text1_14.KeyDown += new System.Windows.Forms.KeyEventHandler( this.Text1_KeyDown );
			this._Text1_14.KeyPress += new System.Windows.Forms.KeyPressEventHandler( this.Text1_KeyPress );
			this._Text1_14.Leave += new System.EventHandler( this.Text1_Leave );
			// 
			// _Text1_13
			// 
			this._Text1_13.AcceptsReturn = true;
			this._Text1_13.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_13.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_13.DataChanged = false;
			this._Text1_13.DataField = "prelen.lndcty";
			this._Text1_13.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_13.HasChangeHistory = false;
			this._Text1_13.HideCaret = false;
			this._Text1_13.IsGridTextBox = false;
			this._Text1_13.KillF7Default = false;
			this._Text1_13.Location = new System.Drawing.Point( 95, 101 );
			this._Text1_13.MaxLength = 0;
			this._Text1_13.Name = "_Text1_13";
			this._Text1_13.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_13.SelectTextOnEnter = true;
			this._Text1_13.Size = new System.Drawing.Size( 200, 23 );
			this._Text1_13.SuppressMessages = false;
			this._Text1_13.SuppressSelectOnFocus = false;
			this._Text1_13.TabIndex = 10;
			this._Text1_13.Tag = "";
			this._Text1_13.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_13.Enter += new System.EventHandler( this.Text1_Enter );
			this._Text1_13.KeyDown += new System.Windows.Forms.KeyEventHandler( this.Text1_KeyDown );
			this._Text1_13.KeyPress += new System.Windows.Forms.KeyPressEventHandler( this.Text1_KeyPress );
			this._Text1_13.Leave += new System.EventHandler( this.Text1_Leave );
			// 
			// _Text1_15
			// 
			this._Text1_15.AcceptsReturn = true;
			this._Text1_15.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_15.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_15.DataChanged = false;
			this._Text1_15.DataField = "prelen.lndzip";
			this._Text1_15.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_15.HasChangeHistory = false;
			this._Text1_15.HideCaret = false;
			this._Text1_15.IsGridTextBox = false;
			this._Text1_15.KillF7Default = false;
			this._Text1_15.Location = new System.Drawing.Point( 205, 128 );
			this._Text1_15.MaxLength = 0;
			this._Text1_15.Name = "_Text1_15";
			this._Text1_15.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_15.SelectTextOnEnter = true;
			this._Text1_15.Size = new System.Drawing.Size( 90, 23 );
			this._Text1_15.SuppressMessages = false;
			this._Text1_15.SuppressSelectOnFocus = false;
			this._Text1_15.TabIndex = 12;
			this._Text1_15.Tag = "";
			this._Text1_15.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_15.Enter += new System.EventHandler( this.Text1_Enter );
			this._Text1_15.KeyDown += new System.Windows.Forms.KeyEventHandler( this.Text1_KeyDown );
			this._Text1_15.KeyPress += new System.Windows.Forms.KeyPressEventHandler( this.Text1_KeyPress );
			this._Text1_15.Leave += new System.EventHandler( this.Text1_Leave );
			// 
			// _Text1_12
			// 
			this._Text1_12.AcceptsReturn = true;
			this._Text1_12.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_12.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_12.DataChanged = false;
			this._Text1_12.DataField = "prelen.lndad2";
			this._Text1_12.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_12.HasChangeHistory = false;
			this._Text1_12.HideCaret = false;
			this._Text1_12.IsGridTextBox = false;
			this._Text1_12.KillF7Default = false;
			this._Text1_12.Location = new System.Drawing.Point( 95, 74 );
			this._Text1_12.MaxLength = 0;
			this._Text1_12.Name = "_Text1_12";
			this._Text1_12.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_12.SelectTextOnEnter = true;
			this._Text1_12.Size = new System.Drawing.Size( 200, 23 );
			this._Text1_12.SuppressMessages = false;
			this._Text1_12.SuppressSelectOnFocus = false;
			this._Text1_12.TabIndex = 9;
			this._Text1_12.Tag = "";
			this._Text1_12.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_12.Enter += new System.EventHandler( this.Text1_Enter );
			this._Text1_12.KeyDown += new System.Windows.Forms.KeyEventHandler( this.Text1_KeyDown );
			this._Text1_12.KeyPress += new System.Windows.Forms.KeyPressEventHandler( this.Text1_KeyPress );
			this._Text1_12.Leave += new System.EventHandler( this.Text1_Leave );
			// 
			// _Text1_11
			// 
			this._Text1_11.AcceptsReturn = true;
			this._Text1_11.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_11.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_11.DataChanged = false;
			this._Text1_11.DataField = "prelen.lndad1";
			this._Text1_11.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_11.HasChangeHistory = false;
			this._Text1_11.HideCaret = false;
			this._Text1_11.IsGridTextBox = false;
			this._Text1_11.KillF7Default = false;
			this._Text1_11.Location = new System.Drawing.Point( 95, 47 );
			this._Text1_11.MaxLength = 0;
			this._Text1_11.Name = "_Text1_11";
			this._Text1_11.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_11.SelectTextOnEnter = true;
			this._Text1_11.Size = new System.Drawing.Size( 200, 23 );
			this._Text1_11.SuppressMessages = false;
			this._Text1_11.SuppressSelectOnFocus = false;
			this._Text1_11.TabIndex = 8;
			this._Text1_11.Tag = "";
			this._Text1_11.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_11.Enter += new System.EventHandler( this.Text1_Enter );
			this._Text1_11.KeyDown += new System.Windows.Forms.KeyEventHandler( this.Text1_KeyDown );
			this._Text1_11.KeyPress += new System.Windows.Forms.KeyPressEventHandler( this.Text1_KeyPress );
			this._Text1_11.Leave += new System.EventHandler( this.Text1_Leave );
			// 
			// _Text1_10
			// 
			this._Text1_10.AcceptsReturn = true;
			this._Text1_10.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_10.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_10.DataChanged = false;
			this._Text1_10.DataField = "prelen.lndnme";
			this._Text1_10.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_10.HasChangeHistory = false;
			this._Text1_10.HideCaret = false;
			this._Text1_10.IsGridTextBox = false;
			this._Text1_10.KillF7Default = false;
			this._Text1_10.Location = new System.Drawing.Point( 95, 20 );
			this._Text1_10.MaxLength = 0;
			this._Text1_10.Name = "_Text1_10";
			this._Text1_10.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_10.SelectTextOnEnter = true;
			this._Text1_10.Size = new System.Drawing.Size( 200, 23 );
			this._Text1_10.SuppressMessages = false;
			this._Text1_10.SuppressSelectOnFocus = false;
			this._Text1_10.TabIndex = 7;
			this._Text1_10.Tag = "";
			this._Text1_10.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_10.Enter += new System.EventHandler( this.Text1_Enter );
			this._Text1_10.KeyDown += new System.Windows.Forms.KeyEventHandler( this.Text1_KeyDown );
			this._Text1_10.KeyPress += new System.Windows.Forms.KeyPressEventHandler( this.Text1_KeyPress );
			this._Text1_10.Leave += new System.EventHandler( this.Text1_Leave );
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add( this._Text1_8 );
			this.groupBox1.Controls.Add( this._Text1_9 );
			this.groupBox1.Controls.Add( this._Text1_7 );
			this.groupBox1.Controls.Add( this._Text1_6 );
			this.groupBox1.Controls.Add( this._Text1_3 );
			this.groupBox1.Controls.Add( this._Text1_2 );
			this.groupBox1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.groupBox1.Location = new System.Drawing.Point( 366, 60 );
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size( 330, 160 );
			this.groupBox1.TabIndex = 1;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Owner";
			// 
			// _Text1_8
			// 
			this._Text1_8.AcceptsReturn = true;
			this._Text1_8.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_8.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_8.DataChanged = false;
			this._Text1_8.DataField = "prelen.ownste";
			this._Text1_8.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_8.HasChangeHistory = false;
			this._Text1_8.HideCaret = false;
			this._Text1_8.IsGridTextBox = false;
			this._Text1_8.KillF7Default = false;
			this._Text1_8.Location = new System.Drawing.Point( 95, 128 );
			this._Text1_8.MaxLength = 0;
			this._Text1_8.Name = "_Text1_8";
			this._Text1_8.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_8.SelectTextOnEnter = true;
			this._Text1_8.Size = new System.Drawing.Size( 40, 23 );
			this._Text1_8.SuppressMessages = false;
			this._Text1_8.SuppressSelectOnFocus = false;
			this._Text1_8.TabIndex = 5;
			this._Text1_8.Tag = "";
			this._Text1_8.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_8.Enter += new System.EventHandler( this.Text1_Enter );
			this._Text1_8.KeyDown += new System.Windows.Forms.KeyEventHandler( this.Text1_KeyDown );
			this._Text1_8.KeyPress += new System.Windows.Forms.KeyPressEventHandler( this.Text1_KeyPress );
			this._Text1_8.Leave += new System.EventHandler( this.Text1_Leave );
			// 
			// _Text1_9
			// 
			this._Text1_9.AcceptsReturn = true;
			this._Text1_9.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_9.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_9.DataChanged = false;
			this._Text1_9.DataField = "prelen.ownzip";
			this._Text1_9.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_9.HasChangeHistory = false;
			this._Text1_9.HideCaret = false;
			this._Text1_9.IsGridTextBox = false;
			this._Text1_9.KillF7Default = false;
			this._Text1_9.Location = new System.Drawing.Point( 205, 128 );
			this._Text1_9.MaxLength = 0;
			this._Text1_9.Name = "_Text1_9";
			this._Text1_9.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_9.SelectTextOnEnter = true;
			this._Text1_9.Size = new System.Drawing.Size( 90, 23 );
			this._Text1_9.SuppressMessages = false;
			this._Text1_9.SuppressSelectOnFocus = false;
			this._Text1_9.TabIndex = 6;
			this._Text1_9.Tag = "";
			this._Text1_9.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_9.Enter += new System.EventHandler( this.Text1_Enter );
			this._Text1_9.KeyDown += new System.Windows.Forms.KeyEventHandler( this.Text1_KeyDown );
			this._Text1_9.KeyPress += new System.Windows.Forms.KeyPressEventHandler( this.Text1_KeyPress );
			this._Text1_9.Leave += new System.EventHandler( this.Text1_Leave );
			// 
			// _Text1_7
			// 
			this._Text1_7.AcceptsReturn = true;
			this._Text1_7.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_7.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_7.DataChanged = false;
			this._Text1_7.DataField = "prelen.owncty";
			this._Text1_7.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_7.HasChangeHistory = false;
			this._Text1_7.HideCaret = false;
			this._Text1_7.IsGridTextBox = false;
			this._Text1_7.KillF7Default = false;
			this._Text1_7.Location = new System.Drawing.Point( 95, 101 );
			this._Text1_7.MaxLength = 0;
			this._Text1_7.Name = "_Text1_7";
			this._Text1_7.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_7.SelectTextOnEnter = true;
			this._Text1_7.Size = new System.Drawing.Size( 200, 23 );
			this._Text1_7.SuppressMessages = false;
			this._Text1_7.SuppressSelectOnFocus = false;
			this._Text1_7.TabIndex = 4;
			this._Text1_7.Tag = "";
			this._Text1_7.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_7.Enter += new System.EventHandler( this.Text1_Enter );
			this._Text1_7.KeyDown += new System.Windows.Forms.KeyEventHandler( this.Text1_KeyDown );
			this._Text1_7.KeyPress += new System.Windows.Forms.KeyPressEventHandler( this.Text1_KeyPress );
			this._Text1_7.Leave += new System.EventHandler( this.Text1_Leave );
			// 
			// _Text1_6
			// 
			this._Text1_6.AcceptsReturn = true;
			this._Text1_6.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_6.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_6.DataChanged = false;
			this._Text1_6.DataField = "prelen.ownad2";
			this._Text1_6.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_6.HasChangeHistory = false;
			this._Text1_6.HideCaret = false;
			this._Text1_6.IsGridTextBox = false;
			this._Text1_6.KillF7Default = false;
			this._Text1_6.Location = new System.Drawing.Point( 95, 74 );
			this._Text1_6.MaxLength = 0;
			this._Text1_6.Name = "_Text1_6";
			this._Text1_6.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_6.SelectTextOnEnter = true;
			this._Text1_6.Size = new System.Drawing.Size( 200, 23 );
			this._Text1_6.SuppressMessages = false;
			this._Text1_6.SuppressSelectOnFocus = false;
			this._Text1_6.TabIndex = 3;
			this._Text1_6.Tag = "";
			this._Text1_6.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_6.Enter += new System.EventHandler( this.Text1_Enter );
			this._Text1_6.KeyDown += new System.Windows.Forms.KeyEventHandler( this.Text1_KeyDown );
			this._Text1_6.KeyPress += new System.Windows.Forms.KeyPressEventHandler( this.Text1_KeyPress );
			this._Text1_6.Leave += new System.EventHandler( this.Text1_Leave );
			// 
			// _Text1_3
			// 
			this._Text1_3.AcceptsReturn = true;
			this._Text1_3.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_3.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_3.DataChanged = false;
			this._Text1_3.DataField = "prelen.ownad1";
			this._Text1_3.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_3.HasChangeHistory = false;
			this._Text1_3.HideCaret = false;
			this._Text1_3.IsGridTextBox = false;
			this._Text1_3.KillF7Default = false;
			this._Text1_3.Location = new System.Drawing.Point( 95, 47 );
			this._Text1_3.MaxLength = 0;
			this._Text1_3.Name = "_Text1_3";
			this._Text1_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_3.SelectTextOnEnter = true;
			this._Text1_3.Size = new System.Drawing.Size( 200, 23 );
			this._Text1_3.SuppressMessages = false;
			this._Text1_3.SuppressSelectOnFocus = false;
			this._Text1_3.TabIndex = 2;
			this._Text1_3.Tag = "";
			this._Text1_3.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_3.Enter += new System.EventHandler( this.Text1_Enter );
			this._Text1_3.KeyDown += new System.Windows.Forms.KeyEventHandler( this.Text1_KeyDown );
			this._Text1_3.KeyPress += new System.Windows.Forms.KeyPressEventHandler( this.Text1_KeyPress );
			this._Text1_3.Leave += new System.EventHandler( this.Text1_Leave );
			// 
			// _Text1_2
			// 
			this._Text1_2.AcceptsReturn = true;
			this._Text1_2.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_2.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_2.DataChanged = false;
			this._Text1_2.DataField = "prelen.ownnme";
			this._Text1_2.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_2.HasChangeHistory = false;
			this._Text1_2.HideCaret = false;
			this._Text1_2.IsGridTextBox = false;
			this._Text1_2.KillF7Default = false;
			this._Text1_2.Location = new System.Drawing.Point( 95, 20 );
			this._Text1_2.MaxLength = 0;
			this._Text1_2.Name = "_Text1_2";
			this._Text1_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_2.SelectTextOnEnter = true;
			this._Text1_2.Size = new System.Drawing.Size( 200, 23 );
			this._Text1_2.SuppressMessages = false;
			this._Text1_2.SuppressSelectOnFocus = false;
			this._Text1_2.TabIndex = 1;
			this._Text1_2.Tag = "";
			this._Text1_2.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_2.Enter += new System.EventHandler( this.Text1_Enter );
			this._Text1_2.KeyDown += new System.Windows.Forms.KeyEventHandler( this.Text1_KeyDown );
			this._Text1_2.KeyPress += new System.Windows.Forms.KeyPressEventHandler( this.Text1_KeyPress );
			this._Text1_2.Leave += new System.EventHandler( this.Text1_Leave );
			// 
			// StatusBar1
			// 
			this.StatusBar1.BackColor = System.Drawing.SystemColors.MenuBar;
			this.StatusBar1.Items.AddRange( new System.Windows.Forms.ToolStripItem[] {
            this.StatuBar1} );
			this.StatusBar1.Location = new System.Drawing.Point( 0, 561 );
			this.StatusBar1.Name = "StatusBar1";
			this.StatusBar1.Size = new System.Drawing.Size( 714, 22 );
			this.StatusBar1.SizingGrip = false;
			this.StatusBar1.TabIndex = 54;
			// 
			// StatuBar1
			// 
			this.StatuBar1.Name = "StatuBar1";
			this.StatuBar1.Size = new System.Drawing.Size( 699, 17 );
			this.StatuBar1.Spring = true;
			this.StatuBar1.Text = "toolStripStatusLabel1";
			this.StatuBar1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _Label1_0
			// 
			this._Label1_0.AutoSize = true;
			this._Label1_0.BackColor = System.Drawing.SystemColors.Control;
			this._Label1_0.Cursor = System.Windows.Forms.Cursors.Default;
			this._Label1_0.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Label1_0.Location = new System.Drawing.Point( 15, 60 );
			this._Label1_0.Name = "_Label1_0";
			this._Label1_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Label1_0.Size = new System.Drawing.Size( 113, 15 );
			this._Label1_0.TabIndex = 31;
			this._Label1_0.Text = "Description of work:";
			// 
			// MainMenu1
			// 
			this.MainMenu1.BackColor = System.Drawing.SystemColors.MenuBar;
			this.MainMenu1.Items.AddRange( new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_File,
            this.Mnu_Help} );
			this.MainMenu1.Location = new System.Drawing.Point( 0, 0 );
			this.MainMenu1.Name = "MainMenu1";
			this.MainMenu1.Size = new System.Drawing.Size( 714, 24 );
			this.MainMenu1.TabIndex = 53;
			// 
			// Mnu_File
			// 
			this.Mnu_File.BackColor = System.Drawing.SystemColors.Control;
			this.Mnu_File.DropDownItems.AddRange( new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_New,
            this.Mnu_Save,
            this.toolStripSeparator1,
            this.Mnu_Exit} );
			this.Mnu_File.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Mnu_File.Name = "Mnu_File";
			this.Mnu_File.Size = new System.Drawing.Size( 37, 20 );
			this.Mnu_File.Text = "&File";
			// 
			// Mnu_New
			// 
			this.Mnu_New.Name = "Mnu_New";
			this.Mnu_New.ShortcutKeys = (System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N);
			this.Mnu_New.Size = new System.Drawing.Size( 141, 22 );
			this.Mnu_New.Text = "&New";
			this.Mnu_New.Click += new System.EventHandler( this.Mnu_New_Click );
			// 
			// Mnu_Save
			// 
			this.Mnu_Save.Name = "Mnu_Save";
			this.Mnu_Save.ShortcutKeys = (System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S);
			this.Mnu_Save.Size = new System.Drawing.Size( 141, 22 );
			this.Mnu_Save.Text = "&Save";
			this.Mnu_Save.Click += new System.EventHandler( this.Mnu_Save_Click );
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size( 138, 6 );
			// 
			// Mnu_Exit
			// 
			this.Mnu_Exit.Name = "Mnu_Exit";
			this.Mnu_Exit.Size = new System.Drawing.Size( 141, 22 );
			this.Mnu_Exit.Text = "E&xit";
			this.Mnu_Exit.Click += new System.EventHandler( this.Mnu_Exit_Click );
			// 
			// Mnu_Help
			// 
			this.Mnu_Help.BackColor = System.Drawing.SystemColors.Control;
			this.Mnu_Help.DropDownItems.AddRange( new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_AboutHelp} );
			this.Mnu_Help.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Mnu_Help.Name = "Mnu_Help";
			this.Mnu_Help.Size = new System.Drawing.Size( 44, 20 );
			this.Mnu_Help.Text = "&Help";
			// 
			// Mnu_AboutHelp
			// 
			this.Mnu_AboutHelp.Name = "Mnu_AboutHelp";
			this.Mnu_AboutHelp.ShortcutKeys = System.Windows.Forms.Keys.F1;
			this.Mnu_AboutHelp.Size = new System.Drawing.Size( 201, 22 );
			this.Mnu_AboutHelp.Text = "&About This Window ";
			this.Mnu_AboutHelp.Click += new System.EventHandler( this.Mnu_AboutHelp_Click );
			// 
			// _Text1_1
			// 
			this._Text1_1.AcceptsReturn = true;
			this._Text1_1.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_1.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_1.DataChanged = false;
			this._Text1_1.DataField = "prelen.dscrpt";
			this._Text1_1.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_1.HasChangeHistory = false;
			this._Text1_1.HideCaret = false;
			this._Text1_1.IsGridTextBox = false;
			this._Text1_1.KillF7Default = false;
			this._Text1_1.Location = new System.Drawing.Point( 17, 81 );
			this._Text1_1.MaxLength = 0;
			this._Text1_1.Multiline = true;
			this._Text1_1.Name = "_Text1_1";
			this._Text1_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_1.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this._Text1_1.SelectTextOnEnter = false;
			this._Text1_1.Size = new System.Drawing.Size( 329, 138 );
			this._Text1_1.SuppressMessages = false;
			this._Text1_1.SuppressSelectOnFocus = false;
			this._Text1_1.TabIndex = 0;
			this._Text1_1.Tag = "ND";
			this._Text1_1.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_1.Enter += new System.EventHandler( this.Text1_Enter );
			this._Text1_1.KeyDown += new System.Windows.Forms.KeyEventHandler( this.Text1_KeyDown );
			this._Text1_1.KeyPress += new System.Windows.Forms.KeyPressEventHandler( this.Text1_KeyPress );
			this._Text1_1.Leave += new System.EventHandler( this.Text1_Leave );
			// 
			// PreLienInformation
			// 
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size( 714, 583 );
			this.Controls.Add( this.mbToolBar1 );
			this.Controls.Add( this._Text1_0 );
			this.Controls.Add( this.groupBox5 );
			this.Controls.Add( this.groupBox4 );
			this.Controls.Add( this.groupBox3 );
			this.Controls.Add( this.groupBox2 );
			this.Controls.Add( this.groupBox1 );
			this.Controls.Add( this.StatusBar1 );
			this.Controls.Add( this._Btn_Wnd_0 );
			this.Controls.Add( this._Label1_0 );
			this.Controls.Add( this.MainMenu1 );
			this.Controls.Add( this._Text1_1 );
			this.Cursor = System.Windows.Forms.Cursors.Default;
			this.Font = new System.Drawing.Font( "Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.HelpContextID = 615;
			this.Icon = global::ZalriRix.MasterBuilder.Properties.Resources.ProductIcon;
			this.Location = new System.Drawing.Point( 103, 72 );
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PreLienInformation";
			this.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Tag = "PreLienInformation";
			this.Text = "Pre-Lien Information";
			this.Closed += new System.EventHandler( this.PreLienInformation_Closed );
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler( this.PreLienInformation_FormClosing );
			this.Load += new System.EventHandler( this.PreLienInformation_Load );
			this.Shown += new System.EventHandler( this.PreLienInformation_Shown );
			this.groupBox5.ResumeLayout( false );
			this.groupBox5.PerformLayout();
			this.groupBox4.ResumeLayout( false );
			this.groupBox4.PerformLayout();
			this.groupBox3.ResumeLayout( false );
			this.groupBox3.PerformLayout();
			this.groupBox2.ResumeLayout( false );
			this.groupBox2.PerformLayout();
			this.groupBox1.ResumeLayout( false );
			this.groupBox1.PerformLayout();
			this.StatusBar1.ResumeLayout( false );
			this.StatusBar1.PerformLayout();
			this.MainMenu1.ResumeLayout( false );
			this.MainMenu1.PerformLayout();
			this.ResumeLayout( false );
			this.PerformLayout();

		}
		private void InitializeLabel1()
		{
			this.Label1[0] = _Label1_0;
		}
		private void InitializeText1()
		{
			// Slot 0 is the hidden, disabled box bound to prelen.recnum that carries the record
			// key; slot 1 is the multiline description.
			this.Text1[0] = _Text1_0;
			this.Text1[1] = _Text1_1;
			this.Text1[31] = _Text1_31;
			this.Text1[30] = _Text1_30;
			this.Text1[29] = _Text1_29;
			this.Text1[28] = _Text1_28;
			this.Text1[27] = _Text1_27;
			this.Text1[26] = _Text1_26;
			this.Text1[15] = _Text1_15;
			this.Text1[20] = _Text1_20;
			this.Text1[18] = _Text1_18;
			this.Text1[25] = _Text1_25;
			this.Text1[24] = _Text1_24;
			this.Text1[23] = _Text1_23;
			this.Text1[22] = _Text1_22;
			this.Text1[21] = _Text1_21;
			this.Text1[19] = _Text1_19;
			this.Text1[17] = _Text1_17;
			this.Text1[16] = _Text1_16;
			this.Text1[5] = _Text1_5;
			this.Text1[4] = _Text1_4;
			this.Text1[14] = _Text1_14;
			this.Text1[13] = _Text1_13;
			this.Text1[12] = _Text1_12;
			this.Text1[11] = _Text1_11;
			this.Text1[10] = _Text1_10;
			this.Text1[9] = _Text1_9;
			this.Text1[8] = _Text1_8;
			this.Text1[7] = _Text1_7;
			this.Text1[6] = _Text1_6;
			this.Text1[3] = _Text1_3;
			this.Text1[2] = _Text1_2;
		}
		private void InitializeBtn_Wnd()
		{
			this.Btn_Wnd[0] = _Btn_Wnd_0;
		}
		#endregion

		#region event callback procedures

		/// <summary>
		/// Dispatches toolbar clicks by the button's Name; names other than btnSave and btnNew are
		/// ignored. The cast holds because ConfigureToolBar wires this handler only to
		/// ToolStripButton items.
		/// </summary>
		private void Btn_Cmd_Click( System.Object eventSender, System.EventArgs eventArgs )
		{
			string uRLIndex = ( ( System.Windows.Forms.ToolStripButton ) eventSender ).Name;
			switch ( uRLIndex )
			{
				case "btnSave":
					{

						Mnu_Save_Click( Mnu_Save, eventArgs );

						break;
					}
				case "btnNew":
					{

						Mnu_New_Click( Mnu_New, eventArgs );

						break;
					}
				default:
					{
						break;
					}
			}
		}

		/// <summary>
		/// Keeps only the save, separator and new items, then wires handlers to buttons only, so
		/// the separator gets none. Load calls it once; a second call would attach each handler
		/// twice.
		/// </summary>
		private void ConfigureToolBar()
		{
			this.mbToolBar1.RemoveAllCommandButtonsExcept(
				new string[]
				{
					"btnSave", 
					"btnSaveSeparator", 
					"btnNew"
				}
			);
			foreach ( System.Windows.Forms.ToolStripItem btn in this.mbToolBar1.toolStrip_CommandButtons.Items )
			{
				if ( btn is System.Windows.Forms.ToolStripButton )
				{
					btn.Click += new System.EventHandler( this.Btn_Cmd_Click );
					btn.MouseEnter += new System.EventHandler( this.Btn_Cmd_MouseEnter );
					btn.MouseLeave += new System.EventHandler( this.Btn_Cmd_MouseLeave );
				}
			}
		}
		

		private void Btn_Cmd_MouseEnter( System.Object eventSender, System.EventArgs eventArgs )
		{
			LstFcs = -1;
		}

		private void Btn_Cmd_MouseLeave( System.Object eventSender, System.EventArgs eventArgs )
		{
			LstFcs = 0;
		}

		private void Btn_Wnd_Click( System.Object eventSender, System.EventArgs eventArgs )
		{


			// Maps the clicked lookup button to the text box at the same index, so Btn_Wnd[0]
			// passes Text1[0] to Frm_Wnd_Clk.
			ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Wnd_Clk( Text1[System.Array.IndexOf(Btn_Wnd, eventSender)], ref Changes );
		}

		private void Btn_Wnd_MouseEnter( System.Object eventSender, System.EventArgs eventArgs )
		{
			LstFcs = -1;
		}

		private void Btn_Wnd_MouseLeave( System.Object eventSender, System.EventArgs eventArgs )
		{
			LstFcs = 0;
		}

		/// <summary>
		/// Sets the table name, caption and toolbar before Frm_Frm_Lod and before displaying the
		/// record. Filling the boxes can change Changes, which is why it is reset to 0 last.
		/// </summary>
		private void PreLienInformation_Load( System.Object eventSender, System.EventArgs eventArgs )
		{

			using ( NorveTor.SQL.Connection dbCn = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection() )
			{
				// Dbs_Dsp_Rcd is called with 0 and empty values for these locals.
				int dbCh = 0;
				string Lk1 = string.Empty;
				int Gx = 0;
				ThsFle = "prelen";
				formBasicCaption = this.Text;
				ConfigureToolBar();
				ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Frm_Lod( ref Changes, ThsFle, this, false );

				Text1[0].Text = mcurJobRecNum.ToString();
				// A nonzero result from the display call locks the key box against editing.
				if ( ZalriRix.MasterBuilder.Data.DBFunctions.Dbs_Dsp_Rcd( dbCn, ref PrvRcd, ref LstRcd, ref Changes, Gx, "prelen", mcurJobRecNum, this, Lk1, ref dbCh ) != 0 )
				{
					Text1[0].Enabled = false;
					Text1[0].ReadOnly = true;
				}
				// Pairs each group's state box with its zip box: 8/9 owner, 14/15 lender, 18/19
				// contractor, 24/25 subcontractor, 30/31 contracted-by.
				ZalriRix.MasterBuilder.UIManagement.FormManager.AdjustStateAndZipCodeTextboxForCanada( Text1[8], Text1[9] );
				ZalriRix.MasterBuilder.UIManagement.FormManager.AdjustStateAndZipCodeTextboxForCanada( Text1[14], Text1[15] );
				ZalriRix.MasterBuilder.UIManagement.FormManager.AdjustStateAndZipCodeTextboxForCanada( Text1[18], Text1[19] );
				ZalriRix.MasterBuilder.UIManagement.FormManager.AdjustStateAndZipCodeTextboxForCanada( Text1[24], Text1[25] );
				ZalriRix.MasterBuilder.UIManagement.FormManager.AdjustStateAndZipCodeTextboxForCanada( Text1[30], Text1[31] );
				//reset the changes flag
				Changes = 0;
			}
		}

		/// <summary>
		/// Prompts only for user, shutdown and task-manager closes; other close reasons pass
		/// through unchanged. Cancel keeps the form open. Yes saves and keeps it open if Changes is
		/// still nonzero, meaning the save did not complete. Any other answer closes without
		/// saving. If the answer matches neither case, the incoming Cancel value is kept.
		/// </summary>
		private void PreLienInformation_FormClosing( System.Object eventSender, System.Windows.Forms.FormClosingEventArgs eventArgs )
		{
			System.Windows.Forms.CloseReason Option = eventArgs.CloseReason;
			if ( Option == System.Windows.Forms.CloseReason.WindowsShutDown || Option == System.Windows.Forms.CloseReason.UserClosing || Option == System.Windows.Forms.CloseReason.TaskManagerClosing )
			{

				short Cancel = eventArgs.Cancel ? ( short ) 1 : ( short ) 0;
				switch ( ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Ext_Msg( Changes ) )
				{
					case (int)System.Windows.Forms.DialogResult.Cancel:
						Cancel = 1;
						break;
					case (int)System.Windows.Forms.DialogResult.Yes:
						Mnu_Save_Click( Mnu_Save, eventArgs );
						if ( Changes != 0 )
						{
							Cancel = 1;
						}
						break;
				} eventArgs.Cancel =  (Cancel == 0) ? false : true;
			}
		}

		private void PreLienInformation_Closed( System.Object eventSender, System.EventArgs eventArgs )
		{

			//dereference the form
			ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Unl_Glb( this );
		}

		/// <summary>
		/// Opens help at HelpContextID, which the designer sets to 615.
		/// </summary>
		public void Mnu_AboutHelp_Click( System.Object eventSender, System.EventArgs eventArgs )
		{

			using ( ZalriRix.HelpViewer.HelpManager hh = new ZalriRix.HelpViewer.HelpManager( ZalriRix.HelpViewer.HelpSystem.RalviZo, ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition() ) )
			{
				hh.ShowHelp( HelpContextID );
			}
		}

		/// <summary>
		/// Uses the same prompt as FormClosing. Cancel returns without closing. Yes saves first and
		/// stays open if Changes is still nonzero. Any other answer closes.
		/// </summary>
		public void Mnu_Exit_Click( System.Object eventSender, System.EventArgs eventArgs )
		{
			switch ( ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Ext_Msg( Changes ) )
			{
				case (int)System.Windows.Forms.DialogResult.Cancel:
					return;
				case (int)System.Windows.Forms.DialogResult.Yes:
					Mnu_Save_Click( Mnu_Save, eventArgs );
					if ( Changes != 0 )
					{
						return;
					}
					break;
			}

			this.Close();
		}

		/// <summary>
		/// Clears boxes 1 through 31 but keeps Text1[0], so the next save writes to the same record
		/// number. Only boxes that held text are flagged DataChanged and raise Changes; for
		/// example, if only Text1[2] had text, only it is flagged, so its blank value gets saved.
		/// </summary>
		public void Mnu_New_Click( System.Object eventSender, System.EventArgs eventArgs )
		{
			//  It's a new record
			for ( int i = 1; i <= Text1.Length - 1; i++ )
			{
				if ( Text1[ i ].Text != "" )
				{
					Changes = -1;
					Text1[ i ].DataChanged = true;
				}
				Text1[ i ].Text = "";
			}
		}

		/// <summary>
		/// Returns early when Sec_Msg reports true for the current user and PmSave, or when
		/// Frm_Vfy_Txt returns 0. An existence check on recnum then chooses insert or update, and a
		/// new record is seeded with recnum and _idref. SaveField appends a value for each nested
		/// control into dbData. On SQLException the error is logged and shown and Changes stays
		/// set. On success Changes is reset, so Mnu_Exit_Click closes without prompting.
		/// </summary>
		public void Mnu_Save_Click( System.Object eventSender, System.EventArgs eventArgs )
		{
			using ( NorveTor.SQL.Connection dbCn = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection() )
			{
				string dbTyp = string.Empty;
				decimal X1;
				X1 = 0;
				if ( ZalriRix.MasterBuilder.UserMessages.MessageStrings.Sec_Msg( GlobalConstants.CurUsr, GlobalConstants.PmSave ) )
				{
					return;
				}
				X1 = ZalriRix.StringUtilities.MBString.Str_Num_Val( Text1[ 0 ].Text );
				if ( ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Vfy_Txt( this, X1 ) == 0 )
				{
					return;
				}
				Text1[ 0 ].Enabled = false;
				bool isNewRecord;
				isNewRecord = !ZalriRix.DataAccess.MiddleMan.RecordExists( dbCn, ThsFle, X1.ToString(), "recnum" );
				List<ZalriRix.DataAccess.RecordDataInfo> dbData = new List<ZalriRix.DataAccess.RecordDataInfo>();

				if ( isNewRecord )
				{
					//Add Record to Database & Get Record
					dbData.Add( new ZalriRix.DataAccess.RecordDataInfo( "recnum", X1.ToString() ) );
					dbData.Add( new ZalriRix.DataAccess.RecordDataInfo( "_idref", jobIdRef ) );
				}

				List<System.Windows.Forms.Control> cts = new List<System.Windows.Forms.Control>();
				ZalriRix.MasterBuilder.CodePort.ControlArrays.GetNestedChildControls( this, cts );
				foreach ( System.Windows.Forms.Control ct in cts )
				{
					ZalriRix.MasterBuilder.Data.DBFunctions.SaveField( ct, isNewRecord, ThsFle, ref dbData );
				}

				try
				{
					using ( NorveTor.SQL.Transaction tc = dbCn.BeginTransaction() )
					{
						if ( isNewRecord  )
						{
							ZalriRix.DataAccess.MiddleMan.AddNewChildRecord( tc, ThsFle, dbData );
						}
						else
						{
							ZalriRix.DataAccess.MiddleMan.IsUpdatedRecord( tc, ThsFle, dbData, X1.ToString(), "recnum" );
						}
					tc.Commit(); }
				}
				catch ( NorveTor.SQL.Exceptions.SQLException ex )
				{
					Sage.Diagnostics.Log.Exception( ex, "", "" );
					ZalriRix.MasterBuilder.UserMessages.MessageStrings.ShowSQLErrorMessage( ex.Message );
					return;
				}

				Changes = 0;
				this.Mnu_Exit_Click( Mnu_Exit, eventArgs );
			}
		}

		/// <summary>
		/// Resets LstFcs because focus reached a text box by keyboard or click, then lets
		/// Frm_Txt_Gfc handle the focus for that box.
		/// </summary>
		private void Text1_Enter( System.Object eventSender, System.EventArgs eventArgs )
		{
			LstFcs = 0;
			ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Txt_Gfc( ref Changes, Text1[System.Array.IndexOf(Text1, eventSender)] );
		}

		private void Text1_KeyDown( System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs )
		{
			int KeyCode = (int) eventArgs.KeyCode;
			// Modifier bits sit above the low 16 bits of KeyData. Ctrl+S is 131072 + 83 = 131155,
			// and dividing by 65536 gives 2; Shift alone gives 1 and Alt gives 4.
			int Shift = (int) eventArgs.KeyData / 65536;
			LstFcs = 0;
			ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Key_Dwn( Text1[System.Array.IndexOf(Text1, eventSender)], KeyCode, Shift, ref Changes );
		}

		private void Text1_KeyPress( System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs )
		{
			// Frm_Txt_Lng may rewrite KeyAscii. A 0 marks the key as handled, and any other value
			// is written back so the replacement character is the one typed.
			int KeyAscii = eventArgs.KeyChar;
			ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Txt_Lng( ref Changes, ref KeyAscii, Text1[System.Array.IndexOf(Text1, eventSender)] );
			if ( KeyAscii == 0 )
			{
				eventArgs.Handled = true;
			}
			eventArgs.KeyChar = Convert.ToChar( KeyAscii );
		}

		/// <summary>
		/// Clicking a command or lookup button sets LstFcs to -1 first, so the leave check
		/// Frm_Txt_Lfc is skipped once and the flag goes back to 0.
		/// </summary>
		private void Text1_Leave( System.Object eventSender, System.EventArgs eventArgs )
		{
			int cancel = 0;
			if ( LstFcs == -1 )
			{
				LstFcs = 0;
				return;
			}
			if ( LstFcs == 0 )
			{
				cancel = ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Txt_Lfc( Text1[System.Array.IndexOf(Text1, eventSender)] );
			}
		}

		/// <summary>
		/// Builds the title from the caption saved in Load, using the current width, font and box
		/// flags. Select(0, 0) puts the caret at the start of the description without selecting its
		/// text.
		/// </summary>
		private void PreLienInformation_Shown( object sender, EventArgs e )
		{
			this.Text = FormManager.GetDynamicWindowTitle( formBasicCaption, Width, Font, ControlBox, MinimizeBox, MaximizeBox );
			_Text1_1.Select( 0, 0 );
		}

		#endregion

	}
}
