/*
 * Merchant block of the account query request; XmlSerializer names elements after the fields, so
 * the underscored class names never appear in the XML.
 */
using System;

namespace NorveTor.SpsWrapper.AccountQuery
{
    public class Account_Query
    {
        public Merchant_ Merchant;
    }

    public class Merchant_
    {
        public String MerchantID { get; set; }
        public String MerchantKey { get; set; }
    }
}
