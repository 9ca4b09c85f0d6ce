/*
 * Holds the XML namespace shared by every data and service contract here.
 */
namespace PelraRo.Entitlement.Interfaces
{
    public static class Constants
    {
        public const string SERVICE_NAMESPACE = "http://entitlement.example";
    }
}
