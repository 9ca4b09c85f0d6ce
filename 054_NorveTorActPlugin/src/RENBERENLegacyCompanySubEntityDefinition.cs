/*
 * Holds the name, display text and parent type of a company-level custom sub-entity as constants;
 * the abstract class only groups them.
 */
using Act.Framework;
using Act.Framework.CustomEntities;

namespace NorveTor.ActPlugin
{
    abstract class RENBERENLegacyCompanySubEntityDefinition
    {
        // Custom Sub Entity Constants
        public const string EntityName = "S100CCOMPANYASSOCIATIONS";
        public const string EntityDisplayName = "RENBEREN Company Associations";
        public const string EntityDescription = "RENBEREN Company Associations";
        /// <summary>
        /// Rows of this sub-entity belong to Company records.
        /// </summary>
        public const ParentEntity SubEntityParentEntity = ParentEntity.Company;
    }
}
