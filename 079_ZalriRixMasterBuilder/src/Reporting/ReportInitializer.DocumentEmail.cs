/*
 * Builds the data lists behind bulk e-mailing of receivable, service, billing, lien waiver and
 * purchasing documents, and sends a finished report to the matching e-mail dialog.
 * RunDocumentEmailReport is the entry point. It reads the report's file-name prefix and the
 * current report SQL, picks one Get…DocumentsData query method, and shows a modal dialog with the
 * rows and the report lines. When e-mail output is off, or the query returns no rows, it calls
 * StandardReports.Rpt00020000 with the same lines instead. After any dialog closes, the method
 * clears the row list and sets PrintingStopLight.IsRed.
 */
using System.Collections.Generic;
using NorveTor.SQL;
using ZalriRix.DataAccess;
using System;
using System.Windows.Forms;
using System.Data;
using ZalriRix.ReportManager;
using ZalriRix.DateUtilities;
using ZalriRix.DrillDown;
using ZalriRix.PrintingUtilities;
using System.Linq;
using ZalriRix.MasterBuilder.Forms.Common;
using Microsoft.Win32;
using ZalriRix.MasterBuilder.Reporting.CodedReports;


namespace ZalriRix.MasterBuilder.Reporting
{
	public partial class ReportInitializer : IDisposable
    {
        /// <summary>
        /// Values match the Windows shell ASSOCF flags, so members can be OR-ed together.
        /// Init_ByExeName and Open_ByExeName share 0x2, so either name sets the same bit.
        /// </summary>
        [Flags]
        private enum AssocF
        {
            Init_NoRemapCLSID = 0x1,
            Init_ByExeName = 0x2,
            Open_ByExeName = 0x2,
            Init_DefaultToStar = 0x4,
            Init_DefaultToFolder = 0x8,
            NoUserSettings = 0x10,
            NoTruncate = 0x20,
            Verify = 0x40,
            RemapRunDll = 0x80,
            NoFixUps = 0x100,
            IgnoreBaseClass = 0x200
        }

        /// <summary>
        /// Only Command has an explicit value (1). The rest count up from it, so Executable is 2,
        /// FriendlyDocName is 3, and DDETopic is 10.
        /// </summary>
        private enum AssocStr
        {
            Command = 0x1,
            Executable,
            FriendlyDocName,
            FriendlyAppName,
            NoOpen,
            ShellNewValue,
            DDECommand,
            DDEIfExec,
            DDEApplication,
            DDETopic
        }

		/// <summary>
		/// Holds 101 slots, indexes 0 through 100. RunDocumentEmailReport takes its own ReportLines
		/// parameter, which hides this field inside that method.
		/// </summary>
		public string[] ReportLines = new string[101];

		ZalriRix.ReportManager.ReportObjects ReptObjt = new ZalriRix.ReportManager.ReportObjects();

        List<ZalriRix.ReportManager.PageObject> rptPageObjects = new List<ZalriRix.ReportManager.PageObject>();

        public string _pathSilentPDF = string.Empty;

        /// <summary>
        /// Starts as a new, empty DocumentSettings instance for each ReportInitializer.
        /// </summary>
        public DocumentSettings DocumentSettingForEmail = new DocumentSettings();
		
		/// <summary>
		/// Returns null for any StatementReport value other than the four handled cases, so callers
		/// must check for null before using the list.
		/// </summary>
		public List<CodedReports.StatementDocumentData> GetEmailStatementDocumentData(Connection connection, ReceivableReports.StatementReport statementReport)
        {
            List<CodedReports.StatementDocumentData> AvailableDocumentsData = null;

            switch (statementReport)
            {
                // Job statements are ordered by JobName. The other three statement kinds are
                // ordered by ClientName.
                case ReceivableReports.StatementReport.Report21:
                    AvailableDocumentsData = ReceivableReports.GetJobStatementDocumentData(connection)
                        .OrderBy(x => x.JobName).ToList();
                    break;
                case ReceivableReports.StatementReport.Report22:
                    AvailableDocumentsData = ReceivableReports.GetClientStatementDocumentData(connection)
                        .OrderBy(x => x.ClientName).ToList();
                    break;
                case ReceivableReports.StatementReport.Report23:
                    AvailableDocumentsData = ReceivableReports.GetJobClientStatementDocumentData(connection)
                        .OrderBy(x => x.ClientName).ToList();             
                    break;
                case ReceivableReports.StatementReport.Report24:
                    AvailableDocumentsData = ReceivableReports.GetCombinedStatementDocumentData(connection)
                        .OrderBy(x => x.ClientName).ToList();
                    break;
            }

            return AvailableDocumentsData;
        }

