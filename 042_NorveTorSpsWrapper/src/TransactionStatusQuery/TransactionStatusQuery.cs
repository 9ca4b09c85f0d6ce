using System;
using System.Linq;
using System.Xml.Serialization;
using System.Security.Cryptography;

namespace NorveTor.SpsWrapper.TransactionStatusQuery
{
    /// <summary>
    /// Here object to hold data needed for creating xml object
    /// </summary>
    public class TransactionStatusQueryObject
    {
        /// <summary>
        /// Unique numeric identifier assigned to Customer by Provider (used for calling Card Connect API)
        /// </summary>
        public string MerchantID = string.Empty;

        /// <summary>
        /// Credentials required to authenticate Client (8 digit pass-phrase)
        /// </summary>
        public string MerchantKey = string.Empty;

        /// <summary>
        /// Provider's (card connect) reference number  assigned to a sale or return transaction request
        /// </summary>
        public string TransactionID = string.Empty;
    }
    /// <summary>
    /// Here status and response from query service is returned
    /// </summary>
    public class TransactionStatusQueryResponseObject
    {
        /// <summary>
        /// True if the service throws exception while contacting SPS
        /// </summary>
        public bool UnexpectedError = false;

        /// <summary>
        /// Numeric code (1 if there is no error, 0 if there is error from SPS)
        /// </summary>
        public int StatusCode = 0;

        /// <summary>
        /// Description of StatusCode
        /// </summary>
        public string StatusDescription = string.Empty;

        /// <summary>
        /// Yes or No for sale transaction type if it is void (resprocessingcode = 02)
        /// </summary>
        public string ResponseIndicator = string.Empty;

        /// <summary>
        /// Numeric code (resprocessingcode)
        /// </summary>
        public string ResponseCode = string.Empty;

        /// <summary>
        /// Description of ResponseCode (like sale, void, return)
        /// </summary>
        public string ResponseMessage = string.Empty;

        /// <summary>
        /// Type of transaction (101 - Gift, 201 - Eagift)
        /// </summary>
        public int TransactionType = 0;

        /// <summary>
        /// Settlement type of transaction (sale=08, return=04)
        /// </summary>
        public int SettlementType = 0;
        
        /// <summary>
        /// datetime when Settled
        /// </summary>
        public string SettlementDate = string.Empty;

        /// <summary>
        /// Settlement batch reference assigned to this transaction, can be unassigned
        /// </summary>
        public string SettlementBatchReference = string.Empty;
    }
}
