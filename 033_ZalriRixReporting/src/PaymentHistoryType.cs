using System;

namespace ZalriRix.Reporting
{
    // Type for the record number (RecNum), and the values of TotalPayments, TotalDiscountsTaken, and TotalCreditsTaken of the Inquiry Database View VELNENIX_InqRPTVwAPInquiryPaymentHistory.
    public struct PaymentHistoryType
    {
        /// <summary>
        /// Being a struct, copies are independent; a default instance has all four fields zero,
        /// including RecNum.
        /// </summary>
        public Decimal RecNum;
        public Decimal TotalPayments;
        public Decimal TotalDiscountsTaken;
        public Decimal TotalCreditsTaken;
    } // PaymentHistoryType
} // ZalriRix.Reporting