		/// <summary>
		/// Returns null when the table list lacks the tables a branch needs, so a report whose SQL
		/// does not join those tables yields no e-mail rows. RptWhr is passed through unchanged to
		/// the DocumentEmailer query.
		/// </summary>
		public List<DocumentData> GetEmailDocumentsData(Connection connection, bool isService, string queryTables, string RptWhr)
        {
			List<DocumentData> AvailableDocumentsData = null;

            if (isService)
            {
                // The table checks lower-case queryTables and look for substrings, so the match
                // ignores case and table order. For example, "SrvInv, RecCln" passes the service
                // test.
                if (queryTables.ToLower().Contains("reccln") && queryTables.ToLower().Contains("srvinv"))
                    AvailableDocumentsData = DocumentEmailer.GetSRInvoiceData(connection, queryTables, RptWhr).OrderBy(x => x.ClientName).ToList();
            }
            else
            {
                // The non-service branch needs all three tables. If any one is missing, the result
                // stays null.
                if (queryTables.ToLower().Contains("actrec") && queryTables.ToLower().Contains("reccln") && queryTables.ToLower().Contains("acrinv"))
                    AvailableDocumentsData = DocumentEmailer.GetARInvoiceData(connection, queryTables, RptWhr).OrderBy(x => x.ClientName).ToList();
            }


            return AvailableDocumentsData;
        }

        /// <summary>
        /// Uses the same table tests as GetEmailDocumentsData but calls the reminder queries, and
        /// orders rows by JobName instead of ClientName.
        /// </summary>
        public List<ReminderDocumentData> GetReminderDocumentsData(Connection connection, bool isService, string queryTables, string RptWhr)
        {
            List<ReminderDocumentData> AvailableReminderDocumentsData = null;

            if (isService)
            {
                if (queryTables.ToLower().Contains("reccln") && queryTables.ToLower().Contains("srvinv"))
                    AvailableReminderDocumentsData = DocumentEmailer.GetSRReminderData(connection, queryTables, RptWhr).OrderBy(x => x.JobName).ToList();
            }
            else
            {
                if (queryTables.ToLower().Contains("actrec") && queryTables.ToLower().Contains("reccln") && queryTables.ToLower().Contains("acrinv"))
                    AvailableReminderDocumentsData = DocumentEmailer.GetARReminderData(connection, queryTables, RptWhr).OrderBy(x => x.JobName).ToList();
            }


            return AvailableReminderDocumentsData;
        }

        public List<TimeAndMaterialsDocumentData> GetTimeAndMaterialsDocumentsData(Connection connection, string queryTables, string RptWhr)
        {
            List<TimeAndMaterialsDocumentData> AvailableTimeAndMaterialsDocumentsData = null;

            // Only actrec is required here. Without it the method returns null.
            if (queryTables.ToLower().Contains("actrec"))
                AvailableTimeAndMaterialsDocumentsData = DocumentEmailer.GetTimeAndMaterialsData(connection, queryTables, RptWhr).OrderBy(x => x.JobName).ToList();

            return AvailableTimeAndMaterialsDocumentsData;
        }

        public List<ProgressBillingDocumentData> GetProgressBillingDocumentsData(Connection connection, string queryTables, string RptWhr)
        {
            List<ProgressBillingDocumentData> AvailableProgressBillingDocumentsData = null;

            // Rows are not sorted here. RunDocumentEmailReport sorts them by job and then by
            // descending application number before handing them to the dialog.
            if (queryTables.ToLower().Contains("actrec") && queryTables.ToLower().Contains("aiafrm"))
                AvailableProgressBillingDocumentsData = DocumentEmailer.GetProgressBillingData(connection, queryTables, RptWhr);

            return AvailableProgressBillingDocumentsData;
        }

