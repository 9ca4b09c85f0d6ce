/*
 * Runs a step-by-step dialog over the records in the shared ContactManager lists where some
 * property holds several tab-separated candidate values, showing one record per step. On load it
 * counts the records that need a choice and shows the first one. For each of eight properties, a
 * value containing a tab gets a drop-down of candidates and an update check box, while a single
 * value is shown read-only with its check box hidden and ticked. Picking a candidate copies it
 * into the paired text box and re-checks whether Next may be enabled. Next writes the text boxes
 * and check boxes back into ContactManager at the current index and moves on, Skip only sets
 * SkipSync, and Cancel sets CancelSync after confirmation; the form closes after the last step.
 */
using ZalriRix.DataAccess;
using ZalriRix.HelpViewer;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Common;
using ZalriRix.MasterBuilder.Common.DebuggingManagement;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.Forms.Utilities;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.Messaging;
using ZalriRix.StringUtilities;
using ZalriRix.TBAI;
using ZalriRix.TBAIHelper;
using ZalriRix.TBAIHelper.Forms.FormManagement;
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace ZalriRix.MasterBuilder.Forms.Utilities
{
	internal class OutlookContactProperties : ZalriRix.MasterBuilder.CodePort.Controls.VbxForm
	{
		/// <summary>
		/// Lazily creates the shared instance, and creates a fresh one when the previous one was
		/// disposed. m_InitializingDefInstance is raised around the constructor call so the
		/// constructor registers the new object itself. The setter replaces the instance without
		/// any check.
		/// </summary>
		public static OutlookContactProperties DefInstance
		{
			get
			{
				if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
				{
					m_InitializingDefInstance = true;
					m_vb6FormDefInstance = new OutlookContactProperties();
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

		/// <summary>
		/// Warning shown when an update box is ticked. The Load handler appends one more sentence
		/// to it when Frm7_4 reports more than one company checked.
		/// </summary>
		private string _warningMessage = "Checking this box will update the " + AppInit.GateKeeper.FullProdName + " contact records for jobs, vendors and clients" + " when saving on screen 7-4.";
		/// <summary>
		/// Prefix of the per-user settings key read in DontShowWarningMessage; it is also passed to
		/// DontShowAgainMessage together with the message text.
		/// </summary>
		private string _warningMessageField = "M7M8ShwMsg";
		/// <summary>
		/// Caption captured in Load before anything else changes Text; the Shown handler builds the
		/// window title from it.
		/// </summary>
		private string formBasicCaption = string.Empty;

		/// <summary>
		/// Number of records with at least one conflicted property, counted once in Load.
		/// </summary>
		int _conflictsToResolve;
		/// <summary>
		/// Position of the current step as shown to the user, starting at 1. When it equals
		/// _conflictsToResolve, Next reads "Finish" and the next press closes the form.
		/// </summary>
		int _conflictCounter;
		/// <summary>
		/// Index of the record being shown in every ContactManager list; the same index is used to
		/// write the results back.
		/// </summary>
		int _currentConflict;
		/// <summary>
		/// Cached copy of the stored setting, read in Load and read again after the warning form is
		/// shown.
		/// </summary>
		bool _dontShowWarningMessage;

		/// <summary>
		/// Shared ContactManager instance: this form reads candidates from its lists and writes
		/// choices into them, so its state outlives this form.
		/// </summary>
		private ContactManager contactManager = ContactManager.DefInstance;

		#region Upgrade Support
		/// <summary>
		/// Require instance references to ensure continued working of VB6 code
		/// <summary>
		private static OutlookContactProperties m_vb6FormDefInstance;
		private static bool m_InitializingDefInstance;
		#endregion Upgrade Support

		private System.ComponentModel.IContainer components; //Required by the Windows Form Designer

		public ToolTip ToolTip1;
		public VbxCheckBox[] Check1 = new VbxCheckBox[8];
		/// <summary>
		/// Filled by InitializeCommand1 with Next at slot 0 and Cancel at slot 1.
		/// </summary>
		public System.Windows.Forms.Button[] Command1 = new System.Windows.Forms.Button[2];
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnNext;
		/// <summary>
		/// Only slots 0, 1, 3 and 5 are filled by InitializeLabel1; the other slots stay null.
		/// </summary>
		public System.Windows.Forms.Label[] Label1 = new System.Windows.Forms.Label[7];
		private System.Windows.Forms.Label lblBusinessPhone;
		private System.Windows.Forms.Label lblOtherBusinessPhone;
		private System.Windows.Forms.Label lblJobTitle;
		private System.Windows.Forms.Label lblFullName;
		public VbxComboBox cmbFullName;
		private System.Windows.Forms.Label lblBusinessFax;
		private System.Windows.Forms.Label lblMobile;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label lblEmail;
		public System.Windows.Forms.RadioButton[] Option1 = new System.Windows.Forms.RadioButton[3];
		public VbxTextBox[] Text1 = new VbxTextBox[6];
		private VbxTextBox txtFullName;
		private VbxTextBox txtJobTitle;
		public VbxComboBox cmbJobTitle;
		private VbxTextBox txtEmail;
		public VbxComboBox cmbEmail;
		public VbxComboBox cmbOtherBusiness;
		private VbxTextBox txtOtherBusiness;
		public VbxComboBox cmbBusinessPhone;
		private VbxTextBox txtBusinessPhone;
		private VbxTextBox txtBusinessFax;
		private VbxTextBox txtMobile;
		public VbxComboBox cmbBusinessFax;
		public VbxComboBox cmbMobile;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label lblConflictCounter;
		public System.Windows.Forms.Label label3;
		private VbxTextBox txtExstension;
		private System.Windows.Forms.Label lblExstension;
		public VbxComboBox cmbExstension;
		private VbxCheckBox chkUpdateFullName;
		private VbxCheckBox chkUpdateJobTitle;
		private VbxCheckBox chkUpdateEmail;
		private VbxCheckBox chkUpdateCell;
		private VbxCheckBox chkUpdateFax;
		private VbxCheckBox chkUpdateOtherPhone;
		private VbxCheckBox chkUpdateExtension;
		private VbxCheckBox chkUpdatePhone;
		private Button btnSkip;
		private Label label2;
		private LinkLabel lnkHelp;
		#region Upgrade Support

		/// <summary>
		/// Registers this object as the default instance only when none exists yet, either because
		/// DefInstance is constructing it or because this type declares the assembly's entry point.
		/// Any exception from that reflection check is logged and construction goes on. The array
		/// set-up calls must follow InitializeComponent, since they copy control references that it
		/// creates.
		/// </summary>
		public OutlookContactProperties()
		{

			if (m_vb6FormDefInstance == null)
			{
				if (m_InitializingDefInstance)
				{
					m_vb6FormDefInstance = this;
				}
				else
				{
					try
					{
						//For the start-up form, the first instance created is the default instance.
						if (System.Reflection.Assembly.GetExecutingAssembly().EntryPoint.DeclaringType == this.GetType())
						{
							m_vb6FormDefInstance = this;
						}
					}
					catch (Exception ex)
					{
						Sage.Diagnostics.Log.Exception(ex, "", "");
					}
				}
			}

			//This call is required by the Windows Form Designer.
			InitializeComponent();
			//Adding code to each arrays
			InitializeLabel1();
			//Adding code to each arrays
			InitializeCommand1();
		}
		#endregion

		[System.Diagnostics.DebuggerNonUserCode()]
		protected override void Dispose(bool Disposing)
		{
			if (Disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(Disposing);
		}

		/// <summary>
		/// Captures the caption first, then runs the shared form load routine. The count must be
		/// set before DisplayConflictCounter compares it with _conflictCounter. Example: with
		/// records 2, 5 and 9 conflicted, the count is 3, the current index is 2 and the label
		/// reads "Conflict 1 of 3".
		/// </summary>
		private void OutlookContactProperties_Load(Object eventSender, System.EventArgs eventArgs)
		{

			formBasicCaption = Text;
			FormManager.Frm_Frm_Lod_Lite(this, false, false);

			lblConflictCounter.Font = new Font(Font.FontFamily, Font.Size, FontStyle.Bold);

			_dontShowWarningMessage = DontShowWarningMessage();

			int companiesChecked = Frm7_4.DefInstance._CompaniesChecked;

			if (companiesChecked > 1)
				_warningMessage += " This update can affect contact records for multiple companies.";

			_conflictCounter = 1;
			_conflictsToResolve = GetNumberConflictsToResolve();
			_currentConflict = GetFirstConflictToResolve();
			DisplayCurrentContact(_currentConflict);
			DisplayConflictCounter();
		}

		/// <summary>
		/// Builds the key from _warningMessageField plus the current user, runs it through
		/// Str_Pad_Wrd with 15, upper-cases it, and passes it with the table and column names to
		/// MiddleMan.GetField. Only the exact string "True" yields true; any other value, including
		/// an empty one, means the warning is still shown. The connection is disposed when the
		/// lookup ends.
		/// </summary>
		private bool DontShowWarningMessage()
		{
			using (var _conn = DatabaseConnection.singleton.Database.CreateConnection())
			{
				string field = _warningMessageField;

				// the following line is needed to meet the vb6 code path
				field = field + ZalriRix.MasterBuilder.GlobalConstants.CurUsr;

				// finish making the key
				field = MBString.Str_Pad_Wrd(field, 15, false).ToUpper();

				string _dontShowWarningMessage = ZalriRix.DataAccess.MiddleMan.GetField(_conn, "MscTbl", "DtaLin", field, "dtanme");

				if (_dontShowWarningMessage == "True")
				{
					return true;
				}

				return false;
			}
		}

		/// <summary>
		/// Shows "Conflict n of m". On the last step Next is relabelled "Finish".
		/// </summary>
		private void DisplayConflictCounter()
		{
			lblConflictCounter.Text = "Conflict " + _conflictCounter.ToString() + " of " + _conflictsToResolve.ToString();

			if (_conflictCounter == _conflictsToResolve)
			{
				btnNext.Text = "Finish";
			}
		}

		/// <summary>
		/// For each of the eight properties, a tab in the stored value means there are several
		/// candidates: the drop-down is filled and shown, with its check box cleared. Otherwise the
		/// single value goes into the read-only text box and the check box is hidden but ticked, so
		/// btnNext_Click stores true in the matching Update list.
		/// </summary>
		private void DisplayCurrentContact(int contactKey)
		{
			if (contactManager.FullNameSync[contactKey].Contains("\t"))
			{
				PopulateResolutionCombo(cmbFullName, contactManager.FullNameSync[contactKey]);
				ShowPropertyNeedingConflictResolved(lblFullName, txtFullName, cmbFullName, chkUpdateFullName);
			}
			else
			{
				ShowPropertyAsResolved(contactManager.FullNameSync[contactKey], lblFullName, txtFullName, cmbFullName, chkUpdateFullName);
			}

			if (contactManager.JobTitleSync[contactKey].Contains("\t"))
			{
				PopulateResolutionCombo(cmbJobTitle, contactManager.JobTitleSync[contactKey]);
				ShowPropertyNeedingConflictResolved(lblJobTitle, txtJobTitle, cmbJobTitle, chkUpdateJobTitle);
			}
			else
			{
				ShowPropertyAsResolved(contactManager.JobTitleSync[contactKey], lblJobTitle, txtJobTitle, cmbJobTitle, chkUpdateJobTitle);
			}

			if (contactManager.EmailSync[contactKey].Contains("\t"))
			{
				PopulateResolutionCombo(cmbEmail, contactManager.EmailSync[contactKey]);
				ShowPropertyNeedingConflictResolved(lblEmail, txtEmail, cmbEmail, chkUpdateEmail);
			}
			else
			{
				ShowPropertyAsResolved(contactManager.EmailSync[contactKey], lblEmail, txtEmail, cmbEmail, chkUpdateEmail);
			}

			if (contactManager.PhoneSync[contactKey].Contains("\t"))
			{
				PopulateResolutionCombo(cmbBusinessPhone, contactManager.PhoneSync[contactKey]);
				ShowPropertyNeedingConflictResolved(lblBusinessPhone, txtBusinessPhone, cmbBusinessPhone, chkUpdatePhone);
			}
			else
			{
				ShowPropertyAsResolved(contactManager.PhoneSync[contactKey], lblBusinessPhone, txtBusinessPhone, cmbBusinessPhone, chkUpdatePhone);
			}

			if (contactManager.PhoneExtSync[contactKey].Contains("\t"))
			{
				PopulateResolutionCombo(cmbExstension, contactManager.PhoneExtSync[contactKey]);
				ShowPropertyNeedingConflictResolved(lblExstension, txtExstension, cmbExstension, chkUpdateExtension);
			}
			else
			{
				ShowPropertyAsResolved(contactManager.PhoneExtSync[contactKey], lblExstension, txtExstension, cmbExstension, chkUpdateExtension);
			}

			if (contactManager.OtherSync[contactKey].Contains("\t"))
			{
				PopulateResolutionCombo(cmbOtherBusiness, contactManager.OtherSync[contactKey]);
				ShowPropertyNeedingConflictResolved(lblOtherBusinessPhone, txtOtherBusiness, cmbOtherBusiness, chkUpdateOtherPhone);
			}
			else
			{
				ShowPropertyAsResolved(contactManager.OtherSync[contactKey], lblOtherBusinessPhone, txtOtherBusiness, cmbOtherBusiness, chkUpdateOtherPhone);
			}

			if (contactManager.FaxSync[contactKey].Contains("\t"))
			{
				PopulateResolutionCombo(cmbBusinessFax, contactManager.FaxSync[contactKey]);
				ShowPropertyNeedingConflictResolved(lblBusinessFax, txtBusinessFax, cmbBusinessFax, chkUpdateFax);
			}
			else
			{
				ShowPropertyAsResolved(contactManager.FaxSync[contactKey], lblBusinessFax, txtBusinessFax, cmbBusinessFax, chkUpdateFax);
			}

			if (contactManager.MobileSync[contactKey].Contains("\t"))
			{
				PopulateResolutionCombo(cmbMobile, contactManager.MobileSync[contactKey]);
				ShowPropertyNeedingConflictResolved(lblMobile, txtMobile, cmbMobile, chkUpdateCell);
			}
			else
			{
				ShowPropertyAsResolved(contactManager.MobileSync[contactKey], lblMobile, txtMobile, cmbMobile, chkUpdateCell);
			}

			// force user to select value for conflicts
			btnNext.Enabled = false;
		}

		/// <summary>
		/// Splits the tab-separated candidates into combo items, in order. The loop ends only once
		/// Str_Nxt_Stx, which takes itemsToResolve by reference, has shortened it to empty; an
		/// empty input adds nothing. Items are cleared first so the previous record's candidates do
		/// not remain.
		/// </summary>
		private void PopulateResolutionCombo(VbxComboBox combo, string itemsToResolve)
		{
			combo.Items.Clear();
			while (itemsToResolve.Length > 0)
			{
				combo.Items.Add(MBString.Str_Nxt_Stx(ref itemsToResolve, "\t"));
			}
		}

		/// <summary>
		/// The text box is cleared and hidden so the property stays empty until a candidate is
		/// chosen. Unchecking the box never shows the warning, because each CheckedChanged handler
		/// requires Checked to be true.
		/// </summary>
		private void ShowPropertyNeedingConflictResolved(Label label, VbxTextBox textBox, VbxComboBox combo, VbxCheckBox check)
		{
			// conflicted values
			label.Font = new Font(label.Font.Name, label.Font.Size, FontStyle.Bold, GraphicsUnit.Point, 0);
			label.ForeColor = Color.DarkRed;
			textBox.Text = string.Empty;
			textBox.Visible = false;
			combo.Visible = true;
			check.Visible = true;
			check.Checked = false;
		}

		/// <summary>
		/// Resolved properties are ticked while their check box is hidden; the Visible test in each
		/// CheckedChanged handler keeps this step from showing the warning.
		/// </summary>
		private void ShowPropertyAsResolved(string resolvedProperty, Label label, VbxTextBox textBox, VbxComboBox combo, VbxCheckBox check)
		{
			// resolved values
			label.Font = new Font(label.Font.Name, label.Font.Size, FontStyle.Regular, GraphicsUnit.Point, 0);
			label.ForeColor = SystemColors.ControlText;
			textBox.Text = resolvedProperty;
			combo.Items.Clear();
			combo.Visible = false;
			textBox.Visible = true;
			check.Visible = false;
			check.Checked = true;
		}

		/// <summary>
		/// Counts the indexes from 1 through FullNameSync.Count where any of the eight lists holds
		/// a tab, so every list must have entries at those same indexes. Example: conflicts at 2, 5
		/// and 9 out of 10 records give 3.
		/// </summary>
		private int GetNumberConflictsToResolve()
		{
			int numberConflictsToResolve = 0;

			for (int conflictToResolve = 1; conflictToResolve <= contactManager.FullNameSync.Count; conflictToResolve++)
			{
				if (contactManager.FullNameSync[conflictToResolve].Contains("\t") ||
					contactManager.JobTitleSync[conflictToResolve].Contains("\t") ||
					contactManager.PhoneSync[conflictToResolve].Contains("\t") ||
					contactManager.PhoneExtSync[conflictToResolve].Contains("\t") ||
					contactManager.EmailSync[conflictToResolve].Contains("\t") ||
					contactManager.MobileSync[conflictToResolve].Contains("\t") ||
					contactManager.FaxSync[conflictToResolve].Contains("\t") ||
					contactManager.OtherSync[conflictToResolve].Contains("\t"))
				{
					numberConflictsToResolve++;
				}
			}
			return numberConflictsToResolve;
		}

		/// <summary>
		/// Uses the same test as GetNumberConflictsToResolve and returns the lowest matching index,
		/// or 0 when none matches.
		/// </summary>
		private int GetFirstConflictToResolve()
		{
			int firstConflictToResolve = 0;

			for (int conflictToResolve = 1; conflictToResolve <= contactManager.FullNameSync.Count; conflictToResolve++)
			{
				if (contactManager.FullNameSync[conflictToResolve].Contains("\t") ||
					contactManager.JobTitleSync[conflictToResolve].Contains("\t") ||
					contactManager.PhoneSync[conflictToResolve].Contains("\t") ||
					contactManager.PhoneExtSync[conflictToResolve].Contains("\t") ||
					contactManager.EmailSync[conflictToResolve].Contains("\t") ||
					contactManager.MobileSync[conflictToResolve].Contains("\t") ||
					contactManager.FaxSync[conflictToResolve].Contains("\t") ||
					contactManager.OtherSync[conflictToResolve].Contains("\t"))
				{
					firstConflictToResolve = conflictToResolve;
					break;
				}
			}
			return firstConflictToResolve;
		}

		/// <summary>
		/// Scans from the index after _currentConflict with the same test and returns 0 when no
		/// later record has a tab. DisplayNextConflict calls this only while the counter is below
		/// the count, so a later match exists as long as the lists are not changed elsewhere.
		/// </summary>
		private int GetNextConflictToResolve()
		{
			int nextConflictToResolve = 0;

			// start at pointer to current conflict
			int x = _currentConflict + 1;

			for (int conflictToResolve = x; conflictToResolve <= contactManager.FullNameSync.Count; conflictToResolve++)
			{
				if (contactManager.FullNameSync[conflictToResolve].Contains("\t") ||
					contactManager.JobTitleSync[conflictToResolve].Contains("\t") ||
					contactManager.PhoneSync[conflictToResolve].Contains("\t") ||
					contactManager.PhoneExtSync[conflictToResolve].Contains("\t") ||
					contactManager.EmailSync[conflictToResolve].Contains("\t") ||
					contactManager.MobileSync[conflictToResolve].Contains("\t") ||
					contactManager.FaxSync[conflictToResolve].Contains("\t") ||
					contactManager.OtherSync[conflictToResolve].Contains("\t"))
				{
					nextConflictToResolve = conflictToResolve;
					break;
				}
			}
			return nextConflictToResolve;
		}

		/// <summary>
		/// Enables Next only when each visible drop-down has a selection; hidden drop-downs belong
		/// to resolved properties and are ignored. It returns at the first visible drop-down that
		/// is empty.
		/// </summary>
		private void EnableNext()
		{
			if (cmbFullName.Visible && cmbFullName.Text.Length == 0)
			{
				btnNext.Enabled = false;
				return;
			}
			if (cmbJobTitle.Visible && cmbJobTitle.Text.Length == 0)
			{
				btnNext.Enabled = false;
				return;
			}
			if (cmbEmail.Visible && cmbEmail.Text.Length == 0)
			{
				btnNext.Enabled = false;
				return;
			}
			if (cmbBusinessPhone.Visible && cmbBusinessPhone.Text.Length == 0)
			{
				btnNext.Enabled = false;
				return;
			}
			if (cmbExstension.Visible && cmbExstension.Text.Length == 0)
			{
				btnNext.Enabled = false;
				return;
			}
			if (cmbOtherBusiness.Visible && cmbOtherBusiness.Text.Length == 0)
			{
				btnNext.Enabled = false;
				return;
			}
			if (cmbBusinessFax.Visible && cmbBusinessFax.Text.Length == 0)
			{
				btnNext.Enabled = false;
				return;
			}
			if (cmbMobile.Visible && cmbMobile.Text.Length == 0)
			{
				btnNext.Enabled = false;
				return;
			}
			btnNext.Enabled = true;
		}

		/// <summary>
		/// Copies the choice into the hidden text box because btnNext_Click reads the text boxes,
		/// not the drop-downs; the other seven handlers do the same for their own property.
		/// </summary>
		private void cmbBusinessFax_SelectedIndexChanged(Object eventSender, System.EventArgs eventArgs)
		{
			txtBusinessFax.Text = cmbBusinessFax.Text;
			EnableNext();
		}

		private void cmbBusinessPhone_SelectedIndexChanged(Object eventSender, System.EventArgs eventArgs)
		{
			txtBusinessPhone.Text = cmbBusinessPhone.Text;
			EnableNext();
		}

		private void cmbEmail_SelectedIndexChanged(Object eventSender, System.EventArgs eventArgs)
		{
			txtEmail.Text = cmbEmail.Text;
			EnableNext();
		}

		private void cmbExstension_SelectedIndexChanged(Object eventSender, System.EventArgs eventArgs)
		{
			txtExstension.Text = cmbExstension.Text;
			EnableNext();
		}

		private void cmbFullName_SelectedIndexChanged(Object eventSender, System.EventArgs eventArgs)
		{
			txtFullName.Text = cmbFullName.Text;
			EnableNext();
		}

		private void cmbJobTitle_SelectedIndexChanged(Object eventSender, System.EventArgs eventArgs)
		{
			txtJobTitle.Text = cmbJobTitle.Text;
			EnableNext();
		}

		private void cmbMobile_SelectedIndexChanged(Object eventSender, System.EventArgs eventArgs)
		{
			txtMobile.Text = cmbMobile.Text;
			EnableNext();
		}

		private void cmbOtherBusiness_SelectedIndexChanged(Object eventSender, System.EventArgs eventArgs)
		{
			txtOtherBusiness.Text = cmbOtherBusiness.Text;
			EnableNext();
		}

		/// <summary>
		/// Writes the chosen values over the tab-separated candidates at _currentConflict, which
		/// removes those tabs, so later scans do not find this record again. The Update flags come
		/// from the check boxes: true for resolved properties, and the user's choice for conflicted
		/// ones.
		/// </summary>
		private void btnNext_Click(Object eventSender, System.EventArgs eventArgs)
		{
			contactManager.FullNameSync[_currentConflict] = txtFullName.Text;
			contactManager.JobTitleSync[_currentConflict] = txtJobTitle.Text;
			contactManager.PhoneSync[_currentConflict] = txtBusinessPhone.Text;
			contactManager.PhoneExtSync[_currentConflict] = txtExstension.Text;
			contactManager.EmailSync[_currentConflict] = txtEmail.Text;
			contactManager.MobileSync[_currentConflict] = txtMobile.Text;
			contactManager.FaxSync[_currentConflict] = txtBusinessFax.Text;
			contactManager.OtherSync[_currentConflict] = txtOtherBusiness.Text;

			contactManager.UpdateFullName[_currentConflict] = chkUpdateFullName.Checked;
			contactManager.UpdateJobTitle[_currentConflict] = chkUpdateJobTitle.Checked;
			contactManager.UpdatePhone[_currentConflict] = chkUpdatePhone.Checked;
			contactManager.UpdatePhoneExt[_currentConflict] = chkUpdateExtension.Checked;
			contactManager.UpdateEmail[_currentConflict] = chkUpdateEmail.Checked;
			contactManager.UpdateMobile[_currentConflict] = chkUpdateCell.Checked;
			contactManager.UpdateFax[_currentConflict] = chkUpdateFax.Checked;
			contactManager.UpdateOther[_currentConflict] = chkUpdateOtherPhone.Checked;

			DisplayNextConflict();
		}

		/// <summary>
		/// Closes when the step just finished was the last one; otherwise it advances. Example with
		/// conflicts at 2, 5 and 9: after step 1 the next index is 5 and the counter becomes 2;
		/// after step 3 the form closes.
		/// </summary>
		private void DisplayNextConflict()
		{
			if (_conflictCounter == _conflictsToResolve)
			{
				Close();
				return;
			}

			_currentConflict = GetNextConflictToResolve();
			DisplayCurrentContact(_currentConflict);

			_conflictCounter += 1;
			DisplayConflictCounter();
		}

		/// <summary>
		/// Handler for btnCancel, also reached from the Escape key. Only a Yes answer sets
		/// CancelSync and closes; any other answer leaves the form open at the same record.
		/// </summary>
		private void _Command1_1_Click(Object eventSender, System.EventArgs eventArgs)
		{
			if (MBMessageBox.mbMsgBox("Do you want to cancel synchronizing contacts with Outlook?", MsgBoxStyle.YesNo) == MsgBoxResult.Yes)
			{
				contactManager.CancelSync = true;
				Close();
			}
		}

		private void OutlookContactProperties_KeyPress(Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
		{
			if (eventArgs.KeyChar == (char)Keys.Escape)
			{
				// Clearing KeyChar marks the key as handled before the cancel prompt runs.
				eventArgs.KeyChar = '\0';
				EventArgs e = new EventArgs();
				_Command1_1_Click(btnCancel, e);
			}
		}

		/// <summary>
		/// Marks the record as skipped without writing any chosen values or Update flags, then
		/// advances the same way Next does. Skip is never disabled, so it works even when no
		/// selection was made.
		/// </summary>
		private void btnSkip_Click(Object eventSender, System.EventArgs eventArgs)
		{
			contactManager.SkipSync[_currentConflict] = true;
			DisplayNextConflict();
		}

		/// <summary>
		/// Shows the shared DontShowAgainMessage form with the message and the settings name,
		/// unless the cached setting says not to. Afterwards the setting is read again, so any
		/// change to the stored value takes effect for the remaining check boxes and records.
		/// </summary>
		private void ShowWarningMessage()
		{
			if (!(_dontShowWarningMessage))
			{
				DontShowAgainMessage.DefInstance._dontShowAgainMessage = _warningMessage;
				DontShowAgainMessage.DefInstance._dontShowAgainField = _warningMessageField;
				FormManager.Frm_Shw_Frm(DontShowAgainMessage.DefInstance, 1);

				_dontShowWarningMessage = DontShowWarningMessage();
			}
		}

		/// <summary>
		/// Warns only when a visible box is ticked; the other seven handlers follow the same
		/// pattern.
		/// </summary>
		private void chkUpdateFullName_CheckedChanged(Object eventSender, System.EventArgs eventArgs)
		{
			if (chkUpdateFullName.Checked && chkUpdateFullName.Visible)
			{
				ShowWarningMessage();
			}
		}

		private void chkUpdateJobTitle_CheckedChanged(Object eventSender, System.EventArgs eventArgs)
		{
			if (chkUpdateJobTitle.Checked && chkUpdateJobTitle.Visible)
			{
				ShowWarningMessage();
			}
		}

		private void chkUpdateEmail_CheckedChanged(Object eventSender, System.EventArgs eventArgs)
		{
			if (chkUpdateEmail.Checked && chkUpdateEmail.Visible)
			{
				ShowWarningMessage();
			}
		}

		private void chkUpdatePhone_CheckedChanged(Object eventSender, System.EventArgs eventArgs)
		{
			if (chkUpdatePhone.Checked && chkUpdatePhone.Visible)
			{
				ShowWarningMessage();
			}
		}

		private void chkUpdateExtension_CheckedChanged(Object eventSender, System.EventArgs eventArgs)
		{
			if (chkUpdateExtension.Checked && chkUpdateExtension.Visible)
			{
				ShowWarningMessage();
			}
		}

		private void chkUpdateOtherPhone_CheckedChanged(Object eventSender, System.EventArgs eventArgs)
		{
			if (chkUpdateOtherPhone.Checked && chkUpdateOtherPhone.Visible)
			{
				ShowWarningMessage();
			}
		}

		private void chkUpdateFax_CheckedChanged(Object eventSender, System.EventArgs eventArgs)
		{
			if (chkUpdateFax.Checked && chkUpdateFax.Visible)
			{
				ShowWarningMessage();
			}
		}

		private void chkUpdateCell_CheckedChanged(Object eventSender, System.EventArgs eventArgs)
		{
			if (chkUpdateCell.Checked && chkUpdateCell.Visible)
			{
				ShowWarningMessage();
			}
		}

		#region FormSpecific

		/// <summary>
		/// Bold on hover and regular on leave; a new Font is built each time.
		/// </summary>
		private void lnkHelp_MouseEnter(object sender, System.EventArgs e)
		{
			lnkHelp.Font = new Font(lnkHelp.Font.Name, lnkHelp.Font.Size, FontStyle.Bold);
		}

		private void lnkHelp_MouseLeave(object sender, System.EventArgs e)
		{
			lnkHelp.Font = new Font(lnkHelp.Font.Name, lnkHelp.Font.Size, FontStyle.Regular);
		}

		/// <summary>
		/// Opens help at the form's HelpContextID, which is set in InitializeComponent; the
		/// HelpManager is disposed right after ShowHelp returns.
		/// </summary>
		private void lnkHelp_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			using (HelpManager helpManager = new HelpManager(HelpSystem.RalviZo, GateKeeper.GetProductEdition()))
			{
				helpManager.ShowHelp(HelpContextID);
			}
		}

		#endregion

		#region FormManager
		/// <summary>
		/// Rebuilds the title from the saved caption, the current width and font, and the title-bar
		/// button settings.
		/// </summary>
		private void OutlookContactProperties_Shown(object sender, EventArgs e)
		{
			Text = FormManager.GetDynamicWindowTitle(formBasicCaption, Width, Font, ControlBox, MinimizeBox, MaximizeBox);
		}
		#endregion
		#region Upgrade Support
		/// <summary>
		/// Builds and lays out the controls and subscribes every handler in this class, including
		/// Cancel to _Command1_1_Click. Each property's read-only text box and drop-down share one
		/// location, so toggling Visible switches which one the user sees. The drop-downs use
		/// DropDownList, so their text can only be a listed candidate.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough()]
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OutlookContactProperties));
			this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.chkUpdateFullName = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
			this.chkUpdateJobTitle = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
			this.chkUpdateEmail = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
			this.chkUpdateCell = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
			this.chkUpdateFax = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
			this.chkUpdateOtherPhone = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
			this.chkUpdateExtension = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
			this.chkUpdatePhone = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnNext = new System.Windows.Forms.Button();
			this.lblBusinessPhone = new System.Windows.Forms.Label();
			this.lblOtherBusinessPhone = new System.Windows.Forms.Label();
			this.lblJobTitle = new System.Windows.Forms.Label();
			this.lblFullName = new System.Windows.Forms.Label();
			this.cmbFullName = new ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox();
			this.lblBusinessFax = new System.Windows.Forms.Label();
			this.lblMobile = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.txtExstension = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this.lblExstension = new System.Windows.Forms.Label();
			this.txtMobile = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this.txtBusinessFax = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this.txtOtherBusiness = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this.txtBusinessPhone = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this.cmbBusinessPhone = new ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox();
			this.cmbOtherBusiness = new ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox();
			this.cmbBusinessFax = new ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox();
			this.cmbMobile = new ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox();
			this.cmbExstension = new ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox();
			this.lblEmail = new System.Windows.Forms.Label();
			this.txtFullName = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this.txtJobTitle = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this.cmbJobTitle = new ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox();
			this.txtEmail = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this.cmbEmail = new ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox();
			this.panel1 = new System.Windows.Forms.Panel();
			this.btnSkip = new System.Windows.Forms.Button();
			this.lblConflictCounter = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.lnkHelp = new System.Windows.Forms.LinkLabel();
			this.groupBox1.SuspendLayout();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// chkUpdateFullName
			// 
			this.chkUpdateFullName.AutoSize = true;
			this.chkUpdateFullName.DataChanged = false;
			this.chkUpdateFullName.DataField = "";
			this.chkUpdateFullName.HasChangeHistory = false;
			this.chkUpdateFullName.Location = new System.Drawing.Point(472, 143);
			this.chkUpdateFullName.Name = "chkUpdateFullName";
			this.chkUpdateFullName.Size = new System.Drawing.Size(15, 14);
			this.chkUpdateFullName.TabIndex = 1;
			this.chkUpdateFullName.Tag = "";
			this.ToolTip1.SetToolTip(this.chkUpdateFullName, "Check to update all related Sage 100 Contractor contacts with the selected Name");
			this.chkUpdateFullName.UseVisualStyleBackColor = true;
			this.chkUpdateFullName.CheckedChanged += new System.EventHandler(this.chkUpdateFullName_CheckedChanged);
			// 
			// chkUpdateJobTitle
			// 
			this.chkUpdateJobTitle.AutoSize = true;
			this.chkUpdateJobTitle.DataChanged = false;
			this.chkUpdateJobTitle.DataField = "";
			this.chkUpdateJobTitle.HasChangeHistory = false;
			this.chkUpdateJobTitle.Location = new System.Drawing.Point(472, 170);
			this.chkUpdateJobTitle.Name = "chkUpdateJobTitle";
			this.chkUpdateJobTitle.Size = new System.Drawing.Size(15, 14);
			this.chkUpdateJobTitle.TabIndex = 3;
			this.chkUpdateJobTitle.Tag = "";
			this.ToolTip1.SetToolTip(this.chkUpdateJobTitle, "Check to update all related Sage 100 Contractor contacts with the selected Job Ti" +
        "tle");
			this.chkUpdateJobTitle.UseVisualStyleBackColor = true;
			this.chkUpdateJobTitle.CheckedChanged += new System.EventHandler(this.chkUpdateJobTitle_CheckedChanged);
			// 
			// chkUpdateEmail
			// 
			this.chkUpdateEmail.AutoSize = true;
			this.chkUpdateEmail.DataChanged = false;
			this.chkUpdateEmail.DataField = "";
			this.chkUpdateEmail.HasChangeHistory = false;
			this.chkUpdateEmail.Location = new System.Drawing.Point(472, 198);
			this.chkUpdateEmail.Name = "chkUpdateEmail";
			this.chkUpdateEmail.Size = new System.Drawing.Size(15, 14);
			this.chkUpdateEmail.TabIndex = 5;
			this.chkUpdateEmail.Tag = "";
			this.ToolTip1.SetToolTip(this.chkUpdateEmail, "Check to update all related Sage 100 Contractor contacts with the selected Email" +
        " address");
			this.chkUpdateEmail.UseVisualStyleBackColor = true;
			this.chkUpdateEmail.CheckedChanged += new System.EventHandler(this.chkUpdateEmail_CheckedChanged);
			// 
			// chkUpdateCell
			// 
			this.chkUpdateCell.AutoSize = true;
			this.chkUpdateCell.DataChanged = false;
			this.chkUpdateCell.DataField = "";
			this.chkUpdateCell.HasChangeHistory = false;
			this.chkUpdateCell.Location = new System.Drawing.Point(450, 142);
			this.chkUpdateCell.Name = "chkUpdateCell";
			this.chkUpdateCell.Size = new System.Drawing.Size(15, 14);
			this.chkUpdateCell.TabIndex = 15;
			this.chkUpdateCell.Tag = "";
			this.ToolTip1.SetToolTip(this.chkUpdateCell, "Check to update all related Sage 100 Contractor contacts with the selected Cell n" +
        "umber");
			this.chkUpdateCell.UseVisualStyleBackColor = true;
			this.chkUpdateCell.CheckedChanged += new System.EventHandler(this.chkUpdateCell_CheckedChanged);
			// 
			// chkUpdateFax
			// 
			this.chkUpdateFax.AutoSize = true;
			this.chkUpdateFax.DataChanged = false;
			this.chkUpdateFax.DataField = "";
			this.chkUpdateFax.HasChangeHistory = false;
			this.chkUpdateFax.Location = new System.Drawing.Point(450, 115);
			this.chkUpdateFax.Name = "chkUpdateFax";
			this.chkUpdateFax.Size = new System.Drawing.Size(15, 14);
			this.chkUpdateFax.TabIndex = 13;
			this.chkUpdateFax.Tag = "";
			this.ToolTip1.SetToolTip(this.chkUpdateFax, "Check to update all related Sage 100 Contractor contacts with the selected Fax n" +
        "umber");
			this.chkUpdateFax.UseVisualStyleBackColor = true;
			this.chkUpdateFax.CheckedChanged += new System.EventHandler(this.chkUpdateFax_CheckedChanged);
			// 
			// chkUpdateOtherPhone
			// 
			this.chkUpdateOtherPhone.AutoSize = true;
			this.chkUpdateOtherPhone.DataChanged = false;
			this.chkUpdateOtherPhone.DataField = "";
			this.chkUpdateOtherPhone.HasChangeHistory = false;
			this.chkUpdateOtherPhone.Location = new System.Drawing.Point(450, 88);
			this.chkUpdateOtherPhone.Name = "chkUpdateOtherPhone";
			this.chkUpdateOtherPhone.Size = new System.Drawing.Size(15, 14);
			this.chkUpdateOtherPhone.TabIndex = 11;
			this.chkUpdateOtherPhone.Tag = "";
			this.ToolTip1.SetToolTip(this.chkUpdateOtherPhone, "Check to update all related Sage 100 Contractor contacts with the selected Other" +
        " Phone number");
			this.chkUpdateOtherPhone.UseVisualStyleBackColor = true;
			this.chkUpdateOtherPhone.CheckedChanged += new System.EventHandler(this.chkUpdateOtherPhone_CheckedChanged);
			// 
			// chkUpdateExtension
			// 
			this.chkUpdateExtension.AutoSize = true;
			this.chkUpdateExtension.DataChanged = false;
			this.chkUpdateExtension.DataField = "";
			this.chkUpdateExtension.HasChangeHistory = false;
			this.chkUpdateExtension.Location = new System.Drawing.Point(450, 61);
			this.chkUpdateExtension.Name = "chkUpdateExtension";
			this.chkUpdateExtension.Size = new System.Drawing.Size(15, 14);
			this.chkUpdateExtension.TabIndex = 9;
			this.chkUpdateExtension.Tag = "";
			this.ToolTip1.SetToolTip(this.chkUpdateExtension, "Check to update all related Sage 100 Contractor contacts with the selected Phone " +
        "Extension");
			this.chkUpdateExtension.UseVisualStyleBackColor = true;
			this.chkUpdateExtension.CheckedChanged += new System.EventHandler(this.chkUpdateExtension_CheckedChanged);
			// 
			// chkUpdatePhone
			// 
			this.chkUpdatePhone.AutoSize = true;
			this.chkUpdatePhone.DataChanged = false;
			this.chkUpdatePhone.DataField = "";
			this.chkUpdatePhone.HasChangeHistory = false;
			this.chkUpdatePhone.Location = new System.Drawing.Point(450, 33);
			this.chkUpdatePhone.Name = "chkUpdatePhone";
			this.chkUpdatePhone.Size = new System.Drawing.Size(15, 14);
			this.chkUpdatePhone.TabIndex = 7;
			this.chkUpdatePhone.Tag = "";
			this.ToolTip1.SetToolTip(this.chkUpdatePhone, "Check to update all related Sage 100 Contractor contacts with the selected Phone" +
        " number");
			this.chkUpdatePhone.UseVisualStyleBackColor = true;
			this.chkUpdatePhone.CheckedChanged += new System.EventHandler(this.chkUpdatePhone_CheckedChanged);
			// 
			// btnCancel
			// 
			this.btnCancel.BackColor = System.Drawing.SystemColors.Control;
			this.btnCancel.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnCancel.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnCancel.Location = new System.Drawing.Point(432, 0);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnCancel.Size = new System.Drawing.Size(80, 25);
			this.btnCancel.TabIndex = 19;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this._Command1_1_Click);
			// 
			// btnNext
			// 
			this.btnNext.BackColor = System.Drawing.SystemColors.Control;
			this.btnNext.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnNext.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnNext.Location = new System.Drawing.Point(348, 0);
			this.btnNext.Name = "btnNext";
			this.btnNext.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnNext.Size = new System.Drawing.Size(80, 25);
			this.btnNext.TabIndex = 17;
			this.btnNext.Text = "Next";
			this.btnNext.UseVisualStyleBackColor = true;
			this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
			// 
			// lblBusinessPhone
			// 
			this.lblBusinessPhone.BackColor = System.Drawing.SystemColors.Control;
			this.lblBusinessPhone.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblBusinessPhone.ForeColor = System.Drawing.SystemColors.WindowText;
			this.lblBusinessPhone.Location = new System.Drawing.Point(20, 32);
			this.lblBusinessPhone.Name = "lblBusinessPhone";
			this.lblBusinessPhone.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lblBusinessPhone.Size = new System.Drawing.Size(76, 13);
			this.lblBusinessPhone.TabIndex = 26;
			this.lblBusinessPhone.Text = "Phone";
			this.lblBusinessPhone.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// lblOtherBusinessPhone
			// 
			this.lblOtherBusinessPhone.BackColor = System.Drawing.SystemColors.Control;
			this.lblOtherBusinessPhone.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblOtherBusinessPhone.ForeColor = System.Drawing.SystemColors.WindowText;
			this.lblOtherBusinessPhone.Location = new System.Drawing.Point(20, 87);
			this.lblOtherBusinessPhone.Name = "lblOtherBusinessPhone";
			this.lblOtherBusinessPhone.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lblOtherBusinessPhone.Size = new System.Drawing.Size(76, 13);
			this.lblOtherBusinessPhone.TabIndex = 25;
			this.lblOtherBusinessPhone.Text = "Other Phone";
			this.lblOtherBusinessPhone.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// lblJobTitle
			// 
			this.lblJobTitle.BackColor = System.Drawing.SystemColors.Control;
			this.lblJobTitle.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblJobTitle.ForeColor = System.Drawing.SystemColors.WindowText;
			this.lblJobTitle.Location = new System.Drawing.Point(39, 169);
			this.lblJobTitle.Name = "lblJobTitle";
			this.lblJobTitle.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lblJobTitle.Size = new System.Drawing.Size(80, 13);
			this.lblJobTitle.TabIndex = 23;
			this.lblJobTitle.Text = "Job Title";
			this.lblJobTitle.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// lblFullName
			// 
			this.lblFullName.BackColor = System.Drawing.SystemColors.Control;
			this.lblFullName.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblFullName.ForeColor = System.Drawing.SystemColors.WindowText;
			this.lblFullName.Location = new System.Drawing.Point(36, 142);
			this.lblFullName.Name = "lblFullName";
			this.lblFullName.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lblFullName.Size = new System.Drawing.Size(83, 13);
			this.lblFullName.TabIndex = 19;
			this.lblFullName.Text = "Full Name";
			this.lblFullName.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// cmbFullName
			// 
			this.cmbFullName.BackColor = System.Drawing.SystemColors.Window;
			this.cmbFullName.Cursor = System.Windows.Forms.Cursors.Default;
			this.cmbFullName.DataChanged = false;
			this.cmbFullName.DataField = "";
			this.cmbFullName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbFullName.ForeColor = System.Drawing.SystemColors.WindowText;
			this.cmbFullName.HasChangeHistory = false;
			this.cmbFullName.Location = new System.Drawing.Point(121, 139);
			this.cmbFullName.Name = "cmbFullName";
			this.cmbFullName.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.cmbFullName.Size = new System.Drawing.Size(330, 23);
			this.cmbFullName.TabIndex = 0;
			this.cmbFullName.Tag = "";
			this.cmbFullName.SelectedIndexChanged += new System.EventHandler(this.cmbFullName_SelectedIndexChanged);
			// 
			// lblBusinessFax
			// 
			this.lblBusinessFax.BackColor = System.Drawing.SystemColors.Control;
			this.lblBusinessFax.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblBusinessFax.ForeColor = System.Drawing.SystemColors.WindowText;
			this.lblBusinessFax.Location = new System.Drawing.Point(20, 114);
			this.lblBusinessFax.Name = "lblBusinessFax";
			this.lblBusinessFax.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lblBusinessFax.Size = new System.Drawing.Size(76, 13);
			this.lblBusinessFax.TabIndex = 29;
			this.lblBusinessFax.Text = "Fax";
			this.lblBusinessFax.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// lblMobile
			// 
			this.lblMobile.BackColor = System.Drawing.SystemColors.Control;
			this.lblMobile.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblMobile.ForeColor = System.Drawing.SystemColors.WindowText;
			this.lblMobile.Location = new System.Drawing.Point(23, 141);
			this.lblMobile.Name = "lblMobile";
			this.lblMobile.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lblMobile.Size = new System.Drawing.Size(73, 13);
			this.lblMobile.TabIndex = 30;
			this.lblMobile.Text = "Cell";
			this.lblMobile.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.chkUpdateCell);
			this.groupBox1.Controls.Add(this.chkUpdateFax);
			this.groupBox1.Controls.Add(this.chkUpdateOtherPhone);
			this.groupBox1.Controls.Add(this.chkUpdateExtension);
			this.groupBox1.Controls.Add(this.chkUpdatePhone);
			this.groupBox1.Controls.Add(this.txtExstension);
			this.groupBox1.Controls.Add(this.lblExstension);
			this.groupBox1.Controls.Add(this.txtMobile);
			this.groupBox1.Controls.Add(this.txtBusinessFax);
			this.groupBox1.Controls.Add(this.txtOtherBusiness);
			this.groupBox1.Controls.Add(this.txtBusinessPhone);
			this.groupBox1.Controls.Add(this.lblMobile);
			this.groupBox1.Controls.Add(this.lblBusinessFax);
			this.groupBox1.Controls.Add(this.lblOtherBusinessPhone);
			this.groupBox1.Controls.Add(this.lblBusinessPhone);
			this.groupBox1.Controls.Add(this.cmbBusinessPhone);
			this.groupBox1.Controls.Add(this.cmbOtherBusiness);
			this.groupBox1.Controls.Add(this.cmbBusinessFax);
			this.groupBox1.Controls.Add(this.cmbMobile);
			this.groupBox1.Controls.Add(this.cmbExstension);
			this.groupBox1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.groupBox1.Location = new System.Drawing.Point(22, 232);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(488, 176);
			this.groupBox1.TabIndex = 6;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Phone numbers";
			// 
			// txtExstension
			// 
			this.txtExstension.BackColor = System.Drawing.SystemColors.Window;
			this.txtExstension.Cursor = System.Windows.Forms.Cursors.IBeam;
			this.txtExstension.DataChanged = true;
			this.txtExstension.DataField = "";
			this.txtExstension.ForeColor = System.Drawing.SystemColors.ControlText;
			this.txtExstension.HasChangeHistory = false;
			this.txtExstension.HideCaret = false;
			this.txtExstension.IsGridTextBox = false;
			this.txtExstension.KillF7Default = false;
			this.txtExstension.Location = new System.Drawing.Point(99, 57);
			this.txtExstension.MaxLength = 0;
			this.txtExstension.Name = "txtExstension";
			this.txtExstension.ReadOnly = true;
			this.txtExstension.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.txtExstension.SelectTextOnEnter = true;
			this.txtExstension.Size = new System.Drawing.Size(330, 23);
			this.txtExstension.SuppressMessages = false;
			this.txtExstension.SuppressSelectOnFocus = false;
			this.txtExstension.TabIndex = 48;
			this.txtExstension.TabStop = false;
			this.txtExstension.Tag = "ND";
			this.txtExstension.Text = "Exstension";
			this.txtExstension.UnderlineColor = System.Drawing.Color.Red;
			// 
			// lblExstension
			// 
			this.lblExstension.BackColor = System.Drawing.SystemColors.Control;
			this.lblExstension.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblExstension.ForeColor = System.Drawing.SystemColors.WindowText;
			this.lblExstension.Location = new System.Drawing.Point(20, 60);
			this.lblExstension.Name = "lblExstension";
			this.lblExstension.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lblExstension.Size = new System.Drawing.Size(76, 13);
			this.lblExstension.TabIndex = 47;
			this.lblExstension.Text = "Extension";
			this.lblExstension.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// txtMobile
			// 
			this.txtMobile.BackColor = System.Drawing.SystemColors.Window;
			this.txtMobile.Cursor = System.Windows.Forms.Cursors.IBeam;
			this.txtMobile.DataChanged = true;
			this.txtMobile.DataField = "";
			this.txtMobile.ForeColor = System.Drawing.SystemColors.ControlText;
			this.txtMobile.HasChangeHistory = false;
			this.txtMobile.HideCaret = false;
			this.txtMobile.IsGridTextBox = false;
			this.txtMobile.KillF7Default = false;
			this.txtMobile.Location = new System.Drawing.Point(99, 138);
			this.txtMobile.MaxLength = 0;
			this.txtMobile.Name = "txtMobile";
			this.txtMobile.ReadOnly = true;
			this.txtMobile.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.txtMobile.SelectTextOnEnter = true;
			this.txtMobile.Size = new System.Drawing.Size(330, 23);
			this.txtMobile.SuppressMessages = false;
			this.txtMobile.SuppressSelectOnFocus = false;
			this.txtMobile.TabIndex = 45;
			this.txtMobile.TabStop = false;
			this.txtMobile.Tag = "ND";
			this.txtMobile.Text = "Mobile";
			this.txtMobile.UnderlineColor = System.Drawing.Color.Red;
			// 
			// txtBusinessFax
			// 
			this.txtBusinessFax.BackColor = System.Drawing.SystemColors.Window;
			this.txtBusinessFax.Cursor = System.Windows.Forms.Cursors.IBeam;
			this.txtBusinessFax.DataChanged = true;
			this.txtBusinessFax.DataField = "";
			this.txtBusinessFax.ForeColor = System.Drawing.SystemColors.ControlText;
			this.txtBusinessFax.HasChangeHistory = false;
			this.txtBusinessFax.HideCaret = false;
			this.txtBusinessFax.IsGridTextBox = false;
			this.txtBusinessFax.KillF7Default = false;
			this.txtBusinessFax.Location = new System.Drawing.Point(99, 111);
			this.txtBusinessFax.MaxLength = 0;
			this.txtBusinessFax.Name = "txtBusinessFax";
			this.txtBusinessFax.ReadOnly = true;
			this.txtBusinessFax.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.txtBusinessFax.SelectTextOnEnter = true;
			this.txtBusinessFax.Size = new System.Drawing.Size(330, 23);
			this.txtBusinessFax.SuppressMessages = false;
			this.txtBusinessFax.SuppressSelectOnFocus = false;
			this.txtBusinessFax.TabIndex = 43;
			this.txtBusinessFax.TabStop = false;
			this.txtBusinessFax.Tag = "ND";
			this.txtBusinessFax.Text = "Business Fax";
			this.txtBusinessFax.UnderlineColor = System.Drawing.Color.Red;
			// 
			// txtOtherBusiness
			// 
			this.txtOtherBusiness.BackColor = System.Drawing.SystemColors.Window;
			this.txtOtherBusiness.Cursor = System.Windows.Forms.Cursors.IBeam;
			this.txtOtherBusiness.DataChanged = true;
			this.txtOtherBusiness.DataField = "";
			this.txtOtherBusiness.ForeColor = System.Drawing.SystemColors.ControlText;
			this.txtOtherBusiness.HasChangeHistory = false;
			this.txtOtherBusiness.HideCaret = false;
			this.txtOtherBusiness.IsGridTextBox = false;
			this.txtOtherBusiness.KillF7Default = false;
			this.txtOtherBusiness.Location = new System.Drawing.Point(99, 84);
			this.txtOtherBusiness.MaxLength = 0;
			this.txtOtherBusiness.Name = "txtOtherBusiness";
			this.txtOtherBusiness.ReadOnly = true;
			this.txtOtherBusiness.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.txtOtherBusiness.SelectTextOnEnter = true;
			this.txtOtherBusiness.Size = new System.Drawing.Size(330, 23);
			this.txtOtherBusiness.SuppressMessages = false;
			this.txtOtherBusiness.SuppressSelectOnFocus = false;
			this.txtOtherBusiness.TabIndex = 41;
			this.txtOtherBusiness.TabStop = false;
			this.txtOtherBusiness.Tag = "ND";
			this.txtOtherBusiness.Text = "Other Business";
			this.txtOtherBusiness.UnderlineColor = System.Drawing.Color.Red;
			// 
			// txtBusinessPhone
			// 
			this.txtBusinessPhone.BackColor = System.Drawing.SystemColors.Window;
			this.txtBusinessPhone.Cursor = System.Windows.Forms.Cursors.IBeam;
			this.txtBusinessPhone.DataChanged = true;
			this.txtBusinessPhone.DataField = "";
			this.txtBusinessPhone.ForeColor = System.Drawing.SystemColors.ControlText;
			this.txtBusinessPhone.HasChangeHistory = false;
			this.txtBusinessPhone.HideCaret = false;
			this.txtBusinessPhone.IsGridTextBox = false;
			this.txtBusinessPhone.KillF7Default = false;
			this.txtBusinessPhone.Location = new System.Drawing.Point(99, 29);
			this.txtBusinessPhone.MaxLength = 0;
			this.txtBusinessPhone.Name = "txtBusinessPhone";
			this.txtBusinessPhone.ReadOnly = true;
			this.txtBusinessPhone.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.txtBusinessPhone.SelectTextOnEnter = true;
			this.txtBusinessPhone.Size = new System.Drawing.Size(330, 23);
			this.txtBusinessPhone.SuppressMessages = false;
			this.txtBusinessPhone.SuppressSelectOnFocus = false;
			this.txtBusinessPhone.TabIndex = 36;
			this.txtBusinessPhone.TabStop = false;
			this.txtBusinessPhone.Tag = "ND";
			this.txtBusinessPhone.Text = "Business";
			this.txtBusinessPhone.UnderlineColor = System.Drawing.Color.Red;
			// 
			// cmbBusinessPhone
			// 
			this.cmbBusinessPhone.BackColor = System.Drawing.SystemColors.Window;
			this.cmbBusinessPhone.Cursor = System.Windows.Forms.Cursors.Default;
			this.cmbBusinessPhone.DataChanged = false;
			this.cmbBusinessPhone.DataField = "";
			this.cmbBusinessPhone.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbBusinessPhone.ForeColor = System.Drawing.SystemColors.WindowText;
			this.cmbBusinessPhone.HasChangeHistory = false;
			this.cmbBusinessPhone.Location = new System.Drawing.Point(99, 29);
			this.cmbBusinessPhone.Name = "cmbBusinessPhone";
			this.cmbBusinessPhone.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.cmbBusinessPhone.Size = new System.Drawing.Size(330, 23);
			this.cmbBusinessPhone.TabIndex = 6;
			this.cmbBusinessPhone.Tag = "";
			this.cmbBusinessPhone.SelectedIndexChanged += new System.EventHandler(this.cmbBusinessPhone_SelectedIndexChanged);
			// 
			// cmbOtherBusiness
			// 
			this.cmbOtherBusiness.BackColor = System.Drawing.SystemColors.Window;
			this.cmbOtherBusiness.Cursor = System.Windows.Forms.Cursors.Default;
			this.cmbOtherBusiness.DataChanged = false;
			this.cmbOtherBusiness.DataField = "";
			this.cmbOtherBusiness.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbOtherBusiness.ForeColor = System.Drawing.SystemColors.WindowText;
			this.cmbOtherBusiness.HasChangeHistory = false;
			this.cmbOtherBusiness.Location = new System.Drawing.Point(99, 84);
			this.cmbOtherBusiness.Name = "cmbOtherBusiness";
			this.cmbOtherBusiness.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.cmbOtherBusiness.Size = new System.Drawing.Size(330, 23);
			this.cmbOtherBusiness.TabIndex = 10;
			this.cmbOtherBusiness.Tag = "";
			this.cmbOtherBusiness.SelectedIndexChanged += new System.EventHandler(this.cmbOtherBusiness_SelectedIndexChanged);
			// 
			// cmbBusinessFax
			// 
			this.cmbBusinessFax.BackColor = System.Drawing.SystemColors.Window;
			this.cmbBusinessFax.Cursor = System.Windows.Forms.Cursors.Default;
			this.cmbBusinessFax.DataChanged = false;
			this.cmbBusinessFax.DataField = "";
			this.cmbBusinessFax.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbBusinessFax.ForeColor = System.Drawing.SystemColors.WindowText;
			this.cmbBusinessFax.HasChangeHistory = false;
			this.cmbBusinessFax.Location = new System.Drawing.Point(99, 111);
			this.cmbBusinessFax.Name = "cmbBusinessFax";
			this.cmbBusinessFax.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.cmbBusinessFax.Size = new System.Drawing.Size(330, 23);
			this.cmbBusinessFax.TabIndex = 12;
			this.cmbBusinessFax.Tag = "";
			this.cmbBusinessFax.SelectedIndexChanged += new System.EventHandler(this.cmbBusinessFax_SelectedIndexChanged);
			// 
			// cmbMobile
			// 
			this.cmbMobile.BackColor = System.Drawing.SystemColors.Window;
			this.cmbMobile.Cursor = System.Windows.Forms.Cursors.Default;
			this.cmbMobile.DataChanged = false;
			this.cmbMobile.DataField = "";
			this.cmbMobile.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbMobile.ForeColor = System.Drawing.SystemColors.WindowText;
			this.cmbMobile.HasChangeHistory = false;
			this.cmbMobile.Location = new System.Drawing.Point(99, 138);
			this.cmbMobile.Name = "cmbMobile";
			this.cmbMobile.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.cmbMobile.Size = new System.Drawing.Size(330, 23);
			this.cmbMobile.TabIndex = 14;
			this.cmbMobile.Tag = "";
			this.cmbMobile.SelectedIndexChanged += new System.EventHandler(this.cmbMobile_SelectedIndexChanged);
			// 
			// cmbExstension
			// 
			this.cmbExstension.BackColor = System.Drawing.SystemColors.Window;
			this.cmbExstension.Cursor = System.Windows.Forms.Cursors.Default;
			this.cmbExstension.DataChanged = false;
			this.cmbExstension.DataField = "";
			this.cmbExstension.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbExstension.ForeColor = System.Drawing.SystemColors.WindowText;
			this.cmbExstension.HasChangeHistory = false;
			this.cmbExstension.Location = new System.Drawing.Point(99, 57);
			this.cmbExstension.Name = "cmbExstension";
			this.cmbExstension.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.cmbExstension.Size = new System.Drawing.Size(330, 23);
			this.cmbExstension.TabIndex = 8;
			this.cmbExstension.Tag = "";
			this.cmbExstension.SelectedIndexChanged += new System.EventHandler(this.cmbExstension_SelectedIndexChanged);
			// 
			// lblEmail
			// 
			this.lblEmail.BackColor = System.Drawing.SystemColors.Control;
			this.lblEmail.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblEmail.ForeColor = System.Drawing.SystemColors.WindowText;
			this.lblEmail.Location = new System.Drawing.Point(39, 197);
			this.lblEmail.Name = "lblEmail";
			this.lblEmail.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lblEmail.Size = new System.Drawing.Size(79, 13);
			this.lblEmail.TabIndex = 32;
			this.lblEmail.Text = "Email";
			this.lblEmail.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// txtFullName
			// 
			this.txtFullName.BackColor = System.Drawing.SystemColors.Window;
			this.txtFullName.Cursor = System.Windows.Forms.Cursors.IBeam;
			this.txtFullName.DataChanged = true;
			this.txtFullName.DataField = "";
			this.txtFullName.ForeColor = System.Drawing.SystemColors.ControlText;
			this.txtFullName.HasChangeHistory = false;
			this.txtFullName.HideCaret = false;
			this.txtFullName.IsGridTextBox = false;
			this.txtFullName.KillF7Default = false;
			this.txtFullName.Location = new System.Drawing.Point(121, 139);
			this.txtFullName.MaxLength = 0;
			this.txtFullName.Name = "txtFullName";
			this.txtFullName.ReadOnly = true;
			this.txtFullName.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.txtFullName.SelectTextOnEnter = true;
			this.txtFullName.Size = new System.Drawing.Size(330, 23);
			this.txtFullName.SuppressMessages = false;
			this.txtFullName.SuppressSelectOnFocus = false;
			this.txtFullName.TabIndex = 34;
			this.txtFullName.TabStop = false;
			this.txtFullName.Tag = "ND";
			this.txtFullName.Text = "Full Name";
			this.txtFullName.UnderlineColor = System.Drawing.Color.Red;
			// 
			// txtJobTitle
			// 
			this.txtJobTitle.BackColor = System.Drawing.SystemColors.Window;
			this.txtJobTitle.Cursor = System.Windows.Forms.Cursors.IBeam;
			this.txtJobTitle.DataChanged = true;
			this.txtJobTitle.DataField = "";
			this.txtJobTitle.ForeColor = System.Drawing.SystemColors.ControlText;
			this.txtJobTitle.HasChangeHistory = false;
			this.txtJobTitle.HideCaret = false;
			this.txtJobTitle.IsGridTextBox = false;
			this.txtJobTitle.KillF7Default = false;
			this.txtJobTitle.Location = new System.Drawing.Point(121, 166);
			this.txtJobTitle.MaxLength = 0;
			this.txtJobTitle.Name = "txtJobTitle";
			this.txtJobTitle.ReadOnly = true;
			this.txtJobTitle.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.txtJobTitle.SelectTextOnEnter = true;
			this.txtJobTitle.Size = new System.Drawing.Size(330, 23);
			this.txtJobTitle.SuppressMessages = false;
			this.txtJobTitle.SuppressSelectOnFocus = false;
			this.txtJobTitle.TabIndex = 35;
			this.txtJobTitle.TabStop = false;
			this.txtJobTitle.Tag = "ND";
			this.txtJobTitle.Text = "Job Title";
			this.txtJobTitle.UnderlineColor = System.Drawing.Color.Red;
			// 
			// cmbJobTitle
			// 
			this.cmbJobTitle.BackColor = System.Drawing.SystemColors.Window;
			this.cmbJobTitle.Cursor = System.Windows.Forms.Cursors.Default;
			this.cmbJobTitle.DataChanged = false;
			this.cmbJobTitle.DataField = "";
			this.cmbJobTitle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbJobTitle.ForeColor = System.Drawing.SystemColors.WindowText;
			this.cmbJobTitle.HasChangeHistory = false;
			this.cmbJobTitle.Location = new System.Drawing.Point(121, 166);
			this.cmbJobTitle.Name = "cmbJobTitle";
			this.cmbJobTitle.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.cmbJobTitle.Size = new System.Drawing.Size(330, 23);
			this.cmbJobTitle.TabIndex = 2;
			this.cmbJobTitle.Tag = "";
			this.cmbJobTitle.SelectedIndexChanged += new System.EventHandler(this.cmbJobTitle_SelectedIndexChanged);
			// 
			// txtEmail
			// 
			this.txtEmail.BackColor = System.Drawing.SystemColors.Window;
			this.txtEmail.Cursor = System.Windows.Forms.Cursors.IBeam;
			this.txtEmail.DataChanged = true;
			this.txtEmail.DataField = "";
			this.txtEmail.ForeColor = System.Drawing.SystemColors.ControlText;
			this.txtEmail.HasChangeHistory = false;
			this.txtEmail.HideCaret = false;
			this.txtEmail.IsGridTextBox = false;
			this.txtEmail.KillF7Default = false;
			this.txtEmail.Location = new System.Drawing.Point(121, 194);
			this.txtEmail.MaxLength = 0;
			this.txtEmail.Name = "txtEmail";
			this.txtEmail.ReadOnly = true;
			this.txtEmail.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.txtEmail.SelectTextOnEnter = true;
			this.txtEmail.Size = new System.Drawing.Size(330, 23);
			this.txtEmail.SuppressMessages = false;
			this.txtEmail.SuppressSelectOnFocus = false;
			this.txtEmail.TabIndex = 38;
			this.txtEmail.TabStop = false;
			this.txtEmail.Tag = "ND";
			this.txtEmail.Text = "Email Address";
			this.txtEmail.UnderlineColor = System.Drawing.Color.Red;
			// 
			// cmbEmail
			// 
			this.cmbEmail.BackColor = System.Drawing.SystemColors.Window;
			this.cmbEmail.Cursor = System.Windows.Forms.Cursors.Default;
			this.cmbEmail.DataChanged = false;
			this.cmbEmail.DataField = "";
			this.cmbEmail.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbEmail.ForeColor = System.Drawing.SystemColors.WindowText;
			this.cmbEmail.HasChangeHistory = false;
			this.cmbEmail.Location = new System.Drawing.Point(121, 194);
			this.cmbEmail.Name = "cmbEmail";
			this.cmbEmail.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.cmbEmail.Size = new System.Drawing.Size(330, 23);
			this.cmbEmail.TabIndex = 4;
			this.cmbEmail.Tag = "";
			this.cmbEmail.SelectedIndexChanged += new System.EventHandler(this.cmbEmail_SelectedIndexChanged);
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.btnSkip);
			this.panel1.Controls.Add(this.lblConflictCounter);
			this.panel1.Controls.Add(this.btnCancel);
			this.panel1.Controls.Add(this.btnNext);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel1.Location = new System.Drawing.Point(0, 450);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(538, 36);
			this.panel1.TabIndex = 17;
			// 
			// btnSkip
			// 
			this.btnSkip.BackColor = System.Drawing.SystemColors.Control;
			this.btnSkip.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnSkip.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnSkip.Location = new System.Drawing.Point(264, 0);
			this.btnSkip.Name = "btnSkip";
			this.btnSkip.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnSkip.Size = new System.Drawing.Size(80, 25);
			this.btnSkip.TabIndex = 18;
			this.btnSkip.Text = "Skip";
			this.btnSkip.UseVisualStyleBackColor = true;
			this.btnSkip.Click += new System.EventHandler(this.btnSkip_Click);
			// 
			// lblConflictCounter
			// 
			this.lblConflictCounter.AutoSize = true;
			this.lblConflictCounter.BackColor = System.Drawing.SystemColors.Control;
			this.lblConflictCounter.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblConflictCounter.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			this.lblConflictCounter.ForeColor = System.Drawing.SystemColors.WindowText;
			this.lblConflictCounter.Location = new System.Drawing.Point(20, 5);
			this.lblConflictCounter.Name = "lblConflictCounter";
			this.lblConflictCounter.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lblConflictCounter.Size = new System.Drawing.Size(87, 15);
			this.lblConflictCounter.TabIndex = 26;
			this.lblConflictCounter.Text = "Conflict X of X";
			this.lblConflictCounter.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.BackColor = System.Drawing.Color.LemonChiffon;
			this.label3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.label3.Cursor = System.Windows.Forms.Cursors.Default;
			this.label3.ForeColor = System.Drawing.Color.Black;
			this.label3.Location = new System.Drawing.Point(80, 26);
			this.label3.Name = "label3";
			this.label3.Padding = new System.Windows.Forms.Padding(6, 4, 6, 4);
			this.label3.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.label3.Size = new System.Drawing.Size(370, 85);
			this.label3.TabIndex = 41;
			this.label3.Text = resources.GetString("label3.Text");
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.ForeColor = System.Drawing.SystemColors.WindowText;
			this.label2.Location = new System.Drawing.Point(460, 27);
			this.label2.Name = "label2";
			this.label2.Padding = new System.Windows.Forms.Padding(0, 4, 0, 4);
			this.label2.Size = new System.Drawing.Size(64, 83);
			this.label2.TabIndex = 42;
			this.label2.Text = "Update\r\nSage 100\r\nContractor\r\ncontact\r\nrecords";
			this.label2.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// lnkHelp
			// 
			this.lnkHelp.ActiveLinkColor = System.Drawing.SystemColors.HotTrack;
			this.lnkHelp.AutoSize = true;
			this.lnkHelp.DisabledLinkColor = System.Drawing.SystemColors.HotTrack;
			this.lnkHelp.ForeColor = System.Drawing.SystemColors.HotTrack;
			this.lnkHelp.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
			this.lnkHelp.LinkColor = System.Drawing.SystemColors.HotTrack;
			this.lnkHelp.Location = new System.Drawing.Point(20, 424);
			this.lnkHelp.Name = "lnkHelp";
			this.lnkHelp.Size = new System.Drawing.Size(140, 15);
			this.lnkHelp.TabIndex = 16;
			this.lnkHelp.TabStop = true;
			this.lnkHelp.Text = "Help me resolve conflicts";
			this.lnkHelp.VisitedLinkColor = System.Drawing.SystemColors.HotTrack;
			this.lnkHelp.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkHelp_LinkClicked);
			this.lnkHelp.MouseEnter += new System.EventHandler(this.lnkHelp_MouseEnter);
			this.lnkHelp.MouseLeave += new System.EventHandler(this.lnkHelp_MouseLeave);
			// 
			// OutlookContactProperties
			// 
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(538, 486);
			this.Controls.Add(this.txtEmail);
			this.Controls.Add(this.txtJobTitle);
			this.Controls.Add(this.txtFullName);
			this.Controls.Add(this.cmbFullName);
			this.Controls.Add(this.cmbJobTitle);
			this.Controls.Add(this.cmbEmail);
			this.Controls.Add(this.lnkHelp);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.chkUpdateEmail);
			this.Controls.Add(this.chkUpdateJobTitle);
			this.Controls.Add(this.chkUpdateFullName);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.lblEmail);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.lblFullName);
			this.Controls.Add(this.lblJobTitle);
			this.Cursor = System.Windows.Forms.Cursors.Default;
			this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.HelpContextID = 18021;
			this.Icon = global::ZalriRix.MasterBuilder.Properties.Resources.ProductIcon;
			this.Location = new System.Drawing.Point(180, 119);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "OutlookContactProperties";
			this.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Tag = "OutlookContactProperties";
			this.Text = "Outlook Contact Synchronization Properties";
			this.Load += new System.EventHandler(this.OutlookContactProperties_Load);
			this.Shown += new System.EventHandler(this.OutlookContactProperties_Shown);
			this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OutlookContactProperties_KeyPress);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		/// <summary>
		/// Maps four of the labels into fixed slots of the Label1 array.
		/// </summary>
		void InitializeLabel1()
		{
			this.Label1[1] = lblBusinessPhone;
			this.Label1[5] = lblOtherBusinessPhone;
			this.Label1[3] = lblJobTitle;
			this.Label1[0] = lblFullName;
		}
		/// <summary>
		/// Puts Next at slot 0 and Cancel at slot 1 of Command1.
		/// </summary>
		void InitializeCommand1()
		{
			this.Command1[1] = btnCancel;
			this.Command1[0] = btnNext;
		}
		#endregion
	}
}
