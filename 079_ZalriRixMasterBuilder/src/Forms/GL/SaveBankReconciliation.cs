/*
 * Shows a dialog that asks whether a bank or credit card reconciliation is saved as trial or
 * final. The choice goes back to the caller through the shared GlobalConstants.ReconStatus and
 * GlobalConstants.DlgRtn, not through a return value. Load picks the table, lets FormManager bind
 * the fields, clears both globals and defaults to Trial. Trial disables the description, date and
 * PDF inputs; Final enables them and marks them required. Callers set IsCreditCardReconciliation
 * and StatementCutOffDate before the form loads, because Load reads both.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.CodePort.Extensions;
using ZalriRix.MasterBuilder.CodePort.VbStructures;
using ZalriRix.MasterBuilder;
using ZalriRix.MasterBuilder.UIManagement;
namespace ZalriRix.MasterBuilder.Forms.GL
{
	internal class SaveBankReconciliation : VbxForm
	{
		/// <summary>
		/// When true, Load points both text boxes at crdrec fields and retitles the form; it must
		/// be set before Load runs.
		/// </summary>
		public bool IsCreditCardReconciliation;
		/// <summary>
		/// Enter and KeyDown reset this to 0. Leave runs the lost-focus handling only at 0; at -1
		/// the next Leave skips it once and resets it to 0.
		/// </summary>
		private int LstFcs;
		/// <summary>
		/// Passed by ref to every FormManager handler so they share one change counter for the
		/// form.
		/// </summary>
		private int Changes;
		private static SaveBankReconciliation m_vb6FormDefInstance;
		/// <summary>
		/// True only while DefInstance runs the constructor, so the new form registers itself as
		/// the default instance.
		/// </summary>
		private static bool m_InitializingDefInstance;
		private System.ComponentModel.IContainer components;
		public System.Windows.Forms.ToolTip ToolTip1;
		public VbxCheckBox Check1;
		
		private System.Windows.Forms.Button _Btn_Reconcile_2;
		
		private System.Windows.Forms.Button _Btn_Reconcile_1;
		
		private System.Windows.Forms.Label label1;
		private VbxTextBox _Text1_1;
		public System.Windows.Forms.StatusStrip StatusBar1;
		private System.Windows.Forms.ToolStripStatusLabel StatuBar1;
		private VbxTextBox _Text1_2;
		private System.Windows.Forms.RadioButton optTrial;
		private System.Windows.Forms.RadioButton optFinal;
		public System.Windows.Forms.Label lblDescription;
		public System.Windows.Forms.Label lblDate;
		private void Btn_Reconcile_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Slot 0 of Btn_Reconcile is never filled, so Save maps to 1 and Cancel to 2. A sender
			// that is not in the array gives -1, matches no case, and the form just closes.
			int Index = Array.IndexOf(this.Btn_Reconcile, eventSender);
			switch (Index)
			{
				case 1:  //save trial or final 
					if (optTrial.Checked)
					{
						GlobalConstants.ReconStatus = "T";
					}
					else
					{
						// The required-field checks apply only to Final. When one fails, focus
						// moves to the empty box and the method returns before Close, so the
						// dialog stays open.
						if (Text1[1].Text.Length == 0)
						{
							ZalriRix.Messaging.MBMessageBox.mbMsgBox("Missing required Description.");
							FormManager.Frm_Set_Fcs(Text1[1]);
							return;
						}
						if (Text1[2].Text.Length == 0)
						{
							ZalriRix.Messaging.MBMessageBox.mbMsgBox("Missing required Statement Ending Date.");
							FormManager.Frm_Set_Fcs(Text1[2]);
							return;
						}
						// The caller gets the description and the date as one string joined by a
						// tab.
						GlobalConstants.DlgRtn = Text1[1].Text + '\t' + Text1[2].Text;
						GlobalConstants.ReconStatus = "F";
						// "FP" replaces "F" when the PDF box is checked, so a final save has two
						// possible codes.
						if (Check1.CheckState == System.Windows.Forms.CheckState.Checked)
						{
							GlobalConstants.ReconStatus = "FP";
						}
					}
					break;
				case 2:  //Cancel 
					GlobalConstants.ReconStatus = "";
					break;
			}
			// Both cases set ReconStatus first, so the caller can read it once the dialog has
			// closed.
			this.Close();
		}
		
		private void SaveBankReconciliation_Load(System.Object eventSender, System.EventArgs eventArgs)
		{
            formBasicCaption = this.Text;
			string tableName = string.Empty;
            // These DataField overrides replace the designer's bnkrec fields and come before
            // Frm_Frm_Lod, so the loader gets the crdrec fields.
            if(IsCreditCardReconciliation)
            {
				Text1[1].DataField = "crdrec.dscrpt";
				Text1[2].DataField = "crdrec.stmdte";
				tableName = "crdrec";
			}
			else
            {
				tableName = "bnkrec";
            }
			FormManager.Frm_Frm_Lod( ref Changes, tableName, this, false);
			// Cleared after loading, so a dialog closed without a button reads as cancelled.
			GlobalConstants.ReconStatus = "";
			GlobalConstants.DlgRtn = "";
			if(IsCreditCardReconciliation)
            {
				this.Text = "Save Credit Card Reconciliation";
			}
			
			Text1[2].Text = StatementCutOffDate;
			// The designer leaves both options unchecked, so this fires optTrial_CheckedChanged,
			// which disables the final-only inputs.
			optTrial.Checked = true;
            // Captured again because the credit card branch may have changed the title.
            formBasicCaption = this.Text;
            WindowState = FormManager.GetDefaultWindowState(this);
		}

        private void SaveBankReconciliation_Shown(object sender, EventArgs e)
        {
            this.Text = FormManager.GetDynamicWindowTitle(formBasicCaption, Width, this.Font, this.ControlBox, this.MinimizeBox, this.MaximizeBox);
        }

        private void Text1_Enter(System.Object eventSender, System.EventArgs eventArgs)
		{
			LstFcs = 0;
			FormManager.Frm_Txt_Gfc(ref Changes, this.Text1[Array.IndexOf(this.Text1, eventSender)]);
		}
		
		private void Text1_KeyDown(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
		{
			 int Keycode = (int)eventArgs.KeyCode;
			 // Keys.Shift, Control and Alt are 0x10000, 0x20000 and 0x40000, so this gives 1, 2 or
			 // 4 (Ctrl+Shift gives 3).
			 int Shift = (int)eventArgs.KeyData / 0x10000;
			LstFcs = 0;
			FormManager.Frm_Key_Dwn(this.Text1[Array.IndexOf(this.Text1, eventSender)], Keycode, Shift, ref Changes);
		}
		
		private void Text1_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
		{
			int KeyAscii = eventArgs.KeyChar;
			FormManager.Frm_Txt_Lng(ref Changes, ref KeyAscii, this.Text1[Array.IndexOf(this.Text1, eventSender)]);
			// A KeyAscii of zero from the handler means the key is rejected, so it is marked
			// handled.
			if (KeyAscii == 0)
			{
				eventArgs.Handled = true;
			}
			eventArgs.KeyChar = System.Convert.ToChar(KeyAscii);
		}
		
		private void Text1_Leave(System.Object eventSender, System.EventArgs eventArgs)
		{
			if (LstFcs == -1)
			{
				LstFcs = 0;
				return;
			}
			if (LstFcs == 0)
			{
				FormManager.Frm_Txt_Lfc(this.Text1[Array.IndexOf(this.Text1, eventSender)]);
			}
		}
		
		/// <summary>
		/// The two option handlers do not test Checked, so each one applies its own layout whenever
		/// it fires.
		/// </summary>
		private void optTrial_CheckedChanged(object sender, EventArgs e)
		{
			Check1.Enabled = false;
			Text1[1].Enabled = false;
			Text1[2].Enabled = false;
			Btn_Reconcile[1].Text = "Save Trial";
			lblDescription.Text = "Description";
			lblDate.Text = "Statement Ending Date";
		}
		
		private void optFinal_CheckedChanged(object sender, EventArgs e)
		{
			Check1.Enabled = true;
			Text1[1].Enabled = true;
			Text1[2].Enabled = true;
			Btn_Reconcile[1].Text = "Save Final";
			lblDescription.Text = "* Description";
			lblDate.Text = "* Statement Ending Date";
		}
		private string formBasicCaption = string.Empty;

        private void Check1_Enter(System.Object eventSender, System.EventArgs e)
		{
			FormManager.Frm_Cmb_Gfc(Check1);		
		}
		
		private void Check1_KeyDown(System.Object sender, System.Windows.Forms.KeyEventArgs eventArgs)
		{
			 int KeyCode = (int)eventArgs.KeyCode;
			 int Shift = (int)eventArgs.KeyData / 0x10000;
				FormManager.Frm_Chk_Dwn(Check1, KeyCode);
		}
		
		private void Check1_KeyPress(System.Object sender, System.Windows.Forms.KeyPressEventArgs eventArgs)
		{
			int KeyAscii = eventArgs.KeyChar;
				FormManager.Frm_Cmb_Prs(ref KeyAscii);
			if (KeyAscii == 0)
			{
				eventArgs.Handled = true;
			}
			eventArgs.KeyChar = System.Convert.ToChar(KeyAscii);
		}
		/// <summary>
		/// Creates a new form on first use or once the previous one has been disposed, then flags
		/// it as the default instance.
		/// </summary>
		public static SaveBankReconciliation DefInstance
		{
			get
			{
				if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
				{
					m_InitializingDefInstance = true;
					m_vb6FormDefInstance = new SaveBankReconciliation();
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

        public string StatementCutOffDate = string.Empty;

        /// <summary>
        /// Size 3 with slot 0 left empty, so indexes 1 and 2 match the control names.
        /// </summary>
        public System.Windows.Forms.Button[] Btn_Reconcile = new Button[3];
		public VbxTextBox[] Text1 = new VbxTextBox[3];
		/// <summary>
		/// Registers itself as the default only when DefInstance is creating it, or when its type
		/// declares the assembly entry point. Failures of that lookup are ignored.
		/// </summary>
		public SaveBankReconciliation()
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
			// The arrays are filled after InitializeComponent because the controls they hold are
			// created there.
			InitializeText1();
			InitializeBtn_Reconcile();
			
		}
		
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
		
		//NOTE: The following procedure is required by the Windows Form Designer
		//It can be modified using the Windows Form Designer.
		//Do not modify it using the code editor.
		[System.Diagnostics.DebuggerStepThrough()]
		private void InitializeComponent()
		{
			
			this.components = new System.ComponentModel.Container();
			
			this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.StatusBar1 = new System.Windows.Forms.StatusStrip();
			this.StatuBar1 = new System.Windows.Forms.ToolStripStatusLabel();
			this.label1 = new System.Windows.Forms.Label();
			this._Btn_Reconcile_2 = new System.Windows.Forms.Button();
			this._Btn_Reconcile_1 = new System.Windows.Forms.Button();
			this._Text1_2 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_1 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this.Check1 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
			this.optTrial = new System.Windows.Forms.RadioButton();
			this.optFinal = new System.Windows.Forms.RadioButton();
			this.lblDescription = new System.Windows.Forms.Label();
			this.lblDate = new System.Windows.Forms.Label();
			this.StatusBar1.SuspendLayout();
			this.SuspendLayout();
			this.StatusBar1.BackColor = System.Drawing.SystemColors.Control;
			this.StatusBar1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.StatuBar1 });
			this.StatusBar1.Location = new System.Drawing.Point(0, 306);
			this.StatusBar1.Name = "StatusBar1";
			this.StatusBar1.Size = new System.Drawing.Size(382, 22);
			this.StatusBar1.SizingGrip = false;
			this.StatusBar1.TabIndex = 55;
			this.StatuBar1.Name = "StatuBar1";
			this.StatuBar1.Size = new System.Drawing.Size(367, 17);
			this.StatuBar1.Spring = true;
			this.StatuBar1.Text = "toolStripStatusLabel1";
			this.StatuBar1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.label1.AutoSize = true;
			this.label1.BackColor = System.Drawing.Color.LemonChiffon;
			this.label1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.label1.ForeColor = System.Drawing.Color.Black;
			this.label1.Location = new System.Drawing.Point(21, 24);
			this.label1.Name = "label1";
			this.label1.Padding = new System.Windows.Forms.Padding(6, 4, 6, 4);
			this.label1.Size = new System.Drawing.Size(341, 55);
			this.label1.TabIndex = 4;
			this.label1.Text = "To save a reconciliation that is still in progress, choose Trial.  \r\nAfter clicki" +
    "ng Trial, any cleared items will continue to be \r\ndisplayed for this account.  " +
    "";
			this._Btn_Reconcile_2.BackColor = System.Drawing.SystemColors.Control;
			this._Btn_Reconcile_2.Cursor = System.Windows.Forms.Cursors.Default;
			this._Btn_Reconcile_2.ForeColor = System.Drawing.SystemColors.ControlText;
			this._Btn_Reconcile_2.Location = new System.Drawing.Point(274, 276);
			this._Btn_Reconcile_2.Name = "_Btn_Reconcile_2";
			this._Btn_Reconcile_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Btn_Reconcile_2.Size = new System.Drawing.Size(80, 25);
			this._Btn_Reconcile_2.TabIndex = 6;
			this._Btn_Reconcile_2.Text = "Cancel";
			this._Btn_Reconcile_2.UseVisualStyleBackColor = true;
			this._Btn_Reconcile_2.Click += new System.EventHandler(this.Btn_Reconcile_Click);
			this._Btn_Reconcile_1.BackColor = System.Drawing.SystemColors.Control;
			this._Btn_Reconcile_1.Cursor = System.Windows.Forms.Cursors.Default;
			this._Btn_Reconcile_1.ForeColor = System.Drawing.SystemColors.ControlText;
			this._Btn_Reconcile_1.Location = new System.Drawing.Point(184, 276);
			this._Btn_Reconcile_1.Name = "_Btn_Reconcile_1";
			this._Btn_Reconcile_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Btn_Reconcile_1.Size = new System.Drawing.Size(84, 25);
			this._Btn_Reconcile_1.TabIndex = 5;
			this._Btn_Reconcile_1.Text = "Save Trial";
			this._Btn_Reconcile_1.UseVisualStyleBackColor = true;
			this._Btn_Reconcile_1.Click += new System.EventHandler(this.Btn_Reconcile_Click);
			this._Text1_2.AcceptsReturn = true;
			this._Text1_2.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_2.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_2.DataChanged = true;
			this._Text1_2.DataField = "bnkrec.stmdte";
			this._Text1_2.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_2.HasChangeHistory = false;
			this._Text1_2.HideCaret = false;
			this._Text1_2.IsGridTextBox = false;
			this._Text1_2.KillF7Default = false;
			this._Text1_2.Location = new System.Drawing.Point(153, 227);
			this._Text1_2.MaxLength = 0;
			this._Text1_2.Name = "_Text1_2";
			this._Text1_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_2.SelectTextOnEnter = true;
			this._Text1_2.Size = new System.Drawing.Size(200, 23);
			this._Text1_2.SuppressMessages = false;
			this._Text1_2.SuppressSelectOnFocus = false;
			this._Text1_2.TabIndex = 4;
			this._Text1_2.Tag = " ND";
			this._Text1_2.Text = "Statement Ending Date";
			this._Text1_2.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_2.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_2.Leave += new System.EventHandler(this.Text1_Leave);
			this._Text1_1.AcceptsReturn = true;
			this._Text1_1.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_1.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_1.DataChanged = true;
			this._Text1_1.DataField = "bnkrec.dscrpt";
			this._Text1_1.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_1.HasChangeHistory = false;
			this._Text1_1.HideCaret = false;
			this._Text1_1.IsGridTextBox = false;
			this._Text1_1.KillF7Default = false;
			this._Text1_1.Location = new System.Drawing.Point(153, 198);
			this._Text1_1.MaxLength = 0;
			this._Text1_1.Name = "_Text1_1";
			this._Text1_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_1.SelectTextOnEnter = true;
			this._Text1_1.Size = new System.Drawing.Size(200, 23);
			this._Text1_1.SuppressMessages = false;
			this._Text1_1.SuppressSelectOnFocus = false;
			this._Text1_1.TabIndex = 3;
			this._Text1_1.Tag = " ND";
			this._Text1_1.Text = "Description";
			this._Text1_1.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_1.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_1.Leave += new System.EventHandler(this.Text1_Leave);
			this.Check1.AutoSize = true;
			this.Check1.BackColor = System.Drawing.SystemColors.Control;
			this.Check1.Cursor = System.Windows.Forms.Cursors.Default;
			this.Check1.DataChanged = true;
			this.Check1.DataField = "mscfld.pdfrec";
			this.Check1.ForeColor = System.Drawing.SystemColors.WindowText;
			this.Check1.HasChangeHistory = false;
			this.Check1.Location = new System.Drawing.Point(153, 173);
			this.Check1.Name = "Check1";
			this.Check1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Check1.Size = new System.Drawing.Size(181, 19);
			this.Check1.TabIndex = 2;
			this.Check1.Tag = "";
			this.Check1.Text = "Create a PDF of the report file";
			this.Check1.UseVisualStyleBackColor = false;
			this.Check1.Enter += new System.EventHandler(this.Check1_Enter);
			this.Check1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Check1_KeyDown);
			this.Check1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Check1_KeyPress);
			this.optTrial.AutoSize = true;
			this.optTrial.Location = new System.Drawing.Point(153, 97);
			this.optTrial.Name = "optTrial";
			this.optTrial.Size = new System.Drawing.Size(164, 19);
			this.optTrial.TabIndex = 0;
			this.optTrial.TabStop = true;
			this.optTrial.Text = "Save as Trial reconciliation";
			this.optTrial.UseVisualStyleBackColor = true;
			this.optTrial.CheckedChanged += new System.EventHandler(this.optTrial_CheckedChanged);
			this.optFinal.AutoSize = true;
			this.optFinal.Location = new System.Drawing.Point(153, 122);
			this.optFinal.Name = "optFinal";
			this.optFinal.Size = new System.Drawing.Size(166, 19);
			this.optFinal.TabIndex = 1;
			this.optFinal.TabStop = true;
			this.optFinal.Text = "Save as Final reconciliation";
			this.optFinal.UseVisualStyleBackColor = true;
			this.optFinal.CheckedChanged += new System.EventHandler(this.optFinal_CheckedChanged);
			this.lblDescription.BackColor = System.Drawing.SystemColors.Control;
			this.lblDescription.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblDescription.ForeColor = System.Drawing.SystemColors.WindowText;
			this.lblDescription.Location = new System.Drawing.Point(12, 201);
			this.lblDescription.Name = "lblDescription";
			this.lblDescription.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lblDescription.Size = new System.Drawing.Size(136, 15);
			this.lblDescription.TabIndex = 56;
			this.lblDescription.Text = "Description";
			this.lblDescription.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this.lblDate.BackColor = System.Drawing.SystemColors.Control;
			this.lblDate.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblDate.ForeColor = System.Drawing.SystemColors.WindowText;
			this.lblDate.Location = new System.Drawing.Point(12, 230);
			this.lblDate.Name = "lblDate";
			this.lblDate.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lblDate.Size = new System.Drawing.Size(136, 15);
			this.lblDate.TabIndex = 57;
			this.lblDate.Text = "Statement Ending Date";
			this.lblDate.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(382, 328);
			this.Controls.Add(this.lblDate);
			this.Controls.Add(this.lblDescription);
			this.Controls.Add(this.optFinal);
			this.Controls.Add(this.optTrial);
			this.Controls.Add(this._Text1_2);
			this.Controls.Add(this.StatusBar1);
			this.Controls.Add(this._Text1_1);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.Check1);
			this.Controls.Add(this._Btn_Reconcile_2);
			this.Controls.Add(this._Btn_Reconcile_1);
			this.Cursor = System.Windows.Forms.Cursors.Default;
			this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ZalriRix.MasterBuilder.Properties.Resources.ProductIcon;
			this.Location = new System.Drawing.Point(3, 22);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(365, 303);
			this.Name = "SaveBankReconciliation";
			this.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Save Bank Reconciliation";
			this.Load += new System.EventHandler(this.SaveBankReconciliation_Load);
            this.Shown += new System.EventHandler(this.SaveBankReconciliation_Shown);
			this.StatusBar1.ResumeLayout(false);
			this.StatusBar1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();


		}
		/// <summary>
		/// Maps the designer text boxes into slots 1 and 2; the click and key handlers look senders
		/// up in this array.
		/// </summary>
		private void InitializeText1()
		{
			this.Text1[1] = _Text1_1;
			this.Text1[2] = _Text1_2;
		}
		private void InitializeBtn_Reconcile()
		{
			this.Btn_Reconcile[1] = _Btn_Reconcile_1;
			this.Btn_Reconcile[2] = _Btn_Reconcile_2;
		}
	}
}
