/*
 * Builds, configures and tears down the rows of report selection criteria on the report printing
 * form, and handles several of its menu commands. AddNewRowOfControls creates one row at a time
 * inside Picture2: a label, an operator combo, and a pair of inputs that are either text boxes or
 * period combos. Each control is tracked in the parallel lists Label1, Combo5, FirstCriteria and
 * SecondCriteria, so index i in every list belongs to the same row. SetCodedReportSelctionCriteria
 * then uses the current report file name to lock, disable or hide parts of matching rows, and
 * ClearCriteriaControls removes them all before the next report. StoreButtonEnablements snapshots
 * the output commands into a dictionary that RestoreButtonEnablements later applies to both
 * toolbar buttons and menu items, so Store must run before Restore.
 */
namespace ZalriRix.MasterBuilder.Forms.Common
{
	#region Using directives 
	using System;
	using System.Collections.Generic;
	using System.Data.SqlClient;
	using System.Drawing;
	using System.Windows.Forms;
	using NorveTor.Database;
	using NorveTor.Foundation;
	using NorveTor.SQL;
	using NorveTor.SQL.Exceptions;
	using ZalriRix.BankingCloud;
	using ZalriRix.BusinessLogic;
	using ZalriRix.BusinessObjects;
    using ZalriRix.MasterBuilder.CodePort.Controls;
	using ZalriRix.DataAccess;
	using ZalriRix.DateUtilities;								//used for program porting from VB6 to C#
	using ZalriRix.FileUtilities;
	using ZalriRix.HelpViewer;
	using ZalriRix.LicensingHelper;
	using ZalriRix.Messaging;
	using ZalriRix.ORM;
    using ZalriRix.MasterBuilder.PrintingLib;
    using ZalriRix.ReportManager;
	using ZalriRix.PrintingUtilities;
	using ZalriRix.Reporting;
	using ZalriRix.RefreshManager;								//used for sending refresh triggers to server
	using ZalriRix.SageDrawer;
	using ZalriRix.SharedCode;
	using ZalriRix.StringUtilities;								//used for program porting from VB6 to C#
	using ZalriRix.MasterBuilder.Forms.ReviewAndReporting;
	using ZalriRix.MasterBuilder.Forms.SystemManager;
	using ZalriRix.MasterBuilder.UIManagement;
	using ZalriRix.MasterBuilder.UserMessages;
	using SageID;
	#endregion
	partial class ReportPrinting
	{
		private void StoreButtonEnablements()
		{
			// A fresh dictionary is built on every call, so a second snapshot replaces the first
			// instead of failing on duplicate keys in Add.
			enablements = new Dictionary<string, bool>();

			enablements.Add("ScheduleReport", mnuScheduleReport.Enabled);
			enablements.Add("FaxReport", mnuFaxDistList.Enabled);
			enablements.Add("EmailReport", mnuEmailDistList.Enabled);
			enablements.Add("SendToPdf", mnu_SendToAdobe.Enabled);
			enablements.Add("SendToOutlook", mnu_SendToOutlook.Enabled);
			enablements.Add("SendToWord", mnu_SendToWord.Enabled);
			enablements.Add("SendToExcel", mnu_SendToExcel.Enabled);
			enablements.Add("PrintPreview", Mnu_View.Enabled);
			enablements.Add("Print", Mnu_Print.Enabled);
			enablements.Add("SendDocuments", Mnu_DistributeDocument.Enabled);
		}
		/// <summary>
		/// The keys read here must match those written by StoreButtonEnablements. TryGetValue sets
		/// enable to false when a key is absent, so any command without a stored value ends up
		/// disabled. The enablements field must already be assigned.
		/// </summary>
		private void RestoreButtonEnablements()
		{
			bool enable = false;

			//Get from dictionary, set the toolbar button and the menu item.  Repeat for all buttons.

			enablements.TryGetValue("ScheduleReport", out enable);
			// Each command is applied to both its toolbar button (by button name) and its menu
			// item, keeping the two in step.
			mbToolBar1.SetCommandButtonEnablement("btnScheduleReport", enable);
			mnuScheduleReport.Enabled = enable;

			enablements.TryGetValue("FaxReport", out enable);
			mbToolBar1.SetCommandButtonEnablement("btnFaxReport", enable);
			mnuFaxDistList.Enabled = enable;

			enablements.TryGetValue("EmailReport", out enable);
			mbToolBar1.SetCommandButtonEnablement("btnEmailReport", enable);
			mnuEmailDistList.Enabled = enable;

			enablements.TryGetValue("SendToPdf", out enable);
			mbToolBar1.SetCommandButtonEnablement("btnSendToPdf", enable);
			mnu_SendToAdobe.Enabled = enable;

			enablements.TryGetValue("SendToOutlook", out enable);
			mbToolBar1.SetCommandButtonEnablement("btnSendToOutlook", enable);
			mnu_SendToOutlook.Enabled = enable;
            // The basic Outlook integration item has no key of its own and simply follows the Send
            // To Outlook menu item.
            Mnu_UseBasicOutlookIntegration.Enabled = mnu_SendToOutlook.Enabled;

			enablements.TryGetValue("SendToWord", out enable);
			mbToolBar1.SetCommandButtonEnablement("btnSendToWord", enable);
			mnu_SendToWord.Enabled = enable;

			enablements.TryGetValue("SendToExcel", out enable);
			mbToolBar1.SetCommandButtonEnablement("btnSendToExcel", enable);
			mnu_SendToExcel.Enabled = enable;

			enablements.TryGetValue("PrintPreview", out enable);
			mbToolBar1.SetCommandButtonEnablement("btnPrintPreview", enable);
			Mnu_View.Enabled = enable;

			enablements.TryGetValue("Print", out enable);
			mbToolBar1.SetCommandButtonEnablement("btnPrint", enable);
			Mnu_Print.Enabled = enable;

			enablements.TryGetValue("SendDocuments", out enable);
			mbToolBar1.SetCommandButtonEnablement("btnSendDocuments", enable);
			Mnu_DistributeDocument.Enabled = enable;
		}
		/// <summary>
		/// Returns true only when isCoded is set and at least one control in the list is a
		/// PeriodCombo. An empty list, or isCoded false, gives false.
		/// </summary>
		private bool isCodedAccountingReport(List<Control> controls, bool isCoded)
		{
			if (isCoded)
			{
				for (int i = 0; i < controls.Count; i++)
				{
					if (controls[i] is PeriodCombo)
					{
						return true;
					}
				}
			}
			return false;
		}
		/// <summary>
		/// rows is the number of criteria rows to scan and must not exceed the length of
		/// FirstCriteria, SecondCriteria or Combo5, or indexing will throw.
		/// </summary>
		private void SetCodedReportSelctionCriteria(int rows)
		{
			// The report file name is upper-cased so the case labels match whatever case it was
			// stored in. A report with no matching case leaves every row as built.
			string rptfnm = GlobalConstants.RptFnm.ToUpper();

			switch (rptfnm)
			{
				case "10010221.RPF":
                    LockSelectionCriteria("strdte", "between", rows);
                    break;
                case "06010247.RPF":
					LockSelectionCriteria("csttyp", "between", rows);
					LockSelectionCriteria("phsnum", "between", rows);
					break;
				case "06011331.RPF":
					LockSelectionCriteria("jobnum", "In List", rows);
					break;
                case "06010471.RPF":
                    LockSelectionCriteria("actper", "Less or =", rows);
                    break;
                case "06010521.RPF":
				case "06010531.RPF":
				case "06010536.RPF":
					// For these reports, every period row has both its from and to combos set to
					// the ledger's default period.
					for (int i = 0; i < rows; i++)
					{
						if (FirstCriteria[i] is PeriodCombo)
						{
							PeriodCombo.DefaultCombo((PeriodCombo)FirstCriteria[i], LedgerProps.DefaultPeriod.ToString());
							PeriodCombo.DefaultCombo((PeriodCombo)SecondCriteria[i], LedgerProps.DefaultPeriod.ToString());
						}
					}
					break;
                case "02060021.RPF":
                case "02060031.RPF":
                case "02060041.RPF":
                    // Fixing the operator to Equal needs only one value, so KillText2 hides the
                    // second input of the same row.
                    LockSelectionCriteria("lgract", "Equal", rows);
                    KillText2("lgract", rows);
                    break;
                case "02080021.RPF":
                    DisableToAndFromPage();
                    LockSelectionCriteria("rptprd", "Equal", rows);
                    KillText2("rptprd", rows);
                    break;
                case "02090021.RPF":
                    LockSelectionCriteria("rptprd", "Between", rows);
                    LockSelectionCriteria("exp210", "In List", rows);
                    break;
                case "05010421.RPF":
                case "05010422.RPF":
                case "05010431.RPF":
                case "05010432.RPF":
                case "05010471.RPF":
                    LockSelectionCriteria("taxste", "Equal", rows);
                    KillText2("taxste", rows);
                    // Within this shared case one report also fixes the clcnum row and relabels
                    // Label1[4], which needs at least five rows to exist.
                    if (GlobalConstants.RptFnm.ToUpper() == "05010471.RPF")
                    {
                        LockSelectionCriteria("clcnum", "Equal", rows);
                        KillText2("clcnum", rows);
                        Label1[4].Text = "* EHT Calculation";
                    }
                    break;
                case "05010521.RPF":
                case "05010529.RPF":
                case "05010586.RPF":
                case "05010596.RPF":
                case "05010541.RPF":
                case "05010544.RPF":
                case "05010545.RPF":
                    DisableComboOnly("taxste", rows);
                    DisableComboOnly("jobnum", rows);
                    break;
                case "05010631.RPF":
                case "05010661.RPF":
					DisableComboOnly("payprd", rows);
                    break;
                case "05010461.RPF":
                case "05010463.RPF":
                case "05010466.RPF":
					LockSelectionCriteria("qtrnum", "Equal", rows);
					KillText2("qtrnum", rows);
					LockSelectionCriteria("taxste", "Equal", rows);
					KillText2("taxste", rows);
					break;
				case "05020421.RPF":
				case "05020431.RPF":
				case "05020436.RPF":
					DisableComboOnly("dirdep", rows);
                    break;
				case "05040321.RPF":
				case "05040331.RPF":
					LockSelectionCriteria("calyer", "Equal", rows);
					KillText2("calyer", rows);
					break;
                case "06010421.RPF":
                case "06010431.RPF":
                case "06010441.RPF":
					DisableComboOnly("trndte", rows);
                    break;
                case "02100021.RPF":
                case "01060021.RPF":
                case "01060022.RPF":
                case "01060023.RPF":
                    // The operator combo is disabled on every row, whatever its field.
                    for (int i = 0; i < rows; i++)
					{
						Combo5[i].Enabled = false;
					}
					break;
                case "05010726.RPF":
                    DisableComboOnly("payprd", rows);
                    break;
                case "04030721.RPF":
                    DisableComboOnly("achbch", rows);
                    // Besides the achbch operator, the first input of row 0 is disabled whatever
                    // field that row holds.
                    FirstCriteria[0].Enabled = false;
                    break;
                case "04030821.RPF":
                    DisableComboOnly("achbch", rows);
                    break;
                case "13070023.RPF":
                    DisableComboOnly("usrnme", rows);
                    break;
            }
        }
		/// <summary>
		/// The page range boxes are emptied, disabled and painted with the form's back colour so
		/// they read as unavailable.
		/// </summary>
		private void DisableToAndFromPage()
		{
			txtFromPage.Text = "";
			txtFromPage.BackColor = txtFromPage.FindForm().BackColor;
			txtFromPage.Enabled = false;
			txtToPage.Text = "";
			txtToPage.BackColor = txtToPage.FindForm().BackColor;
			txtToPage.Enabled = false;
		}
		/// <summary>
		/// Find and lock up selection criteria for coded accounting reports and value lock for naming.
		/// </summary>
		/// <param name="field">trndte=journal/trans. date; period = accounting period; for specified criteria</param>
		/// <param name="selection">Mode of "Less or =", "In List", "Between", "Not In List", "Equal"</param>
		private void LockSelectionCriteria(string field, string selection, int rows)
		{
            // Rows are matched by the field name taken from each first input's DataField, compared
            // case-insensitively. Every matching row is fixed, and controls of other types are
            // skipped.
            for (int i = 0; i < rows; i++)
            {
                if (FirstCriteria[i] is VbxTextBox)
                {
                    if (GetDatafieldFieldName(((VbxTextBox)((FirstCriteria)[i])).DataField).Equals(field, StringComparison.OrdinalIgnoreCase))
                    {
                        Combo5[i].SetSelectionToFixedText(selection);
					}
                }
                else if (FirstCriteria[i] is PeriodCombo)
                {
                    if (GetDatafieldFieldName(((PeriodCombo)((FirstCriteria)[i])).DataField).Equals(field, StringComparison.OrdinalIgnoreCase))
                    {
                        Combo5[i].SetSelectionToFixedText(selection);
					}
				}
            }
		}
		/// <summary>
		/// Kill all text assocaited with a particular data field
		/// </summary>
		/// <param name="field">Data field name being searched for</param>
		/// <param name="rows">The rows in the Report Printing window</param>
		private void KillText2(string field, int rows)
		{
            for (int i = 0; i < rows; i++)
            {
                if (FirstCriteria[i] is VbxTextBox)
                {
                    // The type is tested on FirstCriteria but the cast is on SecondCriteria. This
                    // relies on AddNewRowOfControls always adding the same control type to both
                    // lists for a row.
                    if (GetDatafieldFieldName(((VbxTextBox)((SecondCriteria)[i])).DataField).Equals(field, StringComparison.OrdinalIgnoreCase))
                    {
                        // The second input is blanked as well as hidden so that no leftover upper
                        // bound remains in it.
                        SecondCriteria[i].Text = string.Empty;
                        SecondCriteria[i].Visible = false;
                    }
                }
                else if (FirstCriteria[i] is PeriodCombo)
                {
                    if (GetDatafieldFieldName(((PeriodCombo)((SecondCriteria)[i])).DataField).Equals(field, StringComparison.OrdinalIgnoreCase))
                    {
                        SecondCriteria[i].Text = string.Empty;
                        SecondCriteria[i].Visible = false;
                    }
				}
            }
		}
        /// <summary>
        /// Only the operator combo is disabled. The inputs stay editable and the operator keeps
        /// whatever selection it already had.
        /// </summary>
        private void DisableComboOnly(string field, int rows)
        {
            for (int i = 0; i < rows; i++)
            {
                if (FirstCriteria[i] is VbxTextBox)
                {
                    if (GetDatafieldFieldName(((VbxTextBox)(FirstCriteria)[i]).DataField).Equals(field, StringComparison.OrdinalIgnoreCase))
                    {
						Combo5[i].Enabled = false;
                    }
				}
                else if (FirstCriteria[i] is PeriodCombo)
                {
                    if (GetDatafieldFieldName(((PeriodCombo)((FirstCriteria)[i])).DataField).Equals(field, StringComparison.OrdinalIgnoreCase))
                    {
                        Combo5[i].Enabled = false;
                    }
				}
            }
		}
		/// <summary>
		/// Remove and clear all criteria controls.  Also reset Combo4 collection object;  
		/// All dynamically created controls need to have the parent set back to zero or the controls
		/// will hang around with the criteria as the lookup will program is set back to criteria mode
	   /// </summary>   
		private void ClearCriteriaControls()
		{
			// Nothing is cleared when no rows exist, and that includes Combo4, Combo6 and Combo7.
			if (FirstCriteria.Count > 0)
			{
				ClearLabels(Label1);

				ClearCombos(Combo5);

				ClearCriteria(FirstCriteria);
				ClearCriteria(SecondCriteria);

				//Reset the Combo4 collection object ready for the next report
                Combo4.Clear();

                //Clear out OA Export Reports combo
                Combo6.Clear();
                Combo7.Clear();
			}
		}
		private void ClearLabels(List<Label> labelX)
		{
			foreach (Label label in labelX)
			{
				// Each control is taken off Picture2 before the list is emptied, so it no longer
				// shows on the form.
				Picture2.Controls.Remove(label);
			}
			labelX.Clear();
		}
		private void ClearCombos(List<VbxComboBox> comboX)
		{
			foreach (VbxComboBox combo in comboX)
			{
				Picture2.Controls.Remove(combo);
			}
			comboX.Clear();
		}
		private void ClearCriteria(List<Control> controlX)
		{
			foreach (Control criteria in controlX)
			{
				Picture2.Controls.Remove(criteria);
			}
			controlX.Clear();
		}
		private void AddNewRowOfControls(Connection connection, int row, bool isPeriodRow, bool isPeriodRequired)
		{
			// The four lists are appended in the same call so they stay the same length and
			// index-aligned by row.
			Label1.Add(InitNewLabel(new Label(), row));
			Combo5.Add(InitNewCombo(new VbxComboBox(), row, true));
			if (isPeriodRow)
			{
				FirstCriteria.Add(InitNewPeriodCombo(connection, new PeriodCombo(), row, true, isPeriodRequired));
				SecondCriteria.Add(InitNewPeriodCombo(connection, new PeriodCombo(), row, false, isPeriodRequired));
			}
			else
			{
				FirstCriteria.Add(InitNewTextBox(new VbxTextBox(), row, true));
				SecondCriteria.Add(InitNewTextBox(new VbxTextBox(), row, false));
			}
		}
		private Label InitNewLabel(Label label, int row)
		{
			label.BackColor = Color.Transparent;
			label.Font = this.Font;
			// Rows are 26 units apart, scaled by dpiFactor, and each term is cast to int
			// separately. For example, row 2 at factor 1.0 puts the label at y 52+52=104 and the
			// combo and inputs at y 52+48=100.
			label.Location = new Point(0, (int)(row * 26 * GlobalConstants.dpiFactor) + (int)(52.0 * GlobalConstants.dpiFactor));
			label.Name = "_Label1_" + System.Convert.ToString(row);
			label.Size = new Size((int)(126.0 * GlobalConstants.dpiFactor), (int)(21.0 * GlobalConstants.dpiFactor));
			label.TextAlign = ContentAlignment.TopRight;
			Picture2.Controls.Add(label);
			return label;
		}
		private VbxComboBox InitNewCombo(VbxComboBox combo, int row, bool isVisible)
		{
			combo.BackColor = SystemColors.Window;
			combo.DropDownStyle = ComboBoxStyle.DropDownList;
			combo.Font = this.Font;
			combo.Location = new Point((int)(130.0 * GlobalConstants.dpiFactor), (int)(row * 26 * GlobalConstants.dpiFactor) + (int)(48.0 * GlobalConstants.dpiFactor));
			combo.Name = "_Combo5_" + System.Convert.ToString(row);
			combo.Size = new Size((int)(100.0 * GlobalConstants.dpiFactor), (int)(21.0 * GlobalConstants.dpiFactor));
			combo.TabStop = false;
			// Tag holds the row index, so the event handlers can find the row that raised an
			// event.
			combo.Tag = row;
			// Tab order puts the operator combo and first input at (row+100)*2 and the second
			// input one above it. For example, row 3 gives 206 and 207.
			combo.TabIndex = ((row + 100) * 2);
            combo.Visible = isVisible;
            // Every operator combo shares the same handlers. Keypress moves focus on to the next
            // control.
            combo.SelectedIndexChanged += Combo5_SelectedIndexChanged;
			combo.KeyPress += OnObjectKeyPress; //move to next control on return
			Picture2.Controls.Add(combo);
			return combo;
		}
		private VbxTextBox InitNewTextBox(VbxTextBox textX, int row, bool isText1)
		{
			textX.AcceptsReturn = true;
			textX.AutoSize = false;
			textX.BackColor = SystemColors.Window;
			textX.Font = this.Font;
			textX.MaxLength = 0;
			textX.Size = new System.Drawing.Size((int)(150.0 * GlobalConstants.dpiFactor), (int)(23.0 * GlobalConstants.dpiFactor));
			// The box may grow to double its starting width, while its height stays fixed at 23
			// scaled units.
			textX.MinimumSize = textX.Size;
			textX.MaximumSize = new System.Drawing.Size((int)(300.0 * GlobalConstants.dpiFactor), (int)(23.0 * GlobalConstants.dpiFactor));
			textX.Tag = row;
			textX.KeyDown += OnCriteriaTextKeyDown; //standard enter key handling outside of movenext logic
			if (isText1)
			{
				// The first input starts at x 234, just right of the operator combo, which spans
				// 130 to 230 at factor 1.0.
				textX.Location = new System.Drawing.Point((int)(234.0 * GlobalConstants.dpiFactor), (int)(row * 26 * GlobalConstants.dpiFactor) + (int)(48.0 * GlobalConstants.dpiFactor));
				textX.Name = "_Text1_" + System.Convert.ToString(row);
				textX.TabIndex = ((row + 100) * 2);
				textX.DoubleClick += Text1_DoubleClick;
				textX.KeyPress += Text1_KeyPress;
				textX.Enter += Text1_Enter;
				textX.Leave += OnCriteriaText1Leave;
			}
			else
			{
				// The second input sits a 4-unit gap after the first. At factor 1.0 that is
				// 234+150=384, plus 4, giving x 388.
				textX.Location = new System.Drawing.Point((int)(238.0 * GlobalConstants.dpiFactor) + textX.Width, (int)(row * 26 * GlobalConstants.dpiFactor) + (int)(48.0 * GlobalConstants.dpiFactor));
				textX.Name = "_Text2_" + System.Convert.ToString(row);
				textX.TabIndex = ((row + 100) * 2) + 1;
				textX.DoubleClick += Text2_DoubleClick;
				textX.KeyPress += Text2_KeyPress;
				textX.Enter += Text2_Enter;
				textX.Leave += OnCriteriaText2Leave;
			}
			Picture2.Controls.Add(textX);
			return textX;
		}

