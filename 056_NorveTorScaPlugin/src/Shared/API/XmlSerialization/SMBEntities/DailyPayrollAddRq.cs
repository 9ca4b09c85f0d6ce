/*
 * Daily payroll add action for the United States edition. PopulateData copies a DailyPayrollLine
 * or a DailyPayrollLineV2 into these properties, which are then serialized as an action element of
 * MBXMLMsgsRq. Each reference is an SmbXmlObject created up front, so PopulateData can set
 * ObjectID without a null check, and any reference it skips keeps ObjectID 0. After serialization,
 * FormatActionElement renames the typed action element to this class name, and
 * FormatDailyPayrollAddObjectRef cuts the elements that precede WorkDate out of ObjectRef.
 */
namespace NorveTor.ScaPlugin.Shared.API.XmlSerialization.SMBEntities
{
    using System;
    using NorveTor.ScaPlugin.Time_Entry;
    using System.Xml.Serialization;

    /// <summary>
    /// Container defining a DailyPayroll entry (USA Special)
    /// </summary>
    [Serializable()]
    public class DailyPayrollAddRq : SmbXmlEntityAction
    {
        /// <summary>
        /// ObjectRef carries the work date rather than an ID. When formatting for daily payroll,
        /// the elements before its WorkDate are removed from the XML.
        /// </summary>
        private SmbXmlObject _objectRef = new SmbXmlObject();
        private SmbXmlObject _employeeRef = new SmbXmlObject();
        private SmbXmlObject _jobOrderRef = new SmbXmlObject();
        /// <summary>
        /// Neither PopulateData overload sets this reference, so it always keeps ObjectID 0.
        /// </summary>
        private SmbXmlObject _repairedEquipmentRef = new SmbXmlObject();
        private SmbXmlObject _localPayrollTaxDistrictRef = new SmbXmlObject();
        private SmbXmlObject _phaseRef = new SmbXmlObject();
        private SmbXmlObject _costCodeRef = new SmbXmlObject();
        private SmbXmlObject _payGroupRef = new SmbXmlObject();
        private SmbXmlObject _workersCompCodeRef = new SmbXmlObject();
        private SmbXmlObject _departmentRef = new SmbXmlObject();

        /// <summary>
        /// Names the response element for this action, in the form ParseInsertResponse takes as
        /// responseType. The Canadian class returns the same name.
        /// </summary>
        public override string GetApiResponseType()
        {
            return "DailyPayrollAddRs";
        }

        /// <remarks/>
        [XmlElement()]
        public SmbXmlObject ObjectRef
        {
            get { return _objectRef; }
            set { _objectRef = value; }
        }

        /// <remarks/>
        [XmlElement()]
        public SmbXmlObject EmployeeRef
        {
            get { return _employeeRef; }
            set { _employeeRef = value; }
        }

        /// <remarks/>
        [XmlElement()]
        public string Desc { get; set; }

        /// <remarks/>
        [XmlElement()]
        public SmbXmlObject JobRef
        {
            get { return _jobOrderRef; }
            set { _jobOrderRef = value; }
        }

        /// <remarks/>
        [XmlElement()]
        public SmbXmlObject RepairedEquipmentRef
        {
            get { return _repairedEquipmentRef; }
            set { _repairedEquipmentRef = value; }
        }

        /// <remarks/>
        [XmlElement()]
        public SmbXmlObject LocalPayrollTaxDistrictRef
        {
            get { return _localPayrollTaxDistrictRef; }
            set { _localPayrollTaxDistrictRef = value; }
        }

        /// <remarks/>
        [XmlElement()]
        public string Certified { get; set; }

        /// <remarks/>
        [XmlElement()]
        public SmbXmlObject PhaseRef
        {
            get { return _phaseRef; }
            set { _phaseRef = value; }
        }

        /// <remarks/>
        [XmlElement()]
        public SmbXmlObject CostCodeRef
        {
            get { return _costCodeRef; }
            set { _costCodeRef = value; }
        }

        /// <remarks/>
        [XmlElement()]
        public int PayType { get; set; }

        /// <remarks/>
        [XmlElement()]
        public SmbXmlObject PaygroupRef
        {
            get { return _payGroupRef; }
            set { _payGroupRef = value; }
        }

        /// <remarks/>
        [XmlElement()]
        public decimal Rate { get; set; }

        /// <remarks/>
        [XmlElement()]
        public decimal? Duration { get; set; }

        /// <remarks/>
        [XmlElement()]
        public SmbXmlObject WorkersCompCodeRef
        {
            get { return _workersCompCodeRef; }
            set { _workersCompCodeRef = value; }
        }

        /// <remarks/>
        [XmlElement()]
        public SmbXmlObject DepartmentRef
        {
            get { return _departmentRef; }
            set { _departmentRef = value; }
        }

