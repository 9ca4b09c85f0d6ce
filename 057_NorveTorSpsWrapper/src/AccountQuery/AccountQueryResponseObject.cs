/*
 * Flat result of Communicator.GetAccountQueryResponse; every field keeps its default here when the
 * status is nonzero or no reply is mapped.
 */
namespace NorveTor.SpsWrapper.AccountQuery
{
    public class AccountQueryResponseObject
    {
        // AccountQueryResponse
        public bool IsActive = false;
        public bool HasCreditCardService = false;
        public bool HasVirtualCheckService = false;
        public bool UnexpectedError = false;
        public string ResponseCode = string.Empty;
        public string ResponseMessage = string.Empty;
        public int StatusCode = 0;
        public string StatusDescription = string.Empty;
    }
}
