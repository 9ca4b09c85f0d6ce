using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime;

using ZalriRix.OleServices;
using ZalriRix.HelpViewer;
using ZalriRix.Messaging;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanels.AR;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.Properties;
using ZalriRix.BusinessLogic;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanels;
using ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanels.GL;
using ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanels.Jobs;

namespace ZalriRix.MasterBuilder.Forms.Main
{
	public partial class DashboardPanelSelection : VbxForm
	{
		private DashboardPanelPreviewManager _previewManager;
		
		/// <summary>
		/// Callers pass the manager by ref, but only the reference is stored, so reassigning the
		/// caller's variable later does not reach this form. Every add, remove and preview handler
		/// below dereferences _previewManager, so this must run before the user can click any
		/// panel.
		/// </summary>
		public void SetPreviewManager(ref DashboardPanelPreviewManager previewManager)
		{
			_previewManager = previewManager;
		}
		
		#region Default Instance
		
		static DashboardPanelSelection m_DefInstance;
		static bool m_InitializingDefInstance;
		
		#endregion

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanels.CashAccountsPreview cashAccountsPreview1;
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage GL;
		private System.Windows.Forms.TabPage Payables;
		private System.Windows.Forms.TabPage Receivables;
		private System.Windows.Forms.TabPage Projects;
		private CodePort.Controls.DashboardPreviewPanels.PayablesPreview payablesPreview1;
		private CodePort.Controls.DashboardPreviewPanels.ReceivablesPreview receivablesPreview1;
		private DoubleBufferPanel glPanel;
		public LinkLabel lblGLSecurity;
		private DoubleBufferPanel payPanel;
		public LinkLabel lblPayableSecurity;
		private DoubleBufferPanel recPanel;
		public LinkLabel lblReceivableSecurity;
		private CodePort.Controls.DashboardPreviewPanels.CashPositionPreview cashPositionPreview1;
		private CodePort.Controls.DashboardPreviewPanels.IncomeFromOperationsPreview incomeFromOperationsPreview1;
		private DoubleBufferPanel doubleBufferPanel1;
		private CodePort.Controls.DashboardPreviewPanels.UnderBilledJobsPreview underBilledJobsPreview1;
		private CodePort.Controls.DashboardPreviewPanels.OutstandingChangeOrdersPreview outstandingChangeOrdersPreview1;
		private CodePort.Controls.DashboardPreviewPanels.IncomeExpenseGraphPreview incomeExpenseGraphPreview1;
		private CodePort.Controls.DashboardPreviewPanels.JobCostsByCostTypePreview jobCostsByCostTypePreview1;
		private CodePort.Controls.DashboardPreviewPanels.DepartmentIncomeExpense departmentIncomeExpense1;
		private CodePort.Controls.DashboardPreviewPanels.GL.ExpenseComparisonPreview expenseComparisonPreview1;
		private CodePort.Controls.DashboardPreviewPanels.GL.IncomeComparisonPreview incomeComparisonPreview1;
		private CodePort.Controls.DashboardPreviewPanels.GL.DeptBudgetActualExpensePreview deptBudgetActualExpensePreview1;
		private CodePort.Controls.DashboardPreviewPanels.GL.DeptBudgetActualIncomePreview deptBudgetActualIncomePreview1;
		private CodePort.Controls.DashboardPreviewPanels.GL.BudgetActualExpensePreview budgetActualExpensePreview1;
		private CodePort.Controls.DashboardPreviewPanels.GL.BudgetActualIncomePreview budgetActualIncomePreview1;
		private CodePort.Controls.DashboardPreviewPanels.Jobs.JobContractBudgetCostToDatePreview jobContractBudgetCostToDatePreview1;
		private CodePort.Controls.DashboardPreviewPanels.Jobs.JobCashFlowToDatePreview jobCashFlowToDatePreview1;
		private CodePort.Controls.DashboardPreviewPanels.Jobs.JobCommittedCostsPreview jobCommittedCostsPreview1;
		private CodePort.Controls.DashboardPreviewPanels.AP.CreditCardAccountsPreview creditCardAccountsPreview1;
		private CodePort.Controls.DashboardPreviewPanels.AR.ReceivablesServicePreview receivablesServicePreview1;
		private CodePort.Controls.DashboardPreviewPanels.AP.TopVendorsPreview topVendorsPreview1;
		private CodePort.Controls.DashboardPreviewPanels.AR.TopCustomersPreview topCustomersPreview1;
		private CodePort.Controls.DashboardPreviewPanels.AR.TopServiceCustomersPreview topServiceCustomersPreview1;
		private CodePort.Controls.DashboardPreviewPanels.AR.TopCustomersByMoneyOwedPreview topCustomersByMoneyOwedPreview1;
		private CodePort.Controls.DashboardPreviewPanels.Jobs.JobTasksTodayPreview jobTasksTodayPreview1;
		private CodePort.Controls.DashboardPreviewPanels.Jobs.JobTasksTomorrowPreview jobTasksTomorrowPreview1;
		private CodePort.Controls.DashboardPreviewPanels.AP.DiscountsAvailablePreview discountsAvailablePreview1;
		private CodePort.Controls.DashboardPreviewPanels.GL.TopExpensesPreview topExpensesPreview1;
        private CodePort.Controls.DashboardPreviewPanels.Jobs.JobRetentionFromPayablesPreview jobRetentionFromPayablesPreview1;
		private CodePort.Controls.DashboardPreviewPanels.Jobs.JobsRetentionFromReceivablesPreview jobsRetentionFromReceivablesPreview1;
        public MenuStrip MainMenu1;
		public ToolStripMenuItem Mnu_Context;
		public ToolStripMenuItem Mnu_Help;
		private CodePort.Controls.DashboardPreviewPanels.AR.TopCustomersByContractPreview topCustomersByContractPreview1;
		private ToolStripMenuItem Mnu_File;
		private CodePort.Controls.DashboardPreviewPanels.AR.JobReceivablesAgingPreview jobReceivablesAgingPreview1;
		public LinkLabel lblJobsSecurity;
		private TabPage Alerts;
		private CodePort.Controls.DashboardPreviewPanels.Alerts.MyAlertsPreview myAlertsPreview1;
        private DoubleBufferPanel doubleBufferPanel2;
        private CodePort.Controls.DashboardPreviewPanels.Jobs.JobHoursOverBudgetPreview jobHoursOverBudgetPreview1;
        private ToolStripMenuItem Mnu_Exit;

