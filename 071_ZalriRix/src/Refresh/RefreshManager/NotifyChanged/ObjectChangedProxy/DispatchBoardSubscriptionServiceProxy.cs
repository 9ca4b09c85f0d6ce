/*
 * Defines the WCF client for the refresh subscription service and the parts a cataloged proxy
 * factory needs to build it. The proxy adds no logic of its own: its constructors pass their
 * arguments to SubscriptionServiceProxy, and its service members forward to the base class. The
 * params class supplies the service name and builds each proxy over a new TCP binding. The factory
 * class only closes the generic CatalogedServiceProxyFactory over these two types.
 */
using System;
using System.ServiceModel;
using PelraRo.HostingFramework.Proxy.Advanced;
using Sage.ServiceModel;
using Sage.SystemModel;


namespace ZalriRix.Refresh.RefreshManager.NotifyChanged.ObjectChangedProxy
{
    #region subscription service proxy
    public sealed class RefreshSubscriptionServiceProxy : SubscriptionServiceProxy
        <ZalriRix.Refresh.RefreshServiceInterfaces.IRefreshSubscriptionService>, 
        ZalriRix.Refresh.RefreshServiceInterfaces.IRefreshSubscriptionService
    {
        /// <summary>
        /// Every constructor overload hands its arguments unchanged to the base constructor with
        /// the same shape.
        /// </summary>
        public RefreshSubscriptionServiceProxy(InstanceContext inputInstance)
            : 
            base(inputInstance)
        {
        }

        public RefreshSubscriptionServiceProxy(InstanceContext inputInstance, string endpointConfigurationName)
            : 
            base(inputInstance, endpointConfigurationName)
        {
        }

        public RefreshSubscriptionServiceProxy(InstanceContext inputInstance, string endpointConfigurationName, string remoteAddress)
            : 
            base(inputInstance, endpointConfigurationName, remoteAddress)
        {
        }

        public RefreshSubscriptionServiceProxy(InstanceContext inputInstance, string endpointConfigurationName, EndpointAddress remoteAddress)
            : 
            base(inputInstance, endpointConfigurationName, remoteAddress)
        {
        }

        public RefreshSubscriptionServiceProxy(InstanceContext inputInstance, System.ServiceModel.Channels.Binding binding, EndpointAddress remoteAddress)
            : 
            base(inputInstance, binding, remoteAddress)
        {
        }
        #region ISubscriptionService Members

         /// <summary>
         /// These ISubscriptionService members are implemented explicitly, so they can be reached
         /// only through an interface reference. Each one calls the base method with the same name
         /// and arguments.
         /// </summary>
         void ISubscriptionService.Connect()
        {
            base.Connect();
        }

         void ISubscriptionService.Subscribe(string databaseName)
        {
            base.Subscribe(databaseName);
        }

         void ISubscriptionService.KeepAlive()
        {
            base.KeepAlive();
        }

         void ISubscriptionService.Unsubscribe(string databaseName)
        {
            base.Unsubscribe(databaseName);
        }

         void ISubscriptionService.Disconnect()
        {
            base.Disconnect();
        }

        #endregion
    }
    #endregion

    #region service proxy factory params
    public sealed class RefreshSubscriptionServiceProxyFactoryParams : 
        ICatalogedServiceProxyFactoryParams<RefreshSubscriptionServiceProxy>
    {
        public string ServiceName
        {
            get
            {
                // Returns the same fixed name on every read; the cataloged factory receives it
                // through ICatalogedServiceProxyFactoryParams.
                return "SMBRefreshSubscriptionService";
            }
        }

        public RefreshSubscriptionServiceProxy Create(EndpointAddress endpointAddress, InstanceContext instanceContext)
        {
            // Builds a new binding on every call, with security turned off and reliable sessions
            // turned on by the second argument.
            System.ServiceModel.NetTcpBinding binding =
                new NetTcpBinding(SecurityMode.None, true);

            return new RefreshSubscriptionServiceProxy(instanceContext, binding, endpointAddress);
        }
    }
    #endregion

    #region service proxy factory
    /// <summary>
    /// Every behavior comes from the generic base; this type only fixes its two type arguments.
    /// </summary>
    public class RefreshSubscriptionServiceProxyFactory : CatalogedServiceProxyFactory
        <RefreshSubscriptionServiceProxy, RefreshSubscriptionServiceProxyFactoryParams>
    {
    }
    #endregion
}
