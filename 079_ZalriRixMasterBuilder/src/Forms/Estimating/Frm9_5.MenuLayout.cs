/*
 * Sets up part of the estimating window's layout: labels, a status strip, the nested menu bar
 * wired to click handlers, and hidden reminder and progress panels.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

using ZalriRix.MasterBuilder.Common;


namespace ZalriRix.MasterBuilder.Forms.Estimating
{
	internal partial class Frm9_5 : ZalriRix.MasterBuilder.CodePort.Controls.VbxForm
	{
        #region Code to change by Pieces
        /// <summary>
        /// Only sets properties and attaches handlers, so every control field it touches must
        /// already be constructed before it runs.
        /// </summary>
        [DebuggerStepThrough()]
		private void InitializeComponentPart2()
        {
            System.Drawing.StringFormat StringFormat2 = new System.Drawing.StringFormat();
            System.Drawing.StringFormat StringFormat3 = new System.Drawing.StringFormat();
            //
            //Label12
            //
            Label12.ForeColor = System.Drawing.SystemColors.WindowText;
            Label12.Location = new System.Drawing.Point(462, 8);
            Label12.Name = "Label12";
            Label12.RightToLeft = System.Windows.Forms.RightToLeft.No;
            Label12.Size = new System.Drawing.Size(82, 15);
            Label12.TabIndex = 140;
            Label12.Text = "Bid Amount:";
            Label12.TextAlign = System.Drawing.ContentAlignment.TopRight;

            // _Btn_View_3
            // 
            this._Btn_View_3.BackColor = System.Drawing.SystemColors.Control;
            this._Btn_View_3.Cursor = System.Windows.Forms.Cursors.Default;
            this._Btn_View_3.Enabled = false;
            this._Btn_View_3.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Btn_View_3.Location = new System.Drawing.Point(315, 3);
            this._Btn_View_3.Name = "_Btn_View_3";
            this._Btn_View_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Btn_View_3.Size = new System.Drawing.Size(90, 25);
            this._Btn_View_3.TabIndex = 51;
            this._Btn_View_3.TabStop = false;
            this._Btn_View_3.Text = "Inventory";
            this._Btn_View_3.UseVisualStyleBackColor = true;
            this._Btn_View_3.Click += new System.EventHandler(this.Btn_View_Click);
            //
            //StatusBar1
            //
            this.StatusBar1.BackColor = System.Drawing.SystemColors.MenuBar;
            this.StatusBar1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.StatuBar1,
            this.toolStripStatusLabel1});
            this.StatusBar1.Location = new System.Drawing.Point(0, 567);
            this.StatusBar1.Name = "StatusBar1";
            this.StatusBar1.Size = new System.Drawing.Size(960, 22);
            this.StatusBar1.SizingGrip = false;
            this.StatusBar1.TabIndex = 117;
            //
            //StatuBar1
            //
            this.StatuBar1.Name = "StatuBar1";
            this.StatuBar1.Size = new System.Drawing.Size(889, 17);
            this.StatuBar1.Spring = true;
            this.StatuBar1.Text = "toolStripStatusLabel1";
            this.StatuBar1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            //toolStripStatusLabel1
            //
            this.toolStripStatusLabel1.ForeColor = System.Drawing.SystemColors.GrayText;
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(56, 17);
            this.toolStripStatusLabel1.Text = "Grid Sum";
            //
            //MainMenu1
            //
            this.MainMenu1.BackColor = System.Drawing.SystemColors.MenuBar;
            this.MainMenu1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_File,
            this.mnu_Edit,
            this.Mnu_View,
            this.Mnu_Options,
            this.mnu_Recap,
            this.Mnu_Update,
            this.mnu_export,
            this.Mnu_Import,
            this.mnu_Views,
            this.Mnu_Help,
            this.Mnu_PopUp});
            this.MainMenu1.Location = new System.Drawing.Point(0, 0);
            this.MainMenu1.Name = "MainMenu1";
            this.MainMenu1.Size = new System.Drawing.Size(960, 24);
            this.MainMenu1.TabIndex = 116;
            //
            //Mnu_File
            //
            this.Mnu_File.BackColor = System.Drawing.SystemColors.Control;
            this.Mnu_File.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_New,
            this.Mnu_Save,
            this.toolStripSeparator3,
            this.mnuOpenTemplatesFolder,
            this.mnuAssignToJob,
            this.Mnu_FileSep,
            this.Mnu_Print,
            this.toolStripSeparator1,
            this.Mnu_Exit});
            this.Mnu_File.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Mnu_File.Name = "Mnu_File";
            this.Mnu_File.Size = new System.Drawing.Size(37, 20);
            this.Mnu_File.Text = "&File";
            //
            //Mnu_New
            //
            this.Mnu_New.Name = "Mnu_New";
            this.Mnu_New.ShortcutKeys = (System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N);
            this.Mnu_New.Size = new System.Drawing.Size(195, 22);
            this.Mnu_New.Text = "&New";
            this.Mnu_New.Click += new System.EventHandler(this.Mnu_New_Click);
            //
            //Mnu_Save
            //
            this.Mnu_Save.Name = "Mnu_Save";
            this.Mnu_Save.ShortcutKeys = (System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S);
            this.Mnu_Save.Size = new System.Drawing.Size(195, 22);
            this.Mnu_Save.Text = "&Save";
            this.Mnu_Save.Click += new System.EventHandler(this.Mnu_Save_Click);
            //
            //toolStripSeparator3
            //
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(192, 6);
            //
            //mnuOpenTemplatesFolder
            //
            this.mnuOpenTemplatesFolder.Name = "mnuOpenTemplatesFolder";
            this.mnuOpenTemplatesFolder.Size = new System.Drawing.Size(195, 22);
            this.mnuOpenTemplatesFolder.Text = "Open &Templates Folder";
            this.mnuOpenTemplatesFolder.Click += new System.EventHandler(this.mnuOpenTemplatesFolder_Click);
            //
            //mnuAssignToJob
            //
            this.mnuAssignToJob.Name = "mnuAssignToJob";
            this.mnuAssignToJob.Size = new System.Drawing.Size(195, 22);
            this.mnuAssignToJob.Text = "&Assign to Job";
            this.mnuAssignToJob.Visible = false;
            this.mnuAssignToJob.Click += new System.EventHandler(this.mnuAssignToJob_Click);
            //
            //Mnu_FileSep
            //
            this.Mnu_FileSep.Name = "Mnu_FileSep";
            this.Mnu_FileSep.Size = new System.Drawing.Size(192, 6);
            //
            //Mnu_Print
            //
            this.Mnu_Print.Name = "Mnu_Print";
            this.Mnu_Print.ShortcutKeys = (System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.P);
            this.Mnu_Print.Size = new System.Drawing.Size(195, 22);
            this.Mnu_Print.Text = "&Print";
            this.Mnu_Print.Click += new System.EventHandler(this.Mnu_Print_Click);
            //
            //toolStripSeparator1
            //
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(192, 6);
            //
            //Mnu_Exit
            //
            this.Mnu_Exit.Name = "Mnu_Exit";
            this.Mnu_Exit.Size = new System.Drawing.Size(195, 22);
            this.Mnu_Exit.Text = "E&xit";
            this.Mnu_Exit.Click += new System.EventHandler(this.Mnu_Exit_Click);
            //
            //mnu_Edit
            //
            this.mnu_Edit.BackColor = System.Drawing.SystemColors.Control;
            this.mnu_Edit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_Delete,
            this.Mnu_EditSep,
            this.Mnu_UserDefinedFields,
            this.Mnu_Notes,
            this.Mnu_Attachments,
            this.Mnu_EditSep2,
            this.Mnu_Undo});
            this.mnu_Edit.ForeColor = System.Drawing.SystemColors.ControlText;
            this.mnu_Edit.Name = "mnu_Edit";
            this.mnu_Edit.Size = new System.Drawing.Size(39, 20);
            this.mnu_Edit.Text = "&Edit";
            //
            //Mnu_Delete
            //
            this.Mnu_Delete.Name = "Mnu_Delete";
            this.Mnu_Delete.Size = new System.Drawing.Size(182, 22);
            this.Mnu_Delete.Text = "&Delete Takeoff";
            this.Mnu_Delete.Click += new System.EventHandler(this.Mnu_Delete_Click);
            //
            //Mnu_EditSep
            //
            this.Mnu_EditSep.Name = "Mnu_EditSep";
            this.Mnu_EditSep.Size = new System.Drawing.Size(179, 6);
            //
            //Mnu_UserDefinedFields
            //
            this.Mnu_UserDefinedFields.Name = "Mnu_UserDefinedFields";
            this.Mnu_UserDefinedFields.Size = new System.Drawing.Size(182, 22);
            this.Mnu_UserDefinedFields.Text = "Custom &Fields";
            this.Mnu_UserDefinedFields.Click += new System.EventHandler(this.Mnu_UserDefinedFields_Click);
            //
            //Mnu_Notes
            //
            this.Mnu_Notes.Name = "Mnu_Notes";
            this.Mnu_Notes.Size = new System.Drawing.Size(182, 22);
            this.Mnu_Notes.Text = "Takeoff &Notes";
            this.Mnu_Notes.Click += new System.EventHandler(this.Mnu_Notes_Click);
            //
            //Mnu_Attachments
            //
            this.Mnu_Attachments.Name = "Mnu_Attachments";
            this.Mnu_Attachments.Size = new System.Drawing.Size(182, 22);
            this.Mnu_Attachments.Text = "&Attachments";
            this.Mnu_Attachments.Click += new System.EventHandler(this.Mnu_Attachments_Click);
            //
            //Mnu_EditSep2
            //
            this.Mnu_EditSep2.Name = "Mnu_EditSep2";
            this.Mnu_EditSep2.Size = new System.Drawing.Size(179, 6);
            //
            //Mnu_Undo
            //
            this.Mnu_Undo.Name = "Mnu_Undo";
            this.Mnu_Undo.ShortcutKeys = (System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Z);
            this.Mnu_Undo.Size = new System.Drawing.Size(182, 22);
            this.Mnu_Undo.Text = "&Undo Typing";
            this.Mnu_Undo.Click += new System.EventHandler(this.Mnu_Undo_Click);
            //
            //Mnu_View
            //
            this.Mnu_View.BackColor = System.Drawing.SystemColors.Control;
            this.Mnu_View.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_ViewRecordHistory,
            this.Mnu_ViewFieldHistory});
            this.Mnu_View.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Mnu_View.Name = "Mnu_View";
            this.Mnu_View.Size = new System.Drawing.Size(44, 20);
            this.Mnu_View.Text = "&View";
            //
            //Mnu_ViewRecordHistory
            //
            this.Mnu_ViewRecordHistory.Name = "Mnu_ViewRecordHistory";
            this.Mnu_ViewRecordHistory.Size = new System.Drawing.Size(152, 22);
            this.Mnu_ViewRecordHistory.Text = "&Record History";
            this.Mnu_ViewRecordHistory.Click += new System.EventHandler(this.Mnu_ViewRecordHistory_Click);
            //
            //Mnu_ViewFieldHistory
            //
            this.Mnu_ViewFieldHistory.CheckOnClick = true;
            this.Mnu_ViewFieldHistory.Name = "Mnu_ViewFieldHistory";
            this.Mnu_ViewFieldHistory.Size = new System.Drawing.Size(152, 22);
            this.Mnu_ViewFieldHistory.Text = "&Field History";
            this.Mnu_ViewFieldHistory.Click += new System.EventHandler(this.Mnu_ViewFieldHistory_Click);
            //
            //Mnu_Options
            //
            this.Mnu_Options.BackColor = System.Drawing.SystemColors.Control;
            this.Mnu_Options.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnu_Find_Zero,
            this.Mnu_Calculate,
            this.Mnu_OptSep4,
            this.Mnu_GoToPart,
            this.Mnu_GoToAssembly,
            this.Mnu_RowTags,
            this.Mnu_Inventory,
            this.Mnu_OptSep,
            this.Mnu_HideAssembly,
            this.Mnu_HideLaborParts,
            this.Mnu_HideTotals,
            this.mnu_OptSep2,
            this.MManufact,
            this.Mnu_Prt_Nte,
            this.mnu_Asm_Nte,
            this.Mnu_OptSep5,
            this.Mnu_Reminder,
            this.mnuDontCalcAsmblyCost});
            this.Mnu_Options.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Mnu_Options.Name = "Mnu_Options";
            this.Mnu_Options.Size = new System.Drawing.Size(61, 20);
            this.Mnu_Options.Text = "&Options";
            //
            //mnu_Find_Zero
            //
            this.mnu_Find_Zero.Name = "mnu_Find_Zero";
            this.mnu_Find_Zero.Size = new System.Drawing.Size(245, 22);
            this.mnu_Find_Zero.Tag = "NOTSECURE";
            this.mnu_Find_Zero.Text = "&Find Zero Items";
            this.mnu_Find_Zero.Click += new System.EventHandler(this.mnu_Find_Zero_Click);
            //
            //Mnu_Calculate
            //
            this.Mnu_Calculate.Name = "Mnu_Calculate";
            this.Mnu_Calculate.Size = new System.Drawing.Size(245, 22);
            this.Mnu_Calculate.Tag = "NOTSECURE";
            this.Mnu_Calculate.Text = "&Calculate";
            this.Mnu_Calculate.Click += new System.EventHandler(this.Mnu_Calculate_Click);
            //
            //Mnu_OptSep4
            //
            this.Mnu_OptSep4.Name = "Mnu_OptSep4";
            this.Mnu_OptSep4.Size = new System.Drawing.Size(242, 6);
            //
            //Mnu_GoToPart
            //
            this.Mnu_GoToPart.Name = "Mnu_GoToPart";
            this.Mnu_GoToPart.ShortcutKeys = (System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F1);
            this.Mnu_GoToPart.Size = new System.Drawing.Size(245, 22);
            this.Mnu_GoToPart.Tag = "NOTSECURE";
            this.Mnu_GoToPart.Text = "Go to &Part";
            this.Mnu_GoToPart.Click += new System.EventHandler(this.Mnu_GoToPart_Click);
            //
            //Mnu_GoToAssembly
            //
            this.Mnu_GoToAssembly.Name = "Mnu_GoToAssembly";
            this.Mnu_GoToAssembly.ShortcutKeys = (System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F2);
            this.Mnu_GoToAssembly.Size = new System.Drawing.Size(245, 22);
            this.Mnu_GoToAssembly.Tag = "NOTSECURE";
            this.Mnu_GoToAssembly.Text = "Go to &Assembly";
            this.Mnu_GoToAssembly.Click += new System.EventHandler(this.Mnu_GoToAssembly_Click);
            //
            //Mnu_RowTags
            //
            this.Mnu_RowTags.Name = "Mnu_RowTags";
            this.Mnu_RowTags.ShortcutKeys = (System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F3);
            this.Mnu_RowTags.Size = new System.Drawing.Size(245, 22);
            this.Mnu_RowTags.Tag = "";
            this.Mnu_RowTags.Text = "&Row Tags";
            this.Mnu_RowTags.Click += new System.EventHandler(this.Mnu_RowTags_Click);
            //
            //Mnu_Inventory
            //
            this.Mnu_Inventory.Name = "Mnu_Inventory";
            this.Mnu_Inventory.ShortcutKeys = (System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F4);
            this.Mnu_Inventory.Size = new System.Drawing.Size(245, 22);
            this.Mnu_Inventory.Tag = "";
            this.Mnu_Inventory.Text = "&Inventory";
            this.Mnu_Inventory.Click += new System.EventHandler(this.Mnu_Inventory_Click);
            //
            //Mnu_OptSep
            //
            this.Mnu_OptSep.Name = "Mnu_OptSep";
            this.Mnu_OptSep.Size = new System.Drawing.Size(242, 6);
            //
            //Mnu_HideAssembly
            //
            this.Mnu_HideAssembly.Name = "Mnu_HideAssembly";
            this.Mnu_HideAssembly.Size = new System.Drawing.Size(245, 22);
            this.Mnu_HideAssembly.Tag = "NOTSECURE";
            this.Mnu_HideAssembly.Text = "&Hide Assembly Parts";
            this.Mnu_HideAssembly.Click += new System.EventHandler(this.onMenuHideParts);
            //
            //Mnu_HideLaborParts
            //
            this.Mnu_HideLaborParts.Name = "Mnu_HideLaborParts";
            this.Mnu_HideLaborParts.Size = new System.Drawing.Size(245, 22);
            this.Mnu_HideLaborParts.Tag = "NOTSECURE";
            this.Mnu_HideLaborParts.Text = "Hide &Labor Parts";
            this.Mnu_HideLaborParts.Click += new System.EventHandler(this.onMenuHideParts);
            //
            //Mnu_HideTotals
            //
            this.Mnu_HideTotals.Name = "Mnu_HideTotals";
            this.Mnu_HideTotals.Size = new System.Drawing.Size(245, 22);
            this.Mnu_HideTotals.Tag = "NOTSECURE";
            this.Mnu_HideTotals.Text = "Hide &Totals Grid";
            this.Mnu_HideTotals.Click += new System.EventHandler(this.Mnu_HideTotals_Click);
            //
            //mnu_OptSep2
            //
            this.mnu_OptSep2.Name = "mnu_OptSep2";
            this.mnu_OptSep2.Size = new System.Drawing.Size(242, 6);
            //
            //MManufact
            //
            this.MManufact.Name = "MManufact";
            this.MManufact.Size = new System.Drawing.Size(245, 22);
            this.MManufact.Tag = "NOTSECURE";
            this.MManufact.Text = "&Manufacturer Details";
            this.MManufact.Click += new System.EventHandler(this.MManufact_Click);
            //
            //Mnu_Prt_Nte
            //
            this.Mnu_Prt_Nte.Name = "Mnu_Prt_Nte";
            this.Mnu_Prt_Nte.Size = new System.Drawing.Size(245, 22);
            this.Mnu_Prt_Nte.Tag = "NOTSECURE";
            this.Mnu_Prt_Nte.Text = "Include Part &Notes";
            this.Mnu_Prt_Nte.Click += new System.EventHandler(this.mnu_Prt_Nte_Click);
            //
            //mnu_Asm_Nte
            //
            this.mnu_Asm_Nte.Name = "mnu_Asm_Nte";
            this.mnu_Asm_Nte.Size = new System.Drawing.Size(245, 22);
            this.mnu_Asm_Nte.Tag = "NOTSECURE";
            this.mnu_Asm_Nte.Text = "Include Assembly N&otes";
            this.mnu_Asm_Nte.Click += new System.EventHandler(this.mnu_Asm_Nte_Click);
            //
            //Mnu_OptSep5
            //
            this.Mnu_OptSep5.Name = "Mnu_OptSep5";
            this.Mnu_OptSep5.Size = new System.Drawing.Size(242, 6);
            //
            //Mnu_Reminder
            //
            this.Mnu_Reminder.Name = "Mnu_Reminder";
            this.Mnu_Reminder.Size = new System.Drawing.Size(245, 22);
            this.Mnu_Reminder.Tag = "NOTSECURE";
            this.Mnu_Reminder.Text = "Remind to &Save";
            this.Mnu_Reminder.Click += new System.EventHandler(this.Mnu_Reminder_Click);
            //
            //mnuDontCalcAsmblyCost
            //
            this.mnuDontCalcAsmblyCost.Name = "mnuDontCalcAsmblyCost";
            this.mnuDontCalcAsmblyCost.Size = new System.Drawing.Size(245, 22);
            this.mnuDontCalcAsmblyCost.Text = "&Do Not Calculate Assembly Cost";
            this.mnuDontCalcAsmblyCost.Click += new System.EventHandler(this.mnuDontCalcAsmblyCost_Click);
            //
            //mnu_Recap
            //
            this.mnu_Recap.BackColor = System.Drawing.SystemColors.Control;
            this.mnu_Recap.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_RecapBidItem,
            this.Mnu_RecapPhase,
            this.Mnu_RecapAssemblies,
            this.Mnu_RecapCostCde,
            this.Mnu_RecapType,
            this.Mnu_RecapTask,
            this.Mnu_RecapVendor,
            this.mnu_RecapCCbyBidITem,
            this.mnuCostCodePhase,
            this.mnu_rcapline,
            this.mnu_print_recap});
            this.mnu_Recap.ForeColor = System.Drawing.SystemColors.ControlText;
            this.mnu_Recap.Name = "mnu_Recap";
            this.mnu_Recap.Size = new System.Drawing.Size(51, 20);
            this.mnu_Recap.Text = "&Recap";
            //
            //Mnu_RecapBidItem
            //
            this.Mnu_RecapBidItem.Name = "Mnu_RecapBidItem";
            this.Mnu_RecapBidItem.Size = new System.Drawing.Size(197, 22);
            this.Mnu_RecapBidItem.Tag = "";
            this.Mnu_RecapBidItem.Text = "&Bid Items";
            this.Mnu_RecapBidItem.Click += new System.EventHandler(this.OnRecapMenu_Click);
            //
            //Mnu_RecapPhase
            //
            this.Mnu_RecapPhase.Name = "Mnu_RecapPhase";
            this.Mnu_RecapPhase.Size = new System.Drawing.Size(197, 22);
            this.Mnu_RecapPhase.Tag = "";
            this.Mnu_RecapPhase.Text = "&Phases";
            this.Mnu_RecapPhase.Click += new System.EventHandler(this.OnRecapMenu_Click);
            //
            //Mnu_RecapAssemblies
            //
            this.Mnu_RecapAssemblies.Name = "Mnu_RecapAssemblies";
            this.Mnu_RecapAssemblies.Size = new System.Drawing.Size(197, 22);
            this.Mnu_RecapAssemblies.Tag = "";
            this.Mnu_RecapAssemblies.Text = "&Assemblies";
            this.Mnu_RecapAssemblies.Click += new System.EventHandler(this.OnRecapMenu_Click);
            //
            //Mnu_RecapCostCde
            //
            this.Mnu_RecapCostCde.Name = "Mnu_RecapCostCde";
            this.Mnu_RecapCostCde.Size = new System.Drawing.Size(197, 22);
            this.Mnu_RecapCostCde.Tag = "";
            this.Mnu_RecapCostCde.Text = "&Cost Codes";
            this.Mnu_RecapCostCde.Click += new System.EventHandler(this.OnRecapMenu_Click);
            //
            //Mnu_RecapType
            //
            this.Mnu_RecapType.Name = "Mnu_RecapType";
            this.Mnu_RecapType.Size = new System.Drawing.Size(197, 22);
            this.Mnu_RecapType.Tag = "";
            this.Mnu_RecapType.Text = "Cost T&ypes";
            this.Mnu_RecapType.Click += new System.EventHandler(this.OnRecapMenu_Click);
            //
            //Mnu_RecapTask
            //
            this.Mnu_RecapTask.Name = "Mnu_RecapTask";
            this.Mnu_RecapTask.Size = new System.Drawing.Size(197, 22);
            this.Mnu_RecapTask.Tag = "";
            this.Mnu_RecapTask.Text = "&Tasks";
            this.Mnu_RecapTask.Click += new System.EventHandler(this.OnRecapMenu_Click);
            //
            //Mnu_RecapVendor
            //
            this.Mnu_RecapVendor.Name = "Mnu_RecapVendor";
            this.Mnu_RecapVendor.Size = new System.Drawing.Size(197, 22);
            this.Mnu_RecapVendor.Tag = "";
            this.Mnu_RecapVendor.Text = "&Vendors";
            this.Mnu_RecapVendor.Click += new System.EventHandler(this.OnRecapMenu_Click);
            //
            //mnu_RecapCCbyBidITem
            //
            this.mnu_RecapCCbyBidITem.Name = "mnu_RecapCCbyBidITem";
            this.mnu_RecapCCbyBidITem.Size = new System.Drawing.Size(197, 22);
            this.mnu_RecapCCbyBidITem.Tag = "";
            this.mnu_RecapCCbyBidITem.Text = "Cost Codes by Bid &Item";
            this.mnu_RecapCCbyBidITem.Click += new System.EventHandler(this.OnRecapMenu_Click);
            //
            //mnuCostCodePhase
            //
            this.mnuCostCodePhase.Name = "mnuCostCodePhase";
            this.mnuCostCodePhase.Size = new System.Drawing.Size(197, 22);
            this.mnuCostCodePhase.Text = "Cost Codes by Pha&se";
            this.mnuCostCodePhase.Click += new System.EventHandler(this.OnRecapMenu_Click);
            //
            //mnu_rcapline
            //
            this.mnu_rcapline.Name = "mnu_rcapline";
            this.mnu_rcapline.Size = new System.Drawing.Size(194, 6);
            //
            //mnu_print_recap
            //
            this.mnu_print_recap.Name = "mnu_print_recap";
            this.mnu_print_recap.Size = new System.Drawing.Size(197, 22);
            this.mnu_print_recap.Text = "Print Current &Recap";
            this.mnu_print_recap.Click += new System.EventHandler(this.mnu_print_recap_Click);
            //
            //Mnu_Update
            //
            this.Mnu_Update.BackColor = System.Drawing.SystemColors.Control;
            this.Mnu_Update.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._Mnu_UpdateOpt_1,
            this._Mnu_UpdateOpt_2,
            this.mnu_Upd_ProjectValues,
            this.toolStripSeparator2,
            this.mnuSearchAndReplace});
            this.Mnu_Update.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Mnu_Update.Name = "Mnu_Update";
            this.Mnu_Update.Size = new System.Drawing.Size(57, 20);
            this.Mnu_Update.Text = "&Update";
            //
            //_Mnu_UpdateOpt_1
            //
            this._Mnu_UpdateOpt_1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_UpdateTakeoffGrid,
            this.Mnu_UpdateVendorsGrid,
            this.Mnu_UpdatePartsGrid,
            this.Mnu_UpdateOverheadGrid,
            this.mnuSeparateGridPST,
            this.mnuUpdateGridSubjectToPST,
            this.mnuClearSubjectToPSTColumnGrid,
            this.mnuEtkoSep1,
            this.mnu_UpdateGridFromEtakeoff});
            this._Mnu_UpdateOpt_1.Name = "_Mnu_UpdateOpt_1";
            this._Mnu_UpdateOpt_1.Size = new System.Drawing.Size(147, 22);
            this._Mnu_UpdateOpt_1.Text = "&Grid";
            //
            //Mnu_UpdateTakeoffGrid
            //
            this.Mnu_UpdateTakeoffGrid.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._PriceOption_1,
            this._PriceOption_2,
            this._PriceOption_3,
            this._PriceOption_4,
            this._PriceOption_5,
            this._PriceOption_6,
            this._PriceOption_7,
            this._PriceOption_8});
            this.Mnu_UpdateTakeoffGrid.Name = "Mnu_UpdateTakeoffGrid";
            this.Mnu_UpdateTakeoffGrid.Size = new System.Drawing.Size(264, 22);
            this.Mnu_UpdateTakeoffGrid.Text = "Prices from Parts &Database";
            //
            //_PriceOption_1
            //
            this._PriceOption_1.Name = "_PriceOption_1";
            this._PriceOption_1.Size = new System.Drawing.Size(234, 22);
            this._PriceOption_1.Tag = "mscfld.95000a";
            this._PriceOption_1.Text = "Use &Default Cost";
            this._PriceOption_1.Click += new System.EventHandler(this.PriceOption_Click);
            //
            //_PriceOption_2
            //
            this._PriceOption_2.Name = "_PriceOption_2";
            this._PriceOption_2.Size = new System.Drawing.Size(234, 22);
            this._PriceOption_2.Tag = "mscfld.95000b";
            this._PriceOption_2.Text = "Use &Billing Amount";
            this._PriceOption_2.Click += new System.EventHandler(this.PriceOption_Click);
            //
            //_PriceOption_3
            //
            this._PriceOption_3.Name = "_PriceOption_3";
            this._PriceOption_3.Size = new System.Drawing.Size(234, 22);
            this._PriceOption_3.Tag = "mscfld.95000x";
            this._PriceOption_3.Text = "Use &Average Cost";
            this._PriceOption_3.Click += new System.EventHandler(this.PriceOption_Click);
            //
            //_PriceOption_4
            //
            this._PriceOption_4.Name = "_PriceOption_4";
            this._PriceOption_4.Size = new System.Drawing.Size(231, 6);
            this._PriceOption_4.Click += new System.EventHandler(this.PriceOption_Click);
            //
            //_PriceOption_5
            //
            this._PriceOption_5.Name = "_PriceOption_5";
            this._PriceOption_5.Size = new System.Drawing.Size(234, 22);
            this._PriceOption_5.Tag = "mscfld.95000y";
            this._PriceOption_5.Text = "Based on &Takeoff Vendors";
            this._PriceOption_5.Click += new System.EventHandler(this.PriceOption_Click);
            //
            //_PriceOption_6
            //
            this._PriceOption_6.Name = "_PriceOption_6";
            this._PriceOption_6.Size = new System.Drawing.Size(231, 6);
            this._PriceOption_6.Click += new System.EventHandler(this.PriceOption_Click);
            //
            //_PriceOption_7
            //
            this._PriceOption_7.Name = "_PriceOption_7";
            this._PriceOption_7.Size = new System.Drawing.Size(234, 22);
            this._PriceOption_7.Tag = "mscfld.95000z";
            this._PriceOption_7.Text = "Use &Lowest Cost Vendor";
            this._PriceOption_7.Click += new System.EventHandler(this.PriceOption_Click);
            //
            //_PriceOption_8
            //
            this._PriceOption_8.Name = "_PriceOption_8";
            this._PriceOption_8.Size = new System.Drawing.Size(234, 22);
            this._PriceOption_8.Tag = "mscfld.9500aa";
            this._PriceOption_8.Text = "Use &Preferred Vendor and Cost";
            this._PriceOption_8.Click += new System.EventHandler(this.PriceOption_Click);
            //
            //Mnu_UpdateVendorsGrid
            //
            this.Mnu_UpdateVendorsGrid.Name = "Mnu_UpdateVendorsGrid";
            this.Mnu_UpdateVendorsGrid.Size = new System.Drawing.Size(264, 22);
            this.Mnu_UpdateVendorsGrid.Tag = "mscfld.9500ab";
            this.Mnu_UpdateVendorsGrid.Text = "Prices from &Vendor (manual)";
            this.Mnu_UpdateVendorsGrid.Click += new System.EventHandler(this.Mnu_UpdateVendorsGrid_Click);
            //
            //Mnu_UpdatePartsGrid
            //
            this.Mnu_UpdatePartsGrid.Name = "Mnu_UpdatePartsGrid";
            this.Mnu_UpdatePartsGrid.Size = new System.Drawing.Size(264, 22);
            this.Mnu_UpdatePartsGrid.Tag = "mscfld.9500ac";
            this.Mnu_UpdatePartsGrid.Text = "Grid &Parts";
            this.Mnu_UpdatePartsGrid.Click += new System.EventHandler(this.Mnu_UpdatePartsGrid_Click);
            //
            //Mnu_UpdateOverheadGrid
            //
            this.Mnu_UpdateOverheadGrid.Name = "Mnu_UpdateOverheadGrid";
            this.Mnu_UpdateOverheadGrid.Size = new System.Drawing.Size(264, 22);
            this.Mnu_UpdateOverheadGrid.Tag = "mscfld.9500ad";
            this.Mnu_UpdateOverheadGrid.Text = "&Overhead/Profit by Cost Type";
            this.Mnu_UpdateOverheadGrid.Click += new System.EventHandler(this.Mnu_UpdateOverheadGrid_Click);
            //
            //mnuSeparateGridPST
            //
            this.mnuSeparateGridPST.Name = "mnuSeparateGridPST";
            this.mnuSeparateGridPST.Size = new System.Drawing.Size(261, 6);
            //
            //mnuUpdateGridSubjectToPST
            //
            this.mnuUpdateGridSubjectToPST.Name = "mnuUpdateGridSubjectToPST";
            this.mnuUpdateGridSubjectToPST.Size = new System.Drawing.Size(264, 22);
            this.mnuUpdateGridSubjectToPST.Tag = "mscfld.9500ae";
            this.mnuUpdateGridSubjectToPST.Text = "Set Material Parts as &Subject to PST";
            this.mnuUpdateGridSubjectToPST.Click += new System.EventHandler(this.mnuUpdateGridSubjectToPST_Click);
            //
            //mnuClearSubjectToPSTColumnGrid
            //
            this.mnuClearSubjectToPSTColumnGrid.Name = "mnuClearSubjectToPSTColumnGrid";
            this.mnuClearSubjectToPSTColumnGrid.Size = new System.Drawing.Size(264, 22);
            this.mnuClearSubjectToPSTColumnGrid.Tag = "mscfld.9500af";
            this.mnuClearSubjectToPSTColumnGrid.Text = "&Clear Subject to PST Column";
            this.mnuClearSubjectToPSTColumnGrid.Click += new System.EventHandler(this.mnuClearSubjectToPSTColumnGrid_Click);
            //
            //mnuEtkoSep1
            //
            this.mnuEtkoSep1.Name = "mnuEtkoSep1";
            this.mnuEtkoSep1.Size = new System.Drawing.Size(261, 6);
            this.mnuEtkoSep1.Visible = false;
            //
            //mnu_UpdateGridFromEtakeoff
            //
            this.mnu_UpdateGridFromEtakeoff.Name = "mnu_UpdateGridFromEtakeoff";
            this.mnu_UpdateGridFromEtakeoff.Size = new System.Drawing.Size(264, 22);
            this.mnu_UpdateGridFromEtakeoff.Tag = "mscfld.9500ag";
            this.mnu_UpdateGridFromEtakeoff.Text = "&Quantities from eTakeoff Dimension";
            this.mnu_UpdateGridFromEtakeoff.Click += new System.EventHandler(this.mnu_UpdateGridFromEtakeoff_Click);
            //
            //_Mnu_UpdateOpt_2
            //
            this._Mnu_UpdateOpt_2.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_UpdateTakeoffTkf,
            this.Mnu_UpdateVendorsTkf,
            this.Mnu_UpdatePartsTkf,
            this.Mnu_UpdateOverheadTkf,
            this.mnuSeparateTakeoffPST,
            this.mnuUpdateTakeoffSubjectToPST,
            this.mnuClearSubjectToPSTColumnTakeoff,
            this.m_divlin,
            this.Mnu_MinQtyPhs,
            this.Mnu_MinQtyTkf,
            this.Mnu_MinQtyTask,
            this.mnuEtkoSep2,
            this.mnu_UpdateTakeoffFromEtakeoff});
            this._Mnu_UpdateOpt_2.Name = "_Mnu_UpdateOpt_2";
            this._Mnu_UpdateOpt_2.Size = new System.Drawing.Size(147, 22);
            this._Mnu_UpdateOpt_2.Text = "&Takeoff";
            //
            //Mnu_UpdateTakeoffTkf
            //
            this.Mnu_UpdateTakeoffTkf.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._PriceOptionTkf_1,
            this._PriceOptionTkf_2,
            this._PriceOptionTkf_3,
            this._PriceOptionTkf_4,
            this._PriceOptionTkf_5,
            this._PriceOptionTkf_6,
            this._PriceOptionTkf_7,
            this._PriceOptionTkf_8});
            this.Mnu_UpdateTakeoffTkf.Name = "Mnu_UpdateTakeoffTkf";
            this.Mnu_UpdateTakeoffTkf.Size = new System.Drawing.Size(263, 22);
            this.Mnu_UpdateTakeoffTkf.Text = "Prices from &Database";
            //
            //_PriceOptionTkf_1
            //
            this._PriceOptionTkf_1.Name = "_PriceOptionTkf_1";
            this._PriceOptionTkf_1.Size = new System.Drawing.Size(234, 22);
            this._PriceOptionTkf_1.Tag = "mscfld.9500ah";
            this._PriceOptionTkf_1.Text = "Use &Default Cost";
            this._PriceOptionTkf_1.Click += new System.EventHandler(this.PriceOptionTkf_Click);
            //
            //_PriceOptionTkf_2
            //
            this._PriceOptionTkf_2.Name = "_PriceOptionTkf_2";
            this._PriceOptionTkf_2.Size = new System.Drawing.Size(234, 22);
            this._PriceOptionTkf_2.Tag = "mscfld.9500ai";
            this._PriceOptionTkf_2.Text = "Use &Billing Amount";
            this._PriceOptionTkf_2.Click += new System.EventHandler(this.PriceOptionTkf_Click);
            //
            //_PriceOptionTkf_3
            //
            this._PriceOptionTkf_3.Name = "_PriceOptionTkf_3";
            this._PriceOptionTkf_3.Size = new System.Drawing.Size(234, 22);
            this._PriceOptionTkf_3.Tag = "mscfld.9500aj";
            this._PriceOptionTkf_3.Text = "Use &Average Cost";
            this._PriceOptionTkf_3.Click += new System.EventHandler(this.PriceOptionTkf_Click);
            //
            //_PriceOptionTkf_4
            //
            this._PriceOptionTkf_4.Name = "_PriceOptionTkf_4";
            this._PriceOptionTkf_4.Size = new System.Drawing.Size(231, 6);
            this._PriceOptionTkf_4.Click += new System.EventHandler(this.PriceOptionTkf_Click);
            //
            //_PriceOptionTkf_5
            //
            this._PriceOptionTkf_5.Name = "_PriceOptionTkf_5";
            this._PriceOptionTkf_5.Size = new System.Drawing.Size(234, 22);
            this._PriceOptionTkf_5.Tag = "mscfld.9500ak";
            this._PriceOptionTkf_5.Text = "Based on &Takeoff Vendors";
            this._PriceOptionTkf_5.Click += new System.EventHandler(this.PriceOptionTkf_Click);
            //
            //_PriceOptionTkf_6
            //
            this._PriceOptionTkf_6.Name = "_PriceOptionTkf_6";
            this._PriceOptionTkf_6.Size = new System.Drawing.Size(231, 6);
            this._PriceOptionTkf_6.Click += new System.EventHandler(this.PriceOptionTkf_Click);
            //
            //_PriceOptionTkf_7
            //
            this._PriceOptionTkf_7.Name = "_PriceOptionTkf_7";
            this._PriceOptionTkf_7.Size = new System.Drawing.Size(234, 22);
            this._PriceOptionTkf_7.Tag = "mscfld.9500al";
            this._PriceOptionTkf_7.Text = "Use &Lowest Cost Vendor";
            this._PriceOptionTkf_7.Click += new System.EventHandler(this.PriceOptionTkf_Click);
            //
            //_PriceOptionTkf_8
            //
            this._PriceOptionTkf_8.Name = "_PriceOptionTkf_8";
            this._PriceOptionTkf_8.Size = new System.Drawing.Size(234, 22);
            this._PriceOptionTkf_8.Tag = "mscfld.9500am";
            this._PriceOptionTkf_8.Text = "Use &Preferred Vendor and Cost";
            this._PriceOptionTkf_8.Click += new System.EventHandler(this.PriceOptionTkf_Click);
            //
            //Mnu_UpdateVendorsTkf
            //
            this.Mnu_UpdateVendorsTkf.Name = "Mnu_UpdateVendorsTkf";
            this.Mnu_UpdateVendorsTkf.Size = new System.Drawing.Size(263, 22);
            this.Mnu_UpdateVendorsTkf.Tag = "mscfld.9500an";
            this.Mnu_UpdateVendorsTkf.Text = "Prices from &Vendor (manual)";
            this.Mnu_UpdateVendorsTkf.Click += new System.EventHandler(this.Mnu_UpdateVendorsTkf_Click);
            //
            //Mnu_UpdatePartsTkf
            //
            this.Mnu_UpdatePartsTkf.Name = "Mnu_UpdatePartsTkf";
            this.Mnu_UpdatePartsTkf.Size = new System.Drawing.Size(263, 22);
            this.Mnu_UpdatePartsTkf.Tag = "mscfld.9500ao";
            this.Mnu_UpdatePartsTkf.Text = "Takeoff &Parts";
            this.Mnu_UpdatePartsTkf.Click += new System.EventHandler(this.Mnu_UpdatePartsTkf_Click);
            //
            //Mnu_UpdateOverheadTkf
            //
            this.Mnu_UpdateOverheadTkf.Name = "Mnu_UpdateOverheadTkf";
            this.Mnu_UpdateOverheadTkf.Size = new System.Drawing.Size(263, 22);
            this.Mnu_UpdateOverheadTkf.Tag = "mscfld.9500ap";
            this.Mnu_UpdateOverheadTkf.Text = "&Overhead/Profit by Cost Type";
            this.Mnu_UpdateOverheadTkf.Click += new System.EventHandler(this.Mnu_UpdateOverheadTkf_Click);
            //
            //mnuSeparateTakeoffPST
            //
            this.mnuSeparateTakeoffPST.Name = "mnuSeparateTakeoffPST";
            this.mnuSeparateTakeoffPST.Size = new System.Drawing.Size(260, 6);
            //
            //mnuUpdateTakeoffSubjectToPST
            //
            this.mnuUpdateTakeoffSubjectToPST.Name = "mnuUpdateTakeoffSubjectToPST";
            this.mnuUpdateTakeoffSubjectToPST.Size = new System.Drawing.Size(263, 22);
            this.mnuUpdateTakeoffSubjectToPST.Tag = "mscfld.9500aq";
            this.mnuUpdateTakeoffSubjectToPST.Text = "Set Material Parts as &Subject to PST";
            this.mnuUpdateTakeoffSubjectToPST.Click += new System.EventHandler(this.mnuUpdateTakeoffSubjectToPST_Click);
            //
            //mnuClearSubjectToPSTColumnTakeoff
            //
            this.mnuClearSubjectToPSTColumnTakeoff.Name = "mnuClearSubjectToPSTColumnTakeoff";
            this.mnuClearSubjectToPSTColumnTakeoff.Size = new System.Drawing.Size(263, 22);
            this.mnuClearSubjectToPSTColumnTakeoff.Tag = "mscfld.9500ar";
            this.mnuClearSubjectToPSTColumnTakeoff.Text = "&Clear Subject to PST Column";
            this.mnuClearSubjectToPSTColumnTakeoff.Click += new System.EventHandler(this.mnuClearSubjectToPSTColumnTakeoff_Click);
            //
            //m_divlin
            //
            this.m_divlin.Name = "m_divlin";
            this.m_divlin.Size = new System.Drawing.Size(260, 6);
            //
            //Mnu_MinQtyPhs
            //
            this.Mnu_MinQtyPhs.Name = "Mnu_MinQtyPhs";
            this.Mnu_MinQtyPhs.Size = new System.Drawing.Size(263, 22);
            this.Mnu_MinQtyPhs.Tag = "mscfld.9500as";
            this.Mnu_MinQtyPhs.Text = "&Minimum Quantities by Phase";
            this.Mnu_MinQtyPhs.Click += new System.EventHandler(this.Mnu_MinQtyPhs_Click);
            //
            //Mnu_MinQtyTkf
            //
            this.Mnu_MinQtyTkf.Name = "Mnu_MinQtyTkf";
            this.Mnu_MinQtyTkf.Size = new System.Drawing.Size(263, 22);
            this.Mnu_MinQtyTkf.Tag = "mscfld.9500at";
            this.Mnu_MinQtyTkf.Text = "Minimum &Quantities by Takeoff";
            this.Mnu_MinQtyTkf.Click += new System.EventHandler(this.Mnu_MinQtyTkf_Click);
            //
            //Mnu_MinQtyTask
            //
            this.Mnu_MinQtyTask.Name = "Mnu_MinQtyTask";
            this.Mnu_MinQtyTask.Size = new System.Drawing.Size(263, 22);
            this.Mnu_MinQtyTask.Tag = "mscfld.9500au";
            this.Mnu_MinQtyTask.Text = "Minimum Quantities by &Task";
            this.Mnu_MinQtyTask.Click += new System.EventHandler(this.Mnu_MinQtyTask_Click);
            //
            //mnuEtkoSep2
            //
            this.mnuEtkoSep2.Name = "mnuEtkoSep2";
            this.mnuEtkoSep2.Size = new System.Drawing.Size(260, 6);
            //
            //mnu_UpdateTakeoffFromEtakeoff
            //
            this.mnu_UpdateTakeoffFromEtakeoff.Name = "mnu_UpdateTakeoffFromEtakeoff";
            this.mnu_UpdateTakeoffFromEtakeoff.Size = new System.Drawing.Size(263, 22);
            this.mnu_UpdateTakeoffFromEtakeoff.Tag = "mscfld.9500av";
            this.mnu_UpdateTakeoffFromEtakeoff.Text = "&Quantities from eTakeoff Dimention";
            this.mnu_UpdateTakeoffFromEtakeoff.Click += new System.EventHandler(this.mnu_UpdateTakeoffFromEtakeoff_Click);
            //
            //mnu_Upd_ProjectValues
            //
            this.mnu_Upd_ProjectValues.Name = "mnu_Upd_ProjectValues";
            this.mnu_Upd_ProjectValues.Size = new System.Drawing.Size(147, 22);
            this.mnu_Upd_ProjectValues.Text = "&Project Values";
            this.mnu_Upd_ProjectValues.Click += new System.EventHandler(this.mnu_Upd_ProjectValues_Click);
            //
            //toolStripSeparator2
            //
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(144, 6);
            //
            //mnuSearchAndReplace
            //
            this.mnuSearchAndReplace.Name = "mnuSearchAndReplace";
            this.mnuSearchAndReplace.Size = new System.Drawing.Size(147, 22);
            this.mnuSearchAndReplace.Tag = "mscfld.9500aw";
            this.mnuSearchAndReplace.Text = "&Replace";
            this.mnuSearchAndReplace.Click += new System.EventHandler(this.mnuSearchAndReplace_Click);
            //
            //mnu_export
            //
            this.mnu_export.BackColor = System.Drawing.SystemColors.Control;
            this.mnu_export.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_Budget,
            this.Mnu_ChangeOrders,
            this.Mnu_Exp_Proposal,
            this.Mnu_Po,
            this.mnu_Exp_RFP,
            this.Mnu_Subcontract,
            this.Mnu_ServWrk,
            this.mnu_SepExp,
            this.mnu_Grid,
            this.Mnu_Template,
            this.mnu_ProjVal_Export,
            this.mnuExportTemplate,
            this.mnu_ExpSep,
            this.mnu_UpdPartPrices});
            this.mnu_export.ForeColor = System.Drawing.SystemColors.ControlText;
            this.mnu_export.Name = "mnu_export";
            this.mnu_export.Size = new System.Drawing.Size(53, 20);
            this.mnu_export.Text = "Ex&port";
            //
            //Mnu_Budget
            //
            this.Mnu_Budget.Name = "Mnu_Budget";
            this.Mnu_Budget.Size = new System.Drawing.Size(240, 22);
            this.Mnu_Budget.Tag = "mscfld.95000c";
            this.Mnu_Budget.Text = "&Budget";
            this.Mnu_Budget.Click += new System.EventHandler(this.Mnu_Budget_Click);
            //
            //Mnu_ChangeOrders
            //
            this.Mnu_ChangeOrders.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnu_COJob,
            this.mnu_COPhase});
            this.Mnu_ChangeOrders.Name = "Mnu_ChangeOrders";
            this.Mnu_ChangeOrders.Size = new System.Drawing.Size(240, 22);
            this.Mnu_ChangeOrders.Text = "&Change Orders";
            //
            //mnu_COJob
            //
            this.mnu_COJob.Name = "mnu_COJob";
            this.mnu_COJob.Size = new System.Drawing.Size(144, 22);
            this.mnu_COJob.Tag = "mscfld.95000d";
            this.mnu_COJob.Text = "By &Job";
            this.mnu_COJob.Click += new System.EventHandler(this.mnu_COJob_Click);
            //
            //mnu_COPhase
            //
            this.mnu_COPhase.Name = "mnu_COPhase";
            this.mnu_COPhase.Size = new System.Drawing.Size(144, 22);
            this.mnu_COPhase.Tag = "mscfld.95000e";
            this.mnu_COPhase.Text = "By Job/&Phase";
            this.mnu_COPhase.Click += new System.EventHandler(this.mnu_COPhase_Click);
            //
            //Mnu_Exp_Proposal
            //
            this.Mnu_Exp_Proposal.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_ByCostCode,
            this.Mnu_ByBidItem});
            this.Mnu_Exp_Proposal.Name = "Mnu_Exp_Proposal";
            this.Mnu_Exp_Proposal.Size = new System.Drawing.Size(240, 22);
            this.Mnu_Exp_Proposal.Text = "&Proposal";
            //
            //Mnu_ByCostCode
            //
            this.Mnu_ByCostCode.Name = "Mnu_ByCostCode";
            this.Mnu_ByCostCode.Size = new System.Drawing.Size(145, 22);
            this.Mnu_ByCostCode.Tag = "mscfld.95000f";
            this.Mnu_ByCostCode.Text = "By &Cost Code";
            this.Mnu_ByCostCode.Click += new System.EventHandler(this.Mnu_ByCostCode_Click);
            //
            //Mnu_ByBidItem
            //
            this.Mnu_ByBidItem.Name = "Mnu_ByBidItem";
            this.Mnu_ByBidItem.Size = new System.Drawing.Size(145, 22);
            this.Mnu_ByBidItem.Tag = "mscfld.95000g";
            this.Mnu_ByBidItem.Text = "By &Bid Item";
            this.Mnu_ByBidItem.Click += new System.EventHandler(this.Mnu_ByBidItem_Click);
            //
            //Mnu_Po
            //
            this.Mnu_Po.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_POJob,
            this.Mnu_POPhase,
            this.Mnu_POChange,
            this.Mnu_POTask});
            this.Mnu_Po.Name = "Mnu_Po";
            this.Mnu_Po.Size = new System.Drawing.Size(240, 22);
            this.Mnu_Po.Text = "Purchase &Orders";
            //
            //Mnu_POJob
            //
            this.Mnu_POJob.Name = "Mnu_POJob";
            this.Mnu_POJob.Size = new System.Drawing.Size(164, 22);
            this.Mnu_POJob.Tag = "mscfld.95000h";
            this.Mnu_POJob.Text = "By &Job";
            this.Mnu_POJob.Click += new System.EventHandler(this.Mnu_POJob_Click);
            //
            //Mnu_POPhase
            //
            this.Mnu_POPhase.Name = "Mnu_POPhase";
            this.Mnu_POPhase.Size = new System.Drawing.Size(164, 22);
            this.Mnu_POPhase.Tag = "mscfld.95000i";
            this.Mnu_POPhase.Text = "By Job/&Phase";
            this.Mnu_POPhase.Click += new System.EventHandler(this.Mnu_POPhase_Click);
            //
            //Mnu_POChange
            //
            this.Mnu_POChange.Name = "Mnu_POChange";
            this.Mnu_POChange.Size = new System.Drawing.Size(164, 22);
            this.Mnu_POChange.Tag = "mscfld.95000j";
            this.Mnu_POChange.Text = "By &Change Order";
            this.Mnu_POChange.Click += new System.EventHandler(this.Mnu_POChange_Click);
            //
            //Mnu_POTask
            //
            this.Mnu_POTask.Name = "Mnu_POTask";
            this.Mnu_POTask.Size = new System.Drawing.Size(164, 22);
            this.Mnu_POTask.Tag = "mscfld.95000k";
            this.Mnu_POTask.Text = "By &Task";
            this.Mnu_POTask.Click += new System.EventHandler(this.Mnu_POTask_Click);
            //
            //mnu_Exp_RFP
            //
            this.mnu_Exp_RFP.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnu_RFP_Job,
            this.mnu_RFP_Phase});
            this.mnu_Exp_RFP.Name = "mnu_Exp_RFP";
            this.mnu_Exp_RFP.Size = new System.Drawing.Size(240, 22);
            this.mnu_Exp_RFP.Text = "Requests &For Proposal";
            //
            //mnu_RFP_Job
            //
            this.mnu_RFP_Job.Name = "mnu_RFP_Job";
            this.mnu_RFP_Job.Size = new System.Drawing.Size(144, 22);
            this.mnu_RFP_Job.Tag = "mscfld.95000l";
            this.mnu_RFP_Job.Text = "By &Job";
            this.mnu_RFP_Job.Click += new System.EventHandler(this.mnu_RFP_Job_Click);
            //
            //mnu_RFP_Phase
            //
            this.mnu_RFP_Phase.Name = "mnu_RFP_Phase";
            this.mnu_RFP_Phase.Size = new System.Drawing.Size(144, 22);
            this.mnu_RFP_Phase.Tag = "mscfld.95000m";
            this.mnu_RFP_Phase.Text = "By Job/&Phase";
            this.mnu_RFP_Phase.Click += new System.EventHandler(this.mnu_RFP_Phase_Click);
            //
            //Mnu_Subcontract
            //
            this.Mnu_Subcontract.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_SubJob,
            this.Mnu_SubPhase});
            this.Mnu_Subcontract.Name = "Mnu_Subcontract";
            this.Mnu_Subcontract.Size = new System.Drawing.Size(240, 22);
            this.Mnu_Subcontract.Text = "&Subcontracts";
            //
            //Mnu_SubJob
            //
            this.Mnu_SubJob.Name = "Mnu_SubJob";
            this.Mnu_SubJob.Size = new System.Drawing.Size(144, 22);
            this.Mnu_SubJob.Tag = "mscfld.95000n";
            this.Mnu_SubJob.Text = "By &Job";
            this.Mnu_SubJob.Click += new System.EventHandler(this.Mnu_SubJob_Click);
            //
            //Mnu_SubPhase
            //
            this.Mnu_SubPhase.Name = "Mnu_SubPhase";
            this.Mnu_SubPhase.Size = new System.Drawing.Size(144, 22);
            this.Mnu_SubPhase.Tag = "mscfld.95000o";
            this.Mnu_SubPhase.Text = "By Job/&Phase";
            this.Mnu_SubPhase.Click += new System.EventHandler(this.Mnu_SubPhase_Click);
            //
            //Mnu_ServWrk
            //
            this.Mnu_ServWrk.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_WrkOrd_Grid,
            this.Mnu_WrkOrd_Takeoff});
            this.Mnu_ServWrk.Name = "Mnu_ServWrk";
            this.Mnu_ServWrk.Size = new System.Drawing.Size(240, 22);
            this.Mnu_ServWrk.Text = "Service &Work Order";
            //
            //Mnu_WrkOrd_Grid
            //
            this.Mnu_WrkOrd_Grid.Name = "Mnu_WrkOrd_Grid";
            this.Mnu_WrkOrd_Grid.Size = new System.Drawing.Size(167, 22);
            this.Mnu_WrkOrd_Grid.Tag = "mscfld.95000p";
            this.Mnu_WrkOrd_Grid.Text = "&Current Grid Only";
            this.Mnu_WrkOrd_Grid.Click += new System.EventHandler(this.Mnu_WrkOrd_Grid_Click);
            //
            //Mnu_WrkOrd_Takeoff
            //
            this.Mnu_WrkOrd_Takeoff.Name = "Mnu_WrkOrd_Takeoff";
            this.Mnu_WrkOrd_Takeoff.Size = new System.Drawing.Size(167, 22);
            this.Mnu_WrkOrd_Takeoff.Tag = "mscfld.95000q";
            this.Mnu_WrkOrd_Takeoff.Text = "&Entire Takeoff";
            this.Mnu_WrkOrd_Takeoff.Click += new System.EventHandler(this.Mnu_WrkOrd_Takeoff_Click);
            //
            //mnu_SepExp
            //
            this.mnu_SepExp.Name = "mnu_SepExp";
            this.mnu_SepExp.Size = new System.Drawing.Size(237, 6);
            //
            //mnu_Grid
            //
            this.mnu_Grid.Name = "mnu_Grid";
            this.mnu_Grid.Size = new System.Drawing.Size(240, 22);
            this.mnu_Grid.Tag = "mscfld.95000r";
            this.mnu_Grid.Text = "&Grid File";
            this.mnu_Grid.Click += new System.EventHandler(this.Mnu_Grid_Click);
            //
            //Mnu_Template
            //
            this.Mnu_Template.Name = "Mnu_Template";
            this.Mnu_Template.Size = new System.Drawing.Size(240, 22);
            this.Mnu_Template.Tag = "mscfld.95000s";
            this.Mnu_Template.Text = "&Takeoff File";
            this.Mnu_Template.Click += new System.EventHandler(this.Mnu_TakeoffFile_Click);
            //
            //mnu_ProjVal_Export
            //
            this.mnu_ProjVal_Export.Name = "mnu_ProjVal_Export";
            this.mnu_ProjVal_Export.Size = new System.Drawing.Size(240, 22);
            this.mnu_ProjVal_Export.Tag = "mscfld.95000t";
            this.mnu_ProjVal_Export.Text = "Project &Values File";
            this.mnu_ProjVal_Export.Click += new System.EventHandler(this.mnu_ProjVal_Export_Click);
            //
            //mnuExportTemplate
            //
            this.mnuExportTemplate.Name = "mnuExportTemplate";
            this.mnuExportTemplate.Size = new System.Drawing.Size(240, 22);
            this.mnuExportTemplate.Tag = "mscfld.95000u";
            this.mnuExportTemplate.Text = "As Te&mplate";
            this.mnuExportTemplate.Click += new System.EventHandler(this.mnuExportTemplate_Click);
            //
            //mnu_ExpSep
            //
            this.mnu_ExpSep.Name = "mnu_ExpSep";
            this.mnu_ExpSep.Size = new System.Drawing.Size(237, 6);
            //
            //mnu_UpdPartPrices
            //
            this.mnu_UpdPartPrices.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnu_UpdPartPriceGrid,
            this.mnu_UpdPartPriceTkf});
            this.mnu_UpdPartPrices.Name = "mnu_UpdPartPrices";
            this.mnu_UpdPartPrices.Size = new System.Drawing.Size(240, 22);
            this.mnu_UpdPartPrices.Text = "T&akeoff Prices to Parts Database";
            //
            //mnu_UpdPartPriceGrid
            //
            this.mnu_UpdPartPriceGrid.Name = "mnu_UpdPartPriceGrid";
            this.mnu_UpdPartPriceGrid.Size = new System.Drawing.Size(134, 22);
            this.mnu_UpdPartPriceGrid.Tag = "mscfld.95000v";
            this.mnu_UpdPartPriceGrid.Text = "Use &Grid";
            this.mnu_UpdPartPriceGrid.Click += new System.EventHandler(this.mnu_UpdPartPriceGrid_Click);
            //
            //mnu_UpdPartPriceTkf
            //
            this.mnu_UpdPartPriceTkf.Name = "mnu_UpdPartPriceTkf";
            this.mnu_UpdPartPriceTkf.Size = new System.Drawing.Size(134, 22);
            this.mnu_UpdPartPriceTkf.Tag = "mscfld.95000w";
            this.mnu_UpdPartPriceTkf.Text = "Use &Takeoff";
            this.mnu_UpdPartPriceTkf.Click += new System.EventHandler(this.mnu_UpdPartPriceTkf_Click);
            //
            //Mnu_Import
            //
            this.Mnu_Import.BackColor = System.Drawing.SystemColors.Control;
            this.Mnu_Import.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_ImpGrid,
            this.Mnu_ImpTemplate,
            this.mnu_ProjVal_Import});
            this.Mnu_Import.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Mnu_Import.Name = "Mnu_Import";
            this.Mnu_Import.Size = new System.Drawing.Size(55, 20);
            this.Mnu_Import.Text = "&Import";
            //
            //Mnu_ImpGrid
            //
            this.Mnu_ImpGrid.Name = "Mnu_ImpGrid";
            this.Mnu_ImpGrid.Size = new System.Drawing.Size(168, 22);
            this.Mnu_ImpGrid.Text = "&Grid File";
            this.Mnu_ImpGrid.Click += new System.EventHandler(this.Mnu_ImpGrid_Click);
            //
            //Mnu_ImpTemplate
            //
            this.Mnu_ImpTemplate.Name = "Mnu_ImpTemplate";
            this.Mnu_ImpTemplate.Size = new System.Drawing.Size(168, 22);
            this.Mnu_ImpTemplate.Text = "&Takeoff File";
            this.Mnu_ImpTemplate.Click += new System.EventHandler(this.Mnu_ImpTakeoffFile_Click);
            //
            //mnu_ProjVal_Import
            //
            this.mnu_ProjVal_Import.Name = "mnu_ProjVal_Import";
            this.mnu_ProjVal_Import.Size = new System.Drawing.Size(168, 22);
            this.mnu_ProjVal_Import.Text = "&Project Values File";
            this.mnu_ProjVal_Import.Click += new System.EventHandler(this.mnu_ProjVal_Import_Click);
            //
            //mnu_Views
            //
            this.mnu_Views.BackColor = System.Drawing.SystemColors.Control;
            this.mnu_Views.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._mnu_GridView_0,
            this._mnu_GridView_1,
            this._mnu_GridView_2,
            this._mnu_GridView_3});
            this.mnu_Views.ForeColor = System.Drawing.SystemColors.ControlText;
            this.mnu_Views.Name = "mnu_Views";
            this.mnu_Views.Size = new System.Drawing.Size(WM_COPYDATA, 20);
            this.mnu_Views.Text = "&Grid Views";
            //
            //_mnu_GridView_0
            //
            this._mnu_GridView_0.Name = "_mnu_GridView_0";
            this._mnu_GridView_0.Size = new System.Drawing.Size(187, 22);
            this._mnu_GridView_0.Text = "&Add New View";
            this._mnu_GridView_0.Click += new System.EventHandler(this.mnu_GridView_Click);
            //
            //_mnu_GridView_1
            //
            this._mnu_GridView_1.Name = "_mnu_GridView_1";
            this._mnu_GridView_1.Size = new System.Drawing.Size(187, 22);
            this._mnu_GridView_1.Text = "&Edit Current View";
            this._mnu_GridView_1.Click += new System.EventHandler(this.mnu_GridView_Click);
            //
            //_mnu_GridView_2
            //
            this._mnu_GridView_2.Name = "_mnu_GridView_2";
            this._mnu_GridView_2.Size = new System.Drawing.Size(187, 22);
            this._mnu_GridView_2.Text = "&Delete Current View";
            this._mnu_GridView_2.Click += new System.EventHandler(this.mnu_GridView_Click);
            //
            //_mnu_GridView_3
            //
            this._mnu_GridView_3.Name = "_mnu_GridView_3";
            this._mnu_GridView_3.Size = new System.Drawing.Size(187, 22);
            this._mnu_GridView_3.Text = "&Restore Default Views";
            this._mnu_GridView_3.Click += new System.EventHandler(this.mnu_GridView_Click);
            //
            //Mnu_Help
            //
            this.Mnu_Help.BackColor = System.Drawing.SystemColors.Control;
            this.Mnu_Help.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_Context});
            this.Mnu_Help.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Mnu_Help.Name = "Mnu_Help";
            this.Mnu_Help.Size = new System.Drawing.Size(44, 20);
            this.Mnu_Help.Text = "&Help";
            //
            //Mnu_Context
            //
            this.Mnu_Context.Name = "Mnu_Context";
            this.Mnu_Context.ShortcutKeys = System.Windows.Forms.Keys.F1;
            this.Mnu_Context.Size = new System.Drawing.Size(195, 22);
            this.Mnu_Context.Text = "&About this Window";
            this.Mnu_Context.Click += new System.EventHandler(this.mnu_Context_Click);
            //
            //Mnu_PopUp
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
            //_Mnu_Pop_0
            //
            this._Mnu_Pop_0.Name = "_Mnu_Pop_0";
            this._Mnu_Pop_0.Size = new System.Drawing.Size(202, 22);
            this._Mnu_Pop_0.Text = "Display Window Lookup";
            this._Mnu_Pop_0.Click += new System.EventHandler(this.Mnu_Pop_Click);
            //
            //pic_Temp
            //
            this.pic_Temp.BackColor = System.Drawing.SystemColors.Control;
            this.pic_Temp.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pic_Temp.Controls.Add(this.Label4);
            this.pic_Temp.CurrentX = 0;
            this.pic_Temp.CurrentY = 0;
            this.pic_Temp.Cursor = System.Windows.Forms.Cursors.Default;
            this.pic_Temp.DataField = "";
            this.pic_Temp.DrawMode = 0;
            this.pic_Temp.DrawStyle = 0;
            this.pic_Temp.DrawWidth = 1;
            this.pic_Temp.FillColor = System.Drawing.SystemColors.ControlText;
            this.pic_Temp.FillStyle = 0;
            this.pic_Temp.ForeColor = System.Drawing.SystemColors.ControlText;
            this.pic_Temp.Location = new System.Drawing.Point(366, 195);
            this.pic_Temp.MouseIcon = null;
            this.pic_Temp.Name = "pic_Temp";
            this.pic_Temp.PaintBackground = true;
            this.pic_Temp.Redraw = true;
            this.pic_Temp.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.pic_Temp.Size = new System.Drawing.Size(202, 66);
            this.pic_Temp.TabIndex = 111;
            this.pic_Temp.TabStop = true;
            StringFormat2.Alignment = System.Drawing.StringAlignment.Near;
            StringFormat2.FormatFlags = System.Drawing.StringFormatFlags.FitBlackBox | System.Drawing.StringFormatFlags.LineLimit | System.Drawing.StringFormatFlags.NoClip;
            StringFormat2.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            StringFormat2.LineAlignment = System.Drawing.StringAlignment.Near;
            StringFormat2.Trimming = System.Drawing.StringTrimming.None;
            this.pic_Temp.TextWidthStringFormat = StringFormat2;
            this.pic_Temp.Visible = false;
            //
            //Label4
            //
            this.Label4.BackColor = System.Drawing.Color.LemonChiffon;
            this.Label4.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.Label4.Cursor = System.Windows.Forms.Cursors.Default;
            this.Label4.Font = new System.Drawing.Font("Segoe UI", 9.75F, (System.Drawing.FontStyle.Bold), System.Drawing.GraphicsUnit.Point, 0);
            this.Label4.ForeColor = System.Drawing.Color.Black;
            this.Label4.Location = new System.Drawing.Point(4, 5);
            this.Label4.Name = "Label4";
            this.Label4.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Label4.Size = new System.Drawing.Size(192, 55);
            this.Label4.TabIndex = 111;
            this.Label4.Text = "Creating temporary working files for the takeoff...";
            this.Label4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            //
            //pic_Remind
            //
            this.pic_Remind.BackColor = System.Drawing.SystemColors.Control;
            this.pic_Remind.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pic_Remind.Controls.Add(this.Label8);
            this.pic_Remind.Controls.Add(this.chkSaveWithoutRecalc);
            this.pic_Remind.Controls.Add(this.cmd_Cancel);
            this.pic_Remind.Controls.Add(this.cmd_OK);
            this.pic_Remind.Controls.Add(this.Text4);
            this.pic_Remind.Controls.Add(this.UpDown1);
            this.pic_Remind.Controls.Add(this.Label9);
            this.pic_Remind.CurrentX = 0;
            this.pic_Remind.CurrentY = 0;
            this.pic_Remind.Cursor = System.Windows.Forms.Cursors.Default;
            this.pic_Remind.DataField = "";
            this.pic_Remind.DrawMode = 0;
            this.pic_Remind.DrawStyle = 0;
            this.pic_Remind.DrawWidth = 1;
            this.pic_Remind.FillColor = System.Drawing.SystemColors.ControlText;
            this.pic_Remind.FillStyle = 0;
            this.pic_Remind.ForeColor = System.Drawing.SystemColors.ControlText;
            this.pic_Remind.Location = new System.Drawing.Point(320, 224);
            this.pic_Remind.MouseIcon = null;
            this.pic_Remind.Name = "pic_Remind";
            this.pic_Remind.PaintBackground = true;
            this.pic_Remind.Redraw = true;
            this.pic_Remind.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.pic_Remind.Size = new System.Drawing.Size(269, 148);
            this.pic_Remind.TabIndex = 119;
            this.pic_Remind.TabStop = true;
            StringFormat3.Alignment = System.Drawing.StringAlignment.Near;
            StringFormat3.FormatFlags = System.Drawing.StringFormatFlags.FitBlackBox | System.Drawing.StringFormatFlags.LineLimit | System.Drawing.StringFormatFlags.NoClip;
            StringFormat3.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            StringFormat3.LineAlignment = System.Drawing.StringAlignment.Near;
            StringFormat3.Trimming = System.Drawing.StringTrimming.None;
            this.pic_Remind.TextWidthStringFormat = StringFormat3;
            this.pic_Remind.Visible = false;
            //
            //Label8
            //
            this.Label8.BackColor = System.Drawing.SystemColors.ControlDark;
            this.Label8.Cursor = System.Windows.Forms.Cursors.Default;
            this.Label8.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.Label8.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.Label8.Location = new System.Drawing.Point(0, 0);
            this.Label8.Name = "Label8";
            this.Label8.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Label8.Size = new System.Drawing.Size(268, 26);
            this.Label8.TabIndex = 99;
            this.Label8.Text = " Reminder Setting";
            this.Label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            //chkSaveWithoutRecalc
            //
            this.chkSaveWithoutRecalc.AutoSize = true;
            this.chkSaveWithoutRecalc.DataChanged = false;
            this.chkSaveWithoutRecalc.DataField = "";
            this.chkSaveWithoutRecalc.HasChangeHistory = false;
            this.chkSaveWithoutRecalc.HasSecurity = false;
            this.chkSaveWithoutRecalc.Location = new System.Drawing.Point(24, WM_COPYDATA);
            this.chkSaveWithoutRecalc.Name = "chkSaveWithoutRecalc";
            this.chkSaveWithoutRecalc.Size = new System.Drawing.Size(222, 19);
            this.chkSaveWithoutRecalc.TabIndex = 112;
            this.chkSaveWithoutRecalc.Tag = "";
            this.chkSaveWithoutRecalc.Text = "Save without automatic recalculation";
            this.chkSaveWithoutRecalc.UseVisualStyleBackColor = true;
            //
            //cmd_Cancel
            //
            this.cmd_Cancel.BackColor = System.Drawing.SystemColors.Control;
            this.cmd_Cancel.Cursor = System.Windows.Forms.Cursors.Default;
            this.cmd_Cancel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmd_Cancel.Location = new System.Drawing.Point(167, 106);
            this.cmd_Cancel.Name = "cmd_Cancel";
            this.cmd_Cancel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cmd_Cancel.Size = new System.Drawing.Size(80, 25);
            this.cmd_Cancel.TabIndex = 104;
            this.cmd_Cancel.Text = "Cancel";
            this.cmd_Cancel.UseVisualStyleBackColor = true;
            this.cmd_Cancel.Click += new System.EventHandler(this.cmd_Cancel_Click);
            //
            //cmd_OK
            //
            this.cmd_OK.BackColor = System.Drawing.SystemColors.Control;
            this.cmd_OK.Cursor = System.Windows.Forms.Cursors.Default;
            this.cmd_OK.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmd_OK.Location = new System.Drawing.Point(83, 106);
            this.cmd_OK.Name = "cmd_OK";
            this.cmd_OK.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cmd_OK.Size = new System.Drawing.Size(80, 25);
            this.cmd_OK.TabIndex = 103;
            this.cmd_OK.Text = "OK";
            this.cmd_OK.UseVisualStyleBackColor = true;
            this.cmd_OK.Click += new System.EventHandler(this.cmd_OK_Click);
            //
            //Text4
            //
            this.Text4.AcceptsReturn = true;
            this.Text4.BackColor = System.Drawing.SystemColors.Window;
            this.Text4.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.Text4.DataChanged = true;
            this.Text4.DataField = "";
            this.Text4.ForeColor = System.Drawing.SystemColors.WindowText;
            this.Text4.HasChangeHistory = false;
            this.Text4.HasSecurity = false;
            this.Text4.HideCaret = false;
            this.Text4.IsGridTextBox = false;
            this.Text4.KillF7Default = false;
            this.Text4.Location = new System.Drawing.Point(160, 41);
            this.Text4.MaxLength = 0;
            this.Text4.Name = "Text4";
            this.Text4.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Text4.SelectTextOnEnter = true;
            this.Text4.Size = new System.Drawing.Size(68, 23);
            this.Text4.SuppressMessages = false;
            this.Text4.SuppressSelectOnFocus = false;
            this.Text4.TabIndex = 102;
            this.Text4.Text = "10 minutes";
            this.Text4.UnderlineColor = System.Drawing.Color.Red;
            //
            //UpDown1
            //
            this.UpDown1.Increment = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.UpDown1.Location = new System.Drawing.Point(228, 41);
            this.UpDown1.Maximum = new decimal(new int[] {
            30,
            0,
            0,
            0});
            this.UpDown1.Minimum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.UpDown1.Name = "UpDown1";
            this.UpDown1.Size = new System.Drawing.Size(18, 23);
            this.UpDown1.TabIndex = 101;
            this.UpDown1.Value = new decimal(new int[] {
            SEARCHER_BUFFER,
            0,
            0,
            0});
            this.UpDown1.ValueChanged += new System.EventHandler(this.UpDown1_Change);
            //
            //Label9
            //
            this.Label9.BackColor = System.Drawing.SystemColors.Control;
            this.Label9.Cursor = System.Windows.Forms.Cursors.Default;
            this.Label9.ForeColor = System.Drawing.SystemColors.WindowText;
            this.Label9.Location = new System.Drawing.Point(11, 44);
            this.Label9.Name = "Label9";
            this.Label9.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Label9.Size = new System.Drawing.Size(149, 18);
            this.Label9.TabIndex = 100;
            this.Label9.Text = "Remind me to save every";
            this.Label9.TextAlign = System.Drawing.ContentAlignment.TopRight;
            //
            //takeoffSearcher1
            //
            this.takeoffSearcher1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.takeoffSearcher1.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.takeoffSearcher1.Location = new System.Drawing.Point(312, 29);
            this.takeoffSearcher1.Name = "takeoffSearcher1";
            this.takeoffSearcher1.Size = new System.Drawing.Size(344, 252);
            this.takeoffSearcher1.TabIndex = 124;
            this.takeoffSearcher1.Visible = false;
            this.takeoffSearcher1.OnSearchTakeoff += new ZalriRix.MasterBuilder.Forms.Estimating.TakeoffSearcher.FindAllEventHandler(this.takeoffSearcher1_OnFindAllTakeoff);
            this.takeoffSearcher1.OnFindNext += new ZalriRix.MasterBuilder.Forms.Estimating.TakeoffSearcher.FindNextEventHandler(this.takeoffSearcher1_OnFindNext);
            this.takeoffSearcher1.OnFindCancel += new ZalriRix.MasterBuilder.Forms.Estimating.TakeoffSearcher.FindCancelEventHandler(this.takeoffSearcher1_OnFindCancel);
            //
            //_Text1_0
            //
            this._Text1_0.AcceptsReturn = true;
            this._Text1_0.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_0.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_0.DataChanged = false;
            this._Text1_0.DataField = "ptotkf.recnum";
            this._Text1_0.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_0.HasChangeHistory = false;
            this._Text1_0.HasSecurity = false;
            this._Text1_0.HideCaret = false;
            this._Text1_0.IsGridTextBox = false;
            this._Text1_0.KillF7Default = true;
            this._Text1_0.Location = new System.Drawing.Point(501, 48);
            this._Text1_0.MaxLength = 0;
            this._Text1_0.Name = "_Text1_0";
            this._Text1_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_0.SelectTextOnEnter = true;
            this._Text1_0.Size = new System.Drawing.Size(93, 23);
            this._Text1_0.SuppressMessages = false;
            this._Text1_0.SuppressSelectOnFocus = false;
            this._Text1_0.TabIndex = 1;
            this._Text1_0.Tag = "ND";
            this._Text1_0.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_0.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_0.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_0.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_0.Leave += new System.EventHandler(this.Text1_Leave);
            //
            //mbToolBar1
            //
            this.mbToolBar1.BackColor = System.Drawing.SystemColors.MenuBar;
            this.mbToolBar1.Dock = System.Windows.Forms.DockStyle.Top;
            this.mbToolBar1.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.mbToolBar1.Location = new System.Drawing.Point(0, 24);
            this.mbToolBar1.Margin = new System.Windows.Forms.Padding(4);
            this.mbToolBar1.Name = "mbToolBar1";
            this.mbToolBar1.Size = new System.Drawing.Size(960, 27);
            this.mbToolBar1.TabIndex = 121;
            this.mbToolBar1.TabStop = false;
            //
            //_Text1_3
            //
            this._Text1_3.AcceptsReturn = true;
            this._Text1_3.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_3.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_3.DataChanged = true;
            this._Text1_3.DataField = "ptotkf.ntetxt";
            this._Text1_3.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_3.HasChangeHistory = false;
            this._Text1_3.HasSecurity = false;
            this._Text1_3.HideCaret = false;
            this._Text1_3.IsGridTextBox = false;
            this._Text1_3.KillF7Default = false;
            this._Text1_3.Location = new System.Drawing.Point(681, 66);
            this._Text1_3.MaxLength = 0;
            this._Text1_3.Multiline = true;
            this._Text1_3.Name = "_Text1_3";
            this._Text1_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_3.SelectTextOnEnter = true;
            this._Text1_3.Size = new System.Drawing.Size(77, 17);
            this._Text1_3.SuppressMessages = false;
            this._Text1_3.SuppressSelectOnFocus = false;
        }
        #endregion
    }

    
    
}
