/*
 * Event handlers for the form's record navigation toolbar, grid lookup, shortcut, lookup and view
 * buttons, check boxes, and the workers' compensation and subcontract buttons. Most handlers open
 * a short-lived database connection and read a field or a query result through MiddleMan. They
 * then either fill the form's text boxes or put values in GlobalConstants fields (DlgDrl, DlgTxt,
 * WndSql) just before calling the FormManager or GridManager method that reads them, so those
 * globals must be set right before that call. Shared form state includes Changes, which marks
 * unsaved edits, LstFcs, which hovering over shortcut or lookup buttons sets, and the Text1
 * control array, whose indexes have fixed roles such as the record number in 0, the contract
 * number in 4 and the vendor in 5. Vfy_Sub_Con adds a subcontract's approved changes to its total
 * and subtracts posted invoices to get the remaining balance, and can show it in the contract
 * summary form.
 */
namespace ZalriRix.MasterBuilder.Forms.AP
{
	#pragma warning disable IDE1006
	#pragma warning disable CS1591
	#pragma warning disable CHARP0004

	using MasterBuilderHelper;
	using PelraRo.Licensing;
	using Sage.FileSystem;
	using NorveTor.BusinessObjects.Constants;
	using NorveTor.DrillDown.DrillDownProcessor;
	using NorveTor.ORMCore.Interfaces;
	using NorveTor.Proxies.RemoteData;
	using NorveTor.SQL;
	using ZalriRix.BusinessLogic;
	using ZalriRix.BusinessObjects.AP;
	using ZalriRix.DataAccess;
	using ZalriRix.DataAccess.BusinessObjects;
	using ZalriRix.DateUtilities;
	using ZalriRix.EnhancedDrillDown;
	using ZalriRix.FileUtilities;
	using ZalriRix.FileUtilities.Enums;
	using ZalriRix.FileUtilities.Interfaces.Models.Paths;
	using ZalriRix.FileUtilities.Local;
	using ZalriRix.MapiManagement;
	using ZalriRix.MasterBuilder.AppInit;
	using ZalriRix.MasterBuilder.CodePort;
	using ZalriRix.MasterBuilder.CodePort.Controls;
	using ZalriRix.MasterBuilder.Data;
	using ZalriRix.MasterBuilder.Data.Interfaces.IDataManagers;
	using ZalriRix.MasterBuilder.Forms.ADM.CustomControls;
	using ZalriRix.MasterBuilder.Forms.Common;
	using ZalriRix.MasterBuilder.Interfaces.IDataManagers;
	using ZalriRix.MasterBuilder.UIManagement;
	using ZalriRix.MasterBuilder.Utilities;
	using ZalriRix.MasterBuilderServices.FileUtilityMigrationExts;
	using ZalriRix.Messaging;
	using ZalriRix.Messaging.Email.Core.Constants;
	using ZalriRix.Messaging.Enums;
	using ZalriRix.Messaging.Interfaces;
	using ZalriRix.Messaging.Models;
	using ZalriRix.NumberUtilities;
	using ZalriRix.ORM;
	using ZalriRix.PathUtilities;
	using ZalriRix.ProductionUpdateAgent.Common.Utils;
	using ZalriRix.PurchaseInvoiceLink;
	using ZalriRix.PurchaseInvoiceLink.Constants;
	using ZalriRix.PurchaseInvoiceLink.DataAccess;
	using ZalriRix.PurchaseInvoiceLink.Enums;
	using ZalriRix.PurchaseInvoiceLink.Exceptions;
	using ZalriRix.PurchaseInvoiceLink.Helpers;
	using ZalriRix.PurchaseInvoiceLink.Models;
	using ZalriRix.RefreshManager;
	using ZalriRix.Reporting;
	using ZalriRix.SageCloudModule.SageCloudTokenHelper;
	using ZalriRix.SharedWithTabletUI.Model;
	using ZalriRix.SMBFoundation.Settings;
	using ZalriRix.StringUtilities;
	using ZalriRix.Taxing.UI.Messages;
	using ZalriRix.WebSync.Tools.Utilities.Helpers;
	using System;
	using System.Data;
	using System.Linq;
	using System.Text.RegularExpressions;
	using System.Windows.Forms;
	using SMBDA = SMB.DataAccess;

