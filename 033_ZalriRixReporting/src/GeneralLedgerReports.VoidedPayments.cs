/*
 * Totals accounts-payable payments by payment record for one vendor, working from ledger
 * transactions at or after a given ledger link. The method reads ledger lines and walks them in
 * groups that share a ledger record key. A group is used when none of its lines has a nonzero
 * debit or credit and its last row is not matched to an invoice. For each such group it reads the
 * payment rows posted under that key and folds them into the caller's array. That array is passed
 * by ref, grown one slot at a time and filled from index 1, so index 0 is left unused.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZalriRix.Reporting
{
    public partial class GeneralLedgerReports
    {
        /// <summary>
        /// curFirstGLLink is a lower bound on lgrrec, so earlier ledger transactions are skipped.
        /// </summary>
        private static void BuildArrayVoidedInvoicePayments(NorveTor.SQL.Connection connection, System.Decimal curVendor, System.Decimal curFirstGLLink, ref PaymentHistoryType[] VoidedGLInvoicePayments)
        {
        	// newArray is local, so each call rebuilds the result from a two-slot array on its
        	// first payment row.
        	bool newArray = false;

                string flds = "lgtnln.dbtamt,lgtnln.crdamt,lgrtrn.lgrrec,lgrtrn.recnum,lgrtrn.srcnum";
                // Only lines with status 3 are read, for the ledger account in LgrDed[6] and this
                // vendor as subaccount, and source 26 counts only when a vendor number is set.
                // Ordering by lgrrec keeps each transaction's lines next to each other, which the
                // group-end test below depends on.
                string GLVouch2 = "Select " + flds + " from lgtnln,lgrtrn,lgtnln inner join lgrtrn on lgtnln.recnum = lgrtrn.recnum where lgtnln.lgract = " + ZalriRix.ReportManager.GlobalValues.LgrDed[6].ToString() + " And lgtnln.subact = " + curVendor.ToString() + " And (lgrtrn.srcnum = 1 Or lgrtrn.srcnum = 14 Or lgrtrn.srcnum = 15 Or lgrtrn.srcnum = 25 Or lgrtrn.srcnum = 29 Or (lgrtrn.srcnum = 26 And lgrtrn.vndnum > 0)) And lgrtrn.status = 3 And lgrtrn.lgrrec >= " + curFirstGLLink.ToString() + " Order By lgrtrn.lgrrec";
                string[] dsH = new string[6];

                ZalriRix.DataAccess.RowData rsGLVouch2Item = ZalriRix.DataAccess.MiddleMan_Extensions.ReadData(connection, GLVouch2);
                List<string> dsGLVouch2ItemArray = rsGLVouch2Item.GetFieldData();

                // drFlag records that some line of the current group had a nonzero debit or
                // credit, and lastrecnum holds that group's key, starting at 0.
                bool drFlag = false;
                System.Decimal lastrecnum = 0;

                if (dsGLVouch2ItemArray.Count > 0)
                {

                    Int32 maxI = dsGLVouch2ItemArray.Count;
                    System.Int32 i = 0;

                    // i is advanced inside the body, and dsH is reloaded with the following row so
                    // the group-end test can look one row ahead.
                    while (i < maxI)
                    {
                        //Fetch a row from the recordset
                        dsH = ZalriRix.StringUtilities.MBString.ConvertToStringArray(dsGLVouch2ItemArray[i]);
                        // Fields are read from index 1 in select order, as the 6 + 1 sized pmts
                        // array below also shows, so dsH[3] is lgrrec. A new key starts a new
                        // group and clears drFlag.
                        if (ZalriRix.StringUtilities.MBString.Str_Num_Val(dsH[3]) != lastrecnum)
                        {
                            drFlag = false;
                        }
                        lastrecnum = ZalriRix.StringUtilities.MBString.Str_Num_Val(dsH[3]);


                        System.Decimal curEntryLineSrcNum = ZalriRix.StringUtilities.MBString.Str_Num_Val(dsH[4]);

                        Boolean foundinAP = false;

                        //payment source voided
                        if (ZalriRix.StringUtilities.MBString.Str_Num_Val(dsH[5]) == 26)
                        {
                            // For a source 26 row, the invoice table is looked up by this record,
                            // and a positive lgrrec marks it as found in accounts payable.
                            // foundinAP is reset on every row, so at a group end only the last
                            // row's lookup counts.
                            if (ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.DataAccess.MiddleMan.GetField(connection, "acpinv", "recnum", ZalriRix.StringUtilities.MBString.Str_Num_Val(dsH[3]).ToString(), "lgrrec")) > 0)
                            {
                                foundinAP = true;
                            }
                        }

                        //Look for a reversing entry in GL
                        if (ZalriRix.StringUtilities.MBString.Str_Num_Val(dsH[1]) != 0 || ZalriRix.StringUtilities.MBString.Str_Num_Val(dsH[2]) != 0)
                        {
                            // This stays true until the key changes, so a single nonzero line
                            // rules out its whole group.
                            drFlag = true;
                        }

                        i = i + 1;
                        // At the last row there is no next row, so dsH still holds the current row
                        // and its key equals lastrecnum, which is why the test below also accepts
                        // i == maxI. For example, with keys 7, 7, 9: row 0 looks ahead to 7 and
                        // nothing happens, row 1 looks ahead to 9 and group 7 is handled, and row
                        // 2 ends with i == maxI, so group 9 is handled.
                        if (i < maxI)
                        {
                            //get the second row
                            dsH = ZalriRix.StringUtilities.MBString.ConvertToStringArray(dsGLVouch2ItemArray[i]);
                        }

                        if (!foundinAP && !drFlag)
                        {
                            if (ZalriRix.StringUtilities.MBString.Str_Num_Val(dsH[3]) != lastrecnum || i == maxI)
                            {
                                //payment entry
                                System.Decimal vPayTot = 0;
                                System.Decimal just2backout = 0;

                                string flds2 = "acppmt.amount,acppmt.recnum,acppmt.chknum,acppmt.chkdte,acppmt.dsctkn,acppmt.aplcrd";

                                // Each payment row under the group's lgrrec adds its amount
                                // (pmts[1]), discount (pmts[5]) and credit (pmts[6]) to the entry
                                // for its own payment record number (pmts[2]).
                                string acpPmt = "Select " + flds2 + " From acppmt Where acppmt.lgrrec = " + lastrecnum.ToString();
                                string[] pmts = new string[(6 + 1)];

                                ZalriRix.DataAccess.RowData acpPmtRS = ZalriRix.DataAccess.MiddleMan_Extensions.ReadData(connection, acpPmt);
                                List<string> ssmatchCols = acpPmtRS.GetFieldData();

                                foreach (string row in ssmatchCols)
                                {
                                    pmts = ZalriRix.StringUtilities.MBString.ConvertToStringArray(row);
                                    vPayTot += ZalriRix.StringUtilities.MBString.Str_Num_Val(pmts[1]);
                                    just2backout = just2backout + ZalriRix.StringUtilities.MBString.Str_Num_Val(pmts[5]);
                                    System.Decimal acppmtrecnum = ZalriRix.StringUtilities.MBString.Str_Num_Val(pmts[2]); // pmts.recnum as acppmtrecnum,

                                    // On the first payment row, the array is set to two slots and
                                    // at most two incoming elements are copied over. Slot 1 is
                                    // then overwritten, so nothing from the caller beyond slot 0
                                    // remains.
                                    if (!newArray)
                                    {
                                        newArray = true;
                                        var tempArray = new PaymentHistoryType[2];
                                        if (VoidedGLInvoicePayments != null)
                                        {
                                            System.Array.Copy(VoidedGLInvoicePayments, tempArray, Math.Min(VoidedGLInvoicePayments.Length, tempArray.Length));
                                        }
                                        VoidedGLInvoicePayments = tempArray;
                                        VoidedGLInvoicePayments[1].RecNum = acppmtrecnum;
                                        VoidedGLInvoicePayments[1].TotalPayments = ZalriRix.StringUtilities.MBString.Str_Num_Val(pmts[1]);
                                        VoidedGLInvoicePayments[1].TotalDiscountsTaken = ZalriRix.StringUtilities.MBString.Str_Num_Val(pmts[5]);
                                        VoidedGLInvoicePayments[1].TotalCreditsTaken = ZalriRix.StringUtilities.MBString.Str_Num_Val(pmts[6]);
                                    }
                                    else
                                    {
                                        // Filling starts at slot 1, so the upper bound is the last
                                        // filled slot, and the search runs over slots 1 to
                                        // arrSize.
                                        System.Int32 arrSize = VoidedGLInvoicePayments.GetUpperBound(0);
                                        System.Int32 rn = 0;
                                        for (int j = 1; j <= arrSize; j++)
                                        {
                                            if (acppmtrecnum == VoidedGLInvoicePayments[Convert.ToInt32(j)].RecNum)
                                            {
                                                rn = j;
                                                break;
                                            }
                                        }

                                        // rn stays 0 when no entry matches, which works as a "not
                                        // found" value because slot 0 is never filled.
                                        if (rn > 0)
                                        {
                                            VoidedGLInvoicePayments[rn].TotalPayments += ZalriRix.StringUtilities.MBString.Str_Num_Val(pmts[1]);
                                            VoidedGLInvoicePayments[rn].TotalDiscountsTaken += ZalriRix.StringUtilities.MBString.Str_Num_Val(pmts[5]);
                                            VoidedGLInvoicePayments[rn].TotalCreditsTaken += ZalriRix.StringUtilities.MBString.Str_Num_Val(pmts[6]);
                                        }
                                        else
                                        {
                                            // The array grows by one element. For example, an
                                            // upper bound of 2 (length 3) gives a new length of 4,
                                            // and the new record goes into slot 3.
                                            var tempArray2 = new PaymentHistoryType[arrSize + 1 + 1];
                                            if (VoidedGLInvoicePayments != null)
                                            {
                                                System.Array.Copy(VoidedGLInvoicePayments, tempArray2, Math.Min(VoidedGLInvoicePayments.Length, tempArray2.Length));
                                            }
                                            VoidedGLInvoicePayments = tempArray2;
                                            VoidedGLInvoicePayments[arrSize + 1].RecNum = acppmtrecnum;
                                            VoidedGLInvoicePayments[arrSize + 1].TotalPayments = ZalriRix.StringUtilities.MBString.Str_Num_Val(pmts[1]);
                                            VoidedGLInvoicePayments[arrSize + 1].TotalDiscountsTaken = ZalriRix.StringUtilities.MBString.Str_Num_Val(pmts[5]);
                                            VoidedGLInvoicePayments[arrSize + 1].TotalCreditsTaken = ZalriRix.StringUtilities.MBString.Str_Num_Val(pmts[6]);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
        }
    }
}
