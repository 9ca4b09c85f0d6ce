/*
 * Shows a login dialog that collects a user name and password, copies them into shared
 * GlobalConstants fields, and records in GlobalConstants.DlgCnl whether it was cancelled (1) or
 * confirmed (0) before closing. On load it fills the user name from the current user or, when the
 * usrlst query counts zero rows, with Supervisor. For data paths ending in "Sample Company\" it
 * enlarges the form so the hint label is visible. The Login button replays an Enter key in the
 * password box, so every confirmation goes through Text1_KeyPress. Cancel, Escape and
 * user-initiated closing go through HideForm(true).
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.Properties;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UserMessages;

#region

using System.Drawing;
using System.Diagnostics;
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.CodePort.Controls;

#endregion

namespace ZalriRix.MasterBuilder.Forms.Main
{
	internal class Login : VbxForm
	{
		#region Windows Form Designer generated code
		private static Login m_vb6FormDefInstance;
		private static bool m_InitializingDefInstance;
        public bool IsUserChange { get; set; }

		public static Login DefInstance
		{
			get
			{
				if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
				{

					// The flag tells the constructor it is being built for DefInstance, so it
					// registers itself here; a disposed instance is replaced the same way.
					m_InitializingDefInstance = true;
					m_vb6FormDefInstance = new Login();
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

		private IContainer components;
		public System.Windows.Forms.ToolTip ToolTip1;

		private System.Windows.Forms.Button _Command1_0;
		private System.Windows.Forms.Button _Command1_1;
		public VbxCheckBox Check1;
		private VbxTextBox _Text1_2;
		private VbxTextBox _Text1_1;
		public Label Label3;
		private Label _Label1_1;
		private Label _Label1_0;

		public Login()
		{
			// A form becomes the default instance only if none exists yet, and either DefInstance
			// is creating it or its type declares the entry point; any exception from that
			// reflection check is ignored.
			if (m_vb6FormDefInstance == null) {
				if (m_InitializingDefInstance) {
					m_vb6FormDefInstance = this;
				} else {
					try {
						// For the start-up form, the first instance created is the default instance.
						if (System.Reflection.Assembly.GetExecutingAssembly().EntryPoint.DeclaringType == this.GetType()) {
							m_vb6FormDefInstance = this;
						}
					} catch {
					}
				}
			}
			//This call is required by the Windows Form Designer.
			InitializeComponent();
			// The control arrays are filled only after InitializeComponent has created the
			// controls; until then the arrays hold nulls.
			InitializeLabel1();
			InitializeCommand1();
			InitializeText1();
		}
		//Form overrides dispose to clean up the component list.
		[DebuggerNonUserCode]
		protected override void Dispose(bool Disposing)
		{
			if (Disposing) {
				if (!(components == null)) {
					components.Dispose();
				}
			}
			base.Dispose(Disposing);
		}

		[DebuggerStepThrough]
		private void InitializeComponent()
		{
			components = new Container();
			ToolTip1 = new System.Windows.Forms.ToolTip(components);
			_Command1_0 = new System.Windows.Forms.Button();
			_Command1_1 = new System.Windows.Forms.Button();
			Check1 = new VbxCheckBox();
			_Text1_2 = new VbxTextBox();
			_Text1_1 = new VbxTextBox();
			Label3 = new Label();
			_Label1_1 = new Label();
			_Label1_0 = new Label();
			SuspendLayout();
			//
			// _Command1_0
			//
			_Command1_0.BackColor = SystemColors.Control;
			_Command1_0.Cursor = Cursors.Default;
			_Command1_0.ForeColor = SystemColors.ControlText;
			_Command1_0.Location = new Point(89, 129);
			_Command1_0.Name = "_Command1_0";
			_Command1_0.RightToLeft = RightToLeft.No;
			_Command1_0.Size = new Size(80, 25);
			_Command1_0.TabIndex = 3;
			_Command1_0.Text = "Login";
			_Command1_0.UseVisualStyleBackColor = true;
			_Command1_0.Click += new EventHandler(Command1_Click);
			//
			// _Command1_1
			//
			_Command1_1.BackColor = SystemColors.Control;
			_Command1_1.Cursor = Cursors.Default;
			_Command1_1.ForeColor = SystemColors.ControlText;
			_Command1_1.Location = new Point(173, 129);
			_Command1_1.Name = "_Command1_1";
			_Command1_1.RightToLeft = RightToLeft.No;
			_Command1_1.Size = new Size(80, 25);
			_Command1_1.TabIndex = 4;
			_Command1_1.Text = "Cancel";
			_Command1_1.UseVisualStyleBackColor = true;
			_Command1_1.Click += new EventHandler(Command1_Click);
			//
			// Check1
			//
			Check1.AutoSize = true;
			Check1.BackColor = SystemColors.Control;
			Check1.Cursor = Cursors.Default;
			Check1.DataChanged = false;
			Check1.DataField = "";
			Check1.ForeColor = SystemColors.ControlText;
			Check1.Location = new Point(91, 95);
			Check1.Name = "Check1";
			Check1.RightToLeft = RightToLeft.No;
			Check1.Size = new Size(167, 19);
			Check1.TabIndex = 2;
			Check1.Tag = "";
			Check1.Text = "Open company exclusively";
			Check1.UseVisualStyleBackColor = false;
			Check1.CheckStateChanged += new EventHandler(Check1_CheckStateChanged);
			Check1.Click += new EventHandler(Check1_Click);
			//
			// _Text1_2
			//
			_Text1_2.AcceptsReturn = true;
			_Text1_2.BackColor = SystemColors.Window;
			_Text1_2.Cursor = Cursors.IBeam;
			_Text1_2.DataChanged = false;
			_Text1_2.DataField = "";
			_Text1_2.ForeColor = SystemColors.WindowText;
			_Text1_2.HideCaret = false;
			_Text1_2.ImeMode = ImeMode.Disable;
			_Text1_2.KillF7Default = false;
			_Text1_2.Location = new Point(89, 55);
			_Text1_2.MaxLength = 0;
			_Text1_2.Name = "_Text1_2";
			_Text1_2.PasswordChar = '*';
			_Text1_2.RightToLeft = RightToLeft.No;
			_Text1_2.SelectTextOnEnter = true;
			_Text1_2.Size = new Size(164, 23);
			_Text1_2.SuppressMessages = false;
			_Text1_2.SuppressSelectOnFocus = false;
			_Text1_2.TabIndex = 1;
			_Text1_2.Leave += new EventHandler(Text1_Leave);
			_Text1_2.KeyPress += new KeyPressEventHandler(Text1_KeyPress);
			_Text1_2.Enter += new EventHandler(Text1_Enter);
			//
			// _Text1_1
			//
			_Text1_1.AcceptsReturn = true;
			_Text1_1.BackColor = SystemColors.Window;
			_Text1_1.Cursor = Cursors.IBeam;
			_Text1_1.DataChanged = false;
			_Text1_1.DataField = "";
			_Text1_1.ForeColor = SystemColors.WindowText;
			_Text1_1.HideCaret = false;
			_Text1_1.KillF7Default = false;
			_Text1_1.Location = new Point(89, 28);
			_Text1_1.MaxLength = 0;
			_Text1_1.Name = "_Text1_1";
			_Text1_1.RightToLeft = RightToLeft.No;
			_Text1_1.SelectTextOnEnter = true;
			_Text1_1.Size = new Size(164, 23);
			_Text1_1.SuppressMessages = false;
			_Text1_1.SuppressSelectOnFocus = false;
			_Text1_1.TabIndex = 0;
			_Text1_1.Leave += new EventHandler(Text1_Leave);
			_Text1_1.KeyPress += new KeyPressEventHandler(Text1_KeyPress);
			_Text1_1.Enter += new EventHandler(Text1_Enter);
			//
			// Label3
			//
			Label3.AutoSize = true;
			Label3.BackColor = Color.FromArgb(255, 255, 192);
			Label3.BorderStyle = BorderStyle.Fixed3D;
			Label3.Cursor = Cursors.Default;
			Label3.ForeColor = SystemColors.ControlText;
			Label3.Location = new Point(20, 174);
			Label3.Name = "Label3";
			Label3.Padding = new Padding(6, 4, 6, 4);
			Label3.RightToLeft = RightToLeft.No;
			Label3.Size = new Size(235, 55);
			Label3.TabIndex = 7;
			Label3.Text = "You can open the Sample Company by \r\nentering the User Name Supervisor. \r\nYou do not need to enter a password. ";
			//
			// _Label1_1
			//
			_Label1_1.BackColor = SystemColors.Control;
			_Label1_1.Cursor = Cursors.Default;
			_Label1_1.ForeColor = SystemColors.ControlText;
			_Label1_1.Location = new Point(4, 58);
			_Label1_1.Name = "_Label1_1";
			_Label1_1.RightToLeft = RightToLeft.No;
			_Label1_1.Size = new Size(83, 15);
			_Label1_1.TabIndex = 6;
			_Label1_1.Text = "Password";
			_Label1_1.TextAlign = ContentAlignment.TopRight;
			//
			// _Label1_0
			//
			_Label1_0.BackColor = SystemColors.Control;
			_Label1_0.Cursor = Cursors.Default;
			_Label1_0.ForeColor = SystemColors.ControlText;
			_Label1_0.Location = new Point(4, 31);
			_Label1_0.Name = "_Label1_0";
			_Label1_0.RightToLeft = RightToLeft.No;
			_Label1_0.Size = new Size(83, 15);
			_Label1_0.TabIndex = 5;
			_Label1_0.Text = "User Name";
			_Label1_0.TextAlign = ContentAlignment.TopRight;
			//
			// Login
			//
			BackColor = SystemColors.Control;
			ClientSize = new Size(275, 253);
			Controls.Add(_Command1_0);
			Controls.Add(_Command1_1);
			Controls.Add(Check1);
			Controls.Add(Label3);
			Controls.Add(_Label1_1);
			Controls.Add(_Label1_0);
			Controls.Add(_Text1_2);
			Controls.Add(_Text1_1);
			Cursor = Cursors.Default;
			Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			Icon = Resources.ProductIcon;
			Location = new Point(196, 224);
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "Login";
			RightToLeft = RightToLeft.No;
			StartPosition = FormStartPosition.CenterParent;
			Tag = "Login";
			Text = "Login";
			Load += new EventHandler(Login_Load);
			Activated += new EventHandler(Login_Activated);
			FormClosing += new FormClosingEventHandler(Login_FormClosing);
			KeyDown += new KeyEventHandler(Login_KeyDown);
			ResumeLayout(false);
			PerformLayout();
		}

		// VBConversions Note: Non-static reference to form Controls array '_Command1_0' was added to free this object from the Visual Basic Forms collection
        public System.Windows.Forms.Button[] Command1 = new System.Windows.Forms.Button[2];
		private void InitializeCommand1()
		{
			Command1[0] = _Command1_0;
			Command1[1] = _Command1_1;
		}

		// VBConversions Note: Non-static reference to form Controls array '_Label1_1' was added to free this object from the Visual Basic Forms collection
        public Label[] Label1 = new Label[2];
		private void InitializeLabel1()
		{
			Label1[1] = _Label1_1;
			Label1[0] = _Label1_0;
		}

		// VBConversions Note: Non-static reference to form Controls array '_Text1_2' was added to free this object from the Visual Basic Forms collection
        public VbxTextBox[] Text1 = new VbxTextBox[3];
		private void InitializeText1()
		{
			// Slot 0 of Text1 stays null: index 1 is the user name box and index 2 the password
			// box, which is how the handlers below tell them apart.
			Text1[2] = _Text1_2;
			Text1[1] = _Text1_1;
		}
		#endregion
        /// <summary>
        /// Check1_Click event procedure
        /// </summary>
		private void Check1_Click(Object eventSender, EventArgs eventArgs)
		{
            // Both Click and CheckStateChanged route here, so the CheckState set in Login_Load
            // also rewrites this flag, with the value it already had.
            GlobalConstants.ExclusiveAccess = (Check1.CheckState == CheckState.Checked);
		}

        private void Check1_CheckStateChanged(Object eventSender, EventArgs eventArgs)
		{
			Check1_Click(eventSender, eventArgs);
		}

        /// <summary>
        /// Command1_Click event procedure
        /// </summary>
		private void Command1_Click(Object eventSender, EventArgs eventArgs)
		{
			// The sender's position in Command1 picks the action: 0 is Login, 1 is Cancel.
			int Index = Array.IndexOf(Command1, eventSender);

			switch (Index) {
				case 0: 
					//Login
					Text1_KeyPress(Text1[2], new KeyPressEventArgs(Convert.ToChar(13)));
					break;
				case 1: 
					//Cancel
					HideForm(true);
					break;
			}
		}
        /// <summary>
        /// Login_Activated event procedure
        /// </summary>
        private void Login_Activated(Object eventSender, EventArgs eventArgs)
        {
            // For the sample company the user name is already filled in, so focus goes straight to
            // the Login button.
            if (GlobalConstants.DtaPth.EndsWith("Sample Company\\"))
            {
                FormManager.Frm_Set_Fcs(Command1[0]);
            }
        }
        /// <summary>
        /// Login_Load event procedure
        /// </summary>
		private void Login_Load(Object eventSender, EventArgs eventArgs)
        {
            FormManager.Frm_Frm_Lod_Lite(this, true);
	
			if (GlobalConstants.ExclusiveAccess) {
				Check1.CheckState = CheckState.Checked;
			} else {
				Check1.CheckState = CheckState.Unchecked;
			}

            if (string.IsNullOrEmpty(GlobalConstants.CurUsr))
            {
                // Supervisor is suggested only when no user is current and the usrlst query
                // returns a count of zero.
                if (DBQueryFunctions.Dbs_Qry_Cnt(GlobalConstants.DtaPth, "Select usrnme from usrlst") == 0)
                {
                    Text1[1].Text = "Supervisor";
                }
            }
            else
            {
                Text1[1].Text = GlobalConstants.CurUsr;
                Text1[2].Text = GlobalConstants.PssWrd;
            }
            if (GlobalConstants.DtaPth.EndsWith("Sample Company\\"))
            {
                Text1[1].Text = "Supervisor";
                // Height minus ClientRectangle.Height is the frame's size, so this sets the client
                // height to 252 scaled pixels, e.g. 378 at a dpiFactor of 1.5. That reaches past
                // Label3's bottom edge at 229; the 170 below cuts the form off under the buttons,
                // which end at 154, so the hint is hidden.
                Height = Height - ClientRectangle.Height + (int)(252 * GlobalConstants.dpiFactor);
            }
            else
            {
                Height = Height - ClientRectangle.Height + (int)(170 * GlobalConstants.dpiFactor);
            }
		}

        /// <summary>
        /// Text1_Enter event procedure
        /// </summary>
		private void Text1_Enter(Object eventSender, EventArgs eventArgs)
		{
			int Index = Array.IndexOf(Text1, eventSender);

			// Selects all existing text so typing replaces it; an empty box is left alone.
			if (Text1[Index].Text.Length > 0) {
				Text1[Index].SelectionStart = 0;
				Text1[Index].SelectionLength = Text1[Index].Text.Length;
			}

		}

        /// <summary>
        /// Text1_KeyPress event procedure
        /// </summary>
		private void Text1_KeyPress(Object eventSender, KeyPressEventArgs eventArgs)
		{
			int Index = Array.IndexOf(Text1, eventSender);

			int KeyAscii = eventArgs.KeyChar;

			// The password box rejects codes 32 to 39 (space through apostrophe), and either box
			// rejects 96 (backtick); KeyAscii 0 then suppresses the key.
			if ((Index == 2 && KeyAscii >= 32 && KeyAscii <= 39) || KeyAscii == 96) {
				MBMessageBox.mbMsgBox("Invalid password character!");
				KeyAscii = 0;
			}

			switch (KeyAscii) {
				// Enter in the user box moves to the password box when it is visible, otherwise it
				// confirms with an empty password; Enter in the password box confirms with both
				// values.
				case 13:
					KeyAscii = 0;
					switch (Index) {
						case 1: 
							if (Text1[2].Visible) {
                                FormManager.Frm_Set_Fcs(Text1[2]);
							} else {
								GlobalConstants.CurUsr = Text1[1].Text;
								GlobalConstants.PssWrd = "";
								HideForm(false);
							}
							break;
						case 2: 
							GlobalConstants.CurUsr = Text1[1].Text;
							GlobalConstants.PssWrd = Text1[2].Text;
							HideForm(false);
							break;
					}
                    break;
                default:
                    break;
            }
			// Marking the event handled stops a suppressed key from being inserted, and KeyChar is
			// also set to character 0.
			if (KeyAscii == 0) {
				eventArgs.Handled = true;
			}
			eventArgs.KeyChar = Convert.ToChar(KeyAscii);
		}

        /// <summary>
        /// Text1_Leave event procedure
        /// </summary>
		private void Text1_Leave(System.Object eventSender, System.EventArgs eventArgs)
		{
			int Index = Array.IndexOf(Text1, eventSender);

			if (Index == 1) {
				// A space followed by an apostrophe shows a message and puts focus back in the
				// box, but the text is left unchanged.
				if (Text1[1].Text.IndexOf(" '") >= 0) {
					MBMessageBox.mbMsgBox("Apostrophe with a preceding space not allowed!");
                    FormManager.Frm_Set_Fcs(Text1[1]);
				}
			}

		}

        private void Login_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                HideForm(true);
            }
        }

        private void Login_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closes reported as UserClosing are treated as a cancel, so DlgCnl is set to 1.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                HideForm(true);
            }
        }

        private void HideForm(bool isCancel)
        {
            // DlgCnl is assigned before Close so it already holds the outcome while the form is
            // closing.
            if (isCancel)
            {
                GlobalConstants.DlgCnl = 1;
            }
            else
            {
                GlobalConstants.DlgCnl = 0;
            }
            Close();
        }
	}
}
