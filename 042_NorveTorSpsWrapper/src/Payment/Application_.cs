/*
 * Application block of a payment request; initializers call Helper on each construction, and
 * ClientID uses the same call as ApplicationID.
 */
using System;

namespace NorveTor.SpsWrapper.Payment
{
   public class Application_
    {
        public String ApplicationID = Helper.GetApplicationID();
        public String LanguageID = Helper.GetLanguageID();
        public String ClientID = Helper.GetApplicationID();
        public String ClientKey = Helper.GetClientKey();
    }
}
