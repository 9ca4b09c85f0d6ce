/*
 * Builds the daily payroll entry window: its menus, grid, hidden cell editor, toolbar and event
 * wiring.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ZalriRix.MasterBuilder.Forms.Payroll
{

	internal partial class Frm5_5_1 : CodePort.Controls.VbxForm
	{

		/// <summary>
		/// Layout stays suspended until every child is set up, then resumes once at the end.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough]
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Drawing.StringFormat stringFormat = new System.Drawing.StringFormat();
			this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this._Btn_Gtx_1 = new System.Windows.Forms.Button();
			this.MainMenu1 = new System.Windows.Forms.MenuStrip();
			this.Mnu_File = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_New = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Save = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_FileSep2 = new System.Windows.Forms.ToolStripSeparator();
			this.Mnu_Find = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_FileSep3 = new System.Windows.Forms.ToolStripSeparator();
			this.Mnu_Print = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_FileSep = new System.Windows.Forms.ToolStripSeparator();
			this.Mnu_SaveTmpl = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Template = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.Mnu_Exit = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Edit = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Undo = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_View = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_ViewRecordHistory = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_ViewFieldHistory = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.Mnu_ViewSecurity = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Options = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_TimeCards = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_OptSep = new System.Windows.Forms.ToolStripSeparator();
			this.Mnu_ImpDlyFld = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_ImpEmp = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_ImpEqp = new System.Windows.Forms.ToolStripMenuItem();
			this.mnu_sep2 = new System.Windows.Forms.ToolStripSeparator();
			this.Mnu_VerifyCostCode = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_EqpDefault = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_UseHighRate = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_AutofillPayRates = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Recap = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Day = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_EmpDay = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_JobDay = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_RepairDay = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_EuipDay = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_RcapPeriod = new System.Windows.Forms.ToolStripMenuItem();
			this._Mnu_RcpPrd_1 = new System.Windows.Forms.ToolStripMenuItem();
			this._Mnu_RcpPrd_2 = new System.Windows.Forms.ToolStripMenuItem();
			this._Mnu_RcpPrd_3 = new System.Windows.Forms.ToolStripMenuItem();
			this._Mnu_RcpPrd_4 = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Help = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Context = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_PopUp = new System.Windows.Forms.ToolStripMenuItem();
			this._Mnu_Pop_0 = new System.Windows.Forms.ToolStripMenuItem();
			this.Text2 = new CodePort.Controls.VbxTextBox();
			this.Grid1 = new UIManagement.MBGrid();
			this._Text1_0 = new CodePort.Controls.VbxTextBox();
			this.Frame2 = new CodePort.Controls.VbxPanel();
			this._Btn_View_1 = new System.Windows.Forms.Button();
			this.StatusBar1 = new System.Windows.Forms.StatusStrip();
			this.StatuBar1 = new System.Windows.Forms.ToolStripStatusLabel();
			this.toolStripStatusLabel_GridSum = new System.Windows.Forms.ToolStripStatusLabel();
			this.mbToolBar1 = new CodePort.Controls.MBToolBar();
			this.MainMenu1.SuspendLayout();
			this.Frame2.SuspendLayout();
			this.StatusBar1.SuspendLayout();
			base.SuspendLayout();
			this._Btn_Gtx_1.BackColor = System.Drawing.SystemColors.Control;
			this._Btn_Gtx_1.Cursor = System.Windows.Forms.Cursors.Default;
			this._Btn_Gtx_1.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlDark;
			this._Btn_Gtx_1.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
			this._Btn_Gtx_1.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
			this._Btn_Gtx_1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._Btn_Gtx_1.ForeColor = System.Drawing.SystemColors.ControlText;
			this._Btn_Gtx_1.Image = ZalriRix.MasterBuilder.Properties.Resources.Lookup;
			this._Btn_Gtx_1.Location = new System.Drawing.Point(301, 128);
			this._Btn_Gtx_1.Name = "_Btn_Gtx_1";
			this._Btn_Gtx_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Btn_Gtx_1.Size = new System.Drawing.Size(17, 20);
			this._Btn_Gtx_1.TabIndex = 18;
			this._Btn_Gtx_1.TabStop = false;
			this.ToolTip1.SetToolTip(this._Btn_Gtx_1, "Display lookup window");
			this._Btn_Gtx_1.UseVisualStyleBackColor = false;
			this._Btn_Gtx_1.Click += new System.EventHandler(this.Btn_Gtx_Click);
			this.MainMenu1.BackColor = System.Drawing.SystemColors.MenuBar;
			this.MainMenu1.Items.AddRange(new System.Windows.Forms.ToolStripItem[]
			{
				this.Mnu_File,
				this.Mnu_Edit,
				this.Mnu_View,
				this.Mnu_Options,
				this.Mnu_Recap,
				this.Mnu_Help,
				this.Mnu_PopUp
			});
			this.MainMenu1.Location = new System.Drawing.Point(0, 0);
			this.MainMenu1.Name = "MainMenu1";
			this.MainMenu1.Size = new System.Drawing.Size(617, 24);
			this.MainMenu1.TabIndex = 19;
			this.Mnu_File.BackColor = System.Drawing.SystemColors.Control;
			this.Mnu_File.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[]
			{
				this.Mnu_New,
				this.Mnu_Save,
				this.Mnu_FileSep2,
				this.Mnu_Find,
				this.Mnu_FileSep3,
				this.Mnu_Print,
				this.Mnu_FileSep,
				this.Mnu_SaveTmpl,
				this.Mnu_Template,
				this.toolStripSeparator1,
				this.Mnu_Exit
			});
			this.Mnu_File.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Mnu_File.Name = "Mnu_File";
			this.Mnu_File.Size = new System.Drawing.Size(37, 20);
			this.Mnu_File.Text = "&File";
			this.Mnu_New.Name = "Mnu_New";
			this.Mnu_New.ShortcutKeys = (System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N);
			this.Mnu_New.Size = new System.Drawing.Size(229, 22);
			this.Mnu_New.Text = "&New";
			this.Mnu_New.Click += new System.EventHandler(this.Mnu_New_Click);
			this.Mnu_Save.Name = "Mnu_Save";
			this.Mnu_Save.ShortcutKeys = (System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S);
			this.Mnu_Save.Size = new System.Drawing.Size(229, 22);
			this.Mnu_Save.Text = "&Save";
			this.Mnu_Save.Click += new System.EventHandler(this.Mnu_Save_Click);
			this.Mnu_FileSep2.Name = "Mnu_FileSep2";
			this.Mnu_FileSep2.Size = new System.Drawing.Size(226, 6);
			this.Mnu_Find.Name = "Mnu_Find";
			this.Mnu_Find.ShortcutKeys = (System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F);
			this.Mnu_Find.Size = new System.Drawing.Size(229, 22);
			this.Mnu_Find.Text = "&Find";
			this.Mnu_Find.Click += new System.EventHandler(this.Mnu_Find_Click);
			this.Mnu_FileSep3.Name = "Mnu_FileSep3";
			this.Mnu_FileSep3.Size = new System.Drawing.Size(226, 6);
			this.Mnu_Print.Name = "Mnu_Print";
			this.Mnu_Print.ShortcutKeys = (System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.P);
			this.Mnu_Print.Size = new System.Drawing.Size(229, 22);
			this.Mnu_Print.Text = "&Print";
			this.Mnu_Print.Click += new System.EventHandler(this.Mnu_Print_Click);
			this.Mnu_FileSep.Name = "Mnu_FileSep";
			this.Mnu_FileSep.Size = new System.Drawing.Size(226, 6);
			this.Mnu_SaveTmpl.Name = "Mnu_SaveTmpl";
			this.Mnu_SaveTmpl.Size = new System.Drawing.Size(229, 22);
			this.Mnu_SaveTmpl.Text = "Save As &Template";
			this.Mnu_SaveTmpl.Click += new System.EventHandler(this.Mnu_SaveTmpl_Click);
			this.Mnu_Template.Name = "Mnu_Template";
			this.Mnu_Template.ShortcutKeys = (System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.T);
			this.Mnu_Template.Size = new System.Drawing.Size(229, 22);
			this.Mnu_Template.Text = "&Load/Delete Template";
			this.Mnu_Template.Click += new System.EventHandler(this.Mnu_Template_Click);
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(226, 6);
			this.Mnu_Exit.Name = "Mnu_Exit";
			this.Mnu_Exit.Size = new System.Drawing.Size(229, 22);
			this.Mnu_Exit.Text = "E&xit";
			this.Mnu_Exit.Click += new System.EventHandler(this.Mnu_Exit_Click);
			this.Mnu_Edit.BackColor = System.Drawing.SystemColors.Control;
			this.Mnu_Edit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[]
			{
				this.Mnu_Undo
			});
			this.Mnu_Edit.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Mnu_Edit.Name = "Mnu_Edit";
			this.Mnu_Edit.Size = new System.Drawing.Size(39, 20);
			this.Mnu_Edit.Text = "&Edit";
			this.Mnu_Undo.Name = "Mnu_Undo";
			this.Mnu_Undo.ShortcutKeys = (System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Z);
			this.Mnu_Undo.Size = new System.Drawing.Size(182, 22);
			this.Mnu_Undo.Text = "&Undo Typing";
			this.Mnu_Undo.Click += new System.EventHandler(this.Mnu_Undo_Click);
			this.Mnu_View.BackColor = System.Drawing.SystemColors.Control;
			this.Mnu_View.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[]
			{
				this.Mnu_ViewRecordHistory,
				this.Mnu_ViewFieldHistory,
				this.toolStripSeparator3,
				this.Mnu_ViewSecurity
			});
			this.Mnu_View.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Mnu_View.Name = "Mnu_View";
			this.Mnu_View.Size = new System.Drawing.Size(44, 20);
			this.Mnu_View.Text = "&View";
			this.Mnu_ViewRecordHistory.Name = "Mnu_ViewRecordHistory";
			this.Mnu_ViewRecordHistory.Size = new System.Drawing.Size(152, 22);
			this.Mnu_ViewRecordHistory.Text = "&Record History";
			this.Mnu_ViewRecordHistory.Click += new System.EventHandler(this.Mnu_ViewRecordHistory_Click);
			this.Mnu_ViewFieldHistory.CheckOnClick = true;
			this.Mnu_ViewFieldHistory.Name = "Mnu_ViewFieldHistory";
			this.Mnu_ViewFieldHistory.Size = new System.Drawing.Size(152, 22);
			this.Mnu_ViewFieldHistory.Text = "&Field History";
			this.Mnu_ViewFieldHistory.Click += new System.EventHandler(this.Mnu_ViewFieldHistory_Click);
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			this.toolStripSeparator3.Size = new System.Drawing.Size(149, 6);
			this.Mnu_ViewSecurity.CheckOnClick = true;
			this.Mnu_ViewSecurity.Name = "Mnu_ViewSecurity";
			this.Mnu_ViewSecurity.Size = new System.Drawing.Size(152, 22);
			this.Mnu_ViewSecurity.Text = "&Security";
			this.Mnu_ViewSecurity.Click += new System.EventHandler(this.Mnu_ViewSecurity_Click);
			this.Mnu_Options.BackColor = System.Drawing.SystemColors.Control;
			this.Mnu_Options.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[]
			{
				this.Mnu_TimeCards,
				this.Mnu_OptSep,
				this.Mnu_ImpDlyFld,
				this.mnu_sep2,
				this.Mnu_VerifyCostCode,
				this.Mnu_EqpDefault,
				this.Mnu_UseHighRate,
				this.Mnu_AutofillPayRates
			});
			this.Mnu_Options.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Mnu_Options.Name = "Mnu_Options";
			this.Mnu_Options.Size = new System.Drawing.Size(61, 20);
			this.Mnu_Options.Text = "&Options";
			this.Mnu_TimeCards.Name = "Mnu_TimeCards";
			this.Mnu_TimeCards.ShortcutKeys = (System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F1);
			this.Mnu_TimeCards.Size = new System.Drawing.Size(283, 22);
			this.Mnu_TimeCards.Tag = "mscfld.55100a";
			this.Mnu_TimeCards.Text = "Create Time&cards";
			this.Mnu_TimeCards.Click += new System.EventHandler(this.Mnu_TimeCards_Click);
			this.Mnu_OptSep.Name = "Mnu_OptSep";
			this.Mnu_OptSep.Size = new System.Drawing.Size(280, 6);
			this.Mnu_ImpDlyFld.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[]
			{
				this.Mnu_ImpEmp,
				this.Mnu_ImpEqp
			});
			this.Mnu_ImpDlyFld.Name = "Mnu_ImpDlyFld";
			this.Mnu_ImpDlyFld.Size = new System.Drawing.Size(283, 22);
			this.Mnu_ImpDlyFld.Text = "&Import Daily Field Report";
			this.Mnu_ImpEmp.Name = "Mnu_ImpEmp";
			this.Mnu_ImpEmp.Size = new System.Drawing.Size(132, 22);
			this.Mnu_ImpEmp.Tag = "mscfld.55100b";
			this.Mnu_ImpEmp.Text = "&Employees";
			this.Mnu_ImpEmp.Click += new System.EventHandler(this.Mnu_ImpEmp_Click);
			this.Mnu_ImpEqp.Name = "Mnu_ImpEqp";
			this.Mnu_ImpEqp.Size = new System.Drawing.Size(132, 22);
			this.Mnu_ImpEqp.Tag = "mscfld.55100c";
			this.Mnu_ImpEqp.Text = "E&quipment";
			this.Mnu_ImpEqp.Click += new System.EventHandler(this.Mnu_ImpEqp_Click);
			this.mnu_sep2.Name = "mnu_sep2";
			this.mnu_sep2.Size = new System.Drawing.Size(280, 6);
			this.Mnu_VerifyCostCode.Name = "Mnu_VerifyCostCode";
			this.Mnu_VerifyCostCode.Size = new System.Drawing.Size(283, 22);
			this.Mnu_VerifyCostCode.Tag = "ADMINONLY";
			this.Mnu_VerifyCostCode.Text = "Budget &Verification";
			this.Mnu_VerifyCostCode.Click += new System.EventHandler(this.Mnu_VerifyCostCode_Click);
			this.Mnu_EqpDefault.Name = "Mnu_EqpDefault";
			this.Mnu_EqpDefault.Size = new System.Drawing.Size(283, 22);
			this.Mnu_EqpDefault.Tag = "NOTSECURE";
			this.Mnu_EqpDefault.Text = "Default &Equipment from Employee";
			this.Mnu_EqpDefault.Click += new System.EventHandler(this.Mnu_EqpDefault_Click);
			this.Mnu_UseHighRate.Name = "Mnu_UseHighRate";
			this.Mnu_UseHighRate.Size = new System.Drawing.Size(283, 22);
			this.Mnu_UseHighRate.Tag = "NOTSECURE";
			this.Mnu_UseHighRate.Text = "&Use Higher Pay Rate (Emp or Paygroup)";
			this.Mnu_UseHighRate.Click += new System.EventHandler(this.Mnu_UseHighRate_Click);
			this.Mnu_AutofillPayRates.Enabled = false;
			this.Mnu_AutofillPayRates.Name = "Mnu_AutofillPayRates";
			this.Mnu_AutofillPayRates.Size = new System.Drawing.Size(283, 22);
			this.Mnu_AutofillPayRates.Text = "&Autofill Pay Rates";
			this.Mnu_AutofillPayRates.Click += new System.EventHandler(this.Mnu_AutofillPayRates_Click);
			this.Mnu_Recap.BackColor = System.Drawing.SystemColors.Control;
			this.Mnu_Recap.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[]
			{
				this.Mnu_Day,
				this.Mnu_RcapPeriod
			});
			this.Mnu_Recap.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Mnu_Recap.Name = "Mnu_Recap";
			this.Mnu_Recap.Size = new System.Drawing.Size(51, 20);
			this.Mnu_Recap.Text = "&Recap";
			this.Mnu_Day.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[]
			{
				this.Mnu_EmpDay,
				this.Mnu_JobDay,
				this.Mnu_RepairDay,
				this.Mnu_EuipDay
			});
			this.Mnu_Day.Name = "Mnu_Day";
			this.Mnu_Day.Size = new System.Drawing.Size(124, 22);
			this.Mnu_Day.Text = "By &Day";
			this.Mnu_EmpDay.Name = "Mnu_EmpDay";
			this.Mnu_EmpDay.Size = new System.Drawing.Size(184, 22);
			this.Mnu_EmpDay.Text = "&Employee";
			this.Mnu_EmpDay.Click += new System.EventHandler(this.Mnu_EmpDay_Click);
			this.Mnu_JobDay.Name = "Mnu_JobDay";
			this.Mnu_JobDay.Size = new System.Drawing.Size(184, 22);
			this.Mnu_JobDay.Text = "&Job";
			this.Mnu_JobDay.Click += new System.EventHandler(this.Mnu_JobDay_Click);
			this.Mnu_RepairDay.Name = "Mnu_RepairDay";
			this.Mnu_RepairDay.Size = new System.Drawing.Size(184, 22);
			this.Mnu_RepairDay.Text = "&Repaired Equipment";
			this.Mnu_RepairDay.Click += new System.EventHandler(this.Mnu_RepairDay_Click);
			this.Mnu_EuipDay.Name = "Mnu_EuipDay";
			this.Mnu_EuipDay.Size = new System.Drawing.Size(184, 22);
			this.Mnu_EuipDay.Text = "&Operated Equipment";
			this.Mnu_EuipDay.Click += new System.EventHandler(this.Mnu_EuipDay_Click);
			this.Mnu_RcapPeriod.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[]
			{
				this._Mnu_RcpPrd_1,
				this._Mnu_RcpPrd_2,
				this._Mnu_RcpPrd_3,
				this._Mnu_RcpPrd_4
			});
			this.Mnu_RcapPeriod.Name = "Mnu_RcapPeriod";
			this.Mnu_RcapPeriod.Size = new System.Drawing.Size(124, 22);
			this.Mnu_RcapPeriod.Text = "By &Period";
			this._Mnu_RcpPrd_1.Name = "_Mnu_RcpPrd_1";
			this._Mnu_RcpPrd_1.Size = new System.Drawing.Size(184, 22);
			this._Mnu_RcpPrd_1.Text = "&Employee";
			this._Mnu_RcpPrd_1.Click += new System.EventHandler(this.Mnu_RcpPrd_Click);
			this._Mnu_RcpPrd_2.Name = "_Mnu_RcpPrd_2";
			this._Mnu_RcpPrd_2.Size = new System.Drawing.Size(184, 22);
			this._Mnu_RcpPrd_2.Text = "&Job";
			this._Mnu_RcpPrd_2.Click += new System.EventHandler(this.Mnu_RcpPrd_Click);
			this._Mnu_RcpPrd_3.Name = "_Mnu_RcpPrd_3";
			this._Mnu_RcpPrd_3.Size = new System.Drawing.Size(184, 22);
			this._Mnu_RcpPrd_3.Text = "&Repaired Equipment";
			this._Mnu_RcpPrd_3.Click += new System.EventHandler(this.Mnu_RcpPrd_Click);
			this._Mnu_RcpPrd_4.Name = "_Mnu_RcpPrd_4";
			this._Mnu_RcpPrd_4.Size = new System.Drawing.Size(184, 22);
			this._Mnu_RcpPrd_4.Text = "&Operated Equipment";
			this._Mnu_RcpPrd_4.Click += new System.EventHandler(this.Mnu_RcpPrd_Click);
			this.Mnu_Help.BackColor = System.Drawing.SystemColors.Control;
			this.Mnu_Help.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[]
			{
				this.Mnu_Context
			});
			this.Mnu_Help.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Mnu_Help.Name = "Mnu_Help";
			this.Mnu_Help.Size = new System.Drawing.Size(44, 20);
			this.Mnu_Help.Text = "&Help";
			this.Mnu_Context.Name = "Mnu_Context";
			this.Mnu_Context.ShortcutKeys = System.Windows.Forms.Keys.F1;
			this.Mnu_Context.Size = new System.Drawing.Size(195, 22);
			this.Mnu_Context.Text = "&About this Window";
			this.Mnu_Context.Click += new System.EventHandler(this.mnu_Context_Click);
			this.Mnu_PopUp.BackColor = System.Drawing.SystemColors.Control;
			this.Mnu_PopUp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[]
			{
				this._Mnu_Pop_0
			});
			this.Mnu_PopUp.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Mnu_PopUp.Name = "Mnu_PopUp";
			this.Mnu_PopUp.Size = new System.Drawing.Size(85, 20);
			this.Mnu_PopUp.Text = "Mnu_PopUp";
			this.Mnu_PopUp.Visible = false;
			this._Mnu_Pop_0.Name = "_Mnu_Pop_0";
			this._Mnu_Pop_0.Size = new System.Drawing.Size(176, 22);
			this._Mnu_Pop_0.Text = "Display Lookup List";
			this._Mnu_Pop_0.Click += new System.EventHandler(this.Mnu_Pop_Click);
			this.Text2.AcceptsReturn = true;
			this.Text2.BackColor = System.Drawing.SystemColors.Window;
			this.Text2.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.Text2.Cursor = System.Windows.Forms.Cursors.IBeam;
			this.Text2.DataChanged = true;
			this.Text2.DataField = "";
			this.Text2.ForeColor = System.Drawing.SystemColors.WindowText;
			this.Text2.HasChangeHistory = false;
			this.Text2.HasSecurity = false;
			this.Text2.HideCaret = false;
			this.Text2.IsGridTextBox = true;
			this.Text2.KillF7Default = false;
			this.Text2.Location = new System.Drawing.Point(84, 128);
			this.Text2.MaxLength = 0;
			this.Text2.Name = "Text2";
			this.Text2.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Text2.SelectTextOnEnter = true;
			this.Text2.Size = new System.Drawing.Size(216, 16);
			this.Text2.SuppressMessages = false;
			this.Text2.SuppressSelectOnFocus = false;
			this.Text2.TabIndex = 17;
			this.Text2.Text = "Text2";
			this.Text2.UnderlineColor = System.Drawing.Color.Red;
			this.Text2.Visible = false;
			this.Text2.TextChanged += new System.EventHandler(this.Text2_TextChanged);
			this.Text2.Enter += new System.EventHandler(this.Text2_Enter);
			this.Text2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text2_KeyDown);
			this.Text2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text2_KeyPress);
			this.Text2.Leave += new System.EventHandler(this.Text2_Leave);
			this.Text2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Text2_MouseDown);
			this.Grid1.AllowBigSelection = false;
			this.Grid1.AllowColumnAccessToHiddenRows = false;
			this.Grid1.AllowUserToResizeColumns = true;
			this.Grid1.AllowUserToResizeRows = false;
			this.Grid1.AlternateGridColors = true;
			this.Grid1.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top);
			this.Grid1.BackColor = System.Drawing.SystemColors.Window;
			this.Grid1.BackColorBkg = System.Drawing.Color.Gray;
			this.Grid1.BackColorFixed = System.Drawing.SystemColors.Control;
			this.Grid1.BackColorSel = System.Drawing.Color.FromArgb(51, 153, 255);
			this.Grid1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.Grid1.Calendar = false;
			this.Grid1.CellAlignment = 1;
			this.Grid1.CellBackColor = System.Drawing.Color.White;
			this.Grid1.CellFontBold = false;
			this.Grid1.CellFontItalic = false;
			this.Grid1.CellFontName = "Segoe UI";
			this.Grid1.CellFontSize = 9f;
			this.Grid1.CellFontStrikeThrough = false;
			this.Grid1.CellFontUnderline = false;
			this.Grid1.CellFontWidth = 9f;
			this.Grid1.CellForeColor = System.Drawing.Color.Black;
			this.Grid1.CellHeaderPicture = null;
			this.Grid1.CellPicture = null;
			this.Grid1.CellPictureAlignment = 0;
			this.Grid1.Clip = "";
			this.Grid1.Col = 1;
			this.Grid1.Cols = 22;
			this.Grid1.ColSel = 1;
			this.Grid1.ColumnHeaderBackColor = Color.Empty;
			this.Grid1.ColumnHeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.Grid1.ColumnHeadersVisible = true;
			this.Grid1.ColumnHeaderText = "";
			this.Grid1.CtlBackColor = System.Drawing.SystemColors.Control;
			this.Grid1.CtlEnabled = true;
			this.Grid1.CtlForeColor = System.Drawing.SystemColors.WindowText;
			this.Grid1.CtlText = "";
			this.Grid1.CurrentCellEnabled = true;
			this.Grid1.CurrentCellHasChangeHistory = false;
			this.Grid1.CurrentCellOverridden = false;
			this.Grid1.CursorDirection = 0;
			this.Grid1.FillRepeat = true;
			this.Grid1.FixedCols = 1;
			this.Grid1.FixedRows = 1;
			this.Grid1.FocusRect = false;
			this.Grid1.FontWidth = 9f;
			this.Grid1.ForeColorFixed = System.Drawing.SystemColors.ControlText;
			this.Grid1.ForeColorSel = System.Drawing.Color.White;
			this.Grid1.FormatString = "";
			this.Grid1.GridColor = System.Drawing.Color.Silver;
			this.Grid1.GridColorFixed = System.Drawing.Color.Black;
			this.Grid1.GridLinesVisible = true;
			this.Grid1.GridLineWidth = 1;
			this.Grid1.HorisontalGridLinesVisibleOnly = true;
			this.Grid1.IsGridWorkingControl = false;
			this.Grid1.IsShowingChangeHistory = false;
			this.Grid1.KeepLineGuidsWithRowContent = false;
			this.Grid1.KillHighlight = false;
			this.Grid1.LeftCol = 1;
			this.Grid1.Location = new System.Drawing.Point(0, 60);
			this.Grid1.Lookup = false;
			this.Grid1.MaxRows = 30000;
			this.Grid1.MouseIcon = null;
			this.Grid1.Name = "Grid1";
			this.Grid1.NoEditFlag = false;
			this.Grid1.Outlook = false;
			this.Grid1.Picklist = false;
			this.Grid1.PictureBackColor = System.Drawing.SystemColors.Control;
			this.Grid1.PictureType = 0;
			this.Grid1.Quicklist = false;
			this.Grid1.Redraw = false;
			this.Grid1.Row = 1;
			this.Grid1.RowHeadersVisible = true;
			this.Grid1.RowHeightMin = 0;
			this.Grid1.Rows = 21;
			this.Grid1.RowSel = 1;
			this.Grid1.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.Grid1.ScrollTrack = false;
			this.Grid1.SelectionMode = DataGridViewSelectionMode.CellSelect;
			this.Grid1.Shortcut = false;
			this.Grid1.Size = new System.Drawing.Size(618, 198);
			this.Grid1.SortColumn = 0;
			this.Grid1.SortOrder = System.Windows.Forms.SortOrder.None;
			this.Grid1.SuppressEnterCell = false;
			this.Grid1.SuppressLeaveCell = false;
			this.Grid1.SupressDefault = false;
			this.Grid1.TabIndex = 0;
			this.Grid1.Tag = "dlypyr";
			this.Grid1.TextDefault = "";
			this.Grid1.TextDisplay = true;
			this.Grid1.TextOffset = 0;
			this.Grid1.TopRow = 1;
			this.Grid1.UserTag1 = "";
			this.Grid1.WordWrap = false;
			this.Grid1.ColResize += new UIManagement.MBGrid.ColResizeHandler(this.Grid1_ColResize);
			this.Grid1.DblClick += new UIManagement.MBGrid.DblClickHandler(this.Grid1_DblClick);
			this.Grid1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Grid1_KeyDownEvent);
			this.Grid1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Grid1_KeyPressEvent);
			this.Grid1.ColumnHeaderDblClick += new UIManagement.MBGrid.ColumnHeaderDblClickHandler(this.Grid1_ColumnHeaderDblClick);
			this.Grid1.Leave += new System.EventHandler(this.Grid1_Leave);
			this.Grid1.Enter += new System.EventHandler(this.Grid1_Enter);
			this.Grid1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Grid1_MouseDownEvent);
			this.Grid1.EnterCell += new UIManagement.MBGrid.EnterCellHandler(this.Grid1_EnterCell);
			this.Grid1.LeaveCell += new UIManagement.MBGrid.LeaveCellHandler(this.Grid1_LeaveCell);
			this.Grid1.RowColChange += new UIManagement.MBGrid.RowColChangeHandler(this.Grid1_RowColChange);
			this.Grid1.Scroll += new System.Windows.Forms.ScrollEventHandler(this.Grid1_Scroll);
			this.Grid1.MultiCellSelectionChanged += new UIManagement.MBGrid.MultiCellSelectionChangedHandler(this.Grid1_MultiCellSelectionChanged);
			this._Text1_0.AcceptsReturn = true;
			this._Text1_0.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_0.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_0.DataChanged = true;
			this._Text1_0.DataField = "dlypyr.paydte";
			this._Text1_0.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_0.HasChangeHistory = false;
			this._Text1_0.HasSecurity = false;
			this._Text1_0.HideCaret = false;
			this._Text1_0.IsGridTextBox = false;
			this._Text1_0.KillF7Default = false;
			this._Text1_0.Location = new System.Drawing.Point(71, 45);
			this._Text1_0.MaxLength = 0;
			this._Text1_0.Name = "_Text1_0";
			this._Text1_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_0.SelectTextOnEnter = true;
			this._Text1_0.Size = new System.Drawing.Size(92, 23);
			this._Text1_0.SuppressMessages = false;
			this._Text1_0.SuppressSelectOnFocus = false;
			this._Text1_0.TabIndex = 14;
			this._Text1_0.Tag = "ND";
			this._Text1_0.Text = "Record#";
			this._Text1_0.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_0.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_0.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_0.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_0.Leave += new System.EventHandler(this.Text1_Leave);
			this.Frame2.BackColor = System.Drawing.SystemColors.MenuBar;
			this.Frame2.Controls.Add(this._Btn_View_1);
			this.Frame2.CurrentX = 0;
			this.Frame2.CurrentY = 0;
			this.Frame2.Cursor = System.Windows.Forms.Cursors.Default;
			this.Frame2.DataField = "";
			this.Frame2.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.Frame2.DrawMode = 0;
			this.Frame2.DrawStyle = 0;
			this.Frame2.DrawWidth = 1;
			this.Frame2.FillColor = System.Drawing.SystemColors.ControlText;
			this.Frame2.FillStyle = 0;
			this.Frame2.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Frame2.Location = new System.Drawing.Point(0, 264);
			this.Frame2.MouseIcon = null;
			this.Frame2.Name = "Frame2";
			this.Frame2.PaintBackground = true;
			this.Frame2.Redraw = true;
			this.Frame2.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Frame2.Size = new System.Drawing.Size(617, 28);
			this.Frame2.TabIndex = 2;
			this.Frame2.Text = "Frame1";
			stringFormat.Alignment = StringAlignment.Near;
			stringFormat.FormatFlags = (StringFormatFlags.LineLimit | StringFormatFlags.NoClip | StringFormatFlags.FitBlackBox);
			stringFormat.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
			stringFormat.LineAlignment = StringAlignment.Near;
			stringFormat.Trimming = StringTrimming.None;
			this.Frame2.TextWidthStringFormat = stringFormat;
			this._Btn_View_1.BackColor = System.Drawing.SystemColors.Control;
			this._Btn_View_1.Cursor = System.Windows.Forms.Cursors.Default;
			this._Btn_View_1.ForeColor = System.Drawing.SystemColors.ControlText;
			this._Btn_View_1.Location = new System.Drawing.Point(5, 3);
			this._Btn_View_1.Name = "_Btn_View_1";
			this._Btn_View_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Btn_View_1.Size = new System.Drawing.Size(125, 25);
			this._Btn_View_1.TabIndex = 3;
			this._Btn_View_1.TabStop = false;
			this._Btn_View_1.Tag = "mscfld.55100a";
			this._Btn_View_1.Text = "Create Timecards";
			this._Btn_View_1.UseVisualStyleBackColor = true;
			this._Btn_View_1.Click += new System.EventHandler(this.Btn_View_Click);
			this.StatusBar1.BackColor = System.Drawing.SystemColors.MenuBar;
			this.StatusBar1.Items.AddRange(new ToolStripItem[]
			{
				this.StatuBar1,
				this.toolStripStatusLabel_GridSum
			});
			this.StatusBar1.Location = new System.Drawing.Point(0, 292);
			this.StatusBar1.Name = "StatusBar1";
			this.StatusBar1.Size = new System.Drawing.Size(617, 22);
			this.StatusBar1.SizingGrip = false;
			this.StatusBar1.TabIndex = 54;
			this.StatuBar1.Name = "StatuBar1";
			this.StatuBar1.Size = new System.Drawing.Size(546, 17);
			this.StatuBar1.Spring = true;
			this.StatuBar1.Text = "toolStripStatusLabel1";
			this.StatuBar1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.toolStripStatusLabel_GridSum.DisplayStyle = ToolStripItemDisplayStyle.Text;
			this.toolStripStatusLabel_GridSum.ForeColor = System.Drawing.SystemColors.GrayText;
			this.toolStripStatusLabel_GridSum.Name = "toolStripStatusLabel_GridSum";
			this.toolStripStatusLabel_GridSum.Size = new System.Drawing.Size(56, 17);
			this.toolStripStatusLabel_GridSum.Text = "Grid Sum";
			this.mbToolBar1.BackColor = System.Drawing.SystemColors.MenuBar;
			this.mbToolBar1.Dock = System.Windows.Forms.DockStyle.Top;
			this.mbToolBar1.Font = new System.Drawing.Font("Segoe UI", 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.mbToolBar1.Location = new System.Drawing.Point(0, 24);
			this.mbToolBar1.Name = "mbToolBar1";
			this.mbToolBar1.Size = new System.Drawing.Size(617, 27);
			this.mbToolBar1.TabIndex = 55;
			this.mbToolBar1.TabStop = false;
			this.BackColor = System.Drawing.SystemColors.Control;
			base.ClientSize = new System.Drawing.Size(617, 314);
			base.Controls.Add(this.mbToolBar1);
			base.Controls.Add(this._Btn_Gtx_1);
			base.Controls.Add(this.Text2);
			base.Controls.Add(this.Grid1);
			base.Controls.Add(this.Frame2);
			base.Controls.Add(this.MainMenu1);
			base.Controls.Add(this.StatusBar1);
			base.Controls.Add(this._Text1_0);
			this.Cursor = System.Windows.Forms.Cursors.Default;
			this.Font = new System.Drawing.Font("Segoe UI", 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			base.HelpContextID = 5572;
			base.Icon = ZalriRix.MasterBuilder.Properties.Resources.ProductIcon;
			base.Location = new System.Drawing.Point(28, 94);
			this.MinimumSize = new System.Drawing.Size(450, 210);
			base.Name = "Frm5_5_1";
			this.RightToLeft = System.Windows.Forms.RightToLeft.No;
			base.SizeGripStyle = SizeGripStyle.Hide;
			base.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Tag = "Frm5_5_1";
			this.Text = "5-5-1 Daily Payroll Entry";
			base.Activated += new System.EventHandler(this.Frm5_5_1_Activated);
			base.Closed += new System.EventHandler(this.Frm5_5_1_Closed);
			base.FormClosing += new FormClosingEventHandler(this.Frm5_5_1_FormClosing);
			base.Load += new System.EventHandler(this.Frm5_5_1_Load);
			base.Shown += new System.EventHandler(this.Frm5_5_1_Shown);
			base.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Frm5_5_1_KeyDown);
			base.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Frm5_5_1_KeyPress);
			base.Resize += new System.EventHandler(this.Frm5_5_1_Resize);
			this.MainMenu1.ResumeLayout(false);
			this.MainMenu1.PerformLayout();
			this.Frame2.ResumeLayout(false);
			this.StatusBar1.ResumeLayout(false);
			this.StatusBar1.PerformLayout();
			base.ResumeLayout(false);
			base.PerformLayout();
		}
	}
}
