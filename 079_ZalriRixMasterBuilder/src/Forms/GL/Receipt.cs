/*
 * Holds one payment's details, all as strings except the integer transaction type. The constructor
 * copies each argument into the matching property, and the internal setters let code in the same
 * assembly change them later.
 */
namespace ZalriRix.MasterBuilder.Forms.GL
{
    internal class Receipt
    {
        internal string TransactionID { get; set; }
        internal string Reference { get; set; }
        internal string Payer { get; set; }
        internal string PaymentType { get; set; }
        internal string AccountLast4 { get; set; }
        internal string Amount { get; set; }
        internal int TransactionType { get; set; }
        internal string Date { get; set; }

        /// <summary>
        /// Arguments map one-to-one onto properties in declared order. None are checked, so null or
        /// empty strings are stored as given.
        /// </summary>
        internal Receipt(string transactionID, string reference, string payer, string paymentType, string accountLast4, string amount, int transactionType, string date)
        {
            TransactionID = transactionID;
            Reference = reference;
            Payer = payer;
            PaymentType = paymentType;
            AccountLast4 = accountLast4;
            Amount = amount;
            TransactionType = transactionType;
            Date = date;
        }
    }
}
