/*
 * Holds, in static fields, one report's distribution choices as they pass from the dialogs that
 * set them to the printing code that reads them. There is only one set for the whole program, so
 * each report's choices overwrite the last until ClearAllReportDistributionValues resets every
 * field. String setters turn null into an empty string and list setters turn null into a new empty
 * list. The starting values and the reset are non-null too, so no getter ever returns null.
 */
using System.Collections.Generic;
using System.Net.Mail;
using AttachmentFile = ZalriRix.MasterBuilder.UIManagement.AttachmentFile;

namespace ZalriRix.MasterBuilder.Reporting
{
	/// <summary>
	/// What the distribution and e-mail dialogs chose for the report being sent: the list type
	/// ("E" e-mail, otherwise fax), the address lists, subject, body, options and attachments.
	/// The dialogs set it, report printing and publishing read it, and
	/// ClearAllReportDistributionValues starts it over for the next report.
	/// </summary>
	internal static class DistributionListManager
	{
		/// <summary>
		/// Only the exact, case-sensitive value "E" makes IsEmailDistribution true. Any other
		/// value, including the empty reset value, counts as fax.
		/// </summary>
		private static string _distributionListType = string.Empty;
		private static string _emailList = string.Empty;
		private static string _faxList = string.Empty;
		/// <summary>
		/// The list setters store the caller's list itself and the getters hand it back, so changes
		/// made through either reference change what the next reader sees.
		/// </summary>
		private static List<string> _emailRecipients = new List<string>();
		private static string _subject = string.Empty;
		private static string _body = string.Empty;
		private static string _reportAttachmentFileName = string.Empty;
		private static List<AttachmentFile> _attachmentList = new List<AttachmentFile>();
		/// <summary>
		/// Normal is both the starting value and the value the reset restores.
		/// </summary>
		private static MailPriority _importance = MailPriority.Normal;
		private static bool _requestReceipt;
		private static bool _sendCopyToInbox;
		private static bool _isEmailingForm;
		private static bool _isEmailingFormWithOutlook;
		private static bool _distributionCancel;
		private static bool _emailUpdated;
		private static bool _faxUpdated;
		// Lists built for scheduled reports; nothing in this program builds one, so it stays false.
		private static bool _buildForSchedule;

		/// <summary>
		/// Fresh list objects are assigned instead of clearing the old ones. A caller still holding
		/// a list from the previous report keeps its contents, and that list no longer affects this
		/// state. _buildForSchedule is the one field this reset leaves untouched.
		/// </summary>
		public static void ClearAllReportDistributionValues()
		{
			_distributionListType = string.Empty;
			_emailList = string.Empty;
			_faxList = string.Empty;
			_emailRecipients = new List<string>();
			_subject = string.Empty;
			_body = string.Empty;
			_reportAttachmentFileName = string.Empty;
			_attachmentList = new List<AttachmentFile>();
			_importance = MailPriority.Normal;
			_requestReceipt = false;
			_sendCopyToInbox = false;
			_isEmailingForm = false;
			_isEmailingFormWithOutlook = false;
			_distributionCancel = false;
			_emailUpdated = false;
			_faxUpdated = false;
		}

		/// <summary>
		/// A null list type is stored as empty, so it reads as fax and not as e-mail.
		/// </summary>
		public static void SetDistributionListType(string listType) { _distributionListType = listType ?? string.Empty; }
		public static bool IsEmailDistribution() { return _distributionListType == "E"; }
		public static bool IsBuildForSchedule() { return _buildForSchedule; }

		public static void SetEmailList(string emailList) { _emailList = emailList ?? string.Empty; }
		public static string GetEmailList() { return _emailList; }
		public static void SetFaxList(string faxList) { _faxList = faxList ?? string.Empty; }
		public static string GetFaxList() { return _faxList; }
		/// <summary>
		/// A null recipient list becomes a new empty list, so callers can enumerate the result
		/// without a null check.
		/// </summary>
		public static void SetEmailRecipients(List<string> recipients) { _emailRecipients = recipients ?? new List<string>(); }
		public static List<string> GetEmailRecipients() { return _emailRecipients; }

		public static void SetSubject(string subject) { _subject = subject ?? string.Empty; }
		public static string GetSubject() { return _subject; }
		public static void SetBody(string body) { _body = body ?? string.Empty; }
		public static string GetBody() { return _body; }
		public static void SetReportAttachmentFileName(string fileName) { _reportAttachmentFileName = fileName ?? string.Empty; }
		public static string GetReportAttachmentFileName() { return _reportAttachmentFileName; }
		public static void SetAttachmentList(List<AttachmentFile> attachments) { _attachmentList = attachments ?? new List<AttachmentFile>(); }
		public static List<AttachmentFile> GetAttachmentList() { return _attachmentList; }

		public static void SetImportance(MailPriority importance) { _importance = importance; }
		public static MailPriority GetImportance() { return _importance; }
		public static void SetRequestReceipt(bool requestReceipt) { _requestReceipt = requestReceipt; }
		public static bool IsRequestReceipt() { return _requestReceipt; }
		public static void SetSendCopyToInbox(bool sendCopy) { _sendCopyToInbox = sendCopy; }
		public static bool IsSendCopyToInbox() { return _sendCopyToInbox; }

		public static void SetIsEmailingForm(bool isEmailingForm) { _isEmailingForm = isEmailingForm; }
		public static bool IsEmailingForm() { return _isEmailingForm; }
		public static void SetIsEmailingFormWithOutlook(bool withOutlook) { _isEmailingFormWithOutlook = withOutlook; }
		public static bool IsEmailingFormWithOutlook() { return _isEmailingFormWithOutlook; }

		/// <summary>
		/// The cancel flag is cleared only by the full reset, so a cancelled distribution stays
		/// cancelled until the next report starts over.
		/// </summary>
		public static void SetDistributionCancel(bool cancel) { _distributionCancel = cancel; }
		public static bool IsDistributionCancel() { return _distributionCancel; }
		public static void SetEmailUpdated(bool updated) { _emailUpdated = updated; }
		public static void SetFaxUpdated(bool updated) { _faxUpdated = updated; }
	}
}
