/*
 * Holds an XML-serializable list of Copy elements and five employee counts, which are written as
 * attributes of the element that holds them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace AuditFileDLL
{
    /// <summary>
    /// The copies filed so far and the employee counts of the last completed package.
    /// </summary>
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class Status
    {
        public Status()
        {
            // Copies starts out as an empty list, so code can add copies to a new Status without
            // checking for null first.
            Copies = new List<Copy>();
        }

        /// <summary>
        /// Each Copy is written as its own unqualified "Copy" element directly under the Status
        /// element, with no wrapping list element around the copies.
        /// </summary>
        [XmlElement("Copy", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public List<Copy> Copies { get; set; }

        [XmlAttribute]
        public int EmployeeCount { get; set; }

        [XmlAttribute]
        public int CorrectedCount { get; set; }

        /// <summary>
        /// In XML this attribute is spelled "EW2EmployeeCount". Renaming the property leaves the
        /// XML name unchanged.
        /// </summary>
        [XmlAttribute("EW2EmployeeCount")]
        public int Ew2EmployeeCount { get; set; }

        [XmlAttribute]
        public int StateEmployeeCount { get; set; }

        [XmlAttribute]
        public int LocalEmployeeCount { get; set; }
    }
}
