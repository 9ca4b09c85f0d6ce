/*
 * Holds the name, display text, description and CompanyAssociated parent type used to create and
 * look up the company association custom sub-entity.
 */
using Act.Framework.CustomEntities;

namespace NorveTor.ActPlugin
{
    internal abstract class RENBERENCompanySubEntityDefinition
    {
        public const string EntityName = "S100CSQLCOMPANYASSOCIATIONS";
        public const string EntityDisplayName = "RENBEREN SQL Company Associations";
        public const string EntityDescription = "RENBEREN SQL Company Associations";

        public const ParentEntity SubEntityParentEntity = ParentEntity.CompanyAssociated;
    }
}
