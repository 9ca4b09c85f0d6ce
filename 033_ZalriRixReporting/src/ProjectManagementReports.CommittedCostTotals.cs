/*
 * Adds one job's amounts into caller-supplied decimal arrays. The sources are change-order lines,
 * pending changes, payroll, posted job costs and purchase-order lines. Each array has one slot per
 * entry of the CstCde array, and slot 0 holds the running total across every matched code. Each
 * accumulating method builds a SQL query, reads the rows through MiddleMan_Extensions.ReadData and
 * splits each row with MBString.ConvertToStringArray, reading fields by position from 1 in the
 * order they are listed in Flds. A row's cost code is located in CstCde with MBNumber.Sch_Num_Cur
 * and counts only when the returned index is above zero, and arrays are never reset here, so
 * several methods can build up the same array. The *_Fil methods instead hand back raw multi-job
 * rows sorted by division, cost code and job.
 */
using System;
using Diagnostics = Sage.Diagnostics;
using System.Collections.Generic;
using NorveTor.SQL;
using ZalriRix.DataAccess;
using ZalriRix.NumberUtilities;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;

namespace ZalriRix.Reporting
{
    public partial class ProjectManagementReports
    {
        #region Public methods
        /// <summary>
        /// Adds the bdgprc amount of each status-1 change line for the job into ChgTtlUp or
        /// ChgTtlNoUp by its upgrade flag. When the line carries a vndctc value and POonly is 0, it
        /// also adds that amount, plus PST in the Canadian version, into CmtCon. All four arrays
        /// are indexed in step with CstCde.
        /// </summary>
        public static void Red_Chg_Upg(Connection connection, decimal Job, decimal[] CstCde, decimal[] ChgTtlNoUp, decimal[] CmtCon, decimal[] ChgTtlUp, int POonly)
        {
            try
            {
                var Flds = string.Empty;
                var SqlStr = string.Empty;
                int UB = 0;
                decimal PrcIdx = 0;
                int Idx = 0;
                int Upg = 0;

                // Positions after the split are 1 bdgprc, 2 cstcde, 3 vndctc, 4 upgrde, 5 vndnum
                // and 6 linref, and every index read below depends on this order.
                Flds = "sbcgln.bdgprc," + "sbcgln.cstcde," + "sbcgln.vndctc," + "prmchg.upgrde," + "sbcgln.vndnum," + "sbcgln.linref";
                SqlStr = "Select " + Flds + " from sbcgln," + "prmchg,sbcgln " + "Inner Join prmchg On prmchg.recnum = sbcgln.recnum " + "Where prmchg.jobnum = " + Job.ToString() + " And prmchg.status = 1";

                var RecFetchVI = new string[7];
                RowData SqlCsrVI = MiddleMan_Extensions.ReadData(connection, SqlStr);
                List<string> Rows = SqlCsrVI.GetFieldData();

                // The upper bound of CstCde is the highest index Sch_Num_Cur can return here, and
                // that index addresses the three total arrays directly, so each of them must be at
                // least as long as CstCde.
                UB = CstCde.GetUpperBound(0);
                foreach (string Row in Rows)
                {
                    RecFetchVI = MBString.ConvertToStringArray(Row);
                    PrcIdx = MBString.Str_Num_Val(RecFetchVI[2]);
                    // A cost code of zero, or a value that does not parse above zero, skips the
                    // row without looking it up.
                    if (PrcIdx > 0)
                    {
                        Idx = MBNumber.Sch_Num_Cur(1, CstCde, PrcIdx, UB);
                        if (Idx > 0)
                        {
                            Upg = (int)MBString.Str_Num_Val(RecFetchVI[4]);
                            // Only an upgrde value of exactly 1 counts as an upgrade, and every
                            // other value, including blank, goes to the non-upgrade totals. For
                            // example, bdgprc 500 with upgrde 1 at CstCde index 3 adds 500 to
                            // ChgTtlUp[3] and ChgTtlUp[0].
                            if (Upg == 1)
                            {
                                ChgTtlUp[Idx] = ChgTtlUp[Idx] + MBString.Str_Num_Val(RecFetchVI[1]);
                                ChgTtlUp[0] = ChgTtlUp[0] + MBString.Str_Num_Val(RecFetchVI[1]);
                            }
                            else
                            {
                                ChgTtlNoUp[Idx] = ChgTtlNoUp[Idx] + MBString.Str_Num_Val(RecFetchVI[1]);
                                ChgTtlNoUp[0] = ChgTtlNoUp[0] + MBString.Str_Num_Val(RecFetchVI[1]);
                            }
                            // Only lines with a non-blank vndctc count as committed contract
                            // amounts, and a non-zero POonly keeps this method from adding
                            // anything to CmtCon at all.
                            if (RecFetchVI[3].Trim().Length > 0 && POonly == 0)
                            {
                                CmtCon[Idx] = CmtCon[Idx] + MBString.Str_Num_Val(RecFetchVI[1]);
                                CmtCon[0] = CmtCon[0] + MBString.Str_Num_Val(RecFetchVI[1]);

                                // The Canadian tax step needs a linref to look up the sbcnln line,
                                // so a blank linref adds the plain amount with no PST.
                                if (GlobalValues.IsCanadaVersion && RecFetchVI[6].Length > 0)
                                {
                                    // GetField returns both requested columns in one tab-separated
                                    // string. Each Str_Nxt_Stx call removes the next value through
                                    // the ref argument, so the first call yields gstsbj and the
                                    // second pstsbj, matching the column order requested.
                                    var TaxSts = MiddleMan.GetField(connection, "sbcnln", "gstsbj,pstsbj", RecFetchVI[6], "linref");
                                    var GstSbj = MBString.Str_Nxt_Stx(ref TaxSts, "\t").ToUpper() == "Y";
                                    var PstSbj = MBString.Str_Nxt_Stx(ref TaxSts, "\t").ToUpper() == "Y";
                                    if (PstSbj)
                                    {
                                        // PST is worked out from the vendor number in position 5
                                        // and the bdgprc amount. It is added on top of the amount
                                        // already put into CmtCon, so CmtCon for that code ends up
                                        // holding the amount plus its PST.
                                        var PstAmt = GetPST(connection, MBString.Str_Num_Val(RecFetchVI[5]), MBString.Str_Num_Val(RecFetchVI[1]), GstSbj, PstSbj);
                                        CmtCon[Idx] = CmtCon[Idx] + PstAmt;
                                        CmtCon[0] = CmtCon[0] + PstAmt;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (CustomErrorException ex)
            {
                // The module's own exception types are logged and rethrown unchanged. Any other
                // exception is logged and replaced by a CustomErrorException whose message is
                // prefixed with the method's name, so callers only ever see these two types.
                Diagnostics.Log.Exception(ex, "", "");
                throw ex;
            }
            catch (NoRecordsFoundException ex)
            {
                Diagnostics.Log.Exception(ex, "", "");
                throw ex;
            }
            catch (Exception ex)
            {
                Diagnostics.Log.Exception(ex, "", "");
                throw new CustomErrorException("Error in Red_Chg_Upg. " + ex.Message);
            }
        }

        /// <summary>
        /// Adds pending-change amounts for the job's changes with status below 5 into PrmChgTtl by
        /// cost code. A change with status 1 contributes aprprc and any other status contributes
        /// reqprc, and OpnChg decides whether status-2 changes are counted.
        /// </summary>
        public static void Red_Prm_Chg(Connection connection, decimal Job, int OpnChg, decimal[] CstCde, decimal[] PrmChgTtl)
        {
            try
            {
                var Flds = string.Empty;
                var SqlStr = string.Empty;
                int UB = 0;
                decimal PrcIdx = 0;
                int Idx = 0;

                // Positions after the split are 1 status, 2 aprprc, 3 reqprc and 4 cstcde.
                Flds = "prmchg.status," + "pmcgln.aprprc," + "pmcgln.reqprc," + "pmcgln.cstcde";
                SqlStr = "Select " + Flds + " from pmcgln," + "prmchg,pmcgln " + "Inner Join prmchg On prmchg.recnum = pmcgln.recnum " + "Where prmchg.jobnum = " + Job.ToString() + " And prmchg.status < 5";

                var RecFetchPC = new string[5];
                RowData SqlCsrPC = MiddleMan_Extensions.ReadData(connection, SqlStr);
                List<string> Rows = SqlCsrPC.GetFieldData();

                UB = CstCde.GetUpperBound(0);
                foreach (string Row in Rows)
                {
                    RecFetchPC = MBString.ConvertToStringArray(Row);
                    // With OpnChg equal to -1 every fetched change is counted; any other value
                    // leaves out changes whose status is 2.
                    if (OpnChg == -1 || MBString.Str_Num_Val(RecFetchPC[1]) != 2)
                    {
                        PrcIdx = MBString.Str_Num_Val(RecFetchPC[4]);
                        if (PrcIdx > 0)
                        {
                            Idx = MBNumber.Sch_Num_Cur(1, CstCde, PrcIdx, UB);
                            if (Idx > 0)
                            {
                                // Status 1 takes the approved price and every other status takes
                                // the requested price. For example, with aprprc 900 and reqprc
                                // 1000, a status-1 change adds 900 and a status-3 change adds
                                // 1000.
                                if (MBString.Str_Num_Val(RecFetchPC[1]) == 1)
                                {
                                    PrmChgTtl[Idx] = PrmChgTtl[Idx] + MBString.Str_Num_Val(RecFetchPC[2]);
                                    PrmChgTtl[0] = PrmChgTtl[0] + MBString.Str_Num_Val(RecFetchPC[2]);
                                }
                                else
                                {
                                    PrmChgTtl[Idx] = PrmChgTtl[Idx] + MBString.Str_Num_Val(RecFetchPC[3]);
                                    PrmChgTtl[0] = PrmChgTtl[0] + MBString.Str_Num_Val(RecFetchPC[3]);
                                }
                            }
                        }
                    }
                }
            }
            catch (CustomErrorException ex)
            {
                Diagnostics.Log.Exception(ex, "", "");
                throw ex;
            }
            catch (NoRecordsFoundException ex)
            {
                Diagnostics.Log.Exception(ex, "", "");
                throw ex;
            }
            catch (Exception ex)
            {
                Diagnostics.Log.Exception(ex, "", "");
                throw new CustomErrorException("Error in Red_Prm_Upg. " + ex.Message);
            }
        }

        /// <summary>
        /// Adds aprprc into PrmChgTtl for only those pending changes of the job that have status 1
        /// and upgrde 1, indexed by cost code with the total in slot 0.
        /// </summary>
        public static void Red_Prm_Chg_Upg(Connection connection, decimal Job, decimal[] CstCde, decimal[] PrmChgTtl)
        {
            try
            {
                var Flds = string.Empty;
                var SqlStr = string.Empty;
                int UB = 0;
                decimal PrcIdx = 0;
                int Idx = 0;

                Flds = "prmchg.status," + "pmcgln.aprprc," + "pmcgln.cstcde";
                // Positions after the split are 1 status, 2 aprprc and 3 cstcde. The status and
                // upgrade filters are applied in SQL, so the loop needs no further checks.
                SqlStr = "Select " + Flds + " from pmcgln," + "prmchg,pmcgln " + "Inner Join prmchg On prmchg.recnum = pmcgln.recnum " + "Where prmchg.jobnum = " + Job.ToString() + " And prmchg.status = 1 And prmchg.upgrde = 1";

                var RecFetchUC = new string[4];
                RowData SqlCsrUC = MiddleMan_Extensions.ReadData(connection, SqlStr);
                List<string> Rows = SqlCsrUC.GetFieldData();

                UB = CstCde.GetUpperBound(0);
                foreach (string Row in Rows)
                {
                    RecFetchUC = MBString.ConvertToStringArray(Row);

                    // Rows with a cost code that is not above zero are skipped before the search.
                    PrcIdx = MBString.Str_Num_Val(RecFetchUC[3]);
                    if (PrcIdx > 0)
                    {
                        Idx = MBNumber.Sch_Num_Cur(1, CstCde, PrcIdx, UB);
                        if (Idx > 0)
                        {
                            PrmChgTtl[Idx] = PrmChgTtl[Idx] + MBString.Str_Num_Val(RecFetchUC[2]);
                            PrmChgTtl[0] = PrmChgTtl[0] + MBString.Str_Num_Val(RecFetchUC[2]);
                        }
                    }
                }
            }
            catch (CustomErrorException ex)
            {
                Diagnostics.Log.Exception(ex, "", "");
                throw ex;
            }
            catch (NoRecordsFoundException ex)
            {
                Diagnostics.Log.Exception(ex, "", "");
                throw ex;
            }
            catch (Exception ex)
            {
                Diagnostics.Log.Exception(ex, "", "");
                throw new CustomErrorException("Error in Red_Prm_Chg_Upg. " + ex.Message);
            }
        }

        /// <summary>
        /// Adds payroll cost for the job into CmtPay by cost code, first from time card lines whose
        /// payrec has status 1 and then from dlypyr rows. When ByPhs is non-zero, both queries are
        /// limited to phase Phs. Each pay type is mapped through systemPayTypes to a system type,
        /// which chooses the formula, and Rte is a percentage added on top.
        /// </summary>
        public static void Red_Ctm(Connection connection, decimal Job, decimal Rte, decimal[] CstCde, decimal[] CmtPay, int ByPhs, decimal Phs, Dictionary<int, int> systemPayTypes)
        {
            try
            {
                var Flds = string.Empty;
                var SqlStr = string.Empty;
                int UB = 0;
                decimal PrcIdx = 0;
                int Idx = 0;
                int Typ = 0;

                // Positions after the split are 1 cstcde, 2 paytyp, 3 hrswrk, 4 payrte, 5 pcerte
                // and 6 pieces, and the dlypyr query below keeps the same order so both loops read
                // the same positions.
                Flds = "tmcdln.cstcde," + "tmcdln.paytyp," + "tmcdln.hrswrk," + "tmcdln.payrte," + "tmcdln.pcerte," + "tmcdln.pieces";
                if (ByPhs == 0)
                {
                    SqlStr = "Select " + Flds + " From tmcdln," + "payrec,tmcdln " + "Inner Join PayRec On TmCdLn.RecNum = PayRec.RecNum " + "Where payrec.status = 1 And tmcdln.jobnum = " + Job.ToString();
                }
                else
                {
                    SqlStr = "Select " + Flds + " From tmcdln," + "payrec,tmcdln " + "Inner Join PayRec On TmCdLn.RecNum = PayRec.RecNum " + "Where payrec.status = 1 And tmcdln.jobnum = " + Job.ToString() + " And tmcdln.phsnum = " + Phs.ToString();
                }
                var RecFetchTM = new string[7];
                RowData SqlCsrTM = MiddleMan_Extensions.ReadData(connection, SqlStr);
                List<string> RowsTM = SqlCsrTM.GetFieldData();

                UB = CstCde.GetUpperBound(0);
                foreach (string Row in RowsTM)
                {
                    RecFetchTM = MBString.ConvertToStringArray(Row);
                    PrcIdx = MBString.Str_Num_Val(RecFetchTM[1]);
                    // Unlike the other readers, this one does not test the cost code for zero
                    // first and relies on the search result alone.
                    Idx = MBNumber.Sch_Num_Cur(1, CstCde, PrcIdx, UB);
                    if (Idx > 0)
                    {
                        Typ = (int)MBString.Str_Num_Val(RecFetchTM[2]);
                        // A pay type missing from systemPayTypes leaves systemType at 0, which
                        // falls to the default case, so that row adds nothing.
                        systemPayTypes.TryGetValue(Typ, out var systemType);
                        switch (systemType)
                        {
                            case 1:
                            case 2:
                            case 3:
                            case 4:
                            case 5:
                            case 6:
                                // System types 1 to 6 cost hours times rate, raised by Rte
                                // percent. For example, 8 hours at 25 with Rte 20 gives 8 × 25 ×
                                // 1.20 = 240, added to both the code's slot and slot 0.
                                CmtPay[Idx] = CmtPay[Idx] + MBString.Str_Num_Val(RecFetchTM[3]) * MBString.Str_Num_Val(RecFetchTM[4]) * (1.00M + Rte / 100);
                                CmtPay[0] = CmtPay[0] + MBString.Str_Num_Val(RecFetchTM[3]) * MBString.Str_Num_Val(RecFetchTM[4]) * (1.00M + Rte / 100);
                                break;
                            // System type 7 is piece work, pcerte times pieces with the same Rte
                            // uplift. For example, 10 pieces at 3 with Rte 20 gives 36.
                            case 7:
                                CmtPay[Idx] = CmtPay[Idx] + MBString.Str_Num_Val(RecFetchTM[5]) * MBString.Str_Num_Val(RecFetchTM[6]) * (1.00M + Rte / 100);
                                CmtPay[0] = CmtPay[0] + MBString.Str_Num_Val(RecFetchTM[5]) * MBString.Str_Num_Val(RecFetchTM[6]) * (1.00M + Rte / 100);
                                break;
                            // System type 8 adds payrte by itself, with neither hours nor the Rte
                            // uplift applied.
                            case 8:
                                CmtPay[Idx] = CmtPay[Idx] + MBString.Str_Num_Val(RecFetchTM[4]);
                                CmtPay[0] = CmtPay[0] + MBString.Str_Num_Val(RecFetchTM[4]);
                                break;
                            // System type 9 adds payrte with the Rte uplift but without
                            // multiplying by hours. For example, 100 with Rte 20 gives 120.
                            case 9:
                                CmtPay[Idx] = CmtPay[Idx] + MBString.Str_Num_Val(RecFetchTM[4]) * (1.00M + Rte / 100);
                                CmtPay[0] = CmtPay[0] + MBString.Str_Num_Val(RecFetchTM[4]) * (1.00M + Rte / 100);
                                break;
                            default:
                                break;
                        }
                    }
                }

                // The dlypyr query has no status join, so every dlypyr row for the job, and for
                // the phase when filtering, is counted.
                Flds = "dlypyr.cstcde," + "dlypyr.paytyp," + "dlypyr.payhrs," + "dlypyr.payrte," + "dlypyr.pcerte," + "dlypyr.pieces";
                if (ByPhs == 0)
                {
                    SqlStr = "Select " + Flds + " From dlypyr " + "Where dlypyr.jobnum = " + Job.ToString();
                }
                else
                {
                    SqlStr = "Select " + Flds + " From dlypyr " + "Where dlypyr.jobnum = " + Job.ToString() + " And dlypyr.phsnum = " + Phs.ToString();
                }
                UB = CstCde.GetUpperBound(0);

                RecFetchTM = new string[7];
                var SqlCsrDP = MiddleMan_Extensions.ReadData(connection, SqlStr);
                var RowsDP = SqlCsrDP.GetFieldData();
                UB = CstCde.GetUpperBound(0);
                // This second loop adds into the same CmtPay slots as the time card loop, so each
                // slot ends up holding both sources together.
                foreach (var Row in RowsDP)
                {
                    RecFetchTM = MBString.ConvertToStringArray(Row);
                    PrcIdx = MBString.Str_Num_Val(RecFetchTM[1]);
                    Idx = MBNumber.Sch_Num_Cur(1, CstCde, PrcIdx, UB);
                    if (Idx > 0)
                    {
                        Typ = (int)MBString.Str_Num_Val(RecFetchTM[2]);
                        systemPayTypes.TryGetValue(Typ, out var systemType);
                        switch (systemType)
                        {
                            case 1:
                            case 2:
                            case 3:
                            case 4:
                            case 5:
                            case 6:
                                CmtPay[Idx] = CmtPay[Idx] + MBString.Str_Num_Val(RecFetchTM[3]) * MBString.Str_Num_Val(RecFetchTM[4]) * (1.00M + Rte / 100);
                                CmtPay[0] = CmtPay[0] + MBString.Str_Num_Val(RecFetchTM[3]) * MBString.Str_Num_Val(RecFetchTM[4]) * (1.00M + Rte / 100);
                                break;
                            case 7:
                                CmtPay[Idx] = CmtPay[Idx] + MBString.Str_Num_Val(RecFetchTM[5]) * MBString.Str_Num_Val(RecFetchTM[6]) * (1.00M + Rte / 100);
                                CmtPay[0] = CmtPay[0] + MBString.Str_Num_Val(RecFetchTM[5]) * MBString.Str_Num_Val(RecFetchTM[6]) * (1.00M + Rte / 100);
                                break;
                            case 8:
                                CmtPay[Idx] = CmtPay[Idx] + MBString.Str_Num_Val(RecFetchTM[4]);
                                CmtPay[0] = CmtPay[0] + MBString.Str_Num_Val(RecFetchTM[4]);
                                break;
                            case 9:
                                CmtPay[Idx] = CmtPay[Idx] + MBString.Str_Num_Val(RecFetchTM[4]) * (1.00M + Rte / 100);
                                CmtPay[0] = CmtPay[0] + MBString.Str_Num_Val(RecFetchTM[4]) * (1.00M + Rte / 100);
                                break;
                            default:
                                break;
                        }
                    }
                }
            }
            catch (CustomErrorException ex)
            {
                Diagnostics.Log.Exception(ex, "", "");
                throw ex;
            }
            catch (NoRecordsFoundException ex)
            {
                Diagnostics.Log.Exception(ex, "", "");
                throw ex;
            }
            catch (Exception ex)
            {
                Diagnostics.Log.Exception(ex, "", "");
                throw new CustomErrorException("Error in Red_Ctm. " + ex.Message);
            }
        }

        /// <summary>
        /// Passes Phs as 0, so a non-zero ByPhs limits the queries to phase 0.
        /// </summary>
        public static void Red_Ctm(Connection connection, decimal Job, decimal Rte, decimal[] CstCde, decimal[] CmtPay, int ByPhs, Dictionary<int, int> systemPayTypes) =>
            Red_Ctm(connection, Job, Rte, CstCde, CmtPay, ByPhs, 0, systemPayTypes);

        /// <summary>
        /// Reads every phase of the job by passing ByPhs and Phs as 0.
        /// </summary>
        public static void Red_Ctm(Connection connection, decimal Job, decimal Rte, decimal[] CstCde, decimal[] CmtPay, Dictionary<int, int> systemPayTypes) =>
            Red_Ctm(connection, Job, Rte, CstCde, CmtPay, 0, 0, systemPayTypes);

        /// <summary>
        /// Reads time card and dlypyr payroll rows across all jobs for reports that walk rows
        /// themselves. It returns the row lists and their counts through the ref parameters, and
        /// each row begins with divnum, cstcde and jobnum, followed by paytyp, hours, payrte,
        /// pcerte and pieces.
        /// </summary>
        public static void Red_Ctm_Fil(Connection connection, string RptWhr, string[] TmcFil, ref int NumTmc, ref List<string> timeCardRows, string[] DlyFil, ref int NumDly, ref List<string> dailyRows)
        {
            try
            {
                string Flds = string.Empty;
                string SqlStr = string.Empty;
                string Fld2 = string.Empty;
                string SqlStr2 = string.Empty;
                string TmcRow = string.Empty;
                Flds = "cstcde.divnum," + "tmcdln.cstcde," + "tmcdln.jobnum," + "tmcdln.paytyp," + "tmcdln.hrswrk," + "tmcdln.payrte," + "tmcdln.pcerte," + "tmcdln.pieces";
                // A non-empty RptWhr is pasted verbatim after Where, and in this branch actrec is
                // joined on the job number so the condition can refer to actrec columns. An empty
                // RptWhr drops the actrec join altogether.
                if (RptWhr.Length > 0)
                {
                    SqlStr = "Select " + Flds + " From tmcdln," + "payrec,actrec,cstcde,tmcdln " + "Inner Join payrec On tmcdLn.recnum = payrec.recnum,tmcdln " + "inner join actrec on tmcdln.jobnum = actrec.recnum,tmcdln " + "inner join cstcde on tmcdln.cstcde = cstcde.recnum " + "Where " + RptWhr + " And tmcdln.jobnum > 0 And payrec.status = 1 And tmcdln.cstcde > 0";
                }
                else
                {
                    SqlStr = "Select " + Flds + " From tmcdln," + "payrec,cstcde,tmcdln " + "Inner Join payrec On tmcdln.recnum = payrec.recnum,tmcdln " + "inner join cstcde on tmcdln.cstcde = cstcde.recnum " + "Where payrec.status = 1 And tmcdln.jobnum > 0 And tmcdln.cstcde > 0";
                }
                // Rows come back sorted by division, cost code and job, and a caller walking them
                // in order can rely on that grouping.
                SqlStr = SqlStr + " order by cstcde.divnum,tmcdln.cstcde,tmcdln.jobnum";
                TmcFil = new string[9];
                RowData SqlCsrTmc = MiddleMan_Extensions.ReadData(connection, SqlStr);
                // The ref list is replaced outright, so rows from any earlier call are not kept.
                timeCardRows = SqlCsrTmc.GetFieldData();
                NumTmc = timeCardRows.Count;
                // The daily payroll columns keep the same order as the time card columns, which
                // lets one routine read rows from either list.
                Fld2 = "cstcde.divnum," + "dlypyr.cstcde," + "dlypyr.jobnum," + "dlypyr.paytyp," + "dlypyr.payhrs," + "dlypyr.payrte," + "dlypyr.pcerte," + "dlypyr.pieces";
                if (RptWhr.Length > 0)
                {
                    SqlStr2 = "Select " + Fld2 + " From dlypyr," + "actrec,cstcde,dlypyr " + "inner join actrec on dlypyr.jobnum = actrec.recnum,dlypyr " + "inner join cstcde on dlypyr.cstcde = cstcde.recnum " + "Where " + RptWhr + " And dlypyr.jobnum > 0 And dlypyr.cstcde > 0";
                }
                else
                {
                    SqlStr2 = "Select " + Fld2 + " From dlypyr,cstcde," + "dlypyr inner join cstcde on dlypyr.cstcde = cstcde.recnum " + "Where dlypyr.jobnum > 0 And dlypyr.cstcde > 0";
                }
                // Applies the same division, cost code and job order as the time card rows.
                SqlStr2 = SqlStr2 + " order by cstcde.divnum,dlypyr.cstcde,dlypyr.jobnum";
                DlyFil = new string[9];
                RowData SqlCsrDly = MiddleMan_Extensions.ReadData(connection, SqlStr2);
                dailyRows = SqlCsrDly.GetFieldData();
                NumDly = dailyRows.Count;

            }
            catch (CustomErrorException ex)
            {
                Diagnostics.Log.Exception(ex, "", "");
                throw ex;
            }
            catch (NoRecordsFoundException ex)
            {
                Diagnostics.Log.Exception(ex, "", "");
                throw ex;
            }
            catch (Exception ex)
            {
                Diagnostics.Log.Exception(ex, "", "");
                throw new CustomErrorException("Error in Red_Ctm_Fil. " + ex.Message);
            }
        }

        /// <summary>
        /// Adds posted job cost (jobcst rows with status 1) into CstTtl by cost code, limited to
        /// phase Phs when ByPhs is non-zero. When Developer and POonly are both 0, a cost whose
        /// ledger record leads to an acpinv row with a ctcnum is also subtracted from CmtCon, so
        /// that cost is taken back out of the committed contract figure.
        /// </summary>
        public static void Red_Jst(Connection connection, decimal Job, decimal[] CstCde, decimal[] CstTtl, decimal[] CmtCon, int Developer, int POonly, int ByPhs, decimal Phs)
        {
            try
            {
                var Flds = string.Empty;
                var SqlStr = string.Empty;
                int UB = 0;
                decimal PrcIdx = 0;
                int Idx = 0;
                string Rtg = string.Empty;

                // Positions after the split are 1 cstcde, 2 cstamt and 3 lgrrec.
                Flds = "jobcst.cstcde," + "jobcst.cstamt," + "jobcst.lgrrec";
                if (ByPhs == 0)
                {
                    SqlStr = "Select " + Flds + " From jobcst" + " Where jobnum = " + Job.ToString() + " And status = 1";
                }
                else
                {
                    SqlStr = "Select " + Flds + " From jobcst" + " Where jobnum = " + Job.ToString() + " And status = 1 And phsnum = " + Phs.ToString();
                }
                var JstRtn = new string[4];
                RowData JstCsr = MiddleMan_Extensions.ReadData(connection, SqlStr);
                List<string> Rows = JstCsr.GetFieldData();

                UB = CstCde.GetUpperBound(0);
                foreach (string Row in Rows)
                {
                    JstRtn = MBString.ConvertToStringArray(Row);
                    PrcIdx = MBString.Str_Num_Val(JstRtn[1]);
                    Idx = MBNumber.Sch_Num_Cur(1, CstCde, PrcIdx, UB);
                    if (Idx > 0)
                    {
                        // For example, a cstamt of 250 at CstCde index 2 adds 250 to CstTtl[2] and
                        // CstTtl[0].
                        CstTtl[Idx] = CstTtl[Idx] + MBString.Str_Num_Val(JstRtn[2]);
                        CstTtl[0] = CstTtl[0] + MBString.Str_Num_Val(JstRtn[2]);
                        // The invoice lookup is made only when lgrrec is above zero, which also
                        // saves a database call for costs with no ledger link.
                        if (Developer == 0 && POonly == 0 && MBString.Str_Num_Val(JstRtn[3]) > 0)
                        {
                            // An empty result means the linked invoice has no contract number, and
                            // the cost then stays out of CmtCon.
                            Rtg = MiddleMan.GetField(connection, "acpinv", "ctcnum", JstRtn[3], "lgrrec");
                            if (Rtg.Length > 0)
                            {
                                // This is the only place here that lowers a total. A slot goes
                                // below zero if no matching contract amount was added to CmtCon
                                // beforehand.
                                CmtCon[Idx] = CmtCon[Idx] - MBString.Str_Num_Val(JstRtn[2]);
                                CmtCon[0] = CmtCon[0] - MBString.Str_Num_Val(JstRtn[2]);
                            }
                        }
                    }
                }
            }
            catch (CustomErrorException ex)
            {
                Diagnostics.Log.Exception(ex, "", "");
                throw ex;
            }
            catch (NoRecordsFoundException ex)
            {
                Diagnostics.Log.Exception(ex, "", "");
                throw ex;
            }
            catch (Exception ex)
            {
                Diagnostics.Log.Exception(ex, "", "");
                throw new CustomErrorException("Error in Red_Jst. " + ex.Message);
            }
        }

        /// <summary>
        /// Passes Phs as 0, so a non-zero ByPhs limits the query to phase 0.
        /// </summary>
        public static void Red_Jst(Connection connection, decimal Job, decimal[] CstCde, decimal[] CstTtl, decimal[] CmtCon, int Developer, int POonly, int ByPhs) =>
            Red_Jst(connection, Job, CstCde, CstTtl, CmtCon, Developer, POonly, ByPhs, 0);

        /// <summary>
        /// Reads every phase of the job by passing ByPhs and Phs as 0.
        /// </summary>
        public static void Red_Jst(Connection connection, decimal Job, decimal[] CstCde, decimal[] CstTtl, decimal[] CmtCon, int Developer, int POonly) =>
            Red_Jst(connection, Job, CstCde, CstTtl, CmtCon, Developer, POonly, 0, 0);

        /// <summary>
        /// Reads status-1 jobcst rows across all jobs, each as divnum, cstcde, jobnum, cstamt and
        /// lgrrec. It returns them sorted by division, cost code and job through jobCostRows, with
        /// their count in NumJob.
        /// </summary>
        public static void Red_Jst_Fil(Connection connection, string RptWhr, string[] JobFil, ref int NumJob, ref List<string> jobCostRows)
        {
            try
            {
                var Flds = string.Empty;
                var SqlStr = string.Empty;
                var JstRow = string.Empty;
                Flds = "cstcde.divnum," + "jobcst.cstcde," + "jobcst.jobnum," + "jobcst.cstamt," + "jobcst.lgrrec";
                // A non-empty RptWhr is inserted verbatim after Where, with actrec joined on the
                // job number so the condition can refer to its columns. With no filter, only
                // cstcde is joined.
                if (RptWhr.Length > 0)
                {
                    SqlStr = "Select " + Flds + " From jobcst," + "actrec,cstcde,jobcst " + "inner join actrec on jobcst.jobnum = actrec.recnum,jobcst " + "inner join cstcde on jobcst.cstcde = cstcde.recnum " + "Where " + RptWhr + " And jobcst.status = 1";
                }
                else
                {
                    SqlStr = "Select " + Flds + " From jobcst," + "cstcde,jobcst " + "inner join cstcde on jobcst.cstcde = cstcde.recnum " + "Where jobcst.status = 1";
                }
                SqlStr = SqlStr + " order by cstcde.divnum,jobcst.cstcde,jobcst.jobnum";
                JobFil = new string[6];
                RowData SqlCsrJst = MiddleMan_Extensions.ReadData(connection, SqlStr);
                // The ref list is replaced outright by the fetched rows.
                jobCostRows = SqlCsrJst.GetFieldData();
                NumJob = jobCostRows.Count;
            }
            catch (CustomErrorException ex)
            {
                Diagnostics.Log.Exception(ex, "", "");
                throw ex;
            }
            catch (NoRecordsFoundException ex)
            {
                Diagnostics.Log.Exception(ex, "", "");
                throw ex;
            }
            catch (Exception ex)
            {
                Diagnostics.Log.Exception(ex, "", "");
                throw new CustomErrorException("Error in Red_Jst_Fil. " + ex.Message);
            }
        }

        /// <summary>
        /// Adds the open value of the job's purchase-order lines whose order status is below 5 into
        /// CmtPos by cost code, limited to phase Phs when ByPhs is non-zero. PST is added in the
        /// Canadian version, and sales tax is added when InclSales is 1.
        /// </summary>
        public static void Red_Pbl(Connection connection, decimal Job, decimal[] CstCde, decimal[] CmtPos, int Developer, int InclSales, int ByPhs, decimal Phs)
        {
            try
            {
                var Flds = string.Empty;
                var SqlStr = string.Empty;
                int UB = 0;
                decimal PrcIdx = 0;
                int Idx = 0;
                decimal Ext = 0;
                decimal SalesTx = 0;
                int Ven = 0;
                decimal Vnd = 0;
                decimal PO = 0;
                bool GstSbj = false;
                bool PstSbj = false;
                decimal PstAmt = 0;

                // Positions after the split are 1 cstcde, 2 linqty, 3 rcvdte, 4 cancel, 5 linprc,
                // 6 recnum, 7 taxdst, 8 gstsbj, 9 pstsbj, 10 vndnum and 11 taxabl. The whole row
                // array is also passed on to Red_Pbl_PchSlsTax.
                Flds = "pcorln.cstcde," + "pcorln.linqty," + "pcorln.rcvdte," + "pcorln.cancel," + "pcorln.linprc," + "pchord.recnum," + "pchord.taxdst," + "pcorln.gstsbj," + "pcorln.pstsbj," + "pchord.vndnum," + "pcorln.taxabl";
                if (ByPhs == 0)
                {
                    SqlStr = "Select " + Flds + " from pcorln," + "pchord,pcorln " + "Inner Join pchord On pchord.recnum = pcorln.recnum " + "Where pchord.jobnum = " + Job.ToString() + " And pchord.status < 5";
                }
                else
                {
                    SqlStr = "Select " + Flds + " from pcorln," + "pchord,pcorln " + "Inner Join pchord On pchord.recnum = pcorln.recnum " + "Where pchord.jobnum = " + Job.ToString() + " And pchord.status < 5 and pchord.phsnum = " + Phs.ToString();
                }
                var RecFetchPB = new string[12];
                RowData SqlCsrPB = MiddleMan_Extensions.ReadData(connection, SqlStr);
                List<string> Rows = SqlCsrPB.GetFieldData();

                UB = CstCde.GetUpperBound(0);
                foreach (string Row in Rows)
                {
                    RecFetchPB = MBString.ConvertToStringArray(Row);
                    PrcIdx = MBString.Str_Num_Val(RecFetchPB[1]);
                    if (PrcIdx > 0)
                    {
                        Idx = MBNumber.Sch_Num_Cur(1, CstCde, PrcIdx, UB);
                        if (Idx > 0)
                        {
                            // A Developer value of -1 counts the full line quantity. Any other
                            // value counts linqty less the rcvdte and cancel positions, and only
                            // when linqty is non-zero.
                            if (Developer == -1)
                            {
                                Ext = MBString.Str_Num_Val(RecFetchPB[2]);
                            }
                            else
                            {
                                Ext = 0;
                                if (MBString.Str_Num_Val(RecFetchPB[2]) != 0)
                                {
                                    // For example, linqty 10 with 4 in rcvdte and 1 in cancel
                                    // leaves Ext at 5, and at a linprc of 12 the amount is 60.
                                    Ext = MBString.Str_Num_Val(RecFetchPB[2]) - MBString.Str_Num_Val(RecFetchPB[3]) - MBString.Str_Num_Val(RecFetchPB[4]);
                                }
                            }
                            // Math.Abs lets a negative remaining quantity through as well, so it
                            // lowers the total, and only an exact zero skips the line.
                            if (Math.Abs(Ext) > 0)
                            {
                                // Ext times linprc is the line's open value, before any tax.
                                var amount = Ext * MBString.Str_Num_Val(RecFetchPB[5]);
                                GstSbj = RecFetchPB[8].ToUpper() == "Y";
                                PstSbj = RecFetchPB[9].ToUpper() == "Y";
                                // In the Canadian version, PST for a PST-subject line is added
                                // whatever InclSales is set to. The tax is worked out from the
                                // vendor number in position 10 and the open value.
                                if (GlobalValues.IsCanadaVersion & PstSbj)
                                {
                                    PstAmt = GetPST(connection, MBString.Str_Num_Val(RecFetchPB[10]), amount, GstSbj, PstSbj);
                                    CmtPos[Idx] = CmtPos[Idx] + PstAmt;
                                    CmtPos[0] = CmtPos[0] + PstAmt;
                                }
                                if (InclSales == 1)
                                {
                                    if (!GlobalValues.IsCanadaVersion)
                                    {
                                        // Outside the Canadian version, sales tax comes back
                                        // through the ref SalesTx and is added on top of the open
                                        // value. Ven, Vnd and PO are passed as their starting
                                        // value of 0.
                                        Red_Pbl_PchSlsTax(connection, ref SalesTx, Ext, RecFetchPB, Job, Ven, Vnd, PO, GlobalValues.CmpPer);
                                        CmtPos[Idx] = CmtPos[Idx] + (Ext * MBString.Str_Num_Val(RecFetchPB[5])) + SalesTx;
                                        CmtPos[0] = CmtPos[0] + (Ext * MBString.Str_Num_Val(RecFetchPB[5])) + SalesTx;
                                    }
                                    else
                                    {
                                        // The Canadian version adds only the open value here,
                                        // since PST was already added above and no separate sales
                                        // tax is worked out.
                                        CmtPos[Idx] = CmtPos[Idx] + amount;
                                        CmtPos[0] = CmtPos[0] + amount;
                                    }
                                }
                                else
                                {
                                    // With InclSales not equal to 1, only the open value is added,
                                    // with no sales tax, though any Canadian PST added above still
                                    // stays in.
                                    CmtPos[Idx] = CmtPos[Idx] + Ext * MBString.Str_Num_Val(RecFetchPB[5]);
                                    CmtPos[0] = CmtPos[0] + Ext * MBString.Str_Num_Val(RecFetchPB[5]);
                                }
                            }
                        }
                    }
                }
            }
            catch (CustomErrorException ex)
            {
                Diagnostics.Log.Exception(ex, "", "");
                throw ex;
            }
            catch (NoRecordsFoundException ex)
            {
                Diagnostics.Log.Exception(ex, "", "");
                throw ex;
            }
            catch (Exception ex)
            {
                Diagnostics.Log.Exception(ex, "", "");
                throw new CustomErrorException("Error in Red_Pbl. " + ex.Message);
            }
        }

        /// <summary>
        /// Reads every phase of the job by passing ByPhs and Phs as 0.
        /// </summary>
        public static void Red_Pbl(Connection connection, decimal Job, decimal[] CstCde, decimal[] CmtPos, int Developer, int InclSales) =>
            Red_Pbl(connection, Job, CstCde, CmtPos, Developer, InclSales, 0, 0);
        #endregion Public methods
    }
}
