/*
 * Declares plain data classes with no methods, constructors or checks. Every member is a public
 * auto-property, so unset values take the type default: null for strings and the list, zero for
 * decimals and ints, false for bools. Job, client and vendor numbers are decimals, while every
 * date-like field is a string, so nothing here parses or checks a date format. The job, client and
 * email fields are repeated in each class rather than inherited, so changing one class leaves the
 * others as they are.
 */
using System.Collections.Generic;

namespace ZalriRix.MasterBuilder.Reporting
{
    #region DataExchangeObjects
    public class DocumentData
    {
        /// <summary>
        /// Decimal record key that defaults to zero, so a zero here cannot be told apart from a
        /// value that was never assigned.
        /// </summary>
        public decimal ReferenceRecord { get; set; }
        public string InvoiceNumber { get; set; }
        public string OrderNumber { get; set; }
        public decimal JobNumber { get; set; }
        public string JobName { get; set; }
        public decimal ClientNumber { get; set; }
        public string ClientName { get; set; }
        public string Email { get; set; }
        public decimal Amount { get; set; }
        public string EmailSentDate { get; set; }
        public string PrintDate { get; set; }
        public string SentFrom { get; set; }
        public string SentTo { get; set; }
        /// <summary>
        /// Plain int status with zero as its default; the class gives no meaning to any particular
        /// value.
        /// </summary>
        public int ReferenceRecordStatus { get; set; }
    }

    public class TimeAndMaterialsDocumentData
    {
        public decimal JobNumber { get; set; }
        public string JobName { get; set; }
        public string ClientName { get; set; }
        public string Email { get; set; }
        public decimal ClientNumber { get; set; }
        public string InvoiceNumber { get; set; }
        /// <summary>
        /// The date is kept as text, so sorting or comparing these values follows string order
        /// rather than calendar order.
        /// </summary>
        public string InvoiceDate { get; set; }
        public decimal InvoiceTotal { get; set; }
        public string EmailDate { get; set; }
        public string PrintDate { get; set; }
        public string EmailFrom { get; set; }
        public string EmailTo { get; set; }
    }

    public class ProgressBillingDocumentData
    {
        public decimal ReferenceRecord { get; set; }
        public decimal JobNumber { get; set; }
        public decimal PhaseNumber { get; set; }
        public string JobName { get; set; }
        public string PhaseName { get; set; }
        public string ClientName { get; set; }
        public string Email { get; set; }
        public decimal ClientNumber { get; set; }
        /// <summary>
        /// An int here, while job, phase and client numbers in the same class are decimals.
        /// </summary>
        public int ApplicationNumber { get; set; }
        public string BillingDate { get; set; }
        public decimal CurrentPaymentDue { get; set; }
        public string EmailDate { get; set; }
        public string PrintDate { get; set; }
        public string EmailFrom { get; set; }
        public string EmailTo { get; set; }
    }

    public class SelectedProgressBillingDocumentData
    {
        public decimal ReferenceRecord { get; set; }
        public decimal JobNumber { get; set; }
        public decimal PhaseNumber { get; set; }
        public decimal ClientNumber { get; set; }
        /// <summary>
        /// This name differs in spelling from ApplicationNumber in ProgressBillingDocumentData, so
        /// code that copies values between the two classes by property name will not carry this one
        /// across.
        /// </summary>
        public int AppicationNumber { get; set; }
        /// <summary>
        /// EmailTo, EmailCC and EmailBCC are each one string; nothing here splits them into
        /// separate addresses.
        /// </summary>
        public string EmailTo { get; set; }
        public string EmailCC { get; set; }
        public string EmailBCC { get; set; }
        public string EmailSubject { get; set; }
        public string EmailMessage { get; set; }
        public string ReportName { get; set; }
        /// <summary>
        /// Stays null until a caller assigns a list, so adding to it on a fresh instance throws; an
        /// empty list and null are different states.
        /// </summary>
        public List<decimal> AttachmentRecordNumbers { get; set; }
        /// <summary>
        /// Decimal like ReferenceRecord, so both can hold record numbers of the same numeric type.
        /// </summary>
        public decimal ParentRecord { get; set; }
        public string EmailSentDate { get; set; }
        public string PrintDate { get; set; }
    }

    public class ReminderDocumentData
    {
        public decimal JobNumber { get; set; }
        public string JobName { get; set; }
        public string ClientName { get; set; }
        public string Email { get; set; }
        public decimal ClientNumber { get; set; }
        public decimal AmountDue { get; set; }
        public string LastReminderDate { get; set; }
        public string EmailDate { get; set; }
        public string PrintDate { get; set; }
        public string EmailFrom { get; set; }
        public string EmailTo { get; set; }
    }

    public class LienWaiverDocumentData
    {
        public decimal JobNumber { get; set; }
        public string Name { get; set; }
        public string Email { get; set; }
        public decimal VendorNumber { get; set; }
        public decimal WaiverAmount { get; set; }
        public string LastLienWaiverDate { get; set; }
        public string EmailDate { get; set; }
        public string PrintDate { get; set; }
        public string EmailFrom { get; set; }
        public string EmailTo { get; set; }
    }

    public class POSubcontractDocumentData
    {
        public decimal ReferenceRecord { get; set; }
        public decimal JobNumber { get; set; }
        public string Name { get; set; }
        public string Email { get; set; }
        public decimal VendorNumber { get; set; }
        /// <summary>
        /// Unlike the decimal job and vendor numbers, this number is held as text.
        /// </summary>
        public string POSubContractNumber { get; set; }
        public decimal Amount { get; set; }
        public string EmailDate { get; set; }
        public string PrintDate { get; set; }
        public string EmailFrom { get; set; }
        public string EmailTo { get; set; }
    }

    public class DocumentSettings
    {
        public bool SendReadReceipt { get; set; }
        /// <summary>
        /// Plain int with zero as its default; no range is enforced.
        /// </summary>
        public int EmailPriority { get; set; }
        public string ParentTable { get; set; }
        public string OwnerTable { get; set; }
        public bool SaveReportAsAttachment { get; set; }
        /// <summary>
        /// Free-form string with no defined format, and null until set.
        /// </summary>
        public string ReportData { get; set; }
        /// <summary>
        /// False unless set, like the other two flags in this class.
        /// </summary>
        public bool ForSubcontractDocument { get; set; }
    }
    #endregion
}
