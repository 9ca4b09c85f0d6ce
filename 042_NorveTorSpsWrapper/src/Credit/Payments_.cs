/*
 * Nodes of the credit request below Payments: a PaymentType holding a Merchant and a
 * TransactionBase. Elements take the field and property names, so class names such as Payment_Type
 * never reach the XML, and a null member is left out.
 */
using System;

namespace NorveTor.SpsWrapper.Credit
{
    public class Payments_
    {
        public Payment_Type PaymentType;
    }

    public class Payment_Type
    {
        public Merchant_ Merchant;

        public Transaction_Base TransactionBase;
    }

    public class Merchant_
    {
        public String MerchantID { get; set; }
        public String MerchantKey { get; set; }
    }

    public class Transaction_Base
    {
        public String TransactionID { get; set; }
        public String TransactionType { get; set; }
        public String Amount { get; set; }
        public String VANReference { get; set; }
    }
}
