/*
 * Gathers fringe benefit rates for one employee, and per-compensation-code pay, hours and subject
 * amounts, for payroll reports, reading the pay group, deduction and time card line tables through
 * the connection. Ben_Rte either uses a pay group's own rates and benefit rows, when that group is
 * marked to override, or hands the work to Ben_Rte_Emp_Rte, and returns everything through ref
 * parameters it first zeroes. Red_Cmp_Dta and Job_Red_Cmp_Dta share one pattern: size the code
 * arrays to NumCde + 1, spread any compensated amount over counted hours, then walk the time card
 * lines and credit each to the slot of its compensation code in CmpCde. Red_Cmp_Dta then hands its
 * totals to Vfy_Cmp_Ttl, and both stop early with a warning when a line's code is not in CmpCde.
 */
using System;

using NorveTor.SQL;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.StringUtilities;
using ZalriRix.ReportManager;

namespace ZalriRix.Reporting
{
    public partial class PayrollReports
    {
        /// <summary>
        /// Returns, through ref, the pay rates PRte, ORte and SRte, the benefit add-ons PBen, OBen
        /// and SBen, and the category rates VacRte, HltRte, PenRte and OthRte for one employee.
        /// With a positive PayGrp whose ovrrde field is Y, the values come from paygrp and its
        /// benfit rows; otherwise Ben_Rte_Emp_Rte fills them. An Add_Deduct of 1 lets deductions
        /// with ClcTyp 4 count toward the add-ons alongside ClcTyp 2. ReduceCashFringeByOffset
        /// subtracts the employee's empqtd offset from each benefit rate. Errors are logged, and
        /// unexpected ones are rethrown as CustomErrorException.
        /// </summary>
        public static void Ben_Rte(Connection connection, decimal PayGrp, int Typ, decimal EmpNum, ref decimal VacRte, ref decimal HltRte, ref decimal PenRte, ref decimal OthRte, ref decimal PRte, ref decimal ORte, ref decimal SRte, ref decimal PBen, ref decimal OBen, ref decimal SBen, int Add_Deduct, bool ReduceCashFringeByOffset = false)
        {
            string[] Str_Arr = new string[3];

            try
            {
            string Dta_Str = string.Empty;
            string Sel_Str = string.Empty, Qry_Tbl = string.Empty;
            decimal iDedCde = 0.0M;
            string DedPtr = string.Empty;
            int ClcTyp = 0, ClcMth = 0;
            decimal Rte = 0.0M;
            string BtcFnd = string.Empty;

            // All ten outputs are reset first, so whatever the caller passed in is discarded and
            // every path below starts from zero.
            VacRte = 0.0M;
            HltRte = 0.0M;
            PenRte = 0.0M;
            OthRte = 0.0M;
            PRte = 0.0M;
            ORte = 0.0M;
            SRte = 0.0M;
            PBen = 0.0M;
            OBen = 0.0M;
            SBen = 0.0M;

            if (PayGrp > 0.0M)
            {
                // Only a pay group flagged Y in ovrrde supplies its own rates; any other value,
                // including an empty result, goes to the employee-level lookup in the else branch.
                if (MiddleMan.GetField(connection, "paygrp", "ovrrde", PayGrp.ToString(), "recnum") == "Y")
                {
                    // The three fields come back as one tab-separated string, and each Str_Nxt_Str
                    // call takes the next piece of Dta_Str, so the order payrt3, payrt2, payrt1
                    // maps to PRte, ORte, SRte.
                    Dta_Str = MiddleMan.GetField(connection, "paygrp", "payrt3,payrt2,payrt1", PayGrp.ToString(), "recnum");
                    PRte = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Dta_Str, "\t"));
                    ORte = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Dta_Str, "\t"));
                    SRte = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Dta_Str, "\t"));

                    //Vacation, Sick, Pension, Health
                    Sel_Str = "benfit.dednum,benfit.dedrte";
                    Qry_Tbl = "benfit";

                    // Every benfit row of this pay group is read. With no rows the loop does
                    // nothing, and only the three pay rates are set.
                    DedPtr = "Select " + Sel_Str + " from " + Qry_Tbl + " Where paygrp = " + PayGrp.ToString();

                    RowData rd = connection.ReadData(DedPtr);
                    var list = rd.GetFieldData();
                    foreach (string tmp_Row in list)
                    {
                        // Fields are read by position in the select list: index 1 is dednum, used
                        // as the payded record number, and index 2 is dedrte.
                        Str_Arr = MBString.ConvertToStringArray(tmp_Row);
                        iDedCde = MBString.Str_Num_Val(Str_Arr[1]);

                        // The deduction's clctyp and clcmth decide below whether its rate feeds
                        // the add-ons and which category branch applies; a clcmth that matches no
                        // case adds nothing at all.
                        Dta_Str = MiddleMan.GetField(connection, "payded", "clctyp,clcmth", iDedCde.ToString(), "recnum");
                        ClcTyp = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Dta_Str, "\t"));
                        ClcMth = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Dta_Str, "\t"));
                        decimal offset = 0;
                        // The offset is read from the empqtd row keyed by employee and deduction
                        // code only when the flag is set; otherwise it stays 0 and the rate is
                        // used as stored.
                        if (ReduceCashFringeByOffset)
                        {
                            var whereClause = new System.Collections.Generic.Dictionary<string, string>();
                            whereClause.Add("recnum", EmpNum.ToString());
                            whereClause.Add("clcnum", iDedCde.ToString());
                            offset = MBString.Str_Num_Val(MiddleMan.GetField(connection, "empqtd", "offset", whereClause));
                        }
                            
                        var rte = 0.0M;

                        var strRte = MBString.Str_Num_Val(Str_Arr[2]);
                        // A positive rate is reduced by the offset but floored at zero; for
                        // example, dedrte 2.50 with offset 0.75 gives 1.75, while dedrte 0.50 with
                        // offset 0.75 gives 0 rather than -0.25.
                        if (strRte > 0.0M)
                        {
                            rte = Math.Max(strRte - offset, 0.0M);
                        }
                        else if (strRte == 0.0M)
                        {
                            // can have a fringe benefit deduction of 0 with an offset, so need to maintain the negative sign to uplift the cash 
                            rte = -offset;
                        }
                        else
                        {
                            // A negative stored rate is kept as is, and the offset is ignored;
                            // dedrte -1.00 stays -1.00 whatever the offset.
                            rte = strRte;
                        }

                        // Each branch may add the offset-adjusted rte to SBen, OBen and PBen with
                        // its own multipliers. Ben_Rte_Add_Ebn, by contrast, gets the unadjusted
                        // dedrte and a multiplier chosen by Typ, and a Typ with no matching case
                        // skips that call.
                        switch (ClcMth)
                        {
                            case 8: //Vacation
                                // The add-on condition is the same in every branch: ClcTyp 2
                                // always counts, and ClcTyp 4 counts only when Add_Deduct is 1.
                                if ((ClcTyp == 2) || (Add_Deduct == 1 && ClcTyp == 4)) { SBen += rte; OBen += rte; PBen += rte; }
                                // This branch passes multiplier 1.0 to Ben_Rte_Add_Ebn for any Typ
                                // and adds the full rte to all three add-ons.
                                Rte = 1.0M; Ben_Rte_Add_Ebn(connection, iDedCde, MBString.Str_Num_Val(Str_Arr[2]), ref VacRte, ref PenRte, ref HltRte, ref OthRte, Rte);
                                break;
                            case 9: //Sick days
                                // Only SBen takes this deduction, and Ben_Rte_Add_Ebn is called
                                // only for Typ 1.
                                if ((ClcTyp == 2) || (Add_Deduct == 1 && ClcTyp == 4)) { SBen += rte; }
                                if (Typ == 1)
                                {
                                    Rte = 1.0M; Ben_Rte_Add_Ebn(connection, iDedCde, MBString.Str_Num_Val(Str_Arr[2]), ref VacRte, ref PenRte, ref HltRte, ref OthRte, Rte);
                                }
                                break;
                            case 12: //Health insur
                                // This branch adds to OBen and PBen only, leaving SBen alone, and
                                // calls Ben_Rte_Add_Ebn only for Typ 2 or 3.
                                if ((ClcTyp == 2) || (Add_Deduct == 1 && ClcTyp == 4)) { OBen += rte; PBen += rte; }
                                switch (Typ)
                                {
                                    case 2:
                                    case 3:
                                        Rte = 1.0M; Ben_Rte_Add_Ebn(connection, iDedCde, MBString.Str_Num_Val(Str_Arr[2]), ref VacRte, ref PenRte, ref HltRte, ref OthRte, Rte);
                                        break;
                                }
                                break;
                            case 13: //Health w-w generic!
                                // SBen is untouched here, and the two add-ons use different
                                // multipliers; for rte 2.00, OBen rises by 3.00 and PBen by 4.00.
                                if ((ClcTyp == 2) || (Add_Deduct == 1 && ClcTyp == 4)) { OBen += (rte * 1.5M); PBen += (rte * 2); }
                                switch (Typ)
                                {
                                    case 2:
                                        Rte = 1.5M; Ben_Rte_Add_Ebn(connection, iDedCde, MBString.Str_Num_Val(Str_Arr[2]), ref VacRte, ref PenRte, ref HltRte, ref OthRte, Rte);
                                        break;
                                    case 3:
                                        Rte = 2.0M; Ben_Rte_Add_Ebn(connection, iDedCde, MBString.Str_Num_Val(Str_Arr[2]), ref VacRte, ref PenRte, ref HltRte, ref OthRte, Rte);
                                        break;
                                }
                                break;
                            case 14: //Pension w-w
                                // For rte 2.00, SBen gains 2.00 while OBen and PBen each gain
                                // 3.00. Typ 2 and 3 pass multiplier 1.5, and Typ 1, 4, 5 and 6
                                // pass 1.0.
                                if ((ClcTyp == 2) || (Add_Deduct == 1 && ClcTyp == 4)) { SBen += rte; OBen += (rte * 1.5M); PBen += (rte * 1.5M); }
                                switch (Typ)
                                {
                                    case 1:
                                    case 4:
                                    case 5:
                                    case 6:
                                        Rte = 1.0M; Ben_Rte_Add_Ebn(connection, iDedCde, MBString.Str_Num_Val(Str_Arr[2]), ref VacRte, ref PenRte, ref HltRte, ref OthRte, Rte);
                                        break;
                                    case 2:
                                    case 3:
                                        Rte = 1.5M; Ben_Rte_Add_Ebn(connection, iDedCde, MBString.Str_Num_Val(Str_Arr[2]), ref VacRte, ref PenRte, ref HltRte, ref OthRte, Rte);
                                        break;
                                }
                                break;
                            case 15: //Pension w-w
                                // The add-ons match the branch above except that PBen doubles, and
                                // Typ 3 passes 2.0 here instead of 1.5.
                                if ((ClcTyp == 2) || (Add_Deduct == 1 && ClcTyp == 4)) { SBen += rte; OBen += (rte * 1.5M); PBen += (rte * 2); }
                                switch (Typ)
                                {
                                    case 1:
                                    case 4:
                                    case 5:
                                    case 6:
                                        Rte = 1.0M; Ben_Rte_Add_Ebn(connection, iDedCde, MBString.Str_Num_Val(Str_Arr[2]), ref VacRte, ref PenRte, ref HltRte, ref OthRte, Rte);
                                        break;
                                    case 2:
                                        Rte = 1.5M; Ben_Rte_Add_Ebn(connection, iDedCde, MBString.Str_Num_Val(Str_Arr[2]), ref VacRte, ref PenRte, ref HltRte, ref OthRte, Rte);
                                        break;
                                    case 3:
                                        Rte = 2.0M; Ben_Rte_Add_Ebn(connection, iDedCde, MBString.Str_Num_Val(Str_Arr[2]), ref VacRte, ref PenRte, ref HltRte, ref OthRte, Rte);
                                        break;
                                }
                                break;
                            case 16: //Pension w-2
                                // OBen and PBen both take double the rate; for rte 1.25 they each
                                // gain 2.50, and SBen gains 1.25.
                                if ((ClcTyp == 2) || (Add_Deduct == 1 && ClcTyp == 4)) { SBen += rte; OBen += (rte * 2.0M); PBen += (rte * 2.0M); }
                                switch (Typ)
                                {
                                    case 1:
                                    case 4:
                                    case 5:
                                    case 6:
                                        Rte = 1.0M; Ben_Rte_Add_Ebn(connection, iDedCde, MBString.Str_Num_Val(Str_Arr[2]), ref VacRte, ref PenRte, ref HltRte, ref OthRte, Rte);
                                        break;
                                    case 2:
                                    case 3:
                                        Rte = 2.0M; Ben_Rte_Add_Ebn(connection, iDedCde, MBString.Str_Num_Val(Str_Arr[2]), ref VacRte, ref PenRte, ref HltRte, ref OthRte, Rte);
                                        break;
                                }
                                break;
                            case 19: //Health Hourly
                                if ((ClcTyp == 2) || (Add_Deduct == 1 && ClcTyp == 4)) { SBen += rte; OBen += rte; PBen += rte; }
                                // Typ 4 to 6 get no Ben_Rte_Add_Ebn call in this branch, unlike
                                // the pension branches above.
                                if (Typ == 1 || Typ == 2 || Typ == 3) { Rte = 1.0M; Ben_Rte_Add_Ebn(connection, iDedCde, MBString.Str_Num_Val(Str_Arr[2]), ref VacRte, ref PenRte, ref HltRte, ref OthRte, Rte); }
                                break;
                        }
                    }
                }//if paygrp ovrd
                else
                {
                        // Without the override, the values come from the employee through
                        // Ben_Rte_Emp_Rte, which receives every output by ref plus Typ, Add_Deduct
                        // and the offset flag.
                        Ben_Rte_Emp_Rte(connection, EmpNum, ref PRte, ref ORte, ref SRte, ref SBen, ref OBen, ref PBen, ref VacRte, ref PenRte, ref HltRte, ref OthRte, Typ, Add_Deduct, ReduceCashFringeByOffset);
                }

            }//paygrp > 0
            else
            {
                // A PayGrp of zero or less never reads paygrp and goes straight to the
                // employee-level lookup.
                Ben_Rte_Emp_Rte(connection, EmpNum, ref PRte, ref ORte, ref SRte, ref SBen, ref OBen, ref PBen, ref VacRte, ref PenRte, ref HltRte, ref OthRte, Typ, Add_Deduct, ReduceCashFringeByOffset);
            }

            }
            catch (CustomErrorException e)
            {
                // CustomErrorException and NoRecordsFoundException are logged and rethrown as the
                // same object, so callers can still catch them by type.
                Sage.Diagnostics.Log.Exception(e, "", "");
                throw e;
            }
            catch (NoRecordsFoundException e)
            {
                Sage.Diagnostics.Log.Exception(e, "", "");
                throw e;
            }
            catch (Exception e)
            {
                // Any other exception is logged and replaced by a CustomErrorException whose
                // message starts with the method name, so callers only ever see these two types.
                Sage.Diagnostics.Log.Exception(e, "", "");
                throw new CustomErrorException("Error in Ben_Rte. " + e.Message);
            }
        }

        /// <summary>
        /// Keeps Add_Deduct at 0 and the offset flag false, so ClcTyp 4 deductions never reach the
        /// add-ons and no empqtd offset is read.
        /// </summary>
        private static void Ben_Rte(Connection connection, decimal PayGrp, int Typ, decimal EmpNum, ref decimal VacRte, ref decimal HltRte, ref decimal PenRte, ref decimal OthRte, ref decimal PRte, ref decimal ORte, ref decimal SRte, ref decimal PBen, ref decimal OBen, ref decimal SBen)
        {
            Ben_Rte(connection, PayGrp, Typ, EmpNum, ref VacRte, ref HltRte, ref PenRte, ref OthRte, ref PRte, ref ORte, ref SRte, ref PBen, ref OBen, ref SBen, 0);
        }

        /// <summary>
        /// Fills CdePay, CdeHrs, CdeSub and CdeOvtHrs, indexed like CmpCde, from the time card
        /// lines of one pay record. It credits only lines whose job lies in FstJob..LstJob and
        /// whose code's tax state matches TaxSte. Pay types are translated through systemPayTypes
        /// before they are classified, and CpFnd becomes -1 once anything is credited. The totals
        /// then go to Vfy_Cmp_Ttl, which may change SubGrs and CpFnd. A code missing from CmpCde
        /// raises a report warning, sets the printing stop light red and returns before that step.
        /// </summary>
        public static void Red_Cmp_Dta(Connection connection, int NumCde, decimal EmpNum, decimal PayRcd, string TaxSte, decimal CmpSal, ref decimal SubGrs, ref
         int[] CmpCde, ref decimal[] CdePay, ref decimal[] CdeHrs, ref decimal[] CdeSub, ref decimal[] CdeOvt, ref int CpFnd, string RcdSte, decimal FstJob, decimal LstJob, bool isWashington, ref
         decimal[] CdeOvtHrs, System.Collections.Generic.Dictionary<int, int> systemPayTypes)
        {
            try
            {
                string Sel_Str = string.Empty, Qry_Tbl = string.Empty;
                // iPyStb is the pay record's running total handed to Vfy_Cmp_Ttl, and iAllHrs is
                // the per-hour share of CmpSal.
                decimal iPyStb = 0.0M, iAllHrs = 0.0M;
                int PayTyp = 0;
                decimal iJobNum = 0.0M, iLinJob = 0.0M;
                string WrkTax = string.Empty;
                int WrkNum = 0, WrkSch = 0;
                // Holds the sum of cmpgrs on types 4 to 6 when isWashington is set; it stays 0
                // otherwise.
                decimal WA_PTO = 0.0M;

                string[] Str_Arr = new string[11];

                bool cnIsalreadOpen = true;

                #region SQL. Select tmcdln.Value.

                // Columns are read back by position: 1 paytyp, 2 hrswrk, 3 cmpcde, 4 jobnum, 5
                // payrte, 6 bensub, 7 cmpsub, 8 pcerte, 9 pieces, 10 cmpgrs. The select order and
                // every index below must change together.
                Sel_Str = "tmcdln.paytyp,tmcdln.hrswrk,tmcdln.cmpcde,tmcdln.jobnum,tmcdln.payrte," +
                                "tmcdln.bensub,tmcdln.cmpsub,tmcdln.pcerte,tmcdln.pieces,tmcdln.cmpgrs";

                Qry_Tbl = "tmcdLn";

                string qry = "Select " + Sel_Str + " from " + Qry_Tbl + " Where recnum = " + PayRcd.ToString();

                RowData rd = connection.ReadData(qry, false, cnIsalreadOpen);
                var list = rd.GetFieldData();

                #endregion SQL

                #region vars.

                decimal iTotHrs = 0.0M;
                CpFnd = 0;

                //set dimensions of the arrays
                CdePay = new decimal[NumCde + 1];
                // The arrays are reallocated with one extra slot on each call, so results from an
                // earlier record are dropped. NumCde must be at least the highest slot the CmpCde
                // search can return, or crediting that slot throws.
                CdeSub = new decimal[NumCde + 1];
                CdeOvt = new decimal[NumCde + 1];
                CdeHrs = new decimal[NumCde + 1];
                CdeOvtHrs = new decimal[NumCde + 1];

                int iPayTyp = 0;
                int tmpPayType = 0;
                #endregion vars

                // A positive compensated amount is spread across hours. With time card lines it
                // becomes a per-hour figure; without them, the whole SubGrs may go to the
                // employee's default code.
                if (CmpSal > 0.0M)
                {
                    if (list.Count > 0)
                    {
                        //loop once to count up hours
                        foreach (string tmp_Row in list)
                        {
                            Str_Arr = MBString.ConvertToStringArray(tmp_Row);
                            iPayTyp = (int)MBString.Str_Num_Val(Str_Arr[1]);

                            tmpPayType = 0;
                            // A pay type missing from systemPayTypes leaves tmpPayType at 0. Its
                            // hours are then not counted here, and the line matches no case in the
                            // main loop.
                            systemPayTypes.TryGetValue(iPayTyp, out tmpPayType);
                            if (tmpPayType == 1 || tmpPayType == 2 || tmpPayType == 3 || tmpPayType == 4 || tmpPayType == 5 || tmpPayType == 6)
                            {
                                iTotHrs = iTotHrs + MBString.Str_Num_Val(Str_Arr[2]);
                            }
                        }
                        
                        // iAllHrs is the compensated amount per counted hour; for CmpSal 400 over
                        // 40 hours it is 10, and it is later added once per hour on every credited
                        // line except type 9. With no counted hours it stays 0.
                        if (iTotHrs > 0.0M)
                            iAllHrs = CmpSal / iTotHrs; //all regular hours ratio for case where emp compensated amt but no cc records.
                    }//if list>0.
                    else
                    {
                        //first and last jobs were determined from the contract control of current company
                        if (FstJob == 0.0M && LstJob == 0.0M)
                        {
                            // With no lines and no job range, the employee's wrkcmp field names
                            // the default code. That code's wkrcmp tax state must match TaxSte, or
                            // TaxSte must be empty, before SubGrs is credited.
                            WrkNum = (int)MBString.Str_Num_Val(MiddleMan.GetField(connection, "employ", "wrkcmp", EmpNum.ToString(), "recnum"));
                            WrkTax = MiddleMan.GetField(connection, "wkrcmp", "taxste", WrkNum.ToString(), "recnum");
                            if ((WrkTax == TaxSte) || (TaxSte == ""))
                            {
                                // A result above zero is treated as the slot of WrkNum in CmpCde,
                                // and 0 as not found, so slot 0 of the arrays is never credited.
                                WrkSch = MBNumber.Sch_Num_Lng(0, CmpCde, WrkNum, CmpCde.GetUpperBound(0));
                                if (WrkSch > 0)
                                {
                                    CpFnd = -1;
                                    // The whole SubGrs goes into both subject and pay for that
                                    // slot and into iPyStb. Assignment works here because the
                                    // arrays were just cleared.
                                    CdeSub[WrkSch] = SubGrs;
                                    CdePay[WrkSch] = SubGrs;
                                    iPyStb = SubGrs;
                                }//if pay comp code found.
                            }//if Tax state chk
                        }//FstJob
                    }//else, if list = 0
                }//if compensated amount.

                Str_Arr = new string[11];

                #region read more from tmcdln

                // If the list is empty this loop does nothing, and the default-code result above,
                // if any, goes straight to Vfy_Cmp_Ttl.
                foreach (string tmp_Row in list)
                {
                    Str_Arr = MBString.ConvertToStringArray(tmp_Row);
                    // iJobNum comes from the cmpcde column and serves as the wkrcmp record and the
                    // CmpCde search key. iLinJob, from the jobnum column, is what the
                    // FstJob..LstJob range checks.
                    iJobNum = MBString.Str_Num_Val(Str_Arr[3]);
                    iLinJob = MBString.Str_Num_Val(Str_Arr[4]);

                    //if (first and last jobs are not known) || job in question is between first and last comp code job, we have a go:
                    if (iJobNum > 0.0M && ((iLinJob >= FstJob && iLinJob <= LstJob) || (FstJob == 0.0M && LstJob == 0.0M)))
                    {
                        // The tax state is fetched for each qualifying line, even when its pay
                        // type then matches no case; lines with a zero code never reach this
                        // point.
                        WrkTax = MiddleMan.GetField(connection, "wkrcmp", "taxste", iJobNum.ToString(), "recnum");
                        WrkNum = (int)iJobNum;

                        WrkSch = MBNumber.Sch_Num_Lng(0, CmpCde, WrkNum, CmpCde.GetUpperBound(0));

                        if (WrkSch > 0)
                        {
                            //paytyp=1	Regular
                            //paytyp=2	O.T. wrk
                            //paytyp=3	O.T. mlt
                            //paytyp=4	Holiday
                            //paytyp=5	Sick
                            //paytyp=6	V.T.O.

                            PayTyp = (int)MBString.Str_Num_Val(Str_Arr[1]);
                            tmpPayType = 0;
                            systemPayTypes.TryGetValue(PayTyp, out tmpPayType);
                            // Within each case, the tax state test guards only the per-code
                            // credit. iPyStb takes cmpgrs from every line of that type, so lines
                            // taxed in another state still count toward it.
                            switch (tmpPayType)
                            {
                                case 1: //Pay Struct - category comp and B/Cat benefit comp
                                    if ((WrkTax == TaxSte) || (TaxSte == ""))
                                    {
                                        CpFnd = -1;
                                        // The subject amount for this type is hours times payrte,
                                        // plus bensub, plus hours times iAllHrs; for 8 hours at 20
                                        // with bensub 5 and iAllHrs 10, that is 160 + 5 + 80 =
                                        // 245.
                                        CdeSub[WrkSch] = CdeSub[WrkSch] + (MBString.Str_Num_Val(Str_Arr[2]) * MBString.Str_Num_Val(Str_Arr[5])) + MBString.Str_Num_Val(Str_Arr[6]) +
                                                    (MBString.Str_Num_Val(Str_Arr[2]) * iAllHrs);
                                        CdeHrs[WrkSch] += MBString.Str_Num_Val(Str_Arr[2]);
                                        CdePay[WrkSch] += MBString.Str_Num_Val(Str_Arr[10]);
                                    }//tax state check

                                    iPyStb = iPyStb + (MBString.Str_Num_Val(Str_Arr[10]));
                                    break;

                                case 4:
                                case 5:
                                case 6:
                                    // With isWashington set, types 4 to 6 credit no code and add
                                    // only their cmpgrs to WA_PTO, which Vfy_Cmp_Ttl receives;
                                    // iPyStb leaves them out.
                                    if (isWashington)
                                    {
                                        WA_PTO += MBString.Str_Num_Val(Str_Arr[10]);
                                    }
                                    else
                                    {
                                        if ((WrkTax == TaxSte) || (TaxSte == ""))
                                        {
                                            CpFnd = -1;
                                            CdeSub[WrkSch] = CdeSub[WrkSch] + (MBString.Str_Num_Val(Str_Arr[2]) * MBString.Str_Num_Val(Str_Arr[5])) + MBString.Str_Num_Val(Str_Arr[6]) +
                                                        (MBString.Str_Num_Val(Str_Arr[2]) * iAllHrs);
                                            CdeHrs[WrkSch] += MBString.Str_Num_Val(Str_Arr[2]);
                                            CdePay[WrkSch] += MBString.Str_Num_Val(Str_Arr[10]);
                                        }//tax state check
                                        
                                        iPyStb = iPyStb + (MBString.Str_Num_Val(Str_Arr[10]));
                                    }
                                    break;

                                case 7:	//indirect
                                    if ((WrkTax == TaxSte) || (TaxSte == ""))
                                    {
                                        CpFnd = -1;
                                        // Type 7 uses pieces times pcerte instead of hours times a
                                        // rate, but still adds bensub and the iAllHrs share; 100
                                        // pieces at 0.50 with bensub 0 and iAllHrs 0 gives 50.
                                        CdeSub[WrkSch] = CdeSub[WrkSch] + (MBString.Str_Num_Val(Str_Arr[9]) * MBString.Str_Num_Val(Str_Arr[8]) + (MBString.Str_Num_Val(Str_Arr[6])) +
                                                    (MBString.Str_Num_Val(Str_Arr[2]) * iAllHrs));
                                        CdeHrs[WrkSch] += MBString.Str_Num_Val(Str_Arr[2]);
                                        CdePay[WrkSch] += MBString.Str_Num_Val(Str_Arr[10]);
                                    }//tax state check

                                    iPyStb = iPyStb + (MBString.Str_Num_Val(Str_Arr[10]));
                                    break;

                                case 2:
                                case 3:
                                    if ((WrkTax == TaxSte) || (TaxSte == ""))
                                    {
                                        CpFnd = -1;
                                        // Types 2 and 3 price hours at cmpsub rather than payrte,
                                        // and they are the only types that also add to CdeOvtHrs;
                                        // 4 hours at cmpsub 15 adds 60 before bensub and the
                                        // iAllHrs share.
                                        CdeSub[WrkSch] = CdeSub[WrkSch] + (MBString.Str_Num_Val(Str_Arr[2]) * MBString.Str_Num_Val(Str_Arr[7])) + (MBString.Str_Num_Val(Str_Arr[6])) +
                                                    (MBString.Str_Num_Val(Str_Arr[2]) * iAllHrs);
                                        CdeHrs[WrkSch] += MBString.Str_Num_Val(Str_Arr[2]);
                                        CdeOvtHrs[WrkSch] += MBString.Str_Num_Val(Str_Arr[2]);
                                        CdePay[WrkSch] += MBString.Str_Num_Val(Str_Arr[10]);
                                    }//tax state check

                                    iPyStb = iPyStb + (MBString.Str_Num_Val(Str_Arr[10]));
                                    break;

                                case 9:
                                    if ((WrkTax == TaxSte) || (TaxSte == ""))
                                    {
                                        CpFnd = -1;
                                        // Type 9 adds payrte and bensub as flat amounts with no
                                        // hours, so CdeHrs is left unchanged.
                                        CdeSub[WrkSch] = CdeSub[WrkSch] + (MBString.Str_Num_Val(Str_Arr[5]) + (MBString.Str_Num_Val(Str_Arr[6])));
                                        CdePay[WrkSch] += MBString.Str_Num_Val(Str_Arr[10]);
                                    }//tax state check

                                    iPyStb = iPyStb + (MBString.Str_Num_Val(Str_Arr[10]));
                                    break;
                            }
                        }//wrksch > 0
                        else
                        {
                            //iff hours are entered at a job where there is no gl comp code setup, comp cannot be calced at rpt listing for that job.
                            //the missing comp code should be set up in all job, gl, wip setup areas.
                            WarningManager.Instance().Add("Warning: Missing compensation code#" + iJobNum.ToString() + ". Enter this comp code and re-run report.");
                            // Together with the warning, the red stop light flags the report. The
                            // return then leaves the arrays partly filled, skips any later lines
                            // and skips Vfy_Cmp_Ttl.
                            ZalriRix.PrintingUtilities.PrintingStopLight.IsRed = true;
                            return;
                        }//wrksch = 0
                    }//selected jobs condition.
                }//while over qd

                #endregion read more from tmcdln.

                #region adjustment by pay style_book_commercialpayroll_8_18

                int VfyFnd = 0, VfyIdx = 0;
                // This runs only after every line has been credited. It gets the running total
                // iPyStb, the WA_PTO sum and the filled arrays, and may update SubGrs and CpFnd;
                // VfyFnd and VfyIdx come back but are not used here.
                Vfy_Cmp_Ttl(connection, FstJob, LstJob, RcdSte, TaxSte, PayRcd, ref SubGrs, iPyStb, EmpNum, ref CpFnd, CmpCde, CdePay, CdeSub, ref VfyFnd, ref VfyIdx, WA_PTO);

                #endregion
        }
        catch (CustomErrorException e)
        {
            Sage.Diagnostics.Log.Exception(e, "", "");
            throw e;
        }
        catch (NoRecordsFoundException e)
        {
            Sage.Diagnostics.Log.Exception(e, "", "");
            throw e;
        }
        catch (Exception e)
        {
            // As in Ben_Rte, only CustomErrorException and NoRecordsFoundException keep their
            // type. Anything else, such as an out-of-range slot, is logged and rewrapped with the
            // method name.
            Sage.Diagnostics.Log.Exception(e, "", "");
            throw new CustomErrorException("Error in Red_Cmp_Dta. " + e.Message);
        }
    }

    /// <summary>
    /// A variant of Red_Cmp_Dta restricted to one job. The query itself filters on QryJob, raw
    /// paytyp values are classified without systemPayTypes, and the compensated amount is first
    /// scaled using Get_Ttl_Comp_Hrs. There is no overtime-hours array, no Washington handling and
    /// no Vfy_Cmp_Ttl step. iPyStb is built from amounts computed from the line fields rather than
    /// from cmpgrs, and it is not passed out.
    /// </summary>
    public static void Job_Red_Cmp_Dta(Connection connection, int NumCde, decimal EmpNum, decimal PayRcd, string TaxSte, decimal CmpSal, ref decimal SubGrs, ref
                    int[] CmpCde, ref decimal[] CdePay, ref decimal[] CdeHrs, ref decimal[] CdeSub, ref decimal[] CdeOvt, ref int CpFnd, string RcdSte, decimal QryJob, decimal FstJob, decimal LstJob)
    {
        try
        {
            string Sel_Str = string.Empty, Qry_Tbl = string.Empty;
            decimal iPyStb = 0.0M, iAllHrs = 0.0M;
            int PayTyp = 0;
            decimal iJobNum = 0.0M;
            string WrkTax = string.Empty;
            int WrkNum = 0, WrkSch = 0;

            // This call runs before the query. Its result is used only as the divisor when scaling
            // CmpSal, so a zero result throws a divide-by-zero there whenever CmpSal is positive
            // and hours were counted.
            decimal wagesIncludingPTO = Get_Ttl_Comp_Hrs(connection, CmpSal, PayRcd);

            string[] Str_Arr = new string[11];

            Sel_Str = "tmcdln.paytyp,tmcdln.hrswrk,tmcdln.cmpcde,tmcdln.jobnum,tmcdln.payrte," +
                            "tmcdln.bensub,tmcdln.cmpsub,tmcdln.pcerte,tmcdln.pieces,tmcdln.cmpgrs";

            Qry_Tbl = "tmcdLn";

            //6/2009 added qual for qry job from parm acquired from the record
            string qry = "Select " + Sel_Str + " from " + Qry_Tbl + " Where recnum = " + PayRcd.ToString() + " And jobnum = " + QryJob.ToString();

            bool cnIsalreadOpen = true;
            // Because rows are limited to jobnum = QryJob, the range test in the loop checks
            // QryJob, which is the same for every row, rather than each line's job.
            RowData rd = connection.ReadData(qry, false, cnIsalreadOpen);
            var list = rd.GetFieldData();

                decimal iTotHrs = 0.0M;
                CpFnd = 0;

                //set dimensions of the arrays
                CdePay = new decimal[NumCde + 1];
                // The arrays are rebuilt on every call, and slot 0 stays unused as in Red_Cmp_Dta.
                CdeSub = new decimal[NumCde + 1];
                CdeOvt = new decimal[NumCde + 1];
                CdeHrs = new decimal[NumCde + 1];

                int iPayTyp = 0;

                if (CmpSal > 0.0M)
                {
                    if (list.Count > 0)
                    {
                        //loop once to count up hours
                        foreach (string tmp_Row in list)
                        {
                            Str_Arr = MBString.ConvertToStringArray(tmp_Row);

                            //paytyp=1	Regular
                            //paytyp=2	O.T. wrk
                            //paytyp=3	O.T. mlt
                            //paytyp=4	Holiday
                            //paytyp=5	Sick
                            //paytyp=6	V.T.O.

                            iPayTyp = (int)MBString.Str_Num_Val(Str_Arr[1]);

                            // Raw paytyp values 1 to 6 count toward total hours here; types 7 and
                            // 9 do not.
                            if (iPayTyp == 1 || iPayTyp == 2 || iPayTyp == 3 || iPayTyp == 4 || iPayTyp == 5 || iPayTyp == 6)
                            {
                                iTotHrs = iTotHrs + MBString.Str_Num_Val(Str_Arr[2]);
                            }
                        }

                        if (iTotHrs > 0.0M)
                        {
                            // CmpSal is scaled by the share of counted hours in the
                            // Get_Ttl_Comp_Hrs figure, rounded to two places, then spread per
                            // hour; for 40 hours, a figure of 50 and CmpSal 500, the scaled amount
                            // is 400 and iAllHrs is 10.
                            decimal compWithoutOverruns = MBNumber.Rnd_Num(iTotHrs / wagesIncludingPTO * CmpSal, 2);
                            iAllHrs = compWithoutOverruns / iTotHrs; //all regular hours ratio for case where emp compensated amt but no cc records.
                        }
                    }//if list>0.
                    else
                    {
                        //first and last jobs were determined from the contract control of current company
                        if (FstJob == 0.0M && LstJob == 0.0M)
                        {
                            // This is the same default-code fallback as in Red_Cmp_Dta when there
                            // are no lines and no job range.
                            WrkNum = (int) MBString.Str_Num_Val(MiddleMan.GetField(connection, "employ", "wrkcmp", EmpNum.ToString(), "recnum"));
                            WrkTax = MiddleMan.GetField(connection, "wkrcmp", "taxste", WrkNum.ToString(), "recnum");

                            if ((WrkTax == TaxSte) || (TaxSte == ""))
                            {
                                WrkSch = MBNumber.Sch_Num_Lng(0, CmpCde, WrkNum, CmpCde.GetUpperBound(0));
                                if (WrkSch > 0)
                                {
                                    CpFnd = -1;
                                    CdeSub[WrkSch] = SubGrs;
                                    CdePay[WrkSch] = SubGrs;
                                    iPyStb = SubGrs;
                                }//if pay comp code found.
                            }//if Tax state chk
                        }//FstJob
                    }//else, if list = 0
                }//if compensated amount.

                Str_Arr = new string[11];

                foreach (string tmp_Row in list)
                {
                    Str_Arr = MBString.ConvertToStringArray(tmp_Row);
                    iJobNum = MBString.Str_Num_Val(Str_Arr[3]);

                    //if (first and last jobs are not known) || job in question is between first and last comp code job, we have a go:
                    if (iJobNum > 0.0M &&
                        ((QryJob >= FstJob && QryJob <= LstJob) || 
                        (FstJob == 0.0M && LstJob == 0.0M))
                        )
                    {
                        // The value from the cmpcde column again keys both the wkrcmp tax state
                        // and the CmpCde search.
                        WrkTax = MiddleMan.GetField(connection, "wkrcmp", "taxste", iJobNum.ToString(), "recnum");
                        WrkNum = (int)iJobNum;

                        WrkSch = MBNumber.Sch_Num_Lng(0, CmpCde, WrkNum, CmpCde.GetUpperBound(0));

                        if (WrkSch > 0)
                        {
                            //paytyp=1	Regular
                            //paytyp=2	O.T. wrk
                            //paytyp=3	O.T. mlt
                            //paytyp=4	Holiday
                            //paytyp=5	Sick
                            //paytyp=6	V.T.O.

                            PayTyp = (int)MBString.Str_Num_Val(Str_Arr[1]);

                            // Unlike Red_Cmp_Dta, the stored paytyp is switched on directly, so
                            // values other than 1 to 7 and 9 are ignored and types 4 to 6 always
                            // credit normally.
                            switch (PayTyp)
                            {
                                case 1: 
                                    if ((WrkTax == TaxSte) || (TaxSte == ""))
                                    {
                                        CpFnd = -1;
                                        CdeSub[WrkSch] = CdeSub[WrkSch] + (MBString.Str_Num_Val(Str_Arr[2]) * MBString.Str_Num_Val(Str_Arr[5])) + MBString.Str_Num_Val(Str_Arr[6]) +
                                                    (MBString.Str_Num_Val(Str_Arr[2]) * iAllHrs);
                                        CdeHrs[WrkSch] += MBString.Str_Num_Val(Str_Arr[2]);
                                        CdePay[WrkSch] += MBString.Str_Num_Val(Str_Arr[10]);
                                    }//tax state check

                                    // iPyStb repeats the subject formula for every line of this
                                    // type, whether or not the tax state matched.
                                    iPyStb = iPyStb + (MBString.Str_Num_Val(Str_Arr[2]) * MBString.Str_Num_Val(Str_Arr[5])) + MBString.Str_Num_Val(Str_Arr[6]) +
                                                (MBString.Str_Num_Val(Str_Arr[2]) * iAllHrs);
                                    break;

                                case 4:
                                case 5:
                                case 6:
                                    if ((WrkTax == TaxSte) || (TaxSte == ""))
                                    {
                                        CpFnd = -1;
                                        CdeSub[WrkSch] = CdeSub[WrkSch] + (MBString.Str_Num_Val(Str_Arr[2]) * MBString.Str_Num_Val(Str_Arr[5])) + MBString.Str_Num_Val(Str_Arr[6]) +
                                                    (MBString.Str_Num_Val(Str_Arr[2]) * iAllHrs);
                                        CdeHrs[WrkSch] += MBString.Str_Num_Val(Str_Arr[2]);
                                        CdePay[WrkSch] += MBString.Str_Num_Val(Str_Arr[10]);
                                    }//tax state check
                                    iPyStb = iPyStb + (MBString.Str_Num_Val(Str_Arr[2]) * MBString.Str_Num_Val(Str_Arr[5])) + MBString.Str_Num_Val(Str_Arr[6]) +
                            (MBString.Str_Num_Val(Str_Arr[2]) * iAllHrs);
                                    break;

                                case 7:	//indirect
                                    if ((WrkTax == TaxSte) || (TaxSte == ""))
                                    {
                                        CpFnd = -1;
                                        CdeSub[WrkSch] = CdeSub[WrkSch] + (MBString.Str_Num_Val(Str_Arr[9]) * MBString.Str_Num_Val(Str_Arr[8]) + (MBString.Str_Num_Val(Str_Arr[6])) +
                                                    (MBString.Str_Num_Val(Str_Arr[2]) * iAllHrs));
                                        CdeHrs[WrkSch] += MBString.Str_Num_Val(Str_Arr[2]);
                                        CdePay[WrkSch] += MBString.Str_Num_Val(Str_Arr[10]);
                                    }//tax state check

                                    iPyStb = iPyStb + ((MBString.Str_Num_Val(Str_Arr[9]) * MBString.Str_Num_Val(Str_Arr[8])) + (MBString.Str_Num_Val(Str_Arr[6])) +
                                                (MBString.Str_Num_Val(Str_Arr[2]) * iAllHrs));
                                            break;

                                case 2:
                                case 3:
                                    if ((WrkTax == TaxSte) || (TaxSte == ""))
                                    {
                                        CpFnd = -1;
                                        CdeSub[WrkSch] = CdeSub[WrkSch] + (MBString.Str_Num_Val(Str_Arr[2]) * MBString.Str_Num_Val(Str_Arr[7])) + (MBString.Str_Num_Val(Str_Arr[6])) +
                                                    (MBString.Str_Num_Val(Str_Arr[2]) * iAllHrs);
                                        CdeHrs[WrkSch] += MBString.Str_Num_Val(Str_Arr[2]);
                                        CdePay[WrkSch] += MBString.Str_Num_Val(Str_Arr[10]);
                                    }//tax state check

                                    iPyStb = iPyStb + (MBString.Str_Num_Val(Str_Arr[2]) * MBString.Str_Num_Val(Str_Arr[5])) + (MBString.Str_Num_Val(Str_Arr[6])) +
                                                (MBString.Str_Num_Val(Str_Arr[2]) * iAllHrs);
                                            break;

                                case 9:
                                    if ((WrkTax == TaxSte) || (TaxSte == ""))
                                    {
                                        CpFnd = -1;
                                        // Type 9 credits a flat payrte plus bensub and leaves
                                        // CdeHrs untouched.
                                        CdeSub[WrkSch] = CdeSub[WrkSch] + (MBString.Str_Num_Val(Str_Arr[5]) + (MBString.Str_Num_Val(Str_Arr[6])));
                                        CdePay[WrkSch] += MBString.Str_Num_Val(Str_Arr[10]);
                                    }//tax state check

                                    iPyStb = iPyStb + ((MBString.Str_Num_Val(Str_Arr[5]) + (MBString.Str_Num_Val(Str_Arr[6]))));
                                            break;
                                    }
                        }//wrksch > 0
                        else
                        {
                            //iff hours are entered at a job where there is no gl comp code setup, comp cannot be calced at rpt listing for that job.
                            //the missing comp code should be set up in all job, gl, wip setup areas.
                            WarningManager.Instance().Add("Warning: Missing compensation code#" + iJobNum.ToString() + ". Enter this comp code and re-run report.");
                            // This is the same early exit as in Red_Cmp_Dta; since nothing follows
                            // the loop here, only the later lines go unread.
                            ZalriRix.PrintingUtilities.PrintingStopLight.IsRed = true;
                            return;
                        }//wrksch = 0
                    }//selected jobs condition.
                }//while()
        }
        catch (CustomErrorException e)
        {
            Sage.Diagnostics.Log.Exception(e, "", "");
            throw e;
        }
        catch (NoRecordsFoundException e)
        {
            Sage.Diagnostics.Log.Exception(e, "", "");
            throw e;
        }
        catch (Exception e)
        {
            // Other exceptions, including a divide-by-zero from the scaling step, come back as a
            // CustomErrorException naming this method.
            Sage.Diagnostics.Log.Exception(e, "", "");
            throw new CustomErrorException("Error in Job_Red_Cmp_Dta. " + e.Message);
        }
    }
    }
}
