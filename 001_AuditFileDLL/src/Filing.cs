using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Xml;
using System.Xml.Serialization;

namespace AuditFileDLL
{
    /// <summary>
    /// One filing in a package: its forms and its print, e-file and records outcomes.
    /// </summary>
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class Filing
    {
 	    private string aufpath;

        /// <summary>
        /// Forms starts empty rather than null, so callers can enumerate it straight away.
        /// </summary>
        public Filing()
        {
            Forms = new List<Form>();
        }

        [XmlElement("Form", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public List<Form> Forms { get; set; }

        [XmlAttribute]
        public FilingType Type { get; set; }

        [XmlAttribute]
        public String Identifier { get; set; }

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
            // Uses the same month/day/year text as Copy and Package, for example "03/05/2021
            // 14:07:09".
            get { return string.Format(CultureInfo.InvariantCulture, "{0:MM/dd/yyyy HH:mm:ss}", Date); }
            // Dashes are accepted in place of slashes when reading.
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
            // Written as "1" or "0". "true" and "false" are also read.
            get { return Printed ? "1" : "0"; }
            set { Printed = XmlConvert.ToBoolean(value); }
        }

        [XmlAttribute]
        [XmlIgnore]
        public bool Efiled { get; set; }

        /// <summary>
        /// Custom serialization property for the Efiled.  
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
        public bool Records { get; set; }

        /// <summary>
        /// Custom serialization property for the Records.  
        /// Converts to/from XSD boolean format (0 or 1).
        /// </summary>
        [XmlAttribute("Records")]
        public string RecordsSerialize
        {
            get { return Records ? "1" : "0"; }
            set { Records = XmlConvert.ToBoolean(value); }
        }
        
        /// <summary>
        /// Custom serialization property for the AUF path.
        /// </summary>
        [XmlAttribute("AUFPath")]
        public string AufPath
        {
            // Stored relative and returned absolute, as in Copy.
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

        /// <summary>
        /// FilingName is written as given, with no conversion.
        /// </summary>
        [XmlAttribute]
        public string FilingName { get; set; }

        /// <summary>
        /// Tells whether the last attempt to calvitro this filing was successful 
        /// or not.
        /// </summary>
        [XmlAttribute]
        [XmlIgnore]
        public bool EfiledSuccessful { get; set; }

        /// <summary>
        /// Custom serialization property for EfiledSuccessful.  
        /// Converts to/from XSD boolean format (0 or 1).
        /// </summary>
        [XmlAttribute("EfiledSuccessful")]
        public string EfiledSuccessfulSerialize
        {
            get { return EfiledSuccessful ? "1" : "0"; }
            set { EfiledSuccessful = XmlConvert.ToBoolean(value); }
        }

        /// <summary>
        /// Tells whether the last attempt to print the filing was successful 
        /// or not.  Used for print queue files (.paq), this is the sum total of all
        /// the PrintedSuccessful fields on forms.
        /// </summary>
        [XmlAttribute]
        [XmlIgnore]
        public bool PrintedSuccessful { get; set; }

        /// <summary>
        /// Custom serialization property for PrintedSuccessful.  
        /// Converts to/from XSD boolean format (0 or 1).
        /// </summary>
        [XmlAttribute("PrintedSuccessful")]
        public string PrintedSuccessfulSerialize
        {
            get { return PrintedSuccessful ? "1" : "0"; }
            set { PrintedSuccessful = XmlConvert.ToBoolean(value); }
        }

        /// <summary>
        /// Tells whether or not the records files (output files) were copied successfully.
        /// </summary>
        [XmlAttribute]
        [XmlIgnore]
        public bool RecordsSuccessful { get; set; }

        /// <summary>
        /// Custom serialization property for RecordsSuccessful.  
        /// Converts to/from XSD boolean format (0 or 1).
        /// </summary>
        [XmlAttribute("RecordsSuccessful")]
        public string RecordsSuccessfulSerialize
        {
          get { return RecordsSuccessful ? "1" : "0"; }
          set { RecordsSuccessful = XmlConvert.ToBoolean(value); }
        }

        /// <summary>
        /// Gets or sets the number of employees for this filing.
        /// </summary>
        [XmlAttribute]
        [XmlIgnore]
        public int EmployeeCount { get; set; }

        /// <summary>
        /// Custom serialization property for EmployeeCount.
        /// </summary>
        [XmlAttribute("EmployeeCount")]
        public string EmployeeCountSerialize
        {
            // Written as plain integer text. A value that is missing or not an integer fails when
            // read.
            get { return EmployeeCount.ToString(); }
            set { EmployeeCount = XmlConvert.ToInt32(value); }
        }

        /// <summary>
        /// Gets or sets the number of corrected employees for this filing.
        /// </summary>
        [XmlAttribute]
        [XmlIgnore]
        public int CorrectedCount { get; set; }

        /// <summary>
        /// Custom serialization property for CorrectedCount.
        /// </summary>
        [XmlAttribute("CorrectedCount")]
        public string CorrectedCountSerialize
        {
            // Kept apart from EmployeeCount so corrected employees can be counted separately.
            get { return CorrectedCount.ToString(); }
            set { CorrectedCount = XmlConvert.ToInt32(value); }
        }
    }
}
