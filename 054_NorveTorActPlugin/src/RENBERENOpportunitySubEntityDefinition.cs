/*
 * Gathers, as constants, the opportunity association sub-entity's table name, labels, parent type
 * and field database names. Code that creates, reads or writes rows then uses the same strings
 * that the descriptor factory saves.
 */
using Act.Framework;
using Act.Framework.CustomEntities;
using Act.Framework.Database;

namespace NorveTor.ActPlugin
{
    abstract class RENBERENOpportunitySubEntityDefinition
    {
        // Custom Sub Entity Constants
        public const string EntityName = "S100CSQLOPPASSOCIATIONS";
        public const string EntityDisplayName = "RENBEREN SQL Opportunity Assocs";
        public const string EntityDescription = "RENBEREN SQL Opportunity Assocs";
        /// <summary>
        /// CreateCustomSubEntity passes this as the parent, so each association row belongs to an
        /// opportunity.
        /// </summary>
        public const ParentEntity SubEntityParentEntity = ParentEntity.Opportunity;

        // Field names, as RENBERENOpportunityAssociationDescriptorFactory creates them
        public const string CompanyNameFieldName = "RENBEREN_COMPANY_NAME";
        public const string JobIDFieldName = "RENBEREN_JOB_ID";
        public const string JobNameFieldName = "RENBEREN_JOB_NAME";
        public const string ClientIDFieldName = "RENBEREN_CLIENT_ID";
        public const string ClientNameFieldName = "RENBEREN_CLIENT_NAME";
        public const string SelectedDriveFieldName = "RENBEREN_SELECTED_DRIVE";
        public const string SelectedServerNameFieldName = "RENBEREN_SELECTED_SERVER_NAME";
        public const string DeletedFieldName = "RENBEREN_DELETED";
        /// <summary>
        /// The value written to RENBEREN_DELETED to flag a row as deleted.
        /// </summary>
        public const int DeletedField_DeletedValue = 1;
    }
}
