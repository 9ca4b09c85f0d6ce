/*
 * Root of the credit request XML, holding Application and Payments elements.
 */
using System.Xml.Serialization;

namespace NorveTor.SpsWrapper.Credit
{
    public class Request_v1
    {
        public Application_ Application;
        public Payments_ Payments;
    }
}
