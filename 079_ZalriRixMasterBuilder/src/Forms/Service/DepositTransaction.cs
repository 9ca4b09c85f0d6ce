/*
 * A modal dialog that asks for a transaction or check number and returns the answer through
 * GlobalConstants.DlgRtn. On OK it returns the entered text, and on Cancel or Escape it returns
 * "-1". The Load handler registers the form with FormManager under the "mscfld" field group. Text
 * box events go through FormManager helpers that share the Changes counter by reference. A static
 * default instance is created on first access.
 */
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.Messaging;
using ZalriRix.MasterBuilder;
using ZalriRix.MasterBuilder.UIManagement;
using System.Windows.Forms;
using ZalriRix.MasterBuilder.Forms.Service;
namespace ZalriRix.MasterBuilder.Forms.Service
{
	internal class DepositTransaction : ZalriRix.MasterBuilder.CodePort.Controls.VbxForm
	{

		#region "Upgrade Support "
		private static DepositTransaction m_vb6FormDefInstance;
		private static bool m_InitializingDefInstance;
		public static DepositTransaction DefInstance
		{
			get
			{
				// A disposed form cannot be shown again, so a new instance replaces it.
				if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
				{
					// The flag lets the constructor store itself as the default instance while it
					// is being built.
					m_InitializingDefInstance = true;
					m_vb6FormDefInstance = new DepositTransaction();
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
		/// LstFcs is reset to 0 by the Enter and KeyDown handlers. When it is -1, the Leave handler
		/// skips its FormManager call once.
		/// </summary>
		int Changes = 0, LstFcs = 0;

		private string formBasicCaption = string.Empty;
		public System.Windows.Forms.Button[] Btn_Wnd = new System.Windows.Forms.Button[2];
		/// <summary>
		/// Command1 and Text1 are indexed like VB control arrays: only Command1[1] (Cancel),
		/// Command1[2] (OK) and Text1[1] are filled, and index 0 stays null.
		/// </summary>
		public System.Windows.Forms.Button[] Command1 = new System.Windows.Forms.Button[3];
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox[] Text1 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox[2];

		private System.ComponentModel.IContainer components;
		public System.Windows.Forms.ToolTip ToolTip1;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_1;
		private System.Windows.Forms.Button _Command1_2;
		private System.Windows.Forms.Button _Command1_1;
		public System.Windows.Forms.StatusStrip StatusBar1;
		private System.Windows.Forms.ToolStripStatusLabel StatuBar1;

		private void Command1_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// OK gives index 2 and Cancel gives 1; any other sender falls through to the OK
			// branch.
			var index = System.Array.IndexOf(Command1, eventSender);

			if (index == 1) {
				GlobalConstants.DlgRtn = "-1";
			}
			else {
                // Blank or whitespace-only input keeps the dialog open and puts focus back on the
                // field.
                if (Text1[1].Text.Trim().Length == 0) {
                    string message = "You need to specify a transaction/check#.";
                    if (AppInit.GateKeeper.GetProductEdition() == BusinessLogic.ProductEdition.Canada) {
                        message = message.Replace("check", "cheque");
                    }
					MBMessageBox.mbMsgBox(message);
					FormManager.Frm_Set_Fcs(Text1[1]);
					return;
				}
				else {
					// The untrimmed text is returned.
					GlobalConstants.DlgRtn = Text1[1].Text;
				}
			}

			Close();
		}

		public DepositTransaction()
		{
			if (m_vb6FormDefInstance == null) {
				if (m_InitializingDefInstance) {
					m_vb6FormDefInstance = this;
				}
				else {
					try {
						//For the start-up form, the first instance created is the default instance.
						if (System.Reflection.Assembly.GetExecutingAssembly().EntryPoint.DeclaringType == this.GetType()) {
							m_vb6FormDefInstance = this;
						}
					}
					catch {
					}
				}
			}
			// The arrays are filled only after InitializeComponent has created the controls they
			// point to.
			InitializeComponent();
			InitializeCommand1();
			InitializeText1();
		}

		[System.Diagnostics.DebuggerNonUserCode]
		protected override void Dispose(bool Disposing)
		{
			if (Disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(Disposing);
		}

		[System.Diagnostics.DebuggerStepThrough]
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this._Text1_1 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Command1_2 = new System.Windows.Forms.Button();
			this._Command1_1 = new System.Windows.Forms.Button();
			this.StatusBar1 = new System.Windows.Forms.StatusStrip();
			this.StatuBar1 = new System.Windows.Forms.ToolStripStatusLabel();
			this.StatusBar1.SuspendLayout();
			this.SuspendLayout();
			//
			// _Text1_1
			//
			this._Text1_1.AcceptsReturn = true;
			this._Text1_1.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_1.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_1.DataChanged = false;
			this._Text1_1.DataField = "mscfld.trnchk";
			this._Text1_1.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_1.HasChangeHistory = false;
			this._Text1_1.HasSecurity = false;
			this._Text1_1.HideCaret = false;
			this._Text1_1.IsGridTextBox = false;
			this._Text1_1.KillF7Default = false;
			this._Text1_1.Location = new System.Drawing.Point(203, 39);
			this._Text1_1.MaxLength = 0;
			this._Text1_1.Name = "_Text1_1";
			this._Text1_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_1.SelectTextOnEnter = true;
			this._Text1_1.Size = new System.Drawing.Size(210, 23);
			this._Text1_1.SuppressMessages = false;
			this._Text1_1.SuppressSelectOnFocus = false;
			this._Text1_1.TabIndex = 0;
			this._Text1_1.Tag = "";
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
			this._Command1_2.Location = new System.Drawing.Point(250, 94);
			this._Command1_2.Name = "_Command1_2";
			this._Command1_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Command1_2.Size = new System.Drawing.Size(80, 25);
			this._Command1_2.TabIndex = 1;
			this._Command1_2.Text = "OK";
			this._Command1_2.UseVisualStyleBackColor = true;
			this._Command1_2.Click += new System.EventHandler(this.Command1_Click);
			//
			// _Command1_1
			//
			this._Command1_1.BackColor = System.Drawing.SystemColors.Control;
			this._Command1_1.Cursor = System.Windows.Forms.Cursors.Default;
			this._Command1_1.ForeColor = System.Drawing.SystemColors.ControlText;
			this._Command1_1.Location = new System.Drawing.Point(334, 94);
			this._Command1_1.Name = "_Command1_1";
			this._Command1_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Command1_1.Size = new System.Drawing.Size(80, 25);
			this._Command1_1.TabIndex = 2;
			this._Command1_1.Text = "Cancel";
			this._Command1_1.UseVisualStyleBackColor = true;
			this._Command1_1.Click += new System.EventHandler(this.Command1_Click);
			//
			// StatusBar1
			//
			this.StatusBar1.BackColor = System.Drawing.SystemColors.MenuBar;
			this.StatusBar1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.StatuBar1 });
			this.StatusBar1.Location = new System.Drawing.Point(0, 131);
			this.StatusBar1.Name = "StatusBar1";
			this.StatusBar1.Size = new System.Drawing.Size(426, 22);
			this.StatusBar1.SizingGrip = false;
			this.StatusBar1.TabIndex = 54;
			//
			// StatuBar1
			//
			this.StatuBar1.Name = "StatuBar1";
			this.StatuBar1.Size = new System.Drawing.Size(411, 17);
			this.StatuBar1.Spring = true;
			this.StatuBar1.Text = "toolStripStatusLabel1";
			this.StatuBar1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// DepositTransaction
			//
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(426, 153);
			this.Controls.Add(this.StatusBar1);
			this.Controls.Add(this._Text1_1);
			this.Controls.Add(this._Command1_2);
			this.Controls.Add(this._Command1_1);
			this.Cursor = System.Windows.Forms.Cursors.Default;
			this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = global::ZalriRix.MasterBuilder.Properties.Resources.ProductIcon;
			this.Location = new System.Drawing.Point(170, 189);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DepositTransaction";
			this.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Service Deposit Transaction";
			this.Load += new System.EventHandler(this.DepositTransaction_Load);
			this.Shown += new System.EventHandler(this.DepositTransaction_Shown);
			this.StatusBar1.ResumeLayout(false);
			this.StatusBar1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private void InitializeCommand1()
		{
			this.Command1[2] = _Command1_2;
			this.Command1[1] = _Command1_1;
		}

		private void InitializeText1()
		{
			this.Text1[1] = _Text1_1;
		}

		private void DepositTransaction_Load(System.Object eventSender, System.EventArgs eventArgs)
		{
			formBasicCaption = this.Text;
			FormManager.Frm_Frm_Lod(ref Changes, "mscfld", this);
		}
		private void DepositTransaction_Shown(object sender, System.EventArgs e)
		{
			// The title is fitted once the form is shown and its width is final.
			this.Text = FormManager.GetDynamicWindowTitle(formBasicCaption, this.Width, this.Font, ControlBox, MinimizeBox, MaximizeBox);
		}
		private void Text1_Enter(System.Object eventSender, System.EventArgs eventArgs)
		{
			FormManager.Frm_Txt_Gfc(ref Changes, Text1[System.Array.IndexOf(Text1, eventSender)]);
			LstFcs = 0;
		}

		private void Text1_KeyDown(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
		{
			var KeyCode = System.Convert.ToInt32(eventArgs.KeyCode);
			// The modifier bits are shifted down: Shift gives 1, Ctrl gives 2 and Alt gives 4, so
			// Ctrl+Shift gives 3.
			var Shift = (int)eventArgs.KeyData / 0x10000;
			LstFcs = 0;
			FormManager.Frm_Key_Dwn(Text1[System.Array.IndexOf(Text1, eventSender)], KeyCode, Shift, ref Changes);
		}

		private void Text1_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
		{
			var KeyAscii = System.Convert.ToInt32(eventArgs.KeyChar);
			// Escape (27) runs the Cancel path, which sets "-1" and closes the form. It is then
			// zeroed so the key is swallowed.
			if (KeyAscii == 27) {
				KeyAscii = 0;
				Command1_Click(Command1[1], eventArgs);
			}
			FormManager.Frm_Txt_Lng(ref Changes, ref KeyAscii, Text1[System.Array.IndexOf(Text1, eventSender)]);
			// The helper may also zero KeyAscii to reject the character.
			if (KeyAscii == 0) {
				eventArgs.Handled = true;
			}
			eventArgs.KeyChar = System.Convert.ToChar(KeyAscii);
		}
		private void Text1_Leave(System.Object eventSender, System.EventArgs eventArgs)
		{
			if (LstFcs == -1) {
				LstFcs = 0;
			}
			else if (LstFcs == 0) {
				FormManager.Frm_Txt_Lfc(Text1[System.Array.IndexOf(Text1, eventSender)]);
			}
		}
	}
}
