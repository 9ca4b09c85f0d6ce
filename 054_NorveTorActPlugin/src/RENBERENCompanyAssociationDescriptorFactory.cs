/*
 * Defines the fields of a company association custom entity in the Act framework. CreateFields
 * overrides the base sub-entity factory's hook, adds seven fields to the descriptor it is given,
 * and saves each one through Framework.Fields. String fields get a fixed length cap, while the two
 * Long fields have none.
 */
using System;
using Act.Framework;
using Act.Framework.Database;
using Act.Framework.CustomEntities;

namespace NorveTor.ActPlugin
{
    internal class RENBERENCompanyAssociationDescriptorFactory : RENBERENCompanySubEntityDescriptorFactory
    {
        #region Construction

        public RENBERENCompanyAssociationDescriptorFactory(ActFramework framework) : base(framework)
        {
        }

        #endregion Construction

        public override void CreateFields(CustomEntityDescriptor descriptor)
        {
            // RENBEREN subentity key information
            FieldDescriptor nameField = new FieldDescriptor("RENBEREN Company Name", "RENBEREN_COMPANY_NAME", descriptor, FieldDataType.String);
            // Only the company name is marked as required; every other field keeps whatever
            // default FieldDescriptor gives for empty values.
            nameField.AllowEmpty = false;
            nameField.Attributes[FieldProperty.Length] = new LengthAttribute(256);
            // Length and emptiness are set before Save so the stored field carries them, and each
            // field is saved on its own right after it is built.
            Framework.Fields.Save(nameField);

            FieldDescriptor entityTypeField = new FieldDescriptor("RENBEREN Entity Type", "RENBEREN_ENTITY_TYPE", descriptor, FieldDataType.String);
            entityTypeField.Attributes[FieldProperty.Length] = new LengthAttribute(20);
            Framework.Fields.Save(entityTypeField);

            // This is a Long field with no length attribute, because the length caps here are
            // applied only to string fields.
            FieldDescriptor entityIdField = new FieldDescriptor("RENBEREN Entity ID", "RENBEREN_ENTITY_ID", descriptor, FieldDataType.Long);
            Framework.Fields.Save(entityIdField);

            FieldDescriptor entityNameField = new FieldDescriptor("RENBEREN Entity Name", "RENBEREN_ENTITY_NAME", descriptor, FieldDataType.String);
            entityNameField.Attributes[FieldProperty.Length] = new LengthAttribute(40);
            Framework.Fields.Save(entityNameField);

            FieldDescriptor selectedDriveField = new FieldDescriptor("RENBEREN Selected Drive", "RENBEREN_SELECTED_DRIVE", descriptor, FieldDataType.String);
            selectedDriveField.Attributes[FieldProperty.Length] = new LengthAttribute(10);
            Framework.Fields.Save(selectedDriveField);

            FieldDescriptor selectedServerNameField = new FieldDescriptor("RENBEREN Selected Server Name", "RENBEREN_SELECTED_SERVER_NAME", descriptor, FieldDataType.String);
            selectedServerNameField.Attributes[FieldProperty.Length] = new LengthAttribute(50);
            Framework.Fields.Save(selectedServerNameField);

            // The deleted marker is stored as a Long rather than a boolean, and has no length cap.
            FieldDescriptor deletedField = new FieldDescriptor("RENBEREN Deleted", "RENBEREN_DELETED", descriptor, FieldDataType.Long);
            Framework.Fields.Save(deletedField);
        }
    }
}
