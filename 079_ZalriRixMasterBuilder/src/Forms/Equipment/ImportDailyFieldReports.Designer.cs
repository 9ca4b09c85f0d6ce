using System;

namespace ZalriRix.MasterBuilder.Forms.Equipment
{
	internal class ImportDailyFieldReports : ZalriRix.MasterBuilder.CodePort.Controls.VbxForm
	{
		public ImportDailyFieldReports()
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
			InitializeComponent();
			InitializeLabel1();
			InitializeCommand1();
			InitializeText1();
			InitializeBtn_Wnd();
		}
		//Form overrides dispose to clean up the component list.
		[System.Diagnostics.DebuggerNonUserCode]
		protected override void Dispose(bool Disposing)
		{
			if (Disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(Disposing);
		}
		private static ImportDailyFieldReports m_vb6FormDefInstance;
		private static bool m_InitializingDefInstance;
		public static ImportDailyFieldReports DefInstance
		{
			get
			{
				if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
				{
					m_InitializingDefInstance = true;
					m_vb6FormDefInstance = new ImportDailyFieldReports();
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
		//Required by the Windows Form Designer
		private System.ComponentModel.IContainer components;
		public System.Windows.Forms.ToolTip ToolTip1;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_2;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_1;
		private System.Windows.Forms.Button _Command1_1;
		private System.Windows.Forms.Button _Command1_0;
		public System.Windows.Forms.Label Label2;
		private System.Windows.Forms.Label _Label1_2;
		private System.Windows.Forms.Label _Label1_1;
		private System.Windows.Forms.Label _Label1_0;
		private string formBasicCaption = string.Empty;
		public System.Windows.Forms.Button[] Command1 = new System.Windows.Forms.Button[2];
		public System.Windows.Forms.Label[] Label1 = new System.Windows.Forms.Label[3];
		public System.Windows.Forms.StatusStrip StatusBar1;
		private System.Windows.Forms.ToolStripStatusLabel StatuBar1;
		public System.Windows.Forms.Button[] Btn_Wnd = new System.Windows.Forms.Button[1];
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox[] Text1 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox[3];
		private System.Windows.Forms.Button _Btn_Wnd_0;
		private void Command1_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			if (Array.IndexOf<object>(Command1, eventSender) == 0)
			{ GlobalConstants.ImpFdrFdt = Text1[1].Text.Trim();
				GlobalConstants.ImpFdrLdt = Text1[2].Text.Trim(); }
			else
			{	GlobalConstants.ImpFdrFdt = "";
				GlobalConstants.ImpFdrLdt = ""; }
			this.Close();
		}
		private void ImportDailyFieldReports_Load(System.Object eventSender, System.EventArgs eventArgs)
		{
			int KeyAscii;
			string ItemName = String.Empty;
			KeyAscii = 0;
			ItemName = "mscfld";
			formBasicCaption = this.Text;
			ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Frm_Lod(ref KeyAscii, ItemName, this, false);
		}
		private void ImportDailyFieldReports_Closed(System.Object eventSender, System.EventArgs eventArgs)
		{
			ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Unl_Glb(this);
		}
		private void Text1_Enter(System.Object eventSender, System.EventArgs eventArgs)
		{
			int KeyAscii;
			KeyAscii = 0;
			ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Txt_Gfc(ref KeyAscii, Text1[Array.IndexOf<object>(Text1, eventSender)]);
		}
		private void Text1_KeyDown(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
		{
			int KeyCode = (int)eventArgs.KeyCode;
			int Shift = (int)eventArgs.KeyData / 0x10000;
			int KeyAscii;
			KeyAscii = 0;
			ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Key_Dwn(Text1[Array.IndexOf<object>(Text1, eventSender)], KeyCode, Shift, ref KeyAscii);
		}
		private void Text1_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
		{
			int KeyAscii = (int)eventArgs.KeyChar;
			int KeyAsciiPtr;
			KeyAsciiPtr = 0;
			ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Txt_Lng(ref KeyAsciiPtr, ref KeyAscii, Text1[Array.IndexOf<object>(Text1, eventSender)]);
			if (KeyAscii == 0)
			{ eventArgs.Handled = true; }
			eventArgs.KeyChar = Convert.ToChar(KeyAscii);
		}
		private void Text1_Leave(System.Object eventSender, System.EventArgs eventArgs)
		{
			int KeyAscii;
			KeyAscii = ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Txt_Lfc(Text1[Array.IndexOf<object>(Text1, eventSender)]);
			if (System.Windows.Forms.Form.ActiveForm != null)
			if (Text1[Array.IndexOf<object>(Text1, eventSender)].FindForm().Text == System.Windows.Forms.Form.ActiveForm.Text)
			if (Array.IndexOf<object>(Text1, eventSender) == 1 && Text1[2].Text == "")
			{ Text1[2].Text = Text1[1].Text; }
		}
		private void ImportDailyFieldReports_Shown(object sender, System.EventArgs e)
		{
			this.Text = ZalriRix.MasterBuilder.UIManagement.FormManager.GetDynamicWindowTitle(formBasicCaption, this.Width, this.Font, ControlBox, MinimizeBox, MaximizeBox);
		}
		private void Btn_Wnd_Click(System.Object eventSender, System.EventArgs e)
		{
			int KeyAscii;
			KeyAscii = 0;
			ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Wnd_Clk(Text1[Array.IndexOf<object>(Btn_Wnd, eventSender)], ref KeyAscii);
		}
		[System.Diagnostics.DebuggerStepThrough]
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this._Btn_Wnd_0 = new System.Windows.Forms.Button();
			this._Text1_2 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_1 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Command1_1 = new System.Windows.Forms.Button();
			this._Command1_0 = new System.Windows.Forms.Button();
			this.Label2 = new System.Windows.Forms.Label();
			this._Label1_2 = new System.Windows.Forms.Label();
			this._Label1_1 = new System.Windows.Forms.Label();
			this._Label1_0 = new System.Windows.Forms.Label();
			this.StatusBar1 = new System.Windows.Forms.StatusStrip();
			this.StatuBar1 = new System.Windows.Forms.ToolStripStatusLabel();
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
			this._Btn_Wnd_0.Image = global::ZalriRix.MasterBuilder.Properties.Resources.Lookup;
			this._Btn_Wnd_0.Location = new System.Drawing.Point(3, 3);
			this._Btn_Wnd_0.Name = "_Btn_Wnd_0";
			this._Btn_Wnd_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Btn_Wnd_0.Size = new System.Drawing.Size(20, 23);
			this._Btn_Wnd_0.TabIndex = 65;
			this._Btn_Wnd_0.TabStop = false;
			this.ToolTip1.SetToolTip(this._Btn_Wnd_0, "Display calendar");
			this._Btn_Wnd_0.UseVisualStyleBackColor = false;
			this._Btn_Wnd_0.Visible = false;
			this._Btn_Wnd_0.Click += new System.EventHandler(this.Btn_Wnd_Click);
			// 
			// _Text1_2
			// 
			this._Text1_2.AcceptsReturn = true;
			this._Text1_2.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_2.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_2.DataChanged = false;
			this._Text1_2.DataField = "mscfld.fdrdth";
			this._Text1_2.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_2.HasChangeHistory = false;
			this._Text1_2.HideCaret = false;
			this._Text1_2.IsGridTextBox = false;
			this._Text1_2.KillF7Default = false;
			this._Text1_2.Location = new System.Drawing.Point(230, 111);
			this._Text1_2.MaxLength = 0;
			this._Text1_2.Name = "_Text1_2";
			this._Text1_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_2.SelectTextOnEnter = true;
			this._Text1_2.Size = new System.Drawing.Size(100, 23);
			this._Text1_2.SuppressMessages = false;
			this._Text1_2.SuppressSelectOnFocus = false;
			this._Text1_2.TabIndex = 1;
			this._Text1_2.Tag = "ND";
			this._Text1_2.UnderlineColor = System.Drawing.Color.Red;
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
			this._Text1_1.DataField = "mscfld.fdrdtl";
			this._Text1_1.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_1.HasChangeHistory = false;
			this._Text1_1.HideCaret = false;
			this._Text1_1.IsGridTextBox = false;
			this._Text1_1.KillF7Default = false;
			this._Text1_1.Location = new System.Drawing.Point(104, 111);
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
			// 
			// _Command1_1
			// 
			this._Command1_1.BackColor = System.Drawing.SystemColors.Control;
			this._Command1_1.Cursor = System.Windows.Forms.Cursors.Default;
			this._Command1_1.ForeColor = System.Drawing.SystemColors.ControlText;
			this._Command1_1.Location = new System.Drawing.Point(274, 164);
			this._Command1_1.Name = "_Command1_1";
			this._Command1_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Command1_1.Size = new System.Drawing.Size(80, 25);
			this._Command1_1.TabIndex = 4;
			this._Command1_1.Text = "Cancel";
			this._Command1_1.UseVisualStyleBackColor = true;
			this._Command1_1.Click += new System.EventHandler(this.Command1_Click);
			// 
			// _Command1_0
			// 
			this._Command1_0.BackColor = System.Drawing.SystemColors.Control;
			this._Command1_0.Cursor = System.Windows.Forms.Cursors.Default;
			this._Command1_0.ForeColor = System.Drawing.SystemColors.ControlText;
			this._Command1_0.Location = new System.Drawing.Point(190, 164);
			this._Command1_0.Name = "_Command1_0";
			this._Command1_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Command1_0.Size = new System.Drawing.Size(80, 25);
			this._Command1_0.TabIndex = 2;
			this._Command1_0.Text = "Import";
			this._Command1_0.UseVisualStyleBackColor = true;
			this._Command1_0.Click += new System.EventHandler(this.Command1_Click);
			// 
			// Label2
			// 
			this.Label2.AutoSize = true;
			this.Label2.BackColor = System.Drawing.Color.LemonChiffon;
			this.Label2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.Label2.Cursor = System.Windows.Forms.Cursors.Default;
			this.Label2.ForeColor = System.Drawing.Color.Black;
			this.Label2.Location = new System.Drawing.Point(20, 20);
			this.Label2.Name = "Label2";
			this.Label2.Padding = new System.Windows.Forms.Padding(6, 4, 6, 4);
			this.Label2.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Label2.Size = new System.Drawing.Size(334, 55);
			this.Label2.TabIndex = 8;
			this.Label2.Text = "This option imports to 8-4 the daily field equipment reports\r\nwhich have a repor" +
    "t date within the range below.  Items will\r\nbe sorted by Equipment#.";
			this.Label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _Label1_2
			// 
			this._Label1_2.BackColor = System.Drawing.SystemColors.Control;
			this._Label1_2.Cursor = System.Windows.Forms.Cursors.Default;
			this._Label1_2.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Label1_2.Location = new System.Drawing.Point(20, 114);
			this._Label1_2.Name = "_Label1_2";
			this._Label1_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Label1_2.Size = new System.Drawing.Size(81, 15);
			this._Label1_2.TabIndex = 6;
			this._Label1_2.Text = "Dates";
			this._Label1_2.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// _Label1_1
			// 
			this._Label1_1.AutoSize = true;
			this._Label1_1.BackColor = System.Drawing.SystemColors.Control;
			this._Label1_1.Cursor = System.Windows.Forms.Cursors.Default;
			this._Label1_1.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Label1_1.Location = new System.Drawing.Point(227, 92);
			this._Label1_1.Name = "_Label1_1";
			this._Label1_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Label1_1.Size = new System.Drawing.Size(44, 15);
			this._Label1_1.TabIndex = 5;
			this._Label1_1.Text = "Ending";
			// 
			// _Label1_0
			// 
			this._Label1_0.AutoSize = true;
			this._Label1_0.BackColor = System.Drawing.SystemColors.Control;
			this._Label1_0.Cursor = System.Windows.Forms.Cursors.Default;
			this._Label1_0.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Label1_0.Location = new System.Drawing.Point(101, 92);
			this._Label1_0.Name = "_Label1_0";
			this._Label1_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Label1_0.Size = new System.Drawing.Size(61, 15);
			this._Label1_0.TabIndex = 3;
			this._Label1_0.Text = "Beginning";
			// 
			// StatusBar1
			// 
			this.StatusBar1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.StatuBar1});
			this.StatusBar1.Location = new System.Drawing.Point(0, 127);
			this.StatusBar1.Name = "StatusBar1";
			this.StatusBar1.Size = new System.Drawing.Size(272, 22);
			this.StatusBar1.TabIndex = 54;
			this.StatusBar1.Visible = false;
			// 
			// StatuBar1
			// 
			this.StatuBar1.Name = "StatuBar1";
			this.StatuBar1.Size = new System.Drawing.Size(118, 17);
			this.StatuBar1.Text = "toolStripStatusLabel1";
			// 
			// ImportDailyFieldReports
			// 
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(375, 201);
			this.Controls.Add(this._Btn_Wnd_0);
			this.Controls.Add(this.StatusBar1);
			this.Controls.Add(this._Text1_2);
			this.Controls.Add(this._Text1_1);
			this.Controls.Add(this._Command1_1);
			this.Controls.Add(this._Command1_0);
			this.Controls.Add(this.Label2);
			this.Controls.Add(this._Label1_2);
			this.Controls.Add(this._Label1_1);
			this.Controls.Add(this._Label1_0);
			this.Cursor = System.Windows.Forms.Cursors.Default;
			this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = global::ZalriRix.MasterBuilder.Properties.Resources.ProductIcon;
			this.Location = new System.Drawing.Point(189, 103);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ImportDailyFieldReports";
			this.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Tag = "CreateTimecards";
			this.Text = "Import Daily Field Reports";
			this.Closed += new System.EventHandler(this.ImportDailyFieldReports_Closed);
			this.Load += new System.EventHandler(this.ImportDailyFieldReports_Load);
			this.Shown += new System.EventHandler(this.ImportDailyFieldReports_Shown);
			this.StatusBar1.ResumeLayout(false);
			this.StatusBar1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		void InitializeLabel1()
		{
			this.Label1[2] = this._Label1_2;
			this.Label1[1] = this._Label1_1;
			this.Label1[0] = this._Label1_0;
		}
		void InitializeCommand1()
		{
			this.Command1[1] = this._Command1_1;
			this.Command1[0] = this._Command1_0;
		}
		void InitializeText1()
		{
			this.Text1[2] = this._Text1_2;
			this.Text1[1] = this._Text1_1;
		}
		void InitializeBtn_Wnd()
		{
			this.Btn_Wnd[0] = this._Btn_Wnd_0;
		}
	}
}
