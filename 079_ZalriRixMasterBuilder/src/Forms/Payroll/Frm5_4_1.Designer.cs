using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Sage.Diagnostics;
using ZalriRix.BusinessLogic;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.UIManagement;

namespace ZalriRix.MasterBuilder.Forms.Payroll
{
	public class Frm5_4_1 : BratalinSelector
	{
		private static Frm5_4_1 m_vb6FormDefInstance;

		private static bool m_InitializingDefInstance;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		// +++++ Payroll Prog 5-4-1 ++
		private void Frm5_4_1_Load(System.Object sender, System.EventArgs e)
		{
			//- INC3238684 Replaced legacy HelpContext property with locally-enumerated constant so HelpViewer can use HelpId
			this.HelpContextID = 5650;
			pnlStateSelectorPanel.Visible = false;

			// Move the AORC controls where the state selector panel used to live:
			lstBratalinForms.Top -= pnlStateSelectorPanel.Height;
			lstBratalinForms.Height += pnlStateSelectorPanel.Height;
			lblDesc.Top -= pnlStateSelectorPanel.Height;
			lblDesc.Height += pnlStateSelectorPanel.Height;
			formBasicCaption = this.Text;
			FormManager.Frm_Frm_Lod_Lite(this);

			AlignLabels();
			this.toolStripSeparator1.Available = false;
			this.mnu_PayrollCalcMapper.Available = false;
			this.Mnu_ReduceFringeByOffset.Available = false;
			historyFilter = ZalriRix.IxteDex.eHistoryFilter.FILTER_GENERICPROD_FORM;
			if (GateKeeper.GetProductEdition() == ProductEdition.Up)
			{
				selectedForms = formReader.GetFederalPayrollForms(ZalriRix.IxteDex.BratalinFormsReader.Country.UnitedStates);
			}
			else if (GateKeeper.GetProductEdition() == ProductEdition.Canada)
			{
				selectedForms = formReader.GetFederalPayrollForms(ZalriRix.IxteDex.BratalinFormsReader.Country.Canada);
				hasROEReportInList = true;
			}
			bool displaySelectedForms_2 = false;
			DisplaySelectedForms(displaySelectedForms_2);
            

            // Since there are no state selectors on the form anymore, the form can resize for the AORC selector list.
            // (Increase form height to fit the lstBratalinForms list view contents)
            int newHeight = (lstBratalinForms.ItemHeight * (lstBratalinForms.Items.Count + 2)) - lstBratalinForms.Height;
            if (newHeight > 0)
            {
                lstBratalinForms.Height = lstBratalinForms.ItemHeight * (lstBratalinForms.Items.Count + 2);
                lblDesc.Height += newHeight / 2; // Keep the description box the same size vertically, plus space for description of list items
                groupBox1.Top = lblDesc.Bottom + lstBratalinForms.Left;
                groupBox1.Height = (lstBratalinForms.Bottom - groupBox1.Top) + 2;
                btnHistory.Top = lstBratalinForms.Bottom + (lstBratalinForms.Left * 3 / 2);
                btnRunReport.Top = btnHistory.Top;
            }
            this.Height = (this.Height - this.ClientRectangle.Height) + btnHistory.Top + btnHistory.Height + btnHistory.Left;
            // Add spacing to the left of the description box to also center it
            // Resize form to fit everything
            this.Width = lblDesc.Left + lblDesc.Width + btnHistory.Left + (this.Width - this.ClientSize.Width);
            btnRunReport.Enabled = true;
            FormManager.Frm_Frm_Dft(this);
            this.WindowState = FormManager.GetDefaultWindowState(this);
		}
		// 5-4-1 end

		public static Frm5_4_1 DefInstance
		{
			get
			{
				if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
				{
					m_InitializingDefInstance = true;
					m_vb6FormDefInstance = new Frm5_4_1();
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
				if ((components != null))
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		public Frm5_4_1() : base()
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
						// work around the class initialization race between our forms and
						// their VB6 original versions.
						// http://groups.google.com/groups?selm=uEQvxBTXDHA.2240%40TK2MSFTNGP09.phx.gbl
						if (System.Reflection.Assembly.GetExecutingAssembly().EntryPoint.DeclaringType == this.GetType())
						{
							m_vb6FormDefInstance = this;
						}
					}
					catch (System.Exception excep)
					{
						Log.Exception(excep, "", "");
					}
				}
			}

			//This call is required by the Windows Form Designer.
			InitializeComponent();
		}

		//Required by the Windows Form Designer
		//Do not modify it using the code editor.
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Frm5_4_1));
			this.pnlPeriodPanel.SuspendLayout();
			this.pnlDateRangePanel.SuspendLayout();
			this.pnlStateSelectorPanel.SuspendLayout();
			this.SuspendLayout();
			//
			//Frm5_4_1
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(553, 294);
			this.Icon = ZalriRix.MasterBuilder.Properties.Resources.ProductIcon;
			this.Name = "Frm5_4_1";
			this.Text = "5-4-1 Federal Tax Forms and eFiling by Bratalin®";
            this.Load += new System.EventHandler(this.Frm5_4_1_Load);
            this.pnlPeriodPanel.ResumeLayout(false);
			this.pnlDateRangePanel.ResumeLayout(false);
			this.pnlDateRangePanel.PerformLayout();
			this.pnlStateSelectorPanel.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
