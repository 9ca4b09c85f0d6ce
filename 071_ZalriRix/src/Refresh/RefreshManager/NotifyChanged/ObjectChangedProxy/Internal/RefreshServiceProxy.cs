/*
 * Provides two client proxies for the refresh service, each exposing Join, Leave, Say and the
 * asynchronous Join pair. RawNotifyObjectChangedProxy is a plain WCF ClientBase whose members
 * forward straight to its channel. RefreshServiceProxy is the public one: it stores a function
 * that creates raw proxies and sends every call through RetryClientBase's call helpers as a
 * delegate. The params class connects the two, and the factory type closes
 * CatalogedServiceProxyFactory over them.
 */
using System;
using System.ServiceModel;
using PelraRo.HostingFramework.Proxy.Advanced;


namespace ZalriRix.Refresh.RefreshManager.NotifyChanged.ObjectChangedProxy.Internal
{
    #region client proxy

    /// <summary>
    /// Internal, so it is visible only inside this assembly. Each constructor passes its arguments
    /// to the ClientBase overload with the same shape.
    /// </summary>
    internal sealed class RawNotifyObjectChangedProxy : ClientBase<IRefreshAsync>, IRefreshAsync, ZalriRix.Refresh.RefreshServiceInterfaces.IRefresh
    {
        public RawNotifyObjectChangedProxy()
        {
        }

        public RawNotifyObjectChangedProxy(string endpointConfigurationName) :
            base(endpointConfigurationName)
        {
        }

        public RawNotifyObjectChangedProxy(string endpointConfigurationName, string remoteAddress) :
            base(endpointConfigurationName, remoteAddress)
        {
        }

        public RawNotifyObjectChangedProxy(string endpointConfigurationName, EndpointAddress remoteAddress) :
            base(endpointConfigurationName, remoteAddress)
        {
        }

        public RawNotifyObjectChangedProxy(System.ServiceModel.Channels.Binding binding, EndpointAddress remoteAddress) :
            base(binding, remoteAddress)
        {
        }

        public System.IAsyncResult BeginJoin(string name, AsyncCallback callback, object asyncState)
        {
            // BeginJoin and EndJoin work as a pair: the IAsyncResult returned here is the value
            // EndJoin expects to be given back.
            return base.Channel.BeginJoin(name, callback, asyncState);
        }

        public string[] EndJoin(System.IAsyncResult asyncResult)
        {
            return base.Channel.EndJoin(asyncResult);
        }

        public string[] Join(string name)
        {
            return base.Channel.Join(name);
        }

        public void Leave(string name)
        {
            base.Channel.Leave(name);
        }
        public void Say(string name, string type, string database, string id, string msg)
        {
            base.Channel.Say(name, type, database, id, msg);
        }
    }
    #endregion
}

namespace ZalriRix.Refresh.RefreshManager.NotifyChanged.ObjectChangedProxy
{
    #region service proxy
    public sealed class RefreshServiceProxy : Sage.ServiceModel.RetryClientBase<IRefreshAsync>, IRefreshAsync, ZalriRix.Refresh.RefreshServiceInterfaces.IRefresh
    {
        /// <summary>
        /// The creation function is handed to the base class, and this type keeps no other state.
        /// </summary>
        public RefreshServiceProxy(CreationFunction rawProxyCreationFunction) :
            base(rawProxyCreationFunction)
        {
        }

        public System.IAsyncResult BeginJoin(string name, AsyncCallback callback, object asyncState)
        {
            // Each call is wrapped in a delegate instead of being made directly, so
            // RetvalCallRawProxy decides when it runs against RawProxy. Its object result is then
            // cast back to the interface's return type.
            return (System.IAsyncResult)RetvalCallRawProxy(new RetvalMethodInvoker(delegate { return RawProxy.BeginJoin(name, callback, asyncState); }));
        }

        public string[] EndJoin(System.IAsyncResult result)
        {
            return (string[])RetvalCallRawProxy(new RetvalMethodInvoker(delegate { return RawProxy.EndJoin(result); }));
        }

        public string[] Join(string name)
        {
            return (string[])RetvalCallRawProxy(new RetvalMethodInvoker(delegate { return RawProxy.Join(name); }));
        }

        public void Leave(string name)
        {
            // Void members go through VoidCallRawProxy in the same way, with no result to cast.
            VoidCallRawProxy(new VoidMethodInvoker(delegate { RawProxy.Leave(name); }));
        }

        public void Say(string name, string type, string database, string id, string msg)
        {
            VoidCallRawProxy(new VoidMethodInvoker(delegate { RawProxy.Say(name, type, database, id, msg); }));
        }
    }
    #endregion

    #region service proxy factory params
    public sealed class RefreshServiceProxyFactoryParams : ICatalogedServiceProxyFactoryParams<RefreshServiceProxy>
    {
        public string ServiceName
        {
            get
            {
                return "SMBRefreshService";
            }
        }

        public RefreshServiceProxy Create(EndpointAddress endpointAddress, InstanceContext instanceContext)
        {
            System.ServiceModel.NetTcpBinding binding =
                new NetTcpBinding(SecurityMode.None, true);

            // The delegate captures the binding and the address, so every raw proxy it creates
            // shares this one binding instance and targets the same endpoint.
            return new RefreshServiceProxy(
                delegate { return new Internal.RawNotifyObjectChangedProxy(binding, endpointAddress); });
        }
    }
    #endregion

    #region service proxy factory
    /// <summary>
    /// Every behavior comes from the generic base; this type only fixes its two type arguments.
    /// </summary>
    public class RefreshServiceProxyFactory : CatalogedServiceProxyFactory<RefreshServiceProxy, RefreshServiceProxyFactoryParams>
    {
    }
    #endregion
}
