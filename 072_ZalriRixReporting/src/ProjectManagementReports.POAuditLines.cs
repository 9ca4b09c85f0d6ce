/*
 * Prints the purchase-order audit section of the report one purchase order at a time. For each
 * order it totals the ordered quantity and amount per part, net of cancellations, and totals the
 * matching invoice lines read by a separate query. It then prints one comparison row per part and
 * the order's totals. POAuditLng_PrtPchOrd and POAudit_PrtPchOrd share this flow: the first also
 * prints unit prices and a per-part variance, the second only quantities and amounts. Both read
 * the caller's open row cursor through FldDta, leave it on the first row of the next order, and
 * add into running subtotal and grand-total fields that POAudit_PrtSubTTl prints and resets at a
 * group break and POAudit_PrtRptTtl prints at the end.
 */
using System;
using ZalriRix.DateUtilities;
using ZalriRix.DB;
using ZalriRix.DrillDown;
using ZalriRix.FileUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.PathUtilities;
using ZalriRix.PrintingUtilities;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;

namespace ZalriRix.Reporting
{
	public partial class ProjectManagementReports
	{

		/// <summary>
		/// Prints one purchase order with unit prices and a per-part variance. FldDta must already
		/// hold the order's first row, with field 1 the order number that groups rows. On return
		/// FldDta holds the next order's first row, and Rfi is zero once the cursor has no more
		/// rows.
		/// </summary>
		static void POAuditLng_PrtPchOrd(String[] PchPrt, decimal[] PchQty, decimal[] PchPrc, decimal[] invqty, decimal[] InvPrc, ref String[] FldDta, String[] St, int RptOpt, string[] SrtNme, ref string detailRows, ref int rowNumber, ref bool blnHasCancelAmount, ref string QryFil, ref int FilNum, ref int Rfi, ref decimal GrdTtl, ref decimal GivTtl, ref decimal SubTtl, ref decimal SivTtl, ref decimal sTtlVariance, ref decimal gTtlVariance, string[] RptLns, ref string RptHdr, ref string DtlTxt, ref int TxtHgt)
		{
			// The five arrays are parallel lists used from slot 1: slot i holds a part key with
			// its ordered and invoiced totals. New arrays are created here, so each order starts
			// with empty lists.
			PchPrt = new String[1001];
			PchQty = new decimal[1001];
			PchPrc = new decimal[1001];
			invqty = new decimal[1001];
			InvPrc = new decimal[1001];
			string PrtKey = String.Empty;
			int FndIdx;
			int FilHnd = 0;
			int FilEnd = 0;
			String TmpBuf = String.Empty;
			int PrtCnt = 0;

			// PchOrd is the order number whose change ends the row loop, and PORec is the text
			// used to find this order's invoices.
			decimal PchOrd = MBString.Str_Num_Val(FldDta[1]);
			string PORec = FldDta[2];
			decimal TPchOrd = PchOrd;
			decimal PrtTtlPrc = 0;
			decimal InvTtlPrc = 0;
			decimal PrtVariance = 0;
			St[1] = FldDta[1];
			St[2] = FldDta[2];
			St[3] = FldDta[3];
			St[4] = FldDta[4];
			St[5] = String.Empty;
			St[6] = String.Empty;

			PageObject.eRowType HdrTyp = PageObject.eRowType.A;
			PageObject.eRowType DtlTyp = PageObject.eRowType.A;
			// Option 1 prints orders without grouping, while options 2 (vendor) and 3 (job) group
			// them and use other header and total row types.
			if (RptOpt != 1)
			{
				HdrTyp = PageObject.eRowType.D;
				DtlTyp = PageObject.eRowType.H;
				// A non-empty SrtNme[1] marks the first order of a new group, so the group heading
				// and its drill-down link are printed once. The name is then cleared so later
				// orders in the same group skip the heading.
				if (SrtNme[1] != "")
				{
					ReportUtilities.Rpt_Wid_Orp("1,2,3", RptLns, RptHdr, ref DtlTxt, ref TxtHgt);
					ReportUtilities.Rpt_Usg_Str("pchord*srtnme", RptLns[1], SrtNme, ref DtlTxt, ref TxtHgt, ref RptHdr, PageObject.eRowType.C);
					if (RptOpt == 2)  //Vendor
					{
						detailRows = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, DtlTxt, ref rowNumber);
						ReportUtilities.CodedReportMiracleWorker(RptLns[1], detailRows, mDrillDownController, ref rowNumber, "actrec.recnum", "pchord*srtnme");
					}
					if (RptOpt == 3)  //Job
					{
						detailRows = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, DtlTxt, ref rowNumber);
						ReportUtilities.CodedReportMiracleWorker(RptLns[1], detailRows, mDrillDownController, ref rowNumber, "actpay.recnum", "pchord*srtnme");
					}
					SrtNme[1] = "";
				} //End If
				else
				{
					ReportUtilities.Rpt_Wid_Orp("2,3", RptLns, RptHdr, ref DtlTxt, ref TxtHgt);
				}
				if (RptOpt == 2)
				{
					St[5] = "Vendor:";
				}
				if (RptOpt == 3)
				{
					St[5] = "Job:";
				}
				St[6] = SrtNme[2];
			} //End If
			else
			{
				ReportUtilities.Rpt_Wid_Orp("2,3", RptLns, RptHdr, ref DtlTxt, ref TxtHgt);
				HdrTyp = PageObject.eRowType.C;
				DtlTyp = PageObject.eRowType.I;
			}
			// Order header row, where St[5] and St[6] carry the group label and name, left empty
			// under option 1.
			ReportUtilities.Rpt_Usg_Str("pchord.recnum,pchord.ordnum,pchord.orddte,pchord.dscrpt,pchord*srtlbl,pchord*jobvnd", RptLns[2], St, ref DtlTxt, ref TxtHgt, ref RptHdr, HdrTyp);
			detailRows = ReportUtilities.GetBottomDetailRows(RptLns[2] + GlobalValues.CrtLnf, DtlTxt, ref rowNumber);
			ReportUtilities.CodedReportMiracleWorker(RptLns[2], detailRows, mDrillDownController, ref rowNumber);

