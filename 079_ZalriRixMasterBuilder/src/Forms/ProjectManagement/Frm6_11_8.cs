/*
 * Runs a correspondence data-entry window over the coresp table. Toolbar buttons and menu items
 * load, navigate, save, delete, copy, paste, print and template records. A dirty flag (Changes,
 * plus the custom-field manager's own flag) decides when the user is asked to save first. Loading
 * goes through Dsp_Rcd, which also resets attachments and custom fields, sets menu states and
 * shows important notes; saving goes through Mnu_Save_Click, which validates header and custom
 * fields, writes record, routing, attachments and custom fields in one transaction, then clears
 * the form. MyOnLoad must run first because it sets the table name every database call uses and
 * wires the toolbar and menu handlers, while field-history and security view modes block ordinary
 * key entry and a docked custom-field window is kept attached by resize, move and WndProc logic.
 */
namespace ZalriRix.MasterBuilder.Forms.ProjectManagement
{
	#region Namespaces

	using System;
	using System.Collections.Generic;
	using System.Drawing;
	using System.Windows.Forms;
	using NorveTor.SQL.Exceptions;
	using ZalriRix.BusinessLogic;
	using ZalriRix.DataAccess;
	using ZalriRix.Messaging;
	using ZalriRix.StringUtilities;
	using ZalriRix.MasterBuilder.AppInit;
	using ZalriRix.MasterBuilder.CodePort.Controls;
	using ZalriRix.MasterBuilder.Data;
	using ZalriRix.MasterBuilder.Forms.Common;
	using ZalriRix.MasterBuilder.UIManagement;
	using NorveTor.SQL;
	using Sage.Diagnostics;
	using ZalriRix.MasterBuilder.UserMessages;
	using ZalriRix.HelpViewer;
	using MsgBoxButtons = global::ZalriRix.Messaging.ScrollableMessage.MsgBoxButtons;

	#endregion

