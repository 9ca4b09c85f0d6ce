/*
 * Adds a tab to the Act! company and opportunity detail views and, on logon, moves association
 * rows from older custom sub-entity tables into newer ones. Loading hooks logon and logoff only
 * when the product is installed locally. The logon handler makes sure the new company table
 * exists, possibly creating both new tables after asking the user, and only then hooks the view
 * and layout events and runs the migration. Each migration reads the live legacy rows into
 * RENBERENAssociation objects, writes one new row per object, then flags the legacy rows deleted.
 * The view handler builds each tab at most once per logon through _loadedTabs, and logoff clears
 * that list and unhooks both events.
 */
namespace NorveTor.ActPlugin
{
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using System.Windows.Forms;
    using Act.Framework.Companies;
    using Act.Framework.CustomEntities;
    using Act.Framework.Entities;
    using Act.Framework.MutableEntities;
    using Act.Framework.Opportunities;
    using Act.Shared.Diagnostics;
    using Act.UI;
    using Sage.Diagnostics;
    using NorveTor.ApiInterface;
    using NorveTor.ApiInterface.XmlSerialization;


    /// <summary>
    /// This class implements an Act! plugin, which must implement the Act.UI.IPlugin interface.
    /// The OnLoad method hooks the logon and logoff events so that a custom tab is added to the
    /// company and opportunity detail views, and the OnUnLoad method unhooks these events.
    /// </summary>
    internal class CustomTabPagePlugin : IPlugin
    {
        /// <summary>
        /// Holds the entity kinds whose tab the view handler has already added since logon;
        /// ApplicationBeforeLogoff clears it so the next logon adds the tabs again.
        /// </summary>
        private readonly List<ParentEntity> _loadedTabs = new List<ParentEntity>();

        // This is the tab page that will be added to each company detail view
        private TabPage _companyTabPage;
        private TabPage _opportunityTabPage;

        /// <summary>
        /// Kept so that the next Setup call can have the previous control remove its tab events
        /// before the field is replaced.
        /// </summary>
        private RENBERENActOpportunityUserControl _opportunityUserControl;
        private RENBERENActCompanyUserControl _companyUserControl;

        /// <summary>
        /// Assigned only when the product is installed; while it is null, OnUnLoad skips unhooking.
        /// </summary>
        private ActApplication _application;
        private TraceSwitch _traceSwitch;

        private bool _isRENBERENInstalled = false;


        void IPlugin.OnLoad(ActApplication actApp)
        {
            // When the product is not installed locally, nothing is hooked, so the plugin does
            // nothing for the whole session.
            _isRENBERENInstalled = ApiManager.IsRENBERENLocallyInstalled();
            if (!_isRENBERENInstalled)
            {
                return;
            }

            _traceSwitch = new TraceSwitch(Assembly.GetExecutingAssembly());
            _application = actApp;

            // Everything else hangs off these two events: the logon handler hooks the view and
            // layout events, and the logoff handler unhooks them.
            _application.AfterLogon += ApplicationAfterLogon;
            _application.BeforeLogoff += ApplicationBeforeLogoff;
        }

