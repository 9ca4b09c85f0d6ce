/*
 * Lists the timecards of a date range, optionally for one job. In review mode the user approves or
 * rejects the checked submitted cards; in edit mode a selected card loads into the edit boxes,
 * where it is saved as a new or changed card, or deleted. ShowCards is the one refresh: it
 * rebuilds the list, clears the edit boxes and runs after every write. currentCard ties the edit
 * boxes to the card they show, and each database step opens and disposes its own connection.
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

namespace ZalriRix.MasterBuilder.Forms.Payroll
{
	/// <summary>
	/// Timecards: the employees' time entries (emptme), as the remote time entry of the web API
	/// (047 TimeCardRepository) writes and reviews them: status 0 pending, 1 submitted, 2 approved,
	/// 3 rejected, 4 processed (made into a payroll record by 5-6-5).
	/// One window serves 5-6-3 Review Timecards (IsFormInReviewMode) and 5-6-4 Edit Timecards; the
	/// menu reads the caption prefix of the open window to tell the two apart, so the caption is set
	/// from the mode when the window loads. Review lists the submitted cards of the dates (and job)
	/// chosen and approves or rejects the checked ones; edit lists every card not yet processed and
	/// enters, changes and deletes them.
	/// </summary>
	public class Frm5_6_34 : VbxForm
	{
		private static Frm5_6_34 m_vb6FormDefInstance;

		public static Frm5_6_34 DefInstance
		{
			get
			{
				if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
				{
					m_vb6FormDefInstance = new Frm5_6_34();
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
		/// Must be set before the window loads. OnLoad uses it once for the buttons, panel and
		/// check boxes, while ShowCards and the list's selection handler read it on every call.
		/// </summary>
		public bool IsFormInReviewMode { get; set; }

		/// <summary>
		/// Indexed by the stored status code. The editor's status list takes only the first four,
		/// so Processed cannot be chosen there.
		/// </summary>
		internal static readonly string[] StatusNames = { "Pending", "Submitted", "Approved", "Rejected", "Processed" };

		// The card fields the edit boxes show, in the order of Text1.
		private static readonly string[] CardFields = { "paydte", "empnum", "jobnum", "phsnum", "cstcde", "opreqp", "ttlhrs", "ovthrs", "prmhrs", "sckhrs", "vachrs", "holhrs", "crtnum" };
		/// <summary>
		/// Parallel to CardFields: entry i captions Text1[i], and both arrays hold 13 entries to
		/// match Text1 and Label1.
		/// </summary>
		private static readonly string[] CardCaptions = { "Date", "Employee", "Job", "Phase", "Cost code", "Equipment", "Total hours", "Overtime", "Premium", "Sick", "Vacation", "Holiday", "Certification#" };

		/// <summary>
		/// Permission code passed to Sec_Msg before each write, copied from GlobalConstants.PmSave
		/// on load.
		/// </summary>
		private int FrmSave;
		/// <summary>
		/// Read once on load; btnDelete_Click also lets a supervisor delete without it.
		/// </summary>
		private bool hasDeleteRights;
		/// <summary>
		/// recnum of the card in the edit boxes, or 0 for none. btnSave_Click inserts when it is 0
		/// and updates that card otherwise, and btnDelete_Click does nothing at 0.
		/// </summary>
		private decimal currentCard;

		/// <summary>
		/// Entry i shows the card field CardFields[i]; LoadCard, ClearCard and btnSave_Click all
		/// rely on that index order.
		/// </summary>
		public VbxTextBox[] Text1 = new VbxTextBox[13];
		private Label[] Label1 = new Label[13];
		private TextBox txtFrom;
		private TextBox txtTo;
		private TextBox txtJob;
		private TextBox txtNotes;
		private ComboBox cboStatus;
		private ListView lvwCards;
		private Button btnShow;
		private Button btnApprove;
		private Button btnReject;
		private Button btnNew;
		private Button btnSave;
		private Button btnDelete;
		private Button btnClose;
		private Panel pnlCard;

		public Frm5_6_34()
		{
			InitializeComponent();
		}

		protected override void OnLoad(EventArgs e)
		{
			this.Text = this.IsFormInReviewMode ? "5-6-3 Review Timecards" : "5-6-4 Edit Timecards";
			this.FrmSave = GlobalConstants.PmSave;
			this.hasDeleteRights = GlobalConstants.gblnHasDeleteRights;
			btnApprove.Visible = btnReject.Visible = IsFormInReviewMode;
			pnlCard.Visible = btnNew.Visible = btnSave.Visible = btnDelete.Visible = !IsFormInReviewMode;
			lvwCards.CheckBoxes = IsFormInReviewMode;
			DateTime today = DateTime.Today;
			// Starts on the Sunday of the previous week. DayOfWeek counts from Sunday as 0, so on
			// a Wednesday (3) the start is 3 + 7 = 10 days back.
			txtFrom.Text = MBDate.FormatDate(today.AddDays(-(int)today.DayOfWeek - 7));
			txtTo.Text = MBDate.FormatDate(today);
			base.OnLoad(e);
			// The list is filled only after base.OnLoad has raised the Load event.
			ShowCards();
		}

		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			// The caption goes back to the plain name so the menu can open either mode again.
			this.Text = "Timecards";
			FormManager.Frm_Unl_Glb(this);
			base.OnFormClosed(e);
		}

		private void btnClose_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void btnShow_Click(object sender, EventArgs e)
		{
			ShowCards();
		}

		/// <summary>
		/// Lists the cards dated in the range (and on the job, when one is given): review mode the
		/// submitted ones no reviewer has taken yet, edit mode every card not yet processed.
		/// </summary>
		private void ShowCards()
		{
			// Clearing the edit boxes also resets currentCard, so a save right after a refresh
			// enters a new card rather than updating the one shown before.
			lvwCards.Items.Clear();
			ClearCard();
			// A bad date leaves the list empty and returns before the count in the status label is
			// updated.
			if (!MBDate.MbIsDate(txtFrom.Text) || !MBDate.MbIsDate(txtTo.Text))
			{
				MBMessageBox.mbMsgBox("Enter the beginning and ending dates of the timecards.");
				return;
			}
			string sql = "Select emptme.recnum, emptme.paydte, emptme.empnum, employ.fstnme, employ.lstnme, emptme.jobnum, emptme.phsnum, emptme.cstcde, emptme.opreqp,"
				+ " emptme.ttlhrs, emptme.ovthrs, emptme.prmhrs, emptme.sckhrs, emptme.vachrs, emptme.holhrs, emptme.status"
				+ " From emptme Left Join employ On employ.recnum = emptme.empnum"
				+ " Where emptme.paydte >= @from And emptme.paydte <= @to";
			// Review shows only submitted cards (status 1) with no reviewer written yet; edit
			// shows statuses 0 to 3, leaving out processed cards.
			sql += IsFormInReviewMode ? " And emptme.status = 1 And Coalesce(emptme.rvwdby, '') = ''" : " And emptme.status < 4";
			decimal job = MBString.Str_Num_Val(txtJob.Text);
			// A job of 0 or less leaves the job filter off and the @job parameter unset.
			if (job > 0)
			{
				sql += " And emptme.jobnum = @job";
			}
			sql += " Order By emptme.paydte, emptme.empnum, emptme.recnum";
			try
			{
				using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
				using (Command command = connection.CreateCommand())
				{
					command.SetParameter("@from", MBDate.GetDateTime(txtFrom.Text));
					command.SetParameter("@to", MBDate.GetDateTime(txtTo.Text));
					if (job > 0)
					{
						command.SetParameter("@job", job);
					}
					DataTable table = command.FillTable(sql);
					foreach (DataRow row in table.Rows)
					{
						// The card number is the item text, which LoadCard and SetCheckedStatus
						// read back. The sub-items must keep the order of the 15 columns made in
						// InitializeComponent.
						ListViewItem item = new ListViewItem(Value(row, "recnum"));
						item.SubItems.Add(row["paydte"] == DBNull.Value ? string.Empty : MBDate.FormatDate(Convert.ToDateTime(row["paydte"])));
						item.SubItems.Add(Value(row, "empnum"));
						item.SubItems.Add((Value(row, "fstnme") + " " + Value(row, "lstnme")).Trim());
						foreach (string field in new[] { "jobnum", "phsnum", "cstcde", "opreqp", "ttlhrs", "ovthrs", "prmhrs", "sckhrs", "vachrs", "holhrs" })
						{
							item.SubItems.Add(Value(row, field));
						}
						int status = (int)MBString.Str_Num_Val(Value(row, "status"));
						// A status outside 0 to 4 shows as its number, so 7 shows as 7.
						item.SubItems.Add(status >= 0 && status < StatusNames.Length ? StatusNames[status] : status.ToString());
						lvwCards.Items.Add(item);
					}
				}
			}
			catch (SQLException ex)
			{
				Sage.Diagnostics.Log.Exception(ex, "", "");
				MessageStrings.ShowSQLErrorMessage(ex.Message);
			}
			// Also runs after an SQL error, counting whatever rows were added before it.
			StatusBar1Text(lvwCards.Items.Count.ToString() + " timecard(s)");
		}

		/// <summary>
		/// Formats one column for the list. Null gives an empty string and a whole decimal drops
		/// its decimals (8.00 gives 8). Other decimals keep two to four places (7.5 gives 7.50,
		/// 7.125 gives 7.125), and anything else is converted and trimmed.
		/// </summary>
		private static string Value(DataRow row, string field)
		{
			if (row[field] == DBNull.Value)
			{
				return string.Empty;
			}
			if (row[field] is decimal)
			{
				decimal number = (decimal)row[field];
				return number == decimal.Truncate(number) ? decimal.Truncate(number).ToString() : number.ToString("0.00##");
			}
			return Convert.ToString(row[field]).Trim();
		}

		private void StatusBar1Text(string text)
		{
			lblStatus.Text = text;
		}

		/// <summary>
		/// Approves the checked cards (status 2) as the reviewer does on the web: the approval date
		/// and the user who approved and reviewed them are written with the status.
		/// </summary>
		private void btnApprove_Click(object sender, EventArgs e)
		{
			SetCheckedStatus(2, string.Empty);
		}

		/// <summary>
		/// Rejects the checked cards (status 3) with the reason the user gives, so the employee can
		/// correct and submit them again.
		/// </summary>
		private void btnReject_Click(object sender, EventArgs e)
		{
			// Checked here as well as in SetCheckedStatus, so the reason prompt is not shown when
			// nothing is checked.
			if (lvwCards.CheckedItems.Count == 0)
			{
				MBMessageBox.mbMsgBox("Check the timecards to reject.");
				return;
			}
			string reason = Microsoft.VisualBasic.Interaction.InputBox("Reason for rejecting the checked timecards:", this.Text, string.Empty);
			// A blank reason, including the empty string InputBox returns on Cancel, stops without
			// writing.
			if (reason.Trim().Length == 0)
			{
				return;
			}
			SetCheckedStatus(3, reason.Trim());
		}

		private void SetCheckedStatus(int status, string reason)
		{
			if (lvwCards.CheckedItems.Count == 0)
			{
				MBMessageBox.mbMsgBox("Check the timecards to " + (status == 2 ? "approve." : "reject."));
				return;
			}
			// When Sec_Msg returns true, nothing is written.
			if (MessageStrings.Sec_Msg(GlobalConstants.CurUsr, FrmSave))
			{
				return;
			}
			try
			{
				using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
				using (Transaction transaction = connection.BeginTransaction())
				{
					// All checked cards are updated inside one transaction, and Commit runs only
					// after every update has run, so an SQL error on any card skips the commit.
					foreach (ListViewItem item in lvwCards.CheckedItems)
					{
						using (Command command = transaction.CreateCommand())
						{
							command.SetParameter("@status", status);
							command.SetParameter("@reason", reason);
							command.SetParameter("@appdte", DateTime.Today);
							command.SetParameter("@user", GlobalConstants.CurUsr);
							command.SetParameter("@recnum", MBString.Str_Num_Val(item.Text));
							// The status = 1 condition silently skips any card no longer
							// submitted. Approving writes an empty rejection reason, and rejecting
							// writes the same date and user columns as approving.
							command.ExecuteNonQuery("Update emptme Set status = @status, rjtrsn = @reason, appdte = @appdte, apprby = @user, rvwdby = @user Where recnum = @recnum And status = 1");
						}
					}
					transaction.Commit();
				}
			}
			catch (SQLException ex)
			{
				Sage.Diagnostics.Log.Exception(ex, "", "");
				MessageStrings.ShowSQLErrorMessage(ex.Message);
				return;
			}
			// Updated cards drop out of the review list because it shows status 1 only.
			ShowCards();
		}

		private void lvwCards_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Review mode never loads cards into the hidden edit panel. The event also fires when
			// the selection is emptied, which the count check ignores.
			if (IsFormInReviewMode || lvwCards.SelectedItems.Count == 0)
			{
				return;
			}
			LoadCard(MBString.Str_Num_Val(lvwCards.SelectedItems[0].Text));
		}

		private void LoadCard(decimal recnum)
		{
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				// The answer is read one tab-separated piece at a time in the order of the
				// requested columns. CardFields, then status, then ntetxt must stay in step with
				// the reads below.
				string data = MiddleMan.GetField(connection, "emptme", string.Join(",", CardFields) + ",status,ntetxt", recnum.ToString(), "recnum");
				for (int i = 0; i < CardFields.Length; i++)
				{
					Text1[i].Text = MBString.Str_Nxt_Str(1, ref data, "\t").Trim();
				}
				Text1[0].Text = MBDate.MbIsDate(Text1[0].Text) ? MBDate.FormatDate(Text1[0].Text) : Text1[0].Text;
				int status = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref data, "\t"));
				// The status list has four entries, so the code is clamped to 0 to 3: 4 would show
				// as Rejected and -1 as Pending.
				cboStatus.SelectedIndex = Math.Min(Math.Max(status, 0), 3);
				// Whatever is left after the status piece is the note, with trailing tabs removed.
				txtNotes.Text = data.TrimEnd('\t');
			}
			currentCard = recnum;
			btnDelete.Enabled = true;
		}

		/// <summary>
		/// Empties the edit boxes and sets currentCard to 0 so the next save inserts a new card;
		/// Delete stays disabled until a card is loaded.
		/// </summary>
		private void ClearCard()
		{
			currentCard = 0;
			foreach (VbxTextBox box in Text1)
			{
				box.Text = string.Empty;
			}
			txtNotes.Text = string.Empty;
			cboStatus.SelectedIndex = 0;
			btnDelete.Enabled = false;
		}

		private void btnNew_Click(object sender, EventArgs e)
		{
			// Clearing the selection raises SelectedIndexChanged, which returns at once with
			// nothing selected.
			lvwCards.SelectedItems.Clear();
			ClearCard();
			// A new card starts on the current date with the cursor in the employee box.
			Text1[0].Text = MBDate.CurDte();
			Text1[1].Focus();
		}

		/// <summary>
		/// Saves the card in the boxes: a new one takes the next card number (the identity) and is marked as
		/// submitted now by this user; the employee must exist, and so must the job, phase, cost
		/// code and equipment that are given.
		/// </summary>
		private void btnSave_Click(object sender, EventArgs e)
		{
			if (MessageStrings.Sec_Msg(GlobalConstants.CurUsr, FrmSave))
			{
				return;
			}
			if (!MBDate.MbIsDate(Text1[0].Text))
			{
				MBMessageBox.mbMsgBox("Enter the date of the timecard.");
				Text1[0].Focus();
				return;
			}
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				// checks[i] and names[i] belong to Text1[i + 1]: employee, job, phase, cost code,
				// equipment. The empty entry skips the phase here; it is checked against the job
				// below.
				string[] checks = { "employ", "actrec", string.Empty, "cstcde", "eqpmnt" };
				string[] names = { "employee", "job", string.Empty, "cost code", "equipment" };
				for (int i = 0; i < checks.Length; i++)
				{
					decimal number = MBString.Str_Num_Val(Text1[i + 1].Text);
					// The employee is required, so 0 or less fails at once; the other fields fail
					// only when a number above 0 is not found.
					bool missing = i == 0 ? number <= 0 : false;
					if (checks[i].Length > 0 && number > 0)
					{
						missing = MiddleMan.GetField(connection, checks[i], "recnum", number.ToString(), "recnum").Trim().Length == 0;
					}
					if (missing)
					{
						MBMessageBox.mbMsgBox("Enter a valid " + names[i] + ".");
						Text1[i + 1].Focus();
						return;
					}
				}
				decimal phase = MBString.Str_Num_Val(Text1[3].Text);
				if (phase > 0)
				{
					Dictionary<string, string> phaseKeys = new Dictionary<string, string>();
					phaseKeys.Add("recnum", MBString.Str_Num_Val(Text1[2].Text).ToString());
					phaseKeys.Add("phsnum", phase.ToString());
					// The phase is looked up under the job number as entered, so a phase given
					// with no job is looked up under job 0.
					if (MiddleMan.GetField(connection, "jobphs", "phsnum", phaseKeys).Trim().Length == 0)
					{
						MBMessageBox.mbMsgBox("The phase is not set up for this job.");
						Text1[3].Focus();
						return;
					}
				}

				// Built in CardFields order: the formatted date, fields 1 to 11 as numbers, the
				// certification number as trimmed text, then the status list index and the note.
				List<RecordDataInfo> fields = new List<RecordDataInfo>();
				fields.Add(new RecordDataInfo("paydte", MBDate.FormatDate(Text1[0].Text)));
				for (int i = 1; i < CardFields.Length - 1; i++)
				{
					fields.Add(new RecordDataInfo(CardFields[i], MBString.Str_Num_Val(Text1[i].Text).ToString()));
				}
				fields.Add(new RecordDataInfo("crtnum", Text1[CardFields.Length - 1].Text.Trim()));
				fields.Add(new RecordDataInfo("status", cboStatus.SelectedIndex.ToString()));
				fields.Add(new RecordDataInfo("ntetxt", txtNotes.Text));
				try
				{
					using (Transaction transaction = connection.BeginTransaction())
					{
						decimal recnum = currentCard;
						// subdte and submby are written only when the card is added, so later
						// edits keep the first submission date and user.
						if (recnum == 0)
						{
							// The card number is the table's identity, as the web API's cards take it.
							fields.Add(new RecordDataInfo("subdte", MBDate.CurDte()));
							fields.Add(new RecordDataInfo("submby", GlobalConstants.CurUsr));
							string guid;
							recnum = MiddleMan.AddNewParentRecord(transaction, "emptme", fields, out guid);
						}
						else
						{
							MiddleMan.IsUpdatedRecord(transaction, "emptme", fields, recnum.ToString(), "recnum");
						}
						transaction.Commit();
						// currentCard changes only after the commit, so a failed insert leaves the
						// boxes as a new card.
						currentCard = recnum;
					}
				}
				catch (SQLException ex)
				{
					Sage.Diagnostics.Log.Exception(ex, "", "");
					MessageStrings.ShowSQLErrorMessage(ex.Message);
					return;
				}
			}
			// Copied because ShowCards calls ClearCard, which resets currentCard to 0; LoadCard
			// then refills the boxes from the stored card.
			decimal saved = currentCard;
			ShowCards();
			LoadCard(saved);
		}

		private void btnDelete_Click(object sender, EventArgs e)
		{
			if (currentCard == 0)
			{
				return;
			}
			// A user without delete rights may still delete when Security.IsUserSupervisor reports
			// the user as a supervisor.
			if (!hasDeleteRights && !ZalriRix.BusinessLogic.Security.IsUserSupervisor(GlobalConstants.CurUsr))
			{
				MBMessageBox.mbMsgBox("You have not been granted rights to delete records in this company!");
				return;
			}
			// Any answer but mbYes keeps the card.
			if (MBMessageBox.mbMsgBox("Delete timecard " + currentCard.ToString() + "?", 4 + 32) != MBMessageBox.mbYes)
			{
				return;
			}
			try
			{
				using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
				using (Transaction transaction = connection.BeginTransaction())
				{
					MiddleMan.DeleteRecord(transaction, "emptme", currentCard.ToString(), "recnum");
					transaction.Commit();
				}
			}
			catch (SQLException ex)
			{
				Sage.Diagnostics.Log.Exception(ex, "", "");
				MessageStrings.ShowSQLErrorMessage(ex.Message);
				return;
			}
			// The refresh clears the edit boxes and currentCard along with the list.
			ShowCards();
		}

		/// <summary>
		/// Shows the card count that StatusBar1Text writes after each refresh.
		/// </summary>
		private Label lblStatus;

		private void InitializeComponent()
		{
			this.SuspendLayout();
			Label lblFrom = new Label { Text = "From", Location = new Point(12, 15), Size = new Size(40, 17) };
			txtFrom = new TextBox { Name = "txtFrom", Location = new Point(56, 12), Size = new Size(90, 20) };
			Label lblTo = new Label { Text = "To", Location = new Point(156, 15), Size = new Size(24, 17) };
			txtTo = new TextBox { Name = "txtTo", Location = new Point(184, 12), Size = new Size(90, 20) };
			Label lblJob = new Label { Text = "Job", Location = new Point(284, 15), Size = new Size(30, 17) };
			txtJob = new TextBox { Name = "txtJob", Location = new Point(318, 12), Size = new Size(70, 20) };
			btnShow = new Button { Name = "btnShow", Text = "&Show", Location = new Point(398, 10), Size = new Size(75, 23) };
			btnShow.Click += new EventHandler(btnShow_Click);

			lvwCards = new ListView { Name = "lvwCards", Location = new Point(12, 40), Size = new Size(760, 250), View = View.Details, FullRowSelect = true, MultiSelect = false, HideSelection = false };
			lvwCards.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom;
			foreach (string column in new[] { "Card#", "Date", "Employee", "Name", "Job", "Phase", "Cost code", "Equipment", "Total", "Overtime", "Premium", "Sick", "Vacation", "Holiday", "Status" })
			{
				lvwCards.Columns.Add(column, column == "Name" ? 120 : 60);
			}
			lvwCards.SelectedIndexChanged += new EventHandler(lvwCards_SelectedIndexChanged);

			pnlCard = new Panel { Name = "pnlCard", Location = new Point(12, 296), Size = new Size(760, 150), Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom };
			for (int i = 0; i < Text1.Length; i++)
			{
				int column = i / 5;
				int line = i % 5;
				Label1[i] = new Label { Name = "_Label1_" + i, Text = CardCaptions[i], Location = new Point(column * 250, line * 26 + 3), Size = new Size(90, 17) };
				Text1[i] = new VbxTextBox { Name = "_Text1_" + i, Location = new Point(column * 250 + 92, line * 26), Size = new Size(140, 20) };
				pnlCard.Controls.Add(Label1[i]);
				pnlCard.Controls.Add(Text1[i]);
			}
			Label lblStatusCaption = new Label { Text = "Status", Location = new Point(500, 81), Size = new Size(90, 17) };
			cboStatus = new ComboBox { Name = "cboStatus", DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(592, 78), Size = new Size(140, 21) };
			cboStatus.Items.AddRange(new object[] { StatusNames[0], StatusNames[1], StatusNames[2], StatusNames[3] });
			Label lblNotes = new Label { Text = "Notes", Location = new Point(500, 107), Size = new Size(90, 17) };
			txtNotes = new TextBox { Name = "txtNotes", Location = new Point(592, 104), Size = new Size(160, 40), Multiline = true };
			pnlCard.Controls.AddRange(new Control[] { lblStatusCaption, cboStatus, lblNotes, txtNotes });

			btnApprove = new Button { Name = "btnApprove", Text = "&Approve", Location = new Point(12, 456), Size = new Size(75, 23), Anchor = AnchorStyles.Left | AnchorStyles.Bottom };
			btnApprove.Click += new EventHandler(btnApprove_Click);
			btnReject = new Button { Name = "btnReject", Text = "&Reject", Location = new Point(93, 456), Size = new Size(75, 23), Anchor = AnchorStyles.Left | AnchorStyles.Bottom };
			btnReject.Click += new EventHandler(btnReject_Click);
			btnNew = new Button { Name = "btnNew", Text = "&New", Location = new Point(174, 456), Size = new Size(75, 23), Anchor = AnchorStyles.Left | AnchorStyles.Bottom };
			btnNew.Click += new EventHandler(btnNew_Click);
			btnSave = new Button { Name = "btnSave", Text = "Sa&ve", Location = new Point(255, 456), Size = new Size(75, 23), Anchor = AnchorStyles.Left | AnchorStyles.Bottom };
			btnSave.Click += new EventHandler(btnSave_Click);
			btnDelete = new Button { Name = "btnDelete", Text = "&Delete", Location = new Point(336, 456), Size = new Size(75, 23), Anchor = AnchorStyles.Left | AnchorStyles.Bottom };
			btnDelete.Click += new EventHandler(btnDelete_Click);
			btnClose = new Button { Name = "btnClose", Text = "Close", DialogResult = DialogResult.Cancel, Location = new Point(697, 456), Size = new Size(75, 23), Anchor = AnchorStyles.Right | AnchorStyles.Bottom };
			btnClose.Click += new EventHandler(btnClose_Click);
			lblStatus = new Label { Name = "lblStatus", Location = new Point(420, 460), Size = new Size(260, 17), Anchor = AnchorStyles.Left | AnchorStyles.Bottom };

			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = this.btnClose;
			this.ClientSize = new Size(784, 491);
			this.Controls.AddRange(new Control[] { lblFrom, txtFrom, lblTo, txtTo, lblJob, txtJob, btnShow, lvwCards, pnlCard, btnApprove, btnReject, btnNew, btnSave, btnDelete, lblStatus, btnClose });
			this.Name = "Frm5_6_34";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "Timecards";
			this.ResumeLayout(false);
		}
	}
}
