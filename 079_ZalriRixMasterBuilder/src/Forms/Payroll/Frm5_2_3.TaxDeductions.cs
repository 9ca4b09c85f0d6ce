/*
 * Computes every tax and statutory deduction for one payroll record and turns the amounts into
 * general-ledger postings. Clc_Tax_Ded walks the calculation entries in ClcPrp from index 1.
 * Entries the user overrode take the entered amount; all others read their employee values through
 * Red_Emp and pick a formula by tax type, calculation method and product edition. Each result
 * lands in DedAmt at the entry's index and is spread over timecard lines by Clc_Ttl_Ded,
 * Clc_Ttl_Ded_LocalTax or the per-line Clc_Fnd_Pst, Clc_Fnd_Dbt and Ttl_Pst chain. Locals shared
 * across entries make ClcPrp order matter. Local-tax overrides are reconciled after the loop and
 * written as tmcdtx child records.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Sage.Diagnostics;
using NorveTor.SQL;
using ZalriRix.BusinessLogic;
using ZalriRix.BusinessObjects.GL;
using ZalriRix.BusinessObjects.Payroll;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.NumberUtilities;
using ZalriRix.StringUtilities;
using Employee = ZalriRix.BusinessObjects.Payroll.Employee;

namespace ZalriRix.MasterBuilder.Forms.Payroll
{

    internal partial class Frm5_2_3 : VbxForm
    {

        /// <summary>
        /// Returns 0 when every entry has been processed. It returns -1 as soon as a check date is
        /// missing or a posting helper reports -1, after adding a message to transaction, so a
        /// caller must treat -1 as a halted compute. ClcPrp, DedOvr, DedEmr, DedAmt, SteWge and
        /// SteGwg are parallel arrays indexed by entry. Stn, SteTxb and SteGrs run over worked
        /// states 1 to Nst. In TtlSub, row 0 goes with TtlGrs for the whole record and other rows
        /// go with single lines; the column matches the add value each tax type chooses.
        /// </summary>
        private int Clc_Tax_Ded(Transaction transaction, PayrollRecord payRecord, Employee empRecord, List<LedgerAccount> payrollAccounts, List<decimal> wipJobs, List<WorkersComp> workersComp, List<LocalPayrollTax> localPayrollTaxes, ref ClcAry[] ClcPrp, string[] DedOvr, decimal[] DedEmr, List<EmployeeQuarterToDate> QtdDta, int Nst, string[] Stn, int Npp, decimal Ppd, decimal Lct, decimal Adv, ref int AdvClc, ref decimal AdvTtl, decimal[] SteTxb, decimal[] SteGrs, decimal[] RegGrs, decimal[] SteWge, decimal[] SteGwg, decimal[] DedAmt, int LnmPst, decimal vacationPayout, decimal TtlGrs, decimal[,] TtlSub, TcdLin[] LinDta, decimal[] LinGrs, decimal[] LinCst, decimal GrsWge, decimal FcaWge, decimal MedWge, decimal MedQtr, decimal FutWge, decimal UnmWge, decimal SdiWge, decimal CmpWge, decimal LibWge, decimal TtlPdm, int Admin, decimal RcdNbr, decimal Emp, ref string[] PstAct, ref decimal[] PstAmt, ref int NumPst, decimal PosDp, string EmpLoc, decimal JobAc, decimal EqpAc, decimal OthAc, string Chkdt, decimal[] WkCmpGrs, decimal[] WkCmpWge, decimal[] CmpGrs, ref decimal vacationPayoutTotalCost, decimal[] LinVacPayout, List<LocalPayrollTax> shsLocalities, List<LocalPayrollTax> pfaLocalities, out int residenceStateTaxCalc, out decimal additionalStateTaxForOutOfStateWages)
        {
            // Every working value is declared here, outside the entry loop, so anything not reset
            // at the top of an iteration keeps its value into later entries. In particular po and
            // pm (employee Social Security and Medicare), and (federal income tax), n and r
            // (marital status and allowances), and i and j (allowances used for local exemptions)
            // are read by later entries after earlier ones set them.
            decimal Cmp = 0;
            decimal TaxLc = 0;
            decimal b = 0;
            int c = 0;
            decimal e = 0;
            decimal f = 0;
            decimal g = 0;
            decimal h = 0;
            decimal i = 0;
            decimal j = 0;
            int SteClc = 0;
            string k = string.Empty;
            int l = 0;
            int m = 0;
            int n = 0;
            int o = 0;
            decimal p = 0;
            decimal r = 0;
            decimal s = 0;
            decimal u = 0;
            decimal w = 0;
            decimal a = 0;
            decimal y = 0;
            decimal @as = 0;
            decimal by = 0;
            decimal cd = 0;
            decimal ci = 0;
            string cx = string.Empty;
            TaxLc = 0;
            decimal @do = 0;
            decimal dt = 0;
            decimal dx = 0;
            decimal dy = 0;
            decimal ev = 0;
            decimal ex = 0;
            string gc = string.Empty;
            decimal id = default;
            int @if = 0;
            decimal @in = default;
            int @is = 0;
            string me = string.Empty;
            Cmp = 0;
            decimal on = 0;
            decimal @or = 0;
            decimal pb = 0;
            int pe = 0;
            decimal pi = 0;
            decimal pm = 0;
            decimal po = 0;
            int ps = 0;
            string[] pt = null;
            string sb = string.Empty;
            string sc = string.Empty;
            int tb = 0;
            int tg = 0;
            decimal tp = 0;
            decimal wo = 0;
            decimal ws = 0;
            decimal acc = 0;
            decimal act = 0;
            int add = 0;
            decimal and = 0;
            decimal bid = 0;
            decimal box = 0;
            string payTaxState = string.Empty;
            // Both out values start at zero and change only in the US state income tax branch with
            // calculation method 17, so every other path returns them as zero.
            residenceStateTaxCalc = 0;
            additionalStateTaxForOutOfStateWages = 0;

            // Holds the US local-tax entries with calculation method 17 whose amount the user
            // overrode. During the loop each computed local or residence tax for the same district
            // is taken off the override's Balance, and after the loop the list is settled into
            // DedAmt and tmcdtx records.
            List<LocalPayrollTaxOverride> localTaxOverrides = new List<LocalPayrollTaxOverride>();
            // Becomes true when a method 17 local entry for the employee's own locale (Lct)
            // produced wages. The post-loop override record then stores that locale as a work
            // locale rather than as a residence locale.
            var residenceLocaleComputed = false;

            // Year of the check date. The Canadian branches pass it to CppAnnualBasicExemption and
            // ApplicableMaximumAmountForCPP, so the exemption and contribution caps follow the
            // payroll year of the check.
            int checkYear = MBDate.GetYearValue(Chkdt);

            // First pass, US edition only. It handles overridden local-tax entries (tax type 13)
            // before anything is calculated. Method 17 entries are queued in localTaxOverrides for
            // reconciliation, while every other method simply copies the entered amount into
            // DedAmt.
            if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.UnitedStates)
            {
                // Index 0 of ClcPrp is never processed, here or in the main loop; entries run from
                // 1 to the upper bound, and DedOvr and DedEmr must be at least as long as ClcPrp.
                for (var ovr = 1; ovr <= ClcPrp.GetUpperBound(0); ovr++)
                    if (DedOvr[ovr] == "Y" && ClcPrp[ovr].TaxTyp == 13)
                    {
                        if (ClcPrp[ovr].ClcMth == 17)
                        {
                            localTaxOverrides.Add(new LocalPayrollTaxOverride(ovr, ClcPrp[ovr].TaxLoc, DedEmr[ovr]));
                        }
                        else
                        {
                            bid = DedEmr[ovr];
                            DedAmt[ovr] = bid;
                        }
                    }
            }
            
            // Main pass over every calculation entry in array order. Order matters because later
            // entries read totals left by earlier ones: state tax reads po, pm and and; method 7
            // locals read DedAmt of their base entry; CPP2 entries read the CPP1 entry's ceiling.
            for (var Dta = 1; Dta <= ClcPrp.GetUpperBound(0); Dta++)
            {
                // An overridden entry normally ends with the continue below, so it is never
                // recalculated. The exception is a US local tax (type 13, not Canada), which falls
                // through to the normal calculation so that its computed amount can be compared
                // with the override after the loop.
                if (DedOvr[Dta] == "Y") // PD overridden by the Payroll data user
                {
                    if (ClcPrp[Dta].TaxTyp != 13 ||
                        AppInit.GateKeeper.GetProductEdition() ==
                        ProductEdition.Canada) // Canada local taxes are not overridden
                    {
                        // Only tax types 1 to 15 or 20 and above take the entered amount, and
                        // never calculation method 18. An overridden entry of type 16 to 19 or
                        // method 18 still reaches the continue, so its DedAmt keeps whatever value
                        // it came in with.
                        if (ClcPrp[Dta].TaxTyp >= 1 &&
                            (ClcPrp[Dta].TaxTyp <= 15 || ClcPrp[Dta].TaxTyp >= 20) &&
                            ClcPrp[Dta].ClcMth != 18)
                        {
                            // bid holds the amount the user entered. It becomes the deduction and
                            // is also the amount Clc_Spd_Cst posts below.
                            bid = DedEmr[Dta];
                            DedAmt[Dta] =
                                bid; // DedAmt() denotes the actual amount deducted for the employee for a specified pay deduction type.

                            if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.UnitedStates)
                            {
                                // An overridden federal income tax still sets and, because
                                // ComputeStateTax and the Oregon local formulas read it when their
                                // entries come later in the loop.
                                if (ClcPrp[Dta].TaxTyp == 5)
                                {
                                    and = DedAmt[Dta];
                                }

                                // An overridden state tax still copies the matching worked state's
                                // taxable and gross wages into SteWge and SteGwg, so later steps
                                // see the state's wages. Both start at zero. If no Stn entry
                                // equals the entry's state they stay zero, and if several match,
                                // the last one wins.
                                if (ClcPrp[Dta].TaxTyp == 7) // state taxes
                                {
                                    // save the state wages for the deductions
                                    SteWge[Dta] = 0; // taxable wages
                                    SteGwg[Dta] = 0; // gross wages
                                    for (var Scn = 1; Scn <= Nst; Scn++)
                                        if (Stn[Scn] == ClcPrp[Dta].TaxSte)
                                        {
                                            SteWge[Dta] = SteTxb[Scn]; // taxable wages
                                            SteGwg[Dta] = SteGrs[Scn]; // gross wages
                                        }
                                }
                            }

                            // Even with the amount entered by hand, workers' comp still needs
                            // per-line comp gross and comp wages.
                            // Clc_WkCompWagesForOverridenDeductionAmount fills WkCmpGrs and
                            // WkCmpWge from the timecard data.
                            if (ClcPrp[Dta].TaxTyp == 11)
                            {
                                Clc_WkCompWagesForOverridenDeductionAmount(transaction, payRecord, workersComp, RcdNbr,
                                    Emp, Chkdt, LnmPst, LinDta, TtlGrs, CmpGrs, ClcPrp, Dta, QtdDta, CmpWge, LinGrs,
                                    RegGrs, TtlSub, MedWge, MedQtr, ref WkCmpGrs, ref WkCmpWge);
                            }

                            // ZD#003420 Do not need to calculate overriden taxes based on overridden amount
                            if (ClcPrp[Dta].TaxTyp == 15)
                            {
                                // Per diem overrides post only the part above the per diem total:
                                // an entered 150 with 120 of TtlPdm passes 30 to Clc_Spd_Cst. A -1
                                // from Clc_Spd_Cst stops the whole calculation without adding a
                                // message here.
                                int taxPercentage = 0;
                                if (Clc_Spd_Cst(transaction, empRecord, payrollAccounts, wipJobs, ClcPrp[Dta].ClcTyp,
                                        ClcPrp[Dta].DbtOvh, ClcPrp[Dta].DbtAdm, LnmPst, bid - TtlPdm, TtlGrs, LinDta,
                                        LinGrs, Admin, RcdNbr, Emp, ref PstAct, ref PstAmt, ref NumPst, LinCst,
                                        ClcPrp[Dta].DbtAct, ClcPrp[Dta].DbtShp, PosDp, JobAc, EqpAc, OthAc,
                                        taxPercentage, ref vacationPayoutTotalCost, LinVacPayout) == -1)
                                    return -1;
                            }
                            else
                            {
                                // Every other overridden type posts the full entered amount
                                // through Clc_Spd_Cst. In both calls taxPercentage is zero.
                                int taxPercentage = 0;
                                if (Clc_Spd_Cst(transaction, empRecord, payrollAccounts, wipJobs, ClcPrp[Dta].ClcTyp,
                                        ClcPrp[Dta].DbtOvh, ClcPrp[Dta].DbtAdm, LnmPst, bid, TtlGrs, LinDta, LinGrs,
                                        Admin, RcdNbr, Emp, ref PstAct, ref PstAmt, ref NumPst, LinCst,
                                        ClcPrp[Dta].DbtAct, ClcPrp[Dta].DbtShp, PosDp, JobAc, EqpAc, OthAc,
                                        taxPercentage, ref vacationPayoutTotalCost, LinVacPayout) == -1)
                                        return -1;
                            }
                        }

                        // Skips Red_Emp and the tax switch, so the overridden amount in DedAmt
                        // stays exactly as entered.
                        continue;
                    }
                }

                // Red_Emp loads this entry's employee values using its RecNum and the
                // quarter-to-date rows. After the call, act is used as a percentage rate, acc as
                // the limit compared against wages, wo, tp and the current DedAmt go to Vfy_Max,
                // tb goes to ComputeStateTax, and tg gates the switch below.
                Red_Emp(transaction, payRecord, QtdDta, RcdNbr, ClcPrp[Dta].RecNum, ref act, ref acc, ref ws, ref wo,
                    ref tp, ref tg, ref tb);
                // pi and pe are reset for every entry. pi accumulates line wages for the workers'
                // comp and liability remainder checks, and pe caches the index of the residence
                // local entry, so neither carries over from the previous entry.
                pi = 0;
                pe = 0;
                // State wage totals for this entry start at zero. The state income tax branch
                // either assigns them or adds to them, and they stay zero for every other tax
                // type.
                SteWge[Dta] = 0; // taxable wages
                SteGwg[Dta] = 0; // gross wages
                // The pay type drives several rules below. Type 7 skips CPP, CPP2 and one Canadian
                // contribution. Type 2 keeps the full wages because the per-period basic exemption
                // is not subtracted.
                ps = payRecord.PayType;
                payTaxState = payRecord.TaxState;
                // The tax switch runs only when Red_Emp sets tg to -1; otherwise nothing is
                // calculated or posted for this entry and DedAmt keeps its incoming value.
                if (tg == -1)
                    switch (ClcPrp[Dta].TaxTyp)
                    {
                        case 1:
                        case 3: // Social security / Canada CPP: Employee or Employer
                            // add picks the TtlSub column of subject adjustments for this tax and
                            // is passed on to Clc_Ttl_Ded. pb is then this record's gross plus the
                            // record-level adjustments in that column.
                            add = 1;
                            pb = TtlGrs + TtlSub[0, 1];
                            
                            if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.Canada)
                            { 
                                // A break inside the switch leaves DedAmt for this entry unchanged
                                // and skips the Clc_Ttl_Ded posting at the end of the case.
                                if (ps == 7) break; // no CPP for holiday pay
                                // Pay records whose tax province is QC contribute no CPP wages, so
                                // pb becomes zero.
                                if (payTaxState == "QC")
                                {
                                    pb = 0;
                                }
                                else
                                {
                                    // The annual basic exemption is spread over Npp pay periods
                                    // and rounded to cents before it is subtracted, and pb never
                                    // goes below zero. With an exemption of 3,500 over 26 periods
                                    // the share is 134.62, so 1,000 of wages leaves 865.38
                                    // subject.
                                    if (ps != 2) // no basic exemption for special payment type
                                        pb = Math.Max(
                                            pb - MBNumber.Rnd_Num(MBTax_Canada.CppAnnualBasicExemption(checkYear) / Npp, 2),
                                            0);

                                    var tlf = 0m; // CPP maximum contribution
                                    var cpMax = 0m;
                                    var dob = empRecord.DateOfBirth; // DOB

                                    // Checking the contributions for age over 70 ZD#431088
                                    if (ZalriRix.BusinessLogic.Payroll.AreWagesExcludedFromCPPEarnings(dob, Chkdt, false))
                                    {
                                        // When AreWagesExcludedFromCPPEarnings returns true, pb is
                                        // zero and tlf stays zero. The min below then gives zero
                                        // or less, and the outer max turns that into a bid of
                                        // exactly zero.
                                        pb = 0;
                                    }
                                    else 
                                    {
                                        // The annual maximum contribution is the ceiling less the
                                        // basic exemption, times the rate. With a ceiling of
                                        // 68,500, an exemption of 3,500 and a rate of 5.95 this is
                                        // 65,000 × 5.95 / 100 = 3,867.50. The result then passes
                                        // through ApplicableMaximumAmountForCPP with the date of
                                        // birth and year, and is rounded to cents.
                                        cpMax = (ClcPrp[Dta].DftMax - MBTax_Canada.CppAnnualBasicExemption(checkYear)) *
                                            ClcPrp[Dta].DftRte / 100;
                                        tlf = MBNumber.Rnd_Num(ZalriRix.BusinessLogic.Payroll.ApplicableMaximumAmountForCPP(cpMax, dob, checkYear, false), 2);
                                    }
                                                                        
                                    // ZD#146924 Exclude FSH wages with CPP withholding
                                    decimal ytdCppAmount = 0;
                                    // Year-to-date contributions come from the employee side for
                                    // tax type 1 and from the employer side for type 3.
                                    // GetYtdCppPlusQpp is called with the false flag, meaning
                                    // first-tier amounts rather than CPP2.
                                    if (ClcPrp[Dta].TaxTyp == 1)
                                    {
                                        ytdCppAmount = this.GetYtdCppPlusQpp(ClcPrp, QtdDta, PaidBy.Employee, false);
                                    }
                                    else
                                    {
                                        ytdCppAmount = this.GetYtdCppPlusQpp(ClcPrp, QtdDta, PaidBy.Employer, false);
                                    }

                                    // The period contribution is the rate on pb, but never more
                                    // than what remains under the annual maximum and never
                                    // negative. For example, 865.38 at 5.95% is 51.49, but if only
                                    // 20 remains under the maximum, bid becomes 20.
                                    bid = Math.Max(Math.Min(pb * act / 100,  tlf - ytdCppAmount), 0); // ZD#54100                                                         
                                    // act is rewritten as the effective rate on the full gross
                                    // plus adjustments, so that Clc_Ttl_Ded spreads exactly bid
                                    // over the lines: 20 on a 1,000 gross gives 2%. A zero gross
                                    // sets act to 0 instead of dividing by zero.
                                    if ((TtlGrs + TtlSub[0, 1]) == 0)
                                    {
                                        act = 0; // preventing divide by 0 error
                                    }
                                    else
                                    {
                                        act = bid / (TtlGrs + TtlSub[0, 1]) * 100; // Back Calculate Tax % for GL Posting
                                    }
                                }
                            }

                            else if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.UnitedStates)
                            {
                                // US Social Security. With limit type 4 and a positive acc, only
                                // the part of this pay that keeps FcaWge plus pay within acc is
                                // taxed. With acc 7,000, FcaWge 6,500 and pb 800, pb drops to 500
                                // and 6.2% gives 31. If FcaWge already exceeds acc, pb is clamped
                                // to zero.
                                if (ClcPrp[Dta].MaxTyp == 4 && acc > 0)
                                {
                                    if (pb + FcaWge > acc)
                                    {
                                        pb = acc - FcaWge;
                                        if (pb < 0) pb = 0;
                                    }

                                    bid = pb * act / 100;
                                }
                                else
                                {
                                    // Other limit types apply the plain rate, and Vfy_Max may then
                                    // adjust bid by reference using acc, wo, tp and the amount
                                    // already in DedAmt. The type 4 branch above does not call
                                    // Vfy_Max.
                                    bid = pb * act / 100;
                                    Vfy_Max(transaction, TtlGrs, acc, ref bid, wo, tp, DedAmt[Dta], ClcPrp[Dta].MaxTyp,
                                        Emp, Chkdt, ClcPrp[Dta].RecNum);
                                }
                            }

                            DedAmt[Dta] = bid;
                            // Employee Social Security (type 1) is remembered in po, and its wo
                            // value in pm. Employee Medicare adds to both later, and
                            // ComputeStateTax reads them when a state entry follows.
                            if (ClcPrp[Dta].TaxTyp == 1)
                            {
                                po = bid;
                                pm = wo;
                            }

                            // @or is the amount handed to Clc_Ttl_Ded, which spreads it over the
                            // timecard lines using add, act, the line totals and this entry's
                            // debit accounts. A -1 return halts the whole calculation with a
                            // message naming the record.
                            @or = DedAmt[Dta];

                            /* Compute the deductions for the different pay types. */
                            if (Clc_Ttl_Ded(transaction, payrollAccounts, wipJobs, @or, ClcPrp[Dta].DbtOvh,
                                    ClcPrp[Dta].DbtAdm, ClcPrp[Dta].ClcTyp, ClcPrp[Dta].ClcMth, LnmPst, LinDta, add,
                                    TtlGrs, LinGrs, TtlSub, act, Admin, Emp, ref PstAct, ref PstAmt, ref NumPst,
                                    LinCst, ref on, ClcPrp[Dta].DbtAct, ClcPrp[Dta].DbtShp, PosDp, RcdNbr, JobAc,
                                    EqpAc, OthAc, vacationPayout, ref vacationPayoutTotalCost, LinVacPayout) == -1)
                            {
                                transaction.AddMessage("C45B086E-B89F-4F15-87D7-356CC85AFA6A¦" + RcdNbr.ToString(),
                                    "Unable to compute record# " + RcdNbr.ToString() +
                                    ". Missing Department information in timecard." + GlobalConstants.CrtLnf +
                                    GlobalConstants.CrtLnf + "Computing halted.");
                                return -1;
                            }
                            break;
                        case 2:
                        case 4: // Medicare: Employee or Employer
                            // add 2 selects the Medicare column of TtlSub for both the subject
                            // wages and the line distribution.
                            add = 2;
                            pb = TtlGrs + TtlSub[0, 2];
                            
                            if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.UnitedStates)
                            {
                                // US Medicare applies the flat rate to all of pb, with no limit
                                // check. Employee Medicare (type 2) also adds
                                // ComputeAdditionalEmployeeMedicareTax for this pay, given the
                                // prior Medicare wages in MedWge. The employer side (type 4) is
                                // the flat rate alone.
                                bid = pb * act / 100;

                                // ZD#151058: For employee tax type, check for additional medicare liability
                                if (ClcPrp[Dta].TaxTyp == 2)
                                {
                                    // ZD#240128: Factor in medicare wages subject to additional medicare tax
                                    bid += ComputeAdditionalEmployeeMedicareTax(Chkdt, pb, MedWge);
                                }

                                DedAmt[Dta] = bid;
                            }
                            else if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.Canada)
                            {
                                // In Canada this contribution is skipped for holiday pay (pay type
                                // 7), for an entry without a province when the pay's tax province
                                // is QC, and for an entry whose province differs from the pay's
                                // tax province. Each skip leaves DedAmt unchanged and posts
                                // nothing.
                                if (ps == 7 || (ClcPrp[Dta].TaxSte == string.Empty && payTaxState == "QC") ||
                                    (ClcPrp[Dta].TaxSte != string.Empty && ClcPrp[Dta].TaxSte != payTaxState)) break;

                                // Uses the same limit pattern as US Social Security, measured
                                // against prior wages in MedWge. With acc 60,000, MedWge 59,900
                                // and pb 500, only 100 is taxed.
                                if (ClcPrp[Dta].MaxTyp == 4 && acc > 0)
                                {
                                    if (pb + MedWge > acc)
                                    {
                                        pb = acc - MedWge; // total wages subject to medicare tax
                                        if (pb < 0) pb = 0;
                                    }

                                    bid = pb * act / 100;
                                }
                                else
                                {
                                    bid = pb * act / 100;
                                    Vfy_Max(transaction, TtlGrs, acc, ref bid, wo, tp, DedAmt[Dta], ClcPrp[Dta].MaxTyp,
                                        Emp, Chkdt, ClcPrp[Dta].RecNum);
                                }

                                DedAmt[Dta] = bid;
                            }

                            // Employee Medicare is added to po, and its wo to pm. When type 1 and
                            // type 2 entries both come before the state entry, ComputeStateTax
                            // receives their combined totals.
                            if (ClcPrp[Dta].TaxTyp == 2)
                            {
                                po = po + DedAmt[Dta];
                                pm = pm + wo;
                            }

                            @or = DedAmt[Dta];

                            /* Compute the deductions for the different pay types. */
                            if (Clc_Ttl_Ded(transaction, payrollAccounts, wipJobs, @or, ClcPrp[Dta].DbtOvh,
                                    ClcPrp[Dta].DbtAdm, ClcPrp[Dta].ClcTyp, ClcPrp[Dta].ClcMth, LnmPst, LinDta, add,
                                    TtlGrs, LinGrs, TtlSub, act, Admin, Emp, ref PstAct, ref PstAmt, ref NumPst,
                                    LinCst, ref on, ClcPrp[Dta].DbtAct, ClcPrp[Dta].DbtShp, PosDp, RcdNbr, JobAc,
                                    EqpAc, OthAc, vacationPayout, ref vacationPayoutTotalCost, LinVacPayout) == -1)
                            {
                                transaction.AddMessage("6328859C-D16D-42D8-8D1D-8464CD0658AC¦" + RcdNbr.ToString(),
                                    "Unable to compute record# " + RcdNbr.ToString() +
                                    ". Missing Department information in timecard." + GlobalConstants.CrtLnf +
                                    GlobalConstants.CrtLnf + "Computing halted.");
                                return -1;
                            }

                            break;
                        case 5: // Federal Income Tax
                            // Federal income tax is calculated only in the US edition. In Canada
                            // this case only sets add, and DedAmt is left as it came in.
                            add = 3;
                            
                            if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.UnitedStates)
                            {
                                // Marital status, allowances and additional withholding start at
                                // zero. They are read from the quarter-to-date row only when the
                                // employee's W-4 step 1c filing status is zero, and only positive
                                // stored values replace the zeros.
                                n = 0;
                                o = 0;
                                p = 0;
                                if (empRecord.W4_Step1c_FilingStatus == 0)
                                {
                                    var clcProp = ClcPrp[Dta];
                                    // SingleOrDefault expects at most one quarter-to-date row for
                                    // this employee and calculation number. A missing row keeps
                                    // the zero defaults.
                                    var qtd = QtdDta.SingleOrDefault(t => t.EmployeeNumber == Emp && t.CalculationNumber == clcProp.RecNum);
                                    
                                    if (qtd != null)
                                    {
                                        if (qtd.MaritalStatus > 0) n = qtd.MaritalStatus;
                                        if (qtd.Allowances > 0) o = qtd.Allowances;
                                        if (qtd.AdditionalWithholding > 0) p = qtd.AdditionalWithholding;
                                    }
                                }

                                // A check date that MbIsDate rejects halts the calculation with
                                // -1, because ComputeFederalTax depends on the date.
                                if (!ZalriRix.DateUtilities.MBDate.MbIsDate(Chkdt))
                                {
                                    transaction.AddMessage("B0A30794-0A11-4DBD-8459-C42AA1F3614C¦" + RcdNbr.ToString(),
                                        "Unable to compute federal income tax for record# " + RcdNbr.ToString() +
                                        ". Missing Check Date on payroll record." + GlobalConstants.CrtLnf +
                                        GlobalConstants.CrtLnf + "Computing halted.");
                                    return -1;
                                }
                                
                                // Federal tax uses gross plus the column-3 adjustments, the pay
                                // type, the rate act, Npp periods, the quarter-to-date values and
                                // the employee's W-4 fields. The result replaces DedAmt outright;
                                // no Clc_Ttl_Ded posting is made for this entry in this method.
                                DedAmt[Dta] = MBTax.ComputeFederalTax(Chkdt, ps, TtlGrs + TtlSub[0, 3], act, Npp, n, o, p,
                                                            empRecord.W4_Step1c_FilingStatus, empRecord.W4_Step2c_HasTwoJobs, empRecord.W4_Step3_Dependents, empRecord.W4_Step4a_OtherIncome,
                                                            empRecord.W4_Step4b_Deductions, empRecord.W4_Step4c_ExtraWithholding);
                                // The same value is also read by the Oregon SHS and PFA local
                                // formulas later in the loop.
                                and = DedAmt[Dta]; // used for state tax tax - ZD#225595
                            }
                            
                            break;
                        case 6: // Federal unemployment
                        {
                            // US federal unemployment uses the same limit against prior FutWge as
                            // Social Security. Here, though, Vfy_Max always runs afterwards, even
                            // when the type 4 limit has already been applied.
                            if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.UnitedStates) // Fed Unemployment
                            {
                                add = 4;
                                pb = TtlGrs + TtlSub[0, 4];
                               
                                if (ClcPrp[Dta].MaxTyp == 4 && acc > 0)
                                {
                                    if (pb + FutWge > acc)
                                    {
                                        pb = acc - FutWge;
                                        if (pb < 0) pb = 0;
                                    }

                                    bid = pb * act / 100;
                                }
                                else
                                {
                                    bid = pb * act / 100;
                                }

                                Vfy_Max(transaction, TtlGrs, acc, ref bid, wo, tp, DedAmt[Dta], ClcPrp[Dta].MaxTyp,
                                    Emp, Chkdt, ClcPrp[Dta].RecNum);

                                DedAmt[Dta] = bid;

                                @or = DedAmt[Dta];

                                /* Compute the deductions for the different pay types. */
                                if (Clc_Ttl_Ded(transaction, payrollAccounts, wipJobs, @or, ClcPrp[Dta].DbtOvh,
                                        ClcPrp[Dta].DbtAdm, ClcPrp[Dta].ClcTyp, ClcPrp[Dta].ClcMth, LnmPst, LinDta,
                                        add, TtlGrs, LinGrs, TtlSub, act, Admin, Emp, ref PstAct, ref PstAmt,
                                        ref NumPst, LinCst, ref on, ClcPrp[Dta].DbtAct, ClcPrp[Dta].DbtShp, PosDp,
                                        RcdNbr, JobAc, EqpAc, OthAc, vacationPayout, ref vacationPayoutTotalCost,
                                        LinVacPayout) == -1)
                                {
                                    transaction.AddMessage("C150377E-2EDA-497E-9CFB-DF4DD9E7C4AF¦" + RcdNbr.ToString(),
                                        "Unable to compute record# " + RcdNbr.ToString() +
                                        ". Missing Department information in timecard." + GlobalConstants.CrtLnf +
                                        GlobalConstants.CrtLnf + "Computing halted.");
                                    return -1;
                                }
                            }
                            else if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.Canada)
                            {
                                // Canada uses add 9 and calculates only for methods 2 and 4. For
                                // any other method the entry is left unchanged and nothing is
                                // posted.
                                add = 9;
                                var salaryCommHolidayWages = 0m;
                                if (ClcPrp[Dta].ClcMth == 2 || ClcPrp[Dta].ClcMth == 4)
                                {
                                    
                                    if (ClcPrp[Dta].ClcMth == 2)
                                    {
                                        // Method 2 takes the whole gross plus column-9
                                        // adjustments, minus the record's vacation payout.
                                        salaryCommHolidayWages = (TtlGrs + TtlSub[0, 9] - vacationPayout);
                                    }
                                    else if (ClcPrp[Dta].ClcMth == 4)
                                    {
                                        // Method 4 sums only lines whose system pay type is 1 or 4
                                        // to 7, each less its own vacation payout. A type 1 line
                                        // of 1,000 with 100 of payout plus a type 2 line of 500
                                        // gives 900.
                                        for (var lda = 1; lda < LinDta.Length; lda++)
                                        {
                                            if (LinDta[lda].SystemPayType == 1 || (LinDta[lda].SystemPayType >= 4 && LinDta[lda].SystemPayType <= 7))
                                            {
                                                salaryCommHolidayWages += (LinGrs[lda] - LinVacPayout[lda]);
                                            }
                                        }
                                    }
                                    
                                    // e.g., 900 at an act of 1.5 gives 13.50, which becomes this
                                    // entry's deduction.
                                    bid = salaryCommHolidayWages * act / 100;                                    
                                    DedAmt[Dta] = bid;

                                    @or = DedAmt[Dta];
                                    
                                    /* Compute the deductions for the different pay types. */
                                    var vpTotalCost = 0m;
                                    // Zero is passed where other calls pass vacationPayout, so
                                    // Clc_Ttl_Ded gets no vacation payout to separate for this
                                    // entry. vacationPayoutTotalCost is still passed by reference.
                                    if (Clc_Ttl_Ded(transaction, payrollAccounts, wipJobs, @or, ClcPrp[Dta].DbtOvh,
                                        ClcPrp[Dta].DbtAdm, ClcPrp[Dta].ClcTyp, ClcPrp[Dta].ClcMth, LnmPst, LinDta,
                                        add, TtlGrs, LinGrs, TtlSub, act, Admin, Emp, ref PstAct, ref PstAmt,
                                        ref NumPst, LinCst, ref on, ClcPrp[Dta].DbtAct, ClcPrp[Dta].DbtShp, PosDp,
                                        RcdNbr, JobAc, EqpAc, OthAc, vpTotalCost, ref vacationPayoutTotalCost,
                                        LinVacPayout) == -1)
                                    {
                                        transaction.AddMessage("56811BB2-C6CB-4708-95C1-623A2224244A¦" + RcdNbr.ToString(),
                                        "Unable to compute record# " + RcdNbr.ToString() +
                                        ". Missing Department information in timecard." + GlobalConstants.CrtLnf +
                                        GlobalConstants.CrtLnf + "Computing halted.");
                                        return -1;
                                    }
                                }
                            }
                        }
                            break;
                        case 7: // state income tax
                            // add 5 goes to Clc_Ttl_Ded only in the method 2 branch. Method 17
                            // stores its result without a Clc_Ttl_Ded call here.
                            add = 5;
                            
                            if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.UnitedStates)
                            {
                                // Makes sure method 17 wages are summed and taxed once per entry.
                                // After the first outer pass finds taxable wages, later passes
                                // skip the summing, so their totals stay zero and both branches
                                // below are skipped.
                                bool stateMultiRange = false;  // ZD410379

                                // Outer loop over the worked states. Method 2 adds one worked
                                // state per pass; method 17 effectively uses only the first pass
                                // that finds wages.
                                for (var Nsc = 1; Nsc <= Nst; Nsc++)
                                {
                                    // Reset on every pass, so nothing summed for one worked state
                                    // leaks into the next pass.
                                    string stateToUse = string.Empty;
                                    decimal stateTaxableWagesToUse = 0;
                                    decimal stateGrossAmount = 0;
                                    decimal residenceStateTaxableWages = 0;

                                    if (ClcPrp[Dta].ClcMth == 17)
                                    {
                                        // The entry for the pay record's own tax state is reported
                                        // through residenceStateTaxCalc. It is assigned on every
                                        // pass, with the same value each time.
                                        if (ClcPrp[Dta].TaxSte == payRecord.TaxState)
                                            residenceStateTaxCalc = Dta;
                                        
                                        /* Sums the taxable wages of all worked-state entries that belong to the state of this calculation */
                                        if (!stateMultiRange)
                                        {
                                            // Collects wages for this entry's state across all
                                            // worked states. An exact name, or one ending in "_"
                                            // plus the state, adds taxable wages and sets
                                            // residence wages and gross. A name starting with the
                                            // state plus "_" adds to residence wages and gross. It
                                            // adds to taxable wages too, unless the pay's tax
                                            // state uses the differential rule.
                                            for (var Scn = 1; Scn <= Nst; Scn++)
                                            {
                                                // A combined MD_DE worked state on a Maryland entry
                                                // replaces whatever was summed so far with its own
                                                // figures and ends the scan.
                                                if (Stn[Scn] == "MD_DE" && ClcPrp[Dta].TaxSte == "MD")
                                                {
                                                    stateToUse = "MD_DE";
                                                    stateTaxableWagesToUse = SteTxb[Scn];
                                                    residenceStateTaxableWages = SteTxb[Scn];
                                                    stateGrossAmount = SteGrs[Scn];
                                                    break;
                                                }

                                                // stateToUse is reassigned on every scan step, so
                                                // after the scan it is the entry's state unless the
                                                // MD_DE break kept the combined name.
                                                stateToUse = ClcPrp[Dta].TaxSte;

                                                // e.g., with worked states NY and NY_VT and entry
                                                // state NY, NY adds its taxable wages. NY_VT adds to
                                                // residence wages and gross, and to taxable wages as
                                                // well unless NY is a differential state. A worked
                                                // state VT_NY would count as an exact match.
                                                if (Stn[Scn] == ClcPrp[Dta].TaxSte || Stn[Scn].EndsWith("_" + ClcPrp[Dta].TaxSte))
                                                {
                                                    stateTaxableWagesToUse += SteTxb[Scn];
                                                    residenceStateTaxableWages = SteTxb[Scn];
                                                    stateGrossAmount = SteGrs[Scn];
                                                }
                                                else if (Stn[Scn].StartsWith(ClcPrp[Dta].TaxSte + "_")) // used for when employees work partially out-of-state, for example NY_VT
                                                {
                                                    // ZD#002308 - Do not count just the state withholding step types for the residence state
                                                    if (!ZalriRix.BusinessLogic.Payroll.IsStateWithholdingDifferentialOnOutOfStateWages(payRecord.TaxState))
                                                    {
                                                        stateTaxableWagesToUse += SteTxb[Scn];
                                                    }
                                                    residenceStateTaxableWages += SteTxb[Scn];
                                                    stateGrossAmount += SteGrs[Scn];
                                                }
                                            }
                                        }

                                        // Tax is computed only when taxable wages were found. If
                                        // there were none but residence wages or gross were
                                        // nonzero, those figures are still recorded in SteWge and
                                        // SteGwg.
                                        if (stateTaxableWagesToUse > 0)
                                        {
                                            stateMultiRange = true; // ZD410379

                                            // Defaults before the quarter-to-date row is read:
                                            // marital status 1, and zero allowances, additional
                                            // withholding, additional allowances and annual
                                            // allowance. Only positive stored values replace them.
                                            n = 1;  /* marital status */
                                            r = 0;  /* allowances */
                                            s = 0;  /* additional withholding */
                                            u = 0;  /* additional allowances */
                                            w = 0;  /* annual allowance */

                                            var clcProp = ClcPrp[Dta];
                                            var qtd = QtdDta.SingleOrDefault(t => t.EmployeeNumber == Emp && t.CalculationNumber == clcProp.RecNum); // pull in current values from qtdemp
                                            if (qtd != null)
                                            {
                                                if (qtd.MaritalStatus > 0) n = qtd.MaritalStatus;
                                                if (qtd.Allowances > 0) r = qtd.Allowances;
                                                if (qtd.AdditionalWithholding > 0) s = qtd.AdditionalWithholding;
                                                if (qtd.AdditioanlAllowances > 0) u = qtd.AdditioanlAllowances;
                                                if (qtd.AnnualAllowance > 0) w = qtd.AnnualAllowance;
                                            }

                                            // When the current worked-state name is MD_DE, box
                                            // keeps the amount already in DedAmt before
                                            // ComputeStateTax overwrites it. That amount is added
                                            // back after the calculation.
                                            if (Stn[Nsc] == "MD_DE")
                                                box = DedAmt[Dta]; //holding MD Tax amount 
                                            // Like federal tax, state tax needs a valid check
                                            // date, and an invalid one halts the run.
                                            if (!ZalriRix.DateUtilities.MBDate.MbIsDate(Chkdt))
                                            {
                                                transaction.AddMessage("AE4AF2D6-EBB7-49E8-A8FC-E2D3EB39A411¦" + RcdNbr.ToString(), "Unable to compute state income tax for record# " + RcdNbr.ToString() + ". Missing Check Date on payroll record." + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + "Computing halted.");
                                                return -1;
                                            }
                                            // ComputeStateTax receives the state name (possibly
                                            // MD_DE), the collected taxable wages, the rate act,
                                            // federal tax and, the FICA totals po and pm, periods
                                            // per year, the allowance values, tb and the W-4
                                            // filing status. Its result replaces DedAmt for this
                                            // entry.
                                            DedAmt[Dta] = MBTax.ComputeStateTax(Chkdt, ps, stateToUse, stateTaxableWagesToUse, act, and, po, pm, Npp, n, (Int32)r, (Int32)u, s, tb, Emp, empRecord.W4_Step1c_FilingStatus, w);
                                            // Three conditions must all hold: the out-of-state
                                            // withholding menu item is checked, the state is not
                                            // MD_DE, and the pay's tax state withholds the
                                            // difference. Then the residence state's tax on the
                                            // same wages is computed, and any excess over this
                                            // state's tax is added to
                                            // additionalStateTaxForOutOfStateWages. For example,
                                            // 300 here against 350 adds 50, while 400 here adds
                                            // nothing.
                                            if (Mnu_OutOfStateWithholding.Checked && stateToUse != "MD_DE" && ZalriRix.BusinessLogic.Payroll.IsStateWithholdingDifferentialOnOutOfStateWages(payRecord.TaxState))
                                            {
                                                // Find the residence state and recalculate the tax on it.
                                                ClcAry residenceStateCalc = ClcPrp.SingleOrDefault(x => x.TaxTyp == 7 &&
                                                                                x.ClcMth == 17 &&
                                                                                x.TaxSte == payRecord.TaxState);
                                                // A RecNum of 0 means no method 17 state entry
                                                // exists for the residence state. In that case the
                                                // residence calculation keeps the allowance values
                                                // already in n, r, s, u and w.
                                                if (residenceStateCalc.RecNum > 0)
                                                {
                                                    EmployeeQuarterToDate residenceStateQtd = QtdDta.SingleOrDefault(t => t.EmployeeNumber == Emp && t.CalculationNumber == residenceStateCalc.RecNum);
                                                    if (residenceStateQtd != null)
                                                    {
                                                        if (residenceStateQtd.MaritalStatus > 0) n = residenceStateQtd.MaritalStatus;
                                                        if (residenceStateQtd.Allowances > 0) r = residenceStateQtd.Allowances;
                                                        if (residenceStateQtd.AdditionalWithholding > 0) s = residenceStateQtd.AdditionalWithholding;
                                                        if (residenceStateQtd.AdditioanlAllowances > 0) u = residenceStateQtd.AdditioanlAllowances;
                                                        if (residenceStateQtd.AnnualAllowance > 0) w = residenceStateQtd.AnnualAllowance;
                                                    }
                                                }

                                                decimal tempResidenceStateTax = MBTax.ComputeStateTax(Chkdt, ps, payRecord.TaxState, stateTaxableWagesToUse, act, and, po, pm, Npp, n, (Int32)r, (Int32)u, s, tb, Emp, empRecord.W4_Step1c_FilingStatus, w);
                                                additionalStateTaxForOutOfStateWages += Math.Max(0, tempResidenceStateTax - DedAmt[Dta]);   //Note we do not want to withhold more tax if the state tax from work state is greater than the difference.

                                                // Logs every figure of the differential calculation,
                                                // including the wages, both withholdings and the
                                                // overage, under the payroll compute category.
                                                Log.Information("Pay Record: " + payRecord.RecordNumber + "; Resident state: " + 
                                                                payRecord.TaxState + ", which withholds the difference when the out-of-state withholding is less" + 
                                                                GlobalConstants.CrtLnf + "Wages earned in " + stateToUse + ": " + 
                                                                MBString.Str_Fmt_Cur(residenceStateTaxableWages) + GlobalConstants.CrtLnf +
                                                                "State withholding for " + stateToUse + ": " + MBString.Str_Fmt_Cur(DedAmt[Dta]) + GlobalConstants.CrtLnf +
                                                                "State withholding for " + payRecord.TaxState + ": " + MBString.Str_Fmt_Cur(tempResidenceStateTax) + GlobalConstants.CrtLnf + 
                                                                "Overage of " + MBString.Str_Fmt_Cur(Math.Max(0, tempResidenceStateTax - DedAmt[Dta])) + 
                                                                " added to income tax withholding for " + payRecord.TaxState, "Payroll Compute", "Out-of-State Wages");
                                            }

                                            /* save off the state wages for the state tax deductions - used for work comp */
                                            if (stateToUse != "MD_DE")
                                            {
                                                // Outside MD_DE, SteWge and SteGwg record the
                                                // residence taxable wages and gross for this entry.
                                                // For MD_DE the held Maryland amount is added to the
                                                // combined result instead.
                                                SteWge[Dta] = residenceStateTaxableWages;
                                                SteGwg[Dta] = stateGrossAmount;
                                            }
                                            else
                                                DedAmt[Dta] = DedAmt[Dta] + box; // adding the MD tax amount for MD_DE

                                            // no negative state tax
                                            if (DedAmt[Dta] < 0)
                                            {
                                                // Because this check comes after the MD_DE add-back,
                                                // the combined amount is clamped as well.
                                                DedAmt[Dta] = 0;
                                            }
                                        }
                                        else if (residenceStateTaxableWages != 0 || stateGrossAmount != 0)
                                        {
                                            SteWge[Dta] = residenceStateTaxableWages;
                                            SteGwg[Dta] = stateGrossAmount;
                                        }
                                    }
                                    else if (ClcPrp[Dta].ClcMth == 2)
                                    {
                                        // Method 2 is a flat percentage. It uses the employee rate
                                        // act, or the entry's default rate DftRte when act is
                                        // zero. Each matching worked state adds taxable wages ×
                                        // rate, so 1,200 at 2.5 adds 30, and SteWge and SteGwg
                                        // accumulate that state's wages.
                                        decimal tempAct = act != 0 ? act : ClcPrp[Dta].DftRte;
                                        if (ClcPrp[Dta].TaxSte == "OR")  //Fix for 176104.  This was adding the rate * Wages when the Tax Rate was not blank.
                                        {
                                            // An Oregon entry counts every worked state when the
                                            // employee's residence state is OR. Otherwise it
                                            // counts only worked states whose first two letters
                                            // are OR.
                                            if (empRecord.ResidenceState == ClcPrp[Dta].TaxSte || Stn[Nsc].Substring(0, Math.Min(Stn[Nsc].Length, 2)) == ClcPrp[Dta].TaxSte)
                                            {
                                                DedAmt[Dta] = DedAmt[Dta] + SteTxb[Nsc] * tempAct / 100;
                                                SteWge[Dta] = SteWge[Dta] + SteTxb[Nsc];
                                                SteGwg[Dta] = SteGwg[Dta] + SteGrs[Nsc];
                                            }
                                        }
                                        else if (Stn[Nsc].Substring(0, Math.Min(Stn[Nsc].Length, 2)) == ClcPrp[Dta].TaxSte)
                                        {
                                            // Other states match on the first two letters of the
                                            // worked-state name, so NY_VT counts toward NY. Each
                                            // match also posts through Clc_Ttl_Ded, and a -1 from
                                            // it halts the run.
                                            DedAmt[Dta] = DedAmt[Dta] + SteTxb[Nsc] * tempAct / 100;
                                            SteWge[Dta] = SteWge[Dta] + SteTxb[Nsc];
                                            SteGwg[Dta] = SteGwg[Dta] + SteGrs[Nsc];

                                            @or = DedAmt[Dta];

                                            /* Compute the deductions for the different pay types. */
                                            if (Clc_Ttl_Ded(transaction, payrollAccounts, wipJobs, @or, ClcPrp[Dta].DbtOvh, ClcPrp[Dta].DbtAdm, ClcPrp[Dta].ClcTyp, ClcPrp[Dta].ClcMth, LnmPst, LinDta, add, TtlGrs, LinGrs, TtlSub, act, Admin, Emp, ref PstAct, ref PstAmt, ref NumPst, LinCst, ref on, ClcPrp[Dta].DbtAct, ClcPrp[Dta].DbtShp, PosDp, RcdNbr, JobAc, EqpAc, OthAc, vacationPayout, ref vacationPayoutTotalCost, LinVacPayout) == -1)
                                            {
                                                transaction.AddMessage("BD44D5F0-12FF-4AB2-B7EB-0D8C70DA535D¦" + RcdNbr.ToString(), "Unable to compute record# " + RcdNbr.ToString() + ". Missing Department information in timecard." + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + "Computing halted.");
                                                return -1;
                                            }
                                        }
                                    }
                                }
                            }
                            break;
                        case 8: // state unemployment / Canada CPP2 employee
                        case 20: // Canada CPP2 employee supplemental
                            // add 6 is the column for this group. The Canadian supplemental type
                            // 20 switches to add 1 further down.
                            add = 6;
                            pb = TtlGrs + TtlSub[0, 6];
                            
                            if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.Canada)
                            {
                                // Canada type 8 applies only when the entry's province equals the
                                // pay's tax province. Otherwise the break leaves DedAmt unchanged
                                // and posts nothing.
                                if (ClcPrp[Dta].TaxTyp == 8)
                                {
                                    if (ClcPrp[Dta].TaxSte != payTaxState) break;

                                    // The per-period exemption is removed exactly as for CPP1: the
                                    // annual exemption over Npp, rounded to cents, with pb floored
                                    // at zero, and not for pay type 2.
                                    if (ps != 2) // no basic exemption for special payment type
                                        pb = Math.Max(
                                            pb - MBNumber.Rnd_Num(MBTax_Canada.CppAnnualBasicExemption(checkYear) / Npp, 2),
                                            0);

                                    acc = acc - MBTax_Canada.CppAnnualBasicExemption(checkYear);

                                    decimal cpp2Max = 0; // CPP2 maximum
                                    var dob = empRecord.DateOfBirth; // DOB

                                    // Checking the contributions for age over 70 ZD#431088
                                    if (ZalriRix.BusinessLogic.Payroll.AreWagesExcludedFromCPPEarnings(dob, Chkdt, true))
                                    {
                                        pb = 0;
                                    }
                                    else 
                                    {
                                        // The cap is (DftMax − annual exemption) × DftRte / 100,
                                        // passed with the date of birth through
                                        // ApplicableMaximumAmountForCPP with its flag set to true,
                                        // and rounded to cents. When the wages are excluded, pb is
                                        // zero and the cap stays zero.
                                        decimal cpp2Amt = (ClcPrp[Dta].DftMax - MBTax_Canada.CppAnnualBasicExemption(checkYear)) *
                                                            ClcPrp[Dta].DftRte / 100;
                                        
                                        cpp2Max = MBNumber.Rnd_Num(ZalriRix.BusinessLogic.Payroll.ApplicableMaximumAmountForCPP(cpp2Amt, dob, checkYear, true), 2);
                                    }

                                    // Year-to-date employee contributions (first tier, flag false)
                                    // are subtracted from the cap. bid is the rate on pb, limited
                                    // to what remains and floored at zero, as in the CPP1 branch.
                                    decimal tlf = GetYtdCppPlusQpp(ClcPrp, QtdDta, PaidBy.Employee, false); // amount already withheld
                                    bid = Math.Max(Math.Min(pb * act / 100,  cpp2Max - tlf), 0); // ZD#54100
                                }
                                else
                                {
                                    // Supplemental type 20 uses the CPP1 column (add 1) and taxes
                                    // only wages above the first ceiling. Holiday pay skips it and
                                    // QC pay records get zero.
                                    add = 1;
                                    pb = TtlGrs + TtlSub[0, add];
                                    
                                    if (ps == 7) break; // no CPP for holiday pay
                                    if (payTaxState == "QC")
                                    {
                                        pb = 0;
                                        act = 0;
                                        bid = 0;
                                    }
                                    else
                                    {
                                        //ZD#153028 - Calculate cpp2 even if cpp1 amount is 0
                                        decimal cpp1OverCap = FcaWge + pb;
                                        // need to quit when we have reached maximum cpp1 amount
                                        ClcAry cpp1ClcInfo = ClcPrp.First(x => x.TaxTyp == 1);
                                        // cpp1OverCap is prior FcaWge plus this pay, and pb
                                        // shrinks to the part above the first ceiling. With FcaWge
                                        // 68,000, pb 2,000 and a ceiling of 68,500, pb becomes
                                        // 1,500. If FcaWge is already past the ceiling, all 2,000
                                        // stays. A RecNum above zero confirms a type 1 entry was
                                        // found.
                                        if (cpp1ClcInfo.RecNum > 0)
                                        {
                                            decimal tlf1 = MBNumber.Rnd_Num(ZalriRix.BusinessLogic.Payroll.ApplicableMaximumAmountForCPP(cpp1ClcInfo.DftMax, empRecord.DateOfBirth, checkYear, false), 2);
                                            pb = Math.Min(pb, Math.Max(cpp1OverCap - tlf1, 0));                             
                                        }

                                        if (pb > 0) // calculate FROM CPP2                               
                                        {
                                            decimal cpp2Max = 0; // CPP2 maximum
                                            if (ZalriRix.BusinessLogic.Payroll.AreWagesExcludedFromCPPEarnings(empRecord.DateOfBirth, Chkdt, false))
                                            {
                                                pb = 0;
                                            }
                                            else
                                            {
                                                // The second cap is the band between the two
                                                // ceilings times the rate: a band of 4,000 at 4%
                                                // gives 160. Year-to-date second-tier employee
                                                // contributions (flag true) then come off it before
                                                // the min against pb × act.
                                                decimal cpp2Amt = (ClcPrp[Dta].DftMax - cpp1ClcInfo.DftMax) * ClcPrp[Dta].DftRte / 100;
                                                cpp2Max = MBNumber.Rnd_Num(ZalriRix.BusinessLogic.Payroll.ApplicableMaximumAmountForCPP(cpp2Amt, empRecord.DateOfBirth, checkYear, false), 2);
                                            }

                                            // ZD#87115 - Subtract the amount which was already withheld
                                            decimal ytdCpp2Amount = GetYtdCppPlusQpp(ClcPrp, QtdDta, PaidBy.Employee, true);
                                            
                                            bid = Math.Max(Math.Min(pb * act / 100, cpp2Max - ytdCpp2Amount), 0); // ZD#54100
                                        }
                                        else
                                        {
                                            // preventing divide by 0 error if pb is 0
                                            act = 0;
                                            // With nothing above the first ceiling, act and bid
                                            // are both zero, so the Clc_Ttl_Ded call below posts
                                            // nothing for this entry.
                                            bid = 0;
                                        }
                                    }
                                }
                            }
                            
                            else if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.UnitedStates) // state unemployment
                            {
                                // Fix for 178203. SUI was automatically withholding when Taxable should 
                                // always be gross - 401k (or some percentage)
                                pb = RemoveSickPayFromSuiWages(pb, ClcPrp[Dta], LinDta, LinGrs);

                                // US state unemployment first removes sick pay from pb through
                                // RemoveSickPayFromSuiWages. Method 1 then replaces pb with plain
                                // TtlGrs and compares against GrsWge instead of UnmWge. That drops
                                // both the sick pay removal and the column-6 adjustments.
                                decimal unm = UnmWge;
                                if (ClcPrp[Dta].ClcMth == 1)
                                {
                                    pb = TtlGrs;
                                    unm = GrsWge;
                                }
                                
                                // With limit type 4 and a positive acc, pay beyond what keeps
                                // prior wages within acc is excluded. With acc 9,000, prior 8,700
                                // and pb 500, only 300 is taxed. Vfy_Max then runs in every case.
                                if (ClcPrp[Dta].MaxTyp == 4 && acc > 0)
                                {
                                    if (pb + unm > acc)
                                    {
                                        pb = acc - unm;
                                        if (pb < 0) pb = 0;
                                    }

                                    bid = pb * act / 100;
                                }
                                else
                                {
                                    bid = pb * act / 100;
                                }
                                Vfy_Max(transaction, TtlGrs, acc, ref bid, wo, tp, DedAmt[Dta], ClcPrp[Dta].MaxTyp, Emp, Chkdt, ClcPrp[Dta].RecNum);
                            }
                            
                            // The Canadian branches that break early (province mismatch, holiday
                            // pay) never reach this store or the posting, so their DedAmt is left
                            // unchanged.
                            DedAmt[Dta] = bid;

                            @or = DedAmt[Dta];

                            /* Compute the deductions for the different pay types. */
                            if (Clc_Ttl_Ded(transaction, payrollAccounts, wipJobs, @or, ClcPrp[Dta].DbtOvh, ClcPrp[Dta].DbtAdm, ClcPrp[Dta].ClcTyp, ClcPrp[Dta].ClcMth, LnmPst, LinDta, add, TtlGrs, LinGrs, TtlSub, act, Admin, Emp, ref PstAct, ref PstAmt, ref NumPst, LinCst, ref on, ClcPrp[Dta].DbtAct, ClcPrp[Dta].DbtShp, PosDp, RcdNbr, JobAc, EqpAc, OthAc, vacationPayout, ref vacationPayoutTotalCost, LinVacPayout) == -1)
                            {
                                transaction.AddMessage("BD44D5F0-12FF-4AB2-B7EB-0D8C70DA535D¦" + RcdNbr.ToString(), "Unable to compute record# " + RcdNbr.ToString() + ". Missing Department information in timecard." + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + "Computing halted.");
                                return -1;
                            }                     
                            break;
                        case 9: // state unemployment / Canada CPP2 employer
                        case 21: // Canada CPP2 employer supplemental
                            // Employer counterpart of the previous case. The rules are the same
                            // step for step, except that year-to-date amounts are read for the
                            // employer side.
                            add = 6;
                            pb = TtlGrs + TtlSub[0, 6];
                            
                            if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.Canada)
                            {
                                if (ClcPrp[Dta].TaxTyp == 9)
                                {
                                    // Only an entry for the pay's tax province is calculated; a
                                    // mismatch leaves DedAmt unchanged.
                                    if (ClcPrp[Dta].TaxSte != payTaxState) break;

                                    if (ps != 2) // no basic exemption for special payment type
                                        pb = Math.Max(
                                            pb - MBNumber.Rnd_Num(MBTax_Canada.CppAnnualBasicExemption(checkYear) / Npp, 2),
                                            0);

                                    acc = acc - MBTax_Canada.CppAnnualBasicExemption(checkYear);

                                    decimal ytdAmt;
                                    decimal cpp2Max = 0; // CPP2 maximum
                                    var dob = empRecord.DateOfBirth; // DOB
                                    
                                    // Checking the contributions for age over 70 ZD#431088
                                    if (ZalriRix.BusinessLogic.Payroll.AreWagesExcludedFromCPPEarnings(dob, Chkdt, true))
                                    {
                                        pb = 0;
                                    }
                                    else
                                    {
                                        decimal cpp2Amt = (ClcPrp[Dta].DftMax - MBTax_Canada.CppAnnualBasicExemption(checkYear)) *
                                                          ClcPrp[Dta].DftRte / 100;
                                        cpp2Max = MBNumber.Rnd_Num(ZalriRix.BusinessLogic.Payroll.ApplicableMaximumAmountForCPP(cpp2Amt, dob, checkYear, true), 2);
                                    }

                                    // Employer first-tier year-to-date contributions come off the
                                    // cap here, and bid is limited and floored exactly as on the
                                    // employee side.
                                    ytdAmt = GetYtdCppPlusQpp(ClcPrp, QtdDta, PaidBy.Employer, false);
                                    bid = Math.Max(Math.Min(pb * act / 100, cpp2Max - ytdAmt), 0); // ZD#54100
                                }
                                else
                                {
                                    // Supplemental employer type 21 taxes only wages above the
                                    // first ceiling taken from the first type 1 entry, just like
                                    // type 20.
                                    add = 1;
                                    pb = TtlGrs + TtlSub[0, add];
                                    
                                    if (ps == 7) break; // no CPP for holiday pay
                                    if (payTaxState == "QC")
                                    {
                                        pb = 0;
                                        act = 0;
                                        bid = 0;
                                    }
                                    else
                                    {
                                        //ZD#153028 - Calculate cpp2 even if cpp1 amount is 0
                                        decimal cpp1OverCap = FcaWge + pb;
                                        // need to quit when we have reached maximum cpp1 amount
                                        ClcAry cpp1ClcInfo = ClcPrp.First(x => x.TaxTyp == 1);
                                        if (cpp1ClcInfo.RecNum > 0)
                                        {
                                            decimal tlf1 = MBNumber.Rnd_Num(ZalriRix.BusinessLogic.Payroll.ApplicableMaximumAmountForCPP(cpp1ClcInfo.DftMax, empRecord.DateOfBirth, checkYear, false), 2);
                                            // e.g., FcaWge 68,300 plus pb 1,000 against a ceiling
                                            // of 68,500 leaves 800 above it, so pb becomes 800.
                                            pb = Math.Min(pb, Math.Max(cpp1OverCap - tlf1, 0));
                                        }

                                        if (pb > 0) // calculate FROM CPP2          
                                        {
                                            decimal cpp2Max = 0; // CPP2 maximum
                                            
                                            if (ZalriRix.BusinessLogic.Payroll.AreWagesExcludedFromCPPEarnings(empRecord.DateOfBirth, Chkdt, false))
                                            {
                                                pb = 0;
                                            }
                                            else
                                            {
                                                // The employer band cap uses the same ceilings and
                                                // rate. Year-to-date employer second-tier
                                                // contributions (flag true) are subtracted from it.
                                                decimal cpp2Amt = (ClcPrp[Dta].DftMax - cpp1ClcInfo.DftMax) * ClcPrp[Dta].DftRte / 100;
                                                cpp2Max = MBNumber.Rnd_Num(ZalriRix.BusinessLogic.Payroll.ApplicableMaximumAmountForCPP(cpp2Amt, empRecord.DateOfBirth, checkYear, false), 2);
                                            }

                                            // ZD#87115 - Subtract the amount which was already withheld
                                            decimal ytdCpp2Amount = GetYtdCppPlusQpp(ClcPrp, QtdDta, PaidBy.Employer, true);
                                            
                                            bid = Math.Max(Math.Min(pb * act / 100, cpp2Max - ytdCpp2Amount), 0); // ZD#54100
                                        }
                                        else
                                        {
                                            // preventing divide by 0 error if pb is 0
                                            act = 0;
                                            // Zero act and bid mean nothing is posted for this
                                            // entry.
                                            bid = 0;
                                        }
                                    }
                                }
                            }
                            
                            else if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.UnitedStates) // state unemployment
                            {
                                // Fix for 178203. SUI was automatically withholding when Taxable should 
                                // always be gross - 401k (or some percentage)
                                pb = RemoveSickPayFromSuiWages(pb, ClcPrp[Dta], LinDta, LinGrs);

                                // Same US unemployment rules as the employee case: sick pay is
                                // removed, method 1 uses TtlGrs against GrsWge, the type 4 limit
                                // applies, and Vfy_Max always runs.
                                decimal unm = UnmWge;
                                if (ClcPrp[Dta].ClcMth == 1)
                                {
                                    pb = TtlGrs;
                                    unm = GrsWge;
                                }
                                
                                if (ClcPrp[Dta].MaxTyp == 4 && acc > 0)
                                {
                                    if (pb + unm > acc)
                                    {
                                        pb = acc - unm;
                                        if (pb < 0) pb = 0;
                                    }

                                    bid = pb * act / 100;
                                }
                                else
                                {
                                    bid = pb * act / 100;
                                }
                                Vfy_Max(transaction, TtlGrs, acc, ref bid, wo, tp, DedAmt[Dta], ClcPrp[Dta].MaxTyp, Emp, Chkdt, ClcPrp[Dta].RecNum);
                            }
                            
                            DedAmt[Dta] = bid;

                            @or = DedAmt[Dta];

                            /* Compute the deductions for the different pay types. */
                            if (Clc_Ttl_Ded(transaction, payrollAccounts, wipJobs, @or, ClcPrp[Dta].DbtOvh, ClcPrp[Dta].DbtAdm, ClcPrp[Dta].ClcTyp, ClcPrp[Dta].ClcMth, LnmPst, LinDta, add, TtlGrs, LinGrs, TtlSub, act, Admin, Emp, ref PstAct, ref PstAmt, ref NumPst, LinCst, ref on, ClcPrp[Dta].DbtAct, ClcPrp[Dta].DbtShp, PosDp, RcdNbr, JobAc, EqpAc, OthAc, vacationPayout, ref vacationPayoutTotalCost, LinVacPayout) == -1)
                            {
                                transaction.AddMessage("41032560-3D3F-47F6-BB5B-C30869BE8E6B¦" + RcdNbr.ToString(), "Unable to compute record# " + RcdNbr.ToString() + ". Missing Department information in timecard." + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + "Computing halted.");
                                return -1;
                            }
                            break;
                        case 10:
                            
                            // State disability insurance is calculated only in the US edition. In
                            // Canada case 10 does nothing and DedAmt is unchanged.
                            if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.UnitedStates) // state disability insurance
                            {
                                add = 7;
                                pb = TtlGrs + TtlSub[0, 7];

                                // Limit type 1 caps this pay alone at acc; type 4 caps this pay
                                // plus prior SdiWge. With acc 1,000, type 1 turns a pb of 1,200
                                // into 1,000, while type 4 with SdiWge 700 turns it into 300.
                                if ((ClcPrp[Dta].MaxTyp == 1 || ClcPrp[Dta].MaxTyp == 4) && acc > 0)
                                {
                                    switch (ClcPrp[Dta].MaxTyp)
                                    {
                                        case 1:
                                            if (pb > acc)
                                            {
                                                pb = acc;
                                            }

                                            break;
                                        default:
                                            if (pb + SdiWge > acc)
                                            {
                                                pb = acc - SdiWge;
                                                if (pb < 0) pb = 0;
                                            }

                                            break;
                                    }

                                    bid = pb * act / 100;
                                }
                                else
                                {
                                    bid = pb * act / 100;
                                }

                                Vfy_Max(transaction, TtlGrs, acc, ref bid, wo, tp, DedAmt[Dta], ClcPrp[Dta].MaxTyp,
                                    Emp, Chkdt, ClcPrp[Dta].RecNum);
                                DedAmt[Dta] = bid;

                                @or = DedAmt[Dta];

                                /* Compute the deductions for the different pay types. */
                                if (Clc_Ttl_Ded(transaction, payrollAccounts, wipJobs, @or, ClcPrp[Dta].DbtOvh,
                                        ClcPrp[Dta].DbtAdm, ClcPrp[Dta].ClcTyp, ClcPrp[Dta].ClcMth, LnmPst, LinDta, add,
                                        TtlGrs, LinGrs, TtlSub, act, Admin, Emp, ref PstAct, ref PstAmt, ref NumPst,
                                        LinCst, ref on, ClcPrp[Dta].DbtAct, ClcPrp[Dta].DbtShp, PosDp, RcdNbr, JobAc,
                                        EqpAc, OthAc, vacationPayout, ref vacationPayoutTotalCost, LinVacPayout) == -1)
                                {
                                    transaction.AddMessage("A3ABB6D4-753C-429A-8A6F-C020737B3641¦" + RcdNbr.ToString(),
                                        "Unable to compute record# " + RcdNbr.ToString() +
                                        ". Missing Department information in timecard." + GlobalConstants.CrtLnf +
                                        GlobalConstants.CrtLnf + "Computing halted.");
                                    return -1;
                                }
                            }

                            break;
                        case 11: // Workers' Comp
                        {
                            // Workers' comp always uses add 8. Unlike other cases, its amount
                            // builds up in DedAmt line by line rather than being stored once.
                            add = 8;
                            
                            // ZD 9561 
                            bool Left_Is_OVERLIMIT_Taxable = false;
                            // pb is gross plus the record-level comp adjustments in CmpGrs[0].
                            // Left_Is_OVERLIMIT_Taxable records whether pb was capped, and later
                            // stops a negative remainder from being charged again.
                            pb = TtlGrs + CmpGrs[0];
                            // ZD#092264: Create variable to track taxable wage amount based on max alg
                            decimal taxableWageAmount = 0;

                            // Only Nevada entries and the Canadian edition apply the limit to the
                            // whole pay at this point. taxableWageAmount stays zero for others,
                            // and it is read only in the Canadian per-line branch.
                            if (ClcPrp[Dta].TaxSte == "NV" ||
                                AppInit.GateKeeper.GetProductEdition() == ProductEdition.Canada)
                            {
                                // e.g., acc 50,000, prior CmpWge 49,600 and pb 1,000 exceed the
                                // limit, so pb becomes 400 and the flag is set.
                                if (ClcPrp[Dta].MaxTyp == 4 && acc > 0 && pb + CmpWge > acc)
                                {
                                    Left_Is_OVERLIMIT_Taxable = true; // ZD 9561

                                    pb = acc - CmpWge;
                                    if (pb < 0) pb = 0;
                                }

                                taxableWageAmount = pb;
                            }

                            // savTtl starts at the prior comp wages. The Nevada branch grows it
                            // line by line so that each line is capped at what remains below acc.
                            decimal savTtl = CmpWge; // running total of wages toward the limit

                            // A zero pb skips the entry entirely: nothing is added to DedAmt and
                            // nothing is posted.
                            if (Math.Abs(pb) > 0)
                            {
                                switch (ClcPrp[Dta].ClcMth)
                                {
                                    // Method 8 charges hourly rates per line, and only when there
                                    // are timecard lines (LnmPst nonzero). Methods other than 8
                                    // and 17 do nothing here.
                                    case 8:
                                        if (LnmPst != 0)
                                        {
                                            // Type 1 uses the comp code's employee hourly rate and
                                            // never posts to the ledger. Type 3 uses the employer
                                            // hourly rate and posts each line when Trial[2] is
                                            // checked.
                                            switch (ClcPrp[Dta].ClcTyp)
                                            {
                                                    /* go through each time card line */
                                                case 1:
                                                    for (var Lin = 1; Lin <= LinDta.GetUpperBound(0); Lin++)
                                                    {
                                                        // Only lines whose system pay type is below 4 or
                                                        // equal to 7 are charged for hours.
                                                        if (LinDta[Lin].SystemPayType < 4 ||
                                                            LinDta[Lin].SystemPayType == 7)
                                                        {
                                                            @is = LinDta[Lin].LinNum;
                                                            Cmp = LinDta[Lin].CmpCde;
                                                            // A line whose comp code is not found gets a zero
                                                            // rate. It still counts as a match when the entry
                                                            // has no state, so it adds zero.
                                                            WorkersComp cp = workersComp.SingleOrDefault(wc => wc.CompCodeNumber == Cmp);
                                                            if (ClcPrp[Dta].TaxSte == "" ||
                                                                (cp != null && cp.TaxState == ClcPrp[Dta].TaxSte))
                                                            {
                                                                decimal hourlyRate = 0;
                                                                if (cp != null)
                                                                    hourlyRate = cp.EmployeeHourly;

                                                                // e.g., 40 hours at 0.85 adds 34 to this entry's
                                                                // running DedAmt.
                                                                bid = hourlyRate * LinDta[Lin].HrsWrk;
                                                                DedAmt[Dta] = DedAmt[Dta] + bid;

                                                                // Washington comp codes also record the line's gross
                                                                // plus comp adjustments as both comp gross and comp
                                                                // wages for that line.
                                                                if (cp != null && cp.TaxState == "WA")
                                                                {
                                                                    WkCmpGrs[@is] = LinGrs[@is] + CmpGrs[@is];
                                                                    WkCmpWge[@is] = LinGrs[@is] + CmpGrs[@is];
                                                                }
                                                            }
                                                        }
                                                    }

                                                    break;
                                                case 3:
                                                    for (var Lin = 1; Lin <= LinDta.GetUpperBound(0); Lin++)
                                                    {
                                                        if (LinDta[Lin].SystemPayType < 4 ||
                                                            LinDta[Lin].SystemPayType == 7)
                                                        {
                                                            @is = LinDta[Lin].LinNum;
                                                            Cmp = LinDta[Lin].CmpCde;
                                                            WorkersComp cp = workersComp.SingleOrDefault(wc => wc.CompCodeNumber == Cmp);
                                                            if (ClcPrp[Dta].TaxSte == "" ||
                                                                (cp != null && cp.TaxState == ClcPrp[Dta].TaxSte))
                                                            {
                                                                decimal hourlyRate = 0;
                                                                if (cp != null)
                                                                    hourlyRate = cp.EmployerHourly;

                                                                bid = hourlyRate * LinDta[Lin].HrsWrk;
                                                                DedAmt[Dta] = DedAmt[Dta] + bid;

                                                                if (cp != null && cp.TaxState == "WA")
                                                                {
                                                                    WkCmpGrs[@is] = LinGrs[@is] + CmpGrs[@is];
                                                                    WkCmpWge[@is] = LinGrs[@is] + CmpGrs[@is];
                                                                }

                                                                // Ledger posting for each line: Clc_Fnd_Pst returns
                                                                // @if and sets @in from the line's job and
                                                                // equipment. Clc_Fnd_Dbt uses them with the line's
                                                                // department and may update id and @in; a -1 from it
                                                                // halts the run. Ttl_Pst then records on with @in
                                                                // and id in PstAct, PstAmt and NumPst.
                                                                if (Trial[2].Checked) /* posting to the G /L file */
                                                                {
                                                                    on = bid;
                                                                    
                                                                    @if = Clc_Fnd_Pst(transaction, payrollAccounts, wipJobs, LinDta[Lin].JobNum, LinDta[Lin].EqpNum, ref @in, JobAc, EqpAc, OthAc);
                                                                    if (Clc_Fnd_Dbt(transaction, payrollAccounts, @if, Emp, LinDta[Lin].dptmnt, 
                                                                            ref id, LinCst, on, @is, ClcPrp[Dta].DbtAct, 
                                                                            ClcPrp[Dta].DbtShp, ClcPrp[Dta].DbtOvh, ClcPrp[Dta].DbtAdm, 
                                                                            ref @in, PosDp, LinDta[Lin].JobNum) == -1)
                                                                    {
                                                                        transaction.AddMessage("A445C2CB-45BD-48FA-89D3-ABEC95C9EF98¦" + RcdNbr.ToString(), "Unable to compute record# " + RcdNbr.ToString() + ". Missing Department information in timecard." + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + "Computing halted.");
                                                                        return -1;
                                                                    }

                                                                    Ttl_Pst(on, @in, id, ref PstAct, ref PstAmt, ref NumPst);
                                                                }
                                                            }
                                                        }
                                                    }

                                                    break;
                                            }
                                        }

                                        break;
                                    // Method 17 charges a percentage of each line's comp wages,
                                    // using the rate of that line's comp code.
                                    case 17: // computes based on gross for state
                                        if (LnmPst != 0)
                                        {
                                            for (var Lin = 1; Lin <= LinDta.GetUpperBound(0); Lin++)
                                            {
                                                @is = LinDta[Lin].LinNum;
                                                Cmp = LinDta[Lin].CmpCde;
                                                WorkersComp cp = workersComp.SingleOrDefault(wc => wc.CompCodeNumber == Cmp);
                                                // State, rate, modifiers and maximum are reset for
                                                // each line. A line with an unknown comp code
                                                // therefore has an empty state and zero rate instead
                                                // of the previous line's values.
                                                me = string.Empty;
                                                ex = 0;
                                                ev = 0;
                                                dy = 0;
                                                dx = 0;
                                                if (cp != null)
                                                {
                                                    me = cp.TaxState;
                                                    ex = cp.EmployerPercentage;
                                                    ev = cp.ExperienceModifier;
                                                    dy = cp.AdditionalExperienceModifier;
                                                    dx = cp.MaximumWage;
                                                }

                                                // ZD 12557
                                                if (ClcPrp[Dta].TaxSte == "" || me == ClcPrp[Dta].TaxSte)
                                                {
                                                    // Experience modifiers multiply the employer
                                                    // percentage only when they are positive. A rate of
                                                    // 2.5 with modifiers 1.2 and 1.1 becomes 3.3.
                                                    if (ev > 0)
                                                    {
                                                        ex = ex * ev;
                                                    }

                                                    if (dy > 0)
                                                    {
                                                        ex = ex * dy;
                                                    }

                                                    // The wage base depends on the comp code's state.
                                                    // OH, NV, DE, PA and WY start from line gross plus
                                                    // comp adjustments. NY, UT and other US states start
                                                    // from regular gross plus column-8 adjustments.
                                                    // Wge_Max then limits the base into @do, against acc
                                                    // when that is positive and otherwise against the
                                                    // comp code's maximum wage.
                                                    switch (me)
                                                    {
                                                        case "OH":
                                                            dt = LinGrs[@is] + CmpGrs[@is]; // ZD#126212
                                                            if (acc > 0)
                                                            {
                                                                Wge_Max(transaction, @is,
                                                                    ClcPrp[Dta].MaxTyp, acc,
                                                                    Emp, Chkdt, MedQtr, MedWge, dt,
                                                                    ref @do);
                                                            }
                                                            else
                                                            {
                                                                Wge_Max(transaction, @is,
                                                                    ClcPrp[Dta].MaxTyp, dx, Emp,
                                                                    Chkdt, MedQtr, MedWge, dt,
                                                                    ref @do);
                                                            }

                                                            // Ohio records full line gross plus comp adjustments
                                                            // as comp gross and the limited base as comp wages.
                                                            WkCmpGrs[@is] = dt;
                                                            WkCmpWge[@is] = @do;
                                                            // e.g., 3.3% of 1,000 of limited wages charges 33
                                                            // for this line.
                                                            bid = ex * @do / 100;
                                                            break;

                                                        case "NY":
                                                            // ZD#102018 - Regular gross plus the workers' comp subject amounts
                                                            dt = RegGrs[@is] + TtlSub[@is, 8];
                                                            if (acc > 0)
                                                            {
                                                                Wge_Max(transaction, @is,
                                                                    ClcPrp[Dta].MaxTyp, acc,
                                                                    Emp, Chkdt, MedQtr, MedWge, dt,
                                                                    ref @do);
                                                            }
                                                            else
                                                            {
                                                                Wge_Max(transaction, @is,
                                                                    ClcPrp[Dta].MaxTyp, dx, Emp,
                                                                    Chkdt, MedQtr, MedWge, dt,
                                                                    ref @do);
                                                            }

                                                            // New York computes on regular gross but still
                                                            // reports line gross plus comp adjustments as comp
                                                            // gross; comp wages hold the limited base.
                                                            WkCmpGrs[@is] =
                                                                LinGrs[@is] +
                                                                CmpGrs[@is];
                                                            WkCmpWge[@is] = @do;
                                                            bid = ex * @do / 100;
                                                            break;

                                                        case "NV":
                                                        case "DE":
                                                        case "PA":
                                                        case "WY":
                                                            // ZD#306242 - limit Nevada wages to the maximum
                                                            if (me == "NV" && ClcPrp[Dta].MaxTyp == 4 &&
                                                                acc > 0)
                                                            {
                                                                // Nevada with limit type 4 gives each line only what
                                                                // remains below acc. With acc 10,000 and savTtl
                                                                // 9,500, a 400 line is fully taxable and leaves
                                                                // savTtl at 9,900, so a following 300 line is
                                                                // limited to 100.
                                                                decimal tempBaseAmount = LinGrs[@is] + CmpGrs[@is];
                                                                decimal compTaxableWages =
                                                                    tempBaseAmount;
                                                                if (savTtl + tempBaseAmount > acc)
                                                                {
                                                                    compTaxableWages = Math.Max(
                                                                        acc - savTtl, 0);
                                                                }

                                                                savTtl = savTtl + tempBaseAmount;
                                                                dt = compTaxableWages;
                                                            }
                                                            else
                                                            {
                                                                dt = LinGrs[@is] +
                                                                     CmpGrs[@is];
                                                            }

                                                            // Wge_Max still runs after the Nevada cap, so both
                                                            // limits can apply to the same line.
                                                            if (acc > 0)
                                                            {
                                                                Wge_Max(transaction, @is,
                                                                    ClcPrp[Dta].MaxTyp, acc,
                                                                    Emp, Chkdt, MedQtr, MedWge, dt,
                                                                    ref @do);
                                                            }
                                                            else
                                                            {
                                                                Wge_Max(transaction, @is,
                                                                    ClcPrp[Dta].MaxTyp, dx, Emp,
                                                                    Chkdt, MedQtr, MedWge, dt,
                                                                    ref @do);
                                                            }

                                                            WkCmpGrs[@is] =
                                                                LinGrs[@is] +
                                                                CmpGrs[@is];
                                                            WkCmpWge[@is] = @do;
                                                            bid = ex * @do / 100;
                                                            break;

                                                        //Fix for ZD#224784.  
                                                        case "UT":
                                                            // Utah uses regular gross plus column-8 adjustments
                                                            // as its base, like New York.
                                                            dt = RegGrs[@is] + TtlSub[@is, 8];
                                                            if (acc > 0)
                                                            {
                                                                Wge_Max(transaction, @is,
                                                                    ClcPrp[Dta].MaxTyp, acc,
                                                                    Emp, Chkdt, MedQtr, MedWge, dt,
                                                                    ref @do);
                                                            }
                                                            else
                                                            {
                                                                Wge_Max(transaction, @is,
                                                                    ClcPrp[Dta].MaxTyp, dx, Emp,
                                                                    Chkdt, MedQtr, MedWge, dt,
                                                                    ref @do);
                                                            }

                                                            WkCmpGrs[@is] =
                                                                LinGrs[@is] +
                                                                CmpGrs[@is];
                                                            WkCmpWge[@is] = @do;
                                                            bid = ex * @do / 100;
                                                            break;

                                                        default:
                                                            if (AppInit.GateKeeper.GetProductEdition() ==
                                                                ProductEdition.UnitedStates)
                                                            {
                                                                // The remaining US states also use regular gross
                                                                // plus column-8 adjustments, limited through
                                                                // Wge_Max.
                                                                dt = RegGrs[@is] + TtlSub[@is, 8];
                                                                if (acc > 0)
                                                                {
                                                                    Wge_Max(transaction, @is,
                                                                        ClcPrp[Dta].MaxTyp, acc, Emp, Chkdt, MedQtr,
                                                                        MedWge, dt, ref @do);
                                                                }
                                                                else
                                                                {
                                                                    Wge_Max(transaction, @is,
                                                                        ClcPrp[Dta].MaxTyp, dx, Emp, Chkdt, MedQtr,
                                                                        MedWge, dt, ref @do);
                                                                }

                                                                WkCmpGrs[@is] =
                                                                    LinGrs[@is] + CmpGrs[@is];
                                                                WkCmpWge[@is] = @do;
                                                                bid = ex * @do / 100;
                                                            }
                                                            else if (AppInit.GateKeeper.GetProductEdition() ==
                                                                     ProductEdition.Canada)
                                                            {
                                                                // ZD#107828 - For Canada has to subtract the amounts which have already been calculated
                                                                WkCmpGrs[@is] =
                                                                    LinGrs[@is] + CmpGrs[@is];
                                                                // In Canada each line is charged on its wages capped
                                                                // by the remaining taxableWageAmount, which shrinks
                                                                // as lines use it up. With 1,500 remaining, lines of
                                                                // 1,000 and 800 are charged on 1,000 and 500.
                                                                // Outside NV this amount stays zero, so every line's
                                                                // comp wages drop to zero.
                                                                WkCmpWge[@is] =
                                                                    LinGrs[@is] + CmpGrs[@is];
                                                                if (WkCmpWge[@is] > taxableWageAmount)
                                                                    WkCmpWge[@is] = taxableWageAmount;
                                                                taxableWageAmount -=
                                                                    WkCmpWge[@is]; // update taxable wage amt
                                                                bid = ex * WkCmpWge[@is] / 100;
                                                            }

                                                            break;
                                                    }

                                                    // Vfy_Max checks each line's charge against the
                                                    // entry's limits before the charge is added to
                                                    // DedAmt.
                                                    Vfy_Max(transaction, TtlGrs, acc, ref bid, wo, tp,
                                                        DedAmt[Dta], ClcPrp[Dta].MaxTyp, Emp, Chkdt,
                                                        ClcPrp[Dta].RecNum);
                                                    DedAmt[Dta] = DedAmt[Dta] + bid;

                                                    // Per-line posting here happens only for type 3 with
                                                    // Trial[2] checked, using the same helper chain as
                                                    // method 8.
                                                    if (Trial[2].Checked && ClcPrp[Dta].ClcTyp == 3)
                                                    {
                                                        on = bid;
                                                        @if = Clc_Fnd_Pst(transaction, payrollAccounts, wipJobs,
                                                            LinDta[Lin].JobNum, LinDta[Lin].EqpNum, ref @in, JobAc, EqpAc, OthAc);
                                                        if (Clc_Fnd_Dbt(transaction, payrollAccounts, @if, Emp, LinDta[Lin].dptmnt, 
                                                                ref id, LinCst, on, @is, ClcPrp[Dta].DbtAct, ClcPrp[Dta].DbtShp, 
                                                                ClcPrp[Dta].DbtOvh, ClcPrp[Dta].DbtAdm, ref @in, PosDp, LinDta[Lin].JobNum) == -1)
                                                        {
                                                            transaction.AddMessage("C056BC6E-2202-465F-B88C-B5E79A235E0B¦" + RcdNbr.ToString(), "Unable to compute record# " + RcdNbr.ToString() + ". Missing Department information in timecard." + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + "Computing halted.");
                                                            return -1;
                                                        }                                                            
                                                        
                                                        Ttl_Pst(on, @in, id, ref PstAct, ref PstAmt, ref NumPst);
                                                    }
                                                }                                                    

                                                // pi adds every line's gross and comp adjustments,
                                                // whether or not its state matched. The remainder
                                                // below therefore covers only pay that is not on any
                                                // timecard line.
                                                pi = pi + LinGrs[@is] + CmpGrs[@is];
                                            }
                                        }

                                        // The remainder pb − pi, when larger than half a cent, is
                                        // charged at the employee's own comp code. The exception
                                        // is when pb was capped and the lines already exceed it.
                                        // With no lines, pi is zero and all of pb is charged here.
                                        if (Math.Abs(pb) > 0 && Math.Abs(pb - pi) > 0.005m &&
                                            !(pb - pi < 0 && Left_Is_OVERLIMIT_Taxable)) // ZD 9561
                                        {
                                            // Need to get comp code for pay record ZD 9612
                                            Cmp = empRecord.CompCode;
                                            // The employee's comp code supplies the state, rate,
                                            // modifiers and maximum, and they must match the
                                            // entry's state unless the entry has none.
                                            WorkersComp cp = workersComp.SingleOrDefault(wc => wc.CompCodeNumber == Cmp);
                                            me = string.Empty;
                                            ex = 0;
                                            ev = 0;
                                            dy = 0;
                                            dx = 0;
                                            if (cp != null)
                                            {
                                                me = cp.TaxState;
                                                ex = cp.EmployerPercentage;
                                                ev = cp.ExperienceModifier;
                                                dy = cp.AdditionalExperienceModifier;
                                                dx = cp.MaximumWage;
                                            }

                                            // ZD 12557
                                            if (ClcPrp[Dta].TaxSte == "" || me == ClcPrp[Dta].TaxSte)
                                            {
                                                if (ev > 0)
                                                {
                                                    ex = ex * ev;
                                                }

                                                if (dy > 0)
                                                {
                                                    ex = ex * dy;
                                                }

                                                if (AppInit.GateKeeper.GetProductEdition() ==
                                                    ProductEdition.UnitedStates)
                                                {
                                                    if (acc > 0)
                                                    {
                                                        Wge_Max(transaction, @is, ClcPrp[Dta].MaxTyp, acc,
                                                            Emp, Chkdt, MedQtr, MedWge, (pb - pi), ref @do);
                                                    }
                                                    else
                                                    {
                                                        Wge_Max(transaction, @is, ClcPrp[Dta].MaxTyp, dx,
                                                            Emp, Chkdt, MedQtr, MedWge, (pb - pi), ref @do);
                                                    }

                                                    // In the US the remainder is stored in slot 0 of
                                                    // WkCmpGrs and WkCmpWge, the slot used for
                                                    // record-level rather than per-line figures.
                                                    WkCmpGrs[0] = pb - pi;
                                                    WkCmpWge[0] = @do;
                                                    bid = ex * @do / 100;
                                                    DedAmt[Dta] = DedAmt[Dta] + bid;
                                                }
                                                else if (AppInit.GateKeeper.GetProductEdition() ==
                                                         ProductEdition.Canada)
                                                {
                                                    // Canada limits the remainder against acc, rounds
                                                    // the charge to cents and gives the vacation payout
                                                    // a proportional share of it. A charge of 30 on a
                                                    // 1,000 remainder with 200 of payout adds 6 to
                                                    // vacationPayoutTotalCost.
                                                    Wge_Max(transaction, @is, ClcPrp[Dta].MaxTyp, acc, Emp,
                                                        Chkdt, MedQtr, MedWge, (pb - pi), ref @do);
                                                    bid = MBNumber.Rnd_Num(ex * @do / 100, 2); //CAN WCB Rounding
                                                    DedAmt[Dta] = DedAmt[Dta] + bid;

                                                    if (vacationPayout != 0)
                                                    {
                                                        vacationPayoutTotalCost +=
                                                            bid * vacationPayout / (pb - pi);
                                                    }
                                                }

                                                // Remainder posting uses the overhead debit when
                                                // Admin is 0 and the admin debit otherwise, and goes
                                                // through Ttl_Pst without a department lookup.
                                                if (Trial[2].Checked && ClcPrp[Dta].ClcTyp == 3)
                                                {
                                                    on = bid;
                                                    if (Admin == 0)
                                                    {
                                                        @in = ClcPrp[Dta].DbtOvh;
                                                    }
                                                    else
                                                    {
                                                        @in = ClcPrp[Dta].DbtAdm;
                                                    }

                                                    Ttl_Pst(on, @in, id, ref PstAct, ref PstAmt, ref NumPst);
                                                }
                                            }
                                        }

                                        break;
                                }
                            }
                        }
                            break;
                        case 12: // Liability Insurance
                            
                            if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.UnitedStates)
                            {
                                // US liability insurance uses column 9 and, with limit type 4,
                                // caps against prior LibWge. With acc 20,000, LibWge 19,800 and pb
                                // 500, pb becomes 200.
                                add = 9;
                                pb = TtlGrs + TtlSub[0, add];
                                if (ClcPrp[Dta].MaxTyp == 4 && acc > 0 && pb + LibWge > acc)
                                {
                                    pb = acc - LibWge;
                                    if (pb < 0) pb = 0;
                                }

                                switch (ClcPrp[Dta].ClcMth)
                                {
                                    // Method 1 is a flat rate on pb with Vfy_Max, posted through
                                    // Clc_Ttl_Ded. Other methods except 17 leave DedAmt unchanged.
                                    case 1:
                                        bid = pb * act / 100;
                                        Vfy_Max(transaction, TtlGrs, acc, ref bid, wo, tp, DedAmt[Dta],
                                            ClcPrp[Dta].MaxTyp, Emp, Chkdt, ClcPrp[Dta].RecNum);
                                        DedAmt[Dta] = bid;

                                        @or = DedAmt[Dta];

                                        /* Compute the deductions for the different pay types. */
                                        if (Clc_Ttl_Ded(transaction, payrollAccounts, wipJobs, @or, ClcPrp[Dta].DbtOvh,
                                                ClcPrp[Dta].DbtAdm, ClcPrp[Dta].ClcTyp, ClcPrp[Dta].ClcMth, LnmPst,
                                                LinDta, add, TtlGrs, LinGrs, TtlSub, act, Admin, Emp, ref PstAct,
                                                ref PstAmt, ref NumPst, LinCst, ref on, ClcPrp[Dta].DbtAct,
                                                ClcPrp[Dta].DbtShp, PosDp, RcdNbr, JobAc, EqpAc, OthAc, vacationPayout,
                                                ref vacationPayoutTotalCost, LinVacPayout) == -1)
                                        {
                                            transaction.AddMessage(
                                                "2298DAB9-DE9D-4895-B522-5934A133EA51¦" + RcdNbr.ToString(),
                                                "Unable to compute record# " + RcdNbr.ToString() +
                                                ". Missing Department information in timecard." +
                                                GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + "Computing halted.");
                                            return -1;
                                        }

                                        break;
                                    // Method 17 charges each line at its comp code's Liability
                                    // rate. Nevada lines use line gross plus column-9 adjustments;
                                    // other states use regular gross plus the same adjustments.
                                    case 17: /* computes based on gross for state */
                                        if (LnmPst != 0)
                                        {
                                            pi = 0;
                                            for (var Lin = 1; Lin <= LinDta.GetUpperBound(0); Lin++)
                                            {
                                                @is = LinDta[Lin].LinNum;
                                                Cmp = LinDta[Lin].CmpCde;
                                                WorkersComp cp = workersComp.SingleOrDefault(wc => wc.CompCodeNumber == Cmp);
                                                me = string.Empty;
                                                ex = 0;
                                                if (cp != null)
                                                {
                                                    me = cp.TaxState;
                                                    ex = cp.Liability;
                                                }

                                                // Bug 223452: Liability Wage is being multiplied by the incorrect rate.
                                                if (me == "NV")
                                                {
                                                    // Nevada is computed different.
                                                    bid = (ex * (LinGrs[@is] + TtlSub[@is, 9]) / 100);
                                                }
                                                else
                                                {
                                                    // Everybody else is computed the old way.
                                                    bid = (ex * (RegGrs[@is] + TtlSub[@is, 9]) / 100);
                                                }

                                                // pi always uses line gross plus column-9
                                                // adjustments, whichever base was used for the
                                                // charge, so the remainder compares like with like
                                                // against pb.
                                                pi = pi + LinGrs[@is] + TtlSub[@is, 9];

                                                Vfy_Max(transaction, TtlGrs, acc, ref bid, wo, tp, DedAmt[Dta],
                                                    ClcPrp[Dta].MaxTyp, Emp, Chkdt, ClcPrp[Dta].RecNum);

                                                DedAmt[Dta] = DedAmt[Dta] + bid;
                                                // Every line is posted when Trial[2] is checked,
                                                // regardless of the entry's type.
                                                if (Trial[2].Checked) /* posting to the G /L file */
                                                {
                                                    on = bid;
                                                    
                                                    @if = Clc_Fnd_Pst(transaction, payrollAccounts, wipJobs, LinDta[Lin].JobNum, LinDta[Lin].EqpNum, ref @in, JobAc, EqpAc, OthAc);
                                                    if (Clc_Fnd_Dbt(transaction, payrollAccounts, @if, Emp, LinDta[Lin].dptmnt, ref id, LinCst, on, @is, ClcPrp[Dta].DbtAct, ClcPrp[Dta].DbtShp, ClcPrp[Dta].DbtOvh, ClcPrp[Dta].DbtAdm, ref @in, PosDp, LinDta[Lin].JobNum) == -1)
                                                    {
                                                        transaction.AddMessage("A91976EC-0A88-4344-891E-8AA06FC81C8F¦" + RcdNbr.ToString(), "Unable to compute record# " + RcdNbr.ToString() + ". Missing Department information in timecard." + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + "Computing halted.");
                                                        return -1;
                                                    }

                                                    Ttl_Pst(on, @in, id, ref PstAct, ref PstAmt, ref NumPst);
                                                }
                                            }
                                        }

                                        // A remainder of half a cent or less ends the entry
                                        // without any extra charge.
                                        if ((!(Math.Abs(pb - pi) > 0.005m)))
                                        {
                                            break;
                                        }

                                        Cmp = empRecord.CompCode;
                                        WorkersComp cp2 = workersComp.SingleOrDefault(wc => wc.CompCodeNumber == Cmp);
                                        ex = 0;
                                        if (cp2 != null)
                                        {
                                            ex = cp2.Liability;
                                        }

                                        // The remainder is charged at the employee's own comp code
                                        // Liability rate and rounded to cents: 0.75 on 400 gives
                                        // 3.00. After Vfy_Max a negative result becomes zero.
                                        bid = MBNumber.Rnd_Num(ex * (pb - pi) / 100, 2);
                                        Vfy_Max(transaction, TtlGrs, acc, ref bid, wo, tp, DedAmt[Dta],
                                            ClcPrp[Dta].MaxTyp, Emp, Chkdt, ClcPrp[Dta].RecNum);
                                        if (bid < 0) bid = 0;
                                        DedAmt[Dta] = DedAmt[Dta] + bid;
                                        // The remainder is posted only for type 3 with Trial[2]
                                        // checked. It uses the overhead or admin debit chosen by
                                        // Admin.
                                        if (!(Trial[2].Checked && ClcPrp[Dta].ClcTyp == 3))
                                        {
                                            break;
                                        }

                                        on = bid;
                                        if (Admin == 0)
                                        {
                                            @in = ClcPrp[Dta].DbtOvh;
                                        }
                                        else
                                        {
                                            @in = ClcPrp[Dta].DbtAdm;
                                        }

                                        Ttl_Pst(on, @in, id, ref PstAct, ref PstAmt, ref NumPst);
                                        break;
                                }
                            }
                            else if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.Canada)
                            {
                                // Canada case 12 applies only to the entry for the pay's tax
                                // province. It uses column 7 and the SdiWge prior wages for the
                                // type 4 limit, then Vfy_Max and Clc_Ttl_Ded.
                                if (ClcPrp[Dta].TaxSte == payTaxState)
                                {
                                    add = 7;
                                    pb = TtlGrs + TtlSub[0, add];

                                    if (ClcPrp[Dta].MaxTyp == 4 && acc > 0)
                                    {
                                        if (pb + SdiWge > acc)
                                        {
                                            pb = acc - SdiWge;
                                            if (pb < 0) pb = 0;
                                        }

                                        bid = pb * act / 100;
                                    }
                                    else
                                    {
                                        bid = pb * act / 100;
                                    }

                                    Vfy_Max(transaction, TtlGrs, acc, ref bid, wo, tp, DedAmt[Dta], ClcPrp[Dta].MaxTyp,
                                        Emp, Chkdt, ClcPrp[Dta].RecNum);
                                    // ZD 2596
                                    DedAmt[Dta] = bid;

                                    @or = DedAmt[Dta];

                                    /* Compute the deductions for the different pay types. */
                                    if (Clc_Ttl_Ded(transaction, payrollAccounts, wipJobs, @or, ClcPrp[Dta].DbtOvh,
                                            ClcPrp[Dta].DbtAdm, ClcPrp[Dta].ClcTyp, ClcPrp[Dta].ClcMth, LnmPst, LinDta,
                                            add, TtlGrs, LinGrs, TtlSub, act, Admin, Emp, ref PstAct, ref PstAmt,
                                            ref NumPst, LinCst, ref on, ClcPrp[Dta].DbtAct, ClcPrp[Dta].DbtShp, PosDp,
                                            RcdNbr, JobAc, EqpAc, OthAc, vacationPayout, ref vacationPayoutTotalCost,
                                            LinVacPayout) == -1)
                                    {
                                        transaction.AddMessage(
                                            "F986C2DB-15EB-48FD-B62A-893DB77303A1¦" + RcdNbr.ToString(),
                                            "Unable to compute record# " + RcdNbr.ToString() +
                                            ". Missing Department information in timecard." + GlobalConstants.CrtLnf +
                                            GlobalConstants.CrtLnf + "Computing halted.");
                                        return -1;
                                    }
                                }
                            } 

                            break;
                        case 13: // Local income tax - special calculation
                            
                            if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.UnitedStates)
                            {
                                // US local taxes use column 10. TaxLc is this entry's district,
                                // and it is looked up in localPayrollTaxes to get the district
                                // name.
                                add = 10;
                                TaxLc = ClcPrp[Dta].TaxLoc;
                                // The district name picks the special formulas. An unknown
                                // district leaves cx empty, which falls through to the calculation
                                // methods further down.
                                LocalPayrollTax localTaxInfo =
                                    localPayrollTaxes.SingleOrDefault(loc => loc.DistrictNumber == TaxLc);
                                cx = string.Empty;
                                if (localTaxInfo != null)
                                    cx = localTaxInfo.DistrictName;
                                ci = 0;
                                cd = 0;
                                by = 0;
                                @as = 0;
                                y = 0;
                                bid = 0;
                                a = 0;
                                // Yonkers and New York City entries read marital status and
                                // allowances from this entry's quarter-to-date row. Only positive
                                // values replace what n and r already hold.
                                if (cx.IndexOf("YNK") >= 0 || cx.IndexOf("NYC") >= 0)
                                {
                                    sc = "empqtd.mrtsts,empqtd.allows";

                                    var clcProp = ClcPrp[Dta];
                                    var qtd = QtdDta.SingleOrDefault(t => t.EmployeeNumber == Emp && t.CalculationNumber == clcProp.RecNum);
                                    
                                    if (qtd != null)
                                    {
                                        if (qtd.MaritalStatus > 0) n = qtd.MaritalStatus;
                                        if (qtd.Allowances > 0) r = qtd.Allowances;
                                    }
                                }

                                if (cx.IndexOf("YNK") >= 0) // Yonkers city code
                                {
                                    // Residents, meaning Lct equals this locale, pay on all gross
                                    // plus column-10 adjustments, with the resident flag set.
                                    // Others pay only on lines whose local tax code is this
                                    // district, with the flag cleared.
                                    if (Lct == ClcPrp[Dta].TaxLoc)
                                    {
                                        pb = TtlGrs + TtlSub[0, 10];
                                        cd = pb;
                                        ci = MBTax.ComputeYonkersCityTax(Chkdt, true, ps, pb, Npp, n, (int)r);
                                    }
                                    else
                                    {
                                        pb = 0;
                                        if (LnmPst != 0)
                                        {
                                            for (var Lin = 1; Lin <= LinDta.GetUpperBound(0); Lin++)
                                            {
                                                @is = LinDta[Lin].LinNum;
                                                if (LinDta[Lin].LocTax > 0 && LinDta[Lin].LocTax == TaxLc)
                                                {
                                                    pb = pb + LinGrs[@is] + TtlSub[@is, 10];
                                                }
                                            }
                                        }

                                        cd = pb;
                                        ci = MBTax.ComputeYonkersCityTax(Chkdt, false, ps, pb, Npp, n, (int)r);
                                    }

                                    // The city tax replaces DedAmt for the entry and is spread
                                    // over lines through Clc_Ttl_Ded.
                                    DedAmt[Dta] = ci;
                                    bid = ci;

                                    @or = DedAmt[Dta];

                                    /* Compute the deductions for the different pay types. */
                                    if (Clc_Ttl_Ded(transaction, payrollAccounts, wipJobs, @or, ClcPrp[Dta].DbtOvh,
                                            ClcPrp[Dta].DbtAdm, ClcPrp[Dta].ClcTyp, ClcPrp[Dta].ClcMth, LnmPst, LinDta,
                                            add, TtlGrs, LinGrs, TtlSub, act, Admin, Emp, ref PstAct, ref PstAmt,
                                            ref NumPst, LinCst, ref on, ClcPrp[Dta].DbtAct, ClcPrp[Dta].DbtShp, PosDp,
                                            RcdNbr, JobAc, EqpAc, OthAc, vacationPayout, ref vacationPayoutTotalCost,
                                            LinVacPayout) == -1)
                                    {
                                        transaction.AddMessage(
                                            "D9D82468-640B-4479-BCAC-00CBA9B34B4C¦" + RcdNbr.ToString(),
                                            "Unable to compute record# " + RcdNbr.ToString() +
                                            ". Missing Department information in timecard." + GlobalConstants.CrtLnf +
                                            GlobalConstants.CrtLnf + "Computing halted.");
                                        return -1;
                                    }
                                }
                                else if (cx.IndexOf("NYC") >= 0) // if is New York City locale
                                {
                                    ps = payRecord.PayType;
                                    // New York City residents pay on all gross. Non-residents pay
                                    // on matching lines only when the employee's tax state is not
                                    // NY. A NY non-resident leaves ci at its zero reset, so zero
                                    // is stored and posted.
                                    if (Lct == ClcPrp[Dta].TaxLoc) /* an employee living within this locale */
                                    {
                                        pb = TtlGrs + TtlSub[0, 10];
                                        cd = pb;
                                        ci = MBTax.ComputeNewYorkCityTax(Chkdt, true, ps, pb, Npp, n, (int)r);
                                    }
                                    else if (empRecord.TaxState != "NY")
                                    {
                                        pb = 0;
                                        if (LnmPst != 0)
                                        {
                                            for (var Lin = 1; Lin <= LinDta.GetUpperBound(0); Lin++)
                                            {
                                                @is = LinDta[Lin].LinNum;
                                                if (LinDta[Lin].LocTax > 0 && LinDta[Lin].LocTax == TaxLc)
                                                {
                                                    pb = pb + LinGrs[@is] + TtlSub[@is, 10];
                                                }
                                            }
                                        }

                                        cd = pb;
                                        ci = MBTax.ComputeNewYorkCityTax(Chkdt, false, ps, pb, Npp, n, (int)r);
                                    }

                                    DedAmt[Dta] = ci;
                                    bid = ci;

                                    @or = DedAmt[Dta];

                                    /* Compute the deductions for the different pay types. */
                                    if (Clc_Ttl_Ded(transaction, payrollAccounts, wipJobs, @or, ClcPrp[Dta].DbtOvh,
                                            ClcPrp[Dta].DbtAdm, ClcPrp[Dta].ClcTyp, ClcPrp[Dta].ClcMth, LnmPst, LinDta,
                                            add, TtlGrs, LinGrs, TtlSub, act, Admin, Emp, ref PstAct, ref PstAmt,
                                            ref NumPst, LinCst, ref on, ClcPrp[Dta].DbtAct, ClcPrp[Dta].DbtShp, PosDp,
                                            RcdNbr, JobAc, EqpAc, OthAc, vacationPayout, ref vacationPayoutTotalCost,
                                            LinVacPayout) == -1)
                                    {
                                        transaction.AddMessage(
                                            "D149B0B1-477F-49C9-89B9-FEFF546AC1F2¦" + RcdNbr.ToString(),
                                            "Unable to compute record# " + RcdNbr.ToString() +
                                            ". Missing Department information in timecard." + GlobalConstants.CrtLnf +
                                            GlobalConstants.CrtLnf + "Computing halted.");
                                        return -1;
                                    }
                                }
                                else if (shsLocalities.Contains(localTaxInfo))
                                {
                                    // Oregon SHS: when the employee's own locale is an SHS
                                    // district, all gross is subject; otherwise only lines coded
                                    // to any SHS district count. ComputeOregonMetroSHS also gets
                                    // the resident flag, pay type, periods, federal tax and, and
                                    // the rate act.
                                    var empLocality = localPayrollTaxes.SingleOrDefault(loc => loc.DistrictNumber == Lct);
                                    var inEmpLocality = shsLocalities.Contains(empLocality);
                                    if (inEmpLocality)
                                        pb = TtlGrs + TtlSub[0, 10];
                                    else
                                    {
                                        pb = 0;
                                        if (LnmPst != 0)
                                        {
                                            for (var Lin = 1; Lin <= LinDta.GetUpperBound(0); Lin++)
                                            {
                                                @is = LinDta[Lin].LinNum;
                                                if (LinDta[Lin].LocTax > 0 && shsLocalities.SingleOrDefault(loc => loc.DistrictNumber == LinDta[Lin].LocTax) != null)
                                                {
                                                    pb = pb + LinGrs[@is] + TtlSub[@is, 10];
                                                }

                                            }
                                        }
                                    }

                                    cd = pb;
                                    ci = MBTax.ComputeOregonMetroSHS(inEmpLocality, ps, pb, Npp, and, act);
                                    
                                    DedAmt[Dta] = ci;
                                    bid = ci;
                                    
                                    @or = DedAmt[Dta];
                                    /* Compute the deductions for the different pay types. */
                                    if (Clc_Ttl_Ded(transaction, payrollAccounts, wipJobs, @or, ClcPrp[Dta].DbtOvh,
                                            ClcPrp[Dta].DbtAdm, ClcPrp[Dta].ClcTyp, ClcPrp[Dta].ClcMth, LnmPst, LinDta,
                                            add, TtlGrs, LinGrs, TtlSub, act, Admin, Emp, ref PstAct, ref PstAmt,
                                            ref NumPst, LinCst, ref on, ClcPrp[Dta].DbtAct, ClcPrp[Dta].DbtShp, PosDp,
                                            RcdNbr, JobAc, EqpAc, OthAc, vacationPayout, ref vacationPayoutTotalCost,
                                            LinVacPayout) == -1)
                                    {
                                        transaction.AddMessage("D149B0B1-477F-49C9-89B9-FEFF546AC1F2¦" + RcdNbr.ToString(),"Unable to compute record# " + RcdNbr.ToString() + ". Missing Department information in timecard." + GlobalConstants.CrtLnf +GlobalConstants.CrtLnf + "Computing halted.");
                                        return -1;
                                    }
                                }
                                else if (pfaLocalities.Contains(localTaxInfo))
                                {
                                    // Multnomah PFA follows the same pattern as SHS, with its own
                                    // district set and ComputeOregonMultnomahCountyPFA.
                                    var empLocality = localPayrollTaxes.SingleOrDefault(loc => loc.DistrictNumber == Lct);
                                    var inEmpLocality = pfaLocalities.Contains(empLocality);
                                    if (inEmpLocality)
                                        pb = TtlGrs + TtlSub[0, 10];
                                    else
                                    {
                                        pb = 0;
                                        if (LnmPst != 0)
                                        {
                                            for (var Lin = 1; Lin <= LinDta.GetUpperBound(0); Lin++)
                                            {
                                                @is = LinDta[Lin].LinNum;
                                                if (LinDta[Lin].LocTax > 0 && pfaLocalities.SingleOrDefault(loc => loc.DistrictNumber == LinDta[Lin].LocTax) != null)
                                                {
                                                    pb = pb + LinGrs[@is] + TtlSub[@is, 10];
                                                }

                                            }
                                        }
                                    }

                                    cd = pb;
                                    ci = MBTax.ComputeOregonMultnomahCountyPFA(inEmpLocality, ps, pb, Npp, and, act);
                                    
                                    DedAmt[Dta] = ci;
                                    bid = ci;
                                    
                                    @or = DedAmt[Dta];
                                    /* Compute the deductions for the different pay types. */
                                    if (Clc_Ttl_Ded(transaction, payrollAccounts, wipJobs, @or, ClcPrp[Dta].DbtOvh,
                                            ClcPrp[Dta].DbtAdm, ClcPrp[Dta].ClcTyp, ClcPrp[Dta].ClcMth, LnmPst, LinDta,
                                            add, TtlGrs, LinGrs, TtlSub, act, Admin, Emp, ref PstAct, ref PstAmt,
                                            ref NumPst, LinCst, ref on, ClcPrp[Dta].DbtAct, ClcPrp[Dta].DbtShp, PosDp,
                                            RcdNbr, JobAc, EqpAc, OthAc, vacationPayout, ref vacationPayoutTotalCost,
                                            LinVacPayout) == -1)
                                    {
                                        transaction.AddMessage("D149B0B1-477F-49C9-89B9-FEFF546AC1F2¦" + RcdNbr.ToString(),"Unable to compute record# " + RcdNbr.ToString() + ". Missing Department information in timecard." + GlobalConstants.CrtLnf +GlobalConstants.CrtLnf + "Computing halted.");
                                        return -1;
                                    }
                                }
                                else
                                {
                                    // Other local taxes use the entry's calculation method. Only
                                    // methods 7, 17 and 2 compute anything; the rest leave DedAmt
                                    // unchanged.
                                    switch (ClcPrp[Dta].ClcMth)
                                    {
                                        case 7:
                                            // Method 7 takes act percent of another entry's
                                            // amount. BsdDed names the base entry, Sch_RecNum
                                            // finds its index l, and 0 means it was not found. A
                                            // base of 200 at 10 gives 20. The base entry must come
                                            // earlier in ClcPrp for its DedAmt to be filled, and
                                            // overridden entries are not recalculated.
                                            if ((ClcPrp[Dta].BsdDed > 0 && DedOvr[Dta] != "Y"))
                                            {
                                                m = ClcPrp[Dta].BsdDed;
                                                l = Sch_RecNum(ClcPrp, m);
                                                if (l > 0)
                                                {
                                                    cd = DedAmt[l];
                                                    y = act;
                                                    bid = cd * act / 100;
                                                    Vfy_Max(transaction, TtlGrs, acc, ref bid, wo, tp, DedAmt[Dta],
                                                        ClcPrp[Dta].MaxTyp, Emp, Chkdt, ClcPrp[Dta].RecNum);
                                                    DedAmt[Dta] = bid;

                                                    @or = DedAmt[Dta];

                                                    /* Compute the deductions for the different pay types. */
                                                    if (Clc_Ttl_Ded(transaction, payrollAccounts, wipJobs, @or,
                                                            ClcPrp[Dta].DbtOvh, ClcPrp[Dta].DbtAdm, ClcPrp[Dta].ClcTyp,
                                                            ClcPrp[Dta].ClcMth, LnmPst, LinDta, add, TtlGrs, LinGrs,
                                                            TtlSub, act, Admin, Emp, ref PstAct, ref PstAmt, ref NumPst,
                                                            LinCst, ref on, ClcPrp[Dta].DbtAct, ClcPrp[Dta].DbtShp,
                                                            PosDp, RcdNbr, JobAc, EqpAc, OthAc, vacationPayout,
                                                            ref vacationPayoutTotalCost, LinVacPayout) == -1)
                                                    {
                                                        transaction.AddMessage(
                                                            "EF4BF615-1252-46B8-A9A0-EA004527D0BF¦" + RcdNbr.ToString(),
                                                            "Unable to compute record# " + RcdNbr.ToString() +
                                                            ". Missing Department information in timecard." +
                                                            GlobalConstants.CrtLnf + GlobalConstants.CrtLnf +
                                                            "Computing halted.");
                                                        return -1;
                                                    }
                                                }
                                            }

                                            break;
                                        case 17:
                                            add = 10;
                                            // The three flags describe the mix of timecard lines,
                                            // and taxablePayRun totals what the line pass could
                                            // tax, so the no-lines pass below can tax only the
                                            // rest.
                                            bool standard = false;
                                            bool unemployment = false;
                                            bool ucLiability = false;
                                            decimal taxablePayRun = 0;

                                            if (LnmPst != 0)
                                            {
                                                // The first pass classifies lines. System pay types
                                                // 7 or 9 mark unemployment pay, and types 6 or less
                                                // mark standard pay. A run with only unemployment
                                                // lines is treated like a run without lines.
                                                // taxablePayRun totals all lines' wages plus
                                                // column-10 adjustments.
                                                for (var Lin = 1; Lin <= LinDta.GetUpperBound(0); Lin++)
                                                {
                                                    if (LinDta[Lin].SystemPayType == 9 || LinDta[Lin].SystemPayType == 7)
                                                        unemployment = true;

                                                    if (LinDta[Lin].SystemPayType <= 6)
                                                        standard = true;
                                                    
                                                    taxablePayRun = taxablePayRun + LinGrs[Lin] + TtlSub[Lin, 10];
                                                }

                                                ucLiability = unemployment && !standard;
                                            }

                                            if (LnmPst != 0)
                                            {
                                                gc = string.Empty;
                                                // gc is the state of the employee's residence
                                                // locale. PA and IN residents process every line,
                                                // even lines with no local tax code.
                                                if (Lct > 0)
                                                {
                                                    var localTax = localPayrollTaxes.SingleOrDefault(loc => loc.DistrictNumber == Lct);
                                                    if (localTax != null)
                                                    {
                                                        gc = localTax.TaxState;
                                                    }
                                                }

                                                for (var Lin = 1; Lin <= LinDta.GetUpperBound(0); Lin++)
                                                {
                                                    @is = LinDta[Lin].LinNum;
                                                    if (LinDta[Lin].LocTax > 0 || gc == "PA" || gc == "IN")
                                                    {
                                                        // For each qualifying line, Loc_Rte sets act to the
                                                        // rate for that line's locale. It also sets k, the
                                                        // state code used for the allowance lookup, and by
                                                        // and @as, which are stored as the residence and
                                                        // effective rates. @as also drives the residence
                                                        // tax.
                                                        TaxLc = LinDta[Lin].LocTax;
                                                        
                                                        Loc_Rte(transaction, localPayrollTaxes, Lct, TaxLc, ref act, ClcPrp[Dta].TaxLoc, ref k, ref by, ref @as, EmpLoc, empRecord.WorkLocale, string.Empty);
                                                        
                                                        // Lines with a positive rate add their wages plus
                                                        // column-10 adjustments to cd, and y keeps the last
                                                        // positive rate. With ExDfrl set to 1, the line's
                                                        // column-12 amount is removed from cd.
                                                        if (act > 0)
                                                        {
                                                            y = act;
                                                            cd = cd + LinGrs[@is] + TtlSub[@is, 10];
                                                            if (ClcPrp[Dta].ExDfrl == 1)
                                                            {
                                                                cd = cd - TtlSub[@is, 12];
                                                            }
                                                        }
                                                    }
                                                }

                                                // Work-locale tax applies only when line wages were
                                                // found. It is (cd − g − e) × y / 100, checked by
                                                // Vfy_Max and added to DedAmt.
                                                if (cd != 0)
                                                {
                                                    // g is ExmDol times the allowances from the
                                                    // quarter-to-date row of the state income tax entry
                                                    // for state k, found by reading payded. It is
                                                    // divided by Npp and rounded to cents by formatting:
                                                    // 1,000 × 2 / 26 = 76.92.
                                                    if (ClcPrp[Dta].ExmDol > 0)
                                                    {
                                                        sc = "payded.recnum";
                                                        sb = "Select " + sc + " from payded where taxtyp = 7 and taxste = '" +
                                                             k.Trim().Replace("'", "''") + " '";
                                                        pt = new string[2];
                                                        RowData rowData = MiddleMan.ReadData(transaction, sb);
                                                        List<string> fieldData = rowData.GetFieldData();
                                                        if (fieldData.Count > 0)
                                                        {
                                                            pt = MBString.ConvertToStringArray(fieldData[0]);
                                                            SteClc = (int)MBString.Str_Num_Val(pt[1]);
                                                        }

                                                        var qtd = QtdDta.SingleOrDefault(t => t.EmployeeNumber == Emp && t.CalculationNumber == SteClc);

                                                        if (qtd != null)
                                                        {
                                                            j = qtd.Allowances;
                                                            i = qtd.AdditioanlAllowances;
                                                        }

                                                        h = ClcPrp[Dta].ExmDol * j;
                                                        g = h / Npp;
                                                        g = decimal.Parse(g.ToString("###,###,##0.00"));
                                                    }

                                                    // e is AddExm times additional allowances, per pay
                                                    // period, rounded the same way. i is set only by the
                                                    // allowance lookup in the ExmDol block.
                                                    if (ClcPrp[Dta].AddExm > 0)
                                                    {
                                                        f = ClcPrp[Dta].AddExm * i;
                                                        e = f / Npp;
                                                        e = decimal.Parse(e.ToString("###,###,##0.00"));
                                                    }

                                                    // e.g., cd 2,000, g 76.92 and e 0 at a rate of 1
                                                    // gives 19.23.
                                                    bid = (cd - g - e) * y / 100;
                                                    Vfy_Max(transaction, TtlGrs, acc, ref bid, wo, tp, DedAmt[Dta],
                                                        ClcPrp[Dta].MaxTyp, Emp, Chkdt, ClcPrp[Dta].RecNum);
                                                    DedAmt[Dta] = DedAmt[Dta] + bid;

                                                    // Clc_Ttl_Ded_LocalTax spreads this locale's tax
                                                    // over the lines at rate y, and a -1 from it halts
                                                    // the run.
                                                    if (Clc_Ttl_Ded_LocalTax(transaction, payrollAccounts, wipJobs,
                                                            ClcPrp[Dta].TaxLoc, bid, ClcPrp[Dta].DbtOvh,
                                                            ClcPrp[Dta].DbtAdm, ClcPrp[Dta].ClcTyp, LnmPst, LinDta, add,
                                                            LinGrs, TtlSub, y, Admin, Emp, PstAct, PstAmt, ref NumPst,
                                                            LinCst, ref on, ClcPrp[Dta].DbtAct, ClcPrp[Dta].DbtShp,
                                                            PosDp, RcdNbr, JobAc, EqpAc, OthAc) == -1)
                                                    {
                                                        transaction.AddMessage(
                                                            "FDD5BBE0-A386-48E3-BA35-80492D974BD6¦" + RcdNbr.ToString(),
                                                            "Unable to compute record# " + RcdNbr.ToString() +
                                                            ". Missing Department information in timecard." +
                                                            GlobalConstants.CrtLnf + GlobalConstants.CrtLnf +
                                                            "Computing halted.");
                                                        return -1;
                                                    }
                                                }

                                                // A positive @as means a residence tax is also due.
                                                // The residence entry index pe is found once per
                                                // entry by reading the payded record for locale Lct
                                                // and passing its number to Sch_RecNum.
                                                if (@as > 0)
                                                {
                                                    if (pe == 0)
                                                    {
                                                        sc = "payded.recnum";
                                                        sb = "Select " + sc + " from payded where taxloc = " +
                                                             Lct.ToString();
                                                        pt = new string[2];
                                                        RowData rowData = MiddleMan.ReadData(transaction, sb);
                                                        List<string> fieldData = rowData.GetFieldData();
                                                        if (fieldData.Count > 0)
                                                        {
                                                            pt = MBString.ConvertToStringArray(fieldData[0]);
                                                            c = (int)MBString.Str_Num_Val(pt[1]);
                                                        }

                                                        pe = Sch_RecNum(ClcPrp, c);
                                                    }
                                                }

                                                // Residence tax a = (cd − g − e) × @as / 100 on the
                                                // same wages, with exemptions from the residence
                                                // entry pe. Vfy_Max checks it against pe's limits
                                                // before it is added to DedAmt[pe]. For example,
                                                // 1,923.08 at 0.5 is about 9.62.
                                                if (@as > 0 && pe > 0)
                                                {
                                                    if (ClcPrp[pe].ExmDol > 0)
                                                    {
                                                        sc = "payded.recnum";
                                                        sb = "Select " + sc + " from payded where taxtyp = 7 and taxste = '" + k.Trim().Replace("'", "''") + " '";
                                                        pt = new string[2];
                                                        RowData rowData = MiddleMan.ReadData(transaction, sb);
                                                        List<string> fieldData = rowData.GetFieldData();
                                                        if (fieldData.Count > 0)
                                                        {
                                                            pt = MBString.ConvertToStringArray(fieldData[0]);
                                                            SteClc = (int)MBString.Str_Num_Val(pt[1]);
                                                        }
                                                        
                                                        var qtd = QtdDta.SingleOrDefault(t => t.EmployeeNumber == Emp && t.CalculationNumber == SteClc);
                                                        
                                                        if (qtd != null)
                                                        {
                                                            j = qtd.Allowances;
                                                            i = qtd.AdditioanlAllowances;
                                                        }

                                                        h = ClcPrp[pe].ExmDol * j;
                                                        g = h / Npp;
                                                        g = decimal.Parse(g.ToString("###,###,##0.00"));
                                                    }

                                                    if (ClcPrp[pe].AddExm > 0)
                                                    {
                                                        f = ClcPrp[pe].AddExm * i;
                                                        e = f / Npp;
                                                        e = decimal.Parse(e.ToString("###,###,##0.00"));
                                                    }

                                                    a = (cd - g - e) * @as / 100;
                                                    Vfy_Max(transaction, TtlGrs, acc, ref a, wo, tp, DedAmt[pe], ClcPrp[pe].MaxTyp, Emp, Chkdt, ClcPrp[pe].RecNum);
                                                    DedAmt[pe] = DedAmt[pe] + a;

                                                    if (Clc_Ttl_Ded_LocalTax(transaction, payrollAccounts, wipJobs, ClcPrp[Dta].TaxLoc, a, ClcPrp[pe].DbtOvh, ClcPrp[pe].DbtAdm, ClcPrp[pe].ClcTyp, LnmPst, LinDta, add, LinGrs, TtlSub, @as, Admin, Emp, PstAct, PstAmt, ref NumPst, LinCst, ref on, ClcPrp[pe].DbtAct, ClcPrp[pe].DbtShp, PosDp, RcdNbr, JobAc, EqpAc, OthAc) == -1)
                                                    {
                                                        transaction.AddMessage("6ACBA429-7C20-467B-9F5B-BC1179897E14¦" + RcdNbr.ToString(), "Unable to compute record# " + RcdNbr.ToString() + ". Missing Department information in timecard." + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + "Computing halted.");
                                                        return -1;
                                                    }
                                                }
                                            }

                                            // When there are no timecard lines, or only
                                            // unemployment-type lines, the rate comes from the
                                            // employee's work locale, using Indiana handling when
                                            // the first worked state is IN. It applies to wages
                                            // not already taxed in the line pass.
                                            if (LnmPst == 0 || ucLiability)
                                            {

                                                if (Stn[1] == "IN")
                                                {
                                                    Loc_Rte(transaction, localPayrollTaxes, Lct, 0, ref act, ClcPrp[Dta].TaxLoc, ref k, ref by, ref @as, EmpLoc, empRecord.WorkLocale, "IN");
                                                }
                                                else
                                                {
                                                    Loc_Rte(transaction, localPayrollTaxes, Lct, empRecord.WorkLocale, ref act, ClcPrp[Dta].TaxLoc, ref k, ref by, ref @as, EmpLoc, empRecord.WorkLocale, string.Empty);
                                                }
                                                if (act > 0)
                                                {
                                                    
                                                    if (ClcPrp[Dta].ExmDol > 0)
                                                    {
                                                        sc = "payded.recnum";
                                                        sb = "Select " + sc + " from payded where taxtyp = 7 and taxste = '" + k.Trim().Replace("'", "''") + " '";
                                                        pt = new string[2];
                                                        RowData rowData = MiddleMan.ReadData(transaction, sb);
                                                        List<string> fieldData = rowData.GetFieldData();
                                                        if (fieldData.Count > 0)
                                                        {
                                                            pt = MBString.ConvertToStringArray(fieldData[0]);
                                                            SteClc = (int)MBString.Str_Num_Val(pt[1]);
                                                        }

                                                        var qtd = QtdDta.SingleOrDefault(t => t.EmployeeNumber == Emp && t.CalculationNumber == SteClc);
                                                        
                                                        if (qtd != null)
                                                        {
                                                            j = qtd.Allowances;
                                                            i = qtd.AdditioanlAllowances;
                                                        }

                                                        h = ClcPrp[Dta].ExmDol * j;
                                                        g = h / Npp;
                                                        g = decimal.Parse(g.ToString("###,###,##0.00"));
                                                    }

                                                    if (ClcPrp[Dta].AddExm > 0)
                                                    {
                                                        f = ClcPrp[Dta].AddExm * i;
                                                        e = f / Npp;
                                                        e = decimal.Parse(e.ToString("###,###,##0.00"));
                                                    }

                                                    // keep the wages and tax of the time card lines computed above
                                                    decimal savedWages = cd;
                                                    decimal savedTax = bid;
                                                    // cd becomes the record's gross plus column-10
                                                    // adjustments, less what the line pass counted. With
                                                    // no lines taxablePayRun is 0, so 1,000 of gross is
                                                    // fully subject. Column 12 is removed only when
                                                    // there are no lines and ExDfrl is 1.
                                                    cd = TtlGrs + TtlSub[0, 10] - taxablePayRun;
                                                    if ((LnmPst == 0 && ClcPrp[Dta].ExDfrl == 1))
                                                    {
                                                        cd = cd - TtlSub[0, 12];
                                                    }

                                                    y = act;
                                                    // e.g., 1,000 less 76.92 of exemptions at a rate of
                                                    // 1.5 gives 13.85 before Vfy_Max.
                                                    bid = (cd - g - e) * act / 100;
                                                    
                                                    Vfy_Max(transaction, TtlGrs, acc, ref bid, wo, tp, DedAmt[Dta], ClcPrp[Dta].MaxTyp, Emp, Chkdt, ClcPrp[Dta].RecNum);
                                                    DedAmt[Dta] = DedAmt[Dta] + bid;

                                                    if (Clc_Ttl_Ded_LocalTax(transaction, payrollAccounts, wipJobs, ClcPrp[Dta].TaxLoc, bid, ClcPrp[Dta].DbtOvh, ClcPrp[Dta].DbtAdm, ClcPrp[Dta].ClcTyp, LnmPst, LinDta, add, LinGrs, TtlSub, act, Admin, Emp, PstAct, PstAmt, ref NumPst, LinCst, ref on, ClcPrp[Dta].DbtAct, ClcPrp[Dta].DbtShp, PosDp, RcdNbr, JobAc, EqpAc, OthAc) == -1)
                                                    {
                                                        transaction.AddMessage("07E3726F-E749-498A-A332-5D9680F39C4F¦" + RcdNbr.ToString(), "Unable to compute record# " + RcdNbr.ToString() + ". Missing Department information in timecard." + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + "Computing halted.");
                                                        return -1;
                                                    }

                                                    // The wages and tax from the line pass are added
                                                    // back, so the tmcdtx record below reports the
                                                    // totals of both passes.
                                                    cd = cd + savedWages;
                                                    bid = bid + savedTax;
                                                }
                                            }
                                            break;
                                        case 2:
                                            // Method 2 is a flat local rate on all gross plus
                                            // column-10 adjustments, less column 12 when ExDfrl is
                                            // 1, less the exemptions g and e. It is skipped for
                                            // overridden entries and for a zero rate.
                                            if (act > 0 && DedOvr[Dta] != "Y")
                                            {
                                                if (ClcPrp[Dta].ExmDol > 0)
                                                {
                                                    sc = "payded.recnum";
                                                    sb = "Select " + sc + " from payded where taxtyp = 7 and taxste = '" + k.Trim().Replace("'", "''") + " '";
                                                    pt = new string[2];
                                                    RowData rowData = MiddleMan.ReadData(transaction, sb);
                                                    List<string> fieldData = rowData.GetFieldData();
                                                    if (fieldData.Count > 0)
                                                    {
                                                        pt = MBString.ConvertToStringArray(fieldData[0]);
                                                        SteClc = (int)MBString.Str_Num_Val(pt[1]);
                                                    }

                                                    var qtd = QtdDta.SingleOrDefault(t => t.EmployeeNumber == Emp && t.CalculationNumber == SteClc);

                                                    if (qtd != null)
                                                    {
                                                        j = qtd.Allowances;
                                                        i = qtd.AdditioanlAllowances;
                                                    }

                                                    h = ClcPrp[Dta].ExmDol * j;
                                                    g = h / Npp;
                                                    g = decimal.Parse(g.ToString("###,###,##0.00"));
                                                }

                                                if (ClcPrp[Dta].AddExm > 0)
                                                {
                                                    f = ClcPrp[Dta].AddExm * i;
                                                    e = f / Npp;
                                                    e = decimal.Parse(e.ToString("###,###,##0.00"));
                                                }

                                                cd = TtlGrs + TtlSub[0, 10];
                                                if ((ClcPrp[Dta].ExDfrl == 1))
                                                {
                                                    cd = cd - TtlSub[0, 12];
                                                }

                                                y = act;
                                                bid = (cd - g - e) * act / 100;

                                                Vfy_Max(transaction, TtlGrs, acc, ref bid, wo, tp, DedAmt[Dta],
                                                    ClcPrp[Dta].MaxTyp, Emp, Chkdt, ClcPrp[Dta].RecNum);
                                                DedAmt[Dta] = DedAmt[Dta] + bid;

                                                @or = DedAmt[Dta];

                                                /* Compute the deductions for the different pay types. */
                                                if (Clc_Ttl_Ded(transaction, payrollAccounts, wipJobs, @or,
                                                        ClcPrp[Dta].DbtOvh, ClcPrp[Dta].DbtAdm, ClcPrp[Dta].ClcTyp,
                                                        ClcPrp[Dta].ClcMth, LnmPst, LinDta, add, TtlGrs, LinGrs, TtlSub,
                                                        act, Admin, Emp, ref PstAct, ref PstAmt, ref NumPst,
                                                        LinCst, ref on, ClcPrp[Dta].DbtAct, ClcPrp[Dta].DbtShp, PosDp,
                                                        RcdNbr, JobAc, EqpAc, OthAc, vacationPayout,
                                                        ref vacationPayoutTotalCost, LinVacPayout) == -1)
                                                {
                                                    transaction.AddMessage(
                                                        "EDC2086A-B831-4E6E-985A-79B8DAC5C193¦" + RcdNbr.ToString(),
                                                        "Unable to compute record# " + RcdNbr.ToString() +
                                                        ". Missing Department information in timecard." +
                                                        GlobalConstants.CrtLnf + GlobalConstants.CrtLnf +
                                                        "Computing halted.");
                                                    return -1;
                                                }
                                            }

                                            break;
                                    }
                                }

                                // A method 17 result with a nonzero work or residence tax is
                                // written as a tmcdtx child record. It holds the wages, rate and
                                // tax for this locale, plus the residence locale, the by and @as
                                // rates and the residence tax.
                                if (ClcPrp[Dta].ClcMth == 17 && (bid != 0 || a != 0))
                                {
                                    var values = new List<RecordDataInfo>();
                                    string idRef = payRecord.IDNumber;

                                    // Create some local tax record calculation 
                                    values.Add(new RecordDataInfo("_idref", idRef));
                                    values.Add(new RecordDataInfo("recnum", RcdNbr.ToString()));
                                    values.Add(new RecordDataInfo("locale", ClcPrp[Dta].TaxLoc.ToString()));
                                    values.Add(new RecordDataInfo("wgettl", cd.ToString()));
                                    values.Add(new RecordDataInfo("locrte", y.ToString()));
                                    values.Add(new RecordDataInfo("loctax", bid.ToString()));
                                    values.Add(new RecordDataInfo("resloc", Lct.ToString()));
                                    values.Add(new RecordDataInfo("resrte", by.ToString()));
                                    values.Add(new RecordDataInfo("effrte", @as.ToString()));
                                    values.Add(new RecordDataInfo("restax", a.ToString()));

                                    MiddleMan.AddNewChildRecord(transaction ,"tmcdtx", values);
                                    
                                    //Update Balances
                                    if (ClcPrp[Dta].TaxLoc == Lct && cd != 0)
                                    {
                                        // Marks that the employee's residence locale was itself
                                        // taxed here as a work locale. The post-loop override
                                        // record then reports it under locale and loctax.
                                        residenceLocaleComputed = true;
                                    }

                                    // The work-locale tax is taken off the Balance of any override
                                    // for this locale, and the residence tax a comes off the
                                    // override for the residence locale.
                                    if (bid != 0)
                                    {
                                        int siteLocale = ClcPrp[Dta].TaxLoc;
                                        var lto = localTaxOverrides.Find(x => x.DistrictNumber == siteLocale);
                                        if (lto != null)
                                        {
                                            // LocalPayrollTaxOverride is a reference type (Find's
                                            // result is compared to null), so lowering Balance
                                            // through ltout changes the entry held in
                                            // localTaxOverrides.
                                            var ltout = lto;
                                            ltout.Balance = ltout.Balance - bid;
                                        }
                                    }
                                    
                                    if (a != 0)
                                    {
                                        int residenceLocale = (int)Lct;
                                        var lto = localTaxOverrides.Find(x => x.DistrictNumber == residenceLocale);
                                        if (lto != null)
                                        {
                                            var ltout = lto;
                                            ltout.Balance = ltout.Balance - a;
                                        }
                                    }
                                }
                            }
                            else if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.Canada)
                            {
                                // Canada case 13 applies only to the entry for the pay's tax
                                // province. It uses column 7, SdiWge for the type 4 limit,
                                // Vfy_Max, and Clc_Ttl_Ded.
                                if (ClcPrp[Dta].TaxSte == payTaxState)
                                {
                                    add = 7;
                                    pb = TtlGrs + TtlSub[0, add];

                                    if (ClcPrp[Dta].MaxTyp == 4 && acc > 0)
                                    {
                                        if (pb + SdiWge > acc)
                                        {
                                            pb = acc - SdiWge;
                                            if (pb < 0) pb = 0;
                                        }

                                        bid = pb * act / 100;
                                    }
                                    else
                                    {
                                        bid = pb * act / 100;
                                    }

                                    Vfy_Max(transaction, TtlGrs, acc, ref bid, wo, tp, DedAmt[Dta], ClcPrp[Dta].MaxTyp,
                                        Emp, Chkdt, ClcPrp[Dta].RecNum);
                                    DedAmt[Dta] = bid;

                                    @or = DedAmt[Dta];

                                    /* Compute the deductions for the different pay types. */
                                    if (Clc_Ttl_Ded(transaction, payrollAccounts, wipJobs, @or, ClcPrp[Dta].DbtOvh,
                                            ClcPrp[Dta].DbtAdm, ClcPrp[Dta].ClcTyp, ClcPrp[Dta].ClcMth, LnmPst, LinDta,
                                            add, TtlGrs, LinGrs, TtlSub, act, Admin, Emp, ref PstAct, ref PstAmt,
                                            ref NumPst, LinCst, ref on, ClcPrp[Dta].DbtAct, ClcPrp[Dta].DbtShp, PosDp,
                                            RcdNbr, JobAc, EqpAc, OthAc, vacationPayout, ref vacationPayoutTotalCost,
                                            LinVacPayout) == -1)
                                    {
                                        transaction.AddMessage(
                                            "8EBE8AF0-5AAA-4A6C-BAE8-D57DD07FB518¦" + RcdNbr.ToString(),
                                            "Unable to compute record# " + RcdNbr.ToString() +
                                            ". Missing Department information in timecard." + GlobalConstants.CrtLnf +
                                            GlobalConstants.CrtLnf + "Computing halted.");
                                        return -1;
                                    }
                                }
                            }

                            break;
                        case 14: /* advance taxes */
                            // AdvClc records which entry holds advances, and DedAmt is not set
                            // here. With a positive act, AdvTtl is the smaller of act and Adv: act
                            // 50 with Adv 30 gives 30. Otherwise any nonzero Adv is taken whole.
                            AdvClc = Dta;

                            if (act > 0)
                            {
                                if (Adv >= act) AdvTtl = act;
                                else AdvTtl = Adv;
                            }
                            else if (Math.Abs(Adv) > 0)
                            {
                                AdvTtl = Adv;
                            }

                            break;
                        case 15: // per diem
                            // Per diem is not taxed here; the entry simply records the per diem
                            // total.
                            DedAmt[Dta] = TtlPdm;
                            break;
                        case 22: // Canada CPP2 (employee)
                        case 23: // Canada CPP2 (employer)
                            
                            // Canada types 22 and 23 apply only to the entry for the pay's tax
                            // province and not to holiday pay. The first ceiling comes from the
                            // first type 8 entry, passed through ApplicableMaximumAmountForCPP
                            // with its flag set to true.
                            if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.Canada)
                            {
                                add = 6;
                                pb = TtlGrs + TtlSub[0, add];
                                
                                if (ClcPrp[Dta].TaxSte == payTaxState && ps != 7)
                                {
                                    decimal tlf1 = FcaWge + pb;
                                    // need to quit when we have reached maximum cpp1 amount
                                    ClcAry cpp1ClcInfo = ClcPrp.First(x => x.TaxTyp == 8);
                                    if (cpp1ClcInfo.RecNum > 0)
                                    {
                                        decimal tlf = MBNumber.Rnd_Num(ZalriRix.BusinessLogic.Payroll.ApplicableMaximumAmountForCPP(cpp1ClcInfo.DftMax, empRecord.DateOfBirth, checkYear, true), 2);
                                        // e.g., FcaWge 70,000 plus pb 1,500 against a first
                                        // ceiling of 71,000 leaves 500 above it, so only 500 is
                                        // taxed toward the second tier.
                                        pb = Math.Min(pb, Math.Max(tlf1 - tlf, 0));
                                    }

                                    if (pb > 0) // calculate FROM CPP2 (ELSE) no CPP2 return 0                               
                                    {
                                        decimal cpp2Max = 0; // CPP2 maximum
                                        
                                        if (ZalriRix.BusinessLogic.Payroll.AreWagesExcludedFromCPPEarnings(empRecord.DateOfBirth, Chkdt, true))
                                        {
                                            pb = 0;
                                        }
                                        else
                                        {
                                            decimal cpp2Amt = (ClcPrp[Dta].DftMax - cpp1ClcInfo.DftMax) * ClcPrp[Dta].DftRte / 100;
                                            cpp2Max = MBNumber.Rnd_Num(ZalriRix.BusinessLogic.Payroll.ApplicableMaximumAmountForCPP(cpp2Amt, empRecord.DateOfBirth, checkYear, true), 2);
                                        }

                                        // ZD#87115 - Subtract the amount which was already withheld
                                        decimal ytdCpp2Amount = 0;
                                        // Type 22 subtracts employee second-tier year-to-date
                                        // contributions, and type 23 subtracts employer ones, both
                                        // read with the CPP2 flag set to true.
                                        if (ClcPrp[Dta].TaxTyp == 22)
                                        {
                                            ytdCpp2Amount = GetYtdCppPlusQpp(ClcPrp, QtdDta, PaidBy.Employee, true);
                                        }
                                        else
                                        {
                                            ytdCpp2Amount = GetYtdCppPlusQpp(ClcPrp, QtdDta, PaidBy.Employer, true);
                                        }
                                        
                                        bid = Math.Max(Math.Min(pb * act / 100, cpp2Max - ytdCpp2Amount), 0); // ZD#54100
                                    }
                                    else
                                    {
                                        // preventing divide by 0 error if pb is 0
                                        act = 0;
                                        bid = 0;
                                    }

                                    DedAmt[Dta] = bid;

                                    @or = DedAmt[Dta];

                                    /* Compute the deductions for the different pay types. */
                                    if (Clc_Ttl_Ded(transaction, payrollAccounts, wipJobs, @or, ClcPrp[Dta].DbtOvh,
                                            ClcPrp[Dta].DbtAdm, ClcPrp[Dta].ClcTyp, ClcPrp[Dta].ClcMth, LnmPst, LinDta,
                                            add, TtlGrs, LinGrs, TtlSub, act, Admin, Emp, ref PstAct, ref PstAmt,
                                            ref NumPst, LinCst, ref on, ClcPrp[Dta].DbtAct, ClcPrp[Dta].DbtShp, PosDp,
                                            RcdNbr, JobAc, EqpAc, OthAc, vacationPayout, ref vacationPayoutTotalCost,
                                            LinVacPayout) == -1)
                                    {
                                        transaction.AddMessage(
                                            "5B83987D-ACE2-4CAC-B55C-B9FE55F20B36¦" + RcdNbr.ToString(),
                                            "Unable to compute record# " + RcdNbr.ToString() +
                                            ". Missing Department information in timecard." + GlobalConstants.CrtLnf +
                                            GlobalConstants.CrtLnf + "Computing halted.");
                                        return -1;
                                    }
                                }
                            }

                            break;
                        default:
                            // Other tax types are calculated only for method 2. Gross plus
                            // column-2 adjustments minus vacation payout is limited through
                            // Wge_Max into @do, taxed at act, checked by Vfy_Max and posted
                            // through Clc_Ttl_Ded.
                            if (ClcPrp[Dta].ClcMth == 2)
                            {
                                add = 2;
                                b = TtlGrs + TtlSub[0, 2] - vacationPayout;
                                Wge_Max(transaction, @is, ClcPrp[Dta].MaxTyp, acc, Emp, Chkdt, MedQtr, MedWge, b, ref @do);
                                bid = @do * act / 100;
                                Vfy_Max(transaction, TtlGrs, acc, ref bid, wo, tp, DedAmt[Dta], ClcPrp[Dta].MaxTyp,
                                    Emp, Chkdt, ClcPrp[Dta].RecNum);
                                DedAmt[Dta] = bid;

                                @or = DedAmt[Dta];

                                /* Compute the deductions for the different pay types. */
                                if (Clc_Ttl_Ded(transaction, payrollAccounts, wipJobs, @or, ClcPrp[Dta].DbtOvh,
                                        ClcPrp[Dta].DbtAdm, ClcPrp[Dta].ClcTyp, ClcPrp[Dta].ClcMth, LnmPst, LinDta,
                                        add, TtlGrs, LinGrs, TtlSub, act, Admin, Emp, ref PstAct, ref PstAmt,
                                        ref NumPst, LinCst, ref on, ClcPrp[Dta].DbtAct, ClcPrp[Dta].DbtShp, PosDp,
                                        RcdNbr, JobAc, EqpAc, OthAc, vacationPayout, ref vacationPayoutTotalCost,
                                        LinVacPayout) == -1)
                                {
                                    transaction.AddMessage(
                                        "991C5C4B-9CA8-4155-9E3A-B1CF2708FAE4¦" + RcdNbr.ToString(),
                                        "Unable to compute record# " + RcdNbr.ToString() +
                                        ". Missing Department information in timecard." + GlobalConstants.CrtLnf +
                                        GlobalConstants.CrtLnf + "Computing halted.");
                                    return -1;
                                }
                            }

                            break;
                    }
            }

            // Settles each queued local-tax override after all entries have been computed, so
            // every reduction of Balance has already been applied.
            foreach (var localTaxOverride in localTaxOverrides)
            {
                // residualBalance is the override amount minus the computed tax rounded to cents.
                // An override of 25 against 23.40 computed leaves 1.60, which is what the record
                // below stores.
                var residualBalance = localTaxOverride.OverrideAmount - MBNumber.Rnd_Num(DedAmt[localTaxOverride.ClcPrpArrayIndex], 2);

                // DedAmt for the overridden entry then gets whatever Balance remains added to it.
                // During the loop, Balance was lowered by each computed work or residence tax for
                // this district.
                DedAmt[localTaxOverride.ClcPrpArrayIndex] = DedAmt[localTaxOverride.ClcPrpArrayIndex] + localTaxOverride.Balance;
                
                // Create a record for this
                var values = new List<RecordDataInfo>();

                // Get id ref
                string idRef = payRecord.IDNumber;

                // Create some local tax record calculation 
                values.Add(new RecordDataInfo("_idref", idRef));
                values.Add(new RecordDataInfo("recnum", RcdNbr.ToString()));
                
                // The residence locale is stored as a work locale when it was also computed as one
                if (localTaxOverride.DistrictNumber == (int)Lct)
                {
                    if (residenceLocaleComputed)
                    {
                        values.Add(new RecordDataInfo("locale", localTaxOverride.DistrictNumber.ToString()));
                        values.Add(new RecordDataInfo("loctax", residualBalance.ToString()));
                    }
                    else
                    {
                        values.Add(new RecordDataInfo("resloc", localTaxOverride.DistrictNumber.ToString()));
                        values.Add(new RecordDataInfo("restax", residualBalance.ToString()));
                    }
                }
                else
                {
                    values.Add(new RecordDataInfo("locale", localTaxOverride.DistrictNumber.ToString()));
                    values.Add(new RecordDataInfo("loctax", residualBalance.ToString()));
                }

                // Each override gets its own tmcdtx child record, alongside any written during the
                // loop for the same district.
                MiddleMan.AddNewChildRecord(transaction, "tmcdtx", values);
            }
            
            // Reaching here means no step returned -1. DedAmt, the posting arrays and the
            // by-reference totals now hold every computed amount.
            return 0;
        }
    }

}
