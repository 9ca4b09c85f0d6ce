/*
 * Edits proposal records in the "propsl" table through a Windows Forms screen: Grid1 holds the
 * line items of one job and phase, Grid2 mirrors Grid1's columns 4–13, and BdgtCombo picks the
 * phase. Toolbar buttons are wired in ConfigureToolBar to Btn_Cmd_Click and Btn_Dta_Click, which
 * dispatch to the menu handlers, New_Rcd, or record navigation ending in Dsp_Rcd. The Changes
 * field is shared by every editing handler: they set it to -1, and New_Rcd and Btn_Dta_Click first
 * ask through Frm_Ext_Msg whether to save, discard or cancel. Frm6_9_Load must run before the
 * combo does anything, because BdgtCombo_Click is ignored until LoadedFrm is -1.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using ZalriRix.MasterBuilder;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.StringUtilities;
using ZalriRix.Messaging;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using NorveTor.SQL;

namespace ZalriRix.MasterBuilder.Forms.ProjectManagement
{
	internal partial class Frm6_9 : ZalriRix.MasterBuilder.CodePort.Controls.VbxForm
	{
		private bool TextPop;
		private int Display;
		private int LstFcs;
		/// <summary>
		/// Dirty flag used across the form: editing handlers set it to -1, load and the discard
		/// path in Btn_Dta_Click reset it to 0.
		/// </summary>
		private int Changes;
		private decimal PrvRcd;
		/// <summary>
		/// When -1, BdgtCombo_Click enables all three import menu items whatever the grid holds.
		/// </summary>
		private int NoProp;
		/// <summary>
		/// Set to -1 at the end of Frm6_9_Load; BdgtCombo_Click does nothing until then, so
		/// selecting the default combo item during load loads no lines.
		/// </summary>
		private int LoadedFrm;
		private int LckEdt;
		/// <summary>
		/// Parsed from the first two comma-separated fields of Grid1.UserTag1 in Frm6_9_Load,
		/// before that tag is rewritten by Grd_View_Upd.
		/// </summary>
		private int Col1Width;
		private int Col2Width;
		private int FrmSave;
		private bool mblnHasFormDeleteRights;
		private bool focusOnImportantNotes;
		/// <summary>
		/// Reset to 0 in New_Rcd along with the other per-record state.
		/// </summary>
		private decimal lastInactiveJobWarned;

		private bool isInitializingComponent;
		private bool isDisplayingRecord;

		/// <summary>
		/// Win32 mouse_event synthesizes mouse input; the MOUSEEVENTF constants below are its flag
		/// values and can be OR-ed together.
		/// </summary>
		[DllImport("user32.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
		public static extern void mouse_event(uint dwFlags, uint dx, uint dy, uint cButtons, uint dwExtraInfo);
		private const int MOUSEEVENTF_LEFTDOWN = 0x02;
		private const int MOUSEEVENTF_LEFTUP = 0x04;
		private const int MOUSEEVENTF_RIGHTDOWN = 0x08;
		private const int MOUSEEVENTF_RIGHTUP = 0x10;
		private const int WM_PARENTNOTIFY = 0x0210;
		private const int WM_LBUTTONDOWN = 0x0201;

		/// <summary>
		/// Once set, Btn_Cmd_Click still advances focus but returns before dispatching any command.
		/// </summary>
		private bool skipBtnCmd = false;

		#region "Upgrade Support "
		private static Frm6_9 m_vb6FormDefInstance;

		private static bool m_InitializingDefInstance;
		#endregion 
		#region "Windows Form Designer generated code "
		private System.ComponentModel.IContainer components;
		public System.Windows.Forms.ToolTip ToolTip1;
		public System.Windows.Forms.ToolStripMenuItem Mnu_New;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Save;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Recall;
		public System.Windows.Forms.ToolStripSeparator Mnu_FileSep;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Count;
		public System.Windows.Forms.ToolStripSeparator Mnu_FileSep2;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Print;
		public System.Windows.Forms.ToolStripMenuItem Mnu_File;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Delete;
		public System.Windows.Forms.ToolStripSeparator Mnu_EditSep;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Notes;
		public System.Windows.Forms.ToolStripSeparator Mnu_EditSep2;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Undo;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Edit;
		public System.Windows.Forms.ToolStripMenuItem Mnu_CostCdeRecap;
		public System.Windows.Forms.ToolStripMenuItem Mnu_BidItmRecap;
		public System.Windows.Forms.ToolStripMenuItem Mnu_PhaseRecap;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Recap;
		public System.Windows.Forms.ToolStripSeparator Mnu_OptSep;
		private System.Windows.Forms.ToolStripMenuItem _Mnu_Round_0;
		private System.Windows.Forms.ToolStripMenuItem _Mnu_Round_1;
		private System.Windows.Forms.ToolStripMenuItem _Mnu_Round_2;
		public System.Windows.Forms.ToolStripMenuItem Mnu_RoundUp;
		public System.Windows.Forms.ToolStripSeparator Mnu_OptSep3;
		public System.Windows.Forms.ToolStripMenuItem Mnu_ImpBudget;
		public System.Windows.Forms.ToolStripSeparator Mnu_Sep2;
		public System.Windows.Forms.ToolStripMenuItem Mnu_ImpPro;
		public System.Windows.Forms.ToolStripMenuItem Mnu_ImpGrd;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Import;
		public System.Windows.Forms.ToolStripMenuItem Mnu_ExpPro;
		public System.Windows.Forms.ToolStripMenuItem Mnu_ExpGrd;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Export;
		public System.Windows.Forms.ToolStripSeparator Mnu_OptSep1;
		public System.Windows.Forms.ToolStripMenuItem Mnu_SetProposal;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Options;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Context;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Help;
		private System.Windows.Forms.ToolStripMenuItem _Mnu_Pop_0;
		public System.Windows.Forms.ToolStripMenuItem Mnu_PopUp;
		public System.Windows.Forms.MenuStrip MainMenu1;
		private System.Windows.Forms.Button _Btn_Gtx_1;
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox Text2;
		public ZalriRix.MasterBuilder.UIManagement.MBGrid Grid1;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_0;
		public System.Windows.Forms.Label Label2;
		public System.Windows.Forms.Label Label3;
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxPanel Frame2;
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox Check1;
		private System.Windows.Forms.RadioButton _Option1_1;
		private System.Windows.Forms.RadioButton _Option1_0;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_33;
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox BdgtCombo;
		private System.Windows.Forms.Button _Btn_View_1;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_28;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_30;
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxPanel Frame_Total;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox _Hotlist_3;
		public ZalriRix.MasterBuilder.UIManagement.MBGrid Grid2;
		public System.Windows.Forms.StatusStrip StatusBar1;
		private System.Windows.Forms.ToolStripStatusLabel StatuBar1;
		private System.Windows.Forms.ToolStripMenuItem Mnu_Attachments;
		public MBToolBar mbToolBar1;
		private System.Windows.Forms.Panel pnlOptionButtons;
		private ToolStripSeparator toolStripSeparator1;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Exit;
		private ToolStripMenuItem Mnu_View;
		private ToolStripMenuItem Mnu_ViewRecordHistory;
		private ToolStripMenuItem Mnu_ViewFieldHistory;
		private ToolStripMenuItem Mnu_UserDefinedFields;
		private ToolStripStatusLabel toolStripStatusLabel_GridSum;
		private ToolStripSeparator toolStripSeparator2;
		private ToolStripMenuItem Mnu_ViewSecurity;
		private ToolStripMenuItem Mnu_SavePrint;
		public AlertNotes ImportantNotes;
		#endregion
		/// <summary>
		/// Asks about unsaved work first: a result of 2 aborts, 6 saves and aborts if the record is
		/// still changed after the save, and any other result clears the form without saving.
		/// </summary>
		void New_Rcd()
		{
			switch (ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Ext_Msg(IsRecordChanged()))
			{
				case 2 : 
					return;
				case 6 : 
					Mnu_Save_Click(Mnu_Save, new System.EventArgs());
					if (IsRecordChanged() != 0)
					{
						return;
					}
					break;
			}

			// Redraw is off while the form and grid are cleared so the grid repaints once at the
			// end.
			Grid1.Redraw = false;
			FormManager.Frm_Clr_Frm(this, ref Changes);
			_dropMan.ClearAll();

			GridManager.Grd_Clr_New(Btn_Gtx[1], Grid1);
			Grid1.Redraw = true;
			Grid1.CtlEnabled = false;
			Text1[30].Text = "";
			Option1[0].Enabled = true;
			Option1[1].Enabled = true;
			ChangePhs = "";
			LckEdt = 0;
			// The phase combo always returns to the single "0 - None" entry and stays disabled
			// until a record supplies its phases.
			BdgtCombo.Items.Clear();
			BdgtCombo.Items.Add("0 - None");
			BdgtCombo.SelectedIndex = 0;
			BdgtCombo.Enabled = false;
			// Field history belongs to the displayed record, so the list and the history-view
			// state are cleared together.
			headerHistories = new List<FieldChange>();
			Mnu_ViewFieldHistory.Checked = false;
            Mnu_ViewRecordHistory.Enabled = false;
            Mnu_ViewFieldHistory.Enabled = false;
			IsShowingFieldHistory = false;
			ImportantNotes.SetFonts();
			// Custom fields are cleared, then refreshed and given their defaults; a docked
			// custom-field screen is then shown for the blank record.
			_udfMan.ClearData();
			RefreshCustomFields();
			FormManager.SetUDFDefaults(_udfMan);
			if (_udfMan.IsBoltedEntryScreen)
			{
				ShowCustomFieldsScreen(true, true);
			}

			// Ensure appropriate menu commands are enabled (WI-R-641).
			Mnu_Import.Enabled = true;
			Mnu_ImpBudget.Enabled = true;
			Mnu_Export.Enabled = false;
			Mnu_Delete.Enabled = false;
			mbToolBar1.SetCommandButtonEnablement("btnDelete", false);
			mbToolBar1.SetDataLookupButtonEnablement(true);
			// Grid2 is cleared and its two row labels blanked so no totals of the previous record
			// remain.
			GridManager.Clr_Grd(Grid2);
			Grid2.set_TextMatrix(1, 0, "");
			Grid2.set_TextMatrix(2, 0, "");
			EntDta = "";
			lastInactiveJobWarned = 0;
		}
		/// <summary>
		/// Loads the lines of the selected phase for the current job into Grid1, refreshes the
		/// totals, and sets the import menus from the result.
		/// </summary>
		private void BdgtCombo_Click(Object eventSender, EventArgs eventArgs)
		{
			int Phz = 0;
			string Hld = String.Empty;
			string phz = String.Empty;
			string rslt = String.Empty;
			string FldLst = String.Empty;
			if (BdgtCombo.Text != "" && LoadedFrm == -1 && Display == 0)
			{
				using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
				{
					// Adds the line number in front of the columns listed in Grid1.Tag; a tag
					// starting with a comma, such as ",cstcde", would give
					// "prplin.linnum,,cstcde", which the Replace turns into
					// "prplin.linnum,cstcde".
					FldLst = ("prplin.linnum," + Grid1.Tag.ToString()).Replace(",,", ",");
					rslt = MBString.Str_Num_Val(Text1[0].Text).ToString();
					// A job number that evaluates to 0 or less loads nothing and leaves the grids
					// untouched.
					if (MBString.Str_Num_Val(rslt) > 0)
					{
						Grid1.Redraw = false; 
						Grid2.Redraw = false;
						GlobalConstants.JobAct = rslt;
						// Only the leading number of the combo text is used, so "3 - Site Work"
						// queries phsnum = 3.
						phz = MBString.Str_Num_Val(BdgtCombo.Text).ToString();
						Hld = "Select " + FldLst + " from prplin where recnum = " + MBString.Str_Num_Val(Text1[0].Text) + " and phsnum = " + phz + " order by prplin.linnum";
						Phz = DBFunctions.ReadGrid(connection, Hld, FldLst, Grid1, Text2);
						// Each operand is 0 or -1, or the raw ReadGrid result, so the bitwise AND
						// is nonzero only when ReadGrid returned nonzero, Option1[1] is checked
						// and cell (1,1) is empty; e.g. -1 & -1 & -1 = -1. The grid must also hold
						// at least one line before the placeholder is written.
						if ((Phz & (Option1[1].Checked ? -1 : 0) & (Grid1.get_TextMatrix(1, 1) == "" ? -1 : 0)) != 0 && GridManager.Fnd_Lst(Grid1) > 0)
						{
							Grid1.set_TextMatrix(1, 1, "0 - None");
						}
						Dsp_Ttl(connection);

						Grid1.Redraw = true; 
						Grid2.Redraw = true;
						// Lets the grids repaint after Redraw is switched back on, before the
						// menus are updated.
						Application.DoEvents();
						if (NoProp == -1)
						{
							Mnu_Import.Enabled = true;
							Mnu_ImpPro.Enabled = true;
							Mnu_ImpBudget.Enabled = true;
						}
						else if (GridManager.Fnd_Lst(Grid1) != 0)
						{
							Mnu_Import.Enabled = false;
						}
						else
						{
							Mnu_Import.Enabled = true;
							Mnu_ImpPro.Enabled = false;
							Mnu_ImpBudget.Enabled = false;
						}
					}
				}
			}
		}
		private void BdgtCombo_SelectedIndexChanged(Object eventSender, EventArgs eventArgs)
		{
			BdgtCombo_Click(eventSender, eventArgs);
		}
		private void BdgtCombo_Enter(Object eventSender, EventArgs eventArgs)
		{
			FormManager.Frm_Cmb_Gfc(BdgtCombo);
			// While the record is marked changed, the phase number shown on entry is stored in
			// ChangePhs.
			if (Changes == -1)
			{
				ChangePhs = MBString.Str_Num_Val(BdgtCombo.Text).ToString();
			}
		}
		private void BdgtCombo_KeyDown(Object eventSender, KeyEventArgs eventArgs)
		{
			// In field-history view every key is swallowed; in security view only F7 reaches the
			// combo handler, after which the security indicator is refreshed.
			if (IsShowingFieldHistory)
			{
				eventArgs.Handled = true;
				return;
			}
			if (IsShowingSecurity && eventArgs.KeyCode != Keys.F7)
			{
				eventArgs.Handled = true;
				return;
			}
			int KeyCode = (int) eventArgs.KeyCode;
			FormManager.Frm_Cmb_Dwn(BdgtCombo, ref KeyCode);
			if (IsShowingSecurity)
			{
				FormManager.UpdateSecurityIndicator(BdgtCombo);
			}
		}
		private void BdgtCombo_KeyPress(Object eventSender, KeyPressEventArgs eventArgs)
		{
			int KeyAscii = eventArgs.KeyChar;
			FormManager.Frm_Cmb_Prs(ref KeyAscii);
			// Frm_Cmb_Prs may set the character to 0, which is reported as handled so the key is
			// suppressed.
			if (KeyAscii == 0)
			{
				eventArgs.Handled = true;
			}
			eventArgs.KeyChar = (char) KeyAscii;
		}

		/// <summary>
		/// Arranges the toolbar for this form: Save and Print after Save, Delete and User Defined
		/// Fields before Attachments, with the cut/copy/paste set and Find removed.
		/// </summary>
		private void ConfigureToolBar()
		{
			// Set the tab order explicitly 
			Text1[0].TabIndex = 0;
			mbToolBar1.ShowJobDataControl(Text1[0]);
			mbToolBar1.AddCommandButton(MBToolBar.CommandButton.SaveAndPrint, "btnSave", MBToolBar.InsertRelation.InsertAfter, false);
			mbToolBar1.AddCommandButton(MBToolBar.CommandButton.Delete, "btnAttachments", MBToolBar.InsertRelation.InsertBefore, true);
			mbToolBar1.AddCommandButton(MBToolBar.CommandButton.UserDefinedFields, "btnAttachments", MBToolBar.InsertRelation.InsertBefore, false);
			mbToolBar1.RemoveButtonSet_CutCopyPaste();
			mbToolBar1.RemoveCommandButton("btnFind", false);
			// Need to use our click handler rather than the global one
			foreach (ToolStripItem button in mbToolBar1.toolStrip_DataControl.Items)
			{
				if (button is ToolStripButton)
					button.Click += new System.EventHandler(this.Btn_Dta_Click);
			}
			foreach (ToolStripItem button in mbToolBar1.toolStrip_CommandButtons.Items)
			{
				if (button is ToolStripButton)
					button.Click += new System.EventHandler(this.Btn_Cmd_Click);
			}
		}

		private void Btn_Cmd_Click(Object eventSender, System.EventArgs eventArgs)
		{
			// Focus is moved to the next tab stop before the skip check, so it happens even when
			// the command is skipped.
			FormManager.Frm_Nxt_Tab(this);
			if (skipBtnCmd) return;

			// Dispatch is by button name; a name not listed here does nothing.
			switch (((ToolStripButton)eventSender).Name)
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
			if (_udfMan.IsBoltedEntryScreen) // Part of the fix for bug 3101.
				skipBtnCmd = true;
		}

		private void Btn_Dta_Click(Object eventSender, System.EventArgs eventArgs)
		{
			// One connection serves both the navigation lookup and the display of the found
			// record.
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				decimal RcdNum;
				RcdNum = 0;
				// Results 2 and 6 return before the toolbar is disabled, so an abort never leaves
				// it disabled; 7 discards edits by clearing both dirty flags and starting a new
				// record.
				switch (FormManager.Frm_Ext_Msg(IsRecordChanged()))
				{
					case 2 : 
						return;
					case 6 : 
						Mnu_Save_Click(Mnu_Save, eventArgs);
						if (IsRecordChanged() != 0)
						{
							return;
						}
						break;
					case 7 : 
						Changes = 0;
						_udfMan.Changes = false;
						Mnu_New_Click(Mnu_New, eventArgs);
						break;
				}
				// The navigation strip stays disabled while the record is located and displayed.
				ControlEnabled(mbToolBar1.toolStrip_DataControl, false);

				switch (((ToolStripButton)eventSender).Name)
				{
					case "btnFirst" : 
						RcdNum = DBFunctions.Dbs_Fst_Rcd(connection, "propsl");
						break;
					case "btnPrevious" : 
						// Previous and Next step relative to LstRcd, not to the job number typed
						// in Text1[0].
						RcdNum = DBFunctions.Dbs_Prv_Rcd(connection, "propsl", LstRcd);
						break;
					case "btnLookup" : 
						RcdNum = DBFunctions.Dbs_Wnd_Rcd(Text1[0], "actrec");
						break;
					case "btnNext" : 
						RcdNum = DBFunctions.Dbs_Nxt_Rcd(connection, "propsl", LstRcd);
						break;
					case "btnLast" : 
						RcdNum = DBFunctions.Dbs_Lst_Rcd(connection, "propsl");
						break;
					// The shortcut path leaves RcdNum at 0, so nothing is displayed here.
					case "btnShortcut" : 
						FormManager.Frm_Sht_Clk(Text1[0], ref Changes);
						break;
				}

				// Any found record leaves field-history view, but Dsp_Rcd runs only when it
				// differs from the job already shown; e.g. pressing First while record 1 is
				// displayed reloads nothing.
				if (RcdNum > 0)
				{
					Mnu_ViewFieldHistory.Checked = false;
					IsShowingFieldHistory = false;
					if (RcdNum != MBString.Str_Num_Val(Text1[0].Text))
					{
						Dsp_Rcd(connection, RcdNum);
					}
				}
				ControlEnabled(mbToolBar1.toolStrip_DataControl, true);

				FormManager.Frm_Set_Fcs(Grid1);
			}
		}
		/// <summary>
		/// Opens a lookup for the current grid cell; in column 1 the lookup is limited to the
		/// current job, e.g. "recnum = 125" for job 125.
		/// </summary>
		private void Btn_Gtx_Click(Object eventSender, EventArgs eventArgs)
		{
			if (Grid1.Col == 1)
			{
				GlobalConstants.JobAct = MBString.Str_Num_Val(Text1[0].Text).ToString();
				// The job number evaluated to 0, so no job is selected and focus returns to the
				// job field.
				if (GlobalConstants.JobAct == "0")
				{
					MBMessageBox.mbMsgBox("You need to first select a job.");
					FormManager.Frm_Set_Fcs(Text1[0]);
					return;
				}
				GlobalConstants.WndSql = "recnum = " + GlobalConstants.JobAct + "";
				GlobalConstants.WndSrc = 1;
			}
			else
			{
				GlobalConstants.WndSql = "";
			}

			// Grd_Wnd receives Changes by reference, so a pick can mark the record changed, and
			// the phase combo is then locked.
			GridManager.Grd_Wnd(Grid1, Text2, ref Changes);

			if (IsRecordChanged() != 0)
				BdgtCombo.Enabled = false;
		}
		private void Btn_View_Click(Object eventSender, EventArgs eventArgs)
		{
			// A button with a Tag is checked against form-action security first and does nothing
			// if restricted.
			if (((Control) eventSender).Tag != null)
			{
				if (FormManager.FormActionRestrictedSecurity(((Control) eventSender).Tag.ToString()))
				{
					return;
				}
			}

			int Cur = 0;
			int LstLn = 0;
			LstLn = GridManager.Fnd_Lst(Grid1);

			// Any line with a value in column 25 means the original proposal is already stored,
			// and the user must confirm before it is overwritten.
			for (int Ln = 1; Ln <= LstLn; Ln++)
			{
				if (Grid1.get_TextMatrix(Ln, 25) != "")
				{
					Cur = -1;
				}
			}
			if (Cur == -1)
			{
				if (MBMessageBox.mbMsgBox("The original proposal has already been set for this job and phase.\n\nDo you want to continue?", 36, "") != MBMessageBox.mbYes)
				{
					return;
				}
			}
			// Copies columns 4–13 of each line into columns 16–25, twelve columns to the right:
			// column 4 goes to 16 and column 13 to 25.
			for (int Ln = 1; Ln <= LstLn; Ln++)
			{
				Grid1.set_TextMatrix(Ln, 25, Grid1.get_TextMatrix(Ln, 13));
				Grid1.set_TextMatrix(Ln, 24, Grid1.get_TextMatrix(Ln, 12));
				Grid1.set_TextMatrix(Ln, 23, Grid1.get_TextMatrix(Ln, 11));
				Grid1.set_TextMatrix(Ln, 22, Grid1.get_TextMatrix(Ln, 10));
				Grid1.set_TextMatrix(Ln, 21, Grid1.get_TextMatrix(Ln, 9));
				Grid1.set_TextMatrix(Ln, 20, Grid1.get_TextMatrix(Ln, 8));
				Grid1.set_TextMatrix(Ln, 19, Grid1.get_TextMatrix(Ln, 7));
				Grid1.set_TextMatrix(Ln, 18, Grid1.get_TextMatrix(Ln, 6));
				Grid1.set_TextMatrix(Ln, 17, Grid1.get_TextMatrix(Ln, 5));
				Grid1.set_TextMatrix(Ln, 16, Grid1.get_TextMatrix(Ln, 4));
			}
			// Marks the record changed and locks the phase combo so the phase cannot be switched
			// with unsaved copied values.
			Changes = -1;
			if (Changes != 0)
				BdgtCombo.Enabled = false;
			FormManager.Frm_Set_Fcs(Grid1);
		}
		private void Check1_Click(Object eventSender, EventArgs eventArgs)
		{
			Changes = -1;
			if (Changes != 0)
			{
				BdgtCombo.Enabled = false;
			}
		}
		/// <summary>
		/// Both the click and the check-state change route to the same handler, marking the record
		/// changed.
		/// </summary>
		private void Check1_CheckStateChanged(Object eventSender, EventArgs eventArgs)
		{
			Check1_Click(eventSender, eventArgs);
		}
		private void Check1_Enter(Object eventSender, EventArgs eventArgs)
		{
			FormManager.Frm_Cmb_Gfc(Check1);
		}
		private void Check1_KeyDown(Object eventSender, KeyEventArgs eventArgs)
		{
			int KeyCode = (int)eventArgs.KeyCode;
			// In field-history view only F12 acts, showing the history of this check box when it
			// has one; every key is swallowed.
			if (IsShowingFieldHistory)
			{
				if (((VbxCheckBox)eventSender).HasChangeHistory && eventArgs.KeyCode == Keys.F12)
				{
					VbxCheckBox chk = (VbxCheckBox)eventSender;
					RecordHistory.ShowFieldHistory(headerHistories, chk.DataField, "Proposal", Text1[0].Text, this);
				}
				eventArgs.Handled = true;
				return;
			}
			FormManager.Frm_Chk_Dwn(Check1, KeyCode);
			if (IsShowingSecurity)
			{
				FormManager.UpdateSecurityIndicator(Check1);
			}
		}
		private void Check1_KeyPress(Object eventSender, KeyPressEventArgs eventArgs)
		{
			int KeyAscii = eventArgs.KeyChar;
			FormManager.Frm_Cmb_Prs(ref KeyAscii);
			if (KeyAscii == 0)
			{
				eventArgs.Handled = true;
			}
			eventArgs.KeyChar = (char) KeyAscii;
		}
		private void Frm6_9_Activated(Object eventSender, EventArgs eventArgs)
		{
			// A SkipActivate of -1 suppresses one activation and is reset so the next one is
			// handled.
			if (GlobalConstants.SkipActivate == -1)
			{
				GlobalConstants.SkipActivate = 0;
				return;
			}
			if (WindowState != FormWindowState.Maximized)
			{
				// Unless maximized, a pending request to redisplay the custom-field entry is
				// consumed and the entry screen shown.
				if(_udfMan.UDFData.Count > 0 && _udfMan.RedisplayCustomFieldEntry )
				{
					_udfMan.RedisplayCustomFieldEntry = false;
					ShowCustomFieldsScreen(false, true);
				}
			}
		}
		private void Frm6_9_Load(Object eventSender, EventArgs eventArgs)
		{
			Grid1.Redraw = false;
			Grid2.Redraw = false;

			// ThsFle must be set before Frm_Frm_Lod and the custom-field populate below, which
			// both receive it.
			ThsFle = "propsl";
			formBasicCaption = Text;
			ConfigureToolBar();
			FormManager.Frm_Frm_Lod(ref Changes, ThsFle, this);
			ImportantNotes.SetFonts();

			_udfMan.Populate(ThsFle, MBString.Str_Num_Val(Text1[0].Text));
			FormManager.SetUDFDefaults(_udfMan);
			_udfMan.IsBoltedEntryScreen = FormManager.IsDockingCustomFieldEntryScreen(_udfMan.UDFTable);

			// Grid2 may be tooo low due to shortened Gird1 size on import
			Grid2.Top = Frame_Total.Top - Grid2.Height - (int) (4 * GlobalConstants.dpiFactor);
			Frame2.Top = Grid2.Top;
			Grid1.Height = Grid2.Top - Grid1.Top - (int) (2 * GlobalConstants.dpiFactor);

			FrmSave = GlobalConstants.PmSave;
			mblnHasFormDeleteRights = GlobalConstants.gblnHasDeleteRights;
			BdgtCombo.Items.Add("0 - None");
			BdgtCombo.SelectedIndex = 0;
			// Read before the Option1 branch below rewrites Grid1.UserTag1 through Grd_View_Upd.
			Col1Width = int.Parse(MBString.Str_Mid_Str(1, Grid1.UserTag1, ","));
			Col2Width = int.Parse(MBString.Str_Mid_Str(2, Grid1.UserTag1, ","));
			// Grid2's headers are Grid1's header cells 4–13, each prefixed with ">" and separated
			// by "|", and the widths below copy Grid1's, so Grid2 column n lines up under Grid1
			// column n + 4.
			Grid2.FormatString = ">" + Grid1.get_TextMatrix(0, 4) + "|>" + Grid1.get_TextMatrix(0, 5) + "|>" + 
				Grid1.get_TextMatrix(0, 6) + "|>" + Grid1.get_TextMatrix(0, 7) + "|>" + Grid1.get_TextMatrix(0, 8) + 
				"|>" + Grid1.get_TextMatrix(0, 9) + "|>" + Grid1.get_TextMatrix(0, 10) + "|>" + Grid1.get_TextMatrix(0, 11) + 
				"|>" + Grid1.get_TextMatrix(0, 12) + "|>" + Grid1.get_TextMatrix(0, 13);
			Grid2.set_ColWidth(0, Grid1.get_ColWidth(4));
			Grid2.set_ColWidth(1, Grid1.get_ColWidth(5));
			Grid2.set_ColWidth(2, Grid1.get_ColWidth(6));
			Grid2.set_ColWidth(3, Grid1.get_ColWidth(7));
			Grid2.set_ColWidth(4, Grid1.get_ColWidth(8));
			Grid2.set_ColWidth(5, Grid1.get_ColWidth(9));
			Grid2.set_ColWidth(6, Grid1.get_ColWidth(10));
			Grid2.set_ColWidth(7, Grid1.get_ColWidth(11));
			Grid2.set_ColWidth(8, Grid1.get_ColWidth(12));
            Grid2.set_ColWidth(9, Grid1.get_ColWidth(13));

			// From here on BdgtCombo_Click is allowed to load lines.
			LoadedFrm = -1;
			Text1[28].Text = "";
			Text1[30].Text = "";

			bool switched;
			switched = Option1[0].Checked;
			// Hides column 1 or column 2 of Grid1 depending on which option button is checked, and
			// stores the updated view settings back in UserTag1.
			if (switched)
			{
				Grid1.set_ColWidth(1, 0);
				Grid1.UserTag1 = GridManager.Grd_View_Upd(Grid1, "1", "-1");
			}
			else
			{
				Grid1.set_ColWidth(2, 0);
				Grid1.UserTag1 = GridManager.Grd_View_Upd(Grid1, "2", "-1");
			}
			Mnu_Export.Enabled = false;
			Mnu_Delete.Enabled = false;
			mbToolBar1.SetCommandButtonEnablement("btnDelete", false);
			// Supervisors keep the View menu with its history items disabled; all other users lose
			// the View menu entirely.
			if (Security.IsUserSupervisor(GlobalConstants.CurUsr))
			{
                Mnu_ViewRecordHistory.Enabled = false;
                Mnu_ViewFieldHistory.Enabled = false;
			}
			else
			{
				MainMenu1.Items.RemoveByKey("Mnu_View");
			}
			// Handlers are attached to the remaining top-level menu items, after the View menu may
			// have been removed.
			foreach(ToolStripMenuItem menuItem in MainMenu1.Items)
			{
				AddMenuItemHandlers(menuItem);
			}
			Grid1.Redraw = true;
			Grid2.Redraw = true;
			// Reset after setup, so the form opens unchanged even if loading fired change
			// handlers.
			Changes = 0;
			Grid1.CtlEnabled = false;

			StatusBar1.Items[1].Text = string.Empty;

			// Runs the resize logic once so the layout matches the size before the default window
			// state is applied.
			Frm6_9_Resize(this, eventArgs);
			WindowState = FormManager.GetDefaultWindowState(this);
		}
		/// <summary>
		/// Runs the transaction overload inside a new transaction and commits it; if that overload
		/// throws, Commit is skipped and the using block disposes the transaction.
		/// </summary>
		private void Dsp_Ttl(Connection connection)
		{
			using (Transaction transaction = connection.BeginTransaction())
			{
				Dsp_Ttl(transaction);
				transaction.Commit();
			}
		}
	} // Class End
} //Namespace End
