/*
 * Lets the current user pick which job menu entries appear in their menu. Load lists every mnudat
 * row with jobmnu = 1 as a checkbox item carrying its DataRow in Tag, checked when the user
 * already has a matching jobmnu row or has none at all. OK and Default both go through SaveChoice,
 * which in one transaction deletes the user's jobmnu rows and, for OK, inserts one per checked
 * entry; the window closes only when that succeeds.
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
using ZalriRix.StringUtilities;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.UserMessages;

namespace ZalriRix.MasterBuilder.Forms.ProjectManagement
{
	/// <summary>
	/// Chooses the entries of the current user's 6-12 Project Work Center menu. The entries
	/// offered are the job menu items (MnuDat where JobMnu = 1); the user's choice is kept in jobmnu
	/// (userid padded to 128, Menu_1..Menu_3, MnuDsc), the rows LoadTree reads before falling back
	/// to the full list. Default removes the user's rows, so the full list shows again.
	/// </summary>
	internal class CustomizeProjectWorkCenterMenu : VbxForm
	{
		private static CustomizeProjectWorkCenterMenu m_DefInstance;

		private ListView list;
		private Button btnDefault;
		private Button btnOK;
		private Button btnCancel;

		public CustomizeProjectWorkCenterMenu()
		{
			InitializeComponent();
		}

		public static CustomizeProjectWorkCenterMenu DefInstance
		{
			get
			{
				if (m_DefInstance == null || m_DefInstance.IsDisposed)
				{
					m_DefInstance = new CustomizeProjectWorkCenterMenu();
				}
				return m_DefInstance;
			}
			set { m_DefInstance = value; }
		}

		private void InitializeComponent()
		{
			this.list = new ListView();
			this.btnDefault = new Button();
			this.btnOK = new Button();
			this.btnCancel = new Button();
			this.SuspendLayout();

			this.list.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.list.Location = new Point(12, 12);
			this.list.Size = new Size(400, 360);
			this.list.View = View.Details;
			this.list.CheckBoxes = true;
			this.list.FullRowSelect = true;
			this.list.HeaderStyle = ColumnHeaderStyle.Nonclickable;
			this.list.Columns.Add("Menu Entry", 370, HorizontalAlignment.Left);

			this.btnDefault.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.btnDefault.Location = new Point(12, 382);
			this.btnDefault.Size = new Size(75, 23);
			this.btnDefault.Text = "&Default";
			this.btnDefault.Click += new EventHandler(this.btnDefault_Click);
			this.btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnOK.Location = new Point(256, 382);
			this.btnOK.Size = new Size(75, 23);
			this.btnOK.Text = "OK";
			this.btnOK.Click += new EventHandler(this.btnOK_Click);
			this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnCancel.Location = new Point(337, 382);
			this.btnCancel.Size = new Size(75, 23);
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += (s, e) => this.Close();

			this.CancelButton = this.btnCancel;
			this.ClientSize = new Size(424, 417);
			this.Controls.AddRange(new Control[] { list, btnDefault, btnOK, btnCancel });
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Customize Project Work Center Menu";
			this.Load += new EventHandler(this.CustomizeProjectWorkCenterMenu_Load);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Load and SaveChoice both use this padded value, so rows written by one are found by the
		/// other.
		/// </summary>
		private static string UserKey
		{
			get { return MBString.Str_Pad_Wrd(GlobalConstants.CurUsr, 128, false); }
		}

		private void CustomizeProjectWorkCenterMenu_Load(object sender, EventArgs e)
		{
			list.Items.Clear();
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			using (Command command = connection.CreateCommand())
			{
				DataTable entries = command.FillTable("Select menu_1, menu_2, menu_3, mnudsc From mnudat Where jobmnu = 1 Order By menu_1, menu_2, menu_3");
				command.SetParameter("@userid", UserKey);
				DataTable chosen = command.FillTable("Select menu_1, menu_2, menu_3 From jobmnu Where userid = @userid");
				HashSet<string> chosenKeys = new HashSet<string>();
				foreach (DataRow row in chosen.Rows)
				{
					chosenKeys.Add(EntryKey(row));
				}
				foreach (DataRow row in entries.Rows)
				{
					ListViewItem item = new ListViewItem(Convert.ToString(row["mnudsc"]).Trim());
					// The row kept in Tag is what btnOK_Click hands to SaveChoice, so the saved
					// values come straight from mnudat.
					item.Tag = row;
					// With no choice of the user's own, every entry shows, as LoadTree does.
					item.Checked = chosenKeys.Count == 0 || chosenKeys.Contains(EntryKey(row));
					list.Items.Add(item);
				}
			}
		}

		/// <summary>
		/// Joins the trimmed menu levels, so menu_1 '5', menu_2 '2' and menu_3 '1' give '5.2.1',
		/// and padded and unpadded copies of the same entry still match.
		/// </summary>
		private static string EntryKey(DataRow row)
		{
			return Convert.ToString(row["menu_1"]).Trim() + "." + Convert.ToString(row["menu_2"]).Trim() + "." + Convert.ToString(row["menu_3"]).Trim();
		}

		private void btnDefault_Click(object sender, EventArgs e)
		{
			if (SaveChoice(null))
			{
				this.Close();
			}
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			List<DataRow> entries = new List<DataRow>();
			foreach (ListViewItem item in list.CheckedItems)
			{
				entries.Add((DataRow)item.Tag);
			}
			// Saving nothing would delete the user's rows and so bring back the full list, the
			// same as Default, so an empty choice is refused here.
			if (entries.Count == 0)
			{
				MBMessageBox.mbMsgBox("You need to check at least one menu entry.");
				return;
			}
			if (SaveChoice(entries))
			{
				this.Close();
			}
		}

		/// <summary>Replaces the user's rows with the entries given; none given leaves the default.</summary>
		private bool SaveChoice(List<DataRow> entries)
		{
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				try
				{
					using (Transaction transaction = connection.BeginTransaction())
					{
						using (Command command = transaction.CreateCommand())
						{
							command.SetParameter("@userid", UserKey);
							// Deleting first makes the save a replacement, so entries unchecked
							// since the last save go away; with null nothing is inserted and the
							// user is back on the default.
							command.ExecuteNonQuery("Delete From jobmnu Where userid = @userid");
						}
						if (entries != null)
						{
							foreach (DataRow entry in entries)
							{
								List<RecordDataInfo> record = new List<RecordDataInfo>();
								record.Add(new RecordDataInfo("userid", UserKey));
								record.Add(new RecordDataInfo("menu_1", Convert.ToString(entry["menu_1"]).Trim()));
								record.Add(new RecordDataInfo("menu_2", Convert.ToString(entry["menu_2"]).Trim()));
								record.Add(new RecordDataInfo("menu_3", Convert.ToString(entry["menu_3"]).Trim()));
								record.Add(new RecordDataInfo("mnudsc", Convert.ToString(entry["mnudsc"]).Trim()));
								string newId;
								MiddleMan.AddNewParentRecord(transaction, "jobmnu", record, out newId);
							}
						}
						// The delete and the inserts are committed together here; an SQLException
						// before this point skips the commit.
						transaction.Commit();
					}
				}
				catch (SQLException ex)
				{
					// The error is logged and shown, and false keeps the window open so the user
					// can try again.
					Log.Exception(ex, "", "");
					MessageStrings.ShowSQLErrorMessage(ex.Message);
					return false;
				}
			}
			return true;
		}
	}
}
