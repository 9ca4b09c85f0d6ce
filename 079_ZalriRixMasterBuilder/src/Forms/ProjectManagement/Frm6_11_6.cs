/*
 * Runs a record-entry form for one header record (table named by ThsFle) plus four child grids,
 * which are loaded from the fdrpln, fdrpsb, fdrpeq and fdrpun tables by the header's recnum.
 * Toolbar data buttons move between records through the DBFunctions navigation calls and then
 * Dsp_Rcd, which fills the header, grids, custom fields and menu states. Toolbar command buttons
 * are routed to the same handlers as the menu items. Before the form leaves or clears a record,
 * New_Rcd and Btn_Dta_Click ask through Frm_Ext_Msg and save on Yes. The Changes value is shared
 * by reference with FormManager, GridManager and DBFunctions.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder;
using NorveTor.ORM;
using NorveTor.SQL;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.StringUtilities;
using System.Linq;

namespace ZalriRix.MasterBuilder.Forms.ProjectManagement
{
	internal partial class Frm6_11_6 : VbxForm
	{
		#region Class Constants
		/// <summary>
		/// These are the Win32 mouse_event flag values for left and right button down and up; they
		/// can be ORed together into the dwFlags argument of mouse_event.
		/// </summary>
		const int MOUSEEVENTF_LEFTDOWN = 0x0002;
		const int MOUSEEVENTF_LEFTUP = 0x0004;
		const int MOUSEEVENTF_RIGHTDOWN = 0x0008;
		const int MOUSEEVENTF_RIGHTUP = 0x0010;
		/// <summary>
		/// These are the Win32 window-message numbers for WM_PARENTNOTIFY and WM_LBUTTONDOWN.
		/// </summary>
		const int WM_PARENTNOTIFY = 0x0210;
		const int WM_LBUTTONDOWN = 0x0201;
		#endregion

		#region Private Variables
		private bool TextPop;
		/// <summary>
		/// Set to -1 while the pointer is over a command, shortcut or lookup button, and reset to 0
		/// when the pointer leaves it.
		/// </summary>
		private int LstFcs;
		/// <summary>
		/// This value is passed by ref to DBFunctions, FormManager and GridManager, so those
		/// helpers can read and reset it; Check1 clicks set it to -1.
		/// </summary>
		private int Changes;
		/// <summary>
		/// Updated by ref inside Dbs_Dsp_Rcd each time a record is displayed.
		/// </summary>
		private decimal PrvRcd;
		/// <summary>
		/// Each of these grid-change counters is reset to 0 whenever a record is displayed or a new
		/// record is started.
		/// </summary>
		private int MtgGrdChg;
		private int IncGrdChg;
		private int OrdGrdChg;
		/// <summary>
		/// Holds the int value of Check1[2]'s CheckState for the displayed record (0 unchecked, 1
		/// checked, 2 indeterminate), and is reset to 0 by New_Rcd.
		/// </summary>
		private int LckEdt;
		private int FrmSave;
		private decimal lastNewRecordNumber;
		private bool mblnHasFormDeleteRights = false;

		private bool focusOnImportantNotes = false;
		private bool OnLoadRan = false;
		private bool isInitializingComponent = false;
		private bool isDisplayingRecord = false;
		private int SSTab1PreviousTab;

		#endregion
		#region Designer Controls
		private IContainer components;
		public ToolTip ToolTip1;
		public ToolStripMenuItem Mnu_New;
		public ToolStripMenuItem Mnu_Save;
		public ToolStripMenuItem Mnu_Recall;
		public ToolStripSeparator Mnu_FileSep2;
		public ToolStripMenuItem Mnu_Find;
		public ToolStripMenuItem Mnu_Count;
		public ToolStripSeparator Mnu_Sep;
		public ToolStripMenuItem Mnu_Print;
		public ToolStripSeparator Mnu_FileSep3;
		public ToolStripMenuItem Mnu_SaveTmpl;
		public ToolStripMenuItem Mnu_Template;
		public ToolStripMenuItem Mnu_File;
		public ToolStripMenuItem Mnu_Delete;
		public ToolStripMenuItem Mnu_Copy;
		public ToolStripMenuItem Mnu_Paste;
		public ToolStripSeparator Mnu_EditSep;
		public ToolStripMenuItem Mnu_Notes;
		public ToolStripSeparator Mnu_EditSep2;
		public ToolStripMenuItem Mnu_Undo;
		public ToolStripMenuItem Mnu_Edit;
		public ToolStripMenuItem Mnu_Incidents;
		public ToolStripMenuItem Mnu_Meetins;
		public ToolStripMenuItem Mnu_Orders;
		public ToolStripMenuItem Mnu_Options;
		public ToolStripMenuItem Mnu_Context;
		public ToolStripMenuItem Mnu_Help;
		private ToolStripMenuItem _Mnu_Pop_0;
		public ToolStripMenuItem Mnu_PopUp;
		public MenuStrip MainMenu1;
		public MBGrid Grid1;
		private Button _Btn_Gtx_1;
		public VbxTextBox Text2;
		private TabPage _SSTab1_TabPage0;
		public MBGrid Grid2;
		public VbxTextBox Text3;
		private Button _Btn_Gtx_2;
		private TabPage _SSTab1_TabPage1;
		public MBGrid Grid3;
		private Button _Btn_Gtx_3;
		public VbxTextBox Text4;
		private TabPage _SSTab1_TabPage2;
		public MBGrid Grid4;
		private Button _Btn_Gtx_4;
		public VbxTextBox Text5;
		private TabPage _SSTab1_TabPage3;
		public MBTabControl SSTab1;
		private VbxPictureBox _Btn_Find_0;
		private VbxCheckBox _Check1_2;
		private VbxTextBox _Text1_5;
		private VbxTextBox _Text1_4;
		private VbxTextBox _Text1_2;
		private VbxTextBox _Text1_1;
		private VbxTextBox _Text1_14;
		private VbxCheckBox _Check1_1;
		private Button _Command1_3;
		private Button _Command1_1;
		private Button _Command1_2;
		private VbxTextBox _Text1_16;
		private VbxTextBox _Text1_15;
		public VbxPanel Frame_Total;
		private VbxTextBox _Text1_0;
		private VbxTextBox _Text1_18;
		private VbxTextBox _Text1_17;
		private VbxTextBox _Text1_7;
		private VbxTextBox _Text1_8;
		private Button _Btn_Sht_0;
		private Button _Btn_Wnd_0;
		private VbxTextBox _Text1_3;
		public StatusStrip StatusBar1;
		private ToolStripStatusLabel StatuBar1;
		private ToolStripMenuItem Mnu_Attachments;
		private ToolStripSeparator toolStripSeparator1;
		public ToolStripMenuItem Mnu_Exit;
		public MBToolBar mbToolBar1;
		private Panel pnlOptionButtons;
		private Panel panel1;
		private Panel panel2;
		private Panel panel3;
		private Panel panel4;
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
		#region Backwards Compatable Instancing

		private static Frm6_11_6 m_vb6FormDefInstance;

		private static bool m_InitializingDefInstance;

		#endregion
		#region Code for Subs
		/// <summary>
		/// P/Invoke binding to user32 mouse_event, which synthesizes mouse button input from the
		/// MOUSEEVENTF flags above.
		/// </summary>
		[DllImport("user32.dll", EntryPoint = "mouse_event", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
		public static extern void mouse_event(uint dwFlags, uint dx, uint dy, uint cButtons, uint dwExtraInfo);
		/// <summary>
		/// Loads record RcdNum. Dbs_Dsp_Rcd returns a code, and the switch acts on it: -1 fills the
		/// grids and custom fields, 0 clears the histories and marks the parent record as absent,
		/// and any other value starts a blank record.
		/// </summary>
		private void Dsp_Rcd(Connection connection, decimal RcdNum)
		{
			string Qry;
			string Brw = string.Empty;
			string Msg = string.Empty;
			int recordIndex = -1;
		    int displayResult = MasterBuilder.Data.DBFunctions.Dbs_Dsp_Rcd(connection, ref PrvRcd, ref LstRcd, ref Changes, -1, ThsFle, RcdNum, this, Brw, ref recordIndex);
			switch (displayResult)
			{
				// Reset the drop and UDF managers before repopulating them, so nothing from the
				// previous record carries over.
				case -1:
					_dropMan.ClearAll();
					_dropMan.UpdateParentOwner(MBString.Str_Num_Val(Text1[3].Text), MBString.Str_Num_Val(Text1[0].Text), Text1[1].Text.Trim());
					_udfMan.ClearAll();
					_udfMan.Populate(ThsFle, RcdNum);
					_udfMan.ParentRecordExists = true;
					if (_udfMan.IsBoltedEntryScreen && _udfMan.UDFData.Count > 0)
					{
						ShowCustomFieldsScreen(true, false);
					}

					// The column list is linnum followed by the grid's Tag, and Replace collapses
					// a doubled comma. For example, Tag ",a,b" gives "fdrpln.linnum,,a,b", which
					// becomes "fdrpln.linnum,a,b". Ordering by linnum puts the rows in line order.
					string newBrw = ("fdrpln.linnum" + ","+ Grid1.Tag.ToString()).Replace(",,", ",");
					Qry = "Select " + newBrw + " from fdrpln where recnum = " + RcdNum.ToString() + " order by fdrpln.linnum";
					int Res = MasterBuilder.Data.DBFunctions.ReadGrid(connection, Qry,  newBrw, Grid1, Text2);
					newBrw = ("fdrpsb.linnum" + ","+ Grid2.Tag.ToString()).Replace(",,", ",");
					Qry = "Select " + newBrw + " from fdrpsb where recnum = " + RcdNum.ToString() + " order by fdrpsb.linnum";
					Res = MasterBuilder.Data.DBFunctions.ReadGrid(connection, Qry,  newBrw, Grid2, Text3);
					newBrw = ("fdrpeq.linnum" + ","+ Grid3.Tag.ToString()).Replace(",,", ",");
					Qry = "Select " + newBrw + " from fdrpeq where recnum = " + RcdNum.ToString() + " order by fdrpeq.linnum";
					Res = MasterBuilder.Data.DBFunctions.ReadGrid(connection, Qry,  newBrw, Grid3, Text4);
					newBrw = ("fdrpun.linnum" + ","+ Grid4.Tag.ToString()).Replace(",,", ",");
					Qry = "Select " + newBrw + " from fdrpun where recnum = " + RcdNum.ToString() + " order by fdrpun.linnum";
					Res = MasterBuilder.Data.DBFunctions.ReadGrid(connection, Qry,  newBrw, Grid4, Text5);

					// Capture the lock checkbox state before the menus are set, so LckEdt matches
					// the record just loaded.
					LckEdt = (int) Check1[2].CheckState;
					// A loaded record can be deleted but not pasted over, and templates are off.
					// New_Rcd sets the reverse.
					mbToolBar1.SetCommandButtonEnablement("btnCut", true);
					Mnu_Delete.Enabled = true;
					mbToolBar1.SetCommandButtonEnablement("btnPaste", false);
					Mnu_Paste.Enabled = false;
					Mnu_Template.Enabled = false;

                    int Lne;

					// Walks the equipment grid from row 1 through the row given by Fnd_Lst,
					// replacing the numeric code in column 4 with its label. For example, a cell
					// holding 3 becomes "3 - Weeks", and 0 becomes blank.
					for (Lne = 1; Lne <= MasterBuilder.UIManagement.GridManager.Fnd_Lst(Grid3); Lne++)
					{
						int Kst = (int) MBString.Str_Num_Val(Grid3.get_TextMatrix(Lne, 4));
						switch (Kst)
						{
							case 0:
								Msg = "";
								break;
							case 1: 
								Msg = "1 - Hours";
								break;
							case 2: 
								Msg = "2 - Days";
								break;
							case 3: 
								Msg = "3 - Weeks";
								break;
							case 4: 
								Msg = "4 - Months";
								break;
							case 5: 
								Msg = "5 - Miles";
								break;
						}
						Grid3.set_TextMatrix(Lne, 4, Msg);
					}
					// Run the Grid4 cell-entry handler directly so it acts on the freshly loaded
					// grid without waiting for a user click.
					Grid4_EnterCell(Grid4, new EventArgs());
					// In field-history mode, indicators must be reapplied because the controls now
					// show a different record.
					if (IsShowingFieldHistory)
					{
						SetFieldHistoryIndicators();
						if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
						{
							customFields.SetFieldHistoryIndicators();
						}
					}

					Mnu_ViewRecordHistory.Enabled = true;
					Mnu_ViewFieldHistory.Enabled = true;
					DisplayImportantNote(string.Empty);
					break;
				case 0:
					// Replace every history list, so the field-history view cannot show changes
					// from the previously displayed record.
					headerHistories = new List<FieldChange>();
					gridHistories = new List<FieldChange>();
					subcontractorsGridHistories = new List<FieldChange>();
					equipmentGridHistories = new List<FieldChange>();
					unitsGridHistories = new List<FieldChange>();
					ImportantNotes.Visible = false;
					RefreshCustomFields();
					_udfMan.ParentRecordExists = false;
					if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
					{
						_udfMan.UpdateParentRecord(MBString.Str_Num_Val(Text1[0].Text));
						ShowCustomFieldsScreen(true, false);
					}
					break;
				default:
					// Changes is cleared before New_Rcd, which starts by asking IsRecordChanged
					// whether to prompt.
					Changes = 0;
					New_Rcd();
					break;
			}
			// Process pending window messages before the grid text boxes are repositioned. The
			// resets below run for every result code.
			Application.DoEvents();
			IncGrd = "";
			IncGrdChg = 0;
			MtgGrd = "";
			MtgGrdChg = 0;
			OrdGrd = "";
			OrdGrdChg = 0;
			// Reposition each grid's lookup button and edit text box to match the grid's new
			// contents.
			MasterBuilder.UIManagement.GridManager.Grt_Mve_Pos(Btn_Gtx[1], Grid1, Text2, true);
			MasterBuilder.UIManagement.GridManager.Grt_Mve_Pos(Btn_Gtx[2], Grid2, Text3, true);
			MasterBuilder.UIManagement.GridManager.Grt_Mve_Pos(Btn_Gtx[3], Grid3, Text4, true);
			MasterBuilder.UIManagement.GridManager.Grt_Mve_Pos(Btn_Gtx[4], Grid4, Text5, true);

		}

	    /// <summary>
	    /// Sets up the toolbar and wires its buttons. Items that are not ToolStripButton, such as
	    /// separators, get no handlers. Each += adds another subscription, so calling this twice
	    /// would fire each handler twice per click.
	    /// </summary>
	    private void ConfigureToolBar()
	    {
	        Text1[0].TabIndex = 0;
	        mbToolBar1.ShowDataControl(Text1[0]);
	        // Put Save-and-Print right after Save, and User Defined Fields right before
	        // Attachments.
	        mbToolBar1.AddCommandButton(MBToolBar.CommandButton.SaveAndPrint, "btnSave",
	            MBToolBar.InsertRelation.InsertAfter, false);
			mbToolBar1.AddCommandButton(MBToolBar.CommandButton.UserDefinedFields, "btnAttachments",
				MBToolBar.InsertRelation.InsertBefore, false);

			foreach (ToolStripItem toolStripDataControl in mbToolBar1.toolStrip_DataControl.Items)
	        {
	            if (toolStripDataControl is ToolStripButton)
	            {
	                toolStripDataControl.Click += Btn_Dta_Click;
	            }
	        }

	        foreach (ToolStripItem toolStripControl in mbToolBar1.toolStrip_CommandButtons.Items)
	        {
	            if (toolStripControl is ToolStripButton)
	            {
	                toolStripControl.Click += Btn_Cmd_Click;
	                toolStripControl.MouseEnter += Btn_Cmd_MouseEnter;
	                toolStripControl.MouseLeave += Btn_Cmd_MouseLeave;
	            }
	        }
	    }

		/// <summary>
		/// Once set, Btn_Cmd_Click ignores every later command-button click, although it still
		/// advances focus, until something clears this flag.
		/// </summary>
		bool skipBtnCmd = false;

	    /// <summary>
	    /// Advances focus first, so a pending edit in the current field is left before the command
	    /// runs. It then dispatches on the button's Name and passes the matching menu item as
	    /// sender, so each command behaves as if its menu item were clicked. The cast assumes the
	    /// sender is a ToolStripButton, as wired in ConfigureToolBar.
	    /// </summary>
	    private void Btn_Cmd_Click(System.Object eventSender, System.EventArgs eventArgs)
	    {
	        FormManager.Frm_Nxt_Tab(this);
	        if (!skipBtnCmd)
	        {
	            switch (((ToolStripButton)(eventSender)).Name)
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
	                case "btnFind":
	                    Mnu_Find_Click(Mnu_Find, eventArgs);
	                    break;
	                case "btnAttachments":
	                    Mnu_Attachments_Click(Mnu_Attachments, eventArgs);
	                    break;
	                case "btnCut":
	                    Mnu_Delete_Click(Mnu_Delete, eventArgs);
	                    break;
	                case "btnCopy":
	                    Mnu_Copy_Click(Mnu_Copy, eventArgs);
	                    break;
	                case "btnPaste":
	                    Mnu_Paste_Click(Mnu_Paste, eventArgs);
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

				// On a bolted entry screen, further toolbar commands are blocked after the first
				// one.
				if (_udfMan.IsBoltedEntryScreen)
				{
					skipBtnCmd = true;
				}
	        }
	    }

		/// <summary>
		/// Clears the form for a new record. If the record has changes, the user is asked first:
		/// Cancel aborts, and Yes saves and then aborts if the record still reports changes,
		/// meaning the save did not complete. Any other answer falls through and discards the
		/// edits.
		/// </summary>
		private void New_Rcd()
		{
			int isRecordChanged = IsRecordChanged();
			int responseCode = FormManager.Frm_Ext_Msg(isRecordChanged);
			switch (responseCode)
			{
				case (int)System.Windows.Forms.DialogResult.Cancel:
					return;
				case (int)System.Windows.Forms.DialogResult.Yes:
					Mnu_Save_Click(Mnu_Save, new EventArgs());
					if (IsRecordChanged() != 0)
					{
						return;
					}
					break;
			}

			// Redraw is turned off while the grids are cleared, so each one repaints once instead
			// of after every cleared row.
			Grid1.Redraw = false;
			Grid2.Redraw = false;
			Grid3.Redraw = false;
			Grid4.Redraw = false;
			FormManager.Frm_Clr_Frm(this, ref Changes);
			_dropMan.ClearAll();
			MasterBuilder.UIManagement.GridManager.Grd_Clr_New(Btn_Gtx[1], Grid1);
			MasterBuilder.UIManagement.GridManager.Grd_Clr_New(Btn_Gtx[2], Grid2);
			MasterBuilder.UIManagement.GridManager.Grd_Clr_New(Btn_Gtx[3], Grid3);
			MasterBuilder.UIManagement.GridManager.Grd_Clr_New(Btn_Gtx[4], Grid4);
			Grid1.Redraw = true;
			Grid2.Redraw = true;
			Grid3.Redraw = true;
			Grid4.Redraw = true;
			ImportantNotes.Visible = false;
			// Supervisors keep the View menu but with its history items disabled until a record is
			// loaded. All other users have the View menu removed from the menu strip.
			if (BusinessLogic.Security.IsUserSupervisor(GlobalConstants.CurUsr))
			{
				Mnu_ViewRecordHistory.Enabled = false;
				Mnu_ViewFieldHistory.Enabled = false;
			}
			else
			{
				//The user does not have the view security, therefore remove the View menu
				MainMenu1.Items.RemoveByKey("Mnu_View");
			}
			headerHistories = new List<FieldChange>();
			Mnu_ViewFieldHistory.Checked = false;
			Mnu_ViewRecordHistory.Enabled = false;
			Mnu_ViewFieldHistory.Enabled = false;
			IsShowingFieldHistory = false;
			_udfMan.ClearData();
			RefreshCustomFields();
			FormManager.SetUDFDefaults(_udfMan);
			if (_udfMan.IsBoltedEntryScreen)
			{
				ShowCustomFieldsScreen(true, true);
			}

			mbToolBar1.SetCommandButtonEnablement("btnCut", false);
			Mnu_Delete.Enabled = false;
			mbToolBar1.SetCommandButtonEnablement("btnPaste", true);
			Mnu_Paste.Enabled = true;
			Mnu_Template.Enabled = true;
			LckEdt = 0;
			IncGrd = "";
			MtgGrd = "";
			OrdGrd = string.Empty;
			lastNewRecordNumber = 0;
			IncGrdChg = 0;
			MtgGrdChg = 0;
			OrdGrdChg = 0;
			GlobalConstants.WndSql = "";
			GlobalConstants.WndSrc = 0;
			BidItem = "";
			// When Frm6_12 is open, prefill the job field from it. Changes and the UDF flag are
			// then cleared, so the prefill alone does not leave the new record marked as edited.
			if (FormManager.Frm_Is_Opn("Frm6_12"))
			{
				Text1[3].Text = Frm6_12.DefInstance.Text1[1].Text;
				Changes = 0;
				_udfMan.Changes = false;
			}
		}

        private void Btn_Cmd_MouseEnter(System.Object eventSender, System.EventArgs eventArgs)
        {
            LstFcs = -1;
        }


        private void Btn_Cmd_MouseLeave(System.Object eventSender, System.EventArgs eventArgs)
        {
            LstFcs = 0;
        }


        /// <summary>
        /// Navigates records. The user is asked about unsaved changes first; on No, the edits are
        /// dropped and the form is cleared through Mnu_New_Click. The early returns on Cancel or a
        /// failed save happen before the data toolbar is disabled, so it stays enabled on those
        /// paths.
        /// </summary>
        private void Btn_Dta_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                decimal RcdNum = 0;
                switch (FormManager.Frm_Ext_Msg(IsRecordChanged()))
                {
                    case (int)DialogResult.Cancel:
                        return;
                    case (int)DialogResult.Yes:
                        Mnu_Save_Click(Mnu_Save, eventArgs);
                        if (IsRecordChanged() != 0)
                        {
                            return;
                        }

                        break;
                    case (int)DialogResult.No:
                        Changes = 0;
                        _udfMan.Changes = false;
                        Mnu_New_Click(Mnu_New, eventArgs);
                        break;
                }

                // The data toolbar is disabled during the lookup and display, so a second click
                // cannot start an overlapping navigation.
                ControlEnabled(mbToolBar1.toolStrip_DataControl, false);
                switch (((ToolStripButton)(eventSender)).Name)
                {

                    case "btnFirst":

                        RcdNum = MasterBuilder.Data.DBFunctions.Dbs_Fst_Rcd(connection, ThsFle);
                        break;
                    case "btnPrevious":

                        // Previous and Next step from LstRcd, which Dbs_Dsp_Rcd updates by ref on
                        // each display.
                        RcdNum = MasterBuilder.Data.DBFunctions.Dbs_Prv_Rcd(connection, ThsFle, LstRcd);
                        break;
                    case "btnLookup":

                        // Lookup works from the key text box and does not use the open connection.
                        RcdNum = MasterBuilder.Data.DBFunctions.Dbs_Wnd_Rcd(Text1[0], ThsFle);
                        break;
                    case "btnNext":

                        RcdNum = MasterBuilder.Data.DBFunctions.Dbs_Nxt_Rcd(connection, ThsFle, LstRcd);
                        break;
                    case "btnLast":

                        RcdNum = MasterBuilder.Data.DBFunctions.Dbs_Lst_Rcd(connection, ThsFle);
                        break;
                }

                // A result of 0, from an unmatched button name or no record found, leaves the
                // current display unchanged. Field-history mode is switched off before a new
                // record is shown.
                if (RcdNum > 0)
                {
                    Mnu_ViewFieldHistory.Checked = false;
                    IsShowingFieldHistory = false;
                    Dsp_Rcd(connection, RcdNum);
                }

                ControlEnabled(mbToolBar1.toolStrip_DataControl, true);
                // Focus is advanced only when no important note is being shown, so a visible note
                // keeps focus.
                if (!ImportantNotes.Visible)
                {
                    FormManager.Frm_Nxt_Tab(this);
                }
            }
        }


        /// <summary>
        /// Opens the lookup for the grid on the selected tab. WndSql and WndSrc are cleared first,
        /// so a filter left from an earlier lookup does not apply.
        /// </summary>
        private void Btn_Gtx_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            GlobalConstants.WndSql = "";
            GlobalConstants.WndSrc = 0;
            switch (SSTab1.SelectedTab.Name)
            {
                //Line
                case "_SSTab1_TabPage0":
                    MasterBuilder.UIManagement.GridManager.Grd_Wnd(Grid1, Text2, ref Changes);
                    break;
                //Subk
                case "_SSTab1_TabPage1":
                    MasterBuilder.UIManagement.GridManager.Grd_Wnd(Grid2, Text3, ref Changes);
                    break;
                //WX
                case "_SSTab1_TabPage2":
                    MasterBuilder.UIManagement.GridManager.Grd_Wnd(Grid3, Text4, ref Changes);
                    break;
                //UoM
                case "_SSTab1_TabPage3":
                    // The units lookup needs a job. It filters by the job's number; for example,
                    // if Text1[3] holds 42, WndSql becomes "recnum = 42".
                    if (Text1[3].Text == "")
                    {
                        Messaging.MBMessageBox.mbMsgBox("A job has not been selected!");
                        return;
                    }
                    GlobalConstants.JobAct = MBString.Str_Num_Val(Text1[3].Text).ToString();
                    GlobalConstants.WndSql = "recnum = " + MBString.Str_Num_Val(Text1[3].Text).ToString();
                    ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Wnd(Grid4, Text5, ref Changes);
                    break;
            }
        }


        private void Btn_Sht_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            // The position of the clicked button in Btn_Sht selects the Text1 box at the same
            // index, so Btn_Sht[i] always works on Text1[i].
            FormManager.Frm_Sht_Clk(Text1[Array.IndexOf(Btn_Sht, eventSender)], ref Changes, ThsFle + ".phsnum", ThsFle + ".jobnum", "job");
        }

        private void Btn_Sht_MouseEnter(System.Object eventSender, System.EventArgs eventArgs)
        {
            LstFcs = -1;
        }

        private void Btn_Sht_MouseLeave(System.Object eventSender, System.EventArgs eventArgs)
        {
            LstFcs = 0;
        }

        private void Btn_Wnd_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            // Same index pairing as Btn_Sht_Click: Btn_Wnd[i] opens the lookup for Text1[i],
            // passing the same phase and job column names.
            FormManager.Frm_Wnd_Clk(Text1[Array.IndexOf(Btn_Wnd, eventSender)], ref Changes, ThsFle + ".phsnum", ThsFle + ".jobnum", "job");
        }

        private void Btn_Wnd_MouseEnter(System.Object eventSender, System.EventArgs eventArgs)
        {
            LstFcs = -1;
        }

        private void Btn_Wnd_MouseLeave(System.Object eventSender, System.EventArgs eventArgs)
        {
            LstFcs = 0;
        }

        private void Check1_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            // Any click on a checkbox sets Changes to -1, whichever box it was.
            Changes = -1;
        }

        private void Check1_CheckStateChanged(object sender, EventArgs e)
        {
            // Forwarding the check-state change means keyboard and code-driven toggles set Changes
            // the same way a mouse click does.
            Check1_Click(sender, e);
        }

        private void Check1_Enter(System.Object eventSender, System.EventArgs eventArgs)
        {
            FormManager.Frm_Cmb_Gfc(Check1[Array.IndexOf(Check1, eventSender)]);
        }

        /// <summary>
        /// In field-history mode, F12 on a checkbox that has history opens that field's history.
        /// Every key is marked handled, so the checkbox cannot be changed while history is shown.
        /// Otherwise the key goes to Frm_Chk_Dwn, and the security indicator is refreshed when the
        /// security view is on.
        /// </summary>
        private void Check1_KeyDown(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
        {
            int KeyCode = (int)eventArgs.KeyCode;
            VbxCheckBox textbox;
            if (IsShowingFieldHistory)
            {
                if (((VbxCheckBox)eventSender).HasChangeHistory && eventArgs.KeyCode == Keys.F12)
                {
                    textbox = (VbxCheckBox)eventSender;
                    RecordHistory.ShowFieldHistory(headerHistories, textbox.DataField, "Daily Field Report", Text1[0].Text, this);
                }
                eventArgs.Handled = true;
                return;
            }

            FormManager.Frm_Chk_Dwn(Check1[Array.IndexOf(Check1, eventSender)], KeyCode);
            if (IsShowingSecurity)
            {
                FormManager.UpdateSecurityIndicator(Check1[Array.IndexOf(Check1, eventSender)]);
            }
        }

        /// <summary>
        /// Frm_Cmb_Prs can rewrite the key code by ref. A result of 0 suppresses the keystroke, and
        /// any other value replaces the typed character.
        /// </summary>
        private void Check1_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
        {
            int KeyAscii = eventArgs.KeyChar;
            FormManager.Frm_Cmb_Prs(ref KeyAscii);
            if (KeyAscii == 0)
            {
                eventArgs.Handled = true;
            }
            eventArgs.KeyChar = Convert.ToChar(KeyAscii);
        }
	    #endregion
	}
}