        public List<LienWaiverDocumentData> GetLienWaiversDocumentsData(Connection connection, string queryTables, string RptWhr)
        {
            // Does no table check and always runs the query. Rows are ordered by Name.
            return DocumentEmailer.GetLienWaiverData(connection, queryTables, RptWhr).OrderBy(x => x.Name).ToList();
        }

        public List<POSubcontractDocumentData> GetPOSubcontractDocumentsData(Connection connection, bool isSubcontract, string queryTables, string RptWhr)
        {
            
            // isSubcontract is passed to the query so one method serves both purchase orders and
            // subcontracts. Rows are ordered by Name.
            return DocumentEmailer.GetPOSubcontractData(connection, isSubcontract, queryTables, RptWhr).OrderBy(x => x.Name).ToList();
        }

        /// <summary>
        /// Tests run in a fixed order and the first match returns: lien waiver, then (for
        /// non-progress-billing files) time and materials, progress billing register, PO or
        /// subcontract, and general invoices. Progress billing files go to the reminder dialog.
        /// Every path ends in exactly one dialog or one StandardReports.Rpt00020000 call.
        /// </summary>
        private void RunDocumentEmailReport(Connection connection, string[] ReportLines, ReportInitializer reportInitializer, DrillDown.Controller drillDownController, string rpfFileName)
        {
            // Reset before any branch runs so a value left from an earlier run does not carry into
            // this one.
            DocumentEmailer.NameOnInvoice = string.Empty;

            if (GlobalValues.IsEmailOutput)
            {
                // The service flag comes only from the file-name prefix. It affects the general
                // invoice and reminder paths, where it selects the service tables.
                var isService =  rpfFileName.StartsWith("11");

                string queryInfo = string.Empty;
                string queryTables = string.Empty;
                string queryStatement = string.Empty;
                string queryOrder = string.Empty;
                // Splits GlobalValues.RptSql into four parts. Only queryTables and queryStatement
                // are used below: the table list drives the table checks, and the statement is
                // passed as RptWhr.
                JobSecurity.GetSQLParts(GlobalValues.RptSql, out queryInfo, out queryTables, out queryStatement, out queryOrder);

                bool IsProgressBilling = false;
                // A file starting with "110111" also starts with "11", so it is both progress
                // billing and service. It reaches the reminder block with reccln as owner and
                // parent table.
                if (rpfFileName.StartsWith("030109") || rpfFileName.StartsWith("110111"))
                    IsProgressBilling = true;

                bool isLienWaiver = false;
                if (rpfFileName.StartsWith("040303"))
                    isLienWaiver = true;


                // Checked before IsProgressBilling, so the lien waiver path wins whenever its
                // prefix matches.
                if (isLienWaiver)
                {
                    var AvailableLienWaiverDocumentsData = GetLienWaiversDocumentsData(connection, queryTables, queryStatement);

                    // A null or empty result skips the dialog and falls back to the standard
                    // report output.
                    if (AvailableLienWaiverDocumentsData != null && AvailableLienWaiverDocumentsData.Count > 0)
                    {
                        // The using block disposes the dialog as soon as ShowDialog returns,
                        // before the list is cleared.
                        using (EmailLienWaiverDocuments dialog = new EmailLienWaiverDocuments())
                        {
                            dialog.reportIntializer = reportInitializer;
                            dialog.AvailableLienWaiverDocumentsData = AvailableLienWaiverDocumentsData;
                            dialog.ReportDocumentLines = ReportLines;
                            dialog.OwnerTableName = "actrec";
                            dialog.ParentTableName = "actrec";

                            dialog.ShowDialog();
                        }

                        // The dialog was given this same list object, so clearing it also empties
                        // the list the disposed dialog held.
                        AvailableLienWaiverDocumentsData.Clear();

                        // Set only on paths where an e-mail dialog was shown. Fallback paths leave
                        // it unchanged.
                        PrintingStopLight.IsRed = true;
                    }
                    else
                    {
                        StandardReports.Rpt00020000(ReportLines, drillDownController);
                    }

                    return;

                } // end if (lienWaiver)

                if (!IsProgressBilling)
                {
                    // These flags are evaluated only for non-progress-billing files. The prefixes
                    // do not overlap, so at most one of them is true.
                    bool isTimeAndMaterials = false;
                    if (rpfFileName.StartsWith("031003"))
                        isTimeAndMaterials = true;

                    bool isProgressBillingRegister = false;
                    if (rpfFileName.StartsWith("0307"))
                        isProgressBillingRegister = true;

                    bool isPO = false;
                    if (rpfFileName.StartsWith("060601"))
                        isPO = true;

                    bool isSubcontract = false;
                    if (rpfFileName.StartsWith("060702"))
                        isSubcontract = true;


                    if (isTimeAndMaterials)
                    {
                        // Same pattern as the lien waiver branch: query, show the dialog if there
                        // are rows, clear the list, set the stop light, or fall back when there
                        // are none.
                        var AvailableTimeAndMaterialsDocumentsData = GetTimeAndMaterialsDocumentsData(connection, queryTables, queryStatement);

                        if (AvailableTimeAndMaterialsDocumentsData != null && AvailableTimeAndMaterialsDocumentsData.Count > 0)
                        {
                            using (EmailTimeAndMaterialsDocuments dialog = new EmailTimeAndMaterialsDocuments())
                            {
                                dialog.reportIntializer = reportInitializer;
                                dialog.AvailableTimeAndMaterialsDocumentsData = AvailableTimeAndMaterialsDocumentsData;
                                dialog.ReportDocumentLines = ReportLines;
                                // Owner and parent are both actrec here, matching the single table
                                // this query requires.
                                dialog.OwnerTableName = "actrec";
                                dialog.ParentTableName = "actrec";

                                dialog.ShowDialog();
                            }

                            AvailableTimeAndMaterialsDocumentsData.Clear();

                            PrintingStopLight.IsRed = true;
                        }
                        else
                        {
                            StandardReports.Rpt00020000(ReportLines, drillDownController);
                        }

                        return;

                    } // end if (isTimeAndMaterials)


                    if (isProgressBillingRegister)
                    {
                        // The progress billing register uses aiafrm as owner under actrec,
                        // matching the two tables GetProgressBillingDocumentsData checks for.
                        var AvailableProgressBillingDocumentsData = GetProgressBillingDocumentsData(connection, queryTables, queryStatement);

                        if (AvailableProgressBillingDocumentsData != null && AvailableProgressBillingDocumentsData.Count > 0)
                        {
                            using (EmailProgressBillingDocuments dialog = new EmailProgressBillingDocuments())
                            {
                                dialog.reportIntializer = reportInitializer;
                                // ToList builds a new list, so the dialog receives a sorted copy.
                                // Rows are grouped by JobName with the highest ApplicationNumber
                                // first; for example, applications 3, 2 and 1 of one job appear in
                                // that order.
                                dialog.AvailableProgressBillingDocumentsData = AvailableProgressBillingDocumentsData.OrderBy(x => x.JobName).ThenByDescending( x => x.ApplicationNumber).ToList();
                                dialog.ReportDocumentLines = ReportLines;
                                dialog.OwnerTableName = "aiafrm";
                                dialog.ParentTableName = "actrec";

                                dialog.ShowDialog();
                            }
							 
                            // Clears the unsorted original. The sorted copy given to the dialog is
                            // a separate list and is not cleared by this call.
                            AvailableProgressBillingDocumentsData.Clear();
							
                            PrintingStopLight.IsRed = true;
                        }
                        else
                        {
                            StandardReports.Rpt00020000(ReportLines, drillDownController);
                        }

                        return;

                    } // end if (isProgressBillingRegister)


                    // One branch serves both document kinds. isSubcontract picks the query
                    // variant, the dialog mode and the owner table.
                    if (isPO || isSubcontract)
                    {
                        var AvailablePOSubcontractDocumentsData = GetPOSubcontractDocumentsData(connection, isSubcontract, queryTables, queryStatement);

                        if (AvailablePOSubcontractDocumentsData != null && AvailablePOSubcontractDocumentsData.Count > 0)
                        {
                            using (EmailPOSubcontractDocuments dialog = new EmailPOSubcontractDocuments())
                            {
                                dialog.reportIntializer = reportInitializer;
                                dialog.AvailablePOSubcontractDocumentsData = AvailablePOSubcontractDocumentsData;
                                dialog.ReportDocumentLines = ReportLines;
                                dialog.IsSubcontract = isSubcontract;
                                // Subcontracts use subcon and purchase orders use pchord as owner.
                                // The parent is actrec in both cases.
                                if (isSubcontract)
                                    dialog.OwnerTableName = "subcon";
                                else
                                    dialog.OwnerTableName = "pchord";
                                dialog.ParentTableName = "actrec";

                                dialog.ShowDialog();
                            }

                            AvailablePOSubcontractDocumentsData.Clear();

                            PrintingStopLight.IsRed = true;
                        }
                        else
                        {
                            StandardReports.Rpt00020000(ReportLines, drillDownController);
                        }

                        return;

                    } // end if (isPO || isSubcontract)


                    // all other invoicing reports
                    {
                        // This catch-all runs for any non-progress-billing file not matched above.
                        // It returns null unless the report SQL joins the tables required for the
                        // service or non-service case.
                        var AvailableDocumentsData = GetEmailDocumentsData(connection, isService, queryTables, queryStatement);

                        if (AvailableDocumentsData != null && AvailableDocumentsData.Count > 0)
                        {
                            using (EmailClientDocumentBulk dialog = new EmailClientDocumentBulk())
                            {
                                dialog.reportIntializer = reportInitializer;
                                dialog.AvailableDocumentsData = AvailableDocumentsData;
                                dialog.ReportDocumentLines = ReportLines;
                                dialog.IsService = isService;
                                // Service invoices sit under srvinv and reccln; other invoices sit
                                // under acrinv and actrec. These match the tables
                                // GetEmailDocumentsData requires.
                                if (isService)
                                {
                                    dialog.OwnerTableName = "srvinv";
                                    dialog.ParentTableName = "reccln";
                                }
                                else
                                {
                                    dialog.OwnerTableName = "acrinv";
                                    dialog.ParentTableName = "actrec";
                                }

                                dialog.ShowDialog();
                            }

                            AvailableDocumentsData.Clear();

                            PrintingStopLight.IsRed = true;
                        }
                        else
                        {
                            StandardReports.Rpt00020000(ReportLines, drillDownController);
                        }

						// Returning here keeps non-progress-billing files out of the reminder
						// block that follows.
						return;

					} // end if all other invoicing reports


				} // end if !IsProgressBilling

                // Progress Billing
                {
                    // Reached only when IsProgressBilling is true, because every
                    // non-progress-billing path above returns first.
                    var AvailableReminderDocumentsData = GetReminderDocumentsData(connection, isService, queryTables, queryStatement);

                    if (AvailableReminderDocumentsData != null && AvailableReminderDocumentsData.Count > 0)
                    {
                        using (EmailReminderDocuments dialog = new EmailReminderDocuments())
                        {
                            dialog.reportIntializer = reportInitializer;
                            dialog.AvailableReminderDocumentsData = AvailableReminderDocumentsData;
                            dialog.ReportDocumentLines = ReportLines;
                            dialog.IsService = isService;
                            // For reminders, the owner and parent tables are the same table:
                            // reccln for service and actrec otherwise.
                            if (isService)
                            {
                                dialog.OwnerTableName = "reccln";
                                dialog.ParentTableName = "reccln";
                            }
                            else
                            {
                                dialog.OwnerTableName = "actrec";
                                dialog.ParentTableName = "actrec";
                            }

                            dialog.ShowDialog();
                        }

                        AvailableReminderDocumentsData.Clear();

                        PrintingStopLight.IsRed = true;
                    }
                    else
                    {
                        // Also runs when the table test inside GetReminderDocumentsData fails and
                        // the method returns null.
                        StandardReports.Rpt00020000(ReportLines, drillDownController);
                    }

                    return;

                }  // end Progress Billing


            } // end if (GlobalValues.IsEmailOutput)
            else
            {
                 // Without e-mail output no SQL is parsed and no query runs; the report lines go
                 // straight to the standard output.
                 StandardReports.Rpt00020000(ReportLines, drillDownController);
            }
        }
        
        /// <summary>
        /// Does nothing. No field in this part of the class is released when the initializer is
        /// disposed.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
