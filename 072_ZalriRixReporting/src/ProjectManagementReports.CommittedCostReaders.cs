/*
 * Builds per-cost-code money totals for one job from several record sets: change order lines,
 * timecard and daily payroll lines, job cost records, purchase order lines and prplin rows. It
 * also writes filtered temporary query files for reports. Each reader opens a query with
 * CBFunctions.Dbs_Opn_Qry and reads the row now in FldVal. It asks
 * NumberUtilities.MBNumber.Sch_Num_Cur for the slot of the row's cost code in the caller's CstCde
 * array, then adds the amount both to that slot and to slot 0 as a running grand total. It moves
 * on with Dbs_Nxt_Qry until the returned flag is zero, then calls Dbs_Cls_Qry. Amounts are only
 * ever added to the caller's arrays, never reset, so callers clear the arrays first and may merge
 * several readers into one array.
 */
using System;
using ZalriRix.DB;
using ZalriRix.ReportManager;

namespace ZalriRix.Reporting
{
    public partial class ProjectManagementReports
    {

        // creates a summary of the totals of the budget change orders by cost code.  Calling procedure
        // should dim and size the CstCde(500) and PrmChgTtl(500) arrays.  The total cost is in
        // PrmChgTtl(0) and the cost code subtotals are in PrmChgTtl(1) - PrmChgTtl(50)
        public static void Red_Prm_Chg(decimal Job, int OpnChg, decimal[] CstCde, decimal[] PrmChgTtl)
        {
            // The three catch blocks pass CustomErrorException and NoRecordsFoundException
            // straight to the caller. Any other exception, such as an index error from a result
            // array shorter than CstCde, is wrapped in a new CustomErrorException that carries the
            // original message.
            try
            {
                string SelFlds = String.Empty;
                string SqlStmt = String.Empty;
                int QryFil = 0;
                int FlgOpnChg;
                int CstCnt;
                CstCnt = 0;
                int CstFlg;
                int CstSub;
                CstSub = 0;
                decimal CstCod;
                CstCod = 0M;
                // FldLen and FmtFld go to the open call by reference and are then handed to every
                // next and close call, so the same instances must travel through the whole query.
                int[] FldLen = new int[11];
                // FldVal has five slots because the four selected fields are read from FldVal[1]
                // to FldVal[4]; slot 0 is never read here.
                string[] FldVal = new string[5];
                string[] FmtFld = new string[11];

                //  main routine begins
                SelFlds = "prmchg.status,pmcgln.aprprc,pmcgln.reqprc,pmcgln.cstcde";
                // The job number is written into the statement with decimal ToString, and only
                // change orders with a status below 5 are returned.
                SqlStmt = "Select " + SelFlds + " from pmcgln,prmchg,pmcgln Inner Join prmchg On prmchg.recnum = pmcgln.recnum Where prmchg.jobnum = " + Job.ToString() + " And prmchg.status < 5";
                // A nonzero flag means a row is waiting in FldVal; a zero flag skips the loop
                // entirely and leaves the caller's totals untouched.
                FlgOpnChg = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), SqlStmt, FldVal, ref SelFlds, ref QryFil, ref FldLen, ref FmtFld, ref CstCnt);

                // The upper bound of CstCde is the last slot searched, so a CstCde(500) array
                // gives a search range of 1 to 500.
                CstFlg = CstCde.GetUpperBound(0);
                while (FlgOpnChg != 0)
                {
                    // With OpnChg set to -1 every returned row counts; any other value skips rows
                    // whose status field is 2.
                    if (OpnChg == -1 || StringUtilities.MBString.Str_Num_Val(FldVal[1]) != 2)
                    {
                        CstCod = StringUtilities.MBString.Str_Num_Val(FldVal[4]);
                        // Rows whose cost code is zero, negative or parses to zero are never
                        // looked up.
                        if (CstCod > 0)
                        {
                            CstSub = NumberUtilities.MBNumber.Sch_Num_Cur(1, CstCde, CstCod, CstFlg);
                            // A subscript of zero or less means the cost code was not matched in
                            // CstCde; the row is then dropped entirely and does not reach slot 0
                            // either.
                            if (CstSub > 0)
                            {
                                // Status 1 rows add the aprprc field and every other status adds
                                // reqprc. For example, status 1 with aprprc 500 and reqprc 650
                                // adds 500 to the cost code slot and 500 to slot 0.
                                if (StringUtilities.MBString.Str_Num_Val(FldVal[1]) == 1)
                                {
                                    PrmChgTtl[CstSub] += StringUtilities.MBString.Str_Num_Val(FldVal[2]);
                                    PrmChgTtl[0] += StringUtilities.MBString.Str_Num_Val(FldVal[2]);
                                }
                                else
                                {
                                    PrmChgTtl[CstSub] += StringUtilities.MBString.Str_Num_Val(FldVal[3]);
                                    PrmChgTtl[0] += StringUtilities.MBString.Str_Num_Val(FldVal[3]);
                                }
                            }
                        }
                    }
                    // The next call refills FldVal and must run on every pass, including skipped
                    // rows, or the loop would see the same row again and never end.
                    FlgOpnChg = CBFunctions.Dbs_Nxt_Qry(0, FldVal, SelFlds, QryFil, FldLen, FmtFld);
                }

