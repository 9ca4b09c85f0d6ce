/*
 * Builds a payment request as an indented UTF-16 XML string from a PaymentObject. Merchant,
 * transaction, customer name and address values are copied into a PaymentType under Payments, and
 * an optional vault storage node is chosen from the GUID. A UI settings block disables the
 * reference, amount, tax and shipping fields. XmlSerializer writes the whole tree to a memory
 * stream, which is read back as text and, when a log path is given, also passed to XMLLogger.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace NorveTor.SpsWrapper.Payment
{          
    public class PaymentHelper
    {
        /// <summary>
        /// A null po, a null xmlLogPath, or a null GUID while IncludeVaultStorage is set throws
        /// NullReferenceException; an empty xmlLogPath skips logging.
        /// </summary>
        public string PopulateData(PaymentObject po, string xmlLogPath)
        {
            String processinString = String.Empty;

            XmlSerializer xmlSerializer = new XmlSerializer(typeof(Request_v1));
            XmlWriterSettings xmlSettings = new XmlWriterSettings();
            xmlSettings.Indent = true;
            xmlSettings.Encoding = Encoding.Unicode;
            using (MemoryStream stream = new MemoryStream())
            {
                using (XmlWriter writer = XmlWriter.Create(stream, xmlSettings))
                {
                    Request_v1 r = new Request_v1();
                    Application_ a = new Application_();
                    r.Application = a;

                    Payments_ py = new Payments_();
                    Payment_Type pyt = new Payment_Type();

                    Merchant_ m = new Merchant_();
                    m.MerchantID = po.MerchantID;
                    m.MerchantKey = po.MerchantKey;
                    pyt.Merchant = m;

                    Transaction_Base tb = new Transaction_Base();
                    tb.TransactionID = po.TransactionID;
                    tb.TransactionType = po.TransactionType;
                    tb.Reference1 = po.Reference1;
                    tb.Amount = po.Amount;
                    pyt.TransactionBase = tb;

                    Customer_ c = new Customer_();
                    Customer_Name cn = new Customer_Name();
                    cn.FirstName = po.FirstName;
                    cn.MI = po.MI;
                    cn.LastName = po.LastName;
                    c.Name = cn;

                    Customer_Address ca = new Customer_Address();
                    ca.AddressLine1 = po.AddressLine1;
                    ca.AddressLine2 = po.AddressLine2;
                    ca.City = po.City;
                    ca.State = po.State;
                    ca.ZipCode = po.ZipCode;
                    ca.Country = po.Country;
                    ca.EmailAddress = po.EmailAddress;
                    ca.Telephone = po.Telephone;
                    ca.Fax = po.Fax;
                    c.Address = ca;
                    pyt.Customer = c;

                    // With IncludeVaultStorage false, VaultStorage stays null and XmlSerializer
                    // leaves the element out. Otherwise an empty GUID asks for CREATE with no GUID
                    // element, and a GUID such as "abc" gives UPDATE carrying that GUID.
                    if (po.IncludeVaultStorage)
                    {
                        if (po.GUID.Length == 0)
                        {
                            Vault_Storage vs = new Vault_Storage();
                            vs.Service = "CREATE";
                            pyt.VaultStorage = vs;
                        }
                        else
                        {
                            Vault_Storage vs = new Vault_Storage();
                            vs.Service = "UPDATE";
                            vs.GUID = po.GUID;
                            pyt.VaultStorage = vs;
                        }
                    }

                    py.PaymentType = pyt;

                    UI_Settings us = new UI_Settings();

                    UI_Single_Payment usp = new UI_Single_Payment();

                    UI_Transaction_Base utb = new UI_Transaction_Base();

                    // Only Enabled is set on each UI field; Visible keeps its default false and is
                    // still written, because bool members are always serialized.
                    UI_Reference1 ur = new UI_Reference1();
                    ur.Enabled = false;
                    utb.Reference1 = ur;

                    UI_Amount ua = new UI_Amount();
                    ua.Enabled = false;
                    utb.Amount = ua;

                    UI_TaxAmount tax = new UI_TaxAmount();
                    tax.Enabled = false;
                    utb.TaxAmount = tax;

                    UI_ShippingAmount sa = new UI_ShippingAmount();
                    sa.Enabled = false;
                    utb.ShippingAmount = sa;

                    // AuthCode is not set in this method, so it stays null and is left out of the
                    // XML.
                    usp.TransactionBase = utb;
                    us.SinglePayment = usp;
                    r.UI = us;

                    r.Payments = py;

                    xmlSerializer.Serialize(writer, r);

                    // Rewind so the reader starts at the byte-order mark and decodes the UTF-16
                    // text.
                    stream.Position = 0;

                    using (StreamReader streamReader = new StreamReader(stream))
                    {
                        processinString = streamReader.ReadToEnd();

                        if (xmlLogPath.Length > 0)
                        {
                            XMLLogger.LogXML(xmlLogPath, stream);
                        }
                    }
                }
            }
            return processinString;
        }
    }
}
