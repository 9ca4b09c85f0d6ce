/*
 * Prints statements for receivable jobs. It extends the report's field list and SQL, queries the
 * matching jobs in record-number order, and for each job lists its invoices below a status cutoff,
 * followed by column totals, through the ReportUtilities line-printing calls. When finance charges
 * are to be posted, the job query runs twice: the first pass posts a charge per job through
 * Statement_Pst_Fin and the second pass prints. GlobalValues (RptHdr, GlbDta, GlbFld, VarDta) and
 * PrintingStopLight carry the header, the current row and the stop signal between this method and
 * its helpers. When one record number is given, that statement is emailed, and a send to a checked
 * recipient is logged as a jobdoc record.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Windows.Forms;
using System.Drawing.Printing;

using NorveTor.SQL;

using ZalriRix.DataAccess;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using ZalriRix.Messaging;
using ZalriRix.DateUtilities;
using ZalriRix.PrintingUtilities;
using ZalriRix.FileUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.BusinessLogic;

namespace ZalriRix.MasterBuilder.Reporting.CodedReports
{
    public partial class ReceivableReports
    {
        /*=================================================================
         *  Procedure Name - ZalriRix.MelvaVio.Rpt03040021
         * *
         *  Description - This function prints statements.
         *  * */
        public static void Rpt03040021(string[] RptLns, bool postFinanceCharge,
            decimal recordNumberToEmail, List<SelectedEmailStatement> selectedStatementsData,
            List<StatementData> statementsData, ref List<decimal> jobsExcludeFinanceCharge,
            StatementSettings statementSettings = null)
        {

            // One connection serves the job query, the per-job invoice queries and all the
            // printing helpers; the emailed-statement log opens its own connection further down.
            using (Connection dbconn = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
            {
                string RcvRd = string.Empty;
                string SacPos = string.Empty;
                string SalByr = string.Empty;
                string ThrRd = string.Empty;
                decimal Job;
                string JobRdt = string.Empty;
                string JobRd1 = string.Empty;
                string JobRd2 = string.Empty;
                string OHpRd1 = string.Empty;
                string OHpRd2 = string.Empty;
                string PydRd1 = string.Empty;
                string PydRd2 = string.Empty;
                decimal Bal;
                Job = 0;
                Int32 FldCnt = 0;
                Int32 FldLen = 0;
                string GlbFld = string.Empty;
                string PrtBuf = string.Empty;
                string PrtStr = string.Empty;
                string RpsHdr = string.Empty;
                string RptFld = string.Empty;
                Int32 SecLen = 0;
                Int32 TmpLen = 0;
                string TotPag = string.Empty;
                string TotRpl = string.Empty;
                string VISsql = string.Empty;
                string VIStemp = string.Empty;
                string VISwhr = string.Empty;
                string VISclause = string.Empty;
                Int32 WorkInt = 0;

                // xx selects the pass: -1 means post finance charges without printing, and 0 means
                // print. Starting at -1 makes the outer loop run a posting pass before the
                // printing pass.
                Int32 xx = 0;
                string[] LotDta = null;
                string[] TmpDta = new string[8];
                bool FstTim = true;
                if (postFinanceCharge)
                    xx = -1;
                // The Advanced edition reads hldrem in place of retain. Whichever column is chosen
                // sits seventh in the invoice select list and fills the retain slot on the printed
                // invoice line.
                string StatusField = "acrinv.retain";
                if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.Advanced)
                {
                    StatusField = "acrinv.hldrem";
                }
                RptFld = ZalriRix.MasterBuilder.GlobalConstants.AllFld;
                RptFld = RptFld + ",acrinv.status,acrinv.invnum,acrinv.duedte,acrinv.dscrpt,acrinv.invttl,acrinv.ttlpad,acrinv.invnet," + StatusField + ",acrinv.recnum";
                // RptCk1 also adds the "endbal <> 0" filter further down, so this option both
                // shows the ending balance and skips jobs whose balance is zero.
                if (GlobalValues.RptCk1 == 1)
                {
                    RptFld = RptFld + ",actrec.endbal";
                }
                if (GlobalValues.RptCk2 == 1)
                {
                    RptFld = RptFld + ",acrinv.duedte,acrinv.invttl,acrinv.amtpad,acrinv.dsctkn,acrinv.retain,actrec.finchg,lgract.recnum,lgract.subact";
                }
                // RptCk4 adds payment columns from acrpmt to the field list that the screen check
                // and the global report processing see.
                if (GlobalValues.RptCk4 == 1)
                {
                    RptFld = RptFld + ",acrpmt.chknum,acrpmt.chkdte,acrpmt.dsctkn,acrpmt.aplcrd,acrpmt.amount";
                }

                VIStemp = StandardReports.Rpt_Fld_Clc();

                VISwhr = StandardReports.Rpt_Whr_Fld();

                RptFld = RptFld + VIStemp + VISwhr;

                // Rpt_Chk_Scr may rewrite RptFld through the ref argument. A result of -1 aborts
                // the run, and the red light tells the caller that nothing was printed.
                if (StandardReports.Rpt_Chk_Scr(ref RptFld) == -1)
                {
                    PrintingStopLight.IsRed = true;
                    return;
                }

                // The statement date is reset only on a fresh run, so a refresh keeps the dates
                // already in VarDta. A blank StmDte falls back to today's date, and slots 1 and 2
                // both get the same value.
                if (!PrintingStopLight.IsRefresh)
                {
                    GlobalValues.VarDta[1] = StmDte;
                    if (GlobalValues.VarDta[1].TrimStart().Length == 0)
                    {
                        GlobalValues.VarDta[1] = ZalriRix.DateUtilities.MBDate.CurDte();
                    }

                    GlobalValues.VarDta[2] = GlobalValues.VarDta[1];
                }
                // The search ignores case. If the base SQL already has a WHERE, new conditions are
                // joined with " And " and VISclause starts empty; otherwise VISclause opens a new
                // " Where ".
                if (GlobalValues.RptSql.ToUpper().IndexOf("WHERE") >= 0)
                {
                    VISsql = " And ";
                }
                else
                {
                    VISclause = " Where ";
                }
                if (GlobalValues.RptCk1 == 1)
                {
                    VISclause = VISclause + VISsql + "actrec.endbal <> 0 ";
                }
                // A trimmed length of 5 means VISclause holds only "Where". Adding "actrec.recnum
                // > 0" gives it a condition, so the " And" that may follow stays valid SQL. For
                // example, with no WHERE in RptSql, RptCk1 = 1 and record 42, the tail becomes "
                // Where actrec.endbal <> 0  And actrec.recnum = 42 order by actrec.recnum".
                if (VISclause.Trim().Length == 5)
                {
                    VISclause = VISclause + "actrec.recnum > 0";
                }
                // A record number above zero narrows the query to that one job, which is how a
                // single statement is produced for emailing.
                if (recordNumberToEmail > 0)
                {
                    VISclause = VISclause + " And actrec.recnum = " + recordNumberToEmail.ToString();
                }

                VISclause = VISclause + " order by actrec.recnum";

                string StmSql = GlobalValues.RptSql + VISclause;

                // PrtStr keeps the untouched header text, because GlobalValues.RptHdr is replaced
                // for each job in the print pass and must be rebuilt from this copy.
                RpsHdr = GlobalValues.RptHdr;
                PrtBuf = GlobalValues.RptHdr;
                PrtStr = GlobalValues.RptHdr;

                // The loop runs until Str_Nxt_Str has used up PrtBuf. It adds the numeric value
                // taken from each header line into TmpLen, and FldLen keeps that total so every
                // job can restart from the same header length.
                while (PrtBuf.Length > 0)
                {
                    TmpLen = (Int32)(TmpLen + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref PrtBuf, "\t")));
                    FldLen = TmpLen;
                    TotRpl = MBString.Str_Nxt_Str(2, ref PrtBuf, GlobalConstants.CrtLnf);
                }
                // Each pass re-runs the job query. After a posting pass, the printing pass
                // therefore reads balances that include the finance charges just posted.
                while (true)
                {
                    // GlbFld comes back as the comma-separated field names of the result. It is
                    // later handed to Rpt_Usg_Str to print the job's summary line and is stored in
                    // GlobalValues.GlbFld.
                    RowData r = dbconn.ReadData(StmSql, false, out GlbFld, false);
                    List<string> fields = r.GetFieldData();
                    FldCnt = fields.Count;
                    // Field count is commas plus one: "a,b,c" gives 3, so clmLst1 gets 4 slots for
                    // indexes 1 through 3.
                    WorkInt = MBString.Str_Ins_Cnt(GlbFld, ",") + 1;
                    // convert sql return code to string array for following processing
                    string[] clmLst1 = new string[WorkInt + 1];

                    // FldCnt is the number of result entries. Zero ends the run with a message on
                    // either pass, including the printing pass after finance charges were posted.
                    if (FldCnt == 0)
                    {
                        MBMessageBox.mbMsgBox("No matching records found!");
                        PrintingStopLight.IsRed = true;
                        return;
                    }

                    foreach (string aField in fields)
                    {
                        clmLst1 = MBString.ConvertToStringArray(aField);

                        // Header length, buffers and header text are reset for each job, so one
                        // statement's layout changes do not carry into the next.
                        TmpLen = FldLen;
                        PrtBuf = GlobalValues.RptHdr;
                        RpsHdr = GlobalValues.RptHdr;
                        // DoEvents lets the UI set PrintingStopLight.IsRed during a long run; the
                        // check after it stops between jobs.
                        Application.DoEvents();
                        if (PrintingStopLight.IsRed)
                        {
                            return;
                        }

                        // Index 1 of the row array is the job number and index 2 its balance; the
                        // code reads nothing from index 0.
                        Job = MBString.Str_Num_Val(clmLst1[1]);

                        // skip jobs that are in the mass mailed list
                        if (recordNumberToEmail == 0 && statementsData != null)
                        {
                            // In a batch run (no single record number), jobs already in
                            // statementsData are skipped.
                            if (statementsData.Exists(x => x.JobNumber == Job))
                            {
                                // A list the same size as the result set is taken to cover every
                                // row, so the run stops with the red light instead of printing
                                // nothing.
                                if (statementsData.Count == FldCnt)
                                {
                                    PrintingStopLight.IsRed = true;
                                    return;
                                }
                                TmpLen = 0;
                                clmLst1 = new string[clmLst1.GetUpperBound(0) + 1];
                                continue;
                            }
                        }

                        // GlbDta is filled from index 1 onward with the current job row before
                        // posting or printing, so helpers that read the globals see this job.
                        GlobalValues.GlbDta = new string[clmLst1.GetUpperBound(0) + 1];
                        for (Int32 B = 1; B <= clmLst1.GetUpperBound(0); B++)
                        {
                            GlobalValues.GlbDta[B] = clmLst1[B];
                        }

                        GlobalValues.GlbFld = GlbFld;

                        Bal = MBString.Str_Num_Val(clmLst1[2]);
                        // ThrTtl5 uses indexes 1 to 4 as running column totals for this job's
                        // invoices; index 0 is not used.
                        Decimal[] ThrTtl5 = new Decimal[6];

                        // jobsExcludeFinanceCharge is passed by ref, so jobs posted here stay
                        // listed for the caller. A job already in it is not charged again, and a
                        // failed posting ends the whole run without printing.
                        if ((xx == -1) && !jobsExcludeFinanceCharge.Contains(Job))
                        {
                            if (!Statement_Pst_Fin(Job, GlobalValues.VarDta, FinPrd, FinYear))
                            {
                                return;
                            }

                            jobsExcludeFinanceCharge.Add(Job);
                        }

                        if (xx == 0)
                        {
                            if (Bal > 0)
                            {
                                OHpRd2 = PrtStr;
                                JobRd1 = MBString.Str_Nxt_Str(1, ref OHpRd2, "\r"); //Slines[0]
                                MBString.Str_Nxt_Str(1, ref OHpRd2, "\r"); //Slines[1]
                                SacPos = MBString.Str_Nxt_Str(1, ref OHpRd2, "\r"); //Slines[2]
                                ThrRd = MBString.Str_Nxt_Str(1, ref OHpRd2, "\r"); //Slines[3]
                                OHpRd1 = RptLns[5];
                                MBString.Str_Nxt_Str(2, ref OHpRd1, "\t");
                                OHpRd1 = "2\t1\t" + OHpRd1;
                                PydRd1 = JobRd1 + GlobalConstants.CrtLnf + OHpRd1 + GlobalConstants.CrtLnf + SacPos + GlobalConstants.CrtLnf + ThrRd + GlobalConstants.CrtLnf;
                                GlobalValues.RptHdr = PydRd1;
                                RpsHdr = GlobalValues.RptHdr;
                            }
                            else
                            {
                                GlobalValues.RptHdr = PrtStr;
                                RpsHdr = GlobalValues.RptHdr;
                            }

                            PrtBuf = GlobalValues.RptHdr;
                            TmpLen = 0;

                            // TmpLen is recomputed from the header chosen for this job, because
                            // the balance-due header can differ in length from the stored FldLen.
                            while (PrtBuf.Length > 0)
                            {
                                TmpLen = (Int32)(TmpLen + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref PrtBuf, "\t")));
                                MBString.Str_Nxt_Str(1, ref PrtBuf, GlobalConstants.CrtLnf);
                            }

                            SalByr = "acrinv.invnum,acrinv.duedte,acrinv.dscrpt,acrinv.invttl,acrinv.ttlpad,acrinv.invnet," + StatusField + ",acrinv.recnum";

                            // With RptCk3 set, invoices with status 4 are listed as well;
                            // otherwise only statuses below 4 appear.
                            if (GlobalValues.RptCk3 == 1)
                            {
                                SacPos = "Select " + SalByr + " From acrinv where acrinv.jobnum = " + Job.ToString() + " And acrinv.status < 5";
                            }
                            else
                            {
                                SacPos = "Select " + SalByr + " From acrinv where acrinv.jobnum = " + Job.ToString() + " And acrinv.status < 4";
                            }

                            string[] clmLst2 = new string[9];
                            RowData r2 = dbconn.ReadData(SacPos);
                            List<string> fields2 = r2.GetFieldData();
                            // Each row follows the select order: 1 invnum, 2 duedte, 3 dscrpt, 4
                            // invttl, 5 ttlpad, 6 invnet, 7 the StatusField column, 8 recnum.
                            foreach (string aField2 in fields2)
                            {
                                clmLst2 = MBString.ConvertToStringArray(aField2);

                                // The invoice record number is passed to Statement_Prt_Pmt with
                                // each invoice line.
                                RcvRd = clmLst2[8];
                                Application.DoEvents();
                                if (PrintingStopLight.IsRed)
                                {
                                    return;
                                }

                                if (Bal > 0)
                                {
                                    TmpDta = new string[8];
                                    TmpDta[1] = clmLst2[1];
                                    TmpDta[2] = clmLst2[2];
                                    TmpDta[3] = clmLst2[3];
                                    TmpDta[4] = clmLst2[4];
                                    ThrTtl5[1] += MBString.Str_Num_Val(clmLst2[4]);  //invttl col
                                    TmpDta[5] = clmLst2[5];
                                    ThrTtl5[2] += MBString.Str_Num_Val(clmLst2[5]);  //ttlpad col
                                    // Slot 6 takes row index 7 (the StatusField column) and slot 7
                                    // takes row index 6 (invnet), matching the "retain,invnet"
                                    // order in the field list below. ThrTtl5[3] therefore totals
                                    // retainage and ThrTtl5[4] totals net.
                                    TmpDta[6] = clmLst2[7];  //invnet col
                                    ThrTtl5[3] += MBString.Str_Num_Val(clmLst2[7]);  //invnet col
                                    TmpDta[7] = clmLst2[6];  //retain col
                                    ThrTtl5[4] += MBString.Str_Num_Val(clmLst2[6]);  //retain col
                                    // Rpt_Wid_Orp is given the line numbers about to print ("6")
                                    // together with the header and running length, before
                                    // Rpt_Usg_Str prints the invoice line and may update RpsHdr
                                    // and TmpLen through ref.
                                    ReportUtilities.Rpt_Wid_Orp(dbconn, "6", RptLns, GlobalValues.RptHdr, ref RpsHdr, ref TmpLen);
                                    ReportUtilities.Rpt_Usg_Str(dbconn, "acrinv*invnum,acrinv*duedte,acrinv*dscrpt,acrinv*invttl,acrinv*ttlpad,acrinv*retain,acrinv*invnet", RptLns[6], TmpDta, ref RpsHdr, ref TmpLen, ref GlobalValues.RptHdr);
                                    Statement_Prt_Pmt(FstTim, RcvRd, LotDta, RptLns, ref GlobalValues.RptHdr, ref RpsHdr, ref TmpLen);
                                }
                                else
                                {
                                    // Without the retain column, slot 6 is invnet, so ThrTtl5[3]
                                    // totals net here and ThrTtl5[4] stays zero.
                                    TmpDta = new string[7];
                                    TmpDta[1] = clmLst2[1];
                                    TmpDta[2] = clmLst2[2];
                                    TmpDta[3] = clmLst2[3];
                                    TmpDta[4] = clmLst2[4];
                                    ThrTtl5[1] += MBString.Str_Num_Val(clmLst2[4]);
                                    TmpDta[5] = clmLst2[5];
                                    ThrTtl5[2] += MBString.Str_Num_Val(clmLst2[5]);
                                    TmpDta[6] = clmLst2[6];
                                    ThrTtl5[3] += MBString.Str_Num_Val(clmLst2[6]);
                                    ReportUtilities.Rpt_Wid_Orp(dbconn, "1", RptLns, GlobalValues.RptHdr, ref RpsHdr, ref TmpLen);
                                    ReportUtilities.Rpt_Usg_Str(dbconn, "acrinv*invnum,acrinv*duedte,acrinv*dscrpt,acrinv*invttl,acrinv*ttlpad,acrinv*invnet", RptLns[1], TmpDta, ref RpsHdr, ref TmpLen, ref GlobalValues.RptHdr);
                                    Statement_Prt_Pmt(FstTim, RcvRd, LotDta, RptLns, ref GlobalValues.RptHdr, ref RpsHdr, ref TmpLen);
                                }
                            } // foreach(String aField in fields2)

                            // Totals are formatted as currency into slots 1 to 3 (and 4 for
                            // balance-due jobs), in the same column order as the total-line field
                            // lists below.
                            string[] TmpDta3 = new string[5];
                            TmpDta3[1] = MBString.Str_Fmt_Cur(ThrTtl5[1]);
                            TmpDta3[2] = MBString.Str_Fmt_Cur(ThrTtl5[2]);
                            TmpDta3[3] = MBString.Str_Fmt_Cur(ThrTtl5[3]);
                            if (Bal > 0)
                            {
                                TmpDta3[4] = MBString.Str_Fmt_Cur(ThrTtl5[4]);
                                ReportUtilities.Rpt_Wid_Orp(dbconn, "7,8", RptLns, GlobalValues.RptHdr, ref RpsHdr, ref TmpLen);
                                ReportUtilities.Rpt_Usg_Str(dbconn, GlbFld, RptLns[7], clmLst1, ref RpsHdr, ref TmpLen, ref GlobalValues.RptHdr);
                                ReportUtilities.Rpt_Usg_Str(dbconn, "acrinv*invttl,acrinv*ttlpad,acrinv*retain,acrinv*invnet", RptLns[8], TmpDta3, ref RpsHdr, ref TmpLen, ref GlobalValues.RptHdr, PageObject.eRowType.Standard);
                            }
                            else
                            {
                                ReportUtilities.Rpt_Wid_Orp(dbconn, "3,4", RptLns, GlobalValues.RptHdr, ref RpsHdr, ref TmpLen);
                                ReportUtilities.Rpt_Usg_Str(dbconn, GlbFld, RptLns[3], clmLst1, ref RpsHdr, ref TmpLen, ref GlobalValues.RptHdr);
                                ReportUtilities.Rpt_Usg_Str(dbconn, "acrinv*invttl,acrinv*ttlpad,acrinv*invnet", RptLns[4], TmpDta3, ref RpsHdr, ref TmpLen, ref GlobalValues.RptHdr, PageObject.eRowType.Standard);
                            }
                        }

                        // store new global variables for global report prcessing
                        GlobalValues.GlbDta = new string[clmLst1.GetUpperBound(0) + 1];
                        for (Int32 B = 1; B <= clmLst1.GetUpperBound(0); B++)
                        {
                            GlobalValues.GlbDta[B] = clmLst1[B];
                        }
                        GlobalValues.GlbFld = GlbFld;

                        // prepare to report next job, print header
                        if (xx == 0)
                        {
                            // After each job, a new page is started and the end-report step runs
                            // before any email, so the email calls below act on a statement whose
                            // pages have been closed.
                            TmpLen = 0;
                            ReportUtilities.Rpt_New_Pge(dbconn, ref RpsHdr, true, GlobalValues.PagNbr, ref GlobalValues.DspPgn);
                            ReportUtilities.Rpt_End_Rpt(dbconn, ref RpsHdr);

                            // statementsData is searched by the requested record number. A send
                            // that returns false stops the run with the red light.
                            if (recordNumberToEmail > 0 && statementsData != null && statementsData.Count > 0)
                            {
                                StatementData findRecord = statementsData.Find(x => x.JobNumber == recordNumberToEmail);

                                if (statementsData != null && !SentEmailStatement(findRecord))
                                {
                                    PrintingStopLight.IsRed = true;
                                    return;
                                }
                            }

                            // send emails for the checked user statements
                            if (recordNumberToEmail > 0 && selectedStatementsData != null && selectedStatementsData.Count > 0)
                            {
                                // A checked recipient for this job is sent with statementSettings.
                                // Only when that send succeeds does the code go on to log it.
                                SelectedEmailStatement findRecord = selectedStatementsData.Find(x => x.Job == recordNumberToEmail);

                                if (findRecord != null)
                                {
                                    if (!SentEmailStatement(findRecord, statementSettings, true))
                                    {
                                        PrintingStopLight.IsRed = true;
                                        return;
                                    }

                                    // Mark this job as emailed
                                    try
                                    {
                                        // The log uses its own connection and transaction,
                                        // separate from dbconn, and commits only after the jobdoc
                                        // record is added.
                                        using (Connection conn = DatabaseConnection.singleton.Database.CreateConnection())
                                        {
                                            EmailHandler.EmailMethod emailMethod = EmailHandler.GetUsersEmailMethod(conn, GlobalConstants.CurUsr, EmailHandler.EmailSource.Statement);

                                            string emailFrom = EmailHandler.GetUsersEmailAddress(conn, GlobalConstants.CurUsr, emailMethod);
                                            // GetField returns _idnum and status as tab-separated
                                            // text. The two Str_Nxt_Stx calls take them off in
                                            // that order, and the id becomes _idref on the new
                                            // record.
                                            string associatedWithData = MiddleMan.GetField(conn, "actrec", "_idnum,status", recordNumberToEmail.ToString(), "recnum");
                                            string associatedWithID = MBString.Str_Nxt_Stx(ref associatedWithData, "\t");
                                            string associatedWithRecordStatus = MBString.Str_Nxt_Stx(ref associatedWithData, "\t");

                                            using (Transaction trans = conn.BeginTransaction())
                                            {
                                                List<RecordDataInfo> recordInfo = new List<RecordDataInfo>();

                                                recordInfo.Add(new RecordDataInfo("_idref", associatedWithID));
                                                recordInfo.Add(new RecordDataInfo("recnum", recordNumberToEmail.ToString()));
                                                recordInfo.Add(new RecordDataInfo("stmdte", StmDte));
                                                recordInfo.Add(new RecordDataInfo("method", "1"));
                                                recordInfo.Add(new RecordDataInfo("doctyp", "2"));
                                                recordInfo.Add(new RecordDataInfo("lstdte", ZalriRix.DateUtilities.MBDate.CurDte()));
                                                recordInfo.Add(new RecordDataInfo("sntfrm", emailFrom));
                                                recordInfo.Add(new RecordDataInfo("sentto", findRecord.EmailTo));
                                                recordInfo.Add(new RecordDataInfo("sentcc", findRecord.EmailCC));
                                                recordInfo.Add(new RecordDataInfo("sntbcc", findRecord.EmailBCC));

                                                // The jobdoc child record stores the statement date,
                                                // today's date as lstdte, the sender address and the
                                                // To, CC and BCC taken from the selected statement.
                                                MiddleMan.AddNewChildRecord(trans, "jobdoc", recordInfo);

                                                trans.Commit();
                                            }
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        // A logging failure is only written to the diagnostics
                                        // log. The email already sent is not undone, and the run
                                        // continues.
                                        Sage.Diagnostics.Log.Exception(ex, "", "");
                                    }
                                }
                            }
                        } //if (xx == 0)

                        // reinitialize target array
                        clmLst1 = new string[clmLst1.GetUpperBound(0) + 1];

                    }  //foreach (String aField in fields)
                    // Only the posting pass (xx = -1) loops again. Setting xx to 0 makes the next
                    // pass re-query and print, and a printing pass always ends the loop.
                    if (xx != -1)
                    {
                        break;
                    }
                    xx = 0;
                }
            }
        }


    }
}
