/*
 * Lists every user row from usrlst with the two admin flags, the five group numbers and, when the
 * column exists, the job-security flag. Selecting a row fills five group drop-downs and the
 * checkbox from values cached in that row's Tag. Save writes all five groups, and jobscr when
 * present, in one UPDATE inside a transaction, then reloads the list. Load must run first: it sets
 * _hasJobSecurity, which decides whether jobscr is read, shown and written. It also gives every
 * combo the same group list, whose first entry is number 0.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using NorveTor.SQL;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.Messaging;

namespace ZalriRix.MasterBuilder.Forms.Utilities
{
	/// <summary>
	/// 7-2-2 User List: the users of the company (usrlst) with the security groups (grplst) each
	/// belongs to and whether job-level security applies to them. A user's groups (up to five)
	/// and job security are changed here; who is a company or payroll administrator is shown as
	/// Database Administration set it and is not changed here.
	/// </summary>
	public class Frm7_2_2 : VbxForm
	{
		/// <summary>
		/// Backs DefInstance; one shared instance is handed out and rebuilt once it is disposed.
		/// </summary>
		private static Frm7_2_2 m_vb6FormDefInstance;

		private ListView lstUsers;
		private Label[] lblGroup = new Label[5];
		private ComboBox[] cmbGroup = new ComboBox[5];
		private CheckBox chkJobSecurity;
		private Button btnSave;
		private Button btnClose;
		/// <summary>
		/// Set once in Load; LoadUsers and btnSave_Click both branch on it, so neither the SELECT
		/// nor the UPDATE names jobscr unless the column exists.
		/// </summary>
		private bool _hasJobSecurity;

		public static Frm7_2_2 DefInstance
		{
			get
			{
				// A closed form is disposed, so the next access builds a fresh instance instead of
				// returning the dead one.
				if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
				{
					m_vb6FormDefInstance = new Frm7_2_2();
					m_vb6FormDefInstance.mHasDefInstance = true;
				}
				return m_vb6FormDefInstance;
			}
			set
			{
				m_vb6FormDefInstance = value;
			}
		}

		public Frm7_2_2()
		{
			InitializeComponent();
		}

		private sealed class GroupItem
		{
			public GroupItem(decimal number, string name) { Number = number; Name = name; }
			public decimal Number { get; }
			public string Name { get; }
			/// <summary>
			/// Number 0 shows "(none)"; number 3 named "Payroll" shows "3 - Payroll".
			/// </summary>
			public override string ToString() { return Number == 0 ? "(none)" : Number.ToString() + " - " + Name; }
		}

		private void Frm7_2_2_Load(object sender, EventArgs e)
		{
			UIManagement.FormManager.Frm_Frm_Lod_Lite(this, false);
			_hasJobSecurity = MiddleMan.FieldExists("usrlst", "jobscr");
			chkJobSecurity.Visible = _hasJobSecurity;
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				// The 0 entry lets a slot be cleared; Save then writes 0 for it.
				List<GroupItem> groups = new List<GroupItem> { new GroupItem(0, string.Empty) };
				using (Command command = connection.CreateCommand())
				{
					foreach (DataRow row in command.FillTable("SELECT recnum FROM grplst ORDER BY recnum").Rows)
					{
						decimal group = Convert.ToDecimal(row[0]);
						// Each description is read through Dbs_Red_Dsc on the same open connection
						// and trimmed.
						groups.Add(new GroupItem(group, DBFunctions.Dbs_Red_Dsc(connection, "grplst", group.ToString()).Trim()));
					}
				}
				foreach (ComboBox combo in cmbGroup)
				{
					combo.Items.Clear();
					// All five combos share the same GroupItem list, so an index means the same
					// group in every slot.
					combo.Items.AddRange(groups.ToArray());
				}
			}
			LoadUsers();
		}

		private void LoadUsers()
		{
			lstUsers.Items.Clear();
			string columns = "usrnme, cmpadm, pyradm, group1, group2, group3, group4, group5" + (_hasJobSecurity ? ", jobscr" : string.Empty);
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			using (Command command = connection.CreateCommand())
			{
				foreach (DataRow row in command.FillTable("SELECT " + columns + " FROM usrlst ORDER BY usrnme").Rows)
				{
					ListViewItem item = new ListViewItem(Convert.ToString(row["usrnme"]).Trim());
					// A flag counts as set only when its trimmed text starts with "Y"; empty or
					// anything else shows blank.
					item.SubItems.Add(Convert.ToString(row["cmpadm"]).Trim().StartsWith("Y") ? "Yes" : string.Empty);
					item.SubItems.Add(Convert.ToString(row["pyradm"]).Trim().StartsWith("Y") ? "Yes" : string.Empty);
					List<string> groups = new List<string>();
					decimal[] numbers = new decimal[5];
					for (int index = 0; index < 5; index++)
					{
						// A zero is left out of the display but kept in numbers so slot positions
						// hold; stored groups 2, 0, 5, 0, 0 show "2, 5".
						numbers[index] = ZalriRix.StringUtilities.MBString.Str_Num_Val(Convert.ToString(row["group" + (index + 1).ToString()]));
						if (numbers[index] != 0) groups.Add(numbers[index].ToString());
					}
					item.SubItems.Add(string.Join(", ", groups));
					bool jobSecurity = _hasJobSecurity && Convert.ToString(row["jobscr"]).Trim().StartsWith("Y");
					item.SubItems.Add(jobSecurity ? "Yes" : string.Empty);
					// Caches the parsed numbers and flag so a selection refills the controls
					// without another query.
					item.Tag = new KeyValuePair<decimal[], bool>(numbers, jobSecurity);
					lstUsers.Items.Add(item);
				}
			}
			// A reload leaves nothing selected, so the editing controls end up disabled.
			EnableEditing();
		}

		private void EnableEditing()
		{
			bool selected = lstUsers.SelectedItems.Count > 0;
			foreach (ComboBox combo in cmbGroup) combo.Enabled = selected;
			chkJobSecurity.Enabled = btnSave.Enabled = selected;
		}

		private void lstUsers_SelectedIndexChanged(object sender, EventArgs e)
		{
			EnableEditing();
			// When the selection is cleared the controls keep their last values but are disabled.
			if (lstUsers.SelectedItems.Count == 0) return;
			KeyValuePair<decimal[], bool> settings = (KeyValuePair<decimal[], bool>)lstUsers.SelectedItems[0].Tag;
			for (int index = 0; index < 5; index++)
			{
				// A stored number not found in grplst leaves found at 0, showing "(none)"; saving
				// then writes 0 for that slot.
				int found = 0;
				for (int item = 0; item < cmbGroup[index].Items.Count; item++)
				{
					if (((GroupItem)cmbGroup[index].Items[item]).Number == settings.Key[index]) found = item;
				}
				cmbGroup[index].SelectedIndex = found;
			}
			chkJobSecurity.Checked = settings.Value;
		}

		private void btnSave_Click(object sender, EventArgs e)
		{
			if (lstUsers.SelectedItems.Count == 0) return;
			// The item text is the trimmed usrnme, so the WHERE clause compares against
			// RTRIM(usrnme).
			string userName = lstUsers.SelectedItems[0].Text;
			string sql = "UPDATE usrlst SET group1 = @p1, group2 = @p2, group3 = @p3, group4 = @p4, group5 = @p5"
				+ (_hasJobSecurity ? ", jobscr = @p6" : string.Empty) + " WHERE RTRIM(usrnme) = @p0";
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				try
				{
					using (Transaction transaction = connection.BeginTransaction())
					using (Command command = transaction.CreateCommand())
					{
						command.SetParameter("@p0", userName);
						for (int index = 0; index < 5; index++)
						{
							GroupItem group = cmbGroup[index].SelectedItem as GroupItem;
							// A slot with no selection is written as 0.
							command.SetParameter("@p" + (index + 1).ToString(), group == null ? 0m : group.Number);
						}
						// Stored as "Y" or "N", matching the StartsWith("Y") test used when
						// reading.
						if (_hasJobSecurity) command.SetParameter("@p6", chkJobSecurity.Checked ? "Y" : "N");
						command.ExecuteNonQuery(sql);
						transaction.Commit();
					}
				}
				catch (NorveTor.SQL.Exceptions.SQLException sqlEx)
				{
					Sage.Diagnostics.Log.Exception(sqlEx, "", "");
					// Returns without reloading, so the combos keep the unsaved choices while the
					// list still shows the stored values.
					MBMessageBox.mbMsgBox("Unable to save the user " + userName + ". " + sqlEx.Message);
					return;
				}
			}
			// The reload shows the saved values but clears the selection.
			LoadUsers();
		}

		private void btnClose_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void InitializeComponent()
		{
			this.lstUsers = new ListView();
			this.chkJobSecurity = new CheckBox();
			this.btnSave = new Button();
			this.btnClose = new Button();
			this.SuspendLayout();
			this.lstUsers.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.lstUsers.Columns.Add("User", 150);
			this.lstUsers.Columns.Add("Company Admin", 95);
			this.lstUsers.Columns.Add("Payroll Admin", 90);
			this.lstUsers.Columns.Add("Security Groups", 150);
			this.lstUsers.Columns.Add("Job Security", 80);
			this.lstUsers.FullRowSelect = true;
			this.lstUsers.HideSelection = false;
			this.lstUsers.Location = new Point(12, 12);
			this.lstUsers.MultiSelect = false;
			this.lstUsers.Size = new Size(590, 240);
			this.lstUsers.View = View.Details;
			this.lstUsers.SelectedIndexChanged += new EventHandler(this.lstUsers_SelectedIndexChanged);
			for (int index = 0; index < 5; index++)
			{
				this.lblGroup[index] = new Label();
				this.lblGroup[index].Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
				this.lblGroup[index].AutoSize = true;
				this.lblGroup[index].Location = new Point(12, 267 + index * 26);
				this.lblGroup[index].Text = "Group " + (index + 1).ToString();
				this.cmbGroup[index] = new ComboBox();
				this.cmbGroup[index].Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
				this.cmbGroup[index].DropDownStyle = ComboBoxStyle.DropDownList;
				this.cmbGroup[index].Location = new Point(70, 264 + index * 26);
				this.cmbGroup[index].Size = new Size(240, 21);
			}
			this.chkJobSecurity.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.chkJobSecurity.AutoSize = true;
			this.chkJobSecurity.Location = new Point(330, 266);
			this.chkJobSecurity.Text = "Subject to job-level security";
			this.btnSave.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnSave.Location = new Point(446, 366);
			this.btnSave.Size = new Size(75, 23);
			this.btnSave.Text = "&Save";
			this.btnSave.Click += new EventHandler(this.btnSave_Click);
			this.btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnClose.DialogResult = DialogResult.Cancel;
			this.btnClose.Location = new Point(527, 366);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new Size(75, 23);
			this.btnClose.Text = "Close";
			this.btnClose.Click += new EventHandler(this.btnClose_Click);
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = this.btnClose;
			this.ClientSize = new Size(614, 401);
			this.Controls.Add(this.lstUsers);
			this.Controls.AddRange(this.lblGroup);
			this.Controls.AddRange(this.cmbGroup);
			this.Controls.AddRange(new Control[] { this.chkJobSecurity, this.btnSave, this.btnClose });
			this.MinimizeBox = false;
			this.Name = "Frm7_2_2";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "7-2-2 User List";
			this.Load += new EventHandler(this.Frm7_2_2_Load);
			this.ResumeLayout(false);
		}
	}
}
