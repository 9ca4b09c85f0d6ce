/*
 * Lets the user browse dashboard panel previews on tabs and add, remove or inspect each one.
 * SetPreviewManager must supply the shared DashboardPanelPreviewManager, and SetUpPanels must
 * register the preview controls before their buttons are used. SetAddRemoveButtons then marks each
 * preview with whether its panel type is already on the dashboard. Each add handler checks group
 * security through DashboardPanelManager before calling the preview manager, each remove handler
 * calls the manager directly, and each show-preview handler copies the preview's settings onto the
 * shared DashboardPreview form. Load scales the previews by the display DPI factor, and Shown and
 * Resize rebuild the caption from the text saved at load.
 */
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
		/// <summary>
		/// Manager that every add, remove and show-preview handler below acts through. It stays
		/// null until SetPreviewManager runs, so the panel buttons must not be used before that
		/// call.
		/// </summary>
		private DashboardPanelPreviewManager _previewManager;
		
		/// <summary>
		/// Copies the caller's manager reference into _previewManager. The parameter is never
		/// reassigned here, so the caller's variable is left as it was.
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
		/// <summary>
		/// Designer-created preview controls. Each is added to _dashboardPreviewPanels in
		/// SetUpPanels and has its own add, remove and show-preview handlers below.
		/// </summary>
		private ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanels.CashAccountsPreview cashAccountsPreview1;
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage GL;
		private System.Windows.Forms.TabPage Payables;
		private System.Windows.Forms.TabPage Receivables;
		private System.Windows.Forms.TabPage Projects;
		private CodePort.Controls.DashboardPreviewPanels.PayablesPreview payablesPreview1;
		private CodePort.Controls.DashboardPreviewPanels.ReceivablesPreview receivablesPreview1;
		private DoubleBufferPanel glPanel;
		/// <summary>
		/// Link that opens group security settings for general ledger panels. SetUpPanels makes it
		/// visible for supervisors and does not touch its visibility for other users. Its bold font
		/// doubles as the hover state checked by lblGLSecurity_Enter.
		/// </summary>
		public LinkLabel lblGLSecurity;
		private DoubleBufferPanel payPanel;
		/// <summary>
		/// Payables counterpart of lblGLSecurity. It shares the same supervisor-only visibility and
		/// bold-on-hover handling.
		/// </summary>
		public LinkLabel lblPayableSecurity;
		private DoubleBufferPanel recPanel;
		/// <summary>
		/// Receivables counterpart of lblGLSecurity. It shares the same supervisor-only visibility
		/// and bold-on-hover handling.
		/// </summary>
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
		/// <summary>
		/// Projects (jobs) counterpart of lblGLSecurity. It shares the same supervisor-only
		/// visibility and bold-on-hover handling.
		/// </summary>
		public LinkLabel lblJobsSecurity;
		private TabPage Alerts;
		private CodePort.Controls.DashboardPreviewPanels.Alerts.MyAlertsPreview myAlertsPreview1;
        private DoubleBufferPanel doubleBufferPanel2;
        private CodePort.Controls.DashboardPreviewPanels.Jobs.JobHoursOverBudgetPreview jobHoursOverBudgetPreview1;
        private ToolStripMenuItem Mnu_Exit;

        /// <summary>
        /// Called by every add handler when the group access check fails. It only shows the message
        /// and changes neither the dashboard nor any preview flag.
        /// </summary>
        public void DisplaySecurityDenialMessage()
		{
            MBMessageBox.mbMsgBox("You don't have security access to add this dashboard content.");
        }

		/// <summary>
		/// Fills _dashboardPreviewPanels with the preview controls, syncs their existing-panel
		/// state, then applies supervisor and edition changes. A preview left out of this list
		/// never gets its state set by SetAddRemoveButtons.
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
			// Runs only after all 35 previews are in the list, because SetAddRemoveButtons visits
			// only registered previews.
			SetAddRemoveButtons();
			// Supervisors get all four group security links. Other users keep whatever visibility
			// the designer gave the links.
			if (Security.IsCurrentUserSupervisor)
			{
				lblGLSecurity.Visible = true;
				lblPayableSecurity.Visible = true;
				lblReceivableSecurity.Visible = true;
				lblJobsSecurity.Visible = true;
			}
		    // The Canada edition retitles the two retention previews here. Load swaps their images
		    // for the same edition, so both places must change together when these previews
		    // change.
		    if (GateKeeper.GetProductEdition() == ProductEdition.Canada)
		    {
		        jobsRetentionFromReceivablesPreview1.TitleText = "Receivable Holdback";
                jobRetentionFromPayablesPreview1.TitleText = "Payable Holdback by Job";
            }
		}

		/// <summary>
		/// For each registered preview, asks DashboardPanelManager whether a panel of that type is
		/// already on the dashboard and passes the answer to SetPanelExists. It can be called again
		/// to resync the previews after the dashboard changes elsewhere. With an empty list it does
		/// nothing.
		/// </summary>
		public void SetAddRemoveButtons()
		{
			foreach(IDashboardPreview conp in _dashboardPreviewPanels)
			{
				conp.SetPanelExists(DashboardPanelManager.DefInstance.PanelTypeExists(conp.DashboardPreviewPanelType));
			}
		}

		/// <summary>
		/// Hands the closing form to FormManager.Frm_Unl_Glb once it has closed.
		/// </summary>
		private void DashboardPanelSelection_FormClosed(Object sender, FormClosedEventArgs e)
		{
			FormManager.Frm_Unl_Glb(this);
		}

        private void Mnu_Exit_Click(Object sender, EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Escape is routed through a click on the File menu item rather than closing the form
		/// directly, so its effect follows whatever that menu item does.
		/// </summary>
		private void DashboardPanelSelection_KeyPress(Object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar == (char)Keys.Escape)
			{
				Mnu_File.PerformClick();
			}
		}

		/// <summary>
		/// Prepares the form before it first shows. It applies edition-specific images, scales the
		/// preview panels for the display DPI, saves the caption, and applies FormManager's default
		/// form settings and window state.
		/// </summary>
		private void DashboardPanelSelection_Load(Object sender, EventArgs e)
		{
            // The Canada edition uses its own preview images for both retention previews and for
            // cash accounts. The matching titles are set in SetUpPanels.
            if (GateKeeper.GetProductEdition() == ProductEdition.Canada)
            {
                jobsRetentionFromReceivablesPreview1.PanelPreviewImage = Resources.Jobs_Receivable_Holdback;
                jobRetentionFromPayablesPreview1.PanelPreviewImage = Resources.Jobs_Payable_Holdback;
                cashAccountsPreview1.PanelPreviewImage = Resources.Cash_Accounts_Canada;
            }
            // FormManager adjusts the tab control itself. The loop below then scales the preview
            // panels inside its pages.
            FormManager.DpiDisplayAdjustment(tabControl1);

            // Each page gets the system control color. Every DashboardPreviewPanel placed directly
            // on a page is scaled by GlobalConstants.dpiFactor, together with its direct children.
            // Controls nested deeper, or panels held inside another container on the page, are not
            // reached by these loops.
            foreach (TabPage page in tabControl1.TabPages)
            {
                page.BackColor = SystemColors.Control;
                foreach (Control control in page.Controls)
                {
                    if (control is DashboardPreviewPanel)
                    {
                        // The int casts truncate rather than round. With a factor of 1.25, Left
                        // 100 becomes 125, but Width 99 becomes 123 (from 123.75), so scaled sizes
                        // can lose up to a pixel.
                        control.Left = (int)(control.Left * GlobalConstants.dpiFactor);
                        control.Top = (int)(control.Top * GlobalConstants.dpiFactor);
                        control.Width = (int)(control.Width * GlobalConstants.dpiFactor);
                        control.Height = (int)(control.Height * GlobalConstants.dpiFactor);

                        // Child bounds are relative to their panel and are scaled by the same
                        // factor, so children keep their proportions inside the enlarged panel.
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

            // The caption is saved before Shown and Resize start rewriting Text. Each rebuild
            // therefore starts from this original text and not from an earlier rebuilt caption.
            formBasicCaption = Text;
            // Applies FormManager's default form setup, then the window state FormManager chooses
            // for this form.
            FormManager.Frm_Frm_Dft(this);
            WindowState = FormManager.GetDefaultWindowState(this);
        }

		/// <summary>
		/// Opens help for this form's HelpContextID through a HelpManager built for the current
		/// product edition. The using block disposes the manager as soon as ShowHelp returns.
		/// </summary>
		public void Mnu_Context_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			using (var helpManager = new HelpManager(HelpSystem.RalviZo, GateKeeper.GetProductEdition()))
			{
				helpManager.ShowHelp(HelpContextID);
			}
		}	

		/// <summary>
		/// Moves focus to the first preview on the newly selected tab. The case numbers follow the
		/// tab order, so reordering or adding tabs means updating these cases. Any index outside 0
		/// to 4, including -1 when nothing is selected, leaves focus where it is.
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
		/// Rebuilds the caption once the form first appears, when its final width is known. The
		/// rebuild uses the saved formBasicCaption, the width, the font and the title-bar button
		/// flags.
		/// </summary>
		private void DashboardPanelSelection_Shown(Object sender, EventArgs e)
		{
		    Text = FormManager.GetDynamicWindowTitle(formBasicCaption, Width, Font, ControlBox, MinimizeBox, MaximizeBox);
		}

		/// <summary>
		/// Repeats the Shown rebuild on every resize, so the caption is recomputed for each new
		/// width from the same saved text.
		/// </summary>
		private void DashboardPanelSelection_Resize(Object sender, EventArgs e)
		{
		    Text = FormManager.GetDynamicWindowTitle(formBasicCaption, Width, Font, ControlBox, MinimizeBox, MaximizeBox);
		}

		/// <summary>
		/// Makes the link bold on hover while keeping its font name and size. MouseLeave restores
		/// the regular style. The Enter handler reads this bold flag to decide whether focus may
		/// stay on the link.
		/// </summary>
		private void lblGLSecurity_MouseEnter(Object sender, EventArgs e)
		{
            lblGLSecurity.Font = new Font(lblGLSecurity.Font.Name, lblGLSecurity.Font.Size, FontStyle.Bold);
		}

		/// <summary>
		/// Restores the regular style once the pointer leaves. After this, focus that reaches the
		/// link is passed on by lblGLSecurity_Enter.
		/// </summary>
		private void lblGLSecurity_MouseLeave(Object sender, EventArgs e)
		{
            lblGLSecurity.Font = new Font(lblGLSecurity.Font.Name, lblGLSecurity.Font.Size, FontStyle.Regular);
        }

		/// <summary>
		/// Same hover bolding as the general ledger link. It is reverted by
		/// lblPayableSecurity_MouseLeave and read by lblPayableSecurity_Enter.
		/// </summary>
		private void lblPayableSecurity_MouseEnter(Object sender, EventArgs e)
		{
            lblPayableSecurity.Font = new Font(lblPayableSecurity.Font.Name, lblPayableSecurity.Font.Size, FontStyle.Bold);
        }

		private void lblPayableSecurity_MouseLeave(Object sender, EventArgs e)
		{
            lblPayableSecurity.Font = new Font(lblPayableSecurity.Font.Name, lblPayableSecurity.Font.Size, FontStyle.Regular);
        }

		/// <summary>
		/// Same hover bolding for the receivables link. It is reverted on MouseLeave and read by
		/// lblReceivableSecurity_Enter.
		/// </summary>
		private void lblReceivableSecurity_MouseEnter(Object sender, EventArgs e)
		{
            lblReceivableSecurity.Font = new Font(lblReceivableSecurity.Font.Name, lblReceivableSecurity.Font.Size, FontStyle.Bold);
        }

		private void lblReceivableSecurity_MouseLeave(Object sender, EventArgs e)
		{
            lblReceivableSecurity.Font = new Font(lblReceivableSecurity.Font.Name, lblReceivableSecurity.Font.Size, FontStyle.Regular);
        }

		/// <summary>
		/// Same hover bolding for the jobs link. It is reverted on MouseLeave and read by
		/// lblJobsSecurity_Enter.
		/// </summary>
		private void lblJobsSecurity_MouseEnter(Object sender, EventArgs e)
		{
            lblJobsSecurity.Font = new Font(lblJobsSecurity.Font.Name, lblJobsSecurity.Font.Size, FontStyle.Bold);
        }

		private void lblJobsSecurity_MouseLeave(Object sender, EventArgs e)
		{
			lblJobsSecurity.Font = new Font(lblJobsSecurity.Font.Name, lblJobsSecurity.Font.Size, FontStyle.Regular);
		}

		/// <summary>
		/// Points the shared DashboardPanelSecurity form at the general ledger group. Both
		/// properties are set before the show call so the form already has them when it is
		/// displayed. The other three links pass their own display name and index value the same
		/// way.
		/// </summary>
		private void lblGLSecurity_LinkClicked(Object sender, LinkLabelLinkClickedEventArgs e)
		{
			DashboardPanelSecurity.DefInstance.PreviewPanelDisplayName = "General Ledger";
			DashboardPanelSecurity.DefInstance.PreviewPanelSearchIndex = 1000;
            FormManager.Frm_Shw_Frm(DashboardPanelSecurity.DefInstance, 1);
		}

		/// <summary>
		/// Points the shared security form at the payables group with its own name and index before
		/// showing it.
		/// </summary>
		private void lblPayableSecurity_LinkClicked(Object sender, LinkLabelLinkClickedEventArgs e)
		{
			DashboardPanelSecurity.DefInstance.PreviewPanelDisplayName = "Payables";
			DashboardPanelSecurity.DefInstance.PreviewPanelSearchIndex = 2000;
            FormManager.Frm_Shw_Frm(DashboardPanelSecurity.DefInstance, 1);
        }

		/// <summary>
		/// Points the shared security form at the receivables group with its own name and index
		/// before showing it.
		/// </summary>
		private void lblReceivableSecurity_LinkClicked(Object sender, LinkLabelLinkClickedEventArgs e)
		{
			DashboardPanelSecurity.DefInstance.PreviewPanelDisplayName = "Receivables";
			DashboardPanelSecurity.DefInstance.PreviewPanelSearchIndex = 3000;
            FormManager.Frm_Shw_Frm(DashboardPanelSecurity.DefInstance, 1);
        }

		/// <summary>
		/// Points the shared security form at the projects group with its own name and index before
		/// showing it.
		/// </summary>
		private void lblJobsSecurity_LinkClicked(Object sender, LinkLabelLinkClickedEventArgs e)
		{
			DashboardPanelSecurity.DefInstance.PreviewPanelDisplayName = "Projects";
			DashboardPanelSecurity.DefInstance.PreviewPanelSearchIndex = 4000;
            FormManager.Frm_Shw_Frm(DashboardPanelSecurity.DefInstance, 1);
        }

		/// <summary>
		/// Focus that arrives while the link is not bold, meaning the pointer is not over it, is
		/// pushed on with a simulated Tab. Keyboard navigation therefore passes over the link, and
		/// focus stays only when the pointer is on it. SendKeys.Send queues the key for the active
		/// application.
		/// </summary>
		private void lblGLSecurity_Enter(Object sender, EventArgs e)
		{
			if (!lblGLSecurity.Font.Bold)
			{
				SendKeys.Send("{TAB}");
			}
		}

		/// <summary>
		/// Same focus skip as the general ledger link, keyed on the payables link's bold hover
		/// state.
		/// </summary>
		private void lblPayableSecurity_Enter(Object sender, EventArgs e)
		{
			if (!lblPayableSecurity.Font.Bold)
			{
				SendKeys.Send("{TAB}");
			}
		}

		/// <summary>
		/// Same focus skip, keyed on the receivables link's bold hover state.
		/// </summary>
		private void lblReceivableSecurity_Enter(Object sender, EventArgs e)
		{
			if (!lblReceivableSecurity.Font.Bold)
			{
				SendKeys.Send("{TAB}");
			}
		}

		/// <summary>
		/// Same focus skip, keyed on the jobs link's bold hover state.
		/// </summary>
		private void lblJobsSecurity_Enter(Object sender, EventArgs e)
		{
			if (!lblJobsSecurity.Font.Bold)
			{
				SendKeys.Send("{TAB}");
			}
		}

		/// <summary>
		/// Adds a cash accounts panel only if the general ledger group is granted. The preview
		/// image's width is what AddPanel receives with the panel type. After adding, PanelExists
		/// is set and Invalidate repaints the preview to match. When access is denied, nothing on
		/// the dashboard or the preview changes.
		/// </summary>
		private void cashAccountsPreview1_PanelPreviewAddClicked(object sender)
		{
			if (DashboardPanelManager.DefInstance.PanelGroupSecurityAccessGranted(eDashboardPanelGroup.GeneralLedger))
			{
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
		/// Loads the shared DashboardPreview form from this preview and shows it. It passes the
		/// manager, title, GetPreviewText description for the panel type, image, AllowMultiple,
		/// PanelExists and PanelType. Every property is assigned on each open, so nothing carries
		/// over from the previous preview the form showed.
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
		/// Removes the cash accounts panel through RemovePanel, passing the type and an empty
		/// string, then clears PanelExists and repaints. Removal runs no security check, unlike
		/// adding.
		/// </summary>
		private void cashAccountsPreview1_PanelPreviewRemoveClicked(object sender)
		{
			_previewManager.RemovePanel(cashAccountsPreview1.PanelType, "");
			cashAccountsPreview1.PanelExists = false;
			cashAccountsPreview1.Invalidate();
		}

		/// <summary>
		/// Adds a cash position panel under the general ledger access check. On success the flag
		/// and repaint keep the preview in step with the dashboard. On denial only the message
		/// appears.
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

		/// <summary>
		/// Removes the cash position panel by type with an empty second argument, then clears the
		/// preview flag and repaints it.
		/// </summary>
		private void cashPositionPreview1_PanelPreviewRemoveClicked(object sender)
		{
			_previewManager.RemovePanel(cashPositionPreview1.PanelType, "");
			cashPositionPreview1.PanelExists = false;
			cashPositionPreview1.Invalidate();
		}

		/// <summary>
		/// Fills the shared preview form from the cash position preview and shows it. The
		/// description comes from GetPreviewText rather than from the preview control.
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
		/// Adds an income from operations panel when the general ledger group is granted, sized by
		/// its preview image width.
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

		/// <summary>
		/// Removes the income from operations panel through RemovePanel and marks the preview as
		/// having no panel.
		/// </summary>
		private void incomeFromOperationsPreview1_PanelPreviewRemoveClicked(object sender)
		{
			_previewManager.RemovePanel(incomeFromOperationsPreview1.PanelType, "");
			incomeFromOperationsPreview1.PanelExists = false;
			incomeFromOperationsPreview1.Invalidate();
		}

		/// <summary>
		/// Shows the shared preview form loaded with the income from operations preview's title,
		/// image, flags and type.
		/// </summary>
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
		/// Adds a department income/expense panel under the general ledger access check. The width
		/// again comes from the preview image.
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
		/// Removes every department income/expense panel at once with RemoveAll instead of
		/// RemovePanel. Clearing PanelExists afterwards matches a dashboard with no panel of this
		/// type left.
		/// </summary>
		private void departmentIncomeExpense1_PanelPreviewRemoveAllClicked(object sender)
		{
			_previewManager.RemoveAll(departmentIncomeExpense1.PanelType);
			departmentIncomeExpense1.PanelExists = false;
			departmentIncomeExpense1.Invalidate();
		}

		/// <summary>
		/// Adds a budget versus actual expense panel when the general ledger group is granted, then
		/// flags and repaints the preview.
		/// </summary>
		private void budgetActualExpensePreview1_PanelPreviewAddClicked(object sender)
		{
			if (DashboardPanelManager.DefInstance.PanelGroupSecurityAccessGranted(eDashboardPanelGroup.GeneralLedger))
			{
				_previewManager.AddPanel(budgetActualExpensePreview1.PanelType, budgetActualExpensePreview1.PanelPreviewImage.Width);
				budgetActualExpensePreview1.PanelExists = true;
				budgetActualExpensePreview1.Invalidate();
			}
			else
			{
				DisplaySecurityDenialMessage();
			}
		}

		/// <summary>
		/// Removes that panel by type through RemovePanel, then clears and repaints the preview.
		/// </summary>
		private void budgetActualExpensePreview1_PanelPreviewRemoveClicked(object sender)
		{
			_previewManager.RemovePanel(budgetActualExpensePreview1.PanelType, "");
			budgetActualExpensePreview1.PanelExists = false;
			budgetActualExpensePreview1.Invalidate();
		}

		/// <summary>
		/// Copies the budget versus actual expense preview's settings onto the shared preview form
		/// and shows it.
		/// </summary>
		private void budgetActualExpensePreview1_PanelPreviewShowPreviewClicked(object sender)
		{
			DashboardPreview.DefInstance.SetPreviewManager(ref _previewManager);
			DashboardPreview.DefInstance.TitleText = budgetActualExpensePreview1.TitleText;
			DashboardPreview.DefInstance.DescriptionText = GetPreviewText(budgetActualExpensePreview1.PanelType);
			DashboardPreview.DefInstance.PanelPreviewImage = budgetActualExpensePreview1.PanelPreviewImage;
			DashboardPreview.DefInstance.AllowMultiple = budgetActualExpensePreview1.AllowMultiple;
			DashboardPreview.DefInstance.PanelExists = budgetActualExpensePreview1.PanelExists;
			DashboardPreview.DefInstance.PanelType = budgetActualExpensePreview1.PanelType;
			FormManager.Frm_Shw_Frm(DashboardPreview.DefInstance, 1);
		}

		/// <summary>
		/// Adds a budget versus actual income panel under the general ledger access check, using
		/// the preview image width.
		/// </summary>
		private void budgetActualIncomePreview1_PanelPreviewAddClicked(object sender)
		{
			if (DashboardPanelManager.DefInstance.PanelGroupSecurityAccessGranted(eDashboardPanelGroup.GeneralLedger))
			{
				_previewManager.AddPanel(budgetActualIncomePreview1.PanelType, budgetActualIncomePreview1.PanelPreviewImage.Width);
				budgetActualIncomePreview1.PanelExists = true;
				budgetActualIncomePreview1.Invalidate();
			}
			else
			{
				DisplaySecurityDenialMessage();
			}
		}

		/// <summary>
		/// Removes the budget versus actual income panel by type, then clears the preview flag.
		/// </summary>
		private void budgetActualIncomePreview1_PanelPreviewRemoveClicked(object sender)
		{
			_previewManager.RemovePanel(budgetActualIncomePreview1.PanelType, "");
			budgetActualIncomePreview1.PanelExists = false;
			budgetActualIncomePreview1.Invalidate();
		}

		/// <summary>
		/// Shows the shared preview form for the budget versus actual income preview. All seven
		/// properties are reassigned before the show call.
		/// </summary>
		private void budgetActualIncomePreview1_PanelPreviewShowPreviewClicked(object sender)
		{
			DashboardPreview.DefInstance.SetPreviewManager(ref _previewManager);
			DashboardPreview.DefInstance.TitleText = budgetActualIncomePreview1.TitleText;
			DashboardPreview.DefInstance.DescriptionText = GetPreviewText(budgetActualIncomePreview1.PanelType);
			DashboardPreview.DefInstance.PanelPreviewImage = budgetActualIncomePreview1.PanelPreviewImage;
			DashboardPreview.DefInstance.AllowMultiple = budgetActualIncomePreview1.AllowMultiple;
			DashboardPreview.DefInstance.PanelExists = budgetActualIncomePreview1.PanelExists;
			DashboardPreview.DefInstance.PanelType = budgetActualIncomePreview1.PanelType;
			FormManager.Frm_Shw_Frm(DashboardPreview.DefInstance, 1);
		}

		/// <summary>
		/// Credit card accounts is checked against the payables group, not general ledger. On
		/// success it is added with its image width and flagged as present.
		/// </summary>
		private void creditCardAccountsPreview1_PanelPreviewAddClicked(object sender)
		{
			if (DashboardPanelManager.DefInstance.PanelGroupSecurityAccessGranted(eDashboardPanelGroup.Payables))
			{
				_previewManager.AddPanel(creditCardAccountsPreview1.PanelType, creditCardAccountsPreview1.PanelPreviewImage.Width);
				creditCardAccountsPreview1.PanelExists = true;
				creditCardAccountsPreview1.Invalidate();
			}
			else
			{
				DisplaySecurityDenialMessage();
			}
		}

		/// <summary>
		/// Removes the credit card accounts panel through RemovePanel and clears the preview flag.
		/// </summary>
		private void creditCardAccountsPreview1_PanelPreviewRemoveClicked(object sender)
		{
			_previewManager.RemovePanel(creditCardAccountsPreview1.PanelType, "");
			creditCardAccountsPreview1.PanelExists = false;
			creditCardAccountsPreview1.Invalidate();
		}

		/// <summary>
		/// Loads the shared preview form from the credit card accounts preview and shows it.
		/// </summary>
		private void creditCardAccountsPreview1_PanelPreviewShowPreviewClicked(object sender)
		{
			DashboardPreview.DefInstance.SetPreviewManager(ref _previewManager);
			DashboardPreview.DefInstance.TitleText = creditCardAccountsPreview1.TitleText;
			DashboardPreview.DefInstance.DescriptionText = GetPreviewText(creditCardAccountsPreview1.PanelType);
			DashboardPreview.DefInstance.PanelPreviewImage = creditCardAccountsPreview1.PanelPreviewImage;
			DashboardPreview.DefInstance.AllowMultiple = creditCardAccountsPreview1.AllowMultiple;
			DashboardPreview.DefInstance.PanelExists = creditCardAccountsPreview1.PanelExists;
			DashboardPreview.DefInstance.PanelType = creditCardAccountsPreview1.PanelType;
			FormManager.Frm_Shw_Frm(DashboardPreview.DefInstance, 1);
		}

		/// <summary>
		/// Shows the shared preview form for department income/expense. Passing AllowMultiple along
		/// lets the preview form see the same setting as this control.
		/// </summary>
		private void departmentIncomeExpense1_PanelPreviewShowPreviewClicked(object sender)
		{
			DashboardPreview.DefInstance.SetPreviewManager(ref _previewManager);
			DashboardPreview.DefInstance.TitleText = departmentIncomeExpense1.TitleText;
			DashboardPreview.DefInstance.DescriptionText = GetPreviewText(departmentIncomeExpense1.PanelType);
			DashboardPreview.DefInstance.PanelPreviewImage = departmentIncomeExpense1.PanelPreviewImage;
			DashboardPreview.DefInstance.AllowMultiple = departmentIncomeExpense1.AllowMultiple;
			DashboardPreview.DefInstance.PanelExists = departmentIncomeExpense1.PanelExists;
			DashboardPreview.DefInstance.PanelType = departmentIncomeExpense1.PanelType;
			FormManager.Frm_Shw_Frm(DashboardPreview.DefInstance, 1);
		}

		/// <summary>
		/// Adds a departmental budget versus actual expense panel under the general ledger access
		/// check.
		/// </summary>
		private void deptBudgetActualExpensePreview1_PanelPreviewAddClicked(object sender)
		{
			if (DashboardPanelManager.DefInstance.PanelGroupSecurityAccessGranted(eDashboardPanelGroup.GeneralLedger))
			{
				_previewManager.AddPanel(deptBudgetActualExpensePreview1.PanelType, deptBudgetActualExpensePreview1.PanelPreviewImage.Width);
				deptBudgetActualExpensePreview1.PanelExists = true;
				deptBudgetActualExpensePreview1.Invalidate();
			}
			else
			{
				DisplaySecurityDenialMessage();
			}
		}

		/// <summary>
		/// Clears all departmental budget versus actual expense panels with RemoveAll, then resets
		/// the preview flag and repaints.
		/// </summary>
		private void deptBudgetActualExpensePreview1_PanelPreviewRemoveAllClicked(object sender)
		{
			_previewManager.RemoveAll(deptBudgetActualExpensePreview1.PanelType);
			deptBudgetActualExpensePreview1.PanelExists = false;
			deptBudgetActualExpensePreview1.Invalidate();
		}

		/// <summary>
		/// Shows the shared preview form loaded from the departmental budget versus actual expense
		/// preview.
		/// </summary>
		private void deptBudgetActualExpensePreview1_PanelPreviewShowPreviewClicked(object sender)
		{
			DashboardPreview.DefInstance.SetPreviewManager(ref _previewManager);
			DashboardPreview.DefInstance.TitleText = deptBudgetActualExpensePreview1.TitleText;
			DashboardPreview.DefInstance.DescriptionText = GetPreviewText(deptBudgetActualExpensePreview1.PanelType);
			DashboardPreview.DefInstance.PanelPreviewImage = deptBudgetActualExpensePreview1.PanelPreviewImage;
			DashboardPreview.DefInstance.AllowMultiple = deptBudgetActualExpensePreview1.AllowMultiple;
			DashboardPreview.DefInstance.PanelExists = deptBudgetActualExpensePreview1.PanelExists;
			DashboardPreview.DefInstance.PanelType = deptBudgetActualExpensePreview1.PanelType;
			FormManager.Frm_Shw_Frm(DashboardPreview.DefInstance, 1);
		}

		/// <summary>
		/// Adds a departmental budget versus actual income panel when the general ledger group is
		/// granted.
		/// </summary>
		private void deptBudgetActualIncomePreview1_PanelPreviewAddClicked(object sender)
		{
			if (DashboardPanelManager.DefInstance.PanelGroupSecurityAccessGranted(eDashboardPanelGroup.GeneralLedger))
			{
				_previewManager.AddPanel(deptBudgetActualIncomePreview1.PanelType, deptBudgetActualIncomePreview1.PanelPreviewImage.Width);
				deptBudgetActualIncomePreview1.PanelExists = true;
				deptBudgetActualIncomePreview1.Invalidate();
			}
			else
			{
				DisplaySecurityDenialMessage();
			}
		}

		/// <summary>
		/// Removes every departmental budget versus actual income panel through RemoveAll, then
		/// resets the flag.
		/// </summary>
		private void deptBudgetActualIncomePreview1_PanelPreviewRemoveAllClicked(object sender)
		{
			_previewManager.RemoveAll(deptBudgetActualIncomePreview1.PanelType);
			deptBudgetActualIncomePreview1.PanelExists = false;
			deptBudgetActualIncomePreview1.Invalidate();
		}

		/// <summary>
		/// Shows the shared preview form for the departmental budget versus actual income preview.
		/// </summary>
		private void deptBudgetActualIncomePreview1_PanelPreviewShowPreviewClicked(object sender)
		{
			DashboardPreview.DefInstance.SetPreviewManager(ref _previewManager);
			DashboardPreview.DefInstance.TitleText = deptBudgetActualIncomePreview1.TitleText;
			DashboardPreview.DefInstance.DescriptionText = GetPreviewText(deptBudgetActualIncomePreview1.PanelType);
			DashboardPreview.DefInstance.PanelPreviewImage = deptBudgetActualIncomePreview1.PanelPreviewImage;
			DashboardPreview.DefInstance.AllowMultiple = deptBudgetActualIncomePreview1.AllowMultiple;
			DashboardPreview.DefInstance.PanelExists = deptBudgetActualIncomePreview1.PanelExists;
			DashboardPreview.DefInstance.PanelType = deptBudgetActualIncomePreview1.PanelType;
			FormManager.Frm_Shw_Frm(DashboardPreview.DefInstance, 1);
		}

		/// <summary>
		/// Discounts available is gated by the payables group. On success the panel is added and
		/// the preview flagged.
		/// </summary>
		private void discountsAvailablePreview1_PanelPreviewAddClicked(object sender)
		{
			if (DashboardPanelManager.DefInstance.PanelGroupSecurityAccessGranted(eDashboardPanelGroup.Payables))
			{
				_previewManager.AddPanel(discountsAvailablePreview1.PanelType, discountsAvailablePreview1.PanelPreviewImage.Width);
				discountsAvailablePreview1.PanelExists = true;
				discountsAvailablePreview1.Invalidate();
			}
			else
			{
				DisplaySecurityDenialMessage();
			}
		}

		/// <summary>
		/// Removes the discounts available panel by type with an empty second argument.
		/// </summary>
		private void discountsAvailablePreview1_PanelPreviewRemoveClicked(object sender)
		{
			_previewManager.RemovePanel(discountsAvailablePreview1.PanelType, "");
			discountsAvailablePreview1.PanelExists = false;
			discountsAvailablePreview1.Invalidate();
		}

		/// <summary>
		/// Shows the shared preview form for discounts available.
		/// </summary>
		private void discountsAvailablePreview1_PanelPreviewShowPreviewClicked(object sender)
		{
			DashboardPreview.DefInstance.SetPreviewManager(ref _previewManager);
			DashboardPreview.DefInstance.TitleText = discountsAvailablePreview1.TitleText;
			DashboardPreview.DefInstance.DescriptionText = GetPreviewText(discountsAvailablePreview1.PanelType);
			DashboardPreview.DefInstance.PanelPreviewImage = discountsAvailablePreview1.PanelPreviewImage;
			DashboardPreview.DefInstance.AllowMultiple = discountsAvailablePreview1.AllowMultiple;
			DashboardPreview.DefInstance.PanelExists = discountsAvailablePreview1.PanelExists;
			DashboardPreview.DefInstance.PanelType = discountsAvailablePreview1.PanelType;
			FormManager.Frm_Shw_Frm(DashboardPreview.DefInstance, 1);
		}

		/// <summary>
		/// Adds an expense comparison panel under the general ledger access check.
		/// </summary>
		private void expenseComparisonPreview1_PanelPreviewAddClicked(object sender)
		{
			if (DashboardPanelManager.DefInstance.PanelGroupSecurityAccessGranted(eDashboardPanelGroup.GeneralLedger))
			{
				_previewManager.AddPanel(expenseComparisonPreview1.PanelType, expenseComparisonPreview1.PanelPreviewImage.Width);
				expenseComparisonPreview1.PanelExists = true;
				expenseComparisonPreview1.Invalidate();
			}
			else
			{
				DisplaySecurityDenialMessage();
			}
		}

		/// <summary>
		/// Removes the expense comparison panel through RemovePanel, then clears and repaints the
		/// preview.
		/// </summary>
		private void expenseComparisonPreview1_PanelPreviewRemoveClicked(object sender)
		{
			_previewManager.RemovePanel(expenseComparisonPreview1.PanelType, "");
			expenseComparisonPreview1.PanelExists = false;
			expenseComparisonPreview1.Invalidate();
		}

		/// <summary>
		/// Shows the shared preview form for the expense comparison preview.
		/// </summary>
		private void expenseComparisonPreview1_PanelPreviewShowPreviewClicked(object sender)
		{
			DashboardPreview.DefInstance.SetPreviewManager(ref _previewManager);
			DashboardPreview.DefInstance.TitleText = expenseComparisonPreview1.TitleText;
			DashboardPreview.DefInstance.DescriptionText = GetPreviewText(expenseComparisonPreview1.PanelType);
			DashboardPreview.DefInstance.PanelPreviewImage = expenseComparisonPreview1.PanelPreviewImage;
			DashboardPreview.DefInstance.AllowMultiple = expenseComparisonPreview1.AllowMultiple;
			DashboardPreview.DefInstance.PanelExists = expenseComparisonPreview1.PanelExists;
			DashboardPreview.DefInstance.PanelType = expenseComparisonPreview1.PanelType;
			FormManager.Frm_Shw_Frm(DashboardPreview.DefInstance, 1);
		}

		/// <summary>
		/// Adds an income comparison panel when general ledger access is granted.
		/// </summary>
		private void incomeComparisonPreview1_PanelPreviewAddClicked(object sender)
		{
			if (DashboardPanelManager.DefInstance.PanelGroupSecurityAccessGranted(eDashboardPanelGroup.GeneralLedger))
			{
				_previewManager.AddPanel(incomeComparisonPreview1.PanelType, incomeComparisonPreview1.PanelPreviewImage.Width);
				incomeComparisonPreview1.PanelExists = true;
				incomeComparisonPreview1.Invalidate();
			}
			else
			{
				DisplaySecurityDenialMessage();
			}
		}

		/// <summary>
		/// Removes the income comparison panel by type and resets its preview.
		/// </summary>
		private void incomeComparisonPreview1_PanelPreviewRemoveClicked(object sender)
		{
			_previewManager.RemovePanel(incomeComparisonPreview1.PanelType, "");
			incomeComparisonPreview1.PanelExists = false;
			incomeComparisonPreview1.Invalidate();
		}

		/// <summary>
		/// Shows the shared preview form for the income comparison preview.
		/// </summary>
		private void incomeComparisonPreview1_PanelPreviewShowPreviewClicked(object sender)
		{
			DashboardPreview.DefInstance.SetPreviewManager(ref _previewManager);
			DashboardPreview.DefInstance.TitleText = incomeComparisonPreview1.TitleText;
			DashboardPreview.DefInstance.DescriptionText = GetPreviewText(incomeComparisonPreview1.PanelType);
			DashboardPreview.DefInstance.PanelPreviewImage = incomeComparisonPreview1.PanelPreviewImage;
			DashboardPreview.DefInstance.AllowMultiple = incomeComparisonPreview1.AllowMultiple;
			DashboardPreview.DefInstance.PanelExists = incomeComparisonPreview1.PanelExists;
			DashboardPreview.DefInstance.PanelType = incomeComparisonPreview1.PanelType;
			FormManager.Frm_Shw_Frm(DashboardPreview.DefInstance, 1);
		}

		/// <summary>
		/// The income/expense graph is gated by the general ledger group. On success it is added at
		/// its preview image width.
		/// </summary>
		private void incomeExpenseGraphPreview1_PanelPreviewAddClicked(object sender)
		{
			if (DashboardPanelManager.DefInstance.PanelGroupSecurityAccessGranted(eDashboardPanelGroup.GeneralLedger))
			{
				_previewManager.AddPanel(incomeExpenseGraphPreview1.PanelType, incomeExpenseGraphPreview1.PanelPreviewImage.Width);
				incomeExpenseGraphPreview1.PanelExists = true;
				incomeExpenseGraphPreview1.Invalidate();
			}
			else
			{
				DisplaySecurityDenialMessage();
			}
		}

		/// <summary>
		/// Removes the income/expense graph panel through RemovePanel and clears the flag.
		/// </summary>
		private void incomeExpenseGraphPreview1_PanelPreviewRemoveClicked(object sender)
		{
			_previewManager.RemovePanel(incomeExpenseGraphPreview1.PanelType, "");
			incomeExpenseGraphPreview1.PanelExists = false;
			incomeExpenseGraphPreview1.Invalidate();
		}

		/// <summary>
		/// Shows the shared preview form for the income/expense graph preview.
		/// </summary>
		private void incomeExpenseGraphPreview1_PanelPreviewShowPreviewClicked(object sender)
		{
			DashboardPreview.DefInstance.SetPreviewManager(ref _previewManager);
			DashboardPreview.DefInstance.TitleText = incomeExpenseGraphPreview1.TitleText;
			DashboardPreview.DefInstance.DescriptionText = GetPreviewText(incomeExpenseGraphPreview1.PanelType);
			DashboardPreview.DefInstance.PanelPreviewImage = incomeExpenseGraphPreview1.PanelPreviewImage;
			DashboardPreview.DefInstance.AllowMultiple = incomeExpenseGraphPreview1.AllowMultiple;
			DashboardPreview.DefInstance.PanelExists = incomeExpenseGraphPreview1.PanelExists;
			DashboardPreview.DefInstance.PanelType = incomeExpenseGraphPreview1.PanelType;
			FormManager.Frm_Shw_Frm(DashboardPreview.DefInstance, 1);
		}

		/// <summary>
		/// Job cash flow to date is checked against the jobs group before AddPanel runs.
		/// </summary>
		private void jobCashFlowToDatePreview1_PanelPreviewAddClicked(object sender)
		{
			if (DashboardPanelManager.DefInstance.PanelGroupSecurityAccessGranted(eDashboardPanelGroup.Jobs))
			{
				_previewManager.AddPanel(jobCashFlowToDatePreview1.PanelType, jobCashFlowToDatePreview1.PanelPreviewImage.Width);
				jobCashFlowToDatePreview1.PanelExists = true;
				jobCashFlowToDatePreview1.Invalidate();
			}
			else
			{
				DisplaySecurityDenialMessage();
			}
		}

		/// <summary>
		/// Removes all job cash flow to date panels with RemoveAll, then resets the preview flag.
		/// </summary>
		private void jobCashFlowToDatePreview1_PanelPreviewRemoveAllClicked(object sender)
		{
			_previewManager.RemoveAll(jobCashFlowToDatePreview1.PanelType);
			jobCashFlowToDatePreview1.PanelExists = false;
			jobCashFlowToDatePreview1.Invalidate();
		}

		/// <summary>
		/// Shows the shared preview form for job cash flow to date.
		/// </summary>
		private void jobCashFlowToDatePreview1_PanelPreviewShowPreviewClicked(object sender)
		{
			DashboardPreview.DefInstance.SetPreviewManager(ref _previewManager);
			DashboardPreview.DefInstance.TitleText = jobCashFlowToDatePreview1.TitleText;
			DashboardPreview.DefInstance.DescriptionText = GetPreviewText(jobCashFlowToDatePreview1.PanelType);
			DashboardPreview.DefInstance.PanelPreviewImage = jobCashFlowToDatePreview1.PanelPreviewImage;
			DashboardPreview.DefInstance.AllowMultiple = jobCashFlowToDatePreview1.AllowMultiple;
			DashboardPreview.DefInstance.PanelExists = jobCashFlowToDatePreview1.PanelExists;
			DashboardPreview.DefInstance.PanelType = jobCashFlowToDatePreview1.PanelType;
			FormManager.Frm_Shw_Frm(DashboardPreview.DefInstance, 1);
		}

		/// <summary>
		/// Adds a job committed costs panel when the jobs group is granted.
		/// </summary>
		private void jobCommittedCostsPreview1_PanelPreviewAddClicked(object sender)
		{
			if (DashboardPanelManager.DefInstance.PanelGroupSecurityAccessGranted(eDashboardPanelGroup.Jobs))
			{
				_previewManager.AddPanel(jobCommittedCostsPreview1.PanelType, jobCommittedCostsPreview1.PanelPreviewImage.Width);
				jobCommittedCostsPreview1.PanelExists = true;
				jobCommittedCostsPreview1.Invalidate();
			}
			else
			{
				DisplaySecurityDenialMessage();
			}
		}

		/// <summary>
		/// Clears every job committed costs panel through RemoveAll and marks the preview empty.
		/// </summary>
		private void jobCommittedCostsPreview1_PanelPreviewRemoveAllClicked(object sender)
		{
			_previewManager.RemoveAll(jobCommittedCostsPreview1.PanelType);
			jobCommittedCostsPreview1.PanelExists = false;
			jobCommittedCostsPreview1.Invalidate();
		}

		/// <summary>
		/// Shows the shared preview form for job committed costs.
		/// </summary>
		private void jobCommittedCostsPreview1_PanelPreviewShowPreviewClicked(object sender)
		{
			DashboardPreview.DefInstance.SetPreviewManager(ref _previewManager);
			DashboardPreview.DefInstance.TitleText = jobCommittedCostsPreview1.TitleText;
			DashboardPreview.DefInstance.DescriptionText = GetPreviewText(jobCommittedCostsPreview1.PanelType);
			DashboardPreview.DefInstance.PanelPreviewImage = jobCommittedCostsPreview1.PanelPreviewImage;
			DashboardPreview.DefInstance.AllowMultiple = jobCommittedCostsPreview1.AllowMultiple;
			DashboardPreview.DefInstance.PanelExists = jobCommittedCostsPreview1.PanelExists;
			DashboardPreview.DefInstance.PanelType = jobCommittedCostsPreview1.PanelType;
			FormManager.Frm_Shw_Frm(DashboardPreview.DefInstance, 1);
		}

		/// <summary>
		/// Adds a job contract, budget and cost to date panel under the jobs access check.
		/// </summary>
		private void jobContractBudgetCostToDatePreview1_PanelPreviewAddClicked(object sender)
		{
			if (DashboardPanelManager.DefInstance.PanelGroupSecurityAccessGranted(eDashboardPanelGroup.Jobs))
			{
				_previewManager.AddPanel(jobContractBudgetCostToDatePreview1.PanelType, jobContractBudgetCostToDatePreview1.PanelPreviewImage.Width);
				jobContractBudgetCostToDatePreview1.PanelExists = true;
				jobContractBudgetCostToDatePreview1.Invalidate();
			}
			else
			{
				DisplaySecurityDenialMessage();
			}
		}

		/// <summary>
		/// Removes all panels of this job contract type with RemoveAll, then resets and repaints.
		/// </summary>
		private void jobContractBudgetCostToDatePreview1_PanelPreviewRemoveAllClicked(object sender)
		{
			_previewManager.RemoveAll(jobContractBudgetCostToDatePreview1.PanelType);
			jobContractBudgetCostToDatePreview1.PanelExists = false;
			jobContractBudgetCostToDatePreview1.Invalidate();
		}

		/// <summary>
		/// Shows the shared preview form for the job contract, budget and cost to date preview.
		/// </summary>
		private void jobContractBudgetCostToDatePreview1_PanelPreviewShowPreviewClicked(object sender)
		{
			DashboardPreview.DefInstance.SetPreviewManager(ref _previewManager);
			DashboardPreview.DefInstance.TitleText = jobContractBudgetCostToDatePreview1.TitleText;
			DashboardPreview.DefInstance.DescriptionText = GetPreviewText(jobContractBudgetCostToDatePreview1.PanelType);
			DashboardPreview.DefInstance.PanelPreviewImage = jobContractBudgetCostToDatePreview1.PanelPreviewImage;
			DashboardPreview.DefInstance.AllowMultiple = jobContractBudgetCostToDatePreview1.AllowMultiple;
			DashboardPreview.DefInstance.PanelExists = jobContractBudgetCostToDatePreview1.PanelExists;
			DashboardPreview.DefInstance.PanelType = jobContractBudgetCostToDatePreview1.PanelType;
			FormManager.Frm_Shw_Frm(DashboardPreview.DefInstance, 1);
		}

		/// <summary>
		/// Job costs by cost type is gated by the jobs group, not general ledger.
		/// </summary>
		private void jobCostsByCostTypePreview1_PanelPreviewAddClicked(object sender)
		{
			if (DashboardPanelManager.DefInstance.PanelGroupSecurityAccessGranted(eDashboardPanelGroup.Jobs))
			{
				_previewManager.AddPanel(jobCostsByCostTypePreview1.PanelType, jobCostsByCostTypePreview1.PanelPreviewImage.Width);
				jobCostsByCostTypePreview1.PanelExists = true;
				jobCostsByCostTypePreview1.Invalidate();
			}
			else
			{
				DisplaySecurityDenialMessage();
			}
		}

		/// <summary>
		/// Clears all job costs by cost type panels with RemoveAll.
		/// </summary>
		private void jobCostsByCostTypePreview1_PanelPreviewRemoveAllClicked(object sender)
		{
			_previewManager.RemoveAll(jobCostsByCostTypePreview1.PanelType);
			jobCostsByCostTypePreview1.PanelExists = false;
			jobCostsByCostTypePreview1.Invalidate();
		}

		/// <summary>
		/// Shows the shared preview form for job costs by cost type.
		/// </summary>
		private void jobCostsByCostTypePreview1_PanelPreviewShowPreviewClicked(object sender)
		{
			DashboardPreview.DefInstance.SetPreviewManager(ref _previewManager);
			DashboardPreview.DefInstance.TitleText = jobCostsByCostTypePreview1.TitleText;
			DashboardPreview.DefInstance.DescriptionText = GetPreviewText(jobCostsByCostTypePreview1.PanelType);
			DashboardPreview.DefInstance.PanelPreviewImage = jobCostsByCostTypePreview1.PanelPreviewImage;
			DashboardPreview.DefInstance.AllowMultiple = jobCostsByCostTypePreview1.AllowMultiple;
			DashboardPreview.DefInstance.PanelExists = jobCostsByCostTypePreview1.PanelExists;
			DashboardPreview.DefInstance.PanelType = jobCostsByCostTypePreview1.PanelType;
			FormManager.Frm_Shw_Frm(DashboardPreview.DefInstance, 1);
		}

		/// <summary>
		/// Adds a job hours over budget panel when jobs access is granted.
		/// </summary>
		private void jobHoursOverBudgetPreview1_PanelPreviewAddClicked(object sender)
		{
			if (DashboardPanelManager.DefInstance.PanelGroupSecurityAccessGranted(eDashboardPanelGroup.Jobs))
			{
				_previewManager.AddPanel(jobHoursOverBudgetPreview1.PanelType, jobHoursOverBudgetPreview1.PanelPreviewImage.Width);
				jobHoursOverBudgetPreview1.PanelExists = true;
				jobHoursOverBudgetPreview1.Invalidate();
			}
			else
			{
				DisplaySecurityDenialMessage();
			}
		}

		/// <summary>
		/// Removes every job hours over budget panel through RemoveAll and clears the flag.
		/// </summary>
		private void jobHoursOverBudgetPreview1_PanelPreviewRemoveAllClicked(object sender)
		{
			_previewManager.RemoveAll(jobHoursOverBudgetPreview1.PanelType);
			jobHoursOverBudgetPreview1.PanelExists = false;
			jobHoursOverBudgetPreview1.Invalidate();
		}

		/// <summary>
		/// Shows the shared preview form for job hours over budget.
		/// </summary>
		private void jobHoursOverBudgetPreview1_PanelPreviewShowPreviewClicked(object sender)
		{
			DashboardPreview.DefInstance.SetPreviewManager(ref _previewManager);
			DashboardPreview.DefInstance.TitleText = jobHoursOverBudgetPreview1.TitleText;
			DashboardPreview.DefInstance.DescriptionText = GetPreviewText(jobHoursOverBudgetPreview1.PanelType);
			DashboardPreview.DefInstance.PanelPreviewImage = jobHoursOverBudgetPreview1.PanelPreviewImage;
			DashboardPreview.DefInstance.AllowMultiple = jobHoursOverBudgetPreview1.AllowMultiple;
			DashboardPreview.DefInstance.PanelExists = jobHoursOverBudgetPreview1.PanelExists;
			DashboardPreview.DefInstance.PanelType = jobHoursOverBudgetPreview1.PanelType;
			FormManager.Frm_Shw_Frm(DashboardPreview.DefInstance, 1);
		}

		/// <summary>
		/// Job receivables aging is checked against the receivables group, not jobs, before being
		/// added.
		/// </summary>
		private void jobReceivablesAgingPreview1_PanelPreviewAddClicked(object sender)
		{
			if (DashboardPanelManager.DefInstance.PanelGroupSecurityAccessGranted(eDashboardPanelGroup.Receivables))
			{
				_previewManager.AddPanel(jobReceivablesAgingPreview1.PanelType, jobReceivablesAgingPreview1.PanelPreviewImage.Width);
				jobReceivablesAgingPreview1.PanelExists = true;
				jobReceivablesAgingPreview1.Invalidate();
			}
			else
			{
				DisplaySecurityDenialMessage();
			}
		}

		/// <summary>
		/// Removes the job receivables aging panel through RemovePanel, leaving other panel types
		/// untouched.
		/// </summary>
		private void jobReceivablesAgingPreview1_PanelPreviewRemoveClicked(object sender)
		{
			_previewManager.RemovePanel(jobReceivablesAgingPreview1.PanelType, "");
			jobReceivablesAgingPreview1.PanelExists = false;
			jobReceivablesAgingPreview1.Invalidate();
		}

		/// <summary>
		/// Shows the shared preview form for job receivables aging.
		/// </summary>
		private void jobReceivablesAgingPreview1_PanelPreviewShowPreviewClicked(object sender)
		{
			DashboardPreview.DefInstance.SetPreviewManager(ref _previewManager);
			DashboardPreview.DefInstance.TitleText = jobReceivablesAgingPreview1.TitleText;
			DashboardPreview.DefInstance.DescriptionText = GetPreviewText(jobReceivablesAgingPreview1.PanelType);
			DashboardPreview.DefInstance.PanelPreviewImage = jobReceivablesAgingPreview1.PanelPreviewImage;
			DashboardPreview.DefInstance.AllowMultiple = jobReceivablesAgingPreview1.AllowMultiple;
			DashboardPreview.DefInstance.PanelExists = jobReceivablesAgingPreview1.PanelExists;
			DashboardPreview.DefInstance.PanelType = jobReceivablesAgingPreview1.PanelType;
			FormManager.Frm_Shw_Frm(DashboardPreview.DefInstance, 1);
		}

		/// <summary>
		/// Adds the payables retention-by-job panel under the jobs access check. In the Canada
		/// edition the same control carries the holdback title and image.
		/// </summary>
		private void jobRetentionFromPayablesPreview1_PanelPreviewAddClicked(object sender)
		{
			if (DashboardPanelManager.DefInstance.PanelGroupSecurityAccessGranted(eDashboardPanelGroup.Jobs))
			{
				_previewManager.AddPanel(jobRetentionFromPayablesPreview1.PanelType, jobRetentionFromPayablesPreview1.PanelPreviewImage.Width);
				jobRetentionFromPayablesPreview1.PanelExists = true;
				jobRetentionFromPayablesPreview1.Invalidate();
			}
			else
			{
				DisplaySecurityDenialMessage();
			}
		}

		/// <summary>
		/// Removes all payables retention-by-job panels with RemoveAll.
		/// </summary>
		private void jobRetentionFromPayablesPreview1_PanelPreviewRemoveAllClicked(object sender)
		{
			_previewManager.RemoveAll(jobRetentionFromPayablesPreview1.PanelType);
			jobRetentionFromPayablesPreview1.PanelExists = false;
			jobRetentionFromPayablesPreview1.Invalidate();
		}

		/// <summary>
		/// Shows the shared preview form with this preview's current title. For the Canada edition
		/// that is the holdback title set in SetUpPanels.
		/// </summary>
		private void jobRetentionFromPayablesPreview1_PanelPreviewShowPreviewClicked(object sender)
		{
			DashboardPreview.DefInstance.SetPreviewManager(ref _previewManager);
			DashboardPreview.DefInstance.TitleText = jobRetentionFromPayablesPreview1.TitleText;
			DashboardPreview.DefInstance.DescriptionText = GetPreviewText(jobRetentionFromPayablesPreview1.PanelType);
			DashboardPreview.DefInstance.PanelPreviewImage = jobRetentionFromPayablesPreview1.PanelPreviewImage;
			DashboardPreview.DefInstance.AllowMultiple = jobRetentionFromPayablesPreview1.AllowMultiple;
			DashboardPreview.DefInstance.PanelExists = jobRetentionFromPayablesPreview1.PanelExists;
			DashboardPreview.DefInstance.PanelType = jobRetentionFromPayablesPreview1.PanelType;
			FormManager.Frm_Shw_Frm(DashboardPreview.DefInstance, 1);
		}

		/// <summary>
		/// Adds a job tasks today panel when the jobs group is granted.
		/// </summary>
		private void jobTasksTodayPreview1_PanelPreviewAddClicked(object sender)
		{
			if (DashboardPanelManager.DefInstance.PanelGroupSecurityAccessGranted(eDashboardPanelGroup.Jobs))
			{
				_previewManager.AddPanel(jobTasksTodayPreview1.PanelType, jobTasksTodayPreview1.PanelPreviewImage.Width);
				jobTasksTodayPreview1.PanelExists = true;
				jobTasksTodayPreview1.Invalidate();
			}
			else
			{
				DisplaySecurityDenialMessage();
			}
		}

		/// <summary>
		/// Clears every job tasks today panel through RemoveAll.
		/// </summary>
		private void jobTasksTodayPreview1_PanelPreviewRemoveAllClicked(object sender)
		{
			_previewManager.RemoveAll(jobTasksTodayPreview1.PanelType);
			jobTasksTodayPreview1.PanelExists = false;
			jobTasksTodayPreview1.Invalidate();
		}

		/// <summary>
		/// Shows the shared preview form for job tasks today.
		/// </summary>
		private void jobTasksTodayPreview1_PanelPreviewShowPreviewClicked(object sender)
		{
			DashboardPreview.DefInstance.SetPreviewManager(ref _previewManager);
			DashboardPreview.DefInstance.TitleText = jobTasksTodayPreview1.TitleText;
			DashboardPreview.DefInstance.DescriptionText = GetPreviewText(jobTasksTodayPreview1.PanelType);
			DashboardPreview.DefInstance.PanelPreviewImage = jobTasksTodayPreview1.PanelPreviewImage;
			DashboardPreview.DefInstance.AllowMultiple = jobTasksTodayPreview1.AllowMultiple;
			DashboardPreview.DefInstance.PanelExists = jobTasksTodayPreview1.PanelExists;
			DashboardPreview.DefInstance.PanelType = jobTasksTodayPreview1.PanelType;
			FormManager.Frm_Shw_Frm(DashboardPreview.DefInstance, 1);
		}

		/// <summary>
		/// Adds a job tasks tomorrow panel under the jobs access check.
		/// </summary>
		private void jobTasksTomorrowPreview1_PanelPreviewAddClicked(object sender)
		{
			if (DashboardPanelManager.DefInstance.PanelGroupSecurityAccessGranted(eDashboardPanelGroup.Jobs))
			{
				_previewManager.AddPanel(jobTasksTomorrowPreview1.PanelType, jobTasksTomorrowPreview1.PanelPreviewImage.Width);
				jobTasksTomorrowPreview1.PanelExists = true;
				jobTasksTomorrowPreview1.Invalidate();
			}
			else
			{
				DisplaySecurityDenialMessage();
			}
		}

		/// <summary>
		/// Removes all job tasks tomorrow panels with RemoveAll and resets the flag.
		/// </summary>
		private void jobTasksTomorrowPreview1_PanelPreviewRemoveAllClicked(object sender)
		{
			_previewManager.RemoveAll(jobTasksTomorrowPreview1.PanelType);
			jobTasksTomorrowPreview1.PanelExists = false;
			jobTasksTomorrowPreview1.Invalidate();
		}

		/// <summary>
		/// Shows the shared preview form for job tasks tomorrow.
		/// </summary>
		private void jobTasksTomorrowPreview1_PanelPreviewShowPreviewClicked(object sender)
		{
			DashboardPreview.DefInstance.SetPreviewManager(ref _previewManager);
			DashboardPreview.DefInstance.TitleText = jobTasksTomorrowPreview1.TitleText;
			DashboardPreview.DefInstance.DescriptionText = GetPreviewText(jobTasksTomorrowPreview1.PanelType);
			DashboardPreview.DefInstance.PanelPreviewImage = jobTasksTomorrowPreview1.PanelPreviewImage;
			DashboardPreview.DefInstance.AllowMultiple = jobTasksTomorrowPreview1.AllowMultiple;
			DashboardPreview.DefInstance.PanelExists = jobTasksTomorrowPreview1.PanelExists;
			DashboardPreview.DefInstance.PanelType = jobTasksTomorrowPreview1.PanelType;
			FormManager.Frm_Shw_Frm(DashboardPreview.DefInstance, 1);
		}

		/// <summary>
		/// Adds the receivables retention panel under the jobs access check. Its Canada title and
		/// image come from SetUpPanels and Load.
		/// </summary>
		private void jobsRetentionFromReceivablesPreview1_PanelPreviewAddClicked(object sender)
		{
			if (DashboardPanelManager.DefInstance.PanelGroupSecurityAccessGranted(eDashboardPanelGroup.Jobs))
			{
				_previewManager.AddPanel(jobsRetentionFromReceivablesPreview1.PanelType, jobsRetentionFromReceivablesPreview1.PanelPreviewImage.Width);
				jobsRetentionFromReceivablesPreview1.PanelExists = true;
				jobsRetentionFromReceivablesPreview1.Invalidate();
			}
			else
			{
				DisplaySecurityDenialMessage();
			}
		}

		/// <summary>
		/// Removes all receivables retention panels with RemoveAll.
		/// </summary>
		private void jobsRetentionFromReceivablesPreview1_PanelPreviewRemoveAllClicked(object sender)
		{
			_previewManager.RemoveAll(jobsRetentionFromReceivablesPreview1.PanelType);
			jobsRetentionFromReceivablesPreview1.PanelExists = false;
			jobsRetentionFromReceivablesPreview1.Invalidate();
		}

		/// <summary>
		/// Shows the shared preview form with the receivables retention preview's current title and
		/// image, which may be the Canada holdback versions.
		/// </summary>
		private void jobsRetentionFromReceivablesPreview1_PanelPreviewShowPreviewClicked(object sender)
		{
			DashboardPreview.DefInstance.SetPreviewManager(ref _previewManager);
			DashboardPreview.DefInstance.TitleText = jobsRetentionFromReceivablesPreview1.TitleText;
			DashboardPreview.DefInstance.DescriptionText = GetPreviewText(jobsRetentionFromReceivablesPreview1.PanelType);
			DashboardPreview.DefInstance.PanelPreviewImage = jobsRetentionFromReceivablesPreview1.PanelPreviewImage;
			DashboardPreview.DefInstance.AllowMultiple = jobsRetentionFromReceivablesPreview1.AllowMultiple;
			DashboardPreview.DefInstance.PanelExists = jobsRetentionFromReceivablesPreview1.PanelExists;
			DashboardPreview.DefInstance.PanelType = jobsRetentionFromReceivablesPreview1.PanelType;
			FormManager.Frm_Shw_Frm(DashboardPreview.DefInstance, 1);
		}

		/// <summary>
		/// My alerts is the only preview gated by the alerts group.
		/// </summary>
		private void myAlertsPreview1_PanelPreviewAddClicked(object sender)
		{
			if (DashboardPanelManager.DefInstance.PanelGroupSecurityAccessGranted(eDashboardPanelGroup.Alerts))
			{
				_previewManager.AddPanel(myAlertsPreview1.PanelType, myAlertsPreview1.PanelPreviewImage.Width);
				myAlertsPreview1.PanelExists = true;
				myAlertsPreview1.Invalidate();
			}
			else
			{
				DisplaySecurityDenialMessage();
			}
		}

		/// <summary>
		/// Removes the alerts panel through RemovePanel and clears the preview flag.
		/// </summary>
		private void myAlertsPreview1_PanelPreviewRemoveClicked(object sender)
		{
			_previewManager.RemovePanel(myAlertsPreview1.PanelType, "");
			myAlertsPreview1.PanelExists = false;
			myAlertsPreview1.Invalidate();
		}

		/// <summary>
		/// Shows the shared preview form for the alerts preview.
		/// </summary>
		private void myAlertsPreview1_PanelPreviewShowPreviewClicked(object sender)
		{
			DashboardPreview.DefInstance.SetPreviewManager(ref _previewManager);
			DashboardPreview.DefInstance.TitleText = myAlertsPreview1.TitleText;
			DashboardPreview.DefInstance.DescriptionText = GetPreviewText(myAlertsPreview1.PanelType);
			DashboardPreview.DefInstance.PanelPreviewImage = myAlertsPreview1.PanelPreviewImage;
			DashboardPreview.DefInstance.AllowMultiple = myAlertsPreview1.AllowMultiple;
			DashboardPreview.DefInstance.PanelExists = myAlertsPreview1.PanelExists;
			DashboardPreview.DefInstance.PanelType = myAlertsPreview1.PanelType;
			FormManager.Frm_Shw_Frm(DashboardPreview.DefInstance, 1);
		}

		/// <summary>
		/// Outstanding change orders is checked against the jobs group before AddPanel.
		/// </summary>
		private void outstandingChangeOrdersPreview1_PanelPreviewAddClicked(object sender)
		{
			if (DashboardPanelManager.DefInstance.PanelGroupSecurityAccessGranted(eDashboardPanelGroup.Jobs))
			{
				_previewManager.AddPanel(outstandingChangeOrdersPreview1.PanelType, outstandingChangeOrdersPreview1.PanelPreviewImage.Width);
				outstandingChangeOrdersPreview1.PanelExists = true;
				outstandingChangeOrdersPreview1.Invalidate();
			}
			else
			{
				DisplaySecurityDenialMessage();
			}
		}

		/// <summary>
		/// Removes the outstanding change orders panel by type, then resets the preview.
		/// </summary>
		private void outstandingChangeOrdersPreview1_PanelPreviewRemoveClicked(object sender)
		{
			_previewManager.RemovePanel(outstandingChangeOrdersPreview1.PanelType, "");
			outstandingChangeOrdersPreview1.PanelExists = false;
			outstandingChangeOrdersPreview1.Invalidate();
		}

		/// <summary>
		/// Shows the shared preview form for outstanding change orders.
		/// </summary>
		private void outstandingChangeOrdersPreview1_PanelPreviewShowPreviewClicked(object sender)
		{
			DashboardPreview.DefInstance.SetPreviewManager(ref _previewManager);
			DashboardPreview.DefInstance.TitleText = outstandingChangeOrdersPreview1.TitleText;
			DashboardPreview.DefInstance.DescriptionText = GetPreviewText(outstandingChangeOrdersPreview1.PanelType);
			DashboardPreview.DefInstance.PanelPreviewImage = outstandingChangeOrdersPreview1.PanelPreviewImage;
			DashboardPreview.DefInstance.AllowMultiple = outstandingChangeOrdersPreview1.AllowMultiple;
			DashboardPreview.DefInstance.PanelExists = outstandingChangeOrdersPreview1.PanelExists;
			DashboardPreview.DefInstance.PanelType = outstandingChangeOrdersPreview1.PanelType;
			FormManager.Frm_Shw_Frm(DashboardPreview.DefInstance, 1);
		}

		/// <summary>
		/// Adds the payables summary panel when the payables group is granted.
		/// </summary>
		private void payablesPreview1_PanelPreviewAddClicked(object sender)
		{
			if (DashboardPanelManager.DefInstance.PanelGroupSecurityAccessGranted(eDashboardPanelGroup.Payables))
			{
				_previewManager.AddPanel(payablesPreview1.PanelType, payablesPreview1.PanelPreviewImage.Width);
				payablesPreview1.PanelExists = true;
				payablesPreview1.Invalidate();
			}
			else
			{
				DisplaySecurityDenialMessage();
			}
		}

		/// <summary>
		/// Removes the payables summary panel through RemovePanel.
		/// </summary>
		private void payablesPreview1_PanelPreviewRemoveClicked(object sender)
		{
			_previewManager.RemovePanel(payablesPreview1.PanelType, "");
			payablesPreview1.PanelExists = false;
			payablesPreview1.Invalidate();
		}

		/// <summary>
		/// Shows the shared preview form for the payables summary preview.
		/// </summary>
		private void payablesPreview1_PanelPreviewShowPreviewClicked(object sender)
		{
			DashboardPreview.DefInstance.SetPreviewManager(ref _previewManager);
			DashboardPreview.DefInstance.TitleText = payablesPreview1.TitleText;
			DashboardPreview.DefInstance.DescriptionText = GetPreviewText(payablesPreview1.PanelType);
			DashboardPreview.DefInstance.PanelPreviewImage = payablesPreview1.PanelPreviewImage;
			DashboardPreview.DefInstance.AllowMultiple = payablesPreview1.AllowMultiple;
			DashboardPreview.DefInstance.PanelExists = payablesPreview1.PanelExists;
			DashboardPreview.DefInstance.PanelType = payablesPreview1.PanelType;
			FormManager.Frm_Shw_Frm(DashboardPreview.DefInstance, 1);
		}

		/// <summary>
		/// Adds the receivables summary panel under the receivables access check.
		/// </summary>
		private void receivablesPreview1_PanelPreviewAddClicked(object sender)
		{
			if (DashboardPanelManager.DefInstance.PanelGroupSecurityAccessGranted(eDashboardPanelGroup.Receivables))
			{
				_previewManager.AddPanel(receivablesPreview1.PanelType, receivablesPreview1.PanelPreviewImage.Width);
				receivablesPreview1.PanelExists = true;
				receivablesPreview1.Invalidate();
			}
			else
			{
				DisplaySecurityDenialMessage();
			}
		}

		/// <summary>
		/// Removes the receivables summary panel and clears the flag.
		/// </summary>
		private void receivablesPreview1_PanelPreviewRemoveClicked(object sender)
		{
			_previewManager.RemovePanel(receivablesPreview1.PanelType, "");
			receivablesPreview1.PanelExists = false;
			receivablesPreview1.Invalidate();
		}

		/// <summary>
		/// Shows the shared preview form for the receivables summary preview.
		/// </summary>
		private void receivablesPreview1_PanelPreviewShowPreviewClicked(object sender)
		{
			DashboardPreview.DefInstance.SetPreviewManager(ref _previewManager);
			DashboardPreview.DefInstance.TitleText = receivablesPreview1.TitleText;
			DashboardPreview.DefInstance.DescriptionText = GetPreviewText(receivablesPreview1.PanelType);
			DashboardPreview.DefInstance.PanelPreviewImage = receivablesPreview1.PanelPreviewImage;
			DashboardPreview.DefInstance.AllowMultiple = receivablesPreview1.AllowMultiple;
			DashboardPreview.DefInstance.PanelExists = receivablesPreview1.PanelExists;
			DashboardPreview.DefInstance.PanelType = receivablesPreview1.PanelType;
			FormManager.Frm_Shw_Frm(DashboardPreview.DefInstance, 1);
		}

		/// <summary>
		/// Adds the service receivables panel when the receivables group is granted.
		/// </summary>
		private void receivablesServicePreview1_PanelPreviewAddClicked(object sender)
		{
			if (DashboardPanelManager.DefInstance.PanelGroupSecurityAccessGranted(eDashboardPanelGroup.Receivables))
			{
				_previewManager.AddPanel(receivablesServicePreview1.PanelType, receivablesServicePreview1.PanelPreviewImage.Width);
				receivablesServicePreview1.PanelExists = true;
				receivablesServicePreview1.Invalidate();
			}
			else
			{
				DisplaySecurityDenialMessage();
			}
		}

		/// <summary>
		/// Removes the service receivables panel by type.
		/// </summary>
		private void receivablesServicePreview1_PanelPreviewRemoveClicked(object sender)
		{
			_previewManager.RemovePanel(receivablesServicePreview1.PanelType, "");
			receivablesServicePreview1.PanelExists = false;
			receivablesServicePreview1.Invalidate();
		}

		/// <summary>
		/// Shows the shared preview form for service receivables.
		/// </summary>
		private void receivablesServicePreview1_PanelPreviewShowPreviewClicked(object sender)
		{
			DashboardPreview.DefInstance.SetPreviewManager(ref _previewManager);
			DashboardPreview.DefInstance.TitleText = receivablesServicePreview1.TitleText;
			DashboardPreview.DefInstance.DescriptionText = GetPreviewText(receivablesServicePreview1.PanelType);
			DashboardPreview.DefInstance.PanelPreviewImage = receivablesServicePreview1.PanelPreviewImage;
			DashboardPreview.DefInstance.AllowMultiple = receivablesServicePreview1.AllowMultiple;
			DashboardPreview.DefInstance.PanelExists = receivablesServicePreview1.PanelExists;
			DashboardPreview.DefInstance.PanelType = receivablesServicePreview1.PanelType;
			FormManager.Frm_Shw_Frm(DashboardPreview.DefInstance, 1);
		}

		/// <summary>
		/// Adds the top customers by contract panel under the receivables access check.
		/// </summary>
		private void topCustomersByContractPreview1_PanelPreviewAddClicked(object sender)
		{
			if (DashboardPanelManager.DefInstance.PanelGroupSecurityAccessGranted(eDashboardPanelGroup.Receivables))
			{
				_previewManager.AddPanel(topCustomersByContractPreview1.PanelType, topCustomersByContractPreview1.PanelPreviewImage.Width);
				topCustomersByContractPreview1.PanelExists = true;
				topCustomersByContractPreview1.Invalidate();
			}
			else
			{
				DisplaySecurityDenialMessage();
			}
		}

		/// <summary>
		/// Removes the top customers by contract panel through RemovePanel.
		/// </summary>
		private void topCustomersByContractPreview1_PanelPreviewRemoveClicked(object sender)
		{
			_previewManager.RemovePanel(topCustomersByContractPreview1.PanelType, "");
			topCustomersByContractPreview1.PanelExists = false;
			topCustomersByContractPreview1.Invalidate();
		}

		/// <summary>
		/// Shows the shared preview form for top customers by contract.
		/// </summary>
		private void topCustomersByContractPreview1_PanelPreviewShowPreviewClicked(object sender)
		{
			DashboardPreview.DefInstance.SetPreviewManager(ref _previewManager);
			DashboardPreview.DefInstance.TitleText = topCustomersByContractPreview1.TitleText;
			DashboardPreview.DefInstance.DescriptionText = GetPreviewText(topCustomersByContractPreview1.PanelType);
			DashboardPreview.DefInstance.PanelPreviewImage = topCustomersByContractPreview1.PanelPreviewImage;
			DashboardPreview.DefInstance.AllowMultiple = topCustomersByContractPreview1.AllowMultiple;
			DashboardPreview.DefInstance.PanelExists = topCustomersByContractPreview1.PanelExists;
			DashboardPreview.DefInstance.PanelType = topCustomersByContractPreview1.PanelType;
			FormManager.Frm_Shw_Frm(DashboardPreview.DefInstance, 1);
		}

		/// <summary>
		/// Adds the top customers by money owed panel when receivables access is granted.
		/// </summary>
		private void topCustomersByMoneyOwedPreview1_PanelPreviewAddClicked(object sender)
		{
			if (DashboardPanelManager.DefInstance.PanelGroupSecurityAccessGranted(eDashboardPanelGroup.Receivables))
			{
				_previewManager.AddPanel(topCustomersByMoneyOwedPreview1.PanelType, topCustomersByMoneyOwedPreview1.PanelPreviewImage.Width);
				topCustomersByMoneyOwedPreview1.PanelExists = true;
				topCustomersByMoneyOwedPreview1.Invalidate();
			}
			else
			{
				DisplaySecurityDenialMessage();
			}
		}

		/// <summary>
		/// Removes the top customers by money owed panel and resets its preview.
		/// </summary>
		private void topCustomersByMoneyOwedPreview1_PanelPreviewRemoveClicked(object sender)
		{
			_previewManager.RemovePanel(topCustomersByMoneyOwedPreview1.PanelType, "");
			topCustomersByMoneyOwedPreview1.PanelExists = false;
			topCustomersByMoneyOwedPreview1.Invalidate();
		}

		/// <summary>
		/// Shows the shared preview form for top customers by money owed.
		/// </summary>
		private void topCustomersByMoneyOwedPreview1_PanelPreviewShowPreviewClicked(object sender)
		{
			DashboardPreview.DefInstance.SetPreviewManager(ref _previewManager);
			DashboardPreview.DefInstance.TitleText = topCustomersByMoneyOwedPreview1.TitleText;
			DashboardPreview.DefInstance.DescriptionText = GetPreviewText(topCustomersByMoneyOwedPreview1.PanelType);
			DashboardPreview.DefInstance.PanelPreviewImage = topCustomersByMoneyOwedPreview1.PanelPreviewImage;
			DashboardPreview.DefInstance.AllowMultiple = topCustomersByMoneyOwedPreview1.AllowMultiple;
			DashboardPreview.DefInstance.PanelExists = topCustomersByMoneyOwedPreview1.PanelExists;
			DashboardPreview.DefInstance.PanelType = topCustomersByMoneyOwedPreview1.PanelType;
			FormManager.Frm_Shw_Frm(DashboardPreview.DefInstance, 1);
		}

		/// <summary>
		/// Adds the top customers panel under the receivables access check.
		/// </summary>
		private void topCustomersPreview1_PanelPreviewAddClicked(object sender)
		{
			if (DashboardPanelManager.DefInstance.PanelGroupSecurityAccessGranted(eDashboardPanelGroup.Receivables))
			{
				_previewManager.AddPanel(topCustomersPreview1.PanelType, topCustomersPreview1.PanelPreviewImage.Width);
				topCustomersPreview1.PanelExists = true;
				topCustomersPreview1.Invalidate();
			}
			else
			{
				DisplaySecurityDenialMessage();
			}
		}

		/// <summary>
		/// Removes the top customers panel by type.
		/// </summary>
		private void topCustomersPreview1_PanelPreviewRemoveClicked(object sender)
		{
			_previewManager.RemovePanel(topCustomersPreview1.PanelType, "");
			topCustomersPreview1.PanelExists = false;
			topCustomersPreview1.Invalidate();
		}

		/// <summary>
		/// Shows the shared preview form for top customers.
		/// </summary>
		private void topCustomersPreview1_PanelPreviewShowPreviewClicked(object sender)
		{
			DashboardPreview.DefInstance.SetPreviewManager(ref _previewManager);
			DashboardPreview.DefInstance.TitleText = topCustomersPreview1.TitleText;
			DashboardPreview.DefInstance.DescriptionText = GetPreviewText(topCustomersPreview1.PanelType);
			DashboardPreview.DefInstance.PanelPreviewImage = topCustomersPreview1.PanelPreviewImage;
			DashboardPreview.DefInstance.AllowMultiple = topCustomersPreview1.AllowMultiple;
			DashboardPreview.DefInstance.PanelExists = topCustomersPreview1.PanelExists;
			DashboardPreview.DefInstance.PanelType = topCustomersPreview1.PanelType;
			FormManager.Frm_Shw_Frm(DashboardPreview.DefInstance, 1);
		}

		/// <summary>
		/// Top expenses is gated by the general ledger group.
		/// </summary>
		private void topExpensesPreview1_PanelPreviewAddClicked(object sender)
		{
			if (DashboardPanelManager.DefInstance.PanelGroupSecurityAccessGranted(eDashboardPanelGroup.GeneralLedger))
			{
				_previewManager.AddPanel(topExpensesPreview1.PanelType, topExpensesPreview1.PanelPreviewImage.Width);
				topExpensesPreview1.PanelExists = true;
				topExpensesPreview1.Invalidate();
			}
			else
			{
				DisplaySecurityDenialMessage();
			}
		}

		/// <summary>
		/// Removes the top expenses panel through RemovePanel.
		/// </summary>
		private void topExpensesPreview1_PanelPreviewRemoveClicked(object sender)
		{
			_previewManager.RemovePanel(topExpensesPreview1.PanelType, "");
			topExpensesPreview1.PanelExists = false;
			topExpensesPreview1.Invalidate();
		}

		/// <summary>
		/// Shows the shared preview form for top expenses.
		/// </summary>
		private void topExpensesPreview1_PanelPreviewShowPreviewClicked(object sender)
		{
			DashboardPreview.DefInstance.SetPreviewManager(ref _previewManager);
			DashboardPreview.DefInstance.TitleText = topExpensesPreview1.TitleText;
			DashboardPreview.DefInstance.DescriptionText = GetPreviewText(topExpensesPreview1.PanelType);
			DashboardPreview.DefInstance.PanelPreviewImage = topExpensesPreview1.PanelPreviewImage;
			DashboardPreview.DefInstance.AllowMultiple = topExpensesPreview1.AllowMultiple;
			DashboardPreview.DefInstance.PanelExists = topExpensesPreview1.PanelExists;
			DashboardPreview.DefInstance.PanelType = topExpensesPreview1.PanelType;
			FormManager.Frm_Shw_Frm(DashboardPreview.DefInstance, 1);
		}

		/// <summary>
		/// Adds the top service customers panel when the receivables group is granted.
		/// </summary>
		private void topServiceCustomersPreview1_PanelPreviewAddClicked(object sender)
		{
			if (DashboardPanelManager.DefInstance.PanelGroupSecurityAccessGranted(eDashboardPanelGroup.Receivables))
			{
				_previewManager.AddPanel(topServiceCustomersPreview1.PanelType, topServiceCustomersPreview1.PanelPreviewImage.Width);
				topServiceCustomersPreview1.PanelExists = true;
				topServiceCustomersPreview1.Invalidate();
			}
			else
			{
				DisplaySecurityDenialMessage();
			}
		}

		/// <summary>
		/// Removes the top service customers panel and clears the flag.
		/// </summary>
		private void topServiceCustomersPreview1_PanelPreviewRemoveClicked(object sender)
		{
			_previewManager.RemovePanel(topServiceCustomersPreview1.PanelType, "");
			topServiceCustomersPreview1.PanelExists = false;
			topServiceCustomersPreview1.Invalidate();
		}

		/// <summary>
		/// Shows the shared preview form for top service customers.
		/// </summary>
		private void topServiceCustomersPreview1_PanelPreviewShowPreviewClicked(object sender)
		{
			DashboardPreview.DefInstance.SetPreviewManager(ref _previewManager);
			DashboardPreview.DefInstance.TitleText = topServiceCustomersPreview1.TitleText;
			DashboardPreview.DefInstance.DescriptionText = GetPreviewText(topServiceCustomersPreview1.PanelType);
			DashboardPreview.DefInstance.PanelPreviewImage = topServiceCustomersPreview1.PanelPreviewImage;
			DashboardPreview.DefInstance.AllowMultiple = topServiceCustomersPreview1.AllowMultiple;
			DashboardPreview.DefInstance.PanelExists = topServiceCustomersPreview1.PanelExists;
			DashboardPreview.DefInstance.PanelType = topServiceCustomersPreview1.PanelType;
			FormManager.Frm_Shw_Frm(DashboardPreview.DefInstance, 1);
		}

		/// <summary>
		/// Top vendors is checked against the payables group before being added.
		/// </summary>
		private void topVendorsPreview1_PanelPreviewAddClicked(object sender)
		{
			if (DashboardPanelManager.DefInstance.PanelGroupSecurityAccessGranted(eDashboardPanelGroup.Payables))
			{
				_previewManager.AddPanel(topVendorsPreview1.PanelType, topVendorsPreview1.PanelPreviewImage.Width);
				topVendorsPreview1.PanelExists = true;
				topVendorsPreview1.Invalidate();
			}
			else
			{
				DisplaySecurityDenialMessage();
			}
		}

		/// <summary>
		/// Removes the top vendors panel by type.
		/// </summary>
		private void topVendorsPreview1_PanelPreviewRemoveClicked(object sender)
		{
			_previewManager.RemovePanel(topVendorsPreview1.PanelType, "");
			topVendorsPreview1.PanelExists = false;
			topVendorsPreview1.Invalidate();
		}

		/// <summary>
		/// Shows the shared preview form for top vendors.
		/// </summary>
		private void topVendorsPreview1_PanelPreviewShowPreviewClicked(object sender)
		{
			DashboardPreview.DefInstance.SetPreviewManager(ref _previewManager);
			DashboardPreview.DefInstance.TitleText = topVendorsPreview1.TitleText;
			DashboardPreview.DefInstance.DescriptionText = GetPreviewText(topVendorsPreview1.PanelType);
			DashboardPreview.DefInstance.PanelPreviewImage = topVendorsPreview1.PanelPreviewImage;
			DashboardPreview.DefInstance.AllowMultiple = topVendorsPreview1.AllowMultiple;
			DashboardPreview.DefInstance.PanelExists = topVendorsPreview1.PanelExists;
			DashboardPreview.DefInstance.PanelType = topVendorsPreview1.PanelType;
			FormManager.Frm_Shw_Frm(DashboardPreview.DefInstance, 1);
		}

		/// <summary>
		/// Under-billed jobs is gated by the jobs group. Its preview also receives focus when the
		/// tab at index 3 is selected.
		/// </summary>
		private void underBilledJobsPreview1_PanelPreviewAddClicked(object sender)
		{
			if (DashboardPanelManager.DefInstance.PanelGroupSecurityAccessGranted(eDashboardPanelGroup.Jobs))
			{
				_previewManager.AddPanel(underBilledJobsPreview1.PanelType, underBilledJobsPreview1.PanelPreviewImage.Width);
				underBilledJobsPreview1.PanelExists = true;
				underBilledJobsPreview1.Invalidate();
			}
			else
			{
				DisplaySecurityDenialMessage();
			}
		}

		/// <summary>
		/// Removes the under-billed jobs panel through RemovePanel, then clears and repaints the
		/// preview.
		/// </summary>
		private void underBilledJobsPreview1_PanelPreviewRemoveClicked(object sender)
		{
			_previewManager.RemovePanel(underBilledJobsPreview1.PanelType, "");
			underBilledJobsPreview1.PanelExists = false;
			underBilledJobsPreview1.Invalidate();
		}

		/// <summary>
		/// Shows the shared preview form for under-billed jobs. As in every show handler, the
		/// manager is handed over first so the preview form acts on the same dashboard.
		/// </summary>
		private void underBilledJobsPreview1_PanelPreviewShowPreviewClicked(object sender)
		{
			DashboardPreview.DefInstance.SetPreviewManager(ref _previewManager);
			DashboardPreview.DefInstance.TitleText = underBilledJobsPreview1.TitleText;
			DashboardPreview.DefInstance.DescriptionText = GetPreviewText(underBilledJobsPreview1.PanelType);
			DashboardPreview.DefInstance.PanelPreviewImage = underBilledJobsPreview1.PanelPreviewImage;
			DashboardPreview.DefInstance.AllowMultiple = underBilledJobsPreview1.AllowMultiple;
			DashboardPreview.DefInstance.PanelExists = underBilledJobsPreview1.PanelExists;
			DashboardPreview.DefInstance.PanelType = underBilledJobsPreview1.PanelType;
			FormManager.Frm_Shw_Frm(DashboardPreview.DefInstance, 1);
		}
	}
}
