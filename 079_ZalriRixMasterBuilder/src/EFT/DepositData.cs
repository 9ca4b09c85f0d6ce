/*
 * Holds one deposit record: record-level identifiers as string properties plus a list of segments,
 * each a struct of per-transaction fields. Nothing here checks or formats values, so string fields
 * start null and int fields start at zero until callers set them.
 */
using System.Collections.Generic;

namespace ZalriRix.MasterBuilder.EFT
{
    public class DepositData
    {
        /// <summary>
        /// Because this is a struct, a segment read back from DepositDataSegments is a copy, so to
        /// change one, edit the copy and store it back at its index.
        /// </summary>
        public struct DepositDataSegment
        {
            public int LogicalRecordCount;
            public int SegmentID;
            public string TransactionType;
            public string Amount;
            public string DateFundsAvailable;
            public string InstitutionalID;
            public string PayeeAccountNumber;
            public string ItemTraceNumber;
            public string StoredTransactionType;
            public string OriginatorShortName;
            public string PayeeName;
            public string OriginatorLongName;
            public string OriginatorDirectClearerUserID;
            public string OriginatorCrossReferenceNumber;
            public string InstitutionalIDForReturns;
            public string AccountNumberForReturns;
            public string OriginatorSundryInformation;
            public string Filler;
            public string OriginatorDirectClearerSettlementCode;
            public string InvalidDataElementID;
        }
        
        public DepositData()
        {            
        }
        
        public string LogicalRecordTypeID { get; set; }
        public string LogicalRecordCount { get; set; }
        public string OriginationControlData { get; set; }

        /// <summary>
        /// This public field is created with the object, so it starts empty rather than null.
        /// </summary>
        public List<DepositDataSegment> DepositDataSegments = new List<DepositDataSegment>();
    }
}
