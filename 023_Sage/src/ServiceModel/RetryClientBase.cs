using System;
using System.ServiceModel;

namespace Sage.ServiceModel
{
    /// <summary>
    /// Base of the service proxies: holds a raw WCF proxy made by a creation function, and on a
    /// communication failure or timeout throws that proxy away, makes a new one and calls once
    /// more. A second failure is thrown as <see cref="CommunicationFailureException"/>. Faults
    /// the service sends back reach the caller unchanged.
    /// </summary>
    public abstract class RetryClientBase<T> : IDisposable
        where T : class
    {
        public delegate T CreationFunction();
        public delegate object RetvalMethodInvoker();
        public delegate void VoidMethodInvoker();

        private readonly CreationFunction _rawProxyCreationFunction;
        private T _rawProxy;

        protected RetryClientBase(CreationFunction rawProxyCreationFunction)
        {
            if (rawProxyCreationFunction == null)
                throw new ArgumentNullException("rawProxyCreationFunction");
            _rawProxyCreationFunction = rawProxyCreationFunction;
        }

        /// <summary>
        /// The current raw proxy, made on first use.
        /// </summary>
        protected T RawProxy
        {
            get
            {
                if (_rawProxy == null)
                    _rawProxy = _rawProxyCreationFunction();
                return _rawProxy;
            }
        }

        protected object RetvalCallRawProxy(RetvalMethodInvoker invoker)
        {
            for (int attempt = 1; ; attempt++)
            {
                try
                {
                    return invoker();
                }
                catch (FaultException)
                {
                    throw;
                }
                catch (Exception ex) when (ex is CommunicationException || ex is TimeoutException)
                {
                    Abort();
                    if (attempt == 2)
                        throw new CommunicationFailureException(ex.Message, ex);
                }
            }
        }

        protected void VoidCallRawProxy(VoidMethodInvoker invoker)
        {
            RetvalCallRawProxy(() => { invoker(); return null; });
        }

        /// <summary>
        /// Closes the raw proxy; one that cannot close (e.g. faulted) is aborted.
        /// </summary>
        public void Close()
        {
            ICommunicationObject communicationObject = _rawProxy as ICommunicationObject;
            if (communicationObject == null)
            {
                _rawProxy = null;
                return;
            }
            try
            {
                if (communicationObject.State == CommunicationState.Faulted)
                    communicationObject.Abort();
                else
                    communicationObject.Close();
            }
            catch (Exception)
            {
                communicationObject.Abort();
            }
            finally
            {
                _rawProxy = null;
            }
        }

        public void Abort()
        {
            ICommunicationObject communicationObject = _rawProxy as ICommunicationObject;
            _rawProxy = null;
            if (communicationObject != null)
                communicationObject.Abort();
        }

        public void Dispose()
        {
            Close();
        }
    }
}
