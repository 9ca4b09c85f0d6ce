/*
 * Builds a payroll check register and a per-code summary from the wkrcmp table by filling the
 * shared string array St and handing it, with a line template from RptLns, to
 * ReportUtilities.Rpt_Usg_Str, which adds to the DtlTxt, TxtHgt and RptHdr values passed by
 * reference. Check_Register_PrtPayRec prints one check's header and, unless the check is void, its
 * pay amounts, running totals and deduction lines through Check_Register_PrtPayDed. Cmp_Rpt_Ttl
 * prints the code lines from arrays where index 0 holds the overall totals and indexes 1 to NumCde
 * hold each code, then ends the report. St is refilled by each step, so every line must be printed
 * before the next step overwrites St.
 */
namespace ZalriRix.Reporting
{
    using Sage.Diagnostics;
    using NorveTor.SQL;
    using ZalriRix.DataAccess;
    using ZalriRix.DrillDown;
    using ZalriRix.NumberUtilities;
    using ZalriRix.ReportManager;
    using ZalriRix.StringUtilities;
    using System;
    using System.Collections.Generic;
    using System.Globalization;

    public partial class PayrollReports
    {
        /// <summary>
        /// Prints the deductions of the pay record strRec three to a line, as name and amount pairs
        /// in St[1] to St[6], then prints the RptLns[5] line. St must have at least seven entries.
        /// </summary>
        private static void Check_Register_PrtPayDed(Connection connection, string strRec, string[] RptLns, string[] St, ref string DtlTxt, ref int TxtHgt, ref string RptHdr)
        {
           
            decimal num2;
            int num3;
       
            string Sel;
            string Sel2;
            string[] StrAry;
            RowData fldData;
            num2 = 0M;
            num3 = 0;
            Sel = "tmcddd.clcnum,tmcddd.amount";
            // strRec is turned into a number and written in invariant culture, so the query gets a
            // plain numeric record number whatever text surrounds it.
            Sel2 = "Select " + Sel + " from tmcddd Where recnum = " + MBString.Str_Num_Val(strRec).ToString(CultureInfo.InvariantCulture);
            StrAry = new string[3];
           
            bool useExceptionHandler = true;
            fldData = MiddleMan_Extensions.ReadData(connection, Sel2, false, useExceptionHandler);
            List<string> GetFieldDataList = fldData.GetFieldData();
    
            // Each row fills the next two St slots. Example with four rows: rows one to three fill
            // St[1..6] and print a full line, and row four fills St[1..2] for the partial line
            // below.
            foreach (string GetFieldDataItem in GetFieldDataList)
            {
                // Positions 1 and 2 are used as the deduction key and the amount, in the order of
                // the select list.
                StrAry = MBString.ConvertToStringArray(GetFieldDataItem);
                num2 = MBString.Str_Num_Val(StrAry[1]);
                num3++;
                // The deduction name is looked up in payded by the key, one lookup per row.
                St[num3] = MiddleMan.GetField(connection, "payded", "clcnme", num2.ToString(), "recnum");
                num3++;
                St[num3] = StrAry[2];
                // Six filled slots make three pairs, so the line is printed and the counter
                // restarts at St[1].
                if (num3 == 6)
                {
                    ReportUtilities.Rpt_Usg_Str(connection, "payrec*dednm1,payrec*dedam1,payrec*dednm2,payrec*dedam2,payrec*dednm3,payrec*dedam3", RptLns[4], St, ref DtlTxt, ref TxtHgt, ref RptHdr);
                    num3 = 0;
                }
            }
            // Clears the slots after the last pair so values from the previous full line are not
            // printed again. With no rows num3 stays 0 and no deduction line is printed.
            if (num3 > 0)
            {
                int num;
                num = num3 + 1;
                while (num <= 6)
                {
                    St[num] = "";
                    num++;
                }
                ReportUtilities.Rpt_Usg_Str(connection, "payrec*dednm1,payrec*dedam1,payrec*dednm2,payrec*dedam2,payrec*dednm3,payrec*dedam3", RptLns[4], St, ref DtlTxt, ref TxtHgt, ref RptHdr);
                num3 = 0;
            }
            // Printed even when there were no deductions.
            ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[5], St, ref DtlTxt, ref TxtHgt, ref RptHdr);
        }