		private PeriodCombo InitNewPeriodCombo(Connection connection, PeriodCombo comboX, int row, bool isCombo1, bool isPeriodRequired)
		{
			comboX.AutoSize = false;
			comboX.BackColor = SystemColors.Window;
			comboX.Font = this.Font;
			comboX.MaxLength = 0;
			comboX.Size = new System.Drawing.Size((int)(150.0 * GlobalConstants.dpiFactor), (int)(23.0 * GlobalConstants.dpiFactor));
			comboX.MinimumSize = comboX.Size;
			comboX.MaximumSize = new System.Drawing.Size((int)(300.0 * GlobalConstants.dpiFactor), (int)(23.0 * GlobalConstants.dpiFactor));
			comboX.Tag = row;

			// Treat the fiscal period parameter a bit special
			bool skipDefault = SkipPeriodDefault(isPeriodRequired);
			comboX.PopulateCombo(connection, isPeriodRequired, skipDefault);

			// The drop-down style is set only after the list has been filled.
			comboX.DropDownStyle = ComboBoxStyle.DropDownList;

			if (isCombo1)
			{
				comboX.Location = new Point((int)((234.0 * GlobalConstants.dpiFactor)), (int)(row * 26 * GlobalConstants.dpiFactor) + (int)(48.0 * GlobalConstants.dpiFactor));
				comboX.Name = "_PeriodCombo1_" + System.Convert.ToString(row);
				comboX.TabIndex = ((row + 100) * 2);
				comboX.KeyPress += PeriodCombo1_KeyPress;
				comboX.Enter += PeriodCombo1_Enter;
			}
			else
			{
				// Placement uses the same offsets as the text boxes, so period rows line up with
				// text rows.
				comboX.Location = new Point((int)((238.0 * GlobalConstants.dpiFactor)) + comboX.Width, (int)(row * 26 * GlobalConstants.dpiFactor) + (int)(48.0 * GlobalConstants.dpiFactor));
				comboX.Name = "_PeriodCombo2_" + System.Convert.ToString(row);
				comboX.TabIndex = ((row + 100) * 2) + 1;
				comboX.KeyPress += PeriodCombo2_KeyPress;
				comboX.Enter += PeriodCombo2_Enter;
			}
			Picture2.Controls.Add(comboX);
			return comboX;
		}
		#region Event Handlers
		public void mnu_Context_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// The help manager is disposed as soon as help has been shown for this form's
			// HelpContextID.
			using (HelpManager manager = new HelpManager(HelpSystem.RalviZo, AppInit.GateKeeper.GetProductEdition())) manager.ShowHelp(HelpContextID);
		}
		public void Mnu_DeleteDefaults_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// The defaults record is keyed by report file name plus current user, padded to 150
			// characters and upper-cased, then matched against the rptnme column of rptdft.
			string reportName = MBString.Str_Pad_Wrd(GlobalConstants.RptFnm + GlobalConstants.CurUsr, 150, false).ToUpper();

