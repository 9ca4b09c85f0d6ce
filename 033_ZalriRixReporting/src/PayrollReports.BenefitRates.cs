/*
 * Builds detail lines and running totals for the certified payroll report and the minority hours
 * report from tab-separated row strings, reading lookups through MiddleMan and printing through
 * ReportUtilities.Rpt_Usg_Str. Certified_PrtLns consumes consecutive rows for one record and job,
 * advancing a shared rowCount cursor and leaving FldDta on the first row it did not print.
 * Ben_Rte_Emp_Rte turns an employee's empqtd deductions into pay rates, offset-adjusted fringe
 * sums and, through Ben_Rte_Add_Ebn, vacation, pension, health and other rates chosen by each
 * deduction's payded.bnftyp. Minority_HrsTtl fills a Ttl array with hours and first-seen head
 * counts by ethnicity and gender, which Minority_TtlPrt turns into percentages, adds into grand
 * and category totals and prints.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NorveTor.SQL;
using ZalriRix.ReportManager;
using NorveTor.FileUtilities;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.StringUtilities;
using ZalriRix.BusinessObjects.Payroll;
using static ZalriRix.BusinessLogic.Payroll;
using NorveTor.PrintingUtilities;

namespace ZalriRix.Reporting
{
    /// <summary>
    /// This class prints the certified payroll report and the minority payroll report.
    /// </summary>
    public partial class PayrollReports
    {
        /// <summary>
        /// This function prints certified payroll report detail lines for a given employee on a given job.
        /// </summary>
        private static void Certified_PrtLns(Connection connection, ref decimal Ljb, decimal Rcd, decimal Job, string[] St, ref string[] FldDta,
            decimal EmpNum, decimal[] RcdTtl, string[] RptLns, ref string DtlTxt, ref int TxtHgt, ref string RptHdr, List<string> rows, List<PayType> payTypes, ref int rowCount)
        {
            decimal Rte1 = 0;
            decimal Rte2 = 0;
            decimal Rte3 = 0;
            decimal Rte4 = 0;
            decimal Rte5 = 0;
            decimal Rte6 = 0;
            decimal STbn = 0;
            decimal OTbn = 0;
            decimal PTbn = 0;
            decimal fnd = 0;
            decimal Bse = 0;
            int Typ = 0;

            // The loop keeps printing while the current row's record (FldDta[15]) and job
            // (FldDta[21]) still equal the ones passed in; Ljb is handed back by ref, so after the
            // loop it holds the job of the next unprinted row, or -1 when rows ran out.
            decimal InRcd = Rcd;
            Ljb = Job;
            while ((InRcd == Rcd) & (Ljb == Job))
            {
                // St is shared across iterations and with the caller, so each slot set here must
                // be filled again on every pass; St[1] through St[10] feed the paydte, trade,
                // type, hours, rate, base, vacton, penson, health and other fields in that order.
                St[1] = FldDta[23];
                Typ = (int)FldDta[24].Str_Num_Val();
                decimal payGroupId = FldDta[25].Str_Num_Val();
                // A positive pay group prints that group's work class as the trade; otherwise the
                // trade falls back to the employee's pay position name, which takes two lookups:
                // first employ.paypst, then paypst.pstnme.
                if (payGroupId > 0)            // paygrp.recnum
                {
                    St[2] = MiddleMan.GetField(connection, "paygrp", "wrkcls", payGroupId.ToString(), "recnum");
                }
                else
                {
                    fnd = MiddleMan.GetField(connection, "employ", "paypst", EmpNum.ToString(), "recnum").Str_Num_Val();
                    St[2] = MiddleMan.GetField(connection, "paypst", "pstnme", fnd.ToString(), "recnum"); // paypst.recnum
                }

                // Maps the row's pay type record number to its system pay type; when no PayType
                // matches, FirstOrDefault yields 0, which hits neither switch, so the row prints
                // nothing but is still consumed and counted.
                int payType = payTypes.Where(x => x.RecordNumber == Typ).Select(x => x.SystemPayType).FirstOrDefault();
                Ben_Rte(connection, payGroupId, payType, EmpNum, ref Rte1, ref Rte2, ref Rte3, ref Rte4, ref Rte5, ref Rte6, ref STbn, ref OTbn, ref PTbn, ref Bse);

                // Prints the abbreviation of whichever pay type is marked default for this system
                // type, not the row's own pay type, so rows with different record types of the
                // same system type show the same text; this is null if none is marked default.
                St[3] = payTypes.Where(x => x.SystemPayType == payType && x.IsDefaultForSystempayType).Select(x => x.AbbreviatedName).FirstOrDefault();           
                // Hours-based types 1 through 6 print hours and rate and compute the base as rate
                // times hours; for example, 8 hours at 25.50 gives 204.00. RcdTtl[1] adds the
                // hours and RcdTtl[2] adds the base, both parsed back from the formatted strings.
                switch(payType)
                {
                    case 1:
                    case 4:
                    case 5:
                    case 6:
                        St[4] = FldDta[22];                         // daily.tothrs
                        St[5] = FldDta[26];
                        St[6] = (FldDta[26].Str_Num_Val() * FldDta[22].Str_Num_Val()).Str_Fmt_Num();
                        RcdTtl[1] += St[4].Str_Num_Val();
                        RcdTtl[2] += St[6].Str_Num_Val();
                        break;
                    case 2:
                        St[4] = FldDta[22];                         // daily.tothrs
                        St[5] = FldDta[26];
                        St[6] = (FldDta[26].Str_Num_Val() * FldDta[22].Str_Num_Val()).Str_Fmt_Num();
                        RcdTtl[1] += St[4].Str_Num_Val();
                        RcdTtl[2] += St[6].Str_Num_Val();
                        break;
                    case 3:
                        St[4] = FldDta[22];                         // daily.tothrs
                        St[5] = FldDta[26];
                        St[6] = (FldDta[26].Str_Num_Val() * FldDta[22].Str_Num_Val()).Str_Fmt_Num();
                        RcdTtl[1] += St[4].Str_Num_Val();
                        RcdTtl[2] += St[6].Str_Num_Val();
                        break;
                    // Types 8 and 9 carry a flat amount in FldDta[26], so it becomes the base
                    // directly and only RcdTtl[2] grows.
                    case 8:
                        St[6] = FldDta[26];
                        RcdTtl[2] += St[6].Str_Num_Val();
                        break;
                    case 9:
                        St[6] = FldDta[26];
                        RcdTtl[2] += St[6].Str_Num_Val();
                        break;
                }

                switch(payType)
                {
                    case 1:
                    case 2:
                    case 3:
                    case 4:
                    case 5:
                    case 6:
                        // With RptOpt 1 the benefit columns are dollar amounts (rate times this
                        // row's hours) and are summed into RcdTtl[3] to RcdTtl[6]; for example,
                        // Rte1 1.20 over 8 hours prints 9.60. Rte3 fills column 8 and Rte2 column
                        // 9, following the field order penson then health.
                        if (GlobalValues.RptOpt == 1)
                        {
                            St[7] = (Rte1 * FldDta[22].Str_Num_Val()).Str_Fmt_Num();
                            St[8] = (Rte3 * FldDta[22].Str_Num_Val()).Str_Fmt_Num();
                            St[9] = (Rte2 * FldDta[22].Str_Num_Val()).Str_Fmt_Num();
                            St[10] = (Rte4 * FldDta[22].Str_Num_Val()).Str_Fmt_Num();
                            RcdTtl[3] += St[7].Str_Num_Val();
                            RcdTtl[4] += St[8].Str_Num_Val();
                            RcdTtl[5] += St[9].Str_Num_Val();
                            RcdTtl[6] += St[10].Str_Num_Val();
                        }
                        else if (GlobalValues.RptOpt == 2)
                        {
                            St[7] = Rte1.Str_Fmt_Num();
                            St[8] = Rte3.Str_Fmt_Num();
                            St[9] = Rte2.Str_Fmt_Num();
                            St[10] = Rte4.Str_Fmt_Num();
                        }
                        ReportUtilities.Rpt_Usg_Str(connection, "tmcdln*paydte,tmcdln*trade,tmcdln*type,tmc*hours,tmc*rate,tmc*base,tmc*vacton,tmc*penson,tmc*health,tmc*other", RptLns[9], St, ref DtlTxt, ref TxtHgt, ref RptHdr);
                        break;
                    case 8:
                    case 9:
                        // Flat-amount rows blank hours, rate and all four benefit columns, so the
                        // line shows only date, trade, type and amount.
                        St[4] = "";
                        St[5] = "";
                        St[7] = "";
                        St[8] = "";
                        St[9] = "";
                        St[10] = "";
                        ReportUtilities.Rpt_Usg_Str(connection, "tmcdln*paydte,tmcdln*trade,tmcdln*type,tmc*hours,tmc*rate,tmc*base,tmc*vacton,tmc*penson,tmc*health,tmc*other", RptLns[9], St, ref DtlTxt, ref TxtHgt, ref RptHdr);
                        break;
                    default:
                        break;
                }
                // Replaces FldDta with an empty array of the same length; when rows are exhausted
                // this blank array is what the caller receives through the ref parameter.
                FldDta = new string[FldDta.GetUpperBound(0) + 1];
                // rowCount is the caller's cursor into rows; after the loop it points at the first
                // row this method did not print.
                rowCount = rowCount + 1;
                if (rowCount == rows.Count)
                {
                    // Running out of rows sets both loop keys to -1 so the while condition fails
                    // and the caller sees -1 as the next job.
                    InRcd = decimal.MinusOne;
                    Ljb = decimal.MinusOne;
                }
                else
                {
                    FldDta = rows[rowCount].ConvertToStringArray();
                    // Loads the next row's record and job numbers, which the while condition
                    // compares against Rcd and Job to decide whether this row belongs to the same
                    // group.
                    InRcd = FldDta[15].Str_Num_Val();
                    Ljb = FldDta[21].Str_Num_Val();
                    
                }
            }
        }

        /// <summary>
        /// This function adds to the employee benefit rates for vacation, pension, health and other
        /// based on the benefit type set up on the deduction number
       /// </summary>
        private static void Ben_Rte_Add_Ebn(Connection connection, decimal DedNum, decimal curDedAmt, ref decimal VacRte, ref decimal PenRte, ref decimal HltRte, ref decimal OthRte, decimal OvtFct)
        {
            // Looks up the deduction's benefit type in payded.bnftyp and adds the amount times
            // OvtFct to one bucket: 1 vacation, 2 pension, 3 health, 4 through 12 other. Any other
            // value, including 0 when nothing parses, adds nothing; for example, 2.00 with factor
            // 1.5 adds 3.00 to PenRte when bnftyp is 2. All four buckets accumulate, so the caller
            // must start them at the values it wants.
            switch ((int)MiddleMan.GetField(connection, "payded", "bnftyp", DedNum.ToString(), "recnum").Str_Num_Val())
            {
                case 1:
                    VacRte += curDedAmt * OvtFct;
                    break;
                case 2:
                    PenRte += curDedAmt * OvtFct;
                    break;
                case 3:
                    HltRte += curDedAmt * OvtFct;
                    break;
                case 4:
                    OthRte += curDedAmt * OvtFct;
                    break;
                case 5:
                case 6:
                case 7:
                case 8:
                case 9:
                case 10:
                case 11:
                case 12:
                    OthRte += curDedAmt * OvtFct;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// This function calculates employee benefit multipliers for vacation, pension, health and other
        /// only based on the deduction multipliers setup on the employee screen
        /// </summary>
        private static void Ben_Rte_Emp_Rte(Connection connection, decimal EmpNum, ref decimal PRte, ref decimal ORte, ref decimal SRte, ref decimal SBen, ref decimal OBen, ref decimal PBen, ref decimal VacRte, ref decimal PenRte, ref decimal HltRte, ref decimal OthRte, int Typ, int Add_Deduct, bool ReduceCashFringeByOffset)
        {
            decimal Ded = 0;
            string Inf = string.Empty;
            int clcTyp = 0;
            int clcMth = 0;
            decimal fctr;

            // The three employ pay rates come back as one tab-separated string in payrt3, payrt2,
            // payrt1 order, and each Str_Nxt_Str call takes the next field off QDd, so the order
            // of the three assignments below matters. PRte, ORte and SRte are overwritten, while
            // every other ref total here is only added to.
            string QDd = MiddleMan.GetField(connection, "employ", "payrt3,payrt2,payrt1", EmpNum.ToString(), "recnum");
            PRte = MBString.Str_Nxt_Str(1, ref QDd, "\t").Str_Num_Val();
            ORte = MBString.Str_Nxt_Str(1, ref QDd, "\t").Str_Num_Val();
            SRte = MBString.Str_Nxt_Str(1, ref QDd, "\t").Str_Num_Val();
            string sql = "Select clcnum,dedrte,offset from empqtd Where recnum = " + EmpNum.ToString();
            string[] Data = new string[4];
            RowData empData = MiddleMan.ReadData(connection, sql);
            List<string> empQtdDeductions = empData.GetFieldData();
            foreach (string row in empQtdDeductions)
            {
                // Fields are read from index 1, so Data[1] is clcnum (the deduction number),
                // Data[2] is dedrte and Data[3] is offset.
                Data = row.ConvertToStringArray();
                Ded = Data[1].Str_Num_Val();
                decimal offset = 0.00M;
                // The offset applies only when ReduceCashFringeByOffset is set; otherwise it stays
                // 0 and the rate below passes through unchanged.
                if (ReduceCashFringeByOffset)
                {
                    offset = Data[3].Str_Num_Val();
                }
                decimal dedrte;
                // A positive rate is cut by the offset but never below zero, a zero rate becomes
                // minus the offset, and a negative rate is kept with no offset applied. For
                // example, rate 3.00 and offset 1.25 give 1.75; rate 1.00 and offset 1.25 give 0;
                // rate 0 and offset 1.25 give -1.25.
                if (Data[2].Str_Num_Val() > 0)
                {
                    dedrte = Math.Max(Data[2].Str_Num_Val() - offset, 0.00M);
                }
                else if (Data[2].Str_Num_Val() == 0)
                {
                    dedrte = -offset;
                }
                else
                {
                    dedrte = Data[2].Str_Num_Val();
                }
                // payded returns clctyp and clcmth as one tab-separated string, split in that
                // order.
                Inf = MiddleMan.GetField(connection, "payded", "clctyp,clcmth", Ded.ToString(), "recnum");
                clcTyp = (int)MBString.Str_Nxt_Str(1, ref Inf, "\t").Str_Num_Val();
                clcMth = (int)MBString.Str_Nxt_Str(1, ref Inf, "\t").Str_Num_Val();
                // The calculation method decides which of the straight, overtime and premium sums
                // (SBen, OBen, PBen) take the offset-adjusted rate and at what multiple.
                // Separately, Ben_Rte_Add_Ebn always gets the raw Data[2] rate, scaled by a factor
                // chosen from Typ. Methods not listed add nothing.
                switch (clcMth)
                {
                    case 8:
                        // Only deductions with clctyp 2, or clctyp 4 when Add_Deduct is 1, feed
                        // the fringe sums; this test repeats in every case below.
                        if ((clcTyp == 2) || ((Add_Deduct == 1) && (clcTyp == 4)))
                        {
                            SBen += dedrte * 1;
                            OBen += dedrte * 1;
                            PBen += dedrte * 1;
                        }
                        fctr = 1;
                        Ben_Rte_Add_Ebn(connection, Ded, Data[2].Str_Num_Val(), ref VacRte, ref PenRte, ref HltRte, ref OthRte, fctr);
                        break;
                    // Method 9 touches only the straight-time sum, and the benefit bucket grows
                    // only when Typ is 1.
                    case 9:
                        if ((clcTyp == 2) || ((Add_Deduct == 1) && (clcTyp == 4)))
                        {
                            SBen += dedrte * 1;
                        }
                        if ((Typ == 1))
                        {
                            fctr = 1;
                            Ben_Rte_Add_Ebn(connection, Ded, Data[2].Str_Num_Val(), ref VacRte, ref PenRte, ref HltRte, ref OthRte, fctr);
                        }
                        break;
                    // Method 12 touches only the overtime and premium sums, and the benefit bucket
                    // grows only for Typ 2 or 3, at factor 1.
                    case 12:
                        if ((clcTyp == 2) || ((Add_Deduct == 1) && (clcTyp == 4)))
                        {
                            OBen += dedrte * 1;
                            PBen += dedrte * 1;
                        }
                        if ((Typ == 2) || (Typ == 3))
                        {
                            fctr = 1;
                            Ben_Rte_Add_Ebn(connection, Ded, Data[2].Str_Num_Val(), ref VacRte, ref PenRte, ref HltRte, ref OthRte, fctr);
                        }
                        break;
                    // Method 13 weights overtime by 1.5 and premium by 2. The benefit factor is
                    // 1.5 for Typ 2 and 2 for Typ 3, and any other Typ adds no benefit.
                    case 13:
                        if ((clcTyp == 2) || ((Add_Deduct == 1) && (clcTyp == 4)))
                        {
                            OBen += dedrte * 1.5M;
                            PBen += dedrte * 2;
                        }
                        switch (Typ)
                        {
                            case 2:
                                fctr = 1.5M;
                                Ben_Rte_Add_Ebn(connection, Ded, Data[2].Str_Num_Val(), ref VacRte, ref PenRte, ref HltRte, ref OthRte, fctr);
                                break;
                            case 3:
                                fctr = 2;
                                Ben_Rte_Add_Ebn(connection, Ded, Data[2].Str_Num_Val(), ref VacRte, ref PenRte, ref HltRte, ref OthRte, fctr);
                                break;
                        }
                        break;
                    // Method 14 weights overtime and premium by 1.5. The benefit factor is 1 for
                    // Typ 1, 4, 5 and 6, and 1.5 for Typ 2 and 3.
                    case 14:
                        if ((clcTyp == 2) || ((Add_Deduct == 1) && (clcTyp == 4)))
                        {
                            SBen += dedrte * 1;
                            OBen += dedrte * 1.5M;
                            PBen += dedrte * 1.5M;
                        }
                        switch (Typ)
                        {
                            case 1:
                            case 4:
                            case 5:
                            case 6:
                                fctr = 1;
                                Ben_Rte_Add_Ebn(connection, Ded, Data[2].Str_Num_Val(), ref VacRte, ref PenRte, ref HltRte, ref OthRte, fctr);
                                break;
                            case 2:
                            case 3:
                                fctr = 1.5M;
                                Ben_Rte_Add_Ebn(connection, Ded, Data[2].Str_Num_Val(), ref VacRte, ref PenRte, ref HltRte, ref OthRte, fctr);
                                break;
                        }
                        break;
                    // Method 15 weights straight time by 1, overtime by 1.5 and premium by 2. For
                    // example, dedrte 2.00 with Typ 3 adds 2, 3 and 4 to SBen, OBen and PBen, and
                    // a factor of 2 adds 4.00 to the benefit bucket.
                    case 15:
                        if ((clcTyp == 2) || ((Add_Deduct == 1) && (clcTyp == 4)))
                        {
                            SBen += dedrte * 1;
                            OBen += dedrte * 1.5M;
                            PBen += dedrte * 2;
                        }
                        switch (Typ)
                        {
                            case 1:
                            case 4:
                            case 5:
                            case 6:
                                fctr = 1;
                                Ben_Rte_Add_Ebn(connection, Ded, Data[2].Str_Num_Val(), ref VacRte, ref PenRte, ref HltRte, ref OthRte, fctr);
                                break;
                            case 2:
                                fctr = 1.5M;
                                Ben_Rte_Add_Ebn(connection, Ded, Data[2].Str_Num_Val(), ref VacRte, ref PenRte, ref HltRte, ref OthRte, fctr);
                                break;
                            case 3:
                                fctr = 2;
                                Ben_Rte_Add_Ebn(connection, Ded, Data[2].Str_Num_Val(), ref VacRte, ref PenRte, ref HltRte, ref OthRte, fctr);
                                break;
                        }
                        break;
                    // Method 16 weights overtime and premium by 2. The benefit factor is 1 for Typ
                    // 1, 4, 5 and 6, and 2 for Typ 2 and 3.
                    case 16:
                        if ((clcTyp == 2) || ((Add_Deduct == 1) && (clcTyp == 4)))
                        {
                            SBen += dedrte * 1;
                            OBen += dedrte * 2;
                            PBen += dedrte * 2;
                        }
                        switch (Typ)
                        {
                            case 1:
                            case 4:
                            case 5:
                            case 6:
                                fctr = 1;
                                Ben_Rte_Add_Ebn(connection, Ded, Data[2].Str_Num_Val(), ref VacRte, ref PenRte, ref HltRte, ref OthRte, fctr);
                                break;
                            case 2:
                            case 3:
                                fctr = 2;
                                Ben_Rte_Add_Ebn(connection, Ded, Data[2].Str_Num_Val(), ref VacRte, ref PenRte, ref HltRte, ref OthRte, fctr);
                                break;
                        }
                        break;
                    // Method 19 weights all three sums by 1, but the benefit bucket grows only for
                    // Typ 1, 2 or 3.
                    case 19:
                        if ((clcTyp == 2) || ((Add_Deduct == 1) && (clcTyp == 4)))
                        {
                            SBen += dedrte * 1;
                            OBen += dedrte * 1;
                            PBen += dedrte * 1;
                        }
                        switch (Typ)
                        {
                            case 1:
                            case 2:
                            case 3:
                                fctr = 1;
                                Ben_Rte_Add_Ebn(connection, Ded, Data[2].Str_Num_Val(), ref VacRte, ref PenRte, ref HltRte, ref OthRte, fctr);
                                break;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// This function calculates totals within each ethnic and gender category and stores them in a variable called Ttl.
        /// </summary>
        private static void Minority_HrsTtl(string[] FldDta, decimal[] Ttl, ref string EmpNum)
        {
            bool Flg = false;
            // EmpNum is a running tab-terminated list of employees already counted; wrapping both
            // sides in tabs forces a whole-number match. For example, with EmpNum "101\t" and
            // employee "10", the search for "\t10\t" in "\t101\t" fails, so 10 is appended.
            // IndexOf plus one equals zero only when the text is not found.
            if ((("\t" + EmpNum).IndexOf("\t" + FldDta[7] + "\t") + 1) == 0)
            {
                EmpNum += FldDta[7] + "\t";
                // Flg makes each employee add to a head count once per list, while hours are added
                // on every row.
                Flg = true;
            }
            // Ttl layout: hours for ethnicity code e go to 2e-1 for males and 2e for females (1 to
            // 14), head counts to the same index plus 14 (15 to 28), and total male and female
            // hours to 29 and 30.
            int Gnd = (int)FldDta[11].Str_Num_Val();
            int Eth = (int)FldDta[9].Str_Num_Val();
            // Any gender code other than 1 is counted in the female columns.
            if (Gnd == 1) // Male
            {
                Ttl[29] += FldDta[4].Str_Num_Val();
            }
            else   // Female
            {
                Ttl[30] += FldDta[4].Str_Num_Val();
            }
            // An ethnicity code outside 1 to 7 still adds to the gender hour totals but to no
            // ethnicity column or head count.
            switch (Eth)
            {
                case 1: // Whites
                    if (Gnd == 1) // Male
                    {
                        Ttl[1] += FldDta[4].Str_Num_Val();
                        if (Flg)
                        {
                            Ttl[15] += 1;
                        }
                    }
                    else   // Female
                    {
                        Ttl[2] += FldDta[4].Str_Num_Val();
                        if (Flg)
                        {
                            Ttl[16] += 1;
                        }
                    }
                    break;
                case 2: // Black
                    if (Gnd == 1) // Male
                    {
                        Ttl[3] += FldDta[4].Str_Num_Val();
                        if (Flg)
                        {
                            Ttl[17] += 1;
                        }
                    }
                    else   // Female
                    {
                        Ttl[4] += FldDta[4].Str_Num_Val();
                        if (Flg)
                        {
                            Ttl[18] += 1;
                        }
                    }
                    break;
                case 3: // Hispanic
                    if (Gnd == 1) // Male
                    {
                        Ttl[5] += FldDta[4].Str_Num_Val();
                        if (Flg)
                        {
                            Ttl[19] += 1;
                        }
                    }
                    else   // Female
                    {
                        Ttl[6] += FldDta[4].Str_Num_Val();
                        if (Flg)
                        {
                            Ttl[20] += 1;
                        }
                    }
                    break;
                case 4: // Asian
                    if (Gnd == 1) // Male
                    {
                        Ttl[7] += FldDta[4].Str_Num_Val();
                        if (Flg)
                        {
                            Ttl[21] += 1;
                        }
                    }
                    else   // Female
                    {
                        Ttl[8] += FldDta[4].Str_Num_Val();
                        if (Flg)
                        {
                            Ttl[22] += 1;
                        }
                    }
                    break;
                case 5: // Amer Ind
                    if (Gnd == 1) // Male
                    {
                        Ttl[9] += FldDta[4].Str_Num_Val();
                        if (Flg)
                        {
                            Ttl[23] += 1;
                        }
                    }
                    else   // Female
                    {
                        Ttl[10] += FldDta[4].Str_Num_Val();
                        if (Flg)
                        {
                            Ttl[24] += 1;
                        }
                    }
                    break;
                case 6:
                    if (Gnd == 1) // Male
                    {
                        Ttl[11] += FldDta[4].Str_Num_Val();
                        if (Flg)
                        {
                            Ttl[25] += 1;
                        }
                    }
                    else   // Female
                    {
                        Ttl[12] += FldDta[4].Str_Num_Val();
                        if (Flg)
                        {
                            Ttl[26] += 1;
                        }
                    }
                    break;
                case 7:
                    if (Gnd == 1) // Male
                    {
                        Ttl[13] += FldDta[4].Str_Num_Val();
                        if (Flg)
                        {
                            Ttl[27] += 1;
                        }
                    }
                    else   // Female
                    {
                        Ttl[14] += FldDta[4].Str_Num_Val();
                        if (Flg)
                        {
                            Ttl[28] += 1;
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// This function proceduralizes the code to prints the totals of the month to date or year to date.
        /// It is used in the two locations of printing an individual employee and printing subtotals for a given trade.
        /// </summary>
        private static void Minority_TtlPrt(Connection connection, decimal[] Ttl, string[] St, decimal[] Gtl, decimal[,] Ptl, string WrkAbr, string[] RptLns, ref string RptHdr, ref string DtlTxt, ref int TxtHgt, ref string employeeNumberLine)
        {
            decimal All;
            // The percentages are computed only when there are hours, which avoids dividing by
            // zero; with no hours, Ttl[31] and Ttl[32] keep whatever they already held.
            if ((System.Math.Abs(Ttl[29] + Ttl[30])) > 0)
            {
                // Ttl[31] is the share of hours from ethnicity codes 2 through 6 (indices 3 to
                // 12), and Ttl[32] is the female share. For example, 30 male and 10 female hours,
                // 8 of them from those codes, give 20 and 25.
                Ttl[31] = ((100 * (Ttl[3] + Ttl[4] + Ttl[5] + Ttl[6] + Ttl[7] + Ttl[8] + Ttl[9] + Ttl[10] + Ttl[11] + Ttl[12])) / (Ttl[29] + Ttl[30]));
                Ttl[32] = ((100 * Ttl[30]) / (Ttl[29] + Ttl[30]));
            }
            // Every slot 1 to 32, including the two percentages, is added to the grand total Gtl
            // and to Ptl row 4. Row 2, 3 or 1 also gets it depending on whether the upper-cased
            // work class abbreviation contains "APP", else "TRN", else neither; "APP" is tested
            // first, so a name containing both goes to row 2.
            for (int i = 1; i <= 32; i++)
            {
                Gtl[i] += Ttl[i];
                Ptl[4, i] += Ttl[i];
                if (WrkAbr.ToUpper().IndexOf("APP") >= 0)
                {
                    Ptl[2, i] += Ttl[i];
                }
                else if (WrkAbr.ToUpper().IndexOf("TRN") >= 0)
                {
                    Ptl[3, i] += Ttl[i];
                }
                else
                {
                    Ptl[1, i] += Ttl[i];
                }
            }
            // The hour columns are listed in the field order passed to Rpt_Usg_Str below: males
            // first, then females, each in the same ethnicity order, then total hours and the two
            // percentages.
            St[2] = Ttl[5].Str_Fmt_Num();
            St[3] = Ttl[6].Str_Fmt_Num();
            St[4] = Ttl[1].Str_Fmt_Num();
            St[5] = Ttl[3].Str_Fmt_Num();
            St[6] = Ttl[11].Str_Fmt_Num();
            St[7] = Ttl[7].Str_Fmt_Num();
            St[8] = Ttl[9].Str_Fmt_Num();
            St[9] = Ttl[13].Str_Fmt_Num();
            St[10] = Ttl[2].Str_Fmt_Num();
            St[11] = Ttl[4].Str_Fmt_Num();
            St[12] = Ttl[12].Str_Fmt_Num();
            St[13] = Ttl[8].Str_Fmt_Num();
            St[14] = Ttl[10].Str_Fmt_Num();
            St[15] = Ttl[14].Str_Fmt_Num();
            St[16] = (Ttl[29] + Ttl[30]).Str_Fmt_Num();
            St[17] = Ttl[31].Str_Fmt_Num();
            St[18] = Ttl[32].Str_Fmt_Num();
            // Builds a tab-separated head count row in the same column order as the hour line,
            // starting with St[1], which the caller must already have set.
            employeeNumberLine += St[1] + "\t";
            employeeNumberLine += Ttl[19].Str_Fmt_Num() + "\t";
            employeeNumberLine += Ttl[20].Str_Fmt_Num() + "\t";
            employeeNumberLine += Ttl[15].Str_Fmt_Num() + "\t";
            employeeNumberLine += Ttl[17].Str_Fmt_Num() + "\t";
            employeeNumberLine += Ttl[25].Str_Fmt_Num() + "\t";
            employeeNumberLine += Ttl[21].Str_Fmt_Num() + "\t";
            employeeNumberLine += Ttl[23].Str_Fmt_Num() + "\t";
            employeeNumberLine += Ttl[27].Str_Fmt_Num() + "\t";
            employeeNumberLine += Ttl[16].Str_Fmt_Num() + "\t";
            employeeNumberLine += Ttl[18].Str_Fmt_Num() + "\t";
            employeeNumberLine += Ttl[26].Str_Fmt_Num() + "\t";
            employeeNumberLine += Ttl[22].Str_Fmt_Num() + "\t";
            employeeNumberLine += Ttl[24].Str_Fmt_Num() + "\t";
            employeeNumberLine += Ttl[28].Str_Fmt_Num() + "\t";
            // All sums the head counts of all fourteen columns and is the divisor for the two
            // percentages that end the row.
            All = Ttl[19] + Ttl[20] + Ttl[15] + Ttl[17] + Ttl[25] + Ttl[21] + Ttl[23] + Ttl[27] + Ttl[16] + Ttl[18] + Ttl[26] + Ttl[22] + Ttl[24] + Ttl[28];
            employeeNumberLine += All.Str_Fmt_Num() + "\t";
            if (All > 0)
            {
                // The first percentage counts employees of ethnicity codes 2 through 6 of both
                // genders and the second counts all female employees. For example, 2 and 3 out of
                // 10 give 20 and 30.
                employeeNumberLine += (100 * (Ttl[19] + Ttl[17] + Ttl[25] + Ttl[21] + Ttl[23] + Ttl[20] + Ttl[18] + Ttl[26] + Ttl[22] + Ttl[24]) / All).Str_Fmt_Num() + "\t";
                employeeNumberLine += (100 * (Ttl[20] + Ttl[16] + Ttl[18] + Ttl[26] + Ttl[22] + Ttl[24] + Ttl[28]) / All).Str_Fmt_Num() + GlobalValues.CrtLnf;
            }
            else
            {
                // With no head counts, both percentage columns are left empty but the row still
                // ends with the line terminator, so the column count matches.
                employeeNumberLine += "\t";
                employeeNumberLine += GlobalValues.CrtLnf;
            }
            ReportUtilities.Rpt_Wid_Orp(connection, "1,2,3,4", RptLns, RptHdr, ref DtlTxt, ref TxtHgt);
            ReportUtilities.Rpt_Usg_Str(connection, "tmcdln*paygrp,*mhsp,*fhsp,*mwht,*mblk,*mnho,*masn,*mnam,*m2rc,*fwht,*fblk,*fnho,*fasn,*fnam,*f2rc,*ttls,*minp,*femp", RptLns[1], St, ref DtlTxt, ref TxtHgt, ref RptHdr);
        }

        /// <summary>
        /// This function is used to look up by trade the month to date and year to date total dollars deducted for a given
        /// benefit that is calculated on the certified payroll.
        /// </summary>
        private static void SchDed(ref int fnd, decimal[,] DedAmt, decimal Clc)
        {
            // Returns the first row index in 1 through the upper bound of the first dimension
            // whose column 0 equals Clc, or 0 when none matches; row 0 is never searched, so 0 can
            // mean not found. For example, if DedAmt[3,0] equals Clc and rows 1 and 2 do not, fnd
            // becomes 3.
            fnd = 0;
            for (int i = 1; i <= DedAmt.GetUpperBound(0); i++)
            {
                if (Clc == DedAmt[i, 0])
                {
                    fnd = i;
                    return;
                }
            }
        }
    }
}
