/*
 * Defines the eight columns of the opportunity association sub-entity. The base class's
 * CreateCustomSubEntity calls CreateFields only after it has created the sub-entity, while the
 * database is locked for the schema change. Each field is saved on its own as soon as it is built.
 * If one save throws, the fields saved before it stay in place; the base class logs the exception
 * and releases the lock. The database names used here must match the constants in
 * RENBERENOpportunitySubEntityDefinition.
 */
using System;
using Act.Framework;
using Act.Framework.CustomEntities;
using Act.Framework.Database;

namespace NorveTor.ActPlugin
{
    /// <summary>
    /// Class to handle the creation of a custom sub entity table for storing RENBEREN associations
    /// </summary>
    class RENBERENOpportunityAssociationDescriptorFactory : RENBERENOpportunitySubEntityDescriptorFactory
    {
        #region CONSTRUCTORS

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="framework">Instance of the ActFramework</param>
        public RENBERENOpportunityAssociationDescriptorFactory(ActFramework framework) : base(framework)
        {
        }
        #endregion

        /// <summary>
        /// Method to create the database table
        /// </summary>
        /// <param name="descriptor">Instance of the CustomEntityDescriptor</param>
        public override void CreateFields(CustomEntityDescriptor descriptor)
        {
            // Company name is the only field set with AllowEmpty = false, so every association row
            // must carry a company name of up to 256 characters.
            FieldDescriptor descriptor1 = new FieldDescriptor("RENBEREN Company Name", "RENBEREN_COMPANY_NAME", descriptor, FieldDataType.String);
            descriptor1.AllowEmpty = false;
            descriptor1.Attributes[FieldProperty.Length] = new LengthAttribute(256);
            this.Framework.Fields.Save(descriptor1);

            // The ID fields are Int32 and have no length attribute.
            FieldDescriptor descriptor2 = new FieldDescriptor("RENBEREN Job ID", "RENBEREN_JOB_ID", descriptor, FieldDataType.Int32);
            this.Framework.Fields.Save(descriptor2);

            // A length attribute caps the job and client name fields at 40 characters.
            FieldDescriptor descriptor3 = new FieldDescriptor("RENBEREN Job Name", "RENBEREN_JOB_NAME", descriptor, FieldDataType.String);
            descriptor3.Attributes[FieldProperty.Length] = new LengthAttribute(40);
            this.Framework.Fields.Save(descriptor3);

            FieldDescriptor descriptor4 = new FieldDescriptor("RENBEREN Client ID", "RENBEREN_CLIENT_ID", descriptor, FieldDataType.Int32);
            this.Framework.Fields.Save(descriptor4);

            FieldDescriptor descriptor5 = new FieldDescriptor("RENBEREN Client Name", "RENBEREN_CLIENT_NAME", descriptor, FieldDataType.String);
            descriptor5.Attributes[FieldProperty.Length] = new LengthAttribute(40);
            this.Framework.Fields.Save(descriptor5);

            // The drive field is capped at 10 characters and the server name field below at 50.
            FieldDescriptor descriptor6 = new FieldDescriptor("RENBEREN Selected Drive", "RENBEREN_SELECTED_DRIVE", descriptor, FieldDataType.String);
            descriptor6.Attributes[FieldProperty.Length] = new LengthAttribute(10);
            this.Framework.Fields.Save(descriptor6);

            FieldDescriptor descriptor7 = new FieldDescriptor("RENBEREN Selected Server Name", "RENBEREN_SELECTED_SERVER_NAME", descriptor, FieldDataType.String);
            descriptor7.Attributes[FieldProperty.Length] = new LengthAttribute(50);
            this.Framework.Fields.Save(descriptor7);

            // An Int32 flag rather than a row removal;
            // RENBERENOpportunitySubEntityDefinition.DeletedField_DeletedValue (1) is the value
            // that marks a row as deleted.
            FieldDescriptor descriptor8 = new FieldDescriptor("RENBEREN Deleted", "RENBEREN_DELETED", descriptor, FieldDataType.Int32);
            this.Framework.Fields.Save(descriptor8);
        }
    }
}