        public void DisplaySecurityDenialMessage()
		{
            MBMessageBox.mbMsgBox("You don't have security access to add this dashboard content.");
        }

		/// <summary>
		/// Registers every preview control in _dashboardPreviewPanels, then syncs their add/remove
		/// state. A preview left out of this list never has SetPanelExists called on it, so its
		/// add/remove state is not synced when the form opens. SetAddRemoveButtons runs after the
		/// list is complete, so it sees every panel.
		/// </summary>
		public void SetUpPanels()
		{
			_dashboardPreviewPanels.Add(cashAccountsPreview1);
			_dashboardPreviewPanels.Add(cashPositionPreview1);
			_dashboardPreviewPanels.Add(incomeFromOperationsPreview1);
			_dashboardPreviewPanels.Add(payablesPreview1);
			_dashboardPreviewPanels.Add(receivablesPreview1);
			_dashboardPreviewPanels.Add(underBilledJobsPreview1);
			_dashboardPreviewPanels.Add(outstandingChangeOrdersPreview1);
			_dashboardPreviewPanels.Add(incomeExpenseGraphPreview1);
			_dashboardPreviewPanels.Add(jobCostsByCostTypePreview1);
			_dashboardPreviewPanels.Add(departmentIncomeExpense1);
			_dashboardPreviewPanels.Add(incomeComparisonPreview1);
			_dashboardPreviewPanels.Add(expenseComparisonPreview1);
			_dashboardPreviewPanels.Add(budgetActualIncomePreview1);
			_dashboardPreviewPanels.Add(budgetActualExpensePreview1);
			_dashboardPreviewPanels.Add(deptBudgetActualIncomePreview1);
			_dashboardPreviewPanels.Add(deptBudgetActualExpensePreview1);
			_dashboardPreviewPanels.Add(jobContractBudgetCostToDatePreview1);
			_dashboardPreviewPanels.Add(jobCashFlowToDatePreview1);
			_dashboardPreviewPanels.Add(jobCommittedCostsPreview1);
			_dashboardPreviewPanels.Add(creditCardAccountsPreview1);
            _dashboardPreviewPanels.Add(receivablesServicePreview1);
			_dashboardPreviewPanels.Add(jobReceivablesAgingPreview1);
			_dashboardPreviewPanels.Add(topVendorsPreview1);
			_dashboardPreviewPanels.Add(topCustomersPreview1);
			_dashboardPreviewPanels.Add(topServiceCustomersPreview1);
			_dashboardPreviewPanels.Add(topCustomersByMoneyOwedPreview1);
			_dashboardPreviewPanels.Add(topCustomersByContractPreview1);
			_dashboardPreviewPanels.Add(jobTasksTodayPreview1);
			_dashboardPreviewPanels.Add(jobTasksTomorrowPreview1);
			_dashboardPreviewPanels.Add(discountsAvailablePreview1);
			_dashboardPreviewPanels.Add(topExpensesPreview1);
            _dashboardPreviewPanels.Add(jobsRetentionFromReceivablesPreview1);
			_dashboardPreviewPanels.Add(jobRetentionFromPayablesPreview1);
			_dashboardPreviewPanels.Add(myAlertsPreview1);
			_dashboardPreviewPanels.Add(jobHoursOverBudgetPreview1);
			SetAddRemoveButtons();
			// The per-area security links show only for supervisors; for other users they keep
			// whatever visibility the designer gave them.
			if (Security.IsCurrentUserSupervisor)
			{
				lblGLSecurity.Visible = true;
				lblPayableSecurity.Visible = true;
				lblReceivableSecurity.Visible = true;
				lblJobsSecurity.Visible = true;
			}
		    // Canadian wording for the two retention panels. The matching Canadian images are set
		    // separately in the Load handler, so a change to one edition rule needs the other kept
		    // in step.
		    if (GateKeeper.GetProductEdition() == ProductEdition.Canada)
		    {
		        jobsRetentionFromReceivablesPreview1.TitleText = "Receivable Holdback";
                jobRetentionFromPayablesPreview1.TitleText = "Payable Holdback by Job";
            }
		}

