using Act.Framework;
using Act.Framework.CustomEntities;
using Act.Framework.Database;

namespace NorveTor.ActPlugin
{
    /// <summary>
    /// Names of the opportunity sub-table that stores the links; the creation code looks the table
    /// up by EntityName, so renaming it would make the table get created again.
    /// </summary>
    abstract class RENBERENOpportunitySubEntityDefinition
    {
        // Custom Sub Entity Constants
        public const string EntityName = "S100CSQLOPPASSOCIATIONS";
        public const string EntityDisplayName = "RENBEREN SQL Opportunity Assocs";
        public const string EntityDescription = "RENBEREN SQL Opportunity Assocs";
        public const ParentEntity SubEntityParentEntity = ParentEntity.Opportunity;
    }
}
