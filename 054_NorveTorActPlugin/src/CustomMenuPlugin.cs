/*
 * Adds two command-bar items under the tools menu of the "Connected Menus" bar after a logon when
 * ApiManager reports a local install, and removes them before logoff. The first item opens a
 * security settings dialog. The second opens a migration dialog and, once it closes, copies the
 * server name of each migrated company that has a legacy drive onto the matching company and
 * opportunity association sub-entities. Associations are read from custom sub-entities attached to
 * each company and opportunity, skipping rows flagged deleted. OnLoad stores the ActApplication
 * that every other method uses, and _customMenuAdded gates the dialog handlers and the logoff
 * removal.
 */
using Act.Framework.CustomEntities;
using Act.Framework.Entities;
using Act.UI;
using Act.UI.Core;
using Sage.Diagnostics;
using NorveTor.ApiInterface;
using NorveTor.ApiInterface.XmlSerialization;
using NorveTor.ApiInterface.UI;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Forms;
using Act.Framework.Opportunities;
using Act.Shared.Collections;

namespace NorveTor.ActPlugin
{
    /// <summary>
    /// Implements IPlugin; OnLoad and OnUnLoad bracket the logon event subscriptions that drive
    /// everything else in the class.
    /// </summary>
    class CustomMenuPlugin : IPlugin
    {
        /// <summary>
        /// Set true once the logon handler has added both items and not set false anywhere in this
        /// class; it gates both dialog handlers and the removal on logoff.
        /// </summary>
        bool _customMenuAdded = false;
        /// <summary>
        /// Created in OnLoad for this assembly; its TraceError flag decides whether caught menu
        /// exceptions are also written to Trace.
        /// </summary>
        Act.Shared.Diagnostics.TraceSwitch _traceSwitch;
        /// <summary>
        /// Key of the command bar whose control collection holds every item this class adds, looks
        /// up or removes.
        /// </summary>
        const string ConnectedMenubar = "Connected Menus";

        const string CustomMenuUrn = "act-ui://com.act/application/menu/tools/";
        const string CustomMenuText = "Sage 100 Contractor Company Settings...";

        /// <summary>
        /// The last slash here is the one after tools, so this item gets the same parent container
        /// as the item above rather than nesting under it.
        /// </summary>
        const string CustomMigrateMenuUrn = "act-ui://com.act/application/menu/tools/Sage 100 Contractor Company Settings...";
        const string CustomMigrateMenuText = "Migrate Company Settings from Sage 100 Contractor Version 19 ...";

        ActApplication _application;

        /// <summary>
        /// Stores the application for all later calls and subscribes the logon handlers; nothing is
        /// added to any menu until AfterLogon fires.
        /// </summary>
        void IPlugin.OnLoad(ActApplication application)
        {
            _application = application;
            _traceSwitch = new Act.Shared.Diagnostics.TraceSwitch(Assembly.GetExecutingAssembly());
            application.AfterLogon += ApplicationAfterLogon;
            application.BeforeLogoff += ApplicationBeforeLogoff;
        }

        /// <summary>
        /// Unsubscribes both handlers so the application stops calling into this instance; the null
        /// check covers an instance whose _application was never set.
        /// </summary>
        void IPlugin.OnUnLoad()
        {
            if (_application != null)
            {
                _application.AfterLogon -= ApplicationAfterLogon;
                _application.BeforeLogoff -= ApplicationBeforeLogoff;
                var framework = _application.ActFramework;
            }
        }

        /// <summary>
        /// Adds both items only when ApiManager reports the local install; otherwise the flag keeps
        /// its value and the dialog handlers keep returning early while it is false.
        /// </summary>
        void ApplicationAfterLogon(object sender, EventArgs e)
        {
            if(ApiManager.IsRENBERENLocallyInstalled())
            {
                AddMenuItem(CustomMenuUrn, CustomMenuText, DisplayLoginWindow);
                AddMenuItem(CustomMigrateMenuUrn, CustomMigrateMenuText, DisplayMigrationWindow);
                // Set even when AddMenuItem logged a failure, because AddMenuItem catches its own
                // exceptions and returns normally.
                _customMenuAdded = true;
            }
        }

