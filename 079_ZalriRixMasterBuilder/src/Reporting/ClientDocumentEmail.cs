/*
 * Plain data holders for a client document that is to be emailed or printed: a ClientDocument
 * carries the message text, the file location and the sending flags, and it owns a list of
 * attachment entries and a list of job and client recipient entries; the file contains no logic.
 */
using ZalriRix.MasterBuilder.Reporting;
using System;
using System.Collections.Generic;

namespace ZalriRix.MasterBuilder.Reporting
{

    internal class ClientDocumentEmail
    {
        /// <summary>
        /// Default Constructor - creates an empty ClientDocumentEmail object
        /// </summary>
        public ClientDocumentEmail()
        {
        }

        public class ClientDocument
        {
            public int DocumentType { get; set; }

            public decimal Record { get; set; }

            public string InvoiceNumber { get; set; }

            public decimal InvoiceAmount { get; set; }

            public string EmailSubject { get; set; }

            public string EmailBody { get; set; }

            public string DocumentFileName { get; set; }

            public string DocumentFilePath { get; set; }

            public bool SaveEmailDocumentAsAttachement { get; set; }

            public bool EmailAndPrint { get; set; }
            public bool OnlyPrint { get; set; }
            /// <summary>
            /// Starts as an empty list, so callers can add attachments right after construction
            /// without a null check; the public setter can still replace the list, including with
            /// null.
            /// </summary>
            public List<AttachmentToEmail> AttachmentsToEmail { get; set; } = new List<AttachmentToEmail>();

            /// <summary>
            /// Also starts empty, so one document can carry several distribution entries.
            /// </summary>
            public List<ClientDocumentDistribution> ClientDocumentDistributions { get; set; } = new List<ClientDocumentDistribution>();
        }

        public class ClientDocumentDistribution
        {
            /// <summary>
            /// Defaults to DateTime.MinValue until assigned, because DateTime is a value type.
            /// </summary>
            public DateTime ProcessedEmailDate { get; set; }

            public decimal JobNumber { get; set; }

            public string JobName { get; set; }

            public string JobContact { get; set; }

            public string JobEmail { get; set; }

            public decimal ClientNumber { get; set; }

            public string ClientName { get; set; }

            public string ClientContact { get; set; }

            public string ClientEmail { get; set; }
        }

        public class AttachmentToEmail
        {
            public decimal Record { get; set; }

            public string Target { get; set; }

            public string Description { get; set; }

            public string AttachedBy { get; set; }

            public DateTime AttachedDate { get; set; }

        }
    }


}
