/*
 * Flat result holder for the gateway's payment, vault and customer response values, together with
 * a status code, a description and an error flag. Fields start as false, zero or empty strings, so
 * a value that is never set reads as empty rather than null. Several names differ from the XML
 * response elements, for example VaultGUID and Address1.
 */
namespace NorveTor.SpsWrapper.Payment
{
    public class PaymentResponseObject
    {

        //Payment Response
        public bool UnexpectedError = false;
        public int StatusCode = 0;
        public string StatusDescription = string.Empty;
        public string ResponseIndicator = string.Empty;
        public string ResponseCode = string.Empty;
        public string ResponseMessage = string.Empty;
        public string AuthCode = string.Empty;
        public string AVSResult = string.Empty;
        public string CVVResult = string.Empty;
        public string VANReference = string.Empty;
        public string TransactionID = string.Empty;
        public string Last4 = string.Empty;
        public string PaymentDescription = string.Empty;
        /// <summary>
        /// Held as a decimal, while Response_TransactionResponse delivers Amount as a string, so
        /// the value has to be converted when it is copied across.
        /// </summary>
        public decimal Amount = 0;
        public string PaymentTypeID = string.Empty;
        public string Reference1 = string.Empty;
        public string TransactionDate = string.Empty;

        //Vault Response
        public string VaultGUID = string.Empty;
       
        //Customer Response
        public string FirstName = string.Empty;
        public string MiddleInitial = string.Empty;
        public string LastName = string.Empty;
        public string Address1 = string.Empty;
        public string Address2 = string.Empty;
        public string City = string.Empty;
        public string State = string.Empty;
        public string ZipCode = string.Empty;
        public string Country = string.Empty;
        public string EmailAddress = string.Empty;
    }
}
