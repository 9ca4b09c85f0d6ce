/*
 * Works out pay rates and benefit amounts for straight, overtime and premium hours, and totals tax
 * and deduction amounts by tax type. PopulatePayrollAdds zeroes its outputs. If the pay group's
 * ovrrde flag is "Y", it reads rates and benefit rows from that group; otherwise it hands the work
 * to PopulatePayrollAddNoPayGroup, which reads them from the employee's own records. Both walk a
 * query row by row through Dbs_Opn_Qry, Dbs_Nxt_Qry and Dbs_Cls_Qry, look up each row's clctyp and
 * clcmth in payded, and add a PayrollAdds entry for each qualifying row. PopulateOtherTax uses the
 * same query pattern over tmcddd and sorts amounts by the ClcPrp table. Results leave only through
 * ref parameters and the caller's list or dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using ZalriRix.PathUtilities;
using ZalriRix.DB;
using System.Windows.Forms;
using ZalriRix.NumberUtilities;
using ZalriRix.DateUtilities;

namespace ZalriRix.Reporting
{
    public partial class PayrollReports
    {
        /// <summary>
        /// Fills the three rates and three benefit totals for one employee and appends one
        /// PayrollAdds per qualifying benefit row to payrollAddObjects. The hours arguments are not
        /// used in any sum; they are only copied into each PayrollAdds.
        /// </summary>
        private static void PopulatePayrollAdds(decimal PayGrp, decimal EmpNum, ref decimal PRte, ref decimal ORte, ref decimal SRte, ref decimal PBen, ref decimal OBen, ref decimal SBen, decimal regularHours, decimal overtimeHours, decimal premiumHours, ref List<PayrollAdds> payrollAddObjects)
        {
            int idx = 0, ret = 0, res = 0, res2 = 0, clcnum = 0, clctyp = 0, clcmth = 0;
            string[] ary1, ary_num;
            int[] col_ary;
            string drpath, tmp, dedrte_q, dedrte_a;
            decimal dednum;

            try
            {
                drpath = DataFunctions.GetDataPath();
                //Create Rates
                PRte = 0;
                ORte = 0;
                SRte = 0;
                PBen = 0;
                OBen = 0;
                SBen = 0;
                // The pay group's rates are used only when PayGrp is positive and its ovrrde field
                // is exactly "Y". Zero, a negative value, or any other flag value falls through to
                // the employee-level path.
                if (PayGrp > 0)
                {
                    if (CBFunctions.Dbs_Get_Fld(drpath, "paygrp", "ovrrde", PayGrp.ToString(), "recnum") == "Y")
                    {
                        // Each Str_Nxt_Str call on the same ref string takes the next
                        // tab-separated value in field-list order. So payrt3 goes to PRte, payrt2
                        // to ORte and payrt1 to SRte, and the list order must stay matched to
                        // these three lines.
                        tmp = CBFunctions.Dbs_Get_Fld(drpath, "paygrp", "payrt3,payrt2,payrt1", PayGrp.ToString(), "recnum");
                        PRte = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tmp, "\t"));
                        ORte = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tmp, "\t"));
                        SRte = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tmp, "\t"));

                        dedrte_q = "benfit.dednum,benfit.dedrte";
                        // Selects every benefit row tied to this pay group. The two selected
                        // fields arrive in ary_num[1] (dednum) and ary_num[2] (dedrte), which is
                        // why ary_num has three slots and slot 0 is unused.
                        dedrte_a = "Select " + dedrte_q + " from benfit Where paygrp = " + PayGrp.ToString();
                        col_ary = new int[11];
                        ary_num = new string[3];
                        ary1 = new string[11];
                        // clcnum comes back as the handle of the open query. The same variable has
                        // to be passed to Dbs_Nxt_Qry and Dbs_Cls_Qry below. A nonzero res means a
                        // row has been loaded into ary_num.
                        res = CBFunctions.Dbs_Opn_Qry(ret, drpath, dedrte_a, ary_num, ref dedrte_q, ref clcnum, ref col_ary, ref ary1, ref idx);

                        while (res != 0)
                        {
                            dednum = MBString.Str_Num_Val(ary_num[1]);
                            // The deduction's calculation type and method come from its payded
                            // record. Only these two values decide whether the row counts and
                            // which hour buckets it feeds.
                            tmp = CBFunctions.Dbs_Get_Fld(drpath, "payded", "clctyp,clcmth", dednum.ToString(), "recnum");
                            clctyp = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tmp, "\t"));
                            clcmth = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tmp, "\t"));
                            // Rows whose clctyp is neither 2 nor 4 are skipped entirely. They add
                            // nothing to the totals and create no PayrollAdds entry, but the query
                            // still advances past them.
                            if ((clctyp == 2) || (clctyp == 4))
                            {
                                // clcmth sets a multiplier for each of straight, overtime and
                                // premium. The same products go both into the running totals and
                                // into the PayrollAdds entry, in the order straight, overtime,
                                // premium. A bucket a method does not cover gets 0.
                                switch (clcmth)
                                {
                                    // Method 8 applies the rate unchanged to all three buckets: a
                                    // dedrte of 0.50 adds 0.50 to SBen, OBen and PBen.
                                    case 8:
                                        SBen += MBString.Str_Num_Val(ary_num[2] ) * 1M;
                                        OBen += MBString.Str_Num_Val(ary_num[2]) * 1M;
                                        PBen += MBString.Str_Num_Val(ary_num[2]) * 1M;
                                        payrollAddObjects.Add(new PayrollAdds((int)dednum, PayGrp, MBString.Str_Num_Val(ary_num[2]), regularHours, MBString.Str_Num_Val(ary_num[2]), overtimeHours, MBString.Str_Num_Val(ary_num[2]), premiumHours));
                                        break;
                                    // Method 9 feeds only straight time, so the overtime and
                                    // premium amounts in the entry are 0.
                                    case 9:
                                        SBen += MBString.Str_Num_Val(ary_num[2]) * 1M;
                                        payrollAddObjects.Add(new PayrollAdds((int)dednum, PayGrp, MBString.Str_Num_Val(ary_num[2]), regularHours, 0, overtimeHours, 0, premiumHours));
                                        break;
                                    // Method 12 skips straight time and applies the rate unchanged
                                    // to overtime and premium.
                                    case 12:
                                        OBen += MBString.Str_Num_Val(ary_num[2]) * 1M;
                                        PBen += MBString.Str_Num_Val(ary_num[2]) * 1M;
                                        payrollAddObjects.Add(new PayrollAdds((int)dednum, PayGrp, 0, regularHours, MBString.Str_Num_Val(ary_num[2]), overtimeHours, MBString.Str_Num_Val(ary_num[2]), premiumHours));
                                        break;
                                    // Method 13 skips straight time and applies 1.5x to overtime
                                    // and 2x to premium. A rate of 0.40 adds 0.60 to OBen and 0.80
                                    // to PBen.
                                    case 13:
                                        OBen += MBString.Str_Num_Val(ary_num[2]) * 1.5M;
                                        PBen += MBString.Str_Num_Val(ary_num[2]) * 2;
                                        payrollAddObjects.Add(new PayrollAdds((int)dednum, PayGrp, 0, regularHours, MBString.Str_Num_Val(ary_num[2]) * 1.5M, overtimeHours, MBString.Str_Num_Val(ary_num[2]) * 2, premiumHours));
                                        break;
                                    // Method 14 applies 1x to straight and 1.5x to both overtime
                                    // and premium. A rate of 0.40 adds 0.40, 0.60 and 0.60.
                                    case 14:
                                        SBen += MBString.Str_Num_Val(ary_num[2]) * 1;
                                        OBen += MBString.Str_Num_Val(ary_num[2]) * 1.5M;
                                        PBen += MBString.Str_Num_Val(ary_num[2]) * 1.5M;
                                        payrollAddObjects.Add(new PayrollAdds((int)dednum, PayGrp, MBString.Str_Num_Val(ary_num[2]), regularHours, MBString.Str_Num_Val(ary_num[2]) * 1.5M, overtimeHours, MBString.Str_Num_Val(ary_num[2]) * 1.5M, premiumHours));
                                        break;
                                    // Method 15 applies 1x, 1.5x and 2x. A rate of 0.40 adds 0.40
                                    // to SBen, 0.60 to OBen and 0.80 to PBen.
                                    case 15:
                                        SBen += MBString.Str_Num_Val(ary_num[2]) * 1;
                                        OBen += MBString.Str_Num_Val(ary_num[2]) * 1.5M;
                                        PBen += MBString.Str_Num_Val(ary_num[2]) * 2;
                                        payrollAddObjects.Add(new PayrollAdds((int)dednum, PayGrp, MBString.Str_Num_Val(ary_num[2]), regularHours, MBString.Str_Num_Val(ary_num[2]) * 1.5M, overtimeHours, MBString.Str_Num_Val(ary_num[2]) * 2, premiumHours));
                                        break;
                                    // Method 16 applies 1x to straight and 2x to both overtime and
                                    // premium.
                                    case 16:
                                        SBen += MBString.Str_Num_Val(ary_num[2]) * 1;
                                        OBen += MBString.Str_Num_Val(ary_num[2]) * 2;
                                        PBen += MBString.Str_Num_Val(ary_num[2]) * 2;
                                        payrollAddObjects.Add(new PayrollAdds((int)dednum, PayGrp, MBString.Str_Num_Val(ary_num[2]), regularHours, MBString.Str_Num_Val(ary_num[2]) * 2, overtimeHours, MBString.Str_Num_Val(ary_num[2]) * 2, premiumHours));
                                        break;
                                    // Any other method is ignored for this row.
                                    default:
                                        break;
                                }

                            }
                            // Loads the next row into ary_num. The loop ends when this returns 0.
                            res = CBFunctions.Dbs_Nxt_Qry(ret, ary_num, dedrte_q, clcnum, col_ary, ary1);
                        }
                        // Closes the query through the same handle that Dbs_Opn_Qry returned in
                        // clcnum.
                        res2 = CBFunctions.Dbs_Cls_Qry(ref clcnum, ary1);
                    }
                    else
                    {
                        // The pay group exists but is not flagged for override, so rates and
                        // benefits come from the employee instead.
                        PopulatePayrollAddNoPayGroup(EmpNum,ref PRte, ref ORte, ref SRte, ref SBen, ref OBen, ref PBen, regularHours, overtimeHours, premiumHours, ref payrollAddObjects);
                    }

                }
                else
                {
                    PopulatePayrollAddNoPayGroup(EmpNum,ref PRte, ref ORte, ref SRte, ref SBen, ref OBen, ref PBen, regularHours, overtimeHours, premiumHours, ref payrollAddObjects);
                }
            }
            catch (CustomErrorException err)
            {
                throw err;
            }
            catch (NoRecordsFoundException err)
            {
                throw err;
            }
            catch (Exception Exc)
            {
                throw new CustomErrorException("Error in Ben_Rte. " + Exc.Message);
            }
        }

        /// <summary>
        /// Employee-level form of the same calculation. Rates come from the employee record and
        /// benefit rows from empqtd. Entries carry 0 as the pay group, and nothing is zeroed here,
        /// so totals add onto whatever the caller passes in. It has no exception handling of its
        /// own.
        /// </summary>
        private static void PopulatePayrollAddNoPayGroup(decimal EmpNum, ref decimal PRte, ref decimal ORte, ref decimal SRte, ref decimal SBen, ref decimal OBen, ref decimal PBen, decimal regularHours, decimal overtimeHours, decimal premiumHours, ref List<PayrollAdds> payrollAddObjects)
        {
            int idx = 0, ret = 0, res = 0, res2 = 0, clcnum = 0, clctyp = 0, clcmth = 0;
            string[] ary1, ary_num;
            int[] col_ary;
            string drpath, tmp, dedrte_q, dedrte_a;
            decimal dednum;

            drpath = DataFunctions.GetDataPath();
            // Same field order as the pay-group path: payrt3 goes to PRte, payrt2 to ORte and
            // payrt1 to SRte.
            tmp = CBFunctions.Dbs_Get_Fld(drpath, "employ", "payrt3,payrt2,payrt1", EmpNum.ToString(), "recnum");
            PRte = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tmp, "\t"));
            ORte = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tmp, "\t"));
            SRte = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tmp, "\t"));

            dedrte_q = "clcnum,dedrte";
            // The first selected column, clcnum, is treated as the deduction number and looked up
            // in payded, just as dednum is in the pay-group query.
            dedrte_a = "Select " + dedrte_q + " from empqtd Where recnum = " + EmpNum.ToString();
            col_ary = new int[11];
            ary_num = new string[3];
            ary1 = new string[11];
            // clcnum here is the query handle returned by Dbs_Opn_Qry, not the selected column.
            // The column value arrives in ary_num[1].
            res = CBFunctions.Dbs_Opn_Qry(ret, drpath, dedrte_a, ary_num, ref dedrte_q, ref clcnum, ref col_ary, ref ary1, ref idx);
            while (res != 0)
            {
                dednum = MBString.Str_Num_Val(ary_num[1]);
                tmp = CBFunctions.Dbs_Get_Fld(drpath, "payded", "clctyp,clcmth", dednum.ToString(), "recnum");
                clctyp = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tmp, "\t"));
                clcmth = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tmp, "\t"));
                // The clctyp filter and the clcmth multipliers below match the pay-group path case
                // for case. A change to one method table has to be made in both places.
                if ((clctyp == 2) || (clctyp == 4))
                {
                    switch (clcmth)
                    {
                        case 8:
                            SBen += MBString.Str_Num_Val(ary_num[2]) * 1M;
                            OBen += MBString.Str_Num_Val(ary_num[2]) * 1M;
                            PBen += MBString.Str_Num_Val(ary_num[2]) * 1M;
                            payrollAddObjects.Add(new PayrollAdds((int)dednum, 0, MBString.Str_Num_Val(ary_num[2]), regularHours, MBString.Str_Num_Val(ary_num[2]), overtimeHours, MBString.Str_Num_Val(ary_num[2]), premiumHours));
                            break;
                        case 9:
                            SBen += MBString.Str_Num_Val(ary_num[2]) * 1M;
                            payrollAddObjects.Add(new PayrollAdds((int)dednum, 0, MBString.Str_Num_Val(ary_num[2]), regularHours, 0, overtimeHours, 0, premiumHours));
                            break;
                        case 12:
                            OBen += MBString.Str_Num_Val(ary_num[2]) * 1M;
                            PBen += MBString.Str_Num_Val(ary_num[2]) * 1M;
                            payrollAddObjects.Add(new PayrollAdds((int)dednum, 0, 0, regularHours, MBString.Str_Num_Val(ary_num[2]), overtimeHours, MBString.Str_Num_Val(ary_num[2]), premiumHours));
                            break;
                        case 13:
                            OBen += MBString.Str_Num_Val(ary_num[2]) * 1.5M;
                            PBen += MBString.Str_Num_Val(ary_num[2]) * 2;
                            payrollAddObjects.Add(new PayrollAdds((int)dednum, 0, 0, regularHours, MBString.Str_Num_Val(ary_num[2]) * 1.5M, overtimeHours, MBString.Str_Num_Val(ary_num[2]) * 2, premiumHours));
                            break;
                        case 14:
                            SBen += MBString.Str_Num_Val(ary_num[2]) * 1;
                            OBen += MBString.Str_Num_Val(ary_num[2]) * 1.5M;
                            PBen += MBString.Str_Num_Val(ary_num[2]) * 1.5M;
                            payrollAddObjects.Add(new PayrollAdds((int)dednum, 0, MBString.Str_Num_Val(ary_num[2]), regularHours, MBString.Str_Num_Val(ary_num[2]) * 1.5M, overtimeHours, MBString.Str_Num_Val(ary_num[2]) * 1.5M, premiumHours));
                            break;
                        case 15:
                            SBen += MBString.Str_Num_Val(ary_num[2]) * 1;
                            OBen += MBString.Str_Num_Val(ary_num[2]) * 1.5M;
                            PBen += MBString.Str_Num_Val(ary_num[2]) * 2;
                            payrollAddObjects.Add(new PayrollAdds((int)dednum, 0, MBString.Str_Num_Val(ary_num[2]), regularHours, MBString.Str_Num_Val(ary_num[2]) * 1.5M, overtimeHours, MBString.Str_Num_Val(ary_num[2]) * 2, premiumHours));
                            break;
                        case 16:
                            SBen += MBString.Str_Num_Val(ary_num[2]) * 1;
                            OBen += MBString.Str_Num_Val(ary_num[2]) * 2;
                            PBen += MBString.Str_Num_Val(ary_num[2]) * 2;
                            payrollAddObjects.Add(new PayrollAdds((int)dednum, 0, MBString.Str_Num_Val(ary_num[2]), regularHours, MBString.Str_Num_Val(ary_num[2]) * 2, overtimeHours, MBString.Str_Num_Val(ary_num[2]) * 2, premiumHours));
                            break;
                        default:
                            break;
                    }

                }
            
                // Loads the next empqtd row. A return of 0 ends the loop.
                res = CBFunctions.Dbs_Nxt_Qry(ret, ary_num, dedrte_q, clcnum, col_ary, ary1);
            }
            // Closes the empqtd query through the same handle.
            res2 = CBFunctions.Dbs_Cls_Qry(ref clcnum, ary1);
        }

        /// <summary>
        /// Sorts the calculated amounts in tmcddd for record Rcd into tax totals by using ClcPrp.
        /// The scalar totals are zeroed on every call, but otherDeductions is never cleared here,
        /// so it keeps adding across calls with the same dictionary.
        /// </summary>
        private static void PopulateOtherTax(decimal Rcd, ClcAry[] ClcPrp, ref decimal FcaTax, ref decimal FedTax, ref decimal SteTax, ref decimal SdiTax, ref decimal OthTax, int DOLALK, ref decimal CrdCsh, ref decimal SuiTax, ref decimal medicare, ref Dictionary<int, decimal> otherDeductions)
        {
            try
            {
                string drpath, qry, tmp;
                int idx = 0, ret = 0, res = 0, res2 = 0, crslt = 0, clcnum = 0;
                decimal amount;
                int[] col_ary;
                string[] ary, ary1;

                FcaTax = 0;
                FedTax = 0;
                SteTax = 0;
                SdiTax = 0;
                SuiTax = 0;
                OthTax = 0;
                CrdCsh = 0;
                medicare = 0;

                drpath = DataFunctions.GetDataPath();
                tmp = "clcnum,amount";
                qry = "Select " + tmp + " From tmcddd Where recnum = " + Rcd.ToString();
                col_ary = new int[11];
                ary = new string[3];
                ary1 = new string[11];
                // In this call the query handle comes back in idx, not clcnum. That is why idx is
                // passed to Dbs_Nxt_Qry and Dbs_Cls_Qry, while clcnum is reused below for each
                // row's value.
                res = CBFunctions.Dbs_Opn_Qry(ret, drpath, qry, ary, ref tmp, ref idx, ref col_ary, ref ary1, ref res2);

                while (res != 0)
                {
                    clcnum = (int)MBString.Str_Num_Val(ary[1]);
                    // The search over ClcPrp starts at index 1 and runs through the upper bound,
                    // so entry 0 is never matched by RecNum. The first entry whose RecNum equals
                    // the row's clcnum is used.
                    for (int i = 1; i <= ClcPrp.GetUpperBound(0); i++)
                    {
                        if (ClcPrp[i].RecNum == clcnum)
                        {
                            crslt = i;
                            break;
                        }
                    }
                    // A ClcTyp of 2 counts toward CrdCsh only. It is not classified by tax type.
                    if (ClcPrp[crslt].ClcTyp == 2)
                    {
                        CrdCsh += MBString.Str_Num_Val(ary[2]);
                    }
                    // Only ClcTyp 1 or 4 rows are classified by TaxTyp. Rows of any other ClcTyp
                    // except 2 add to nothing.
                    if ((ClcPrp[crslt].ClcTyp == 1) || (ClcPrp[crslt].ClcTyp == 4))
                    {
                        amount = MBString.Str_Num_Val(ary[2]);

                        switch (ClcPrp[crslt].TaxTyp)
                        {
                            case 1:
                                FcaTax = FcaTax + amount;
                                break;

                            // Tax type 2 counts in FcaTax and also in medicare, so FcaTax already
                            // contains medicare. For example, a type 1 amount of 100 and a type 2
                            // amount of 25 give FcaTax 125 and medicare 25.
                            case 2:
                                FcaTax = FcaTax + amount;
                                medicare += amount;
                                break;

                            case 5:
                                FedTax = FedTax + amount;
                                break;

                            // For tax type 8, DOLALK being -1 sends the amount to SdiTax; every
                            // other value sends it to SuiTax.
                            case 8:
                                if (DOLALK == -1)
                                { //AK
                                    SdiTax = SdiTax + amount;
                                }
                                else
                                {
                                    SuiTax = SuiTax + amount;
                                }
                                break;

                            case 7:
                                SteTax = SteTax + amount;
                                break;

                            // Tax type 10 adds to SdiTax and is also tallied per clcnum in
                            // otherDeductions. Repeated rows with the same clcnum are summed, not
                            // duplicated.
                            case 10:
                                SdiTax = SdiTax + amount;
                                if (otherDeductions.ContainsKey(clcnum))
                                {
                                    otherDeductions[clcnum] += amount;
                                }
                                else
                                {
                                    otherDeductions.Add(clcnum, amount);
                                }
                                break;
                            // Every unlisted tax type adds to OthTax and is also tallied per
                            // clcnum in otherDeductions, in the same way as type 10.
                            default:
                                OthTax += amount;
                                if (otherDeductions.ContainsKey(clcnum))
                                {
                                    otherDeductions[clcnum] += amount;
                                }
                                else
                                {
                                    otherDeductions.Add(clcnum, amount);
                                }
                                break;
                        }
                    }
                    // Advances through the idx handle. Row values arrive in ary[1] (clcnum) and
                    // ary[2] (amount).
                    res = CBFunctions.Dbs_Nxt_Qry(ret, ary, tmp, idx, col_ary, ary1);
                    //End While
                }
                // Closes the tmcddd query through the idx handle.
                res2 = CBFunctions.Dbs_Cls_Qry(ref idx, ary1);
            }
            catch (CustomErrorException err)
            {
                throw err;
            }
            catch (NoRecordsFoundException err)
            {
                throw err;
            }
            catch (Exception Exc)
            {
                throw new CustomErrorException("Error in Tax_Clc. " + Exc.Message);
            }
        }        
    }
}
