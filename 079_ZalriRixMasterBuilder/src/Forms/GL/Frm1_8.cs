using ZalriRix.MasterBuilder.CodePort.Controls;

namespace ZalriRix.MasterBuilder.Forms.GL
{
	// 1-8 General Ledger Setup
	internal partial class Frm1_8 : VbxForm
	{
		/// <summary>
		/// Set by EstimatingDataSetup: the estimating data folder chosen for a general or
		/// subcontractor chart ("HOMEBUILDER" or "REMODELER").
		/// </summary>
		public string BuilderDirectory = string.Empty;
		/// <summary>
		/// Set by EstimatingDataSetup: the framing species chosen ("DF", "SYP", "DFHF", "SPF").
		/// Empty means the setup was cancelled and no estimating data is installed.
		/// </summary>
		public string LmbrSpcs = string.Empty;
		/// <summary>
		/// Set by EstimatingDataSetup: 1 or 2 for the cost code scheme chosen.
		/// </summary>
		public int CostCodeType = 0;

		static private Frm1_8 m_vb6FormDefInstance;
		static private bool m_InitializingDefInstance;

		public Frm1_8()
			: base()
		{
			if (m_vb6FormDefInstance == null && m_InitializingDefInstance)
			{
				m_vb6FormDefInstance = this;
			}
			InitializeComponent();
			this.Text = "1-8 General Ledger Setup";
		}

		public static Frm1_8 DefInstance
		{
			get
			{
				if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
				{
					m_InitializingDefInstance = true;
					m_vb6FormDefInstance = new Frm1_8();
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
