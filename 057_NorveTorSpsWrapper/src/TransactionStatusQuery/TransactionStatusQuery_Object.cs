namespace NorveTor.SpsWrapper.TransactionStatusQuery
{
    /// <summary>
    /// Holds data to passed to the webservice for a transaction status query
    /// </summary>
    public class TransactionStatusQueryObject
    {
        /// <summary>
        /// Copied into the request as Merchant.MerchantID, and masked in the request log.
        /// </summary>
        public string MerchantID = string.Empty;
        public string MerchantKey = string.Empty;
        public string TransactionID = string.Empty;
    }
    
    /// <summary>
    /// Holds the response data for a transaction status query
    /// </summary>
    public class TransactionStatusQueryResponseObject
    {
        /// <summary>
        /// Defaults mark no error; whoever reads the reply must set this on failure.
        /// </summary>
        public bool UnexpectedError = false;
        public int StatusCode = 0;
        public string StatusDescription = string.Empty;
        public string ResponseIndicator = string.Empty;
        public string ResponseCode = string.Empty;
        public string ResponseMessage = string.Empty;
        /// <summary>
        /// Parsed replies carry TransactionType and SettlementType as strings, so a caller must
        /// convert them to fill these ints.
        /// </summary>
        public int TransactionType = 0;
        public int SettlementType = 0;
        public string SettlementDate = string.Empty;
        public string SettlementBatchReference = string.Empty;
    }
}
