/*
 * Object model for the credit request's application and payment blocks. Each new Application_ runs
 * its initializers, which call Helper and pick the Canadian application ID only when the product
 * edition reads "Canada", and the US one otherwise.
 */
namespace NorveTor.SpsWrapper.Credit
{
    public class Application_
    {
        public string ApplicationID = Helper.GetApplicationID();
        public string LanguageID = Helper.GetLanguageID();
    }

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
        private string merchantIDField;
        private string merchantKeyField;

        /// <remarks/>
        public string MerchantID
        {
            get { return merchantIDField; }
            set { merchantIDField = value; }
        }

        /// <remarks/>
        public string MerchantKey
        {
            get { return merchantKeyField; }
            set { merchantKeyField = value; }
        }
    }
}
