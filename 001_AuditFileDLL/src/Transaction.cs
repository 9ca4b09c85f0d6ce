using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace AuditFileDLL
{
    /// <summary>
    /// One step in the audit trail: what was done (Action), the package it worked on and the
    /// status of the copies after it.
    /// </summary>
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class Transaction
    {
        public enum ActionType
        {
            Filing,
            Printing,
            BugFix,
            ServerDeletion,
            StatusChange
        }

        public Transaction()
        {
            Package = new Package();
            Status = new Status();
        }

        [XmlAttribute]
        public ActionType Action { get; set; }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Package Package { get; set; }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Status Status { get; set; }
    }
}
