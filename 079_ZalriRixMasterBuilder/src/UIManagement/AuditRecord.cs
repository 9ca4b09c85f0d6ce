using System;
using System.Collections.Generic;

namespace ZalriRix.MasterBuilder.UIManagement
{
	/// <summary>
	/// This class generates objects that contain fields relating to an audit record.
	/// </summary>
	public class AuditRecord
	{
		/// <summary>
		/// Gets or sets the Table that the Audited record belongs to
		/// </summary>
		public string Table { get; set; }

		/// <summary>
		/// Gets or sets the TableDescription that the Audited record belongs to
		/// </summary>
		public string TableDescription { get; set; }

        /// <summary>
		/// Stores the AuditID that identifies the transaction generating this audit
		/// </summary>
		public Int64 AuditID { get; set; }

        /// <summary>
		/// Stores the RecordID of the Audited record
		/// </summary>
		public string RecordID { get; set; }

        /// <summary>
		/// Current action being taken on the Audited record
		/// </summary>
		public string Action { get; set; }

        /// <summary>
		/// The last time that the Audited record was modified
		/// </summary>
		public DateTime Modified { get; set; }

        /// <summary>
		/// The user that modified the Audited record.
		/// </summary>
		public string User { get; set; }

        /// <summary>
		/// The name of the machine that made the modifcation to the Audited record.
		/// </summary>
		public string ClientMachine { get; set; }

        /// <summary>
		/// The application that made the modifcation to the Audited record.
		/// </summary>
		public string Application { get; set; }

        /// <summary>
		/// Dictionary of fields with status before the action
		/// </summary>
		public Dictionary<string, string> BeforeAction { get; set; }

        /// <summary>
		/// Dictionary of fields with status after the action
		/// </summary>
		public Dictionary<string, string> AfterAction { get; set; }
	}

    /// <summary>
    /// Class used to expose the info associated with field change for a Audit event.
    /// </summary>
    public class FieldChange
    {
        /// <summary>
        /// Gets or sets the RecordKey that the field that was changed belongs to
        /// </summary>
        public string RecordKey { get; set; }

        /// <summary>
        /// Gets or sets the DataField that identifies the field that this change is for
        /// </summary>
        public string DataField { get; set; }

        /// <summary>
        /// Stores the RecordID of the record that has the field that was changed
        /// </summary>
        public string RecordID { get; set; }

        /// <summary>
        /// Full path of user that generated this audit
        /// </summary>
        public string User { get; set; }

        /// <summary>
        /// The last time that the Audited record was modified
        /// </summary>
        public DateTime Modified { get; set; }

        /// <summary>
        /// Gets or sets the BeforeUpdate value of the field in question.
        /// </summary>
        public string BeforeValue { get; set; }

        /// <summary>
        /// Gets or sets the AfterUpdate value of the field in question.
        /// </summary>
        public string AfterValue { get; set; }
    }
}
