using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using NorveTor;
using NorveTor.Database;
using NorveTor.SQL;
using ZalriRix.BusinessLogic;
using ZalriRix.BusinessObjects;
using ZalriRix.BusinessObjects.AP;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.Posting;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.Messaging;
using ZalriRix.NumberUtilities;
using ZalriRix.StringUtilities;
using ZalriRix.SysFunctions;
using Delimiters = ZalriRix.StringUtilities.MBString;
using InventoryProcessor = ZalriRix.BusinessLogic.InventoryProcessor;

namespace ZalriRix.MasterBuilder.Forms.AP
{
	using GL = ZalriRix.BusinessLogic.GL;
	internal partial class Frm4_2 : VbxForm
	{
		public void UnlockPostedTransaction(Connection connection, bool fromJobCost, bool fromEquipmentCost)
		{
			string Buf = string.Empty;
			PayInvCmb[1].Enabled = true;

			Reset_Variables(true);

			RowData dataForFetch;
			string[] Fda;
			List<string> fetchedData;
			var invIdNum = MBString.Str_Num_Val(Text1[0].Text);
			List<Control> listOfControlsOnForm = new List<Control>();
			ControlArrays.GetNestedChildControls(this, listOfControlsOnForm);
			foreach (var control in listOfControlsOnForm)
			{
				// The record number box stays locked because its value identifies the invoice
				// being voided.
				if (control.Name == "_Text1_0")
				{
					continue;
				}
				else
				{
					FormManager.UnlockHeaderField(control);
				}
			}

			// Zero here is the decimal 0, so the freight fields stay editable only when the menu
			// option is on, Text1[13] is empty and the period is above zero. Otherwise they are
			// blanked.
			if (Mnu_AllowFreightVar.Checked == true && Text1[13].Text.Length == 0 && MBString.Str_Num_Val(Text1[29].Text) > new decimal(new int[] {0, 0, 0, 0}))
			{
				Text1[24].BackColor = (Text1[24].HasSecurity) ? GlobalConstants.BackColorForControlsWithSecurity : SystemColors.Window;
				Text1[49].BackColor = (Text1[49].HasSecurity) ? GlobalConstants.BackColorForControlsWithSecurity : SystemColors.Window;
				Text1[26].BackColor = (Text1[26].HasSecurity) ? GlobalConstants.BackColorForControlsWithSecurity : SystemColors.Window;
				Text1[50].BackColor = (Text1[50].HasSecurity) ? GlobalConstants.BackColorForControlsWithSecurity : SystemColors.Window;
			}
			else
			{
				Text1[24].Text = string.Empty;
				Text1[49].Text = string.Empty;
				Text1[26].Text = string.Empty;
				Text1[50].Text = string.Empty;
				Text1[24].BackColor = (Text1[24].HasSecurity) ? GlobalConstants.BackColorForControlsWithSecurity : this.BackColor;
				Text1[49].BackColor = (Text1[49].HasSecurity) ? GlobalConstants.BackColorForControlsWithSecurity : this.BackColor;
				Text1[26].BackColor = (Text1[26].HasSecurity) ? GlobalConstants.BackColorForControlsWithSecurity : this.BackColor;
				Text1[50].BackColor = (Text1[50].HasSecurity) ? GlobalConstants.BackColorForControlsWithSecurity : this.BackColor;
			}

			//--When void taking place, make sure to enable comp btn
			Comp.Enabled = true;

			//--we want to get one more informatoin from this invoice if it it has payments.. and
			//make sure that it's not set to a lower accounting period or accounting year due
			// to another payment being created before the period rolled over
			lastPossiblePeriodDueToPayments = 0;
			lastPossibleYearDueToPayments = 0;

			//--Display Retainage percent if any exists for the vendor
			string key = Text1[4].Text.Trim().Substring(0, Math.Min(Text1[4].Text.Trim().Length, 20)).ToUpper();

			key = MBString.Str_Pad_Wrd(key, 20, false);

			if (key.Trim().Length > 0)
			{
				// Single quotes are doubled so the key cannot end the SQL literal early.
				Buf = "Select rtnrte From subcon Where UCase$(ctcnum) = '" + key.Replace("'", "''") + " '";

				Fda = new string[2];
				dataForFetch = connection.ReadData(Buf, true, false);
				fetchedData = dataForFetch.GetFieldData();

				if (fetchedData.Count > 0)//Database not open / no records
				{
					// Fetched fields are read from index 1 in select order, so Fda[1] is the first
					// selected column.
					Fda = MBString.ConvertToStringArray(fetchedData[0]);
					RetRte = MBString.Str_Num_Val(Fda[1]);
				}
			}

			Buf = "Select actper,postyr from acppmt where recnum = " + MBString.Str_Num_Val(Text1[0].Text).ToString() + " order by postyr,actper";
			dataForFetch = MiddleMan.ReadData(connection, Buf);
			fetchedData = dataForFetch.GetFieldData();
			// Rows are sorted by postyr then actper and the loop stops after the first, so this
			// keeps the earliest payment's period and year. With no payments both stay 0.
			foreach (var record in fetchedData)
			{
				Fda = MBString.ConvertToStringArray(record);
				lastPossiblePeriodDueToPayments = (int)MBString.Str_Num_Val(Fda[1]);
				lastPossibleYearDueToPayments = (int)MBString.Str_Num_Val(Fda[2]);
				break;
			}

			hasPayments = fetchedData.Count() > 0;
			originalVendor = Text1[5].Text;

			_payableInvoiceToVoid = new PayableInvoice();
			_payableInvoiceToVoid.RecordNumber = invIdNum;
			_payableInvoiceToVoid.InvoiceNumber = MiddleMan.GetField(connection, "acpinv", "invnum", MBString.Str_Num_Val(Text1[0].Text).ToString(), "recnum");
			_payableInvoiceToVoid.LedgerReference = MBString.Str_Num_Val(Text1[31].Text);
			_payableInvoiceToVoid.Period = (int)MBString.Str_Num_Val(Text1[29].Text);
			_payableInvoiceToVoid.PostingYear = (int)MBString.Str_Num_Val(Text1[37].Text);
			_payableInvoiceToVoid.InvoiceTotal = MBString.Str_Num_Val(Text1[25].Text);
			_payableInvoiceToVoid.Vendor = MBString.Str_Num_Val(Text1[5].Text);
			_payableInvoiceToVoid.ContractNumber = Text1[4].Text;
			_payableInvoiceToVoid.PurchaseOrderNumber = Text1[3].Text;
			_payableInvoiceToVoid.Job = MBString.Str_Num_Val(Text1[6].Text);
			_payableInvoiceToVoid.Phase = MBString.Str_Num_Val(Text1[8].Text);
			_payableInvoiceToVoid.InvoiceType = (int)MBString.Str_Num_Val(PayInvCmb[2].Text);
			_payableInvoiceToVoid.PurchaseOrderRecordNumber = Fnd_Ord(connection, 5);
			_udfMan.EditedRecordToVoid = _payableInvoiceToVoid.RecordNumber;
			_udfMan.APInvoiceVendor = _payableInvoiceToVoid.Vendor;

			_payableInvoiceToVoid.InvoiceLines = new List<PayableInvoice.InvoiceLine>();
			// Rows run from 1 to the last filled row; row 0 is the grid header. All lines are
			// copied out here before the grid is reset below.
			for (int line = 1; line <= GridManager.Fnd_Lst(Grid1); line++)
			{
				var newLine = new PayableInvoice.InvoiceLine();
				newLine.RecordNumber = _payableInvoiceToVoid.RecordNumber;
				newLine.LineNumber = line;
				newLine.PartNumber = MBString.Str_Num_Val(GridManager.GetGridFieldValueOnRow("apivln.prtnum", line, Grid1));
				newLine.PartDescription = GridManager.GetGridFieldValueOnRow("apivln.prtdsc", line, Grid1);
				newLine.AlphaPartNumber = GridManager.GetGridFieldValueOnRow("apivln.alpnum", line, Grid1);
				newLine.Unit = GridManager.GetGridFieldValueOnRow("apivln.untdsc", line, Grid1);
				newLine.Quantity = MBString.Str_Num_Val(GridManager.GetGridFieldValueOnRow("apivln.linqty", line, Grid1));
				newLine.Price = MBString.Str_Num_Val(GridManager.GetGridFieldValueOnRow("apivln.linprc", line, Grid1));
				newLine.ExtendedTotal = MBString.Str_Num_Val(GridManager.GetGridFieldValueOnRow("apivln.extttl", line, Grid1));
				newLine.HoldbackAmount = MBString.Str_Num_Val(GridManager.GetGridFieldValueOnRow("apivln.hldamt", line, Grid1));
				newLine.InvoiceAmount = MBString.Str_Num_Val(GridManager.GetGridFieldValueOnRow("apivln.invamt", line, Grid1));
				newLine.PSTAmount = MBString.Str_Num_Val(GridManager.GetGridFieldValueOnRow("apivln.pstamt", line, Grid1));
				newLine.GSTAmount = MBString.Str_Num_Val(GridManager.GetGridFieldValueOnRow("apivln.gstamt", line, Grid1));
				newLine.HSTAmount = MBString.Str_Num_Val(GridManager.GetGridFieldValueOnRow("apivln.hstamt", line, Grid1));
				newLine.Account = MBString.Str_Num_Val(GridManager.GetGridFieldValueOnRow("apivln.actnum", line, Grid1));
				newLine.Subaccount = MBString.Str_Num_Val(GridManager.GetGridFieldValueOnRow("apivln.subact", line, Grid1));
				newLine.Location = (int)MBString.Str_Num_Val(GridManager.GetGridFieldValueOnRow("apivln.invloc", line, Grid1));
				newLine.PartSerialNumber = GridManager.GetGridFieldValueOnRow("apivln.sernum", line, Grid1);
				newLine.UserDefined1 = GridManager.GetGridFieldValueOnRow("apivln.usrdf1", line, Grid1);
				newLine.LineReferenceGUID = GridManager.GetGridFieldValueOnRow("apivln.linref", line, Grid1);
				_payableInvoiceToVoid.InvoiceLines.Add(newLine);
			}

			//--Clear out records in the grid, header captions in grid had been altered for
			//--Posting requirements.
			Grid1.set_TextMatrix(0, 0, "Row");
			GridManager.Grd_Prop_Reset(Grid1, Text2, Btn_Gtx[1]);
			Grid1.CellBackColor = Grid1.BackColor;
			Grid1.CellForeColor = Grid1.ForeColor;
			Text2.Enabled = true;

			Changes = -1;
			bool hasPurchaseOrderData = (_payableInvoiceToVoid.PurchaseOrderNumber.Length > 0 || _payableInvoiceToVoid.ContractNumber.Length > 0);

			LedgerProcessor.PopulateCostingGrids(PayCst, PayEqp, _payableInvoiceToVoid.LedgerReference, fromJobCost, fromEquipmentCost, ref Changes, ref modblnPostingDateWarningDisplayed, hasPurchaseOrderData);

			// This is captured after PopulateCostingGrids has filled PayCst; moving it earlier
			// would store an unfilled grid.
			_payableInvoiceToVoid.JobCostGrid = FormManager.GetMBGridFromForm(PayCst).Grd_Get(1, 0, 1, 0);
			PayCst.SubcontractNumber = Text1[4].Text;
			PayCst.PurchaseOrderNumber = Text1[3].Text;

			string vendorOnOrder = string.Empty;
			//VendorOnOrder
			if (Text1[3].Text != "")
			{
				string keyNum = MBString.Str_Pad_Wrd(Text1[3].Text, 20, false);
				string vendorOnOrderFields = MiddleMan.GetField(connection, "pchord", "docsrc,docnum", keyNum, "ordnum");
				int docSrc = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref vendorOnOrderFields,Delimiters.Tab));
				string password = MBString.Str_Nxt_Str(1, ref vendorOnOrderFields, Delimiters.Tab);
				// The second field becomes vendorOnOrder only when docsrc is 4; otherwise it stays
				// empty.
				if (docSrc == 4)
				{
					vendorOnOrder = password;
				}
			}

