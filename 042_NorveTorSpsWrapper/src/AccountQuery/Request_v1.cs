/*
 * Root of the account query request; with no XmlRoot attribute the root element is named
 * Request_v1.
 */
using System.Xml.Serialization;

namespace NorveTor.SpsWrapper.AccountQuery
{
    public class Request_v1 {
        
        public Application_ Application;
        
        public Account_Query AccountQuery;
    }
}
