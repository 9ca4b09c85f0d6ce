/*
 * A dialog that collects a job number and hands it back through GlobalConstants.DlgRtn. Typing in
 * txtJobNum or pressing OK normalizes the entry through JobBox. The Lookup and Detail buttons and
 * key handling go to FormManager, which shares the Changes counter. OK closes the form only when a
 * non-empty value remains; Cancel clears DlgRtn.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.StringUtilities;

namespace ZalriRix.MasterBuilder.Forms.Estimating
{
	public class AssignToJob : VbxForm
	{
		/// <summary>
		/// Passed by ref to the FormManager lookup and detail calls, which may change it; nothing
		/// else here reads it.
		/// </summary>
		private int Changes = 0;
		private System.ComponentModel.IContainer components;

		public AssignToJob()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Parses the current text with MBString.Str_Num_Val, so the caller can read it after the
		/// dialog closes.
		/// </summary>
		public decimal JobNumber
		{
			get { return MBString.Str_Num_Val(this.txtJobNum.Text); }
		}

		private void btnLookup_Click(object sender, System.EventArgs e)
		{
			FormManager.Frm_Wnd_Clk(this.txtJobNum, ref Changes);
		}

		private void btnDetail_Click(object sender, System.EventArgs e)
		{
			FormManager.Frm_Sht_Clk(this.txtJobNum, ref Changes);
		}

		/// <summary>
		/// A positive numeric entry without "-" is replaced by JobBox.GetJob's result. A non-empty
		/// entry with no positive value, such as "abc", shows a message and is cleared, so the form
		/// stays open.
		/// </summary>
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			if (MBString.Str_Num_Val(this.txtJobNum.Text) > 0)
			{
				if (!this.txtJobNum.Text.Contains("-"))
					this.txtJobNum.Text = JobBox.GetJob(this.txtJobNum.Text);
			}
			else
			{
				if (!string.IsNullOrEmpty(this.txtJobNum.Text))
				{
					ZalriRix.Messaging.MBMessageBox.mbMsgBox(
						"Unable to continue. " + this.txtJobNum.Text + " is not a valid job number.");
					this.txtJobNum.Text = string.Empty;
				}
			}

			if (!string.IsNullOrEmpty(this.txtJobNum.Text))
			{
				GlobalConstants.DlgRtn = this.txtJobNum.Text;
				this.Close();
			}
		}

		private void btnClose_Click(object sender, System.EventArgs e)
		{
			// User hit "Cancel" so no information was entered
			GlobalConstants.DlgRtn = string.Empty;
		}

		private void txtJobNum_KeyDown(object sender, KeyEventArgs e)
		{
			// F7 is left out of FormManager's key handling.
			if (e.KeyCode == Keys.F7)
				return;

			int CtlInx = -1;
			// Dividing KeyData by 65536 shifts the modifier bits down, so Shift, Control and Alt
			// become 1, 2 and 4.
			FormManager.Frm_Key_Dwn(this.txtJobNum, (int)e.KeyCode, ((int)e.KeyData / 65536), ref CtlInx);
		}

		private void txtJobNum_KeyPress(object sender, KeyPressEventArgs e)
		{
			int kAscii = e.KeyChar;

			// Enter on text containing " - " runs the OK logic, then still falls through to the
			// Enter check below.
			if (this.txtJobNum.Text.Contains(" - ") && kAscii == 13)
			{
				this.btnOK_Click(null, null);
				e.Handled = true;
			}

			if ((kAscii == 13) && !string.IsNullOrEmpty(this.txtJobNum.Text))
			{
				if (MBString.Str_Num_Val(this.txtJobNum.Text) > 0)
				{
					// Left-justify entry
					this.txtJobNum.Text = JobBox.GetJob(this.txtJobNum.Text);
				}
				else
				{
					// A non-numeric entry is used as search text; an empty result skips GetJob.
					this.txtJobNum.Text = JobBox.FindJobNumberWithTextSearch(this.txtJobNum.Text);

					if (!string.IsNullOrEmpty(this.txtJobNum.Text))
						this.txtJobNum.Text = JobBox.GetJob(this.txtJobNum.Text);
				}
			}
			else if (kAscii == '?')
			{
				// The '?' keystroke is swallowed and replaced by an F5 keypress.
				kAscii = 0;
				SendKeys.Send("{F5}");
				e.Handled = true;
				e.KeyChar = Convert.ToChar(kAscii);
			}
		}

		private void AssignToJob_Load(object sender, EventArgs e)
		{
			FormManager.Frm_Frm_Lod_Lite(this, false, false);
		}

		#region Form Controls

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
					components.Dispose();
			}

			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			StringFormat stringFormat1 = new StringFormat();
			this.lblJobNum = new System.Windows.Forms.Label();
			this.btnLookup = new System.Windows.Forms.Button();
			this.btnDetail = new System.Windows.Forms.Button();
			this.btnClose = new System.Windows.Forms.Button();
			this.Frame3 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxPanel();
			this.btnOK = new System.Windows.Forms.Button();
			this.txtJobNum = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.Frame3.SuspendLayout();
			this.SuspendLayout();
			// 
			// lblJobNum
			// 
			this.lblJobNum.AutoSize = true;
			this.lblJobNum.BackColor = System.Drawing.SystemColors.Control;
			this.lblJobNum.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblJobNum.ForeColor = System.Drawing.SystemColors.WindowText;
			this.lblJobNum.Location = new System.Drawing.Point(27, 37);
			this.lblJobNum.Name = "lblJobNum";
			this.lblJobNum.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lblJobNum.Size = new System.Drawing.Size(32, 15);
			this.lblJobNum.TabIndex = 2;
			this.lblJobNum.Text = "Job#";
			this.lblJobNum.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// btnLookup
			// 
			this.btnLookup.Anchor = (AnchorStyles.Top) | (AnchorStyles.Right);
			this.btnLookup.BackColor = System.Drawing.SystemColors.Control;
			this.btnLookup.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnLookup.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
			this.btnLookup.FlatAppearance.BorderSize = 0;
			this.btnLookup.FlatAppearance.MouseDownBackColor = SystemColors.MenuBar;
			this.btnLookup.FlatAppearance.MouseOverBackColor = SystemColors.MenuBar;
			this.btnLookup.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnLookup.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnLookup.Image = global::ZalriRix.MasterBuilder.Properties.Resources.Lookup;
			this.btnLookup.Location = new System.Drawing.Point(343, 31);
			this.btnLookup.Name = "btnLookup";
			this.btnLookup.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnLookup.Size = new System.Drawing.Size(23, 27);
			this.btnLookup.TabIndex = 2;
			this.btnLookup.TabStop = false;
			this.ToolTip1.SetToolTip(this.btnLookup, "Display the lookup window");
			this.btnLookup.UseVisualStyleBackColor = false;
			this.btnLookup.Click += new System.EventHandler(this.btnLookup_Click);
			// 
			// btnDetail
			// 
			this.btnDetail.Anchor = (AnchorStyles.Top) | (AnchorStyles.Right);
			this.btnDetail.BackColor = System.Drawing.SystemColors.Control;
			this.btnDetail.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnDetail.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
			this.btnDetail.FlatAppearance.BorderSize = 0;
			this.btnDetail.FlatAppearance.MouseDownBackColor = SystemColors.MenuBar;
			this.btnDetail.FlatAppearance.MouseOverBackColor = SystemColors.MenuBar;
			this.btnDetail.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnDetail.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnDetail.Image = global::ZalriRix.MasterBuilder.Properties.Resources.Shortcut;
			this.btnDetail.Location = new System.Drawing.Point(363, 31);
			this.btnDetail.Name = "btnDetail";
			this.btnDetail.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnDetail.Size = new System.Drawing.Size(23, 27);
			this.btnDetail.TabIndex = 3;
			this.btnDetail.TabStop = false;
			this.ToolTip1.SetToolTip(this.btnDetail, "Display detail screen");
			this.btnDetail.UseVisualStyleBackColor = false;
			this.btnDetail.Click += new System.EventHandler(this.btnDetail_Click);
			// 
			// btnClose
			// 
			this.btnClose.BackColor = System.Drawing.SystemColors.Control;
			this.btnClose.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnClose.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnClose.Location = new System.Drawing.Point(84, 0);
			this.btnClose.Name = "btnClose";
			this.btnClose.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnClose.Size = new System.Drawing.Size(80, 25);
			this.btnClose.TabIndex = 1;
			this.btnClose.Text = "Cancel";
			this.btnClose.UseVisualStyleBackColor = true;
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// Frame3
			// 
			this.Frame3.Anchor = (AnchorStyles.Bottom) | (AnchorStyles.Right);
			this.Frame3.BackColor = System.Drawing.SystemColors.Control;
			this.Frame3.Controls.Add(this.btnClose);
			this.Frame3.Controls.Add(this.btnOK);
			this.Frame3.CurrentX = 0;
			this.Frame3.CurrentY = 0;
			this.Frame3.Cursor = System.Windows.Forms.Cursors.Default;
			this.Frame3.DataField = "";
			this.Frame3.DrawMode = 0;
			this.Frame3.DrawStyle = 0;
			this.Frame3.DrawWidth = 1;
			this.Frame3.FillColor = System.Drawing.SystemColors.ControlText;
			this.Frame3.FillStyle = 0;
			this.Frame3.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Frame3.Location = new System.Drawing.Point(217, 83);
			this.Frame3.MouseIcon = null;
			this.Frame3.Name = "Frame3";
			this.Frame3.PaintBackground = true;
			this.Frame3.Redraw = true;
			this.Frame3.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Frame3.Size = new System.Drawing.Size(164, 25);
			this.Frame3.TabIndex = 1;
			this.Frame3.Text = "Frame3";
			stringFormat1.Alignment = StringAlignment.Near;
			stringFormat1.FormatFlags = ((StringFormatFlags.FitBlackBox | StringFormatFlags.LineLimit) | StringFormatFlags.NoClip);
			stringFormat1.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
			stringFormat1.LineAlignment = StringAlignment.Near;
			stringFormat1.Trimming = StringTrimming.None;
			this.Frame3.TextWidthStringFormat = stringFormat1;
			// 
			// btnOK
			// 
			this.btnOK.BackColor = System.Drawing.SystemColors.Control;
			this.btnOK.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnOK.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnOK.Location = new System.Drawing.Point(0, 0);
			this.btnOK.Name = "btnOK";
			this.btnOK.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnOK.Size = new System.Drawing.Size(80, 25);
			this.btnOK.TabIndex = 0;
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// txtJobNum
			// 
			this.txtJobNum.AcceptsReturn = true;
			this.txtJobNum.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right);
			this.txtJobNum.BackColor = System.Drawing.SystemColors.Window;
			this.txtJobNum.Cursor = System.Windows.Forms.Cursors.IBeam;
			this.txtJobNum.DataChanged = false;
			this.txtJobNum.DataField = "mscfld.jobnum";
			this.txtJobNum.ForeColor = System.Drawing.SystemColors.WindowText;
			this.txtJobNum.HasChangeHistory = false;
			this.txtJobNum.HasSecurity = false;
			this.txtJobNum.HideCaret = false;
			this.txtJobNum.IsGridTextBox = false;
			this.txtJobNum.KillF7Default = false;
			this.txtJobNum.Location = new System.Drawing.Point(62, 33);
			this.txtJobNum.MaxLength = 0;
			this.txtJobNum.Name = "txtJobNum";
			this.txtJobNum.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.txtJobNum.SelectTextOnEnter = true;
			this.txtJobNum.Size = new System.Drawing.Size(280, 23);
			this.txtJobNum.SuppressMessages = false;
			this.txtJobNum.SuppressSelectOnFocus = false;
			this.txtJobNum.TabIndex = 0;
			this.txtJobNum.Tag = "ND";
			this.txtJobNum.UnderlineColor = System.Drawing.Color.Red;
			this.txtJobNum.KeyDown += new KeyEventHandler(this.txtJobNum_KeyDown);
			this.txtJobNum.KeyPress += new KeyPressEventHandler(this.txtJobNum_KeyPress);
			// 
			// AssignToJob
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = this.btnClose;
			this.ClientSize = new Size(407, 126);
			this.Controls.Add(this.Frame3);
			this.Controls.Add(this.lblJobNum);
			this.Controls.Add(this.txtJobNum);
			this.Controls.Add(this.btnDetail);
			this.Controls.Add(this.btnLookup);
			this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = global::ZalriRix.MasterBuilder.Properties.Resources.ProductIcon;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AssignToJob";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Assign Template to Job";
			this.Load += new System.EventHandler(this.AssignToJob_Load);
			this.Frame3.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		public Label lblJobNum;
		private VbxTextBox txtJobNum;
		private Button btnLookup;
		public Button btnDetail;
		public VbxPanel Frame3;
		public Button btnClose;
		public Button btnOK;
		public System.Windows.Forms.ToolTip ToolTip1;

		#endregion
	}
}
