/*
 * Plain data holder: sender name, data type, data id and message type.
 */
namespace ZalriRix.Refresh.RefreshManager
{
    class MessageToSend
    {
        public string SenderName;
        public string DataType;
        public string DataId;
        public string MsgType;
    } // MessageToSend
} // ZalriRix.Refresh.RefreshManager
