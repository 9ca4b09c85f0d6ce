/*
 * Adds or edits one credit card subaccount row in the lgrsub table, identified by recnum together
 * with the issuer account stored in ctract. Shown reads _CreditCardRecord and _CCIssuerAcount: a
 * positive record number opens edit mode with the number locked, and otherwise add mode proposes
 * the next free number. Save and Delete go through the toolbar or the menu and run their database
 * work in a transaction, then close the form on success. The Changes counter is passed by
 * reference to the FormManager helpers and decides whether closing asks to save. LstFcs lets
 * field-leave processing be skipped while the pointer is over a toolbar button.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using ZalriRix.MasterBuilder.CodePort.Controls;

using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UserMessages;

namespace ZalriRix.MasterBuilder.Forms.AP
{
	internal partial class CreditCardAccounts : VbxForm
	{
		/// <summary>
		/// Caption from before FormManager.GetDynamicWindowTitle reformats it; it is set again in
		/// Shown once the add or edit title is chosen.
		/// </summary>
		string formBasicCaption = string.Empty;

		#region Fields

		/// <summary>
		/// Unsaved-edit counter shared by reference with the FormManager helpers; zero means
		/// nothing to save, and a successful save or delete resets it to zero.
		/// </summary>
		private int Changes;
		/// <summary>
		/// -1 while the pointer is over a toolbar button and 0 otherwise; Text1_Leave skips its
		/// processing when it finds -1.
		/// </summary>
		private int LstFcs;
		/// <summary>
		/// recnum of the record being edited; zero or less selects add mode, and Closed resets it
		/// to 0.
		/// </summary>
		public decimal _CreditCardRecord = 0;
		/// <summary>
		/// ctract of the parent issuer account; every lookup, update, insert and delete condition
		/// includes it.
		/// </summary>
		public decimal _CCIssuerAcount = 0;
		/// <summary>
		/// Handlers map the sending textbox to its slot with Array.IndexOf, so any textbox wired to
		/// them must be stored here; only slots 0 and 1 are filled.
		/// </summary>
		public VbxTextBox[] Text1 = new VbxTextBox[12];

		/// <summary>
		/// Permission value copied from GlobalConstants.PmSave in Shown and checked by Sec_Msg
		/// before each save.
		/// </summary>
		private int FrmSave;
		/// <summary>
		/// Delete right captured in Shown and checked at the start of Mnu_Delete_Click.
		/// </summary>
		private bool mblnHasFormDeleteRights;
		#endregion

        #region Constructors

        /// <remarks>
        /// Must have a public parameterless constructor to support MDI. Do not use.
        /// </remarks>
        public CreditCardAccounts()
            : base()
		{
			// The first instance becomes the shared default instance only when none exists yet.
			if (m_vb6FormDefInstance == null)
			{
				// Set by the DefInstance getter while it constructs, so the new form registers
				// itself.
				if (m_InitializingDefInstance)
				{
					m_vb6FormDefInstance = this;
				}
				else
				{
					// Otherwise the form registers only if it is the application's start-up type;
					// a failure in this lookup is logged and construction continues.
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
						Sage.Diagnostics.Log.Exception(exc);
					}
				}
			}

			//This call is required by the Windows Form Designer.
			InitializeComponent();
			// Must follow InitializeComponent, because it copies the controls that call creates
			// into Text1.
			InitializeText1();
		}
        #endregion

        /// <summary>
        /// Keeps only the save button and its separator, inserts a Delete button after the
        /// separator and routes every button to the shared handlers. Delete starts disabled; Shown
        /// enables it only in edit mode.
        /// </summary>
        private void ConfigureToolBar()
        {
            mbToolBar1.RemoveAllCommandButtonsExcept(new string[] { "btnSave", "btnSaveSeparator" });
            mbToolBar1.AddCommandButton(MBToolBar.CommandButton.Delete, "btnSaveSeparator", MBToolBar.InsertRelation.InsertAfter, false);

            foreach (ToolStripItem tempToolStripItem in mbToolBar1.toolStrip_CommandButtons.Items)
            {
                if (tempToolStripItem is ToolStripButton)
                {
                    tempToolStripItem.Click += new System.EventHandler(Btn_Cmd_Click);
                    tempToolStripItem.MouseEnter += new System.EventHandler(Btn_Cmd_MouseEnter);
                    tempToolStripItem.MouseLeave += new System.EventHandler(Btn_Cmd_MouseLeave);                    
                }
            }
            mbToolBar1.SetCommandButtonEnablement("btnDelete", false);
        }

		#region Event Handlers

        private void Btn_Cmd_Click(Object eventSender, System.EventArgs eventArgs)
        {
            FormManager.Frm_Nxt_Tab(this);

            // Dispatch is by button name, so toolbar and menu share one save path and one delete
            // path.
            switch (((ToolStripButton)eventSender).Name)
            {
                case "btnSave":
                    Mnu_Save_Click(Mnu_Save, eventArgs);
                    break;

                case "btnDelete":
                    Mnu_Delete_Click(Mnu_Delete, eventArgs);
                    break;
            }
        }

        /// <summary>
        /// Marks that the pointer is on a toolbar button, so a Text1_Leave raised now returns
        /// early.
        /// </summary>
        private void Btn_Cmd_MouseEnter(Object eventSender, System.EventArgs eventArgs)
        {
            LstFcs = -1;
        }

        private void Btn_Cmd_MouseLeave(Object eventSender, System.EventArgs eventArgs)
        {
            LstFcs = 0;
        }

        /// <summary>
        /// Only user, shutdown and Task Manager closes prompt; any other close reason closes with
        /// no prompt.
        /// </summary>
        private void CreditCardAccounts_FormClosing(Object eventSender, System.Windows.Forms.FormClosingEventArgs eventArgs)
        {
            switch (eventArgs.CloseReason)
            {
                case CloseReason.WindowsShutDown:
                case CloseReason.UserClosing:
                case CloseReason.TaskManagerClosing:
                    {
                        // Cancel keeps the form open. Yes saves, and keeps the form open if the
                        // save left Changes nonzero, as a failed check does. Any other answer lets
                        // the close go ahead without saving.
                        switch (FormManager.Frm_Ext_Msg(Changes))
                        {
                            case MBMessageBox.MBMessageBoxButtonReturnValues.mbmrbCancel:
                                eventArgs.Cancel = true;
                                break;
                            case MBMessageBox.MBMessageBoxButtonReturnValues.mbmrbYes:
                                Mnu_Save_Click(Mnu_Save, eventArgs);
                                if (Changes != 0)
                                {
                                    eventArgs.Cancel = true;
                                }
                                break;
                        }
                        break;
                    }
            }
        }

        /// <summary>
        /// Releases the form through Frm_Unl_Glb and clears the record number, so the add/edit mode
        /// is not kept.
        /// </summary>
        private void CreditCardAccounts_Closed(System.Object eventSender, System.EventArgs eventArgs)
        {
            FormManager.Frm_Unl_Glb(this);
            _CreditCardRecord = 0;
        }

        public void Mnu_AboutWind_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            // HelpContextID depends on the mode, because Shown sets a different value in edit
            // mode.
            using (ZalriRix.HelpViewer.HelpManager myHelp = new ZalriRix.HelpViewer.HelpManager(null, AppInit.GateKeeper.GetProductEdition()))
            {
                myHelp.ShowHelp(HelpContextID);
            }
        }

        public void Mnu_Exit_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            // Cancel leaves the form open, Yes closes only once the save has brought Changes to
            // zero, and any other answer closes without saving.
            switch (FormManager.Frm_Ext_Msg(Changes))
            {
                case MBMessageBox.MBMessageBoxButtonReturnValues.mbmrbCancel:
                    break;
                case MBMessageBox.MBMessageBoxButtonReturnValues.mbmrbYes:
                    Mnu_Save_Click(Mnu_Save, eventArgs);
                    if (Changes == 0)
                    {
                        Close();
                    }
                    break;
                default:
                    Close();
                    break;
            }
        }

        /// <summary>
        /// Steps in order: permission check, duplicate check, field check by Frm_Vfy_Txt, then an
        /// update in edit mode or an insert in add mode. Any early return or SQL error leaves
        /// Changes untouched and the form open; success clears Changes and closes.
        /// </summary>
        public void Mnu_Save_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            using (NorveTor.SQL.Connection dbConn = DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
            {
                // Rpls and Rplc are parallel tab-terminated lists of field names and values in the
                // same order, e.g. "shtnme\tlngnme\t" with "Visa\tVisa\t".
                string Rplc = string.Empty;
                string Rpls = string.Empty;
                string Rplw = string.Empty;
                if (UserMessages.MessageStrings.Sec_Msg(GlobalConstants.CurUsr, FrmSave))
                {
                    return;
                }
                decimal CGLAcount = StringUtilities.MBString.Str_Num_Val(Text1[0].Text);
                Dictionary<string, string> cond = new Dictionary<string, string>();
                // The same condition serves as the duplicate test here and as the update's row
                // filter below.
                cond.Add("recnum", Text1[0].Text);
                cond.Add("ctract", _CCIssuerAcount.ToString());
                // In edit mode Text1[0] is read-only, so the record being edited is not reported
                // as a duplicate of itself.
                if (DataAccess.MiddleMan.RecordExists(dbConn, "lgrsub", cond) && Text1[0].Enabled && !Text1[0].ReadOnly)
                {
                    Messaging.MBMessageBox.mbMsgBox("This Credit Card Account already exists. Specify a different account number.");
                    FormManager.Frm_Set_Fcs(Text1[0]);
                    return;
                }
                // A zero result means the entered values failed the check, and nothing is written.
                if (FormManager.Frm_Vfy_Txt(this, CGLAcount, 0, false, 0, _CCIssuerAcount.ToString()) == 0)
                {
                    return;
                }
                if (_CreditCardRecord > 0)
                {
                    // The single description field is written to both shtnme and lngnme.
                    Rplc = Text1[1].Text + "\t" + Text1[1].Text + "\t";
                    Rpls = "shtnme\tlngnme\t";
                    try
                    {
                        using (NorveTor.SQL.Transaction trans = dbConn.BeginTransaction())
                        {
                            DataAccess.MiddleMan.IsUpdatedField(trans, "lgrsub", Rpls, Rplc, cond);
                            trans.Commit();
                        }
                    }
                    catch (NorveTor.SQL.Exceptions.SQLException sqlException)
                    {
                        Sage.Diagnostics.Log.Exception(sqlException);
                        UserMessages.MessageStrings.ShowSQLErrorMessage(sqlException.Message);
                        return;
                    }
                    Changes = 0;
                    Close();
                    return;
                }
                // Add mode: inserts recnum, both names from the description, and the issuer
                // account as ctract.
                List<DataAccess.RecordDataInfo> vals = new List<DataAccess.RecordDataInfo>();
                vals.Add(new DataAccess.RecordDataInfo("recnum", Text1[0].Text));
                vals.Add(new DataAccess.RecordDataInfo("shtnme", Text1[1].Text));
                vals.Add(new DataAccess.RecordDataInfo("lngnme", Text1[1].Text));
                vals.Add(new DataAccess.RecordDataInfo("ctract", _CCIssuerAcount.ToString()));
                try
                {
                    using (NorveTor.SQL.Transaction trans = dbConn.BeginTransaction())
                    {
                        // The out value from the insert is discarded.
                        DataAccess.MiddleMan.AddNewParentRecord(trans, "lgrsub", vals, out _);
                        trans.Commit();
                    }
                }
                catch (NorveTor.SQL.Exceptions.SQLException sqlException)
                {
                    Sage.Diagnostics.Log.Exception(sqlException);
                    UserMessages.MessageStrings.ShowSQLErrorMessage(sqlException.Message);
                    return;
                }
                Changes = 0;
                Close();
            }
        }

        private void Text1_Enter(Object eventSender, System.EventArgs eventArgs)
        {
            LstFcs = 0;
            // Frm_Txt_Gfc receives Changes by reference together with the focused textbox.
            FormManager.Frm_Txt_Gfc(ref Changes, Text1[Array.IndexOf(Text1, eventSender)]);
            // Only slot 0 sets a status-bar hint; entering slot 1 leaves whatever text was shown
            // before.
            switch (Array.IndexOf(Text1, eventSender))
            {
                case 0:
                    {
                        StatusBar1.Items[0].Text = "Assign the credit card subaccount of the issuer account  |  * Entry is required";
                        break;
                    }
            }
        }

        private void Text1_KeyDown(Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
        {
            int KeyCode = (int)eventArgs.KeyCode;
            // KeyData keeps the modifier flags above the low 16 bits, so this division moves them
            // down: Ctrl+S is 0x20053, giving Shift 2 (Shift key 1, Alt 4).
            int Shift = (int)eventArgs.KeyData / 0x10000;
            LstFcs = 0;
            FormManager.Frm_Key_Dwn(Text1[Array.IndexOf(Text1, eventSender)], KeyCode, Shift, ref Changes);
        }

        private void Text1_KeyPress(Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
        {
            int KeyChar = eventArgs.KeyChar;
            // The helper may replace the character through ref; 0 means it rejected the key, so
            // the key is marked handled and a null character is written back.
            FormManager.Frm_Txt_Lng(ref Changes, ref KeyChar, Text1[Array.IndexOf(Text1, eventSender)]);
            if (KeyChar == 0)
            {
                eventArgs.Handled = true;
            }
            eventArgs.KeyChar = Convert.ToChar(KeyChar);
        }

        private void Text1_Leave(Object eventSender, System.EventArgs eventArgs)
        {
            int Post = 0;
            // The pointer was over a toolbar button, so the leave processing is skipped once and
            // the flag is reset.
            if (LstFcs == -1)
            {
                LstFcs = 0;
                return;
            }
            if (LstFcs == 0)
            {
                Post = FormManager.Frm_Txt_Lfc(Text1[Array.IndexOf(Text1, eventSender)]);
            }
        }

        private void CreditCardAccounts_Shown(object sender, EventArgs e)
        {
            using (NorveTor.SQL.Connection dbConn = DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
            {
                // Permissions are read here, so Save and Delete use values current when the form
                // is shown.
                FrmSave = GlobalConstants.PmSave;
                mblnHasFormDeleteRights = GlobalConstants.gblnHasDeleteRights;
                if (_CreditCardRecord > 0)
                {
                    Text1[0].Text = _CreditCardRecord.ToString();
                    // The record number cannot change in edit mode; matching the form's background
                    // makes the field look read-only.
                    Text1[0].TabStop = false;
                    Text1[0].ReadOnly = true;
                    Text1[0].BackColor = Text1[0].FindForm().BackColor;
                    Dictionary<string, string> cond = new Dictionary<string, string>();
                    cond.Add("recnum", _CreditCardRecord.ToString());
                    cond.Add("ctract", _CCIssuerAcount.ToString());
                    // Only shtnme is loaded into the description; lngnme is overwritten from the
                    // same field on save.
                    Text1[1].Text = DataAccess.MiddleMan.GetField(dbConn, "lgrsub", "shtnme", cond);
                    FormManager.Frm_Set_Fcs(Text1[1]);
                    Text = "Edit Credit Card";
                    Mnu_Edit.Available = true;
                    mbToolBar1.SetCommandButtonEnablement("btnDelete", true);
                    HelpContextID = 18010;
                    // Cleared after the fields are filled, so a close with no further edits does
                    // not prompt.
                    Changes = 0;
                }
                else
                {
                    Text = "Add Credit Card";
                    Mnu_Edit.Available = false;

                    var fieldName = "recnum";
                    // Lists every recnum under this issuer in ascending order, so the last row
                    // read holds the highest number.
                    var selectSQL = "Select " + fieldName + " From lgrsub where lgrsub.ctract = " + _CCIssuerAcount.ToString() + " ORDER BY lgrsub.recnum";

                    string[] parentKeys = new string[2];

                    DataAccess.RowData RowAccounts = DataAccess.MiddleMan_Extensions.ReadData(dbConn, selectSQL);
                    List<string> fieldDataList = RowAccounts.GetFieldData();

                    decimal num = 0;
                    // Each pass overwrites num, so after the loop it holds the last row's value,
                    // taken from index 1 of the converted row text. Numbers 1, 2 and 5 give 5; no
                    // rows leave 0.
                    foreach (string t in fieldDataList)
                    {
                        parentKeys = StringUtilities.MBString.ConvertToStringArray(t);
                        num = StringUtilities.MBString.Str_Num_Val(parentKeys[1]);
                    }

                    // One past the highest existing number, e.g. 5 becomes 6, and 1 when the
                    // issuer has no subaccounts yet.
                    decimal Nmbr = num + 1;
                    this.Text1[0].Text = Nmbr.ToString();
                    this.Text1[0].SelectAll();
                }
                formBasicCaption = Text;
                // The stored basic caption is passed in, and the result is the title formatted for
                // the window's width, font and caption buttons.
                this.Text = FormManager.GetDynamicWindowTitle(formBasicCaption, this.Width, this.Font, this.ControlBox, this.MinimizeBox, this.MaximizeBox);
            }
        }

        private void CardIDCombo_Click(System.Object sender, System.EventArgs eventArgs)
        {
            // -1 marks the form as changed, so closing will prompt.
            Changes = -1;
        }
        #endregion

        #region Form Events

        private void CreditCardAccounts_Load(System.Object eventSender, System.EventArgs eventArgs)
        {
            formBasicCaption = Text;

            // Configure the toolbar
            ConfigureToolBar();

            // Sets up the form for lgrsub and passes Changes by reference, after the toolbar
            // buttons are in place.
            FormManager.Frm_Frm_Lod(ref Changes, "lgrsub", this);
            WindowState = FormManager.GetDefaultWindowState(this);
        }
        #endregion

        #region Commands

        /// <summary>
        /// Stops if the user lacks delete rights. It also refuses a record with a nonzero ending,
        /// beginning or starting balance, or with any lgtnln transaction for this subaccount and
        /// issuer. Otherwise it asks for confirmation and deletes inside a transaction.
        /// </summary>
        private void Mnu_Delete_Click(Object eventSender, EventArgs eventArgs)
        {
            if (MessageStrings.Displayed_No_Delete_Right_Message(GlobalConstants.CurUsr, mblnHasFormDeleteRights) == true)
            {
                return;
            }
            using (NorveTor.SQL.Connection dbConn = DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
            {
                var selSQL = "Select lgrsub.recnum from lgrsub where lgrsub.recnum = " + _CreditCardRecord.ToString() + "  and lgrsub.ctract = " + _CCIssuerAcount.ToString() + " And (lgrsub.endbal <> 0 or lgrsub.begbal <> 0 or lgrsub.strbal <> 0) ";
                if (Data.DBFunctions.Dbs_Fnd_Qry(dbConn, selSQL, false))
                {
                    Messaging.MBMessageBox.mbMsgBox("You cannot delete an account with balances in the current year.", 64);
                    return;
                }
                selSQL = "Select lgtnln.recnum from lgtnln where lgtnln.subact = " + _CreditCardRecord.ToString() + " And lgtnln.lgract = " + _CCIssuerAcount.ToString();
                if (Data.DBFunctions.Dbs_Fnd_Qry(dbConn, selSQL, false))
                {
                    Messaging.MBMessageBox.mbMsgBox("You cannot delete an account with transactions in the current year.", 64);
                    return;
                }
                if (Data.DBFunctions.Dbs_Cnf_Del())
                {
                    Dictionary<string, string> cond = new Dictionary<string, string>();
                    cond.Add("recnum", _CreditCardRecord.ToString());
                    cond.Add("ctract", _CCIssuerAcount.ToString());
                    try
                    {
                        using (NorveTor.SQL.Transaction trans = dbConn.BeginTransaction())
                        {
                            // The transaction commits only when Dbs_Del_Rcd reports success;
                            // otherwise disposing it ends the transaction without a commit.
                            if (Data.DBFunctions.Dbs_Del_Rcd(trans, "lgrsub", cond, 0))
                            {
                                trans.Commit();
                            }
                        }
                    }
                    catch (NorveTor.SQL.Exceptions.SQLException sqlException)
                    {
                        Sage.Diagnostics.Log.Exception(sqlException);
                        UserMessages.MessageStrings.ShowSQLErrorMessage(sqlException.Message);
                        return;
                    }
                    // Reached whether or not the delete committed, as long as no SQL exception was
                    // thrown.
                    Changes = 0;
                    Close();
                }
            }
        }
        #endregion

        #region Default Instance

        private static CreditCardAccounts m_vb6FormDefInstance;
        private static bool m_InitializingDefInstance;
        /// <summary>
        /// Lazily creates a new form when none exists or the old one is disposed. The initializing
        /// flag makes the constructor register itself, and the setter replaces the instance
        /// outright.
        /// </summary>
        public static CreditCardAccounts DefInstance
		{
			get
			{
				if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
				{
					m_InitializingDefInstance = true;
					m_vb6FormDefInstance = new CreditCardAccounts();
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
		#endregion
        #region Initialize Control Arrays

        /// <summary>
        /// Fills the two textbox slots that the handlers use; the other ten slots stay null.
        /// </summary>
        private void InitializeText1()
		{
			this.Text1[0] = this._Text1_0;
			this.Text1[1] = this._Text1_1;
		}
		#endregion
	}
}
