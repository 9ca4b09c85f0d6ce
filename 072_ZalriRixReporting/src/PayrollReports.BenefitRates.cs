/*
 * Builds per-paycheck benefit rates and per-comp-code pay totals for payroll reports from database
 * tables. Ben_Rte reads a pay group's own rates and benfit lines when that group's ovrrde flag is
 * "Y". Otherwise, or when PayGrp is not positive, it hands every output to Ben_Rte_Emp_Rte keyed
 * by worker number. Each benfit row is classed by its payded calculation fields, adds its rate
 * into the three Ben totals, and reaches the four category rates through Ben_Rte_Add_Ebn.
 * Red_Cmp_Dta reads one paycheck record's time-card lines twice through the same query: first to
 * spread a compensation salary over hours, then to build per-code subject, hour and pay sums
 * before Vfy_Cmp_Ttl gets them. Both methods loop open/next/close queries until the handle is 0.
 */
using System;
using ZalriRix.PrintingUtilities;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using ZalriRix.DateUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.DB;

namespace ZalriRix.Reporting
{
    public partial class PayrollReports
    {
        #region Ben_Rte
        // Purpose		: Computes benefit or vacation pers rate that will be used in computing the benefit pay on the paycheck.
        //	Passed		: PayGrp = pay group number
        //				  Typ = Calculation method: 1 = Gross, 2 = IRR, 3 = SIRR, 4 = Gross/Reg, 5 = Gross/Reg/Vac, 6 = Net, 7 = Gross/Net, 8 = SIRR Sal, 9 = OIRR Sal
        //                        10 = PIRR Sal, 11 = Fixed, 12 = M, 13 = 2Mx1.5, 14 = 1.5M, 15 = 2M, 16 = 2.5M, 17 = Max, 18 = Reg, 19 = Memo
        //				  EmpNum = worker # of this worker
        // Last Changed : Edited to add this new error handler 12/30/2011
        public static void Ben_Rte(decimal PayGrp, int Typ, decimal EmpNum, ref decimal VacRte, ref decimal HltRte, ref decimal PenRte, ref decimal OthRte, ref decimal PRte, ref decimal ORte, ref decimal SRte, ref decimal PBen, ref decimal OBen, ref decimal SBen, int Add_Deduct)
        {
            // The two report exception types pass through as they are; any other failure is
            // wrapped in CustomErrorException with "Error in Ben_Rte. " before its message, so
            // callers only meet ReportManager exception types.
            try
            {
                // Query buffers for the open/next/close calls; Qry_Data is read by select position
                // from index 1, so [1] is dednum and [2] is dedrte, and slot 0 is not read here.
                int[] Fld_Typs = new int[11];
                string[] Qry_Data = new string[3];
                string[] Fld_Names = new string[11];

                string Pth = string.Empty;
                string Fld_Values = string.Empty;
                string Qry = string.Empty;
                int Qry_Hnd = 0;
                int Qry_Typ = 0;
                int Stp = 0;
                decimal Ded;
                string Ded_Typ = string.Empty;
                int Clc_Typ = 0;
                int Clc_Typ_Right = 0;
                decimal Rte;

                //Init returns.
                VacRte = 0;
                // Every branch below only adds to these with +=, so they must start at zero; with
                // no benfit rows, or no row whose method has a case, the caller gets zeros rather
                // than the values it passed in.
                HltRte = 0;
                PenRte = 0;
                OthRte = 0;
                PRte = 0;
                ORte = 0;
                SRte = 0;
                PBen = 0;
                OBen = 0;
                SBen = 0;
                //
                if(PayGrp > 0)
                {
                    //Determine benefit group overrid flag.
                    if(DB.CBFunctions.Dbs_Get_Fld(DB.DataFunctions.GetDataPath(),"paygrp", "ovrrde", PayGrp.ToString(), "recnum") == "Y")
                    {
                        //determine the percentage rate by earn/ded type.
                        Pth = DB.CBFunctions.Dbs_Get_Fld(DB.DataFunctions.GetDataPath(),"paygrp", "payrt3,payrt2,payrt1", PayGrp.ToString(), "recnum");
                        // Str_Nxt_Str is called three times with index 1 on the same ref string,
                        // so each call must consume one tab-separated piece: PRte gets payrt3,
                        // ORte payrt2 and SRte payrt1, in select order.
                        PRte = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Pth, "\t"));
                        ORte = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Pth, "\t"));
                        SRte = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Pth, "\t"));
                        Fld_Values = "benfit.dednum,benfit.dedrte";
                        // Selects every benfit row of this pay group; PayGrp is formatted straight
                        // into the SQL text.
                        Qry = "Select " + Fld_Values + " from benfit Where paygrp = " + PayGrp.ToString();
                        // A non-zero handle means a row is loaded into Qry_Data; Dbs_Nxt_Qry
                        // supplies the next handle, and 0 ends the loop.
                        Qry_Hnd = DB.CBFunctions.Dbs_Opn_Qry(Stp, DB.DataFunctions.GetDataPath(), Qry, Qry_Data, ref Fld_Values, ref Qry_Typ, ref Fld_Typs, ref Fld_Names, ref Qry_Hnd);
                        while(Qry_Hnd != 0)
                        {
                            Ded = MBString.Str_Num_Val(Qry_Data[1]);
                            // The deduction number keys payded by recnum; clctyp and clcmth come
                            // back tab-separated and are split in that order into Clc_Typ and
                            // Clc_Typ_Right.
                            Ded_Typ = DB.CBFunctions.Dbs_Get_Fld(DB.DataFunctions.GetDataPath(),"payded", "clctyp,clcmth", Ded.ToString(), "recnum");
                            Clc_Typ = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Ded_Typ, "\t"));
                            Clc_Typ_Right = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Ded_Typ, "\t"));
                            // The clcmth value picks the multipliers. A row adds dedrte into the
                            // S, O and P Ben totals only when Clc_Typ is 2, or is 4 with
                            // Add_Deduct equal to 1. Separately, Typ decides whether
                            // Ben_Rte_Add_Ebn is called and with which Rte. Any clcmth value
                            // without a case here adds nothing.
                            switch(Clc_Typ_Right)
                            {
                                // Salary counts dedrte once in all three totals and calls
                                // Ben_Rte_Add_Ebn with Rte 1 for every Typ.
                                case 8 : //Salary
                                    if(Clc_Typ == 2 | (Add_Deduct == 1 & Clc_Typ == 4))
                                    {
                                        SBen = SBen + MBString.Str_Num_Val(Qry_Data[2]) * 1;
                                        OBen = OBen + MBString.Str_Num_Val(Qry_Data[2]) * 1;
                                        PBen = PBen + MBString.Str_Num_Val(Qry_Data[2]) * 1;
                                    }
                                    Rte = 1;
                                    Ben_Rte_Add_Ebn(Ded, MBString.Str_Num_Val(Qry_Data[2]), ref VacRte, ref PenRte, ref HltRte, ref OthRte, Rte);
                                    break;
                                // Overtime salary reaches SBen only, and reaches the category
                                // rates only when Typ is 1.
                                case 9 : //Overtime Salary
                                    if(Clc_Typ == 2 | (Add_Deduct == 1 & Clc_Typ == 4))
                                    {
                                        SBen = SBen + MBString.Str_Num_Val(Qry_Data[2]) * 1;
                                    }
                                    if(Typ == 1)
                                    {
                                        Rte = 1;
                                        Ben_Rte_Add_Ebn(Ded, MBString.Str_Num_Val(Qry_Data[2]), ref VacRte, ref PenRte, ref HltRte, ref OthRte, Rte);
                                    }
                                    break;
                                // M adds to OBen and PBen but not SBen; the category rates are
                                // touched only for Typ 2 and 3.
                                case 12 : //M
                                    if(Clc_Typ == 2 | (Add_Deduct == 1 & Clc_Typ == 4))
                                    {
                                        OBen = OBen + MBString.Str_Num_Val(Qry_Data[2]) * 1;
                                        PBen = PBen + MBString.Str_Num_Val(Qry_Data[2]) * 1;
                                    }
                                    switch(Typ)
                                    {
                                        case 2 : case 3 :
                                            Rte = 1;
                                            Ben_Rte_Add_Ebn(Ded, MBString.Str_Num_Val(Qry_Data[2]), ref VacRte, ref PenRte, ref HltRte, ref OthRte, Rte);
                                            break;
                                    }
                                    break;
                                // Example: dedrte 0.10 with Clc_Typ 2 adds 0.15 to OBen and 0.20
                                // to PBen and leaves SBen alone. Typ 2 then passes Rte 1.5 and Typ
                                // 3 passes Rte 2; other Typ values skip Ben_Rte_Add_Ebn.
                                case 13 : //2 times 1.5 M
                                    if((Clc_Typ == 2) || (Add_Deduct == 1 & Clc_Typ == 4))
                                    {
                                        OBen = OBen + MBString.Str_Num_Val(Qry_Data[2]) * 1.5M;
                                        PBen = PBen + MBString.Str_Num_Val(Qry_Data[2]) * 2;
                                    }
                                    switch(Typ)
                                    {
                                        case 2 :
                                            Rte = 1.5M;
                                            Ben_Rte_Add_Ebn(Ded, MBString.Str_Num_Val(Qry_Data[2]), ref VacRte, ref PenRte, ref HltRte, ref OthRte, Rte);
                                            break;
                                        case 3 :
                                            Rte = 2;
                                            Ben_Rte_Add_Ebn(Ded, MBString.Str_Num_Val(Qry_Data[2]), ref VacRte, ref PenRte, ref HltRte, ref OthRte, Rte);
                                            break;
                                    }
                                    break;
                                // Example: dedrte 0.10 adds 0.10 to SBen and 0.15 each to OBen and
                                // PBen. Typ 1, 4, 5 and 6 pass Rte 1, Typ 2 and 3 pass Rte 1.5,
                                // and other Typ values skip the call.
                                case 14 : //1.5 times M
                                    if((Clc_Typ == 2) || (Add_Deduct == 1 & Clc_Typ == 4))
                                    {
                                        SBen = SBen + MBString.Str_Num_Val(Qry_Data[2]) * 1;
                                        OBen = OBen + MBString.Str_Num_Val(Qry_Data[2]) * 1.5M;
                                        PBen = PBen + MBString.Str_Num_Val(Qry_Data[2]) * 1.5M;
                                    }
                                    switch(Typ)
                                    {
                                        case 1: case 4: case 5: case 6:
                                            Rte = 1;
                                            Ben_Rte_Add_Ebn(Ded, MBString.Str_Num_Val(Qry_Data[2]), ref VacRte, ref PenRte, ref HltRte, ref OthRte, Rte);
                                            break;
                                        case 2 : case 3 :
                                            Rte = 1.5M;
                                            Ben_Rte_Add_Ebn(Ded, MBString.Str_Num_Val(Qry_Data[2]), ref VacRte, ref PenRte, ref HltRte, ref OthRte, Rte);
                                            break;
                                    }
                                    break;
                                // Uses the same O and P multipliers as 13 (1.5 and 2) plus SBen at
                                // 1. Rte is 1 for Typ 1, 4, 5 and 6, 1.5 for Typ 2 and 2 for Typ
                                // 3.
                                case 15 : //2M
                                    if((Clc_Typ == 2) || (Add_Deduct == 1 & Clc_Typ == 4))
                                    {
                                        SBen = SBen + MBString.Str_Num_Val(Qry_Data[2]) * 1;
                                        OBen = OBen + MBString.Str_Num_Val(Qry_Data[2]) * 1.5M;
                                        PBen = PBen + MBString.Str_Num_Val(Qry_Data[2]) * 2;
                                    }
                                    switch(Typ)
                                    {
                                        case 1: case 4: case 5: case 6:
                                            Rte = 1;
                                            Ben_Rte_Add_Ebn(Ded, MBString.Str_Num_Val(Qry_Data[2]), ref VacRte, ref PenRte, ref HltRte, ref OthRte, Rte);
                                            break;
                                        case 2 :
                                            Rte = 1.5M;
                                            Ben_Rte_Add_Ebn(Ded, MBString.Str_Num_Val(Qry_Data[2]), ref VacRte, ref PenRte, ref HltRte, ref OthRte, Rte);
                                            break;
                                        case 3 :
                                            Rte = 2;
                                            Ben_Rte_Add_Ebn(Ded, MBString.Str_Num_Val(Qry_Data[2]), ref VacRte, ref PenRte, ref HltRte, ref OthRte, Rte);
                                            break;
                                    }
                                    break;
                                // Doubles dedrte into OBen and PBen and counts it once in SBen;
                                // Typ 2 and 3 pass Rte 2.
                                case 16 : //2xM
                                    if((Clc_Typ == 2) || (Add_Deduct == 1 & Clc_Typ == 4))
                                    {
                                        SBen = SBen + MBString.Str_Num_Val(Qry_Data[2]) * 1;
                                        OBen = OBen + MBString.Str_Num_Val(Qry_Data[2]) * 2;
                                        PBen = PBen + MBString.Str_Num_Val(Qry_Data[2]) * 2;
                                    }
                                    switch(Typ)
                                    {
                                        case 1: case 4: case 5: case 6:
                                            Rte = 1;
                                            Ben_Rte_Add_Ebn(Ded, MBString.Str_Num_Val(Qry_Data[2]), ref VacRte, ref PenRte, ref HltRte, ref OthRte, Rte);
                                            break;
                                        case 2 : case 3 :
                                            Rte = 2;
                                            Ben_Rte_Add_Ebn(Ded, MBString.Str_Num_Val(Qry_Data[2]), ref VacRte, ref PenRte, ref HltRte, ref OthRte, Rte);
                                            break;
                                    }
                                    break;
                                // Memo counts once in all three totals like Salary, but calls
                                // Ben_Rte_Add_Ebn only for Typ 1 to 3.
                                case 19 : //Memo
                                    if((Clc_Typ == 2) || (Add_Deduct == 1 & Clc_Typ == 4))
                                    {
                                        SBen = SBen + MBString.Str_Num_Val(Qry_Data[2]) * 1;
                                        OBen = OBen + MBString.Str_Num_Val(Qry_Data[2]) * 1;
                                        PBen = PBen + MBString.Str_Num_Val(Qry_Data[2]) * 1;
                                    }
                                    if(Typ == 1 | Typ == 2 | Typ == 3)
                                    {
                                        Rte = 1;
                                        Ben_Rte_Add_Ebn(Ded, MBString.Str_Num_Val(Qry_Data[2]), ref VacRte, ref PenRte, ref HltRte, ref OthRte, Rte);
                                    }
                                    break;
                            }
                            Qry_Hnd = DB.CBFunctions.Dbs_Nxt_Qry(Stp, Qry_Data, Fld_Values, Qry_Typ, Fld_Typs, Fld_Names);
                        }
                        Qry_Hnd = DB.CBFunctions.Dbs_Cls_Qry(ref Qry_Typ, Fld_Names);
                    }
                    else
                        Ben_Rte_Emp_Rte(EmpNum, ref PRte, ref ORte, ref SRte, ref SBen, ref OBen, ref PBen, ref VacRte, ref PenRte, ref HltRte, ref OthRte, Typ, Add_Deduct);
                }
                else
                    Ben_Rte_Emp_Rte(EmpNum, ref PRte, ref ORte, ref SRte, ref SBen, ref OBen, ref PBen, ref VacRte, ref PenRte, ref HltRte, ref OthRte, Typ, Add_Deduct);
            }
            catch (ZalriRix.ReportManager.CustomErrorException ce)
            {
                throw(ce);
            }
            catch (ZalriRix.ReportManager.NoRecordsFoundException nrfe)
            {
                throw(nrfe);
            }
            catch (Exception ex)
            {
                throw new ZalriRix.ReportManager.CustomErrorException("Error in Ben_Rte. " + ex.Message);
            }
        }
        #endregion

        #region Overloaded Ben_Rte
        // Calls Ben_Rte with Add_Deduct set to 0.
        private static void Ben_Rte(decimal PayGrp, int Typ, decimal EmpNum, ref decimal VacRte, ref decimal HltRte, ref decimal PenRte, ref decimal OthRte, ref decimal PRte, ref decimal ORte, ref decimal SRte, ref decimal PBen, ref decimal OBen, ref decimal SBen)
        {
            // Because Add_Deduct is 0 here, rows with Clc_Typ 4 never add to SBen, OBen or PBen;
            // only Clc_Typ 2 rows do.
            Ben_Rte(PayGrp, Typ, EmpNum, ref VacRte, ref HltRte, ref PenRte, ref OthRte, ref PRte, ref ORte, ref SRte, ref PBen, ref OBen, ref SBen, 0);
        }
        #endregion

        #region Red_Cmp_Dta
        // Purpose              : To add up the employee's paychecks by comp code.
        // Passed               : NumCde = the number of comp codes available 
        //                        EmpNum = worker's number
        //                        PayRcd = paycheck number that contains amount to reduce
        //                        TaxSte = tax state to check
        //                        CmpSal = compensation salary
        //                        SubGrs = gross wage old gross wage to work with
        //                        CmpCde = comp code array to use
        //                        RcdSte = determine record state or worker state flag
        //                        FstJob = First job number for checking
        //                        LstJob = Last job number for checking
        // Returns              : SubGrs = new gross
        //                        CdeLst() = Current comp code index
        //                        CdePay() = gross pay per comp code
        //                        CdeSub() = amount per comp
        //                        CdeHrs() = hours worked per comp
		//					      CdeOrv() = overtime worked per comp
        //                        CpFnd = True if comp codes exist else False
        public static void Red_Cmp_Dta(int NumCde, decimal EmpNum, decimal PayRcd, string TaxSte, decimal CmpSal, ref decimal SubGrs,
            ref int[] CmpCde, ref decimal[] CdePay, ref decimal[] CdeHrs, ref decimal[] CdeSub, ref decimal[] CdeOvt, ref int CpFnd, string RcdSte, decimal FstJob, decimal LstJob, bool isWashington)
        {
            // As in Ben_Rte, the two report exception types are rethrown unchanged, and anything
            // else becomes a CustomErrorException naming this method.
            try
            {
                string Fld_Values = string.Empty;
                string Qry = string.Empty;
                int Stp = 0;
                int Qry_Hnd = 0;
                int Qry_Typ = 0;
                decimal TtlHrs;
                decimal Sal;
                decimal Rte;
                int Typ;
                decimal Cmp;
                decimal Job;
                string Sta = string.Empty;
                int Wrk;
                int Indx;
                int OutSub = 0;

                // New fields added for use with Washington overtime calculations
                decimal OvtPnp = 0;

                // Qry_Data is read by select position from index 1: [1] paytyp, [2] hrswrk, [3]
                // cmpcde, [4] jobnum, [5] payrte, [6] bensub, [7] cmpsub, [8] pcerte, [9] pieces,
                // [10] cmpgrs.
                Fld_Values = "tmcdln.paytyp,tmcdln.hrswrk,tmcdln.cmpcde,tmcdln.jobnum,tmcdln.payrte,tmcdln.bensub,tmcdln.cmpsub,tmcdln.pcerte,tmcdln.pieces,tmcdln.cmpgrs";
                // Selects every time-card line of the single PayRcd record; the same Qry text is
                // reopened later for the second pass.
                Qry = "Select " + Fld_Values + " from tmcdLn Where recnum = " + PayRcd.ToString();

                int[] Fld_Typs = new int[11];
                string[] Qry_Data = new string[11];
                string[] Fld_Names = new string[11];

                Qry_Hnd = DB.CBFunctions.Dbs_Opn_Qry(Stp, DB.DataFunctions.GetDataPath(), Qry, Qry_Data, ref Fld_Values, ref Qry_Typ, ref Fld_Typs, ref Fld_Names, ref Qry_Hnd);
                TtlHrs = 0;
                // -1 is the found value for CpFnd; it stays 0 unless some line or the salary
                // fallback books an amount to a code.
                CpFnd = 0;
                Sal = 0;
                Rte = 0;
                // The four output arrays are replaced, not cleared, so anything the caller passed
                // in is discarded. They are sized NumCde + 1 and written only at positive indexes.
                // CdeOvt is returned all zero by this method.
                CdePay = new decimal[NumCde + 1];
                CdeSub = new decimal[NumCde + 1];
                CdeOvt = new decimal[NumCde + 1];
                CdeHrs = new decimal[NumCde + 1];

                // Bug L2142 : fix overtime calcuation
                if (CmpSal > 0)
                {
                    //   Hourly
                    if (Qry_Hnd == -1)
                    {
                        // First pass: sums hours of pay types 1 through 6 over every line of the
                        // paycheck, ignoring job and comp code. CmpSal can then be spread as a
                        // per-hour amount.
                        while (Qry_Hnd != 0)
                        {
                            Typ = (int)MBString.Str_Num_Val(Qry_Data[1]);
                            switch (Typ)
                            {
                                case 1: case 2: case 3: case 4: case 5: case 6:
                                    TtlHrs = TtlHrs + MBString.Str_Num_Val(Qry_Data[2]);
                                    break;
                            }
                            Qry_Hnd = DB.CBFunctions.Dbs_Nxt_Qry(Stp, Qry_Data, Fld_Values, Qry_Typ, Fld_Typs, Fld_Names);
                        }
                        // Example: CmpSal 400 over 32 + 8 hours gives Rte 10, and the second pass
                        // adds hours times 10 to each code's CdeSub. With no qualifying hours, Rte
                        // stays 0 and no division happens.
                        if (TtlHrs > 0)
                            Rte = CmpSal / TtlHrs;
                    }
                    else if (FstJob == 0 && LstJob == 0)
                    {
                        // When the open did not return -1 and no job range is set, the whole
                        // SubGrs is booked to the worker's own wrkcmp code. This happens only if
                        // that code's tax state equals TaxSte or TaxSte is empty.
                        Wrk = (int)MBString.Str_Num_Val(DB.CBFunctions.Dbs_Get_Fld(DB.DataFunctions.GetDataPath(), "employ", "wrkcmp", EmpNum.ToString(), "recnum"));
                        Sta = DB.CBFunctions.Dbs_Get_Fld(DB.DataFunctions.GetDataPath(), "wkrcmp", "taxste", Wrk.ToString(), "recnum");
                        if (Sta == TaxSte || TaxSte == "")
                        {
                            // Sch_Num_Lng looks up Wrk in CmpCde; only a positive result is
                            // treated as a hit.
                            Indx = MBNumber.Sch_Num_Lng(0, CmpCde, Wrk, CmpCde.GetUpperBound(0));
                            if (Indx > 0)
                            {
                                CpFnd = -1;
                                CdeSub[Indx] = SubGrs;
                                CdePay[Indx] = SubGrs;
                                Sal = SubGrs;
                            }
                        }
                    }
                }
                // Closes and reopens with fresh buffers so the second pass starts again from the
                // first line; this runs even when CmpSal is 0 and the first pass was skipped.
                Qry_Hnd = DB.CBFunctions.Dbs_Cls_Qry(ref Qry_Typ, Fld_Names);
                Fld_Names = new string[11];
                Qry_Data = new string[11]; ;
                Fld_Typs = new int[11];
                Qry_Hnd = DB.CBFunctions.Dbs_Opn_Qry(Stp, DB.DataFunctions.GetDataPath(), Qry, Qry_Data, ref Fld_Values, ref Qry_Typ, ref Fld_Typs, ref Fld_Names, ref Qry_Hnd);
                while (Qry_Hnd != 0)
                {
                    Cmp = MBString.Str_Num_Val(Qry_Data[3]);
                    Job = MBString.Str_Num_Val(Qry_Data[4]);

                    //Added filtering on jobs for consistency of Overtime calcs 3 compare, also fixes bug L503 
                    //where FstJOb and LstJob filtering was not passed onto Job_Cmp_Ded.cs

                    if (Cmp > 0)
                    {
                        // The job range is inclusive at both ends, and FstJob and LstJob both 0
                        // means no filter. Lines with cmpcde 0 or less never reach this test.
                        if ((Job >= FstJob && Job <= LstJob) || (FstJob == 0 && LstJob == 0))
                        {
                            // The tax state comes from the line's own comp code, not from the
                            // worker's.
                            Sta = DB.CBFunctions.Dbs_Get_Fld(DB.DataFunctions.GetDataPath(), "wkrcmp", "taxste", Cmp.ToString(), "recnum");
                            Wrk = (int)Cmp;
                            Indx = MBNumber.Sch_Num_Lng(0, CmpCde, Wrk, CmpCde.GetUpperBound(0));
                            // The state test only decides whether the per-code arrays and CpFnd
                            // change. Sal still gains cmpgrs for every in-range line of a handled
                            // pay type, so Sal can exceed the sum of CdePay when TaxSte filters
                            // out some codes.
                            if (Indx > 0)
                            {
                                Typ = (int)MBString.Str_Num_Val(Qry_Data[1]);
                                switch (Typ)
                                {
                                    // Example: 8 hours at payrte 15 with bensub 4 and Rte 10 adds
                                    // 8*15 + 4 + 8*10 = 204 to CdeSub, 8 to CdeHrs and the line's
                                    // cmpgrs to CdePay.
                                    case 1:
                                        if (Sta == TaxSte | TaxSte == "")
                                        {
                                            CpFnd = -1;
                                            CdeSub[Indx] = CdeSub[Indx] + MBString.Str_Num_Val(Qry_Data[2]) * MBString.Str_Num_Val(Qry_Data[5]) +
                                            MBString.Str_Num_Val(Qry_Data[6]) + MBString.Str_Num_Val(Qry_Data[2]) * Rte;
                                            CdeHrs[Indx] = CdeHrs[Indx] + MBString.Str_Num_Val(Qry_Data[2]);
                                            CdePay[Indx] = CdePay[Indx] + MBString.Str_Num_Val(Qry_Data[10]);
                                        }
                                        Sal = Sal + MBString.Str_Num_Val(Qry_Data[10]);
                                        break;
                                    case 4:
                                    case 5:
                                    case 6:
                                        // With isWashington set, types 4 to 6 bypass the per-code
                                        // arrays and Sal; their cmpgrs only builds OvtPnp, which
                                        // is handed to Vfy_Cmp_Ttl.
                                        if (!isWashington)
                                        {
                                            if (Sta == TaxSte | TaxSte == "")
                                            {
                                                CpFnd = -1;
                                                CdeSub[Indx] = CdeSub[Indx] + MBString.Str_Num_Val(Qry_Data[2]) * MBString.Str_Num_Val(Qry_Data[5]) +
                                                MBString.Str_Num_Val(Qry_Data[6]) + MBString.Str_Num_Val(Qry_Data[2]) * Rte;
                                                CdeHrs[Indx] = CdeHrs[Indx] + MBString.Str_Num_Val(Qry_Data[2]);
                                                CdePay[Indx] = CdePay[Indx] + MBString.Str_Num_Val(Qry_Data[10]);
                                            }
                                            Sal = Sal + MBString.Str_Num_Val(Qry_Data[10]);
                                        }
                                        else
                                        {
                                            OvtPnp += MBString.Str_Num_Val(Qry_Data[10]);
                                        }
                                        break;
                                    // Type 7 uses pieces times pcerte in place of hours times
                                    // payrte, but still adds the hours and the hourly Rte share.
                                    case 7:
                                        if (Sta == TaxSte | TaxSte == "")
                                        {
                                            CpFnd = -1;
                                            CdeSub[Indx] = CdeSub[Indx] + MBString.Str_Num_Val(Qry_Data[9]) * MBString.Str_Num_Val(Qry_Data[8]) +
                                            MBString.Str_Num_Val(Qry_Data[6]) + MBString.Str_Num_Val(Qry_Data[2]) * Rte;
                                            CdeHrs[Indx] = CdeHrs[Indx] + MBString.Str_Num_Val(Qry_Data[2]);
                                            CdePay[Indx] = CdePay[Indx] + MBString.Str_Num_Val(Qry_Data[10]);
                                        }
                                        Sal = Sal + MBString.Str_Num_Val(Qry_Data[10]);
                                        break;
                                    // Types 2 and 3 multiply hours by the cmpsub column in place
                                    // of payrte.
                                    case 2: case 3:
                                        if (Sta == TaxSte | TaxSte == "")
                                        {
                                            CpFnd = -1;
                                            CdeSub[Indx] = CdeSub[Indx] + MBString.Str_Num_Val(Qry_Data[2]) * MBString.Str_Num_Val(Qry_Data[7]) +
                                            MBString.Str_Num_Val(Qry_Data[6]) + MBString.Str_Num_Val(Qry_Data[2]) * Rte;
                                            CdeHrs[Indx] = CdeHrs[Indx] + MBString.Str_Num_Val(Qry_Data[2]);
                                            CdePay[Indx] = CdePay[Indx] + MBString.Str_Num_Val(Qry_Data[10]);
                                        }
                                        Sal = Sal + MBString.Str_Num_Val(Qry_Data[10]);
                                        break;
                                    // Type 9 adds payrte and bensub as flat amounts, with no hours
                                    // and no Rte share. A pay type with no case here, such as 8,
                                    // changes nothing, not even Sal.
                                    case 9:   //Salary
                                        if (Sta == TaxSte | TaxSte == "")
                                        {
                                            CpFnd = -1;
                                            CdeSub[Indx] = CdeSub[Indx] + MBString.Str_Num_Val(Qry_Data[5]) + MBString.Str_Num_Val(Qry_Data[6]);
                                            CdePay[Indx] = CdePay[Indx] + MBString.Str_Num_Val(Qry_Data[10]);
                                        }
                                        Sal = Sal + MBString.Str_Num_Val(Qry_Data[10]);
                                        break;
                                }
                            }
                            else
                            {
                                //Fix for bug L503. Need to stop report if missing Comp type is found.
                                WarningManager.Instance().Add("Warning: Missing compensation code#" + Cmp.ToString() + ". Enter this comp code and re-run report.");
                                // A comp code missing from CmpCde stops the run: the warning is
                                // queued, the stoplight turns red, the query is closed and the
                                // method returns. Vfy_Cmp_Ttl is not called, so SubGrs keeps its
                                // old value and the arrays hold only the lines read so far.
                                PrintingStopLight.IsRed = true; // set stoplight on error
                                Qry_Hnd = DB.CBFunctions.Dbs_Cls_Qry(ref Qry_Typ, Fld_Names);
                                return;
                            }
                        }
                    }
                    Qry_Hnd = DB.CBFunctions.Dbs_Nxt_Qry(Stp, Qry_Data, Fld_Values, Qry_Typ, Fld_Typs, Fld_Names);
                }
                Qry_Hnd = DB.CBFunctions.Dbs_Cls_Qry(ref Qry_Typ, Fld_Names);

                // SubGrs and CpFnd are passed by ref, so Vfy_Cmp_Ttl may change the gross and the
                // found flag. Stp and OutSub go in as 0, and OvtPnp carries the amounts held back
                // under isWashington.
                Vfy_Cmp_Ttl(FstJob, LstJob, RcdSte, TaxSte, PayRcd, ref SubGrs, Sal, EmpNum, ref CpFnd, CmpCde, CdePay, CdeSub, ref Stp, ref OutSub, OvtPnp);
            }
            catch (ZalriRix.ReportManager.CustomErrorException ce)
            {
                throw (ce);
            }
            catch (ZalriRix.ReportManager.NoRecordsFoundException nrfe)
            {
                throw (nrfe);
            }
            catch (Exception ex)
            {
                throw new ZalriRix.ReportManager.CustomErrorException("Error in Red_Cmp_Dta. " + ex.Message);
            }
        }
        #endregion
    }
}
