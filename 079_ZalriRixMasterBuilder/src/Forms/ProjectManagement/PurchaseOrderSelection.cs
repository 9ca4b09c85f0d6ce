/*
 * Runs a dialog that collects purchase-order selection criteria and sort choices, then turns them
 * into a query clause for IssuePurchaseOrders. InitializeComponent creates the controls, and the
 * Initialize* methods then copy them into index arrays, so that each shared handler can find its
 * row with Array.IndexOf. Picker buttons move focus to their row's text box and send it F5. The
 * LstFcs field, set by the buttons' mouse events, stops the Leave handlers from running leave
 * processing when focus moves to a picker button. Only OK builds the query, through Crt_Qry, and
 * it stores the text in IssuePurchaseOrders.DefInstance.IssueQuery before closing.
 */
using Sage.Diagnostics;
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using System.ComponentModel;
using ZalriRix.DateUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.StringUtilities;
using ZalriRix.MasterBuilder.Properties;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.CodePort.Controls;

namespace ZalriRix.MasterBuilder.Forms.ProjectManagement
{
	/// <summary>
	/// Keeps a static default instance alongside ordinary instances; the DefInstance property and
	/// the constructor cooperate through m_InitializingDefInstance to decide which object becomes
	/// it.
	/// </summary>
	internal class PurchaseOrderSelection : VbxForm
	{

		public PurchaseOrderSelection()
		{
			// An instance becomes the default only if no default exists yet and either DefInstance
			// is creating it or this type declares the assembly's entry point.
			if (m_vb6FormDefInstance is null)
			{
				if (m_InitializingDefInstance)
				{
					m_vb6FormDefInstance = this;
				}
				else
				{
					// EntryPoint is null when the executing assembly has no entry point, so
					// reading DeclaringType can throw; the exception is logged and construction
					// continues without setting a default.
					try
					{
						//For the start-up form, the first instance created is the default instance.
						if (Assembly.GetExecutingAssembly().EntryPoint.DeclaringType == GetType())
						{
							m_vb6FormDefInstance = this;
						}
					}
					catch (Exception ex)
					{
						//The form may not yet have been loaded, if so ignore
						Log.Exception(ex, String.Empty, String.Empty);
					}
				}
			}
			// InitializeComponent must run first, because the array fillers copy the fields it
			// creates; run in the other order, the arrays would hold nulls.
			InitializeComponent();
			InitializeLabel1();
			InitializeBtn_Cmd();
			InitializeBtn_Cmd2();
			InitializeOption1();
			InitializeSrtNme();
			InitializeText1();
			InitializeText2();
		}

		//Form overrides dispose to clean up the component list.
		[System.Diagnostics.DebuggerNonUserCode]
		protected override void Dispose(bool Disposing)
		{
			if (Disposing)
			{
				if (components is object)
				{
					components.Dispose();
				}
			}
			base.Dispose(Disposing);
		}

		//Required by the Windows Form Designer
		private System.ComponentModel.IContainer components;
		public System.Windows.Forms.ToolTip ToolTip1;
		public System.Windows.Forms.Button cmd_Cancel;
		public System.Windows.Forms.Button cmd_OK;
		private System.Windows.Forms.RadioButton _SrtNme_2;

		private System.Windows.Forms.RadioButton _SrtNme_1;
		public System.Windows.Forms.GroupBox Frame5;
		private System.Windows.Forms.RadioButton _Option1_3;

		private System.Windows.Forms.RadioButton _Option1_2;
		private System.Windows.Forms.RadioButton _Option1_1;
		public System.Windows.Forms.GroupBox Frame3;
		private VbxTextBox _Text2_10;
		private VbxTextBox _Text1_10;
		private VbxTextBox _Text1_9;
		private VbxTextBox _Text2_9;
		private VbxTextBox _Text1_7;
		private VbxTextBox _Text2_7;
		private VbxTextBox _Text1_4;
		private VbxTextBox _Text2_4;
		private VbxTextBox _Text1_1;
		private VbxTextBox _Text2_1;
		private VbxTextBox _Text1_8;
		private Button _Btn_Cmd_8;
		private VbxTextBox _Text1_6;
		private Button _Btn_Cmd_6;
		private Button _Btn_Cmd_5;
		private Button _Btn_Cmd_2;
		private VbxTextBox _Text1_5;
		private VbxTextBox _Text1_3;
		private VbxTextBox _Text1_2;
		private Label _Label1_9;
		private Label _Label1_8;
		private Label _Label1_7;
		private Label _Label1_6;
		private Label _Label1_5;
		private Label _Label1_1;
		private Label _Label1_0;
		private Label _Label1_4;
		private Label _Label1_3;
		private Label _Label1_2;
		public GroupBox Frame1;
		private Button _Btn_Cmd2_7;
		private Button _Btn_Cmd_7;
		private Button _Btn_Cmd2_4;
		private Button _Btn_Cmd_4;
		private Button _Btn_Cmd_3;
		private Button _Btn_Cmd2_1;
		private Button _Btn_Cmd_1;
		private Button _Btn_Cmd2_10;
		private Button _Btn_Cmd2_9;
		private Button _Btn_Cmd_10;
		private Button _Btn_Cmd_9;

