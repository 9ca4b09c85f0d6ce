/*
 * Holds the inputs for a void request and the flat result fields of a void reply.
 */
using System;
namespace NorveTor.SpsWrapper.Void
{
    /// <summary>
    /// This object holds the data needed to initiate a void
    /// </summary>
    public class VoidObject
    {
        public string MerchantID = string.Empty;
        public string MerchantKey = string.Empty;
        public string TransactionID = string.Empty;
        public string TransactionType = string.Empty;
        public string VANReference = string.Empty;
    }

    /// <summary>
    /// Flattened void result; every string starts empty and StatusCode starts at 0, so unset fields
    /// read as empty or zero rather than null.
    /// </summary>
    public class VoidResponseObject
    {
        public bool UnexpectedError = false;
        public int StatusCode = 0;
        public string StatusDescription = string.Empty;
        public string ResponseIndicator = string.Empty;
        public string ResponseCode = string.Empty;
        public string ResponseMessage = string.Empty;
        public string TransactionDate = string.Empty;
    }
}
