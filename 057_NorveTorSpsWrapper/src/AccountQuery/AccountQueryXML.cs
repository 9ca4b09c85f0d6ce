/*
 * Request shapes that XmlSerializer turns into account-query XML, with element names taken from
 * the class and member names: Request_v1 holds Application and AccountQuery, and AccountQuery
 * holds Merchant.
 */
using System.Xml.Serialization;

namespace NorveTor.SpsWrapper.AccountQuery
{
    public class Request_v1
    {
        public Application_ Application;
        public Account_Query AccountQuery;
    }
    public class Application_
    {
        /// <summary>
        /// Filled from Helper each time an Application_ is created.
        /// </summary>
        public string ApplicationID = Helper.GetApplicationID();
        public string LanguageID = Helper.GetLanguageID();
    }
    public class Account_Query
    {
        public Merchant_ Merchant;
    }
    public class Merchant_
    {
        private string _merchantID;
        private string _merchantKey;
        public string MerchantID
        {
            get { return this._merchantID; }
            set { this._merchantID = value; }
        }
        public string MerchantKey
        {
            get { return this._merchantKey; }
            set { this._merchantKey = value; }
        }
    }
}
