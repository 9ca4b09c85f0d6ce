/*
 * Runs the budget entry form: a job key in Text1[0], a line grid Grid1 with a totals grid Grid2
 * beneath it, a combo BdgtCombo, a check box Check1 and a toolbar. Keystrokes and clicks are
 * passed to FormManager and GridManager helpers. Any pending edit, tracked in the shared Changes
 * field, locks BdgtCombo. EntDta holds a cell's text from EnterCell so that LeaveCell can tell
 * whether the cell changed before calling Dsp_Ttl. Toolbar navigation first resolves unsaved
 * changes, then moves to a record number and calls Dsp_Rcd. A custom-fields window, when bolted,
 * is kept against the form's right edge through resize, move and close.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ZalriRix.DataAccess;
using ZalriRix.HelpViewer;
using ZalriRix.StringUtilities;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.Data;
using NorveTor.SQL;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.Messaging;
using System.Drawing;
using NorveTor.Controls;
using System.Diagnostics.CodeAnalysis;

namespace ZalriRix.MasterBuilder.Forms.ProjectManagement
{
	[SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1650:ElementDocumentationMustBeSpelledCorrectly", Justification = "Designer.")]
	[SuppressMessage("StyleCop.CSharp.NamingRules", "SA1304:Non-private readonly fields should begin with upper-case letter", Justification = "Designer.")]
	[SuppressMessage("StyleCop.CSharp.NamingRules", "SA1311:VariableNamesMustBeginWithLowerCaseLetter", Justification = "Designer.")]
	[SuppressMessage("StyleCop.CSharp.NamingRules", "SA1310:FieldNamesMustNotUseUnderscore", Justification = "Designer.")]
	[SuppressMessage("StyleCop.CSharp.NamingRules", "SA1305:FieldNamesMustNotUseHungarianNotation", Justification = "Designer.")]
	[SuppressMessage("StyleCop.CSharp.ReadabilityRules", "SA1125:UseShorthandForNullableTypes", Justification = "Designer.")]
	[SuppressMessage("StyleCop.CSharp.NamingRules", "SA1306:FieldNamesMustBeginWithLowerCaseLetter", Justification = "Designer.")]
	[SuppressMessage("StyleCop.CSharp.OrderingRules", "SA1201:ElementsMustAppearInTheCorrectOrder", Justification = "Designer.")]
	[SuppressMessage("StyleCop.CSharp.NamingRules", "SA1300:ElementMustBeginWithUpperCaseLetter", Justification = "Designer.")]
	internal partial class Frm6_2 : VbxForm
	{
		#region Private Member Variables
        #endregion
        #region Designer Declarations

        #endregion

        #region Ported Member Variables

        // `EntDta`: Variable holds entered text
        private string ThsFle, LstRcd, EntDta;
		/// <summary>
		/// Keeps the caption set at load, because Frm6_2_Resize overwrites Text with a title built
		/// from this value.
		/// </summary>
		private string formBasicCaption;

		/// <summary>
		/// Disposed in Frm6_2_Closed.
		/// </summary>
		private UIManagement.DropManager _dropMan;
		/// <summary>
		/// Passed by ref to Grd_Mse_Dwn on each grid mouse-down, and disposed in Frm6_2_Closed.
		/// </summary>
		private System.Windows.Forms.ContextMenuStrip popup;

		/// <summary>
		/// Passed to ShowFieldHistory when F12 is pressed on Check1 while field history is showing.
		/// </summary>
		private List<UIManagement.FieldChange> headerHistories;
		/// <summary>
		/// Filtered by row key and column data field in Grid1_KeyDownEvent to show one grid cell's
		/// history.
		/// </summary>
		private List<UIManagement.FieldChange> gridHistories;

		/// <summary>
		/// Holds custom-field state read and set across these handlers: IsBoltedEntryScreen,
		/// Changes, RedisplayCustomFieldEntry and IsParentMaximized.
		/// </summary>
		private UIManagement.UDFManager _udfMan;

		/// <summary>
		/// Separate custom-fields window, placed at Left + Width when bolted; null when not shown,
		/// and set back to null when the form is maximized.
		/// </summary>
		[SuppressMessage("StyleCop.CSharp.ReadabilityRules", "SA1121:UseBuiltInTypeAlias", Justification = "Because.")]
		private UserDefinedFields customFields;

        #region "Control Arrays"

        /// <summary>
        /// Index 1 is passed with Text2 to every grid helper here.
        /// </summary>
        public System.Windows.Forms.Button[] Btn_Gtx;
		/// <summary>
		/// Index 0 holds the job key; its numeric value is compared with navigation results and
		/// passed to Populate. Indexes 28 and 30 are cleared at load.
		/// </summary>
		public VbxTextBox[] Text1;

        #endregion
        #endregion

        #region "VB6 Converted Upgrade Routines"
        private void BdgtCombo_KeyDown(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
		{
			// While field history is showing, every key on the combo is swallowed.
			if ( IsShowingFieldHistory ) {
				eventArgs.Handled = true;
				return;
			}
			// In security view, only F7 reaches the combo helper; all other keys are discarded.
			if ( IsShowingSecurity && eventArgs.KeyCode != System.Windows.Forms.Keys.F7 ) {
				eventArgs.Handled = true;
				return;
			}

			int KeyCode = (int)eventArgs.KeyCode;
			FormManager.Frm_Cmb_Dwn(BdgtCombo, ref KeyCode);

			// Refreshes the indicator after the helper has run, so it reflects any change F7 made.
			if ( IsShowingSecurity ) {
				FormManager.UpdateSecurityIndicator( BdgtCombo );
			}
		}

		private void BdgtCombo_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
		{
			// The helper can set KeyAscii to 0 to reject the key; that value both marks the event
			// handled and is written back.
			int KeyAscii = eventArgs.KeyChar;
			FormManager.Frm_Cmb_Prs(ref KeyAscii);
			if ( KeyAscii == 0 ) {
				eventArgs.Handled = true;
			}

			eventArgs.KeyChar = Convert.ToChar(KeyAscii);
		}

		/// <summary>
		/// The order matters: the loops at the end attach click handlers only to buttons present at
		/// that moment, so every Add and Remove must come before them.
		/// </summary>
		private void ConfigureToolBar()
		{
			// Since 'Job' and 'Phase' keys are set by the user, don't allow focus to leave when the 
			// toolbar is used to switch to a different record.
			Text1[0].TabIndex = 0;
			mbToolBar1.ShowJobDataControl( Text1[0] );
			mbToolBar1.AddCommandButton( MBToolBar.CommandButton.SaveAndPrint, "btnSave", MBToolBar.InsertRelation.InsertAfter, false );
			// Both inserts target btnAttachments: Delete goes in first, then UDF is placed before
			// Attachments, giving Delete, UDF, Attachments.
			mbToolBar1.AddCommandButton( MBToolBar.CommandButton.Delete, "btnAttachments", MBToolBar.InsertRelation.InsertBefore, true );
			mbToolBar1.AddCommandButton( MBToolBar.CommandButton.UserDefinedFields, "btnAttachments", MBToolBar.InsertRelation.InsertBefore, false );
			mbToolBar1.RemoveButtonSet_CutCopyPaste();
			mbToolBar1.RemoveCommandButton( "btnFind", false );

			foreach ( System.Windows.Forms.ToolStripItem obj in mbToolBar1.toolStrip_DataControl.Items ) {
				if ( obj is System.Windows.Forms.ToolStripButton ) {
					obj.Click += Btn_Dta_Click;
				}
			}
			foreach ( System.Windows.Forms.ToolStripItem obj in mbToolBar1.toolStrip_CommandButtons.Items ) {
				if ( obj is System.Windows.Forms.ToolStripButton ) {
					obj.Click += Btn_Cmd_Click;
				}
			}
		}
		/// <summary>
		/// Routes a toolbar button by its Name to the matching menu handler, so toolbar and menu
		/// share one code path. An unknown name does nothing.
		/// </summary>
		private void Btn_Cmd_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Runs even when the command is skipped.
			FormManager.Frm_Nxt_Tab(this);
			if (!skipBtnCmd)
			{
				switch (((System.Windows.Forms.ToolStripButton)eventSender).Name)
				{
					case "btnSave":
						Mnu_Save_Click(Mnu_Save, eventArgs);
						break;
					case "btnSaveAndPrint":
						Mnu_SavePrint_Click(Mnu_SavePrint, eventArgs);
						break;
					case "btnNew":
						New_Rcd();
						break;
					case "btnRecall":
						Mnu_Recall_Click(Mnu_Recall, eventArgs);
						break;
					case "btnAttachments":
						Mnu_Attachments_Click(Mnu_Attachments, eventArgs);
						break;
					case "btnDelete":
						Mnu_Delete_Click(Mnu_Delete, eventArgs);
						break;
					case "btnUserDefinedFields":
						Mnu_UserDefinedFields_Click(Mnu_UserDefinedFields, eventArgs);
						break;
					case "btnNotes":
						Mnu_Notes_Click(Mnu_Notes, eventArgs);
						break;
					case "btnPrint":
						Mnu_Print_Click(Mnu_Print, eventArgs);
						break;
				}

				// On a bolted entry screen the first command sets skipBtnCmd, and later clicks
				// then skip dispatch; this handler never clears it.
				if (_udfMan.IsBoltedEntryScreen)
				{
					skipBtnCmd = true;
				}
			}
		}

		// Toolbar buttons
		[SuppressMessage("Microsoft.Maintainability", "CA1502: AvoidExcessiveComplexity", Justification = "Reviewed.")]
		private void Btn_Dta_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// One connection per click serves both navigation and Dsp_Rcd, and is disposed when
			// the block ends.
			using (Connection dbs = DatabaseConnection.singleton.Database.CreateConnection())
			{
				decimal MvTo;
				MvTo = default;
				// Cancel stops the move. Yes saves and stops if changes remain, for example when
				// the save did not complete. No clears both change flags and starts a new record
				// before moving.
				switch ((TableSaveModalResultsEnum)FormManager.Frm_Ext_Msg(IsRecordChanged()))
				{
					case TableSaveModalResultsEnum.Cancel:
						return;
					case TableSaveModalResultsEnum.Yes:
						Mnu_Save_Click(Mnu_Save, eventArgs);
						if (IsRecordChanged() != 0)
						{
							return;
						}
						break;
					case TableSaveModalResultsEnum.No:
						Changes = 0;
						_udfMan.Changes = false;
						Mnu_New_Click(Mnu_New, eventArgs);
						break;
				}
				// Disabled only after the prompt, so the early returns above never leave the strip
				// disabled; it is re-enabled after the using block.
				ControlEnabled(mbToolBar1.toolStrip_DataControl, false);
				switch (((System.Windows.Forms.ToolStripButton)eventSender).Name)
				{
					case "btnFirst":
						MvTo = DBFunctions.Dbs_Fst_Rcd(dbs, "budget");
						break;
					case "btnPrevious":
						MvTo = DBFunctions.Dbs_Prv_Rcd(dbs, "budget", LstRcd);
						break;
					case "btnLookup":
						MvTo = DBFunctions.Dbs_Wnd_Rcd(Text1[0], "actrec");
						break;
					case "btnNext":
						MvTo = DBFunctions.Dbs_Nxt_Rcd(dbs, "budget", LstRcd);
						break;
					case "btnLast":
						MvTo = DBFunctions.Dbs_Lst_Rcd(dbs, "budget");
						break;
					// Shortcut leaves MvTo at 0, so no record is displayed below.
					case "btnShortcut":
						FormManager.Frm_Sht_Clk(Text1[0], ref Changes);
						break;
				}
				// Only a positive record number leaves field-history mode. The record is
				// redisplayed only if it differs from the current key: with Text1[0] "125", a
				// result of 125 keeps the screen and 130 loads record 130.
				if (MvTo > 0)
				{
					Mnu_ViewFieldHistory.Checked = false;
					IsShowingFieldHistory = false;
					if (MvTo != MBString.Str_Num_Val(Text1[0].Text))
					{
						Dsp_Rcd(dbs, MvTo);
					}
				}
			}
			ControlEnabled(mbToolBar1.toolStrip_DataControl, true);
		}

		private void Btn_Gtx_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Resets the shared global before the grid lookup.
			GlobalConstants.WndSql = "";
			GridManager.Grd_Wnd(Grid1, Text2, ref Changes);
			// Any pending change locks BdgtCombo, the same rule used across these handlers.
			if (IsRecordChanged() != 0)
			{
				BdgtCombo.Enabled = false;
			}
		}

		private void Btn_View_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// The button's Tag, if set, names a security action; a restricted action ends the
			// handler.
			if ((((System.Windows.Forms.Control)eventSender).Tag != null))
			{
				if (FormManager.FormActionRestrictedSecurity(((System.Windows.Forms.Control)eventSender).Tag.ToString()))
				{
					return;
				}
			}

			int Fnd = 0;
			int Lst = 0;
			Lst = GridManager.Fnd_Lst(Grid1);
			// Data rows start at 1, because row 0 is the header. Fnd becomes -1 if any row already
			// has text in column 28.
			for (int I = 1; I <= Lst; I++)
			{
				if (Grid1.get_TextMatrix(I, 28) != "")
				{
					Fnd = -1;
				}
			}
			if (Fnd == -1)
			{
				int WAnswer;
				// Button and icon styles are added into one int style argument.
				WAnswer = (int)MBMessageBox.mbMsgBox("The original budget has already been set for this job and phase." + "\n\n" + "Do you want to continue?", (int)MessageBoxButtons.YesNo + (int)MessageBoxIcon.Question, "");
				if (WAnswer != (int)System.Windows.Forms.DialogResult.Yes)
				{
					return;
				}
			}
			// Copies each row's current values into the original-budget columns: columns 2 to 12
			// move 16 places to the right (column 5 goes to 21), and columns 14 and 15 go to 29
			// and 30. Column 13 is not copied.
			for (int I = 1; I <= Lst; I++)
			{
				Grid1.set_TextMatrix(I, 30, Grid1.get_TextMatrix(I, 15));
				Grid1.set_TextMatrix(I, 29, Grid1.get_TextMatrix(I, 14));
				Grid1.set_TextMatrix(I, 28, Grid1.get_TextMatrix(I, 12));
				Grid1.set_TextMatrix(I, 27, Grid1.get_TextMatrix(I, 11));
				Grid1.set_TextMatrix(I, 26, Grid1.get_TextMatrix(I, 10));
				Grid1.set_TextMatrix(I, 25, Grid1.get_TextMatrix(I, 9));
				Grid1.set_TextMatrix(I, 24, Grid1.get_TextMatrix(I, 8));
				Grid1.set_TextMatrix(I, 23, Grid1.get_TextMatrix(I, 7));
				Grid1.set_TextMatrix(I, 22, Grid1.get_TextMatrix(I, 6));
				Grid1.set_TextMatrix(I, 21, Grid1.get_TextMatrix(I, 5));
				Grid1.set_TextMatrix(I, 20, Grid1.get_TextMatrix(I, 4));
				Grid1.set_TextMatrix(I, 19, Grid1.get_TextMatrix(I, 3));
				Grid1.set_TextMatrix(I, 18, Grid1.get_TextMatrix(I, 2));
			}
			// Changes was just set to -1, so the combo is always locked here.
			Changes = -1;
			if (Changes != 0)
			{
				BdgtCombo.Enabled = false;
			}
			FormManager.Frm_Set_Fcs(Grid1);
		}

		/// <summary>
		/// Any click marks the record changed and locks the combo.
		/// </summary>
		private void Check1_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			Changes = -1;
			if (Changes != 0)
			{
				BdgtCombo.Enabled = false;
			}
		}

		private void Check1_CheckStateChanged(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Forwards to Check1_Click, so a state change made by any means also marks the record
			// changed.
			Check1_Click(eventSender, eventArgs);
		}

		private void Check1_Enter(System.Object eventSender, System.EventArgs eventArgs)
		{
			FormManager.Frm_Cmb_Gfc(Check1);
		}

		private void Check1_KeyDown(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
		{
			int KeyCode = (int)eventArgs.KeyCode;
			int Shift = ((int)eventArgs.KeyData / 0x10000);
			// In field-history mode, F12 on a field with history opens its history keyed by the
			// job text; every key is swallowed either way.
			if ( IsShowingFieldHistory ) {
				if ( ((VbxCheckBox)eventSender).HasChangeHistory && eventArgs.KeyCode == System.Windows.Forms.Keys.F12 ) {
					VbxCheckBox fld = (VbxCheckBox)eventSender;
					UIManagement.RecordHistory.ShowFieldHistory( this.headerHistories, fld.DataField, "Budget", Text1[0].Text, this );
				}
				eventArgs.Handled = true;
				return;
			}
			FormManager.Frm_Chk_Dwn(Check1, KeyCode);

			if ( IsShowingSecurity ) {
				FormManager.UpdateSecurityIndicator( Check1 );
			}
		}

		private void Check1_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
		{
			int KeyAscii = eventArgs.KeyChar;
			FormManager.Frm_Cmb_Prs(ref KeyAscii);
			if ( KeyAscii == 0 ) {
				eventArgs.Handled = true;
			}

			eventArgs.KeyChar = Convert.ToChar(KeyAscii);
		}

		private void Frm6_2_Activated(System.Object eventSender, System.EventArgs eventArgs)
		{
			// SkipActivate at -1 is a one-shot flag: this activation clears it and skips the rest.
			if (GlobalConstants.SkipActivate == -1)
			{
				GlobalConstants.SkipActivate = 0;
				return;
			}

			// Reopens the custom-fields window only when the form is not maximized, UDF data
			// exists and a redisplay was requested. The flag is cleared first so it reopens once.
			if (WindowState != FormWindowState.Maximized && _udfMan.UDFData.Count > 0 && _udfMan.RedisplayCustomFieldEntry)
			{
				_udfMan.RedisplayCustomFieldEntry = false;
				ShowCustomFieldsScreen(false, true);
			}
		}

		// `Frm6_2_Load`: Load event for the form
		private void Frm6_2_Load(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Set before Frm_Frm_Lod and Populate, which both take ThsFle.
			ThsFle = "budget";
			// Redraw stays off for the whole setup and is turned back on near the end.
			Grid1.Redraw = false;
			formBasicCaption = this.Text;
			ConfigureToolBar();

			FormManager.Frm_Frm_Lod(ref Changes, ThsFle, this);
			_udfMan.Populate(ThsFle, MBString.Str_Num_Val(Text1[0].Text));
			FormManager.SetUDFDefaults(_udfMan);

			// Must follow Populate, since it reads the UDFTable that Populate fills.
			_udfMan.IsBoltedEntryScreen = FormManager.IsDockingCustomFieldEntryScreen(_udfMan.UDFTable);
			ImportantNotes.SetFonts();

			// Places Grid2 4 DPI-scaled pixels above Frame_Total and ends Grid1 2 pixels above
			// Grid2. At dpiFactor 1.5 these gaps are 6 and 3 pixels.
			Grid2.Top = Frame_Total.Top - Grid2.Height - (int)(4 * GlobalConstants.dpiFactor);
			Frame1.Top = Grid2.Top;
			Grid1.Height = Grid2.Top - Grid1.Top - (int)(2 * GlobalConstants.dpiFactor);

			FrmSave = GlobalConstants.PmSave;
			mblnHasFormDeleteRights = GlobalConstants.gblnHasDeleteRights;

			// Add blank/none item to combo box
			BdgtCombo.Items.Add("0 - None");
			// The added item is at index 0, which the new record shows.
			BdgtCombo.SelectedIndex = 0;

			// Setup totals grid
			Grid2.FormatString = ">" + Grid1.get_TextMatrix(0, 2) + "|>" + Grid1.get_TextMatrix(0, 3) + "|>" + Grid1.get_TextMatrix(0, 4) + "|>" + Grid1.get_TextMatrix(0, 5) + "|>" + Grid1.get_TextMatrix(0, 6) + "|>" + Grid1.get_TextMatrix(0, 7) + "|>" + Grid1.get_TextMatrix(0, 8) + "|>" + Grid1.get_TextMatrix(0, 9) + "|>" + Grid1.get_TextMatrix(0, 10) + "|>" + Grid1.get_TextMatrix(0, 11) + "|>" + Grid1.get_TextMatrix(0, 12);

			Grid2.set_ColWidth(0, Grid1.get_ColWidth(2));
			Grid2.set_ColWidth(1, Grid1.get_ColWidth(3));
			Grid2.set_ColWidth(2, Grid1.get_ColWidth(4));
			Grid2.set_ColWidth(3, Grid1.get_ColWidth(5));
			Grid2.set_ColWidth(4, Grid1.get_ColWidth(6));
			Grid2.set_ColWidth(5, Grid1.get_ColWidth(7));
			Grid2.set_ColWidth(6, Grid1.get_ColWidth(8));
			Grid2.set_ColWidth(7, Grid1.get_ColWidth(9));
			Grid2.set_ColWidth(8, Grid1.get_ColWidth(10));
			Grid2.set_ColWidth(9, Grid1.get_ColWidth(11));
			Grid2.set_ColWidth(10, Grid1.get_ColWidth(12));

			LoadedFrm = -1;
			Text1[28].Text = "";
			Text1[30].Text = "";

			// show/hide record history menu item
			if (ZalriRix.BusinessLogic.Security.IsUserSupervisor(GlobalConstants.CurUsr) == true)
			{
				Mnu_ViewRecordHistory.Enabled = false;
				Mnu_ViewFieldHistory.Enabled = false;
			}
			else
			{
				MainMenu1.Items.RemoveByKey("Mnu_View");
			}

			Mnu_Export.Enabled = false;
			Mnu_Delete.Enabled = false;
			mbToolBar1.SetCommandButtonEnablement("btnDelete", false);

			// Paired with RemoveMenuItemHandlers in Frm6_2_Closed.
			foreach (ToolStripMenuItem item in MainMenu1.Items)
			{
				AddMenuItemHandlers(item);
			}

			Grid1.Redraw = true;
			// Reset after setup, so the changes made during loading don't count as user edits.
			Changes = 0;
			StatusBar1.Items[1].Text = string.Empty;
			// Lays out the controls once before the default window state is applied.
			Frm6_2_Resize(this, eventArgs);
			WindowState = FormManager.GetDefaultWindowState(this);
		}

		private void Frm6_2_FormClosing(System.Object eventSender, System.Windows.Forms.FormClosingEventArgs eventArgs)
		{
			System.Windows.Forms.CloseReason UnloadMode = eventArgs.CloseReason;

			// Only user, Windows shutdown and Task Manager closes prompt to save; other close
			// reasons skip the prompt.
			if (UnloadMode == System.Windows.Forms.CloseReason.WindowsShutDown || UnloadMode == System.Windows.Forms.CloseReason.UserClosing || UnloadMode == System.Windows.Forms.CloseReason.TaskManagerClosing)
			{
				// Cancel keeps the form open. Yes saves and keeps the form open if changes remain.
				// No falls through and lets the form close without saving.
				switch ((TableSaveModalResultsEnum)FormManager.Frm_Ext_Msg(IsRecordChanged()))
				{
					case TableSaveModalResultsEnum.Cancel:
						eventArgs.Cancel = true;
						return;
					case TableSaveModalResultsEnum.Yes:
						Mnu_Save_Click(Mnu_Save, eventArgs);
						if (IsRecordChanged() != 0)
						{
							eventArgs.Cancel = true;
							return;
						}
						break;
				}
			}
		}

		private void Frm6_2_Resize(System.Object eventSender, System.EventArgs eventArgs)
		{
			mbToolBar1.ResizeJobDataControl();
			// Keeps Check1 40 scaled pixels to the right of the combo.
			Check1.Left = BdgtCombo.Right + (int)(40 * GlobalConstants.dpiFactor);
			Grid1.Redraw = false;

			try
			{
				// A scroll-layout failure is logged and swallowed so the rest of the resize,
				// including restoring Redraw, still runs.
				GridManager.Grd_Scrl(Grid1, Btn_Gtx[1], Text2);
			}
			catch (Exception e)
			{
				Sage.Diagnostics.Log.Exception(e);
			}

			Grid1.Redraw = true;

			_udfMan.IsParentMaximized = (WindowState == FormWindowState.Maximized);
			if (_udfMan.IsBoltedEntryScreen)
			{
				// On maximize, a bolted window is closed and its docking saved. Otherwise it is
				// snapped to the right edge and shrunk to no taller than the form.
				if (WindowState == FormWindowState.Maximized)
				{
					if (customFields != null)
					{
						customFields.Close();
						customFields = null;
						_udfMan.SaveDocking();
					}
				}
				else
				{
					if (customFields != null)
					{
						customFields.Left = Left + Width;
						customFields.Top = Top;
						if (customFields.Height > Height)
						{
							customFields.Height = Height;
						}
					}
				}
			}
			// Rebuilt from the saved caption so the title fits the new width.
			Text = FormManager.GetDynamicWindowTitle(formBasicCaption, Width, Font, ControlBox, MinimizeBox, MaximizeBox);
		}

		private void Frm6_2_Closed(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Detaches the handlers attached at load before the owned objects are disposed.
			foreach (ToolStripMenuItem item in MainMenu1.Items)
			{
				RemoveMenuItemHandlers(item);
			}
			popup.Dispose();
			_dropMan.Dispose();
			FormManager.Frm_Unl_Glb(this);

			if (customFields != null)
			{
				customFields.Close();
				customFields.Dispose();
			}
		}

		private void Frm6_2_LocationChanged(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Ignores moves that happen before loading is finished.
			if (!HasLoaded)
			{
				return;
			}

			if (_udfMan.IsBoltedEntryScreen && customFields != null)
			{
				if (customFields != null)
				{
					if (customFields.Visible)
					{
						// Only a visible window is moved, so it stays attached to the form's right
						// edge.
						customFields.Left = Left + Width;
						customFields.Top = Top;
					}
				}
			}
		}

		private void Grid1_ColumnHeaderDblClick(System.Object eventSender, System.EventArgs eventArgs)
		{
			bool StrtNam = false;
			// Sorts on the clicked column; the multi-selection is cleared afterwards.
			GridManager.Grd_Srt(Grid1, false, ref StrtNam);
			Grid1.ClearMultiSelect();
			Grid1.RepaintCurrentRowAndColumnHeaderCells();
		}

		private void Grid1_DblClick(System.Object eventSender, System.EventArgs eventArgs)
		{
			GridManager.Grd_Dbc(Grid1, Text2);
		}

		[SuppressMessage("Style", "IDE0060:ignored parameter 'eventSender'")]
		private void Grid1_EnterCell(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Records the cell's text on entry; Grid1_LeaveCell compares against it.
			EntDta = Grid1.CtlText;
		}

		private void Grid1_ColResize(System.Object eventSender, System.EventArgs eventArgs)
		{
			GridManager.Grd_Col_Sze(Btn_Gtx[1], Grid1, Text2);
		}

		private void Grid1_MouseDownEvent(System.Object eventSender, System.Windows.Forms.MouseEventArgs eventArgs)
		{
			// popup is passed by ref so the helper can build or replace the context menu.
			GridManager.Grd_Mse_Dwn(eventArgs.Button, ref Mnu_PopUp, Btn_Gtx[1], Grid1, Text2, this, string.Empty, ref TextPop, new Point(eventArgs.X, eventArgs.Y), ref popup);
		}
		private void Grid1_MultiCellSelectionChanged(Object Sender, EventArgs e)
		{
			// Shows the sum of the selected cells in the second status panel.
			StatusBar1.Items[1].Text = Grid1.GetTextForSumOfSelectedCells();
		}

		private void Grid1_Scroll(System.Object eventSender, System.Windows.Forms.ScrollEventArgs eventArgs)
		{
			GridManager.Grd_Scrl(Grid1, Btn_Gtx[1], Text2);
		}

		private void Grid1_Enter(System.Object eventSender, System.EventArgs eventArgs)
		{
			GridManager.Grd_Gfc(Grid1);
		}

		private void Grid1_KeyDownEvent(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
		{
			// F12 on a cell with history matches rows by the cost-code column. The row key is the
			// text before the first '-', trimmed, so "1200 - Framing" gives "1200". The key is
			// handled whether or not any history is found.
			if (eventArgs.KeyCode == System.Windows.Forms.Keys.F12 && Grid1.CurrentCellHasChangeHistory)
			{
				int rowKeyColumn = GridManager.GetColumnNumberOfField(Grid1, "bdglin.cstcde");
				string columnDataField = GridManager.GetFieldOfColumnNumber(Grid1, Grid1.Col);
				List<UIManagement.FieldChange> fields = gridHistories.FindAll(x => x.RecordKey == Grid1.get_TextMatrix(Grid1.Row, rowKeyColumn).Split('-')[0].Trim() && x.DataField == columnDataField);

				if (fields.Count > 0)
				{
					decimal JbKY = MBString.Str_Num_Val(Text1[0].Text);
					UIManagement.RecordHistory.ShowFieldHistory(fields, fields[0].DataField, "Cost Code", Grid1.get_TextMatrix(Grid1.Row, rowKeyColumn), string.Empty, this);
				}
				eventArgs.Handled = true;
				return;
			}
			else
			{
				using Connection dbs = DatabaseConnection.singleton.Database.CreateConnection();
				int Lst = 0;
				GridManager.Grd_Dwn_Spc(ref EntDta, Grid1, eventArgs.KeyCode, eventArgs.Modifiers);
				// F8 opens the pick list only for a single-cell selection; with a range selected,
				// the key goes to Grd_Dwn instead.
				if (eventArgs.KeyCode == System.Windows.Forms.Keys.F8 && Grid1.Col == Grid1.ColSel && Grid1.Row == Grid1.RowSel)
				{
					Pick_List(dbs);
				}
				else
				{
					GridManager.Grd_Dwn(ref Lst, 0, ref Changes, Grid1, Text2, eventArgs.KeyCode, eventArgs.Modifiers, Btn_Gtx[1]);

					if (IsShowingSecurity)
					{
						FormManager.UpdateSecurityIndicator(Grid1);
					}
				}

				if (IsRecordChanged() != 0)
				{
					BdgtCombo.Enabled = false;
				}

				// Because && binds tighter than ||, this matches Delete alone or Ctrl+X, both of
				// which can clear cells before Dsp_Ttl runs.
				if ((eventArgs.KeyCode == System.Windows.Forms.Keys.Delete) || (((eventArgs.Modifiers == System.Windows.Forms.Keys.Control))) && ((eventArgs.KeyCode == System.Windows.Forms.Keys.X)))
				{
					Dsp_Ttl(dbs);
				}
			}
		}

		// `Grid1_KeyPressEvent`: Process key presses on the grid
		private void Grid1_KeyPressEvent(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
		{
			int KeyAscii = eventArgs.KeyChar;
			// The helper may edit KeyAscii and Changes; the combo lock follows any resulting
			// change.
			GridManager.Grd_Prs(ref KeyAscii, Grid1, Text2, ref Changes, Btn_Gtx[1]);

			if (IsRecordChanged() != 0)
			{
				BdgtCombo.Enabled = false;
			}
		}

		// `Grid1_LeaveCell`: Eval and display bits as cells are left
		private void Grid1_LeaveCell(System.Object eventSender, System.EventArgs eventArgs)
		{
			// For column 1, a changed value above 0 is looked up as a "cstcde" recnum and the
			// result written to column 13. A zero or non-numeric value does nothing. Any other
			// column that changed calls Dsp_Ttl.
			string Rcd = string.Empty;
			GridManager.Grd_Lvc(Grid1);
			int Col = Grid1.Col;
			using (Connection dbs = DatabaseConnection.singleton.Database.CreateConnection())
			{
				// If changed to primary column, update description
				if (Col == 1)
				{
					if (Grid1.CtlText != EntDta)
					{
						if (MBString.Str_Num_Val(Grid1.CtlText) > 0)
						{
							Rcd = MBString.Str_Num_Val(Grid1.CtlText).ToString();
							Grid1.set_TextMatrix(Grid1.Row, 13, MiddleMan.GetField(dbs, "cstcde", "untdsc", Rcd, "recnum"));
							Dsp_Ttl(dbs);
						}
					}
				}
				else
				{
					// Calculate totals if keys do not match
					if (Grid1.CtlText != EntDta)
					{
						Dsp_Ttl(dbs);
					}
				}
			}
			// Refreshed after the checks, so the next leave compares against the value just
			// accepted.
			EntDta = Grid1.CtlText;
		}

		private void Grid1_Leave(System.Object eventSender, System.EventArgs eventArgs)
		{
			GridManager.Grd_Lfc(Grid1, Text2, Btn_Gtx[1]);
		}

		private void Grid1_RowColChange(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Text1[0].Enabled is passed to the helper on each row or column change.
			GridManager.Grd_Chg(Btn_Gtx[1], Text2, Grid1, Text1[0].Enabled);
			// Kept in step with Grid1_MultiCellSelectionChanged so the status panel shows the
			// current selection's sum.
			StatusBar1.Items[1].Text = Grid1.GetTextForSumOfSelectedCells();
			if (IsRecordChanged() != 0)
			{
				BdgtCombo.Enabled = false;
			}
		}

		// `mnu_Context_Click`: Event handler for context sensitive help menu option
		public void mnu_Context_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// The help manager is disposed as soon as the topic for HelpContextID has been shown.
			using (var Help = new HelpManager( HelpSystem.RalviZo, MasterBuilder.AppInit.GateKeeper.GetProductEdition() ) )
			{
				Help.ShowHelp( HelpContextID );
			}
		}

		#endregion
	}
}