	internal partial class Frm4_2 : ZalriRix.MasterBuilder.CodePort.Controls.VbxForm
	{

		/// <summary>
		/// Before moving, the user is asked what to do with unsaved edits. Frm_Ext_Msg returns 2
		/// for cancel, 6 for save and 7 for restore. The clicked button's Name then picks the
		/// lookup; previous and next work relative to LstRcd.
		/// </summary>
		private void Btn_Dta_Click(Object eventSender, System.EventArgs eventArgs)
		{
			using (NorveTor.SQL.Connection db = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
			{
				// Stays 0 when no case matches or the lookup finds nothing, so Dsp_Rcd is skipped
				// and the current record stays on screen.
				decimal ThsRcd = 0;
				switch (ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Ext_Msg(IsRecordChanged()))
				{
					case 2 :  //  Cancel
						return;
					case 6 :  //  Save
						Mnu_Save_Click(Mnu_Save, eventArgs);
						// If changes are still pending after the save attempt, moving would lose
						// them, so the handler stops.
						if (IsRecordChanged() != 0)
						{
							return;
						} 
						break;
					case 7 :  //  Restore
						Changes = 0;
						_udfMan.Changes = false;
						Mnu_New_Click(Mnu_New, eventArgs);
						break;
				}
				// The navigation strip is disabled only after the save prompt, so the early
				// returns above leave it enabled; it is turned back on after the using block.
				ControlEnabled(mbToolBar1.toolStrip_DataControl, false);
				switch (((System.Windows.Forms.ToolStripButton) eventSender).Name)
				{
					case "btnFirst" :  //  Fst_Rcd
						ThsRcd = DBFunctions.Dbs_Fst_Rcd(db, ThsFle); 
						break;
					case "btnPrevious" :  //  Prv_Rcd
						ThsRcd = DBFunctions.Dbs_Prv_Rcd(db, ThsFle, LstRcd); 
						break;
					case "btnLookup" :  //  Wnd_Rcd
						// The lookup window takes the record-number box Text1[0] and not the open
						// connection.
						ThsRcd = DBFunctions.Dbs_Wnd_Rcd(Text1[0], ThsFle); 
						break;
					case "btnNext" :  //  Nxt_Rcd
						ThsRcd = DBFunctions.Dbs_Nxt_Rcd(db, ThsFle, LstRcd); 
						break;
					case "btnLast" :  //  Lst_Rcd
						ThsRcd = DBFunctions.Dbs_Lst_Rcd(db, ThsFle); 
						break;
				}
				// Field history display is switched off before a different record is shown.
				if (ThsRcd > 0)
				{
					Mnu_ViewFieldHistory.Checked = false;
					IsShowingFieldHistory = false;
					Dsp_Rcd(db, ThsRcd);
				}
			}
			ControlEnabled(mbToolBar1.toolStrip_DataControl, true);
			// The tab advance happens only when the important-notes panel is not visible.
			if (!ImportantNotes.Visible)
			{
				ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Nxt_Tab(this);
			}
		}

		private void Btn_Gtx_Click(Object eventSender, System.EventArgs eventArgs)
		{
			// Cleared first so a filter from an earlier lookup is not reused; only column 10 sets
			// a new one.
			GlobalConstants.WndSql = "";
			int Col = Grid1.Col;
			if (Col == 10)  // Tax keyin field filtering control
			{
				// Text1[60] is read as a number and used as the recnum key into ca_tax; the filter
				// is built only when it is positive.
				int TxGdTe = (int)ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[60].Text);
				if (TxGdTe > 0)
				{
					using (NorveTor.SQL.Connection db = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
					{
						string TaxGrp = SMBDA.MiddleMan.GetField(db, "ca_tax", "prvabr", TxGdTe.ToString(), "recnum");
						if (TaxGrp.Length > 0)
						{
							// Single quotes are doubled to escape them inside the SQL literal. A
							// group of "on" becomes UPPER(prvabr) = 'ON ' with the space kept
							// before the closing quote.
							GlobalConstants.WndSql = "UPPER(prvabr) = '" + TaxGrp.ToUpper().Replace("'", "''") + " '";
						} 
					}
				}
			}
			// Grd_Wnd runs the lookup for the current grid cell with WndSql as set above and can
			// update Changes by ref.
			ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Wnd(Grid1, Text2, ref Changes);
		}

		private void Btn_Sht_Click(Object eventSender, System.EventArgs eventArgs)
		{
			using (NorveTor.SQL.Connection db = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
			{
				string RcdDts = ""; string CntNum = "";
				// The clicked button's position in Btn_Sht picks the action: 3 and 4 open related
				// records, and any other index runs the job and phase shortcut on the Text1 box
				// with the same index.
				int Index = System.Array.IndexOf<object>(Btn_Sht, eventSender);
				switch (Index)
				{
					case 3 :  //  View Purchase Order
						// The purchase order found is passed as DlgDrl to the pchord table view.
						PORec = Fnd_Ord(db, 5);
						GlobalConstants.DlgDrl = PORec.ToString();
						ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Shw_Tbl("pchord");
						return;
					case 4 :  //  View Subcontract
						// The contract number is passed through Str_Pad_Wrd with 20 and
						// upper-cased before the ctcnum lookup, the same key form Vfy_Sub_Con
						// uses.
						CntNum = ZalriRix.StringUtilities.MBString.Str_Pad_Wrd(Text1[4].Text, 20).ToUpper();
						RcdDts = ZalriRix.DataAccess.MiddleMan.GetField(db, "subcon", "recnum", CntNum, "ctcnum");
						GlobalConstants.DlgDrl = RcdDts;
						ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Shw_Tbl("subcon");
						return;
					default: 
						ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Sht_Clk(Text1[Index], ref Changes, ThsFle + ".phsnum", ThsFle + ".jobnum", "job");
						return;
				}
			}
		}

		private void Btn_Sht_MouseEnter(Object eventSender, System.EventArgs eventArgs)
		{
			// LstFcs is -1 while the pointer is over a shortcut button and 0 after it leaves.
			LstFcs = -1;
		}

		private void Btn_Sht_MouseLeave(Object eventSender, System.EventArgs eventArgs)
		{
			LstFcs = 0;
		}

		private void Btn_View_Click(Object eventSender, System.EventArgs eventArgs)
		{
			// The Tag holds a security action key; when FormActionRestrictedSecurity returns true
			// the click does nothing.
			if (((Control) eventSender).Tag != null && ZalriRix.MasterBuilder.UIManagement.FormManager.FormActionRestrictedSecurity(((Control) eventSender).Tag.ToString()))
			{
				return;
			}
			string DtsTch = string.Empty; string RcdInf = string.Empty;
			int Index = System.Array.IndexOf<object>(Btn_View, eventSender);
			switch (Index)
			{
				case 1 :  //  View Second Payee
					Mnu_SecondPay_Click(Mnu_SecondPay, eventArgs);
					break;
				case 2 :  //  View Payment
					if (!ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Vld_Rcd(Text1[0])){return;}
					// The record number is converted to a number before it goes into the query
					// text, so only a numeric value lands in the SQL.
					GlobalConstants.DlgTxt = "Select acppmt.lgrrec,acppmt.dscrpt,acppmt.chknum,acppmt.chkdte,acppmt.postyr,acppmt.actper,acppmt.amount,acppmt.dsctkn,acppmt.aplcrd,acppmt.achbch,acppmt.depdte From acppmt Where Recnum = " + ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text).ToString() + " Order By acppmt.chkdte Group By acppmt.recnum"; 
					// These globals set up the GridForm opened next: its title, DlgEdt 0, sorting
					// allowed on the grouped grid, and QGrdDrill 1.
					GlobalConstants.DlgTtl = "Invoice Payments"; GlobalConstants.DlgEdt = 0; GlobalConstants.AllowGridSortOnGroupedGrid = true; GlobalConstants.QGrdDrill = 1;
					ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Shw_Frm(null, 1, "GridForm");
					break;
				case 3 :  //  View Ledger Entry
					// Needs a saved record (positive number) and a ledger reference in Text1[31].
					if (ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text) > 0)
					{
						if (Text1[31].Text != "")
						{
							using (NorveTor.SQL.Connection db = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
							{
								RcdInf = ZalriRix.DataAccess.MiddleMan.GetField(db, "acrinv", "lgrrec", Text1[0].Text.Trim(), "recnum");
								// The lgrrec found for the Text1[31] value becomes DlgDrl for the
								// lgrtrn table view.
								DtsTch = ZalriRix.DataAccess.MiddleMan.GetField(db, "lgrtrn", "RecNum", Text1[31].Text, "lgrrec");
							}
							GlobalConstants.DlgDrl = DtsTch;
							ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Shw_Tbl("lgrtrn");
						}
						else
						{
							ZalriRix.Messaging.MBMessageBox.mbMsgBox("Unable to locate matching record in Ledger Transactions table.");
						}
					}
					else
					{
						ZalriRix.Messaging.MBMessageBox.mbMsgBox("You need to first select an existing record!");
					}
					break;
				case 4 :  //  View Batch
					Mnu_Batch_Click(Mnu_Batch, eventArgs);
					break;
			}
			Btn_View[Index].Enabled = false;
			Btn_View[Index].Enabled = true;
		}

		private void Btn_Wnd_Click(Object eventSender, System.EventArgs eventArgs)
		{
			// Scans Btn_Wnd downward from the upper bound; the loop stops with Index one above the
			// clicked button's position. Clicking Btn_Wnd[2] stops at Index 3 and uses Text1[2].
			int Index = Btn_Wnd.GetUpperBound(0) + 1; while (Btn_Wnd.GetValue(-1 + Index) != eventSender){ Index -= 1; }
			ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Wnd_Clk(Text1[Index - 1], ref Changes, ThsFle + ".phsnum", ThsFle + ".jobnum", "job");
		}

		private void Btn_Wnd_MouseEnter(Object eventSender, System.EventArgs eventArgs)
		{
			// Same hover flag as for the shortcut buttons: -1 over a lookup button, 0 after
			// leaving.
			LstFcs = -1;
		}

		private void Btn_Wnd_MouseLeave(Object eventSender, System.EventArgs eventArgs)
		{
			LstFcs = 0;
		}

		private void Check1_Click(Object eventSender, System.EventArgs eventArgs)
		{
			// -1 marks the record as having unsaved edits.
			Changes = -1;
		}

		private void Check1_CheckStateChanged(Object eventSender, System.EventArgs eventArgs)
		{
			// Routing state changes here means keyboard or code changes also set Changes.
			Check1_Click(eventSender, eventArgs);
		}

		private void Check1_KeyPress(Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
		{
			int KeyAscii = eventArgs.KeyChar;
			// Frm_Cmb_Prs can rewrite the key by ref; 0 means the key is consumed and marked
			// handled.
			ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Cmb_Prs(ref KeyAscii);
			if (KeyAscii == 0)
			{
				eventArgs.Handled = true;
			}
			// The possibly changed key is written back even when it was handled.
			eventArgs.KeyChar = Convert.ToChar(KeyAscii);
		}

		private void Comp_Click(Object eventSender, System.EventArgs eventArgs)
		{
			using (NorveTor.SQL.Connection db = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
			{
				decimal NewCmp = 0; decimal Ttl_AMnt = 0; decimal CmpRte = 0;
				// Workers' comp can be calculated only for a new record (number 0) or when an
				// invoice is set to be voided.
				bool isInvoiceToBeVoided = _payableInvoiceToVoid != null && _payableInvoiceToVoid.RecordNumber > 0;
				if (ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text) == 0 | isInvoiceToBeVoided)  // Cannot update impacted invoices!
				{
					// The vendor's rate is read from actpay before the empty-vendor check, so the
					// lookup also runs when no vendor is entered.
					CmpRte = ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.DataAccess.MiddleMan.GetField(db, "actpay", "cmprte", ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[5].Text).ToString(), "recnum"));
					if (Text1[5].Text == "")
					{
						ZalriRix.Messaging.MBMessageBox.mbMsgBox("Unable to calculate workers' compensation. No vendor entered.", 64);
						ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Set_Fcs(Text1[5]);
						return;
					}
					else if (CmpRte > 0)
					{
						// GetLgrActs fills the ledger accounts, including CmpAct; 0 means no
						// Worker's Comp Payable account is set up.
						GetLgrActs(db);
						if (CmpAct == 0)
						{
							ZalriRix.Messaging.MBMessageBox.mbMsgBox("Unable to calculate workers' compensation. No Worker's Comp Payable ledger account found. Account needs to be defined in General Ledger Setup (option 1-8).", 64);
							return;
						}
						// Totals column 7 of the grid as the base amount.
						Ttl_AMnt = ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Ttl(Grid1, 7);
						if (Math.Abs(Ttl_AMnt) > 0)
						{
							// A total of 10,000.00 at rate 2.5 gives 250.00, rounded to 2 places,
							// shown as currency in Text1[14], after which Dsp_Ttl refreshes the
							// totals.
							NewCmp = ZalriRix.NumberUtilities.MBNumber.Rnd_Num((Ttl_AMnt * CmpRte) / 100, 2);
							Text1[14].Text = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(NewCmp);
							Dsp_Ttl(db);
						}
						else
						{
							ZalriRix.Messaging.MBMessageBox.mbMsgBox("Unable to calculate workers' compensation. No invoice amount found.", 64);
						}
					}
					else if (Text1[14].Text.Length == 0)
					{
						ZalriRix.Messaging.MBMessageBox.mbMsgBox("Unable to calculate workers' compensation. No workers' comp rate found for this vendor.", 64);
						ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Set_Fcs(Text1[5]);
						return;
					}
					else if (ZalriRix.Messaging.MBMessageBox.mbMsgBox("The selected vendor does not have a rate for workers' compensation.\n\nDo you want to clear the existing workers' compensation amount?", 4) == MBMessageBox.mbYes)
					{
						Text1[14].Text = string.Empty;
						Dsp_Ttl(db);
					}
				}
				else
				{
					ZalriRix.Messaging.MBMessageBox.mbMsgBox("Workers' compensation cannot be calculated on existing invoices/credits!");
				}
			}
		}