			// Consumes every cursor row that belongs to this order.
			while (TPchOrd == PchOrd)
			{
				decimal ukrAlready = MBString.Str_Num_Val(FldDta[5]);
				// The key is the part number normalized through a decimal, a tab, then the trimmed
				// description. Invoice lines build the same form, so one part from both sides
				// lands in one slot.
				PrtKey = ukrAlready.ToString().Trim() + "\t" + FldDta[6].Trim();
				// Once set, the flag stays set, because this method only ever turns it on and the
				// caller keeps it across orders.
				if (blnHasCancelAmount == false && (MBString.Str_Num_Val(FldDta[8]) * MBString.Str_Num_Val(FldDta[12])) != 0)
				{
					blnHasCancelAmount = true;
				}
				decimal ThisPrice, ThisCanceledPrice;
				ThisPrice = 0;
				ThisCanceledPrice = 0;
				// As the formulas use them, field 7 is the ordered quantity, 8 the unit price and
				// 12 the canceled quantity. Example: 10 ordered and 2 canceled at 5.00 gives
				// quantity 8 and amount 50 - 10 = 40.
				ThisPrice = MBString.Str_Num_Val(FldDta[7]) * MBString.Str_Num_Val(FldDta[8]);
				ThisCanceledPrice = MBString.Str_Num_Val(FldDta[8]) * MBString.Str_Num_Val(FldDta[12]);


				if (PrtCnt == 0) //First Entry
				{
					PrtCnt = 1;
					PchPrt[PrtCnt] = PrtKey;
					PchQty[PrtCnt] = MBString.Str_Num_Val(FldDta[7]) - MBString.Str_Num_Val(FldDta[12]); //pchord.qunord
					PchPrc[PrtCnt] = ThisPrice - ThisCanceledPrice;
				}
				else
				{
					// A positive result is the slot of an existing key and gets added to;
					// otherwise the key is appended as a new slot.
					FndIdx = MBString.Str_Sch_Lst(PchPrt, PrtKey);
					if (FndIdx > 0)
					{
						PchQty[FndIdx] = PchQty[FndIdx] + MBString.Str_Num_Val(FldDta[7]) - MBString.Str_Num_Val(FldDta[12]); // Total order qty
						PchPrc[FndIdx] = PchPrc[FndIdx] + ThisPrice - ThisCanceledPrice;
					}
					else
					{
						PrtCnt = PrtCnt + 1;
						PchPrt[PrtCnt] = PrtKey;
						PchQty[PrtCnt] = MBString.Str_Num_Val(FldDta[7]) - MBString.Str_Num_Val(FldDta[12]);

						PchPrc[PrtCnt] = ThisPrice - ThisCanceledPrice;

					}
				}
				// Each read starts from an empty array of the same size, so no field from the
				// previous row is left behind.
				FldDta = new string[FldDta.GetUpperBound(0) + 1];
				Rfi = DataFunctions.Dbs_Nxt_Fil(QryFil, FilNum, ref FldDta);
				if (Rfi != 0)
				{
					TPchOrd = MBString.Str_Num_Val(FldDta[1]);
				}
				else
				{
					// -1 ends the loop when the cursor has no more rows.
					TPchOrd = -1;
				}
			}

