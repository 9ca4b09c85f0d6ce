using System.Xml.Serialization;

namespace NorveTor.SpsWrapper.Payment
{
    /// <summary>
    /// This class is created to serialize Request.xml
    /// </summary>
    public class Request_v1
    {
        public Application_ Application;
        public Payments_ Payments;
        public UI_Settings UI;
    }
}
