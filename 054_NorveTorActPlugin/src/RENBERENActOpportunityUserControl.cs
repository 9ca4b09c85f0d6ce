/*
 * Shows an opportunity tab that lists the opportunity's links to jobs held in a RENBEREN company
 * on a named server, lets the user remove a link, and creates a job from a won opportunity. Links
 * are stored as S100CSQLOPPASSOCIATIONS custom sub-entities attached to the current opportunity.
 * They are soft-deleted by setting RENBEREN_DELETED to 1, and every reader here skips rows flagged
 * 1. RefreshTabInformation rebuilds the list from GetAssociations when the current opportunity
 * changes and after each create or remove. Creating a job runs a chain of checks, then finds or
 * creates the linked client through the Act company's S100CSQLCOMPANYASSOCIATIONS rows, saves the
 * job and records a new link row.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

using Act.Framework;
using Act.Framework.Companies;
using Act.Framework.Contacts;
using Act.Framework.CustomEntities;
using Act.Framework.MutableEntities;
using Act.Framework.Opportunities;
using Act.Shared.Collections;
using Act.UI;

using Sage.Diagnostics;
using NorveTor.ApiInterface;
using NorveTor.ApiInterface.UI;


namespace NorveTor.ActPlugin
{	
	/// <summary>
	/// The control keeps no cached association list; it rereads the current opportunity's
	/// sub-entities each time, and the list view holds the only copy of what was last loaded.
	/// </summary>
	public class RENBERENActOpportunityUserControl : UserControl
	{
		#region Private Members
				
		private IContainer components;
		
		/// <summary>
		/// Host application that supplies the current opportunity, the Act framework used for
		/// custom entities, and the opportunity-changed event.
		/// </summary>
		private readonly ActApplication _application;
		
		#endregion

		#region Public Constructors
		
		public RENBERENActOpportunityUserControl(ActApplication application)
		{
			// InitializeComponent must run first because RefreshTabInformation below uses the list
			// view and label it creates.
			InitializeComponent();
			_application = application;
			// The host's event holds this handler until RemoveTabEvents detaches it, so the tab
			// keeps refreshing on every opportunity change until then.
			_application.CurrentOpportunityChanged += ApplicationCurrentOpportunityChanged;

			RefreshTabInformation();
			
			// The list gets a context menu with a single remove item, whose handler acts on the
			// selected row.
			associationsListView.ContextMenu = new ContextMenu();
			associationsListView.ContextMenu.MenuItems.Add(new MenuItem(StringsCustomerFacing.RemoveAssociation_MenuText, RemoveAssociationToolStripMenuItemClick));
		}
		
		#endregion
		
		#region Public Methods
		
		/// <summary>
		/// Detaches the handler subscribed in the constructor; call it before discarding the tab so
		/// the host no longer calls into this control.
		/// </summary>
		public void RemoveTabEvents()
		{
			_application.CurrentOpportunityChanged -= ApplicationCurrentOpportunityChanged;
		}
		
		#endregion

		#region Private Methods
		
		/// <summary>
		/// Removes the selected link after an edit-permission check. Key values are read back from
		/// the row's cells by each header's column index, so they rely on RefreshTabInformation
		/// filling cells in header order. MultiSelect is off, so at most one row is selected.
		/// </summary>
		private void RemoveAssociationToolStripMenuItemClick(object sender, EventArgs e)
		{
			if (!RENBERENHelpers.CheckCanEditCompanies(_application))
			{
				return;
			}
			
			if (associationsListView.SelectedItems.Count > 0)
			{
				ListViewItem lvi = associationsListView.SelectedItems[0];
				
				string companyName = lvi.SubItems[associationsListView.Columns.IndexOf(companyHeader)].Text;
				string jobNumber = lvi.SubItems[associationsListView.Columns.IndexOf(jobNumberHeader)].Text;
				string serverName = lvi.SubItems[associationsListView.Columns.IndexOf(serverNameHeader)].Text;
				// If the job number cell does not parse, jobID stays 0 and only a stored link with
				// job id 0 could match in DeleteOpportunityAssociation.
				int jobID = 0;
				int.TryParse(jobNumber, out jobID);					
				
				// Failures from the lookup or save are logged and shown as a warning; the list is
				// refreshed afterwards in every case, including when the user declines the
				// confirmation.
				try
				{
					DeleteOpportunityAssociation(companyName, jobID, serverName);
				}
				catch (Exception err)
				{
					Log.Exception(err);

					MessageBox.Show(err.Message, StringsCustomerFacing.MessageBoxCaption_Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
				RefreshTabInformation();
			}
		}
		
		/// <summary>
		/// Reloads the list for whichever opportunity is now current, or leaves it empty if none
		/// is.
		/// </summary>
		private void ApplicationCurrentOpportunityChanged(object sender, EventArgs e)
		{
			RefreshTabInformation();
		}

		/// <summary>
		/// Centres the placeholder label over the list view. With the designer sizes (list at 21,38
		/// sized 883x207, label 165x17), integer division gives X = 21 + 441 - 82 = 380 and Y = 38
		/// + 103 - 8 = 133.
		/// </summary>
		private void PositionAssociationLabel()
		{
			noAssociationsLabel.Location = new Point(associationsListView.Location.X + (associationsListView.Width / 2) - (noAssociationsLabel.Width / 2),
			                                         associationsListView.Location.Y + (associationsListView.Height / 2) - (noAssociationsLabel.Height / 2));
		}
		
		/// <summary>
		/// Turns the current opportunity into a job. Guards run in order: entitlement, edit rights,
		/// saved opportunity, Closed Won status, at least one linked Act company, then the company
		/// choice. Each early return resets the wait cursor first, otherwise it would stay set.
		/// Work after the guards sits in a try block, so any failure is logged and reported, naming
		/// client or job according to creatingClient.
		/// </summary>
		private void CreateJobButtonClick(object sender, EventArgs e)
		{
			Cursor = Cursors.WaitCursor;
			
			if (!RENBERENHelpers.CheckHasEntitlement())
			{
				Cursor = Cursors.Default;
				return;
			}
			
			if (!RENBERENHelpers.CheckCanEditOpportunities(_application))
			{
				Cursor = Cursors.Default;
				return;
			}
			
			Company foundCompany = null;
			Opportunity opportunity = _application.ApplicationState.CurrentOpportunity;
			
			// An opportunity the helper reports as not saved stops the command here.
			if (!RENBERENHelpers.IsMutableEntitySaved(opportunity, "Opportunity"))
			{
				Cursor = Cursors.Default;
				return;
			}
			
			if (opportunity.Status != OpportunityStatus.ClosedWon)
			{
				Cursor = Cursors.Default;
				
				MessageBox.Show(string.Format(StringsCustomerFacing.OpportunityMustHaveAClosedWonStatus_Message, StringsCustomerFacing.RENBERENProductName), 
				                StringsCustomerFacing.MessageBoxCaption_Text, 
				                MessageBoxButtons.OK, 
				                MessageBoxIcon.Warning);
				return;
			}
			
			CompanyList foundCompanies = opportunity.GetCompanies(null);
			if (foundCompanies == null || foundCompanies.Count <= 0)
			{
				Cursor = Cursors.Default;
				
				MessageBox.Show(string.Format(StringsCustomerFacing.OpportunityMustBeAssociatedWithCompany_Message, StringsCustomerFacing.RENBERENProductName), 
				                StringsCustomerFacing.MessageBoxCaption_Text, 
				                MessageBoxButtons.OK, 
				                MessageBoxIcon.Warning);
				return;
			}

			// With one company it is used directly. With several, the user picks a name in
			// ActCompanyListForm and the first company whose name matches case-insensitively is
			// taken, so duplicate names resolve to the earlier one.
			if (foundCompanies.Count == 1)
			{
				foundCompany = foundCompanies[0];
			}
			else
			{
				List<string> companyNames = new List<string>();

				foreach (Company company in foundCompanies)
				{
					companyNames.Add(company.Name);
				}

				using (ActCompanyListForm form = new ActCompanyListForm(companyNames))
				{
					if (form.ShowDialog() == DialogResult.OK)
					{
						foreach (Company company in foundCompanies)
						{
							if (string.Compare(company.Name, form.SelectedCompany, StringComparison.OrdinalIgnoreCase) == 0)
							{
								foundCompany = company;
								break;
							}
						}
					}
				}
			}

			// Null here means the pick dialog was cancelled or its selection matched no company
			// name.
			if (foundCompany == null)
			{
				Cursor = Cursors.Default;
				return;
			}
			
			// Marks whether an exception came from the client-creation branch so the error message
			// says client rather than job; it is cleared once the client and its company link
			// exist.
			bool creatingClient = false;
			
			try
			{				
				RENBERENJob job = new RENBERENJob();
				job.Name = opportunity.Name;
				// These casts unbox the Act field values directly; a null or a value of another
				// type throws, and the catch below reports it as a job failure.
				job.BidOpenDate = (DateTime)opportunity.Fields["OPEN_DATE"];
				job.ContractDate = (DateTime)opportunity.Fields["ACTUAL_CLOSE_DATE"];
				job.ContractAmount = (decimal)opportunity.Fields["TOTAL"];

				job.ActEntityID = opportunity.ID.ToString();
				
				ContactList contacts = opportunity.GetContacts(null);
				
				RENBERENHelpers.AddActContactListToRENBERENEntity(contacts, job);

				job.PromptForRequiredEntityInformation = true;					
					
				using (ApiAuthenticationForm authForm = new ApiAuthenticationForm())
				{
					// Nothing is created unless the authentication dialog returns OK; its selected
					// server and company are the target for the duplicate check, the client and
					// the job.
					if (authForm.GetAuthenticationInfo() == DialogResult.OK)
					{
						string userName = string.Empty;
						
						if (string.IsNullOrEmpty(Environment.UserDomainName))
						{
							userName = Environment.UserName;
						}
						else
						{
							userName = Environment.UserDomainName + "\\" + Environment.UserName;
						}

            			// The duplicate check compares only the chosen company name, so a live
            			// link to any job in that company, on any server, blocks a second job and
            			// shows which job it is.
            			if (!CheckIfJobAlreadyCreatedInCompany(authForm.SelectedCompany))
            			{
							int clientID = -1;
							string clientName;
						
							// A lookup that finds nothing leaves clientID at -1, so the clientID <
							// 0 test also sends that case here. Declining the prompt ends the
							// command without creating anything.
							if (!TryGetLinkedClientFromCompany(foundCompany, authForm.SelectedServerName, authForm.SelectedCompany, out clientID, out clientName) || clientID < 0) // No linked client found, create a client instead
							{
								string prompt = string.Format(StringsCustomerFacing.ClientNotAssociatedWithCompany_Message, foundCompany.Name, StringsCustomerFacing.RENBERENProductName, StringsCustomerFacing.RENBERENProductName);
								
								if (MessageBox.Show(prompt, StringsCustomerFacing.MessageBoxCaption_Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
								{
									Cursor = Cursors.Default;
									return;
								}

								creatingClient = true;

								RENBERENClient client;
								// Short-circuit evaluation runs Update only after TryCreateClient
								// succeeds; if either fails, the command ends without a further
								// message.
								if (!RENBERENHelpers.TryCreateClient(foundCompany, out client) || client.Update(authForm.SelectedCompany, userName, string.Empty, authForm.SelectedServerName, out clientID) != RENBERENEntityUpdateResult.Success)
								{
									Cursor = Cursors.Default;
									return;
								}
								
								clientName = client.Name;
								// Records the new client on the Act company with entity type
								// Client, the type that TryGetLinkedClientFromCompany matches on.
								RENBERENActCompanyUserControl.CreateNewSage100CAssociation(foundCompany, _application, client.LastUpdatedCompany, "Client", clientID, clientName, authForm.SelectedServerName);
								creatingClient = false;
							}

							job.Client = clientID;
							
							int jobID;
							// A link row is written only on Success, and it uses
							// job.LastUpdatedCompany rather than the dialog selection; any other
							// result leaves no link.
							RENBERENEntityUpdateResult result = job.Update(authForm.SelectedCompany, userName, string.Empty, authForm.SelectedServerName, out jobID);
							if (result == RENBERENEntityUpdateResult.Success)
							{
								CreateNewSage100CAssociation(job.LastUpdatedCompany, jobID, job.Name, clientID, clientName, authForm.SelectedServerName);
								
								RefreshTabInformation();
							}
						}
					}
				}
				
				Cursor = Cursors.Default;
			}
			catch (Exception err)
			{
				Log.Exception(err);
				
				Cursor = Cursors.Default;

				// The format's second argument is an empty string, and the exception text follows
				// after a blank line.
				string msg = string.Format(StringsCustomerFacing.CannotCreateEntityMessagePrefix_Message, creatingClient ? "client" : "job", string.Empty) + "\r\n\r\n" + err.Message;
				MessageBox.Show(msg, StringsCustomerFacing.MessageBoxCaption_Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			
			// Runs on every path that reaches the end, including after an error, so the list shows
			// whatever was saved.
			RefreshTabInformation();
		}
		
		/// <summary>
		/// Finds the external client linked to an Act company by scanning the company's
		/// S100CSQLCOMPANYASSOCIATIONS rows. The first live row whose server name, company name and
		/// entity type Client all match case-insensitively supplies the id and name. Returns false
		/// with -1 and an empty name when the company is null, the manager is missing or no row
		/// matches.
		/// </summary>
		private bool TryGetLinkedClientFromCompany(Company company, string serverName, string renbeRenCompany, out int clientID, out string clientName)
		{
			clientID = -1;
			clientName = string.Empty;
			
			if (company != null)
			{
				CustomSubEntityManager<CustomSubEntity> subEntityManager = _application.ActFramework.CustomEntities.GetSubEntityManager<CustomSubEntity>("S100CSQLCOMPANYASSOCIATIONS");
				
				if (subEntityManager != null)
				{
					CustomEntityList<CustomSubEntity> foundSubEntities = subEntityManager.GetCustomSubEntities(company, null);
					
					foreach (CustomSubEntity foundSubEntity in foundSubEntities)
					{
						// A null deleted flag counts as live and only exactly 1 hides a row;
						// GetAssociations and DeleteOpportunityAssociation apply the same rule.
						object deletedValue = foundSubEntity.CustomSubEntityFields["RENBEREN_DELETED"];
						if (deletedValue == null || (int)deletedValue != 1)
						{
							string foundSelectedServer = (string)foundSubEntity.CustomEntityFields["RENBEREN_SELECTED_SERVER_NAME"];
							string foundEntityType = (string)foundSubEntity.CustomEntityFields["RENBEREN_ENTITY_TYPE"];
							string foundCompanyName = (string)foundSubEntity.CustomEntityFields["RENBEREN_COMPANY_NAME"];
							int foundEntityID = (int)foundSubEntity.CustomEntityFields["RENBEREN_ENTITY_ID"];
							string foundEntityName = (string)foundSubEntity.CustomEntityFields["RENBEREN_ENTITY_NAME"];
	
							if (string.Compare(serverName, foundSelectedServer, StringComparison.OrdinalIgnoreCase) == 0 && string.Compare(renbeRenCompany, foundCompanyName, StringComparison.OrdinalIgnoreCase) == 0 && string.Compare("Client", foundEntityType, StringComparison.OrdinalIgnoreCase) == 0)
							{
								clientID = foundEntityID;
								clientName = foundEntityName;
								
								return true;
							}
						}
					}
				}				
			}

			return false;			
		}
		
		/// <summary>
		/// Clears the list and shows the placeholder first, so a missing opportunity or an empty
		/// result leaves the empty state. The label is hidden only when at least one row is added.
		/// </summary>
		private void RefreshTabInformation()
		{
			associationsListView.Items.Clear();

			noAssociationsLabel.Visible = true;
			
			PositionAssociationLabel();

			if (_application.ApplicationState.CurrentOpportunity != null)
			{
				List<RENBERENAssociation> associations = GetAssociations();

				if (associations != null && associations.Count > 0)
				{
					noAssociationsLabel.Visible = false;

					foreach(RENBERENAssociation association in associations)
					{
						// Cells follow header order (server, company, job id, job name, client id,
						// client name), which the remove handler relies on. Invariant formatting
						// keeps the id cells as plain digits for parsing back.
						ListViewItem item = new ListViewItem(new string[] { association.ServerName,
							                                 				association.Company,
							                                 				association.EntityID.ToString(CultureInfo.InvariantCulture),
							                                 				association.EntityName,
							                                 				association.AssociatedEntityID.ToString(CultureInfo.InvariantCulture),
							                                 				association.AssociatedEntityName });

						associationsListView.Items.Add(item);
					}
				}
			}
		}
		
        /// <summary>
        /// Returns true and warns the user when HasAssociation finds a live link for the company;
        /// the warning shows the job as "id - name".
        /// </summary>
        private Boolean CheckIfJobAlreadyCreatedInCompany(string company)
        {
            RENBERENAssociation association;

            if (HasAssociation(company, out association))
            {
                MessageBox.Show(string.Format(StringsCustomerFacing.ActOpportunityAlreadyAssociatedWithAJob_Message, StringsCustomerFacing.RENBERENProductName, association.EntityID.ToString(CultureInfo.InvariantCulture) + " - " + association.EntityName), 
					                StringsCustomerFacing.MessageBoxCaption_Text, 
					                MessageBoxButtons.OK, 
					                MessageBoxIcon.Warning);
                return true;
            }
            else
            {
                return false;
            }
        }

		/// <summary>
		/// Searches GetAssociations in order, comparing only the company name case-insensitively;
		/// the first match is returned, and foundAssociation stays null when the result is false.
		/// </summary>
		private Boolean HasAssociation(string company, out RENBERENAssociation foundAssociation)
		{
			List<RENBERENAssociation> foundAssociations = GetAssociations();

			foundAssociation = null;
			
			if (foundAssociations != null && foundAssociations.Count > 0)
			{
				foreach(RENBERENAssociation association in foundAssociations)
				{
					if (string.Compare(company, association.Company, StringComparison.OrdinalIgnoreCase) == 0)
					{
						foundAssociation = association;
						return true;
					}
				}
			}

			return false;
		}
		
		/// <summary>
		/// Reads each live link row of the current opportunity into a RENBERENAssociation. Returns
		/// an empty list, never null, when there is no opportunity, no manager or no live row.
		/// Drive is filled here but not shown in the list.
		/// </summary>
		private List<RENBERENAssociation> GetAssociations()
		{
			List<RENBERENAssociation> associations = new List<RENBERENAssociation>();		
			
			Opportunity opportunity = _application.ApplicationState.CurrentOpportunity;
			
			if (opportunity != null)
			{	
				CustomSubEntityManager<CustomSubEntity> subEntityManager = _application.ActFramework.CustomEntities.GetSubEntityManager<CustomSubEntity>("S100CSQLOPPASSOCIATIONS");
				if (subEntityManager != null)
				{
					CustomEntityList<CustomSubEntity> foundSubEntities = subEntityManager.GetCustomSubEntities(opportunity, null);
					
					foreach (CustomSubEntity foundSubEntity in foundSubEntities)
					{
						object deletedValue = foundSubEntity.CustomSubEntityFields["RENBEREN_DELETED"];
						if (deletedValue == null || (int)deletedValue != 1)
						{
							RENBERENAssociation newAssociation = new RENBERENAssociation();						
												
							newAssociation.Drive = (string)foundSubEntity.CustomEntityFields["RENBEREN_SELECTED_DRIVE"];
							newAssociation.Company = (string)foundSubEntity.CustomEntityFields["RENBEREN_COMPANY_NAME"];
							newAssociation.EntityID = (int)foundSubEntity.CustomEntityFields["RENBEREN_JOB_ID"];
							newAssociation.EntityName = (string)foundSubEntity.CustomEntityFields["RENBEREN_JOB_NAME"];
							newAssociation.AssociatedEntityID = (int)foundSubEntity.CustomEntityFields["RENBEREN_CLIENT_ID"];
							newAssociation.AssociatedEntityName = (string)foundSubEntity.CustomEntityFields["RENBEREN_CLIENT_NAME"];
							newAssociation.ServerName = (string)foundSubEntity.CustomEntityFields["RENBEREN_SELECTED_SERVER_NAME"];
							
							associations.Add(newAssociation);
						}
					}
				}
			}
			
			return associations;
		}
		
        /// <summary>
        /// Creates a link row for the current opportunity with an empty drive and the deleted flag
        /// set to 0, then saves it with Update. Does nothing when there is no current opportunity
        /// or the manager is missing.
        /// </summary>
        private void CreateNewSage100CAssociation(string renbeRenCompany, int jobID, string jobName, int clientID, 
                                                  string clientName, string serverName)
        {
        	Opportunity opportunity = _application.ApplicationState.CurrentOpportunity;
			
			if (opportunity != null)
			{
				CustomSubEntityManager<CustomSubEntity> subEntityManager = _application.ActFramework.CustomEntities.GetSubEntityManager<CustomSubEntity>("S100CSQLOPPASSOCIATIONS");
				if (subEntityManager != null)
				{
					CustomSubEntity newAssocation = subEntityManager.CreateCustomEntity();

					// The new sub-entity is attached to the opportunity through a one-item
					// OpportunityList.
					OpportunityList opportunityList = _application.ActFramework.Opportunities.GetOpportunityAsOpportunityList(opportunity);
										
					newAssocation.SetOpportunities(opportunityList);					
					newAssocation.CustomEntityFields["RENBEREN_SELECTED_DRIVE"] = string.Empty;
					newAssocation.CustomEntityFields["RENBEREN_COMPANY_NAME"] = renbeRenCompany;
					newAssocation.CustomEntityFields["RENBEREN_JOB_ID"] = jobID;
					newAssocation.CustomEntityFields["RENBEREN_JOB_NAME"] = jobName;
					newAssocation.CustomEntityFields["RENBEREN_CLIENT_ID"] = clientID;
					newAssocation.CustomEntityFields["RENBEREN_CLIENT_NAME"] = clientName;
					newAssocation.CustomEntityFields["RENBEREN_DELETED"] = 0;
					newAssocation.CustomEntityFields["RENBEREN_SELECTED_SERVER_NAME"] = serverName;
					
					newAssocation.Update();
				}
			}
        }
		
		/// <summary>
		/// Soft-deletes one link after a Yes/No confirmation. The first live row with the same job
		/// id and case-insensitively equal server and company names gets RENBEREN_DELETED = 1 and
		/// is saved; if no row matches, nothing changes.
		/// </summary>
		private void DeleteOpportunityAssociation(string renbeRenCompany, int jobId, string serverName)
		{
			if (MessageBox.Show(StringsCustomerFacing.RemoveAssociationFromOpportunityConfirmation_Message, StringsCustomerFacing.MessageBoxCaption_Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
			{
				return;
			}

			Opportunity opportunity = _application.ApplicationState.CurrentOpportunity;
			
			if (opportunity != null)
			{	
				CustomSubEntityManager<CustomSubEntity> subEntityManager = _application.ActFramework.CustomEntities.GetSubEntityManager<CustomSubEntity>("S100CSQLOPPASSOCIATIONS");
				if (subEntityManager != null)
				{
					CustomEntityList<CustomSubEntity> foundSubEntities = subEntityManager.GetCustomSubEntities(opportunity, null);
					
					foreach (CustomSubEntity foundSubEntity in foundSubEntities)
					{
						object deletedValue = foundSubEntity.CustomSubEntityFields["RENBEREN_DELETED"];
						if (deletedValue == null || (int)deletedValue != 1)
						{
							string foundSelectedServer = (string)foundSubEntity.CustomEntityFields["RENBEREN_SELECTED_SERVER_NAME"];
							string foundCompanyName = (string)foundSubEntity.CustomEntityFields["RENBEREN_COMPANY_NAME"];
							int foundJobID = (int)foundSubEntity.CustomEntityFields["RENBEREN_JOB_ID"];						
	
							if (foundJobID == jobId && string.Compare(foundSelectedServer, serverName, StringComparison.OrdinalIgnoreCase) == 0 && string.Compare(foundCompanyName, renbeRenCompany, StringComparison.OrdinalIgnoreCase) == 0)
							{
								// Flagging the row instead of removing it hides it from every
								// reader in this control, since each one skips rows flagged 1.
								foundSubEntity.CustomEntityFields["RENBEREN_DELETED"] = 1;
								foundSubEntity.Update();
								
								return;					
							}
						}
					}
				}				
			}
		}
		
		#endregion
		
		#region Child Control Methods
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			// components is disposed only on a managed dispose and only when it was created.
			if (disposing && (components != null))
				components.Dispose();
			base.Dispose(disposing);
		}
		
		/// <summary>
		/// Builds the child controls. The column header order set here fixes the cell order that
		/// RefreshTabInformation writes and the remove handler reads by header index.
		/// </summary>
		void InitializeComponent()
		{
			associationsLabel = new System.Windows.Forms.Label();
			associationsListView = new System.Windows.Forms.ListView();
			serverNameHeader = new System.Windows.Forms.ColumnHeader();
			companyHeader = new System.Windows.Forms.ColumnHeader();
			jobNumberHeader = new System.Windows.Forms.ColumnHeader();
			jobNameHeader = new System.Windows.Forms.ColumnHeader();
			clientNumberHeader = new System.Windows.Forms.ColumnHeader();
			clientNameHeader = new System.Windows.Forms.ColumnHeader();
			noAssociationsLabel = new System.Windows.Forms.Label();
			createJobButton = new System.Windows.Forms.Button();

			this.SuspendLayout();
			// 
			// associationsLabel
			// 
			this.associationsLabel.AutoSize = true;
			this.associationsLabel.Location = new System.Drawing.Point(17, 15);
			this.associationsLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.associationsLabel.Name = "associationsLabel";
			this.associationsLabel.Size = new System.Drawing.Size(241, 17);
			this.associationsLabel.TabIndex = 0;
			this.associationsLabel.Text = "Associations in Sage 100 Contractor:";
			// 
			// associationsListView
			// 
			this.associationsListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
									this.serverNameHeader,
									this.companyHeader,
									this.jobNumberHeader,
									this.jobNameHeader,
									this.clientNumberHeader,
									this.clientNameHeader});
			this.associationsListView.FullRowSelect = true;
			this.associationsListView.Location = new System.Drawing.Point(21, 38);
			this.associationsListView.Margin = new System.Windows.Forms.Padding(4);
			this.associationsListView.MultiSelect = false;
			this.associationsListView.Name = "associationsListView";
			this.associationsListView.Size = new System.Drawing.Size(883, 207);
			this.associationsListView.TabIndex = 1;
			this.associationsListView.UseCompatibleStateImageBehavior = false;
			this.associationsListView.View = System.Windows.Forms.View.Details;
			// 
			// serverNameHeader
			// 
			this.serverNameHeader.Text = "SQL Server Name";
			this.serverNameHeader.Width = 150;
			// 
			// companyHeader
			// 
			this.companyHeader.Text = "Sage 100 Contractor Company";
			this.companyHeader.Width = 240;
			// 
			// jobNumberHeader
			// 
			this.jobNumberHeader.Text = "Job Number";
			this.jobNumberHeader.Width = 70;
			// 
			// jobNameHeader
			// 
			this.jobNameHeader.Text = "Job Name";
			this.jobNameHeader.Width = 120;
			// 
			// clientNumberHeader
			// 
			this.clientNumberHeader.Text = "Client Number";
			this.clientNumberHeader.Width = 80;
			// 
			// clientNameHeader
			// 
			this.clientNameHeader.Text = "Client Name";
			this.clientNameHeader.Width = 120;
			// 
			// noAssociationsLabel
			// 
			this.noAssociationsLabel.AutoSize = true;
			this.noAssociationsLabel.BackColor = System.Drawing.SystemColors.Window;
			this.noAssociationsLabel.Location = new System.Drawing.Point(369, 122);
			this.noAssociationsLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.noAssociationsLabel.Name = "noAssociationsLabel";
			this.noAssociationsLabel.Size = new System.Drawing.Size(165, 17);
			this.noAssociationsLabel.TabIndex = 2;
			this.noAssociationsLabel.Text = "No associations selected";
			// 
			// createJobButton
			// 
			this.createJobButton.Location = new System.Drawing.Point(751, 254);
			this.createJobButton.Margin = new System.Windows.Forms.Padding(4);
			this.createJobButton.Name = "createJobButton";
			this.createJobButton.Size = new System.Drawing.Size(155, 28);
			this.createJobButton.TabIndex = 3;
			this.createJobButton.Text = "Create job...";
			this.createJobButton.UseVisualStyleBackColor = true;
			this.createJobButton.Click += new System.EventHandler(this.CreateJobButtonClick);
			// 
			// RENBERENActOpportunityUserControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.createJobButton);
			this.Controls.Add(this.noAssociationsLabel);
			this.Controls.Add(this.associationsListView);
			this.Controls.Add(this.associationsLabel);
			this.Margin = new System.Windows.Forms.Padding(4);
			this.Name = "RENBERENActOpportunityUserControl";
			this.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Size = new System.Drawing.Size(923, 366);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		
		/// <summary>
		/// Child controls created by InitializeComponent; the header fields also serve as keys for
		/// finding cells by column index.
		/// </summary>
		private System.Windows.Forms.Label associationsLabel;
		private System.Windows.Forms.ListView associationsListView;
		private System.Windows.Forms.Label noAssociationsLabel;
		private System.Windows.Forms.Button createJobButton;
		private System.Windows.Forms.ColumnHeader serverNameHeader;
		private System.Windows.Forms.ColumnHeader companyHeader;
		private System.Windows.Forms.ColumnHeader jobNumberHeader;
		private System.Windows.Forms.ColumnHeader jobNameHeader;
		private System.Windows.Forms.ColumnHeader clientNumberHeader;
		private System.Windows.Forms.ColumnHeader clientNameHeader;
		#endregion
	}
}
