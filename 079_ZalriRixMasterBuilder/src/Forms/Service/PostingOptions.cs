/*
 * PostingOptionSettings carries both the dialog's input and its answer. The caller fills
 * DefInstance, shows PostingOptions, and reads back Cancel, the posting option, the invoice date
 * and the expired contract choice. Load resets Cancel to true, so only a successful OK reports
 * acceptance. It then shows or hides choices by mode and checks the radios from the stored values.
 * OK turns the checked radios back into values, validating the date only for a posting, and writes
 * them to the same settings object before closing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ZalriRix.DateUtilities;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.Messaging;

namespace ZalriRix.MasterBuilder.Forms.Service
{
	/// <summary>
	/// How 11-2 posts contracts whose bill date is past the contract's end (kept per user in
	/// MscTbl under M11M2ExCnt and the user name).
	/// </summary>
	internal enum ExpiredContractPosting
	{
		/// <summary>
		/// Zero is the fallback: Load checks "Post them" for this value and for any value outside
		/// the enum.
		/// </summary>
		eAllowPosting = 0,
		eWarnPosting = 1,
		ePreventPosting = 2
	}

	/// <summary>
	/// What the posting options dialog was opened with and what it answers: the invoice date
	/// option (Frm11_2.WorkOrderPostingOption) and new date when a work order is posted, or the
	/// company's options when opened from the Posting Options menu.
	/// </summary>
	internal class PostingOptionSettings
	{
		private static PostingOptionSettings m_DefInstance;

		public static PostingOptionSettings DefInstance
		{
			get
			{
				// Unlike the forms, the settings instance has no disposal check; it lives until
				// KillDefInstance drops it.
				if (m_DefInstance == null)
				{
					m_DefInstance = new PostingOptionSettings();
				}
				return m_DefInstance;
			}
		}

		/// <summary>Only the new invoice date is asked (the company posts with a new date).</summary>
		public bool DisplayInvoiceDateEntryOnly { get; set; }

		/// <summary>The company's options are edited, so "ask when posting" and the expired contract choice are offered.</summary>
		public bool IsCompanySetting { get; set; }

		/// <summary>
		/// Held as an int and cast to Frm11_2.WorkOrderPostingOption. A value matching none of the
		/// three date options is treated as no choice.
		/// </summary>
		public int SelectedPostingOption { get; set; }

		public string InvoiceDate { get; set; } = string.Empty;

		public ExpiredContractPosting ExpiredContractOption { get; set; }

		/// <summary>
		/// Stays true until OK succeeds, so a caller that reads it after any other close sees a
		/// cancel.
		/// </summary>
		public bool Cancel { get; set; } = true;

		/// <summary>
		/// Drops the settings, so the next posting starts from the defaults.
		/// </summary>
		public void KillDefInstance()
		{
			// Only the current instance clears the static, so a stale reference cannot drop newer
			// settings.
			if (ReferenceEquals(m_DefInstance, this))
			{
				m_DefInstance = null;
			}
		}
	}

	/// <summary>
	/// Asks which invoice date the posted work orders get: today's, the date they have, or a new
	/// one. It reads and answers through PostingOptionSettings.DefInstance.
	/// </summary>
	internal class PostingOptions : VbxForm
	{
		private static PostingOptions m_vb6FormDefInstance;
		private static bool m_InitializingDefInstance;

		public static PostingOptions DefInstance
		{
			get
			{
				if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
				{
					m_InitializingDefInstance = true;
					m_vb6FormDefInstance = new PostingOptions();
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

		private GroupBox grpDate;
		private RadioButton optNone;
		private RadioButton optSystemDate;
		private RadioButton optExistingDate;
		private RadioButton optNewDate;
		private VbxTextBox txtDate;
		private GroupBox grpExpired;
		private RadioButton optAllowExpired;
		private RadioButton optWarnExpired;
		private RadioButton optPreventExpired;
		private Button btnOK;
		private Button btnCancel;

		public PostingOptions()
		{
			if (m_vb6FormDefInstance == null && m_InitializingDefInstance)
			{
				m_vb6FormDefInstance = this;
			}
			InitializeComponent();
		}

		/// <summary>
		/// Radio buttons are exclusive only within their container. The date choice in grpDate and
		/// the expired contract choice in grpExpired are therefore two independent selections.
		/// </summary>
		private void InitializeComponent()
		{
			grpDate = new GroupBox();
			optNone = new RadioButton();
			optSystemDate = new RadioButton();
			optExistingDate = new RadioButton();
			optNewDate = new RadioButton();
			txtDate = new VbxTextBox();
			grpExpired = new GroupBox();
			optAllowExpired = new RadioButton();
			optWarnExpired = new RadioButton();
			optPreventExpired = new RadioButton();
			btnOK = new Button();
			btnCancel = new Button();
			grpDate.SuspendLayout();
			grpExpired.SuspendLayout();
			SuspendLayout();

			grpDate.Text = "Invoice date of posted work orders";
			grpDate.Location = new Point(12, 12);
			grpDate.Size = new Size(330, 140);
			optNone.Text = "Ask when posting";
			optNone.Location = new Point(12, 22);
			optNone.AutoSize = true;
			optSystemDate.Text = "Use today's date";
			optSystemDate.Location = new Point(12, 46);
			optSystemDate.AutoSize = true;
			optExistingDate.Text = "Use the date on the work order";
			optExistingDate.Location = new Point(12, 70);
			optExistingDate.AutoSize = true;
			optNewDate.Text = "Apply a new date:";
			optNewDate.Location = new Point(12, 94);
			optNewDate.AutoSize = true;
			optNewDate.CheckedChanged += new EventHandler(optNewDate_CheckedChanged);
			txtDate.Location = new Point(150, 92);
			txtDate.Size = new Size(100, 23);
			txtDate.Enabled = false;
			txtDate.Leave += new EventHandler(txtDate_Leave);
			grpDate.Controls.AddRange(new Control[] { optNone, optSystemDate, optExistingDate, optNewDate, txtDate });

			grpExpired.Text = "Expired service contracts";
			grpExpired.Location = new Point(12, 160);
			grpExpired.Size = new Size(330, 100);
			optAllowExpired.Text = "Post them";
			optAllowExpired.Location = new Point(12, 22);
			optAllowExpired.AutoSize = true;
			optWarnExpired.Text = "Warn before posting them";
			optWarnExpired.Location = new Point(12, 46);
			optWarnExpired.AutoSize = true;
			optPreventExpired.Text = "Do not post them";
			optPreventExpired.Location = new Point(12, 70);
			optPreventExpired.AutoSize = true;
			grpExpired.Controls.AddRange(new Control[] { optAllowExpired, optWarnExpired, optPreventExpired });

			btnOK.Text = "OK";
			btnOK.Size = new Size(80, 26);
			btnOK.Click += new EventHandler(btnOK_Click);
			btnCancel.Text = "Cancel";
			btnCancel.Size = new Size(80, 26);
			btnCancel.Click += new EventHandler(btnCancel_Click);

			AcceptButton = btnOK;
			CancelButton = btnCancel;
			ClientSize = new Size(354, 310);
			Controls.AddRange(new Control[] { grpDate, grpExpired, btnOK, btnCancel });
			Font = new Font("Segoe UI", 9.0f, FontStyle.Regular, GraphicsUnit.Point, 0);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "PostingOptions";
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = "Posting Options";
			Load += new EventHandler(PostingOptions_Load);
			grpDate.ResumeLayout(false);
			grpDate.PerformLayout();
			grpExpired.ResumeLayout(false);
			grpExpired.PerformLayout();
			ResumeLayout(false);
		}

		private void PostingOptions_Load(object sender, EventArgs e)
		{
			PostingOptionSettings settings = PostingOptionSettings.DefInstance;
			settings.Cancel = true;

			// The company setting offers "ask when posting" and the expired contract choice; a
			// posting offers the three dates; a company that posts with a new date asks only for it.
			optNone.Visible = settings.IsCompanySetting;
			grpExpired.Visible = settings.IsCompanySetting;
			optSystemDate.Visible = !settings.DisplayInvoiceDateEntryOnly;
			optExistingDate.Visible = !settings.DisplayInvoiceDateEntryOnly;
			if (!settings.IsCompanySetting)
			{
				// For a posting the expired group is hidden, so the form is cut to 50 pixels under
				// grpDate (152 + 50 = 202 high). This resize must come before the button placement
				// that follows.
				ClientSize = new Size(ClientSize.Width, grpDate.Bottom + 50);
			}
			btnCancel.Location = new Point(ClientSize.Width - btnCancel.Width - 12, ClientSize.Height - btnCancel.Height - 12);
			btnOK.Location = new Point(btnCancel.Left - btnOK.Width - 8, btnCancel.Top);

			switch ((Frm11_2.WorkOrderPostingOption)settings.SelectedPostingOption)
			{
				case Frm11_2.WorkOrderPostingOption.eUseSystemDate:
					optSystemDate.Checked = true;
					break;
				case Frm11_2.WorkOrderPostingOption.eUseExistingDate:
					optExistingDate.Checked = true;
					break;
				case Frm11_2.WorkOrderPostingOption.eApplyNewDate:
					optNewDate.Checked = true;
					break;
				// Any other stored value, including no choice, falls back to "ask when posting"
				// for the company and to today's date for a posting.
				default:
					if (settings.IsCompanySetting)
					{
						optNone.Checked = true;
					}
					else
					{
						optSystemDate.Checked = true;
					}
					break;
			}
			if (settings.DisplayInvoiceDateEntryOnly)
			{
				// Overrides the switch because the other two date choices are hidden in this mode.
				// Checking it also fires optNewDate_CheckedChanged, which enables the date box.
				optNewDate.Checked = true;
			}
			// The company setting stores no date: each posting asks for it.
			txtDate.Visible = !settings.IsCompanySetting;
			// An empty stored date falls back to today's date.
			txtDate.Text = settings.InvoiceDate.Length > 0 ? settings.InvoiceDate : MBDate.CurDte();

			switch (settings.ExpiredContractOption)
			{
				case ExpiredContractPosting.eWarnPosting:
					optWarnExpired.Checked = true;
					break;
				case ExpiredContractPosting.ePreventPosting:
					optPreventExpired.Checked = true;
					break;
				default:
					optAllowExpired.Checked = true;
					break;
			}
		}

		private void optNewDate_CheckedChanged(object sender, EventArgs e)
		{
			txtDate.Enabled = optNewDate.Checked;
		}

		private void txtDate_Leave(object sender, EventArgs e)
		{
			FormManager.Frm_Txt_Lfc(txtDate);
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			PostingOptionSettings settings = PostingOptionSettings.DefInstance;
			Frm11_2.WorkOrderPostingOption option = Frm11_2.WorkOrderPostingOption.eNoneSelected;
			if (optSystemDate.Checked)
			{
				option = Frm11_2.WorkOrderPostingOption.eUseSystemDate;
			}
			else if (optExistingDate.Checked)
			{
				option = Frm11_2.WorkOrderPostingOption.eUseExistingDate;
			}
			else if (optNewDate.Checked)
			{
				option = Frm11_2.WorkOrderPostingOption.eApplyNewDate;
				// The date is checked only for a posting; in the company setting the box is hidden
				// and no date is kept.
				if (!settings.IsCompanySetting && !MBDate.MbIsDate(txtDate.Text))
				{
					MBMessageBox.mbMsgBox("Please enter a valid invoice date.");
					FormManager.Frm_Set_Fcs(txtDate);
					return;
				}
			}
			// Leaving the choice open is allowed only for the company setting, where it means ask
			// when posting.
			if (option == Frm11_2.WorkOrderPostingOption.eNoneSelected && !settings.IsCompanySetting)
			{
				MBMessageBox.mbMsgBox("Please select the invoice date to post with.");
				return;
			}
			settings.SelectedPostingOption = (int)option;
			// All other cases store an empty date, so the next Load falls back to today.
			settings.InvoiceDate = option == Frm11_2.WorkOrderPostingOption.eApplyNewDate && !settings.IsCompanySetting ? txtDate.Text : string.Empty;
			// Read even when grpExpired is hidden. Load checked its radio from the settings, so a
			// posting writes the same choice back.
			settings.ExpiredContractOption = optPreventExpired.Checked
				? ExpiredContractPosting.ePreventPosting
				: (optWarnExpired.Checked ? ExpiredContractPosting.eWarnPosting : ExpiredContractPosting.eAllowPosting);
			settings.Cancel = false;
			Close();
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			PostingOptionSettings.DefInstance.Cancel = true;
			Close();
		}
	}
}
