/*
 * Event data holding one RefreshMessage. The property is settable, so a handler can replace the
 * message that later handlers of the same instance see.
 */
using System;

namespace ZalriRix.Refresh.RefreshManager
{
    public class RefreshableObjectUpdateEventArgs : EventArgs
    {
        private ZalriRix.RefreshManager.RefreshMessage _message;
        
        /// <summary>
        /// The parameter's name matches the field's, so the value is stored through the Message
        /// property.
        /// </summary>
        public RefreshableObjectUpdateEventArgs(ZalriRix.RefreshManager.RefreshMessage _message)
        {
            this.Message = _message;
        }

        public ZalriRix.RefreshManager.RefreshMessage Message
        {
            get
            {
                return _message;
            }
            set
            {
                _message = value;
            }
        }
    }
}
