using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using Act.Framework.Companies;
using Act.Framework.Contacts;
using Act.Framework.MutableEntities;
using Act.Shared.Collections;
using NorveTor.ApiInterface;
using Sage.Diagnostics;
using Act.UI;
using Act.Framework.Features;

namespace NorveTor.ActPlugin
{
    /// <summary>
    /// Helpers that show message boxes, so they must run on the UI thread.
    /// </summary>
    static class RENBERENHelpers
    {
        /// <summary>
        /// Adds the given contact list to an RENBERENEntity via RENBERENContact objects.
        /// </summary>
        /// <param name="contactList">
        /// The list of contacts. This list can be of Act type <see cref="ContactList"/> or  <see cref="ContactHistoryList"/>
        /// Both of these types implement <see cref="IData"/>.
        /// </param>
        /// <param name="renbeRenEntity">The entity that gets the converted <see cref="RENBERENContact"/> objects.</param>
        static public void AddActContactListToRENBERENEntity(IEnumerable<IData> contactList, RENBERENEntity renbeRenEntity)
        {
            // The cast to Contact runs for each item, so a list holding any other IData type
            // throws InvalidCastException partway through, after earlier contacts have already
            // been added.
            foreach (Contact contact in contactList)
            {
                RENBERENContact s100Contact = new RENBERENContact();
                s100Contact.FirstName = contact.FirstName;
                s100Contact.LastName = contact.LastName;
                s100Contact.Email = contact.ValidEmailAddress;

                // Fields are read by database name, not display name, so renaming a field's
                // display label in Act! does not break these lookups.
                s100Contact.Title = (string)contact.Fields["Title", FieldNameType.DatabaseName];
                s100Contact.Phone = (string)contact.Fields["Phone", FieldNameType.DatabaseName];
                s100Contact.Fax = (string)contact.Fields["Fax_Phone", FieldNameType.DatabaseName];
                s100Contact.Extension = (string)contact.Fields["EXTENSION", FieldNameType.DatabaseName];

                // RENBEREN has no explicit mobile or other (alternate) phone number fields, therefore, we'll fill-in place the mobile and an other phone number
                // and assign their descriptions. It may be necessary in the future to expand this definition. It depends on how many phone numbers it expected
                // in the future, and what the default descriptions would be.
                s100Contact.Mobile = (string)contact.Fields["MOBILE_PHONE", FieldNameType.DatabaseName];
                s100Contact.OtherPhone = (string)contact.Fields["ALTERNATE_PHONE", FieldNameType.DatabaseName];
                // The description is set only when there is an alternate number, so an empty
                // number never carries a label.
                s100Contact.OtherDescription = string.IsNullOrEmpty(s100Contact.OtherPhone) ? string.Empty : "Alternate";
                // Stores the Act! contact ID as a string so the contact can be traced back to its
                // source record.
                s100Contact.ActContactId = contact.ID.ToString();

                renbeRenEntity.Contacts.Add(s100Contact);
            }
        }

        /// <summary>
        /// This function iterates through all custom and standard fields in the Opportunity entity and returns a list of aliases. 
        /// This list will be used to filter out Opportuntiy entities that have been deleted from the Act database; they will still have a 
        /// value in the Act Safe database, however they will no longer have an alias in the Act opportunity Field Descriptor collection.
        /// </summary>
        static public string GetOpportunityFieldAliases(ActApplication application)
        {
            // Only fields with a non-empty alias are listed; each alias goes on its own line.
            MutableEntityFieldDescriptor[] descriptorCollection = application.ActFramework.Opportunities.GetMutableEntityFieldDescriptors();
            StringBuilder aliasList = new StringBuilder();

            foreach (MutableEntityFieldDescriptor descriptor in descriptorCollection)
            {
                if (!string.IsNullOrEmpty(descriptor.Alias))
                {
                    aliasList.AppendLine(descriptor.Alias);
                }
            }
            // Returns an empty string when no field has an alias.
            return aliasList.ToString();
        }

