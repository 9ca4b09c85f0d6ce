/*
 * Runs the menu, key and focus handling for a T&M billing setup screen whose header fields live in
 * the Text1 array: job number at 0, notes at 28, income account at 40 and subaccount at 41.
 * Unsaved edits are tracked in the shared Changes value. New, Print and Recall first ask through
 * Frm_Ext_Msg, may call Mnu_Save_Click, and then read Changes again to learn whether the save
 * worked. Saving validates the job, income account and subaccount, writes inside one transaction,
 * then clears the screen through Mnu_New_Click. Field history and security are view modes toggled
 * from the menu; entering one leaves the other, and while either is on the key handlers swallow
 * input through BlockKeyEntry.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder;
using ZalriRix.StringUtilities;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.MasterBuilder.Properties;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.Forms.AR;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.FinancialReporting.UIManagement;
using ZalriRix.SageDrawing;
using Timer = System.Windows.Forms.Timer;
using ZalriRix.Messaging;
using NorveTor.SQL.Exceptions;

namespace ZalriRix.MasterBuilder.Forms.AR
{
	internal partial class Frm3_10_1
	: ZalriRix.MasterBuilder.CodePort.Controls.VbxForm
	{
		/// <summary>
		/// Control arrays that the handlers index by position; Text1 has 42 slots, so field indexes
		/// run 0 to 41.
		/// </summary>
		public System.Windows.Forms.Button[] Btn_Sht = new System.Windows.Forms.Button[1];
		public System.Windows.Forms.Button[] Btn_Wnd = new System.Windows.Forms.Button[1];
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox[] Check1 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox[19];
		public System.Windows.Forms.Label[] Label1 = new System.Windows.Forms.Label[9];
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox[] Text1 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox[42];
		/// <summary>
		/// Table name given to Dbs_Sav_Frm on save and to the existence check in
		/// Mnu_ViewSecurity_Click.
		/// </summary>
		string ThsFle = String.Empty;
		/// <summary>
		/// Passed by ref both to Frm_Lst_Rcd on recall and to Dbs_Sav_Frm on save, so either call
		/// may read or replace it.
		/// </summary>
		string LstRcd = String.Empty;
		string QryFil = String.Empty;
		/// <summary>
		/// Base caption that Frm3_10_1_Shown hands to GetDynamicWindowTitle to build the shown
		/// window title.
		/// </summary>
		private string formBasicCaption = String.Empty;

		#region History Data Management
		//DOTNET-AR-UILD -controls historical data for all header level fields
		private List<ZalriRix.MasterBuilder.UIManagement.FieldChange> headerHistories = new List<UIManagement.FieldChange>();
		#endregion
		#region Default Instance

		/// <summary>
		/// Lazily builds the shared form and builds a new one once the previous instance has been
		/// disposed. The flag raised around construction makes the constructor store itself as the
		/// default.
		/// </summary>
		public static Frm3_10_1 DefInstance
		{
			get
			{
				if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
				{
					// Must be true before the constructor runs, because the constructor checks it
					// to claim the default slot for itself.
					m_InitializingDefInstance = true;
					m_vb6FormDefInstance = new Frm3_10_1();
					m_InitializingDefInstance = false;
					m_vb6FormDefInstance.mHasDefInstance = true;
				}
				return m_vb6FormDefInstance;
			}
			set
			{
				// Lets the shared form be replaced; setting null makes the next get build a fresh
				// form.
				m_vb6FormDefInstance = value;
			}
		}

		#endregion
		#region Upgrade Support

		/// <summary>
		/// Claims the default slot only while it is empty, either because DefInstance is building
		/// this form or because this form type is the assembly's entry point.
		/// </summary>
		public Frm3_10_1()
		{
			if (m_vb6FormDefInstance == null)
			{
				if (m_InitializingDefInstance)
				{
					m_vb6FormDefInstance = this;
				}
				else
				{
					// Any exception from the entry-point lookup is logged, and the slot is left
					// empty instead of stopping construction.
					try
					{
						//For the start-up form, the first instance created is the default instance.
						if (System.Reflection.Assembly.GetExecutingAssembly().EntryPoint.DeclaringType == this.GetType())
						{
							m_vb6FormDefInstance = this;
						}
					}
					catch (Exception ex1)
					{
						Sage.Diagnostics.Log.Exception(ex1, "", "");
					}
				}
			}

			//This call is required by the Windows Form Designer.
			isInitializingComponent = true;
			InitializeComponent();
			isInitializingComponent = false;
			// Keep these after InitializeComponent, which creates the form's controls.
			InitializeLabel1();
			InitializeCheck1();
			InitializeBtn_Wnd();
			InitializeText1();
			InitializeBtn_Sht();
		}

		//Form overrides dispose to clean up the component list.
		[System.Diagnostics.DebuggerNonUserCode()]
		protected override void Dispose(bool Disposing)
		{
			// Components are released only on an explicit Dispose, not during finalization.
			if (Disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(Disposing);
		}
		#endregion

        #region Event Handlers

        /// <summary>
        /// Asks about unsaved changes, then clears the form and resets history and note state.
        /// Frm_Ext_Msg returns 2 to cancel, 6 to save first and 7 to discard; any other value also
        /// falls through to clearing. When the save here succeeds, Mnu_Save_Click has already
        /// called this method once more, so the clearing runs twice.
        /// </summary>
        public void Mnu_New_Click(System.Object eventSender, System.EventArgs eventArgs)
		{

			//If Changes is 0, then proceed
			switch (ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Ext_Msg(Changes))
			{
				//Cancel
				case 2:
					return;

				//Yes (Save)
				case 6:
					//Save
					this.Mnu_Save_Click(this.Mnu_Save, new System.EventArgs());
					// A nonzero Changes after the save call means a check or the write failed, so
					// the user's edits stay on screen.
					if (Changes != 0)
					{
						return;
					}
					//Save ok, fall through to clear screen
					break;

				//No (Don't Save)
				case 7:
					 //Fall through to clear screen
					break;

			}

			//Clear screen & activate 1st field
			mblnShowMessage = false;
			// With mblnShowMessage off, any Enter event raised while fields are cleared skips the
			// job reminder in Text1_Enter; it is switched back on below.
			ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Clr_Frm(this, ref Changes);
            mbToolBar1.SetCommandButtonEnablement("btnLookup", true);
			Check1[0].Enabled = false;

            //DOTNET-AR-UILD --- New header histories
            headerHistories = new List<UIManagement.FieldChange>();
            // Both history items are unchecked or disabled and the mode flag is reset, so a blank
            // form never stays in field-history mode.
            Mnu_ViewFieldHistory.Checked = false;
            Mnu_ViewRecordHistory.Enabled = false;
            Mnu_ViewFieldHistory.Enabled = false;
            IsShowingFieldHistory = false;

			mblnShowMessage = true;
			// With this false, Text1_Enter stops filling in default income account and subaccount
			// values.
			mblnIsNewRecord = false;
			this.ImportantNotes.Visible = false;
		}

		/// <summary>
		/// Opens the notes editor on Text1[28], which may change Changes. Unless the setting hides
		/// the popup, the text from before the edit is passed to DisplayImportantNote.
		/// </summary>
		public void Mnu_Notes_Click(System.Object eventSender, System.EventArgs eventArgs)
		{

			var priorNotes = this.Text1[28].Text;
			ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Edt_Nte(Text1[28], ref Changes);
			if (!GlobalConstants.HideImportantNotesPopUpOnSave)
			{
				DisplayImportantNote(priorNotes);
			}
			else
			{
				this.ImportantNotes.Visible = false;
			}
		}

		/// <summary>
		/// Uses the same unsaved-change prompt as Mnu_New_Click. The report menu position 3, 10, 1
		/// is then stored globally before ReportPrinting opens; it matches the numbering in the
		/// form name and in the M3M10M1 template key.
		/// </summary>
		public void Mnu_Print_Click(System.Object eventSender, System.EventArgs eventArgs)
		{

			//If Changes is 0, then proceed
			switch (ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Ext_Msg(Changes))
			{
				//Cancel
				case 2:
					return;

				//Yes (Save)
				case 6:
					//Save
					this.Mnu_Save_Click(this.Mnu_Save, new System.EventArgs());
					if (Changes != 0)
					{
						return;
					}
					//Save ok, fall through to clear screen
					break;

				//No (Don't Save)
				case 7:
					 //Fall through to clear screen
					break;

			}

			GlobalConstants.RptMn1 = 3;
			GlobalConstants.RptMn2 = 10;
			GlobalConstants.RptMn3 = 1;
			ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Common.ReportPrinting.DefInstance, Convert.ToInt32(Modal));
		}


		/// <summary>
		/// After the prompt, Frm_Lst_Rcd shows the record list and returns the chosen key. Dsp_Rcd
		/// loads that key on a connection that is disposed right after, and focus then moves on
		/// with Frm_Nxt_Tab.
		/// </summary>
		public void Mnu_Recall_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			//If Changes is 0, then proceed
			switch (ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Ext_Msg(Changes))
			{
				//Cancel
				case 2:
					return;

				//Yes (Save)
				case 6:
					//Save
					this.Mnu_Save_Click(this.Mnu_Save, new System.EventArgs());
					if (Changes != 0)
					{
						return;
					}
					//Save ok, fall through to display recall list
					break;

				//No (Don't Save)
				case 7:
					 //Fall through to display recall list
					break;

			}

			//Display Recall List
			using (NorveTor.SQL.Connection conn = DatabaseConnection.singleton.Database.CreateConnection())
			{
				Dsp_Rcd(conn, ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Lst_Rcd(ref LstRcd, this));
			}
			ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Nxt_Tab(this);
		}

		/// <summary>
		/// Checks run in a fixed order and the first failure ends the save with Changes untouched,
		/// so callers see it as failed. The order is user permission, job number, income account
		/// type, dedicated or posting account, then subaccount. Only when all pass is the record
		/// written and committed and the form cleared.
		/// </summary>
		public void Mnu_Save_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
            using (NorveTor.SQL.Connection conn = DatabaseConnection.singleton.Database.CreateConnection()) {
                decimal recordNumber = default(decimal);
                string statusMessage = string.Empty;
                string DetailMessage = string.Empty;
                decimal JobNumber = default(decimal);

                // Sec_Msg returning true means the current user may not save this form.
                if (ZalriRix.MasterBuilder.UserMessages.MessageStrings.Sec_Msg(GlobalConstants.CurUsr, FrmSave))
                {
                    return;
                }

                //Validate Job #
                JobNumber = ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text);
                // Frm_Vfy_Txt returning 0 rejects the job number and ends the save.
                if (ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Vfy_Txt(this, JobNumber) == 0)
                {
                    return;
                }

                #region Enhancement Request/Work Order (Edit checks) - Aggrement and Project Costing Account
                decimal intIncomeAccountNumber = ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[40].Text);
                // One lookup returns both the account type and the subaccount dependency for the
                // income account as tab-separated text; the two values are read in the order
                // requested.
                string accountSummaryData = ZalriRix.DataAccess.MiddleMan.GetField(conn, "lgract", "acttyp,subact", intIncomeAccountNumber.ToString(), "Recnum");
                int intIncomeTypeNumber = (int) ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref accountSummaryData, "\t"));
                int intIncomeSubAccountDependency = (int)ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref accountSummaryData, "\t"));

                //Income account cannot be assigned if it's Project Costing account
                if (intIncomeTypeNumber == 3 || intIncomeTypeNumber == 13 || intIncomeTypeNumber == 14)
                {
                    // Each rejection shows a message and moves focus to the field at fault before
                    // returning.
                    ZalriRix.Messaging.MBMessageBox.mbMsgBox(@"The Income Account you entered is not valid. You cannot use a job costing account for income.");
                    ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Set_Fcs(Text1[40]);
                    return;
                }

                //Income account cannot be assigned if it's Dedicated or Posting account
                bool boolIsDedicatedOrPostingAccount = false;
                // Only LgrDed slots 1 through 20 are compared. For example, if LgrDed[5] is 4000
                // and the income account is 4000, the loop stops at i = 5 and the save is refused.
                for (int i = 1; i <= 20; ++i)
                {
                    if (ZalriRix.BusinessLogic.LedgerProps.LgrDed[i] == intIncomeAccountNumber)
                    {
                        boolIsDedicatedOrPostingAccount = true;
                        break;
                    }
                }
                if (boolIsDedicatedOrPostingAccount)
                {
                    ZalriRix.Messaging.MBMessageBox.mbMsgBox(@"The Income Account you entered is not valid. You cannot use a dedicated or posting account for income.");
                    ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Set_Fcs(Text1[40]);
                    return;
                }

                //If the subaccount is dependant, Subaccount must be entered
                decimal intSubAccount = ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[41].Text);
                // A positive dependency makes a subaccount required, and that subaccount must
                // exist in lgrsub under this income account; with no dependency, any positive
                // subaccount is refused.
                if (intIncomeSubAccountDependency > 0)
                {
                    if (intSubAccount == 0)
                    {
                        ZalriRix.Messaging.MBMessageBox.mbMsgBox(@"Unable to save. The Income Account you entered requires a Subaccount.");
                        ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Set_Fcs(Text1[41]);
                        return;
                    }
                    else if (intSubAccount > 0)
                    {
                        // The lookup matches both the subaccount number and the controlling
                        // account, so a subaccount that exists only under another account fails.
                        Dictionary<string, string> parameters = new Dictionary<string, string>();
                        parameters.Add("recnum", intSubAccount.ToString());
                        parameters.Add("ctract", intIncomeAccountNumber.ToString());
                        if (!ZalriRix.DataAccess.MiddleMan.RecordExists(conn, "lgrsub", parameters))
                        {
                            ZalriRix.Messaging.MBMessageBox.mbMsgBox(@"Unable to save. The Subaccount " + intSubAccount.ToString() +
                                            @" you entered for Income Account " + intIncomeAccountNumber.ToString() +
                                            " was not found in the chart of accounts.");
                            ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Set_Fcs(Text1[41]);
                            return;
                        }
                    }
                }
                else //'If indpendent subaccount, a subaccount cannot be entered
                {
                    if (intSubAccount > 0)
                    {
                        ZalriRix.Messaging.MBMessageBox.mbMsgBox(@"Unable to save. The Income Account you entered is not set up for Subaccounts.");
                        ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Set_Fcs(Text1[41]);
                        return;
                    }
                }
                #endregion END - Enhancement Request/Work Order (Edit checks) - Aggrement and Project Costing Account

                try {
                    // Only the write runs inside the transaction; the validation reads above use
                    // the plain connection.
                    using (NorveTor.SQL.Transaction transaction = conn.BeginTransaction()) {
                        string message;

                        recordNumber = DBFunctions.Dbs_Sav_Frm(transaction, ref LstRcd, ThsFle, this, statusMessage, out message);

                        // A zero record number means nothing was saved; returning here leaves the
                        // using block without Commit, and Changes stays nonzero.
                        if (recordNumber == 0) return;

                        transaction.Commit();
                    }
                }
                catch (SQLException ex)
                {
                    // SQL errors are logged and shown, and the save ends with Changes unchanged,
                    // so callers that prompted keep the edits.
                    Sage.Diagnostics.Log.Exception(ex, string.Empty, string.Empty);
                    ZalriRix.MasterBuilder.UserMessages.MessageStrings.ShowSQLErrorMessage(ex.Message);
                    return;
                }

                //Job created, assign next number
                if (GlobalConstants.AssNew == -1)
                {
                    // When AssNew is -1, the record number returned by the save is passed on for
                    // the new-number message.
                    DBFunctions.Dbs_Sav_Frm_AssNewMsg(recordNumber);
                }

                //Clear screen
                Changes = 0;
                // Changes is zeroed first so Mnu_New_Click finds nothing unsaved and goes straight
                // to clearing.
                Mnu_New_Click(Mnu_New, new System.EventArgs());
            }
		}

		public void Mnu_SaveTmpl_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
            // The same template key is used for loading in Mnu_Template_Click and for the menu
            // built in Frm3_10_1_Shown.
            ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Sve_Tmp(this, "M3M10M1");
		}

		/// <summary>
		/// TmpltFrm must be set before the Templates dialog opens. A non-empty DlgTxt afterward is
		/// the chosen template, which is loaded and then adjusted.
		/// </summary>
		public void Mnu_Template_Click(System.Object eventSender, System.EventArgs eventArgs)
		{

			//Display master file list
			GlobalConstants.TmpltFrm = "M3M10M1";
			ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Common.Templates.DefInstance, 1);

			//Recall selection
			if (GlobalConstants.DlgTxt.Length > 0)
			{
				ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Lod_Tmp(this, "M3M10M1", GlobalConstants.DlgTxt, ref Changes);

                DisplayImportantNote();

                // The subaccount is rebuilt as "number - short name" from lgrsub under the loaded
                // income account, or emptied when no match is found; both fields must hold text to
                // try. For example, subaccount 12 named Shop shows as "12 - Shop".
                if (Text1[41].Text.Length > 0 && Text1[40].Text.Length > 0)
                {
                    using (NorveTor.SQL.Connection conn = DatabaseConnection.singleton.Database.CreateConnection()) {
                        // CtlAct is global and Text1_Enter also sets it, so after a template load
                        // it refers to this income account.
                        GlobalConstants.CtlAct = ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[40].Text).ToString();
                        string strRecnum = ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[41].Text).ToString();
                        Dictionary<string, string> parameters = new Dictionary<string, string>();
                        parameters.Add("recnum", strRecnum);
                        parameters.Add("ctract", GlobalConstants.CtlAct);
                        var shortname = ZalriRix.DataAccess.MiddleMan.GetField(conn, "lgrsub", "shtnme", parameters);

                        if (shortname != "") {
                            Text1[41].Text = strRecnum + " - " + shortname;
                        } else {
                            Text1[41].Text = string.Empty;
                        }
                    }
                }

				Check1[0].Checked = false;
			}

			// With no templates left, the template menu item is disabled.
			if (GlobalConstants.NumTmpl == 0)
			{
				Mnu_Template.Enabled = false;
			}

		}

		/// <summary>
		/// Runs when a header field gains focus and first resets the window lookup globals. Every
		/// field other than the job number checks that a job is chosen. For new records it may also
		/// fill in a default income account or subaccount from the job before Frm_Txt_Gfc runs.
		/// </summary>
		private void Text1_Enter(System.Object eventSender, System.EventArgs eventArgs)
		{
            decimal accountNumber = default(decimal);
            string accountName = string.Empty;

            int accountSubDependency = 0;

            decimal departmentNumber = default(decimal);
            string DepartmentName = string.Empty;
            string subAccountName = string.Empty;

            GlobalConstants.WndSql = string.Empty;
            GlobalConstants.WndSrc = 0;

            //Jump to GL Job #?
            if (System.Array.IndexOf(Text1, eventSender) != 0)
            {
                if (Text1[0].Text.Length == 0 && mblnShowMessage)
                {
                    MBMessageBox.mbMsgBox(
                        "Reminder: A job needs to be selected before billing information can be entered.");
                    // LstFcs -1 makes Text1_Leave ignore its next call, which fires as focus is
                    // forced back to the job field.
                    LstFcs = -1;
                    ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Set_Fcs(Text1[0]);

                }
                
                // CtlAct is refreshed from the income account whenever the subaccount gets focus,
                // for old and new records alike.
                if (System.Array.IndexOf(Text1, eventSender) == 41) {
                    GlobalConstants.CtlAct = ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[40].Text).ToString();
                }

                #region Enhancement Request/Work Order (Edit checks) - Aggrement and Project Costing Account
                if (mblnIsNewRecord)
                {
                    using (NorveTor.SQL.Connection conn = DatabaseConnection.singleton.Database.CreateConnection())
                    {
                        switch (System.Array.IndexOf(Text1, eventSender))
                        {
                            // An empty income account defaults to the job's lgract value from
                            // actrec, and Changes = -1 marks the form modified. For example,
                            // account 4000 named Sales fills "4000 - Sales".
                            case 40: //income account
                                //If txtIncomeAccount
                                if (Text1[40].Text == "")
                                {
                                    // default to the revenue code for the selected account.
                                    accountNumber = ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.DataAccess.MiddleMan.GetField(conn, "actrec", "lgract", ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text).ToString(), "recnum"));
                                    if (accountNumber > 0)
                                    {
                                        accountName = ZalriRix.DataAccess.MiddleMan.GetField(conn, "lgract", "shtnme", accountNumber.ToString(), "recnum");
                                        Text1[40].Text = accountNumber + " - " + accountName;
                                        Changes = -1;
                                    }
                                }
                                break;
                            case 41: //the account (CtlAct) needs to change if the income account changes.
                                GlobalConstants.CtlAct = ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[40].Text).ToString();
                                // The job's department is offered as subaccount only when the
                                // field is empty, the income account's subact value is 2, and that
                                // department exists in lgrsub under the account.
                                if (Text1[41].Text == "")
                                {
                                    // Defaulting the department to the subaccount (unless its blank)
                                    accountSubDependency = (int)ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.DataAccess.MiddleMan.GetField(conn, "lgract", "subact", GlobalConstants.CtlAct, "recnum"));
                                    if (accountSubDependency == 2)
                                    {
                                        departmentNumber = ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.DataAccess.MiddleMan.GetField(conn, "actrec", "dptmnt", ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text).ToString(), "recnum"));
                                        if (departmentNumber > 0)
                                        {
                                            Dictionary<string, string> parameters = new Dictionary<string, string>();
                                            parameters.Add("recnum", departmentNumber.ToString());
                                            parameters.Add("ctract", GlobalConstants.CtlAct);
                                            DepartmentName = ZalriRix.DataAccess.MiddleMan.GetField(conn, "lgrsub", "shtnme", parameters);
                                            if (DepartmentName != "")
                                            {
                                                Text1[41].Text = departmentNumber + " - " + DepartmentName;
                                                Changes = -1;
                                            }
                                        }
                                    }
                                }
                                break;
                        } //END: Switch
                    }
                }
                #endregion END - Enhancement Request/Work Order (Edit checks) - Aggrement and Project Costing Account

                // Both branches end with Frm_Txt_Gfc on the focused field, and LstFcs is reset to
                // 0 after either.
                ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Txt_Gfc(ref Changes, Text1[System.Array.IndexOf(Text1, eventSender)]);
            }
            else
            {
                ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Txt_Gfc(ref Changes, Text1[System.Array.IndexOf(Text1, eventSender)]);
            }
            LstFcs = 0;
		}

		private void Text1_KeyDown(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
		{
			int KeyCode = (int) eventArgs.KeyCode;
			// Windows Forms keeps modifier flags in the upper word of KeyData. Shift alone gives
			// 0x10000 / 0x10000 = 1, Control gives 2, Alt gives 4, and Shift plus Control gives 3.
			int Shift = (int) eventArgs.KeyData / 0x10000;

            // In field-history mode every key is consumed; only F12 on a field that has history
            // opens its change list from headerHistories.
            if (IsShowingFieldHistory)
            {
                var textBox = (VbxTextBox)eventSender;
                if (textBox.HasChangeHistory && eventArgs.KeyCode == Keys.F12) {
                    UIManagement.RecordHistory.ShowFieldHistory(headerHistories, textBox.DataField, "T&M Billing Setup", Text1[0].Text, this);
                }
                eventArgs.Handled = true;
                return;
            }
            // In security mode every key except F7 is consumed, so the UpdateSecurityIndicator
            // call below is reached only for F7.
            if (IsShowingSecurity && eventArgs.KeyCode != Keys.F7) {
                eventArgs.Handled = true;
                return;
            }
            // LstFcs 0 lets the next Text1_Leave process the field normally.
            LstFcs = 0;
            ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Key_Dwn(Text1[System.Array.IndexOf(Text1, eventSender)], KeyCode, Shift, ref Changes);
            if (IsShowingSecurity) {
                ZalriRix.MasterBuilder.UIManagement.FormManager.UpdateSecurityIndicator(Text1[System.Array.IndexOf(Text1, eventSender)]);
            }
		}

		private void Text1_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
		{
            int KeyAscii = Convert.ToInt32(eventArgs.KeyChar);
			// Frm_Txt_Lng may change or zero the key by ref. Zero marks the event handled, and
			// whatever value comes back is written to KeyChar in every case.
			ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Txt_Lng(ref Changes, ref KeyAscii, Text1[System.Array.IndexOf(Text1, eventSender)]);
			if (KeyAscii == 0)
			{
				eventArgs.Handled = true;
			}

			eventArgs.KeyChar = Convert.ToChar(KeyAscii);

		}

		private void Text1_Leave(System.Object eventSender, System.EventArgs eventArgs)
		{
            decimal Jb_Num = new decimal();

            int retCancel = 0;
            // LstFcs -1 means Text1_Enter redirected focus; that one leave is ignored and the flag
            // reset.
            if (LstFcs == -1)
            {
                LstFcs = 0;
                return;
            }

            if (LstFcs == 0)
            {
                // With LstFcs 0 the field goes through Frm_Txt_Lfc. Leaving a non-empty job field
                // then loads that job with Dsp_Rcd, but only when an active form exists and its
                // title matches this form's title.
                retCancel = ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Txt_Lfc(Text1[System.Array.IndexOf(Text1, eventSender)]);
                //Display selected record
                if (Form.ActiveForm != null)
                {
                    if (Text1[System.Array.IndexOf(Text1, eventSender)].FindForm().Text == Form.ActiveForm.Text)
                    {
                        int index = Array.IndexOf(Text1, eventSender);
                        if (index == 0)
                        {
                            if (Text1[0].Text.Length > 0)
                            {
                                Jb_Num = ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text);
                                using (NorveTor.SQL.Connection conn = DatabaseConnection.singleton.Database.CreateConnection())
                                {
                                    Dsp_Rcd(conn, Jb_Num);
                                }
                            }
                        }
                    }
                }
            }
        }

        //DOTNET-AR-UILD
		private void Frm3_10_1_Shown(System.Object sender, System.EventArgs e)
		{
			// Builds the title from formBasicCaption to fit the current width and caption buttons,
			// then builds the template menu for M3M10M1.
			this.Text = ZalriRix.MasterBuilder.UIManagement.FormManager.GetDynamicWindowTitle(formBasicCaption, this.Width, this.Font, this.ControlBox, this.MinimizeBox, this.MaximizeBox);

            ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Tmp_Mnu(this, "M3M10M1");

			// When opened from the job desktop, Text1_Leave runs on the job field to load the job
			// already in it, and focus moves on. The flag is cleared first so this happens once.
			if (mblnLoadedFromJobDesktop)
			{
				mblnLoadedFromJobDesktop = false;
				int Index = 0;
				Text1_Leave(Text1[Index], e);
				ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Nxt_Tab(this);
			}


            //Recall selected record
            if (ZalriRix.StringUtilities.MBString.Str_Num_Val(GlobalConstants.DlgDrl) > 0)
            {
                // A positive DlgDrl is a job number to show; it is cleared after loading so it is
                // used only once.
                decimal Jb_Num = ZalriRix.StringUtilities.MBString.Str_Num_Val(GlobalConstants.DlgDrl);
                using (NorveTor.SQL.Connection conn = DatabaseConnection.singleton.Database.CreateConnection()) {
                    Dsp_Rcd(conn, Jb_Num);
                }
                GlobalConstants.DlgDrl = "";
            }

            // Messages from Text1_Enter are turned back on only after focus is placed on the job
            // field.
            ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Set_Fcs(Text1[0]);
			mblnShowMessage = true;
		}

        //DOTNET-AR-UILD
		private void Frm3_10_1_KeyDown(System.Object sender, System.Windows.Forms.KeyEventArgs eventArgs)
		{
			// Only the space key is tested against the view modes here, with no message. Its code
			// is never 123 or 118, so it is blocked in either mode unless the job field is active.
			// Unblocked keys go to DataControlHotKeyProcessor.
			if (eventArgs.KeyCode == Keys.Space)
			{
				eventArgs.Handled = BlockKeyEntry(sender, Convert.ToUInt16(eventArgs.KeyCode), false);
			}

			if (!eventArgs.Handled)
			{
                ZalriRix.MasterBuilder.UIManagement.FormManager.DataControlHotKeyProcessor(this, mbToolBar1, eventArgs, ref isDisplayingRecord);
			}

		}

		//DOTNET-AR-UILD - Form Security and history event handlers
		//Added new event handlers to handle changes related to on-screen security and history
		private void Mnu_ViewRecordHistory_Click(System.Object sender, EventArgs e)
        {
            // Loads every audit record for this job from timmat and shows them in a sortable list
            // titled with the job field's text.
            decimal jobNumber = ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text);
            var auditRecords = UIManagement.RecordHistory.GetCompleteHistoryForRecord("timmat", jobNumber);
            UIManagement.RecordHistory.DisplayRecordHistory(new SortableBindingList<UIManagement.AuditRecord>(auditRecords), "History for T&M Billing Setup " + Text1[0].Text, this);
		}

		private void Mnu_ViewFieldHistory_Click(System.Object sender, EventArgs e)
        {
            if (Mnu_ViewFieldHistory.Checked)
            {
                // Entering this mode first leaves security mode.
                if (IsShowingSecurity) {
                    this.Mnu_ViewSecurity.PerformClick();
                }

                // With unsaved edits, Yes saves. A successful save clears the form through
                // Mnu_New_Click, which unchecks this item, so the item is checked again and the
                // job number read before the save is reloaded. No reloads the stored record over
                // the edits; Cancel unchecks and stops.
                if (Changes != 0) {
                    DialogResult dr = (DialogResult)MBMessageBox.mbMsgBox(UIManagement.RecordHistory.UnsavedChangesMessageText, (int)MessageBoxButtons.YesNoCancel);
                    if (dr == DialogResult.Yes)
                    {
                        decimal jobNumber = ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text);
                        Mnu_Save.PerformClick();
                        if (Changes != 0)
                        {
                            Mnu_ViewFieldHistory.Checked = false;
                            return;
                        }
                        Mnu_ViewFieldHistory.Checked = true;
                        using (NorveTor.SQL.Connection conn = DatabaseConnection.singleton.Database.CreateConnection())
                        {
                            Dsp_Rcd(conn, jobNumber);
                        }
                    }
                    else if (dr == DialogResult.No)
                    {
                        using (NorveTor.SQL.Connection conn = DatabaseConnection.singleton.Database.CreateConnection()) {
                            Dsp_Rcd(conn, ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text));
                        }
                    }
                    else
                    {
                        Mnu_ViewFieldHistory.Checked = false;
                        return;
                    }
                }

                // Set after any reload, so the marks reflect the stored record.
                this.IsShowingFieldHistory = true;
                SetFieldHistoryIndicators();
            }
            else
            {
                // Leaving the mode redisplays the record, which clears the per-field history
                // marks.
                this.IsShowingFieldHistory = false;
                //clear field history indicators by re-displaying record
                using (NorveTor.SQL.Connection conn = DatabaseConnection.singleton.Database.CreateConnection()) {
                    Dsp_Rcd(conn, ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text));
                }
            }
		}

        private void SetFieldHistoryIndicators()
        {
            // Fetches the job's field changes from timmat into headerHistories, which
            // Text1_KeyDown reads for F12, and flags the controls that have history. The change
            // date out value is not used.
            decimal jobNumber = ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text);
            DateTime changeDate;
            headerHistories = UIManagement.RecordHistory.GetFieldChangesForRecord("timmat", jobNumber, out changeDate);
            UIManagement.FormManager.SetHistoryFlagForControls(this, headerHistories);
        }

        //DOTNET-AR-UILD
		private void Frm3_10_1_KeyPress(object sender, KeyPressEventArgs eventArgs)
		{
           // Every key press is checked with code 0 (Keys.None), which matches neither 123 nor
           // 118. In either view mode, any character typed outside the job field is refused and
           // the user is offered a way out.
           eventArgs.Handled = BlockKeyEntry(sender, (int)Keys.None, true);
		}

        //DOTNET-AR-UILD
        //Blocks certain key entry based on whether the form is in security viewing mode or history viewing mode
		private bool BlockKeyEntry(object sender, int KeyAscii, bool showMessage) {
            //disable the key entry if attempting to use any key besides the F12 accelerator key (which is 123) if the viewing history checkbox is checked
            //do not disable the key entry if the focus is the job setup number
            if (IsShowingFieldHistory && this.ActiveControl != Text1[0] && (KeyAscii != 123))	{
                // Field history is tested before security. Answering Yes leaves the mode by
                // clicking its menu item, but true is still returned, so the key that raised the
                // reminder stays blocked.
                if (showMessage && (DialogResult)MBMessageBox.mbMsgBox(UIManagement.RecordHistory.InViewHistoryModeReminderMessageText, (int)MessageBoxButtons.YesNo) == DialogResult.Yes) {
                    this.Mnu_ViewFieldHistory.PerformClick();
                }
                return true;
            }
            //disable the key entry if attempting to use any key besides the F7 accelerator key if the view security checkbox is checked
            //do not disable the key entry if the focus is the job setup number
            else if (IsShowingSecurity && this.ActiveControl != Text1[0] && (KeyAscii != 118))	{
                if (showMessage && (DialogResult)MBMessageBox.mbMsgBox("Reminder: Entry cannot be done while viewing security.\n\nDo you want to exit this mode and return to normal entry mode?", (int)MessageBoxButtons.YesNo) == DialogResult.Yes) {
                    this.Mnu_ViewSecurity.PerformClick();
                }
                return true;
            }
            // Nothing is blocked when neither mode is on or the job field has focus.
            return false;
		}

		//DOTNET-AR-UILD - Handles 'View Security' requests
        private void Mnu_ViewSecurity_Click(object sender, EventArgs eventArgs)
        {
            if (Mnu_ViewSecurity.Checked) {
                // Entering security mode first leaves field-history mode.
                if (IsShowingFieldHistory) {
                    this.Mnu_ViewFieldHistory.PerformClick();
                }

                if (Changes != 0) {
                    decimal recordNumber = ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text);
                    char bullet = Convert.ToChar(8226);
                    string message = "This record contains unsaved changes. Do you want to save these changes before viewing security?\n\n   "
                                        + bullet + " Click Yes to save your changes.\n   "
                                        + bullet + " Click No to discard your changes.\n   "
                                        + bullet + " Click Cancel to return to the record without viewing security.";
                    DialogResult dr = (DialogResult)MBMessageBox.mbMsgBox(message, (int)MessageBoxButtons.YesNoCancel);
                    if (dr == DialogResult.Yes) {
                        // A successful save clears the form, so the job number read before the
                        // save is used to reload it.
                        Mnu_Save.PerformClick();
                        if (Changes != 0) {
                            Mnu_ViewSecurity.Checked = false;
                            return;
                        }
                        using (NorveTor.SQL.Connection conn = DatabaseConnection.singleton.Database.CreateConnection()) {
                            Dsp_Rcd(conn, recordNumber);
                        }
                    }
                    else if (dr == DialogResult.No) {
                        using (NorveTor.SQL.Connection conn = DatabaseConnection.singleton.Database.CreateConnection()) {
                            // No reloads the record if it already exists in ThsFle. Otherwise
                            // Changes is zeroed and the form cleared, so Mnu_New_Click does not
                            // prompt again.
                            if (ZalriRix.DataAccess.MiddleMan.RecordExists(conn, ThsFle, recordNumber.ToString(), "recnum")) {
                                Dsp_Rcd(conn, recordNumber);
                            }
                            else {
                                Changes = 0;
                                Mnu_New.PerformClick();
                            }
                        }
                    }
                    else {
                        Mnu_ViewSecurity.Checked = false;
                        return;
                    }
                }

                this.IsShowingSecurity = true;
                UIManagement.FormManager.SetSecurityIndicators(this, MainMenu1);
            }
            else {
                // Leaving removes the indicators. An enabled job field then leads to a blank form,
                // and a disabled one to redisplaying the current job.
                this.IsShowingSecurity = false;
                UIManagement.FormManager.ClearSecurityIndicators(this, MainMenu1);
                if (Text1[0].Enabled) {
                    Mnu_New.PerformClick();
                }
                else {
                    using (NorveTor.SQL.Connection conn = DatabaseConnection.singleton.Database.CreateConnection()) {
                        Dsp_Rcd(conn, ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text));
                    }
                }
            }
        }

        private void ImportantNotes_VisibleChanged(object sender, EventArgs e)
        {
			// When the notes panel hides while it held focus before the last command key, focus
			// moves to the next field.
			if(!this.ImportantNotes.Visible && this.focusOnImportantNotes)
			{
				ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Nxt_Tab(this);
			}
        }

		/// <summary>
		/// Hides the panel when the notes field is empty or GetImportantNotes returns nothing, and
		/// otherwise passes the text to it. existingNotes defaults to empty, as when called from
		/// Mnu_Template_Click.
		/// </summary>
		private void DisplayImportantNote(string existingNotes = "")
		{
			if (string.IsNullOrEmpty(this.Text1[28].Text))
			{
				this.ImportantNotes.Visible = false;
			}
			else
			{
				// Both the current notes and any text from before editing go to GetImportantNotes.
				var notes = ZalriRix.StringUtilities.MBString.GetImportantNotes(Text1[28].Text, existingNotes);

				if (!string.IsNullOrEmpty(notes))
				{
					this.ImportantNotes.SetText(notes);
				}
				else
				{
					this.ImportantNotes.Visible = false;
				}
			}
		}

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// This is recorded before the panel can be hidden below, because
			// ImportantNotes_VisibleChanged reads it once the panel hides.
			this.focusOnImportantNotes = this.ActiveControl == this.ImportantNotes;
			if (this.ImportantNotes.Visible)
			{
				// While the panel is visible, Enter or Escape closes it and returns true so the
				// key goes no further; other keys take the normal path.
				if (keyData == Keys.Enter || keyData == Keys.Escape)
				{
					this.ImportantNotes.Visible = false;
					return true;
				}
			}

			return base.ProcessCmdKey(ref msg, keyData);
		}
		#endregion
	}
}
