// Stand-in for the hosting framework's service host (PelraRo.HostingFramework.Service.exe), the
// Windows service that loads the licence server's service library and serves each of its services
// under its name at net.tcp://host:StartingPort/<name>. That host, its catalog service and its
// Windows-service shell are not rebuilt. This console serves the services the product reaches
// through it, 049's LicenseService, on the binding its clients use (005's LicenseServiceProxyFactory),
// and the refresh service (RefreshService.cs), for clients on this machine, all on the StartingPort
// of PelraRo.HostingFramework.Service-InstanceConfig.xml beside it (the file and element 025's
// ServerConnection reads; 48760 when absent), shared as PortSharing.cs tells.
// It runs until Enter is pressed, or until it is stopped when its input is not a terminal.
using System;
using System.IO;
using System.ServiceModel;
using System.Threading;
using System.Xml;
using PelraRo.Licensing.Interfaces;
using PelraRo.Licensing.ServiceLibrary;
using ZalriRix.Refresh.RefreshServiceInterfaces;

namespace PelraRo.HostingFramework.Service
{
    public static class Program
    {
        public const string InstanceConfigFileName = "PelraRo.HostingFramework.Service-InstanceConfig.xml";

        public static void Main()
        {
            int port = StartingPort(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, InstanceConfigFileName));
            ServiceHost host = Open(port);
            ServiceHost refreshHost = OpenRefresh(port);
            foreach (ServiceHost served in new[] { host, refreshHost })
                foreach (var endpoint in served.Description.Endpoints)
                    Console.WriteLine("{0}: {1}", served.Description.ServiceType.Name, endpoint.Address);
            if (Console.In.ReadLine() == null)
                Thread.Sleep(Timeout.Infinite);
            refreshHost.Close();
            host.Close();
        }

        /// <summary>The first StartingPort element of the instance config; 48760 without the file.</summary>
        public static int StartingPort(string instanceConfigFile)
        {
            if (File.Exists(instanceConfigFile))
            {
                using (XmlReader reader = XmlReader.Create(instanceConfigFile))
                {
                    while (reader.Read())
                    {
                        if (reader.NodeType == XmlNodeType.Element && reader.Name == "StartingPort")
                            return reader.ReadElementContentAsInt();
                    }
                }
            }
            return 48760;
        }

        /// <summary>Serves the licence service at net.tcp://localhost:port/LicenseService.</summary>
        public static ServiceHost Open(int port)
        {
            ServiceHost host = new ServiceHost(typeof(LicenseService));
            PortSharing.AddEndpoint(host, typeof(ILicenseService), port, "LicenseService");
            host.Open();
            return host;
        }

        /// <summary>
        /// Serves the refresh service at net.tcp://localhost:port/SMBRefreshService and its
        /// subscription at .../SMBRefreshSubscriptionService, the names 071's proxies ask for.
        /// </summary>
        public static ServiceHost OpenRefresh(int port)
        {
            ServiceHost host = new ServiceHost(new RefreshService());
            PortSharing.AddEndpoint(host, typeof(IRefresh), port, "SMBRefreshService");
            PortSharing.AddEndpoint(host, typeof(IRefreshSubscriptionService), port, "SMBRefreshSubscriptionService");
            host.Open();
            return host;
        }
    }
}
