/*
 * Builds the proposal window's menus, grids, data-bound fields and event wiring, suspending layout
 * until all controls are added.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Security.Cryptography;
using System.Windows.Forms;
using ZalriRix.MasterBuilder;
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.SharedCode.ManualEntryCode;
using ZalriRix.MasterBuilder.UserMaintainedCode;

namespace ZalriRix.MasterBuilder.Forms.ProjectManagement
{
	internal partial class Frm6_9 : VbxForm
	{
		/// <summary>
		/// The debugger steps over this setup code instead of into it.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough()]
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Drawing.StringFormat tempStringFormat = new System.Drawing.StringFormat();
			System.Drawing.StringFormat tempStringFormat2 = new System.Drawing.StringFormat();
			this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this._Btn_Gtx_1 = new System.Windows.Forms.Button();
			this._Btn_View_1 = new System.Windows.Forms.Button();
			this.MainMenu1 = new System.Windows.Forms.MenuStrip();
			this.Mnu_File = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_New = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Save = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_SavePrint = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Recall = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_FileSep = new System.Windows.Forms.ToolStripSeparator();
			this.Mnu_Count = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_FileSep2 = new System.Windows.Forms.ToolStripSeparator();
			this.Mnu_Print = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.Mnu_Exit = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Edit = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Delete = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_EditSep = new System.Windows.Forms.ToolStripSeparator();
			this.Mnu_UserDefinedFields = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Notes = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Attachments = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_EditSep2 = new System.Windows.Forms.ToolStripSeparator();
			this.Mnu_Undo = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_View = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_ViewRecordHistory = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_ViewFieldHistory = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.Mnu_ViewSecurity = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Options = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Recap = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_CostCdeRecap = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_BidItmRecap = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_PhaseRecap = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_OptSep = new System.Windows.Forms.ToolStripSeparator();
			this.Mnu_RoundUp = new System.Windows.Forms.ToolStripMenuItem();
			this._Mnu_Round_0 = new System.Windows.Forms.ToolStripMenuItem();
			this._Mnu_Round_1 = new System.Windows.Forms.ToolStripMenuItem();
			this._Mnu_Round_2 = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_OptSep3 = new System.Windows.Forms.ToolStripSeparator();
			this.Mnu_Import = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_ImpBudget = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Sep2 = new System.Windows.Forms.ToolStripSeparator();
			this.Mnu_ImpPro = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_ImpGrd = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Export = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_ExpPro = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_ExpGrd = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_OptSep1 = new System.Windows.Forms.ToolStripSeparator();
			this.Mnu_SetProposal = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Help = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Context = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_PopUp = new System.Windows.Forms.ToolStripMenuItem();
			this._Mnu_Pop_0 = new System.Windows.Forms.ToolStripMenuItem();
			this.Text2 = new VbxTextBox();
			this.Grid1 = new ZalriRix.MasterBuilder.UIManagement.MBGrid();
			this._Text1_0 = new VbxTextBox();
			this.Frame2 = new VbxPanel();
			this.Label2 = new System.Windows.Forms.Label();
			this.Label3 = new System.Windows.Forms.Label();
			this.Check1 = new VbxCheckBox();
			this._Option1_1 = new System.Windows.Forms.RadioButton();
			this._Option1_0 = new System.Windows.Forms.RadioButton();
			this._Text1_33 = new VbxTextBox();
			this.BdgtCombo = new VbxComboBox();
			this.Frame_Total = new VbxPanel();
			this._Text1_30 = new VbxTextBox();
			this._Text1_28 = new VbxTextBox();
			this._Hotlist_3 = new VbxCheckBox();
			this.Grid2 = new ZalriRix.MasterBuilder.UIManagement.MBGrid();
			this.StatusBar1 = new System.Windows.Forms.StatusStrip();
			this.StatuBar1 = new System.Windows.Forms.ToolStripStatusLabel();
			this.toolStripStatusLabel_GridSum = new System.Windows.Forms.ToolStripStatusLabel();
			this.mbToolBar1 = new ZalriRix.MasterBuilder.CodePort.Controls.MBToolBar();
			this.pnlOptionButtons = new System.Windows.Forms.Panel();
			this.ImportantNotes = new ZalriRix.MasterBuilder.CodePort.Controls.AlertNotes();
			this.MainMenu1.SuspendLayout();
			this.Frame2.SuspendLayout();
			this.Frame_Total.SuspendLayout();
			this.StatusBar1.SuspendLayout();
			this.pnlOptionButtons.SuspendLayout();
			this.SuspendLayout();
			// 
			// _Btn_Gtx_1
			// 
			this._Btn_Gtx_1.BackColor = System.Drawing.SystemColors.Control;
			this._Btn_Gtx_1.Cursor = System.Windows.Forms.Cursors.Default;
			this._Btn_Gtx_1.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlDark;
			this._Btn_Gtx_1.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
			this._Btn_Gtx_1.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
			this._Btn_Gtx_1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._Btn_Gtx_1.ForeColor = System.Drawing.SystemColors.ControlText;
			this._Btn_Gtx_1.Image = ZalriRix.MasterBuilder.Properties.Resources.Lookup;
			this._Btn_Gtx_1.Location = new System.Drawing.Point(297, 158);
			this._Btn_Gtx_1.Name = "_Btn_Gtx_1";
			this._Btn_Gtx_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Btn_Gtx_1.Size = new System.Drawing.Size(17, 20);
			this._Btn_Gtx_1.TabIndex = 36;
			this._Btn_Gtx_1.TabStop = false;
			this.ToolTip1.SetToolTip(this._Btn_Gtx_1, "Display lookup window");
			this._Btn_Gtx_1.UseVisualStyleBackColor = false;
			this._Btn_Gtx_1.Click += new System.EventHandler(this.Btn_Gtx_Click);
			// 
			// _Btn_View_1
			// 
			this._Btn_View_1.BackColor = System.Drawing.SystemColors.Control;
			this._Btn_View_1.Cursor = System.Windows.Forms.Cursors.Default;
			this._Btn_View_1.ForeColor = System.Drawing.SystemColors.ControlText;
			this._Btn_View_1.Location = new System.Drawing.Point(5, 3);
			this._Btn_View_1.Name = "_Btn_View_1";
			this._Btn_View_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Btn_View_1.Size = new System.Drawing.Size(100, 25);
			this._Btn_View_1.TabIndex = 18;
			this._Btn_View_1.TabStop = false;
			this._Btn_View_1.Tag = "mscfld.69000l";
			this._Btn_View_1.Text = "Set Proposal";
			this.ToolTip1.SetToolTip(this._Btn_View_1, "Saves the original proposal");
			this._Btn_View_1.UseVisualStyleBackColor = true;
			this._Btn_View_1.Click += new System.EventHandler(this.Btn_View_Click);
			// 
			// MainMenu1
			// 
			this.MainMenu1.BackColor = System.Drawing.SystemColors.MenuBar;
			this.MainMenu1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_File,
            this.Mnu_Edit,
            this.Mnu_View,
            this.Mnu_Options,
            this.Mnu_Help,
            this.Mnu_PopUp});
			this.MainMenu1.Location = new System.Drawing.Point(0, 0);
			this.MainMenu1.Name = "MainMenu1";
			this.MainMenu1.Size = new System.Drawing.Size(740, 24);
			this.MainMenu1.TabIndex = 37;
			// 
			// Mnu_File
			// 
			this.Mnu_File.BackColor = System.Drawing.SystemColors.Control;
			this.Mnu_File.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_New,
            this.Mnu_Save,
            this.Mnu_SavePrint,
            this.Mnu_Recall,
            this.Mnu_FileSep,
            this.Mnu_Count,
            this.Mnu_FileSep2,
            this.Mnu_Print,
            this.toolStripSeparator1,
            this.Mnu_Exit});
			this.Mnu_File.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Mnu_File.Name = "Mnu_File";
			this.Mnu_File.Size = new System.Drawing.Size(37, 20);
			this.Mnu_File.Text = "&File";
			// 
			// Mnu_New
			// 
			this.Mnu_New.Name = "Mnu_New";
			this.Mnu_New.ShortcutKeys = (System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N);
			this.Mnu_New.Size = new System.Drawing.Size(180, 22);
			this.Mnu_New.Text = "&New";
			this.Mnu_New.Click += new System.EventHandler(this.Mnu_New_Click);
			// 
			// Mnu_Save
			// 
			this.Mnu_Save.Name = "Mnu_Save";
			this.Mnu_Save.ShortcutKeys = (System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S);
			this.Mnu_Save.Size = new System.Drawing.Size(180, 22);
			this.Mnu_Save.Text = "&Save";
			this.Mnu_Save.Click += new System.EventHandler(this.Mnu_Save_Click);
			// 
			// Mnu_SavePrint
			// 
			this.Mnu_SavePrint.Name = "Mnu_SavePrint";
			this.Mnu_SavePrint.ShortcutKeys = (System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.A);
			this.Mnu_SavePrint.Size = new System.Drawing.Size(193, 22);
			this.Mnu_SavePrint.Text = "Save &And Print";
			this.Mnu_SavePrint.Click += new System.EventHandler(this.Mnu_SavePrint_Click);
			// 
			// Mnu_Recall
			// 
			this.Mnu_Recall.Name = "Mnu_Recall";
			this.Mnu_Recall.ShortcutKeys = (System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.R);
			this.Mnu_Recall.Size = new System.Drawing.Size(180, 22);
			this.Mnu_Recall.Text = "&Recall";
			this.Mnu_Recall.Click += new System.EventHandler(this.Mnu_Recall_Click);
			// 
			// Mnu_FileSep
			// 
			this.Mnu_FileSep.Name = "Mnu_FileSep";
			this.Mnu_FileSep.Size = new System.Drawing.Size(177, 6);
			// 
			// Mnu_Count
			// 
			this.Mnu_Count.Name = "Mnu_Count";
			this.Mnu_Count.Size = new System.Drawing.Size(180, 22);
			this.Mnu_Count.Text = "&Count";
			this.Mnu_Count.Click += new System.EventHandler(this.Mnu_Count_Click);
			// 
			// Mnu_FileSep2
			// 
			this.Mnu_FileSep2.Name = "Mnu_FileSep2";
			this.Mnu_FileSep2.Size = new System.Drawing.Size(177, 6);
			// 
			// Mnu_Print
			// 
			this.Mnu_Print.Name = "Mnu_Print";
			this.Mnu_Print.ShortcutKeys = (System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.P);
			this.Mnu_Print.Size = new System.Drawing.Size(180, 22);
			this.Mnu_Print.Text = "&Print";
			this.Mnu_Print.Click += new System.EventHandler(this.Mnu_Print_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(177, 6);
			// 
			// Mnu_Exit
			// 
			this.Mnu_Exit.Name = "Mnu_Exit";
			this.Mnu_Exit.Size = new System.Drawing.Size(180, 22);
			this.Mnu_Exit.Text = "E&xit";
			this.Mnu_Exit.Click += new System.EventHandler(this.Mnu_Exit_Click);
			// 
			// Mnu_Edit
			// 
			this.Mnu_Edit.BackColor = System.Drawing.SystemColors.Control;
			this.Mnu_Edit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_Delete,
            this.Mnu_EditSep,
            this.Mnu_UserDefinedFields,
            this.Mnu_Notes,
            this.Mnu_Attachments,
            this.Mnu_EditSep2,
            this.Mnu_Undo});
			this.Mnu_Edit.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Mnu_Edit.Name = "Mnu_Edit";
			this.Mnu_Edit.Size = new System.Drawing.Size(39, 20);
			this.Mnu_Edit.Text = "&Edit";
			// 
			// Mnu_Delete
			// 
			this.Mnu_Delete.Name = "Mnu_Delete";
			this.Mnu_Delete.Size = new System.Drawing.Size(182, 22);
			this.Mnu_Delete.Text = "&Delete Proposal";
			this.Mnu_Delete.Click += new System.EventHandler(this.Mnu_Delete_Click);
			// 
			// Mnu_EditSep
			// 
			this.Mnu_EditSep.Name = "Mnu_EditSep";
			this.Mnu_EditSep.Size = new System.Drawing.Size(179, 6);
			// 
			// Mnu_UserDefinedFields
			// 
			this.Mnu_UserDefinedFields.Name = "Mnu_UserDefinedFields";
			this.Mnu_UserDefinedFields.Size = new System.Drawing.Size(182, 22);
			this.Mnu_UserDefinedFields.Text = "Custom &Fields";
			this.Mnu_UserDefinedFields.Click += new System.EventHandler(this.Mnu_UserDefinedFields_Click);
			// 
			// Mnu_Notes
			// 
			this.Mnu_Notes.Name = "Mnu_Notes";
			this.Mnu_Notes.Size = new System.Drawing.Size(182, 22);
			this.Mnu_Notes.Text = "Proposal &Notes";
			this.Mnu_Notes.Click += new System.EventHandler(this.Mnu_Notes_Click);
			// 
			// Mnu_Attachments
			// 
			this.Mnu_Attachments.Name = "Mnu_Attachments";
			this.Mnu_Attachments.Size = new System.Drawing.Size(182, 22);
			this.Mnu_Attachments.Text = "&Attachments";
			this.Mnu_Attachments.Click += new System.EventHandler(this.Mnu_Attachments_Click);
			// 
			// Mnu_EditSep2
			// 
			this.Mnu_EditSep2.Name = "Mnu_EditSep2";
			this.Mnu_EditSep2.Size = new System.Drawing.Size(179, 6);
			// 
			// Mnu_Undo
			// 
			this.Mnu_Undo.Name = "Mnu_Undo";
			this.Mnu_Undo.ShortcutKeys = (System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Z);
			this.Mnu_Undo.Size = new System.Drawing.Size(182, 22);
			this.Mnu_Undo.Text = "&Undo Typing";
			this.Mnu_Undo.Click += new System.EventHandler(this.Mnu_Undo_Click);
			// 
			// Mnu_View
			// 
			this.Mnu_View.BackColor = System.Drawing.SystemColors.Control;
			this.Mnu_View.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_ViewRecordHistory,
            this.Mnu_ViewFieldHistory,
            this.toolStripSeparator2,
            this.Mnu_ViewSecurity});
			this.Mnu_View.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Mnu_View.Name = "Mnu_View";
			this.Mnu_View.Size = new System.Drawing.Size(44, 20);
			this.Mnu_View.Text = "&View";
			// 
			// Mnu_ViewRecordHistory
			// 
			this.Mnu_ViewRecordHistory.Name = "Mnu_ViewRecordHistory";
			this.Mnu_ViewRecordHistory.Size = new System.Drawing.Size(152, 22);
			this.Mnu_ViewRecordHistory.Text = "&Record History";
			this.Mnu_ViewRecordHistory.Click += new System.EventHandler(this.Mnu_ViewRecordHistory_Click);
			// 
			// Mnu_ViewFieldHistory
			// 
			this.Mnu_ViewFieldHistory.CheckOnClick = true;
			this.Mnu_ViewFieldHistory.Name = "Mnu_ViewFieldHistory";
			this.Mnu_ViewFieldHistory.Size = new System.Drawing.Size(152, 22);
			this.Mnu_ViewFieldHistory.Text = "&Field History";
			this.Mnu_ViewFieldHistory.Click += new System.EventHandler(this.Mnu_ViewFieldHistory_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(149, 6);
			// 
			// Mnu_ViewSecurity
			// 
			this.Mnu_ViewSecurity.CheckOnClick = true;
			this.Mnu_ViewSecurity.Name = "Mnu_ViewSecurity";
			this.Mnu_ViewSecurity.Size = new System.Drawing.Size(152, 22);
			this.Mnu_ViewSecurity.Text = "&Security";
			this.Mnu_ViewSecurity.Click += new System.EventHandler(this.Mnu_ViewSecurity_Click);
			// 
			// Mnu_Options
			// 
			this.Mnu_Options.BackColor = System.Drawing.SystemColors.Control;
			this.Mnu_Options.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_Recap,
            this.Mnu_OptSep,
            this.Mnu_RoundUp,
            this.Mnu_OptSep3,
            this.Mnu_Import,
            this.Mnu_Export,
            this.Mnu_OptSep1,
            this.Mnu_SetProposal});
			this.Mnu_Options.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Mnu_Options.Name = "Mnu_Options";
			this.Mnu_Options.Size = new System.Drawing.Size(61, 20);
			this.Mnu_Options.Text = "&Options";
			// 
			// Mnu_Recap
			// 
			this.Mnu_Recap.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_CostCdeRecap,
            this.Mnu_BidItmRecap,
            this.Mnu_PhaseRecap});
			this.Mnu_Recap.Name = "Mnu_Recap";
			this.Mnu_Recap.Size = new System.Drawing.Size(185, 22);
			this.Mnu_Recap.Text = "&Recap";
			// 
			// Mnu_CostCdeRecap
			// 
			this.Mnu_CostCdeRecap.Name = "Mnu_CostCdeRecap";
			this.Mnu_CostCdeRecap.Size = new System.Drawing.Size(134, 22);
			this.Mnu_CostCdeRecap.Tag = "mscfld.69000a";
			this.Mnu_CostCdeRecap.Text = "&Cost Codes";
			this.Mnu_CostCdeRecap.Click += new System.EventHandler(this.Mnu_CostCdeRecap_Click);
			// 
			// Mnu_BidItmRecap
			// 
			this.Mnu_BidItmRecap.Name = "Mnu_BidItmRecap";
			this.Mnu_BidItmRecap.Size = new System.Drawing.Size(134, 22);
			this.Mnu_BidItmRecap.Tag = "mscfld.69000b";
			this.Mnu_BidItmRecap.Text = "&Bid Items";
			this.Mnu_BidItmRecap.Click += new System.EventHandler(this.Mnu_BidItmRecap_Click);
			// 
			// Mnu_PhaseRecap
			// 
			this.Mnu_PhaseRecap.Name = "Mnu_PhaseRecap";
			this.Mnu_PhaseRecap.Size = new System.Drawing.Size(134, 22);
			this.Mnu_PhaseRecap.Tag = "mscfld.69000c";
			this.Mnu_PhaseRecap.Text = "&Phases";
			this.Mnu_PhaseRecap.Click += new System.EventHandler(this.Mnu_PhaseRecap_Click);
			// 
			// Mnu_OptSep
			// 
			this.Mnu_OptSep.Name = "Mnu_OptSep";
			this.Mnu_OptSep.Size = new System.Drawing.Size(182, 6);
			// 
			// Mnu_RoundUp
			// 
			this.Mnu_RoundUp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._Mnu_Round_0,
            this._Mnu_Round_1,
            this._Mnu_Round_2});
			this.Mnu_RoundUp.Name = "Mnu_RoundUp";
			this.Mnu_RoundUp.Size = new System.Drawing.Size(185, 22);
			this.Mnu_RoundUp.Text = "&Round Up Amounts";
			// 
			// _Mnu_Round_0
			// 
			this._Mnu_Round_0.Name = "_Mnu_Round_0";
			this._Mnu_Round_0.Size = new System.Drawing.Size(126, 22);
			this._Mnu_Round_0.Tag = "mscfld.69000d";
			this._Mnu_Round_0.Text = "&Next $1";
			this._Mnu_Round_0.Click += new System.EventHandler(this.Mnu_Round_Click);
			// 
			// _Mnu_Round_1
			// 
			this._Mnu_Round_1.Name = "_Mnu_Round_1";
			this._Mnu_Round_1.Size = new System.Drawing.Size(126, 22);
			this._Mnu_Round_1.Tag = "mscfld.69000e";
			this._Mnu_Round_1.Text = "N&ext $10";
			this._Mnu_Round_1.Click += new System.EventHandler(this.Mnu_Round_Click);
			// 
			// _Mnu_Round_2
			// 
			this._Mnu_Round_2.Name = "_Mnu_Round_2";
			this._Mnu_Round_2.Size = new System.Drawing.Size(126, 22);
			this._Mnu_Round_2.Tag = "mscfld.69000f";
			this._Mnu_Round_2.Text = "Ne&xt $100";
			this._Mnu_Round_2.Click += new System.EventHandler(this.Mnu_Round_Click);
			// 
			// Mnu_OptSep3
			// 
			this.Mnu_OptSep3.Name = "Mnu_OptSep3";
			this.Mnu_OptSep3.Size = new System.Drawing.Size(182, 6);
			// 
			// Mnu_Import
			// 
			this.Mnu_Import.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_ImpBudget,
            this.Mnu_Sep2,
            this.Mnu_ImpPro,
            this.Mnu_ImpGrd});
			this.Mnu_Import.Name = "Mnu_Import";
			this.Mnu_Import.Size = new System.Drawing.Size(185, 22);
			this.Mnu_Import.Text = "&Import";
			// 
			// Mnu_ImpBudget
			// 
			this.Mnu_ImpBudget.Name = "Mnu_ImpBudget";
			this.Mnu_ImpBudget.Size = new System.Drawing.Size(141, 22);
			this.Mnu_ImpBudget.Tag = "mscfld.69000g";
			this.Mnu_ImpBudget.Text = "&Budget";
			this.Mnu_ImpBudget.Click += new System.EventHandler(this.Mnu_ImpBudget_Click);
			// 
			// Mnu_Sep2
			// 
			this.Mnu_Sep2.Name = "Mnu_Sep2";
			this.Mnu_Sep2.Size = new System.Drawing.Size(138, 6);
			// 
			// Mnu_ImpPro
			// 
			this.Mnu_ImpPro.Name = "Mnu_ImpPro";
			this.Mnu_ImpPro.Size = new System.Drawing.Size(141, 22);
			this.Mnu_ImpPro.Tag = "mscfld.69000h";
			this.Mnu_ImpPro.Text = "&Proposal File";
			this.Mnu_ImpPro.Click += new System.EventHandler(this.Mnu_ImpPro_Click);
			// 
			// Mnu_ImpGrd
			// 
			this.Mnu_ImpGrd.Name = "Mnu_ImpGrd";
			this.Mnu_ImpGrd.Size = new System.Drawing.Size(141, 22);
			this.Mnu_ImpGrd.Tag = "mscfld.69000i";
			this.Mnu_ImpGrd.Text = "&Grid File";
			this.Mnu_ImpGrd.Click += new System.EventHandler(this.Mnu_ImpGrd_Click);
			// 
			// Mnu_Export
			// 
			this.Mnu_Export.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_ExpPro,
            this.Mnu_ExpGrd});
			this.Mnu_Export.Name = "Mnu_Export";
			this.Mnu_Export.Size = new System.Drawing.Size(185, 22);
			this.Mnu_Export.Text = "&Export";
			// 
			// Mnu_ExpPro
			// 
			this.Mnu_ExpPro.Name = "Mnu_ExpPro";
			this.Mnu_ExpPro.Size = new System.Drawing.Size(141, 22);
			this.Mnu_ExpPro.Tag = "mscfld.69000j";
			this.Mnu_ExpPro.Text = "&Proposal File";
			this.Mnu_ExpPro.Click += new System.EventHandler(this.Mnu_ExpPro_Click);
			// 
			// Mnu_ExpGrd
			// 
			this.Mnu_ExpGrd.Name = "Mnu_ExpGrd";
			this.Mnu_ExpGrd.Size = new System.Drawing.Size(141, 22);
			this.Mnu_ExpGrd.Tag = "mscfld.69000k";
			this.Mnu_ExpGrd.Text = "&Grid File";
			this.Mnu_ExpGrd.Click += new System.EventHandler(this.Mnu_ExpGrd_Click);
			// 
			// Mnu_OptSep1
			// 
			this.Mnu_OptSep1.Name = "Mnu_OptSep1";
			this.Mnu_OptSep1.Size = new System.Drawing.Size(182, 6);
			// 
			// Mnu_SetProposal
			// 
			this.Mnu_SetProposal.Name = "Mnu_SetProposal";
			this.Mnu_SetProposal.ShortcutKeys = (System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F1);
			this.Mnu_SetProposal.Size = new System.Drawing.Size(185, 22);
			this.Mnu_SetProposal.Tag = "mscfld.69000l";
			this.Mnu_SetProposal.Text = "&Set Proposal";
			this.Mnu_SetProposal.Click += new System.EventHandler(this.Mnu_SetProposal_Click);
			// 
			// Mnu_Help
			// 
			this.Mnu_Help.BackColor = System.Drawing.SystemColors.Control;
			this.Mnu_Help.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_Context});
			this.Mnu_Help.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Mnu_Help.Name = "Mnu_Help";
			this.Mnu_Help.Size = new System.Drawing.Size(44, 20);
			this.Mnu_Help.Text = "&Help";
			this.Mnu_Help.Click += new System.EventHandler(this.mnu_Help_Click);
			// 
			// Mnu_Context
			// 
			this.Mnu_Context.Name = "Mnu_Context";
			this.Mnu_Context.ShortcutKeys = System.Windows.Forms.Keys.F1;
			this.Mnu_Context.Size = new System.Drawing.Size(195, 22);
			this.Mnu_Context.Text = "&About this Window";
			this.Mnu_Context.Click += new System.EventHandler(this.mnu_Context_Click);
			// 
			// Mnu_PopUp
			// 
			this.Mnu_PopUp.BackColor = System.Drawing.SystemColors.Control;
			this.Mnu_PopUp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._Mnu_Pop_0});
			this.Mnu_PopUp.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Mnu_PopUp.Name = "Mnu_PopUp";
			this.Mnu_PopUp.Size = new System.Drawing.Size(85, 20);
			this.Mnu_PopUp.Text = "Mnu_PopUp";
			this.Mnu_PopUp.Visible = false;
			// 
			// _Mnu_Pop_0
			// 
			this._Mnu_Pop_0.Name = "_Mnu_Pop_0";
			this._Mnu_Pop_0.Size = new System.Drawing.Size(202, 22);
			this._Mnu_Pop_0.Text = "Display Lookup Window";
			this._Mnu_Pop_0.Click += new System.EventHandler(this.Mnu_Pop_Click);
			// 
			// Text2
			// 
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
			this.Text2.Location = new System.Drawing.Point(60, 162);
			this.Text2.MaxLength = 0;
			this.Text2.Name = "Text2";
			this.Text2.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Text2.SelectTextOnEnter = true;
			this.Text2.Size = new System.Drawing.Size(216, 16);
			this.Text2.SuppressMessages = false;
			this.Text2.SuppressSelectOnFocus = false;
			this.Text2.TabIndex = 35;
			this.Text2.Text = "Text2";
			this.Text2.UnderlineColor = System.Drawing.Color.Red;
			this.Text2.Visible = false;
			this.Text2.TextChanged += new System.EventHandler(this.Text2_TextChanged);
			this.Text2.Enter += new System.EventHandler(this.Text2_Enter);
			this.Text2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text2_KeyDown);
			this.Text2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text2_KeyPress);
			this.Text2.Leave += new System.EventHandler(this.Text2_Leave);
			this.Text2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Text2_MouseDown);
			// 
			// Grid1
			// 
			this.Grid1.AllowBigSelection = false;
			this.Grid1.AllowColumnAccessToHiddenRows = false;
			this.Grid1.AllowUserToResizeColumns = true;
			this.Grid1.AllowUserToResizeRows = false;
			this.Grid1.AlternateGridColors = true;
			this.Grid1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.Grid1.BackColor = System.Drawing.SystemColors.Window;
			this.Grid1.BackColorBkg = System.Drawing.Color.Gray;
			this.Grid1.BackColorFixed = System.Drawing.SystemColors.Control;
			this.Grid1.BackColorSel = System.Drawing.Color.FromArgb(((byte)(51)), ((byte)(153)), ((byte)(255)));
			this.Grid1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.Grid1.Calendar = false;
			this.Grid1.CellAlignment = 0;
			this.Grid1.CellBackColor = System.Drawing.Color.White;
			this.Grid1.CellFontBold = false;
			this.Grid1.CellFontItalic = false;
			this.Grid1.CellFontName = "Segoe UI";
			this.Grid1.CellFontSize = 9F;
			this.Grid1.CellFontStrikeThrough = false;
			this.Grid1.CellFontUnderline = false;
			this.Grid1.CellFontWidth = 9F;
			this.Grid1.CellForeColor = System.Drawing.Color.Black;
			this.Grid1.CellHeaderPicture = null;
			this.Grid1.CellPicture = null;
			this.Grid1.CellPictureAlignment = 0;
			this.Grid1.Clip = "";
			this.Grid1.Col = 1;
			this.Grid1.Cols = 32;
			this.Grid1.ColSel = 1;
			this.Grid1.ColumnHeaderBackColor = System.Drawing.Color.Empty;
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
			this.Grid1.CursorDirection = ZalriRix.MasterBuilder.UIManagement.MBGrid.CursorDirectionConstants.Right;
			this.Grid1.FillRepeat = false;
			this.Grid1.FixedCols = 1;
			this.Grid1.FixedRows = 1;
			this.Grid1.FocusRect = true;
			this.Grid1.FontWidth = 9F;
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
			this.Grid1.Location = new System.Drawing.Point(0, 108);
			this.Grid1.Lookup = false;
			this.Grid1.MaxRows = 5000;
			this.Grid1.MouseIcon = null;
			this.Grid1.Name = "Grid1";
			this.Grid1.NoEditFlag = false;
			this.Grid1.Outlook = false;
			this.Grid1.Picklist = false;
			this.Grid1.PictureBackColor = System.Drawing.SystemColors.Control;
			this.Grid1.PictureType = 0;
			this.Grid1.Quicklist = false;
			this.Grid1.Redraw = true;
			this.Grid1.Row = 1;
			this.Grid1.RowHeadersVisible = true;
			this.Grid1.RowHeightMin = 0;
			this.Grid1.Rows = 21;
			this.Grid1.RowSel = 1;
			this.Grid1.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.Grid1.ScrollTrack = false;
			this.Grid1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
			this.Grid1.Shortcut = false;
			this.Grid1.Size = new System.Drawing.Size(740, 167);
			this.Grid1.SortColumn = 0;
			this.Grid1.SortOrder = System.Windows.Forms.SortOrder.None;
			this.Grid1.SuppressEnterCell = false;
			this.Grid1.SuppressLeaveCell = false;
			this.Grid1.SupressDefault = false;
			this.Grid1.TabIndex = 6;
			this.Grid1.Tag = "prplin";
			this.Grid1.TextDefault = "";
			this.Grid1.TextDisplay = true;
			this.Grid1.TextOffset = 0;
			this.Grid1.TopRow = 1;
			this.Grid1.UserTag1 = "";
			this.Grid1.WordWrap = false;
			this.Grid1.ColResize += new ZalriRix.MasterBuilder.UIManagement.MBGrid.ColResizeHandler(this.Grid1_ColResize);
			this.Grid1.DblClick += new ZalriRix.MasterBuilder.UIManagement.MBGrid.DblClickHandler(this.Grid1_DblClick);
			this.Grid1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Grid1_KeyDownEvent);
			this.Grid1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Grid1_KeyPressEvent);
			this.Grid1.ColumnHeaderDblClick += new ZalriRix.MasterBuilder.UIManagement.MBGrid.ColumnHeaderDblClickHandler(this.Grid1_ColumnHeaderDblClick);
			this.Grid1.Leave += new System.EventHandler(this.Grid1_Leave);
			this.Grid1.Enter += new System.EventHandler(this.Grid1_Enter);
			this.Grid1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Grid1_MouseDownEvent);
			this.Grid1.EnterCell += new ZalriRix.MasterBuilder.UIManagement.MBGrid.EnterCellHandler(this.Grid1_EnterCell);
			this.Grid1.LeaveCell += new ZalriRix.MasterBuilder.UIManagement.MBGrid.LeaveCellHandler(this.Grid1_LeaveCell);
			this.Grid1.RowColChange += new ZalriRix.MasterBuilder.UIManagement.MBGrid.RowColChangeHandler(this.Grid1_RowColChange);
			this.Grid1.Scroll += new System.Windows.Forms.ScrollEventHandler(this.Grid1_Scroll);
			this.Grid1.MultiCellSelectionChanged += new ZalriRix.MasterBuilder.UIManagement.MBGrid.MultiCellSelectionChangedHandler(this.Grid1_MultiCellSelectionChanged);
			// 
			// _Text1_0
			// 
			this._Text1_0.AcceptsReturn = true;
			this._Text1_0.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_0.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_0.DataChanged = true;
			this._Text1_0.DataField = "propsl.recnum";
			this._Text1_0.Enabled = false;
			this._Text1_0.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_0.HasChangeHistory = false;
			this._Text1_0.HasSecurity = false;
			this._Text1_0.HideCaret = false;
			this._Text1_0.IsGridTextBox = false;
			this._Text1_0.KillF7Default = false;
			this._Text1_0.Location = new System.Drawing.Point(39, 63);
			this._Text1_0.MaxLength = 0;
			this._Text1_0.Name = "_Text1_0";
			this._Text1_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_0.SelectTextOnEnter = true;
			this._Text1_0.Size = new System.Drawing.Size(36, 23);
			this._Text1_0.SuppressMessages = false;
			this._Text1_0.SuppressSelectOnFocus = false;
			this._Text1_0.TabIndex = 0;
			this._Text1_0.Tag = "ND";
			this._Text1_0.Text = "Record#";
			this._Text1_0.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_0.TextChanged += new System.EventHandler(this.Text1_TextChanged);
			this._Text1_0.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_0.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_0.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_0.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// Frame2
			// 
			this.Frame2.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.Frame2.BackColor = System.Drawing.SystemColors.Control;
			this.Frame2.Controls.Add(this.Label2);
			this.Frame2.Controls.Add(this.Label3);
			this.Frame2.CurrentX = 0;
			this.Frame2.CurrentY = 0;
			this.Frame2.Cursor = System.Windows.Forms.Cursors.Default;
			this.Frame2.DataField = "";
			this.Frame2.DrawMode = 0;
			this.Frame2.DrawStyle = 0;
			this.Frame2.DrawWidth = 1;
			this.Frame2.FillColor = System.Drawing.Color.Empty;
			this.Frame2.FillStyle = 0;
			this.Frame2.ForeColor = System.Drawing.SystemColors.WindowText;
			this.Frame2.Location = new System.Drawing.Point(10, 281);
			this.Frame2.MouseIcon = null;
			this.Frame2.Name = "Frame2";
			this.Frame2.PaintBackground = true;
			this.Frame2.Redraw = true;
			this.Frame2.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Frame2.Size = new System.Drawing.Size(80, 87);
			this.Frame2.TabIndex = 24;
			tempStringFormat.Alignment = System.Drawing.StringAlignment.Near;
			tempStringFormat.FormatFlags = ((System.Drawing.StringFormatFlags.FitBlackBox | System.Drawing.StringFormatFlags.LineLimit)
            | System.Drawing.StringFormatFlags.NoClip);
			tempStringFormat.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
			tempStringFormat.LineAlignment = System.Drawing.StringAlignment.Near;
			tempStringFormat.Trimming = System.Drawing.StringTrimming.None;
			this.Frame2.TextWidthStringFormat = tempStringFormat;
			// 
			// Label2
			// 
			this.Label2.AutoSize = true;
			this.Label2.BackColor = System.Drawing.SystemColors.Control;
			this.Label2.Cursor = System.Windows.Forms.Cursors.Default;
			this.Label2.ForeColor = System.Drawing.SystemColors.WindowText;
			this.Label2.Location = new System.Drawing.Point(14, 27);
			this.Label2.Name = "Label2";
			this.Label2.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Label2.Size = new System.Drawing.Size(62, 15);
			this.Label2.TabIndex = 26;
			this.Label2.Text = "This Phase";
			this.Label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// Label3
			// 
			this.Label3.AutoSize = true;
			this.Label3.BackColor = System.Drawing.SystemColors.Control;
			this.Label3.Cursor = System.Windows.Forms.Cursors.Default;
			this.Label3.ForeColor = System.Drawing.SystemColors.WindowText;
			this.Label3.Location = new System.Drawing.Point(22, 47);
			this.Label3.Name = "Label3";
			this.Label3.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Label3.Size = new System.Drawing.Size(53, 15);
			this.Label3.TabIndex = 25;
			this.Label3.Text = "Job Total";
			this.Label3.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// Check1
			// 
			this.Check1.AutoSize = true;
			this.Check1.BackColor = System.Drawing.SystemColors.Control;
			this.Check1.Cursor = System.Windows.Forms.Cursors.Default;
			this.Check1.DataChanged = false;
			this.Check1.DataField = "propsl.lckedt";
			this.Check1.ForeColor = System.Drawing.SystemColors.WindowText;
			this.Check1.HasChangeHistory = false;
			this.Check1.HasSecurity = false;
			this.Check1.Location = new System.Drawing.Point(614, 83);
			this.Check1.Name = "Check1";
			this.Check1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Check1.Size = new System.Drawing.Size(74, 19);
			this.Check1.TabIndex = 5;
			this.Check1.Tag = "";
			this.Check1.Text = "Lock Edit";
			this.Check1.UseVisualStyleBackColor = false;
			this.Check1.CheckStateChanged += new System.EventHandler(this.Check1_CheckStateChanged);
			this.Check1.Click += new System.EventHandler(this.Check1_Click);
			this.Check1.Enter += new System.EventHandler(this.Check1_Enter);
			this.Check1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Check1_KeyDown);
			this.Check1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Check1_KeyPress);
			// 
			// _Option1_1
			// 
			this._Option1_1.AutoSize = true;
			this._Option1_1.BackColor = System.Drawing.SystemColors.Control;
			this._Option1_1.Cursor = System.Windows.Forms.Cursors.Default;
			this._Option1_1.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Option1_1.Location = new System.Drawing.Point(382, 83);
			this._Option1_1.Name = "_Option1_1";
			this._Option1_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Option1_1.Size = new System.Drawing.Size(190, 19);
			this._Option1_1.TabIndex = 3;
			this._Option1_1.TabStop = true;
			this._Option1_1.Text = "Use Bid Items for proposal lines";
			this._Option1_1.UseVisualStyleBackColor = false;
			this._Option1_1.CheckedChanged += new System.EventHandler(this.Option1_CheckedChanged);
			// 
			// _Option1_0
			// 
			this._Option1_0.AutoSize = true;
			this._Option1_0.BackColor = System.Drawing.SystemColors.Control;
			this._Option1_0.Checked = true;
			this._Option1_0.Cursor = System.Windows.Forms.Cursors.Default;
			this._Option1_0.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Option1_0.Location = new System.Drawing.Point(382, 61);
			this._Option1_0.Name = "_Option1_0";
			this._Option1_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Option1_0.Size = new System.Drawing.Size(201, 19);
			this._Option1_0.TabIndex = 2;
			this._Option1_0.TabStop = true;
			this._Option1_0.Text = "Use Cost Codes for proposal lines";
			this._Option1_0.UseVisualStyleBackColor = false;
			this._Option1_0.CheckedChanged += new System.EventHandler(this.Option1_CheckedChanged);
			// 
			// _Text1_33
			// 
			this._Text1_33.AcceptsReturn = true;
			this._Text1_33.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_33.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_33.DataChanged = true;
			this._Text1_33.DataField = "propsl.ntetxt";
			this._Text1_33.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_33.HasChangeHistory = false;
			this._Text1_33.HasSecurity = false;
			this._Text1_33.HideCaret = false;
			this._Text1_33.IsGridTextBox = false;
			this._Text1_33.KillF7Default = false;
			this._Text1_33.Location = new System.Drawing.Point(89, 84);
			this._Text1_33.MaxLength = 0;
			this._Text1_33.Multiline = true;
			this._Text1_33.Name = "_Text1_33";
			this._Text1_33.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_33.SelectTextOnEnter = true;
			this._Text1_33.Size = new System.Drawing.Size(101, 17);
			this._Text1_33.SuppressMessages = false;
			this._Text1_33.SuppressSelectOnFocus = false;
			this._Text1_33.TabIndex = 22;
			this._Text1_33.Tag = "ND";
			this._Text1_33.Text = "Notes (Not visible)";
			this._Text1_33.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_33.Visible = false;
			this._Text1_33.TextChanged += new System.EventHandler(this.Text1_TextChanged);
			this._Text1_33.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_33.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_33.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_33.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// BdgtCombo
			// 
			this.BdgtCombo.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right);
			this.BdgtCombo.BackColor = System.Drawing.SystemColors.Window;
			this.BdgtCombo.Cursor = System.Windows.Forms.Cursors.Default;
			this.BdgtCombo.DataChanged = false;
			this.BdgtCombo.DataField = "prplin.phsnum";
			this.BdgtCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.BdgtCombo.DropDownStyleIsDropDown = false;
			this.BdgtCombo.Enabled = false;
			this.BdgtCombo.ForeColor = System.Drawing.SystemColors.WindowText;
			this.BdgtCombo.HasChangeHistory = false;
			this.BdgtCombo.HasSecurity = false;
			this.BdgtCombo.Location = new System.Drawing.Point(90, 60);
			this.BdgtCombo.MaximumSize = new System.Drawing.Size(450, 0);
			this.BdgtCombo.MinimumSize = new System.Drawing.Size(250, 0);
			this.BdgtCombo.Name = "BdgtCombo";
			this.BdgtCombo.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.BdgtCombo.Size = new System.Drawing.Size(250, 23);
			this.BdgtCombo.TabIndex = 1;
			this.BdgtCombo.Tag = "";
			this.BdgtCombo.SelectedIndexChanged += new System.EventHandler(this.BdgtCombo_SelectedIndexChanged);
			this.BdgtCombo.Click += new System.EventHandler(this.BdgtCombo_Click);
			this.BdgtCombo.Enter += new System.EventHandler(this.BdgtCombo_Enter);
			this.BdgtCombo.KeyDown += new System.Windows.Forms.KeyEventHandler(this.BdgtCombo_KeyDown);
			this.BdgtCombo.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.BdgtCombo_KeyPress);
			// 
			// Frame_Total
			// 
			this.Frame_Total.BackColor = System.Drawing.SystemColors.Control;
			this.Frame_Total.Controls.Add(this._Text1_30);
			this.Frame_Total.Controls.Add(this._Text1_28);
			this.Frame_Total.CurrentX = 0;
			this.Frame_Total.CurrentY = 0;
			this.Frame_Total.Cursor = System.Windows.Forms.Cursors.Default;
			this.Frame_Total.DataField = "";
			this.Frame_Total.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.Frame_Total.DrawMode = 0;
			this.Frame_Total.DrawStyle = 0;
			this.Frame_Total.DrawWidth = 1;
			this.Frame_Total.FillColor = System.Drawing.SystemColors.ControlText;
			this.Frame_Total.FillStyle = 0;
			this.Frame_Total.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Frame_Total.Location = new System.Drawing.Point(0, 370);
			this.Frame_Total.MouseIcon = null;
			this.Frame_Total.Name = "Frame_Total";
			this.Frame_Total.PaintBackground = true;
			this.Frame_Total.Redraw = true;
			this.Frame_Total.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Frame_Total.Size = new System.Drawing.Size(740, 26);
			this.Frame_Total.TabIndex = 15;
			this.Frame_Total.Text = "Frame2";
			tempStringFormat2.Alignment = System.Drawing.StringAlignment.Near;
			tempStringFormat2.FormatFlags = ((System.Drawing.StringFormatFlags.FitBlackBox | System.Drawing.StringFormatFlags.LineLimit)
            | System.Drawing.StringFormatFlags.NoClip);
			tempStringFormat2.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
			tempStringFormat2.LineAlignment = System.Drawing.StringAlignment.Near;
			tempStringFormat2.Trimming = System.Drawing.StringTrimming.None;
			this.Frame_Total.TextWidthStringFormat = tempStringFormat2;
			// 
			// _Text1_30
			// 
			this._Text1_30.AcceptsReturn = true;
			this._Text1_30.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_30.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_30.DataChanged = true;
			this._Text1_30.DataField = "propsl.usrnme";
			this._Text1_30.Enabled = false;
			this._Text1_30.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_30.HasChangeHistory = false;
			this._Text1_30.HasSecurity = false;
			this._Text1_30.HideCaret = false;
			this._Text1_30.IsGridTextBox = false;
			this._Text1_30.KillF7Default = false;
			this._Text1_30.Location = new System.Drawing.Point(280, 0);
			this._Text1_30.MaxLength = 0;
			this._Text1_30.Name = "_Text1_30";
			this._Text1_30.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_30.SelectTextOnEnter = true;
			this._Text1_30.Size = new System.Drawing.Size(100, 23);
			this._Text1_30.SuppressMessages = false;
			this._Text1_30.SuppressSelectOnFocus = false;
			this._Text1_30.TabIndex = 16;
			this._Text1_30.TabStop = false;
			this._Text1_30.Tag = "";
			this._Text1_30.Text = "User Name";
			this._Text1_30.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_30.TextChanged += new System.EventHandler(this.Text1_TextChanged);
			this._Text1_30.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_30.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_30.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_30.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_28
			// 
			this._Text1_28.AcceptsReturn = true;
			this._Text1_28.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_28.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_28.DataChanged = true;
			this._Text1_28.DataField = "propsl.edtdte";
			this._Text1_28.Enabled = false;
			this._Text1_28.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_28.HasChangeHistory = false;
			this._Text1_28.HasSecurity = false;
			this._Text1_28.HideCaret = false;
			this._Text1_28.IsGridTextBox = false;
			this._Text1_28.KillF7Default = false;
			this._Text1_28.Location = new System.Drawing.Point(90, 0);
			this._Text1_28.MaxLength = 0;
			this._Text1_28.Name = "_Text1_28";
			this._Text1_28.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_28.SelectTextOnEnter = true;
			this._Text1_28.Size = new System.Drawing.Size(100, 23);
			this._Text1_28.SuppressMessages = false;
			this._Text1_28.SuppressSelectOnFocus = false;
			this._Text1_28.TabIndex = 17;
			this._Text1_28.TabStop = false;
			this._Text1_28.Tag = "";
			this._Text1_28.Text = "Edited";
			this._Text1_28.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_28.TextChanged += new System.EventHandler(this.Text1_TextChanged);
			this._Text1_28.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_28.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_28.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_28.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Hotlist_3
			// 
			this._Hotlist_3.AutoSize = true;
			this._Hotlist_3.BackColor = System.Drawing.SystemColors.Control;
			this._Hotlist_3.Cursor = System.Windows.Forms.Cursors.Default;
			this._Hotlist_3.DataChanged = false;
			this._Hotlist_3.DataField = "propsl.hotlst";
			this._Hotlist_3.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Hotlist_3.HasChangeHistory = false;
			this._Hotlist_3.HasSecurity = false;
			this._Hotlist_3.Location = new System.Drawing.Point(614, 62);
			this._Hotlist_3.Name = "_Hotlist_3";
			this._Hotlist_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Hotlist_3.Size = new System.Drawing.Size(101, 19);
			this._Hotlist_3.TabIndex = 4;
			this._Hotlist_3.Tag = "";
			this._Hotlist_3.Text = "Project Hotlist";
			this._Hotlist_3.UseVisualStyleBackColor = false;
			this._Hotlist_3.CheckStateChanged += new System.EventHandler(this.Hotlist_CheckStateChanged);
			this._Hotlist_3.Click += new System.EventHandler(this.Hotlist_Click);
			// 
			// Grid2
			// 
			this.Grid2.AllowBigSelection = false;
			this.Grid2.AllowColumnAccessToHiddenRows = false;
			this.Grid2.AllowUserToResizeColumns = true;
			this.Grid2.AllowUserToResizeRows = true;
			this.Grid2.AlternateGridColors = true;
			this.Grid2.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right);
			this.Grid2.BackColor = System.Drawing.SystemColors.Window;
			this.Grid2.BackColorBkg = System.Drawing.SystemColors.Control;
			this.Grid2.BackColorFixed = System.Drawing.SystemColors.Control;
			this.Grid2.BackColorSel = System.Drawing.Color.FromArgb(((byte)(51)), ((byte)(153)), ((byte)(255)));
			this.Grid2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.Grid2.Calendar = false;
			this.Grid2.CellAlignment = 7;
			this.Grid2.CellBackColor = System.Drawing.Color.White;
			this.Grid2.CellFontBold = false;
			this.Grid2.CellFontItalic = false;
			this.Grid2.CellFontName = "Segoe UI";
			this.Grid2.CellFontSize = 9F;
			this.Grid2.CellFontStrikeThrough = false;
			this.Grid2.CellFontUnderline = false;
			this.Grid2.CellFontWidth = 9F;
			this.Grid2.CellForeColor = System.Drawing.Color.Black;
			this.Grid2.CellHeaderPicture = null;
			this.Grid2.CellPicture = null;
			this.Grid2.CellPictureAlignment = 0;
			this.Grid2.Clip = "";
			this.Grid2.Col = 0;
			this.Grid2.Cols = 6;
			this.Grid2.ColSel = 0;
			this.Grid2.ColumnHeaderBackColor = System.Drawing.Color.Empty;
			this.Grid2.ColumnHeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.Grid2.ColumnHeadersVisible = true;
			this.Grid2.ColumnHeaderText = "Material";
			this.Grid2.CtlBackColor = System.Drawing.SystemColors.Control;
			this.Grid2.CtlEnabled = true;
			this.Grid2.CtlForeColor = System.Drawing.SystemColors.WindowText;
			this.Grid2.CtlText = "";
			this.Grid2.CurrentCellEnabled = true;
			this.Grid2.CurrentCellHasChangeHistory = false;
			this.Grid2.CurrentCellOverridden = false;
			this.Grid2.CursorDirection = ZalriRix.MasterBuilder.UIManagement.MBGrid.CursorDirectionConstants.Right;
			this.Grid2.FillRepeat = false;
			this.Grid2.FixedCols = 0;
			this.Grid2.FixedRows = 1;
			this.Grid2.FocusRect = true;
			this.Grid2.FontWidth = 9F;
			this.Grid2.ForeColorFixed = System.Drawing.SystemColors.ControlText;
			this.Grid2.ForeColorSel = System.Drawing.Color.White;
			this.Grid2.FormatString = "Material       |>Labor          |>Equipment     |>Subcontract     |>Other           |>Total                " +
    "";
			this.Grid2.GridColor = System.Drawing.Color.Silver;
			this.Grid2.GridColorFixed = System.Drawing.Color.Black;
			this.Grid2.GridLinesVisible = true;
			this.Grid2.GridLineWidth = 1;
			this.Grid2.HorisontalGridLinesVisibleOnly = true;
			this.Grid2.IsGridWorkingControl = false;
			this.Grid2.IsShowingChangeHistory = false;
			this.Grid2.KeepLineGuidsWithRowContent = false;
			this.Grid2.KillHighlight = false;
			this.Grid2.LeftCol = 0;
			this.Grid2.Location = new System.Drawing.Point(78, 282);
			this.Grid2.Lookup = false;
			this.Grid2.MaxRows = 0;
			this.Grid2.MouseIcon = null;
			this.Grid2.Name = "Grid2";
			this.Grid2.NoEditFlag = false;
			this.Grid2.Outlook = false;
			this.Grid2.Picklist = false;
			this.Grid2.PictureBackColor = System.Drawing.SystemColors.Control;
			this.Grid2.PictureType = 0;
			this.Grid2.Quicklist = false;
			this.Grid2.Redraw = true;
			this.Grid2.Row = 1;
			this.Grid2.RowHeadersVisible = false;
			this.Grid2.RowHeightMin = 0;
			this.Grid2.Rows = 3;
			this.Grid2.RowSel = 1;
			this.Grid2.ScrollBars = System.Windows.Forms.ScrollBars.Horizontal;
			this.Grid2.ScrollTrack = false;
			this.Grid2.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
			this.Grid2.Shortcut = false;
			this.Grid2.Size = new System.Drawing.Size(662, 87);
			this.Grid2.SortColumn = -1;
			this.Grid2.SortOrder = System.Windows.Forms.SortOrder.None;
			this.Grid2.SuppressEnterCell = false;
			this.Grid2.SuppressLeaveCell = false;
			this.Grid2.SupressDefault = false;
			this.Grid2.TabIndex = 8;
			this.Grid2.TabStop = false;
			this.Grid2.Tag = "EXIT";
			this.Grid2.TextDefault = "";
			this.Grid2.TextDisplay = true;
			this.Grid2.TextOffset = 0;
			this.Grid2.TopRow = 1;
			this.Grid2.UserTag1 = "";
			this.Grid2.WordWrap = false;
			// 
			// StatusBar1
			// 
			this.StatusBar1.BackColor = System.Drawing.SystemColors.MenuBar;
			this.StatusBar1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.StatuBar1,
            this.toolStripStatusLabel_GridSum});
			this.StatusBar1.Location = new System.Drawing.Point(0, 424);
			this.StatusBar1.Name = "StatusBar1";
			this.StatusBar1.Size = new System.Drawing.Size(740, 22);
			this.StatusBar1.SizingGrip = false;
			this.StatusBar1.TabIndex = 54;
			// 
			// StatuBar1
			// 
			this.StatuBar1.Name = "StatuBar1";
			this.StatuBar1.Size = new System.Drawing.Size(669, 17);
			this.StatuBar1.Spring = true;
			this.StatuBar1.Text = "toolStripStatusLabel1";
			this.StatuBar1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// toolStripStatusLabel_GridSum
			// 
			this.toolStripStatusLabel_GridSum.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.toolStripStatusLabel_GridSum.ForeColor = System.Drawing.SystemColors.GrayText;
			this.toolStripStatusLabel_GridSum.Name = "toolStripStatusLabel_GridSum";
			this.toolStripStatusLabel_GridSum.Size = new System.Drawing.Size(56, 17);
			this.toolStripStatusLabel_GridSum.Text = "Grid Sum";
			// 
			// mbToolBar1
			// 
			this.mbToolBar1.BackColor = System.Drawing.SystemColors.MenuBar;
			this.mbToolBar1.Dock = System.Windows.Forms.DockStyle.Top;
			this.mbToolBar1.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.mbToolBar1.Location = new System.Drawing.Point(0, 24);
			this.mbToolBar1.Name = "mbToolBar1";
			this.mbToolBar1.Size = new System.Drawing.Size(740, 27);
			this.mbToolBar1.TabIndex = 55;
			this.mbToolBar1.TabStop = false;
			// 
			// pnlOptionButtons
			// 
			this.pnlOptionButtons.BackColor = System.Drawing.SystemColors.MenuBar;
			this.pnlOptionButtons.Controls.Add(this._Btn_View_1);
			this.pnlOptionButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pnlOptionButtons.Location = new System.Drawing.Point(0, 396);
			this.pnlOptionButtons.Name = "pnlOptionButtons";
			this.pnlOptionButtons.Size = new System.Drawing.Size(740, 28);
			this.pnlOptionButtons.TabIndex = 56;
			// 
			// ImportantNotes
			// 
			this.ImportantNotes.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.ImportantNotes.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.ImportantNotes.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.ImportantNotes.IsImportantNote = true;
			this.ImportantNotes.Location = new System.Drawing.Point(484, 60);
			this.ImportantNotes.Name = "ImportantNotes";
			this.ImportantNotes.Size = new System.Drawing.Size(244, 120);
			this.ImportantNotes.TabIndex = 190;
			this.ImportantNotes.TabStop = false;
			this.ImportantNotes.Visible = false;
			this.ImportantNotes.VisibleChanged += new System.EventHandler(this.ImportantNotes_VisibleChanged);
			// 
			// Frm6_9
			// 
			this.AllowDrop = true;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(740, 446);
			this.Controls.Add(this.ImportantNotes);
			this.Controls.Add(this._Option1_1);
			this.Controls.Add(this.Frame2);
			this.Controls.Add(this._Option1_0);
			this.Controls.Add(this.Frame_Total);
			this.Controls.Add(this.pnlOptionButtons);
			this.Controls.Add(this.mbToolBar1);
			this.Controls.Add(this._Btn_Gtx_1);
			this.Controls.Add(this.Text2);
			this.Controls.Add(this._Text1_0);
			this.Controls.Add(this.StatusBar1);
			this.Controls.Add(this.Grid1);
			this.Controls.Add(this.Check1);
			this.Controls.Add(this._Text1_33);
			this.Controls.Add(this.BdgtCombo);
			this.Controls.Add(this._Hotlist_3);
			this.Controls.Add(this.Grid2);
			this.Controls.Add(this.MainMenu1);
			this.Cursor = System.Windows.Forms.Cursors.Default;
			this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.HelpContextID = 6076;
			this.Icon = ZalriRix.MasterBuilder.Properties.Resources.ProductIcon;
			this.Location = new System.Drawing.Point(4, 72);
			this.MinimumSize = new System.Drawing.Size(756, 400);
			this.Name = "Frm6_9";
			this.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Tag = "Frm6_9";
			this.Text = "6-9 Proposals";
			this.Activated += new System.EventHandler(this.Frm6_9_Activated);
			this.Closed += new System.EventHandler(this.Frm6_9_Closed);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Frm6_9_FormClosing);
			this.Load += new System.EventHandler(this.Frm6_9_Load);
			this.Shown += new System.EventHandler(this.Frm6_9_Shown);
			this.LocationChanged += new System.EventHandler(this.Frm6_9_LocationChanged);
			this.DragDrop += new System.Windows.Forms.DragEventHandler(this.Frm6_9_DragDrop);
			this.DragEnter += new System.Windows.Forms.DragEventHandler(this.Frm6_9_DragEnter);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Frm6_9_KeyDown);
			this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Frm6_9_KeyPress);
			this.Resize += new System.EventHandler(this.Frm6_9_Resize);
			this.MainMenu1.ResumeLayout(false);
			this.MainMenu1.PerformLayout();
			this.Frame2.ResumeLayout(false);
			this.Frame2.PerformLayout();
			this.Frame_Total.ResumeLayout(false);
			this.Frame_Total.PerformLayout();
			this.StatusBar1.ResumeLayout(false);
			this.StatusBar1.PerformLayout();
			this.pnlOptionButtons.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
	}
}
