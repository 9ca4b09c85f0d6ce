/*
 * Shares one window through DefInstance and asks which printed checks to post; TypeOfCheck, set
 * before showing, only picks the wording at Load. The chosen option becomes GlobalConstants.ChkAsg
 * when OK is clicked, and the window then closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.Messaging;
using ZalriRix.StringUtilities;

namespace ZalriRix.MasterBuilder.Forms.Common
{
	/// <summary>
	/// Asked after checks (or vouchers) have been printed: which of them printed well and are to be
	/// posted. The answer goes back in GlobalConstants.ChkAsg, which the check printing routines
	/// read: 0 posts every printed check, a check number posts those up to that number, and -1
	/// posts none.
	/// </summary>
	internal class PostChecks : VbxForm
	{
		private static PostChecks m_vb6FormDefInstance;
		private static bool m_InitializingDefInstance;

		/// <summary>
		/// The one shared window, made again once the old one is disposed.
		/// </summary>
		public static PostChecks DefInstance
		{
			get
			{
				if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
				{
					// The flag lets the constructor register this new window as the shared one
					// while it is being built.
					m_InitializingDefInstance = true;
					m_vb6FormDefInstance = new PostChecks();
					m_InitializingDefInstance = false;
					// HasInstance is true only for a window made through this getter.
					m_vb6FormDefInstance.mHasDefInstance = true;
				}
				return m_vb6FormDefInstance;
			}
			set
			{
				m_vb6FormDefInstance = value;
			}
		}

		public static bool HasInstance()
		{
			return m_vb6FormDefInstance != null && m_vb6FormDefInstance.HasDefInstance;
		}

		/// <summary>
		/// The printing routine that asks.
		/// </summary>
		public enum CheckType
		{
			APChecks,
			APVouchers,
			PayrollChecks,
			GLChecks,
			EquipmentChecks
		}

		/// <summary>
		/// What was printed; it names the window and its choices.
		/// </summary>
		public CheckType TypeOfCheck { get; set; } = CheckType.APChecks;

		private RadioButton optAll;
		private RadioButton optThrough;
		private RadioButton optNone;
		private VbxTextBox txtLastGood;
		private Button btnPost;

		public PostChecks()
		{
			// A form built directly with new, outside the getter, does not become the shared
			// window.
			if (m_vb6FormDefInstance == null && m_InitializingDefInstance)
			{
				m_vb6FormDefInstance = this;
			}
			this.InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.optAll = new RadioButton();
			this.optThrough = new RadioButton();
			this.optNone = new RadioButton();
			this.txtLastGood = new VbxTextBox();
			this.btnPost = new Button();
			this.SuspendLayout();

			this.optAll.Checked = true;
			this.optAll.Location = new Point(12, 12);
			this.optAll.Name = "optAll";
			this.optAll.Size = new Size(300, 20);
			this.optAll.TabIndex = 0;

			this.optThrough.Location = new Point(12, 38);
			this.optThrough.Name = "optThrough";
			this.optThrough.Size = new Size(200, 20);
			this.optThrough.TabIndex = 1;
			this.optThrough.CheckedChanged += new EventHandler(this.optThrough_CheckedChanged);

			this.txtLastGood.Enabled = false;
			this.txtLastGood.Location = new Point(216, 37);
			this.txtLastGood.Name = "txtLastGood";
			this.txtLastGood.Size = new Size(96, 20);
			this.txtLastGood.TabIndex = 2;
			this.txtLastGood.TextAlign = HorizontalAlignment.Right;

			this.optNone.Location = new Point(12, 64);
			this.optNone.Name = "optNone";
			this.optNone.Size = new Size(300, 20);
			this.optNone.TabIndex = 3;

			this.btnPost.Location = new Point(232, 96);
			this.btnPost.Name = "btnPost";
			this.btnPost.Size = new Size(80, 25);
			this.btnPost.TabIndex = 4;
			this.btnPost.Text = "OK";
			this.btnPost.UseVisualStyleBackColor = true;
			this.btnPost.Click += new EventHandler(this.btnPost_Click);

			this.AcceptButton = this.btnPost;
			this.ClientSize = new Size(324, 133);
			this.ControlBox = false;
			this.Controls.Add(this.optAll);
			this.Controls.Add(this.optThrough);
			this.Controls.Add(this.txtLastGood);
			this.Controls.Add(this.optNone);
			this.Controls.Add(this.btnPost);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PostChecks";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Load += new EventHandler(this.PostChecks_Load);
			this.ResumeLayout(false);
		}

		private void PostChecks_Load(object sender, EventArgs e)
		{
			FormManager.Frm_Frm_Lod_Lite(this, false);
			// Only APVouchers says vouchers; every other type, payroll and GL included, says
			// checks.
			string items = this.TypeOfCheck == CheckType.APVouchers ? "vouchers" : "checks";
			string item = this.TypeOfCheck == CheckType.APVouchers ? "voucher" : "check";
			this.Text = "Post Printed " + (this.TypeOfCheck == CheckType.APVouchers ? "Vouchers" : "Checks");
			this.optAll.Text = "All " + items + " printed correctly; post them all";
			this.optThrough.Text = "Post through " + item + " number";
			this.optNone.Text = "Post none of the " + items;
		}

		private void optThrough_CheckedChanged(object sender, EventArgs e)
		{
			// This runs on both checking and unchecking, so the number box turns off when another
			// option is picked, though its text is kept.
			this.txtLastGood.Enabled = this.optThrough.Checked;
			if (this.optThrough.Checked)
			{
				this.txtLastGood.Focus();
			}
		}

		private void btnPost_Click(object sender, EventArgs e)
		{
			if (this.optAll.Checked)
			{
				GlobalConstants.ChkAsg = 0;
			}
			else if (this.optThrough.Checked)
			{
				decimal lastGood = MBString.Str_Num_Val(this.txtLastGood.Text);
				// A zero or negative number is refused and the dialog stays open, so ChkAsg is
				// only ever 0, -1 or a positive number; entering 1045 sets it to 1045.
				if (lastGood <= 0)
				{
					MBMessageBox.mbMsgBox("Enter the number of the last one that printed correctly.");
					this.txtLastGood.Focus();
					return;
				}
				GlobalConstants.ChkAsg = lastGood;
			}
			else
			{
				GlobalConstants.ChkAsg = -1;
			}
			this.Close();
		}
	}
}
