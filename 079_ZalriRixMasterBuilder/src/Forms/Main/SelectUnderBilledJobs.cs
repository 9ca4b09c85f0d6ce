/*
 * Lets the current user choose whether the Under Billed Jobs ranking is by percent or by amount.
 * The stored choice is shown on load and written on OK in its own transaction. Load and OK both
 * reach the one Miscellaneous Config Table row through RankKey, so they always address the same
 * user's setting.
 */
using System;
using System.Windows.Forms;
using ZalriRix.StringUtilities;

namespace ZalriRix.MasterBuilder.Forms.Main
{
	/// <summary>
	/// Picks how the Under Billed Jobs dashboard panel ranks its jobs: by percentage of contract
	/// or by dollar amount. The choice is kept per user in the Miscellaneous Config Table under
	/// "DSHBRDRANK" + user as "True" (by percent) or "False", where the panel reads it; no saved
	/// value means by percent.
	/// </summary>
	class SelectUnderBilledJobs : CodePort.Controls.VbxForm
	{
		private RadioButton optPercent;
		private RadioButton optAmount;
		private Button cmd_OK;
		private Button cmd_Cancel;

		/// <summary>
		/// Shared instance behind DefInstance; a disposed window is replaced by a new one on the
		/// next get.
		/// </summary>
		private static SelectUnderBilledJobs m_vb6FormDefInstance;

		public static SelectUnderBilledJobs DefInstance
		{
			get
			{
				if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
				{
					m_vb6FormDefInstance = new SelectUnderBilledJobs();
				}
				return m_vb6FormDefInstance;
			}
			set
			{
				m_vb6FormDefInstance = value;
			}
		}

		public SelectUnderBilledJobs()
		{
			InitializeComponent();
		}

		private static string RankKey()
		{
			return MBString.Str_Pad_Wrd("DSHBRDRANK" + GlobalConstants.CurUsr, 150, false);
		}

		private void SelectUnderBilledJobs_Load(object sender, EventArgs e)
		{
			using (RENBEREN.SQL.Connection connection = DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
			{
				string str = DataAccess.MiddleMan.GetField(connection, "MscTbl", "DtaLin", RankKey(), "dtanme");
				// && binds tighter than ||: empty or "true" means by percent, "false" means by
				// amount, and any other text is read as a number, so "-1" gives percent and "0"
				// gives amount.
				bool byPercent = str == "" || str.ToLower() == "true" || str.ToLower() != "false" && Convert.ToBoolean(double.Parse(str));
				optPercent.Checked = byPercent;
				optAmount.Checked = !byPercent;
			}
		}

		private void cmd_OK_Click(object sender, EventArgs e)
		{
			using (RENBEREN.SQL.Connection connection = DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
			{
				try
				{
					using (RENBEREN.SQL.Transaction transaction = connection.BeginTransaction())
					{
						// Stores bool.ToString of the percent option, "True" or "False", which the
						// load parse reads back.
						DataAccess.MiddleMan.IsUpdatedRecord(transaction, "MscTbl", "dtalin", optPercent.Checked.ToString(), RankKey(), "dtanme");
						transaction.Commit();
					}
				}
				catch (RENBEREN.SQL.Exceptions.SQLException ex)
				{
					// On a database error the dialog stays open after the message, because the
					// return skips Close.
					Sage.Diagnostics.Log.Exception(ex, "", "");
					UserMessages.MessageStrings.ShowSQLErrorMessage(ex.Message);
					return;
				}
			}
			Close();
		}

		private void cmd_Cancel_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void InitializeComponent()
		{
			optPercent = new RadioButton();
			optAmount = new RadioButton();
			cmd_OK = new Button();
			cmd_Cancel = new Button();
			this.SuspendLayout();
			optPercent.Location = new System.Drawing.Point(16, 16);
			optPercent.Name = "optPercent";
			optPercent.Size = new System.Drawing.Size(260, 22);
			optPercent.TabIndex = 0;
			optPercent.Text = "Rank jobs by percentage of contract";
			optAmount.Location = new System.Drawing.Point(16, 42);
			optAmount.Name = "optAmount";
			optAmount.Size = new System.Drawing.Size(260, 22);
			optAmount.TabIndex = 1;
			optAmount.Text = "Rank jobs by dollar amount";
			cmd_OK.Location = new System.Drawing.Point(120, 78);
			cmd_OK.Name = "cmd_OK";
			cmd_OK.Size = new System.Drawing.Size(75, 25);
			cmd_OK.TabIndex = 2;
			cmd_OK.Text = "OK";
			cmd_OK.Click += new EventHandler(cmd_OK_Click);
			cmd_Cancel.Location = new System.Drawing.Point(201, 78);
			cmd_Cancel.Name = "cmd_Cancel";
			cmd_Cancel.Size = new System.Drawing.Size(75, 25);
			cmd_Cancel.TabIndex = 3;
			cmd_Cancel.Text = "Cancel";
			cmd_Cancel.Click += new EventHandler(cmd_Cancel_Click);
			this.AcceptButton = cmd_OK;
			this.CancelButton = cmd_Cancel;
			this.ClientSize = new System.Drawing.Size(292, 115);
			this.Controls.Add(optPercent);
			this.Controls.Add(optAmount);
			this.Controls.Add(cmd_OK);
			this.Controls.Add(cmd_Cancel);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SelectUnderBilledJobs";
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Under Billed Jobs";
			this.Load += new EventHandler(SelectUnderBilledJobs_Load);
			this.ResumeLayout(false);
		}
	}
}