			NorveTor.SQL.Connection Connect;

			using (Connect = DatabaseConnection.singleton.Database.CreateConnection())
            {
				try
				{
					using (Transaction sqltran = Connect.BeginTransaction())
					{
						//delete record of report name and user name
						MiddleMan.DeleteRecord(sqltran, "rptdft", reportName, "rptnme");
						// The commit runs only if the delete did not throw. An SQLException is
						// shown to the user, while other exceptions propagate.
						sqltran.Commit();
					}
				}
				catch (SQLException err)
				{
					MessageStrings.ShowSQLErrorMessage(err.Message);
				}
			}
		}
		public void Mnu_Exit_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Closing goes through the shared default instance of the form.
			DefInstance.Close();
		}
		public void Mnu_FormDesign_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Nothing happens unless IsFormDesignSelected returns true.
			if (!IsFormDesignSelected())
			{
				return;
			}

			using (Connection Connect = DatabaseConnection.singleton.Database.CreateConnection())
            {
                // The designer opens only when Dbs_Vfy_Grp returns a nonzero result.
                if (ZalriRix.MasterBuilder.Data.DBFunctions.Dbs_Vfy_Grp(Connect, 13, 5, 0) != 0)
                {
					string frmLayoutName = ReportUtilities.RemoveFormDesignScope(cmbFormDesign.Text); //Ok to send "default" to user folder, will exit out if checkbox clicked
					// The layout file path is passed to the FormDesigner through the shared
					// GlobalConstants.DlgTxt.
					GlobalConstants.DlgTxt = ZalriRix.PathUtilities.PathHelper.GetReportFormPath(GlobalConstants.CurUsr, frmLayoutName); //Send the report form, update Downloads directory
					FormManager.Frm_Shw_Frm(new ZalriRix.MasterBuilder.Forms.ReviewAndReporting.FormDesigner()); //GlobalConstants.DlgTxt is the report form layout filepath
				}
			}
		}
		public void Mnu_Notes_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// The notes are handed to the Notes form through DlgTxt. NteEdt is reset to 0, so that
			// a value of -1 afterwards is taken to mean the notes were changed.
			GlobalConstants.DlgTxt = GlobalValues.RepNte;
			GlobalConstants.NteEdt = 0;
			FormManager.Frm_Shw_Frm(Notes.DefInstance, 1);

			if (GlobalConstants.NteEdt == -1)
			{
				GlobalValues.RepNte = GlobalConstants.DlgTxt;
				// Non-empty notes switch the toolbar notes image on, and the memo label shows only
				// when _hasMemoNote is set. Empty notes switch both off.
				if (GlobalConstants.DlgTxt.Length > 0) //ok, to check explicitly for string length
				{
					mbToolBar1.SetNotesImage(true);

					if(_hasMemoNote)
						lblMemoNote.Visible = true;
				}
				else
				{
					mbToolBar1.SetNotesImage(false);
					lblMemoNote.Visible = false;
				}
			}

			// DlgTxt is shared, so it is cleared to stop the notes text leaking into the next
			// dialog that reads it.
			GlobalConstants.DlgTxt = "";
		}
        public void Mnu_Print_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            using (Connection Connect = DatabaseConnection.singleton.Database.CreateConnection())
            {
                if (!IsFormDesignSelected())
                {
                    return;
                }
                 
                // The warning applies only to menu path 03/10/03 when output is going to a real
                // printer. It is skipped for Excel, email, publishing and the two named export
                // printers, compared in upper case.
                if (_menu001 == "03" && _menu002 == "10" && _menu003 == "03" && mblnSendToExcel == false && GlobalValues.IsEmailOutput == false && mblnPublishReport == false
                    && PrinterList.Text.ToUpper() != "SAGE 100 CONTRACTOR PDF EXPORT" && PrinterList.Text.ToUpper() != "SAGE 100 CONTRACTOR RTF EXPORT")
                {
                    using (ScrollableMessage sMsg = new ScrollableMessage(AppInit.GateKeeper.FullProdName, DatabaseConnection.singleton.Database, GlobalConstants.dpiFactor))
                    {
                        string msg = "You should print a PDF copy of the T&M invoice and keep track of it for future reference, such as saving the PDF as an attachment to the job." +
                        "\r\n\r\n" +
                        "A PDF copy will automatically be saved as a job attachment if you use the Distribute Document menu option. Do you want to use the Time and Material Invoice Distribution screen instead of printing here?";
                        // The message key combines a fixed prefix with the upper-cased user name,
                        // padded to 150 characters.
                        string msgKey = MBString.Str_Pad_Wrd("TimeAndMaterialBillingPrintWarning-" + GlobalConstants.CurUsr.ToUpper(), 150);
                        DialogResult r = sMsg.Show(msg,
                            ScrollableMessage.MsgBoxIcon.None, ScrollableMessage.MsgBoxButtons.YesNo,
                            ScrollableMessage.MsgBoxDefaultButton.Button2, false, false, 0,
                            true, msgKey);
                        // Answering Yes opens Distribute Document instead of printing here.
                        if (r == DialogResult.Yes)
                        {
                            Mnu_DistributeDocument.PerformClick();
                            return;
                        }
                    }
                }
                // IsPrinterOutput is true only for the duration of RunReport. Afterwards the Excel
                // flag is cleared so the next run starts from plain printing.
                GlobalValues.IsPrinterOutput = true;
                RunReport(Connect, mblnSendToExcel);
                GlobalValues.IsPrinterOutput = false;
                mblnSendToExcel = false;
            }
        }
		#endregion		
	}
}
