using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.StringUtilities;

namespace ZalriRix.MasterBuilder.Forms.Estimating
{
	// 9-5 Takeoffs: opened from the menu when no takeoff is given; sends a drilled-down takeoff to 9-5.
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
			this.Name = "TakeoffLaunch";
			this.Text = "9-5 Takeoffs";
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