	internal class Frm6_11_8
		: VbxForm
	{
		#region Initialization

		// The default instance is the only instance of this class that can exist; it's created the first time the code
		// references it.
		private static Frm6_11_8 m_vb6FormDefInstance;

		// The following field is set to true when the default instance is being initialized. When the instance is finished
		// initializing, this property is set to false.
		private static bool m_InitializingDefInstance;

		/// <summary>
		/// Returns the shared instance, creating a new one when none exists or the previous one was
		/// disposed. The flag raised around construction lets the constructor recognize that it is
		/// being built as the default instance, and mHasDefInstance marks it afterward. The setter
		/// replaces the instance without checks, so assigning null makes the next read build a
		/// fresh form.
		/// </summary>
		public static Frm6_11_8 DefInstance
		{
			get
			{
				if ((m_vb6FormDefInstance == null) || m_vb6FormDefInstance.IsDisposed)
				{
					m_InitializingDefInstance = true;
					m_vb6FormDefInstance = new Frm6_11_8();
					m_InitializingDefInstance = false;
					m_vb6FormDefInstance.mHasDefInstance = true;
				}

				return m_vb6FormDefInstance;
			}
			set
			{
				m_vb6FormDefInstance = value;
			}
		}

		/// <summary>
		/// Claims the default slot only when it is empty: always during DefInstance creation, and
		/// otherwise only if this form's type declares the assembly entry point; an exception from
		/// that check is logged and the form stays non-default. The Initialize* calls must follow
		/// InitializeComponent because they copy the designer-created controls into the indexed
		/// arrays every event handler relies on.
		/// </summary>
		public Frm6_11_8()
		{
			if (m_vb6FormDefInstance == null)
			{
				if (m_InitializingDefInstance)
				{
					m_vb6FormDefInstance = this;
				}
				else
				{
					try
					{
						//For the start-up form, the first instance created is the default instance.
						if (System.Reflection.Assembly.GetExecutingAssembly().EntryPoint.DeclaringType == this.GetType())
						{
							m_vb6FormDefInstance = this;
						}
					}
					catch (Exception exc)
					{
						Log.Exception(exc);
					}
				}
			}
			InitializeComponent();
			InitializeCmb_Lst();
			InitializeBtn_Find();
			InitializeBtn_View();
			InitializeBtn_Sht();
			InitializeCheck1();
			InitializeBtn_Wnd();
			InitializeTextNote();
			InitializeText1();
		}

		#endregion

		#region Constants

		/// <summary>
		/// Win32 mouse_event flags and window message numbers that WndProc uses to replay a left
		/// click on the toolbar.
		/// </summary>
		private const int MOUSEEVENTF_LEFTDOWN = 0x2;
		private const int MOUSEEVENTF_LEFTUP = 0x4;
		private const int MOUSEEVENTF_RIGHTDOWN = 0x8;
		private const int MOUSEEVENTF_RIGHTUP = 0x10;
		private const int WM_PARENTNOTIFY = 0x210;
		private const int WM_LBUTTONDOWN = 0x201;
		/// <summary>
		/// Design-time sizes scaled by the DPI factor and truncated to int; CompressTheForm
		/// measures how far the window is from formDesignWidth and derives column widths from
		/// these. Example: at dpiFactor 1.25 the form width is 1218 (from 1218.75) and the wide
		/// text box 250. They are fields rather than constants because MyOnLoad reduces the zip
		/// width for the Canadian edition.
		/// </summary>
		private int formDesignWidth = (int)(975 * GlobalConstants.dpiFactor);
		private int textBoxDesignWidth = (int)(200 * GlobalConstants.dpiFactor);
		private int mediumTextBoxDesignWidth = (int)(170 * GlobalConstants.dpiFactor);
		private int zipTextBoxDesignWidth = (int)(90 * GlobalConstants.dpiFactor);
		private int spaceBeforeColumnTwo = (int)(116 * GlobalConstants.dpiFactor);
		private int spaceBeforeColumnThree = (int)(112 * GlobalConstants.dpiFactor);
		/// <summary>
		/// Runs before any control sees a command key. It first records whether the important-notes
		/// panel holds focus, which ImportantNotes_VisibleChanged reads once the panel hides. While
		/// the panel is visible, Return or Escape hides it and returns true so the key goes no
		/// further; other keys take the normal route.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			focusOnImportantNotes = ActiveControl == ImportantNotes;
			if (ImportantNotes.Visible)
			{
				if (keyData == Keys.Return || keyData == Keys.Escape)
				{
					ImportantNotes.Visible = false;
					return true;
				}
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}
		#endregion

		#region Windows API Import

		/// <summary>
		/// Used by WndProc to synthesize a left button press and release.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("user32.dll")]
		public static extern void mouse_event(uint dwFlags, uint dx, uint dy, uint cButtons, uint dwExtraInfo);

		#endregion //Windows API Import

		#region Variable Definitions

		//Strings
		private string ThsFle= string.Empty;
		/// <summary>
		/// Last record key kept by the database helpers; Dsp_Rcd, Save and Recall pass it by ref,
		/// and Previous and Next navigation start from it.
		/// </summary>
		private string LstRcd= string.Empty;
		private string QryFil= string.Empty;
		/// <summary>
		/// Form text captured by Copy, and by Delete before the row is removed; Paste feeds it back
		/// through Frm_Pst_Txt.
		/// </summary>
		private string CpyTxt= string.Empty;
		/// <summary>
		/// Routing rows returned by the grid dialog in string form; empty means no pending routing
		/// edits. Written with the record on save and reset whenever a record is shown or the form
		/// is cleared.
		/// </summary>
		private string RouGrd= string.Empty;
		/// <summary>
		/// Caption captured at load; resizing rewrites Text to fit the width, so the full caption
		/// has to be kept separately.
		/// </summary>
		private string formBasicCaption = string.Empty;
		//Integers 
		private int LstFcs;
		/// <summary>
		/// Dirty flag for header fields: handlers set it to -1 and helpers receive it by ref. Any
		/// non-zero value, or the custom-field manager's Changes flag, makes IsRecordChanged report
		/// unsaved edits.
		/// </summary>
		private int Changes;
		private decimal PrvRcd;
		/// <summary>
		/// Set to -1 after the routing grid reported a save; forces the routing rows to be written
		/// even when RouGrd came back empty.
		/// </summary>
		private int RouGrdChg;
		/// <summary>
		/// Lock Edit state captured when a record is displayed (CheckState.Checked casts to 1).
		/// Save refuses an existing record only when it was loaded locked and is still checked, so
		/// locking an unlocked record, or unlocking a locked one, can still be saved.
		/// </summary>
		private int LckEdt;
		/// <summary>
		/// Save permission level read at load and passed to Sec_Msg at the start of every save.
		/// </summary>
		private int FrmSave;
		/// <summary>
		/// Delete permission captured at load and checked on every Delete.
		/// </summary>
		private bool mblnHasFormDeleteRights;
		//Bool
		private bool focusOnImportantNotes = false;
		/// <summary>
		/// Whether the zip box is required, as reported by FormManager; it sizes the zip label in
		/// CompressTheForm and is recomputed after F7 on that box.
		/// </summary>
		private bool isZipCodeRequired = false;
        /// <summary>
        /// Number given to the most recent new record saved. Save zeroes it first and Mnu_New_Click
        /// zeroes it again, so it is non-zero only right after a new record was saved, which is
        /// when Print and Save And Print read it.
        /// </summary>
        private decimal lastNewRecordNumber = 0;
        //Objects
        private DropManager _dropMan = new DropManager();
        private bool OnLoadRan = false;// Make sure MyOnLoad function runs only once

        /// <summary>
        /// Passed by ref to the shared hotkey processor in Frm6_11_8_KeyDown.
        /// </summary>
        private bool isDisplayingRecord = false;

        /// <summary>
        /// Set by Btn_Cmd_Click when custom fields are docked and cleared at the end of every
        /// WndProc call; while set, further command-button clicks are ignored.
        /// </summary>
        private bool skipBtnCmd = false;

        /// <summary>
        /// Field change history of the shown record, filled by SetFieldHistoryIndicators and read
        /// by the F12 handlers; replaced with an empty list whenever the form is cleared or no
        /// record matches.
        /// </summary>
        private List<FieldChange> headerHistories = new List<FieldChange>();

        /// <summary>
        /// Custom-field values for the current record; its Changes flag counts as a form change in
        /// IsRecordChanged.
        /// </summary>
        private UDFManager _udfMan = new UDFManager();        
        /// <summary>
        /// Snapshot made by Copy and applied by Paste; rebuilt on every Copy.
        /// </summary>
        private UDFManager _copyUDMan = new UDFManager();
        /// <summary>
        /// Docked custom-field window; set to null when the form is maximized and replaced by
        /// ShowCustomFieldsScreen when it must be rebuilt.
        /// </summary>
        private UserDefinedFields customFields = new UserDefinedFields();

        #endregion

        #region Method_Dsp_Rcd

        /// <summary>
        /// Loads record RcdNum through Dbs_Dsp_Rcd, which updates PrvRcd, LstRcd and Changes by
        /// ref, then brings attachments, custom fields, menus and notes in line with the outcome.
        /// The local BlkFrm and NewBrn values are not read after the call.
        /// </summary>
        private void Dsp_Rcd(Connection connection, decimal RcdNum)
		{
			string BlkFrm = string.Empty;
			int NewBrn = -1;

			int returnValue = DBFunctions.Dbs_Dsp_Rcd(connection, ref PrvRcd, ref LstRcd, ref Changes, -1, ThsFle, RcdNum, this, BlkFrm, ref NewBrn);

			//0 = no new record matching search value
			//-1 = new record displayed
			if (returnValue == -1)
			{
                // A displayed record: attachments are re-pointed at its job and record number and
                // custom fields reloaded for it before anything reads them.
                _dropMan.ClearAll();
                _dropMan.UpdateParentOwner(MBString.Str_Num_Val(Text1[3].Text), MBString.Str_Num_Val(Text1[0].Text), Text1[0].Text.Trim());

                _udfMan.ClearAll();
                _udfMan.Populate(ThsFle, RcdNum);

                // The docked window is shown without taking focus, and only when the record has
                // custom fields.
                if(_udfMan.IsBoltedEntryScreen && _udfMan.UDFData.Count > 0)
                {
                    ShowCustomFieldsScreen(true, false);
                }
                // Kept for the lock test in Mnu_Save_Click.
                LckEdt = (int)Check1[2].CheckState;

                // An existing record can be deleted but not pasted over or replaced by a template;
                // Mnu_New_Click reverses these settings.
                mbToolBar1.SetCommandButtonEnablement("btnCut", true);
                Mnu_Delete.Enabled = true;

                mbToolBar1.SetCommandButtonEnablement("btnPaste", false);
                Mnu_Paste.Enabled = false;

                Mnu_Template.Enabled = false;

                // Field history mode stays on while moving between records, so its indicators are
                // rebuilt for the new one, on the docked window too.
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
                // Shows the record's important notes, or hides the panel when its notes field is
                // empty.
                DisplayImportantNote();
            }
			else if (returnValue == 0)
			{
                // No matching record: the old history and notes panel are dropped, and custom
                // fields are pointed at the typed record number so they can be saved with a new
                // record.
                headerHistories = new List<FieldChange>();
                ImportantNotes.Visible = false;
                RefreshCustomFields();
				_udfMan.ParentRecordExists = false;

                if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
                {
                    _udfMan.UpdateParentRecord(MBString.Str_Num_Val(Text1[0].Text));
                    ShowCustomFieldsScreen(true, false);                    
                }
			}
			else
			{
				// Any other result clears the form; Changes is zeroed first so Mnu_New_Click does
				// not offer to save header edits.
				Changes = 0;
				Mnu_New_Click(this, new EventArgs());
			}

			// Pending routing edits never carry over to another record, whatever the outcome.
			RouGrd = "";
			RouGrdChg = 0;
		}

		#endregion

		#region Method_ConfigureToolBar

		private void ConfigureToolBar()
		{
			// The record number box becomes the toolbar's data control and first in tab order.
			Text1[0].TabIndex = 0;
			mbToolBar1.ShowDataControl(Text1[0]);

			// Must run only once, which MyOnLoad's OnLoadRan guard ensures; a second run would
			// subscribe every handler again and fire each command twice.
			mbToolBar1.AddCommandButton(MBToolBar.CommandButton.SaveAndPrint, "btnSave", MBToolBar.InsertRelation.InsertAfter, false);
			mbToolBar1.AddCommandButton(MBToolBar.CommandButton.UserDefinedFields, "btnAttachments", MBToolBar.InsertRelation.InsertBefore, false);

			//Add form tool strip control's data click event handler to Btn_Dta_Click method
			foreach (var buttonItem in mbToolBar1.toolStrip_DataControl.Items)
			{
				// Items that are not ToolStripButtons get no handler.
				if (buttonItem is System.Windows.Forms.ToolStripButton)
					(buttonItem as System.Windows.Forms.ToolStripButton).Click += new System.EventHandler(this.Btn_Dta_Click);
			}

			//Add form tool strip control's command click event handler to Btn_Cmd_Click method
			//and Btn_Cmd's mouse enter and mouse leave event handler to Btn_Cmd_MouseEnter and Btn_Cmd_MouseLeave
			foreach (var buttonItem in mbToolBar1.toolStrip_CommandButtons.Items)
			{
				if (buttonItem is System.Windows.Forms.ToolStripButton)
				{
					(buttonItem as System.Windows.Forms.ToolStripButton).Click += new System.EventHandler(this.Btn_Cmd_Click);
					(buttonItem as System.Windows.Forms.ToolStripButton).MouseEnter += new System.EventHandler(this.Btn_Cmd_MouseEnter);
					(buttonItem as System.Windows.Forms.ToolStripButton).MouseLeave += new System.EventHandler(this.Btn_Cmd_MouseLeave);
				}
			}
		}

		#endregion

		#region Method_Btn_Cmd_Click

		/// <summary>
		/// Maps a command button, by its Name, to the matching menu handler so toolbar and menu
		/// share one code path; names not listed do nothing.
		/// </summary>
		private void Btn_Cmd_Click(object eventSender, EventArgs eventArgs)
		{
			FormManager.Frm_Nxt_Tab(this);
            // skipBtnCmd is set at the end of this method when custom fields are docked and
            // cleared at the end of WndProc, so a second command click raised before the form
            // handles its next message is dropped.
            if (skipBtnCmd) { return ; }

			switch (((System.Windows.Forms.ToolStripButton)eventSender).Name)
			{
				case "btnSave":
					Mnu_Save_Click(this.Mnu_Save, eventArgs);
					break;
                case "btnSaveAndPrint":
                    Mnu_SavePrint_Click(this.Mnu_SavePrint, eventArgs);
                    break;
                case "btnNew":
					Mnu_New_Click(this.Mnu_New, eventArgs);
					break;
				case "btnRecall":
					Mnu_Recall_Click(this.Mnu_Recall, eventArgs);
					break;
				case "btnFind":
					Mnu_Find_Click(this.Mnu_Find, eventArgs);
					break;
                case "btnAttachments":
                    Mnu_Attachments_Click(this.Mnu_Attachments, eventArgs);
                    break;
				case "btnCut":
					Mnu_Delete_Click(this.Mnu_Delete, eventArgs);
					break;
				case "btnCopy":
					Mnu_Copy_Click(this.Mnu_Copy, eventArgs);
					break;
				case "btnPaste":
					Mnu_Paste_Click(this.Mnu_Paste, eventArgs);
					break;
				case "btnUserDefinedFields":
					Mnu_UserDefinedFields_Click(this.Mnu_UserDefinedFields, eventArgs);
					break;
				case "btnNotes":
					Mnu_Notes_Click(this.Mnu_Notes, eventArgs);
					break;
				case "btnPrint":
					Mnu_Print_Click(this.Mnu_Print, eventArgs);
					break;
            }

            if (_udfMan.IsBoltedEntryScreen) { skipBtnCmd = true; }
        }
        /// <summary>
        /// While the mouse is over a command button LstFcs is -1, which makes the next Text1_Leave
        /// skip its lookups; leaving the button resets it to 0.
        /// </summary>
        private void Btn_Cmd_MouseEnter(object eventSender, EventArgs eventArgs)  {LstFcs = -1;}

        private void Btn_Cmd_MouseLeave(object eventSender, EventArgs eventArgs) {LstFcs = 0;}

        #endregion

        #region Method_Btn_Dta_Click

        /// <summary>
        /// Handles First, Previous, Lookup, Next and Last: the unsaved-changes prompt runs first,
        /// then the chosen record number is fetched and displayed.
        /// </summary>
        private void Btn_Dta_Click(object eventSender, EventArgs eventArgs)
		{
			using (Connection connection = (DatabaseConnection.singleton.Database).CreateConnection())
			{
				decimal RcdNum = 0;

				// Frm_Ext_Msg answers from the change state: 2 abandons navigation, 6 saves and
				// abandons if the form is still dirty afterward, and 7 clears both flags and then
				// the form, so Mnu_New_Click does not prompt again. Any other answer navigates at
				// once.
				switch (FormManager.Frm_Ext_Msg(IsRecordChanged()))
				{
					case 2:
						return;
					case 6:
						Mnu_Save_Click(this.Mnu_Save, eventArgs);
						if (IsRecordChanged() != 0) { return; }
						break;
					case 7:
						Changes = 0;
                        _udfMan.Changes = false;
                        Mnu_New_Click(this.Mnu_New, eventArgs);
						break;
				}

				// The data buttons stay disabled from here until the new record is shown.
				ControlEnabled(mbToolBar1.toolStrip_DataControl, false);

				switch (((System.Windows.Forms.ToolStripButton)eventSender).Name)
				{
					case "btnFirst":
						RcdNum = DBFunctions.Dbs_Fst_Rcd(connection, ThsFle);
						break;
					case "btnPrevious":
						RcdNum = DBFunctions.Dbs_Prv_Rcd(connection, ThsFle, LstRcd);
						break;
					case "btnLookup":
						RcdNum = DBFunctions.Dbs_Wnd_Rcd(Text1[0], ThsFle);
						break;
					case "btnNext":
						RcdNum = DBFunctions.Dbs_Nxt_Rcd(connection, ThsFle, LstRcd);
						break;
					case "btnLast":
						RcdNum = DBFunctions.Dbs_Lst_Rcd(connection, ThsFle);
						break;
				}

				// A result of 0 or less keeps the current record. Field history is turned off
				// before another record appears, since its indicators belong to the old one.
				if (RcdNum > 0)
				{
                    Mnu_ViewFieldHistory.Checked = false;
                    IsShowingFieldHistory = false;
					Dsp_Rcd(connection, RcdNum);
				}

				ControlEnabled(mbToolBar1.toolStrip_DataControl, true);
                // Focus advances only while the notes panel is hidden; with it visible, Return or
                // Escape in ProcessCmdKey hides it first.
                if (!ImportantNotes.Visible) { FormManager.Frm_Nxt_Tab(this); }
			}
		}

		#endregion

		#region Method_Btn_Sht_Click

		/// <summary>
		/// The button's index in Btn_Sht selects the Text1 box at the same index (button 0 pairs
		/// with the record number box); the phase and job column names go along to the shared
		/// handler.
		/// </summary>
		private void Btn_Sht_Click(object eventSender, EventArgs eventArgs)
		{
			FormManager.Frm_Sht_Clk(Text1[Array.IndexOf(Btn_Sht, eventSender)], ref Changes, ThsFle + ".phsnum", ThsFle + ".jobnum", "job");
		}

        #region Method_Btn_Sht_MouseEnter

        /// <summary>
        /// Same LstFcs handling as the command buttons, so clicking this button does not trigger
        /// the leave-time lookups.
        /// </summary>
        private void Btn_Sht_MouseEnter(object eventSender, EventArgs eventArgs)
		{
			LstFcs = -1;
		}

		#endregion

		#region Method_Btn_Sht_MouseLeave

		private void Btn_Sht_MouseLeave(object eventSender, EventArgs eventArgs)
		{
			LstFcs = 0;
		}

		#endregion

		#endregion

		#region Method_Btn_View_Click
		/// <summary>
		/// Returns early when the button's Tag names an action the user's security restricts, which
		/// also covers Mnu_Routing_Click. Only index 2, the Routing button, has behavior: it opens
		/// the shared grid form on the routing rows of this record, passing inputs and reading
		/// results through GlobalConstants.
		/// </summary>
		private void Btn_View_Click(object eventSender, EventArgs eventArgs)
		{
            if (((Control)eventSender).Tag != null && FormManager.FormActionRestrictedSecurity(((Control)eventSender).Tag.ToString())) { return; }

            int Index = Array.IndexOf(Btn_View, eventSender);

			if (Index == 2)
			{
				// DlgTag is both the grid's column list and the select list of DlgTxt;
				// Mnu_Save_Click writes the grid back with the same column list, so the two must
				// stay in step.
				GlobalConstants.DlgTag = "routin.routto,routin.dscrpt,routin.sentdt,routin.needdt,routin.retdte,routin.ntetxt,routin._idnum";
                GlobalConstants.DlgTxt = "Select " + GlobalConstants.DlgTag + " from routin where routin.rourec = " + MBString.Str_Num_Val(Text1[0].Text).ToString() + " And routin.routbl = " + "'" + ThsFle + " '";
				GlobalConstants.DlgTtl = "Routing";
				GlobalConstants.DlgEdt = -1;
                GlobalConstants.HideAuditHistory = true;
				GlobalConstants.DlgSav = 1;
				// The unsaved routing text and change flag are handed in so a reopened grid shows
				// edits not yet saved.
				GlobalConstants.DlgRtn = RouGrd;
				GlobalConstants.SavGrdStr = RouGrdChg;
				FormManager.Frm_Shw_Frm(null, 1, "GridForm");
				// A non-zero SavGrdStr after the modal grid returns means the grid was saved; its
				// text is kept in RouGrd and both flags mark the record dirty so routing is
				// written on the next save. SavGrdStr is reset because it is a global read by
				// other forms.
				if (GlobalConstants.SavGrdStr != 0)
				{
					GlobalConstants.SavGrdStr = 0;
					Changes = -1;
					RouGrdChg = -1;
					RouGrd = GlobalConstants.DlgRtn;
				}
			}

			Btn_View[Array.IndexOf(Btn_View, eventSender)].Enabled = false;
			Btn_View[Array.IndexOf(Btn_View, eventSender)].Enabled = true;
		}

		#endregion

		#region Method_Btn_Wnd_Click

		/// <summary>
		/// Same index pairing as Btn_Sht_Click, through the lookup window helper.
		/// </summary>
		private void Btn_Wnd_Click(object eventSender, EventArgs eventArgs)
		{
			FormManager.Frm_Wnd_Clk(Text1[Array.IndexOf(Btn_Wnd, eventSender)], ref Changes, ThsFle + ".phsnum", ThsFle + ".jobnum", "job");
		}

        #region Method_Btn_Wnd_MouseEnter

        private void Btn_Wnd_MouseEnter(object eventSender, EventArgs eventArgs)
		{
			LstFcs = -1;
		}

		#endregion

		#region Method_Btn_Wnd_MouseLeave

		private void Btn_Wnd_MouseLeave(object eventSender, EventArgs eventArgs)
		{
			LstFcs = 0;
		}

		#endregion

		#endregion

		#region Method_Check1_Click

		/// <summary>
		/// Any click on Hot List or Lock Edit marks the record changed; CheckStateChanged forwards
		/// here too, so keyboard and code-driven state changes count as well.
		/// </summary>
		private void Check1_Click(object eventSender, EventArgs eventArgs)
		{
			Changes = -1;
		}

        private void Check1_CheckStateChanged(object eventSender, EventArgs eventArgs)
        {
            Check1_Click(eventSender, eventArgs);
        }

		#endregion

		#region Method_Check1_Enter

		private void Check1_Enter(object eventSender, EventArgs eventArgs)
		{
			FormManager.Frm_Cmb_Gfc(Check1[Array.IndexOf(Check1, eventSender)]);
		}
		#endregion

		#region Method_Check1_KeyDown

		/// <summary>
		/// In field history mode every key is swallowed and F12 on a checkbox with recorded changes
		/// opens that field's history. Otherwise the shared key handler runs; unlike the combo and
		/// text handlers, no key is blocked here in security mode, and the security indicator is
		/// refreshed afterward.
		/// </summary>
		private void Check1_KeyDown(Object eventSender, KeyEventArgs eventArgs)
		{
			int KeyCode = (int)eventArgs.KeyCode;

            if (IsShowingFieldHistory)
            {
                if (((VbxCheckBox)eventSender).HasChangeHistory && eventArgs.KeyCode == Keys.F12)
                {
                    var sender = (VbxCheckBox)eventSender;
                    RecordHistory.ShowFieldHistory(headerHistories, sender.DataField, "Correspondence", Text1[0].Text, this);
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

		#endregion

		#region Method_Check1_KeyPress

		/// <summary>
		/// Frm_Cmb_Prs may rewrite the character code by ref; a result of 0 marks the key handled
		/// so the control ignores it, and the possibly changed code replaces KeyChar.
		/// </summary>
		void Check1_KeyPress(Object eventSender, KeyPressEventArgs eventArgs)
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

        #region Method_Cmb_Lst_Click

        /// <summary>
        /// Only button 1, beside the type combo, is defined; it opens the editable list stored
        /// under cortyp and passes CmbType by ref so the list editor can update it.
        /// </summary>
        private void Cmb_Lst_Click(Object eventSender, EventArgs eventArgs) //Required to pick a combo field selection from the list
        {
            int Index = Array.IndexOf(Cmb_Lst, eventSender);

            if (Index == 1)
            {
                ListBoxManager.Lst_Edt_Lst(ref CmbType, "cortyp", "Correspondence Types");
            }
        }

        #endregion

        #region Method_CmbType_Click

        /// <summary>
        /// Choosing a type, by click or by index change, marks the record changed.
        /// </summary>
        private void CmbType_Click(object eventSender, EventArgs eventArgs)
        {
            Changes = -1;
        }
        private void CmbType_SelectedIndexChanged(object eventSender, EventArgs eventArgs)
        {
            CmbType_Click(eventSender, eventArgs);
        }
        #endregion

        #region Method_CmbType_Enter

        private void CmbType_Enter(object eventSender, EventArgs eventArgs)
		{
			FormManager.Frm_Cmb_Gfc(CmbType);
		}

		#endregion

		#region Method_CmbType_KeyDown

		/// <summary>
		/// Same field history handling as Check1_KeyDown; in security mode only F7 gets through,
		/// and the indicator is refreshed after Frm_Cmb_Dwn has handled it.
		/// </summary>
		private void CmbType_KeyDown(Object eventSender, KeyEventArgs eventArgs)
		{
			int KeyCode = (int)eventArgs.KeyCode;

            if (IsShowingFieldHistory)
            {
                if (((VbxComboBox)eventSender).HasChangeHistory && eventArgs.KeyCode == Keys.F12)
                {
                    var sender = (VbxComboBox)eventSender;
                    RecordHistory.ShowFieldHistory(headerHistories, sender.DataField, "Correspondence", Text1[0].Text, this);
                }
                eventArgs.Handled = true;
                return;
            }

            if (IsShowingSecurity && eventArgs.KeyCode != Keys.F7)
            {
                eventArgs.Handled = true;
                return;
            }

            FormManager.Frm_Cmb_Dwn(CmbType, ref KeyCode);
            if (IsShowingSecurity)
            {
                FormManager.UpdateSecurityIndicator(CmbType);
            }
		}

		#endregion

        #region Method_ComboSts_Click

        /// <summary>
        /// Choosing a status marks the record changed, as for the type combo.
        /// </summary>
        private void ComboSts_Click(object eventSender, EventArgs eventArgs)
        {
            Changes = -1;
        }
        private void ComboSts_SelectedIndexChanged(object eventSender, EventArgs eventArgs)
        {
            ComboSts_Click(eventSender, eventArgs);
        }
        #endregion

        #region Method_ComboSts_Enter

        private void ComboSts_Enter(Object eventSender, EventArgs eventArgs)
		{
			FormManager.Frm_Cmb_Gfc(ComboSts);
		}

		#endregion

		#region Method_ComboSts_KeyDown

		/// <summary>
		/// Same history and security filtering as CmbType_KeyDown.
		/// </summary>
		private void ComboSts_KeyDown(Object eventSender, KeyEventArgs eventArgs)
		{
			int KeyCode = (int)eventArgs.KeyCode;

            if (IsShowingFieldHistory)
            {
                if (((VbxComboBox)eventSender).HasChangeHistory && eventArgs.KeyCode == Keys.F12)
                {
                    var sender = (VbxComboBox)eventSender;
                    RecordHistory.ShowFieldHistory(headerHistories, sender.DataField, "Correspondence", Text1[0].Text, this);
                }
                eventArgs.Handled = true;
                return;
            }

            if (IsShowingSecurity && eventArgs.KeyCode != Keys.F7)
            {
                eventArgs.Handled = true;
                return;
            }

            FormManager.Frm_Cmb_Dwn(ComboSts, ref KeyCode);
            if (IsShowingSecurity)
            {
                FormManager.UpdateSecurityIndicator(ComboSts);
            }
		}

		#endregion

		#region Method_ComboSts_KeyPress

		/// <summary>
		/// Same character filtering as Check1_KeyPress.
		/// </summary>
		private void ComboSts_KeyPress(Object eventSender, KeyPressEventArgs eventArgs)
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

		#region Method_Frm6_11_8_Activated

		/// <summary>
		/// SkipActivate at -1 is a one-shot request to ignore this activation; it is cleared and
		/// nothing else runs. Otherwise a pending request to redisplay custom fields is honored,
		/// but only while the form is not maximized, since the docked window is closed in that
		/// state.
		/// </summary>
		private void Frm6_11_8_Activated(Object eventSender, EventArgs eventArgs)
		{
			if (GlobalConstants.SkipActivate == -1)
			{
				GlobalConstants.SkipActivate = 0;
				return;
			}

            if (this.WindowState != FormWindowState.Maximized && _udfMan.UDFData.Count > 0 && _udfMan.RedisplayCustomFieldEntry)
            {
                _udfMan.RedisplayCustomFieldEntry = false;
                ShowCustomFieldsScreen(false, true);
            }
        }

        /// <summary>
        /// Lets other code run setup before the form is shown; the Load event calls MyOnLoad as
        /// well, and OnLoadRan makes the second call return at once.
        /// </summary>
        public void BackgroundLoad()
        {
            MyOnLoad();
        }

        #endregion

        #region Method_MyOnLoad

        /// <summary>
        /// One-time setup. ThsFle is set first because the toolbar handlers, Frm_Frm_Lod and the
        /// custom-field manager all work on the table it names.
        /// </summary>
        private void MyOnLoad()
        {
            if (OnLoadRan) { return; }
            OnLoadRan = true;
            ThsFle = "coresp";

            // Entries are added in order, so each list index plus one equals the entry's leading
            // number: index 0 holds 1 - Open, index 4 holds 5 - Void.
            ComboSts.Items.Add("1 - Open");
            ComboSts.Items.Add("2 - Submitted");
            ComboSts.Items.Add("3 - Resubmitted");
            ComboSts.Items.Add("4 - Closed");
            ComboSts.Items.Add("5 - Void");

            // Saved before any resize rewrites the caption.
            formBasicCaption = this.Text;

            ConfigureToolBar();
            FormManager.Frm_Frm_Lod(ref Changes, ThsFle, this);

            // Custom fields are loaded and given defaults before the docking decision, which
            // depends on the loaded table.
            _udfMan.Populate(ThsFle, MBString.Str_Num_Val(Text1[0].Text));
            FormManager.SetUDFDefaults(_udfMan);

            _udfMan.IsBoltedEntryScreen = FormManager.IsDockingCustomFieldEntryScreen(_udfMan.UDFTable);

            ImportantNotes.SetFonts();

            FrmSave = GlobalConstants.PmSave;
            mblnHasFormDeleteRights = GlobalConstants.gblnHasDeleteRights;

            // Delete starts disabled; Dsp_Rcd enables it once a record is shown.
            mbToolBar1.SetCommandButtonEnablement("btnCut", false);
            Mnu_Delete.Enabled = false;

            // Supervisors keep the View menu with both history items off until Dsp_Rcd enables
            // them; other users lose the whole View menu, Security included.
            if (Security.IsUserSupervisor(GlobalConstants.CurUsr))
            {
                Mnu_ViewRecordHistory.Enabled = false;
                Mnu_ViewFieldHistory.Enabled = false;
            }
            else
            {
                MainMenu1.Items.RemoveByKey("Mnu_View");
            }

            // Menu handlers are hooked after the View menu may have been removed, so a removed
            // menu gets none.
            foreach(ToolStripMenuItem menuItem in MainMenu1.Items)
            {
                AddMenuItemHandlers(menuItem);
            }

            // For the Canadian edition the zip design width shrinks before CompressTheForm first
            // runs, so every later layout pass uses the smaller width.
            if (GateKeeper.GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.Canada)
            {
                zipTextBoxDesignWidth -= FormManager.PostalCodeTextBoxSizeReductionForCanada;
                FormManager.AdjustStateAndZipCodeTextboxForCanada(Text1[21], Text1[20]);
                isZipCodeRequired = FormManager.IsZipCodeRequired(Text1[20]);
            }

            // Any change flag raised during setup is cleared so a freshly opened form does not
            // count as edited.
            Changes = 0;

            WindowState = FormManager.GetDefaultWindowState(this);

        }

        private void Frm6_11_8_Load(Object eventSender, EventArgs eventArgs)
        {
            MyOnLoad();
        }

        #endregion

        #region Method_Frm6_11_8_FormClosing

        /// <summary>
        /// Only closes started by the user, Task Manager or Windows shutdown ask about saving;
        /// other close reasons go ahead silently. Answer 2 cancels the close, 6 saves and cancels
        /// if the form is still dirty, and any other answer closes with the edits dropped.
        /// </summary>
        private void Frm6_11_8_FormClosing(Object eventSender, FormClosingEventArgs eventArgs)
        {
            CloseReason UnloadMode = eventArgs.CloseReason;
            switch (UnloadMode)
            {
                case CloseReason.UserClosing:
                case CloseReason.TaskManagerClosing:
                case CloseReason.WindowsShutDown:
                    switch (FormManager.Frm_Ext_Msg(IsRecordChanged()))
                    {
                        case 2:
                            eventArgs.Cancel = true;
                            return;
                        case 6:
                            Mnu_Save_Click(Mnu_Save, eventArgs);
                            if (IsRecordChanged() != 0)
                            {
                                eventArgs.Cancel = true;
                                return;
                            }
                            break;
                    }
                    break;
            }
        }

        #endregion
        #region Method_Frm6_11_8_Resize

        /// <summary>
        /// Relays out the columns on every size change, then keeps the docked custom-field window
        /// consistent: maximizing closes it and saves the docking state, other sizes keep it
        /// against the right edge and no taller than this form. The caption is rebuilt last from
        /// the new width.
        /// </summary>
        private void Frm6_11_8_Resize(Object eventSender, EventArgs eventArgs)
        {
            CompressTheForm();

            // Tells the custom-field manager whether this form is maximized.
            _udfMan.IsParentMaximized = this.WindowState == FormWindowState.Maximized;

            if (_udfMan.IsBoltedEntryScreen)
            {
                if(this.WindowState == FormWindowState.Maximized)
                {
                    if(customFields != null)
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
                        customFields.Left = this.Left + this.Width;
                        customFields.Top = this.Top;

                        if(customFields.Height > this.Height) { customFields.Height = this.Height; }
                    }
                }
            }
            
            this.Text = FormManager.GetDynamicWindowTitle(formBasicCaption, this.Width, this.Font, ControlBox, MinimizeBox, MaximizeBox);
        }

        /// <summary>
        /// Spreads the gap from the design width over three columns, each taking a third of it by
        /// integer division. Example at dpiFactor 1: a width of 900 gives 975 - 900 = 75 and
        /// compression 25, so wide boxes become 175 and medium ones 145; a width of 1035 gives -20,
        /// so they grow to 220 and 190. The designer's MinimumSize and MaximumSize clamp most
        /// boxes, which is why positions below come from the resulting widths.
        /// </summary>
        private void CompressTheForm()
        {
            var widthReduction = formDesignWidth - this.Width;

            var divisor = 3;
            var compression = widthReduction / divisor;

            //Column 1 text boxes
            Text1[3].Width = textBoxDesignWidth - compression;
            Text1[8].Width = textBoxDesignWidth - compression;
            Text1[19].Width = textBoxDesignWidth - compression;
            Text1[7].Width = textBoxDesignWidth - compression;
            Text1[17].Width = textBoxDesignWidth - compression;
            Text1[18].Width = textBoxDesignWidth - compression;

            //Column 2 text boxes
            Text1[13].Width = textBoxDesignWidth - compression;
            Text1[12].Width = textBoxDesignWidth - compression;
            Text1[9].Width = textBoxDesignWidth - compression;
            Text1[11].Width = textBoxDesignWidth - compression;
            Text1[4].Width = textBoxDesignWidth - compression;
            Text1[2].Width = textBoxDesignWidth - compression;
            // The zip box shrinks by the same amount from its own design width.
            Text1[20].Width = zipTextBoxDesignWidth - compression;

            //Column 3 text boxes
            ComboSts.Width = mediumTextBoxDesignWidth - compression;
            CmbType.Width = mediumTextBoxDesignWidth - compression;
            Text1[6].Width = mediumTextBoxDesignWidth - compression;
            Text1[10].Width = mediumTextBoxDesignWidth - compression;
            Text1[5].Width = mediumTextBoxDesignWidth - compression;
            Text1[22].Width = mediumTextBoxDesignWidth - compression;

            //Column 2 left location realignment
            var newLeft = Text1[3].Left + Text1[3].Width + spaceBeforeColumnTwo;

            // Column two starts a fixed gap after the actual right edge of the job box, so it
            // follows whatever width the clamp allowed.
            Text1[13].Left = newLeft;
            Text1[12].Left = newLeft;
            Text1[9].Left = newLeft;
            Text1[11].Left = newLeft;
            Text1[4].Left = newLeft;
            Text1[2].Left = newLeft;
            Text1[21].Left = newLeft;

            // Zip is right-aligned with the city box above it, while the state box stays at the
            // column's left edge.
            Text1[20].Left = Text1[2].Right - Text1[20].Width;
            FormManager.ResizeLabelForZipCodeTextBoxForCanada(Text1[21], Text1[20], isZipCodeRequired);

            //Column 3 left location realignment
            var newLeft2 = Text1[13].Left + Text1[13].Width + spaceBeforeColumnThree;

            // Column three starts a fixed gap after the client box's actual right edge.
            ComboSts.Left = newLeft2;
            CmbType.Left = newLeft2;
            Text1[6].Left = newLeft2;
            Text1[10].Left = newLeft2;
            Text1[5].Left = newLeft2;
            Text1[22].Left = newLeft2;

            //Note checkbox column alignment
            Cmb_Lst[1].Left = CmbType.Right + 1;
            // Hot List lines up with column three, 1 pixel in.
            Check1[1].Left = newLeft2 + 1;

            // Lock Edit is right-aligned with the received-date box, with 6 scaled pixels of
            // overhang, but kept at least 12 scaled pixels right of Hot List. Example at dpiFactor
            // 1: if Text1[22] ends at 903 and Lock Edit is 74 wide, the target is 835; if Hot List
            // ends at 830, 835 is below 842, so Lock Edit moves to 842.
            var tempLocation = Text1[22].Right - Check1[2].Width + (int)(6 * GlobalConstants.dpiFactor);

            if (tempLocation < Check1[1].Right + (int)(12 * GlobalConstants.dpiFactor))
            {
                Check1[2].Left = Check1[1].Right + (int)(12 * GlobalConstants.dpiFactor);
            }
            else
            {
                Check1[2].Left = tempLocation;
            }
        }

        #endregion

        #region Method_Frm6_11_8_Closed

        /// <summary>
        /// Unhooks the menu key handlers added at load, releases the attachment manager and this
        /// form's global state, clears the lookup globals, and closes and disposes the docked
        /// custom-field window if it still exists.
        /// </summary>
        private void Frm6_11_8_Closed(Object eventSender, EventArgs eventArgs)
        {
            foreach (ToolStripMenuItem menuItem in MainMenu1.Items)
            {
                RemoveMenuItemHandlers(menuItem);
            }
            _dropMan.Dispose();
            FormManager.Frm_Unl_Glb(this);
            GlobalConstants.WndSql = "";
            GlobalConstants.WndSrc = 0;

            if(customFields != null)
            {
                customFields.Close();
                customFields.Dispose();
            }
        }

        #endregion

        #region Method_Frm6_11_8_LocationChanged

        /// <summary>
        /// Ignored until the base form reports it has loaded; afterward a visible docked
        /// custom-field window follows the form's right edge.
        /// </summary>
        private void Frm6_11_8_LocationChanged(Object eventSender, EventArgs eventArgs)
        {
            if (!HasLoaded) { return; }

            if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
            {
                customFields.Left = this.Left + this.Width;
                customFields.Top = this.Top;
            }
        }

        #endregion

        #region Method_mnu_Context_Click

        /// <summary>
        /// Opens help at the HelpContextID assigned in InitializeComponent; the help manager is
        /// disposed after showing it.
        /// </summary>
        public void mnu_Context_Click(Object eventSender, EventArgs eventArgs)
		{
            using (HelpManager helpManager = new HelpManager(HelpSystem.RalviZo, GateKeeper.GetProductEdition()))
            {
                helpManager.ShowHelp(HelpContextID);
            }
		}

		#endregion

		#region Method_Mnu_Copy_Click

		/// <summary>
		/// Keeps the form's text and a separate list of custom-field values; new UDFObject entries
		/// are built so later edits to the live list's entries do not reach the copy's entries.
		/// </summary>
		public void Mnu_Copy_Click(Object eventSender, EventArgs eventArgs)
		{
            CpyTxt = FormManager.Frm_Cpy_Txt(this);
            
            _copyUDMan = new UDFManager();
            foreach (var udfColumn in _udfMan.UDFData)
            {
                var copy = new UDFObject(udfColumn.TableDotField, udfColumn.DisplayOrder, udfColumn.Value, udfColumn.IsCheckbox);
                _copyUDMan.UDFData.Add(copy);
            }
        }

		#endregion

		#region Method_Mnu_Count_Click

		/// <summary>
		/// Reports how many rows the table holds, as returned by Dbs_Rcd_Cnt.
		/// </summary>
		public void Mnu_Count_Click(Object eventSender, EventArgs eventArgs)
		{
			using (Connection connection = (DatabaseConnection.singleton.Database).CreateConnection())
			{
				int Counter = 0;

				Counter = DBFunctions.Dbs_Rcd_Cnt(connection, ThsFle);

				MBMessageBox.mbMsgBox(Counter.ToString() + " records found.");
			}
		}

		#endregion

		#region Method_Mnu_Delete_Click

		/// <summary>
		/// Deletes the shown record after a rights check and a confirmation. Its text is captured
		/// into CpyTxt first, so Paste can rebuild it as a new record afterward.
		/// </summary>
		public void Mnu_Delete_Click(Object eventSender, EventArgs eventArgs)
		{
			int Buttons = 0; 
			string Ky1Txt = string.Empty;
			bool isAttachementFound = false; 

			if (MessageStrings.Displayed_No_Delete_Right_Message(GlobalConstants.CurUsr, mblnHasFormDeleteRights))
			{
				return;
			}

			CpyTxt = FormManager.Frm_Cpy_Txt(this);
			Ky1Txt = MBString.Str_Num_Val(Text1[0].Text).ToString();

			if (DBFunctions.Dbs_Cnf_Del())
			{
				using (Connection connection = (DatabaseConnection.singleton.Database).CreateConnection())
				{
					try
					{
						// Attachments, the routing check and the record row share one transaction;
						// it is committed only when the routing step reports nothing blocking and
						// the row delete succeeds, and otherwise it is disposed uncommitted and
						// the form keeps the record.
						using (Transaction transaction = connection.BeginTransaction())
						{
							_dropMan.DeleteAttachments(transaction);
							// A true result stops the delete before the record row is touched.
							isAttachementFound = DBFunctions.DeleteRoutingFailed(transaction, MBString.Str_Num_Val(Ky1Txt), ThsFle, Buttons);
							if (!isAttachementFound)
							{
								if (DBFunctions.Dbs_Del_Rcd(transaction, ThsFle, Ky1Txt, "recnum", Buttons))
								{
									//Commit the Transaction
									transaction.Commit();
									Mnu_New_Click(this.Mnu_New, eventArgs);
								}
							}
						}
					}
					catch (SQLException exc)
					{
						// Database errors are logged and shown; the form is not cleared.
						Log.Exception(exc);
						MessageStrings.ShowSQLErrorMessage(exc.Message);
					}
				}
			}
		}

		#endregion

		#region Method_Mnu_Exit_Click

		/// <summary>
		/// Applies the same save prompt as navigation before closing; FormClosing then runs its own
		/// check.
		/// </summary>
		public void Mnu_Exit_Click(Object eventSender, EventArgs eventArgs)
		{
			switch (FormManager.Frm_Ext_Msg(IsRecordChanged()))
			{
				case 2:
					return;
				case 6:
					Mnu_Save_Click(Mnu_Save, eventArgs);
					if (IsRecordChanged() != 0) { return; }
					break;
			}
            this.Close();
        }

		#endregion

		#region Method_Mnu_Find_Click

		/// <summary>
		/// Passes the search request to the modal query window through globals; FndQry is reset
		/// afterward because it is a global other forms read.
		/// </summary>
		public void Mnu_Find_Click(Object eventSender, EventArgs eventArgs)
		{
			GlobalConstants.FndQry = -1;
			GlobalConstants.DlgTxt = ThsFle;
			GlobalConstants.QGrdDrill = 1;

			FormManager.Frm_Shw_Frm(Queries.DefInstance, 1);

			GlobalConstants.FndQry = 0;
		}

		#endregion

		#region Method_mnu_Help_Click

		public void mnu_Help_Click(Object eventSender, EventArgs eventArgs)
		{
		}

		#endregion
		#region Method_Mnu_New_Click

		/// <summary>
		/// Clears the form for a new record after the save prompt and resets every piece of
		/// per-record state: attachments, field history, custom fields, notes panel, menu states,
		/// lock and routing state, and the lookup globals.
		/// </summary>
		public void Mnu_New_Click(Object eventSender, EventArgs eventArgs)
		{
			switch (FormManager.Frm_Ext_Msg(IsRecordChanged()))
			{
				case 2:
					return;
				case 6:
					Mnu_Save_Click(this.Mnu_Save, eventArgs);
					if (IsRecordChanged() != 0) { return; }
					break;
			}

			FormManager.Frm_Clr_Frm(this, ref Changes);

            _dropMan.ClearAll();

            // Field history mode ends and its menu items are disabled until Dsp_Rcd shows a
            // record.
            headerHistories = new List<FieldChange>();
            Mnu_ViewFieldHistory.Checked = false;
            Mnu_ViewRecordHistory.Enabled = false;
            Mnu_ViewFieldHistory.Enabled = false;
            IsShowingFieldHistory = false;

            // Custom values are cleared, then RefreshCustomFields reloads definitions if needed
            // and re-points them before defaults are applied.
            _udfMan.ClearData();
            RefreshCustomFields();
            FormManager.SetUDFDefaults(_udfMan);

            // A docked custom-field window is rebuilt for the blank record.
            if (_udfMan.IsBoltedEntryScreen)
            {
                ShowCustomFieldsScreen(true, true);
            }

			// Zeroed here, so Mnu_Save_Click has to set it after calling this method.
			lastNewRecordNumber = 0;
            ImportantNotes.Visible = false;
			mbToolBar1.SetCommandButtonEnablement("btnCut", false);
			Mnu_Delete.Enabled = false;
			
			// A blank form accepts Paste and templates but offers no Delete.
			mbToolBar1.SetCommandButtonEnablement("btnPaste", true);
			Mnu_Paste.Enabled = true;
			Mnu_Template.Enabled = true;

			LckEdt = 0;
			RouGrd = "";
			RouGrdChg = 0;

			GlobalConstants.JobAct = "";
			GlobalConstants.WndSql = "";
			GlobalConstants.WndSrc = 0;

			// When the form named Frm6_12 is open, its Text1[1] value seeds the job box; both
			// change flags are cleared so this prefill alone does not count as an edit.
			if (FormManager.Frm_Is_Opn("Frm6_12"))
			{
				Text1[3].Text = Frm6_12.DefInstance.Text1[1].Text;
				Changes = 0;
                _udfMan.Changes = false;
			}
		}

		#endregion

		#region Method_Mnu_Notes_Click

		/// <summary>
		/// Edits the hidden notes box through the note editor, which updates Changes by ref. The
		/// text from before the edit goes to DisplayImportantNote, which picks the notes to show
		/// from the old and new text; with the pop-up turned off globally the panel is hidden
		/// instead.
		/// </summary>
		public void Mnu_Notes_Click(Object eventSender, EventArgs eventArgs)
		{
            string priorImportantNotes = Text1[14].Text;
            FormManager.Frm_Edt_Nte(Text1[14], ref Changes);

            if (!GlobalConstants.HideImportantNotesPopUpOnSave)
            {
                DisplayImportantNote(priorImportantNotes);
            }
            else 
            {
                ImportantNotes.Visible = false;
            }
        }

		#endregion

		#region Method_Mnu_Paste_Click

		/// <summary>
		/// Fills the form from CpyTxt, then aligns lock state, attachments and custom fields with
		/// the pasted job and record number.
		/// </summary>
		public void Mnu_Paste_Click(Object eventSender, EventArgs eventArgs)
		{
			FormManager.Frm_Pst_Txt(ThsFle, ref Changes, this, CpyTxt);

			// this is to prevent user from leaving the record in a locked state, since the user is creating a new record
			Check1[2].CheckState = System.Windows.Forms.CheckState.Unchecked;

            // Attachments are re-pointed at the pasted job and record number.
            _dropMan.UpdateParentOwner(MBString.Str_Num_Val(Text1[3].Text), MBString.Str_Num_Val(Text1[0].Text), Text1[0].Text.Trim());

            // Copied values are applied only to fields whose TableDotField exists in the current
            // list; others are ignored.
            foreach (var udfColumn in _copyUDMan.UDFData)
            {
                var updateColumn = _udfMan.UDFData.Find(i => i.TableDotField == udfColumn.TableDotField);
                if (updateColumn != null)
                {
                    updateColumn.Value = udfColumn.Value;
                }
            }
            // Custom fields move to the record number now in the form.
            _udfMan.UpdateParentRecord(MBString.Str_Num_Val(Text1[0].Text));

            if (_udfMan.IsBoltedEntryScreen && _udfMan.UDFData.Count > 0)
            {
                ShowCustomFieldsScreen(true, false);
            }
        }

		#endregion

		#region Method_Mnu_Print_Click

		/// <summary>
		/// Prints the shown record through the report window. If the user chose to save first and
		/// the record was new, the box read before saving holds 0, so the number Save recorded is
		/// used instead. Example: a new record saved as 1042 gives PrtRecNum coresp.recnum,1042.
		/// </summary>
		public void Mnu_Print_Click(Object eventSender, EventArgs eventArgs)
		{
			string recText = Text1[0].Text;
			switch (FormManager.Frm_Ext_Msg(IsRecordChanged()))
			{
				case 2:
					return;
				case 6:
					Mnu_Save_Click(Mnu_Save, eventArgs);
					if (IsRecordChanged() != 0) { return; }
					if (MBString.Str_Num_Val(recText) == 0) { recText = lastNewRecordNumber.ToString(); }
					break;
			}

			// RptMn1 to RptMn3 carry 6, 11 and 8, the numbers in this form's caption, and Modal
			// becomes 1 or 0 through Convert.ToInt32.
			GlobalConstants.PrtRecNum = "coresp.recnum," + recText;
			GlobalConstants.RptMn1 = 6;
			GlobalConstants.RptMn2 = 11;
			GlobalConstants.RptMn3 = 8;

			FormManager.Frm_Shw_Frm(ReportPrinting.DefInstance, Convert.ToInt32(Modal));
		}
		#endregion

		#region Method_Mnu_Recall_Click

		/// <summary>
		/// After the save prompt, Frm_Lst_Rcd yields a record number from LstRcd and that record is
		/// displayed.
		/// </summary>
		public void Mnu_Recall_Click(Object eventSender, EventArgs eventArgs)
		{
			using (Connection connection = (DatabaseConnection.singleton.Database).CreateConnection())
			{
				switch (FormManager.Frm_Ext_Msg(IsRecordChanged()))
				{
					case 2:
						return;
					case 6:
						Mnu_Save_Click(this.Mnu_Save, eventArgs);
						if (IsRecordChanged() != 0) { return; }
						break;
				}

				decimal NewRcd = FormManager.Frm_Lst_Rcd(ref LstRcd, this);
				Dsp_Rcd(connection, NewRcd);
				FormManager.Frm_Nxt_Tab(this);
			}
		}

		#endregion

		#region Method_Mnu_Routing_Click

		/// <summary>
		/// Routes through the Routing button so its security check applies to the menu item too.
		/// </summary>
		public void Mnu_Routing_Click(Object eventSender, EventArgs eventArgs)
		{
			Btn_View_Click(Btn_View[2], eventArgs);
		}

		#endregion

		#region Method_Mnu_Save_Click

		/// <summary>
		/// Validates and writes the record, then clears the form. Checks run in order: save right,
		/// whether anything changed, lock, header validation, custom-field validation and required
		/// custom fields. Each failure returns with the form still dirty, which callers detect
		/// through IsRecordChanged.
		/// </summary>
		public void Mnu_Save_Click(Object eventSender, EventArgs eventArgs)
		{
            string FldNam = string.Empty;
            string SavRou = string.Empty;
            decimal NewRcd = 0;
			decimal Ky1Num = 0;

            string table_dot_fields_from_query_grid_clause = string.Empty;

            // Zeroed first so a failed save never leaves an older number for Print.
            lastNewRecordNumber = 0;

            if (MessageStrings.Sec_Msg(GlobalConstants.CurUsr, FrmSave))
            {
                return;
            }

            // Nothing is written when neither header nor custom fields changed.
            if (IsRecordChanged() != 0)
			{
				Ky1Num = MBString.Str_Num_Val(Text1[0].Text);

				// The job number is placed in the JobAct global for the save; Mnu_New_Click clears
				// it afterward.
				GlobalConstants.JobAct = MBString.Str_Num_Val(Text1[3].Text).ToString();

				// Only an existing record that was displayed locked (LckEdt 1) and is still
				// checked is refused; a new record, with Ky1Num 0, is never blocked here.
				if (Ky1Num > 0 && Check1[2].CheckState == CheckState.Checked && LckEdt == 1)
				{
					int DisplayResult = 0;
					MessageStrings.Std_Msg(32, ref DisplayResult, "");
					return;
				}
				if (FormManager.Frm_Vfy_Txt(this, Ky1Num) == 0)
				{
					return;
				}

                string missingTableDotField = string.Empty;
                // Custom fields are loaded when nothing is cached yet, so the checks below see
                // them.
                if (_udfMan.UDFData.Count == 0)
                {
                    _udfMan.Populate(ThsFle, MBString.Str_Num_Val(Text1[0].Text));
                }
                if (_udfMan.UDFData.Count > 0)
                {
                    // A visible docked window is validated through its own controls, with focus
                    // moved there for any message and then back; otherwise the values themselves
                    // are checked, and the custom-field screen opens to correct them.
                    if (customFields != null && customFields.Visible)
                    {
                        customFields.Focus();
                        if (FormManager.Frm_Vfy_Txt(customFields, Ky1Num) == 0)
                        {
                            return;
                        }
                        this.Focus();
                    }
                    else if (!FormManager.IsValidCustomFieldEntries(_udfMan))
                    {
                        UserDefinedFields.DefInstance.HasInvalidEntry = true;
                        ShowCustomFieldsScreen(false, true);
                        return;
                    }
                }
                // A missing required custom field is named to whichever window shows custom
                // fields, and focus is sent to it.
                if (!FormManager.HasUDFRequiredFields(_udfMan, Ky1Num, out missingTableDotField))
                {
                    if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
                    {
                        customFields.MissingTableDotField = missingTableDotField;
                        customFields.Focus();
                        customFields.SetFocusToMissingRequiredField();
                    }
                    else
                    {
                        UserDefinedFields.DefInstance.MissingTableDotField = missingTableDotField;
                        ShowCustomFieldsScreen(false, true);
                    }
                    return;
                }

                using (Connection connection = (DatabaseConnection.singleton.Database).CreateConnection())
				{
					try
					{
						using (Transaction transaction = connection.BeginTransaction())
						{
                            String blkFrm = string.Empty;
							// Dbs_Sav_Frm returns the saved record's number, new or existing, and
							// the block form name the custom-field save needs. A result of 0 means
							// the header was not saved, and returning inside the using block
							// leaves the transaction uncommitted.
							NewRcd = DBFunctions.Dbs_Sav_Frm(transaction, ref LstRcd, ThsFle, this, FldNam, out blkFrm);
                            if (NewRcd == 0) { return; }

                            SavRou = NewRcd.ToString();

                            // Routing rows for this record and table are written when there is
                            // routing text, or when the grid reported a save even with empty text.
                            if (RouGrd != "" || RouGrdChg == -1)
                            {
                                table_dot_fields_from_query_grid_clause = "routin.routto,routin.dscrpt,routin.sentdt,routin.needdt,routin.retdte,routin.ntetxt,routin._idnum";
                                var whereclausefield = new Dictionary<string, string>();
                                whereclausefield.Add("rourec", SavRou);
                                whereclausefield.Add("routbl", ThsFle);
                                DBFunctions.SaveGridFromString(transaction, "routin", table_dot_fields_from_query_grid_clause, RouGrd, whereclausefield);
                            }

                            // Attachments and custom fields move to the saved number, which
                            // matters for a new record whose number did not exist before.
                            _dropMan.UpdateAttachments(MBString.Str_Num_Val(Text1[3].Text), NewRcd);
                            _dropMan.Save(transaction);
                            _udfMan.UpdateParentRecord(NewRcd);
                            _udfMan.Save(transaction, blkFrm);
                            // Committed only after every write above has succeeded.
                            transaction.Commit();
						}
					}
					catch (SQLException exc)
					{
						// An SQL failure is logged and shown and the method returns, leaving the
						// form dirty so callers stop.
						Log.Exception(exc);
						MessageStrings.ShowSQLErrorMessage(exc.Message);
						return;
					}
				}

				if (GlobalConstants.AssNew == -1)
				{
					DBFunctions.Dbs_Sav_Frm_AssNewMsg(NewRcd);
				}

				// Both flags are cleared before Mnu_New_Click so it clears the form without
				// prompting.
				Changes = 0;
                _udfMan.Changes = false;
				Mnu_New_Click(Mnu_New, eventArgs);

				// For a new record the number is stored after Mnu_New_Click, which zeroes it;
				// Print and Save And Print read it next.
				if (Ky1Num == 0)
				{
					FormManager.Frm_Set_Fcs(Text1[3]);
                    lastNewRecordNumber = NewRcd;
				}
            }
		}
        /// <summary>
        /// Saves then prints. The record number is read before saving because a successful save
        /// clears the form; for a new record it is 0, and the number recorded by the save is
        /// printed instead. With nothing to save it behaves like Print.
        /// </summary>
        private void Mnu_SavePrint_Click(object sender, EventArgs eventArgs)
        {
            var originalRecordNumber = MBString.Str_Num_Val(Text1[0].Text);

            if (IsRecordChanged() != 0)
            {
                // PerformClick goes through the menu's Click handler, Mnu_Save_Click.
                Mnu_Save.PerformClick();
                if (IsRecordChanged() != 0) { return; }

                decimal correspondenceNumber = default(decimal);
                if (originalRecordNumber > 0)  { correspondenceNumber = originalRecordNumber;  }
                else                           { correspondenceNumber = lastNewRecordNumber;   }

                GlobalConstants.PrtRecNum = "coresp.recnum," + correspondenceNumber.ToString();
                GlobalConstants.RptMn1 = 6;
                GlobalConstants.RptMn2 = 11;
                GlobalConstants.RptMn3 = 8;

                FormManager.Frm_Shw_Frm(ReportPrinting.DefInstance, Convert.ToInt32(Modal));
            }
            else
            {
                Mnu_Print.PerformClick();
            } 
        }

        #endregion

		#region Method_Mnu_SaveTmpl_Click

		/// <summary>
		/// M6M11M8 keys templates to this form; loading uses the same key.
		/// </summary>
		public void Mnu_SaveTmpl_Click(Object eventSender, EventArgs eventArgs)
		{
			FormManager.Frm_Sve_Tmp(this, "M6M11M8", _udfMan);
		}

		#endregion

		#region Method_Mnu_Template_Click

		/// <summary>
		/// Opens the template chooser; a non-empty DlgTxt afterward names the chosen template,
		/// which is loaded into the form and custom fields and followed by the same notes,
		/// custom-field and attachment refresh a displayed record gets.
		/// </summary>
		public void Mnu_Template_Click(Object eventSender, EventArgs eventArgs)
		{
			GlobalConstants.TmpltFrm = "M6M11M8";

			FormManager.Frm_Shw_Frm(Templates.DefInstance, 1);

			if (GlobalConstants.DlgTxt != "")
			{
                FormManager.Frm_Lod_Tmp(this, "M6M11M8", GlobalConstants.DlgTxt, ref Changes, _udfMan);
                DisplayImportantNote();

                if (_udfMan.IsBoltedEntryScreen && _udfMan.UDFData.Count > 0)
                {
                    ShowCustomFieldsScreen(true, false);
                }

                _dropMan.UpdateParentOwner(MBString.Str_Num_Val(Text1[3].Text), MBString.Str_Num_Val(Text1[0].Text), Text1[0].Text.Trim());
			}
			// With no templates left the menu item is disabled.
			if (GlobalConstants.NumTmpl == 0)
			{
				Mnu_Template.Enabled = false;
			}
		}

		#endregion

		#region Method_Mnu_Undo_Click

		/// <summary>
		/// Sends Ctrl+Z as keystrokes to the control with focus.
		/// </summary>
		public void Mnu_Undo_Click(Object eventSender, EventArgs eventArgs)
		{
			System.Windows.Forms.SendKeys.Send("^Z");
		}

		#endregion

		#region Method_Text1_Enter

		/// <summary>
		/// Entering a box resets LstFcs to 0, so its later Leave runs lookups unless a button hover
		/// sets -1 in between.
		/// </summary>
		private void Text1_Enter(Object eventSender, EventArgs eventArgs)
		{
			LstFcs = 0;
			FormManager.Frm_Txt_Gfc(ref Changes, Text1[Array.IndexOf(Text1, eventSender)]);
		}

		#endregion

		#region Method_Text1_KeyDown

		/// <summary>
		/// In field history mode all keys are swallowed, with F12 opening the history of a box that
		/// has changes; in security mode only F7 gets through. Otherwise the shared handler
		/// processes the key with the phase and job column names.
		/// </summary>
		private void Text1_KeyDown(System.Object eventSender, KeyEventArgs eventArgs)
		{
			int KeyCode = (int)eventArgs.KeyCode;
			// Modifier bits sit above the key code in KeyData, so dividing by 0x10000 leaves 1 for
			// Shift, 2 for Control and 4 for Alt. Example: Ctrl+Shift+A has KeyData 0x30041,
			// giving 3.
			int Shift = (int)eventArgs.KeyData / 0x10000;

            if (IsShowingFieldHistory)
            {
                if (((VbxTextBox)eventSender).HasChangeHistory && eventArgs.KeyCode == Keys.F12)
                {
                    var sender = (VbxTextBox)eventSender;
                    RecordHistory.ShowFieldHistory(headerHistories, sender.DataField, "Correspondence", Text1[0].Text, this);
                }
                eventArgs.Handled = true;
                return;
            }

            if (IsShowingSecurity && eventArgs.KeyCode != Keys.F7)
            {
                eventArgs.Handled = true;
                return;
            }

			LstFcs = 0;
			FormManager.Frm_Key_Dwn(Text1[Array.IndexOf(Text1, eventSender)], KeyCode, Shift, ref Changes, ThsFle + ".phsnum", ThsFle + ".jobnum", "job");
            var indexPosition = Array.IndexOf(Text1, eventSender);
            // F7 on the zip box can change whether it is required, so the label is resized to
            // match.
            if (eventArgs.KeyCode == Keys.F7 && indexPosition == 20)
            {
                isZipCodeRequired = FormManager.IsZipCodeRequired(Text1[20]);
                FormManager.ResizeLabelForZipCodeTextBoxForCanada(Text1[21], Text1[20], isZipCodeRequired);
            }
            if (IsShowingSecurity)
            {
                FormManager.UpdateSecurityIndicator(Text1[Array.IndexOf(Text1, eventSender)]);
            }
        }

		#endregion

		#region Method_Text1_KeyPress

		/// <summary>
		/// Frm_Txt_Lng may rewrite or zero the character and updates Changes; zero swallows the
		/// key.
		/// </summary>
		void Text1_KeyPress(Object eventSender, KeyPressEventArgs eventArgs)
		{
			int KeyAscii = eventArgs.KeyChar;

			FormManager.Frm_Txt_Lng(ref Changes, ref KeyAscii, Text1[Array.IndexOf(Text1, eventSender)]);

			if (KeyAscii == 0)
			{
				eventArgs.Handled = true; 
			}
			eventArgs.KeyChar = Convert.ToChar(KeyAscii);
		}

		#endregion

		#region Method_CmbType_KeyPress

		/// <summary>
		/// Same character filtering as Check1_KeyPress.
		/// </summary>
		void CmbType_KeyPress(Object eventSender, KeyPressEventArgs eventArgs)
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

		#region Method_Text1_Leave

		/// <summary>
		/// Runs field-specific lookups when a box loses focus. LstFcs -1 means focus left toward a
		/// button or was moved by this method, so the lookups are skipped once and the flag reset.
		/// </summary>
		private void Text1_Leave(Object eventSender, EventArgs eventArgs)
		{
			decimal PhnRcd;
            string RecNum = string.Empty;
            string TxtAdd = string.Empty;
			decimal ClnRcd;
			int LstIdx = 0;

			if (LstFcs == -1)
			{
				LstFcs = 0;
				return;
			}

			if (LstFcs == 0)
			{
				// Lookups run only when the box's own form is the active one, compared by caption
				// text, so focus moving to another window does not trigger them.
				if (Form.ActiveForm != null)
				{
					if ((Text1[Array.IndexOf(Text1, eventSender)].FindForm()).Text == Form.ActiveForm.Text)
					{
						// Leaving the phase box places the job number in JobAct.
						if (Array.IndexOf(Text1, eventSender) == 8)
						{
							GlobalConstants.JobAct = MBString.Str_Num_Val(Text1[3].Text).ToString();
						}
					}
				}

                LstIdx = FormManager.Frm_Txt_Lfc(Text1[Array.IndexOf(Text1, eventSender)]);

				// Checked again because Frm_Txt_Lfc runs in between.
				if (Form.ActiveForm != null)
				{
					if ((Text1[Array.IndexOf(Text1, eventSender)].FindForm()).Text == Form.ActiveForm.Text)
					{
						using (Connection connection = (DatabaseConnection.singleton.Database).CreateConnection())
						{
							switch (Array.IndexOf(Text1, eventSender))
							{
								// Leaving a non-empty record number box loads that record.
								case 0:
									if (Text1[0].Text != "")
									{
										PhnRcd = MBString.Str_Num_Val(Text1[0].Text);
										Dsp_Rcd(connection, PhnRcd);
									}
									break;

								case 13: //CLIENT
									//Warn when the selected client differs from the client on the job.
									decimal iClnNum = MBString.Str_Num_Val(Text1[13].Text);
									decimal iJobRcd = MBString.Str_Num_Val(Text1[3].Text);

									// The job's client is read from actrec only when both numbers
									// are positive; a mismatch warns but does not stop entry.
									if (iJobRcd > 0 && iClnNum > 0)
									{
										decimal iClnRecNo = MBString.Str_Num_Val(MiddleMan.GetField(connection, "actrec", "clnnum", iJobRcd.ToString(), "recnum"));
										if (iClnRecNo != iClnNum)
										{
											MBMessageBox.mbMsgBox("Warning: Selected Client is not the Client on the job.");
										}
									}
									RecNum = iClnNum.ToString();
									// GetField returns the listed columns as one tab-separated
									// string; each Str_Nxt_Str call takes the next field from
									// TxtAdd by ref, so the assignments must follow the order
									// addrs1, addrs2, ctynme, state_, zipcde. An empty result
									// leaves the address untouched.
									TxtAdd = MiddleMan.GetField(connection, "reccln", "addrs1,addrs2,ctynme,state_,zipcde", RecNum, "Recnum");
									if (TxtAdd.Length > 0)
									{
										// Choosing a client clears the vendor box; the vendor case
										// below does the reverse.
										Text1[12].Text = "";
										Text1[11].Text = MBString.Str_Nxt_Str(1, ref TxtAdd, "\t"); //Addrs1
										Text1[4].Text = MBString.Str_Nxt_Str(1, ref TxtAdd, "\t"); //Addrs2
										Text1[2].Text = MBString.Str_Nxt_Str(1, ref TxtAdd, "\t"); //Ctynme
										Text1[21].Text = MBString.Str_Nxt_Str(1, ref TxtAdd, "\t"); //Ste
										Text1[20].Text = MBString.Str_Nxt_Str(1, ref TxtAdd, "\t"); //Zip

                                        //Attention
                                        string cntnmeField = "cntnme"; //is field name
                                        // The attention name comes from the first contact line;
                                        // element 1 of the converted row is used, and the box
                                        // stays empty when no row exists.
                                        string sqlrecordSet = "SELECT " +cntnmeField + " FROM clncnt WHERE recnum = " + RecNum + " And linnum = 1";
                                        string[] tempResults = new string[2];
                                        RowData rset = connection.ReadData(sqlrecordSet);
                                        List<string> values = rset.GetFieldData();
                                        Text1[9].Text = string.Empty;
                                        if (values.Count > 0)
                                        {
                                            tempResults = MBString.ConvertToStringArray(values[0]);
                                            Text1[9].Text = tempResults[1];
                                        }
                                        // LstFcs is set to -1 before focus moves to the attention
                                        // box, so the next Text1_Leave returns without lookups.
                                        LstFcs = -1;
                                        FormManager.Frm_Set_Fcs(Text1[9]);
                                    }

                                    break;
                                // Same address and attention fill from the vendor tables actpay
                                // and vndcnt, except that focus is not moved.
                                case 12: //VENDOR
                                    ClnRcd = MBString.Str_Num_Val(Text1[12].Text);
                                    RecNum = ClnRcd.ToString();
                                    TxtAdd = MiddleMan.GetField(connection, "actpay", "addrs1,addrs2,ctynme,state_,zipcde", RecNum, "Recnum");
                                    if (TxtAdd.Length > 0)
                                    {
                                        Text1[13].Text = "";
                                        Text1[11].Text = MBString.Str_Nxt_Str(1, ref TxtAdd, "\t"); //Addrs1
                                        Text1[4].Text = MBString.Str_Nxt_Str(1, ref TxtAdd, "\t"); //Addrs2
                                        Text1[2].Text = MBString.Str_Nxt_Str(1, ref TxtAdd, "\t"); //Ctynme
                                        Text1[21].Text = MBString.Str_Nxt_Str(1, ref TxtAdd, "\t"); //Ste
                                        Text1[20].Text = MBString.Str_Nxt_Str(1, ref TxtAdd, "\t"); //Zip

                                        //Attention
                                        string cntnmeField = "cntnme"; //is field name
                                        string sqlrecordSet = "SELECT " + cntnmeField + " FROM vndcnt WHERE recnum = " + RecNum + " And linnum = 1";
                                        string[] tempResults = new string[2];
                                        RowData rset = connection.ReadData(sqlrecordSet);
                                        List<string> values = rset.GetFieldData();
                                        Text1[9].Text = string.Empty;
                                        if (values.Count > 0)
                                        {
                                            tempResults = MBString.ConvertToStringArray(values[0]);
                                            Text1[9].Text = tempResults[1];
                                        }
                                    }
                                    break;
							}
                            
						}
					}
				}
			}
		}

		#endregion

		#region Method_TextNote_Enter

		/// <summary>
		/// Spell-check variant of the focus helper that Text1_Enter uses.
		/// </summary>
		private void TextNote_Enter(Object eventSender, EventArgs eventArgs)
		{
			FormManager.Frm_Txt_Gfc_SpellChecker(ref Changes, TextNote[Array.IndexOf(TextNote, eventSender)]);

		}

		#endregion

		#region Method_TextNote_KeyDown

		/// <summary>
		/// Key handling for the WPF message box, mirroring Text1_KeyDown with WPF key codes;
		/// IsAllowedKeyForHistoryOrSecurityMode also lets through keys the box permits in those
		/// modes.
		/// </summary>
		private void TextNote_KeyDown(System.Object eventSender, System.Windows.Input.KeyEventArgs eventArgs)
        {
            bool showMessage = false;
            if (IsShowingFieldHistory)
            {
                WpfTextBox sender = (WpfTextBox)eventSender;
                if (sender.HasChangeHistory && eventArgs.Key == System.Windows.Input.Key.F12 && !((WpfTextBox)eventSender).IsAllowedKeyForHistoryOrSecurityMode(eventArgs.Key, ref showMessage))
                {
                    RecordHistory.ShowFieldHistory(headerHistories, sender.DataField, "Correspondence", Text1[0].Text, this);
                }
                eventArgs.Handled = true;
                return;
            }

            if (IsShowingSecurity && eventArgs.Key != System.Windows.Input.Key.F7 && !((WpfTextBox)eventSender).IsAllowedKeyForHistoryOrSecurityMode(eventArgs.Key, ref showMessage))
            {
                eventArgs.Handled = true;
                return;
            }

            // Otherwise the shared spell-check key handler runs with the WPF key and updates
            // Changes.
            FormManager.Frm_Key_Dwn_SpellChecker(TextNote[Array.IndexOf(TextNote, eventSender)], eventArgs.Key, ref Changes);
            if (IsShowingSecurity)
            {
                FormManager.UpdateSecurityIndicator(TextNote[Array.IndexOf(TextNote, eventSender)]);
            }
        }

        #endregion

        #region Method_TextNote_KeyPress

        /// <summary>
        /// Escape in the message box sends Alt+F4 as keystrokes.
        /// </summary>
        private void TextNote_KeyPress(object eventSender, System.Windows.Input.KeyEventArgs eventArgs)
        {
            if (eventArgs.Key == System.Windows.Input.Key.Escape)
            {
                System.Windows.Forms.SendKeys.Send("%{F4}");
            }
        }

        #endregion

        #region Method_TextNote_PreviewKeyDown

        /// <summary>
        /// Blocks entry in history or security mode before the key reaches the box, with a reminder
        /// that offers to leave the mode.
        /// </summary>
        private void TextNote_PreviewKeyDown(System.Object eventSender, System.Windows.Input.KeyEventArgs eventArgs)
        {
            bool blockAllEntry = BlockKeyEntryForWpfTextbox(eventSender, eventArgs.Key, true);
            if (blockAllEntry)
            {
                eventArgs.Handled = true;
                return;
            }
        }

        #endregion

        #region Method_TextNote_PreviewMouseClick

        /// <summary>
        /// In history or security mode a left press only focuses the box, and every mouse press is
        /// marked handled so no caret placement or selection reaches it.
        /// </summary>
        private void TextNote_PreviewMouseClick(System.Object eventSender, System.Windows.Input.MouseButtonEventArgs eventArgs)
        {
            if (IsShowingFieldHistory || IsShowingSecurity)
            {
                if (eventArgs.LeftButton == System.Windows.Input.MouseButtonState.Pressed)
                {
                    ((Control)eventSender).Focus();
                }
                eventArgs.Handled = true;
            }
        }
        #endregion

        #region Method_TextNote_Leave

        private void TextNote_Leave(Object eventSender, EventArgs eventArgs)
		{
			int LstIdx = 0;

			LstIdx = FormManager.Frm_Txt_Lfc(TextNote[Array.IndexOf(TextNote, eventSender)]);
		}

        #endregion

        #region Method_TextNote_TextChanged

        /// <summary>
        /// Any text change in the message box marks the record changed.
        /// </summary>
        private void TextNote_TextChanged(System.Object sender, System.EventArgs args)
        {
            Changes = -1;
        }

        #endregion

        #region Method_Frm6_11_8_Shown

        /// <summary>
        /// Final layout and first display once the window exists: columns and caption fit the real
        /// size, the docked custom fields open, template menu items are built, and a record number
        /// left in DlgDrl by another window is displayed. Attachments are populated last, for the
        /// job and record then on screen.
        /// </summary>
        private void Frm6_11_8_Shown(System.Object sender, System.EventArgs e)
		{
            CompressTheForm();
            this.Text = FormManager.GetDynamicWindowTitle(formBasicCaption, this.Width, this.Font, ControlBox, MinimizeBox, MaximizeBox);

            _udfMan.IsParentMaximized = this.WindowState == FormWindowState.Maximized;

            if (_udfMan.IsBoltedEntryScreen && _udfMan.UDFData.Count > 0)
            {
                ShowCustomFieldsScreen(true, true);
            }

            FormManager.Frm_Tmp_Mnu(this, "M6M11M8");

            if (MBString.Str_Num_Val(GlobalConstants.DlgDrl) > 0)
            {
                using (Connection connection = (DatabaseConnection.singleton.Database).CreateConnection())
                {
                    Dsp_Rcd(connection, MBString.Str_Num_Val(GlobalConstants.DlgDrl));
                }

                // Cleared so the request is honored only once.
                GlobalConstants.DlgDrl = "";
            }
            _dropMan.Populate("actrec",MBString.Str_Num_Val(Text1[3].Text), ThsFle, MBString.Str_Num_Val(Text1[0].Text), Text1[0].Text, "");
        }

        #endregion

        #region Method_Frm6_11_8_DragDrop

        /// <summary>
        /// Dropped files become pending attachments when StoreFiles accepts them; the attachment
        /// button updates and the record is marked changed so they are saved with it.
        /// </summary>
        private void Frm6_11_8_DragDrop(System.Object sender, System.Windows.Forms.DragEventArgs e)
        {
            if (_dropMan.StoreFiles(e))
            {
                FormManager.Frm_Load_Attachment_Button(true, this);
                Changes = -1;
            }
        }

        #endregion

        #region Method_Frm6_11_8_DragEnter

        /// <summary>
        /// The attachment manager sets the drag effect shown while files hover over the form.
        /// </summary>
        private void Frm6_11_8_DragEnter(System.Object sender, System.Windows.Forms.DragEventArgs e)
        {
            _dropMan.SetEffect(ref e);
        }

        #endregion

        #region Method_Attachments_Click
        /// <summary>
        /// Hands the attachment manager to the modal Attachments window after aligning it with the
        /// current job and record; on return its change flag marks the record dirty, and the button
        /// shows whether undeleted items remain.
        /// </summary>
        private void Mnu_Attachments_Click(object sender, EventArgs e)
        {
            bool hasButUndeletedItems = false;
            _dropMan.UpdateParentOwner(MBString.Str_Num_Val(Text1[3].Text), MBString.Str_Num_Val(Text1[0].Text), Text1[0].Text.Trim());
            Attachments.DefInstance.SetDropManager(_dropMan);
            FormManager.Frm_Shw_Frm(Attachments.DefInstance, 1);

            if (_dropMan.Changes)
            {
                Changes = -1;
            }
            // if an attachment is in List but not delted
            if (_dropMan.HasUndeletedItems()) { hasButUndeletedItems = true; }
            FormManager.Frm_Load_Attachment_Button(hasButUndeletedItems, this);
        }
        #endregion

        #region Method_Frm6_11_8_KeyDown
        /// <summary>
        /// Space alone is checked against the history and security blocks, without a message; any
        /// key left unhandled goes to the shared data-control hotkeys.
        /// </summary>
        private void Frm6_11_8_KeyDown(System.Object sender, System.Windows.Forms.KeyEventArgs eventArgs)
        {
            if (eventArgs.KeyCode == Keys.Space)
            {
                eventArgs.Handled = BlockKeyEntry(sender, (ushort)eventArgs.KeyCode, false);
            }

            if (!eventArgs.Handled)
            {
                FormManager.DataControlHotKeyProcessor(this, mbToolBar1, eventArgs, ref isDisplayingRecord);
            }
        }

        #endregion

        #region Method_UserDefinedFields_Click
        private void Mnu_UserDefinedFields_Click(object sender, EventArgs e)
        {
            ShowCustomFieldsScreen(false, true);
        }

        /// <summary>
        /// skipCustomFieldsEntryFocus keeps focus off the custom-field controls; forceRedisplay
        /// rebuilds the docked window even when it is already visible. With no fields defined, a
        /// supervisor is taken to define one and other users get the blocked-security message, and
        /// nothing more is shown.
        /// </summary>
        private void ShowCustomFieldsScreen(bool skipCustomFieldsEntryFocus, bool forceRedisplay)
        {
            _udfMan.SkipSettingFocusToFirstControl = skipCustomFieldsEntryFocus;

            if (_udfMan.UDFData.Count == 0)
            {
                _udfMan.Populate(ThsFle, MBString.Str_Num_Val(Text1[0].Text));
            }

            if (_udfMan.UDFData.Count == 0)
            {
                if (Security.IsCurrentUserSupervisor)
                {
                    UserDefinedFieldProperties.DefInstance.IsNewUDF = true;
                    UserDefinedFieldProperties.DefInstance.SetUDFManager(_udfMan, string.Empty);
                    FormManager.Frm_Shw_Frm(UserDefinedFieldProperties.DefInstance, 1);
                    // Defining fields is not an edit of this record, so the change flag is
                    // cleared.
                    _udfMan.Changes = false;
                }
                else
                {
                    MBMessageBox.mbMsgBox(_udfMan.GetBlockedSecurityMessage());
                }

                return;
            }

            // Mode flags are copied so the custom-field window matches this form's history,
            // security and modal state.
            _udfMan.IsShowingFieldHistory = IsShowingFieldHistory;
            _udfMan.IsShowingSecurity = IsShowingSecurity;
            _udfMan.IsParentModal = Modal;
            if (_udfMan.IsBoltedEntryScreen)
            {
                // A visible docked window is refreshed in place; otherwise any old window is
                // closed and a new one shown, owned by this form.
                if (customFields != null && customFields.Visible && !forceRedisplay)
                {
                    customFields.PopulateEntries();
                }
                else
                {   
                    if(customFields != null) { customFields.Close(); }
                    customFields = null;
                    customFields = new UserDefinedFields();
                    customFields.SetUDFManager(_udfMan);

                    customFields.Show(this);
                }
                // Focus returns to this form after the docked window appears.
                this.Focus();
            }
            else
            {
                // Not docked: the shared default window is shown through Frm_Shw_Frm instead.
                UserDefinedFields.DefInstance.SetUDFManager(_udfMan);

                FormManager.Frm_Shw_Frm(UserDefinedFields.DefInstance, 1);
            }
        }
        #endregion

        #region Method_ImportantNotes_ManuallyChangedVisible

        /// <summary>
        /// When the notes panel hides while it had focus, focus moves to the next control rather
        /// than staying on a hidden panel.
        /// </summary>
        private void ImportantNotes_VisibleChanged(object sender, EventArgs e)
        {
            if (!ImportantNotes.Visible && focusOnImportantNotes)
            {
                FormManager.Frm_Nxt_Tab(this);
            }
        }

        #endregion

        #region Method_DisplayImportantNote

        /// <summary>
        /// Empty notes always hide the panel. Otherwise GetImportantNotes picks the text to show
        /// from the current notes and existingNotes, which is the text from before an edit or empty
        /// when a record loads; an empty result hides the panel.
        /// </summary>
        private void DisplayImportantNote(string existingNotes = "")
        {
            if (string.IsNullOrEmpty(Text1[14].Text))
            {
                ImportantNotes.Visible = false;
                return;
            }

            string importantNotes = MBString.GetImportantNotes(Text1[14].Text, existingNotes);

            if (!string.IsNullOrEmpty(importantNotes))
            {
                ImportantNotes.SetText(importantNotes);
            }
            else
            {
                ImportantNotes.Visible = false;
            }
        }

        #endregion

        #region Method_ViewRecordHistory_Click

        /// <summary>
        /// Combines the audit history of this record in coresp with that of every child table for
        /// the same record number into one sortable list.
        /// </summary>
        private void Mnu_ViewRecordHistory_Click(object sender, EventArgs e)
        {
            var recordNumber = MBString.Str_Num_Val(Text1[0].Text);
            var recordHistory = RecordHistory.GetCompleteHistoryForRecord("coresp", recordNumber);
            var childTables = DataDefs.GetChildTables("coresp");
            foreach (var childTable in childTables)
            {
                recordHistory.AddRange(RecordHistory.GetCompleteHistoryForRecord(childTable, recordNumber));
            }
            RecordHistory.DisplayRecordHistory(new SortableBindingList<AuditRecord>(recordHistory), "History for Correspondence " + Text1[0].Text, this);
        }
        #endregion

        #region Method_ViewFieldHistory_Click

        /// <summary>
        /// Mnu_ViewFieldHistory has CheckOnClick, so Checked already holds the new state when this
        /// runs. Turning on ends security view first and resolves unsaved edits by saving,
        /// discarding or cancelling; turning off reloads the record to drop the indicators.
        /// </summary>
        private void Mnu_ViewFieldHistory_Click(object sender, EventArgs e)
        {
            if (Mnu_ViewFieldHistory.Checked)
            {
                // The field history and security toggles switch each other off.
                if (IsShowingSecurity)
                {
                    Mnu_ViewSecurity.PerformClick();
                }

                if (IsRecordChanged() != 0)
                {
                    var msgResult = (DialogResult)MBMessageBox.mbMsgBox(RecordHistory.UnsavedChangesMessageText, MsgBoxButtons.YesNoCancel);
                    if (msgResult == DialogResult.Yes)
                    {
                        var priorRecordNumber = MBString.Str_Num_Val(Text1[0].Text);
                        Mnu_Save.PerformClick();
                        // A save that left the form dirty failed, so field history is abandoned.
                        if (IsRecordChanged() != 0)
                        {
                            Mnu_ViewFieldHistory.Checked = false;
                            return;
                        }
                        // Saving ends in Mnu_New_Click, which unchecks this item, so it is checked
                        // again before the saved record is reloaded.
                        Mnu_ViewFieldHistory.Checked = true;
                        using (Connection connection = (DatabaseConnection.singleton.Database).CreateConnection())
                        {
                            Dsp_Rcd(connection, priorRecordNumber);
                        }
                    }
                    else if (msgResult == DialogResult.No)
                    {
                        // No discards the edits by redisplaying the record from the database.
                        using (Connection connection = (DatabaseConnection.singleton.Database).CreateConnection())
                        {
                            Dsp_Rcd(connection, MBString.Str_Num_Val(Text1[0].Text));
                        }
                    }
                    else
                    {
                        // Cancel restores the unchecked state and stays in normal entry.
                        Mnu_ViewFieldHistory.Checked = false;
                        return;
                    }
                }

                IsShowingFieldHistory = true;
                SetFieldHistoryIndicators();

                _udfMan.IsShowingFieldHistory = true;
                if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
                {
                    customFields.IsShowingFieldHistory = true;
                    customFields.SetFieldHistoryIndicators();
                }
            }
            else
            {
                IsShowingFieldHistory = false;
                _udfMan.IsShowingFieldHistory = false;
                if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
                {
                    customFields.IsShowingFieldHistory = false;
                }

                // Reloading the record replaces the field history display.
                using (Connection connection = (DatabaseConnection.singleton.Database).CreateConnection())
                {
                    Dsp_Rcd(connection, MBString.Str_Num_Val(Text1[0].Text));
                }
            }
        }

        /// <summary>
        /// Reads every field change of the current record, passes the record's creation time to the
        /// custom-field manager and flags controls from the list; the list stays in headerHistories
        /// for the F12 handlers.
        /// </summary>
        private void SetFieldHistoryIndicators()
        {
            var recordNumber = MBString.Str_Num_Val(Text1[0].Text);
            DateTime recordCreationDate;
            headerHistories = RecordHistory.GetFieldChangesForRecord("coresp", recordNumber, out recordCreationDate);
            _udfMan.ParentRecordCreationTime = recordCreationDate;
            FormManager.SetHistoryFlagForControls(this, headerHistories);
        }
        #endregion

        /// <summary>
        /// Form-level key presses are checked with a reminder message; a blocked key is marked
        /// handled.
        /// </summary>
        private void Frm6_11_8_KeyPress(Object sender, System.Windows.Forms.KeyPressEventArgs eventArgs)
        {
            eventArgs.Handled = BlockKeyEntry(sender, (int)Keys.None, true);
        }

        /// <summary>
        /// Returns true when entry must be blocked: in field history or security mode, on any
        /// control except the record number box. KeyAscii 123 and 118 are the Keys.F12 and Keys.F7
        /// values, the keys each mode still uses. With showMessage, a Yes answer leaves the mode by
        /// clicking its menu item.
        /// </summary>
        private bool BlockKeyEntry(Object sender, int KeyAscii, bool showMessage)
        {
            if (IsShowingFieldHistory && ActiveControl != Text1[0] && KeyAscii != 123)
            {
                if (showMessage && (DialogResult)MBMessageBox.mbMsgBox(RecordHistory.InViewHistoryModeReminderMessageText, MsgBoxButtons.YesNo) == DialogResult.Yes)
                {
                    Mnu_ViewFieldHistory.PerformClick();
                }
                return true;
            }

            if (IsShowingSecurity && ActiveControl != Text1[0] && KeyAscii != 118)
            {
                if (showMessage && (DialogResult)MBMessageBox.mbMsgBox("Reminder: Entry cannot be done while viewing security.\n\nDo you want to exit this mode and return to normal entry mode?", MsgBoxButtons.YesNo) == DialogResult.Yes)
                {
                    Mnu_ViewSecurity.PerformClick();
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// WPF form of BlockKeyEntry using Key.F12 and Key.F7, also letting through keys the box
        /// itself permits in these modes.
        /// </summary>
        private bool BlockKeyEntryForWpfTextbox(object sender, System.Windows.Input.Key key, bool showMessage)
        {
            if (IsShowingFieldHistory && ActiveControl != Text1[0] && key != System.Windows.Input.Key.F12 && !((WpfTextBox)sender).IsAllowedKeyForHistoryOrSecurityMode(key, ref showMessage))
            {
                if (showMessage && (DialogResult)MBMessageBox.mbMsgBox(RecordHistory.InViewHistoryModeReminderMessageText, MsgBoxButtons.YesNo) == DialogResult.Yes)
                {
                    Mnu_ViewFieldHistory.PerformClick();
                }
                return true;
            }

            if (IsShowingSecurity && ActiveControl != Text1[0] && key != System.Windows.Input.Key.F7 && !((WpfTextBox)sender).IsAllowedKeyForHistoryOrSecurityMode(key, ref showMessage))
            {
                if (showMessage && (DialogResult)MBMessageBox.mbMsgBox("Reminder: Entry cannot be done while viewing security.\n\nDo you want to exit this mode and return to normal entry mode?", MsgBoxButtons.YesNo) == DialogResult.Yes)
                {
                    Mnu_ViewSecurity.PerformClick();
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Loads custom fields if none are cached and, when any exist, points them at the record
        /// number now in the form.
        /// </summary>
        private void RefreshCustomFields()
        {
            if (_udfMan.UDFData.Count == 0)
            {
                _udfMan.Populate(ThsFle, MBString.Str_Num_Val(Text1[0].Text));
            }

            if (_udfMan.UDFData.Count > 0)
            {
                _udfMan.UpdateParentRecord(MBString.Str_Num_Val(Text1[0].Text));
            }
        }

        /// <summary>
        /// Returns -1 when header or custom fields have unsaved changes, else 0; callers compare
        /// against 0.
        /// </summary>
        private int IsRecordChanged()
        {
            if (Changes != 0 || _udfMan.Changes)
            {
                return -1;
            }

            return 0;
        }

        #region System Message Handling
        /// <summary>
        /// While a docked custom-field window is visible and this form is not active, a left click
        /// on a child window arrives as WM_PARENTNOTIFY. The click is replayed so toolbar and menu
        /// respond to that first click: a toolbar button under the cursor gets a synthesized press
        /// and release, and a top menu item opens its drop-down or is clicked. Either case returns
        /// without base processing.
        /// </summary>
        protected override void WndProc(ref Message m)
        {

            if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible )
            {
                if (m.Msg == WM_PARENTNOTIFY)
                {
                    //WM_LBUTTONDOWN WPARAM 
                    if (m.WParam.ToInt32() == WM_LBUTTONDOWN)
                    {
                        if (Form.ActiveForm != this)
                        {
                            Point screenPoint = Cursor.Position;
                            Point clientPoint = PointToClient(screenPoint);

                            // GetChildAtPoint returns a direct child, so only the toolbar or the
                            // menu strip itself is matched here.
                            Control childControl = GetChildAtPoint(clientPoint);

                            if (childControl is MBToolBar)
                            {
                                MBToolBar toolbar = childControl as MBToolBar;
                                clientPoint = toolbar.PointToClient(screenPoint);

                                foreach (var cmdBtnItem in toolbar.toolStrip_CommandButtons.Items)
                                {
                                    if (cmdBtnItem is System.Windows.Forms.ToolStripButton)
                                    {
                                        var cmdBtn = cmdBtnItem as System.Windows.Forms.ToolStripButton;

                                        // Command button bounds are relative to their strip, so
                                        // the strip's Left offset is added before testing the
                                        // point.
                                        Rectangle bounds = new Rectangle(cmdBtn.Bounds.X + toolbar.toolStrip_CommandButtons.Left, cmdBtn.Bounds.Y, cmdBtn.Bounds.Width, cmdBtn.Bounds.Height);
                                        if (cmdBtn != null && bounds.Contains(clientPoint))
                                        {
                                            // The cursor is already over the button, so the press
                                            // and release synthesized through mouse_event land on
                                            // it.
                                            mouse_event(MOUSEEVENTF_LEFTDOWN | MOUSEEVENTF_LEFTUP, (uint)clientPoint.X, (uint)clientPoint.Y, 0, 0);
                                            return;
                                        }
                                    }
                                }

                                // Data buttons are tested against their bounds without an offset.
                                foreach (var dataBtnItem in toolbar.toolStrip_DataControl.Items)
                                {
                                    if (dataBtnItem is System.Windows.Forms.ToolStripButton)
                                    {
                                        var dataBtn = dataBtnItem as System.Windows.Forms.ToolStripButton;
                                        if (dataBtn.Bounds.Contains(clientPoint))
                                        {
                                            mouse_event(MOUSEEVENTF_LEFTDOWN | MOUSEEVENTF_LEFTUP, (uint)clientPoint.X, (uint)clientPoint.Y, 0, 0);
                                            return;
                                        }
                                    }
                                }
                            }
                            else if (childControl is MenuStrip)
                            {
                                MenuStrip toolbar = childControl as MenuStrip;
                                // Converted to menu strip coordinates, where item bounds are
                                // measured.
                                clientPoint = toolbar.PointToClient(screenPoint);

                                foreach (var menuItem in toolbar.Items)
                                {
                                    if (menuItem is System.Windows.Forms.ToolStripMenuItem)
                                    {
                                        var item = menuItem as System.Windows.Forms.ToolStripMenuItem;
                                        if (item.Bounds.Contains(clientPoint))
                                        {
                                            if (item.HasDropDownItems)
                                            {
                                                item.ShowDropDown();
                                                return;
                                            }
                                            item.PerformClick();
                                            return;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            base.WndProc(ref m);
            // Cleared after every message handled here, ending the span in which Btn_Cmd_Click
            // ignores repeat clicks.
            skipBtnCmd = false;
        }
        #endregion
        /// <summary>
        /// Walks the menu tree and hooks F7 handling once on each drop-down that holds tagged
        /// leaf items, however many it holds.
        /// </summary>
        private void AddMenuItemHandlers(ToolStripMenuItem menuItem)
        {
            // Only drop-down entries that are menu items are visited; an entry with children is
            // walked recursively. The -= before += relies on delegate equality: removing a handler
            // that is not attached does nothing, so the pair never leaves more than one
            // subscription.
            for (int i=0; i < menuItem.DropDownItems.Count; i++)
            {
                if (!(menuItem.DropDownItems[i] is ToolStripSeparator) && menuItem.DropDownItems[i] is ToolStripMenuItem)
                {
                    if (((ToolStripDropDownItem)menuItem.DropDownItems[i]).DropDownItems.Count > 0)
                    {
                        AddMenuItemHandlers((ToolStripMenuItem)menuItem.DropDownItems[i]);
                    }
                    else if (menuItem.DropDownItems[i].Tag != null)
                    {
                        menuItem.DropDown.KeyDown -= new KeyEventHandler(DropDownItem_KeyDown);
                        menuItem.DropDown.KeyDown += new KeyEventHandler(DropDownItem_KeyDown);
                    }
                }
            }
        }

        /// <summary>
        /// Walks the same tree and detaches the same handler; called from the Closed handler.
        /// </summary>
        private void RemoveMenuItemHandlers(ToolStripMenuItem menuItem)
        {
            for (int i=0; i < menuItem.DropDownItems.Count; i++)
            {
                if (!(menuItem.DropDownItems[i] is ToolStripSeparator) && menuItem.DropDownItems[i] is ToolStripMenuItem)
                {
                    if (((ToolStripDropDownItem)menuItem.DropDownItems[i]).DropDownItems.Count > 0)
                    {
                        RemoveMenuItemHandlers((ToolStripMenuItem)menuItem.DropDownItems[i]);
                    }
                    else if (menuItem.DropDownItems[i].Tag != null)
                    {
                        menuItem.DropDown.KeyDown -= new KeyEventHandler(DropDownItem_KeyDown);
                    }
                }
            }
        }
        /// <summary>
        /// F7 in a drop-down opens option security for its items; the indicators are refreshed only
        /// while security view is on.
        /// </summary>
        private void DropDownItem_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.F7) { return; }

            ToolStripDropDownMenu senderMenuItem = (ToolStripDropDownMenu)sender;
            FormManager.SetOptionSecurity(senderMenuItem);
            if (IsShowingSecurity)
            {
                FormManager.UpdateSecurityIndicatorForMenuItem(this, senderMenuItem);
            }
        }

        /// <summary>
        /// Security view toggle, mirroring field history: turning on ends field history and
        /// resolves unsaved edits; turning off clears indicators and either starts a new record or
        /// reloads the shown one.
        /// </summary>
        private void Mnu_ViewSecurity_Click(object sender, EventArgs eventArgs)
        {
            if (Mnu_ViewSecurity.Checked)
            {
                if (IsShowingFieldHistory)
                {
                    Mnu_ViewFieldHistory.PerformClick();
                }

                if (IsRecordChanged() != 0)
                {
                    var priorRecordNumber = MBString.Str_Num_Val(Text1[0].Text);
                    var closeBullet = System.Convert.ToChar(8226);
                    var saveMsg = "This record contains unsaved changes. Do you want to save these changes before viewing security?\n\n" +
                        "   " + closeBullet + " Click Yes to save your changes.\n" +
                        "   " + closeBullet + " Click No to discard your changes.\n" +
                        "   " + closeBullet + " Click Cancel to return to the record without viewing security.";

                    var msgResult = (DialogResult)MBMessageBox.mbMsgBox(saveMsg, MsgBoxButtons.YesNoCancel);
                    if (msgResult == DialogResult.Yes)
                    {
                        Mnu_Save.PerformClick();
                        // A save that leaves the form dirty unchecks Security and stays in entry
                        // mode.
                        if (IsRecordChanged() != 0) 
                        {
                            Mnu_ViewSecurity.Checked = false;
                            return; 
                        }

                        using (Connection connection = (DatabaseConnection.singleton.Database).CreateConnection())
                        {
                            Dsp_Rcd(connection, priorRecordNumber);
                        }
                    }
                    else if(msgResult == DialogResult.No)
                    {
                        using (Connection connection = (DatabaseConnection.singleton.Database).CreateConnection())
                        {
                            // Discarding reloads the record only if it exists in the table;
                            // otherwise Changes is cleared so New clears the form without
                            // prompting.
                            if (MiddleMan.RecordExists(connection, ThsFle, priorRecordNumber.ToString(), "recnum"))
                            {
                                Dsp_Rcd(connection, priorRecordNumber);
                            }
                            else
                            {
                                Changes = 0;
                                Mnu_New.PerformClick();
                            }

                        }  
                    }
                    else 
                    {
                        Mnu_ViewSecurity.Checked = false;
                        return; 
                    }
                }

                IsShowingSecurity = true;
                FormManager.SetSecurityIndicators(this, MainMenu1);

                _udfMan.IsShowingSecurity = true;
                if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
                {
                    customFields.IsShowingSecurity = true;
                    customFields.SetSecurityIndicators();
                }
            }
            else
            {
                IsShowingSecurity = false;
                FormManager.ClearSecurityIndicators(this, MainMenu1);

                _udfMan.IsShowingSecurity = false;
                if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
                {
                    customFields.IsShowingSecurity = false;
                    customFields.ClearSecurityIndicators();
                }

                // Whether the record number box is enabled decides between clearing the form and
                // reloading the record it shows.
                if (Text1[0].Enabled)
                {
                    Mnu_New.PerformClick();
                }
                else
                {
                    using (Connection connection = (DatabaseConnection.singleton.Database).CreateConnection())
                    {
                        Dsp_Rcd(connection, MBString.Str_Num_Val(Text1[0].Text));
                    }
                }
            }
        }

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components;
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
        public ToolStripMenuItem Mnu_Routing;
        public ToolStripMenuItem Mnu_Options;
        public ToolStripMenuItem Mnu_Context;
        public ToolStripMenuItem Mnu_Help;
        public MenuStrip MainMenu1;
        public VbxComboBox ComboSts;
        private VbxPictureBox _Btn_Find_0;
        private VbxTextBox _Text1_21;
        private VbxTextBox _Text1_20;
        private Button _Cmb_Lst_1;
        private VbxCheckBox _Check1_2;
        private VbxTextBox _Text1_14;
        private VbxCheckBox _Check1_1;
        private VbxTextBox _Text1_6;
        private VbxTextBox _Text1_5;
        private VbxTextBox _Text1_13;
        private VbxTextBox _Text1_12;
        private VbxTextBox _Text1_11;
        private VbxTextBox _Text1_4;
        private VbxTextBox _Text1_2;
        private VbxTextBox _Text1_9;
        public VbxComboBox CmbType;
        private VbxTextBox _Text1_19;
        private VbxTextBox _Text1_10;
        private VbxTextBox _Text1_22;
        private Button _Btn_View_2;
        private VbxTextBox _Text1_16;
        private VbxTextBox _Text1_15;
        public VbxPanel Frame_Total;
        private WpfTextBox _TextNote_1;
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
        private ToolStripMenuItem Mnu_View;
        private ToolStripMenuItem Mnu_ViewRecordHistory;
        private ToolStripMenuItem Mnu_ViewFieldHistory;
        private ToolStripMenuItem Mnu_UserDefinedFields;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem Mnu_ViewSecurity;
        private ToolStripMenuItem Mnu_SavePrint;
        public AlertNotes ImportantNotes;

        /// <summary>
        /// Indexed control arrays filled by the Initialize* methods; handlers find a control's
        /// index with Array.IndexOf. Slots without a designer control stay null, such as Text1[1],
        /// Check1[0], Cmb_Lst[0], TextNote[0] and Btn_View[0] and [1].
        /// </summary>
        public VbxPictureBox[] Btn_Find = new VbxPictureBox[1];
        public Button[] Btn_Sht = new Button[1];
        public Button[] Btn_View = new Button[3];
        public Button[] Btn_Wnd = new Button[1];
        public VbxCheckBox[] Check1 = new VbxCheckBox[3];
        public Button[] Cmb_Lst = new Button[2];
        public VbxTextBox[] Text1 = new VbxTextBox[23];
        public WpfTextBox[] TextNote = new WpfTextBox[2];

        /// <summary>
        /// Disposes the designer components when disposing, then the base form.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void Dispose(bool Disposing)
        {
            if (Disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(Disposing);
        }

        /// <summary>
        /// Creates and wires the designer controls. Every Text1 box shares the same Enter, KeyDown,
        /// KeyPress and Leave handlers, which tell boxes apart by their position in Text1, so the
        /// constructor's Initialize* calls must follow this one.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            StringFormat stringFormat1 = new StringFormat();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Frm6_11_8));
            StringFormat stringFormat2 = new StringFormat();
            this.ToolTip1 = new ToolTip(this.components);
            this._Btn_Find_0 = new VbxPictureBox();
            this._Cmb_Lst_1 = new Button();
            this._Btn_View_2 = new Button();
            this._Btn_Sht_0 = new Button();
            this._Btn_Wnd_0 = new Button();
            this.MainMenu1 = new MenuStrip();
            this.Mnu_File = new ToolStripMenuItem();
            this.Mnu_New = new ToolStripMenuItem();
            this.Mnu_SavePrint = new ToolStripMenuItem();
            this.Mnu_Save = new ToolStripMenuItem();
            this.Mnu_Recall = new ToolStripMenuItem();
            this.Mnu_FileSep2 = new ToolStripSeparator();
            this.Mnu_Find = new ToolStripMenuItem();
            this.Mnu_Count = new ToolStripMenuItem();
            this.Mnu_Sep = new ToolStripSeparator();
            this.Mnu_Print = new ToolStripMenuItem();
            this.Mnu_FileSep3 = new ToolStripSeparator();
            this.Mnu_SaveTmpl = new ToolStripMenuItem();
            this.Mnu_Template = new ToolStripMenuItem();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.Mnu_Exit = new ToolStripMenuItem();
            this.Mnu_Edit = new ToolStripMenuItem();
            this.Mnu_Delete = new ToolStripMenuItem();
            this.Mnu_Copy = new ToolStripMenuItem();
            this.Mnu_Paste = new ToolStripMenuItem();
            this.Mnu_EditSep = new ToolStripSeparator();
            this.Mnu_UserDefinedFields = new ToolStripMenuItem();
            this.Mnu_Notes = new ToolStripMenuItem();
            this.Mnu_Attachments = new ToolStripMenuItem();
            this.Mnu_EditSep2 = new ToolStripSeparator();
            this.Mnu_Undo = new ToolStripMenuItem();
            this.Mnu_View = new ToolStripMenuItem();
            this.Mnu_ViewRecordHistory = new ToolStripMenuItem();
            this.Mnu_ViewFieldHistory = new ToolStripMenuItem();
            this.toolStripSeparator2 = new ToolStripSeparator();
            this.Mnu_ViewSecurity = new ToolStripMenuItem();
            this.Mnu_Options = new ToolStripMenuItem();
            this.Mnu_Routing = new ToolStripMenuItem();
            this.Mnu_Help = new ToolStripMenuItem();
            this.Mnu_Context = new ToolStripMenuItem();
            this.ComboSts = new VbxComboBox();
            this._Text1_21 = new VbxTextBox();
            this._Text1_20 = new VbxTextBox();
            this._Check1_2 = new VbxCheckBox();
            this._Text1_14 = new VbxTextBox();
            this._Check1_1 = new VbxCheckBox();
            this._Text1_6 = new VbxTextBox();
            this._Text1_5 = new VbxTextBox();
            this._Text1_13 = new VbxTextBox();
            this._Text1_12 = new VbxTextBox();
            this._Text1_11 = new VbxTextBox();
            this._Text1_4 = new VbxTextBox();
            this._Text1_2 = new VbxTextBox();
            this._Text1_9 = new VbxTextBox();
            this.CmbType = new VbxComboBox();
            this._Text1_19 = new VbxTextBox();
            this._Text1_10 = new VbxTextBox();
            this._Text1_22 = new VbxTextBox();
            this.Frame_Total = new VbxPanel();
            this._Text1_16 = new VbxTextBox();
            this._Text1_15 = new VbxTextBox();
            this._TextNote_1 = new WpfTextBox();
            this._Text1_0 = new VbxTextBox();
            this._Text1_18 = new VbxTextBox();
            this._Text1_17 = new VbxTextBox();
            this._Text1_7 = new VbxTextBox();
            this._Text1_8 = new VbxTextBox();
            this._Text1_3 = new VbxTextBox();
            this.StatusBar1 = new StatusStrip();
            this.StatuBar1 = new ToolStripStatusLabel();
            this.mbToolBar1 = new MBToolBar();
            this.pnlOptionButtons = new Panel();
            this.ImportantNotes = new AlertNotes();
            ((System.ComponentModel.ISupportInitialize)(this._Btn_Find_0)).BeginInit();
            this.MainMenu1.SuspendLayout();
            this.Frame_Total.SuspendLayout();
            this.StatusBar1.SuspendLayout();
            this.pnlOptionButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // _Btn_Find_0
            // 
            this._Btn_Find_0.BackColor = Color.FromArgb(255, 255, 128);
            this._Btn_Find_0.BorderStyle = BorderStyle.FixedSingle;
            this._Btn_Find_0.CurrentX = 0;
            this._Btn_Find_0.CurrentY = 0;
            this._Btn_Find_0.Cursor = Cursors.Default;
            this._Btn_Find_0.DataField = "";
            this._Btn_Find_0.DragIcon = null;
            this._Btn_Find_0.DrawMode = 0;
            this._Btn_Find_0.DrawStyle = 0;
            this._Btn_Find_0.DrawWidth = 1;
            this._Btn_Find_0.FillColor = Color.Empty;
            this._Btn_Find_0.FillStyle = 0;
            this._Btn_Find_0.Location = new Point(7, 71);
            this._Btn_Find_0.MouseIcon = null;
            this._Btn_Find_0.Name = "_Btn_Find_0";
            this._Btn_Find_0.Redraw = true;
            this._Btn_Find_0.RightToLeft = RightToLeft.No;
            this._Btn_Find_0.Size = new Size(4, 20);
            this._Btn_Find_0.TabIndex = 53;
            this._Btn_Find_0.TabStop = false;
            stringFormat1.Alignment = StringAlignment.Near;
            stringFormat1.FormatFlags = StringFormatFlags.FitBlackBox | StringFormatFlags.LineLimit | StringFormatFlags.NoClip;
            stringFormat1.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            stringFormat1.LineAlignment = StringAlignment.Near;
            stringFormat1.Trimming = StringTrimming.None;
            this._Btn_Find_0.TextWidthStringFormat = stringFormat1;
            this.ToolTip1.SetToolTip(this._Btn_Find_0, "Searchable field (use PgUp and PgDn)");
            this._Btn_Find_0.Visible = false;
            // 
            // _Cmb_Lst_1
            // 
            this._Cmb_Lst_1.BackColor = SystemColors.Control;
            this._Cmb_Lst_1.Cursor = Cursors.Default;
            this._Cmb_Lst_1.FlatAppearance.BorderColor = SystemColors.Control;
            this._Cmb_Lst_1.FlatAppearance.BorderSize = 0;
            this._Cmb_Lst_1.FlatAppearance.MouseDownBackColor = SystemColors.MenuBar;
            this._Cmb_Lst_1.FlatAppearance.MouseOverBackColor = SystemColors.MenuBar;
            this._Cmb_Lst_1.FlatStyle = FlatStyle.Flat;
            this._Cmb_Lst_1.ForeColor = SystemColors.ControlText;
            this._Cmb_Lst_1.Image = ((Image)(resources.GetObject("_Cmb_Lst_1.Image")));
            this._Cmb_Lst_1.Location = new Point(903, 86);
            this._Cmb_Lst_1.Name = "_Cmb_Lst_1";
            this._Cmb_Lst_1.RightToLeft = RightToLeft.No;
            this._Cmb_Lst_1.Size = new Size(20, 23);
            this._Cmb_Lst_1.TabIndex = 52;
            this._Cmb_Lst_1.TabStop = false;
            this.ToolTip1.SetToolTip(this._Cmb_Lst_1, "View/Add records");
            this._Cmb_Lst_1.UseVisualStyleBackColor = false;
            this._Cmb_Lst_1.Click += new System.EventHandler(this.Cmb_Lst_Click);
            // 
            // _Btn_View_2
            // 
            this._Btn_View_2.BackColor = SystemColors.Control;
            this._Btn_View_2.Cursor = Cursors.Default;
            this._Btn_View_2.ForeColor = SystemColors.ControlText;
            this._Btn_View_2.Location = new Point(5, 3);
            this._Btn_View_2.Name = "_Btn_View_2";
            this._Btn_View_2.RightToLeft = RightToLeft.No;
            this._Btn_View_2.Size = new Size(80, 25);
            this._Btn_View_2.TabIndex = 50;
            this._Btn_View_2.TabStop = false;
            this._Btn_View_2.Tag = "mscfld.61180a";
            this._Btn_View_2.Text = "Routing";
            this.ToolTip1.SetToolTip(this._Btn_View_2, "Edit the routing list");
            this._Btn_View_2.UseVisualStyleBackColor = true;
            this._Btn_View_2.Click += new System.EventHandler(this.Btn_View_Click);
            // 
            // _Btn_Sht_0
            // 
            this._Btn_Sht_0.BackColor = SystemColors.Control;
            this._Btn_Sht_0.Cursor = Cursors.Default;
            this._Btn_Sht_0.FlatAppearance.BorderColor = SystemColors.Control;
            this._Btn_Sht_0.FlatAppearance.BorderSize = 0;
            this._Btn_Sht_0.FlatAppearance.MouseDownBackColor = SystemColors.MenuBar;
            this._Btn_Sht_0.FlatAppearance.MouseOverBackColor = SystemColors.MenuBar;
            this._Btn_Sht_0.FlatStyle = FlatStyle.Flat;
            this._Btn_Sht_0.ForeColor = SystemColors.ControlText;
            this._Btn_Sht_0.Image = ((Image)(resources.GetObject("_Btn_Sht_0.Image")));
            this._Btn_Sht_0.Location = new Point(40, 71);
            this._Btn_Sht_0.Name = "_Btn_Sht_0";
            this._Btn_Sht_0.RightToLeft = RightToLeft.No;
            this._Btn_Sht_0.Size = new Size(20, 23);
            this._Btn_Sht_0.TabIndex = 37;
            this._Btn_Sht_0.TabStop = false;
            this.ToolTip1.SetToolTip(this._Btn_Sht_0, "View/Add records");
            this._Btn_Sht_0.UseVisualStyleBackColor = false;
            this._Btn_Sht_0.Visible = false;
            this._Btn_Sht_0.Click += new System.EventHandler(this.Btn_Sht_Click);
            this._Btn_Sht_0.MouseEnter += new System.EventHandler(this.Btn_Sht_MouseEnter);
            this._Btn_Sht_0.MouseLeave += new System.EventHandler(this.Btn_Sht_MouseLeave);
            // 
            // _Btn_Wnd_0
            // 
            this._Btn_Wnd_0.BackColor = SystemColors.Control;
            this._Btn_Wnd_0.Cursor = Cursors.Default;
            this._Btn_Wnd_0.FlatAppearance.BorderColor = SystemColors.Control;
            this._Btn_Wnd_0.FlatAppearance.BorderSize = 0;
            this._Btn_Wnd_0.FlatAppearance.MouseDownBackColor = SystemColors.MenuBar;
            this._Btn_Wnd_0.FlatAppearance.MouseOverBackColor = SystemColors.MenuBar;
            this._Btn_Wnd_0.FlatStyle = FlatStyle.Flat;
            this._Btn_Wnd_0.ForeColor = SystemColors.ControlText;
            this._Btn_Wnd_0.Image = global::ZalriRix.MasterBuilder.Properties.Resources.Lookup;
            this._Btn_Wnd_0.Location = new Point(14, 71);
            this._Btn_Wnd_0.Name = "_Btn_Wnd_0";
            this._Btn_Wnd_0.RightToLeft = RightToLeft.No;
            this._Btn_Wnd_0.Size = new Size(20, 23);
            this._Btn_Wnd_0.TabIndex = 36;
            this._Btn_Wnd_0.TabStop = false;
            this.ToolTip1.SetToolTip(this._Btn_Wnd_0, "Display lookup window");
            this._Btn_Wnd_0.UseVisualStyleBackColor = false;
            this._Btn_Wnd_0.Visible = false;
            this._Btn_Wnd_0.Click += new System.EventHandler(this.Btn_Wnd_Click);
            this._Btn_Wnd_0.MouseEnter += new System.EventHandler(this.Btn_Wnd_MouseEnter);
            this._Btn_Wnd_0.MouseLeave += new System.EventHandler(this.Btn_Wnd_MouseLeave);
            // 
            // MainMenu1
            // 
            this.MainMenu1.BackColor = SystemColors.MenuBar;
            this.MainMenu1.Items.AddRange(new ToolStripItem[] {
            this.Mnu_File,
            this.Mnu_Edit,
            this.Mnu_View,
            this.Mnu_Options,
            this.Mnu_Help});
            this.MainMenu1.Location = new Point(0, 0);
            this.MainMenu1.Name = "MainMenu1";
            this.MainMenu1.Size = new Size(959, 24);
            this.MainMenu1.TabIndex = 54;
            // 
            // Mnu_File
            // 
            this.Mnu_File.BackColor = SystemColors.Control;
            this.Mnu_File.DropDownItems.AddRange(new ToolStripItem[] {
            this.Mnu_New,
            this.Mnu_SavePrint,
            this.Mnu_Save,
            this.Mnu_Recall,
            this.Mnu_FileSep2,
            this.Mnu_Find,
            this.Mnu_Count,
            this.Mnu_Sep,
            this.Mnu_Print,
            this.Mnu_FileSep3,
            this.Mnu_SaveTmpl,
            this.Mnu_Template,
            this.toolStripSeparator1,
            this.Mnu_Exit});
            this.Mnu_File.ForeColor = SystemColors.ControlText;
            this.Mnu_File.Name = "Mnu_File";
            this.Mnu_File.Size = new Size(37, 20);
            this.Mnu_File.Text = "&File";
            // 
            // Mnu_New
            // 
            this.Mnu_New.Name = "Mnu_New";
            this.Mnu_New.ShortcutKeys = Keys.Control | Keys.N;
            this.Mnu_New.Size = new Size(229, 22);
            this.Mnu_New.Text = "&New";
            this.Mnu_New.Click += new System.EventHandler(this.Mnu_New_Click);
            // 
            // Mnu_SavePrint
            // 
            this.Mnu_SavePrint.Name = "Mnu_SavePrint";
            this.Mnu_SavePrint.ShortcutKeys = Keys.Control | Keys.A;
            this.Mnu_SavePrint.Size = new Size(229, 22);
            this.Mnu_SavePrint.Text = "Save &And Print";
            this.Mnu_SavePrint.Click += new System.EventHandler(this.Mnu_SavePrint_Click);
            // 
            // Mnu_Save
            // 
            this.Mnu_Save.Name = "Mnu_Save";
            this.Mnu_Save.ShortcutKeys = Keys.Control | Keys.S;
            this.Mnu_Save.Size = new Size(229, 22);
            this.Mnu_Save.Text = "&Save";
            this.Mnu_Save.Click += new System.EventHandler(this.Mnu_Save_Click);
            // 
            // Mnu_Recall
            // 
            this.Mnu_Recall.Name = "Mnu_Recall";
            this.Mnu_Recall.ShortcutKeys = Keys.Control | Keys.R;
            this.Mnu_Recall.Size = new Size(229, 22);
            this.Mnu_Recall.Text = "&Recall";
            this.Mnu_Recall.Click += new System.EventHandler(this.Mnu_Recall_Click);
            // 
            // Mnu_FileSep2
            // 
            this.Mnu_FileSep2.Name = "Mnu_FileSep2";
            this.Mnu_FileSep2.Size = new Size(226, 6);
            // 
            // Mnu_Find
            // 
            this.Mnu_Find.Name = "Mnu_Find";
            this.Mnu_Find.ShortcutKeys = Keys.Control | Keys.F;
            this.Mnu_Find.Size = new Size(229, 22);
            this.Mnu_Find.Text = "&Find";
            this.Mnu_Find.Click += new System.EventHandler(this.Mnu_Find_Click);
            // 
            // Mnu_Count
            // 
            this.Mnu_Count.Name = "Mnu_Count";
            this.Mnu_Count.Size = new Size(229, 22);
            this.Mnu_Count.Text = "&Count";
            this.Mnu_Count.Click += new System.EventHandler(this.Mnu_Count_Click);
            // 
            // Mnu_Sep
            // 
            this.Mnu_Sep.Name = "Mnu_Sep";
            this.Mnu_Sep.Size = new Size(226, 6);
            // 
            // Mnu_Print
            // 
            this.Mnu_Print.Name = "Mnu_Print";
            this.Mnu_Print.ShortcutKeys = Keys.Control | Keys.P;
            this.Mnu_Print.Size = new Size(229, 22);
            this.Mnu_Print.Text = "&Print";
            this.Mnu_Print.Click += new System.EventHandler(this.Mnu_Print_Click);
            // 
            // Mnu_FileSep3
            // 
            this.Mnu_FileSep3.Name = "Mnu_FileSep3";
            this.Mnu_FileSep3.Size = new Size(226, 6);
            // 
            // Mnu_SaveTmpl
            // 
            this.Mnu_SaveTmpl.Name = "Mnu_SaveTmpl";
            this.Mnu_SaveTmpl.Size = new Size(229, 22);
            this.Mnu_SaveTmpl.Text = "Save As &Template";
            this.Mnu_SaveTmpl.Click += new System.EventHandler(this.Mnu_SaveTmpl_Click);
            // 
            // Mnu_Template
            // 
            this.Mnu_Template.Name = "Mnu_Template";
            this.Mnu_Template.ShortcutKeys = Keys.Control | Keys.T;
            this.Mnu_Template.Size = new Size(229, 22);
            this.Mnu_Template.Text = "&Load/Delete Template";
            this.Mnu_Template.Click += new System.EventHandler(this.Mnu_Template_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new Size(226, 6);
            // 
            // Mnu_Exit
            // 
            this.Mnu_Exit.Name = "Mnu_Exit";
            this.Mnu_Exit.Size = new Size(229, 22);
            this.Mnu_Exit.Text = "E&xit";
            this.Mnu_Exit.Click += new System.EventHandler(this.Mnu_Exit_Click);
            // 
            // Mnu_Edit
            // 
            this.Mnu_Edit.BackColor = SystemColors.Control;
            this.Mnu_Edit.DropDownItems.AddRange(new ToolStripItem[] {
            this.Mnu_Delete,
            this.Mnu_Copy,
            this.Mnu_Paste,
            this.Mnu_EditSep,
            this.Mnu_UserDefinedFields,
            this.Mnu_Notes,
            this.Mnu_Attachments,
            this.Mnu_EditSep2,
            this.Mnu_Undo});
            this.Mnu_Edit.ForeColor = SystemColors.ControlText;
            this.Mnu_Edit.Name = "Mnu_Edit";
            this.Mnu_Edit.Size = new Size(39, 20);
            this.Mnu_Edit.Text = "&Edit";
            // 
            // Mnu_Delete
            // 
            this.Mnu_Delete.Name = "Mnu_Delete";
            this.Mnu_Delete.Size = new Size(197, 22);
            this.Mnu_Delete.Text = "&Delete Correspondence";
            this.Mnu_Delete.Click += new System.EventHandler(this.Mnu_Delete_Click);
            // 
            // Mnu_Copy
            // 
            this.Mnu_Copy.Name = "Mnu_Copy";
            this.Mnu_Copy.Size = new Size(197, 22);
            this.Mnu_Copy.Text = "&Copy Correspondence";
            this.Mnu_Copy.Click += new System.EventHandler(this.Mnu_Copy_Click);
            // 
            // Mnu_Paste
            // 
            this.Mnu_Paste.Name = "Mnu_Paste";
            this.Mnu_Paste.Size = new Size(197, 22);
            this.Mnu_Paste.Text = "&Paste Correspondence";
            this.Mnu_Paste.Click += new System.EventHandler(this.Mnu_Paste_Click);
            // 
            // Mnu_EditSep
            // 
            this.Mnu_EditSep.Name = "Mnu_EditSep";
            this.Mnu_EditSep.Size = new Size(194, 6);
            // 
            // Mnu_UserDefinedFields
            // 
            this.Mnu_UserDefinedFields.Name = "Mnu_UserDefinedFields";
            this.Mnu_UserDefinedFields.Size = new Size(197, 22);
            this.Mnu_UserDefinedFields.Text = "Custom &Fields";
            this.Mnu_UserDefinedFields.Click += new System.EventHandler(this.Mnu_UserDefinedFields_Click);
            // 
            // Mnu_Notes
            // 
            this.Mnu_Notes.Name = "Mnu_Notes";
            this.Mnu_Notes.Size = new Size(197, 22);
            this.Mnu_Notes.Text = "Correspondence &Notes";
            this.Mnu_Notes.Click += new System.EventHandler(this.Mnu_Notes_Click);
            // 
            // Mnu_Attachments
            // 
            this.Mnu_Attachments.Name = "Mnu_Attachments";
            this.Mnu_Attachments.Size = new Size(197, 22);
            this.Mnu_Attachments.Text = "&Attachments";
            this.Mnu_Attachments.Click += new System.EventHandler(this.Mnu_Attachments_Click);
            // 
            // Mnu_EditSep2
            // 
            this.Mnu_EditSep2.Name = "Mnu_EditSep2";
            this.Mnu_EditSep2.Size = new Size(194, 6);
            // 
            // Mnu_Undo
            // 
            this.Mnu_Undo.Name = "Mnu_Undo";
            this.Mnu_Undo.ShortcutKeys = Keys.Control | Keys.Z;
            this.Mnu_Undo.Size = new Size(197, 22);
            this.Mnu_Undo.Text = "&Undo Typing";
            this.Mnu_Undo.Click += new System.EventHandler(this.Mnu_Undo_Click);
            // 
            // Mnu_View
            // 
            this.Mnu_View.BackColor = SystemColors.Control;
            this.Mnu_View.DropDownItems.AddRange(new ToolStripItem[] {
            this.Mnu_ViewRecordHistory,
            this.Mnu_ViewFieldHistory,
            this.toolStripSeparator2,
            this.Mnu_ViewSecurity});
            this.Mnu_View.ForeColor = SystemColors.ControlText;
            this.Mnu_View.Name = "Mnu_View";
            this.Mnu_View.Size = new Size(44, 20);
            this.Mnu_View.Text = "&View";
            // 
            // Mnu_ViewRecordHistory
            // 
            this.Mnu_ViewRecordHistory.Name = "Mnu_ViewRecordHistory";
            this.Mnu_ViewRecordHistory.Size = new Size(152, 22);
            this.Mnu_ViewRecordHistory.Text = "&Record History";
            this.Mnu_ViewRecordHistory.Click += new System.EventHandler(this.Mnu_ViewRecordHistory_Click);
            // 
            // Mnu_ViewFieldHistory
            // 
            this.Mnu_ViewFieldHistory.CheckOnClick = true;
            this.Mnu_ViewFieldHistory.Name = "Mnu_ViewFieldHistory";
            this.Mnu_ViewFieldHistory.Size = new Size(152, 22);
            this.Mnu_ViewFieldHistory.Text = "&Field History";
            this.Mnu_ViewFieldHistory.Click += new System.EventHandler(this.Mnu_ViewFieldHistory_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new Size(149, 6);
            // 
            // Mnu_ViewSecurity
            // 
            this.Mnu_ViewSecurity.CheckOnClick = true;
            this.Mnu_ViewSecurity.Name = "Mnu_ViewSecurity";
            this.Mnu_ViewSecurity.Size = new Size(152, 22);
            this.Mnu_ViewSecurity.Text = "&Security";
            this.Mnu_ViewSecurity.Click += new System.EventHandler(this.Mnu_ViewSecurity_Click);
            // 
            // Mnu_Options
            // 
            this.Mnu_Options.BackColor = SystemColors.Control;
            this.Mnu_Options.DropDownItems.AddRange(new ToolStripItem[] {
            this.Mnu_Routing});
            this.Mnu_Options.ForeColor = SystemColors.ControlText;
            this.Mnu_Options.Name = "Mnu_Options";
            this.Mnu_Options.Size = new Size(61, 20);
            this.Mnu_Options.Text = "&Options";
            // 
            // Mnu_Routing
            // 
            this.Mnu_Routing.Name = "Mnu_Routing";
            this.Mnu_Routing.ShortcutKeys = Keys.Control | Keys.F2;
            this.Mnu_Routing.Size = new Size(162, 22);
            this.Mnu_Routing.Tag = "mscfld.61180a";
            this.Mnu_Routing.Text = "&Routing";
            this.Mnu_Routing.Click += new System.EventHandler(this.Mnu_Routing_Click);
            // 
            // Mnu_Help
            // 
            this.Mnu_Help.BackColor = SystemColors.Control;
            this.Mnu_Help.DropDownItems.AddRange(new ToolStripItem[] {
            this.Mnu_Context});
            this.Mnu_Help.ForeColor = SystemColors.ControlText;
            this.Mnu_Help.Name = "Mnu_Help";
            this.Mnu_Help.Size = new Size(44, 20);
            this.Mnu_Help.Text = "&Help";
            this.Mnu_Help.Click += new System.EventHandler(this.mnu_Help_Click);
            // 
            // Mnu_Context
            // 
            this.Mnu_Context.Name = "Mnu_Context";
            this.Mnu_Context.ShortcutKeys = Keys.F1;
            this.Mnu_Context.Size = new Size(195, 22);
            this.Mnu_Context.Text = "&About this Window";
            this.Mnu_Context.Click += new System.EventHandler(this.mnu_Context_Click);
            // 
            // ComboSts
            // 
            this.ComboSts.BackColor = SystemColors.Window;
            this.ComboSts.Cursor = Cursors.Default;
            this.ComboSts.DataChanged = false;
            this.ComboSts.DataField = "coresp.status";
            this.ComboSts.DropDownStyle = ComboBoxStyle.DropDownList;
            this.ComboSts.DropDownStyleIsDropDown = false;
            this.ComboSts.ForeColor = SystemColors.WindowText;
            this.ComboSts.HasChangeHistory = false;
            this.ComboSts.HasSecurity = false;
            this.ComboSts.Location = new Point(733, 59);
            this.ComboSts.MaximumSize = new Size(220, 0);
            this.ComboSts.MinimumSize = new Size(110, 0);
            this.ComboSts.Name = "ComboSts";
            this.ComboSts.RightToLeft = RightToLeft.No;
            this.ComboSts.Size = new Size(170, 23);
            this.ComboSts.TabIndex = 15;
            this.ComboSts.Tag = "";
            this.ComboSts.SelectedIndexChanged += new System.EventHandler(this.ComboSts_SelectedIndexChanged);
            this.ComboSts.Click += new System.EventHandler(this.ComboSts_Click);
            this.ComboSts.Enter += new System.EventHandler(this.ComboSts_Enter);
            this.ComboSts.KeyDown += new KeyEventHandler(this.ComboSts_KeyDown);
            this.ComboSts.KeyPress += new KeyPressEventHandler(this.ComboSts_KeyPress);
            // 
            // _Text1_21
            // 
            this._Text1_21.AcceptsReturn = true;
            this._Text1_21.BackColor = SystemColors.Window;
            this._Text1_21.Cursor = Cursors.IBeam;
            this._Text1_21.DataChanged = true;
            this._Text1_21.DataField = "coresp.state_";
            this._Text1_21.ForeColor = SystemColors.WindowText;
            this._Text1_21.HasChangeHistory = false;
            this._Text1_21.HasSecurity = false;
            this._Text1_21.HideCaret = false;
            this._Text1_21.IsGridTextBox = false;
            this._Text1_21.KillF7Default = false;
            this._Text1_21.Location = new Point(421, 222);
            this._Text1_21.MaxLength = 0;
            this._Text1_21.Name = "_Text1_21";
            this._Text1_21.RightToLeft = RightToLeft.No;
            this._Text1_21.SelectTextOnEnter = true;
            this._Text1_21.Size = new Size(40, 23);
            this._Text1_21.SuppressMessages = false;
            this._Text1_21.SuppressSelectOnFocus = false;
            this._Text1_21.TabIndex = 13;
            this._Text1_21.Tag = " ";
            this._Text1_21.Text = "Ste";
            this._Text1_21.UnderlineColor = Color.Red;
            this._Text1_21.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_21.KeyDown += new KeyEventHandler(this.Text1_KeyDown);
            this._Text1_21.KeyPress += new KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_21.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_20
            // 
            this._Text1_20.AcceptsReturn = true;
            this._Text1_20.BackColor = SystemColors.Window;
            this._Text1_20.Cursor = Cursors.IBeam;
            this._Text1_20.DataChanged = true;
            this._Text1_20.DataField = "coresp.zipcde";
            this._Text1_20.ForeColor = SystemColors.WindowText;
            this._Text1_20.HasChangeHistory = false;
            this._Text1_20.HasSecurity = false;
            this._Text1_20.HideCaret = false;
            this._Text1_20.IsGridTextBox = false;
            this._Text1_20.KillF7Default = false;
            this._Text1_20.Location = new Point(531, 222);
            this._Text1_20.MaximumSize = new Size(140, 23);
            this._Text1_20.MaxLength = 0;
            this._Text1_20.MinimumSize = new Size(40, 23);
            this._Text1_20.Name = "_Text1_20";
            this._Text1_20.RightToLeft = RightToLeft.No;
            this._Text1_20.SelectTextOnEnter = true;
            this._Text1_20.Size = new Size(90, 23);
            this._Text1_20.SuppressMessages = false;
            this._Text1_20.SuppressSelectOnFocus = false;
            this._Text1_20.TabIndex = 14;
            this._Text1_20.Tag = " ";
            this._Text1_20.Text = "Zip";
            this._Text1_20.UnderlineColor = Color.Red;
            this._Text1_20.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_20.KeyDown += new KeyEventHandler(this.Text1_KeyDown);
            this._Text1_20.KeyPress += new KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_20.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Check1_2
            // 
            this._Check1_2.AutoSize = true;
            this._Check1_2.BackColor = SystemColors.Control;
            this._Check1_2.Cursor = Cursors.Default;
            this._Check1_2.DataChanged = false;
            this._Check1_2.DataField = "coresp.lckedt";
            this._Check1_2.ForeColor = SystemColors.WindowText;
            this._Check1_2.HasChangeHistory = false;
            this._Check1_2.HasSecurity = false;
            this._Check1_2.Location = new Point(835, 224);
            this._Check1_2.Name = "_Check1_2";
            this._Check1_2.RightToLeft = RightToLeft.No;
            this._Check1_2.Size = new Size(74, 19);
            this._Check1_2.TabIndex = 22;
            this._Check1_2.Tag = "";
            this._Check1_2.Text = "Lock Edit";
            this._Check1_2.UseVisualStyleBackColor = false;
            this._Check1_2.CheckStateChanged += new System.EventHandler(this.Check1_CheckStateChanged);
            this._Check1_2.Click += new System.EventHandler(this.Check1_Click);
            this._Check1_2.Enter += new System.EventHandler(this.Check1_Enter);
            this._Check1_2.KeyDown += new KeyEventHandler(this.Check1_KeyDown);
            this._Check1_2.KeyPress += new KeyPressEventHandler(this.Check1_KeyPress);
            // 
            // _Text1_14
            // 
            this._Text1_14.AcceptsReturn = true;
            this._Text1_14.BackColor = SystemColors.Window;
            this._Text1_14.Cursor = Cursors.IBeam;
            this._Text1_14.DataChanged = true;
            this._Text1_14.DataField = "coresp.ntetxt";
            this._Text1_14.ForeColor = SystemColors.WindowText;
            this._Text1_14.HasChangeHistory = false;
            this._Text1_14.HasSecurity = false;
            this._Text1_14.HideCaret = false;
            this._Text1_14.IsGridTextBox = false;
            this._Text1_14.KillF7Default = false;
            this._Text1_14.Location = new Point(14, 108);
            this._Text1_14.MaxLength = 0;
            this._Text1_14.Multiline = true;
            this._Text1_14.Name = "_Text1_14";
            this._Text1_14.RightToLeft = RightToLeft.No;
            this._Text1_14.SelectTextOnEnter = true;
            this._Text1_14.Size = new Size(27, 17);
            this._Text1_14.SuppressMessages = false;
            this._Text1_14.SuppressSelectOnFocus = false;
            this._Text1_14.TabIndex = 24;
            this._Text1_14.TabStop = false;
            this._Text1_14.Tag = " ND";
            this._Text1_14.Text = "Notes";
            this._Text1_14.UnderlineColor = Color.Red;
            this._Text1_14.Visible = false;
            this._Text1_14.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_14.KeyDown += new KeyEventHandler(this.Text1_KeyDown);
            this._Text1_14.KeyPress += new KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_14.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Check1_1
            // 
            this._Check1_1.AutoSize = true;
            this._Check1_1.BackColor = SystemColors.Control;
            this._Check1_1.Cursor = Cursors.Default;
            this._Check1_1.DataChanged = false;
            this._Check1_1.DataField = "coresp.hotlst";
            this._Check1_1.ForeColor = SystemColors.WindowText;
            this._Check1_1.HasChangeHistory = false;
            this._Check1_1.HasSecurity = false;
            this._Check1_1.Location = new Point(734, 224);
            this._Check1_1.Name = "_Check1_1";
            this._Check1_1.RightToLeft = RightToLeft.No;
            this._Check1_1.Size = new Size(67, 19);
            this._Check1_1.TabIndex = 21;
            this._Check1_1.Tag = "";
            this._Check1_1.Text = "Hot List";
            this._Check1_1.UseVisualStyleBackColor = false;
            this._Check1_1.CheckStateChanged += new System.EventHandler(this.Check1_CheckStateChanged);
            this._Check1_1.Click += new System.EventHandler(this.Check1_Click);
            this._Check1_1.Enter += new System.EventHandler(this.Check1_Enter);
            this._Check1_1.KeyDown += new KeyEventHandler(this.Check1_KeyDown);
            this._Check1_1.KeyPress += new KeyPressEventHandler(this.Check1_KeyPress);
            // 
            // _Text1_6
            // 
            this._Text1_6.AcceptsReturn = true;
            this._Text1_6.BackColor = SystemColors.Window;
            this._Text1_6.Cursor = Cursors.IBeam;
            this._Text1_6.DataChanged = true;
            this._Text1_6.DataField = "coresp.empnum";
            this._Text1_6.ForeColor = SystemColors.WindowText;
            this._Text1_6.HasChangeHistory = false;
            this._Text1_6.HasSecurity = false;
            this._Text1_6.HideCaret = false;
            this._Text1_6.IsGridTextBox = false;
            this._Text1_6.KillF7Default = false;
            this._Text1_6.Location = new Point(733, 141);
            this._Text1_6.MaximumSize = new Size(220, 23);
            this._Text1_6.MaxLength = 0;
            this._Text1_6.MinimumSize = new Size(110, 23);
            this._Text1_6.Name = "_Text1_6";
            this._Text1_6.RightToLeft = RightToLeft.No;
            this._Text1_6.SelectTextOnEnter = true;
            this._Text1_6.Size = new Size(170, 23);
            this._Text1_6.SuppressMessages = false;
            this._Text1_6.SuppressSelectOnFocus = false;
            this._Text1_6.TabIndex = 18;
            this._Text1_6.Tag = " ";
            this._Text1_6.Text = "Sent By";
            this._Text1_6.UnderlineColor = Color.Red;
            this._Text1_6.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_6.KeyDown += new KeyEventHandler(this.Text1_KeyDown);
            this._Text1_6.KeyPress += new KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_6.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_5
            // 
            this._Text1_5.AcceptsReturn = true;
            this._Text1_5.BackColor = SystemColors.Window;
            this._Text1_5.Cursor = Cursors.IBeam;
            this._Text1_5.DataChanged = true;
            this._Text1_5.DataField = "coresp.sntvia";
            this._Text1_5.ForeColor = SystemColors.WindowText;
            this._Text1_5.HasChangeHistory = false;
            this._Text1_5.HasSecurity = false;
            this._Text1_5.HideCaret = false;
            this._Text1_5.IsGridTextBox = false;
            this._Text1_5.KillF7Default = false;
            this._Text1_5.Location = new Point(733, 168);
            this._Text1_5.MaximumSize = new Size(220, 23);
            this._Text1_5.MaxLength = 0;
            this._Text1_5.MinimumSize = new Size(110, 23);
            this._Text1_5.Name = "_Text1_5";
            this._Text1_5.RightToLeft = RightToLeft.No;
            this._Text1_5.SelectTextOnEnter = true;
            this._Text1_5.Size = new Size(170, 23);
            this._Text1_5.SuppressMessages = false;
            this._Text1_5.SuppressSelectOnFocus = false;
            this._Text1_5.TabIndex = 19;
            this._Text1_5.Tag = " ";
            this._Text1_5.Text = "Sent Via";
            this._Text1_5.UnderlineColor = Color.Red;
            this._Text1_5.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_5.KeyDown += new KeyEventHandler(this.Text1_KeyDown);
            this._Text1_5.KeyPress += new KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_5.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_13
            // 
            this._Text1_13.AcceptsReturn = true;
            this._Text1_13.BackColor = SystemColors.Window;
            this._Text1_13.Cursor = Cursors.IBeam;
            this._Text1_13.DataChanged = true;
            this._Text1_13.DataField = "coresp.clnnum";
            this._Text1_13.ForeColor = SystemColors.WindowText;
            this._Text1_13.HasChangeHistory = false;
            this._Text1_13.HasSecurity = false;
            this._Text1_13.HideCaret = false;
            this._Text1_13.IsGridTextBox = false;
            this._Text1_13.KillF7Default = false;
            this._Text1_13.Location = new Point(421, 60);
            this._Text1_13.MaximumSize = new Size(250, 23);
            this._Text1_13.MaxLength = 0;
            this._Text1_13.MinimumSize = new Size(140, 23);
            this._Text1_13.Name = "_Text1_13";
            this._Text1_13.RightToLeft = RightToLeft.No;
            this._Text1_13.SelectTextOnEnter = true;
            this._Text1_13.Size = new Size(200, 23);
            this._Text1_13.SuppressMessages = false;
            this._Text1_13.SuppressSelectOnFocus = false;
            this._Text1_13.TabIndex = 7;
            this._Text1_13.Tag = " ";
            this._Text1_13.Text = "Client";
            this._Text1_13.UnderlineColor = Color.Red;
            this._Text1_13.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_13.KeyDown += new KeyEventHandler(this.Text1_KeyDown);
            this._Text1_13.KeyPress += new KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_13.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_12
            // 
            this._Text1_12.AcceptsReturn = true;
            this._Text1_12.BackColor = SystemColors.Window;
            this._Text1_12.Cursor = Cursors.IBeam;
            this._Text1_12.DataChanged = true;
            this._Text1_12.DataField = "coresp.vndnum";
            this._Text1_12.ForeColor = SystemColors.WindowText;
            this._Text1_12.HasChangeHistory = false;
            this._Text1_12.HasSecurity = false;
            this._Text1_12.HideCaret = false;
            this._Text1_12.IsGridTextBox = false;
            this._Text1_12.KillF7Default = false;
            this._Text1_12.Location = new Point(421, 87);
            this._Text1_12.MaximumSize = new Size(250, 23);
            this._Text1_12.MaxLength = 0;
            this._Text1_12.MinimumSize = new Size(140, 23);
            this._Text1_12.Name = "_Text1_12";
            this._Text1_12.RightToLeft = RightToLeft.No;
            this._Text1_12.SelectTextOnEnter = true;
            this._Text1_12.Size = new Size(200, 23);
            this._Text1_12.SuppressMessages = false;
            this._Text1_12.SuppressSelectOnFocus = false;
            this._Text1_12.TabIndex = 8;
            this._Text1_12.Tag = " ";
            this._Text1_12.Text = "Vendor";
            this._Text1_12.UnderlineColor = Color.Red;
            this._Text1_12.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_12.KeyDown += new KeyEventHandler(this.Text1_KeyDown);
            this._Text1_12.KeyPress += new KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_12.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_11
            // 
            this._Text1_11.AcceptsReturn = true;
            this._Text1_11.BackColor = SystemColors.Window;
            this._Text1_11.Cursor = Cursors.IBeam;
            this._Text1_11.DataChanged = true;
            this._Text1_11.DataField = "coresp.addrs1";
            this._Text1_11.ForeColor = SystemColors.WindowText;
            this._Text1_11.HasChangeHistory = false;
            this._Text1_11.HasSecurity = false;
            this._Text1_11.HideCaret = false;
            this._Text1_11.IsGridTextBox = false;
            this._Text1_11.KillF7Default = false;
            this._Text1_11.Location = new Point(421, 141);
            this._Text1_11.MaximumSize = new Size(250, 23);
            this._Text1_11.MaxLength = 0;
            this._Text1_11.MinimumSize = new Size(140, 23);
            this._Text1_11.Name = "_Text1_11";
            this._Text1_11.RightToLeft = RightToLeft.No;
            this._Text1_11.SelectTextOnEnter = true;
            this._Text1_11.Size = new Size(200, 23);
            this._Text1_11.SuppressMessages = false;
            this._Text1_11.SuppressSelectOnFocus = false;
            this._Text1_11.TabIndex = 10;
            this._Text1_11.Tag = " ";
            this._Text1_11.Text = "Address";
            this._Text1_11.UnderlineColor = Color.Red;
            this._Text1_11.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_11.KeyDown += new KeyEventHandler(this.Text1_KeyDown);
            this._Text1_11.KeyPress += new KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_11.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_4
            // 
            this._Text1_4.AcceptsReturn = true;
            this._Text1_4.BackColor = SystemColors.Window;
            this._Text1_4.Cursor = Cursors.IBeam;
            this._Text1_4.DataChanged = true;
            this._Text1_4.DataField = "coresp.addrs2";
            this._Text1_4.ForeColor = SystemColors.WindowText;
            this._Text1_4.HasChangeHistory = false;
            this._Text1_4.HasSecurity = false;
            this._Text1_4.HideCaret = false;
            this._Text1_4.IsGridTextBox = false;
            this._Text1_4.KillF7Default = false;
            this._Text1_4.Location = new Point(421, 168);
            this._Text1_4.MaximumSize = new Size(250, 23);
            this._Text1_4.MaxLength = 0;
            this._Text1_4.MinimumSize = new Size(140, 23);
            this._Text1_4.Name = "_Text1_4";
            this._Text1_4.RightToLeft = RightToLeft.No;
            this._Text1_4.SelectTextOnEnter = true;
            this._Text1_4.Size = new Size(200, 23);
            this._Text1_4.SuppressMessages = false;
            this._Text1_4.SuppressSelectOnFocus = false;
            this._Text1_4.TabIndex = 11;
            this._Text1_4.Tag = " ";
            this._Text1_4.Text = "Address";
            this._Text1_4.UnderlineColor = Color.Red;
            this._Text1_4.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_4.KeyDown += new KeyEventHandler(this.Text1_KeyDown);
            this._Text1_4.KeyPress += new KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_4.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_2
            // 
            this._Text1_2.AcceptsReturn = true;
            this._Text1_2.BackColor = SystemColors.Window;
            this._Text1_2.Cursor = Cursors.IBeam;
            this._Text1_2.DataChanged = true;
            this._Text1_2.DataField = "coresp.ctynme";
            this._Text1_2.ForeColor = SystemColors.WindowText;
            this._Text1_2.HasChangeHistory = false;
            this._Text1_2.HasSecurity = false;
            this._Text1_2.HideCaret = false;
            this._Text1_2.IsGridTextBox = false;
            this._Text1_2.KillF7Default = false;
            this._Text1_2.Location = new Point(421, 195);
            this._Text1_2.MaximumSize = new Size(250, 23);
            this._Text1_2.MaxLength = 0;
            this._Text1_2.MinimumSize = new Size(140, 23);
            this._Text1_2.Name = "_Text1_2";
            this._Text1_2.RightToLeft = RightToLeft.No;
            this._Text1_2.SelectTextOnEnter = true;
            this._Text1_2.Size = new Size(200, 23);
            this._Text1_2.SuppressMessages = false;
            this._Text1_2.SuppressSelectOnFocus = false;
            this._Text1_2.TabIndex = 12;
            this._Text1_2.Tag = " ";
            this._Text1_2.Text = "City";
            this._Text1_2.UnderlineColor = Color.Red;
            this._Text1_2.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_2.KeyDown += new KeyEventHandler(this.Text1_KeyDown);
            this._Text1_2.KeyPress += new KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_2.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_9
            // 
            this._Text1_9.AcceptsReturn = true;
            this._Text1_9.BackColor = SystemColors.Window;
            this._Text1_9.Cursor = Cursors.IBeam;
            this._Text1_9.DataChanged = true;
            this._Text1_9.DataField = "coresp.attion";
            this._Text1_9.ForeColor = SystemColors.WindowText;
            this._Text1_9.HasChangeHistory = false;
            this._Text1_9.HasSecurity = false;
            this._Text1_9.HideCaret = false;
            this._Text1_9.IsGridTextBox = false;
            this._Text1_9.KillF7Default = false;
            this._Text1_9.Location = new Point(421, 114);
            this._Text1_9.MaximumSize = new Size(250, 23);
            this._Text1_9.MaxLength = 0;
            this._Text1_9.MinimumSize = new Size(140, 23);
            this._Text1_9.Name = "_Text1_9";
            this._Text1_9.RightToLeft = RightToLeft.No;
            this._Text1_9.SelectTextOnEnter = true;
            this._Text1_9.Size = new Size(200, 23);
            this._Text1_9.SuppressMessages = false;
            this._Text1_9.SuppressSelectOnFocus = false;
            this._Text1_9.TabIndex = 9;
            this._Text1_9.Tag = " ";
            this._Text1_9.Text = "Attention";
            this._Text1_9.UnderlineColor = Color.Red;
            this._Text1_9.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_9.KeyDown += new KeyEventHandler(this.Text1_KeyDown);
            this._Text1_9.KeyPress += new KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_9.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // CmbType
            // 
            this.CmbType.BackColor = SystemColors.Window;
            this.CmbType.Cursor = Cursors.Default;
            this.CmbType.DataChanged = false;
            this.CmbType.DataField = "coresp.cortyp";
            this.CmbType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.CmbType.DropDownStyleIsDropDown = false;
            this.CmbType.ForeColor = SystemColors.WindowText;
            this.CmbType.HasChangeHistory = false;
            this.CmbType.HasSecurity = false;
            this.CmbType.Location = new Point(733, 86);
            this.CmbType.MaximumSize = new Size(220, 0);
            this.CmbType.MinimumSize = new Size(110, 0);
            this.CmbType.Name = "CmbType";
            this.CmbType.RightToLeft = RightToLeft.No;
            this.CmbType.Size = new Size(170, 23);
            this.CmbType.TabIndex = 16;
            this.CmbType.Tag = "";
            this.CmbType.SelectedIndexChanged += new System.EventHandler(this.CmbType_SelectedIndexChanged);
            this.CmbType.Click += new System.EventHandler(this.CmbType_Click);
            this.CmbType.Enter += new System.EventHandler(this.CmbType_Enter);
            this.CmbType.KeyDown += new KeyEventHandler(this.CmbType_KeyDown);
            this.CmbType.KeyPress += new KeyPressEventHandler(this.CmbType_KeyPress);
            // 
            // _Text1_19
            // 
            this._Text1_19.AcceptsReturn = true;
            this._Text1_19.BackColor = SystemColors.Window;
            this._Text1_19.Cursor = Cursors.IBeam;
            this._Text1_19.DataChanged = true;
            this._Text1_19.DataField = "coresp.divnum";
            this._Text1_19.ForeColor = SystemColors.WindowText;
            this._Text1_19.HasChangeHistory = false;
            this._Text1_19.HasSecurity = false;
            this._Text1_19.HideCaret = false;
            this._Text1_19.IsGridTextBox = false;
            this._Text1_19.KillF7Default = false;
            this._Text1_19.Location = new Point(105, 114);
            this._Text1_19.MaximumSize = new Size(250, 23);
            this._Text1_19.MaxLength = 0;
            this._Text1_19.MinimumSize = new Size(140, 23);
            this._Text1_19.Name = "_Text1_19";
            this._Text1_19.RightToLeft = RightToLeft.No;
            this._Text1_19.SelectTextOnEnter = true;
            this._Text1_19.Size = new Size(200, 23);
            this._Text1_19.SuppressMessages = false;
            this._Text1_19.SuppressSelectOnFocus = false;
            this._Text1_19.TabIndex = 3;
            this._Text1_19.Tag = " ";
            this._Text1_19.Text = "Division";
            this._Text1_19.UnderlineColor = Color.Red;
            this._Text1_19.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_19.KeyDown += new KeyEventHandler(this.Text1_KeyDown);
            this._Text1_19.KeyPress += new KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_19.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_10
            // 
            this._Text1_10.AcceptsReturn = true;
            this._Text1_10.BackColor = SystemColors.Window;
            this._Text1_10.Cursor = Cursors.IBeam;
            this._Text1_10.DataChanged = true;
            this._Text1_10.DataField = "coresp.sntdte";
            this._Text1_10.ForeColor = SystemColors.WindowText;
            this._Text1_10.HasChangeHistory = false;
            this._Text1_10.HasSecurity = false;
            this._Text1_10.HideCaret = false;
            this._Text1_10.IsGridTextBox = false;
            this._Text1_10.KillF7Default = false;
            this._Text1_10.Location = new Point(733, 114);
            this._Text1_10.MaximumSize = new Size(220, 23);
            this._Text1_10.MaxLength = 0;
            this._Text1_10.MinimumSize = new Size(110, 23);
            this._Text1_10.Name = "_Text1_10";
            this._Text1_10.RightToLeft = RightToLeft.No;
            this._Text1_10.SelectTextOnEnter = true;
            this._Text1_10.Size = new Size(170, 23);
            this._Text1_10.SuppressMessages = false;
            this._Text1_10.SuppressSelectOnFocus = false;
            this._Text1_10.TabIndex = 17;
            this._Text1_10.Tag = " ";
            this._Text1_10.Text = "Sent";
            this._Text1_10.UnderlineColor = Color.Red;
            this._Text1_10.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_10.KeyDown += new KeyEventHandler(this.Text1_KeyDown);
            this._Text1_10.KeyPress += new KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_10.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_22
            // 
            this._Text1_22.AcceptsReturn = true;
            this._Text1_22.BackColor = SystemColors.Window;
            this._Text1_22.Cursor = Cursors.IBeam;
            this._Text1_22.DataChanged = true;
            this._Text1_22.DataField = "coresp.recdte";
            this._Text1_22.ForeColor = SystemColors.WindowText;
            this._Text1_22.HasChangeHistory = false;
            this._Text1_22.HasSecurity = false;
            this._Text1_22.HideCaret = false;
            this._Text1_22.IsGridTextBox = false;
            this._Text1_22.KillF7Default = false;
            this._Text1_22.Location = new Point(733, 195);
            this._Text1_22.MaximumSize = new Size(220, 23);
            this._Text1_22.MaxLength = 0;
            this._Text1_22.MinimumSize = new Size(110, 23);
            this._Text1_22.Name = "_Text1_22";
            this._Text1_22.RightToLeft = RightToLeft.No;
            this._Text1_22.SelectTextOnEnter = true;
            this._Text1_22.Size = new Size(170, 23);
            this._Text1_22.SuppressMessages = false;
            this._Text1_22.SuppressSelectOnFocus = false;
            this._Text1_22.TabIndex = 20;
            this._Text1_22.Tag = " ";
            this._Text1_22.Text = "Received";
            this._Text1_22.UnderlineColor = Color.Red;
            this._Text1_22.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_22.KeyDown += new KeyEventHandler(this.Text1_KeyDown);
            this._Text1_22.KeyPress += new KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_22.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // Frame_Total
            // 
            this.Frame_Total.BackColor = SystemColors.Control;
            this.Frame_Total.Controls.Add(this._Text1_16);
            this.Frame_Total.Controls.Add(this._Text1_15);
            this.Frame_Total.CurrentX = 0;
            this.Frame_Total.CurrentY = 0;
            this.Frame_Total.Cursor = Cursors.Default;
            this.Frame_Total.DataField = "";
            this.Frame_Total.Dock = DockStyle.Bottom;
            this.Frame_Total.DrawMode = 0;
            this.Frame_Total.DrawStyle = 0;
            this.Frame_Total.DrawWidth = 1;
            this.Frame_Total.FillColor = SystemColors.ControlText;
            this.Frame_Total.FillStyle = 0;
            this.Frame_Total.ForeColor = SystemColors.ControlText;
            this.Frame_Total.Location = new Point(0, 384);
            this.Frame_Total.MouseIcon = null;
            this.Frame_Total.Name = "Frame_Total";
            this.Frame_Total.PaintBackground = true;
            this.Frame_Total.Redraw = true;
            this.Frame_Total.RightToLeft = RightToLeft.No;
            this.Frame_Total.Size = new Size(959, 26);
            this.Frame_Total.TabIndex = 45;
            stringFormat2.Alignment = StringAlignment.Near;
            stringFormat2.FormatFlags = StringFormatFlags.FitBlackBox | StringFormatFlags.LineLimit | StringFormatFlags.NoClip;
            stringFormat2.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            stringFormat2.LineAlignment = StringAlignment.Near;
            stringFormat2.Trimming = StringTrimming.None;
            this.Frame_Total.TextWidthStringFormat = stringFormat2;
            // 
            // _Text1_16
            // 
            this._Text1_16.AcceptsReturn = true;
            this._Text1_16.BackColor = SystemColors.Window;
            this._Text1_16.Cursor = Cursors.IBeam;
            this._Text1_16.DataChanged = true;
            this._Text1_16.DataField = "coresp.usrnme";
            this._Text1_16.Enabled = false;
            this._Text1_16.ForeColor = SystemColors.WindowText;
            this._Text1_16.HasChangeHistory = false;
            this._Text1_16.HasSecurity = false;
            this._Text1_16.HideCaret = false;
            this._Text1_16.IsGridTextBox = false;
            this._Text1_16.KillF7Default = false;
            this._Text1_16.Location = new Point(315, 0);
            this._Text1_16.MaxLength = 0;
            this._Text1_16.Name = "_Text1_16";
            this._Text1_16.RightToLeft = RightToLeft.No;
            this._Text1_16.SelectTextOnEnter = true;
            this._Text1_16.Size = new Size(100, 23);
            this._Text1_16.SuppressMessages = false;
            this._Text1_16.SuppressSelectOnFocus = false;
            this._Text1_16.TabIndex = 48;
            this._Text1_16.TabStop = false;
            this._Text1_16.Tag = "";
            this._Text1_16.Text = "User";
            this._Text1_16.UnderlineColor = Color.Red;
            this._Text1_16.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_16.KeyDown += new KeyEventHandler(this.Text1_KeyDown);
            this._Text1_16.KeyPress += new KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_16.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_15
            // 
            this._Text1_15.AcceptsReturn = true;
            this._Text1_15.BackColor = SystemColors.Window;
            this._Text1_15.Cursor = Cursors.IBeam;
            this._Text1_15.DataChanged = true;
            this._Text1_15.DataField = "coresp.entdte";
            this._Text1_15.Enabled = false;
            this._Text1_15.ForeColor = SystemColors.WindowText;
            this._Text1_15.HasChangeHistory = false;
            this._Text1_15.HasSecurity = false;
            this._Text1_15.HideCaret = false;
            this._Text1_15.IsGridTextBox = false;
            this._Text1_15.KillF7Default = false;
            this._Text1_15.Location = new Point(105, 0);
            this._Text1_15.MaxLength = 0;
            this._Text1_15.Name = "_Text1_15";
            this._Text1_15.RightToLeft = RightToLeft.No;
            this._Text1_15.SelectTextOnEnter = true;
            this._Text1_15.Size = new Size(100, 23);
            this._Text1_15.SuppressMessages = false;
            this._Text1_15.SuppressSelectOnFocus = false;
            this._Text1_15.TabIndex = 46;
            this._Text1_15.TabStop = false;
            this._Text1_15.Tag = "";
            this._Text1_15.Text = "Entered";
            this._Text1_15.UnderlineColor = Color.Red;
            this._Text1_15.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_15.KeyDown += new KeyEventHandler(this.Text1_KeyDown);
            this._Text1_15.KeyPress += new KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_15.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _TextNote_1
            // 
            this._TextNote_1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this._TextNote_1.BackColor = SystemColors.Window;
            this._TextNote_1.Cursor = Cursors.IBeam;
            this._TextNote_1.DataChanged = true;
            this._TextNote_1.DataField = "coresp.cortxt";
            this._TextNote_1.FontSize = 9D;
            this._TextNote_1.ForeColor = SystemColors.WindowText;
            this._TextNote_1.HasChangeHistory = false;
            this._TextNote_1.HasSecurity = false;
            this._TextNote_1.KillF7Default = false;
            this._TextNote_1.Location = new Point(105, 270);
            this._TextNote_1.Multiline = true;
            this._TextNote_1.Name = "_TextNote_1";
            this._TextNote_1.ReadOnly = false;
            this._TextNote_1.SelectedText = "";
            this._TextNote_1.SelectionLength = 0;
            this._TextNote_1.SelectionStart = 0;
            this._TextNote_1.Size = new Size(798, 106);
            this._TextNote_1.SpellCheck = true;
            this._TextNote_1.TabIndex = 23;
            this._TextNote_1.Tag = "";
            this._TextNote_1.Text = "Message";
            this._TextNote_1.VerticalScrollBarVisibility = System.Windows.Controls.ScrollBarVisibility.Auto;
            this._TextNote_1.WordWrap = true;
            this._TextNote_1.PassBackKeyDownEvent += new WpfTextBox.PassBackKeyDownDelegate(this.TextNote_KeyDown);
            this._TextNote_1.PassBackKeyPressEvent += new WpfTextBox.PassBackKeyPressDelegate(this.TextNote_KeyPress);
            this._TextNote_1.PassBackPreviewKeyDownEvent += new WpfTextBox.PassBackPreviewKeyDownDelegate(this.TextNote_PreviewKeyDown);
            this._TextNote_1.PassBackTextChangedEvent += new WpfTextBox.PassBackTextChangedDelegate(this.TextNote_TextChanged);
            this._TextNote_1.PassBackPreviewMouseClickEvent += new WpfTextBox.PassBackPreviewMouseClickDelegate(this.TextNote_PreviewMouseClick);
            this._TextNote_1.Enter += new System.EventHandler(this.TextNote_Enter);
            this._TextNote_1.Leave += new System.EventHandler(this.TextNote_Leave);
            this._TextNote_1.Child = new System.Windows.Controls.TextBox();
            // 
            // _Text1_0
            // 
            this._Text1_0.AcceptsReturn = true;
            this._Text1_0.BackColor = SystemColors.Window;
            this._Text1_0.Cursor = Cursors.IBeam;
            this._Text1_0.DataChanged = true;
            this._Text1_0.DataField = "coresp.recnum";
            this._Text1_0.Enabled = false;
            this._Text1_0.ForeColor = SystemColors.WindowText;
            this._Text1_0.HasChangeHistory = false;
            this._Text1_0.HasSecurity = false;
            this._Text1_0.HideCaret = false;
            this._Text1_0.IsGridTextBox = false;
            this._Text1_0.KillF7Default = false;
            this._Text1_0.Location = new Point(12, 128);
            this._Text1_0.MaxLength = 0;
            this._Text1_0.Name = "_Text1_0";
            this._Text1_0.RightToLeft = RightToLeft.No;
            this._Text1_0.SelectTextOnEnter = true;
            this._Text1_0.Size = new Size(40, 23);
            this._Text1_0.SuppressMessages = false;
            this._Text1_0.SuppressSelectOnFocus = false;
            this._Text1_0.TabIndex = 0;
            this._Text1_0.Tag = "ND";
            this._Text1_0.Text = "Record#";
            this._Text1_0.UnderlineColor = Color.Red;
            this._Text1_0.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_0.KeyDown += new KeyEventHandler(this.Text1_KeyDown);
            this._Text1_0.KeyPress += new KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_0.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_18
            // 
            this._Text1_18.AcceptsReturn = true;
            this._Text1_18.BackColor = SystemColors.Window;
            this._Text1_18.Cursor = Cursors.IBeam;
            this._Text1_18.DataChanged = true;
            this._Text1_18.DataField = "coresp.usrdf2";
            this._Text1_18.ForeColor = SystemColors.WindowText;
            this._Text1_18.HasChangeHistory = false;
            this._Text1_18.HasSecurity = false;
            this._Text1_18.HideCaret = false;
            this._Text1_18.IsGridTextBox = false;
            this._Text1_18.KillF7Default = false;
            this._Text1_18.Location = new Point(105, 222);
            this._Text1_18.MaximumSize = new Size(250, 23);
            this._Text1_18.MaxLength = 0;
            this._Text1_18.MinimumSize = new Size(140, 23);
            this._Text1_18.Name = "_Text1_18";
            this._Text1_18.RightToLeft = RightToLeft.No;
            this._Text1_18.SelectTextOnEnter = true;
            this._Text1_18.Size = new Size(200, 23);
            this._Text1_18.SuppressMessages = false;
            this._Text1_18.SuppressSelectOnFocus = false;
            this._Text1_18.TabIndex = 6;
            this._Text1_18.Tag = " ";
            this._Text1_18.Text = "User Defined #2";
            this._Text1_18.UnderlineColor = Color.Red;
            this._Text1_18.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_18.KeyDown += new KeyEventHandler(this.Text1_KeyDown);
            this._Text1_18.KeyPress += new KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_18.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_17
            // 
            this._Text1_17.AcceptsReturn = true;
            this._Text1_17.BackColor = SystemColors.Window;
            this._Text1_17.Cursor = Cursors.IBeam;
            this._Text1_17.DataChanged = true;
            this._Text1_17.DataField = "coresp.usrdf1";
            this._Text1_17.ForeColor = SystemColors.WindowText;
            this._Text1_17.HasChangeHistory = false;
            this._Text1_17.HasSecurity = false;
            this._Text1_17.HideCaret = false;
            this._Text1_17.IsGridTextBox = false;
            this._Text1_17.KillF7Default = false;
            this._Text1_17.Location = new Point(105, 195);
            this._Text1_17.MaximumSize = new Size(250, 23);
            this._Text1_17.MaxLength = 0;
            this._Text1_17.MinimumSize = new Size(140, 23);
            this._Text1_17.Name = "_Text1_17";
            this._Text1_17.RightToLeft = RightToLeft.No;
            this._Text1_17.SelectTextOnEnter = true;
            this._Text1_17.Size = new Size(200, 23);
            this._Text1_17.SuppressMessages = false;
            this._Text1_17.SuppressSelectOnFocus = false;
            this._Text1_17.TabIndex = 5;
            this._Text1_17.Tag = " ";
            this._Text1_17.Text = "User Defined #1";
            this._Text1_17.UnderlineColor = Color.Red;
            this._Text1_17.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_17.KeyDown += new KeyEventHandler(this.Text1_KeyDown);
            this._Text1_17.KeyPress += new KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_17.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_7
            // 
            this._Text1_7.AcceptsReturn = true;
            this._Text1_7.BackColor = SystemColors.Window;
            this._Text1_7.Cursor = Cursors.IBeam;
            this._Text1_7.DataChanged = true;
            this._Text1_7.DataField = "coresp.dscrpt";
            this._Text1_7.ForeColor = SystemColors.WindowText;
            this._Text1_7.HasChangeHistory = false;
            this._Text1_7.HasSecurity = false;
            this._Text1_7.HideCaret = false;
            this._Text1_7.IsGridTextBox = false;
            this._Text1_7.KillF7Default = false;
            this._Text1_7.Location = new Point(105, 141);
            this._Text1_7.MaximumSize = new Size(250, 23);
            this._Text1_7.MaxLength = 0;
            this._Text1_7.MinimumSize = new Size(140, 23);
            this._Text1_7.Name = "_Text1_7";
            this._Text1_7.RightToLeft = RightToLeft.No;
            this._Text1_7.SelectTextOnEnter = true;
            this._Text1_7.Size = new Size(200, 23);
            this._Text1_7.SuppressMessages = false;
            this._Text1_7.SuppressSelectOnFocus = false;
            this._Text1_7.TabIndex = 4;
            this._Text1_7.Tag = " ";
            this._Text1_7.Text = "Description";
            this._Text1_7.UnderlineColor = Color.Red;
            this._Text1_7.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_7.KeyDown += new KeyEventHandler(this.Text1_KeyDown);
            this._Text1_7.KeyPress += new KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_7.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_8
            // 
            this._Text1_8.AcceptsReturn = true;
            this._Text1_8.BackColor = SystemColors.Window;
            this._Text1_8.Cursor = Cursors.IBeam;
            this._Text1_8.DataChanged = true;
            this._Text1_8.DataField = "coresp.phsnum";
            this._Text1_8.ForeColor = SystemColors.WindowText;
            this._Text1_8.HasChangeHistory = false;
            this._Text1_8.HasSecurity = false;
            this._Text1_8.HideCaret = false;
            this._Text1_8.IsGridTextBox = false;
            this._Text1_8.KillF7Default = false;
            this._Text1_8.Location = new Point(105, 87);
            this._Text1_8.MaximumSize = new Size(250, 23);
            this._Text1_8.MaxLength = 0;
            this._Text1_8.MinimumSize = new Size(140, 23);
            this._Text1_8.Name = "_Text1_8";
            this._Text1_8.RightToLeft = RightToLeft.No;
            this._Text1_8.SelectTextOnEnter = true;
            this._Text1_8.Size = new Size(200, 23);
            this._Text1_8.SuppressMessages = false;
            this._Text1_8.SuppressSelectOnFocus = false;
            this._Text1_8.TabIndex = 2;
            this._Text1_8.Tag = " ";
            this._Text1_8.Text = "Phase";
            this._Text1_8.UnderlineColor = Color.Red;
            this._Text1_8.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_8.KeyDown += new KeyEventHandler(this.Text1_KeyDown);
            this._Text1_8.KeyPress += new KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_8.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_3
            // 
            this._Text1_3.AcceptsReturn = true;
            this._Text1_3.BackColor = SystemColors.Window;
            this._Text1_3.Cursor = Cursors.IBeam;
            this._Text1_3.DataChanged = true;
            this._Text1_3.DataField = "coresp.jobnum";
            this._Text1_3.ForeColor = SystemColors.WindowText;
            this._Text1_3.HasChangeHistory = false;
            this._Text1_3.HasSecurity = false;
            this._Text1_3.HideCaret = false;
            this._Text1_3.IsGridTextBox = false;
            this._Text1_3.KillF7Default = false;
            this._Text1_3.Location = new Point(105, 60);
            this._Text1_3.MaximumSize = new Size(250, 23);
            this._Text1_3.MaxLength = 0;
            this._Text1_3.MinimumSize = new Size(140, 23);
            this._Text1_3.Name = "_Text1_3";
            this._Text1_3.RightToLeft = RightToLeft.No;
            this._Text1_3.SelectTextOnEnter = true;
            this._Text1_3.Size = new Size(200, 23);
            this._Text1_3.SuppressMessages = false;
            this._Text1_3.SuppressSelectOnFocus = false;
            this._Text1_3.TabIndex = 1;
            this._Text1_3.Tag = " ";
            this._Text1_3.Text = "Job";
            this._Text1_3.UnderlineColor = Color.Red;
            this._Text1_3.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_3.KeyDown += new KeyEventHandler(this.Text1_KeyDown);
            this._Text1_3.KeyPress += new KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_3.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // StatusBar1
            // 
            this.StatusBar1.BackColor = SystemColors.MenuBar;
            this.StatusBar1.Items.AddRange(new ToolStripItem[] {
            this.StatuBar1});
            this.StatusBar1.Location = new Point(0, 438);
            this.StatusBar1.Name = "StatusBar1";
            this.StatusBar1.Size = new Size(959, 22);
            this.StatusBar1.SizingGrip = false;
            this.StatusBar1.TabIndex = 55;
            // 
            // StatuBar1
            // 
            this.StatuBar1.Name = "StatuBar1";
            this.StatuBar1.Size = new Size(944, 17);
            this.StatuBar1.Spring = true;
            this.StatuBar1.Text = "toolStripStatusLabel1";
            this.StatuBar1.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // mbToolBar1
            // 
            this.mbToolBar1.BackColor = SystemColors.MenuBar;
            this.mbToolBar1.Dock = DockStyle.Top;
            this.mbToolBar1.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.mbToolBar1.Location = new Point(0, 24);
            this.mbToolBar1.Name = "mbToolBar1";
            this.mbToolBar1.Size = new Size(959, 27);
            this.mbToolBar1.TabIndex = 56;
            this.mbToolBar1.TabStop = false;
            // 
            // pnlOptionButtons
            // 
            this.pnlOptionButtons.BackColor = SystemColors.MenuBar;
            this.pnlOptionButtons.Controls.Add(this._Btn_View_2);
            this.pnlOptionButtons.Dock = DockStyle.Bottom;
            this.pnlOptionButtons.Location = new Point(0, 410);
            this.pnlOptionButtons.Name = "pnlOptionButtons";
            this.pnlOptionButtons.Size = new Size(959, 28);
            this.pnlOptionButtons.TabIndex = 57;
            // 
            // ImportantNotes
            // 
            this.ImportantNotes.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.ImportantNotes.BorderStyle = BorderStyle.FixedSingle;
            this.ImportantNotes.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.ImportantNotes.IsImportantNote = true;
            this.ImportantNotes.Location = new Point(703, 59);
            this.ImportantNotes.Name = "ImportantNotes";
            this.ImportantNotes.Size = new Size(244, 120);
            this.ImportantNotes.TabIndex = 189;
            this.ImportantNotes.TabStop = false;
            this.ImportantNotes.Visible = false;
            this.ImportantNotes.VisibleChanged += new System.EventHandler(this.ImportantNotes_VisibleChanged);
            // 
            // Frm6_11_8
            // 
            this.AllowDrop = true;
            this.BackColor = SystemColors.Control;
            this.ClientSize = new Size(959, 460);
            this.Controls.Add(this.ImportantNotes);
            this.Controls.Add(this.Frame_Total);
            this.Controls.Add(this.pnlOptionButtons);
            this.Controls.Add(this.mbToolBar1);
            this.Controls.Add(this.StatusBar1);
            this.Controls.Add(this._Btn_Find_0);
            this.Controls.Add(this._Check1_2);
            this.Controls.Add(this._Text1_0);
            this.Controls.Add(this._Text1_14);
            this.Controls.Add(this._Check1_1);
            this.Controls.Add(this._TextNote_1);
            this.Controls.Add(this._Btn_Sht_0);
            this.Controls.Add(this._Btn_Wnd_0);
            this.Controls.Add(this.MainMenu1);
            this.Controls.Add(this._Text1_6);
            this.Controls.Add(this._Text1_18);
            this.Controls.Add(this._Text1_17);
            this.Controls.Add(this._Text1_7);
            this.Controls.Add(this._Text1_19);
            this.Controls.Add(this._Text1_8);
            this.Controls.Add(this._Text1_3);
            this.Controls.Add(this._Text1_21);
            this.Controls.Add(this._Text1_20);
            this.Controls.Add(this._Text1_2);
            this.Controls.Add(this._Text1_4);
            this.Controls.Add(this._Text1_11);
            this.Controls.Add(this._Text1_9);
            this.Controls.Add(this._Text1_12);
            this.Controls.Add(this._Text1_13);
            this.Controls.Add(this._Text1_22);
            this.Controls.Add(this._Text1_5);
            this.Controls.Add(this._Text1_10);
            this.Controls.Add(this.CmbType);
            this.Controls.Add(this.ComboSts);
            this.Controls.Add(this._Cmb_Lst_1);
            this.Cursor = Cursors.Default;
            this.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.HelpContextID = 6136;
            this.Icon = global::ZalriRix.MasterBuilder.Properties.Resources.ProductIcon;
            this.Location = new Point(9, 56);
            this.MinimumSize = new Size(800, 420);
            this.Name = "Frm6_11_8";
            this.RightToLeft = RightToLeft.No;
            this.SizeGripStyle = SizeGripStyle.Hide;
            this.StartPosition = FormStartPosition.Manual;
            this.Tag = "Frm6_11_8";
            this.Text = "6-11-8 Correspondence";
            this.Activated += new System.EventHandler(this.Frm6_11_8_Activated);
            this.Closed += new System.EventHandler(this.Frm6_11_8_Closed);
            this.FormClosing += new FormClosingEventHandler(this.Frm6_11_8_FormClosing);
            this.Load += new System.EventHandler(this.Frm6_11_8_Load);
            this.Shown += new System.EventHandler(this.Frm6_11_8_Shown);
            this.LocationChanged += new System.EventHandler(this.Frm6_11_8_LocationChanged);
            this.DragDrop += new DragEventHandler(this.Frm6_11_8_DragDrop);
            this.DragEnter += new DragEventHandler(this.Frm6_11_8_DragEnter);
            this.KeyDown += new KeyEventHandler(this.Frm6_11_8_KeyDown);
            this.KeyPress += new KeyPressEventHandler(this.Frm6_11_8_KeyPress);
            this.Resize += new System.EventHandler(this.Frm6_11_8_Resize);
            ((System.ComponentModel.ISupportInitialize)(this._Btn_Find_0)).EndInit();
            this.MainMenu1.ResumeLayout(false);
            this.MainMenu1.PerformLayout();
            this.Frame_Total.ResumeLayout(false);
            this.Frame_Total.PerformLayout();
            this.StatusBar1.ResumeLayout(false);
            this.StatusBar1.PerformLayout();
            this.pnlOptionButtons.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Each Initialize* method copies designer controls into their array at the index their
        /// names carry.
        /// </summary>
        private void InitializeCmb_Lst()
        {
            this.Cmb_Lst[1] = _Cmb_Lst_1;
        }

        private void InitializeBtn_Find()
        {
            this.Btn_Find[0] = _Btn_Find_0;
        }

        private void InitializeBtn_View()
        {
            this.Btn_View[2] = _Btn_View_2;
        }

        private void InitializeBtn_Sht()
        {
            this.Btn_Sht[0] = _Btn_Sht_0;
        }

        private void InitializeCheck1()
        {
            this.Check1[2] = _Check1_2;
            this.Check1[1] = _Check1_1;
        }

        private void InitializeBtn_Wnd()
        {
            this.Btn_Wnd[0] = _Btn_Wnd_0;
        }

        private void InitializeTextNote()
        {
            this.TextNote[1] = _TextNote_1;
        }

        /// <summary>
        /// Index to column map used throughout: 0 recnum, 3 jobnum, 8 phsnum, 13 clnnum, 12 vndnum,
        /// 9 attion, 11 and 4 the address lines, 2 ctynme, 21 state_, 20 zipcde, 14 ntetxt, 22
        /// recdte.
        /// </summary>
        private void InitializeText1()
        {
            this.Text1[21] = _Text1_21;
            this.Text1[20] = _Text1_20;
            this.Text1[14] = _Text1_14;
            this.Text1[6] = _Text1_6;
            this.Text1[5] = _Text1_5;
            this.Text1[13] = _Text1_13;
            this.Text1[12] = _Text1_12;
            this.Text1[11] = _Text1_11;
            this.Text1[4] = _Text1_4;
            this.Text1[2] = _Text1_2;
            this.Text1[22] = _Text1_22;
            this.Text1[19] = _Text1_19;
            this.Text1[10] = _Text1_10;
            this.Text1[9] = _Text1_9;
            this.Text1[16] = _Text1_16;
            this.Text1[15] = _Text1_15;
            this.Text1[0] = _Text1_0;
            this.Text1[18] = _Text1_18;
            this.Text1[17] = _Text1_17;
            this.Text1[7] = _Text1_7;
            this.Text1[8] = _Text1_8;
            this.Text1[3] = _Text1_3;
        }

        #endregion
    }
}
