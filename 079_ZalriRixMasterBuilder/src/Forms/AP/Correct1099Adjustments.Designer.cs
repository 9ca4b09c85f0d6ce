using ZalriRix.MasterBuilder.CodePort.Controls;

namespace ZalriRix.MasterBuilder.Forms.AP
{
	partial class Correct1099Adjustments
	{
		private System.ComponentModel.IContainer components;
		public System.Windows.Forms.ToolTip ToolTip1;
		private VbxTextBox _Text1_1;
		private VbxTextBox _Text1_2;
		public System.Windows.Forms.Button btnCancel;
		public System.Windows.Forms.Button btnUpdate;
		public System.Windows.Forms.Label Label1;
		public System.Windows.Forms.LinkLabel lblViewAdjustments;
		public System.Windows.Forms.Button btnHelp;
		private System.Windows.Forms.Label lblText1;
		private System.Windows.Forms.Label lblText2;
		public System.Windows.Forms.Button btnDelete;
		public VbxTextBox[] Text1 = new VbxTextBox[3];

		[System.Diagnostics.DebuggerNonUserCode]
		protected override void Dispose(bool Disposing)
		{
			if (Disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(Disposing);
		}

		[System.Diagnostics.DebuggerStepThrough]
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Correct1099Adjustments));
			this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.btnUpdate = new System.Windows.Forms.Button();
			this.btnDelete = new System.Windows.Forms.Button();
			this.lblViewAdjustments = new System.Windows.Forms.LinkLabel();
			this.btnCancel = new System.Windows.Forms.Button();
			this.Label1 = new System.Windows.Forms.Label();
			this._Text1_2 = new VbxTextBox();
			this._Text1_1 = new VbxTextBox();
			this.btnHelp = new System.Windows.Forms.Button();
			this.lblText1 = new System.Windows.Forms.Label();
			this.lblText2 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// btnUpdate
			// 
			this.btnUpdate.BackColor = System.Drawing.SystemColors.Control;
			this.btnUpdate.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnUpdate.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnUpdate.Location = new System.Drawing.Point(127, 279);
			this.btnUpdate.Name = "btnUpdate";
			this.btnUpdate.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnUpdate.Size = new System.Drawing.Size(80, 25);
			this.btnUpdate.TabIndex = 2;
			this.btnUpdate.Text = "Update";
			this.ToolTip1.SetToolTip(this.btnUpdate, "Update adjustments with new date");
			this.btnUpdate.UseVisualStyleBackColor = true;
			this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
			// 
			// btnDelete
			// 
			this.btnDelete.BackColor = System.Drawing.SystemColors.Control;
			this.btnDelete.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnDelete.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnDelete.Location = new System.Drawing.Point(211, 279);
			this.btnDelete.Name = "btnDelete";
			this.btnDelete.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnDelete.Size = new System.Drawing.Size(80, 25);
			this.btnDelete.TabIndex = 3;
			this.btnDelete.Text = "Delete";
			this.ToolTip1.SetToolTip(this.btnDelete, "Delete all adjustments with specified date");
			this.btnDelete.UseVisualStyleBackColor = true;
			this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
			// 
			// lblViewAdjustments
			// 
			this.lblViewAdjustments.ActiveLinkColor = System.Drawing.Color.Blue;
			this.lblViewAdjustments.AutoSize = true;
			this.lblViewAdjustments.BackColor = System.Drawing.Color.Transparent;
			this.lblViewAdjustments.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblViewAdjustments.ForeColor = System.Drawing.Color.FromArgb(0, 0, 192);
			this.lblViewAdjustments.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
			this.lblViewAdjustments.LinkColor = System.Drawing.Color.Blue;
			this.lblViewAdjustments.Location = new System.Drawing.Point(19, 155);
			this.lblViewAdjustments.Name = "lblViewAdjustments";
			this.lblViewAdjustments.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lblViewAdjustments.Size = new System.Drawing.Size(161, 15);
			this.lblViewAdjustments.TabIndex = 6;
			this.lblViewAdjustments.TabStop = true;
			this.lblViewAdjustments.Text = "View all existing adjustments ";
			this.lblViewAdjustments.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.lblViewAdjustments.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblViewAdjustments_LinkClicked);
			this.lblViewAdjustments.MouseEnter += new System.EventHandler(this.lblViewAdjustments_MouseEnter);
			this.lblViewAdjustments.MouseLeave += new System.EventHandler(this.lblViewAdjustments_MouseLeave);
			// 
			// btnCancel
			// 
			this.btnCancel.BackColor = System.Drawing.SystemColors.Control;
			this.btnCancel.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnCancel.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnCancel.Location = new System.Drawing.Point(295, 279);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnCancel.Size = new System.Drawing.Size(80, 25);
			this.btnCancel.TabIndex = 4;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// Label1
			// 
			this.Label1.AutoSize = true;
			this.Label1.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
			this.Label1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.Label1.Cursor = System.Windows.Forms.Cursors.Default;
			this.Label1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Label1.Location = new System.Drawing.Point(21, 19);
			this.Label1.Name = "Label1";
			this.Label1.Padding = new System.Windows.Forms.Padding(6, 4, 6, 4);
			this.Label1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Label1.Size = new System.Drawing.Size(351, 115);
			this.Label1.TabIndex = 8;
			this.Label1.Text = resources.GetString("Label1.Text");
			this.Label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _Text1_2
			// 
			this._Text1_2.AcceptsReturn = true;
			this._Text1_2.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_2.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_2.DataChanged = false;
			this._Text1_2.DataField = "vndbal.trndte";
			this._Text1_2.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_2.HideCaret = false;
			this._Text1_2.KillF7Default = false;
			this._Text1_2.Location = new System.Drawing.Point(250, 228);
			this._Text1_2.MaxLength = 0;
			this._Text1_2.Name = "_Text1_2";
			this._Text1_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_2.SelectTextOnEnter = true;
			this._Text1_2.Size = new System.Drawing.Size(100, 23);
			this._Text1_2.SuppressMessages = false;
			this._Text1_2.SuppressSelectOnFocus = false;
			this._Text1_2.TabIndex = 1;
			this._Text1_2.Tag = " ND";
			this._Text1_2.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_2.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_1
			// 
			this._Text1_1.AcceptsReturn = true;
			this._Text1_1.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_1.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_1.DataChanged = false;
			this._Text1_1.DataField = "vndbal.trndte";
			this._Text1_1.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_1.HideCaret = false;
			this._Text1_1.KillF7Default = false;
			this._Text1_1.Location = new System.Drawing.Point(250, 201);
			this._Text1_1.MaxLength = 0;
			this._Text1_1.Name = "_Text1_1";
			this._Text1_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_1.SelectTextOnEnter = true;
			this._Text1_1.Size = new System.Drawing.Size(100, 23);
			this._Text1_1.SuppressMessages = false;
			this._Text1_1.SuppressSelectOnFocus = false;
			this._Text1_1.TabIndex = 0;
			this._Text1_1.Tag = " ND";
			this._Text1_1.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_1.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// btnHelp
			// 
			this.btnHelp.BackColor = System.Drawing.SystemColors.Control;
			this.btnHelp.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnHelp.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnHelp.Location = new System.Drawing.Point(20, 279);
			this.btnHelp.Name = "btnHelp";
			this.btnHelp.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnHelp.Size = new System.Drawing.Size(80, 25);
			this.btnHelp.TabIndex = 5;
			this.btnHelp.Text = "Help";
			this.btnHelp.UseVisualStyleBackColor = true;
			this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
			// 
			// lblText1
			// 
			this.lblText1.Location = new System.Drawing.Point(34, 204);
			this.lblText1.Name = "lblText1";
			this.lblText1.Size = new System.Drawing.Size(212, 18);
			this.lblText1.TabIndex = 12;
			this.lblText1.Text = "* Date of existing adjustments";
			this.lblText1.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// lblText2
			// 
			this.lblText2.Location = new System.Drawing.Point(31, 231);
			this.lblText2.Name = "lblText2";
			this.lblText2.Size = new System.Drawing.Size(215, 18);
			this.lblText2.TabIndex = 13;
			this.lblText2.Text = "New date to assign to adjustments";
			this.lblText2.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// Correct1099Adjustments
			// 
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(394, 320);
			this.Controls.Add(this.btnDelete);
			this.Controls.Add(this.lblText2);
			this.Controls.Add(this.lblText1);
			this.Controls.Add(this.btnHelp);
			this.Controls.Add(this.lblViewAdjustments);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnUpdate);
			this.Controls.Add(this.Label1);
			this.Controls.Add(this._Text1_2);
			this.Controls.Add(this._Text1_1);
			this.Cursor = System.Windows.Forms.Cursors.Default;
			this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.HelpContextID = 1005;
			this.Icon = global::ZalriRix.MasterBuilder.Properties.Resources.ProductIcon;
			this.Location = new System.Drawing.Point(189, 122);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Correct1099Adjustments";
			this.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.Tag = "";
			this.Text = "Update or Delete 1099 Adjustments by Date";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Correct1099Adjustments_FormClosing);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Correct1099Adjustments_FormClosed);
			this.Load += new System.EventHandler(this.Correct1099Adjustments_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private void InitializeText1()
		{
			this.Text1[1] = _Text1_1;
			this.Text1[2] = _Text1_2;
		}
	}
}
