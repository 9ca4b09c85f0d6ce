/*
 * Payment request object model written by XmlSerializer. With no XmlRoot attribute, the root
 * element is named Request_v1, and each public field becomes a child element of the same name.
 * Fields left null, such as VaultStorage or AuthCode, are left out of the XML.
 */
namespace NorveTor.SpsWrapper.Payment
{
    public class Request_v1
    {
        public Application_ Application;
        public Payments_ Payments;
        public UI_Settings UI;
    }

    /// <summary>
    /// Separate from the credit namespace's Application_ type but filled the same way, by calling
    /// Helper each time an instance is created.
    /// </summary>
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
        public Customer_ Customer;
        public Vault_Storage VaultStorage;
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

    public class Customer_
    {
        public Customer_Name Name;
        public Customer_Address Address;
    }

    public class UI_Settings
    {
        public UI_Single_Payment SinglePayment;
    }

    public class UI_Single_Payment
    {
        public UI_Transaction_Base TransactionBase;
    }

    public class UI_Transaction_Base
    {
        public UI_Reference1 Reference1;
        public UI_Amount Amount;
        public UI_TaxAmount TaxAmount;
        public UI_ShippingAmount ShippingAmount;
        public UI_AuthCode AuthCode;
    }
}
