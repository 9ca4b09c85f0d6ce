/*
 * Lists the current user's rows from altqry and lets the user add, edit, copy, enable or disable,
 * and delete them. LoadAlerts is the only place the list is filled. It runs on Load and again
 * after every wizard run or update, so the list shows the table as it stands after each change.
 * Each item keeps its row's recnum in Tag as the key for updates, while the wizard is given the
 * alert's displayed name.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using NorveTor.SQL;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.Messaging;
using ZalriRix.ReportManager;

namespace ZalriRix.MasterBuilder.Forms.Utilities
{
	/// <summary>
	/// 7-6 Alerts Manager: the user's alerts (altqry), which the alert program (035) runs on their
	/// schedule. New, Edit and Copy go through the alert wizard (DBFunctions.DbsNewAlert);
	/// Delete removes the alert; Status switches it between active and disabled.
	/// </summary>
	public class Frm7_6 : VbxForm
	{
		/// <summary>
		/// Holds the form behind DefInstance; the setter lets callers replace or clear it.
		/// </summary>
		private static Frm7_6 m_vb6FormDefInstance;

		private ListView lstAlerts;
		private Button btnNew;
		private Button btnEdit;
		private Button btnCopy;
		private Button btnStatus;
		private Button btnDelete;
		private Button btnClose;

		public static Frm7_6 DefInstance
		{
			get
			{
				// A disposed form can't be shown again, so a new one is built in its place.
				if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
				{
					m_vb6FormDefInstance = new Frm7_6();
					// mHasDefInstance is set only on forms built here, not on ones made with new
					// elsewhere.
					m_vb6FormDefInstance.mHasDefInstance = true;
				}
				return m_vb6FormDefInstance;
			}
			set
			{
				m_vb6FormDefInstance = value;
			}
		}

		public Frm7_6()
		{
			InitializeComponent();
		}

		private void Frm7_6_Load(object sender, EventArgs e)
		{
			UIManagement.FormManager.Frm_Frm_Lod_Lite(this, false);
			LoadAlerts();
		}

		private void LoadAlerts()
		{
			// Clearing first stops a reload from adding rows that are already shown.
			lstAlerts.Items.Clear();
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			using (Command command = connection.CreateCommand())
			{
				// RTRIM on usrnme lets stored names with trailing blanks match CurUsr.
				command.SetParameter("@p0", GlobalConstants.CurUsr);
				DataTable alerts = command.FillTable("SELECT recnum, qrynme, tblnme, status, frqncy FROM altqry WHERE RTRIM(usrnme) = @p0 ORDER BY qrynme");
				foreach (DataRow row in alerts.Rows)
				{
					ListViewItem item = new ListViewItem(Convert.ToString(row["qrynme"]).Trim());
					item.SubItems.Add(Convert.ToString(row["tblnme"]).Trim());
					// The status integer is shown by its enum name, and btnStatus_Click compares
					// against that text.
					item.SubItems.Add(((AlertManager.QueryStatus)Convert.ToInt32(row["status"])).ToString());
					item.SubItems.Add(((AlertManager.QueryFrequency)Convert.ToInt32(row["frqncy"])).ToString());
					// Stored as a boxed decimal, because UpdateSelected unboxes it with a
					// (decimal) cast, which needs exactly that type.
					item.Tag = Convert.ToDecimal(row["recnum"]);
					lstAlerts.Items.Add(item);
				}
			}
			bool any = lstAlerts.Items.Count > 0;
			// With no rows, only New and Close stay usable.
			btnEdit.Enabled = btnCopy.Enabled = btnStatus.Enabled = btnDelete.Enabled = any;
		}

		private ListViewItem Selected
		{
			// MultiSelect is off, so at most one item is selected; this returns null when nothing
			// is.
			get { return lstAlerts.SelectedItems.Count > 0 ? lstAlerts.SelectedItems[0] : null; }
		}

		private void RunWizard(string alertName, bool isCopy)
		{
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				// alertName is empty for New; whatever the wizard writes back into it is not used
				// here.
				DBFunctions.DbsNewAlert(connection, ref alertName, isCopy);
			}
			LoadAlerts();
		}

		private void btnNew_Click(object sender, EventArgs e)
		{
			RunWizard(string.Empty, false);
		}

		private void btnEdit_Click(object sender, EventArgs e)
		{
			// The list's DoubleClick is also wired to this handler, so a double-click acts as
			// Edit.
			if (Selected != null) RunWizard(Selected.Text, false);
		}

		private void btnCopy_Click(object sender, EventArgs e)
		{
			if (Selected != null) RunWizard(Selected.Text, true);
		}

		// Runs a statement on the selected alert, which is always one of this user's.
		private void UpdateSelected(string sql, object value)
		{
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			using (Command command = connection.CreateCommand())
			{
				// Selected is never null here, because both callers return early when it is.
				// Matching on both recnum and user keeps the statement to this user's rows.
				command.SetParameter("@p0", (decimal)Selected.Tag);
				command.SetParameter("@p1", GlobalConstants.CurUsr);
				// Only the status update reads @p2; Delete passes 0, which its statement ignores.
				command.SetParameter("@p2", value);
				command.ExecuteNonQuery(sql);
			}
			LoadAlerts();
		}

		private void btnStatus_Click(object sender, EventArgs e)
		{
			if (Selected == null) return;
			// Any status other than Disabled, Active or not, switches to Disabled.
			bool isDisabled = Selected.SubItems[2].Text == AlertManager.QueryStatus.Disabled.ToString();
			int newStatus = (int)(isDisabled ? AlertManager.QueryStatus.Active : AlertManager.QueryStatus.Disabled);
			UpdateSelected("UPDATE altqry SET status = @p2 WHERE recnum = @p0 AND RTRIM(usrnme) = @p1", newStatus);
		}

		private void btnDelete_Click(object sender, EventArgs e)
		{
			if (Selected == null) return;
			// Any answer other than Yes cancels the delete.
			if (MBMessageBox.mbMsgBox("Do you want to delete the alert " + Selected.Text + "?", MBMessageBox.mbYesNo) != MBMessageBox.mbYes) return;
			UpdateSelected("DELETE FROM altqry WHERE recnum = @p0 AND RTRIM(usrnme) = @p1", 0);
		}

		private void btnClose_Click(object sender, EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// All buttons share the x = 504 column, 31 px apart (12, 43, 74, 105, 136). Close is
		/// placed at 287 and anchored to the bottom instead.
		/// </summary>
		private Button NewButton(string text, int top, EventHandler click)
		{
			Button button = new Button();
			button.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			button.Location = new Point(504, top);
			button.Size = new Size(90, 25);
			button.Text = text;
			button.Click += click;
			return button;
		}

		private void InitializeComponent()
		{
			this.lstAlerts = new ListView();
			this.SuspendLayout();
			this.lstAlerts.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.lstAlerts.Columns.Add("Alert", 200);
			this.lstAlerts.Columns.Add("Table", 80);
			this.lstAlerts.Columns.Add("Status", 90);
			this.lstAlerts.Columns.Add("Runs", 100);
			this.lstAlerts.FullRowSelect = true;
			this.lstAlerts.HideSelection = false;
			this.lstAlerts.Location = new Point(12, 12);
			this.lstAlerts.MultiSelect = false;
			this.lstAlerts.Size = new Size(480, 300);
			this.lstAlerts.View = View.Details;
			this.lstAlerts.DoubleClick += new EventHandler(this.btnEdit_Click);
			this.btnNew = NewButton("&New...", 12, this.btnNew_Click);
			this.btnEdit = NewButton("&Edit...", 43, this.btnEdit_Click);
			this.btnCopy = NewButton("&Copy...", 74, this.btnCopy_Click);
			this.btnStatus = NewButton("Enable/&Disable", 105, this.btnStatus_Click);
			this.btnDelete = NewButton("De&lete", 136, this.btnDelete_Click);
			this.btnClose = NewButton("Close", 287, this.btnClose_Click);
			this.btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnClose.DialogResult = DialogResult.Cancel;
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = this.btnClose;
			this.ClientSize = new Size(606, 324);
			this.Controls.AddRange(new Control[] { this.lstAlerts, this.btnNew, this.btnEdit, this.btnCopy, this.btnStatus, this.btnDelete, this.btnClose });
			this.MinimizeBox = false;
			this.Name = "Frm7_6";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "7-6 Alerts Manager";
			this.Load += new EventHandler(this.Frm7_6_Load);
			this.ResumeLayout(false);
		}
	}
}
