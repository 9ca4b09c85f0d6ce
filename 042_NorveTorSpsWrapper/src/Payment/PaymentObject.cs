/*
 * Caller input for PaymentHelper.PopulateData. Every string starts empty, so unset customer fields
 * are written as empty elements rather than left out. IncludeVaultStorage and GUID together pick
 * the vault action: false sends none, true with an empty GUID sends CREATE, and true with a GUID
 * sends UPDATE.
 */
using System;

namespace NorveTor.SpsWrapper.Payment
{
    public class PaymentObject
    {
        public String MerchantID        = String.Empty;
        public String MerchantKey       = String.Empty;
        public String TransactionID     = String.Empty;
        public String TransactionType   = String.Empty;
        public String Reference1        = String.Empty;
        public String Amount            = String.Empty;
        
        public String FirstName         = String.Empty;
        public String MI                = String.Empty;
        public String LastName          = String.Empty;
        public String AddressLine1      = String.Empty;
        public String AddressLine2      = String.Empty;
        public String City              = String.Empty;
        public String State             = String.Empty;
        public String ZipCode           = String.Empty;
        public String Country           = String.Empty;
        public String EmailAddress      = String.Empty;
        public String Telephone         = String.Empty;
        public String Fax               = String.Empty;
        
        public Boolean IncludeVaultStorage;
        public String GUID              = String.Empty;
    }
}