        /// <summary>
        /// Prints one check from FldDta: a header line, then for a check that is not void either an
        /// advance line or the four pay amounts, then its deductions. DirDep, Emp, Ttl, Gtl and
        /// netPayFormula are state the caller keeps across checks.
        /// </summary>
        private static void Check_Register_PrtPayRec(Connection connection, string[] St, string[] FldDta, int RptCk1, ref int DirDep, ref decimal Emp, string[] RptLns, ref string DtlTxt, ref int TxtHgt, ref string RptHdr, decimal[] Ttl, decimal[] Gtl, ref string detailRows, ref int rowNumber, ref Controller mController, ref string netPayFormula)
        {
            int num;
            num = 0;
            St[1] = FldDta[1];
            St[2] = FldDta[16];
            // The direct deposit marker is only shown when RptCk1 is 0. DirDep is only ever set to
            // -1 here, never cleared, so it reports whether any such check was seen.
            if ((decimal.Compare(ZalriRix.StringUtilities.MBString.Str_Num_Val(FldDta[15]), 1M) == 0) && (RptCk1 == 0))
            {
                St[3] = "*";
                DirDep = -1;
            }
            else
            {
                St[3] = "";
            }
            St[4] = FldDta[2];
            St[5] = FldDta[3];
            // The middle part FldDta[14] is added only when it is not empty, which avoids a double
            // space in the name.
            if (FldDta[14] == "")
            {
                St[6] = FldDta[11].Trim() + " - " + FldDta[12].Trim() + " " + FldDta[13].Trim();
            }
            else
            {
                St[6] = FldDta[11].Trim() + " - " + FldDta[12].Trim() + " " + FldDta[14].Trim() + " " + FldDta[13].Trim();
            }
            Emp = ZalriRix.StringUtilities.MBString.Str_Num_Val(FldDta[11]);
            // The decimal is cast to int, so the fraction is dropped toward zero. Status values 1
            // to 3 print a normal check and any other value prints a void header only.
            switch ((int)ZalriRix.StringUtilities.MBString.Str_Num_Val(FldDta[9]))
            {
                case 1:
                case 2:
                case 3:
                    {
                        St[7] = "";

                        ReportUtilities.Rpt_Usg_Str(connection, "payrec.recnum,*batch,*dd,payrec.chknum,payrec.chkdte,employ*empnme,tmcdln*void", RptLns[1], St, ref DtlTxt, ref TxtHgt, ref RptHdr);
                        // The header is passed on to CodedReportMiracleWorker, which receives the
                        // rows found at the bottom of DtlTxt and advances rowNumber.
                        detailRows = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, DtlTxt, ref rowNumber);
                        ReportUtilities.CodedReportMiracleWorker(RptLns[1], detailRows, mController, ref rowNumber, "", "", "", "", false);

                        num = (int)ZalriRix.StringUtilities.MBString.Str_Num_Val(FldDta[10]);
                        // Type 5 prints only FldDta[7] on the advance line and adds nothing to Ttl
                        // or Gtl.
                        if (num == 5)
                        {
                            St[1] = FldDta[7];
                            ReportUtilities.Rpt_Usg_Str(connection, "payrec*advnce", RptLns[3], St, ref DtlTxt, ref TxtHgt, ref RptHdr);
                        }
                        else
                        {
                            St[1] = FldDta[4];
                            St[2] = FldDta[5];
                            St[3] = FldDta[6];
                            St[4] = FldDta[7];
                            // Ttl and Gtl are added to in step at indexes 1 to 4, so both always
                            // hold the same amounts from this method. Index 0 is not touched.
                            Ttl[1] += ZalriRix.StringUtilities.MBString.Str_Num_Val(FldDta[4]);
                            Ttl[2] += ZalriRix.StringUtilities.MBString.Str_Num_Val(FldDta[5]);
                            Ttl[3] += ZalriRix.StringUtilities.MBString.Str_Num_Val(FldDta[6]);
                            Ttl[4] += ZalriRix.StringUtilities.MBString.Str_Num_Val(FldDta[7]);
                            Gtl[1] += ZalriRix.StringUtilities.MBString.Str_Num_Val(FldDta[4]);
                            Gtl[2] += ZalriRix.StringUtilities.MBString.Str_Num_Val(FldDta[5]);
                            Gtl[3] += ZalriRix.StringUtilities.MBString.Str_Num_Val(FldDta[6]);
                            Gtl[4] += ZalriRix.StringUtilities.MBString.Str_Num_Val(FldDta[7]);
                            ReportUtilities.Rpt_Usg_Str(connection, "payrec.grspay,payrec.addttl,payrec.dedttl,payrec.netpay", RptLns[2], St, ref DtlTxt, ref TxtHgt, ref RptHdr, "payrec.netpay");
                            // Adds one term per printed net pay cell: the last report GUID wrapped
                            // in GlobalValues.CHR167 and preceded by a plus sign, so the caller's
                            // formula sums every net pay shown.
                            netPayFormula = netPayFormula + "+" + GlobalValues.CHR167 + ReportUtilities.GetLastReportGUID() + GlobalValues.CHR167;
                        }
                        // Called after the amounts line, since it overwrites St[1] to St[6].
                        // Advance checks still print deductions.
                        PayrollReports.Check_Register_PrtPayDed(connection, FldDta[1], RptLns, St, ref DtlTxt, ref TxtHgt, ref RptHdr);
                        break;
                    }
                default:
                    {
                        // A void check prints only its header marked "(Void)". Totals, net pay
                        // formula and deductions are left out.
                        St[7] = "(Void)";
                        ReportUtilities.Rpt_Usg_Str(connection, "payrec.recnum,*batch,*dd,payrec.chknum,payrec.chkdte,employ*empnme,tmcdln*void", RptLns[1], St, ref DtlTxt, ref TxtHgt, ref RptHdr);
                        detailRows = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, DtlTxt, ref rowNumber);
                        ReportUtilities.CodedReportMiracleWorker(RptLns[1], detailRows, mController, ref rowNumber, "", "", "", "", false);
                        break;
                    }
            }
        }

        /// <summary>
        /// Prints the per-code section: an optional summary, headers, one pair of lines per code
        /// with a nonzero wage or subject amount, and a totals line, then ends the report. When
        /// RptCk2 is 1 it gives the caller new zeroed arrays.
        /// </summary>
        public static void Cmp_Rpt_Ttl(Connection connection, string[] St, string[] RptLns, ref string[] FldDta, ref string DtlTxt, ref int TxtHgt, ref decimal[] CmpWge, ref decimal[] CmpOvt, ref decimal[] CmpSub, int NumCde, int[] CmpCde, ref decimal[] CdePay, ref decimal[] CdeSub, ref decimal[] CdeOvtHrs, ref decimal[] CdeHrs, ref decimal[] curTtlCmpCdeHrs, ref decimal[] ttlCmpCdeOvtHrs)
        {
            decimal num;
            decimal num2;
            try
            {
                string str;
                string str2;
                string str3;
                int num3;
                string str4;
                decimal num5;
                str = "";
                str2 = "";
                num = 0M;
                num2 = 0M;
                num5 = 0M;
                // The summary of the index 0 totals is printed before the headers only when RptCk1
                // is 0.
                if (GlobalValues.RptCk1 == 0)
                {
                    St[1] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(curTtlCmpCdeHrs[0]);
                    St[2] = MBString.Str_Fmt_Cur(ttlCmpCdeOvtHrs[0]);
                    St[3] = MBString.Str_Fmt_Cur(CmpWge[0]);
                    St[4] = MBString.Str_Fmt_Cur(CmpWge[0] - CmpSub[0]);
                    St[5] = MBString.Str_Fmt_Cur(CmpSub[0]);
                    ReportUtilities.Rpt_Wid_Orp(connection, "4,5", RptLns, GlobalValues.RptHdr, ref DtlTxt, ref TxtHgt);
                    ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[4], FldDta, ref DtlTxt, ref TxtHgt, ref GlobalValues.RptHdr);
                    ReportUtilities.Rpt_Usg_Str(connection, "payrec*ttlhrs,payrec*ovthrs,payrec*cmpwge,payrec*ovrtme,payrec*sbjwge", RptLns[5], St, ref DtlTxt, ref TxtHgt, ref GlobalValues.RptHdr, PageObject.eRowType.ReportRow);
                }
                ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[3], FldDta, ref DtlTxt, ref TxtHgt, ref GlobalValues.RptHdr);
                // Lists the RptLns indexes about to be printed, given to Rpt_Wid_Orp before
                // printing. Example: NumCde 3 with only codes 1 and 3 active gives
                // "6,7,8,9,10,11,10,11,12,13".
                str = "6,7,8,9";
                int num4 = NumCde;
                num3 = 1;
                while (num3 <= num4)
                {
                    // This test must match the one in the print loop below, or the list above
                    // would not match the lines printed.
                    if ((decimal.Compare(CmpWge[num3], 0M) != 0) || (decimal.Compare(CmpSub[num3], 0M) != 0))
                    {
                        str = str + ",10,11";
                    }
                    num3++;
                }
                str = str + ",12,13";
                ReportUtilities.Rpt_Wid_Orp(connection, str, RptLns, GlobalValues.RptHdr, ref DtlTxt, ref TxtHgt);
                ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[6], FldDta, ref DtlTxt, ref TxtHgt, ref GlobalValues.RptHdr);
                ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[7], FldDta, ref DtlTxt, ref TxtHgt, ref GlobalValues.RptHdr);
                ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[8], FldDta, ref DtlTxt, ref TxtHgt, ref GlobalValues.RptHdr, PageObject.eRowType.HeaderRow);
                ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[9], FldDta, ref DtlTxt, ref TxtHgt, ref GlobalValues.RptHdr);
                str2 = "";
                num3 = 1;
                while (num3 <= NumCde)
                {
                    if ((decimal.Compare(CmpWge[num3], 0M) != 0) || (decimal.Compare(CmpSub[num3], 0M) != 0))
                    {
                        // The code number, three spaces and its wkrcmp name form the heading line.
                        // Each field needs its own lookup by code.
                        str3 = MiddleMan.GetField(connection, "wkrcmp", "cdenme", CmpCde[num3].ToString(), "recnum");
                        str3 = CmpCde[num3].ToString().Trim() + "   " + str3;
                        St[1] = str3;
                        ReportUtilities.Rpt_Usg_Str(connection, "payrec*cmpnme", RptLns[10], St, ref DtlTxt, ref TxtHgt, ref GlobalValues.RptHdr);
                        St[1] = MBString.Str_Fmt_Num(curTtlCmpCdeHrs[num3]);
                        St[2] = MBString.Str_Fmt_Num(ttlCmpCdeOvtHrs[num3]);
                        St[3] = MBString.Str_Fmt_Num(CmpWge[num3]);
                        // The fourth column is the wage minus the subject amount, printed as
                        // payrec*ovrtme.
                        St[4] = MBString.Str_Fmt_Num(CmpWge[num3] - CmpSub[num3]);
                        St[5] = MBString.Str_Fmt_Num(CmpSub[num3]);
                        St[6] = MiddleMan.GetField(connection, "wkrcmp", "pctrte", CmpCde[num3].ToString(), "recnum");
                        // Amount is rate times subject over 100, rounded to 2 places. Example:
                        // subject 10000 at rate 2.5 gives 250.00.
                        St[7] = MBString.Str_Fmt_Num(MBNumber.Rnd_Num(decimal.Divide(decimal.Multiply(MBString.Str_Num_Val(St[6]), CmpSub[num3]), new decimal(100)), 2));
                        St[8] = MiddleMan.GetField(connection, "wkrcmp", "expmod", CmpCde[num3].ToString(), "recnum");
                        St[9] = MiddleMan.GetField(connection, "wkrcmp", "addmod", CmpCde[num3].ToString(), "recnum");
                        // The same calculation is also sent as a formula over the printed cells.
                        // Entries are pairs of field and formula joined by CHR164, and the pairs
                        // are joined by CHR177.
                        string str5 = "ROUND((" + GlobalValues.CHR167 + "payrec*sbjwge" + GlobalValues.CHR167 + "/100)*" + GlobalValues.CHR167 + "payrec*cmprte" + GlobalValues.CHR167 + ", 2)";
                        str4 = "payrec*cmpamt" + GlobalValues.CHR164 + str5;
                        // The expmod factor applies only when it is above zero, and addmod is
                        // checked only then. A positive addmod with a zero expmod is ignored.
                        if (decimal.Compare(MBString.Str_Num_Val(St[8]), 0M) > 0)
                        {
                            if (decimal.Compare(MBString.Str_Num_Val(St[9]), 0M) > 0)
                            {
                                // Rounds after each factor. Example: 250.00 times expmod 1.1 gives
                                // 275.00, and times addmod 0.9 gives 247.50.
                                num5 = MBNumber.Rnd_Num(decimal.Multiply(MBString.Str_Num_Val(St[8]), MBString.Str_Num_Val(St[7])), 2);
                                St[10] = MBString.Str_Fmt_Num(MBNumber.Rnd_Num(decimal.Multiply(MBString.Str_Num_Val(St[9]), num5), 2));
                                str4 = str4 + GlobalValues.CHR177 + "payrec*ttlcmp" + GlobalValues.CHR164 + "ROUND(ROUND(" + str5 + "*" + GlobalValues.CHR167 + "payrec*mod1rt" + GlobalValues.CHR167 + ", 2) * " + GlobalValues.CHR167 + "payrec*mod2rt" + GlobalValues.CHR167 + ", 2)";
                            }
                            else
                            {
                                St[10] = MBString.Str_Fmt_Num(MBNumber.Rnd_Num(decimal.Multiply(MBString.Str_Num_Val(St[8]), MBString.Str_Num_Val(St[7])), 2));
                                str4 = str4 + GlobalValues.CHR177 + "payrec*ttlcmp" + GlobalValues.CHR164 + "ROUND(" + str5 + "*" + GlobalValues.CHR167 + "payrec*mod1rt" + GlobalValues.CHR167 + ", 2)";
                            }
                        }
                        else
                        {
                            // With no factor the total is the plain amount.
                            St[10] = St[7];
                            str4 = str4 + GlobalValues.CHR177 + "payrec*ttlcmp" + GlobalValues.CHR164 + str5;
                        }
                        // The sums are read back from the formatted St text, so they add the
                        // rounded values that were printed.
                        num2 += MBString.Str_Num_Val(St[7]);
                        num += MBString.Str_Num_Val(St[10]);
                        ReportUtilities.Rpt_Usg_Str(connection, "payrec*ttlhrs,payrec*ovthrs,payrec*cmpwge,payrec*ovrtme,payrec*sbjwge,payrec*cmprte,payrec*cmpamt,payrec*mod1rt,payrec*mod2rt,payrec*ttlcmp", RptLns[11], St, ref DtlTxt, ref TxtHgt, ref GlobalValues.RptHdr, "payrec*sbjwge,payrec*cmprte,payrec*cmpamt,payrec*mod1rt,payrec*mod2rt,payrec*ttlcmp", str4);
                    }
                    num3++;
                }
                ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[12], FldDta, ref DtlTxt, ref TxtHgt, ref GlobalValues.RptHdr);
                // Totals use the currency format, while the code lines above use the number
                // format.
                St[1] = MBString.Str_Fmt_Cur(curTtlCmpCdeHrs[0]);
                St[2] = MBString.Str_Fmt_Cur(ttlCmpCdeOvtHrs[0]);
                St[3] = MBString.Str_Fmt_Cur(CmpWge[0]);
                St[4] = MBString.Str_Fmt_Cur(CmpWge[0] - CmpSub[0]);
                St[5] = MBString.Str_Fmt_Cur(CmpSub[0]);
                St[6] = MBString.Str_Fmt_Cur(num2);
                St[7] = MBString.Str_Fmt_Cur(num);
                ReportUtilities.Rpt_Usg_Str(connection, "payrec*ttlhrs,payrec*ovthrs,payrec*cmpwge,payrec*ovrtme,payrec*sbjwge,payrec*cmpamt,payrec*ttlcmp", RptLns[13], St, ref DtlTxt, ref TxtHgt, ref GlobalValues.RptHdr, PageObject.eRowType.ReportRow);
                // Resets for the next group by replacing the caller's arrays through the ref
                // parameters with new zero-filled arrays of NumCde + 1 entries.
                if (GlobalValues.RptCk2 == 1)
                {
                    num2 = 0M;
                    num = 0M;
                    CmpWge = new decimal[(NumCde + 1)];
                    CmpOvt = new decimal[(NumCde + 1)];
                    CmpSub = new decimal[(NumCde + 1)];
                    CdePay = new decimal[(NumCde + 1)];
                    CdeSub = new decimal[(NumCde + 1)];
                    CdeOvtHrs = new decimal[(NumCde + 1)];
                    CdeHrs = new decimal[(NumCde + 1)];
                    curTtlCmpCdeHrs = new decimal[(NumCde + 1)];
                    ttlCmpCdeOvtHrs = new decimal[(NumCde + 1)];
                }
                // Ends the report after the totals, and after any reset.
                ReportUtilities.Rpt_End_Rpt(connection, ref DtlTxt);
            }
            catch (CustomErrorException exception1)
            {
                Exception ex = exception1;
      
                // Known report errors are logged and thrown again unchanged so callers can still
                // catch them by type.
                Log.Exception(ex, "", "");
                throw exception1;
            }
            catch (NoRecordsFoundException exception2)
            {
                Exception ex = exception2; 

                Log.Exception(ex, "", "");
                throw exception2;
            }
            catch (Exception exception3)
            {
                Exception ex = exception3;

                Log.Exception(ex, "", "");
                // Any other error is logged and replaced by a CustomErrorException whose text
                // names this method and carries the original message.
                throw new CustomErrorException("Error in Cmp_Rpt_Ttl. " + ex.Message);
            }
        }  
        /// <summary>
        /// Calls the two-argument overload with null as its second argument.
        /// </summary>
        public static void Rpt05010221(string[] RptLns)
        {
            Rpt05010221(RptLns, null);
        }
    } 
}
