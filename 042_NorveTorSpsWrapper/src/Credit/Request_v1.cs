/*
 * Root of the credit request, serialized as a Request_v1 element holding Application and Payments.
 */
using System.Xml.Serialization;

namespace NorveTor.SpsWrapper.Credit
{
    public class Request_v1 {
        
        public Application_ Application;
        
        public Payments_ Payments;
    }
}
