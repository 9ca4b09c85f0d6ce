/*
 * Creates the company association custom sub-entity type in the database when it is absent and
 * leaves the definition of its fields to a derived class. CreateCustomSubEntity proceeds only when
 * no descriptor exists yet, the Database_DefineFields feature is allowed and the database is not a
 * subscriber. It locks the database for the creation and unlocks it in a finally block, so the
 * lock is released after success and after a logged failure alike. CreateFields runs inside that
 * lock, and only for a non-null descriptor.
 */
using Act.Framework;
using Act.Framework.CustomEntities;
using Act.Framework.Entities;
using Act.Framework.Features;
using Sage.Diagnostics;
using System;


namespace NorveTor.ActPlugin
{
    public abstract class RENBERENCompanySubEntityDescriptorFactory
    {
        private ActFramework framework;

        public RENBERENCompanySubEntityDescriptorFactory(ActFramework framework)
        {
            this.framework = framework;
        }

        protected ActFramework Framework
        {
            get { return framework; }
        }

        private void InitCreateTransaction()
        {
            // Locks with the TransactionImport reason; EndCreateTransaction is the matching
            // unlock.
            framework.Database.LockDatabase(DatabaseLockReason.TransactionImport);
        }

        private void EndCreateTransaction()
        {
            framework.Database.UnlockDatabase();
        }

        public virtual void CreateCustomSubEntity()
        {
            CustomEntityDescriptor descriptor;

            // Checking for an existing descriptor first makes a repeated call do nothing.
            if (framework.CustomEntities.GetCustomEntityDescriptor(RENBERENCompanySubEntityDefinition.EntityName) == null &&
                framework.Features.IsAllowed(FeatureManager.Database_DefineFields) && !framework.ActDatabase.IsSubscriber)
            {
                try
                {
                    InitCreateTransaction();
                    descriptor = framework.CustomEntities.CreateCustomSubEntity(RENBERENCompanySubEntityDefinition.EntityName,
                        RENBERENCompanySubEntityDefinition.EntityDisplayName, RENBERENCompanySubEntityDefinition.SubEntityParentEntity, true, RENBERENCompanySubEntityDefinition.EntityDescription);

                    if (descriptor != null)
                    {
                        CreateFields(descriptor);
                    }
                }
                catch (Exception ex)
                {
                    Log.Exception(ex);
                    // The factory keeps no trace switch, so one is built here; the exception is
                    // traced only when it enables errors.
                    var _traceSwitch = new Act.Shared.Diagnostics.TraceSwitch(System.Reflection.Assembly.GetExecutingAssembly());
                    if (_traceSwitch.TraceError)
                        System.Diagnostics.Trace.WriteLine(ex);
                }
                finally
                {
                    EndCreateTransaction();
                }
            }
        }

        /// <summary>
        /// Called with the new descriptor while the database is still locked; derived classes
        /// define the sub-entity's fields here.
        /// </summary>
        public abstract void CreateFields(CustomEntityDescriptor descriptor);
    }
}
