using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;

namespace AuditFileDLL
{
    /// <summary>
    /// One copy of a filing as recorded in the history. It holds a History entry for each form of
    /// that filing.
    /// </summary>
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class Copy
    {
        bool m_isEfiled = false;
        string aufpath;

        /// <summary>
        /// The serializer needs a parameterless constructor. The list is created here so it is
        /// never null.
        /// </summary>
        public Copy()
        {
            Histories = new List<History>();
        }
        /// <summary>
        /// Takes the filing's flags and identity. Replaceable, Deleted and AufPath are left at
        /// their defaults.
        /// </summary>
        public Copy(Filing filing)
        {
            Histories = new List<History>();
            Type = filing.Type;
            Identifier = filing.Identifier;
            Date = filing.Date;
            Afid = filing.Afid;
            Printed = filing.Printed;
            Efiled = filing.Efiled;
            Corrected = filing.Corrected;
            Replacement = filing.Replacement;

            // Adds one History per form, in the filing's form order.
            foreach (Form form in filing.Forms)
            {
                Histories.Add(new History(form));
            }
        }

        [XmlElement("History", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public List<History> Histories { get; set; }

        [XmlAttribute]
        public FilingType Type { get; set; }

        [XmlAttribute]
        public string Identifier { get; set; }

        [XmlAttribute]
        [XmlIgnore]
        public DateTime Date { get; set; }

        /// <summary>
        /// Custom serialization property for the Date.  
        /// Converts to/from XSD dateTime format.
        /// </summary>
        [XmlAttribute("Date")]
        public string DateSerialize
        {
            // Written as month/day/year with a 24-hour clock, for example "03/05/2021 14:07:09".
            get { return string.Format(CultureInfo.InvariantCulture, "{0:MM/dd/yyyy HH:mm:ss}", Date); }
            // Dashes are turned into slashes first, so "03-05-2021 14:07:09" also reads back.
            set { Date = XmlConvert.ToDateTime(value.Replace('-', '/'), "MM/dd/yyyy HH:mm:ss"); }
        }

        [XmlAttribute]
        [XmlIgnore]
        public int Afid { get; set; }

        /// <summary>
        /// Custom serialization property for the Afid.  
        /// Converts to/from a string.
        /// </summary>
        [XmlAttribute("AFID")]
        public string AfidSerialize
        {
            get { return Afid.ToString(); }
            set { Afid = XmlConvert.ToInt32(value); }
        }

        [XmlAttribute]
        [XmlIgnore]
        public bool Printed { get; set; }

        /// <summary>
        /// Custom serialization property for the Printed.  
        /// Converts to/from XSD boolean format (0 or 1).
        /// </summary>
        [XmlAttribute("Printed")]
        public string PrintedSerialize
        {
            // Written as "1" or "0". XmlConvert.ToBoolean also accepts "true" and "false" on
            // reading.
            get { return Printed ? "1" : "0"; }
            set { Printed = XmlConvert.ToBoolean(value); }
        }

        [XmlAttribute]
        [XmlIgnore]
        public bool Efiled
        {
            get { return m_isEfiled; }
            set 
            { 
                m_isEfiled = value;
            }
        }

        /// <summary>
        /// Custom serialization property for the finalized.  
        /// Converts to/from XSD boolean format (0 or 1).
        /// </summary>
        [XmlAttribute("Efiled")]
        public string EfiledSerialize
        {
            get { return Efiled ? "1" : "0"; }
            set { Efiled = XmlConvert.ToBoolean(value); }
        }

        [XmlAttribute]
        [XmlIgnore]
        public bool Corrected { get; set; }

        /// <summary>
        /// Custom serialization property for the Corrected.  
        /// Converts to/from XSD boolean format (0 or 1).
        /// </summary>
        [XmlAttribute("Corrected")]
        public string CorrectedSerialize
        {
            get { return Corrected ? "1" : "0"; }
            set { Corrected = XmlConvert.ToBoolean(value); }
        }

        [XmlAttribute]
        [XmlIgnore]
        public bool Replaceable { get; set; }

        /// <summary>
        /// Custom serialization property for the Replaceable.  
        /// Converts to/from XSD boolean format (0 or 1).
        /// </summary>
        [XmlAttribute("Replaceable")]
        public string ReplaceableSerialize
        {
            get { return Replaceable ? "1" : "0"; }
            set { Replaceable = XmlConvert.ToBoolean(value); }
        }

        [XmlAttribute]
        [XmlIgnore]
        public bool Replacement { get; set; }

        /// <summary>
        /// Custom serialization property for the Replacement.  
        /// Converts to/from XSD boolean format (0 or 1).
        /// </summary>
        [XmlAttribute("Replacement")]
        public string ReplacementSerialize
        {
            get { return Replacement ? "1" : "0"; }
            set { Replacement = XmlConvert.ToBoolean(value); }
        }

        [XmlAttribute]
        [XmlIgnore]
        public bool Deleted { get; set; }

        /// <summary>
        /// Custom serialization property for the Deleted.  
        /// Converts to/from XSD boolean format (0 or 1).
        /// </summary>
        [XmlAttribute("Deleted")]
        public string DeletedSerialize
        {
            get { return Deleted ? "1" : "0"; }
            set { Deleted = XmlConvert.ToBoolean(value); }
        }

        /// <summary>
        /// Custom serialization property for the AUF path.
        /// </summary>
        [XmlAttribute("AUFPath")]
        public string AufPath
        {
            // The field holds the relative form. The getter always expands it.
            get
            {
                // Make sure the application directory is expanded to a full path.
                return PathHandling.ConvertPathToAbsolute(aufpath);
            }
            set
            {
                aufpath = PathHandling.ConvertPathToRelative(value);
            }
        }
    }
}
