// Stand-in for Sage.PEP.Environment, the optional provider that collects machine environment
// fields for product-engagement data; that library is not served here. Only what Sage.PEP.Client
// calls: the provider interface and the place it is looked up. No provider is installed on this
// machine, so the lookup gives none and the client keeps the fields it already holds.
namespace Sage.PEP.Environment.Interface
{
    public interface IPEPEnvironmentFields
    {
        string GetEnvironmentFields(string applicationId, int timeout);
    }

    public static class PEPDynamicEnvFields
    {
        public static IPEPEnvironmentFields EnvironmentFieldInterface
        {
            get { return null; }
        }
    }
}
