/*
 * Caller input for CreditHelper.PopulateData; every field is a string that starts empty, so Amount
 * must already be formatted by the caller, for example "10.00".
 */
using System;

namespace NorveTor.SpsWrapper.Credit
{
    public class CreditObject
    {
        public String MerchantID       = String.Empty;
        public String MerchantKey      = String.Empty;
        public String TransactionID    = String.Empty;
        public String TransactionType  = String.Empty;
        public String Amount           = String.Empty;
        public String VANReference     = String.Empty;
    }
}
