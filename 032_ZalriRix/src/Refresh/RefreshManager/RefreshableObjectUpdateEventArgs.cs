/*
 * Event data that carries a RefreshMessage; the constructor stores it through the settable Message
 * property.
 */
using System;
using ZalriRix.RefreshManager;

namespace ZalriRix.Refresh.RefreshManager
{
    public class RefreshableObjectUpdateEventArgs : EventArgs
    {
        RefreshMessage _message;
        public RefreshableObjectUpdateEventArgs(RefreshMessage _message)
        {
            Message = _message;
        }

        public RefreshMessage Message
        {
            get { return _message; }
            set { _message = value; }
        }
    }
}
