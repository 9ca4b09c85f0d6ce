/*
 * Edits one job's rows of biditm or jobphs through a grid bound to a DataTable. Load parses the
 * column list and fills the table. Grid edits are tracked by each DataRow's RowState and by the
 * changed flag. Save checks the numbers, applies deletes, adds and updates in one transaction,
 * then reloads. Closing with unsaved changes asks whether to save first.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using NorveTor.SQL;
using NorveTor.SQL.Exceptions;
using Sage.Diagnostics;
using ZalriRix.DataAccess;
using ZalriRix.Messaging;
using ZalriRix.StringUtilities;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.UserMessages;

namespace ZalriRix.MasterBuilder.Forms.AR
{
	/// <summary>
	/// Edits the bid items (biditm) or the phases (jobphs) of one job, as 3-5 Jobs and the
	/// table shortcuts open it: JobNum is the job, GlobalConstants.DlgTxt the columns to show
	/// (table.field, ending with _idnum), DlgTtl the caption and UseBidHlp -1 for bid items or 0
	/// for phases. Rows are added, changed and deleted in the grid; Save writes them as child
	/// records of the job in one transaction.
	/// </summary>
	internal class BidItems : VbxForm
	{
		private static BidItems m_DefInstance;

		/// <summary>The job whose bid items or phases are edited.</summary>
		public string JobNum = string.Empty;

		/// <summary>
		/// tableName and fieldNames are set at Load and used by every query, so Load must run
		/// before LoadRows or SaveRows.
		/// </summary>
		private string tableName = string.Empty;
		private List<string> fieldNames = new List<string>();
		private DataTable rows;
		/// <summary>
		/// Set by cell edits and row deletes, and cleared after a load or a successful save; the
		/// close prompt depends on it.
		/// </summary>
		private bool changed;

		private DataGridView grid;
		private Button btnSave;
		private Button btnClose;

		public BidItems()
		{
			InitializeComponent();
		}

		public static BidItems DefInstance
		{
			get
			{
				if (m_DefInstance == null || m_DefInstance.IsDisposed)
				{
					m_DefInstance = new BidItems();
				}
				return m_DefInstance;
			}
			set { m_DefInstance = value; }
		}

		private void InitializeComponent()
		{
			this.grid = new DataGridView();
			this.btnSave = new Button();
			this.btnClose = new Button();
			this.SuspendLayout();

			this.grid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.grid.Location = new Point(12, 12);
			this.grid.Size = new Size(660, 360);
			this.grid.AllowUserToAddRows = true;
			this.grid.AllowUserToDeleteRows = true;
			this.grid.RowHeadersWidth = 24;
			this.grid.TabIndex = 0;
			this.grid.CellValueChanged += (s, e) => changed = true;
			this.grid.UserDeletedRow += (s, e) => changed = true;

			this.btnSave.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnSave.Location = new Point(516, 382);
			this.btnSave.Size = new Size(75, 23);
			this.btnSave.Text = "&Save";
			this.btnSave.TabIndex = 1;
			this.btnSave.Click += new EventHandler(this.btnSave_Click);

			this.btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnClose.Location = new Point(597, 382);
			this.btnClose.Size = new Size(75, 23);
			this.btnClose.Text = "&Close";
			this.btnClose.TabIndex = 2;
			this.btnClose.Click += new EventHandler(this.btnClose_Click);

			this.ClientSize = new Size(684, 417);
			this.Controls.Add(this.grid);
			this.Controls.Add(this.btnSave);
			this.Controls.Add(this.btnClose);
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Load += new EventHandler(this.BidItems_Load);
			this.FormClosing += new FormClosingEventHandler(this.BidItems_FormClosing);
			this.ResumeLayout(false);
		}

		private void BidItems_Load(object sender, EventArgs e)
		{
			this.Text = GlobalConstants.DlgTtl + " for Job# " + MBString.Str_Num_Val(JobNum).ToString();
			tableName = GlobalConstants.UseBidHlp == -1 ? "biditm" : "jobphs";

			fieldNames.Clear();
			// For example, "t.f1, t.f2, t._idnum" yields f1 and f2; _idnum is dropped because
			// LoadRows appends it itself.
			foreach (string column in GlobalConstants.DlgTxt.Split(','))
			{
				string field = column.Trim();
				int dot = field.IndexOf('.');
				if (dot >= 0)
				{
					field = field.Substring(dot + 1);
				}
				if (field.Length > 0 && field != "_idnum")
				{
					fieldNames.Add(field);
				}
			}
			LoadRows();
		}

		private void LoadRows()
		{
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			using (Command command = connection.CreateCommand())
			{
				command.SetParameter("@recnum", MBString.Str_Num_Val(JobNum));
				// The first listed field orders the rows and is the number SaveRows checks, so the
				// column list must not be empty.
				rows = command.FillTable("Select " + string.Join(",", fieldNames) + ",_idnum From " + tableName + " Where recnum = @recnum Order By " + fieldNames[0]);
			}
			grid.DataSource = rows;
			// _idnum stays in the table, hidden, as the key for updates and deletes.
			grid.Columns["_idnum"].Visible = false;
			changed = false;
		}

		private void btnSave_Click(object sender, EventArgs e)
		{
			// EndEdit pushes a pending cell edit into the DataTable so its RowState counts in the
			// save.
			grid.EndEdit();
			if (SaveRows())
			{
				// Reloading resets every RowState to Unchanged and fetches _idnum for new rows, so
				// a second save does not add them again.
				LoadRows();
			}
		}

		/// <summary>
		/// Writes the added, changed and deleted rows; a row's first column (item or phase number)
		/// must be above zero and not repeated.
		/// </summary>
		private bool SaveRows()
		{
			string numberField = fieldNames[0];
			HashSet<decimal> numbers = new HashSet<decimal>();
			foreach (DataRow row in rows.Rows)
			{
				// Deleted rows are skipped because their current values cannot be read.
				if (row.RowState == DataRowState.Deleted) continue;
				decimal number = MBString.Str_Num_Val(Convert.ToString(row[numberField]));
				// HashSet.Add returns false for a repeat: numbers 1, 2, 2 fail on the third row,
				// and 0 or a negative number fails at once.
				if (number <= 0 || !numbers.Add(number))
				{
					MBMessageBox.mbMsgBox("Unable to save. Each line needs its own number greater than zero (" + Convert.ToString(row[numberField]) + ").");
					return false;
				}
			}

			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				try
				{
					// The job's actrec _idnum becomes the _idref parent link of every added row.
					string jobId = MiddleMan.GetField(connection, "actrec", "_idnum", MBString.Str_Num_Val(JobNum).ToString(), "recnum");
					using (Transaction transaction = connection.BeginTransaction())
					{
						foreach (DataRow row in rows.Rows)
						{
							switch (row.RowState)
							{
								case DataRowState.Deleted:
									// A deleted row only has an Original version, so its key is
									// read from there.
									MiddleMan.DeleteRecord(transaction, tableName, Convert.ToString(row["_idnum", DataRowVersion.Original]), "_idnum");
									break;
								case DataRowState.Added:
									List<RecordDataInfo> newRecord = new List<RecordDataInfo>();
									newRecord.Add(new RecordDataInfo("_idref", jobId));
									newRecord.Add(new RecordDataInfo("recnum", MBString.Str_Num_Val(JobNum).ToString()));
									foreach (string field in fieldNames)
									{
										newRecord.Add(new RecordDataInfo(field, Convert.ToString(row[field])));
									}
									MiddleMan.AddNewChildRecord(transaction, tableName, newRecord);
									break;
								case DataRowState.Modified:
									List<string> values = new List<string>();
									foreach (string field in fieldNames)
									{
										values.Add(Convert.ToString(row[field]));
									}
									// Field names and values are tab-joined in the same order, so
									// each value lines up with its field.
									MiddleMan.IsUpdatedField(transaction, tableName, string.Join("\t", fieldNames), string.Join("\t", values), Convert.ToString(row["_idnum"]), "_idnum", false);
									break;
							}
						}
						transaction.Commit();
					}
				}
				catch (SQLException ex)
				{
					Log.Exception(ex, "", "");
					MessageStrings.ShowSQLErrorMessage(ex.Message);
					return false;
				}
			}
			changed = false;
			return true;
		}

		private void btnClose_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		private void BidItems_FormClosing(object sender, FormClosingEventArgs e)
		{
			grid.EndEdit();
			if (!changed)
			{
				return;
			}
			// Answer 2 keeps the form open. Answer 6 saves and keeps the form open if saving
			// fails. Any other answer closes without saving.
			switch (MBMessageBox.mbMsgBox("Do you want to save your changes?", 3))
			{
				case 2:
					e.Cancel = true;
					break;
				case 6:
					if (!SaveRows())
					{
						e.Cancel = true;
					}
					break;
			}
		}
	}
}
