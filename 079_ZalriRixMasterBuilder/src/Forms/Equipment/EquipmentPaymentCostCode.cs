/*
 * Shows a small dialog for choosing the default cost code for equipment payments, or for equipment
 * depreciation when IsDepreciation is set. On load it reads the saved code from MscTbl under a
 * padded, uppercased key and shows it as "code - name" using cstcde. OK passes the text box
 * contents back through GlobalConstants.DlgRtn, while Cancel or Escape passes "-1", and then the
 * form closes. Focus, key and lookup events go to FormManager helpers, which share the Changes
 * counter by reference, and LstFcs lets a move onto the lookup button skip the text box's leave
 * handling.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ZalriRix.MasterBuilder;
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.StringUtilities;
using ZalriRix.DataAccess;

namespace ZalriRix.MasterBuilder.Forms.Equipment
{
	internal class EquipmentPaymentCostCode : ZalriRix.MasterBuilder.CodePort.Controls.VbxForm
	{
        private string formBasicCaption = string.Empty;
		/// <summary>
		/// Passed by reference to every FormManager call; this form never reads or sets it
		/// directly.
		/// </summary>
		int Changes;
		/// <summary>
		/// Set to -1 while the mouse is over the lookup button and 0 otherwise; Text1_Leave uses it
		/// to decide whether to run leave handling.
		/// </summary>
		int LstFcs;
		/// <summary>
		/// Must be set before the form loads, because Load uses it to pick both the caption and the
		/// MscTbl key.
		/// </summary>
		public bool IsDepreciation = false;

		private System.ComponentModel.IContainer components;
		public System.Windows.Forms.ToolTip ToolTip1;
		private System.Windows.Forms.Button _Btn_Wnd_1;
		private VbxTextBox _Text1_1;
		private System.Windows.Forms.Button _Command1_2;
		private System.Windows.Forms.Button _Command1_1;
		public System.Windows.Forms.Label Label1;
		public System.Windows.Forms.StatusStrip StatusBar1;
		private System.Windows.Forms.ToolStripStatusLabel StatuBar1;

		/// <summary>
		/// These arrays are filled from index 1 and leave slot 0 null. The shared handlers find
		/// which control fired with Array.IndexOf on the sender.
		/// </summary>
		public System.Windows.Forms.Button[] Btn_Wnd = new System.Windows.Forms.Button[2];
		public System.Windows.Forms.Button[] Command1 = new System.Windows.Forms.Button[3];
		public VbxTextBox[] Text1 = new VbxTextBox[2];

		#region "Upgrade Support "

		private static EquipmentPaymentCostCode m_vb6FormDefInstance;

		private static bool m_InitializingDefInstance;
        public static EquipmentPaymentCostCode DefInstance
        {
            get
            {
                // A new form is built when none exists or the last one was disposed. The flag
                // tells the constructor to register that form as the default.
                if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
                {
                    m_InitializingDefInstance = true;
                    m_vb6FormDefInstance = new EquipmentPaymentCostCode();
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

		public EquipmentPaymentCostCode()
		{
			// The constructor only claims the default slot when it is empty, so later instances
			// never replace it.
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
						// The form becomes the default instance when it is the startup object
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
			InitializeComponent();
			InitializeCommand1();
			InitializeText1();
			InitializeBtn_Wnd();
		}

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
			this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this._Btn_Wnd_1 = new System.Windows.Forms.Button();
			this._Text1_1 = new VbxTextBox();
			this._Command1_2 = new System.Windows.Forms.Button();
			this._Command1_1 = new System.Windows.Forms.Button();
			this.Label1 = new System.Windows.Forms.Label();
			this.StatusBar1 = new System.Windows.Forms.StatusStrip();
			this.StatuBar1 = new System.Windows.Forms.ToolStripStatusLabel();
			this.StatusBar1.SuspendLayout();
			this.SuspendLayout();
			// 
			// _Btn_Wnd_1
			// 
			this._Btn_Wnd_1.BackColor = System.Drawing.SystemColors.Control;
			this._Btn_Wnd_1.Cursor = System.Windows.Forms.Cursors.Default;
			this._Btn_Wnd_1.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
			this._Btn_Wnd_1.FlatAppearance.BorderSize = 0;
			this._Btn_Wnd_1.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
			this._Btn_Wnd_1.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
			this._Btn_Wnd_1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._Btn_Wnd_1.ForeColor = System.Drawing.SystemColors.ControlText;
			this._Btn_Wnd_1.Image = ZalriRix.MasterBuilder.Properties.Resources.Lookup;
			this._Btn_Wnd_1.Location = new System.Drawing.Point(381, 39);
			this._Btn_Wnd_1.Name = "_Btn_Wnd_1";
			this._Btn_Wnd_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Btn_Wnd_1.Size = new System.Drawing.Size(20, 23);
			this._Btn_Wnd_1.TabIndex = 5;
			this._Btn_Wnd_1.TabStop = false;
			this.ToolTip1.SetToolTip(this._Btn_Wnd_1, "Display lookup window");
			this._Btn_Wnd_1.UseVisualStyleBackColor = false;
			this._Btn_Wnd_1.Click += new System.EventHandler(this.Btn_Wnd_Click);
			this._Btn_Wnd_1.MouseEnter += new System.EventHandler(this.Btn_Wnd_MouseEnter);
			this._Btn_Wnd_1.MouseLeave += new System.EventHandler(this.Btn_Wnd_MouseLeave);
			// 
			// _Text1_1
			// 
			this._Text1_1.AcceptsReturn = true;
			this._Text1_1.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_1.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_1.DataChanged = false;
			this._Text1_1.DataField = "mscfld.dftcde";
			this._Text1_1.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_1.HasChangeHistory = false;
			this._Text1_1.HideCaret = false;
			this._Text1_1.IsGridTextBox = false;
			this._Text1_1.KillF7Default = false;
			this._Text1_1.Location = new System.Drawing.Point(131, 39);
			this._Text1_1.MaxLength = 0;
			this._Text1_1.Name = "_Text1_1";
			this._Text1_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_1.SelectTextOnEnter = true;
			this._Text1_1.Size = new System.Drawing.Size(250, 23);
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
			// Label1
			// 
			this.Label1.AutoSize = true;
			this.Label1.BackColor = System.Drawing.SystemColors.Control;
			this.Label1.Cursor = System.Windows.Forms.Cursors.Default;
			this.Label1.ForeColor = System.Drawing.SystemColors.WindowText;
			this.Label1.Location = new System.Drawing.Point(26, 42);
			this.Label1.Name = "Label1";
			this.Label1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Label1.Size = new System.Drawing.Size(103, 15);
			this.Label1.TabIndex = 4;
			this.Label1.Text = "Default Cost Code";
			this.Label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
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
			// EquipmentPaymentCostCode
			// 
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(426, 153);
			this.Controls.Add(this.StatusBar1);
			this.Controls.Add(this._Btn_Wnd_1);
			this.Controls.Add(this._Text1_1);
			this.Controls.Add(this._Command1_2);
			this.Controls.Add(this._Command1_1);
			this.Controls.Add(this.Label1);
			this.Cursor = System.Windows.Forms.Cursors.Default;
			this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ZalriRix.MasterBuilder.Properties.Resources.ProductIcon;
			this.Location = new System.Drawing.Point(170, 189);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "EquipmentPaymentCostCode";
			this.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Equipment Payment Cost Code";
			this.Load += new System.EventHandler(this.EquipmentPaymentCostCode_Load);
			this.Shown += new System.EventHandler(this.EquipmentPaymentCostCode_Shown);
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

		private void InitializeBtn_Wnd()
		{
			this.Btn_Wnd[1] = _Btn_Wnd_1;
		}

		private void Command1_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			object[] b = this.Command1;
			int Index = Array.IndexOf<object>(b, eventSender);
			// Index 1 is Cancel and index 2 is OK. Any index other than 1 returns the typed text.
			switch (Index)
			{
				case 1 : 
                    GlobalConstants.DlgRtn = "-1"; 
					break;
				default :
                    GlobalConstants.DlgRtn = this.Text1[1].Text; 
					break;
			}
			this.Close();
		}

        private void Btn_Wnd_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            object[] b = this.Btn_Wnd;
            int Index = Array.IndexOf<object>(b, eventSender);
            // Each lookup button shares its index with the text box it fills, so Btn_Wnd[1] serves
            // Text1[1].
            VbxTextBox c = this.Text1[Index];
            FormManager.Frm_Wnd_Clk(c, ref Changes);
        }

        private void Btn_Wnd_MouseEnter(System.Object eventSender, System.EventArgs eventArgs)
        {
            LstFcs = -1;
        }

        private void Btn_Wnd_MouseLeave(System.Object eventSender, System.EventArgs eventArgs)
        {
            LstFcs = 0;
        }

        private void EquipmentPaymentCostCode_Load(System.Object eventSender, System.EventArgs eventArgs)
        {
            decimal CostCode = 0;
            string TempStr = string.Empty;
            string ValStr = string.Empty;

            if (IsDepreciation)
            {
                // The caption is changed here, before formBasicCaption saves it at the end of
                // Load, so Shown builds the title from the depreciation caption.
                Text = "Equipment Depreciation Cost Code";
                ValStr = "EquipmentDepreciation";
            }
            else
            {
                ValStr = "EqpPay";
            }

            // Pad out value and make it uppercase -- Just in case...
            ValStr = MBString.Str_Pad_Wrd(ValStr, 150, false).ToUpper();

            // Get the saved cost code from MscTbl
            using (var Db = DatabaseConnection.singleton.Database.CreateConnection())
            {
                CostCode = MBString.Str_Num_Val(MiddleMan.GetField(Db, "MscTbl", "DtaLin", ValStr, "dtanme"));

                /* Put the value in the text box - Not if it is 0 */
                if (CostCode > 0)
                {
                    // For a code of 125 the box reads "125 - " followed by the name found in
                    // cstcde for 125.
                    Text1[1].Text = CostCode.ToString().Trim() + " - " + MiddleMan.GetField(Db, "cstcde", "cdenme", CostCode.ToString(), "recnum");
                }
            }

            this.formBasicCaption = this.Text;
            FormManager.Frm_Frm_Lod_Lite(this, false, false);

        }

		private void Text1_Enter(System.Object eventSender, System.EventArgs eventArgs)
		{
			object[] t = this.Text1;
			int Index = Array.IndexOf<object>(t, eventSender);
            FormManager.Frm_Txt_Gfc(ref Changes, this.Text1[Index]);
			LstFcs = 0;
		}

		private void Text1_KeyDown(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
		{
			int KeyCode = (int)eventArgs.KeyCode;
			// Modifier flags sit above the low 16 key-code bits of KeyData. Dividing by 65536
			// gives Shift 1, Control 2 and Alt 4, so Ctrl+Shift gives 3.
			int Shift = (int)eventArgs.KeyData / 65536;
			object[] t = this.Text1;
			VbxTextBox i = this.Text1[Array.IndexOf<object>(t, eventSender)];
			LstFcs = 0;
            FormManager.Frm_Key_Dwn((i), KeyCode, Shift, ref Changes);
		}


		private void Text1_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
		{
			int KeyAscii = eventArgs.KeyChar;
			// Escape works like Cancel. Zeroing KeyAscii keeps the escape character out of the
			// text.
			if (KeyAscii == 27)
			{
				KeyAscii = 0;
				this.Command1_Click(this.Command1[1], new System.EventArgs());
			}
            FormManager.Frm_Txt_Lng(ref Changes, ref KeyAscii, this.Text1[Array.IndexOf<object>(this.Text1, eventSender)]);
			// If the FormManager call sets KeyAscii to zero, the key press is rejected.
			if (KeyAscii == 0)
			{
				eventArgs.Handled = true;
			}
			eventArgs.KeyChar = Convert.ToChar(KeyAscii);
		}

		private void Text1_Leave(System.Object eventSender, System.EventArgs eventArgs)
		{
			int TempFcs = 0;
			// -1 means focus is moving to the lookup button. Leave handling is skipped and the
			// flag is reset for the next exit.
			if (LstFcs == -1)
			{
				LstFcs = 0;
				return;
			}
			else if (LstFcs == 0)
			{
                TempFcs = FormManager.Frm_Txt_Lfc(this.Text1[Array.IndexOf<object>(this.Text1, eventSender)]);
			}
		}

        private void EquipmentPaymentCostCode_Shown(object sender, EventArgs e)
        {
            // The title is worked out at Shown, when the final width and font are known.
            this.Text = FormManager.GetDynamicWindowTitle(formBasicCaption, Width, Font, this.ControlBox, this.MinimizeBox, this.MaximizeBox);
        }
    }
}
