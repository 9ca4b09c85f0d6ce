using System.Collections.Generic;

namespace ZalriRix.MasterBuilder.Reporting
{
    /// <summary>
    /// The mail settings for one document chosen in an e-mail documents screen (client documents,
    /// lien waivers, purchase orders and subcontracts, reminders, time and materials invoices), as
    /// SelectedProgressBillingDocumentData holds them for progress billings: the keys of the
    /// document, recipients, subject, message, report and the attachment records. ParentRecord is
    /// the record the sent mail is filed under.
    /// </summary>
    public class SelectedDocumentData
    {
        public decimal ReferenceRecord { get; set; }
        public string EmailTo { get; set; }
        public string EmailCC { get; set; }
        public string EmailBCC { get; set; }
        public string EmailSubject { get; set; }
        public string EmailMessage { get; set; }
        public string ReportName { get; set; }
        public List<decimal> AttachmentRecordNumbers { get; set; }
        public decimal ParentRecord { get; set; }
        public string EmailSentDate { get; set; }
        public string PrintDate { get; set; }
    }

    public class SelectedLienWaiverDocumentData : SelectedDocumentData
    {
        public decimal JobNumber { get; set; }
        public decimal VendorNumber { get; set; }
    }

    public class SelectedPOSubcontractDocumentData : SelectedDocumentData
    {
        public decimal JobNumber { get; set; }
        public decimal VendorNumber { get; set; }
        public string POSubcontractNumber { get; set; }
    }

    public class SelectedReminderDocumentData : SelectedDocumentData
    {
        public decimal JobNumber { get; set; }
        public decimal ClientNumber { get; set; }
    }

    public class SelectedTimeAndMaterialsDocumentData : SelectedDocumentData
    {
        public decimal JobNumber { get; set; }
        public decimal ClientNumber { get; set; }
        public string InvoiceNumber { get; set; }
    }
}
