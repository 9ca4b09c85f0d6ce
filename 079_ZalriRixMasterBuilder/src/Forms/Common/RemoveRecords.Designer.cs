using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.CodePort.Controls;

namespace ZalriRix.MasterBuilder.Forms.Common
{
	partial class RemoveRecords : ZalriRix.MasterBuilder.CodePort.Controls.VbxForm
	{
		public RemoveRecords()
		{
			InitializeComponent();
			InitializeCommand1();
			InitializeText1();
			InitializeBtn_Wnd();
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

        private System.ComponentModel.IContainer components;
        public System.Windows.Forms.ToolTip ToolTip1;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_1;
        private System.Windows.Forms.Button _Command1_2;
        private System.Windows.Forms.Button _Command1_1;
        public System.Windows.Forms.Label Label1;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxPanel pnlCutoffDate;
        public System.Windows.Forms.Label lblInstruction;
        private System.Windows.Forms.Button _Btn_Wnd_0;

        [DebuggerStepThrough()]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Drawing.StringFormat stringFormat1 = new System.Drawing.StringFormat();
            this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this._Btn_Wnd_0 = new System.Windows.Forms.Button();
            this._Text1_1 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Command1_2 = new System.Windows.Forms.Button();
            this._Command1_1 = new System.Windows.Forms.Button();
            this.Label1 = new System.Windows.Forms.Label();
            this.pnlCutoffDate = new ZalriRix.MasterBuilder.CodePort.Controls.VbxPanel();
            this.lblInstruction = new System.Windows.Forms.Label();
            this.pnlCutoffDate.SuspendLayout();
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
            this._Btn_Wnd_0.Location = new System.Drawing.Point(-1, 2);
            this._Btn_Wnd_0.Name = "_Btn_Wnd_0";
            this._Btn_Wnd_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Btn_Wnd_0.Size = new System.Drawing.Size(20, 23);
            this._Btn_Wnd_0.TabIndex = 64;
            this._Btn_Wnd_0.TabStop = false;
            this.ToolTip1.SetToolTip(this._Btn_Wnd_0, "Display calendar");
            this._Btn_Wnd_0.UseVisualStyleBackColor = false;
            this._Btn_Wnd_0.Visible = false;
            this._Btn_Wnd_0.Click += new System.EventHandler(this.Btn_Wnd_Click);
            // 
            // _Text1_1
            // 
            this._Text1_1.AcceptsReturn = true;
            this._Text1_1.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_1.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_1.DataChanged = true;
            this._Text1_1.DataField = "mscfld.cutdte";
            this._Text1_1.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_1.HasChangeHistory = false;
            this._Text1_1.HasSecurity = false;
            this._Text1_1.HideCaret = false;
            this._Text1_1.IsGridTextBox = false;
            this._Text1_1.KillF7Default = false;
            this._Text1_1.Location = new System.Drawing.Point(217, 0);
            this._Text1_1.MaxLength = 0;
            this._Text1_1.Name = "_Text1_1";
            this._Text1_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_1.SelectTextOnEnter = true;
            this._Text1_1.Size = new System.Drawing.Size(80, 23);
            this._Text1_1.SuppressMessages = false;
            this._Text1_1.SuppressSelectOnFocus = false;
            this._Text1_1.TabIndex = 0;
            this._Text1_1.Tag = "ND";
            this._Text1_1.Text = "Date";
            this._Text1_1.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_1.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_1.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Command1_2
            // 
            this._Command1_2.BackColor = System.Drawing.SystemColors.Control;
            this._Command1_2.Cursor = System.Windows.Forms.Cursors.Default;
            this._Command1_2.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Command1_2.Location = new System.Drawing.Point(216, 200);
            this._Command1_2.Name = "_Command1_2";
            this._Command1_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Command1_2.Size = new System.Drawing.Size(80, 25);
            this._Command1_2.TabIndex = 1;
            this._Command1_2.Text = "Continue";
            this._Command1_2.UseVisualStyleBackColor = true;
            this._Command1_2.Click += new System.EventHandler(this.Command1_Click);
            // 
            // _Command1_1
            // 
            this._Command1_1.BackColor = System.Drawing.SystemColors.Control;
            this._Command1_1.Cursor = System.Windows.Forms.Cursors.Default;
            this._Command1_1.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Command1_1.Location = new System.Drawing.Point(300, 200);
            this._Command1_1.Name = "_Command1_1";
            this._Command1_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Command1_1.Size = new System.Drawing.Size(80, 25);
            this._Command1_1.TabIndex = 2;
            this._Command1_1.Text = "Cancel";
            this._Command1_1.UseVisualStyleBackColor = true;
            this._Command1_1.Click += new System.EventHandler(this.Command1_Click);
            // 
            // Label1
            // 
            this.Label1.BackColor = System.Drawing.SystemColors.Control;
            this.Label1.Cursor = System.Windows.Forms.Cursors.Default;
            this.Label1.ForeColor = System.Drawing.SystemColors.WindowText;
            this.Label1.Location = new System.Drawing.Point(114, 3);
            this.Label1.Name = "Label1";
            this.Label1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Label1.Size = new System.Drawing.Size(102, 15);
            this.Label1.TabIndex = 4;
            this.Label1.Text = "* Cutoff Date";
            this.Label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // pnlCutoffDate
            // 
            this.pnlCutoffDate.Controls.Add(this._Text1_1);
            this.pnlCutoffDate.Controls.Add(this.Label1);
            this.pnlCutoffDate.CurrentX = 0;
            this.pnlCutoffDate.CurrentY = 0;
            this.pnlCutoffDate.DataField = "";
            this.pnlCutoffDate.DrawMode = 0;
            this.pnlCutoffDate.DrawStyle = 0;
            this.pnlCutoffDate.DrawWidth = 1;
            this.pnlCutoffDate.FillColor = System.Drawing.SystemColors.ControlText;
            this.pnlCutoffDate.FillStyle = 0;
            this.pnlCutoffDate.Location = new System.Drawing.Point(-1, 150);
            this.pnlCutoffDate.MouseIcon = null;
            this.pnlCutoffDate.Name = "pnlCutoffDate";
            this.pnlCutoffDate.PaintBackground = true;
            this.pnlCutoffDate.Redraw = true;
            this.pnlCutoffDate.Size = new System.Drawing.Size(406, 52);
            this.pnlCutoffDate.TabIndex = 0;
            stringFormat1.Alignment = System.Drawing.StringAlignment.Near;
            stringFormat1.FormatFlags = ((System.Drawing.StringFormatFlags)(((System.Drawing.StringFormatFlags.FitBlackBox | System.Drawing.StringFormatFlags.LineLimit) 
            | System.Drawing.StringFormatFlags.NoClip)));
            stringFormat1.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            stringFormat1.LineAlignment = System.Drawing.StringAlignment.Near;
            stringFormat1.Trimming = System.Drawing.StringTrimming.None;
            this.pnlCutoffDate.TextWidthStringFormat = stringFormat1;
            // 
            // lblInstruction
            // 
            this.lblInstruction.AutoSize = true;
            this.lblInstruction.BackColor = System.Drawing.Color.LemonChiffon;
            this.lblInstruction.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblInstruction.Cursor = System.Windows.Forms.Cursors.Default;
            this.lblInstruction.ForeColor = System.Drawing.Color.Black;
            this.lblInstruction.Location = new System.Drawing.Point(25, 21);
            this.lblInstruction.MaximumSize = new System.Drawing.Size(354, 0);
            this.lblInstruction.MinimumSize = new System.Drawing.Size(354, 0);
            this.lblInstruction.Name = "lblInstruction";
            this.lblInstruction.Padding = new System.Windows.Forms.Padding(6, 5, 3, 5);
            this.lblInstruction.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblInstruction.Size = new System.Drawing.Size(354, 27);
            this.lblInstruction.TabIndex = 9;
            this.lblInstruction.Text = "(auto sizes to size of text)";
            // 
            // RemoveRecords
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(404, 244);
            this.Controls.Add(this._Btn_Wnd_0);
            this.Controls.Add(this.lblInstruction);
            this.Controls.Add(this._Command1_2);
            this.Controls.Add(this._Command1_1);
            this.Controls.Add(this.pnlCutoffDate);
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = global::ZalriRix.MasterBuilder.Properties.Resources.ProductIcon;
            this.Location = new System.Drawing.Point(170, 189);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RemoveRecords";
            this.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Tag = "";
            this.Text = "Remove Records";
            this.Activated += new System.EventHandler(this.RemoveRecords_Activated);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.RemoveRecords_FormClosed);
            this.Load += new System.EventHandler(this.RemoveRecords_Load);
            this.Shown += new System.EventHandler(this.RemoveRecords_Shown);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.RemoveRecords_KeyPress);
            this.pnlCutoffDate.ResumeLayout(false);
            this.pnlCutoffDate.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		#region Upgrade Support
		public Button[] Command1 = new Button[3];
		private void  InitializeCommand1()
		{
			this.Command1[2] = _Command1_2;
			this.Command1[1] = _Command1_1;
		}
		public VbxTextBox[] Text1 = new VbxTextBox[2];
		private void  InitializeText1()
		{
			this.Text1[1] = _Text1_1;
		}
		public Button[] Btn_Wnd = new Button[1];
		private void  InitializeBtn_Wnd()
		{
			this.Btn_Wnd[0] = _Btn_Wnd_0;
		}
		#endregion
	}
}
