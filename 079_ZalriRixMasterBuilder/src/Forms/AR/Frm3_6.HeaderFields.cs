/*
 * Handles the UI events of the client header form: menu commands for templates and service views,
 * focus and key routing for the Text1 field array across the SSTab1 tabs, a phone-number search
 * that jumps to a matching client, and the contacts grid Grid1 with its floating editor Text2.
 * Most handlers pass a control and the shared Changes flag by ref into FormManager or GridManager
 * helpers; Changes = -1 marks the record as modified. LstFcs links Enter and Leave: 0 lets
 * Text1_Leave run its per-field logic, -1 makes the next Leave reset it and do nothing. Switching
 * to another record asks through Frm_Ext_Msg whether to save, discard or cancel, then loads it
 * with Dsp_Rcd on a newly opened connection.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.Collections.Generic;
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.UIManagement.Extensions;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.StringUtilities;
using NorveTor.SQL;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.DataAccess;
using NorveTor.BusinessObjects;
using NorveTor.BusinessObjects.Models.ClientContact;
using NorveTor.BusinessObjects.Models.ClientContact.ViewModels;
using NorveTor.BusinessObjects.UIProvider;
using ZalriRix.MasterBuilder.Forms.Utilities;
using ZalriRix.Messaging;
using ZalriRix.MasterBuilder.ServiceWrappers.Common;
using ZalriRix.MasterBuilder.AppInit;

namespace ZalriRix.MasterBuilder.Forms.AR
{
	internal partial class Frm3_6 : VbxForm
	{
		/// <summary>
		/// Results of FormManager.Frm_Ext_Msg: Cancel (2), Yes (6), No (7).
		/// </summary>
		private static class ExtMsg
		{
			/// <summary>
			/// The switch statements in Text1_Leave and btnContact_Click compare the Frm_Ext_Msg
			/// result against these values, so they must match what that helper returns.
			/// </summary>
			public const int MSGBOX_CANCEL = 2;
			public const int MSGBOX_YES = 6;
			public const int MSGBOX_NO = 7;
		}

		/// <summary>
		/// Saves under the key "M3M6", the same key Mnu_Template_Click loads from and Frm3_6_Shown
		/// passes to Frm_Tmp_Mnu.
		/// </summary>
		public void Mnu_SaveTmpl_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			FormManager.Frm_Sve_Tmp(this, "M3M6", _udfMan);
		}
		/// <summary>
		/// Each service menu item forwards to Btn_View_Click with one element of the Btn_View array
		/// as sender: 6 here, 5 for invoices and 7 for orders.
		/// </summary>
		public void Mnu_SrvContracts_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			Btn_View_Click(Btn_View[6], eventArgs);
		}
		public void Mnu_SrvInvoices_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			Btn_View_Click(Btn_View[5], eventArgs);
		}
		public void Mnu_SrvOrders_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			Btn_View_Click(Btn_View[7], eventArgs);
		}
		public void Mnu_Template_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// TmpltFrm is set before the modal Templates dialog opens; only a non-empty DlgTxt
			// after it closes leads to a template being loaded.
			GlobalConstants.TmpltFrm = "M3M6";
			FormManager.Frm_Shw_Frm(Forms.Common.Templates.DefInstance, VBConstants.vbModal);
			if (GlobalConstants.DlgTxt.Length > 0)
			{
				// Changes goes in by ref so the helper can update the modified flag while it fills
				// the fields.
				FormManager.Frm_Lod_Tmp(this, "M3M6", GlobalConstants.DlgTxt, ref Changes, _udfMan);
				//Hide notes
				DisplayImportantNote("");

				// The custom fields panel is reopened only for a bolted entry screen that has UDF
				// data.
				if (_udfMan.IsBoltedEntryScreen && _udfMan.UDFData.Count > 0)
				{
					ShowCustomFieldsScreen(true, false);
				}
				//Clear ship to data fields only. The records numbers remain
				Text1[26].Text = "";
				Text1[27].Text = "";
				Text1[71].Text = "";
				Text1[59].Text = "";
				Text1[57].Text = "";
				Text1[58].Text = "";

				// Blanks the hidden record-number column of every contact row. Those rows then no
				// longer point at the source record's contacts, and
				// BuildDisplayedEmailFaxDictionaries skips them. The drop manager owner is then
				// reset to the current record number.
				ClearLineRef();
				_dropMan.UpdateParentOwner(Text1[0].Text.Str_Num_Val(), Text1[0].Text.Str_Num_Val(), Text1[0].Text);
			}

			// Checked after the dialog has closed, so the menu state reflects the template count
			// at that point.
			if (GlobalConstants.NumTmpl == 0)
			{
				Mnu_Template.Enabled = false;
			}
		}
		public void Mnu_Undo_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// When the grid's floating editor Text2 has focus, undo goes to GridManager.Grd_Ctl.
			// Otherwise a Ctrl+Z keystroke is sent to the active control. The name test ignores
			// case.
			if (ActiveControl.Name.ToUpper() == "TEXT2")
			{
                GridManager.Grd_Ctl(Grid1, Text2, 90, 2);
				return;
			}
			SendKeys.Send("^Z");
		}
		private void Option1_CheckedChanged(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Skips changes made while the designer code is still building the controls.
			if (isInitializingComponent)
			{
				return;
			}
			RadioButton option1 = (RadioButton) eventSender;
			// Only the button that becomes checked marks the record changed. The button being
			// unchecked in the same switch does nothing, so one switch counts once.
			if (option1.Checked)
			{
				Changes = - 1;
			}
		}
		private void SSTab1_SelectedIndexChanged(System.Object eventSender, System.EventArgs eventArgs)
		{
			// triggered by clicking a different tab
			// relevant tabs: 
			// 0 = Mail/Phone/Fax Tab
			// 1 = Sales/Purch/Pref Tab
			// 2 = Ship To Tab
			// 3 = Custom Fields tab


			switch(SSTab1.SelectedIndex)
			{
				case 0 : 
					FormManager.Frm_Set_Fcs(Text1[5]); 
					break;
				case 1 : 
					FormManager.Frm_Set_Fcs(Text1[32]); 
					break;
				case 2 : 
					FormManager.Frm_Set_Fcs(Text1[48]); 
					break;
                case 3:
                    FormManager.Frm_Set_Fcs(Text1[36]);
                    break;
            }
			SSTab1PreviousTab = SSTab1.SelectedIndex;
		}
		private void Text1_Enter(System.Object eventSender, System.EventArgs eventArgs)
		{
			// keepTab is set for fields that own a tab other than 0, and for fields 0, 1, 2 and 74
			// that keep whatever tab is showing; any other field pulls the view back to tab 0.
			System.Boolean keepTab = false;
			//This triggers whenever any text box on any tab gets focus. It applies as needed when no other enter event is added. It should be used by default.
			//Check For Error and let the previous tab handle the focus
            if (Array.IndexOf(Text1, eventSender) != 0) 
			{
                switch (Array.IndexOf(Text1, eventSender))
				{
				    // Example: focusing Text1[57] while tab 0 is showing selects tab 2. Focusing
				    // Text1[5] while tab 3 is showing falls to the !keepTab branch, selects tab 0,
				    // then sets focus on Text1[5] again.
				    case 31 :  
                    case 32 :  
                    case 33 :  
                    case 34 :  
                    case 40 :  
                    case 41 :  
                    case 42 :  
                    case 43 :  
                    case 53 :  
                    case 54 :  
                    case 75 : 
						keepTab = true;
						if (SSTab1.SelectedIndex == 1)
						{
							break;
						}
						SSTab1.SelectedIndex = 1;
						break;
					case 48 :  
                    case 57 :  
                    case 58 :  
                    case 59 :  
                    case 60 :  
                    case 61 :  
                    case 71 : 
						keepTab = true;
						if (SSTab1.SelectedIndex == 2)
						{
							break;
						}
						SSTab1.SelectedIndex = 2;
						break;
					case 3 :  
                    case 15 :  
                    case 16 :  
                    case 17 :  
                    case 18 :  
                    case 19 :  
                    case 20 :  
                    case 21 :  
                    case 30 :  
                    case 35 :  
                    case 36 :  
                    case 37 :  
                    case 39 :  
                    case 47 :  
                    case 51 : 
						keepTab = true;
						if (SSTab1.SelectedIndex == 3)
						{
							break;
						}
						SSTab1.SelectedIndex = 3;
						break;


					// These empty cases behave exactly like an unlisted index: keepTab stays false
					// and the field is routed to tab 0.
					case 4 : 
						break;
					case 5 : 
						break;
					case 6 : 
						break;
					case 7 : 
						break;
					case 8 : 
						break;
					case 9 : 
						break;
					case 10 : 
						break;
					case 11 : 
						break;
					case 12 : 
						break;
					case 13 : 
						break;
					case 14 : 
						break;
					case 22 : 
						break;
					case 23 : 
						break;
					case 24 : 
						break;
					case 25 : 
						break;
					case 26 : 
						break;
					case 27 : 
						break;
					case 28 : 
						break;
					case 29 : 
						break;
					case 38 : 
						break;
					case 44 : 
						break;
					case 45 : 
						break;
					case 46 : 
						break;
					case 49 : 
						break;
					case 50 : 
						break;
					case 52 : 
						break;
					case 55 : 
						break;
					case 56 : 
						break;
					case 72 : 
						break;
					case 73 : 
						break;
					case 0 : 
						keepTab = true;
						break;
					case 1 : 
						keepTab = true;
						break;
					case 2 : 
						keepTab = true;
						break;
					case 74 : 
						keepTab = true;
						break;


				    }
					if (!keepTab)
					{
						if (SSTab1.SelectedIndex != 0)
						{
							SSTab1.SelectedIndex = 0;
							FormManager.Frm_Set_Fcs(Text1[Array.IndexOf(Text1, eventSender)]);
						}
					}
				// Removes the grey italic placeholder that ResetPhoneSearch puts in field 74 when
				// the user enters it. The text test ignores case.
				if (Array.IndexOf(Text1, eventSender) == 74 && Text1[74].Text.ToLower() == "phone# search")
				{
                    Text1[74].Text = "";
                    Text1[74].Font = new Font(Text1[74].Font.Name, Text1[74].Font.Size, FontStyle.Regular);
				}
			}
			// Resetting LstFcs here lets the matching Text1_Leave run its per-field logic.
			LstFcs = 0;
			FormManager.Frm_Txt_Gfc(ref Changes, Text1[System.Array.IndexOf(Text1, eventSender)]);
		}
		private void Text1_KeyDown(System.Object eventSender, KeyEventArgs eventArgs)
		{
            // Keys.KeyData keeps modifier flags above the low 16 bits, so dividing by 0x10000
            // shifts them down: Shift (0x10000) gives 1, Control (0x20000) gives 2 and Alt
            // (0x40000) gives 4.
            Int32 KeyCode = Convert.ToInt32(eventArgs.KeyCode);
            Int32 Shift = Convert.ToInt32(eventArgs.KeyData) / 0x10000;

            #region Field History 
            // While field history is showing, every key is swallowed. Only F12 on a field that has
            // change history opens it, keyed by the field's DataField and the record number in
            // Text1[0].
            if (IsShowingFieldHistory)
            {
                if (((VbxTextBox)eventSender).HasChangeHistory && eventArgs.KeyCode == Keys.F12)
                {
                    VbxTextBox box = (VbxTextBox)eventSender;
                    RecordHistory.ShowFieldHistory(
                        this.headerHistories,
                        box.DataField,
                        "Client",
                        this.Text1[0].Text,
                        this);
                }

                eventArgs.Handled = true;
                return;
            }
            #endregion

            #region Security is in progress
            // While security is showing, every key except F7 is swallowed before it reaches the
            // normal key handling.
            if (IsShowingSecurity)
            {
                if (eventArgs.KeyCode != Keys.F7)
                {
                    eventArgs.Handled = true;
                    return;
                }
            }
            #endregion

            // The flag is saved so it can be restored afterwards for the phone search box. Typing
            // a search there must not mark the record changed.
            int Changes2 = Changes;
            if (Array.IndexOf(Text1, eventSender) == 74)
            {
                // Typing restores normal text colour, since ResetPhoneSearch leaves the box grey.
                Text1[74].ForeColor = Color.FromKnownColor(KnownColor.WindowText);
            }
            LstFcs = 0;
            FormManager.Frm_Key_Dwn(Text1[System.Array.IndexOf(Text1, eventSender)], KeyCode, Shift, ref Changes);

            if (IsShowingSecurity)
            {
                // Handle is un-locking for modifications the current record
                FormManager.UpdateSecurityIndicator(Text1[System.Array.IndexOf(Text1, eventSender)]);
            }

            if (Array.IndexOf(Text1, eventSender) == 74)
            {
                Changes = Changes2;
            }
            // Enter (key code 13) in field 51 jumps to the Ship To tab and focuses field 71.
            // DoEvents processes pending window messages before the tab switch.
            if (KeyCode == 13)
			{
                if (Array.IndexOf(Text1, eventSender) == 51)
				{
					Application.DoEvents();
					SSTab1.SelectedIndex = 2;
					FormManager.Frm_Set_Fcs(Text1[71]);
				}
			}
		}
		private void Text1_KeyPress(System.Object eventSender, KeyPressEventArgs eventArgs)
		{
			int KeyAscii = eventArgs.KeyChar;
			int Changes2 = Changes;
			// The helper may rewrite KeyAscii. A result of 0 swallows the key; any other value is
			// written back as the character to insert.
			FormManager.Frm_Txt_Lng(ref Changes, ref KeyAscii, Text1[System.Array.IndexOf(Text1, eventSender)]);
			// As in Text1_KeyDown, keystrokes in the phone search box leave the record's change
			// flag as it was.
			if (Array.IndexOf(Text1, eventSender) == 74)
			{
				Changes = Changes2;
			}
			if (KeyAscii == 0)
			{
				eventArgs.Handled = true;
			}
			eventArgs.KeyChar = System.Convert.ToChar(KeyAscii);
		}
		private void Text1_Leave(System.Object eventSender, System.EventArgs eventArgs)
		{
            decimal RcdNum = 0;
            int z = 0;

            // -1 is a one-shot skip: it is cleared and this Leave does nothing. Any value other
            // than -1 or 0 also does nothing.
            if (LstFcs == - 1)
			{
				LstFcs = 0;
				return;
			}
			else if (LstFcs == 0)
			{
				z = FormManager.Frm_Txt_Lfc(Text1[System.Array.IndexOf(Text1, eventSender)]);
				if (Form.ActiveForm != null)
				{
					// Per-field work runs only when the form owning the field has the same caption
					// as the active form. Focus lost to another window therefore does not trigger
					// record loads or searches.
					if (Text1[System.Array.IndexOf(Text1, eventSender)].FindForm().Text == Form.ActiveForm.Text)
					{
						System.Int32 tempCOSW = Array.IndexOf(Text1, eventSender);
						switch (tempCOSW)
						{
							case 0 :  // txtTFiled(0) 
							 
                            //Only display the record if the record number is changed when the textbox is active
                            if (Text1[0].Text.Str_Num_Val() > 0 && Text1[0].Enabled == true)
							{ 
								// Loads the typed record number on a connection that is disposed
								// as soon as Dsp_Rcd returns.
								RcdNum = Text1[0].Text.Str_Num_Val();
                                using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                                {
                                    Dsp_Rcd(connection, RcdNum);
                                }
                            } 
                            break;
						    case 74 :  // txtTFiled(74) 
							 
                            //PHONE#'S IN CLNCNT TABLE ARE OF THE FORMAT: CLLPHN AND PHNNUM
                            if (Text1[74].Text.ToLower() == "phone# search")
							{
                                // Leaving the box with only the placeholder greys it and returns
                                // before ResetPhoneSearch runs.
                                Text1[74].ForeColor = Color.FromKnownColor(KnownColor.GrayText);
                                return;
                            }
                            // Input shorter than 7 characters skips the search and just restores
                            // the placeholder at the end.
                            if (Text1[74].Text.Length >= 7)
							{ 
								// populate master list
                                using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                                {
                                    using (new WaitCursor(null))
                                    {
                                        Cursor.Current = Cursors.WaitCursor;
                                        List<string> contactPhoneList = new List<string>();
                                        List<string> contactRecordList = new List<string>();
                                        // Loads the phone and record lists from clncnt, strips the
                                        // typed text down to digits and matches it against them.
                                        // The contact's recnum is read through the phnnum field
                                        // first and, if that yields 0, through cllphn.
                                        DBFunctions.GetPhoneLists(connection, "clncnt", ref contactPhoneList, ref contactRecordList);
                                        string lookFor = MBString.FormatPhoneWithOnlyNumbers(Text1[74].Text);
                                        decimal clnRecnum = 0;
                                        string contactRecord = MBString.FindMatchingPhoneNumber(contactRecordList, contactPhoneList, lookFor);
                                        if (contactRecord.Length > 0)
                                        {
                                            clnRecnum = MBString.Str_Num_Val(MiddleMan.GetField(connection, "clncnt", "recnum", contactRecord, "phnnum"));
                                            if (clnRecnum == 0)
                                            {
                                                clnRecnum = MBString.Str_Num_Val(MiddleMan.GetField(connection, "clncnt", "recnum", contactRecord, "cllphn"));
                                            }
                                        }
                                        Cursor.Current = Cursors.Default;

                                        // With no match the user is told, and control falls
                                        // through to ResetPhoneSearch below.
                                        if (clnRecnum == 0)
                                        {
                                            MBMessageBox.mbMsgBox("No matching Phone# found.");
                                        }
                                        else
                                        {
                                            ResetPhoneSearch();

                                            // The search box is reset before the prompt, so even
                                            // Cancel leaves the placeholder showing.
                                            z = FormManager.Frm_Ext_Msg(IsRecordChanged());

                                            // Cancel keeps the current record. Yes saves and stops
                                            // if the record still counts as changed, meaning the
                                            // save did not complete. No clears the form's and the
                                            // custom fields' change flags and starts a new record,
                                            // so unsaved edits are dropped before the match is
                                            // loaded.
                                            switch (z)
                                            {
                                                case ExtMsg.MSGBOX_CANCEL:
                                                    return;
                                                case ExtMsg.MSGBOX_YES:
                                                    Mnu_Save_Click(Mnu_Save, eventArgs);
                                                    if (IsRecordChanged() != 0)
                                                    {
                                                        return;
                                                    }
                                                    break;
                                                case ExtMsg.MSGBOX_NO:
                                                    Changes = 0;
                                                    _udfMan.Changes = false;
                                                    Mnu_New_Click(Mnu_New, eventArgs);
                                                    break;
                                            }
                                            Text1[0].Text = clnRecnum.ToString();
                                            Dsp_Rcd(connection, clnRecnum);
                                            FormManager.Frm_Nxt_Tab(this);
                                        }
                                    }
                                }
                            }
                            ResetPhoneSearch();
                            break;
                        }
					}
				}
			}
        }
		private void Frm3_6_Shown(Object sender, EventArgs e)
        {
            // The title is fitted to the form width and control-box buttons, and the custom fields
            // manager learns whether this form is maximized.
            this.Text = FormManager.GetDynamicWindowTitle(this.formBasicCaption, this.Width, this.Font, this.ControlBox, this.MinimizeBox, this.MaximizeBox);
            this.ShowHideMoreButtons();
            _udfMan.IsParentMaximized = (this.WindowState == FormWindowState.Maximized);

            if (_udfMan.IsBoltedEntryScreen && _udfMan.UDFData.Count > 0)
            {
                ShowCustomFieldsScreen(true, true);
            }

            FormManager.Frm_Tmp_Mnu(this, "M3M6");
            FormManager.Frm_Set_Fcs(Text1[0]);
            ResetPhoneSearch();
            // A positive DlgDrl value is a record to open at start. It is cleared after loading so
            // the form does not reuse it. Both this case and "-2" set OnlFrm to -1.
            if (GlobalConstants.DlgDrl.Str_Num_Val() > 0)
            {
                using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    Dsp_Rcd(connection, GlobalConstants.DlgDrl.Str_Num_Val());
                }
                GlobalConstants.DlgDrl = "";
                OnlFrm = 0 - 1;
            }
            else if (GlobalConstants.DlgDrl == "-2")
            {
                OnlFrm = 0 - 1;
            }

			// Runs after any record has loaded, so the attachments match that record; with none
			// loaded, Text1[0] is used as it stands.
			_dropMan.Populate("reccln", Text1[0].Text.Str_Num_Val(), ThsFle, Text1[0].Text.Str_Num_Val(), Text1[0].Text, "Client");
		}
		private void Frm3_6_DragDrop(System.Object sender, DragEventArgs e)
		{
			// Only a successful store updates the attachment button and marks the record changed.
			// Attachments are saved with the parent record.
			if (_dropMan.StoreFiles(e))
			{
				FormManager.Frm_Load_Attachment_Button(true, this);
				Changes = -1;
			}
		}
		private void Frm3_6_DragEnter(System.Object sender, DragEventArgs e)
		{
			_dropMan.SetEffect(ref e);
        }
		private void Mnu_Attachments_Click(Object sender, EventArgs e)
        {
            bool attachmentsExist = false;
            // The owner is refreshed first so the Attachments dialog works on the record currently
            // shown.
            _dropMan.UpdateParentOwner(Text1[0].Text.Str_Num_Val(), Text1[0].Text.Str_Num_Val(), Text1[0].Text);
            Attachments.DefInstance.SetDropManager(_dropMan);
            FormManager.Frm_Shw_Frm(Attachments.DefInstance, VBConstants.vbModal);

            // If there were changes to the attachments made, set the indicator, it will get saved with the parent record.
            if (_dropMan.Changes)
            {
                Changes = -1;
            }

            // If there's has any attachments or have marked one for deletion, set the button text.
            if (_dropMan.HasUndeletedItems())
            {
                attachmentsExist = true;
            }
            FormManager.Frm_Load_Attachment_Button(attachmentsExist, this);
        }
        private void Mnu_ClientAlerts_Click(Object sender, EventArgs e)
        {
            // Alert notes are edited through the hidden field Text1[76]; Changes is passed by ref
            // so the helper can update it.
            FormManager.Frm_Edt_Nte_ForAlerts(Text1[76], ref Changes);
        }
        private void Mnu_ManageClients_Click(Object sender, EventArgs e)
        {
            // Stops unless Frm_Vld_Rcd accepts the record number. The Frm7_4 dialog is limited to
            // this client, and the grid is then reloaded from clncnt.
            if (!FormManager.Frm_Vld_Rcd(Text1[0]))
            {
                return;
            }
            using (Frm7_4 frm = new Frm7_4())
            {					
                frm._SingleClient = Text1[0].Text.Str_Num_Val();
                FormManager.Frm_Shw_Frm(frm, VBConstants.vbModal);
            }

            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                LoadContacts(connection, Text1[0].Text.Str_Num_Val());
            }
        }
        
        /// <summary>
        /// Loads the grid. 
        /// </summary>
        /// <param name="RcdNum">The current record number</param>
		private void LoadContacts(Connection connection, decimal RcdNum)
		{
			// load contacts field
			string strGrid = ("clncnt.linnum," + Grid1.Tag.ToString()).Replace(",,", ",");

			// reread previous so we can put back the line number
			string strSelect = "Select " + strGrid + " from clncnt where recnum = " + RcdNum.ToString() + " order by clncnt.linnum";

            // The column list is clncnt.linnum followed by Grid1.Tag. Replace collapses the double
            // comma when Tag starts with one: Tag ",a,b" gives "clncnt.linnum,a,b". Rows come back
            // ordered by linnum.
            var totalLineFilled = DBFunctions.ReadGrid(connection, strSelect, strGrid, Grid1, Text2);
		}
        private void Grid1_ColResize(System.Object eventSender, System.EventArgs eventArgs)
        {
            // Passes Btn_Gtx[1] and Text2 so the helper can keep them in step with the resized
            // columns.
            GridManager.Grd_Col_Sze(Btn_Gtx[1], Grid1, Text2);
        }
		private void Grid1_ColumnHeaderDblClick(System.Object eventSender, System.EventArgs eventArgs)
		{
            // sortedEditableGridWithLineNum is shared by ref with the Grd_Btn call in
            // Mnu_Pop_Click, so sorting and popup commands see the same sort state.
            GridManager.Grd_Srt(Grid1, false, ref sortedEditableGridWithLineNum);
            Grid1.ClearMultiSelect(); //fix Multiselect cell out of sync if users reorder the grid when there is Multi select on the grid
            Grid1.RepaintCurrentRowAndColumnHeaderCells();
		}
		private void Grid1_DblClick(System.Object eventSender, System.EventArgs eventArgs)
		{
            GridManager.Grd_Dbc(Grid1, Text2);
		}
		private void Grid1_Enter(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Brings back tab 0, the same tab Text1_Enter falls back to, before the grid focus
			// handling runs.
			if (SSTab1.SelectedIndex != 0)
			{
				SSTab1.SelectedIndex = 0;
			}
			GridManager.Grd_Gfc(Grid1);
		}
        private void Grid1_KeyDownEvent(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
        {
            int LastRw = 0;

            // get keycode and shift from eventargs
            int KeyCode = (int)eventArgs.KeyCode;
            int Shift = (int)eventArgs.KeyData / 65536;

            #region Field History Display
            if (eventArgs.KeyCode == Keys.F12 && Grid1.CurrentCellHasChangeHistory)
            {
                // The last grid column holds each row's ID. Histories are filtered on that ID and
                // on the data field of the current column.
                int rowIdColumn = Grid1.Cols - 1;
                string columnDataField = GridManager.GetFieldOfColumnNumber(Grid1, Grid1.Col);

                List<FieldChange> columnHistories = gridHistories.FindAll(
                    x => x.RecordID == Grid1.get_TextMatrix(Grid1.Row, rowIdColumn) &&
                    x.DataField == columnDataField);

                if (columnHistories.Count > 0)
                {
                    RecordHistory.ShowFieldHistory(
                        columnHistories,
                        columnHistories[0].DataField,
                        "Row",
                        Grid1.Row.ToString(),
                        this);
                }
                // F12 on a cell with history is always swallowed, even when the filter finds no
                // entries.
                eventArgs.Handled = true;
                return;
            }
            #endregion

            // Every other key goes to Grd_Dwn, which may update Changes by ref.
            GridManager.Grd_Dwn(ref LastRw, 0, ref Changes, Grid1, Text2, eventArgs.KeyCode, eventArgs.Modifiers, Btn_Gtx[1]);
            if (IsShowingSecurity)
            {
                // Handle is un-locking for modifications the current record
                FormManager.UpdateSecurityIndicator(Grid1);
            }
        }
        private void Grid1_KeyPressEvent(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
        {
            int keyAscii = eventArgs.KeyChar;
            // Grd_Prs gets the key code and Changes by ref.
            GridManager.Grd_Prs(ref keyAscii, Grid1, Text2, ref Changes, Btn_Gtx[1]);
        }
		private void Grid1_LeaveCell(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Text2_Leave also calls this handler directly.
			GridManager.Grd_Lvc(Grid1);
		}
		private void Grid1_Leave(System.Object eventSender, System.EventArgs eventArgs)
		{
            GridManager.Grd_Lfc(Grid1, Text2, Btn_Gtx[1]);
		}
        private void Grid1_MouseDownEvent(System.Object eventSender, System.Windows.Forms.MouseEventArgs eventArgs)
        {
            GridManager.Grd_Mse_Dwn(eventArgs.Button, ref Mnu_PopUp, Btn_Gtx[1], Grid1,
                 Text2, this, string.Empty, ref TextPop, new Point(eventArgs.X, eventArgs.Y), ref popup, true);
        }
		private void Grid1_RowColChange(System.Object eventSender, System.EventArgs eventArgs)
		{
            //  Condition added since Address 'Use Same' functionality causes Stack Overflow when this functions is executed before Text1[0] is initialized which is later on displayed as Record number
			GridManager.Grd_Chg(Btn_Gtx[1], Text2, Grid1, ((Text1[0].Enabled)));
		}
		private void Grid1_Scroll(System.Object eventSender, System.Windows.Forms.ScrollEventArgs eventArgs)
		{
			// Passes Btn_Gtx[1] and Text2 to the scroll helper along with the grid.
			GridManager.Grd_Scrl(Grid1, Btn_Gtx[1], Text2);
		}
		private void Text2_TextChanged(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Each edit in the floating editor is passed on to Grd_Tbc with the grid.
			GridManager.Grd_Tbc(Grid1, Text2);
		}
		private void Text2_Enter(System.Object eventSender, System.EventArgs eventArgs)
		{
            GridManager.Grd_Fcs(Grid1, Text2);
		}
		private void Text2_KeyDown(System.Object eventSender, KeyEventArgs eventArgs)
		{
			int KeyCode = Convert.ToInt32(eventArgs.KeyCode);
            GridManager.Grt_Dwn(Grid1, Text2, KeyCode, ref Changes);
		}
		private void Text2_KeyPress(System.Object eventSender, KeyPressEventArgs eventArgs)
		{
            // A connection is opened for each keystroke because Grd_Prt needs one. A keyAscii of 0
            // on return swallows the key; otherwise the possibly rewritten character is written
            // back.
            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                int keyAscii = eventArgs.KeyChar;
                GridManager.Grd_Prt(connection, Grid1, Text2, ref Changes, ref keyAscii);

                if (keyAscii == 0)
                {
                    eventArgs.Handled = true;
                }
                eventArgs.KeyChar = System.Convert.ToChar(keyAscii);

            }
			
		}
		private void Text2_Leave(System.Object eventSender, System.EventArgs eventArgs)
		{
			int z = 0;
			if (Form.ActiveForm != null)
			{
				// Commits the cell only when this form is the active one, then always runs Grt_Lfc
				// and hides the editor.
				if (Text == Form.ActiveForm.Text)
				{
					Grid1_LeaveCell(Grid1, eventArgs);
				}
			}
			z = GridManager.Grt_Lfc(Text2, Grid1, Btn_Gtx[1]);
			Text2.Visible = false;
		}
		private void Text2_MouseDown(System.Object eventSender, MouseEventArgs eventArgs)
		{
			// MouseButtons values are Left 0x100000 (1048576), Right 0x200000 and Middle 0x400000,
			// so dividing gives 1, 2 or 4.
			int Button = (int)eventArgs.Button / 1048576;
            GridManager.Grt_Mse_Dwn(Button, Mnu_PopUp, Text2, Grid1, this, string.Empty, ref TextPop);
		}
        private void Btn_Gtx_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            const int GRID_OUTLOOK_LAUNCH_COLUMN = 5;

            // Check if the clicked column is the one need to launch the email program.
            if (Grid1.Col == GRID_OUTLOOK_LAUNCH_COLUMN)
            {
                // Add EMail To: into the grid.
                GridManager.Grd_LaunchOutlook(Grid1, GRID_OUTLOOK_LAUNCH_COLUMN);
                return;
            }
            GridManager.Grd_Wnd(Grid1, Text2, ref Changes);
        }
        public void Mnu_Pop_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            Grid1.Refresh();
            // The index of the clicked item in the Mnu_Pop array selects the grid command.
            GridManager.Grd_Btn(Grid1, Array.IndexOf(Mnu_Pop, eventSender), ref Changes, Text2, Btn_Gtx[1], "", 5, ref sortedEditableGridWithLineNum);
            GridManager.Grd_Pop_Fcs(TextPop, Text2, Grid1);
        }

        #region ClearLineRef

        /// <summary>
        /// Blanks column 11, the hidden record number, in rows 1 to Fnd_Lst. Row 0 is the header
        /// row.
        /// </summary>
        private void ClearLineRef()
        {
            int L;
            int LastRw = GridManager.Fnd_Lst(Grid1);

            for (L = 1; L <= LastRw; L++)
            {
                Grid1.set_TextMatrix(L, 11, ""); //Clean up the hidden column RecordNumber
            }
        }

        /// <summary>
        /// Returns true on the first row whose cell in searchCol equals searchItem exactly, with
        /// case counted. If Fnd_Lst returns less than 1 the loop does not run and the result is
        /// false.
        /// </summary>
        private bool ScheduleEmailOrFaxExistsInGrid(string searchItem, int searchCol)
        {
            bool retVal = false;

            int L;
            int LastRw = GridManager.Fnd_Lst(Grid1);

            for (L = 1; L <= LastRw; L++)
            {
                string emailOrFax = Grid1.get_TextMatrix(L, searchCol);
                if (emailOrFax == searchItem)
                {
                    retVal = true;
                    break;
                }
            }

            return retVal;
        }

        /// <summary>
        /// Rebuilds both lists from scratch, keyed by the row's record number in column 11. Rows
        /// without a record number are skipped. Email comes from column 5 and fax from column 7,
        /// each added only when non-empty.
        /// </summary>
        private void BuildDisplayedEmailFaxDictionaries()
        {
            _DisplayedEmailList.Clear();
            _DisplayedFaxList.Clear();

            int L;
            int LastRw = GridManager.Fnd_Lst(Grid1);

            for (L = 1; L <= LastRw; L++)
            {
                string recNum = Grid1.get_TextMatrix(L, 11);

                if (recNum.Length > 0)
                {
                    string email = Grid1.get_TextMatrix(L, 5);
                    string fax = Grid1.get_TextMatrix(L, 7);
                    if (email.Length > 0)
                    {
                        _DisplayedEmailList.Add(recNum, email);
                    }
                    if (fax.Length > 0)
                    {
                        _DisplayedFaxList.Add(recNum, fax);
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Text1_Enter and Text1_Leave test for this placeholder by comparing lowercase text with
        /// "phone# search", so any change to the text must keep that match.
        /// </summary>
        private void ResetPhoneSearch()
        {
            Text1[74].Text = "Phone# search";
            Text1[74].Font = new Font(Text1[74].Font.Name, Text1[74].Font.Size, FontStyle.Italic);
            Text1[74].ForeColor = Color.FromKnownColor(KnownColor.GrayText);
        }

        private void btnContact_Click(System.Object sender, EventArgs eventArgs)
        {
            // WndTbl tells the Lookup dialog which table to search. The chosen record number comes
            // back in DlgTxt, and only a non-empty value switches records.
            GlobalConstants.WndTbl = "clncnt";
            using (Forms.Common.Lookup frm = new Forms.Common.Lookup())
            {
                frm.ShowDialog(this);
            }

            if (GlobalConstants.DlgTxt.Length > 0)
            {
                // Uses the same Cancel, Yes and No handling as the phone search in Text1_Leave
                // before the chosen record is shown.
                int z = FormManager.Frm_Ext_Msg(IsRecordChanged());

                switch (z)
                {
                    case ExtMsg.MSGBOX_CANCEL:
                        return;
                    case ExtMsg.MSGBOX_YES:
                        Mnu_Save_Click(this.Mnu_Save, eventArgs);
                        if (IsRecordChanged() != 0)
                        {
                            return;
                        }
                        break;
                    case ExtMsg.MSGBOX_NO:
                        Changes = 0;
                        _udfMan.Changes = false;
                        Mnu_New_Click(this.Mnu_New, eventArgs);
                        break;
                }
                Text1[0].Text = GlobalConstants.DlgTxt;
                decimal RcdNum = GlobalConstants.DlgTxt.Str_Num_Val();
                using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    Dsp_Rcd(connection, RcdNum);
                }
                // After loading, Frm_Nxt_Tab is called on the form, as the phone search also does.
                FormManager.Frm_Nxt_Tab(this);
            }
        }

        private void lnkWhatIsVault_MouseEnter(System.Object sender, EventArgs e)
        {
            // Bold on hover and regular on leave make the label act like a highlighted link.
            lnkWhatIsVault.Font = new Font(lnkWhatIsVault.Font.FontFamily, lnkWhatIsVault.Font.Size, FontStyle.Bold);
        }

        private void lnkWhatIsVault_MouseLeave(System.Object sender, EventArgs e)
        {
            lnkWhatIsVault.Font = new Font(lnkWhatIsVault.Font.FontFamily, lnkWhatIsVault.Font.Size, FontStyle.Regular);
        }

        private void lnkWhatIsVault_LinkClicked(System.Object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The help manager is built for this product's help system and edition and is disposed
            // once ShowHelp returns.
            using (ZalriRix.HelpViewer.HelpManager help = new ZalriRix.HelpViewer.HelpManager(
                                    GateKeeper.GetProductHelpSystem(),
                                    GateKeeper.GetProductEdition()))
            {
                help.ShowHelp(635);
            }
        }
    }
}
