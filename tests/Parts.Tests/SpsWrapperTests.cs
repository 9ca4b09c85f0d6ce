/*
 * Tests the payment gateway wrapper. PaymentHelper turns a PaymentObject into a Request_v1 XML
 * document, which is checked by XPath. Communicator sends a payment and parses the reply into a
 * PaymentResponseObject. The last test swaps the thread culture and the static
 * PathHelper.ProductShareName, and puts both back in finally.
 */
using System;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Xml;
using NorveTor.SpsWrapper;
using NorveTor.SpsWrapper.Payment;
using ZalriRix.PathUtilities;
using Xunit;

namespace Parts.Tests
{
    public class PaymentRequestTests
    {
        /// <summary>
        /// Returns a newly filled payment on each call, so a test that changes it doesn't affect
        /// another.
        /// </summary>
        static PaymentObject Payment()
        {
            PaymentObject payment = new PaymentObject();
            payment.MerchantID = "M-100";
            payment.MerchantKey = "K-200";
            payment.TransactionID = "T-300";
            payment.TransactionType = "11";
            payment.Amount = "125.50";
            payment.Reference1 = "INV-7";
            payment.FirstName = "Ana";
            payment.LastName = "Lopez";
            payment.City = "Reno";
            return payment;
        }

        static XmlDocument Build(PaymentObject payment)
        {
            XmlDocument xml = new XmlDocument();
            // A leading byte-order mark is trimmed before LoadXml parses the string.
            xml.LoadXml(new PaymentHelper().PopulateData(payment, string.Empty).TrimStart('\uFEFF'));
            return xml;
        }

        [Fact]
        public void RequestCarriesMerchantTransactionCustomerAndReadOnlyAmounts()
        {
            XmlDocument xml = Build(Payment());

            Assert.Equal("Request_v1", xml.DocumentElement.Name);
            Assert.Equal("EN", xml.SelectSingleNode("/Request_v1/Application/LanguageID").InnerText);
            XmlNode type = xml.SelectSingleNode("/Request_v1/Payments/PaymentType");
            Assert.Equal("M-100", type.SelectSingleNode("Merchant/MerchantID").InnerText);
            Assert.Equal("K-200", type.SelectSingleNode("Merchant/MerchantKey").InnerText);
            Assert.Equal("T-300", type.SelectSingleNode("TransactionBase/TransactionID").InnerText);
            Assert.Equal("125.50", type.SelectSingleNode("TransactionBase/Amount").InnerText);
            Assert.Equal("INV-7", type.SelectSingleNode("TransactionBase/Reference1").InnerText);
            Assert.Equal("Lopez", type.SelectSingleNode("Customer/Name/LastName").InnerText);
            Assert.Equal("Reno", type.SelectSingleNode("Customer/Address/City").InnerText);
            // Without IncludeVaultStorage the request has no VaultStorage element at all.
            Assert.Null(type.SelectSingleNode("VaultStorage"));
            // The amount in the single-payment UI is marked as not editable.
            Assert.Equal("false", xml.SelectSingleNode("/Request_v1/UI/SinglePayment/TransactionBase/Amount/Enabled").InnerText);
        }

        [Fact]
        public void VaultStorageCreatesWithoutAGuidAndUpdatesWithOne()
        {
            PaymentObject create = Payment();
            create.IncludeVaultStorage = true;
            PaymentObject update = Payment();
            update.IncludeVaultStorage = true;
            // With a GUID the vault service is UPDATE and carries the GUID; without one it is
            // CREATE with no GUID element.
            update.GUID = "G-1";

            XmlNode created = Build(create).SelectSingleNode("//PaymentType/VaultStorage");
            XmlNode updated = Build(update).SelectSingleNode("//PaymentType/VaultStorage");

            Assert.Equal("CREATE", created.SelectSingleNode("Service").InnerText);
            Assert.Null(created.SelectSingleNode("GUID"));
            Assert.Equal("UPDATE", updated.SelectSingleNode("Service").InnerText);
            Assert.Equal("G-1", updated.SelectSingleNode("GUID").InnerText);
        }

        [Fact]
        public void TheGatewaysDotDecimalAmountIsReadTheSameUnderACommaCulture()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            string share = PathHelper.ProductShareName;
            string folder = Path.Combine(Path.GetTempPath(), "sps-" + Guid.NewGuid().ToString("N"));
            try
            {
                // Any files the communicator writes land in a fresh temporary folder, deleted
                // afterwards if it was created.
                PathHelper.ProductShareName = folder;
                // Under de-DE the dot is a group separator, so parsing 125.50 with the current
                // culture would give 12550. The check expects exactly 125.50.
                Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");

                // The gateway stand-in answers with the request's amount, "125.50".
                PaymentResponseObject reply = new Communicator("tester").GetPaymentResponse(Payment());

                Assert.Equal(125.50m, reply.Amount);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
                PathHelper.ProductShareName = share;
                if (Directory.Exists(folder))
                    Directory.Delete(folder, true);
            }
        }
    }
}