		private void Ctc_Btn_Click(Object eventSender, System.EventArgs eventArgs)
		{
			decimal SubCntBal = 0;
			Vfy_Sub_Con(true, ref SubCntBal);
		}

		/// <summary>
		/// Always returns null; the result goes through SubCntBal, which keeps its input value when
		/// the subcontract is not found. With LoadForm false it only calculates, as a caller
		/// needing just the balance would use it.
		/// </summary>
		private object Vfy_Sub_Con(bool LoadForm, ref decimal SubCntBal)
		{
			using (NorveTor.SQL.Connection db = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
			{
				decimal Inv_Ttl = 0, SCn_QTw = 0;
				string RstSet = string.Empty, CntNum = string.Empty;
				decimal SCn_Rcd = 0, SCtotl = 0;
				string rctyMsk = string.Empty, conNum = string.Empty;
				rctyMsk = "###,###,###,###,##0.00";
				conNum = ZalriRix.StringUtilities.MBString.Str_Pad_Wrd(Text1[4].Text, 20).ToUpper();
				// Asking for two fields returns them tab-separated in one string; each Str_Nxt_Str
				// call takes the next piece, first the record number and then the contract total.
				CntNum = ZalriRix.DataAccess.MiddleMan.GetField(db, "subcon", "recnum,cntttl", conNum, "ctcnum");
				SCn_Rcd = ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref CntNum, "\t"));
				SCtotl = ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref CntNum, "\t"));
				if ((double) SCn_Rcd > 0)
				{
					// Adds up bdgprc of change lines for this subcontract with chgsts 1 whose
					// change order status is below 5.
					RstSet = "Select sbcgln.bdgprc From sbcgln,prmchg,sbcgln INNER JOIN prmchg ON sbcgln.recnum = prmchg.recnum Where sbcgln.vndctc = " + SCn_Rcd.ToString() + " And sbcgln.chgsts = 1 And prmchg.status < 5";
					string[] strAry = new string[2];
					foreach (string strC in (from x in SMBDA.MiddleMan_Extensions.ReadData(db, RstSet).GetFieldData()
											 select x))
					{
						strAry = ZalriRix.StringUtilities.MBString.ConvertToStringArray(strC);
						// Each row is split into an array and element 1 holds the selected value.
						SCn_QTw = SCn_QTw + ZalriRix.StringUtilities.MBString.Str_Num_Val(strAry[1]);
					}
					// The full edition sums subttl from invoices; other editions sum invttl.
					string tableName = "invttl";
					if (ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.Full)  //  cFull
					{
						tableName = "subttl";
					}
					// Matches invoices by upper-cased contract number with status below 5 and
					// invtyp 1; the invoice being voided is left out so it does not count against
					// the balance.
					RstSet = "Select " + tableName + " From AcpInv Where Ucase$(CtcNum) = '" + conNum.Replace("'", "''") + " ' And Status < 5 and invtyp = 1";
					if (_payableInvoiceToVoid != null && _payableInvoiceToVoid.RecordNumber > 0)
					{
						RstSet = RstSet + " And recnum <> " + _payableInvoiceToVoid.RecordNumber.ToString();
					}
					strAry = new string[2];
					foreach (string strC in (from x in SMBDA.MiddleMan_Extensions.ReadData(db, RstSet).GetFieldData()
											 select x))
					{
						strAry = ZalriRix.StringUtilities.MBString.ConvertToStringArray(strC);
						Inv_Ttl = Inv_Ttl + ZalriRix.StringUtilities.MBString.Str_Num_Val(strAry[1]);
					}
					// A 100,000 contract with 5,000 of approved changes and 60,000 invoiced leaves
					// 45,000.
					SubCntBal = SCtotl + SCn_QTw - Inv_Ttl;
					if (LoadForm)
					{
						ContractSummary.DefInstance.Text = "Subcontract Summary";
						ContractSummary.DefInstance.Text1[0].Text = SCtotl.ToString(rctyMsk);
						ContractSummary.DefInstance.Text1[1].Text = SCn_QTw.ToString(rctyMsk);
						ContractSummary.DefInstance.Text1[2].Text = ((SCtotl + SCn_QTw)).ToString(rctyMsk);
						ContractSummary.DefInstance.Text1[3].Text = Inv_Ttl.ToString(rctyMsk);
						// Guards the percent billed against division by zero; 60,000 over 105,000
						// gives about 57.14.
						if ((SCn_QTw + SCtotl) != 0)
						{
							ContractSummary.DefInstance.Text1[4].Text = ((Inv_Ttl / (SCn_QTw + SCtotl)) * 100).ToString(rctyMsk);
						}
						else
						{
							ContractSummary.DefInstance.Text1[4].Text = ZalriRix.StringUtilities.MBString.Str_Num_Val("0").ToString(rctyMsk);
						}
						ContractSummary.DefInstance.Text1[5].Text = SubCntBal.ToString(rctyMsk);
						// Hides the summary controls not used here, puts Close under the last
						// amount box aligned to its right edge, and sizes the form around it.
						ContractSummary.DefInstance.Text1[6].Enabled = false;
						ContractSummary.DefInstance.Text1[6].Visible = false;
						ContractSummary.DefInstance.Text1[7].Visible = false;
						ContractSummary.DefInstance.Text1[8].Visible = false;
						ContractSummary.DefInstance.Label1[6].Visible = false;
						ContractSummary.DefInstance.Label1[7].Visible = false;
						ContractSummary.DefInstance.Label1[8].Visible = false;
						ContractSummary.DefInstance.PctCtc[1].Visible = false;
						ContractSummary.DefInstance.PctCtc[2].Visible = false;
						ContractSummary.DefInstance.groupBox1.Visible = false;
						ContractSummary.DefInstance.groupBox2.Visible = false;
						ContractSummary.DefInstance.btnCalculate.Visible = false;
						ContractSummary.DefInstance.Command1[1].Visible = false;
						ContractSummary.DefInstance.Command1[2].Text = "Close";
						ContractSummary.DefInstance.Command1[2].Top = ContractSummary.DefInstance.Text1[5].Top + ContractSummary.DefInstance.Text1[5].Height + ContractSummary.DefInstance.Text1[0].Top;
						ContractSummary.DefInstance.Command1[2].Left = ContractSummary.DefInstance.Text1[5].Left + ContractSummary.DefInstance.Text1[5].Width - ContractSummary.DefInstance.Command1[2].Width;
						ContractSummary.DefInstance.Width = ContractSummary.DefInstance.Command1[2].Left + ContractSummary.DefInstance.Command1[2].Width + ContractSummary.DefInstance.formMargin;
						// Height is the border and title height plus the button's bottom plus half
						// a button as margin.
						ContractSummary.DefInstance.Height = (ContractSummary.DefInstance.Height - ContractSummary.DefInstance.ClientRectangle.Height) + ContractSummary.DefInstance.Command1[2].Top + ContractSummary.DefInstance.Command1[2].Height + (ContractSummary.DefInstance.Command1[2].Height / 2);
						ContractSummary.DefInstance.btnHelp.Visible = false;
						ContractSummary.DefInstance.HelpContextID = 0;
						ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Shw_Frm(ContractSummary.DefInstance, 1);
					}
				}
				else
				{
					ZalriRix.Messaging.MBMessageBox.mbMsgBox("Subcontract record not found!", 64);
					ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Set_Fcs(Text1[4]);
				}
				return null;
			}
		}

		private void Frm4_2_Activated(Object eventSender, System.EventArgs eventArgs)
		{
			// A SkipActivate of -1 suppresses exactly one Activated event and then resets.
			if (GlobalConstants.SkipActivate == -1)
			{
				GlobalConstants.SkipActivate = 0;
				return;
			}

			// The custom field screen is shown again only when the form is not maximized and there
			// are custom fields with the redisplay flag set.
			if (WindowState != FormWindowState.Maximized)
			{
				if (_udfMan.UDFData.Count > 0 && _udfMan.RedisplayCustomFieldEntry)
				{
					//Reset our flag after the first Activated occurs.
					//  That way, on subsequent Activated events, the custom fields will only show again
					//  if the user did something explicit to trigger that.
					_udfMan.RedisplayCustomFieldEntry = false;
					ShowCustomFieldsScreen(false, true);
				}
			}
		}
	}
}
