/*
 * Handles keyboard, mouse and cell-movement events for the part-line grid Grid1 and the InvStatus
 * combo boxes, plus the autocost, copy, count, help and void menu commands of an inventory
 * allocation form. Grid and combo handling is mostly passed to GridManager and FormManager. The
 * shared EntDta field holds a cell's text from before an edit, and a change to it triggers part
 * imports and total recalculation. Changes is passed by reference to those helpers and set
 * directly by the status combo. Autocost sums line costs per cost code and cost type into InvCst
 * before saving, and the void command picks its path from the record's invalc status, with status
 * 5 marking a void record.
 */
using ZalriRix.MasterBuilder.ApplicationSupport;
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.CodePort.FormsDesign;
using ZalriRix.MasterBuilder.CodePort.Grids;
using ZalriRix.MasterBuilder.CodePort.VBDomainObjects;
using ZalriRix.MasterBuilder.CodePort.VBRuntimeLibrary;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.UserMessages;
using SDF = ZalriRix.DateUtilities.MBDate;
using NorveTor.SQL;
using NorveTor.SQL.Exceptions;
using NorveTor.SQL.Interop;
using ZalriRix.BusinessObjects.Common;
using ZalriRix.BusinessLogic;
using ZalriRix.BusinessLogic.UDF;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.DataAccess;
using ZalriRix.Messaging;
using ZalriRix.StringUtilities;
using ZalriRix.MasterBuilder.Posting;
using ZalriRix.DateUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.UIManagement;
using System;
using System.Text;
using Xml = System.Xml;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Drawing.Design;
using System.Reflection;
using Microsoft.CSharp;
using InventoryProcessor = ZalriRix.BusinessLogic.InventoryProcessor;

#pragma warning disable 219, 162

