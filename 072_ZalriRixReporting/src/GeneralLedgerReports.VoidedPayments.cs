/*
 * Collects vendor payments tied to ledger transactions whose lines all carry zero debit and
 * credit, and merges them by payment record into the caller's array. An outer query walks the
 * vendor's ledger lines, grouped by the ledger record number in column 3. Each group is judged
 * only after the next row has been fetched, so a change in that number, or the end of the results,
 * marks where the group ends. For each qualifying group, an inner query over acppmt adds amount,
 * discount and credit into array slots keyed by RecNum. Query buffers and the result array use
 * 1-based slots, and slot 0 is unused.
 */
using System;
using ZalriRix.DB;
using ZalriRix.DateUtilities;
using ZalriRix.FileUtilities;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.DrillDown;
using ZalriRix.PathUtilities;

namespace ZalriRix.Reporting
{
	public partial class GeneralLedgerReports
	{
		/// <summary>
		/// VoidedGLInvoicePayments may be null on entry and is replaced by newly built arrays as
		/// entries are added, so the caller receives the rebuilt array through ref.
		/// </summary>
		private static void BuildArrayVoidedInvoicePayments(decimal curVendor, decimal curFirstGLLink, ref PaymentHistoryType[] VoidedGLInvoicePayments)
		{
			int QryHandle = 0, ErrorCode = 0;
			bool AddToVoidedArray = false;
			string wExpression = "lgtnln.dbtamt,lgtnln.crdamt,lgrtrn.lgrrec,lgrtrn.recnum,lgrtrn.srcnum";
			string Sqlstmt = "Select " + wExpression + " from lgtnln,lgrtrn,lgtnln inner join lgrtrn on lgtnln.recnum = lgrtrn.recnum where lgtnln.lgract = " + GlobalValues.LgrDed[6] + " And lgtnln.subact = " + curVendor + " And (lgrtrn.srcnum = 1 Or lgrtrn.srcnum = 14 Or lgrtrn.srcnum = 15 Or lgrtrn.srcnum = 25 Or lgrtrn.srcnum = 29 Or (lgrtrn.srcnum = 26 And lgrtrn.vndnum > 0)) And lgrtrn.status = 3 And lgrtrn.lgrrec >= " + curFirstGLLink;

			// Slots 1 to 5 receive debit, credit, ledger record, record number and source number,
			// in the order listed in wExpression.
			string[] QueryResult_4Columns = new string[5 + 1];
			string[] ShortcutForChars_2Columns = new string[2 + 1];
			int[] represent_FieldLengths_2Columns = new int[2 + 1];

			int Result = CBFunctions.Dbs_Opn_Qry(0, (DataFunctions.GetDataPath()), Sqlstmt, QueryResult_4Columns, ref wExpression, ref QryHandle, ref represent_FieldLengths_2Columns, ref ShortcutForChars_2Columns, ref ErrorCode);
			bool VoidedGLInvoice = false;
			decimal PreviousVoidedGlTRNs = 0;
			while (Result != 0)
			{
				// A new ledger record number starts a new group, so the flag for nonzero amounts
				// is cleared.
				if (MBString.Str_Num_Val(QueryResult_4Columns[3]) != PreviousVoidedGlTRNs)
				{
					VoidedGLInvoice = false;
				}
				PreviousVoidedGlTRNs = MBString.Str_Num_Val(QueryResult_4Columns[3]);
				decimal LockedRecordNumber = MBString.Str_Num_Val(QueryResult_4Columns[4]);
				bool PurchaseCalledInsteadofGLExpense = false;
				// For source 26, the acpinv record whose recnum equals this ledger record is
				// looked up, and a positive lgrrec there excludes the group; the flag reflects
				// only the current row.
				if (MBString.Str_Num_Val(QueryResult_4Columns[5]) == 26)
				{
					if (MBString.Str_Num_Val(CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "acpinv", "recnum", MBString.Str_Num_Val(QueryResult_4Columns[3]).ToString(), "lgrrec")) > 0)
					{
						PurchaseCalledInsteadofGLExpense = true;
					}
				}
				// Any line with a nonzero debit or credit marks the whole group, which keeps its
				// payments from being collected.
				if (MBString.Str_Num_Val(QueryResult_4Columns[1]) != 0 || MBString.Str_Num_Val(QueryResult_4Columns[2]) != 0)
				{
					VoidedGLInvoice = true;
				}
				// Fetching ahead lets the next row's record number show whether the current group
				// has ended. With rows 500, 500, 501, group 500 is handled after its second row,
				// when 501 is read.
				Result = CBFunctions.Dbs_Nxt_Qry(0, QueryResult_4Columns, wExpression, QryHandle, represent_FieldLengths_2Columns, ShortcutForChars_2Columns);
				if (PurchaseCalledInsteadofGLExpense == false && VoidedGLInvoice == false)
				{
					// Result == 0 covers the last group, which has no following row to compare
					// against.
					if (MBString.Str_Num_Val(QueryResult_4Columns[3]) != PreviousVoidedGlTRNs || Result == 0)
					{
						decimal TotalPayments = 0, TotalDiscountsTaken = 0;
						string wAcpPmtExp = "acppmt.amount,acppmt.recnum,acppmt.chknum,acppmt.chkdte,acppmt.dsctkn,acppmt.aplcrd";
						string AcpPmtStmt = "Select " + wAcpPmtExp + " From acppmt Where acppmt.lgrrec = " + PreviousVoidedGlTRNs;

						// Slots 1 to 6 hold amount, recnum, chknum, chkdte, dsctkn and aplcrd;
						// only slots 1, 2, 5 and 6 are read below.
						string[] QueryResult_6Columns = new string[6 + 1];
						string[] ShortcutForChars_1Columns = new string[1 + 1];
						int[] represent_FieldLengths_1Columns = new int[1 + 1];

						int AcpPmtHandle = 0, AcpPmtErrorCode = 0;
						int AcpPmtResult = CBFunctions.Dbs_Opn_Qry(0, (DataFunctions.GetDataPath()), AcpPmtStmt, QueryResult_6Columns, ref wAcpPmtExp, ref AcpPmtHandle, ref represent_FieldLengths_1Columns, ref ShortcutForChars_1Columns, ref AcpPmtErrorCode);
						while (AcpPmtResult != 0)
						{
							TotalPayments += MBString.Str_Num_Val(QueryResult_6Columns[1]);
							TotalDiscountsTaken += MBString.Str_Num_Val(QueryResult_6Columns[5]);
							decimal AcpPmtRecNum = MBString.Str_Num_Val(QueryResult_6Columns[2]);

							// AddToVoidedArray is local, so the first payment found in each call
							// rebuilds the array at length two, copying at most its first two
							// elements, and then overwrites slot 1 with this payment.
							if (AddToVoidedArray == false)
							{
								AddToVoidedArray = true;
								PaymentHistoryType[] firstArray = new PaymentHistoryType[1 + 1];

								if (VoidedGLInvoicePayments != null)
								{
									Array.Copy(VoidedGLInvoicePayments, firstArray, Math.Min(VoidedGLInvoicePayments.Length, firstArray.Length));
								}

								VoidedGLInvoicePayments = firstArray;
								VoidedGLInvoicePayments[1].RecNum = AcpPmtRecNum;
								VoidedGLInvoicePayments[1].TotalPayments = MBString.Str_Num_Val(QueryResult_6Columns[1]);
								VoidedGLInvoicePayments[1].TotalDiscountsTaken = MBString.Str_Num_Val(QueryResult_6Columns[5]);
								VoidedGLInvoicePayments[1].TotalCreditsTaken = MBString.Str_Num_Val(QueryResult_6Columns[6]);
							}
							else
							{
								// Later payments are matched to existing slots by RecNum with a
								// linear search from slot 1. With RecNums 7, 9 and 12 in slots 1
								// to 3, a payment with RecNum 9 adds its amounts to slot 2.
								int VoidedGLInvoicePaymentsUBound = VoidedGLInvoicePayments.GetUpperBound(0);
								int FoundGLInvoiceInVoidedPaymentsArray = 0;
								int i;
								for (i = 1; i <= VoidedGLInvoicePaymentsUBound; i += 1)
								{
									if (AcpPmtRecNum == VoidedGLInvoicePayments[System.Convert.ToInt32(i)].RecNum)
									{
										FoundGLInvoiceInVoidedPaymentsArray = i;
										break;
									}
								}

								if (FoundGLInvoiceInVoidedPaymentsArray > 0)
								{
									VoidedGLInvoicePayments[FoundGLInvoiceInVoidedPaymentsArray].TotalPayments += MBString.Str_Num_Val(QueryResult_6Columns[1]);
									VoidedGLInvoicePayments[FoundGLInvoiceInVoidedPaymentsArray].TotalDiscountsTaken += MBString.Str_Num_Val(QueryResult_6Columns[5]);
									VoidedGLInvoicePayments[FoundGLInvoiceInVoidedPaymentsArray].TotalCreditsTaken += MBString.Str_Num_Val(QueryResult_6Columns[6]);
								}
								else
								{
									// An unmatched RecNum grows the array by one. With an upper
									// bound of 3, a length-5 array is built and slot 4 is filled.
									PaymentHistoryType[] temporaryArray;
									temporaryArray = new PaymentHistoryType[VoidedGLInvoicePaymentsUBound + 1 + 1];

									if (VoidedGLInvoicePayments != null)
									{
										Array.Copy(VoidedGLInvoicePayments, temporaryArray, Math.Min(VoidedGLInvoicePayments.Length, temporaryArray.Length));
									}

									VoidedGLInvoicePayments = temporaryArray;
									VoidedGLInvoicePayments[VoidedGLInvoicePaymentsUBound + 1].RecNum = AcpPmtRecNum;
									VoidedGLInvoicePayments[VoidedGLInvoicePaymentsUBound + 1].TotalPayments = MBString.Str_Num_Val(QueryResult_6Columns[1]);
									VoidedGLInvoicePayments[VoidedGLInvoicePaymentsUBound + 1].TotalDiscountsTaken = MBString.Str_Num_Val(QueryResult_6Columns[5]);
									VoidedGLInvoicePayments[VoidedGLInvoicePaymentsUBound + 1].TotalCreditsTaken = MBString.Str_Num_Val(QueryResult_6Columns[6]);
								}
							}

							AcpPmtResult = CBFunctions.Dbs_Nxt_Qry(0, QueryResult_6Columns, wAcpPmtExp, AcpPmtHandle, represent_FieldLengths_1Columns, ShortcutForChars_1Columns);
						}

						// Each inner query is closed before the outer loop continues.
						CBFunctions.Dbs_Cls_Qry(ref AcpPmtHandle, ShortcutForChars_1Columns);
					}
				}
			}
			// The outer query handle is closed once every row has been read.
			CBFunctions.Dbs_Cls_Qry(ref QryHandle, ShortcutForChars_2Columns);
		}
	}
}