        /// <summary>
        /// Revokes both commands and removes both buttons, so the next logon can register the same
        /// URNs again.
        /// </summary>
        void ApplicationBeforeLogoff(object sender, EventArgs e)
        {
            if (_customMenuAdded)
            {
                RemoveMenuItem(CustomMenuUrn);
                RemoveMenuItem(CustomMigrateMenuUrn);
            }
        }

        /// <summary>
        /// Command handler for the first item; the command string is not used. It returns silently
        /// without the flag or without an entitlement, otherwise shows the security settings dialog
        /// modally and disposes it.
        /// </summary>
        void DisplayLoginWindow(string command)
        {
            if (!_customMenuAdded) return;

            if (!RENBERENHelpers.CheckHasEntitlement()) return;
            using (var form = new ApiSecuritySettingsForm())
            {
                form.ShowDialog();
            }
        }

        /// <summary>
        /// Command handler for the second item. After the same flag and entitlement checks it
        /// requires an enabled company, shows the migration dialog, then relinks stored
        /// associations to the server names of migrated companies.
        /// </summary>
        void DisplayMigrationWindow(string command)
        {
            if (!_customMenuAdded) return;
            if (!RENBERENHelpers.CheckHasEntitlement()) return;

            // With no enabled company in the settings header the user only sees a warning; no
            // dialog opens and no association changes.
            if(!AtLeastOneCompanyEnabled())
            {
                MessageBox.Show(StringsCustomerFacing.PromptForNeedingOneSQLCompanyEnabledBeforeMigrating_Message, 
                                StringsCustomerFacing.MessageBoxCaption_Text, 
                                MessageBoxButtons.OK, 
                                MessageBoxIcon.Warning);
                return;
            }

            using (var form = new ApiMigrationSettingsForm())
            {
                // ShowDialog blocks, so the header below is read only after the dialog has closed.
                form.ShowDialog();

                //get the company results
                var mainHeader = S100CSQLSettingsIO.GetHeader();
                var companies = mainHeader.ApiAuthentications;
                var legacyCompanies = new List<S100CSQLApiAuthentication>();
                // Only entries with a non-empty LegacyDrive become migration sources; an entry
                // with a null or empty drive can never match an association below.
                foreach(var company in companies)
                {
                    if(!string.IsNullOrEmpty(company.LegacyDrive))
                    {
                        legacyCompanies.Add(company);
                    }
                }

                // Collects every non-deleted company association across all companies; its count
                // also decides whether the opportunity pass runs.
                var associations = GetAllAssociations();

                // The opportunity pass is nested in this branch, so when no company association
                // exists no opportunity association is updated either.
                if (associations.Count > 0)
                {
                    var companyList = _application.ActFramework.Companies.GetCompanies(null);
                    foreach (var APCompany in companyList)
                    {
                        // The try sits inside the company loop, so an exception for one company is
                        // logged and the loop goes on with the next company.
                        try
                        {
                            foreach (var association in associations)
                            {
                                if (association.CompanyID == APCompany.ID)
                                {
                                    foreach(var legCompany in legacyCompanies)
                                    {
                                        // Company and drive are compared with ==, which is
                                        // case-sensitive, unlike the opportunity match below.
                                        // Example: a legacy entry with company Alpha and drive X
                                        // matches an association holding Alpha and X, but not one
                                        // holding alpha and X.
                                        if(legCompany.Company == association.Company &&
                                           legCompany.LegacyDrive == association.Drive)
                                        {
                                            UpdateLegacyCompanyAssociation(APCompany, legCompany.ServerName, association.EntityType, association.EntityID);
                                            // Stops at the first matching legacy entry, so a later
                                            // entry with the same company and drive never supplies
                                            // its server name.
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            Log.Exception(ex);
                        }
                    }

                    //get all opp associations
                    var opportunityAssociations = GetAllOpportunityAssociations();
                    if (opportunityAssociations.Count > 0)
                    {
                        // This try wraps the whole opportunity loop, so one exception ends the
                        // pass for every remaining opportunity.
                        try
                        {
                            var oppList = _application.ActFramework.Opportunities.GetOpportunities(null);

                            foreach (var AP_Opp in oppList)
                            {
                                foreach (var opportunityAssociation in opportunityAssociations)
                                {
                                    if (opportunityAssociation.OpportunityID == AP_Opp.ID)
                                    {
                                        foreach (var legCompany in legacyCompanies)
                                        {
                                            // Names match ignoring case, and && runs the update
                                            // only on a name match; the loop breaks only when the
                                            // update reports a changed sub-entity, otherwise the
                                            // next legacy entry with that name, for example one on
                                            // another drive, is tried.
                                            if (String.Compare(legCompany.Company, opportunityAssociation.Company, StringComparison.OrdinalIgnoreCase) == 0 &&
                                                UpdateLegacyOpportunityAssociation(AP_Opp, opportunityAssociation.Company, legCompany.LegacyDrive, legCompany.ServerName))
                                                break;
                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            Log.Exception(ex);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns true at the first enabled entry in the settings header; an empty array gives
        /// false.
        /// </summary>
        private bool AtLeastOneCompanyEnabled()
        {
            S100CSQLApiAuthentication[] RENBERENCompanies = S100CSQLSettingsIO.GetHeader().ApiAuthentications;
            bool atLeastOneCompanyEnabled = false;
            foreach (S100CSQLApiAuthentication auth in RENBERENCompanies)
            {
                if (auth.Enabled)
                {
                    atLeastOneCompanyEnabled = true;
                    break;
                }
            }

            return atLeastOneCompanyEnabled;
        }

        /// <summary>
        /// Replaces any item already at this URN, then adds a text-only button under the URN's
        /// parent and binds the handler to the URN. Nothing is added while the company association
        /// sub-entity type is undefined. Any exception is logged, and traced when the switch
        /// enables errors, so callers never see it.
        /// </summary>
        void AddMenuItem(string urn, string text, CommandHandler handler)
        {
            try
            {
                // Removing first keeps a repeated logon from adding a second button at the same
                // URN.
                if (MenuItemExists(urn))
                {
                    RemoveMenuItem(urn);
                }

                if (_application.ActFramework.CustomEntities.GetCustomEntityDescriptor(RENBERENCompanySubEntityDefinition.EntityName) != null)
                {
                    var controlContainer = _application.Explorer.CommandBarCollection[ConnectedMenubar].ControlCollection[GetParentControlURN(urn)];
                    var command = new CommandBarButton(text, text, null, urn, null, null);
                    command.DisplayStyle = CommandBarControl.ItemDisplayStyle.TextOnly;
                    // The same URN is given to the button above and registered here with the
                    // handler.
                    _application.RegisterCommand(urn, handler);
                    controlContainer.AddSubItem(command);
                }
            }
            catch (Exception ex)
            {
                Log.Exception(ex);
                if (_traceSwitch.TraceError)
                    Trace.WriteLine(ex);
            }
        }

        /// <summary>
        /// Revokes the command first, then removes the button from its parent container; a failure
        /// at any step is logged and the steps after it are skipped.
        /// </summary>
        void RemoveMenuItem(string urn)
        {
            try
            {
                _application.RevokeCommand(urn);

                var command = _application.Explorer.CommandBarCollection[ConnectedMenubar].ControlCollection[urn];
                var controlContainer = _application.Explorer.CommandBarCollection[ConnectedMenubar].ControlCollection[GetParentControlURN(urn)];
                controlContainer.RemoveSubItem(command);
            }
            catch (Exception ex)
            {
                Log.Exception(ex);
                if (_traceSwitch.TraceError)
                    Trace.WriteLine(ex);
            }
        }

        /// <summary>
        /// Treats a null lookup in the Connected Menus control collection as an absent item.
        /// </summary>
        bool MenuItemExists(string urn)
        {
            return _application.Explorer.CommandBarCollection[ConnectedMenubar].ControlCollection[urn] == null ? false : true;
        }

        string GetParentControlURN(string urn)
        {
            return urn.Substring(0, urn.LastIndexOf("/", StringComparison.Ordinal));
        }

        /// <summary>
        /// Builds one RENBERENAssociation per non-deleted company association sub-entity of each
        /// company, with CompanyID set to the owning company. Null companies, and companies for
        /// which no sub-entity manager is returned, contribute nothing.
        /// </summary>
        public List<RENBERENAssociation> GetAllAssociations()
        {
            List<RENBERENAssociation> associations = new List<RENBERENAssociation>();

            var companyList = _application.ActFramework.Companies.GetCompanies(null);

            foreach (var entity in companyList)
            {
                if (entity == null)
                {
                    continue;
                }

                // The manager is fetched again for each company; a null result skips that company.
                var clientSubEntityManager = _application.ActFramework.CustomEntities.GetSubEntityManager<CustomSubEntity>(RENBERENCompanySubEntityDefinition.EntityName);
                if (clientSubEntityManager == null)
                {
                    continue;
                }

                var clientSubEntityList = clientSubEntityManager.GetCustomSubEntities(entity, null);

                foreach (CustomSubEntity clientSubEntity in clientSubEntityList)
                {
                    // The deleted flag is read from CustomSubEntityFields while the data below
                    // comes from CustomEntityFields; a value of 1 excludes the row and a null flag
                    // counts as not deleted.
                    object deletedValue = clientSubEntity.CustomSubEntityFields["RENBEREN_DELETED"];
                    if (deletedValue != null && (int)deletedValue == 1)
                        continue;

                    var association = new RENBERENAssociation();
                    association.CompanyID = entity.ID;
                    association.Drive = (string)clientSubEntity.CustomEntityFields["RENBEREN_SELECTED_DRIVE"];
                    association.EntityType = (string)clientSubEntity.CustomEntityFields["RENBEREN_ENTITY_TYPE"];
                    association.Company = (string)clientSubEntity.CustomEntityFields["RENBEREN_COMPANY_NAME"];
                    // The unboxing cast requires the field to hold an int.
                    association.EntityID = (int)clientSubEntity.CustomEntityFields["RENBEREN_ENTITY_ID"];
                    association.EntityName = (string)clientSubEntity.CustomEntityFields["RENBEREN_ENTITY_NAME"];
                    association.ServerName = (string)clientSubEntity.CustomEntityFields["RENBEREN_SELECTED_SERVER_NAME"];
                    associations.Add(association);
                }
            }

            return associations;
        }

        /// <summary>
        /// Same walk as GetAllAssociations, over opportunities and with field names from
        /// RENBERENOpportunitySubEntityDefinition; OpportunityID identifies the owning opportunity,
        /// EntityID takes the job ID and AssociatedEntityID the client ID.
        /// </summary>
        List<RENBERENAssociation> GetAllOpportunityAssociations()
        {
            List<RENBERENAssociation> associations = new List<RENBERENAssociation>();

            OpportunityList oppList = _application.ActFramework.Opportunities.GetOpportunities(null);

            foreach (Opportunity opp in oppList)
            {
                if (opp == null)
                {
                    continue;
                }

                var oppSubEntityManager = _application.ActFramework.CustomEntities.GetSubEntityManager<CustomSubEntity>(RENBERENOpportunitySubEntityDefinition.EntityName);
                if (oppSubEntityManager == null)
                {
                    continue;
                }

                var oppSubEntityList = oppSubEntityManager.GetCustomSubEntities(opp, null);

                foreach (CustomSubEntity oppSubEntity in oppSubEntityList)
                {
                    object deletedValue = oppSubEntity.CustomSubEntityFields[RENBERENOpportunitySubEntityDefinition.DeletedFieldName];
                    if (deletedValue != null && (int)deletedValue == RENBERENOpportunitySubEntityDefinition.DeletedField_DeletedValue)
                        continue;

                    var association = new RENBERENAssociation();
                    association.OpportunityID = opp.ID;
                    association.Drive = (string)oppSubEntity.CustomEntityFields[RENBERENOpportunitySubEntityDefinition.SelectedDriveFieldName];
                    association.Company = (string)oppSubEntity.CustomEntityFields[RENBERENOpportunitySubEntityDefinition.CompanyNameFieldName];
                    association.EntityID = (int)oppSubEntity.CustomEntityFields[RENBERENOpportunitySubEntityDefinition.JobIDFieldName];
                    association.EntityName = (string)oppSubEntity.CustomEntityFields[RENBERENOpportunitySubEntityDefinition.JobNameFieldName];
                    association.AssociatedEntityID = (int)oppSubEntity.CustomEntityFields[RENBERENOpportunitySubEntityDefinition.ClientIDFieldName];
                    association.AssociatedEntityName = (string)oppSubEntity.CustomEntityFields[RENBERENOpportunitySubEntityDefinition.ClientNameFieldName];
                    association.ServerName = (string)oppSubEntity.CustomEntityFields[RENBERENOpportunitySubEntityDefinition.SelectedServerNameFieldName];

                    associations.Add(association);
                }
            }

            return associations;
        }

        /// <summary>
        /// Sets the server name on the first non-deleted company sub-entity whose entity ID matches
        /// exactly and whose type matches ignoring case, then saves it with Update; without a
        /// manager or a match nothing changes.
        /// </summary>
        void UpdateLegacyCompanyAssociation(Act.Framework.Companies.Company company, string serverName, string entityType, int entityID)
        {      
            var clientSubEntityManager = _application.ActFramework.CustomEntities.GetSubEntityManager<CustomSubEntity>(RENBERENCompanySubEntityDefinition.EntityName);
            if (clientSubEntityManager == null)
            {
                return;
            }

            var clientSubEntityList = clientSubEntityManager.GetCustomSubEntities(company, null);

            foreach (CustomSubEntity clientSubEntity in clientSubEntityList)
            {
                object deletedValue = clientSubEntity.CustomSubEntityFields["RENBEREN_DELETED"];
                if (deletedValue != null && (int)deletedValue == 1)
                    continue;

                int id = (int)clientSubEntity.CustomEntityFields["RENBEREN_ENTITY_ID"];
                string type = (string)clientSubEntity.CustomEntityFields["RENBEREN_ENTITY_TYPE"];
                if (id == entityID && String.Compare(type, entityType, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    clientSubEntity.CustomEntityFields["RENBEREN_SELECTED_SERVER_NAME"] = serverName;
                    clientSubEntity.Update();
                    break;
                }
            }
        }

        /// <summary>
        /// Sets the server name on the first non-deleted opportunity sub-entity whose drive and
        /// company both match ignoring case, saves it and returns true; a null opportunity, a
        /// missing manager or no match returns false, which lets the caller try its next legacy
        /// entry.
        /// </summary>
        bool UpdateLegacyOpportunityAssociation(Opportunity opportunity, string renbeRenCompany, string drive, string serverName)
        {
            bool bRetVal = false;

            if (opportunity != null)
            {
                var oppSubEntityManager = _application.ActFramework.CustomEntities.GetSubEntityManager<CustomSubEntity>(RENBERENOpportunitySubEntityDefinition.EntityName);
                if (oppSubEntityManager != null)
                {

                    var oppSubEntityList = oppSubEntityManager.GetCustomSubEntities(opportunity, null);

                    foreach (CustomSubEntity oppSubEntity in oppSubEntityList)
                    {
                        object deletedValue = oppSubEntity.CustomSubEntityFields[RENBERENOpportunitySubEntityDefinition.DeletedFieldName];
                        if (deletedValue != null && (int)deletedValue == RENBERENOpportunitySubEntityDefinition.DeletedField_DeletedValue)
                            continue;

                        string entityDrive = (string)oppSubEntity.CustomEntityFields[RENBERENOpportunitySubEntityDefinition.SelectedDriveFieldName];
                        string company = (string)oppSubEntity.CustomEntityFields[RENBERENOpportunitySubEntityDefinition.CompanyNameFieldName];
                        if (String.Compare(entityDrive, drive, StringComparison.OrdinalIgnoreCase) == 0 && String.Compare(company, renbeRenCompany, StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            oppSubEntity.CustomEntityFields[RENBERENOpportunitySubEntityDefinition.SelectedServerNameFieldName] = serverName;
                            oppSubEntity.Update();
                            bRetVal = true;
                            break;
                        }
                    }
                }
            }

            return bRetVal;
        }
    }
}
