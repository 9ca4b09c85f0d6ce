/*
 * Gathers receivable statement data for jobs and for clients, and posts a finance-charge invoice
 * for one job. Each Get method builds SQL text from the report selection returned by
 * ReportUtilities.Rpt_Whr_Rpt and the GlobalValues.RptCk1 and RptCk3 switches. It reads rows
 * through Connection.ReadData and turns each row into a string array that is read from index 1, so
 * index 1 holds the first selected column. GetJobStatementData and GetClientStatementData return
 * one entry per job or client that has a statement e-mail address. The two DocumentData methods
 * group invoice rows by job or client, total the amount due, work out a finance charge when RptCk2
 * is 1, attach the latest jobdoc or clndoc history, and write the statement date into
 * GlobalValues.VarDta[1] and [2]. Statement_Pst_Fin writes the ledger entry, the acrinv invoice
 * and its arivln line on one transaction, and reports failure through PrintingStopLight.IsRed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NorveTor.SQL.Exceptions;
using Sage.Diagnostics;
using NorveTor.SQL;
using ZalriRix.ReportManager;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.BusinessObjects;
using ZalriRix.StringUtilities;
using ZalriRix.DateUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.Messaging;
using ZalriRix.PrintingUtilities;
using System.Data.Common;

namespace ZalriRix.MasterBuilder.Reporting.CodedReports
{
    public partial class ReceivableReports
    {

        /// <summary>
        /// Posts a finance charge for job convertit when RptCk2 is 1 and the job's open acrinv
        /// invoices leave an unpaid past-due amount. VarDta[1] is the cutoff for past-due invoices
        /// and also the date of the new invoice. Returns false after a message and
        /// PrintingStopLight.IsRed = true when the posting account is missing or has subaccounts,
        /// or when a SQLException is caught. Otherwise it returns true, including when no charge is
        /// due.
        /// </summary>
        private static Boolean Statement_Pst_Fin(decimal convertit, string[] VarDta, int FinPrd, int postingYear)
        {
            // The using block disposes the connection on every return path, including the early
            // validation exits.
            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                // success is never set to true; the two validation exits return it as false.
                Boolean success = false;
                string OnTrm = "", DueDte = "", StmDte = "", acrinvSQLCommand = "", InvHed = "", InvLin = "", InvNum = "";
                decimal InvoiceNum = 0, InvDue = 0, FinCrg = 0, AmtPast = 0, Paid = 0, LgrNum = 0;
                string[] fields = new string[6];

                    #region Create Finance Chage Charges
                    // Only invoices with status below 4 count. The five selected columns land at
                    // indexes 1 to 5 of each converted row: duedte, invttl, amtpad, dsctkn,
                    // retain.
                    acrinvSQLCommand = "Select " + "acrinv.duedte,acrinv.invttl,acrinv.amtpad,acrinv.dsctkn,acrinv.retain" + " From acrinv where acrinv.jobnum = " + convertit.ToString() + " And acrinv.status < 4";
                    RowData rd = connection.ReadData(acrinvSQLCommand);
                    List<string> lstData = rd.GetFieldData();
                    foreach (string item in lstData)
                    {
                        fields = item.ConvertToStringArray();
                        // A row with a blank duedte never counts as past due. Example: invttl 500,
                        // amtpad 200, dsctkn 0 and retain 50, with duedte before VarDta[1], adds
                        // 250 to AmtPast.
                        if (fields[1].Length > 0 && fields[1].Date2Num() < VarDta[1].Date2Num())
                        {
                            AmtPast = AmtPast + fields[2].Str_Num_Val() - fields[3].Str_Num_Val() - fields[4].Str_Num_Val() - fields[5].Str_Num_Val();
                        }
                        Paid += fields[5].Str_Num_Val();
                    }


                    if (GlobalValues.RptCk2 == 1 && AmtPast > 0)
                    {
                        // The rate is actrec.finchg for this job. For AmtPast 1000 and finchg 18
                        // the charge is 1000 * 18 / 1200 = 15.00, rounded to two places.
                        FinCrg = ((AmtPast) * DataAccess.MiddleMan.GetField(connection, "actrec", "finchg", convertit.ToString(), "recnum").Str_Num_Val() / 1200M).Rnd_Num(2);
                        // After rounding to two places, this test admits any charge of 0.01 or
                        // more. A charge that rounds to zero posts nothing, and the method still
                        // returns true.
                        if (FinCrg >= 0.005M)
                        {
                            // LgrDed[10] is the account used on the second ledger line and on the
                            // invoice line. Both checks run before anything is written, so a
                            // failure here leaves no records behind.
                            if (!DataAccess.MiddleMan.RecordExists(connection, "lgract", LedgerProps.LgrDed[10].ToString(), "recnum"))
                            {
                                MBMessageBox.mbMsgBox("Unable to post. Posting account" + LedgerProps.LgrDed[10].ToString() + " is designated in Ledger Setup but not found in the chart of accounts!");
                                PrintingStopLight.IsRed = true;
                                return success;
                            }
                            if (DataAccess.MiddleMan.GetField(connection, "lgract", "subact", LedgerProps.LgrDed[10].ToString(), "recnum").Str_Num_Val() > 0)
                            {
                                MBMessageBox.mbMsgBox("Unable to continue. Cannot create finance charges. Posting account " + LedgerProps.LgrDed[10].ToString() + " is not allowed to have subaccounts!");
                                PrintingStopLight.IsRed = true;
                                return success;
                            }

                            // InvNum is used both as the ledger trnnum and as the acrinv invnum,
                            // which ties the ledger entry to the invoice.
                            InvNum = DataAccess.MiddleMan.GetNextField(connection, "acrinv.invnum");

                            // InvHed is a tab-separated list of name and value pairs read by
                            // GL.Dbs_Lgr_Rcd. srcnum 5 matches the TransactionSource set on the
                            // alert further down.
                            InvHed = "trnnum" + "\t" + InvNum + "\t";
                            InvHed = InvHed + "trndte" + "\t" + VarDta[1] + "\t";
                            InvHed += "dscrpt" + "\t" + "Finance Charge" + "\t";
                            InvHed += "status" + "\t1\t";
                            InvHed += "srcnum" + "\t5\t";
                            InvHed = InvHed + "actprd" + "\t" + FinPrd.ToString() + "\t";
                            InvHed = InvHed + "postyr" + "\t" + postingYear.ToString() + "\t";
                            InvHed = InvHed + "entdte" + "\t" + MBDate.CurDte() + "\t";
                            InvHed = InvHed + "usrnme" + "\t" + GlobalConstants.CurUsr + "\t";

                            // InvLin holds two ledger lines, each ended by a carriage return. The
                            // first, on account LgrDed[1], carries the job number and puts FinCrg
                            // in its fourth field. The second, on LgrDed[10], leaves the middle
                            // fields empty and puts FinCrg in its fifth field. Both lines carry
                            // the same amount in different columns.
                            InvLin = "Finance Charge" + "\t" + LedgerProps.LgrDed[1].ToString() + "\t" + convertit.ToString() + "\t" + FinCrg.ToString() + "\t" + "\r";
                            InvLin = InvLin + "Finance Charge" + "\t" + LedgerProps.LgrDed[10].ToString() + "\t\t\t" + FinCrg.ToString() + "\r";

                            try
                            {
                                // The ledger header and lines, the acrinv invoice, its arivln line
                                // and any alert are all written on this one transaction. None of
                                // them is committed before transaction.Commit runs.
                                using (Transaction transaction = connection.BeginTransaction())
                                {
                                    string lastLedgerId = string.Empty;
                                    // Dbs_Lgr_Rcd writes the header from InvHed and returns
                                    // InvDue. It also sets LgrNum and returns lastLedgerId, which
                                    // is passed straight to Dbs_Lgr_Grd along with InvDue so the
                                    // lines are written against that header.
                                    InvDue = ZalriRix.BusinessLogic.GL.Dbs_Lgr_Rcd(transaction, InvHed, ref LgrNum, out lastLedgerId);
                                    ZalriRix.BusinessLogic.GL.Dbs_Lgr_Grd(transaction, lastLedgerId, InvLin, InvDue, FinPrd, postingYear, LedgerProps.LgrDed);

                                    List<RecordDataInfo> lstRecordInfo = new List<RecordDataInfo>();
                                    lstRecordInfo.Add(new RecordDataInfo("invnum", InvNum));
                                    lstRecordInfo.Add(new RecordDataInfo("invdte", VarDta[1]));
                                    lstRecordInfo.Add(new RecordDataInfo("jobnum", convertit.ToString()));
                                    lstRecordInfo.Add(new RecordDataInfo("dscrpt", "Finance Charge"));
                                    // StmDte here is the local copy of the statement date. It is
                                    // the base date from which the new invoice's due date is
                                    // computed.
                                    StmDte = VarDta[1];
                                    // The job's terms come from actrec.duedte, and an empty value
                                    // is replaced by 0DY. Dte_New_Trm applies the terms to the
                                    // statement date, and the formatted result fills both duedte
                                    // and dscdte.
                                    OnTrm = MiddleMan.GetField(transaction, "actrec", "duedte", convertit.ToString(), "recnum");
                                    if (OnTrm.Length == 0)
                                    {
                                        OnTrm = "0DY";
                                    }
                                    DueDte = MBDate.FormatDate(MBDate.Dte_New_Trm(StmDte, OnTrm));
                                    lstRecordInfo.Add(new RecordDataInfo("duedte", DueDte));
                                    lstRecordInfo.Add(new RecordDataInfo("dscdte", DueDte));
                                    lstRecordInfo.Add(new RecordDataInfo("invtyp", "2"));
                                    lstRecordInfo.Add(new RecordDataInfo("status", "1"));
                                    // The invoice total, balance, net and nontax fields all equal
                                    // FinCrg, so the new invoice opens fully unpaid and entirely
                                    // non-taxable.
                                    lstRecordInfo.Add(new RecordDataInfo("invttl", FinCrg.ToString()));
                                    lstRecordInfo.Add(new RecordDataInfo("invbal", FinCrg.ToString()));
                                    lstRecordInfo.Add(new RecordDataInfo("invnet", FinCrg.ToString()));
                                    lstRecordInfo.Add(new RecordDataInfo("actper", FinPrd.ToString()));
                                    // lgrrec stores LgrNum as set by Dbs_Lgr_Rcd, linking the
                                    // invoice back to its ledger record.
                                    lstRecordInfo.Add(new RecordDataInfo("lgrrec", LgrNum.ToString()));
                                    lstRecordInfo.Add(new RecordDataInfo("nontax", FinCrg.ToString()));
                                    lstRecordInfo.Add(new RecordDataInfo("entdte", MBDate.CurDte()));
                                    lstRecordInfo.Add(new RecordDataInfo("usrnme", GlobalConstants.CurUsr));
                                    lstRecordInfo.Add(new RecordDataInfo("postyr", postingYear.ToString()));
                                    lstRecordInfo.Add(new RecordDataInfo("phsnum", "0"));
                                    string newParentKey;
                                    // AddNewParentRecord returns the new invoice record number.
                                    // Through newParentKey it also returns the key that the child
                                    // line needs in _idref.
                                    InvoiceNum = DataAccess.MiddleMan.AddNewParentRecord(transaction, "acrinv", lstRecordInfo, out newParentKey);

                                    List<RecordDataInfo> lstLineRecordInfo = new List<RecordDataInfo>();
                                    lstLineRecordInfo.Add(new RecordDataInfo("_idref", newParentKey));
                                    // The line refers to its parent both by _idref and by recnum =
                                    // InvoiceNum. It is a single line of quantity 1 priced at
                                    // FinCrg, marked non-taxable to match the nontax total on the
                                    // header.
                                    lstLineRecordInfo.Add(new RecordDataInfo("recnum", InvoiceNum.ToString()));
                                    lstLineRecordInfo.Add(new RecordDataInfo("linnum", "1"));
                                    lstLineRecordInfo.Add(new RecordDataInfo("dscrpt", "Finance Charge"));
                                    lstLineRecordInfo.Add(new RecordDataInfo("linqty", "1"));
                                    lstLineRecordInfo.Add(new RecordDataInfo("linprc", FinCrg.ToString()));
                                    lstLineRecordInfo.Add(new RecordDataInfo("extprc", FinCrg.ToString()));
                                    lstLineRecordInfo.Add(new RecordDataInfo("taxabl", "N"));
                                    lstLineRecordInfo.Add(new RecordDataInfo("lgract", LedgerProps.LgrDed[10].ToString()));
                                    DataAccess.MiddleMan.AddNewChildRecord(transaction, "arivln", lstLineRecordInfo);

                                    // Compares the transaction date with the posting period and
                                    // year. Only a mismatch raises an alert, which points at the
                                    // new acrinv record. The alert is sent on the same
                                    // transaction, so it is committed together with the posting.
                                    bool postDateMismatch = ZalriRix.MasterBuilder.Utilities.DateFunctions.AlertPostDateMismatch(transaction, FinPrd, FinYear, VarDta[1]);

                                    if (postDateMismatch)
                                    {
                                        ProgramAlertManager.ProgramAlert alert = ProgramAlertManager.InitializeAlert();
                                        alert.RecordNumber = InvoiceNum;
                                        alert.DrillTable = "acrinv";
                                        alert.TransactionSource = 5;
                                        alert.TransactionEnteredBy = GlobalConstants.CurUsr;
                                        alert.PostDateMismatch = postDateMismatch;
                                        alert.PostingYear = FinYear;
                                        alert.Period = FinPrd;
                                        alert.TransactionDate = VarDta[1];
                                        ProgramAlertManager.SendProgamAlerts(transaction, alert);
                                    }

                                    transaction.Commit();

                                    // Messages collected on the transaction are shown only after
                                    // Commit, once the posting is saved.
                                    if (transaction.HasMessages())
                                    {
                                        using (ScrollableMessage scrollableMessage = new ScrollableMessage(ZalriRix.MasterBuilder.AppInit.GateKeeper.FullProdName,
                                                                                    ZalriRix.DataAccess.DatabaseConnection.singleton.Database,
                                                                                    GlobalConstants.dpiFactor))
                                        {
                                            scrollableMessage.Show(transaction.CreateConcatenatedMessage(),
                                                                ScrollableMessage.MsgBoxIcon.Exclamation,
                                                                ScrollableMessage.MsgBoxButtons.OK,
                                                                ScrollableMessage.MsgBoxDefaultButton.Button1);
                                        }
                                    }
                                }
                            }
                            catch (SQLException err)
                            {
                                // Only SQLException is handled here; other exception types pass to
                                // the caller. When it is thrown before Commit, the writes made on
                                // the transaction are not committed. The method logs and shows the
                                // error, sets the stop light and returns false.
                                Log.Exception(err);
                                MessageStrings.ShowSQLErrorMessage(err.Message);
                                PrintingStopLight.IsRed = true;
                                return false;
                            }
                        }
                    }
                    #endregion
                    // Reached both after a successful posting and when nothing was due, so true
                    // does not mean an invoice was created.
                    return true;
            }
        }



        /// <summary>
        /// Returns one StatementData per job that has a statement e-mail address, built in two
        /// passes over acrinv joined to actrec and reccln. The first pass takes jobs whose client
        /// has a non-empty reccln.stmeml, with the client's name and address. The second pass adds
        /// jobs not yet listed that have a non-empty actrec.stmeml, with the job name and the job
        /// address.
        /// </summary>
        public static List<StatementData> GetJobStatementData(Connection connection)
        {
            List<StatementData> lstStatementData = new List<StatementData>();

            //first get list of Clients with Jobs - those that have e-mail address
            string sqlCommand = "actrec.recnum,reccln.recnum,reccln.clnnme,reccln.stmeml";
            string sqlCmdText = "Select " + sqlCommand + " From acrinv,actrec,reccln,acrinv " +
                                                    "Inner Join actrec on acrinv.jobnum = actrec.recnum, " +
                                                    "actrec inner join reccln on actrec.clnnum = reccln.recnum";
            string strWhere = string.Empty;
            // Rpt_Whr_Rpt fills strWhere from the report's selection on job type and job number.
            // When it comes back empty, RptCk1 == 1 opens the Where clause with the actrec.endbal
            // test alone.
            ReportUtilities.Rpt_Whr_Rpt(connection, "actrec.jobtyp,actrec.recnum", ref strWhere, true);
            if (strWhere.Length > 0)
            {
                sqlCmdText = sqlCmdText + " Where " + strWhere;
                if (GlobalValues.RptCk1 == 1)
                {
                    sqlCmdText = sqlCmdText + " And actrec.endbal <> 0";
                }
            }
            else
            {
                if (GlobalValues.RptCk1 == 1)
                {
                    sqlCmdText = sqlCmdText + " Where actrec.endbal <> 0";
                }
            }
            string strAnd = string.Empty;
            // The keyword is chosen by searching the text built so far for WHERE in any case. One
            // of the two status filters is then always appended, so a Where clause already exists
            // before the And LEN test that follows.
            if (sqlCmdText.ToUpper().IndexOf("WHERE") >= 0)
            {
                strAnd = " And ";
            }
            else
            {
                strAnd = " Where ";
            }
            // RptCk3 == 1 widens the invoice filter to include status 4; otherwise only statuses
            // below 4 are read.
            if (GlobalValues.RptCk3 == 1)
            {
                sqlCmdText = sqlCmdText + strAnd + "acrinv.status < 5";
            }
            else
            {
                sqlCmdText = sqlCmdText + strAnd + "acrinv.status < 4";
            }
            sqlCmdText += " And LEN(reccln.stmeml) > 0";
            sqlCmdText += " order by actrec.recnum";
            string[] FldDta = new string[5];
            // The join returns one row per matching invoice, so a job with several invoices shows
            // up several times, ordered by job number.
            RowData rd = connection.ReadData(sqlCmdText);
            List<string> lstData = rd.GetFieldData();
            foreach (string item in lstData)
            {
                FldDta = item.ConvertToStringArray();
                // Exists keeps the first row for each job and skips later rows for the same job,
                // searching the list once per row.
                if (!lstStatementData.Exists(x => x.JobNumber == FldDta[1].Str_Num_Val()))
                {
                    StatementData data = new StatementData();
                    data.JobNumber = FldDta[1].Str_Num_Val();
                    data.ClientNumber = FldDta[2].Str_Num_Val();
                    data.Name = FldDta[3];
                    data.Email = FldDta[4];
                    lstStatementData.Add(data);
                }
            }

            //then get list of Jobs with only a job e-mail (no client would have been included already) - Jobs that have e-mail address
            sqlCommand = "actrec.recnum,actrec.jobnme,actrec.stmeml,actrec.clnnum";
            // Uses the same joins and filters as the first pass. Only the selected columns and the
            // e-mail test on actrec.stmeml differ.
            sqlCmdText = "Select " + sqlCommand + " From acrinv,actrec,reccln,acrinv " +
                                                    "Inner Join actrec on acrinv.jobnum = actrec.recnum, " +
                                                    "actrec inner join reccln on actrec.clnnum = reccln.recnum";
            strWhere = string.Empty;
            ReportUtilities.Rpt_Whr_Rpt(connection, "actrec.jobtyp,actrec.recnum", ref strWhere, true);
            if (strWhere.Length > 0)
            {
                sqlCmdText = sqlCmdText + " Where " + strWhere;
                if (GlobalValues.RptCk1 == 1)
                {
                    sqlCmdText = sqlCmdText + " And actrec.endbal <> 0";
                }
            }
            else
            {
                if (GlobalValues.RptCk1 == 1)
                {
                    sqlCmdText = sqlCmdText + " Where actrec.endbal <> 0";
                }
            }
            strAnd = string.Empty;
            if (sqlCmdText.ToUpper().IndexOf("WHERE") >= 0)
            {
                strAnd = " And ";
            }
            else
            {
                strAnd = " Where ";
            }
            if (GlobalValues.RptCk3 == 1)
            {
                sqlCmdText = sqlCmdText + strAnd + "acrinv.status < 5";
            }
            else
            {
                sqlCmdText = sqlCmdText + strAnd + "acrinv.status < 4";
            }
            sqlCmdText += " And LEN(actrec.stmeml) > 0";
            sqlCmdText += " order by actrec.recnum";
            FldDta = new string[5];
            rd = connection.ReadData(sqlCmdText);
            lstData = rd.GetFieldData();
            foreach (string item in lstData)
            {
                FldDta = item.ConvertToStringArray();
                // A job already added in the first pass is skipped here, so a client address takes
                // precedence over a job address when both exist.
                if (!lstStatementData.Exists(x => x.JobNumber == FldDta[1].Str_Num_Val()))
                {
                    StatementData data = new StatementData();
                    data.JobNumber = FldDta[1].Str_Num_Val();
                    // In this pass Name is the job name, and ClientNumber comes from actrec.clnnum
                    // at index 4.
                    data.Name = FldDta[2];
                    data.Email = FldDta[3];
                    data.ClientNumber = FldDta[4].Str_Num_Val();
                    lstStatementData.Add(data);
                }
            }

            return lstStatementData;
        }

        /// <summary>
        /// Returns one StatementDocumentData per job with invoices that pass the report filters,
        /// whether or not it has an e-mail address. Each entry carries the amount due, the finance
        /// charge and the latest statement history from jobdoc. Before querying, the method sets
        /// GlobalValues.VarDta[1] and [2] to the statement date, and later readers of VarDta see
        /// that value.
        /// </summary>
        public static List<StatementDocumentData> GetJobStatementDocumentData(Connection connection)
        {
            List<StatementDocumentData> lstDocumentData = new List<StatementDocumentData>();

            // The statement date is copied from StmDte. A blank or all-space value falls back to
            // MBDate.CurDte. VarDta[1] is also the past-due cutoff used in the grouping loop.
            GlobalValues.VarDta[1] = StmDte;
            if (GlobalValues.VarDta[1].TrimStart().Length == 0)
            {
                GlobalValues.VarDta[1] = MBDate.CurDte();
            }
            GlobalValues.VarDta[2] = GlobalValues.VarDta[1];

            // The column order sets the indexes used below. 1 is the job, 2 the client, 3 clnnme
            // and 4 reccln.stmeml. 5 is invnet, 6 duedte, 7 invttl, 8 amtpad, 9 dsctkn and 10
            // retain. 11 is finchg, 12 jobnme, 13 actrec.stmeml and 14 the acrinv status.
            string sqlCommand = "actrec.recnum,actrec.clnnum,reccln.clnnme,reccln.stmeml,";
            sqlCommand += "acrinv.invnet,acrinv.duedte,acrinv.invttl,acrinv.amtpad,acrinv.dsctkn,acrinv.retain,actrec.finchg,";
            sqlCommand += "actrec.jobnme,actrec.stmeml,acrinv.status";
            string sqlCmdText = "Select " + sqlCommand + " From acrinv,actrec,reccln,acrinv " +
                                                    "Inner Join actrec on acrinv.jobnum = actrec.recnum, " +
                                                    "actrec inner join reccln on actrec.clnnum = reccln.recnum";
            string strWhere = string.Empty;
            ReportUtilities.Rpt_Whr_Rpt(connection, "actrec.jobtyp,actrec.recnum", ref strWhere, true);
            if (strWhere.Length > 0)
            {
                sqlCmdText = sqlCmdText + " Where " + strWhere;
                if (GlobalValues.RptCk1 == 1)
                {
                    sqlCmdText = sqlCmdText + " And actrec.endbal <> 0";
                }
            }
            else
            {
                if (GlobalValues.RptCk1 == 1)
                {
                    sqlCmdText = sqlCmdText + " Where actrec.endbal <> 0";
                }
            }
            string strAnd = string.Empty;
            if (sqlCmdText.ToUpper().IndexOf("WHERE") >= 0)
            {
                strAnd = " And ";
            }
            else
            {
                strAnd = " Where ";
            }
            if (GlobalValues.RptCk3 == 1)
            {
                sqlCmdText = sqlCmdText + strAnd + "acrinv.status < 5";
            }
            else
            {
                sqlCmdText = sqlCmdText + strAnd + "acrinv.status < 4";
            }
            // Unlike GetJobStatementData, there is no e-mail filter here. The grouping loop
            // depends on the ordering by job number.
            sqlCmdText += " order by actrec.recnum";
            string[] FldDta = new string[15];
            RowData rd = connection.ReadData(sqlCmdText);
            List<string> lstData = rd.GetFieldData();
            decimal jobNumber;
            decimal invNum;
            decimal clientNumber;
            string jobName;
            string clientName;
            string email;
            decimal amountDue;
            decimal financeCharge;
            decimal financeTerms;
            // Control-break loop. The outer loop starts a job at row i, and the inner loop
            // consumes every following row with the same job number, so all rows of one job must
            // be adjacent.
            int i = 0;
            while (i < lstData.Count)
            {
                FldDta = lstData[i].ConvertToStringArray();
                jobNumber = FldDta[1].Str_Num_Val();
                jobName = FldDta[12];
                invNum = jobNumber;
                clientNumber = FldDta[2].Str_Num_Val();
                clientName = FldDta[3];
                // reccln.stmeml is preferred, and actrec.stmeml is used only when that is empty.
                // Both may be empty, which leaves Email blank.
                if (FldDta[4].Length > 0)
                {
                    email = FldDta[4];
                }
                else
                {
                    email = FldDta[13];
                }
                amountDue = 0;
                financeCharge = 0;
                financeTerms = 0;

                // invNum holds the job number of the row being examined. It starts equal to
                // jobNumber, so the group's first row is always counted.
                while (invNum == jobNumber)
                {
                    // amountDue totals acrinv.invnet over the job's rows. financeTerms is
                    // overwritten on each row, but it comes from actrec and so is the same for
                    // every row of one job.
                    amountDue += FldDta[5].Str_Num_Val();
                    financeTerms = FldDta[11].Str_Num_Val();
                    if (GlobalValues.RptCk2 == 1)
                    {
                        if (FldDta[6].Length > 0)
                        {
                            // Even when RptCk3 admits status 4 rows into the total, only rows with
                            // status below 4 and a non-empty duedte before the statement date add
                            // to the past-due base. That base is invttl less amtpad, dsctkn and
                            // retain.
                            if (FldDta[14].Str_Num_Val() < 4)
                            {
                                if (FldDta[6].Date2Num() < GlobalValues.VarDta[1].Date2Num())
                                {
                                    financeCharge += FldDta[7].Str_Num_Val() - FldDta[8].Str_Num_Val() - FldDta[9].Str_Num_Val() - FldDta[10].Str_Num_Val();
                                }
                            }
                        }
                    }
                    i++;
                    if (i < lstData.Count)
                    {
                        // The next row is parsed here so its job number can end the group. If that
                        // row starts a new job, the outer loop parses it again.
                        FldDta = lstData[i].ConvertToStringArray();
                        invNum = FldDta[1].Str_Num_Val();
                    }
                    else
                    {
                        // -1 ends the inner loop after the last row, and the outer loop then stops
                        // because i equals the row count.
                        invNum = -1;
                    }
                }
                StatementDocumentData data = new StatementDocumentData();
                data.JobNumber = jobNumber;
                data.ClientNumber = clientNumber;
                data.JobName = jobName;
                data.ClientName = clientName;
                data.Email = email;
                data.AmountDue = amountDue;
                // The charge is worked out as in Statement_Pst_Fin: a past-due base of 2400 with
                // finchg 1.5 gives 2400 * 1.5 / 1200 = 3.00. A base of zero or less gives a charge
                // of 0.
                if (financeCharge > 0)
                {
                    data.FinanceCharge = ((financeCharge * financeTerms) / 1200).Rnd_Num(2);
                }
                else
                {
                    data.FinanceCharge = 0;
                }
                lstDocumentData.Add(data);
            }

            // Two jobdoc queries run per job. The doctyp 2, method 1 record fills the e-mail
            // fields, and the method 2 record fills PrintDate.
            foreach (StatementDocumentData data in lstDocumentData)
            {
                sqlCommand = "stmdte,lstdte,sntfrm,sentto,method";
                sqlCmdText = "Select " + sqlCommand + " From jobdoc Where recnum = " + data.JobNumber.ToString();
                // Rows sort newest lstdte first, and the loop below breaks after one row, so only
                // that record is used. When no rows match, the fields stay empty.
                sqlCmdText += " And doctyp = 2 And method = 1 Order By lstdte desc,stmdte desc";
                FldDta = new string[6];
                rd = connection.ReadData(sqlCmdText);
                lstData = rd.GetFieldData();
                string lstDte = string.Empty;
                string emlDte = string.Empty;
                string emlFrm = string.Empty;
                string emlTo = string.Empty;
                foreach (string item in lstData)
                {
                    FldDta = item.ConvertToStringArray();
                    // Index 1 is stmdte and index 2 is lstdte. LastStatementDate takes the
                    // record's stmdte and EmailDate its lstdte.
                    lstDte = FldDta[1];
                    emlDte = FldDta[2];
                    emlFrm = FldDta[3];
                    emlTo = FldDta[4];
                    break;
                }
                data.LastStatementDate = lstDte;
                data.EmailDate = emlDte;
                data.EmailFrom = emlFrm;
                data.EmailTo = emlTo;
                sqlCmdText = "Select stmdte,lstdte From jobdoc Where recnum = " + data.JobNumber.ToString();
                sqlCmdText += " And doctyp = 2 And method = 2 Order By lstdte desc,stmdte desc";
                FldDta = new string[3];
                rd = connection.ReadData(sqlCmdText);
                lstData = rd.GetFieldData();
                string prtDte = string.Empty;
                foreach (string item in lstData)
                {
                    FldDta = item.ConvertToStringArray();
                    lstDte = FldDta[1];
                    prtDte = FldDta[2];
                    break;
                }
                // LastStatementDate falls back to the method 2 stmdte only when the method 1
                // lookup gave none. With no method 2 row either, it stays empty, and PrintDate is
                // then empty too.
                if (data.LastStatementDate.Length == 0)
                {
                    data.LastStatementDate = lstDte;
                }
                data.PrintDate = prtDte;
            }

            return lstDocumentData;
        }


        /// <summary>
        /// Client counterpart of GetJobStatementData, reading srvinv joined to reccln. It returns
        /// one StatementData per client that has a non-empty reccln.stmeml and invoices passing the
        /// filters, with JobNumber set to 0. The report selection covers client type, status and
        /// number, and RptCk1 tests reccln.endbal.
        /// </summary>
        public static List<StatementData> GetClientStatementData(Connection connection)
        {
            List<StatementData> lstStatementData = new List<StatementData>();

            //first get list of Clients - those that have an e-mail address
            string sqlCommand = "reccln.recnum,reccln.clnnme,reccln.stmeml";
            string sqlCmdText = "Select " + sqlCommand + "  From srvinv,reccln," +
                                                    "srvinv inner join reccln on srvinv.clnnum = reccln.recnum";
            string strWhere = string.Empty;
            ReportUtilities.Rpt_Whr_Rpt(connection, "reccln.clntyp,reccln.status,reccln.recnum", ref strWhere, true);
            if (strWhere.Length > 0)
            {
                sqlCmdText = sqlCmdText + " Where " + strWhere;
                if (GlobalValues.RptCk1 == 1)
                {
                    sqlCmdText = sqlCmdText + " And reccln.endbal <> 0";
                }
            }
            else
            {
                if (GlobalValues.RptCk1 == 1)
                {
                    sqlCmdText = sqlCmdText + " Where reccln.endbal <> 0";
                }
            }
            string strAnd = string.Empty;
            if (sqlCmdText.ToUpper().IndexOf("WHERE") >= 0)
            {
                strAnd = " And ";
            }
            else
            {
                strAnd = " Where ";
            }
            if (GlobalValues.RptCk3 == 1)
            {
                // The status filters mirror the job version, on srvinv.status instead of
                // acrinv.status.
                sqlCmdText = sqlCmdText + strAnd + "srvinv.status < 5 ";
            }
            else
            {
                sqlCmdText = sqlCmdText + strAnd + "srvinv.status < 4";
            }
            sqlCmdText += " And LEN(reccln.stmeml) > 0";
            sqlCmdText += " order by reccln.recnum";
            string[] FldDta = new string[4];
            RowData rd = connection.ReadData(sqlCmdText);
            List<string> lstData = rd.GetFieldData();
            foreach (string item in lstData)
            {
                FldDta = item.ConvertToStringArray();
                // Duplicates are removed by ClientNumber, because one client returns a row per
                // srvinv invoice.
                if (!lstStatementData.Exists(x => x.ClientNumber == FldDta[1].Str_Num_Val()))
                {
                    StatementData data = new StatementData();
                    data.JobNumber = 0;
                    data.ClientNumber = FldDta[1].Str_Num_Val();
                    data.Name = FldDta[2];
                    data.Email = FldDta[3];
                    lstStatementData.Add(data);
                }
            }

            return lstStatementData;
        }


        /// <summary>
        /// Client counterpart of GetJobStatementDocumentData. It groups srvinv rows by client,
        /// takes history from clndoc, and returns entries with JobNumber 0 and an empty JobName.
        /// VarDta[1] and [2] are set to the statement date in the same way.
        /// </summary>
        public static List<StatementDocumentData> GetClientStatementDocumentData(Connection connection)
        {
            List<StatementDocumentData> lstDocumentData = new List<StatementDocumentData>();

            GlobalValues.VarDta[1] = StmDte;
            if (GlobalValues.VarDta[1].TrimStart().Length == 0)
            {
                GlobalValues.VarDta[1] = MBDate.CurDte();
            }
            GlobalValues.VarDta[2] = GlobalValues.VarDta[1];

            // Indexes: 1 is the client, 2 clnnme and 3 reccln.stmeml. 4 is srvinv.recnum, 5
            // status, 6 duedte, 7 invttl, 8 invbal, 9 amtpad and 10 dsctkn. 11 is duetrm and 12
            // finrte.
            string sqlCommand = "reccln.recnum,reccln.clnnme,reccln.stmeml,srvinv.recnum,srvinv.status,";
            sqlCommand += "srvinv.duedte,srvinv.invttl,srvinv.invbal,srvinv.amtpad,srvinv.dsctkn,reccln.duetrm,reccln.finrte";
            string sqlCmdText = "Select " + sqlCommand + "  From srvinv,reccln," +
                                                    "srvinv inner join reccln on srvinv.clnnum = reccln.recnum";
            string strWhere = string.Empty;
            ReportUtilities.Rpt_Whr_Rpt(connection, "reccln.clntyp,reccln.status,reccln.recnum", ref strWhere, true);
            if (strWhere.Length > 0)
            {
                sqlCmdText = sqlCmdText + " Where " + strWhere;
                if (GlobalValues.RptCk1 == 1)
                {
                    sqlCmdText = sqlCmdText + " And reccln.endbal <> 0";
                }
            }
            else
            {
                if (GlobalValues.RptCk1 == 1)
                {
                    sqlCmdText = sqlCmdText + " Where reccln.endbal <> 0";
                }
            }
            string strAnd = string.Empty;
            if (sqlCmdText.ToUpper().IndexOf("WHERE") >= 0)
            {
                strAnd = " And ";
            }
            else
            {
                strAnd = " Where ";
            }
            if (GlobalValues.RptCk3 == 1)
            {
                sqlCmdText = sqlCmdText + strAnd + "srvinv.status < 5";
            }
            else
            {
                sqlCmdText = sqlCmdText + strAnd + "srvinv.status < 4";
            }
            sqlCmdText += " order by reccln.recnum";
            string[] FldDta = new string[13];
            RowData rd = connection.ReadData(sqlCmdText);
            List<string> lstData = rd.GetFieldData();
            // Here jobNumber and invNum hold the client number. The grouping needs the rows
            // ordered by reccln.recnum, which the order by clause provides.
            decimal jobNumber;
            decimal invNum;
            string clientName;
            string email;
            decimal amountDue;
            decimal financeCharge;
            decimal financeTerms;
            int i = 0;
            while (i < lstData.Count)
            {
                FldDta = lstData[i].ConvertToStringArray();
                jobNumber = FldDta[1].Str_Num_Val();
                invNum = jobNumber;
                clientName = FldDta[2];
                // Only reccln.stmeml is used; there is no job-level fallback address, and clients
                // without one are still returned.
                email = FldDta[3];
                amountDue = 0;
                financeCharge = 0;
                financeTerms = 0;

                while (invNum == jobNumber)
                {
                    // The amount due totals srvinv.invbal rather than invnet, and the rate for the
                    // charge comes from reccln.finrte.
                    amountDue += FldDta[8].Str_Num_Val();
                    financeTerms = FldDta[12].Str_Num_Val();
                    if (GlobalValues.RptCk2 == 1)
                    {
                        if (FldDta[6].Length > 0)
                        {
                            if (FldDta[5].Str_Num_Val() < 4)
                            {
                                if (FldDta[6].Date2Num() < GlobalValues.VarDta[1].Date2Num())
                                {
                                    // The past-due base here is invttl less amtpad and dsctkn,
                                    // with no retain column. The status, blank-date and cutoff
                                    // tests match the job version. Example: invttl 800, amtpad 300
                                    // and dsctkn 20 give 480.
                                    financeCharge += FldDta[7].Str_Num_Val() - FldDta[9].Str_Num_Val() - FldDta[10].Str_Num_Val();
                                }
                            }
                        }
                    }
                    i++;
                    if (i < lstData.Count)
                    {
                        FldDta = lstData[i].ConvertToStringArray();
                        invNum = FldDta[1].Str_Num_Val();
                    }
                    else
                    {
                        invNum = -1;
                    }
                }
                StatementDocumentData data = new StatementDocumentData();
                data.JobNumber = 0;
                // The grouping key goes into ClientNumber, and the clndoc lookups below are keyed
                // on it.
                data.ClientNumber = jobNumber;
                data.ClientName = clientName;
                data.JobName = string.Empty;
                data.Email = email;
                data.AmountDue = amountDue;
                if (financeCharge > 0)
                {
                    data.FinanceCharge = ((financeCharge * financeTerms) / 1200).Rnd_Num(2);
                }
                else
                {
                    data.FinanceCharge = 0;
                }
                lstDocumentData.Add(data);
            }

            // Same history lookup as the job version, but on clndoc and keyed by client number.
            // Indexes 1 to 4 hold stmdte, lstdte, sntfrm and sentto.
            foreach (StatementDocumentData data in lstDocumentData)
            {
                sqlCommand = "stmdte,lstdte,sntfrm,sentto";
                sqlCmdText = "Select " + sqlCommand + " From clndoc Where recnum = " + data.ClientNumber.ToString();
                sqlCmdText += " And doctyp = 2 And method = 1 Order By lstdte desc,stmdte desc";
                FldDta = new string[5];
                rd = connection.ReadData(sqlCmdText);
                lstData = rd.GetFieldData();
                string lstDte = string.Empty;
                string emlDte = string.Empty;
                string emlFrm = string.Empty;
                string emlTo = string.Empty;
                foreach (string item in lstData)
                {
                    FldDta = item.ConvertToStringArray();
                    lstDte = FldDta[1];
                    emlDte = FldDta[2];
                    emlFrm = FldDta[3];
                    emlTo = FldDta[4];
                    break;
                }
                data.LastStatementDate = lstDte;
                data.EmailDate = emlDte;
                data.EmailFrom = emlFrm;
                data.EmailTo = emlTo;
                sqlCmdText = "Select stmdte,lstdte From clndoc Where recnum = " + data.ClientNumber.ToString();
                sqlCmdText += " And doctyp = 2 And method = 2 Order By lstdte desc,stmdte desc";
                FldDta = new string[3];
                rd = connection.ReadData(sqlCmdText);
                lstData = rd.GetFieldData();
                string prtDte = string.Empty;
                foreach (string item in lstData)
                {
                    FldDta = item.ConvertToStringArray();
                    lstDte = FldDta[1];
                    prtDte = FldDta[2];
                    break;
                }
                // As in the job version, the method 2 stmdte fills LastStatementDate only when no
                // method 1 record supplied one.
                if (data.LastStatementDate.Length == 0)
                {
                    data.LastStatementDate = lstDte;
                }
                data.PrintDate = prtDte;
            }

            return lstDocumentData;
        }
    }
}
