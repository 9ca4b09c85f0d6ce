/*
 * A dialog for the open dispatch board's preferences, built entirely in code. Load copies the
 * board's listing mode, cutoff date, day range, dispatch length and display flags into the
 * controls. It also reads the two per-user settings, show type and display fields, from the
 * database. OK checks the cutoff date and then writes the two per-user settings in one
 * transaction. It copies the other values back onto the board only after that commit succeeds. The
 * board is fetched once, when the form is constructed, so the board must already be open before
 * this dialog is created.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using NorveTor.SQL;
using NorveTor.SQL.Exceptions;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.Messaging;

namespace ZalriRix.MasterBuilder.Forms.Service
{
	/// <summary>
	/// Preferences of the dispatch board: which unassigned work orders are listed, the length of
	/// a dispatch, the warnings and look of the board (set on the open board, which keeps them
	/// with its screen state), and the fields shown on each work order (kept per user in MscTbl,
	/// read by the page's SetPreferences).
	/// </summary>
	internal class DispatchPrefs : Form
	{
		private readonly GroupBox grpUnassigned = new GroupBox();
		private readonly RadioButton optForDate = new RadioButton();
		private readonly RadioButton optAll = new RadioButton();
		private readonly RadioButton optNewer = new RadioButton();
		private readonly TextBox txtCutoff = new TextBox();
		private readonly RadioButton optRange = new RadioButton();
		private readonly NumericUpDown numPast = new NumericUpDown();
		private readonly NumericUpDown numFuture = new NumericUpDown();
		private readonly Label lblDuration = new Label();
		private readonly NumericUpDown numDuration = new NumericUpDown();
		private readonly CheckBox chkOverbooking = new CheckBox();
		private readonly CheckBox chkTransparent = new CheckBox();
		private readonly CheckBox chkAutoRefresh = new CheckBox();
		private readonly CheckBox chkShowType = new CheckBox();
		/// <summary>
		/// Field picker whose list string round-trips through the per-user display-fields setting;
		/// the email setup uses the same control type for its own list.
		/// </summary>
		private readonly DispatchFields fields = new DispatchFields();
		private readonly Button btnOK = new Button();
		private readonly Button btnCancel = new Button();
		// The open board, whose menu opened the preferences.
		private readonly DispatchBoard board = (DispatchBoard)UIManagement.FormManager.Frm_Get_Dispatch();

		public DispatchPrefs()
		{
			SuspendLayout();
			grpUnassigned.Text = "Unassigned work orders";
			grpUnassigned.Location = new Point(12, 12);
			grpUnassigned.Size = new Size(360, 128);
			optForDate.Text = "For the board's date";
			optForDate.Location = new Point(10, 20);
			optForDate.AutoSize = true;
			optAll.Text = "All";
			optAll.Location = new Point(10, 44);
			optAll.AutoSize = true;
			optNewer.Text = "Since";
			optNewer.Location = new Point(10, 68);
			optNewer.AutoSize = true;
			txtCutoff.Location = new Point(100, 66);
			txtCutoff.Size = new Size(100, 23);
			optRange.Text = "Days before/after today";
			optRange.Location = new Point(10, 96);
			optRange.AutoSize = true;
			numPast.Location = new Point(180, 94);
			numPast.Size = new Size(60, 23);
			// Load clamps the board's day counts into 0..999 before assigning them, because
			// NumericUpDown.Value throws outside Minimum..Maximum.
			numPast.Maximum = 999;
			numFuture.Location = new Point(250, 94);
			numFuture.Size = new Size(60, 23);
			numFuture.Maximum = 999;
			grpUnassigned.Controls.AddRange(new Control[] { optForDate, optAll, optNewer, txtCutoff, optRange, numPast, numFuture });

			lblDuration.Text = "Dispatch length (minutes)";
			lblDuration.Location = new Point(12, 152);
			lblDuration.AutoSize = true;
			numDuration.Location = new Point(190, 150);
			numDuration.Size = new Size(60, 23);
			// The up arrow adds 15 to the current value, so counting from the minimum gives 5, 20,
			// 35, not multiples of 15.
			numDuration.Minimum = 5;
			numDuration.Maximum = 1440;
			numDuration.Increment = 15;
			chkOverbooking.Text = "Warn of overbooked technicians";
			chkOverbooking.Location = new Point(12, 180);
			chkOverbooking.AutoSize = true;
			chkTransparent.Text = "Show work orders transparent";
			chkTransparent.Location = new Point(12, 204);
			chkTransparent.AutoSize = true;
			chkAutoRefresh.Text = "Refresh when other users change the board";
			chkAutoRefresh.Location = new Point(12, 228);
			chkAutoRefresh.AutoSize = true;
			chkShowType.Text = "Show the invoice type on work orders";
			chkShowType.Location = new Point(12, 252);
			chkShowType.AutoSize = true;
			fields.Location = new Point(12, 280);

			btnOK.Text = "OK";
			btnOK.Size = new Size(80, 26);
			btnOK.Click += new EventHandler(btnOK_Click);
			btnCancel.Text = "Cancel";
			btnCancel.Size = new Size(80, 26);
			btnCancel.DialogResult = DialogResult.Cancel;
			Controls.AddRange(new Control[] { grpUnassigned, lblDuration, numDuration, chkOverbooking, chkTransparent, chkAutoRefresh, chkShowType, fields, btnOK, btnCancel });
			// The buttons are placed after every control is added, so the picker's final size is
			// known. The right edge is the wider of the picker and the group box (12 + 360 = 372).
			// If the picker is narrower, Cancel starts at 372 - 80 = 292, OK at 292 - 80 - 8 =
			// 204, and the client width is 384.
			int right = Math.Max(fields.Right, grpUnassigned.Right);
			btnCancel.Location = new Point(right - btnCancel.Width, fields.Bottom + 12);
			btnOK.Location = new Point(btnCancel.Left - btnOK.Width - 8, btnCancel.Top);
			AcceptButton = btnOK;
			CancelButton = btnCancel;
			ClientSize = new Size(right + 12, btnOK.Bottom + 12);
			Font = new Font("Segoe UI", 9.0f, FontStyle.Regular, GraphicsUnit.Point, 0);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = "Dispatch Board Preferences";
			// Values are loaded on Load rather than here, so they reflect the board as it is when
			// the dialog is shown.
			Load += new EventHandler(DispatchPrefs_Load);
			ResumeLayout(false);
			PerformLayout();
		}

		private void DispatchPrefs_Load(object sender, EventArgs e)
		{
			// The four radio buttons share one group box, so checking one clears the others. If
			// the board reports several modes as true, the last one set here wins. If it reports
			// none, none is checked and OK saves all four as false.
			optForDate.Checked = board.IsShowForDate;
			optAll.Checked = board.IsShowAll;
			optNewer.Checked = board.IsShowNewer;
			optRange.Checked = board.IsShowInRange;
			// MinValue marks a board with no cutoff date; the box then shows the current date from
			// MBDate.CurDte instead.
			txtCutoff.Text = board.CutoffDate == DateTime.MinValue ? MBDate.CurDte() : MBDate.FormatDate(board.CutoffDate);
			// Board values are clamped into each control's range. For example, DaysPast of -3
			// shows 0, 1500 shows 999, and a dispatch length of 0 shows 5.
			numPast.Value = Math.Min(numPast.Maximum, Math.Max(0, board.DaysPast));
			numFuture.Value = Math.Min(numFuture.Maximum, Math.Max(0, board.DaysFuture));
			numDuration.Value = Math.Min(numDuration.Maximum, Math.Max(numDuration.Minimum, board.DefaultDispatchDuration));
			chkOverbooking.Checked = board.ShowOverbookingWarnings;
			chkTransparent.Checked = board.IsShowTransparent;
			chkAutoRefresh.Checked = board.IsAutoRefreshEnabled;
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				bool showType;
				// Keys carry the current user's name, so each user has a separate row. A missing
				// or unparsable value leaves the box unchecked, and OK stores "True" or "False".
				chkShowType.Checked = bool.TryParse(DispatchPage.ReadSetting(connection, DispatchPage.ShowTypeKey + GlobalConstants.CurUsr).Trim(), out showType) && showType;
				fields.SetDisplayFieldList(DispatchPage.ReadSetting(connection, DispatchPage.DisplayFieldsKey + GlobalConstants.CurUsr));
			}
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			// The cutoff text is checked only in "Since" mode; the other modes ignore it.
			if (optNewer.Checked && !MBDate.MbIsDate(txtCutoff.Text))
			{
				MBMessageBox.mbMsgBox("Please enter a valid date.");
				txtCutoff.Focus();
				return;
			}
			try
			{
				// Both per-user settings go in one transaction, and Commit is reached only when
				// both saves succeed.
				using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
				using (Transaction transaction = connection.BeginTransaction())
				{
					DispatchPage.SaveSetting(transaction, DispatchPage.ShowTypeKey + GlobalConstants.CurUsr, chkShowType.Checked.ToString());
					DispatchPage.SaveSetting(transaction, DispatchPage.DisplayFieldsKey + GlobalConstants.CurUsr, fields.GetDisplayFieldList());
					transaction.Commit();
				}
			}
			catch (SQLException ex)
			{
				// On a database error the method returns before touching the board or closing, so
				// the user can retry or cancel.
				Sage.Diagnostics.Log.Exception(ex);
				MessageStrings.ShowSQLErrorMessage(ex.Message);
				return;
			}
			// The board changes only after the commit, so a failed save leaves both the board and
			// the stored settings as they were.
			board.IsShowForDate = optForDate.Checked;
			board.IsShowAll = optAll.Checked;
			board.IsShowNewer = optNewer.Checked;
			board.IsShowInRange = optRange.Checked;
			// Outside "Since" mode the board keeps its previous cutoff date.
			if (optNewer.Checked)
			{
				board.CutoffDate = MBDate.GetDateTime(txtCutoff.Text);
			}
			// The controls' bounds (0..999 and 5..1440) keep these int casts in range.
			board.DaysPast = (int)numPast.Value;
			board.DaysFuture = (int)numFuture.Value;
			board.DefaultDispatchDuration = (int)numDuration.Value;
			board.ShowOverbookingWarnings = chkOverbooking.Checked;
			board.IsShowTransparent = chkTransparent.Checked;
			board.IsAutoRefreshEnabled = chkAutoRefresh.Checked;
			DialogResult = DialogResult.OK;
			Close();
		}
	}
}
