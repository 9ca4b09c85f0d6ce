using System;
using System.ServiceModel;

namespace Sage.ServiceModel
{
    /// <summary>
    /// A service call that still failed to communicate after <see cref="RetryClientBase{T}"/>
    /// made a new proxy and tried again.
    /// </summary>
    [Serializable]
    public class CommunicationFailureException : CommunicationException
    {
        public CommunicationFailureException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
