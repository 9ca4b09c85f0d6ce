/*
 * Menu commands and field event handlers for a Request for Proposal entry form. Work is split
 * between the header fields (Text1, ReqPrpCmb), a line grid (Grid1) edited through the overlay
 * text box Text2, custom field data (_udfMan) and attachments (_dropMan). Handlers share the
 * form-level Changes flag, with -1 meaning edited; LstFcs, EntDta and several GlobalConstants
 * values are also shared between calls. Commands that replace the shown record (New, Print,
 * Recall) first resolve unsaved edits through Frm_Ext_Msg. Answering Yes runs Mnu_Save_Click and
 * continues only if IsRecordChanged then returns 0. Mnu_Save_Click validates and writes the
 * header, lines, routing, attachments and custom fields in one transaction, then calls
 * Mnu_New_Click.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using NorveTor.SQL;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.ImportInterfaceServices.QueryLoader;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.StringUtilities;

namespace ZalriRix.MasterBuilder.Forms.ProjectManagement
{
	internal partial class Frm6_11_1 : VbxForm
	{

		/// <summary>
		/// Cancel aborts and No discards the edits; Yes saves first and stops if the record still
		/// reports changes, because the save was refused or failed. After that the grid,
		/// attachments, custom fields, history menus and the per-record cached lookup state are all
		/// reset.
		/// </summary>
		private void New_Rcd()
		{
			DialogResult Mbr = default(DialogResult);
			Mbr = (DialogResult)FormManager.Frm_Ext_Msg(IsRecordChanged());
			if (Mbr == DialogResult.Cancel)
			{
				return;
			}
			if (Mbr == DialogResult.Yes)
			{
				Mnu_Save_Click(Mnu_Save, new EventArgs());
				if (IsRecordChanged() != 0)
				{
					return;
				}
			}
			// Redraw stays off while the form and grid are cleared, so the grid repaints once when
			// it is turned back on.
			Grid1.Redraw = false;
			FormManager.Frm_Clr_Frm(this, ref Changes);
			_dropMan.ClearAll();
			GridManager.Grd_Clr_New(Btn_Gtx[1], Grid1);
			Grid1.Redraw = true;
			headerHistories = new List<FieldChange>();
			Mnu_ViewFieldHistory.Checked = false;
			Mnu_ViewRecordHistory.Enabled = false;
			Mnu_ViewFieldHistory.Enabled = false;
			IsShowingFieldHistory = false;
			sortedEditableGridWithLineNum = false;
			ImportantNotes.Visible = false;
			// Fresh ten-element arrays drop the taxability values loaded for the previous record.
			TaxDistrictCostTypeTaxable = new string[10];
			JobCostTypeTaxable = new string[10];

			// Custom field data is cleared before SetUDFDefaults runs, so the defaults land on an
			// empty set; a bolted entry screen is reopened for the new record.
			_udfMan.ClearData();
			RefreshCustomFields();
			FormManager.SetUDFDefaults(_udfMan);
			if (_udfMan.IsBoltedEntryScreen)
			{
				ShowCustomFieldsScreen(true, true);
			}

			// A blank record has nothing to cut or delete, but a copied record can still be pasted
			// into it.
			mbToolBar1.SetCommandButtonEnablement("btnCut", false);
			Mnu_Delete.Enabled = false;
			mbToolBar1.SetCommandButtonEnablement("btnPaste", true);
			Mnu_Paste.Enabled = true;
			Mnu_Template.Enabled = true;
			LckEdt = 0;
			RouGrd = "";
			RouGrdChg = 0;
			GlobalConstants.JobAct = "";
			GlobalConstants.WndSql = "";
			GlobalConstants.WndSrc = 0;
			Part = "";
			CostCd = "";
			CostTy = "";
			DftCode = "";
			DftType = "";
			EntDta = "";

			Btn_View[3].Enabled = false;
			Mnu_RFPtoPO.Enabled = false;
			Btn_View[4].Enabled = false;
			Mnu_RFPtoSubcon.Enabled = false;
			// After a plain New, Print no longer falls back to the number of the last saved
			// record.
			lastNewRecordNumber = 0;

			// When Frm6_12 is open, its Text1[1] value seeds Text1[3] here, and Get_Job_Dft loads
			// defaults from that value.
			if (FormManager.Frm_Is_Opn("Frm6_12") == true)
			{
				Text1[3].Text = Frm6_12.DefInstance.Text1[1].Text;
				Get_Job_Dft();
			}
			// Changes is cleared last, so the defaults filled in above do not count as user edits.
			Changes = 0;
			_udfMan.Changes = false;
		}

		

		public void Mnu_Notes_Click(System.Object eventSender, System.EventArgs eventArgs)
		{

			// The note text is captured before editing and passed to DisplayImportantNote unless
			// the important-notes popup is turned off.
			string SavNte = Text1[33].Text;
			FormManager.Frm_Edt_Nte(Text1[33], ref Changes);
			if (GlobalConstants.HideImportantNotesPopUpOnSave == false)
			{
				DisplayImportantNote(SavNte);
			}
			else
			{
				ImportantNotes.Visible = false;
			}

		}

		public void Mnu_Paste_Click(System.Object eventSender, System.EventArgs eventArgs)
		{

			// Pasting copied text can change the fields that taxability depends on, so both
			// taxability lookups are rerun. Attachments are then re-owned by the pasted Text1[3],
			// Text1[0] and Text1[1] values.
			FormManager.Frm_Pst_Txt(ThsFle, ref Changes, this, CpyTxt, ref EntDta);
			Check1[2].CheckState = CheckState.Unchecked;

			using (Connection cnn = DatabaseConnection.singleton.Database.CreateConnection())
			{
				GetTaxDistrictCostTypeTaxability(cnn);
				GetJobCostTypeTaxability(cnn);
			}

			_dropMan.UpdateParentOwner(ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[3].Text), ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text), Text1[1].Text.Trim());

			// Values are copied from _copyUDMan only for fields whose TableDotField also exists on
			// this form; Find takes the first match, and unmatched fields keep their current
			// value.
			foreach (UDFObject udfColumn in _copyUDMan.UDFData)
			{
				UDFObject udfRow = _udfMan.UDFData.Find(i => i.TableDotField == udfColumn.TableDotField);
				if (udfRow != null)
					udfRow.Value = udfColumn.Value;
			}
			_udfMan.UpdateParentRecord(ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text));
			if (_udfMan.IsBoltedEntryScreen && _udfMan.UDFData.Count > 0)
			{
				ShowCustomFieldsScreen(true, false);
			}
		}

		public void Mnu_Pop_Click(System.Object eventSender, System.EventArgs eventArgs)
		{

			Grid1.Refresh();
			// The position of the sender in Mnu_Pop selects the action. Index 0 opens the window
			// lookup with WndSql cleared, 1 sends an F6 keystroke and 2 runs the pick list. Any
			// other index, including -1 for an unknown sender, goes to Grd_Btn.
			int Index = Array.IndexOf(Mnu_Pop, eventSender);
			switch(Index) {
				case 0 : 
					GlobalConstants.WndSql = "";
					GridManager.Grd_Wnd(Grid1, Text2, ref Changes);
					break;
				case 1 : 
					SendKeys.Send("{F6}");
					EntDta = Grid1.CtlText;
					break;
				case 2 : 
					using (Connection cnn = DatabaseConnection.singleton.Database.CreateConnection())
					{
						Pick_List(cnn);
					}
					break;
				// For these four indexes Clc_Ttl recomputes the totals afterwards. They call the
				// Grd_Btn overload without the sortedEditableGridWithLineNum flag.
				case 4 :
				case 6 :
				case 9 :
				case 10 :
					GridManager.Grd_Btn(Grid1, Array.IndexOf(Mnu_Pop, eventSender), ref Changes, Text2, Btn_Gtx[1]);
					EntDta = Grid1.CtlText;
					Clc_Ttl();
					break;
				default:
					GridManager.Grd_Btn(Grid1, Array.IndexOf(Mnu_Pop, eventSender), ref Changes, Text2, Btn_Gtx[1], ref sortedEditableGridWithLineNum);
					EntDta = Grid1.CtlText;
					break;
			}
			// Every branch ends here, so focus is returned through TextPop, Text2 and the grid.
			GridManager.Grd_Pop_Fcs(TextPop, Text2, Grid1);

		}

		public void Mnu_Print_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// The record number is read before the save prompt, because the save path ends by
			// calling Mnu_New_Click.
			string recText = Text1[0].Text;

			DialogResult Msr = (DialogResult)FormManager.Frm_Ext_Msg(IsRecordChanged());
			if (Msr == DialogResult.Cancel)
			{
				return;
			}
			if (Msr == DialogResult.Yes)
			{
				Mnu_Save_Click(Mnu_Save, eventArgs);
				if (IsRecordChanged() != 0)
				{
					return;
				}
				// For a new record the number assigned by the save is used instead. For example,
				// Yes on an unsaved new record saved as 125 gives PrtRecNum "reqprp.recnum,125".
				if (MBString.Str_Num_Val(recText) == 0) { recText = lastNewRecordNumber.ToString(); }
			}
			GlobalConstants.PrtRecNum = "reqprp.recnum," + recText;
			// The three report menu values 6, 11 and 1 match the M6M11M1 key this form uses for
			// templates.
			GlobalConstants.RptMn1 = 6;
			GlobalConstants.RptMn2 = 11;
			GlobalConstants.RptMn3 = 1;
			FormManager.Frm_Shw_Frm(ReportPrinting.DefInstance, 1); 

		}

		public void Mnu_Recall_Click(System.Object eventSender, System.EventArgs eventArgs)
		{

			DialogResult Msr = (DialogResult)FormManager.Frm_Ext_Msg(IsRecordChanged());
			if (Msr == DialogResult.Cancel)
			{
				return;
			}
			if (Msr == DialogResult.Yes)
			{
				Mnu_Save_Click(Mnu_Save, eventArgs);
				if (IsRecordChanged() != 0)
				{
					return;
				}
			}
			using (Connection cnn = DatabaseConnection.singleton.Database.CreateConnection())
			{
				// Frm_Lst_Rcd receives LstRcd by reference and returns the record number that
				// Dsp_Rcd then loads.
				Dsp_Rcd(cnn, FormManager.Frm_Lst_Rcd(ref LstRcd, this));
			}
			FormManager.Frm_Nxt_Tab(this); 

		}

		public void Mnu_RFPtoPO_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// The RFP-to-PO, RFP-to-subcontract and routing menu items reuse Btn_View_Click with
			// the matching button, so menu and button share one path.
			Btn_View_Click(Btn_View[3], eventArgs);
		}
		
		private void Mnu_RFPtoSubcon_Click(object sender, System.EventArgs eventArgs)
		{
			Btn_View_Click(Btn_View[4], eventArgs);
		}
		
		public void Mnu_Routing_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			Btn_View_Click(Btn_View[2], eventArgs);
		}

		public void Mnu_Save_Click(System.Object eventSender, System.EventArgs eventArgs)
		{

			string strInsertedQueryId = string.Empty;
			string TmQue = "";
			decimal RsvRec = 0;
			// Cleared on entry so it is nonzero only after a successful save of a new record.
			lastNewRecordNumber = 0;


			// A true result from the security check stops the save before any validation.
			if (MessageStrings.Sec_Msg(GlobalConstants.CurUsr, FrmSave))
			{
				return;
			}
			if (IsRecordChanged() == -1)
			{
				// For a new record the empty Text1[0] gives num 0; that value selects the
				// new-record branch at the end.
				decimal num = ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text);
				GlobalConstants.JobAct = ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[3].Text).ToString();
				Clc_Ttl();
				// An existing record with Check1[2] checked and LckEdt at 1 is refused with
				// standard message 32.
				if (num > 0 && Check1[2].CheckState == CheckState.Checked && LckEdt == 1)
				{
					int Msr = 0;
					MessageStrings.Std_Msg(32, ref Msr, "");
					return;
				}
				if (FormManager.Frm_Vfy_Txt(this, num) == 0)
				{
					return;
				}
				if (DBFunctions.Dbs_Grd_Vld(Grid1, 0, false) != 0)
				{
					return;
				}

				string missingUdfFieldTable = string.Empty;

				// Custom field data is loaded on demand, so the validation below sees the record's
				// fields even if the screen was never opened.
				if (_udfMan.UDFData.Count == 0)
				{
					_udfMan.Populate(ThsFle, ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text));
				}

				if (_udfMan.UDFData.Count > 0)
				{
					// A visible custom fields control is verified in place and focus then returns
					// to the form. Otherwise the entries are checked from data, and on failure the
					// custom fields screen opens flagged with HasInvalidEntry.
					if (customFields != null && customFields.Visible == true)
					{
						customFields.Focus();
						//Need to validate CustomFields control
						if (FormManager.Frm_Vfy_Txt(customFields, num) == 0)
							return;
						//Focus Restore
						this.Focus();
					}
					else if (!FormManager.IsValidCustomFieldEntries(_udfMan))
					{
						UserDefinedFields.DefInstance.HasInvalidEntry = true;
						ShowCustomFieldsScreen(false, true);
						return;
					}					
				}

				// The name of the missing required field goes either to the visible bolted
				// control, which focuses it, or to the UserDefinedFields screen.
				if (!FormManager.HasUDFRequiredFields(_udfMan, num, out missingUdfFieldTable))
				{
					if ((_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible == true))
					{
						customFields.MissingTableDotField = missingUdfFieldTable;
						customFields.Focus();
						customFields.SetFocusToMissingRequiredField();
					}	
					else
					{
						UserDefinedFields.DefInstance.MissingTableDotField = missingUdfFieldTable;
						ShowCustomFieldsScreen(false, true);
					}
					return;
				}
				using (Connection cnn = DatabaseConnection.singleton.Database.CreateConnection())
				{
					try
					{
						using (Transaction transaction = cnn.BeginTransaction())
						{

							string insertedQueryId = string.Empty;
							// Dbs_Sav_Frm writes the header and returns its record number. The
							// insertedQueryId it outputs becomes the _idref key for the grid lines
							// and the custom field save. Returning on 0 leaves the using block
							// without Commit.
							RsvRec = DBFunctions.Dbs_Sav_Frm(transaction, ref LstRcd, ThsFle, this, strInsertedQueryId, out insertedQueryId);
							if (RsvRec == 0)
							{
								return;
							}

							Dictionary<string, string> ownerInfo = new Dictionary<string, string>();
							ownerInfo.Add("_idref", insertedQueryId);
							ownerInfo.Add("recnum", RsvRec.ToString());

							DBFunctions.SaveGrid(transaction, "rqprln", Grid1, ownerInfo);

							// Routing rows are saved when RouGrd holds text or RouGrdChg is -1.
							// They are keyed by rourec (the saved record) and routbl (ThsFle).
							if (RouGrd != "" | RouGrdChg == -1)
							{
								TmQue = "routin.routto,routin.dscrpt,routin.sentdt,routin.needdt,routin.retdte,routin.ntetxt,routin._idnum";
								// The dictionary is cleared so the routing rows do not also
								// receive the grid-line keys _idref and recnum.
								ownerInfo.Clear();
								ownerInfo.Add("rourec", RsvRec.ToString());
								ownerInfo.Add("routbl", ThsFle);
								DBFunctions.SaveGridFromString(transaction, "routin", TmQue, RouGrd, ownerInfo);
								
							}

							// Attachments and custom fields are repointed to the saved record
							// number before their saves, so a new record's rows carry its assigned
							// number.
							_dropMan.UpdateAttachments(ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[3].Text), RsvRec);
							_dropMan.Save(transaction);

							_udfMan.UpdateParentRecord(RsvRec);
							_udfMan.Save(transaction, insertedQueryId);
							transaction.Commit();
						}

					}
					catch (NorveTor.SQL.Exceptions.SQLException ex)
					{
						Sage.Diagnostics.Log.Exception(ex, "","");
						MessageStrings.ShowSQLErrorMessage(ex.Message);
						return;
					}

				}
				// When AssNew is -1, the assigned record number is reported through
				// Dbs_Sav_Frm_AssNewMsg.
				if (GlobalConstants.AssNew == -1)
				{
					DBFunctions.Dbs_Sav_Frm_AssNewMsg(RsvRec);
				}
				// Change flags are cleared before Mnu_New_Click, so the just-saved data does not
				// count as unsaved.
				Changes = 0;
				_udfMan.Changes = false;
				Mnu_New_Click(Mnu_New, eventArgs);
				// For a new record, focus moves to Text1[3] and the assigned number is kept for
				// Mnu_Print_Click.
				if (num == 0)
				{
					FormManager.Frm_Set_Fcs(Text1[3]);
					lastNewRecordNumber = RsvRec;
				}
			}

		}

		public void Mnu_SaveTmpl_Click(System.Object eventSender, System.EventArgs eventArgs)
		{

			// The form's fields and custom field values are saved under the key M6M11M1, the same
			// key Mnu_Template_Click loads from.
			FormManager.Frm_Sve_Tmp(this, "M6M11M1", _udfMan);

		}

		public void Mnu_Template_Click(System.Object eventSender, System.EventArgs eventArgs)
		{

			GlobalConstants.TmpltFrm = "M6M11M1";
			FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Common.Templates.DefInstance, 1);
			// A non-empty DlgTxt means a template was chosen. Loading it is followed by the same
			// taxability, note, custom field and attachment refresh that pasting does.
			if (GlobalConstants.DlgTxt != "")
			{
				FormManager.Frm_Lod_Tmp(this, "M6M11M1", GlobalConstants.DlgTxt, ref Changes, ref EntDta, _udfMan);

				using (Connection cnn = DatabaseConnection.singleton.Database.CreateConnection())
				{
					GetTaxDistrictCostTypeTaxability(cnn);
					GetJobCostTypeTaxability(cnn);
				}

				DisplayImportantNote("");
				if (_udfMan.IsBoltedEntryScreen && _udfMan.UDFData.Count > 0)
				{
					ShowCustomFieldsScreen(true, false);
				}
					
				_dropMan.UpdateParentOwner(ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[3].Text), ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text), Text1[1].Text.Trim());
			}
			// The Template menu is disabled once NumTmpl reports no templates.
			if (GlobalConstants.NumTmpl == 0)
			{
				Mnu_Template.Enabled = false;
			}

		}

		public void Mnu_Undo_Click(System.Object eventSender, System.EventArgs eventArgs)
		{

			// When the grid editor has focus, the undo is handled by Grd_Ctl; any other control
			// receives a Ctrl+Z keystroke.
			if (ActiveControl.Name.ToUpper() == "TEXT2")
			{
				GridManager.Grd_Ctl(Grid1, Text2, 90, 2);
			}
			else
			{
				SendKeys.Send("^Z");
			}

		}

		private void ReqPrpCmb_Click(System.Object eventSender, System.EventArgs eventArgs)
		{

			// Any click or selection change in a ReqPrpCmb combo marks the record as changed.
			Changes = -1;

		}
		
		private void ReqPrpCmb_SelectedIndexChanged(System.Object eventSender, System.EventArgs eventArgs)
		{
			ReqPrpCmb_Click(eventSender, eventArgs);
		}
		
		private void ReqPrpCmb_KeyDown(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
		{

			int KeyCode = (int) eventArgs.KeyCode;

			// In field history mode every key is swallowed, and F12 on a combo with history opens
			// that field's history. In security mode every key except F7 is swallowed, and the
			// indicator is refreshed after Frm_Cmb_Dwn.
			if (IsShowingFieldHistory)
			{
				if (((VbxComboBox)eventSender).HasChangeHistory && eventArgs.KeyCode == Keys.F12)
				{
					VbxComboBox ctrl = (VbxComboBox)eventSender;
					RecordHistory.ShowFieldHistory(headerHistories, ctrl.DataField, "Request for Proposal", Text1[0].Text, this);
				}
				eventArgs.Handled = true;
				return;
			}

			if (IsShowingSecurity && eventArgs.KeyCode != Keys.F7)
			{
				eventArgs.Handled = true;
				return;
			}

			FormManager.Frm_Cmb_Dwn(ReqPrpCmb[Array.IndexOf(ReqPrpCmb, eventSender)], ref KeyCode);

			if (IsShowingSecurity)
			{
				FormManager.UpdateSecurityIndicator(ReqPrpCmb[Array.IndexOf(ReqPrpCmb, eventSender)]);
			}
		}

		private void ReqPrpCmb_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
		{

			int KeyAscii = eventArgs.KeyChar;
			FormManager.Frm_Cmb_Prs(ref KeyAscii);
			// Frm_Cmb_Prs may rewrite the key; 0 means it is suppressed.
			if (KeyAscii == 0)
			{
				eventArgs.Handled = true;
			}
			eventArgs.KeyChar = Convert.ToChar(KeyAscii);

		}

		private void ReqPrpCmb_Enter(System.Object eventSender, System.EventArgs eventArgs)
		{

			// Entering a combo hands it to Frm_Cmb_Gfc.
			FormManager.Frm_Cmb_Gfc(ReqPrpCmb[Array.IndexOf(ReqPrpCmb, eventSender)]);

		}

		

		private void Text1_Enter(System.Object eventSender, System.EventArgs eventArgs)
		{
			string PrpNum = "";



			// Resetting LstFcs lets Text1_Leave run its field logic for this visit.
			LstFcs = 0;


			FormManager.Frm_Txt_Gfc(ref Changes, Text1[Array.IndexOf(Text1, eventSender)]);

			// The proposal number is defaulted only for a new record with field 1 empty and on the
			// window background colour, and only once a job is entered in Text1[3]. The default is
			// built from the job and Text1[8].
			if (Text1[Array.IndexOf(Text1, eventSender)].BackColor.Equals(SystemColors.Window) && Text1[0].Text.Trim() == "" && Array.IndexOf(Text1, eventSender) == 1 && Text1[1].Text == "" && Text1[3].Text != "")
				{
				PrpNum = FormManager.RfpRfiNumberDefault(Text1[1].DataField, Text1[3].Text, Text1[8].Text);
				if (PrpNum.Length > 0)
				{
					FormManager.Frm_Dft_Txt(Text1[1], PrpNum);
					Changes = -1;
				}
				}


		}

		


		private void Text1_KeyDown(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
		{

			int KeyCode = (int) eventArgs.KeyCode;
			// Modifier bits in Keys start at 0x10000, so the quotient is 1 for Shift, 2 for
			// Control and 4 for Alt; Ctrl+Shift gives 3.
			int Shift = (int) eventArgs.KeyData / 0x10000;

			if (IsShowingFieldHistory)
			{
				if (((VbxTextBox)eventSender).HasChangeHistory && eventArgs.KeyCode == Keys.F12)
				{
					VbxTextBox ctrl = (VbxTextBox)eventSender;
					RecordHistory.ShowFieldHistory(headerHistories, ctrl.DataField, "Request for Proposal", Text1[0].Text, this);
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

			// After F7 on field 10, the zip requirement is recomputed and the label of Text1[11]
			// is resized to match.
			if (eventArgs.KeyCode ==  Keys.F7)
			{
				if (Array.IndexOf(Text1, eventSender) == 10)
				{
					isZipCodeRequired = FormManager.IsZipCodeRequired(Text1[10]);
					FormManager.ResizeLabelForZipCodeTextBoxForCanada(Text1[11], Text1[10], isZipCodeRequired);
				}
			}

			if (IsShowingSecurity)
			{
				FormManager.UpdateSecurityIndicator(Text1[Array.IndexOf(Text1, eventSender)]);
			}

		}

		private void Text1_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
		{

			int KeyAscii = eventArgs.KeyChar;
			// Frm_Txt_Lng may replace or cancel the key; 0 marks it handled.
			FormManager.Frm_Txt_Lng(ref Changes, ref KeyAscii, Text1[Array.IndexOf(Text1, eventSender)]);
			if (KeyAscii == 0)
			{
				eventArgs.Handled = true;
			}
			eventArgs.KeyChar = Convert.ToChar(KeyAscii);

		}

		private void Text1_Leave(System.Object eventSender, System.EventArgs eventArgs)
		{

			decimal RsvRec = 0;
			int Msr = 0;

			// LstFcs -1 skips one leave and resets itself, so the field logic is bypassed once.
			if (LstFcs == -1)
			{
				LstFcs = 0;
				return;
			}

			if (LstFcs == 0)
			{
				using (Connection cnn = DatabaseConnection.singleton.Database.CreateConnection())
				{
					if (!(Form.ActiveForm == null))
					{
						// Lookups run only when the field's form is the active window, not when
						// focus leaves for another form. Field 8 refreshes JobAct from the job
						// before Frm_Txt_Lfc runs.
						if (Text1[Array.IndexOf(Text1, eventSender)].FindForm().Text == Form.ActiveForm.Text)
						{
							if (Array.IndexOf(Text1, eventSender) == 8)
							{
								GlobalConstants.JobAct = ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[3].Text).ToString();
							}
						}
					}
					Msr = FormManager.Frm_Txt_Lfc(Text1[Array.IndexOf(Text1, eventSender)]);
					if (!(Form.ActiveForm == null))
					{
						if (Text1[Array.IndexOf(Text1, eventSender)].FindForm().Text == Form.ActiveForm.Text)
						{
							// After leaving a field: field 0 loads that record, 3 loads job
							// defaults, 22 runs Get_Vnd_Dft and 27 reloads tax district
							// taxability.
							switch (Array.IndexOf(Text1, eventSender))
							{
								case 0:
									if (Text1[0].Text != "")
									{
										RsvRec = ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text);
										Dsp_Rcd(cnn, RsvRec);
									}
									break;
								case 3:
									Get_Job_Dft();
									break;
								case 22:
									Get_Vnd_Dft();
									break;
								case 27:
									GetTaxDistrictCostTypeTaxability(cnn);
									break;
							}
						}
					}
				}
			}

		}

		private void Text2_TextChanged(System.Object eventSender, System.EventArgs eventArgs)
		{

			// Text2 is the in-place editor for Grid1; its text is pushed to the grid as it
			// changes.
			GridManager.Grd_Tbc(Grid1, Text2);

		}

		private void Text2_Enter(System.Object eventSender, System.EventArgs eventArgs)
		{

			GridManager.Grd_Fcs(Grid1, Text2);

		}

		private void Text2_KeyDown(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
		{

			int KeyCode = (int) eventArgs.KeyCode;
			// F8 opens the pick list only when a single cell is selected. With a range selected,
			// F8 and all other keys go to Grt_Dwn.
			if (KeyCode == (int) Keys.F8 && Grid1.Col == Grid1.ColSel && Grid1.Row == Grid1.RowSel)
			{
				using (Connection cnn = DatabaseConnection.singleton.Database.CreateConnection())
				{
					Pick_List(cnn);
				}
			}
			else
			{
				GridManager.Grt_Dwn(Grid1, Text2, KeyCode, ref Changes);
			}
		}

		private void Text2_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
		{

			using (Connection cnn = DatabaseConnection.singleton.Database.CreateConnection())
			{

				int KeyAscii = eventArgs.KeyChar;
				// Grd_Prt needs a connection, so one is opened for each keypress in the grid
				// editor.
				GridManager.Grd_Prt(cnn, Grid1, Text2, ref Changes, ref KeyAscii);
				if (KeyAscii == 0)
				{
					eventArgs.Handled = true;
				}
				eventArgs.KeyChar = Convert.ToChar(KeyAscii);
			}
		}

		private void Text2_Leave(System.Object eventSender, System.EventArgs eventArgs)
		{

			if (!(Form.ActiveForm == null))
			{
				// The cell-leave handlers run only while this form is active; the editor is always
				// finished and hidden afterwards.
				if (this.Text == Form.ActiveForm.Text)
				{
					Grid1_LeaveCellSpecial(Grid1, eventArgs);
					Grid1_LeaveCell(Grid1, eventArgs);
				}
			}
			GridManager.Grt_Lfc(Text2, Grid1, Btn_Gtx[1]);
			Text2.Visible = false;

		}

		private void Text2_MouseDown(System.Object eventSender, System.Windows.Forms.MouseEventArgs eventArgs)
		{

			// MouseButtons values start at 0x100000, so left, right and middle give 1, 2 and 4.
			int Button = (int) eventArgs.Button / 0x100000;
			GridManager.Grt_Mse_Dwn(Button, Mnu_PopUp, Text2, Grid1, this, string.Empty, ref TextPop);

		}

		private void Pick_List(Connection connection)
		{
			decimal rsvTql = 0;
			int PckOpt = 0;
			int Mtc = 0;
			int Frt = 0;
			int Bfr = 0;

			string OvrTyp = string.Empty;
			string OvrVal = string.Empty;
			string OvrOfs = string.Empty;
			string OvrFmt = string.Empty;
			string OvrDft = string.Empty;
			int Fld = 0;
			int FstVal = 0;
			int AddNew = 0;
			string FldLst = string.Empty;

			// Only columns flagged as pick lists open the Lookup dialog over tkfprt. Pck_Prt then
			// fills the grid from the chosen DlgTxt, and the editor moves to the new position.
			if (Grid1.Picklist)
			{
				GlobalConstants.WndSql = "";
				// Pairs of grid column and field name, for example column 2 receives prtnme and
				// column 9 receives csttyp.
				FldLst = "2,prtnme,3,alpnum,4,prtunt,6,prtcst,8,cstcde,9,csttyp";
				// Fld is -1 when Mnu_ManfactDetails is checked; the override arguments stay empty
				// or 0.
				Fld = Mnu_ManfactDetails.Checked == true ? -1 : 0;
				GlobalConstants.WndTbl = "tkfprt";
				GlobalConstants.PckLst = -1;
				using (Lookup lookupForm = new Lookup())
				{
					lookupForm.ShowDialog(this);
				}
				AddNew = 1;
				GridManager.Pck_Prt(connection, GlobalConstants.DlgTxt, Grid1, FldLst, FstVal, OvrFmt, OvrDft, OvrOfs, OvrVal, OvrTyp, Bfr, Mtc, Frt, AddNew, PckOpt, rsvTql, Fld,ref Changes);
				GridManager.Grt_Mve_Pos(Btn_Gtx[1], Grid1, Text2);
			}
		}
	}
}
