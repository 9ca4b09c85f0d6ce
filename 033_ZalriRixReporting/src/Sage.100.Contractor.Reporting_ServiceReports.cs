/*
 * Builds service invoice aging report lines in two layouts: a long one whose rows carry a balance
 * column plus six aging columns, and a shorter one with five aging columns. For each invoice row,
 * the SrvPrd routine works out the open balance, adding back payments found in srvpmt that match
 * the period filter. The PrtInv routine then ages that balance against Ndt, prints the detail
 * line, adds the amount into the location, client and grand total arrays, and loads the next row
 * through Inv_Cln. The LocTtl and ClnTtl routines print a labelled subtotal row and replace their
 * array with a zeroed one, so the next group starts from zero. Every print call extends the same
 * DtlTxt, TxtHgt and RptHdr, which are passed by ref.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.PrintingUtilities;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;

namespace ZalriRix.Reporting
{
	public partial class ServiceReports
	{
		/// <summary>
		/// Static drill-down controller shared across the class; the PrtInv routines take a ref
		/// parameter with the same name, which hides this field inside them.
		/// </summary>
		public static ZalriRix.DrillDown.Controller mDrillDownController = null;

		private static void Invoice_Aging_Lng_LocTtl
		(
			NorveTor.SQL.Connection connection,
			string[] St, ref decimal[] LocTtl,
			string[] RptLns, ref string RptHdr,
			ref string DtlTxt, ref int TxtHgt,
			string[] FldDta, string[] Ttl)
		{
			St[1] = "Location Totals:";
			St[2] = MBString.Str_Fmt_Cur(LocTtl[0]);
			St[3] = MBString.Str_Fmt_Cur(LocTtl[1]);
			St[4] = MBString.Str_Fmt_Cur(LocTtl[2]);
			St[5] = MBString.Str_Fmt_Cur(LocTtl[3]);
			St[6] = MBString.Str_Fmt_Cur(LocTtl[4]);
			St[7] = MBString.Str_Fmt_Cur(LocTtl[5]);
			St[8] = MBString.Str_Fmt_Cur(LocTtl[6]);
			ReportUtilities.Rpt_Wid_Orp(connection, "4,5", RptLns, RptHdr, ref DtlTxt, ref TxtHgt);
			ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[4], FldDta, ref DtlTxt, ref TxtHgt, ref RptHdr);
			// The eight field names line up with St[1..8], so LocTtl[0] fills the balance column
			// and LocTtl[1..6] fill the aging columns in order.
			ReportUtilities.Rpt_Usg_Str(connection, "srvinv*ttlnme,srvinv.invbal,srvinv*curent,srvinv*30dayb,srvinv*60dayb,srvinv*90dayb,srvinv*120day,srvinv*120pls", RptLns[5], St, ref DtlTxt, ref TxtHgt, ref RptHdr, ZalriRix.ReportManager.PageObject.eRowType.LOC);
			// Because LocTtl is passed by ref, the caller's array is replaced with a zeroed one,
			// so location sums restart after this row is printed.
			LocTtl = new decimal[11];
			ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[6], Ttl, ref DtlTxt, ref TxtHgt, ref RptHdr);
		}

		private static void Invoice_Aging_Lng_ClnTtl
		(
			NorveTor.SQL.Connection connection,
			string[] St, ref decimal[] ClnTtl,
			string[] RptLns, ref string RptHdr,
			ref string DtlTxt, ref int TxtHgt,
			string[] FldDta, string[] Ttl)
		{
			St[1] = "Client Totals:";
			St[2] = MBString.Str_Fmt_Cur(ClnTtl[0]);
			St[3] = MBString.Str_Fmt_Cur(ClnTtl[1]);
			St[4] = MBString.Str_Fmt_Cur(ClnTtl[2]);
			St[5] = MBString.Str_Fmt_Cur(ClnTtl[3]);
			St[6] = MBString.Str_Fmt_Cur(ClnTtl[4]);
			St[7] = MBString.Str_Fmt_Cur(ClnTtl[5]);
			St[8] = MBString.Str_Fmt_Cur(ClnTtl[6]);
			ReportUtilities.Rpt_Wid_Orp(connection, "4,5", RptLns, RptHdr, ref DtlTxt, ref TxtHgt);
			ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[4], FldDta, ref DtlTxt, ref TxtHgt, ref RptHdr);
			ReportUtilities.Rpt_Usg_Str(connection, "srvinv*ttlnme,srvinv.invbal,srvinv*curent,srvinv*30dayb,srvinv*60dayb,srvinv*90dayb,srvinv*120day,srvinv*120pls", RptLns[5], St, ref DtlTxt, ref TxtHgt, ref RptHdr, ZalriRix.ReportManager.PageObject.eRowType.CLN);
			ClnTtl = new decimal[11];
			// Differs from the location routine only in its label, its row type and the closing
			// line, which is RptLns[8] here instead of RptLns[6].
			ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[8], Ttl, ref DtlTxt, ref TxtHgt, ref RptHdr);
		}

		private static void Invoice_Aging_ClnTtl(
			NorveTor.SQL.Connection connection, string[] St, 
			ref decimal[] ClnTtl, string[] RptLns, ref string RptHdr, 
			ref string DtlTxt, ref int TxtHgt, 
			string[] FldDta, string[] Ttl)
		{
			St[1] = "Client Totals:";
			// The short layout uses only indexes 1 to 5 of the total array, and they map onto the
			// five aging columns named below.
			St[2] = MBString.Str_Fmt_Cur(ClnTtl[1]);
			St[3] = MBString.Str_Fmt_Cur(ClnTtl[2]);
			St[4] = MBString.Str_Fmt_Cur(ClnTtl[3]);
			St[5] = MBString.Str_Fmt_Cur(ClnTtl[4]);
			St[6] = MBString.Str_Fmt_Cur(ClnTtl[5]);
			ReportUtilities.Rpt_Wid_Orp(connection, "4,5", RptLns, 
				RptHdr, ref DtlTxt, ref TxtHgt);
			ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[4], FldDta,
						ref DtlTxt, ref TxtHgt, ref RptHdr);
			ReportUtilities.Rpt_Usg_Str(connection, "srvinv*ttlnme,srvinv*curent,srvinv*30dayb,srvinv*60dayb,srvinv*90dayb,srvinv*120day",
				RptLns[5], St, ref DtlTxt, ref TxtHgt, ref RptHdr, ZalriRix.ReportManager.PageObject.eRowType.CLN);
			// Resets the caller's client totals so the next client starts from zero.
			ClnTtl = new decimal[11];
			ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[8],
				Ttl, ref DtlTxt, ref TxtHgt, ref RptHdr);
		}

		private static void Invoice_Aging_Lng_Inv_Cln(ref string[] FldDta,
			ref int rowCount, List<string> rows, ref decimal LstLc, ref decimal LstCln)
		{
			// Clears the current row first, so that at end of data FldDta is a blank array of the
			// same length.
			FldDta = new string[FldDta.GetUpperBound(0) + 1];
			rowCount = rowCount + 1;
			if (rowCount < rows.Count)
			{
				FldDta = MBString.ConvertToStringArray(rows[rowCount]);
				// In the long layout the location and client keys come from columns 6 and 5. The
				// short layout reads them from 5 and 4.
				LstLc = MBString.Str_Num_Val(FldDta[6]);
				LstCln = MBString.Str_Num_Val(FldDta[5]);
			}
			else
			{
				// -1 marks the end of the rows in place of a parsed location or client key.
				LstLc = -1;
				LstCln = -1;
			}
		}

		private static bool Invoice_Aging_Lng_PrtInv(NorveTor.SQL.Connection connection, 
			ref string[] FldDta, string Ndt, string[] St, 
			decimal InvBal, decimal[] LocTtl, decimal[] ClnTtl, decimal[] GrdTtl, 
			string[] RptLns, ref string DtlTxt, ref int TxtHgt, ref string RptHdr,
			ref ZalriRix.DrillDown.Controller mDrillDownController, ref string detailRows, 
			ref int rowNumber, ref int rowCount, List<string> rows, 
			ref decimal LstLc, ref decimal LstCln)
		{
			int Diff = 0;

			// An empty date cannot be aged, so the report is stopped with an error naming the
			// record instead of printing a misplaced amount.
			if (FldDta[3].Length > 0)
				Diff = MBDate.Dte_Age_Dte(5, Ndt, FldDta[3]);
			else
			{
				PrintingStopLight.IsRed = true;
				throw new CustomErrorException("Unable to print report. Missing date for aging on Record# " + FldDta[1]);
			}

			St = new string[21];
			St[1] = FldDta[1];
			St[2] = FldDta[2];
			St[3] = FldDta[3];
			St[4] = MBString.Str_Fmt_Num(InvBal);
			// Diff picks the aging column: St[5] is the current column, so a Diff of 2 puts the
			// balance in St[6], the 30-day column, and adds it into index 2 of each total array.
			St[4 + Diff] = MBString.Str_Fmt_Num(InvBal);
			// The last column and index 6 of each total array receive every balance, whatever its
			// age.
			St[10] = St[4];

			LocTtl[Diff] = LocTtl[Diff] + InvBal;
			ClnTtl[Diff] = ClnTtl[Diff] + InvBal;
			GrdTtl[Diff] = GrdTtl[Diff] + InvBal;

			LocTtl[6] = LocTtl[6] + InvBal;
			ClnTtl[6] = ClnTtl[6] + InvBal;
			GrdTtl[6] = GrdTtl[6] + InvBal;

			// Index 0 holds the running balance total that prints under the balance column on
			// subtotal rows.
			GrdTtl[0] = GrdTtl[0] + MBString.Str_Num_Val(InvBal.ToString());
			LocTtl[0] = LocTtl[0] + MBString.Str_Num_Val(InvBal.ToString());
			ClnTtl[0] = ClnTtl[0] + MBString.Str_Num_Val(InvBal.ToString());

			ReportUtilities.Rpt_Usg_Str(connection, "srvinv.recnum,srvinv.invnum,srvinv.duedte,srvinv.invbal,srvinv*curent,srvinv*30dayb,srvinv*60dayb,srvinv*90dayb,srvinv*120day,srvinv*120pls",
				RptLns[3], St, ref DtlTxt, ref TxtHgt, ref RptHdr);
			
			detailRows = ReportUtilities.GetBottomDetailRows(RptLns[3] + GlobalValues.CrtLnf, DtlTxt, ref rowNumber);
			ReportUtilities.CodedReportMiracleWorker(RptLns[3], 
				detailRows, mDrillDownController, ref rowNumber, "", "", "", "", false);

			// Get next Invoice
			Invoice_Aging_Lng_Inv_Cln(ref FldDta, ref rowCount, rows, ref LstLc, ref LstCln);

			// The only return path. A missing date throws instead of returning false.
			return true;
		}

		/// <summary>
		/// Reads paid, discount and total amounts from columns 8, 9 and 7 of the long row. The
		/// short variant reads them from 7, 8 and 6.
		/// </summary>
		public static void Invoice_Aging_Lng_SrvPrd(NorveTor.SQL.Connection connection, 
			string[] FldDta, ref decimal AmtPad, ref decimal DscTkn, ref decimal InvTtl,
			int Apd, ref decimal InvBal, string periodWhere)
		{
			string[] Nme = new string[4];
			string Fds = string.Empty;
			string Sql = string.Empty;
			ZalriRix.DataAccess.RowData recordData = null;


			AmtPad = new decimal();
			AmtPad = MBString.Str_Num_Val(FldDta[8]);

			DscTkn = new decimal();
			DscTkn = MBString.Str_Num_Val(FldDta[9]);

			InvTtl = new decimal();
			InvTtl = MBString.Str_Num_Val(FldDta[7]);

			decimal iRecnum = MBString.Str_Num_Val(FldDta[1]);

			// Payments are backed out only when Apd is positive and the invoice shows some amount
			// paid or discount taken. Otherwise the balance is just total minus paid minus
			// discount.
			if (Apd > 0)
			{
				if (Math.Abs(AmtPad) > 0 || Math.Abs(DscTkn) > 0)
				{
					Fds = "srvpmt.amount,srvpmt.dsctkn,srvpmt.aplcrd";
					// periodWhere is appended as raw SQL, so the caller must pass a complete
					// condition on srvpmt.
					Sql = "Select " + Fds + " from srvpmt Where recnum = " + iRecnum.ToString() + " And " + periodWhere;
					recordData = connection.ReadData(Sql);
					List<string> rows = recordData.GetFieldData();
					foreach (string row in rows)
					{
						Nme = MBString.ConvertToStringArray(row);
						// The converted row array is read from index 1. Each matching payment
						// lowers the paid amount, and its discount and applied credit lower the
						// discount amount.
						AmtPad = AmtPad - MBString.Str_Num_Val(Nme[1]);
						DscTkn = DscTkn - MBString.Str_Num_Val(Nme[2]) - MBString.Str_Num_Val(Nme[3]);
					}
				}
			}

			// Example: total 1000, paid 600, no discount, one matching payment of 200: paid
			// becomes 400, giving a balance of 600.
			InvBal = InvTtl - AmtPad - DscTkn;
		}

		private static void Invoice_Aging_LocTtl(NorveTor.SQL.Connection connection, 
			string[] St, ref decimal[] LocTtl, string[] RptLns, ref string RptHdr, 
			ref string DtlTxt, ref int TxtHgt, string[] FldDta, string[] Ttl)
		{
			St[1] = "Location Totals:";

			St[2] = MBString.Str_Fmt_Cur(LocTtl[1]);
			St[3] = MBString.Str_Fmt_Cur(LocTtl[2]);
			St[4] = MBString.Str_Fmt_Cur(LocTtl[3]);
			St[5] = MBString.Str_Fmt_Cur(LocTtl[4]);
			St[6] = MBString.Str_Fmt_Cur(LocTtl[5]);

			ReportUtilities.Rpt_Wid_Orp(connection, "4,5", RptLns, RptHdr, 
				ref DtlTxt, ref TxtHgt);
			ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[4], FldDta, ref DtlTxt, ref TxtHgt, ref RptHdr);

			ReportUtilities.Rpt_Usg_Str(connection, "srvinv*ttlnme,srvinv*curent,srvinv*30dayb,srvinv*60dayb,srvinv*90dayb,srvinv*120day",
				RptLns[5], St, ref DtlTxt, ref TxtHgt, ref RptHdr, ZalriRix.ReportManager.PageObject.eRowType.LOC);

			LocTtl = new decimal[11];
			ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[6], Ttl, ref DtlTxt, ref TxtHgt, ref RptHdr);
		}

		private static void Invoice_Aging_Inv_Cln(ref string[] FldDta, 
			ref int rowCount, List<string> rows, ref decimal LstLc, ref decimal LstCln)
		{
			// Same advance as the long variant, but with the location and client keys one column
			// earlier.
			FldDta = new string[FldDta.GetUpperBound(0) + 1];
			rowCount = rowCount + 1;
			if (rowCount < rows.Count)
			{
				FldDta = MBString.ConvertToStringArray(rows[rowCount]);
				LstLc = MBString.Str_Num_Val(FldDta[5]);
				LstCln = MBString.Str_Num_Val(FldDta[4]);
			}
			else
			{
				LstLc = -1;
				LstCln = -1;
			}
		}

		/// <summary>
		/// Same calculation as the long variant, reading paid, discount and total from columns 7, 8
		/// and 6.
		/// </summary>
		public static void Invoice_Aging_SrvPrd(NorveTor.SQL.Connection connection, 
			string[] FldDta, ref decimal AmtPad, ref decimal DscTkn, ref decimal InvTtl, 
			int Apd, ref decimal InvBal, string periodWhere)
		{
			string[] Nme = new string[4];
			string Fds = string.Empty;
			string Sql = string.Empty;
			ZalriRix.DataAccess.RowData recordData = null;


			AmtPad = new decimal();
			AmtPad = MBString.Str_Num_Val(FldDta[7]);

			DscTkn = new decimal();
			DscTkn = MBString.Str_Num_Val(FldDta[8]);

			InvTtl = new decimal();
			InvTtl = MBString.Str_Num_Val(FldDta[6]);

			decimal iRecnum = MBString.Str_Num_Val(FldDta[1]);

			// With Apd not positive, no payments are queried and the stored paid and discount
			// amounts are used as they are.
			if (Apd > 0)
			{
				if (Math.Abs(AmtPad) > 0 || Math.Abs(DscTkn) > 0)
				{
					Fds = "srvpmt.amount,srvpmt.dsctkn,srvpmt.aplcrd";
					Sql = "Select " + Fds + " from srvpmt Where recnum = " + iRecnum.ToString() + " And " + periodWhere;
					recordData = connection.ReadData(Sql);
					List<string> rows = recordData.GetFieldData();
					foreach (string row in rows)
					{
						Nme = MBString.ConvertToStringArray(row);
						AmtPad = AmtPad - MBString.Str_Num_Val(Nme[1]);
						DscTkn = DscTkn - MBString.Str_Num_Val(Nme[2]) - MBString.Str_Num_Val(Nme[3]);
					}
				}
			}

			InvBal = InvTtl - AmtPad - DscTkn;
		}

		private static bool Invoice_Aging_PrtInv(NorveTor.SQL.Connection connection, 
			ref string[] FldDta, string Ndt, ref string[] St, 
			decimal InvBal, decimal[] LocTtl, decimal[] ClnTtl, decimal[] GrdTtl, 
			string[] RptLns, ref string DtlTxt, ref int TxtHgt, ref string RptHdr,
			ref ZalriRix.DrillDown.Controller mDrillDownController, ref string detailRows, 
			ref int rowNumber, ref int rowCount, List<string> rows, ref decimal LstLc, ref decimal LstCln)
		{
			int Diff = 0;

			if (FldDta[3].Length > 0)
				Diff = MBDate.Dte_Age_Dte(5, Ndt, FldDta[3]);
			else
			{
				PrintingStopLight.IsRed = true;
				throw new CustomErrorException("Unable to print report. Missing date for aging on Record# " + FldDta[1]);			
			}

			// St is passed by ref here, so the caller sees the filled array.
			St = new string[21];
			St[1] = FldDta[1];
			St[2] = FldDta[2];
			St[3] = FldDta[3];
			// St[4] is the current column, so a Diff of 1 fills it and a Diff of 3 fills St[6],
			// the 60-day column. The same Diff indexes the total arrays, which the subtotal rows
			// read from index 1.
			St[3 + Diff] = MBString.Str_Fmt_Num(InvBal);
			
			LocTtl[Diff] = LocTtl[Diff] + InvBal;
			ClnTtl[Diff] = ClnTtl[Diff] + InvBal;
			GrdTtl[Diff] = GrdTtl[Diff] + InvBal;

			ReportUtilities.Rpt_Usg_Str(connection, "srvinv.recnum,srvinv.invnum,srvinv.duedte,srvinv*curent,srvinv*30dayb,srvinv*60dayb,srvinv*90dayb,srvinv*120day", RptLns[3], St, ref DtlTxt, ref TxtHgt, ref RptHdr);
			
			detailRows = ReportUtilities.GetBottomDetailRows(RptLns[3] + GlobalValues.CrtLnf, DtlTxt, ref rowNumber);
			ReportUtilities.CodedReportMiracleWorker(RptLns[3], detailRows, mDrillDownController, ref rowNumber, "", "", "", "", false);

			// Loads the next row and its location and client keys, or sets both keys to -1 once
			// the rows are used up.
			Invoice_Aging_Inv_Cln(ref FldDta, ref rowCount, rows, ref LstLc, ref LstCln);

			return true;
		}

		public static void Rpt11010421(string[] RptLns)
		{
			// Forwards to the two-argument overload with null as the second argument.
			Rpt11010421(RptLns, null);
		}
	}
}
