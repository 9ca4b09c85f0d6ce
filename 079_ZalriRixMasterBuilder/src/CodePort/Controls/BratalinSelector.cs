/*
 * Builds a form entirely in code that lists government forms and hands one of them, or the filing
 * history, to an external viewer program. Derived screens fill selectedForms, either directly or
 * through the state combo (which reloads it with that state's certified payroll forms), and then
 * call DisplaySelectedForms. Choosing an entry shows its description. Run, a double-click on the
 * list, the History button and the View History menu all go to LaunchViewer. LaunchViewer writes a
 * config.ini in a temp work folder and starts the viewer on it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using ZalriRix.IxteDex;
using ZalriRix.LicensingHelper;
using ZalriRix.MasterBuilder.CodePort.Controls;
using BratalinProperties = ZalriRix.IxteDex.Properties;

namespace ZalriRix.MasterBuilder.Forms.Common
{
	/// <summary>
	/// Base form of the Bratalin forms screens (4-5, 5-1-11, 5-3-9, 5-4-1, 5-4-2): a list of the
	/// selected government forms with their description, an optional state selector, and buttons
	/// that hand the chosen form or the filing history to the Bratalin forms viewer.
	/// </summary>
	public class BratalinSelector : VbxForm
	{
		protected System.Windows.Forms.ListBox lstBratalinForms;
		protected System.Windows.Forms.GroupBox groupBox1;
		protected System.Windows.Forms.Label lblDesc;
		protected System.Windows.Forms.Button btnHistory;
		protected System.Windows.Forms.Button btnRunReport;
		protected System.Windows.Forms.ToolTip toolTip1;
		protected System.Windows.Forms.Panel pnlPeriodPanel;
		protected System.Windows.Forms.Panel pnlDateRangePanel;
		protected System.Windows.Forms.Panel pnlStateSelectorPanel;
		protected System.Windows.Forms.Panel pnlDOLPanel;
		protected System.Windows.Forms.ComboBox cmbStateSelector;
		protected System.Windows.Forms.MenuStrip menuStrip1;
		protected System.Windows.Forms.ToolStripMenuItem mnu_Options;
		protected System.Windows.Forms.ToolStripMenuItem mnu_ViewHistory;
		protected System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		protected System.Windows.Forms.ToolStripMenuItem mnu_PayrollCalcMapper;
		protected System.Windows.Forms.ToolStripMenuItem Mnu_ReduceFringeByOffset;

		/// <summary>
		/// Title of every message box this form shows; it stays empty until a derived screen sets
		/// it.
		/// </summary>
		protected string formBasicCaption = "";
		/// <summary>
		/// Copied into the viewer's configuration on every launch, in both Normal and History mode.
		/// </summary>
		protected eHistoryFilter historyFilter;
		protected BratalinFormsReader formReader = new BratalinFormsReader();
		/// <summary>
		/// The forms DisplaySelectedForms lists; a state change in the combo replaces the whole
		/// list, not just adds to it.
		/// </summary>
		protected List<BratalinForm> selectedForms = new List<BratalinForm>();
		protected bool hasROEReportInList;

		public bool SuppressPayrollSecurityWarning { get; set; }

		public BratalinSelector()
		{
			InitializeSelector();
		}

		private void InitializeSelector()
		{
			// components2 owns the tooltip, so Dispose releases it together with the form.
			components2 = new System.ComponentModel.Container();
			toolTip1 = new ToolTip(components2);
			menuStrip1 = new MenuStrip();
			mnu_Options = new ToolStripMenuItem("&Options");
			mnu_ViewHistory = new ToolStripMenuItem("View &History");
			toolStripSeparator1 = new ToolStripSeparator();
			mnu_PayrollCalcMapper = new ToolStripMenuItem("Payroll &Calculation Mapper");
			Mnu_ReduceFringeByOffset = new ToolStripMenuItem("&Reduce Cash Fringe by Employee Offset");
			Mnu_ReduceFringeByOffset.Visible = false;
			mnu_Options.DropDownItems.AddRange(new ToolStripItem[] { mnu_ViewHistory, toolStripSeparator1, mnu_PayrollCalcMapper, Mnu_ReduceFringeByOffset });
			menuStrip1.Items.Add(mnu_Options);
			// The menu item and the History button share one handler, so both launch the viewer in
			// History mode with no form.
			mnu_ViewHistory.Click += btnHistory_Click;

			pnlStateSelectorPanel = new Panel { Left = 12, Top = 28, Width = 250, Height = 30 };
			cmbStateSelector = new ComboBox { Left = 0, Top = 4, Width = 120, DropDownStyle = ComboBoxStyle.DropDownList };
			cmbStateSelector.SelectedIndexChanged += cmbStateSelector_SelectedIndexChanged;
			pnlStateSelectorPanel.Controls.Add(cmbStateSelector);

			lstBratalinForms = new ListBox { Left = 12, Top = 62, Width = 250, Height = 200, IntegralHeight = false };
			lstBratalinForms.SelectedIndexChanged += lstBratalinForms_SelectedIndexChanged;
			// Double-clicking an entry acts exactly like Run, including the message shown when
			// nothing is selected.
			lstBratalinForms.DoubleClick += btnRunReport_Click;

			lblDesc = new Label { Left = 274, Top = 62, Width = 265, Height = 100 };
			groupBox1 = new GroupBox { Left = 274, Top = 170, Width = 265, Height = 92 };
			pnlPeriodPanel = new Panel { Left = 6, Top = 16, Width = 250, Height = 24 };
			pnlDateRangePanel = new Panel { Left = 6, Top = 40, Width = 250, Height = 24 };
			pnlDOLPanel = new Panel { Left = 6, Top = 64, Width = 250, Height = 24, Visible = false };
			groupBox1.Controls.AddRange(new Control[] { pnlPeriodPanel, pnlDateRangePanel, pnlDOLPanel });

			btnHistory = new Button { Left = 12, Top = 268, Width = 100, Height = 23, Text = "&History" };
			btnHistory.Click += btnHistory_Click;
			btnRunReport = new Button { Left = 439, Top = 268, Width = 100, Height = 23, Text = "&Run", Enabled = false };
			btnRunReport.Click += btnRunReport_Click;

			Controls.AddRange(new Control[] { pnlStateSelectorPanel, lstBratalinForms, lblDesc, groupBox1, btnHistory, btnRunReport, menuStrip1 });
			MainMenuStrip = menuStrip1;
		}

		private System.ComponentModel.IContainer components2;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components2 != null)
			{
				components2.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>Hides the state selector; the list keeps its place.</summary>
		protected void HideStateSelector()
		{
			pnlStateSelectorPanel.Visible = false;
		}

		/// <summary>Lines the description up with the top of the list and the group box under it.</summary>
		protected void AlignLabels()
		{
			lblDesc.Top = lstBratalinForms.Top;
			// Example: list top 62 and group box top 170 give a height of 170 - 62 - 6 = 102;
			// Math.Max keeps it at 0 if the group box sits above the label's top.
			lblDesc.Height = Math.Max(0, groupBox1.Top - lblDesc.Top - 6);
		}

		/// <summary>Fills the state selector with the states that have certified payroll forms.</summary>
		protected void PopulateStateListForCertifiedReports()
		{
			// Cleared first so that calling this again does not add each state a second time.
			cmbStateSelector.Items.Clear();
			foreach (string state in formReader.GetStatesWithCertifiedPayrollForms())
			{
				cmbStateSelector.Items.Add(state);
			}
		}

		/// <summary>Puts the selected forms in the list; the country goes in front of each name when asked.</summary>
		protected void DisplaySelectedForms(bool displayCountry)
		{
			lstBratalinForms.Items.Clear();
			// Reset here because an empty list raises no selection change that would clear it.
			lblDesc.Text = "";
			if (selectedForms == null)
			{
				return;
			}
			foreach (BratalinForm form in selectedForms)
			{
				lstBratalinForms.Items.Add(new FormItem(form, displayCountry));
			}
			if (lstBratalinForms.Items.Count > 0)
			{
				// Setting the index raises SelectedIndexChanged, which fills lblDesc with the
				// first form's description.
				lstBratalinForms.SelectedIndex = 0;
			}
		}

		/// <summary>The form chosen in the list, or null.</summary>
		protected BratalinForm SelectedForm
		{
			get
			{
				FormItem item = lstBratalinForms.SelectedItem as FormItem;
				// Every entry is a FormItem, so this gives null only when nothing is selected.
				return item == null ? null : item.Form;
			}
		}

		private void lstBratalinForms_SelectedIndexChanged(object sender, EventArgs e)
		{
			BratalinForm form = SelectedForm;
			lblDesc.Text = form == null ? "" : form.Description;
		}

		private void cmbStateSelector_SelectedIndexChanged(object sender, EventArgs e)
		{
			// With no state chosen, the current list is left as it is.
			if (cmbStateSelector.SelectedItem == null)
			{
				return;
			}
			// Forms loaded for one state are listed without the country prefix.
			selectedForms = formReader.GetCertifiedPayrollForms(cmbStateSelector.SelectedItem.ToString());
			DisplaySelectedForms(false);
		}

		private void btnHistory_Click(object sender, EventArgs e)
		{
			LaunchViewer(eOperationMode.History, null);
		}

		private void btnRunReport_Click(object sender, EventArgs e)
		{
			BratalinForm form = SelectedForm;
			if (form == null)
			{
				MessageBox.Show("Select a form from the list first.", formBasicCaption);
				return;
			}
			LaunchViewer(eOperationMode.Normal, form);
		}

		/// <summary>
		/// Writes the viewer's configuration file and starts the Bratalin forms viewer with it.
		/// The viewer needs to be installed; without it the user is told so.
		/// </summary>
		private void LaunchViewer(eOperationMode mode, BratalinForm form)
		{
			string pathToBratalinApp;
			// A null or empty folder means the viewer is not installed; nothing is written and
			// nothing is started.
			BratalinProperties.GetBratalinApplicationFolder(out pathToBratalinApp);
			if (string.IsNullOrEmpty(pathToBratalinApp))
			{
				MessageBox.Show("The Bratalin forms application is not installed.", formBasicCaption);
				return;
			}
			string companyID;
			string registeredName;
			ProductRegistration.GetRegistrationInfo(out companyID, out registeredName);
			// config.ini goes under the temp folder's Bratalin subfolder, and the same folder is
			// given to the viewer as its company directory.
			string workFolder = Path.Combine(Path.GetTempPath(), "Bratalin");
			ConfigurationFile config = new ConfigurationFile(Path.Combine(workFolder, "config.ini"), companyID, mode);
			config.HistoryFilter = historyFilter;
			config.CompanyDirectory = workFolder;
			config.SourceAppVersion = Application.ProductVersion;
			if (form != null)
			{
				// The form's data file (DataFile) is not written here; the configuration refuses
				// Normal mode without it, and the user sees that message.
				config.BratalinForm = form.FormName;
			}
			try
			{
				// The flag tells WriteConfigurationFile whether the running edition is the
				// Canadian one; the file is written before the launch so the viewer reads this
				// version of it.
				config.WriteConfigurationFile(ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.Canada);
				ProgramLauncher launcher = new ProgramLauncher(pathToBratalinApp, BratalinProperties.GetVendorCode());
				launcher.LaunchFormsViewer(Path.Combine(workFolder, "config.ini"));
			}
			catch (Exception ex)
			{
				// Any failure while writing or launching is logged and its message shown; the form
				// stays open.
				Sage.Diagnostics.Log.Exception(ex, "", "");
				MessageBox.Show(ex.Message, formBasicCaption);
			}
		}

		private class FormItem
		{
			public readonly BratalinForm Form;
			private readonly bool displayCountry;

			public FormItem(BratalinForm form, bool displayCountry)
			{
				Form = form;
				this.displayCountry = displayCountry;
			}

			public override string ToString()
			{
				// Example: DisplayName empty, FormName "F1", State "NY" and displayCountry true
				// give "NY F1"; with displayCountry false the text is just "F1".
				string name = string.IsNullOrEmpty(Form.DisplayName) ? Form.FormName : Form.DisplayName;
				return displayCountry && !string.IsNullOrEmpty(Form.State) ? Form.State + " " + name : name;
			}
		}
	}
}
