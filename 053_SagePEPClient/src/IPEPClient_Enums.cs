using System;
using System.Runtime.InteropServices;

namespace Sage.PEP.Client
{
    /// <summary>
    /// Custom COM enumerations for the PEP APIs
    /// </summary>
    /// <remarks>
    /// Custom COM error codes are the definition of a failure mode.
    /// </remarks>
    [Guid("E87FC546-D610-4370-B011-7712CAA8CFA7"),
    ComVisible(true)]
    public enum PEPCOMErrorCode
    {
        /// <summary>
        /// Later members count up by one from this base, so INVALID_DATA is 0x80040201 and
        /// OVERSIZED_DATA is 0x80040205. COM callers compare against these numbers, so new codes go
        /// at the end and existing ones keep their order.
        /// </summary>
        GENERAL = unchecked((int)(0x80040200)),
        INVALID_DATA,
        DATA_LOCKED,        
        CONNECTION,
        SERVER,
        OVERSIZED_DATA
    };


    /// <summary>
    /// This Enum represents the possible transactioncount types in PEP, see IPEPClient.SetTransactionCountData() documentation.
    /// </summary>
    [Guid("9B7F0E2B-DE41-4B58-8327-2B81858BB2DA"),
    ComVisible(true)]
    public enum PEPTransCountType
    {
        /// <summary>
        /// The values run from 0 upward in declaration order, and that order differs from the list
        /// in the SetTransactionCountData documentation. COM clients pass the raw integer, so new
        /// members go at the end and existing ones are neither reordered nor renamed.
        /// </summary>
        NumAllCustomers,
        NumActiveCustomers,
        NumInactiveCustomers,
        NumAllVendors,
        NumActiveVendors,
        NumInactiveVendors,
        NumAllEmployees,
        NumActiveEmployees,
        NumInactiveEmployees,
        NumContacts,
        NumAddresses,
        NumReceipts,
        NumSalesInvoices,
        NumSalesOrders,
        NumQuotes,
        NumProposals,
        NumCustomerCreditMemos,
        NumPayments,
        NumPurchaseOrders,
        NumVendorCreditMemos,
        NumParollEntries,
        NumAllInventory,
        NumActiveInventory,
        NumInactiveInventory,
        NumInventoryAdjustments,
        NumAssemblies,
        NumJobs,
        NumChangeOrders,
        NumGeneralJournalEntries,
        NumAllTransactions,
        NumUsers,
        NumLicensedUsers,
        NumRoles,
        NumWorkstations,
        /// <summary>
        /// These were placed after NumWorkstations rather than beside NumJobs, which keeps every
        /// earlier value unchanged.
        /// </summary>
        NumJobsActive,
        NumJobsInactive
    };

    /// <summary>
    /// Possible responses to calls to IPEPClient.Upload()
    /// </summary>
    [Guid("F02CCC57-8A2D-4b44-8050-0F853FEC7452"),
    ComVisible(true)]
    public enum UploadResponse
    {
        /// <summary>
        /// Successful upload, the client use may still have an invalid configuration.
        /// </summary>
        UPLOAD_OK,
        /// <summary>
        /// PEP was unable to read/understand the XML file that your client sent.
        /// </summary>
        UPLOAD_INVALID_FORMAT,
        /// <summary>
        /// Upload data is not associated to a registered product, please check your application ID.
        /// </summary>
        UPLOAD_INVALID_APP,
        /// <summary>
        /// PEP is down for some sort of routine maintenance, database upgrade, database conversion, data archive, etc.
        /// </summary>
        UPLOAD_DATABASE_ERROR,
        /// <summary>
        /// If client does not request termination of sending data.  Check with PEP technical staff to make sure your 
        /// end-use-agreement is valid and they can explain to you why access to PEP has been denied.
        /// </summary>
        UPLOAD_STOP_APP,
        /// <summary>
        /// PEP is in global shutdown. It will be nearly impossible that a client will see this.
        /// </summary>
        UPLOAD_GLOBAL_SHUTDOWN
    };
}
