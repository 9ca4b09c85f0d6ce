/*
 * Turns a posting's alert findings into per-user program alerts, written either as dashboard rows
 * in the alerts table or as queued email rows in pralem. A caller fills a ProgramAlert that starts
 * from InitializeAlert and passes it to SendProgamAlerts. That method reads each raised type's
 * subscribers from prgalt, lets SendProgramAlert filter them by job supervisor, and renders the
 * text through GetProgramAlertDescription and GetProgramAlertDetails. If any email rows are
 * waiting afterwards, it starts a separate executable; ProgramAlertEmailSent sends one message and
 * logs the outcome. The ...SubscribersExist queries let callers skip building alert data for a
 * type nobody subscribes to.
 */
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.StringUtilities;
using NorveTor.SQL;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net.Mail;
using System.Reflection;
using System.Text;
using Log = Sage.Diagnostics.Log;

namespace ZalriRix.ReportManager
{
    /// <summary>
    /// All members are static and no state is kept between calls; everything that outlives a call
    /// is written to the prgalt, alerts or pralem tables through the transaction or connection
    /// passed in.
    /// </summary>
    public class ProgramAlertManager
    {
        /// <summary>
        /// Alert sources under the names the payment screens use (numbers of GlobalValues.PostingType).
        /// </summary>
        public static class TransactionSource
        {
            /// <summary>Accounts payable vendor payment.</summary>
            public const int PAY = (int)GlobalValues.PostingType.Check;
        }

        public const string POSTDATEMISMATCH = "Transaction date doesn't match the posting period";
        public const string JOBCOSTOVERBUDGET = "Job costs exceed budget for cost code";
        public const string JOBCOSTNOBUDGET = "Job cost posted with no budget for cost code";
        public const string INVOICENOPO = "Payable invoice posted without an expected PO or Subcontract";
        public const string INVOICEOVERPO = "Payable invoices exceed purchase order total";
        public const string INVOICEOVERSUBCONTRACT = "Payable invoices exceed subcontract";
        public const string INSUFFICENTPARTQUANTITY = "Inventory location has insufficient part quantity";
        /// <summary>
        /// Sentence endings that GetProgramAlertDescription appends after the phrase naming the
        /// transaction, so each starts with a joining word such as "with", "without" or "where".
        /// DSCINSUFFICENTPARTQUANTITY serves both part-quantity alert kinds, and DSCOVERBUDGET
        /// serves both the purchase order and the subcontract over-budget kinds.
        /// </summary>
        private const string DSCPOSTDATEMISMATCH = "with a transaction date that doesn't match the posting period";
        private const string DSCJOBCOSTOVERBUDGET = "with job costs that exceed budget";
        private const string DSCJOBCOSTNOBUDGET = "with job cost without a budget amount";
        private const string DSCINVOICENOPO = "without an expected PO or Subcontract";
        private const string DSCINVOICEOVERPO = "where invoices exceed purchase order total";
        private const string DSCINVOICEOVERSUBCONTRACT = "where invoices exceed subcontract";
        private const string DSCINSUFFICENTPARTQUANTITY = "with insufficient part quantity in the inventory location";
        private const string DSCOVERBUDGET = "with committed costs that exceed budget";

        /// <summary>
        /// Builds the starting alert that callers fill in: every string is set to empty and every
        /// list to a new empty dictionary. This lets SendProgamAlerts and GetProgramAlertDetails
        /// read .Length and .Count and loop over the lists without null checks; a
        /// default(ProgramAlert) has null strings and lists and would throw there. POOverBudget and
        /// SubcontractOverBudget are not assigned here and keep the false value of the default
        /// constructor.
        /// </summary>
        public static ProgramAlert InitializeAlert()
        {
            ProgramAlert programAlert = new ProgramAlert();
            programAlert.RecordNumber = 0;
            programAlert.TransactionSource = 0;
            programAlert.TransactionEnteredBy = string.Empty;
            programAlert.DrillTable = string.Empty;
            programAlert.PostDateMismatch = false;
            programAlert.PostNextYear = false;
            programAlert.JobCostOverBudget = false;
            programAlert.JobCostNoBudget = false;
            programAlert.InvoiceNoPOSubcontract = false;
            programAlert.SRPartQty = false;
            programAlert.InvtPartQty = false;
            programAlert.Period = 0;
            programAlert.PostingYear = 0;
            programAlert.TransactionDate = string.Empty;
            programAlert.APInvoiceJob = 0;
            programAlert.APInvoiceVendor = 0;
            // APInvoiceOverSubcontractList and APInvoiceOverPOInfo have no flag of their own.
            // SendProgamAlerts raises InvoiceOverSubcontract and InvoiceOverPO only when this list
            // or string is non-empty, so leaving them empty keeps those alerts off.
            programAlert.APInvoiceOverSubcontractList = new Dictionary<int, string>();
            programAlert.APInvoiceOverPOInfo = string.Empty;
            programAlert.JobCostNoBudgetList = new Dictionary<int, string>();
            programAlert.JobCostOverBudgetList = new Dictionary<int, string>();
            programAlert.SRPartQtyPartList = new Dictionary<int, string>();
            programAlert.InvtPartQtyPartList = new Dictionary<int, string>();
            programAlert.POJob = 0;
            programAlert.POOverBudgetList = new Dictionary<int, string>();
            programAlert.SubcontractJob = 0;
            programAlert.SubcontractOverBudgetList = new Dictionary<int, string>();

            return programAlert;
        }

        /// <summary>
        /// Reports whether prgalt holds at least one subscription for either job-cost alert, over
        /// budget or no budget, so a caller can skip the budget checks when nobody would receive
        /// the result. Only the presence of rows matters; the recnum values read are discarded.
        /// </summary>
        public static bool JobCostVerificationSubscribersExist(Transaction transaction)
        {
            bool subscribersExist = false;
            // The enum members are written as their integer codes because prgalt.alttyp stores the
            // number. JobCostOverBudget is 3 and JobCostNoBudget is 4, counting on from
            // PostDateMismatch = 1.
            string sqlStatement = "Select recnum From prgalt Where alttyp = " + Convert.ToInt32(eProgramAlertTypes.JobCostOverBudget).ToString() +
                                     " Or alttyp = " + Convert.ToInt32(eProgramAlertTypes.JobCostNoBudget).ToString();
            RowData resultRowData = MiddleMan.ReadData(transaction, sqlStatement);
            List<string> fieldData = resultRowData.GetFieldData();
            if (fieldData.Count > 0)
                subscribersExist = true;

            return subscribersExist;
        }
        /// <summary>
        /// Same presence test for the over-subcontract alert, but it reads through
        /// MiddleMan_Extensions against a Database rather than inside an open transaction.
        /// </summary>
        public static bool InvoiceOverSubcontractSubscribersExist(Database database)
        {
            bool subscribersExist = false;
            string sqlStatement = "Select recnum From prgalt Where alttyp = " + Convert.ToInt32(eProgramAlertTypes.InvoiceOverSubcontract).ToString();
            RowData resultRowData = MiddleMan_Extensions.ReadData(database, sqlStatement);
            List<string> fieldData = resultRowData.GetFieldData();
            if (fieldData.Count > 0)
                subscribersExist = true;

            return subscribersExist;
        }
        /// <summary>
        /// Connection overload: it opens a transaction only for this read, gets the answer from the
        /// Transaction overload, and commits. The using block disposes the transaction even if the
        /// query throws, and in that case the commit is skipped.
        /// </summary>
        public static bool InvoiceOverPOSubscribersExist(Connection connection)
        {
            bool subscribersExist = false;
            using (Transaction transaction = connection.BeginTransaction())
            {
                subscribersExist = InvoiceOverPOSubscribersExist(transaction);
                transaction.Commit();
            }

            return subscribersExist;
        }
        /// <summary>
        /// True when any user subscribes to the invoice-over-purchase-order alert; it runs inside
        /// the caller's transaction.
        /// </summary>
        public static bool InvoiceOverPOSubscribersExist(Transaction transaction)
        {
            bool subscribersExist = false;
            string sqlStatement = "Select recnum From prgalt Where alttyp = " + Convert.ToInt32(eProgramAlertTypes.InvoiceOverPO).ToString();
            RowData resultRowData = MiddleMan.ReadData(transaction, sqlStatement);
            List<string> fieldData = resultRowData.GetFieldData();
            if (fieldData.Count > 0)
                subscribersExist = true;

            return subscribersExist;
        }
        /// <summary>
        /// Presence test for SRPartQty subscriptions.
        /// </summary>
        public static bool SRPartVerificationSubscribersExist(Transaction transaction)
        {
            bool subscribersExist = false;
            string sqlStatement = "Select recnum From prgalt Where alttyp = " + Convert.ToInt32(eProgramAlertTypes.SRPartQty).ToString();
            RowData resultRowData = MiddleMan.ReadData(transaction, sqlStatement);
            List<string> fieldData = resultRowData.GetFieldData();
            if (fieldData.Count > 0)
                subscribersExist = true;

            return subscribersExist;
        }
        /// <summary>
        /// Presence test for InvtPartQty subscriptions; this is the only prgalt alert type it
        /// checks.
        /// </summary>
        public static bool InventoryAllocationPartVerificationSubscribersExist(Transaction transaction)
        {
            bool subscribersExist = false;
            string sqlStatement = "Select recnum From prgalt Where alttyp = " + Convert.ToInt32(eProgramAlertTypes.InvtPartQty).ToString();
            RowData resultRowData = MiddleMan.ReadData(transaction, sqlStatement);
            List<string> fieldData = resultRowData.GetFieldData();
            if (fieldData.Count > 0)
                subscribersExist = true;

            return subscribersExist;
        }
        /// <summary>
        /// Presence test for POOverBudget subscriptions.
        /// </summary>
        public static bool POOverBudgetSubscribersExist(Transaction transaction)
        {
            bool subscribersExist = false;
            string sqlStatement = "Select recnum From prgalt Where alttyp = " + Convert.ToInt32(eProgramAlertTypes.POOverBudget).ToString();
            RowData resultRowData = MiddleMan.ReadData(transaction, sqlStatement);
            List<string> fieldData = resultRowData.GetFieldData();
            if (fieldData.Count > 0)
                subscribersExist = true;

            return subscribersExist;
        }
        /// <summary>
        /// Presence test for SubcontractOverBudget subscriptions.
        /// </summary>
        public static bool SubcontractOverBudgetSubscribersExist(Transaction transaction)
        {
            bool subscribersExist = false;
            string sqlStatement = "Select recnum From prgalt Where alttyp = " + Convert.ToInt32(eProgramAlertTypes.SubcontractOverBudget).ToString();
            RowData resultRowData = MiddleMan.ReadData(transaction, sqlStatement);
            List<string> fieldData = resultRowData.GetFieldData();
            if (fieldData.Count > 0)
                subscribersExist = true;

            return subscribersExist;
        }
        
