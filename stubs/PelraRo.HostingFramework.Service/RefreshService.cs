// Stand-in for the refresh service that the hosting framework's service host serves beside the
// licence service: the service the main program's refresh manager (032, with 071's proxies) reaches
// under the names SMBRefreshService (IRefresh: Join, Leave, Say) and SMBRefreshSubscriptionService
// (the duplex subscription, whose callbacks are IRefreshCallback: Receive, UserEnter, UserLeave).
// Only the members those proxies call. It keeps the joined names and the subscribers' callbacks in
// memory: Join answers the names already joined and tells the subscribers UserEnter, Leave tells
// them UserLeave, and Say hands Receive to every subscriber. A publisher joins over its own
// channel, which carries no callback, so the service can't tell which subscription is the
// sender's: each client's handlers drop their own machine's messages (DispatchBoard's
// ShouldRefreshDispatchBoard). The database a client subscribes with is not used.
using System;
using System.Collections.Generic;
using System.ServiceModel;
using ZalriRix.Refresh.RefreshServiceInterfaces;

namespace PelraRo.HostingFramework.Service
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public sealed class RefreshService : IRefresh, IRefreshSubscriptionService
    {
        private readonly List<string> _names = new List<string>();
        private readonly List<IRefreshCallback> _subscribers = new List<IRefreshCallback>();

        public string[] Join(string name)
        {
            string[] joined;
            lock (_names)
            {
                joined = _names.ToArray();
                _names.Add(name);
            }
            Tell(callback => callback.UserEnter(name));
            return joined;
        }

        public void Leave(string name)
        {
            lock (_names)
                _names.Remove(name);
            Tell(callback => callback.UserLeave(name));
        }

        public void Say(string name, string type, string database, string id, string msg)
        {
            Tell(callback => callback.Receive(name, type, database, id, msg));
        }

        public void Connect() { }

        public void Subscribe(string databaseName)
        {
            IRefreshCallback callback = OperationContext.Current.GetCallbackChannel<IRefreshCallback>();
            lock (_subscribers)
            {
                if (!_subscribers.Contains(callback))
                    _subscribers.Add(callback);
            }
        }

        public void KeepAlive() { }

        public void Unsubscribe(string databaseName)
        {
            lock (_subscribers)
                _subscribers.Remove(OperationContext.Current.GetCallbackChannel<IRefreshCallback>());
        }

        public void Disconnect()
        {
            Unsubscribe(null);
        }

        /// <summary>Calls every subscriber; one whose channel fails is dropped.</summary>
        private void Tell(Action<IRefreshCallback> call)
        {
            IRefreshCallback[] subscribers;
            lock (_subscribers)
                subscribers = _subscribers.ToArray();
            foreach (IRefreshCallback callback in subscribers)
            {
                try
                {
                    call(callback);
                }
                catch (Exception ex) when (ex is CommunicationException || ex is TimeoutException || ex is ObjectDisposedException)
                {
                    lock (_subscribers)
                        _subscribers.Remove(callback);
                }
            }
        }
    }
}
