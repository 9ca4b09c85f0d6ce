using NorveTor.ApiInterface;

namespace NorveTor.ActPlugin
{
    /// <summary>
    /// Represents a RENBEREN Act association.
    /// </summary>
    public class RENBERENAssociation
    {
        /// <summary>
        /// Plain data holder with no validation; any property may be null, empty or Guid.Empty
        /// until a caller sets it.
        /// </summary>
        private string _drive;
        /// <summary>
        /// Gets or sets Drive.
        /// </summary>
        /// <value>
        /// The Drive name.
        /// </value>
        public string Drive
        {
            get { return this._drive; }
            set { this._drive = value; }
        }
        private string _company;
        /// <summary>
        /// Gets or sets Company.
        /// </summary>
        /// <value>
        /// The Company name.
        /// </value>
        public string Company
        {
            get { return this._company; }
            set { this._company = value; }
        }

        /// <summary>
        /// Guid.Empty is the default when no company has been set.
        /// </summary>
        private System.Guid _companyID;
        /// <summary>
        /// Gets or sets CompanyID.
        /// </summary>
        /// <value>
        /// The CompanyID.
        /// </value>
        public System.Guid CompanyID
        {
            get { return this._companyID; }
            set { this._companyID = value; }
        }

        /// <summary>
        /// Guid.Empty is the default when no opportunity has been set.
        /// </summary>
        private System.Guid _opportunityID;
        /// <summary>
        /// Gets or sets OpportunityID.
        /// </summary>
        /// <value>
        /// The OpportunityID.
        /// </value>
        public System.Guid OpportunityID
        {
            get { return this._opportunityID; }
            set { this._opportunityID = value; }
        }

        private string _entityName;
        /// <summary>
        /// Gets or sets EntityName.
        /// </summary>
        /// <value>
        /// The EntityName.
        /// </value>
        public string EntityName
        {
            get { return this._entityName; }
            set { this._entityName = value; }
        }

        private string _entityType;
        /// <summary>
        /// Gets or sets EntityType.
        /// </summary>
        /// <value>
        /// The EntityType.
        /// </value>
        public string EntityType
        {
            get { return this._entityType; }
            set { this._entityType = value; }
        }

        /// <summary>
        /// Defaults to zero until set; nothing here checks that the ID is positive.
        /// </summary>
        private int _entityID;
        /// <summary>
        /// Gets or sets EntityID.
        /// </summary>
        /// <value>
        /// The EntityID.
        /// </value>
        public int EntityID
        {
            get { return this._entityID; }
            set { this._entityID = value; }
        }

        /// <summary>
        /// Defaults to zero until set, the same as EntityID.
        /// </summary>
        private int _associatedEntityID;
        /// <summary>
        /// Gets or sets AssociatedEntityID.
        /// </summary>
        /// <value>
        /// The AssociatedEntityID.
        /// </value>
        public int AssociatedEntityID
        {
            get { return this._associatedEntityID; }
            set { this._associatedEntityID = value; }
        }

        private string _associatedEntityName;
        /// <summary>
        /// Gets or sets AssociatedEntityName.
        /// </summary>
        /// <value>
        /// The AssociatedEntityName.
        /// </value>
        public string AssociatedEntityName
        {
            get { return this._associatedEntityName; }
            set { this._associatedEntityName = value; }
        }

        /// <summary>
        /// Stored as given; the sub-table column for the server name holds at most 50 characters.
        /// </summary>
        private string _serverName;
        /// <summary>
        /// Gets or sets ServerName.
        /// </summary>
        /// <value>
        /// The ServerName.
        /// </value>
        public string ServerName
        {
            get { return this._serverName; }
            set { this._serverName = value; }
        }
    }
}
