/*
 * A modal Windows Forms dialog that gathers what is needed to create a vendor, client or job
 * record: a name, a short name, an optional numeric ID and the lookups for that entity type. The
 * constructor stores the entity type and the connection details, and it trims the suggested names
 * to the limits for that type. OnLoad calls ConfigureForm, which shows one panel and fills its
 * combo boxes from queries sent through ApiManager. Each combo box preselects the value remembered
 * in the S100CSQLSettingsIO defaults. OkButtonClick validates the input, copies the choices into
 * the read-only public properties, writes them back to the defaults and sets _okToClose, which
 * OnClosing checks before it lets an OK close go ahead.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Sage.Diagnostics;
using Sage.ExtensionMethods;
using NorveTor.ApiInterface.Exceptions;
using NorveTor.ApiInterface.XmlSerialization;

namespace NorveTor.ApiInterface.UI
{
    public class EntityRequiredInformationForm : Form
    {
        /// <summary>
        /// Name length limits for each entity type. GetMaxNameLength picks one of them, and OnLoad
        /// uses the result as the name text box MaxLength.
        /// </summary>
        private const int EntityNameMaxlengthVendor = 40;
        private const int EntityNameMaxLengthClient = 30;
        private const int EntityNameMaxLengthJob = 30;
        /// <summary>
        /// The short name limit is the same for every entity type, both when the suggested short
        /// name is trimmed and in the text box MaxLength.
        /// </summary>
        private const int EntityShortnameMaxlength = 15;

        private RENBERENSupportedEntityType _entityType;
        private string _company;
        private string _userName;
        private string _password;
        private string _serverName;
        /// <summary>
        /// OkButtonClick sets this flag only after all checks pass. OnClosing reads it to cancel an
        /// OK close when validation failed.
        /// </summary>
        private bool _okToClose;
        private string _suggestedEntityName;
        private string _suggestedEntityShortName;
        /// <summary>
        /// Stays null when the ID box is left blank. It holds a value only after OkButtonClick
        /// parses a valid ID.
        /// </summary>
        private int? _suggestedEntityId;
        private IContainer components;
        private Panel vendorPanel;
        private ComboBox vendorTypeComboBox;
        private Label vendorTypeLabel;
        private Panel clientPanel;
        private ComboBox clientStatusComboBox;
        private Label clientStatusLabel;
        private Panel jobPanel;
        private ComboBox salespersonComboBox;
        private Label salespersonLabel;
        private ComboBox leadSourceComboBox;
        private Label leadSourceLabel;
        private Label jobStatusLabel;
        private ComboBox jobTypeComboBox;
        private Label jobTypeLabel;
        private ComboBox jobStatusComboBox;
        private Button okButton;
        private Button cancelButton;
        private Label entityNameLabel;
        private Label entityShortNameLabel;
        private TextBox entityNameTextBox;
        private TextBox entityShortNameTextBox;
        private Label entityIDLabel;
        private TextBox entityIDTextBox;
        private Label entityIDAutoAssignLabel;
        /// <summary>
        /// A value of -1 means nothing was chosen. For the guarded combos (lead source,
        /// salesperson, job status, job type) it stays -1 when the combo has no selection.
        /// </summary>
        private int _selectedClientStatus = -1;
        private int _selectedLeadSource = -1;
        private int _selectedSalesperson = -1;
        private int _selectedVendorType = -1;
        private int _selectedJobType = -1;
        private int _selectedJobStatus = -1;

        /// <summary>
        /// Constructor for the form that collects the information required to create an entity.
        /// </summary>
        public EntityRequiredInformationForm(RENBERENSupportedEntityType entityType, string company, string userName, string password, string serverName, string suggestedEntityName)
        {
            InitializeComponent();

            // EntityType must be assigned before SuggestedEntityName, because that setter trims by
            // GetMaxNameLength, which reads EntityType. Otherwise the default enum value would set
            // the limit.
            EntityType = entityType;

            Company = company;
            UserName = userName;
            Password = password;
            ServerName = serverName;
            SuggestedEntityName = suggestedEntityName;
            // The short name is seeded from the same suggested name and trimmed to 15 characters.
            // For example, a 35-character vendor name is kept whole as the name (limit 40), but
            // only its first 15 characters become the short name.
            SuggestedEntityShortName = suggestedEntityName;
        }

        // Return the actual integer value of the maximum name length for this entity type
        private int GetMaxNameLength()
        {
            // Vendor gives 40 and Client gives 30. Every other value, Job included, falls to the
            // default of 30.
            switch (EntityType)
            {
                case RENBERENSupportedEntityType.Vendor:
                    {
                        return EntityNameMaxlengthVendor;
                    }
                case RENBERENSupportedEntityType.Client:
                    {
                        return EntityNameMaxLengthClient;
                    }
                default:
                    return EntityNameMaxLengthJob;
            }
        }

        public RENBERENSupportedEntityType EntityType
        {
            get { return _entityType; }
            private set { _entityType = value; }
        }

        public int SelectedClientStatus
        {
            get { return _selectedClientStatus; }
            private set { _selectedClientStatus = value; }
        }

        public int SelectedLeadSource
        {
            get { return _selectedLeadSource; }
            private set { _selectedLeadSource = value; }
        }

        public int SelectedSalesperson
        {
            get { return _selectedSalesperson; }
            private set { _selectedSalesperson = value; }
        }

        public int SelectedVendorType
        {
            get { return _selectedVendorType; }
            private set { _selectedVendorType = value; }
        }

        public int SelectedJobType
        {
            get { return _selectedJobType; }
            private set { _selectedJobType = value; }
        }

        public int SelectedJobStatus
        {
            get { return _selectedJobStatus; }
            private set { _selectedJobStatus = value; }
        }

        public string UserName
        {
            get { return _userName; }
            private set { _userName = value; }
        }

        public string Password
        {
            get { return _password; }
            private set { _password = value; }
        }

        public string ServerName
        {
            get { return _serverName; }
            private set { _serverName = value; }
        }

        public string SuggestedEntityName
        {
            get { return _suggestedEntityName; }
            private set
            {
                // Null and empty both become String.Empty, so OnLoad and callers never get null
                // from this property.
                if (String.IsNullOrEmpty(value))
                {
                    _suggestedEntityName = String.Empty;
                    return;
                }

                // Substring runs only when the value is too long. A 45-character vendor name keeps
                // its first 40 characters, and a 25-character client name is kept unchanged.
                _suggestedEntityName = value.Length > GetMaxNameLength() ? value.Substring(0, GetMaxNameLength()) : value;
            }
        }

        public string SuggestedEntityShortName
        {
            get { return _suggestedEntityShortName; }
            private set
            {
                if (String.IsNullOrEmpty(value))
                {
                    _suggestedEntityShortName = String.Empty;
                    return;
                }

                // Same trimming as the name, but with the fixed 15-character limit: a 20-character
                // value keeps its first 15 characters.
                _suggestedEntityShortName = value.Length > EntityShortnameMaxlength ? value.Substring(0, EntityShortnameMaxlength) : value;
            }
        }

        public string Company
        {
            get { return _company; }
            private set { _company = value; }
        }

        public int? SuggestedEntityID
        {
            get { return _suggestedEntityId; }
            private set { _suggestedEntityId = value; }
        }


        #region Form Event Handlers

        protected override void OnLoad(EventArgs e)
        {
            // The base call comes first so Load handlers run before the panels are configured.
            base.OnLoad(e);

            // Any exception from ConfigureForm is caught here. This includes query or parse
            // failures and the exceptions thrown when no vendor types or client statuses exist.
            // The dialog then closes with Abort, which lets the caller tell it apart from Cancel.
            try
            {
                ConfigureForm();
            }
            catch (Exception ex)
            {
                Log.Exception(ex, "", "");
                string msg = string.Format(StringsCustomerFacing.CannotCreateEntityMessagePrefix_Message, RENBERENSupportedEntityTypeHelper.GetEntityTypeString(EntityType).ToLower(), SuggestedEntityName) + "\r\n\r\n" + ex.Message;
                MessageBox.Show(msg, StringsCustomerFacing.MessageBoxCaption_Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                DialogResult = DialogResult.Abort;
                Close();
                // The return skips the label formatting and text box setup, because the form is
                // already closing.
                return;
            }
            // set up the verbiage based on the entity type
            Text = string.Format(Text, RENBERENSupportedEntityTypeHelper.GetEntityTypeString(EntityType));
            // The title and these labels hold a {0} placeholder from InitializeComponent that is
            // filled with the entity type string. Formatting them a second time would find no
            // placeholder, so this relies on OnLoad running once per form.
            entityNameLabel.Text = string.Format(entityNameLabel.Text, RENBERENSupportedEntityTypeHelper.GetEntityTypeString(EntityType));
            entityShortNameLabel.Text = string.Format(entityShortNameLabel.Text, RENBERENSupportedEntityTypeHelper.GetEntityTypeString(EntityType));
            entityIDLabel.Text = string.Format(entityIDLabel.Text, RENBERENSupportedEntityTypeHelper.GetEntityTypeString(EntityType));

            // The MaxLength values stop the user from typing past the limits. The suggested values
            // were already trimmed in the setters, so they fit.
            entityNameTextBox.MaxLength = GetMaxNameLength();
            entityShortNameTextBox.MaxLength = EntityShortnameMaxlength;
            entityNameTextBox.Text = SuggestedEntityName;
            entityShortNameTextBox.Text = SuggestedEntityShortName;
            // The ID box starts empty, so SuggestedEntityID stays null unless the user types an
            // ID.
            entityIDTextBox.Text = string.Empty;
        }

        /// <summary>
        /// Returns at once on an empty combo. Otherwise it scans the items for the first
        /// EntityComboItem whose EntityID equals defaultValue, and falls back to item 0 if there is
        /// no match. For example, with items (0 None), (5), (7) and a remembered 7, the third item
        /// is selected; with -1, None is selected.
        /// </summary>
        private void SetDefaultValue(ComboBox comboBox, int defaultValue)
        {
            if (comboBox.Items.Count <= 0)
            {
                return;
            }
            bool hasSet = false;
            foreach (var comboItem in comboBox.Items)
            {
                if (!(comboItem is EntityComboItem))
                {
                    // A non-EntityComboItem item ends the scan early, so any later match is not
                    // found and the first item is selected instead.
                    break;
                }
                if (defaultValue == ((EntityComboItem) comboItem).EntityID)
                {
                    comboBox.SelectedItem = comboItem;
                    hasSet = true;
                    break;
                }
            }
            if (!hasSet)
            {
                // Did not find a default selected value so selected the first item
                comboBox.SelectedItem = comboBox.Items[0];
            }
        }

        // Sets up the form presentation based on the entity type
        private void ConfigureForm()
        {
            // set the size and position of the window
            S100CSQLSettingsHelper.RestoreFormPosition(this);

            // set the form visibility based on the entity type
            vendorPanel.Visible = false;
            // All three panels share the same location and size, so exactly one is made visible
            // below. Its load methods run only for the matching entity type.
            jobPanel.Visible = false;
            clientPanel.Visible = false;
            // Vendor and Job are tested explicitly. Any other entity type value gets the client
            // panel and the three client queries.
            if (EntityType == RENBERENSupportedEntityType.Vendor)
            {
                vendorPanel.Visible = true;
                LoadVendorTypes();
            }
            else if (EntityType == RENBERENSupportedEntityType.Job)
            {
                jobPanel.Visible = true;
                LoadJobStatuses();
                LoadJobTypes();
            }
            else
            {
                clientPanel.Visible = true;
                LoadClientStatuses();
                LoadLeadSources();
                LoadSalespersons();
            }
        }

        // Loads the available job statuses
        private void LoadJobStatuses()
        {
            // The response is parsed into an int-keyed map of ID to the Name column. Job statuses
            // get no None entry, so the first status is selected when no remembered default
            // matches.
            string response = ApiManager.PushQueryToApi("Select * From JobStatus", Company, UserName, Password, ServerName);
            var statuses = ApiManager.ParseIDValueResponse(response, "Name");

            jobStatusComboBox.Items.Clear();
            foreach (int key in statuses.Keys)
            {
                jobStatusComboBox.Items.Add(new EntityComboItem(key, statuses[key]));
            }
            SetDefaultValue(jobStatusComboBox, S100CSQLSettingsIO.GetDefaults().LastSelectedJobStatus);
        }

        // Loads all the possible salespeople into the combo box
        private void LoadSalespersons()
        {
            salespersonComboBox.Items.Clear();
            // "None" with ID 0 is added first, so the combo still has an item to select when the
            // employee query is refused.
            salespersonComboBox.Items.Add(new EntityComboItem(0, "None"));

            Dictionary<int, string> employees = null;

            // Only the access-denied exception is handled here, and it shows a warning without
            // aborting. Any other exception reaches the handler in OnLoad, which closes the
            // dialog.
            try
            {
                string response = ApiManager.PushQueryToApi("Select ObjectID, FirstName, LastName, EmployeeStatus From Employee", Company, UserName, Password, ServerName);
                employees = ApiManager.ParseEmployeeListResponse(response);
            }
            catch (ApiAccessNotAllowedForEntityException ex)
            {
                Log.Exception(ex, "", "");
                MessageBox.Show(StringsCustomerFacing.ApiError12801NoAccessToEmployees_Message, StringsCustomerFacing.MessageBoxCaption_Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            // employees stays null after an access denial, which leaves only the None entry.
            if (employees != null)
            {
                foreach (int key in employees.Keys)
                {
                    salespersonComboBox.Items.Add(new EntityComboItem(key, employees[key]));
                }
            }

            SetDefaultValue(salespersonComboBox, S100CSQLSettingsIO.GetDefaults().LastSelectedSalesperson);
        }

        // Loads the available job types
        private void LoadJobTypes()
        {
            string response = ApiManager.PushQueryToApi("Select * From JobType", Company, UserName, Password, ServerName);
            var statuses = ApiManager.ParseIDValueResponse(response, "Name");

            jobTypeComboBox.Items.Clear();
            // The job type list starts with a None entry of ID 0 ahead of the queried types, so it
            // has an item even when the query returns none.
            jobTypeComboBox.Items.Add(new EntityComboItem(0, StringsCustomerFacing.DefaultNoneOption_Caption));
            foreach (int key in statuses.Keys)
            {
                jobTypeComboBox.Items.Add(new EntityComboItem(key, statuses[key]));
            }
            SetDefaultValue(jobTypeComboBox, S100CSQLSettingsIO.GetDefaults().LastSelectedJobType);
        }

        // Loads the combo box with available vendor types
        private void LoadVendorTypes()
        {
            string response = ApiManager.PushQueryToApi("Select * From VendorType", Company, UserName, Password, ServerName);
            var types = ApiManager.ParseIDValueResponse(response, "Name");

            // An empty vendor type list throws. OnLoad catches it, shows the message and closes
            // with Abort, because a vendor cannot be created without a type.
            if (types.Count <= 0)
            {
                throw new Exception(
                    "No vendor types could be found. Please make sure that you have set up at least one vendor type in this Sage 100 Contractor company.");
            }

            vendorTypeComboBox.Items.Clear();
            foreach (int key in types.Keys)
            {
                vendorTypeComboBox.Items.Add(new EntityComboItem(key, types[key]));
            }
            SetDefaultValue(vendorTypeComboBox, S100CSQLSettingsIO.GetDefaults().LastSelectedVendorType);
        }

        // Loads the combo box with available client statuses
        private void LoadClientStatuses()
        {
            string response = ApiManager.PushQueryToApi(StringsInternal.SQL_ClientStatus_Query, Company, UserName, Password, ServerName);
            var statuses = ApiManager.ParseIDValueResponse(response, "Name");

            // As with vendor types, an empty client status list aborts the dialog through the
            // handler in OnLoad.
            if (statuses.Count <= 0)
            {
                throw new Exception(
                    "No client statuses could be found. Please make sure that you have set up at least one client status in this Sage 100 Contractor company.");
            }

            clientStatusComboBox.Items.Clear();
            foreach (int key in statuses.Keys)
            {
                clientStatusComboBox.Items.Add(new EntityComboItem(key, statuses[key]));
            }
            SetDefaultValue(clientStatusComboBox, S100CSQLSettingsIO.GetDefaults().LastSelectedClientStatus);
        }

        // Loads the lead sources
        private void LoadLeadSources()
        {
            string response = ApiManager.PushQueryToApi(StringsInternal.SQL_LeadSource_Query, Company, UserName, Password, ServerName);
            // Lead sources are shown from the SourceDesc column rather than Name, after a None
            // entry of ID 0.
            var statuses = ApiManager.ParseIDValueResponse(response, "SourceDesc");

            leadSourceComboBox.Items.Clear();
            leadSourceComboBox.Items.Add(new EntityComboItem(0, StringsCustomerFacing.DefaultNoneOption_Caption));
            foreach (int key in statuses.Keys)
            {
                leadSourceComboBox.Items.Add(new EntityComboItem(key, statuses[key]));
            }
            SetDefaultValue(leadSourceComboBox, S100CSQLSettingsIO.GetDefaults().LastSelectedLeadSource);
        }

        // Validate the user input and close the form
        private void OkButtonClick(object sender, EventArgs e)
        {
            // okButton has DialogResult.OK, so clicking it also starts closing the form. Each
            // failed check sets _okToClose to false, which makes OnClosing cancel that close and
            // keep the dialog open for correction.
            if (string.IsNullOrEmpty(entityNameTextBox.Text))
            {
                MessageBox.Show(string.Format(StringsCustomerFacing.EntityRequiresAName_Message, RENBERENSupportedEntityTypeHelper.GetEntityTypeString(EntityType).ToLower()), StringsCustomerFacing.MessageBoxCaption_Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                _okToClose = false;
                return;
            }

            if (string.IsNullOrEmpty(entityShortNameTextBox.Text))
            {
                MessageBox.Show(string.Format(StringsCustomerFacing.EntityRequiresAShortName_Message, RENBERENSupportedEntityTypeHelper.GetEntityTypeString(EntityType).ToLower()), StringsCustomerFacing.MessageBoxCaption_Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                _okToClose = false;
                return;
            }

            // EntityID Validation
            if (!string.IsNullOrEmpty(entityIDTextBox.Text))
            {
                int entityID;
                // Accepts only whole numbers from 0 to 999999999, which matches the 9-character
                // MaxLength of the ID box. "12a" fails TryParse, and "-5" parses but fails the
                // range check.
                if (!Int32.TryParse(entityIDTextBox.Text, out entityID) || entityID < 0 || entityID > 999999999)
                {   // Specified entity id is not an integer or is not in the acceptable id range
                    MessageBox.Show(string.Format(StringsCustomerFacing.EntityIdMustBeANumber_Message, RENBERENSupportedEntityTypeHelper.GetEntityTypeString(EntityType).ToLower()), StringsCustomerFacing.MessageBoxCaption_Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    // Clears any ID from an earlier valid attempt, so a rejected entry never
                    // leaves an old value behind.
                    SuggestedEntityID = null;
                    _okToClose = false;
                    return;
                }

                SuggestedEntityID = entityID;
            }

            if (EntityType == RENBERENSupportedEntityType.Vendor)
            {
                // Saving to the defaults lets SetDefaultValue preselect the same vendor type the
                // next time the dialog opens for a vendor.
                SelectedVendorType = ((EntityComboItem)vendorTypeComboBox.SelectedItem).EntityID;
                S100CSQLSettingsIO.GetDefaults().LastSelectedVendorType = SelectedVendorType;
            }
            else if (EntityType == RENBERENSupportedEntityType.Client)
            {
                SelectedClientStatus = ((EntityComboItem)clientStatusComboBox.SelectedItem).EntityID;
                S100CSQLSettingsIO.GetDefaults().LastSelectedClientStatus = SelectedClientStatus;
                // Lead source and salesperson are read only when something is selected. Otherwise
                // the properties and the saved defaults keep their previous values.
                if (leadSourceComboBox.SelectedIndex >= 0)
                {
                    SelectedLeadSource = ((EntityComboItem)leadSourceComboBox.SelectedItem).EntityID;
                    S100CSQLSettingsIO.GetDefaults().LastSelectedLeadSource = SelectedLeadSource;
                }

                if (salespersonComboBox.SelectedIndex >= 0)
                {
                    SelectedSalesperson = ((EntityComboItem)salespersonComboBox.SelectedItem).EntityID;
                    S100CSQLSettingsIO.GetDefaults().LastSelectedSalesperson = SelectedSalesperson;
                }
            }
            else if (EntityType == RENBERENSupportedEntityType.Job)
            {
                // job status
                if (jobStatusComboBox.SelectedIndex >= 0)
                {
                    SelectedJobStatus = ((EntityComboItem) jobStatusComboBox.SelectedItem).EntityID;
                    S100CSQLSettingsIO.GetDefaults().LastSelectedJobStatus = SelectedJobStatus;
                }

                // job type
                if (jobTypeComboBox.SelectedIndex >= 0)
                {
                    SelectedJobType = ((EntityComboItem) jobTypeComboBox.SelectedItem).EntityID;
                    S100CSQLSettingsIO.GetDefaults().LastSelectedJobType = SelectedJobType;
                }
            }

            // Writing back through the setters trims again and turns empty text into String.Empty.
            // The checks above have already rejected empty text, though.
            SuggestedEntityName = entityNameTextBox.Text;
            SuggestedEntityShortName = entityShortNameTextBox.Text;
            _okToClose = true;
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            // Only an OK close depends on validation. Cancel, Abort and closing the window pass
            // through unchanged.
            if (DialogResult == DialogResult.OK)
            {
                if (!_okToClose)
                {
                    e.Cancel = true;
                }
            }
            base.OnClosing(e);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
            // Saves the window size and position after every close, including Abort.
            // RestoreFormPosition in ConfigureForm reads them back the next time.
            S100CSQLSettingsHelper.SaveFormPosition(this);
        }

        private void EntityRequiredInformationForm_Shown(object sender, EventArgs e)
        {
            // Runs on Shown rather than Load, so the call sees the window after
            // RestoreFormPosition has placed it.
            this.EnsureVisible();
        }

        #endregion

        /// <summary>
        /// Disposes the components container when it exists and disposing is true, then lets the
        /// base form release the controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls. The three panels share one location at (3,12), and only one is
        /// shown at a time. The title and the name, short name and ID labels keep {0} placeholders
        /// for OnLoad to fill. okButton and cancelButton set DialogResult and are also the
        /// AcceptButton and CancelButton, so Enter and Esc trigger them. The ID box is limited to 9
        /// characters.
        /// </summary>
        private void InitializeComponent()
        {
            this.vendorPanel = new Panel();
            this.vendorTypeComboBox = new ComboBox();
            this.vendorTypeLabel = new Label();
            this.clientPanel = new Panel();
            this.salespersonComboBox = new ComboBox();
            this.salespersonLabel = new Label();
            this.leadSourceComboBox = new ComboBox();
            this.leadSourceLabel = new Label();
            this.clientStatusComboBox = new ComboBox();
            this.clientStatusLabel = new Label();
            this.jobPanel = new Panel();
            this.jobTypeComboBox = new ComboBox();
            this.jobTypeLabel = new Label();
            this.jobStatusComboBox = new ComboBox();
            this.jobStatusLabel = new Label();
            this.okButton = new Button();
            this.cancelButton = new Button();
            this.entityNameLabel = new Label();
            this.entityShortNameLabel = new Label();
            this.entityNameTextBox = new TextBox();
            this.entityShortNameTextBox = new TextBox();
            this.entityIDLabel = new Label();
            this.entityIDTextBox = new TextBox();
            this.entityIDAutoAssignLabel = new Label();
            this.vendorPanel.SuspendLayout();
            this.clientPanel.SuspendLayout();
            this.jobPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // vendorPanel
            // 
            this.vendorPanel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.vendorPanel.Controls.Add(this.vendorTypeComboBox);
            this.vendorPanel.Controls.Add(this.vendorTypeLabel);
            this.vendorPanel.Location = new Point(3, 12);
            this.vendorPanel.Name = "vendorPanel";
            this.vendorPanel.Size = new Size(391, 86);
            this.vendorPanel.TabIndex = 0;
            // 
            // vendorTypeComboBox
            // 
            this.vendorTypeComboBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.vendorTypeComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.vendorTypeComboBox.FormattingEnabled = true;
            this.vendorTypeComboBox.Location = new Point(118, 3);
            this.vendorTypeComboBox.Name = "vendorTypeComboBox";
            this.vendorTypeComboBox.Size = new Size(264, 21);
            this.vendorTypeComboBox.TabIndex = 1;
            // 
            // vendorTypeLabel
            // 
            this.vendorTypeLabel.AutoSize = true;
            this.vendorTypeLabel.Location = new Point(3, 6);
            this.vendorTypeLabel.Name = "vendorTypeLabel";
            this.vendorTypeLabel.Size = new Size(67, 13);
            this.vendorTypeLabel.TabIndex = 0;
            this.vendorTypeLabel.Text = "Vendor type:";
            // 
            // clientPanel
            // 
            this.clientPanel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.clientPanel.Controls.Add(this.salespersonComboBox);
            this.clientPanel.Controls.Add(this.salespersonLabel);
            this.clientPanel.Controls.Add(this.leadSourceComboBox);
            this.clientPanel.Controls.Add(this.leadSourceLabel);
            this.clientPanel.Controls.Add(this.clientStatusComboBox);
            this.clientPanel.Controls.Add(this.clientStatusLabel);
            this.clientPanel.ImeMode = ImeMode.NoControl;
            this.clientPanel.Location = new Point(3, 12);
            this.clientPanel.Name = "clientPanel";
            this.clientPanel.Size = new Size(391, 86);
            this.clientPanel.TabIndex = 3;
            // 
            // salespersonComboBox
            // 
            this.salespersonComboBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.salespersonComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.salespersonComboBox.FormattingEnabled = true;
            this.salespersonComboBox.Location = new Point(118, 57);
            this.salespersonComboBox.Name = "salespersonComboBox";
            this.salespersonComboBox.Size = new Size(264, 21);
            this.salespersonComboBox.TabIndex = 1;
            // 
            // salespersonLabel
            // 
            this.salespersonLabel.AutoSize = true;
            this.salespersonLabel.Location = new Point(3, 60);
            this.salespersonLabel.Name = "salespersonLabel";
            this.salespersonLabel.Size = new Size(68, 13);
            this.salespersonLabel.TabIndex = 0;
            this.salespersonLabel.Text = "Salesperson:";
            // 
            // leadSourceComboBox
            // 
            this.leadSourceComboBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.leadSourceComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.leadSourceComboBox.FormattingEnabled = true;
            this.leadSourceComboBox.Location = new Point(118, 30);
            this.leadSourceComboBox.Name = "leadSourceComboBox";
            this.leadSourceComboBox.Size = new Size(264, 21);
            this.leadSourceComboBox.TabIndex = 5;
            // 
            // leadSourceLabel
            // 
            this.leadSourceLabel.AutoSize = true;
            this.leadSourceLabel.Location = new Point(3, 33);
            this.leadSourceLabel.Name = "leadSourceLabel";
            this.leadSourceLabel.Size = new Size(69, 13);
            this.leadSourceLabel.TabIndex = 4;
            this.leadSourceLabel.Text = "Lead source:";
            // 
            // clientStatusComboBox
            // 
            this.clientStatusComboBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.clientStatusComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.clientStatusComboBox.FormattingEnabled = true;
            this.clientStatusComboBox.Location = new Point(118, 3);
            this.clientStatusComboBox.Name = "clientStatusComboBox";
            this.clientStatusComboBox.Size = new Size(264, 21);
            this.clientStatusComboBox.TabIndex = 3;
            // 
            // clientStatusLabel
            // 
            this.clientStatusLabel.AutoSize = true;
            this.clientStatusLabel.Location = new Point(3, 6);
            this.clientStatusLabel.Name = "clientStatusLabel";
            this.clientStatusLabel.Size = new Size(67, 13);
            this.clientStatusLabel.TabIndex = 2;
            this.clientStatusLabel.Text = "Client status:";
            // 
            // jobPanel
            // 
            this.jobPanel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.jobPanel.Controls.Add(this.jobTypeComboBox);
            this.jobPanel.Controls.Add(this.jobTypeLabel);
            this.jobPanel.Controls.Add(this.jobStatusComboBox);
            this.jobPanel.Controls.Add(this.jobStatusLabel);
            this.jobPanel.Location = new Point(3, 12);
            this.jobPanel.Name = "jobPanel";
            this.jobPanel.Size = new Size(391, 86);
            this.jobPanel.TabIndex = 0;
            // 
            // jobTypeComboBox
            // 
            this.jobTypeComboBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.jobTypeComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.jobTypeComboBox.FormattingEnabled = true;
            this.jobTypeComboBox.Location = new Point(118, 30);
            this.jobTypeComboBox.Name = "jobTypeComboBox";
            this.jobTypeComboBox.Size = new Size(264, 21);
            this.jobTypeComboBox.TabIndex = 0;
            // 
            // jobTypeLabel
            // 
            this.jobTypeLabel.AutoSize = true;
            this.jobTypeLabel.Location = new Point(3, 33);
            this.jobTypeLabel.Name = "jobTypeLabel";
            this.jobTypeLabel.Size = new Size(50, 13);
            this.jobTypeLabel.TabIndex = 3;
            this.jobTypeLabel.Text = "Job type:";
            // 
            // jobStatusComboBox
            // 
            this.jobStatusComboBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.jobStatusComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.jobStatusComboBox.FormattingEnabled = true;
            this.jobStatusComboBox.Location = new Point(118, 3);
            this.jobStatusComboBox.Name = "jobStatusComboBox";
            this.jobStatusComboBox.Size = new Size(264, 21);
            this.jobStatusComboBox.TabIndex = 2;
            // 
            // jobStatusLabel
            // 
            this.jobStatusLabel.AutoSize = true;
            this.jobStatusLabel.Location = new Point(3, 6);
            this.jobStatusLabel.Name = "jobStatusLabel";
            this.jobStatusLabel.Size = new Size(58, 13);
            this.jobStatusLabel.TabIndex = 1;
            this.jobStatusLabel.Text = "Job status:";
            // 
            // okButton
            // 
            this.okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.okButton.DialogResult = DialogResult.OK;
            this.okButton.Location = new Point(229, 207);
            this.okButton.Name = "okButton";
            this.okButton.Size = new Size(75, 23);
            this.okButton.TabIndex = 1;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new EventHandler(this.OkButtonClick);
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.Location = new Point(310, 207);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new Size(75, 23);
            this.cancelButton.TabIndex = 2;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // entityNameLabel
            // 
            this.entityNameLabel.AutoSize = true;
            this.entityNameLabel.Location = new Point(6, 149);
            this.entityNameLabel.Name = "entityNameLabel";
            this.entityNameLabel.Size = new Size(53, 13);
            this.entityNameLabel.TabIndex = 4;
            this.entityNameLabel.Text = "{0} name:";
            // 
            // entityShortNameLabel
            // 
            this.entityShortNameLabel.AutoSize = true;
            this.entityShortNameLabel.Location = new Point(6, 172);
            this.entityShortNameLabel.Name = "entityShortNameLabel";
            this.entityShortNameLabel.Size = new Size(79, 13);
            this.entityShortNameLabel.TabIndex = 5;
            this.entityShortNameLabel.Text = "{0} short name:";
            // 
            // entityNameTextBox
            // 
            this.entityNameTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.entityNameTextBox.Location = new Point(121, 146);
            this.entityNameTextBox.Name = "entityNameTextBox";
            this.entityNameTextBox.Size = new Size(264, 20);
            this.entityNameTextBox.TabIndex = 7;
            // 
            // entityShortNameTextBox
            // 
            this.entityShortNameTextBox.Location = new Point(121, 169);
            this.entityShortNameTextBox.Name = "entityShortNameTextBox";
            this.entityShortNameTextBox.Size = new Size(110, 20);
            this.entityShortNameTextBox.TabIndex = 8;
            // 
            // entityIDLabel
            // 
            this.entityIDLabel.AutoSize = true;
            this.entityIDLabel.Location = new Point(6, 116);
            this.entityIDLabel.Name = "entityIDLabel";
            this.entityIDLabel.Size = new Size(38, 13);
            this.entityIDLabel.TabIndex = 8;
            this.entityIDLabel.Text = "{0} ID:";
            // 
            // entityIDTextBox
            // 
            this.entityIDTextBox.Location = new Point(121, 113);
            this.entityIDTextBox.MaxLength = 9;
            this.entityIDTextBox.Name = "entityIDTextBox";
            this.entityIDTextBox.Size = new Size(62, 20);
            this.entityIDTextBox.TabIndex = 6;
            // 
            // entityIDAutoAssignLabel
            // 
            this.entityIDAutoAssignLabel.AutoSize = true;
            this.entityIDAutoAssignLabel.Location = new Point(189, 116);
            this.entityIDAutoAssignLabel.Name = "entityIDAutoAssignLabel";
            this.entityIDAutoAssignLabel.Size = new Size(177, 13);
            this.entityIDAutoAssignLabel.TabIndex = 10;
            this.entityIDAutoAssignLabel.Text = "(leave blank to automatically assign)";
            // 
            // EntityRequiredInformationForm
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new Size(395, 236);
            this.Controls.Add(this.entityIDAutoAssignLabel);
            this.Controls.Add(this.entityIDTextBox);
            this.Controls.Add(this.entityIDLabel);
            this.Controls.Add(this.entityShortNameTextBox);
            this.Controls.Add(this.entityNameTextBox);
            this.Controls.Add(this.entityShortNameLabel);
            this.Controls.Add(this.entityNameLabel);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.vendorPanel);
            this.Controls.Add(this.clientPanel);
            this.Controls.Add(this.jobPanel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new Size(410, 273);
            this.Name = "EntityRequiredInformationForm";
            this.ShowIcon = false;
            this.Text = "Sage 100 Contractor - {0} Information";
            this.Shown += new EventHandler(this.EntityRequiredInformationForm_Shown);
            this.vendorPanel.ResumeLayout(false);
            this.vendorPanel.PerformLayout();
            this.clientPanel.ResumeLayout(false);
            this.clientPanel.PerformLayout();
            this.jobPanel.ResumeLayout(false);
            this.jobPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