		/// <summary>
		/// Sets each registered preview's state from whether DashboardPanelManager already holds a
		/// panel of that type. Call it again after panels change outside this form so the previews
		/// match the dashboard.
		/// </summary>
		public void SetAddRemoveButtons()
		{
			foreach(IDashboardPreview conp in _dashboardPreviewPanels)
			{
				conp.SetPanelExists(DashboardPanelManager.DefInstance.PanelTypeExists(conp.DashboardPreviewPanelType));
			}
		}

		private void DashboardPanelSelection_FormClosed(Object sender, FormClosedEventArgs e)
		{
			FormManager.Frm_Unl_Glb(this);
		}

        private void Mnu_Exit_Click(Object sender, EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Escape is routed through the File menu's click rather than closing the form directly, so
		/// whatever that menu item does on click applies to the keyboard too.
		/// </summary>
		private void DashboardPanelSelection_KeyPress(Object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar == (char)Keys.Escape)
			{
				Mnu_File.PerformClick();
			}
		}

		/// <summary>
		/// The Canadian images must be set before the DPI pass below, or the preview panels would
		/// keep the default images.
		/// </summary>
		private void DashboardPanelSelection_Load(Object sender, EventArgs e)
		{
            if (GateKeeper.GetProductEdition() == ProductEdition.Canada)
            {
                jobsRetentionFromReceivablesPreview1.PanelPreviewImage = Resources.Jobs_Receivable_Holdback;
                jobRetentionFromPayablesPreview1.PanelPreviewImage = Resources.Jobs_Payable_Holdback;
                cashAccountsPreview1.PanelPreviewImage = Resources.Cash_Accounts_Canada;
            }
            FormManager.DpiDisplayAdjustment(tabControl1);

            // Scales each DashboardPreviewPanel and its direct children by dpiFactor. Only those
            // two levels are scaled; other controls on a page and deeper children are left alone.
            // The int cast truncates: at dpiFactor 1.25 a Left of 10 becomes 12 (12.5 truncated).
            // Because positions are multiplied in place, running this a second time would scale
            // them again, so it belongs only in Load.
            foreach (TabPage page in tabControl1.TabPages)
            {
                page.BackColor = SystemColors.Control;
                foreach (Control control in page.Controls)
                {
                    if (control is DashboardPreviewPanel)
                    {
                        control.Left = (int)(control.Left * GlobalConstants.dpiFactor);
                        control.Top = (int)(control.Top * GlobalConstants.dpiFactor);
                        control.Width = (int)(control.Width * GlobalConstants.dpiFactor);
                        control.Height = (int)(control.Height * GlobalConstants.dpiFactor);

                        foreach (Control control2 in control.Controls)
                        {
                            control2.Left = (int)(control2.Left * GlobalConstants.dpiFactor);
                            control2.Top = (int)(control2.Top * GlobalConstants.dpiFactor);
                            control2.Width = (int)(control2.Width * GlobalConstants.dpiFactor);
                            control2.Height = (int)(control2.Height * GlobalConstants.dpiFactor);
                        }
                    }
                }
            }

            // formBasicCaption keeps the untrimmed title, because Shown and Resize overwrite Text
            // with a width-dependent version built from it. It must be captured before that
            // happens.
            formBasicCaption = Text;
            FormManager.Frm_Frm_Dft(this);
            WindowState = FormManager.GetDefaultWindowState(this);
        }