        /// <remarks/>
        [XmlElement()]
        public string Memo { get; set; }

        /// <summary>
        /// Populate action with data contained in DailyPayrollLine
        /// </summary>
        internal SmbXmlEntityAction PopulateData(DailyPayrollLine dailyPayrollLine)
        {
            // The date is written with a four-digit year, then month and day, separated by
            // hyphens, whatever format MBDate.SetDateFormat chose.
            ObjectRef.WorkDate = dailyPayrollLine.WorkDate.ToString("yyyy-MM-dd");

            // An employee number of zero or less leaves EmployeeRef at ObjectID 0. The same > 0
            // guard applies to every ID below.
            if (dailyPayrollLine.EmployeeNumber > 0) EmployeeRef.ObjectID = dailyPayrollLine.EmployeeNumber;

            // The description is copied as is, even when null or empty.
            Desc = dailyPayrollLine.Description;

            if (dailyPayrollLine.Job > 0) JobRef.ObjectID = dailyPayrollLine.Job;
            // Locality maps to LocalPayrollTaxDistrictRef, an element the Canadian class does not
            // have.
            if (dailyPayrollLine.Locality > 0) LocalPayrollTaxDistrictRef.ObjectID = dailyPayrollLine.Locality;
            // When Certified is false, the string stays null, so no Certified element is written.
            if (dailyPayrollLine.Certified) Certified = "Y";
            if (dailyPayrollLine.Phase > 0) PhaseRef.ObjectID = dailyPayrollLine.Phase;
            if (dailyPayrollLine.CostCode > 0) CostCodeRef.ObjectID = dailyPayrollLine.CostCode;

            // PayType is copied unconditionally, so a PayType of 0 is sent as 0.
            PayType = dailyPayrollLine.PayType;

            if (dailyPayrollLine.PayGroup > 0) PaygroupRef.ObjectID = dailyPayrollLine.PayGroup;

            // A pay rate of 0 or less keeps Rate at 0, and a null Hours keeps Duration null.
            if (dailyPayrollLine.PayRate > 0) Rate = dailyPayrollLine.PayRate;
            if (dailyPayrollLine.Hours != null) Duration = dailyPayrollLine.Hours;
            if (dailyPayrollLine.CompCode > 0) WorkersCompCodeRef.ObjectID = dailyPayrollLine.CompCode;
            if (dailyPayrollLine.Department > 0) DepartmentRef.ObjectID = dailyPayrollLine.Department;
            // Notes must not be null, since its Length is read. An empty string leaves Memo null.
            if (dailyPayrollLine.Notes.Length > 0) Memo = dailyPayrollLine.Notes;

            // The action is returned as the base type that the action list holds.
            return this;
        }

        /// <summary>
        /// Populate action with data contained in DailyPayrollLine
        /// </summary>
        /// <remarks>Supports DailyPayrollLineV2</remarks>
        internal SmbXmlEntityAction PopulateData(DailyPayrollLineV2 dailyPayrollLine)
        {
            // This overload uses the same mapping as the DailyPayrollLine overload, field for
            // field. A change to one needs the same change in the other.
            ObjectRef.WorkDate = dailyPayrollLine.WorkDate.ToString("yyyy-MM-dd");

            if (dailyPayrollLine.EmployeeNumber > 0) EmployeeRef.ObjectID = dailyPayrollLine.EmployeeNumber;

            Desc = dailyPayrollLine.Description;

            if (dailyPayrollLine.Job > 0) JobRef.ObjectID = dailyPayrollLine.Job;
            if (dailyPayrollLine.Locality > 0) LocalPayrollTaxDistrictRef.ObjectID = dailyPayrollLine.Locality;
            if (dailyPayrollLine.Certified) Certified = "Y";
            if (dailyPayrollLine.Phase > 0) PhaseRef.ObjectID = dailyPayrollLine.Phase;
            if (dailyPayrollLine.CostCode > 0) CostCodeRef.ObjectID = dailyPayrollLine.CostCode;

            PayType = dailyPayrollLine.PayType;

            if (dailyPayrollLine.PayGroup > 0) PaygroupRef.ObjectID = dailyPayrollLine.PayGroup;

            if (dailyPayrollLine.PayRate > 0) Rate = dailyPayrollLine.PayRate;
            if (dailyPayrollLine.Hours != null) Duration = dailyPayrollLine.Hours;
            if (dailyPayrollLine.CompCode > 0) WorkersCompCodeRef.ObjectID = dailyPayrollLine.CompCode;
            if (dailyPayrollLine.Department > 0) DepartmentRef.ObjectID = dailyPayrollLine.Department;
            // Notes must not be null here either.
            if (dailyPayrollLine.Notes.Length > 0) Memo = dailyPayrollLine.Notes;

            return this;
        }
    }
}