			string SrtFld = "apivln.prtdsc,apivln.prtnum,apivln.linqty,apivln.extttl";
			// Picks invoice lines whose invoice header's uppercased PO field equals the order text
			// padded to 15 with quotes doubled, followed by a space. Only headers with status
			// below 5 are counted.
			string Query = "Select " + SrtFld + " from apivln,acpinv,apivln inner join acpinv On acpinv.recnum = apivln.recnum Where Ucase$(acpinv.pchord) = '" + MBString.Str_Pad_Wrd(PORec, 15).Replace("'", "''") + " ' And acpinv.status < 5";
			int[] SrtFldDef = new int[11];
			String[] FldLst = new String[5];
			String[] SrtCmd = new String[11];
			int RecCnt = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), Query, FldLst, ref SrtFld, ref FilHnd, ref SrtFldDef, ref SrtCmd, ref FilEnd);

			while (RecCnt != 0)
			{
				// Lines whose description contains "SALES TAX", in any case, are left out of the
				// comparison.
				if (FldLst[1].ToUpper().IndexOf("SALES TAX") + 1 == 0)
				{
					PrtKey = MBString.Str_Num_Val(FldLst[2]).ToString().Trim() + "\t" + FldLst[1].Trim();
					// An invoiced part with no ordered line still gets its own slot, with ordered
					// quantity and amount left at zero.
					if (PrtCnt == 0)
					{
						PrtCnt = 1;
						PchPrt[PrtCnt] = PrtKey;
						invqty[PrtCnt] = invqty[PrtCnt] + MBString.Str_Num_Val(FldLst[3]);
						InvPrc[PrtCnt] = InvPrc[PrtCnt] + MBString.Str_Num_Val(FldLst[4]);
					}
					else
					{
						FndIdx = MBString.Str_Sch_Lst(PchPrt, PrtKey);
						if (FndIdx > 0)
						{
							invqty[FndIdx] = invqty[FndIdx] + MBString.Str_Num_Val(FldLst[3]);
							InvPrc[FndIdx] = InvPrc[FndIdx] + MBString.Str_Num_Val(FldLst[4]);
						}
						else
						{
							PrtCnt = PrtCnt + 1;
							PchPrt[PrtCnt] = PrtKey;
							invqty[PrtCnt] = MBString.Str_Num_Val(FldLst[3]);
							InvPrc[PrtCnt] = MBString.Str_Num_Val(FldLst[4]);

						}
					}
				}
				RecCnt = CBFunctions.Dbs_Nxt_Qry(0, FldLst, SrtFld, FilHnd, SrtFldDef, SrtCmd);
			}
			// Releases the query handle after the last invoice row.
			RecCnt = CBFunctions.Dbs_Cls_Qry(ref FilHnd, SrtCmd);

			for (FndIdx = 1; FndIdx <= PrtCnt; FndIdx++)
			{
				// Splits the key at the tab: the first piece fills the part number column and what
				// remains in the slot fills the description column.
				TmpBuf = MBString.Str_Nxt_Str(1, ref PchPrt[FndIdx], "\t");
				St[1] = TmpBuf;
				St[2] = PchPrt[FndIdx];
				St[3] = MBString.Str_Fmt_Qty(PchQty[FndIdx]);
				// The ordered unit price is amount over quantity when the quantity is nonzero, and
				// the plain amount otherwise. Example: 40 over 8 prints 5.00.
				if (Math.Abs(PchQty[FndIdx]) >  0 )  //Zero convergence.
				{
					St[4] = Rpt_Fmt_Prc(PchPrc[FndIdx] / PchQty[FndIdx]);
				}
				else
				{
					St[4] = Rpt_Fmt_Prc(PchPrc[FndIdx]);
				}
				St[5] = MBString.Str_Fmt_Num(PchPrc[FndIdx]);
				St[6] = MBString.Str_Fmt_Qty(invqty[FndIdx]);
				// On the invoiced side only a positive quantity divides; a zero or negative
				// quantity prints the invoiced amount itself.
				if (invqty[FndIdx] >  0 )  //Zero convergence. 
				{
					St[7] = Rpt_Fmt_Prc(InvPrc[FndIdx] / invqty[FndIdx]);
				}
				else
				{
					St[7] = Rpt_Fmt_Prc(InvPrc[FndIdx]);
				}
				St[8] = MBString.Str_Fmt_Num(InvPrc[FndIdx]);
				// Differences under one cent print blank. Example: 105.00 invoiced against 100.00
				// ordered prints 5.00.
				if (Math.Abs(InvPrc[FndIdx] - PchPrc[FndIdx]) < 0.01m)
				{
					St[9] = String.Empty;
				}
				else
				{
					St[9] = MBString.Str_Fmt_Num(InvPrc[FndIdx] - PchPrc[FndIdx]);
				}
				// The order's variance is the sum of the per-part variance values as printed.
				PrtVariance = PrtVariance + MBString.Str_Num_Val(St[9]);

				// Describes the variance column in terms of the invoiced and ordered extended
				// totals, joined with the CHR164 and CHR167 separators and passed to Rpt_Usg_Str.
				String group = "pcorln*varnce" + GlobalValues.CHR164 + GlobalValues.CHR167 + "apivln*extttl" + GlobalValues.CHR167 +
						  "-" + GlobalValues.CHR167 + "apivln.extttl" + GlobalValues.CHR167;

				ReportUtilities.Rpt_Usg_Str("pcorln.prtnum,pcorln.prtdsc,pcorln.linqty,pcorln.linprc,pcorln.extttl,apivln*linqty,apivln*linprc,apivln*extttl,pcorln*varnce", RptLns[3], St, ref DtlTxt, ref TxtHgt, ref RptHdr, "apivln.extttl,apivln*extttl", group);
				PrtTtlPrc = PrtTtlPrc + PchPrc[FndIdx];
				InvTtlPrc = InvTtlPrc + InvPrc[FndIdx];
			}
			St[1] = MBString.Str_Fmt_Num(PrtTtlPrc);
			St[2] = MBString.Str_Fmt_Num(InvTtlPrc);
			St[3] = MBString.Str_Fmt_Num(PrtVariance);
			// Running totals re-read the formatted text through Str_Num_Val, so they add the
			// amounts as printed for each order.
			GrdTtl = GrdTtl + MBString.Str_Num_Val(St[1]);
			GivTtl = GivTtl + MBString.Str_Num_Val(St[2]);
			SubTtl = SubTtl + MBString.Str_Num_Val(St[1]);
			SivTtl = SivTtl + MBString.Str_Num_Val(St[2]);

			sTtlVariance = sTtlVariance + PrtVariance;
			gTtlVariance = gTtlVariance + PrtVariance;
			ReportUtilities.Rpt_Wid_Orp("4,5", RptLns, RptHdr, ref DtlTxt, ref TxtHgt);
			ReportUtilities.Rpt_Usg_Str("", RptLns[4], SrtNme, ref DtlTxt, ref TxtHgt, ref RptHdr);
			ReportUtilities.Rpt_Usg_Str("pcorln.extttl,apivln*extttl,pcorln*varnce", RptLns[5], St, ref DtlTxt, ref TxtHgt, ref RptHdr, DtlTyp);
			ReportUtilities.Rpt_Usg_Str("", RptLns[8], SrtNme, ref DtlTxt, ref TxtHgt, ref RptHdr);
		}


		static private void POAudit_PrtRptTtl(String[] St, decimal GrdTtl, decimal GivTtl, String[] RptLns, ref string RptHdr, ref string DtlTxt, ref int TxtHgt, string[] SrtNme, bool blnHasCanceledQty)
		{
			St[1] = MBString.Str_Fmt_Num(GrdTtl);
			St[2] = MBString.Str_Fmt_Num(GivTtl);
			St[3] = MBString.Str_Fmt_Num(GivTtl - GrdTtl);
			ReportUtilities.Rpt_Wid_Orp("8,6,7", RptLns, RptHdr, ref DtlTxt, ref TxtHgt);
			ReportUtilities.Rpt_Usg_Str("", RptLns[8], SrtNme, ref DtlTxt, ref TxtHgt, ref RptHdr);
			ReportUtilities.Rpt_Usg_Str("", RptLns[6], SrtNme, ref DtlTxt, ref TxtHgt, ref RptHdr);
			ReportUtilities.Rpt_Usg_Str("pcorln.extttl,apivln*extttl", RptLns[7], St, ref DtlTxt, ref TxtHgt, ref RptHdr, PageObject.eRowType.J);
			if (blnHasCanceledQty)
			{
				ReportUtilities.Rpt_Usg_Str("", RptLns[10], St, ref DtlTxt, ref TxtHgt, ref RptHdr);
				ReportUtilities.Rpt_Usg_Str("", RptLns[11], St, ref DtlTxt, ref TxtHgt, ref RptHdr);
			}
		}

		/// <summary>
		/// Prints the group subtotal and then zeroes both sums so the next group starts fresh. It
		/// is meant to run at each group end, before the next group's first order adds to them.
		/// </summary>
		static void POAudit_PrtSubTTl(string[] RptLns, ref string RptHdr, ref string DtlTxt, ref int TxtHgt, string[] SrtNme, ref decimal SubTtl, ref decimal SivTtl, String[] St)
		{
			ReportUtilities.Rpt_Wid_Orp("4,9", RptLns, RptHdr, ref DtlTxt, ref TxtHgt);
			ReportUtilities.Rpt_Usg_Str("", RptLns[4], SrtNme, ref DtlTxt, ref TxtHgt, ref RptHdr);
			St[1] = MBString.Str_Fmt_Num(SubTtl);
			St[2] = MBString.Str_Fmt_Num(SivTtl);
			ReportUtilities.Rpt_Usg_Str("pcorln.extttl,apivln*extttl", RptLns[9], St, ref DtlTxt, ref TxtHgt, ref RptHdr, PageObject.eRowType.I);
			ReportUtilities.Rpt_Usg_Str("", RptLns[8], SrtNme, ref DtlTxt, ref TxtHgt, ref RptHdr);
			SubTtl = 0;
			SivTtl = 0;
		}

		/// <summary>
		/// Same flow as POAuditLng_PrtPchOrd, but each part row carries only quantities and
		/// amounts, with no unit price or per-part variance, and the drill-down controller is
		/// passed in by reference.
		/// </summary>
		static void POAudit_PrtPchOrd(String[] PchPrt, decimal[] PchQty, decimal[] PchPrc, decimal[] invqty, decimal[] InvPrc, ref String[] FldDta, String[] St, int RptOpt, string[] SrtNme, ref bool blnHasCanceledQty, ref string QryFil, ref int FilNum, ref int Rfi, ref decimal GrdTtl, ref decimal GivTtl, ref decimal SubTtl, ref decimal SivTtl, string[] RptLns, ref string RptHdr, ref string DtlTxt, ref int TxtHgt, ref Controller mDrillDownController, ref string detailRows, ref int rowNumber)
		{
			PchPrt = new String[1001];
			PchQty = new decimal[1001];
			PchPrc = new decimal[1001];
			invqty = new decimal[1001];
			InvPrc = new decimal[1001];
			string PrtKey = String.Empty;
			int FndIdx;
			int FilHnd = 0;
			int FilEnd = 0;
			String TmpBuf = String.Empty;
			int PrtCnt = 0;

			decimal PchOrd = MBString.Str_Num_Val(FldDta[1]);
			string PORec = FldDta[2];
			decimal TPchOrd = PchOrd;
			decimal PrtTtlPrc = 0;
			decimal InvTtlPrc = 0;
			St[1] = FldDta[1];
			St[2] = FldDta[2];
			St[3] = FldDta[3];
			St[4] = FldDta[4];
			St[5] = String.Empty;
			St[6] = String.Empty;

			PageObject.eRowType HdrTyp = PageObject.eRowType.A;
			PageObject.eRowType DtlTyp = PageObject.eRowType.A;
			if (RptOpt != 1) //if Not rpttype 1
			{
				HdrTyp = PageObject.eRowType.D;
				DtlTyp = PageObject.eRowType.H;
				if (SrtNme[1] != "") //This is for [Vendor Detail] and [Job Detail]
				{
					ReportUtilities.Rpt_Wid_Orp("1,2,3", RptLns, RptHdr, ref DtlTxt, ref TxtHgt);
					ReportUtilities.Rpt_Usg_Str("pchord*srtnme", RptLns[1], SrtNme, ref DtlTxt, ref TxtHgt, ref RptHdr, PageObject.eRowType.C);
					if (RptOpt == 2)  //Vendor
					{
						detailRows = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, DtlTxt, ref rowNumber);
						ReportUtilities.CodedReportMiracleWorker(RptLns[1], detailRows, mDrillDownController, ref rowNumber, "actrec.recnum", "pchord*srtnme");
					}
					if (RptOpt == 3)  //Job. 
					{
						detailRows = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, DtlTxt, ref rowNumber);
						ReportUtilities.CodedReportMiracleWorker(RptLns[1], detailRows, mDrillDownController, ref rowNumber, "actpay.recnum", "pchord*srtnme");
					}
					SrtNme[1] = "";
				} //End If for RptOpt [Vendor Detail] and [Job Detail] 
				else
				{
					ReportUtilities.Rpt_Wid_Orp("2,3", RptLns, RptHdr, ref DtlTxt, ref TxtHgt);
				}
				if (RptOpt == 2)
				{
					St[5] = "Vendor:";
				}
				if (RptOpt == 3)
				{
					St[5] = "Job:";
				}
				St[6] = SrtNme[2];
			} //End If
			else
			{
				HdrTyp = PageObject.eRowType.C;
				DtlTyp = PageObject.eRowType.I;
				ReportUtilities.Rpt_Wid_Orp("2,3", RptLns, RptHdr, ref DtlTxt, ref TxtHgt);
			}
			ReportUtilities.Rpt_Usg_Str("pchord.recnum,pchord.ordnum,pchord.orddte,pchord.dscrpt,pchord*srtlbl,pchord*jobvnd", RptLns[2], St, ref DtlTxt, ref TxtHgt, ref RptHdr, HdrTyp);
			detailRows = ReportUtilities.GetBottomDetailRows(RptLns[2] + GlobalValues.CrtLnf, DtlTxt, ref rowNumber);
			ReportUtilities.CodedReportMiracleWorker(RptLns[2], detailRows, mDrillDownController, ref rowNumber);
			while (TPchOrd == PchOrd)
			{
				// Here field 11 is the canceled quantity and field 12 the unit price, so the flag
				// is set by the first line with a nonzero canceled amount.
				if (blnHasCanceledQty == false && (MBString.Str_Num_Val(FldDta[11]) * MBString.Str_Num_Val(FldDta[12])) != 0)
				{
					blnHasCanceledQty = true;
				}

				decimal ukrAlready = MBString.Str_Num_Val(FldDta[5]);
				PrtKey = ukrAlready.ToString().Trim() + "\t" + FldDta[6].Trim();
				decimal ThisPrice, ThisCanceledPrice;
				ThisPrice = 0;
				ThisCanceledPrice = 0;
				// Example: 10 ordered and 2 canceled at 5.00 gives quantity 8 and amount 50 - 10 =
				// 40.
				ThisPrice = MBString.Str_Num_Val(FldDta[7]) * MBString.Str_Num_Val(FldDta[12]);
				ThisCanceledPrice = MBString.Str_Num_Val(FldDta[11]) * MBString.Str_Num_Val(FldDta[12]);


				if (PrtCnt == 0)
				{
					PrtCnt = 1;
					PchPrt[PrtCnt] = PrtKey;
					PchPrc[PrtCnt] = ThisPrice - ThisCanceledPrice;
					PchQty[PrtCnt] = MBString.Str_Num_Val(FldDta[7]) - MBString.Str_Num_Val(FldDta[11]);
				}
				else
				{
					FndIdx = MBString.Str_Sch_Lst(PchPrt, PrtKey);
					if (FndIdx > 0)
					{
						PchQty[FndIdx] = PchQty[FndIdx] + MBString.Str_Num_Val(FldDta[7]) - MBString.Str_Num_Val(FldDta[11]);
						PchPrc[FndIdx] = PchPrc[FndIdx] + ThisPrice - ThisCanceledPrice;
					}
					else
					{
						PrtCnt = PrtCnt + 1;
						PchPrt[PrtCnt] = PrtKey;
						PchQty[PrtCnt] = MBString.Str_Num_Val(FldDta[7]) - MBString.Str_Num_Val(FldDta[11]);

						PchPrc[PrtCnt] = ThisPrice - ThisCanceledPrice;

					}
				}

				FldDta = new string[FldDta.GetUpperBound(0) + 1];
				Rfi = DataFunctions.Dbs_Nxt_Fil(QryFil, FilNum, ref FldDta);
				if (Rfi != 0)
				{
					TPchOrd = MBString.Str_Num_Val(FldDta[1]);
				}
				else
				{
					TPchOrd = -1;
				}
			}

			string SrtFld = "apivln.prtdsc,apivln.prtnum,apivln.linqty,apivln.extttl";
			string Query = "Select " + SrtFld + " from apivln,acpinv,apivln inner join acpinv On acpinv.recnum = apivln.recnum Where Ucase$(acpinv.pchord) = '" + MBString.Str_Pad_Wrd(PORec, 15).Replace("'", "''") + " ' And acpinv.status < 5";
			int[] SrtFldDef = new int[11];
			String[] FldLst = new String[5];
			String[] SrtCmd = new String[11];
			int RecCnt = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), Query, FldLst, ref SrtFld, ref FilHnd, ref SrtFldDef, ref SrtCmd, ref FilEnd);

			while (RecCnt != 0)
			{
				if (FldLst[1].ToUpper().IndexOf("SALES TAX") + 1 == 0)
				{
					PrtKey = MBString.Str_Num_Val(FldLst[2]).ToString().Trim() + "\t" + FldLst[1].Trim();
					if (PrtCnt == 0)
					{
						PrtCnt = 1;
						PchPrt[PrtCnt] = PrtKey;
						invqty[PrtCnt] = invqty[PrtCnt] + MBString.Str_Num_Val(FldLst[3]);
						InvPrc[PrtCnt] = InvPrc[PrtCnt] + MBString.Str_Num_Val(FldLst[4]);
					}
					else
					{
						FndIdx = MBString.Str_Sch_Lst(PchPrt, PrtKey);
						if (FndIdx > 0)
						{
							invqty[FndIdx] = invqty[FndIdx] + MBString.Str_Num_Val(FldLst[3]);
							InvPrc[FndIdx] = InvPrc[FndIdx] + MBString.Str_Num_Val(FldLst[4]);
						}
						else
						{
							PrtCnt = PrtCnt + 1;
							PchPrt[PrtCnt] = PrtKey;
							invqty[PrtCnt] = MBString.Str_Num_Val(FldLst[3]);
							InvPrc[PrtCnt] = MBString.Str_Num_Val(FldLst[4]);

						}
					}
				}
				RecCnt = CBFunctions.Dbs_Nxt_Qry(0, FldLst, SrtFld, FilHnd, SrtFldDef, SrtCmd);
			}
			RecCnt = CBFunctions.Dbs_Cls_Qry(ref FilHnd, SrtCmd);

			// Each row shows the ordered and invoiced quantity and amount side by side.
			for (FndIdx = 1; FndIdx <= PrtCnt; FndIdx++)
			{
				TmpBuf = MBString.Str_Nxt_Str(1, ref PchPrt[FndIdx], "\t");
				St[1] = TmpBuf;
				St[2] = PchPrt[FndIdx];
				St[3] = MBString.Str_Fmt_Qty(PchQty[FndIdx]);
				St[4] = MBString.Str_Fmt_Num(PchPrc[FndIdx]);
				St[5] = MBString.Str_Fmt_Qty(invqty[FndIdx]);
				St[6] = MBString.Str_Fmt_Num(InvPrc[FndIdx]);
				ReportUtilities.Rpt_Usg_Str("pcorln.prtnum,pcorln.prtdsc,pcorln.linqty,pcorln.extttl,apivln*linqty,apivln*extttl", RptLns[3], St, ref DtlTxt, ref TxtHgt, ref RptHdr);
				PrtTtlPrc = PrtTtlPrc + PchPrc[FndIdx];
				InvTtlPrc = InvTtlPrc + InvPrc[FndIdx];
			}
			St[1] = MBString.Str_Fmt_Num(PrtTtlPrc);
			St[2] = MBString.Str_Fmt_Num(InvTtlPrc);
			// The order variance is taken from the unrounded totals rather than summed per part.
			St[3] = MBString.Str_Fmt_Num(InvTtlPrc - PrtTtlPrc);
			ReportUtilities.Rpt_Wid_Orp("4,5", RptLns, RptHdr, ref DtlTxt, ref TxtHgt);
			ReportUtilities.Rpt_Usg_Str("", RptLns[4], SrtNme, ref DtlTxt, ref TxtHgt, ref RptHdr);
			ReportUtilities.Rpt_Usg_Str("pcorln.extttl,apivln*extttl", RptLns[5], St, ref DtlTxt, ref TxtHgt, ref RptHdr, DtlTyp);
			ReportUtilities.Rpt_Usg_Str("", RptLns[8], SrtNme, ref DtlTxt, ref TxtHgt, ref RptHdr);
			// The totals are added unformatted here, unlike POAuditLng_PrtPchOrd, which re-reads
			// its printed text.
			GrdTtl = GrdTtl + PrtTtlPrc;
			GivTtl = GivTtl + InvTtlPrc;
			SubTtl = SubTtl + PrtTtlPrc;
			SivTtl = SivTtl + InvTtlPrc;
		}
	}

}
