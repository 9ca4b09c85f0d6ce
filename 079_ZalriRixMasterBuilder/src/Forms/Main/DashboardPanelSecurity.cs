/*
 * Loads and saves the group list for one dashboard area each time the window is shown. The
 * VisibleChanged handler reads the area's current dshscr rows, then lists every grplst group with
 * its description and ticks the ones found. OK replaces the area's rows with one row per ticked
 * group, inside a single transaction. SecurityGroup carries each group's number, so ticked items
 * can be saved without parsing their text.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using NorveTor.SQL;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.Data;

namespace ZalriRix.MasterBuilder.Forms.Main
{
	/// <summary>
	/// Lets a supervisor choose the security groups (grplst) whose members may add the dashboard
	/// panels of one area. The choice is kept in dshscr as one row per group (dshgrp = the area's
	/// search index, scrgrp = the group), which DashboardPanelManager.PanelGroupSecurityAccessGranted
	/// reads; an area with no rows is open to everyone. The caller sets PreviewPanelDisplayName and
	/// PreviewPanelSearchIndex before each showing, as one instance serves all areas.
	/// </summary>
	internal class DashboardPanelSecurity : CodePort.Controls.VbxForm
	{
		private Label lblGroups;
		private CheckedListBox lstGroups;
		private Button cmd_OK;
		private Button cmd_Cancel;

		public string PreviewPanelDisplayName = string.Empty;
		public int PreviewPanelSearchIndex;

		private static DashboardPanelSecurity m_vb6FormDefInstance;

		public static DashboardPanelSecurity DefInstance
		{
			get
			{
				if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
				{
					m_vb6FormDefInstance = new DashboardPanelSecurity();
				}
				return m_vb6FormDefInstance;
			}
			set
			{
				m_vb6FormDefInstance = value;
			}
		}

		public DashboardPanelSecurity()
		{
			InitializeComponent();
		}

		private void DashboardPanelSecurity_VisibleChanged(object sender, EventArgs e)
		{
			// VisibleChanged also fires on hiding, so only the showing pass reloads.
			if (!Visible)
				return;
			this.Text = PreviewPanelDisplayName + " Dashboard Security";
			lstGroups.Items.Clear();
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				// Collected before the list is filled, so each group can be ticked as it is added.
				List<decimal> allowedGroups = new List<decimal>();
				using (Command command = connection.CreateCommand())
				{
					command.SetParameter("dshgrp", PreviewPanelSearchIndex);
					foreach (DataRow row in command.FillTable("Select scrgrp From dshscr Where dshgrp = @dshgrp").Rows)
						allowedGroups.Add(Convert.ToDecimal(row[0]));
				}
				using (Command command = connection.CreateCommand())
				{
					foreach (DataRow row in command.FillTable("Select recnum From grplst Order By recnum").Rows)
					{
						decimal group = Convert.ToDecimal(row[0]);
						// Dbs_Red_Dsc runs once per group on the same connection. Items show as
						// "number - description"; group 3 with description Office appears as "3 -
						// Office".
						int index = lstGroups.Items.Add(new SecurityGroup(group, DBFunctions.Dbs_Red_Dsc(connection, "grplst", group.ToString())));
						lstGroups.SetItemChecked(index, allowedGroups.Contains(group));
					}
				}
			}
		}

		private void cmd_OK_Click(object sender, EventArgs e)
		{
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				try
				{
					using (Transaction transaction = connection.BeginTransaction())
					{
						// Every row for this area is deleted before the ticked ones are added, so
						// unticked groups drop out. With nothing ticked, the area ends with no
						// rows and is open to everyone.
						MiddleMan.DeleteRecordNoFailure(transaction, "dshscr", PreviewPanelSearchIndex.ToString(), "dshgrp");
						foreach (SecurityGroup group in lstGroups.CheckedItems)
						{
							List<RecordDataInfo> recData = new List<RecordDataInfo>();
							recData.Add(new RecordDataInfo("dshgrp", PreviewPanelSearchIndex.ToString()));
							recData.Add(new RecordDataInfo("scrgrp", group.Number.ToString()));
							MiddleMan.AddNewChildRecord(transaction, "dshscr", recData);
						}
						// The delete and the inserts are committed together, only after every
						// insert returns.
						transaction.Commit();
					}
				}
				catch (NorveTor.SQL.Exceptions.SQLException ex)
				{
					Sage.Diagnostics.Log.Exception(ex, "", "");
					UserMessages.MessageStrings.ShowSQLErrorMessage(ex.Message);
					// Returns without closing, so the user can try again or cancel.
					return;
				}
			}
			Close();
		}

		private void cmd_Cancel_Click(object sender, EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Holds one group's number and description. ToString supplies the text the CheckedListBox
		/// shows.
		/// </summary>
		private class SecurityGroup
		{
			public SecurityGroup(decimal number, string description)
			{
				Number = number;
				Description = description;
			}

			public decimal Number { get; private set; }
			public string Description { get; private set; }

			public override string ToString()
			{
				return Number.ToString() + " - " + Description;
			}
		}

		private void InitializeComponent()
		{
			lblGroups = new Label();
			lstGroups = new CheckedListBox();
			cmd_OK = new Button();
			cmd_Cancel = new Button();
			this.SuspendLayout();
			lblGroups.Location = new System.Drawing.Point(12, 9);
			lblGroups.Name = "lblGroups";
			lblGroups.Size = new System.Drawing.Size(320, 32);
			lblGroups.Text = "Security groups that may add these dashboard panels (none checked: everyone):";
			lstGroups.CheckOnClick = true;
			lstGroups.Location = new System.Drawing.Point(12, 44);
			lstGroups.Name = "lstGroups";
			lstGroups.Size = new System.Drawing.Size(320, 199);
			lstGroups.TabIndex = 0;
			cmd_OK.Location = new System.Drawing.Point(176, 252);
			cmd_OK.Name = "cmd_OK";
			cmd_OK.Size = new System.Drawing.Size(75, 25);
			cmd_OK.TabIndex = 1;
			cmd_OK.Text = "OK";
			cmd_OK.Click += new EventHandler(cmd_OK_Click);
			cmd_Cancel.Location = new System.Drawing.Point(257, 252);
			cmd_Cancel.Name = "cmd_Cancel";
			cmd_Cancel.Size = new System.Drawing.Size(75, 25);
			cmd_Cancel.TabIndex = 2;
			cmd_Cancel.Text = "Cancel";
			cmd_Cancel.Click += new EventHandler(cmd_Cancel_Click);
			this.AcceptButton = cmd_OK;
			this.CancelButton = cmd_Cancel;
			this.ClientSize = new System.Drawing.Size(344, 289);
			this.Controls.Add(lblGroups);
			this.Controls.Add(lstGroups);
			this.Controls.Add(cmd_OK);
			this.Controls.Add(cmd_Cancel);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DashboardPanelSecurity";
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Dashboard Security";
			this.VisibleChanged += new EventHandler(DashboardPanelSecurity_VisibleChanged);
			this.ResumeLayout(false);
		}
	}
}
