/*
 * Describes a job to add as one action in a message set: a name, a client reference, a site
 * address, a contract amount, several dates, job type and status references, a memo and a list of
 * contacts. Properties serialize as elements named after them. SmbXmlObject references and
 * ContractAmount are always written, while null strings are left out. GetApiResponseType names the
 * expected job response, and EntityContactAdd carries the contacts under the JobContactAdd
 * element.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace NorveTor.ApiInterface.XmlSerialization.SMBEntities
{
    /// <summary>
    /// JobAddNextWithCustomJobStatusRq represents the job add request that uses an serialized xml
    /// </summary>
    public class JobAddNextWithCustomJobStatusRq : SmbXmlEntityAction
    {
        /// <summary>
        /// Starts empty, so a job with no contacts writes no JobContactAdd elements.
        /// </summary>
        private List<ContactAdd> _jobContactAdd = new List<ContactAdd>();
        /// <summary>
        /// Reference fields start as SmbXmlObject instances with ObjectID 0, so ObjectRef,
        /// JobStatusRef, JobTypeRef and ClientRef are each written as an element holding 0 unless
        /// they are set.
        /// </summary>
        private SmbXmlObject _objectRef = new SmbXmlObject();
        private string _name;
        private string _shortName;
        private SmbXmlObject _jobStatusRef = new SmbXmlObject();
        private SmbXmlObject _jobTypeRef = new SmbXmlObject();
        private SmbXmlObject _clientRef = new SmbXmlObject();
        private string _address1;
        private string _address2;
        private string _city;
        private string _state;
        private string _postalCode;
        private string _memo;
        private string _estimatedClosingDate;
        private string _actualClosingDate;
        private string _bidOpenDate;
        private string _contractDate;
        /// <summary>
        /// A decimal cannot be null, so the ContractAmount element is always written; an unset
        /// amount serializes as 0.
        /// </summary>
        private decimal _contractAmount;

        /// <summary>
        /// XmlSerializer needs this public parameterless constructor.
        /// </summary>
        public JobAddNextWithCustomJobStatusRq()
        {
            
        }
        /// <summary>
        /// Replaces the base method, which throws NotImplementedException, with the resource string
        /// for the job response type.
        /// </summary>
        public override string GetApiResponseType()
        {
            return StringsInternal.JobResponseString;
        }

        [XmlElement]
        public SmbXmlObject ObjectRef
        {
            get { return this._objectRef; }
            set { this._objectRef = value; }
        }
        [XmlElement]
        public string Name
        {
            get { return this._name; }
            set { this._name = value; }
        }
        [XmlElement]
        public string ShortName
        {
            get { return this._shortName; }
            set { this._shortName = value; }
        }

        [XmlElement]
        public SmbXmlObject ClientRef
        {
            get { return this._clientRef; }
            set { this._clientRef = value; }
        }
        [XmlElement]
        public string Addr1
        {
            get { return this._address1; }
            set { this._address1 = value; }
        }
        [XmlElement]
        public string Addr2
        {
            get { return this._address2; }
            set { this._address2 = value; }
        }
        [XmlElement]
        public string City
        {
            get { return this._city; }
            set { this._city = value; }
        }
        [XmlElement]
        public string State
        {
            get { return this._state; }
            set { this._state = value; }
        }
        [XmlElement]
        public string PostalCode
        {
            get { return this._postalCode; }
            set { this._postalCode = value; }
        }
        [XmlElement]
        public decimal ContractAmount
        {
            get { return this._contractAmount; }
            set { this._contractAmount = value; }
        }
        /// <summary>
        /// Dates are plain strings and are written exactly as assigned; no date format is applied
        /// or checked here.
        /// </summary>
        [XmlElement]
        public string BidOpenDate
        {
            get { return this._bidOpenDate; }
            set { this._bidOpenDate = value; }
        }

        [XmlElement]
        public string ContractDate
        {
            get { return this._contractDate; }
            set { this._contractDate = value; }
        }
        [XmlElement]
        public SmbXmlObject JobTypeRef
        {
            get { return this._jobTypeRef; }
            set { this._jobTypeRef = value; }
        }
        [XmlElement]
        public SmbXmlObject JobStatusRef
        {
            get { return this._jobStatusRef; }
            set { this._jobStatusRef = value; }
        }
        [XmlElement]
        public string Memo
        {
            get { return this._memo; }
            set { this._memo = value; }
        }
        [XmlElement]
        public string EstClosingDate
        {
            get { return this._estimatedClosingDate; }
            set { this._estimatedClosingDate = value; }
        }
        [XmlElement]
        public string ActualClosingDate
        {
            get { return this._actualClosingDate; }
            set { this._actualClosingDate = value; }
        }

        /// <summary>
        /// Sets or returns the JobContactAdd array
        /// </summary>
        [XmlElement("JobContactAdd", typeof(ContactAdd))]
        public override ContactAdd[] EntityContactAdd
        {
            // Returns a copy of the list, so changes to the array are not kept.
            get { return this._jobContactAdd.ToArray(); }
            // Copies the given array into a new list; a null argument throws
            // ArgumentNullException.
            set { this._jobContactAdd = new List<ContactAdd>(value); }
        }
    }
}
