using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using NorveTor.SQL;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.Messaging;
using ZalriRix.StringUtilities;

namespace ZalriRix.MasterBuilder.Forms.Common
{
	/// <summary>
	/// The query window of the record screens' Find menu. It lists the queries saved in qrylst for
	/// the table named in GlobalConstants.DlgTxt, makes or changes one through
	/// DBFunctions.Dbs_New_Qry, and runs the chosen one into the shared grid (GridForm), which shows
	/// its drill-down button when GlobalConstants.QGrdDrill is 1. A desktop query shortcut runs a
	/// query straight through RunTheQuery.
	/// </summary>
	internal class Queries : VbxForm
	{
		private static Queries m_vb6FormDefInstance;
		private static bool m_InitializingDefInstance;

		/// <summary>
		/// The one shared window, made again once the old one is disposed.
		/// </summary>
		public static Queries DefInstance
		{
			get
			{
				if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
				{
					m_InitializingDefInstance = true;
					m_vb6FormDefInstance = new Queries();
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

		public static bool HasInstance()
		{
			return m_vb6FormDefInstance != null && m_vb6FormDefInstance.HasDefInstance;
		}

		/// <summary>
		/// Set by RunTheQuery when the shortcut's query no longer exists and the user lets the
		/// shortcut go.
		/// </summary>
		public bool DeleteShortcut { get; private set; }

		/// <summary>The values of the last query run, by the @name its text (GlobalConstants.DlgTxt) gives them.</summary>
		public Dictionary<string, object> QueryParameters { get; private set; } = new Dictionary<string, object>();

		private string _tableName = string.Empty;
		private bool _drillDown;

		private ListBox lstQueries;
		private Button btnRun;
		private Button btnNew;
		private Button btnChange;
		private Button btnClose;

		public Queries()
		{
			if (m_vb6FormDefInstance == null && m_InitializingDefInstance)
			{
				m_vb6FormDefInstance = this;
			}
			this.InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.lstQueries = new ListBox();
			this.btnRun = new Button();
			this.btnNew = new Button();
			this.btnChange = new Button();
			this.btnClose = new Button();
			this.SuspendLayout();

			this.lstQueries.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.lstQueries.IntegralHeight = false;
			this.lstQueries.Location = new Point(8, 8);
			this.lstQueries.Name = "lstQueries";
			this.lstQueries.Size = new Size(328, 240);
			this.lstQueries.TabIndex = 0;
			this.lstQueries.DoubleClick += new EventHandler(this.btnRun_Click);

			this.btnRun.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnRun.Location = new Point(18, 256);
			this.btnRun.Name = "btnRun";
			this.btnRun.Size = new Size(75, 25);
			this.btnRun.TabIndex = 1;
			this.btnRun.Text = "Run";
			this.btnRun.UseVisualStyleBackColor = true;
			this.btnRun.Click += new EventHandler(this.btnRun_Click);

			this.btnNew.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnNew.Location = new Point(99, 256);
			this.btnNew.Name = "btnNew";
			this.btnNew.Size = new Size(75, 25);
			this.btnNew.TabIndex = 2;
			this.btnNew.Text = "New";
			this.btnNew.UseVisualStyleBackColor = true;
			this.btnNew.Click += new EventHandler(this.btnNew_Click);

			this.btnChange.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnChange.Location = new Point(180, 256);
			this.btnChange.Name = "btnChange";
			this.btnChange.Size = new Size(75, 25);
			this.btnChange.TabIndex = 3;
			this.btnChange.Text = "Change";
			this.btnChange.UseVisualStyleBackColor = true;
			this.btnChange.Click += new EventHandler(this.btnChange_Click);

			this.btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnClose.DialogResult = DialogResult.Cancel;
			this.btnClose.Location = new Point(261, 256);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new Size(75, 25);
			this.btnClose.TabIndex = 4;
			this.btnClose.Text = "Close";
			this.btnClose.UseVisualStyleBackColor = true;

			this.AcceptButton = this.btnRun;
			this.CancelButton = this.btnClose;
			this.ClientSize = new Size(344, 289);
			this.Controls.Add(this.lstQueries);
			this.Controls.Add(this.btnRun);
			this.Controls.Add(this.btnNew);
			this.Controls.Add(this.btnChange);
			this.Controls.Add(this.btnClose);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Queries";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Queries";
			this.Load += new EventHandler(this.Queries_Load);
			this.ResumeLayout(false);
		}

		private void Queries_Load(object sender, EventArgs e)
		{
			FormManager.Frm_Frm_Lod_Lite(this, false);
			// The grid the queries open clears DlgTxt and QGrdDrill, so both are kept here.
			this._tableName = GlobalConstants.DlgTxt;
			this._drillDown = GlobalConstants.QGrdDrill == 1;
			this.Text = "Queries - " + this._tableName;
			this.LoadQueryNames(string.Empty);
		}

		/// <summary>
		/// Makes the grid of a query run from a desktop shortcut show its drill-down button, as the
		/// Find menus do through GlobalConstants.QGrdDrill.
		/// </summary>
		public void EnableDrillDownFromShortCut()
		{
			this._drillDown = true;
		}

		/// <summary>
		/// Runs the query saved under queryName for table tableName into the shared grid. When the
		/// query is gone, the user is asked whether its shortcut is to be removed (DeleteShortcut).
		/// </summary>
		public void RunTheQuery(string tableName, string queryName)
		{
			this.DeleteShortcut = false;
			string sql;
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				sql = BuildQuery(connection, tableName, queryName, this.QueryParameters = new Dictionary<string, object>());
			}
			if (sql.Length == 0)
			{
				this.DeleteShortcut = MBMessageBox.mbMsgBox("The query " + queryName.Trim() + " no longer exists. Do you want to remove its shortcut?", MBMessageBox.mbYesNo) == MBMessageBox.mbYes;
				return;
			}
			GlobalConstants.DlgTxt = sql;
			GlobalConstants.DlgTtl = queryName.Trim();
			GlobalConstants.DlgEdt = 0;
			GlobalConstants.QGrdDrill = this._drillDown ? 1 : 0;
			FormManager.Frm_Shw_Frm(null, 1, "GridForm");
		}

		private void LoadQueryNames(string selectName)
		{
			this.lstQueries.Items.Clear();
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			using (Command command = connection.CreateCommand())
			{
				command.SetParameter("table", this._tableName.Trim().ToUpper());
				using (Reader reader = command.ExecuteQuery("SELECT [qrynme] FROM [qrylst] WHERE UPPER(RTRIM([tblnme])) = @table ORDER BY [qrynme]"))
				{
					while (reader.Read())
					{
						this.lstQueries.Items.Add((reader.GetString(0) ?? string.Empty).TrimEnd());
					}
				}
			}
			int index = selectName.Length > 0 ? this.lstQueries.FindStringExact(selectName.Trim()) : -1;
			if (index < 0 && this.lstQueries.Items.Count > 0)
			{
				index = 0;
			}
			this.lstQueries.SelectedIndex = index;
			this.btnRun.Enabled = this.lstQueries.Items.Count > 0;
			this.btnChange.Enabled = this.lstQueries.Items.Count > 0;
		}

		private void btnRun_Click(object sender, EventArgs e)
		{
			if (this.lstQueries.SelectedItem == null)
			{
				return;
			}
			this.RunTheQuery(this._tableName, this.lstQueries.SelectedItem.ToString());
		}

		private void btnNew_Click(object sender, EventArgs e)
		{
			this.EditQuery(string.Empty);
		}

		private void btnChange_Click(object sender, EventArgs e)
		{
			if (this.lstQueries.SelectedItem == null)
			{
				return;
			}
			this.EditQuery(this.lstQueries.SelectedItem.ToString());
		}

		private void EditQuery(string queryName)
		{
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				if (DBFunctions.Dbs_New_Qry(connection, ref queryName, this._tableName, false) == 0)
				{
					return;
				}
			}
			this.LoadQueryNames(queryName);
		}

		/// <summary>
		/// The select the saved query stands for: its sort fields then its display fields from its
		/// tables, its selection criteria, "Order By" its sort fields and "Group By" its group
		/// fields (the grid splits the Group By off itself). Empty when no such query is saved.
		/// qrylst keeps the display fields in qryfld, the group fields in qrysrt, the sort fields in
		/// qrygrp, the selection fields in qrysel and their criteria in qrycrt (see Dbs_New_Qry).
		/// </summary>
		private static string BuildQuery(Connection connection, string tableName, string queryName, Dictionary<string, object> parameters)
		{
			string tables, display, groups, sorts, selects, criteria;
			using (Command command = connection.CreateCommand())
			{
				command.SetParameter("table", tableName.Trim().ToUpper());
				command.SetParameter("name", queryName.Trim().ToUpper());
				using (Reader reader = command.ExecuteQuery("SELECT [qrytbl], [qryfld], [qrysrt], [qrygrp], [qrysel], [qrycrt] FROM [qrylst] WHERE UPPER(RTRIM([tblnme])) = @table AND UPPER(RTRIM([qrynme])) = @name"))
				{
					if (!reader.Read())
					{
						return string.Empty;
					}
					tables = (reader.GetString(0) ?? string.Empty).Trim();
					display = (reader.GetString(1) ?? string.Empty).Trim();
					groups = (reader.GetString(2) ?? string.Empty).Trim();
					sorts = (reader.GetString(3) ?? string.Empty).Trim();
					selects = (reader.GetString(4) ?? string.Empty).Trim();
					criteria = reader.GetString(5) ?? string.Empty;
				}
			}
			if (tables.Length == 0)
			{
				tables = tableName.Trim();
			}

			// Sort fields that are not displayed lead the field list, as the alerts built from the
			// same wizard do.
			StringBuilder fields = new StringBuilder();
			string list = sorts;
			while (list.Length > 0)
			{
				string field = MBString.Str_Nxt_Str(1, ref list, ",");
				if (field.Length > 0 && !("," + display + ",").Contains("," + field + ","))
				{
					fields.Append(field + ",");
				}
			}
			fields.Append(display);

			StringBuilder sql = new StringBuilder("Select " + fields.ToString().TrimEnd(',') + " From " + tables);
			string where = BuildCriteria(selects, criteria, parameters);
			if (where.Length > 0)
			{
				sql.Append(" Where " + where);
			}
			if (sorts.Length > 0)
			{
				sql.Append(" Order By " + sorts);
			}
			if (groups.Length > 0)
			{
				sql.Append(" Group By " + groups);
			}
			return sql.ToString();
		}

		/// <summary>
		/// The criteria of the selection fields: each field has six parts (and/or, left
		/// parenthesis, comparison, value, second value, right parenthesis), stored with CHR165
		/// between them. A line with no value is left out. Text values are compared upper case with
		/// numbers go through Str_Num_Val; every value goes into parameters under the @name the text gives it.
		/// </summary>
		private static string BuildCriteria(string selects, string criteria, Dictionary<string, object> parameters)
		{
			criteria = criteria.Replace(MBString.CHR165, "\t");
			StringBuilder where = new StringBuilder();
			while (selects.Length > 0)
			{
				string field = MBString.Str_Nxt_Str(1, ref selects, ",");
				string andOr = MBString.Str_Nxt_Str(1, ref criteria, "\t");
				string leftParen = MBString.Str_Nxt_Str(1, ref criteria, "\t");
				string comparison = MBString.Str_Nxt_Str(1, ref criteria, "\t");
				string value1 = MBString.Str_Nxt_Str(1, ref criteria, "\t");
				string value2 = MBString.Str_Nxt_Str(1, ref criteria, "\t");
				string rightParen = MBString.Str_Nxt_Str(1, ref criteria, "\t");

				comparison = comparison.Replace("Not equal", "<>").Replace("Greater or =", ">=").Replace("Less or =", "<=")
					.Replace("Equal", "=").Replace("Greater", ">").Replace("Less", "<");
				if (comparison.EndsWith(" Zero"))
				{
					comparison = comparison.Replace(" Zero", string.Empty);
					value1 = "0";
				}
				if (value1.Trim().Length == 0 || (comparison == "Between" && value2.Trim().Length == 0))
				{
					continue;
				}

				MiddleMan.FldPrp properties = new MiddleMan.FldPrp();
				MiddleMan.Dbs_Get_Prp_New(ref field, ref properties);
				string test;
				switch (properties.FldTyp)
				{
					case "A":
					case "C":
					case "F":
					case "G":
					case "I":
					case "P":
					case "R":
					case "S":
					case "T":
					case "Z":
					case "Y":
						string text = properties.FldTyp == "Y" ? value1.Trim().Substring(0, 1) : value1.Trim().TrimEnd('*');
						text = text.ToUpper();
						if (comparison == "Contains")
						{
							test = field + " $ " + AddParameter(parameters, text);
						}
						else if (comparison == "Between")
						{
							test = "UCase$(" + field + ") Between " + AddParameter(parameters, text) + " AND " + AddParameter(parameters, value2.Trim().ToUpper());
						}
						else
						{
							test = "UCase$(" + field + ") " + comparison + " " + AddParameter(parameters, text);
						}
						break;
					case "D":
						test = comparison == "Between"
							? field + " Between " + AddParameter(parameters, DateValue(value1)) + " AND " + AddParameter(parameters, DateValue(value2))
							: field + " " + comparison + " " + AddParameter(parameters, DateValue(value1));
						break;
					default:
						test = comparison == "Between"
							? field + " Between " + AddParameter(parameters, MBString.Str_Num_Val(value1)) + " AND " + AddParameter(parameters, MBString.Str_Num_Val(value2))
							: field + " " + comparison + " " + AddParameter(parameters, MBString.Str_Num_Val(value1));
						break;
				}
				if (where.Length > 0)
				{
					where.Append(" " + (andOr.Trim().Length > 0 ? andOr.Trim() : "And") + " ");
				}
				where.Append(leftParen.Trim() + test + rightParen.Trim());
			}
			return where.ToString();
		}

		/// <summary>Adds a criteria value as the next parameter and gives its @name for the query text.</summary>
		private static string AddParameter(Dictionary<string, object> parameters, object value)
		{
			string name = "@q" + parameters.Count.ToString();
			parameters[name] = value;
			return name;
		}

		/// <summary>
		/// A criteria date; text that is no date gives DBNull, so it matches nothing rather than
		/// reaching the query as it stands.
		/// </summary>
		private static object DateValue(string value)
		{
			DateTime date;
			return DateTime.TryParse(value.Trim(), out date) ? date.Date : DBNull.Value;
		}
	}
}