        static public bool TryCreateJobFromCompany(Company company, out RENBERENJob job)
        {
            // The out value stays null on every false return except an address read failure, where
            // a partly filled job is left in place.
            job = null;
            // Saving first makes sure the company ID and fields match what is stored; if the save
            // fails the user has already been warned.
            if (!IsMutableEntitySaved(company, "Company"))
                return false;

            job = new RENBERENJob();

            job.Name = company.Name;
            job.ActEntityID = company.ID.ToString();
            // Only jobs record the Act! entity type; vendors and clients leave it unset.
            job.ActEntityType = "Company";

            // Contacts are added before the address fields are read, so a failure in the try block
            // leaves the object holding contacts but no full address.
            ContactList contactList = company.GetContacts(null);
            AddActContactListToRENBERENEntity(contactList, job);

            try
            {
                job.StreetAddress1 = (string)company.Fields["Address_1", FieldNameType.DatabaseName];
                job.StreetAddress2 = (string)company.Fields["Address_2", FieldNameType.DatabaseName];
                job.StreetCity = (string)company.Fields["City", FieldNameType.DatabaseName];
                job.StreetState = (string)company.Fields["State", FieldNameType.DatabaseName];
                job.StreetZip = (string)company.Fields["Zip_Code", FieldNameType.DatabaseName];
            }
            catch (Exception ex)
            {
                Log.Exception(ex);

                return false;
            }

            // Always set, so the user is asked for required details the company record cannot
            // supply.
            job.PromptForRequiredEntityInformation = true;
            return true;
        }

        static public bool TryCreateVendor(Company company, out RENBERENVendor vendor)
        {
            // Follows the same rules as TryCreateJobFromCompany, without setting ActEntityType.
            vendor = null;
            if (!IsMutableEntitySaved(company, "Company"))
                return false;

            vendor = new RENBERENVendor();

            vendor.Name = company.Name;
            vendor.ActEntityID = company.ID.ToString();

            ContactList contactList = company.GetContacts(null);
            AddActContactListToRENBERENEntity(contactList, vendor);

            try
            {
                vendor.StreetAddress1 = (string)company.Fields["Address_1", FieldNameType.DatabaseName];
                vendor.StreetAddress2 = (string)company.Fields["Address_2", FieldNameType.DatabaseName];
                vendor.StreetCity = (string)company.Fields["City", FieldNameType.DatabaseName];
                vendor.StreetState = (string)company.Fields["State", FieldNameType.DatabaseName];
                vendor.StreetZip = (string)company.Fields["Zip_Code", FieldNameType.DatabaseName];
            }
            catch (Exception ex)
            {
                Log.Exception(ex);

                return false;
            }

            vendor.PromptForRequiredEntityInformation = true;
            return true;
        }

        static public bool TryCreateClient(Company company, out RENBERENClient client)
        {
            // Same rules as the job case, and it also copies billing and shipping addresses; any
            // single field failure discards the whole result.
            client = null;
            if (!IsMutableEntitySaved(company, "Company"))
                return false;

            client = new RENBERENClient();

            client.Name = company.Name;
            client.ActEntityID = company.ID.ToString();

            ContactList contactList = company.GetContacts(null);
            AddActContactListToRENBERENEntity(contactList, client);
            
            try
            {
                client.StreetAddress1 = (string)company.Fields["Address_1", FieldNameType.DatabaseName];
                client.StreetAddress2 = (string)company.Fields["Address_2", FieldNameType.DatabaseName];
                client.StreetCity = (string)company.Fields["City", FieldNameType.DatabaseName];
                client.StreetState = (string)company.Fields["State", FieldNameType.DatabaseName];
                client.StreetZip = (string)company.Fields["Zip_Code", FieldNameType.DatabaseName];

                client.BillingAddress1 = (string)company.Fields["Billing_Address_1", FieldNameType.DatabaseName];
                client.BillingAddress2 = (string)company.Fields["Billing_Address_2", FieldNameType.DatabaseName];
                client.BillingCity = (string)company.Fields["Billing_City", FieldNameType.DatabaseName];
                client.BillingState = (string)company.Fields["Billing_State", FieldNameType.DatabaseName];
                client.BillingZip = (string)company.Fields["Billing_Zip_Code", FieldNameType.DatabaseName];

                client.ShippingAddress1 = (string)company.Fields["Shipping_Address_1", FieldNameType.DatabaseName];
                client.ShippingAddress2 = (string)company.Fields["Shipping_Address_2", FieldNameType.DatabaseName];
                client.ShippingCity = (string)company.Fields["Shipping_City", FieldNameType.DatabaseName];
                client.ShippingState = (string)company.Fields["Shipping_State", FieldNameType.DatabaseName];
                client.ShippingZip = (string)company.Fields["Shipping_Zip_Code", FieldNameType.DatabaseName];
            }
            catch (Exception ex)
            {
                Log.Exception(ex);

                return false;
            }

            client.PromptForRequiredEntityInformation = true;
            return true;
        }

