using System;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Extensions;

namespace ZalriRix.MasterBuilder.Forms.AP 
{
	public class Frm4_5 : ZalriRix.MasterBuilder.Forms.Common.BratalinSelector
	{
		private static Frm4_5 m_vb6FormDefInstance;
		private static bool m_InitializingDefInstance;
		private System.ComponentModel.IContainer components; //required by the Windows Form Designer
		private void Frm4_5_Load(Object eventSender, EventArgs eventArgs)
		{
			this.HelpContextID = 18030;
			HideStateSelector();
			SuppressPayrollSecurityWarning = true; // Issue#: 18442436
			if (MasterBuilder.AppInit.GateKeeper.GetProductEdition() == BusinessLogic.ProductEdition.Master)
			{
				Text = "4-5 Vendor T5018 Forms and eFiling by Bratalin®";
			}
			formBasicCaption = Text;
			ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Frm_Lod_Lite(this);
			Height -= ClientRectangle.Height;
			Height += btnHistory.Bottom + btnHistory.Left;
			Width = lblDesc.Left + lblDesc.Width + btnHistory.Left + (Width - ClientSize.Width);
			lstBratalinForms.Height = groupBox1.Bottom -  lstBratalinForms.Top + lstBratalinForms.ItemHeight;
			groupBox1.Top = lstBratalinForms.Bottom - groupBox1.Height;
			AlignLabels();
			toolStripSeparator1.Available = false;
			mnu_PayrollCalcMapper.Available = false;
			Mnu_ReduceFringeByOffset.Available = false;
			this.historyFilter = ZalriRix.IxteDex.eHistoryFilter.FilingEvents;

			// The product edition is driving the country because it is easier and less ambiguous
			// than two vague codes exposed by the web site, where one of the codes can simply mean
			// whether the user's account is authorized for US or for Canada.
			// PRODBETA-29507.
			if (MasterBuilder.AppInit.GateKeeper.GetProductEdition() == BusinessLogic.ProductEdition.Professional)
			{
				selectedForms = formReader.GetFederal1099Forms(IxteDex.BratalinFormsReader.Country.US);
			}
			else if (MasterBuilder.AppInit.GateKeeper.GetProductEdition() == BusinessLogic.ProductEdition.Master)
				{
					selectedForms = formReader.GetFederal1099Forms(IxteDex.BratalinFormsReader.Country.CA);
				}
			bool displayCountry = true; //#PRODBETA-26937
			DisplaySelectedForms(displayCountry);
			btnRunReport.Enabled = true;

            //done as last in this form
            ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Frm_Dft(this);
			this.WindowState = ZalriRix.MasterBuilder.UIManagement.FormManager.GetDefaultWindowState(this);

		}
		public static Frm4_5 DefInstance
		{
			get
			{
				if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
				{
					m_InitializingDefInstance = true;
					m_vb6FormDefInstance = new Frm4_5();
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
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		
		public Frm4_5()
		{
			if (m_vb6FormDefInstance == null)
			{
				if (m_InitializingDefInstance)
				{
					m_vb6FormDefInstance = this;
				}
				else
				{
					try
					{
						if(System.Reflection.Assembly.GetExecutingAssembly().EntryPoint.DeclaringType == GetType())
						{
							m_vb6FormDefInstance = this;
						}
					}
					catch (Exception ex)
					{
						Sage.Diagnostics.Log.Exception(ex);
					}
				}
			}
			//This call is required by the Windows Form Designer.
			InitializeComponent();
		}
		//NOTE: The following procedure is required by the Windows Form Designer
		//It can be modified using the Windows Form Designer.
		//Do not modify it using the code editor.
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Frm4_5));
            this.pnlPeriodPanel.SuspendLayout();
            this.pnlDateRangePanel.SuspendLayout();
            this.pnlStateSelectorPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnRunReport
            // 
            this.btnRunReport.Margin = new System.Windows.Forms.Padding(2);
            // 
            // Frm4_5
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(553, 294);
            this.Icon = global::ZalriRix.MasterBuilder.Properties.Resources.ProductIcon;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "Frm4_5";
            this.Text = "4-5 Vendor 1099 Forms and eFiling by Bratalin®";
            this.Load += new System.EventHandler(this.Frm4_5_Load);
            this.pnlPeriodPanel.ResumeLayout(false);
            this.pnlDateRangePanel.ResumeLayout(false);
            this.pnlDateRangePanel.PerformLayout();
            this.pnlStateSelectorPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
	}
}
