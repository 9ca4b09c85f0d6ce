/*
 * Window for menu 6-11-9 that sets only its title. It can be reached through the shared default
 * instance.
 */
using ZalriRix.MasterBuilder.CodePort.Controls;

namespace ZalriRix.MasterBuilder.Forms.ProjectManagement
{
	// 6-11-9 (menu 6-11-9; opened by MBMainMenu.Run_Mnu)
	internal partial class Frm6_11_9 : VbxForm
	{
		static private Frm6_11_9 m_vb6FormDefInstance;
		static private bool m_InitializingDefInstance;

		public Frm6_11_9()
			: base()
		{
			if (m_vb6FormDefInstance == null && m_InitializingDefInstance)
			{
				m_vb6FormDefInstance = this;
			}
			this.Text = "6-11-9";
		}

		/// <summary>
		/// Creates a fresh window whenever the held one is missing or disposed. The constructor
		/// registers it only while this getter is running.
		/// </summary>
		public static Frm6_11_9 DefInstance
		{
			get
			{
				if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
				{
					m_InitializingDefInstance = true;
					m_vb6FormDefInstance = new Frm6_11_9();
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
	}
}
