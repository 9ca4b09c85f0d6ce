using ZalriRix.MasterBuilder.CodePort.Controls;

namespace ZalriRix.MasterBuilder.Forms.ProjectManagement
{
	// 6-11-7 Punch Lists
	internal partial class Frm6_11_7 : VbxForm
	{
		/// <summary>
		/// Text boxes by the number the other 6-11 screens use; 6-12 puts the job in number 3.
		/// </summary>
		public VbxTextBox[] Text1 = new VbxTextBox[4];
		private System.Windows.Forms.Label lblJob;

		static private Frm6_11_7 m_vb6FormDefInstance;
		static private bool m_InitializingDefInstance;

		public Frm6_11_7()
			: base()
		{
			if (m_vb6FormDefInstance == null && m_InitializingDefInstance)
			{
				m_vb6FormDefInstance = this;
			}
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.lblJob = new System.Windows.Forms.Label();
			this.Text1[3] = new VbxTextBox();
			this.SuspendLayout();
			this.lblJob.Location = new System.Drawing.Point(12, 15);
			this.lblJob.Size = new System.Drawing.Size(60, 17);
			this.lblJob.Text = "Job";
			this.Text1[3].Location = new System.Drawing.Point(80, 12);
			this.Text1[3].Size = new System.Drawing.Size(120, 20);
			this.Text1[3].Name = "_Text1_3";
			this.ClientSize = new System.Drawing.Size(320, 60);
			this.Controls.Add(this.lblJob);
			this.Controls.Add(this.Text1[3]);
			this.Name = "Frm6_11_7";
			this.Text = "6-11-7 Punch Lists";
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Loads the form without showing it, so a caller can fill Text1 before it is shown.
		/// </summary>
		public void BackgroundLoad()
		{
			this.CreateControl();
		}

		public static Frm6_11_7 DefInstance
		{
			get
			{
				if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
				{
					m_InitializingDefInstance = true;
					m_vb6FormDefInstance = new Frm6_11_7();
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
