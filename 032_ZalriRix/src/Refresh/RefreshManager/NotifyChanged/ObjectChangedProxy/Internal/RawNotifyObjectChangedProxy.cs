/*
 * Passes each refresh contract call unchanged to the WCF channel that ClientBase builds for
 * IRefreshAsync, so this type adds no logic of its own. Join can be called directly or as a
 * Begin/End pair, while Say and Leave have only direct forms.
 */
using System;
using System.Linq;
using System.ServiceModel;
using ZalriRix.Refresh.RefreshServiceInterfaces;
using System.ServiceModel.Channels;

namespace ZalriRix.Refresh.RefreshManager.NotifyChanged.ObjectChangedProxy.Internal
{
    /// <summary>
    /// Join: Refresh service (server) --> Refresh Manager (client) == 2-Way.
    /// Leave: Refresh service (server) --> Refresh Manager (client) == 2-Way.
    /// Say: Refresh service (server) --> Refresh Manager (client) == 2-Way.
    /// </summary>
    internal sealed class RawNotifyObjectChangedProxy : ClientBase<IRefreshAsync>, IRefreshAsync, IRefresh
    {
        /// <summary>
        /// Takes the contract's endpoint from the application configuration.
        /// </summary>
        public RawNotifyObjectChangedProxy()
        {
        }

        public RawNotifyObjectChangedProxy(string endpointConfigurationName)
            : base(endpointConfigurationName)
        {
        }

        public RawNotifyObjectChangedProxy(string endpointConfigurationName, string remoteAddress)
            : base(endpointConfigurationName, remoteAddress)
        {
        }

        public RawNotifyObjectChangedProxy(string endpointConfigurationName, EndpointAddress remoteAddress)
            : base(endpointConfigurationName, remoteAddress)
        {
        }

        /// <summary>
        /// Builds the endpoint in code, so no configuration entry is needed.
        /// </summary>
        public RawNotifyObjectChangedProxy(Binding binding, EndpointAddress remoteAddress)
            : base(binding, remoteAddress)
        {
        }

        #region IRefresh Members

        #region Join

        /// <summary>
        /// Returns without waiting; callback runs on completion and asyncState is carried in the
        /// returned IAsyncResult.
        /// </summary>
        public IAsyncResult BeginJoin(string name, AsyncCallback callback, object asyncState)
        {
            return Channel.BeginJoin(name, callback, asyncState);
        }

        /// <summary>
        /// Needs the IAsyncResult from BeginJoin and yields that call's string array, surfacing any
        /// failure here.
        /// </summary>
        public string[] EndJoin(IAsyncResult asyncResult)
        {
            return Channel.EndJoin(asyncResult);
        }

        public string[] Join(string name)
        {
            return Channel.Join(name);
        }

        #endregion Join

        #region Say

        public void Say(string name, string type, string database, string id, string msg)
        {
            Channel.Say(name, type, database, id, msg);
        }

        #endregion Say

        #region Leave

        public void Leave(string name)
        {
            Channel.Leave(name);
        }

        #endregion Leave

        #endregion IRefresh Members
    }
}