        /// <summary>
        /// Dispatches every alert raised on thisProgramAlert and then starts email processing. Each
        /// alert type is handled on its own: its subscriber list is read from prgalt and, when
        /// non-empty, SendProgramAlert writes one dashboard or email row for each qualifying
        /// subscriber. The order of the checks only sets the order in which rows are written.
        /// PostNextYear has no branch here, so setting it sends nothing. All writes use the
        /// caller's transaction, so they commit or roll back with it.
        /// </summary>
        public static void SendProgamAlerts(Transaction transaction, ProgramAlert thisProgramAlert)
        {
            if (thisProgramAlert.PostDateMismatch == true)
            {
                // Subscribers are looked up separately for each raised alert; a type with no
                // subscribers costs one query and writes nothing.
                Dictionary<string, string> subscriberList = GetSubscriberList(transaction, eProgramAlertTypes.PostDateMismatch);
                if (subscriberList.Count > 0)
                    SendProgramAlert(transaction, subscriberList, thisProgramAlert, eProgramAlertTypes.PostDateMismatch);
            }
            if (thisProgramAlert.JobCostOverBudget == true)
            {
                Dictionary<string, string> subscriberList = GetSubscriberList(transaction, eProgramAlertTypes.JobCostOverBudget);
                if (subscriberList.Count > 0)
                    SendProgramAlert(transaction, subscriberList, thisProgramAlert, eProgramAlertTypes.JobCostOverBudget);
            }
            if (thisProgramAlert.JobCostNoBudget == true)
            {
                Dictionary<string, string> subscriberList = GetSubscriberList(transaction, eProgramAlertTypes.JobCostNoBudget);
                if (subscriberList.Count > 0)
                    SendProgramAlert(transaction, subscriberList, thisProgramAlert, eProgramAlertTypes.JobCostNoBudget);
            }
            if (thisProgramAlert.InvoiceNoPOSubcontract == true)
            {
                Dictionary<string, string> subscriberList = GetSubscriberList(transaction, eProgramAlertTypes.InvoiceNoPOSubcontract);
                if (subscriberList.Count > 0)
                    SendProgramAlert(transaction, subscriberList, thisProgramAlert, eProgramAlertTypes.InvoiceNoPOSubcontract);
            }
            // Invoice-over-PO is triggered by a non-empty APInvoiceOverPOInfo instead of a flag; a
            // null string here would throw, which starting from InitializeAlert prevents.
            if (thisProgramAlert.APInvoiceOverPOInfo.Length > 0)
            {
                Dictionary<string, string> subscriberList = GetSubscriberList(transaction, eProgramAlertTypes.InvoiceOverPO);
                if (subscriberList.Count > 0)
                    SendProgramAlert(transaction, subscriberList, thisProgramAlert, eProgramAlertTypes.InvoiceOverPO);
            }
            // In the same way, invoice-over-subcontract is raised whenever at least one
            // subcontract line was recorded.
            if (thisProgramAlert.APInvoiceOverSubcontractList.Count > 0)
            {
                Dictionary<string, string> subscriberList = GetSubscriberList(transaction, eProgramAlertTypes.InvoiceOverSubcontract);
                if (subscriberList.Count > 0)
                    SendProgramAlert(transaction, subscriberList, thisProgramAlert, eProgramAlertTypes.InvoiceOverSubcontract);
            }
            if (thisProgramAlert.SRPartQty == true)
            {
                Dictionary<string, string> subscriberList = GetSubscriberList(transaction, eProgramAlertTypes.SRPartQty);
                if (subscriberList.Count > 0)
                    SendProgramAlert(transaction, subscriberList, thisProgramAlert, eProgramAlertTypes.SRPartQty);
            }
            if (thisProgramAlert.InvtPartQty == true)
            {
                Dictionary<string, string> subscriberList = GetSubscriberList(transaction, eProgramAlertTypes.InvtPartQty);
                if (subscriberList.Count > 0)
                    SendProgramAlert(transaction, subscriberList, thisProgramAlert, eProgramAlertTypes.InvtPartQty);
            }
            if (thisProgramAlert.POOverBudget == true)
            {
                Dictionary<string, string> subscriberList = GetSubscriberList(transaction, eProgramAlertTypes.POOverBudget);
                if (subscriberList.Count > 0)
                    SendProgramAlert(transaction, subscriberList, thisProgramAlert, eProgramAlertTypes.POOverBudget);
            }
            if (thisProgramAlert.SubcontractOverBudget == true)
            {
                Dictionary<string, string> subscriberList = GetSubscriberList(transaction, eProgramAlertTypes.SubcontractOverBudget);
                if (subscriberList.Count > 0)
                    SendProgramAlert(transaction, subscriberList, thisProgramAlert, eProgramAlertTypes.SubcontractOverBudget);
            }
            // This runs after all rows are written and looks at every row in pralem, not only
            // those added by this call. Email queued earlier and still waiting therefore also
            // causes the processor to start.
            if (HasProgramAlertsToEmail(transaction))
            {
                // The processor executable is expected in the same folder as the assembly running
                // this code.
                string contractorProgramPath = Assembly.GetExecutingAssembly().Location;
                string contractorPath = Path.GetDirectoryName(contractorProgramPath);
                // A null server password becomes empty so that the PASSWORD= token is still
                // written.
                string localDBPassword = transaction.Connection.Database.Server.Password;
                if (localDBPassword == null)
                {
                    localDBPassword = string.Empty;
                }
                string localDBServer = transaction.Connection.Database.Server.DataSource;
                string localDBName = transaction.Connection.Database.Name;

                // Disposing the Process object at the end of the using block only releases this
                // side's handle; the started program keeps running.
                using (Process process = new Process())
                {
                    process.StartInfo.FileName = Path.Combine(contractorPath, "Sage.100.Contractor.Saam.exe");

                    // Arguments are space-separated NAME=value tokens, so spaces in the login and
                    // in the database name are replaced with "<_>" to keep each value one token.
                    // For example, a database named "Demo Co" is passed as DATABASE=Demo<_>Co. The
                    // server and password are passed unchanged. The login is the user who entered
                    // the transaction, not a subscriber.
                    string aguments = "SERVER=" + localDBServer + " " +
                                      "AUTHENTICATION=" + ((int)transaction.Connection.Database.Server.AuthenticationMode).ToString() + " " +
                                      "LOGIN=" + thisProgramAlert.TransactionEnteredBy.Replace(" ", "<_>") + " " +
                                      "PASSWORD=" + localDBPassword + " " +
                                      "DATABASE=" + localDBName.Replace(" ", "<_>");
                    // PROCESSONLYPROGRAMALERTS is added as a final bare token. This code neither
                    // waits for the process to exit nor checks its result.
                    process.StartInfo.Arguments = aguments + " PROCESSONLYPROGRAMALERTS";
                    // No window and no shell, so FileName is started directly as a background
                    // process.
                    process.StartInfo.CreateNoWindow = true;
                    process.StartInfo.UseShellExecute = false;
                    // A failure to start, such as a missing executable, is logged and swallowed so
                    // the posting that raised the alert carries on. Nothing here removes the
                    // pralem rows, so they stay queued.
                    try
                    {
                        process.Start();
                    }
                    catch (Exception exception)
                    {
                        Log.Exception(exception, "", "");
                    }
                }
            }
        }
        /// <summary>
        /// True when pralem holds any row at all; recnum is read only so that rows can be counted.
        /// </summary>
        private static bool HasProgramAlertsToEmail(Transaction transaction)
        {
            bool emailIsWaiting = false;
            string primeKeyFieldName = "recnum";
            string sqlStatement = "Select " + primeKeyFieldName + " from pralem";
            RowData resultRowData = MiddleMan.ReadData(transaction, sqlStatement);
            List<string> fieldData = resultRowData.GetFieldData();
            if (fieldData.Count > 0)
            {
                emailIsWaiting = true;
            }

            return emailIsWaiting;
        }

