/*
 * A wizard page where the user chooses, for each of five employee statuses, whether to remove all
 * employees with that status, only inactive ones, or none. On Load it keeps the parent form, cast
 * to ArchiveFiscalYear, which holds the ten shared removal flags. Each time the page becomes
 * active, the flags are copied into the radio buttons. Moving Next or Back copies the buttons back
 * into the flags. Each status row sits in its own panel, so its three radio buttons form one
 * exclusive group.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZalriRix.Messaging;
using ZalriRix.DatabaseAdministration.WizardBase;


namespace ZalriRix.DatabaseAdministration.Archive_Tab.Wizard
{
	[DefaultEvent("SetActive")]
	public class PayrollOptions_Page : WizardBasePage
	{
		/// <summary>
		/// Assigned only in the Load handler and used with no null check, so SetActive and
		/// PreserveUserSelections rely on Load having run first.
		/// </summary>
		ArchiveFiscalYear wizard;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.RadioButton rdoQuit_All;
		private System.Windows.Forms.RadioButton rdoQuit_InactiveOnly;
		private System.Windows.Forms.RadioButton rdoRetired_InactiveOnly;
		private System.Windows.Forms.RadioButton rdoRetired_All;
		private System.Windows.Forms.RadioButton rdoDeceased_InactiveOnly;
		private System.Windows.Forms.RadioButton rdoDeceased_All;
		private System.Windows.Forms.RadioButton rdoLaidOff_InactiveOnly;
		private System.Windows.Forms.RadioButton rdoLaidOff_All;
		private System.Windows.Forms.RadioButton rdoTerminated_InactiveOnly;
		private System.Windows.Forms.RadioButton rdoTerminated_All;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.RadioButton rdoTerminated_None;
		private System.Windows.Forms.RadioButton rdoLaidOff_None;
		private RadioButton rdoDeceased_None;
		private RadioButton rdoRetired_None;
		private RadioButton rdoQuit_None;
		private Panel panel1;
		private Panel panel2;
		private Panel panel3;
		private Panel panel4;
		private Panel panel5;



		public PayrollOptions_Page()
		{
			InitializeComponent();
		}



		/// <summary>
		/// The direct cast throws InvalidCastException if the page is hosted by any form other than
		/// ArchiveFiscalYear.
		/// </summary>
		private void GeneralMaintenance_Load(object sender, EventArgs e)
		{
			wizard = (ArchiveFiscalYear)ParentForm;
		}



		/// <summary>
		/// None is checked only when both flags for a status are false. The order matters because
		/// checking a radio button unchecks the others in its panel, so the last true assignment
		/// wins. For example, with All and Inactive both true, All is checked first and then
		/// Inactive replaces it.
		/// </summary>
		private void GeneralMaintenance_SetActive(object sender, System.ComponentModel.CancelEventArgs e)
		{
			rdoQuit_None.Checked =  !wizard.isRemovingAllQuitEmployees &&  !wizard.isRemovingInactiveQuitEmployees;
			rdoLaidOff_None.Checked =  !wizard.isRemovingAllLaidOffEmployees &&  !wizard.isRemovingInactiveLaidOffEmployees;
			rdoTerminated_None.Checked =  !wizard.isRemovingAllTerminatedEmployees &&  !wizard.isRemovingInactiveTerminatedEmployees;
			rdoDeceased_None.Checked =  !wizard.isRemovingAllDeceasedEmployees &&  !wizard.isRemovingInactiveDeceasedEmployees;
			rdoRetired_None.Checked =  !wizard.isRemovingAllRetiredEmployees &&  !wizard.isRemovingInactiveRetiredEmployees;

			rdoQuit_All.Checked = wizard.isRemovingAllQuitEmployees;
			rdoLaidOff_All.Checked = wizard.isRemovingAllLaidOffEmployees;
			rdoTerminated_All.Checked = wizard.isRemovingAllTerminatedEmployees;
			rdoDeceased_All.Checked = wizard.isRemovingAllDeceasedEmployees;
			rdoRetired_All.Checked = wizard.isRemovingAllRetiredEmployees;

			rdoQuit_InactiveOnly.Checked = wizard.isRemovingInactiveQuitEmployees;
			rdoLaidOff_InactiveOnly.Checked = wizard.isRemovingInactiveLaidOffEmployees;
			rdoTerminated_InactiveOnly.Checked = wizard.isRemovingInactiveTerminatedEmployees;
			rdoDeceased_InactiveOnly.Checked = wizard.isRemovingInactiveDeceasedEmployees;
			rdoRetired_InactiveOnly.Checked = wizard.isRemovingInactiveRetiredEmployees;

			// No Finish button is offered from this page.
			SetWizardButtons(WizardButtons.Back | WizardButtons.Next | WizardButtons.Cancel | WizardButtons.Help);
		}



		/// <summary>
		/// Saving on both Next and Back keeps the choices, so SetActive can restore them when the
		/// user returns to this page.
		/// </summary>
		private void GeneralMaintenance_WizardNext(object sender, ZalriRix.DatabaseAdministration.WizardBase.WizardBasePageEventArgs e)
		{
			PreserveUserSelections();	
		}



		private void GeneralMaintenance_WizardBack(object sender, ZalriRix.DatabaseAdministration.WizardBase.WizardBasePageEventArgs e)
		{
			PreserveUserSelections();
		}



		/// <summary>
		/// Only a No answer sets e.Cancel and keeps the wizard open; any other result lets the
		/// cancel go ahead.
		/// </summary>
		private void GeneralMaintenance_WizardCancel(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (MBMessageBox.mbMsgBox("Do you want to cancel the wizard?", MBMessageBox.enumMessageBoxStyle.mbYesNo) == MBMessageBox.MessageBoxReturn.mbResultNo)
				e.Cancel = true;
		}



	/// <summary>
	/// None has no flag of its own; it is stored as both flags being false. Because only one button
	/// per panel can be checked, at most one of each status's two flags ends up true.
	/// </summary>
	private void PreserveUserSelections()
		{
			wizard.isRemovingAllQuitEmployees = rdoQuit_All.Checked;
			wizard.isRemovingAllLaidOffEmployees = rdoLaidOff_All.Checked;
			wizard.isRemovingAllTerminatedEmployees = rdoTerminated_All.Checked;
			wizard.isRemovingAllDeceasedEmployees = rdoDeceased_All.Checked;
			wizard.isRemovingAllRetiredEmployees = rdoRetired_All.Checked;

			wizard.isRemovingInactiveQuitEmployees = rdoQuit_InactiveOnly.Checked;
			wizard.isRemovingInactiveLaidOffEmployees = rdoLaidOff_InactiveOnly.Checked;
			wizard.isRemovingInactiveTerminatedEmployees = rdoTerminated_InactiveOnly.Checked;
			wizard.isRemovingInactiveDeceasedEmployees = rdoDeceased_InactiveOnly.Checked;
			wizard.isRemovingInactiveRetiredEmployees = rdoRetired_InactiveOnly.Checked;
		}



		/// <summary>
		/// Pressing Enter on any of these radio buttons sends a Tab keystroke, which moves focus to
		/// the next control instead of triggering a default button.
		/// </summary>
		private void radioButton_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
				SendKeys.Send("{TAB}");
		}



		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The components container is disposed only on an explicit Dispose, not during
			// finalization.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}



		#region Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.panel5 = new System.Windows.Forms.Panel();
			this.label6 = new System.Windows.Forms.Label();
			this.rdoRetired_All = new System.Windows.Forms.RadioButton();
			this.rdoRetired_InactiveOnly = new System.Windows.Forms.RadioButton();
			this.rdoRetired_None = new System.Windows.Forms.RadioButton();
			this.panel4 = new System.Windows.Forms.Panel();
			this.label5 = new System.Windows.Forms.Label();
			this.rdoDeceased_All = new System.Windows.Forms.RadioButton();
			this.rdoDeceased_InactiveOnly = new System.Windows.Forms.RadioButton();
			this.rdoDeceased_None = new System.Windows.Forms.RadioButton();
			this.panel3 = new System.Windows.Forms.Panel();
			this.label4 = new System.Windows.Forms.Label();
			this.rdoTerminated_All = new System.Windows.Forms.RadioButton();
			this.rdoTerminated_InactiveOnly = new System.Windows.Forms.RadioButton();
			this.rdoTerminated_None = new System.Windows.Forms.RadioButton();
			this.panel2 = new System.Windows.Forms.Panel();
			this.label3 = new System.Windows.Forms.Label();
			this.rdoLaidOff_All = new System.Windows.Forms.RadioButton();
			this.rdoLaidOff_InactiveOnly = new System.Windows.Forms.RadioButton();
			this.rdoLaidOff_None = new System.Windows.Forms.RadioButton();
			this.panel1 = new System.Windows.Forms.Panel();
			this.rdoQuit_InactiveOnly = new System.Windows.Forms.RadioButton();
			this.rdoQuit_All = new System.Windows.Forms.RadioButton();
			this.label2 = new System.Windows.Forms.Label();
			this.rdoQuit_None = new System.Windows.Forms.RadioButton();
			this.label1 = new System.Windows.Forms.Label();
			this.panel5.SuspendLayout();
			this.panel4.SuspendLayout();
			this.panel3.SuspendLayout();
			this.panel2.SuspendLayout();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel5
			// 
			this.panel5.Controls.Add(this.label6);
			this.panel5.Controls.Add(this.rdoRetired_All);
			this.panel5.Controls.Add(this.rdoRetired_InactiveOnly);
			this.panel5.Controls.Add(this.rdoRetired_None);
			this.panel5.Location = new System.Drawing.Point(0, 183);
			this.panel5.Name = "panel5";
			this.panel5.Size = new System.Drawing.Size(459, 24);
			this.panel5.TabIndex = 4;
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(60, 8);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(44, 13);
			this.label6.TabIndex = 22;
			this.label6.Text = "Retired:";
			// 
			// rdoRetired_All
			// 
			this.rdoRetired_All.AutoSize = true;
			this.rdoRetired_All.Location = new System.Drawing.Point(144, 6);
			this.rdoRetired_All.Name = "rdoRetired_All";
			this.rdoRetired_All.Size = new System.Drawing.Size(36, 17);
			this.rdoRetired_All.TabIndex = 0;
			this.rdoRetired_All.Text = "All";
			this.rdoRetired_All.UseVisualStyleBackColor = true;
			this.rdoRetired_All.KeyDown += new System.Windows.Forms.KeyEventHandler(this.radioButton_KeyDown);
			// 
			// rdoRetired_InactiveOnly
			// 
			this.rdoRetired_InactiveOnly.AutoSize = true;
			this.rdoRetired_InactiveOnly.Checked = true;
			this.rdoRetired_InactiveOnly.Location = new System.Drawing.Point(200, 6);
			this.rdoRetired_InactiveOnly.Name = "rdoRetired_InactiveOnly";
			this.rdoRetired_InactiveOnly.Size = new System.Drawing.Size(85, 17);
			this.rdoRetired_InactiveOnly.TabIndex = 1;
			this.rdoRetired_InactiveOnly.TabStop = true;
			this.rdoRetired_InactiveOnly.Text = "Inactive only";
			this.rdoRetired_InactiveOnly.UseVisualStyleBackColor = true;
			this.rdoRetired_InactiveOnly.KeyDown += new System.Windows.Forms.KeyEventHandler(this.radioButton_KeyDown);
			// 
			// rdoRetired_None
			// 
			this.rdoRetired_None.AutoSize = true;
			this.rdoRetired_None.Location = new System.Drawing.Point(306, 6);
			this.rdoRetired_None.Name = "rdoRetired_None";
			this.rdoRetired_None.Size = new System.Drawing.Size(51, 17);
			this.rdoRetired_None.TabIndex = 2;
			this.rdoRetired_None.Text = "None";
			this.rdoRetired_None.UseVisualStyleBackColor = true;
			this.rdoRetired_None.KeyDown += new System.Windows.Forms.KeyEventHandler(this.radioButton_KeyDown);
			// 
			// panel4
			// 
			this.panel4.Controls.Add(this.label5);
			this.panel4.Controls.Add(this.rdoDeceased_All);
			this.panel4.Controls.Add(this.rdoDeceased_InactiveOnly);
			this.panel4.Controls.Add(this.rdoDeceased_None);
			this.panel4.Location = new System.Drawing.Point(0, 156);
			this.panel4.Name = "panel4";
			this.panel4.Size = new System.Drawing.Size(459, 24);
			this.panel4.TabIndex = 3;
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(60, 8);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(59, 13);
			this.label5.TabIndex = 21;
			this.label5.Text = "Deceased:";
			// 
			// rdoDeceased_All
			// 
			this.rdoDeceased_All.AutoSize = true;
			this.rdoDeceased_All.Location = new System.Drawing.Point(144, 6);
			this.rdoDeceased_All.Name = "rdoDeceased_All";
			this.rdoDeceased_All.Size = new System.Drawing.Size(36, 17);
			this.rdoDeceased_All.TabIndex = 0;
			this.rdoDeceased_All.Text = "All";
			this.rdoDeceased_All.UseVisualStyleBackColor = true;
			this.rdoDeceased_All.KeyDown += new System.Windows.Forms.KeyEventHandler(this.radioButton_KeyDown);
			// 
			// rdoDeceased_InactiveOnly
			// 
			this.rdoDeceased_InactiveOnly.AutoSize = true;
			this.rdoDeceased_InactiveOnly.Checked = true;
			this.rdoDeceased_InactiveOnly.Location = new System.Drawing.Point(200, 6);
			this.rdoDeceased_InactiveOnly.Name = "rdoDeceased_InactiveOnly";
			this.rdoDeceased_InactiveOnly.Size = new System.Drawing.Size(85, 17);
			this.rdoDeceased_InactiveOnly.TabIndex = 1;
			this.rdoDeceased_InactiveOnly.TabStop = true;
			this.rdoDeceased_InactiveOnly.Text = "Inactive only";
			this.rdoDeceased_InactiveOnly.UseVisualStyleBackColor = true;
			this.rdoDeceased_InactiveOnly.KeyDown += new System.Windows.Forms.KeyEventHandler(this.radioButton_KeyDown);
			// 
			// rdoDeceased_None
			// 
			this.rdoDeceased_None.AutoSize = true;
			this.rdoDeceased_None.Location = new System.Drawing.Point(306, 6);
			this.rdoDeceased_None.Name = "rdoDeceased_None";
			this.rdoDeceased_None.Size = new System.Drawing.Size(51, 17);
			this.rdoDeceased_None.TabIndex = 2;
			this.rdoDeceased_None.Text = "None";
			this.rdoDeceased_None.UseVisualStyleBackColor = true;
			this.rdoDeceased_None.KeyDown += new System.Windows.Forms.KeyEventHandler(this.radioButton_KeyDown);
			// 
			// panel3
			// 
			this.panel3.Controls.Add(this.label4);
			this.panel3.Controls.Add(this.rdoTerminated_All);
			this.panel3.Controls.Add(this.rdoTerminated_InactiveOnly);
			this.panel3.Controls.Add(this.rdoTerminated_None);
			this.panel3.Location = new System.Drawing.Point(0, 129);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(459, 24);
			this.panel3.TabIndex = 2;
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(60, 8);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(63, 13);
			this.label4.TabIndex = 0;
			this.label4.Text = "Terminated:";
			// 
			// rdoTerminated_All
			// 
			this.rdoTerminated_All.AutoSize = true;
			this.rdoTerminated_All.Location = new System.Drawing.Point(144, 6);
			this.rdoTerminated_All.Name = "rdoTerminated_All";
			this.rdoTerminated_All.Size = new System.Drawing.Size(36, 17);
			this.rdoTerminated_All.TabIndex = 0;
			this.rdoTerminated_All.Text = "All";
			this.rdoTerminated_All.UseVisualStyleBackColor = true;
			this.rdoTerminated_All.KeyDown += new System.Windows.Forms.KeyEventHandler(this.radioButton_KeyDown);
			// 
			// rdoTerminated_InactiveOnly
			// 
			this.rdoTerminated_InactiveOnly.AutoSize = true;
			this.rdoTerminated_InactiveOnly.Checked = true;
			this.rdoTerminated_InactiveOnly.Location = new System.Drawing.Point(200, 6);
			this.rdoTerminated_InactiveOnly.Name = "rdoTerminated_InactiveOnly";
			this.rdoTerminated_InactiveOnly.Size = new System.Drawing.Size(85, 17);
			this.rdoTerminated_InactiveOnly.TabIndex = 1;
			this.rdoTerminated_InactiveOnly.TabStop = true;
			this.rdoTerminated_InactiveOnly.Text = "Inactive only";
			this.rdoTerminated_InactiveOnly.UseVisualStyleBackColor = true;
			this.rdoTerminated_InactiveOnly.KeyDown += new System.Windows.Forms.KeyEventHandler(this.radioButton_KeyDown);
			// 
			// rdoTerminated_None
			// 
			this.rdoTerminated_None.AutoSize = true;
			this.rdoTerminated_None.Location = new System.Drawing.Point(306, 6);
			this.rdoTerminated_None.Name = "rdoTerminated_None";
			this.rdoTerminated_None.Size = new System.Drawing.Size(51, 17);
			this.rdoTerminated_None.TabIndex = 2;
			this.rdoTerminated_None.Text = "None";
			this.rdoTerminated_None.UseVisualStyleBackColor = true;
			this.rdoTerminated_None.KeyDown += new System.Windows.Forms.KeyEventHandler(this.radioButton_KeyDown);
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.label3);
			this.panel2.Controls.Add(this.rdoLaidOff_All);
			this.panel2.Controls.Add(this.rdoLaidOff_InactiveOnly);
			this.panel2.Controls.Add(this.rdoLaidOff_None);
			this.panel2.Location = new System.Drawing.Point(0, 102);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(459, 24);
			this.panel2.TabIndex = 1;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(60, 8);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(47, 13);
			this.label3.TabIndex = 19;
			this.label3.Text = "Laid Off:";
			// 
			// rdoLaidOff_All
			// 
			this.rdoLaidOff_All.AutoSize = true;
			this.rdoLaidOff_All.Location = new System.Drawing.Point(144, 6);
			this.rdoLaidOff_All.Name = "rdoLaidOff_All";
			this.rdoLaidOff_All.Size = new System.Drawing.Size(36, 17);
			this.rdoLaidOff_All.TabIndex = 0;
			this.rdoLaidOff_All.Text = "All";
			this.rdoLaidOff_All.UseVisualStyleBackColor = true;
			this.rdoLaidOff_All.KeyDown += new System.Windows.Forms.KeyEventHandler(this.radioButton_KeyDown);
			// 
			// rdoLaidOff_InactiveOnly
			// 
			this.rdoLaidOff_InactiveOnly.AutoSize = true;
			this.rdoLaidOff_InactiveOnly.Checked = true;
			this.rdoLaidOff_InactiveOnly.Location = new System.Drawing.Point(200, 6);
			this.rdoLaidOff_InactiveOnly.Name = "rdoLaidOff_InactiveOnly";
			this.rdoLaidOff_InactiveOnly.Size = new System.Drawing.Size(85, 17);
			this.rdoLaidOff_InactiveOnly.TabIndex = 1;
			this.rdoLaidOff_InactiveOnly.TabStop = true;
			this.rdoLaidOff_InactiveOnly.Text = "Inactive only";
			this.rdoLaidOff_InactiveOnly.UseVisualStyleBackColor = true;
			this.rdoLaidOff_InactiveOnly.KeyDown += new System.Windows.Forms.KeyEventHandler(this.radioButton_KeyDown);
			// 
			// rdoLaidOff_None
			// 
			this.rdoLaidOff_None.AutoSize = true;
			this.rdoLaidOff_None.Location = new System.Drawing.Point(306, 6);
			this.rdoLaidOff_None.Name = "rdoLaidOff_None";
			this.rdoLaidOff_None.Size = new System.Drawing.Size(51, 17);
			this.rdoLaidOff_None.TabIndex = 2;
			this.rdoLaidOff_None.Text = "None";
			this.rdoLaidOff_None.UseVisualStyleBackColor = true;
			this.rdoLaidOff_None.KeyDown += new System.Windows.Forms.KeyEventHandler(this.radioButton_KeyDown);
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.rdoQuit_InactiveOnly);
			this.panel1.Controls.Add(this.rdoQuit_All);
			this.panel1.Controls.Add(this.label2);
			this.panel1.Controls.Add(this.rdoQuit_None);
			this.panel1.Location = new System.Drawing.Point(0, 75);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(459, 24);
			this.panel1.TabIndex = 0;
			// 
			// rdoQuit_InactiveOnly
			// 
			this.rdoQuit_InactiveOnly.AutoSize = true;
			this.rdoQuit_InactiveOnly.Checked = true;
			this.rdoQuit_InactiveOnly.Location = new System.Drawing.Point(200, 6);
			this.rdoQuit_InactiveOnly.Name = "rdoQuit_InactiveOnly";
			this.rdoQuit_InactiveOnly.Size = new System.Drawing.Size(85, 17);
			this.rdoQuit_InactiveOnly.TabIndex = 1;
			this.rdoQuit_InactiveOnly.TabStop = true;
			this.rdoQuit_InactiveOnly.Text = "Inactive only";
			this.rdoQuit_InactiveOnly.UseVisualStyleBackColor = true;
			this.rdoQuit_InactiveOnly.KeyDown += new System.Windows.Forms.KeyEventHandler(this.radioButton_KeyDown);
			// 
			// rdoQuit_All
			// 
			this.rdoQuit_All.AutoSize = true;
			this.rdoQuit_All.Location = new System.Drawing.Point(144, 6);
			this.rdoQuit_All.Name = "rdoQuit_All";
			this.rdoQuit_All.Size = new System.Drawing.Size(36, 17);
			this.rdoQuit_All.TabIndex = 0;
			this.rdoQuit_All.Text = "All";
			this.rdoQuit_All.UseVisualStyleBackColor = true;
			this.rdoQuit_All.KeyDown += new System.Windows.Forms.KeyEventHandler(this.radioButton_KeyDown);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(60, 8);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(29, 13);
			this.label2.TabIndex = 18;
			this.label2.Text = "Quit:";
			// 
			// rdoQuit_None
			// 
			this.rdoQuit_None.AutoSize = true;
			this.rdoQuit_None.Location = new System.Drawing.Point(306, 6);
			this.rdoQuit_None.Name = "rdoQuit_None";
			this.rdoQuit_None.Size = new System.Drawing.Size(51, 17);
			this.rdoQuit_None.TabIndex = 2;
			this.rdoQuit_None.Text = "None";
			this.rdoQuit_None.UseVisualStyleBackColor = true;
			this.rdoQuit_None.KeyDown += new System.Windows.Forms.KeyEventHandler(this.radioButton_KeyDown);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(40, 34);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(231, 26);
			this.label1.TabIndex = 7;
			this.label1.Text = "Remove employees with the selected status(es)\r\nthat are no longer referenced in t" +
    "he database:";
			// 
			// PayrollOptions_Page
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.Controls.Add(this.panel5);
			this.Controls.Add(this.panel4);
			this.Controls.Add(this.panel3);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.label1);
			this.HelpTopicId = 1053;
			this.Name = "PayrollOptions_Page";
			this.WizardPageDescription = "Choose payroll tasks you\'d like performed on your current company after the payrol" +
    "l year is removed.";
			this.WizardPageTitle = "Payroll Options";
			this.SetActive += new System.ComponentModel.CancelEventHandler(this.GeneralMaintenance_SetActive);
			this.WizardBack += new ZalriRix.DatabaseAdministration.WizardBase.WizardBasePageEventArgs.WizardPageEventHandler(this.GeneralMaintenance_WizardBack);
			this.WizardNext += new ZalriRix.DatabaseAdministration.WizardBase.WizardBasePageEventArgs.WizardPageEventHandler(this.GeneralMaintenance_WizardNext);
			this.WizardCancel += new System.ComponentModel.CancelEventHandler(this.GeneralMaintenance_WizardCancel);
			this.Load += new System.EventHandler(this.GeneralMaintenance_Load);
			this.panel5.ResumeLayout(false);
			this.panel5.PerformLayout();
			this.panel4.ResumeLayout(false);
			this.panel4.PerformLayout();
			this.panel3.ResumeLayout(false);
			this.panel3.PerformLayout();
			this.panel2.ResumeLayout(false);
			this.panel2.PerformLayout();
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