        private void ApplicationAfterLogon(object sender, EventArgs e)
        {
            // Stays false when the new company table is missing and the user declines, lacks the
            // define-fields right, or the database is a subscriber.
            var customTableExists = false;
            try
            {
                // See if the custom table for company associations exists
                if (_application.ActFramework.CustomEntities.GetCustomEntityDescriptor("S100CSQLCOMPANYASSOCIATIONS") == null)
                {
                    // We need to create the custom table now since it is missing
                    if (_application.ActFramework.Features.IsAllowed(Act.Framework.Features.FeatureManager.Database_DefineFields) &&
                        !_application.ActFramework.ActDatabase.IsSubscriber)
                    {
                        // Reaching this prompt needs both the Database_DefineFields feature and a
                        // non-subscriber database; any other case falls to the permission warning
                        // below.
                        if (MessageBox.Show(StringsCustomerFacing.PromptForCustomDatabaseCreate_Message,
                            StringsCustomerFacing.PromptForCustomDatabaseCreate_Caption,
                            MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            // Only the company descriptor's absence is checked above, yet both the
                            // company and the opportunity tables are created together here.
                            var owner = new RENBERENCompanyAssociationDescriptorFactory(_application.ActFramework);
                            owner.CreateCustomSubEntity();

                            var oppOwner = new RENBERENOpportunityAssociationDescriptorFactory(_application.ActFramework);
                            oppOwner.CreateCustomSubEntity();

                            // Marked present so this same logon goes on to hook the events and run
                            // the migration.
                            customTableExists = true;
                            MessageBox.Show(
                                StringsCustomerFacing.PromptForNeedingRestartAfterCustomDatabaseCreate_Message,
                                StringsCustomerFacing.MessageBoxCaption_Text, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                    }
                    else
                    {
                        //show error rights
                        MessageBox.Show(StringsCustomerFacing.NoPermissionsToCreateActCustomTables_Message,
                            StringsCustomerFacing.MessageBoxCaption_Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
                else
                {
                    customTableExists = true;
                }

                if (customTableExists)
                {
                    // Hooked only here, after the table check, so the tab appears only in sessions
                    // where the new company table exists.
                    _application.ViewLoaded += ApplicationViewLoaded;
                    _application.ApplicationState.LayoutLoaded += ApplicationState_LayoutLoaded;

                    // Collected once up front; the loop below matches each company against this
                    // whole list by ID. For example, three companies and two legacy rows for
                    // company B give six comparisons and two new rows, both linked to B.
                    var allLegacyAssociations = GetAllLegacyAssociations();
                    // Entered when either kind of legacy row is live; the opportunity list fetched
                    // here is used only for its count and is read again after the company pass.
                    if (allLegacyAssociations.Count > 0 || GetAllLegacyOpportunityAssociations().Count > 0)
                    {
                        // Each catch below overwrites this with its exception's message, so after
                        // several failures only the last message is shown.
                        var errors = string.Empty;
                        //migrate all associations from the legacy custom table to the new custom table
                        var companies = _application.ActFramework.Companies.GetCompanies(null);
                        foreach (MutableEntity comp in companies)
                        {
                            // Each company has its own try, so a failure for one company is logged
                            // and the loop moves on to the next company.
                            try
                            {
                                //for each company create in the new table all associations for that company from the old custom table in Act!
                                foreach (var association in allLegacyAssociations)
                                {
                                    if (association.CompanyID == comp.ID)
                                    {
                                        // comp as Company yields null when the entity is not a
                                        // Company, and the create method then writes nothing for
                                        // that row.
                                        CreateNewSage100CAssociationFromLegacy(comp as Company, _application, association.Company,
                                            association.EntityType,
                                            association.EntityID,
                                            association.EntityName, association.Drive);
                                    }
                                }

                                // Legacy rows for this company are flagged RENBEREN_DELETED = 1
                                // once its new rows are written, so a later logon finds no live
                                // legacy rows for it and does not migrate them a second time. If a
                                // write throws, they stay live and a later logon migrates all of
                                // this company's legacy rows again, those already written included.
                                DeleteAllLegacyCompanyAssociations(comp as Company);
                            }
                            catch (Exception ex)
                            {
                                Log.Exception(ex);
                                errors = ex.Message;
                            }
                        }

                        // Re-read here; the company pass works only on the company tables.
                        var allLegacyOppAssociations = GetAllLegacyOpportunityAssociations();
                        if (allLegacyOppAssociations.Count > 0)
                        {
                            try
                            {
                                var opportunities = _application.ActFramework.Opportunities.GetOpportunities(null);
                                foreach (MutableEntity opp in opportunities)
                                {
                                    //for each opportunity create in the new table all associations for that opportunity from the old custom table in Act!
                                    foreach (var association in allLegacyOppAssociations)
                                    {
                                        if (association.OpportunityID == opp.ID)
                                        {
                                            // The legacy job fields travel through EntityID and
                                            // EntityName and the client fields through
                                            // AssociatedEntityID and AssociatedEntityName, and
                                            // this call writes them back out as the RENBEREN_JOB
                                            // and RENBEREN_CLIENT fields. For example, a legacy
                                            // row with job 42 and client 7 becomes a new row with
                                            // RENBEREN_JOB_ID 42 and RENBEREN_CLIENT_ID 7.
                                            CreateNewSage100COppotunityAssociationFromLegacy(opp as Opportunity, association.Company,
                                                association.EntityID,
                                                association.EntityName, association.AssociatedEntityID,
                                                association.AssociatedEntityName, association.Drive);
                                        }
                                    }
                                }

                                // Unlike the company pass, every legacy opportunity row is flagged
                                // deleted in one sweep, once all new rows are written, and the
                                // whole pass shares one try. If a write throws, no legacy row is
                                // flagged, and a later logon migrates them all again, those
                                // already written included.
                                DeleteAllLegacyOpportunityAssociationsAssociations();
                            }
                            catch (Exception ex)
                            {
                                Log.Exception(ex);
                                errors = ex.Message;
                            }
                        }

                        // At most one warning box is shown for the whole migration, and only when
                        // some catch recorded a message.
                        if (errors.Length > 0)
                        {
                            MessageBox.Show(errors, StringsCustomerFacing.PromptForErrorMigratingV19Associations,
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }

                }
                // This is set even when the tables are missing, so RENBERENEntity always knows the
                // logged-on user after a logon that got this far.
                RENBERENEntity.ActUserID = _application.ActFramework.CurrentUser.ID.ToString();
            }
            catch (Exception exc2)
            {
                // Any exception from the table check, table creation or migration ends up here and
                // is logged. If it was thrown before the user ID assignment above, that assignment
                // is skipped, and logon continues either way.
                Log.Exception(exc2, "Exception in CustomTabPagePlugin.OnLoad. See instructions below to get detailed information", "Enable SmartBase tracing");
                if (_traceSwitch.TraceError) { }
            }
        }

        /// <summary>
        /// Flags every live legacy row of one company as deleted so GetAllLegacyAssociations skips
        /// it on later logons. A row is live when RENBEREN_DELETED is null or any value other than
        /// 1; a row at 0 is set to 1 and saved, while a row already at 1 is left alone and not
        /// updated.
        /// </summary>
        private void DeleteAllLegacyCompanyAssociations(Company company)
        {
            // This reads the legacy table, whose name lacks the SQL part of the new table name
            // written by CreateNewSage100CAssociationFromLegacy.
            var subManager = _application.ActFramework.CustomEntities.GetSubEntityManager<CustomSubEntity>("S100CCOMPANYASSOCIATIONS");
            // When the legacy table is not registered, the manager is null and nothing is flagged.
            if (subManager != null)
            {
                var list = subManager.GetCustomSubEntities(company, null);
                foreach (CustomSubEntity link in list)
                {
                    var val = link.CustomSubEntityFields["RENBEREN_DELETED"];
                    if (val == null || (int)val != 1)
                    {
                        link.CustomEntityFields["RENBEREN_DELETED"] = 1;
                        link.Update();
                    }
                }
            }
        }

        /// <summary>
        /// Walks every opportunity returned for a null argument and flags its live legacy rows
        /// deleted, with the same null-or-not-1 test as the company version. It is called once
        /// after all new opportunity rows are written, not once per opportunity.
        /// </summary>
        private void DeleteAllLegacyOpportunityAssociationsAssociations()
        {
            var opportunities = _application.ActFramework.Opportunities.GetOpportunities(null);
            foreach (MutableEntity opp in opportunities)
            {
                if (opp != null)
                {
                    // The manager is looked up again for each opportunity; a null result means the
                    // legacy table is absent and that opportunity is skipped.
                    var subManager = _application.ActFramework.CustomEntities
                        .GetSubEntityManager<CustomSubEntity>("S100COPPASSOCIATIONS");
                    if (subManager != null)
                    {
                        var list = subManager.GetCustomSubEntities((Opportunity)opp, null);
                        foreach (CustomSubEntity link in list)
                        {
                            var val = link.CustomSubEntityFields["RENBEREN_DELETED"];
                            if (val == null || (int)val != 1)
                            {
                                link.CustomEntityFields["RENBEREN_DELETED"] = 1;
                                link.Update();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes one row into the new company table, linked to the given company. Nothing is
        /// written when the company is null or the new table has no sub-entity manager, and neither
        /// case is reported to the caller. It is static, so it takes the application as a parameter
        /// instead of using _application.
        /// </summary>
        private static void CreateNewSage100CAssociationFromLegacy(Company company, ActApplication application, string renbeRenCompany, string entityType, int entityID, string entityName, string drive)
        {
            if (company != null)
            {
                var subManager = application.ActFramework.CustomEntities.GetSubEntityManager<CustomSubEntity>("S100CSQLCOMPANYASSOCIATIONS");
                if (subManager != null)
                {
                    var link = subManager.CreateCustomEntity();

                    // The new row is linked to its company through a one-item company list.
                    var list = application.ActFramework.Companies.GetCompanyAsCompanyList(company);
                    link.SetCompanies(list);
                    link.CustomEntityFields["RENBEREN_SELECTED_DRIVE"] = drive;
                    link.CustomEntityFields["RENBEREN_COMPANY_NAME"] = renbeRenCompany;
                    link.CustomEntityFields["RENBEREN_ENTITY_TYPE"] = entityType;
                    link.CustomEntityFields["RENBEREN_ENTITY_ID"] = entityID;
                    link.CustomEntityFields["RENBEREN_ENTITY_NAME"] = entityName;
                    // New rows start with RENBEREN_DELETED at 0, which counts as live under the
                    // null-or-not-1 test used for legacy rows.
                    link.CustomEntityFields["RENBEREN_DELETED"] = 0;

                    link.CustomEntityFields["RENBEREN_SELECTED_SERVER_NAME"] = string.Empty;
                    // Nothing is stored until Update runs; an exception here propagates to the
                    // caller's per-company catch, so that company's legacy rows are not flagged.
                    link.Update();
                }
            }
        }

        /// <summary>
        /// Opportunity counterpart of the company writer: it writes one row in the new opportunity
        /// table, linked to the opportunity, with job and client IDs and names in place of an
        /// entity type, ID and name. The same silent skips apply for a null opportunity or a
        /// missing manager.
        /// </summary>
        private void CreateNewSage100COppotunityAssociationFromLegacy(Opportunity opportunity, string renbeRenCompany,
            int jobID, string jobName, int clientID, string clientName, string drive)
        {
            if (opportunity != null)
            {
                var subManager = _application.ActFramework.CustomEntities.GetSubEntityManager<CustomSubEntity>("S100CSQLOPPASSOCIATIONS");
                if (subManager != null)
                {
                    var link = subManager.CreateCustomEntity();

                    var list = _application.ActFramework.Opportunities.GetOpportunityAsOpportunityList(opportunity);
                    link.SetOpportunities(list);
                    link.CustomEntityFields["RENBEREN_SELECTED_DRIVE"] = drive;
                    link.CustomEntityFields["RENBEREN_COMPANY_NAME"] = renbeRenCompany;
                    link.CustomEntityFields["RENBEREN_JOB_ID"] = jobID;
                    link.CustomEntityFields["RENBEREN_JOB_NAME"] = jobName;
                    link.CustomEntityFields["RENBEREN_CLIENT_ID"] = clientID;
                    link.CustomEntityFields["RENBEREN_CLIENT_NAME"] = clientName;
                    link.CustomEntityFields["RENBEREN_DELETED"] = 0;

                    link.CustomEntityFields["RENBEREN_SELECTED_SERVER_NAME"] = string.Empty;
                    // An exception from Update propagates out of the opportunity pass's shared
                    // try.
                    link.Update();
                }
            }
        }

        /// <summary>
        /// Fires for every view load; the _loadedTabs checks limit tab creation to the first
        /// company detail view and the first opportunity detail view after logon. For example,
        /// three company detail view loads add the tab on the first load only.
        /// </summary>
        private void ApplicationViewLoaded(object sender, ViewEventArgs e)
        {
            var companyDetail = e.View as ICompanyDetailView;
            if (companyDetail != null)
            {
                if (!_loadedTabs.Contains(ParentEntity.Company))
                {
                    _loadedTabs.Add(ParentEntity.Company);
                    SetupCompanyTabPage();
                }
            }

            // Checked independently of the company case, so one handler serves both kinds of view.
            var opportunityDetail = e.View as IOpportunityDetailView;
            if (opportunityDetail != null)
            {
                if (!_loadedTabs.Contains(ParentEntity.Opportunity))
                {
                    _loadedTabs.Add(ParentEntity.Opportunity);
                    SetupOpportunityTabPage();
                }
            }

        }

        /// <summary>
        /// Unlike ApplicationViewLoaded, this ignores _loadedTabs: each company or opportunity
        /// details layout load, while the current view is of the matching kind, builds and adds a
        /// fresh tab and user control.
        /// </summary>
        private void ApplicationState_LayoutLoaded(Act.UI.LayoutDesigner.LayoutFileInfo layoutFileInfo)
        {
            if (layoutFileInfo.layoutType == Act.UI.LayoutDesigner.LayoutType.CompanyDetails)
            {
                var dataDetail = _application.CurrentView as ICompanyDetailView;
                if (dataDetail != null)
                {
                    SetupCompanyTabPage();
                }
            }
            else if (layoutFileInfo.layoutType == Act.UI.LayoutDesigner.LayoutType.OpportunityDetails)
            {
                var opportunityDetail = _application.CurrentView as IOpportunityDetailView;
                if (opportunityDetail != null)
                {
                    SetupOpportunityTabPage();
                }
            }
        }

        /// <summary>
        /// Clearing _loadedTabs lets the next logon add both tabs again. The logon handler hooks
        /// the view and layout events afresh on each logon, so removing them here keeps them from
        /// being attached twice after a second logon.
        /// </summary>
        private void ApplicationBeforeLogoff(object sender, EventArgs e)
        {
            try
            {
                _loadedTabs.Clear();

                _application.ViewLoaded -= ApplicationViewLoaded;
                _application.ApplicationState.LayoutLoaded -= ApplicationState_LayoutLoaded;
            }
            catch (Exception exc2)
            {
                Log.Exception(exc2, "Exception in CustomTabPagePlugin.OnLoad. See instructions below to get detailed information", "Enable SmartBase tracing");
                var _ = _traceSwitch.TraceError;
            }

            // Runs after the try, so the settings defaults are saved even when unhooking throws.
            S100CSQLSettingsIO.SaveDefaults();
        }

        /// <summary>
        /// Builds a new tab page and user control on every call and adds the tab to the current
        /// layout. The previous company control, if any, first removes its tab events, because its
        /// reference is overwritten just below.
        /// </summary>
        private void SetupCompanyTabPage()
        {
            _companyTabPage = new TabPage
            {
                Name = "smbCompanyIntegrationTabPage",
                Text = StringsCustomerFacing.RENBERENProductName
            };

            if (_companyUserControl != null)
            {
                _companyUserControl.RemoveTabEvents();
            }
            _companyUserControl = new RENBERENActCompanyUserControl(_application);
            _companyTabPage.Controls.Add(_companyUserControl);
            _application.UILayoutDesignerManager.AddTabToCurrentLayout(_companyTabPage);
        }
        /// <summary>
        /// Same steps as SetupCompanyTabPage, for the opportunity detail layout, with its own
        /// fields so the two kinds of tab are replaced independently.
        /// </summary>
        private void SetupOpportunityTabPage()
        {
            _opportunityTabPage = new TabPage();
            _opportunityTabPage.Name = "smbOpportunityIntegrationTabPage";
            _opportunityTabPage.Text = StringsCustomerFacing.RENBERENProductName;

            if (_opportunityUserControl != null)
            {
                _opportunityUserControl.RemoveTabEvents();
            }
            _opportunityUserControl = new RENBERENActOpportunityUserControl(_application);
            _opportunityTabPage.Controls.Add(_opportunityUserControl);
            _application.UILayoutDesignerManager.AddTabToCurrentLayout(_opportunityTabPage);
        }



        /// <summary>
        /// This method is invoked when the plugin is unloaded.
        /// It unhooks the logon and logoff events.
        /// </summary>
        void IPlugin.OnUnLoad()
        {
            try
            {
                // _application is null when OnLoad returned early; in that case no handler was
                // hooked, so there is nothing to remove.
                if (_application != null)
                {
                    // Only the logon and logoff events are removed here; ApplicationBeforeLogoff
                    // removes the view and layout events.
                    _application.AfterLogon -= ApplicationAfterLogon;
                    _application.BeforeLogoff -= ApplicationBeforeLogoff;
                }
            }
            catch (Exception exc2)
            {
                Log.Exception(exc2, "Exception in CustomTabPagePlugin.OnLoad. See instructions below to get detailed information", "Enable SmartBase tracing");
                if (_traceSwitch.TraceError) { }
            }
        }



        /// <summary>
        /// Collects every live row of the legacy company table, across all companies returned for a
        /// null argument, into RENBERENAssociation objects. The result feeds the migration's
        /// per-company match, and its count helps decide whether migration runs at all.
        /// </summary>
        public List<RENBERENAssociation> GetAllLegacyAssociations()
        {
            var associations = new List<RENBERENAssociation>();

            var companies = _application.ActFramework.Companies.GetCompanies(null);
            foreach (MutableEntity comp in companies)
            {
                if (comp != null)
                {
                    var subManager = _application.ActFramework.CustomEntities.GetSubEntityManager<CustomSubEntity>("S100CCOMPANYASSOCIATIONS");
                    if (subManager != null)
                    {
                        var list = subManager.GetCustomSubEntities((Company)comp, null);
                        foreach (CustomSubEntity link in list)
                        {
                            var val2 = link.CustomSubEntityFields["RENBEREN_DELETED"];
                            // Same liveness test as the delete methods, so rows they have flagged
                            // are never collected again.
                            if (val2 == null || (int)val2 != 1)
                            {
                                var assoc = new RENBERENAssociation();

                                // The ID comes from the company being walked, not from a field of
                                // the row, and this is what lets the migration match rows back to
                                // companies by ID.
                                assoc.CompanyID = comp.ID;
                                assoc.Drive = (string)link.CustomEntityFields["RENBEREN_SELECTED_DRIVE"];
                                assoc.EntityType = (string)link.CustomEntityFields["RENBEREN_ENTITY_TYPE"];
                                assoc.Company = (string)link.CustomEntityFields["RENBEREN_COMPANY_NAME"];
                                // These unboxing casts require the legacy fields to hold int and
                                // string values. A null in RENBEREN_ENTITY_ID throws here and aborts
                                // the whole logon handler through the outer catch.
                                assoc.EntityID = (int)link.CustomEntityFields["RENBEREN_ENTITY_ID"];
                                assoc.EntityName = (string)link.CustomEntityFields["RENBEREN_ENTITY_NAME"];

                                associations.Add(assoc);
                            }
                        }
                    }
                }
            }

            return associations;
        }

        /// <summary>
        /// Opportunity version: collects live legacy opportunity rows, storing the job in EntityID
        /// and EntityName and the client in AssociatedEntityID and AssociatedEntityName, and
        /// leaving EntityType unset. RENBEREN_JOB_ID and RENBEREN_CLIENT_ID are unboxed to int, so
        /// a null in either throws out to the logon handler's outer catch.
        /// </summary>
        private List<RENBERENAssociation> GetAllLegacyOpportunityAssociations()
        {
            var associations = new List<RENBERENAssociation>();

            var opportunities = _application.ActFramework.Opportunities.GetOpportunities(null);
            foreach (MutableEntity opp in opportunities)
            {
                if (opp != null)
                {
                    var subManager = _application.ActFramework.CustomEntities.GetSubEntityManager<CustomSubEntity>("S100COPPASSOCIATIONS");
                    if (subManager != null)
                    {
                        var list = subManager.GetCustomSubEntities((Opportunity)opp, null);
                        foreach (CustomSubEntity link in list)
                        {
                            var val2 = link.CustomSubEntityFields["RENBEREN_DELETED"];
                            if (val2 == null || (int)val2 != 1)
                            {
                                var assoc = new RENBERENAssociation();

                                // Taken from the opportunity being walked, so the migration can
                                // match each row back to its opportunity by ID.
                                assoc.OpportunityID = opp.ID;
                                assoc.Drive = (string)link.CustomEntityFields["RENBEREN_SELECTED_DRIVE"];
                                assoc.Company = (string)link.CustomEntityFields["RENBEREN_COMPANY_NAME"];
                                assoc.EntityID = (int)link.CustomEntityFields["RENBEREN_JOB_ID"];
                                assoc.EntityName = (string)link.CustomEntityFields["RENBEREN_JOB_NAME"];

                                assoc.AssociatedEntityID = (int)link.CustomEntityFields["RENBEREN_CLIENT_ID"];
                                assoc.AssociatedEntityName = (string)link.CustomEntityFields["RENBEREN_CLIENT_NAME"];

                                associations.Add(assoc);
                            }
                        }
                    }
                }
            }

            // An empty list means there are no live legacy opportunity rows, and that alone skips
            // the opportunity pass.
            return associations;
        }
    }

}