        /// <summary>
        /// Check to see if a MutableEntity is saved.. if not prompt for save
        /// entity
        /// </summary>
        static public bool IsMutableEntitySaved(MutableEntity mutableEntity, string entityType)
        {
            bool isEntitySaved = false;

            try
            {
                if (mutableEntity != null)
                {
                    // Update persists any pending edits, so calling this also saves the user's
                    // changes as a side effect. A null entity counts as unsaved.
                    mutableEntity.Update();
                    isEntitySaved = true;
                }
            }
            catch (Exception ex)
            {
                Log.Exception(ex);

                isEntitySaved = false;
            }

            // A warning is shown for a null entity and for a failed save alike, with entityType
            // filled into the message.
            if (!isEntitySaved)
            {
                MessageBox.Show(
                    string.Format(StringsCustomerFacing.PromptForSaveActEntity_Message, entityType),
                    StringsCustomerFacing.MessageBoxCaption_Text,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning
                    );
            }

            return isEntitySaved;
        }

        /// <summary>
        /// Checks to see if the user has the correct permissions to edit a company.
        /// </summary>
        /// <returns>True if the user does, false if they don't.</returns>
        static public bool CheckCanEditCompanies(ActApplication application)
        {
            // Both company and contact edit rights are needed, because conversion also carries
            // over contacts.
            if (!application.ActFramework.Features.IsAllowed(FeatureManager.Companies_CreateEdit) ||
                !application.ActFramework.Features.IsAllowed(FeatureManager.Contact_CreateEdit))
            {
                MessageBox.Show(
                    StringsCustomerFacing.NoPermissionsForCompany_Message,
                    StringsCustomerFacing.MessageBoxCaption_Text,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning
                    );

                return false;
            }

            return true;
        }

        /// <summary>
        /// Checks to see if the user has the correct permissions to edit an opportunity.
        /// </summary>
        /// <returns>True if the user does, false if they don't.</returns>
        static public bool CheckCanEditOpportunities(ActApplication application)
        {
            // Both opportunity and contact edit rights are needed; lacking either one shows the
            // warning.
            if (!application.ActFramework.Features.IsAllowed(FeatureManager.Opportunities_CreateEdit) ||
                !application.ActFramework.Features.IsAllowed(FeatureManager.Contact_CreateEdit))
            {
                MessageBox.Show(
                    StringsCustomerFacing.NoPermissionsForOpportunity_Message,
                    StringsCustomerFacing.MessageBoxCaption_Text,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning
                    );

                return false;
            }

            return true;
        }

        /// <summary>
        /// Checks to see if the user has the Act entitlement code for this particular plugin.
        /// </summary>
        /// <returns>True if the user does, false if they don't.</returns>
        static public bool CheckHasEntitlement()
        {
            // On failure the user is warned here, so callers only need to stop.
            if (!RENBERENLicensingHelper.IsActModuleAvailable())
            {
                MessageBox.Show(
                    StringsCustomerFacing.EntitlementNotFound_Message,
                    StringsCustomerFacing.MessageBoxCaption_Text,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning
                    );

                return false;
            }

            return true;
        }
    }
}
