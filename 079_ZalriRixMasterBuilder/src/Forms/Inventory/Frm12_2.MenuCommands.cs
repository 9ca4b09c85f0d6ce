/*
 * Menu and input handlers for the Frm12_2 form, which opens the equipment and job cost subforms,
 * toggles settings saved in MscTbl, resets, pastes or loads templates into the record, runs grid
 * popup commands and keeps the grid totals current. Exit, print, recall and new-record share one
 * guard: Frm_Ext_Msg returns 2 to abort, or 6 to save first and abort if the record is still
 * changed. Most handlers read and write the shared Changes flag and EntDta buffer, and several
 * pass values to other forms through GlobalConstants. Each path that replaces the record sets the
 * posting period again, from the date when status is 4 and Text1[11] has text, otherwise from the
 * company default.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Converters;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.Forms.FormUtilities;
using ZalriRix.MasterBuilder.Forms.ProjectManagement;
using ZalriRix.MasterBuilder.Posting;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.NumberUtilities;
using ZalriRix.StringUtilities;

using NorveTor.SQL;
using ZalriRix.ORM;

namespace ZalriRix.MasterBuilder.Forms.Inventory
{
	partial class Frm12_2
		: VbxForm
	{
		/// <summary>
		/// With no record number yet (Text1[0] is zero), the form is checked and Lgr_Mak_Grd builds
		/// the equipment lines from the grid, with every input zeroed; InvEqp opens only when that
		/// call returns 0. A saved record instead needs the ledger reference in Text1[31] and opens
		/// a fresh EquipmentCosts form on it.
		/// </summary>
		public void Mnu_Equipment_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			int lEqtSym = 0;
			string lEqtTyp = String.Empty;
			string lXfrTyp = String.Empty;
			decimal lEqtMcd = 0;
			decimal lEqtCst = 0;
			decimal lEqtRte = 0;
			decimal lEqtPcs = 0;
			int lEqtSfx = 0;
			int lEqtNxt = 0;
			decimal lEqtUls = 0;
			// Ten slots are allocated for Lgr_Mak_Grd to fill by reference.
			decimal[] lEqtQtr = new decimal[10];
			
			// PmSave is set to this form's save permission before the ledger call and subform use
			// it.
			GlobalConstants.PmSave = FrmSave;
			
			if (MBString.Str_Num_Val(Text1[0].Text) == 0)
			{
				if (FormManager.Frm_Vfy_Txt(this, 0) == 0)
				{
					return;
				}
				
				if (LedgerProcessor.Lgr_Mak_Grd(lEqtNxt, 23, lEqtSym, ref lEqtRte, ref lEqtUls, ref lEqtPcs, ref lEqtCst, ref lEqtMcd, ref lXfrTyp, Grid1, ref lEqtTyp, lEqtSfx, ref lEqtQtr) == 0)
				{
					InvEqp.Tag = Text1[14].Text;
					// The total is shown only above 0.004 in magnitude, so a zero total leaves the
					// label as it was; 1234.5 shows as "1,234.50".
					if (Math.Abs((double)lEqtUls) > 0.004)
					{
						InvEqp.lbl_LgrTotal.Text = lEqtUls.ToString("###,###,##0.00");
					}
					// The flag is cleared so the subform can show its posting-date warning again.
					modblnPostingDateWarningDisplayed = false;
					FormManager.Frm_Shw_Frm(InvEqp, 0);
				}
			}
			else
			{
				// The ledger reference goes into Glb_LgrRec for the EquipmentCosts form; an empty
				// one gives standard message 30 and stops.
				GlobalConstants.Glb_LgrRec = Text1[31].Text;
				if (GlobalConstants.Glb_LgrRec == "")
				{
					int lErrMsg = 0;
					MessageStrings.Std_Msg(30, ref lErrMsg, "");
					return;
				}
				EquipmentCosts lEquipmentCosts = new EquipmentCosts();
				lEquipmentCosts.lbl_LgrTotal.Visible = false;
				lEquipmentCosts.Label1[13].Visible = false;
				FormManager.Frm_Shw_Frm(lEquipmentCosts, 1);
				// The form is closed and released as soon as Frm_Shw_Frm returns, so each menu
				// click builds a new instance.
				lEquipmentCosts.Close();
				lEquipmentCosts = null;
			}
		}
		
		public void Mnu_Exit_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// The shared save guard: 2 aborts; 6 saves, then aborts if the record is still
			// changed; any other value goes on to close without saving.
			int lRetVal = FormManager.Frm_Ext_Msg(IsRecordChanged());
			switch(lRetVal)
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
			}
			Close();
		}
		
		public void Mnu_Find_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// FndQry is -1 only while the Queries dialog is open, with this form's file name in
			// DlgTxt; it goes back to 0 once the dialog returns.
			GlobalConstants.FndQry = -1;
			GlobalConstants.DlgTxt = ThsFle;
			GlobalConstants.QGrdDrill = 1;
			FormManager.Frm_Shw_Frm(Queries.DefInstance, 1);
			GlobalConstants.FndQry = 0;
		}
		
		/// <summary>
		/// The three Go To menus reuse the view buttons, so their checks and behavior match those
		/// buttons exactly.
		/// </summary>
		public void Mnu_GoToPart_Click(System.Object eventSender, System.EventArgs eventArgs)
			{ Btn_View_Click(Btn_View[2], eventArgs); }
		
		public void Mnu_GoToTrans_Click(System.Object eventSender, System.EventArgs eventArgs)
			{ Btn_View_Click(Btn_View[1], eventArgs); }
		
		public void Mnu_Inventory_Click(System.Object eventSender, System.EventArgs eventArgs)
			{ Btn_View_Click(Btn_View[3], eventArgs); }
		
		/// <summary>
		/// Follows the same route as the equipment command but fills InvCst or JobCosts; the
		/// subform Tag carries Text1[14], Text1[2] and Text1[3] joined by tabs.
		/// </summary>
		public void Mnu_JobCost_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			int lEqtSym = 0;
			string lEqtTyp = String.Empty;
			string lXfrTyp = String.Empty;
			decimal lEqtMcd = 0;
			decimal lEqtCst = 0;
			decimal lEqtRte = 0;
			decimal lEqtPcs = 0;
			int lEqtSfx = 0;
			int lEqtNxt = 0;
			decimal lEqtUls = 0;
			decimal[] lEqtQtr = new decimal[10];
			
			GlobalConstants.PmSave = FrmSave;
			if (MBString.Str_Num_Val(Text1[0].Text) == 0)
			{
				if (FormManager.Frm_Vfy_Txt(this, 0) == 0)
				{
					return;
				}
				
				if (LedgerProcessor.Lgr_Mak_Grd(lEqtNxt, 23, lEqtSym, ref lEqtUls, ref lEqtCst, ref lEqtPcs, ref lEqtRte, ref lEqtMcd, ref lXfrTyp, Grid1, ref lEqtTyp, lEqtSfx, ref lEqtQtr) == 0)
				{
					// Tab-separated so the subform can split the three header values apart again.
					InvCst.Tag = Text1[14].Text + "\t" + Text1[2].Text + "\t" + Text1[3].Text;
					if (Math.Abs((double)lEqtUls) > 0.004)
					{
						InvCst.lbl_LgrTotal.Text = lEqtUls.ToString("###,###,##0.00");
					}
					modblnPostingDateWarningDisplayed = false;
					FormManager.Frm_Shw_Frm(InvCst, 0);
				}
			}
			else
			{
				GlobalConstants.Glb_LgrRec = Text1[31].Text;
				if (GlobalConstants.Glb_LgrRec == "")
				{
					int lErrMsg = 0;
					MessageStrings.Std_Msg(30, ref lErrMsg, "");
					return;
				}
				JobCosts lJobCosts = new JobCosts();
				lJobCosts.lbl_LgrTotal.Visible = false;
				lJobCosts.Label1[13].Visible = false;
				FormManager.Frm_Shw_Frm(lJobCosts, 1);
				lJobCosts.Close();
				lJobCosts = null;
			}
		}
		
		
		
		public void Mnu_Manufact_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			string lSQLQuiry = String.Empty;
			
			// The menu check is flipped first, and its new state is what gets written.
			Mnu_Manufact.Checked = !Mnu_Manufact.Checked;
			
			lSQLQuiry = "M12M2Manufact";
			// The key is padded to 150 characters and upper-cased before the lookup, so it matches
			// the stored form of the name column.
			lSQLQuiry = MBString.Str_Pad_Wrd(lSQLQuiry, 150, false);
			
			using (NorveTor.SQL.Connection conn = DatabaseConnection.singleton.Database.CreateConnection())
			{
				try
				{
					using (NorveTor.SQL.Transaction tran = conn.BeginTransaction())
					{
						// The checked state goes in as "True" or "False" text, and the transaction
						// is committed straight after the single update.
						MiddleMan.IsUpdatedRecord(tran,"MscTbl","dtalin", Mnu_Manufact.Checked.ToString(), lSQLQuiry.ToUpper(), "dtanme");
						tran.Commit();
					}
				}
				catch (NorveTor.SQL.Exceptions.SQLException ex)
				{
					// SQL failures are shown to the user instead of being thrown.
					MessageStrings.ShowSQLErrorMessage(ex.Message);
				}
			}
		}
		

		public void Mnu_New_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Routes through the toolbar New button so menu and toolbar run the same command code.
			FormManager.Frm_Set_Fcs((ToolStripButton)mbToolBar1.toolStrip_CommandButtons.Items["btnNew"]);
			Btn_Cmd_Click(mbToolBar1.toolStrip_CommandButtons.Items["btnNew"], eventArgs);

		}
		/// <summary>
		/// Guards unsaved changes, then puts the whole form back to a blank record. That covers the
		/// status list, menu and toolbar states, grid, subforms, posting period, cached job
		/// address, history and custom fields.
		/// </summary>
		private void New_Rcd()
		{

			int lRetVal = FormManager.Frm_Ext_Msg(IsRecordChanged());
			switch(lRetVal)
			{
				case 2 : 
					return; 
				case 6 : 
					Mnu_Save_Click(Mnu_Save, new EventArgs()); 
					if (IsRecordChanged() != 0)
					{
						return;
					} 
					break;
			}
			
			InvStatus[0].Enabled = true;
			// The status list is rebuilt with four fixed entries; the code numbers come from the
			// leading digit of each entry.
			InvStatus[0].Items.Clear();
			InvStatus[0].Items.Add("1 - Open");
			InvStatus[0].Items.Add("2 - Review");
			InvStatus[0].Items.Add("3 - Hold Stock");
			InvStatus[0].Items.Add("4 - Shipped");
			Mnu_Delete.Enabled = false;
            mbToolBar1.SetCommandButtonEnablement("btnCut", false);
            Mnu_Paste.Enabled = true;
            mbToolBar1.SetCommandButtonEnablement("btnPaste", true);
			Mnu_GoToTrans.Enabled = false;
			Btn_View[1].Enabled = false;
			Mnu_Template.Enabled = true;
			Mnu_Period.Enabled = true;
            mbToolBar1.SetCommandButtonEnablement("btnPeriod", true);
			Mnu_AuotCost.Enabled = true;
            mbToolBar1.SetCommandButtonEnablement("btnSaveAutoCost", true);
			// Redraw is off while the form and grid are cleared, so the grid repaints once at the
			// end.
			Grid1.Redraw = false;
			FormManager.Frm_Clr_Frm(this, ref Changes);
			_dropMan.ClearAll();
			ImportantNotes.Visible = false;
			GridManager.Grd_Clr_New(Btn_Gtx[1], Grid1);
			Grid1.Redraw = true;
			// The cost subforms exist only after they have been opened, so each one is cleared
			// only when present; clearing hasRetrievedDefaults makes it fetch its defaults again.
			if (InvCst != null)
			{
				InvCst.Tag = "";
				FormManager.Frm_Clr_Frm(InvCst, ref Changes);
                InvCst.Visible = false;
				InvCst.hasRetrievedDefaults = false;
			}
			if (InvEqp != null)
			{
				InvEqp.Tag = "";
				FormManager.Frm_Clr_Frm(InvEqp, ref Changes);
                InvEqp.Visible = false;
				InvEqp.hasRetrievedDefaults = false;
			}

			ClearPostingPeriodFields();

			using (NorveTor.SQL.Connection conn = DatabaseConnection.singleton.Database.CreateConnection())
			{
				if (MBString.Str_Num_Val(InvStatus[0].Text) == 4 && Text1[11].Text.Length > 0)
				{
					SetPeriodFromDate(conn);
				}
				else
				{
					SetPeriodToCompanyDefault(conn, true);
				}
			}
			// These cached job address values are what Text1_Enter fills into empty address
			// fields, so they must not carry over to the new record.
			JobAdd1 = "";
			JobAdd2 = "";
			JobCty = "";
			JobSte = "";
			JobZip = "";
			
			Part = "";
			Stock = "";
			PartLoc = "";
			EntDta = "";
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
			// When Frm6_12 is open, its Text1[1] value seeds Text1[2] of the new record.
			if (FormManager.Frm_Is_Opn("Frm6_12") == true)
			{
				Text1[2].Text = Frm6_12.DefInstance.Text1[1].Text;
			}
			// Reset last, so the steps above do not leave the fresh record marked as changed.
			Changes = 0;
			_udfMan.Changes = false;
			modblnPostingDateWarningDisplayed = false;
			
		}
		
		public void Mnu_Notes_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// The note as it stood before editing is kept so DisplayImportantNote can compare it
			// with the edited text.
			String importantNoteBeforeEdit = Text1[33].Text;
			FormManager.Frm_Edt_Nte(Text1[33], ref Changes);
			if (!GlobalConstants.HideImportantNotesPopUpOnSave)
			{
				DisplayImportantNote(importantNoteBeforeEdit);
			}
			else
			{
				ImportantNotes.Visible = false;
			}
		}
		public void Mnu_Paste_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Frm_Pst_Txt fills the form from the copied text in CpyTxt. The ledger reference in
			// Text1[31] is then cleared so the copy does not point at the source's ledger record.
			FormManager.Frm_Pst_Txt(ThsFle, ref Changes, this, CpyTxt, ref EntDta);
			Text1[31].Text = "";
			// Status 5 is not carried into a copy; it becomes 1 before the combo default is set.
			if (OrgSts == 5)
			{
				OrgSts = 1;
			}
			ListBoxManager.Lst_Dft_Cmb(1, InvStatus[0], OrgSts.ToString());
			Clc_Ttl();
			ClearPostingPeriodFields();

			using (NorveTor.SQL.Connection conn = DatabaseConnection.singleton.Database.CreateConnection())
			{
				if (MBString.Str_Num_Val(InvStatus[0].Text) == 4 && Text1[11].Text.Length > 0)
				{
					SetPeriodFromDate(conn);
				}
				else
				{
					SetPeriodToCompanyDefault(conn, true);
				}
			}

            //Update Drop File owner field
			_dropMan.UpdateParentOwner(MBString.Str_Num_Val(Text1[0].Text), MBString.Str_Num_Val(Text1[0].Text), Text1[1].Text.Trim());

			//Copy all custom fields from the copied record
			foreach (UDFObject udfColumn in _copyUDMan.UDFData)
			{
				// Custom field values are matched by TableDotField; a copied field with no match
				// on this form is skipped.
				UDFObject newField = _udfMan.UDFData.Find(i => i.TableDotField == udfColumn.TableDotField);
				
				if (newField != null)
				{
					newField.Value = udfColumn.Value;
				}
			}

            //update parent record on the new udf records
            _udfMan.UpdateParentRecord(MBString.Str_Num_Val(Text1[0].Text));
            if (_udfMan.IsBoltedEntryScreen && _udfMan.UDFData.Count > 0)
            {
                ShowCustomFieldsScreen(true, false);
            }
		}
		public void Mnu_Period_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			GlobalConstants.PmPrd = FrmPrd;
			FormManager.Frm_Act_Prd(this);
		}
		public void Mnu_Pop_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			
			// The menu item's position in Mnu_Pop picks the action; WndSql is cleared first so no
			// earlier query text carries over.
			Grid1.Refresh();
			GlobalConstants.WndSql = "";
			switch(Array.IndexOf(Mnu_Pop, eventSender))
			{
				case 0 : 
					GridManager.Grd_Wnd(Grid1, Text2, ref Changes); 
					break;
				case 2 : 
					using (NorveTor.SQL.Connection conn = DatabaseConnection.singleton.Database.CreateConnection())
					{
						Pck_Lst(conn);
					}
					break;
				// These commands can change the numbers in the grid, so line totals are
				// recalculated after the edit is copied into EntDta.
				case 4 : 
				case 6 : 
				case 9 : 
				case 10 : 
					GridManager.Grd_Btn(Grid1, Array.IndexOf(Mnu_Pop, eventSender), ref Changes, Text2, Btn_Gtx[1]); 
					EntDta = Grid1.CtlText;
					Clc_Ttl(); 
					break;
				default:
					GridManager.Grd_Btn(Grid1, Array.IndexOf(Mnu_Pop, eventSender), ref Changes, Text2, Btn_Gtx[1]); 
					EntDta = Grid1.CtlText; 
					break;
			}
			// Focus goes back to the grid editor after every command.
			GridManager.Grd_Pop_Fcs(TextPop, Text2, Grid1);
		}
		public void Mnu_Print_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			int lRetVal = FormManager.Frm_Ext_Msg(IsRecordChanged());
			switch(lRetVal)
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
			}
			// The report gets the record key as "invalc.recnum,<record number>" and the report
			// menu path 12, 2, 0.
			GlobalConstants.PrtRecNum = "invalc.recnum," + Text1[0].Text;
			GlobalConstants.RptMn1 = 12;
			GlobalConstants.RptMn2 = 2;
			GlobalConstants.RptMn3 = 0;
			FormManager.Frm_Shw_Frm(ReportPrinting.DefInstance, Convert.ToInt32(Modal));
		}
		public void Mnu_Recall_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			int lRetVal = FormManager.Frm_Ext_Msg(IsRecordChanged());
			switch(lRetVal)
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
			}
			using (NorveTor.SQL.Connection conn = DatabaseConnection.singleton.Database.CreateConnection())
			{
				// Frm_Lst_Rcd picks the record from LstRcd, and Dsp_Rcd loads it using the
				// connection opened here.
				Dsp_Rcd(conn, FormManager.Frm_Lst_Rcd(ref LstRcd, this));
			}
			FormManager.Frm_Nxt_Tab(this);
		}
		public void Mnu_Save_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// A true result from the security check means saving is not allowed for the current
			// user, so nothing is saved.
			if (MessageStrings.Sec_Msg(GlobalConstants.CurUsr, FrmSave))
			{
				return;
			}
            Save12_2(false);
		}
		public void Mnu_SaveTmpl_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			FormManager.Frm_Sve_Tmp(this, "M12M2");
		}
		public void Mnu_Template_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// "M12M2" is the same template key used by Mnu_SaveTmpl_Click, so saved templates are
			// the ones listed. A non-empty DlgTxt after the dialog holds the chosen template.
			GlobalConstants.TmpltFrm = "M12M2";
			FormManager.Frm_Shw_Frm(Templates.DefInstance, 1);
			if (GlobalConstants.DlgTxt.Length > 0)
			{
				FormManager.Frm_Lod_Tmp(this, "M12M2", GlobalConstants.DlgTxt, ref Changes, ref EntDta);
				DisplayImportantNote("");
				if (_udfMan.IsBoltedEntryScreen && _udfMan.UDFData.Count > 0)
				{
					ShowCustomFieldsScreen(true, false);
				}
				ClearPostingPeriodFields();

				using (NorveTor.SQL.Connection conn = DatabaseConnection.singleton.Database.CreateConnection())
				{
					if (MBString.Str_Num_Val(InvStatus[0].Text) == 4 && Text1[11].Text.Length > 0)
					{
						SetPeriodFromDate(conn);
					}
					else
					{
						SetPeriodToCompanyDefault(conn, true);
					}
				}
                _dropMan.UpdateParentOwner(ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text), ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text), Text1[1].Text.Trim());
			}

            // The Template menu is disabled once no templates remain.
            if (GlobalConstants.NumTmpl == 0)
            {
                Mnu_Template.Enabled = false;
            }
		}
		public void Mnu_Undo_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// When the grid cell editor Text2 has focus, undo goes through the grid control; any
			// other control gets Ctrl+Z sent as keystrokes.
			if (this.ActiveControl.Name.ToUpper() == "TEXT2")
			{
				GridManager.Grd_Ctl(Grid1, Text2, 90, 2);
			}
			else
			{
				System.Windows.Forms.SendKeys.Send("^Z");
			}
		}
		
		
		public void Mnu_VerifyStock_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			string lSQLQuiry = String.Empty;
			
			// Same flow as Mnu_Manufact_Click, with the "VfyAlcStk" setting.
			Mnu_VerifyStock.Checked = !Mnu_VerifyStock.Checked;
			
			lSQLQuiry = "VfyAlcStk";
			lSQLQuiry = MBString.Str_Pad_Wrd(lSQLQuiry, 150, false);
			
			using (NorveTor.SQL.Connection conn = DatabaseConnection.singleton.Database.CreateConnection())
			{
				try
				{
					using (NorveTor.SQL.Transaction tran = conn.BeginTransaction())
					{
						MiddleMan.IsUpdatedRecord(tran,"MscTbl","dtalin", Mnu_VerifyStock.Checked.ToString(), lSQLQuiry.ToUpper(), "dtanme");
						tran.Commit();
					}
				}
				catch (NorveTor.SQL.Exceptions.SQLException ex)
				{
					MessageStrings.ShowSQLErrorMessage(ex.Message);
				}
			}
		}
		private void Text1_Enter(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Only fields drawn in the normal window color are auto-filled. Each address field (8,
			// 7, 9, 15, 6) that is empty on entry gets the matching cached job value, and the
			// record is marked changed (-1) only when that value is not blank.
			if (Text1[Array.IndexOf(Text1, eventSender)].BackColor.Equals(SystemColors.Window))
			{
				switch(Array.IndexOf(Text1, eventSender))
				{
					case 8 : 
						if (Text1[Array.IndexOf(Text1, eventSender)].Text.Length == 0)
						{
							Text1[Array.IndexOf(Text1, eventSender)].Text = JobAdd1;
							if (Text1[Array.IndexOf(Text1, eventSender)].Text.Trim().Length > 0)
							{
								Changes = -1;
							}
						} 
						break;
					case 7 : 
						if (Text1[Array.IndexOf(Text1, eventSender)].Text.Length == 0)
						{
							Text1[Array.IndexOf(Text1, eventSender)].Text = JobAdd2;
							if (Text1[Array.IndexOf(Text1, eventSender)].Text.Trim().Length > 0)
							{
								Changes = -1;
							}
						} 
						break;
					case 9 : 
						if (Text1[Array.IndexOf(Text1, eventSender)].Text.Length == 0)
						{
							Text1[Array.IndexOf(Text1, eventSender)].Text = JobCty;
							if (Text1[Array.IndexOf(Text1, eventSender)].Text.Trim().Length > 0)
							{
								Changes = -1;
							}
						} 
						break;
					case 15 : 
						if (Text1[Array.IndexOf(Text1, eventSender)].Text.Length == 0)
						{
							Text1[Array.IndexOf(Text1, eventSender)].Text = JobSte;
							if (Text1[Array.IndexOf(Text1, eventSender)].Text.Trim().Length > 0)
							{
								Changes = -1;
							}
						} 
						break;
					case 6 : 
						if (Text1[Array.IndexOf(Text1, eventSender)].Text.Length == 0)
						{
							Text1[Array.IndexOf(Text1, eventSender)].Text = JobZip;
							if (Text1[Array.IndexOf(Text1, eventSender)].Text.Trim().Length > 0)
							{
								Changes = -1;
							}
						} 
						break;
				}
			}
			FormManager.Frm_Txt_Gfc(ref Changes, Text1[Array.IndexOf(Text1, eventSender)]);
			LstFcs = 0;
		}
		/// <summary>
		/// Sets column 7 of each row after the header row to column 6 times column 5, rounded to 2
		/// places, then refreshes the summary labels. It always returns 0.
		/// </summary>
		public int Clc_Ttl()
		{
			decimal MyTotal = 0;
			double MyTotalB = 0;
			double MyTotalC = 0;
			Grid1.Redraw = false;
			for (int MyRow = 1; MyRow <= Grid1.Rows - 1; ++MyRow)
			{
				MyTotalC = (double)MBString.Str_Num_Val(Grid1.get_TextMatrix(MyRow, 6));
				MyTotalB = (double)MBString.Str_Num_Val(Grid1.get_TextMatrix(MyRow, 5));
				// The product is worked out in double and then rounded as a decimal; for example,
				// 3 × 2.499 = 7.497 rounds to 7.50.
				MyTotal = MBNumber.Rnd_Num((decimal)(MyTotalC * MyTotalB), 2);
				// A total under 0.005 in magnitude blanks the cell. The "#" format drops the
				// leading zero, so 0.25 shows as ".25".
				if (Math.Abs(MyTotal) >= 0.005m)
				{
					Grid1.set_TextMatrix(MyRow, 7, MyTotal.ToString("###,###,###.00"));
				}
				else
				{
					Grid1.set_TextMatrix(MyRow, 7, "");
				}
			}
			Grid1.Redraw = true;
			Dsp_Ttl();
			return 0;
		}
		public void Dsp_Ttl()
		{
			decimal Pck = 0;
			decimal Stk = 0;
			decimal MyTot = 0;
			// Runs up to the last row GridManager.Fnd_Lst finds. A line's column 7 total goes into
			// the pick total when column 9 is positive and into the stock total when column 12 is
			// positive, so one line can count in both.
			for (int MyRow = 1; MyRow <= GridManager.Fnd_Lst(Grid1); ++MyRow)
			{
				MyTot = MBString.Str_Num_Val(Grid1.get_TextMatrix(MyRow, 7));
				if (MBString.Str_Num_Val(Grid1.get_TextMatrix(MyRow, 9)) > 0)
				{
					Pck = Pck + MyTot;
				}
				if (MBString.Str_Num_Val(Grid1.get_TextMatrix(MyRow, 12)) > 0)
				{
					Stk = MyTot + Stk;
				}
			}
			lbl_StckTtl.Text = MBString.Str_Fmt_Cur(Stk);
			lbl_PckTtl.Text = MBString.Str_Fmt_Cur(Pck);
		}
		private void Text1_KeyDown(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
		{
			Keys KeyCode = eventArgs.KeyCode;
			// The modifier bits of KeyData are shifted down: Shift (0x10000) gives 1, Control
			// (0x20000) gives 2 and Alt (0x40000) gives 4.
			Keys Shift = (Keys) ((int) eventArgs.KeyData / 0x10000);

            // In field-history mode every key is swallowed; F12 on a field with recorded changes
            // opens that field's history.
            if (IsShowingFieldHistory)
            {
                if ((eventSender as VbxTextBox).HasChangeHistory)
                {
                    if (eventArgs.KeyCode == Keys.F12)
                    {
                        var fieldObj = eventSender as VbxTextBox;
                        RecordHistory.ShowFieldHistory(headerHistories, fieldObj.DataField, "Inventory Allocation", Text1[0].Text, this);
                    }
                }
                eventArgs.Handled = true;
                return;
            }
			// In security mode only F7 gets through to the normal key handling.
			if (IsShowingSecurity && eventArgs.KeyCode != Keys.F7)
			{
				eventArgs.Handled = true;
				return;
			}
			LstFcs = 0;
			FormManager.Frm_Key_Dwn(Text1[Array.IndexOf(Text1, eventSender)], (int) KeyCode, (int) Shift, ref Changes, ThsFle + ".phsnum", ThsFle + ".jobnum", "job");
			if (KeyCode == Keys.F7)
			{
				// F7 on the zip field checks again whether a zip code is required and resizes its
				// label to match.
				if (Array.IndexOf(Text1, eventSender) == 6)
				{
					isZipCodeRequired = FormManager.IsZipCodeRequired(Text1[6]);
					FormManager.ResizeLabelForZipCodeTextBoxForCanada(Text1[15], Text1[6], isZipCodeRequired);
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
			// Frm_Txt_Lng may change or zero the key; a zero marks the key as handled so it is
			// dropped.
			FormManager.Frm_Txt_Lng(ref Changes, ref KeyAscii, Text1[Array.IndexOf(Text1, eventSender)]);
			if (KeyAscii == 0)
			{
				eventArgs.Handled = true;
			}
			eventArgs.KeyChar = Convert.ToChar(KeyAscii);
		}
	}
}