		//NOTE: The following procedure is required by the Windows Form Designer
		//It can be modified using the Form Designer.  Do not modify it using the code editor.
		[System.Diagnostics.DebuggerStepThrough]
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PurchaseOrderSelection));
			this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this._Btn_Cmd_8 = new System.Windows.Forms.Button();
			this._Btn_Cmd_6 = new System.Windows.Forms.Button();
			this._Btn_Cmd_5 = new System.Windows.Forms.Button();
			this._Btn_Cmd_2 = new System.Windows.Forms.Button();
			this._Btn_Cmd_1 = new System.Windows.Forms.Button();
			this._Btn_Cmd2_1 = new System.Windows.Forms.Button();
			this._Btn_Cmd_3 = new System.Windows.Forms.Button();
			this._Btn_Cmd_4 = new System.Windows.Forms.Button();
			this._Btn_Cmd2_4 = new System.Windows.Forms.Button();
			this._Btn_Cmd_7 = new System.Windows.Forms.Button();
			this._Btn_Cmd2_7 = new System.Windows.Forms.Button();
			this._Btn_Cmd_9 = new System.Windows.Forms.Button();
			this._Btn_Cmd_10 = new System.Windows.Forms.Button();
			this._Btn_Cmd2_9 = new System.Windows.Forms.Button();
			this._Btn_Cmd2_10 = new System.Windows.Forms.Button();
			this.cmd_Cancel = new System.Windows.Forms.Button();
			this.cmd_OK = new System.Windows.Forms.Button();
			this.Frame5 = new System.Windows.Forms.GroupBox();
			this._SrtNme_2 = new System.Windows.Forms.RadioButton();
			this._SrtNme_1 = new System.Windows.Forms.RadioButton();
			this.Frame3 = new System.Windows.Forms.GroupBox();
			this._Option1_3 = new System.Windows.Forms.RadioButton();
			this._Option1_2 = new System.Windows.Forms.RadioButton();
			this._Option1_1 = new System.Windows.Forms.RadioButton();
			this.Frame1 = new System.Windows.Forms.GroupBox();
			this._Label1_9 = new System.Windows.Forms.Label();
			this._Label1_8 = new System.Windows.Forms.Label();
			this._Label1_7 = new System.Windows.Forms.Label();
			this._Label1_6 = new System.Windows.Forms.Label();
			this._Label1_5 = new System.Windows.Forms.Label();
			this._Label1_1 = new System.Windows.Forms.Label();
			this._Label1_0 = new System.Windows.Forms.Label();
			this._Label1_4 = new System.Windows.Forms.Label();
			this._Label1_3 = new System.Windows.Forms.Label();
			this._Label1_2 = new System.Windows.Forms.Label();
			this._Text1_10 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text2_10 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_9 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text2_9 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_8 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_7 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text2_7 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_6 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_5 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_4 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text2_4 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_3 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_2 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_1 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text2_1 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this.Frame5.SuspendLayout();
			this.Frame3.SuspendLayout();
			this.Frame1.SuspendLayout();
			this.SuspendLayout();
			this._Btn_Cmd_8.BackColor = System.Drawing.SystemColors.Control;
			this._Btn_Cmd_8.Cursor = System.Windows.Forms.Cursors.Default;
			this._Btn_Cmd_8.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
			this._Btn_Cmd_8.FlatAppearance.BorderSize = 0;
			this._Btn_Cmd_8.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
			this._Btn_Cmd_8.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
			this._Btn_Cmd_8.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._Btn_Cmd_8.ForeColor = System.Drawing.SystemColors.ControlText;
			this._Btn_Cmd_8.Image = ((System.Drawing.Image)(resources.GetObject("_Btn_Cmd_8.Image")));
			this._Btn_Cmd_8.Location = new System.Drawing.Point(346, 216);
			this._Btn_Cmd_8.Name = "_Btn_Cmd_8";
			this._Btn_Cmd_8.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Btn_Cmd_8.Size = new System.Drawing.Size(20, 23);
			this._Btn_Cmd_8.TabIndex = 33;
			this._Btn_Cmd_8.TabStop = false;
			this.ToolTip1.SetToolTip(this._Btn_Cmd_8, "Task pick list window");
			this._Btn_Cmd_8.UseVisualStyleBackColor = false;
			this._Btn_Cmd_8.Click += new System.EventHandler(this.Btn_Cmd_Click);
			this._Btn_Cmd_8.MouseEnter += new System.EventHandler(this.Btn_Cmd_MouseEnter);
			this._Btn_Cmd_8.MouseLeave += new System.EventHandler(this.Btn_Cmd_MouseLeave);
			this._Btn_Cmd_6.BackColor = System.Drawing.SystemColors.Control;
			this._Btn_Cmd_6.Cursor = System.Windows.Forms.Cursors.Default;
			this._Btn_Cmd_6.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
			this._Btn_Cmd_6.FlatAppearance.BorderSize = 0;
			this._Btn_Cmd_6.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
			this._Btn_Cmd_6.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
			this._Btn_Cmd_6.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._Btn_Cmd_6.ForeColor = System.Drawing.SystemColors.ControlText;
			this._Btn_Cmd_6.Image = ((System.Drawing.Image)(resources.GetObject("_Btn_Cmd_6.Image")));
			this._Btn_Cmd_6.Location = new System.Drawing.Point(346, 162);
			this._Btn_Cmd_6.Name = "_Btn_Cmd_6";
			this._Btn_Cmd_6.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Btn_Cmd_6.Size = new System.Drawing.Size(20, 23);
			this._Btn_Cmd_6.TabIndex = 31;
			this._Btn_Cmd_6.TabStop = false;
			this.ToolTip1.SetToolTip(this._Btn_Cmd_6, "PO Type pick list window");
			this._Btn_Cmd_6.UseVisualStyleBackColor = false;
			this._Btn_Cmd_6.Click += new System.EventHandler(this.Btn_Cmd_Click);
			this._Btn_Cmd_6.MouseEnter += new System.EventHandler(this.Btn_Cmd_MouseEnter);
			this._Btn_Cmd_6.MouseLeave += new System.EventHandler(this.Btn_Cmd_MouseLeave);
			this._Btn_Cmd_5.BackColor = System.Drawing.SystemColors.Control;
			this._Btn_Cmd_5.Cursor = System.Windows.Forms.Cursors.Default;
			this._Btn_Cmd_5.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
			this._Btn_Cmd_5.FlatAppearance.BorderSize = 0;
			this._Btn_Cmd_5.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
			this._Btn_Cmd_5.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
			this._Btn_Cmd_5.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._Btn_Cmd_5.ForeColor = System.Drawing.SystemColors.ControlText;
			this._Btn_Cmd_5.Image = ((System.Drawing.Image)(resources.GetObject("_Btn_Cmd_5.Image")));
			this._Btn_Cmd_5.Location = new System.Drawing.Point(346, 135);
			this._Btn_Cmd_5.Name = "_Btn_Cmd_5";
			this._Btn_Cmd_5.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Btn_Cmd_5.Size = new System.Drawing.Size(20, 23);
			this._Btn_Cmd_5.TabIndex = 29;
			this._Btn_Cmd_5.TabStop = false;
			this.ToolTip1.SetToolTip(this._Btn_Cmd_5, "Vendor pick list window");
			this._Btn_Cmd_5.UseVisualStyleBackColor = false;
			this._Btn_Cmd_5.Click += new System.EventHandler(this.Btn_Cmd_Click);
			this._Btn_Cmd_5.MouseEnter += new System.EventHandler(this.Btn_Cmd_MouseEnter);
			this._Btn_Cmd_5.MouseLeave += new System.EventHandler(this.Btn_Cmd_MouseLeave);
			this._Btn_Cmd_2.BackColor = System.Drawing.SystemColors.Control;
			this._Btn_Cmd_2.Cursor = System.Windows.Forms.Cursors.Default;
			this._Btn_Cmd_2.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
			this._Btn_Cmd_2.FlatAppearance.BorderSize = 0;
			this._Btn_Cmd_2.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
			this._Btn_Cmd_2.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
			this._Btn_Cmd_2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._Btn_Cmd_2.ForeColor = System.Drawing.SystemColors.ControlText;
			this._Btn_Cmd_2.Image = ((System.Drawing.Image)(resources.GetObject("_Btn_Cmd_2.Image")));
			this._Btn_Cmd_2.Location = new System.Drawing.Point(346, 54);
			this._Btn_Cmd_2.Name = "_Btn_Cmd_2";
			this._Btn_Cmd_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Btn_Cmd_2.Size = new System.Drawing.Size(20, 23);
			this._Btn_Cmd_2.TabIndex = 28;
			this._Btn_Cmd_2.TabStop = false;
			this.ToolTip1.SetToolTip(this._Btn_Cmd_2, "Job pick list window");
			this._Btn_Cmd_2.UseVisualStyleBackColor = false;
			this._Btn_Cmd_2.Click += new System.EventHandler(this.Btn_Cmd_Click);
			this._Btn_Cmd_2.MouseEnter += new System.EventHandler(this.Btn_Cmd_MouseEnter);
			this._Btn_Cmd_2.MouseLeave += new System.EventHandler(this.Btn_Cmd_MouseLeave);
			this._Btn_Cmd_1.BackColor = System.Drawing.SystemColors.Control;
			this._Btn_Cmd_1.Cursor = System.Windows.Forms.Cursors.Default;
			this._Btn_Cmd_1.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
			this._Btn_Cmd_1.FlatAppearance.BorderSize = 0;
			this._Btn_Cmd_1.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
			this._Btn_Cmd_1.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
			this._Btn_Cmd_1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._Btn_Cmd_1.ForeColor = System.Drawing.SystemColors.ControlText;
			this._Btn_Cmd_1.Image = ((System.Drawing.Image)(resources.GetObject("_Btn_Cmd_1.Image")));
			this._Btn_Cmd_1.Location = new System.Drawing.Point(218, 27);
			this._Btn_Cmd_1.Name = "_Btn_Cmd_1";
			this._Btn_Cmd_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Btn_Cmd_1.Size = new System.Drawing.Size(20, 23);
			this._Btn_Cmd_1.TabIndex = 40;
			this._Btn_Cmd_1.TabStop = false;
			this.ToolTip1.SetToolTip(this._Btn_Cmd_1, "Job list window");
			this._Btn_Cmd_1.UseVisualStyleBackColor = false;
			this._Btn_Cmd_1.Click += new System.EventHandler(this.Btn_Cmd_Click);
			this._Btn_Cmd_1.MouseEnter += new System.EventHandler(this.Btn_Cmd_MouseEnter);
			this._Btn_Cmd_1.MouseLeave += new System.EventHandler(this.Btn_Cmd_MouseLeave);
			this._Btn_Cmd2_1.BackColor = System.Drawing.SystemColors.Control;
			this._Btn_Cmd2_1.Cursor = System.Windows.Forms.Cursors.Default;
			this._Btn_Cmd2_1.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
			this._Btn_Cmd2_1.FlatAppearance.BorderSize = 0;
			this._Btn_Cmd2_1.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
			this._Btn_Cmd2_1.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
			this._Btn_Cmd2_1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._Btn_Cmd2_1.ForeColor = System.Drawing.SystemColors.ControlText;
			this._Btn_Cmd2_1.Image = ((System.Drawing.Image)(resources.GetObject("_Btn_Cmd2_1.Image")));
			this._Btn_Cmd2_1.Location = new System.Drawing.Point(346, 27);
			this._Btn_Cmd2_1.Name = "_Btn_Cmd2_1";
			this._Btn_Cmd2_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Btn_Cmd2_1.Size = new System.Drawing.Size(20, 23);
			this._Btn_Cmd2_1.TabIndex = 29;
			this._Btn_Cmd2_1.TabStop = false;
			this.ToolTip1.SetToolTip(this._Btn_Cmd2_1, "Job list window");
			this._Btn_Cmd2_1.UseVisualStyleBackColor = false;
			this._Btn_Cmd2_1.Click += new System.EventHandler(this.Btn_Cmd2_Click);
			this._Btn_Cmd2_1.MouseEnter += new System.EventHandler(this.Btn_Cmd_MouseEnter);
			this._Btn_Cmd2_1.MouseLeave += new System.EventHandler(this.Btn_Cmd_MouseLeave);
			this._Btn_Cmd_3.BackColor = System.Drawing.SystemColors.Control;
			this._Btn_Cmd_3.Cursor = System.Windows.Forms.Cursors.Default;
			this._Btn_Cmd_3.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
			this._Btn_Cmd_3.FlatAppearance.BorderSize = 0;
			this._Btn_Cmd_3.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
			this._Btn_Cmd_3.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
			this._Btn_Cmd_3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._Btn_Cmd_3.ForeColor = System.Drawing.SystemColors.ControlText;
			this._Btn_Cmd_3.Image = ((System.Drawing.Image)(resources.GetObject("_Btn_Cmd_3.Image")));
			this._Btn_Cmd_3.Location = new System.Drawing.Point(346, 81);
			this._Btn_Cmd_3.Name = "_Btn_Cmd_3";
			this._Btn_Cmd_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Btn_Cmd_3.Size = new System.Drawing.Size(20, 23);
			this._Btn_Cmd_3.TabIndex = 41;
			this._Btn_Cmd_3.TabStop = false;
			this.ToolTip1.SetToolTip(this._Btn_Cmd_3, "Job phase list window");
			this._Btn_Cmd_3.UseVisualStyleBackColor = false;
			this._Btn_Cmd_3.Click += new System.EventHandler(this.Btn_Cmd_Click);
			this._Btn_Cmd_3.MouseEnter += new System.EventHandler(this.Btn_Cmd_MouseEnter);
			this._Btn_Cmd_3.MouseLeave += new System.EventHandler(this.Btn_Cmd_MouseLeave);
			this._Btn_Cmd_4.BackColor = System.Drawing.SystemColors.Control;
			this._Btn_Cmd_4.Cursor = System.Windows.Forms.Cursors.Default;
			this._Btn_Cmd_4.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
			this._Btn_Cmd_4.FlatAppearance.BorderSize = 0;
			this._Btn_Cmd_4.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
			this._Btn_Cmd_4.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
			this._Btn_Cmd_4.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._Btn_Cmd_4.ForeColor = System.Drawing.SystemColors.ControlText;
			this._Btn_Cmd_4.Image = ((System.Drawing.Image)(resources.GetObject("_Btn_Cmd_4.Image")));
			this._Btn_Cmd_4.Location = new System.Drawing.Point(218, 108);
			this._Btn_Cmd_4.Name = "_Btn_Cmd_4";
			this._Btn_Cmd_4.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Btn_Cmd_4.Size = new System.Drawing.Size(20, 23);
			this._Btn_Cmd_4.TabIndex = 42;
			this._Btn_Cmd_4.TabStop = false;
			this.ToolTip1.SetToolTip(this._Btn_Cmd_4, "Vendor list window");
			this._Btn_Cmd_4.UseVisualStyleBackColor = false;
			this._Btn_Cmd_4.Click += new System.EventHandler(this.Btn_Cmd_Click);
			this._Btn_Cmd_4.MouseEnter += new System.EventHandler(this.Btn_Cmd_MouseEnter);
			this._Btn_Cmd_4.MouseLeave += new System.EventHandler(this.Btn_Cmd_MouseLeave);
			this._Btn_Cmd2_4.BackColor = System.Drawing.SystemColors.Control;
			this._Btn_Cmd2_4.Cursor = System.Windows.Forms.Cursors.Default;
			this._Btn_Cmd2_4.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
			this._Btn_Cmd2_4.FlatAppearance.BorderSize = 0;
			this._Btn_Cmd2_4.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
			this._Btn_Cmd2_4.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
			this._Btn_Cmd2_4.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._Btn_Cmd2_4.ForeColor = System.Drawing.SystemColors.ControlText;
			this._Btn_Cmd2_4.Image = ((System.Drawing.Image)(resources.GetObject("_Btn_Cmd2_4.Image")));
			this._Btn_Cmd2_4.Location = new System.Drawing.Point(346, 108);
			this._Btn_Cmd2_4.Name = "_Btn_Cmd2_4";
			this._Btn_Cmd2_4.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Btn_Cmd2_4.Size = new System.Drawing.Size(20, 23);
			this._Btn_Cmd2_4.TabIndex = 43;
			this._Btn_Cmd2_4.TabStop = false;
			this.ToolTip1.SetToolTip(this._Btn_Cmd2_4, "Vendor list window");
			this._Btn_Cmd2_4.UseVisualStyleBackColor = false;
			this._Btn_Cmd2_4.Click += new System.EventHandler(this.Btn_Cmd2_Click);
			this._Btn_Cmd2_4.MouseEnter += new System.EventHandler(this.Btn_Cmd_MouseEnter);
			this._Btn_Cmd2_4.MouseLeave += new System.EventHandler(this.Btn_Cmd_MouseLeave);
			this._Btn_Cmd_7.BackColor = System.Drawing.SystemColors.Control;
			this._Btn_Cmd_7.Cursor = System.Windows.Forms.Cursors.Default;
			this._Btn_Cmd_7.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
			this._Btn_Cmd_7.FlatAppearance.BorderSize = 0;
			this._Btn_Cmd_7.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
			this._Btn_Cmd_7.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
			this._Btn_Cmd_7.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._Btn_Cmd_7.ForeColor = System.Drawing.SystemColors.ControlText;
			this._Btn_Cmd_7.Image = ((System.Drawing.Image)(resources.GetObject("_Btn_Cmd_7.Image")));
			this._Btn_Cmd_7.Location = new System.Drawing.Point(218, 189);
			this._Btn_Cmd_7.Name = "_Btn_Cmd_7";
			this._Btn_Cmd_7.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Btn_Cmd_7.Size = new System.Drawing.Size(20, 23);
			this._Btn_Cmd_7.TabIndex = 29;
			this._Btn_Cmd_7.TabStop = false;
			this.ToolTip1.SetToolTip(this._Btn_Cmd_7, "Task list window");
			this._Btn_Cmd_7.UseVisualStyleBackColor = false;
			this._Btn_Cmd_7.Click += new System.EventHandler(this.Btn_Cmd_Click);
			this._Btn_Cmd_7.MouseEnter += new System.EventHandler(this.Btn_Cmd_MouseEnter);
			this._Btn_Cmd_7.MouseLeave += new System.EventHandler(this.Btn_Cmd_MouseLeave);
			this._Btn_Cmd2_7.BackColor = System.Drawing.SystemColors.Control;
			this._Btn_Cmd2_7.Cursor = System.Windows.Forms.Cursors.Default;
			this._Btn_Cmd2_7.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
			this._Btn_Cmd2_7.FlatAppearance.BorderSize = 0;
			this._Btn_Cmd2_7.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
			this._Btn_Cmd2_7.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
			this._Btn_Cmd2_7.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._Btn_Cmd2_7.ForeColor = System.Drawing.SystemColors.ControlText;
			this._Btn_Cmd2_7.Image = ((System.Drawing.Image)(resources.GetObject("_Btn_Cmd2_7.Image")));
			this._Btn_Cmd2_7.Location = new System.Drawing.Point(346, 189);
			this._Btn_Cmd2_7.Name = "_Btn_Cmd2_7";
			this._Btn_Cmd2_7.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Btn_Cmd2_7.Size = new System.Drawing.Size(20, 23);
			this._Btn_Cmd2_7.TabIndex = 44;
			this._Btn_Cmd2_7.TabStop = false;
			this.ToolTip1.SetToolTip(this._Btn_Cmd2_7, "Task list window");
			this._Btn_Cmd2_7.UseVisualStyleBackColor = false;
			this._Btn_Cmd2_7.Click += new System.EventHandler(this.Btn_Cmd2_Click);
			this._Btn_Cmd2_7.MouseEnter += new System.EventHandler(this.Btn_Cmd_MouseEnter);
			this._Btn_Cmd2_7.MouseLeave += new System.EventHandler(this.Btn_Cmd_MouseLeave);
			this._Btn_Cmd_9.BackColor = System.Drawing.SystemColors.Control;
			this._Btn_Cmd_9.Cursor = System.Windows.Forms.Cursors.Default;
			this._Btn_Cmd_9.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
			this._Btn_Cmd_9.FlatAppearance.BorderSize = 0;
			this._Btn_Cmd_9.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
			this._Btn_Cmd_9.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
			this._Btn_Cmd_9.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._Btn_Cmd_9.ForeColor = System.Drawing.SystemColors.ControlText;
			this._Btn_Cmd_9.Image = ((System.Drawing.Image)(resources.GetObject("_Btn_Cmd_9.Image")));
			this._Btn_Cmd_9.Location = new System.Drawing.Point(218, 243);
			this._Btn_Cmd_9.Name = "_Btn_Cmd_9";
			this._Btn_Cmd_9.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Btn_Cmd_9.Size = new System.Drawing.Size(20, 23);
			this._Btn_Cmd_9.TabIndex = 45;
			this._Btn_Cmd_9.TabStop = false;
			this.ToolTip1.SetToolTip(this._Btn_Cmd_9, "Display calendar");
			this._Btn_Cmd_9.UseVisualStyleBackColor = false;
			this._Btn_Cmd_9.Click += new System.EventHandler(this.Btn_Cmd_Click);
			this._Btn_Cmd_9.MouseEnter += new System.EventHandler(this.Btn_Cmd_MouseEnter);
			this._Btn_Cmd_9.MouseLeave += new System.EventHandler(this.Btn_Cmd_MouseLeave);
			this._Btn_Cmd_10.BackColor = System.Drawing.SystemColors.Control;
			this._Btn_Cmd_10.Cursor = System.Windows.Forms.Cursors.Default;
			this._Btn_Cmd_10.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
			this._Btn_Cmd_10.FlatAppearance.BorderSize = 0;
			this._Btn_Cmd_10.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
			this._Btn_Cmd_10.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
			this._Btn_Cmd_10.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._Btn_Cmd_10.ForeColor = System.Drawing.SystemColors.ControlText;
			this._Btn_Cmd_10.Image = ((System.Drawing.Image)(resources.GetObject("_Btn_Cmd_10.Image")));
			this._Btn_Cmd_10.Location = new System.Drawing.Point(218, 270);
			this._Btn_Cmd_10.Name = "_Btn_Cmd_10";
			this._Btn_Cmd_10.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Btn_Cmd_10.Size = new System.Drawing.Size(20, 23);
			this._Btn_Cmd_10.TabIndex = 46;
			this._Btn_Cmd_10.TabStop = false;
			this.ToolTip1.SetToolTip(this._Btn_Cmd_10, "Display calendar");
			this._Btn_Cmd_10.UseVisualStyleBackColor = false;
			this._Btn_Cmd_10.Click += new System.EventHandler(this.Btn_Cmd_Click);
			this._Btn_Cmd_10.MouseEnter += new System.EventHandler(this.Btn_Cmd_MouseEnter);
			this._Btn_Cmd_10.MouseLeave += new System.EventHandler(this.Btn_Cmd_MouseLeave);
			this._Btn_Cmd2_9.BackColor = System.Drawing.SystemColors.Control;
			this._Btn_Cmd2_9.Cursor = System.Windows.Forms.Cursors.Default;
			this._Btn_Cmd2_9.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
			this._Btn_Cmd2_9.FlatAppearance.BorderSize = 0;
			this._Btn_Cmd2_9.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
			this._Btn_Cmd2_9.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
			this._Btn_Cmd2_9.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._Btn_Cmd2_9.ForeColor = System.Drawing.SystemColors.ControlText;
			this._Btn_Cmd2_9.Image = ((System.Drawing.Image)(resources.GetObject("_Btn_Cmd2_9.Image")));
			this._Btn_Cmd2_9.Location = new System.Drawing.Point(346, 243);
			this._Btn_Cmd2_9.Name = "_Btn_Cmd2_9";
			this._Btn_Cmd2_9.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Btn_Cmd2_9.Size = new System.Drawing.Size(20, 23);
			this._Btn_Cmd2_9.TabIndex = 47;
			this._Btn_Cmd2_9.TabStop = false;
			this.ToolTip1.SetToolTip(this._Btn_Cmd2_9, "Display calendar");
			this._Btn_Cmd2_9.UseVisualStyleBackColor = false;
			this._Btn_Cmd2_9.Click += new System.EventHandler(this.Btn_Cmd2_Click);
			this._Btn_Cmd2_9.MouseEnter += new System.EventHandler(this.Btn_Cmd_MouseEnter);
			this._Btn_Cmd2_9.MouseLeave += new System.EventHandler(this.Btn_Cmd_MouseLeave);
			this._Btn_Cmd2_10.BackColor = System.Drawing.SystemColors.Control;
			this._Btn_Cmd2_10.Cursor = System.Windows.Forms.Cursors.Default;
			this._Btn_Cmd2_10.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
			this._Btn_Cmd2_10.FlatAppearance.BorderSize = 0;
			this._Btn_Cmd2_10.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
			this._Btn_Cmd2_10.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
			this._Btn_Cmd2_10.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._Btn_Cmd2_10.ForeColor = System.Drawing.SystemColors.ControlText;
			this._Btn_Cmd2_10.Image = ((System.Drawing.Image)(resources.GetObject("_Btn_Cmd2_10.Image")));
			this._Btn_Cmd2_10.Location = new System.Drawing.Point(346, 270);
			this._Btn_Cmd2_10.Name = "_Btn_Cmd2_10";
			this._Btn_Cmd2_10.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Btn_Cmd2_10.Size = new System.Drawing.Size(20, 23);
			this._Btn_Cmd2_10.TabIndex = 48;
			this._Btn_Cmd2_10.TabStop = false;
			this.ToolTip1.SetToolTip(this._Btn_Cmd2_10, "Display calendar");
			this._Btn_Cmd2_10.UseVisualStyleBackColor = false;
			this._Btn_Cmd2_10.Click += new System.EventHandler(this.Btn_Cmd2_Click);
			this._Btn_Cmd2_10.MouseEnter += new System.EventHandler(this.Btn_Cmd_MouseEnter);
			this._Btn_Cmd2_10.MouseLeave += new System.EventHandler(this.Btn_Cmd_MouseLeave);
			this.cmd_Cancel.BackColor = System.Drawing.SystemColors.Control;
			this.cmd_Cancel.Cursor = System.Windows.Forms.Cursors.Default;
			this.cmd_Cancel.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cmd_Cancel.Location = new System.Drawing.Point(513, 303);
			this.cmd_Cancel.Name = "cmd_Cancel";
			this.cmd_Cancel.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.cmd_Cancel.Size = new System.Drawing.Size(80, 25);
			this.cmd_Cancel.TabIndex = 21;
			this.cmd_Cancel.Text = "Cancel";
			this.cmd_Cancel.UseVisualStyleBackColor = true;
			this.cmd_Cancel.Click += new System.EventHandler(this.cmd_Cancel_Click);
			this.cmd_OK.BackColor = System.Drawing.SystemColors.Control;
			this.cmd_OK.Cursor = System.Windows.Forms.Cursors.Default;
			this.cmd_OK.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cmd_OK.Location = new System.Drawing.Point(429, 303);
			this.cmd_OK.Name = "cmd_OK";
			this.cmd_OK.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.cmd_OK.Size = new System.Drawing.Size(80, 25);
			this.cmd_OK.TabIndex = 20;
			this.cmd_OK.Text = "OK";
			this.cmd_OK.UseVisualStyleBackColor = true;
			this.cmd_OK.Click += new System.EventHandler(this.cmd_OK_Click);
			this.Frame5.BackColor = System.Drawing.SystemColors.Control;
			this.Frame5.Controls.Add(this._SrtNme_2);
			this.Frame5.Controls.Add(this._SrtNme_1);
			this.Frame5.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Frame5.Location = new System.Drawing.Point(429, 137);
			this.Frame5.Name = "Frame5";
			this.Frame5.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Frame5.Size = new System.Drawing.Size(164, 82);
			this.Frame5.TabIndex = 18;
			this.Frame5.TabStop = false;
			this.Frame5.Text = "Sort by";
			this._SrtNme_2.AutoSize = true;
			this._SrtNme_2.BackColor = System.Drawing.SystemColors.Control;
			this._SrtNme_2.Cursor = System.Windows.Forms.Cursors.Default;
			this._SrtNme_2.ForeColor = System.Drawing.SystemColors.WindowText;
			this._SrtNme_2.Location = new System.Drawing.Point(30, 49);
			this._SrtNme_2.Name = "_SrtNme_2";
			this._SrtNme_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._SrtNme_2.Size = new System.Drawing.Size(57, 19);
			this._SrtNme_2.TabIndex = 19;
			this._SrtNme_2.TabStop = true;
			this._SrtNme_2.Text = "Name";
			this._SrtNme_2.UseVisualStyleBackColor = false;
			this._SrtNme_1.AutoSize = true;
			this._SrtNme_1.BackColor = System.Drawing.SystemColors.Control;
			this._SrtNme_1.Checked = true;
			this._SrtNme_1.Cursor = System.Windows.Forms.Cursors.Default;
			this._SrtNme_1.ForeColor = System.Drawing.SystemColors.WindowText;
			this._SrtNme_1.Location = new System.Drawing.Point(30, 24);
			this._SrtNme_1.Name = "_SrtNme_1";
			this._SrtNme_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._SrtNme_1.Size = new System.Drawing.Size(69, 19);
			this._SrtNme_1.TabIndex = 18;
			this._SrtNme_1.TabStop = true;
			this._SrtNme_1.Text = "Number";
			this._SrtNme_1.UseVisualStyleBackColor = false;
			this.Frame3.BackColor = System.Drawing.SystemColors.Control;
			this.Frame3.Controls.Add(this._Option1_3);
			this.Frame3.Controls.Add(this._Option1_2);
			this.Frame3.Controls.Add(this._Option1_1);
			this.Frame3.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Frame3.Location = new System.Drawing.Point(429, 18);
			this.Frame3.Name = "Frame3";
			this.Frame3.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Frame3.Size = new System.Drawing.Size(164, 107);
			this.Frame3.TabIndex = 15;
			this.Frame3.TabStop = false;
			this.Frame3.Text = "Sort on";
			this._Option1_3.AutoSize = true;
			this._Option1_3.BackColor = System.Drawing.SystemColors.Control;
			this._Option1_3.Cursor = System.Windows.Forms.Cursors.Default;
			this._Option1_3.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Option1_3.Location = new System.Drawing.Point(30, 74);
			this._Option1_3.Name = "_Option1_3";
			this._Option1_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Option1_3.Size = new System.Drawing.Size(107, 19);
			this._Option1_3.TabIndex = 17;
			this._Option1_3.TabStop = true;
			this._Option1_3.Text = "Scheduled Date";
			this._Option1_3.UseVisualStyleBackColor = false;
			this._Option1_2.AutoSize = true;
			this._Option1_2.BackColor = System.Drawing.SystemColors.Control;
			this._Option1_2.Cursor = System.Windows.Forms.Cursors.Default;
			this._Option1_2.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Option1_2.Location = new System.Drawing.Point(30, 49);
			this._Option1_2.Name = "_Option1_2";
			this._Option1_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Option1_2.Size = new System.Drawing.Size(62, 19);
			this._Option1_2.TabIndex = 16;
			this._Option1_2.TabStop = true;
			this._Option1_2.Text = "Vendor";
			this._Option1_2.UseVisualStyleBackColor = false;
			this._Option1_1.AutoSize = true;
			this._Option1_1.BackColor = System.Drawing.SystemColors.Control;
			this._Option1_1.Checked = true;
			this._Option1_1.Cursor = System.Windows.Forms.Cursors.Default;
			this._Option1_1.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Option1_1.Location = new System.Drawing.Point(30, 24);
			this._Option1_1.Name = "_Option1_1";
			this._Option1_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Option1_1.Size = new System.Drawing.Size(43, 19);
			this._Option1_1.TabIndex = 15;
			this._Option1_1.TabStop = true;
			this._Option1_1.Text = "Job";
			this._Option1_1.UseVisualStyleBackColor = false;
			this.Frame1.BackColor = System.Drawing.SystemColors.Control;
			this.Frame1.Controls.Add(this._Btn_Cmd2_10);
			this.Frame1.Controls.Add(this._Btn_Cmd2_9);
			this.Frame1.Controls.Add(this._Btn_Cmd_10);
			this.Frame1.Controls.Add(this._Btn_Cmd_9);
			this.Frame1.Controls.Add(this._Btn_Cmd2_7);
			this.Frame1.Controls.Add(this._Btn_Cmd_7);
			this.Frame1.Controls.Add(this._Btn_Cmd2_4);
			this.Frame1.Controls.Add(this._Btn_Cmd_4);
			this.Frame1.Controls.Add(this._Btn_Cmd_3);
			this.Frame1.Controls.Add(this._Btn_Cmd2_1);
			this.Frame1.Controls.Add(this._Btn_Cmd_1);
			this.Frame1.Controls.Add(this._Label1_9);
			this.Frame1.Controls.Add(this._Label1_8);
			this.Frame1.Controls.Add(this._Label1_7);
			this.Frame1.Controls.Add(this._Label1_6);
			this.Frame1.Controls.Add(this._Label1_5);
			this.Frame1.Controls.Add(this._Label1_1);
			this.Frame1.Controls.Add(this._Label1_0);
			this.Frame1.Controls.Add(this._Label1_4);
			this.Frame1.Controls.Add(this._Label1_3);
			this.Frame1.Controls.Add(this._Label1_2);
			this.Frame1.Controls.Add(this._Text1_10);
			this.Frame1.Controls.Add(this._Text2_10);
			this.Frame1.Controls.Add(this._Text1_9);
			this.Frame1.Controls.Add(this._Text2_9);
			this.Frame1.Controls.Add(this._Text1_8);
			this.Frame1.Controls.Add(this._Text1_7);
			this.Frame1.Controls.Add(this._Text2_7);
			this.Frame1.Controls.Add(this._Text1_6);
			this.Frame1.Controls.Add(this._Text1_5);
			this.Frame1.Controls.Add(this._Text1_4);
			this.Frame1.Controls.Add(this._Text2_4);
			this.Frame1.Controls.Add(this._Text1_3);
			this.Frame1.Controls.Add(this._Text1_2);
			this.Frame1.Controls.Add(this._Text1_1);
			this.Frame1.Controls.Add(this._Text2_1);
			this.Frame1.Controls.Add(this._Btn_Cmd_8);
			this.Frame1.Controls.Add(this._Btn_Cmd_5);
			this.Frame1.Controls.Add(this._Btn_Cmd_2);
			this.Frame1.Controls.Add(this._Btn_Cmd_6);
			this.Frame1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Frame1.Location = new System.Drawing.Point(24, 18);
			this.Frame1.Name = "Frame1";
			this.Frame1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Frame1.Size = new System.Drawing.Size(384, 310);
			this.Frame1.TabIndex = 0;
			this.Frame1.TabStop = false;
			this.Frame1.Text = "Selection Criteria";
			this._Label1_9.BackColor = System.Drawing.SystemColors.Control;
			this._Label1_9.Cursor = System.Windows.Forms.Cursors.Default;
			this._Label1_9.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Label1_9.Location = new System.Drawing.Point(5, 219);
			this._Label1_9.Name = "_Label1_9";
			this._Label1_9.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Label1_9.Size = new System.Drawing.Size(112, 15);
			this._Label1_9.TabIndex = 39;
			this._Label1_9.Text = "Task Pick List";
			this._Label1_9.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this._Label1_8.BackColor = System.Drawing.SystemColors.Control;
			this._Label1_8.Cursor = System.Windows.Forms.Cursors.Default;
			this._Label1_8.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Label1_8.Location = new System.Drawing.Point(5, 138);
			this._Label1_8.Name = "_Label1_8";
			this._Label1_8.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Label1_8.Size = new System.Drawing.Size(112, 15);
			this._Label1_8.TabIndex = 38;
			this._Label1_8.Text = "Vendor Pick List";
			this._Label1_8.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this._Label1_7.BackColor = System.Drawing.SystemColors.Control;
			this._Label1_7.Cursor = System.Windows.Forms.Cursors.Default;
			this._Label1_7.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Label1_7.Location = new System.Drawing.Point(5, 57);
			this._Label1_7.Name = "_Label1_7";
			this._Label1_7.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Label1_7.Size = new System.Drawing.Size(112, 15);
			this._Label1_7.TabIndex = 37;
			this._Label1_7.Text = "Job Pick List";
			this._Label1_7.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this._Label1_6.BackColor = System.Drawing.SystemColors.Control;
			this._Label1_6.Cursor = System.Windows.Forms.Cursors.Default;
			this._Label1_6.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Label1_6.Location = new System.Drawing.Point(5, 246);
			this._Label1_6.Name = "_Label1_6";
			this._Label1_6.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Label1_6.Size = new System.Drawing.Size(112, 15);
			this._Label1_6.TabIndex = 35;
			this._Label1_6.Text = "Order Date";
			this._Label1_6.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this._Label1_5.BackColor = System.Drawing.SystemColors.Control;
			this._Label1_5.Cursor = System.Windows.Forms.Cursors.Default;
			this._Label1_5.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Label1_5.Location = new System.Drawing.Point(5, 192);
			this._Label1_5.Name = "_Label1_5";
			this._Label1_5.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Label1_5.Size = new System.Drawing.Size(112, 15);
			this._Label1_5.TabIndex = 34;
			this._Label1_5.Text = "Task";
			this._Label1_5.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this._Label1_1.BackColor = System.Drawing.SystemColors.Control;
			this._Label1_1.Cursor = System.Windows.Forms.Cursors.Default;
			this._Label1_1.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Label1_1.Location = new System.Drawing.Point(5, 165);
			this._Label1_1.Name = "_Label1_1";
			this._Label1_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Label1_1.Size = new System.Drawing.Size(112, 15);
			this._Label1_1.TabIndex = 32;
			this._Label1_1.Text = "PO Type Pick List";
			this._Label1_1.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this._Label1_0.BackColor = System.Drawing.SystemColors.Control;
			this._Label1_0.Cursor = System.Windows.Forms.Cursors.Default;
			this._Label1_0.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Label1_0.Location = new System.Drawing.Point(5, 84);
			this._Label1_0.Name = "_Label1_0";
			this._Label1_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Label1_0.Size = new System.Drawing.Size(112, 15);
			this._Label1_0.TabIndex = 30;
			this._Label1_0.Text = "Phase";
			this._Label1_0.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this._Label1_4.BackColor = System.Drawing.SystemColors.Control;
			this._Label1_4.Cursor = System.Windows.Forms.Cursors.Default;
			this._Label1_4.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Label1_4.Location = new System.Drawing.Point(5, 273);
			this._Label1_4.Name = "_Label1_4";
			this._Label1_4.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Label1_4.Size = new System.Drawing.Size(112, 15);
			this._Label1_4.TabIndex = 25;
			this._Label1_4.Text = "Scheduled Date";
			this._Label1_4.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this._Label1_3.BackColor = System.Drawing.SystemColors.Control;
			this._Label1_3.Cursor = System.Windows.Forms.Cursors.Default;
			this._Label1_3.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Label1_3.Location = new System.Drawing.Point(5, 111);
			this._Label1_3.Name = "_Label1_3";
			this._Label1_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Label1_3.Size = new System.Drawing.Size(112, 15);
			this._Label1_3.TabIndex = 24;
			this._Label1_3.Text = "Vendor";
			this._Label1_3.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this._Label1_2.BackColor = System.Drawing.SystemColors.Control;
			this._Label1_2.Cursor = System.Windows.Forms.Cursors.Default;
			this._Label1_2.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Label1_2.Location = new System.Drawing.Point(5, 30);
			this._Label1_2.Name = "_Label1_2";
			this._Label1_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Label1_2.Size = new System.Drawing.Size(112, 15);
			this._Label1_2.TabIndex = 23;
			this._Label1_2.Text = "Job";
			this._Label1_2.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this._Text1_10.AcceptsReturn = true;
			this._Text1_10.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_10.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_10.DataChanged = false;
			this._Text1_10.DataField = "mscfld.dte4_3";
			this._Text1_10.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_10.HasChangeHistory = false;
			this._Text1_10.HideCaret = false;
			this._Text1_10.IsGridTextBox = false;
			this._Text1_10.KillF7Default = false;
			this._Text1_10.Location = new System.Drawing.Point(118, 270);
			this._Text1_10.MaxLength = 0;
			this._Text1_10.Name = "_Text1_10";
			this._Text1_10.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_10.SelectTextOnEnter = true;
			this._Text1_10.Size = new System.Drawing.Size(100, 23);
			this._Text1_10.SuppressMessages = false;
			this._Text1_10.SuppressSelectOnFocus = false;
			this._Text1_10.TabIndex = 13;
			this._Text1_10.Tag = "ND";
			this._Text1_10.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_10.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_10.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_10.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_10.Leave += new System.EventHandler(this.Text1_Leave);
			this._Text2_10.AcceptsReturn = true;
			this._Text2_10.BackColor = System.Drawing.SystemColors.Window;
			this._Text2_10.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text2_10.DataChanged = false;
			this._Text2_10.DataField = "mscfld.dte4_3";
			this._Text2_10.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text2_10.HasChangeHistory = false;
			this._Text2_10.HideCaret = false;
			this._Text2_10.IsGridTextBox = false;
			this._Text2_10.KillF7Default = false;
			this._Text2_10.Location = new System.Drawing.Point(246, 270);
			this._Text2_10.MaxLength = 0;
			this._Text2_10.Name = "_Text2_10";
			this._Text2_10.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text2_10.SelectTextOnEnter = true;
			this._Text2_10.Size = new System.Drawing.Size(100, 23);
			this._Text2_10.SuppressMessages = false;
			this._Text2_10.SuppressSelectOnFocus = false;
			this._Text2_10.TabIndex = 14;
			this._Text2_10.Tag = "ND";
			this._Text2_10.UnderlineColor = System.Drawing.Color.Red;
			this._Text2_10.Enter += new System.EventHandler(this.Text2_Enter);
			this._Text2_10.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text2_KeyDown);
			this._Text2_10.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text2_KeyPress);
			this._Text2_10.Leave += new System.EventHandler(this.Text2_Leave);
			this._Text1_9.AcceptsReturn = true;
			this._Text1_9.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_9.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_9.DataChanged = false;
			this._Text1_9.DataField = "mscfld.dte4_3";
			this._Text1_9.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_9.HasChangeHistory = false;
			this._Text1_9.HideCaret = false;
			this._Text1_9.IsGridTextBox = false;
			this._Text1_9.KillF7Default = false;
			this._Text1_9.Location = new System.Drawing.Point(118, 243);
			this._Text1_9.MaxLength = 0;
			this._Text1_9.Name = "_Text1_9";
			this._Text1_9.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_9.SelectTextOnEnter = true;
			this._Text1_9.Size = new System.Drawing.Size(100, 23);
			this._Text1_9.SuppressMessages = false;
			this._Text1_9.SuppressSelectOnFocus = false;
			this._Text1_9.TabIndex = 11;
			this._Text1_9.Tag = "ND";
			this._Text1_9.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_9.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_9.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_9.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_9.Leave += new System.EventHandler(this.Text1_Leave);
			this._Text2_9.AcceptsReturn = true;
			this._Text2_9.BackColor = System.Drawing.SystemColors.Window;
			this._Text2_9.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text2_9.DataChanged = false;
			this._Text2_9.DataField = "mscfld.dte4_3";
			this._Text2_9.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text2_9.HasChangeHistory = false;
			this._Text2_9.HideCaret = false;
			this._Text2_9.IsGridTextBox = false;
			this._Text2_9.KillF7Default = false;
			this._Text2_9.Location = new System.Drawing.Point(246, 243);
			this._Text2_9.MaxLength = 0;
			this._Text2_9.Name = "_Text2_9";
			this._Text2_9.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text2_9.SelectTextOnEnter = true;
			this._Text2_9.Size = new System.Drawing.Size(100, 23);
			this._Text2_9.SuppressMessages = false;
			this._Text2_9.SuppressSelectOnFocus = false;
			this._Text2_9.TabIndex = 12;
			this._Text2_9.Tag = "ND";
			this._Text2_9.UnderlineColor = System.Drawing.Color.Red;
			this._Text2_9.Enter += new System.EventHandler(this.Text2_Enter);
			this._Text2_9.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text2_KeyDown);
			this._Text2_9.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text2_KeyPress);
			this._Text2_9.Leave += new System.EventHandler(this.Text2_Leave);
			this._Text1_8.AcceptsReturn = true;
			this._Text1_8.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_8.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_8.DataChanged = false;
			this._Text1_8.DataField = "mscfld.potask";
			this._Text1_8.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_8.HasChangeHistory = false;
			this._Text1_8.HideCaret = false;
			this._Text1_8.IsGridTextBox = false;
			this._Text1_8.KillF7Default = false;
			this._Text1_8.Location = new System.Drawing.Point(118, 216);
			this._Text1_8.MaxLength = 0;
			this._Text1_8.Name = "_Text1_8";
			this._Text1_8.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_8.SelectTextOnEnter = true;
			this._Text1_8.Size = new System.Drawing.Size(228, 23);
			this._Text1_8.SuppressMessages = false;
			this._Text1_8.SuppressSelectOnFocus = false;
			this._Text1_8.TabIndex = 10;
			this._Text1_8.Tag = "ND";
			this._Text1_8.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_8.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_8.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_8.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_8.Leave += new System.EventHandler(this.Text1_Leave);
			this._Text1_7.AcceptsReturn = true;
			this._Text1_7.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_7.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_7.DataChanged = false;
			this._Text1_7.DataField = "tkflin.tsknum";
			this._Text1_7.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_7.HasChangeHistory = false;
			this._Text1_7.HideCaret = false;
			this._Text1_7.IsGridTextBox = false;
			this._Text1_7.KillF7Default = false;
			this._Text1_7.Location = new System.Drawing.Point(118, 189);
			this._Text1_7.MaxLength = 0;
			this._Text1_7.Name = "_Text1_7";
			this._Text1_7.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_7.SelectTextOnEnter = true;
			this._Text1_7.Size = new System.Drawing.Size(100, 23);
			this._Text1_7.SuppressMessages = false;
			this._Text1_7.SuppressSelectOnFocus = false;
			this._Text1_7.TabIndex = 8;
			this._Text1_7.Tag = "ND";
			this._Text1_7.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_7.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_7.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_7.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_7.Leave += new System.EventHandler(this.Text1_Leave);
			this._Text2_7.AcceptsReturn = true;
			this._Text2_7.BackColor = System.Drawing.SystemColors.Window;
			this._Text2_7.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text2_7.DataChanged = false;
			this._Text2_7.DataField = "tkflin.tsknum";
			this._Text2_7.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text2_7.HasChangeHistory = false;
			this._Text2_7.HideCaret = false;
			this._Text2_7.IsGridTextBox = false;
			this._Text2_7.KillF7Default = false;
			this._Text2_7.Location = new System.Drawing.Point(246, 189);
			this._Text2_7.MaxLength = 0;
			this._Text2_7.Name = "_Text2_7";
			this._Text2_7.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text2_7.SelectTextOnEnter = true;
			this._Text2_7.Size = new System.Drawing.Size(100, 23);
			this._Text2_7.SuppressMessages = false;
			this._Text2_7.SuppressSelectOnFocus = false;
			this._Text2_7.TabIndex = 9;
			this._Text2_7.Tag = "ND";
			this._Text2_7.UnderlineColor = System.Drawing.Color.Red;
			this._Text2_7.Enter += new System.EventHandler(this.Text2_Enter);
			this._Text2_7.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text2_KeyDown);
			this._Text2_7.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text2_KeyPress);
			this._Text2_7.Leave += new System.EventHandler(this.Text2_Leave);
			this._Text1_6.AcceptsReturn = true;
			this._Text1_6.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_6.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_6.DataChanged = false;
			this._Text1_6.DataField = "mscfld.potype";
			this._Text1_6.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_6.HasChangeHistory = false;
			this._Text1_6.HideCaret = false;
			this._Text1_6.IsGridTextBox = false;
			this._Text1_6.KillF7Default = false;
			this._Text1_6.Location = new System.Drawing.Point(118, 162);
			this._Text1_6.MaxLength = 0;
			this._Text1_6.Name = "_Text1_6";
			this._Text1_6.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_6.SelectTextOnEnter = true;
			this._Text1_6.Size = new System.Drawing.Size(228, 23);
			this._Text1_6.SuppressMessages = false;
			this._Text1_6.SuppressSelectOnFocus = false;
			this._Text1_6.TabIndex = 7;
			this._Text1_6.Tag = "ND";
			this._Text1_6.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_6.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_6.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_6.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_6.Leave += new System.EventHandler(this.Text1_Leave);
			this._Text1_5.AcceptsReturn = true;
			this._Text1_5.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_5.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_5.DataChanged = false;
			this._Text1_5.DataField = "mscfld.vndlst";
			this._Text1_5.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_5.HasChangeHistory = false;
			this._Text1_5.HideCaret = false;
			this._Text1_5.IsGridTextBox = false;
			this._Text1_5.KillF7Default = false;
			this._Text1_5.Location = new System.Drawing.Point(118, 135);
			this._Text1_5.MaxLength = 0;
			this._Text1_5.Name = "_Text1_5";
			this._Text1_5.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_5.SelectTextOnEnter = true;
			this._Text1_5.Size = new System.Drawing.Size(228, 23);
			this._Text1_5.SuppressMessages = false;
			this._Text1_5.SuppressSelectOnFocus = false;
			this._Text1_5.TabIndex = 6;
			this._Text1_5.Tag = "ND";
			this._Text1_5.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_5.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_5.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_5.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_5.Leave += new System.EventHandler(this.Text1_Leave);
			this._Text1_4.AcceptsReturn = true;
			this._Text1_4.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_4.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_4.DataChanged = false;
			this._Text1_4.DataField = "mscfld.vnd43f";
			this._Text1_4.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_4.HasChangeHistory = false;
			this._Text1_4.HideCaret = false;
			this._Text1_4.IsGridTextBox = false;
			this._Text1_4.KillF7Default = false;
			this._Text1_4.Location = new System.Drawing.Point(118, 108);
			this._Text1_4.MaxLength = 0;
			this._Text1_4.Name = "_Text1_4";
			this._Text1_4.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_4.SelectTextOnEnter = true;
			this._Text1_4.Size = new System.Drawing.Size(100, 23);
			this._Text1_4.SuppressMessages = false;
			this._Text1_4.SuppressSelectOnFocus = false;
			this._Text1_4.TabIndex = 4;
			this._Text1_4.Tag = "ND";
			this._Text1_4.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_4.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_4.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_4.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_4.Leave += new System.EventHandler(this.Text1_Leave);
			this._Text2_4.AcceptsReturn = true;
			this._Text2_4.BackColor = System.Drawing.SystemColors.Window;
			this._Text2_4.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text2_4.DataChanged = false;
			this._Text2_4.DataField = "mscfld.vnd43l";
			this._Text2_4.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text2_4.HasChangeHistory = false;
			this._Text2_4.HideCaret = false;
			this._Text2_4.IsGridTextBox = false;
			this._Text2_4.KillF7Default = false;
			this._Text2_4.Location = new System.Drawing.Point(246, 108);
			this._Text2_4.MaxLength = 0;
			this._Text2_4.Name = "_Text2_4";
			this._Text2_4.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text2_4.SelectTextOnEnter = true;
			this._Text2_4.Size = new System.Drawing.Size(100, 23);
			this._Text2_4.SuppressMessages = false;
			this._Text2_4.SuppressSelectOnFocus = false;
			this._Text2_4.TabIndex = 5;
			this._Text2_4.Tag = "ND";
			this._Text2_4.UnderlineColor = System.Drawing.Color.Red;
			this._Text2_4.Enter += new System.EventHandler(this.Text2_Enter);
			this._Text2_4.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text2_KeyDown);
			this._Text2_4.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text2_KeyPress);
			this._Text2_4.Leave += new System.EventHandler(this.Text2_Leave);
			this._Text1_3.AcceptsReturn = true;
			this._Text1_3.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_3.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_3.DataChanged = false;
			this._Text1_3.DataField = "pchord.phsnum";
			this._Text1_3.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_3.HasChangeHistory = false;
			this._Text1_3.HideCaret = false;
			this._Text1_3.IsGridTextBox = false;
			this._Text1_3.KillF7Default = false;
			this._Text1_3.Location = new System.Drawing.Point(118, 81);
			this._Text1_3.MaxLength = 0;
			this._Text1_3.Name = "_Text1_3";
			this._Text1_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_3.SelectTextOnEnter = true;
			this._Text1_3.Size = new System.Drawing.Size(228, 23);
			this._Text1_3.SuppressMessages = false;
			this._Text1_3.SuppressSelectOnFocus = false;
			this._Text1_3.TabIndex = 3;
			this._Text1_3.Tag = "ND";
			this._Text1_3.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_3.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_3.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_3.Leave += new System.EventHandler(this.Text1_Leave);
			this._Text1_2.AcceptsReturn = true;
			this._Text1_2.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_2.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_2.DataChanged = false;
			this._Text1_2.DataField = "mscfld.joblst";
			this._Text1_2.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_2.HasChangeHistory = false;
			this._Text1_2.HideCaret = false;
			this._Text1_2.IsGridTextBox = false;
			this._Text1_2.KillF7Default = false;
			this._Text1_2.Location = new System.Drawing.Point(118, 54);
			this._Text1_2.MaxLength = 0;
			this._Text1_2.Name = "_Text1_2";
			this._Text1_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_2.SelectTextOnEnter = true;
			this._Text1_2.Size = new System.Drawing.Size(228, 23);
			this._Text1_2.SuppressMessages = false;
			this._Text1_2.SuppressSelectOnFocus = false;
			this._Text1_2.TabIndex = 2;
			this._Text1_2.Tag = "ND";
			this._Text1_2.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_2.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_2.Leave += new System.EventHandler(this.Text1_Leave);
			this._Text1_1.AcceptsReturn = true;
			this._Text1_1.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_1.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_1.DataChanged = false;
			this._Text1_1.DataField = "mscfld.job43f";
			this._Text1_1.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_1.HasChangeHistory = false;
			this._Text1_1.HideCaret = false;
			this._Text1_1.IsGridTextBox = false;
			this._Text1_1.KillF7Default = false;
			this._Text1_1.Location = new System.Drawing.Point(118, 27);
			this._Text1_1.MaxLength = 0;
			this._Text1_1.Name = "_Text1_1";
			this._Text1_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_1.SelectTextOnEnter = true;
			this._Text1_1.Size = new System.Drawing.Size(100, 23);
			this._Text1_1.SuppressMessages = false;
			this._Text1_1.SuppressSelectOnFocus = false;
			this._Text1_1.TabIndex = 0;
			this._Text1_1.Tag = "ND";
			this._Text1_1.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_1.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_1.Leave += new System.EventHandler(this.Text1_Leave);
			this._Text2_1.AcceptsReturn = true;
			this._Text2_1.BackColor = System.Drawing.SystemColors.Window;
			this._Text2_1.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text2_1.DataChanged = false;
			this._Text2_1.DataField = "mscfld.job43l";
			this._Text2_1.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text2_1.HasChangeHistory = false;
			this._Text2_1.HideCaret = false;
			this._Text2_1.IsGridTextBox = false;
			this._Text2_1.KillF7Default = false;
			this._Text2_1.Location = new System.Drawing.Point(246, 27);
			this._Text2_1.MaxLength = 0;
			this._Text2_1.Name = "_Text2_1";
			this._Text2_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text2_1.SelectTextOnEnter = true;
			this._Text2_1.Size = new System.Drawing.Size(100, 23);
			this._Text2_1.SuppressMessages = false;
			this._Text2_1.SuppressSelectOnFocus = false;
			this._Text2_1.TabIndex = 1;
			this._Text2_1.Tag = "ND";
			this._Text2_1.UnderlineColor = System.Drawing.Color.Red;
			this._Text2_1.Enter += new System.EventHandler(this.Text2_Enter);
			this._Text2_1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text2_KeyDown);
			this._Text2_1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text2_KeyPress);
			this._Text2_1.Leave += new System.EventHandler(this.Text2_Leave);
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(615, 345);
			this.Controls.Add(this.cmd_Cancel);
			this.Controls.Add(this.cmd_OK);
			this.Controls.Add(this.Frame5);
			this.Controls.Add(this.Frame3);
			this.Controls.Add(this.Frame1);
			this.Cursor = System.Windows.Forms.Cursors.Default;
			this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ZalriRix.MasterBuilder.Properties.Resources.ProductIcon;
			this.Location = new System.Drawing.Point(10, 30);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PurchaseOrderSelection";
			this.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Tag = "frm4_3_1";
			this.Text = "Select Purchase Orders to Issue";
			this.Load += new System.EventHandler(this.PurchaseOrderSelection_Load);
			this.Shown += new System.EventHandler(this.PurchaseOrderSelection_Shown);
			this.Frame5.ResumeLayout(false);
			this.Frame5.PerformLayout();
			this.Frame3.ResumeLayout(false);
			this.Frame3.PerformLayout();
			this.Frame1.ResumeLayout(false);
			this.Frame1.PerformLayout();
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Each control goes into the slot matching its name's suffix, so the index a handler gets
		/// from Array.IndexOf is the row number used in Crt_Qry.
		/// </summary>
		private void InitializeLabel1()
		{
			this.Label1[9] = this._Label1_9;
			this.Label1[8] = this._Label1_8;
			this.Label1[7] = this._Label1_7;
			this.Label1[6] = this._Label1_6;
			this.Label1[5] = this._Label1_5;
			this.Label1[1] = this._Label1_1;
			this.Label1[0] = this._Label1_0;
			this.Label1[4] = this._Label1_4;
			this.Label1[3] = this._Label1_3;
			this.Label1[2] = this._Label1_2;
		}
		/// <summary>
		/// Slots 1 to 10 line up with Text1, so a click on button n focuses Text1[n]; slot 0 stays
		/// null.
		/// </summary>
		private void InitializeBtn_Cmd()
		{
			this.Btn_Cmd[10] = this._Btn_Cmd_10;
			this.Btn_Cmd[9] = this._Btn_Cmd_9;
			this.Btn_Cmd[8] = this._Btn_Cmd_8;
			this.Btn_Cmd[7] = this._Btn_Cmd_7;
			this.Btn_Cmd[6] = this._Btn_Cmd_6;
			this.Btn_Cmd[5] = this._Btn_Cmd_5;
			this.Btn_Cmd[4] = this._Btn_Cmd_4;
			this.Btn_Cmd[3] = this._Btn_Cmd_3;
			this.Btn_Cmd[2] = this._Btn_Cmd_2;
			this.Btn_Cmd[1] = this._Btn_Cmd_1;
		}
		/// <summary>
		/// Only rows 1, 4, 7, 9 and 10 have an upper-bound box, so only those slots are filled and
		/// the rest stay null.
		/// </summary>
		private void InitializeBtn_Cmd2()
		{
			this.Btn_Cmd2[1] = this._Btn_Cmd2_1;
			this.Btn_Cmd2[4] = this._Btn_Cmd2_4;
			this.Btn_Cmd2[7] = this._Btn_Cmd2_7;
			this.Btn_Cmd2[9] = this._Btn_Cmd2_9;
			this.Btn_Cmd2[10] = this._Btn_Cmd2_10;
		}
		private void InitializeOption1()
		{
			this.Option1[3] = this._Option1_3;
			this.Option1[2] = this._Option1_2;
			this.Option1[1] = this._Option1_1;
		}
		private void InitializeSrtNme()
		{
			this.SrtNme[2] = this._SrtNme_2;
			this.SrtNme[1] = this._SrtNme_1;
		}
		/// <summary>
		/// Row meanings read by Crt_Qry: 1 and 2 are the job range and job list, 3 phase, 4 and 5
		/// the vendor range and list, 6 PO type, 7 and 8 the task range and list, 9 order date, 10
		/// scheduled date.
		/// </summary>
		private void InitializeText1()
		{
			this.Text1[10] = this._Text1_10;
			this.Text1[9] = this._Text1_9;
			this.Text1[7] = this._Text1_7;
			this.Text1[4] = this._Text1_4;
			this.Text1[1] = this._Text1_1;
			this.Text1[8] = this._Text1_8;
			this.Text1[6] = this._Text1_6;
			this.Text1[5] = this._Text1_5;
			this.Text1[3] = this._Text1_3;
			this.Text1[2] = this._Text1_2;
		}
		private void InitializeText2()
		{
			this.Text2[10] = this._Text2_10;
			this.Text2[9] = this._Text2_9;
			this.Text2[7] = this._Text2_7;
			this.Text2[4] = this._Text2_4;
			this.Text2[1] = this._Text2_1;
		}
		/// <summary>
		/// Sized 11 so suffixes 1 to 10 index directly; Option1 uses 1 to 3 and SrtNme uses 1 to 2
		/// in the same way.
		/// </summary>
		public Button[] Btn_Cmd = new Button[11];
		public Button[] Btn_Cmd2 = new Button[11];
		public Label[] Label1 = new Label[10];
		public RadioButton[] Option1 = new RadioButton[4];
		public RadioButton[] SrtNme = new RadioButton[3];
		public VbxTextBox[] Text1 = new VbxTextBox[11];
		public VbxTextBox[] Text2 = new VbxTextBox[11];

		/// <summary>
		/// Holds the designer caption captured in Load, so Shown can build the window title from
		/// it.
		/// </summary>
		private string formBasicCaption = string.Empty;

		// Default instance for Forms
		private static PurchaseOrderSelection m_vb6FormDefInstance;
		private static bool m_InitializingDefInstance;
		public static PurchaseOrderSelection DefInstance
		{
			get
			{
				// A disposed default is replaced too, so closing the dialog and reading
				// DefInstance again yields a fresh form.
				if (m_vb6FormDefInstance is null || m_vb6FormDefInstance.IsDisposed)
				{
					// Raising the flag makes the constructor assign itself as the default even
					// when the form is not the startup form.
					m_InitializingDefInstance = true;
					m_vb6FormDefInstance = new PurchaseOrderSelection();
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
		/// LstFcs is -1 while the pointer is over a picker button and 0 otherwise; Changes is
		/// passed by reference to every FormManager text handler, so all boxes share one value.
		/// </summary>
		int LstFcs;
		int Changes;

		/// <summary>
		/// Focuses the row's Text1 box, queues F5 to it and pumps messages, so the key is handled
		/// before the click returns.
		/// </summary>
		private void Btn_Cmd_Click(object eventSender, EventArgs eventArgs)
		{
			int index = Array.IndexOf(this.Btn_Cmd, eventSender);
			FormManager.Frm_Set_Fcs(this.Text1[index]);
			SendKeys.Send("{F5}");
			Application.DoEvents();
		}
		private void Btn_Cmd2_Click(object eventSender, EventArgs eventArgs)
		{
			int index = Array.IndexOf(this.Btn_Cmd2, eventSender);
			FormManager.Frm_Set_Fcs(this.Text2[index]);
			SendKeys.Send("{F5}");
			Application.DoEvents();
		}
		/// <summary>
		/// Marks that the pointer is on a picker button, so the Leave of the box losing focus to
		/// the click skips its leave processing.
		/// </summary>
		private void Btn_Cmd_MouseEnter(object eventSender, EventArgs eventArgs)
		{
			LstFcs = -1;
		}
		private void Btn_Cmd_MouseLeave(object eventSender, EventArgs eventArgs)
		{
			LstFcs = 0;
		}

		/// <summary>
		/// Keeps only digits, '/', '-' and '.'; for example "1a2/3#4" becomes "12/34", and null or
		/// empty gives an empty string. The result is placed between # delimiters in the query.
		/// </summary>
		private static string SqlDate(string value)
		{
			if (string.IsNullOrEmpty(value))
			{
				return string.Empty;
			}
			System.Text.StringBuilder result = new System.Text.StringBuilder(value.Length);
			foreach (char character in value)
			{
				if (char.IsDigit(character) || character == '/' || character == '-' || character == '.')
				{
					result.Append(character);
				}
			}
			return result.ToString();
		}

		/// <summary>
		/// Returns the from, where and Order By clauses, with no select list, always starting from
		/// unissued orders (issbch = 0) with status 1. The job, vendor and task lists are written
		/// back to their boxes with the text Str_Sql_Adl returns.
		/// </summary>
		public string Crt_Qry()
		{
			decimal firstNumber = default;
			decimal lastNumber = default;
			string rangeText = string.Empty;
			int sortOption = 0;
			string orderedQuery = string.Empty;
			string query = " where pchord.issbch = 0 and pchord.status = 1";
			string jobList = Text1[2].Text.Trim();
			// Puts a space after each comma, so "12,15" becomes "12, 15", before the value is
			// tested and passed on.
			jobList = jobList.Replace(",", ", ");
            // A list that yields a positive number takes precedence, and the range boxes for that
            // field are then ignored.
            if (MBString.Str_Num_Val(jobList) > 0)
            {
                string pre = " and ", pst = jobList;
                MBString.Str_Sql_Adl(0, ref query, "pchord.jobnum", ref pre, ref pst, firstNumber, lastNumber);
                Text1[2].Text = pst;
            }
            else
            {
                firstNumber = MBString.Str_Num_Val(Text1[1].Text);
                lastNumber = MBString.Str_Num_Val(Text2[1].Text);
                // A range is added only when both ends are positive, so a single bound adds
                // nothing. Reversed ends are swapped: 40 to 25 becomes 25 to 40.
                if (firstNumber > 0 && lastNumber > 0)
                {
                    if (firstNumber > lastNumber)
                    {
                        MBNumber.Swp_Num_Cur(ref firstNumber, ref lastNumber);
                    }
                    string pre = " and ";
                    MBString.Str_Sql_Adl(3, ref query, "pchord.jobnum", ref pre, ref rangeText, firstNumber, lastNumber);
                }
            }

            // Phase and PO type have no positive-value test and always go through mode 0, and
            // their boxes are rewritten with the returned text.
            string PrePhs = " and ";
			string phase = Text1[3].Text;
			MBString.Str_Sql_Adl(0, ref query, "pchord.phsnum", ref PrePhs, ref phase, firstNumber, lastNumber);
			Text1[3].Text = phase;

			string vendorList = Text1[5].Text.Trim();
			vendorList = vendorList.Replace(",", ", ");
            if (MBString.Str_Num_Val(vendorList) > 0)
            {
                string pre = " and ", pst = vendorList;
                MBString.Str_Sql_Adl(0, ref query, "pchord.vndnum", ref pre, ref pst, firstNumber, lastNumber);
                Text1[5].Text = pst;
            }
            else
            {
                firstNumber = MBString.Str_Num_Val(Text1[4].Text);
                lastNumber = MBString.Str_Num_Val(Text2[4].Text);
                if (firstNumber > 0 && lastNumber > 0)
                {
                    if (firstNumber > lastNumber)
                    {
                        MBNumber.Swp_Num_Cur(ref firstNumber, ref lastNumber);
                    }
                    string pre = " and ";
                    MBString.Str_Sql_Adl(3, ref query, "pchord.vndnum", ref pre, ref rangeText, firstNumber, lastNumber);
                }
            }

            string orderTypePrefix = " and ";
			string orderType = Text1[6].Text;
			MBString.Str_Sql_Adl(0, ref query, "pchord.ordtyp", ref orderTypePrefix, ref orderType, firstNumber, lastNumber);
			Text1[6].Text = orderType;
			string taskList = Text1[8].Text.Trim();
			taskList = taskList.Replace(",", ", ");
            if (MBString.Str_Num_Val(taskList) > 0)
            {
                string pre = " and ", pst = taskList;
                MBString.Str_Sql_Adl(0, ref query, "pchord.tsknum", ref pre, ref pst, firstNumber, lastNumber);
                Text1[8].Text = pst;
            }
            else
            {
                firstNumber = MBString.Str_Num_Val(Text1[7].Text);
                lastNumber = MBString.Str_Num_Val(Text2[7].Text);
                if (firstNumber > 0 && lastNumber > 0)
                {
                    if (firstNumber > lastNumber)
                    {
                        MBNumber.Swp_Num_Cur(ref firstNumber, ref lastNumber);
                    }

                    string pre = " and ";
                    MBString.Str_Sql_Adl(3, ref query, "pchord.tsknum", ref pre, ref rangeText, firstNumber, lastNumber);
                }
            }
            // With both dates present, Date2Num decides which box gives the lower bound. With one
            // date present, the range is open on the other side.
            if ((Text1[9].Text.Length > 0) && (Text2[9].Text.Length > 0))
			{
				if (MBDate.Date2Num(Text1[9].Text) <= MBDate.Date2Num(Text2[9].Text))
				{
					query = query + " and pchord.orddte >= #" + SqlDate(Text1[9].Text) + "# and pchord.orddte <= #" + SqlDate(Text2[9].Text) + "#";
				}
				else
				{
					query = query + " and pchord.orddte >= #" + SqlDate(Text2[9].Text) + "# and pchord.orddte <= #" + SqlDate(Text1[9].Text) + "#";
				}
			}
			else
			{
				if (Text1[9].Text.Length > 0)
				{
					query = query + " and pchord.orddte >= #" + SqlDate(Text1[9].Text) + "#";
				}
				if (Text2[9].Text.Length > 0)
				{
					query = query + " and pchord.orddte <= #" + SqlDate(Text2[9].Text) + "#";
				}
			}
			if ((Text1[10].Text.Length > 0) && (Text2[10].Text.Length > 0))
			{
				if (MBDate.Date2Num(Text1[10].Text) <= MBDate.Date2Num(Text2[10].Text))
				{
					query = query + " and pchord.schdte >= #" + SqlDate(Text1[10].Text) + "# and pchord.schdte <= #" + SqlDate(Text2[10].Text) + "#";
				}
				else
				{
					query = query + " and pchord.schdte >= #" + SqlDate(Text2[10].Text) + "# and pchord.schdte <= #" + SqlDate(Text1[10].Text) + "#";
				}
			}
			else
			{
				if (Text1[10].Text.Length > 0)
				{
					query = query + " and pchord.schdte >= #" + SqlDate(Text1[10].Text) + "#";
				}
				if (Text2[10].Text.Length > 0)
				{
					query = query + " and pchord.schdte <= #" + SqlDate(Text2[10].Text) + "#";
				}
			}

			// Picks the first checked sort-on option. If none is checked the loop ends at 4, no
			// case below matches, and the returned text has no from or Order By clause.
			for (sortOption = 1; sortOption <= 3; sortOption++)
			{
				if (Option1[sortOption].Checked)
				{
					break;
				}
			}

			// "Number" sorts on the stored codes; "Name" joins the job or vendor table to sort by
			// name. Both sort scheduled date the same way, and recnum breaks ties.
			if (SrtNme[1].Checked)
			{
				switch(sortOption)
				{
					case 1:
						{
							query = " from pchord " + query + " Order By pchord.jobnum,pchord.phsnum,pchord.recnum";
							break;
						}
					case 2:
						{
							query = " from pchord " + query + " Order By pchord.vndnum,pchord.recnum";
							break;
						}
					case 3:
						{
							query = " from pchord " + query + " Order By pchord.schdte,pchord.recnum";
							break;
						}
				}
			}
			else
			{
				switch(sortOption)
				{
					case 1:
						{
							orderedQuery = query + " Order By actrec.jobnme,pchord.recnum";
							query = " from pchord,actrec,pchord inner join actrec on pchord.jobnum = actrec.recnum" + orderedQuery;
							break;
						}
					case 2:
						{
							orderedQuery = query + " Order By actpay.vndnme,pchord.recnum";
							query = " from pchord,actpay,pchord inner join actpay on pchord.vndnum = actpay.recnum" + orderedQuery;
							break;
						}
					case 3:
						{
							query = " from pchord " + query + " Order By pchord.schdte,pchord.recnum";
							break;
						}
				}
			}
			return query;
		}
		private void cmd_Cancel_Click(Object eventSender, EventArgs eventArgs)
		{
			Close();
		}

		/// <summary>
		/// Cancel never reaches this, so it leaves IssueQuery unchanged; only OK sets it.
		/// </summary>
		private void cmd_OK_Click(Object eventSender, EventArgs eventArgs)
		{
			this.Cursor = Cursors.WaitCursor;
			IssuePurchaseOrders.DefInstance.IssueQuery = this.Crt_Qry();
			this.Cursor = Cursors.Default;
			Close();
		}

		/// <summary>
		/// Entering a box clears any picker flag before FormManager's got-focus processing.
		/// </summary>
		private void Text1_Enter(Object eventSender, EventArgs eventArgs)
		{
			LstFcs = 0;
			int index = Array.IndexOf(this.Text1, eventSender);
			FormManager.Frm_Txt_Gfc(ref Changes, this.Text1[index]);
		}
		private void Text1_KeyDown(Object eventSender, KeyEventArgs eventArgs)
		{
			int KeyCode = (int)eventArgs.KeyCode;
			// Modifier flags sit in the high word of KeyData (Shift 0x10000, Control 0x20000, Alt
			// 0x40000), so dividing gives 1, 2 and 4. For example, Ctrl+Shift gives 3, and the key
			// code in the low bits is dropped.
			int Shift = (int)eventArgs.KeyData / 0x10000;
			// The current job number is published before the key is processed, so FormManager's
			// handling of the key sees the job typed in row 1.
			GlobalConstants.JobAct = MBString.Str_Num_Val(Text1[1].Text).ToString();
			LstFcs = 0;
			int index = Array.IndexOf(this.Text1, eventSender);
			FormManager.Frm_Key_Dwn(this.Text1[index], KeyCode, Shift, ref Changes);
		}
		private void Text1_KeyPress(Object eventSender, KeyPressEventArgs eventArgs)
		{
			int KeyAscii = eventArgs.KeyChar;
			int index = Array.IndexOf(this.Text1, eventSender);
			FormManager.Frm_Txt_Lng(ref Changes, ref KeyAscii, this.Text1[index]);
			// A zero returned from Frm_Txt_Lng means the character is swallowed.
			if (KeyAscii == 0)
			{
				eventArgs.Handled = true;
			}
			eventArgs.KeyChar = Convert.ToChar(KeyAscii);
		}
		private void Text1_Leave(Object eventSender, EventArgs eventArgs)
		{
			// Focus went to a picker button, so leave processing is skipped once and the flag is
			// reset.
			if (LstFcs == -1)
			{
				LstFcs = 0;
				return;
			}
			if (LstFcs == 0)
			{
				int index = Array.IndexOf(this.Text1, eventSender);
				FormManager.Frm_Txt_Lfc(this.Text1[index]);
			}
		}
		/// <summary>
		/// Entering an upper-bound box first runs leave processing on the lower-bound box of the
		/// same row. When that returns -1, the lower value is copied into the upper box.
		/// </summary>
		private void Text2_Enter(Object eventSender, EventArgs eventArgs)
		{
			int index = Array.IndexOf(this.Text2, eventSender);
			if (FormManager.Frm_Txt_Lfc(this.Text1[index]) == -1)
			{
				index = Array.IndexOf(this.Text2, eventSender);
				int index2 = Array.IndexOf(this.Text2, eventSender);
				this.Text2[index].Text = this.Text1[index2].Text;
			}
			LstFcs = 0;
			index = Array.IndexOf(this.Text2, eventSender);
			FormManager.Frm_Txt_Gfc(ref Changes, this.Text2[index]);
		}
		private void Text2_KeyDown(Object eventSender, KeyEventArgs eventArgs)
		{
			int KeyCode = (int)eventArgs.KeyCode;
			int Shift = (int)eventArgs.KeyData / 0x10000;
			LstFcs = 0;
			int index = Array.IndexOf(this.Text2, eventSender);
			FormManager.Frm_Key_Dwn(this.Text2[index], KeyCode, Shift, ref Changes);
		}
		private void Text2_KeyPress(Object eventSender, KeyPressEventArgs eventArgs)
		{
			int KeyAscii = eventArgs.KeyChar;
			int index = Array.IndexOf(this.Text2, eventSender);
			FormManager.Frm_Txt_Lng(ref Changes, ref KeyAscii, this.Text2[index]);
			if (KeyAscii == 0)
			{
				eventArgs.Handled = true;
			}
			eventArgs.KeyChar = Convert.ToChar(KeyAscii);
		}
		private void Text2_Leave(Object eventSender, EventArgs eventArgs)
		{
			if (LstFcs == -1)
			{
				LstFcs = 0;
				return;
			}
			if (LstFcs == 0)
			{
				int index = Array.IndexOf(this.Text2, eventSender);
				FormManager.Frm_Txt_Lfc(this.Text2[index]);
			}
		}

        private void PurchaseOrderSelection_Load(object sender, EventArgs e)
        {
            // The caption is read here, before FormManager's load processing, and kept for Shown.
            formBasicCaption = this.Text;
            FormManager.Frm_Frm_Lod_Lite(this, false, false);
        }
        private void PurchaseOrderSelection_Shown(object sender, EventArgs e)
        {
            // Runs at Shown, when the final width is known, because the title is computed from the
            // width, font and title-bar buttons.
            this.Text = FormManager.GetDynamicWindowTitle(formBasicCaption, this.Width, this.Font, this.ControlBox, this.MinimizeBox, this.MaximizeBox);
        }
    }
}
