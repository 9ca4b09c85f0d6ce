using System;
using System.ComponentModel;
using System.Globalization;
using System.Xml;
using System.Xml.Serialization;

namespace AuditFileDLL
{
    /// <summary>
    /// One form inside a filing. Some values are saved to XML and some only live at run time.
    /// </summary>
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class Form
    {
        public Form()
        {
        }

        /// <summary>
        /// A form class constructor that fills the only the IDM-held values into a new Form object; the remaining 
        /// values (esp. TaskNumber, ResultPrinted, and ResultSyncInstanceId) must still be assigned.
        /// </summary>
        /// <param name="history">A History object instance containing the values to place into the new object.</param>
        public Form(History history)
        {
            Flags = history.Flags;
            Type = history.Type;
            Description = history.Description;
            Location = history.Location;
            ExmlLocation = history.ExmlLocation;
            FormName = history.FormName;
            // Unlike History, this setter does not rewrite the path, so the value is kept exactly
            // as given.
            ReportInputFile = history.ReportInputFile;
            DividerForm = history.DividerForm;
            AufDbPath = history.AufDbPath;
            AufVersion = history.AufVersion;
        }

        private String location;
        private String exmllocation;

        [XmlAttribute]
        public FormFlags Flags { get; set; }

        [XmlAttribute]
        public FormType Type { get; set; }

        [XmlAttribute]
        public String Description { get; set; }

        [XmlAttribute]
        public String Location
        {
            // Stored relative and returned absolute.
            get
            {
                // Make sure the application directory is expanded to a full path.
                return PathHandling.ConvertPathToAbsolute(location);
            }
            set
            {
                location = PathHandling.ConvertPathToRelative(value);
            }
        }

        [XmlAttribute("EXMLLocation")]
        public String ExmlLocation
        {
            get
            {
                // Make sure the application directory is expanded to a full path.
                return PathHandling.ConvertPathToAbsolute(exmllocation);
            }
            set
            {
                exmllocation = PathHandling.ConvertPathToRelative(value);
            }
        }

        [XmlAttribute("Form_Name")]
        public String FormName { get; set; }

        [XmlAttribute()]
        public String ReportInputFile { get; set; }

        [XmlAttribute("Divider_Form")]
        public String DividerForm { get; set; }

        [XmlAttribute("AUF_DB_Path")]
        public String AufDbPath { get; set; }

        [XmlIgnore()]
        public decimal AufVersion { get; set; }

        /// <summary>
        /// Custom serialization property for the AUF version.
        /// Converts to/from decimal format.
        /// </summary>
        [XmlAttribute("AUFVersion")]
        public string AufVersionSerialize
        {
            // Written with two decimals, for example 2 becomes "2.00".
            get { return AufVersion.ToString("F2", CultureInfo.InvariantCulture); }
            set { AufVersion = XmlConvert.ToDecimal(value); }
        }

        /// <summary>
        /// The integer is not written. AufFilterNumberSerialize carries it as "AUFFilter_Number".
        /// </summary>
        [XmlIgnore]
        [XmlAttribute]
        public int AufFilterNumber { get; set; }

        /// <summary>
        /// Custom serialization property for the AUF Filter number.  
        /// Converts to/from a string.
        /// </summary>
        [XmlAttribute("AUFFilter_Number")]
        public string AufFilterNumberSerialize
        {
            get { return AufFilterNumber.ToString(); }
            set { AufFilterNumber = XmlConvert.ToInt32(value); }
        }

        [XmlIgnore]
        [XmlAttribute]
        public int AufFilterNumber2 { get; set; }

        /// <summary>
        /// Custom serialization property for AufFilterNumber2.  
        /// Converts to/from a string.
        /// </summary>
        [XmlAttribute("AUFFilter_Number2")]
        public string AufFilterNumber2Serialize
        {
            get { return AufFilterNumber2.ToString(); }
            set { AufFilterNumber2 = XmlConvert.ToInt32(value); }
        }

        /// <summary>
        /// Written as the enum member's name.
        /// </summary>
        [XmlAttribute]
        public Task.ResultCodeEnum ViewerResultCode { get; set; }

        [XmlAttribute]
        [XmlIgnore]
        public bool ResultPrinted { get; set; }

        /// <summary>
        /// Custom serialization property for ResultPrinted.  
        /// Converts to/from XSD boolean format (0 or 1).
        /// </summary>
        [XmlAttribute("ResultPrinted")]
        public string ResultPrintedSerialize
        {
            get { return ResultPrinted ? "1" : "0"; }
            set { ResultPrinted = XmlConvert.ToBoolean(value); }
        }

        /// <summary>
        /// Tells whether the last attempt to calvitro this form was successful 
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
        /// Assigns the Task number associated with this form.
        /// </summary>
        [XmlIgnore]
        public int TaskNumber { get; set; }

        /// <summary>
        /// The paper warning text
        /// </summary>
        [XmlIgnore]
        public string PaperWarning { get; set; }

        /// <summary>
        /// The printer code for the paper warning
        /// </summary>
        [XmlIgnore]
        public string SpecialPaper { get; set; }
    }
}
