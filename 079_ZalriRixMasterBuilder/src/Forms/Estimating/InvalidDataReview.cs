/*
 * Lets the user review template data that failed validation and choose how to resolve each
 * distinct bad value. Load groups the caller's entries by field name plus value, so a value
 * repeated under several keys gets a single TemplateDataRow, and it records in issues every key
 * that value came from. A row's create request opens the matching entry dialog, then rereads the
 * record's description to tell the row whether a record now exists. OK copies each row's choice
 * back onto every grouped entry in the caller's dictionary, and Cancel closes without copying.
 */
#nullable disable
using DBFramework.DBRDefinition;
using PelraRo.Core.OnlineAnalytics.Configuration.InsightMapping;
using ZalriRix.DataAccess;
using ZalriRix.Loggers;
using ZalriRix.MasterBuilder;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.Forms;
using ZalriRix.MasterBuilder.Forms.AP;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.Forms.DataHelper;
using ZalriRix.MasterBuilder.Forms.Inventory;
using ZalriRix.MasterBuilder.Reporting;
using ZalriRix.MasterBuilder.UIManagement;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Resources;
using System.Text;
using System.Windows.Forms;

#nullable disable
namespace ZalriRix.MasterBuilder.Forms.Estimating;

public class InvalidDataReview : VbxForm
{
  /// <summary>
  /// This is the same dictionary object the caller passed in, so RebuildBadData changes the
  /// caller's InvalidData entries in place.
  /// </summary>
  private SortedDictionary<Tuple<Decimal, Decimal, Decimal>, List<InvalidData>> badData;
  /// <summary>
  /// Maps each FieldName + FieldVal text to the badData keys it appears under. A key is listed
  /// twice if the same value occurs twice in one entry list.
  /// </summary>
  private Dictionary<string, List<Tuple<Decimal, Decimal, Decimal>>> issues = new Dictionary<string, List<Tuple<Decimal, Decimal, Decimal>>>();
  private IContainer components;
  private DoubleBufferPanel pnlRows;
  public Label lblMessage;
  public Label Label3;
  private Panel pnlButtons;
  private Button btnCancel;
  private Button btnOK;
  private Button btnDetails;

  public InvalidDataReview(
    ref SortedDictionary<Tuple<Decimal, Decimal, Decimal>, List<InvalidData>> invalidData)
  {
    this.InitializeComponent();
    this.badData = invalidData;
  }

  private void InvalidDataReview_Load(object sender, EventArgs e)
  {
    FormManager.Frm_Frm_Lod_Lite(this, true, false);
    // Places OK just left of Cancel with a DPI-scaled gap; for example, Cancel at 555, OK 80 wide
    // and dpiFactor 1.0 give 555 - 80 - 4 = 471.
    this.btnOK.Left = this.btnCancel.Left - this.btnOK.Width - (int) (4.0 * GlobalConstants.dpiFactor);
    foreach (KeyValuePair<Tuple<Decimal, Decimal, Decimal>, List<InvalidData>> keyValuePair in this.badData)
    {
      foreach (InvalidData badData in keyValuePair.Value)
      {
        // For example, FieldName "vndnum" with FieldVal "12" gives the key "vndnum12". Later
        // entries with that key only add their badData key to issues and create no new row.
        string key = badData.FieldName + badData.FieldVal;
        bool flag = false;
        if (!this.issues.ContainsKey(key))
        {
          this.issues.Add(key, new List<Tuple<Decimal, Decimal, Decimal>>());
          flag = true;
        }
        this.issues[key].Add(keyValuePair.Key);
        if (flag)
        {
          TemplateDataRow templateDataRow = new TemplateDataRow(badData);
          templateDataRow.Dock = DockStyle.Top;
          templateDataRow.OnCreateNewRecord += new TemplateDataRow.CreateNewRecordEventHandler(this.OnCreateNewRecord);
          this.pnlRows.Controls.Add(templateDataRow);
        }
      }
    }
    foreach (Control control1 in this.pnlRows.Controls)
    {
      if (control1 is TemplateDataRow)
      {
        foreach (Control control2 in this.Controls)
          control1.TabIndex += control1.Top;
      }
    }
    FormManager.Frm_Set_MinimumFormSize(this);
  }

