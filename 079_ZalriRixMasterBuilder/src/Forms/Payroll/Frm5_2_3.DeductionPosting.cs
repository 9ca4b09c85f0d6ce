/*
 * Works out employee deductions and employer taxes for one pay record and spreads their cost over
 * the record's timecard lines. Rate helpers read per-employee, pay-group and local-tax settings.
 * Subject-wage helpers raise or lower per-line, per-tax totals held in TtlSub and CmpGrs, where
 * row or slot 0 carries the record total beside each line number. Distribution helpers split an
 * amount across lines and append account/amount pairs to the shared PstAct, PstAmt and NumPst
 * buffers through Ttl_Pst. General-ledger posting happens only while Trial[2] is checked, and a -1
 * return halts computing for the record.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using NorveTor.SQL;
using ZalriRix.BusinessObjects;
using ZalriRix.BusinessObjects.Payroll;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.Messaging;
using ZalriRix.NumberUtilities;
using ZalriRix.StringUtilities;
using Employee = ZalriRix.BusinessObjects.Payroll.Employee;

namespace ZalriRix.MasterBuilder.Forms.Payroll
{
    internal partial class Frm5_2_3 : VbxForm
	{
        /// <summary>
        /// Returns TaxGrs unchanged except for WA calculations of the sui or ess employer tax type.
        /// For those, the gross of every timecard line whose SystemPayType is EmployeeTaxable is
        /// subtracted. Example: TaxGrs 1000 with two such lines of 150 and 50 returns 800. LinGrs
        /// is indexed by each line's LinNum, not by its position in LinDta.
        /// </summary>
        decimal RemoveSickPayFromSuiWages(decimal TaxGrs, ClcAry thisCalculation, TcdLin[] LinDta, decimal[] LinGrs)
        {
            if (thisCalculation.TaxSte == "WA")
            {
                if (thisCalculation.TaxTyp == (int)EmployerTaxes.sui || thisCalculation.TaxTyp == (int)EmployerTaxes.ess)
                {
                    var payAmountLines = from x in LinDta where x.SystemPayType == (int)SystemPayType.EmployeeTaxable select x;
                    foreach (var payAmountLine in payAmountLines)
                    {
                        // There is no floor at zero: if the matching lines exceed TaxGrs, the
                        // result goes negative.
                        TaxGrs -= LinGrs[payAmountLine.LinNum];
                    }
                }
            }
            return TaxGrs;
        }

        /// <summary>
        /// Spreads one deduction or tax amount DedAm over the record's lines and queues the
        /// matching GL postings. Nothing happens, and 0 is returned, unless DedAm is nonzero and
        /// Ctp is 2, 3 or 4. Returns -1 only when Clc_Fnd_Dbt reports a line's department as
        /// missing. TtlPst is left holding the last amount posted, and vacationPayoutTotalCost is
        /// increased by the tax on vacationPayout.
        /// </summary>
        int Clc_Ttl_Ded(Transaction transaction, List<ZalriRix.BusinessObjects.GL.LedgerAccount> payrollAccounts, List<decimal> wipJobs, decimal DedAm, decimal Ova, decimal Ada, int Ctp,
            int calcMethod, int LnmPst, TcdLin[] LinDta, int Tax, decimal GrossPay, decimal[] LinGrs, decimal[,] TtlSub, decimal EmpRte, int Admin, decimal Emp, ref string[] PstAct, ref decimal[] PstAmt,
        ref int NumPst, decimal[] LinCst, ref decimal TtlPst, decimal DAct, decimal DShp, decimal PosDp, decimal RcdNbr, decimal JobAc, decimal EqpAc, decimal OthAc,
        decimal vacationPayout, ref decimal vacationPayoutTotalCost, decimal[] LinVacPayout)
        {
            decimal Amt = 0;
            int Fnd = 0;
            decimal Ttl = 0;
            int Lnm = 0;
            decimal vacationPayoutDeducted = 0;

            if (Math.Abs(DedAm) > 0 && Ctp >= 2 && Ctp <= 4)
            {
                // With a LnmPst of zero, the whole amount goes to one account in the else branch;
                // otherwise it is split per line.
                if (LnmPst != 0)
                {
                    vacationPayoutDeducted = 0;
                    // The share of the tax that falls on the vacation payout is costed first, at
                    // EmpRte percent rounded to cents, and charged to the overhead account (Admin
                    // 0) or the administrative account rather than to a line. Example: payout 800
                    // at 7.65 gives 61.20. That share also starts vacationPayoutDeducted, so the
                    // per-line caps below count it.
                    if (vacationPayout != 0)
                    {
                        decimal vacationPayoutEmployeeTax = MBNumber.Rnd_Num((vacationPayout * EmpRte / 100), 2);
                        vacationPayoutTotalCost = vacationPayoutTotalCost + vacationPayoutEmployeeTax;
                        if (Admin == 0)
                        {
                            Ttl = Ova;
                        }
                        else
                        {
                            Ttl = Ada;
                        }

                        Ttl_Pst(vacationPayoutEmployeeTax, Ttl, Amt, ref PstAct, ref PstAmt, ref NumPst);
                        vacationPayoutDeducted += vacationPayoutEmployeeTax;
                    }
                    // Lines start at index 1; slot 0 of LinDta is not a line. Each line's share is
                    // worked out by calcMethod and then capped so the running total never passes
                    // DedAm.
                    for (int I = 1; I <= LinDta.GetUpperBound(0); I++)
                    {
                        Lnm = LinDta[I].LinNum;
                        if (calcMethod == (int)CalculationMethods.DeductionsFromNet)
                        {
                            // DeductionsFromNet prorates DedAm by the line's share of gross.
                            // Example: line gross 400 of GrossPay 1000 with DedAm 50 gives 20.00.
                            TtlPst = MBNumber.Rnd_Num(LinGrs[Lnm] / GrossPay * DedAm, 2);
                        }
                        else if (calcMethod == (int)CalculationMethods.AmtCalcOnGross)
                        {
                            // AmtCalcOnGross applies the rate to the line gross less that line's
                            // vacation payout, which was already taxed above.
                            TtlPst = MBNumber.Rnd_Num((LinGrs[Lnm] - LinVacPayout[Lnm]) * EmpRte / 100, 2);
                        }
                        else
                        {
                            // Other methods also add the line's subject-wage adjustment for this
                            // tax from TtlSub, as built by Ded_Frm_Grs and Add_Ded_Cst_ClcDed.
                            TtlPst = MBNumber.Rnd_Num((LinGrs[Lnm] - LinVacPayout[Lnm] + TtlSub[Lnm, Tax]) * EmpRte / 100, 2);
                        }
                        // Rounding per line can overshoot, so the current line is trimmed to keep
                        // the running total at or below DedAm. Once DedAm is reached, any later
                        // line with a positive share is trimmed to zero.
                        if (TtlPst + vacationPayoutDeducted > DedAm)
                        {
                            TtlPst = DedAm - vacationPayoutDeducted;
                        }

                        // Account lookup and posting run only while Trial[2] is checked; amounts
                        // are still accumulated either way, so the remainder below comes out the
                        // same.
                        if (Trial[2].Checked)
                        {
                            // Clc_Fnd_Pst and Clc_Fnd_Dbt set Ttl and Amt for this line's posting
                            // from its job, equipment and department. A -1 from Clc_Fnd_Dbt is
                            // reported as missing department information.
                            Fnd = Clc_Fnd_Pst(transaction, payrollAccounts, wipJobs, LinDta[I].JobNum, LinDta[I].EqpNum, ref Ttl, JobAc, EqpAc, OthAc);
                            
                            if (Clc_Fnd_Dbt(transaction, payrollAccounts, Fnd, Emp, LinDta[I].dptmnt, ref Amt, LinCst, TtlPst, Lnm, DAct, DShp, Ova, Ada, ref Ttl, PosDp, LinDta[I].JobNum) == -1)
                            {
                                // The message key joins a fixed identifier with the record number,
                                // so each failing record gets its own entry. Postings already
                                // queued for earlier lines stay in the buffers.
                                transaction.AddMessage("7086834F-17C4-4A7F-BDF1-6D376B6AB94E¦" + RcdNbr.ToString(),
                                    "Unable to compute record# " + RcdNbr.ToString() + ". Missing Department information in timecard." + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + "Computing halted.");
                                return -1;
                            }
                            Ttl_Pst(TtlPst, Ttl, Amt, ref PstAct, ref PstAmt, ref NumPst);
                        }

                        vacationPayoutDeducted += TtlPst;
                    }
                    // Whatever the rounded line shares did not cover is posted as a remainder.
                    // Above 1, it goes to the overhead or administrative account. At 1 or less, it
                    // goes to the account Ttl last held, which is the last line's account when
                    // posting ran. Example: DedAm 50.00 with shares 20.00 and 29.97 leaves 0.03 on
                    // the last line's account.
                    TtlPst = DedAm - vacationPayoutDeducted;
                    if (TtlPst > 1)
                    {
                        if (Admin == 0)
                        {
                            Ttl = Ova;
                        }
                        else
                        {
                            Ttl = Ada;
                        }
                    }
                    Ttl_Pst(TtlPst, Ttl, Amt, ref PstAct, ref PstAmt, ref NumPst);
                }
                else
                {
                    // No per-line split: the full amount goes to overhead when Admin is 0,
                    // otherwise to the administrative account, and TtlPst reports it.
                    if (Admin == 0)
                    {
                        Ttl = Ova;
                    }
                    else
                    {
                        Ttl = Ada;
                    }
                    TtlPst = DedAm;
                    Ttl_Pst(TtlPst, Ttl, Amt, ref PstAct, ref PstAmt, ref NumPst);
                }
            }
            return 0;
        }

        /// <summary>
        /// Same distribution as Clc_Ttl_Ded for a local tax, with three differences. Only lines
        /// whose LocTax lies within ClcTaxLoc, as judged by Is_Locality_Found_In_Locality, take a
        /// share. Every share uses line gross plus the TtlSub adjustment at EmpRte, with no
        /// vacation payout handling. On a missing department, it commits the transaction and shows
        /// a message box before returning -1, instead of queuing a transaction message.
        /// </summary>
        int Clc_Ttl_Ded_LocalTax(Transaction transaction, List<ZalriRix.BusinessObjects.GL.LedgerAccount> payrollAccounts, List<decimal> wipJobs, int ClcTaxLoc, decimal DedAm,
            decimal Ova, decimal Ada, int Ctp, int LnmPst, TcdLin[] LinDta, int Tax, decimal[] LinGrs, decimal[,] TtlSub, decimal EmpRte, int Admin, decimal Emp, string[] PstAct,
            decimal[] PstAmt, ref int NumPst, decimal[] LinCst, ref decimal TtlPst, decimal DAct, decimal DShp, decimal PosDp, decimal RcdNbr, decimal JobAc, decimal EqpAc, decimal OthAc)
        {
            decimal Amt = 0;
            int Fnd = 0;
            decimal Ttl = 0;
            int Lnm = 0;
            decimal DedLoc = 0;

            if (Math.Abs(DedAm) != 0 && Ctp >= 2 && Ctp <= 4)
            {
                if (LnmPst != 0)
                {
                    DedLoc = 0;
                    // Lines outside the locality take no share, so their portion falls into the
                    // remainder posted after the loop.
                    for (int I = 1; I <= LinDta.GetUpperBound(0); I++)
                    {
                    //Only Collect Local Taxes if the Locale Matches the Clc's Locale
                    if (DBPayrollFunctions.Is_Locality_Found_In_Locality(transaction, ClcTaxLoc, LinDta[I].LocTax))
                    {
                            Lnm = LinDta[I].LinNum;
                            // Example: line gross 500, TtlSub adjustment -20 and rate 1 give 4.80.
                            TtlPst = MBNumber.Rnd_Num((LinGrs[Lnm] + TtlSub[Lnm, Tax]) * EmpRte / 100, 2);
                            if (TtlPst + DedLoc > DedAm)
                            {
                                TtlPst = DedAm - DedLoc;
                            }

                            if (Trial[2].Checked)
                            {
                                Fnd = Clc_Fnd_Pst(transaction, payrollAccounts, wipJobs, LinDta[I].JobNum, LinDta[I].EqpNum, ref Ttl, JobAc, EqpAc, OthAc);
                                if (Clc_Fnd_Dbt(transaction, payrollAccounts, Fnd, Emp, LinDta[I].dptmnt, ref Amt, LinCst, TtlPst, Lnm, DAct, DShp, Ova, Ada, ref Ttl, PosDp, LinDta[I].JobNum) == -1)
                                {
                                    transaction.Commit();
                                    MBMessageBox.mbMsgBox("Unable to compute record# " + RcdNbr.ToString() + ". Missing Department information in timecard." + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + "Computing halted.", 64, "");
                                    return -1;
                                }
                                Ttl_Pst(TtlPst, Ttl, Amt, ref PstAct, ref PstAmt, ref NumPst);
                            }

                            DedLoc += TtlPst;
                        }
                    }
                    // Remainder handling matches Clc_Ttl_Ded: over 1 goes to the overhead or
                    // administrative account, otherwise to the account Ttl last held. When no line
                    // matched the locality, the whole DedAm is the remainder.
                    TtlPst = DedAm - DedLoc;
                    if (TtlPst > 1)
                    {
                        if (Admin == 0)
                        {
                            Ttl = Ova;
                        }
                        else
                        {
                            Ttl = Ada;
                        }
                    }
                    Ttl_Pst(TtlPst, Ttl, Amt, ref PstAct, ref PstAmt, ref NumPst);
                }
                else
                {
                    // Without a line split, the whole local tax goes to one account, as in
                    // Clc_Ttl_Ded.
                    if (Admin == 0)
                    {
                        Ttl = Ova;
                    }
                    else
                    {
                        Ttl = Ada;
                    }
                    TtlPst = DedAm;
                    Ttl_Pst(TtlPst, Ttl, Amt, ref PstAct, ref PstAmt, ref NumPst);
                }
            }
            return 0;
        }
        /// <summary>
        /// Computes each eligible calculation on the salary amount TtlSal and adds the result to
        /// DedAmt for that calculation's slot. Returns 0 straight away when the salary is within
        /// half a cent of zero. Returns -1 when cost distribution fails while posting. DedOvr and
        /// DedAmt are read by the same index as ClcPrp, starting at 1.
        /// </summary>
        int Clc_Unc_Sal(Transaction transaction, PayrollRecord payRecord, Employee empRecord, List<ZalriRix.BusinessObjects.GL.LedgerAccount> payrollAccounts, List<decimal> wipJobs, decimal TtlSal,
            ClcAry[] ClcPrp, string[] DedOvr, decimal[] DedAmt, decimal RcdNbr, List<EmployeeQuarterToDate> QtdDta, decimal MedWge, decimal MedQtr, decimal Emp, int LnmPst, decimal TtlHrs,
            decimal TtlGrs, decimal[,] TtlSub, TcdLin[] LinDta, decimal[] LinGrs, int Admin, ref string[] PstAct, ref decimal[] PstAmt, ref int NumPst, decimal[] LinCst, decimal PosDp,
            decimal JobAc, decimal EqpAc, decimal OthAc, string Chkdt, decimal[] CmpGrs)
        {
            decimal DedBse = 0;
            decimal Ded = 0;
            decimal DedWge = 0;
            decimal RteClc = 0;
            decimal RteMax = 0;
            decimal RteOff = 0;
            decimal Ytd = 0;
            decimal Qut = 0;
            int Act = 0;
            int Stt = 0;
            decimal PstGrs = 0;
            int I = 0;
            string TaxStt = string.Empty;

            if (Math.Abs(TtlSal) <= (decimal).005)
            {
                return 0;
            }

            for (I = 1; I <= ClcPrp.GetUpperBound(0); I++)
            {
                // Only calculations with tax type -1, 0, or 15 through 19 are computed here; all
                // others are skipped.
                if (ClcPrp[I].TaxTyp == -1 || ClcPrp[I].TaxTyp == 0 || (ClcPrp[I].TaxTyp > 14 && ClcPrp[I].TaxTyp < 20))
                {
                    // Slots whose DedOvr is "Y" are skipped, leaving DedAmt[I] as it is.
                    if (DedOvr[I] != "Y")
                    {
                        TaxStt = payRecord.TaxState;
                        // A calculation with no state applies to every pay record; one with a
                        // state applies only when it matches the pay record's tax state.
                        if (ClcPrp[I].TaxSte == "" || TaxStt == ClcPrp[I].TaxSte)
                        {
                            // Red_Emp loads the employee's rate, maximum, offset and year and
                            // quarter amounts for this calculation. Act is -1 when the calculation
                            // is active or no employee row exists.
                            Red_Emp(transaction, payRecord, QtdDta, RcdNbr, ClcPrp[I].RecNum, ref RteClc, ref RteMax, ref RteOff, ref Ytd, ref Qut, ref Act, ref Stt);
                            if (Act == -1)
                            {
                                int calculationMethod = ClcPrp[I].ClcMth;
                                // Only calculation methods 1, 4 and 5 are computed on salary here.
                                if (calculationMethod == 1 || (calculationMethod >= 4 && calculationMethod <= 5))
                                {
                                    Ded = TtlSal;
                                    Wge_Max(transaction, 1, ClcPrp[I].MaxTyp, RteMax, Emp, Chkdt, MedQtr, MedWge, Ded, ref DedWge);
                                    // DedBse is RteClc percent of DedWge as set by Wge_Max.
                                    // Vfy_Max receives it by ref afterwards, then Clc_Tax.
                                    // Example: DedWge 2000 at 1.5 gives 30.
                                    DedBse = DedWge * RteClc / 100;
                                    Vfy_Max(transaction, TtlGrs, RteMax, ref DedBse, Ytd, Qut, DedAmt[I], ClcPrp[I].MaxTyp, Emp, Chkdt, ClcPrp[I].RecNum);
                                    Clc_Tax(LnmPst, TtlHrs, DedBse, TtlSub, LinDta, ClcPrp[I], CmpGrs, LinGrs, TtlGrs);
                                    // The amount is added, not assigned, so anything already in
                                    // the slot is kept.
                                    DedAmt[I] = DedAmt[I] + DedBse;
                                    if (Trial[2].Checked)
                                    {
                                        PstGrs = 0;
                                        decimal[] PstPct = new decimal[LinGrs.Length];
                                        // Posting goes through Clc_Spd_Cst with the calculation's
                                        // debit accounts and a fresh percentage array sized to the
                                        // lines. A -1 from it stops the loop, so later
                                        // calculations are not computed for this record.
                                        if (Clc_Spd_Cst(transaction, empRecord, payrollAccounts, wipJobs, ClcPrp[I].ClcTyp, ClcPrp[I].DbtOvh, ClcPrp[I].DbtAdm, LnmPst,
                                            DedBse, TtlGrs, LinDta, LinGrs, Admin, RcdNbr, Emp, ref PstAct, ref PstAmt, ref NumPst, LinCst,
                                            ClcPrp[I].DbtAct, ClcPrp[I].DbtShp, PosDp, JobAc, EqpAc, OthAc, 0, ref PstGrs, PstPct) == -1)
                                        {
                                            return -1;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return 0;
        }
        /// <summary>
        /// Raises the subject wage for tax Tax on line Lnm and in the row 0 total. Normally DedTtl
        /// is added. For the listed calculation methods, when the tax is Taxes.Wkrcmp and the pay
        /// type is Bonus or OtherPay, DedBse is added instead and the method returns early.
        /// </summary>
        void Add_Ded_Cst_ClcDed(int ClcMth, int Tax, int PayTyp, int Lnm, decimal DedBse, decimal DedTtl, decimal[,] TtlSub)
        {
            // Add the deduction to the cost distribution array to offset the tax.
            if (ClcMth == (int)CalculationMethods.SubjFedWithheldCredit || ClcMth == (int)CalculationMethods.SubjEICCCredit || ClcMth == (int)CalculationMethods.SubjIncTaxBracket ||
                ClcMth == (int)CalculationMethods.DedByPayType || ClcMth == (int)CalculationMethods.ExcessPayByPayType)
            {
                if (Tax == (int)Taxes.Wkrcmp)
                {
                    if (PayTyp == (int)SystemPayType.Bonus || PayTyp == (int)SystemPayType.OtherPay)
                    {
                        TtlSub[Lnm, Tax] += DedBse;
                        TtlSub[0, Tax] += DedBse;
                        return;
                    }
                }
            }
            TtlSub[Lnm, Tax] += DedTtl;
            TtlSub[0, Tax] += DedTtl;
        }
        /// <summary>
        /// Lowers the subject wage of each tax by DedTtl on line Lnm and in the row 0 total. A flag
        /// argument equal to 1 exempts that tax from the reduction; any other value, including 0,
        /// applies it. TaxTyp matters only for the federal reduction in the Foundation edition.
        /// </summary>
        void Ded_Frm_Grs(int Lnm, decimal[,] TtlSub, decimal DedTtl, int TaxTyp, int SscTax, int MedElnetia, int FedTax, int FtaTax, int SteTax, int SteUnp, int SteDsd, int WkrCmp, int LibIns, int LocTax, decimal[] CmpGrs)
        {
            int Tax = 0;

            if (SscTax != 1)
            {
                Tax = (int)Taxes.SscTax;
                Ded_Frm_Grs_ClcDed(TtlSub, Lnm, Tax, DedTtl);
            }

            if (MedElnetia != 1)
            {
                Tax = (int)Taxes.MedTax;
                Ded_Frm_Grs_ClcDed(TtlSub, Lnm, Tax, DedTtl);
            }

            if (FedTax != 1)
            {
                // In the Foundation edition, the federal subject wage is left alone when TaxTyp is
                // eitc, sdi or obtFit; other editions reduce it for every type.
                if (AppInit.GateKeeper.GetProductEdition() == BusinessLogic.ProductEdition.Foundation)
                {
                    switch (TaxTyp)
                    {
                        case (int)EmployeeTaxes.eitc:
                        case (int)EmployeeTaxes.sdi:
                        case (int)EmployeeTaxes.obtFit:
                            break;

                        default:
                            Tax = (int)Taxes.FedTax;
                            Ded_Frm_Grs_ClcDed(TtlSub, Lnm, Tax, DedTtl);
                            break;
                    }
                }
                else
                {
                    Tax = (int)Taxes.FedTax;
                    Ded_Frm_Grs_ClcDed(TtlSub, Lnm, Tax, DedTtl);
                }
            }

            if (FtaTax != 1)
            {
                Tax = (int)Taxes.FtaTax;
                Ded_Frm_Grs_ClcDed(TtlSub, Lnm, Tax, DedTtl);
            }

            if (SteTax != 1)
            {
                Tax = (int)Taxes.SteTax;
                Ded_Frm_Grs_ClcDed(TtlSub, Lnm, Tax, DedTtl);
            }

            if (SteUnp != 1)
            {
                Tax = (int)Taxes.SteUnp;
                Ded_Frm_Grs_ClcDed(TtlSub, Lnm, Tax, DedTtl);
            }

            if (SteDsd != 1)
            {
                Tax = (int)Taxes.SteDsd;
                Ded_Frm_Grs_ClcDed(TtlSub, Lnm, Tax, DedTtl);
            }

            if (WkrCmp != 1)
            {
                // The WkrCmp case also reduces the separate CmpGrs gross, in both the line slot
                // and the slot 0 total.
                CmpGrs[Lnm] = CmpGrs[Lnm] - DedTtl;
                CmpGrs[0] -= DedTtl;
                Tax = (int)Taxes.Wkrcmp;
                Ded_Frm_Grs_ClcDed(TtlSub, Lnm, Tax, DedTtl);
            }

            if (LibIns != 1)
            {
                Tax = (int)Taxes.LibIns;
                Ded_Frm_Grs_ClcDed(TtlSub, Lnm, Tax, DedTtl);
            }

            if (LocTax != 1)
            {
                Tax = (int)Taxes.LocTax;
                Ded_Frm_Grs_ClcDed(TtlSub, Lnm, Tax, DedTtl);
            }
        }

        /// <summary>
        /// Row 0 moves together with the line, so it changes by the same total as the lines do.
        /// </summary>
        void Ded_Frm_Grs_ClcDed(decimal[,] TtlSub, int Lnm, int Tax, decimal DedTtl)
        {
            TtlSub[Lnm, Tax] -= DedTtl;
            TtlSub[0, Tax] -= DedTtl;
        }

        /// <summary>
        /// Returns the department or job number a debit account DbtAct should be charged to, or 0
        /// when the account's subaccount is 0. An account of type Job returns Job. Otherwise it
        /// returns the timecard department TmcDpt, then the default PosDp, and -1 when both are 0,
        /// meaning the account needs a department that cannot be found.
        /// </summary>
        public decimal Fnd_Dep(Transaction transaction, List<ZalriRix.BusinessObjects.GL.LedgerAccount> payrollAccounts, decimal DbtAct, decimal TmcDpt, decimal PosDp, decimal Job)
        {
            decimal Ded = 0;
            decimal Act = 0;
            string accountData = string.Empty;
            decimal deptNbr = 0;

            deptNbr = TmcDpt;

            // Accounts come from the cached payrollAccounts first; SingleOrDefault throws if two
            // entries share the record number.
            var account = payrollAccounts.SingleOrDefault(acct => acct.RecordNumber == DbtAct);
            if (account != null)
            {
                Act = account.SubAccount;
                Ded = account.AccountType;
            }
            else
            {
                // We didnt find the account in the payroll record set. Go fetch it manually
                accountData = DataAccess.MiddleMan.GetField(transaction, "lgract", "subact,acttyp", DbtAct.ToString(), "recnum");
                // The fallback reads subact and acttyp as one tab-separated string and takes them
                // in that order, then passes the account to AddAccount.
                Act = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref accountData, "\t"));
                Ded = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref accountData, "\t"));
                AddAccount(transaction, DbtAct, ref payrollAccounts);
            }

            // Distribution account.
            if (Act == 0)
            {
                return 0;
            }

            // Cost is distributed to WIP Job
            if (Ded == (int)GLAccountType.Job)
            {
                return Job;
            }

            // Department not supplied.  Returning -1 means that the given GL account is a department but we could not determine the department.
            if (deptNbr == 0)
            {
                // Try Default department
                deptNbr = PosDp;
                if (deptNbr == 0)
                {
                    return -1;
                }
                else
                {
                    return PosDp;
                }
            }
            return (deptNbr);
        }

        /// <summary>
        /// Works out the local tax rate for one calculation locale from the timecard locale, the
        /// employee's home and work locales and the local tax table, and returns it in
        /// effectiveTaxRate. timecardLocaleState, employeeLocaleResidentRate and effectiveTaxRate
        /// are reset at the start. kickbackRate is only ever set, never cleared, so it keeps the
        /// caller's value unless a kickback applies.
        /// </summary>
        void Loc_Rte(Transaction transaction, List<LocalPayrollTax> localPayrollTaxes, decimal employeeLocale, decimal timecardLocale, ref decimal effectiveTaxRate, int calculationLocale, ref string timecardLocaleState, ref decimal employeeLocaleResidentRate, ref decimal kickbackRate, string EmpLoc, int employeeWorkLocale, string timecardHeaderState)
        {
            int locBeg = 0;
            int locEnd = 0;
            decimal subLocaleNumber = 0;
            string subLocale = string.Empty;
            decimal subResidentRate = 0;
            decimal subNonResidentRate = 0;
            bool subHasKickback = false;
            string TmcAry = string.Empty;
            decimal TmcLrt = 0;
            decimal TmcNrt = 0;
            timecardLocaleState = string.Empty;
            bool TmcLkb = false;
            string EmpAry = string.Empty;
            employeeLocaleResidentRate = 0;
            decimal EmpNrt = 0;
            string EmpLst = string.Empty;
            string SlfSte = string.Empty;
            string WrkAry = string.Empty;
            decimal WrkBkt = 0;
            decimal WrkNrt = 0;
            string WrkSte = string.Empty;
            bool FndLoc = false;
            effectiveTaxRate = 0;

            // Each lookup leaves its strings and rates at their empty or zero defaults when the
            // district is not in the table.
            LocalPayrollTax locTmc = localPayrollTaxes.SingleOrDefault(loc => loc.DistrictNumber == timecardLocale);
            if (locTmc != null)
            {
                TmcAry = locTmc.DistrictName;
                TmcLrt = locTmc.ResidentRate;
                TmcNrt = locTmc.NonResidentRate;
                timecardLocaleState = locTmc.TaxState;
                TmcLkb = locTmc.HasKickback;
            }

            LocalPayrollTax locEmp = localPayrollTaxes.SingleOrDefault(loc => loc.DistrictNumber == employeeLocale);
            if (locEmp != null)
            {
                EmpAry = locEmp.DistrictName;
                employeeLocaleResidentRate = locEmp.ResidentRate;
                EmpNrt = locEmp.NonResidentRate;
                EmpLst = locEmp.TaxState;
            }
            
            LocalPayrollTax wrk = localPayrollTaxes.SingleOrDefault(loc => loc.DistrictNumber == employeeWorkLocale);
            if (wrk != null)
            {
                WrkAry = wrk.DistrictName;
                WrkBkt = wrk.ResidentRate;
                WrkNrt = wrk.NonResidentRate;
                WrkSte = wrk.TaxState;
            }

            LocalPayrollTax self = localPayrollTaxes.SingleOrDefault(loc => loc.DistrictNumber == calculationLocale);
            if (self != null)
            {
                SlfSte = self.TaxState;
            }

            //' Determine Rates by nested locale
            locBeg = TmcAry.IndexOf('(') + 1;
            // A timecard district name holding a parenthesised, comma-separated list marks a
            // nested locale; the rate then comes from the listed sub-locale equal to
            // calculationLocale. Example: the name "Ab(12,34)" gives locBeg 3 and locEnd 9, so
            // Substring(3, 5) yields "12,34".
            locEnd = TmcAry.IndexOf(')') + 1;
            if (locBeg > 0 && locEnd > locBeg)
            {
                TmcAry = TmcAry.Substring(locBeg, (locEnd - locBeg) - 1);
                // The loop depends on Str_Nxt_Str removing each token from TmcAry through its ref
                // argument. If no listed sub-locale equals calculationLocale, the method returns
                // with a rate of 0 and skips the standard rules below.
                while (TmcAry.Length > 0)
                {
                    subLocale = MBString.Str_Nxt_Str(1, ref TmcAry, ",");
                    if (MBString.Str_Num_Val(subLocale) == calculationLocale)
                    {
                        subLocaleNumber = MBString.Str_Num_Val(subLocale);
                        subResidentRate = 0;
                        subNonResidentRate = 0;
                        subHasKickback = false;
                        var localTaxConfig = localPayrollTaxes.SingleOrDefault(loc => loc.DistrictNumber == MBString.Str_Num_Val(subLocale));
                        if (localTaxConfig != null)
                        {
                            subResidentRate = localTaxConfig.ResidentRate;
                            subNonResidentRate = localTaxConfig.NonResidentRate;
                            subHasKickback = localTaxConfig.HasKickback;
                        }

                        // The employee counts as resident of the sub-locale when EmpLoc contains
                        // its text. With no EmpLoc, the employee is resident when the employee
                        // locale number equals it. The EmpLoc test is plain substring containment.
                        if (!string.IsNullOrEmpty(EmpLoc))
                        {
                            if (EmpLoc.IndexOf(subLocale) >= 0)
                            {
                                FndLoc = true;
                            }
                            else
                            {
                                FndLoc = false;
                            }
                        }
                        else
                        {
                            if (subLocaleNumber == employeeLocale)
                            {
                                FndLoc = true;
                            }
                            else
                            {
                                FndLoc = false;
                            }
                        }

                        if (FndLoc)
                        {
                            effectiveTaxRate = subResidentRate;
                            return;
                        }

                        // Non-residents pay the non-resident rate. When the sub-locale has a
                        // kickback and the employee's home resident rate is higher, the difference
                        // goes to kickbackRate. Example: home 1.5 and non-resident 1.0 give a
                        // kickback of 0.5.
                        effectiveTaxRate = subNonResidentRate;
                        if (subHasKickback)
                        {
                            if (employeeLocaleResidentRate > effectiveTaxRate)
                            {
                                kickbackRate = employeeLocaleResidentRate - effectiveTaxRate;
                                return;
                            }
                        }
                        return;

                    }
                }
                return;
            }

            //'//Standard Resident
            if (SlfSte == "IN")
            {
                // This branch applies when the timecard locale is in IN, or when there is no
                // timecard locale and the header state is IN. It takes the employee's resident
                // rate when the home locale is in IN and is the calculation locale. Otherwise it
                // takes the work locale's non-resident rate when that locale is in IN and is the
                // calculation locale. timecardLocaleState is forced to IN. An IN calculation
                // locale whose timecard is elsewhere falls through with rate 0.
                if (timecardLocaleState == "IN" || ((timecardLocale == 0) && (timecardHeaderState == "IN")))
                {
                    //'Locally Responsible
                    if (EmpLst == "IN")
                    {
                        if (employeeLocale == calculationLocale)
                        {
                            effectiveTaxRate = employeeLocaleResidentRate;
                        }
                    }
                    else if (WrkSte == "IN")
                    {
                        if (employeeWorkLocale == calculationLocale)
                        {
                            effectiveTaxRate = WrkNrt;
                        }
                    }
                    timecardLocaleState = "IN";
                    return;
                }
            }
            else if (calculationLocale == timecardLocale)
            {
                // When the calculation locale is the timecard locale, an employee living there
                // pays the timecard locale's resident rate.
                if (timecardLocale == employeeLocale)
                {
                    FndLoc = true;
                }
                else
                {
                    FndLoc = false;
                }

                if (FndLoc)
                {
                    effectiveTaxRate = TmcLrt;
                    return;
                }

                // When both the timecard and home locales are in PA, a home locale of 510101 gives
                // 0, and work in 510101 gives its non-resident rate. Otherwise the rate is the
                // higher of the work locale's non-resident rate and the home resident rate.
                // Example: 1.0 and 1.5 give 1.5.
                if (timecardLocaleState == "PA" && EmpLst == "PA")
                {
                    if (employeeLocale == 510101)
                    {
                        effectiveTaxRate = 0;
                        return;
                    }
                    else if (timecardLocale == 510101)
                    {
                        effectiveTaxRate = TmcNrt;
                        return;
                    }
                    else
                    {
                        effectiveTaxRate = Math.Max(TmcNrt, employeeLocaleResidentRate);
                        return;
                    }
                }
                // Other work-locale cases pay the non-resident rate, with the same kickback rule
                // as the nested case when the timecard locale has one.
                effectiveTaxRate = TmcNrt;// Payer Standard Rate
                if (TmcLkb)
                {
                    if (employeeLocaleResidentRate > effectiveTaxRate)
                    {
                        kickbackRate = employeeLocaleResidentRate - effectiveTaxRate;
                    }
                }
                return;
            }
            else if (SlfSte == "PA" && (calculationLocale == employeeLocale))
            {
                // A PA calculation locale that is the employee's home charges the home resident
                // rate only when the timecard is outside PA, or when the home is 510101 in PA;
                // otherwise the rate stays 0.
                if (timecardLocaleState != "PA" || (employeeLocale == 510101 && EmpLst == "PA"))
                {
                    effectiveTaxRate = employeeLocaleResidentRate;
                }
            }
        }

        /// <summary>
        /// Replaces EmpRte with a pay-group rate when pay group Pgrp exists and its Override is
        /// "Y", and records each row read in groupBenefits. EmpRte is left untouched when Pgrp is 0
        /// or less, or the group is missing or not overridden. Once the query runs, EmpRte is reset
        /// to 0, so with no benfit row the result is 0, and with several rows the last one wins.
        /// </summary>
        void Red_Bft(Transaction transaction, List<PayGroup> payGroups, List<PayGroupBenefit> groupBenefits, decimal Pgrp, int DedRcnbr, string DedName, decimal EmpOff, ref decimal EmpRte)
        {
            string Txt = string.Empty;
            string fldTxt = string.Empty;
            
            if (Pgrp > 0)
            {
                var thePayGroup = payGroups.SingleOrDefault(grp => grp.PayGroupNumber == Pgrp);
                if (thePayGroup != null)
                {
                    if (thePayGroup.Override == "Y")
                    {
                        fldTxt = "benfit.paygrp,benfit.dednum,benfit.dedrte";
                        Txt = "Select " + fldTxt + " from benfit where paygrp = " + Pgrp.ToString() + " And DedNum = " + DedRcnbr.ToString();
                        string[] flds = new string[4];
                        RowData res = MiddleMan.ReadData(transaction, Txt);
                        List<string> result = res.GetFieldData();
                        EmpRte = 0;
                        foreach (string field in result)
                        {
                            // Fields 1 to 3 follow the select list: pay group, calculation number,
                            // rate.
                            flds = MBString.ConvertToStringArray(field);
                            int paygroupNumber = (int)MBString.Str_Num_Val(flds[1]);
                            int calculationNumber = (int)MBString.Str_Num_Val(flds[2]);
                            decimal calculationRate = MBString.Str_Num_Val(flds[3]);

                            // A positive group rate is reduced by the employee offset and floored
                            // at 0: rate 4 with offset 1 gives 3, and with offset 6 gives 0. A
                            // zero rate yields the negated offset, and a negative rate is used
                            // unchanged.
                            if (calculationRate > 0) // Default to rate assigned to the pay group
                            {
                                EmpRte = calculationRate - EmpOff;
                                if (EmpRte < 0)
                                {
                                    EmpRte = 0;
                                }
                            }
                            else if (calculationRate == 0) // Default to WIP rate
                            {
                                EmpRte = -EmpOff;
                            }
                            else // Override rate assigned to the pay group
                            {
                                EmpRte = calculationRate;
                            }

                            // Each pay group and calculation pair is added once; an existing entry
                            // keeps its first name, rate and offset.
                            var alreadyExistingRecord = groupBenefits.SingleOrDefault(benny => benny.PayGroupNumber == paygroupNumber && benny.CalculationNumber == calculationNumber);
                            if (alreadyExistingRecord == null)
                            {
                                PayGroupBenefit thePayGroupBeneifet = new PayGroupBenefit();
                                thePayGroupBeneifet.PayGroupNumber = paygroupNumber;
                                thePayGroupBeneifet.CalculationNumber = calculationNumber;
                                thePayGroupBeneifet.CalculationName = DedName;
                                thePayGroupBeneifet.CalculationRate = calculationRate;
                                thePayGroupBeneifet.EmployeeOffset = EmpOff;
                                groupBenefits.Add(thePayGroupBeneifet);
                            }
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Loads the employee's settings and to-date amounts for calculation DedRcd from QtdDta.
        /// Without a matching row, the calculation is treated as active (EmpAct -1) with zero rate,
        /// maximum, offset and totals, and EmpStt keeps its incoming value.
        /// </summary>
        void Red_Emp(Transaction transaction, PayrollRecord payRecord, List<EmployeeQuarterToDate> QtdDta, decimal RcdNbr, int DedRcd, ref decimal EmpRte, ref decimal EmpMax, ref decimal EmpOff, ref decimal EmpYtd, ref decimal Empqt, ref int EmpAct, ref int EmpStt)
        {
            int qut = 0;
            int SchNum = 0;

            EmpRte = 0;
            EmpMax = 0;
            EmpOff = 0;
            EmpYtd = 0;
            Empqt = 0;
            EmpAct = 0;

            SchNum = DedRcd;
            EmployeeQuarterToDate QtdDetail = null;

            if (QtdDta.Count > 0)
            {
                // SingleOrDefault throws if the list holds two rows for the same employee and
                // calculation.
                QtdDetail = QtdDta.SingleOrDefault(qtd => qtd.EmployeeNumber == payRecord.EmployeeNumber && qtd.CalculationNumber == SchNum);
            }

            if (QtdDetail != null)
            {
                EmpRte = QtdDetail.DeductionRate;
                EmpMax = QtdDetail.DeductionMax;
                if (QtdDetail.Active == "Y")
                {
                    EmpAct = -1;
                }
                else
                {
                    EmpAct = 0;
                }
                EmpOff = QtdDetail.Offset;
                // The offset lowers the rate only when both are positive, and the result is
                // floored at 0: rate 5 with offset 2 gives 3, and with offset 7 gives 0.
                if (EmpOff > 0 && EmpRte > 0)
                {
                    EmpRte = EmpRte - EmpOff;
                    if (EmpRte < 0)
                    {
                        EmpRte = 0;
                    }
                }

                EmpStt = QtdDetail.TableNumber;

                // The year total is the sum of all four quarters, and Empqt is the current
                // quarter's amount; a quarter number outside 1 to 4 leaves Empqt at 0.
                EmpYtd = QtdDetail.Quarter1;
                EmpYtd = EmpYtd + QtdDetail.Quarter2;
                EmpYtd = EmpYtd + QtdDetail.Quarter3;
                EmpYtd = EmpYtd + QtdDetail.Quarter4;
                qut = payRecord.QuaterNumber;
                switch (qut)
                {
                    case 1:
                        Empqt = QtdDetail.Quarter1;
                        break;

                    case 2:
                        Empqt = QtdDetail.Quarter2;
                        break;

                    case 3:
                        Empqt = QtdDetail.Quarter3;
                        break;

                    case 4:
                        Empqt = QtdDetail.Quarter4;
                        break;
                }
            }
            else
            {
                EmpAct = -1;
            }
        }
    }
}