                // The close call takes QryFil by reference and is reached only when nothing inside
                // the loop threw.
                FlgOpnChg = CBFunctions.Dbs_Cls_Qry(ref QryFil, FmtFld);

            }
            catch (CustomErrorException cex)
            {
                throw cex;
            }
            catch (NoRecordsFoundException ex)
            {
                throw ex;
            }
            catch (Exception err)
            {
                throw new CustomErrorException("Error in Red_Prm_Upg. " + err.Message);
            }
        }

        // Gets Approved changes that are able to be upgraded
        public static void Red_Prm_Chg_Upg(decimal Job, decimal[] CstCde, decimal[] PrmChgTtl)
        {
            // Only rows with status 1 and upgrde 1 are selected, so unlike Red_Prm_Chg there is no
            // status test in the loop and aprprc is always the amount added.
            try
            {
                string SelFlds = String.Empty;
                string SqlStmt = String.Empty;
                int QryFil = 0;
                int FlgOpnChg;
                int CstCnt;
                CstCnt = 0;
                int CstFlg;
                int CstSub;
                CstSub = 0;
                decimal CstCod;
                CstCod = 0M;
                int[] FldLen = new int[11];
                // Four slots hold the three selected fields at FldVal[1] to FldVal[3].
                string[] FldVal = new string[4];
                string[] FmtFld = new string[11];

                //  main routine begins
                //  select prmchg.status,pmcgln.aprprc,pmcgln.cstcde
                SelFlds = "prmchg.status,pmcgln.aprprc,pmcgln.cstcde";
                SqlStmt = "Select " + SelFlds + " from pmcgln,prmchg,pmcgln Inner Join prmchg On prmchg.recnum = pmcgln.recnum Where prmchg.jobnum = " + Job.ToString() + " And prmchg.status = 1 And prmchg.upgrde = 1";
                FlgOpnChg = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), SqlStmt, FldVal, ref SelFlds, ref QryFil, ref FldLen, ref FmtFld, ref CstCnt);

                CstFlg = CstCde.GetUpperBound(0);
                while (FlgOpnChg != 0)
                {
                    // The cost code is the third selected field in this query, so it comes from
                    // FldVal[3] rather than FldVal[4].
                    CstCod = StringUtilities.MBString.Str_Num_Val(FldVal[3]);
                    if (CstCod > 0)
                    {
                        CstSub = NumberUtilities.MBNumber.Sch_Num_Cur(1, CstCde, CstCod, CstFlg);
                        if (CstSub > 0)
                        {
                            // For example, two matched lines with aprprc 100 and 250 on the same
                            // cost code leave 350 in that slot and add 350 to slot 0.
                            PrmChgTtl[CstSub] += StringUtilities.MBString.Str_Num_Val(FldVal[2]);
                            PrmChgTtl[0] += StringUtilities.MBString.Str_Num_Val(FldVal[2]);
                        }
                    }
                    FlgOpnChg = CBFunctions.Dbs_Nxt_Qry(0, FldVal, SelFlds, QryFil, FldLen, FmtFld);
                }

                FlgOpnChg = CBFunctions.Dbs_Cls_Qry(ref QryFil, FmtFld);

            }
            catch (CustomErrorException cex)
            {
                throw cex;
            }
            catch (NoRecordsFoundException ex)
            {
                throw ex;
            }
            catch (Exception err)
            {
                throw new CustomErrorException("Error in Red_Prm_Chg_Upg. " + err.Message);
            }
        }

        // creates a summary of the committed payroll costs by cost code.    The total cost of
        // committed payroll is in CmtPay(0) with the cost code subtotals in CmtPay(1) - CmtPay(50)
        // provided that by phase is not set on.  The calling procedure should dim and size the
        // CstCde(500) and CmtPay(500) arrays and pass in the cost code array and zero out
        // the total  array.
        public static void Red_Ctm(decimal Job, decimal Rte, decimal[] CstCde, decimal[] CmtPay, int ByPhs, decimal Phs)
        {
            // Two sources are summed into the same CmtPay array: first timecard lines joined to
            // payrec rows with status 1, then daily payroll lines. Both use the same pay-type
            // formulas and the same percentage Rte.
            try
            {
                string SelFlds = String.Empty;
                string SqlStmt = String.Empty;
                int QryFil = 0;
                int FlgTmc;
                int CstCnt;
                CstCnt = 0;
                int CstFlg;
                int CstSub;
                CstSub = 0;
                decimal CstCod;
                CstCod = 0M;
                int PayTyp;
                int[] FldLen = new int[11];
                // Seven slots hold the six selected fields at FldVal[1] to FldVal[6].
                string[] FldVal = new string[7];
                string[] FmtFld = new string[11];

                //  open timecard payroll lines
                //  select tmcdln.cstcde,tmcdln.paytyp,tmcdln.hrswrk,tmcdln.payrte,tmcdln.pcerte,tmcdln.pieces
                SelFlds = "tmcdln.cstcde,tmcdln.paytyp,tmcdln.hrswrk,tmcdln.payrte,tmcdln.pcerte,tmcdln.pieces";
                // When ByPhs is 0 the Phs argument is ignored; any other ByPhs value adds a phsnum
                // filter equal to Phs.
                if (ByPhs == 0)
                {
                    SqlStmt = "Select " + SelFlds + " From tmcdln,payrec,tmcdln Inner Join PayRec On TmCdLn.RecNum = PayRec.RecNum Where payrec.status = 1 And tmcdln.jobnum = " + Job.ToString();
                }
                else
                {
                    SqlStmt = "Select " + SelFlds + " From tmcdln,payrec,tmcdln Inner Join PayRec On TmCdLn.RecNum = PayRec.RecNum Where payrec.status = 1 And tmcdln.jobnum = " + Job.ToString() + " And tmcdln.phsnum = " + Phs.ToString();
                }
                FlgTmc = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), SqlStmt, FldVal, ref SelFlds, ref QryFil, ref FldLen, ref FmtFld, ref CstCnt);

                CstFlg = CstCde.GetUpperBound(0);
                while (FlgTmc != 0)
                {
                    CstCod = StringUtilities.MBString.Str_Num_Val(FldVal[1]);
                    // Unlike the change order readers, there is no test for a positive cost code
                    // first; the lookup result alone decides whether the row counts.
                    CstSub = NumberUtilities.MBNumber.Sch_Num_Cur(1, CstCde, CstCod, CstFlg);
                    if (CstSub > 0)
                    {
                        // The pay type is cast to int, so any fraction is dropped; values outside
                        // 1 to 9 match no case and add nothing.
                        PayTyp = (int)StringUtilities.MBString.Str_Num_Val(FldVal[2]);
                        switch (PayTyp)
                        {
                            case 1:
                            case 2:
                            case 3:
                            case 4:
                            case 5:
                            case 6:
                                // Pay types 1 to 6 add hours times pay rate, raised by Rte
                                // percent. For example, 8 hours at 25.00 with Rte 20 gives 8 × 25
                                // × 1.20 = 240.
                                CmtPay[CstSub] += StringUtilities.MBString.Str_Num_Val(FldVal[3]) * StringUtilities.MBString.Str_Num_Val(FldVal[4]) * (1 + (Rte / 100.0M));
                                CmtPay[0] += StringUtilities.MBString.Str_Num_Val(FldVal[3]) * StringUtilities.MBString.Str_Num_Val(FldVal[4]) * (1 + (Rte / 100.0M));
                                break;

                            case 7:
                                // Pay type 7 uses the fifth and sixth fields instead of hours and
                                // rate. For example, 0.50 times 100 with Rte 10 gives 55.
                                CmtPay[CstSub] += StringUtilities.MBString.Str_Num_Val(FldVal[5]) * StringUtilities.MBString.Str_Num_Val(FldVal[6]) * (1 + (Rte / 100.0M));
                                CmtPay[0] += StringUtilities.MBString.Str_Num_Val(FldVal[5]) * StringUtilities.MBString.Str_Num_Val(FldVal[6]) * (1 + (Rte / 100.0M));
                                break;

                            case 8:
                                // Pay type 8 adds the pay rate field as a flat amount, with no Rte
                                // increase.
                                CmtPay[CstSub] += StringUtilities.MBString.Str_Num_Val(FldVal[4]);
                                CmtPay[0] += StringUtilities.MBString.Str_Num_Val(FldVal[4]);
                                break;

                            case 9:
                                // Pay type 9 adds the same flat field but applies Rte, so 300 with
                                // Rte 10 adds 330.
                                CmtPay[CstSub] += StringUtilities.MBString.Str_Num_Val(FldVal[4]) * (1 + (Rte / 100.0M));
                                CmtPay[0] += StringUtilities.MBString.Str_Num_Val(FldVal[4]) * (1 + (Rte / 100.0M));
                                break;
                        }
                    }

                    FlgTmc = CBFunctions.Dbs_Nxt_Qry(0, FldVal, SelFlds, QryFil, FldLen, FmtFld);
                }
                // The timecard query is closed before QryFil is reused for the daily payroll
                // query.
                FlgTmc = CBFunctions.Dbs_Cls_Qry(ref QryFil, FmtFld);

                // open daily payroll lines
                // select dlypyr.cstcde,dlypyr.paytyp,dlypyr.payhrs,dlypyr.payrte,dlypyr.pcerte,dlypyr.pieces
                SelFlds = "dlypyr.cstcde,dlypyr.paytyp,dlypyr.payhrs,dlypyr.payrte,dlypyr.pcerte,dlypyr.pieces";
                // This query has no payrec join or status filter, so every daily payroll line for
                // the job, and for the phase when ByPhs is set, is read.
                if (ByPhs == 0)
                {
                    SqlStmt = "Select " + SelFlds + " From dlypyr Where dlypyr.jobnum = " + Job.ToString();
                }
                else
                {
                    SqlStmt = "Select " + SelFlds + " From dlypyr Where dlypyr.jobnum = " + Job.ToString() + " And dlypyr.phsnum = " + Phs.ToString();
                }
                CstFlg = CstCde.GetUpperBound(0);
                // Fresh buffers give the second query its own arrays instead of the ones the first
                // query's calls received by reference.
                FldLen = new int[11];
                FldVal = new string[7];
                FmtFld = new string[11];
                FlgTmc = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), SqlStmt, FldVal, ref SelFlds, ref QryFil, ref FldLen, ref FmtFld, ref CstCnt);

                CstFlg = CstCde.GetUpperBound(0);
                while (FlgTmc != 0)
                {
                    // The daily payroll fields are selected in the same order as the timecard
                    // fields, so the same slot numbers and formulas apply column for column.
                    CstCod = StringUtilities.MBString.Str_Num_Val(FldVal[1]);
                    CstSub = NumberUtilities.MBNumber.Sch_Num_Cur(1, CstCde, CstCod, CstFlg);
                    if (CstSub > 0)
                    {
                        PayTyp = (int)StringUtilities.MBString.Str_Num_Val(FldVal[2]);
                        switch (PayTyp)
                        {
                            case 1:
                            case 2:
                            case 3:
                            case 4:
                            case 5:
                            case 6:
                                CmtPay[CstSub] += StringUtilities.MBString.Str_Num_Val(FldVal[3]) * StringUtilities.MBString.Str_Num_Val(FldVal[4]) * (1 + (Rte / 100.0M));
                                CmtPay[0] += StringUtilities.MBString.Str_Num_Val(FldVal[3]) * StringUtilities.MBString.Str_Num_Val(FldVal[4]) * (1 + (Rte / 100.0M));
                                break;

                            case 7:
                                CmtPay[CstSub] += StringUtilities.MBString.Str_Num_Val(FldVal[5]) * StringUtilities.MBString.Str_Num_Val(FldVal[6]) * (1 + (Rte / 100.0M));
                                CmtPay[0] += StringUtilities.MBString.Str_Num_Val(FldVal[5]) * StringUtilities.MBString.Str_Num_Val(FldVal[6]) * (1 + (Rte / 100.0M));
                                break;

                            case 8:
                                CmtPay[CstSub] += StringUtilities.MBString.Str_Num_Val(FldVal[4]);
                                CmtPay[0] += StringUtilities.MBString.Str_Num_Val(FldVal[4]);
                                break;

                            case 9:
                                CmtPay[CstSub] += StringUtilities.MBString.Str_Num_Val(FldVal[4]) * (1 + (Rte / 100.0M));
                                CmtPay[0] += StringUtilities.MBString.Str_Num_Val(FldVal[4]) * (1 + (Rte / 100.0M));
                                break;
                        }
                    }
                    FlgTmc = CBFunctions.Dbs_Nxt_Qry(0, FldVal, SelFlds, QryFil, FldLen, FmtFld);
                }

                FlgTmc = CBFunctions.Dbs_Cls_Qry(ref QryFil, FmtFld);
            }
            catch (CustomErrorException cex)
            {
                throw cex;
            }
            catch (NoRecordsFoundException ex)
            {
                throw ex;
            }
            catch (Exception err)
            {
                throw new CustomErrorException("Error in Red_Ctm. " + err.Message);
            }
        }
        public static void Red_Ctm(decimal Job, decimal Rte, decimal[] CstCde, decimal[] CmtPay, int ByPhs)
        {
            // Forwards with Phs 0; when ByPhs is nonzero, this makes the query filter on phase 0.
            Red_Ctm(Job, Rte, CstCde, CmtPay, ByPhs, 0);
        }
        public static void Red_Ctm(decimal Job, decimal Rte, decimal[] CstCde, decimal[] CmtPay)
        {
            // Forwards with ByPhs 0, so all phases of the job are summed.
            Red_Ctm(Job, Rte, CstCde, CmtPay, 0, 0);
        }
		
        // used to create already filtered timecard and daily payroll temporary files to be used for
        // any report desirable.
        public static void Red_Ctm_Fil(string RptWhr, string[] TmcFil, ref int NumTmc, ref string QryFilTmc, string[] DlyFil, ref int NumDly, ref string QryFilDly)
        {
            string SelFlds = String.Empty;
            string SqlStmt = String.Empty;
            // Both Dbs_Qry_Fil calls get a DoLock of 0 and an empty LockStr.
            int DoLock = 0;
            string QryFil = String.Empty;
            string LockStr = String.Empty;
            try
            {
                // Each row carries cstcde.divnum, the cost code and the job number ahead of the
                // pay fields, so reports can group by division, cost code and job.
                SelFlds = "cstcde.divnum,tmcdln.cstcde,tmcdln.jobnum,tmcdln.paytyp,tmcdln.hrswrk,tmcdln.payrte,tmcdln.pcerte,tmcdln.pieces";
                // A null RptWhr makes this Length test throw; the last catch then wraps that
                // exception in a CustomErrorException.
                if (RptWhr.Length > 0)
                {
                    // A non-empty RptWhr is inserted as written before the fixed conditions, so it
                    // must be valid SQL over the joined tables. It may refer to actrec, which is
                    // joined only in this branch.
                    SqlStmt = "Select " + SelFlds + " From tmcdln,payrec,actrec,cstcde,tmcdln Inner Join payrec On tmcdLn.recnum = payrec.recnum,tmcdln inner join actrec on tmcdln.jobnum = actrec.recnum,tmcdln inner join cstcde on tmcdln.cstcde = cstcde.recnum Where " + RptWhr + " And tmcdln.jobnum > 0 And payrec.status = 1 And tmcdln.cstcde > 0";
                }
                else
                {
                    SqlStmt = "Select " + SelFlds + " From tmcdln,payrec,cstcde,tmcdln Inner Join payrec On tmcdln.recnum = payrec.recnum,tmcdln inner join cstcde on tmcdln.cstcde = cstcde.recnum Where payrec.status = 1 And tmcdln.jobnum > 0 And tmcdln.cstcde > 0";
                }
                // Ordering by division, cost code and job puts rows in the sequence a report
                // subtotals on.
                SqlStmt = SqlStmt + " order by cstcde.divnum,tmcdln.cstcde,tmcdln.jobnum";
                TmcFil = new string[9];
                // The count returned by Dbs_Qry_Fil goes to NumTmc, and QryFilTmc is passed by
                // reference.
                NumTmc = CBFunctions.Dbs_Qry_Fil("T", DoLock, DataFunctions.GetDataPath(), ref LockStr, ref SqlStmt, ref SelFlds, ref QryFilTmc);

                // The daily payroll file uses the same column order as the timecard file. As in
                // Red_Ctm, it has no payrec status filter.
                SelFlds = "cstcde.divnum,dlypyr.cstcde,dlypyr.jobnum,dlypyr.paytyp,dlypyr.payhrs,dlypyr.payrte,dlypyr.pcerte,dlypyr.pieces";
                if (RptWhr.Length > 0)
                {
                    // Here QryFil holds SQL text, not the integer query handle it holds in the
                    // reader methods.
                    QryFil = "Select " + SelFlds + " From dlypyr,actrec,cstcde,dlypyr inner join actrec on dlypyr.jobnum = actrec.recnum,dlypyr inner join cstcde on dlypyr.cstcde = cstcde.recnum Where " + RptWhr + " And dlypyr.jobnum > 0 And dlypyr.cstcde > 0";
                }
                else
                {
                    QryFil = "Select " + SelFlds + " From dlypyr,cstcde,dlypyr inner join cstcde on dlypyr.cstcde = cstcde.recnum Where dlypyr.jobnum > 0 And dlypyr.cstcde > 0";
                }
                QryFil = QryFil + " order by cstcde.divnum,dlypyr.cstcde,dlypyr.jobnum";
                DlyFil = new string[9];
                // The daily row count goes to NumDly, and QryFilDly is passed by reference.
                NumDly = CBFunctions.Dbs_Qry_Fil("T", DoLock, DataFunctions.GetDataPath(), ref LockStr, ref QryFil, ref SelFlds, ref QryFilDly);

            }
            catch (CustomErrorException cex)
            {
                throw cex;
            }
            catch (NoRecordsFoundException ex)
            {
                throw ex;
            }
            catch (Exception err)
            {
                throw new CustomErrorException("Error in Red_Ctm_Fil. " + err.Message);
            }
        }
			

        // creates a summary of the committed costs by cost code for a given job
        public static void Red_Jst(decimal Job, decimal[] CstCde, decimal[] CstTtl, decimal[] CmtCon, int Developer, int POonly, int ByPhs, decimal Phs)
        {
            // jobcst amounts with status 1 are summed into CstTtl, and for some rows the same
            // amount is taken back out of CmtCon, so one call changes two caller arrays.
            try
            {
                string SelFlds = String.Empty;
                string SqlStmt = String.Empty;
                int QryFil;
                QryFil = 0;
                int FlgJst;
                int CstCnt;
                CstCnt = 0;
                int CstFlg;
                int CstSub;
                CstSub = 0;
                decimal CstCod;
                CstCod = 0M;
                int[] FldLen = new int[11];
                // Four slots hold the three selected fields at FldVal[1] to FldVal[3].
                string[] FldVal = new string[4];
                string[] FmtFld = new string[11];
                string TmpStr = String.Empty;

                //  main code begins
                SelFlds = "jobcst.cstcde,jobcst.cstamt,jobcst.lgrrec";
                // When ByPhs is 0 the Phs argument is ignored; any other ByPhs value adds a phsnum
                // filter equal to Phs.
                if (ByPhs == 0)
                {
                    SqlStmt = "Select " + SelFlds + " From jobcst Where jobnum = " + Job.ToString() + " And status = 1";
                }
                else
                {
                    SqlStmt = "Select " + SelFlds + " From jobcst Where jobnum = " + Job.ToString() + " And status = 1 And phsnum = " + Phs.ToString();
                }

                FlgJst = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), SqlStmt, FldVal, ref SelFlds, ref QryFil, ref FldLen, ref FmtFld, ref CstCnt);

                CstFlg = CstCde.GetUpperBound(0);
                while (FlgJst != 0)
                {
                    CstCod = StringUtilities.MBString.Str_Num_Val(FldVal[1]);
                    CstSub = NumberUtilities.MBNumber.Sch_Num_Cur(1, CstCde, CstCod, CstFlg);
                    if (CstSub > 0)
                    {
                        // Every matched row adds cstamt to CstTtl, whatever the Developer and
                        // POonly flags are.
                        CstTtl[CstSub] += StringUtilities.MBString.Str_Num_Val(FldVal[2]);
                        CstTtl[0] += StringUtilities.MBString.Str_Num_Val(FldVal[2]);
                        // The CmtCon adjustment runs only when both Developer and POonly are 0.
                        if (Developer == 0 && POonly == 0)
                        {
                            // Only rows with a positive lgrrec value trigger the acpinv lookup,
                            // which matches ctcnum against that value.
                            if (StringUtilities.MBString.Str_Num_Val(FldVal[3]) > 0)
                            {
                                // check if the cstamt lgrrec is greater than 0
                                //    if so then get the ctc lgrrec from the acp record
                                TmpStr = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "acpinv", "ctcnum", FldVal[3], "lgrrec");
                                // A non-empty lookup result subtracts cstamt from CmtCon; an empty
                                // result leaves it alone. For example, a slot holding 1000 and a
                                // row with cstamt 400 ends at 600 while CstTtl rises by 400.
                                // Because CmtCon is only reduced here, the result depends on what
                                // the caller loaded into it before the call.
                                if (TmpStr.Length > 0)
                                {
                                    CmtCon[CstSub] -= StringUtilities.MBString.Str_Num_Val(FldVal[2]);
                                    CmtCon[0] -= StringUtilities.MBString.Str_Num_Val(FldVal[2]);
                                }
                            }
                        }
                    }
                    FlgJst = CBFunctions.Dbs_Nxt_Qry(0, FldVal, SelFlds, QryFil, FldLen, FmtFld);
                }

                FlgJst = CBFunctions.Dbs_Cls_Qry(ref QryFil, FmtFld);

            }
            catch(CustomErrorException cex)
            {
                throw cex;
            }
            catch(NoRecordsFoundException ex)
            {
                throw ex;
            }
            catch(Exception err)
            {
                throw new CustomErrorException("Error in Red_Jst. " + err.Message);
            }
        }

        public static void Red_Jst(decimal Job, decimal[] CstCde, decimal[] CstTtl, decimal[] CmtCon, int Developer, int POonly, int ByPhs)
        {
            // Forwards with Phs 0; when ByPhs is nonzero, this makes the query filter on phase 0.
            Red_Jst(Job, CstCde, CstTtl, CmtCon, Developer, POonly, ByPhs, 0);
        }

        public static void Red_Jst(decimal Job, decimal[] CstCde, decimal[] CstTtl, decimal[] CmtCon, int Developer, int POonly)
        {
            // Forwards with ByPhs 0, so all phases of the job are summed.
            Red_Jst(Job, CstCde, CstTtl, CmtCon, Developer, POonly, 0, 0);
        }

        // used to create an already filtered temporary file to be used for any report desired.
        public static void Red_Jst_Fil(string RptWhr, string[] JobFil, ref int NumJob, ref string QryFilJob)
        {
            try
            {
                string SelFlds = String.Empty;
                decimal Job = 0;
                string SqlStmt = String.Empty;
                int DoLock = 0;
                string LockStr = String.Empty;

                //  format the select fields and where clause and build the temp file

                SelFlds = "cstcde.divnum,jobcst.cstcde,jobcst.jobnum,jobcst.cstamt,jobcst.lgrrec";
                SqlStmt = "Select " + SelFlds + " From jobcst Where jobnum = " + Job.ToString() + " And status = 1";
                // A null RptWhr makes this Length test throw, which the last catch wraps. A
                // non-empty RptWhr is inserted as written and may refer to actrec, which is joined
                // only in that branch.
                if (RptWhr.Length > 0)
                {
                    SqlStmt = "Select " + SelFlds + " From jobcst,actrec,cstcde,jobcst inner join actrec on jobcst.jobnum = actrec.recnum,jobcst inner join cstcde on jobcst.cstcde = cstcde.recnum Where " + RptWhr + " And status = 1";
                }
                else
                {
                    SqlStmt = "Select " + SelFlds + " From jobcst,cstcde,jobcst inner join cstcde on jobcst.cstcde = cstcde.recnum Where status = 1";
                }
                // Ordering by division, cost code and job puts rows in the sequence a report
                // subtotals on.
                SqlStmt = SqlStmt + " order by cstcde.divnum,jobcst.cstcde,jobcst.jobnum";
                JobFil = new string[6];
                // The row count goes to NumJob, and QryFilJob is passed by reference.
                NumJob = CBFunctions.Dbs_Qry_Fil("T", DoLock, DataFunctions.GetDataPath(), ref LockStr, ref SqlStmt, ref SelFlds, ref QryFilJob);
            }
            catch (CustomErrorException cex)
            {
                throw cex;
            }
            catch (NoRecordsFoundException ex)
            {
                throw ex;
            }
            catch (Exception err)
            {
                throw new CustomErrorException("Error in Red_Jst_Fil. " + err.Message);
            }
        }

        // creates a summary of the open purchase order costs by cost code.     The total purchase order cost is
        // in CmtPos(0) with the cost code subtotals in CmtPos(1) - CmtPos(50) provided that
        // by phase is not set on.  The calling procedure should dim and size the CstCde(500) and CmtPos(500) arrays and pass
        // in the cost code array and zero out the total array.
        public static void Red_Pbl(decimal Job, decimal[] CstCde, decimal[] CmtPos, int Developer, int InclSales, int ByPhs, decimal Phs)
        {
            // Lines of purchase orders with a status below 5 are summed into CmtPos. Each line
            // gets a remaining quantity, and amounts from GetPST or Red_Pbl_PchSlsTax may be
            // added, depending on GlobalValues.IsCanadaVersion and InclSales.
            try
            {
                string SelFlds = String.Empty;
                string SqlStmt = String.Empty;
                int QryFil = 0;
                int FlgPbl;
                int CstCnt;
                CstCnt = 0;
                int CstFlg;
                int CstSub = 0;
                decimal CstCod;
                CstCod = 0M;
                decimal LinQty = 0;
                decimal PbgSls;
                PbgSls = 0M;

                // TotTax, PbgSls and LagCod keep their starting values throughout and are passed
                // by value to Red_Pbl_PchSlsTax on every row.
                int TotTax = 0;
                decimal TaxAmt = 0;
                int[] FldLen = new int[11];
                // Eleven slots hold the ten selected fields at FldVal[1] to FldVal[10].
                string[] FldVal = new string[11];
                string[] FmtFld = new string[11];
                decimal LagCod = 0M;

                // main routine begins
                SelFlds = "pcorln.cstcde,pcorln.linqty,pcorln.rcvdte,pcorln.cancel,pcorln.linprc,pchord.recnum,pchord.taxdst,pcorln.gstsbj,pcorln.pstsbj,pchord.vndnum";

                if (ByPhs == 0)
                {
                    SqlStmt = "Select " + SelFlds + " from pcorln,pchord,pcorln Inner Join pchord On pchord.recnum = pcorln.recnum Where pchord.jobnum = " + Job.ToString() +
                        " And pchord.status < 5";
                }
                else
                {
                    SqlStmt = "Select " + SelFlds + " from pcorln,pchord,pcorln Inner Join pchord On pchord.recnum = pcorln.recnum Where pchord.jobnum = " + Job.ToString() +
                        " And pchord.status < 5 and pchord.phsnum = " + Phs.ToString();
                }
                FlgPbl = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), SqlStmt, FldVal, ref SelFlds, ref QryFil, ref FldLen, ref FmtFld, ref CstCnt);

                CstFlg = CstCde.GetUpperBound(0);

                while (FlgPbl != 0)
                {
                    CstCod = StringUtilities.MBString.Str_Num_Val(FldVal[1]);
                    if (CstCod > 0)
                    {
                        CstSub = NumberUtilities.MBNumber.Sch_Num_Cur(1, CstCde, CstCod, CstFlg);
                        if (CstSub > 0)
                        {
                            // With Developer set to -1 the full linqty counts; the third and
                            // fourth fields are not subtracted.
                            if (Developer == -1)
                            {
                                // both lines and invoices; show PO costs before contract calc.
                                LinQty = StringUtilities.MBString.Str_Num_Val(FldVal[2]);
                            }
                            else
                            {
                                // Otherwise the third and fourth selected fields are subtracted
                                // from linqty. For example, values 10, 4 and 1 leave 5.
                                LinQty = StringUtilities.MBString.Str_Num_Val(FldVal[2]) - StringUtilities.MBString.Str_Num_Val(FldVal[3]) - StringUtilities.MBString.Str_Num_Val(FldVal[4]);
                            }
                            // Lines with a remainder of zero or less add nothing, not even tax.
                            if (LinQty > 0)
                            {
                                // The line price is remaining quantity times linprc; for example,
                                // 5 × 12.00 = 60.00.
                                decimal linPrice = (LinQty * StringUtilities.MBString.Str_Num_Val(FldVal[5]));
                                // Only Y or y counts as subject; any other value, including an
                                // empty field, is false.
                                bool gstSubject = (FldVal[8].ToUpper() == "Y") ? true : false;
                                bool pstSubject = (FldVal[9].ToUpper() == "Y") ? true : false;

                                // When IsCanadaVersion is set, a PST-subject line first adds the
                                // amount GetPST returns for the vndnum field, the line price and
                                // both flags. The line price itself is added further down.
                                if (GlobalValues.IsCanadaVersion)
                                {
                                    if (pstSubject)
                                    {
                                        decimal pstPrice = GetPST(StringUtilities.MBString.Str_Num_Val(FldVal[10]), linPrice, gstSubject, pstSubject);
                                        CmtPos[CstSub] += pstPrice;
                                        CmtPos[0] += pstPrice;
                                    }
                                }

                                // With InclSales 1 outside the Canadian case, Red_Pbl_PchSlsTax
                                // sets TaxAmt by reference and the line price plus TaxAmt is
                                // added. In the Canadian case only the line price is added here,
                                // because any PST amount was added above.
                                if (InclSales == 1)
                                {
                                    if (!GlobalValues.IsCanadaVersion)
                                    {
                                        Red_Pbl_PchSlsTax(ref TaxAmt, LinQty, FldVal, Job, TotTax, PbgSls, LagCod, GlobalValues.CmpPer);
                                        // For example, a line price of 60.00 and a TaxAmt of 4.80
                                        // add 64.80 to the cost code slot and to slot 0.
                                        CmtPos[CstSub] = CmtPos[CstSub] + LinQty * StringUtilities.MBString.Str_Num_Val(FldVal[5]) + TaxAmt;
                                        CmtPos[0] = CmtPos[0] + LinQty * StringUtilities.MBString.Str_Num_Val(FldVal[5]) + TaxAmt;
                                    }
                                    else
                                    {
                                        CmtPos[CstSub] += linPrice;
                                        CmtPos[0] += linPrice;
                                    }
                                }
                                else
                                {
                                    // With InclSales other than 1, the plain line price is added;
                                    // in the Canadian case a PST-subject line still keeps the
                                    // GetPST amount added above.
                                    CmtPos[CstSub] += LinQty * StringUtilities.MBString.Str_Num_Val(FldVal[5]);
                                    CmtPos[0] += LinQty * StringUtilities.MBString.Str_Num_Val(FldVal[5]);
                                }
                            }
                        }
                    }

                    FlgPbl = CBFunctions.Dbs_Nxt_Qry(0, FldVal, SelFlds, QryFil, FldLen, FmtFld);
                }
                FlgPbl = CBFunctions.Dbs_Cls_Qry(ref QryFil, FmtFld);

            }
            catch (CustomErrorException cex)
            {
                throw cex;
            }
            catch (NoRecordsFoundException ex)
            {
                throw ex;
            }
            catch (Exception err)
            {
                throw new CustomErrorException("Error in Red_Pbl. " + err.Message);
            }
        }

        public static void Red_Pbl(decimal Job, decimal[] CstCde, decimal[] CmtPos, int Developer, int InclSales, int ByPhs)
        {
            // Forwards with Phs 0; when ByPhs is nonzero, this makes the query filter on phase 0.
            Red_Pbl(Job, CstCde, CmtPos, Developer, InclSales, ByPhs, 0);
        }

        public static void Red_Pbl(decimal Job, decimal[] CstCde, decimal[] CmtPos, int Developer, int InclSales)
        {
            // Forwards with ByPhs 0, so all phases of the job are summed.
            Red_Pbl(Job, CstCde, CmtPos, Developer, InclSales, 0, 0);
        }

        // used to create an already filtered temporary file to be used for any report desirable.
        public static void Red_Pbl_Fil(string RptWhr, string[] PblFil, ref int NumPbl, ref string QryFilPbl)
        {
            // QryFil holds SQL text here, not a query handle.
            string SelFlds, QryFil;
            string LockStr = String.Empty;
            int DoLock = 0;
            try
            {
                // Twelve fields are selected, with division, cost code and pchord.jobnum first,
                // followed by the same line and order fields that Red_Pbl reads.
                SelFlds = "cstcde.divnum,pcorln.cstcde,pchord.jobnum,pcorln.linqty,pcorln.rcvdte,pcorln.cancel,pcorln.linprc,pchord.recnum,pchord.taxdst,pcorln.gstsbj,pcorln.pstsbj,pchord.vndnum";
                // A null RptWhr makes this Length test throw, which the last catch wraps. A
                // non-empty RptWhr is inserted as written and may refer to actrec, which is joined
                // only in that branch.
                if (RptWhr.Length > 0)
                {
                    QryFil = "Select " + SelFlds + " From pcorln,pchord,actrec,cstcde,pcorln Inner Join pchord On pchord.recnum = pcorln.recnum,pchord inner join actrec on pchord.jobnum = actrec.recnum,pcorln inner join cstcde on pcorln.cstcde = cstcde.recnum Where " + RptWhr + " And pchord.jobnum > 0 And pchord.status < 5 And pcorln.cstcde > 0";
                }
                else
                {
                    QryFil = "Select " + SelFlds + " From pcorln,pchord,cstcde,pcorln Inner Join pchord On pchord.recnum = pcorln.recnum,pcorln inner join cstcde on pcorln.cstcde = cstcde.recnum Where pchord.status < 5 And pchord.jobnum > 0 And pcorln.cstcde > 0";
                }
                QryFil = QryFil + " order by cstcde.divnum,pcorln.cstcde,pchord.jobnum";
                PblFil = new string[13];
                // The row count goes to NumPbl, and QryFilPbl is passed by reference.
                NumPbl = CBFunctions.Dbs_Qry_Fil("T", DoLock, DataFunctions.GetDataPath(), ref LockStr, ref QryFil, ref SelFlds, ref QryFilPbl);
            }
            catch (CustomErrorException cex)
            {
                throw cex;
            }
            catch (NoRecordsFoundException ex)
            {
                throw ex;
            }
            catch (Exception err)
            {
                throw new CustomErrorException("Error in Red_Pbl_Fil. " + err.Message);
            }
        }

        // calculates the amount of prime contract upgraded approved changes and returns the list format in PrpTtl(X)
        // returns the total price in PrpTtl(0) and cost code subtotals in PrpTtl(1) - PrpTtl(500)
        // dim the arrays at 500 in code that uses this function i.e. Dim CstCde(500),PrpTtl(500)
        public static void Red_Prp(decimal Job, decimal[] CstCde, decimal[] PrpTtl, int ByPhs, decimal Phs)
        {
            // prplin rows whose recnum equals Job are summed by cost code from their ttlprp field
            // into PrpTtl.
            try
            {
                string SelFlds = String.Empty;
                string SqlStmt = String.Empty;
                int QryFil = 0;
                int FlgPrp;
                int CstCnt;
                CstCnt = 0;
                int CstFlg;
                int CstSub;
                CstSub = 0;
                decimal CstCod;
                CstCod = 0M;
                int[] FldLen = new int[11];
                // Three slots hold the two selected fields at FldVal[1] and FldVal[2].
                string[] FldVal = new string[3];
                string[] FmtFld = new string[11];

                // main begins
                SelFlds = "prplin.cstcde,prplin.ttlprp";
                // When ByPhs is 0 the Phs argument is ignored; any other ByPhs value adds a phsnum
                // filter equal to Phs.
                if (ByPhs == 0)
                {
                    SqlStmt = "Select " + SelFlds + " From prplin Where recnum = " + Job.ToString();
                }
                else
                {
                    SqlStmt = "Select " + SelFlds + " From prplin Where recnum = " + Job.ToString() + " And phsnum = " + Phs.ToString();
                }
                FlgPrp = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), SqlStmt, FldVal, ref SelFlds, ref QryFil, ref FldLen, ref FmtFld, ref CstCnt);

                CstFlg = CstCde.GetUpperBound(0);
                while (FlgPrp != 0)
                {
                    CstCod = StringUtilities.MBString.Str_Num_Val(FldVal[1]);
                    CstSub = NumberUtilities.MBNumber.Sch_Num_Cur(1, CstCde, CstCod, CstFlg);
                    // Unmatched cost codes are dropped entirely. For example, two matched rows of
                    // 1200 and 800 on one cost code add 2000 to its slot and to slot 0.
                    if (CstSub > 0)
                    {
                        PrpTtl[CstSub] += StringUtilities.MBString.Str_Num_Val(FldVal[2]);
                        PrpTtl[0] += StringUtilities.MBString.Str_Num_Val(FldVal[2]);
                    }

                    FlgPrp = CBFunctions.Dbs_Nxt_Qry(0, FldVal, SelFlds, QryFil, FldLen, FmtFld);
                }
                FlgPrp = CBFunctions.Dbs_Cls_Qry(ref QryFil, FmtFld);

            }
            catch (CustomErrorException cex)
            {
                throw cex;
            }
            catch (NoRecordsFoundException ex)
            {
                throw ex;
            }
            catch (Exception err)
            {
                throw new CustomErrorException("Error in Red_Prp. " + err.Message);
            }
        }

        public static void Red_Prp(decimal Job, decimal[] CstCde, decimal[] PrpTtl, int ByPhs)
        {
            // Forwards with Phs 0; when ByPhs is nonzero, this makes the query filter on phase 0.
            Red_Prp(Job, CstCde, PrpTtl, ByPhs, 0);
        }

        public static void Red_Prp(decimal Job, decimal[] CstCde, decimal[] PrpTtl)
        {
            // Forwards with ByPhs 0, so all phases are summed.
            Red_Prp(Job, CstCde, PrpTtl, 0, 0);
        }
    }
}
