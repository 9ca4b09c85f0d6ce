/*
 * Input for AccountQueryHelper.PopulateData; both fields start empty rather than null.
 */
using System;

namespace NorveTor.SpsWrapper.AccountQuery
{
    public class AccountQueryObject
    {
        public String MerchantID = String.Empty;
        public String MerchantKey = String.Empty;
    }
}
