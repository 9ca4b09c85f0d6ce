/*
 * Helpers for code running inside a WCF service operation: one rebuilds the address of the
 * endpoint serving the current call, the other reads service constants from a host executable
 * beside this assembly.
 */
using System;
using System.IO;
using System.Reflection;
using System.ServiceModel;
using PelraRo.HostingFramework.LinkedSource;

namespace PelraRo.Licensing.ServiceLibrary.Internal
{
    internal sealed class ServiceUtils
    {
        public static Uri GetLocalAddressUri()
        {
            var port = OperationContext.Current.Channel.LocalAddress.Uri;
            var machine =
                OperationContext.Current.IncomingMessageHeaders.To;
            // Scheme and host come from the incoming message's To header, port and path from the
            // channel's local address; OperationContext.Current is null outside an operation.
            var localEndpointUri =
                new UriBuilder(machine.Scheme, machine.Host, port.Port, port.PathAndQuery);
            return localEndpointUri.Uri;
        }

        public static PelraRo.HostingFramework.LinkedSource.ServiceConstants GetServiceConstants()
        {
            PelraRo.HostingFramework.LinkedSource.ServiceConstants result = null;
            var serviceHostFilePath =
                Path.Combine(
                    Path.GetDirectoryName(
                        Assembly.GetExecutingAssembly().Location),
                    "PelraRo.HostingFramework.Service.exe");
            if (File.Exists(serviceHostFilePath))
            {
                result = PelraRo.HostingFramework.LinkedSource.ServiceConstantsFactory.GetConstants(serviceHostFilePath);
            }
            return result;
        }
    }
}
