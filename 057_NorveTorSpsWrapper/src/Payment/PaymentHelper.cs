/*
 * Builds the XML request for a single payment from a PaymentObject and returns it as text. The
 * Request_v1 gets application IDs from Helper and a Payments block with merchant, transaction,
 * customer name and address data, plus an optional vault storage block. It also gets a UI block
 * that marks the reference, amount, tax and shipping entries as not enabled. Serialization writes
 * into a UTF-16 memory stream, which is rewound and read into a string. When a log path is set,
 * the same stream also goes to XMLLogger.
 */
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using System.IO;

namespace NorveTor.SpsWrapper.Payment
{
    public class PaymentHelper
    {
        /// <summary>
        /// xmlLogPath must not be null. po.GUID must also not be null when IncludeVaultStorage is
        /// true. Both have their Length read, and an empty log path skips logging.
        /// </summary>
        public string PopulateData(PaymentObject po, string xmlLogPath)
        {
            string strPayment = string.Empty;
            XmlSerializer Serializer = new XmlSerializer(typeof(Request_v1));
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            settings.Encoding = System.Text.Encoding.Unicode;
            MemoryStream ms = new MemoryStream();

            try
            {
                using (XmlWriter writer = XmlWriter.Create(ms, settings))
                {
                    Request_v1 request = new Request_v1();
                    #region Application

                    // Constructing Application_ runs its field initializers, which choose the
                    // Canadian or US application ID from the product edition on every call.
                    Application_ th_application = new Application_();
                    request.Application = th_application;

                    #endregion

                    #region Payments

                    Payments_ th_payments = new Payments_();
                    Payment_Type th_ptype = new Payment_Type();
                    Merchant_ th_merc = new Merchant_();
                    th_merc.MerchantID = po.MerchantID;
                    th_merc.MerchantKey = po.MerchantKey;
                    th_ptype.Merchant = th_merc;

                    // Unlike the credit request, this transaction block carries Reference1 and no
                    // VAN reference.
                    Transaction_Base th_tb = new Transaction_Base();
                    th_tb.TransactionID = po.TransactionID;
                    th_tb.TransactionType = po.TransactionType;
                    th_tb.Reference1 = po.Reference1;
                    th_tb.Amount = po.Amount;
                    th_ptype.TransactionBase = th_tb;

                    //Customer Block
                    Customer_ c_customer = new Customer_();
                    Customer_Name c_name = new Customer_Name();
                    c_name.FirstName = po.FirstName;
                    c_name.MI = po.MI;
                    c_name.LastName = po.LastName;
                    c_customer.Name = c_name;
                    Customer_Address c_ad = new Customer_Address();
                    c_ad.AddressLine1 = po.AddressLine1;
                    c_ad.AddressLine2 = po.AddressLine2;
                    c_ad.City = po.City;
                    c_ad.State = po.State;
                    c_ad.ZipCode = po.ZipCode;
                    c_ad.Country = po.Country;
                    c_ad.EmailAddress = po.EmailAddress;
                    c_ad.Telephone = po.Telephone;
                    c_ad.Fax = po.Fax;
                    c_customer.Address = c_ad;
                    th_ptype.Customer = c_customer;

                    // With IncludeVaultStorage false, VaultStorage stays null and XmlSerializer
                    // writes no element for it. An empty GUID sends Service CREATE with no GUID.
                    // Any other GUID sends Service UPDATE together with that GUID.
                    if (po.IncludeVaultStorage)
                    {
                        if (po.GUID.Length == 0)
                        {
                            Vault_Storage th_vault = new Vault_Storage();
                            th_vault.Service = "CREATE";
                            th_ptype.VaultStorage = th_vault;
                        }
                        else
                        {
                            Vault_Storage th_vault = new Vault_Storage();
                            th_vault.Service = "UPDATE";
                            th_vault.GUID = po.GUID;
                            th_ptype.VaultStorage = th_vault;
                        }
                    }

                    th_payments.PaymentType = th_ptype;
                    request.Payments = th_payments;

                    #endregion

                    #region UI

                    // Four UI entries are set with Enabled false. AuthCode on UI_Transaction_Base
                    // is left null, so no element is written for it.
                    UI_Settings th_ui = new UI_Settings();
                    UI_Single_Payment th_payment = new UI_Single_Payment();
                    UI_Transaction_Base th_ui_tb = new UI_Transaction_Base();

                    UI_Reference1 th_ui_ref = new UI_Reference1();
                    th_ui_ref.Enabled = false;
                    th_ui_tb.Reference1 = th_ui_ref;

                    UI_Amount th_ui_amt = new UI_Amount();
                    th_ui_amt.Enabled = false;
                    th_ui_tb.Amount = th_ui_amt;

                    UI_TaxAmount th_ui_ta = new UI_TaxAmount();
                    th_ui_ta.Enabled = false;
                    th_ui_tb.TaxAmount = th_ui_ta;

                    UI_ShippingAmount th_ui_sa = new UI_ShippingAmount();
                    th_ui_sa.Enabled = false;
                    th_ui_tb.ShippingAmount = th_ui_sa;

                    th_payment.TransactionBase = th_ui_tb;
                    th_ui.SinglePayment = th_payment;

                    request.UI = th_ui;

                    #endregion

                    Serializer.Serialize(writer, request);
                    // Rewinds so that ReadToEnd starts at the first written byte. The reader
                    // detects UTF-16 from the byte order mark that the writer emits for
                    // Encoding.Unicode.
                    ms.Position = 0;
                    StreamReader sr = new StreamReader(ms);
                    strPayment = sr.ReadToEnd();

                    if (xmlLogPath.Length > 0)
                        XMLLogger.LogXML(xmlLogPath, ms);

                    sr.Close();
                }
            }
            finally
            { }

            ms.Close();
            return strPayment;
        }
    }
}
