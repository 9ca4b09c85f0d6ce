// Stand-in for the hosting framework's service constants (the name and display name under which
// its Windows service host is installed). The host is not rebuilt; this stand-in takes both from
// the host executable's file name.
using System.IO;

namespace PelraRo.HostingFramework.LinkedSource
{
    public sealed class ServiceConstants
    {
        public ServiceConstants(string name, string displayName)
        {
            Name = name;
            DisplayName = displayName;
        }

        public string Name { get; private set; }

        public string DisplayName { get; private set; }
    }

    public static class ServiceConstantsFactory
    {
        public static ServiceConstants GetConstants(string serviceHostFilePath)
        {
            string name = Path.GetFileNameWithoutExtension(serviceHostFilePath);
            return new ServiceConstants(name, name);
        }
    }
}
