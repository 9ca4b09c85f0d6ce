using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Properties;

namespace ZalriRix.MasterBuilder.Forms.Payroll
{
    partial class CreateSalariedPayroll
    {
        #region Controls

		private System.ComponentModel.IContainer components;
		public System.Windows.Forms.ToolTip ToolTip1;
		public System.Windows.Forms.Button cmd_Cancel;
		public System.Windows.Forms.Button cmd_Create;
		private ZalriRix.MasterBuilder.CodePort.Controls.MbListView employeeListView;
		private System.Windows.Forms.ColumnHeader employeeNumber;
		private System.Windows.Forms.ColumnHeader firstName;
		private System.Windows.Forms.ColumnHeader lastName;
		private System.Windows.Forms.Panel pnlButtons;
		public System.Windows.Forms.Button cmd_ClearAll;
		public System.Windows.Forms.Button cmd_SelectAll;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_5;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_3;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_2;
		private System.Windows.Forms.Button _Btn_Wnd_0;
		public System.Windows.Forms.StatusStrip StatusBar1;
		private System.Windows.Forms.ToolStripStatusLabel StatuBar1;

		#endregion Controls

        #region Events

		[System.Diagnostics.DebuggerStepThrough()]		
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();    //required by designer
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CreateSalariedPayroll));
			//NOTE: The following procedure is required by the Windows Form Designer
			//Do not modify it using the code editor.
			this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this._Btn_Wnd_0 = new System.Windows.Forms.Button();
			this.cmd_ClearAll = new System.Windows.Forms.Button();
			this.cmd_SelectAll = new System.Windows.Forms.Button();
			this.pnlButtons = new System.Windows.Forms.Panel();
			this.cmd_Create = new System.Windows.Forms.Button();
			this.cmd_Cancel = new System.Windows.Forms.Button();
			this.employeeListView = new ZalriRix.MasterBuilder.CodePort.Controls.MbListView(this.components);
			this.employeeNumber = new System.Windows.Forms.ColumnHeader();
			this.firstName = new System.Windows.Forms.ColumnHeader();
			this.lastName = new System.Windows.Forms.ColumnHeader();
			this._Text1_5 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_3 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_2 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this.StatusBar1 = new System.Windows.Forms.StatusStrip();
			this.StatuBar1 = new System.Windows.Forms.ToolStripStatusLabel();
			this.pnlButtons.SuspendLayout();
			this.StatusBar1.SuspendLayout();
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
			this._Btn_Wnd_0.Image = ((System.Drawing.Image) (resources.GetObject("_Btn_Wnd_0.Image")));
			this._Btn_Wnd_0.Location = new System.Drawing.Point(487, 10);
			this._Btn_Wnd_0.Name = "_Btn_Wnd_0";
			this._Btn_Wnd_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Btn_Wnd_0.Size = new System.Drawing.Size(20, 23);
			this._Btn_Wnd_0.TabIndex = 28;
			this._Btn_Wnd_0.TabStop = false;
			this.ToolTip1.SetToolTip(this._Btn_Wnd_0, "Display lookup window");
			this._Btn_Wnd_0.UseVisualStyleBackColor = false;
			this._Btn_Wnd_0.Visible = false;
			this._Btn_Wnd_0.Click += new System.EventHandler(this.Btn_Wnd_Click);
            this._Btn_Wnd_0.MouseEnter += new System.EventHandler(this.Btn_Wnd_MouseEnter);
            this._Btn_Wnd_0.MouseLeave += new System.EventHandler(this.Btn_Wnd_MouseLeave);
			// 
			// cmd_ClearAll
			// 
			this.cmd_ClearAll.BackColor = System.Drawing.SystemColors.Control;
			this.cmd_ClearAll.Cursor = System.Windows.Forms.Cursors.Default;
			this.cmd_ClearAll.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cmd_ClearAll.Location = new System.Drawing.Point(99, 127);
			this.cmd_ClearAll.Name = "cmd_ClearAll";
			this.cmd_ClearAll.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.cmd_ClearAll.Size = new System.Drawing.Size(80, 25);
			this.cmd_ClearAll.TabIndex = 14;
			this.cmd_ClearAll.Text = "Clear All";
			this.cmd_ClearAll.UseVisualStyleBackColor = true;
			this.cmd_ClearAll.Click += new System.EventHandler(this.cmd_ClearAll_Click);
			// 
			// cmd_SelectAll
			// 
			this.cmd_SelectAll.BackColor = System.Drawing.SystemColors.Control;
			this.cmd_SelectAll.Cursor = System.Windows.Forms.Cursors.Default;
			this.cmd_SelectAll.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cmd_SelectAll.Location = new System.Drawing.Point(15, 127);
			this.cmd_SelectAll.Name = "cmd_SelectAll";
			this.cmd_SelectAll.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.cmd_SelectAll.Size = new System.Drawing.Size(80, 25);
			this.cmd_SelectAll.TabIndex = 13;
			this.cmd_SelectAll.Text = "Select All ";
			this.cmd_SelectAll.UseVisualStyleBackColor = true;
			this.cmd_SelectAll.Click += new System.EventHandler(this.cmd_SelectAll_Click);
			// 
			// pnlButtons
			// 
			this.pnlButtons.Controls.Add(this.cmd_Create);
			this.pnlButtons.Controls.Add(this.cmd_Cancel);
			this.pnlButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pnlButtons.Location = new System.Drawing.Point(0, 467);
			this.pnlButtons.Name = "pnlButtons";
			this.pnlButtons.Size = new System.Drawing.Size(501, 30);
			this.pnlButtons.TabIndex = 11;
			// 
			// cmd_Create
			// 
			this.cmd_Create.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.cmd_Create.BackColor = System.Drawing.SystemColors.Control;
			this.cmd_Create.Cursor = System.Windows.Forms.Cursors.Default;
			this.cmd_Create.Enabled = false;
			this.cmd_Create.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cmd_Create.Location = new System.Drawing.Point(321, 0);
			this.cmd_Create.Name = "cmd_Create";
			this.cmd_Create.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.cmd_Create.Size = new System.Drawing.Size(80, 25);
			this.cmd_Create.TabIndex = 0;
			this.cmd_Create.Text = "Create ";
			this.cmd_Create.UseVisualStyleBackColor = true;
			this.cmd_Create.Click += new System.EventHandler(this.cmd_Create_Click);
			// 
			// cmd_Cancel
			// 
			this.cmd_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.cmd_Cancel.BackColor = System.Drawing.SystemColors.Control;
			this.cmd_Cancel.Cursor = System.Windows.Forms.Cursors.Default;
			this.cmd_Cancel.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cmd_Cancel.Location = new System.Drawing.Point(405, 0);
			this.cmd_Cancel.Name = "cmd_Cancel";
			this.cmd_Cancel.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.cmd_Cancel.Size = new System.Drawing.Size(80, 25);
			this.cmd_Cancel.TabIndex = 1;
			this.cmd_Cancel.Text = "Cancel";
			this.cmd_Cancel.UseVisualStyleBackColor = true;
			this.cmd_Cancel.Click += new System.EventHandler(this.cmd_Cancel_Click);
			// 
			// employeeListView
			// 
			this.employeeListView.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
			this.employeeListView.CheckBoxes = true;
			this.employeeListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.employeeNumber,
            this.firstName,
            this.lastName});
			this.employeeListView.FullRowSelect = true;
			this.employeeListView.IsDoubleBuffered = false;
			this.employeeListView.Location = new System.Drawing.Point(16, 158);
			this.employeeListView.Name = "employeeListView";
			this.employeeListView.Size = new System.Drawing.Size(468, 288);
			this.employeeListView.TabIndex = 10;
			this.employeeListView.UseCompatibleStateImageBehavior = false;
			this.employeeListView.View = System.Windows.Forms.View.Details;
			this.employeeListView.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.ColumnClick);
			this.employeeListView.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.employeeListView_ItemChecked);
			// 
			// employeeNumber
			// 
			this.employeeNumber.Text = "Employee#";
			this.employeeNumber.Width = 76;
			// 
			// firstName
			// 
			this.firstName.Text = "First Name";
			this.firstName.Width = 160;
			// 
			// lastName
			// 
			this.lastName.Text = "Last Name";
			this.lastName.Width = 200;
			// 
			// _Text1_5
			// 
			this._Text1_5.AcceptsReturn = true;
			this._Text1_5.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_5.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_5.DataChanged = true;
			this._Text1_5.DataField = "payrec.chkdte";
			this._Text1_5.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_5.HasChangeHistory = false;
			this._Text1_5.HideCaret = false;
			this._Text1_5.IsGridTextBox = false;
			this._Text1_5.KillF7Default = false;
			this._Text1_5.Location = new System.Drawing.Point(100, 82);
			this._Text1_5.MaxLength = 0;
			this._Text1_5.Name = "_Text1_5";
			this._Text1_5.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_5.SelectTextOnEnter = true;
			this._Text1_5.Size = new System.Drawing.Size(120, 23);
			this._Text1_5.SuppressMessages = false;
			this._Text1_5.SuppressSelectOnFocus = false;
			this._Text1_5.TabIndex = 17;
			this._Text1_5.Tag = " ";
			this._Text1_5.Text = "Check Date";
			this._Text1_5.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_5.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_5.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_5.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_5.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_3
			// 
			this._Text1_3.AcceptsReturn = true;
			this._Text1_3.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_3.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_3.DataChanged = true;
			this._Text1_3.DataField = "payrec.payprd";
			this._Text1_3.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_3.HasChangeHistory = false;
			this._Text1_3.HideCaret = false;
			this._Text1_3.IsGridTextBox = false;
			this._Text1_3.KillF7Default = false;
			this._Text1_3.Location = new System.Drawing.Point(100, 55);
			this._Text1_3.MaxLength = 0;
			this._Text1_3.Name = "_Text1_3";
			this._Text1_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_3.SelectTextOnEnter = true;
			this._Text1_3.Size = new System.Drawing.Size(120, 23);
			this._Text1_3.SuppressMessages = false;
			this._Text1_3.SuppressSelectOnFocus = false;
			this._Text1_3.TabIndex = 16;
			this._Text1_3.Tag = " ";
			this._Text1_3.Text = "End Date";
			this._Text1_3.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_3.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_3.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_3.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_2
			// 
			this._Text1_2.AcceptsReturn = true;
			this._Text1_2.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_2.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_2.DataChanged = true;
			this._Text1_2.DataField = "payrec.strprd";
			this._Text1_2.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_2.HasChangeHistory = false;
			this._Text1_2.HideCaret = false;
			this._Text1_2.IsGridTextBox = false;
			this._Text1_2.KillF7Default = false;
			this._Text1_2.Location = new System.Drawing.Point(100, 28);
			this._Text1_2.MaxLength = 0;
			this._Text1_2.Name = "_Text1_2";
			this._Text1_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_2.SelectTextOnEnter = true;
			this._Text1_2.Size = new System.Drawing.Size(120, 23);
			this._Text1_2.SuppressMessages = false;
			this._Text1_2.SuppressSelectOnFocus = false;
			this._Text1_2.TabIndex = 15;
			this._Text1_2.Tag = " ";
			this._Text1_2.Text = "Start Date";
			this._Text1_2.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_2.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_2.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// StatusBar1
			// 
			this.StatusBar1.BackColor = System.Drawing.SystemColors.MenuBar;
			this.StatusBar1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.StatuBar1});
			this.StatusBar1.Location = new System.Drawing.Point(0, 497);
			this.StatusBar1.Name = "StatusBar1";
			this.StatusBar1.Size = new System.Drawing.Size(501, 22);
			this.StatusBar1.SizingGrip = false;
			this.StatusBar1.TabIndex = 95;
			// 
			// StatuBar1
			// 
			this.StatuBar1.Name = "StatuBar1";
			this.StatuBar1.Size = new System.Drawing.Size(486, 17);
			this.StatuBar1.Spring = true;
			this.StatuBar1.Text = "toolStripStatusLabel1";
			this.StatuBar1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// CreateSalariedPayroll
			// 
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(501, 519);
			this.Controls.Add(this.pnlButtons);
			this.Controls.Add(this.StatusBar1);
			this.Controls.Add(this._Btn_Wnd_0);
			this.Controls.Add(this._Text1_5);
			this.Controls.Add(this._Text1_3);
			this.Controls.Add(this._Text1_2);
			this.Controls.Add(this.cmd_ClearAll);
			this.Controls.Add(this.cmd_SelectAll);
			this.Controls.Add(this.employeeListView);
			this.Cursor = System.Windows.Forms.Cursors.Default;
			this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
			this.HelpContextID = 5665;
			this.Icon = ZalriRix.MasterBuilder.Properties.Resources.ProductIcon;
			this.Location = new System.Drawing.Point(11, 30);
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(472, 376);
			this.Name = "CreateSalariedPayroll";
			this.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.Text = "Create Salaried Employee Payroll Records";
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.CreateSalariedPayroll_FormClosed);
			this.Load += new System.EventHandler(this.CreateSalariedPayroll_Load);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.CreateSalariedPayroll_KeyDown);
			this.Resize += new System.EventHandler(this.CreateSalariedPayroll_Resize);
			this.pnlButtons.ResumeLayout(false);
			this.StatusBar1.ResumeLayout(false);
			this.StatusBar1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion Events

        #region Control Arrays

		private void InitializeBtn_Wnd()
		{
			this.Btn_Wnd[0] = _Btn_Wnd_0;
		}

		private void InitializeText1()
		{
			this.Text1[2] = _Text1_2;
			this.Text1[3] = _Text1_3;
			this.Text1[5] = _Text1_5;
		}

		
		#endregion Control Arrays
    }
}
