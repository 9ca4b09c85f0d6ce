/*
 * Gathers rows for the document-emailing screens, then prints, emails and optionally files one
 * selected document. Each Get...Data method runs the caller's table list and where clause and
 * reduces the rows to one entry per invoice, form row, job, vendor-job pair or client. It then
 * adds the latest emailed and printed history for each entry from a history table. Each Sent...
 * method prints a report through the PDF export printer into a temp file named by BuildTempPDFFile
 * and builds a ClientDocumentEmailData with one of the private Create... methods. It hands that to
 * SentEmail, and when sending is not cancelled and the settings ask for it, it copies the PDF into
 * attachment storage and records it in atchmt and attdtl within one transaction. These methods
 * share process-wide state through GlobalValues, PrinterSetup and the PrintingStopLight flag,
 * which they set to red but never back to green.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MB = ZalriRix.DataAccess.MiddleMan;
using System.Net.Mail;
using ZalriRix.ReportManager;
using NorveTor.SQL;
using ZalriRix.StringUtilities;
using ZalriRix.Messaging;
using ZalriRix.PrintingUtilities;
using ZalriRix.MasterBuilder.Forms.Common;
using System.Drawing.Printing;
using System.IO;
using ZalriRix.MasterBuilder.IO;
using ZalriRix.PathUtilities;
using ZalriRix.DateUtilities;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.Forms.Main;
using MM = ZalriRix.DataAccess.MiddleMan;
using System.Reflection;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.BusinessLogic;
using System.Text;
using Sage.Diagnostics;

namespace ZalriRix.MasterBuilder.Reporting
{
    /// <summary>
    /// Every member is static, so the class holds no per-instance state. Callers use it as a set of
    /// functions plus the shared public fields below, and no instance ever needs to be created.
    /// </summary>
    public class DocumentEmailer
    {
        /// <summary>
        /// These public static fields exist once per process. Any assignment changes the value seen
        /// by every later reader.
        /// </summary>
        public static string NameOnInvoice = string.Empty;

        public static string EmailSubject = string.Empty;
        public static string EmailMessage = string.Empty;
        public static List<string> EmailRecipients = new List<string>();
        public static List<string> EmailCC = new List<string>();
        public static List<string> EmailBCC = new List<string>();
        public static List<string> AttachmentFiles = new List<string>();
        public static string InvoiceReportFileName = string.Empty;
        public static Boolean RequestReadReceipt = false;
        public static DateTime DeliveryDate = new DateTime();
        public static MailPriority Priority = MailPriority.Normal;

        public enum ARInvoiceReport
        {
            Report41 = 1
        }

        /// <summary>
        /// Builds one DocumentData per AR invoice record in three passes. The first pass runs the
        /// caller's query with client email, the second runs a job-level query that supplies email
        /// where the client has none, and the third makes one history lookup pair per entry.
        /// queryTables must provide acrinv, actrec and reccln, since the select list reads columns
        /// from all three. RptWhr is appended as given after Where, so it must be valid SQL for
        /// those tables; an empty RptWhr selects every joined row.
        /// </summary>
        public static List<DocumentData> GetARInvoiceData(Connection connection, string queryTables, string RptWhr)
        {
            List<DocumentData> retData = new List<DocumentData>();
            // Rows are read by position, with the first selected column at index 1. So
            // acrinv.recnum is FldDta[1], reccln.stmeml is FldDta[5] and actrec.jobnme is
            // FldDta[9]. Adding, removing or moving a column here means renumbering every FldDta
            // index in the loop below.
            string QryFlds = "acrinv.recnum,actrec.recnum,reccln.recnum,reccln.clnnme,reccln.stmeml,acrinv.invnet,acrinv.invnum,acrinv.status,actrec.jobnme";
            string Query = "Select " + QryFlds + " From " + queryTables;
            if (RptWhr.Length > 0) Query += " Where " + RptWhr;
            Query += " order by actrec.recnum";
            // This array is replaced by the one ConvertToStringArray returns for each row, so its
            // declared size does not limit how many columns can be read.
            string[] FldDta = new string[10];
            RowData rows = connection.ReadData(Query);
            List<string> result = rows.GetFieldData();
            foreach (string rowData in result)
            {
                DocumentData docData = new DocumentData();
                FldDta = rowData.ConvertToStringArray();
                // A join can return the same invoice more than once. Only the first row for each
                // acrinv.recnum is kept, and later rows for it are skipped without changing the
                // kept entry.
                if (retData.Exists(x => x.ReferenceRecord == FldDta[1].Str_Num_Val()))
                {
                    continue;
                }
                docData = new DocumentData();
                docData.ReferenceRecord = FldDta[1].Str_Num_Val();
                docData.JobNumber = FldDta[2].Str_Num_Val();
                docData.ClientNumber = FldDta[3].Str_Num_Val();
                docData.Email = FldDta[5];
                // ClientName is filled only when the client has an email. With no client email the
                // entry has an empty name and an empty email, and the second query below treats
                // that empty email as the signal to fill in job details.
                if (docData.Email.Length > 0)
                {
                    docData.ClientName = FldDta[4];
                }
                else
                {
                    docData.ClientName = string.Empty;
                }
                docData.JobName = FldDta[9];
                docData.Amount = FldDta[6].Str_Num_Val();
                docData.InvoiceNumber = FldDta[7];
                // The status is parsed as a number and cast to int. The acrhst lookups further
                // down match history rows on exactly this value, so history recorded under another
                // status is not picked up.
                docData.ReferenceRecordStatus = (int)FldDta[8].Str_Num_Val();
                retData.Add(docData);
            }

            //if we don't get email info that means there really is no email for the client at this point then get data from the job itself.
            QryFlds = "acrinv.recnum,actrec.recnum,actrec.jobnme,actrec.stmeml,actrec.clnnum,acrinv.invnum,acrinv.invnet,acrinv.status";
            // This pass joins acrinv to actrec on acrinv.jobnum, so the email it supplies is the
            // job's actrec.stmeml, not the client's. The same RptWhr is reused, so it must refer
            // only to columns these two tables provide, or the query fails.
            Query = "Select " + QryFlds + " From acrinv,actrec,acrinv Inner Join actrec on acrinv.jobnum = actrec.recnum";
            if (RptWhr.Length > 0) Query += " Where " + RptWhr;
            Query += " order by actrec.recnum";
            // The column layout differs from the first query: actrec.jobnme is index 3,
            // actrec.stmeml 4, actrec.clnnum 5, acrinv.invnum 6, acrinv.invnet 7 and acrinv.status
            // 8.
            FldDta = new string[9];
            rows = connection.ReadData(Query);
            result = rows.GetFieldData();
            foreach (string rowData in result)
            {
                DocumentData docData = new DocumentData();
                FldDta = rowData.ConvertToStringArray();
                // An invoice the first query did not return is added here with the job's email and
                // an empty ClientName.
                if (!retData.Exists(x => x.ReferenceRecord == FldDta[1].Str_Num_Val()))
                {
                    docData = new DocumentData();
                    docData.ReferenceRecord = FldDta[1].Str_Num_Val();
                    docData.JobNumber = FldDta[2].Str_Num_Val();
                    docData.JobName = FldDta[3];
                    docData.ClientName = string.Empty;
                    docData.Email = FldDta[4];
                    docData.ClientNumber = FldDta[5].Str_Num_Val();
                    docData.InvoiceNumber = FldDta[6];
                    docData.Amount = FldDta[7].Str_Num_Val();
                    docData.ReferenceRecordStatus = (int)FldDta[8].Str_Num_Val();
                    retData.Add(docData);
                }
                else
                {
                    //update job name and email address 
                    DocumentData docData2 = retData.Where(x => x.ReferenceRecord == FldDta[1].Str_Num_Val()).FirstOrDefault();
                    // An entry the first pass already found keeps its client email. Only an entry
                    // whose email is empty has it overwritten with the job name and job email. For
                    // example, invoice 12 with a blank client email ends with the job's email,
                    // while invoice 13 with a client email keeps it.
                    if (docData2 != null)
                    {
                        if (string.IsNullOrEmpty(docData2.Email))
                        {
                            docData2.JobName = FldDta[3];
                            docData2.ClientName = string.Empty;
                            docData2.Email = FldDta[4];
                        }
                    }
                }

            }

            // Each entry gets two acrhst lookups keyed by its invoice record and current status.
            // Method 1 rows supply EmailSentDate, SentFrom and SentTo, and method 2 rows supply
            // PrintDate.
            foreach (DocumentData docData in retData)
            {
                QryFlds = "lstdte,sntfrm,sentto";
                Query = "Select " + QryFlds + " From acrhst Where recnum = " + docData.ReferenceRecord.ToString();
                // Sorting by lstdte descending and breaking after the first row keeps only the row
                // with the highest lstdte. With no matching row the three values stay empty
                // strings, so an empty EmailSentDate means no method 1 history was found.
                Query += " And status = " + docData.ReferenceRecordStatus.ToString() + " And method = 1 Order By lstdte desc";
                FldDta = new string[4];

                rows = connection.ReadData(Query);
                result = rows.GetFieldData();
                string lstDte = string.Empty;
                string sentFrm = string.Empty;
                string sentTo = string.Empty;
                foreach (string rowData in result)
                {
                    FldDta = rowData.ConvertToStringArray();
                    lstDte = FldDta[1];
                    sentFrm = FldDta[2];
                    sentTo = FldDta[3];
                    break;
                }
                docData.EmailSentDate = lstDte;
                docData.SentFrom = sentFrm;
                docData.SentTo = sentTo;

                // Same record and status filter, but with method = 2 and only lstdte selected, so
                // the date is at index 1.
                Query = "Select lstdte From acrhst Where recnum = " + docData.ReferenceRecord.ToString();
                Query += " And status = " + docData.ReferenceRecordStatus.ToString() + " And method = 2 Order By lstdte desc";
                FldDta = new string[2];
                rows = connection.ReadData(Query);
                result = rows.GetFieldData();
                string lstDte2 = string.Empty;
                foreach (string rowData in result)
                {
                    FldDta = rowData.ConvertToStringArray();
                    lstDte2 = FldDta[1];
                    break;
                }
                docData.PrintDate = lstDte2;
            }
            return retData;
        }

        /// <summary>
        /// Produces one ReminderDocumentData per job, with AmountDue the sum of acrinv.invnet over
        /// that job's rows. Grouping merges only adjacent rows, so it depends on the order by
        /// actrec.recnum added below. Without that order, two rows of one job separated by another
        /// job would give two entries.
        /// </summary>
        public static List<ReminderDocumentData> GetARReminderData(Connection connection, string queryTables, string RptWhr)
        {
            List<ReminderDocumentData> retData = new List<ReminderDocumentData>();
            // Positions: actrec.recnum 1, reccln.recnum 2, reccln.clnnme 3, reccln.stmeml 4,
            // acrinv.invnet 5, actrec.jobnme 6 and actrec.stmeml 7. Both the client email (4) and
            // the job email (7) are read so the loop can choose between them.
            string QryFlds = "actrec.recnum,reccln.recnum,reccln.clnnme,reccln.stmeml,acrinv.invnet,actrec.jobnme,actrec.stmeml";
            string Query = "Select " + QryFlds + " From " + queryTables;
            if (RptWhr.Length > 0) Query += " Where " + RptWhr;
            Query += " order by actrec.recnum";
            String[] FldDta = new string[8];
            RowData rows = connection.ReadData(Query);
            List<string> result = rows.GetFieldData();
            // LastJob holds the job of the group being summed and NxtJob the job of the row just
            // read. The group ends when they differ.
            decimal LastJob = 0;
            decimal NxtJob = 0;
            decimal ClientNumber = 0;
            string jobName = string.Empty;
            string email = string.Empty;
            string clientName = string.Empty;
            int i = 0;
            while (i < result.Count)
            {
                FldDta = result[i].ConvertToStringArray();
                decimal curRecNum = FldDta[1].Str_Num_Val();
                LastJob = curRecNum;
                NxtJob = curRecNum;
                ClientNumber = FldDta[2].Str_Num_Val();
                jobName = FldDta[6];
                // The client email in column 4 wins when present. Otherwise the job's own email in
                // column 7 is used and ClientName stays empty. Name, email, client and job name
                // all come from the first row of the group only.
                if (FldDta[4].Length > 0)
                {
                    clientName = FldDta[3];
                    email = FldDta[4];
                }
                else
                {
                    clientName = string.Empty;
                    email = FldDta[7];
                }
                decimal tots = 0;
                // The first pass through this loop always runs, because NxtJob was just set equal
                // to LastJob. Each outer iteration therefore consumes at least one row and i
                // always advances. For example, rows for jobs 10, 10 and 12 with invnet 100, 50
                // and 30 give job 10 due 150 and job 12 due 30.
                while (NxtJob.Equals(LastJob))
                {
                    tots += FldDta[5].Str_Num_Val();
                    i++;
                    if (i < result.Count)
                    {
                        FldDta = result[i].ConvertToStringArray();
                        NxtJob = FldDta[1].Str_Num_Val();
                    }
                    else
                    {
                        // -1 closes the last group once the rows run out. This works only if no
                        // job record number is -1.
                        NxtJob = -1;
                    }
                }

                ReminderDocumentData docData = new ReminderDocumentData();
                docData.JobNumber = LastJob;
                docData.ClientNumber = ClientNumber;
                docData.JobName = jobName;
                docData.ClientName = clientName;
                docData.Email = email;
                docData.AmountDue = tots;
                retData.Add(docData);
            }

            // Reminder history is kept per job in jobdoc under doctyp 1. Method 1 gives the latest
            // email date, sender and recipient, and method 2 gives the latest print date. The
            // first row of each descending lstdte result is taken.
            foreach (ReminderDocumentData docData in retData)
            {
                QryFlds = "lstdte,sntfrm,sentto";
                Query = "Select " + QryFlds + " From jobdoc Where recnum = " + docData.JobNumber.ToString();
                Query += " And doctyp = 1 and method = 1 Order By lstdte desc";
                FldDta = new string[4];

                rows = connection.ReadData(Query);
                result = rows.GetFieldData();
                string lstDte = string.Empty;
                string sentFrm = string.Empty;
                string sentTo = string.Empty;
                foreach (string rowData in result)
                {
                    FldDta = rowData.ConvertToStringArray();
                    lstDte = FldDta[1];
                    sentFrm = FldDta[2];
                    sentTo = FldDta[3];
                    break;
                }
                docData.EmailDate = lstDte;
                docData.EmailFrom = sentFrm;
                docData.EmailTo = sentTo;

                Query = "Select lstdte From jobdoc Where recnum = " + docData.JobNumber.ToString();
                Query += " And doctyp = 1 And method = 2 Order By lstdte desc";
                FldDta = new string[2];
                rows = connection.ReadData(Query);
                result = rows.GetFieldData();
                string lstDte2 = string.Empty;
                foreach (string rowData in result)
                {
                    FldDta = rowData.ConvertToStringArray();
                    lstDte2 = FldDta[1];
                    break;
                }
                docData.PrintDate = lstDte2;
            }
            return retData;
        }

        /// <summary>
        /// Builds one entry per time-and-materials invoice of the selected jobs. It first collects
        /// one tab-joined contact string per job in jobClients. It then reads each job's timmat
        /// rows with clcsts = 1, one entry per row, and finally attaches jobdoc history for each
        /// invoice. queryTables must provide actrec, since the first select list reads only actrec
        /// columns.
        /// </summary>
        public static List<TimeAndMaterialsDocumentData> GetTimeAndMaterialsData(Connection connection, string queryTables, string RptWhr)
        {
            List<TimeAndMaterialsDocumentData> retData = new List<TimeAndMaterialsDocumentData>();
            // Maps a job record number to a tab-separated string of client number, job name,
            // client name and email, in that order. The second loop splits it back in the same
            // order, so the two places must change together.
            Dictionary<decimal, string> jobClients = new Dictionary<decimal, string>();

            //get job clients 
            string QryFlds = "actrec.recnum,actrec.clnnum,actrec.jobnme,actrec.stmeml";
            string Query = "Select " + QryFlds + " From " + queryTables;
            if (RptWhr.Length > 0) Query += " Where " + RptWhr;
            Query += " order by actrec.recnum";
            // Positions: actrec.recnum 1, actrec.clnnum 2, actrec.jobnme 3 and actrec.stmeml 4.
            string[] FldDta = new string[5];
            RowData rows = connection.ReadData(Query);
            List<string> result = rows.GetFieldData();
            decimal LastJob = 0;
            decimal NxtJob = 0;
            decimal ClientNumber = 0;
            string jobName = string.Empty;
            string email = string.Empty;
            string clientName = string.Empty;
            int i = 0;
            while (i < result.Count)
            {
                FldDta = result[i].ConvertToStringArray();
                decimal curRecNum = FldDta[1].Str_Num_Val();
                LastJob = curRecNum;
                NxtJob = curRecNum;
                ClientNumber = FldDta[2].Str_Num_Val();
                jobName = FldDta[3];
                if (ClientNumber > 0)
                {
                    // GetField fetches two reccln columns for the client record. The result is
                    // read as email first and then client name, each taken off the front of
                    // emailInfo with Str_Nxt_Stx and a tab.
                    string emailInfo = MM.GetField(connection, "reccln", "stmeml,clnnme", ClientNumber.ToString(), "recnum");
                    string tEmail = MBString.Str_Nxt_Stx(ref emailInfo, "\t");
                    // An empty client email falls back to the job's email (column 4) with an empty
                    // client name. A ClientNumber of 0 or less skips the client lookup entirely
                    // and does the same.
                    if (tEmail.Length > 0)
                    {
                        email = tEmail;
                        clientName = MBString.Str_Nxt_Stx(ref emailInfo, "\t");
                    }
                    else
                    {
                        email = FldDta[4];
                        clientName = string.Empty;
                    }
                }
                else
                {
                    clientName = string.Empty;
                    email = FldDta[4];
                }
                // The inner loop skips the remaining rows of the same job. ContainsKey keeps only
                // the first contact string per job, and it also stops Add from throwing if the
                // same job turns up again in a later group.
                while (NxtJob.Equals(LastJob))
                {
                    if (!jobClients.ContainsKey(LastJob))
                    {
                        // A tab inside the job name, client name or email would shift the pieces
                        // when this string is split later, so each value is taken to be tab-free.
                        jobClients.Add(LastJob, ClientNumber.ToString() + "\t" + jobName + "\t" + clientName + "\t" + email);
                    }                        
                    i++;
                    if (i < result.Count)
                    {
                        FldDta = result[i].ConvertToStringArray();
                        NxtJob = FldDta[1].Str_Num_Val();
                    }
                    else
                    {
                        NxtJob = -1;
                    }
                }
            }

            // Dictionary enumeration order is not defined by the API. Invoices come out grouped by
            // job, but the order of the jobs in the result should not be relied on.
            foreach (KeyValuePair<decimal, string> valuePair in jobClients)
            {
                QryFlds = "timmat.recnum,timmat.invdte,timmat.invnum,timmat.invttl,timmat.slstax,";
                QryFlds += "timmat.taxhld,timmat.ntxhld";
                // Only timmat rows with clcsts = 1 are read, earliest invdte first. Each row
                // becomes its own document, so one job can produce several entries.
                Query = "Select " + QryFlds + " From timmat Where timmat.recnum = " + valuePair.Key.ToString() + " And timmat.clcsts = 1 Order by timmat.invdte";
                FldDta = new string[8];
                rows = connection.ReadData(Query);
                result = rows.GetFieldData();
                foreach (String rowData in result)
                {
                    FldDta = rowData.ConvertToStringArray();

                    // The total is invttl (column 4) plus slstax (column 5). In the StandardII
                    // edition, taxhld and ntxhld (columns 6 and 7) are then subtracted. For
                    // example, invttl 1000 and slstax 80 give 1080, and with taxhld 50 and ntxhld
                    // 20 under StandardII the total becomes 1010.
                    decimal t_total = FldDta[4].Str_Num_Val() + FldDta[5].Str_Num_Val();

                    if (GateKeeper.GetProductEdition() == ProductEdition.StandardII)
                    {
                        t_total = t_total - (FldDta[6].Str_Num_Val() + FldDta[7].Str_Num_Val());
                    }

                    var docData = new TimeAndMaterialsDocumentData();
                    docData.JobNumber = valuePair.Key;
                    // A local copy is taken because Str_Nxt_Stx works through it by ref. The
                    // dictionary entry keeps its full string for the next invoice row of the same
                    // job.
                    string jobInfo = valuePair.Value;
                    docData.ClientNumber = MBString.Str_Nxt_Stx(ref jobInfo, "\t").Str_Num_Val();
                    docData.JobName = MBString.Str_Nxt_Stx(ref jobInfo, "\t");
                    docData.ClientName = MBString.Str_Nxt_Stx(ref jobInfo, "\t");
                    docData.Email = MBString.Str_Nxt_Stx(ref jobInfo, "\t");
                    // InvoiceDate and InvoiceNumber are stored as the raw column strings. The
                    // number is later used as text in the jobdoc invapp match.
                    docData.InvoiceDate = FldDta[2];
                    docData.InvoiceNumber = FldDta[3];
                    docData.InvoiceTotal = t_total;
                    retData.Add(docData);
                }
            }

            foreach (TimeAndMaterialsDocumentData docData in retData)
            {
                QryFlds = "lstdte,sntfrm,sentto";
                Query = "Select " + QryFlds + " From jobdoc Where recnum = " + docData.JobNumber.ToString();
                // invapp is compared with the invoice number written as a quoted SQL literal.
                // Single quotes in the number are doubled so the literal stays closed. doctyp 4 is
                // the code these lookups use for time-and-materials documents.
                Query += " And invapp = '" + docData.InvoiceNumber.ToString().Replace("'", "''") + " ' And doctyp = 4 and method = 1 Order By lstdte desc";
                FldDta = new string[4];

                rows = connection.ReadData(Query);
                result = rows.GetFieldData();
                string lstDte = string.Empty;
                string sentFrm = string.Empty;
                string sentTo = string.Empty;
                foreach (string rowData in result)
                {
                    FldDta = rowData.ConvertToStringArray();
                    lstDte = FldDta[1];
                    sentFrm = FldDta[2];
                    sentTo = FldDta[3];
                    break;
                }
                docData.EmailDate = lstDte;
                docData.EmailFrom = sentFrm;
                docData.EmailTo = sentTo;

                Query = "Select lstdte From jobdoc Where recnum = " + docData.JobNumber.ToString();
                // The print lookup uses the same job, invoice and doctyp filter with method = 2,
                // so the email and print dates always refer to the same invoice.
                Query += " And invapp = '" + docData.InvoiceNumber.ToString().Replace("'", "''") + " ' And doctyp = 4 And method = 2 Order By lstdte desc";
                FldDta = new string[2];
                rows = connection.ReadData(Query);
                result = rows.GetFieldData();
                string lstDte2 = string.Empty;
                foreach (string rowData in result)
                {
                    FldDta = rowData.ConvertToStringArray();
                    lstDte2 = FldDta[1];
                    break;
                }
                docData.PrintDate = lstDte2;
            }
            return retData;
        }

        /// <summary>
        /// Builds entries for the selected aiafrm forms. The first loop stores, per form record, a
        /// tab-joined string of job, phase, client number, job name, client name and email. The
        /// second loop turns each aiafrm row for that record with status below 5 into an entry,
        /// newest period first. The third adds jobdoc history matched on job, phase and application
        /// number.
        /// </summary>
        public static List<ProgressBillingDocumentData> GetProgressBillingData(Connection connection, string queryTables, string RptWhr)
        {
            List<ProgressBillingDocumentData> retData = new List<ProgressBillingDocumentData>();
            Dictionary<decimal, string> jobClients = new Dictionary<decimal, string>();

            //get job clients 
            string QryFlds = "aiafrm.recnum,actrec.recnum,actrec.clnnum,actrec.jobnme,actrec.stmeml,aiafrm.phsnum";
            string Query = "Select " + QryFlds + " From " + queryTables;
            if (RptWhr.Length > 0) Query += " Where " + RptWhr;
            // Rows of one form share its jobnum and phsnum, so this sort keeps them inside the
            // same job-phase block that the inner loop walks through.
            Query += " order by aiafrm.jobnum,aiafrm.phsnum";
            string[] FldDta = new string[7];
            RowData rows = connection.ReadData(Query);
            List<string> result = rows.GetFieldData();
            decimal LastJob = 0;
            decimal NxtJob = 0;

            // Despite their names, LastClient and NxtClient hold the phase number from column 6.
            decimal LastClient = 0;
            decimal NxtClient = 0;

            decimal ClientNumber = 0;
            string jobName = string.Empty;
            string email = string.Empty;
            string clientName = string.Empty;
            decimal jobNumber = 0;
            int i = 0;
            while (i < result.Count)
            {
                FldDta = result[i].ConvertToStringArray();
                // curRecNum is column 2, actrec.recnum, which is the job. jobNumber below is
                // column 1, aiafrm.recnum, which is the form record that keys jobClients.
                decimal curRecNum = FldDta[2].Str_Num_Val();
                LastJob = curRecNum;
                NxtJob = curRecNum;
                LastClient = FldDta[6].Str_Num_Val();
                NxtClient = LastClient;
                ClientNumber = FldDta[3].Str_Num_Val();
                jobName = FldDta[4];
                jobNumber = FldDta[1].Str_Num_Val();

                // The client email and name from reccln win when the email is non-empty.
                // Otherwise, or when the job has no client number above 0, the job's email in
                // column 5 is used with an empty client name.
                if (ClientNumber > 0)
                {
                    string emailInfo = MM.GetField(connection, "reccln", "stmeml,clnnme", ClientNumber.ToString(), "recnum");
                    string tEmail = MBString.Str_Nxt_Stx(ref emailInfo, "\t");
                    if (tEmail.Length > 0)
                    {
                        email = tEmail;
                        clientName = MBString.Str_Nxt_Stx(ref emailInfo, "\t");
                    }
                    else
                    {
                        email = FldDta[5];
                        clientName = string.Empty;
                    }
                }
                else
                {
                    clientName = string.Empty;
                    email = FldDta[5];
                }

                // Moves past the consecutive rows of the same form; the dictionary is
                // keyed by the form record number, so each form is stored once. The -1 values set
                // at the end of the list end the loop.
                while (NxtJob.Equals(LastJob) && NxtClient.Equals(LastClient))
                {
                    if (!jobClients.ContainsKey(jobNumber))
                    {
                        // The field order here (job, phase, client number, job name, client name,
                        // email) is the order the second loop reads them back in. Changing one
                        // without the other misassigns every field.
                        jobClients.Add(jobNumber, LastJob.ToString() + "\t" + LastClient.ToString() + "\t" + ClientNumber.ToString() + "\t" + jobName + "\t" + clientName + "\t" + email);
                    }
                    i++;
                    if (i < result.Count)
                    {
                        FldDta = result[i].ConvertToStringArray();
                        // If the next row belongs to another form, NxtJob is forced to -1 even
                        // when its job matches, and that closes the group. For example, rows for
                        // form 7 on job 3 followed by form 8 on job 3 produce two separate stored
                        // forms.
                        NxtJob = FldDta[1].Str_Num_Val() == jobNumber ? FldDta[2].Str_Num_Val() : -1;
                        NxtClient = FldDta[6].Str_Num_Val();
                    }
                    else
                    {
                        NxtJob = -1;
                        NxtClient = -1;
                    }
                }
            }

            foreach (KeyValuePair<decimal, string> valuePair in jobClients)
            {
                QryFlds = "aiafrm.appnum,aiafrm.period,aiafrm.crtdue";
                // status < 5 keeps only the rows below that status, and ordering by period
                // descending puts the latest period first. Positions here are appnum 1, period 2
                // and crtdue 3.
                string Query2 = "Select " + QryFlds + " From aiafrm Where aiafrm.recnum = " + valuePair.Key.ToString() + " And aiafrm.status < 5 Order by aiafrm.period desc";

                FldDta = new string[4];
                rows = connection.ReadData(Query2);
                result = rows.GetFieldData();
                foreach (string rowData in result)
                {
                    FldDta = rowData.ConvertToStringArray();

                    var docData = new ProgressBillingDocumentData();
                    // A fresh copy of the stored string is used for each row because Str_Nxt_Stx
                    // works through it by ref.
                    string dataValue = valuePair.Value;
                    docData.JobNumber = MBString.Str_Nxt_Stx(ref dataValue, "\t").Str_Num_Val();
                    docData.PhaseNumber = MBString.Str_Nxt_Stx(ref dataValue, "\t").Str_Num_Val();
                    string phaseName = string.Empty;
                    // The phase name is looked up in jobphs by phase and job only when a phase is
                    // set. Phase 0 leaves PhaseName empty. The dictionary passes column names and
                    // values to GetField as the where fields.
                    if (docData.PhaseNumber > 0)
                    {
                        Dictionary<string,string> whrFlds = new Dictionary<string, string>();
                        whrFlds.Add("phsnum",docData.PhaseNumber.ToString());
                        whrFlds.Add("recnum", docData.JobNumber.ToString());
                        phaseName = MM.GetField(connection, "jobphs", "phsnme", whrFlds);
                    }
                    docData.PhaseName = phaseName;
                    docData.ClientNumber = MBString.Str_Nxt_Stx(ref dataValue, "\t").Str_Num_Val();
                    docData.JobName = MBString.Str_Nxt_Stx(ref dataValue, "\t");
                    docData.ClientName = MBString.Str_Nxt_Stx(ref dataValue, "\t");
                    docData.Email = MBString.Str_Nxt_Stx(ref dataValue, "\t");
                    // appnum becomes ApplicationNumber, which the history lookups compare with
                    // jobdoc.invapp as text.
                    docData.ApplicationNumber = (int)FldDta[1].Str_Num_Val();
                    docData.BillingDate = FldDta[2];
                    docData.CurrentPaymentDue = FldDta[3].Str_Num_Val();
                    // ReferenceRecord is the aiafrm record number, the same key that grouped the
                    // first loop.
                    docData.ReferenceRecord = valuePair.Key;
                    retData.Add(docData);
                }
            }

            foreach (ProgressBillingDocumentData docData in retData)
            {
                QryFlds = "lstdte,sntfrm,sentto";
                // Progress-billing history is matched on job, phase and application number
                // together, with doctyp 5. A document with no phase matches rows whose phsnum is
                // 0.
                Query = "Select " + QryFlds + " From jobdoc Where recnum = " + docData.JobNumber.ToString() + " And phsnum = " + docData.PhaseNumber.ToString();
                Query += " And invapp = '" + docData.ApplicationNumber.ToString() + " ' And doctyp = 5 and method = 1 Order By lstdte desc";
                FldDta = new string[4];

                rows = connection.ReadData(Query);
                result = rows.GetFieldData();
                string lstDte = string.Empty;
                string sentFrm = string.Empty;
                string sentTo = string.Empty;
                foreach (string rowData in result)
                {
                    FldDta = rowData.ConvertToStringArray();
                    lstDte = FldDta[1];
                    sentFrm = FldDta[2];
                    sentTo = FldDta[3];
                    break;
                }
                docData.EmailDate = lstDte;
                docData.EmailFrom = sentFrm;
                docData.EmailTo = sentTo;

                Query = "Select lstdte From jobdoc Where recnum = " + docData.JobNumber.ToString() + " And phsnum = " + docData.PhaseNumber.ToString();
                Query += " And invapp = '" + docData.ApplicationNumber.ToString() + " ' And doctyp = 5 And method = 2 Order By lstdte desc";
                FldDta = new string[2];
                rows = connection.ReadData(Query);
                result = rows.GetFieldData();
                string lstDte2 = string.Empty;
                foreach (string rowData in result)
                {
                    FldDta = rowData.ConvertToStringArray();
                    lstDte2 = FldDta[1];
                    break;
                }
                docData.PrintDate = lstDte2;
            }
            return retData;
        }

        /// <summary>
        /// Builds one DocumentData per srvinv record, taking client name and email straight from
        /// reccln and leaving JobName empty. queryTables must provide srvinv and reccln. History
        /// comes from srvhst, matched on the invoice record and its current status.
        /// </summary>
        public static List<DocumentData> GetSRInvoiceData(Connection connection, string queryTables, string RptWhr)
        {
            List<DocumentData> retData = new List<DocumentData>();
            // Positions: srvinv.recnum 1, jobnum 2, clnnum 3, reccln.clnnme 4, reccln.stmeml 5,
            // invnum 6, invnet 7, status 8 and ordnum 9. Rows are ordered by client, not by
            // invoice.
            string QryFlds = "srvinv.recnum,srvinv.jobnum,srvinv.clnnum,reccln.clnnme,reccln.stmeml,srvinv.invnum,srvinv.invnet,srvinv.status,srvinv.ordnum";
            string Query = "Select " + QryFlds + " From " + queryTables;
            if (RptWhr.Length > 0) Query += " Where " + RptWhr;
            Query += " order by srvinv.clnnum";
            string[] FldDta = new string[10];
            RowData rows = connection.ReadData(Query);
            List<string> result = rows.GetFieldData();
            foreach (string rowData in result)
            {
                DocumentData docData = new DocumentData();
                FldDta = rowData.ConvertToStringArray();
                // Duplicate rows for one srvinv record from the join are skipped, so the first row
                // decides every field.
                if (retData.Exists(x => x.ReferenceRecord == FldDta[1].Str_Num_Val()))
                {
                    continue;
                }
                docData = new DocumentData();
                docData.ReferenceRecord = FldDta[1].Str_Num_Val();
                docData.InvoiceNumber = FldDta[6];
                docData.JobNumber = FldDta[2].Str_Num_Val();
                docData.ClientNumber = FldDta[3].Str_Num_Val();
                docData.ClientName = FldDta[4];
                docData.JobName = string.Empty;
                docData.Email = FldDta[5];
                docData.Amount = FldDta[7].Str_Num_Val();
                docData.ReferenceRecordStatus = (int)FldDta[8].Str_Num_Val();
                // OrderNumber is set only by this method. The AR path leaves it at whatever
                // DocumentData defaults to.
                docData.OrderNumber = FldDta[9];
                retData.Add(docData);
            }
            foreach (DocumentData docData in retData)
            {
                QryFlds = "lstdte,sntfrm,sentto";
                // srvhst is the service-side history table. The lookup mirrors the AR one: method
                // 1 gives the email date and parties, and method 2 gives PrintDate, each taking
                // only the highest lstdte.
                Query = "Select " + QryFlds + " From srvhst Where recnum = " + docData.ReferenceRecord.ToString();
                Query += " And status = " + docData.ReferenceRecordStatus.ToString() + " And method = 1 Order By lstdte desc";
                FldDta = new string[4];

                rows = connection.ReadData(Query);
                result = rows.GetFieldData();
                string lstDte = string.Empty;
                string sentFrm = string.Empty;
                string sentTo = string.Empty;
                foreach (string rowData in result)
                {
                    FldDta = rowData.ConvertToStringArray();
                    lstDte = FldDta[1];
                    sentFrm = FldDta[2];
                    sentTo = FldDta[3];
                    break;
                }
                docData.EmailSentDate = lstDte;
                docData.SentFrom = sentFrm;
                docData.SentTo = sentTo;

                Query = "Select lstdte From srvhst Where recnum = " + docData.ReferenceRecord.ToString();
                Query += " And status = " + docData.ReferenceRecordStatus.ToString() + " And method =  2 Order By lstdte desc";
                FldDta = new string[2];
                rows = connection.ReadData(Query);
                result = rows.GetFieldData();
                string lstDte2 = string.Empty;
                foreach (string rowData in result)
                {
                    FldDta = rowData.ConvertToStringArray();
                    lstDte2 = FldDta[1];
                    break;
                }
                docData.PrintDate = lstDte2;
            }

            return retData;
        }

        /// <summary>
        /// Produces one LienWaiverDocumentData per vendor and job pair, with WaiverAmount the sum
        /// of the amount column over that pair's adjacent rows. Vendor name and email come from the
        /// first row of each pair.
        /// </summary>
        public static List<LienWaiverDocumentData> GetLienWaiverData(Connection connection, string queryTables, string RptWhr)
        {
            List<LienWaiverDocumentData> retData = new List<LienWaiverDocumentData>();
            string QryFlds = "acpinv.vndnum,acpinv.jobnum,actpay.vndnme,actpay.prmeml,";
            // The amount column depends on the table list: if "acppmt" appears anywhere in
            // queryTables as a substring, acppmt.amount is used, otherwise acpinv.setpay. Either
            // way it is column 5.
            if (queryTables.Contains("acppmt"))
            {
                QryFlds += "acppmt.amount";
            }
            else
            {
                QryFlds += "acpinv.setpay";
            }
            string Query = "Select " + QryFlds + " From " + queryTables;
            if (RptWhr.Length > 0) Query += " Where " + RptWhr;
            // Sorting by vendor and then job puts each pair's rows next to each other, which the
            // grouping loop relies on.
            Query += " order by acpinv.vndnum,acpinv.jobnum";
            string[] FldDta = new string[6];
            RowData rows = connection.ReadData(Query);
            List<string> result = rows.GetFieldData();
            decimal LastVen = 0;
            decimal NxtVen = 0;
            decimal LastJob = 0;
            decimal NxtJob = 0;
            int i = 0;
            while (i < result.Count)
            {
                FldDta = result[i].ConvertToStringArray();
                decimal curRecNum = FldDta[1].Str_Num_Val();
                LastVen = curRecNum;
                NxtVen = curRecNum;
                LastJob = FldDta[2].Str_Num_Val();
                NxtJob = LastJob;
                string Name = FldDta[3];
                string Email = FldDta[4];

                decimal tots = 0;
                // A group ends when either the vendor or the job changes. For example, rows
                // (vendor 5, job 100, 200), (5, 100, 300) and (5, 101, 50) give vendor 5 job 100
                // with 500 and vendor 5 job 101 with 50.
                while (NxtJob.Equals(LastJob) && NxtVen.Equals(LastVen))
                {
                    tots += FldDta[5].Str_Num_Val();
                    i++;
                    if (i < result.Count)
                    {
                        FldDta = result[i].ConvertToStringArray();
                        NxtVen = FldDta[1].Str_Num_Val();
                        NxtJob = FldDta[2].Str_Num_Val();
                    }
                    else
                    {
                        // Both sentinels are set to -1 so the loop ends after the last row. No
                        // real vendor or job is expected to be -1.
                        NxtJob = -1;
                        NxtVen = -1;
                    }
                }

                LienWaiverDocumentData docData = new LienWaiverDocumentData();
                docData.JobNumber = LastJob;
                docData.VendorNumber = LastVen;
                docData.Name = Name;
                docData.Email = Email;
                docData.WaiverAmount = tots;
                retData.Add(docData);
            }

            foreach (LienWaiverDocumentData docData in retData)
            {
                QryFlds = "lstdte,sntfrm,sentto";
                // Lien-waiver history lives in jobdoc under doctyp 3, keyed by both job and
                // vendor, so each pair has its own dates.
                Query = "Select " + QryFlds + " From jobdoc Where recnum = " + docData.JobNumber.ToString() + " And vndnum = " + docData.VendorNumber.ToString();
                Query += " And doctyp = 3 And method = 1 Order By lstdte desc";
                FldDta = new string[4];

                rows = connection.ReadData(Query);
                result = rows.GetFieldData();
                string lstDte = string.Empty;
                string sentFrm = string.Empty;
                string sentTo = string.Empty;
                foreach (string rowData in result)
                {
                    FldDta = rowData.ConvertToStringArray();
                    lstDte = FldDta[1];
                    sentFrm = FldDta[2];
                    sentTo = FldDta[3];
                    break;
                }
                docData.EmailDate = lstDte;
                docData.EmailFrom = sentFrm;
                docData.EmailTo = sentTo;

                Query = "Select lstdte From jobdoc Where recnum =  " + docData.JobNumber.ToString() + " And vndnum = " + docData.VendorNumber.ToString();
                Query += " And doctyp = 3 And method = 2 Order By lstdte desc";
                FldDta = new string[2];
                rows = connection.ReadData(Query);
                result = rows.GetFieldData();
                string lstDte2 = string.Empty;
                foreach (string rowData in result)
                {
                    FldDta = rowData.ConvertToStringArray();
                    lstDte2 = FldDta[1];
                    break;
                }
                docData.PrintDate = lstDte2;
            }
            return retData;
        }

        /// <summary>
        /// Reads purchase orders, or subcontracts when isSubcontract is true, and produces one
        /// entry per record with vendor, job, number and total. History is then added from vnddoc.
        /// Both select lists keep the same positions, so one loop serves both: record 1, vendor 2,
        /// job 3, vendor name 4, email 5, number 6 and total 7.
        /// </summary>
        public static List<POSubcontractDocumentData> GetPOSubcontractData(Connection connection, bool isSubcontract, string queryTables, string RptWhr)
        {
            List<POSubcontractDocumentData> retData = new List<POSubcontractDocumentData>();
            string QryFlds = "pchord.recnum,pchord.vndnum,pchord.jobnum,actpay.vndnme,actpay.prmeml,pchord.ordnum,pchord.pchttl";
            if (isSubcontract)
            {
                QryFlds = "subcon.recnum,subcon.vndnum,subcon.jobnum,actpay.vndnme,actpay.prmeml,subcon.ctcnum,subcon.cntttl";
            }
            string Query = "Select " + QryFlds + " From " + queryTables;
            if (RptWhr.Length > 0) Query += " Where " + RptWhr;
            // The sort follows the chosen table so that RptWhr and the order-by refer to the same
            // source.
            if (isSubcontract)
            {
                Query += " order by subcon.vndnum,subcon.jobnum";
            }
            else
            {
                Query += " order by pchord.vndnum,pchord.jobnum";
            }
            string[] FldDta = new string[8];
            RowData rows = connection.ReadData(Query);
            List<string> result = rows.GetFieldData();
            foreach (string rowData in result)
            {
                FldDta = rowData.ConvertToStringArray();
                // Find returning null means this record has not been added yet. Later duplicate
                // rows from the join are ignored.
                if (retData.Find(x => x.ReferenceRecord == FldDta[1].Str_Num_Val()) == null)
                {
                    POSubcontractDocumentData docData = new POSubcontractDocumentData();
                    docData.ReferenceRecord = FldDta[1].Str_Num_Val();
                    docData.POSubContractNumber = FldDta[6];
                    docData.VendorNumber = FldDta[2].Str_Num_Val();
                    docData.JobNumber = FldDta[3].Str_Num_Val();
                    docData.Name = FldDta[4];
                    docData.Email = FldDta[5];
                    docData.Amount = FldDta[7].Str_Num_Val();
                    docData.POSubContractNumber = FldDta[6];
                    retData.Add(docData);
                }
            }

            // vnddoc doctyp 1 is used for purchase orders and 2 for subcontracts in both history
            // lookups below.
            int iDocType = 1;
            if (isSubcontract)
            {
                iDocType = 2;
            }

            foreach (POSubcontractDocumentData docData in retData)
            {
                QryFlds = "lstdte,sntfrm,sentto";
                // vnddoc history is keyed by vendor, job and the PO or subcontract number in
                // rec_id. Quotes in that number are doubled to keep the SQL literal closed.
                Query = "Select " + QryFlds + " From vnddoc Where recnum = " + docData.VendorNumber.ToString() + " And jobnum = " + docData.JobNumber.ToString();
                Query += " And rec_id = '" + docData.POSubContractNumber.ToString().Replace("'", "''") + " ' And doctyp = " + iDocType.ToString() + " And method = 1 Order By lstdte desc";
                FldDta = new string[4];

                rows = connection.ReadData(Query);
                result = rows.GetFieldData();
                string lstDte = string.Empty;
                string sentFrm = string.Empty;
                string sentTo = string.Empty;
                foreach (string rowData in result)
                {
                    FldDta = rowData.ConvertToStringArray();
                    lstDte = FldDta[1];
                    sentFrm = FldDta[2];
                    sentTo = FldDta[3];
                    break;
                }
                docData.EmailDate = lstDte;
                docData.EmailFrom = sentFrm;
                docData.EmailTo = sentTo;

                Query = "Select lstdte From vnddoc Where recnum = " + docData.VendorNumber.ToString() + " And jobnum = " + docData.JobNumber.ToString();
                Query += " And rec_id = '" + docData.POSubContractNumber.ToString().Replace("'", "''") + " ' And doctyp = " + iDocType.ToString() + " And method = 2 Order By lstdte desc";
                FldDta = new string[2];
                rows = connection.ReadData(Query);
                result = rows.GetFieldData();
                string lstDte2 = string.Empty;
                foreach (string rowData in result)
                {
                    FldDta = rowData.ConvertToStringArray();
                    lstDte2 = FldDta[1];
                    break;
                }
                docData.PrintDate = lstDte2;
            }

            return retData;
        }

        /// <summary>
        /// Produces one ReminderDocumentData per client for service invoices, with AmountDue the
        /// sum of srvinv.invnet. JobNumber is 0 and JobName is empty, because the grouping is by
        /// client. Positions: reccln.recnum 1, clnnme 2, stmeml 3 and srvinv.invnet 4.
        /// </summary>
        public static List<ReminderDocumentData> GetSRReminderData(Connection connection, string queryTables, string RptWhr)
        {
            List<ReminderDocumentData> retData = new List<ReminderDocumentData>();
            string QryFlds = "reccln.recnum,reccln.clnnme,reccln.stmeml,srvinv.invnet";
            string Query = "Select " + QryFlds + " From " + queryTables;
            if (RptWhr.Length > 0) Query += " Where " + RptWhr;
            Query += " order by reccln.recnum";
            String[] FldDta = new string[5];
            RowData rows = connection.ReadData(Query);
            List<string> result = rows.GetFieldData();
            decimal LastCln = 0;
            decimal NxtCln = 0;
            string clientName = string.Empty;
            string email = string.Empty;
            int i = 0;
            while (i < result.Count)
            {
                FldDta = result[i].ConvertToStringArray();
                decimal curRecNum = FldDta[1].Str_Num_Val();
                LastCln = curRecNum;
                NxtCln = curRecNum;
                clientName = FldDta[2];
                email = FldDta[3];
 
                decimal tots = 0;
                // This loop works like the AR reminder grouping but is keyed on the client. For
                // example, client rows 4, 4 and 9 with 120, 80 and 60 give client 4 due 200 and
                // client 9 due 60.
                while (NxtCln.Equals(LastCln))
                {
                    tots += FldDta[4].Str_Num_Val();
                    i++;
                    if (i < result.Count)
                    {
                        FldDta = result[i].ConvertToStringArray();
                        NxtCln = FldDta[1].Str_Num_Val();
                    }
                    else
                    {
                        NxtCln = -1;
                    }
                }

                ReminderDocumentData docData = new ReminderDocumentData();
                docData.JobNumber = 0;
                docData.ClientNumber = LastCln;
                docData.JobName = string.Empty;
                docData.ClientName = clientName;
                docData.Email = email;
                docData.AmountDue = tots;
                retData.Add(docData);
            }

            foreach (ReminderDocumentData docData in retData)
            {
                QryFlds = "lstdte,sntfrm,sentto";
                // Service reminder history is kept per client in clndoc, under doctyp 1.
                Query = "Select " + QryFlds + " From clndoc Where recnum = " + docData.ClientNumber.ToString();
                Query += " And doctyp = 1 And method = 1 Order By lstdte desc";
                FldDta = new string[4];

                rows = connection.ReadData(Query);
                result = rows.GetFieldData();
                string lstDte = string.Empty;
                string sentFrm = string.Empty;
                string sentTo = string.Empty;
                foreach (string rowData in result)
                {
                    FldDta = rowData.ConvertToStringArray();
                    lstDte = FldDta[1];
                    sentFrm = FldDta[2];
                    sentTo = FldDta[3];
                    break;
                }
                docData.EmailDate = lstDte;
                docData.EmailFrom = sentFrm;
                docData.EmailTo = sentTo;

                Query = "Select lstdte From clndoc Where recnum = " + docData.ClientNumber.ToString();
                Query += " And doctyp = 1 And method = 2 Order By lstdte desc";
                FldDta = new string[2];
                rows = connection.ReadData(Query);
                result = rows.GetFieldData();
                string lstDte2 = string.Empty;
                foreach (string rowData in result)
                {
                    FldDta = rowData.ConvertToStringArray();
                    lstDte2 = FldDta[1];
                    break;
                }
                docData.PrintDate = lstDte2;
            }
            return retData;
        }

        /// <summary>
        /// Prints the selected document to a temp PDF, offers it in the email screen, and on
        /// success can file the PDF as an attachment. It returns true only when PrintingStopLight
        /// is not red after sending. Because this method only ever sets that flag to red, a flag
        /// already red on entry makes it return false and skip the attachment even if the email was
        /// sent. invoiceData.ReferenceRecord becomes the attachment's tblrec.
        /// </summary>
        public static bool SentEmailDocument(SelectedDocumentData invoiceData, string clientName, DocumentSettings documentSettings)
        {
            bool retVal = false;
            // The PrintDocument comes from PrinterSetup. A standard controller is set, and the
            // page is landscape only when PrinterSetup.Orientation is "L". PrintAllPages is
            // attached as the PrintPage handler, so it draws the pages while Print runs.
            PrintDocument pDoc = PrinterSetup.GetDocument();
            pDoc.PrintController = new StandardPrintController();
            pDoc.DefaultPageSettings.Landscape = (PrinterSetup.Orientation == "L");
            pDoc.PrintPage += new global::System.Drawing.Printing.PrintPageEventHandler(ReportUtilities.PrintAllPages);
            // These globals are set before Print, so they are in place while PrintAllPages runs
            // during the print call.
            GlobalValues.IsPrinterOutput = true;
            GlobalValues.RptPgn = 0;

            string payLoadDataFile = string.Empty;
            // The temp PDF path has to exist before the driver is set up, because it is passed to
            // AmyuniDriversInitialize as the output file. If BuildTempPDFFile failed, its empty
            // string is passed along unchanged.
            payLoadDataFile = BuildTempPDFFile(invoiceData.ReportName);

            // we need to set the virtual pdf printer
            PrinterSetup.SetExportPrinter(MBMainMenu.PDFPrinter);

            // add print job
            PrinterSetup.AmyuniDriversInitialize("PDF", GlobalValues.RptFnm, GlobalValues.RepTtl, payLoadDataFile);

            // print document
            pDoc.Print();

            //show the email screen            
            List<ClientDocumentEmailData> emails = new List<ClientDocumentEmailData>();
            // One email is built from the settings and the selected data, with the just-printed
            // PDF as its DocumentFile. SentEmail shows the screen and returns false when the user
            // cancels.
            emails.Add(CreateEmail(clientName, payLoadDataFile, invoiceData, documentSettings));
            if (!SentEmail(emails))
            {
                // A cancel turns the shared stop light red. The check below reads that same static
                // flag, as can any other code that looks at it.
                PrintingStopLight.IsRed = true;
                retVal = false;
            }

            // The attachment is saved only after an email that was not cancelled, and only when
            // SaveReportAsAttachment is set.
            if (!PrintingStopLight.IsRed)
            {
                //if save as pdf as an attachment
                if (documentSettings.SaveReportAsAttachment)
                {
                    try
                    {
                        // The connection and transaction exist only for the attachment save and
                        // are released by the using blocks. Commit is the last statement, so a
                        // failure anywhere before it leaves the transaction uncommitted.
                        using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                        {
                            using (Transaction transaction = connection.BeginTransaction())
                            {
                                // The atchmt parent row links the attachment to its owner table
                                // and record (tblnme, tblrec) and to its parent table and record
                                // (prntbl, prnrec).
                                List<RecordDataInfo> _idParentRecordInfo = new List<RecordDataInfo>();
                                _idParentRecordInfo.Add(new RecordDataInfo("tblnme", documentSettings.OwnerTable));
                                _idParentRecordInfo.Add(new RecordDataInfo("tblrec", invoiceData.ReferenceRecord.ToString()));
                                _idParentRecordInfo.Add(new RecordDataInfo("prntbl", documentSettings.ParentTable));
                                _idParentRecordInfo.Add(new RecordDataInfo("prnrec", invoiceData.ParentRecord.ToString()));

                                string _idRef = string.Empty;
                                // AddNewParentRecord returns the new record number and, through
                                // _idRef, a reference string. The attdtl child row below needs
                                // both.
                                decimal attacmentParentRecNum = MM.AddNewParentRecord(transaction, "atchmt", _idParentRecordInfo, out _idRef);

                                string relativePath = string.Empty;

                                string targetFileName = string.Empty;
                                string ownerTableDescription = string.Empty;
                                // Three owner tables get fixed folder descriptions. Any other
                                // table takes TblDsc from the first fieldProps entry whose TblNme
                                // matches; if none matches, FirstOrDefault gives null, reading
                                // TblDsc throws, and the catch logs it.
                                if (documentSettings.OwnerTable == "acrinv")
                                {
                                    ownerTableDescription = "AR Invoice";
                                }
                                else if (documentSettings.OwnerTable == "reqprp")
                                {
                                    ownerTableDescription = "Request for Proposal";
                                }
                                else if (documentSettings.OwnerTable == "reqinf")
                                {
                                    ownerTableDescription = "Request for Information";
                                }
                                if (ownerTableDescription.Length == 0)
                                {
                                    ownerTableDescription = MM.fieldProps.Where(tableFields => tableFields.Value.TblNme == documentSettings.OwnerTable).Select(tableFields => new { tableFields.Value.TblDsc }).FirstOrDefault().TblDsc;
                                }
                                // BuildTargetPath is given only the temp file's name, the parent
                                // table and the description, and it returns the full target path.
                                // relativePath comes back through out but is not stored.
                                targetFileName = FileIO.BuildTargetPath(Path.GetFileName(payLoadDataFile), documentSettings.ParentTable, ownerTableDescription, true, out relativePath);

                                // File.Copy without an overwrite flag throws if the target already
                                // exists. The copy is then set read-only. A failure after the copy
                                // does not remove the copied file.
                                File.Copy(payLoadDataFile, targetFileName);
                                File.SetAttributes(targetFileName, FileAttributes.ReadOnly);

                                // The child row reuses _idRef and the parent record number from
                                // AddNewParentRecord. It stores the full target path, the report
                                // name as the description, and the current user and date.
                                List<RecordDataInfo> attmentDataRow = new List<RecordDataInfo>();
                                attmentDataRow.Add(new RecordDataInfo("_idref", _idRef));
                                attmentDataRow.Add(new RecordDataInfo("recnum", attacmentParentRecNum.ToString()));
                                attmentDataRow.Add(new RecordDataInfo("target", targetFileName));
                                attmentDataRow.Add(new RecordDataInfo("dscrpt", invoiceData.ReportName));
                                attmentDataRow.Add(new RecordDataInfo("attusr", GlobalConstants.CurUsr));
                                attmentDataRow.Add(new RecordDataInfo("attdte", MBDate.CurDte()));
                                MM.AddNewChildRecord(transaction, "attdtl", attmentDataRow);
                                transaction.Commit();
                            }
                        }
                    }
                    catch (Exception err)
                    {
                        // Any exception during the save is only logged. Execution continues to
                        // retVal = true, so a sent email with a failed save still reports success.
                        Log.Exception(err, "", "");
                    }
                }

                retVal = true;
            }
            // Fil_Kil_Fle is called with the temp PDF path on both outcomes once this point is
            // reached. An exception thrown earlier outside the try, for example during printing,
            // skips it.
            FileIO.Fil_Kil_Fle(payLoadDataFile);
            return retVal;
        }

        /// <summary>
        /// Follows the same print, email and attachment steps as SentEmailDocument, for a reminder.
        /// Here the attachment's tblrec comes from the attachmentParent argument rather than from
        /// the data. CreateReminderEmail adds no stored attachment files, so only the printed PDF
        /// is set as DocumentFile.
        /// </summary>
        public static bool SentEmailReminderDocument(SelectedReminderDocumentData reminderData, string clientName, decimal attachmentParent, DocumentSettings documentSettings)
        {
            bool retVal = false;
            PrintDocument pDoc = PrinterSetup.GetDocument();
            pDoc.PrintController = new StandardPrintController();
            pDoc.DefaultPageSettings.Landscape = (PrinterSetup.Orientation == "L");
            pDoc.PrintPage += new global::System.Drawing.Printing.PrintPageEventHandler(ReportUtilities.PrintAllPages);
            GlobalValues.IsPrinterOutput = true;
            GlobalValues.RptPgn = 0;

            string payLoadDataFile = string.Empty;
            // The temp PDF name comes from the reminder's ReportName. Two reminders with the same
            // report name map to the same temp path.
            payLoadDataFile = BuildTempPDFFile(reminderData.ReportName);

            // we need to set the virtual pdf printer
            PrinterSetup.SetExportPrinter(MBMainMenu.PDFPrinter);

            // add print job
            PrinterSetup.AmyuniDriversInitialize("PDF", GlobalValues.RptFnm, GlobalValues.RepTtl, payLoadDataFile);

            // print document
            pDoc.Print();

            //show the email screen
            List<ClientDocumentEmailData> emails = new List<ClientDocumentEmailData>();
            // The reminder email carries subject, message, recipients and settings, but an empty
            // AttachementFiles list.
            emails.Add(CreateReminderEmail(clientName, payLoadDataFile, reminderData, documentSettings));
            if (!SentEmail(emails))
            {
                // A cancelled reminder turns the shared stop light red, which also makes the
                // method return false.
                PrintingStopLight.IsRed = true;
                retVal = false;
            }

            if (!PrintingStopLight.IsRed)
            {
                //if save as pdf as an attachment
                if (documentSettings.SaveReportAsAttachment)
                {
                    try
                    {
                        using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                        {
                            using (Transaction transaction = connection.BeginTransaction())
                            {
                                List<RecordDataInfo> _idParentRecordInfo = new List<RecordDataInfo>();
                                _idParentRecordInfo.Add(new RecordDataInfo("tblnme", documentSettings.OwnerTable));
                                // The caller decides the owner record through attachmentParent.
                                // For service reminders the data itself has JobNumber 0, so the
                                // owner record cannot be taken from it.
                                _idParentRecordInfo.Add(new RecordDataInfo("tblrec", attachmentParent.ToString()));
                                _idParentRecordInfo.Add(new RecordDataInfo("prntbl", documentSettings.ParentTable));
                                _idParentRecordInfo.Add(new RecordDataInfo("prnrec", reminderData.ParentRecord.ToString()));

                                string _idRef = string.Empty;
                                decimal attacmentParentRecNum = MM.AddNewParentRecord(transaction, "atchmt", _idParentRecordInfo, out _idRef);

                                string relativePath = string.Empty;

                                string targetFileName = string.Empty;
                                string ownerTableDescription = string.Empty;
                                if (documentSettings.OwnerTable == "acrinv")
                                {
                                    ownerTableDescription = "AR Invoice";
                                }
                                else if (documentSettings.OwnerTable == "reqprp")
                                {
                                    ownerTableDescription = "Request for Proposal";
                                }
                                else if (documentSettings.OwnerTable == "reqinf")
                                {
                                    ownerTableDescription = "Request for Information";
                                }
                                if (ownerTableDescription.Length == 0)
                                {
                                    // Same fallback as for invoices: an owner table missing from
                                    // fieldProps makes reading TblDsc throw, and the catch logs
                                    // it.
                                    ownerTableDescription = MM.fieldProps.Where(tableFields => tableFields.Value.TblNme == documentSettings.OwnerTable).Select(tableFields => new { tableFields.Value.TblDsc }).FirstOrDefault().TblDsc;
                                }
                                targetFileName = FileIO.BuildTargetPath(Path.GetFileName(payLoadDataFile), documentSettings.ParentTable, ownerTableDescription, true, out relativePath);

                                File.Copy(payLoadDataFile, targetFileName);
                                File.SetAttributes(targetFileName, FileAttributes.ReadOnly);

                                List<RecordDataInfo> attmentDataRow = new List<RecordDataInfo>();
                                attmentDataRow.Add(new RecordDataInfo("_idref", _idRef));
                                attmentDataRow.Add(new RecordDataInfo("recnum", attacmentParentRecNum.ToString()));
                                attmentDataRow.Add(new RecordDataInfo("target", targetFileName));
                                attmentDataRow.Add(new RecordDataInfo("dscrpt", reminderData.ReportName));
                                attmentDataRow.Add(new RecordDataInfo("attusr", GlobalConstants.CurUsr));
                                attmentDataRow.Add(new RecordDataInfo("attdte", MBDate.CurDte()));
                                MM.AddNewChildRecord(transaction, "attdtl", attmentDataRow);
                                transaction.Commit();
                            }
                        }
                    }
                    catch (Exception err)
                    {
                        // A failed save is logged only, and the method still returns true after a
                        // sent reminder.
                        Log.Exception(err, "", "");
                    }
                }

                retVal = true;
            }
            FileIO.Fil_Kil_Fle(payLoadDataFile);
            return retVal;
        }

        /// <summary>
        /// Follows the same steps as SentEmailDocument for a time-and-materials invoice. tblrec
        /// comes from the attachmentParent argument, and the email includes any stored attachments
        /// chosen in AttachmentRecordNumbers.
        /// </summary>
        public static bool SentEmailTimeAndMaterialsDocument(SelectedTimeAndMaterialsDocumentData timeAndMaterialsData, string clientName, decimal attachmentParent, DocumentSettings documentSettings)
        {
            bool retVal = false;
            PrintDocument pDoc = PrinterSetup.GetDocument();
            pDoc.PrintController = new StandardPrintController();
            pDoc.DefaultPageSettings.Landscape = (PrinterSetup.Orientation == "L");
            pDoc.PrintPage += new global::System.Drawing.Printing.PrintPageEventHandler(ReportUtilities.PrintAllPages);
            GlobalValues.IsPrinterOutput = true;
            GlobalValues.RptPgn = 0;

            string payLoadDataFile = string.Empty;
            payLoadDataFile = BuildTempPDFFile(timeAndMaterialsData.ReportName);

            // we need to set the virtual pdf printer
            PrinterSetup.SetExportPrinter(MBMainMenu.PDFPrinter);

            // add print job
            PrinterSetup.AmyuniDriversInitialize("PDF", GlobalValues.RptFnm, GlobalValues.RepTtl, payLoadDataFile);

            // print document
            pDoc.Print();

            //show the email screen
            List<ClientDocumentEmailData> emails = new List<ClientDocumentEmailData>();
            // CreateTimeAndMaterialsEmail resolves each selected attachment record to a file path
            // before the screen opens.
            emails.Add(CreateTimeAndMaterialsEmail(clientName, payLoadDataFile, timeAndMaterialsData, documentSettings));
            if (!SentEmail(emails))
            {
                PrintingStopLight.IsRed = true;
                retVal = false;
            }

            if (!PrintingStopLight.IsRed)
            {
                //if save as pdf as an attachment
                if (documentSettings.SaveReportAsAttachment)
                {
                    try
                    {
                        using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                        {
                            using (Transaction transaction = connection.BeginTransaction())
                            {
                                List<RecordDataInfo> _idParentRecordInfo = new List<RecordDataInfo>();
                                _idParentRecordInfo.Add(new RecordDataInfo("tblnme", documentSettings.OwnerTable));
                                // The attachment is filed under the caller-given attachmentParent,
                                // with prnrec from the selected data.
                                _idParentRecordInfo.Add(new RecordDataInfo("tblrec", attachmentParent.ToString()));
                                _idParentRecordInfo.Add(new RecordDataInfo("prntbl", documentSettings.ParentTable));
                                _idParentRecordInfo.Add(new RecordDataInfo("prnrec", timeAndMaterialsData.ParentRecord.ToString()));

                                string _idRef = string.Empty;
                                decimal attacmentParentRecNum = MM.AddNewParentRecord(transaction, "atchmt", _idParentRecordInfo, out _idRef);

                                string relativePath = string.Empty;

                                string targetFileName = string.Empty;
                                string ownerTableDescription = string.Empty;
                                if (documentSettings.OwnerTable == "acrinv")
                                {
                                    ownerTableDescription = "AR Invoice";
                                }
                                else if (documentSettings.OwnerTable == "reqprp")
                                {
                                    ownerTableDescription = "Request for Proposal";
                                }
                                else if (documentSettings.OwnerTable == "reqinf")
                                {
                                    ownerTableDescription = "Request for Information";
                                }
                                if (ownerTableDescription.Length == 0)
                                {
                                    ownerTableDescription = MM.fieldProps.Where(tableFields => tableFields.Value.TblNme == documentSettings.OwnerTable).Select(tableFields => new { tableFields.Value.TblDsc }).FirstOrDefault().TblDsc;
                                }
                                targetFileName = FileIO.BuildTargetPath(Path.GetFileName(payLoadDataFile), documentSettings.ParentTable, ownerTableDescription, true, out relativePath);

                                // The copy fails with an exception if a file already sits at the
                                // target path, and that exception is logged by the catch below.
                                File.Copy(payLoadDataFile, targetFileName);
                                File.SetAttributes(targetFileName, FileAttributes.ReadOnly);

                                List<RecordDataInfo> attmentDataRow = new List<RecordDataInfo>();
                                attmentDataRow.Add(new RecordDataInfo("_idref", _idRef));
                                attmentDataRow.Add(new RecordDataInfo("recnum", attacmentParentRecNum.ToString()));
                                attmentDataRow.Add(new RecordDataInfo("target", targetFileName));
                                attmentDataRow.Add(new RecordDataInfo("dscrpt", timeAndMaterialsData.ReportName));
                                attmentDataRow.Add(new RecordDataInfo("attusr", GlobalConstants.CurUsr));
                                attmentDataRow.Add(new RecordDataInfo("attdte", MBDate.CurDte()));
                                MM.AddNewChildRecord(transaction, "attdtl", attmentDataRow);
                                transaction.Commit();
                            }
                        }
                    }
                    catch (Exception err)
                    {
                        Log.Exception(err, "", "");
                    }
                }

                retVal = true;
            }
            FileIO.Fil_Kil_Fle(payLoadDataFile);
            return retVal;
        }

        /// <summary>
        /// Follows the same steps as SentEmailDocument for a progress-billing document. tblrec is
        /// progressBillingData.ReferenceRecord, the aiafrm record, and the email includes any
        /// selected stored attachments.
        /// </summary>
        public static bool SentProgressBillingDocument(SelectedProgressBillingDocumentData progressBillingData, string clientName, decimal attachmentParent, DocumentSettings documentSettings)
        {
            bool retVal = false;
            PrintDocument pDoc = PrinterSetup.GetDocument();
            pDoc.PrintController = new StandardPrintController();
            pDoc.DefaultPageSettings.Landscape = (PrinterSetup.Orientation == "L");
            pDoc.PrintPage += new global::System.Drawing.Printing.PrintPageEventHandler(ReportUtilities.PrintAllPages);
            GlobalValues.IsPrinterOutput = true;
            GlobalValues.RptPgn = 0;

            string payLoadDataFile = string.Empty;
            payLoadDataFile = BuildTempPDFFile(progressBillingData.ReportName);

            // we need to set the virtual pdf printer
            PrinterSetup.SetExportPrinter(MBMainMenu.PDFPrinter);

            // add print job
            PrinterSetup.AmyuniDriversInitialize("PDF", GlobalValues.RptFnm, GlobalValues.RepTtl, payLoadDataFile);

            // print document
            pDoc.Print();

            //show the email screen
            List<ClientDocumentEmailData> emails = new List<ClientDocumentEmailData>();
            // The email is built with CreateProgressBillingEmail, which resolves stored
            // attachments the same way the invoice path does.
            emails.Add(CreateProgressBillingEmail(clientName, payLoadDataFile, progressBillingData, documentSettings));
            if (!SentEmail(emails))
            {
                PrintingStopLight.IsRed = true;
                retVal = false;
            }

            if (!PrintingStopLight.IsRed)
            {
                //if save as pdf as an attachment
                if (documentSettings.SaveReportAsAttachment)
                {
                    try
                    {
                        using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                        {
                            using (Transaction transaction = connection.BeginTransaction())
                            {
                                List<RecordDataInfo> _idParentRecordInfo = new List<RecordDataInfo>();
                                _idParentRecordInfo.Add(new RecordDataInfo("tblnme", documentSettings.OwnerTable));
                                // The owner record is the aiafrm record carried in the selected
                                // data.
                                _idParentRecordInfo.Add(new RecordDataInfo("tblrec", progressBillingData.ReferenceRecord.ToString()));
                                _idParentRecordInfo.Add(new RecordDataInfo("prntbl", documentSettings.ParentTable));
                                _idParentRecordInfo.Add(new RecordDataInfo("prnrec", progressBillingData.ParentRecord.ToString()));

                                string _idRef = string.Empty;
                                decimal attacmentParentRecNum = MM.AddNewParentRecord(transaction, "atchmt", _idParentRecordInfo, out _idRef);

                                string relativePath = string.Empty;

                                string targetFileName = string.Empty;
                                string ownerTableDescription = string.Empty;
                                if (documentSettings.OwnerTable == "acrinv")
                                {
                                    ownerTableDescription = "AR Invoice";
                                }
                                else if (documentSettings.OwnerTable == "reqprp")
                                {
                                    ownerTableDescription = "Request for Proposal";
                                }
                                else if (documentSettings.OwnerTable == "reqinf")
                                {
                                    ownerTableDescription = "Request for Information";
                                }
                                if (ownerTableDescription.Length == 0)
                                {
                                    ownerTableDescription = MM.fieldProps.Where(tableFields => tableFields.Value.TblNme == documentSettings.OwnerTable).Select(tableFields => new { tableFields.Value.TblDsc }).FirstOrDefault().TblDsc;
                                }

                                // The target path is built from the parent table and the owner
                                // description, as in the other client documents.
                                targetFileName = FileIO.BuildTargetPath(Path.GetFileName(payLoadDataFile), documentSettings.ParentTable, ownerTableDescription, true, out relativePath);

                                File.Copy(payLoadDataFile, targetFileName);
                                File.SetAttributes(targetFileName, FileAttributes.ReadOnly);

                                List<RecordDataInfo> attmentDataRow = new List<RecordDataInfo>();
                                attmentDataRow.Add(new RecordDataInfo("_idref", _idRef));
                                attmentDataRow.Add(new RecordDataInfo("recnum", attacmentParentRecNum.ToString()));
                                attmentDataRow.Add(new RecordDataInfo("target", targetFileName));
                                attmentDataRow.Add(new RecordDataInfo("dscrpt", progressBillingData.ReportName));
                                attmentDataRow.Add(new RecordDataInfo("attusr", GlobalConstants.CurUsr));
                                attmentDataRow.Add(new RecordDataInfo("attdte", MBDate.CurDte()));
                                MM.AddNewChildRecord(transaction, "attdtl", attmentDataRow);
                                transaction.Commit();
                            }
                        }
                    }
                    catch (Exception err)
                    {
                        // Save failures are logged only, and retVal still becomes true below.
                        Log.Exception(err, "", "");
                    }
                }
                retVal = true;
            }
            FileIO.Fil_Kil_Fle(payLoadDataFile);
            return retVal;
        }

        /// <summary>
        /// Follows the same steps as SentEmailDocument for a lien waiver sent to a vendor. tblrec
        /// comes from attachmentParent. The email gets no stored attachments, and the folder
        /// description is looked up from the parent table with no fixed names.
        /// </summary>
        public static bool SentEmailLienWaiverDocument(SelectedLienWaiverDocumentData waiverData, string vendorName, decimal attachmentParent, DocumentSettings documentSettings)
        {
            bool retVal = false;
            PrintDocument pDoc = PrinterSetup.GetDocument();
            pDoc.PrintController = new StandardPrintController();
            pDoc.DefaultPageSettings.Landscape = (PrinterSetup.Orientation == "L");
            pDoc.PrintPage += new global::System.Drawing.Printing.PrintPageEventHandler(ReportUtilities.PrintAllPages);
            GlobalValues.IsPrinterOutput = true;
            GlobalValues.RptPgn = 0;

            string payLoadDataFile = string.Empty;
            payLoadDataFile = BuildTempPDFFile(waiverData.ReportName);

            // we need to set the virtual pdf printer
            PrinterSetup.SetExportPrinter(MBMainMenu.PDFPrinter);

            // add print job
            PrinterSetup.AmyuniDriversInitialize("PDF", GlobalValues.RptFnm, GlobalValues.RepTtl, payLoadDataFile);

            // print document
            pDoc.Print();

            //show the email screen
            List<ClientDocumentEmailData> emails = new List<ClientDocumentEmailData>();
            // vendorName fills the email's ClientName field, because the same email data type
            // serves clients and vendors.
            emails.Add(CreateLienWaiverEmail(vendorName, payLoadDataFile, waiverData, documentSettings));
            if (!SentEmail(emails))
            {
                PrintingStopLight.IsRed = true;
                retVal = false;
            }

            if (!PrintingStopLight.IsRed)
            {
                //if save as pdf as an attachment
                if (documentSettings.SaveReportAsAttachment)
                {
                    try
                    {
                        using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                        {
                            using (Transaction transaction = connection.BeginTransaction())
                            {
                                List<RecordDataInfo> _idParentRecordInfo = new List<RecordDataInfo>();
                                _idParentRecordInfo.Add(new RecordDataInfo("tblnme", documentSettings.OwnerTable));
                                _idParentRecordInfo.Add(new RecordDataInfo("tblrec", attachmentParent.ToString()));
                                _idParentRecordInfo.Add(new RecordDataInfo("prntbl", documentSettings.ParentTable));
                                _idParentRecordInfo.Add(new RecordDataInfo("prnrec", waiverData.ParentRecord.ToString()));

                                string _idRef = string.Empty;
                                decimal attacmentParentRecNum = MM.AddNewParentRecord(transaction, "atchmt", _idParentRecordInfo, out _idRef);

                                string relativePath = string.Empty;

                                string targetFileName = string.Empty;
                                // Unlike the client documents, the description comes from the
                                // parent table's TblDsc, with no fixed names. A parent table with
                                // no fieldProps entry throws here, and the catch logs it.
                                string ownerTableDescription = MM.fieldProps.Where(tableFields => tableFields.Value.TblNme == documentSettings.ParentTable).Select(tableFields => new { tableFields.Value.TblDsc }).FirstOrDefault().TblDsc;
                                targetFileName = FileIO.BuildTargetPath(Path.GetFileName(payLoadDataFile), documentSettings.ParentTable, ownerTableDescription, true, out relativePath);

                                File.Copy(payLoadDataFile, targetFileName);
                                File.SetAttributes(targetFileName, FileAttributes.ReadOnly);

                                List<RecordDataInfo> attmentDataRow = new List<RecordDataInfo>();
                                attmentDataRow.Add(new RecordDataInfo("_idref", _idRef));
                                attmentDataRow.Add(new RecordDataInfo("recnum", attacmentParentRecNum.ToString()));
                                attmentDataRow.Add(new RecordDataInfo("target", targetFileName));
                                attmentDataRow.Add(new RecordDataInfo("dscrpt", waiverData.ReportName));
                                attmentDataRow.Add(new RecordDataInfo("attusr", GlobalConstants.CurUsr));
                                attmentDataRow.Add(new RecordDataInfo("attdte", MBDate.CurDte()));
                                MM.AddNewChildRecord(transaction, "attdtl", attmentDataRow);
                                transaction.Commit();
                            }
                        }
                    }
                    catch (Exception err)
                    {
                        // As in the other senders, a failed save is logged and the method still
                        // reports success after a sent email.
                        Log.Exception(err, "", "");
                    }
                }
                retVal = true;
            }
            FileIO.Fil_Kil_Fle(payLoadDataFile);
            return retVal;
        }

        /// <summary>
        /// Follows the same steps as SentEmailDocument for a purchase order or subcontract. tblrec
        /// is poSubcontractData.ReferenceRecord, the email includes any selected stored
        /// attachments, and the folder description comes from the parent table.
        /// </summary>
        public static bool SentEmailPOSubcontractDocument(SelectedPOSubcontractDocumentData poSubcontractData, string vendorName, decimal attachmentParent, DocumentSettings documentSettings)
        {
            bool retVal = false;
            PrintDocument pDoc = PrinterSetup.GetDocument();
            pDoc.PrintController = new StandardPrintController();
            pDoc.DefaultPageSettings.Landscape = (PrinterSetup.Orientation == "L");
            pDoc.PrintPage += new global::System.Drawing.Printing.PrintPageEventHandler(ReportUtilities.PrintAllPages);
            GlobalValues.IsPrinterOutput = true;
            GlobalValues.RptPgn = 0;

            string payLoadDataFile = string.Empty;
            payLoadDataFile = BuildTempPDFFile(poSubcontractData.ReportName);

            // we need to set the virtual pdf printer
            PrinterSetup.SetExportPrinter(MBMainMenu.PDFPrinter);

            // add print job
            PrinterSetup.AmyuniDriversInitialize("PDF", GlobalValues.RptFnm, GlobalValues.RepTtl, payLoadDataFile);

            // print document
            pDoc.Print();

            //show the email screen
            List<ClientDocumentEmailData> emails = new List<ClientDocumentEmailData>();
            // CreatePOSubcontractEmail looks up each selected attachment record, so the vendor
            // receives those files along with the PDF.
            emails.Add(CreatePOSubcontractEmail(vendorName, payLoadDataFile, poSubcontractData, documentSettings));
            if (!SentEmail(emails))
            {
                PrintingStopLight.IsRed = true;
                retVal = false;
            }

            if (!PrintingStopLight.IsRed)
            {
                //if save as pdf as an attachment
                if (documentSettings.SaveReportAsAttachment)
                {
                    try
                    {
                        using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                        {
                            using (Transaction transaction = connection.BeginTransaction())
                            {
                                List<RecordDataInfo> _idParentRecordInfo = new List<RecordDataInfo>();
                                _idParentRecordInfo.Add(new RecordDataInfo("tblnme", documentSettings.OwnerTable));
                                // The owner record is the pchord or subcon record carried in the
                                // selected data.
                                _idParentRecordInfo.Add(new RecordDataInfo("tblrec", poSubcontractData.ReferenceRecord.ToString()));
                                _idParentRecordInfo.Add(new RecordDataInfo("prntbl", documentSettings.ParentTable));
                                _idParentRecordInfo.Add(new RecordDataInfo("prnrec", poSubcontractData.ParentRecord.ToString()));

                                string _idRef = string.Empty;
                                decimal attacmentParentRecNum = MM.AddNewParentRecord(transaction, "atchmt", _idParentRecordInfo, out _idRef);

                                string relativePath = string.Empty;

                                string targetFileName = string.Empty;
                                // The description is again taken from the parent table's TblDsc. A
                                // table missing from fieldProps throws inside the try and is
                                // logged.
                                string ownerTableDescription = MM.fieldProps.Where(tableFields => tableFields.Value.TblNme == documentSettings.ParentTable).Select(tableFields => new { tableFields.Value.TblDsc }).FirstOrDefault().TblDsc;
                                targetFileName = FileIO.BuildTargetPath(Path.GetFileName(payLoadDataFile), documentSettings.ParentTable, ownerTableDescription, true, out relativePath);

                                File.Copy(payLoadDataFile, targetFileName);
                                File.SetAttributes(targetFileName, FileAttributes.ReadOnly);

                                List<RecordDataInfo> attmentDataRow = new List<RecordDataInfo>();
                                attmentDataRow.Add(new RecordDataInfo("_idref", _idRef));
                                attmentDataRow.Add(new RecordDataInfo("recnum", attacmentParentRecNum.ToString()));
                                attmentDataRow.Add(new RecordDataInfo("target", targetFileName));
                                attmentDataRow.Add(new RecordDataInfo("dscrpt", poSubcontractData.ReportName));
                                attmentDataRow.Add(new RecordDataInfo("attusr", GlobalConstants.CurUsr));
                                attmentDataRow.Add(new RecordDataInfo("attdte", MBDate.CurDte()));
                                MM.AddNewChildRecord(transaction, "attdtl", attmentDataRow);
                                transaction.Commit();
                            }
                        }
                    }
                    catch (Exception err)
                    {
                        Log.Exception(err, "", "");
                    }
                }
                retVal = true;
            }
            // The temp PDF path is passed to Fil_Kil_Fle whether or not the email or save
            // succeeded.
            FileIO.Fil_Kil_Fle(payLoadDataFile);
            return retVal;
        }

        /// <summary>
        /// Returns a path in PathHelper.TempFileFolderSQL for the report's PDF. ".pdf" is appended
        /// unless the name already ends with it in any letter case, and every character listed by
        /// Path.GetInvalidFileNameChars is replaced with an underscore. For example, "AR: Job 7"
        /// becomes "AR_ Job 7.pdf" on Windows. On any exception, including a null name, it logs,
        /// shows a message box and returns an empty string.
        /// </summary>
        public static string BuildTempPDFFile(string reportFileName)
        {
            string newfilename = string.Empty;
            try
            {
                newfilename = reportFileName;
                // ".pdf" is added before the invalid-character pass, so the extension itself is
                // never altered. The check lowercases the name, so "Report.PDF" is left as it is.
                if (!(newfilename.ToLower().EndsWith(".pdf"))) newfilename = newfilename + ".pdf";

                // Each invalid character is stored as a one-character string, so every name
                // character can be tested with List.Contains.
                char[] fileTester = Path.GetInvalidFileNameChars();
                List<string> invalidChars = new List<string>();
                for (int i = 0; i < fileTester.Length; i++)
                {
                    invalidChars.Add(fileTester[i].ToString());
                }

                StringBuilder sb = new StringBuilder();
                char[] tmpNamechs = new char[newfilename.ToCharArray().Length];
                tmpNamechs = newfilename.ToCharArray();
                for (int j = 0; j < tmpNamechs.Length; j++)
                {
                    // A match appends one underscore in place of the character, so the cleaned
                    // name is the same length as the original.
                    if (invalidChars.Contains(tmpNamechs[j].ToString()))
                    {
                        sb.Append("_");
                        continue;
                    }
                    sb.Append(tmpNamechs[j].ToString());
                }

                // The same report name always maps to the same temp path, so documents with equal
                // report names share one temp file.
                newfilename = FileIO.Combine(PathHelper.TempFileFolderSQL, sb.ToString());

                return newfilename;
            }
            catch (Exception err)
            {
                Log.Exception(err, "", "");
                // The user sees the exception message. The empty string returned below is what the
                // Sent... methods then pass to the PDF driver.
                MBMessageBox.mbMsgBox("Unable to create the file for the document email. " + err.Message);
            }
            return string.Empty;
        }

        #region private create email methods

        /// <summary>
        /// Fills a ClientDocumentEmailData for an invoice-type document from the selection and the
        /// document settings. A "|" in the stored message becomes a Windows line break, so "Dear
        /// client|Thanks" shows as two lines. The To, CC and BCC strings are split on ";" and each
        /// piece is trimmed, so "A; B" gives recipients "A" and "B". EmailTo, EmailCC and EmailBCC
        /// must not be null, since their Length is read.
        /// </summary>
        private static ClientDocumentEmailData CreateEmail(string clientName, string documentFilePath, SelectedDocumentData documenteData, DocumentSettings emailSettingsForDocument)
        {
            ClientDocumentEmailData email = new ClientDocumentEmailData();
            email.Subject = documenteData.EmailSubject;
            email.Message = documenteData.EmailMessage.Replace("|", "\r\n");
            email.ClientName = clientName;
            email.DocumentFile = documentFilePath;
            email.Recipients = new List<String>();
            string EmailRecipients = documenteData.EmailTo;
            // The loop depends on Str_Nxt_Stx shortening the ref string on each call, and it stops
            // once the string is empty.
            while (EmailRecipients.Length > 0)
                email.Recipients.Add((MBString.Str_Nxt_Stx(ref EmailRecipients, ";")).Trim());

            email.CCRecipients = new List<String>();
            string EmailCC = documenteData.EmailCC;
            while (EmailCC.Length > 0)
                email.CCRecipients.Add((MBString.Str_Nxt_Stx(ref EmailCC, ";")).Trim());

            email.BCCRecipients = new List<String>();
            string EmailBCC = documenteData.EmailBCC;
            while (EmailBCC.Length > 0)
                email.BCCRecipients.Add((MBString.Str_Nxt_Stx(ref EmailBCC, ";")).Trim());

            email.AttachementFiles = new List<String>();
            // Each selected attachment record number is resolved to attdtl.target over a single
            // connection, and empty targets are skipped. A target starting with "Attachments" is
            // treated as relative and CompanyDataFolderUNC is placed directly in front with no
            // separator added, so that folder value must end with one. Other targets are used as
            // stored.
            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                foreach (decimal attachment in documenteData.AttachmentRecordNumbers)
                {
                    string target = MM.GetField(connection,"attdtl", "target", attachment.ToString(), "recnum");
                    if (target.Length > 0)
                    {
                        string attachementFile = string.Empty;
                        if (target.StartsWith("Attachments"))
                        {
                            attachementFile = PathHelper.CompanyDataFolderUNC + target;
                        }
                        else
                        {
                            attachementFile = target;
                        }
                        email.AttachementFiles.Add(attachementFile);
                    }
                }
            }
            // The read-receipt flag is copied from the document settings unchanged.
            email.RequestReadReceipt = emailSettingsForDocument.SendReadReceipt;
            // 1 maps to High and 2 to Normal. Every other value, including 0 and 3, maps to Low.
            switch (emailSettingsForDocument.EmailPriority)
            {
                case 1: email.Priority = MailPriority.High; break;
                case 2: email.Priority = MailPriority.Normal; break;
                default: email.Priority = MailPriority.Low; break;
            }
            return email;
        }

        /// <summary>
        /// Works like CreateEmail except that no stored attachment records are read.
        /// AttachementFiles stays empty and only DocumentFile is set for the reminder.
        /// </summary>
        private static ClientDocumentEmailData CreateReminderEmail(string clientName, string documentFilePath, SelectedReminderDocumentData documenteData, DocumentSettings emailSettingsForDocument)
        {
            ClientDocumentEmailData email = new ClientDocumentEmailData();
            email.Subject = documenteData.EmailSubject;
            // The message uses the same "|" to line-break conversion as the other emails.
            email.Message = documenteData.EmailMessage.Replace("|", "\r\n") ;
            email.ClientName = clientName;
            email.DocumentFile = documentFilePath;
            email.Recipients = new List<String>();
            string EmailRecipients = documenteData.EmailTo;
            while (EmailRecipients.Length > 0)
                email.Recipients.Add((MBString.Str_Nxt_Stx(ref EmailRecipients, ";")).Trim());

            email.CCRecipients = new List<String>();
            string EmailCC = documenteData.EmailCC;
            while (EmailCC.Length > 0)
                email.CCRecipients.Add((MBString.Str_Nxt_Stx(ref EmailCC, ";")).Trim());

            email.BCCRecipients = new List<String>();
            string EmailBCC = documenteData.EmailBCC;
            while (EmailBCC.Length > 0)
                email.BCCRecipients.Add((MBString.Str_Nxt_Stx(ref EmailBCC, ";")).Trim());

            email.AttachementFiles = new List<String>();
            email.RequestReadReceipt = emailSettingsForDocument.SendReadReceipt;
            // Priority follows the same mapping as CreateEmail: 1 High, 2 Normal, anything else
            // Low.
            switch (emailSettingsForDocument.EmailPriority)
            {
                case 1: email.Priority = MailPriority.High; break;
                case 2: email.Priority = MailPriority.Normal; break;
                default: email.Priority = MailPriority.Low; break;
            }
            return email;
        }

        /// <summary>
        /// Works like CreateEmail for a time-and-materials invoice, including the lookup of
        /// selected attachment records and the CompanyDataFolderUNC prefix for relative
        /// "Attachments" targets.
        /// </summary>
        private static ClientDocumentEmailData CreateTimeAndMaterialsEmail(string clientName, string documentFilePath, SelectedTimeAndMaterialsDocumentData documenteData, DocumentSettings emailSettingsForDocument)
        {
            ClientDocumentEmailData email = new ClientDocumentEmailData();
            email.Subject = documenteData.EmailSubject;
            email.Message = documenteData.EmailMessage.Replace("|", "\r\n");
            email.ClientName = clientName;
            email.DocumentFile = documentFilePath;
            email.Recipients = new List<String>();
            string EmailRecipients = documenteData.EmailTo;
            while (EmailRecipients.Length > 0)
                email.Recipients.Add((MBString.Str_Nxt_Stx(ref EmailRecipients, ";")).Trim());

            email.CCRecipients = new List<String>();
            string EmailCC = documenteData.EmailCC;
            while (EmailCC.Length > 0)
                email.CCRecipients.Add((MBString.Str_Nxt_Stx(ref EmailCC, ";")).Trim());

            email.BCCRecipients = new List<String>();
            string EmailBCC = documenteData.EmailBCC;
            while (EmailBCC.Length > 0)
                email.BCCRecipients.Add((MBString.Str_Nxt_Stx(ref EmailBCC, ";")).Trim());

            email.AttachementFiles = new List<String>();
            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                foreach (decimal attachment in documenteData.AttachmentRecordNumbers)
                {
                    string target = MM.GetField(connection,"attdtl", "target", attachment.ToString(), "recnum");
                    if (target.Length > 0)
                    {
                        string attachementFile = string.Empty;
                        // Only targets starting with "Attachments" get the company folder in
                        // front, and absolute targets are used as stored.
                        if (target.StartsWith("Attachments"))
                        {
                            attachementFile = PathHelper.CompanyDataFolderUNC + target;
                        }
                        else
                        {
                            attachementFile = target;
                        }
                        email.AttachementFiles.Add(attachementFile);
                    }
                }
            }
            email.RequestReadReceipt = emailSettingsForDocument.SendReadReceipt;
            switch (emailSettingsForDocument.EmailPriority)
            {
                case 1: email.Priority = MailPriority.High; break;
                case 2: email.Priority = MailPriority.Normal; break;
                default: email.Priority = MailPriority.Low; break;
            }
            return email;
        }

        /// <summary>
        /// Works like CreateEmail for a progress-billing document, with the same recipient
        /// splitting, attachment resolution and priority mapping.
        /// </summary>
        private static ClientDocumentEmailData CreateProgressBillingEmail(string clientName, string documentFilePath, SelectedProgressBillingDocumentData documenteData, DocumentSettings emailSettingsForDocument)
        {
            ClientDocumentEmailData email = new ClientDocumentEmailData();
            email.Subject = documenteData.EmailSubject;
            email.Message = documenteData.EmailMessage.Replace("|", "\r\n");
            email.ClientName = clientName;
            email.DocumentFile = documentFilePath;
            email.Recipients = new List<String>();
            string EmailRecipients = documenteData.EmailTo;
            while (EmailRecipients.Length > 0)
                email.Recipients.Add((MBString.Str_Nxt_Stx(ref EmailRecipients, ";")).Trim());

            email.CCRecipients = new List<String>();
            string EmailCC = documenteData.EmailCC;
            while (EmailCC.Length > 0)
                email.CCRecipients.Add((MBString.Str_Nxt_Stx(ref EmailCC, ";")).Trim());

            email.BCCRecipients = new List<String>();
            string EmailBCC = documenteData.EmailBCC;
            while (EmailBCC.Length > 0)
                email.BCCRecipients.Add((MBString.Str_Nxt_Stx(ref EmailBCC, ";")).Trim());

            email.AttachementFiles = new List<String>();
            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                foreach (decimal attachment in documenteData.AttachmentRecordNumbers)
                {
                    // Each record number is looked up by recnum in attdtl, and a record with no
                    // target adds nothing.
                    string target = MM.GetField(connection,"attdtl", "target", attachment.ToString(), "recnum");
                    if (target.Length > 0)
                    {
                        string attachementFile = string.Empty;
                        if (target.StartsWith("Attachments"))
                        {
                            attachementFile = PathHelper.CompanyDataFolderUNC + target;
                        }
                        else
                        {
                            attachementFile = target;
                        }
                        email.AttachementFiles.Add(attachementFile);
                    }
                }
            }
            email.RequestReadReceipt = emailSettingsForDocument.SendReadReceipt;
            switch (emailSettingsForDocument.EmailPriority)
            {
                case 1: email.Priority = MailPriority.High; break;
                case 2: email.Priority = MailPriority.Normal; break;
                default: email.Priority = MailPriority.Low; break;
            }
            return email;
        }

        /// <summary>
        /// Builds the vendor email for a lien waiver. It matches CreateEmail except that vendorName
        /// goes into ClientName and no stored attachments are looked up.
        /// </summary>
        private static ClientDocumentEmailData CreateLienWaiverEmail(string vendorName, string documentFilePath, SelectedLienWaiverDocumentData documenteData, DocumentSettings emailSettingsForDocument)
        {
            ClientDocumentEmailData email = new ClientDocumentEmailData();
            email.Subject = documenteData.EmailSubject;
            email.Message = documenteData.EmailMessage.Replace("|", "\r\n");
            email.ClientName = vendorName;
            email.DocumentFile = documentFilePath;
            email.Recipients = new List<String>();
            string EmailRecipients = documenteData.EmailTo;
            while (EmailRecipients.Length > 0)
                email.Recipients.Add((MBString.Str_Nxt_Stx(ref EmailRecipients, ";")).Trim());

            email.CCRecipients = new List<String>();
            string EmailCC = documenteData.EmailCC;
            while (EmailCC.Length > 0)
                email.CCRecipients.Add((MBString.Str_Nxt_Stx(ref EmailCC, ";")).Trim());

            email.BCCRecipients = new List<String>();
            string EmailBCC = documenteData.EmailBCC;
            while (EmailBCC.Length > 0)
                email.BCCRecipients.Add((MBString.Str_Nxt_Stx(ref EmailBCC, ";")).Trim());

            email.AttachementFiles = new List<String>();
            email.RequestReadReceipt = emailSettingsForDocument.SendReadReceipt;
            switch (emailSettingsForDocument.EmailPriority)
            {
                case 1: email.Priority = MailPriority.High; break;
                case 2: email.Priority = MailPriority.Normal; break;
                default: email.Priority = MailPriority.Low; break;
            }
            return email;
        }

        /// <summary>
        /// Builds the vendor email for a purchase order or subcontract. It matches CreateEmail,
        /// with vendorName in ClientName and the selected stored attachments resolved to file
        /// paths.
        /// </summary>
        private static ClientDocumentEmailData CreatePOSubcontractEmail(string vendorName, string documentFilePath, SelectedPOSubcontractDocumentData documenteData, DocumentSettings emailSettingsForDocument)
        {
            ClientDocumentEmailData email = new ClientDocumentEmailData();
            email.Subject = documenteData.EmailSubject;
            email.Message = documenteData.EmailMessage.Replace("|", "\r\n");
            email.ClientName = vendorName;
            email.DocumentFile = documentFilePath;
            email.Recipients = new List<String>();
            string EmailRecipients = documenteData.EmailTo;
            while (EmailRecipients.Length > 0)
                email.Recipients.Add((MBString.Str_Nxt_Stx(ref EmailRecipients, ";")).Trim());

            email.CCRecipients = new List<String>();
            string EmailCC = documenteData.EmailCC;
            while (EmailCC.Length > 0)
                email.CCRecipients.Add((MBString.Str_Nxt_Stx(ref EmailCC, ";")).Trim());

            email.BCCRecipients = new List<String>();
            string EmailBCC = documenteData.EmailBCC;
            while (EmailBCC.Length > 0)
                email.BCCRecipients.Add((MBString.Str_Nxt_Stx(ref EmailBCC, ";")).Trim());

            email.AttachementFiles = new List<String>();
            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                foreach (decimal attachment in documenteData.AttachmentRecordNumbers)
                {
                    // The attachment path comes from attdtl.target, the same column the Sent...
                    // methods write when they file a PDF, so a previously saved document can be
                    // attached again here.
                    string target = MM.GetField(connection,"attdtl", "target", attachment.ToString(), "recnum");
                    if (target.Length > 0)
                    {
                        string attachementFile = string.Empty;
                        if (target.StartsWith("Attachments"))
                        {
                            attachementFile = PathHelper.CompanyDataFolderUNC + target;
                        }
                        else
                        {
                            attachementFile = target;
                        }
                        email.AttachementFiles.Add(attachementFile);
                    }
                }
            }
            email.RequestReadReceipt = emailSettingsForDocument.SendReadReceipt;
            switch (emailSettingsForDocument.EmailPriority)
            {
                case 1: email.Priority = MailPriority.High; break;
                case 2: email.Priority = MailPriority.Normal; break;
                default: email.Priority = MailPriority.Low; break;
            }
            return email;
        }
        #endregion

        /// <summary>
        /// Show the client email window and attempt to sent it
        /// </summary>
        /// <param name="emails">List of email</param>
        /// <returns>bool</returns>
        private static bool SentEmail(List<ClientDocumentEmailData> emails)
        {
            bool retVal = false;
            // A new EmailClientDocument is created on each call, and isDocumentEmail and TopMost
            // are set before Show.
            EmailClientDocument emailScreen = new EmailClientDocument();
            emailScreen.isDocumentEmail = true;
            emailScreen.TopMost = true;
            emailScreen.Show();
            // SendEmail receives the list by ref, so it may replace the list the caller built.
            emailScreen.SendEmail(ref emails);
            // isCancel is read after SendEmail returns, and the method returns its negation, so
            // anything other than a cancel counts as sent.
            retVal = emailScreen.isCancel;
            // The form is disposed before returning, so no reference to it stays in use after this
            // method.
            emailScreen.Dispose();
            return !retVal;
        }
    }
}