namespace ZalriRix.MasterBuilder.Forms.Inventory
{
	using GL = ZalriRix.BusinessLogic.GL;
	partial class Frm12_2: ZalriRix.MasterBuilder.CodePort.Controls.VbxForm
	{
		//===============================================================================
		private void Grid1_KeyDownEvent(Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
		{
			int RetVal = 0;
			
			// Handle cell change history
			if (eventArgs.KeyCode == Keys.F12 && Grid1.CurrentCellHasChangeHistory)
			{
				// F12 on a cell with change history shows that cell's history. History entries are
				// keyed by the part number text in the invtln.prtnum column of the current row and
				// by the data field of the current column, so both must match.
				int indexPrtnum = GridManager.GetColumnNumberOfField(Grid1, "invtln.prtnum");
				string dataField = GridManager.GetFieldOfColumnNumber(Grid1, Grid1.Col);
				List<FieldChange> cellHistories = gridHistories.FindAll(x => x.RecordKey == Grid1.get_TextMatrix(Grid1.Row, indexPrtnum) && x.DataField == dataField);
				if (cellHistories.Count > 0)
				{
					RecordHistory.ShowFieldHistory(cellHistories, cellHistories[0].DataField, "Part", Grid1.get_TextMatrix(Grid1.Row, indexPrtnum), string.Empty, this);
				}
				// Handled is set even when no entries match, so F12 on a history cell never
				// reaches the normal grid key handling below.
				eventArgs.Handled = true;
				return;
			}

			// Grd_Dwn_Spc runs for every key that gets this far, before the F8 and Grd_Dwn branch,
			// and takes EntDta by reference.
			GridManager.Grd_Dwn_Spc(ref EntDta, Grid1, eventArgs.KeyCode, eventArgs.Modifiers);
			// F8 opens the pick list only when a single cell is selected (Col equals ColSel and
			// Row equals RowSel). A multi-cell selection goes to Grd_Dwn instead. The connection
			// is disposed as soon as Pck_Lst returns.
			if (eventArgs.KeyCode == Keys.F8 && Grid1.Col == Grid1.ColSel && Grid1.Row == Grid1.RowSel)
			{
				using (Connection dbConn = DatabaseConnection.singleton.Database.CreateConnection())
				{
					Pck_Lst(dbConn);
				}
			}
			else
			{
				GridManager.Grd_Dwn(ref RetVal, 0, ref Changes, Grid1, Text2, eventArgs.KeyCode, eventArgs.Modifiers, Btn_Gtx[1]);
				if (IsShowingSecurity)
				{
					FormManager.UpdateSecurityIndicator(Grid1);
				}
			}
			
			// Delete and Ctrl+X change cell contents, so the displayed totals are refreshed after
			// the grid has handled the key.
			if (eventArgs.KeyCode == Keys.Delete || (eventArgs.Modifiers == System.Windows.Forms.Keys.Control && eventArgs.KeyCode == System.Windows.Forms.Keys.X))
			{
				Dsp_Ttl();
			}
		}
		
		private void Grid1_KeyPressEvent(Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
		{
			int KeyAscii = eventArgs.KeyChar;

			// Any change Grd_Prs makes to KeyAscii stays local, because eventArgs.KeyChar is not
			// reassigned here.
			GridManager.Grd_Prs(ref KeyAscii, Grid1, Text2, ref Changes, Btn_Gtx[1]);
		}
		
		private void Grid1_LeaveCellSpecial(Object eventSender, System.EventArgs eventArgs)
		{
			decimal ExtCst = 0;
			int C = 0;
			int I = 0;
			int J = 0;
			int K = 0;
			string CstCde = String.Empty;
			string Cs2Cde = String.Empty;
			string Cs3Cde = String.Empty;
			string Cs4Cde = String.Empty;
			string Cs5Cde = String.Empty;
			int Lcn = 0;
			int Qty = 0;
			string Prt = String.Empty;
			
			// Work is done only while Grid1.Redraw is true, so cell changes made with redraw
			// turned off trigger no part import and no recalculation.
			if (Grid1.Redraw)
			{
				switch (Grid1.Col)
				{
					case 1:
						// Part# column 
						if (EntDta != Grid1.CtlText)
						{
							if (Grid1.CtlText.Length > 0)
							{
								using (Connection dbConn = DatabaseConnection.singleton.Database.CreateConnection())
								{
									// Column and field pairs for Grd_Imp: column 2 gets prtnme, 3
									// gets alpnum, 4 gets prtunt and 6 gets avgcst from the part
									// record.
									Prt = "2,prtnme,3,alpnum,4,prtunt,6,avgcst";
									// Qty is -1 when Mnu_Manufact is checked and 0 otherwise. The
									// remaining zero and empty locals are fixed arguments to
									// Grd_Imp.
									Qty = (Mnu_Manufact.Checked) ? -1 : 0;
									GridManager.Grd_Imp(dbConn, Lcn, Cs5Cde, Cs4Cde, Cs3Cde, Cs2Cde, CstCde, K, J, I, 1, Grid1, Prt, C, ExtCst, Qty);
									Clc_Ttl();
									// EntDta is updated here so that the general check below does
									// not run Clc_Ttl a second time for the same edit.
									EntDta = Grid1.CtlText;
								}
							}
						}
						break;
				}
				
				// Any other column whose text changed also recalculates totals, and EntDta is then
				// set to the new text.
				if (EntDta != Convert.ToString(Grid1.CtlText))
				{
					Clc_Ttl();
					EntDta = Grid1.CtlText;
				}
			}
		}
		
		private void Grid1_LeaveCell(Object eventSender, System.EventArgs eventArgs)
		{
			GridManager.Grd_Lvc(Grid1);
		}
		
		private void Grid1_Leave(Object eventSender, System.EventArgs eventArgs)
		{
			GridManager.Grd_Lfc(Grid1, Text2, Btn_Gtx[1]);
		}
		
		private void Grid1_MouseDownEvent(Object eventSender, System.Windows.Forms.MouseEventArgs eventArgs)
		{
			// The popup menu and its text are passed by reference so GridManager can show and
			// update them at the click point.
			GridManager.Grd_Mse_Dwn(eventArgs.Button, ref Mnu_PopUp, Btn_Gtx[1], Grid1, Text2, this, String.Empty, ref TextPop, new System.Drawing.Point(eventArgs.X, eventArgs.Y), ref popup);
		}
		
		void Grid1_MultiCellSelectionChanged(object Sender, EventArgs e)
		{
			// Status bar panel 1 shows the sum of the selected cells whenever the multi-cell
			// selection changes.
			StatusBar1.Items[1].Text = Grid1.GetTextForSumOfSelectedCells();
		}
		
		private void Grid1_RowColChange(Object eventSender, System.EventArgs eventArgs)
		{
			string Dsc = String.Empty;
			
			string Prt = String.Empty;
			string PrtLoc = String.Empty;
			string Ser1 = String.Empty;
			string Stk = String.Empty;
			string Wht = String.Empty;

			// Grd_Chg runs on every move, even when redraw is off, and receives whether the record
			// number box is enabled.
			GridManager.Grd_Chg(Btn_Gtx[1], Text2, Grid1, Text1[0].Enabled);
			
			if (Grid1.Redraw)
			{
				StatusBar1.Items[1].Text = Grid1.GetTextForSumOfSelectedCells();
				using (Connection dbConn = DatabaseConnection.singleton.Database.CreateConnection())
				{
					switch (Grid1.Col)
					{
						case 5:
							// Part caches the part whose defaults were last loaded. Get_Prt_Dfts
							// runs again only when column 1 of this row holds a different numeric
							// value, so moving between columns of a row with part 120 loads its
							// defaults once.
							if (Grid1.get_TextMatrix(Grid1.Row, 1).Str_Num_Val() != Part.Str_Num_Val())
							{
								Get_Prt_Dfts(dbConn, ref Part, ref Wht, ref Stk, ref Prt, ref Ser1, ref Dsc, ref Stock, ref PartLoc, ref PrtLoc, ref Serial);
							}
							// When the part has a serial value, column 5 defaults to 1.0000.
							if (Serial.Length > 0)
							{
								GridManager.Grd_Dft(2, Text2, Grid1, "1.0000");
							}
							break;
						case 8:
							if (Grid1.get_TextMatrix(Grid1.Row, 1).Str_Num_Val() != Part.Str_Num_Val())
							{
								Get_Prt_Dfts(dbConn, ref Part, ref Wht, ref Stk, ref Prt, ref Ser1, ref Dsc, ref Stock, ref PartLoc, ref PrtLoc, ref Serial);
							}
							// Column 8 stays editable only for parts with a serial value. For
							// other parts the editor properties are reset.
							if (Serial.Length == 0)
							{
								GridManager.Grd_Prop_Reset(Grid1, Text2, Btn_Gtx[1]);
							}
							else
							{
								Text2.Enabled = true;
								Text2.BackColor = SystemColors.Window;
							}
							break;
						case 9:
							// The location default is offered only when column 9 is still empty,
							// so a location the user already entered is never overwritten.
							if (Grid1.get_TextMatrix(Grid1.Row, 9).Length == 0)
							{
								if (Grid1.get_TextMatrix(Grid1.Row, 1).Str_Num_Val() != Part.Str_Num_Val())
								{
									Get_Prt_Dfts(dbConn, ref Part, ref Wht, ref Stk, ref Prt, ref Ser1, ref Dsc, ref Stock, ref PartLoc, ref PrtLoc, ref Serial);
								}
								if (PartLoc.Length > 0)
								{
									// The default is shown as the location number, a dash and its
									// invloc name. For example, location 12 shows as "12 - "
									// followed by that name.
									PrtLoc = MiddleMan.GetField(dbConn, "invloc", "locnme", PartLoc, "recnum");
									GridManager.Grd_Dft(2, Text2, Grid1, PartLoc + " - " + PrtLoc);
								}
							}
							break;
					}
				}
			}
		}
		
		private void InvStatus_Click(Object eventSender, System.EventArgs eventArgs)
		{
			// Changes is set to -1, the same field the grid handlers pass by reference to their
			// helpers.
			Changes = -1;
		}

		private void InvStatus_SelectedIndexChanged(object eventSender, EventArgs eventArgs)
		{
			// A change of selection goes through the same path as a click.
			InvStatus_Click(eventSender, eventArgs);
		}

		private void InvStatus_Enter(Object eventSender, System.EventArgs eventArgs)
		{
			// InvStatus is a control array, so the sender's position in it picks the control that
			// receives focus handling.
			int Index = Array.IndexOf(InvStatus, eventSender);
			FormManager.Frm_Cmb_Gfc(InvStatus[Index]);
		}
		
		private void InvStatus_KeyDown(Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
		{
			int KeyCode = (int) eventArgs.KeyCode;

			// Handle history
			if (IsShowingFieldHistory)
			{
				if (((VbxComboBox)eventSender).HasChangeHistory && eventArgs.KeyCode == Keys.F12)
				{
					VbxComboBox ctrl = ((VbxComboBox)eventSender);
					RecordHistory.ShowFieldHistory(headerHistories, ctrl.DataField, "Inventory Allocation", Text1[0].Text, this);
				}

				eventArgs.Handled = true;
				return;
			}

			// In security mode, F7 is the only key that passes through to the combo handling
			// below.
			if (IsShowingSecurity && eventArgs.KeyCode != Keys.F7)
			{
				eventArgs.Handled = true;
				return;
			}

			int Index = Array.IndexOf(InvStatus, eventSender);
			// KeyCode is an int copy, so any change Frm_Cmb_Dwn makes to it does not reach
			// eventArgs.
			FormManager.Frm_Cmb_Dwn(InvStatus[Index], ref KeyCode);

			if (IsShowingSecurity)
			{
				Index = Array.IndexOf(InvStatus, eventSender);
				FormManager.UpdateSecurityIndicator(InvStatus[Index]);
			}
		}
		
		private void InvStatus_KeyPress(Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
		{
			int KeyAscii = eventArgs.KeyChar;

			FormManager.Frm_Cmb_Prs(ref KeyAscii);
			// A KeyAscii of 0 from Frm_Cmb_Prs cancels the key: Handled is set, and KeyChar
			// becomes the null character.
			if (KeyAscii == 0)
			{
				eventArgs.Handled = true;
			}
			eventArgs.KeyChar = Convert.ToChar(KeyAscii);
		}
		
		public void Mnu_AuotCost_Click(Object eventSender, System.EventArgs eventArgs)
		{
			string CstChr = String.Empty;
			string ExpStr = String.Empty;
			int AryVal = 0;
			int AryCnt = 0;
			string CstStr = String.Empty;
			int OldRow = 0;
			decimal RcdCst = 0;
			int AcType = 0;
			decimal ExtCst = 0;
			string CstDfs = String.Empty;
			string LyrNum = String.Empty;
			string ActNum = String.Empty;
			int ScanRow = 0;
			string PrtNum = String.Empty;
			string Ile = String.Empty;
			string DteStr = String.Empty;
			decimal JobRow = 0;
			
			string[] RdCol = null;
			
			// Autocost runs only for a record not yet saved, that is, with a record number of
			// zero, and it needs a nonzero job in Text1[2].
			if (Text1[0].Text.Str_Num_Val() == decimal.Zero)
			{
				using (Connection dbConn = DatabaseConnection.singleton.Database.CreateConnection())
				{
					JobRow = Text1[2].Text.Str_Num_Val();
					if (JobRow == decimal.Zero)
					{
						MBMessageBox.mbMsgBox("Unable to Autocost. No valid Job found!");
						return;
					}
					Cursor.Current = Cursors.WaitCursor;
					if (Text1[3].Text.Length > 0)
					{
						DteStr = Text1[3].Text.Trim();
					}
					LyrNum = Text1[14].Text;
					// Slot 0 of tot keeps the grand total. Slots 1 to AryCnt pair a
					// "code<tab>type" key in cst with its summed cost, so at most 100 distinct
					// pairs fit, and cst[0] is left empty.
					string[] cst = new string[101];
					decimal[] tot = new decimal[101];
					CstStr = GridManager.Grd_Get(Grid1, 1, 0, 1, 0);
					// Each pass, Grd_Lin moves the next grid row from CstStr into RdCol. The loop
					// ends when Str_Not_Ins with GrdStp returns false.
					while (MBString.Str_Not_Ins(0, CstStr, GlobalConstants.GrdStp))
					{
						ScanRow++;
						RdCol = new string[Grid1.Cols];
						GridManager.Grd_Lin(ref OldRow, ref CstStr, RdCol);
						ExtCst = RdCol[7].Str_Num_Val();
						ActNum = RdCol[10];
						PrtNum = RdCol[12];
						ExpStr = "";
						if (ActNum.Length > 0)
						{
							// The account type of the line's ledger account is read only when an
							// account is present. Otherwise ExpStr stays empty and the line is
							// skipped.
							ExpStr = MiddleMan.GetField(dbConn, "lgract", "acttyp", ActNum, "recnum");
						}
						if (Math.Abs(ExtCst) > 0)
						{
							// Only lines with a nonzero extended cost and account type "13" or "3"
							// are grouped.
							if (ExpStr == "13" || ExpStr == "3")
							{
								// The part's default cost code and cost type come back
								// tab-separated. If either is missing or zero, autocost stops and
								// resets the cursor.
								Ile = MiddleMan.GetField(dbConn, "tkfprt", "cstcde,csttyp", RdCol[1].Str_Num_Val().ToString(), "recnum");
								RcdCst = MBString.Str_Nxt_Str(1, ref Ile, "\t").Str_Num_Val();
								AcType = (int) MBString.Str_Nxt_Str(1, ref Ile, "\t").Str_Num_Val();
								if (RcdCst == decimal.Zero || AcType == 0)
								{
									Cursor.Current = Cursors.Default;
									MBMessageBox.mbMsgBox("Unable to Autocost. Missing default cost code or cost type on part# " + RdCol[1]);
									return;
								}
								CstChr = RcdCst.ToString().Trim() + "\t" + AcType.ToString();
								// Lines with a value in RdCol[12] add their cost with the sign
								// reversed.
								if (PrtNum.Length > 0)
								{
									ExtCst = -ExtCst;
								}
								// Example: lines (code 10, type 1, 50), (10, 1, 25) and (20, 2,
								// -5) give cst[1] "10<tab>1" with tot[1] 75, cst[2] "20<tab>2"
								// with tot[2] -5, and tot[0] 70. Str_Sch_Lst returns the matching
								// slot, or 0 when the key is new.
								if (AryCnt == 0)
								{
									AryCnt = 1;
									tot[AryCnt] = ExtCst;
									cst[1] = CstChr;
								}
								else
								{
									AryVal = MBString.Str_Sch_Lst(cst, CstChr);
									if (AryVal > 0)
									{
										tot[AryVal] = tot[AryVal] + ExtCst;
									}
									else
									{
										AryCnt++;
										tot[AryCnt] = ExtCst;
										cst[AryCnt] = CstChr;
									}
								}
								tot[0] = tot[0] + ExtCst;
							}
						}
					}
					ExpStr = "";
					// Str_Nxt_Str takes cst[i] by reference and uses up the key while splitting
					// it. Each pair becomes one carriage-return-ended row of job, LyrNum, date,
					// "code - name", "type - name" and the formatted total.
					for (int i = 1; i <= AryCnt; i++)
					{
						RcdCst = MBString.Str_Nxt_Str(1, ref cst[i], "\t").Str_Num_Val();
						AcType = (int) MBString.Str_Nxt_Str(1, ref cst[i], "\t").Str_Num_Val();
						CstDfs = RcdCst.ToString() + " - " + MiddleMan.GetField(dbConn, "cstcde", "cdenme", RcdCst.ToString(), "recnum");
						string CstAct = AcType.ToString() + " - " + MiddleMan.GetField(dbConn, "csttyp", "typnme", AcType.ToString(), "recnum");
						ExpStr = ExpStr + "\t" + Text1[2].Text + "\t" + LyrNum + "\t" + DteStr + "\t" + CstDfs + "\t" + CstAct + "\t" + MBString.Str_Fmt_Cur(tot[i]) + "\r";
					}
					GridManager.Grd_Put(InvCst.Grid1, 1, 0, 2, 0, ExpStr);
					// Both InvCst total labels show the same grand total, tot[0].
					InvCst.lbl_LgrTotal.Text = tot[0].ToString("###,###,##0.00");
					InvCst.lbl_CostTotal.Text = tot[0].ToString("###,###,##0.00");
					// If BudgetIsVerified returns false, InvCst is shown and saved through its own
					// handler, and this form is not saved. Otherwise this form's save runs
					// directly.
					if (!InvCst.BudgetIsVerified(dbConn, true))
					{
						FormManager.Frm_Shw_Frm(InvCst);
						Cursor.Current = Cursors.Default;
						InvCst.Mnu_Save_Click(eventSender, eventArgs);
						return;
					}
					Cursor.Current = Cursors.Default;
					Mnu_Save_Click(Mnu_Save, eventArgs);
				}
			}
			else
			{
				MBMessageBox.mbMsgBox("Autocost is not available for existing records!");
			}
		}

		public void mnu_Context_Click(Object eventSender, System.EventArgs eventArgs)
		{
			using (var help = new ZalriRix.HelpViewer.HelpManager(ZalriRix.HelpViewer.HelpSystem.RalviZo, AppInit.GateKeeper.GetProductEdition()))
			{
				// The help manager is disposed once ShowHelp returns.
				help.ShowHelp(HelpContextID);
			}
		}
		
		public void Mnu_Copy_Click(Object eventSender, System.EventArgs eventArgs)
		{
			// Default
			OrgSts = (int) InvStatus[0].Text.Str_Num_Val();
			// OrgSts and CpyTxt keep the current status and form text for a later paste.
			CpyTxt = FormManager.Frm_Cpy_Txt(this);
			// UDF Copy
			_copyUDMan = new UDFManager();
			// New UDFObject instances are built from each entry, so the copy does not share
			// objects with _udfMan.
			foreach (var oj in _udfMan.UDFData)
			{
				UDFObject odata = new UDFObject(oj.TableDotField, oj.DisplayOrder, oj.Value, oj.IsCheckbox);
				_copyUDMan.UDFData.Add(odata);
			}
		}
		
		public void Mnu_Count_Click(Object eventSender, System.EventArgs eventArgs)
		{
			using (Connection dbConn = DatabaseConnection.singleton.Database.CreateConnection())
			{
				int N = 0;
				// Counts the records of the table named by ThsFle and reports the number.
				N = DBFunctions.Dbs_Rcd_Cnt(dbConn, ThsFle);
				MBMessageBox.mbMsgBox(N.ToString() + " records found.");
			}
		}
		
		public void Mnu_Delete_Click(Object eventSender, System.EventArgs eventArgs)
		{
			using (Connection dbConn = DatabaseConnection.singleton.Database.CreateConnection())
			{
				decimal Cst = 0;
				decimal Ext = 0;
				decimal Lgr = 0;
				decimal Prt = 0;
				decimal Rcd = 0;
				StringBuilder JbJobNum = new StringBuilder();
				JbJobNum.Append(string.Empty);
				string JobNum = string.Empty;
				string Sql = string.Empty;
				int ScnLne = 0;
				int ThsPrd = 0;
				decimal ThsRcd = 0;
				int ThsTyp = 0;
				int ThsYar = 0;
				int WkCost = 0;
				bool ReResvStat = false;
				InventoryProcessor.InvPartQtyTotal[] PrtCnt = new InventoryProcessor.InvPartQtyTotal[1];
				
				// An expired subscription blocks voiding before any other check.
				if (GlobalConstants.IsExpiredSubscription)
				{
					int Rsp = 0;
					MessageStrings.Std_Msg((int) MessageStrings.eStandardMessage.MsgSub, ref Rsp, "");
					return;
				}
				// Voiding needs a supervisor or a nonzero FrmVoid.
				if (!ZalriRix.BusinessLogic.Security.IsCurrentUserSupervisor && FrmVoid == 0)
				{
					MBMessageBox.mbMsgBox("You have not been granted rights to void records in this company!");
					return;
				}
				
				ThsRcd = Text1[0].Text.Str_Num_Val();
				if (ThsRcd > decimal.Zero)
				{
					// The status is read from invalc, not from the combo box. Below status 4,
					// unsaved changes must be saved first.
					ThsTyp = (int) MiddleMan.GetField(dbConn, "invalc", "status", ThsRcd.ToString(), "recnum").Str_Num_Val();
					if (ThsTyp < 4)
					{
						if (IsRecordChanged() != 0)
						{
							int Rsp = 0;
							MessageStrings.Std_Msg((int) MessageStrings.eStandardMessage.MsgSav, ref Rsp, "");
							return;
						}
					}
					// FrmPrd and FrmYar come from the toolbar, while the record's own period and
					// year come from Text1[29] and Text1[27]. Both are used by VerifyVoid.
					mbToolBar1.GetPeriodAndYearFromButton(out int FrmPrd, out int FrmYar);
					ThsPrd = (int) Text1[29].Text.Str_Num_Val();
					ThsYar = (int) Text1[27].Text.Str_Num_Val();
					
					switch (ThsTyp)
					{
						// Statuses 1 and 2 only need the status set to 5. On an SQL error the
						// message is shown and the form is left as it is.
						case 2:
						case 1:
							try
							{
								using (var trans = dbConn.BeginTransaction())
								{
									MiddleMan.IsUpdatedField(trans, "invalc", "status", "5", ThsRcd.ToString(), "recnum", false);
									trans.Commit();
								}
							}
							catch (SQLException SQLex)
							{
								MessageStrings.ShowSQLErrorMessage(SQLex.Message);
								return;
							}
							Mnu_New_Click(Mnu_New, eventArgs);
							break;
						case 3:
							// For status 3, the status update and Rev_Hld share one transaction on
							// a second connection, so both commit together or neither does.
							using (Connection dbConn2 = DatabaseConnection.singleton.Database.CreateConnection())
							{
								try
								{
									using (var trans2 = dbConn2.BeginTransaction())
									{
										MiddleMan.IsUpdatedField(trans2, "invalc", "status", "5", ThsRcd.ToString(), "recnum", false);
										InventoryProcessor.Rev_Hld(trans2, ThsRcd);
										trans2.Commit();
									}
								}
								catch (SQLException SQLex)
								{
									MessageStrings.ShowSQLErrorMessage(SQLex.Message);
									return;
								}
							}
							
							Mnu_New_Click(Mnu_New, eventArgs);
							break;
						case 4:
							// Actual cost
							
							if (Text1[31].Text.Str_Num_Val() == decimal.Zero)
							{
								MBMessageBox.mbMsgBox("Unable to void transaction. Create a reversing Inventory Allocation entry.");
								return;
							}
							
							Rcd = Text1[31].Text.Str_Num_Val();
							if (JobSecurity.NoJobSecurityAccessToCostRecordsForTransaction(dbConn, Rcd, false))
							{
								MBMessageBox.mbMsgBox("Unable to void. This transaction has a job reference that you don't have security access to.");
								return;
							}
							
							// A period of 0 only produces the prior-year message and falls through
							// to break without voiding.
							if (ThsPrd == 0)
							{
								MBMessageBox.mbMsgBox("Entries posted to prior year cannot be voided!", 64, "");
							}
							else
							{
								// The checks run in this order: duplicate ledger reference,
								// unsaved changes, then period verification. Each failure returns
								// before any data changes.
								if (LedgerProcessor.HasDuplicateLedgerRef(dbConn, Rcd))
								{
									return;
								}
								if (IsRecordChanged() != 0)
								{
									int Rsp = 0;
									MessageStrings.Std_Msg((int) MessageStrings.eStandardMessage.MsgSav, ref Rsp, "");
									return;
								}
								if (!LedgerProcessor.VerifyVoid(dbConn, ThsPrd, ThsYar, FrmPrd, FrmYar))
								{
									return;
								}
								
								Cursor.Current = Cursors.WaitCursor;
								// The same state Mnu_Copy_Click sets is captured before the form
								// is cleared.
								OrgSts = (int) InvStatus[0].Text.Str_Num_Val();
								CpyTxt = FormManager.Frm_Cpy_Txt(this);
								
								JbJobNum.Length = 0;
								JobNum = "jobcst.jobnum";
								// Reads the active job cost rows linked to ledger record Rcd.
								Sql = "Select " + JobNum + " from jobcst where lgrrec = " + Rcd.ToString() + " and active = 1";
								
								RowData IleDta = dbConn.ReadData(Sql);
								List<string> IleLst = IleDta.GetFieldData();
								foreach (string IleLne in IleLst)
								{
									string[] IleFlds = MBString.ConvertToStringArray(IleLne);
									// Collects each distinct job number that equals the form's job
									// in Text1[2]. The IndexOf check on the number plus CrtLnf
									// stops duplicates.
									if (JbJobNum.ToString().IndexOf(IleFlds[1] + GlobalConstants.CrtLnf) + 1 == 0 && Text1[2].Text.Str_Num_Val() == IleFlds[1].Str_Num_Val())
									{
										JbJobNum.Append(IleFlds[1] + GlobalConstants.CrtLnf);
									} 
								}
								// If any jobs were collected, answering No to the warning cancels
								// the void and restores the cursor.
								if (JbJobNum.ToString().Length > 0 && MBMessageBox.mbMsgBox("Warning: Cost on the following jobs are currently being processed for T+M billing." + GlobalConstants.CrtLnf + JbJobNum.ToString() + "Voiding this record can inappropriately effect the billing process." + "\n\nDo you want to continue?", 0x104, "") == MBMessageBox.mbNo)
								{
									Cursor.Current = Cursors.Default;
									return;
								}
								WkCost = GL.Lgr_Inv_Method(dbConn);
								// For each grid line, column 1 is the part, 5 the quantity, 9 and
								// 12 the cost and ledger records. Example: Ext 4 with Cst 0 and
								// Lgr 88 is consolidated as +4 and then checked against record 88.
								for (ScnLne = 1; ScnLne <= GridManager.Fnd_Lst(Grid1); ScnLne++)
								{
									if (Grid1.get_TextMatrix(ScnLne, 1).Length > 0)
									{
										Prt = Grid1.get_TextMatrix(ScnLne, 1).Str_Num_Val();
										Ext = Grid1.get_TextMatrix(ScnLne, 5).Str_Num_Val();
										Cst = Grid1.get_TextMatrix(ScnLne, 9).Str_Num_Val();
										Lgr = Grid1.get_TextMatrix(ScnLne, 12).Str_Num_Val();
										// Lines missing either record add their quantity to
										// PrtCnt. A positive Cst negates the quantity first, and
										// that negated value is also what Vfy_Ivt receives.
										if (Cst == decimal.Zero || Lgr == decimal.Zero)
										{
											if (Cst > decimal.Zero)
											{
												Ext = -Ext;
											}
											InventoryProcessor.Consolidate_Part_Qty(Prt, (double) Ext, ref ReResvStat, ref PrtCnt);
										}
										if (Cst > decimal.Zero)
										{
											string Msg = string.Empty;
											// A nonzero result from either Vfy_Ivt check aborts
											// the whole void before the transaction starts.
											if (InventoryProcessor.Vfy_Ivt(dbConn, false, out Msg, Ext, Prt, Cst, false, WkCost, Rcd) != 0)
											{
												Cursor.Current = Cursors.Default;
												return;
											}
										}
										if (Lgr > decimal.Zero)
										{
											string Msg = string.Empty;
											if (InventoryProcessor.Vfy_Ivt(dbConn, false, out Msg, Ext, Prt, Lgr, false) != 0)
											{
												Cursor.Current = Cursors.Default;
												return;
											}
										}
									}
								}
								// The consolidated totals are checked only when
								// Consolidate_Part_Qty set ReResvStat. A true result aborts.
								if (ReResvStat)
								{
									if (InventoryProcessor.Vfy_Total_Qty(dbConn, false, PrtCnt))
									{
										Cursor.Current = Cursors.Default;
										return;
									}
								} 
								
								try
								{
									using (var trans1 = dbConn.BeginTransaction())
									{
										// Error - no LgrDed record to Return
										if (GL.Lgr_Vod_Rcd(trans1, LedgerProps.LgrDed, decimal.Zero, Rcd, ThsPrd, ThsYar, AppInit.GateKeeper.GetProductEdition()) == 0)
										{
											// A zero from Lgr_Vod_Rcd rolls back the transaction,
											// so nothing is written.
											trans1.Rollback();
											MBMessageBox.mbMsgBox("Warning! Unable to void transaction!");
											Cursor.Current = Cursors.Default;
											return;
										}
										
										// The job cost void, the status update and the reversing
										// history entry commit in the same transaction as the
										// ledger void.
										GL.Lgr_Vod_Jbc(trans1, 1, Rcd);
										MiddleMan.IsUpdatedField(trans1, "invalc", "status", "5", ThsRcd.ToString(), "recnum", false);
										
										//Insert INVALC 2nd Journal Entry
										Cst = Text1[31].Text.Str_Num_Val();
										// Cst is reused to hold the ledger record from Text1[31]
										// for Rev_Hst, with type 23, the current date and the
										// record's period.
										InventoryProcessor.Rev_Hst(trans1, Cst, 23, MBDate.CurDte(), ThsPrd);
										
										trans1.Commit();
									}
								}
								catch (SQLException SQLex)
								{
									MessageStrings.ShowSQLErrorMessage(SQLex.Message);
									Cursor.Current = Cursors.Default;
									return;
								}
								
								Mnu_New_Click(Mnu_New, eventArgs);
								Cursor.Current = Cursors.WaitCursor;
							}
							break;
						case 5:
							// Status 5 means the record is already void, so nothing is changed.
							MBMessageBox.mbMsgBox("Unable to void. This record is already void!");
							break;
					}
				}
				else
				{
					// A record number of zero or less reaches this branch.
					MBMessageBox.mbMsgBox("Record# needs to be entered.", 64, "");
				}
			}
		}
	}
}
