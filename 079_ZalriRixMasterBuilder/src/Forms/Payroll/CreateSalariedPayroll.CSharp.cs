/*
 * Lists active salaried employees (salary above zero, status 1, not inactive) in a checkable list.
 * On Create, it inserts one payroll record for each checked employee inside a single transaction,
 * using the start, end and check dates typed into the form. Load reads the payroll year and fills
 * both the list view and possiblePayrollRecords, and Create matches each checked row back to that
 * list by employee number. Employees whose latest period end is not before the new start date are
 * skipped and listed in a warning. Leave handlers on the date boxes check date order and the
 * check-date year, while LstFcs stops those checks when focus moves to the lookup button.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Data;
using NorveTor.SQL;
using NorveTor.SQL.Exceptions;
using ZalriRix.Messaging;
using ZalriRix.BusinessObjects.Payroll;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.StringUtilities;
using ZalriRix.DateUtilities;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.Properties;
using ZalriRix.MasterBuilder.UserMessages;

namespace ZalriRix.MasterBuilder.Forms.Payroll
{
	partial class CreateSalariedPayroll : ZalriRix.MasterBuilder.CodePort.Controls.VbxForm
	{
		#region Fields
		
		/// <summary>
		/// Passed by reference to each FormManager load, key and text helper, which may update it.
		/// </summary>
		int Changes;
		/// <summary>
		/// Set to -1 while the mouse is over the lookup button so Text1_Leave skips validation
		/// once; reset to 0 on entering, typing or leaving the button.
		/// </summary>
		int LstFcs;
        /// <summary>
        /// Filled by PopulateEmployeeList with one entry per listed employee; cmd_Create_Click
        /// copies its values into each new payroll record.
        /// </summary>
        System.Collections.Generic.List<PayrollRecord> possiblePayrollRecords = new List<PayrollRecord>();
        /// <summary>
        /// Read from dbprps.pryear on load and passed to Verify_CheckDate_Year by both the leave
        /// check and the Create check.
        /// </summary>
        int CurrentPayrollYear;
        /// <summary>
        /// Shared by reference with Verify_CheckDate_Year; Text1_Leave only validates the check
        /// date while this is still false.
        /// </summary>
        bool mblnCheckDateValidationMessageDisplayed;
        /// <summary>
        /// Saved on load before any resize, so the title is always rebuilt from the plain caption
        /// rather than from an already shortened one.
        /// </summary>
        string formBasicCaption = String.Empty;

		#endregion Fields
	  	#region Constructors

		public CreateSalariedPayroll()
		{
			// Must run first: the two array initializers copy controls that InitializeComponent
			// creates into Btn_Wnd and Text1.
			InitializeComponent();
			InitializeBtn_Wnd();
			InitializeText1();
		}
		[System.Diagnostics.DebuggerNonUserCode()]
		protected override void Dispose(bool Disposing)
		{
			if(Disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			
			base.Dispose(Disposing);
		}

		#endregion Constructors
	    #region Events

		/// <summary>
		/// Runs a chain of checks, each returning early: permission, required fields, check-date
		/// year, then user confirmation. Only after all of them does it write records.
		/// </summary>
		private void cmd_Create_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
            // If user is not cool, then gracefully fail
            if (ZalriRix.MasterBuilder.UserMessages.MessageStrings.Sec_Msg(GlobalConstants.CurUsr, GlobalConstants.PmSave)) { return; }

            // A zero result from Frm_Vfy_Txt stops the save before any date or database work.
            if (ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Vfy_Txt(this,  0m) == 0)
            {
                return;
            }
 						
			bool bCheckDateOutOfPayrollYear;
            // Passes true here, whereas the leave handler passes false. A true return means the
            // check date was rejected, so focus goes back to that box.
            if (ZalriRix.MasterBuilder.Data.DBPayrollFunctions.Verify_CheckDate_Year(Text1[5].Text, CurrentPayrollYear, true, ref mblnCheckDateValidationMessageDisplayed, out bCheckDateOutOfPayrollYear))
            {
                ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Set_Fcs(Text1[5]);
                return;
            }

            // alert the user
            string msg = string.Empty;
			// The reminder wording follows the checked count: exactly one gets the singular text,
			// anything else the plural.
			if (employeeListView.CheckedItems.Count == 1)
			{
				msg = "Reminder: You are about to create a payroll record for the selected salaried employee.\n\nDo you want to continue?";
			}
			else
			{
				msg = "Reminder: You are about to create payroll records for the selected salaried employees.\n\nDo you want to continue?";
			}

            // Answering No cancels before a connection is opened.
            if (MBMessageBox.mbMsgBox(msg, 4) == MBMessageBox.mbNo) { return; }

			using (NorveTor.SQL.Connection conn = DatabaseConnection.singleton.Database.CreateConnection())
			{
				int recordCount = 0;

				// The quarter is derived once from the check date and written into every record of
				// this batch.
				int quarterNumber = MBDate.Dte_Dft_Qtr(Text1[5].Text);

				Cursor.Current = Cursors.WaitCursor;

				try
				{
					// All inserts share this transaction, and Commit is reached only after the
					// loop. An SQLException anywhere inside skips the commit and lands in the
					// catch below.
					using (NorveTor.SQL.Transaction transaction = conn.BeginTransaction())
					{
						// Keyed by employee number; it collects the employees skipped by the
						// period check, for the warning shown after commit.
						Dictionary<decimal, string> periodStartNotGreaterThanLastEmployeePeriodEndEmployees = new Dictionary<decimal, string>();
						foreach (ListViewItem item in this.employeeListView.CheckedItems)
						{
							decimal employee = MBString.Str_Num_Val(item.Text);

							// A checked row with no matching entry is passed over silently and not
							// counted.
							PayrollRecord payrollRecord = possiblePayrollRecords.Find(x => x.EmployeeNumber == employee);
							if (payrollRecord != null)
							{
								// The period check reads through the same transaction, so it runs
								// inside the batch being built.
								if (PeriodStartNotGreaterThanLastEmployeePeriodEnd(transaction, employee))
								{
									// Stored text has the form "number - first last", for example
									// "105 - Ann Lee".
									periodStartNotGreaterThanLastEmployeePeriodEndEmployees.Add(employee, employee.ToString() + " - " + item.SubItems[1].Text + " " + item.SubItems[2].Text);
									continue;
								}

								// Gross pay and net pay are both set to the stored salary, with
								// check number "0000" and pay type and status "1". For example, a
								// salary of 2000 gives grspay 2000 and netpay 2000.
								List<RecordDataInfo> payrecFields = new List<RecordDataInfo>();

								payrecFields.Add(new RecordDataInfo("empnum", employee.ToString()));
								payrecFields.Add(new RecordDataInfo("strprd", Text1[2].Text));
								payrecFields.Add(new RecordDataInfo("payprd", Text1[3].Text));
								payrecFields.Add(new RecordDataInfo("chknum", "0000"));
								payrecFields.Add(new RecordDataInfo("chkdte", Text1[5].Text));
								payrecFields.Add(new RecordDataInfo("taxste", payrollRecord.TaxState));
								payrecFields.Add(new RecordDataInfo("salary", payrollRecord.Salary.ToString()));
								payrecFields.Add(new RecordDataInfo("payrt1", payrollRecord.PayRate1.ToString()));
								payrecFields.Add(new RecordDataInfo("payrt2", payrollRecord.PayRate2.ToString()));
								payrecFields.Add(new RecordDataInfo("payrt3", payrollRecord.PayRate3.ToString()));
								payrecFields.Add(new RecordDataInfo("paytyp", "1"));
								payrecFields.Add(new RecordDataInfo("status", "1"));
								payrecFields.Add(new RecordDataInfo("qtrnum", quarterNumber.ToString()));
								payrecFields.Add(new RecordDataInfo("grspay", payrollRecord.Salary.ToString()));
								payrecFields.Add(new RecordDataInfo("netpay", payrollRecord.Salary.ToString()));
								payrecFields.Add(new RecordDataInfo("entdte", MBDate.CurDte()));
								payrecFields.Add(new RecordDataInfo("dirdep", payrollRecord.DirectDeposit.ToString()));
								payrecFields.Add(new RecordDataInfo("usrnme", GlobalConstants.CurUsr));

								string createdRecnum = string.Empty;
								MiddleMan.AddNewParentRecord(transaction, "payrec", payrecFields, out createdRecnum);
								recordCount++;
							}
						}

						// Committed before any messages are shown, so the records are already
						// saved when the user sees them.
						transaction.Commit();

						// Any messages the transaction collected during the inserts are shown
						// together in one scrollable box.
						if (transaction.HasMessages())
						{
                            using (ZalriRix.Messaging.ScrollableMessage scrollableMsg = new ZalriRix.Messaging.ScrollableMessage(ZalriRix.MasterBuilder.AppInit.GateKeeper.FullProdName, ZalriRix.DataAccess.DatabaseConnection.singleton.Database, GlobalConstants.dpiFactor))
                            {
                                scrollableMsg.Show(transaction.CreateConcatenatedMessage(), ScrollableMessage.MsgBoxIcon.Information, ScrollableMessage.MsgBoxButtons.YesNo, ScrollableMessage.MsgBoxDefaultButton.Button1, true);
                            }
						}
						// The skipped employees are reported after the commit; the records for
						// other employees stand regardless.
						if (periodStartNotGreaterThanLastEmployeePeriodEndEmployees.Count > 0)
						{
							string startSentence = "The payroll record for the following employee";
							if (periodStartNotGreaterThanLastEmployeePeriodEndEmployees.Count > 1)
							{
								startSentence = "Payroll records for the following employees";
							}
							StringBuilder sb = new StringBuilder();

							sb.Append(startSentence + " cannot be created because the Period Start date is not after the last Period End date:");
							sb.Append(GlobalConstants.CrtLnf + GlobalConstants.CrtLnf);
							foreach (var listItem in periodStartNotGreaterThanLastEmployeePeriodEndEmployees)
							{
								sb.Append("        " + listItem.Value.ToString() + GlobalConstants.CrtLnf);
							}

                            using (ZalriRix.Messaging.ScrollableMessage scrollableMsg = new ZalriRix.Messaging.ScrollableMessage(ZalriRix.MasterBuilder.AppInit.GateKeeper.FullProdName, ZalriRix.DataAccess.DatabaseConnection.singleton.Database, GlobalConstants.dpiFactor))
                            {
                                scrollableMsg.Show(sb.ToString(), ScrollableMessage.MsgBoxIcon.Warning, false);
                            }
						}
					}
				}
				catch (SQLException ex)
				{
					// The error is logged, the cursor restored and the SQL message shown;
					// returning here skips the count message and leaves the form open.
					Sage.Diagnostics.Log.Exception(ex, "", "");
					Cursor.Current = Cursors.Default;
					MessageStrings.ShowSQLErrorMessage(ex.Message);
					return;
				}

                Cursor.Current = Cursors.Default;

				// Only counts above one take the plural, so zero prints "0 payroll record
				// created."
				string recordWord = "record";
				if (recordCount > 1)
				{
					recordWord = "records";
				}
                MBMessageBox.mbMsgBox(recordCount.ToString() + " payroll " + recordWord + " created.");

				// The form closes only when at least one record was made. If every employee was
				// skipped, it stays open so the dates can be changed.
				if (recordCount > 0)
				{
					this.Close();
				}                             
			}
		}
    
		private void cmd_Cancel_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			Close();
		}

		private void CreateSalariedPayroll_Load(object sender, EventArgs e)
        {
            this.formBasicCaption = this.Text;
			// Performs the shared form-load setup for the payrec table before the list is sized
			// and filled.
			FormManager.Frm_Frm_Lod(ref Changes, "payrec", this);

            // Set the dimensions of the mb list view
            this.employeeListView.Width = this.cmd_Cancel.Right - this.employeeListView.Left;
            this.employeeListView.Height = this.pnlButtons.Top - this.employeeListView.Top - this.employeeListView.Left;

			using (NorveTor.SQL.Connection conn = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
			{
				// The payroll year must be read before the list is filled and before any
				// check-date validation can use it.
				this.CurrentPayrollYear = (int)MBString.Str_Num_Val(MiddleMan.GetField(conn, "dbprps", "pryear", string.Empty, ""));
			}
			PopulateEmployeeList();

        }

		private void CreateSalariedPayroll_FormClosed(object sender, FormClosedEventArgs e)
        {
            FormManager.Frm_Unl_Glb(this);
		}

		private void CreateSalariedPayroll_Resize(object sender, EventArgs e)
        {
            // The title is recomputed from the saved caption to fit the new width.
            this.Text = FormManager.GetDynamicWindowTitle(this.formBasicCaption, this.Width, this.Font, this.ControlBox, this.MinimizeBox, this.MaximizeBox);
		}

		private void cmd_SelectAll_Click(object sender, EventArgs e)
		{
			for (int i = 0; i <= this.employeeListView.Items.Count - 1; i++)
			{
				this.employeeListView.Items[i].Checked = true;
			}
			// Focus moves to Create, which the ItemChecked handler has just enabled.
			FormManager.Frm_Set_Fcs(this.cmd_Create);
		}

		private void cmd_ClearAll_Click(object sender, EventArgs e)
		{
			for (int i = 0; i <= this.employeeListView.Items.Count - 1; i++)
			{
				this.employeeListView.Items[i].Checked = false;
			}
			FormManager.Frm_Set_Fcs(this.employeeListView);
		}

		/// <summary>
		/// Column 0 (employee number) sorts numerically; the name columns sort as text.
		/// </summary>
		private void ColumnClick(object o, ColumnClickEventArgs e)
		{
			bool isNumeric = false;
			bool isMB2Date = false;
			if (e.Column == 0)
			{
				isNumeric = true;
			}

			// Assigning the comparer sorts the items once. Clearing it afterwards keeps that order
			// without re-sorting on later changes.
			this.employeeListView.ListViewItemSorter = new ListViewItemComparer(e.Column, isMB2Date, isNumeric);
            this.employeeListView.ListViewItemSorter = null;
		}

		private void employeeListView_ItemChecked(object sender, ItemCheckedEventArgs e)
		{
			// Create stays enabled only while at least one employee is checked; the designer
			// starts it disabled.
			this.cmd_Create.Enabled = (this.employeeListView.CheckedItems.Count > 0);
		}
	    #endregion Events
	  	#region Methods

		/// <summary>
		/// Runs one query for active salaried employees ordered by record number and fills both the
		/// list view and possiblePayrollRecords. When no rows come back, it shows a message and
		/// closes the form.
		/// </summary>
		private void PopulateEmployeeList()
		{
			using (NorveTor.SQL.Connection conn = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
			{
				string fieldNames = "recnum,fstnme,lstnme,payrt1,payrt2,payrt3,salary,taxste,payprd,dirdep";

				string query = "Select " + fieldNames + " from employ where salary > 0 And status = 1 and inactv = 0 Order By recnum";

				string[] fieldSet = new string[11];
				bool wantEmptyRecordCount = false;

				RowData rowData = conn.ReadData(query, wantEmptyRecordCount, false);

				List<string> dataRows = rowData.GetFieldData();
				if (dataRows.Count > 0)
				{
					foreach (string fieldData in dataRows)
					{
						// In the converted array the ten selected columns sit at indexes 1 to 10
						// in query order, so recnum is at 1.
						fieldSet = MBString.ConvertToStringArray(fieldData);

						decimal empnum = MBString.Str_Num_Val(fieldSet[1]);
						decimal payrt1 = MBString.Str_Num_Val(fieldSet[4]);
						decimal payrt2 = MBString.Str_Num_Val(fieldSet[5]);
						decimal payrt3 = MBString.Str_Num_Val(fieldSet[6]);
						decimal salary = MBString.Str_Num_Val(fieldSet[7]);
						string taxste = fieldSet[8];
						int payprd = (int)MBString.Str_Num_Val(fieldSet[9]);
						int dirdep = (int)MBString.Str_Num_Val(fieldSet[10]);

						// The item text is recnum as read. cmd_Create_Click parses it back with
						// Str_Num_Val to match EmployeeNumber.
						ListViewItem item = new ListViewItem(fieldSet[1]);
						item.SubItems.Add(fieldSet[2]);
						item.SubItems.Add(fieldSet[3]);

						this.employeeListView.Items.Add(item);

						PayrollRecord payrecInfo = new PayrollRecord();
						payrecInfo.EmployeeNumber = empnum;
						payrecInfo.Salary = salary;
						payrecInfo.PayRate1 = payrt1;
						payrecInfo.PayRate2 = payrt2;
						payrecInfo.PayRate3 = payrt3;
						payrecInfo.TaxState = taxste;
						payrecInfo.DirectDeposit = dirdep;

						possiblePayrollRecords.Add(payrecInfo);
					}
				}
				else
				{
					MBMessageBox.mbMsgBox("There are no current salaried employees.");
					// Called while Load is still running, so the form closes before it is ever
					// used.
					this.Close();
				}
			}
		}

        /// <summary>
        /// Reads the employee's payrec periods with status below 4, newest payprd first, and
        /// compares the form's start date with the latest one. It returns true when the start is on
        /// or before it: with Date2Num values of 500 for both, the employee is skipped, while a
        /// start of 501 passes. With no prior rows it returns false.
        /// </summary>
        private bool PeriodStartNotGreaterThanLastEmployeePeriodEnd(NorveTor.SQL.Transaction transaction, decimal employee)
        {
            bool result = false;

            string query = "Select payprd From payrec where empnum = " + employee.ToString() + " And status < 4 Order By payrec.payprd desc";
            string[] fieldSet = new string[3];
            bool wantEmptyRecordCount = false;
            RowData rowData = transaction.ReadData(query, wantEmptyRecordCount, false);

            var dataRows = rowData.GetFieldData();
            if (dataRows.Count > 0)
            {
                // Only the first, newest row is used; its payprd is at index 1.
                fieldSet = MBString.ConvertToStringArray(dataRows[0]);

                if (MBDate.Date2Num(this.Text1[2].Text) <= MBDate.Date2Num(fieldSet[1]))
                {
                    result = true;
                }
            }

			return result;
        }


		private void CreateSalariedPayroll_KeyDown(object sender, KeyEventArgs eventArgs)
		{
			int KeyCode = (int)eventArgs.KeyCode;

            // Escape closes the form from anywhere in it.
            if (KeyCode == (int)Keys.Escape)
            {
                Close();
            }
		}

		private void Text1_Enter(System.Object eventSender, System.EventArgs eventArgs)
		{
			FormManager.Frm_Txt_Gfc(ref Changes, Text1[Array.IndexOf(Text1, eventSender)]);
			// Entering a box clears any pending lookup-button state so the next leave is
			// validated.
			LstFcs = 0;
		}

		private void Text1_KeyDown(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
		{
			ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox pInControl = Text1[Array.IndexOf(Text1, eventSender)];
			int KeyCode = (int)eventArgs.KeyCode;
			// Keys keeps its modifiers in the high bits, so this gives 1 for Shift, 2 for Ctrl and
			// 4 for Alt, summed. For example, Ctrl+Shift+A gives 3.
			int shift = (int)eventArgs.KeyData / 0x10000;
			LstFcs = 0;
			FormManager.Frm_Key_Dwn(pInControl, KeyCode, shift, ref Changes);
		}

		private void Text1_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
		{
			int KeyAscii = Convert.ToInt32(eventArgs.KeyChar);
			FormManager.Frm_Txt_Lng(ref Changes, ref KeyAscii, Text1[Array.IndexOf(Text1, eventSender)]);
			// A KeyAscii of zero from Frm_Txt_Lng rejects the key. Any other value replaces the
			// typed character.
			if (KeyAscii == 0)
			{
				eventArgs.Handled = true;
			}
			eventArgs.KeyChar = Convert.ToChar(KeyAscii);
		}

		private void Text1_Leave(System.Object eventSender, System.EventArgs eventArgs)
		{
            // A leave caused by moving to the lookup button skips validation once and re-arms it.
            if (LstFcs == -1)
			{
				LstFcs = 0;
				return;
			}
			else if (LstFcs == 0)
			{
				FormManager.Frm_Txt_Lfc(Text1[Array.IndexOf(Text1, eventSender)]);

                // Validation runs only when this form is the active one, compared by caption, so
                // switching to another window raises no messages.
                if(System.Windows.Forms.Form.ActiveForm != null && 
					Text1[Array.IndexOf(Text1, eventSender)].FindForm().Text == System.Windows.Forms.Form.ActiveForm.Text)
                {
                    switch(Array.IndexOf(Text1, eventSender))
                    {
                        case 2:
                        case 3:
                            // Both dates must be present and valid before the order check. An end
                            // date earlier than the start date returns focus to whichever of the
                            // two boxes was just left.
                            if(Text1[2].Text.Length > 0 && Text1[3].Text.Length > 0 && MBDate.MbIsDate(Text1[2].Text) && MBDate.MbIsDate(Text1[3].Text))
					        {
								if (MBDate.GetDateTime(Text1[3].Text) < MBDate.GetDateTime(Text1[2].Text))
						        {
							        MBMessageBox.mbMsgBox("The Period End date needs to be equal to or later than the Period Start date.");
                                    ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Set_Fcs(Text1[Array.IndexOf(Text1, eventSender)]);
						        }
					        }
					        break;
						case 5:
							bool checkDateOutOfPayrollYear;
							// Checked on leave only while no check-date message has been shown
							// yet; the flag is updated by reference.
							if (Text1[5].Text.Length > 0 && this.mblnCheckDateValidationMessageDisplayed == false)
							{
								if (ZalriRix.MasterBuilder.Data.DBPayrollFunctions.Verify_CheckDate_Year(Text1[5].Text, this.CurrentPayrollYear, false, ref mblnCheckDateValidationMessageDisplayed, out checkDateOutOfPayrollYear))
								{
									FormManager.Frm_Set_Fcs(Text1[5]);
								}
							}
							break;
                    }
                }

				StatuBar1.Text = string.Empty;
            }

		}

		private void Btn_Wnd_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// The button's index in Btn_Wnd selects the text box at the same index in Text1.
			FormManager.Frm_Wnd_Clk(Text1[Array.IndexOf(Btn_Wnd, eventSender)], ref Changes);
		}

		private void Btn_Wnd_MouseEnter(System.Object eventSender, System.EventArgs eventArgs)
		{
			LstFcs = -1;
		}

		private void Btn_Wnd_MouseLeave(System.Object eventSender, System.EventArgs eventArgs)
		{
			LstFcs = 0;
		}
	    #endregion Methods

        #region Control Fields (Generated: 11/7/2019 1:22:52 PM)

        public System.Windows.Forms.Button[] Btn_Wnd = new System.Windows.Forms.Button[1];
        /// <summary>
        /// Only slots 2 (start), 3 (end) and 5 (check date) are filled by InitializeText1, matching
        /// the payrec fields strprd, payprd and chkdte.
        /// </summary>
        public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox[] Text1 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox[6];

        #endregion Control Fields
    }
}
