/*
 * Lists, enters, changes, deletes and prints the punch lists (pchlst rows) of one job or of every
 * job. A caller can fill the job box (Text1[3]) after BackgroundLoad and before showing the
 * window, because Load only snapshots the rights and then fills the list from whatever that box
 * holds. Picking a list row copies the record into the boxes. Save, Delete and New then work on
 * the number in box 0, and each refreshes the list afterwards. Print passes that number to the
 * shared report window through GlobalConstants.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using NorveTor.SQL;
using NorveTor.SQL.Exceptions;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.Messaging;
using ZalriRix.StringUtilities;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UserMessages;

namespace ZalriRix.MasterBuilder.Forms.ProjectManagement
{
	/// <summary>
	/// 6-11-7 Punch Lists: the punch lists of the jobs (pchlst: number, description, date, job and
	/// the hot list flag the dashboard's hot list reads), entered, changed, deleted and printed in
	/// the way of 6-11-5 Plan Records (text box numbers as there: 0 the record, 3 the job, which
	/// 6-12 fills before showing the window; the print goes through the report window on menu
	/// 6-11-7 with "pchlst.recnum,number"). The punch list lines (pclsln) are named by the data
	/// layer and the copy routines, but no file holds their fields, so the window has no line grid.
	/// </summary>
	internal partial class Frm6_11_7 : VbxForm
	{
		/// <summary>
		/// Text boxes by the number the other 6-11 screens use; 6-12 puts the job in number 3.
		/// </summary>
		public VbxTextBox[] Text1 = new VbxTextBox[4];
		/// <summary>
		/// Caption labels that run in step with Text1: Label1[i] sits to the left of Text1[i].
		/// </summary>
		private Label[] Label1 = new Label[4];
		private CheckBox chkHotList;
		private ListView lvwLists;
		private Button btnNew;
		private Button btnSave;
		private Button btnDelete;
		private Button btnPrint;
		private Button btnClose;
		/// <summary>
		/// Security code that is passed to Sec_Msg before every save. It is copied from
		/// GlobalConstants.PmSave when the form loads.
		/// </summary>
		private int FrmSave;
		/// <summary>
		/// Delete right as it stood at load time. A later change to the global flag is not seen
		/// until the window is loaded again.
		/// </summary>
		private bool hasDeleteRights;

		/// <summary>
		/// Shared window that DefInstance hands out. m_InitializingDefInstance is true only while
		/// that getter runs the constructor.
		/// </summary>
		static private Frm6_11_7 m_vb6FormDefInstance;
		static private bool m_InitializingDefInstance;

		public Frm6_11_7()
			: base()
		{
			// Only an instance that DefInstance itself creates becomes the shared one. A plain
			// `new Frm6_11_7()` stays separate.
			if (m_vb6FormDefInstance == null && m_InitializingDefInstance)
			{
				m_vb6FormDefInstance = this;
			}
			InitializeComponent();
		}

		/// <summary>
		/// Loads the form without showing it, so a caller can fill Text1 before it is shown.
		/// </summary>
		public void BackgroundLoad()
		{
			this.CreateControl();
		}

		/// <summary>
		/// Builds a new window whenever the held one is missing or disposed, so a closed window is
		/// never returned.
		/// </summary>
		public static Frm6_11_7 DefInstance
		{
			get
			{
				if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
				{
					m_InitializingDefInstance = true;
					m_vb6FormDefInstance = new Frm6_11_7();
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

		/// <summary>
		/// Rights are read before ShowLists, so the first listing already runs with the form's
		/// settings in place.
		/// </summary>
		private void Frm6_11_7_Load(object sender, EventArgs e)
		{
			FrmSave = GlobalConstants.PmSave;
			hasDeleteRights = GlobalConstants.gblnHasDeleteRights;
			ShowLists();
		}

		private void Frm6_11_7_FormClosed(object sender, FormClosedEventArgs e)
		{
			FormManager.Frm_Unl_Glb(this);
		}

		/// <summary>
		/// Lists the punch lists of the job in box 3, or of every job when it is empty.
		/// </summary>
		private void ShowLists()
		{
			lvwLists.Items.Clear();
			// A job that does not parse to a positive number adds no Where clause, so every job's
			// punch lists are listed.
			decimal job = MBString.Str_Num_Val(Text1[3].Text);
			string sql = "Select pchlst.recnum, pchlst.dscrpt, pchlst.entdte, pchlst.jobnum, actrec.jobnme, pchlst.hotlst From pchlst Left Join actrec On actrec.recnum = pchlst.jobnum";
			if (job > 0)
			{
				sql += " Where pchlst.jobnum = @job";
			}
			sql += " Order By pchlst.jobnum, pchlst.recnum";
			try
			{
				using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
				using (Command command = connection.CreateCommand())
				{
					if (job > 0)
					{
						// The parameter is set only when the Where clause that uses it was added.
						command.SetParameter("@job", job);
					}
					foreach (DataRow row in command.FillTable(sql).Rows)
					{
						// Sub-items are added in the same order as the columns made in
						// InitializeComponent: number, description, date, job, job name, hot.
						ListViewItem item = new ListViewItem(Convert.ToString(row["recnum"]));
						item.SubItems.Add(Convert.ToString(row["dscrpt"]).Trim());
						// A null entry date shows as blank instead of failing in
						// Convert.ToDateTime.
						item.SubItems.Add(row["entdte"] == DBNull.Value ? string.Empty : MBDate.FormatDate(Convert.ToDateTime(row["entdte"])));
						item.SubItems.Add(Convert.ToString(row["jobnum"]));
						item.SubItems.Add(Convert.ToString(row["jobnme"]).Trim());
						// Any non-zero hotlst shows as "Yes". Zero shows nothing.
						item.SubItems.Add(Convert.ToDecimal(row["hotlst"]) != 0 ? "Yes" : string.Empty);
						lvwLists.Items.Add(item);
					}
				}
			}
			catch (SQLException ex)
			{
				Sage.Diagnostics.Log.Exception(ex, "", "");
				MessageStrings.ShowSQLErrorMessage(ex.Message);
			}
		}

		private void lvwLists_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Clearing the selection (as btnNew_Click does) also raises this event with nothing
			// selected. Returning here leaves the boxes as they are.
			if (lvwLists.SelectedItems.Count == 0)
			{
				return;
			}
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				string recnum = lvwLists.SelectedItems[0].Text;
				// GetField returns the four fields joined by tabs, in the order listed. Each
				// Str_Nxt_Str call takes the next piece off the front of data, so the reads below
				// must stay in this order. The last one (hotlst) is what remains in data.
				string data = MiddleMan.GetField(connection, "pchlst", "dscrpt,entdte,jobnum,hotlst", recnum, "recnum");
				Text1[0].Text = recnum;
				Text1[1].Text = MBString.Str_Nxt_Str(1, ref data, "\t").Trim();
				Text1[2].Text = MBString.Str_Nxt_Str(1, ref data, "\t").Trim();
				Text1[3].Text = MBString.Str_Nxt_Str(1, ref data, "\t").Trim();
				chkHotList.Checked = MBString.Str_Num_Val(data) != 0;
			}
			// Delete becomes available only once a saved record is shown.
			btnDelete.Enabled = true;
		}

		/// <summary>
		/// Clears the boxes for a new punch list on the same job, dated today.
		/// </summary>
		private void btnNew_Click(object sender, EventArgs e)
		{
			// The job box is kept, so the new list goes to the same job.
			lvwLists.SelectedItems.Clear();
			Text1[0].Text = string.Empty;
			Text1[1].Text = string.Empty;
			Text1[2].Text = MBDate.CurDte();
			chkHotList.Checked = false;
			btnDelete.Enabled = false;
			Text1[1].Focus();
		}

		/// <summary>
		/// Saves the punch list: a new one takes the next number; the job must exist.
		/// </summary>
		private void btnSave_Click(object sender, EventArgs e)
		{
			// A true result from Sec_Msg means the user may not save, and nothing is written.
			if (MessageStrings.Sec_Msg(GlobalConstants.CurUsr, FrmSave))
			{
				return;
			}
			decimal job = MBString.Str_Num_Val(Text1[3].Text);
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				// The job must be positive and must also exist as an actrec record.
				if (job <= 0 || MiddleMan.GetField(connection, "actrec", "recnum", job.ToString(), "recnum").Trim().Length == 0)
				{
					MBMessageBox.mbMsgBox("Enter a valid job.");
					Text1[3].Focus();
					return;
				}
				// A blank date is allowed. Only text that is present but is not a date stops the
				// save.
				if (Text1[2].Text.Trim().Length > 0 && !MBDate.MbIsDate(Text1[2].Text))
				{
					MBMessageBox.mbMsgBox("Enter a valid date.");
					Text1[2].Focus();
					return;
				}
				List<RecordDataInfo> fields = new List<RecordDataInfo>();
				fields.Add(new RecordDataInfo("dscrpt", Text1[1].Text.Trim()));
				// When the box is blank, no entdte field is sent at all.
				if (MBDate.MbIsDate(Text1[2].Text))
				{
					fields.Add(new RecordDataInfo("entdte", MBDate.FormatDate(Text1[2].Text)));
				}
				fields.Add(new RecordDataInfo("jobnum", job.ToString()));
				fields.Add(new RecordDataInfo("hotlst", chkHotList.Checked ? "1" : "0"));
				try
				{
					using (Transaction transaction = connection.BeginTransaction())
					{
						// Box 0 is read-only and is filled only by a save or a list pick. Zero or
						// blank therefore means a new record.
						decimal recnum = MBString.Str_Num_Val(Text1[0].Text);
						if (recnum <= 0)
						{
							// The next number is fetched inside the same transaction that writes
							// the row.
							recnum = MBString.Str_Num_Val(MiddleMan.GetNextField(transaction, "pchlst", "recnum"));
							fields.Add(new RecordDataInfo("recnum", recnum.ToString()));
						}
						MiddleMan.IsUpdatedRecord(transaction, "pchlst", fields, recnum.ToString(), "recnum");
						transaction.Commit();
						// Box 0 gets the number only after the commit. If the save fails, the box
						// stays blank and the next try is still treated as new.
						Text1[0].Text = recnum.ToString();
					}
				}
				catch (SQLException ex)
				{
					Sage.Diagnostics.Log.Exception(ex, "", "");
					MessageStrings.ShowSQLErrorMessage(ex.Message);
					// Returning here skips the refresh, so the list still shows the rows as they
					// were before the failed save.
					return;
				}
			}
			ShowLists();
		}

		private void btnDelete_Click(object sender, EventArgs e)
		{
			decimal recnum = MBString.Str_Num_Val(Text1[0].Text);
			if (recnum <= 0)
			{
				return;
			}
			// A supervisor may delete even without the company delete right.
			if (!hasDeleteRights && !ZalriRix.BusinessLogic.Security.IsUserSupervisor(GlobalConstants.CurUsr))
			{
				MBMessageBox.mbMsgBox("You have not been granted rights to delete records in this company!");
				return;
			}
			if (MBMessageBox.mbMsgBox("Delete punch list " + recnum.ToString() + "?", 4 + 32) != MBMessageBox.mbYes)
			{
				return;
			}
			try
			{
				using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
				using (Transaction transaction = connection.BeginTransaction())
				{
					// The record and its attachments are removed in one transaction, so a failure
					// in either rolls back both.
					MiddleMan.DeleteRecord(transaction, "pchlst", recnum.ToString(), "recnum");
					ZalriRix.BusinessLogic.AttachmentsManager.DeleteAttachments(transaction, "pchlst", recnum);
					transaction.Commit();
				}
			}
			catch (SQLException ex)
			{
				Sage.Diagnostics.Log.Exception(ex, "", "");
				MessageStrings.ShowSQLErrorMessage(ex.Message);
				return;
			}
			// Resets the boxes as New does. The job stays, so the refreshed list still shows that
			// job.
			btnNew_Click(btnNew, e);
			ShowLists();
		}

		/// <summary>
		/// Prints the punch list shown, through the report window on menu 6-11-7.
		/// </summary>
		private void btnPrint_Click(object sender, EventArgs e)
		{
			// The report window reads the record filter "pchlst.recnum,<number>" and the menu
			// triple 6, 11, 7 from these globals.
			GlobalConstants.PrtRecNum = "pchlst.recnum," + Text1[0].Text;
			GlobalConstants.RptMn1 = 6;
			GlobalConstants.RptMn2 = 11;
			GlobalConstants.RptMn3 = 7;
			FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Common.ReportPrinting.DefInstance, 1);
		}

		private void btnClose_Click(object sender, EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// The list reloads only when no record is loaded (box 0 empty). Tabbing through a shown
		/// record therefore keeps the current selection.
		/// </summary>
		private void Text1_Leave(object sender, EventArgs e)
		{
			// Leaving the job box lists that job's punch lists.
			if (Array.IndexOf(Text1, sender) == 3 && Text1[0].Text.Length == 0)
			{
				ShowLists();
			}
		}

		/// <summary>
		/// Builds the controls in code. captions, places and widths are indexed like Text1. Boxes 0
		/// and 1 have wider labels, so their boxes start 76 pixels right of the label instead of
		/// 38. For example, box 3 has its label at (180,15) and its box at (218,12).
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			string[] captions = { "Punch list#", "Description", "Date", "Job" };
			Point[] places = { new Point(12, 12), new Point(12, 38), new Point(330, 12), new Point(180, 12) };
			int[] widths = { 70, 400, 80, 70 };
			for (int i = 0; i < Text1.Length; i++)
			{
				Label1[i] = new Label { Name = "_Label1_" + i, Text = captions[i], Location = new Point(places[i].X, places[i].Y + 3), Size = new Size(i == 0 || i == 1 ? 72 : 34, 17) };
				Text1[i] = new VbxTextBox { Name = "_Text1_" + i, Location = new Point(places[i].X + (i == 0 || i == 1 ? 76 : 38), places[i].Y), Size = new Size(widths[i], 20) };
				Text1[i].Leave += new EventHandler(Text1_Leave);
				this.Controls.Add(Label1[i]);
				this.Controls.Add(Text1[i]);
			}
			Text1[0].ReadOnly = true;
			chkHotList = new CheckBox { Name = "_Check1_1", Text = "Hot list", Location = new Point(470, 12), Size = new Size(80, 20) };
			lvwLists = new ListView { Name = "lvwLists", Location = new Point(12, 66), Size = new Size(560, 220), View = View.Details, FullRowSelect = true, MultiSelect = false, HideSelection = false };
			lvwLists.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom;
			lvwLists.Columns.Add("Punch list#", 75);
			lvwLists.Columns.Add("Description", 200);
			lvwLists.Columns.Add("Date", 75);
			lvwLists.Columns.Add("Job", 55);
			lvwLists.Columns.Add("Job Name", 100);
			lvwLists.Columns.Add("Hot", 40);
			lvwLists.SelectedIndexChanged += new EventHandler(lvwLists_SelectedIndexChanged);
			btnNew = new Button { Name = "btnNew", Text = "&New", Location = new Point(12, 296), Size = new Size(75, 23), Anchor = AnchorStyles.Left | AnchorStyles.Bottom };
			btnNew.Click += new EventHandler(btnNew_Click);
			btnSave = new Button { Name = "btnSave", Text = "Sa&ve", Location = new Point(93, 296), Size = new Size(75, 23), Anchor = AnchorStyles.Left | AnchorStyles.Bottom };
			btnSave.Click += new EventHandler(btnSave_Click);
			btnDelete = new Button { Name = "btnDelete", Text = "&Delete", Enabled = false, Location = new Point(174, 296), Size = new Size(75, 23), Anchor = AnchorStyles.Left | AnchorStyles.Bottom };
			btnDelete.Click += new EventHandler(btnDelete_Click);
			btnPrint = new Button { Name = "btnPrint", Text = "&Print", Location = new Point(255, 296), Size = new Size(75, 23), Anchor = AnchorStyles.Left | AnchorStyles.Bottom };
			btnPrint.Click += new EventHandler(btnPrint_Click);
			btnClose = new Button { Name = "btnClose", Text = "Close", DialogResult = DialogResult.Cancel, Location = new Point(497, 296), Size = new Size(75, 23), Anchor = AnchorStyles.Right | AnchorStyles.Bottom };
			btnClose.Click += new EventHandler(btnClose_Click);
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = btnClose;
			this.ClientSize = new Size(584, 331);
			this.Controls.AddRange(new Control[] { chkHotList, lvwLists, btnNew, btnSave, btnDelete, btnPrint, btnClose });
			this.Name = "Frm6_11_7";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "6-11-7 Punch Lists";
			this.Load += new EventHandler(Frm6_11_7_Load);
			this.FormClosed += new FormClosedEventHandler(Frm6_11_7_FormClosed);
			this.ResumeLayout(false);
		}
	}
}
