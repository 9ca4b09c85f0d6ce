// Stand-in for the Outlook interop assembly (Microsoft.Office.Interop.Outlook). Outlook is a COM
// server that is not installed here. Only the members the report engine and the main program
// (contact sync, mail, dropped mail items) call are present.
// Creating the Application fails the way the interop does when the COM class is not registered
// (COMException, REGDB_E_CLASSNOTREG), so callers take their "Outlook is not available" path.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Outlook
{
    public enum OlItemType { olMailItem = 0, olContactItem = 2 }

    public enum OlDefaultFolders { olFolderOutbox = 4, olFolderContacts = 10 }

    public enum OlUserPropertyType { olText = 1 }

    public enum OlSaveAsType { olMSG = 3 }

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

        public object CreateItem(OlItemType itemType) => itemType == OlItemType.olContactItem ? new ContactItem() : new MailItem();

        public _NameSpace Session { get; } = new _NameSpace();

        public Explorer ActiveExplorer() => new Explorer();
    }

    public class ApplicationClass : Application
    {
    }

    public class Explorer
    {
        public Selection Selection { get; } = new Selection();
    }

    /// <summary>The items selected in an explorer window.</summary>
    public class Selection : List<object>
    {
    }

    public class _NameSpace
    {
        public void Logon() { }

        public void Logoff() { }

        /// <summary>
        /// Whichever folder is asked for, this gives a new, empty, unnamed folder on every call,
        /// not the default folder Outlook stores.
        /// </summary>
        public MAPIFolder GetDefaultFolder(OlDefaultFolders folder) => new MAPIFolder();
    }

    public class MAPIFolder
    {
        public string Name { get; set; }
        public bool ShowAsOutlookAB { get; set; }
        public Folders Folders { get; } = new Folders();
        public Items Items { get; } = new Items();
    }

    public class Folders : IEnumerable
    {
        private readonly List<MAPIFolder> folders = new List<MAPIFolder>();

        public int Count => folders.Count;

        public MAPIFolder Add(string name, object type)
        {
            var folder = new MAPIFolder { Name = name };
            folders.Add(folder);
            return folder;
        }

        public IEnumerator GetEnumerator() => folders.GetEnumerator();
    }

    public class Items : IEnumerable
    {
        private readonly List<object> items = new List<object>();

        public int Count => items.Count;

        public object Add(object type)
        {
            object item = (type is OlItemType t && t == OlItemType.olContactItem) ? new ContactItem() : new MailItem();
            items.Add(item);
            return item;
        }

        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }

    public class _ContactItem
    {
        public string FullName { get; set; }
        public string JobTitle { get; set; }
        public string CompanyName { get; set; }
        public string Email1Address { get; set; }
        public string BusinessTelephoneNumber { get; set; }
        public string Business2TelephoneNumber { get; set; }
        public string BusinessFaxNumber { get; set; }
        public string MobileTelephoneNumber { get; set; }
        public string BusinessAddressStreet { get; set; }
        public string BusinessAddressCity { get; set; }
        public string BusinessAddressState { get; set; }
        public string BusinessAddressPostalCode { get; set; }
        public UserProperties UserProperties { get; } = new UserProperties();

        /// <summary>
        /// Save and Delete do nothing here, whereas in Outlook they store or remove the contact.
        /// </summary>
        public void Save() { }

        public void Delete() { }
    }

    public class ContactItem : _ContactItem
    {
    }

    public class UserProperty
    {
        public string Name { get; set; }
        public object Value { get; set; }
    }

    public class UserProperties
    {
        private readonly Dictionary<string, UserProperty> properties = new Dictionary<string, UserProperty>();

        /// <summary>
        /// Only a string name finds a property here, whereas Outlook also takes a one-based number
        /// as the index.
        /// </summary>
        public UserProperty this[object name] => Find(name as string, null);

        public UserProperty Add(string name, OlUserPropertyType type, object addToFolderFields, object displayFormat)
        {
            var property = new UserProperty { Name = name };
            properties[name] = property;
            return property;
        }

        public UserProperty Find(string name, object custom)
        {
            UserProperty property;
            return name != null && properties.TryGetValue(name, out property) ? property : null;
        }
    }

    public class Recipient
    {
        public string Name { get; set; }
    }

    /// <summary>
    /// Being a List, this collection indexes from zero, whereas Outlook's Recipients collection
    /// indexes from one.
    /// </summary>
    public class Recipients : List<Recipient>
    {
        public Recipient Add(string name)
        {
            var recipient = new Recipient { Name = name };
            base.Add(recipient);
            return recipient;
        }
    }

    public class _MailItem
    {
        /// <summary>
        /// SaveAs and Send always throw here, whereas Outlook writes the file or sends the message.
        /// </summary>
        public void SaveAs(string path, object type)
        {
            throw new COMException("Outlook is not installed.", unchecked((int)0x80040154));
        }
    }

    public class MailItem : _MailItem
    {
        public Recipients Recipients { get; } = new Recipients();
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
        /// <summary>
        /// Every argument is dropped and nothing is attached, unlike Outlook, which adds the
        /// attachment and returns it.
        /// </summary>
        public void Add(object source, object type, object position, object displayName) { }
    }

    public class Inspector
    {
        public void Close(OlInspectorClose saveMode) { }
    }
}
