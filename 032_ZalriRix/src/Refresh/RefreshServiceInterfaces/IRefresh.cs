using System.ServiceModel;
using PelraRo.HostingFramework.Proxy.Advanced;

namespace ZalriRix.Refresh.RefreshServiceInterfaces
{
    /// <summary>
    /// The refresh service on the licence server: a client joins under a name, says what changed,
    /// and leaves. Join returns the names already joined.
    /// </summary>
    [ServiceContract(Namespace = "http://PelraRo.HostingFramework.com")]
    public interface IRefresh
    {
        [OperationContract]
        string[] Join(string name);

        [OperationContract(IsOneWay = true)]
        void Leave(string name);

        [OperationContract(IsOneWay = true)]
        void Say(string name, string type, string database, string id, string msg);
    }

    /// <summary>
    /// What the refresh service sends to each subscriber.
    /// </summary>
    public interface IRefreshCallback
    {
        [OperationContract(IsOneWay = true)]
        void Receive(string senderName, string type, string database, string id, string message);

        [OperationContract(IsOneWay = true)]
        void UserEnter(string name);

        [OperationContract(IsOneWay = true)]
        void UserLeave(string name);
    }

    /// <summary>
    /// The subscription side of the refresh service; notifications come back through
    /// IRefreshCallback.
    /// </summary>
    [ServiceContract(Namespace = "http://PelraRo.HostingFramework.com", CallbackContract = typeof(IRefreshCallback))]
    public interface IRefreshSubscriptionService : ISubscriptionService
    {
    }
}
