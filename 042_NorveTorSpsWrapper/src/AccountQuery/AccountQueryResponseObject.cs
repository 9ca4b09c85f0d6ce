/*
 * Flat result record for an account query: booleans start false, StatusCode starts at 0 and the
 * strings start empty, so a field left unset reads as a default rather than null.
 */
using System;

namespace NorveTor.SpsWrapper.AccountQuery
{
    public class AccountQueryResponseObject
    {
        public Boolean IsActive;
        public Boolean HasCreditCardService;
        public Boolean HasVirtualCheckService;
        public Boolean UnexpectedError;
        public Int32   StatusCode;
        public String  ResponseCode     = String.Empty;
        public String  ResponseMessage  = String.Empty;
        public String  StatusDescription = String.Empty;
    }
}