  private void OnCreateNewRecord(TemplateDataRow datarow)
  {
    InvalidData badData1 = datarow.GetBadData();
    // Assemblies, vendors and parts have their own entry dialogs that report a resolution, while
    // any other table opens the generic table form.
    switch (badData1.Table)
    {
      case "assemb":
        this.CreateNewAssembly(datarow, ref badData1);
        break;
      case "actpay":
        this.CreateNewVendor(datarow, ref badData1);
        break;
      case "prtnum":
        this.CreateNewPart(datarow, ref badData1);
        break;
      default:
        this.CreateNewGridTypeRecord(datarow, badData1);
        break;
    }
    // The description is reread whatever the dialog did, and a non-empty result is taken to mean a
    // record for FieldVal now exists.
    using (NorveTor.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
      badData1.SetNewDescription(DBFunctions.Dbs_Red_Dsc(connection, badData1.Table, badData1.FieldVal));
    if (!string.IsNullOrEmpty(badData1.Description))
      datarow.SetNewRecord(badData1.Description);
    else
      datarow.NoRecordCreated();
  }

  private void CreateNewPart(TemplateDataRow datarow, ref InvalidData badData)
  {
    using (Frm9_2 frm9_2 = new Frm9_2())
    {
      GlobalConstants.DlgDrl = "-9.5";
      frm9_2.SetInvalidData(badData);
      int num = (int) frm9_2.ShowDialog();
      badData.Resolution = frm9_2.GetResolution();
    }
  }

  private void CreateNewAssembly(TemplateDataRow datarow, ref InvalidData badData)
  {
    using (Frm9_3 frm9_3 = new Frm9_3())
    {
      GlobalConstants.DlgDrl = "-9.5";
      frm9_3.SetInvalidData(badData);
      int num = (int) frm9_3.ShowDialog();
      badData.Resolution = frm9_3.GetResolution();
    }
  }

  private void CreateNewVendor(TemplateDataRow datarow, ref InvalidData badData)
  {
    using (Frm4_4 frm4_4 = new Frm4_4())
    {
      GlobalConstants.DlgDrl = "-9.5";
      frm4_4.SetInvalidData(badData);
      int num = (int) frm4_4.ShowDialog();
      badData.Resolution = frm4_4.GetResolution();
    }
  }

  private void CreateNewGridTypeRecord(TemplateDataRow datarow, InvalidData badData)
  {
    // The field value follows the same prefix the dedicated dialogs get, after a brace, so the
    // table form receives it.
    GlobalConstants.DlgDrl = "-9.5{" + badData.FieldVal;
    FormManager.Frm_Shw_Tbl(badData.Table);
  }

  private void InvalidDataReview_FormClosing(
    object sender,
    FormClosingEventArgs e)
  {
    // Every row is flagged with killLostFocus before the form closes, whichever button closed it.
    foreach (Control control in this.pnlRows.Controls)
    {
      if (control is TemplateDataRow)
      {
        TemplateDataRow templateDataRow = (TemplateDataRow) control;
        templateDataRow.killLostFocus = true;
      }
    }
  }

  private void btnOK_Click(object sender, EventArgs e)
  {
    this.RebuildBadData();
    this.DialogResult = DialogResult.OK;
    this.Close();
  }

  private void RebuildBadData()
  {
    foreach (Control control1 in this.pnlRows.Controls)
    {
      TemplateDataRow templateDataRow = (TemplateDataRow) control1;
      string key = templateDataRow.Key;
      InvalidData badData = templateDataRow.GetBadData();
      // A row left at Ignore changes nothing, so its entries keep their existing resolution and
      // replacement.
      if (badData.Resolution != InvDataResoltuion.Ignore)
      {
        foreach (Tuple<Decimal, Decimal, Decimal> key1 in this.issues[key])
        {
          foreach (InvalidData invalidData in this.badData[key1])
          {
            // Only entries that produce the same key take the row's choice, and other bad fields
            // under that badData key are left alone.
            if (invalidData.FieldName + invalidData.FieldVal != key)
              continue;
            invalidData.Resolution = badData.Resolution;
            invalidData.Replacement = badData.Replacement;
          }
        }
      }
    }
  }

  private void btnCancel_Click(object sender, EventArgs e)
  {
    // Setting DialogResult closes the modal form without RebuildBadData, so the caller's entries
    // stay as they were.
    this.DialogResult = DialogResult.Cancel;
  }

  private void btnDetails_Click(object sender, EventArgs e)
  {
    StringBuilder stringBuilder = new StringBuilder();
    foreach (KeyValuePair<Tuple<Decimal, Decimal, Decimal>, List<InvalidData>> keyValuePair in this.badData)
    {
      foreach (InvalidData badData in keyValuePair.Value)
      {
        // Each entry becomes one line. The three key parts are tab-separated and fill the Bid
        // Item, Phase and Row# columns of the details grid, and FieldDesc, FieldVal and ErrorMsg
        // are joined without a separator into the fourth column.
        stringBuilder.Append((object) keyValuePair.Key.Item1).Append("\t").Append((object) keyValuePair.Key.Item2).Append("\t").Append((object) keyValuePair.Key.Item3).Append("\t");
        stringBuilder.Append(badData.FieldDesc + badData.FieldVal + badData.ErrorMsg).Append("\r");
      }
    }
    using (InvalidDataDetails invalidDataDetails = new InvalidDataDetails(stringBuilder.ToString()))
    {
      int num = (int) invalidDataDetails.ShowDialog();
    }
  }

  protected override void Dispose(bool disposing)
  {
    if (disposing && this.components != null)
      this.components.Dispose();
    base.Dispose(disposing);
  }

  private void InitializeComponent()
  {
    this.components = new System.ComponentModel.Container();
    this.lblMessage = new Label();
    this.Label3 = new Label();
    this.pnlButtons = new Panel();
    this.btnDetails = new Button();
    this.btnCancel = new Button();
    this.btnOK = new Button();
    this.pnlRows = new DoubleBufferPanel(this.components);
    this.pnlButtons.SuspendLayout();
    this.SuspendLayout();
    this.lblMessage.BackColor = Color.LemonChiffon;
    this.lblMessage.BorderStyle = BorderStyle.FixedSingle;
    this.lblMessage.Cursor = Cursors.Default;
    this.lblMessage.Dock = DockStyle.Top;
    this.lblMessage.Font = new Font("Segoe UI", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
    this.lblMessage.ForeColor = Color.Black;
    this.lblMessage.Location = new Point(0, 0);
    this.lblMessage.Name = "lblMessage";
    this.lblMessage.Padding = new Padding(18, 12, 18, 18);
    this.lblMessage.RightToLeft = RightToLeft.No;
    this.lblMessage.Size = new Size(658, 60);
    this.lblMessage.TabIndex = 12;
    this.lblMessage.Text = "The template contains records that do not exist in your database or fields with invalid values.";
    this.Label3.AutoSize = true;
    this.Label3.BackColor = Color.LemonChiffon;
    this.Label3.Cursor = Cursors.Default;
    this.Label3.Font = new Font("Segoe UI", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
    this.Label3.ForeColor = Color.Black;
    this.Label3.Location = new Point(20, 30);
    this.Label3.Name = "Label3";
    this.Label3.RightToLeft = RightToLeft.No;
    this.Label3.Size = new Size(551, 17);
    this.Label3.TabIndex = 13;
    this.Label3.Text = "The invalid data needs to be replaced or removed before the template can be assigned to a job.";
    this.pnlButtons.Controls.Add(btnDetails);
    this.pnlButtons.Controls.Add(btnCancel);
    this.pnlButtons.Controls.Add(btnOK);
    this.pnlButtons.Dock = DockStyle.Bottom;
    this.pnlButtons.Location = new Point(0, 312);
    this.pnlButtons.Name = "pnlButtons";
    this.pnlButtons.Size = new Size(658, 60);
    this.pnlButtons.TabIndex = 1;
    this.btnDetails.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
    this.btnDetails.Location = new Point(20, 16 /*0x10*/);
    this.btnDetails.Name = "btnDetails";
    this.btnDetails.Size = new Size(90, 25);
    this.btnDetails.TabIndex = 0;
    this.btnDetails.Text = "View Details";
    this.btnDetails.UseVisualStyleBackColor = true;
    this.btnDetails.Click += new EventHandler(this.btnDetails_Click);
    this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
    this.btnCancel.DialogResult = DialogResult.Cancel;
    this.btnCancel.Location = new Point(555, 16 /*0x10*/);
    this.btnCancel.Name = "btnCancel";
    this.btnCancel.Size = new Size(80 /*0x50*/, 25);
    this.btnCancel.TabIndex = 2;
    this.btnCancel.Text = "Cancel";
    this.btnCancel.UseVisualStyleBackColor = true;
    this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
    this.btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
    this.btnOK.Location = new Point(472, 16 /*0x10*/);
    this.btnOK.Name = "btnOK";
    this.btnOK.Size = new Size(80 /*0x50*/, 25);
    this.btnOK.TabIndex = 1;
    this.btnOK.Text = "OK";
    this.btnOK.UseVisualStyleBackColor = true;
    this.btnOK.Click += new EventHandler(this.btnOK_Click);
    this.pnlRows.AutoScroll = true;
    this.pnlRows.Dock = DockStyle.Fill;
    this.pnlRows.Location = new Point(0, 60);
    this.pnlRows.Name = "pnlRows";
    this.pnlRows.Size = new Size(658, 252);
    this.pnlRows.TabIndex = 0;
    this.AutoScaleMode = AutoScaleMode.None;
    this.ClientSize = new Size(658, 372);
    this.Controls.Add(pnlRows);
    this.Controls.Add(pnlButtons);
    this.Controls.Add(Label3);
    this.Controls.Add(lblMessage);
    this.Font = new Font("Segoe UI", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
    this.Icon = Properties.Resources.ProductIcon;
    this.MaximizeBox = false;
    this.MinimizeBox = false;
    this.MinimumSize = new Size(596, 300);
    this.Name = nameof (InvalidDataReview);
    this.SizeGripStyle = SizeGripStyle.Hide;
    this.Text = "Invalid Data Review";
    this.FormClosing += new FormClosingEventHandler(this.InvalidDataReview_FormClosing);
    this.Load += new EventHandler(this.InvalidDataReview_Load);
    this.pnlButtons.ResumeLayout(false);
    this.ResumeLayout(false);
    this.PerformLayout();
  }
}
