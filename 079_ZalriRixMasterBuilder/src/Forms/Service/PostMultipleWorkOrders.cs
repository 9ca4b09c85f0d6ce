/*
 * Shows the work orders handed over in GlbPstWrk as a checklist and returns the checked record
 * numbers in MultPstRtn. Load consumes the hand-over string by clearing it. It also clears the
 * answer first, so closing the window any way other than Post leaves an empty answer. Select All
 * and Clear All only toggle the checks. Post refuses an empty selection and builds the answer
 * before closing.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.Messaging;
using ZalriRix.StringUtilities;

namespace ZalriRix.MasterBuilder.Forms.Service
{
	/// <summary>
	/// Work Order Selection for Posting (11-2 Options, Post Multiple): lists the finished work
	/// orders 11-2 hands over in GlbPstWrk (one per "\r", fields record#, invoice#, client,
	/// technician, finish, schedule and dispatch dates by tabs) and answers the checked record
	/// numbers in MultPstRtn, "\r"-separated; an empty answer posts nothing.
	/// </summary>
	internal class PostMultipleWorkOrders : VbxForm
	{
		private static PostMultipleWorkOrders m_vb6FormDefInstance;
		private static bool m_InitializingDefInstance;

		public static PostMultipleWorkOrders DefInstance
		{
			get
			{
				// A disposed form is replaced, so each opening after a close gets a fresh form
				// with new controls.
				if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
				{
					m_InitializingDefInstance = true;
					m_vb6FormDefInstance = new PostMultipleWorkOrders();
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

		public CheckedListBox List1;
		private Label lblHeader;
		private Button btnSelectAll;
		private Button btnClearAll;
		private Button btnOK;
		private Button btnCancel;

		public PostMultipleWorkOrders()
		{
			// While the getter is constructing, the new form registers itself before
			// InitializeComponent runs, so any read of DefInstance during construction returns
			// this form instead of building another.
			if (m_vb6FormDefInstance == null && m_InitializingDefInstance)
			{
				m_vb6FormDefInstance = this;
			}
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			lblHeader = new Label();
			List1 = new CheckedListBox();
			btnSelectAll = new Button();
			btnClearAll = new Button();
			btnOK = new Button();
			btnCancel = new Button();
			SuspendLayout();

			lblHeader.AutoSize = true;
			lblHeader.Location = new Point(12, 9);
			lblHeader.Text = "Record#\tInvoice#\tClient\tTechnician\tFinish\tScheduled\tDispatched".Replace("\t", "   ");
			List1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			List1.CheckOnClick = true;
			List1.HorizontalScrollbar = true;
			List1.Location = new Point(12, 30);
			List1.Name = "List1";
			List1.Size = new Size(660, 300);
			List1.UseTabStops = true;
			btnSelectAll.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			btnSelectAll.Location = new Point(12, 340);
			btnSelectAll.Size = new Size(90, 26);
			btnSelectAll.Text = "Select &All";
			btnSelectAll.Click += new EventHandler(btnSelectAll_Click);
			btnClearAll.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			btnClearAll.Location = new Point(108, 340);
			btnClearAll.Size = new Size(90, 26);
			btnClearAll.Text = "C&lear All";
			btnClearAll.Click += new EventHandler(btnClearAll_Click);
			btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			btnOK.Location = new Point(496, 340);
			btnOK.Size = new Size(85, 26);
			btnOK.Text = "&Post";
			btnOK.Click += new EventHandler(btnOK_Click);
			btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			btnCancel.Location = new Point(587, 340);
			btnCancel.Size = new Size(85, 26);
			btnCancel.Text = "Cancel";
			btnCancel.Click += new EventHandler(btnCancel_Click);

			CancelButton = btnCancel;
			ClientSize = new Size(684, 378);
			Controls.AddRange(new Control[] { lblHeader, List1, btnSelectAll, btnClearAll, btnOK, btnCancel });
			Font = new Font("Segoe UI", 9.0f, FontStyle.Regular, GraphicsUnit.Point, 0);
			MinimizeBox = false;
			Name = "PostMultipleWorkOrders";
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = "Work Order Selection for Posting";
			Load += new EventHandler(PostMultipleWorkOrders_Load);
			ResumeLayout(false);
			PerformLayout();
		}

		private void PostMultipleWorkOrders_Load(object sender, EventArgs e)
		{
			GlobalConstants.MultPstRtn = "";
			List1.Items.Clear();
			string lines = GlobalConstants.GlbPstWrk;
			GlobalConstants.GlbPstWrk = "";
			// The loop ends only once Str_Nxt_Str has consumed lines down to empty. Blank pieces,
			// such as one after a trailing "\r", are skipped.
			while (lines.Length > 0)
			{
				string line = MBString.Str_Nxt_Str(1, ref lines, "\r");
				if (line.Trim().Length > 0)
				{
					List1.Items.Add(line, false);
				}
			}
		}

		private void btnSelectAll_Click(object sender, EventArgs e)
		{
			SetAll(true);
		}

		private void btnClearAll_Click(object sender, EventArgs e)
		{
			SetAll(false);
		}

		private void SetAll(bool isChecked)
		{
			for (int i = 0; i < List1.Items.Count; i++)
			{
				List1.SetItemChecked(i, isChecked);
			}
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			if (List1.CheckedItems.Count == 0)
			{
				MBMessageBox.mbMsgBox("Please select the work orders to post.");
				return;
			}
			StringBuilder selected = new StringBuilder();
			foreach (object item in List1.CheckedItems)
			{
				// The record number is read from the start of the line, where the record# field
				// sits. For example, checking the lines for records 12 and 40 gives "12\r40\r".
				selected.Append(MBString.Str_Num_Val(item.ToString()).ToString()).Append("\r");
			}
			GlobalConstants.MultPstRtn = selected.ToString();
			Close();
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			GlobalConstants.MultPstRtn = "";
			Close();
		}
	}
}
