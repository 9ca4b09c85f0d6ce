/*
 * A settings holder and its dialog pass the copy choices to the caller through the shared
 * CopyWorkOrderSettings.DefInstance. The dialog enables the repeat controls only while repeated
 * copies is chosen. For repeated copies, OK first asks for confirmation; once confirmed, or for a
 * single copy, it fills in the settings and clears CancelCopy, while Cancel sets CancelCopy. The
 * settings instance lasts across dialogs until KillDefInstance clears it, so earlier values remain
 * until they are overwritten.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.Messaging;

namespace ZalriRix.MasterBuilder.Forms.Service
{
	/// <summary>
	/// The choices of the copy dialog that 11-2's Export Copy reads: one copy to review, or a
	/// number of saved copies, each dated one interval after the last (TimeSchedule 0 days,
	/// 1 weeks, 2 months, 3 years, as DateFunctions.Dte_Adv_Wrk takes it).
	/// </summary>
	internal class CopyWorkOrderSettings
	{
		private static CopyWorkOrderSettings m_DefInstance;

		public static CopyWorkOrderSettings DefInstance
		{
			get
			{
				if (m_DefInstance == null)
				{
					m_DefInstance = new CopyWorkOrderSettings();
				}
				return m_DefInstance;
			}
		}

		public bool IsSingleCopy { get; set; } = true;
		public int RepeatEvery { get; set; }
		public int NumberOfTimes { get; set; }
		public int TimeSchedule { get; set; }
		public bool IncludeAttachments { get; set; }
		/// <summary>
		/// A fresh instance reads as cancelled until OK clears this.
		/// </summary>
		public bool CancelCopy { get; set; } = true;

		public void KillDefInstance()
		{
			// Only the current shared instance clears the static; a call on an older instance
			// leaves the newer one in place.
			if (ReferenceEquals(m_DefInstance, this))
			{
				m_DefInstance = null;
			}
		}
	}

	/// <summary>
	/// Copy Work Order: asks for a single copy or repeated copies of the displayed work order and
	/// answers through CopyWorkOrderSettings.DefInstance.
	/// </summary>
	internal class CopyWorkOrders : VbxForm
	{
		private static CopyWorkOrders m_vb6FormDefInstance;
		private static bool m_InitializingDefInstance;

		public static CopyWorkOrders DefInstance
		{
			get
			{
				if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
				{
					m_InitializingDefInstance = true;
					m_vb6FormDefInstance = new CopyWorkOrders();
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

		private RadioButton optSingle;
		private RadioButton optRepeat;
		private Label lblEvery;
		private NumericUpDown numEvery;
		private ComboBox cmbSchedule;
		private Label lblTimes;
		private NumericUpDown numTimes;
		private CheckBox chkAttachments;
		private Button btnOK;
		private Button btnCancel;

		public CopyWorkOrders()
		{
			// The DefInstance getter sets the flag around construction, so the new form is stored
			// before InitializeComponent runs; a direct constructor call leaves the static alone.
			if (m_vb6FormDefInstance == null && m_InitializingDefInstance)
			{
				m_vb6FormDefInstance = this;
			}
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			optSingle = new RadioButton();
			optRepeat = new RadioButton();
			lblEvery = new Label();
			numEvery = new NumericUpDown();
			cmbSchedule = new ComboBox();
			lblTimes = new Label();
			numTimes = new NumericUpDown();
			chkAttachments = new CheckBox();
			btnOK = new Button();
			btnCancel = new Button();
			SuspendLayout();

			optSingle.AutoSize = true;
			optSingle.Checked = true;
			optSingle.Location = new Point(12, 12);
			optSingle.Text = "Make one copy to review and save";
			optSingle.CheckedChanged += new EventHandler(optSingle_CheckedChanged);
			optRepeat.AutoSize = true;
			optRepeat.Location = new Point(12, 40);
			optRepeat.Text = "Save repeated copies";
			lblEvery.AutoSize = true;
			lblEvery.Location = new Point(32, 70);
			lblEvery.Text = "Repeat every";
			numEvery.Location = new Point(130, 68);
			numEvery.Size = new Size(60, 23);
			numEvery.Minimum = 1;
			numEvery.Maximum = 999;
			cmbSchedule.DropDownStyle = ComboBoxStyle.DropDownList;
			cmbSchedule.Location = new Point(196, 67);
			cmbSchedule.Size = new Size(100, 23);
			cmbSchedule.Items.AddRange(new object[] { "Day(s)", "Week(s)", "Month(s)", "Year(s)" });
			cmbSchedule.SelectedIndex = 1;
			lblTimes.AutoSize = true;
			lblTimes.Location = new Point(32, 100);
			lblTimes.Text = "Number of copies";
			numTimes.Location = new Point(130, 98);
			numTimes.Size = new Size(60, 23);
			numTimes.Minimum = 1;
			numTimes.Maximum = 999;
			chkAttachments.AutoSize = true;
			chkAttachments.Location = new Point(12, 132);
			chkAttachments.Text = "Include attachments";
			btnOK.Location = new Point(130, 166);
			btnOK.Size = new Size(80, 26);
			btnOK.Text = "OK";
			btnOK.Click += new EventHandler(btnOK_Click);
			btnCancel.Location = new Point(216, 166);
			btnCancel.Size = new Size(80, 26);
			btnCancel.Text = "Cancel";
			btnCancel.Click += new EventHandler(btnCancel_Click);

			AcceptButton = btnOK;
			CancelButton = btnCancel;
			ClientSize = new Size(310, 204);
			Controls.AddRange(new Control[] { optSingle, optRepeat, lblEvery, numEvery, cmbSchedule, lblTimes, numTimes, chkAttachments, btnOK, btnCancel });
			Font = new Font("Segoe UI", 9.0f, FontStyle.Regular, GraphicsUnit.Point, 0);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "CopyWorkOrders";
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = "Copy Work Order";
			ResumeLayout(false);
			PerformLayout();
			optSingle_CheckedChanged(optSingle, EventArgs.Empty);
		}

		private void optSingle_CheckedChanged(object sender, EventArgs e)
		{
			bool repeat = !optSingle.Checked;
			numEvery.Enabled = repeat;
			cmbSchedule.Enabled = repeat;
			numTimes.Enabled = repeat;
			chkAttachments.Enabled = repeat;
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			CopyWorkOrderSettings settings = CopyWorkOrderSettings.DefInstance;
			settings.IsSingleCopy = optSingle.Checked;
			// Answering No keeps the dialog open; by then only IsSingleCopy has been written.
			if (!settings.IsSingleCopy && MBMessageBox.mbMsgBox(numTimes.Value.ToString() + " copies of this work order will be saved. Do you want to continue?", MBMessageBox.mbYesNo) != MBMessageBox.mbYes)
			{
				return;
			}
			settings.RepeatEvery = (int)numEvery.Value;
			settings.NumberOfTimes = (int)numTimes.Value;
			// The value is the list index: 0 Day(s), 1 Week(s), 2 Month(s), 3 Year(s), with 1
			// selected at start.
			settings.TimeSchedule = cmbSchedule.SelectedIndex;
			// Attachments count only for repeated copies, even if the box stayed checked.
			settings.IncludeAttachments = !settings.IsSingleCopy && chkAttachments.Checked;
			settings.CancelCopy = false;
			Close();
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			CopyWorkOrderSettings.DefInstance.CancelCopy = true;
			Close();
		}
	}
}
