/*
 * Collects the bid date and vendor filter for a bid request report, and writes them into static
 * fields on CodedReports.EstimatingReports. When the form is shown, it resets those fields. If the
 * report selection names one positive record number, it also fills the bid date box from that
 * record. Two radio buttons switch between a vendor type range (Text1[2] to Text2) and an "In
 * List" vendor list (Text1[3]), and choosing one clears and disables the other. OK stores the
 * entered values and Cancel stores "-1" as the bid date before closing. Key, focus and lookup
 * handling is passed to FormManager helpers, which share the Changes counter.
 */
using System;
using System.Windows.Forms;
using PelraRo.Common;
using PelraRo.Data;
using PelraRo.Common.Licensing;
using System.Drawing;
using ZalriRix.DataAccess;
using ZalriRix.HelpManagement;
using ZalriRix.LicensingHelper;
using ZalriRix.Messaging;
using ZalriRix.SageID;
using ZalriRix.SpsWrapper;
using ZalriRix.BusinessLogic;
using ZalriRix.MasterBuilder.Reporting;
using ZalriRix.Reporting;
using ZalriRix.MasterBuilder.UIManagement;
using System.Diagnostics;
using ZalriRix.StringUtilities;
using ZalriRix.MasterBuilder.CodePort.Controls;
using NorveTor.HostingFramework.Proxy;
using CodedReports = ZalriRix.MasterBuilder.Reporting.CodedReports;


namespace ZalriRix.MasterBuilder.Forms.Estimating
{
	internal class BidRequest : VbxForm
	{
		
		#region "Upgrade Support "
		private string formBasicCaption = string.Empty;		
		private static BidRequest m_vb6FormDefInstance;
		/// <summary>
		/// Set only while the DefInstance getter runs, so the constructor registers the object
		/// being built as the default instance.
		/// </summary>
		private static bool m_InitializingDefInstance;

		/// <summary>
		/// Builds a new form when none exists or the stored one is disposed; the setter replaces
		/// the instance without any check.
		/// </summary>
		public static BidRequest DefInstance
		{
			get
			{
				if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
				{
					m_InitializingDefInstance = true;
					m_vb6FormDefInstance = new BidRequest();
					m_InitializingDefInstance = false;
					m_vb6FormDefInstance.mHasDefInstance=true;
				}
				return m_vb6FormDefInstance;
			}
			set
			{
				m_vb6FormDefInstance = value;
			}
		}

