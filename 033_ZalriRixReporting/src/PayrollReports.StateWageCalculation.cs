/*
 * Sums one employee's state wage and tax figures for a quarter, a period range or a check-date
 * range, reading posted checks and their calculation lines from the payroll tables. Ste_Wge walks
 * the query rows grouped by check record number. For checks inside the requested window, it sorts
 * each calc through its payded settings into per-check wages, taxes and Canadian contributions,
 * and adds these to the state totals only when the check has a nonzero amount among them. Checks
 * of earlier quarters in the same state only build an SUI and SDI wage history. After the walk,
 * that history caps the SUI and SDI wages against SuiMax and SdiMax, and an optional tab-separated
 * listing of included checks is written to RcdLst.
 */
using System;
using System.Collections.Generic;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.FileUtilities;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using ZalriRix.DateUtilities;
using NorveTor.SQL;


namespace ZalriRix.Reporting
{
    public partial class PayrollReports
    {
        /// <summary>
        /// Gather state wage data from payroll records for generation of state tax returns and W-2s.
        /// </summary>
        /// <remarks>
        /// New Parameters:
        /// <para>
        /// 
        /// useTaxableGross           - true if W-2 Box 1 should be reduced by the "Taxable in Gross" deductions (Canada).
        /// ehtCalcRecnum             - RECNUM of employer-paid "EHT" pay calculation for the province of interest.
        /// ehtDeduction              - EHT for Canada (Ontario)
        /// payrollYear               - Fiscal year of data to include in report
        /// isRunningPriorYear        - false if running fiscal current year; true if running prior years
        /// 
        /// </para>
        /// </remarks>
        public static void Ste_Wge(Connection connection,
            decimal Emp,          // I - record number of employee
            String Mo1,           // I - reporting month 1 ending date as string (if any)
            String Mo2,           // I - reporting month 2 ending date as string (if any)
            String Mo3,           // I - reporting month 3 ending date as string (if any)
            ref int Mn1,          // O - month1 Eff 
            ref int Mn2,          // O - month2 Eff
            ref int Mn3,          // O - month3 Eff
            int Qtr,              // I - quarter number (0 for year)
            String FstPrd,        // I - first period to process in report ("" for any)
            ref String LstPrd,    // I/O - last period to process in report ("" for any)
            String FstDte,        // I - first pay date to process in report ("" for any)
            ref String LstDte,    // I/O - last pay date to process in report ("" for any)
            String Txs,           // I - state to process ("" for any)
            ref decimal SteWge,   // O Wages
            ref decimal SteTax,   // O Taxes 
            ref decimal SteSui,   // O Unemployment Insurance
            ref decimal SteSur,   // O   Surcharge
            ref decimal SteSdi,   // O Disability Insurance
            ref decimal SteSuw,   // O SUI wages
            ref decimal SteSdw,   // O SDI wages
            decimal SuiMax,       // I SUI limit
            decimal SdiMax,       // I SDI limit
            ref decimal SuiTwg,   // O SUI taxable wages
            string RcdLst,        // I File the records are listed to ("" for none)
            ref int WksWrk,       // O Weeks worked
            ref decimal provinceEmployeeEI,   // O Total employee Provincial EI
            ref decimal provinceEmployerEI,   // O Employer match for Provincial EI
            ref decimal employeePPIP, // O Total employee PPIP
            ref decimal employerPPIP, // O Employer match PPIP
            ref decimal employeeQPP,  // O Total employee QPP
            ref decimal employerQPP,  // O Employer match
            bool useTaxableGross,     // I true if W-2 Box 1 should be reduced by Taxable in Gross deductions.
            int ehtCalcRecnum,        // I Canada (Ontario) EHT calculation RECNUM
            ref decimal ehtDeduction, // O Canada (Ontario) EHT
            int payrollYear,          // I Payroll year
            bool isRunningPriorYear   // I false if running fiscal current year; true if running prior years
            )
        {
            //variables declaration
            decimal Wks_No1 = 0;      // SUI wages of earlier quarters
            // Wks_No1 above and Wks_No2 collect SUI and SDI wages of checks in earlier quarters of
            // the target state; they grow only when Qtr > 0 and are used at the end to cap SteSuw
            // and SteSdw.
            decimal Wks_No2 = 0;      // SDI wages of earlier quarters
            // cls holds the tab-separated payded settings of one calc; each Str_Nxt_Str call takes
            // the next field off its front, so the order of the reads must match the field list
            // passed to GetField.
            string cls = string.Empty;
            string tmpStr;
            // These receive, in order, the taxtyp, clctyp, clcmth, stetax, steunp and stedsb
            // fields of the current calc's payded record.
            int div_typ, div_cat, div_mth, div_tax, div_unp, div_dsb;
            // Kil_rec is the payrec record number of the check being processed; Kil_amtec is the
            // record number of the row just read, and the inner loops run while the two match.
            decimal Kil_rec, Kil_amtec;
            string Kil_txs, Kil_pdrec, Kil_pklrec, Kil_pchrec, Wks_Md1, Wks_Md2;
            // Kil_qtr and Kil_hit use -1 for a match and 0 for a miss, so a bitwise AND of the two
            // is nonzero only when both match.
            int Kil_qtr, Kil_hit, Rec_qtr;
            // Per-check accumulators: wage and gross for the target state, SUI and SDI wages,
            // tax-matched wage and gross (div_txwge, div_txgrs), other-state wage and gross
            // (div_othwge, div_othgrs), taxes, and the Canadian QPP, EI and PPIP amounts.
            decimal div_stewge, div_stegrs, div_suiwge, div_sdiwge;
            decimal div_stetax, div_stesui, div_stesur, div_stesdi;
            decimal div_txwge, div_txgrs, div_othwge, div_othgrs;
            decimal div_eeqpp, div_erqpp, div_eeei, div_erei, div_eeppip, div_erppip;

            bool inArray;
            // rcdFls holds the query result; FldLst is its list of rows, each a single string that
            // ConvertToStringArray splits into fields.
            RowData rcdFls = null;
            List<string> FldLst;

            GenWriter LstHdl = null;

            // The listing writer exists only when RcdLst names a file; every later write is
            // guarded by the same RcdLst test.
            if (RcdLst != "")
            {
                LstHdl = new GenWriter(RcdLst);
            }

            // A single-value range: when only the first period is given, the last is set to it,
            // and because LstPrd is passed by ref the caller sees the change. The date range below
            // follows the same rule.
            if (FstPrd != "" && LstPrd == "")
            {
                LstPrd = FstPrd;
            }

            if (FstDte != "" && LstDte == "")
            {
                LstDte = FstDte;
            }

            // All ref outputs are reset, so the method returns fresh totals rather than adding to
            // what the caller passed in.
            WksWrk = 0;

            SteTax = 0;

            SteWge = 0;
            SteSui = 0;
            SteSdi = 0;

            SteSur = 0;
            SteSdw = 0;
            SteSuw = 0;
            SuiTwg = 0;
            provinceEmployeeEI = 0;  // Canada only
            provinceEmployerEI = 0;  // Canada only
            employeePPIP = 0;        // Canada only
            employerPPIP = 0;        // Canada only
            employeeQPP = 0;         // Canada only
            employerQPP = 0;         // Canada only
            ehtDeduction = 0;        // Canada only (Ontario)
            // Mn1 to Mn3 stay 0 unless an in-quarter check's pay period spans the matching month
            // date, in which case they become -1.
            Mn1 = 0;
            Mn2 = 0;
            Mn3 = 0;

            // The employee's SUI states are used only by the WA sick-wage adjustments further
            // down.
            var suistates = GetSuiStatesForEmployee(connection, Emp, isRunningPriorYear, payrollYear);

            // With payrollYear > 0, the query keeps only checks dated on or after January 1 of
            // that year and before January 1 of the next, using #-delimited date literals; for
            // year N the bounds are #01/01/N# and #01/01/N+1#.
            var snapshot_condition = string.Empty;
            if (payrollYear > 0)
            {
                snapshot_condition = " And payrec.chkdte >= #01/01/" + payrollYear.ToString() + "# And payrec.chkdte < #01/01/" + (payrollYear + 1).ToString() + "#";
            }

            // The selected fields are read back from position 1 on: [1] recnum, [2] grspay, [3]
            // taxste, [4] payprd, [5] chkdte, [6] chknum, [7] qtrnum, [8] strprd, [9] clcnum, [10]
            // amount, [11] stewge, [12] stegrs, [13] paytyp; the 14-element qry_cap matches that
            // layout.
            string qry_flds = "payrec.recnum,payrec.grspay,payrec.taxste,payrec.payprd,payrec.chkdte,payrec.chknum," +
                              "payrec.qtrnum,payrec.strprd,tmcddd.clcnum,tmcddd.amount,tmcddd.stewge,tmcddd.stegrs,payrec.paytyp";

            // One row per check calc line, for checks of status 2 or 3 other than pay type 5;
            // ordering by payrec.recnum keeps each check's rows together, which the inner loops
            // rely on to treat consecutive rows with the same recnum as one check.
            var sql = "Select " + qry_flds +
                      " From payrec,tmcddd,payrec Left Join tmcddd On payrec.recnum = tmcddd.recnum Where payrec.paytyp <> 5 " +
                      "And (payrec.status = 2 or payrec.status = 3) And payrec.empnum = " + Emp.ToString() + 
                      snapshot_condition + " Order By payrec.recnum";

            var qry_cap = new string[14];
            rcdFls = MiddleMan_Extensions.ReadData(connection, sql);
            FldLst = rcdFls.GetFieldData();

            if (FldLst.Count > 0)
            {
                int ii = 0;
                // ii is advanced inside each branch rather than at the loop foot: the two inner
                // loops consume every row of a check, while the skip branches step over a single
                // row.
                while (ii < FldLst.Count)
                {
                    // Each pass starts on the first row not yet consumed; the inner loops may
                    // already have converted it, and converting it again gives the same fields.
                    qry_cap = MBString.ConvertToStringArray(FldLst[ii]);

                    // Kil_txs is the check's tax state cut to at most two characters; a shorter
                    // value is used as it is.
                    Kil_txs = qry_cap[3].Substring(0, Math.Min(qry_cap[3].Length, 2));

                    var paytyp = (int)MBString.Str_Num_Val(qry_cap[13]);
                    // NJ checks of pay type 6 are left out entirely; since taxste and paytyp come
                    // from payrec, each row of such a check meets this test and is skipped one at
                    // a time.
                    if (Kil_txs.ToUpper() == "NJ" && paytyp == 6)
                    {
                        ii++;
                        continue;
                    }

                    // The check's wage, gross, SUI wage and SDI wage all start at its gross pay;
                    // the calc lines then add to or subtract from this base.
                    Kil_rec = MBString.Str_Num_Val(qry_cap[1]);
                    div_stewge = MBString.Str_Num_Val(qry_cap[2]);
                    div_stegrs = MBString.Str_Num_Val(qry_cap[2]);
                    div_suiwge = MBString.Str_Num_Val(qry_cap[2]);
                    div_sdiwge = MBString.Str_Num_Val(qry_cap[2]);
                    // Pay period end, check date and check number are kept as strings for the
                    // range tests, the week count and the listing.
                    Kil_pdrec = qry_cap[4];
                    Kil_pklrec = qry_cap[5];
                    Kil_pchrec = qry_cap[6];
                    Rec_qtr = (int)MBString.Str_Num_Val(qry_cap[7]);

                    Kil_qtr = 0;
                    Kil_hit = 0;

                    // In quarter mode only the record's quarter number counts, and the period and
                    // date ranges are ignored.
                    if (Qtr > 0)
                    {
                        if (Qtr == Rec_qtr)
                        {
                            Kil_qtr = -1;
                            Kil_hit = -1;
                        }
                    }
                    else
                    {
                        // Outside quarter mode, a range test applies only when both bounds are set
                        // (numeric value above 0); an unset bound leaves the flag at match. The
                        // period test uses the pay period end and the date test the check date,
                        // both inclusive at each end.
                        if ((MBString.Str_Num_Val(FstPrd) > 0) && (MBString.Str_Num_Val(LstPrd) > 0))
                        {
                            if ((MBDate.Parse(Kil_pdrec) >= MBDate.Parse(FstPrd)) && (MBDate.Parse(Kil_pdrec) <= MBDate.Parse(LstPrd)))
                            {
                                Kil_qtr = -1;
                            }
                        }
                        else
                        {
                            Kil_qtr = -1;
                        }

                        if ((MBString.Str_Num_Val(FstDte) > 0) && (MBString.Str_Num_Val(LstDte) > 0))
                        {
                            if ((MBDate.Parse(Kil_pklrec) >= MBDate.Parse(FstDte)) && (MBDate.Parse(Kil_pklrec) <= MBDate.Parse(LstDte)))
                            {
                                Kil_hit = -1;
                            }
                        }
                        else
                        {
                            Kil_hit = -1;
                        }
                    }


                    // Both flags are -1 only for a check inside the requested window, so the AND
                    // selects it; if either is 0 the result is 0, and control goes to the
                    // earlier-quarter or skip branches.
                    if ((Kil_hit & Kil_qtr) != 0)
                    {
                        // Weeks worked and month flags are gathered only in quarter mode.
                        if (Qtr > 0)
                        {
                            Wks_Md1 = qry_cap[8];
                            Wks_Md2 = Kil_pdrec;
                            // Weeks on a check run from its period start (strprd) to its period
                            // end, counted as whole weeks plus one; a 13-day span gives
                            // floor(13/7) + 1 = 2, and a same-day period gives 1.
                            WksWrk = WksWrk + (int)Math.Floor((MBDate.Date2Num(Wks_Md2) - MBDate.Date2Num(Wks_Md1)) / 7d) + 1;

                            // Mn1 becomes -1 once some in-quarter check's period, start to end
                            // inclusive, contains the Mo1 date; a blank Mo1 or blank period dates
                            // leave it alone. Mn2 and Mn3 apply the same rule to Mo2 and Mo3.
                            if (Mn1 == 0 && (MBString.Str_Num_Val(Mo1) > 0) && (MBString.Str_Num_Val(Wks_Md1) > 0) && (MBString.Str_Num_Val(Wks_Md2) > 0) && (MBDate.Date2Num(Wks_Md1) <= MBDate.Date2Num(Mo1)) && (MBDate.Date2Num(Wks_Md2) >= MBDate.Date2Num(Mo1)))
                            {
                                Mn1 = -1;
                            }

                            if (Mn2 == 0 && (MBString.Str_Num_Val(Mo2) > 0) && (MBString.Str_Num_Val(Wks_Md1) > 0) && (MBString.Str_Num_Val(Wks_Md2) > 0) && (MBDate.Date2Num(Wks_Md1) <= MBDate.Date2Num(Mo2)) && (MBDate.Date2Num(Wks_Md2) >= MBDate.Date2Num(Mo2)))
                            {
                                Mn2 = -1;
                            }

                            if (Mn3 == 0 && (MBString.Str_Num_Val(Mo3) > 0) && (MBString.Str_Num_Val(Wks_Md1) > 0) && (MBString.Str_Num_Val(Wks_Md2) > 0) && (MBDate.Date2Num(Wks_Md1) <= MBDate.Date2Num(Mo3)) && (MBDate.Date2Num(Wks_Md2) >= MBDate.Date2Num(Mo3)))
                            {
                                Mn3 = -1;
                            }
                        }

                        // Now record the data of the check
                        div_othwge = 0;
                        div_txwge = 0;
                        div_txgrs = 0;
                        div_othgrs = 0;
                        div_stesdi = 0;
                        div_stesui = 0;
                        div_stesur = 0;
                        div_stetax = 0;
                        div_eeqpp = 0;
                        div_erqpp = 0;
                        div_eeei = 0;
                        div_erei = 0;
                        div_eeppip = 0;
                        div_erppip = 0;

                        // Kil_amtec starts equal to Kil_rec, so the loop body runs at least once,
                        // on the row already in qry_cap.
                        Kil_amtec = Kil_rec;

                        while (Kil_amtec == Kil_rec)
                        {
                            // A calc number with no payded record adds nothing to the check, but
                            // its row is still consumed below.
                            var clcnum = MBString.Str_Num_Val(qry_cap[9]);
                            if ( MiddleMan.RecordExists(connection, "payded", clcnum.ToString(), "recnum"))
                            {
                                cls = string.Empty;
                                // For a prior-year run the calc settings come from that year's
                                // snapshot first; an empty answer, or a current-year run, falls
                                // back to the live payded record.
                                if (isRunningPriorYear)
                                {
                                    cls = MiddleMan.GetField_FromSnapShot(connection, "payded", "taxtyp,clctyp,clcmth,stetax,steunp,stedsb,taxste,fedtax", clcnum.ToString(), "recnum", payrollYear);
                                }
                                if (cls.Length == 0)
                                {
                                    cls = MiddleMan.GetField(connection, "payded", "taxtyp,clctyp,clcmth,stetax,steunp,stedsb,taxste,fedtax", clcnum.ToString(), "recnum");
                                }
                                div_typ = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref cls, "\t"));
                                div_cat = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref cls, "\t"));
                                div_mth = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref cls, "\t"));

