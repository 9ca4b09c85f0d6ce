/*
 * Builds the per-client lists that drive receivable statements for job clients and for combined
 * service-plus-job clients, and prints payment lines under an invoice. Each list method builds a
 * SQL string from fixed joins, the range filter returned by ReportUtilities.Rpt_Whr_Rpt, and
 * option flags in GlobalValues: RptCk1 keeps nonzero ending balances, RptCk3 raises the invoice
 * status cutoff from below 4 to below 5, RptCk2 turns on finance charges, and RptCk4 turns on
 * payment lines. The StatementData methods return one entry per client that has a statement email.
 * The StatementDocumentData methods total the amount due and finance charge per client, then
 * attach the latest emailed and printed statement dates from clndoc. The document methods write
 * the statement date into GlobalValues.VarDta[1] and [2] first, and their grouping loops need rows
 * sorted by client number.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ZalriRix.MasterBuilder.BusinessObjects;
using ZalriRix.MasterBuilder.DataAccessLayer;
using ZalriRix.MasterBuilder.Languages;
using ZalriRix.ReportManager;
using NorveTor.SQL;
using ZalriRix.DataAccess;
using ZalriRix.NumberUtilities;
using ZalriRix.StringUtilities;
using ZalriRix.DateUtilities;

namespace ZalriRix.MasterBuilder.Reporting.CodedReports
{
    public partial class ReceivableReports
    {
        #region Job Client

        /// <summary>
        /// Returns one StatementData per job client that has a statement email and at least one
        /// invoice passing the status and balance filters.
        /// </summary>
        public static List<StatementData> GetJobClientStatementData(Connection connection)
        {
            List<StatementData> result = new List<StatementData>();

            // Row arrays are read from index 1, so FldDta[1] is actrec.recnum, [2] is
            // reccln.recnum (the client), [3] is the client name and [4] is the statement email.
            string Flds = "actrec.recnum,reccln.recnum,reccln.clnnme,reccln.stmeml";

            string Sql_Cmd;
            string[] FldDta;
            // The base text already ends in a WHERE clause, so every later filter in this method
            // is appended with And.
            Sql_Cmd = "Select " + Flds +
                     " From acrinv,actrec,reccln,acrinv Inner Join actrec on acrinv.jobnum = actrec.recnum, " +
                     "actrec inner join reccln on actrec.clnnum = reccln.recnum Where actrec.clnnum > 0 " +
                     "And reccln.recnum > 0";
            string Whr_Stmt = string.Empty;
            // Whr_Stmt comes back through ref holding the report range on client type, status and
            // number; when it is empty no range condition is added.
            ReportUtilities.Rpt_Whr_Rpt(connection, "reccln.clntyp,reccln.status,reccln.recnum", ref Whr_Stmt, true);
            if (Whr_Stmt.Length > 0)
            {
                Sql_Cmd = Sql_Cmd + " And " + Whr_Stmt;
            }
            if (GlobalValues.RptCk1 == 1)
            {
                Sql_Cmd = Sql_Cmd + " And actrec.endbal <> 0 ";
            }
            // With RptCk3 set, invoices of status 4 are included as well; otherwise only status 0
            // to 3 count.
            if (GlobalValues.RptCk3 == 1)
            {
                Sql_Cmd = Sql_Cmd + " And acrinv.status < 5";
            }
            else
            {
                Sql_Cmd = Sql_Cmd + " And acrinv.status < 4";
            }
            // Clients with an empty statement email are dropped in SQL, so every returned entry
            // has an address.
            Sql_Cmd = Sql_Cmd + " And LEN(reccln.stmeml) > 0";

            // Sorting by client and then job means the first row seen for a client carries its
            // lowest qualifying job number, which is the one kept below.
            Sql_Cmd = Sql_Cmd + " order by actrec.clnnum, actrec.recnum";

            //Execute Query
            FldDta = new string[5];
            var job_Records = connection.ReadData(Sql_Cmd);

            List<string> jobClientStatementData = job_Records.GetFieldData();
            foreach (var itm in jobClientStatementData)
            {
                FldDta = itm.ConvertToStringArray();
                // Only the first row per client is kept. Example: rows for client 12 with jobs 40
                // and 41 give one entry with JobNumber 40.
                if (!result.Any(cust => cust.ClientNumber == FldDta[2].Str_Num_Val())) //prevent duplicates 
                {
                    StatementData data = new StatementData();
                    data.JobNumber = FldDta[1].Str_Num_Val();
                    data.ClientNumber = FldDta[2].Str_Num_Val();
                    data.Name = FldDta[3];
                    data.Email = FldDta[4];

                    result.Add(data);
                }
            }
            return result;
        }

        /// <summary>
        /// Produces one StatementDocumentData per job client with the summed net invoice amount, an
        /// optional finance charge and the latest statement, email and print dates taken from
        /// clndoc.
        /// </summary>
        public static List<StatementDocumentData> GetJobClientStatementDocumentData(Connection connection)
        {
            List<StatementDocumentData> result = new List<StatementDocumentData>();
            decimal Clnt, Clnt1;

            //set default dates
            GlobalValues.VarDta[1] = StmDte;
            // VarDta[1] receives StmDte just above; a blank value falls back to today's date, and
            // VarDta[2] is set to match. VarDta[1] is the cutoff the finance-charge test compares
            // due dates with, so it must be set before the loop.
            if (GlobalValues.VarDta[1].TrimStart().Length == 0)
            {
                GlobalValues.VarDta[1] = MBDate.CurDte();
            }
            GlobalValues.VarDta[2] = GlobalValues.VarDta[1];

            // Index map: [2] client, [3] client name, [4] client email, [5] invnet, [6] duedte,
            // [7] invttl, [8] amtpad, [9] dsctkn, [10] retain, [11] actrec.finchg, [12]
            // acrinv.status, [13] job name, [14] job email.
            string Flds = "actrec.recnum,reccln.recnum,reccln.clnnme,reccln.stmeml,";
            Flds = Flds + "acrinv.invnet,acrinv.duedte,acrinv.invttl,acrinv.amtpad,acrinv.dsctkn,acrinv.retain,actrec.finchg,";
            Flds = Flds + "acrinv.status,actrec.jobnme,actrec.stmeml";
            string Sql_Cmd;
            string[] FldDta;
            Sql_Cmd = "Select " + Flds +
                     " From acrinv,actrec,reccln,acrinv Inner Join actrec on acrinv.jobnum = actrec.recnum, " +
                     "actrec inner join reccln on actrec.clnnum = reccln.recnum Where actrec.clnnum > 0 " +
                     "And reccln.recnum > 0";

            string Whr_Stmt = string.Empty;
            ReportUtilities.Rpt_Whr_Rpt(connection, "reccln.clntyp,reccln.status,reccln.recnum", ref Whr_Stmt, true);
            if (Whr_Stmt.Length > 0)
            {
                Sql_Cmd = Sql_Cmd + " And " + Whr_Stmt;
            }
            if (GlobalValues.RptCk1 == 1)
            {
                Sql_Cmd = Sql_Cmd + " And actrec.endbal <> 0 ";
            }
            if (GlobalValues.RptCk3 == 1)
            {
                Sql_Cmd = Sql_Cmd + " And acrinv.status < 5";
            }
            else
            {
                Sql_Cmd = Sql_Cmd + " And acrinv.status < 4";
            }
            // Unlike the list method, this query has no email-length filter. The client-then-job
            // order keeps each client's rows adjacent, and the grouping loop below depends on
            // that.
            Sql_Cmd = Sql_Cmd + " order by actrec.clnnum, actrec.recnum";

            //Execute Query
            FldDta = new string[15];
            var job_Records = connection.ReadData(Sql_Cmd);

            List<string> clientStatementDocumentData = job_Records.GetFieldData();
            Clnt = 0;
            Clnt1 = 0;
            string JobNme = string.Empty;
            string ClnNme = string.Empty;
            string EMail = string.Empty;
            int iRec = 0;
            // The outer loop starts a group at the current row. The inner loop consumes every
            // following row with the same client number, so iRec always moves forward and each
            // client yields exactly one result.
            while (iRec < clientStatementDocumentData.Count)
            {
                FldDta = clientStatementDocumentData[iRec].ConvertToStringArray();
                Clnt = FldDta[2].Str_Num_Val();
                Clnt1 = Clnt;
                Clnt = FldDta[2].Str_Num_Val();
                ClnNme = FldDta[3];
                JobNme = FldDta[13];
                EMail = FldDta[4];
                // When the client has no statement email, the job's stmeml from the group's first
                // row is used instead.
                if (EMail.Length == 0)
                {
                    EMail = FldDta[14];
                }
                decimal dueAmt = 0;
                decimal finChg = 0;
                decimal dueTrm = 0;
                // Clnt1 holds the client of the row currently in FldDta. The loop ends when the
                // next row belongs to a different client or the rows run out.
                while (Clnt1 == Clnt)
                {
                    dueAmt = dueAmt + FldDta[5].Str_Num_Val();
                    // The rate is overwritten on every row, so the group uses the value from its
                    // last row.
                    dueTrm = FldDta[11].Str_Num_Val();
                    if (GlobalValues.RptCk2 == 1)
                    {
                        // Use Finance Charge-ProgressBilling
                        if ((FldDta[6].Length > 0 && // has due date
                             FldDta[12].Str_Num_Val() < 4 && //status  5 means paid
                             FldDta[6].Date2Num() < GlobalValues.VarDta[1].Date2Num())) // due date is less than today
                        {
                            // The overdue base is invoice total less amount paid, discount and
                            // retainage. Example: 1000 - 300 - 0 - 100 adds 600 for that invoice.
                            finChg = (finChg + FldDta[7].Str_Num_Val() - FldDta[8].Str_Num_Val() - FldDta[9].Str_Num_Val() - FldDta[10].Str_Num_Val());
                        }
                    }
                    iRec++;
                    if (iRec < clientStatementDocumentData.Count)
                    {
                        FldDta = clientStatementDocumentData[iRec].ConvertToStringArray();
                        Clnt1 = FldDta[2].Str_Num_Val();
                    }
                    else
                    {
                        // -1 ends the inner loop after the last row because it never equals a
                        // client number this query allows, since the query requires reccln.recnum
                        // > 0.
                        Clnt1 = -1;
                    }
                }

                StatementDocumentData data = new StatementDocumentData();
                // JobNumber is set to 0 because the entry covers all of the client's jobs; the job
                // name and email come from the group's first row.
                data.JobNumber = 0;
                data.ClientNumber = Clnt;
                data.ClientName = ClnNme;
                data.JobName = JobNme;
                data.Email = EMail;

                data.AmountDue = dueAmt;
                if (finChg > 0)
                {
                    // Example: a base of 600 with a rate of 18 gives 600 * 18 / 1200 = 9.00. A
                    // base of zero or less gives no charge.
                    data.FinanceCharge = (finChg * dueTrm / 1200).Rnd_Num(2);
                }
                else
                {
                    data.FinanceCharge = 0;
                }
                result.Add(data);
            }

            //transfer data to stmhdr
            foreach (var data in result)
            {
                // For each client, clndoc rows with doctyp 2 and method 1 are read newest first by
                // lstdte and then stmdte. The break keeps only the first row, and with no rows all
                // four values stay empty.
                Flds = "stmdte,lstdte,sntfrm,sentto";
                Sql_Cmd = "Select " + Flds + " From clndoc Where recnum = " + data.ClientNumber.ToString();
                Sql_Cmd = Sql_Cmd + " And doctyp = 2 And method = 1 Order By lstdte desc,stmdte desc";
                FldDta = new string[5];
                job_Records = connection.ReadData(Sql_Cmd);

                List<string> fieldData = job_Records.GetFieldData();
                string stmdte = string.Empty;
                string lstdte = string.Empty;
                string sntfrm = string.Empty;
                string sentto = string.Empty;
                foreach (var itm in fieldData)
                {
                    FldDta = itm.ConvertToStringArray();
                    stmdte = FldDta[1];
                    lstdte = FldDta[2];
                    sntfrm = FldDta[3];
                    sentto = FldDta[4];
                    break;
                }
                data.LastStatementDate = stmdte;
                data.EmailDate = lstdte;
                data.EmailFrom = sntfrm;
                data.EmailTo = sentto;

                //email statement date is prefered but if empty use print date
                Sql_Cmd = "Select stmdte,lstdte From clndoc Where recnum = " + data.ClientNumber.ToString();
                Sql_Cmd = Sql_Cmd + " And doctyp = 2 And method = 2 Order By lstdte desc,stmdte desc";
                FldDta = new string[3];
                job_Records = connection.ReadData(Sql_Cmd);

                // The method-2 rows are read the same way. Only the first row's stmdte and lstdte
                // are taken.
                List<string> printStatementData = job_Records.GetFieldData();
                string printDate = string.Empty;
                foreach (var itm in printStatementData)
                {
                    FldDta = itm.ConvertToStringArray();
                    stmdte = FldDta[1];
                    printDate = FldDta[2];
                    break;
                }

                // stmdte still holds the email value when no method-2 row exists, so this fallback
                // changes nothing then. Example: no email row but a print row with stmdte D gives
                // LastStatementDate D.
                if (data.LastStatementDate.Length == 0)
                {
                    data.LastStatementDate = stmdte;
                }
                // PrintDate is the first print row's lstdte, or empty when the client has no print
                // row.
                data.PrintDate = printDate;
            }


            return result;
        }

        #endregion

        #region Combined

        /// <summary>
        /// Returns one StatementData per client with a statement email and qualifying service
        /// invoices or job invoices. Service clients are collected first and job clients are added
        /// only when not already present.
        /// </summary>
        public static List<StatementData> GetCombinedStatementData(Connection connection)
        {
            List<StatementData> result = new List<StatementData>();
            string Flds;
            string Sql_Cmd;
            string Whr_Stmt;
            string[] FldDta;

            // Get All Alone Service + SD Clients in the Report Range

            Flds = "reccln.recnum,reccln.clnnme,reccln.stmeml";
            // This query has no base WHERE, so the first added condition must start with Where and
            // later ones with And.
            Sql_Cmd = "Select " + Flds + "  From srvinv,reccln,srvinv " +
                "inner join reccln on srvinv.clnnum = reccln.recnum";

            Whr_Stmt = string.Empty;
            ReportUtilities.Rpt_Whr_Rpt(connection, "reccln.clntyp,reccln.status,reccln.recnum", ref Whr_Stmt, true);
            if (Whr_Stmt.Length > 0)
            {
                Sql_Cmd = Sql_Cmd + " Where " + Whr_Stmt;
                if (GlobalValues.RptCk1 == 1)
                {
                    Sql_Cmd = Sql_Cmd + " And reccln.endbal <> 0";
                }
            }
            else
            {
                if (GlobalValues.RptCk1 == 1)
                {
                    Sql_Cmd = Sql_Cmd + " Where reccln.endbal <> 0";
                }
            }

            // Checks whether a WHERE is already present in the text to pick the joining word for
            // the status filter that every query gets.
            string AndStr = string.Empty;
            if (Sql_Cmd.ToUpper().IndexOf("WHERE") >= 0)
            {
                AndStr = " And ";
            }
            else
            {
                AndStr = " Where ";
            }
            if (GlobalValues.RptCk3 == 1)
            {
                Sql_Cmd = Sql_Cmd + AndStr + "srvinv.status < 5";
            }
            else
            {
                Sql_Cmd = Sql_Cmd + AndStr + "srvinv.status < 4";
            }
            // This email filter follows the status filter, so a WHERE always exists by this point
            // and And is correct.
            Sql_Cmd = Sql_Cmd + " And LEN(reccln.stmeml) > 0";
            Sql_Cmd = Sql_Cmd + " order by reccln.recnum";

            //Execute Query
            FldDta = new string[4];
            var records = connection.ReadData(Sql_Cmd);

            List<string> fieldsData = records.GetFieldData();
            foreach (var itm in fieldsData)
            {
                FldDta = itm.ConvertToStringArray();
                // Service invoices give one entry per client with JobNumber 0, whatever the number
                // of invoices.
                if (!result.Exists(x => x.ClientNumber == FldDta[1].Str_Num_Val())) //prevent duplicates 
                {
                    StatementData data = new StatementData();
                    data.JobNumber = 0;
                    data.ClientNumber = FldDta[1].Str_Num_Val();
                    data.Name = FldDta[2];
                    data.Email = FldDta[3];

                    result.Add(data);
                }
            }


            //Get All Job Clients in the Report Range
            Flds = "actrec.recnum,reccln.recnum,reccln.clnnme,reccln.stmeml";

            // Job clients already collected from service invoices are skipped below, so a client
            // with both kinds keeps JobNumber 0 and the name and email from its service row.
            Sql_Cmd = "Select " + Flds +
                     " From acrinv,actrec,reccln,acrinv Inner Join actrec on acrinv.jobnum = actrec.recnum, " +
                     "actrec inner join reccln on actrec.clnnum = reccln.recnum Where actrec.clnnum > 0 " +
                     "And reccln.recnum > 0";
            Whr_Stmt = string.Empty;
            ReportUtilities.Rpt_Whr_Rpt(connection, "reccln.clntyp,reccln.status,reccln.recnum", ref Whr_Stmt, true);
            if (Whr_Stmt.Length > 0)
            {
                Sql_Cmd = Sql_Cmd + " And " + Whr_Stmt;
            }
            if (GlobalValues.RptCk1 == 1)
            {
                Sql_Cmd = Sql_Cmd + " And actrec.endbal <> 0 ";
            }
            if (GlobalValues.RptCk3 == 1)
            {
                Sql_Cmd = Sql_Cmd + " And acrinv.status < 5";
            }
            else
            {
                Sql_Cmd = Sql_Cmd + " And acrinv.status < 4";
            }
            Sql_Cmd = Sql_Cmd + " And LEN(reccln.stmeml) > 0";
            // Rows are ordered by client only, so the job number kept for a new client is
            // whichever qualifying job row arrives first.
            Sql_Cmd = Sql_Cmd + " order by reccln.recnum";

            //Execute Query
            FldDta = new string[5];
            records = connection.ReadData(Sql_Cmd);

            List<string> jobFieldsData = records.GetFieldData();
            foreach (var itm in jobFieldsData)
            {
                FldDta = itm.ConvertToStringArray();
                // FldDta[2] is reccln.recnum here, while the service query above held the client
                // number in FldDta[1].
                if (!result.Exists(x => x.ClientNumber == FldDta[2].Str_Num_Val())) //prevent duplicates 
                {
                    StatementData data = new StatementData();
                    data.JobNumber = FldDta[1].Str_Num_Val();
                    data.ClientNumber = FldDta[2].Str_Num_Val();
                    data.Name = FldDta[3];
                    data.Email = FldDta[4];

                    result.Add(data);
                }
            }


            return result;
        }


        /// <summary>
        /// Produces one StatementDocumentData per client by totalling service invoices first and
        /// then merging job invoice totals into matching clients or adding new ones. Statement
        /// header dates are attached from clndoc at the end, as in the job-only method.
        /// </summary>
        public static List<StatementDocumentData> GetCombinedStatementDocumentData(Connection connection)
        {
            List<StatementDocumentData> result = new List<StatementDocumentData>();
            decimal client;
            decimal client1;
            string Flds;
            string Sql_Cmd;
            string Whr_Stmt;
            string[] fieldsData;

            //set default dates
            GlobalValues.VarDta[1] = StmDte;
            // Sets the finance-charge cutoff date in VarDta[1] before either grouping loop runs. A
            // blank StmDte becomes today's date.
            if (GlobalValues.VarDta[1].TrimStart().Length == 0)
            {
                GlobalValues.VarDta[1] = MBDate.CurDte();
            }
            GlobalValues.VarDta[2] = GlobalValues.VarDta[1];

            // Get All Alone Service + SD Clients in the Report Range

            Flds = "reccln.recnum,reccln.clnnme,reccln.stmeml,srvinv.recnum,srvinv.status,";
            // Service index map: [1] client, [2] name, [3] email, [4] invoice number, [5] status,
            // [6] duedte, [7] invttl, [8] invbal, [9] amtpad, [10] dsctkn, [11] duetrm, [12]
            // finrte.
            Flds = Flds + "srvinv.duedte,srvinv.invttl,srvinv.invbal,srvinv.amtpad,srvinv.dsctkn,reccln.duetrm,reccln.finrte";
            Sql_Cmd = "Select " + Flds + "  From srvinv,reccln,srvinv " +
                "inner join reccln on srvinv.clnnum = reccln.recnum";

            Whr_Stmt = string.Empty;
            ReportUtilities.Rpt_Whr_Rpt(connection, "reccln.clntyp,reccln.status,reccln.recnum", ref Whr_Stmt, true);
            if (Whr_Stmt.Length > 0)
            {
                Sql_Cmd = Sql_Cmd + " Where " + Whr_Stmt;
                if (GlobalValues.RptCk1 == 1)
                {
                    Sql_Cmd = Sql_Cmd + " And reccln.endbal <> 0";
                }
            }
            else
            {
                if (GlobalValues.RptCk1 == 1)
                {
                    Sql_Cmd = Sql_Cmd + " Where reccln.endbal <> 0";
                }
            }

            string AndStr = string.Empty;
            if (Sql_Cmd.ToUpper().IndexOf("WHERE") >= 0)
            {
                AndStr = " And ";
            }
            else
            {
                AndStr = " Where ";
            }
            if (GlobalValues.RptCk3 == 1)
            {
                Sql_Cmd = Sql_Cmd + AndStr + "srvinv.status < 5";
            }
            else
            {
                Sql_Cmd = Sql_Cmd + AndStr + "srvinv.status < 4";
            }
            // Ordering by client keeps each client's service invoices adjacent for the grouping
            // loop. There is no email-length filter here.
            Sql_Cmd = Sql_Cmd + " order by reccln.recnum";

            //Execute Query
            fieldsData = new string[13];
            var records = connection.ReadData(Sql_Cmd);

            List<string> ServiceRecords = records.GetFieldData();
            client = 0;
            client1 = 0;
            string clnNme = string.Empty;
            string eMail = string.Empty;
            int iRec = 0;
            // Same group-by-adjacent-rows pattern as the job method. Each pass of the outer loop
            // emits one entry, so after this loop result holds each service client once.
            while (iRec < ServiceRecords.Count)
            {
                fieldsData = ServiceRecords[iRec].ConvertToStringArray();
                client = fieldsData[1].Str_Num_Val();
                client1 = client;
                clnNme = fieldsData[2];
                eMail = fieldsData[3];
                decimal dueAmt = 0;
                decimal finChg = 0;
                decimal dueTrm = 0;
                while (client1 == client)
                {
                    // Service amounts use the invoice balance (invbal), while the job pass below
                    // sums invnet. The rate is the client's finrte from the group's last row.
                    dueAmt = dueAmt + fieldsData[8].Str_Num_Val();
                    dueTrm = fieldsData[12].Str_Num_Val();
                    if (GlobalValues.RptCk2 == 1)
                    {
                        // Use Finance Charge-ProgressBilling
                        if ((fieldsData[6].Length > 0 && // has due date
                             fieldsData[5].Str_Num_Val() < 4 && //status  5 means paid
                             fieldsData[6].Date2Num() < GlobalValues.VarDta[1].Date2Num())) // due date is less than today
                        {
                            // There is no retainage on service invoices. Example: invttl 800,
                            // amtpad 200, dsctkn 0 adds 600 to the base.
                            finChg = finChg + fieldsData[7].Str_Num_Val() - fieldsData[9].Str_Num_Val() - fieldsData[10].Str_Num_Val();
                        }
                    }
                    iRec++;
                    if (iRec < ServiceRecords.Count)
                    {
                        fieldsData = ServiceRecords[iRec].ConvertToStringArray();
                        // fieldsData is loaded with the next row before the inner test, so the
                        // outer loop starts the next client from that row again.
                        client1 = fieldsData[1].Str_Num_Val();
                    }
                    else
                    {
                        client1 = -1;
                    }
                }

                StatementDocumentData data = new StatementDocumentData();
                data.JobNumber = 0;
                data.ClientNumber = client;
                data.ClientName = clnNme;
                data.JobName = string.Empty;
                data.Email = eMail;

                data.AmountDue = dueAmt;
                if (finChg > 0)
                {
                    data.FinanceCharge = (finChg * dueTrm / 1200).Rnd_Num(2);
                }
                else
                {
                    data.FinanceCharge = 0;
                }

                result.Add(data);
            }



            //Get All Job Clients in the Report Range
            Flds = "actrec.recnum,reccln.recnum,reccln.clnnme,reccln.stmeml,";
            // Job index map as in GetJobClientStatementDocumentData: [2] client, [5] invnet, [6]
            // duedte, [7] invttl, [8] amtpad, [9] dsctkn, [10] retain, [11] rate, [12] status.
            Flds = Flds + "acrinv.invnet,acrinv.duedte,acrinv.invttl,acrinv.amtpad,acrinv.dsctkn,acrinv.retain,actrec.finchg,";
            Flds = Flds + "acrinv.status";
            Sql_Cmd = "Select " + Flds +
                     " From acrinv,actrec,reccln,acrinv Inner Join actrec on acrinv.jobnum = actrec.recnum, " +
                     "actrec inner join reccln on actrec.clnnum = reccln.recnum Where actrec.clnnum > 0 " +
                     "And reccln.recnum > 0";
            Whr_Stmt = string.Empty;
            ReportUtilities.Rpt_Whr_Rpt(connection, "reccln.clntyp,reccln.status,reccln.recnum", ref Whr_Stmt, true);
            if (Whr_Stmt.Length > 0)
            {
                Sql_Cmd = Sql_Cmd + " And " + Whr_Stmt;
            }
            if (GlobalValues.RptCk1 == 1)
            {
                Sql_Cmd = Sql_Cmd + " And actrec.endbal <> 0 ";
            }
            if (GlobalValues.RptCk3 == 1)
            {
                Sql_Cmd = Sql_Cmd + " And acrinv.status < 5";
            }
            else
            {
                Sql_Cmd = Sql_Cmd + " And acrinv.status < 4";
            }
            // This pass is sorted by client only, because the job number is not used in the merged
            // totals.
            Sql_Cmd = Sql_Cmd + " order by reccln.recnum";

            //Execute Query
            fieldsData = new string[13];
            records = connection.ReadData(Sql_Cmd);

            List<string> jobRecords = records.GetFieldData();
            client = 0;
            client1 = 0;
            clnNme = string.Empty;
            eMail = string.Empty;
            iRec = 0;
            while (iRec < jobRecords.Count)
            {
                fieldsData = jobRecords[iRec].ConvertToStringArray();
                client = fieldsData[2].Str_Num_Val();
                client1 = client;
                client = fieldsData[2].Str_Num_Val();
                clnNme = fieldsData[3];
                eMail = fieldsData[4];
                decimal dueAmt = 0;
                decimal finChg = 0;
                decimal dueTrm = 0;
                // Same grouping as above. One group of job rows covers all of a client's
                // qualifying jobs.
                while (client1 == client)
                {
                    dueAmt = dueAmt + fieldsData[5].Str_Num_Val();
                    dueTrm = fieldsData[11].Str_Num_Val();
                    if (GlobalValues.RptCk2 == 1)
                    {
                        // Use Finance Charge-ProgressBilling
                        if ((fieldsData[6].Length > 0 && // has due date
                             fieldsData[12].Str_Num_Val() < 4 && //status  5 means paid
                             fieldsData[6].Date2Num() < GlobalValues.VarDta[1].Date2Num())) // due date is less than today
                        {
                            finChg = finChg + fieldsData[7].Str_Num_Val() - fieldsData[8].Str_Num_Val() - fieldsData[9].Str_Num_Val() - fieldsData[10].Str_Num_Val();
                        }
                    }
                    iRec++;
                    if (iRec < jobRecords.Count)
                    {
                        fieldsData = jobRecords[iRec].ConvertToStringArray();
                        client1 = fieldsData[2].Str_Num_Val();
                    }
                    else
                    {
                        client1 = -1;
                    }
                }
                //add or Append?
                if (!result.Any(cust => cust.ClientNumber == client)) //add
                {
                    // A client with job invoices but no service invoices gets a new entry with
                    // JobNumber 0 and no job name.
                    StatementDocumentData data = new StatementDocumentData();
                    data.JobNumber = 0;
                    data.JobName = string.Empty;
                    data.ClientNumber = client;
                    data.ClientName = clnNme;
                    data.Email = eMail;

                    data.AmountDue = dueAmt;
                    if (finChg > 0)
                    {
                        data.FinanceCharge = (finChg * dueTrm / 1200).Rnd_Num(2);
                    }
                    else
                    {
                        data.FinanceCharge = 0;
                    }
                    result.Add(data);
                }
                else //append
                {
                    //Find client in the List
                    var select = from StatementDocumentData x in result
                                 where x.ClientNumber == client
                                 select x;
                    // The Any test above guarantees a match, so data is not null here.
                    StatementDocumentData data = select.FirstOrDefault();

                    // Job totals are added to the service totals. Example: service due 500 plus
                    // job due 1200 gives AmountDue 1700.
                    data.AmountDue = data.AmountDue + dueAmt;
                    if (finChg > 0)
                    {
                        // Each pass is rounded on its own before being added, and a zero or
                        // negative job base leaves the service charge unchanged. Example: 4.50
                        // from service plus 9.00 from jobs gives 13.50.
                        data.FinanceCharge = data.FinanceCharge + (finChg * dueTrm / 1200).Rnd_Num(2);
                    }
                }
            }


            //transfer data to stmhdr
            foreach (var data in result)
            {
                // Header lookup identical to the job-only method: the newest emailed statement row
                // supplies the last statement date, email date, sender and recipient.
                Flds = "stmdte,lstdte,sntfrm,sentto";
                Sql_Cmd = "Select " + Flds + " From clndoc Where recnum = " + data.ClientNumber.ToString();
                Sql_Cmd = Sql_Cmd + " And doctyp = 2 And method = 1 Order By lstdte desc,stmdte desc";
                fieldsData = new string[5];
                records = connection.ReadData(Sql_Cmd);

                List<string> fieldData = records.GetFieldData();
                string stmdte = string.Empty;
                string lstdte = string.Empty;
                string sntfrm = string.Empty;
                string sentto = string.Empty;
                foreach (var itm in fieldData)
                {
                    fieldsData = itm.ConvertToStringArray();
                    stmdte = fieldsData[1];
                    lstdte = fieldsData[2];
                    sntfrm = fieldsData[3];
                    sentto = fieldsData[4];
                    break;
                }
                data.LastStatementDate = stmdte;
                data.EmailDate = lstdte;
                data.EmailFrom = sntfrm;
                data.EmailTo = sentto;

                //email statement date is prefered but if empty use print date
                Sql_Cmd = "Select stmdte,lstdte From clndoc Where recnum = " + data.ClientNumber.ToString();
                Sql_Cmd = Sql_Cmd + " And doctyp = 2 And method = 2 Order By lstdte desc,stmdte desc";
                fieldsData = new string[3];
                records = connection.ReadData(Sql_Cmd);

                List<string> printFieldData = records.GetFieldData();
                string printDate = string.Empty;
                foreach (var itm in printFieldData)
                {
                    fieldsData = itm.ConvertToStringArray();
                    stmdte = fieldsData[1];
                    printDate = fieldsData[2];
                    break;
                }
                // Falls back to the print row's stmdte only when no emailed statement date exists.
                // PrintDate below stays empty without a print row.
                if (data.LastStatementDate.Length == 0)
                {
                    data.LastStatementDate = stmdte;
                }
                data.PrintDate = printDate;

            }


            return result;
        }
        #endregion


        #region Helper Methods

        //Only Some statement functions had the endsectionGUID and PmtGUIds, most did not
        //So the original method remains and has been overloaded to provide just some of the GUIDs
        private static void Statement_Prt_Pmt(bool isJobStatement, string InvRec, string[] PmtSt, string[] RptLns, ref string RptHdr, ref string DtlTxt, ref int TxtHgt)
        {
            // Supplies a throwaway GlbFld, an empty FldStr, a fresh six-slot endSectionGUID and an
            // empty GUID list, so callers of this overload get no GUIDs back.
            string GlbFld = string.Empty;
            string[] endSectionGUID = new string[6];
            string pmtGUIDS = string.Empty;
            Statement_Prt_Pmt(isJobStatement, InvRec, PmtSt, RptLns, ref RptHdr, ref DtlTxt, ref TxtHgt, ref GlbFld, "", endSectionGUID, ref pmtGUIDS);
        }

        /// <summary>
        /// Keeps the caller's GlbFld but passes an empty FldStr, so GlbFld becomes empty whenever a
        /// payment line is printed.
        /// </summary>
        private static void Statement_Prt_Pmt(bool isJobStatement, string InvRec, string[] PmtSt, string[] RptLns, ref string RptHdr, ref string DtlTxt, ref int TxtHgt, ref string GlbFld)
        {
            string FldStr = string.Empty;
            string[] endSectionGUID = new string[6];
            string pmtGUIDS = string.Empty;
            Statement_Prt_Pmt(isJobStatement, InvRec, PmtSt, RptLns, ref RptHdr, ref DtlTxt, ref TxtHgt, ref GlbFld, FldStr, endSectionGUID, ref pmtGUIDS);
        }

        /// <summary>
        /// Writes one payment line per acrpmt row of invoice InvRec into DtlTxt and TxtHgt through
        /// the report utilities. It records each line's report GUID in endSectionGUID[1] and
        /// pmtGUIDS.
        /// </summary>
        private static void Statement_Prt_Pmt(bool isJobStatement, string InvRec, string[] PmtSt, string[] RptLns, ref string RptHdr, ref string DtlTxt, ref int TxtHgt, ref string GlbFld, string FldStr, string[] endSectionGUID, ref string pmtGUIDS)
        {
            // Print Payments
            string Sql_Cmd = string.Empty;
            string Flds = string.Empty;
            decimal PayDue, Dsc;
            string[] FldDta;
            decimal Pay;
            string Fld = string.Empty;

            // Nothing is printed unless RptCk4 is 1. The method opens its own connection, which
            // the using block disposes.
            if (GlobalValues.RptCk4 == 1)
            {
                // Payments Applied
                using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    // The paid and discount amounts come back as one tab-separated string. Fld is
                    // passed by ref between the two calls, which are read in order as amtpad and
                    // then dsctkn.
                    Fld = MiddleMan.GetField(connection, "acrinv", "amtpad,dsctkn", InvRec, "recnum");
                    PayDue = MBString.Str_Nxt_Str(1, ref Fld, "\t").Str_Num_Val();
                    Dsc = MBString.Str_Nxt_Str(1, ref Fld, "\t").Str_Num_Val();
                    // The payments query runs only when the invoice shows a paid amount or a
                    // discount, positive or negative.
                    if (Math.Abs(PayDue) > 0 || Math.Abs(Dsc) > 0)
                    {
                        Flds = "acrpmt.chknum,acrpmt.chkdte,acrpmt.dsctkn,acrpmt.aplcrd,acrpmt.amount";
                        // InvRec is converted to a number and back, so recnum is compared with its
                        // numeric text.
                        Sql_Cmd = "Select " + Flds + " From acrpmt where recnum = " + InvRec.Str_Num_Val().ToString();

                        FldDta = new string[6];
                        var records = connection.ReadData(Sql_Cmd);

                        List<string> fieldsData = records.GetFieldData();
                        foreach (var itm in fieldsData)
                        {
                            FldDta = itm.ConvertToStringArray();
                            // PmtSt is a value parameter, so this new array replaces it only
                            // inside this method and the caller's array is left unchanged. Slot 0
                            // is unused.
                            PmtSt = new string[4];
                            PmtSt[1] = FldDta[1];
                            PmtSt[2] = FldDta[2];
                            // The printed amount adds the discount, applied credit and cash
                            // amount. Example: 10 + 0 + 490 is formatted as the currency value
                            // 500.
                            Pay = FldDta[3].Str_Num_Val() + FldDta[4].Str_Num_Val() + FldDta[5].Str_Num_Val();
                            PmtSt[3] = Pay.Str_Fmt_Cur();
                            // GlbFld is reset to FldStr for every printed payment, so it ends
                            // holding FldStr whenever at least one payment exists.
                            GlbFld = FldStr;

                            ReportUtilities.Rpt_Wid_Orp(connection, "2", RptLns, RptHdr, ref DtlTxt, ref TxtHgt);

                            // Job statements take their payment line layout from RptLns[2], and
                            // all other statements from RptLns[3].
                            var sectionNum = 3;
                            if (isJobStatement)
                                sectionNum = 2;


                            ReportUtilities.Rpt_Usg_Str(connection, "acrpmt*chknum,acrpmt*chkdte,acrpmt*amtpad", RptLns[sectionNum], PmtSt, ref DtlTxt, ref TxtHgt, ref RptHdr, "acrpmt*amtpad");
                            // endSectionGUID[1] is overwritten on each row and so ends with the
                            // last payment's GUID. pmtGUIDS collects all of them with a trailing
                            // comma; for example, two payments give "g1,g2,".
                            var guid = ReportUtilities.GetLastReportGUID();
                            endSectionGUID[1] = guid;
                            pmtGUIDS += guid + ",";
                        }
                    }
                }
            }
        }
        #endregion
    }
}