			decimal vendorNumber = MBString.Str_Num_Val(Text1[5].Text);
			// With no vendor, DftCde, DftTyp and the default captions are not refreshed here.
			if (vendorNumber != new decimal(new int[] {0, 0, 0, 0}))
			{
				string buf2 = MiddleMan.GetField(connection, "actpay", "cdedft,typdft", vendorNumber.ToString(), "recnum");
				DftCde = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref buf2, Delimiters.Tab));
				DftTyp = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref buf2, Delimiters.Tab));
				if (DftCde > new decimal(new int[] {0, 0, 0, 0}))
				{
					String cstStr = MiddleMan.GetField(connection, "cstcde", "cdenme", DftCde.ToString(), "recnum");
					VndCdeDft = DftCde + " - " + cstStr;
				}
				if (DftTyp > 0)
				{
					String cstStr = MiddleMan.GetField(connection, "csttyp", "typnme", DftTyp.ToString(), "recnum");
					VndTypDft = DftTyp + " - " + cstStr;
				}
			}
			// Six tab-separated fields in fixed order; an empty value still keeps its tab, so
			// later positions do not shift.
			PayCst.Tag = Text1[7].Text + Delimiters.Tab +  Text1[6].Text + Delimiters.Tab + Text1[8].Text + Delimiters.Tab + VndCdeDft + Delimiters.Tab + VndTypDft + Delimiters.Tab + vendorOnOrder;
			PayCst.hasRetrievedDefaults = false;

			//--Take old PO Lines and add back to PO lines.
			//--takes a hit on ship qty, but that will be updated if invoice is saved. This allows to view
			//both PO and invoice lines for reference.
			adjustedPORemaining = 0;
			if (_payableInvoiceToVoid.PurchaseOrderRecordNumber > 0)
			{
				string readFields = "recnum,linnum,rcvdte,linprc,cancel,linqty";
				Buf = "Select " + readFields + " From pcorln Where RecNum = " + _payableInvoiceToVoid.PurchaseOrderRecordNumber.ToString() +
				      " Order By pcorln.linnum";
				Fda = new string[7];
				dataForFetch = connection.ReadData(Buf);
				fetchedData = dataForFetch.GetFieldData();
				decimal oldOpenDollarAmount = 0;
				decimal linesOpenBalance = 0;
				foreach (string arrLoopVariable in fetchedData)
				{
					string element = arrLoopVariable;
					Fda = MBString.ConvertToStringArray(element);
					// Fda[2] is linnum; Fda[3] through Fda[6] are rcvdte, linprc, cancel and
					// linqty in that order.
					int currentLine = (int)MBString.Str_Num_Val(Fda[2]);
					// Only order lines whose number falls within the invoice's line count are
					// matched to an invoice line.
					if (currentLine <= _payableInvoiceToVoid.InvoiceLines.Count)
					{
						var poLineFromInvoice = _payableInvoiceToVoid.GetLineByLineNumber(_payableInvoiceToVoid.InvoiceLines, currentLine);
						//there can be no record when lines have been deleted
						if (poLineFromInvoice.RecordNumber > 0)
						{
							// Worked example: linqty 10, rcvdte column 6, cancel 1, invoice
							// quantity 4, invoice price 2.50. toShipQty is 6 - 4 = 2, and the open
							// balance adds (10 - 2 - 1) * 2.50 = 17.50. Each product is rounded to
							// 2 places before it is summed.
							decimal quantity = poLineFromInvoice.Quantity;
							decimal price = poLineFromInvoice.Price;
							decimal toShipQty = MBString.Str_Num_Val(Fda[3]) + (quantity * (-1));
							oldOpenDollarAmount = oldOpenDollarAmount + MBNumber.Rnd_Num(toShipQty * MBString.Str_Num_Val(Fda[4]), 2);
							linesOpenBalance = linesOpenBalance + MBNumber.Rnd_Num(((MBString.Str_Num_Val(Fda[6]) - toShipQty - MBString.Str_Num_Val(Fda[5])) * price), 2);
						}
					}
				}

				// A negative open balance is floored at zero before it is stored in POBal.
				if (linesOpenBalance < 0)
				{
					linesOpenBalance = 0;
				}
				POBal = linesOpenBalance;
				adjustedPORemaining = oldOpenDollarAmount;
			}

			// The toolbar's current period and year are saved before the button is switched to the
			// invoice's own period.
			mbToolBar1.GetPeriodAndYearFromButton(out _lastPeriodSet, out _lastPostingYearSet);
			mbToolBar1.SetPostingPeriodOnButton(_payableInvoiceToVoid.Period, _payableInvoiceToVoid.PostingYear);
		}

		private bool IsVoidableRecord(Connection connection, ref int skipPurchaseOrderUpdate)
		{
			decimal locationNumber = 0;
			decimal voidedQuantity = 0;
			decimal voidedPartNumber = 0;
			string vodrc = string.Empty;
			int status;
			int periodToVoid = 0;

			// The status is read before the reservation check but only compared after it.
			var invoiceStatus = MiddleMan.GetField(connection, "acpinv", "status", _payableInvoiceToVoid.RecordNumber.ToString(), "recnum");

			//process is as follows... verify number system, mark transaction as void, revise Vendor
			if (ReservationHost<string>.ReservationExists(DatabaseConnection.singleton.Database, _payableInvoiceToVoid.RecordNumber.ToString(), "acpinv.recnum"))
			{
				MBMessageBox.mbMsgBox("Unable to edit this invoice. The invoice is in the process of being paid. Try again later.", 64, "");
				return false;
			}
			status = (int)MBString.Str_Num_Val(invoiceStatus);
			// Status 5 is treated as already voided by another user.
			if (status == 5)
			{
				MBMessageBox.mbMsgBox("Unable to edit this invoice. Another user has voided the invoice.", 64, "");
				return false;
			}

			if (LedgerProcessor.HasDuplicateLedgerRef(connection, _payableInvoiceToVoid.LedgerReference, true))
			{
				MBMessageBox.mbMsgBox("Unable to edit this invoice. A void is required for the edit, but the record to void has a Link# field that is duplicated in the database.\n\nContact Technical Support to fix this error.", 0);
				return false;
			}

			if (PeriodHelper.Is_Period_Locked(connection, _payableInvoiceToVoid.Period, _payableInvoiceToVoid.PostingYear))
			{
				MBMessageBox.mbMsgBox("Unable to edit this invoice. The accounting period has been closed for the transaction.");
				return false;
			}

			periodToVoid = _payableInvoiceToVoid.Period;
			// A zero period means the transaction is no longer in the current books, so it cannot
			// be voided.
			if (periodToVoid == 0)
			{
				MBMessageBox.mbMsgBox("Unable to edit this invoice. A void is required for the edit, but the transaction for this invoice is no longer in the current books.", 64, "");
				return false;
			}

			//Stop editing if the PO value has changed or job+phase, conceivably a user could change
			//those values and hit a void that deleted the record, then edit the record.  In that scenario
			//don't allow the edit.  All edits to a PO attached invoice should be done on the PO itself Not here.
			//Add the contract number also.
			if (_payableInvoiceToVoid.PurchaseOrderNumber.Length > 0)//if there's a PO assigned to the invoice..
			{
				// The vendor, job and phase check applies only while the order number on screen
				// still matches the saved one.
				if (_payableInvoiceToVoid.PurchaseOrderNumber == Text1[3].Text)
				{
					if (_payableInvoiceToVoid.Job != MBString.Str_Num_Val(Text1[6].Text) || _payableInvoiceToVoid.Phase != MBString.Str_Num_Val(Text1[8].Text) || _payableInvoiceToVoid.Vendor != MBString.Str_Num_Val(Text1[5].Text))
					{
						MBMessageBox.mbMsgBox("Unable to change the Vendor, Job or Phase on this invoice while it is tied to Order# " + Text1[3].Text + ".", 64, "");
						return false;
					}
				}
			}

			if (_payableInvoiceToVoid.ContractNumber.Length > 0)//if there's a subcontract assigned to the invoice..
			{
				if (_payableInvoiceToVoid.ContractNumber == Text1[4].Text)
				{
					if (_payableInvoiceToVoid.Job != MBString.Str_Num_Val(Text1[6].Text) || _payableInvoiceToVoid.Phase != MBString.Str_Num_Val(Text1[8].Text) || _payableInvoiceToVoid.Vendor != MBString.Str_Num_Val(Text1[5].Text))
					{
						MBMessageBox.mbMsgBox("Unable to change the Vendor, Job or Phase on this invoice while it is tied to a Subcontract# " + Text1[4].Text + ".", 64, "");
						return false;
					}
				}
			}

			//--Revise inventory if necessary
			InventoryProcessor.InvPartQtyTotal[] PartQtyAr = new InventoryProcessor.InvPartQtyTotal[1];
			bool aryPopulated = false;
			int inventoryMethod = GL.Lgr_Inv_Method(connection);
			// Only lines posted to the LgrDed[3] account with a part, a nonzero quantity and a
			// location are checked for inventory.
			foreach (var line in _payableInvoiceToVoid.InvoiceLines.Where(invoiceLine => invoiceLine.Account == LedgerProps.LgrDed[3]))
			{//--Part number, etc. found on invoice tab. 4
				if (line.PartNumber > 0 && line.Quantity != 0 && line.Location > 0)
				{//--Grid data into local variables.. typed.
					voidedPartNumber = line.PartNumber;
					voidedQuantity = line.Quantity;
					locationNumber = line.Location;
					// Quantities for the same part on several lines are summed so that the total
					// can be checked after the per-line checks.
					InventoryProcessor.Consolidate_Part_Qty(voidedPartNumber, (double)voidedQuantity, ref aryPopulated, ref PartQtyAr);
					string warningMsg = string.Empty;
					if (InventoryProcessor.Vfy_Ivt(connection, false, out warningMsg, voidedQuantity, voidedPartNumber, locationNumber, false, inventoryMethod, _payableInvoiceToVoid.LedgerReference) != 0)
					{
						return false;
					}
				}
			}

			if (aryPopulated)
			{
				// A true result here means the combined quantities fail the check.
				if (InventoryProcessor.Vfy_Total_Qty(connection, false, PartQtyAr))
				{
					return false;
				}
			}

			// Vfy_Pch also sets skipPurchaseOrderUpdate by reference. VoidedOriginalRecord
			// rewrites purchase order lines only while it is still 0.
			if (Vfy_Pch(connection, -1, ref skipPurchaseOrderUpdate) != 0)
			{
				return false;
			}

			if (GL.Vfy_Cst_Vod(connection, _payableInvoiceToVoid.LedgerReference) != 0)
			{
				return false;
			}

			status = (int) MBString.Str_Num_Val(MiddleMan.GetField(connection, "lgrtrn", "status", _payableInvoiceToVoid.LedgerReference.ToString(), "lgrrec"));
			// Status 2 marks a cleared ledger transaction, which cannot be voided.
			if (status == 2)
			{ //--Check if posted to G/L and if so prompt message saying no edit able..
				MBMessageBox.mbMsgBox("You cannot edit this record because its associated General Ledger transaction has been cleared and cannot be voided. ");
				return false;
			}

			vodrc = MiddleMan.GetField(connection, "acpinv", "vodrec", _payableInvoiceToVoid.RecordNumber.ToString(), "recnum");
			// vodrec is compared with the value loaded into Text1[34] when the invoice was
			// displayed. Any difference means another user changed the invoice since then, so the
			// void is refused.
			if (vodrc != Text1[34].Text)
			{
				//if timestamps not equal then record has already been edited or deleted, and if so stop the edit for this user
				MBMessageBox.mbMsgBox("You cannot edit this record because another user has edited the invoice after you displayed it.\n\n You need to reload the record, then make your changes.");
				return false;
			}

			return true;
		}

		private bool InvoiceHasJobCostsFromTimeAndMaterialsBilling(Connection connection, decimal ledgerReference)
		{
			// A zero ledger reference returns false without running the query.
			if (ledgerReference == 0)
			{
				return false;
			}

			// Counts job cost rows for this ledger reference whose acrinv is nonzero.
			string buffer = "Select jobcst.jobnum from jobcst where lgrrec = " + ledgerReference + " and acrinv <> 0";
			return MiddleMan.Dbs_Qry_Cnt(connection, buffer) > 0;
		}

		private bool VoidedOriginalRecord(Transaction transaction, int skipPurchaseOrderUpdate)
		{
			decimal arrearsAdjAmount = 0;
			int postPeriod = _payableInvoiceToVoid.Period;
			int postYear = _payableInvoiceToVoid.PostingYear;

			//--Process through purchase order immediately to unassign ship qty, avoid race condition.
			//PO posting has to come before LGR posting because the LGR and po can correspond and will run multiple times for LGR records if it's placed after LGR
			if (skipPurchaseOrderUpdate == 0)
			{
				SavePOLines(transaction, -1);
			}

			// A 0 result stops the void before any job cost, vendor balance or inventory history
			// is reversed.
			if (GL.Lgr_Vod_Rcd(transaction, LedgerProps.LgrDed, 0, _payableInvoiceToVoid.LedgerReference, postPeriod, postYear, GateKeeper.GetProductEdition()) == 0)
			{
				return false;
			}

			//--Void distribution into job costing detail since vouched for LGR, could be 2-3 lines from this one
			//--function if it also hit another company.. important
			GL.Lgr_Vod_Jbc(transaction, 1, _payableInvoiceToVoid.LedgerReference);
			// The vendor balance moves by the negative invoice total, e.g. an invoice of 1,250.00
			// adjusts the balance by -1,250.00 for the invoice's posting year.
			arrearsAdjAmount = -_payableInvoiceToVoid.InvoiceTotal;

			GL.Upd_Vnd_Act(transaction, _payableInvoiceToVoid.Vendor, arrearsAdjAmount, postYear);//Vouched for LGR
			if (GlobalConstants.gblnQATestTransProcessing)
			{
				ZalriRix.MasterBuilder.UIManagement.FormManager.TransactionQATest("reversing inventory history during a void of AP invoice");
			}
			// History is reversed with today's date but under the invoice's own period, not the
			// current one.
			InventoryProcessor.Rev_Hst(transaction, _payableInvoiceToVoid.LedgerReference, 11, MBDate.CurDte(),postPeriod);
			// If there's a contract number in the reference we know user is editing a requisition,
			//Also check the invoice type, other types don't save immediately.
			if (_payableInvoiceToVoid.ContractNumber.Length > 0 && _payableInvoiceToVoid.InvoiceType == 1)
			{
				SaveSubconLines(transaction, -1);
			}

			return true;
		}

		private void Mnu_ViewRelatedRecords_Click(object sender, System.EventArgs e)
		{
			// The security check runs before any connection is opened.
			if (((ToolStripMenuItem) sender).Tag != null && FormManager.FormActionRestrictedSecurity(((ToolStripMenuItem) sender).Tag.ToString())) return;

			using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				if (Text1[34].Text.Length == 0) return;

				var ledgerRefs = Text1[34].Text;
				var dialogLines = new StringBuilder();
				// Text1[34] holds ledger record numbers separated by "|". Each pass consumes one
				// and appends one row of six tab-separated fields ending in a carriage return.
				while (ledgerRefs.Length > 0)
				{
					decimal ledgerRecord = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref ledgerRefs, "|"));
					var buf = MiddleMan.GetField(connection, "lgrtrn", "recnum,trnnum,trndte,dscrpt,actprd,postyr", ledgerRecord.ToString(), "lgrrec");
					dialogLines.Append(MBString.Str_Nxt_Stx(ref buf, "\t") + "\t" +
					                   MBString.Str_Nxt_Stx(ref buf, "\t") + "\t" +
					                   MBString.Str_Nxt_Stx(ref buf, "\t") + "\t" +
					                   MBString.Str_Nxt_Stx(ref buf, "\t") + "\t" +
					                   MBString.Str_Nxt_Stx(ref buf, "\t") + "\t" +
					                   MBString.Str_Nxt_Stx(ref buf, "\t") + "\r");
				}
				GlobalConstants.DlgDta = dialogLines.ToString();

				//--create dialog box with the values
				GlobalConstants.DlgTag = "lgrtrn.recnum,lgrtrn.trnnum,lgrtrn.trndte,lgrtrn.dscrpt,lgrtrn.actprd,lgrtrn.postyr";
				GlobalConstants.DlgTxt = "";
				GlobalConstants.DlgTtl = "Voided Ledger Transactions from Previous Edits";
				GlobalConstants.DlgEdt = 0;
				GlobalConstants.DlgFmt = "Row   |>Record# |<Transaction#     |<Transaction Date |<Description                    |>Posted Period |>Posted Year ";
				GlobalConstants.QGrdDrill = 1;
				FormManager.Frm_Shw_Frm(null, 1, "GridForm");
			}
		}

		
		private void Text1_DoubleClick(Object eventSender, EventArgs eventArgs)
		{
			int index = 0;
			if (GlobalConstants.EditingPostedTransactionsEnabled)
			{
				//if _payableInvoice has a value, disregard, we're double clicking after assigning the value. 
				//don't run unlock code again so records are not voided multiple times!
				if (_payableInvoiceToVoid == null || _payableInvoiceToVoid.RecordNumber == 0)
				{
					// Index 0 is always passed, whichever box was double-clicked.
					if (Text1[0].Text.Length > 0 && LedgerProcessor.IsEditingVoidableRecord(eventSender, true, index, 0, String.Empty, _userCanEditPostedRecord))
					{
						using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
						{
							MessagedAndUnlockedForEdit(connection);
							// Focus returns to the box that was double-clicked.
							FormManager.Frm_Set_Fcs(Text1[Array.IndexOf(Text1, eventSender)]);
						}
					}
				}
			}
		}

		private void ClearLineGuids()
		{
			//clear out Grid line reference guids so it won't find original invoice lines. The invoice was voided
			//and reconstituted, if the value were left in the grid it would look for the old invoice lines as being current and would error
			for (int ctrline = 1; ctrline <= GridManager.Fnd_Lst(Grid1); ctrline++)
			{
				// The line reference is assumed to be in the grid's last column; every filled row
				// is blanked.
				Grid1.set_TextMatrix(ctrline, Grid1.Cols - 1, string.Empty);
			}
		}
	}
}
