using System;
using System.Windows.Forms;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.StringUtilities;

namespace ZalriRix.MasterBuilder.Forms.Estimating
{
	// 9-5 Takeoffs: opened from the menu when no takeoff is given; opens 9-5 on the job number
	// entered, on a template chosen from the templates folder or on a new template. Also sends a
	// drilled-down takeoff to 9-5.
	internal partial class TakeoffLaunch : VbxForm
	{
		static private TakeoffLaunch m_vb6FormDefInstance;
		static private bool m_InitializingDefInstance;

		public TakeoffLaunch()
			: base()
		{
			if (m_vb6FormDefInstance == null && m_InitializingDefInstance)
			{
				m_vb6FormDefInstance = this;
			}
			InitializeComponent();
			this.Name = "TakeoffLaunch";
			this.Text = "9-5 Takeoffs";
		}

		private void TakeoffLaunch_Load(object sender, EventArgs e)
		{
			FormManager.Frm_Frm_Lod_Lite(this);
			lstTemplates.Items.Clear();
			foreach (string entry in ZalriRix.MasterBuilder.IO.FileIO.GetTakeoffTemplateFileList(ZalriRix.PathUtilities.PathHelper.CompanyTakeoffTemplatesFolder))
			{
				TakeoffTemplate template = new TakeoffTemplate(entry);
				ListViewItem item = new ListViewItem(template.Name);
				item.SubItems.Add(template.Date);
				item.SubItems.Add(template.User);
				lstTemplates.Items.Add(item);
			}
			btnOpenTemplate.Enabled = lstTemplates.Items.Count > 0;
		}

		private void txtJob_KeyDown(object sender, KeyEventArgs e)
		{
			// F5 looks the job up, as the job number box of 9-5 does.
			int changes = 0;
			FormManager.Frm_Key_Dwn(txtJob, (int)e.KeyCode, (int)e.KeyData / 65536, ref changes);
		}

		private void btnOpenTakeoff_Click(object sender, EventArgs e)
		{
			decimal job = MBString.Str_Num_Val(txtJob.Text);
			if (job <= 0)
			{
				FormManager.Frm_Set_Fcs(txtJob);
				return;
			}
			// A job without a takeoff yet starts one; the job itself must exist and be open to
			// the user.
			using (NorveTor.SQL.Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
			{
				if (!ZalriRix.DataAccess.MiddleMan.RecordExists(connection, "actrec", job.ToString(), "recnum"))
				{
					ZalriRix.Messaging.MBMessageBox.mbMsgBox("Job number " + job.ToString() + " was not found.");
					return;
				}
			}
			if (!ZalriRix.DataAccess.JobSecurity.HasAccessToJobRecord(job))
			{
				ZalriRix.Messaging.MBMessageBox.mbMsgBox("You don't have security access to this job.");
				return;
			}
			Hide();
			Frm9_5.DefInstance.isReturningJobFromLaunchWindow = true;
			Send_To_Tkf(job.ToString(), false);
			Close();
		}

		private void btnOpenTemplate_Click(object sender, EventArgs e)
		{
			if (lstTemplates.SelectedItems.Count == 0)
			{
				return;
			}
			string name = lstTemplates.SelectedItems[0].Text;
			Hide();
			Frm9_5.DefInstance.BackgroundLoad();
			Frm9_5.DefInstance.isReturningTemplateFromLaunchWindow = true;
			Frm9_5.DefInstance.LoadTemplate(name);
			FormManager.Frm_Shw_Frm(Frm9_5.DefInstance, 0);
			Close();
		}

		private void btnNewTemplate_Click(object sender, EventArgs e)
		{
			Hide();
			Frm9_5.DefInstance.BackgroundLoad();
			Frm9_5.DefInstance.isReturningTemplateFromLaunchWindow = true;
			Frm9_5.DefInstance.NewTemplate();
			FormManager.Frm_Shw_Frm(Frm9_5.DefInstance, 0);
			Close();
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			Close();
		}

		public static TakeoffLaunch DefInstance
		{
			get
			{
				if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
				{
					m_InitializingDefInstance = true;
					m_vb6FormDefInstance = new TakeoffLaunch();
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

		/// <summary>
		/// Non-zero (-1) when the takeoff record exists and the user may open its job; 0 otherwise,
		/// with the reason shown when showMessage is set. The same checks as the 9-5 menu entry.
		/// </summary>
		public int Vld_Usr_Edt(NorveTor.SQL.Connection connection, string takeoffNumber, bool showMessage)
		{
			decimal recnum = MBString.Str_Num_Val(takeoffNumber);
			if (recnum == decimal.Zero)
			{
				return 0;
			}
			if (!ZalriRix.DataAccess.MiddleMan.RecordExists(connection, "ptotkf", recnum.ToString(), "recnum"))
			{
				if (showMessage)
				{
					ZalriRix.Messaging.MBMessageBox.mbMsgBox("A takeoff for job number " + recnum.ToString() + " was not found.");
				}
				return 0;
			}
			if (!ZalriRix.DataAccess.JobSecurity.HasAccessToJobRecord(recnum))
			{
				if (showMessage)
				{
					ZalriRix.Messaging.MBMessageBox.mbMsgBox("You don't have security access to this job.");
				}
				return 0;
			}
			return -1;
		}

		/// <summary>
		/// Opens the takeoff in 9-5: loads the form in the background, puts the takeoff number in its
		/// first box, then shows it (modal when modal is set).
		/// </summary>
		public void Send_To_Tkf(string takeoffNumber, bool modal)
		{
			Frm9_5.DefInstance.BackgroundLoad();
			Frm9_5.DefInstance.Text1[0].Text = MBString.Str_Num_Val(takeoffNumber).ToString();
			FormManager.Frm_Shw_Frm(Frm9_5.DefInstance, modal ? 1 : 0);
		}
	}
}
