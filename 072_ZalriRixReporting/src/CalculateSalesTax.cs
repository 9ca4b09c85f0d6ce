/*
 * Computes the sales tax on a taxable amount in a tax district by summing the tax of each entity
 * listed for that district, and writes a per-entity detail line to GlobalValues.TaxDtl.
 * Lgr_Clc_Stx reads the district's entity list, then gets each entity's name, rate, limit and
 * limit type from the database or, while BufferOn_Lgr_Clc_Stx is true, from static caches. The
 * limit type selects either a flat tax on the whole amount or CalcSubjectSalesTax.
 * CalcSubjectSalesTax taxes only the part still under the entity's limit after amounts already
 * invoiced for the job, location or client. The caches are static, so they persist across calls.
 */
using System;
using System.Data;

using ZalriRix.StringUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.DB;
using ZalriRix.ReportManager;

namespace ZalriRix.Reporting
{
    class CalculateSalesTax
    {
        #region private static fields for caching

        /// <summary>
        /// When true, district and entity lookups are read from and added to the caches below;
        /// every call shares these static fields.
        /// </summary>
        static bool BufferOn_Lgr_Clc_Stx;
        /// <summary>
        /// Number of cached districts; each uses one column of CachedDistricts_Lgr_Clc_Stx, as
        /// EntCnt does for entities.
        /// </summary>
        static int DistCnt_Lgr_Clc_Stx;
        static int EntCnt_Lgr_Clc_Stx;
        /// <summary>
        /// Row 0 holds the district number as text, row 1 the tab-separated entity list read for
        /// it.
        /// </summary>
        static string[,] CachedDistricts_Lgr_Clc_Stx;
        /// <summary>
        /// Row 0 holds the district number text joined directly to the entity id; row 1 holds name,
        /// rate, limit and limit type separated by tabs.
        /// </summary>
        static string[,] CachedEntities_Lgr_Clc_Stx;

        #endregion
        #region public static methods

