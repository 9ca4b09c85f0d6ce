/*
 * Runs one entity update on a BackgroundWorker while this dialog shows a progress bar. DoWork runs
 * four steps in order: populate contacts, validate the schema, validate against the company and
 * server, and push to the API. Each step calls ReportProgress, and the handler advances the bar on
 * the UI thread. When the worker completes, the form closes itself. A failure is stored in
 * Exception and sets DialogResult to Abort, and on success EntityID holds the value returned by
 * PushToApi.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Sage.Diagnostics;
using Sage.ExtensionMethods;
using NorveTor.ApiInterface.XmlSerialization.SMBEntities;

namespace NorveTor.ApiInterface.UI
{
  public partial class EntityUpdateProgress : Form
  {
    string _company;
    string _user;
    string _password;
    string _serverName;
    SmbXmlEntityAction _action;
    RENBERENEntity _entity;
    int _entityID;
    Exception _exception;

    public Exception Exception
    {
      get { return _exception; }
      private set { _exception = value; }
    }

    public int EntityID
    {
      get
      {
        return _entityID;
      }
      private set
      {
        _entityID = value;
      }
    }

    public EntityUpdateProgress(
      RENBERENEntity entity, 
      string company,
      string user,
      string password,
      string serverName,
      SmbXmlEntityAction action)
    {
      InitializeComponent();

      _company = company;
      _user = user;
      _password = password;
      _serverName = serverName;
      _action = action;
      _entity = entity;
    }

    protected override void OnLoad(EventArgs e)
    {
      base.OnLoad(e);

      S100CSQLSettingsHelper.RestoreFormPosition(this);

      this.Text = string.Format("Updating {0}...", RENBERENSupportedEntityTypeHelper.GetEntityTypeString(_entity.EntityType));

      // Overrides the designer's maximum of 4. The bar starts at 1 in OnShown, and the four
      // ReportProgress calls take it from 1 to 5.
      updateProgress.Maximum = 5;
    }

    protected override void OnShown(EventArgs e)
    {
      base.OnShown(e);

      updateProgress.Value = 1;
      this.Invalidate();
      
      // The worker is started only after the form is visible.
      backgroundWorker.RunWorkerAsync();
    }

    protected override void OnFormClosed(FormClosedEventArgs e)
    {
      base.OnFormClosed(e);
      S100CSQLSettingsHelper.SaveFormPosition(this);
    }

    protected override void OnFormClosing(FormClosingEventArgs e)
    {
      base.OnFormClosing(e);

      if (backgroundWorker.IsBusy)
      {
        // Any close, including the user's, is refused while the worker runs. RunWorkerCompleted's
        // Close succeeds because by then the worker is no longer busy.
        e.Cancel = true;
      }
    }

    public void IncrementProgress()
    {
      // Caps the bar at Maximum, so any extra report is ignored.
      if (updateProgress.Value < updateProgress.Maximum)
      {
        updateProgress.Value++;
      }

      this.Invalidate();
    }

    private void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
    {
      try
      {
        _entity.PopulateContacts(_action);

        // The percentage is ignored, and each report advances the bar by one step.
        backgroundWorker.ReportProgress(0);

        _entity.ValidateSchema();

        backgroundWorker.ReportProgress(0);

        _entity.Validate(_company, _user, _password, _serverName);

        backgroundWorker.ReportProgress(0);

        this.EntityID = _entity.PushToApi(_serverName, _action, _company, _user, _password);

        backgroundWorker.ReportProgress(0);

        // Reached only if every step succeeded.
        _entity.LastUpdatedCompany = _company;
      }
      catch (Exception ex)
      {
        Log.Exception(ex, "", "");

        this.Exception = ex;

        this.DialogResult = DialogResult.Abort;
      }
    }

    private void backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
      this.Close();
    }

    private void backgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
    {
      IncrementProgress();
    }

    private void EntityUpdateProgress_Shown(object sender, EventArgs e)
    {
      this.EnsureVisible();
    }
  }
}