        /// <summary>
        /// Decides, for each subscriber of one alert type, whether the alert concerns them, and
        /// then writes it to the dashboard or queues it as email. A subscriber value has the form
        /// "output\tsupervisor", as built by GetSubscriberList. thisProgramAlert is a struct copy,
        /// so replacing its list fields here never changes the caller's struct.
        /// </summary>
        private static void SendProgramAlert(Transaction transaction, Dictionary<string, string> subscriberList, ProgramAlert thisProgramAlert, eProgramAlertTypes alertType)
        {
            Dictionary<int, string> jobCostNoBudgetList = null;
            Dictionary<int, string> jobCostOverBudgetList = null;
            // Snapshots of the full job-cost lists are taken before the loop because the
            // supervisor filter removes entries from the alert's list, and each subscriber must
            // start again from the complete list. Only the list for the current alert type is
            // copied; the other snapshot stays null.
            if (alertType == eProgramAlertTypes.JobCostOverBudget)
                jobCostOverBudgetList = new Dictionary<int, string>(thisProgramAlert.JobCostOverBudgetList);
            if (alertType == eProgramAlertTypes.JobCostNoBudget)
                jobCostNoBudgetList = new Dictionary<int, string>(thisProgramAlert.JobCostNoBudgetList);

            foreach (var subscriber in subscriberList)
            {
                string userName = subscriber.Key;
                string jobSupervisorsAndProjectCosting = subscriber.Value;
                // Str_Nxt_Stx takes the next tab-separated field off the front of the string, so
                // the two calls read output first and supervisor second. For example, a value of
                // "1\t5" gives output 1 and supervisor 5.
                int alertOuput = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref jobSupervisorsAndProjectCosting, "\t"));
                decimal jobSupervisor = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref jobSupervisorsAndProjectCosting, "\t"));
                bool sendProgramAlert = false;
                // A supervisor above 0 limits delivery to alerts about jobs that this supervisor
                // record oversees. Zero or less means the subscriber receives every alert of this
                // type.
                if (jobSupervisor > 0)
                {
                    switch (alertType)
                    {
                        case eProgramAlertTypes.JobCostOverBudget:
                            // A fresh copy of the full list is installed before filtering, so the
                            // removals in HasJobSupervisorInJobCostOverBudget touch only this copy
                            // and never the snapshot or the caller's dictionary. Example: lines
                            // for jobs 120 and 130 with supervisors 5 and 7. A subscriber with
                            // supervisor 5 keeps only the job 120 line and is sent the alert; one
                            // with supervisor 9 keeps nothing and is skipped.
                            thisProgramAlert.JobCostOverBudgetList = new Dictionary<int, string>(jobCostOverBudgetList);
                            sendProgramAlert = HasJobSupervisorInJobCostOverBudget(transaction, jobSupervisor, ref thisProgramAlert);
                            break;
                        case eProgramAlertTypes.JobCostNoBudget:
                            // No-budget lines are restored and filtered the same way, through
                            // HasJobSupervisorInJobCostNoBudget.
                            thisProgramAlert.JobCostNoBudgetList = new Dictionary<int, string>(jobCostNoBudgetList);
                            sendProgramAlert = HasJobSupervisorInJobCostNoBudget(transaction, jobSupervisor, ref thisProgramAlert);
                            break;
                        // The invoice alerts carry one job for the whole invoice. A subscriber
                        // receives the alert only when that job's actrec.sprvsr equals their
                        // supervisor. With APInvoiceJob at 0, a subscriber restricted by
                        // supervisor receives nothing.
                        case eProgramAlertTypes.InvoiceNoPOSubcontract:
                        case eProgramAlertTypes.InvoiceOverPO:
                        case eProgramAlertTypes.InvoiceOverSubcontract:
                            if (thisProgramAlert.APInvoiceJob > 0)
                            {
                                decimal lineItemJobSupervisor = MBString.Str_Num_Val(MiddleMan.GetField(transaction, "actrec", "sprvsr", thisProgramAlert.APInvoiceJob.ToString(), "recnum"));
                                if (lineItemJobSupervisor == jobSupervisor)
                                    sendProgramAlert = true;
                            }
                            break;
                        // Purchase order and subcontract over-budget alerts test POJob and
                        // SubcontractJob in the same way.
                        case eProgramAlertTypes.POOverBudget:
                            if (thisProgramAlert.POJob > 0)
                            {
                                decimal lineItemJobSupervisor = MBString.Str_Num_Val(MiddleMan.GetField(transaction, "actrec", "sprvsr", thisProgramAlert.POJob.ToString(), "recnum"));
                                if (lineItemJobSupervisor == jobSupervisor)
                                    sendProgramAlert = true;
                            }
                            break;
                        case eProgramAlertTypes.SubcontractOverBudget:
                            if (thisProgramAlert.SubcontractJob > 0)
                            {
                                decimal lineItemJobSupervisor = MBString.Str_Num_Val(MiddleMan.GetField(transaction, "actrec", "sprvsr", thisProgramAlert.SubcontractJob.ToString(), "recnum"));
                                if (lineItemJobSupervisor == jobSupervisor)
                                    sendProgramAlert = true;
                            }
                            break;
                        // These alerts have no job to match, so a subscriber restricted by
                        // supervisor still receives them.
                        case eProgramAlertTypes.PostDateMismatch:
                        case eProgramAlertTypes.SRPartQty:
                        case eProgramAlertTypes.InvtPartQty:
                            sendProgramAlert = true;
                            break;
                        default:
                            break;
                    }
                }
                else
                {
                    // An unrestricted subscriber gets the full lists back, which undoes any
                    // filtering left from an earlier subscriber in this loop who was restricted by
                    // supervisor.
                    if (jobCostOverBudgetList != null)
                        thisProgramAlert.JobCostOverBudgetList = jobCostOverBudgetList;
                    if (jobCostNoBudgetList != null)
                        thisProgramAlert.JobCostNoBudgetList = jobCostNoBudgetList;
                    sendProgramAlert = true;
                }


                // The description joins the transaction source phrase and the alert reason and is
                // built separately for each subscriber who qualifies.
                if (sendProgramAlert)
                {
                    string programAlertDescription = GetProgramAlertDescription(alertType, thisProgramAlert.TransactionSource);
                    // The stored output number is compared with AlertOutput: 0 is Dashboard, and 1
                    // or any other value takes the email branch. Only the dashboard branch logs an
                    // event here; for email, ProgramAlertEmailSent logs the outcome when a message
                    // is actually sent.
                    if ((AlertOutput)alertOuput == AlertOutput.Dashboard)
                    {
                        SendProgramAlertToDashboard(transaction, userName, thisProgramAlert, alertType, programAlertDescription);
                        ProgramAlertLoggingHandler.AddEvent(ProgramAlertEventTypes.NotificationSentToDashboard, string.Empty, (int)alertType, userName, programAlertDescription);
                    }
                    else
                    {
                        AddProgramAlertEmail(transaction, userName, thisProgramAlert, alertType, programAlertDescription);
                    }
                }
            }
        }
        /// <summary>
        /// Filters JobCostOverBudgetList down to lines whose job, the first tab field, is
        /// supervised by subscriptionJobSupervisor, and reports whether any lines remain. Keys are
        /// collected first and removed afterwards because a Dictionary cannot be changed while it
        /// is being enumerated. Each line costs one actrec lookup. The ref parameter makes the
        /// removals act on SendProgramAlert's own copy of the struct.
        /// </summary>
        private static bool HasJobSupervisorInJobCostOverBudget(Transaction transaction, decimal subscriptionJobSupervisor, ref ProgramAlert thisProgramAlert)
        {
            List<int> itemsToRemove = new List<int>();
            foreach (var thisJobInfo in thisProgramAlert.JobCostOverBudgetList)
            {
                string jobInfo = thisJobInfo.Value;
                decimal jobCostJOB = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref jobInfo, "\t"));
                decimal lineItemJobSupervisor = MBString.Str_Num_Val(MiddleMan.GetField(transaction, "actrec", "sprvsr", jobCostJOB.ToString(), "recnum"));
                if (lineItemJobSupervisor != subscriptionJobSupervisor)
                    itemsToRemove.Add(thisJobInfo.Key);
            }
            foreach (int item in itemsToRemove)
                thisProgramAlert.JobCostOverBudgetList.Remove(item);

            return thisProgramAlert.JobCostOverBudgetList.Count > 0;
        }
        /// <summary>
        /// Applies the same supervisor filter to JobCostNoBudgetList, reading the first tab field
        /// of each line as the job number and removing the lines that do not match.
        /// </summary>
        private static bool HasJobSupervisorInJobCostNoBudget(Transaction transaction, decimal subscriptionJobSupervisor, ref ProgramAlert thisProgramAlert)
        {
            List<int> itemsToRemove = new List<int>();
            foreach (var thisJobInfo in thisProgramAlert.JobCostNoBudgetList)
            {
                string jobInfo = thisJobInfo.Value;
                decimal jobCostJOB = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref jobInfo, "\t"));
                decimal lineItemJobSupervisor = MBString.Str_Num_Val(MiddleMan.GetField(transaction, "actrec", "sprvsr", jobCostJOB.ToString(), "recnum"));
                if (lineItemJobSupervisor != subscriptionJobSupervisor)
                    itemsToRemove.Add(thisJobInfo.Key);
            }
            foreach (int item in itemsToRemove)
                thisProgramAlert.JobCostNoBudgetList.Remove(item);

            return thisProgramAlert.JobCostNoBudgetList.Count > 0;
        }
        /// <summary>
        /// Writes one alerts row for a subscriber: user, description, current date, a status of
        /// "0", and the grid field list and grid data from GetProgramAlertDetails with sendToEmail
        /// false. In that mode nothing is added to the message builder, so messge is stored empty
        /// and the content is carried by grdfld and grddta. sntfrm is set to the subscriber's own
        /// name.
        /// </summary>
        private static void SendProgramAlertToDashboard(Transaction transaction, string userName, ProgramAlert thisProgramAlert, eProgramAlertTypes alertType, string programAlertDescription)
        {
            List<RecordDataInfo> alertRecordData = new List<RecordDataInfo>();
            alertRecordData.Add(new RecordDataInfo("usrnme", userName));
            alertRecordData.Add(new RecordDataInfo("dscrpt", programAlertDescription));
            string alertData = string.Empty;
            string dashboardGridData = string.Empty;
            string dashboardGridFields = string.Empty;
            GetProgramAlertDetails(transaction, false, thisProgramAlert, alertType, out alertData, out dashboardGridData, out dashboardGridFields);
            alertRecordData.Add(new RecordDataInfo("messge", alertData));
            alertRecordData.Add(new RecordDataInfo("altdte", MBDate.CurDte()));
            alertRecordData.Add(new RecordDataInfo("status", "0"));
            alertRecordData.Add(new RecordDataInfo("grdfld", dashboardGridFields));
            alertRecordData.Add(new RecordDataInfo("grddta", dashboardGridData));
            alertRecordData.Add(new RecordDataInfo("sntfrm", userName));
            string newParentRecordKey = string.Empty;
            MiddleMan.AddNewParentRecord(transaction, "alerts", alertRecordData, out newParentRecordKey);
        }
        /// <summary>
        /// Queues an email by adding a pralem row with the subscriber, description, plain-text
        /// message and date; nothing is sent here. Such rows are what make SendProgamAlerts start
        /// the processor afterwards.
        /// </summary>
        private static void AddProgramAlertEmail(Transaction transaction, string userName, ProgramAlert thisProgramAlert, eProgramAlertTypes alertType, string programAlertDescription)
        {
            List<RecordDataInfo> alertRecordData = new List<RecordDataInfo>();
            alertRecordData.Add(new RecordDataInfo("usrnme", userName));
            alertRecordData.Add(new RecordDataInfo("dscrpt", programAlertDescription));
            string alertData = string.Empty;
            GetProgramAlertDetails(transaction, true, thisProgramAlert, alertType, out alertData);
            alertRecordData.Add(new RecordDataInfo("messge", alertData));
            // Unlike dashboard rows, email rows also store the alert type code.
            alertRecordData.Add(new RecordDataInfo("alttyp", ((int)alertType).ToString()));
            alertRecordData.Add(new RecordDataInfo("altdte", MBDate.CurDte()));
            string newParentRecordKey = string.Empty;
            MiddleMan.AddNewParentRecord(transaction, "pralem", alertRecordData, out newParentRecordKey);
        }
        /// <summary>
        /// Email overload that discards the grid outputs, which stay empty when sendToEmail is
        /// true.
        /// </summary>
        private static void GetProgramAlertDetails(Transaction transaction, bool sendToEmail, ProgramAlert thisProgramAlert, eProgramAlertTypes alertType, out string alertData)
        {
            string dashboardGridData;
            string dashboardGridFields;
            GetProgramAlertDetails(transaction, sendToEmail, thisProgramAlert, alertType, out alertData, out dashboardGridData, out dashboardGridFields);
        }
        /// <summary>
        /// Renders one alert in one of two forms. With sendToEmail true it fills alertData with
        /// labelled lines separated by CRLF. Otherwise it fills dashboardGridFields with a
        /// comma-separated list of column sources, each a table.field name or a caption, and fills
        /// dashboardGridData with cells that end in GlobalValues.CHR165 and rows that end in
        /// CHR167. Each list entry is a tab-separated string whose fields are consumed strictly in
        /// order, so the layout must match what the code filling the list wrote. Names are looked
        /// up by number inside the caller's transaction.
        /// </summary>
        private static void GetProgramAlertDetails(Transaction transaction, bool sendToEmail, ProgramAlert thisProgramAlert, eProgramAlertTypes alertType, out string alertData, out string dashboardGridData, out string dashboardGridFields)
        {
            string employeeName = string.Empty;
            string jobName = string.Empty;
            string phaseName = string.Empty;
            string costCodeName = string.Empty;
            string costTypeName = string.Empty;
            string workDate = string.Empty;
            decimal EmployeeNumber = 0;
            decimal jobNumber = 0;
            decimal phaseNumber = 0;
            decimal costCodeNumber = 0;
            int costTypeNumber = 0;
            string vendorName = string.Empty;
            string partInfo = string.Empty;
            decimal invoiceAmount = 0;
            decimal remainingBalance = 0;
            decimal variance = 0;
            decimal tolerance = 0;
            decimal overTolerance = 0;
            decimal partNumber = 0;
            decimal locationNumber = 0;
            string partName = string.Empty;
            string locationName = string.Empty;
            decimal partQtyOnHand = 0;
            decimal partQtyAvailable = 0;
            decimal partQtyUsed = 0;
            int thisJOCount = 0;
            decimal actualCommited = 0;
            decimal budgetChange = 0;

            // One builder per output. Only the builders for the chosen mode receive text, so the
            // other outputs come back empty.
            StringBuilder stringBuilderAlertData = new StringBuilder();
            StringBuilder stringBuilderDashboardGridData = new StringBuilder();
            StringBuilder stringBuilderDashboardGridFields = new StringBuilder();
            // The header differs by mode. Email gets a line naming the source database and an
            // ENTERED BY line, while the grid data opens with the entering user followed by
            // CHR172, ahead of every row.
            if (sendToEmail)
            {
                stringBuilderAlertData.Append("Sage 100 Contractor automatically generated this alert notification from " + transaction.Connection.Database.Name + "\r\n\r\n");
                stringBuilderAlertData.Append("ENTERED BY:  " + thisProgramAlert.TransactionEnteredBy + "\r\n");
            }
            else
                stringBuilderDashboardGridData.Append(thisProgramAlert.TransactionEnteredBy + GlobalValues.CHR172);

            // recordKey is placed at the start of every dashboard row written below, matching the
            // drill column that begins the field list; it stays empty in email mode.
            string recordKey = string.Empty;
            // Transaction sources 18 and 97 are identified by date: the drill column is
            // DrillTable.paydte and the row key is TransactionDate. Every other source drills by
            // DrillTable.recnum, with RecordNumber as the key.
            if (thisProgramAlert.TransactionSource == 18)
            {
                if (sendToEmail)
                {
                    stringBuilderAlertData.Append("MENU:  5-5-1 Daily Payroll Entry\r\n");
                    stringBuilderAlertData.Append("DATE:  " + thisProgramAlert.TransactionDate + "\r\n\r\n");
                }
                else
                {
                    stringBuilderDashboardGridFields.Append(thisProgramAlert.DrillTable + ".paydte,");
                    recordKey = thisProgramAlert.TransactionDate + GlobalValues.CHR165;
                }
            }
            else if (thisProgramAlert.TransactionSource == 97)
            {
                if (sendToEmail)
                {
                    stringBuilderAlertData.Append("MENU:  5-6-2 Enter Time\r\n");
                    stringBuilderAlertData.Append("DATE:  " + thisProgramAlert.TransactionDate + "\r\n\r\n");
                }
                else
                {
                    stringBuilderDashboardGridFields.Append(thisProgramAlert.DrillTable + ".paydte,");
                    recordKey = thisProgramAlert.TransactionDate + GlobalValues.CHR165;
                }
            }
            else
            {
                // A six-character DrillTable such as "lgrtrn" forms "lgrtrn.recnum", 13 characters
                // long, which is the only shape GetTableDescription accepts. Other table names
                // produce an empty description line in the email.
                string tableDotField = thisProgramAlert.DrillTable + ".recnum";
                if (sendToEmail)
                {
                    stringBuilderAlertData.Append(GetTableDescription(tableDotField) + "\r\n");
                    stringBuilderAlertData.Append("RECORD:  " + thisProgramAlert.RecordNumber.ToString() + "\r\n");
                }
                else
                {
                    stringBuilderDashboardGridFields.Append(tableDotField + ",");
                    recordKey = thisProgramAlert.RecordNumber.ToString() + GlobalValues.CHR165;
                }
            }

            // Each case both parses its detail data and writes it out. Grid column headers are
            // written only for the first list entry, while every entry adds its own data row that
            // begins with recordKey. A list type with no entries therefore adds no columns or rows
            // beyond the drill column.
            switch (alertType)
            {
                case eProgramAlertTypes.PostDateMismatch:
                    if (sendToEmail)
                    {
                        stringBuilderAlertData.Append("POSTING YEAR:  " + thisProgramAlert.PostingYear.ToString() + "\r\n");
                        stringBuilderAlertData.Append("PERIOD:  " + thisProgramAlert.Period.ToString() + "\r\n");
                        stringBuilderAlertData.Append("TRANSACTION DATE:  " + thisProgramAlert.TransactionDate + "\r\n");
                    }
                    else
                    {
                        // PostDateMismatch produces a single row: key, posting year, period and
                        // transaction date, matching the drill column plus lgrtrn.postyr,
                        // lgrtrn.actprd and a "Transaction Date" caption. The last field has no
                        // trailing comma, and the last cell closes the row with CHR167.
                        stringBuilderDashboardGridData.Append(recordKey);

                        stringBuilderDashboardGridFields.Append("lgrtrn.postyr,");
                        stringBuilderDashboardGridData.Append(thisProgramAlert.PostingYear.ToString() + GlobalValues.CHR165);

                        stringBuilderDashboardGridFields.Append("lgrtrn.actprd,");
                        stringBuilderDashboardGridData.Append(thisProgramAlert.Period.ToString() + GlobalValues.CHR165);

                        stringBuilderDashboardGridFields.Append("Transaction Date");
                        stringBuilderDashboardGridData.Append(thisProgramAlert.TransactionDate + GlobalValues.CHR167);
                    }
                    break;
                case eProgramAlertTypes.JobCostOverBudget:
                    // Each over-budget line holds, tab-separated and in this order: job, phase,
                    // cost code, cost type, actual plus committed, budget plus changes, variance,
                    // tolerance and over tolerance. The amounts are shown as given and are not
                    // recalculated here.
                    foreach (var thisJobInfo in thisProgramAlert.JobCostOverBudgetList)
                    {
                        // phaseName is cleared for every line so that a phase name from the
                        // previous line cannot appear under a line that has no phase.
                        phaseName = string.Empty;
                        string jobInfo = thisJobInfo.Value;
                        jobNumber = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref jobInfo, "\t"));
                        phaseNumber = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref jobInfo, "\t"));
                        costCodeNumber = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref jobInfo, "\t"));
                        costTypeNumber = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref jobInfo, "\t"));
                        actualCommited = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref jobInfo, "\t"));
                        budgetChange = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref jobInfo, "\t"));
                        variance = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref jobInfo, "\t"));
                        tolerance = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref jobInfo, "\t"));
                        overTolerance = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref jobInfo, "\t"));
                        jobName = MiddleMan.GetField(transaction, "actrec", "jobnme", jobNumber.ToString(), "recnum");
                        // Phase 0 means no phase: no lookup is made and the output shows "0 -
                        // None". A jobphs row is looked up by the pair of phase number and job
                        // record.
                        if (phaseNumber > 0)
                        {
                            Dictionary<string, string> keys = new Dictionary<string, string>();
                            keys.Add("phsnum", phaseNumber.ToString());
                            keys.Add("recnum", jobNumber.ToString());
                            phaseName = MiddleMan.GetField(transaction, "jobphs", "phsnme", keys);
                        }
                        costCodeName = MiddleMan.GetField(transaction, "cstcde", "cdenme", costCodeNumber.ToString(), "recnum");
                        costTypeName = MiddleMan.GetField(transaction, "csttyp", "typnme", costTypeNumber.ToString(), "recnum");
                        if (sendToEmail)
                        {
                            stringBuilderAlertData.Append("JOB:  " + jobNumber.ToString() + " - " + jobName + "\r\n");
                            if (phaseName.Length > 0)
                                stringBuilderAlertData.Append("PHASE:  " + phaseNumber.ToString() + " - " + phaseName + "\r\n");
                            else
                                stringBuilderAlertData.Append("PHASE:  0 - None \r\n");
                            stringBuilderAlertData.Append("COST CODE:  " + costCodeNumber.ToString() + " - " + costCodeName + "\r\n");
                            stringBuilderAlertData.Append("COST TYPE:  " + costTypeNumber.ToString() + " - " + costTypeName + "\r\n");
                            stringBuilderAlertData.Append("ACTUAL + COMMITTED COST: " + MBString.Str_Fmt_Cur(actualCommited) + "\r\n");
                            stringBuilderAlertData.Append("BUDGET + CHANGES: " + MBString.Str_Fmt_Cur(budgetChange) + "\r\n");
                            stringBuilderAlertData.Append("VARIANCE: " + MBString.Str_Fmt_Cur(variance) + "\r\n");
                            stringBuilderAlertData.Append("TOLERANCE AMOUNT: " + MBString.Str_Fmt_Cur(tolerance) + "\r\n");
                            stringBuilderAlertData.Append("OVER TOLERANCE: " + MBString.Str_Fmt_Cur(overTolerance) + "\r\n\r\n");
                        }
                        else
                        {
                            // thisJOCount counts rendered lines only to detect the first one,
                            // which writes the column headers.
                            ++thisJOCount;
                            if (thisJOCount == 1)
                            {
                                stringBuilderDashboardGridFields.Append("jobcst.jobnum,");
                                stringBuilderDashboardGridFields.Append("jobcst.phsnum,");
                                stringBuilderDashboardGridFields.Append("jobcst.cstcde,");
                                stringBuilderDashboardGridFields.Append("jobcst.csttyp,");
                                // Computed columns use captions instead of table.field names; the
                                // captions have CHR167 between their parts and end with CHR165.
                                // The final header has no trailing comma.
                                stringBuilderDashboardGridFields.Append("Actual +" + GlobalValues.CHR167 + "Committed Cost" + GlobalValues.CHR165 + ",");
                                stringBuilderDashboardGridFields.Append("Budget +" + GlobalValues.CHR167 + "Changes" + GlobalValues.CHR165 + ",");
                                stringBuilderDashboardGridFields.Append("Variance" + GlobalValues.CHR165 + ",");
                                stringBuilderDashboardGridFields.Append("Tolerance" + GlobalValues.CHR167 + "Amount" + GlobalValues.CHR165 + ",");
                                stringBuilderDashboardGridFields.Append("Over" + GlobalValues.CHR167 + "Tolerance" + GlobalValues.CHR165);
                            }
                            stringBuilderDashboardGridData.Append(recordKey);
                            stringBuilderDashboardGridData.Append(jobNumber.ToString() + " - " + jobName + GlobalValues.CHR165);
                            if (phaseName.Length > 0)
                                stringBuilderDashboardGridData.Append(phaseNumber.ToString() + " - " + phaseName + GlobalValues.CHR165);
                            else
                                stringBuilderDashboardGridData.Append("0 - None" + GlobalValues.CHR165);
                            stringBuilderDashboardGridData.Append(costCodeNumber.ToString() + " - " + costCodeName + GlobalValues.CHR165);
                            stringBuilderDashboardGridData.Append(costTypeNumber.ToString() + " - " + costTypeName + GlobalValues.CHR165);
                            stringBuilderDashboardGridData.Append(MBString.Str_Fmt_Cur(actualCommited) + GlobalValues.CHR165);
                            stringBuilderDashboardGridData.Append(MBString.Str_Fmt_Cur(budgetChange) + GlobalValues.CHR165);
                            stringBuilderDashboardGridData.Append(MBString.Str_Fmt_Cur(variance) + GlobalValues.CHR165);
                            stringBuilderDashboardGridData.Append(MBString.Str_Fmt_Cur(tolerance) + GlobalValues.CHR165);
                            stringBuilderDashboardGridData.Append(MBString.Str_Fmt_Cur(overTolerance) + GlobalValues.CHR167);
                        }
                    }
                    break;
                case eProgramAlertTypes.JobCostNoBudget:
                    // No-budget lines carry no amounts, and their layout depends on the
                    // transaction source. With source 97 a line starts with a work date; with 18
                    // or 97 an employee number comes next; for every source, job, phase, cost code
                    // and cost type follow. Example for source 18: "12\t120\t0\t500\t1" gives
                    // employee 12, job 120, no phase, cost code 500 and cost type 1.
                    foreach (var thisJobInfo in thisProgramAlert.JobCostNoBudgetList)
                    {
                        phaseName = string.Empty;
                        string jobInfo = thisJobInfo.Value;
                        if (thisProgramAlert.TransactionSource == 97)
                            workDate = MBString.Str_Nxt_Stx(ref jobInfo, "\t");
                        if (thisProgramAlert.TransactionSource == 18 || thisProgramAlert.TransactionSource == 97)
                        {
                            EmployeeNumber = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref jobInfo, "\t"));
                            employeeName = MiddleMan.GetField(transaction, "employ", "fulfst", EmployeeNumber.ToString(), "recnum");
                        }
                        // From here on the layout is the same for every source: job, phase, cost
                        // code, cost type.
                        jobNumber = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref jobInfo, "\t"));
                        phaseNumber = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref jobInfo, "\t"));
                        costCodeNumber = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref jobInfo, "\t"));
                        costTypeNumber = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref jobInfo, "\t"));
                        jobName = MiddleMan.GetField(transaction, "actrec", "jobnme", jobNumber.ToString(), "recnum");
                        if (phaseNumber > 0)
                        {
                            Dictionary<string, string> keys = new Dictionary<string, string>();
                            keys.Add("phsnum", phaseNumber.ToString());
                            keys.Add("recnum", jobNumber.ToString());
                            phaseName = MiddleMan.GetField(transaction, "jobphs", "phsnme", keys);
                        }
                        costCodeName = MiddleMan.GetField(transaction, "cstcde", "cdenme", costCodeNumber.ToString(), "recnum");
                        costTypeName = MiddleMan.GetField(transaction, "csttyp", "typnme", costTypeNumber.ToString(), "recnum");

                        if (sendToEmail)
                        {
                            if (workDate.Length > 0)
                                stringBuilderAlertData.Append("WORK DATE:  " + workDate + "\r\n");
                            // workDate and EmployeeNumber are set only for those two sources;
                            // otherwise they stay empty and 0, so their lines are left out.
                            if (EmployeeNumber > 0)
                                stringBuilderAlertData.Append("EMPLOYEE:  " + EmployeeNumber.ToString() + " - " + employeeName + "\r\n");
                            stringBuilderAlertData.Append("JOB:  " + jobNumber.ToString() + " - " + jobName + "\r\n");
                            if (phaseName.Length > 0)
                                stringBuilderAlertData.Append("PHASE:  " + phaseNumber.ToString() + " - " + phaseName + "\r\n");
                            else
                                stringBuilderAlertData.Append("PHASE:  0 - None\r\n");
                            stringBuilderAlertData.Append("COST CODE:  " + costCodeNumber.ToString() + " - " + costCodeName + "\r\n");
                            stringBuilderAlertData.Append("COST TYPE:  " + costTypeNumber.ToString() + " - " + costTypeName + "\r\n\r\n");
                        }
                        else
                        {
                            ++thisJOCount;
                            if (thisJOCount == 1)
                            {
                                // Whether the employee column header is added is decided from the
                                // first line only.
                                if (EmployeeNumber > 0)
                                    stringBuilderDashboardGridFields.Append("jobcst.empnum,");
                                stringBuilderDashboardGridFields.Append("jobcst.jobnum,");
                                stringBuilderDashboardGridFields.Append("jobcst.phsnum,");
                                stringBuilderDashboardGridFields.Append("jobcst.cstcde,");
                                stringBuilderDashboardGridFields.Append("jobcst.csttyp,");
                            }
                            stringBuilderDashboardGridData.Append(recordKey);
                            if (employeeName.Length > 0)
                                stringBuilderDashboardGridData.Append(EmployeeNumber.ToString() + " - " + employeeName + GlobalValues.CHR165);
                            stringBuilderDashboardGridData.Append(jobNumber.ToString() + " - " + jobName + GlobalValues.CHR165);
                            if (phaseName.Length > 0)
                                stringBuilderDashboardGridData.Append(phaseNumber.ToString() + " - " + phaseName + GlobalValues.CHR165);
                            else
                                stringBuilderDashboardGridData.Append("0 - None" + GlobalValues.CHR165);
                            stringBuilderDashboardGridData.Append(costCodeNumber.ToString() + " - " + costCodeName + GlobalValues.CHR165);
                            stringBuilderDashboardGridData.Append(costTypeNumber.ToString() + " - " + costTypeName + GlobalValues.CHR167);
                        }
                    }
                    break;

                case eProgramAlertTypes.InvoiceNoPOSubcontract:
                    // An invoice without a PO or subcontract produces a single row holding only
                    // the vendor, whose name is looked up in actpay by APInvoiceVendor.
                    vendorName = MiddleMan.GetField(transaction, "actpay", "vndnme", thisProgramAlert.APInvoiceVendor.ToString(), "recnum");
                    if (sendToEmail)
                    {
                        stringBuilderAlertData.Append("VENDOR ON THE INVOICE:  " + thisProgramAlert.APInvoiceVendor.ToString() + " - " + vendorName + "\r\n");
                    }
                    else
                    {
                        stringBuilderDashboardGridData.Append(recordKey);

                        stringBuilderDashboardGridFields.Append("Vendor" + GlobalValues.CHR167 + "on the Invoice");
                        stringBuilderDashboardGridData.Append(thisProgramAlert.APInvoiceVendor.ToString() + " - " + vendorName + GlobalValues.CHR167);
                    }
                    break;
                case eProgramAlertTypes.InvoiceOverPO:
                    vendorName = MiddleMan.GetField(transaction, "actpay", "vndnme", thisProgramAlert.APInvoiceVendor.ToString(), "recnum");
                    // APInvoiceOverPOInfo is one tab-separated line: PO record, job, phase,
                    // invoiced amount, PO remaining balance, variance, tolerance and over
                    // tolerance. A local copy is consumed so that
                    // thisProgramAlert.APInvoiceOverPOInfo is not shortened.
                    string apInvoiceOverPOInfo = thisProgramAlert.APInvoiceOverPOInfo;
                    decimal poRecord = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref apInvoiceOverPOInfo, "\t"));
                    jobNumber = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref apInvoiceOverPOInfo, "\t"));
                    phaseNumber = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref apInvoiceOverPOInfo, "\t"));
                    invoiceAmount = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref apInvoiceOverPOInfo, "\t"));
                    remainingBalance = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref apInvoiceOverPOInfo, "\t"));
                    variance = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref apInvoiceOverPOInfo, "\t"));
                    tolerance = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref apInvoiceOverPOInfo, "\t"));
                    overTolerance = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref apInvoiceOverPOInfo, "\t"));
                    jobName = MiddleMan.GetField(transaction, "actrec", "jobnme", jobNumber.ToString(), "recnum");
                    if (phaseNumber > 0)
                    {
                        Dictionary<string, string> keys = new Dictionary<string, string>();
                        keys.Add("phsnum", phaseNumber.ToString());
                        keys.Add("recnum", jobNumber.ToString());
                        phaseName = MiddleMan.GetField(transaction, "jobphs", "phsnme", keys);
                    }
                    if (sendToEmail)
                    {
                        stringBuilderAlertData.Append("VENDOR ON THE INVOICE:  " + thisProgramAlert.APInvoiceVendor.ToString() + " - " + vendorName + "\r\n");
                        stringBuilderAlertData.Append("PURCHASE ORDER RECORD:  " + poRecord.ToString() + "\r\n");
                        stringBuilderAlertData.Append("JOB:  " + jobNumber.ToString() + " - " + jobName + "\r\n");
                        if (phaseName.Length > 0)
                            stringBuilderAlertData.Append("PHASE:  " + phaseNumber.ToString() + " - " + phaseName + "\r\n");
                        else
                            stringBuilderAlertData.Append("PHASE:  0 - None \r\n");
                        stringBuilderAlertData.Append("INVOICED AMOUNT:  " + MBString.Str_Fmt_Cur(invoiceAmount) + "\r\n");
                        stringBuilderAlertData.Append("PO REMAINING BALANCE:  " + MBString.Str_Fmt_Cur(remainingBalance) + "\r\n");
                        stringBuilderAlertData.Append("VARIANCE: " + MBString.Str_Fmt_Cur(variance) + "\r\n");
                        stringBuilderAlertData.Append("TOLERANCE AMOUNT: " + MBString.Str_Fmt_Cur(tolerance) + "\r\n");
                        stringBuilderAlertData.Append("OVER TOLERANCE: " + MBString.Str_Fmt_Cur(overTolerance) + "\r\n\r\n");
                    }
                    else
                    {
                        stringBuilderDashboardGridData.Append(recordKey);

                        // Every column of this single row is written inline, with a trailing comma
                        // on each field except the last.
                        stringBuilderDashboardGridFields.Append("Vendor" + GlobalValues.CHR167 + "on the Invoice,");
                        stringBuilderDashboardGridData.Append(thisProgramAlert.APInvoiceVendor.ToString() + " - " + vendorName + GlobalValues.CHR165);

                        stringBuilderDashboardGridFields.Append("PO" + GlobalValues.CHR167 + "Record,");
                        stringBuilderDashboardGridData.Append(poRecord.ToString() + GlobalValues.CHR165);

                        stringBuilderDashboardGridFields.Append("jobcst.jobnum,");
                        // When the job name lookup returns empty, the job and phase cells are left
                        // blank; the phase shows "0 - None" only when a job name is present.
                        if (jobName.Length > 0)
                            stringBuilderDashboardGridData.Append(jobNumber.ToString() + " - " + jobName + GlobalValues.CHR165);
                        else
                            stringBuilderDashboardGridData.Append(GlobalValues.CHR165);

                        stringBuilderDashboardGridFields.Append("jobcst.phsnum,");
                        if (phaseName.Length > 0)
                            stringBuilderDashboardGridData.Append(phaseNumber.ToString() + " - " + phaseName + GlobalValues.CHR165);
                        else if (jobName.Length > 0)
                            stringBuilderDashboardGridData.Append("0 - None" + GlobalValues.CHR165);
                        else
                            stringBuilderDashboardGridData.Append(GlobalValues.CHR165);

                        stringBuilderDashboardGridFields.Append("Invoiced Amount" + GlobalValues.CHR165 + ",");
                        stringBuilderDashboardGridData.Append(MBString.Str_Fmt_Cur(invoiceAmount) + GlobalValues.CHR165);

                        stringBuilderDashboardGridFields.Append("PO Remaining" + GlobalValues.CHR167 + "Balance" + GlobalValues.CHR165 + ",");
                        stringBuilderDashboardGridData.Append(MBString.Str_Fmt_Cur(remainingBalance) + GlobalValues.CHR165);

                        stringBuilderDashboardGridFields.Append("Variance" + GlobalValues.CHR165 + ",");
                        stringBuilderDashboardGridData.Append(MBString.Str_Fmt_Cur(variance) + GlobalValues.CHR165);

                        stringBuilderDashboardGridFields.Append("Tolerance" + GlobalValues.CHR167 + "Amount" + GlobalValues.CHR165 + ",");
                        stringBuilderDashboardGridData.Append(MBString.Str_Fmt_Cur(tolerance) + GlobalValues.CHR165);

                        stringBuilderDashboardGridFields.Append("Over" + GlobalValues.CHR167 + "Tolerance" + GlobalValues.CHR165);
                        stringBuilderDashboardGridData.Append(MBString.Str_Fmt_Cur(overTolerance) + GlobalValues.CHR167);
                    }
                    break;
                case eProgramAlertTypes.InvoiceOverSubcontract:
                    vendorName = MiddleMan.GetField(transaction, "actpay", "vndnme", thisProgramAlert.APInvoiceVendor.ToString(), "recnum");
                    // Each subcontract line holds: invoice line description, subcontract record,
                    // job, phase, invoiced amount, subcontract remaining, variance, tolerance and
                    // over tolerance. The vendor is the same for every line, so it is looked up
                    // once before the loop.
                    foreach (var thisSubcontractLine in thisProgramAlert.APInvoiceOverSubcontractList)
                    {
                        phaseName = string.Empty;
                        string subcontractLine = thisSubcontractLine.Value;
                        string actpayDscrpt = MBString.Str_Nxt_Stx(ref subcontractLine, "\t");
                        decimal subcontractRecord = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref subcontractLine, "\t"));
                        jobNumber = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref subcontractLine, "\t"));
                        phaseNumber = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref subcontractLine, "\t"));
                        invoiceAmount = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref subcontractLine, "\t"));
                        remainingBalance = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref subcontractLine, "\t"));
                        variance = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref subcontractLine, "\t"));
                        tolerance = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref subcontractLine, "\t"));
                        overTolerance = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref subcontractLine, "\t"));
                        jobName = MiddleMan.GetField(transaction, "actrec", "jobnme", jobNumber.ToString(), "recnum");
                        if (phaseNumber > 0)
                        {
                            Dictionary<string, string> keys = new Dictionary<string, string>();
                            keys.Add("phsnum", phaseNumber.ToString());
                            keys.Add("recnum", jobNumber.ToString());
                            phaseName = MiddleMan.GetField(transaction, "jobphs", "phsnme", keys);
                        }
                        if (sendToEmail)
                        {
                            stringBuilderAlertData.Append("VENDOR ON THE INVOICE:  " + thisProgramAlert.APInvoiceVendor.ToString() + " - " + vendorName + "\r\n");
                            stringBuilderAlertData.Append("SUBCONTRACT LINE:  " + actpayDscrpt + "\r\n");
                            stringBuilderAlertData.Append("SUBCONTRACT RECORD:  " + subcontractRecord.ToString() + "\r\n");
                            stringBuilderAlertData.Append("JOB:  " + jobNumber.ToString() + " - " + jobName + "\r\n");
                            if (phaseName.Length > 0)
                                stringBuilderAlertData.Append("PHASE:  " + phaseNumber.ToString() + " - " + phaseName + "\r\n");
                            else
                                stringBuilderAlertData.Append("PHASE:  0 - None \r\n");
                            stringBuilderAlertData.Append("INVOICE AMOUNT: " + MBString.Str_Fmt_Cur(invoiceAmount) + "\r\n");
                            stringBuilderAlertData.Append("SUBCONTRACT REMAINING: " + MBString.Str_Fmt_Cur(remainingBalance) + "\r\n");
                            stringBuilderAlertData.Append("VARIANCE: " + MBString.Str_Fmt_Cur(variance) + "\r\n");
                            stringBuilderAlertData.Append("TOLERANCE AMOUNT: " + MBString.Str_Fmt_Cur(tolerance) + "\r\n");
                            stringBuilderAlertData.Append("OVER TOLERANCE: " + MBString.Str_Fmt_Cur(overTolerance) + "\r\n\r\n");
                        }
                        else
                        {
                            ++thisJOCount;
                            if (thisJOCount == 1)
                            {
                                stringBuilderDashboardGridFields.Append("acpinv.vndnum,");
                                stringBuilderDashboardGridFields.Append("sbcnln.dscrpt,");
                                stringBuilderDashboardGridFields.Append("subcon.recnum,");
                                stringBuilderDashboardGridFields.Append("jobcst.jobnum,");
                                stringBuilderDashboardGridFields.Append("jobcst.phsnum,");
                                stringBuilderDashboardGridFields.Append("Invoiced" + GlobalValues.CHR167 + "Amount" + GlobalValues.CHR165 + ",");
                                stringBuilderDashboardGridFields.Append("Subcontract" + GlobalValues.CHR167 + "Remaining" + GlobalValues.CHR165 + ",");
                                stringBuilderDashboardGridFields.Append("Variance" + GlobalValues.CHR165 + ",");
                                stringBuilderDashboardGridFields.Append("Tolerance" + GlobalValues.CHR167 + "Amount" + GlobalValues.CHR165 + ",");
                                stringBuilderDashboardGridFields.Append("Over" + GlobalValues.CHR167 + "Tolerance" + GlobalValues.CHR165);
                            }
                            stringBuilderDashboardGridData.Append(recordKey);
                            stringBuilderDashboardGridData.Append(thisProgramAlert.APInvoiceVendor.ToString() + " - " + vendorName + GlobalValues.CHR165);
                            stringBuilderDashboardGridData.Append(actpayDscrpt + GlobalValues.CHR165);
                            stringBuilderDashboardGridData.Append(subcontractRecord.ToString() + GlobalValues.CHR165);
                            stringBuilderDashboardGridData.Append(jobNumber.ToString() + " - " + jobName + GlobalValues.CHR165);
                            if (phaseName.Length > 0)
                                stringBuilderDashboardGridData.Append(phaseNumber.ToString() + " - " + phaseName + GlobalValues.CHR165);
                            else
                                stringBuilderDashboardGridData.Append("0 - None" + GlobalValues.CHR165);
                            stringBuilderDashboardGridData.Append(MBString.Str_Fmt_Cur(invoiceAmount) + GlobalValues.CHR165);
                            stringBuilderDashboardGridData.Append(MBString.Str_Fmt_Cur(remainingBalance) + GlobalValues.CHR165);
                            stringBuilderDashboardGridData.Append(MBString.Str_Fmt_Cur(variance) + GlobalValues.CHR165);
                            stringBuilderDashboardGridData.Append(MBString.Str_Fmt_Cur(tolerance) + GlobalValues.CHR165);
                            stringBuilderDashboardGridData.Append(MBString.Str_Fmt_Cur(overTolerance) + GlobalValues.CHR167);
                        }
                    }
                    break;
                case eProgramAlertTypes.SRPartQty:
                    // Part-quantity lines hold part number, location number, quantity on hand,
                    // quantity available and quantity used, the same order in which
                    // VerifyInventoryQuantity writes them.
                    foreach (var thisSRPartQtyPart in thisProgramAlert.SRPartQtyPartList)
                    {
                        partInfo = thisSRPartQtyPart.Value;
                        partNumber = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref partInfo, "\t"));
                        locationNumber = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref partInfo, "\t"));
                        partQtyOnHand = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref partInfo, "\t"));
                        partQtyAvailable = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref partInfo, "\t"));
                        partQtyUsed = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref partInfo, "\t"));
                        // Names are looked up for each line, with one query per part in tkfprt and
                        // one per location in invloc.
                        partName = MiddleMan.GetField(transaction, "tkfprt", "prtnme", partNumber.ToString(), "recnum");
                        locationName = MiddleMan.GetField(transaction, "invloc", "locnme", locationNumber.ToString(), "recnum");
                        if (sendToEmail)
                        {
                            stringBuilderAlertData.Append("PART:  " + partNumber.ToString() + " - " + partName + "\r\n");
                            stringBuilderAlertData.Append("LOCATION:  " + locationNumber.ToString() + " - " + locationName + "\r\n");
                            stringBuilderAlertData.Append("LOCATION PART QUANTITY ON HAND:  " + FormattedQuantity(partQtyOnHand) + "\r\n");
                            stringBuilderAlertData.Append("LOCATION PART QUANTITY AVAILABLE:  " + FormattedQuantity(partQtyAvailable) + "\r\n");
                            stringBuilderAlertData.Append("LOCATION PART QUANTITY USED:  " + FormattedQuantity(partQtyUsed) + "\r\n\r\n");
                        }
                        else
                        {
                            ++thisJOCount;
                            if (thisJOCount == 1)
                            {
                                stringBuilderDashboardGridFields.Append("srvlin.prtnum,");
                                stringBuilderDashboardGridFields.Append("Location,");
                                stringBuilderDashboardGridFields.Append("Location Part" + GlobalValues.CHR167 + "Quantity On Hand" + GlobalValues.CHR165 + ",");
                                stringBuilderDashboardGridFields.Append("Location Part" + GlobalValues.CHR167 + "Quantity Available" + GlobalValues.CHR165 + ",");
                                stringBuilderDashboardGridFields.Append("Location Part" + GlobalValues.CHR167 + "Quantity Used" + GlobalValues.CHR165);
                            }
                            stringBuilderDashboardGridData.Append(recordKey);
                            stringBuilderDashboardGridData.Append(partNumber.ToString() + " - " + partName + GlobalValues.CHR165);
                            stringBuilderDashboardGridData.Append(locationNumber.ToString() + " - " + locationName + GlobalValues.CHR165);
                            stringBuilderDashboardGridData.Append(FormattedQuantity(partQtyOnHand) + GlobalValues.CHR165);
                            stringBuilderDashboardGridData.Append(FormattedQuantity(partQtyAvailable) + GlobalValues.CHR165);
                            stringBuilderDashboardGridData.Append(FormattedQuantity(partQtyUsed) + GlobalValues.CHR167);
                        }
                    }
                    break;
                // InvtPartQty renders exactly like SRPartQty, including the srvlin.prtnum column
                // source and the quantity formatting.
                case eProgramAlertTypes.InvtPartQty:
                    foreach (var thisInvtPartQtyPart in thisProgramAlert.InvtPartQtyPartList)
                    {
                        partInfo = thisInvtPartQtyPart.Value;
                        partNumber = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref partInfo, "\t"));
                        locationNumber = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref partInfo, "\t"));
                        partQtyOnHand = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref partInfo, "\t"));
                        partQtyAvailable = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref partInfo, "\t"));
                        partQtyUsed = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref partInfo, "\t"));
                        partName = MiddleMan.GetField(transaction, "tkfprt", "prtnme", partNumber.ToString(), "recnum");
                        locationName = MiddleMan.GetField(transaction, "invloc", "locnme", locationNumber.ToString(), "recnum");
                        if (sendToEmail)
                        {
                            stringBuilderAlertData.Append("PART:  " + partNumber.ToString() + " - " + partName + "\r\n");
                            stringBuilderAlertData.Append("LOCATION:  " + locationNumber.ToString() + " - " + locationName + "\r\n");
                            stringBuilderAlertData.Append("LOCATION PART QUANTITY ON HAND:  " + FormattedQuantity(partQtyOnHand) + "\r\n");
                            stringBuilderAlertData.Append("LOCATION PART QUANTITY AVAILABLE:  " + FormattedQuantity(partQtyAvailable) + "\r\n");
                            stringBuilderAlertData.Append("LOCATION PART QUANTITY USED:  " + FormattedQuantity(partQtyUsed) + "\r\n\r\n");
                        }
                        else
                        {
                            ++thisJOCount;
                            if (thisJOCount == 1)
                            {
                                stringBuilderDashboardGridFields.Append("srvlin.prtnum,");
                                stringBuilderDashboardGridFields.Append("Location,");
                                stringBuilderDashboardGridFields.Append("Location Part" + GlobalValues.CHR167 + "Quantity On Hand" + GlobalValues.CHR165 + ",");
                                stringBuilderDashboardGridFields.Append("Location Part" + GlobalValues.CHR167 + "Quantity Available" + GlobalValues.CHR165 + ",");
                                stringBuilderDashboardGridFields.Append("Location Part" + GlobalValues.CHR167 + "Quantity Used" + GlobalValues.CHR165);
                            }
                            stringBuilderDashboardGridData.Append(recordKey);
                            stringBuilderDashboardGridData.Append(partNumber.ToString() + " - " + partName + GlobalValues.CHR165);
                            stringBuilderDashboardGridData.Append(locationNumber.ToString() + " - " + locationName + GlobalValues.CHR165);
                            stringBuilderDashboardGridData.Append(FormattedQuantity(partQtyOnHand) + GlobalValues.CHR165);
                            stringBuilderDashboardGridData.Append(FormattedQuantity(partQtyAvailable) + GlobalValues.CHR165);
                            stringBuilderDashboardGridData.Append(FormattedQuantity(partQtyUsed) + GlobalValues.CHR167);
                        }
                    }
                    break;
                case eProgramAlertTypes.POOverBudget:
                    // Purchase order over-budget lines use the same nine-field layout and output
                    // as the job-cost over-budget case.
                    foreach (var thisJobInfo in thisProgramAlert.POOverBudgetList)
                    {
                        phaseName = string.Empty;
                        string jobInfo = thisJobInfo.Value;
                        jobNumber = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref jobInfo, "\t"));
                        phaseNumber = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref jobInfo, "\t"));
                        costCodeNumber = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref jobInfo, "\t"));
                        costTypeNumber = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref jobInfo, "\t"));
                        actualCommited = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref jobInfo, "\t"));
                        budgetChange = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref jobInfo, "\t"));
                        variance = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref jobInfo, "\t"));
                        tolerance = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref jobInfo, "\t"));
                        overTolerance = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref jobInfo, "\t"));
                        jobName = MiddleMan.GetField(transaction, "actrec", "jobnme", jobNumber.ToString(), "recnum");
                        if (phaseNumber > 0)
                        {
                            Dictionary<string, string> keys = new Dictionary<string, string>();
                            keys.Add("phsnum", phaseNumber.ToString());
                            keys.Add("recnum", jobNumber.ToString());
                            phaseName = MiddleMan.GetField(transaction, "jobphs", "phsnme", keys);
                        }
                        costCodeName = MiddleMan.GetField(transaction, "cstcde", "cdenme", costCodeNumber.ToString(), "recnum");
                        costTypeName = MiddleMan.GetField(transaction, "csttyp", "typnme", costTypeNumber.ToString(), "recnum");
                        if (sendToEmail)
                        {
                            stringBuilderAlertData.Append("JOB:  " + jobNumber.ToString() + " - " + jobName + "\r\n");
                            if (phaseName.Length > 0)
                                stringBuilderAlertData.Append("PHASE:  " + phaseNumber.ToString() + " - " + phaseName + "\r\n");
                            else
                                stringBuilderAlertData.Append("PHASE:  0 - None \r\n");
                            stringBuilderAlertData.Append("COST CODE:  " + costCodeNumber.ToString() + " - " + costCodeName + "\r\n");
                            stringBuilderAlertData.Append("COST TYPE:  " + costTypeNumber.ToString() + " - " + costTypeName + "\r\n");
                            stringBuilderAlertData.Append("ACTUAL + COMMITTED COST: " + MBString.Str_Fmt_Cur(actualCommited) + "\r\n");
                            stringBuilderAlertData.Append("BUDGET + CHANGES: " + MBString.Str_Fmt_Cur(budgetChange) + "\r\n");
                            stringBuilderAlertData.Append("VARIANCE: " + MBString.Str_Fmt_Cur(variance) + "\r\n");
                            stringBuilderAlertData.Append("TOLERANCE AMOUNT: " + MBString.Str_Fmt_Cur(tolerance) + "\r\n");
                            stringBuilderAlertData.Append("OVER TOLERANCE: " + MBString.Str_Fmt_Cur(overTolerance) + "\r\n\r\n");
                        }
                        else
                        {
                            ++thisJOCount;
                            if (thisJOCount == 1)
                            {
                                stringBuilderDashboardGridFields.Append("jobcst.jobnum,");
                                stringBuilderDashboardGridFields.Append("jobcst.phsnum,");
                                stringBuilderDashboardGridFields.Append("jobcst.cstcde,");
                                stringBuilderDashboardGridFields.Append("jobcst.csttyp,");
                                stringBuilderDashboardGridFields.Append("Actual +" + GlobalValues.CHR167 + "Committed Cost" + GlobalValues.CHR165 + ",");
                                stringBuilderDashboardGridFields.Append("Budget +" + GlobalValues.CHR167 + "Changes" + GlobalValues.CHR165 + ",");
                                stringBuilderDashboardGridFields.Append("Variance" + GlobalValues.CHR165 + ",");
                                stringBuilderDashboardGridFields.Append("Tolerance" + GlobalValues.CHR167 + "Amount" + GlobalValues.CHR165 + ",");
                                stringBuilderDashboardGridFields.Append("Over" + GlobalValues.CHR167 + "Tolerance" + GlobalValues.CHR165);
                            }
                            stringBuilderDashboardGridData.Append(recordKey);
                            stringBuilderDashboardGridData.Append(jobNumber.ToString() + " - " + jobName + GlobalValues.CHR165);
                            if (phaseName.Length > 0)
                                stringBuilderDashboardGridData.Append(phaseNumber.ToString() + " - " + phaseName + GlobalValues.CHR165);
                            else
                                stringBuilderDashboardGridData.Append("0 - None" + GlobalValues.CHR165);
                            stringBuilderDashboardGridData.Append(costCodeNumber.ToString() + " - " + costCodeName + GlobalValues.CHR165);
                            stringBuilderDashboardGridData.Append(costTypeNumber.ToString() + " - " + costTypeName + GlobalValues.CHR165);
                            stringBuilderDashboardGridData.Append(MBString.Str_Fmt_Cur(actualCommited) + GlobalValues.CHR165);
                            stringBuilderDashboardGridData.Append(MBString.Str_Fmt_Cur(budgetChange) + GlobalValues.CHR165);
                            stringBuilderDashboardGridData.Append(MBString.Str_Fmt_Cur(variance) + GlobalValues.CHR165);
                            stringBuilderDashboardGridData.Append(MBString.Str_Fmt_Cur(tolerance) + GlobalValues.CHR165);
                            stringBuilderDashboardGridData.Append(MBString.Str_Fmt_Cur(overTolerance) + GlobalValues.CHR167);
                        }
                    }
                    break;
                case eProgramAlertTypes.SubcontractOverBudget:
                    // Subcontract over-budget lines use that same nine-field layout and output as
                    // well.
                    foreach (var thisJobInfo in thisProgramAlert.SubcontractOverBudgetList)
                    {
                        phaseName = string.Empty;
                        string jobInfo = thisJobInfo.Value;
                        jobNumber = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref jobInfo, "\t"));
                        phaseNumber = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref jobInfo, "\t"));
                        costCodeNumber = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref jobInfo, "\t"));
                        costTypeNumber = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref jobInfo, "\t"));
                        actualCommited = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref jobInfo, "\t"));
                        budgetChange = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref jobInfo, "\t"));
                        variance = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref jobInfo, "\t"));
                        tolerance = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref jobInfo, "\t"));
                        overTolerance = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref jobInfo, "\t"));
                        jobName = MiddleMan.GetField(transaction, "actrec", "jobnme", jobNumber.ToString(), "recnum");
                        if (phaseNumber > 0)
                        {
                            Dictionary<string, string> keys = new Dictionary<string, string>();
                            keys.Add("phsnum", phaseNumber.ToString());
                            keys.Add("recnum", jobNumber.ToString());
                            phaseName = MiddleMan.GetField(transaction, "jobphs", "phsnme", keys);
                        }
                        costCodeName = MiddleMan.GetField(transaction, "cstcde", "cdenme", costCodeNumber.ToString(), "recnum");
                        costTypeName = MiddleMan.GetField(transaction, "csttyp", "typnme", costTypeNumber.ToString(), "recnum");
                        if (sendToEmail)
                        {
                            stringBuilderAlertData.Append("JOB:  " + jobNumber.ToString() + " - " + jobName + "\r\n");
                            if (phaseName.Length > 0)
                                stringBuilderAlertData.Append("PHASE:  " + phaseNumber.ToString() + " - " + phaseName + "\r\n");
                            else
                                stringBuilderAlertData.Append("PHASE:  0 - None \r\n");
                            stringBuilderAlertData.Append("COST CODE:  " + costCodeNumber.ToString() + " - " + costCodeName + "\r\n");
                            stringBuilderAlertData.Append("COST TYPE:  " + costTypeNumber.ToString() + " - " + costTypeName + "\r\n");
                            stringBuilderAlertData.Append("ACTUAL + COMMITTED COST: " + MBString.Str_Fmt_Cur(actualCommited) + "\r\n");
                            stringBuilderAlertData.Append("BUDGET + CHANGES: " + MBString.Str_Fmt_Cur(budgetChange) + "\r\n");
                            stringBuilderAlertData.Append("VARIANCE: " + MBString.Str_Fmt_Cur(variance) + "\r\n");
                            stringBuilderAlertData.Append("TOLERANCE AMOUNT: " + MBString.Str_Fmt_Cur(tolerance) + "\r\n");
                            stringBuilderAlertData.Append("OVER TOLERANCE: " + MBString.Str_Fmt_Cur(overTolerance) + "\r\n\r\n");
                        }
                        else
                        {
                            ++thisJOCount;
                            if (thisJOCount == 1)
                            {
                                stringBuilderDashboardGridFields.Append("jobcst.jobnum,");
                                stringBuilderDashboardGridFields.Append("jobcst.phsnum,");
                                stringBuilderDashboardGridFields.Append("jobcst.cstcde,");
                                stringBuilderDashboardGridFields.Append("jobcst.csttyp,");
                                stringBuilderDashboardGridFields.Append("Actual +" + GlobalValues.CHR167 + "Committed Cost" + GlobalValues.CHR165 + ",");
                                stringBuilderDashboardGridFields.Append("Budget +" + GlobalValues.CHR167 + "Changes" + GlobalValues.CHR165 + ",");
                                stringBuilderDashboardGridFields.Append("Variance" + GlobalValues.CHR165 + ",");
                                stringBuilderDashboardGridFields.Append("Tolerance" + GlobalValues.CHR167 + "Amount" + GlobalValues.CHR165 + ",");
                                stringBuilderDashboardGridFields.Append("Over" + GlobalValues.CHR167 + "Tolerance" + GlobalValues.CHR165);
                            }
                            stringBuilderDashboardGridData.Append(recordKey);
                            stringBuilderDashboardGridData.Append(jobNumber.ToString() + " - " + jobName + GlobalValues.CHR165);
                            if (phaseName.Length > 0)
                                stringBuilderDashboardGridData.Append(phaseNumber.ToString() + " - " + phaseName + GlobalValues.CHR165);
                            else
                                stringBuilderDashboardGridData.Append("0 - None" + GlobalValues.CHR165);
                            stringBuilderDashboardGridData.Append(costCodeNumber.ToString() + " - " + costCodeName + GlobalValues.CHR165);
                            stringBuilderDashboardGridData.Append(costTypeNumber.ToString() + " - " + costTypeName + GlobalValues.CHR165);
                            stringBuilderDashboardGridData.Append(MBString.Str_Fmt_Cur(actualCommited) + GlobalValues.CHR165);
                            stringBuilderDashboardGridData.Append(MBString.Str_Fmt_Cur(budgetChange) + GlobalValues.CHR165);
                            stringBuilderDashboardGridData.Append(MBString.Str_Fmt_Cur(variance) + GlobalValues.CHR165);
                            stringBuilderDashboardGridData.Append(MBString.Str_Fmt_Cur(tolerance) + GlobalValues.CHR165);
                            stringBuilderDashboardGridData.Append(MBString.Str_Fmt_Cur(overTolerance) + GlobalValues.CHR167);
                        }
                    }
                    break;
            }
            // An alert type with no case in the switch, such as PostNextYear, still returns the
            // header and drill parts built above.
            alertData = stringBuilderAlertData.ToString();
            dashboardGridData = stringBuilderDashboardGridData.ToString();
            dashboardGridFields = stringBuilderDashboardGridFields.ToString();
        }
        /// <summary>
        /// Builds the email line that names the drill table: a "MENU:" prefix when Security can map
        /// the table to menu numbers, followed by the table description in upper case. Example:
        /// menu numbers 5, 2 and 0 give "MENU:  5-2 " before the description, while 5, 2 and 1 give
        /// "MENU:  5-2-1 ". Text that fails IsTableDotField returns an empty string.
        /// </summary>
        private static string GetTableDescription(string tableDotField)
        {
            string tableDescription = string.Empty;
            // The check is made on a lower-cased copy, but the original text is what goes to
            // Dbs_Get_Prp_New.
            if (IsTableDotField(tableDotField.ToLower()))
            {
                MiddleMan.FldPrp fieldProperties = default(MiddleMan.FldPrp);
                MiddleMan.Dbs_Get_Prp_New(ref tableDotField, ref fieldProperties);
                int menuNumber1 = 0;
                int menuNumber2 = 0;
                int menuNumber3 = 0;
                // Without menu numbers the line is just the upper-cased table description.
                if (Security.GetMenuNumbersFromTableName(fieldProperties.TblNme.ToLower(), out menuNumber1, out menuNumber2, out menuNumber3))
                {
                    string sub = string.Empty;
                    if (menuNumber3 > 0)
                        sub = "-" + menuNumber3.ToString();
                    tableDescription = "MENU:  " + menuNumber1.ToString() + "-" + menuNumber2.ToString() + sub + " ";
                }
                tableDescription += fieldProperties.TblDsc.ToUpper();
            }
            return tableDescription;
        }
        /// <summary>
        /// Accepts only text exactly 13 characters long with a dot at index 6, that is a
        /// six-character table and a six-character field such as "lgrtrn.recnum", and then asks
        /// DataDefs whether that field is valid.
        /// </summary>
        private static bool IsTableDotField(string fieldText)
        {
            if (fieldText.Length == 13 && fieldText.Substring(6, 1) == "." && DataDefs.IsValidField(fieldText))
                return true;
            else
                return false;
        }
        /// <summary>
        /// Zero is written explicitly as "0.0000"; every other value is formatted by Str_Fmt_Qty.
        /// </summary>
        private static string FormattedQuantity(decimal quantity)
        {
            if (quantity == 0)
                return "0.0000";

            return MBString.Str_Fmt_Qty(quantity);
        }
        /// <summary>
        /// Joins a phrase for the transaction source with the reason fragment for the alert type.
        /// For example, an APInvoice source with InvoiceOverPO gives "Payable Invoice posted where
        /// invoices exceed purchase order total". Each phrase ends in a space so the two parts read
        /// as one sentence. A source with no case gives just the reason; an alert type with no
        /// case, such as PostNextYear, gives just the phrase.
        /// </summary>
        private static string GetProgramAlertDescription(eProgramAlertTypes alertType, int transactionSource)
        {
            string alertDescriptionReason = string.Empty;
            string transactionAlert = string.Empty;
            switch (alertType)
            {
                case eProgramAlertTypes.PostDateMismatch:
                    alertDescriptionReason = DSCPOSTDATEMISMATCH;
                    break;
                case eProgramAlertTypes.JobCostOverBudget:
                    alertDescriptionReason = DSCJOBCOSTOVERBUDGET;
                    break;
                case eProgramAlertTypes.JobCostNoBudget:
                    alertDescriptionReason = DSCJOBCOSTNOBUDGET;
                    break;
                case eProgramAlertTypes.InvoiceNoPOSubcontract:
                    alertDescriptionReason = DSCINVOICENOPO;
                    break;
                case eProgramAlertTypes.InvoiceOverPO:
                    alertDescriptionReason = DSCINVOICEOVERPO;
                    break;
                case eProgramAlertTypes.InvoiceOverSubcontract:
                    alertDescriptionReason = DSCINVOICEOVERSUBCONTRACT;
                    break;
                case eProgramAlertTypes.SRPartQty:
                case eProgramAlertTypes.InvtPartQty:
                    alertDescriptionReason = DSCINSUFFICENTPARTQUANTITY;
                    break;
                case eProgramAlertTypes.POOverBudget:
                case eProgramAlertTypes.SubcontractOverBudget:
                    alertDescriptionReason = DSCOVERBUDGET;
                    break;
            }
            // Sources from EmployeeManager.TransactionSource and GlobalValues.PostingType share
            // one switch. C# does not allow two case labels with the same constant value, so the
            // two sets must not share any number used here.
            switch (transactionSource)
            {
                case (int)EmployeeManager.TransactionSource.PayrollFix:
                    transactionAlert = "Payroll Record saved ";
                    break;
                case (int)GlobalValues.PostingType.CheckBankCharge:
                    transactionAlert = "Check/Bank Charge posted ";
                    // When GlobalValues.IsCanadaVersion is set, the check-based sources use the
                    // "Cheque" spelling.
                    if (GlobalValues.IsCanadaVersion) transactionAlert = "Cheque/Bank Charge posted ";
                    break;
                case (int)GlobalValues.PostingType.DepositInterest:
                    transactionAlert = "Deposit/Interest posted ";
                    break;
                case (int)GlobalValues.PostingType.Journal:
                    transactionAlert = "Journal Transaction posted ";
                    break;
                case (int)GlobalValues.PostingType.RecurringTransaction:
                    transactionAlert = "Recurring Transaction posted ";
                    break;
                case (int)GlobalValues.PostingType.ARInvoice:
                    transactionAlert = "Receivable Invoice posted ";
                    break;
                case (int)GlobalValues.PostingType.RecurringARInvoice:
                    transactionAlert = "Recurring Receivable Invoice posted ";
                    break;
                case (int)GlobalValues.PostingType.ProgressBilling:
                    transactionAlert = "Progress Billing posted ";
                    break;
                case (int)GlobalValues.PostingType.UnitaryBilling:
                    transactionAlert = "Unitary Billing posted ";
                    break;
                case (int)GlobalValues.PostingType.CashReceipt:
                    transactionAlert = "Cash Receipt posted ";
                    break;
                case (int)GlobalValues.PostingType.APInvoice:
                    transactionAlert = "Payable Invoice posted ";
                    break;
                case (int)GlobalValues.PostingType.RecurringAPInvoice:
                    transactionAlert = "Recurring Payable Invoice posted ";
                    break;
                case (int)GlobalValues.PostingType.POReceipt:
                    transactionAlert = "Purchase Order Receipt posted ";
                    break;
                case (int)GlobalValues.PostingType.Check:
                    transactionAlert = "Payable Check posted ";
                    if (GlobalValues.IsCanadaVersion) transactionAlert = "Payable Cheque posted ";
                    break;
                case (int)GlobalValues.PostingType.Voucher:
                    transactionAlert = "Payable Voucher posted ";
                    break;
                case (int)EmployeeManager.TransactionSource.PayrollTimesheet:
                    transactionAlert = "Daily Payroll record saved ";
                    break;
                case (int)GlobalValues.PostingType.EquipmentCheck:
                    transactionAlert = "Equipment Check posted ";
                    if (GlobalValues.IsCanadaVersion) transactionAlert = "Equipment Cheque posted ";
                    break;
                case (int)GlobalValues.PostingType.InvoiceService:
                    transactionAlert = "Service Invoice posted ";
                    break;
                case (int)GlobalValues.PostingType.ApplyInventory:
                    transactionAlert = "Inventory Allocation posted ";
                    break;
                case (int)GlobalValues.PostingType.APCreditCard:
                    transactionAlert = "Payable Credit Card posted ";
                    break;
                case (int)GlobalValues.PostingType.RecordCreditCardReceipts:
                    transactionAlert = "Credit Card Receipt posted ";
                    break;
                case (int)GlobalValues.PostingType.RecurringCreditCharge:
                    transactionAlert = "Recurring Credit Charge posted ";
                    break;
                case (int)GlobalValues.PostingType.RecordCreditCardPayment:
                    transactionAlert = "Credit Card Payment posted ";
                    break;
                case (int)GlobalValues.PostingType.PayableACHPayment:
                    transactionAlert = "Payable ACH Payment posted ";
                    break;
                case (int)GlobalValues.PostingType.ElectronicReceipts:
                    transactionAlert = "Electronic Receipt posted ";
                    break;
                case (int)EmployeeManager.TransactionSource.TSLaborEquip:
                    transactionAlert = "Job Cost saved ";
                    break;
                case (int)GlobalValues.PostingType.TSLaborEquip:
                    transactionAlert = "Equipment Cost saved ";
                    break;
                case (int)GlobalValues.PostingType.TSLaborEquipRental:
                    transactionAlert = "Equipment Revenue posted ";
                    break;
                case (int)EmployeeManager.TransactionSource.JobCostTimeEntry:
                    transactionAlert = "Time Entry saved ";
                    break;
                case (int)GlobalValues.PostingType.Subcontract:
                    transactionAlert = "Subcontract saved ";
                    break;
                case (int)GlobalValues.PostingType.PO:
                    transactionAlert = "Purchase Order saved ";
                    break;
            }
            return transactionAlert + alertDescriptionReason;
        }
        /// <summary>
        /// Reads every subscription for one alert type and maps each user name to
        /// "output\tsupervisor", the form SendProgramAlert parses. If a user has several rows for
        /// the type, only the first row read is kept, so each user gets at most one alert per type.
        /// Both numbers pass through Str_Num_Val and are written back as text; for example, output
        /// "1" and supervisor "5" become "1\t5".
        /// </summary>
        private static Dictionary<string, string> GetSubscriberList(Transaction transaction, eProgramAlertTypes alertType)
        {
            Dictionary<string, string> subscriberList = new Dictionary<string, string>();
            string dataFields = string.Empty;
            int alertTypeAsInt = (int)alertType;
            dataFields = "usrnme,output,sprvsr";
            string sqlStatement = "Select " + dataFields + " From prgalt Where alttyp = " + alertTypeAsInt.ToString();
            string[] resultStringArray = { string.Empty, string.Empty, string.Empty, string.Empty };
            RowData resultRowData = MiddleMan.ReadData(transaction, sqlStatement);
            List<string> fieldData = resultRowData.GetFieldData();
            foreach (var record in fieldData)
            {
                resultStringArray = MBString.ConvertToStringArray(record);
                // ConvertToStringArray puts the selected fields at indices 1 to 3: usrnme is the
                // dictionary key, and output and sprvsr form the value.
                if (!subscriberList.ContainsKey(resultStringArray[1]))
                    subscriberList.Add(resultStringArray[1], MBString.Str_Num_Val(resultStringArray[2]).ToString() + "\t" + MBString.Str_Num_Val(resultStringArray[3]).ToString());
            }

            return subscriberList;
        }
        /// <summary>
        /// Sends one alert message by email and logs the outcome with the alert type, user and
        /// description. On failure, the text that SendProgramAlertToEmail filled in is logged as
        /// the event detail. It stays empty when the failure was an undefined email method or a
        /// missing address, because those cases log their own events first.
        /// </summary>
        public static bool ProgramAlertEmailSent(Connection connection, string userName, int alertType, string description, string message)
        {
            bool emailSent = false;
            string emailAddress = string.Empty;
            if (SendProgramAlertToEmail(connection, userName, description, message, ref emailAddress))
            {
                ProgramAlertLoggingHandler.AddEvent(ProgramAlertEventTypes.NotificationSentToEmail, string.Empty, alertType, userName, description);
                emailSent = true;
            }
            else
            {
                ProgramAlertLoggingHandler.AddEvent(ProgramAlertEventTypes.NotificationEmailFailed, emailAddress, alertType, userName, description);
            }

            return emailSent;
        }
        /// <summary>
        /// Looks up the user's email method and address for alert mail and sends the message to
        /// that address from that same address. An undefined method or an empty address is logged
        /// and returns false before any send is attempted; otherwise the result and failureMessage
        /// come from EmailHandler.SendEmail.
        /// </summary>
        private static bool SendProgramAlertToEmail(Connection connection, string userName, string description, string message, ref string failureMessage)
        {
            EmailHandler.EmailMethod emailMethod = EmailHandler.GetUsersEmailMethod(connection, userName, EmailHandler.EmailSource.Alerts);
            string emailAddress = EmailHandler.GetUsersEmailAddress(connection, userName, emailMethod);

            if (emailMethod == EmailHandler.EmailMethod.Undefined)
            {
                ProgramAlertLoggingHandler.AddEvent(ProgramAlertEventTypes.NotificationEmailFailed, "Email method is undefined");
                return false;
            }
            if (emailAddress.Length == 0)
            {
                ProgramAlertLoggingHandler.AddEvent(ProgramAlertEventTypes.NotificationEmailFailed, "User's email address is missing");
                return false;
            }

            EmailHandler.EmailData emailData = new EmailHandler.EmailData();
            emailData.From = emailAddress;
            emailData.To.Add(emailAddress);
            emailData.Subject = "SAGE 100 ALERT! " + description;
            // Every "|" in the message is turned into a CRLF before sending.
            message = message.Replace("|", "\r\n");
            emailData.Body = message;
            emailData.Priority = MailPriority.Normal;
            emailData.RequestReadReceipt = false;

            return EmailHandler.SendEmail(connection, userName, emailMethod, emailData, ref failureMessage);
        }
        /// <summary>
        /// Checks each line of an inventory grid against invqty and records the lines whose
        /// requested quantity exceeds what the location has on hand or available. Part number and
        /// location are the first two tab fields of a line, and the quantity is taken from the rest
        /// through Str_Nxt_Str with 3. Results go into locationQtyInsufficient in the layout
        /// GetProgramAlertDetails reads for SRPartQty and InvtPartQty.
        /// </summary>
        public static void VerifyInventoryQuantity(Transaction transaction, string inventoryGrid, ref Dictionary<int, string> locationQtyInsufficient)
        {
            decimal quantityAvailable = 0;
            decimal quantityOnHand = 0;
            string dataFields;
            string sqlStatement;
            decimal PartQuantity;
            decimal PartNumber;
            decimal locationNumber;
            int LocQtyInsfCount = 0;
            while (inventoryGrid.Length > 0)
            {
                // Str_Nxt_Stx removes each "\r"-separated line from the front of inventoryGrid, so
                // the loop ends once the whole grid is consumed. The caller's string is unchanged
                // because the parameter is passed by value.
                string gridLine = MBString.Str_Nxt_Stx(ref inventoryGrid, "\r");
                PartNumber = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref gridLine, "\t"));
                locationNumber = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref gridLine, "\t"));
                PartQuantity = MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref gridLine, "\t"));
                // Lines with a zero part, location or quantity are skipped.
                if (PartNumber > 0 && PartQuantity > 0 && locationNumber > 0)
                {
                    // These are reset for every line. When invqty has no row for the part at that
                    // location, both stay 0, so any positive quantity is flagged.
                    quantityAvailable = 0;
                    quantityOnHand = 0;
                    dataFields = "qtyohn,qtyavl";
                    // Part and location numbers are written into the SQL as their decimal text.
                    sqlStatement = "Select " + dataFields + " From invqty where prtnum = " + PartNumber.ToString() + " And locnum = " + locationNumber.ToString();
                    string[] resultStringArray = { string.Empty, string.Empty, string.Empty };
                    RowData resultRowData = MiddleMan.ReadData(transaction, sqlStatement);
                    List<string> fieldData = resultRowData.GetFieldData();
                    foreach (var record in fieldData)
                    {
                        resultStringArray = MBString.ConvertToStringArray(record);
                        quantityOnHand = MBString.Str_Num_Val(resultStringArray[1]);
                        quantityAvailable = MBString.Str_Num_Val(resultStringArray[2]);
                        break; //should only get one location record
                    }
                    string invoicepart_qty = string.Empty;
                    // Example: a quantity of 10 with 12 on hand and 8 available fails the
                    // available test and is recorded as "part\tlocation\t12\t8\t10".
                    if (PartQuantity > quantityOnHand || PartQuantity > quantityAvailable)
                    {
                        invoicepart_qty = PartNumber.ToString() + "\t" + locationNumber.ToString() + "\t" + quantityOnHand.ToString() + "\t" + quantityAvailable.ToString() + "\t" + PartQuantity.ToString();
                        // Keys count from 0 on every call, so the dictionary passed in must not
                        // already hold those keys; Dictionary.Add throws on a duplicate key.
                        locationQtyInsufficient.Add(LocQtyInsfCount, invoicepart_qty);
                        LocQtyInsfCount++;
                    }
                }
            }
        }
        /// <summary>
        /// Returns true when the alerts table holds any row for the user. The name is upper-cased,
        /// padded to 128 characters with Str_Pad_Wrd, has its single quotes doubled for the SQL
        /// literal, and is compared against Ucase$(usrnme).
        /// </summary>
        public static bool UserHasProgramAlertsToDashboard(Database database, string userName)
        {
            bool userHasAlerts = false;
            string primeKeyFieldName = "recnum";
            string sqlStatement = "Select " + primeKeyFieldName + " From alerts Where Ucase$(usrnme) = '" + MBString.Str_Pad_Wrd(userName.ToUpper(), 128).Replace("'", "''") + " '";
            RowData resultRowData = MiddleMan_Extensions.ReadData(database, sqlStatement);
            List<string> fieldData = resultRowData.GetFieldData();
            if (fieldData.Count > 0)
            {
                userHasAlerts = true;
            }

            return userHasAlerts;
        }

        /// <summary>
        /// Delivery choice stored in prgalt.output: Dashboard is 0 and Email is 1. SendProgramAlert
        /// treats any value other than Dashboard as email.
        /// </summary>
        public enum AlertOutput
        {
            Dashboard,
            Email
        }
        /// <summary>
        /// Alert kinds numbered from 1. The integers are stored in prgalt.alttyp and pralem.alttyp
        /// and passed to the logging handler, so inserting or reordering members would change which
        /// stored rows match.
        /// </summary>
        public enum eProgramAlertTypes
        {
            PostDateMismatch = 1,
            PostNextYear,
            JobCostOverBudget,
            JobCostNoBudget,
            InvoiceNoPOSubcontract,
            InvoiceOverPO,
            InvoiceOverSubcontract,
            SRPartQty,
            InvtPartQty,
            POOverBudget,
            SubcontractOverBudget
        }

        /// <summary>
        /// Everything one posting reports about its alerts. As a value type, assignment and
        /// parameter passing copy its fields, but the Dictionary fields are references, so all
        /// copies share the same dictionaries until a field is reassigned. Start from
        /// InitializeAlert so that strings and lists are not null.
        /// </summary>
        public struct ProgramAlert
        {
            public decimal RecordNumber;
            public int TransactionSource;
            public string TransactionEnteredBy;
            /// <summary>
            /// Table name used to build the drill column; GetTableDescription describes it only
            /// when it is six characters long.
            /// </summary>
            public string DrillTable;
            public bool PostDateMismatch;
            public bool PostNextYear;
            public bool JobCostOverBudget;
            public bool JobCostNoBudget;
            public bool InvoiceNoPOSubcontract;
            public bool SRPartQty;
            public bool InvtPartQty;
            public bool POOverBudget;
            public bool SubcontractOverBudget;
            public int PostingYear;
            public int Period;
            /// <summary>
            /// Kept as display text; for transaction sources 18 and 97 it is also the dashboard row
            /// key.
            /// </summary>
            public string TransactionDate;
            /// <summary>
            /// Job of the payable invoice, compared with a subscriber's supervisor; only values
            /// above 0 are compared.
            /// </summary>
            public decimal APInvoiceJob;
            public decimal APInvoiceVendor;
            /// <summary>
            /// The keys only keep the entries apart; each value is a tab-separated detail line
            /// whose field order GetProgramAlertDetails depends on.
            /// </summary>
            public Dictionary<int, string> APInvoiceOverSubcontractList;
            public string APInvoiceOverPOInfo;
            public Dictionary<int, string> JobCostNoBudgetList;
            public Dictionary<int, string> JobCostOverBudgetList;
            public decimal POJob;
            public decimal SubcontractJob;
            public Dictionary<int, string> SRPartQtyPartList;
            public Dictionary<int, string> InvtPartQtyPartList;
            public Dictionary<int, string> POOverBudgetList;
            public Dictionary<int, string> SubcontractOverBudgetList;
        }
    }
}