        /// <summary>
        /// Returns the total tax on Taxable in district TxDst, or 0 when Taxable is 0, leaving
        /// TaxDtl empty. CallForm, SrvCntr, SrvLc, Job, Clnt and PrdSet matter only for limit types
        /// 2 to 5, which look up existing taxable amounts. Clnt is ref because type 5 may fill it
        /// from Job, and the caller sees that value.
        /// </summary>
        public static decimal Lgr_Clc_Stx(decimal Taxable, decimal Job, decimal TxDst, string CallForm, int SrvCntr, decimal SrvLc, ref decimal Clnt, int PrdSet)
        {
            decimal func_result = 0;
            int InnerResult = 0;
            string InnerFields = String.Empty;
            int FilHandle = 0;
            int QryCount = 0;
            string QueryName = String.Empty;
            string SQLStatement = String.Empty;
            int Result = 0;
            int TblHandle = 0;
            string SQLQuery = string.Empty;
            int Handle = 0;
            int BufLen = 0;
            string QueryTable = String.Empty;
            string TmpDtl = String.Empty;
            string CachedDtl = String.Empty;
            decimal TaxAmt = 0;
            decimal TotlTax = 0;
            decimal TaxRate = 0;

            string EntLine = String.Empty;
            int LimitType = 0;
            string EntName = String.Empty;
            decimal EntLimit = 0;
            decimal TotalJob = 0;
            decimal TotalLoc = 0;
            decimal TotalClient = 0;
            decimal ETaxable = 0;

            string[] BufArray;
            string[] FldArrayK1 = null;
            int[] HndArray;
            bool Tt_DstChd = false;
            bool Tt_EntChd = false;
            string DstBuf = String.Empty;
            string SaveDstBuf = String.Empty;

            // Cleared first, so the detail holds only the entities of this call.
            ZalriRix.ReportManager.GlobalValues.TaxDtl = "";

            if (Taxable != 0)
            {
                // With caching on, a linear search of the cached districts by TxDst text can avoid
                // a database read. On a miss the list is read and copied into SaveDstBuf so it can
                // be cached later in the loop.
                if (BufferOn_Lgr_Clc_Stx)
                {
                    int selectCntr = 0;
                    if (DistCnt_Lgr_Clc_Stx > 0)
                    {
                        for (selectCntr = 0; selectCntr <= (DistCnt_Lgr_Clc_Stx - 1); selectCntr += 1)
                        {
                            if (CachedDistricts_Lgr_Clc_Stx[0, selectCntr] == TxDst.ToString())
                            {
                                DstBuf = CachedDistricts_Lgr_Clc_Stx[1, selectCntr];
                                Tt_DstChd = true;
                                break;
                            }
                        }
                    }

                    if (Tt_DstChd == false)
                    {
                        DstBuf = DataFunctions.GetDataPath();
                        DstBuf = CBFunctions.Dbs_Get_Fld(DstBuf, "taxdst", "entty1,entty2,entty3,entty4,entty5", TxDst.ToString(), "recnum");
                        if (BufferOn_Lgr_Clc_Stx == true)
                        {
                            SaveDstBuf = DstBuf;
                        }
                    }
                }
                else
                {
                    DstBuf = DataFunctions.GetDataPath();
                    DstBuf = CBFunctions.Dbs_Get_Fld(DstBuf, "taxdst", "entty1,entty2,entty3,entty4,entty5", TxDst.ToString(), "recnum");
                }

                // Str_Nxt_Str removes one tab-separated entity from DstBuf on each pass, so the
                // loop ends when the list is used up. An empty list yields 0.
                while (DstBuf.Length > 0)
                {
                    // The job, client and location totals are reset for each entity.
                    TotalClient = 0;
                    TotalJob = 0;
                    TotalLoc = 0;

                    EntLine = MBString.Str_Nxt_Str(1, ref DstBuf, "\t");
                    if ((BufferOn_Lgr_Clc_Stx == true))
                    {
                        if ((EntCnt_Lgr_Clc_Stx > 0))
                        {
                            for (int selectCntr = 0; selectCntr <= (EntCnt_Lgr_Clc_Stx - 1); selectCntr += 1)
                            {
                                if ((CachedEntities_Lgr_Clc_Stx[0, selectCntr] == (TxDst.ToString() + EntLine)))
                                {
                                    // A hit unpacks name, rate, limit and limit type in the same
                                    // order the cache insert below stores them.
                                    CachedDtl = CachedEntities_Lgr_Clc_Stx[1, selectCntr];
                                    EntName = MBString.Str_Nxt_Str(1, ref CachedDtl, "\t");
                                    TaxRate = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref CachedDtl, "\t"));
                                    EntLimit = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref CachedDtl, "\t"));
                                    LimitType = (int)(MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref CachedDtl, "\t")));
                                    Tt_EntChd = true;
                                    break;
                                }
                            }
                        }
                    }

                    // On a miss only the name is read here; the rate fields are read below once
                    // the entity id is known to be non-empty.
                    if (Tt_EntChd == false)
                    {
                        string taxent;
                        taxent = "taxent";
                        EntName = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), taxent, "entnme", EntLine, "recnum");
                    }

                    // Blank entity slots in the district list add no tax and no detail line.
                    if (EntLine != "")
                    {
                        if (Tt_EntChd == false)
                        {
                            string taxent;
                            taxent = "taxent";
                            TmpDtl = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), taxent, "taxrt1,limit1,lmtyp1", EntLine, "recnum");

                            // taxrt1, limit1 and lmtyp1 come back as one tab-separated string and
                            // are split off in that order.
                            TaxRate = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref TmpDtl, "\t"));
                            EntLimit = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref TmpDtl, "\t"));
                            LimitType = (int)(MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref TmpDtl, "\t")));
                        }

                        // The district is cached with SaveDstBuf rather than DstBuf, because the
                        // loop is consuming DstBuf.
                        if(BufferOn_Lgr_Clc_Stx == true && !(Tt_DstChd))
                        {
                            DistCnt_Lgr_Clc_Stx++;
                            string[,] tt_TmpArray;
                            tt_TmpArray = new string[2, DistCnt_Lgr_Clc_Stx];
                            Array.Copy(CachedDistricts_Lgr_Clc_Stx, tt_TmpArray, Math.Min(CachedDistricts_Lgr_Clc_Stx.Length, tt_TmpArray.Length));
                            CachedDistricts_Lgr_Clc_Stx = tt_TmpArray;
                            CachedDistricts_Lgr_Clc_Stx[0, DistCnt_Lgr_Clc_Stx - 1] = TxDst.ToString();
                            CachedDistricts_Lgr_Clc_Stx[1, DistCnt_Lgr_Clc_Stx - 1] = SaveDstBuf;
                        }

                        // Entity values are cached as text, tab-separated in the order the hit
                        // branch above reads them back.
                        if ((BufferOn_Lgr_Clc_Stx == true) && !(Tt_EntChd))
                        {
                            EntCnt_Lgr_Clc_Stx++;
                            string[,] tt_TmpArray;
                            tt_TmpArray = new string[2, EntCnt_Lgr_Clc_Stx];
                            Array.Copy(CachedEntities_Lgr_Clc_Stx, tt_TmpArray, Math.Min(CachedEntities_Lgr_Clc_Stx.Length, tt_TmpArray.Length));
                            CachedEntities_Lgr_Clc_Stx = tt_TmpArray;
                            CachedEntities_Lgr_Clc_Stx[0, EntCnt_Lgr_Clc_Stx - 1] = TxDst.ToString() + EntLine;
                            CachedEntities_Lgr_Clc_Stx[1, EntCnt_Lgr_Clc_Stx - 1] = EntName + "\t" + TaxRate.ToString() + "\t" + EntLimit.ToString() + "\t" + LimitType.ToString();
                        }
                        switch (LimitType)
                        {
                            case 0:
                                // Flat tax on the whole amount, rounded to two places: 250.00 at
                                // 6.5 percent gives 16.25.
                                TaxAmt = MBNumber.Rnd_Num(Taxable * TaxRate / 100, 2);
                                ETaxable = Taxable;
                                TotlTax += TaxAmt;
                                break;
                            case 1:
                                // Type 1 caps at EntLimit alone, since all three running totals
                                // are still 0 here; e.g. a limit of 1000 with Taxable 1500 taxes
                                // 1000.
                                CalcSubjectSalesTax(TotalJob, TotalLoc, TotalClient, EntLimit, Taxable, ref TaxAmt, TaxRate, ref ETaxable, ref TotlTax);
                                break;
                            case 2:
                                // For form 3-2 only, type 2 sums acrinv.taxabl for this job and
                                // district, excluding status 5, into TotalJob, then taxes what
                                // remains under the limit. Other forms are taxed flat.
                                if (CallForm == "3-2")
                                {
                                    BufArray = new string[2];
                                    FldArrayK1 = new string[3];
                                    HndArray = new int[3];
                                    SQLStatement = "Select taxabl From acrinv where jobnum =" + Job.ToString() + " and taxdst =" + TxDst.ToString() + " and status <> 5";
                                    Result = CBFunctions.Dbs_Opn_Qry(TblHandle, DataFunctions.GetDataPath(), SQLStatement, BufArray, ref QueryTable, ref Handle, ref HndArray, ref FldArrayK1, ref BufLen);
                                    while (Result != 0)
                                    {
                                        TotalJob += MBString.Str_Num_Val(Convert.ToString(BufArray.GetValue(1)));
                                        Result = CBFunctions.Dbs_Nxt_Qry(0, BufArray, QueryTable, Handle, HndArray, FldArrayK1);
                                    }
                                    Result = CBFunctions.Dbs_Cls_Qry(ref Handle, FldArrayK1);
                                    CalcSubjectSalesTax(TotalJob, TotalLoc, TotalClient, EntLimit, Taxable, ref TaxAmt, TaxRate, ref ETaxable, ref TotlTax);
                                }
                                else
                                {
                                    TaxAmt = MBNumber.Rnd_Num(Taxable * TaxRate / 100, 2);
                                    ETaxable = Taxable;
                                    TotlTax += TaxAmt;
                                }
                                break;
                            case 3:
                                // Type 3 caps Taxable at EntLimit only for form 11-2 with SrvCntr
                                // -1; e.g. a limit of 800 with Taxable 1000 taxes 800. Otherwise
                                // the tax is flat.
                                if (CallForm == "11-2" && SrvCntr == -1)
                                {
                                    if (EntLimit < Taxable)
                                    {
                                        TaxAmt = MBNumber.Rnd_Num(EntLimit * TaxRate / 100, 2);
                                        ETaxable = EntLimit;
                                        TotlTax += TaxAmt;
                                    }
                                    else
                                    {
                                        TaxAmt = MBNumber.Rnd_Num(Taxable * TaxRate / 100, 2);
                                        ETaxable = Taxable;
                                        TotlTax += TaxAmt;
                                    }
                                }
                                else
                                {
                                    TaxAmt = MBNumber.Rnd_Num(Taxable * TaxRate / 100, 2);
                                    ETaxable = Taxable;
                                    TotlTax += TaxAmt;
                                }
                                break;
                            case 4:
                                // For form 11-2, type 4 sums srvinv.taxabl for this client,
                                // district and service location with status below 5 into TotalLoc,
                                // then applies the remaining limit. Other forms are taxed flat.
                                if (CallForm == "11-2")
                                {
                                    BufArray = new string[2];
                                    FldArrayK1 = new string[3];
                                    HndArray = new int[3];
                                    SQLStatement = "Select taxabl From srvinv where clnnum =" + Clnt.ToString() + " and taxdst =" + TxDst.ToString() + " and locnum = " + SrvLc.ToString() + " and status < 5";
                                    Result = CBFunctions.Dbs_Opn_Qry(TblHandle, DataFunctions.GetDataPath(), SQLStatement, BufArray, ref QueryTable, ref Handle, ref HndArray, ref FldArrayK1, ref BufLen);
                                    while (Result != 0)
                                    {
                                        TotalLoc += MBString.Str_Num_Val(Convert.ToString(BufArray.GetValue(1)));
                                        Result = CBFunctions.Dbs_Nxt_Qry(0, BufArray, QueryTable, Handle, HndArray, FldArrayK1);
                                    }
                                    Result = CBFunctions.Dbs_Cls_Qry(ref Handle, FldArrayK1);
                                    CalcSubjectSalesTax(TotalJob, TotalLoc, TotalClient, EntLimit, Taxable, ref TaxAmt, TaxRate, ref ETaxable, ref TotlTax);
                                }
                                else
                                {
                                    TaxAmt = MBNumber.Rnd_Num(Taxable * TaxRate / 100, 2);
                                    ETaxable = Taxable;
                                    TotlTax += TaxAmt;
                                }
                                break;
                            case 5:
                                // Type 5 needs a client. When Clnt is 0 it is read from actrec
                                // using Job as the record number, and because Clnt is ref the
                                // caller receives it.
                                if (Clnt == 0)
                                {
                                    string actrec;
                                    actrec = "actrec";
                                    Clnt = MBString.Str_Num_Val(CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), actrec, "clnnum", Job.ToString(), "recnum"));
                                }

                                QueryTable = "actrec.recnum";
                                SQLStatement = "Select " + QueryTable + " From actrec where clnnum =" + Clnt.ToString();
                                BufArray = new string[2];

                                // Dbs_Qry_Fil builds a result set of the client's actrec record
                                // numbers under QueryName and returns its count. Only when the
                                // count is positive are those records walked with Dbs_Fst_Fil and
                                // Dbs_Nxt_Fil.
                                QryCount = CBFunctions.Dbs_Qry_Fil("T", TblHandle, DataFunctions.GetDataPath(), ref SQLQuery, ref SQLStatement, ref QueryTable, ref QueryName);
                                if (QryCount > 0)
                                {
                                    Result = DataFunctions.Dbs_Fst_Fil(QueryName, out FilHandle, BufArray);
                                    while (Result != 0)
                                    {
                                        InnerFields = "acrinv.taxabl";
                                        // For each record number, acrinv.taxabl rows with that
                                        // jobnum in this district and period PrdSet, excluding
                                        // status 5, are added to TotalClient.
                                        SQLStatement = "Select " + InnerFields + " From acrinv where jobnum =" + MBString.Str_Num_Val(Convert.ToString(BufArray.GetValue(1))).ToString() + " and status <> 5 and taxdst =" + TxDst.ToString() + " and actper = " + PrdSet.ToString();
                                        string[] tt_BufArray = new string[2];
                                        FldArrayK1 = new string[3];
                                        HndArray = new int[3];
                                        InnerResult = CBFunctions.Dbs_Opn_Qry(TblHandle, DataFunctions.GetDataPath(), SQLStatement, tt_BufArray, ref InnerFields, ref Handle, ref HndArray, ref FldArrayK1, ref BufLen);
                                        while (InnerResult != 0)
                                        {
                                            TotalClient += MBString.Str_Num_Val(Convert.ToString(tt_BufArray.GetValue(1)));
                                            InnerResult = CBFunctions.Dbs_Nxt_Qry(0, tt_BufArray, InnerFields, Handle, HndArray, FldArrayK1);
                                        }
                                        InnerResult = CBFunctions.Dbs_Cls_Qry(ref Handle, FldArrayK1);
                                        Result = DataFunctions.Dbs_Nxt_Fil(QueryName, FilHandle, ref BufArray);
                                    }
                                }

                                // Service invoices for the client in this district and period with
                                // status below 5 are added too, so both invoice tables count
                                // against one limit.
                                SQLStatement = "Select taxabl From srvinv where clnnum =" + Clnt.ToString() + " and taxdst =" + TxDst.ToString() + " and status < 5 and actper = " + PrdSet.ToString();
                                BufArray = new string[2];
                                FldArrayK1 = new string[3];
                                HndArray = new int[3];
                                Result = CBFunctions.Dbs_Opn_Qry(TblHandle, DataFunctions.GetDataPath(), SQLStatement, BufArray, ref QueryTable, ref Handle, ref HndArray, ref FldArrayK1, ref BufLen);
                                while (Result != 0)
                                {
                                    TotalClient += MBString.Str_Num_Val(Convert.ToString(BufArray.GetValue(1)));
                                    Result = CBFunctions.Dbs_Nxt_Qry(0, BufArray, QueryTable, Handle, HndArray, FldArrayK1);
                                }
                                Result = CBFunctions.Dbs_Cls_Qry(ref Handle, FldArrayK1);
                                CalcSubjectSalesTax(TotalJob, TotalLoc, TotalClient, EntLimit, Taxable, ref TaxAmt, TaxRate, ref ETaxable, ref TotlTax);
                                break;
                        }

                        // Appends one line per taxed entity: id, a dash and the name, then the
                        // taxable amount, the rate to four decimals and the tax, separated by tabs
                        // and ended by a carriage return. A rate of 6.5 prints as 6.5000.
                        ZalriRix.ReportManager.GlobalValues.TaxDtl = ZalriRix.ReportManager.GlobalValues.TaxDtl + EntLine + " - " + EntName + "\t" + MBString.Str_Fmt_Cur(ETaxable).Trim() + "\t" + TaxRate.ToString("##0.0000") + "\t" + MBString.Str_Fmt_Cur(TaxAmt).Trim() + "\r";
                    }
                }
                // Each entity's tax is rounded before this sum, so the total is a sum of rounded
                // amounts.
                func_result = TotlTax;
            }

            return func_result;
        }
        #endregion

        #region private static methods

        /// <summary>
        /// Taxes the part of Taxable still under the limit: remaining is lmt1 minus the three
        /// totals, floored at 0, and the taxed base is the smaller of remaining and Taxable. E.g.
        /// limit 5000, totals 4200 and Taxable 1000 leave 800, taxed at 5 percent to 40.00; totals
        /// of 6000 give 0. ETax and ETaxable report this entity, and TtlTax accumulates.
        /// </summary>
        private static void CalcSubjectSalesTax(decimal TtlJob, decimal TtlLoc, decimal TtlCln, decimal lmt1, decimal Taxable, ref decimal ETax, decimal txr1, ref decimal ETaxable, ref decimal TtlTax)
        {
            decimal tmpLimit = 0;
            decimal tmpEntLimit = 0;
            decimal retval = 0;

            tmpLimit = TtlJob + TtlLoc + TtlCln;
            tmpEntLimit = lmt1 - tmpLimit;

            if (tmpEntLimit < 0)
            {
                tmpEntLimit = 0;
            }

            if (tmpEntLimit < Taxable)
            {
                retval = tmpEntLimit;
            }
            else
            {
                retval = Taxable;
            }

            ETax = MBNumber.Rnd_Num(retval * txr1 / 100, 2);
            ETaxable = retval;
            TtlTax += ETax;

        }
        #endregion
    }
}
