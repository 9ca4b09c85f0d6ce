/*
 * Takes two record numbers and checks that both exist. After the user confirms, it works inside
 * one transaction: it reads from SQL Server's catalog views every column that references the
 * table's recnum, repoints each match from the old number to the kept one, and deletes the old
 * record. CombineRecordsManager carries the whole flow. A subclass only supplies the table, the
 * noun used in captions and messages, and the record to prefill.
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
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.UserMessages;

namespace ZalriRix.MasterBuilder.Forms.AR
{
	/// <summary>
	/// Combines one record into another of the same table (3-6 Merge Clients, 4-4 Merge Vendors):
	/// every row that refers to the record being combined, through the foreign keys the company
	/// database declares on the table's record number (the relations DataDefs reads from
	/// sys.foreign_keys), is pointed at the record kept, and the combined record is then deleted,
	/// in one transaction; its own child rows (DataDefs.GetChildTables) are deleted with it.
	/// Supervisor rights and exclusive access are checked by the callers.
	/// </summary>
	internal class CombineRecordsManager : VbxForm
	{
		private readonly string tableName;
		private readonly string noun;

		private Label lblFrom;
		private TextBox txtFrom;
		private Label lblInto;
		private TextBox txtInto;
		private Label lblWarning;
		private Button btnOK;
		private Button btnCancel;

		/// <summary>
		/// tableName and noun are stored before InitializeComponent because the layout builds its
		/// captions from noun. With recordNumber 12 and description "Smith", the first box shows 12
		/// and the warning begins "Client 12 - Smith"; with 0 the box stays empty and only the
		/// general warning shows.
		/// </summary>
		protected CombineRecordsManager(string tableName, string noun, decimal recordNumber, string description)
		{
			this.tableName = tableName;
			this.noun = noun;
			InitializeComponent();
			txtFrom.Text = recordNumber > 0 ? recordNumber.ToString() : string.Empty;
			lblWarning.Text = (recordNumber > 0 ? noun + " " + recordNumber.ToString() + " - " + description + "\n" : string.Empty)
				+ "All transactions of the first " + noun.ToLower() + " will be moved to the second, and the first will be deleted. You should have a backup of this company data before continuing.";
		}

		private void InitializeComponent()
		{
			this.lblFrom = new Label();
			this.txtFrom = new TextBox();
			this.lblInto = new Label();
			this.txtInto = new TextBox();
			this.lblWarning = new Label();
			this.btnOK = new Button();
			this.btnCancel = new Button();
			this.SuspendLayout();

			this.lblFrom.Location = new Point(12, 15);
			this.lblFrom.Size = new Size(150, 17);
			this.lblFrom.Text = "Combine " + noun.ToLower() + "#";
			this.txtFrom.Location = new Point(168, 12);
			this.txtFrom.Size = new Size(100, 23);
			this.txtFrom.TabIndex = 0;
			this.lblInto.Location = new Point(12, 43);
			this.lblInto.Size = new Size(150, 17);
			this.lblInto.Text = "Into " + noun.ToLower() + "#";
			this.txtInto.Location = new Point(168, 40);
			this.txtInto.Size = new Size(100, 23);
			this.txtInto.TabIndex = 1;
			this.lblWarning.Location = new Point(12, 72);
			this.lblWarning.Size = new Size(380, 64);

			this.btnOK.Location = new Point(236, 144);
			this.btnOK.Size = new Size(75, 23);
			this.btnOK.Text = "OK";
			this.btnOK.TabIndex = 2;
			this.btnOK.Click += new EventHandler(this.btnOK_Click);
			this.btnCancel.Location = new Point(317, 144);
			this.btnCancel.Size = new Size(75, 23);
			this.btnCancel.Text = "Cancel";
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Click += (s, e) => this.Close();

			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new Size(404, 179);
			this.Controls.AddRange(new Control[] { lblFrom, txtFrom, lblInto, txtInto, lblWarning, btnOK, btnCancel });
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Combine " + noun + "s";
			this.ResumeLayout(false);
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			decimal from = MBString.Str_Num_Val(txtFrom.Text);
			decimal into = MBString.Str_Num_Val(txtInto.Text);
			// Refuses zero or negative numbers and combining a record into itself, which would
			// rewrite references to the same value and then delete the only record.
			if (from <= 0 || into <= 0 || from == into)
			{
				MBMessageBox.mbMsgBox("You need to enter two different " + noun.ToLower() + " numbers.");
				return;
			}
			int moved = 0;
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				if (!MiddleMan.RecordExists(connection, tableName, from.ToString(), "recnum") || !MiddleMan.RecordExists(connection, tableName, into.ToString(), "recnum"))
				{
					MBMessageBox.mbMsgBox("Unable to combine. Both " + noun.ToLower() + "s need to exist.");
					return;
				}
				if (MBMessageBox.mbMsgBox(noun + " " + from.ToString() + " will be combined into " + noun.ToLower() + " " + into.ToString() + " and deleted.\n\nDo you want to continue?", 292) != MBMessageBox.mbYes)
				{
					return;
				}
				try
				{
					using (Transaction transaction = connection.BeginTransaction())
					{
						DataTable references;
						using (Command command = transaction.CreateCommand())
						{
							command.SetParameter("@table", tableName);
							// Returns one (table, column) row per foreign-key column pointing at
							// this table's recnum, so a table with two such keys gets two updates.
							references = command.FillTable(
								"SELECT [SourceTable].[name] AS [tbl], [SourceColumns].[name] AS [col] FROM sys.foreign_keys" +
								" JOIN sys.objects [SourceTable] ON [SourceTable].[object_id] = sys.foreign_keys.[parent_object_id]" +
								" JOIN sys.foreign_key_columns ON sys.foreign_key_columns.constraint_object_id = sys.foreign_keys.object_id" +
								" JOIN sys.objects [DestinationTable] ON [DestinationTable].[object_id] = sys.foreign_key_columns.referenced_object_id" +
								" JOIN sys.columns [DestinationColumns] ON [DestinationColumns].column_id = sys.foreign_key_columns.referenced_column_id AND [DestinationColumns].object_id = sys.foreign_key_columns.referenced_object_id" +
								" JOIN sys.columns [SourceColumns] ON [SourceColumns].column_id = sys.foreign_key_columns.parent_column_id AND [SourceColumns].object_id = sys.foreign_key_columns.parent_object_id" +
								" WHERE [DestinationTable].[name] = @table AND [DestinationColumns].[name] = 'recnum'");
						}
						// The record's own child rows (contacts, lists) go with it when it is deleted.
						List<string> childTables = DataDefs.GetChildTables(tableName);
						foreach (DataRow reference in references.Rows)
						{
							// The referencing table's name is lowercased before the lookup, so a
							// table is skipped only when GetChildTables lists it in lowercase;
							// skipped rows are not repointed and go with the deletion.
							if (childTables.Contains(Convert.ToString(reference["tbl"]).ToLower()))
							{
								continue;
							}
							// Table and column names cannot be parameters, so they are spliced
							// inside brackets with any ] doubled to keep each name within them;
							// the record numbers stay parameters.
							string table = Convert.ToString(reference["tbl"]).Replace("]", "]]");
							string column = Convert.ToString(reference["col"]).Replace("]", "]]");
							using (Command command = transaction.CreateCommand())
							{
								command.SetParameter("@into", into);
								command.SetParameter("@from", from);
								// moved sums the row counts of every update: if 3 invoices and 2
								// jobs refer to client 12, merging it into 7 gives 5.
								moved += command.ExecuteNonQuery("UPDATE [" + table + "] SET [" + column + "] = @into WHERE [" + column + "] = @from");
							}
						}
						Dictionary<string, string> key = new Dictionary<string, string>();
						key.Add("recnum", from.ToString());
						// Runs only after every reference has been repointed. If it reports
						// failure, the merge is rolled back and the dialog stays open with no
						// message from this method.
						if (!DBFunctions.Dbs_Del_Rcd(transaction, tableName, key, 0))
						{
							transaction.Rollback();
							return;
						}
						transaction.Commit();
					}
				}
				catch (SQLException ex)
				{
					// A database error is logged and its message is shown, then the method returns
					// before Commit, leaving the dialog open.
					Log.Exception(ex, "", "");
					MessageStrings.ShowSQLErrorMessage(ex.Message);
					return;
				}
			}
			MBMessageBox.mbMsgBox(noun + " " + from.ToString() + " was combined into " + noun.ToLower() + " " + into.ToString() + " (" + moved.ToString() + " records moved).");
			this.Close();
		}
	}

	/// <summary>Combines two clients (reccln), from 3-6 Clients.</summary>
	internal class CombineClientsManager : CombineRecordsManager
	{
		public CombineClientsManager(decimal client, string description)
			: base("reccln", "Client", client, description)
		{
		}
	}
}
