/*
 * Gives the 9-7 form a lazily created shared default instance, which is built again whenever the
 * previous one is null or disposed.
 */
using ZalriRix.MasterBuilder.CodePort.Controls;

namespace ZalriRix.MasterBuilder.Forms.Estimating
{
	// 9-7 (menu 9-7; opened by MBMainMenu.Run_Mnu and from 6-12)
	internal partial class Frm9_7 : VbxForm
	{
		static private Frm9_7 m_vb6FormDefInstance;
		static private bool m_InitializingDefInstance;

		public Frm9_7()
			: base()
		{
			// Only a construction started by the DefInstance getter registers itself here, so
			// forms created with new elsewhere stay separate instances.
			if (m_vb6FormDefInstance == null && m_InitializingDefInstance)
			{
				m_vb6FormDefInstance = this;
			}
			this.Text = "9-7";
		}

		public static Frm9_7 DefInstance
		{
			get
			{
				if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
				{
					m_InitializingDefInstance = true;
					m_vb6FormDefInstance = new Frm9_7();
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
