/*
 * Edits the over budget setting for one transaction type, or for one vendor, in a shared dialog.
 * Callers set _transactionType and _isVendorSpecificOverPOSetting on DefInstance before showing
 * it; these fields outlive each use. Load reads either the vendor's tab-separated string or the
 * company setting, fills the radio buttons and boxes, and stores a snapshot from CurrentValues. OK
 * checks the values, compares them with the snapshot, and writes only when something changed. The
 * vendor string goes back into JobWarnings.VendorOverPOSetting; the company setting is written to
 * mscdta in a committed transaction.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using NorveTor.SQL;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.Messaging;
using ZalriRix.StringUtilities;

namespace ZalriRix.MasterBuilder.Forms.Common
{
	/// <summary>
	/// The over budget warning of one kind of transaction: which message is shown (none, warning,
	/// error) and how far over the budget a transaction may go first (no tolerance, a flat
	/// amount, a percent, or a percent up to an amount). The company setting is the one
	/// JobWarnings.GetOverBudgetSetting reads (mscdta, "message,tolerance,amount,percent,not to
	/// exceed" under the transaction type's name). For a vendor's own setting
	/// (_isVendorSpecificOverPOSetting) the values come and go in JobWarnings.VendorOverPOSetting
	/// as the vendor's boxes hold them (pomesg, toltyp, tolamt, tolprc, tolexc, each followed by a
	/// tab; toltyp is the tolerance type plus one), and the vendor window saves them.
	/// </summary>
	internal class OverBudgetWarningSettings : VbxForm
	{
		private static OverBudgetWarningSettings m_vb6FormDefInstance;
		private static bool m_InitializingDefInstance;

		/// <summary>
		/// The one shared window, made again once the old one is disposed.
		/// </summary>
		public static OverBudgetWarningSettings DefInstance
		{
			get
			{
				if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
				{
					m_InitializingDefInstance = true;
					m_vb6FormDefInstance = new OverBudgetWarningSettings();
					m_InitializingDefInstance = false;
					m_vb6FormDefInstance.mHasDefInstance = true;
				}
				return m_vb6FormDefInstance;
			}
			set
			{
				m_vb6FormDefInstance = value;
			}
		}

		public static bool HasInstance()
		{
			return m_vb6FormDefInstance != null && m_vb6FormDefInstance.HasDefInstance;
		}

		/// <summary>
		/// Picks the company setting to read in Load and the SettingKey to write on OK; it is not
		/// used for vendor settings.
		/// </summary>
		public JobWarnings.TransactionType _transactionType = JobWarnings.TransactionType.Undefined;

		public bool _isVendorSpecificOverPOSetting;

		/// <summary>
		/// Snapshot from CurrentValues taken at the end of Load; OK compares against it to decide
		/// whether to write.
		/// </summary>
		private string _loaded = string.Empty;

		private GroupBox grpMessage;
		private RadioButton optNoMessage;
		private RadioButton optWarning;
		private RadioButton optError;
		private GroupBox grpTolerance;
		private RadioButton optNoTolerance;
		private RadioButton optAmount;
		private RadioButton optPercent;
		private RadioButton optPercentNotToExceed;
		private Label lblAmount;
		private VbxTextBox txtAmount;
		private Label lblPercent;
		private VbxTextBox txtPercent;
		private Label lblNotToExceed;
		private VbxTextBox txtNotToExceed;
		private Button btnOK;
		private Button btnCancel;

		public OverBudgetWarningSettings()
		{
			if (m_vb6FormDefInstance == null && m_InitializingDefInstance)
			{
				m_vb6FormDefInstance = this;
			}
			this.InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.grpMessage = new GroupBox();
			this.optNoMessage = new RadioButton();
			this.optWarning = new RadioButton();
			this.optError = new RadioButton();
			this.grpTolerance = new GroupBox();
			this.optNoTolerance = new RadioButton();
			this.optAmount = new RadioButton();
			this.optPercent = new RadioButton();
			this.optPercentNotToExceed = new RadioButton();
			this.lblAmount = new Label();
			this.txtAmount = new VbxTextBox();
			this.lblPercent = new Label();
			this.txtPercent = new VbxTextBox();
			this.lblNotToExceed = new Label();
			this.txtNotToExceed = new VbxTextBox();
			this.btnOK = new Button();
			this.btnCancel = new Button();
			this.SuspendLayout();

			this.grpMessage.Location = new Point(8, 8);
			this.grpMessage.Size = new Size(304, 96);
			this.grpMessage.Text = "When over budget";
			this.optNoMessage.Location = new Point(12, 20);
			this.optNoMessage.Size = new Size(280, 20);
			this.optNoMessage.Text = "Show no message";
			this.optWarning.Location = new Point(12, 44);
			this.optWarning.Size = new Size(280, 20);
			this.optWarning.Text = "Show a warning (the entry can be saved)";
			this.optError.Location = new Point(12, 68);
			this.optError.Size = new Size(280, 20);
			this.optError.Text = "Show an error (the entry cannot be saved)";
			this.grpMessage.Controls.Add(this.optNoMessage);
			this.grpMessage.Controls.Add(this.optWarning);
			this.grpMessage.Controls.Add(this.optError);

			this.grpTolerance.Location = new Point(8, 110);
			this.grpTolerance.Size = new Size(304, 196);
			this.grpTolerance.Text = "Tolerance over the budget";
			this.optNoTolerance.Location = new Point(12, 20);
			this.optNoTolerance.Size = new Size(280, 20);
			this.optNoTolerance.Text = "No tolerance";
			this.optAmount.Location = new Point(12, 44);
			this.optAmount.Size = new Size(280, 20);
			this.optAmount.Text = "Flat amount";
			this.optPercent.Location = new Point(12, 68);
			this.optPercent.Size = new Size(280, 20);
			this.optPercent.Text = "Percent";
			this.optPercentNotToExceed.Location = new Point(12, 92);
			this.optPercentNotToExceed.Size = new Size(280, 20);
			this.optPercentNotToExceed.Text = "Percent, not to exceed an amount";
			this.lblAmount.Location = new Point(12, 123);
			this.lblAmount.Size = new Size(150, 17);
			this.lblAmount.Text = "Amount";
			this.txtAmount.Location = new Point(168, 120);
			this.txtAmount.Size = new Size(120, 20);
			this.txtAmount.TextAlign = HorizontalAlignment.Right;
			this.lblPercent.Location = new Point(12, 147);
			this.lblPercent.Size = new Size(150, 17);
			this.lblPercent.Text = "Percent";
			this.txtPercent.Location = new Point(168, 144);
			this.txtPercent.Size = new Size(120, 20);
			this.txtPercent.TextAlign = HorizontalAlignment.Right;
			this.lblNotToExceed.Location = new Point(12, 171);
			this.lblNotToExceed.Size = new Size(150, 17);
			this.lblNotToExceed.Text = "Not to exceed";
			this.txtNotToExceed.Location = new Point(168, 168);
			this.txtNotToExceed.Size = new Size(120, 20);
			this.txtNotToExceed.TextAlign = HorizontalAlignment.Right;
			this.grpTolerance.Controls.Add(this.optNoTolerance);
			this.grpTolerance.Controls.Add(this.optAmount);
			this.grpTolerance.Controls.Add(this.optPercent);
			this.grpTolerance.Controls.Add(this.optPercentNotToExceed);
			this.grpTolerance.Controls.Add(this.lblAmount);
			this.grpTolerance.Controls.Add(this.txtAmount);
			this.grpTolerance.Controls.Add(this.lblPercent);
			this.grpTolerance.Controls.Add(this.txtPercent);
			this.grpTolerance.Controls.Add(this.lblNotToExceed);
			this.grpTolerance.Controls.Add(this.txtNotToExceed);
			EventHandler toleranceChanged = new EventHandler(this.Tolerance_CheckedChanged);
			this.optNoTolerance.CheckedChanged += toleranceChanged;
			this.optAmount.CheckedChanged += toleranceChanged;
			this.optPercent.CheckedChanged += toleranceChanged;
			this.optPercentNotToExceed.CheckedChanged += toleranceChanged;

			this.btnOK.Location = new Point(156, 314);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new Size(75, 25);
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new EventHandler(this.btnOK_Click);

			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.Location = new Point(237, 314);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new Size(75, 25);
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;

			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new Size(320, 347);
			this.Controls.Add(this.grpMessage);
			this.Controls.Add(this.grpTolerance);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "OverBudgetWarningSettings";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Over Budget Warning";
			this.Load += new EventHandler(this.OverBudgetWarningSettings_Load);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// The mscdta name of the company setting, as JobWarnings.GetOverBudgetSetting looks it up.
		/// </summary>
		private string SettingKey()
		{
			string key;
			switch (this._transactionType)
			{
				case JobWarnings.TransactionType.PurchaseOrder:
					key = "PURCHASEORDEROVERBUDGETWARNING";
					break;
				case JobWarnings.TransactionType.Subcontract:
					key = "SUBCONTRACTOVERBUDGETWARNING";
					break;
				case JobWarnings.TransactionType.InvoicedPurchaseOrder:
					key = "INVOICEOVERPURCHASEORDER";
					break;
				case JobWarnings.TransactionType.InvoicedSubcontract:
					key = "INVOICEOVERSUBCONTRACT";
					break;
				case JobWarnings.TransactionType.JobCost:
					key = "JOBCOSTOVERBUDGET";
					break;
				default:
					key = string.Empty;
					break;
			}
			// Pads the name to 150 with MBString.Str_Pad_Wrd and upper-cases it, so it matches the
			// stored dtanme.
			return MBString.Str_Pad_Wrd(key, 150, false).ToUpper();
		}

		private void OverBudgetWarningSettings_Load(object sender, EventArgs e)
		{
			FormManager.Frm_Frm_Lod_Lite(this, false);
			JobWarnings.WarningMessageType messageType = JobWarnings.WarningMessageType.NoMessage;
			JobWarnings.WarningToleranceType toleranceType = JobWarnings.WarningToleranceType.NoSelection;
			decimal amount = 0, percent = 0, notToExceed = 0;

			if (this._isVendorSpecificOverPOSetting)
			{
				// Each Str_Nxt_Stx takes the next tab-separated piece off setting. For example,
				// "1\t3\t0\t5\t250\t" gives message 1, tolerance type 3 - 1 = 2, amount 0, percent
				// 5 and not-to-exceed 250.
				string setting = JobWarnings.VendorOverPOSetting;
				messageType = (JobWarnings.WarningMessageType)(int)MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref setting, "\t"));
				toleranceType = (JobWarnings.WarningToleranceType)((int)MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref setting, "\t")) - 1);
				amount = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref setting, "\t"));
				percent = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref setting, "\t"));
				notToExceed = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref setting, "\t"));
			}
			else
			{
				using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
				{
					JobWarnings.GetOverBudgetSetting(connection, this._transactionType, ref messageType, ref toleranceType, ref amount, ref percent, ref notToExceed);
				}
			}

			this.optNoMessage.Checked = messageType == JobWarnings.WarningMessageType.NoMessage;
			this.optWarning.Checked = messageType == JobWarnings.WarningMessageType.Warning;
			this.optError.Checked = messageType == JobWarnings.WarningMessageType.Error;
			// NoSelection is shown as No tolerance, so a setting never saved still has a tolerance
			// button ticked.
			this.optNoTolerance.Checked = toleranceType == JobWarnings.WarningToleranceType.NoTolerance || toleranceType == JobWarnings.WarningToleranceType.NoSelection;
			this.optAmount.Checked = toleranceType == JobWarnings.WarningToleranceType.FlatAmount;
			this.optPercent.Checked = toleranceType == JobWarnings.WarningToleranceType.Percent;
			this.optPercentNotToExceed.Checked = toleranceType == JobWarnings.WarningToleranceType.PercentNotToExceed;
			// Values are shown in the user's culture; CurrentValues and OK read them back with
			// Str_Num_Val.
			this.txtAmount.Text = amount.ToString("0.00", CultureInfo.CurrentCulture);
			this.txtPercent.Text = percent.ToString("0.00", CultureInfo.CurrentCulture);
			this.txtNotToExceed.Text = notToExceed.ToString("0.00", CultureInfo.CurrentCulture);
			// Called directly because CheckedChanged is raised only when a button changes. If no
			// tolerance button ends up ticked, the boxes would otherwise keep their default
			// enabled state.
			this.Tolerance_CheckedChanged(this, EventArgs.Empty);
			this._loaded = this.CurrentValues();
		}

		/// <summary>
		/// Joins the six button states as "True"/"False" text, then the three boxes' values read by
		/// Str_Num_Val, with '|' between. It reads disabled boxes too, so the snapshot follows the
		/// boxes as shown, not the values OK would save.
		/// </summary>
		private string CurrentValues()
		{
			return this.optNoMessage.Checked.ToString() + this.optWarning.Checked + this.optError.Checked +
				this.optNoTolerance.Checked + this.optAmount.Checked + this.optPercent.Checked + this.optPercentNotToExceed.Checked +
				"|" + MBString.Str_Num_Val(this.txtAmount.Text) + "|" + MBString.Str_Num_Val(this.txtPercent.Text) + "|" + MBString.Str_Num_Val(this.txtNotToExceed.Text);
		}

		private void Tolerance_CheckedChanged(object sender, EventArgs e)
		{
			// Each box is enabled only for the tolerance types that use it: Amount for a flat
			// amount, Percent for both percent types, and Not to exceed only for a percent up to
			// an amount.
			this.txtAmount.Enabled = this.optAmount.Checked;
			this.txtPercent.Enabled = this.optPercent.Checked || this.optPercentNotToExceed.Checked;
			this.txtNotToExceed.Enabled = this.optPercentNotToExceed.Checked;
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			// Error wins over Warning; with neither ticked, NoMessage is saved.
			int messageType = (int)(this.optError.Checked ? JobWarnings.WarningMessageType.Error
				: this.optWarning.Checked ? JobWarnings.WarningMessageType.Warning
				: JobWarnings.WarningMessageType.NoMessage);
			int toleranceType = (int)(this.optAmount.Checked ? JobWarnings.WarningToleranceType.FlatAmount
				: this.optPercent.Checked ? JobWarnings.WarningToleranceType.Percent
				: this.optPercentNotToExceed.Checked ? JobWarnings.WarningToleranceType.PercentNotToExceed
				: JobWarnings.WarningToleranceType.NoTolerance);
			// A disabled box is saved as 0. For example, choosing Percent while Amount still shows
			// 100 saves an amount of 0, so unused values are not kept.
			decimal amount = this.txtAmount.Enabled ? MBString.Str_Num_Val(this.txtAmount.Text) : 0;
			decimal percent = this.txtPercent.Enabled ? MBString.Str_Num_Val(this.txtPercent.Text) : 0;
			decimal notToExceed = this.txtNotToExceed.Enabled ? MBString.Str_Num_Val(this.txtNotToExceed.Text) : 0;
			// Returns without closing, so the user can correct the value.
			if (amount < 0 || percent < 0 || notToExceed < 0)
			{
				MBMessageBox.mbMsgBox("The tolerance cannot be negative.");
				return;
			}

			// With no change the window just closes, and nothing is written for either kind of
			// setting.
			if (this.CurrentValues() == this._loaded)
			{
				// Nothing was changed; the setting is left as it was.
			}
			else if (this._isVendorSpecificOverPOSetting)
			{
				// Stores the tolerance type plus one, as Load expects; type 2 with percent 5 gives
				// "1\t3\t0\t5\t0\t" for message 1, including the final tab.
				JobWarnings.VendorOverPOSetting = messageType.ToString() + "\t" + (toleranceType + 1).ToString() + "\t" +
					amount.ToString(CultureInfo.InvariantCulture) + "\t" + percent.ToString(CultureInfo.InvariantCulture) + "\t" +
					notToExceed.ToString(CultureInfo.InvariantCulture) + "\t";
			}
			else
			{
				// Invariant culture keeps the decimal point as '.'; a culture's ',' decimal
				// separator would split one number into two fields of this comma list. An example
				// result is "1,2,0,5,0".
				string setting = messageType.ToString() + "," + toleranceType.ToString() + "," +
					amount.ToString(CultureInfo.InvariantCulture) + "," + percent.ToString(CultureInfo.InvariantCulture) + "," +
					notToExceed.ToString(CultureInfo.InvariantCulture);
				using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
				using (Transaction transaction = connection.BeginTransaction())
				{
					// Passes the setting with table mscdta, column dtalin and SettingKey matched
					// on dtanme; the transaction is committed only after this call returns.
					MiddleMan.IsUpdatedRecord(transaction, "mscdta", "dtalin", setting, this.SettingKey(), "dtanme");
					transaction.Commit();
				}
			}
			this.Close();
		}
	}
}
