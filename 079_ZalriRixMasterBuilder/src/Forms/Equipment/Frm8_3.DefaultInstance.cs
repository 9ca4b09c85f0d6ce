using ZalriRix.MasterBuilder.CodePort.Controls;

namespace ZalriRix.MasterBuilder.Forms.Equipment
{
	// 8-3 Equipment: the default instance the menu opens, as every entry screen has it.
	internal partial class Frm8_3 : VbxForm
	{
		static private Frm8_3 m_vb6FormDefInstance;

		public static Frm8_3 DefInstance
		{
			get
			{
				if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
				{
					m_vb6FormDefInstance = new Frm8_3();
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