                                div_tax = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref cls, "\t"));
                                div_unp = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref cls, "\t"));
                                div_dsb = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref cls, "\t"));

                                // tmpStr is the calc's own tax state (taxste), compared below with
                                // Txs to decide whether amounts belong to the target state.
                                tmpStr = MBString.Str_Nxt_Str(1, ref cls, "\t");

                                // In the Canadian build div_tax is replaced with the fedtax field,
                                // so the taxable tests in the default case follow fedtax instead
                                // of stetax.
                                if (GlobalValues.IsCanadaVersion)
                                {
                                    div_tax = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref cls, "\t"));

                                    // EHT is added straight to the ehtDeduction output, before the
                                    // check-level inArray test, when this calc is the given EHT
                                    // calc and its province is Txs or Txs is empty; an
                                    // ehtCalcRecnum of 0 or less disables it.
                                    if (ehtCalcRecnum > 0 && (int)clcnum == ehtCalcRecnum)
                                    {
                                        if ((tmpStr == Txs) || (Txs == ""))
                                        {
                                            ehtDeduction += MBString.Str_Num_Val(qry_cap[10]);
                                        }
                                    }
                                }

                                // The switch keys on taxtyp: the listed cases collect tax or
                                // contribution amounts, and every other type falls to the default,
                                // which adjusts the wage bases by category.
                                switch (div_typ)
                                {
                                    // Provincial EI counts when the calc has no province and the
                                    // target is not QC, or when both are QC; a QC calc is ignored
                                    // for other targets, and a blank one for QC.
                                    case 2:
                                        {
                                            /* Provincial EI, employee */
                                            if ((tmpStr == "" && Txs != "QC") || (Txs == "QC" && tmpStr == "QC"))
                                            {
                                                div_eeei += MBString.Str_Num_Val(qry_cap[10]);
                                            }
                                            break;
                                        }
                                    case 4:
                                        {
                                            /* Provincial EI, employer */
                                            if ((tmpStr == "" && Txs != "QC") || (Txs == "QC" && tmpStr == "QC"))
                                            {
                                                div_erei += MBString.Str_Num_Val(qry_cap[10]);
                                            }
                                            break;
                                        }
                                    // PPIP amounts are taken whatever the state of the calc or the
                                    // target.
                                    case 12:
                                        {
                                            div_eeppip += MBString.Str_Num_Val(qry_cap[10]);
                                            break;
                                        }
                                    case 13:
                                        {
                                            div_erppip += MBString.Str_Num_Val(qry_cap[10]);
                                            break;
                                        }
                                    case 7:
                                        {
                                            /* State income tax */
                                            if (GlobalValues.IsCanadaVersion || div_mth == 17)
                                            {
                                                // Type 7 counts only in the Canadian build or for
                                                // calc method 17. A calc for the target state feeds
                                                // the tax-matched wage and gross from the line's
                                                // stewge and stegrs, plus the tax amount; a calc for
                                                // another state feeds the other-state wage and gross
                                                // the same way.
                                                if (tmpStr == Txs || Txs == "")
                                                {
                                                    div_txwge += MBString.Str_Num_Val(qry_cap[11]);

                                                    // Gross falls back to stewge when stegrs is 0: a
                                                    // line with stewge 500 and stegrs 0 adds 500 to both
                                                    // wage and gross, while stegrs 550 adds 550 to
                                                    // gross.
                                                    if (MBString.Str_Num_Val(qry_cap[12]) == 0)
                                                    {
                                                        div_txgrs += MBString.Str_Num_Val(qry_cap[11]);
                                                    }
                                                    else
                                                    {
                                                        div_txgrs += MBString.Str_Num_Val(qry_cap[12]);
                                                    }
                                                    div_stetax += MBString.Str_Num_Val(qry_cap[10]);
                                                }
                                                else
                                                {
                                                    div_othwge += MBString.Str_Num_Val(qry_cap[11]);
                                                    if (MBString.Str_Num_Val(qry_cap[12]) == 0)
                                                    {
                                                        div_othgrs += MBString.Str_Num_Val(qry_cap[11]);
                                                    }
                                                    else
                                                    {
                                                        div_othgrs += MBString.Str_Num_Val(qry_cap[12]);
                                                    }
                                                }
                                            }
                                            break;
                                        }
                                    case 8:
                                        {
                                            if (tmpStr == Txs || Txs == "")
                                            {
                                                // Type 8 adds to state SUI only for the target state
                                                // but adds to employee QPP for any state; the US
                                                // listing shows the SUI figure and the Canadian one
                                                // the QPP figure. Types 9 and 10 below follow the
                                                // same pattern for surcharge and employer QPP, and
                                                // for SDI.
                                                div_stesui += MBString.Str_Num_Val(qry_cap[10]);
                                            }
                                            div_eeqpp += MBString.Str_Num_Val(qry_cap[10]);
                                            break;
                                        }
                                    case 9:
                                        {
                                            if (tmpStr == Txs || Txs == "")
                                            {
                                                div_stesur += MBString.Str_Num_Val(qry_cap[10]);
                                            }
                                            div_erqpp += MBString.Str_Num_Val(qry_cap[10]);
                                            break;
                                        }
                                    case 10:
                                        {
                                            if (tmpStr == Txs || Txs == "")
                                            {
                                                div_stesdi += MBString.Str_Num_Val(qry_cap[10]);
                                            }
                                            break;
                                        }
                                    default:
                                        {
                                            // Category 1 calcs are deductions: one not subject to
                                            // state tax, SUI or SDI (flag 0) lowers the matching
                                            // base. In the Canadian build this happens only with
                                            // useTaxableGross; otherwise deductions leave the
                                            // bases at gross pay.
                                            if (div_cat == 1)
                                            {
                                                /* Deduction types */
                                                if (!GlobalValues.IsCanadaVersion || useTaxableGross)
                                                {
                                                    if (div_tax == 0)
                                                    {
                                                        div_stewge -= MBString.Str_Num_Val(qry_cap[10]);
                                                    }
                                                    if (div_unp == 0)
                                                    {
                                                        div_suiwge -= MBString.Str_Num_Val(qry_cap[10]);
                                                    }
                                                    if (div_dsb == 0)
                                                    {
                                                        div_sdiwge -= MBString.Str_Num_Val(qry_cap[10]);
                                                    }
                                                }
                                            }
                                            else if (div_cat >= 2 && div_cat <= 4)
                                            {
                                                /* Pay types */
                                                if (div_tax == 1 || div_unp == 1 || div_dsb == 1)
                                                {
                                                    div_stegrs += MBString.Str_Num_Val(qry_cap[10]);
                                                }
                                                // Categories 2 to 4 are pay types: each flag of 1
                                                // adds the amount to the matching base, and gross
                                                // grows once if any flag is 1. For example, a 200
                                                // item with stetax 1, steunp 1 and stedsb 0 adds 200
                                                // to state wages, SUI wages and gross, but not to
                                                // SDI wages.
                                                if (div_tax == 1)
                                                {
                                                    div_stewge += MBString.Str_Num_Val(qry_cap[10]);
                                                }
                                                if (div_unp == 1)
                                                {
                                                    div_suiwge += MBString.Str_Num_Val(qry_cap[10]);
                                                }
                                                if (div_dsb == 1)
                                                {
                                                    div_sdiwge += MBString.Str_Num_Val(qry_cap[10]);
                                                }
                                            }
                                            break;
                                        }
                                }
                            }

                            // Advance to the next row. A different recnum, or the end of the list
                            // marked by -1, ends the check and leaves ii on the next check's first
                            // row for the outer loop.
                            ii++;
                            if (ii < FldLst.Count)
                            {
                                qry_cap = MBString.ConvertToStringArray(FldLst[ii]);
                                Kil_amtec = MBString.Str_Num_Val(qry_cap[1]);
                            }
                            else
                            {
                                Kil_amtec = -1;
                            }
                        }

                        /* Subtract sick wages that are treated as taxable for Federal but exempt from SUI */
                        if (Txs == "WA" && suistates.Contains("WA"))
                        {
                            // Sick wages are looked up by the check's record number and taken off
                            // this check's SUI wages only.
                            decimal wasick = GetSickWages(connection, Kil_rec);
                            div_suiwge -= wasick;
                        }

                        // With no target state, the wages keep their calc-based values, and
                        // SteSuw, SuiTwg and SteSdw are never added to.
                        if (Txs != "")
                        {
                            // For a check in the target state, its SUI and SDI wages count before
                            // the inArray test, so they are included even when the check has no
                            // state wage or tax.
                            if (Kil_txs == Txs)
                            {
                                SteSuw = SteSuw + div_suiwge;	/* SUI wages */

                                // SuiTwg gets the same amount as SteSuw but is not limited by the
                                // SuiMax cap at the end.
                                SuiTwg = SuiTwg + div_suiwge;   /* SUI taxable wages */

                                SteSdw = SteSdw + div_sdiwge;	/* SDI wages */

                                // Wages taxed by other states come off this state's wages unless
                                // the check state is KY or Payroll says out-of-state wages stay
                                // subject to home-state withholding for this pair of states; gross
                                // follows the same rule below.
                                if (Kil_txs != "KY" && !Payroll.IsOutOfStateWagesSubjectToHomeStateWithholding(connection, Kil_txs, Txs))
                                {
                                    div_stewge -= div_othwge;
                                }

                                // When other-state wages were involved, anything at or below 0.01
                                // becomes 0, so tiny or negative remainders of the subtraction are
                                // dropped; for example, 1000 - 999.995 = 0.005 gives 0.
                                if (div_othwge != 0 && div_stewge <= 0.01M)
                                {
                                    div_stewge = 0;
                                }

                                if (Kil_txs != "KY" && !Payroll.IsOutOfStateWagesSubjectToHomeStateWithholding(connection, Kil_txs, Txs))
                                {
                                    div_stegrs -= div_othgrs;
                                }

                                if (div_othgrs != 0 && div_stegrs <= 0.01M)
                                {
                                    div_stegrs = 0;
                                }
                            }
                            else if ((div_stewge > 0 && div_txwge < div_stewge) || (div_stewge < 0 && div_txwge > div_stewge))
                            {
                                /* out-of-state wages */
                                div_stewge = div_txwge;
                                // For a check whose state differs from Txs, wage and gross are cut
                                // to the tax-matched figures when div_txwge lies below a positive
                                // state wage or above a negative one; for example, a state wage of
                                // 1000 with div_txwge 400 yields 400.
                                div_stegrs = div_txgrs;
                            }
                        }

                        // inArray decides whether the check adds to the totals and the listing:
                        // the Canadian build looks at wage, tax, QPP, EI and PPIP, and the US
                        // build at wage, tax, SUI, surcharge and SDI.
                        inArray = false;

                        if (GlobalValues.IsCanadaVersion)
                        {
                            if (div_stewge != 0 || div_stetax != 0 || div_eeqpp != 0 || div_erqpp != 0 || div_eeei != 0 || div_erei != 0 || div_eeppip != 0 || div_erppip != 0)
                            {
                                inArray = true;
                            }
                        }
                        else
                        {
                            if (div_stewge != 0 || div_stetax != 0 || div_stesui != 0 || div_stesur != 0 || div_stesdi != 0)
                            {
                                inArray = true;
                            }
                        }

                        if (inArray)
                        {
                            // Both builds add all eleven totals, including those their inArray
                            // test does not look at.
                            SteWge = SteWge + div_stewge;
                            SteTax = SteTax + div_stetax;
                            SteSui = SteSui + div_stesui;
                            SteSur = SteSur + div_stesur;
                            SteSdi = SteSdi + div_stesdi;
                            employeeQPP = employeeQPP + div_eeqpp;
                            employerQPP = employerQPP + div_erqpp;
                            provinceEmployeeEI = provinceEmployeeEI + div_eeei;
                            provinceEmployerEI = provinceEmployerEI + div_erei;
                            employeePPIP = employeePPIP + div_eeppip;
                            employerPPIP = employerPPIP + div_erppip;

                            // Each listing line holds the check record number, check number and
                            // check date, then the check's amounts formatted with Str_Fmt_Num(…,
                            // 0), tab separated; the Canadian build lists EI, QPP and PPIP where
                            // the US build lists SUI, surcharge and SDI.
                            if (RcdLst != "")
                            {
                                if (GlobalValues.IsCanadaVersion)
                                {
                                    LstHdl.WriteLine(Kil_rec.ToString() + "\t" + Kil_pchrec + "\t" + Kil_pklrec + "\t" +
                                        MBString.Str_Fmt_Num(div_stewge, 0) + "\t" +
                                        MBString.Str_Fmt_Num(div_stetax, 0) + "\t" +
                                        MBString.Str_Fmt_Num(div_eeei, 0) + "\t" +
                                        MBString.Str_Fmt_Num(div_erei, 0) + "\t" +
                                        MBString.Str_Fmt_Num(div_eeqpp, 0) + "\t" +
                                        MBString.Str_Fmt_Num(div_erqpp, 0) + "\t" +
                                        MBString.Str_Fmt_Num(div_eeppip, 0) + "\t" +
                                        MBString.Str_Fmt_Num(div_erppip, 0));
                                }
                                else
                                {
                                    LstHdl.WriteLine(Kil_rec.ToString() + "\t" + Kil_pchrec + "\t" + Kil_pklrec + "\t" +
                                        MBString.Str_Fmt_Num(div_stewge, 0) + "\t" +
                                        MBString.Str_Fmt_Num(div_stetax, 0) + "\t" +
                                        MBString.Str_Fmt_Num(div_stesui, 0) + "\t" +
                                        MBString.Str_Fmt_Num(div_stesur, 0) + "\t" +
                                        MBString.Str_Fmt_Num(div_stesdi, 0));
                                }
                            }
                        }
                    }
                    else if ((Qtr > 0 && Rec_qtr < Qtr) && (Kil_txs == Txs))
                    {
                        // A check of an earlier quarter in the target state only builds the SUI
                        // and SDI history. div_suiwge and div_sdiwge still hold this check's gross
                        // pay from the seeding above, and each calc then adjusts the history
                        // directly. With an empty Txs, only checks whose tax state is also empty
                        // get here.
                        Wks_No1 = Wks_No1 + div_suiwge;
                        Wks_No2 = Wks_No2 + div_sdiwge;

                        Kil_amtec = Kil_rec;

                        while (Kil_amtec == Kil_rec)
                        {
                            var clcnum = MBString.Str_Num_Val(qry_cap[9]);

                            if (MiddleMan.RecordExists(connection, "payded", clcnum.ToString(), "recnum"))
                            {
                                cls = string.Empty;
                                if (isRunningPriorYear)
                                {
                                    // Only the four fields read below are fetched, with the same
                                    // snapshot-then-live fallback.
                                    cls = MiddleMan.GetField_FromSnapShot(connection, "payded", "taxtyp,clctyp,steunp,stedsb", clcnum.ToString(), "recnum", payrollYear);
                                }
                                if (cls.Length == 0)
                                {
                                    cls = MiddleMan.GetField(connection, "payded", "taxtyp,clctyp,steunp,stedsb", clcnum.ToString(), "recnum");
                                }
                                div_typ = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref cls, "\t"));
                                div_cat = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref cls, "\t"));
                                div_unp = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref cls, "\t"));
                                div_dsb = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref cls, "\t"));

                                // The history moves by the same flag rules as in the in-window
                                // branch, but without the Canadian useTaxableGross condition.
                                if (div_cat == 1)
                                {
                                    /* Deduction types */
                                    if (div_unp == 0)
                                    {
                                        Wks_No1 = Wks_No1 - MBString.Str_Num_Val(qry_cap[10]);
                                    }
                                    if (div_dsb == 0)
                                    {
                                        Wks_No2 = Wks_No2 - MBString.Str_Num_Val(qry_cap[10]);
                                    }
                                }
                                else if (div_cat >= 2 && div_cat <= 4)
                                {
                                    /* Pay types */
                                    if (div_unp == 1)
                                    {
                                        Wks_No1 = Wks_No1 + MBString.Str_Num_Val(qry_cap[10]);
                                    }
                                    if (div_dsb == 1)
                                    {
                                        Wks_No2 = Wks_No2 + MBString.Str_Num_Val(qry_cap[10]);
                                    }
                                }
                            }

                            // Same row advance as in the in-window loop.
                            ii++;
                            if (ii < FldLst.Count)
                            {
                                qry_cap = MBString.ConvertToStringArray(FldLst[ii]);
                                Kil_amtec = MBString.Str_Num_Val(qry_cap[1]);
                            }
                            else
                            {
                                Kil_amtec = -1;
                            }
                        }

                        /* Subtract sick wages that are treated as taxable for Federal but exempt from SUI */
                        if (Txs == "WA" && suistates.Contains("WA"))
                        {
                            // The WA sick-wage deduction also comes off the earlier-quarter SUI
                            // history.
                            var wasick = GetSickWages(connection, Kil_rec);
                            Wks_No1 -= wasick;
                        }
                    }
                    else
                    {
                        /* step over non-target data */
                        ii++;
                        // Only one row is stepped over; further rows of the same check come back
                        // through the outer loop and fail the same tests, since every field tested
                        // comes from payrec.
                        if (ii < FldLst.Count)
                        {
                            qry_cap = MBString.ConvertToStringArray(FldLst[ii]);
                        }
                    }
                }
            }

            // SUI cap: current-window SUI wages may not push the total past SuiMax. With SuiMax
            // 7000, earlier quarters 5000 and current 4000, SteSuw becomes 2000; earlier quarters
            // of 8000 would give -1000, clamped to 0. SuiMax 0 means no cap, and outside quarter
            // mode the history is 0, so SteSuw alone is capped.
            if (SuiMax > 0)
            {
                if (SteSuw + Wks_No1 > SuiMax)
                {
                    SteSuw = SuiMax - Wks_No1;
                    if (SteSuw < 0)
                    {
                        SteSuw = 0;
                    }
                }
            }

            // SDI wages get the same cap against SdiMax and the earlier-quarter SDI history.
            if (SdiMax > 0)
            {
                if (SteSdw + Wks_No2 > SdiMax)
                {
                    SteSdw = SdiMax - Wks_No2;
                    if (SteSdw < 0)
                    {
                        SteSdw = 0;
                    }
                }
            }

            // Closes the listing file opened at the start when RcdLst was given.
            if (LstHdl != null)
            {
                LstHdl.Dispose();
            }
        }   // END: Ste_Wge()

    }
}