		/// <summary>
		/// Registers itself as default instance only when none exists and it is being built by
		/// DefInstance or is the entry point's declaring type; any exception from that reflection
		/// check is swallowed.
		/// </summary>
		public BidRequest()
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
					catch
					{
					}
				}
			}
            //This call is required by the Windows Form Designer.
            isInitializingComponent = true;
			// isInitializingComponent stays true here so Option1_CheckedChanged ignores the
			// Checked = true that the designer code sets on _Option1_1.
			InitializeComponent();
            isInitializingComponent = false;
            //The Label1 array within the form designer map to an array here.
            InitializeLabel1();
            InitializeBtn_Cmd();
            InitializeOption1();
            InitializeText1();
		}

		//Form overrides dispose to clean up the component list.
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

		//NOTE: The following procedure is required by the Windows Form Designer
		//It can be modified using the Windows Form Designer.  
		//Do not modify it using the code editor.
		
		#endregion
		#region "Windows Form Designer generated code "
		[System.Diagnostics.DebuggerStepThrough()]
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BidRequest));
            this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.Btn_Wnd2 = new System.Windows.Forms.Button();
            this.Btn_Wnd1 = new System.Windows.Forms.Button();
            this.Cmd_Pck = new System.Windows.Forms.Button();
            this._Text1_1 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_3 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this.Text2 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Option1_2 = new System.Windows.Forms.RadioButton();
            this._Option1_1 = new System.Windows.Forms.RadioButton();
            this._Btn_Cmd_1 = new System.Windows.Forms.Button();
            this._Btn_Cmd_2 = new System.Windows.Forms.Button();
            this._Text1_2 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this.Label4 = new System.Windows.Forms.Label();
            this._Label1_2 = new System.Windows.Forms.Label();
            this._Label1_1 = new System.Windows.Forms.Label();
            this._Label1_0 = new System.Windows.Forms.Label();
            this.StatusBar1 = new System.Windows.Forms.StatusStrip();
            this.StatuBar1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.StatusBar1.SuspendLayout();
            this.SuspendLayout();
            // 
            // Btn_Wnd2
            // 
            this.Btn_Wnd2.BackColor = System.Drawing.SystemColors.Control;
            this.Btn_Wnd2.Cursor = System.Windows.Forms.Cursors.Default;
            this.Btn_Wnd2.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.Btn_Wnd2.FlatAppearance.BorderSize = 0;
            this.Btn_Wnd2.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
            this.Btn_Wnd2.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
            this.Btn_Wnd2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Btn_Wnd2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Btn_Wnd2.Image = ((System.Drawing.Image)(resources.GetObject("Btn_Wnd2.Image")));
            this.Btn_Wnd2.Location = new System.Drawing.Point(334, 165);
            this.Btn_Wnd2.Name = "Btn_Wnd2";
            this.Btn_Wnd2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Btn_Wnd2.Size = new System.Drawing.Size(20, 23);
            this.Btn_Wnd2.TabIndex = 14;
            this.Btn_Wnd2.TabStop = false;
            this.ToolTip1.SetToolTip(this.Btn_Wnd2, "Display lookup window");
            this.Btn_Wnd2.UseVisualStyleBackColor = false;
            this.Btn_Wnd2.Click += new System.EventHandler(this.Btn_Wnd2_Click);
            // 
            // Btn_Wnd1
            // 
            this.Btn_Wnd1.BackColor = System.Drawing.SystemColors.Control;
            this.Btn_Wnd1.Cursor = System.Windows.Forms.Cursors.Default;
            this.Btn_Wnd1.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.Btn_Wnd1.FlatAppearance.BorderSize = 0;
            this.Btn_Wnd1.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
            this.Btn_Wnd1.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
            this.Btn_Wnd1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Btn_Wnd1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Btn_Wnd1.Image = ((System.Drawing.Image)(resources.GetObject("Btn_Wnd1.Image")));
            this.Btn_Wnd1.Location = new System.Drawing.Point(204, 165);
            this.Btn_Wnd1.Name = "Btn_Wnd1";
            this.Btn_Wnd1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Btn_Wnd1.Size = new System.Drawing.Size(20, 23);
            this.Btn_Wnd1.TabIndex = 13;
            this.Btn_Wnd1.TabStop = false;
            this.ToolTip1.SetToolTip(this.Btn_Wnd1, "Display lookup window");
            this.Btn_Wnd1.UseVisualStyleBackColor = false;
            this.Btn_Wnd1.Click += new System.EventHandler(this.Btn_Wnd1_Click);
            // 
            // Cmd_Pck
            // 
            this.Cmd_Pck.BackColor = System.Drawing.SystemColors.Control;
            this.Cmd_Pck.Cursor = System.Windows.Forms.Cursors.Default;
            this.Cmd_Pck.Enabled = false;
            this.Cmd_Pck.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.Cmd_Pck.FlatAppearance.BorderSize = 0;
            this.Cmd_Pck.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
            this.Cmd_Pck.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
            this.Cmd_Pck.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Cmd_Pck.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Cmd_Pck.Image = global::ZalriRix.MasterBuilder.Properties.Resources.Lookup;
            this.Cmd_Pck.Location = new System.Drawing.Point(334, 227);
            this.Cmd_Pck.Name = "Cmd_Pck";
            this.Cmd_Pck.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Cmd_Pck.Size = new System.Drawing.Size(20, 23);
            this.Cmd_Pck.TabIndex = 12;
            this.Cmd_Pck.TabStop = false;
            this.ToolTip1.SetToolTip(this.Cmd_Pck, "Display picklist window");
            this.Cmd_Pck.UseVisualStyleBackColor = false;
            this.Cmd_Pck.Click += new System.EventHandler(this.Cmd_Pck_Click);
            // 
            // _Text1_1
            // 
            this._Text1_1.AcceptsReturn = true;
            this._Text1_1.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_1.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_1.DataChanged = false;
            this._Text1_1.DataField = "actrec.biddte";
            this._Text1_1.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_1.HasChangeHistory = false;
            this._Text1_1.HideCaret = false;
            this._Text1_1.IsGridTextBox = false;
            this._Text1_1.KillF7Default = false;
            this._Text1_1.Location = new System.Drawing.Point(104, 97);
            this._Text1_1.MaxLength = 0;
            this._Text1_1.Name = "_Text1_1";
            this._Text1_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_1.SelectTextOnEnter = true;
            this._Text1_1.Size = new System.Drawing.Size(230, 23);
            this._Text1_1.SuppressMessages = false;
            this._Text1_1.SuppressSelectOnFocus = false;
            this._Text1_1.TabIndex = 0;
            this._Text1_1.Tag = "ND";
            this._Text1_1.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_1.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_1.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_3
            // 
            this._Text1_3.AcceptsReturn = true;
            this._Text1_3.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_3.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_3.DataChanged = false;
            this._Text1_3.DataField = "mscfld.vndlst";
            this._Text1_3.Enabled = false;
            this._Text1_3.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_3.HasChangeHistory = false;
            this._Text1_3.HideCaret = false;
            this._Text1_3.IsGridTextBox = false;
            this._Text1_3.KillF7Default = false;
            this._Text1_3.Location = new System.Drawing.Point(104, 227);
            this._Text1_3.MaxLength = 0;
            this._Text1_3.Name = "_Text1_3";
            this._Text1_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_3.SelectTextOnEnter = true;
            this._Text1_3.Size = new System.Drawing.Size(230, 23);
            this._Text1_3.SuppressMessages = false;
            this._Text1_3.SuppressSelectOnFocus = false;
            this._Text1_3.TabIndex = 5;
            this._Text1_3.Tag = "ND";
            this._Text1_3.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_3.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_3.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_3.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // Text2
            // 
            this.Text2.AcceptsReturn = true;
            this.Text2.BackColor = System.Drawing.SystemColors.Window;
            this.Text2.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.Text2.DataChanged = false;
            this.Text2.DataField = "actpay.vndtyp";
            this.Text2.ForeColor = System.Drawing.SystemColors.WindowText;
            this.Text2.HasChangeHistory = false;
            this.Text2.HideCaret = false;
            this.Text2.IsGridTextBox = false;
            this.Text2.KillF7Default = false;
            this.Text2.Location = new System.Drawing.Point(234, 165);
            this.Text2.MaxLength = 0;
            this.Text2.Name = "Text2";
            this.Text2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Text2.SelectTextOnEnter = true;
            this.Text2.Size = new System.Drawing.Size(100, 23);
            this.Text2.SuppressMessages = false;
            this.Text2.SuppressSelectOnFocus = false;
            this.Text2.TabIndex = 4;
            this.Text2.Tag = "ND";
            this.Text2.UnderlineColor = System.Drawing.Color.Red;
            this.Text2.Enter += new System.EventHandler(this.Text2_Enter);
            this.Text2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text2_KeyDown);
            this.Text2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text2_KeyPress);
            this.Text2.Leave += new System.EventHandler(this.Text2_Leave);
            // 
            // _Option1_2
            // 
            this._Option1_2.AutoSize = true;
            this._Option1_2.BackColor = System.Drawing.SystemColors.Control;
            this._Option1_2.Cursor = System.Windows.Forms.Cursors.Default;
            this._Option1_2.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Option1_2.Location = new System.Drawing.Point(34, 202);
            this._Option1_2.Name = "_Option1_2";
            this._Option1_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Option1_2.Size = new System.Drawing.Size(69, 19);
            this._Option1_2.TabIndex = 2;
            this._Option1_2.TabStop = true;
            this._Option1_2.Text = "Vendor#";
            this._Option1_2.UseVisualStyleBackColor = false;
            this._Option1_2.CheckedChanged += new System.EventHandler(this.Option1_CheckedChanged);
            // 
            // _Option1_1
            // 
            this._Option1_1.AutoSize = true;
            this._Option1_1.BackColor = System.Drawing.SystemColors.Control;
            this._Option1_1.Checked = true;
            this._Option1_1.Cursor = System.Windows.Forms.Cursors.Default;
            this._Option1_1.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Option1_1.Location = new System.Drawing.Point(34, 140);
            this._Option1_1.Name = "_Option1_1";
            this._Option1_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Option1_1.Size = new System.Drawing.Size(90, 19);
            this._Option1_1.TabIndex = 1;
            this._Option1_1.TabStop = true;
            this._Option1_1.Text = "Vendor Type";
            this._Option1_1.UseVisualStyleBackColor = false;
            this._Option1_1.CheckedChanged += new System.EventHandler(this.Option1_CheckedChanged);
            // 
            // _Btn_Cmd_1
            // 
            this._Btn_Cmd_1.BackColor = System.Drawing.SystemColors.Control;
            this._Btn_Cmd_1.Cursor = System.Windows.Forms.Cursors.Default;
            this._Btn_Cmd_1.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Btn_Cmd_1.Location = new System.Drawing.Point(296, 270);
            this._Btn_Cmd_1.Name = "_Btn_Cmd_1";
            this._Btn_Cmd_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Btn_Cmd_1.Size = new System.Drawing.Size(80, 25);
            this._Btn_Cmd_1.TabIndex = 7;
            this._Btn_Cmd_1.Text = "Cancel";
            this._Btn_Cmd_1.UseVisualStyleBackColor = true;
            this._Btn_Cmd_1.Click += new System.EventHandler(this.Btn_Cmd_Click);
            // 
            // _Btn_Cmd_2
            // 
            this._Btn_Cmd_2.BackColor = System.Drawing.SystemColors.Control;
            this._Btn_Cmd_2.Cursor = System.Windows.Forms.Cursors.Default;
            this._Btn_Cmd_2.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Btn_Cmd_2.Location = new System.Drawing.Point(212, 270);
            this._Btn_Cmd_2.Name = "_Btn_Cmd_2";
            this._Btn_Cmd_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Btn_Cmd_2.Size = new System.Drawing.Size(80, 25);
            this._Btn_Cmd_2.TabIndex = 6;
            this._Btn_Cmd_2.Text = "OK";
            this._Btn_Cmd_2.UseVisualStyleBackColor = true;
            this._Btn_Cmd_2.Click += new System.EventHandler(this.Btn_Cmd_Click);
            // 
            // _Text1_2
            // 
            this._Text1_2.AcceptsReturn = true;
            this._Text1_2.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_2.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_2.DataChanged = false;
            this._Text1_2.DataField = "actpay.vndtyp";
            this._Text1_2.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_2.HasChangeHistory = false;
            this._Text1_2.HideCaret = false;
            this._Text1_2.IsGridTextBox = false;
            this._Text1_2.KillF7Default = false;
            this._Text1_2.Location = new System.Drawing.Point(104, 165);
            this._Text1_2.MaxLength = 0;
            this._Text1_2.Name = "_Text1_2";
            this._Text1_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_2.SelectTextOnEnter = true;
            this._Text1_2.Size = new System.Drawing.Size(100, 23);
            this._Text1_2.SuppressMessages = false;
            this._Text1_2.SuppressSelectOnFocus = false;
            this._Text1_2.TabIndex = 3;
            this._Text1_2.Tag = "ND";
            this._Text1_2.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_2.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_2.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // Label4
            // 
            this.Label4.AutoSize = true;
            this.Label4.BackColor = System.Drawing.Color.LemonChiffon;
            this.Label4.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.Label4.Cursor = System.Windows.Forms.Cursors.Default;
            this.Label4.ForeColor = System.Drawing.Color.Black;
            this.Label4.Location = new System.Drawing.Point(33, 22);
            this.Label4.Name = "Label4";
            this.Label4.Padding = new System.Windows.Forms.Padding(6, 4, 6, 4);
            this.Label4.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Label4.Size = new System.Drawing.Size(326, 55);
            this.Label4.TabIndex = 15;
            this.Label4.Text = "You have already selected which items from the takeoff\r\nwill be included in the " +
    "report.  Now select which vendors\r\nor vendor types you would like to send this b" +
    "id request to.";
            // 
            // _Label1_2
            // 
            this._Label1_2.AutoSize = true;
            this._Label1_2.BackColor = System.Drawing.SystemColors.Control;
            this._Label1_2.Cursor = System.Windows.Forms.Cursors.Default;
            this._Label1_2.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Label1_2.Location = new System.Drawing.Point(51, 100);
            this._Label1_2.Name = "_Label1_2";
            this._Label1_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Label1_2.Size = new System.Drawing.Size(51, 15);
            this._Label1_2.TabIndex = 11;
            this._Label1_2.Text = "Bid Date";
            this._Label1_2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _Label1_1
            // 
            this._Label1_1.AutoSize = true;
            this._Label1_1.BackColor = System.Drawing.SystemColors.Control;
            this._Label1_1.Cursor = System.Windows.Forms.Cursors.Default;
            this._Label1_1.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Label1_1.Location = new System.Drawing.Point(64, 230);
            this._Label1_1.Name = "_Label1_1";
            this._Label1_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Label1_1.Size = new System.Drawing.Size(38, 15);
            this._Label1_1.TabIndex = 10;
            this._Label1_1.Text = "In List";
            this._Label1_1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _Label1_0
            // 
            this._Label1_0.AutoSize = true;
            this._Label1_0.BackColor = System.Drawing.SystemColors.Control;
            this._Label1_0.Cursor = System.Windows.Forms.Cursors.Default;
            this._Label1_0.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Label1_0.Location = new System.Drawing.Point(50, 168);
            this._Label1_0.Name = "_Label1_0";
            this._Label1_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Label1_0.Size = new System.Drawing.Size(52, 15);
            this._Label1_0.TabIndex = 9;
            this._Label1_0.Text = "Between";
            this._Label1_0.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // StatusBar1
            // 
            this.StatusBar1.BackColor = System.Drawing.SystemColors.MenuBar;
            this.StatusBar1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.StatuBar1});
            this.StatusBar1.Location = new System.Drawing.Point(0, 307);
            this.StatusBar1.Name = "StatusBar1";
            this.StatusBar1.Size = new System.Drawing.Size(393, 22);
            this.StatusBar1.SizingGrip = false;
            this.StatusBar1.TabIndex = 54;
            // 
            // StatuBar1
            // 
            this.StatuBar1.Name = "StatuBar1";
            this.StatuBar1.Size = new System.Drawing.Size(378, 17);
            this.StatuBar1.Spring = true;
            this.StatuBar1.Text = "toolStripStatusLabel1";
            this.StatuBar1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // BidRequest
            // 
            this.AutoSize = true;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(393, 329);
            this.Controls.Add(this.StatusBar1);
            this.Controls.Add(this.Btn_Wnd2);
            this.Controls.Add(this.Btn_Wnd1);
            this.Controls.Add(this.Cmd_Pck);
            this.Controls.Add(this._Text1_1);
            this.Controls.Add(this._Text1_3);
            this.Controls.Add(this.Text2);
            this.Controls.Add(this._Option1_2);
            this.Controls.Add(this._Option1_1);
            this.Controls.Add(this._Btn_Cmd_1);
            this.Controls.Add(this._Btn_Cmd_2);
            this.Controls.Add(this._Text1_2);
            this.Controls.Add(this.Label4);
            this.Controls.Add(this._Label1_2);
            this.Controls.Add(this._Label1_1);
            this.Controls.Add(this._Label1_0);
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = global::ZalriRix.MasterBuilder.Properties.Resources.ProductIcon;
            this.Location = new System.Drawing.Point(3, 22);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BidRequest";
            this.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Tag = "ND";
            this.Text = "Send Bid Request To:";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.BidRequest_FormClosing);
            this.Load += new System.EventHandler(this.BidRequest_Load);
            this.Shown += new System.EventHandler(this.BidRequest_Shown);
            this.StatusBar1.ResumeLayout(false);
            this.StatusBar1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		public System.Windows.Forms.ToolTip ToolTip1;
		public System.Windows.Forms.Button Btn_Wnd2;
		public System.Windows.Forms.Button Btn_Wnd1;
		public System.Windows.Forms.Button Cmd_Pck;
		private MasterBuilder.CodePort.Controls.VbxTextBox _Text1_1;
		private MasterBuilder.CodePort.Controls.VbxTextBox _Text1_3;
		public MasterBuilder.CodePort.Controls.VbxTextBox Text2;
		private System.Windows.Forms.RadioButton _Option1_2;
		private System.Windows.Forms.RadioButton _Option1_1;
		private System.Windows.Forms.Button _Btn_Cmd_1;
		private System.Windows.Forms.Button _Btn_Cmd_2;
		private MasterBuilder.CodePort.Controls.VbxTextBox _Text1_2;
		public System.Windows.Forms.Label Label4;
		private System.Windows.Forms.Label _Label1_2;
		private System.Windows.Forms.Label _Label1_1;
		private System.Windows.Forms.Label _Label1_0;
		public System.Windows.Forms.StatusStrip StatusBar1;
		private System.Windows.Forms.ToolStripStatusLabel StatuBar1;
		#endregion

		#region "Upgrade Support "

		/// <summary>
		/// Indexes match the designer control suffixes, so Btn_Cmd, Option1 and Text1 leave slot 0
		/// null; Array.IndexOf on a sender yields these indexes in the handlers.
		/// </summary>
		public System.Windows.Forms.Button[] Btn_Cmd = new System.Windows.Forms.Button[3];
		public System.Windows.Forms.Label[] Label1 = new System.Windows.Forms.Label[3];
		public System.Windows.Forms.RadioButton[] Option1 = new System.Windows.Forms.RadioButton[3];
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox[] Text1 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox[4];

		private void InitializeLabel1()
		{
			this.Label1[2] = _Label1_2;
			this.Label1[1] = _Label1_1;
			this.Label1[0] = _Label1_0;
		}

		private void InitializeBtn_Cmd()
		{
			this.Btn_Cmd[1] = _Btn_Cmd_1;
			this.Btn_Cmd[2] = _Btn_Cmd_2;
		}

		private void InitializeOption1()
		{
			this.Option1[2] = _Option1_2;
			this.Option1[1] = _Option1_1;
		}

		private void InitializeText1()
		{
			this.Text1[1] = _Text1_1;
			this.Text1[3] = _Text1_3;
			this.Text1[2] = _Text1_2;
		}

		#endregion 
		#region "Arrays"
		#endregion
		#region "Upgrade Support "

		/// <summary>
		/// Passed by ref to every FormManager helper, so all text boxes share one counter.
		/// </summary>
		private int Changes;
        private bool isInitializingComponent;

		private void Btn_Cmd_Click(Object eventSender, EventArgs eventArgs)
		{
			// Index 1 is Cancel; any other button (index 2, OK) stores the entered values.
			int Index =Array.IndexOf(Btn_Cmd, eventSender);
			if (Index == 1) {
                CodedReports.EstimatingReports.BidDte = "-1"; //special no report value
			} else {
				// If only one end of the range is filled, it is copied to the other; e.g. low "5",
				// high blank gives VndTypLw = VndTypHg = 5.
				if (Text1[2].Text.Trim().Length > 0 && Text2.Text.Trim().Length == 0) {
					Text2.Text = Text1[2].Text;
				}
				if (Text1[2].Text.Trim().Length == 0 && Text2.Text.Trim().Length > 0) {
					Text1[2].Text = Text2.Text;
				}

					CodedReports.EstimatingReports.BidDte = Text1[1].Text;
					// The cast to int drops any fractional part of the parsed value.
					CodedReports.EstimatingReports.VndTypLw = (int) MBString.Str_Num_Val(Text1[2].Text);
					CodedReports.EstimatingReports.VndTypHg = (int) MBString.Str_Num_Val(Text2.Text);
					// Empty in vendor type mode, because selecting that option clears the list
					// box.
					CodedReports.EstimatingReports.VndSndPck = Text1[3].Text;
					
				
			}
			Close();
		}

		private void Btn_Wnd1_Click(Object eventSender, EventArgs eventArgs)
		{
			FormManager.Frm_Wnd_Clk(Text1[2], ref Changes);
		}

		private void Btn_Wnd2_Click(Object eventSender, EventArgs eventArgs)
		{
			FormManager.Frm_Wnd_Clk(Text2, ref Changes);
		}


		/// <summary>
		/// Focuses the list box and sends it an F5 key press; DoEvents pumps messages so the queued
		/// key is processed before the handler returns.
		/// </summary>
		private void Cmd_Pck_Click(Object eventSender, EventArgs eventArgs)
		{
			FormManager.Frm_Set_Fcs(Text1[3]);

			System.Windows.Forms.SendKeys.Send("{F5}");
			System.Windows.Forms.Application.DoEvents();
		}

		private void BidRequest_Load(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Saved before Shown overwrites Text with the computed title, which is built from this
			// caption.
			formBasicCaption = this.Text;
			FormManager.Frm_Frm_Lod_Lite(this, false, false);
		}

		private void BidRequest_FormClosing(System.Object eventSender, System.Windows.Forms.FormClosingEventArgs eventArgs)
		{
			//Prevent using the 'X' to close making it as though cancel is being pressed.
			if (eventArgs.CloseReason == System.Windows.Forms.CloseReason.UserClosing || eventArgs.CloseReason == System.Windows.Forms.CloseReason.FormOwnerClosing) {
                CodedReports.EstimatingReports.BidDte = "-1";
			}
		}

		private void Option1_CheckedChanged(Object eventSender, EventArgs eventArgs)
		{
            //If the event comes from form initialize, do nothing
            if (isInitializingComponent) {
                // During InitializeComponent the control arrays are not yet filled.
                return;
			}

			// Both radio buttons raise CheckedChanged on a switch; only the newly checked one
			// acts.
			if (((RadioButton) eventSender).Checked) {

				int Index =Array.IndexOf(Option1, eventSender);
				switch (Index) {
					// Vendor type mode: clears and greys out the list, and enables both range
					// boxes and their lookup buttons.
					case 1 :
						Text1[3].Text = "";
						Text1[3].BackColor=Text1[3].FindForm().BackColor;
						Text1[3].Enabled = false;
                        Cmd_Pck.Enabled = false;

						Text1[2].Enabled = true;
                        Text1[2].BackColor=System.Drawing.SystemColors.Window;
						Text2.Enabled = true;
                        Text2.BackColor=System.Drawing.SystemColors.Window;
						Btn_Wnd1.Enabled = true;
						Btn_Wnd2.Enabled = true;
						FormManager.Frm_Set_Fcs(Text1[2]);
						break;
					// List mode: enables the list and its picklist button, and clears and disables
					// the range boxes and lookup buttons.
					case 2 :
						Text1[3].Enabled = true;
                        Text1[3].BackColor=System.Drawing.SystemColors.Window;
						FormManager.Frm_Set_Fcs(Text1[3]);
						Cmd_Pck.Enabled = true;
						Text1[2].Text = "";
                        Text1[2].BackColor=Text1[2].FindForm().BackColor;
						Text1[2].Enabled = false;
						Text2.Text = "";
                        Text2.BackColor=Text2.FindForm().BackColor;
						Text2.Enabled = false;
						Btn_Wnd1.Enabled = false;
						Btn_Wnd2.Enabled = false;
						break;
				}
			}
		}

		private void Text1_Enter(Object eventSender, EventArgs eventArgs)
		{
			int Index =Array.IndexOf(Text1, eventSender);

			FormManager.Frm_Txt_Gfc(ref Changes, Text1[Index]);
		}

		private void Text1_KeyDown(Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
		{
			int KeyCode =(int) eventArgs.KeyCode;
			// Modifier flags sit above the low 16 bits of KeyData; dividing gives Shift = 1,
			// Control = 2, Alt = 4, e.g. Shift+Control = 3.
			int Shift = ((int) eventArgs.KeyData / 0x10000);

			int Index =Array.IndexOf(Text1, eventSender);
			FormManager.Frm_Key_Dwn(Text1[Index], KeyCode, Shift, ref Changes);
		}

		private void Text1_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
		{
			int Index =Array.IndexOf(Text1, eventSender);
			int KeyAscii = eventArgs.KeyChar;

			// 27 is Escape. It runs the Cancel path, which stores "-1" and closes, and zeroes the
			// key so it is marked handled.
			if (KeyAscii == 27) {
				KeyAscii = 0;
				Btn_Cmd_Click(Btn_Cmd[1], eventArgs);
			}

			// The helper may change KeyAscii, and a result of 0 suppresses the key.
			FormManager.Frm_Txt_Lng(ref Changes, ref KeyAscii, Text1[Index]);

            if (KeyAscii == 0) {
                eventArgs.Handled = true;
            }

            // Writes back the character the helper may have replaced.
            eventArgs.KeyChar = Convert.ToChar(KeyAscii);
        }

		private void Text1_Leave(Object eventSender, EventArgs eventArgs)
		{
			int Index =Array.IndexOf(Text1, eventSender);
			FormManager.Frm_Txt_Lfc(Text1[Index]);

			// Only the In List box is checked: with more than 50 commas it shows the message,
			// selects all text and returns focus there.
			if (Array.IndexOf(Text1, eventSender) == 3) {
				if (MBString.Str_Ins_Cnt(Text1[3].Text, ",") > 50) {
                    MBMessageBox.mbMsgBox("Unable to continue. 'In List' selections are limited to a total of 50 items.");
					Text1[3].SelectionStart = 0;
					Text1[3].SelectionLength = Text1[3].Text.Length;
                    FormManager.Frm_Set_Fcs( Text1[3]);
				}
			}
		}


		private void Text2_Enter(Object eventSender, EventArgs eventArgs)
		{
			// When the high end is empty and the helper returns -1 for the low box, the low value
			// is copied in and selected so typing replaces it.
			if (Text2.Text.Length == 0 && FormManager.Frm_Txt_Lfc(Text1[2]) == -1) {
				Text2.Text = Text1[2].Text;
				Text2.SelectionStart = 0;
				Text2.SelectionLength = Text2.Text.Length;
			}
			// The status bar prompt comes from the field properties of Text2's DataField,
			// preferring a user-defined or localized text.
			MiddleMan.FldPrp LocFP = MiddleMan.Dbs_Get_Prp_New(Text2.DataField);
            string defCanFormat = MBString.FixCanadianPromptDateFormat(LocFP.CanPrm);
            StatusBar1.Items[0].Text = ZalriRix.MasterBuilder.Data.DBFunctions.GetUserDefOrLocalizedDataIfExists(LocFP.Prompt, LocFP.UsrPrm, defCanFormat);
        }

		private void Text2_KeyDown(Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
		{
			int KeyCode =(int) eventArgs.KeyCode;
			int Shift = ((int) eventArgs.KeyData / 0x10000);

			FormManager.Frm_Key_Dwn(Text2, KeyCode, Shift, ref Changes);
		}

		private void Text2_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
		{
			int KeyAscii = eventArgs.KeyChar;

			if (KeyAscii == 27) {
				KeyAscii = 0;
				Btn_Cmd_Click(Btn_Cmd[1], eventArgs);
			}

			FormManager.Frm_Txt_Lng(ref Changes, ref KeyAscii, Text2);

			if (KeyAscii == 0) {
				eventArgs.Handled = true;
			}

			eventArgs.KeyChar = Convert.ToChar(KeyAscii);
        }

        private void Text2_Leave(Object eventSender, EventArgs eventArgs) {
            FormManager.Frm_Txt_Lfc(Text2);
        }


        private void BidRequest_Shown(object sender, EventArgs e) {
            // The title is rebuilt from the saved caption and the current width, font and caption
            // buttons.
            this.Text = FormManager.GetDynamicWindowTitle(this.formBasicCaption, this.Width, this.Font, this.ControlBox, this.MinimizeBox, this.MaximizeBox);
			Decimal BidNum;
			BidNum = 0;
			using (NorveTor.SQL.Connection sqlCon = DatabaseConnection.singleton.Database.CreateConnection()) {
				// Clears values left from an earlier run, so Cancel or OK always overwrites a
				// fresh state.
				CodedReports.EstimatingReports.BidDte = "";
				CodedReports.EstimatingReports.VndTypLw = 0;
				CodedReports.EstimatingReports.VndTypHg = 0;
				CodedReports.EstimatingReports.VndSndPck = "";
				{
					Text1[3].BackColor=Text1[3].FindForm().BackColor;
					// Only the first selection row is used. "equal" with Selection1 "12" gives
					// BidNum 12, as does "between" with both bounds "12"; "between" "12" and "15"
					// leaves 0 and no lookup.
					if (ZalriRix.ReportManager.ReportObjects.WhereType[1].ToLower() == "equal" || ZalriRix.ReportManager.ReportObjects.WhereType[1].ToLower() == "between") {
						if (MBString.Str_Num_Val(ZalriRix.ReportManager.ReportObjects.Selection1[1]) > 0) {
							if (ZalriRix.ReportManager.ReportObjects.WhereType[1].ToLower() == "between") {
								if (MBString.Str_Num_Val(ZalriRix.ReportManager.ReportObjects.Selection2[1]) == MBString.Str_Num_Val(ZalriRix.ReportManager.ReportObjects.Selection1[1])) {
									BidNum = MBString.Str_Num_Val(ZalriRix.ReportManager.ReportObjects.Selection1[1]);
								}
							} else {
								BidNum = MBString.Str_Num_Val(ZalriRix.ReportManager.ReportObjects.Selection1[1]);
							}
						}
						if (BidNum > 0) {
							// Reads actrec.biddte for the record whose recnum is BidNum, then
							// selects the text so typing replaces it.
							Text1[1].Text = MiddleMan.GetField(sqlCon, "actrec", "biddte", BidNum.ToString(), "recnum");
							Text1[1].SelectAll();
						}
					}
				}
			}
		}
		#endregion
	}
}
