using System;
using System.Windows.Forms;

namespace ZalriRix.MasterBuilder.Forms.Main
{
	/// <summary>
	/// Shown when My Dashboard closes while security groups exist but dbprps.dshbrd does not yet
	/// name the Executive dashboard, so users other than supervisors cannot open it. Set Security
	/// runs the dashboard's own Security command (its menu security, which then marks dshbrd
	/// Executive); Not Now leaves it as it is.
	/// </summary>
	internal class DashboardSecurity : CodePort.Controls.VbxForm
	{
		private Label lblMessage;
		private Button cmd_Set;
		private Button cmd_Cancel;

		private static DashboardSecurity m_vb6FormDefInstance;

		public static DashboardSecurity DefInstance
		{
			get
			{
				if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
				{
					m_vb6FormDefInstance = new DashboardSecurity();
				}
				return m_vb6FormDefInstance;
			}
			set
			{
				m_vb6FormDefInstance = value;
			}
		}

		public DashboardSecurity()
		{
			InitializeComponent();
		}

		private void cmd_Set_Click(object sender, EventArgs e)
		{
			Close();
			MyDashboard.DefInstance.Mnu_Security_Click(cmd_Set, EventArgs.Empty);
		}

		private void cmd_Cancel_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void InitializeComponent()
		{
			lblMessage = new Label();
			cmd_Set = new Button();
			cmd_Cancel = new Button();
			this.SuspendLayout();
			lblMessage.Location = new System.Drawing.Point(12, 9);
			lblMessage.Name = "lblMessage";
			lblMessage.Size = new System.Drawing.Size(320, 48);
			lblMessage.Text = "Security has not been set for the dashboard, so only supervisors can open it. Set which security groups may open the dashboard now?";
			cmd_Set.Location = new System.Drawing.Point(176, 66);
			cmd_Set.Name = "cmd_Set";
			cmd_Set.Size = new System.Drawing.Size(75, 25);
			cmd_Set.Text = "&Set Security";
			cmd_Set.Click += new EventHandler(cmd_Set_Click);
			cmd_Cancel.DialogResult = DialogResult.Cancel;
			cmd_Cancel.Location = new System.Drawing.Point(257, 66);
			cmd_Cancel.Name = "cmd_Cancel";
			cmd_Cancel.Size = new System.Drawing.Size(75, 25);
			cmd_Cancel.Text = "&Not Now";
			cmd_Cancel.Click += new EventHandler(cmd_Cancel_Click);
			this.AcceptButton = cmd_Set;
			this.CancelButton = cmd_Cancel;
			this.ClientSize = new System.Drawing.Size(344, 103);
			this.Controls.Add(lblMessage);
			this.Controls.Add(cmd_Set);
			this.Controls.Add(cmd_Cancel);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DashboardSecurity";
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Dashboard Security";
			this.ResumeLayout(false);
		}
	}
}
