using ZalriRix.Messaging;

namespace ZalriRix.BusinessLogic
{
    // The message box button and answer numbers under the names this part's callers use.
    internal static class CommandButtons
    {
        public const int YesNoCancel = MBMessageBox.mbYesNoCancel, YesNo = MBMessageBox.mbYesNo;
    }

    internal static class DialogResults
    {
        public const int Yes = MBMessageBox.mbYes, No = MBMessageBox.mbNo;
    }
}
