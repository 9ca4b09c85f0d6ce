/*
 * Immutable result holding a supported flag, an information string and a universal link, all fixed
 * by the constructor. It shares its name with System.Version, so code that imports both namespaces
 * must qualify it.
 */
namespace NorveTor.WebApi.Core.Domain
{
    public class Version
    {
        public Version(bool supported, string information, string universalLink)
        {
            Supported = supported;
            Information = information;
            UniversalLink = universalLink;
        }

        public bool Supported { get; }
        public string Information { get; }
        public string UniversalLink { get; }
    }
}
