/*
 * Daily payroll add action for the Canadian edition. It has the same shape as DailyPayrollAddRq
 * but no local payroll tax district reference and no Certified element, and it is filled by the
 * same two PopulateData overloads. References are created up front, so skipped ones serialize with
 * ObjectID 0. The serializer types this action as DailyPayrollAddRq_Canada, and
 * FormatActionElement strips the seven-character _Canada suffix. So <action
 * xsi:type="DailyPayrollAddRq_Canada"> becomes <DailyPayrollAddRq requestID="1">, and both
 * editions send the same element name.
 */
namespace NorveTor.ScaPlugin.Shared.API.XmlSerialization.SMBEntities
{
    using System;
    using System.Xml.Serialization;
    using NorveTor.ScaPlugin.Time_Entry;

    /// <summary>
    /// Container defining a DailyPayroll entry (Canadian Special)
    /// </summary>
    [Serializable()]
    public class DailyPayrollAddRq_Canada : SmbXmlEntityAction
    {
        private SmbXmlObject _objectRef = new SmbXmlObject();
        private SmbXmlObject _employeeRef = new SmbXmlObject();
        private SmbXmlObject _jobOrderRef = new SmbXmlObject();
        /// <summary>
        /// Neither PopulateData overload sets this reference, so it always keeps ObjectID 0.
        /// </summary>
        private SmbXmlObject _repairedEquipmentRef = new SmbXmlObject();
        private SmbXmlObject _phaseRef = new SmbXmlObject();
        private SmbXmlObject _costCodeRef = new SmbXmlObject();
        private SmbXmlObject _payGroupRef = new SmbXmlObject();
        private SmbXmlObject _workersCompCodeRef = new SmbXmlObject();
        private SmbXmlObject _departmentRef = new SmbXmlObject();

        /// <summary>
        /// Returns the same response name as the United States class, matching the element name
        /// left after the suffix is stripped.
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
            // The date is written as yyyy-MM-dd whatever date format MBDate.SetDateFormat chose.
            ObjectRef.WorkDate = dailyPayrollLine.WorkDate.ToString("yyyy-MM-dd");

            // IDs of zero or less are skipped here and below, leaving ObjectID 0.
            if (dailyPayrollLine.EmployeeNumber > 0) EmployeeRef.ObjectID = dailyPayrollLine.EmployeeNumber;

            Desc = dailyPayrollLine.Description;

            // Locality and Certified on the line are not read, since this class has no element for
            // them.
            if (dailyPayrollLine.Job > 0) JobRef.ObjectID = dailyPayrollLine.Job;
            if (dailyPayrollLine.Phase > 0) PhaseRef.ObjectID = dailyPayrollLine.Phase;
            if (dailyPayrollLine.CostCode > 0) CostCodeRef.ObjectID = dailyPayrollLine.CostCode;

            // PayType is copied even when it is 0.
            PayType = dailyPayrollLine.PayType;

            if (dailyPayrollLine.PayGroup > 0) PaygroupRef.ObjectID = dailyPayrollLine.PayGroup;

            // Rate stays 0 for a pay rate of 0 or less, and Duration stays null when Hours is
            // null.
            if (dailyPayrollLine.PayRate > 0) Rate = dailyPayrollLine.PayRate;
            if (dailyPayrollLine.Hours != null) Duration = dailyPayrollLine.Hours;
            if (dailyPayrollLine.CompCode > 0) WorkersCompCodeRef.ObjectID = dailyPayrollLine.CompCode;
            if (dailyPayrollLine.Department > 0) DepartmentRef.ObjectID = dailyPayrollLine.Department;
            // Notes must be non-null, since its Length is read. An empty string leaves Memo null
            // and unwritten.
            if (dailyPayrollLine.Notes.Length > 0) Memo = dailyPayrollLine.Notes;

            return this;
        }

        /// <summary>
        /// Populate action with data contained in DailyPayrollLine
        /// </summary>
        /// <remarks>Supports DailyPayrollLineV2</remarks>
        internal SmbXmlEntityAction PopulateData(DailyPayrollLineV2 dailyPayrollLine)
        {
            // This overload mirrors the DailyPayrollLine overload line for line, so the two must
            // be kept in step.
            ObjectRef.WorkDate = dailyPayrollLine.WorkDate.ToString("yyyy-MM-dd");

            if (dailyPayrollLine.EmployeeNumber > 0) EmployeeRef.ObjectID = dailyPayrollLine.EmployeeNumber;

            Desc = dailyPayrollLine.Description;

            if (dailyPayrollLine.Job > 0) JobRef.ObjectID = dailyPayrollLine.Job;
            if (dailyPayrollLine.Phase > 0) PhaseRef.ObjectID = dailyPayrollLine.Phase;
            if (dailyPayrollLine.CostCode > 0) CostCodeRef.ObjectID = dailyPayrollLine.CostCode;

            PayType = dailyPayrollLine.PayType;

            if (dailyPayrollLine.PayGroup > 0) PaygroupRef.ObjectID = dailyPayrollLine.PayGroup;

            if (dailyPayrollLine.PayRate > 0) Rate = dailyPayrollLine.PayRate;
            if (dailyPayrollLine.Hours != null) Duration = dailyPayrollLine.Hours;
            if (dailyPayrollLine.CompCode > 0) WorkersCompCodeRef.ObjectID = dailyPayrollLine.CompCode;
            if (dailyPayrollLine.Department > 0) DepartmentRef.ObjectID = dailyPayrollLine.Department;
            // Notes must be non-null here as well.
            if (dailyPayrollLine.Notes.Length > 0) Memo = dailyPayrollLine.Notes;

            return this;
        }
    }
}
