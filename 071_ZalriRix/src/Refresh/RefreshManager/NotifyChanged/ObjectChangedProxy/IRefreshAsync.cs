/*
 * Client contract that adds an asynchronous Begin/End form of IRefresh.Join under the WCF async
 * pattern.
 */
namespace ZalriRix.Refresh.RefreshManager.NotifyChanged.ObjectChangedProxy {
    using System;
    using System.ServiceModel;
    
    
    [System.ServiceModel.ServiceContractAttribute()]
    public interface IRefreshAsync : ZalriRix.Refresh.RefreshServiceInterfaces.IRefresh {
        
        /// <summary>
        /// With AsyncPattern=true, this method and EndJoin map to one Join operation, so Action and
        /// ReplyAction must match what the service uses.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://PelraRo.HostingFramework.com/IRefresh/Join", ReplyAction="http://PelraRo.HostingFramework.com/IRefresh/JoinResponse")]
        System.IAsyncResult BeginJoin(string name, System.AsyncCallback callback, object asyncState);
        
        /// <summary>
        /// Completes a BeginJoin and returns the same string array the synchronous Join returns.
        /// </summary>
        string[] EndJoin(System.IAsyncResult result);
    }
}
