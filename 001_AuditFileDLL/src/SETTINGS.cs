/*
 * Holds shared constants, enums and XML-serializable classes. Each enum member has an XmlEnum
 * attribute, so XmlSerializer writes the given code instead of the member name. SubmissionStatus
 * carries ein and year as attributes plus repeated Copy elements. Each Copy's flags are serialized
 * through string shadow properties.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Security.Cryptography;
using System.ServiceModel;
using System.Xml.Serialization;
using AuditFileDLL.CalvitroSubmissionStatus;
using AuditFileDLL.BratalinSupportServices;

namespace AuditFileDLL
{
    internal static class Const
    {
        internal const string PROXY_KEY_LOCATION = @"Software\Microsoft\Windows\CurrentVersion\Internet Settings";
    }
    #region Enums
    public enum FormType
    {
        [XmlEnum("0")]Unknown = 0,
        [XmlEnum("1")]W2 = 1,
        [XmlEnum("2")]W3 = 2,
        [XmlEnum("3")]Notice = 3,
        [XmlEnum("4")]Form1099 = 4,
        [XmlEnum("5")]Form1096 = 5,
        [XmlEnum("6")]Instructions = 6,
        [XmlEnum("7")]Divider = 7,
        [XmlEnum("8")]W2C = 8,
        [XmlEnum("9")]W3C = 9,

        /// <summary>
        /// Codes jump from 9 to 20 and from 25 to 30, so the values are not contiguous. Each
        /// XmlEnum text matches its integer value.
        /// </summary>
        [XmlEnum("20")]T4 = 20,
        [XmlEnum("21")]T4Sum = 21,
        [XmlEnum("22")]T5 = 22,
        [XmlEnum("23")]T5Sum = 23,
        [XmlEnum("24")]Rl1 = 24,
        [XmlEnum("25")]Rl1Sum = 25,

        [XmlEnum("30")]AcaRecipient = 30,
        [XmlEnum("31")]AcaSummary = 31,
        [XmlEnum("32")]AcaNotice = 32,
    }

    public enum FilingType
    {
        [XmlEnum("0")]Unknown = 0,
        [XmlEnum("1")]Federal = 1,
        [XmlEnum("2")]State=2,
        [XmlEnum("3")]Local=3,
        [XmlEnum("4")]Employee=4,
        [XmlEnum("5")]Employer=5,
        [XmlEnum("6")]Efiling = 6,
        [XmlEnum("7")]Recipient=7,
        [XmlEnum("8")]Payer=8,
    }

    public enum FormFlags
    {
        [XmlEnum("0")] None = 0,
        [XmlEnum("1")] Background = 1,
        [XmlEnum("2")] Editable = 2,
        [XmlEnum("3")] Readonly = 3,
        [XmlEnum("4")] Record = 4,
    }

    /// <summary>
    /// The first five members serialize as text codes, such as Federal to "FED", and the rest as
    /// digit strings, so Employer is written as "5".
    /// </summary>
    public enum SubmitionStatusFilingType
    {
        [XmlEnum("UNKNOWN")]Unknown = 0,
        [XmlEnum("FED")]Federal = 1,
        [XmlEnum("STATE")]State = 2,
        [XmlEnum("LOCAL")]Local = 3,
        [XmlEnum("EMP")]Employee = 4,
        [XmlEnum("5")]Employer = 5,
        [XmlEnum("6")]Efiling = 6,
        [XmlEnum("7")]Recipient = 7,
        [XmlEnum("8")]Payer = 8,
    }
    #endregion

    namespace CalvitroSubmissionStatus
    {
        [Serializable()]
        public class SubmissionStatus
        {
            [XmlAttribute("ein")]
            public string Ein { get; set; }
            [XmlAttribute("year")]
            public string Year { get; set; }
            /// <summary>
            /// No wrapper element is used: every Copy child element becomes one list entry, written
            /// without a namespace qualifier.
            /// </summary>
            [XmlElement("Copy", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
            public List<Copy> Copies { get; set; }
        }

        [Serializable()]
        public class Copy
        {
            [XmlAttribute()]
            public int Afid { get; set; }
            [XmlAttribute()]
            public SubmitionStatusFilingType CopyType { get; set; }
            [XmlAttribute()]
            public string CopyCode { get; set; }

            /// <summary>
            /// XmlIgnore keeps XmlSerializer from writing this bool directly; the string property
            /// below carries the attribute.
            /// </summary>
            [XmlAttribute()]
            [XmlIgnore()]
            public bool IsDeleted { get; set; }
            /// <summary>
            /// The getter writes "True" or "False". The setter lowercases the text first, because
            /// XmlConvert.ToBoolean accepts only "true", "false", "1" or "0", so "True" reads back
            /// as true. Other text throws a FormatException.
            /// </summary>
            [XmlAttribute("IsDeleted")]
            public string IsDeletedSerialize { get { if (!IsDeleted) return "False"; else return "True"; } set { IsDeleted = XmlConvert.ToBoolean(value.ToLower()); } }

            [XmlAttribute()]
            [XmlIgnore()]
            public bool IsReplaceable { get; set; }
            /// <summary>
            /// Same round trip as IsDeletedSerialize.
            /// </summary>
            [XmlAttribute("IsReplaceable")]
            public string IsReplaceableSerialize { get { if (!IsReplaceable) return "False"; else return "True"; } set { IsReplaceable = XmlConvert.ToBoolean(value.ToLower()); } }
        }
    }
}