		public void Mnu_Context_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			using (var helpManager = new HelpManager(HelpSystem.RalviZo, GateKeeper.GetProductEdition()))
			{
				helpManager.ShowHelp(HelpContextID);
			}
		}	

		/// <summary>
		/// The cases follow tab order: GL, Payables, Receivables, Projects, Alerts. Reordering or
		/// inserting tabs shifts these indexes, and focus then lands on a control in another tab.
		/// Indexes past 4 leave focus unchanged.
		/// </summary>
		private void tabControl1_SelectedIndexChanged(Object sender, EventArgs e)
		{
            switch (tabControl1.SelectedIndex)
			{
				case 0:
					FormManager.Frm_Set_Fcs(cashAccountsPreview1);
					break;
				case 1:
					FormManager.Frm_Set_Fcs(payablesPreview1);
					break;
				case 2:
					FormManager.Frm_Set_Fcs(receivablesPreview1);
					break;
				case 3:
					FormManager.Frm_Set_Fcs(underBilledJobsPreview1);
					break;
				case 4:
					FormManager.Frm_Set_Fcs(myAlertsPreview1);
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// Shown and Resize both rebuild the caption from formBasicCaption and the current Width,
		/// so the title refits whenever the window size changes.
		/// </summary>
		private void DashboardPanelSelection_Shown(Object sender, EventArgs e)
		{
		    Text = FormManager.GetDynamicWindowTitle(formBasicCaption, Width, Font, ControlBox, MinimizeBox, MaximizeBox);
		}

		private void DashboardPanelSelection_Resize(Object sender, EventArgs e)
		{
		    Text = FormManager.GetDynamicWindowTitle(formBasicCaption, Width, Font, ControlBox, MinimizeBox, MaximizeBox);
		}

		/// <summary>
		/// Bold marks the link under the mouse. The Enter handlers read this bold state to decide
		/// whether focus may stay on the link.
		/// </summary>
		private void lblGLSecurity_MouseEnter(Object sender, EventArgs e)
		{
            lblGLSecurity.Font = new Font(lblGLSecurity.Font.Name, lblGLSecurity.Font.Size, FontStyle.Bold);
		}

		private void lblGLSecurity_MouseLeave(Object sender, EventArgs e)
		{
            lblGLSecurity.Font = new Font(lblGLSecurity.Font.Name, lblGLSecurity.Font.Size, FontStyle.Regular);
        }

		private void lblPayableSecurity_MouseEnter(Object sender, EventArgs e)
		{
            lblPayableSecurity.Font = new Font(lblPayableSecurity.Font.Name, lblPayableSecurity.Font.Size, FontStyle.Bold);
        }

		private void lblPayableSecurity_MouseLeave(Object sender, EventArgs e)
		{
            lblPayableSecurity.Font = new Font(lblPayableSecurity.Font.Name, lblPayableSecurity.Font.Size, FontStyle.Regular);
        }

		private void lblReceivableSecurity_MouseEnter(Object sender, EventArgs e)
		{
            lblReceivableSecurity.Font = new Font(lblReceivableSecurity.Font.Name, lblReceivableSecurity.Font.Size, FontStyle.Bold);
        }

		private void lblReceivableSecurity_MouseLeave(Object sender, EventArgs e)
		{
            lblReceivableSecurity.Font = new Font(lblReceivableSecurity.Font.Name, lblReceivableSecurity.Font.Size, FontStyle.Regular);
        }

		private void lblJobsSecurity_MouseEnter(Object sender, EventArgs e)
		{
            lblJobsSecurity.Font = new Font(lblJobsSecurity.Font.Name, lblJobsSecurity.Font.Size, FontStyle.Bold);
        }

		private void lblJobsSecurity_MouseLeave(Object sender, EventArgs e)
		{
			lblJobsSecurity.Font = new Font(lblJobsSecurity.Font.Name, lblJobsSecurity.Font.Size, FontStyle.Regular);
		}

		/// <summary>
		/// Each area's security link opens the shared security form with a display name and a
		/// search index. The indexes are in steps of 1000 per area: GL 1000, Payables 2000,
		/// Receivables 3000, Projects 4000. The properties must be set before the form is shown,
		/// because the form is a single default instance reused for all four areas.
		/// </summary>
		private void lblGLSecurity_LinkClicked(Object sender, LinkLabelLinkClickedEventArgs e)
		{
			DashboardPanelSecurity.DefInstance.PreviewPanelDisplayName = "General Ledger";
			DashboardPanelSecurity.DefInstance.PreviewPanelSearchIndex = 1000;
            FormManager.Frm_Shw_Frm(DashboardPanelSecurity.DefInstance, 1);
		}

		private void lblPayableSecurity_LinkClicked(Object sender, LinkLabelLinkClickedEventArgs e)
		{
			DashboardPanelSecurity.DefInstance.PreviewPanelDisplayName = "Payables";
			DashboardPanelSecurity.DefInstance.PreviewPanelSearchIndex = 2000;
            FormManager.Frm_Shw_Frm(DashboardPanelSecurity.DefInstance, 1);
        }

		private void lblReceivableSecurity_LinkClicked(Object sender, LinkLabelLinkClickedEventArgs e)
		{
			DashboardPanelSecurity.DefInstance.PreviewPanelDisplayName = "Receivables";
			DashboardPanelSecurity.DefInstance.PreviewPanelSearchIndex = 3000;
            FormManager.Frm_Shw_Frm(DashboardPanelSecurity.DefInstance, 1);
        }

		private void lblJobsSecurity_LinkClicked(Object sender, LinkLabelLinkClickedEventArgs e)
		{
			DashboardPanelSecurity.DefInstance.PreviewPanelDisplayName = "Projects";
			DashboardPanelSecurity.DefInstance.PreviewPanelSearchIndex = 4000;
            FormManager.Frm_Shw_Frm(DashboardPanelSecurity.DefInstance, 1);
        }

		/// <summary>
		/// If the link gets focus while not bold, that is, while the mouse is not over it, focus is
		/// pushed on with a TAB keystroke. Only the mouse can leave focus on a security link;
		/// keyboard navigation skips it.
		/// </summary>
		private void lblGLSecurity_Enter(Object sender, EventArgs e)
		{
			if (!lblGLSecurity.Font.Bold)
			{
				SendKeys.Send("{TAB}");
			}
		}

		private void lblPayableSecurity_Enter(Object sender, EventArgs e)
		{
			if (!lblPayableSecurity.Font.Bold)
			{
				SendKeys.Send("{TAB}");
			}
		}

		private void lblReceivableSecurity_Enter(Object sender, EventArgs e)
		{
			if (!lblReceivableSecurity.Font.Bold)
			{
				SendKeys.Send("{TAB}");
			}
		}

		private void lblJobsSecurity_Enter(Object sender, EventArgs e)
		{
			if (!lblJobsSecurity.Font.Bold)
			{
				SendKeys.Send("{TAB}");
			}
		}

		/// <summary>
		/// Add is gated on the General Ledger group's access rights. On denial nothing changes and
		/// the user only sees a message. The preview image's width is passed to AddPanel as the
		/// width for the new panel. The Canadian image swapped in during Load therefore changes
		/// this value for the cash accounts panel.
		/// </summary>
		private void cashAccountsPreview1_PanelPreviewAddClicked(object sender)
		{
			if (DashboardPanelManager.DefInstance.PanelGroupSecurityAccessGranted(eDashboardPanelGroup.GeneralLedger))
			{
				// PanelExists is set only after AddPanel returns. Invalidate repaints the control
				// so its add/remove state shows the change.
				_previewManager.AddPanel(cashAccountsPreview1.PanelType, cashAccountsPreview1.PanelPreviewImage.Width);
				cashAccountsPreview1.PanelExists = true;
				cashAccountsPreview1.Invalidate();
			}
			else
			{
				DisplaySecurityDenialMessage();
			}
		}

		/// <summary>
		/// DashboardPreview is a shared default instance, so every field is reassigned on each
		/// click; a field left unset would show the previous panel's value. The manager is handed
		/// over first so the preview form can add or remove panels itself.
		/// </summary>
		private void cashAccountsPreview1_PanelPreviewShowPreviewClicked(object sender)
		{
			DashboardPreview.DefInstance.SetPreviewManager(ref _previewManager);
			DashboardPreview.DefInstance.TitleText = cashAccountsPreview1.TitleText;
			DashboardPreview.DefInstance.DescriptionText = GetPreviewText(cashAccountsPreview1.PanelType);
			DashboardPreview.DefInstance.PanelPreviewImage = cashAccountsPreview1.PanelPreviewImage;
			DashboardPreview.DefInstance.AllowMultiple = cashAccountsPreview1.AllowMultiple;
			DashboardPreview.DefInstance.PanelExists = cashAccountsPreview1.PanelExists;
			DashboardPreview.DefInstance.PanelType = cashAccountsPreview1.PanelType;
            FormManager.Frm_Shw_Frm(DashboardPreview.DefInstance, 1);
        }

		/// <summary>
		/// Removal has no access check, unlike add. The empty second argument is passed as it
		/// stands to RemovePanel.
		/// </summary>
		private void cashAccountsPreview1_PanelPreviewRemoveClicked(object sender)
		{
			_previewManager.RemovePanel(cashAccountsPreview1.PanelType, "");
			cashAccountsPreview1.PanelExists = false;
			cashAccountsPreview1.Invalidate();
		}

		/// <summary>
		/// Same add flow as cash accounts, gated on General Ledger access.
		/// </summary>
		private void cashPositionPreview1_PanelPreviewAddClicked(object sender)
		{
			if (DashboardPanelManager.DefInstance.PanelGroupSecurityAccessGranted(eDashboardPanelGroup.GeneralLedger))
			{
				_previewManager.AddPanel(cashPositionPreview1.PanelType, cashPositionPreview1.PanelPreviewImage.Width);
				cashPositionPreview1.PanelExists = true;
				cashPositionPreview1.Invalidate();
			}
			else
			{
				DisplaySecurityDenialMessage();
			}
		}

		private void cashPositionPreview1_PanelPreviewRemoveClicked(object sender)
		{
			_previewManager.RemovePanel(cashPositionPreview1.PanelType, "");
			cashPositionPreview1.PanelExists = false;
			cashPositionPreview1.Invalidate();
		}

		/// <summary>
		/// Same shared-preview setup as cash accounts. All fields are overwritten before showing.
		/// </summary>
		private void cashPositionPreview1_PanelPreviewShowPreviewClicked(object sender)
		{
			DashboardPreview.DefInstance.SetPreviewManager(ref _previewManager);
			DashboardPreview.DefInstance.TitleText = cashPositionPreview1.TitleText;
			DashboardPreview.DefInstance.DescriptionText = GetPreviewText(cashPositionPreview1.PanelType);
			DashboardPreview.DefInstance.PanelPreviewImage = cashPositionPreview1.PanelPreviewImage;
			DashboardPreview.DefInstance.AllowMultiple = cashPositionPreview1.AllowMultiple;
			DashboardPreview.DefInstance.PanelExists = cashPositionPreview1.PanelExists;
			DashboardPreview.DefInstance.PanelType = cashPositionPreview1.PanelType;
            FormManager.Frm_Shw_Frm(DashboardPreview.DefInstance, 1);
        }

		/// <summary>
		/// Same add flow, gated on General Ledger access.
		/// </summary>
		private void incomeFromOperationsPreview1_PanelPreviewAddClicked(object sender)
		{
			if (DashboardPanelManager.DefInstance.PanelGroupSecurityAccessGranted(eDashboardPanelGroup.GeneralLedger))
			{
				_previewManager.AddPanel(incomeFromOperationsPreview1.PanelType, incomeFromOperationsPreview1.PanelPreviewImage.Width);
				incomeFromOperationsPreview1.PanelExists = true;
				incomeFromOperationsPreview1.Invalidate();
			}
			else
			{
				DisplaySecurityDenialMessage();
			}
		}

		private void incomeFromOperationsPreview1_PanelPreviewRemoveClicked(object sender)
		{
			_previewManager.RemovePanel(incomeFromOperationsPreview1.PanelType, "");
			incomeFromOperationsPreview1.PanelExists = false;
			incomeFromOperationsPreview1.Invalidate();
		}

		private void incomeFromOperationsPreview1_PanelPreviewShowPreviewClicked(object sender)
		{
			DashboardPreview.DefInstance.SetPreviewManager(ref _previewManager);
			DashboardPreview.DefInstance.TitleText = incomeFromOperationsPreview1.TitleText;
			DashboardPreview.DefInstance.DescriptionText = GetPreviewText(incomeFromOperationsPreview1.PanelType);
			DashboardPreview.DefInstance.PanelPreviewImage = incomeFromOperationsPreview1.PanelPreviewImage;
			DashboardPreview.DefInstance.AllowMultiple = incomeFromOperationsPreview1.AllowMultiple;
			DashboardPreview.DefInstance.PanelExists = incomeFromOperationsPreview1.PanelExists;
			DashboardPreview.DefInstance.PanelType = incomeFromOperationsPreview1.PanelType;
            FormManager.Frm_Shw_Frm(DashboardPreview.DefInstance, 1);
        }

		/// <summary>
		/// Same add flow, gated on General Ledger access.
		/// </summary>
		private void departmentIncomeExpense1_PanelPreviewAddClicked(object sender)
		{
			if (DashboardPanelManager.DefInstance.PanelGroupSecurityAccessGranted(eDashboardPanelGroup.GeneralLedger))
			{
				_previewManager.AddPanel(departmentIncomeExpense1.PanelType, departmentIncomeExpense1.PanelPreviewImage.Width);
				departmentIncomeExpense1.PanelExists = true;
				departmentIncomeExpense1.Invalidate();
			}
			else
			{
				DisplaySecurityDenialMessage();
			}
		}

		/// <summary>
		/// This panel uses RemoveAll, which takes only the type and, unlike RemovePanel, no second
		/// argument. PanelExists is cleared unconditionally afterward.
		/// </summary>
		private void departmentIncomeExpense1_PanelPreviewRemoveAllClicked(object sender)
		{
			_previewManager.RemoveAll(departmentIncomeExpense1.PanelType);
			departmentIncomeExpense1.PanelExists = false;
			departmentIncomeExpense1.Invalidate();
		}
	}
}
