/*
 * Application block of a request; its initializers call Helper each time it is constructed, and
 * ClientID uses the same call as ApplicationID.
 */
using System;

namespace NorveTor.SpsWrapper.AccountQuery
{
    public class Application_
    {
        public String ApplicationID = Helper.GetApplicationID();
        public String LanguageID    = Helper.GetLanguageID();
        public String ClientID      = Helper.GetApplicationID();
        public String ClientKey     = Helper.GetClientKey();
    }
}
