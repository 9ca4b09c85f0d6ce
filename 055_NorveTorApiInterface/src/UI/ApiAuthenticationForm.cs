/*
 * Lets the user pick a SQL server and one of its enabled companies, then checks that pair with
 * ApiManager before returning it. GetAuthenticationInfo is the entry point: it cancels when no
 * company is enabled, returns the only enabled company without showing the form, and otherwise
 * shows the form modally. On load, the server combo box is filled first and the company list is
 * built from the selected server, with the saved defaults preselected. OK validates the choice,
 * stores it in SelectedServerName and SelectedCompany, and writes it back to the defaults;
 * OnFormClosing blocks any close that is neither Cancel nor a successful OK.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using NorveTor.ApiInterface.XmlSerialization;
using Sage.Diagnostics;
using Sage.ExtensionMethods;
using System.Linq;

namespace NorveTor.ApiInterface.UI
{
  public partial class ApiAuthenticationForm : Form
  {
    string _company;
    string _selectedServerName;
    string _windowsUserName;
    /// <summary>
    /// Set only after validation succeeds in OkButtonClick. OnFormClosing reads it to allow a
    /// non-Cancel close.
    /// </summary>
    bool _okToClose = false;

    public ApiAuthenticationForm()
    {
      InitializeComponent();
    }

    public string SelectedCompany
    {
      get
      {
        return _company;
      }
      private set
      {
        _company = value;
      }
    }

    public string SelectedServerName
    {
      get
      {
        return _selectedServerName;
      }
      set
      {
        _selectedServerName = value;
      }
    }

    public DialogResult GetAuthenticationInfo()
    {
      // Abort if none of the companies were enabled in the dialog.
      if (!S100CSQLSettingsIO.GetHeader().AtLeastOneCompanyEnabled())
      {
        // Display message advising the companies must be enabled to use this program.

        MessageBox.Show(StringsCustomerFacing.ApiErrorNoCompaniesEnabled_Message,
          StringsCustomerFacing.MessageBoxCaption_Text,
          MessageBoxButtons.OK,
          MessageBoxIcon.Exclamation);

        return DialogResult.Cancel;
      }

      // Otherwise, find out if only a single company was enabled (because if so, we just want to use it automatically)
      string serverName, companyName;

      // The header is read again here rather than reused from the check above. Both out values are
      // used only when this returns true.
      bool onlyOneCompanyEnabled = S100CSQLSettingsIO.GetHeader().TryGetCompanyInfoIfOnlyOneEnabled(out serverName, out companyName);

      if (onlyOneCompanyEnabled)
      {
        SelectedCompany = companyName;
        SelectedServerName = serverName;
        return DialogResult.OK;
      }

      // Otherwise, show the dialog and let the user make the selection.
      return ShowDialog();
    }

    protected override void OnLoad(EventArgs e)
    {
      // base.OnLoad raises Load, which runs ApiAuthenticationForm_Load and sets _windowsUserName.
      // It must stay first because LoadCompanyList passes that name to ApiManager.
      base.OnLoad(e);

      this.Cursor = Cursors.WaitCursor;

      S100CSQLSettingsHelper.RestoreFormPosition(this);

      LoadServersListBox();

      LoadCompanyList();

      this.Cursor = Cursors.Default;
    }

    private void LoadServersListBox()
    {
      List<string> serverList = RENBERENEnvironment.GetSqlServers(true);
      S100CSQLSettingsDetail defaults = S100CSQLSettingsIO.GetDefaults();

      // A saved server missing from the discovered list is appended to the end, so it can still be
      // selected.
      if (defaults.SelectedServerName.Length
        > 0 && !serverList.Contains(defaults.SelectedServerName))
      {
        // Add the saved server up front, even if it is no longer
        // listed as accessible.
        serverList.Add(defaults.SelectedServerName);
      }
      int indexToSelect = 0;

      foreach (string serverName in serverList)
      {
        int serverIndex = serversComboBox.Items.Add(serverName);

        // The match ignores case, and the item's own spelling is kept. For example, with items "A"
        // and "B" and a saved name "b", index 1 is selected and SelectedServerName becomes "B". If
        // nothing matches, index 0 is used.
        if (0 == string.Compare(
          defaults.SelectedServerName,
          serverName,
          StringComparison.OrdinalIgnoreCase))
        {
          this.SelectedServerName = serverName;
          indexToSelect = serverIndex;
        }
      }

      if (serversComboBox.Items.Count > 0)
        serversComboBox.SelectedIndex = indexToSelect;
    }

    private void LoadCompanyList()
    {
      if (serversComboBox.SelectedItem == null)
        return;

      string serverName = serversComboBox.SelectedItem.ToString();
      List<string> companyNames =
        ApiManager.GetCompanyNamesForServer(serverName, _windowsUserName);

      // The list is cleared and rebuilt on every server change. Only companies that the header
      // marks enabled for this server are kept.
      companyListBox.Items.Clear();

      foreach (string name in companyNames)
      {
        // Only add it to the list if the current company in this list was
        // Specified in the RENBEREN-SQLSettings as enabled.
        if (S100CSQLSettingsIO.GetHeader().IsCompanyEnabled(serverName, name))
        {
          companyListBox.Items.Add(name);
        }
      }

      PopulateDefaults();
    }

    private void PopulateDefaults()
    {
      S100CSQLSettingsDetail defaults = S100CSQLSettingsIO.GetDefaults();

      foreach (object obj in companyListBox.Items)
      {
        // The saved company is restored only when the current server equals the saved server,
        // ignoring case. Otherwise the first company is selected, and an empty list leaves nothing
        // selected.
        if ((0 == string.Compare(
              serversComboBox.SelectedItem.ToString(),
              defaults.SelectedServerName,
              StringComparison.OrdinalIgnoreCase)) &&
            (0 == string.Compare(
              obj.ToString(),
              defaults.SelectedCompany,
              StringComparison.OrdinalIgnoreCase)))
        {
          companyListBox.SelectedItem = obj;
          break;
        }
      }

      if (companyListBox.SelectedItem == null && companyListBox.Items.Count > 0)
      {
        companyListBox.SelectedItem = companyListBox.Items[0];
      }
    }

    private void UpdateDefaults()
    {
      // Writes the chosen server and company into the object returned by GetDefaults.
      S100CSQLSettingsDetail defaults = S100CSQLSettingsIO.GetDefaults();
      defaults.SelectedCompany = this.SelectedCompany;
      defaults.SelectedServerName = this.SelectedServerName;
    }

    private void OkButtonClick(object sender,  EventArgs e)
    {
      if (companyListBox.SelectedItem == null)
      {
        MessageBox.Show(StringsCustomerFacing.ApiAuthenticationFormNoCompanySelected_Message,
          StringsCustomerFacing.MessageBoxCaption_Text,
          MessageBoxButtons.OK,
          MessageBoxIcon.Exclamation);
        return;
      }


       string selectedCompany = companyListBox.SelectedItem.ToString();
       string selectedServer = serversComboBox.SelectedItem.ToString();

      try
      {
        // The Windows user name is validated with an empty password. Any exception is logged and
        // its message shown, and the form stays open.
        ApiManager.ValidateUserNameAndPassword(
          selectedCompany,
          string.IsNullOrEmpty(_windowsUserName) ? string.Empty : _windowsUserName,
          string.Empty,
          selectedServer);
      }
      catch (Exception ex)
      {
        Log.Exception(ex, "", "");

        MessageBox.Show(ex.Message,
          StringsCustomerFacing.MessageBoxCaption_Text,
          MessageBoxButtons.OK,
          MessageBoxIcon.Exclamation);
        return;
      }

      SelectedServerName = selectedServer;
      SelectedCompany = selectedCompany;

      UpdateDefaults();

      // Must be set before Close. Otherwise OnFormClosing cancels the close, because okButton's
      // DialogResult is OK.
      _okToClose = true;

      Close();
    }

    private void CancelButtonClick(object sender, EventArgs e)
    {
      Close();
    }

    protected override void OnFormClosing(FormClosingEventArgs e)
    {
      // Blocks the close that okButton's DialogResult would trigger, so a failed validation keeps
      // the dialog open.
      if (DialogResult != DialogResult.Cancel && !_okToClose)
        e.Cancel = true;

      base.OnFormClosing(e);
    }

    protected override void OnFormClosed(FormClosedEventArgs e)
    {
      base.OnFormClosed(e);

      S100CSQLSettingsHelper.SaveFormPosition(this);
    }

    private void ServersComboBoxSelectedIndexChanged(object sender, EventArgs e)
    {
      LoadCompanyList();
    }

    private void CompanyListBoxDoubleClick(object sender, EventArgs e)
    {
      if (companyListBox.SelectedItems.Count > 0)
      {
        // The result is set to OK first, then the OK logic runs. If validation fails,
        // OnFormClosing still blocks the close.
        this.DialogResult = DialogResult.OK;
        OkButtonClick(this, EventArgs.Empty);
      }
    }

    private void ApiAuthenticationForm_Load(object sender, EventArgs e)
    {
      if (string.IsNullOrEmpty(
        Environment.UserDomainName))
      {
        _windowsUserName = Environment.UserName;
      }
      else
      {
        _windowsUserName = Environment.UserDomainName +
          "\\" + Environment.UserName;
      }
    }

    private void ApiAuthenticationForm_Shown(object sender, EventArgs e)
    {
      this.EnsureVisible();
    }
  }
}
