/*
 * Shows, for the Act company currently open, its stored links to client, vendor and job records in
 * external companies, and lets the user create such records or remove links. Each link is a custom
 * sub-entity record attached to the Act company: GetAssociations reads these records and skips
 * those flagged deleted, and RefreshTabInformation turns them into list rows. Each create button
 * runs the same sequence: entitlement and edit-rights checks, building the record from the current
 * company, choosing server and company in an authentication form, refusing if a link of that type
 * to that company already exists, writing the record, and on success storing a new link and
 * refreshing. Removing a link sets its deleted flag to 1 rather than removing the record. The
 * constructor subscribes to CurrentCompanyChanged, and RemoveTabEvents must be called to detach
 * it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using Act.Framework.CustomEntities;
using Act.Framework.Companies;
using Act.UI;
using NorveTor.ApiInterface;
using NorveTor.ApiInterface.UI;
using Sage.Diagnostics;

namespace NorveTor.ActPlugin
{
    public partial class RENBERENActCompanyUserControl : UserControl
    {
        /// <summary>
        /// Host application: supplies the current company, the company-change event and the
        /// framework used to read and write link records.
        /// </summary>
        private readonly ActApplication _application;

        public RENBERENActCompanyUserControl(ActApplication application)
        {
            // Must run first, because the refresh and the context-menu setup below use
            // associationsListView and noAssociationsLabel, which InitializeComponent creates.
            InitializeComponent();

            _application = application;

            // The handler keeps the list in step with whichever company the user moves to; the
            // application holds a reference to this control until RemoveTabEvents detaches it.
            _application.CurrentCompanyChanged += ApplicationCurrentCompanyChanged;

            // Fills the list straight away for the company that is current at construction, which
            // may be none.
            RefreshTabInformation();

            // The menu is only opened by AssociationsListViewMouseClick, which requires a selected
            // row.
            associationsListView.ContextMenu = new ContextMenu();

            associationsListView.ContextMenu.MenuItems.Add(
                new MenuItem(StringsCustomerFacing.RemoveAssociation_MenuText, RemoveAssociationToolStripMenuItemClick));
        }

        /// <summary>
        /// Call when the tab is discarded; without it the application keeps refreshing this control
        /// on every company change.
        /// </summary>
        public void RemoveTabEvents()
        {
            _application.CurrentCompanyChanged -= ApplicationCurrentCompanyChanged;
        }

        private void ApplicationCurrentCompanyChanged(object sender, EventArgs e)
        {
            RefreshTabInformation();
        }

        /// <summary>
        /// Centres the placeholder label over the list using integer division. With the designer
        /// sizes (list at 21,38 sized 883x207, label 165x17) this gives X = 21 + 441 - 82 = 380 and
        /// Y = 38 + 103 - 8 = 133.
        /// </summary>
        private void PositionAssociationLabel()
        {
            noAssociationsLabel.Location = new System.Drawing.Point(
                associationsListView.Location.X + associationsListView.Width / 2 - noAssociationsLabel.Width / 2,
                associationsListView.Location.Y + associationsListView.Height / 2 - noAssociationsLabel.Height / 2);
        }

        /// <summary>
        /// Rebuilds the rows from scratch; the list is cleared and the placeholder shown first, so
        /// with no current company or no active links the list stays empty with the label visible.
        /// </summary>
        private void RefreshTabInformation()
        {
            associationsListView.Items.Clear();

            noAssociationsLabel.Visible = true;
            // Recomputed on every refresh so the label follows the list's current size.
            PositionAssociationLabel();

            if (_application.ApplicationState.CurrentCompany != null)
            {
                List<RENBERENAssociation> associations = GetAssociations();

                if (associations != null && associations.Count > 0)
                {
                    // The placeholder is hidden only when at least one active link exists.
                    noAssociationsLabel.Visible = false;

                    foreach (RENBERENAssociation association in associations)
                    {
                        // Subitem order must match the designer's column order (server, company,
                        // type, number, name); the remove handler reads the values back by column
                        // index.
                        ListViewItem item = new ListViewItem(new[]
                                                                 {
                                                                     association.ServerName, 
                                                                     association.Company,
                                                                     association.EntityType,
                                                                     association.EntityID.ToString(CultureInfo.InvariantCulture),
                                                                     association.EntityName
                                                                 });

                        associationsListView.Items.Add(item);
                    }
                }
            }
        }

        /// <summary>
        /// Creates a vendor from the current Act company in a company chosen by the user and links
        /// it; the job and client handlers follow the same sequence.
        /// </summary>
        private void CreateVendorButtonClick(object sender, EventArgs e)
        {
            // The wait cursor is set before the checks, so each early return and the catch block
            // restore the default cursor.
            this.Cursor = Cursors.WaitCursor;

            // A false from either check ends the click here with nothing created.
            if (RENBERENHelpers.CheckHasEntitlement() == false)
            {
                this.Cursor = Cursors.Default;
                return;
            }

            if (RENBERENHelpers.CheckCanEditCompanies(_application) == false)
            {
                this.Cursor = Cursors.Default;
                return;
            }

            try
            {
                RENBERENVendor vendor;

                // If TryCreateVendor returns false, nothing else runs and the cursor is reset
                // below.
                if(RENBERENHelpers.TryCreateVendor(_application.ApplicationState.CurrentCompany, out vendor))
                {
                    using (ApiAuthenticationForm authenticationForm = new ApiAuthenticationForm())
                    {
                        // Evaluation is short-circuited: the duplicate check runs only after OK
                        // and uses the company picked in the form; if a vendor link to that
                        // company already exists, a warning is shown and nothing is written.
                        if((authenticationForm.GetAuthenticationInfo() == DialogResult.OK) &&
                            !CheckIfEntityAlreadyCreatedInCompany("Vendor", authenticationForm.SelectedCompany))
                        {
                            string username = string.Empty;

                            if (string.IsNullOrEmpty(Environment.UserDomainName))
                            {
                                username = Environment.UserName;
                            }
                            else
                            {
                                username = Environment.UserDomainName + @"\" + Environment.UserName;
                            }

                            int renberenEntityID;

                            // Writes the vendor to the selected company and server and returns the
                            // new record's ID through renberenEntityID.
                            RENBERENEntityUpdateResult updateResult = 
                                vendor.Update(
                                authenticationForm.SelectedCompany, username, string.Empty, 
                                authenticationForm.SelectedServerName, out renberenEntityID);

                            // Only Success stores a link; any other result leaves no link and
                            // shows no message from this method.
                            if (updateResult == RENBERENEntityUpdateResult.Success)
                            {
                                // The link records vendor.LastUpdatedCompany as the company name,
                                // not the form's SelectedCompany.
                                CreateNewSage100CAssociation(
                                    _application.ApplicationState.CurrentCompany, _application,
                                    vendor.LastUpdatedCompany, "Vendor", renberenEntityID, vendor.Name, 
                                    authenticationForm.SelectedServerName);

                                RefreshTabInformation();
                            }
                        }
                    }
                }
                
                // Reached whether creation succeeded or any step declined, so the cursor is always
                // restored on the non-exception path.
                this.Cursor = Cursors.Default;
            }
            catch (Exception ex)
            {
                // Any exception from building, the form, the write or the link storage is logged,
                // then shown as the prefix message with "vendor" filled in, a blank line, and the
                // exception text.
                Log.Exception(ex);

                this.Cursor = Cursors.Default;
                string message = string.Format(StringsCustomerFacing.CannotCreateEntityMessagePrefix_Message, "vendor", string.Empty) + 
                    "\r\n\r\n" + ex.Message;

                MessageBox.Show(message, StringsCustomerFacing.MessageBoxCaption_Text,
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Returns true, after warning the user, when the current Act company already has an active
        /// link of this type to the given company; the comparison is case-insensitive through
        /// HasAssociation. The message shows the linked record as "ID - name", for example ID 42
        /// and name "Main" gives "42 - Main".
        /// </summary>
        private bool CheckIfEntityAlreadyCreatedInCompany(string entityType, string company)
        {
            RENBERENAssociation association;

            if(HasAssociation(entityType, company, out association))
            {
                string message = string.Format(
                    StringsCustomerFacing.ActCompanyAlreadyAssociatedInAct_Message,
                    StringsCustomerFacing.RENBERENProductName,
                    entityType.ToLower(),
                    association.EntityID.ToString(CultureInfo.InvariantCulture) + 
                    " - " + association.EntityName);

                MessageBox.Show(message, StringsCustomerFacing.MessageBoxCaption_Text,
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                return true;
            }

            return false;
        }

        /// <summary>
        /// Same sequence as the vendor handler, but builds a job with TryCreateJobFromCompany and
        /// stores the link with type "Job".
        /// </summary>
        private void CreateJobButtonClick(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;

            if (RENBERENHelpers.CheckHasEntitlement() == false)
            {
                this.Cursor = Cursors.Default;
                return;
            }

            if (RENBERENHelpers.CheckCanEditCompanies(_application) == false)
            {
                this.Cursor = Cursors.Default;
                return;
            }

            try
            {
                RENBERENJob job;

                // If no job can be built from the current company, nothing else runs and the
                // cursor is reset below.
                if (RENBERENHelpers.TryCreateJobFromCompany(_application.ApplicationState.CurrentCompany, out job))
                {
                    using ( ApiAuthenticationForm authenticationForm = new ApiAuthenticationForm())
                    {
                        if ((authenticationForm.GetAuthenticationInfo() == DialogResult.OK) &&
                            !CheckIfEntityAlreadyCreatedInCompany("Job", authenticationForm.SelectedCompany))
                        {
                            string username = string.Empty;

                            if (string.IsNullOrEmpty(Environment.UserDomainName))
                            {
                                username = Environment.UserName;
                            }
                            else
                            {
                                username = Environment.UserDomainName + @"\" + Environment.UserName;
                            }

                            int renberenEntityID;

                            RENBERENEntityUpdateResult updateResult = 
                                job.Update(
                                authenticationForm.SelectedCompany, username, string.Empty, 
                                authenticationForm.SelectedServerName, out renberenEntityID);

                            if (updateResult == RENBERENEntityUpdateResult.Success)
                            {
                                // As with vendors, the link stores job.LastUpdatedCompany and the
                                // new ID returned by Update.
                                CreateNewSage100CAssociation(
                                    _application.ApplicationState.CurrentCompany, _application,
                                    job.LastUpdatedCompany, "Job", renberenEntityID, job.Name,
                                    authenticationForm.SelectedServerName);

                                RefreshTabInformation();
                            }
                        }
                    };
                }

                this.Cursor = Cursors.Default;
            }
            catch (Exception ex)
            {
                Log.Exception(ex);

                this.Cursor = Cursors.Default;
                // The error message uses "job" as the entity word in the prefix.
                string message = string.Format(StringsCustomerFacing.CannotCreateEntityMessagePrefix_Message, "job", string.Empty) + 
                    "\r\n\r\n" + ex.Message;

                MessageBox.Show(message, StringsCustomerFacing.MessageBoxCaption_Text,
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Same sequence as the vendor handler with type "Client", except the user name is built
        /// before the client record is created.
        /// </summary>
        private void CreateClientButtonClick(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;

            if(RENBERENHelpers.CheckHasEntitlement() == false)
            {
                this.Cursor = Cursors.Default;
                return;
            }

            if (RENBERENHelpers.CheckCanEditCompanies(_application) == false)
            {
                this.Cursor = Cursors.Default;
                return;
            }

            try
            {
                string username = string.Empty;

                if (string.IsNullOrEmpty(Environment.UserDomainName))
                {
                    username = Environment.UserName;
                }
                else
                {
                    username = Environment.UserDomainName + @"\" + Environment.UserName;
                }

                RENBERENClient client;

                // If no client can be built from the current company, nothing else runs and the
                // cursor is reset below.
                if(RENBERENHelpers.TryCreateClient(_application.ApplicationState.CurrentCompany, out client))
                {
                    using (ApiAuthenticationForm authenticationForm = new ApiAuthenticationForm())
                    {
                        if ((authenticationForm.GetAuthenticationInfo() == DialogResult.OK) &&
                            !CheckIfEntityAlreadyCreatedInCompany("Client", authenticationForm.SelectedCompany))
                        {
                            int renberenEntityID;

                            RENBERENEntityUpdateResult updateResult = 
                                client.Update(
                                authenticationForm.SelectedCompany, username, string.Empty,
                                authenticationForm.SelectedServerName, out renberenEntityID);

                            if (updateResult == RENBERENEntityUpdateResult.Success)
                            {
                                CreateNewSage100CAssociation(
                                    _application.ApplicationState.CurrentCompany, _application,
                                    client.LastUpdatedCompany, "Client", renberenEntityID, client.Name,
                                    authenticationForm.SelectedServerName);

                                RefreshTabInformation();
                            }
                        }
                    };
                }

                this.Cursor = Cursors.Default;
            }
            catch (Exception ex)
            {
                Log.Exception(ex);

                this.Cursor = Cursors.Default;
                string message = string.Format(StringsCustomerFacing.CannotCreateEntityMessagePrefix_Message, "client", string.Empty) + 
                    "\r\n\r\n" + ex.Message;

                MessageBox.Show(message, StringsCustomerFacing.MessageBoxCaption_Text,
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Linear scan over the active links returning the first whose type and company match,
        /// ignoring case; the server name is not compared, so a company of the same name on any
        /// server counts as a match.
        /// </summary>
        private bool HasAssociation(string entity, string company, out RENBERENAssociation foundAssociation)
        {
            // Each call reads the link records again rather than using the rows already shown in
            // the list.
            List<RENBERENAssociation> associations = GetAssociations();

            foundAssociation = null;

            if (associations != null && associations.Count > 0)
            {
                foreach (RENBERENAssociation association in associations)
                {
                    if (string.Compare(entity, association.EntityType, StringComparison.OrdinalIgnoreCase) == 0 &&
                        string.Compare(company, association.Company, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        foundAssociation = association;
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Reads the link records attached to the current Act company; returns an empty list, never
        /// null, when there is no current company or the sub-entity manager is not found.
        /// </summary>
        private List<RENBERENAssociation> GetAssociations()
        {
            List<RENBERENAssociation> associations = new List<RENBERENAssociation>();

            Company currentCompany = _application.ApplicationState.CurrentCompany;

            if (currentCompany != null)
            {
                CustomSubEntityManager<CustomSubEntity> renberenAssociationEntityManager =
                    _application.ActFramework.CustomEntities.GetSubEntityManager<CustomSubEntity>(
                    "S100CSQLCOMPANYASSOCIATIONS");

                if (renberenAssociationEntityManager != null)
                {
                    var customEntities = renberenAssociationEntityManager.GetCustomSubEntities(currentCompany, null);

                    foreach (var customEntity in customEntities)
                    {
                        // A flag of 1 means deleted; null or any other integer counts as active,
                        // so new records written with 0 are kept.
                        object deletedObject = customEntity.CustomSubEntityFields["RENBEREN_DELETED"];

                        if (deletedObject == null || ((int)deletedObject) != 1)
                        {
                            RENBERENAssociation association = new RENBERENAssociation();

                            // The casts expect string and int field values; a value of another
                            // type throws InvalidCastException, which escapes to the caller.
                            association.Drive = (string)customEntity.CustomEntityFields["RENBEREN_SELECTED_DRIVE"];
                            association.EntityType = (string)customEntity.CustomEntityFields["RENBEREN_ENTITY_TYPE"];
                            association.Company = (string)customEntity.CustomEntityFields["RENBEREN_COMPANY_NAME"];
                            association.EntityID = (int)customEntity.CustomEntityFields["RENBEREN_ENTITY_ID"];
                            association.EntityName = (string)customEntity.CustomEntityFields["RENBEREN_ENTITY_NAME"];
                            association.ServerName = (string)customEntity.CustomEntityFields["RENBEREN_SELECTED_SERVER_NAME"];

                            associations.Add(association);
                        }
                    }
                }
            }

            return associations;
        }

        /// <summary>
        /// Static so it can be called without a control instance; writes one new active link record
        /// for the given company, and does nothing when the company is null or the manager is not
        /// found.
        /// </summary>
        public static void CreateNewSage100CAssociation(Company company, ActApplication application, 
            string renbeRenCompany, string entityType, int entityID, string entityName, string serverName)
        {
            if (company != null)
            {
                CustomSubEntityManager<CustomSubEntity> renberenAssociationEntityManager =
                    application.ActFramework.CustomEntities.GetSubEntityManager<CustomSubEntity>(
                    "S100CSQLCOMPANYASSOCIATIONS");

                if (renberenAssociationEntityManager != null)
                {
                    CustomSubEntity entity = renberenAssociationEntityManager.CreateCustomEntity();

                    // Attaching the record to the company is what lets GetCustomSubEntities for
                    // that company find it later.
                    Act.Framework.Companies.CompanyList parentCompanies =
                        application.ActFramework.Companies.GetCompanyAsCompanyList(company);

                    entity.SetCompanies(parentCompanies);

                    // New links always get an empty drive and a deleted flag of 0, which
                    // GetAssociations treats as active.
                    entity.CustomEntityFields["RENBEREN_SELECTED_DRIVE"] = string.Empty;
                    entity.CustomEntityFields["RENBEREN_COMPANY_NAME"] = renbeRenCompany;
                    entity.CustomEntityFields["RENBEREN_ENTITY_TYPE"] = entityType;
                    entity.CustomEntityFields["RENBEREN_ENTITY_ID"] = entityID;
                    entity.CustomEntityFields["RENBEREN_ENTITY_NAME"] = entityName;
                    entity.CustomEntityFields["RENBEREN_DELETED"] = 0;
                    entity.CustomEntityFields["RENBEREN_SELECTED_SERVER_NAME"] = serverName;

                    // Persists the record; until this call the values above are only set on the
                    // object.
                    entity.Update();
                }
            }
        }

        /// <summary>
        /// Asks for confirmation, then flags the first active record matching all four keys as
        /// deleted; the record is kept but GetAssociations skips it from then on.
        /// </summary>
        private void DeleteCompanyAssociation(string renbeRenCompany, string entityType, int entityID, string serverName)
        {
            string confirmMessage = string.Format(
                StringsCustomerFacing.RemoveAssociationConfirmation_Message,
                "company",
                entityType.ToLower(),
                entityType.ToLower());

            // YesNo has only two outcomes, so any answer other than No continues to the deletion.
            if(MessageBox.Show(confirmMessage, StringsCustomerFacing.MessageBoxCaption_Text, MessageBoxButtons.YesNo,
                MessageBoxIcon.Question) == DialogResult.No)
            {
                return;
            }

            Company currentCompany = _application.ApplicationState.CurrentCompany;

            if (currentCompany != null)
            {
                CustomSubEntityManager<CustomSubEntity> renberenAssociationEntityManager =
                    _application.ActFramework.CustomEntities.GetSubEntityManager<CustomSubEntity>(
                    "S100CSQLCOMPANYASSOCIATIONS");

                if (renberenAssociationEntityManager != null)
                {
                    var customEntities = renberenAssociationEntityManager.GetCustomSubEntities(currentCompany, null);

                    foreach (var customEntity in customEntities)
                    {
                        object deletedObject = customEntity.CustomSubEntityFields["RENBEREN_DELETED"];

                        if (deletedObject == null || ((int)deletedObject) != 1)
                        {
                            string currentServerName = (string)customEntity.CustomEntityFields["RENBEREN_SELECTED_SERVER_NAME"];
                            string currentCompanyName = (string)customEntity.CustomEntityFields["RENBEREN_COMPANY_NAME"];
                            int currentEntityID = (int)customEntity.CustomEntityFields["RENBEREN_ENTITY_ID"];
                            string currentEntityType = (string)customEntity.CustomEntityFields["RENBEREN_ENTITY_TYPE"];

                            // The ID must match exactly, while server, company and type are
                            // compared ignoring case.
                            if ((currentEntityID == entityID) && (string.Compare(currentServerName, serverName,
                                StringComparison.OrdinalIgnoreCase) == 0) && (string.Compare(currentCompanyName,
                                renbeRenCompany, StringComparison.OrdinalIgnoreCase) == 0) &&
                                string.Compare(currentEntityType, entityType, StringComparison.OrdinalIgnoreCase) == 0)
                            {
                                customEntity.CustomEntityFields["RENBEREN_DELETED"] = 1;
                                customEntity.Update();
                                // Only the first match is flagged; another record with the same
                                // four values stays active and reappears after the refresh.
                                break;
                            }
                        }
                    }
                }
            }
        }

        private void AssociationsListViewMouseClick(object sender, MouseEventArgs e)
        {
            // The menu opens only on a right click with a row already selected, at the click
            // position relative to the list.
            if (e.Button == MouseButtons.Right &&
                associationsListView.SelectedItems.Count > 0)
            {
                associationsListView.ContextMenu.Show(associationsListView, new System.Drawing.Point(e.X, e.Y));
            }
        }

        private void RemoveAssociationToolStripMenuItemClick(object sender, EventArgs e)
        {
            // Without edit rights the click ends here and the list is not refreshed.
            if(RENBERENHelpers.CheckCanEditCompanies(_application) == false)
            {
                return;
            }

            if (associationsListView.SelectedItems.Count > 0)
            {
                ListViewItem item = associationsListView.SelectedItems[0];

                // Column positions come from IndexOf on the header objects, so reordering columns
                // in the designer does not break these lookups as long as the row values are added
                // in the same order.
                string companyText = item.SubItems[associationsListView.Columns.IndexOf(companyHeader)].Text;
                string typeText = item.SubItems[associationsListView.Columns.IndexOf(typeHeader)].Text;
                string idText = item.SubItems[associationsListView.Columns.IndexOf(entityIDHeader)].Text;
                string serverText = item.SubItems[associationsListView.Columns.IndexOf(serverNameHeader)].Text;

                int id;
                // On a failed parse id is 0, and the deletion then matches only a record whose
                // stored ID is 0.
                int.TryParse(idText, out id);

                try
                {
                    // Errors from the confirmation or the record update are logged and shown with
                    // the exception text only.
                    DeleteCompanyAssociation(companyText, typeText, id, serverText);
                }
                catch (Exception ex)
                {
                    Log.Exception(ex);

                    MessageBox.Show(ex.Message, StringsCustomerFacing.MessageBoxCaption_Text,
                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }

                // Runs after every attempt, including a declined confirmation or a failure, so the
                // list reflects the stored records.
                RefreshTabInformation();
            }
        }
    }
}
