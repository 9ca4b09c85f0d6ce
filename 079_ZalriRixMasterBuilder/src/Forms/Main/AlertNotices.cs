/*
 * Reads and changes rows of the alerts table for the current user only. PopulateAlertList rebuilds
 * the list from scratch each time and stores each row's recnum and full message in the item's Tag,
 * which the selection handler and UpdateSelected later read back. Every change reruns it, so the
 * list and caption follow the table. The Launch at Logon item stays hidden until a caller runs
 * ShowLaunchAtLogonMenu, which reads the user's MscTbl row. Clicking the item writes the flipped
 * value back in one transaction.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using NorveTor.SQL;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.Messaging;
using ZalriRix.StringUtilities;
using ZalriRix.MasterBuilder.UserMessages;

namespace ZalriRix.MasterBuilder.Forms.Main
{
	/// <summary>
	/// The alert notices sent to the user's dashboard (the alerts table that the alert programs
	/// and the program alerts write; status 0 is unread). Users who may not see the dashboard get
	/// this list instead. A notice can be read, marked read or deleted, and Launch at Logon keeps
	/// the user's choice of seeing the list when the company opens (the ALERTSLOAD setting that
	/// the main window reads at logon).
	/// </summary>
	internal class AlertNotices : VbxForm
	{
		private static AlertNotices m_vb6FormDefInstance;

		private MenuStrip menuStrip1;
		private ToolStripMenuItem mnuOptions;
		private ToolStripMenuItem mnuLaunchAtLogon;
		private ToolStripMenuItem mnuUnreadOnly;
		private ListView lstAlerts;
		private TextBox txtMessage;
		private Button cmdMarkRead;
		private Button cmdDelete;
		private Button cmdClose;

		// Only unread notices are listed when set.
		public bool _UnreadAlertsOnly;

		/// <summary>
		/// Returns the shared window, creating a new one when none exists or the last was disposed.
		/// </summary>
		public static AlertNotices DefInstance
		{
			get
			{
				if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
				{
					m_vb6FormDefInstance = new AlertNotices();
				}
				return m_vb6FormDefInstance;
			}
			set
			{
				m_vb6FormDefInstance = value;
			}
		}

		public AlertNotices()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The setting's name is ALERTSLOAD followed by the user name, padded by Str_Pad_Wrd to
		/// 150. The same key names the row that is written and also limits which row the update
		/// touches.
		/// </summary>
		private static string LaunchKey
		{
			get { return MBString.Str_Pad_Wrd("ALERTSLOAD" + GlobalConstants.CurUsr, 150, false); }
		}

		/// <summary>
		/// Fills the list with the user's notices, newest first.
		/// </summary>
		public void PopulateAlertList()
		{
			// The message box is cleared too, since the selection it showed is gone.
			lstAlerts.Items.Clear();
			txtMessage.Text = string.Empty;
			mnuUnreadOnly.Checked = _UnreadAlertsOnly;
			// Only the unread filter is built into the SQL text, and the user name goes in as
			// parameter @p0. ORDER BY recnum DESC puts the highest record number first.
			string sql = "SELECT recnum, altdte, sntfrm, dscrpt, messge, status FROM alerts WHERE usrnme = @p0"
				+ (_UnreadAlertsOnly ? " AND status = 0" : string.Empty) + " ORDER BY recnum DESC";
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			using (Command command = connection.CreateCommand())
			{
				command.SetParameter("@p0", GlobalConstants.CurUsr);
				foreach (DataRow row in command.FillTable(sql).Rows)
				{
					bool unread = Convert.ToInt32(row["status"]) == 0;
					// A null altdte shows as a blank date column instead of failing the
					// conversion.
					ListViewItem item = new ListViewItem(row["altdte"] == DBNull.Value ? string.Empty : Convert.ToDateTime(row["altdte"]).ToShortDateString());
					item.SubItems.Add(Convert.ToString(row["sntfrm"]).Trim());
					item.SubItems.Add(Convert.ToString(row["dscrpt"]).Trim());
					// The Tag pairs recnum with the untrimmed message. The selection handler and
					// UpdateSelected cast it back to this exact type.
					item.Tag = new KeyValuePair<decimal, string>(Convert.ToDecimal(row["recnum"]), Convert.ToString(row["messge"]));
					// Unread notices, status 0, are drawn in bold.
					if (unread) item.Font = new Font(lstAlerts.Font, FontStyle.Bold);
					lstAlerts.Items.Add(item);
				}
			}
			// The caption counts the rows shown, so with the unread filter on it counts unread
			// notices only.
			this.Text = "My Alerts (" + lstAlerts.Items.Count.ToString() + ")";
		}

		/// <summary>
		/// Shows Launch at Logon, ticked as the user last chose.
		/// </summary>
		public void ShowLaunchAtLogonMenu(Connection connection)
		{
			// Compared in upper case, so a stored "True" ticks the menu; any other value leaves it
			// unticked.
			string launch = MiddleMan.GetField(connection, "MscTbl", "DtaLin", LaunchKey.ToUpper(), "DtaNme").ToUpper();
			mnuLaunchAtLogon.Checked = launch == "TRUE";
			mnuLaunchAtLogon.Visible = true;
		}

		private void mnuLaunchAtLogon_Click(object sender, EventArgs e)
		{
			// The tick flips first, and the new state is what gets saved. bool.ToString() writes
			// True or False, which the upper-case read above accepts.
			mnuLaunchAtLogon.Checked = !mnuLaunchAtLogon.Checked;
			List<RecordDataInfo> recordDataInfoList = new List<RecordDataInfo>();
			recordDataInfoList.Add(new RecordDataInfo("dtanme", LaunchKey));
			recordDataInfoList.Add(new RecordDataInfo("dtalin", mnuLaunchAtLogon.Checked.ToString()));
			Dictionary<string, string> constraintsCol = new Dictionary<string, string>();
			constraintsCol.Add("dtanme", LaunchKey);
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				try
				{
					using (Transaction transaction = connection.BeginTransaction())
					{
						MiddleMan.IsUpdatedRecord(transaction, "MscTbl", recordDataInfoList, constraintsCol);
						transaction.Commit();
					}
				}
				catch (NorveTor.SQL.Exceptions.SQLException sqlErr)
				{
					// On failure the error is logged and shown to the user.
					Sage.Diagnostics.Log.Exception(sqlErr, "", "");
					MessageStrings.ShowSQLErrorMessage(sqlErr.Message);
				}
			}
		}

		private void mnuUnreadOnly_Click(object sender, EventArgs e)
		{
			_UnreadAlertsOnly = !_UnreadAlertsOnly;
			PopulateAlertList();
		}

		private void lstAlerts_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Line ends are made uniform. Each \n becomes \r\n, then any \r\r\n collapses back to
			// \r\n. For example, "a\r\nb" becomes "a\r\r\nb" and then "a\r\nb", while "a\nb"
			// becomes "a\r\nb", so the box breaks lines either way.
			txtMessage.Text = lstAlerts.SelectedItems.Count > 0
				? ((KeyValuePair<decimal, string>)lstAlerts.SelectedItems[0].Tag).Value.Replace("\n", "\r\n").Replace("\r\r\n", "\r\n")
				: string.Empty;
		}

		// Runs a statement on the selected notices, which are always this user's own.
		private void UpdateSelected(string sql)
		{
			// With nothing selected it returns before a connection is opened.
			if (lstAlerts.SelectedItems.Count == 0) return;
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				// One command per selected item, each bound to that item's recnum and the current
				// user. Both statements passed in also match on usrnme.
				foreach (ListViewItem item in lstAlerts.SelectedItems)
				{
					using (Command command = connection.CreateCommand())
					{
						command.SetParameter("@p0", ((KeyValuePair<decimal, string>)item.Tag).Key);
						command.SetParameter("@p1", GlobalConstants.CurUsr);
						command.ExecuteNonQuery(sql);
					}
				}
			}
			// Reloads after the changes, so marks and deletions show.
			PopulateAlertList();
		}

		private void cmdMarkRead_Click(object sender, EventArgs e)
		{
			UpdateSelected("UPDATE alerts SET status = 1 WHERE recnum = @p0 AND usrnme = @p1");
		}

		private void cmdDelete_Click(object sender, EventArgs e)
		{
			// Checked here as well, so no confirmation is asked when nothing is selected.
			if (lstAlerts.SelectedItems.Count == 0) return;
			if (MBMessageBox.mbMsgBox("Do you want to delete the selected alerts?", MBMessageBox.mbYesNo) == MBMessageBox.mbYes)
			{
				UpdateSelected("DELETE FROM alerts WHERE recnum = @p0 AND usrnme = @p1");
			}
		}

		private void cmdClose_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void InitializeComponent()
		{
			menuStrip1 = new MenuStrip();
			mnuOptions = new ToolStripMenuItem();
			mnuLaunchAtLogon = new ToolStripMenuItem();
			mnuUnreadOnly = new ToolStripMenuItem();
			lstAlerts = new ListView();
			txtMessage = new TextBox();
			cmdMarkRead = new Button();
			cmdDelete = new Button();
			cmdClose = new Button();
			this.SuspendLayout();
			mnuOptions.Text = "&Options";
			mnuOptions.DropDownItems.AddRange(new ToolStripItem[] { mnuUnreadOnly, mnuLaunchAtLogon });
			mnuUnreadOnly.Text = "Show &Unread Alerts Only";
			mnuUnreadOnly.Click += new EventHandler(mnuUnreadOnly_Click);
			mnuLaunchAtLogon.Text = "&Launch at Logon";
			mnuLaunchAtLogon.Visible = false;
			mnuLaunchAtLogon.Click += new EventHandler(mnuLaunchAtLogon_Click);
			menuStrip1.Items.Add(mnuOptions);
			lstAlerts.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			lstAlerts.Columns.Add("Date", 90);
			lstAlerts.Columns.Add("From", 110);
			lstAlerts.Columns.Add("Alert", 360);
			lstAlerts.FullRowSelect = true;
			lstAlerts.HideSelection = false;
			lstAlerts.Location = new Point(12, 32);
			lstAlerts.Size = new Size(580, 220);
			lstAlerts.View = View.Details;
			lstAlerts.SelectedIndexChanged += new EventHandler(lstAlerts_SelectedIndexChanged);
			txtMessage.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			txtMessage.Location = new Point(12, 260);
			txtMessage.Multiline = true;
			txtMessage.ReadOnly = true;
			txtMessage.ScrollBars = ScrollBars.Vertical;
			txtMessage.Size = new Size(580, 140);
			cmdMarkRead.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			cmdMarkRead.Location = new Point(355, 410);
			cmdMarkRead.Size = new Size(75, 25);
			cmdMarkRead.Text = "&Mark Read";
			cmdMarkRead.Click += new EventHandler(cmdMarkRead_Click);
			cmdDelete.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			cmdDelete.Location = new Point(436, 410);
			cmdDelete.Size = new Size(75, 25);
			cmdDelete.Text = "&Delete";
			cmdDelete.Click += new EventHandler(cmdDelete_Click);
			cmdClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			cmdClose.Location = new Point(517, 410);
			cmdClose.Size = new Size(75, 25);
			cmdClose.Text = "&Close";
			cmdClose.Click += new EventHandler(cmdClose_Click);
			this.CancelButton = cmdClose;
			this.ClientSize = new Size(604, 447);
			this.Controls.AddRange(new Control[] { lstAlerts, txtMessage, cmdMarkRead, cmdDelete, cmdClose, menuStrip1 });
			this.MainMenuStrip = menuStrip1;
			this.Name = "AlertNotices";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "My Alerts";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
