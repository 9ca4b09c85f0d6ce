/*
 * Holds the name, display name, description and Opportunity parent of the legacy opportunity
 * associations sub-entity as constants for other code to read.
 */
using Act.Framework.CustomEntities;

namespace NorveTor.ActPlugin
{
	/// <summary>
	/// OPPASSOCIATIONS: RENBEREN Opportunity Associations.
	/// </summary>
	abstract class RENBERENLegacyOpportunitySubEntityDefinition
	{
	    public const string EntityName = "S100COPPASSOCIATIONS";
		public const string EntityDisplayName = "RENBEREN Opportunity Associations";
		public const string EntityDescription = "RENBEREN Opportunity Associations";
		public const ParentEntity SubEntityParentEntity = ParentEntity.Opportunity;
	}
}
