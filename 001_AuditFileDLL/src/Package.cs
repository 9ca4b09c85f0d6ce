using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml;
using System.Xml.Serialization;

namespace AuditFileDLL
{
    /// <summary>
    /// The root of a saved package. It holds the filings and the package-wide counts.
    /// </summary>
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class Package
    {
        public Package()
        {
            Filings = new List<Filing>();
        }

        [XmlElement("Filing", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public List<Filing> Filings { get; set; }

        /// <summary>
        /// This has no XmlAttribute, so XmlSerializer writes it as a child element rather than an
        /// attribute.
        /// </summary>
        public bool IsEfileable { get; set; }

        [XmlIgnore]
        [XmlAttribute]
        public int FilingChoice { get; set; }

        /// <summary>
        /// Custom serialization property for FilingChoice.
        /// Converts to/from a string.
        /// </summary>
        [XmlAttribute("FilingChoice")]
        public string FilingChoiceSerialize
        {
            get { return FilingChoice.ToString(); }
            set { FilingChoice = XmlConvert.ToInt32(value); }
        }

        [XmlAttribute()]
        public string BuilderVersion { get; set; }

        [XmlIgnore]
        public decimal AufVersion { get; set; }

        /// <summary>
        /// Gets or sets the total number of employees this copy is applicable for.
        /// </summary>
        [XmlIgnore]
        [XmlAttribute]
        public int EmployeeCount { get; set; }

        /// <summary>
        /// Custom serialization property for EmployeeCount.
        /// Converts to/from a string.
        /// </summary>
        [XmlAttribute("EmployeeCount")]
        public string EmployeeCountSerialize
        {
            get { return EmployeeCount.ToString(); }
            set { EmployeeCount = XmlConvert.ToInt32(value); }
        }

        /// <summary>
        /// Gets or sets the total number of employees for this copy grouped by state.
        /// </summary>
        [XmlIgnore]
        [XmlAttribute]
        public Dictionary<string, int> StateEmployeeCounts { get; set; }

        /// <summary>
        /// Gets or sets the total number of corrected employees this copy is applicable for.
        /// </summary>
        [XmlIgnore]
        [XmlAttribute]
        public int CorrectedCount { get; set; }

        /// <summary>
        /// Custom serialization property for CorrectedCount.
        /// Converts to/from a string.
        /// </summary>
        [XmlAttribute("CorrectedCount")]
        public string CorrectedCountSerialize
        {
            get { return CorrectedCount.ToString(); }
            set { CorrectedCount = XmlConvert.ToInt32(value); }
        }

        /// <summary>
        /// Gets or sets the total number of added employees for this copy.
        /// </summary>
        [XmlIgnore]
        [XmlAttribute]
        public int AddedCount { get; set;}

        /// <summary>
        /// Custom serialization property for AddedCount.
        /// Converts to/from a string.
        /// </summary>
        [XmlAttribute("AddedCount")]
        public string AddedCountSerialize 
        {
            get { return AddedCount.ToString(); }
            set { AddedCount = XmlConvert.ToInt32(value); }
        }

        /// <summary>
        /// Gets or sets the total number of deleted employees for this copy.
        /// </summary>
        [XmlIgnore]
        [XmlAttribute]
        public int DeletedCount { get; set; }

        /// <summary>
        /// Custom serialization property for DeletedCount.
        /// Converts to/from a string.
        /// </summary>
        [XmlAttribute("DeletedCount")]
        public string DeletedCountSerialize 
        {
            get { return DeletedCount.ToString(); }
            set { DeletedCount = XmlConvert.ToInt32(value); }
        }

        /// <summary>
        /// Gets or sets the total number of employees this copy is applicable for.
        /// </summary>
        [XmlIgnore]
        [XmlAttribute]
        public int StateEmployeeCount { get; set; }

        /// <summary>
        /// Custom serialization property for StateEmployeeCount.
        /// Converts to/from a string.
        /// </summary>
        [XmlAttribute("StateEmployeeCount")]
        public string StateEmployeeCountSerialize
        {
            // The state and local counts are kept separately from EmployeeCount and are not
            // derived from it.
            get { return StateEmployeeCount.ToString(); }
            set { StateEmployeeCount = XmlConvert.ToInt32(value); }
        }

        /// <summary>
        /// Gets or sets the total number of employees this copy is applicable for.
        /// </summary>
        [XmlIgnore]
        [XmlAttribute]
        public int LocalEmployeeCount { get; set; }

        /// <summary>
        /// Custom serialization property for LocalEmployeeCount.
        /// Converts to/from a string.
        /// </summary>
        [XmlAttribute("LocalEmployeeCount")]
        public string LocalEmployeeCountSerialize
        {
            get { return LocalEmployeeCount.ToString(); }
            set { LocalEmployeeCount = XmlConvert.ToInt32(value); }
        }

        /// <summary>
        /// Gets or sets the total number of employee W-2s this copy is applicable for.
        /// </summary>
        [XmlIgnore]
        [XmlAttribute]
        public int Ew2EmployeeCount { get; set; }

        /// <summary>
        /// Custom serialization property for Ew2EmployeeCount
        /// Converts to/from a string.
        /// </summary>
        [XmlAttribute("EW2EmployeeCount")]
        public string Ew2EmployeeCountSerialize
        {
            get { return Ew2EmployeeCount.ToString(); }
            set { Ew2EmployeeCount = XmlConvert.ToInt32(value); }
        }

        /// <summary>
        /// Gets or sets the total number of employee W-2s this copy is applicable for.
        /// </summary>
        [XmlIgnore]
        [XmlAttribute]
        public int CorrectedEw2EmployeeCount { get; set; }

        /// <summary>
        /// Custom serialization property for CorrectedEw2EmployeeCount
        /// Converts to/from a string.
        /// </summary>
        [XmlAttribute("CorrectedEW2EmployeeCount")]
        public string CorrectedEw2EmployeeCountSerialize
        {
            get { return CorrectedEw2EmployeeCount.ToString(); }
            set { CorrectedEw2EmployeeCount = XmlConvert.ToInt32(value); }
        }

        /// <summary>
        /// The invoice amount as specified from the WebService call to the CalvitroStatusService
        /// </summary>
        [XmlAttribute()]
        public string InvoiceAmount { get; set; }

        /// <summary>
        /// The AdditionalMode as specified from the WebService call to the CalvitroStatusService
        /// </summary>
        [XmlAttribute()]
        public string AdditionalMode { get; set; }

        /// <summary>
        /// Whether or not the web service is down (tells us when offline)
        /// </summary>
        [XmlAttribute()]
        public string WebServiceFail { get; set; }

        /// <summary>
        /// Written in the same month/day/year form as Filing.Date.
        /// </summary>
        [XmlAttribute]
        [XmlIgnore]
        public DateTime PackageDate { get; set; }
        /// <summary>
        /// Custom serialization property for the Date.  
        /// Converts to/from XSD dateTime format.
        /// </summary>
        [XmlAttribute("PackageDate")]
        public string PackageDateSerialize
        {
            get { return string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:MM/dd/yyyy HH:mm:ss}", PackageDate); }
            set { PackageDate = XmlConvert.ToDateTime(value.Replace('-', '/'), "MM/dd/yyyy HH:mm:ss"); }
        }

        /// <summary>
        /// Custom serialization property for the AEF path.
        /// </summary>
        [XmlAttribute("AEFPath")]
        public string AefPath { get; set; }

        #region non stored properties

        /// <summary>
        /// Only set at run time. It is always false after loading.
        /// </summary>
        [XmlIgnore]
        public bool AnyPrintedSuccessfully { get; set; }

        #endregion
    }
}
