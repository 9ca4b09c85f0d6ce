/*
 * Prints a selected receivable statement into a temporary PDF through the export printer and
 * emails that PDF to the statement's addresses. If the settings ask for it, it also files a
 * read-only copy of the PDF as an attachment record, then deletes the temporary file.
 * SentEmailStatement drives the whole sequence: it builds the message with CreateStatementEmail
 * and hands it to SentEmail, which reports whether the user cancelled. Printing depends on shared
 * static state in GlobalValues and PrinterSetup, which must be set before Print runs. The
 * remaining classes hold statement, selection and batch-setting data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Drawing.Printing;

using ZalriRix.ReportManager;
using ZalriRix.PrintingUtilities;
using ZalriRix.DateUtilities;
using ZalriRix.MasterBuilder;
using ZalriRix.MasterBuilder.Forms.Main;
using ZalriRix.MasterBuilder.IO;
using NorveTor.SQL;
using NorveTor.DataAccess;
using ZalriRix.MasterBuilder.Forms.Common;
using PelraRo.Core;
using ZalriRix.StringUtilities;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.GlobalTypes;
using ZalriRix.MasterBuilder.ReportServices.Models;

namespace ZalriRix.MasterBuilder.Reporting.CodedReports
{
	public partial class ReceivableReports
	{
		/// <summary>
		/// creates a duplicate of the passed in statement with the info given with the multiple tables and emails it to its respected client
		/// </summary>
		private static bool SentEmailStatement(SelectedEmailStatement statementData, StatementSettings statementSettings, bool jobIsParent)
		{
			// Stays true unless the email step is cancelled; problems in the attachment step never
			// change it.
			bool sent = true;

			System.Drawing.Printing.PrintDocument printStatement = new System.Drawing.Printing.PrintDocument();
			printStatement.PrintController = new System.Drawing.Printing.StandardPrintController();
			printStatement.DefaultPageSettings.Landscape = PrinterSetup.Orientation == "L";
			// Page content comes from the shared PrintAllPages handler, so this document only
			// supplies orientation and the controller.
			printStatement.PrintPage += new PrintPageEventHandler(ReportManager.ReportUtilities.PrintAllPages);

			// Global report output state is reset here because the shared page handler reads these
			// statics rather than anything on this document.
			GlobalValues.IsPrinterOutput = true;
			GlobalValues.RptPgn = 0;
			string emailFile = string.Empty;

			//build a pdf file.
			emailFile = DocumentEmailer.BuildTempPDFFile(statementData.ReportName);
			// The export printer and PDF driver must both be set up with the temporary file path
			// before Print, so that the pages go into emailFile.
			PrinterSetup.SetExportPrinter(MBMainMenu.PDFPrinter);
			PrinterSetup.AmyuniDriversInitialize("PDF", GlobalValues.RptFnm, GlobalValues.RepTtl, emailFile);
			
			printStatement.Print();

			List<ClientDocumentEmailData> emails = new List<ClientDocumentEmailData>();

			//make a new email for the client to send the statement to.
			emails.Add(CreateStatementEmail(statementData.Name, emailFile, statementData, statementSettings));
			// The statement is emailed from the PDF written just above, so printing must finish
			// before the email is built. A cancelled send turns the stop light red and returns false; the
			// attachment step still runs.
			if (!SentEmail(emails))
			{
				PrintingStopLight.IsRed = true;
				sent = false;
			}

			// Any exception in this block is logged and swallowed. Commit is only reached after
			// both records are added and the file is copied and marked read-only.
			if (statementSettings.SaveReportAsAttachment)
			{
				//save the report in the client documents area.
				try
				{
					using (Connection db = DatabaseConnection.singleton.Database.CreateConnection())
					{
						using (Transaction transaction = db.BeginTransaction())
						{
							List<RecordDataInfo> attachmentInfo = new List<RecordDataInfo>();
							attachmentInfo.Add(new RecordDataInfo("tblnme", statementSettings.OwnerTable));
							attachmentInfo.Add(new RecordDataInfo("prntbl", statementSettings.ParentTable));

							// jobIsParent decides whether the attachment hangs off the job number
							// or the client number; tblrec and prnrec always get the same value.
							if (jobIsParent)
							{
								attachmentInfo.Add(new RecordDataInfo("tblrec", statementData.Job.ToString()));
								attachmentInfo.Add(new RecordDataInfo("prnrec", statementData.Job.ToString()));
							}
							else
							{
								attachmentInfo.Add(new RecordDataInfo("tblrec", statementData.Client.ToString()));
								attachmentInfo.Add(new RecordDataInfo("prnrec", statementData.Client.ToString()));
							}

							string retIdRef = string.Empty;
							// The returned recnum and the out retIdRef are both written into the
							// child attdtl record below, which ties it to this atchmt row.
							decimal recnum = MiddleMan.AddNewParentRecord(transaction, "atchmt", attachmentInfo, out retIdRef);

							string backOffPath = string.Empty;
							string ownerName = string.Empty;
							// The owner name is the table description of the first field property
							// whose table name matches OwnerTable; it becomes part of the target
							// folder path.
							ownerName = (from tableFields in MiddleMan.fieldProps where tableFields.Value.TblNme == statementSettings.OwnerTable select new { tblDsc = tableFields.Value.TblDsc }).FirstOrDefault().tblDsc;
							string targetPath = FileIO.BuildTargetPath(Path.GetFileName(emailFile), statementSettings.ParentTable, ownerName, true, out backOffPath);
							// A separate copy is kept because the temporary PDF is deleted once
							// this method finishes.
							File.Copy(emailFile, targetPath);
							File.SetAttributes(targetPath, FileAttributes.ReadOnly);

							List<RecordDataInfo> attchDtlInfo = new List<RecordDataInfo>();
							attchDtlInfo.Add(new RecordDataInfo("_idref", retIdRef));
							attchDtlInfo.Add(new RecordDataInfo("recnum", recnum.ToString()));
							attchDtlInfo.Add(new RecordDataInfo("target", targetPath));
							attchDtlInfo.Add(new RecordDataInfo("dscrpt", statementData.ReportName));
							attchDtlInfo.Add(new RecordDataInfo("attusr", GlobalConstants.CurUsr));
							attchDtlInfo.Add(new RecordDataInfo("attdte", MBDate.CurDte()));

							// The child record is added in the same transaction as its parent, so
							// both are committed together.
							MiddleMan.AddNewChildRecord(transaction, "attdtl", attchDtlInfo);

							transaction.Commit();
						}
					}
				}
				catch (Exception ex)
				{
					Sage.Diagnostics.Log.Exception(ex, "", "");
				}
			}

			// sent is false only when the email was cancelled or failed; an attachment failure
			// does not change it.

			FileIO.Fil_Kil_Fle(emailFile);

			return sent;
		}

		/// <summary>
		/// creates clientemaildata for a given statement
		/// </summary>
		private static ClientDocumentEmailData CreateStatementEmail(string clientName, string documentFilePath, SelectedEmailStatement documenteData, StatementSettings statementSettings)
		{
			ClientDocumentEmailData clientDocumentEmailData = new ClientDocumentEmailData();
			clientDocumentEmailData.Subject = documenteData.EmailSubject;
			clientDocumentEmailData.Message = documenteData.EmailMessage;
			clientDocumentEmailData.ClientName = clientName;
			clientDocumentEmailData.DocumentFile = documentFilePath;
			clientDocumentEmailData.Recipients = new List<string>();
			string emailTo = documenteData.EmailTo;
			// The loop relies on Str_Nxt_Stx shortening emailTo through its ref parameter on each
			// call; each piece is trimmed. An empty EmailTo gives an empty list, and EmailTo must
			// not be null because Length is read.
			while (emailTo.Length > 0)
			{
				clientDocumentEmailData.Recipients.Add(MBString.Str_Nxt_Stx(ref emailTo, ";").Trim());
			}

			clientDocumentEmailData.CCRecipients = new List<string>();
			string emailCC = documenteData.EmailCC;
			while (emailCC.Length > 0)
			{
				// CC addresses are split the same way as the To list, and so are BCC addresses
				// below.
				clientDocumentEmailData.CCRecipients.Add(MBString.Str_Nxt_Stx(ref emailCC, ";").Trim());
			}

			clientDocumentEmailData.BCCRecipients = new List<string>();
			string emailBCC = documenteData.EmailBCC;
			while (emailBCC.Length > 0)
			{
				clientDocumentEmailData.BCCRecipients.Add(MBString.Str_Nxt_Stx(ref emailBCC, ";").Trim());
			}

			// Left empty because the statement PDF travels in DocumentFile, not in this list.
			clientDocumentEmailData.AttachementFiles = new List<string>();
			clientDocumentEmailData.RequestReadReceipt = statementSettings.SendReadReceipt;
			
			// EmailPriority 1 gives High and 2 gives Normal; any other value, such as 0 or 3,
			// falls to Low.
			switch (statementSettings.EmailPriority)
			{
				case 1:
					clientDocumentEmailData.Priority = System.Net.Mail.MailPriority.High;
					break;
				case 2:
					clientDocumentEmailData.Priority = System.Net.Mail.MailPriority.Normal;
					break;
				default:
					clientDocumentEmailData.Priority = System.Net.Mail.MailPriority.Low;
					break;
			}
			return clientDocumentEmailData;
		}

		/// <summary>
		/// sent an email using a list of client document email data
		/// </summary>
		private static bool SentEmail(List<ClientDocumentEmailData> emails)
		{
			bool canceled = false;
			// The form is shown TopMost so it stays above the print windows while SendEmail runs
			// on the list.
			EmailClientDocument form = new EmailClientDocument();
			form.isDocumentEmail = true;
			form.TopMost = true;
			form.Show();
			form.SendEmail(ref emails);
			// isCancel is read before Dispose; the method returns true whenever the form was not
			// cancelled.
			canceled = form.isCancel;
			form.Dispose();
			return !canceled;
		}

		/// <summary>
		/// These statics belong to the shared partial class, so every caller sees the same values.
		/// </summary>
		public static string EmailSubject = string.Empty;
		public static string EmailMessage = string.Empty;

		public static string StatementReportFileName = string.Empty;

		public static int FinPrd = 0;
		public static int FinYear = 0;
		public static string StmDte = string.Empty;
		public static string StatementName = string.Empty;

		/// <summary>
		/// Members are numbered from 1, so a default value of 0 matches none of them.
		/// </summary>
		public enum StatementReport
		{
			Report21 = 1,
			Report22 = 2,
			Report23 = 3,
			Report24 = 4,
		}

		/// <summary>
		/// A static list, so its contents last across calls until something clears it.
		/// </summary>
		public static List<StatementDocumentData> AvailableEmailStatements = new List<StatementDocumentData>();

	}

	/// <summary>
	/// Plain holder pairing a job or client number with a name and one email address.
	/// </summary>
	public class StatementData
	{
		public decimal JobNumber
		{
			get;
			set;
		}

		public string Name
		{
			get;
			set;
		}

		public string Email
		{
			get;
			set;
		}

		public decimal ClientNumber
		{
			get;
			set;
		}
	
	}

	/// <summary>
	/// One statement row with its amounts, dates and addresses, as kept in
	/// AvailableEmailStatements.
	/// </summary>
	public class StatementDocumentData
	{
		public decimal JobNumber
		{
			get;
			set;
		}

		public string JobName
		{
			get;
			set;
		}

		public string Email
		{
			get;
			set;
		}

		public decimal ClientNumber
		{
			get;
			set;
		}

		public string ClientName
		{
			get;
			set;
		}

		public decimal AmountDue
		{
			get;
			set;
		}

		public decimal FinanceCharge
		{
			get;
			set;
		}

		public string LastStatementDate
		{
			get;
			set;
		}

		public string EmailDate
		{
			get;
			set;
		}

		public string PrintDate
		{
			get;
			set;
		}

		public string EmailFrom
		{
			get;
			set;
		}

		public string EmailTo
		{
			get;
			set;
		}
	}

	/// <summary>
	/// this class represents a job or client statement waiting for an email event to start
	/// </summary>
	public class SelectedEmailStatement
	{
		/// <summary>
		/// SentEmailStatement uses Job or Client here as the attachment key, depending on its
		/// jobIsParent argument.
		/// </summary>
		public string Name
		{
			get;
			set;
		}

		public decimal Job
		{
			get;
			set;
		}

		public decimal Client
		{
			get;
			set;
		}

		/// <summary>
		/// A single string that may hold several addresses separated by semicolons, split in
		/// CreateStatementEmail; EmailCC and EmailBCC below work the same way.
		/// </summary>
		public string EmailTo
		{
			get;
			set;
		}

		public string EmailCC
		{
			get;
			set;
		}

		public string EmailBCC
		{
			get;
			set;
		}

		public string EmailSubject
		{
			get;
			set;
		}

		public string EmailMessage
		{
			get;
			set;
		}

		public string ReportName
		{
			get;
			set;
		}
	}

	/// <summary>
	/// this class represents the settings for a statements batch print and email
	/// </summary>
	public class StatementSettings
	{
		public bool SendReadReceipt
		{
			get;
			set;
		}

		/// <summary>
		/// Mapped to a MailPriority in CreateStatementEmail.
		/// </summary>
		public int EmailPriority
		{
			get;
			set;
		}

		/// <summary>
		/// Written as prntbl on the attachment record and also passed to BuildTargetPath when the
		/// copy's path is built.
		/// </summary>
		public string ParentTable
		{
			get;
			set;
		}

		/// <summary>
		/// Written as tblnme and used to look up the owner description that goes into the
		/// attachment path.
		/// </summary>
		public string OwnerTable
		{
			get;
			set;
		}

		public bool SaveReportAsAttachment
		{
			get;
			set;
		}

		public string ReportData
		{
			get;
			set;
		}
	}
}
