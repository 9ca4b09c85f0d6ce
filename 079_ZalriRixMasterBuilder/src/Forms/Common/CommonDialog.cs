using System.Windows.Forms;
using ZalriRix.MasterBuilder.CodePort.Controls;

namespace ZalriRix.MasterBuilder.Forms.Common
{
	/// <summary>
	/// Holds the shared file open and file save dialogs (IO.FileIO sets them up and shows them);
	/// the window itself is never shown. Closing it lets the next use start with fresh dialogs.
	/// </summary>
	internal class CommonDialog : VbxForm
	{
		private static CommonDialog m_vb6FormDefInstance;
		private static bool m_InitializingDefInstance;

		/// <summary>
		/// The one shared instance, made again once the old one is disposed.
		/// </summary>
		public static CommonDialog DefInstance
		{
			get
			{
				if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
				{
					m_InitializingDefInstance = true;
					m_vb6FormDefInstance = new CommonDialog();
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

		public OpenFileDialog CommonDialog1Open;
		public SaveFileDialog CommonDialog1Save;

		public CommonDialog()
		{
			if (m_vb6FormDefInstance == null && m_InitializingDefInstance)
			{
				m_vb6FormDefInstance = this;
			}
			this.CommonDialog1Open = new OpenFileDialog();
			this.CommonDialog1Save = new SaveFileDialog();
			this.Name = "CommonDialog";
			this.ShowInTaskbar = false;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				this.CommonDialog1Open.Dispose();
				this.CommonDialog1Save.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
