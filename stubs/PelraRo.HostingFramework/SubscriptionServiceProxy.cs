// Stand-in for the subscription proxy of the hosting framework (see CatalogedServiceProxyFactory.cs).
// A duplex WCF client whose calls go straight to the channel.
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace PelraRo.HostingFramework.Proxy.Advanced
{
    /// <summary>
    /// The publish/subscribe session every subscription service offers.
    /// </summary>
    [ServiceContract(Namespace = "http://PelraRo.HostingFramework.com")]
    public interface ISubscriptionService
    {
        [OperationContract(IsInitiating = true)]
        void Connect();

        [OperationContract]
        void Subscribe(string databaseName);

        [OperationContract]
        void KeepAlive();

        [OperationContract]
        void Unsubscribe(string databaseName);

        [OperationContract(IsTerminating = true)]
        void Disconnect();
    }

    public class SubscriptionServiceProxy<T> : DuplexClientBase<T> where T : class, ISubscriptionService
    {
        public SubscriptionServiceProxy(InstanceContext inputInstance) : base(inputInstance) { }

        public SubscriptionServiceProxy(InstanceContext inputInstance, string endpointConfigurationName)
            : base(inputInstance, endpointConfigurationName) { }

        public SubscriptionServiceProxy(InstanceContext inputInstance, string endpointConfigurationName, string remoteAddress)
            : base(inputInstance, endpointConfigurationName, remoteAddress) { }

        public SubscriptionServiceProxy(InstanceContext inputInstance, string endpointConfigurationName, EndpointAddress remoteAddress)
            : base(inputInstance, endpointConfigurationName, remoteAddress) { }

        public SubscriptionServiceProxy(InstanceContext inputInstance, Binding binding, EndpointAddress remoteAddress)
            : base(inputInstance, binding, remoteAddress) { }

        public void Connect() { Channel.Connect(); }
        public void Subscribe(string databaseName) { Channel.Subscribe(databaseName); }
        public void KeepAlive() { Channel.KeepAlive(); }
        public void Unsubscribe(string databaseName) { Channel.Unsubscribe(databaseName); }
        public void Disconnect() { Channel.Disconnect(); }
    }
}
