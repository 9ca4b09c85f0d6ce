using System;
using Act;
using Act.Framework;
using Act.Framework.CustomEntities;
using Act.Framework.Database;
using Act.Framework.Features;
using Sage.Diagnostics;

namespace NorveTor.ActPlugin
{
    /// <summary>
    /// Handles the creation of the RENBEREN Opportunity Sub-Entity.
    /// </summary>
    public abstract class RENBERENOpportunitySubEntityDescriptorFactory
    {
        // Instance of the ActFramework from Act! Used for permission checking, fields, etc.
        private readonly ActFramework _framework;

        #region CONSTRUCTORS

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="framework">The ActFramework instance to use for creating the sub-entity. (Shouldn't be null.)</param>
        protected RENBERENOpportunitySubEntityDescriptorFactory(ActFramework framework)
        {
            _framework = framework;
        }

        #endregion CONSTRUCTORS

        #region PUBLIC PROPERTIES

        /// <summary>
        /// Gets the ActFramework that this class is using when created.
        /// </summary>
        protected ActFramework Framework
        {
            get { return _framework; }
        }

        #endregion PUBLIC PROPERTIES

        #region PUBLIC METHODS

        /// <summary>
        /// Creates the fields for the custom Opportunity Sub-Entity in Act!.
        /// </summary>
        /// <param name="descriptor">The descriptor for the custom Opportunity Sub-Entity to configure.</param>
        public abstract void CreateFields(CustomEntityDescriptor descriptor);

        /// <summary>
        /// Creates the custom Opportunity Sub-Entity if it doesn't already exist.
        /// </summary>
        public virtual void CreateCustomSubEntity()
        {
            // This existence check is what makes the method safe to call repeatedly; it comes
            // before the permission check, so users without rights can still use a table that
            // already exists.
            if (Framework.CustomEntities.GetCustomEntityDescriptor(RENBERENOpportunitySubEntityDefinition.EntityName) == null)
            {
                // Only users that have permissions should attempt to create the new custom database table.
                if (!Framework.Features.IsAllowed(FeatureManager.Database_DefineFields) ||
                    Framework.ActDatabase.IsSubscriber) return;

                // Try to create the custom entity.
                try
                {
                    // The lock is taken inside try so the finally unlocks it; if locking itself
                    // throws, UnlockDatabase still runs.
                    InitCreateTransaction();

                    // Create the custom sub-entity.
                    CustomEntityDescriptor descriptor = Framework.CustomEntities.CreateCustomSubEntity(RENBERENOpportunitySubEntityDefinition.EntityName,
                        RENBERENOpportunitySubEntityDefinition.EntityDisplayName, RENBERENOpportunitySubEntityDefinition.SubEntityParentEntity,
                        true, RENBERENOpportunitySubEntityDefinition.EntityDescription);
                    // If creation returns null, the table exists without columns and a later call
                    // will skip it, because it now exists.
                    if (descriptor != null)
                    {
                        // Create the fields for the new custom entity.
                        CreateFields(descriptor);
                    }
                }
                catch (Exception e)
                {
                    // Errors are only logged, so callers cannot tell whether creation succeeded.
                    Log.Exception(e);
                }
                finally
                {
                    EndCreateTransaction();
                }
            }
        }

        #endregion PUBLIC METHODS

        #region PRIVATE METHODS

        /// <summary>
        /// Locks the database for the schema change.
        /// </summary>
        private void InitCreateTransaction()
        {
            _framework.Database.LockDatabase(DatabaseLockReason.SchemaChange);
        }

        /// <summary>
        /// Releases the database lock taken for the schema change.
        /// </summary>
        private void EndCreateTransaction()
        {
            _framework.Database.UnlockDatabase();
        }

        #endregion PRIVATE METHODS
    }
}
