using ZalriRix.MasterBuilder;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.CodePort.VBCompatibility;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.Operators;
using ZalriRix.MasterBuilder.Posting;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UIManagement.ToolBialog;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.Messaging;
using Microsoft.VisualBasic;
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using NorveTor.CodePort.Controls;
using NorveTor.Diagnostics;
using NorveTor.Licensing;
using NorveTor.UIManagement.ToolBialog;
using NorveTor.UserMessages;
using System.ServiceModel;

namespace ZalriRix.MasterBuilder.Forms.AR {
	partial class Frm3_11 : VbxForm
	{
	private void Text1_Enter(object eventSender, EventArgs eventArgs)
		{
			string hldstr = null;
			if (Text1[Array.IndexOf(Text1, eventSender)].BackColor.Equals(SystemColors.Window) && Text1[0].Text.Trim() == "") {
				switch(Array.IndexOf(Text1, eventSender))
					 {
						case 9 :
							if (Text1[9].Text.Length == 0 && DftTxDst.Length > 0) {
								using(RENBEREN.SQL.Connection localConnection = SMB.DataAccess.DatabaseConnection.singleton.Database.CreateConnection()){
								hldstr = SMB.DataAccess.MiddleMan.GetField(localConnection, "taxdst", "dstnme", DftTxDst, "recnum");
								Text1[9].Text = DftTxDst.Trim() + " - " + hldstr;
								Changes = -1;
								}
							}
							break;
						case 11 :
							if (Text1[11].Text.Length == 0) {
								Text1[11].Text = DueTerm;
								if (Text1[Array.IndexOf(Text1, eventSender)].Text.Trim().Length > 0) {
									Changes = -1;
								}
							}
							break;
						case 12 :
							if (Text1[12].Text.Length == 0) {
								Text1[12].Text = DscTerm;
								if (Text1[Array.IndexOf(Text1, eventSender)].Text.Trim().Length > 0) {
									Changes = -1;
								}
							}
							break;
					}
			}
			FormManager.Frm_Txt_Gfc(ref Changes, Text1[Array.IndexOf(Text1, eventSender)]);
			LstFcs = 0;
		}
	public void Mnu_Calculate_Click(object eventSender, EventArgs eventArgs)
		{
			decimal TmpAmt = 0;
			decimal TotSpc = 0;
			decimal TotDrc = 0;
			decimal CndVal = 0;
			decimal CndPct = 0;
			decimal BnkChg = 0;
			decimal GrsVal = 0;
			string TmpStr = null;
			decimal TotStax = 0;
			decimal TotSpc2 = 0;
			decimal TotSpc4 = 0;
			decimal TotTx2 = 0;
			decimal TotTx3 = 0;
			decimal TotTx4 = 0;
			decimal TotTx5 = 0;
			decimal PostingHoldback;
			decimal PostingHoldbackBase;
			decimal PostingPstHstBase;

			// Retention
			// Fetch from ACTREC
			TmpStr = FormManager.Frm_Fst_Str(Text1[3]);
			using (RENBEREN.SQL.Connection localConnection = SMB.DataAccess.DatabaseConnection.singleton.Database.CreateConnection()){
			CndPct = SMB.StringUtilities.MBString.Str_Num_Val(SMB.DataAccess.MiddleMan.GetField(localConnection, "ActRec", "dsccnt", TmpStr, "recnum"));
			CndVal = SMB.StringUtilities.MBString.Str_Num_Val(SMB.DataAccess.MiddleMan.GetField(localConnection, "ActRec", "retain", TmpStr, "recnum"));
			}
			for(int TmpRws = 1; TmpRws <= (Grid1.Rows - 1); TmpRws++){
				if (Grid1.get_TextMatrix(TmpRws,5).Length == 0 && Grid1.get_TextMatrix(TmpRws,6).Length > 0) {
					Grid1.set_TextMatrix(TmpRws,5,"1");
				}
				TmpAmt = SMB.StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(TmpRws,5)) * SMB.StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(TmpRws,6));
				if (Math.Abs(TmpAmt) > 0.004M) {
					Grid1.set_TextMatrix(TmpRws,7,SMB.StringUtilities.MBString.Str_Fmt_Cur(TmpAmt));
				} else {
					Grid1.set_TextMatrix(TmpRws,7,"");
				}
				GrsVal += SMB.StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(TmpRws,7));
				switch (SMB.MasterBuilder.AppInit.GateKeeper.GetProductEdition())
				{
					case ZalriRix.BusinessLogic.ProductEdition.UnitedStates:
						if ((Grid1.get_TextMatrix(TmpRws,8)).Substring(0,Math.Min((Grid1.get_TextMatrix(TmpRws,8)).Length,1))  == "Y") {
							TotSpc += SMB.StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(TmpRws,7));
						} else {
							TotStax += SMB.StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(TmpRws,7));
						}
						break;
					case ZalriRix.BusinessLogic.ProductEdition.Canada:
						CalculateCanadaHoldbackForGridRow(TmpRws);
						CalculateCanadaSalesTaxForGridRow(TmpRws);

						// Calculate posting values
						PostingHoldbackBase = SMB.StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(TmpRws,7)); //Gross base value
						PostingPstHstBase = SMB.StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(TmpRws,10));

						PostingHoldback = PostingHoldbackBase - PostingPstHstBase;
						TotDrc += PostingHoldbackBase;
						TotStax += PostingPstHstBase;
						if (Grid1.get_TextMatrix(TmpRws,12).StartsWith("Y")) {
							TotSpc += PostingHoldback;
						}
						TotTx2 += SMB.StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(TmpRws,13));
						if (Grid1.get_TextMatrix(TmpRws,14).StartsWith("Y")) {
							TotSpc2 += PostingHoldback;
							TotTx4 += SMB.StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(TmpRws,13));
						}
						TotTx3 += SMB.StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(TmpRws,15));
						if (Grid1.get_TextMatrix(TmpRws,16).StartsWith("Y")) {
							TotSpc4 += PostingHoldback;
						}
						TotTx5 += SMB.StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(TmpRws,17));
						break;
				} // Switch
			}
			if (CndPct != 0) {
				BnkChg = GrsVal * CndPct / 100;
			} else {
				// Use amount from UI
				BnkChg = SMB.StringUtilities.MBString.Str_Num_Val(Text1[19].Text);
			}
			switch (SMB.MasterBuilder.AppInit.GateKeeper.GetProductEdition())
			{
				case ZalriRix.BusinessLogic.ProductEdition.UnitedStates:
					TotDrc = Decimal.Parse(SMB.StringUtilities.MBString.Str_Fmt_Cur(GrsVal * CndVal / 100));
					long hldlng = SMB.MasterBuilder.UIManagement.ListBoxManager.Lst_Cmb_Val(ConTyp[1]);
					Text1[19].Text = SMB.StringUtilities.MBString.Str_Fmt_Cur(BnkChg);
					if (SMB.StringUtilities.MBString.Str_Num_Val(Text1[0].Text) == 0) {
						Text1[20].Text = SMB.StringUtilities.MBString.Str_Fmt_Cur(TotDrc);
					}
					Text1[24].Text = SMB.StringUtilities.MBString.Str_Fmt_Cur(TotSpc);
					Text1[25].Text = SMB.StringUtilities.MBString.Str_Fmt_Cur(GrsVal);
					Text1[26].Text = SMB.StringUtilities.MBString.Str_Fmt_Cur(TotStax);
					break;
				case ZalriRix.BusinessLogic.ProductEdition.Canada:
					TotTx3 = System.Math.Round(TotTx3, 2, MidpointRounding.AwayFromZero);
					TotTx2 = System.Math.Round(TotTx2, 2, MidpointRounding.AwayFromZero);
					TotTx5 = System.Math.Round(TotTx5, 2, MidpointRounding.AwayFromZero);
					long hldlng1 = SMB.MasterBuilder.UIManagement.ListBoxManager.Lst_Cmb_Val(ConTyp[1]);
					Text1[19].Text = SMB.StringUtilities.MBString.Str_Fmt_Num(BnkChg, 0);
					Text1[40].Text = SMB.StringUtilities.MBString.Str_Fmt_Cur(TotDrc);
					Text1[41].Text = SMB.StringUtilities.MBString.Str_Fmt_Cur(TotStax);
					Text1[44].Text = SMB.StringUtilities.MBString.Str_Fmt_Cur(TotSpc);
					Text1[47].Text = SMB.StringUtilities.MBString.Str_Fmt_Cur(TotTx2);
					if (isPstCompounded) {
						Text1[42].Text = SMB.StringUtilities.MBString.Str_Fmt_Cur(TotSpc2 + TotTx4);
					} else {
						Text1[42].Text = SMB.StringUtilities.MBString.Str_Fmt_Cur(TotSpc2);
					}
					Text1[46].Text = SMB.StringUtilities.MBString.Str_Fmt_Cur(TotTx3);
					Text1[45].Text = SMB.StringUtilities.MBString.Str_Fmt_Cur(TotSpc4);
					Text1[48].Text = SMB.StringUtilities.MBString.Str_Fmt_Cur(TotTx5);
					Text1[25].Text = SMB.StringUtilities.MBString.Str_Fmt_Cur(TotDrc - TotStax + TotTx3 + TotTx2 + TotTx5);
					break;
			} // Switch
		}

	public void mnu_Context_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			using (var helpManager = new SMB.HelpViewer.HelpManager(SMB.HelpViewer.HelpSystem.RalviZo, SMB.MasterBuilder.AppInit.GateKeeper.GetProductEdition()))
				helpManager.ShowHelp (HelpContextID);
		}

	public void Mnu_Copy_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			CpyTxt = FormManager.Frm_Cpy_Txt(this);
		}
	public void Mnu_Count_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			using(RENBEREN.SQL.Connection localconnection = SMB.DataAccess.DatabaseConnection.singleton.Database.CreateConnection()) {
			int hldrcds = 0;
			hldrcds = SMB.MasterBuilder.Data.DBFunctions.Dbs_Rcd_Cnt(localconnection, ThsFle);
			MBMessageBox.mbMsgBox(hldrcds.ToString() + " records found.");
			}
		}
	public void Mnu_Delete_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			int RecsNow = 0;
			string SQLstr = null;
			string SldFld = null;

			if (MessageStrings.Displayed_No_Delete_Right_Message(GlobalConstants.CurUsr, mblnHasFormDeleteRights))
			{
				return;
			}

			if (SMB.StringUtilities.MBString.Str_Num_Val(Text1[0].Text) == 0) {
				MBMessageBox.mbMsgBox("You need to first select a record to delete.");
			} else {
				CpyTxt = FormManager.Frm_Cpy_Txt(this);
				SldFld = SMB.StringUtilities.MBString.Str_Num_Val(Text1[0].Text).ToString();
				if (SMB.MasterBuilder.Data.DBFunctions.Dbs_Cnf_Del() == true) {
					using(RENBEREN.SQL.Connection localconnection = SMB.DataAccess.DatabaseConnection.singleton.Database.CreateConnection()) {
					try {
					using(RENBEREN.SQL.Transaction tran = localconnection.BeginTransaction()) {
					SQLstr = "Select rcarjb.recnum from rcarjb Where rcarjb.recnum = " + SldFld;
					SMB.DataAccess.MiddleMan.DeleteRecords(tran, SQLstr);

					SQLstr = "Select rcareq.recnum from rcareq Where rcareq.recnum = " + SldFld;
					SMB.DataAccess.MiddleMan.DeleteRecords(tran, SQLstr);

					SQLstr = "Select rcarln.recnum from rcarln Where rcarln.recnum = " + SldFld;
					SMB.DataAccess.MiddleMan.DeleteRecords(tran, SQLstr);

					_dropMan.DeleteAttachments (tran);

					System.Collections.Generic.Dictionary<string, string> SldPrms = new System.Collections.Generic.Dictionary<string, string>();
					SldPrms.Add("recnum", SldFld);
					if (SMB.MasterBuilder.Data.DBFunctions.Dbs_Del_Rcd(tran, ThsFle, SldPrms, RecsNow)) {
                        tran.Commit();
						Changes = 0;
						Mnu_New_Click(Mnu_New, eventArgs);
					}
					}
					}
					catch(RENBEREN.SQL.Exceptions.SQLException ex) {
						Sage.Diagnostics.Log.Exception(ex);
						MessageStrings.ShowSQLErrorMessage(ex.Message);
					}
					}
				}
			}
		}
	public void Mnu_Equipment_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			int hldrcd = 0;
			string MskFld = null;
			string SQLstr = null;



			decimal[] AmtFld;
			AmtFld = new decimal[10];
			decimal TotQty = 0;
			decimal UntPce = 0;
			decimal SlsVal = 0;
			decimal RpwAmt = 0;
			decimal LedAmt = 0;
			decimal RcdNum = 0;
			GlobalConstants.PmSave = FrmSave;
			RcdNum = SMB.StringUtilities.MBString.Str_Num_Val(Text1[0].Text);
			if (SMB.MasterBuilder.UIManagement.FormManager.Frm_Vfy_Txt(this, RcdNum) == -1) {
				if (~SMB.MasterBuilder.Posting.LedgerProcessor.Lgr_Mak_Grd(0, 6, 0, ref RpwAmt, ref LedAmt, ref SlsVal, ref UntPce, ref TotQty, ref SQLstr, Grid1, ref MskFld, hldrcd, ref AmtFld) != 0) {
					RcArEq.Tag = Text1[7].Text;
					RcArEq.lbl_LgrTotal.Text = LedAmt.ToString("###,###,##0.00");
					SMB.MasterBuilder.UIManagement.FormManager.Frm_Shw_Frm(RcArEq);
				}
			}
		}
	public void Mnu_Exit_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
            switch(FormManager.Frm_Ext_Msg(Changes))
				{
					case 2 :
						return;
					case 6 :
						Mnu_Save_Click(Mnu_Save, eventArgs);
						if (Changes != 0) {
							return;
						}
						break;
					default :
						break;
				}
			this.Close();
		}
	public void Mnu_Find_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			GlobalConstants.FndQry = -1;
			GlobalConstants.DlgTxt = ThsFle;
			GlobalConstants.QGrdDrill = 1;
			SMB.MasterBuilder.UIManagement.FormManager.Frm_Shw_Frm(SMB.MasterBuilder.Forms.Common.Queries.DefInstance, 1);
			GlobalConstants.FndQry = 0;
		}
	public void Mnu_JobCost_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			int RecNum = 0;
			string MskFld = null;
			string SQLstr = null;
			decimal hldnbr = 0;
			decimal[] AmtFld;
			AmtFld = new decimal[10];
			decimal TotQty = 0;
			decimal UntPce = 0;
			decimal SlsVal = 0;
			decimal RpwAmt = 0;
			decimal LedAmt = 0;
			decimal RcdNum = 0;
			GlobalConstants.PmSave = FrmSave;
			RcdNum = SMB.StringUtilities.MBString.Str_Num_Val(Text1[0].Text);
			hldnbr = (RcdNum == SMB.StringUtilities.MBString.Str_Num_Val(Text1[0].Text) ? -1 : 0);
			if (SMB.MasterBuilder.UIManagement.FormManager.Frm_Vfy_Txt(this, hldnbr) == -1) {
				if (~SMB.MasterBuilder.Posting.LedgerProcessor.Lgr_Mak_Grd(0, 6, 0, ref LedAmt, ref RpwAmt, ref SlsVal, ref UntPce, ref TotQty, ref SQLstr, Grid1, ref MskFld, RecNum, ref AmtFld) != 0) {
					RcArJb.Tag = Text1[7].Text + "\t" + Text1[3].Text + "\t" + Text1[8].Text;
					RcArJb.lbl_LgrTotal.Text = LedAmt.ToString("###,###,##0.00");
					SMB.MasterBuilder.UIManagement.FormManager.Frm_Shw_Frm(RcArJb);
				}
			}
		}
	public void Mnu_ManfactDetails_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			string hldnme = null;
			Mnu_ManfactDetails.Checked = !Mnu_ManfactDetails.Checked;
			hldnme = "M3M11Manufact";
			hldnme = SMB.StringUtilities.MBString.Str_Pad_Wrd(hldnme, 150);
			using(RENBEREN.SQL.Connection SQLconn = SMB.DataAccess.DatabaseConnection.singleton.Database.CreateConnection()) {
			try {
			using(RENBEREN.SQL.Transaction tran = SQLconn.BeginTransaction()) {
			SMB.DataAccess.MiddleMan.IsUpdatedRecord(tran, "MscTbl", "dtalin", Mnu_ManfactDetails.Checked.ToString(), hldnme.ToUpper(), "dtanme");
                    tran.Commit();
			}
			}
			catch(RENBEREN.SQL.Exceptions.SQLException ex) {
				Sage.Diagnostics.Log.Exception(ex);
				MessageStrings.ShowSQLErrorMessage(ex.Message);
			}
			}
		}
	public void Mnu_New_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			FormManager.Frm_Set_Fcs((ToolStripButton)mbToolBar1.toolStrip_CommandButtons.Items["btnNew"]);
			Btn_Cmd_Click(mbToolBar1.toolStrip_CommandButtons.Items["btnNew"], eventArgs);
		}
	public void Mnu_Notes_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			string lastImpNote = Text1[33].Text;
			FormManager.Frm_Edt_Nte(Text1[33], ref Changes);
			if(!GlobalConstants.HideImportantNotesPopUpOnSave)
				DisplayImportantNote(lastImpNote);
			else
				ImportantNotes.Visible = false;
		}
	public void Mnu_OtherInv_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			if (((ToolStripMenuItem)eventSender).Tag != null && SMB.MasterBuilder.UIManagement.FormManager.FormActionRestrictedSecurity(((ToolStripMenuItem)eventSender).Tag.ToString()))
				return;
			using(RENBEREN.SQL.Connection localconnection = SMB.DataAccess.DatabaseConnection.singleton.Database.CreateConnection()) {
			string CtrVal = null;
			string MskFld = null;
			if (Changes == -1) {
				if (MBMessageBox.mbMsgBox("Your changes have not been saved." + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + "Do you want to begin posting anyway?", 4) != MBMessageBox.mbYes) {
					return;
				}
			}
			if (MessageStrings.Sec_Msg(GlobalConstants.CurUsr, FrmSave)) {
				return;
			}
			GlobalConstants.TmpNte = "";
			FormManager.Frm_Shw_Frm(PostingCutoffDate.DefInstance, 1);
			if (SMB.DateUtilities.MBDate.MbIsDate(GlobalConstants.TmpNte)) {
				MskFld = "Select rccrec.recnum from rccrec Where rccrec.nxtdte <= #" + GlobalConstants.TmpNte + "#";
				string[] RcrNum = new string[2];
				SMB.DataAccess.RowData rowData = SMB.DataAccess.MiddleMan_Extensions.ReadData(localconnection, MskFld);
				System.Collections.Generic.List<string> recordNumberStringArray = rowData.GetFieldData();
				if (recordNumberStringArray.Count == 0) {
					MBMessageBox.mbMsgBox("No recurring invoices found to post!");
					return;
				}
				string hldmsg = " invoice";
				string hldmsg2 = ".";
				if (recordNumberStringArray.Count > 1) {
					hldmsg = " invoices";
					hldmsg2 = " from each record.";
				}
				if (GlobalConstants.UsePeriodSetFromDate == true) {
					postMultipleToCurrentPeriod = false;
					CtrVal = "Reminder: " + recordNumberStringArray.Count + hldmsg + " will be posted." + GlobalConstants.CrtLnf;
					CtrVal += "Due to your company settings, the program will set the posting period using the transaction date" + hldmsg2 + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf;
					CtrVal += "Do you want to continue?" + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf;
					CtrVal += "Click No to post to the current period, " + SMB.BusinessLogic.LedgerProps.DefaultPeriod + ".";
					int response = MBMessageBox.mbMsgBox(CtrVal, 3);
					if (response == 2) {
						Cursor.Current = Cursors.Default;
						return;
					}
					if (response == 7) {
						postMultipleToCurrentPeriod = true;
					}
				} else if (MBMessageBox.mbMsgBox("Reminder: " + recordNumberStringArray.Count + hldmsg + "  will be posted." + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + "Do you want to continue?", 4) == MBMessageBox.mbNo) {
					return;
				}

				if (mbToolBar1.GetPeriodNumberFromButton() == 0) {
					if (SMB.MasterBuilder.Posting.LedgerProcessor.Lgr_Archive_Warning() == true) {
						return;
					}
				}

				int savcht = 0;
				foreach (string recordNumber in recordNumberStringArray) {
					RcrNum = SMB.StringUtilities.MBString.ConvertToStringArray(recordNumber);
					Dsp_Rcd(localconnection, SMB.StringUtilities.MBString.Str_Num_Val(RcrNum[1]));
					switch(Save3_11pst())
						 {
							case -1 :
								savcht++;
								break;
							case 0 :
								// do nothing
								break;
							case 2 :
								return;
						}
				}
				Mnu_New_Click(Mnu_New, eventArgs);
				MBMessageBox.mbMsgBox(savcht + " recurring invoices were posted.");
			}
			}
		}
	public void Mnu_Paste_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			FormManager.Frm_Pst_Txt(ThsFle, ref Changes, this, CpyTxt, ref EntDta);
			// This accounts for date change for net-10 terms, etc.
			using(RENBEREN.SQL.Connection localConnection = SMB.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
				SetPeriodFromDate(localConnection);

			Get_Job_Defaults();
			Mnu_Calculate_Click(Mnu_Calculate, eventArgs);
			_dropMan.UpdateParentOwner (SMB.StringUtilities.MBString.Str_Num_Val (Text1[3].Text), SMB.StringUtilities.MBString.Str_Num_Val (Text1[0].Text), this.invoiceNumber.Trim ());
		}
	public void Mnu_Period_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			GlobalConstants.PmPrd = FrmPrd;
			FormManager.Frm_Act_Prd(this);
		}
	public void Mnu_Pop_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			Grid1.Refresh();
			GlobalConstants.WndSql = "";
			int Index = Array.IndexOf(Mnu_Pop, eventSender);
			switch(Index)
				 {
					case 0 :
						GridManager.Grd_Wnd(Grid1, Text2, ref Changes);
						break;
					case 2 :
                        using (RENBEREN.SQL.Connection SQLconn = SMB.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
							Pck_Lst(SQLconn);
						break;
					case 4 :
					case 6 :
					case 9 :
					case 10 :
						GridManager.Grd_Btn(Grid1, Array.IndexOf(Mnu_Pop, eventSender), ref Changes, Text2, Btn_Gtx[1]);
						EntDta = Grid1.CtlText;
						Clc_Grd();
						break;
					default :
                        GridManager.Grd_Btn(Grid1, Array.IndexOf(Mnu_Pop, eventSender), ref Changes, Text2, Btn_Gtx[1], ref sortedEditableGridWithLineNum);
						EntDta = Grid1.CtlText;
						break;
				}
			GridManager.Grd_Pop_Fcs(TextPop, Text2, Grid1);
		}
	public void Mnu_Print_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
            switch(FormManager.Frm_Ext_Msg(Changes))
				{
					case 2 :
						return;
					case 6 :
						Mnu_Save_Click(Mnu_Save, eventArgs);
						if (Changes != 0) {
							return;
						}
						break;
					default :
						break;
				}
			GlobalConstants.PrtRecNum = "rccrec.recnum," + Text1[0].Text;
			GlobalConstants.RptMn1 = 3;
			GlobalConstants.RptMn2 = 11;
			GlobalConstants.RptMn3 = 0;
			FormManager.Frm_Shw_Frm(SMB.MasterBuilder.Forms.Common.ReportPrinting.DefInstance, Modal ? 1 : 0);
		}
	public void Mnu_Recall_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
            switch(FormManager.Frm_Ext_Msg(Changes))
				{
					case 2 :
						return;
					case 6 :
						Mnu_Save_Click(Mnu_Save, eventArgs);
						if (Changes != 0) {
							return;
						}
						break;
					default :
						break;
				}
			using(RENBEREN.SQL.Connection localconnection = SMB.DataAccess.DatabaseConnection.singleton.Database.CreateConnection()) {
			Dsp_Rcd(localconnection, FormManager.Frm_Lst_Rcd(ref LstRcd, this));
			}
			FormManager.Frm_Nxt_Tab(this);
		}
	public void Mnu_Save_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			Save3_11sav();
		}
		public void Mnu_ThisInv_Click(object eventSender, EventArgs eventArgs)
		{
			if (((ToolStripMenuItem)eventSender).Tag != null && FormManager.FormActionRestrictedSecurity(((ToolStripMenuItem)eventSender).Tag.ToString()))
				return;
			if (Changes == -1) {
				if (MBMessageBox.mbMsgBox ("Your changes have not been saved." + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + "Do you want to post anyway?", 4) == 7) {
					return;
				}
				Mnu_Calculate_Click (Mnu_Calculate, eventArgs);
			}

			if (MessageStrings.Sec_Msg (GlobalConstants.CurUsr, FrmSave)) {
				return;
			}

			if (mbToolBar1.GetPeriodNumberFromButton () == 0) {
				if (SMB.MasterBuilder.Posting.LedgerProcessor.Lgr_Archive_Warning () == true) {
					return;
				}
			}

			using (RENBEREN.SQL.Connection localConnection = SMB.DataAccess.DatabaseConnection.singleton.Database.CreateConnection ()) {
                if (GlobalConstants.UsePeriodSetFromDate == true)
						{
                    int pid = -1;
							int recentIndex = -1;
                    bool keepPIDMonthPosted = false;
                    if (FormManager.CanSetPostingPeriodFromDate(localConnection, this.mbToolBar1, Text1 [2].Text, out pid, out recentIndex, keepPIDMonthPosted))
								mbToolBar1.SetPostingPeriodOnButton (pid, recentIndex);
							}
							}
			Save3_11pst ();

		}
	public void Mnu_Undo_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			if (this.ActiveControl.Name.ToUpper() == "TEXT2") {
				GridManager.Grd_Ctl(Grid1, Text2, 90, 2);
			} else {
				SendKeys.Send("^Z");
			}
		}
	}
}
