/*
 * Shows a dialog in which the user ticks up to five ledger accounts for a dashboard panel, then
 * saves that choice. On Load, DashboardPanelType picks the source. Credit-card accounts (iscrcd =
 * 1) take their earlier selection from the dashboard default keyed by DashboardDefaultGUID. Cash
 * accounts (acttyp = 1) take theirs from a per-user MscTbl row. Check_Selected_Accounts then ticks
 * the items named in that saved comma list, or the first five items if nothing was saved. OK
 * writes the ticked account numbers back to the same store and closes; Cancel and Escape close
 * without saving, so callers must set DashboardPanelType and DashboardDefaultGUID before the form
 * loads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.StringUtilities;

#pragma warning disable CS0219, CS0168, CS0169, CS0165, CS0414, CS0108

namespace ZalriRix.MasterBuilder.Forms.Main
{
	class SelectCashAccounts : CodePort.Controls.VbxForm
	{
		private System.ComponentModel.IContainer components;
		public System.Windows.Forms.ToolTip ToolTip1;
		public System.Windows.Forms.Button cmd_Cancel;
		public System.Windows.Forms.Button cmd_OK;
		public CodePort.Controls.VbxPanel Frame1;
		/// <summary>
		/// Each item's text starts with the account number; cmd_OK_Click and
		/// Check_Selected_Accounts read that number back from the text with Str_Num_Val.
		/// </summary>
		public System.Windows.Forms.CheckedListBox List1;
		public System.Windows.Forms.Label Label1;
		
		private void cmd_Cancel_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			Close();
		}
		
		private void cmd_OK_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			int intSelectCount = 0;
			decimal decSelectedNumber = 0m;

            System.Text.StringBuilder sbSelectedAccounts = new StringBuilder();
            sbSelectedAccounts.Append(string.Empty);

            //>> Collect all checked accounts
            for (short zIdx = 0; zIdx <= (short)(List1.Items.Count - 1); zIdx++)
			{
				if (List1.GetItemChecked(zIdx))
				{
					intSelectCount++;
					// The count rises before the check, so ticking a sixth item stops the save
					// with a message: nothing is written and the form stays open.
					if (intSelectCount > 5)
					{
                        ZalriRix.Messaging.MBMessageBox.mbMsgBox("You can only select up to 5 accounts.");
						return;
					}

                    decSelectedNumber = MBString.Str_Num_Val(List1.Items[zIdx].ToString());
                    // Every number gets a trailing comma, so three ticked accounts build "a,b,c,"
                    // and an empty selection leaves the builder empty.
                    sbSelectedAccounts.Append(decSelectedNumber.ToString() + ",");
				}
			}

            // Only this branch strips the final comma; the cash branch below stores the list with
            // it.
            if (DashboardPanelType == eDashboardPanelType.CreditCardAccounts)
            {
                //>> Default ID
                eDashboardPanelDefaultType dPanelDefaultType = eDashboardPanelDefaultType.SelectedCreditCardAccounts;
                //>> Strip off any trailing comma
                string dDefCriteria = sbSelectedAccounts.ToString();
                if (dDefCriteria.EndsWith(","))
                {
                    // For example, "a,b," becomes "a,b"; an empty string skips this step and is
                    // saved as empty criteria.
                    dDefCriteria = dDefCriteria.Substring(0, dDefCriteria.Length - 1);
                }

                //>> Save to the DashboardDefaults GUI-Settings Table 
                List<DataAccess.RecordDataInfo> fieldValuePairs = new List<DataAccess.RecordDataInfo>();
                // The default type is stored as its integer value, which SelectCashAccounts_Load
                // later parses back from the first tab-separated field.
                fieldValuePairs.Add(new ZalriRix.DataAccess.RecordDataInfo("dfttyp", ((int)dPanelDefaultType).ToString()));
                fieldValuePairs.Add(new ZalriRix.DataAccess.RecordDataInfo("dftcrt", dDefCriteria));
                fieldValuePairs.Add(new ZalriRix.DataAccess.RecordDataInfo("dftnme", ""));

                Dictionary<string, string> keyValues = new Dictionary<string, string>();
                // The update is limited to the row whose dftref equals DashboardDefaultGUID.
                keyValues.Add("dftref", DashboardDefaultGUID);

                using (RENBEREN.SQL.Connection connection = DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                {
                    // On a SQLException the error is logged and shown, and the early return keeps
                    // the dialog open; Commit runs only if the update returned without throwing.
                    try
                    {
                        using (RENBEREN.SQL.Transaction transaction = connection.BeginTransaction())
                        {
                            DataAccess.MiddleMan.IsUpdatedRecord(transaction, "DSHDFT", fieldValuePairs, keyValues);
                            transaction.Commit();
                        }
                    }
                    catch (RENBEREN.SQL.Exceptions.SQLException e)
                    {
                        Sage.Diagnostics.Log.Exception(e, "", "");
                        UserMessages.MessageStrings.ShowSQLErrorMessage(e.Message);
                        return;
                    }
                }
            }
            else
            {
                //>> Save to the Miscellaneous Config Table 
                string strKey = MBString.Str_Pad_Wrd("DSHBRDCASH" + GlobalConstants.CurUsr, 150, false);
                using (RENBEREN.SQL.Connection connection = DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                {
                    try
                    {
                        using (RENBEREN.SQL.Transaction transaction = connection.BeginTransaction())
                        {
                            // Writes the comma list into dtalin of the MscTbl row whose dtanme
                            // equals the padded per-user key.
                            DataAccess.MiddleMan.IsUpdatedRecord(transaction, "MscTbl", "dtalin", sbSelectedAccounts.ToString(), strKey, "dtanme");
                            transaction.Commit();
                        }
                    }
                    catch (RENBEREN.SQL.Exceptions.SQLException e)
                    {
                        Sage.Diagnostics.Log.Exception(e, "", "");
                        UserMessages.MessageStrings.ShowSQLErrorMessage(e.Message);
                        return;
                    }
                }
            }

            // Reached only after the chosen store was updated and committed.
            Close();
		}
		
		private void SelectCashAccounts_Load(System.Object eventSender, System.EventArgs eventArgs)
		{
            using (RENBEREN.SQL.Connection connection = DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
            {
                // The caption is saved before the credit-card title replaces it, so
                // SelectCashAccounts_Shown works from the caption the form had at load time.
                formBasicCaption = this.Text;
                MasterBuilder.UIManagement.FormManager.Frm_Frm_Lod_Lite(this, false, false);
                string strAccountSelections = "";

                if (DashboardPanelType == eDashboardPanelType.CreditCardAccounts)
                {
                    this.Text = "Credit Card Issuer Accounts";
                    LoadCreditCardAccounts(connection);

                    //>> Get Defaults
                    var dDefType = eDashboardPanelDefaultType.Unknown;
                    // The stored default is tab-separated: the first field is the default type
                    // number and the second is the criteria, a comma list of account numbers.
                    string dPassThru = DashboardPanelManager.DefInstance.GetDashboardDefault(connection, this.DashboardDefaultGUID);
                    if (dPassThru.Length > 0)
                    {
                        dDefType = (eDashboardPanelDefaultType)(int)MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref dPassThru, "\t"));
                        _defaultCriteria = MBString.Str_Nxt_Stx(ref dPassThru, "\t");

                        // Saved criteria apply only when the stored type is
                        // SelectedCreditCardAccounts; any other type leaves the selection empty,
                        // so the first five accounts get ticked.
                        if (dDefType != eDashboardPanelDefaultType.Unknown && dDefType == eDashboardPanelDefaultType.SelectedCreditCardAccounts)
                        {
                            if (_defaultCriteria.Length > 0)
                            {
                                strAccountSelections = _defaultCriteria;
                            }
                            //>> Always items[0]
                            if (List1.Items.Count > 0)
                            {
                                List1.SelectedIndex = 0;
                            }
                        }
                    }
                }
                else
                {
                    // The cash list and its saved selection come from separate queries;
                    // Load_Cash_Accounts uses the shared database object rather than this
                    // connection.
                    Load_Cash_Accounts();
                    strAccountSelections = Get_Account_Selection(connection);
                }

                // An empty string here makes Check_Selected_Accounts tick the first five items.
                Check_Selected_Accounts(strAccountSelections);
                if (List1.Items.Count > 0)
                {
                    List1.SelectedIndex = 0;
                }
                else
                {
                    // With no accounts listed there is nothing to save, so OK is disabled and only
                    // Cancel can close the form.
                    cmd_OK.Enabled = false;
                }
            }
		}
		
		private void SelectCashAccounts_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
		{
			int KeyAscii = eventArgs.KeyChar;
			
			// Escape (27) acts like the Cancel button.
			if (KeyAscii == 27)
			{
				cmd_Cancel_Click(cmd_Cancel, new System.EventArgs());
			}
			
			// A key character of 0 is marked handled so it goes no further.
			if (KeyAscii == 0)
			{
				eventArgs.Handled = true;
			}
			
			eventArgs.KeyChar = Convert.ToChar(KeyAscii);
		}
		
		private void Mnu_Exit_Click()
		{
			cmd_Cancel_Click(cmd_Cancel, new System.EventArgs());
		}
		
		private void Load_Cash_Accounts()
		{
			string strCmd = "recnum,shtnme";
			// Lists only accounts with acttyp = 1, ordered by recnum, so item order follows
			// account number.
			string strSQl = "Select " + strCmd + " from lgract Where acttyp = 1 order by recnum";
			string[] strData = new string[3];
			
            var rawData = DataAccess.MiddleMan_Extensions.ReadData(DataAccess.DatabaseConnection.singleton.Database, strSQl);
            List<string> dta = rawData.GetFieldData();

            for (int zIdy = 0; zIdy <= dta.Count - 1; zIdy++)
			{
				strData = MBString.ConvertToStringArray(dta[zIdy]);
				// Fields 1 and 2 of each row are joined with " - ", which puts the account number
				// first in the item text.
				List1.Items.Add(strData[1] + " - " + strData[2]);
			}
		}
		
        private void LoadCreditCardAccounts(RENBEREN.SQL.Connection connection)
		{
            string strCmd = "recnum,shtnme";
			// Same as Load_Cash_Accounts, but it lists accounts flagged iscrcd = 1 and reads
			// through the connection passed in.
			string strSQl = "Select " + strCmd + " from lgract Where iscrcd = 1 order by recnum";
			string[] strData = new string[3];
			
            var rawData = DataAccess.MiddleMan_Extensions.ReadData(connection, strSQl);
            List<string> dta = rawData.GetFieldData();

            for (int zIdy = 0; zIdy <= dta.Count - 1; zIdy++)
			{
				strData = MBString.ConvertToStringArray(dta[zIdy]);
				List1.Items.Add(strData[1] + " - " + strData[2]);
			}
        }

        private string Get_Account_Selection(RENBEREN.SQL.Connection connection)
		{   			
			string strKey = MBString.Str_Pad_Wrd("DSHBRDCASH" + GlobalConstants.CurUsr, 150, false);

            // Returns the dtalin text of the per-user MscTbl row; this is the comma list that
            // cmd_OK_Click saved in the cash branch.
            return DataAccess.MiddleMan.GetField(connection, "MscTbl", "DtaLin", strKey, "dtanme");
		}
		
		private void Check_Selected_Accounts(string strSelectedAccounts)
		{
			decimal dcAccountNumber = 0m;

            //>> First, if specific selected accounts are found, select
            //   These specific accounts
            if (strSelectedAccounts.Length > 0)
			{
				// Each pass takes the next comma-separated token off the front of the string, and
				// the loop ends once it is used up.
				while (strSelectedAccounts.Length > 0)
				{
					dcAccountNumber = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strSelectedAccounts, ","));
					for (short zIdx = 0; zIdx <= (short)(List1.Items.Count - 1); zIdx++)
					{
						// Only the first item with a matching number is ticked; a token that
						// matches no item is skipped without a message.
						if (MBString.Str_Num_Val(List1.Items[zIdx].ToString()) == dcAccountNumber)
						{
							List1.SetItemChecked(zIdx, true);
							break;
						}
					}
				}
				//-->> Otherwise, by default, select the First 5 Accounts in List
			}
			else
			{
				for (short zIdx = 0; zIdx <= (short)(List1.Items.Count - 1); zIdx++)
				{
					List1.SetItemChecked(zIdx, true);
					// Stops after index 4, so items 0 to 4 are ticked; a list with fewer than five
					// items gets every item ticked.
					if (zIdx == 4)
					{
						break;
					}
				}
			}
		}

        /// <summary>
        /// Names the DSHDFT row read on load and updated on OK for credit-card panels; the caller
        /// sets it before showing the form.
        /// </summary>
        public string DashboardDefaultGUID = string.Empty;
        /// <summary>
        /// Holds the criteria field read from the dashboard default during the most recent load.
        /// </summary>
        private string _defaultCriteria = string.Empty;
        private string formBasicCaption = String.Empty; // basic caption extracted from standard .Load method

        private void SelectCashAccounts_Shown(object sender, EventArgs e)
        {
            // The title is computed from the saved caption and the current width, font and
            // caption-bar buttons, so it runs once the form has its final size.
            this.Text = UIManagement.FormManager.GetDynamicWindowTitle(
                this.formBasicCaption, this.Width,
                this.Font, this.ControlBox, this.MinimizeBox, this.MaximizeBox);
        }

        #region Default Instance

        /// <summary>
        /// Creates a new form on first use or after the previous one was disposed; the flag lets
        /// the constructor register itself as the shared instance.
        /// </summary>
        public static SelectCashAccounts DefInstance
        {
            get
            {
                if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
                {
                    m_InitializingDefInstance = true;
                    m_vb6FormDefInstance = new SelectCashAccounts();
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
        static bool m_InitializingDefInstance;
        static SelectCashAccounts m_vb6FormDefInstance;
        #endregion
        #region Base Class Boilerplate
        #region Upgrade Support
        public ZalriRix.MasterBuilder.UIManagement.eDashboardPanelType DashboardPanelType;
        #endregion

        public SelectCashAccounts()
        {
            // A form registers itself as the shared instance only when none exists and it is
            // either being built by DefInstance or is of the entry point's declaring type.
            if (m_vb6FormDefInstance == null)
                if (m_InitializingDefInstance)
                    m_vb6FormDefInstance = this;
                else
                {
                    try
                    {
                        // By checking the set of running forms, we avoid
                        // setting m_vb6FormDefInstance if it's an MDI child,
                        // or if it is being used as a dialog.
                        if (System.Reflection.Assembly.GetExecutingAssembly().EntryPoint.DeclaringType == this.GetType())
                            m_vb6FormDefInstance = this;
                    }
                    catch (System.Exception e)
                    {
                        // Any failure in that entry-point check is logged and the form is still
                        // built, just without being registered.
                        Sage.Diagnostics.Log.Exception(e, "", "");
                    }
                }
            InitializeComponent();
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void Dispose(bool Disposing)
        {
            // Components are disposed only on an explicit Dispose, not during finalization.
            if (Disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(Disposing);
        }

        #endregion

        /// <summary>
        /// List1 uses CheckOnClick, so one click toggles a tick, and Label1 states the five-account
        /// limit that cmd_OK_Click enforces.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            System.Drawing.StringFormat TextLayout = new System.Drawing.StringFormat();
            this.components = new System.ComponentModel.Container();
            this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.Frame1 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxPanel();
            this.cmd_Cancel = new System.Windows.Forms.Button();
            this.cmd_OK = new System.Windows.Forms.Button();
            this.List1 = new System.Windows.Forms.CheckedListBox();
            this.Label1 = new System.Windows.Forms.Label();
            this.Frame1.SuspendLayout();
            this.SuspendLayout();
            //
            //Frame1
            //
            this.Frame1.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.Frame1.BackColor = System.Drawing.SystemColors.Control;
            this.Frame1.Controls.Add(this.cmd_Cancel);
            this.Frame1.Controls.Add(this.cmd_OK);
            this.Frame1.CurrentX = 0;
            this.Frame1.CurrentY = 0;
            this.Frame1.Cursor = System.Windows.Forms.Cursors.Default;
            this.Frame1.DataField = "";
            this.Frame1.DrawMode = CodePort.Controls.DrawModeConstants.vbCopyPen;
            this.Frame1.DrawStyle = CodePort.Controls.DrawStyleConstants.vbSolid;
            this.Frame1.DrawWidth = 1;
            this.Frame1.FillColor = System.Drawing.SystemColors.ControlText;
            this.Frame1.FillStyle = CodePort.Controls.FillStyleConstants.vbFSTransparent;
            this.Frame1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Frame1.Location = new System.Drawing.Point(106, 246);
            this.Frame1.MouseIcon = null;
            this.Frame1.Name = "Frame1";
            this.Frame1.PaintBackground = true;
            this.Frame1.Redraw = true;
            this.Frame1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Frame1.Size = new System.Drawing.Size(164, 25);
            this.Frame1.TabIndex = 3;
            TextLayout.Alignment = System.Drawing.StringAlignment.Near;
            TextLayout.FormatFlags = System.Drawing.StringFormatFlags.FitBlackBox | System.Drawing.StringFormatFlags.LineLimit | System.Drawing.StringFormatFlags.NoClip;
            TextLayout.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            TextLayout.LineAlignment = System.Drawing.StringAlignment.Near;
            TextLayout.Trimming = System.Drawing.StringTrimming.None;
            this.Frame1.TextWidthStringFormat = TextLayout;
            //
            //cmd_Cancel
            //
            this.cmd_Cancel.BackColor = System.Drawing.SystemColors.Control;
            this.cmd_Cancel.Cursor = System.Windows.Forms.Cursors.Default;
            this.cmd_Cancel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmd_Cancel.Location = new System.Drawing.Point(84, 0);
            this.cmd_Cancel.Name = "cmd_Cancel";
            this.cmd_Cancel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cmd_Cancel.Size = new System.Drawing.Size(80, 25);
            this.cmd_Cancel.TabIndex = 2;
            this.cmd_Cancel.Text = "Cancel";
            this.cmd_Cancel.UseVisualStyleBackColor = true;
            this.cmd_Cancel.Click += new System.EventHandler(this.cmd_Cancel_Click);
            //
            //cmd_OK
            //
            this.cmd_OK.BackColor = System.Drawing.SystemColors.Control;
            this.cmd_OK.Cursor = System.Windows.Forms.Cursors.Default;
            this.cmd_OK.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmd_OK.Location = new System.Drawing.Point(0, 0);
            this.cmd_OK.Name = "cmd_OK";
            this.cmd_OK.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cmd_OK.Size = new System.Drawing.Size(80, 25);
            this.cmd_OK.TabIndex = 1;
            this.cmd_OK.Text = "OK";
            this.cmd_OK.UseVisualStyleBackColor = true;
            this.cmd_OK.Click += new System.EventHandler(this.cmd_OK_Click);
            //
            //List1
            //
            this.List1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.List1.BackColor = System.Drawing.SystemColors.Window;
            this.List1.CheckOnClick = true;
            this.List1.Cursor = System.Windows.Forms.Cursors.Default;
            this.List1.ForeColor = System.Drawing.SystemColors.WindowText;
            this.List1.Location = new System.Drawing.Point(23, 42);
            this.List1.Name = "List1";
            this.List1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.List1.Size = new System.Drawing.Size(247, 184);
            this.List1.TabIndex = 0;
            //
            //Label1
            //
            this.Label1.AutoSize = true;
            this.Label1.BackColor = System.Drawing.SystemColors.Control;
            this.Label1.Cursor = System.Windows.Forms.Cursors.Default;
            this.Label1.ForeColor = System.Drawing.SystemColors.WindowText;
            this.Label1.Location = new System.Drawing.Point(19, 22);
            this.Label1.Name = "Label1";
            this.Label1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Label1.Size = new System.Drawing.Size(186, 15);
            this.Label1.TabIndex = 4;
            this.Label1.Text = "Select up to five accounts to view:";
            //
            //SelectCashAccounts
            //
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(293, 283);
            this.Controls.Add(this.Frame1);
            this.Controls.Add(this.List1);
            this.Controls.Add(this.Label1);
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.Font = new System.Drawing.Font("Segoe UI", 9.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.HelpContextID = 7521;
            this.Icon = ZalriRix.MasterBuilder.Properties.Resources.ProductIcon;
            this.Location = new System.Drawing.Point(15, 41);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SelectCashAccounts";
            this.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Cash Accounts ";
            this.Load += new System.EventHandler(this.SelectCashAccounts_Load);
            this.Shown += new System.EventHandler(this.SelectCashAccounts_Shown);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.SelectCashAccounts_KeyPress);
            this.Frame1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
		}
	}
}
