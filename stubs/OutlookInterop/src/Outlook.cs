// Stand-in for the Outlook interop assembly (Microsoft.Office.Interop.Outlook). Outlook is a COM
// server that is not installed here. Only the members the report engine calls are present.
// Creating the Application fails the way the interop does when the COM class is not registered
// (COMException, REGDB_E_CLASSNOTREG), so callers take their "Outlook is not available" path.
using System;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Outlook
{
    public enum OlItemType { olMailItem = 0 }

    public enum OlDefaultFolders { olFolderOutbox = 4 }

    public enum OlImportance { olImportanceLow = 0, olImportanceNormal = 1, olImportanceHigh = 2 }

    public enum OlAttachmentType { olByValue = 1 }

    public enum OlInspectorClose { olSave = 0, olDiscard = 1, olPromptForSave = 2 }

    public class Application
    {
        public Application()
        {
            throw new COMException("Class not registered: Outlook is not installed.", unchecked((int)0x80040154));
        }

        public _NameSpace GetNamespace(string type) => new _NameSpace();

        public object CreateItem(OlItemType itemType) => new MailItem();
    }

    public class _NameSpace
    {
        public void Logon() { }

        public void Logoff() { }

        public MAPIFolder GetDefaultFolder(OlDefaultFolders folder) => new MAPIFolder();
    }

    public class MAPIFolder
    {
    }

    public class MailItem
    {
        public string To { get; set; }
        public string CC { get; set; }
        public string Subject { get; set; }
        public string HTMLBody { get; set; }
        public bool ReadReceiptRequested { get; set; }
        public DateTime DeferredDeliveryTime { get; set; }
        public OlImportance Importance { get; set; }
        public Attachments Attachments { get; } = new Attachments();
        public Inspector GetInspector { get; } = new Inspector();

        public void Display(object modal = null) { }

        public void Send()
        {
            throw new COMException("Outlook is not installed.", unchecked((int)0x80040154));
        }
    }

    public class Attachments
    {
        public void Add(object source, object type, object position, object displayName) { }
    }

    public class Inspector
    {
        public void Close(OlInspectorClose saveMode) { }
    }
}
